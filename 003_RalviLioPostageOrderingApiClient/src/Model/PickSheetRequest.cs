using System.Runtime.Serialization;

namespace RalviLio.PostageOrderingApiClient.Model
{
    /// <summary>
    /// An order to render the picking sheet of.
    /// </summary>
    [DataContract(Name = "PickSheetRequest")]
    public class PickSheetRequest
    {
        /// <summary>
        /// The order.
        /// </summary>
        [DataMember(Name = "order")]
        public Order Order { get; set; }

        /// <summary>
        /// Whether the couriers' test accounts are used.
        /// </summary>
        [DataMember(Name = "testMode")]
        public bool TestMode { get; set; }
    }
}
