/*
 * Copies a memory cache entry's key, value and absolute expiration into a plain object. It refuses
 * entries whose key ends with the cache client's last-modified suffix.
 */
using System;

namespace PelneTix.RalviLio.Core.Models
{
	public class CacheEntryStub
	{
		public string Key { get; set; }
		public object Value { get; set; }
		public DateTime? LastModified { get; set; }
		public DateTime? Expiration { get; set; }

		public CacheEntryStub(Microsoft.Extensions.Caching.Memory.ICacheEntry entry, bool isTag = false)
		{
			// This rejects the companion timestamp entries, so stubs are made only for value
			// entries.
			if (entry.Key.ToString().EndsWith(Services.CacheClient.LastModifiedSuffix))
			{
				throw new ArgumentException("Entry is a last modified key");
			}

			Key = entry.Key.ToString();
			Value = entry.Value;
			if (entry.AbsoluteExpiration != null)
			{
				// The expiration is stored as UTC. LastModified is never set by this constructor.
				Expiration = entry.AbsoluteExpiration.Value.ToUniversalTime().DateTime;
			}
		}
	}
}
