using PelneTix.RalviLio.Core.Courier;
using RalviLio.PostageOrderingApiClient.Model;

namespace RalviLio.PostageOrderingApiClient.Api
{
    /// <summary>
    /// Operations of ShippingApi.
    /// </summary>
    public interface IShippingApi
    {
        /// <summary>
        /// Whether the courier serves the town and postcode for the weight.
        /// </summary>
        ShippingInfo GetShippingInfo(bool testMode, string town, string postcode, double weight, CourierType courier);
    }
}
