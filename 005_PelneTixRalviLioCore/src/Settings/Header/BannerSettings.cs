/*
 * Generic header banner text and switch, stored through BaseSettings. The banner can show only
 * when it is enabled, which it is not by default.
 */
using PelneTix.RalviLio.Core.Facades;

namespace PelneTix.RalviLio.Core.Settings.Header
{
	public class BannerSettings : BaseSettings
	{
		public bool Enabled { get => Boolean(nameof(Enabled)) ?? false; set => Set(nameof(Enabled), value); }
		public string Title { get => Get(nameof(Title)); set => Set(nameof(Title), value); }
		public string Text { get => Get(nameof(Text)); set => Set(nameof(Text), value); }

		/// <summary>
		/// Once the GenericBannerShown cookie flag is set, the banner stays hidden.
		/// </summary>
		public bool CanShow => Enabled && !Cookies.GenericBannerShown;
	}
}
