namespace FenbeTec
{
    partial class Main
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mainTabs = new System.Windows.Forms.TabControl();
            this.tabProcessing = new System.Windows.Forms.TabPage();
            this.tabUnprocessed = new System.Windows.Forms.TabPage();
            this.tabWarnings = new System.Windows.Forms.TabPage();
            this.tabScanning = new System.Windows.Forms.TabPage();
            this.tabSettings = new System.Windows.Forms.TabPage();
            this.tagGroupsPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.lblCurrentSelectionCount = new System.Windows.Forms.Label();
            this.lblCountLoader = new System.Windows.Forms.Label();
            this.lblNumberToPrint = new System.Windows.Forms.Label();
            this.numberToPrint = new System.Windows.Forms.TextBox();
            this.btnPrint = new System.Windows.Forms.Button();
            this.btnCancelPrint = new System.Windows.Forms.Button();
            this.lblPrintProgress = new System.Windows.Forms.Label();
            this.highlightedSheetCheckBox = new System.Windows.Forms.CheckBox();
            this.blankLabel = new System.Windows.Forms.CheckBox();
            this.rdoBoth = new System.Windows.Forms.RadioButton();
            this.rdoLabelsOnly = new System.Windows.Forms.RadioButton();
            this.rdoPickSheetsOnly = new System.Windows.Forms.RadioButton();
            this.lblSingleOrder = new System.Windows.Forms.Label();
            this.txtSingleOrderId = new System.Windows.Forms.TextBox();
            this.btnReprintSingle = new System.Windows.Forms.Button();
            this.lblWarnings = new System.Windows.Forms.Label();
            this.lblTestMode = new System.Windows.Forms.Label();
            this.lblUnprocessedFilter = new System.Windows.Forms.Label();
            this.UnprocessedFilter = new System.Windows.Forms.TextBox();
            this.btnShowUnprocessed = new System.Windows.Forms.Button();
            this.btnShowProcessed = new System.Windows.Forms.Button();
            this.dgvUnprocessed = new System.Windows.Forms.DataGridView();
            this.lblWarningFilter = new System.Windows.Forms.Label();
            this.warningFilter = new System.Windows.Forms.TextBox();
            this.dgvWarnings = new System.Windows.Forms.DataGridView();
            this.btnListen = new System.Windows.Forms.Button();
            this.btnResetBatch = new System.Windows.Forms.Button();
            this.btnBatchList = new System.Windows.Forms.Button();
            this.lblcurrentScanList = new System.Windows.Forms.Label();
            this.currentScanList = new System.Windows.Forms.ListBox();
            this.lblcompletedScanList = new System.Windows.Forms.Label();
            this.completedScanList = new System.Windows.Forms.ListBox();
            this.lblerrorScanList = new System.Windows.Forms.Label();
            this.errorScanList = new System.Windows.Forms.ListBox();
            this.lblTxtLastCheckedDate = new System.Windows.Forms.Label();
            this.txtLastCheckedDate = new System.Windows.Forms.TextBox();
            this.lblTxtLastCheckedTime = new System.Windows.Forms.Label();
            this.txtLastCheckedTime = new System.Windows.Forms.TextBox();
            this.lblTxtBoxWeight = new System.Windows.Forms.Label();
            this.txtBoxWeight = new System.Windows.Forms.TextBox();
            this.lblTxtExpressEnforced = new System.Windows.Forms.Label();
            this.txtExpressEnforced = new System.Windows.Forms.TextBox();
            this.lblComboBoxStdShipOverride = new System.Windows.Forms.Label();
            this.comboBoxStdShipOverride = new System.Windows.Forms.ComboBox();
            this.lblPrintersChoice = new System.Windows.Forms.Label();
            this.printersChoice = new System.Windows.Forms.ComboBox();
            this.lblPickingTrayChoices = new System.Windows.Forms.Label();
            this.pickingTrayChoices = new System.Windows.Forms.ComboBox();
            this.lblLabelTrayChoices = new System.Windows.Forms.Label();
            this.labelTrayChoices = new System.Windows.Forms.ComboBox();
            this.lblAisleTrayChoices = new System.Windows.Forms.Label();
            this.aisleTrayChoices = new System.Windows.Forms.ComboBox();
            this.chkUseRMForExpress = new System.Windows.Forms.CheckBox();
            this.useRmV3 = new System.Windows.Forms.CheckBox();
            this.logginCheckBox = new System.Windows.Forms.CheckBox();
            this.manualLabelsCheckBox = new System.Windows.Forms.CheckBox();
            this.courierTestAccount = new System.Windows.Forms.CheckBox();
            this.usePrinterCheckBox = new System.Windows.Forms.CheckBox();
            this.allowDbChangesCheckBox = new System.Windows.Forms.CheckBox();
            this.btnSaveSettings = new System.Windows.Forms.Button();
            this.lblNotification = new System.Windows.Forms.Label();
            this.tmrTextDisappearDelay = new System.Windows.Forms.Timer(this.components);
            this.tmrSync = new System.Windows.Forms.Timer(this.components);
            this.mainTabs.SuspendLayout();
            this.tabProcessing.SuspendLayout();
            this.tabUnprocessed.SuspendLayout();
            this.tabWarnings.SuspendLayout();
            this.tabScanning.SuspendLayout();
            this.tabSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvUnprocessed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvWarnings)).BeginInit();
            this.SuspendLayout();
            // 
            // mainTabs
            // 
            this.mainTabs.Controls.Add(this.tabProcessing);
            this.mainTabs.Controls.Add(this.tabUnprocessed);
            this.mainTabs.Controls.Add(this.tabWarnings);
            this.mainTabs.Controls.Add(this.tabScanning);
            this.mainTabs.Controls.Add(this.tabSettings);
            this.mainTabs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTabs.Name = "mainTabs";
            this.mainTabs.TabIndex = 0;
            // 
            // tabProcessing
            // 
            this.tabProcessing.Controls.Add(this.tagGroupsPanel);
            this.tabProcessing.Controls.Add(this.lblCurrentSelectionCount);
            this.tabProcessing.Controls.Add(this.lblCountLoader);
            this.tabProcessing.Controls.Add(this.lblNumberToPrint);
            this.tabProcessing.Controls.Add(this.numberToPrint);
            this.tabProcessing.Controls.Add(this.btnPrint);
            this.tabProcessing.Controls.Add(this.btnCancelPrint);
            this.tabProcessing.Controls.Add(this.lblPrintProgress);
            this.tabProcessing.Controls.Add(this.highlightedSheetCheckBox);
            this.tabProcessing.Controls.Add(this.blankLabel);
            this.tabProcessing.Controls.Add(this.rdoBoth);
            this.tabProcessing.Controls.Add(this.rdoLabelsOnly);
            this.tabProcessing.Controls.Add(this.rdoPickSheetsOnly);
            this.tabProcessing.Controls.Add(this.lblSingleOrder);
            this.tabProcessing.Controls.Add(this.txtSingleOrderId);
            this.tabProcessing.Controls.Add(this.btnReprintSingle);
            this.tabProcessing.Controls.Add(this.lblWarnings);
            this.tabProcessing.Controls.Add(this.lblTestMode);
            this.tabProcessing.Padding = new System.Windows.Forms.Padding(3);
            this.tabProcessing.UseVisualStyleBackColor = true;
            this.tabProcessing.Name = "tabProcessing";
            this.tabProcessing.TabIndex = 0;
            this.tabProcessing.Text = "Processing";
            // 
            // tabUnprocessed
            // 
            this.tabUnprocessed.Controls.Add(this.lblUnprocessedFilter);
            this.tabUnprocessed.Controls.Add(this.UnprocessedFilter);
            this.tabUnprocessed.Controls.Add(this.btnShowUnprocessed);
            this.tabUnprocessed.Controls.Add(this.btnShowProcessed);
            this.tabUnprocessed.Controls.Add(this.dgvUnprocessed);
            this.tabUnprocessed.Padding = new System.Windows.Forms.Padding(3);
            this.tabUnprocessed.UseVisualStyleBackColor = true;
            this.tabUnprocessed.Name = "tabUnprocessed";
            this.tabUnprocessed.TabIndex = 1;
            this.tabUnprocessed.Text = "Unprocessed";
            // 
            // tabWarnings
            // 
            this.tabWarnings.Controls.Add(this.lblWarningFilter);
            this.tabWarnings.Controls.Add(this.warningFilter);
            this.tabWarnings.Controls.Add(this.dgvWarnings);
            this.tabWarnings.Padding = new System.Windows.Forms.Padding(3);
            this.tabWarnings.UseVisualStyleBackColor = true;
            this.tabWarnings.Name = "tabWarnings";
            this.tabWarnings.TabIndex = 2;
            this.tabWarnings.Text = "Warnings";
            // 
            // tabScanning
            // 
            this.tabScanning.Controls.Add(this.btnListen);
            this.tabScanning.Controls.Add(this.btnResetBatch);
            this.tabScanning.Controls.Add(this.btnBatchList);
            this.tabScanning.Controls.Add(this.lblcurrentScanList);
            this.tabScanning.Controls.Add(this.currentScanList);
            this.tabScanning.Controls.Add(this.lblcompletedScanList);
            this.tabScanning.Controls.Add(this.completedScanList);
            this.tabScanning.Controls.Add(this.lblerrorScanList);
            this.tabScanning.Controls.Add(this.errorScanList);
            this.tabScanning.Padding = new System.Windows.Forms.Padding(3);
            this.tabScanning.UseVisualStyleBackColor = true;
            this.tabScanning.Name = "tabScanning";
            this.tabScanning.TabIndex = 3;
            this.tabScanning.Text = "Scanning";
            // 
            // tabSettings
            // 
            this.tabSettings.Controls.Add(this.lblTxtLastCheckedDate);
            this.tabSettings.Controls.Add(this.txtLastCheckedDate);
            this.tabSettings.Controls.Add(this.lblTxtLastCheckedTime);
            this.tabSettings.Controls.Add(this.txtLastCheckedTime);
            this.tabSettings.Controls.Add(this.lblTxtBoxWeight);
            this.tabSettings.Controls.Add(this.txtBoxWeight);
            this.tabSettings.Controls.Add(this.lblTxtExpressEnforced);
            this.tabSettings.Controls.Add(this.txtExpressEnforced);
            this.tabSettings.Controls.Add(this.lblComboBoxStdShipOverride);
            this.tabSettings.Controls.Add(this.comboBoxStdShipOverride);
            this.tabSettings.Controls.Add(this.lblPrintersChoice);
            this.tabSettings.Controls.Add(this.printersChoice);
            this.tabSettings.Controls.Add(this.lblPickingTrayChoices);
            this.tabSettings.Controls.Add(this.pickingTrayChoices);
            this.tabSettings.Controls.Add(this.lblLabelTrayChoices);
            this.tabSettings.Controls.Add(this.labelTrayChoices);
            this.tabSettings.Controls.Add(this.lblAisleTrayChoices);
            this.tabSettings.Controls.Add(this.aisleTrayChoices);
            this.tabSettings.Controls.Add(this.chkUseRMForExpress);
            this.tabSettings.Controls.Add(this.useRmV3);
            this.tabSettings.Controls.Add(this.logginCheckBox);
            this.tabSettings.Controls.Add(this.manualLabelsCheckBox);
            this.tabSettings.Controls.Add(this.courierTestAccount);
            this.tabSettings.Controls.Add(this.usePrinterCheckBox);
            this.tabSettings.Controls.Add(this.allowDbChangesCheckBox);
            this.tabSettings.Controls.Add(this.btnSaveSettings);
            this.tabSettings.Controls.Add(this.lblNotification);
            this.tabSettings.Padding = new System.Windows.Forms.Padding(3);
            this.tabSettings.UseVisualStyleBackColor = true;
            this.tabSettings.Name = "tabSettings";
            this.tabSettings.TabIndex = 4;
            this.tabSettings.Text = "Settings";
            // 
            // tagGroupsPanel
            // 
            this.tagGroupsPanel.AutoScroll = true;
            this.tagGroupsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tagGroupsPanel.Location = new System.Drawing.Point(8, 8);
            this.tagGroupsPanel.Name = "tagGroupsPanel";
            this.tagGroupsPanel.Size = new System.Drawing.Size(960, 330);
            this.tagGroupsPanel.TabIndex = 0;
            // 
            // lblCurrentSelectionCount
            // 
            this.lblCurrentSelectionCount.AutoSize = true;
            this.lblCurrentSelectionCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.lblCurrentSelectionCount.Location = new System.Drawing.Point(8, 350);
            this.lblCurrentSelectionCount.Name = "lblCurrentSelectionCount";
            this.lblCurrentSelectionCount.TabIndex = 1;
            this.lblCurrentSelectionCount.Text = "Currently Selected : 0";
            // 
            // lblCountLoader
            // 
            this.lblCountLoader.AutoSize = true;
            this.lblCountLoader.Visible = false;
            this.lblCountLoader.Location = new System.Drawing.Point(300, 354);
            this.lblCountLoader.Name = "lblCountLoader";
            this.lblCountLoader.TabIndex = 2;
            this.lblCountLoader.Text = "Counting...";
            // 
            // lblNumberToPrint
            // 
            this.lblNumberToPrint.AutoSize = true;
            this.lblNumberToPrint.Location = new System.Drawing.Point(8, 392);
            this.lblNumberToPrint.Name = "lblNumberToPrint";
            this.lblNumberToPrint.TabIndex = 3;
            this.lblNumberToPrint.Text = "Number to print";
            // 
            // numberToPrint
            // 
            this.numberToPrint.Location = new System.Drawing.Point(120, 390);
            this.numberToPrint.Name = "numberToPrint";
            this.numberToPrint.Size = new System.Drawing.Size(80, 22);
            this.numberToPrint.TabIndex = 4;
            this.numberToPrint.Text = "0";
            // 
            // btnPrint
            // 
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Location = new System.Drawing.Point(210, 386);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(110, 30);
            this.btnPrint.TabIndex = 5;
            this.btnPrint.Text = "Print";
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnCancelPrint
            // 
            this.btnCancelPrint.Enabled = false;
            this.btnCancelPrint.UseVisualStyleBackColor = true;
            this.btnCancelPrint.Location = new System.Drawing.Point(330, 386);
            this.btnCancelPrint.Name = "btnCancelPrint";
            this.btnCancelPrint.Size = new System.Drawing.Size(110, 30);
            this.btnCancelPrint.TabIndex = 6;
            this.btnCancelPrint.Text = "Cancel";
            this.btnCancelPrint.Click += new System.EventHandler(this.btnCancelPrint_Click);
            // 
            // lblPrintProgress
            // 
            this.lblPrintProgress.AutoSize = true;
            this.lblPrintProgress.Location = new System.Drawing.Point(450, 392);
            this.lblPrintProgress.Name = "lblPrintProgress";
            this.lblPrintProgress.TabIndex = 7;
            this.lblPrintProgress.Text = "";
            // 
            // highlightedSheetCheckBox
            // 
            this.highlightedSheetCheckBox.AutoSize = true;
            this.highlightedSheetCheckBox.Checked = true;
            this.highlightedSheetCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.highlightedSheetCheckBox.Location = new System.Drawing.Point(8, 430);
            this.highlightedSheetCheckBox.Name = "highlightedSheetCheckBox";
            this.highlightedSheetCheckBox.TabIndex = 8;
            this.highlightedSheetCheckBox.Text = "Highlighted picking sheets";
            // 
            // blankLabel
            // 
            this.blankLabel.AutoSize = true;
            this.blankLabel.Location = new System.Drawing.Point(220, 430);
            this.blankLabel.Name = "blankLabel";
            this.blankLabel.TabIndex = 9;
            this.blankLabel.Text = "Blank label";
            // 
            // rdoBoth
            // 
            this.rdoBoth.AutoSize = true;
            this.rdoBoth.Checked = true;
            this.rdoBoth.Location = new System.Drawing.Point(8, 460);
            this.rdoBoth.Name = "rdoBoth";
            this.rdoBoth.TabIndex = 10;
            this.rdoBoth.Text = "Labels and pick sheets";
            // 
            // rdoLabelsOnly
            // 
            this.rdoLabelsOnly.AutoSize = true;
            this.rdoLabelsOnly.Location = new System.Drawing.Point(200, 460);
            this.rdoLabelsOnly.Name = "rdoLabelsOnly";
            this.rdoLabelsOnly.TabIndex = 11;
            this.rdoLabelsOnly.Text = "Labels only";
            // 
            // rdoPickSheetsOnly
            // 
            this.rdoPickSheetsOnly.AutoSize = true;
            this.rdoPickSheetsOnly.Location = new System.Drawing.Point(330, 460);
            this.rdoPickSheetsOnly.Name = "rdoPickSheetsOnly";
            this.rdoPickSheetsOnly.TabIndex = 12;
            this.rdoPickSheetsOnly.Text = "Pick sheets only";
            // 
            // lblSingleOrder
            // 
            this.lblSingleOrder.AutoSize = true;
            this.lblSingleOrder.Location = new System.Drawing.Point(8, 496);
            this.lblSingleOrder.Name = "lblSingleOrder";
            this.lblSingleOrder.TabIndex = 13;
            this.lblSingleOrder.Text = "Order id";
            // 
            // txtSingleOrderId
            // 
            this.txtSingleOrderId.Location = new System.Drawing.Point(120, 493);
            this.txtSingleOrderId.Name = "txtSingleOrderId";
            this.txtSingleOrderId.Size = new System.Drawing.Size(100, 22);
            this.txtSingleOrderId.TabIndex = 14;
            // 
            // btnReprintSingle
            // 
            this.btnReprintSingle.UseVisualStyleBackColor = true;
            this.btnReprintSingle.Location = new System.Drawing.Point(230, 489);
            this.btnReprintSingle.Name = "btnReprintSingle";
            this.btnReprintSingle.Size = new System.Drawing.Size(110, 30);
            this.btnReprintSingle.TabIndex = 15;
            this.btnReprintSingle.Text = "Print order";
            this.btnReprintSingle.Click += new System.EventHandler(this.btnReprintSingle_Click);
            // 
            // lblWarnings
            // 
            this.lblWarnings.AutoSize = true;
            this.lblWarnings.ForeColor = System.Drawing.Color.Red;
            this.lblWarnings.Location = new System.Drawing.Point(8, 530);
            this.lblWarnings.Name = "lblWarnings";
            this.lblWarnings.TabIndex = 16;
            this.lblWarnings.Text = "";
            // 
            // lblTestMode
            // 
            this.lblTestMode.AutoSize = true;
            this.lblTestMode.ForeColor = System.Drawing.Color.DarkOrange;
            this.lblTestMode.Visible = false;
            this.lblTestMode.Location = new System.Drawing.Point(450, 530);
            this.lblTestMode.Name = "lblTestMode";
            this.lblTestMode.TabIndex = 17;
            this.lblTestMode.Text = "COURIER TEST MODE";
            // 
            // lblUnprocessedFilter
            // 
            this.lblUnprocessedFilter.AutoSize = true;
            this.lblUnprocessedFilter.Location = new System.Drawing.Point(8, 12);
            this.lblUnprocessedFilter.Name = "lblUnprocessedFilter";
            this.lblUnprocessedFilter.TabIndex = 0;
            this.lblUnprocessedFilter.Text = "Order id";
            // 
            // UnprocessedFilter
            // 
            this.UnprocessedFilter.Location = new System.Drawing.Point(80, 9);
            this.UnprocessedFilter.Name = "UnprocessedFilter";
            this.UnprocessedFilter.Size = new System.Drawing.Size(120, 22);
            this.UnprocessedFilter.TabIndex = 1;
            this.UnprocessedFilter.TextChanged += new System.EventHandler(this.UnprocessedFilter_TextChanged);
            // 
            // btnShowUnprocessed
            // 
            this.btnShowUnprocessed.UseVisualStyleBackColor = true;
            this.btnShowUnprocessed.Location = new System.Drawing.Point(220, 5);
            this.btnShowUnprocessed.Name = "btnShowUnprocessed";
            this.btnShowUnprocessed.Size = new System.Drawing.Size(140, 30);
            this.btnShowUnprocessed.TabIndex = 2;
            this.btnShowUnprocessed.Text = "Unprocessed";
            this.btnShowUnprocessed.Click += new System.EventHandler(this.btnShowUnprocessed_Click);
            // 
            // btnShowProcessed
            // 
            this.btnShowProcessed.UseVisualStyleBackColor = true;
            this.btnShowProcessed.Location = new System.Drawing.Point(370, 5);
            this.btnShowProcessed.Name = "btnShowProcessed";
            this.btnShowProcessed.Size = new System.Drawing.Size(140, 30);
            this.btnShowProcessed.TabIndex = 3;
            this.btnShowProcessed.Text = "Latest completed";
            this.btnShowProcessed.Click += new System.EventHandler(this.btnShowProcessed_Click);
            // 
            // dgvUnprocessed
            // 
            this.dgvUnprocessed.AllowUserToAddRows = false;
            this.dgvUnprocessed.AllowUserToDeleteRows = false;
            this.dgvUnprocessed.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvUnprocessed.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvUnprocessed.ReadOnly = true;
            this.dgvUnprocessed.Location = new System.Drawing.Point(8, 42);
            this.dgvUnprocessed.Name = "dgvUnprocessed";
            this.dgvUnprocessed.Size = new System.Drawing.Size(960, 560);
            this.dgvUnprocessed.TabIndex = 5;
            this.dgvUnprocessed.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvUnprocessed_CellContentClick);
            // 
            // lblWarningFilter
            // 
            this.lblWarningFilter.AutoSize = true;
            this.lblWarningFilter.Location = new System.Drawing.Point(8, 12);
            this.lblWarningFilter.Name = "lblWarningFilter";
            this.lblWarningFilter.TabIndex = 0;
            this.lblWarningFilter.Text = "Order id";
            // 
            // warningFilter
            // 
            this.warningFilter.Location = new System.Drawing.Point(80, 9);
            this.warningFilter.Name = "warningFilter";
            this.warningFilter.Size = new System.Drawing.Size(120, 22);
            this.warningFilter.TabIndex = 1;
            this.warningFilter.TextChanged += new System.EventHandler(this.warningFilter_TextChanged);
            // 
            // dgvWarnings
            // 
            this.dgvWarnings.AllowUserToAddRows = false;
            this.dgvWarnings.AllowUserToDeleteRows = false;
            this.dgvWarnings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvWarnings.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvWarnings.ReadOnly = true;
            this.dgvWarnings.Location = new System.Drawing.Point(8, 42);
            this.dgvWarnings.Name = "dgvWarnings";
            this.dgvWarnings.Size = new System.Drawing.Size(960, 560);
            this.dgvWarnings.TabIndex = 2;
            this.dgvWarnings.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvWarnings_CellContentClick);
            // 
            // btnListen
            // 
            this.btnListen.UseVisualStyleBackColor = false;
            this.btnListen.Location = new System.Drawing.Point(8, 8);
            this.btnListen.Name = "btnListen";
            this.btnListen.Size = new System.Drawing.Size(360, 40);
            this.btnListen.TabIndex = 0;
            this.btnListen.Text = "Start Listening Mode";
            this.btnListen.Click += new System.EventHandler(this.btnListen_Click);
            // 
            // btnResetBatch
            // 
            this.btnResetBatch.UseVisualStyleBackColor = true;
            this.btnResetBatch.Location = new System.Drawing.Point(380, 8);
            this.btnResetBatch.Name = "btnResetBatch";
            this.btnResetBatch.Size = new System.Drawing.Size(140, 40);
            this.btnResetBatch.TabIndex = 1;
            this.btnResetBatch.Text = "New batch";
            this.btnResetBatch.Click += new System.EventHandler(this.btnResetBatch_Click);
            // 
            // btnBatchList
            // 
            this.btnBatchList.UseVisualStyleBackColor = true;
            this.btnBatchList.Location = new System.Drawing.Point(530, 8);
            this.btnBatchList.Name = "btnBatchList";
            this.btnBatchList.Size = new System.Drawing.Size(140, 40);
            this.btnBatchList.TabIndex = 2;
            this.btnBatchList.Text = "Batches";
            this.btnBatchList.Click += new System.EventHandler(this.btnBatchList_Click);
            // 
            // lblcurrentScanList
            // 
            this.lblcurrentScanList.AutoSize = true;
            this.lblcurrentScanList.Location = new System.Drawing.Point(8, 60);
            this.lblcurrentScanList.Name = "lblcurrentScanList";
            this.lblcurrentScanList.TabIndex = 3;
            this.lblcurrentScanList.Text = "Processing";
            // 
            // currentScanList
            // 
            this.currentScanList.FormattingEnabled = true;
            this.currentScanList.ItemHeight = 16;
            this.currentScanList.Location = new System.Drawing.Point(8, 80);
            this.currentScanList.Name = "currentScanList";
            this.currentScanList.Size = new System.Drawing.Size(310, 500);
            this.currentScanList.TabIndex = 4;
            // 
            // lblcompletedScanList
            // 
            this.lblcompletedScanList.AutoSize = true;
            this.lblcompletedScanList.Location = new System.Drawing.Point(328, 60);
            this.lblcompletedScanList.Name = "lblcompletedScanList";
            this.lblcompletedScanList.TabIndex = 5;
            this.lblcompletedScanList.Text = "Complete";
            // 
            // completedScanList
            // 
            this.completedScanList.FormattingEnabled = true;
            this.completedScanList.ItemHeight = 16;
            this.completedScanList.Location = new System.Drawing.Point(328, 80);
            this.completedScanList.Name = "completedScanList";
            this.completedScanList.Size = new System.Drawing.Size(310, 500);
            this.completedScanList.TabIndex = 6;
            // 
            // lblerrorScanList
            // 
            this.lblerrorScanList.AutoSize = true;
            this.lblerrorScanList.Location = new System.Drawing.Point(648, 60);
            this.lblerrorScanList.Name = "lblerrorScanList";
            this.lblerrorScanList.TabIndex = 7;
            this.lblerrorScanList.Text = "Errors";
            // 
            // errorScanList
            // 
            this.errorScanList.FormattingEnabled = true;
            this.errorScanList.ItemHeight = 16;
            this.errorScanList.Location = new System.Drawing.Point(648, 80);
            this.errorScanList.Name = "errorScanList";
            this.errorScanList.Size = new System.Drawing.Size(310, 500);
            this.errorScanList.TabIndex = 8;
            // 
            // lblTxtLastCheckedDate
            // 
            this.lblTxtLastCheckedDate.AutoSize = true;
            this.lblTxtLastCheckedDate.Location = new System.Drawing.Point(8, 15);
            this.lblTxtLastCheckedDate.Name = "lblTxtLastCheckedDate";
            this.lblTxtLastCheckedDate.TabIndex = 0;
            this.lblTxtLastCheckedDate.Text = "Last order sync date";
            // 
            // txtLastCheckedDate
            // 
            this.txtLastCheckedDate.Location = new System.Drawing.Point(230, 12);
            this.txtLastCheckedDate.Name = "txtLastCheckedDate";
            this.txtLastCheckedDate.Size = new System.Drawing.Size(200, 24);
            this.txtLastCheckedDate.TabIndex = 1;
            // 
            // lblTxtLastCheckedTime
            // 
            this.lblTxtLastCheckedTime.AutoSize = true;
            this.lblTxtLastCheckedTime.Location = new System.Drawing.Point(8, 45);
            this.lblTxtLastCheckedTime.Name = "lblTxtLastCheckedTime";
            this.lblTxtLastCheckedTime.TabIndex = 2;
            this.lblTxtLastCheckedTime.Text = "Last order sync time";
            // 
            // txtLastCheckedTime
            // 
            this.txtLastCheckedTime.Location = new System.Drawing.Point(230, 42);
            this.txtLastCheckedTime.Name = "txtLastCheckedTime";
            this.txtLastCheckedTime.Size = new System.Drawing.Size(200, 24);
            this.txtLastCheckedTime.TabIndex = 3;
            // 
            // lblTxtBoxWeight
            // 
            this.lblTxtBoxWeight.AutoSize = true;
            this.lblTxtBoxWeight.Location = new System.Drawing.Point(8, 75);
            this.lblTxtBoxWeight.Name = "lblTxtBoxWeight";
            this.lblTxtBoxWeight.TabIndex = 4;
            this.lblTxtBoxWeight.Text = "Box and packaging weight";
            // 
            // txtBoxWeight
            // 
            this.txtBoxWeight.Location = new System.Drawing.Point(230, 72);
            this.txtBoxWeight.Name = "txtBoxWeight";
            this.txtBoxWeight.Size = new System.Drawing.Size(200, 24);
            this.txtBoxWeight.TabIndex = 5;
            // 
            // lblTxtExpressEnforced
            // 
            this.lblTxtExpressEnforced.AutoSize = true;
            this.lblTxtExpressEnforced.Location = new System.Drawing.Point(8, 105);
            this.lblTxtExpressEnforced.Name = "lblTxtExpressEnforced";
            this.lblTxtExpressEnforced.TabIndex = 6;
            this.lblTxtExpressEnforced.Text = "Forced express weight";
            // 
            // txtExpressEnforced
            // 
            this.txtExpressEnforced.Location = new System.Drawing.Point(230, 102);
            this.txtExpressEnforced.Name = "txtExpressEnforced";
            this.txtExpressEnforced.Size = new System.Drawing.Size(200, 24);
            this.txtExpressEnforced.TabIndex = 7;
            // 
            // lblComboBoxStdShipOverride
            // 
            this.lblComboBoxStdShipOverride.AutoSize = true;
            this.lblComboBoxStdShipOverride.Location = new System.Drawing.Point(8, 135);
            this.lblComboBoxStdShipOverride.Name = "lblComboBoxStdShipOverride";
            this.lblComboBoxStdShipOverride.TabIndex = 8;
            this.lblComboBoxStdShipOverride.Text = "Standard shipping override";
            // 
            // comboBoxStdShipOverride
            // 
            this.comboBoxStdShipOverride.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxStdShipOverride.Location = new System.Drawing.Point(230, 132);
            this.comboBoxStdShipOverride.Name = "comboBoxStdShipOverride";
            this.comboBoxStdShipOverride.Size = new System.Drawing.Size(200, 24);
            this.comboBoxStdShipOverride.TabIndex = 9;
            // 
            // lblPrintersChoice
            // 
            this.lblPrintersChoice.AutoSize = true;
            this.lblPrintersChoice.Location = new System.Drawing.Point(8, 165);
            this.lblPrintersChoice.Name = "lblPrintersChoice";
            this.lblPrintersChoice.TabIndex = 10;
            this.lblPrintersChoice.Text = "Printer";
            // 
            // printersChoice
            // 
            this.printersChoice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.printersChoice.Location = new System.Drawing.Point(230, 162);
            this.printersChoice.Name = "printersChoice";
            this.printersChoice.Size = new System.Drawing.Size(320, 24);
            this.printersChoice.TabIndex = 11;
            this.printersChoice.SelectedIndexChanged += new System.EventHandler(this.printersChoice_SelectedIndexChanged);
            // 
            // lblPickingTrayChoices
            // 
            this.lblPickingTrayChoices.AutoSize = true;
            this.lblPickingTrayChoices.Location = new System.Drawing.Point(8, 195);
            this.lblPickingTrayChoices.Name = "lblPickingTrayChoices";
            this.lblPickingTrayChoices.TabIndex = 12;
            this.lblPickingTrayChoices.Text = "Picking sheet tray";
            // 
            // pickingTrayChoices
            // 
            this.pickingTrayChoices.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.pickingTrayChoices.Location = new System.Drawing.Point(230, 192);
            this.pickingTrayChoices.Name = "pickingTrayChoices";
            this.pickingTrayChoices.Size = new System.Drawing.Size(320, 24);
            this.pickingTrayChoices.TabIndex = 13;
            // 
            // lblLabelTrayChoices
            // 
            this.lblLabelTrayChoices.AutoSize = true;
            this.lblLabelTrayChoices.Location = new System.Drawing.Point(8, 225);
            this.lblLabelTrayChoices.Name = "lblLabelTrayChoices";
            this.lblLabelTrayChoices.TabIndex = 14;
            this.lblLabelTrayChoices.Text = "Label tray";
            // 
            // labelTrayChoices
            // 
            this.labelTrayChoices.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.labelTrayChoices.Location = new System.Drawing.Point(230, 222);
            this.labelTrayChoices.Name = "labelTrayChoices";
            this.labelTrayChoices.Size = new System.Drawing.Size(320, 24);
            this.labelTrayChoices.TabIndex = 15;
            // 
            // lblAisleTrayChoices
            // 
            this.lblAisleTrayChoices.AutoSize = true;
            this.lblAisleTrayChoices.Location = new System.Drawing.Point(8, 255);
            this.lblAisleTrayChoices.Name = "lblAisleTrayChoices";
            this.lblAisleTrayChoices.TabIndex = 16;
            this.lblAisleTrayChoices.Text = "Aisle sheet tray";
            // 
            // aisleTrayChoices
            // 
            this.aisleTrayChoices.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.aisleTrayChoices.Location = new System.Drawing.Point(230, 252);
            this.aisleTrayChoices.Name = "aisleTrayChoices";
            this.aisleTrayChoices.Size = new System.Drawing.Size(320, 24);
            this.aisleTrayChoices.TabIndex = 17;
            // 
            // chkUseRMForExpress
            // 
            this.chkUseRMForExpress.AutoSize = true;
            this.chkUseRMForExpress.Location = new System.Drawing.Point(8, 282);
            this.chkUseRMForExpress.Name = "chkUseRMForExpress";
            this.chkUseRMForExpress.TabIndex = 18;
            this.chkUseRMForExpress.Text = "Royal Mail for express";
            // 
            // useRmV3
            // 
            this.useRmV3.AutoSize = true;
            this.useRmV3.Location = new System.Drawing.Point(238, 282);
            this.useRmV3.Name = "useRmV3";
            this.useRmV3.TabIndex = 19;
            this.useRmV3.Text = "Royal Mail v3";
            // 
            // logginCheckBox
            // 
            this.logginCheckBox.AutoSize = true;
            this.logginCheckBox.Location = new System.Drawing.Point(8, 310);
            this.logginCheckBox.Name = "logginCheckBox";
            this.logginCheckBox.TabIndex = 20;
            this.logginCheckBox.Text = "Logging";
            // 
            // manualLabelsCheckBox
            // 
            this.manualLabelsCheckBox.AutoSize = true;
            this.manualLabelsCheckBox.Location = new System.Drawing.Point(238, 310);
            this.manualLabelsCheckBox.Name = "manualLabelsCheckBox";
            this.manualLabelsCheckBox.TabIndex = 21;
            this.manualLabelsCheckBox.Text = "Manual labels";
            // 
            // courierTestAccount
            // 
            this.courierTestAccount.AutoSize = true;
            this.courierTestAccount.Location = new System.Drawing.Point(8, 338);
            this.courierTestAccount.Name = "courierTestAccount";
            this.courierTestAccount.TabIndex = 22;
            this.courierTestAccount.Text = "Courier test account";
            // 
            // usePrinterCheckBox
            // 
            this.usePrinterCheckBox.AutoSize = true;
            this.usePrinterCheckBox.Location = new System.Drawing.Point(238, 338);
            this.usePrinterCheckBox.Name = "usePrinterCheckBox";
            this.usePrinterCheckBox.TabIndex = 23;
            this.usePrinterCheckBox.Text = "Use printer";
            // 
            // allowDbChangesCheckBox
            // 
            this.allowDbChangesCheckBox.AutoSize = true;
            this.allowDbChangesCheckBox.Location = new System.Drawing.Point(8, 366);
            this.allowDbChangesCheckBox.Name = "allowDbChangesCheckBox";
            this.allowDbChangesCheckBox.TabIndex = 24;
            this.allowDbChangesCheckBox.Text = "Allow database changes";
            // 
            // btnSaveSettings
            // 
            this.btnSaveSettings.UseVisualStyleBackColor = true;
            this.btnSaveSettings.Location = new System.Drawing.Point(8, 404);
            this.btnSaveSettings.Name = "btnSaveSettings";
            this.btnSaveSettings.Size = new System.Drawing.Size(140, 32);
            this.btnSaveSettings.TabIndex = 25;
            this.btnSaveSettings.Text = "Save";
            this.btnSaveSettings.Click += new System.EventHandler(this.btnSaveSettings_Click);
            // 
            // lblNotification
            // 
            this.lblNotification.AutoSize = true;
            this.lblNotification.UseMnemonic = false;
            this.lblNotification.Location = new System.Drawing.Point(160, 412);
            this.lblNotification.Name = "lblNotification";
            this.lblNotification.TabIndex = 26;
            this.lblNotification.Text = "";
            // 
            // tmrTextDisappearDelay
            // 
            this.tmrTextDisappearDelay.Interval = 3000;
            // 
            // tmrSync
            // 
            this.tmrSync.Interval = 60000;
            this.tmrSync.Tick += new System.EventHandler(this.tmrSync_Tick);
            // 
            // Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(984, 661);
            this.Controls.Add(this.mainTabs);
            this.KeyPreview = true;
            this.Name = "Main";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FenbeTec";
            this.Load += new System.EventHandler(this.Main_Load);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Main_KeyPress);
            ((System.ComponentModel.ISupportInitialize)(this.dgvUnprocessed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvWarnings)).EndInit();
            this.mainTabs.ResumeLayout(false);
            this.tabProcessing.ResumeLayout(false);
            this.tabProcessing.PerformLayout();
            this.tabUnprocessed.ResumeLayout(false);
            this.tabUnprocessed.PerformLayout();
            this.tabWarnings.ResumeLayout(false);
            this.tabWarnings.PerformLayout();
            this.tabScanning.ResumeLayout(false);
            this.tabScanning.PerformLayout();
            this.tabSettings.ResumeLayout(false);
            this.tabSettings.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl mainTabs;
        private System.Windows.Forms.TabPage tabProcessing;
        private System.Windows.Forms.TabPage tabUnprocessed;
        private System.Windows.Forms.TabPage tabWarnings;
        private System.Windows.Forms.TabPage tabScanning;
        private System.Windows.Forms.TabPage tabSettings;
        private System.Windows.Forms.FlowLayoutPanel tagGroupsPanel;
        private System.Windows.Forms.Label lblCurrentSelectionCount;
        private System.Windows.Forms.Label lblCountLoader;
        private System.Windows.Forms.Label lblNumberToPrint;
        public System.Windows.Forms.TextBox numberToPrint;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.Button btnCancelPrint;
        private System.Windows.Forms.Label lblPrintProgress;
        public System.Windows.Forms.CheckBox highlightedSheetCheckBox;
        public System.Windows.Forms.CheckBox blankLabel;
        private System.Windows.Forms.RadioButton rdoBoth;
        public System.Windows.Forms.RadioButton rdoLabelsOnly;
        public System.Windows.Forms.RadioButton rdoPickSheetsOnly;
        private System.Windows.Forms.Label lblSingleOrder;
        private System.Windows.Forms.TextBox txtSingleOrderId;
        private System.Windows.Forms.Button btnReprintSingle;
        private System.Windows.Forms.Label lblWarnings;
        private System.Windows.Forms.Label lblTestMode;
        private System.Windows.Forms.Label lblUnprocessedFilter;
        public System.Windows.Forms.TextBox UnprocessedFilter;
        private System.Windows.Forms.Button btnShowUnprocessed;
        private System.Windows.Forms.Button btnShowProcessed;
        public System.Windows.Forms.DataGridView dgvUnprocessed;
        private System.Windows.Forms.Label lblWarningFilter;
        public System.Windows.Forms.TextBox warningFilter;
        public System.Windows.Forms.DataGridView dgvWarnings;
        private System.Windows.Forms.Button btnListen;
        private System.Windows.Forms.Button btnResetBatch;
        private System.Windows.Forms.Button btnBatchList;
        private System.Windows.Forms.Label lblcurrentScanList;
        public System.Windows.Forms.ListBox currentScanList;
        private System.Windows.Forms.Label lblcompletedScanList;
        public System.Windows.Forms.ListBox completedScanList;
        private System.Windows.Forms.Label lblerrorScanList;
        public System.Windows.Forms.ListBox errorScanList;
        private System.Windows.Forms.Label lblTxtLastCheckedDate;
        private System.Windows.Forms.TextBox txtLastCheckedDate;
        private System.Windows.Forms.Label lblTxtLastCheckedTime;
        private System.Windows.Forms.TextBox txtLastCheckedTime;
        private System.Windows.Forms.Label lblTxtBoxWeight;
        private System.Windows.Forms.TextBox txtBoxWeight;
        private System.Windows.Forms.Label lblTxtExpressEnforced;
        private System.Windows.Forms.TextBox txtExpressEnforced;
        private System.Windows.Forms.Label lblComboBoxStdShipOverride;
        public System.Windows.Forms.ComboBox comboBoxStdShipOverride;
        private System.Windows.Forms.Label lblPrintersChoice;
        public System.Windows.Forms.ComboBox printersChoice;
        private System.Windows.Forms.Label lblPickingTrayChoices;
        public System.Windows.Forms.ComboBox pickingTrayChoices;
        private System.Windows.Forms.Label lblLabelTrayChoices;
        public System.Windows.Forms.ComboBox labelTrayChoices;
        private System.Windows.Forms.Label lblAisleTrayChoices;
        public System.Windows.Forms.ComboBox aisleTrayChoices;
        public System.Windows.Forms.CheckBox chkUseRMForExpress;
        public System.Windows.Forms.CheckBox useRmV3;
        public System.Windows.Forms.CheckBox logginCheckBox;
        public System.Windows.Forms.CheckBox manualLabelsCheckBox;
        public System.Windows.Forms.CheckBox courierTestAccount;
        public System.Windows.Forms.CheckBox usePrinterCheckBox;
        public System.Windows.Forms.CheckBox allowDbChangesCheckBox;
        private System.Windows.Forms.Button btnSaveSettings;
        private System.Windows.Forms.Label lblNotification;
        public System.Windows.Forms.Timer tmrTextDisappearDelay;
        private System.Windows.Forms.Timer tmrSync;
    }
}
