using System;
using System.Collections.Generic;

namespace RalviLio.PostageOrderingApiClient.Client
{
    /// <summary>
    /// Settings of the API client.
    /// </summary>
    public class Configuration : IReadableConfiguration
    {
        /// <summary>
        /// Turns a failed response into an ApiException, or gives null for a successful one.
        /// </summary>
        public static readonly ExceptionFactory DefaultExceptionFactory = (methodName, response) =>
        {
            int status = (int)response.StatusCode;
            if (status >= 400)
            {
                return new ApiException(status, string.Format("Error calling {0}: {1}", methodName, response.RawContent), response.RawContent);
            }
            if (status == 0)
            {
                return new ApiException(status, string.Format("Error calling {0}: {1}", methodName, response.ErrorText), response.ErrorText);
            }
            return null;
        };

        /// <summary>
        /// Base URL of the service.
        /// </summary>
        public string BasePath { get; set; }

        /// <summary>
        /// API keys by the header they are sent in.
        /// </summary>
        public IDictionary<string, string> ApiKey { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// Prefixes put before the API keys, by the same header names.
        /// </summary>
        public IDictionary<string, string> ApiKeyPrefix { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// The API key of the header, with its prefix if one is set; null when there is no key.
        /// </summary>
        public string GetApiKeyWithPrefix(string apiKeyIdentifier)
        {
            if (!ApiKey.TryGetValue(apiKeyIdentifier, out var apiKeyValue))
            {
                return null;
            }
            return ApiKeyPrefix.TryGetValue(apiKeyIdentifier, out var apiKeyPrefix) ? apiKeyPrefix + " " + apiKeyValue : apiKeyValue;
        }

        /// <summary>
        /// A new configuration holding the first one's settings overlaid with the second one's.
        /// </summary>
        public static IReadableConfiguration MergeConfigurations(IReadableConfiguration first, IReadableConfiguration second)
        {
            if (second == null) return first ?? GlobalConfiguration.Instance;

            var apiKey = new Dictionary<string, string>(first.ApiKey);
            var apiKeyPrefix = new Dictionary<string, string>(first.ApiKeyPrefix);
            foreach (var kvp in second.ApiKey) apiKey[kvp.Key] = kvp.Value;
            foreach (var kvp in second.ApiKeyPrefix) apiKeyPrefix[kvp.Key] = kvp.Value;

            return new Configuration
            {
                BasePath = second.BasePath ?? first.BasePath,
                ApiKey = apiKey,
                ApiKeyPrefix = apiKeyPrefix
            };
        }
    }
}
