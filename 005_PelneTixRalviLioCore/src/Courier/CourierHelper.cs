/*
 * Decides from the local clock whether to offer Saturday delivery; the parameterless overload
 * passes a zero buffer.
 */
using System;

namespace PelneTix.RalviLio.Core.Courier
{
    public static class CourierHelper
    {
        public static bool ShowSaturdayDelivery()
        {
            return ShowSaturdayDelivery(new TimeSpan(0, 0, 0));
        }

        public static bool ShowSaturdayDelivery(TimeSpan afterBuffer)
        {
            // The window runs from Thursday 16:00 until Friday 16:00 plus the buffer, so a
            // two-hour buffer ends it at Friday 18:00.
            return (DateTime.Now.DayOfWeek == DayOfWeek.Thursday && DateTime.Now.TimeOfDay >= new TimeSpan(16, 0, 0)) || (DateTime.Now.DayOfWeek == DayOfWeek.Friday && DateTime.Now.TimeOfDay < new TimeSpan(16, 0, 0) + afterBuffer);
        }
    }
}
