/*
 * Key-value store scoped to the current request through HttpContext.Items. Outside a request it
 * falls back to a synchronized Hashtable shared by the whole process, whose values outlive any
 * request.
 */
using System;
using System.Collections;
using System.Web;

namespace PelneTix.RalviLio.Core.Facades
{
    public static class ScopedCache
    {
        private static Lazy<Hashtable> FallbackItems = new Lazy<Hashtable>(() => Hashtable.Synchronized(new Hashtable()));

        private static Hashtable Items => ((Hashtable)HttpContext.Current?.Items) ?? FallbackItems.Value;

        public static object Get(string key, string fallback = null)
        {
            return Items[key] ?? fallback;
        }

        public static T Get<T>(string key, T fallback)
        {
            return Items.ContainsKey(key) ? (T)Items[key] : fallback;
        }

        public static T Get<T>(string key)
        {
            if (!Items.ContainsKey(key))
            {
                return default;
            }

            return (T)Items[key];
        }

        public static object Set(string key, object value)
        {
            return (Items[key] = value);
        }

        public static T Set<T>(string key, T value)
        {
            Items[key] = value;

            return value;
        }

        public static object GetOrCreate(string key, Func<object> create)
        {
            // Resolves to the non-generic Get. A key stored with null counts as missing, so create
            // runs again, and the value is always written back through Set.
            var value = Get(key, null);

            if (value == null)
            {
                value = create();
            }

            return Set(key, value);
        }

        public static T GetOrCreate<T>(string key, Func<T> create)
        {
            var value = Get(key, null);

            if (value == null)
            {
                value = create();
            }

            // The stored value is cast to T, so a key stored with another type cannot be read
            // through this method.
            return (T)Set(key, value);
        }
    }
}
