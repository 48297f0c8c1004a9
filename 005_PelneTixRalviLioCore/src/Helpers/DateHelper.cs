using System;

namespace PelneTix.RalviLio.Core.Helpers
{
	public static class DateHelper
	{
		public static bool CheckDayAndMonthAreValid(int month, int day)
		{
			try
			{
				var check = new DateTime(DateTime.Now.Year, month, day);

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
