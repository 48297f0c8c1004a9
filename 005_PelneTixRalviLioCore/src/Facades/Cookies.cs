using Newtonsoft.Json;
using PelneTix.RalviLio.Core.ExtensionMethods;
using PelneTix.RalviLio.Core.Models.Session;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace PelneTix.RalviLio.Core.Facades
{
    /// <summary>
    /// Cookie helper class.
    /// </summary>
    public static class Cookies
    {
        /// <summary>
        /// Gets the recently viewed product lines.
        /// </summary>
        /// <returns>Returns a list of recently viewed product lines.</returns>
        public static RecentlyViewedItem[] RecentlyViewed
        {
            get { return Get<RecentlyViewedItem[]>("RecentlyViewed"); }
        }

        public static int? BasketID
        {
            get => GetEncrypted("BasketID").AsNullInt();
            set => SetEncrypted("BasketID", value, httpOnly: true);
        }

        public static int? WishlistID
        {
            get => GetEncrypted("WishlistID").AsNullInt();
            set => SetEncrypted("WishlistID", value, httpOnly: true);
        }

        public static int? CustomerID
        {
            get => GetEncrypted("CustomerID").AsNullInt();
            set => SetEncrypted("CustomerID", value, httpOnly: true);
        }

        public static string LoginMethod
        {
            get => GetEncrypted("LoginMethod");
            set => SetEncrypted("LoginMethod", value, httpOnly: true);
        }

        public static bool LoggedOut
        {
            get => Get("LoggedOut") == "true";
            set => Set("LoggedOut", value.ToString().ToLower(), expires: DateTime.Now.AddDays(1));
        }

        public static bool ShowApplePay
        {
            get => Get("ShowApplePay") == "true";
        }

        public static bool ShowGooglePay
        {
            get => Get("ShowGooglePay") == "true";
        }

        public static bool XmasBannerShown => Get("xmas_express_delivery_shown") == "true";

        public static bool GenericBannerShown => Get("header_banner_shown") == "true";
        public static bool HideRecentlyViewed => Get("hide_recently_viewed") == "true";

        /// <summary>
        /// Retrieves the value of a cookie by its key.
        /// </summary>
        /// <param name="key">The key of the cookie value to retrieve.</param>
        /// <param name="slidingExpiry">The optional sliding expiry date of the cookie.</param>
        /// <returns>Returns the value for the corresponding cookie.</returns>
        public static string Get(string key, DateTime? slidingExpiry = null)
        {
            if (slidingExpiry.HasValue)
            {
                // Only records the expiry for this request; AddSlidingCookies applies it when the
                // response is sent.
                SetSlidingExpiry(key, slidingExpiry.Value);
            }

            // The response collection is checked first so a value written earlier in this request
            // wins over what the browser sent.
            if (HttpContext.Current?.Response?.Cookies?.AllKeys?.Contains(key) == true)
            {
                return HttpContext.Current.Response.Cookies[key].Value;
            }
            else if (HttpContext.Current?.Request?.Cookies?[key] != null)
            {
                return HttpContext.Current.Request.Cookies[key].Value;
            }

            return null;
        }

        /// <summary>
        /// Gets a cookie value by its key. Automatically deserializes the value using the inferred Type T.
        /// </summary>
        /// <typeparam name="T">The target inferred type for the deserializer.</typeparam>
        /// <param name="key">The key of the value to get.</param>
        /// <returns>Returns the deserialized value for the corresponding key.</returns>
        public static T Get<T>(string key)
        {
            var value = Get(key);

            if (string.IsNullOrEmpty(value))
            {
                return default;
            }

            try
            {
                return JsonConvert.DeserializeObject<T>(value);
            }
            catch (Exception)
            {
                return default;
            }
        }

        /// <summary>
        /// Sets the value of a cookie by its key.
        /// </summary>
        /// <param name="key">The key of the cookie value.</param>
        /// <param name="value">The value of the cookie.</param>
        /// <param name="expires">Optional expiry date for the cookie.</param>
        /// <param name="httpOnly">True if the cookie can only be accessed over HTTP only.</param>
        /// <returns>Returns the value that was provided.</returns>
        public static object Set(string key, object value, DateTime? expires = null, bool httpOnly = false)
        {
            if (value != null)
            {
                if (HttpContext.Current?.Response != null)
                {
                    // An explicit expiry always overrides the sliding one; keys not in the sliding
                    // table get DateTime.MinValue, which makes a session cookie.
                    if (!expires.HasValue && _slidingExpiries.ContainsKey(key))
                    {
                        expires = _slidingExpiries[key](DateTime.Now);
                    }

                    // Response.Cookies[key] creates the cookie on first access, so every later
                    // line edits that same entry.
                    HttpContext.Current.Response.Cookies[key].Value = Convert.ToString(value);
                    HttpContext.Current.Response.Cookies[key].HttpOnly = httpOnly;
                    // The local time is converted to UTC, which the browser and IsExpired expect.
                    HttpContext.Current.Response.Cookies[key].Expires = ToUTC(expires.GetValueOrDefault());
                    HttpContext.Current.Response.Cookies[key].SameSite = SameSiteMode.Lax;
                    // Secure is set only when this request came over HTTPS, so cookies still work
                    // on plain HTTP.
                    HttpContext.Current.Response.Cookies[key].Secure = HttpContext.Current.Request.IsSecureConnection;
                }
            }
            else
            {
                Remove(key);
            }

            return value;
        }

        public static void Set(HttpCookie cookie)
        {
            if (HttpContext.Current?.Response != null)
            {
                // The existing response cookie is dropped first so the new instance replaces all
                // its settings rather than merging into them.
                if (HttpContext.Current.Response.Cookies.AllKeys.Contains(cookie.Name))
                {
                    HttpContext.Current.Response.Cookies.Remove(cookie.Name);
                }

                HttpContext.Current.Response.Cookies.Set(cookie);
            }
        }

        /// <summary>
        /// Retrieves the value of a cookie by its key. Handles decryption.
        /// </summary>
        /// <param name="key">The key of the cookie value to retrieve.</param>
        /// <returns>Returns the value for the corresponding cookie.</returns>
        public static string GetEncrypted(string key)
        {
            var value = Get(key);
            // Decrypt returns null for tampered or foreign values, so a bad cookie reads as
            // absent.
            return value != null ? Security.Decrypt(value) : null;
        }

        /// <summary>
        /// Sets the value of a cookie by its key. Handles encryption.
        /// </summary>
        /// <param name="key">The key of the cookie value.</param>
        /// <param name="value">The value of the cookie.</param>
        /// <param name="expires">Optional expiry date for the cookie.</param>
        /// <param name="httpOnly">True if the cookie can only be accessed over HTTP only.</param>
        /// <returns>Returns the value that was provided.</returns>
        public static object SetEncrypted(string key, object value, DateTime expires = default, bool httpOnly = true)
        {
            if (value != null)
            {
                if (HttpContext.Current?.Response != null)
                {
                    HttpContext.Current.Response.Cookies[key].Value = Security.Encrypt(value);
                    HttpContext.Current.Response.Cookies[key].HttpOnly = httpOnly;
                    HttpContext.Current.Response.Cookies[key].Expires = ToUTC(expires);
                    HttpContext.Current.Response.Cookies[key].SameSite = SameSiteMode.Lax;
                    HttpContext.Current.Response.Cookies[key].Secure = HttpContext.Current.Request.IsSecureConnection;
                }
            }
            else
            {
                Remove(key);
            }

            return value;
        }

        /// <summary>
        /// Removes a cookie by its key.
        /// </summary>
        /// <param name="key">The key of the cookie.</param>
        public static void Remove(string key)
        {
            if (HttpContext.Current?.Response != null)
            {
                // A blank cookie dated yesterday tells the browser to delete it.
                Set(new HttpCookie(key)
                {
                    Expires = ToUTC(DateTime.Now.AddDays(-1))
                });
            }

            // Also dropped from the request so Get and Has in the same request no longer see the
            // old value.
            if (HttpContext.Current?.Request?.Cookies[key] != null)
            {
                HttpContext.Current.Request.Cookies.Remove(key);
            }
        }

        /// <summary>
        /// Checks if a cookie is already expired. Does NOT check if a cookie is removed.
        /// </summary>
        /// <param name="key">The key of the cookie.</param>
        /// <returns>Returns true if the cookie is expired, false otherwise.</returns>
        public static bool IsExpired(string key)
        {
            // Only looks at the response; a request cookie never carries an expiry, so it is never
            // reported as expired.
            return HttpContext.Current?.Response?.Cookies?[key]?.IsExpired() ?? false;
        }

        /// <summary>
        /// Checks if a cookie is present and has a value (from the client or the server).
        /// </summary>
        /// <param name="key">The key of the cookie.</param>
        /// <returns>Returns true of the cookie has value, false otherwise.</returns>
        public static bool Has(string key)
        {
            return (HttpContext.Current?.Response?.Cookies?.AllKeys?.Contains(key) == true && !IsExpired(key))
                || (HttpContext.Current?.Request?.Cookies?[key] != null && HttpContext.Current?.Request?.Cookies?[key]?.Value != null);
        }

        /// <summary>
        /// Call late in the request: each sliding cookie the browser sent is copied onto the
        /// response with a fresh expiry so it stays alive while the visitor is active.
        /// </summary>
        public static void AddSlidingCookies(HttpRequest request, HttpResponse response)
        {
            // Once headers are sent cookies can no longer be added, so nothing is done.
            if (response.HeadersWritten)
            {
                return;
            }

            foreach (var expiry in SlidingExpiries)
            {
                var hasReqCookie = request.Cookies.AllKeys.Contains(expiry.Key);
                var hasResCookie = response.Cookies.AllKeys.Contains(expiry.Key);

                if (hasReqCookie && !hasResCookie)
                {
                    response.Cookies.Set(request.Cookies[expiry.Key]);
                    // A request cookie carries no HttpOnly or Secure flag: both are set again as the setters above set them.
                    response.Cookies[expiry.Key].HttpOnly = new[] { "BasketID", "CustomerID", "LoginMethod" }.Contains(expiry.Key);
                    response.Cookies[expiry.Key].Secure = request.IsSecureConnection;
                    hasResCookie = true;
                }

                // A cookie already expired in this request is being removed and must not be
                // revived.
                if (hasResCookie && !response.Cookies[expiry.Key].IsExpired())
                {
                    response.Cookies[expiry.Key].Expires = ToUTC(expiry.Value);
                }
            }
        }

        private static void SetSlidingExpiry(string key, DateTime expiry)
        {
            if (HttpContext.Current?.Items != null)
            {
                var expiries = HttpContext.Current.Items.GetOrAdd("SlidingExpiries", () => new Dictionary<string, DateTime>());

                expiries[key] = expiry;
            }
        }

        /// <summary>
        /// Each entry turns the current time into that cookie's renewal expiry; a BasketID read at
        /// 10 March is renewed to 10 April.
        /// </summary>
        private static readonly Dictionary<string, Func<DateTime, DateTime>> _slidingExpiries = new Dictionary<string, Func<DateTime, DateTime>>()
        {
            { "BasketID", now => now.AddMonths(1) },
            { "CustomerID", now => now.AddMinutes(Session.Duration) },
            { "LoginMethod", now => now.AddMinutes(Session.Duration) },
            { "RecentlyViewed", now => now.AddDays(7) },
            { "xmas_express_delivery_shown", now => now.AddDays(3) },
            { "header_banner_shown", now => now.AddDays(3) },
        };

        private static Dictionary<string, DateTime> SlidingExpiries
        {
            get
            {
                var result = new Dictionary<string, DateTime>();
                var now = DateTime.Now;

                foreach (var expiry in _slidingExpiries)
                {
                    result[expiry.Key] = expiry.Value(now);
                }

                // Per-request expiries passed to Get override the defaults for the same key.
                if (HttpContext.Current?.Items != null && HttpContext.Current.Items.TryGetValue("SlidingExpiries", out Dictionary<string, DateTime> storedExpires))
                {
                    foreach (var expiry in storedExpires)
                    {
                        result[expiry.Key] = expiry.Value;
                    }
                }

                return result;
            }
        }

        private static DateTime SessionTimeout
        {
            get
            {
                return DateTime.Now.AddMinutes(Session.Duration);
            }
        }

        private static DateTime ToUTC(DateTime value)
        {
            // MinValue stays as it is: it marks a session cookie.
            return value == DateTime.MinValue ? value : value.ToUniversalTime();
        }

        /// <summary>
        /// Determines if a cookie is expired.
        /// </summary>
        /// <param name="cookie">The cookie instance.</param>
        /// <returns>Returns true if the cookie is expired, false otherwise.</returns>
        public static bool IsExpired(this HttpCookie cookie)
        {
            if (cookie == null)
            {
                return false;
            }

            // MinValue means a session cookie with no set expiry, which counts as not expired.
            return cookie.Expires != DateTime.MinValue && cookie.Expires <= DateTime.UtcNow;
        }
    }
}
