using System;
using System.Collections.Generic;
using System.Linq;

namespace PelneTix.RalviLio.Core.Helpers
{
	/// <summary>
	/// Helper methods for dealing with break orders in Data Studio 6
	/// </summary>
	public static class DataStudioOrderHelper
	{
		/// <summary>
		/// Given a start and end date, split this into the months that would be contained within
		/// the date range
		/// </summary>
		public static List<( DateTime StartDate, DateTime EndDate )> SplitByMonth(DateTime startDate, DateTime endDate)
		{
			var result = new List<(DateTime StartDate, DateTime EndDate)>();
			var currentDate = startDate;

			// Check if we need to split out the first few days
			if (startDate.Day > 1)
			{
				var monthEnd = new DateTime(startDate.Year, startDate.Month, DateTime.DaysInMonth(startDate.Year, startDate.Month));
				// The first partial month ends at the month end or at endDate, whichever is
				// earlier. Example: 15 Aug to 10 Oct gives 15–31 Aug, 1–30 Sep and 1–10 Oct.
				result.Add((startDate, monthEnd < endDate ? monthEnd : endDate));

				// Shift out current date to the next months start date, i.e. 1 Sep
				currentDate = new DateTime(startDate.Year, startDate.Month, 1).AddMonths(1);
			}

			// Loop through the remaining months
			while (currentDate <= endDate)
			{
				var monthEnd = new DateTime(currentDate.Year, currentDate.Month, DateTime.DaysInMonth(currentDate.Year, currentDate.Month));
				result.Add((currentDate, monthEnd < endDate ? monthEnd : endDate));

				currentDate = currentDate.AddMonths(1);
			}

			// Check if the last item ended before the end date
			if (result.Last().EndDate < endDate)
			{
				result.Add((result.Last().EndDate.AddDays(1), endDate));
			}

			return result;
		}

		/// <summary>
		/// Given a start and end date, split this into weeks needed to contain the dates
		/// </summary>
		public static List<( DateTime StartDate, DateTime EndDate )> SplitByWeek(DateTime startDate, DateTime endDate)
		{
			var result = new List<(DateTime StartDate, DateTime EndDate)>();
			// Weeks run Monday to Sunday. On a Monday start, stepping back to the Sunday makes the
			// loop's first week begin on startDate itself.
			var currentDate = startDate.DayOfWeek == DayOfWeek.Monday ? startDate.AddDays(-1) : startDate;

			// Check if we need to split out the first few days
			if (startDate.DayOfWeek != DayOfWeek.Monday)
			{
				// Work out how many days until end of current week
				int daysUntilWeekEnd = ((int)DayOfWeek.Sunday - (int)startDate.DayOfWeek + 7) % 7;
				// Example: a Wednesday start gives (0 - 3 + 7) % 7 = 4, so weekEnd is the
				// following Sunday.
				var weekEnd = currentDate.AddDays(daysUntilWeekEnd);
				result.Add((startDate, weekEnd < endDate ? weekEnd : endDate));

				// Shift out current date to the end of the current week, so the next week starts on Mon
				currentDate = weekEnd;
			}

			// Loop through the remaining weeks
			while (currentDate <= endDate)
			{
				// currentDate is a Sunday here, so each full week runs from the next Monday to the
				// Sunday after it.
				var weekStart = currentDate.AddDays(1);
				var weekEnd = currentDate.AddDays(7);

				// Check if the week end goes beyond the end date
				if (weekEnd > endDate)
				{
					// A trailing partial week is left for the check below.
					break;
				}

				result.Add((weekStart, weekEnd));

				currentDate = weekEnd;
			}

			// Check if the last item ended before the end date
			if (!result.Any() || result.Last().EndDate != endDate)
			{
				// This adds the remaining days from the Monday after the last full week to
				// endDate. It also fills the list when no week was added.
				result.Add((currentDate.AddDays(1), endDate));
			}

			return result;
		}
	}
}
