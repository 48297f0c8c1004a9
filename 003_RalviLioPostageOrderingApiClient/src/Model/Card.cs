using System.Runtime.Serialization;

namespace RalviLio.PostageOrderingApiClient.Model
{
    /// <summary>
    /// A card of an order.
    /// </summary>
    [DataContract(Name = "Card")]
    public class Card
    {
        /// <summary>
        /// Name of the card.
        /// </summary>
        [DataMember(Name = "cardName")]
        public string CardName { get; set; }

        /// <summary>
        /// Child's name written in the card.
        /// </summary>
        [DataMember(Name = "childName")]
        public string ChildName { get; set; }

        /// <summary>
        /// Message written in the card.
        /// </summary>
        [DataMember(Name = "message")]
        public string Message { get; set; }
    }
}
