namespace IDataAccess.Enums
{
    /// <summary>
    /// How an order was paid; the names match the payment type text the website sends.
    /// </summary>
    public enum PaymentType
    {
        Card_Payment,
        Paypal,
        Affiliate,
        Backoffice
    }
}
