namespace IDataAccess.Models
{
    /// <summary>
    /// A card or gift card sent with an order.
    /// </summary>
    public interface ICard
    {
        string ChildName { get; }
        string Message { get; }
        string CardName { get; }
    }
}
