/*
 * Holds the per-user settings values returned by the auth API. The second constructor copies all
 * thirteen properties one for one from an IUserSettingsApi, while the parameterless one leaves the
 * strings null and the flag false.
 */
using IApi.Models;

namespace EmbeddedDataAccess
{
    public class UserSettings
    {
        public UserSettings()
        {
        }

        /// <summary>
        /// A null settings argument throws NullReferenceException on the first read; values are
        /// copied as given, with no checks or defaults.
        /// </summary>
        public UserSettings(IUserSettingsApi settings)
        {
            Live_DPDUsername = settings.Live_DPDUsername;
            Live_DPDPassword = settings.Live_DPDPassword;
            Testing_DPDUsername = settings.Testing_DPDUsername;
            Testing_DPDPassword = settings.Testing_DPDPassword;
            Live_RoyalMailClientId = settings.Live_RoyalMailClientId;
            Live_RoyalMailClientSecret = settings.Live_RoyalMailClientSecret;
            Live_ProShippingUsername = settings.Live_ProShippingUsername;
            Live_ProShippingPassword = settings.Live_ProShippingPassword;
            Testing_RoyalMailClientId = settings.Testing_RoyalMailClientId;
            Testing_RoyalMailClientSecret = settings.Testing_RoyalMailClientSecret;
            Testing_ProShippingUsername = settings.Testing_ProShippingUsername;
            Testing_ProShippingPassword = settings.Testing_ProShippingPassword;
            UseRoyalMailSmsService = settings.UseRoyalMailSmsService;
        }

        /// <summary>
        /// The Live_ and Testing_ prefixes give paired sets of the same username, password, client
        /// id and secret fields; nothing in this class picks between them.
        /// </summary>
        public string Live_DPDUsername { get; set; }
        public string Live_DPDPassword { get; set; }
        public string Testing_DPDUsername { get; set; }
        public string Testing_DPDPassword { get; set; }
        public string Live_RoyalMailClientId { get; set; }
        public string Live_RoyalMailClientSecret { get; set; }
        public string Live_ProShippingUsername { get; set; }
        public string Live_ProShippingPassword { get; set; }
        public string Testing_RoyalMailClientId { get; set; }
        public string Testing_RoyalMailClientSecret { get; set; }
        public string Testing_ProShippingUsername { get; set; }
        public string Testing_ProShippingPassword { get; set; }
        public bool UseRoyalMailSmsService { get; set; }
    }
}
