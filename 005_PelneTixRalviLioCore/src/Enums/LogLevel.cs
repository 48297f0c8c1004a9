namespace PelneTix.RalviLio.Core.Enums
{
    /// <summary>
    /// Levels of log messages; Info and Information are both used by callers, as is the misspelt
    /// Crticial.
    /// </summary>
    public enum LogLevel
    {
        Debug,
        Info,
        Information,
        Warning,
        Error,
        Crticial,
        Fatal
    }
}
