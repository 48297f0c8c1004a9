using System;
using PelneTix.RalviLio.Core.Models;

namespace PelneTix.RalviLio.Core.Settings
{
    /// <summary>
    /// Settings feature for the admin application
    /// </summary>
    public class AdminSettings : BaseSettings
    {
        /// <summary>
        /// Value set for when an order is no longer previously pending i.e. set by an admin
        /// </summary>
        public TimeValueInt OrdersPreviouslyPending
        {
            // Read and written uncached, so a change made by one admin is seen at once by the
            // others.
            get => Object<TimeValueInt>(nameof(OrdersPreviouslyPending), false);
            set => SetObject(nameof(OrdersPreviouslyPending), value, false);
        }

        /// <summary>
        /// The time to wait until orders previously pending are hidden from the admin to avoid cluttering it
        /// </summary>
        public TimeSpan PreviouslyPendingExpiryTime => TimeSpan.FromHours(16);
    }
}
