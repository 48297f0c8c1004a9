using System;
using System.Threading;
using System.Threading.Tasks;
using RestSharp;
using Polly;

using RalviLio.PostageOrderingApiClient.Client;
using RalviLio.PostageOrderingApiClient.Model;

namespace RalviLio.PostageOrderingApiClient.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public class LabelSheetApi : ILabelSheetApi
    {
        /// <summary>
        /// Null-returning until a constructor installs the default factory, so nothing throws
        /// before then.
        /// </summary>
        private RalviLio.PostageOrderingApiClient.Client.ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// Initializes a new instance of the <see cref="LabelSheetApi"/> class
        /// using Configuration.Default and ApiClient
        /// </summary>
        /// <returns></returns>
        public LabelSheetApi() : this((string) null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LabelSheetApi"/> class
        /// using Configuration.Default and ApiClient
        /// </summary>
        /// <param name="basePath">The target service's base path in URL format.</param>
        /// <returns></returns>
        public LabelSheetApi(string basePath)
        {
            // A null basePath falls back to the global configuration's base path after the merge.
            this.Configuration = RalviLio.PostageOrderingApiClient.Client.Configuration.MergeConfigurations(
                RalviLio.PostageOrderingApiClient.Client.GlobalConfiguration.Instance,
                new RalviLio.PostageOrderingApiClient.Client.Configuration { BasePath = basePath }
            );
            // Both clients read the merged base path, which is the value GetBasePath returns.
            this.Client = new RalviLio.PostageOrderingApiClient.Client.ApiClient(this.Configuration.BasePath);
            // A separate instance serves async calls; the two can be swapped independently.
            this.AsynchronousClient = new RalviLio.PostageOrderingApiClient.Client.ApiClient(this.Configuration.BasePath);
            // Replaces the null-returning default so error responses raise exceptions.
            this.ExceptionFactory = RalviLio.PostageOrderingApiClient.Client.Configuration.DefaultExceptionFactory;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LabelSheetApi"/> class
        /// using Configuration.Default and ApiClient
        /// </summary>
        /// <param name="configuration">An instance of Configuration.</param>
        /// <returns></returns>
        public LabelSheetApi(RalviLio.PostageOrderingApiClient.Client.Configuration configuration)
        {
            // Rejected up front, since the merge would otherwise cover a null with global
            // settings.
            if (configuration == null) throw new ArgumentNullException("configuration");

            // The caller's values override global ones in the merged result.
            this.Configuration = RalviLio.PostageOrderingApiClient.Client.Configuration.MergeConfigurations(
                RalviLio.PostageOrderingApiClient.Client.GlobalConfiguration.Instance,
                configuration
            );
            this.Client = new RalviLio.PostageOrderingApiClient.Client.ApiClient(this.Configuration.BasePath);
            this.AsynchronousClient = new RalviLio.PostageOrderingApiClient.Client.ApiClient(this.Configuration.BasePath);
            ExceptionFactory = RalviLio.PostageOrderingApiClient.Client.Configuration.DefaultExceptionFactory;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LabelSheetApi"/> class
        /// using a Configuration object and client instance.
        /// </summary>
        /// <param name="client">The client interface for synchronous API access.</param>
        /// <param name="asyncClient">The client interface for asynchronous API access.</param>
        /// <param name="configuration">The configuration object.</param>
        public LabelSheetApi(RalviLio.PostageOrderingApiClient.Client.ISynchronousClient client, RalviLio.PostageOrderingApiClient.Client.IAsynchronousClient asyncClient, RalviLio.PostageOrderingApiClient.Client.IReadableConfiguration configuration)
        {
            if (client == null) throw new ArgumentNullException("client");
            if (asyncClient == null) throw new ArgumentNullException("asyncClient");
            if (configuration == null) throw new ArgumentNullException("configuration");

            // Used as given; the global configuration is not merged in.
            this.Client = client;
            this.AsynchronousClient = asyncClient;
            this.Configuration = configuration;
            this.ExceptionFactory = RalviLio.PostageOrderingApiClient.Client.Configuration.DefaultExceptionFactory;
        }

        /// <summary>
        /// Gets the base path of the API client.
        /// </summary>
        /// <value>The base path</value>
        public String GetBasePath()
        {
            return this.Configuration.BasePath;
        }

        /// <summary>
        /// Gets or sets the async client.
        /// </summary>
        /// <value>The async client.</value>
        public RalviLio.PostageOrderingApiClient.Client.IAsynchronousClient AsynchronousClient { get; set; }

        /// <summary>
        /// Gets or sets the client.
        /// </summary>
        /// <value>The client.</value>
        public RalviLio.PostageOrderingApiClient.Client.ISynchronousClient Client { get; set; }

        /// <summary>
        /// Gets the configuration object
        /// </summary>
        /// <value>An instance of the Configuration</value>
        public RalviLio.PostageOrderingApiClient.Client.IReadableConfiguration Configuration { get; set; }

        /// <summary>
        /// Provides a factory method hook for the creation of exceptions.
        /// </summary>
        public RalviLio.PostageOrderingApiClient.Client.ExceptionFactory ExceptionFactory
        {
            get
            {
                // Only one factory is supported, because each response can throw only one
                // exception; delegates combined with += fail here.
                if (_exceptionFactory != null && _exceptionFactory.GetInvocationList().Length > 1)
                {
                    // Raised on read, at the first call after the bad assignment.
                    throw new InvalidOperationException("Multicast delegate for ExceptionFactory is unsupported.");
                }
                return _exceptionFactory;
            }
            // Null disables throwing, and responses are then returned whatever their status.
            set { _exceptionFactory = value; }
        }

        /// <summary>
        /// Generate Label Sheet Generates a printed address sheet as a PDF.
        /// </summary>
        /// <exception cref="RalviLio.PostageOrderingApiClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="labelSheet"> (optional)</param>
        /// <returns>FileResponse</returns>
        public FileResponse GenerateLabelSheet(LabelSheet labelSheet = default(LabelSheet))
        {
             ApiResponse<FileResponse> localVarResponse = GenerateLabelSheetWithHttpInfo(labelSheet);
             // Only the file body is returned; use the WithHttpInfo form for status and headers.
             return localVarResponse.Data;
        }

        /// <summary>
        /// Generate Label Sheet Generates a printed address sheet as a PDF.
        /// </summary>
        /// <exception cref="RalviLio.PostageOrderingApiClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="labelSheet"> (optional)</param>
        /// <returns>ApiResponse of FileResponse</returns>
        public RalviLio.PostageOrderingApiClient.Client.ApiResponse< FileResponse > GenerateLabelSheetWithHttpInfo(LabelSheet labelSheet = default(LabelSheet))
        {
            RalviLio.PostageOrderingApiClient.Client.RequestOptions localVarRequestOptions = new RalviLio.PostageOrderingApiClient.Client.RequestOptions();

            // Preference order; a null selection leaves the Content-Type header out.
            String[] _contentTypes = new String[] {
                "application/json", 
                "application/_*+json"
            };
            String localVarHttpContentType = RalviLio.PostageOrderingApiClient.Client.ClientUtils.SelectHeaderContentType(_contentTypes);
            if (localVarHttpContentType != null) localVarRequestOptions.HeaderParameters.Add("Content-Type", localVarHttpContentType);

            // Only JSON is listed as accepted, and the response is still deserialized as a
            // FileResponse.
            String[] _accepts = new String[] {
                "application/json"
            };
            String localVarHttpHeaderAccept = RalviLio.PostageOrderingApiClient.Client.ClientUtils.SelectHeaderAccept(_accepts);
            if (localVarHttpHeaderAccept != null)
                localVarRequestOptions.HeaderParameters.Add("Accept", localVarHttpHeaderAccept);

            // The label sheet is sent as the body, including when it is null.
            localVarRequestOptions.Data = labelSheet;

            // The header is sent only when a non-empty prefixed key exists.
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("X-WUPO-Api-Key")))
            {
                localVarRequestOptions.HeaderParameters.Add("X-WUPO-Api-Key", this.Configuration.GetApiKeyWithPrefix("X-WUPO-Api-Key"));
            }

            // make the HTTP request
            var localVarResponse = this.Client.Post<FileResponse>("/api/label-sheet/generate", localVarRequestOptions, this.Configuration);

            // Reading the property can throw for a combined delegate; null skips exception
            // creation.
            if (ExceptionFactory != null)
            {
                // The operation name tells the factory which call produced the response.
                Exception _exception = ExceptionFactory("GenerateLabelSheet", localVarResponse);
                if (_exception != null) throw _exception;
            }

            // Returned only when the factory declined to throw.
            return localVarResponse;
        }

        /// <summary>
        /// Generate Label Sheet Generates a printed address sheet as a PDF.
        /// </summary>
        /// <exception cref="RalviLio.PostageOrderingApiClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="labelSheet"> (optional)</param>
        /// <param name="cancellationToken">Token that enables callers to cancel the request.</param>
        /// <returns>Task of FileResponse</returns>
        public async System.Threading.Tasks.Task<FileResponse> GenerateLabelSheetAsync(LabelSheet labelSheet = default(LabelSheet), System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            ApiResponse<FileResponse> localVarResponse = await GenerateLabelSheetWithHttpInfoAsync(labelSheet, cancellationToken).ConfigureAwait(false);
            // Drops status and headers and returns just the file.
            return localVarResponse.Data;

        }

        /// <summary>
        /// Generate Label Sheet Generates a printed address sheet as a PDF.
        /// </summary>
        /// <exception cref="RalviLio.PostageOrderingApiClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="labelSheet"> (optional)</param>
        /// <param name="cancellationToken">Token that enables callers to cancel the request.</param>
        /// <returns>Task of ApiResponse (FileResponse)</returns>
        public async System.Threading.Tasks.Task<RalviLio.PostageOrderingApiClient.Client.ApiResponse<FileResponse>> GenerateLabelSheetWithHttpInfoAsync(LabelSheet labelSheet = default(LabelSheet), System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            RalviLio.PostageOrderingApiClient.Client.RequestOptions localVarRequestOptions = new RalviLio.PostageOrderingApiClient.Client.RequestOptions();

            String[] _contentTypes = new String[] {
                "application/json", 
                "application/_*+json"
            };
            String localVarHttpContentType = RalviLio.PostageOrderingApiClient.Client.ClientUtils.SelectHeaderContentType(_contentTypes);
            if (localVarHttpContentType != null) localVarRequestOptions.HeaderParameters.Add("Content-Type", localVarHttpContentType);

            String[] _accepts = new String[] {
                "application/json"
            };
            String localVarHttpHeaderAccept = RalviLio.PostageOrderingApiClient.Client.ClientUtils.SelectHeaderAccept(_accepts);
            if (localVarHttpHeaderAccept != null)
                localVarRequestOptions.HeaderParameters.Add("Accept", localVarHttpHeaderAccept);

            // Must match the blocking form's body; change both together.
            localVarRequestOptions.Data = labelSheet;

            // Without a configured key the request is sent without the header.
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("X-WUPO-Api-Key")))
            {
                localVarRequestOptions.HeaderParameters.Add("X-WUPO-Api-Key", this.Configuration.GetApiKeyWithPrefix("X-WUPO-Api-Key"));
            }


            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.PostAsync<FileResponse>("/api/label-sheet/generate", localVarRequestOptions, this.Configuration, cancellationToken).ConfigureAwait(false);;

            // Runs only after the await completes, so a cancelled call never reaches the factory.
            if (ExceptionFactory != null)
            {
                Exception _exception = ExceptionFactory("GenerateLabelSheet", localVarResponse);
                if (_exception != null) throw _exception;
            }

            return localVarResponse;
        }

    }
}
