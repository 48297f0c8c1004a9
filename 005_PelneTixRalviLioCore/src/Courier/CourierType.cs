/*
 * Courier choices; members take implicit values from 0 in declaration order.
 */
namespace PelneTix.RalviLio.Core.Courier
{
    public enum CourierType
    {
        RoyalMail,
        DPD,
        Collection,
        RoyalMailV4,
        IMS,
        RM_INT,
        RM_INTTRK48
    }
}
