/*
 * Simple carrier of a message, a success flag and error texts.
 */
namespace PelneTix.RalviLio.Core.Models
{
    public class FlashMessage
    {
        public string Message { get; set; }
        public bool IsSuccess { get; set; }
        public string[] Errors { get; set; }
    }
}
