using System.Runtime.Serialization;
using PelneTix.Facebook.ConversionsAPI.Model;

namespace PelneTix.RalviLio.Core.Models
{
	[DataContract]
	public class FacebookContent
	{
		/// <summary>
		/// Product ID for one product, and product group ID for more than one product.
		/// </summary>
		[DataMember(Name = "id", EmitDefaultValue = false)]
		public string id { get; set; }
		/// <summary>
		/// The number of items when checkout is intitiated.
		/// </summary>
		[DataMember(Name = "quantity", EmitDefaultValue = false)]
		public int quantity { get; set; }
		/// <summary>
		/// The price per product item in the order. For a purcahse with multiple items (such as multiple tickets) the total order value can be specified in custom_data.value
		/// </summary>
		[DataMember(Name = "item_price", EmitDefaultValue = false)]
		public float item_price { get; set; }

		/// <summary>
		/// Maps onto the Conversions API content model one to one.
		/// </summary>
		public Content ToApiObject() => new Content(id, quantity, item_price);
	}
}
