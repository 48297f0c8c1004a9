/*
 * Stores one ordered product: name, product code, gift wrap, personalised child name and message,
 * sector and sector number, price, weight, country of origin and description of goods, all copied
 * from the API-side item.
 */
using IDataAccess.Models;
using IApi.Models;

namespace EmbeddedDataAccess.Models
{
    public class Item : IItem
    {
        public Item() { }
        /// <summary>
        /// Unlike the Address, Card and Parcel copies, this constructor has no null check, so the
        /// source must not be null.
        /// </summary>
        public Item(IItemApi item)
        {
            Name = item.Name;
            ProductCode = item.ProductCode;
            GiftWrap = item.GiftWrap;
            ChildName = item.ChildName;
            Message = item.Message;
            Sector = item.Sector;
            SectorNumber = item.SectorNumber;
            Price = item.Price;
            Weight = item.Weight;
            CountryOfOrigin = item.CountryOfOrigin;
            DescriptionOfGoods = item.DescriptionOfGoods;
        }

        public string Name { get; set; }
        public string ProductCode { get; set; }
        /// <summary>
        /// Order treats any non-empty value as gift-wrapped.
        /// </summary>
        public string GiftWrap { get; set; }
        public string ChildName { get; set; }
        /// <summary>
        /// A non-empty message puts the item on Order's label pages.
        /// </summary>
        public string Message { get; set; }
        
        public string Sector { get; set; }
        public int SectorNumber { get; set; }
        public decimal Price { get; set; }
        public decimal Weight { get; set; }
        public string CountryOfOrigin { get; set; }
        public string DescriptionOfGoods { get; set; }
    }
}
