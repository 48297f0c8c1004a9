/*
 * Exposes the Xmas reminder settings as a child model, keyed "ReminderSettings.Xmas" while this
 * model keeps its default name.
 */
using PelneTix.RalviLio.Core.Settings.Reminders;

namespace PelneTix.RalviLio.Core.Settings
{
    public class ReminderSettings : BaseSettings
    {
        public XmasReminderSettings Xmas => GetSettingsModel<XmasReminderSettings>();
    }
}
