using System;

namespace RalviLio.PostageOrderingApiClient.Client
{
    /// <summary>
    /// A call to the API that failed.
    /// </summary>
    public class ApiException : Exception
    {
        /// <summary>
        /// HTTP status code of the response, 0 when none came.
        /// </summary>
        public int ErrorCode { get; set; }

        /// <summary>
        /// Body of the response, or the transport error.
        /// </summary>
        public object ErrorContent { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ApiException"/> class.
        /// </summary>
        public ApiException(int errorCode, string message, object errorContent = null) : base(message)
        {
            this.ErrorCode = errorCode;
            this.ErrorContent = errorContent;
        }
    }
}
