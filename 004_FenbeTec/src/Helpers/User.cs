using EmbeddedDataAccess;
using EmbeddedDataAccess.Repositories;
using System;
using System.Net;
using FenbeTec.Properties;
using PelneTix.RalviLio.Core.Facades;

namespace FenbeTec.Helpers
{
    /// <summary>
    /// Helper class used to check if there is correct user token cached
    /// </summary>
    public static class User
    {
        /// <summary>
        /// Check if current user have strored credentials and allow them to change credentials if needed
        /// </summary>
        public static void CheckUserToken()
        {
            // An empty token skips the network login completely.
            if (!HasCorrectCredentials)
            {
                var f = new UserTokenForm();
                // Modal dialog; the token is not checked again after it closes.
                f.ShowDialog();
            }
        }

        /// <summary>
        /// Login User using bearer and cache credentials
        /// </summary>
        public static bool HasCorrectCredentials =>
            !string.IsNullOrEmpty(Properties.Settings.Default.UserToken) && Login();

        /// <summary>
        /// Login to server API using assigned bearer and cache sender details
        /// </summary>
        /// <returns>False only if the website refused the token</returns>
        private static bool Login()
        {
            var settings = new UserSettings();
            try
            {
                var authRepo = new AuthRepository(Properties.Settings.Default.UserToken);
                settings = authRepo.GetUserSettings();
                // Resetting orders is a side effect of the credential check.
                authRepo.ResetUserOrders();

                Courier.SetCacheCourierSettings(settings);
            }
            catch (WebException e) when ((e.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.Unauthorized) { return false; }
            catch (Exception e)
            {
                // Only the website refusing the token means bad credentials: a network or server
                // error, or an order reset that failed, is logged and the token kept.
                Log.Error("Error while signing in", e);
                Courier.SetCacheCourierSettings(settings);
            }

            return true;
        }
    }
}
