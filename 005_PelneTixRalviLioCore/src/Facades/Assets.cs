/*
 * Turns asset paths into public URLs using one or more JSON manifests that map source paths to
 * built paths. The manifests are merged and cached in a lazily loaded dictionary that also holds a
 * seconds-based timestamp. File watchers swap in a fresh lazy loader whenever a manifest is
 * rewritten. Initialise must run first; until then, loading fails and only a timestamp is cached.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Web.Hosting;
using System.Linq;

namespace PelneTix.RalviLio.Core.Facades
{
	public static class Assets
	{
		private const string LAST_WRITE = "_lastWrite";
		private static List<FileSystemWatcher> _watchers = new List<FileSystemWatcher>();
		private static string[] _manifestPaths;

		/// <summary>
		/// Lazy's default thread-safe mode means concurrent first reads load the manifests once;
		/// ResetManifest replaces the whole Lazy, so the next read reloads.
		/// </summary>
		private static Lazy<ConcurrentDictionary<string, string>> Manifest = new Lazy<ConcurrentDictionary<string, string>>(() => LoadManifest());

		public static string Get(string path)
		{
			var manifest = Manifest.Value;

			if (manifest.TryGetValue(path, out string value))
			{
				// A mapped path returns the built path from the manifest under the asset base URL.
				// Trimming turns the default base "/" into "", so URLs stay root-relative.
				return Config.BaseAssetsUrl.TrimEnd('/') + value;
			}
			else
			{
				// An unmapped path gets the manifest timestamp as a query string. This lookup
				// cannot miss, because LoadManifest sets LAST_WRITE on both its success and
				// failure paths.
				return Config.BaseAssetsUrl.TrimEnd('/') + path + "?" + manifest[LAST_WRITE];
			}
		}

		public static string Theme(string path) =>
			Theme(path, Settings.Global.CurrentTheme);

		/// <summary>
		/// A null theme becomes "default"; for example, ("/css/a.css", "dark") gives
		/// "/assets/themes/dark/css/a.css".
		/// </summary>
		public static string Theme(string path, string theme) =>
			Get("/assets/themes/" + (theme ?? "default") + "/" + path.TrimStart('/'));

		public static string Version => Manifest.Value[LAST_WRITE];

		private static void ResetManifest()
		{
			Manifest = new Lazy<ConcurrentDictionary<string, string>>(() => LoadManifest());
		}

		private static ConcurrentDictionary<string, string> LoadManifest()
		{
			try
			{
				var mergedManifest = new Dictionary<string, string>();

				for (int i = 0; i < _manifestPaths.Length; i++)
				{
					using (var reader = new StreamReader(_manifestPaths[i]))
					{
						var json = reader.ReadToEnd();

						if (i == 0)
						{
							// The first manifest replaces the dictionary. Later ones only add keys
							// not yet present, so on a clash the earlier file wins.
							mergedManifest = JsonConvert.DeserializeObject<Dictionary<string, string>>(json);
						}
						else
						{
							var obj = JsonConvert.DeserializeObject<Dictionary<string, string>>(json);

							foreach (var item in obj)
							{
								if (!mergedManifest.ContainsKey(item.Key))
								{
									mergedManifest.Add(item.Key, item.Value);
								}
							}
						}
					}
				}

				// The newest write time across all manifests, in whole seconds. Integer division
				// drops the fraction, e.g. 15,000,000 ticks gives "1". Any LAST_WRITE key read
				// from a file is overwritten here.
				mergedManifest[LAST_WRITE] = ((_manifestPaths.Length > 0 ? _manifestPaths.Max(p => File.GetLastWriteTimeUtc(p).Ticks) : DateTime.Now.Ticks) / TimeSpan.TicksPerSecond).ToString("F0");

				return new ConcurrentDictionary<string, string>(mergedManifest);
			}
			catch (Exception ex)
			{
				// A missing file, bad JSON or null paths lands here, and only the current-time
				// timestamp is kept.
				Log.Error(ex);
			}

			return new ConcurrentDictionary<string, string>(new Dictionary<string, string>
			{
				{ LAST_WRITE, (DateTime.Now.Ticks / TimeSpan.TicksPerSecond).ToString("F0") }
			});
		}

		private static void StartWatching()
		{
			// flush the watchers
			if (_watchers.Count > 0)
			{
				// Old watchers are stopped and disposed first, so calling Initialise again leaves
				// no stale watchers firing.
				_watchers.ForEach(w =>
				{
					w.EnableRaisingEvents = false;
					w.Dispose();
				});
				_watchers.Clear();
			}

			// start watching again
			foreach (var manifestPath in _manifestPaths)
			{
				var watcher = new FileSystemWatcher
				{
					Path = Path.GetDirectoryName(manifestPath),
					NotifyFilter = NotifyFilters.LastWrite,
					Filter = Path.GetFileName(manifestPath)
				};

				// Raised on a watcher thread, so Get callers may see the old or new dictionary
				// until the swap happens.
				watcher.Changed += (source, e) => ResetManifest();

				watcher.EnableRaisingEvents = true;

				_watchers.Add(watcher);
			}
		}

		public static void Initialise(params string[] manifestPaths)
		{
			_manifestPaths = manifestPaths;

			// start loading the manifests
			ResetManifest();

			// set up watching the file for changes
			StartWatching();
		}

	}
}
