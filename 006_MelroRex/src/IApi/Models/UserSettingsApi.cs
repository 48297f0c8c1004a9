/*
 * Holds the user settings returned by the server's user endpoint: username and password or client
 * id and secret pairs for several shipping carriers, each in a live and a testing set, plus two
 * SMS service flags. String fields stay null when absent from the reply.
 */
namespace IApi.Models
{
    public class UserSettingsApi : IUserSettingsApi
    {
        public string Live_DPDUsername { get; set; }
        public string Live_DPDPassword { get; set; }
        public string Testing_DPDUsername { get; set; }
        public string Testing_DPDPassword { get; set; }
        public string Live_RoyalMailClientId { get; set; }
        public string Live_RoyalMailClientSecret { get; set; }
        public string Live_ProShippingUsername { get; set; }
        public string Live_ProShippingPassword { get; set; }
        public string Live_RoyalMailV4ClientId { get; set; }
        public string Live_RoyalMailV4ClientSecret { get; set; }
        public string Testing_RoyalMailClientId { get; set; }
        public string Testing_RoyalMailClientSecret { get; set; }
        public string Testing_ProShippingUsername { get; set; }
        public string Testing_ProShippingPassword { get; set; }
        public string Testing_RoyalMailV4ClientId { get; set; }
        public string Testing_RoyalMailV4ClientSecret { get; set; }
        /// <summary>
        /// Both flags default to false when the server's reply leaves them out.
        /// </summary>
        public bool UseRoyalMailSmsService { get; set; }
        public bool UseRoyalMailV4SmsService { get; set; }
    }
}
