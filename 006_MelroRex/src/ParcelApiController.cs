/*
 * Sends parcel data to the server for one order: it creates the parcel record, then sets carrier,
 * tracking and label details or an error text. Every method posts JSON through a new client from
 * the base controller, and none reads the server's reply body.
 */
using IApi;
using IApi.Models;
using Newtonsoft.Json;
using PelneTix.RalviLio.Core.Enums;
using System.Collections.Specialized;
using System.Net;
using MelroRex.Models;

namespace MelroRex
{
    public class ParcelApiController : BaseApiController, IParcelApiController
    {
        public ParcelApiController(string token) : base(token)
        {

        }

        public IParcelApi Create(int orderId)
        {
            // The returned parcel is this local object, so apart from OrderId its fields keep
            // their defaults, including Id 0.
            IParcelApi parcel = new ParcelApi();
            parcel.OrderId = orderId;

            using (var client = GetWebClient())
            {
                client.QueryString = new NameValueCollection();
                client.Headers[HttpRequestHeader.ContentType] = "application/json";

                var response = client.UploadString($"{ApiBaseUrl}parcel", JsonConvert.SerializeObject(parcel));
            }

            return parcel;
        }

        public void UpdateCarrierInfo(int OrderId, string TrackingCode, string Ref, string ParcelRef, string LabelUrl)
        {
            using (var client = GetWebClient())
            {
                client.QueryString = new NameValueCollection();
                client.Headers[HttpRequestHeader.ContentType] = "application/json";

                // The anonymous object serialises with the property names TrackingCode, Ref,
                // ParcelRef and LabelUrl, which are the names the server receives.
                var response = client.UploadString($"{ApiBaseUrl}parcel/carrierinfo/{OrderId}", JsonConvert.SerializeObject(new { TrackingCode, Ref, ParcelRef, LabelUrl }));
            }
        }

        public void UpdateCarrier(int orderId, ParcelCarrier carrier, PostageType? shippingType = null)
        {
            using (var client = GetWebClient())
            {
                client.QueryString = new NameValueCollection();
                client.Headers[HttpRequestHeader.ContentType] = "application/json";

                // Property names come out lowercase here, carrier and shippingType, and
                // shippingType is sent as null when not given.
                var response = client.UploadString($"{ApiBaseUrl}parcel/carrier/{orderId}", JsonConvert.SerializeObject(new { carrier, shippingType }));
            }
        }

        public void UpdateError(int OrderId, string error)
        {
            using (var client = GetWebClient())
            {
                client.QueryString = new NameValueCollection();
                client.Headers[HttpRequestHeader.ContentType] = "application/json";

                // Sent as a single lowercase error field.
                var response = client.UploadString($"{ApiBaseUrl}parcel/error/{OrderId}", JsonConvert.SerializeObject(new { error }));
            }
        }
    }
}
