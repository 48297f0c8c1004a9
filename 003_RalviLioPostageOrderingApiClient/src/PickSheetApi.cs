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
    public class PickSheetApi : IPickSheetApi
    {
        /// <summary>
        /// Null-returning until a constructor sets the default factory, so no exception is raised
        /// before then.
        /// </summary>
        private RalviLio.PostageOrderingApiClient.Client.ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// Initializes a new instance of the <see cref="PickSheetApi"/> class
        /// using Configuration.Default and ApiClient
        /// </summary>
        /// <returns></returns>
        public PickSheetApi() : this((string) null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PickSheetApi"/> class
        /// using Configuration.Default and ApiClient
        /// </summary>
        /// <param name="basePath">The target service's base path in URL format.</param>
        /// <returns></returns>
        public PickSheetApi(string basePath)
        {
            // The merge keeps the global base path when basePath is null.
            this.Configuration = RalviLio.PostageOrderingApiClient.Client.Configuration.MergeConfigurations(
                RalviLio.PostageOrderingApiClient.Client.GlobalConfiguration.Instance,
                new RalviLio.PostageOrderingApiClient.Client.Configuration { BasePath = basePath }
            );
            // Clients are created from the merged base path, the same value GetBasePath returns.
            this.Client = new RalviLio.PostageOrderingApiClient.Client.ApiClient(this.Configuration.BasePath);
            // The async calls use a separate instance that can be replaced by itself.
            this.AsynchronousClient = new RalviLio.PostageOrderingApiClient.Client.ApiClient(this.Configuration.BasePath);
            // Replaces the null-returning default so error responses raise exceptions.
            this.ExceptionFactory = RalviLio.PostageOrderingApiClient.Client.Configuration.DefaultExceptionFactory;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PickSheetApi"/> class
        /// using Configuration.Default and ApiClient
        /// </summary>
        /// <param name="configuration">An instance of Configuration.</param>
        /// <returns></returns>
        public PickSheetApi(RalviLio.PostageOrderingApiClient.Client.Configuration configuration)
        {
            // Checked before merging so a missing argument is not masked by global settings.
            if (configuration == null) throw new ArgumentNullException("configuration");

            // Values from the argument override the global instance.
            this.Configuration = RalviLio.PostageOrderingApiClient.Client.Configuration.MergeConfigurations(
                RalviLio.PostageOrderingApiClient.Client.GlobalConfiguration.Instance,
                configuration
            );
            this.Client = new RalviLio.PostageOrderingApiClient.Client.ApiClient(this.Configuration.BasePath);
            this.AsynchronousClient = new RalviLio.PostageOrderingApiClient.Client.ApiClient(this.Configuration.BasePath);
            ExceptionFactory = RalviLio.PostageOrderingApiClient.Client.Configuration.DefaultExceptionFactory;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PickSheetApi"/> class
        /// using a Configuration object and client instance.
        /// </summary>
        /// <param name="client">The client interface for synchronous API access.</param>
        /// <param name="asyncClient">The client interface for asynchronous API access.</param>
        /// <param name="configuration">The configuration object.</param>
        public PickSheetApi(RalviLio.PostageOrderingApiClient.Client.ISynchronousClient client, RalviLio.PostageOrderingApiClient.Client.IAsynchronousClient asyncClient, RalviLio.PostageOrderingApiClient.Client.IReadableConfiguration configuration)
        {
            if (client == null) throw new ArgumentNullException("client");
            if (asyncClient == null) throw new ArgumentNullException("asyncClient");
            if (configuration == null) throw new ArgumentNullException("configuration");

            // Used exactly as passed, with no global merge.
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
                // One factory only, because one response yields one exception; a += combination
                // fails here.
                if (_exceptionFactory != null && _exceptionFactory.GetInvocationList().Length > 1)
                {
                    // Thrown on read, so the error appears at the next API call.
                    throw new InvalidOperationException("Multicast delegate for ExceptionFactory is unsupported.");
                }
                return _exceptionFactory;
            }
            // A null value turns off exception creation completely.
            set { _exceptionFactory = value; }
        }

        /// <summary>
        /// Generate Pick Sheet Generates a printed pick sheet containing payment code and confirmation code barcodes, as well as the piece ID, on a PDF of pre-printed USPS MERLIN sheets.
        /// </summary>
        /// <exception cref="RalviLio.PostageOrderingApiClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="pickSheetRequest"> (optional)</param>
        /// <returns>FileResponse</returns>
        public FileResponse GeneratePickSheet(PickSheetRequest pickSheetRequest = default(PickSheetRequest))
        {
             ApiResponse<FileResponse> localVarResponse = GeneratePickSheetWithHttpInfo(pickSheetRequest);
             // Only the PDF body is returned; use the WithHttpInfo form for response metadata.
             return localVarResponse.Data;
        }

        /// <summary>
        /// Generate Pick Sheet Generates a printed pick sheet containing payment code and confirmation code barcodes, as well as the piece ID, on a PDF of pre-printed USPS MERLIN sheets.
        /// </summary>
        /// <exception cref="RalviLio.PostageOrderingApiClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="pickSheetRequest"> (optional)</param>
        /// <returns>ApiResponse of FileResponse</returns>
        public RalviLio.PostageOrderingApiClient.Client.ApiResponse< FileResponse > GeneratePickSheetWithHttpInfo(PickSheetRequest pickSheetRequest = default(PickSheetRequest))
        {
            RalviLio.PostageOrderingApiClient.Client.RequestOptions localVarRequestOptions = new RalviLio.PostageOrderingApiClient.Client.RequestOptions();

            // Preference order; if nothing is selected, no Content-Type header is sent.
            String[] _contentTypes = new String[] {
                "application/json", 
                "application/_*+json"
            };
            String localVarHttpContentType = RalviLio.PostageOrderingApiClient.Client.ClientUtils.SelectHeaderContentType(_contentTypes);
            if (localVarHttpContentType != null) localVarRequestOptions.HeaderParameters.Add("Content-Type", localVarHttpContentType);

            // JSON is declared as accepted, though the result is mapped to a FileResponse.
            String[] _accepts = new String[] {
                "application/json"
            };
            String localVarHttpHeaderAccept = RalviLio.PostageOrderingApiClient.Client.ClientUtils.SelectHeaderAccept(_accepts);
            if (localVarHttpHeaderAccept != null)
                localVarRequestOptions.HeaderParameters.Add("Accept", localVarHttpHeaderAccept);

            // The request is sent as the body without a null check.
            localVarRequestOptions.Data = pickSheetRequest;

            // The key header is added only when a non-empty prefixed key is configured.
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("X-WUPO-Api-Key")))
            {
                localVarRequestOptions.HeaderParameters.Add("X-WUPO-Api-Key", this.Configuration.GetApiKeyWithPrefix("X-WUPO-Api-Key"));
            }

            // make the HTTP request
            var localVarResponse = this.Client.Post<FileResponse>("/api/pick-sheet/generate", localVarRequestOptions, this.Configuration);

            // Null is allowed, and reading the property can throw for a multicast factory.
            if (ExceptionFactory != null)
            {
                // The operation name identifies the call to the factory.
                Exception _exception = ExceptionFactory("GeneratePickSheet", localVarResponse);
                if (_exception != null) throw _exception;
            }

            // Returned only when the factory gives no exception.
            return localVarResponse;
        }

        /// <summary>
        /// Generate Pick Sheet Generates a printed pick sheet containing payment code and confirmation code barcodes, as well as the piece ID, on a PDF of pre-printed USPS MERLIN sheets.
        /// </summary>
        /// <exception cref="RalviLio.PostageOrderingApiClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="pickSheetRequest"> (optional)</param>
        /// <param name="cancellationToken">Token that enables callers to cancel the request.</param>
        /// <returns>Task of FileResponse</returns>
        public async System.Threading.Tasks.Task<FileResponse> GeneratePickSheetAsync(PickSheetRequest pickSheetRequest = default(PickSheetRequest), System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            ApiResponse<FileResponse> localVarResponse = await GeneratePickSheetWithHttpInfoAsync(pickSheetRequest, cancellationToken).ConfigureAwait(false);
            // Returns the file and discards status and headers.
            return localVarResponse.Data;

        }

        /// <summary>
        /// Generate Pick Sheet Generates a printed pick sheet containing payment code and confirmation code barcodes, as well as the piece ID, on a PDF of pre-printed USPS MERLIN sheets.
        /// </summary>
        /// <exception cref="RalviLio.PostageOrderingApiClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="pickSheetRequest"> (optional)</param>
        /// <param name="cancellationToken">Token that enables callers to cancel the request.</param>
        /// <returns>Task of ApiResponse (FileResponse)</returns>
        public async System.Threading.Tasks.Task<RalviLio.PostageOrderingApiClient.Client.ApiResponse<FileResponse>> GeneratePickSheetWithHttpInfoAsync(PickSheetRequest pickSheetRequest = default(PickSheetRequest), System.Threading.CancellationToken cancellationToken = default(CancellationToken))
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

            // Identical body to the blocking form; keep both forms in step.
            localVarRequestOptions.Data = pickSheetRequest;

            // With no key configured, the request is sent without the key header.
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("X-WUPO-Api-Key")))
            {
                localVarRequestOptions.HeaderParameters.Add("X-WUPO-Api-Key", this.Configuration.GetApiKeyWithPrefix("X-WUPO-Api-Key"));
            }


            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.PostAsync<FileResponse>("/api/pick-sheet/generate", localVarRequestOptions, this.Configuration, cancellationToken).ConfigureAwait(false);;

            // Evaluated after the await, so cancellation surfaces before the factory runs.
            if (ExceptionFactory != null)
            {
                Exception _exception = ExceptionFactory("GeneratePickSheet", localVarResponse);
                if (_exception != null) throw _exception;
            }

            return localVarResponse;
        }

    }
}
