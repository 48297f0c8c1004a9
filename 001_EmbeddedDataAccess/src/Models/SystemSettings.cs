/*
 * Holds the single settings record kept in LiteDB: shipping and weight options, the last order
 * sync time, logging, label and printer flags, and printer and tray names. Each name is saved
 * URL-encoded in an Encoded property. Its plain counterpart is marked BsonIgnore and converts on
 * every get and set, so only the encoded text is stored.
 */
using IDataAccess.Models;
using LiteDB;
using System;
using System.Web;

namespace EmbeddedDataAccess.Models
{
    public class SystemSettings : ISystemSettings
    {
        /// <summary>
        /// SettingsRepository creates and reads this record under id 1.
        /// </summary>
        public int _id { get; set; }
        public bool UseRoyalmailForExpress { get; set; }
        public bool SwitchToTracked24 { get; set; }
        public decimal ForceExpressedWeight { get; set; }
        public decimal BoxAndPackagingWeight { get; set; }
        public DateTime LastOrdersSync { get; set; }
        public string StdShipOverride { get; set; }
        public bool UseRmV3 { get; set; }

        public bool UseLogging { get; set; }
        public bool ManualLabels { get; set; }

        public bool CourierTestMode { get; set; }
        public bool UsePrinter { get; set; }
        public string PrinterNameEncoded { get; set; }
        [BsonIgnore]
        public string PrinterName {
            // UrlEncode turns spaces into "+" and escapes characters such as "\". So "Office
            // Printer" is stored as "Office+Printer" and decoded back on read.
            get { return HttpUtility.UrlDecode(PrinterNameEncoded); }
            set { PrinterNameEncoded = HttpUtility.UrlEncode(value); }
        }

        public string PickingTrayNameEncoded { get; set; }
        [BsonIgnore]
        public string PickingTrayName {
            get { return HttpUtility.UrlDecode(PickingTrayNameEncoded); }
            set { PickingTrayNameEncoded = HttpUtility.UrlEncode(value); }
        }
        public string LabelTrayNameEncoded { get; set; }
        [BsonIgnore]
        public string LabelTrayName
        {
            get { return HttpUtility.UrlDecode(LabelTrayNameEncoded); }
            set { LabelTrayNameEncoded = HttpUtility.UrlEncode(value); }
        }

        public string AisleTrayNameEncoded { get; set; }
        [BsonIgnore]
        public string AisleTrayName
        {
            get { return HttpUtility.UrlDecode(AisleTrayNameEncoded); }
            set { AisleTrayNameEncoded = HttpUtility.UrlEncode(value); }
        }
        public bool AllowDatabaseChanges { get; set; }

    }
}
