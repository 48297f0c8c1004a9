/*
 * Reads a named entry as a nullable bool: null when the key is absent, true only when the value
 * exactly equals trueValue, with case mattering.
 */
using System;
using System.Collections.Specialized;
using System.Linq;

namespace PelneTix.RalviLio.Core.ExtensionMethods
{
	public static class NameValueCollectionExtensions
	{
		public static bool? BooleanValue(this NameValueCollection collection, string name, string trueValue = "true")
		{
			if (collection == null || !collection.AllKeys.Contains(name))
				return null;

			return collection[name] == trueValue;
		}
	}
}
