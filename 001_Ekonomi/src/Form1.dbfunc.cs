/*
 * Saves, clears and searches payments in the payment tab of the main form, and in the separate
 * payment-info form it shares fields with. A control whose fore color equals colorChangedText
 * counts as edited. On save, each such control first queues a history row under one shared history
 * id. Then every field is written with a single UPDATE, and PaymentSaved resets all colors to
 * colorSavedText. The search builds an " AND ..." filter string from the search controls and fills
 * listViewPayment from two queries: payments joined to their bill, then payments with no bill.
 * Activating a list row loads that payment by its id.
 */
using System;
using System.Management;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using Microsoft.Win32;
using System.DirectoryServices;
using System.Net.Mail;

namespace Ekonomi
{
    public partial class Form1 : Form
    {
        #region Payment

        /// <summary>
        /// Saves the loaded payment (currentPayment) only when the amount parses to something other
        /// than zero and a currency is chosen. For example, an amount of "0,00" or an empty
        /// currency shows the localized message instead and writes nothing. All history rows and
        /// the UPDATE share the one timestamp tempDateTime5, so the history and DateModified line
        /// up exactly.
        /// </summary>
        private void PaymentSaveChanges()
        {
            if (ConvertPriceFromStringToDouble(textBoxPaymentAmount.Text) != 0 && comboBoxPaymentCurrency.Text != "")
            {
                DateTime tempDateTime5 = DateTime.Now;
                // The returned history id groups every field-level entry added below into one
                // change event for this payment.
                string historyId = HistoryAdd(tempDateTime5, "Payment", currentPayment);

                // Only controls still showing colorChangedText get a history entry, so unchanged
                // fields leave no trace. The currency combo box has no such check: its value is
                // written by the UPDATE but never recorded in history.
                if (textBoxPaymentReference.ForeColor == colorChangedText)
                {
                    HistoryAddNvarchar(historyId, tempDateTime5, "Payment", currentPayment, "Reference", textBoxPaymentReference.Text);
                }
                if (textBoxPaymentAmount.ForeColor == colorChangedText)
                {
                    HistoryAddFloat(historyId, tempDateTime5, "Payment", currentPayment, "Amount", textBoxPaymentAmount.Text);
                }
                if (labelPaymentDate.ForeColor == colorChangedText)
                {
                    // The date's change state is read from the label's color, not the picker's, so
                    // the label is the marker a maintainer must keep in sync.
                    DateTime tempDateTime = dateTimePickerPaymentDate.Value;
                    HistoryAddDate(historyId, tempDateTime5, "Payment", currentPayment, "PaymentDate", tempDateTime);
                }
                if (textBoxPaymentFromAccount.ForeColor == colorChangedText)
                {
                    HistoryAddNvarchar(historyId, tempDateTime5, "Payment", currentPayment, "FromAccount", textBoxPaymentFromAccount.Text);
                }
                if (textBoxPaymentToAccount.ForeColor == colorChangedText)
                {
                    HistoryAddNvarchar(historyId, tempDateTime5, "Payment", currentPayment, "ToAccount", textBoxPaymentToAccount.Text);
                }
                if (textBoxPaymentOcr2.ForeColor == colorChangedText)
                {
                    HistoryAddNvarchar(historyId, tempDateTime5, "Payment", currentPayment, "OCR", textBoxPaymentOcr2.Text);
                }
                // These fields live on PaymentInfoForm but are tracked and saved together with the
                // main tab's fields, under the same history id.
                if (PaymentInfoForm.textBoxToBGAccount.ForeColor == colorChangedText)
                {
                    HistoryAddNvarchar(historyId, tempDateTime5, "Payment", currentPayment, "ToBGAccount", PaymentInfoForm.textBoxToBGAccount.Text);
                }
                if (PaymentInfoForm.textBoxText.ForeColor == colorChangedText)
                {
                    HistoryAddNvarchar(historyId, tempDateTime5, "Payment", currentPayment, "Text", PaymentInfoForm.textBoxText.Text);
                }
                if (PaymentInfoForm.textBoxName1.ForeColor == colorChangedText)
                {
                    HistoryAddNvarchar(historyId, tempDateTime5, "Payment", currentPayment, "Name1", PaymentInfoForm.textBoxName1.Text);
                }
                if (PaymentInfoForm.textBoxName2.ForeColor == colorChangedText)
                {
                    HistoryAddNvarchar(historyId, tempDateTime5, "Payment", currentPayment, "Name2", PaymentInfoForm.textBoxName2.Text);
                }
                if (PaymentInfoForm.textBoxAddress.ForeColor == colorChangedText)
                {
                    HistoryAddNvarchar(historyId, tempDateTime5, "Payment", currentPayment, "Address", PaymentInfoForm.textBoxAddress.Text);
                }
                if (PaymentInfoForm.textBoxZipCode.ForeColor == colorChangedText)
                {
                    HistoryAddNvarchar(historyId, tempDateTime5, "Payment", currentPayment, "ZipCode", PaymentInfoForm.textBoxZipCode.Text);
                }
                if (PaymentInfoForm.textBoxCity.ForeColor == colorChangedText)
                {
                    HistoryAddNvarchar(historyId, tempDateTime5, "Payment", currentPayment, "City", PaymentInfoForm.textBoxCity.Text);
                }
                if (PaymentInfoForm.textBoxCountry.ForeColor == colorChangedText)
                {
                    HistoryAddNvarchar(historyId, tempDateTime5, "Payment", currentPayment, "Country", PaymentInfoForm.textBoxCountry.Text);
                }
                if (PaymentInfoForm.textBoxOrganisationNumber.ForeColor == colorChangedText)
                {
                    HistoryAddNvarchar(historyId, tempDateTime5, "Payment", currentPayment, "OrganisationNumber", PaymentInfoForm.textBoxOrganisationNumber.Text);
                }
                if (checkBoxPaymentFinalised.ForeColor == colorChangedText)
                {
                    HistoryAddBoolean(historyId, tempDateTime5, "Payment", currentPayment, "Finalised", checkBoxPaymentFinalised.Checked);
                }
                if (checkBoxPaymentDoNotAccount.ForeColor == colorChangedText)
                {
                    HistoryAddBoolean(historyId, tempDateTime5, "Payment", currentPayment, "DoNotAccount", checkBoxPaymentDoNotAccount.Checked);
                }
                if (checkBoxPaymentImported.ForeColor == colorChangedText)
                {
                    HistoryAddBoolean(historyId, tempDateTime5, "Payment", currentPayment, "Imported", checkBoxPaymentImported.Checked);
                }

                SqlConnection currentSqlConnection = new SqlConnection();
                // The connection comes from ConnectToDatabase, so the empty SqlConnection created
                // on the line above is replaced before use.
                currentSqlConnection = ConnectToDatabase(databaseConnection2);
                try
                {
                    SqlCommand sqlComm = new SqlCommand();
                    sqlComm.Connection = currentSqlConnection;
                    sqlComm.CommandType = System.Data.CommandType.Text;
                    string strSqlCommand = "";

                    // Every column is written whether or not it changed; the change colors only
                    // decide which history rows are made.
                    strSqlCommand = "UPDATE Payment SET BillID = @BillID, Reference = @Reference, Amount = @Amount, Currency = @Currency, PaymentDate = @PaymentDate, FromAccount = @FromAccount, ToAccount = @ToAccount, OCR = @OCR, ToBGAccount = @ToBGAccount, Text = @Text, Name1 = @Name1, Name2 = @Name2, Address = @Address, ZipCode = @ZipCode, City = @City, Country = @Country, OrganisationNumber = @OrganisationNumber, Finalised = @Finalised, DoNotAccount = @DoNotAccount, Imported = @Imported, DateModified = @DateModified, UserModified = @UserModified WHERE PaymentID = @PaymentID";
                    // A null bill id or user name is sent as an empty string instead, because
                    // AddWithValue needs a value to infer a type.
                    sqlComm.Parameters.AddWithValue("@BillID", currentPaymentBill ?? "");
                    sqlComm.Parameters.AddWithValue("@Reference", textBoxPaymentReference.Text);
                    // The amount goes to the database as text with a decimal point, so "1234,50"
                    // typed in the box is sent as "1234.50".
                    sqlComm.Parameters.AddWithValue("@Amount", textBoxPaymentAmount.Text.Replace(",", "."));
                    sqlComm.Parameters.AddWithValue("@Currency", comboBoxPaymentCurrency.Text);
                    sqlComm.Parameters.AddWithValue("@PaymentDate", ConvertToSqlDate(dateTimePickerPaymentDate.Value));
                    sqlComm.Parameters.AddWithValue("@FromAccount", textBoxPaymentFromAccount.Text);
                    sqlComm.Parameters.AddWithValue("@ToAccount", textBoxPaymentToAccount.Text);
                    sqlComm.Parameters.AddWithValue("@OCR", textBoxPaymentOcr2.Text);
                    sqlComm.Parameters.AddWithValue("@ToBGAccount", PaymentInfoForm.textBoxToBGAccount.Text);
                    sqlComm.Parameters.AddWithValue("@Text", PaymentInfoForm.textBoxText.Text);
                    sqlComm.Parameters.AddWithValue("@Name1", PaymentInfoForm.textBoxName1.Text);
                    sqlComm.Parameters.AddWithValue("@Name2", PaymentInfoForm.textBoxName2.Text);
                    sqlComm.Parameters.AddWithValue("@Address", PaymentInfoForm.textBoxAddress.Text);
                    sqlComm.Parameters.AddWithValue("@ZipCode", PaymentInfoForm.textBoxZipCode.Text);
                    sqlComm.Parameters.AddWithValue("@City", PaymentInfoForm.textBoxCity.Text);
                    sqlComm.Parameters.AddWithValue("@Country", PaymentInfoForm.textBoxCountry.Text);
                    sqlComm.Parameters.AddWithValue("@OrganisationNumber", PaymentInfoForm.textBoxOrganisationNumber.Text);
                    // bool.ToString() gives "True" or "False", the same literals the search
                    // filters compare Finalised against.
                    sqlComm.Parameters.AddWithValue("@Finalised", checkBoxPaymentFinalised.Checked.ToString());
                    sqlComm.Parameters.AddWithValue("@DoNotAccount", checkBoxPaymentDoNotAccount.Checked.ToString());
                    sqlComm.Parameters.AddWithValue("@Imported", checkBoxPaymentImported.Checked.ToString());
                    sqlComm.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(tempDateTime5));
                    sqlComm.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                    sqlComm.Parameters.AddWithValue("@PaymentID", currentPayment ?? "");
                    sqlComm.CommandText = String.Format(strSqlCommand, Name);
                    currentSqlConnection.Open();
                    Int32 rowsAffected = sqlComm.ExecuteNonQuery();
                    // PaymentSaved runs only after ExecuteNonQuery returns without a SqlException,
                    // so on failure the fields keep their changed colors and can be saved again.
                    PaymentSaved();
                }
                catch (SqlException sqlError)
                {
                    SqlExceptionError(sqlError);
                    // Returning here skips the list refresh, the history insert and the log entry,
                    // so none of them records a save that failed. The finally block still closes
                    // the connection first.
                    return;
                }
                finally
                {
                    currentSqlConnection.Close();
                }
                PaymentListUpdateCurrentList(currentPayment, listViewPayment);
                // HistoryInsertSqlQuery runs only after the UPDATE succeeded, so the history
                // entries queued above are not acted on when the save fails.
                HistoryInsertSqlQuery();

                InsertLogEntry(SqlTransactionType.Update, "Payment", currentPayment);

                // When the saved payment belongs to the bill open on the bill tab, that bill is
                // refreshed so its view reflects the new payment values. An empty currentBill
                // never matches.
                if (currentPaymentBill == currentBill && currentBill != "")
                {
                    UpdateCurrentBill();
                }
            }
            else
            {
                string strErrorMessage;
                // The language code picks the message text. Any code not listed here falls through
                // to the final text.
                if (selectedLanguage == "en")
                {
                    strErrorMessage = "Amount and currency must be filled in.";
                }
                else if (selectedLanguage == "no")
                {
                    strErrorMessage = "Beløp og valuta må fylles ut.";
                }
                else if (selectedLanguage == "de")
                {
                    strErrorMessage = "Beløb og valuta skal udfyldes.";
                }
                else if (selectedLanguage == "fi")
                {
                    strErrorMessage = "Määrä ja valuutta on täytettävä.";
                }
                else
                {
                    strErrorMessage = "Belopp och valuta måste vara ifyllt.";
                }
                MessageBox.Show(strErrorMessage, GetMessageTitle(strErrorMessage), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Marks every tracked control as saved and disables both save buttons. PaymentSaveChanges
        /// and PaymentClear both end with it. The note and comment buttons are enabled only when a
        /// payment id is loaded, since notes and comments belong to a stored payment.
        /// </summary>
        private void PaymentSaved()
        {
            textBoxPaymentOcr.ForeColor = colorSavedText;
            textBoxPaymentBillNumber.ForeColor = colorSavedText;
            textBoxPaymentReference.ForeColor = colorSavedText;
            textBoxPaymentAmount.ForeColor = colorSavedText;
            textBoxPaymentOcr2.ForeColor = colorSavedText;
            labelPaymentDate.ForeColor = colorSavedText;
            dateTimePickerPaymentDate.ForeColor = colorSavedText;
            textBoxPaymentFromAccount.ForeColor = colorSavedText;
            textBoxPaymentToAccount.ForeColor = colorSavedText;
            checkBoxPaymentFinalised.ForeColor = colorSavedText;
            checkBoxPaymentDoNotAccount.ForeColor = colorSavedText;
            checkBoxPaymentImported.ForeColor = colorSavedText;
            buttonPaymentSaveNew.Enabled = false;
            buttonPaymentSaveChanges.Enabled = false;
            PaymentInfoForm.textBoxToBGAccount.ForeColor = colorSavedText;
            PaymentInfoForm.textBoxText.ForeColor = colorSavedText;
            PaymentInfoForm.textBoxName1.ForeColor = colorSavedText;
            PaymentInfoForm.textBoxName2.ForeColor = colorSavedText;
            PaymentInfoForm.textBoxAddress.ForeColor = colorSavedText;
            PaymentInfoForm.textBoxZipCode.ForeColor = colorSavedText;
            PaymentInfoForm.textBoxCity.ForeColor = colorSavedText;
            PaymentInfoForm.textBoxCountry.ForeColor = colorSavedText;
            PaymentInfoForm.textBoxOrganisationNumber.ForeColor = colorSavedText;

            // An empty currentPayment is the state PaymentClear sets, so after a clear both
            // buttons end up disabled.
            if (currentPayment != "")
            {
                buttonPaymentNote.Enabled = true;
                buttonPaymentComment.Enabled = true;
            }
            else
            {
                buttonPaymentNote.Enabled = false;
                buttonPaymentComment.Enabled = false;
            }
        }

        /// <summary>
        /// Resets the tab to a blank payment. boolChangeText is false while the fields are emptied,
        /// so PaymentTextBoxChanged does not enable "save changes" in response to these
        /// programmatic edits. It is set back to true before the final calls.
        /// </summary>
        private void PaymentClear()
        {
            boolChangeText = false;
            // "-1" is the bill id that the second search query selects as payments with no bill.
            currentPaymentBill = "-1";
            currentPayment = "";
            textBoxPaymentOcr.Text = "";
            textBoxPaymentBillNumber.Text = "";
            textBoxPaymentReference.Text = "";
            // The amount is reset through ConvertToPrice with "0", so it shows in the usual price
            // format. It also parses to zero, which keeps "save new" disabled in the amount
            // handler.
            textBoxPaymentAmount.Text = ConvertToPrice("", "0", false, false);
            DateTime tempDateTime = DateTime.Now;
            dateTimePickerPaymentDate.Value = tempDateTime;
            textBoxPaymentFromAccount.Text = "";
            textBoxPaymentToAccount.Text = "";
            textBoxPaymentOcr2.Text = "";
            checkBoxPaymentFinalised.Checked = false;
            checkBoxPaymentAccounted.Checked = false;
            dateTimePickerPaymentDate.Checked = false;
            checkBoxPaymentDoNotAccount.Checked = false;
            checkBoxPaymentImported.Checked = false;
            PaymentInfoForm.textBoxCode.Text = "";
            PaymentInfoForm.textBoxBGC.Text = "";
            PaymentInfoForm.textBoxAvi.Text = "";
            PaymentInfoForm.textBoxToBGAccount.Text = "";
            PaymentInfoForm.textBoxText.Text = "";
            PaymentInfoForm.textBoxName1.Text = "";
            PaymentInfoForm.textBoxName2.Text = "";
            PaymentInfoForm.textBoxAddress.Text = "";
            PaymentInfoForm.textBoxZipCode.Text = "";
            PaymentInfoForm.textBoxCity.Text = "";
            PaymentInfoForm.textBoxCountry.Text = "";
            PaymentInfoForm.textBoxOrganisationNumber.Text = "";
            PaymentInfoForm.textBoxToBank.Text = "";
            PaymentInfoForm.textBoxFromBank.Text = "";
            buttonPaymentSaveNew.Enabled = false;
            buttonPaymentSaveChanges.Enabled = false;
            buttonPaymentDelete.Enabled = false;
            buttonPaymentComment.Enabled = false;
            buttonPaymentComment.Text = strCommentTextEmpty;
            boolChangeText = true;
            // This runs after currentPayment has been emptied, so the note button is updated for
            // no payment.
            UpdateNoteButton("Payment", currentPayment, buttonPaymentNote);
            // Called last so that any colors the text-changed handlers applied while the fields
            // were emptied are reset to the saved color.
            PaymentSaved();
        }
        #endregion

        #region PaymentSearch
        /// <summary>
        /// Reformats the amount only while the box has focus, so text set from code is left as it
        /// is. "Save new" is enabled only for an amount that parses to something other than zero;
        /// the currency is checked later, when saving.
        /// </summary>
        private void textBoxPaymentAmount_TextChanged(object sender, EventArgs e)
        {
            bool tempBool = true;
            if (textBoxPaymentAmount.Focused == tempBool)
            {
                PriceTextChanged(textBoxPaymentAmount);
            }
            if (ConvertPriceFromStringToDouble(textBoxPaymentAmount.Text) == 0)
            {
                tempBool = false;
            }
            else
            {
                tempBool = true;
            }
            buttonPaymentSaveNew.Enabled = tempBool;

            ValidateTextBoxChange(textBoxPaymentAmount);
            PaymentTextBoxChanged();
        }

        private void textBoxPaymentBillNumber_TextChanged(object sender, EventArgs e)
        {
            ValidateTextBoxChange(textBoxPaymentBillNumber);
            PaymentTextBoxChanged();
        }

        private void textBoxPaymentOcr_TextChanged(object sender, EventArgs e)
        {
            ValidateTextBoxChange(textBoxPaymentOcr);
            PaymentTextBoxChanged();
        }

        private void textBoxPaymentReference_TextChanged(object sender, EventArgs e)
        {
            ValidateTextBoxChange(textBoxPaymentReference);
            PaymentTextBoxChanged();
        }

        /// <summary>
        /// "Save changes" can only be turned on here, and only when an existing payment is loaded
        /// and boolChangeText is true. Turning it off is left to PaymentSaved and PaymentClear.
        /// </summary>
        private void PaymentTextBoxChanged()
        {
            bool tempBool = true;
            if (!string.IsNullOrEmpty(currentPayment) && boolChangeText == tempBool)
            {
                buttonPaymentSaveChanges.Enabled = tempBool;
            }
        }

        /// <summary>
        /// Fills listViewPayment in two passes. The first joins Payment to Bill, so it lists only
        /// payments whose BillID matches a bill. The second adds payments with BillID '-1', which
        /// have no bill, and shows a blank bill number and OCR for them. The caller's sqlString
        /// must start with " AND", because it is appended right after the fixed WHERE conditions.
        /// </summary>
        private void PaymentListUpdate(string sqlString) // Updates the search result table
        {
            ProcessStart();

            listViewPayment.Items.Clear();

            SqlConnection currentSqlConnection = new SqlConnection();
            currentSqlConnection = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand sqlComm = new SqlCommand();
                sqlComm.Connection = currentSqlConnection;
                sqlComm.CommandType = System.Data.CommandType.Text;
                string strSqlCommand = "";
                string orderBy = "";
                if (sqlOrderResults != "")
                {
                    // sqlOrderResults is appended after the sort column as given. When it is
                    // empty, no ORDER BY is added.
                    orderBy = " ORDER BY Payment.PaymentDate " + sqlOrderResults;
                }
                // strSqlRowMaxPayment is inserted directly before the column list of both queries.
                strSqlCommand = "SELECT " + strSqlRowMaxPayment + "Payment.PaymentID,Payment.Reference,Payment.Amount,Payment.Currency,Payment.PaymentDate,Payment.Finalised,Bill.BillNumber,Bill.OCR FROM Payment, Bill WHERE Payment.Active = 'True' AND Payment.BillID = Bill.BillID " + sqlString + orderBy;
                sqlComm.CommandText = String.Format(strSqlCommand, Name);
                currentSqlConnection.Open();
                SqlDataReader tempSqlReader = sqlComm.ExecuteReader();
                if (tempSqlReader.HasRows)
                {
                    while (tempSqlReader.Read())
                    {
                        // Finalised is read as text and converted with Convert.ToBoolean, which
                        // depends on the stored "True"/"False" strings written by the save.
                        PaymentAddItem(tempSqlReader["PaymentID"].ToString(), tempSqlReader["PaymentDate"].ToString(), tempSqlReader["BillNumber"].ToString(), tempSqlReader["OCR"].ToString(), tempSqlReader["Reference"].ToString(), ConvertToPrice(tempSqlReader["Currency"].ToString(), tempSqlReader["Amount"].ToString(), false, false), Convert.ToBoolean(tempSqlReader["Finalised"].ToString()));
                    }
                }
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                // A failure returns at once, so the log entry and ProcessStop below are not
                // reached on this path.
                return;
            }
            finally
            {
                currentSqlConnection.Close();
            }

            // The second pass is skipped when the filter mentions a Bill column, because the
            // Payment-only query has no Bill table to refer to. It is also skipped when the first
            // pass already reached either result limit. For example, with searchMaxResults 100 and
            // a user limit of 50, a first pass returning 50 rows means no unbilled payments are
            // added.
            if (sqlString.Contains(" Bill.") == false && searchMaxResults > listViewPayment.Items.Count && loggedInUser.PaymentMaxSearchResults  > listViewPayment.Items.Count)
            {
                try
                {
                    SqlCommand sqlComm = new SqlCommand();
                    sqlComm.Connection = currentSqlConnection;
                    sqlComm.CommandType = System.Data.CommandType.Text;
                    string strSqlCommand = "";
                    string orderBy = "";
                    string strEmpty = "";
                    if (sqlOrderResults != "")
                    {
                        orderBy = " ORDER BY Payment.PaymentDate " + sqlOrderResults;
                    }
                    strSqlCommand = "SELECT " + strSqlRowMaxPayment + "Payment.PaymentID,Payment.Reference,Payment.Amount,Payment.Currency,Payment.PaymentDate,Payment.Finalised FROM Payment WHERE Payment.Active = 'True' AND Payment.BillID = '-1' " + sqlString + orderBy;
                    sqlComm.CommandText = String.Format(strSqlCommand, Name);
                    // The same connection object, closed by the first pass's finally, is opened
                    // again for this query.
                    currentSqlConnection.Open();
                    SqlDataReader tempSqlReader = sqlComm.ExecuteReader();
                    if (tempSqlReader.HasRows)
                    {
                        while (tempSqlReader.Read())
                        {
                            // Unbilled payments have no bill, so the bill number and OCR columns
                            // get empty strings.
                            strEmpty = "";
                            PaymentAddItem(tempSqlReader["PaymentID"].ToString(), tempSqlReader["PaymentDate"].ToString(), strEmpty, strEmpty, tempSqlReader["Reference"].ToString(), ConvertToPrice(tempSqlReader["Currency"].ToString(), tempSqlReader["Amount"].ToString(), false, false), Convert.ToBoolean(tempSqlReader["Finalised"].ToString()));
                        }
                    }
                }
                catch (SqlException sqlError)
                {
                    SqlExceptionError(sqlError);
                    return;
                }
                finally
                {
                    currentSqlConnection.Close();
                }
            }
            

            // One MultiSelect log entry is written per search with "-1" as the id, since a search
            // covers no single payment.
            InsertLogEntry(SqlTransactionType.MultiSelect, "Payment", "-1");

            ProcessStop();
        }

        /// <summary>
        /// Builds the filter that PaymentListUpdate appends to its WHERE clauses. The date range
        /// includes both ends. The finalised filter applies only when exactly one of the two boxes
        /// is checked: both checked or neither checked adds no condition, so both states are
        /// listed.
        /// </summary>
        private void buttonPaymentSearch_Click(object sender, EventArgs e)
        {
            bool tempBool = true;
            string strSqlCommand = "";
            if (checkBoxPaymentSearchDate.Checked == tempBool)
            {
                DateTime tempDateTimeStart = dateTimePickerPaymentDateFrom.Value;
                DateTime tempDateTimeStop = dateTimePickerPaymentDateTo.Value;
                strSqlCommand = strSqlCommand + " AND Payment.PaymentDate >= '" + ConvertToSqlDate(tempDateTimeStart) + "' AND Payment.PaymentDate <= '" + ConvertToSqlDate(tempDateTimeStop) + "'";
            }

            if (checkBoxPaymentSearchFinalised.Checked == tempBool && checkBoxPaymentSearchNotFinalised.Checked == false)
            {
                strSqlCommand = strSqlCommand + " AND Payment.Finalised = 'True'";
            }

            if (checkBoxPaymentSearchFinalised.Checked == false && checkBoxPaymentSearchNotFinalised.Checked == tempBool)
            {
                strSqlCommand = strSqlCommand + " AND Payment.Finalised = 'False'";
            }

            PaymentListUpdate(strSqlCommand);
        }

        private void listViewPayment_ItemActivate(object sender, EventArgs e)
        {
            ProcessStart();

            SelectPayment(listViewPayment);

            ProcessStop();
        }

        // The list is recorded on any mouse button, as for the other lists, so that the context menu's
        // commands (export, labels, clear) act on it.
        private void listViewPayment_MouseDown(object sender, MouseEventArgs e)
        {
            currentListView = SelectedListView.Payment;
            if (e.Button == MouseButtons.Right)
            {
                // e.Location is relative to the list, so it is converted to screen coordinates
                // before showing the menu.
                ShowContextMenu(listViewPayment, listViewPayment.PointToScreen(e.Location), true);
            }
        }

        /// <summary>
        /// Finds the first selected item by scanning from index 0. If nothing is selected, the loop
        /// ends with x equal to Count and nothing is loaded. For example, with three items and only
        /// index 1 selected, x stops at 1 and that item's Text is used as the PaymentID condition.
        /// An empty list skips the scan entirely.
        /// </summary>
        private void SelectPayment(ListView listView)
        {
            bool tempBool = true;
            int x = 0;
            if (0 < listView.Items.Count)
            {
                do
                {
                    if (listView.Items[x].Selected == tempBool)
                    {
                        break;
                    }
                    x++;
                }
                while (x < listView.Items.Count);
                if (x < listView.Items.Count)
                {
                    // The condition string is built from the item's Text and passed to
                    // LoadSelectedPayment, which takes it as the way to select the payment row.
                    LoadSelectedPayment("Payment.PaymentID = '" + listView.Items[x].Text + "'");
                }
            }
        }

        #endregion
    }
}
