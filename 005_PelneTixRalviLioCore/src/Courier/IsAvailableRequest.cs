/*
 * Holds the city, postcode and weight for a courier availability query.
 */
namespace PelneTix.RalviLio.Core.Courier
{
    public class IsAvailableRequest
    {
        public string city { get; set; }
        public string postcode { get; set; }
        public decimal weight { get; set; }
    }
}
