using System;

using RalviLio.PostageOrderingApiClient.Client;
using PelneTix.RalviLio.Core.Courier;
using RalviLio.PostageOrderingApiClient.Model;

namespace RalviLio.PostageOrderingApiClient.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public class ShippingApi : IShippingApi
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ShippingApi"/> class
        /// using a Configuration merged over the global one.
        /// </summary>
        /// <param name="configuration">An instance of Configuration.</param>
        public ShippingApi(RalviLio.PostageOrderingApiClient.Client.Configuration configuration)
        {
            if (configuration == null) throw new ArgumentNullException("configuration");

            this.Configuration = RalviLio.PostageOrderingApiClient.Client.Configuration.MergeConfigurations(
                RalviLio.PostageOrderingApiClient.Client.GlobalConfiguration.Instance,
                configuration
            );
            this.Client = new RalviLio.PostageOrderingApiClient.Client.ApiClient(this.Configuration.BasePath);
            this.ExceptionFactory = RalviLio.PostageOrderingApiClient.Client.Configuration.DefaultExceptionFactory;
        }

        /// <summary>
        /// Gets or sets the client.
        /// </summary>
        public RalviLio.PostageOrderingApiClient.Client.ISynchronousClient Client { get; set; }

        /// <summary>
        /// Gets the configuration object
        /// </summary>
        public RalviLio.PostageOrderingApiClient.Client.IReadableConfiguration Configuration { get; set; }

        /// <summary>
        /// Makes the exception for a failed response; null turns exceptions off.
        /// </summary>
        public RalviLio.PostageOrderingApiClient.Client.ExceptionFactory ExceptionFactory { get; set; }

        /// <summary>
        /// Get Shipping Info Tells whether the courier serves the town and postcode for the weight.
        /// </summary>
        /// <exception cref="RalviLio.PostageOrderingApiClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ShippingInfo</returns>
        public ShippingInfo GetShippingInfo(bool testMode, string town, string postcode, double weight, CourierType courier)
        {
            return GetShippingInfoWithHttpInfo(testMode, town, postcode, weight, courier).Data;
        }

        /// <summary>
        /// Get Shipping Info Tells whether the courier serves the town and postcode for the weight.
        /// </summary>
        /// <exception cref="RalviLio.PostageOrderingApiClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of ShippingInfo</returns>
        public RalviLio.PostageOrderingApiClient.Client.ApiResponse<ShippingInfo> GetShippingInfoWithHttpInfo(bool testMode, string town, string postcode, double weight, CourierType courier)
        {
            RalviLio.PostageOrderingApiClient.Client.RequestOptions localVarRequestOptions = new RalviLio.PostageOrderingApiClient.Client.RequestOptions();

            String localVarHttpHeaderAccept = RalviLio.PostageOrderingApiClient.Client.ClientUtils.SelectHeaderAccept(new String[] { "application/json" });
            if (localVarHttpHeaderAccept != null)
                localVarRequestOptions.HeaderParameters.Add("Accept", localVarHttpHeaderAccept);

            localVarRequestOptions.QueryParameters.Add("testMode", RalviLio.PostageOrderingApiClient.Client.ClientUtils.ParameterToString(testMode));
            // Null town or postcode go out empty; the service answers them with an error.
            localVarRequestOptions.QueryParameters.Add("town", town ?? "");
            localVarRequestOptions.QueryParameters.Add("postcode", postcode ?? "");
            localVarRequestOptions.QueryParameters.Add("weight", RalviLio.PostageOrderingApiClient.Client.ClientUtils.ParameterToString(weight));
            localVarRequestOptions.QueryParameters.Add("courier", courier.ToString());

            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("X-WUPO-Api-Key")))
            {
                localVarRequestOptions.HeaderParameters.Add("X-WUPO-Api-Key", this.Configuration.GetApiKeyWithPrefix("X-WUPO-Api-Key"));
            }

            // make the HTTP request
            var localVarResponse = this.Client.Get<ShippingInfo>("/api/shipping/info", localVarRequestOptions, this.Configuration);

            if (ExceptionFactory != null)
            {
                Exception _exception = ExceptionFactory("GetShippingInfo", localVarResponse);
                if (_exception != null) throw _exception;
            }

            return localVarResponse;
        }
    }
}
