/*
 * Exposes application settings as static properties. Each property reads a key from the app
 * settings section through Get or Boolean and substitutes a fallback when the key is absent.
 * Nothing is cached here, so every read goes back to ConfigurationManager. Some values are fixed
 * in code, and a few derive from others. The analytics key depends on Environment, the hreflang
 * key falls back to APIAuthKey, and the 3-D Secure URLs are built from path constants.
 */
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Configuration;
using PelneTix.RalviLio.Core.Helpers;

namespace PelneTix.RalviLio.Core.Facades
{
    public static class Config
    {
		/// <summary>
		/// Relative paths. The two 3-D Secure ones feed ThreeDSNotificationURL and
		/// ThreeDS2NotificationURL through HttpHelper.Url.
		/// </summary>
		public const string AppleSignInRedirectPath = "my-account/apple-sign-in";
		public const string ThreeDSNotificationPath = "checkout/3ds-response";
		public const string ThreeDS2NotificationPath = "checkout/3ds2-response";


		#region USEFUL

		/// <summary>
		/// Defaults to "Live" when unset. The value also prefixes the key that GoogleAnalyticsID
		/// reads.
		/// </summary>
		public static string Environment {
			get { 
				return Get("Environment", "Live");
			}
		}

		/// <summary>
		/// Gets the currency code used for the current site
		/// </summary>
		public static string CurrencyCode => "GBP";

		#endregion

		#region PAYMENTS

		public static bool UseTestPayments
        {
            // True only for exactly "debug", matched case-sensitively. A missing key gives null,
            // hence false.
            get { return Get("PaymentGatewayMode", null) == "debug"; }
        }

        public static string AdyenLiveEndpointPrefix
        {
            // A missing key returns the placeholder text rather than null, so callers cannot
            // detect absence with a null check.
            get { return Get("AdyenLiveEndpointPrefix", "YOUR_ADYEN_LIVE_ENDPOINT_PREFIX"); }
        }

        public static string AdyenEncryptionKey
        {
            get { return Get("AdyenEncryptionKey", null); }
        }

        public static string PaypalClientID
        {
            // Gives an empty string, not null, when unset.
            get { return Get("PaypalClientID", ""); }
        }

        public static string PaypalSecret
        {
            get { return Get("PaypalSecret", ""); }
        }

        #endregion

        #region SECURE CONNECTION TESTING (GOOGLE BOT?)

        public static bool TestSecureConnections
        {
            // Goes through Boolean, so anything other than a case-insensitive "true" reads as
            // false.
            get { return Boolean("TestSecureConnections", false); }
        }

		#endregion

		#region IS US SITE?

		/// <summary>
		/// No fallback is given, so a missing key means false.
		/// </summary>
		public static bool IsUSSite => Boolean("IsUSSite");

		#endregion

		#region WEBSITE URLs

		/// <summary>
		/// Gets the base url.
		/// </summary>
		/// <value>The base url.</value>
		public static string BaseUrl
        {
            get
            {
                // An empty but present setting is returned as is; only a missing key gets the
                // fallback.
                return Get("BaseUrl", null) ?? "https://www.shop.example";
            }
        }

		public static string BaseAssetsUrl
		{
			get
			{
				// The fallback "/" is trimmed away by Assets.Get, e.g. "/" with "/css/a.css" gives
				// "/css/a.css".
				return Get("BaseAssetsUrl", null) ?? "/";
			}
		}

		#endregion

		#region REPORTS

		/// <summary>
		/// If there is a separate server for generating reports.
		/// </summary>
		public static string ReportGenerationUrl
		{
			get
			{
				// Returns plain text rather than null when unset.
				return Get("ReportGenerationUrl", null) ?? "Url Not Set";
			}
		}

		public static bool AllowReporting
		{
			get
			{
				// On by default, unlike most flags here.
				return Boolean("AllowReporting", true);
			}
		}

		public static string ReportsDirectory
		{
			get
			{
				return Get("ReportsDirectory", null);
			}
		}


		#endregion

		#region ASSET MANIFEST PATH

		/// <summary>
		/// Path to asset manifest containing last write timestamps on all compiled assets
		/// </summary>
		public static string AssetsManifestPath
		{
			// Requires HttpContext.Current, so reading this outside a request throws a
			// NullReferenceException. MapPath turns the site-root path into a disk path.
			get { return System.Web.HttpContext.Current.Server.MapPath("/assets/assets.json"); }
		}

		public static string AssetsLeanManifestPath
		{
			// Same request precondition as AssetsManifestPath.
			get { return System.Web.HttpContext.Current.Server.MapPath("/assets/assets.lean.json"); }
		}

		#endregion

		#region CHECKOUT DIAGNOSTICS

		public static bool AllowCheckoutDiagnostics
		{
			get
			{
				// Off unless the setting is a case-insensitive "true".
				return Boolean("AllowCheckoutDiagnostics", false);
			}
		}

        #endregion

        #region VELOCITY EMAIL ARCHIVE

        public static bool AllowVelocityEmails
        {
            get
            {
                return Boolean("AllowVelocityEmails", false);
            }
        }

        #endregion

        #region SEO

        public static string Language
        {
            get { return Get("Language", "en-GB"); }
        }

        public static bool HrefLangEnabled
        {
            // Needs both the flag and a non-blank base URL; e.g. the flag "true" with no base URL
            // gives false.
            get { return Boolean("HrefLangEnabled", false) && !string.IsNullOrWhiteSpace(HrefLangApiBaseUrl); }
        }

        public static string HrefLangApiBaseUrl
        {
            get { return Get("HrefLangApiBaseUrl", null); }
        }

        public static string HrefLangApiAuthKey
        {
            // Falls back to APIAuthKey, which itself falls back to "", so this is never null.
            get { return Get("HrefLangApiAuthKey", null) ?? APIAuthKey; }
        }

        #endregion

        #region LOGS

        public static string Logger
        {
            // Lowercased, so callers compare against lowercase names; the default is "none".
            get { return Config.Get("Logger", "none").ToLower(); }
        }

        public static string SettingsProvider
        {
            // The default is a type name that Settings.Provider loads with Type.GetType.
            get { return Config.Get("SettingsProvider", "PelneTix.RalviLio.Core.Settings.Providers.DefaultSettingsProvider"); }
        }

        #endregion

        #region DIRECTORIES

        public static string LogsDirectory
        {
            get { return Config.Get("LogsDirectory", ""); }
        }

        #endregion

        #region PROFILING

        public static bool UseProfiler
        {
            // Same result as Boolean with a false fallback, but the default is written as a
            // string.
            get { return Config.Get("UseProfiler", "false").ToLower() == "true"; }
        }

        #endregion

        #region SENTRY

        public static string SentryDSN
        {
            // Null when unset.
            get { return Config.Get("SentryDSN", null); }
        }

        #endregion

        #region DIRECTORIES

        public static string ProductImagesDirectory
        {
            get
            {
                return Get("ProductImagesDirectory", null);
            }
        }

        #endregion

        #region EMAIL ADDRESSES

        public static string SupportEmailAddress
		{
			get
			{
				return Get("SupportEmailAddress", "cs@shop.example");
			}
		}

		public static string DeliveryProblemEmailAddress
		{
			get
			{
				return Get("DeliveryProblemEmailAddress", "deliveries@agency.example");
			}
		}

		#endregion

		#region EMAIL SERVICE

		public static bool AllowMandrill
		{
			get
			{
				return Boolean("AllowMandrill", true);
			}
		}

		#endregion

		#region INDEX DIRECTORIES

		public static string ProductIndexDirectory
		{
			get
			{
				return Get("PropertyIndexDirectory", null);
			}
		}

		public static string WordsIndexDirectory
		{
			get
			{
				return Get("WordsIndexDirectory", null);
			}
		}

		public static string AutoCompleteIndexDirectory
		{
			get
			{
				return Get("AutoCompleteIndexDirectory", null);
			}
		}

		#endregion

		#region GOOGLE OAUTH CLIENT ID
		
		public static string GoogleSignInClientID
		{
			get
			{
				// Empty string when unset.
				return Get("GoogleSignInClientID", string.Empty);
			}
		}

		#endregion

		#region APPLE OAUTH CLIENT ID

		public static string AppleSignInClientID
		{
			get
			{
				return Get("AppleSignInClientID", string.Empty);
			}
		}

		#endregion

		#region MAIL CHIMP CONFIG
		/// <summary>
		/// Gets the Mail chimp API key.
		/// </summary>
		/// <value>The Mail chimp API key.</value>
		public static string APIAuthKey
		{
			get
			{
				// Also the fallback for HrefLangApiAuthKey.
				return Get("APIAuthKey", "");
			}
		}

		/// <summary>
		/// Gets the Mail chimp API security token.
		/// </summary>
		public static string APISecurityToken
		{
			get
			{
				return Get("APISecurityToken", "");
			}
		}

		#endregion

		#region GOOGLE ANALYTICS

		public static string GoogleAnalyticsID {
			get {
				// The key is built from Environment; e.g. Environment "Staging" reads
				// "Staging.GoogleAnalyticsID", and an unset Environment reads
				// "Live.GoogleAnalyticsID".
				return Get(Environment + ".GoogleAnalyticsID", "YOUR_GOOGLE_ANALYTICS_ID");
			}
		}

		#endregion

		#region ICONTACTS

		public static string IContactListID {
			get {
				return Get("IContactListID", "YOUR_ICONTACT_LIST_ID");
			}
		}

		#endregion

		#region BOXING APP URL

		public static string BoxingAppUrl => Get("BoxingAppUrl", "https://boxing.agency.example");

		#endregion

		#region OUTSIDE SERVICE URLs

		/// <summary>
		/// Each external URL can be overridden by a setting of the same name.
		/// </summary>
		public static string DPDApiUrl => Get("DPDApiUrl", "https://api.dpd.co.uk");

		public static string RoyalMailApiUrl => Get("RoyalMailApiUrl", "https://api.royalmail.net/shipping/v3/");

		/// <summary>
		/// The fallback ends in "&amp;", so callers can append more query text directly.
		/// </summary>
		public static string FeefoReviewsUrl => Get("FeefoReviewsUrl", "https://api.feefo.com/api/10/reviews/service?merchant_identifier=example-merchant&");

		public static string AppleKeysUrl => Get("AppleKeysUrl", "https://appleid.apple.com/auth/keys");

		public static string BlogFeedUrl => Get("BlogFeedUrl", "https://www.blog-feed.example/blog/feed");

		#endregion

		#region 3D SECURE NOTIFICATION URL

		/// <summary>
		/// Rebuilt on every read from the path constant.
		/// </summary>
		public static string ThreeDSNotificationURL => HttpHelper.Url(ThreeDSNotificationPath);

		#endregion

		#region 3D SECURE 2 NOTIFICATION URL

		public static string ThreeDS2NotificationURL => HttpHelper.Url(ThreeDS2NotificationPath);

		#endregion

		#region PRODUCT IMAGE SIZING CONFIG

		/// <summary>
		/// Fixed in code, not configurable. Both image and thumbnail keep a width-to-height ratio
		/// of about 1.28 (660/514 and 312/243).
		/// </summary>
		public static int ProductImageWidth => 660;
		public static int ProductImageHeight => 514;

		public static int ProductThumbWidth => 312;
		public static int ProductThumbHeight => 243;

		#endregion

		#region SITE LOCALE

		public static string SiteLocale => Get("SiteLocale", null);

		#endregion

		#region ADYEN MANUAL/MOTO URL

		public static string AdyenMotoUrl => Get("AdyenMotoUrl", null);

		#endregion

		#region APP CONFIG ACCESS HELPERS

		/// <summary>
		/// Gets the value for a setting from the app web.config file
		/// </summary>
		/// <returns>The get.</returns>
		/// <param name="key">Key.</param>
		/// <param name="fallback">Fallback.</param>
		public static string Get(string key, string fallback = null)
		{
			// Only a missing key yields the fallback; e.g. Get("X", "a") with X set to "" returns
			// "".
			return ConfigurationManager.AppSettings[key] ?? fallback;
		}

		/// <summary>
		/// Gets the value for a setting and tries to convert it to a boolean
		/// </summary>
		/// <returns>The get.</returns>
		/// <param name="key">Key.</param>
		/// <param name="fallback">Fallback.</param>
		public static bool Boolean(string key, bool fallback = false)
		{
			// The fallback becomes "True" or "False" and is lowercased. A missing key with
			// fallback true therefore reads "true". Set values match case-insensitively: "TRUE"
			// gives true, while "1" or "yes" give false.
			return (ConfigurationManager.AppSettings[key] ?? fallback.ToString()).ToLower() == "true";
		}

		#endregion

	}
}
