namespace RalviLio.PostageOrderingApiClient.Client
{
    /// <summary>
    /// Blocking HTTP calls of the API classes.
    /// </summary>
    public interface ISynchronousClient
    {
        /// <summary>
        /// Sends a GET request.
        /// </summary>
        ApiResponse<T> Get<T>(string path, RequestOptions options, IReadableConfiguration configuration = null);

        /// <summary>
        /// Sends a POST request.
        /// </summary>
        ApiResponse<T> Post<T>(string path, RequestOptions options, IReadableConfiguration configuration = null);
    }
}
