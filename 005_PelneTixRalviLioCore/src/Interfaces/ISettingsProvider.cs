namespace PelneTix.RalviLio.Core.Interfaces
{
    /// <summary>
    /// A store of settings by key, read and written by the settings models.
    /// </summary>
    public interface ISettingsProvider
    {
        /// <summary>
        /// The value of the key, or the fallback when it has none.
        /// </summary>
        string Get(string key, string fallback = null, bool cache = true);

        /// <summary>
        /// The array value of the key, empty when it has none.
        /// </summary>
        string[] Array(string key, bool cache = true);

        /// <summary>
        /// Sets the value of the key.
        /// </summary>
        void Set(string key, string value, bool cache = true);

        /// <summary>
        /// Sets the array value of the key.
        /// </summary>
        void Set(string key, string[] value, bool cache = true);

        /// <summary>
        /// Removes the key's values.
        /// </summary>
        void Remove(string key);

        /// <summary>
        /// Stores the changes made.
        /// </summary>
        void Save();
    }
}
