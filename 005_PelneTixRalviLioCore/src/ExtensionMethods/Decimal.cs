using System;
using PelneTix.RalviLio.Core.Facades;
using System.Globalization;

namespace PelneTix.RalviLio.Core.ExtensionMethods
{
    public static class Decimal
    {
        /// <summary>
        /// Converts a decimal into the default currency string format
        /// </summary>
        public static string AsCash(this decimal price)
        {
            // Gives an HTML entity for the pound sign, so the output is only for HTML. The sign
            // goes before the symbol, so -3.5 gives "-&pound;3.50".
            return string.Format(CultureInfo.InvariantCulture, Config.IsUSSite ? "{0}${1}" : "{0}&pound;{1}", (price < decimal.Zero) ? "-" : string.Empty, Math.Abs(price).ToString("#,##0.00"));
        }

        /// <summary>
        /// Converts a decimal into the default currency string format
        /// </summary>
        public static string AsCashRaw(this decimal price)
        {
            // The same format with a literal pound character, for plain text output.
            return string.Format(CultureInfo.InvariantCulture, Config.IsUSSite ? "{0}${1}" : "{0}£{1}", (price < decimal.Zero) ? "-" : string.Empty, Math.Abs(price).ToString("#,##0.00"));
        }

        /// <summary>
        /// Converts a decimal value of pounds into its value in pennies
        /// </summary>
        /// <param name="price">The decimal price</param>
        public static int ToPennies(this decimal price)
        {
            // Dont use int price *= 100;
            return Convert.ToInt32(price * 100);
        }

        public static string Truncated(this decimal price)
        {
            // "Truncated" only drops the currency symbol. The value is rounded to two places, not
            // cut.
            return string.Format(CultureInfo.InvariantCulture, "{0}{1}", (price < decimal.Zero) ? "-" : string.Empty, Math.Abs(price).ToString("#,##0.00"));
        }

        public static string TruncatedToSingle(this decimal price)
        {
            // Rounds to one decimal place with thousands separators, so 1234.56 gives "1,234.6".
            return string.Format(CultureInfo.InvariantCulture, "{0}{1}", (price < decimal.Zero) ? "-" : string.Empty, Math.Abs(price).ToString("#,##0.0"));
        }

        /// <summary>
        /// Fixed-point notation of a decimal, i.e. 3.116 becomes 3.1. Uses InvariantCulture to ensure a period is always the decimal sperator.
        /// </summary>
        /// <param name="value">The decimal value to be formatted</param>
        /// <returns></returns>
        public static string SingleFixedPoint(this decimal value)
        {
            return value.ToString("F1", CultureInfo.InvariantCulture);
        }
    }
}
