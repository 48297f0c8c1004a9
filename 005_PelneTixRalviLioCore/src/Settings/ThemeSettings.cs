/*
 * Maps website themes to ThemeStyleSettings child models keyed "ThemeStyles.{theme}", so each
 * theme's styles sit in their own key space and are created once per name and then cached.
 */
using System.Collections.Generic;
using System.Linq;
using PelneTix.RalviLio.Core.Enums;
using PelneTix.RalviLio.Core.Facades;

namespace PelneTix.RalviLio.Core.Settings
{
    public class ThemeSettings : BaseSettings
    {
        public ThemeStyleSettings Default => Get(WebsiteTheme.Default);
        /// <summary>
        /// Resolves the active theme through the global settings facade. The enum and string
        /// overloads give the same cached model when the enum name matches the string.
        /// </summary>
        public ThemeStyleSettings Current => Get(Core.Facades.Settings.Global.CurrentThemeEnum);

        public Dictionary<string, ThemeStyleSettings> All => Core.Facades.Settings.Global.AllThemes.ToDictionary(x => x, x => Get(x));

        public ThemeStyleSettings Get(WebsiteTheme theme) => GetSettingsModel<ThemeStyleSettings>($"ThemeStyles.{theme}");
        public ThemeStyleSettings Get(string theme) => GetSettingsModel<ThemeStyleSettings>($"ThemeStyles.{theme}");
    }
}
