/*
 * Runs the main window of an order-processing desktop tool. The constructor makes the per-user
 * data folders and the shared LiteDB connection, and Main_Load then checks for updates and the
 * user token, cleans up, fills each tab through Repository and starts the order sync. Sync and
 * printing run on thread-pool tasks and post their follow-up work back to the UI thread with
 * BeginInvoke. The static instance and the small show/edit/return members let other code drive the
 * controls, and several of them marshal to the UI thread themselves. Scanner keystrokes are
 * collected into Scanner.barcodeInput and handed to it on Enter.
 */
using EmbeddedDataAccess.Repositories;
using FenbeTec.Classes;
using FenbeTec.Models;
using FenbeTec.Services;
using IDataAccess.Models;
using LiteDB;
using Newtonsoft.Json;
using PelneTix.RalviLio.Core.Facades;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace FenbeTec
{
    /// <summary>
    /// The main window: processing, unprocessed, warnings, scanning and settings tabs.
    /// </summary>
    public partial class Main : Form
    {
        /// <summary>
        /// The tab an order is printed from.
        /// </summary>
        public enum Tab
        {
            Unproc,
            Warning,
            Single
        }

        /// <summary>
        /// The running main window.
        /// </summary>
        public static Main instance;

        /// <summary>
        /// Built in the constructor. The Shared connection type lets several repositories open the
        /// same LiteDB file one operation at a time.
        /// </summary>
        public ConnectionString dbPath;
        public string pdfPath;
        public string tmpPath;
        public string logPath;
        public SettingsRepository settingRepo;
        public SyncingOrderService syncService;
        public Scanner scanHandler;
        public bool SyncingOrders;
        public bool orderSyncWaiting;
        /// <summary>
        /// UpdateOrderCount shows only the count that carries this id and drops counts carrying any
        /// other id.
        /// </summary>
        public Guid latestCountId;
        /// <summary>
        /// btnPrint_Click starts a print only when this is above zero.
        /// </summary>
        public int CurrentlySelected;
        /// <summary>
        /// tmrTextDisappearDelay_Tick clears this label's text. Null means there is nothing to
        /// blank out.
        /// </summary>
        public Label LabelToBlankOut;

        /// <summary>
        /// Holds one entry per tag group, in load order. AllSelectedTagCompoundsJson reads the
        /// ticked boxes from here.
        /// </summary>
        private readonly List<TagCheckboxGroup> tagGroups = new List<TagCheckboxGroup>();
        /// <summary>
        /// Holds the run started by btnPrint_Click, so the cancel button can reach it. It stays
        /// null until the first print.
        /// </summary>
        private Print printing;

        public Main()
        {
            // Set before InitializeComponent, so any code that reaches Main.instance during
            // control setup already sees this form.
            instance = this;
            InitializeComponent();

            // The folder sits under local application data and is named after the configured
            // instance name. The pdf, tmp and logs folders and data.db all live inside it.
            var dataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Facades.Config.InstanceName);
            pdfPath = Path.Combine(dataFolder, "pdf");
            tmpPath = Path.Combine(dataFolder, "tmp");
            logPath = Path.Combine(dataFolder, "logs");
            foreach (var folder in new[] { pdfPath, tmpPath, logPath })
            {
                // CreateDirectory does nothing when the folder already exists, so files from
                // earlier runs are kept on each start.
                Directory.CreateDirectory(folder);
            }
            dbPath = new ConnectionString(Path.Combine(dataFolder, "data.db")) { Connection = ConnectionType.Shared };
            // The settings repository is opened with the user token stored in the application
            // settings.
            settingRepo = new SettingsRepository(dbPath, Properties.Settings.Default.UserToken);

            // Index 0, "Not Set", is the choice that applies no standard shipping override.
            comboBoxStdShipOverride.Items.AddRange(new object[] { "Not Set", "Royal Mail Tracked 24", "Royal Mail Tracked 48" });
            // The empty first entry allows no printer to be chosen. The tray lists then hold only
            // their own empty entry.
            printersChoice.Items.Add("");
            foreach (string printer in PrinterSettings.InstalledPrinters)
            {
                printersChoice.Items.Add(printer);
            }
        }

        /// <summary>
        /// Update check and sign-in, then the tabs are filled and the sync starts.
        /// </summary>
        private void Main_Load(object sender, EventArgs e)
        {
            // The update check and token check run before any repository or tab setup.
            Helpers.App.CheckForUpdate();
            Cache.Set("AppVersion", Assembly.GetExecutingAssembly().GetName().Version.ToString());
            Helpers.User.CheckUserToken();

            syncService = new SyncingOrderService();
            // These handlers fire each time a list is rebound, so SoundOnAdd hooks every new bound
            // list. They are attached here, before the Scanner exists and the scanning tab is
            // refreshed, so bindings made from this point on get their sound.
            completedScanList.DataSourceChanged += (s, a) => SoundOnAdd(completedScanList, ScanHelper.MakeSuccessSound);
            errorScanList.DataSourceChanged += (s, a) => SoundOnAdd(errorScanList, ScanHelper.MakeErrorSound);
            scanHandler = new Scanner();
            // Old files and database entries are cleaned up before the tabs are filled, so the
            // grids do not list what is about to go.
            Repository.cleanupOldFiles();
            Repository.cleanupDb();

            Repository.RefreshSettingsTab();
            SetMainVisualHelps();
            Repository.setupProcessedGridView();
            Repository.setupUnprocessedGridView();
            Repository.refreshScanningTab();
            LoadTagGroups();

            // The first sync runs on the thread pool. ContinueWith runs whether or not the sync
            // throws, and BeginInvoke posts the unprocessed-tab refresh to the UI thread without
            // blocking the pool thread.
            Task.Run(() => syncService.SyncOrders()).ContinueWith(t => BeginInvoke((Action)Repository.RefreshUnprocessedTab));
            // Later syncs come from tmrSync_Tick.
            tmrSync.Start();
        }

        /// <summary>
        /// A group box of check boxes per tag group, a box per tag compound.
        /// </summary>
        private void LoadTagGroups()
        {
            // If loading fails partway, the error is logged and any groups added before the
            // failure stay on screen.
            try
            {
                var tagRepo = new TagRepository(dbPath, Properties.Settings.Default.UserToken);
                foreach (var group in tagRepo.TagData)
                {
                    var box = new GroupBox { Text = group.Type, AutoSize = true };
                    var panel = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Dock = DockStyle.Fill };
                    var tagGroup = new TagCheckboxGroup { TagGroup = group, CheckBoxes = new List<CheckBox>() };
                    foreach (var compound in group.TagCompounds)
                    {
                        // Tag holds the compound id as a boxed int. AllSelectedTagCompoundsJson
                        // casts it back with (int).
                        var check = new CheckBox { Text = compound.Title, Tag = compound.TagCompoundId, AutoSize = true };
                        // Every tick or untick refreshes the processing tab, so the selection
                        // count follows the chosen tags.
                        check.CheckedChanged += (s, a) => UpdateTagSelection();
                        tagGroup.CheckBoxes.Add(check);
                        panel.Controls.Add(check);
                    }
                    box.Controls.Add(panel);
                    tagGroupsPanel.Controls.Add(box);
                    tagGroups.Add(tagGroup);
                }
            }
            catch (Exception ex)
            {
                Log.Error("Tag groups could not be loaded", ex);
            }
        }

        /// <summary>
        /// The ids of the ticked tag compounds, as a JSON list.
        /// </summary>
        public string AllSelectedTagCompoundsJson =>
            JsonConvert.SerializeObject(tagGroups.SelectMany(g => g.CheckBoxes).Where(c => c.Checked).Select(c => (int)c.Tag).ToList());

        private void UpdateTagSelection()
        {
            Repository.RefreshProcessingTab();
        }

        /// <summary>
        /// Shows a count unless a newer count was asked for meanwhile. Called off the UI thread.
        /// </summary>
        public void UpdateOrderCount(IOrdersCounts counts, Guid countId)
        {
            // Example: counts A and then B are requested, so latestCountId is B. If A's result
            // arrives after that, it returns here unshown.
            if (countId != latestCountId)
            {
                return;
            }
            // Invoke blocks the calling thread until the UI has taken the Downladable count.
            Invoke((Action)(() => Repository.UpdateSelectionCount(counts.Downladable)));
        }

        public void startCountLoader()
        {
            lblCountLoader.Visible = true;
        }

        public void stopCountLoader()
        {
            lblCountLoader.Visible = false;
        }

        public void editLblCurrentSelectionCount(string text)
        {
            lblCurrentSelectionCount.Text = text;
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            // Nothing happens unless a positive number to print is set and at least one order is
            // selected.
            if (PrintHelper.getNumberToPrint() <= 0 || CurrentlySelected <= 0)
            {
                return;
            }
            // Each run gets a new Print. Replacing the field lets cancel reach the current run.
            printing = new Print();
            btnPrint.Enabled = false;
            btnCancelPrint.Enabled = true;
            // processPrinting runs on the thread pool. The continuation runs on the UI thread
            // whether or not it threw; it logs any AggregateException and always restores the
            // buttons and refreshes the tab.
            Task.Run(() => printing.processPrinting()).ContinueWith(t => BeginInvoke((Action)(() =>
            {
                if (t.Exception != null)
                {
                    Log.Error("Printing failed", t.Exception);
                }
                btnPrint.Enabled = true;
                btnCancelPrint.Enabled = false;
                lblPrintProgress.Text = "";
                Repository.RefreshProcessingTab();
            })));
        }

        private void btnCancelPrint_Click(object sender, EventArgs e)
        {
            // The running Print is expected to read this flag. Disabling the button allows one
            // cancel per run.
            printing.stopRequested = true;
            btnCancelPrint.Enabled = false;
        }

        /// <summary>
        /// Runs an action on the UI thread of the cancel button.
        /// </summary>
        public void InvokeBtnCancelPrint(Action action)
        {
            // Control.Invoke blocks until the action has run on the button's UI thread.
            btnCancelPrint.Invoke(action);
        }

        public void ShowPrintProgress(int current, int total)
        {
            lblPrintProgress.Text = "Printing " + current + " of " + total;
        }

        /// <summary>
        /// One dialog, its icon after its status; safe from any thread.
        /// </summary>
        public void ShowDialog(string title, MessageBoxStatus status, string message)
        {
            // When called from a worker thread, this calls itself again on the UI thread and
            // returns, so MessageBox.Show always runs on the UI thread.
            if (InvokeRequired)
            {
                Invoke((Action)(() => ShowDialog(title, status, message)));
                return;
            }
            // Success maps to the Information icon and Warning to the Warning icon. Every other
            // status gets the Error icon.
            var icon = status == MessageBoxStatus.Success ? MessageBoxIcon.Information : status == MessageBoxStatus.Warning ? MessageBoxIcon.Warning : MessageBoxIcon.Error;
            MessageBox.Show(this, message, title, MessageBoxButtons.OK, icon);
        }

        /// <summary>
        /// The dialog of a single order's print, then the tab it came from is shown as not printing.
        /// </summary>
        public void ShowDialogSwitch(string title, MessageBoxStatus status, string message, Tab tab)
        {
            ShowDialog(title, status, message);
            // Tab.Single, and any other value, falls through to the single-order button.
            if (tab == Tab.Unproc)
            {
                ShowAsNotPrintingUnproc();
            }
            else if (tab == Tab.Warning)
            {
                ShowAsNotPrintingWarning();
            }
            else
            {
                ShowAsNotPrintingSingle();
            }
        }

        /// <summary>
        /// Each ShowAsPrinting method disables its control and puts the order id in its text. The
        /// matching ShowAsNotPrinting method restores it.
        /// </summary>
        public void ShowAsPrintingUnproc(int orderId)
        {
            dgvUnprocessed.Enabled = false;
            tabUnprocessed.Text = "Unprocessed (printing " + orderId + ")";
        }

        public void ShowAsNotPrintingUnproc()
        {
            dgvUnprocessed.Enabled = true;
            tabUnprocessed.Text = "Unprocessed";
        }

        public void ShowAsPrintingWarning(int orderId)
        {
            dgvWarnings.Enabled = false;
            tabWarnings.Text = "Warnings (printing " + orderId + ")";
        }

        public void ShowAsNotPrintingWarning()
        {
            dgvWarnings.Enabled = true;
            tabWarnings.Text = "Warnings";
        }

        public void ShowAsPrintingSingle(int orderId)
        {
            btnReprintSingle.Enabled = false;
            btnReprintSingle.Text = "Printing " + orderId;
        }

        public void ShowAsNotPrintingSingle()
        {
            btnReprintSingle.Enabled = true;
            btnReprintSingle.Text = "Print order";
        }

        private void btnReprintSingle_Click(object sender, EventArgs e)
        {
            // An id that is not a whole number is ignored without a message.
            if (int.TryParse(txtSingleOrderId.Text.Trim(), out var orderId))
            {
                new Print().ReprintOrder(orderId, Tab.Single);
            }
        }

        private void tmrSync_Tick(object sender, EventArgs e)
        {
            // Each tick starts another sync on the thread pool. The task is not awaited and its
            // result is not observed.
            Task.Run(() => syncService.SyncOrders());
        }

        /// <summary>
        /// Binds the warnings grid; safe from any thread.
        /// </summary>
        public void refreshOrdersWarnings(SortableBindingList<ParcelWrapperForTable> orders)
        {
            // Rebinds on the UI thread when called from elsewhere, since a grid's DataSource may
            // only be set there.
            if (InvokeRequired)
            {
                Invoke((Action)(() => refreshOrdersWarnings(orders)));
                return;
            }
            dgvWarnings.DataSource = orders;
        }

        /// <summary>
        /// Uses the same UI-thread marshalling as refreshOrdersWarnings.
        /// </summary>
        public void editLblWarnings(string text)
        {
            if (InvokeRequired)
            {
                Invoke((Action)(() => editLblWarnings(text)));
                return;
            }
            lblWarnings.Text = text;
        }

        private void UnprocessedFilter_TextChanged(object sender, EventArgs e)
        {
            Repository.RefreshUnprocessedTab();
        }

        private void warningFilter_TextChanged(object sender, EventArgs e)
        {
            Repository.RefreshWarningGrid();
        }

        private void btnShowUnprocessed_Click(object sender, EventArgs e)
        {
            Repository.RefreshUnprocessedTab();
        }

        private void btnShowProcessed_Click(object sender, EventArgs e)
        {
            Repository.RefreshProcessedTab();
        }

        private void dgvUnprocessed_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            GridButtonClick(dgvUnprocessed, e, Tab.Unproc);
        }

        private void dgvWarnings_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            GridButtonClick(dgvWarnings, e, Tab.Warning);
        }

        /// <summary>
        /// The row buttons that Repository.setup...GridView adds: edit parcel data, reset to
        /// pending, reprint and view error; the lists are listed again after each.
        /// </summary>
        private void GridButtonClick(DataGridView grid, DataGridViewCellEventArgs e, Tab tab)
        {
            // A header click gives RowIndex -1, and clicks outside button columns are ignored.
            // Neither case reaches the refresh below.
            if (e.RowIndex < 0 || !(grid.Columns[e.ColumnIndex] is DataGridViewButtonColumn))
            {
                return;
            }
            // Each row is bound to a ParcelWrapperForTable, so the clicked row's order data comes
            // from its bound item.
            var row = (ParcelWrapperForTable)grid.Rows[e.RowIndex].DataBoundItem;
            try
            {
                // The case is chosen by column name. An unknown name does nothing, but the lists
                // are still refreshed.
                switch (grid.Columns[e.ColumnIndex].Name)
                {
                    case "btnEditParcel":
                        new EditParcel(row.ID, row.address).ShowDialog(this);
                        break;
                    case "btnResetPending":
                        OrderHelper.setOrderStatusTo(PelneTix.RalviLio.Core.Enums.OrderStatus.Unprocessed, row.ID, false);
                        break;
                    case "btnReprint":
                        new Print().ReprintOrder(row.ID, tab);
                        break;
                    case "btnParcelError":
                        // Shows empty text when the row has no parcel or the parcel has no
                        // message.
                        MessageBox.Show(this, row.parcel?.ErrorMessage ?? "", "Order " + row.ID + " error");
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.Error("Order " + row.ID + " could not be changed", ex);
                ShowDialog("Order " + row.ID, MessageBoxStatus.Error, ex.Message);
            }
            // Both lists are refreshed after every button, because any of the actions can move an
            // order between them.
            Repository.RefreshUnprocessedTab();
            Repository.RefreshWarningGrid();
        }

        #region Scanning

        /// <summary>
        /// Starts or stops listening; from a batch review it starts a new batch and listens.
        /// </summary>
        private void btnListen_Click(object sender, EventArgs e)
        {
            // Reviewing an older batch cannot resume listening on it. It is reset and listening
            // starts on a new batch.
            if (scanHandler.isOlderBatch)
            {
                scanHandler.resetBatch();
                scanHandler.scanningMode = true;
            }
            else
            {
                scanHandler.scanningMode = !scanHandler.scanningMode;
            }
            // Drops any partly typed barcode, so a new session never continues an old one.
            scanHandler.barcodeInput = "";
            // BarcodeScanInputInitialised follows the new listening state.
            scanHandler.BarcodeScanInputInitialised = scanHandler.scanningMode;
            Repository.refreshScanningTab();
        }

        /// <summary>
        /// Plays the sound when an item is added to the list.
        /// </summary>
        private static void SoundOnAdd(ListBox list, Action sound)
        {
            // Only IBindingList sources raise ListChanged. Any other data source gets no sound.
            if (list.DataSource is IBindingList items)
            {
                items.ListChanged += (s, a) =>
                {
                    // Only additions play the sound. Removals and resets stay silent.
                    if (a.ListChangedType == ListChangedType.ItemAdded)
                    {
                        sound();
                    }
                };
            }
        }

        private void btnResetBatch_Click(object sender, EventArgs e)
        {
            scanHandler.resetBatch();
            Repository.refreshScanningTab();
        }

        /// <summary>
        /// Lists the stored batches; the chosen one is loaded for review.
        /// </summary>
        private void btnBatchList_Click(object sender, EventArgs e)
        {
            // Owner is set and the main form disabled while the batch list is shown modally.
            var batchList = new BatchList { Owner = this };
            Enabled = false;
            batchList.ShowDialog(this);
            // A selectedInt of 0 means no batch was chosen, so the current batch stays loaded.
            if (batchList.selectedInt != 0)
            {
                scanHandler.loadOlderBatch(batchList.selectedInt);
            }
            Repository.refreshScanningTab();
        }

        /// <summary>
        /// Keys only count as scans while the scanning tab is selected. The null check covers keys
        /// that arrive before Main_Load creates the Scanner.
        /// </summary>
        private bool IsListening => scanHandler != null && scanHandler.scanningMode && mainTabs.SelectedTab == tabScanning;

        /// <summary>
        /// While listening, the scanner's keystrokes (digits, then Enter) make one scan.
        /// </summary>
        private void Main_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Control characters, Enter included, are left to ProcessCmdKey. Handled stops the
            // printable characters from reaching the focused control.
            if (IsListening && !char.IsControl(e.KeyChar))
            {
                e.Handled = true;
                scanHandler.barcodeInput += e.KeyChar;
            }
        }

        /// <summary>
        /// While listening, Enter ends the scan, whichever control has the focus.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // ProcessCmdKey runs before the focused control sees the key. Returning true below
            // swallows Enter while listening.
            if (keyData != Keys.Return || !IsListening)
            {
                return base.ProcessCmdKey(ref msg, keyData);
            }
            // The input is read and cleared before processing, so the next scan starts empty.
            // Example: keys 1, 2, 3 and then Enter call ProcessScan("123").
            var scan = scanHandler.barcodeInput;
            scanHandler.barcodeInput = "";
            // An Enter with nothing collected is swallowed without a sound or a scan.
            if (!string.IsNullOrEmpty(scan))
            {
                ScanHelper.MakeClickSound();
                scanHandler.ProcessScan(scan);
            }
            return true;
        }

        public void editBtnListen(string text)
        {
            btnListen.Text = text;
        }

        public void changeBtnListenForeColor(Color color)
        {
            btnListen.ForeColor = color;
        }

        public void changeBtnListenBackColor(Color color)
        {
            btnListen.BackColor = color;
        }

        #endregion

        #region Settings

        private void btnSaveSettings_Click(object sender, EventArgs e)
        {
            Repository.saveSettings();
        }

        /// <summary>
        /// The trays of the chosen printer; none is a valid answer.
        /// </summary>
        private void printersChoice_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Settings are read first, so the saved tray names can be selected again once the
            // lists are rebuilt.
            var settings = settingRepo.Get();
            // Every tray list starts with the empty entry, which stands for no tray.
            foreach (var choice in new[] { pickingTrayChoices, labelTrayChoices, aisleTrayChoices })
            {
                choice.Items.Clear();
                choice.Items.Add("");
            }
            if (printersChoice.SelectedItem != null)
            {
                // PaperSources lists the trays of the printer named in PrinterName.
                var printer = new PrinterSettings { PrinterName = (string)printersChoice.SelectedItem };
                foreach (PaperSource source in printer.PaperSources)
                {
                    foreach (var choice in new[] { pickingTrayChoices, labelTrayChoices, aisleTrayChoices })
                    {
                        // All three lists get the same trays in the same order.
                        choice.Items.Add(source.SourceName);
                    }
                }
            }
            // A null saved name falls back to the empty entry.
            pickingTrayChoices.SelectedItem = settings.PickingTrayName ?? "";
            labelTrayChoices.SelectedItem = settings.LabelTrayName ?? "";
            aisleTrayChoices.SelectedItem = settings.AisleTrayName ?? "";
        }

        /// <summary>
        /// These return the text boxes' raw text, unparsed.
        /// </summary>
        public string returnTxtLastCheckedDateValue()
        {
            return txtLastCheckedDate.Text;
        }

        public string returnTxtLastCheckedTimeValue()
        {
            return txtLastCheckedTime.Text;
        }

        public string returnTxtBoxWeightValue()
        {
            return txtBoxWeight.Text;
        }

        public string returnTxtExpressEnforcedValue()
        {
            return txtExpressEnforced.Text;
        }

        public void editTxtLastCheckedDate(string text)
        {
            txtLastCheckedDate.Text = text;
        }

        public void editTxtLastCheckedTime(string text)
        {
            txtLastCheckedTime.Text = text;
        }

        public void editTxtBoxWeight(string text)
        {
            txtBoxWeight.Text = text;
        }

        public void editTxtExpressEnforced(string text)
        {
            txtExpressEnforced.Text = text;
        }

        public void editLblNotification(string text)
        {
            lblNotification.Text = text;
        }

        public Label returnLblNotification()
        {
            return lblNotification;
        }

        /// <summary>
        /// Blanks out the label that was last animated.
        /// </summary>
        public void tmrTextDisappearDelay_Tick(object sender, EventArgs e)
        {
            // Stopping first makes the timer fire once for each Start.
            tmrTextDisappearDelay.Stop();
            if (LabelToBlankOut != null)
            {
                LabelToBlankOut.Text = "";
            }
        }

        /// <summary>
        /// Shows whether the courier test mode is on.
        /// </summary>
        public void SetMainVisualHelps()
        {
            // The label and the window title both follow Helpers.Courier.TestMode.
            lblTestMode.Visible = Helpers.Courier.TestMode;
            Text = Helpers.Courier.TestMode ? "FenbeTec - COURIER TEST MODE" : "FenbeTec";
        }

        #endregion
    }
}
