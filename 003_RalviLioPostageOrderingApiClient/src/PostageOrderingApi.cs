using RalviLio.PostageOrderingApiClient.Api;
using RalviLio.PostageOrderingApiClient.Client;

namespace RalviLio.PostageOrderingApiClient
{
    /// <summary>
    /// The postage-ordering service's API classes, sharing one base URL and API key.
    /// </summary>
    public class PostageOrderingApi
    {
        /// <summary>
        /// Header the API key goes out in.
        /// </summary>
        public const string ApiKeyHeader = "X-WUPO-Api-Key";

        /// <summary>
        /// Batch processing.
        /// </summary>
        public IBatchApi Batch { get; }

        /// <summary>
        /// Cover sheets.
        /// </summary>
        public ICoverSheetApi CoverSheet { get; }

        /// <summary>
        /// Item label sheets.
        /// </summary>
        public ILabelSheetApi LabelSheet { get; }

        /// <summary>
        /// Picking sheets.
        /// </summary>
        public IPickSheetApi PickSheet { get; }

        /// <summary>
        /// Courier availability.
        /// </summary>
        public IShippingApi ShippingApi { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="PostageOrderingApi"/> class for the service at baseUrl, sending token as its API key.
        /// </summary>
        public PostageOrderingApi(string token, string baseUrl)
        {
            var configuration = new Configuration { BasePath = baseUrl };
            configuration.ApiKey[ApiKeyHeader] = token;
            Batch = new BatchApi(configuration);
            CoverSheet = new CoverSheetApi(configuration);
            LabelSheet = new LabelSheetApi(configuration);
            PickSheet = new PickSheetApi(configuration);
            ShippingApi = new ShippingApi(configuration);
        }
    }
}
