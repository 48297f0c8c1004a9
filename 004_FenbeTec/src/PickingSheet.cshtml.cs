using System;
using System.Collections.Generic;
using System.Linq;
using IDataAccess.Models;
using RazorGenerator.Templating;
using System.CodeDom.Compiler;

namespace FenbeTec
{
    /// <summary>
    /// Class representing the Picking Sheet template that is passed to the HTML layout engine
    /// </summary>
    [GeneratedCode("RazorGenerator", "2.0.0.0")]
    public partial class PickingSheet : RazorTemplateBase
    {
        /// <summary>
        /// The order being passed on the picking sheet
        /// </summary>
        public IOrder Order { get; set; }

        /// <summary>
        /// What type of sheet this is. Either SelfPrint or Supplier
        /// </summary>
        public string SheetType { get; set; }

        /// <summary>
        /// The file path to the background image based on the weight of the parcel
        /// </summary>
        public string RMLabelSrc { get; set; }

        public string DPDLabelHTML { get; set; }

        /// <summary>
        /// the file path that the sender label was downloaded to
        /// </summary>
        public string SenderLabelLocation { get; set; }

        /// <summary>
        /// the packaging weight of the parcel, taken from the app config
        /// </summary>
        public decimal BaseParcelWeight { get; set; }

        /// <summary>
        /// The quantity of items in this batch if it's a batch, otherwise just 1
        /// </summary>
        public int numberInBatch { get; set; }

        /// <summary>
        /// which number is this out of the size of the batch
        /// </summary>
        public int currentBatchNumber { get; set; }

        public string BackgroundColor { get; set; }

        public string CourierBanner { get; set; }

        /// <summary>
        /// Method that generates a barcode for the order ID and returns its local file location
        /// </summary>
        /// <returns>the file path to the barcode once saved to the file system</returns>
        public string Get600DPIOrderBarcode()
        {
            BarcodeLib.Barcode b = new BarcodeLib.Barcode();
            string filePath = Main.instance.tmpPath + Order.Id.ToString() + ".png";
            if (System.IO.File.Exists(filePath))
                System.IO.File.Delete(filePath);
            using (var barcode = b.Encode(BarcodeLib.TYPE.CODE128B, Order.Id.ToString(), 1430, 870))
                barcode.Save(filePath);
            Classes.Profiler.Mark("Created barcode for order " + Order.Id.ToString());

            return filePath;
        }

        /// <summary>
        /// Method that returns the total item weight where each item has a weight for awkward items plus the gram weight of packaging
        /// </summary>
        /// <returns>the weight of the parcel in kg</returns>
        public string getWeight()
        {
            return Math.Round(Convert.ToDecimal(Order.Weight + BaseParcelWeight) / Convert.ToDecimal(1000), 2).ToString();
        }

        /// <summary>
        /// Method that takes the option used to post and returns a modified string representing the courier so that it can displayed on the picking label
        /// </summary>
        /// <param name="type">the postage option used for the order, which matches the type of label used</param>
        /// <returns>the modified 3 letter string for the courier</returns>
        public string Get3LetterPostageCode(string type)
        {
            switch (type)
            {
                case "RoyalMailTracked48":
                    return "STD";
                case "RoyalMailTracked24":
                    return "STD(24)";
                case "RoyalMailSpecialDelivery1PM":
                    return "EXP";
                case "RoyalMailSpecialDeliverySaturday":
                    return "SAT";
                case "RoyalMailAirMail":
                    return "AIR";
                case "BFPO":
                    return "BFPO";
                case "DPD":
                    return "DPD";
                case "Collection":
                    return "COL";
                default:
                    return "ERR";
            }
        }

        public List<IItem> getOrderedPresentList()
        {
            return Repository.getOrderedList(Order);
        }

        public int AdjustedHeight(int currentHeight)
        {
            return currentHeight - (string.IsNullOrEmpty(CourierBanner) ? 0 : 193); // 193px on  a 3000px canvas size is apprixomatley 20 rows
        }
        public int AdjustedGap(int currentHeight)
        {
            return currentHeight + (string.IsNullOrEmpty(CourierBanner) ? 0 : 193); // 193px on  a 3000px canvas size is apprixomatley 20 rows
        }
    }
}
