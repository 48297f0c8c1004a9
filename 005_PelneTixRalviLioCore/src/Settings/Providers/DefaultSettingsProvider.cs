using System.Collections.Generic;
using PelneTix.RalviLio.Core.Interfaces;

namespace PelneTix.RalviLio.Core.Settings.Providers
{
	/// <summary>
	/// Provides a fallback instance for when the main settings store isn't available.
	/// </summary>
	public class DefaultSettingsProvider : ISettingsProvider
	{
		/// <summary>
		/// Plain and array values live in separate maps, so the same key can hold one of each.
		/// </summary>
		private readonly Dictionary<string, string> data = new Dictionary<string, string>();
		private readonly Dictionary<string, string[]> arrayData = new Dictionary<string, string[]>();

		public string Get(string key, string fallback = null, bool cache = true)
			=> data.TryGetValue(key, out string value) ? value : fallback;

		public string[] Array(string key, bool cache = true)
			=> arrayData.TryGetValue(key, out string[] value) ? value ?? new string[] { } : new string[] { };

		public void Set(string key, string value, bool cache = true)
			=> data[key] = value;

		public void Set(string key, string[] value, bool cache = true)
			=> arrayData[key] = value;

		public void Remove(string key)
		{
			if (data.ContainsKey(key)) data.Remove(key);
			if (arrayData.ContainsKey(key)) arrayData.Remove(key);
		}

		/// <summary>
		/// Doesn't need to do anything since it's actually 
		/// stored in the settings object.
		/// </summary>
		public void Save()
		{
		}
	}
}
