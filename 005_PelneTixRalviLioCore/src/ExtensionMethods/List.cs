/*
 * Queue-style and stack-style removal for lists, plus comma joining; null or empty inputs give
 * default values instead of throwing.
 */
using System.Collections.Generic;
using System.Linq;

namespace PelneTix.RalviLio.Core.ExtensionMethods
{
    public static class List
    {
        public static T Shift<T>(this List<T> list)
        {
            if (list == null || list.Count == 0)
                return default(T);

            var first = list.First();
            // Removing index 0 moves every later element, so the cost grows with the list's
            // length.
            list.RemoveAt(0);

            return first;
        }

        public static T Pop<T>(this List<T> list)
        {
            if (list == null || list.Count == 0)
                return default(T);

            var last = list.Last();
            list.RemoveAt(list.Count - 1);

            return last;
        }

        /// <summary>
        /// Uses each value's ToString, so [1,2,3] gives "1,2,3"; a null sequence gives an empty
        /// string.
        /// </summary>
        public static string CommaSeparated<T>(this IEnumerable<T> values)
        {
            return (values != null) ? string.Join(",", values) : "";
        }
    }
}
