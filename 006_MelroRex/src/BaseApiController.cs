/*
 * Shared base for the API controllers: it keeps the bearer token and the server's base address,
 * builds the configured ApiClient that each request uses, and turns JSON parse failures into
 * errors meant for the user.
 */
using IApi.Exceptions;
using Newtonsoft.Json;
using PelneTix.RalviLio.Core.Facades;
using System;
using System.Configuration;
using System.Net;
using System.Text;

namespace MelroRex
{
    public abstract class BaseApiController
    {
        private const string API_KEY_SETTING_NAME = "ApiToken";
        private const string API_URL_SETTING_NAME = "ApiBaseUrl";

        protected string ApiToken;
        protected string ApiBaseUrl;

        public BaseApiController(string token)
        {
            this.ApiToken = token;
            // Endpoint paths are appended directly to this setting, so its value must end with a
            // slash.
            this.ApiBaseUrl = ConfigurationManager.AppSettings[API_URL_SETTING_NAME];

        }

        public ApiClient GetWebClient()
        {
            // Each call returns a new client with a five minute timeout and three attempts, and
            // callers dispose it with using; X-Version comes from the AppVersion cache entry.
            return new ApiClient(TimeSpan.FromMinutes(5), 3)
            {
                Encoding = Encoding.UTF8,
                Headers =
                {
                    { HttpRequestHeader.Authorization, $"Bearer {ApiToken}" },
                    { "X-Version", Cache.Get<string>("AppVersion") }
                }
            };
        }

        protected T DeserializeObject<T>(string json)
        {
            try
            {
                return JsonConvert.DeserializeObject<T>(json);
            }
            catch (JsonException ex)
            {
                throw new UserMessageException("Error deserializing data from server : " + json, ex, "Error receiving data from the server, please restart the app and try again. Please contact PelneTix if this does not resolve the issue");
            }
        }
    }     
}
