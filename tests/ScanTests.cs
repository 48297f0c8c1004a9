/*
 * Exercises barcode scanning and the start-up clean-up against the shared desk fixture. Scans are
 * fed in as keystrokes plus Enter through the form's own non-public key handlers. The tests wait
 * on scanHandler.isProcessing between scans because a scan is still being handled after the call
 * returns. The batch part then starts a new batch and reloads the stored one through the batch
 * list dialog. The clean-up test ages a file and a local order record by hand, then checks that
 * the two clean-up calls remove only the aged ones.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EmbeddedDataAccess.Repositories;
using FenbeTec;
using IDataAccess.Models;
using LiteDB;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The scanning tab and the start-up clean-up.
    /// </summary>
    [Collection("Core")]
    public class ScanTests : IClassFixture<Desk>
    {
        private readonly Desk desk;

        public ScanTests(Desk desk) => this.desk = desk;

        /// <summary>
        /// Types as the barcode scanner's keyboard wedge does: the digits, then Enter.
        /// </summary>
        private void Scan(string value)
        {
            // OnKeyPress is protected on Control, so reflection is the only way to raise it on the
            // form without a real keyboard. Each character is sent on its own.
            var onKeyPress = typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance);
            foreach (var key in value)
            {
                onKeyPress.Invoke(desk.Main, new object[] { new KeyPressEventArgs(key) });
            }
            // ProcessCmdKey receives an empty Message; only the Return key value is supplied.
            typeof(Main).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(desk.Main, new object[] { new Message(), Keys.Return });
        }

        /// <summary>
        /// Each entry shows as "id message", so a completed scan with no error reads "1011 " with a
        /// trailing space.
        /// </summary>
        private static string[] Items(ListBox list) => list.Items.Cast<IBatchItem>().Select(i => i.OrderId + " " + i.ErrorMessage).ToArray();

        [Fact]
        public void Listening_CompletesPrintedOrdersListsTheOthersAsErrorsAndKeepsTheBatch() => desk.Run(() =>
        {
            desk.ShowTab("tabScanning");
            desk.Control<Button>("btnListen").PerformClick();
            Assert.True(desk.Main.scanHandler.scanningMode);
            Assert.Equal("Stop Listening Mode (1)", desk.Control<Button>("btnListen").Text);

            Scan("1011");
            // The second 1011 is sent before waiting, so it arrives while the first is still
            // processing and lands in the error list as a duplicate.
            Scan("1011");
            Desk.WaitFor(() => !desk.Main.scanHandler.isProcessing);
            Scan("1005");
            Desk.WaitFor(() => !desk.Main.scanHandler.isProcessing);
            // A value with a letter is refused with a dialog and never reaches either list.
            Scan("10x5");

            Assert.Equal(new[] { "1011 " }, Items(desk.Main.completedScanList));
            Assert.Equal(new[] { "1011 Order scanned twice so ignore second time", "1005 Order is not set to Printed so it can not be Completed" }, Items(desk.Main.errorScanList));
            Assert.Contains("Sorry this orderid is not valid", string.Join(";", desk.Dialogs));
            Assert.Equal("Complete", (string)desk.Site.Order(1011)["Status"]);
            Assert.Null((string)desk.Site.Order(1011)["LockedBy"]);
            Assert.Null((string)desk.Site.Order(1005)["LockedBy"]);

            // A new batch, then the stored one is chosen in the batch list and loaded for review.
            desk.Control<Button>("btnResetBatch").PerformClick();
            Assert.Empty(desk.Main.completedScanList.Items);
            using (var list = new BatchList())
            {
                // The new batch holds nothing yet, so the batch list leaves it out: an empty batch has nothing to review.
                Assert.DoesNotContain((List<IBatch>)list.Controls.Find("batchesList", true).OfType<ListBox>().Single().DataSource, b => b.BatchItems == null || b.BatchItems.Count == 0);
            }
            // The stored batch is the one with three items: 1011, the duplicate 1011 and 1005. The
            // rejected 10x5 is not among them.
            var stored = new BatchScanningRepository(desk.Main.dbPath, "desk-token-1").getAll().Single(b => b.BatchItems != null && b.BatchItems.Count == 3);
            desk.Answer = dialog =>
            {
                if (!(dialog is BatchList)) { dialog.Close(); return; }
                dialog.Controls.Find("batchesList", true).OfType<ListBox>().Single().SelectedValue = stored.Id;
                dialog.Controls.Find("viewBatchBtn", true).OfType<Button>().Single().PerformClick();
            };
            try
            {
                // Not while a scan of the new batch is processing: it would finish against the stored batch.
                Scan("1016");
                desk.Control<Button>("btnBatchList").PerformClick();
                // Opening the batch list while 1016 is still processing is refused with this
                // dialog, so the second click below happens only after the wait.
                Assert.Contains(": Batch still processing please wait it fininishes", desk.Dialogs);
                Desk.WaitFor(() => !desk.Main.scanHandler.isProcessing);
                Assert.Equal(new[] { "1016 Order is Cancelled, if you want to proceed with that order please set it back to printed or pending" }, Items(desk.Main.errorScanList));
                desk.Control<Button>("btnBatchList").PerformClick();
            }
            finally
            {
                desk.Answer = dialog => dialog.Close();
            }
            Assert.True(desk.Main.Enabled);
            Assert.Equal(new[] { "1011 " }, Items(desk.Main.completedScanList));
            // The reloaded batch shows the stored batch's two errors, not 1016's, which belongs to
            // the new batch.
            Assert.Equal(2, desk.Main.errorScanList.Items.Count);
            Assert.Equal("Leave Batch Review and start Listening Mode", desk.Control<Button>("btnListen").Text);
        });

        [Fact]
        public void CleanUp_DropsOldFilesAndOldCompletedOrders() => desk.Run(() =>
        {
            var old = Path.Combine(desk.Main.pdfPath, "old.pdf");
            var recent = Path.Combine(desk.Main.pdfPath, "recent.pdf");
            File.WriteAllText(old, "");
            File.WriteAllText(recent, "");
            // Both timestamps are moved eleven days back, while the recent file keeps its current
            // times as the control.
            File.SetCreationTime(old, DateTime.Now.AddDays(-11));
            File.SetLastWriteTime(old, DateTime.Now.AddDays(-11));
            desk.Site.Order(1013)["LastUpdated"] = DateTime.Now;
            desk.Main.syncService.SyncOrdersOverwrite();
            Repository.RefreshProcessedTab();
            Assert.Contains(1013, Desk.Ids(desk.Main.dgvUnprocessed));
            // The local record is aged directly in the database file, after the overwrite sync has
            // stored it. Disposing the database before the clean-up calls releases the file for
            // the repository.
            using (var db = new LiteDatabase(desk.Main.dbPath))
            {
                var orders = db.GetCollection<EmbeddedDataAccess.Models.Order>("Orders");
                var completed = orders.FindById(1013);
                completed.LastUpdated = DateTime.Now.AddDays(-11);
                orders.Update(completed);
            }

            Repository.cleanupOldFiles();
            Repository.cleanupDb();

            Assert.False(File.Exists(old));
            Assert.True(File.Exists(recent));
            // GetCompleted(200) is used to look through completed orders and confirm the aged 1013
            // is gone.
            Assert.DoesNotContain(desk.Orders.GetCompleted(200), o => o.Id == 1013);
        });
    }
}
