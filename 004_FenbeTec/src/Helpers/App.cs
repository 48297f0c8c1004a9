using PelneTix.RalviLio.Core.Facades;
using Squirrel;
using System;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace FenbeTec.Helpers
{
    /// <summary>
    /// Class uses for some small tasks with application
    /// </summary>
    public static class App
    {
        /// <summary>
        /// How long to wait for the update check before bailing out and running the app.
        /// Protects against hangs (e.g. a broken connection / antivirus scanning the network).
        /// </summary>
        private static readonly TimeSpan UpdateCheckTimeout = TimeSpan.FromSeconds(10);

        /// <summary>
        /// Checks for the updates and updates them if needed (using Squirrel)
        /// </summary>
        /// <param name="stableRelease"></param>
        public static bool CheckForUpdate(bool stableRelease = true)
        {
            try
            {
                // Restores settings backed up before a self-update; a failure here must never stop
                // startup.
                Settings.RestoreSettings();
            }
            catch
            {
            }

            var url = stableRelease ? ConfigurationManager.AppSettings["updateStableFolder"] : ConfigurationManager.AppSettings["updateBetaFolder"];
            try
            {
                using (var mgr = new UpdateManager(url))
                {
                    // Don't let a slow/hung update check (or its Squirrel subprocess) block
                    // the app forever. If it times out we just skip the update check and run.
                    var task = Task.Run(() => mgr.CheckForUpdate());
                    if (!task.Wait(UpdateCheckTimeout))
                    {
                        LogUpdateFailure(null, url, "Update check timed out");
                        // False means the check did not finish, in the same way as a thrown error.
                        return false;
                    }

                    var info = task.Result;

                    if (!info.ReleasesToApply.Any())
                    {
                        // True means the check finished and there is nothing to install.
                        return true;
                    }

                    var appInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);

                    var result = MessageBox.Show(
                        "New version available!\n\nCurrent version: " + info.CurrentlyInstalledVersion?.Version + "\nNew version: " + info.FutureReleaseEntry.Version + "\n\nUpdate application now?",
                        appInfo.ProductName,
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question);

                    if (result != DialogResult.Yes)
                    {
                        return true;
                    }
                    
                    // Settings are backed up before the update because the new version starts with
                    // a fresh user config; RestoreSettings puts them back on the next launch.
                    Settings.BackupSettings();
                    var newVersion = Task.Run(() => mgr.UpdateApp()).GetAwaiter().GetResult();
                    
                    if (newVersion != null)
                    {
                        // Restart happens only when an update was actually applied.
                        UpdateManager.RestartApp();
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                // Store failure to check for new update so we can assess wether people are having problems fetching the updates
                LogUpdateFailure(e, url, "Update check failed");
                return false;
            }
        }

        private static void LogUpdateFailure(Exception ex, string url, string message)
        {
            // Never let logging failure break startup
            try
            {
                if (ex != null)
                {
                    Log.Warning(message, ex, new { url });
                }
                else
                {
                    Log.Warning(message, new { url });
                }
            }
            catch
            {
            }
        }
    }
}
