/*
 * Holds one set of courier credentials (DPD, Royal Mail, Royal Mail V4, ProShipping), read and
 * written through the settings store. The keys are prefixed with this model's name, for example
 * "CourierSettings.DPDUsername" while Name keeps its default. Each getter passes an empty-string
 * fallback to Get.
 */
using PelneTix.RalviLio.Core.Enums;
using PelneTix.RalviLio.Core.Facades;

namespace PelneTix.RalviLio.Core.Settings
{
    public class CourierSettings : BaseSettings
    {
        // Credentials
        public string DPDUsername
        {
            // Callers checking for a missing credential should use string.IsNullOrEmpty, because
            // the fallback gives "" rather than null.
            get => Get(nameof(DPDUsername), "");
            set => Set(nameof(DPDUsername), value);
        }

        public string DPDPassword
        {
            get => Get(nameof(DPDPassword), "");
            set => Set(nameof(DPDPassword), value);
        }

        public string RoyalMailClientId
        {
            get => Get(nameof(RoyalMailClientId), "");
            set => Set(nameof(RoyalMailClientId), value);
        }

        public string RoyalMailClientSecret
        {
            get => Get(nameof(RoyalMailClientSecret), "");
            set => Set(nameof(RoyalMailClientSecret), value);
        }

        public string ProShippingUsername
        {
            get => Get(nameof(ProShippingUsername), "");
            set => Set(nameof(ProShippingUsername), value);
        }

        public string ProShippingPassword
        {
            get => Get(nameof(ProShippingPassword), "");
            set => Set(nameof(ProShippingPassword), value);
        }

        public string RoyalMailV4ClientId
        {
            get => Get(nameof(RoyalMailV4ClientId), "");
            set => Set(nameof(RoyalMailV4ClientId), value);
        }

        public string RoyalMailV4ClientSecret
        {
            get => Get(nameof(RoyalMailV4ClientSecret), "");
            set => Set(nameof(RoyalMailV4ClientSecret), value);
        }
    }
}
