using System;
using System.Web;

namespace PelneTix.RalviLio.Core.ExtensionMethods
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// Formats a DateTime instance using the provided format.
        /// </summary>
        /// <param name="date">A DateTime instance</param>
        /// <param name="format">Outputs a formatted date string using the specified format. 'O' will be replaced with the ordinal suffix of the day (i.e., st, nd, rd, th).</param>
        /// <returns></returns>
        public static string Format(this DateTime date, string format)
        {
            // Every capital O is swapped for the quoted suffix, so 3 March with "dO MMMM" gives
            // "3rd March"; the O format specifier cannot be used.
            return date.ToString(format.Replace("O", '"' + GetOrdinalSuffix(date.Day) + '"'));
        }

        private static string GetOrdinalSuffix(int num)
        {
            // 11, 12 and 13 take "th"; 21, 22, 23 and 31 take st, nd, rd.
            return
                (num % 10 == 1 && num != 11) ? "st" :
                (num % 10 == 2 && num != 12) ? "nd" :
                (num % 10 == 3 && num != 13) ? "rd" : "th";
        }

        /// <summary>
        /// Formats a TimeSpan instance using the provided format.
        /// </summary>
        /// <param name="timespan">A TimeSpan instance</param>
        /// <param name="date">Date context used for formatting.</param>
        /// <param name="format">Outputs a formatted date string using the specified format.</param>
        /// <returns></returns>
        public static string DateFormat(this TimeSpan timespan, string format, DateTime? date = null)
        {
            // Spans of a day or more roll onto the next date.
            var dateTime = (date ?? DateTime.Now).Date.Add(timespan);
            return dateTime.ToString(format).ToLower();
        }

        /// <summary>
        /// Formats a timespan as 12-hour time (e.g., '6:00am', '8:30am', '12:00pm', '12:45pm').
        /// </summary>
        /// <param name="timespan">A TimeSpan instance to format.</param>
        /// <returns></returns>
        public static string As12HourTime(this TimeSpan timespan)
        {
            // Drops ":00" for whole hours, so 6:00 gives "6am" and 8:30 gives "8:30am".
            return DateFormat(timespan, "h:mmtt").Replace(":00", "");
        }

        /// <summary>
        /// Formats a timespan as 24-hour time (e.g., '06:00', '08:30', '12:00', '12:45').
        /// </summary>
        /// <param name="timespan">A TimeSpan instance to format.</param>
        /// <returns></returns>
        public static string As24HourTime(this TimeSpan timespan)
        {
            // hh is hours of the day; days in the span are left out, so 25 hours gives "01:00".
            return timespan.ToString(@"hh\:mm");
        }

        public static string AsISO8601Date(this DateTime date)
        {
            return date.ToString("yyyy-MM-dd");
        }

        public static DateTime CustomisableNow(string requestKey = "now")
        {
            return CustomisableNow(HttpContext.Current?.Request, requestKey);
        }

        /// <summary>
        /// A "now" value in the query string or form overrides the clock; with no request it is the
        /// clock.
        /// </summary>
        public static DateTime CustomisableNow(HttpRequest request, string key = "now")
        {
            // Query string is checked before the form.
            var value = request?.QueryString[key] ?? request?.Form[key];

            if (!string.IsNullOrEmpty(value) && DateTime.TryParse(value, out var now))
            {
                return now;
            }

            return DateTime.Now;
        }

        public static DateTime? TryParseDateTime(this string input)
        {
            if (string.IsNullOrEmpty(input))
            {
                return null;
            }

            if (DateTime.TryParse(input, out var result))
            {
                return result;
            }

            return null;
        }

        public static bool IsSameDayOfYear(this DateTime input, DateTime comparison, int daysThreshold = 0)
        {
            var daysBetween = Math.Abs((input.Date - comparison.Date).Days);
            // Uses 365-day years, so over many years leap days make the match drift by a day.
            var daysModuloYear = daysBetween % 365;

            // Threshold 2 matches gaps of 0 to 2 days and 363 to 365 days, wrapping across the
            // year end.
            return daysModuloYear <= daysThreshold || daysModuloYear >= 365 - daysThreshold;
        }
    }
}
