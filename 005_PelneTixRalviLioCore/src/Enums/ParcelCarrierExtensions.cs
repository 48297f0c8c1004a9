/*
 * Gives display names for parcel carriers: both Royal Mail values share one label, NotSet and null
 * give an empty string, and any other carrier shows its enum member name.
 */
namespace PelneTix.RalviLio.Core.Enums
{
    public static class ParcelCarrierExtensions
    {
        public static string GetDescription(this ParcelCarrier carrier)
        {
            switch(carrier)
            {
                case ParcelCarrier.RoyalMail:
                    return "Royal Mail";
                case ParcelCarrier.RoyalMailV4:
                    return "Royal Mail";
                case ParcelCarrier.NotSet:
                    return "";
                default:
                    return carrier.ToString();

            }
        }

        public static string GetDescription(this ParcelCarrier? carrier)
        {
            return carrier != null ? carrier.Value.GetDescription() : "";
        }
    }
}
