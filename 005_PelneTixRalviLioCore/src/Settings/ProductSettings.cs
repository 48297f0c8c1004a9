using System;
using System.Linq;
using PelneTix.RalviLio.Core.ExtensionMethods;
using PelneTix.RalviLio.Core.Facades;


namespace PelneTix.RalviLio.Core.Settings
{
    public class ProductSettings : BaseSettings
    {
        /// <summary>
        /// Settings relating to Google Merchant Centre Feed
        /// </summary>
        public GoogleFeedSettings GoogleFeed => GetSettingsModel<GoogleFeedSettings>();

        /// <summary>
        /// Global related products that appear on all products
        /// </summary>
        public int[] GlobalRelatedProducts
        {
            // Entries that are not numbers are skipped on read.
            get => IntArray(nameof(GlobalRelatedProducts));
            set => Set(nameof(GlobalRelatedProducts), value);
        }

        /// <summary>
        /// Setting a default before the admin changes this
        /// </summary>
        public virtual bool IncNovDecIn30DaysSales
        {
            get => Boolean(nameof(IncNovDecIn30DaysSales)) ?? false;
            set => Set(nameof(IncNovDecIn30DaysSales), value);
        }

        /// <summary>
        /// The date from which to calculate the number of orders placed in the last 30 days. Jan 1 of the previous year until the reset date of this year has passed, otherwise Jan 1 of this year.
        /// </summary>
        public virtual DateTime BaseLineDateFor30DaysSales
        {
            get
            {
                // Dates are local time. With the default reset of 1 April, on 15 March 2024 the
                // result is 1 January 2023, and from 1 April on it is 1 January 2024.
                var leftEdgeBaseline = new DateTime(DateTime.Now.Year, 1, 1);
                // A month or day that is out of range, such as 30 February, throws
                // ArgumentOutOfRangeException here.
                var rightEdgeBaseline = new DateTime(DateTime.Now.Year, ResetFor30DaysSalesMonth,
                    ResetFor30DaysSalesDayOfMonth);
                // Compared to the date alone, so on the reset day itself the current year is used.
                if (rightEdgeBaseline > DateTime.Now.Date) return leftEdgeBaseline.AddYears(-1);
                return leftEdgeBaseline;
            }
        }

        /// <summary>
        /// The month of the calendar year on which to base 30 Days sales calculations from (i.e. Apr has left edge of change, dec has right edge of change point)
        /// </summary>
        public virtual int ResetFor30DaysSalesMonth
        {
            // Defaults to April unless a month is stored.
            get => Int(nameof(ResetFor30DaysSalesMonth)) ?? 4;
            set => Set(nameof(ResetFor30DaysSalesMonth), value);
        }

        /// <summary>
        /// The day of the month which combined with the <see cref="ResetFor30DaysSalesMonth"/> month defines the actual reset point to base 30 days sales calculations.
        /// </summary>
        public virtual int ResetFor30DaysSalesDayOfMonth
        {
            get => Int(nameof(ResetFor30DaysSalesDayOfMonth)) ?? 1;
            set => Set(nameof(ResetFor30DaysSalesDayOfMonth), value);
        }

        /// <summary>
        /// Whether to order boxed chocolates by popularity within each pricing bracket, and put higher price brackets above lower price brackets
        /// </summary>
        public virtual bool OrderByP30PerCategory
        {
            get => Boolean(nameof(OrderByP30PerCategory)) ?? false;
            set => Set(nameof(OrderByP30PerCategory), value);
        }

        /// <summary>
        /// The top number of products to preserve position (after this, the products will be promoted to "Top X products")
        /// </summary>
        public virtual int TopProductsPreservationLimit
        {
            // Defaults to 6 preserved positions.
            get => Int(nameof(TopProductsPreservationLimit)) ?? 6;
            set => Set(nameof(TopProductsPreservationLimit), value);
        }

        /// <summary>
        /// The minimum cost required for a product to be included in the Top # Chocolate ranking promotional section
        /// </summary>
        public virtual decimal MinimumCostForInclusionInTopProducts
        {
            // The price floor for the Top products section defaults to 10.
            get => Decimal(nameof(MinimumCostForInclusionInTopProducts)) ?? 10;
            set => Set(nameof(MinimumCostForInclusionInTopProducts), value);
        }

        /// <summary>
        /// The minimum cost for a boxed item to be promoted (Best Sellers, New Chocs). Items below this cost will not get promoted.
        /// </summary>
        public virtual decimal AutoPromotionMinimumCost
        {
            // A separate price floor from the Top products one, defaulting to 3.55.
            get => Decimal(nameof(AutoPromotionMinimumCost)) ?? 3.55M;
            set => Set(nameof(AutoPromotionMinimumCost), value);
        }

        /// <summary>
        /// Which positions to insert our auto promotions in
        /// </summary>
        public virtual int[] AutoPromotionPositions
        {
            // Blank, non-numeric, zero and negative entries are dropped and the rest sorted; "
            // 5,x,2,-1" gives [2, 5].
            get => (Get(nameof(AutoPromotionPositions)) ?? "")
                .Split(',')
                .Select(x => int.TryParse(x.Trim(),out int value) ? value : 0)
                .Where(x => x > 0)
                .OrderBy(x => x)
                .ToArray();
            // The setter does not sort, so order and filtering on read come from the getter.
            set => Set(nameof(AutoPromotionPositions), string.Join(",", value.Where(x => x > 0)));
        }

        /// <summary>
        /// Which positions to insert our auto promotions in
        /// </summary>
        public virtual string AutoPromotionPositionsCommaSeparated
        {
            get => string.Join(",", AutoPromotionPositions.Where(x => x > 0));
            // A null value becomes an empty list, which stores an empty string.
            set => AutoPromotionPositions = (value ?? "")
                .Split(',')
                .Select(x => int.TryParse(x.Trim(), out int result) ? result : 0)
                .Where(x => x > 0)
                .OrderBy(x => x)
                .ToArray();
        }

        /// <summary>
        /// Date in days that a product will appear in the New sub categories as marked New
        /// </summary>
        public virtual TimeSpan NewBadgeDuration
        {
            // Stored as whole days, defaulting to 90.
            get => TimeSpan.FromDays(Int(nameof(NewBadgeDuration)) ?? 90);
            // Rounded up to whole days; 1.2 days stores "2". The "#" format turns zero into an
            // empty string, which then reads back as the 90-day default.
            set => Set(nameof(NewBadgeDuration), Math.Ceiling(value.TotalDays).ToString("#"));
        }

        /// <summary>
        /// Number of days that a product will be marked as New for
        /// </summary>
        public virtual int NewBadgeDurationDays
        {
            // Truncates to whole days.
            get => (int) NewBadgeDuration.TotalDays;
            set => NewBadgeDuration = TimeSpan.FromDays(value);
        }

        /// <summary>
        /// The time span to determine whether a product is in new product promotion (mostly all categories)
        /// </summary>
        public virtual TimeSpan NewProductPromotionDuration
        {
            get => TimeSpan.FromDays(Int(nameof(NewProductPromotionDuration)) ?? 30);
            // The same rule applies, so zero days stores an empty string and reads back as 30.
            set => Set(nameof(NewProductPromotionDuration),
                Math.Ceiling(value.TotalDays).ToString("#"));
        }

        /// <summary>
        /// The time span to determine whether a product is in new product promotion (mostly all categories)
        /// </summary>
        public virtual int NewProductPromotionDurationDays
        {
            get => (int) NewProductPromotionDuration.TotalDays;
            set => NewProductPromotionDuration = TimeSpan.FromDays(value);
        }

        /// <summary>
        /// Range for new chocolate promotions. 4-6 for example makes it 1 in 4 - 6 chance of appearing. So if it turns up 7 on the 4-6 interval it may be in position 8, 9 or 10.
        /// </summary>
        public virtual (int, int) NewProductPromotionIntervalRange
        {
            // The JSON key differs from the property name; a nullable tuple is used so a missing
            // or bad value falls back to (4, 6).
            get => Object<(int, int)?>("NewProductPromotionPositionInterval") ?? (4, 6);
            set => SetObject("NewProductPromotionPositionInterval", value);
        }

        /// <summary>
        /// Range for new chocolate promotions. 4-6 for example makes it 1 in 4 - 6 chance of appearing. So if it turns up 7 on the 4-6 interval it may be in position 8, 9 or 10.
        /// </summary>
        public virtual string NewProductPromotionIntervalRangeString
        {
            get => NewProductPromotionIntervalRange.ToRangeString();
            // Text that does not parse resets the range to (4, 6) instead of keeping the old
            // value.
            set => NewProductPromotionIntervalRange = value.ParseRange() ?? (4, 6);
        }
    }
}
