/*
 * Parcel record for an order, with label address, tracking codes, references, error text and
 * carrier; Create fills only OrderId before sending it.
 */
using IApi.Models;
using PelneTix.RalviLio.Core.Enums;

namespace MelroRex.Models
{    
    public class ParcelApi : IParcelApi
    {
        public int Id { get; set; }
        public string LabelUrl { get; set; }
        public string TrackingCode { get; set; }
        public string SecondaryTrackingCode { get; set; }
        public string ErrorMessage { get; set; }
        /// <summary>
        /// Nullable, so a parcel without a chosen carrier or postage type stays null.
        /// </summary>
        public ParcelCarrier? Carrier { get; set; }
        public PostageType? ShippingType { get; set; }
        public string Reference { get; set; }
        public string ParcelReference { get; set; }
        public int OrderId { get; set; }
    }

}
