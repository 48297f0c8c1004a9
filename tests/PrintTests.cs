using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FenbeTec;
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

        private List<CheckBox> Packing => desk.Control<FlowLayoutPanel>("tagGroupsPanel").Controls.OfType<GroupBox>().First().Controls[0].Controls.OfType<CheckBox>().ToList();

        [Fact]
        public void PrintRun_CountsTheTickedTagsAndPrintsTheLockedOrdersAisleByAisle()
        {
            Packing[0].Checked = true;
            Desk.WaitFor(() => desk.Main.CurrentlySelected == 2);
            Packing[1].Checked = true;
            Desk.WaitFor(() => desk.Main.CurrentlySelected == 11);
            Assert.Equal("Currently Selected : 11", desk.Control<Label>("lblCurrentSelectionCount").Text);

            desk.Main.numberToPrint.Text = "20";
            Assert.True(new Print().processPrinting());

            var printed = new[] { 1001, 1002, 1003, 1004, 1005, 1006, 1007, 1009, 1015, 1017 };
            Assert.All(printed, id => Assert.Equal("Printed", (string)desk.Site.Order(id)["Status"]));
            Assert.Equal("Error", (string)desk.Site.Order(1008)["Status"]);
            Assert.DoesNotContain(desk.Site.Orders, o => (string)o["LockedBy"] == "packer1");
            Assert.Contains("Warning: Errors in this Batch: Error Printing following Orders :1008", desk.Dialogs);

            // Aisles in order, the orders of unknown or mixed aisles after the last aisle that takes them,
            // then the delayed orders, then fraud and BFPO.
            var sheets = new DirectoryInfo(desk.Main.pdfPath).GetFiles().OrderBy(f => f.LastWriteTimeUtc).Select(f => Path.GetFileNameWithoutExtension(f.Name))
                .Where(n => n.StartsWith("coversheet") || n.EndsWith("pickingsheet")).ToList();
            Assert.Equal(new[]
            {
                "coversheet-sectors-a-b", "1001-pickingsheet",
                "coversheet-sectors-c-d", "1002-pickingsheet", "1017-pickingsheet", "1009-pickingsheet",
                "coversheet-potential-fraud", "1003-pickingsheet", "1004-pickingsheet",
                "coversheet-sectors-g-h", "1015-pickingsheet",
                "1007-pickingsheet",
                "coversheet-", "1005-pickingsheet", "1006-pickingsheet"
            }, sheets);
        }
    }
}
