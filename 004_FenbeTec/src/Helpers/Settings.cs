using System;
using System.Configuration;
using System.IO;
using System.Reflection;

namespace FenbeTec.Helpers
{
    class Settings
    {
        public static void BackupSettings()
        {
            // Note this is delibrately on localappdata (where they're orign)
            // Squirrel will install new version simulaginlye to appdata so we want current version to backup to same path
            // Place in parent dir as we could be nested into a version if we're runing live, or separeted if we're running from repository
            // Find the location of config in the user's local apps data
            var location = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal).FilePath;
            // The backup sits one level above the executable folder, so it survives when the
            // update replaces the version folder.
            var backupLocation = $"{Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)}\\..\\last.config";

            // Overwrites any older backup; this throws if the user config file does not exist yet.
            File.Copy(location, backupLocation, true);
        }

        public static void RestoreSettings()
        {
            var location = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal).FilePath;
            var backupLocation = $"{Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)}\\..\\last.config";

            // With no backup there is nothing to restore, and existing settings are left
            // untouched.
            if(!File.Exists(backupLocation)) { return; }

            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(location));
            }
            catch(Exception)
            {
            }

            try
            {
                File.Copy(backupLocation, location, true);
            }
            catch(Exception)
            {
                // The backup is kept for the next start to try again.
                return;
            }

            try
            {
                // The backup is deleted after copying, so a restore happens only once per update.
                File.Delete(backupLocation);
            }
            catch(Exception) { }
        }
    }
}
