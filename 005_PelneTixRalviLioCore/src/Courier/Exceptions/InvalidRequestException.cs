namespace PelneTix.RalviLio.Core.Courier.Exceptions
{
    /// <summary>
    /// Thrown when the carrier answers 400 to the request data.
    /// </summary>
    public class InvalidRequestException : BaseCourierException
    {
        public InvalidRequestException(string message) : base(message) { }
    }
}
