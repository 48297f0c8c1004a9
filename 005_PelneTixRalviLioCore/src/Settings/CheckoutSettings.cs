/*
 * Exposes checkout options held in the BaseSettings key/value store under keys prefixed with the
 * model name. LastDeliveryTime and LastDeliveryTimeString share one stored key, one typed and one
 * raw. The boolean flags default to false, and the reminder texts fall back to built-in wording
 * when nothing is stored.
 */
using System;

namespace PelneTix.RalviLio.Core.Settings
{
    public class CheckoutSettings : BaseSettings
    {
        public TimeSpan LastDeliveryTime
        {
            // Parses the stored text. A value that is not a valid TimeSpan, such as "abc", gives
            // 16:00 instead of throwing, and "17:30" gives 17 hours 30 minutes.
            get => TimeSpan.TryParse(LastDeliveryTimeString, out var time) ? time : new TimeSpan(16, 0, 0);
            // Writes only the hours component and the minutes, so seconds are dropped and any
            // whole days are lost.
            set => Set(nameof(LastDeliveryTime), value.ToString(@"hh\:mm"));
        }

        public string LastDeliveryTimeString
        {
            // Uses the LastDeliveryTime key, so this raw string and the typed property always read
            // and write the same stored value.
            get => Get(nameof(LastDeliveryTime), "16:00");
            set => Set(nameof(LastDeliveryTime), value);
        }

        public virtual bool ShowClub
        {
            get => Boolean(nameof(ShowClub)) ?? false;
            set => Set(nameof(ShowClub), value);
        }

        public virtual bool ShowVoucherInput
        {
            get => Boolean(nameof(ShowVoucherInput)) ?? false;
            set => Set(nameof(ShowVoucherInput), value);
        }

        public virtual string RemindersCreationTitle
        {
            // Only a null result from Get brings in this built-in text; a stored non-null value is
            // returned as it is.
            get => Get(nameof(RemindersCreationTitle)) ??
                   "We've created {{ countPronoun }} handy birthday {{ remindersPluralised }} for:";
            set => Set(nameof(RemindersCreationTitle), value);
        }
        public virtual string RemindersDeleteText
        {
            get => Get(nameof(RemindersDeleteText)) ??
                   "No, thanks - I don't want to be reminded about these Birthdays...";
            set => Set(nameof(RemindersDeleteText), value);
        }
        public virtual string RemindersDeleteButtonText
        {
            get => Get(nameof(RemindersDeleteButtonText)) ??
                   "Delete these reminders";
            set => Set(nameof(RemindersDeleteButtonText), value);
        }
        public virtual string RemindersAddMoreText
        {
            get => Get(nameof(RemindersAddMoreText)) ??
                   "+ Add More Birthdays";
            set => Set(nameof(RemindersAddMoreText), value);
        }
    }
}
