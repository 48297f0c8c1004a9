using System;
using System.Linq;

namespace PelneTix.RalviLio.Core.Settings
{
    public class FraudSettings : BaseSettings
    {
        public decimal DpdThreshold
        {
            // Stored as a decimal, defaulting to 50 for DPD and 100 for Royal Mail.
            get => Decimal(nameof(DpdThreshold)) ?? 50;
            set => Set(nameof(DpdThreshold), value);
        }

        public decimal RoyalMailThreshold
        {
            get => Decimal(nameof(RoyalMailThreshold)) ?? 100;
            set => Set(nameof(RoyalMailThreshold), value);
        }

        public string[] SafeListEmailDomains
        {
            get => Array(nameof(SafeListEmailDomains));
            // Domains are saved trimmed and in lower case, so comparisons should lower-case the
            // address.
            set => Set(
                nameof(SafeListEmailDomains),
                value.Select(s => s.Trim().ToLower()).Where(s => !string.IsNullOrEmpty(s)).ToArray()
            );
        }

        /// <summary>
        /// The number of days for a recent order to be in place for a customer to be given a higher escalation level. This ensures a first order automatically gets a high level check.
        /// </summary>
        public int? FirstOrderDays
        {
            // Null means unset; no default is applied here.
            get => Int(nameof(FirstOrderDays));
            set => Set(nameof(FirstOrderDays), value);
        }

        /// <summary>
        /// The amount of hours in which multiple orders being placed with the same delivery address is considered suspicious.
        /// </summary>
        public int? OrderAddressHoursThreshold
        {
            // This and OrderAddressQuantityThreshold work as a pair; for example 24 hours and 3
            // orders.
            get => Int(nameof(OrderAddressHoursThreshold));
            set => Set(nameof(OrderAddressHoursThreshold), value);
        }

        /// <summary>
        /// The number of orders using the same address within a given number of hours to be considered suspicious. Used in conjunction with <see cref="OrderAddressHoursThreshold"/>
        /// </summary>
        public int? OrderAddressQuantityThreshold
        {
            get => Int(nameof(OrderAddressQuantityThreshold));
            set => Set(nameof(OrderAddressQuantityThreshold), value);
        }
    }
}
