using System;
using System.Xml;
using PelneTix.RalviLio.Core.Facades;

namespace PelneTix.RalviLio.Core.Helpers
{
	/// <summary>
	/// Helper methods for dealing with data from the blog
	/// </summary>
	public static class BlogDataHelper
	{
		/// <summary>
		/// Gets the title and link for the latest blog post
		/// </summary>
		/// <returns></returns>
		public static BlogPostFromFeed LastBlogEntry()
		{
			try
			{
				// The factory runs under the key "LastBlogEntry" with a one-hour span, so the feed
				// fetch and parse below happen only when the cache has no entry.
				var feedContents = Cache.GetOrCreate("LastBlogEntry", () =>
				{
					System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
					var doc = new XmlDocument();
					var lastBlog = HttpHelper.GetURLContent(Config.BlogFeedUrl);
					doc.LoadXml(lastBlog.Trim());
					var channelItem = doc.SelectNodes("rss/channel").Item(0);
					// A failed download returns an ERROR string, not a feed. LoadXml or the
					// rss/channel and item lookups then throw, and the catch returns a blank post.
					return new BlogPostFromFeed
					{
						Title = channelItem.SelectSingleNode("item/title").InnerText,
						Link = channelItem.SelectSingleNode("item/link").InnerText
					};
				}, TimeSpan.FromHours(1));
				return feedContents;
			}
			catch
			{
				// return blank if failed
				return new BlogPostFromFeed() { Title = "", Link = "" };
			}
		}
	}

	public class BlogPostFromFeed
	{
		public string Title { get; set; }
		public string Link { get; set; }
	}
}
