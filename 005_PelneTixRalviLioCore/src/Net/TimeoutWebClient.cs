/*
 * A WebClient that applies a configurable timeout in milliseconds to each request it creates,
 * defaulting to 60000.
 */
using System;
using System.Net;

namespace PelneTix.RalviLio.Core.Net
{
	public class TimeoutWebClient : WebClient
	{
		public int Timeout { get; set; }

		public TimeoutWebClient()
		{
			Timeout = 60000;
		}
		public TimeoutWebClient(int timeout)
		{
			Timeout = timeout;
		}
		protected override WebRequest GetWebRequest(Uri address)
		{
			var result = base.GetWebRequest(address);
			result.Timeout = Timeout;
			return result;
		}
	}
}
