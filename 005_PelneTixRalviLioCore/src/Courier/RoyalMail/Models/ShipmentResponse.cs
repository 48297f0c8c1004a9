/*
 * Deserialised reply to the shipments POST. CourierData reads only the first package's UniqueId
 * and TrackingNumber and each error's Message, and that UniqueId then forms the printLabel path.
 */
using System.Collections.Generic;

namespace PelneTix.RalviLio.Core.Courier.RoyalMail.Models
{
    public class ShipmentResponseError
    {
        public string Message { get; set; }
        public string Cause { get; set; }
        public string ErrorCode { get; set; }
    }
    public class ShipmentResponsePackage
    {
        public string UniqueId { get; set; }
        public string TrackingNumber { get; set; }
    }
    public class ShipmentResponse
    {
        public int HttpStatusCode { get; set; }
        public string HttpStatusDescription { get; set; }
        public string Message { get; set; }
        public List<ShipmentResponseError> Errors { get; set; }
        public List<ShipmentResponsePackage> Packages { get; set; }
        public string LabelImageFormat { get; set; }
        public string LabelImages { get; set; }
    }
}
