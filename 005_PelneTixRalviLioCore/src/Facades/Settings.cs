/*
 * Exposes grouped settings models as static properties, plus pass-through Get, Set and Save calls,
 * all backed by one settings provider. Each model and the provider are built once per ScopedCache
 * entry and then reused. Models are resolved through App and given their property name and the
 * shared provider.
 */
using Newtonsoft.Json;
using PelneTix.RalviLio.Core.Interfaces;
using System;
using System.Configuration;
using System.Linq;
using System.Runtime.Caching;
using System.Runtime.CompilerServices;
using PelneTix.RalviLio.Core.Settings;
using Microsoft.Extensions.Caching.Memory;

namespace PelneTix.RalviLio.Core.Facades
{
	public class Settings
	{
		public static AdminSettings Admin => GetSettingsModel<AdminSettings>();
		public static CheckoutSettings Checkout => GetSettingsModel<CheckoutSettings>();
		public static EmailSettings Emails => GetSettingsModel<EmailSettings>();
		public static FeefoSettings Feefo => GetSettingsModel<FeefoSettings>();
		public static FraudSettings Fraud => GetSettingsModel<FraudSettings>();
		public static GlobalSettings Global => GetSettingsModel<GlobalSettings>();
		public static GiftCardSettings GiftCards => GetSettingsModel<GiftCardSettings>();
		public static HeaderSettings Header => GetSettingsModel<HeaderSettings>();
		public static ProductSettings Products => GetSettingsModel<ProductSettings>();
		public static ReminderSettings Reminders => GetSettingsModel<ReminderSettings>();
		public static ReportSettings Reports => GetSettingsModel<ReportSettings>();
		public static ShippingSettings Shipping => GetSettingsModel<ShippingSettings>();
		public static ThemeSettings Themes => GetSettingsModel<ThemeSettings>();

		public static void Save() => Provider.Save();
		public static string Get(string key, string fallback = null, bool cache = true) => Provider.Get(key, fallback, cache);
		public static void Set(string key, string value, bool cache = true) => Provider.Set(key, value, cache);

		/// <summary>
		/// CallerMemberName supplies the calling property's name; e.g. Checkout caches under
		/// "Settings.Checkout" and sets model.Name to "Checkout". The model is resolved through
		/// App.Resolve before those two fields are assigned.
		/// </summary>
		protected static T GetSettingsModel<T>([CallerMemberName] string name = null) where T : BaseSettings
		{
			return ScopedCache.GetOrCreate("Settings." + name, () =>
			{
				var model = (T)App.Resolve(typeof(T));

				model.Name = name;
				model.Provider = Provider;

				return model;
			});
		}

		/// <summary>
		/// Loaded from the type name in Config.SettingsProvider. Type.GetType finds a name without
		/// an assembly only in the calling assembly or the core library.
		/// </summary>
		private static ISettingsProvider Provider
		{
			get
			{
				// get the provider from the cache
				return (ISettingsProvider)ScopedCache.GetOrCreate("SettingsProvider", () =>
				{
					// make sure we have a provider set
					if (string.IsNullOrEmpty(Config.SettingsProvider))
					{
						// Config.SettingsProvider has a default, so this fires only when the
						// setting is present but empty.
						throw new ArgumentNullException("SettingsProvider must be set in the application config");
					}

					// try and load the provider
					var providerType = System.Type.GetType(Config.SettingsProvider);

					if (providerType == null)
					{
						// Fires when the type name cannot be loaded; the exception message
						// includes the configured name.
						throw new TypeLoadException("The settings provider '" + Config.SettingsProvider + "' could not be loaded");
					}

					// return it
					return App.Resolve(providerType);
				});
			}
		}
	}
}
