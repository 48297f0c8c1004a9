/*
 * Courier service levels, numbered implicitly from zero in declaration order.
 */
namespace PelneTix.RalviLio.Core.Courier.RoyalMail
{
    public enum Method
    {
        Tracked24,
        Tracked48,
        SpecialDelivery1PM,
        SpecialDeliverySaturday,
        BFPO,
        FIRST,
        EXPRESS,
        EXPRESSAM,
        NEXT
    }
}
