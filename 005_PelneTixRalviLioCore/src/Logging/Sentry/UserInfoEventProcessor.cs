/*
 * For Sentry events carrying a user, sets the IP address from the current request and fills an
 * empty user ID with the frontend customer ID.
 */
using global::Sentry;
using global::Sentry.Extensibility;
using PelneTix.RalviLio.Core.Facades;
using PelneTix.RalviLio.Core.Helpers;

namespace PelneTix.RalviLio.Core.Logging.Sentry
{
	public class UserInfoEventProcessor : ISentryEventProcessor
	{
		public SentryEvent Process(SentryEvent @event)
		{
			if(@event.User != null)
			{
				@event.User.IpAddress = HttpHelper.GetUserIP();
				@event.User.Id = @event.User.Id ?? Session.Frontend.CustomerID?.ToString();
			}
			return @event;
		}
	}
}
