using FenbeTec.Classes;
using PdfToImage;
using PelneTix.RalviLio.Core.Facades;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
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
        /// Each job is written to the pdf folder under its name; with the printer in use, its pages
        /// are then turned into images in the tmp folder and printed on the job's tray.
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
                    printImages(job, settings.PrinterName, toImages(file, job.filename));
                }
            }
        }

        /// <summary>
        /// The pdf's pages as image files in the tmp folder, first page first.
        /// </summary>
        private static List<string> toImages(string file, string name)
        {
            var pages = Path.Combine(Main.instance.tmpPath, name + "-%d.png");
            var converter = new PDFConvert { OutputFormat = "png16m", ResolutionX = 300, ResolutionY = 300 };
            if (!converter.Convert(file, pages))
            {
                throw new Exception("Could not make images of " + file);
            }
            var images = new List<string>();
            for (var page = 1; File.Exists(pages.Replace("%d", page.ToString())); page++)
            {
                images.Add(pages.Replace("%d", page.ToString()));
            }
            return images;
        }

        /// <summary>
        /// Prints the page images on the printer: on the paper source named by the job's tray (the
        /// printer's default when none matches), without colour for a grayscale job, and no more than
        /// the job's maximum number of pages when it has one. The images are deleted afterwards.
        /// </summary>
        private static void printImages(PrintJob job, string printerName, List<string> images)
        {
            var pages = job.maxNumberPages > 0 ? images.Take(job.maxNumberPages).ToList() : images;
            try
            {
                using (var document = new PrintDocument { DocumentName = job.filename })
                {
                    document.PrinterSettings.PrinterName = printerName;
                    var tray = document.PrinterSettings.PaperSources.Cast<PaperSource>().FirstOrDefault(s => s.SourceName == job.tray);
                    if (tray != null)
                    {
                        document.DefaultPageSettings.PaperSource = tray;
                    }
                    document.DefaultPageSettings.Color = !job.grayscale;
                    var next = 0;
                    document.PrintPage += (sender, e) =>
                    {
                        using (var image = Image.FromFile(pages[next++]))
                        {
                            e.Graphics.DrawImage(image, e.PageBounds);
                        }
                        e.HasMorePages = next < pages.Count;
                    };
                    document.Print();
                }
            }
            finally
            {
                images.ForEach(File.Delete);
            }
        }
    }
}
