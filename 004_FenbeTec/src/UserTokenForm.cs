/*
 * Shows the saved token for editing; Save trims the entry and, only when
 * Helpers.User.HasCorrectCredentials then holds, saves the settings and closes with OK, otherwise
 * it shows an error and stays open.
 */
using System;
using System.Windows.Forms;

namespace FenbeTec
{
    /// <summary>
    /// Asks for the user's token until the website accepts one.
    /// </summary>
    public partial class UserTokenForm : Form
    {
        public UserTokenForm()
        {
            InitializeComponent();
            tokenTxt.Text = Properties.Settings.Default.UserToken;
        }

        private void saveBtn_Click(object sender, EventArgs e)
        {
            // Set before the check and not reverted on refusal, so a refused token stays in the
            // unsaved in-memory settings.
            Properties.Settings.Default.UserToken = tokenTxt.Text.Trim();
            if (Helpers.User.HasCorrectCredentials)
            {
                Properties.Settings.Default.Save();
                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                errorLbl.Text = "The website refused this token.";
            }
        }
    }
}
