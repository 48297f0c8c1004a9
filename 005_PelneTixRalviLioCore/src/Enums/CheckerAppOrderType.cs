/*
 * Order categories for a checker app, numbered from zero implicitly.
 */
namespace PelneTix.RalviLio.Core.Enums
{
    public enum CheckerAppOrderType
    {
        Plain,
        DPD,
        Special,
        Collection,
        GW
    }
}
