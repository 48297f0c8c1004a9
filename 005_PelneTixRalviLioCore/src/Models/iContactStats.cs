/*
 * Plain record of statistics for one sent message: its ID, subject and creation time, plus integer
 * counts such as sent, bounced, delivered, opens and clicks. Nothing is derived or checked here.
 */
using PelneTix.RalviLio.Core.Interfaces;
using System;

namespace PelneTix.RalviLio.Core.Models
{
	public class IContactStats
	{
		public string MessageID { get; set; }
		public string Subject { get; set; }
		public DateTime CreateDate { get; set; }
		public int Sent { get; set; }
		public int Bounces { get; set; }
		public int Delivered { get; set; }
		public int Unsubscribes { get; set; }
		public int TotalOpens { get; set; }
		public int UniqueOpens { get; set; }
		public int TotalClicks { get; set; }
		public int UniqueClicks { get; set; }
		public int Forwards { get; set; }
		public int Complaints { get; set; }
	}
}
