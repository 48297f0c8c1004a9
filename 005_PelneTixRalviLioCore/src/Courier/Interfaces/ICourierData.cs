/*
 * Courier client shipment result: label markup, shipment id, tracking codes and error messages.
 */
namespace PelneTix.RalviLio.Core.Courier.Interfaces
{
    public interface ICourierData
    {
        string LabelHTML { get; set; }
        string ShipmentId { get; set; }
        string TrackingCode { get; set; }
        string SecondaryTrackingCode { get; set; }

        string[] Errors { get; set; }
    }
}
