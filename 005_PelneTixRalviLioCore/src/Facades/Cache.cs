/*
 * Static front for a CacheClient resolved through App, passing every call straight through with
 * the same arguments. It owns no cache state of its own.
 */
using Microsoft.Extensions.Caching.Memory;
using PelneTix.RalviLio.Core.DependencyInjection;
using PelneTix.RalviLio.Core.Services;
using System;
using System.Collections.Generic;
using System.Runtime.Caching;

namespace PelneTix.RalviLio.Core.Facades
{
    public static class Cache
	{
		/// <summary>
		/// Filled once, when the Cache type initialises. App's resolver must therefore be set
		/// before Cache is first touched; the client is never resolved again.
		/// </summary>
		private static CacheClient _cache = App.Resolve<CacheClient>();

		#region Static memory cache

		// whilst this is a similar API to the MemoryCache
		// class, they are not a drop-in replacement and
		// always return a value of type T

		public static T Get<T>(string key) => _cache.Get<T>(key);
		public static bool TryGet<T>(string key, out T value) => _cache.TryGet(key, out value);
		/// <summary>
		/// Expiry, last-modified override and tags are optional and passed through unchanged, even
		/// when null or empty.
		/// </summary>
		public static object Set(string key, object value, TimeSpan? expiry = null, DateTime? lastModifiedOverride = null, params string[] tags) => _cache.Set(key, value, expiry, lastModifiedOverride, tags);
		public static T GetOrCreate<T>(string key, Func<T> valueFactory, TimeSpan? expiry = null, DateTime? lastModifiedOverride = null, params string[] tags) => _cache.GetOrCreate(key, valueFactory, expiry, lastModifiedOverride, tags);
		public static T GetOrCreateSafe<T>(string key, Func<T> valueFactory, TimeSpan? expiry = null, DateTime? lastModifiedOverride = null, params string[] tags) => _cache.GetOrCreateSafe(key, valueFactory, expiry, lastModifiedOverride, tags);
		public static void Remove(string key) => _cache.Remove(key);
		public static void SetLastModified(string key, DateTime lastModified) => _cache.SetLastModified(key, lastModified);
		public static DateTime? GetLastModified(string key) => _cache.GetLastModified(key);
		public static bool Exists(string key) => _cache.Exists(key);
		public static void RemoveByTag(string tag) => _cache.RemoveByTag(tag);
		/// <summary>
		/// The condition is a delegate, so it is handed to the client rather than evaluated here.
		/// </summary>
		public static void RemoveIf(string key, Func<bool> condition) => _cache.RemoveIf(key, condition);
		#endregion

	}
}
