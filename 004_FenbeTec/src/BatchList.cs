/*
 * Shows every batch returned by BatchScanningRepository, opened with Main.instance.dbPath and the
 * saved user token, and records the user's pick in selectedInt. The list binds to the batch
 * objects, showing Display and keyed by Id. Clicking the button stores the chosen batch's Id, or 0
 * after the user confirms leaving without a choice, and then closes the form. Closing re-enables
 * the owner form.
 */
using EmbeddedDataAccess.Repositories;
using IDataAccess.Models;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using FenbeTec.Properties;

namespace FenbeTec
{
    public partial class BatchList : Form
    {
        public BatchList()
        {
            InitializeComponent();
            BatchScanningRepository batchScanningRepository = new BatchScanningRepository(Main.instance.dbPath, Settings.Default.UserToken);
            List<IBatch> allBatches = batchScanningRepository.getAllBatches();
            batchesList.DataSource = allBatches;
            batchesList.DisplayMember = "Display";
            batchesList.ValueMember = "Id";
        }

        public int selectedInt { get; set; }

        private void viewBatchBtn_Click(object sender, EventArgs e)
        {
            IBatch scan = (IBatch)batchesList.SelectedItem;
            if (scan == null)
            {
                DialogResult result = MessageBox.Show(
                      "You do not have selected any batch, would you like to leave this window anyway?",
                      "Are you sure?",
                      MessageBoxButtons.YesNo);

                if (result == DialogResult.No)
                {
                    // Answering No keeps the window open and leaves selectedInt unchanged.
                    return;
                }

                // Reached only after a Yes, so 0 marks a close with no batch chosen.
                selectedInt = 0;
            }
            else
            {
                selectedInt = scan.Id;
            }

            this.Close();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (e.CloseReason == CloseReason.WindowsShutDown) return;

            // Owner is used without a null check, so the form must be shown with an owner.
            Owner.Enabled = true;
        }
    }
}
