namespace PelneTix.RalviLio.Core.Interfaces
{
    /// <summary>
    /// The fields of a postal address.
    /// </summary>
    public interface IAddress
    {
        string AddressLine1 { get; }
        string AddressLine2 { get; }
        string AddressLine3 { get; }
        string TownCity { get; }
        string State { get; }
        string Postcode { get; }
        string CountryCode { get; }
    }
}
