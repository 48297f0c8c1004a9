/*
 * The DPD client's result: label HTML, shipment ID, two tracking codes and an error list, as plain
 * settable properties with no behaviour.
 */
using PelneTix.RalviLio.Core.Courier.Exceptions;
using PelneTix.RalviLio.Core.Courier.Interfaces;

namespace PelneTix.RalviLio.Core.Courier.DPD.Models
{
    public class CourierData : ICourierData
    {
        public string LabelHTML { get; set; }
        public string ShipmentId { get; set; }

        public string TrackingCode { get; set; }
        public string SecondaryTrackingCode { get; set; }

        public string[] Errors { get; set; }
    }
}
