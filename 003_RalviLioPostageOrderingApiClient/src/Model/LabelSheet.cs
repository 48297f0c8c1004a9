using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RalviLio.PostageOrderingApiClient.Model
{
    /// <summary>
    /// A sheet of item labels to render.
    /// </summary>
    [DataContract(Name = "LabelSheet")]
    public class LabelSheet
    {
        /// <summary>
        /// Order the labels belong to.
        /// </summary>
        [DataMember(Name = "orderId")]
        public int OrderId { get; set; }

        /// <summary>
        /// Labels in sheet order, each a pair of texts (sent as Item1 and Item2).
        /// </summary>
        [DataMember(Name = "labels")]
        public List<(string, string)> Labels { get; set; }
    }
}
