using FenbeTec.Classes;
using PelneTix.RalviLio.Core.Facades;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;

namespace FenbeTec
{
    /// <summary>
    /// Sends print jobs to the chosen printer, or writes them to the pdf folder when the printer is
    /// not used.
    /// </summary>
    public static class PrintHelper
    {
        /// <summary>
        /// Tells the user when the printer in the settings is to be used but is not there.
        /// </summary>
        public static bool checkPrinterOn()
        {
            var settings = Main.instance.settingRepo.Get();
            if (!settings.UsePrinter || new PrinterSettings { PrinterName = settings.PrinterName ?? "" }.IsValid)
            {
                return true;
            }
            MessageBox.Show("The printer \"" + settings.PrinterName + "\" is not available.", "Printer");
            return false;
        }

        /// <summary>
        /// How many orders the user asked to print.
        /// </summary>
        public static int getNumberToPrint()
        {
            return int.TryParse(Main.instance.numberToPrint.Text, out var number) ? number : 0;
        }

        /// <summary>
        /// Prints a cover sheet to the aisle tray.
        /// </summary>
        public static void printCoverSheet(byte[] pdfData, string name)
        {
            printDoc(new List<PrintJob> { new PrintJob { pdfData = pdfData, filename = name, tray = Main.instance.settingRepo.Get().AisleTrayName } });
        }

        /// <summary>
        /// Each job is written to the pdf folder under its name; with the printer in use, the file is
        /// then handed to the printer.
        /// </summary>
        public static void printDoc(List<PrintJob> jobs)
        {
            var settings = Main.instance.settingRepo.Get();
            foreach (var job in jobs)
            {
                var file = Path.Combine(Main.instance.pdfPath, job.filename + ".pdf");
                File.WriteAllBytes(file, job.pdfData);
                if (settings.UsePrinter)
                {
                    Profiler.Mark("Printing " + job.filename + " to " + settings.PrinterName + " " + job.tray);
                    Process.Start(new ProcessStartInfo(file) { Verb = "printto", Arguments = "\"" + settings.PrinterName + "\"", CreateNoWindow = true, WindowStyle = ProcessWindowStyle.Hidden });
                }
            }
        }
    }
}
