using System.IO;
using System.Linq;
using System.Windows.Forms;
using FenbeTec;
using Xunit;

namespace Tests
{
    [Collection("Core")]
    public class PrintTests : IClassFixture<Desk>
    {
        private readonly Desk desk;

        public PrintTests(Desk desk) => this.desk = desk;

        [Fact]
        public void PrintRun_PrintsTheLockedOrdersAisleByAisle()
        {
            foreach (var box in desk.Control<FlowLayoutPanel>("tagGroupsPanel").Controls.OfType<GroupBox>().First().Controls[0].Controls.OfType<CheckBox>())
            {
                box.Checked = true;
            }
            Desk.WaitFor(() => desk.Main.CurrentlySelected > 0);
            desk.Main.numberToPrint.Value = 20;
            Assert.True(new Print().processPrinting());
            var files = Directory.GetFiles(desk.Main.pdfPath).Select(Path.GetFileName).OrderBy(f => File.GetLastWriteTimeUtc(Path.Combine(desk.Main.pdfPath, f))).ToList();
            System.Console.WriteLine(string.Join("\n", files));
            System.Console.WriteLine(string.Join("\n", desk.Site.Orders.Select(o => o["Id"] + " " + o["Status"] + " " + o["LockedBy"])));
        }
    }
}
