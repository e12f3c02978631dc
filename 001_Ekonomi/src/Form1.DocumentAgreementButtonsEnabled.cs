/*
 * Enforces the logged-in user's access rights on the form's buttons, one check box and menu items,
 * and holds a few other form event handlers. Each EnabledChanged handler runs whenever its
 * control's Enabled value changes. If loggedInUser lacks the matching right, the handler at once
 * sets Enabled back to false, so code elsewhere that enables the control cannot override the
 * restriction. The menu clicks for logs, backups and the verification year set the shared
 * currentAction field before showing the matching sub-form through MakeFormVisible. The text
 * change handlers act only while the user has focus on the control, and a background worker counts
 * pending e-mails into the numberOfEmailsFound field.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Xml.Serialization;
using System.Data.SqlClient;
using System.Windows.Forms;
using BarcodeLib;
using System.DirectoryServices;
using System.Security;
using System.Management;

namespace Ekonomi
{
    public partial class Form1 : Form
    {
        #region Initial check of user access

        /// <summary>
        /// Runs after any change of Enabled, including one made by other code in the form. Setting
        /// false from here raises the event once more, but Enabled is then already false, so no
        /// further change follows. This credit bill button is tied to BillRead, not to a save or
        /// delete right.
        /// </summary>
        private void buttonCreditBill_EnabledChanged(object sender, EventArgs e)
        {
            // Only None blocks here; any other UserAccess value, Full included, leaves whatever
            // Enabled value was just set.
            if (loggedInUser.BillRead == Ekonomi.Form1.UserAccess.None)
            {
                buttonCreditBill.Enabled = false;
            }
        }

        /// <summary>
        /// The comment, note and save-changes buttons for credit bills all depend on
        /// BillSaveChanges, while delete depends on BillDelete.
        /// </summary>
        private void buttonCreditBillComment_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.BillSaveChanges == Ekonomi.Form1.UserAccess.None)
            {
                buttonCreditBillComment.Enabled = false;
            }
        }

        private void buttonCreditBillNote_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.BillSaveChanges == Ekonomi.Form1.UserAccess.None)
            {
                buttonCreditBillNote.Enabled = false;
            }
        }

        private void buttonCreditBillSaveChanges_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.BillSaveChanges == Ekonomi.Form1.UserAccess.None)
            {
                buttonCreditBillSaveChanges.Enabled = false;
            }
        }

        private void buttonCreditBillDelete_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.BillDelete == Ekonomi.Form1.UserAccess.None)
            {
                buttonCreditBillDelete.Enabled = false;
            }
        }

        /// <summary>
        /// The document buttons follow the same pattern: comment, note and save changes use
        /// DocumentSaveChanges, save new uses DocumentSaveNew and delete uses DocumentDelete.
        /// </summary>
        private void buttonDocumentComment_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.DocumentSaveChanges == Ekonomi.Form1.UserAccess.None)
            {
                buttonDocumentComment.Enabled = false;
            }
        }

        private void buttonDocumentNote_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.DocumentSaveChanges == Ekonomi.Form1.UserAccess.None)
            {
                buttonDocumentNote.Enabled = false;
            }
        }

        private void buttonDocumentSaveNew_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.DocumentSaveNew == Ekonomi.Form1.UserAccess.None)
            {
                buttonDocumentSaveNew.Enabled = false;
            }
        }

        private void buttonDocumentSaveChanges_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.DocumentSaveChanges == Ekonomi.Form1.UserAccess.None)
            {
                buttonDocumentSaveChanges.Enabled = false;
            }
        }

        private void buttonDocumentDelete_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.DocumentDelete == Ekonomi.Form1.UserAccess.None)
            {
                buttonDocumentDelete.Enabled = false;
            }
        }

        private void buttonAgreement_EnabledChanged(object sender, EventArgs e)
        {
            // This test is stricter than the others: any level other than Full disables the
            // button. A user with partial DocumentSaveChanges access can still use the agreement
            // comment, note and save buttons, but not this one.
            if (loggedInUser.DocumentSaveChanges != Ekonomi.Form1.UserAccess.Full)
            {
                buttonAgreement.Enabled = false;
            }
        }

        private void buttonAgreementComment_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.DocumentSaveChanges == Ekonomi.Form1.UserAccess.None)
            {
                buttonAgreementComment.Enabled = false;
            }
        }

        private void buttonAgreementNote_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.DocumentSaveChanges == Ekonomi.Form1.UserAccess.None)
            {
                buttonAgreementNote.Enabled = false;
            }
        }

        /// <summary>
        /// The agreement buttons reuse the Document rights; there is no separate agreement right.
        /// </summary>
        private void buttonAgreementSaveNew_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.DocumentSaveNew == Ekonomi.Form1.UserAccess.None)
            {
                buttonAgreementSaveNew.Enabled = false;
            }
        }

        private void buttonAgreementSaveChanges_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.DocumentSaveChanges == Ekonomi.Form1.UserAccess.None)
            {
                buttonAgreementSaveChanges.Enabled = false;
            }
        }

        private void buttonAgreementDelete_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.DocumentDelete == Ekonomi.Form1.UserAccess.None)
            {
                buttonAgreementDelete.Enabled = false;
            }
        }

        private void buttonCancelConfirmAgreement_EnabledChanged(object sender, EventArgs e)
        {
            // Needs Full DocumentSaveChanges access, the same rule as buttonAgreement. The other
            // cancel-confirm buttons only block on None.
            if (loggedInUser.DocumentSaveChanges != Ekonomi.Form1.UserAccess.Full)
            {
                buttonCancelConfirmAgreement.Enabled = false;
            }
        }

        private void buttonCancelConfirmComment_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.DocumentSaveChanges == Ekonomi.Form1.UserAccess.None)
            {
                buttonCancelConfirmComment.Enabled = false;
            }
        }

        private void buttonCancelConfirmNote_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.DocumentSaveChanges == Ekonomi.Form1.UserAccess.None)
            {
                buttonCancelConfirmNote.Enabled = false;
            }
        }

        private void buttonCancelConfirmSaveNew_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.DocumentSaveNew == Ekonomi.Form1.UserAccess.None)
            {
                buttonCancelConfirmSaveNew.Enabled = false;
            }
        }

        private void buttonCancelConfirmSaveChanges_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.DocumentSaveChanges == Ekonomi.Form1.UserAccess.None)
            {
                buttonCancelConfirmSaveChanges.Enabled = false;
            }
        }

        private void buttonCancelConfirmDelete_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.DocumentDelete == Ekonomi.Form1.UserAccess.None)
            {
                buttonCancelConfirmDelete.Enabled = false;
            }
        }

        /// <summary>
        /// The payment comment and note buttons are both governed by PaymentSaveChanges.
        /// </summary>
        private void buttonPaymentComment_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.PaymentSaveChanges == Ekonomi.Form1.UserAccess.None)
            {
                buttonPaymentComment.Enabled = false;
            }
        }

        private void buttonPaymentNote_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.PaymentSaveChanges == Ekonomi.Form1.UserAccess.None)
            {
                buttonPaymentNote.Enabled = false;
            }
        }

        /// <summary>
        /// All three order note buttons (service, agreement, fee) share the single OrderSaveChanges
        /// right.
        /// </summary>
        private void buttonOrderServiceNote_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.OrderSaveChanges == Ekonomi.Form1.UserAccess.None)
            {
                buttonOrderServiceNote.Enabled = false;
            }
        }

        private void buttonOrderAgreementNote_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.OrderSaveChanges == Ekonomi.Form1.UserAccess.None)
            {
                buttonOrderAgreementNote.Enabled = false;
            }
        }

        private void buttonOrderFeeNote_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.OrderSaveChanges == Ekonomi.Form1.UserAccess.None)
            {
                buttonOrderFeeNote.Enabled = false;
            }
        }

        private void ToolStripMenuItemMassUpdate_EnabledChanged(object sender, EventArgs e)
        {
            // MassUpdate is a plain flag, not a UserAccess level, so false alone disables the
            // item. The add-note menu item depends on the same flag.
            if (loggedInUser.MassUpdate == false)
            {
                ToolStripMenuItemMassUpdate.Enabled = false;
            }
        }

        private void ToolStripMenuItemAddNote_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.MassUpdate == false)
            {
                ToolStripMenuItemAddNote.Enabled = false;
            }
        }

        private void ToolStripMenuItemList_EnabledChanged(object sender, EventArgs e)
        {
            // The Export flag governs both the list item and the list view export item.
            if (loggedInUser.Export == false)
            {
                ToolStripMenuItemList.Enabled = false;
            }
        }

        private void ToolStripMenuItemListViewExport_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.Export == false)
            {
                ToolStripMenuItemListViewExport.Enabled = false;
            }
        }
        #endregion

        private void ToolStripMenuItemLogTransaction_Click(object sender, EventArgs e)
        {
            // currentAction is assigned first, so it already holds the new value when
            // MakeFormVisible runs. The other menu handlers below keep the same order.
            currentAction = Ekonomi.Form1.Action.LogTransaction;
            MakeFormVisible(LogTransactionForm);
        }

        private void ToolStripMenuItemLogError_Click(object sender, EventArgs e)
        {
            currentAction = Ekonomi.Form1.Action.LogError;
            MakeFormVisible(LogErrorForm);
        }

        private void checkBoxBillLast_EnabledChanged(object sender, EventArgs e)
        {
            // Needs Full BillSaveChanges access; any lower level disables the check box.
            if (loggedInUser.BillSaveChanges != Ekonomi.Form1.UserAccess.Full)
            {
                checkBoxBillLast.Enabled = false;
            }
        }

        private void buttonSearch_Click(object sender, EventArgs e)
        {
            this.FreeSearch();
        }

        private void ToolStripMenuItemDatabaseBackup_Click(object sender, EventArgs e)
        {
            currentAction = Ekonomi.Form1.Action.DatabaseBackup;
            MakeFormVisible(DatabaseBackupForm);
        }

        private void ToolStripMenuItemBackupFiles_Click(object sender, EventArgs e)
        {
            currentAction = Ekonomi.Form1.Action.BackupFiles;
            MakeFormVisible(BackupFilesForm);
        }

        private void toolStripMenuItemVerificationYear_Click(object sender, EventArgs e)
        {
            currentAction = Ekonomi.Form1.Action.VerificationYear;
            MakeFormVisible(VerificationYearForm);
        }

        private void textBoxNumberGeneric_Leave(object sender, EventArgs e)
        {
            // Shared handler for numeric text boxes. Because sender is cast to Control, any
            // control wired to this event works, but a sender that is not a Control throws
            // InvalidCastException.
            Control textBox = (Control)sender;
            // When focus leaves, the typed text is replaced by the string that GetIntFromString
            // returns for it.
            textBox.Text = GetIntFromString(textBox.Text);
        }

        private void textBoxBillCustomerOCR_TextChanged(object sender, EventArgs e)
        {
            bool eventMethodEnabled = true;
            // With eventMethodEnabled set to true, this reads as "the box or the OCR button has
            // focus". Text set by code while focus is elsewhere therefore skips validation and the
            // bill update. Focus on buttonBillOCR also counts, so changes made while that button
            // is focused are handled too.
            if ((textBoxBillCustomerOCR.Focused == eventMethodEnabled) || (buttonBillOCR.Focused == eventMethodEnabled))
            {
                // Validation of the box runs before the bill change handling.
                ValidateTextBoxChange(textBoxBillCustomerOCR);
                BillTextBoxChanged();
            }
        }

        private void textBoxBillRemindNumber_TextChanged(object sender, EventArgs e)
        {
            bool eventMethodEnabled = true;
            // Only reacts to changes made while this box has focus, so filling it from code
            // elsewhere does not trigger the remind handling.
            if (textBoxBillRemindNumber.Focused == eventMethodEnabled)
            {
                ValidateTextBoxChange(textBoxBillRemindNumber);
                BillRemindTextBoxChanged();
            }
        }

        private void textBoxCreditBillNumber_TextChanged(object sender, EventArgs e)
        {
            bool eventMethodEnabled = true;
            // The same focus rule applies to the credit bill number before the credit bill
            // handling runs.
            if (textBoxCreditBillNumber.Focused == eventMethodEnabled)
            {
                ValidateTextBoxChange(textBoxCreditBillNumber);
                CreditBillTextBoxChanged();
            }
        }

        /// <summary>
        /// Runs on the BackgroundWorker's thread. The result goes into the numberOfEmailsFound
        /// field rather than e.Result, so the count is only meaningful to read after the worker has
        /// finished.
        /// </summary>
        private void backgroundWorkerEmail_DoWork(object sender, DoWorkEventArgs e)
        {
            SqlConnection myConnection = new SqlConnection();
            String defaultMessageError;
            SqlCommand myCommand;
            SqlDataReader myReader;

            // ConnectToDatabase is called before the try block. An exception from it skips the
            // catch and finally, and the BackgroundWorker reports it as the Error of
            // RunWorkerCompleted.
            myConnection = ConnectToDatabase(this.databaseConnection2);
            try
            {
                String mySelectQuery;
                DateTime dtNow;

                // Query to get number of rows not sent in Email table
                myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                mySelectQuery = "";
                // Counts e-mails still waiting to go out: active, not sent, not deleted and not
                // marked as failed. For example, with 5 active rows of which 2 are sent and 1 has
                // ErrorOnSend, the count is 2.
                mySelectQuery = mySelectQuery + "SELECT  COUNT (EmailID) AS 'COUNT' " +
                                                "FROM Email " +
                                                "WHERE Active = 'True' " +
                                                "AND Sent = 'False' " +
                                                "AND Deleted = 'False' " +
                                                "AND ErrorOnSend = 'False'";

                myCommand.CommandText = String.Format(mySelectQuery, this.Name);
                // Open is inside the try, so a SqlException while connecting is caught and logged
                // like a query error.
                myConnection.Open();

                // Get reader to return the appropriate number of values found
                myReader = myCommand.ExecuteReader();
                // An aggregate COUNT without GROUP BY returns exactly one row even when nothing
                // matches, so normally the value is read here. The else branch is a fallback that
                // gives 0.
                if (myReader.HasRows)
                {
                    myReader.Read();
                    // The count is converted through its string form. With no matching rows it
                    // reads "0" and stores 0.
                    numberOfEmailsFound = Convert.ToInt32(myReader["COUNT"].ToString());
                }
                else
                {
                    numberOfEmailsFound = 0;
                }
            }
            catch (SqlException ex)
            {
                // Only SqlException is caught. On such a failure numberOfEmailsFound is not
                // assigned and keeps its previous value.
                String msgLogStatement = "";
                // The logged message is picked by the selectedLanguage code. Any other value,
                // including null, falls through to the final branch.
                if (this.selectedLanguage == "en")
                {
                    defaultMessageError = "Error while retrieving e-mails.";
                }
                else if (this.selectedLanguage == "no")
                {
                    defaultMessageError = "Feil ved henting av e-post.";
                }
                else if (this.selectedLanguage == "de")
                {
                    defaultMessageError = "Fejl ved hentning af e-mail.";
                }
                else if (this.selectedLanguage == "fi")
                {
                    defaultMessageError = "Virhe sähköpostin hakemisen aikana.";
                }
                else
                {
                    defaultMessageError = "Fel vid hämtning av e-post.";
                }

                // Log
                DateTime dtNow = System.DateTime.Now;
                // Logs the current local time, the localized message and the SQL exception's own
                // message text.
                SaveErrorLogEntry(dtNow, defaultMessageError, ex.Message);
            }
            finally
            {
                // close connection
                myConnection.Close();
            }
        }
    }
}
