using System.Threading;
using System.Threading.Tasks;

namespace RalviLio.PostageOrderingApiClient.Client
{
    /// <summary>
    /// Asynchronous HTTP calls of the API classes.
    /// </summary>
    public interface IAsynchronousClient
    {
        /// <summary>
        /// Sends a POST request.
        /// </summary>
        Task<ApiResponse<T>> PostAsync<T>(string path, RequestOptions options, IReadableConfiguration configuration = null, CancellationToken cancellationToken = default(CancellationToken));
    }
}
