namespace PelneTix.RalviLio.Core.Enums
{
    /// <summary>
    /// Plain string constants, so the exact uppercase text is what gets compared and sent.
    /// </summary>
    public static class AdyenContractType
    {
        // https://docs.adyen.com/checkout/additional-payment-methods/cardholder-chosen-recurring-payments
        public const string Oneclick = "ONECLICK";

        // https://docs.adyen.com/online-payments/tokenization/subsequent-recurring-payments?tab=subsequent-payment-using-backend_2#json-payment-request
        public const string Recurring = "RECURRING";

        /// <summary>
        ///  https://docs.adyen.com/payment-methods/cards/how-cards-work#combination-recurring-cards
        // A stored card intended for "One click payments". In the beginning, an online approval by the card holder is required for processing the card.
        // With the card holder present, a "One click" recurring contract is created between the merchant and card holder.
        // With this token, the creation of further recurring transactions is possible. These transactions don't need further interaction with the card holder.
        /// </summary>
        public const string OneclickRecurring = "ONECLICK,RECURRING";
    }
}
