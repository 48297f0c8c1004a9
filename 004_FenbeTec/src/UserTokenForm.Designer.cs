namespace FenbeTec
{
    partial class UserTokenForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label tokenLbl;
        private System.Windows.Forms.TextBox tokenTxt;
        private System.Windows.Forms.Button saveBtn;
        private System.Windows.Forms.Label errorLbl;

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
            this.tokenLbl = new System.Windows.Forms.Label();
            this.tokenTxt = new System.Windows.Forms.TextBox();
            this.saveBtn = new System.Windows.Forms.Button();
            this.errorLbl = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // tokenLbl
            // 
            this.tokenLbl.AutoSize = true;
            this.tokenLbl.Location = new System.Drawing.Point(12, 15);
            this.tokenLbl.Name = "tokenLbl";
            this.tokenLbl.TabIndex = 0;
            this.tokenLbl.Text = "User token";
            // 
            // tokenTxt
            // 
            this.tokenTxt.Location = new System.Drawing.Point(100, 12);
            this.tokenTxt.Name = "tokenTxt";
            this.tokenTxt.Size = new System.Drawing.Size(300, 22);
            this.tokenTxt.TabIndex = 1;
            // 
            // saveBtn
            // 
            this.saveBtn.Location = new System.Drawing.Point(300, 48);
            this.saveBtn.Name = "saveBtn";
            this.saveBtn.Size = new System.Drawing.Size(100, 30);
            this.saveBtn.TabIndex = 2;
            this.saveBtn.Text = "Save";
            this.saveBtn.UseVisualStyleBackColor = true;
            this.saveBtn.Click += new System.EventHandler(this.saveBtn_Click);
            // 
            // errorLbl
            // 
            this.errorLbl.AutoSize = true;
            this.errorLbl.ForeColor = System.Drawing.Color.Red;
            this.errorLbl.Location = new System.Drawing.Point(12, 55);
            this.errorLbl.Name = "errorLbl";
            this.errorLbl.TabIndex = 3;
            // 
            // UserTokenForm
            // 
            this.AcceptButton = this.saveBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(414, 92);
            this.Controls.Add(this.errorLbl);
            this.Controls.Add(this.saveBtn);
            this.Controls.Add(this.tokenTxt);
            this.Controls.Add(this.tokenLbl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UserTokenForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Sign in";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
