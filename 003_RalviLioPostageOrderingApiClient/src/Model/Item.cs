using System.Runtime.Serialization;

namespace RalviLio.PostageOrderingApiClient.Model
{
    /// <summary>
    /// An item of an order.
    /// </summary>
    [DataContract(Name = "Item")]
    public class Item
    {
        /// <summary>
        /// Product name.
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Warehouse sector and number the item is picked from.
        /// </summary>
        [DataMember(Name = "sector")]
        public string Sector { get; set; }

        /// <summary>
        /// Gift wrap; any non-empty value wraps the item.
        /// </summary>
        [DataMember(Name = "giftWrap")]
        public string GiftWrap { get; set; }

        /// <summary>
        /// Child's name printed for the item.
        /// </summary>
        [DataMember(Name = "childName")]
        public string ChildName { get; set; }

        /// <summary>
        /// Message printed for the item.
        /// </summary>
        [DataMember(Name = "message")]
        public string Message { get; set; }

        /// <summary>
        /// Weight in grams.
        /// </summary>
        [DataMember(Name = "weight")]
        public decimal Weight { get; set; }

        /// <summary>
        /// Country of origin, for customs.
        /// </summary>
        [DataMember(Name = "countryOfOrigin")]
        public string CountryOfOrigin { get; set; }

        /// <summary>
        /// Description of goods, for customs.
        /// </summary>
        [DataMember(Name = "descriptionOfGoods")]
        public string DescriptionOfGoods { get; set; }

        /// <summary>
        /// Price paid.
        /// </summary>
        [DataMember(Name = "value")]
        public double Value { get; set; }
    }
}
