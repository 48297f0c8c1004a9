using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using PelneTix.RalviLio.Core.Facades;
using PelneTix.RalviLio.Core.Interfaces;
using PelneTix.RalviLio.Core.Models;
using PelneTix.RalviLio.Core.Settings.Providers;

namespace PelneTix.RalviLio.Core.Settings
{
    /// <summary>
    /// Base settings
    /// </summary>
    public abstract class BaseSettings
    {
        /// <summary>
        /// The settings provider to use. By default it is the setting provider API.
        /// </summary>
        [JsonIgnore]
        public ISettingsProvider Provider { get; internal set; } = new DefaultSettingsProvider();

        private string _name;

        /// <summary>
        /// The name of these setting model i.e. Maybe the class name or nested name. Used for segregating settings by key/namespace
        /// </summary>
        [JsonIgnore]
        public string Name
        {
            get
            {
                // Lazily falls back to the class name, so the key prefix is "CheckoutSettings."
                // unless a parent model assigns a nested name.
                if (_name == null) _name = GetType().Name;
                return _name;
            }
            set => _name = value;
        }

        /// <summary>
        /// Child models are cached per instance by name, so repeated property reads return the same
        /// child object.
        /// </summary>
        private ConcurrentDictionary<string, BaseSettings> _models = new ConcurrentDictionary<string, BaseSettings>();

        /// <summary>
        /// Gets the setting value and falls back to the default value if not found
        /// </summary>
        /// <param name="key">The key of the setting to get i.e. 'Name'</param>
        /// <param name="fallback">The default value to use if not found</param>
        /// <returns>The value of the setting by key or the specified default</returns>
        protected string Get(string key, string fallback = null, bool cache = true)
        {
            // Every key is namespaced by Name first, so the same key in two models never collides.
            return Provider.Get(GetKey(key), fallback, cache);
        }

        /// <summary>
        /// Gets the JSON stored setting deserialised as a specified type
        /// </summary>
        /// <typeparam name="T">The type to deserialiser the JSON as</typeparam>
        /// <param name="key">The setting key of the JSON value</param>
        /// <returns>The deserialised value of the specified type or the default if not found or deserialising failed</returns>
        protected T Object<T>(string key, bool cache = true)
        {
            var value = Provider.Get(GetKey(key), null, cache);
            // Null or empty yields default(T); for a nullable T this lets callers apply their own
            // fallback with ??.
            if (string.IsNullOrEmpty(value)) return default(T);
            try
            {
                // Deserialisation errors are logged and swallowed, so a corrupt stored value reads
                // as default(T) and is never thrown.
                return JsonConvert.DeserializeObject<T>(value);
            }
            catch (Exception e)
            {
                // Pass the object in as logging context. This include the string value, so if there's an issue with the deserialisation
                // we have the value anyway for further investigation
                Log.Error("Could not deserialise setting value from database", e, new {key, value});
            }

            return default(T);
        }

        /// <summary>
        /// Gets the setting as a string array by comma separating each item
        /// </summary>
        /// <param name="key">The setting key</param>
        /// <returns>A comma separated string array</returns>
        protected string[] Array(string key, bool cache = true)
        {
            return Provider.Array(GetKey(key), cache);
        }

        /// <summary>
        /// Gets the value and attempts to parse it to an int, falls back to null if unsuccessful
        /// </summary>
        /// <param name="key">The setting to get</param>
        /// <returns>The int value of parsing the setting value, otherwise null</returns>
        protected int? Int(string key, bool cache = true)
        {
            // A missing or non-numeric value gives null, letting each property choose its default
            // with ??.
            return Get(key, cache: cache) is string i && int.TryParse(i, out var val) ? val : (int?) null;
        }

        /// <summary>
        /// Gets the value and attempts to parse it as a decimal value, falls back to null if unsuccessful
        /// </summary>
        /// <param name="key">The setting to get</param>
        /// <returns>The decimal value if parsing is successful, otherwise null</returns>
        protected decimal? Decimal(string key, bool cache = true)
        {
            // Decimal.TryParse follows the current culture, so the value should be written and
            // read under the same culture.
            return Get(key, cache: cache) is string i && decimal.TryParse(i, out var val) ? val : (decimal?) null;
        }

        /// <summary>
        /// Gets the value and attempts to convert it to a boolean value, falls back to null if unsuccessful
        /// </summary>
        /// <param name="key">The setting to get</param>
        /// <returns>The boolean value if parsing is successful, otherwise null</returns>
        protected bool? Boolean(string key, bool cache = true)
        {
            // Any stored value other than "true" (in any case) reads as false; only a missing
            // value gives null.
            return Get(key, cache: cache) is string i ? (bool?) (i.ToLower() == "true") : null;
        }

        /// <summary>
        /// Gets all numerical settings from a string array type setting
        /// </summary>
        /// <param name="key">The setting to get</param>
        /// <returns>An array of comma int values</returns>
        protected int[] IntArray(string key, bool cache = true)
        {
            // Entries that do not parse are dropped, not turned into zero; for "3,x,5" the result
            // is [3, 5].
            return Array(key, cache).Where(x => int.TryParse(x, out _)).Select(x => int.Parse(x)).ToArray();
        }

        /// <summary>
        /// Gets the value and attempts to parse as a DateTime
        /// </summary>
        /// <param name="key">The setting to get</param>
        /// <returns>The converted value if successful, otherwise returns null</returns>
        protected DateTime? Date(string key, bool cache = true)
        {
            var value = Get(key, cache: cache);
            // An empty or unparseable value gives null rather than DateTime.MinValue; RoundtripKind
            // keeps the Kind the "o" format wrote.
            return string.IsNullOrEmpty(value) || !DateTime.TryParse(value, null, System.Globalization.DateTimeStyles.RoundtripKind, out var val) ? null : (DateTime?) val;
        }

        /// <summary>
        /// Sets the value by key
        /// </summary>
        /// <param name="key">The setting key</param>
        /// <param name="value">The value to set</param>
        /// <param name="cache">Whether to also cache the value in memory. Ensure that it can be reset when changed by an admin for site performance mostly</param>
        protected void Set(string key, string value, bool cache = true)
        {
            Provider.Set(GetKey(key), value, cache);
        }

        /// <summary>
        /// Sets the value by key
        /// </summary>
        /// <param name="key">The setting key</param>
        /// <param name="value">The value to set</param>
        /// <param name="cache">Whether to also cache the value in memory. Ensure that it can be reset when changed by an admin for site performance mostly</param>
        protected void Set(string key, string[] value, bool cache = true)
        {
            Provider.Set(GetKey(key), value, cache);
        }

        /// <summary>
        /// Sets the value by key
        /// </summary>
        /// <param name="key">The setting key</param>
        /// <param name="value">The value to set</param>
        /// <param name="cache">Whether to also cache the value in memory. Ensure that it can be reset when changed by an admin for site performance mostly</param>
        protected void Set(string key, int? value, bool cache = true)
        {
            // A null value is stored as null, which later reads back as the fallback.
            Set(key, value?.ToString(), cache);
        }

        /// <summary>
        /// Sets the value by key
        /// </summary>
        /// <param name="key">The setting key</param>
        /// <param name="value">The value to set</param>
        /// <param name="cache">Whether to also cache the value in memory. Ensure that it can be reset when changed by an admin for site performance mostly</param>
        protected void Set(string key, decimal? value, bool cache = true)
        {
            Set(key, value?.ToString(), cache);
        }

        /// <summary>
        /// Sets the value as a comma separated array of string values
        /// </summary>
        /// <param name="key">The setting key</param>
        /// <param name="value">The value to set</param>
        /// <param name="cache">Whether to also cache the value in memory. Ensure that it can be reset when changed by an admin for site performance mostly</param>
        protected void Set(string key, int[] value, bool cache = true)
        {
            // A null array throws here, because Select is called on it directly.
            Set(key, value.Select(t => t.ToString()).ToArray(), cache);
        }

        /// <summary>
        /// Sets the value by key
        /// </summary>
        /// <param name="key">The setting key</param>
        /// <param name="value">The value to set</param>
        /// <param name="cache">Whether to also cache the value in memory. Ensure that it can be reset when changed by an admin for site performance mostly</param>
        protected void Set(string key, bool? value, bool cache = true)
        {
            // Stored in lower case to match the "true" check used by Boolean.
            Set(key, value?.ToString().ToLower(), cache);
        }

        /// <summary>
        /// Sets the value by key
        /// </summary>
        /// <param name="key">The setting key</param>
        /// <param name="value">The value to set</param>
        /// <param name="cache">Whether to also cache the value in memory. Ensure that it can be reset when changed by an admin for site performance mostly</param>
        protected void Set(string key, DateTime? value, bool cache = true)
        {
            // The round-trip "o" format keeps the full precision and the Kind, so Date reads back
            // the same moment.
            Set(key, value?.ToString("o"), cache);
        }

        /// <summary>
        /// Sets an object value as a JSON string value to be read back and deserialised later
        /// </summary>
        /// <param name="key">The setting key</param>
        /// <param name="value">The value to set</param>
        /// <param name="cache">Whether to also cache the value in memory. Ensure that it can be reset when changed by an admin for site performance mostly</param>
        protected void SetObject(string key, object value, bool cache = true)
        {
            try
            {
                // Serialisation errors are logged and swallowed, so a failed write leaves the old
                // stored value in place.
                var json = JsonConvert.SerializeObject(value);
                Set(key, json, cache);
            }
            catch (Exception e)
            {
                // Pass the key in as logging context so the failing setting can be identified
                Log.Error("Could not serialise setting value for database", e, new {key});
            }
        }

        /// <summary>
        /// Removes the setting from the database
        /// </summary>
        /// <param name="key">The setting key to remove</param>
        protected void Remove(string key)
        {
            Provider.Remove(GetKey(key));
        }

        /// <summary>
        /// Gets the key used for retrieving the value from the caching/database provider
        /// </summary>
        /// <param name="key">The setting key</param>
        /// <returns>Key of the setting including namespace i.e. ModelName.Setting</returns>
        protected string GetKey(string key) => (!string.IsNullOrEmpty(Name) ? Name + "." : "") + key;

        /// <summary>
        /// Gets a dependent/child settings model by name i.e. Namespace.SettingsModelName. By default uses the property/method name as the model name to retrieve, otherwise may be specified
        /// </summary>
        /// <typeparam name="T">The expected model retrieved</typeparam>
        /// <param name="name">The name to assign i.e. Namespace.BarSettings to be used as the unique identifier of the settings in the database</param>
        /// <returns>Instance of the type specified, with the Name/keyspace assigned</returns>
        protected T GetSettingsModel<T>([CallerMemberName] string name = null) where T : BaseSettings
        {
            // CallerMemberName makes the calling property's name the child key, so renaming that
            // property moves its settings to a new key.
            return (T) _models.GetOrAdd(name, key =>
            {
                // The child is resolved from the container and then given a nested name and the
                // parent's provider, so it reads from the same store under the parent's prefix.
                var instance = (T) App.Resolve(typeof(T));
                instance.Name = Name + "." + key;
                instance.Provider = Provider;
                return instance;
            });
        }
    }
}
