using Newtonsoft.Json;
namespace PelneTix.RalviLio.Core.Models
{
	/// <summary>
	/// Error body returned to API clients; a null Code is omitted from the JSON.
	/// </summary>
	public class ErrorResponse
	{
		/// <summary>
		/// HTTP status code for this error
		/// </summary>
		[JsonProperty("status")]
		public int Status { get; set; }

		/// <summary>
		/// For internal use only
		/// </summary>
		[JsonProperty("code", NullValueHandling = NullValueHandling.Ignore)]
		public string Code { get; set; }

		/// <summary>
		/// Client friendly error message
		/// </summary>
		[JsonProperty("message")]
		public string Message { get; set; }
	}
}
