/*
 * Exposes site-wide settings as typed properties stored through BaseSettings under each property's
 * name. Defaults are supplied when a key is unset.
 */
using PelneTix.RalviLio.Core.Enums;

namespace PelneTix.RalviLio.Core.Settings
{
	public class GlobalSettings : BaseSettings
	{
		public string[] AllThemes => System.Enum.GetNames(typeof(WebsiteTheme));
		/// <summary>
		/// The setter lowercases the theme and stores "default" for null, so the stored name is
		/// always lowercase.
		/// </summary>
		public string CurrentTheme { get => Get(nameof(CurrentTheme), "default"); set => Set(nameof(CurrentTheme), value?.ToLower() ?? "default"); }
		/// <summary>
		/// Enum.Parse ignores case here, so a lowercase stored name still maps to its member. A
		/// name matching no WebsiteTheme member throws.
		/// </summary>
		public WebsiteTheme CurrentThemeEnum => (WebsiteTheme)System.Enum.Parse(typeof(WebsiteTheme), CurrentTheme, true);

		public System.DateTime? IContactLastContactSync { get => Date(nameof(IContactLastContactSync)); set => Set(nameof(IContactLastContactSync), value); }
		public System.DateTime? IContactLastUnsubscribeCheck { get => Date(nameof(IContactLastUnsubscribeCheck)); set => Set(nameof(IContactLastUnsubscribeCheck), value); }

		public string[] Reviews { get => Array(nameof(Reviews)); set => Set(nameof(Reviews), value); }

		public bool PageCacheEnabled { get => Boolean(nameof(PageCacheEnabled)) ?? false; set => Set(nameof(PageCacheEnabled), value); }

		/// <summary>
		/// The fallbacks apply only to null, so a stored empty string stays empty.
		/// </summary>
		public string ExtraNavLinkUrl { get => Get(nameof(ExtraNavLinkUrl)) ?? "/popular"; set => Set(nameof(ExtraNavLinkUrl), value); }
		public string ExtraNavLinkText { get => Get(nameof(ExtraNavLinkText)) ?? "Popular"; set => Set(nameof(ExtraNavLinkText), value); }

		public DisablePurchasingSettings DisablePurchasing => GetSettingsModel<DisablePurchasingSettings>(nameof(DisablePurchasing));
	}
}
