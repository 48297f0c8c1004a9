namespace PelneTix.RalviLio.Core.Enums
{
    /// <summary>
    /// Carrier of a parcel. The upper-case members are the desk program's; NotSet, RoyalMail and
    /// RoyalMailV4 are the website's.
    /// </summary>
    public enum ParcelCarrier
    {
        NONE,
        ROYALMAIL,
        IMS,
        DPD,
        NON_ROYALMAIL,
        NotSet,
        RoyalMail,
        RoyalMailV4
    }
}
