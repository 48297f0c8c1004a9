/*
 * Response body whose Status is the text success or error, taken from the constructor's flag;
 * message and errors default to null.
 */
namespace PelneTix.RalviLio.Core.Models
{
	public class StatusResponse
    {
		public StatusResponse(bool success, string message = null, string[] errors = null)
		{
			this.Status = success ? "success" : "error";
			this.Message = message;
			this.Errors = errors;
		}

		public string Status { get; set; }
		public string Message { get; set; }
		public string[] Errors { get; set; }
	}
}
