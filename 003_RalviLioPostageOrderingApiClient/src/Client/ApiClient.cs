using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using RestSharp;

namespace RalviLio.PostageOrderingApiClient.Client
{
    /// <summary>
    /// Sends the API classes' requests with RestSharp and reads the JSON answers.
    /// </summary>
    public class ApiClient : ISynchronousClient, IAsynchronousClient
    {
        private readonly string _baseUrl;

        /// <summary>
        /// Initializes a new instance of the <see cref="ApiClient"/> class for the service at basePath.
        /// </summary>
        public ApiClient(string basePath)
        {
            // RestSharp resolves the path against the base URL, which keeps its last segment only
            // when it ends with a slash.
            _baseUrl = basePath == null ? null : basePath.TrimEnd('/') + "/";
        }

        /// <summary>
        /// Sends a GET request.
        /// </summary>
        public ApiResponse<T> Get<T>(string path, RequestOptions options, IReadableConfiguration configuration = null)
        {
            return ToApiResponse<T>(new RestClient(_baseUrl).Execute(NewRequest(Method.GET, path, options)));
        }

        /// <summary>
        /// Sends a POST request.
        /// </summary>
        public ApiResponse<T> Post<T>(string path, RequestOptions options, IReadableConfiguration configuration = null)
        {
            return ToApiResponse<T>(new RestClient(_baseUrl).Execute(NewRequest(Method.POST, path, options)));
        }

        /// <summary>
        /// Sends a POST request.
        /// </summary>
        public async Task<ApiResponse<T>> PostAsync<T>(string path, RequestOptions options, IReadableConfiguration configuration = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            var request = NewRequest(Method.POST, path, options);
            return ToApiResponse<T>(await new RestClient(_baseUrl).ExecuteAsync(request, cancellationToken).ConfigureAwait(false));
        }

        private static RestRequest NewRequest(Method method, string path, RequestOptions options)
        {
            var request = new RestRequest(path.TrimStart('/'), method);
            foreach (var parameter in options.QueryParameters)
            {
                request.AddQueryParameter(parameter.Key, parameter.Value);
            }
            foreach (var header in options.HeaderParameters)
            {
                request.AddHeader(header.Key, header.Value);
            }
            if (options.Data != null)
            {
                request.AddParameter("application/json", JsonConvert.SerializeObject(options.Data), ParameterType.RequestBody);
            }
            return request;
        }

        private static ApiResponse<T> ToApiResponse<T>(IRestResponse response)
        {
            // Only a successful body is read as T; a failed one stays in RawContent for the
            // exception factory.
            T data = response.IsSuccessful && !string.IsNullOrEmpty(response.Content) ? JsonConvert.DeserializeObject<T>(response.Content) : default(T);
            return new ApiResponse<T>(response.StatusCode, data, response.Content) { ErrorText = response.ErrorMessage };
        }
    }
}
