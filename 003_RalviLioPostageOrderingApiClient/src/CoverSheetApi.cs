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
    public class CoverSheetApi : ICoverSheetApi
    {
        /// <summary>
        /// Null-returning until a constructor sets the default factory, so no response becomes an
        /// exception before then.
        /// </summary>
        private RalviLio.PostageOrderingApiClient.Client.ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// Initializes a new instance of the <see cref="CoverSheetApi"/> class
        /// using Configuration.Default and ApiClient
        /// </summary>
        /// <returns></returns>
        public CoverSheetApi() : this((string) null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CoverSheetApi"/> class
        /// using Configuration.Default and ApiClient
        /// </summary>
        /// <param name="basePath">The target service's base path in URL format.</param>
        /// <returns></returns>
        public CoverSheetApi(string basePath)
        {
            // A null basePath here keeps whatever base path the global configuration holds.
            this.Configuration = RalviLio.PostageOrderingApiClient.Client.Configuration.MergeConfigurations(
                RalviLio.PostageOrderingApiClient.Client.GlobalConfiguration.Instance,
                new RalviLio.PostageOrderingApiClient.Client.Configuration { BasePath = basePath }
            );
            // Clients use the merged base path, so GetBasePath and the request target agree.
            this.Client = new RalviLio.PostageOrderingApiClient.Client.ApiClient(this.Configuration.BasePath);
            // The async client is a distinct instance and can be replaced on its own.
            this.AsynchronousClient = new RalviLio.PostageOrderingApiClient.Client.ApiClient(this.Configuration.BasePath);
            // Replaces the null-returning initial factory so error responses throw.
            this.ExceptionFactory = RalviLio.PostageOrderingApiClient.Client.Configuration.DefaultExceptionFactory;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CoverSheetApi"/> class
        /// using Configuration.Default and ApiClient
        /// </summary>
        /// <param name="configuration">An instance of Configuration.</param>
        /// <returns></returns>
        public CoverSheetApi(RalviLio.PostageOrderingApiClient.Client.Configuration configuration)
        {
            // Checked first, since merging would otherwise hide a missing configuration behind
            // global values.
            if (configuration == null) throw new ArgumentNullException("configuration");

            // Caller values win over global ones; later changes to the passed object are not
            // guaranteed to reach this instance.
            this.Configuration = RalviLio.PostageOrderingApiClient.Client.Configuration.MergeConfigurations(
                RalviLio.PostageOrderingApiClient.Client.GlobalConfiguration.Instance,
                configuration
            );
            this.Client = new RalviLio.PostageOrderingApiClient.Client.ApiClient(this.Configuration.BasePath);
            this.AsynchronousClient = new RalviLio.PostageOrderingApiClient.Client.ApiClient(this.Configuration.BasePath);
            ExceptionFactory = RalviLio.PostageOrderingApiClient.Client.Configuration.DefaultExceptionFactory;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CoverSheetApi"/> class
        /// using a Configuration object and client instance.
        /// </summary>
        /// <param name="client">The client interface for synchronous API access.</param>
        /// <param name="asyncClient">The client interface for asynchronous API access.</param>
        /// <param name="configuration">The configuration object.</param>
        public CoverSheetApi(RalviLio.PostageOrderingApiClient.Client.ISynchronousClient client, RalviLio.PostageOrderingApiClient.Client.IAsynchronousClient asyncClient, RalviLio.PostageOrderingApiClient.Client.IReadableConfiguration configuration)
        {
            if (client == null) throw new ArgumentNullException("client");
            if (asyncClient == null) throw new ArgumentNullException("asyncClient");
            if (configuration == null) throw new ArgumentNullException("configuration");

            // Stored directly, without merging the global configuration, so the caller controls
            // every setting.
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
                // Only a single-target factory is accepted, because one response can produce only
                // one exception.
                if (_exceptionFactory != null && _exceptionFactory.GetInvocationList().Length > 1)
                {
                    // The check runs on each read, so a combined delegate set earlier fails at the
                    // next call.
                    throw new InvalidOperationException("Multicast delegate for ExceptionFactory is unsupported.");
                }
                return _exceptionFactory;
            }
            // Setting null disables exception creation, and every response is then returned to the
            // caller.
            set { _exceptionFactory = value; }
        }

        /// <summary>
        /// Generate Cover Sheet Generates a printed number&#x2F;address cover sheet as a PDF.
        /// </summary>
        /// <exception cref="RalviLio.PostageOrderingApiClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="coverSheet"> (optional)</param>
        /// <returns>FileResponse</returns>
        public FileResponse GenerateCoverSheet(CoverSheet coverSheet = default(CoverSheet))
        {
             ApiResponse<FileResponse> localVarResponse = GenerateCoverSheetWithHttpInfo(coverSheet);
             // Only the body is returned, so status and headers are lost; use the WithHttpInfo
             // form to read them.
             return localVarResponse.Data;
        }

        /// <summary>
        /// Generate Cover Sheet Generates a printed number&#x2F;address cover sheet as a PDF.
        /// </summary>
        /// <exception cref="RalviLio.PostageOrderingApiClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="coverSheet"> (optional)</param>
        /// <returns>ApiResponse of FileResponse</returns>
        public RalviLio.PostageOrderingApiClient.Client.ApiResponse< FileResponse > GenerateCoverSheetWithHttpInfo(CoverSheet coverSheet = default(CoverSheet))
        {
            RalviLio.PostageOrderingApiClient.Client.RequestOptions localVarRequestOptions = new RalviLio.PostageOrderingApiClient.Client.RequestOptions();

            // Preference order for the request body type; if none is selected, no Content-Type
            // header is sent.
            String[] _contentTypes = new String[] {
                "application/json", 
                "application/_*+json"
            };
            String localVarHttpContentType = RalviLio.PostageOrderingApiClient.Client.ClientUtils.SelectHeaderContentType(_contentTypes);
            if (localVarHttpContentType != null) localVarRequestOptions.HeaderParameters.Add("Content-Type", localVarHttpContentType);

            // JSON is what is declared accepted even though the result is a PDF, so the client
            // must map the body into a FileResponse.
            String[] _accepts = new String[] {
                "application/json"
            };
            String localVarHttpHeaderAccept = RalviLio.PostageOrderingApiClient.Client.ClientUtils.SelectHeaderAccept(_accepts);
            if (localVarHttpHeaderAccept != null)
                localVarRequestOptions.HeaderParameters.Add("Accept", localVarHttpHeaderAccept);

            // The cover sheet is sent as the body even when null.
            localVarRequestOptions.Data = coverSheet;

            // The key header is added only for a non-empty prefixed key.
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("X-WUPO-Api-Key")))
            {
                localVarRequestOptions.HeaderParameters.Add("X-WUPO-Api-Key", this.Configuration.GetApiKeyWithPrefix("X-WUPO-Api-Key"));
            }

            // make the HTTP request
            var localVarResponse = this.Client.Post<FileResponse>("/api/cover-sheet/generate", localVarRequestOptions, this.Configuration);

            // Null is allowed here, and reading the property can throw for a multicast factory.
            if (ExceptionFactory != null)
            {
                // The operation name lets the factory tell which call failed.
                Exception _exception = ExceptionFactory("GenerateCoverSheet", localVarResponse);
                if (_exception != null) throw _exception;
            }

            // Reached only when no exception was produced for this response.
            return localVarResponse;
        }

        /// <summary>
        /// Generate Cover Sheet Generates a printed number&#x2F;address cover sheet as a PDF.
        /// </summary>
        /// <exception cref="RalviLio.PostageOrderingApiClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="coverSheet"> (optional)</param>
        /// <param name="cancellationToken">Token that enables callers to cancel the request.</param>
        /// <returns>Task of FileResponse</returns>
        public async System.Threading.Tasks.Task<FileResponse> GenerateCoverSheetAsync(CoverSheet coverSheet = default(CoverSheet), System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            ApiResponse<FileResponse> localVarResponse = await GenerateCoverSheetWithHttpInfoAsync(coverSheet, cancellationToken).ConfigureAwait(false);
            // Returns the body only; the status is not available from this form.
            return localVarResponse.Data;

        }

        /// <summary>
        /// Generate Cover Sheet Generates a printed number&#x2F;address cover sheet as a PDF.
        /// </summary>
        /// <exception cref="RalviLio.PostageOrderingApiClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="coverSheet"> (optional)</param>
        /// <param name="cancellationToken">Token that enables callers to cancel the request.</param>
        /// <returns>Task of ApiResponse (FileResponse)</returns>
        public async System.Threading.Tasks.Task<RalviLio.PostageOrderingApiClient.Client.ApiResponse<FileResponse>> GenerateCoverSheetWithHttpInfoAsync(CoverSheet coverSheet = default(CoverSheet), System.Threading.CancellationToken cancellationToken = default(CancellationToken))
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

            // Same body as the blocking form; keep both forms in step.
            localVarRequestOptions.Data = coverSheet;

            // With no key configured, the call goes out without the key header.
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("X-WUPO-Api-Key")))
            {
                localVarRequestOptions.HeaderParameters.Add("X-WUPO-Api-Key", this.Configuration.GetApiKeyWithPrefix("X-WUPO-Api-Key"));
            }


            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.PostAsync<FileResponse>("/api/cover-sheet/generate", localVarRequestOptions, this.Configuration, cancellationToken).ConfigureAwait(false);;

            // Checked after the await, so a cancellation error surfaces before the factory runs.
            if (ExceptionFactory != null)
            {
                Exception _exception = ExceptionFactory("GenerateCoverSheet", localVarResponse);
                if (_exception != null) throw _exception;
            }

            return localVarResponse;
        }

    }
}
