/*
 * Static helpers that drive the single Main form through Main.instance: they set up grid button
 * columns, save and reload settings, fill the order grids, restyle the scanning button and delete
 * old files and orders. Each repository is built from Main.instance.dbPath and the saved
 * UserToken, and each data refresh opens a fresh one. Data flows one way: repository rows are
 * wrapped as ParcelWrapperForTable, put in a sortable binding list and bound to a grid.
 * saveSettings writes the row, then reloads the settings tab from storage, then starts the timer
 * that blanks the notification label.
 */
using IDataAccess.Models;
using LiteDB;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using EmbeddedDataAccess.Repositories;
using FenbeTec.Helpers;
using FenbeTec.Classes;
using PelneTix.RalviLio.Core.Interfaces;
using PelneTix.RalviLio.Core.Facades;
using PelneTix.RalviLio.Core.Enums;
using System.ComponentModel;
using PelneTix.RalviLio.Core;

namespace FenbeTec
{
    public static class Repository
    {
        /// <summary>
        /// Adds four button columns to dgvWarnings. Each column shows its Text on every row because
        /// UseColumnTextForButtonValue is true, and its Name identifies the column. The properties
        /// are set after Add on the same column object, so they still take effect.
        /// </summary>
        public static void setupUnprocessedGridView()
        {
            DataGridViewButtonColumn btnEdit = new DataGridViewButtonColumn();
            Main.instance.dgvWarnings.Columns.Add(btnEdit);
            btnEdit.HeaderText = "";
            btnEdit.Text = "Edit parcel data";
            btnEdit.Name = "btnEditParcel";
            btnEdit.UseColumnTextForButtonValue = true;

            DataGridViewButtonColumn btnReset = new DataGridViewButtonColumn();
            Main.instance.dgvWarnings.Columns.Add(btnReset);
            btnReset.HeaderText = "";
            btnReset.Text = "Reset to pending";
            btnReset.Name = "btnResetPending";
            btnReset.UseColumnTextForButtonValue = true;

            DataGridViewButtonColumn btnPrint = new DataGridViewButtonColumn();
            Main.instance.dgvWarnings.Columns.Add(btnPrint);
            btnPrint.HeaderText = "";
            btnPrint.Text = "Reprint";
            btnPrint.Name = "btnReprint";
            btnPrint.UseColumnTextForButtonValue = true;

            DataGridViewButtonColumn btnVw = new DataGridViewButtonColumn();
            Main.instance.dgvWarnings.Columns.Add(btnVw);
            btnVw.HeaderText = "";
            btnVw.Text = "View Error";
            btnVw.Name = "btnParcelError";
            btnVw.UseColumnTextForButtonValue = true;

            // Button columns start out NotSortable. This loop turns on Automatic sorting for every
            // column in the grid, including any columns that were there before.
            foreach (DataGridViewColumn col in Main.instance.dgvWarnings.Columns)
                col.SortMode = DataGridViewColumnSortMode.Automatic;
        }

        /// <summary>
        /// Adds the same four button columns to dgvUnprocessed. Columns are appended each time, so
        /// a second call adds a second set of buttons.
        /// </summary>
        public static void setupProcessedGridView()
        {
            DataGridViewButtonColumn btnEdit = new DataGridViewButtonColumn();
            Main.instance.dgvUnprocessed.Columns.Add(btnEdit);
            btnEdit.HeaderText = "";
            btnEdit.Text = "Edit parcel data";
            btnEdit.Name = "btnEditParcel";
            btnEdit.UseColumnTextForButtonValue = true;

            DataGridViewButtonColumn btnReset = new DataGridViewButtonColumn();
            Main.instance.dgvUnprocessed.Columns.Add(btnReset);
            btnReset.HeaderText = "";
            btnReset.Text = "Reset to pending";
            btnReset.Name = "btnResetPending";
            btnReset.UseColumnTextForButtonValue = true;

            DataGridViewButtonColumn btnPrint = new DataGridViewButtonColumn();
            Main.instance.dgvUnprocessed.Columns.Add(btnPrint);
            btnPrint.HeaderText = "";
            btnPrint.Text = "Reprint";
            btnPrint.Name = "btnReprint";
            btnPrint.UseColumnTextForButtonValue = true;

            DataGridViewButtonColumn btnVw = new DataGridViewButtonColumn();
            Main.instance.dgvUnprocessed.Columns.Add(btnVw);
            btnVw.HeaderText = "";
            btnVw.Text = "View Error";
            btnVw.Name = "btnParcelError";
            btnVw.UseColumnTextForButtonValue = true;

            foreach (DataGridViewColumn col in Main.instance.dgvUnprocessed.Columns)
                col.SortMode = DataGridViewColumnSortMode.Automatic;
        }

        /// <summary>
        /// The date and time boxes are joined with a space and parsed as one DateTime, and both
        /// weight boxes are parsed as decimals in the current culture. Only when all three parse is
        /// the stored settings row loaded, overwritten from the form controls and written back. In
        /// both cases the notification label gets a message and the blank-out timer starts.
        /// </summary>
        public static void saveSettings()
        {
            DateTime dtLastOrderCheck;
            decimal weightValue;
            decimal weightExpressedValue;

            // try to validate inputs
            bool isDateTimeOk = DateTime.TryParse(Main.instance.returnTxtLastCheckedDateValue() + " " + Main.instance.returnTxtLastCheckedTimeValue(), out dtLastOrderCheck);
            bool isWeightOk = decimal.TryParse(Main.instance.returnTxtBoxWeightValue(), out weightValue);
            bool isExpressedWeightOk = decimal.TryParse(Main.instance.returnTxtExpressEnforcedValue(), out weightExpressedValue);

            // A single bad field rejects the whole save. No checkbox or combo choice is written
            // either, and the form keeps the unsaved values on screen.
            if (isDateTimeOk && isWeightOk && isExpressedWeightOk)
            {
                // get settings row
                var settingRepo = new SettingsRepository(Main.instance.dbPath, Properties.Settings.Default.UserToken);
                var settings = settingRepo.Get();

                // edit values
                settings.LastOrdersSync = dtLastOrderCheck;
                settings.BoxAndPackagingWeight = weightValue;
                settings.ForceExpressedWeight = weightExpressedValue;
                // std method checkboxes
                settings.StdShipOverride = (string)Main.instance.comboBoxStdShipOverride.SelectedItem;
                settings.UseRoyalmailForExpress = Main.instance.chkUseRMForExpress.Checked;
                settings.UseRmV3 = Main.instance.useRmV3.Checked;
                settings.UseLogging = Main.instance.logginCheckBox.Checked;
                settings.ManualLabels = Main.instance.manualLabelsCheckBox.Checked;
                settings.CourierTestMode = Main.instance.courierTestAccount.Checked;
                settings.UsePrinter = Main.instance.usePrinterCheckBox.Checked;
                settings.AllowDatabaseChanges = Main.instance.allowDbChangesCheckBox.Checked;
                settings.PrinterName = (string)Main.instance.printersChoice.SelectedItem;
                // The three tray names are written here, but RefreshSettingsTab does not set these
                // combos from the stored row.
                settings.PickingTrayName = (string)Main.instance.pickingTrayChoices.SelectedItem;
                settings.LabelTrayName = (string)Main.instance.labelTrayChoices.SelectedItem;
                settings.AisleTrayName = (string)Main.instance.aisleTrayChoices.SelectedItem;

                // update settings
                settingRepo.Update(settings);

                // refresh settings tab
                RefreshSettingsTab();

                // show happy label
                Main.instance.editLblNotification("New Settings Saved Successfully");

                // Courier.TestMode is static state copied from the saved flag, so later code that
                // reads it sees the new value straight away.
                Courier.TestMode = settings.CourierTestMode;
                Main.instance.SetMainVisualHelps();
            }
            else
            {
                // show sad label
                Main.instance.editLblNotification("Can't save - incorrect date & time or integer format!!!");
            }
            // animate label
            Main.instance.LabelToBlankOut = Main.instance.returnLblNotification();
            startTmrTextDisappearDelay();
        }

        public static void startTmrTextDisappearDelay()
        {
            // we will animate textboxes now
            Main.instance.tmrTextDisappearDelay.Enabled = true;
            Main.instance.tmrTextDisappearDelay.Start();
            // The tick handler is taken off before it is added, so it stays subscribed once however often settings are saved.
            Main.instance.tmrTextDisappearDelay.Tick -= new System.EventHandler(Main.instance.tmrTextDisappearDelay_Tick);
            Main.instance.tmrTextDisappearDelay.Tick += new System.EventHandler(Main.instance.tmrTextDisappearDelay_Tick);
        }

        public static void RefreshSettingsTab()
        {
            // The date is written with ToShortDateString and the time in 24-hour HH:mm:ss.
            // saveSettings joins the two boxes back together, so the value round-trips as long as
            // the culture stays the same.
            var settings = Main.instance.settingRepo.Get();

            // print Settings
            Main.instance.editTxtLastCheckedDate(settings.LastOrdersSync.ToShortDateString());
            Main.instance.editTxtLastCheckedTime(settings.LastOrdersSync.ToString("HH:mm:ss"));
            Main.instance.editTxtExpressEnforced(settings.ForceExpressedWeight.ToString());
            Main.instance.editTxtBoxWeight(settings.BoxAndPackagingWeight.ToString());
            Main.instance.chkUseRMForExpress.Checked = settings.UseRoyalmailForExpress;
            Main.instance.useRmV3.Checked = settings.UseRmV3;
            Main.instance.comboBoxStdShipOverride.SelectedItem = settings.StdShipOverride ?? "Not Set";
            Main.instance.logginCheckBox.Checked = settings.UseLogging;
            Main.instance.manualLabelsCheckBox.Checked = settings.ManualLabels;
            Main.instance.courierTestAccount.Checked = settings.CourierTestMode;
            Main.instance.usePrinterCheckBox.Checked = settings.UsePrinter;
            Main.instance.allowDbChangesCheckBox.Checked = settings.AllowDatabaseChanges;
            Main.instance.printersChoice.SelectedItem = settings.PrinterName;

            // DoEvents processes pending window messages, so the updated controls repaint before
            // this method returns.
            Application.DoEvents();
        }

        /// <summary>
        /// Keeps non-complete orders that either carry a warning or are RequiresAttention. The
        /// filter matches anywhere in the Id text; for example, "12" keeps Ids 12, 312 and 1200.
        /// The tab label is set from the filtered list, so a filter that matches nothing blanks the
        /// label even when warnings exist.
        /// </summary>
        public static void RefreshWarningGrid()
        {
            // get any non complete with warning
            var repo = new OrderRepository(Main.instance.dbPath, Properties.Settings.Default.UserToken);
            List<IOrder> validOrders = repo.GetNonComplete().Where(lod => lod.HasWarning || lod.Status == OrderStatus.RequiresAttention).ToList();
            string filter = Main.instance.warningFilter.Text;
            if (!string.IsNullOrEmpty(filter))
            {
                validOrders = validOrders.Where(o => o.Id.ToString().Contains(filter)).ToList();
            }
            if (validOrders.Any())
            {
                // this is label which tells you something in the tab on next tab page bit
                Main.instance.editLblWarnings("There are orders in the Warnings Tab");
            }
            else
            {
                // blank label
                Main.instance.editLblWarnings("");
            }
            // An exception while wrapping or binding is logged as fatal and swallowed, so the
            // caller carries on.
            try
            {
                SortableBindingList<Models.ParcelWrapperForTable> bindingList = new SortableBindingList<Models.ParcelWrapperForTable>();
                foreach (IOrder wv in validOrders)
                {
                    bindingList.Add(new Models.ParcelWrapperForTable(wv));
                }
                Main.instance.refreshOrdersWarnings(bindingList);
            }
            catch (Exception ex)
            {
                Log.Fatal(ex);
            }
        }

        /// <summary>
        /// Each call stores a new Guid in latestCountId and hands a captured copy to
        /// UpdateOrderCount along with the result. This lets that method compare the copy with
        /// latestCountId when several count workers overlap.
        /// </summary>
        public static void RefreshProcessingTab()
        {
            // set id
            Main.instance.latestCountId = Guid.NewGuid();
            Guid countId = Main.instance.latestCountId;

            Main.instance.startCountLoader();
            Main.instance.editLblCurrentSelectionCount("Currently Selected : 🔄");

            var countWorker = new BackgroundWorker()
            {
                WorkerReportsProgress = true,
            };

            // DoWork runs on a thread-pool thread, so the remote count query and the
            // UpdateOrderCount call both happen off the UI thread.
            countWorker.DoWork += (object sender2, DoWorkEventArgs args) =>
            {
                var repo = new OrderRepository(Main.instance.dbPath, Properties.Settings.Default.UserToken);
                // get counts
                var result = repo.GetRemoteCounts(Main.instance.AllSelectedTagCompoundsJson);
                Main.instance.UpdateOrderCount(result, countId);
            };
            countWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Keeps every non-complete order except RequiresAttention. An order that has a warning but
        /// another status therefore appears both here and in the warnings grid.
        /// </summary>
        public static void RefreshUnprocessedTab()
        {
            // get any non complete 
            var repo = new OrderRepository(Main.instance.dbPath, Properties.Settings.Default.UserToken);
            List<IOrder> validOrders = repo.GetNonComplete().Where(lod => lod.Status != OrderStatus.RequiresAttention).ToList();
            string filter = Main.instance.UnprocessedFilter.Text;
            if (!string.IsNullOrEmpty(filter))
            {
                validOrders = validOrders.Where(o => o.Id.ToString().Contains(filter)).ToList();
            }
            try
            {
                SortableBindingList<Models.ParcelWrapperForTable> bindingList = new SortableBindingList<Models.ParcelWrapperForTable>();
                foreach (IOrder wv in validOrders)
                {
                    bindingList.Add(new Models.ParcelWrapperForTable(wv));
                }
                // The new binding list replaces the grid's DataSource outright, which drops any
                // sort order the user had applied.
                Main.instance.dgvUnprocessed.DataSource = bindingList;
            }
            catch (Exception ex)
            {
                Log.Fatal(ex);
            }
        }

        /// <summary>
        /// The listen button has three states. During an older batch it is goldenrod and no count
        /// is read. With pending scans it turns green while listening and indian red otherwise,
        /// with the count appended; for example, 5 pending and not listening reads "Start Listening
        /// Mode (5)". With none pending it turns light gray and shows no count.
        /// </summary>
        public static void refreshScanningTab()
        {
            // get number of bulk items to be scanned
            int toScans = 0;

            // dont do calculation if in a batch
            if (!Main.instance.scanHandler.isOlderBatch)
            {
                var repo = new OrderRepository(Main.instance.dbPath, Properties.Settings.Default.UserToken);
                toScans = repo.GetPendingCount();
                if (toScans > 0)
                {
                    Main.instance.changeBtnListenBackColor(Main.instance.scanHandler.scanningMode ? Color.Green : Color.IndianRed);
                    Main.instance.changeBtnListenForeColor(Color.White);
                    Main.instance.editBtnListen((Main.instance.scanHandler.scanningMode ? "Stop Listening Mode" : "Start Listening Mode") + " (" + toScans.ToString() + ")");
                }
                else
                {
                    Main.instance.changeBtnListenBackColor(Color.LightGray);
                    Main.instance.changeBtnListenForeColor(Color.Black);
                    Main.instance.editBtnListen(Main.instance.scanHandler.scanningMode ? "Stop Listening Mode" : "Start Listening Mode");
                }
            }
            else
            {
                Main.instance.changeBtnListenBackColor(Color.Goldenrod);
                Main.instance.changeBtnListenForeColor(Color.White);
                Main.instance.editBtnListen("Leave Batch Review and start Listening Mode");
            }
        }

        /// <summary>
        /// Passes 200 to GetCompleted and binds the result to dgvUnprocessed, the same grid
        /// RefreshUnprocessedTab fills, so whichever method runs last decides what that grid shows.
        /// Exceptions here are not caught.
        /// </summary>
        public static void RefreshProcessedTab()
        {
            // get latest completed
            var repo = new OrderRepository(Main.instance.dbPath, Properties.Settings.Default.UserToken);
            var validOrders = repo.GetCompleted(200);
            SortableBindingList<Models.ParcelWrapperForTable> bindingList = new SortableBindingList<Models.ParcelWrapperForTable>();
            foreach (IOrder wv in validOrders)
            {
                bindingList.Add(new Models.ParcelWrapperForTable(wv));
            }

            Main.instance.dgvUnprocessed.DataSource = bindingList;
        }

        /// <summary>
        /// Shows the count and stops the loader started by RefreshProcessingTab.
        /// </summary>
        public static void UpdateSelectionCount(int count)
        {
            Main.instance.CurrentlySelected = count;
            Main.instance.editLblCurrentSelectionCount("Currently Selected : " + count.ToString());
            Main.instance.stopCountLoader();
        }

        /// <summary>
        /// Collects top-level files from pdfPath and tmpPath and every file under logPath,
        /// including subfolders. If any of the three folders is missing, Directory.GetFiles throws
        /// before anything is deleted.
        /// </summary>
        public static void cleanupOldFiles()
        {
            // cleanup all files over 10 days old
            List<string> fileNames = Directory.GetFiles(Main.instance.pdfPath).ToList();
            fileNames.AddRange(Directory.GetFiles(Main.instance.tmpPath).ToList());
            fileNames.AddRange(Directory.GetFiles(Main.instance.logPath, "*", SearchOption.AllDirectories).ToList());
            foreach (var filename in fileNames)
            {
                FileInfo fi = new FileInfo(filename);
                // DateTime.Now is read again for each file. A file qualifies once its local
                // creation time is at or before the same moment ten days ago; for example, one
                // created exactly ten days ago to the second is deleted.
                if (fi.CreationTime <= DateTime.Now.AddDays(-10))
                {
                    // A locked file is logged and left for a later cleanup; the other files are still deleted.
                    try
                    {
                        fi.Delete();
                    }
                    catch (Exception ex)
                    {
                        Log.Exception(ex);
                    }
                }
            }
        }

        public static void cleanupDb()
        {
            // setup repository
            OrderRepository orderRepository = new OrderRepository(Main.instance.dbPath, Properties.Settings.Default.UserToken);
            orderRepository.CleanupOrders();
        }

        /// <summary>
        /// Sorts by key in four steps. Entries with a non-empty Item1 come first, because false
        /// orders before true. Then they are ordered by Item1, then by Item2, then by the first
        /// item's Name, and orders with no items use "1" as that last key. For example, ("A",2),
        /// ("",1), ("A",1) comes out as ("A",1), ("A",2), ("",1).
        /// </summary>
        public static List<KeyValuePair<(string, int), IOrder>> getOrderedList(List<KeyValuePair<(string, int), IOrder>> items)
        {
            return items.OrderBy(o => string.IsNullOrEmpty(o.Key.Item1)).ThenBy(o => o.Key.Item1).ThenBy(o => o.Key.Item2).ThenBy(o => o.Value.Items == null || !o.Value.Items.Any() ? "1" : o.Value.Items.First().Name).ToList();
        }
    }
}
