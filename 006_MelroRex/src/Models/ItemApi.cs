/*
 * One line item of an order as the server sends it, with product, personalisation, sector
 * placement, price, weight and customs details such as country of origin and goods description.
 */
using IApi.Models;

namespace MelroRex.Models
{
    public class ItemApi : IItemApi
    {
        public string Name { get; set; }
        public string ProductCode { get; set; }
        public string GiftWrap { get; set; }
        public string ChildName { get; set; }
        public string Message { get; set; }
        public string Sector { get; set; }
        public int SectorNumber { get; set; }
        public decimal Price { get; set; }
        public decimal Weight { get; set; }
        public string CountryOfOrigin { get; set; }
        public string DescriptionOfGoods { get; set; }
    }
}
