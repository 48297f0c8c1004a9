using System;
using System.Globalization;
using System.Linq;

namespace RalviLio.PostageOrderingApiClient.Client
{
    /// <summary>
    /// Helpers of the API classes.
    /// </summary>
    public static class ClientUtils
    {
        /// <summary>
        /// The first JSON content type, else the first one; null when none is given.
        /// </summary>
        public static string SelectHeaderContentType(string[] contentTypes)
        {
            return contentTypes.FirstOrDefault(IsJsonMime) ?? contentTypes.FirstOrDefault();
        }

        /// <summary>
        /// The accepted types joined for the Accept header; null when none is given.
        /// </summary>
        public static string SelectHeaderAccept(string[] accepts)
        {
            return accepts.Length == 0 ? null : (accepts.Contains("application/json", StringComparer.OrdinalIgnoreCase) ? "application/json" : string.Join(",", accepts));
        }

        /// <summary>
        /// A parameter as it goes in a query string.
        /// </summary>
        public static string ParameterToString(object obj)
        {
            return obj is bool b ? (b ? "true" : "false") : Convert.ToString(obj, CultureInfo.InvariantCulture);
        }

        private static bool IsJsonMime(string mime)
        {
            return mime.Equals("application/json", StringComparison.OrdinalIgnoreCase) || mime.EndsWith("+json", StringComparison.OrdinalIgnoreCase);
        }
    }
}
