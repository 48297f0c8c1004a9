namespace IDataAccess.Models
{
    /// <summary>
    /// One ordered item, with where it is picked from and its customs data.
    /// </summary>
    public interface IItem
    {
        string Name { get; }
        string ProductCode { get; }
        string GiftWrap { get; }
        string ChildName { get; }
        string Message { get; }
        string Sector { get; }
        int SectorNumber { get; }
        decimal Price { get; }
        decimal Weight { get; }
        string CountryOfOrigin { get; }
        string DescriptionOfGoods { get; }
    }
}
