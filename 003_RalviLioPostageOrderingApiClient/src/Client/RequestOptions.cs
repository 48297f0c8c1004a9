using System.Collections.Generic;

namespace RalviLio.PostageOrderingApiClient.Client
{
    /// <summary>
    /// The parts of one request.
    /// </summary>
    public class RequestOptions
    {
        /// <summary>
        /// Query string parameters.
        /// </summary>
        public Dictionary<string, string> QueryParameters { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// Header parameters.
        /// </summary>
        public Dictionary<string, string> HeaderParameters { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// Body, sent as JSON; none when null.
        /// </summary>
        public object Data { get; set; }
    }
}
