/*
 * Line item of an order holding its price, its weight, a sector name with a number, and
 * customs-style origin and goods description text.
 */
namespace IApi.Models
{
    public interface IItemApi
    {
        string ChildName { get; set; }
        string GiftWrap { get; set; }
        string Message { get; set; }
        string Name { get; set; }
        string ProductCode { get; set; }
        string Sector { get; set; }
        int SectorNumber { get; set; }
        decimal Price { get; set; }
        decimal Weight { get; set; }
        string CountryOfOrigin { get; set; }
        string DescriptionOfGoods { get; set; }
    }
}
