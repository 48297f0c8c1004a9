/*
 * Pairs a date with an optional integer; HasValue needs both a value and a non-default date.
 */
using System;

namespace PelneTix.RalviLio.Core.Models
{
	public struct TimeValueInt
	{
		public DateTime Date { get; set; }
		public int? Value { get; set; }

		public bool HasValue
		{
			get { return Value.HasValue && Date != default(DateTime); }
		}
	}
}
