/*
 * Edits the shipping name and address of one order. The form is filled from an IAddress when it is
 * built. Save trims the text fields, drops blank address lines, and sends the result through
 * OrderRepository with the database path and the user token. On success the form closes with OK. A
 * UserMessageException or WebException shows a message and leaves the form open for another try;
 * any other exception is not caught here.
 */
using EmbeddedDataAccess.Repositories;
using IApi.Exceptions;
using IDataAccess.Models;
using System;
using System.Linq;
using System.Net;
using System.Windows.Forms;

namespace FenbeTec
{
    /// <summary>
    /// Edits the shipping name and address of one order; saving sends them to the website.
    /// </summary>
    public partial class EditParcel : Form
    {
        private readonly int orderId;

        public EditParcel(int orderId, IAddress address)
        {
            InitializeComponent();
            this.orderId = orderId;
            Text = "Order " + orderId;
            firstNameTxt.Text = address.FirstName;
            lastNameTxt.Text = address.LastName;
            addressLinesTxt.Lines = address.AddressLines;
            cityTxt.Text = address.City;
            postcodeTxt.Text = address.Postcode;
        }

        private void saveBtn_Click(object sender, EventArgs e)
        {
            try
            {
                // Whitespace-only lines are dropped, so the lines "1 High St", "" and "  " send
                // one line. Every other field is trimmed.
                new OrderRepository(Main.instance.dbPath, Properties.Settings.Default.UserToken).UpdateAddress(orderId,
                    addressLinesTxt.Lines.Where(l => !string.IsNullOrWhiteSpace(l)).ToArray(), firstNameTxt.Text.Trim(),
                    lastNameTxt.Text.Trim(), cityTxt.Text.Trim(), postcodeTxt.Text.Trim());
                // OK lets the caller that opened the dialog tell a saved address from a cancelled
                // one.
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (UserMessageException ex)
            {
                MessageBox.Show(ex.UserMessage, "The address was not saved");
            }
            catch (WebException ex)
            {
                MessageBox.Show(ex.Message, "The address was not saved");
            }
        }
    }
}
