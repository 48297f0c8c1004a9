/*
 * Collects the sales identifier strings; the gender ones come from GenderExtensions so both stay
 * in step, giving "boys", "girls" and "neut".
 */
namespace PelneTix.RalviLio.Core.Enums
{
    public static class SalesIdentifier
    {
        public static string Boy => Gender.Boy.ToSalesIdentifier();

        public static string Girl => Gender.Girl.ToSalesIdentifier();

		public static string Neuter => Gender.Neuter.ToSalesIdentifier();

        public const string All = "all";
        public const string Other = "other";
    }
}
