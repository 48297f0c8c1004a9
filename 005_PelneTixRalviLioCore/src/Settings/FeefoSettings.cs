/*
 * Stores the Feefo average rating and total service count. They read as 100 and 0 when missing or
 * unparseable.
 */
namespace PelneTix.RalviLio.Core.Settings
{
    public class FeefoSettings : BaseSettings
    {
        public decimal AverageRating
        {
            get => Decimal(nameof(AverageRating)) ?? 100;
            set => Set(nameof(AverageRating), value);
        }

        public int TotalServiceCount
        {
            get => Int(nameof(TotalServiceCount)) ?? 0;
            set => Set(nameof(TotalServiceCount), value);
        }
    }
}
