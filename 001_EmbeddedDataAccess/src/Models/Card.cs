/*
 * Holds a card's child name, message and card name, copied from the API-side card. A null source
 * leaves all three null.
 */
using IDataAccess.Models;
using IApi.Models;

namespace EmbeddedDataAccess.Models
{
    public class Card : ICard
    {
        public Card() { }
      
        public Card(ICardApi card)
        {
            if (card != null)
            {
                ChildName = card.ChildName;
                Message = card.Message;
                CardName = card.CardName;
            }
        }

        public string ChildName { get; set; }
        public string Message { get; set; }
        public string CardName { get; set; }
    }
}
