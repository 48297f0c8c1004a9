/*
 * Null-tolerant lookup helpers for generic and non-generic dictionaries, plus query-string
 * building; a null dictionary yields the default value or null instead of throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace PelneTix.RalviLio.Core.ExtensionMethods
{
	public static class Dictionary
	{
		public static TValue GetOrAdd<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key, Func<TValue> value)
		{
			if (dict == null)
				return default(TValue);

			// The factory runs only when the key is absent, and its result is stored in the
			// dictionary.
			if (!dict.ContainsKey(key))
				dict[key] = value();

			return dict[key];
		}

		public static TValue GetOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key, Func<TValue> defaultFactory = null)
		{
			return (dict != null && dict.TryGetValue(key, out var value)) ?
				value : (defaultFactory != null ? defaultFactory() : default(TValue));
		}

		public static T GetOrDefault<T>(this IDictionary<string, object> dict, string key, Func<T> defaultFactory = null)
		{
			// A stored value of another type counts as missing and gives the default; a stored
			// null also fails the type test.
			return (dict != null && dict.TryGetValue(key, out var value)) && value is T ?
				(T)value : (defaultFactory != null ? defaultFactory() : default(T));
		}

		public static T GetOrDefault<T>(this IDictionary<string, object> dict, string key, T defaultValue)
		{
			return dict.GetOrDefault<T>(key, () => defaultValue);
		}

		public static string ToQueryString<TKey, TValue>(this IDictionary<TKey, TValue> dict)
		{
			if (dict == null)
				return null;

			// An entry with a null value renders as the key alone, or "-" if the key is also null;
			// nothing is URL-encoded, so {a:1, b:null} gives "a=1&b".
			var kvStrings = dict.Select(x => x.Value != null ? string.Format("{0}={1}",x.Key,x.Value) : ((x.Key != null ? x.Key.ToString() : null) ?? "-"));
			return string.Join("&", kvStrings);
		}

		public static T GetOrAdd<T>(this IDictionary dict, object key, Func<T> value)
		{
			if (dict == null)
				return default(T);

			if (!dict.Contains(key))
				dict[key] = value();

			// The cast throws if the stored value is not a T.
			return (T)dict[key];
		}

		/// <summary>
		/// Unlike the typed GetOrDefault, a key present with a value of the wrong type throws on
		/// the cast instead of returning false.
		/// </summary>
		public static bool TryGetValue<T>(this IDictionary dict, object key, out T value)
		{
			if (dict == null || !dict.Contains(key))
			{
				value = default(T);
				return false;
			}

			value = (T)dict[key];
			return true;
		}

	}
}
