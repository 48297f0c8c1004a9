using PelneTix.RalviLio.Core.ExtensionMethods;
using PelneTix.RalviLio.Core.Models;
using System;
using System.Web;

namespace PelneTix.RalviLio.Core.Facades
{
    /// <summary>
    /// Session helper class.
    /// </summary>
    public static class Session
    {
        /// <summary>
        /// Gets the admin session data.
        /// </summary>
        /// <value>Returns the admin session data for the current session.</value>
        public static AdminSession Admin
        {
            // Created on first access and kept in session state for later requests.
            get => GetOrCreate<AdminSession>("AdminSession", () => new AdminSession());
        }

        /// <summary>
        /// Gets the frontend session data.
        /// </summary>
        /// <value>Returns the frontend session data for the current session.</value>
        public static FrontendSession Frontend
        {
            get => GetOrCreate<FrontendSession>("FrontendSession", () => new FrontendSession());
        }

        /// <summary>
        /// Timeout in minutes, or 60 when there is no session, such as in a background task.
        /// </summary>
        public static int Duration => HttpContext.Current?.Session?.Timeout ?? 60;

        /// <summary>
        /// Gets a session value by its key.
        /// </summary>
        /// <param name="key">The key for the session value.</param>
        /// <returns>Returns the object containing the session value.</returns>
        public static object Get(string key)
        {
            return HttpContext.Current?.Session?[key];
        }

        /// <summary>
        /// Gets a session value by its key or creates the value with the provided delegate when it does not exist.
        /// </summary>
        /// <typeparam name="T">The inferred type of the session value.</typeparam>
        /// <param name="key">The key for the session value.</param>
        /// <param name="create">The delegate to call when creating a new instance of the session value.</param>
        /// <returns>Returns the session value for the corresponding key.</returns>
        public static T GetOrCreate<T>(string key, Func<T> create)
        {
            // A stored null counts as missing, so create runs again.
            if (!Has(key))
            {
                var value = create();

                Set(key, value);

                return value;
            }

            // Throws InvalidCastException if another type was stored under the key.
            return (T) Get(key);
        }

        /// <summary>
        /// Sets a session value by its key.
        /// </summary>
        /// <param name="key">The key for the session value.</param>
        /// <param name="value">The object value for the session.</param>
        /// <returns>Returns the value that was provided.</returns>
        public static object Set(string key, object value)
        {
            // Setting null removes the key rather than storing null.
            if (value != null)
            {
                if (HttpContext.Current?.Session != null)
                {
                    HttpContext.Current.Session[key] = value;
                }
            }
            else
            {
                Remove(key);
            }

            return value;
        }

        /// <summary>
        /// Removes a session value by its key.
        /// </summary>
        /// <param name="key">The session key.</param>
        public static void Remove(string key)
        {
            if (Has(key))
            {
                HttpContext.Current?.Session?.Remove(key);
            }
        }

        /// <summary>
        /// Checks if a session value exists by its key.
        /// </summary>
        /// <param name="key">The session key.</param>
        /// <returns>Returns true if a session value exists, false otherwise.</returns>
        public static bool Has(string key)
        {
            return HttpContext.Current?.Session?[key] != null;
        }
    }
}
