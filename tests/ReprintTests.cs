/*
 * Drives single-order actions through the shared desk fixture and checks both the site's order
 * record and the desk's windows afterwards. The actions are reprinting, editing parcel data,
 * viewing a parcel error and resetting to pending. Each test runs its steps inside desk.Run. It
 * answers pop-ups through desk.Answer and reads the recorded messages from desk.Dialogs. Whatever
 * a test changes on the shared fixture, such as the blank-label box or the dialog answer, it
 * restores in a finally block so later tests start from the default state.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FenbeTec;
using Xunit;

namespace Tests
{
    /// <summary>
    /// One order at a time: reprint, edit parcel data, reset to pending and view error.
    /// </summary>
    [Collection("Core")]
    public class ReprintTests : IClassFixture<Desk>
    {
        /// <summary>
        /// One Desk instance is shared by every test in this class, and the "Core" collection keeps
        /// these classes from running in parallel against it.
        /// </summary>
        private readonly Desk desk;

        public ReprintTests(Desk desk) => this.desk = desk;

        [Fact]
        public void Reprint_APrintedOrderKeepsItsStatusAndWritesItsSheets() => desk.Run(() =>
        {
            desk.Dialogs.Clear();
            // Eight labels fill two sheets; the second holds the last name and message, then blank slots to fifteen.
            var item = desk.Site.Order(1011)["Items"][0];
            ((Newtonsoft.Json.Linq.JArray)desk.Site.Order(1011)["Items"]).Add(Enumerable.Range(0, 7).Select(i => item.DeepClone()));
            new Print().ReprintOrder(1011, Main.Tab.Unproc);

            Assert.Equal("Printed", (string)desk.Site.Order(1011)["Status"]);
            Assert.Null((string)desk.Site.Order(1011)["LockedBy"]);
            Assert.True(File.Exists(Path.Combine(desk.Main.pdfPath, "1011-pickingsheet.pdf")));
            // ") Tj" is the PDF text-showing operator. Splitting with option 0 (None) keeps empty
            // pieces, so the piece count minus one is the number of text runs on the second sheet:
            // ten expected.
            Assert.Equal(2 + 8, File.ReadAllText(Path.Combine(desk.Main.pdfPath, "1011-labelsheet-2.pdf")).Split(new[] { ") Tj" }, 0).Length - 1);
            Assert.Equal(new[] { "Your order has been reprinted: " }, desk.Dialogs);
            Assert.True(desk.Main.dgvUnprocessed.Enabled);

            // Blank label: declining for an order that has its label frees the order.
            desk.Dialogs.Clear();
            desk.Main.blankLabel.Checked = true;
            // Presses No when the dialog has one, accepting a mnemonic ampersand in its text, and
            // otherwise just closes it so the run cannot hang on an open window.
            desk.Answer = dialog =>
            {
                var no = dialog.Controls.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == "No");
                if (no != null) no.PerformClick(); else dialog.Close();
            };
            try
            {
                new Print().ReprintOrder(1011, Main.Tab.Unproc);
            }
            finally
            {
                // Restored in finally so a failing reprint does not leave later tests printing
                // blank labels or pressing No.
                desk.Main.blankLabel.Checked = false;
                desk.Answer = dialog => dialog.Close();
            }
            Assert.Equal(new[] { "Would you like to proceed with reprinting without a label?: Order 1011 has already been printed successfully with a label." }, desk.Dialogs);
            Assert.Null((string)desk.Site.Order(1011)["LockedBy"]);
        });

        [Fact]
        public void Reprint_AnUnknownOrAnotherUsersOrderGivesItsDialog() => desk.Run(() =>
        {
            desk.Dialogs.Clear();
            // The unknown id goes through the processing tab's textbox and button. The other two
            // calls go straight to ReprintOrder, so the three dialogs arrive in call order.
            desk.Control<TextBox>("txtSingleOrderId").Text = "9999";
            desk.ShowTab("tabProcessing");
            desk.Control<Button>("btnReprintSingle").PerformClick();
            new Print().ReprintOrder(1014, Main.Tab.Warning);
            new Print().ReprintOrder(1010, Main.Tab.Warning);

            Assert.Equal(new[] { "Unrecognised OrderId: Please check you enter the correct number", "Order in use by another app: Please check you enter the correct number", "Order not reprinted: This order is RequiresAttention" }, desk.Dialogs);
            Assert.True(desk.Main.dgvWarnings.Enabled);
            // The refused reprint must leave another user's lock on 1014 untouched.
            Assert.Equal("packer2", (string)desk.Site.Order(1014)["LockedBy"]);
            Assert.True(desk.Control<Button>("btnReprintSingle").Enabled);
        });

        [Fact]
        public void EditParcelData_ReachesTheWebsiteAndClearsTheNameWarning() => desk.Run(() =>
        {
            desk.Answer = dialog =>
            {
                var edit = (EditParcel)dialog;
                edit.Controls.Find("firstNameTxt", true).OfType<TextBox>().Single().Text = "Isla";
                edit.Controls.Find("lastNameTxt", true).OfType<TextBox>().Single().Text = "Moss";
                edit.Controls.Find("saveBtn", true).OfType<Button>().Single().PerformClick();
            };
            try
            {
                // The grid is refreshed first so it has a row for 1009 whose edit button can be
                // clicked.
                Repository.RefreshWarningGrid();
                desk.ClickRowButton(desk.Main.dgvWarnings, 1009, "btnEditParcel");
            }
            finally
            {
                desk.Answer = dialog => dialog.Close();
            }

            Assert.Equal("Isla", (string)desk.Site.Order(1009)["ShippingAddress"]["FirstName"]);
            Assert.False(desk.Orders.GetNonComplete().Single(o => o.Id == 1009).HasWarning);
            Assert.DoesNotContain(1009, Desk.Ids(desk.Main.dgvWarnings));
        });

        [Fact]
        public void RowButtons_ViewTheParcelErrorAndResetTheOrderToPending() => desk.Run(() =>
        {
            desk.Dialogs.Clear();
            Repository.RefreshUnprocessedTab();
            desk.ClickRowButton(desk.Main.dgvUnprocessed, 1012, "btnParcelError");
            desk.ClickRowButton(desk.Main.dgvUnprocessed, 1012, "btnResetPending");

            Assert.Equal(new[] { "Order 1012 error: Postcode not recognised by the courier" }, desk.Dialogs);
            Assert.Equal("Unprocessed", (string)desk.Site.Order(1012)["Status"]);
            // The status is read only when 1012 shows in the unprocessed grid. Otherwise the value
            // is null and the assertion fails.
            Assert.Equal("Unprocessed", Desk.Ids(desk.Main.dgvUnprocessed).Contains(1012) ? desk.Orders.GetNonComplete().Single(o => o.Id == 1012).Status.ToString() : null);
        });
    }
}
