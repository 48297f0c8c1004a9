/*
 * Item in a recently viewed list, serialized to JSON as id, type and href.
 */
using Newtonsoft.Json;

namespace PelneTix.RalviLio.Core.Models.Session
{
	public class RecentlyViewedItem
	{
		[JsonProperty("id")]
		public int ID { get; set; }

		[JsonProperty("type")]
		public string Type { get; set; }

		[JsonProperty("href")]
		public string Href { get; set; }
	}
}
