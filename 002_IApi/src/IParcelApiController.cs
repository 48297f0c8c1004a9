/*
 * Contract for parcel operations keyed by order id: create a parcel, set its carrier and optional
 * postage type, then record tracking and label details or an error text.
 */
using IApi.Exceptions;
using IApi.Models;
using PelneTix.RalviLio.Core.Enums;

namespace IApi
{
    public interface IParcelApiController
    {
        IParcelApi Create(int orderId);
        void UpdateCarrier(int orderId, ParcelCarrier carrier, PostageType? shippingType = null);
        void UpdateCarrierInfo(int OrderId, string TrackingCode, string Ref, string ParcelRef, string LabelUrl);
        void UpdateError(int OrderId, string error);
    }
}
