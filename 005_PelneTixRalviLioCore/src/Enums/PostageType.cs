namespace PelneTix.RalviLio.Core.Enums
{
    /// <summary>
    /// Shipping type of a parcel.
    /// </summary>
    public enum PostageType
    {
        NONE,
        FIRST_TRK24,
        FIRST_TRK48,
        EXPRESS,
        EXPRESS_AM,
        DPD,
        BFPO,
        COLLECTION
    }
}
