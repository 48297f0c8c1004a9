/*
 * Fetches one order by id from the Boxing app's REST API and deserializes the response into a
 * BoxingOrder. The parameterless constructor takes its base URL from Config.BoxingAppUrl.
 */
using RestSharp;
using PelneTix.RalviLio.Core.Facades;
using PelneTix.RalviLio.Core.Models.Boxing;
using System.Net;

namespace PelneTix.RalviLio.Core.Net
{
    public class BoxingApiClient
    {
        public RestClient Client { get; set; }

        public BoxingApiClient(string baseUrl)
        {
            Client = new RestClient(baseUrl);
        }

        public BoxingApiClient() : this(Config.BoxingAppUrl) { }

        public BoxingOrder GetOrderDetails(int id)
        {
            // This sets TLS 1.2 for the whole process on every call, not just for this client.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            var request = new RestRequest($"/api/orders/{id}", Method.GET);
            var response = this.Client.Execute<BoxingOrder>(request);
            // Data is null when the request or its deserialization fails, so callers must handle
            // null.
            return response.Data;
        }
    }
}
