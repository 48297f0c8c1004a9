/*
 * Courier contract: build shipment data from a request, or report availability.
 */
namespace PelneTix.RalviLio.Core.Courier.Interfaces
{
    public interface ICourierClient
    {
        ICourierData GetData(GlobalShipmentRequest request);
        bool IsAvailable(IsAvailableRequest request);
    }
}
