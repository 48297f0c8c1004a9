using System.Runtime.Serialization;

namespace RalviLio.PostageOrderingApiClient.Model
{
    /// <summary>
    /// A cover sheet to render.
    /// </summary>
    [DataContract(Name = "CoverSheet")]
    public class CoverSheet
    {
        /// <summary>
        /// Title printed large.
        /// </summary>
        [DataMember(Name = "title")]
        public string Title { get; set; }

        /// <summary>
        /// Range printed under the title; may be null.
        /// </summary>
        [DataMember(Name = "range")]
        public string Range { get; set; }
    }
}
