/*
 * Card data (child name, message and card name) held in an order's Cards and GiftCards lists.
 */
namespace IApi.Models
{
    public interface ICardApi
    {
        string ChildName { get; set; }
        string Message { get; set; }
        string CardName { get; set; }
    }
}
