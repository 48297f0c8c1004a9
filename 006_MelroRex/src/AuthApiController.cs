/*
 * Reads the current user's settings from the server and asks the server to reset the user's
 * orders, each call using a fresh authorised client from the base controller.
 */
using IApi;
using IApi.Models;
using PelneTix.RalviLio.Core.Facades;
using PelneTix.RalviLio.Core.Models;
using System;
using System.Net.Http;

namespace MelroRex
{
    public class AuthApiController : BaseApiController, IAuthApiController
    {
        public AuthApiController(string token) : base(token)
        {

        }

        public IUserSettingsApi GetUserSettings()
        {
            using (var client = GetWebClient())
            {
                // The reply is read as UserSettingsApi, which supplies the object returned through
                // IUserSettingsApi.
                var json = client.DownloadString($"{ApiBaseUrl}user");
                return DeserializeObject<UserSettingsApi>(json);
            }
        }

        /// <summary>
        /// Failures are logged and thrown, so callers know the reset did not reach the server.
        /// </summary>
        public void ResetUserOrders()
        {
            using (var client = GetWebClient())
            {
                try
                {
                    // UploadString sends a POST with an empty body to user/reset-orders; the reply
                    // is ignored.
                    client.UploadString($"{ApiBaseUrl}user/reset-orders", "");
                }
                catch (Exception e)
                {
                    Log.Error("Could not reset the user's orders", e);
                    throw;
                }
            }
        }
    }
}
