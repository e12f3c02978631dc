/*
 * Runs the export form's setup, closing and export handling. On the first activation it loads
 * settings, the server, the connection and the user, then fills the transaction lists and enables
 * controls. It stops early if the database or user settings fail to load. The formOpen flag keeps
 * setup from running again until the form is closed. A user close only hides the form, so it can
 * be shown again later. ConvertToSieString trims a value and quotes it when it contains a space or
 * is empty.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class VerificationExport : Form
    {
        /// <summary>
        /// Sker när formuläret aktiveras.
        /// </summary>
        private void VerificationExport_Activated(object sender, EventArgs e)
        {
            // While the wait form is shown, focus is sent back to it and setup is skipped.
            if (WaitForm.Visible == true) { WaitForm.Focus(); return; }
            if (formOpen == true) { return; }
            formOpen = true; // Prevent form from opening more than once.

            LoadFileSettings();
            LoadSettings();
            LoadCurrentServer();
            LoadCurrentConnection();
            LoadCurrentUser();
            // Setup stops at the first failed load, so transaction types, validation and the
            // number are left unchanged.
            if (!GetDatabaseFromServer(currentConnectionName))
            {                
                NoConnectionToServerMessage(); return;
            }
            if (!LoadUserSettings(currentUserName, currentUserPassword))
            {
                NoConnectionToServerMessage(); return;
            }

            UpdateTransactionTypes();
            ValidateForm();
            UpdateNextVerificationNumber();
        }

        private void UpdateNextVerificationNumber()
        {            
            // A number is fetched only once both a company and a currency are chosen.
            if (comboBoxCompany.Text != "" && comboBoxCurrency.Text != "")
            {
                textBoxNumber.Text = GetNextVerificationNumber();                
            }
        }

        private void UpdateTransactionTypes()
        {
            listViewDontExport.Items.Clear();
            listViewDoExport.Items.Clear();
            // Every transaction type starts in the don't-export list, and the export list is
            // emptied.
            foreach (string trans in transaction)
            {
                listViewDontExport.Items.Add(trans);
            }        
        }

        private void VerificationExport_FormClosing(object sender, FormClosingEventArgs e)
        {            
            // Only a user close is cancelled, so the form is hidden instead of disposed. Other
            // close reasons go ahead.
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            VerificationExportClose();
        }

        private void VerificationExportClose()
        {                        
            WaitFormHide();
            SaveVerificationExportForm();
            // Clearing the flag lets the next activation run the full setup again.
            formOpen = false;
            this.Visible = false;
        }

        private void ValidateForm()
        {            
            if (String.IsNullOrEmpty(comboBoxCompany.Text))
            {
                groupBoxSearch.Enabled = false; groupBoxExport.Enabled = false; buttonExport.Enabled = false;
            }
            else
            {                
                groupBoxSearch.Enabled = true; groupBoxExport.Enabled = true; buttonExport.Enabled = true;                
            }            
        }

        private void buttonExport_Click(object sender, EventArgs e)
        {
            saveFileDialog.FileName = "";
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {                
                Export(saveFileDialog.FileName);
            }
            // This also runs when the dialog is cancelled.
            UpdateNextVerificationNumber(); 
        }
                
        private string ConvertToSieString(string text)
        {
            text = text.Trim();
            // For example, " my text " becomes "my text" with quotes around it, "abc" stays abc,
            // and "   " trims to empty and becomes two quote characters.
            if (text.Contains(" "))
            {
                string q = "\"";
                text = q + text + q;
            }
            else if (String.IsNullOrEmpty(text))
            {
                text = "\"\""; 
            }
            return text;
        }

    }    
}
