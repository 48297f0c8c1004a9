using System.Net;

namespace RalviLio.PostageOrderingApiClient.Client
{
    /// <summary>
    /// A response as the exception factory reads it.
    /// </summary>
    public interface IApiResponse
    {
        /// <summary>
        /// HTTP status code.
        /// </summary>
        HttpStatusCode StatusCode { get; }

        /// <summary>
        /// Body as text.
        /// </summary>
        string RawContent { get; }

        /// <summary>
        /// Transport error, when the call did not complete.
        /// </summary>
        string ErrorText { get; }
    }

    /// <summary>
    /// A response with its data.
    /// </summary>
    public class ApiResponse<T> : IApiResponse
    {
        /// <summary>
        /// HTTP status code.
        /// </summary>
        public HttpStatusCode StatusCode { get; }

        /// <summary>
        /// Body read as T.
        /// </summary>
        public T Data { get; }

        /// <summary>
        /// Body as text.
        /// </summary>
        public string RawContent { get; }

        /// <summary>
        /// Transport error, when the call did not complete.
        /// </summary>
        public string ErrorText { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ApiResponse{T}"/> class.
        /// </summary>
        public ApiResponse(HttpStatusCode statusCode, T data, string rawContent)
        {
            StatusCode = statusCode;
            Data = data;
            RawContent = rawContent;
        }
    }
}
