using global::Sentry;
using PelneTix.RalviLio.Core.Enums;

namespace PelneTix.RalviLio.Core.Logging
{
	/// <summary>
	/// Maps to Sentry levels; any level not listed becomes Error.
	/// </summary>
	public static class LogLevelExtension
	{
		public static SentryLevel ToSentryLevel(this LogLevel level)
		{
			return level switch
			{
				LogLevel.Fatal => SentryLevel.Fatal,
				LogLevel.Warning => SentryLevel.Warning,
				LogLevel.Info => SentryLevel.Info,
				LogLevel.Information => SentryLevel.Info,
				LogLevel.Debug => SentryLevel.Debug,
				_ => SentryLevel.Error,
			};
		}
	}
}
