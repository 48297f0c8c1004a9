using System.Collections.Generic;
using System.Runtime.Serialization;
using PelneTix.Facebook.ConversionsAPI.Model;
using PelneTix.RalviLio.Core.Facades;

namespace PelneTix.RalviLio.Core.Models
{
	[DataContract]
	public class FacebookEvent
	{
		/// <summary>
		/// Events represent actual activity that took place on your website or app in the past that you are now reporting on. For example PageView is an event which indicates that a person has viewed a particular Web Page.
		/// </summary>
		[DataMember(Name = "event_name", EmitDefaultValue = true)]
		public string event_name { get; set; }
		/// <summary>
		/// Use to define the exact time on your website or app when the conversion event took place. The time must match the local time of the data source (server or device) that collects events. The reported time of the event cannot be more than 62 days in the past or over 7 days in the future.
		/// </summary>
		[DataMember(Name = "event_time", EmitDefaultValue = true)]
		public long event_time { get; set; }
		/// <summary>
		/// Use when an event happens on your website.
		/// </summary>
		[DataMember(Name = "event_source_url", EmitDefaultValue = false)]
		public string event_source_url { get; set; }
		/// <summary>
		/// A Flag to indicate that the event should not be used by Facebook for ad delivery (opt-out).
		/// </summary>
		[DataMember(Name = "opt_out", EmitDefaultValue = false)]
		public bool opt_out { get; set; }
		/// <summary>
		/// Unique ID (with respect to the events on specified pixel).
		/// </summary>
		[DataMember(Name = "event_id", EmitDefaultValue = false)]
		public string event_id { get; set; }
		/// <summary>
		/// Use this parameter (user_data) to define the object, currently a person, who takes actions on your website or uses your app.
		/// </summary>
		[DataMember(Name = "user_data", EmitDefaultValue = true)]
		public FacebookUserData user_data { get; set; }
		/// <summary>
		/// Use this parameter (custom_data) to pass any custom fields, some of which are standard, and the rest of which can be customized. For example, you may want to specify event-level properties such as an order ID, currency or value.
		/// </summary>
		[DataMember(Name = "custom_data", EmitDefaultValue = false)]
		public FacebookEventData custom_data { get; set; }
		/// <summary>
		/// Defines data processing options for targeting compliance (list of strings). 
		/// </summary>
		[DataMember(Name = "data_processing_options", EmitDefaultValue = false)]
		public List<string> data_processing_options { get; set; }
		/// <summary>
		/// Country for limited data use (example: 'US').
		/// </summary>
		[DataMember(Name = "data_processing_options_country", EmitDefaultValue = false)]
		public int data_processing_options_country { get; set; }
		/// <summary>
		/// Geographic state for limited data use (example: 'CA')
		/// </summary>
		[DataMember(Name = "data_processing_options_state", EmitDefaultValue = false)]
		public int data_processing_options_state { get; set; }
		/// <summary>
		/// Indicates where a conversion physically took place (example: 'website').
		/// </summary>
		[DataMember(Name = "action_source", EmitDefaultValue = true)]
		public string action_source { get; set; } = "website";

		/// <summary>
		/// An event_time of 0 is replaced with the current Unix time in seconds, and a missing
		/// user_data is sent as an empty one so the API always receives the object.
		/// </summary>
		public ModelEvent ToApiObject() => new ModelEvent(
			this.event_name,
			this.event_time == 0 ? System.DateTimeOffset.UtcNow.ToUnixTimeSeconds() : this.event_time,
			this.event_source_url,
			this.opt_out,
			this.event_id,
			this.action_source,
			(user_data ?? new FacebookUserData()).ToApiObject(),
			this.custom_data?.ToApiObject(),
			this.data_processing_options,
			this.data_processing_options_country,
			this.data_processing_options_state);

		/// <summary>
		/// Only a Purchase, matched without case, that has custom_data must carry a value above
		/// zero; a Purchase without custom_data still counts as valid.
		/// </summary>
		public bool IsValid()
		{
			// A null event_name is treated as empty, so it never matches.
			if (string.Equals(this.event_name ?? "", "Purchase", System.StringComparison.OrdinalIgnoreCase) && this.custom_data != null)
			{
				return this.custom_data.value > decimal.Zero;
			}
			return true;
		}
	}
}
