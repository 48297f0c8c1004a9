/*
 * A courier client for orders that are collected, not shipped. It makes no network call or
 * booking: every request is reported as available, and the label is a fixed HTML marker.
 */
using PelneTix.RalviLio.Core.Courier.Interfaces;

namespace PelneTix.RalviLio.Core.Courier.Collection
{
    public class Client : ICourierClient
    {
        public Client()
        {

        }


        public Interfaces.ICourierData GetData(GlobalShipmentRequest request)
        {
            var data = new Models.CourierData();
            // ShipmentId, TrackingCode and Errors stay null. Only the label carries the
            // "COLLECTION" type span.
            data.LabelHTML = "<div id=\"rm-label\"><span id=\"courier-type\">COLLECTION</span></div>";

            return data;
        }

        public bool IsAvailable(IsAvailableRequest request)
        {
            // The request is ignored, so collection is offered for any address and any weight.
            return true;
        }
    }
}
