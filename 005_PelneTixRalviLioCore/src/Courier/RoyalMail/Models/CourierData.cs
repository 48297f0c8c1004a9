/*
 * Adapts a RoyalMail shipment reply to ICourierData, taking ids from the first package and
 * messages from the errors; Client.GetData fills LabelHTML afterwards.
 */
using PelneTix.RalviLio.Core.Courier.Interfaces;
using System.Linq;

namespace PelneTix.RalviLio.Core.Courier.RoyalMail.Models
{
    internal class CourierData : ICourierData
    {
        public CourierData(ShipmentResponse data)
        {
            // With a null or empty package list, ShipmentId and TrackingCode stay null;
            // SecondaryTrackingCode is not set here.
            if (data.Packages?.Count > 0)
            {
                ShipmentId = data.Packages.First().UniqueId;
                TrackingCode = data.Packages.First().TrackingNumber;
            }

            if (data.Errors != null)
            {
                Errors = data.Errors.Select(e => e.Message).ToArray();
            }

        }
        public string LabelHTML { get; set; }

        public string ShipmentId { get; set; }
        public string TrackingCode { get; set; }
        public string SecondaryTrackingCode { get; set; }

        public string[] Errors { get; set; }
    }
}
