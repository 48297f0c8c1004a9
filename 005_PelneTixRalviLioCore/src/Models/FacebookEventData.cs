/*
 * Carries event details for the Facebook Conversions API and converts them to the library's
 * CustomData type. Every member is marked EmitDefaultValue false, so on data-contract
 * serialization null strings and lists and zero numbers are left out.
 */
using PelneTix.Facebook.ConversionsAPI.Model;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace PelneTix.RalviLio.Core.Models;

[DataContract]
public class FacebookEventData
{
	/// <summary>
	/// A value of 0 is the default, so it is omitted when serialized.
	/// </summary>
	[DataMember(Name = "value", EmitDefaultValue =  false)]
	public decimal value { get; set; }

	[DataMember(Name = "currency", EmitDefaultValue = false)]
	public string currency { get; set; }

	[DataMember(Name = "content_name", EmitDefaultValue = false)]
	public string content_name { get; set; }

	[DataMember(Name = "content_category", EmitDefaultValue = false)]
	public string content_category { get; set; }

	[DataMember(Name = "content_ids", EmitDefaultValue = false)]
	public List<string> content_ids { get; set; }

	[DataMember(Name = "contents", EmitDefaultValue = false)]
	public List<FacebookContent> contents { get; set; }

	[DataMember(Name = "content_type", EmitDefaultValue = false)]
	public string content_type { get; set; }

	[DataMember(Name = "order_id", EmitDefaultValue = false)]
	public string order_id { get; set; }

	[DataMember(Name = "predicted_ltv", EmitDefaultValue = false)]
	public decimal predicted_ltv { get; set; }

	[DataMember(Name = "num_items", EmitDefaultValue = false)]
	public int num_items { get; set; }

	[DataMember(Name = "search_string", EmitDefaultValue = false)]
	public string search_string { get; set; }

	[DataMember(Name = "status", EmitDefaultValue = false)]
	public string status { get; set; }
	
	/// <summary>
	/// Return the same object in the form required by the Facebook Conversions API
	/// </summary>
	public CustomData ToApiObject()
	{
		// Arguments are positional, so their order must follow CustomData's constructor; a null
		// contents list becomes an empty one, and each item converts through its own ToApiObject.
		return new CustomData(
			value,
			currency,
			content_name,
			content_category,
			content_ids,
			contents?.Select(x => x.ToApiObject())?.ToList() ?? new List<Content>(), // content list is not nullable
			content_type,
			order_id,
			predicted_ltv,
			num_items,
			search_string,
			status
		);
	}
}
