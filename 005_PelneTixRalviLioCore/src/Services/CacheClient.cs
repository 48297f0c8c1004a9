/*
 * Wraps an injected IMemoryCache, prefixing value keys with "KEY_" and storing a last-modified
 * timestamp beside each value. Invalidation uses cancellation token sources, which are themselves
 * cached under "TAG_" keys. Every entry written by Set is tied to the "ALL" token and to one token
 * per tag. Cancelling a tag's source evicts all entries that carry it, and RemoveAll cancels the
 * ALL source. Tag sources also carry the ALL token, so they expire with everything else.
 */
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Primitives;
using PelneTix.RalviLio.Core.Facades;
using System;
using System.Threading;

namespace PelneTix.RalviLio.Core.Services
{
	public class CacheClient
	{
		private readonly IMemoryCache _cache;
		public const string CacheTagPrefix = "TAG_";
		public const string CacheKeyPrefix = "KEY_";
		public const string LastModifiedSuffix = "_LAST_MODIFIED";
		public const string AllTag = "ALL";

		public CacheClient()
		{
			_cache = App.Resolve<IMemoryCache>();
		}

		public object Set(string key, object value, TimeSpan? expiry = default, DateTime? lastModifiedOverride = default, params string[] tags)
		{
			var options = new MemoryCacheEntryOptions();
			// A zero expiry counts as none, so the entry gets no absolute expiration.
			if (expiry != null && expiry.Value != default)
			{
				options.AbsoluteExpirationRelativeToNow = expiry;
			}

			// global token to clear all at once
			var allTokenSource = _cache.GetOrCreate(CacheTagPrefix + AllTag, allTagEntry => new CancellationTokenSource());
			options.AddExpirationToken(new CancellationChangeToken(allTokenSource.Token));

			// add existing tokens to the cache entry if there are any
			foreach (string tag in tags)
			{
				var tokenSource = _cache.GetOrCreate(CacheTagPrefix + tag, tagEntry =>
				{
					// Because the tag source expires when ALL is cancelled, the next Set after
					// RemoveAll creates a fresh tag source.
					tagEntry.AddExpirationToken(new CancellationChangeToken(allTokenSource.Token));
					return new CancellationTokenSource();
				});

				options.AddExpirationToken(new CancellationChangeToken(tokenSource.Token));
			}

			_cache.Set(CacheKeyPrefix + key, value, options);
			// The companion timestamp shares the same options, so it expires with the value.
			_cache.Set(CacheKeyPrefix + key + LastModifiedSuffix, lastModifiedOverride ?? DateTime.Now, options);

			return value;
		}

		public bool TryGet<T>(string key, out T entry)
		{
			return _cache.TryGetValue(CacheKeyPrefix + key, out entry);
		}

		public bool Exists(string key)
		{
			return _cache.TryGetValue(CacheKeyPrefix + key, out _);
		}

		public T Get<T>(string key)
		{
			return (T)_cache.Get(CacheKeyPrefix + key);
		}

		public T GetOrCreate<T>(string key, Func<T> valueFactory, TimeSpan? expiry = default, DateTime? lastModifiedOverride = default, params string[] tags)
		{
			// TryGetValue reports a cached null as present, so a stored null is returned without
			// calling the factory.
			return Exists(key) ? Get<T>(key) : (T)Set(key, valueFactory.Invoke(), expiry, lastModifiedOverride, tags);
		}

		public T GetOrCreateSafe<T>(string key, Func<T> valueFactory, TimeSpan? expiry = default, DateTime? lastModifiedOverride = default, params string[] tags)
		{
			T result = default;
			if (Exists(key))
			{
				// Values here are stored as a creation-time and value pair with no cache expiry,
				// and staleness is judged in this method. For example, with expiry 10 minutes and
				// a value stored 12 minutes ago, the factory runs again; with a null expiry, it
				// runs on every call.
				var entry = Get<System.Collections.Generic.KeyValuePair<DateTime, T>>(key);
				result = entry.Value;
				var age = DateTime.Now - entry.Key;
				if (expiry != null && age < expiry)
				{
					return result;
				}
			}

			try
			{
				var newValue = valueFactory();
				Set(key, new System.Collections.Generic.KeyValuePair<DateTime, T>(DateTime.Now, newValue), null, lastModifiedOverride, tags);
				result = newValue;
			}
			catch (Exception ex)
			{
				// Factory errors are logged and swallowed, so the stale cached value is returned,
				// or default(T) if nothing was cached.
				Log.Info("Error getting new feefo data", ex);
			}

			return result;
		}

		public DateTime? GetLastModified(string key)
		{
			// This returns null when no timestamp is cached.
			return _cache.Get<DateTime?>(CacheKeyPrefix + key + LastModifiedSuffix);
		}

		public DateTime SetLastModified(string key, DateTime? value = null)
		{
			if (!value.HasValue)
			{
				value = DateTime.Now;
			}

			// The timestamp is set without expiry or tag tokens, so RemoveByTag and RemoveAll
			// leave it in place; only Remove deletes it.
			_cache.Set(CacheKeyPrefix + key + LastModifiedSuffix, value);
			return value.Value;
		}

		public void Remove(string key)
		{
			_cache.Remove(CacheKeyPrefix + key);
			_cache.Remove(CacheKeyPrefix + key + LastModifiedSuffix);
		}

		public void RemoveByTag(string tag)
		{
			if (_cache.TryGetValue(CacheTagPrefix + tag, out CancellationTokenSource tagSource))
			{
				// Cancelling evicts every entry holding this tag's token. Removing the source
				// means the next Set with this tag creates a new one.
				tagSource.Cancel();
				_cache.Remove(CacheTagPrefix + tag);
			}
		}

		public void RemoveIf(string key, Func<bool> condition)
		{
			if (condition())
			{
				Remove(key);
			}
		}

		public void RemoveAll()
		{
			RemoveByTag(AllTag);
		}
	}
}
