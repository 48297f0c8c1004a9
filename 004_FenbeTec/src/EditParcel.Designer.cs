namespace FenbeTec
{
    partial class EditParcel
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label firstNameLbl;
        private System.Windows.Forms.TextBox firstNameTxt;
        private System.Windows.Forms.Label lastNameLbl;
        private System.Windows.Forms.TextBox lastNameTxt;
        private System.Windows.Forms.Label addressLinesLbl;
        private System.Windows.Forms.TextBox addressLinesTxt;
        private System.Windows.Forms.Label cityLbl;
        private System.Windows.Forms.TextBox cityTxt;
        private System.Windows.Forms.Label postcodeLbl;
        private System.Windows.Forms.TextBox postcodeTxt;
        private System.Windows.Forms.Button saveBtn;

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
            this.firstNameLbl = new System.Windows.Forms.Label();
            this.firstNameTxt = new System.Windows.Forms.TextBox();
            this.lastNameLbl = new System.Windows.Forms.Label();
            this.lastNameTxt = new System.Windows.Forms.TextBox();
            this.addressLinesLbl = new System.Windows.Forms.Label();
            this.addressLinesTxt = new System.Windows.Forms.TextBox();
            this.cityLbl = new System.Windows.Forms.Label();
            this.cityTxt = new System.Windows.Forms.TextBox();
            this.postcodeLbl = new System.Windows.Forms.Label();
            this.postcodeTxt = new System.Windows.Forms.TextBox();
            this.saveBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // firstNameLbl
            // 
            this.firstNameLbl.AutoSize = true;
            this.firstNameLbl.Location = new System.Drawing.Point(12, 15);
            this.firstNameLbl.Name = "firstNameLbl";
            this.firstNameLbl.TabIndex = 0;
            this.firstNameLbl.Text = "First name";
            // 
            // firstNameTxt
            // 
            this.firstNameTxt.Location = new System.Drawing.Point(120, 12);
            this.firstNameTxt.Name = "firstNameTxt";
            this.firstNameTxt.Size = new System.Drawing.Size(300, 22);
            this.firstNameTxt.TabIndex = 1;
            // 
            // lastNameLbl
            // 
            this.lastNameLbl.AutoSize = true;
            this.lastNameLbl.Location = new System.Drawing.Point(12, 45);
            this.lastNameLbl.Name = "lastNameLbl";
            this.lastNameLbl.TabIndex = 2;
            this.lastNameLbl.Text = "Last name";
            // 
            // lastNameTxt
            // 
            this.lastNameTxt.Location = new System.Drawing.Point(120, 42);
            this.lastNameTxt.Name = "lastNameTxt";
            this.lastNameTxt.Size = new System.Drawing.Size(300, 22);
            this.lastNameTxt.TabIndex = 3;
            // 
            // addressLinesLbl
            // 
            this.addressLinesLbl.AutoSize = true;
            this.addressLinesLbl.Location = new System.Drawing.Point(12, 75);
            this.addressLinesLbl.Name = "addressLinesLbl";
            this.addressLinesLbl.TabIndex = 4;
            this.addressLinesLbl.Text = "Address lines";
            // 
            // addressLinesTxt
            // 
            this.addressLinesTxt.Multiline = true;
            this.addressLinesTxt.Location = new System.Drawing.Point(120, 72);
            this.addressLinesTxt.Name = "addressLinesTxt";
            this.addressLinesTxt.Size = new System.Drawing.Size(300, 74);
            this.addressLinesTxt.TabIndex = 5;
            // 
            // cityLbl
            // 
            this.cityLbl.AutoSize = true;
            this.cityLbl.Location = new System.Drawing.Point(12, 157);
            this.cityLbl.Name = "cityLbl";
            this.cityLbl.TabIndex = 6;
            this.cityLbl.Text = "City";
            // 
            // cityTxt
            // 
            this.cityTxt.Location = new System.Drawing.Point(120, 154);
            this.cityTxt.Name = "cityTxt";
            this.cityTxt.Size = new System.Drawing.Size(300, 22);
            this.cityTxt.TabIndex = 7;
            // 
            // postcodeLbl
            // 
            this.postcodeLbl.AutoSize = true;
            this.postcodeLbl.Location = new System.Drawing.Point(12, 187);
            this.postcodeLbl.Name = "postcodeLbl";
            this.postcodeLbl.TabIndex = 8;
            this.postcodeLbl.Text = "Postcode";
            // 
            // postcodeTxt
            // 
            this.postcodeTxt.Location = new System.Drawing.Point(120, 184);
            this.postcodeTxt.Name = "postcodeTxt";
            this.postcodeTxt.Size = new System.Drawing.Size(300, 22);
            this.postcodeTxt.TabIndex = 9;
            // 
            // saveBtn
            // 
            this.saveBtn.Location = new System.Drawing.Point(320, 214);
            this.saveBtn.Name = "saveBtn";
            this.saveBtn.Size = new System.Drawing.Size(100, 30);
            this.saveBtn.TabIndex = 10;
            this.saveBtn.Text = "Save";
            this.saveBtn.UseVisualStyleBackColor = true;
            this.saveBtn.Click += new System.EventHandler(this.saveBtn_Click);
            // 
            // EditParcel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(434, 256);
            this.Controls.Add(this.saveBtn);
            this.Controls.Add(this.firstNameLbl);
            this.Controls.Add(this.firstNameTxt);
            this.Controls.Add(this.lastNameLbl);
            this.Controls.Add(this.lastNameTxt);
            this.Controls.Add(this.addressLinesLbl);
            this.Controls.Add(this.addressLinesTxt);
            this.Controls.Add(this.cityLbl);
            this.Controls.Add(this.cityTxt);
            this.Controls.Add(this.postcodeLbl);
            this.Controls.Add(this.postcodeTxt);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditParcel";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit parcel data";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
