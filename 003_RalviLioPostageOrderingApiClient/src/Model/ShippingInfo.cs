using System.Runtime.Serialization;

namespace RalviLio.PostageOrderingApiClient.Model
{
    /// <summary>
    /// Whether a courier serves an address for a weight.
    /// </summary>
    [DataContract(Name = "ShippingInfo")]
    public class ShippingInfo
    {
        /// <summary>
        /// Whether the courier can take the parcel.
        /// </summary>
        [DataMember(Name = "isAvailable")]
        public bool IsAvailable { get; set; }
    }
}
