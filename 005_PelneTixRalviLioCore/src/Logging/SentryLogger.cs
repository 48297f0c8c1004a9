using Sentry;
using Sentry.AspNet;
using PelneTix.RalviLio.Core.Enums;
using PelneTix.RalviLio.Core.Facades;
using PelneTix.RalviLio.Core.Interfaces;
using PelneTix.RalviLio.Core.Logging.Sentry;
using System;
using System.Collections.Generic;

namespace PelneTix.RalviLio.Core.Logging
{
	/// <summary>
	/// Sends events to Sentry; the SDK is initialised in the constructor and shut down on Dispose.
	/// </summary>
	public class SentryLogger : ILogger
	{
		private readonly IDisposable _sentry;
		public SentryLogger()
		{
			_sentry = global::Sentry.SentrySdk.Init(o =>
			{
				o.Dsn = Config.SentryDSN;
				// Rate 0 turns off performance tracing, so only captured events are sent.
				o.TracesSampleRate = 0;
				// Lets default personal data, such as the user IP, go with events.
				o.SendDefaultPii = true;
				o.AddAspNet(global::Sentry.Extensibility.RequestSize.Always);
				o.AddEventProcessor(new UserInfoEventProcessor());
			});
		}
		public void Exception(Exception e, object data = null, LogLevel? level = null, string customMessage = "")
		{
			// Create a new event based on the exception
			var @event = new global::Sentry.SentryEvent(e);
			// Replace message in exception with a custom value
			if (!string.IsNullOrEmpty(customMessage)) @event.Message = customMessage;
			// Add some debugging information if there is any
			if (data != null)
			{
				// Data is attached under the single key "data".
				@event.SetExtras(new Dictionary<string, object>() { { "data", data } });
			}
			// Downgrade the factor from default level 'error'
			if (level != null)
			{
				// Without a level, the event keeps Sentry's default level for exceptions.
				@event.Level = level.Value.ToSentryLevel();
			}
			// Send event to Sentry
			global::Sentry.SentrySdk.CaptureEvent(@event);
		}

		public void Message(string message, object data = null, LogLevel? level = null)
		{
			// Create a new event
			var @event = new global::Sentry.SentryEvent
			{
				// Downgrade the factor from default level 'error'
				Level = (level ?? LogLevel.Information).ToSentryLevel(),
				// Set the message of the event
				Message = message
			};
			// Add some debugging information if there is any
			if (data != null)
			{
				@event.SetExtras(new Dictionary<string, object>() { { "data", data } });
			}
			// Send event to Sentry
			global::Sentry.SentrySdk.CaptureEvent(@event);
		}

		public void Dispose()
		{
			_sentry?.Dispose();
        }
	}
}
