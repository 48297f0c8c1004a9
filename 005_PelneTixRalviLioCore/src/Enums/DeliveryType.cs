/*
 * Delivery options; Standard is 0, so an unset value means Standard.
 */
namespace PelneTix.RalviLio.Core.Enums
{
    public enum DeliveryType
    {
        Standard,
        Express,
        Saturday,
        Collection,
        CLICK_AND_COLLECT,
        COURIER,
        DPD_ONLY
    }
}
