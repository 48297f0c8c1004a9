/*
 * Stores whether the gift card payment method is shown (false by default) and a string array of
 * help instruction lines, held through the provider's array storage.
 */
namespace PelneTix.RalviLio.Core.Settings
{
    public class GiftCardSettings : BaseSettings
    {
        public bool ShowPaymentMethod
        {
            get => Boolean(nameof(ShowPaymentMethod)) ?? false;
            set => Set(nameof(ShowPaymentMethod), value);
        }

        public string[] HelpInstructions
        {
            get => Array(nameof(HelpInstructions));
            set => Set(nameof(HelpInstructions), value);
        }
    }
}
