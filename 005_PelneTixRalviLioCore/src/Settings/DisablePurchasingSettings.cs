/*
 * Stores an on/off flag with a message title, body and button text, and works out whether that
 * message should be shown.
 */
using System;
using Newtonsoft.Json;
using PelneTix.RalviLio.Core.Enums;
using PelneTix.RalviLio.Core.Facades;

namespace PelneTix.RalviLio.Core.Settings
{
    public class DisablePurchasingSettings : BaseSettings
    {
        public bool Enabled
        {
            get => Boolean(nameof(Enabled)) ?? false;
            set => Set(nameof(Enabled), value);
        }

        public string MessageTitle
        {
            get => Get(nameof(MessageTitle), "");
            set => Set(nameof(MessageTitle), value);
        }

        public string MessageBody
        {
            get => Get(nameof(MessageBody), "");
            set => Set(nameof(MessageBody), value);
        }

        public string ButtonText
        {
            get => Get(nameof(ButtonText), "");
            set => Set(nameof(ButtonText), value);
        }

        /// <summary>
        /// A title or body that is only whitespace counts as absent. ButtonText plays no part, so
        /// button text on its own gives false.
        /// </summary>
        public bool HasMessage => !string.IsNullOrWhiteSpace(MessageTitle) || !string.IsNullOrWhiteSpace(MessageBody);

        /// <summary>
        /// True only when Enabled is set and HasMessage holds; for example, Enabled with a blank
        /// title and body gives false.
        /// </summary>
        public bool ShowMessage => Enabled && HasMessage;
    }
}
