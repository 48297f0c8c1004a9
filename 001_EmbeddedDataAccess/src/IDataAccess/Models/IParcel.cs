using PelneTix.RalviLio.Core.Enums;

namespace IDataAccess.Models
{
    /// <summary>
    /// The parcel of an order: carrier, postage type, tracking and the last error.
    /// </summary>
    public interface IParcel
    {
        /// <summary>
        /// 0 until the website has given the parcel an id.
        /// </summary>
        int Id { get; }
        string TrackingCode { get; }
        string Reference { get; }
        string ErrorMessage { get; }
        ParcelCarrier? Carrier { get; }
        PostageType? ShippingType { get; }
    }
}
