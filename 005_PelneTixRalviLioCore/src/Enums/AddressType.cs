/*
 * Address kind keys held as lowercase strings, not enum numbers.
 */
namespace PelneTix.RalviLio.Core.Enums
{
    public static class AddressType
    {
        public const string Billing = "billing";
        public const string Shipping = "shipping";
    }
}
