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
    public class BatchApi : IBatchApi
    {
        /// <summary>
        /// Starts as a factory that always yields null, so no response is turned into an exception
        /// until a constructor replaces it.
        /// </summary>
        private RalviLio.PostageOrderingApiClient.Client.ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// Initializes a new instance of the <see cref="BatchApi"/> class
        /// using Configuration.Default and ApiClient
        /// </summary>
        /// <returns></returns>
        public BatchApi() : this((string) null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BatchApi"/> class
        /// using Configuration.Default and ApiClient
        /// </summary>
        /// <param name="basePath">The target service's base path in URL format.</param>
        /// <returns></returns>
        public BatchApi(string basePath)
        {
            // Values set on the new configuration are merged over the global instance, so a null
            // basePath leaves the global base path in effect.
            this.Configuration = RalviLio.PostageOrderingApiClient.Client.Configuration.MergeConfigurations(
                RalviLio.PostageOrderingApiClient.Client.GlobalConfiguration.Instance,
                new RalviLio.PostageOrderingApiClient.Client.Configuration { BasePath = basePath }
            );
            // Both clients are built from the merged base path, not the argument, so they point
            // where GetBasePath reports.
            this.Client = new RalviLio.PostageOrderingApiClient.Client.ApiClient(this.Configuration.BasePath);
            // A second, separate client instance serves the async calls; replacing one property
            // does not affect the other.
            this.AsynchronousClient = new RalviLio.PostageOrderingApiClient.Client.ApiClient(this.Configuration.BasePath);
            // Replaces the null-returning field default, so failed responses raise exceptions from
            // here on.
            this.ExceptionFactory = RalviLio.PostageOrderingApiClient.Client.Configuration.DefaultExceptionFactory;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BatchApi"/> class
        /// using Configuration.Default and ApiClient
        /// </summary>
        /// <param name="configuration">An instance of Configuration.</param>
        /// <returns></returns>
        public BatchApi(RalviLio.PostageOrderingApiClient.Client.Configuration configuration)
        {
            // Rejected before merging, since a null here would otherwise be silently replaced by
            // global settings.
            if (configuration == null) throw new ArgumentNullException("configuration");

            // The caller's settings take precedence over the global instance; the passed object
            // itself is not stored.
            this.Configuration = RalviLio.PostageOrderingApiClient.Client.Configuration.MergeConfigurations(
                RalviLio.PostageOrderingApiClient.Client.GlobalConfiguration.Instance,
                configuration
            );
            this.Client = new RalviLio.PostageOrderingApiClient.Client.ApiClient(this.Configuration.BasePath);
            this.AsynchronousClient = new RalviLio.PostageOrderingApiClient.Client.ApiClient(this.Configuration.BasePath);
            ExceptionFactory = RalviLio.PostageOrderingApiClient.Client.Configuration.DefaultExceptionFactory;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BatchApi"/> class
        /// using a Configuration object and client instance.
        /// </summary>
        /// <param name="client">The client interface for synchronous API access.</param>
        /// <param name="asyncClient">The client interface for asynchronous API access.</param>
        /// <param name="configuration">The configuration object.</param>
        public BatchApi(RalviLio.PostageOrderingApiClient.Client.ISynchronousClient client, RalviLio.PostageOrderingApiClient.Client.IAsynchronousClient asyncClient, RalviLio.PostageOrderingApiClient.Client.IReadableConfiguration configuration)
        {
            if (client == null) throw new ArgumentNullException("client");
            if (asyncClient == null) throw new ArgumentNullException("asyncClient");
            if (configuration == null) throw new ArgumentNullException("configuration");

            // Injected clients and configuration are stored as given, with no merge against the
            // global configuration.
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
                // Only one factory may be attached, because only one exception could be thrown per
                // response; combining delegates with += fails on the next read.
                if (_exceptionFactory != null && _exceptionFactory.GetInvocationList().Length > 1)
                {
                    // Thrown on read rather than on assignment, so the failure shows up at the
                    // first API call after the bad set.
                    throw new InvalidOperationException("Multicast delegate for ExceptionFactory is unsupported.");
                }
                return _exceptionFactory;
            }
            // Null is allowed and turns off exception creation; responses are then returned
            // whatever their status.
            set { _exceptionFactory = value; }
        }

        /// <summary>
        /// Process Batch Processes a batch of cards and/or pick sheets by composing and sending the remote batch API request. Returns the result of the remote execution.
        /// </summary>
        /// <exception cref="RalviLio.PostageOrderingApiClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="batchProcessRequest"> (optional)</param>
        /// <returns></returns>
        public void ProcessBatch(BatchProcessRequest batchProcessRequest = default(BatchProcessRequest))
        {
             // The response is discarded, so any failure reaches the caller only as an exception
             // from the factory.
             ProcessBatchWithHttpInfo(batchProcessRequest);
        }

        /// <summary>
        /// Process Batch Processes a batch of cards and/or pick sheets by composing and sending the remote batch API request. Returns the result of the remote execution.
        /// </summary>
        /// <exception cref="RalviLio.PostageOrderingApiClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="batchProcessRequest"> (optional)</param>
        /// <returns>ApiResponse of Object(void)</returns>
        public RalviLio.PostageOrderingApiClient.Client.ApiResponse<Object> ProcessBatchWithHttpInfo(BatchProcessRequest batchProcessRequest = default(BatchProcessRequest))
        {
            RalviLio.PostageOrderingApiClient.Client.RequestOptions localVarRequestOptions = new RalviLio.PostageOrderingApiClient.Client.RequestOptions();

            // Listed in order of preference; the selector may choose one or return null, in which
            // case no Content-Type header is added.
            String[] _contentTypes = new String[] {
                "application/json", 
                "application/_*+json"
            };
            String localVarHttpContentType = RalviLio.PostageOrderingApiClient.Client.ClientUtils.SelectHeaderContentType(_contentTypes);
            // Added only when a type was chosen, so a null never reaches the header list.
            if (localVarHttpContentType != null) localVarRequestOptions.HeaderParameters.Add("Content-Type", localVarHttpContentType);

            String[] _accepts = new String[] {
                "application/json"
            };
            String localVarHttpHeaderAccept = RalviLio.PostageOrderingApiClient.Client.ClientUtils.SelectHeaderAccept(_accepts);
            if (localVarHttpHeaderAccept != null)
                localVarRequestOptions.HeaderParameters.Add("Accept", localVarHttpHeaderAccept);

            // A null request is left as null data and sent as given; no check is made here.
            localVarRequestOptions.Data = batchProcessRequest;

            // The key header is sent only when a non-empty prefixed key is configured; otherwise
            // the call goes out without it.
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("X-WUPO-Api-Key")))
            {
                // The prefixed key is looked up a second time here, so both calls must return the
                // same value.
                localVarRequestOptions.HeaderParameters.Add("X-WUPO-Api-Key", this.Configuration.GetApiKeyWithPrefix("X-WUPO-Api-Key"));
            }

            // make the HTTP request
            var localVarResponse = this.Client.Post<Object>("/api/batch/process", localVarRequestOptions, this.Configuration);

            // Null-checked because the property can be set to null; reading it also runs the
            // multicast check.
            if (ExceptionFactory != null)
            {
                // The name passed must match this operation so the factory can report which call
                // failed.
                Exception _exception = ExceptionFactory("ProcessBatch", localVarResponse);
                if (_exception != null) throw _exception;
            }

            // Reached only when the factory returned null, so callers get status and headers along
            // with the data.
            return localVarResponse;
        }

        /// <summary>
        /// Process Batch Processes a batch of cards and/or pick sheets by composing and sending the remote batch API request. Returns the result of the remote execution.
        /// </summary>
        /// <exception cref="RalviLio.PostageOrderingApiClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="batchProcessRequest"> (optional)</param>
        /// <param name="cancellationToken">Token that enables callers to cancel the request.</param>
        /// <returns>Task of void</returns>
        public async System.Threading.Tasks.Task ProcessBatchAsync(BatchProcessRequest batchProcessRequest = default(BatchProcessRequest), System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            // ConfigureAwait(false) avoids resuming on the caller's context, so blocking on this
            // task from a UI thread does not deadlock.
            await ProcessBatchWithHttpInfoAsync(batchProcessRequest, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Process Batch Processes a batch of cards and/or pick sheets by composing and sending the remote batch API request. Returns the result of the remote execution.
        /// </summary>
        /// <exception cref="RalviLio.PostageOrderingApiClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="batchProcessRequest"> (optional)</param>
        /// <param name="cancellationToken">Token that enables callers to cancel the request.</param>
        /// <returns>Task of ApiResponse</returns>
        public async System.Threading.Tasks.Task<RalviLio.PostageOrderingApiClient.Client.ApiResponse<Object>> ProcessBatchWithHttpInfoAsync(BatchProcessRequest batchProcessRequest = default(BatchProcessRequest), System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            // Same request building as the blocking form; the two must be kept in step when either
            // changes.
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

            localVarRequestOptions.Data = batchProcessRequest;

            // Without a configured key the request is sent unauthenticated and the service decides
            // the outcome.
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("X-WUPO-Api-Key")))
            {
                localVarRequestOptions.HeaderParameters.Add("X-WUPO-Api-Key", this.Configuration.GetApiKeyWithPrefix("X-WUPO-Api-Key"));
            }


            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.PostAsync<Object>("/api/batch/process", localVarRequestOptions, this.Configuration, cancellationToken).ConfigureAwait(false);;

            // Exceptions are created after the await, so a cancelled call surfaces as the client's
            // cancellation error, not through the factory.
            if (ExceptionFactory != null)
            {
                Exception _exception = ExceptionFactory("ProcessBatch", localVarResponse);
                if (_exception != null) throw _exception;
            }

            // The body is typed as Object because this endpoint returns no data the client uses.
            return localVarResponse;
        }

    }
}
