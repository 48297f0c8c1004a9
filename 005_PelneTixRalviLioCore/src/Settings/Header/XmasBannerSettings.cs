/*
 * Christmas header banner settings stored under each property's name. Unlike the generic banner,
 * it counts as enabled unless a stored value turns it off.
 */
using PelneTix.RalviLio.Core.Facades;

namespace PelneTix.RalviLio.Core.Settings.Header
{
	public class XmasBannerSettings : BaseSettings
	{
		public bool Enabled { get => Boolean(nameof(Enabled)) ?? true; set => Set(nameof(Enabled), value); }
		public string Title { get => Get(nameof(Title)); set => Set(nameof(Title), value); }
		public int? LastDeliveryDay { get => Int(nameof(LastDeliveryDay)); set => Set(nameof(LastDeliveryDay), value); }
		public string LastDeliveryDate { get => Get(nameof(LastDeliveryDate)); set => Set(nameof(LastDeliveryDate), value); }
		public string Note { get => Get(nameof(Note)); set => Set(nameof(Note), value); }

		/// <summary>
		/// Once the XmasBannerShown cookie flag is set, the banner stays hidden even when enabled.
		/// </summary>
		public bool CanShow => Enabled && !Cookies.XmasBannerShown;
	}
}
