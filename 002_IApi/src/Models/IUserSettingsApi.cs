/*
 * Carrier credential settings split into live and testing sets, each credential being a username
 * and password or a client id and secret string, plus two flags that choose SMS services.
 */
namespace IApi.Models
{
    public interface IUserSettingsApi
    {
        // Live DPD info
        string Live_DPDUsername { get; set; }
        string Live_DPDPassword { get; set; }

        // Testing DPD info
        string Testing_DPDUsername { get; set; }
        string Testing_DPDPassword { get; set; }

        /// <summary>
        /// Each Live_ property has a Testing_ counterpart with the same suffix, so the two sets
        /// mirror each other field for field.
        /// </summary>
        string Live_RoyalMailClientId { get; set; }
        string Live_RoyalMailClientSecret { get; set; }

        string Live_ProShippingUsername { get; set; }
        string Live_ProShippingPassword { get; set; }

        // Live RM v4 api
        string Live_RoyalMailV4ClientId { get; set; }
        string Live_RoyalMailV4ClientSecret { get; set; }

        // Testing
        string Testing_RoyalMailClientId { get; set; }
        string Testing_RoyalMailClientSecret { get; set; }

        string Testing_ProShippingUsername { get; set; }
        string Testing_ProShippingPassword { get; set; }
        string Testing_RoyalMailV4ClientId { get; set; }
        string Testing_RoyalMailV4ClientSecret { get; set; }

        /// <summary>
        /// Two independent booleans, one for each integration version; nothing here stops both from
        /// being true.
        /// </summary>
        bool UseRoyalMailSmsService { get; set; }
        bool UseRoyalMailV4SmsService { get; set; }
    }
}
