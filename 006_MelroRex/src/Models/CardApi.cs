/*
 * One card on an order: the card's name, the child's name and the message.
 */
using IApi.Models;

namespace MelroRex.Models
{
    public class CardApi : ICardApi
    {
        public string ChildName { get; set; }
        public string Message { get; set; }
        public string CardName { get; set; }
    }
}
