using System;

namespace PelneTix.RalviLio.Core.Helpers
{
	public static class DateHelper
	{
		public static bool CheckDayAndMonthAreValid(int month, int day)
		{
			// A month outside 1–12, or a day past that month's length, returns false.
			try
			{
				// A leap year, so 29 February counts as valid whatever the current year
				var check = new DateTime(2000, month, day);

				return true;
			}
			catch
			{
				// If the date cannot be created something is wrong
				return false;
			}
		}
	}
}
