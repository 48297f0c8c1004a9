namespace PelneTix.RalviLio.Core.Courier.Exceptions
{
    /// <summary>
    /// Thrown when the carrier answers 404 for the shipment asked for.
    /// </summary>
    public class NotFoundException : BaseCourierException
    {
        public NotFoundException(string message) : base(message) { }
    }
}
