/*
 * Deserialised reply to the printLabel call; Client reads only LabelImage, and whatever string it
 * holds becomes the img src attribute as it is.
 */
namespace PelneTix.RalviLio.Core.Courier.RoyalMail.Models
{
    public class LabelResponse
    {
        public string ShipmentId { get; set; }
        public string LabelImage { get; set; }
        public string LabelImageFormat { get; set; }
        public string TrackingNumber { get; set; }
        public string UniqueId { get; set; }
        public string TrackingUrl { get; set; }
        public string CarrierCode { get; set; }
        public int HttpStatusCode { get; set; }
        public string HttpStatusDescription { get; set; }
        public string Message { get; set; }
    }
}
