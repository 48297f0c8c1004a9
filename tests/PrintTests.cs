using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FenbeTec;
using FenbeTec.Classes;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The processing tab: the count of the ticked tags and the print run, aisle by aisle.
    /// </summary>
    [Collection("Core")]
    public class PrintTests : IClassFixture<Desk>
    {
        private readonly Desk desk;

        public PrintTests(Desk desk) => this.desk = desk;

        /// <summary>
        /// These are the checkboxes of the first group box in tagGroupsPanel, taken in the order of
        /// their Controls collection.
        /// </summary>
        private List<CheckBox> Packing => desk.Control<FlowLayoutPanel>("tagGroupsPanel").Controls.OfType<GroupBox>().First().Controls[0].Controls.OfType<CheckBox>().ToList();

        [Fact]
        public void PrintRun_CountsTheTickedTagsAndPrintsTheLockedOrdersAisleByAisle() => desk.Run(() =>
        {
            Packing[0].Checked = true;
            // WaitFor pumps messages until the count catches up: 2 after the first box is ticked,
            // then 11 after both.
            Desk.WaitFor(() => desk.Main.CurrentlySelected == 2);
            Packing[1].Checked = true;
            Desk.WaitFor(() => desk.Main.CurrentlySelected == 11);
            Assert.Equal("Currently Selected : 11", desk.Control<Label>("lblCurrentSelectionCount").Text);

            // A PayPal order paid partly with a gift card.
            desk.Site.Order(1002)["GiftCardUsed"] = true;
            desk.Site.Order(1002)["LastUpdated"] = System.DateTime.Now;
            desk.Main.numberToPrint.Text = "20";
            // An aisle whose sectors are not set makes the sort fail: the run stops and frees the orders it locked.
            desk.Site.Aisles["5"] = null;
            // The null aisle makes this run fail, and afterwards no order may still be locked by
            // the run's user.
            Assert.False(new Print().processPrinting());
            desk.Site.Aisles.Remove("5");
            Assert.DoesNotContain(desk.Site.Orders, o => (string)o["LockedBy"] == "packer1");

            // With the aisle removed, the same batch now succeeds.
            Assert.True(new Print().processPrinting());
            // The PDF is read as text to find the payment line that the gift card change should
            // produce.
            Assert.Contains("Payment PP-GC ", File.ReadAllText(Path.Combine(desk.Main.pdfPath, "1002-pickingsheet.pdf")));

            // Ten orders are expected as Printed, while 1008 is expected to end as Error.
            var printed = new[] { 1001, 1002, 1003, 1004, 1005, 1006, 1007, 1009, 1015, 1017 };
            Assert.All(printed, id => Assert.Equal("Printed", (string)desk.Site.Order(id)["Status"]));
            Assert.Equal("Error", (string)desk.Site.Order(1008)["Status"]);
            Assert.DoesNotContain(desk.Site.Orders, o => (string)o["LockedBy"] == "packer1");
            // Desk records each dialog as caption plus ": " plus message, so this entry is a
            // dialog captioned "Warning".
            Assert.Contains("Warning: Errors in this Batch: Error Printing following Orders :1008", desk.Dialogs);

            // Aisles in order, the orders of unknown or mixed aisles after the last aisle that takes them,
            // then the delayed orders, then fraud and BFPO.
            var sheets = new DirectoryInfo(desk.Main.pdfPath).GetFiles().OrderBy(f => f.LastWriteTimeUtc).Select(f => Path.GetFileNameWithoutExtension(f.Name))
                .Where(n => n.StartsWith("coversheet") || n.EndsWith("pickingsheet")).ToList();
            // Order 1007 has no cover sheet of its own, and a cover sheet with an empty suffix
            // comes before 1005 and 1006.
            Assert.Equal(new[]
            {
                "coversheet-sectors-a-b", "1001-pickingsheet",
                "coversheet-sectors-c-d", "1002-pickingsheet", "1017-pickingsheet", "1009-pickingsheet",
                "coversheet-potential-fraud", "1003-pickingsheet", "1004-pickingsheet",
                "coversheet-sectors-g-h", "1015-pickingsheet",
                "1007-pickingsheet",
                "coversheet-", "1005-pickingsheet", "1006-pickingsheet"
            }, sheets);
        });

        [Fact]
        public void PrinterOn_PrintsEachJobGrayscaleWhereAskedAndNoMoreThanItsPages() => desk.Run(() =>
        {
            // The queue stubs/Printer/setup-printer.sh adds.
            var settings = desk.Main.settingRepo.Get();
            // The finally block below turns the printer off again, as the Desk constructor does,
            // so other tests do not print.
            settings.UsePrinter = true;
            settings.PrinterName = "FenbeTec-PDF";
            desk.Main.settingRepo.Update(settings);
            try
            {
                var onePage = Path.Combine(desk.Main.tmpPath, "one.pdf");
                File.WriteAllBytes(onePage, StandIn.Postage.Pdf(new[] { "Page" }));
                var twoPages = Path.Combine(desk.Main.tmpPath, "two.pdf");
                // Ghostscript joins the one-page file with itself into a two-page PDF.
                Run("gs", $"-q -dBATCH -dNOPAUSE -sDEVICE=pdfwrite -o {twoPages} {onePage} {onePage}");
                // This snapshot lets the test count only the jobs it sends itself.
                var before = CompletedJobs();

                PrintHelper.printDoc(new List<PrintJob>
                {
                    new PrintJob { pdfData = File.ReadAllBytes(onePage), filename = "gray", grayscale = true },
                    new PrintJob { pdfData = File.ReadAllBytes(twoPages), filename = "two", maxNumberPages = 1 }
                });

                Desk.WaitFor(() => CompletedJobs().Except(before).Count() == 2);
                // Sorting by job id puts the jobs in the order they were sent, so jobs[0] is
                // "gray".
                var jobs = CompletedJobs().Except(before).OrderBy(id => id)
                    .Select(id => Run("ipptool", $"-tv ipp://localhost/jobs/{id} /usr/share/cups/ipptool/get-job-attributes.test")).ToList();
                Assert.Contains("ColorModel (nameWithoutLanguage) = Black", jobs[0]);
                Assert.DoesNotContain("= Black", jobs[1]);
                // One completed impression each shows that the two-page job was cut to its
                // one-page limit.
                Assert.All(jobs, job => Assert.Contains("job-impressions-completed (integer) = 1\n", job));
            }
            finally
            {
                settings.UsePrinter = false;
                desk.Main.settingRepo.Update(settings);
            }
        });

        /// <summary>
        /// Each lpstat line starts with the queue name and the job id, so a line such as
        /// "FenbeTec-PDF-42 user 1024" yields 42.
        /// </summary>
        private static List<int> CompletedJobs() =>
            Run("lpstat", "-W completed -o FenbeTec-PDF").Split('\n').Where(l => l.Length > 0).Select(l => int.Parse(l.Split(' ')[0].Substring("FenbeTec-PDF-".Length))).ToList();

        private static string Run(string program, string arguments)
        {
            using (var process = Process.Start(new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                // Standard output is read to the end before WaitForExit, so a full output pipe
                // cannot block the child process.
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }
    }
}
