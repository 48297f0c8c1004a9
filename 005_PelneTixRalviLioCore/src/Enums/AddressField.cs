/*
 * Names the parts of an address, from first line to country.
 */
namespace PelneTix.RalviLio.Core.Enums
{
    public enum AddressField
    {
        Line1,
        Line2,
        Line3,
        TownCity,
        State,
        Postcode,
        Country
    }
}
