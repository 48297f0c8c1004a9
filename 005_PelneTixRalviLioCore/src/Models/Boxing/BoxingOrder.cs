/*
 * Data contract for a boxing order whose members map to snake_case names such as created_at when
 * serialized.
 */
using System;
using System.Runtime.Serialization;

namespace PelneTix.RalviLio.Core.Models.Boxing
{
	[DataContract]
	public class BoxingOrder
	{
		[DataMember(Name = "id")]
		public int Id { get; set; }
		[DataMember(Name = "completed")]
		public bool Completed { get; set; }
		[DataMember(Name = "workstation")]
		public string Workstation { get; set; }
		/// <summary>
		/// Nullable, so a missing timestamp stays null.
		/// </summary>
		[DataMember(Name = "created_at")]
		public DateTime? CreatedAt { get; set; }
		[DataMember(Name = "updated_at")]
		public DateTime? UpdatedAt { get; set; }
	}
}
