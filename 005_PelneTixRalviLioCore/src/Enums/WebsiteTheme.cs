namespace PelneTix.RalviLio.Core.Enums
{
    /// <summary>
    /// Themes of the website; each has its own ThemeStyleSettings.
    /// </summary>
    public enum WebsiteTheme
    {
        Default
    }
}
