/*
 * Manages the import tab, where OCR payment files are dropped onto a list, read, and listed again
 * from the OCRfile table. A search builds an optional date filter, and ImportListUpdate turns that
 * filter into a SELECT and fills the list row by row through ImportAddItem. Activating a row
 * switches to the incoming payments tab, filtered by that file's ID. The file also holds update
 * helpers for the Number column of the agreement, service and fee post tables, a column length
 * probe, and event handlers that keep bill, fee and customer fields in step with their checkboxes.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows;
using System.IO.Compression;
using Microsoft.Win32;


using System.Data;
using System.Xml.Serialization;
using System.Security.Cryptography;

using System.Security.Principal;

namespace Ekonomi
{
    public partial class Form1 : Form
    {







        private void buttonImportSearch_Click(object sender, EventArgs e)
        {
            bool trueValue = true;

            DateTime dateTimePickerValueFrom = dateTimePickerImportFrom.Value;
            DateTime dateTimePickerValueTo = dateTimePickerImportTo.Value;

            string sqlSecondPart = "";

            // Both bounds are inclusive and apply only when the date checkbox is ticked. An empty
            // filter string lists every active file.
            if (checkBoxImportSearchDate.Checked == trueValue)
            {
                sqlSecondPart = sqlSecondPart + " AND OCRDate >= '" + ConvertToSqlDate(dateTimePickerValueFrom) + "'";
                sqlSecondPart = sqlSecondPart + " AND OCRDate <= '" + ConvertToSqlDate(dateTimePickerValueTo) + "'";
            }

            // The filter is passed as a fragment that starts with " AND ", because
            // ImportListUpdate appends it directly after its own WHERE Active = 'True'.
            ImportListUpdate(sqlSecondPart);
        }

        private void ImportListUpdate(string searchString)
        {
            ProcessStart();

            listViewImport.Items.Clear();

            // The drop-hint label is shown first and hidden only once at least one row comes back,
            // so an empty result leaves the hint visible.
            labelPaymentDropFilesHere.Visible = true;

            using (SqlConnection sqlConnection1 = new SqlConnection())
            {
                SqlDataReader resultSet;
                string selectSQL;

                SqlCommand sqlStatement1 = new SqlCommand();
                // The connection that runs the query comes from ConnectToDatabase. It is closed in
                // the finally block, so it is released even when the query raises a SqlException.
                SqlConnection openCon2 = ConnectToDatabase(databaseConnection2);

                string orderResults = "";
                string sqlOrderString = orderResults;

                // The ORDER BY clause is added only when sqlOrderResults is not empty. For
                // example, "DESC" produces " ORDER BY OCRDate DESC", and an empty value leaves the
                // database order unchanged.
                if (sqlOrderResults != orderResults)
                {
                    sqlOrderString = " ORDER BY OCRDate " + this.sqlOrderResults;
                }

                try
                {
                    sqlStatement1.Connection = openCon2;
                    sqlStatement1.CommandType = CommandType.Text;

                    selectSQL = "";
                    // The clauses are concatenated in a fixed order: the select list, the Active
                    // filter, the caller's AND conditions, then the sort. The search fragment must
                    // therefore never contain its own WHERE or ORDER BY.
                    selectSQL = "SELECT " + strSqlRowMaxPayment + "OCRfileID,OCRDate,Payments,DateCreated FROM OCRfile WHERE Active = 'True'" + searchString + sqlOrderString;

                    sqlStatement1.CommandText = string.Format(selectSQL, this.Name);

                    openCon2.Open();
                    resultSet = sqlStatement1.ExecuteReader();

                    if (resultSet.HasRows == true)
                    {
                        labelPaymentDropFilesHere.Visible = false;

                        while (resultSet.Read())
                        {
                            // The columns are read by name, so their order in the select list does
                            // not matter. DateCreated is shown as the import date.
                            ImportAddItem(resultSet["OCRfileID"].ToString(), resultSet["OCRDate"].ToString(), resultSet["DateCreated"].ToString(), resultSet["Payments"].ToString());
                        }
                    }
                }
                catch (SqlException sqlException1)
                {
                    // A SqlException is reported through SqlExceptionError and execution carries
                    // on, so the log entry and ProcessStop still run afterwards.
                    SqlExceptionError(sqlException1);
                }
                finally
                {
                    openCon2.Close();
                }

                // The "-1" ID marks the log entry as a multi-row read rather than a read of one
                // file.
                InsertLogEntry(SqlTransactionType.MultiSelect, "OCRfile", "-1");

                ProcessStop();
            }
        }

        private void ImportAddItem(string id, string ocrDate, string importDate, string payments)
        {
            try
            {
                // The date text is parsed with the current culture and reduced to a short date.
                // For example, a stored "2020-03-05 00:00:00" is shown without its time part.
                DateTime dateTicketDue = Convert.ToDateTime(ocrDate);
                ocrDate = Convert.ToString(dateTicketDue.ToShortDateString());
            }
            catch (Exception exception1)
            {
                // A value that cannot be parsed does not stop the row from being added; the cell
                // shows "Wrong format" instead.
                ocrDate = "Wrong format";
            }

            try
            {
                DateTime dateTicketDue = Convert.ToDateTime(importDate);
                importDate = Convert.ToString(dateTicketDue.ToShortDateString());
            }
            catch (Exception exception1)
            {
                importDate = "Wrong format";
            }

            // The sub-items are added in column order: ID, OCR date, import date, payment count.
            // Any change to the list's columns must follow this order.
            ListViewItem item1 = new ListViewItem();
            item1.Text = id;
            item1.SubItems.Add(ocrDate);
            item1.SubItems.Add(importDate);
            item1.SubItems.Add(payments);
            listViewImport.Items.Add(item1);

            if ((item1 as IDisposable) != null)
            {
                (item1 as IDisposable).Dispose();
            }

            labelPaymentDropFilesHere.Visible = false;
        }

        private void listViewImport_DragDrop(object sender, DragEventArgs e)
        {
            // A user without the right to save new payments gets the access message, and no
            // dropped file is read.
            if (loggedInUser.PaymentSaveNew == 0)
            {
                AccessDeniedMessage();
            }
            else
            {

                ProcessStart();

                short i;
                int counter;

                string message1;
                string message2 = "";
                string message3;
                string message4;
                string message5;
                string message6;

                // The dropped paths are copied into a fixed array of 1000 slots. Every slot is set
                // to "" first, so the first empty slot marks the end of the real paths.
                string[] sFiles = new string[1000];
                for (i = 0; i < sFiles.Length; i++)
                {
                    sFiles[i] = (string)"";
                }

                i = 0;

                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop, false);
                for (int j = 0; j < files.Length; j++)
                {
                    sFiles[i] = files[j];
                    i++;

                }

                message1 = "";
                counter = 0;

                // Each path is passed to ReadOcrFile. The empty-slot check comes after the call,
                // so the first empty slot is also passed once before the loop stops.
                for (i = 0; i < sFiles.Length; i++)
                {
                    message2 = ReadOcrFile(sFiles[i]);

                    // A non-empty return from ReadOcrFile becomes a bullet line under a heading in
                    // the chosen language. The heading is written only for the first such line.
                    if ((message2 != ""))
                    {
                        if (selectedLanguage == "en")
                        {
                            message3 = "Files";
                        }
                        else if (selectedLanguage == "no")
                        {
                            message3 = "Filer";
                        }
                        else if (selectedLanguage == "de")
                        {
                            message3 = "Filer";
                        }
                        else if (selectedLanguage == "fi")
                        {
                            message3 = "Tiedostot";
                        }
                        else
                        {
                            message3 = "Filer";
                        }

                        if (message1 == "")
                        {
                            message1 = message3 + ":\r\n\r\n";
                        }

                        message1 = message1 + "- " + message2 + "\r\n";

                        // The count goes up only while the accumulated text has no "wrong format"
                        // entry, checked case-insensitively. The test reads the whole list, not
                        // just the current line, so once such an entry appears, no later file is
                        // counted.
                        if (!message1.ToLower().Contains("wrong format"))
                        {
                            counter++;
                        }
                    }

                    if (String.IsNullOrEmpty(sFiles[i]) == true)
                    {
                        break;
                    }
                }

                ProcessStop();

                // The summary depends on the count. At 0, a "none imported" text is shown together
                // with the file list. From 1 to 19, only the file list is shown. At 20 or more,
                // only the total is shown; for example, 25 gives "A total of 25 file(s) have been
                // imported." in English.
                if (counter == 0)
                {
                    if (selectedLanguage == "en")
                    {
                        message4 = "No file has been imported.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        message4 = "Ingen fil er importert.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        message4 = "Ingen fil er blevet importeret.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        message4 = "Tiedostoa ei ole tuotu.";
                    }
                    else
                    {
                        // Any language code not matched above falls through to this default text.
                        message4 = "Ingen fil har importerats.";
                    }
                    MessageBox.Show(message4 + "\r\n\r\n" + message1, GetMessageTitle(message4), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else if (counter < 20)
                {
                    message6 = message1;
                    MessageBox.Show(message6, GetMessageTitle(message6), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    if (selectedLanguage == "en")
                    {
                        message5 = "A total of " + counter + " file(s) have been imported.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        message5 = "Totalt " + counter + " fil(er) er importert.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        message5 = "I alt " + counter + " fil(er) er blevet importeret.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        message5 = "Yhteensä " + counter + " tiedostoa on tuotu.";
                    }
                    else
                    {
                        message5 = "Totalt " + counter + " fil(er) har importerats.";
                    }
                    MessageBox.Show(message5, GetMessageTitle(message5), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        private void listViewImport_DragEnter(object sender, DragEventArgs e)
        {
            // Only file drops are accepted. Any other data gets the None effect, so DragDrop is
            // never raised for it.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.All;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        private void dateTimePickerImportFrom_ValueChanged(object sender, EventArgs e)
        {
            DateTime dateTimePickerValueFrom = dateTimePickerImportFrom.Value;
            // The lower bound of the end picker follows the start date, so the search range cannot
            // be set to end before it starts.
            dateTimePickerImportTo.MinDate = dateTimePickerValueFrom;
        }

        private void listViewImport_ItemActivate(object sender, EventArgs e)
        {
            ProcessStart();
            // The lookup and tab switch happen between ProcessStart and ProcessStop, the same
            // pairing used around the other list loads.
            SelectImport(listViewImport);
            ProcessStop();
        }

        // The list is recorded on any mouse button, as for the other lists, so that the context menu's
        // commands (export, clear) act on it. Its rows are payments, so mass update is not offered.
        private void listViewImport_MouseDown(object sender, MouseEventArgs e)
        {
            currentListView = SelectedListView.Ocr;
            if (e.Button == MouseButtons.Right)
            {
                ShowContextMenu(listViewImport, listViewImport.PointToScreen(e.Location), true, false);
            }
        }

        private void SelectImport(ListView listView)
        {
            bool trueValue = true;
            int itemValue = 0;
            // A user without payment read rights gets no response at all when activating a row.
            if (loggedInUser.PaymentRead != 0)
            {
                // The loop stops at the first selected row. If no row is selected, itemValue ends
                // equal to Count, and the check below skips the navigation.
                for (itemValue = 0; itemValue < listView.Items.Count; itemValue++)
                {
                    if (listView.Items[itemValue].Selected == trueValue)
                    {
                        break;
                    }
                }

                if (itemValue < listView.Items.Count)
                {
                    // The inner payment tab is selected before the main tab, so the payment page
                    // opens already showing incoming payments.
                    tabControlPayment.SelectedTab = tabPagePaymentIn;
                    tabControlMain.SelectedTab = tabPagePayment;

                    // The row's text is the OCRfileID written by ImportAddItem. The payment list
                    // is filtered to that file's payments only.
                    PaymentListUpdate(" AND Payment.OCRFileID = '" + listView.Items[itemValue].Text + "'");

                    InsertLogEntry(SqlTransactionType.Select, "OCRfile", listView.Items[itemValue].Text);
                }
            }
        }

        /// <summary>
        /// Sets the Number column of one AgreementPost row. The two values go in as SQL parameters,
        /// and ServicePost and FeePost have identical helpers.
        /// </summary>
        private void TEMP_UpdateAgreementPost(string id, short number)
        {
            using (SqlConnection sqlConnection1 = new SqlConnection())
            {
                SqlCommand sqlStatement1 = new SqlCommand();
                SqlConnection openCon2 = ConnectToDatabase(databaseConnection2);

                try
                {
                    sqlStatement1.Connection = openCon2;
                    sqlStatement1.CommandType = CommandType.Text;

                    string insertSQL = "";
                    insertSQL = "UPDATE AgreementPost SET " +
                                " Number = @Number" +
                                " WHERE AgreementPostID = @ID";

                    sqlStatement1.CommandText = string.Format(insertSQL, this.Name);
                    sqlStatement1.Parameters.AddWithValue("@Number", number);
                    // A null ID is sent as DBNull. Because "= NULL" is never true in SQL, such a
                    // call matches no row and changes nothing.
                    sqlStatement1.Parameters.AddWithValue("@ID", (object)id ?? DBNull.Value);

                    openCon2.Open();
                    int rowsAffected;
                    // The affected-row count is stored but not acted on, so an ID that matches
                    // nothing goes unreported.
                    rowsAffected = sqlStatement1.ExecuteNonQuery();
                }
                catch (SqlException sqlException1)
                {
                    SqlExceptionError(sqlException1);
                }
                finally
                {
                    openCon2.Close();
                }
            }
        }

        /// <summary>
        /// Same steps as TEMP_UpdateAgreementPost, but against ServicePost keyed by ServicePostID.
        /// </summary>
        private void TEMP_UpdateServicePost(string id, short number)
        {
            using (SqlConnection sqlConnection1 = new SqlConnection())
            {
                SqlCommand sqlStatement1 = new SqlCommand();
                SqlConnection openCon2 = ConnectToDatabase(databaseConnection2);

                try
                {
                    sqlStatement1.Connection = openCon2;
                    sqlStatement1.CommandType = CommandType.Text;

                    string insertSQL = "";
                    insertSQL = "UPDATE ServicePost SET " +
                                " Number = @Number" +
                                " WHERE ServicePostID = @ID";

                    sqlStatement1.CommandText = string.Format(insertSQL, this.Name);
                    sqlStatement1.Parameters.AddWithValue("@Number", number);
                    sqlStatement1.Parameters.AddWithValue("@ID", (object)id ?? DBNull.Value);

                    openCon2.Open();
                    int rowsAffected;
                    rowsAffected = sqlStatement1.ExecuteNonQuery();
                }
                catch (SqlException sqlException1)
                {
                    SqlExceptionError(sqlException1);
                }
                finally
                {
                    openCon2.Close();
                }
            }
        }

        /// <summary>
        /// Same steps as TEMP_UpdateAgreementPost, but against FeePost keyed by FeePostID.
        /// </summary>
        private void TEMP_UpdateFeePost(string id, short number)
        {
            using (SqlConnection sqlConnection1 = new SqlConnection())
            {
                SqlCommand sqlStatement1 = new SqlCommand();
                SqlConnection openCon2 = ConnectToDatabase(databaseConnection2);

                try
                {
                    sqlStatement1.Connection = openCon2;
                    sqlStatement1.CommandType = CommandType.Text;

                    string insertSQL = "";
                    insertSQL = "UPDATE FeePost SET " +
                                " Number = @Number" +
                                " WHERE FeePostID = @ID";

                    sqlStatement1.CommandText = string.Format(insertSQL, this.Name);
                    sqlStatement1.Parameters.AddWithValue("@Number", number);
                    sqlStatement1.Parameters.AddWithValue("@ID", (object)id ?? DBNull.Value);

                    openCon2.Open();
                    int rowsAffected;
                    rowsAffected = sqlStatement1.ExecuteNonQuery();
                }
                catch (SqlException sqlException1)
                {
                    SqlExceptionError(sqlException1);
                }
                finally
                {
                    openCon2.Close();
                }
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            using (SqlConnection sqlConnection1 = new SqlConnection())
            {
                SqlCommand sqlStatement1 = new SqlCommand();
                SqlDataReader resultSet;
                SqlConnection openCon2 = ConnectToDatabase(databaseConnection2);

                try
                {
                    sqlStatement1.Connection = openCon2;
                    sqlStatement1.CommandType = CommandType.Text;

                    string selectSQL = "";

                    // COL_LENGTH returns the defined length of Customer.Email in bytes. It returns
                    // NULL when the column or table does not exist, which the message box shows as
                    // an empty string, and -1 for a max-length column.
                    selectSQL = "SELECT COL_LENGTH('Customer','Email') AS 'EmailLength'";

                    sqlStatement1.CommandText = string.Format(selectSQL, this.Name);

                    openCon2.Open();
                    resultSet = sqlStatement1.ExecuteReader();

                    if (resultSet.HasRows == true)
                    {
                        while (resultSet.Read())
                        {
                            string value1 = "EmailLength";
                            MessageBox.Show(resultSet[value1].ToString(), value1, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                }
                catch (SqlException sqlException1)
                {
                    SqlExceptionError(sqlException1);
                }
                finally
                {
                    openCon2.Close();
                }
            }
        }

        private void checkBoxTemplateFeeBill_CheckedChanged(object sender, EventArgs e)
        {
            // The checkbox change is validated first, and then the template fee form is marked as
            // edited.
            ValidateCheckBoxChange(checkBoxTemplateFeeBill);
            TemplateFeeTextBoxChanged();
        }

        private void checkBoxOrderFeeBill_CheckedChanged(object sender, EventArgs e)
        {
            // Same order as the template fee checkbox, applied to the order fee form.
            ValidateCheckBoxChange(checkBoxOrderFeeBill);
            OrderFeeTextBoxChanged();
        }

        private void checkBoxCustomerBillFee_CheckedChanged(object sender, EventArgs e)
        {
            bool checkboxValue = true;
            // Validation and the edited mark run only when the checkbox has focus, so a
            // programmatic change, such as loading a customer or the combo box clearing it, does
            // not mark the customer as edited.
            if (checkBoxCustomerBillFee.Focused == checkboxValue)
            {
                ValidateCheckBoxChange(checkBoxCustomerBillFee);
                CustomerTextBoxChanged();
            }

            // The fee combo box is usable only while the box is checked. Unchecking it also clears
            // the combo box text, so a hidden fee choice is never left behind.
            if (checkBoxCustomerBillFee.Checked == checkboxValue)
            {
                comboBoxCustomerBillFee.Enabled = true;
            }
            else
            {
                comboBoxCustomerBillFee.Enabled = false;
                comboBoxCustomerBillFee.Text = "";
            }
        }

        private void comboBoxCustomerBillFee_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Committing an empty choice unchecks the box. That raises CheckedChanged, which
            // disables and clears the combo box but skips validation because the checkbox lacks
            // focus. The validation then happens on the next line instead.
            if (String.IsNullOrEmpty(comboBoxCustomerBillFee.Text))
            {
                checkBoxCustomerBillFee.Checked = false;
            }

            ValidateCheckBoxChange(checkBoxCustomerBillFee);
            CustomerTextBoxChanged();
        }

        private void comboBoxTemplateFeeVat_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // The VAT label is validated and the form is marked as edited before the percentage
            // text box is refilled.
            ValidateLabelChange(labelTemplateFeeVat);
            TemplateFeeTextBoxChanged();

            ProcessStart();
            // The percentage is taken from the chosen VAT entry's text by GetPercentFromVatText,
            // so the text box always mirrors the combo box after a user choice.
            textBoxTemplateFeeVat.Text = GetPercentFromVatText(comboBoxTemplateFeeVat.Text);
            ProcessStop();
        }

        private void checkBoxBillLast_CheckedChanged(object sender, EventArgs e)
        {
            ValidateCheckBoxChange(checkBoxBillLast);
            BillTextBoxChanged();
        }

        private void listViewBill_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void dateTimePickerBillDueDate_ValueChanged(object sender, EventArgs e)
        {
            bool trueValue = true;
            // The bill is marked as edited on every value change. The label is validated only when
            // the picker has focus, so dates set in code do not flag the label.
            BillTextBoxChanged();

            if (dateTimePickerBillDueDate.Focused == trueValue)
            {
                ValidateLabelChange(labelBillDueDate);
            }
        }

        private void buttonOrderAgreementAdvancedSearch_Click(object sender, EventArgs e)
        {
            // Module1.g_int is reset to -1, and the current action is set, before the shared
            // advanced search form is prepared. The same form instance is also used for other
            // searches.
            Module1.g_int = -1;
            currentAction = Action.SearchOrderAgreement;

            // Every yes and no filter is enabled, because the shared form may still have some
            // disabled from a search that does not offer them.
            AdvancedSearchAgreementForm.checkBoxRenewYes.Enabled = true;
            AdvancedSearchAgreementForm.checkBoxUpdatePriceYes.Enabled = true;
            AdvancedSearchAgreementForm.checkBoxCanceledYes.Enabled = true;
            AdvancedSearchAgreementForm.checkBoxKeepBillingYes.Enabled = true;

            AdvancedSearchAgreementForm.checkBoxRenewNo.Enabled = true;
            AdvancedSearchAgreementForm.checkBoxUpdatePriceNo.Enabled = true;
            AdvancedSearchAgreementForm.checkBoxCanceledNo.Enabled = true;
            AdvancedSearchAgreementForm.checkBoxKeepBillingNo.Enabled = true;

            AdvancedSearchAgreementForm.checkBoxCanceledDate.Enabled = true;

            AdvancedSearchAgreementForm.checkBoxFirstStartDate.Enabled = true;
            AdvancedSearchAgreementForm.checkBoxStartDate.Enabled = true;
            AdvancedSearchAgreementForm.checkBoxEndDate.Enabled = true;

            AdvancedSearchAgreementForm.checkBoxBillStart.Enabled = true;

            AdvancedSearchAgreementForm.checkBoxLength.Enabled = true;
            AdvancedSearchAgreementForm.checkBoxBillIntervall.Enabled = true;
            AdvancedSearchAgreementForm.checkBoxPriceMonth.Enabled = true;

            AdvancedSearchAgreementForm.checkBoxDiscount.Enabled = true;

            AdvancedSearchAgreementForm.textBoxCampaign.Enabled = true;
            AdvancedSearchAgreementForm.textBoxSupplier.Enabled = true;
            AdvancedSearchAgreementForm.textBoxAgreementReference.Enabled = true;

            AdvancedSearchAgreementForm.buttonMonth.Enabled = true;

            // The form is validated after all controls are enabled and before it is shown, so it
            // opens in a consistent state.
            AdvancedSearchAgreementForm.ValidateForm();

            MakeFormVisible(AdvancedSearchAgreementForm);
        }

        public void Test(string pub)
        {

        }
    }
}
