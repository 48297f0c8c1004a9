/*
 * Translates a numeric CVC check result code into a readable description.
 */
namespace PelneTix.RalviLio.Core.Enums
{
    public class Ayden
    {
        /// <summary>
        /// Codes 0 to 6 map to fixed texts; any other value, including negatives, keeps the default
        /// text set just below.
        /// </summary>
        public static string AydenCvcCheck(int cvcCheckInt)
        {
            string result = "Urecognised";
            switch(cvcCheckInt)
            {
                case 0:
                    result = "Unknown";
                    break;
                case 1:
                    result = "Matches";
                    break;
                case 2:
                    result = "Doesn't match";
                    break;
                case 3:
                    result = "Not checked";
                    break;
                case 4:
                    // Code 4 differs from code 6 only in that the check required a CVC.
                    result = "No CVC/CVV provided, but was required";
                    break;
                case 5:
                    result = "Issuer not certifed for CVC/CVV";
                    break;
                case 6:
                    result = "No CVC/CVV provided";
                    break;
            }
            return result;
        }
    }
}
