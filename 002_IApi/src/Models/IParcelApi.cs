/*
 * Parcel record linked to its order by OrderId; Carrier and ShippingType are nullable, which
 * matches the optional postage type that UpdateCarrier accepts.
 */
using PelneTix.RalviLio.Core.Enums;

namespace IApi.Models
{
    public interface IParcelApi
    {
        int Id { get; set; }
        string LabelUrl { get; set; }
        string SecondaryTrackingCode { get; set; }
        string TrackingCode { get; set; }
        string ErrorMessage { get; set; }
        ParcelCarrier? Carrier { get; set; }
        string Reference { get; set; }
        string ParcelReference { get; set; }
        PostageType? ShippingType { get; set; }
        int OrderId { get; set; }
    }
}
