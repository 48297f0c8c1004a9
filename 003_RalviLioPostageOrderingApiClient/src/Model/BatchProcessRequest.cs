using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RalviLio.PostageOrderingApiClient.Model
{
    /// <summary>
    /// Orders to order postage for.
    /// </summary>
    [DataContract(Name = "BatchProcessRequest")]
    public class BatchProcessRequest
    {
        /// <summary>
        /// Orders of the batch.
        /// </summary>
        [DataMember(Name = "orders")]
        public List<Order> Orders { get; set; }

        /// <summary>
        /// Whether the couriers' test accounts are used.
        /// </summary>
        [DataMember(Name = "testMode")]
        public bool TestMode { get; set; }
    }
}
