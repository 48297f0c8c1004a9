// Stands in for the Squirrel.Windows package, which no registry serves: only the UpdateManager
// members the desk program calls. It reads the RELEASES list ("SHA1 filename size" lines, files
// named like FenbeTec-1.2.3-full.nupkg) from the update folder (a path or a URL) and compares the
// full releases with the version of the running program; an update unpacks the package's lib
// files into an app-<version> folder beside the program's folder, as Squirrel lays them out.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace Squirrel
{
    /// <summary>
    /// One release of the RELEASES list.
    /// </summary>
    public class ReleaseEntry
    {
        public string SHA1 { get; set; }
        public string Filename { get; set; }
        public long Filesize { get; set; }
        public Version Version { get; set; }
    }

    /// <summary>
    /// What an update check found.
    /// </summary>
    public class UpdateInfo
    {
        public ReleaseEntry CurrentlyInstalledVersion { get; set; }
        public ReleaseEntry FutureReleaseEntry { get; set; }
        public List<ReleaseEntry> ReleasesToApply { get; set; }
    }

    /// <summary>
    /// Checks the update folder for newer releases and installs the newest.
    /// </summary>
    public class UpdateManager : IDisposable
    {
        private static readonly Regex FullPackage = new Regex(@"^.+?-(\d+(?:\.\d+){1,3})-full\.nupkg$", RegexOptions.IgnoreCase);

        private readonly Uri _folder;

        /// <summary>
        /// The update folder, as a local path or a URL.
        /// </summary>
        public UpdateManager(string urlOrPath)
        {
            _folder = new Uri((Uri.TryCreate(urlOrPath, UriKind.Absolute, out var uri) ? uri.AbsoluteUri : new Uri(Path.GetFullPath(urlOrPath)).AbsoluteUri).TrimEnd('/') + "/");
        }

        /// <summary>
        /// The full releases of the RELEASES list newer than the running program, oldest first.
        /// </summary>
        public Task<UpdateInfo> CheckForUpdate()
        {
            return Task.Run(() =>
            {
                var current = new ReleaseEntry { Version = Normalise(Assembly.GetEntryAssembly().GetName().Version) };
                string releases;
                using (var client = new WebClient())
                {
                    releases = client.DownloadString(new Uri(_folder, "RELEASES"));
                }

                var newer = releases.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(line => line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                    .Where(parts => parts.Length == 3 && FullPackage.IsMatch(parts[1]))
                    .Select(parts => new ReleaseEntry { SHA1 = parts[0], Filename = parts[1], Filesize = long.Parse(parts[2]), Version = Normalise(Version.Parse(FullPackage.Match(parts[1]).Groups[1].Value)) })
                    .Where(release => release.Version > current.Version)
                    .OrderBy(release => release.Version)
                    .ToList();

                return new UpdateInfo { CurrentlyInstalledVersion = current, FutureReleaseEntry = newer.LastOrDefault() ?? current, ReleasesToApply = newer };
            });
        }

        /// <summary>
        /// Installs the newest release into app-&lt;version&gt; beside the program's folder; null when
        /// there is none newer.
        /// </summary>
        public async Task<ReleaseEntry> UpdateApp()
        {
            var release = (await CheckForUpdate()).ReleasesToApply.LastOrDefault();
            if (release == null)
            {
                return null;
            }

            byte[] package;
            using (var client = new WebClient())
            {
                package = client.DownloadData(new Uri(_folder, release.Filename));
            }

            using (var sha1 = System.Security.Cryptography.SHA1.Create())
            {
                if (!string.Equals(BitConverter.ToString(sha1.ComputeHash(package)).Replace("-", ""), release.SHA1, StringComparison.OrdinalIgnoreCase))
                {
                    throw new InvalidDataException("Checksum of " + release.Filename + " does not match RELEASES");
                }
            }

            var target = Path.Combine(RootDirectory, "app-" + release.Version);
            using (var zip = new ZipArchive(new MemoryStream(package)))
            {
                // Package files under lib/<framework>/ are the program's files.
                foreach (var entry in zip.Entries.Where(e => e.FullName.StartsWith("lib/") && e.Name != ""))
                {
                    var path = Path.Combine(target, string.Join("/", entry.FullName.Split('/').Skip(2)));
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    entry.ExtractToFile(path, true);
                }
            }

            return release;
        }

        /// <summary>
        /// Starts the program from the newest app-&lt;version&gt; folder and ends this one.
        /// </summary>
        public static void RestartApp()
        {
            var exe = Assembly.GetEntryAssembly().Location;
            var newest = Directory.GetDirectories(RootDirectory, "app-*")
                .Select(dir => Path.Combine(dir, Path.GetFileName(exe)))
                .Where(File.Exists)
                .OrderBy(path => Version.TryParse(Path.GetFileName(Path.GetDirectoryName(path)).Substring(4), out var v) ? v : new Version())
                .LastOrDefault();

            Process.Start(newest ?? exe);
            Environment.Exit(0);
        }

        public void Dispose()
        {
        }

        private static string RootDirectory => Path.GetDirectoryName(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location));

        /// <summary>
        /// Gives every version four parts, so 1.2.3 equals the assembly version 1.2.3.0.
        /// </summary>
        private static Version Normalise(Version v) => new Version(v.Major, v.Minor, Math.Max(v.Build, 0), Math.Max(v.Revision, 0));
    }
}
