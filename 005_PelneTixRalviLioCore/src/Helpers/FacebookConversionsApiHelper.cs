using PelneTix.Facebook.ConversionsAPI.Api;
using PelneTix.Facebook.ConversionsAPI.Client;
using PelneTix.Facebook.ConversionsAPI.Model;
using PelneTix.RalviLio.Core.Facades;
using PelneTix.RalviLio.Core.Models;
using System.Linq;
using System.Threading.Tasks;

namespace PelneTix.RalviLio.Core.Helpers
{
	/// <summary>
	/// A collection of methods to help with sending events to the Facebook Conversions Server API.
	/// 
	/// https://developers.facebook.com/docs/marketing-api/conversions-api/using-the-api
	/// https://github.com/facebook/facebook-csharp-business-sdk
	/// </summary>
	public static class FacebookConversionsApiHelper
	{
		/// <summary>
		/// Gets the Facebook Pixel Id value from app settings
		/// </summary>
		public static string PixelId
		{
			get
			{
				return Config.Get("FacebookPixelId");
			}
		}

		/// <summary>
		/// Gets the Facebook Test Event Code from app settings
		/// </summary>
		public static string TestEventCode
		{
			get
			{
				var eventCode = Config.Get("FacebookTestEventCode");
				// A blank setting becomes null, so the request is sent without a test event code.
				return !string.IsNullOrWhiteSpace(eventCode) ? eventCode : null;
			}
		}

		/// <summary>
		/// Sends one or more events to the Facebook Events API from our server to storing in Conversions Manager
		/// </summary>
		/// <param name="events"></param>
		public static async Task<int> SendEventsAsync(params FacebookEvent[] events)
		{
			var pixelId = PixelId;
			var client = GetClient();

			// Only send events if account details available in app settings
			if (!string.IsNullOrEmpty(pixelId) && client.Configuration.ApiKey != null && client.Configuration.ApiKey.Count > 0)
			{
				// Invalid events are dropped silently. If none remain, no request is made.
				var fbEvents = events.Where(e => e.IsValid()).Select(x => x.ToApiObject()).ToList();

				if (fbEvents.Count > 0)
				{
					var result = await client.PixelIdEventsPostAsync(pixelId, new EventRequest(fbEvents, TestEventCode, EventRequest.PartnerAgentEnum.SitApi));

					// This is the count Facebook reports as received, which can differ from
					// events.Length.
					return result.EventsReceived;
				}
			}

			return 0;
		}

		/// <summary>
		/// Built once on first use and shared by every client, so the token setting is not reread
		/// afterwards.
		/// </summary>
		private static readonly System.Lazy<Configuration> ClientConfig = new System.Lazy<Configuration>(() =>
		{
			var apiToken = Config.Get("FacebookConversionsApiToken");

			var config = new Configuration();
			config.BasePath = "https://graph.facebook.com/v14.0";

			if (!string.IsNullOrEmpty(apiToken))
			{
				config.AddApiKey("access_token", apiToken);
			}

			return config;
		});

		private static DefaultApi GetClient()
		{
			return new DefaultApi(ClientConfig.Value);
		}
	}
}
