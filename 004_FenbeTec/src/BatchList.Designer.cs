namespace FenbeTec
{
    partial class BatchList
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ListBox batchesList;
        private System.Windows.Forms.Button viewBatchBtn;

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
            this.batchesList = new System.Windows.Forms.ListBox();
            this.viewBatchBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // batchesList
            // 
            this.batchesList.FormattingEnabled = true;
            this.batchesList.ItemHeight = 16;
            this.batchesList.Location = new System.Drawing.Point(12, 12);
            this.batchesList.Name = "batchesList";
            this.batchesList.Size = new System.Drawing.Size(317, 388);
            this.batchesList.TabIndex = 0;
            // 
            // viewBatchBtn
            // 
            this.viewBatchBtn.Location = new System.Drawing.Point(69, 421);
            this.viewBatchBtn.Name = "viewBatchBtn";
            this.viewBatchBtn.Size = new System.Drawing.Size(203, 40);
            this.viewBatchBtn.TabIndex = 1;
            this.viewBatchBtn.Text = "View Batch";
            this.viewBatchBtn.UseVisualStyleBackColor = true;
            this.viewBatchBtn.Click += new System.EventHandler(this.viewBatchBtn_Click);
            // 
            // BatchList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(341, 485);
            this.Controls.Add(this.viewBatchBtn);
            this.Controls.Add(this.batchesList);
            this.Name = "BatchList";
            this.Text = "BatchList";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
