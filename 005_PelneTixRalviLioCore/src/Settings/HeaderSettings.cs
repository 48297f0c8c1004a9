using PelneTix.RalviLio.Core.Settings.Header;

namespace PelneTix.RalviLio.Core.Settings
{
    public class HeaderSettings : BaseSettings
    {
        /// <summary>
        /// The selection of settings to use for generic banners
        /// </summary>
        public BannerSettings GenericBanner => GetSettingsModel<BannerSettings>();

        /// <summary>
        /// The selection of settings to use for the XMas banner
        /// </summary>
        public XmasBannerSettings XmasBanner => GetSettingsModel<XmasBannerSettings>();
    }
}
