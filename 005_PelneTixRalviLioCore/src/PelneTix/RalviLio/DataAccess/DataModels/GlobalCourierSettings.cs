/*
 * A plain data model with live and testing credential pairs for DPD, Royal Mail, Royal Mail V4 and
 * ProShipping, two integer shipping-weight values, and two flags that choose between the Royal
 * Mail SMS services. It has no behaviour of its own. Each member is an auto-property that keeps
 * its type's default (null, 0 or false) until it is set.
 */
namespace PelneTix.RalviLio.DataAccess.DataModels
{
    public class GlobalCourierSettings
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
        /// Both are plain ints, and this class fixes no unit or range for them.
        /// </summary>
        public int ShippingBoxWeight { get; set; }
        public int ShippingWeightUpgrade { get; set; }


        public bool UseRoyalMailSmsService { get; set; }
        public bool UseRoyalMailV4SmsService { get; set; }
    }
}
