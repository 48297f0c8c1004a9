using System.Collections.Generic;

namespace RalviLio.PostageOrderingApiClient.Client
{
    /// <summary>
    /// Settings the API classes read.
    /// </summary>
    public interface IReadableConfiguration
    {
        /// <summary>
        /// Base URL of the service.
        /// </summary>
        string BasePath { get; }

        /// <summary>
        /// API keys by the header they are sent in.
        /// </summary>
        IDictionary<string, string> ApiKey { get; }

        /// <summary>
        /// Prefixes put before the API keys, by the same header names.
        /// </summary>
        IDictionary<string, string> ApiKeyPrefix { get; }

        /// <summary>
        /// The API key of the header, with its prefix if one is set; null when there is no key.
        /// </summary>
        string GetApiKeyWithPrefix(string apiKeyIdentifier);
    }
}
