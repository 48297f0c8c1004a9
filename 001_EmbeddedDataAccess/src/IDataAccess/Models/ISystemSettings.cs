using System;

namespace IDataAccess.Models
{
    /// <summary>
    /// The program's settings, kept as one record in the local database.
    /// </summary>
    public interface ISystemSettings
    {
        DateTime LastOrdersSync { get; set; }
        decimal BoxAndPackagingWeight { get; set; }
        decimal ForceExpressedWeight { get; set; }
        /// <summary>
        /// "Not Set", "Royal Mail Tracked 24" or "Royal Mail Tracked 48"; null until first saved.
        /// </summary>
        string StdShipOverride { get; set; }
        bool UseRoyalmailForExpress { get; set; }
        bool UseRmV3 { get; set; }
        bool UseLogging { get; set; }
        bool ManualLabels { get; set; }
        bool CourierTestMode { get; set; }
        bool UsePrinter { get; set; }
        bool AllowDatabaseChanges { get; set; }
        string PrinterName { get; set; }
        string PickingTrayName { get; set; }
        string LabelTrayName { get; set; }
        string AisleTrayName { get; set; }
    }
}
