/*
 * Saves the edits of the selected bill and holds the small handlers that feed that save.
 * BillSaveChanges runs a chain of steps on one shared connection: it checks the latest reminder's
 * due date, detects a changed bill number, and compares the stored Terminated and Paid values with
 * the check boxes. Each step opens and closes the connection in its own try/finally, and a Cancel
 * answer, a duplicate number, a blocking credit bill or an SqlException ends the method at that
 * point. If it gets through, it records history, updates the Bill row in one statement and
 * refreshes the lists. The change handlers mark edited controls and enable the save button through
 * currentBill and boolChangeText.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO.Compression;
using System.Windows.Forms;
using BarcodeLib;
using ZXing;
using ZXing.QrCode;
using ZXing.QrCode.Internal;
using System.DirectoryServices;
using System.Management;
using System.Management.Instrumentation;
using System.Net.NetworkInformation;

namespace Ekonomi
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Each prompt reads selectedLanguage: "en", "no", "de" and "fi" get their own text, and
        /// any other value falls through to the last text in the chain. Work already written before
        /// an early return stays written; for example, a reminder moved at the first prompt keeps
        /// its new due date when the duplicate-number check later stops the save.
        /// </summary>
        private void BillSaveChanges()
        {
            // saveChanges is a local constant true, so every "== saveChanges" comparison in this
            // method is just a test for true.
            bool saveChanges = true;
            // Without a selected bill, no query runs and nothing is saved.
            if (String.IsNullOrEmpty(currentBill))
                MessageBox.Show("The current ID is empty.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            else
            {
                SqlConnection connection = new SqlConnection();
                // This connection object is reused by every command below. Because each step
                // closes it in a finally block, the next step can call Open again on the same
                // object.
                connection = ConnectToDatabase(databaseConnection2);


                string message;
                // Set only after a BillRemind UPDATE succeeds. It decides near the end whether the
                // reminder list and the current reminder are reloaded.
                bool billRemindChanged = false;
                SqlCommand command0 = new SqlCommand();
                command0.Connection = connection;
                command0.CommandType = CommandType.Text;
                string cmd0 = "";
                // Ordering by Count descending makes the first row the newest of this bill's
                // active reminders that fall due before the new bill due date. Example: reminders
                // with Count 1 due on the 10th and Count 2 due on the 20th, and a bill due on the
                // 25th, give the Count 2 row.
                cmd0 = "SELECT BillRemindID,DueDate FROM BillRemind WHERE Active = 'True' AND BillID = @BillID AND DueDate < @DueDate ORDER BY Count DESC";
                command0.Parameters.AddWithValue("@BillID", currentBill);
                command0.Parameters.AddWithValue("@DueDate", ConvertToSqlDate(dateTimePickerBillDueDate.Value));
                string currentBillRemindID = "";
                try
                {
                    // cmd0 has no format placeholders, so string.Format returns the query text
                    // unchanged.
                    command0.CommandText = string.Format(cmd0, this.Name);
                    connection.Open();
                    SqlDataReader reader0 = command0.ExecuteReader();
                    if (reader0.HasRows)
                    {
                        reader0.Read();
                        // This compares against the picker's full DateTime, time included. The ID
                        // is kept only when this check also passes, so an empty
                        // currentBillRemindID means there is no reminder to move.
                        if (Convert.ToDateTime(reader0["DueDate"].ToString()) < dateTimePickerBillDueDate.Value)
                            currentBillRemindID = reader0["BillRemindID"].ToString();
                    }
                }
                catch (SqlException ex)
                {
                    // SqlExceptionError reports the failure. Returning here skips every later
                    // step, so nothing is saved.
                    SqlExceptionError(ex);
                    return;
                }
                finally
                {
                    connection.Close();
                }
                // The offer is skipped when the bill is about to be terminated, because
                // termination marks all of its reminders terminated further down.
                if (currentBillRemindID != "" && checkBoxBillTerminated.Checked == false)
                {
                    if (selectedLanguage == "en")
                        message = "The invoice has a due date that exceeds the due date for the last reminder of the invoice. Do you want to change the reminder due date to the same as for the invoice?";
                    else if (selectedLanguage == "no")
                        message = "Fakturaen har forfallsdato som overstiger forfallsdato for fakturaens siste påminnesle. Vil du endre påminnelsesfristen til det samme som for fakturaen?";
                    else if (selectedLanguage == "de")
                        message = "Fakturaen har en forfaldsdato, der overstiger forfaldsdatoen for fakturaens sidste påmindelse. Vil du ændre påmindelsesfristen til det samme som for fakturaen?";
                    else if (selectedLanguage == "fi")
                        message = "Laskussa on eräpäivä, joka ylittää laskun viimeisen laskun eräpäivän. Haluatko vaihtaa muistutuksen eräpäivän samaan kuin laskuun?";
                    else
                        message = "Fakturan har ett förfallodatum som överstiger förfallodatumet för fakturans senaste påminnesle. Vill du ändra påminnelsens förfallodatum till samma som för fakturan?";
                    // Cancel stops the whole save. No leaves the reminder as it is and carries on
                    // with the save. Yes moves only that reminder's due date to the bill's due
                    // date.
                    DialogResult dialogResult1 = System.Windows.Forms.MessageBox.Show(this, message, GetMessageTitle(message), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    if (dialogResult1 == DialogResult.Cancel)
                    {
                        return;
                    }
                    else if (dialogResult1 == DialogResult.Yes)
                    {
                        try
                        {
                            SqlCommand command = new SqlCommand();
                            command.Connection = connection;
                            command.CommandType = CommandType.Text;
                            DateTime dateTime = DateTime.Now;
                            string cmd = "";
                            // Only the single reminder found above is changed; the other reminders
                            // of the bill keep their dates.
                            cmd = "UPDATE BillRemind SET DueDate = @DueDate, DateModified = @DateModified, UserModified = @UserModified WHERE BillRemindID = @BillRemindID";
                            command.Parameters.AddWithValue("@DueDate", ConvertToSqlDate(dateTimePickerBillDueDate.Value));
                            command.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateTime));
                            command.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                            command.Parameters.AddWithValue("@BillRemindID", currentBillRemindID);
                            command.CommandText = string.Format(cmd, this.Name);
                            connection.Open();
                            // The affected row count is not used. Reaching the next line without
                            // an SqlException is what counts as success.
                            int result = command.ExecuteNonQuery();
                            billRemindChanged = true;
                        }
                        catch (SqlException ex)
                        {
                            SqlExceptionError(ex);
                            return;
                        }
                        finally
                        {
                            connection.Close();
                        }
                    }
                }

                // Holds the stored number, not the typed one, and only when the two differ. It
                // serves both as the flag for the duplicate check and as the old text to replace
                // in the bill list. Empty means the number is unchanged or the row was not found.
                string newBillNumber = "";
                SqlCommand command1 = new SqlCommand();
                command1.Connection = connection;
                command1.CommandType = CommandType.Text;
                string cmd1 = "";
                cmd1 = "SELECT BillNumber FROM Bill WHERE BillID = @BillID";
                command1.Parameters.AddWithValue("@BillID", currentBill);
                try
                {
                    command1.CommandText = string.Format(cmd1, this.Name);
                    connection.Open();
                    SqlDataReader reader = command1.ExecuteReader();
                    if (reader.HasRows)
                    {
                        reader.Read();
                        // Example: stored "1001" and a text box showing "1002" give newBillNumber
                        // = "1001".
                        if (reader["BillNumber"].ToString() != textBoxBillCustomerBillNumber.Text)
                            newBillNumber = reader["BillNumber"].ToString();
                    }
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return;
                }
                finally
                {
                    connection.Close();
                }
                // These flags describe how the check boxes differ from the stored row. All three
                // stay false unless the query below runs.
                bool billTerminatedBefore = false;
                bool billTerminatedBecomeTrue = false;
                bool billPaidBecomeTrue = false;
                // The stored state is read only when Billed or Paid is ticked. For a bill with
                // neither ticked, terminating it offers no credit and un-terminating it skips the
                // credit-bill check.
                if (checkBoxBillBilled.Checked == true || checkBoxBillPaid.Checked == true)
                {
                    SqlCommand command4 = new SqlCommand();
                    command4.Connection = connection;
                    command4.CommandType = CommandType.Text;
                    string cmd4 = "";
                    cmd4 = "SELECT Terminated,Paid FROM Bill WHERE BillID = @BillID";
                    command4.Parameters.AddWithValue("@BillID", currentBill);
                    try
                    {
                        command4.CommandText = string.Format(cmd4, this.Name);
                        connection.Open();
                        SqlDataReader reader = command4.ExecuteReader();

                        if (reader.HasRows)
                        {
                            reader.Read();

                            // The stored value is false and the box is ticked, so the bill is
                            // being terminated by this save.
                            if (Convert.ToBoolean(reader["Terminated"].ToString()) == false)
                            {
                                if (checkBoxBillTerminated.Checked == saveChanges)
                                    billTerminatedBecomeTrue = true;
                            }
                            // The stored value is true and the box is cleared, so the termination
                            // is being undone. The credit-bill check below then decides whether
                            // that is allowed.
                            if (Convert.ToBoolean(reader["Terminated"].ToString()) == saveChanges)
                            {
                                if (checkBoxBillTerminated.Checked == false)
                                    billTerminatedBefore = true;
                            }
                            // The stored value is false and Paid is ticked, so the bill has just
                            // been marked paid. This drives the payment prompt and the later
                            // opening of the payment form.
                            if (Convert.ToBoolean(reader["Paid"].ToString()) == false)
                            {
                                if (checkBoxBillPaid.Checked == saveChanges)
                                    billPaidBecomeTrue = true;
                            }
                        }
                    }
                    catch (SqlException ex)
                    {
                        SqlExceptionError(ex);
                        return;
                    }
                    finally
                    {
                        connection.Close();
                    }
                }
                // A changed number must not already belong to another bill. The query excludes the
                // current BillID so that the bill itself never counts as a clash.
                if (newBillNumber != "")
                {
                    SqlCommand commandA = new SqlCommand();
                    commandA.Connection = connection;
                    commandA.CommandType = CommandType.Text;
                    string cmdA = "";
                    cmdA = "SELECT BillNumber FROM Bill WHERE BillID != @BillID AND BillNumber = @BillNumber";
                    commandA.Parameters.AddWithValue("@BillID", currentBill);
                    commandA.Parameters.AddWithValue("@BillNumber", textBoxBillCustomerBillNumber.Text);
                    try
                    {
                        commandA.CommandText = string.Format(cmdA, this.Name);
                        connection.Open();
                        SqlDataReader reader = commandA.ExecuteReader();
                        // Any returned row means the number is taken. The save stops after the
                        // message, and the list entry keeps its old number.
                        if (reader.HasRows)
                        {
                            reader.Read();
                            string result = reader["BillNumber"].ToString();

                            string message1 = "";
                            if (selectedLanguage == "en")
                                message1 = "An invoice with the same number already exists.";
                            else if (selectedLanguage == "no")
                                message1 = "En faktura med samme nummer eksisterer allerede.";
                            else if (selectedLanguage == "de")
                                message1 = "Der findes allerede en faktura med samme nummer.";
                            else if (selectedLanguage == "fi")
                                message1 = "Laskusta, jolla on sama numero, on jo olemassa.";
                            else
                                message1 = "En faktura med samma nummer finns redan.";
                            System.Windows.Forms.MessageBox.Show(message1, GetMessageTitle(message1), MessageBoxButtons.OK, MessageBoxIcon.Information);
                            // The finally block calls Close again after this one. A second Close
                            // on a closed SqlConnection does nothing.
                            connection.Close();
                            return;
                        }
                    }
                    catch (SqlException ex)
                    {
                        SqlExceptionError(ex);
                        return;
                    }
                    finally
                    {
                        connection.Close();
                    }
                    // Runs only when no clash was found. It renames the first-column entry in the
                    // bill list from the old number to the new one.
                    ChangeTextInListView(listViewBill, 0, newBillNumber, textBoxBillCustomerBillNumber.Text);
                }

                // The payment prompt appears only when Paid went from false to true in this save.
                if (billPaidBecomeTrue == saveChanges)
                {
                    double remainingCurrencyLeft = 0;
                    try
                    {
                        string temp = textBoxBillAmountRemain.Text;

                        temp = temp.Replace(",", strDecimal);
                        temp = temp.Replace(".", strDecimal);
                        remainingCurrencyLeft = Convert.ToDouble(temp);

                    }
                    catch (Exception)
                    {
                    }
                    // A parse failure is swallowed and leaves zero, so an unreadable or empty
                    // remaining amount gives no prompt, just like a bill that is fully paid.
                    if (remainingCurrencyLeft > 0)
                    {
                        if (selectedLanguage == "en")
                            message = "The invoice has been marked as paid. Would you like to add a payment?";
                        else if (selectedLanguage == "no")
                            message = "Fakturaen er merket som betalt. Vil du legge til en betaling?";
                        else if (selectedLanguage == "de")
                            message = "Fakturaen er markeret som betalt. Vil du tilføje en betaling?";
                        else if (selectedLanguage == "fi")
                            message = "Lasku on merkitty maksettuina. Haluatko lisätä maksun?";
                        else
                            message = "Fakturan har markerats som betald. Vill du lägga till en inbetalning?";
                        // Cancel stops the save. No saves the bill as paid without a payment. Yes
                        // fills in the payment form here but shows it only after the save
                        // succeeds.
                        DialogResult dialogResult = System.Windows.Forms.MessageBox.Show(this, message, GetMessageTitle(message), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                        if (dialogResult == DialogResult.Cancel)
                        {
                            return;
                        }
                        else if (dialogResult == DialogResult.Yes)
                        {
                            // The payment reference is the OCR number when one is entered, and
                            // otherwise the bill number.
                            if (textBoxBillCustomerOCR.Text != "")
                                AddPaymentForm.reference = textBoxBillCustomerOCR.Text;
                            else
                                AddPaymentForm.reference = textBoxBillCustomerBillNumber.Text;
                            AddPaymentForm.billID = currentBill;
                            AddPaymentForm.labelCurrency.Text = textBoxBillCurrency.Text;
                            AddPaymentForm.textBoxAmount.Text = textBoxBillAmountRemain.Text;
                            AddPaymentForm.dateTimePicker.Value = dateTimePickerBillPayDate.Value;
                            // Clearing Paid makes the UPDATE store the bill as unpaid until the
                            // payment is entered. It also fires checkBoxBillPaid_CheckedChanged,
                            // which disables the pay date picker. The later check of
                            // !checkBoxBillPaid.Checked tells apart the Yes answer, which opens
                            // the form.
                            checkBoxBillPaid.Checked = false;
                        }
                    }
                }
                // An empty result or "-1" counts as no term selected, both in the credit condition
                // below and in the final save.
                string termID = GetTermIDFromTermText(comboBoxBillTerms.Text);
                string deliveryTermID = GetTermDeliveryIDFromTermText(comboBoxBillDeliveryTerms.Text);
                // A credit is offered only when the invoice becomes terminated with a remaining
                // amount above zero, and both terms resolve, so that the save below runs. This
                // amount is parsed by ConvertPriceFromStringToDouble rather than by the separator
                // handling above.
                if (billTerminatedBecomeTrue == saveChanges && ConvertPriceFromStringToDouble(textBoxBillAmountRemain.Text) > 0 && termID != "" && termID != "-1" && deliveryTermID != "" && deliveryTermID != "-1")
                {
                    if (selectedLanguage == "en")
                        message = "The invoice will be terminated. Do you want to credit the invoice?";
                    else if (selectedLanguage == "no")
                        message = "Fakturaen vil bli avlyst. Ønsker du å kreditere fakturaen?";
                    else if (selectedLanguage == "de")
                        message = "Fakturaen bliver annulert. Vil du kreditere fakturaen?";
                    else if (selectedLanguage == "fi")
                        message = "Lasku on silputtu. Haluatko luottaa laskuun?";
                    else
                        message = "Fakturan kommer att makuleras. Vill du kreditera fakturan?";
                    // Cancel stops the save. Yes first credits the bill through
                    // CreditSelectedBill. Both Yes and No then go on to terminate the reminders.
                    DialogResult dialogResult = System.Windows.Forms.MessageBox.Show(this, message, GetMessageTitle(message), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    if (dialogResult == DialogResult.Cancel)
                    {
                        return;
                    }
                    else if (dialogResult == DialogResult.Yes)
                    {
                        CreditSelectedBill(currentBill);
                    }
                    try
                    {
                        SqlCommand command = new SqlCommand();
                        command.Connection = connection;
                        command.CommandType = CommandType.Text;
                        DateTime dateTime = DateTime.Now;
                        string cmd = "";
                        // Every BillRemind row of the bill is marked terminated, active or not.
                        // This sets billRemindChanged so that the reminder views reload.
                        cmd = "UPDATE BillRemind SET Terminated = 'True', DateModified = @DateModified, UserModified = @UserModified WHERE BillID = @BillID";
                        command.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateTime));
                        command.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                        command.Parameters.AddWithValue("@BillID", currentBill);
                        command.CommandText = string.Format(cmd, this.Name);
                        connection.Open();
                        int result = command.ExecuteNonQuery();
                        billRemindChanged = true;
                    }
                    catch (SqlException ex)
                    {
                        SqlExceptionError(ex);
                        return;
                    }
                    finally
                    {
                        connection.Close();
                    }
                }

                // The termination is being undone. The query looks for billed, non-terminated
                // credit bills whose credit posts point to agreement posts of this bill.
                if (billTerminatedBefore == saveChanges)
                {
                    string creditBillNumber = "";
                    SqlCommand command3 = new SqlCommand();
                    command3.Connection = connection;
                    command3.CommandType = CommandType.Text;
                    string cmd3 = "";
                    cmd3 = "SELECT CreditBill.BillNumber FROM CreditBill, AgreementPost, CreditAgreementPost WHERE CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Billed = 'True' AND CreditBill.Terminated = 'False' AND AgreementPost.BillID = @BillID";
                    command3.Parameters.AddWithValue("@BillID", currentBill);
                    try
                    {
                        command3.CommandText = string.Format(cmd3, this.Name);
                        connection.Open();
                        SqlDataReader reader = command3.ExecuteReader();
                        if (reader.HasRows)
                        {
                            // Each row overwrites the number, so with several credit bills the
                            // message names the last one read.
                            while (reader.Read())
                            {
                                creditBillNumber = reader["BillNumber"].ToString();
                            }
                        }
                    }
                    catch (SqlException ex)
                    {
                        SqlExceptionError(ex);
                        return;
                    }
                    finally
                    {
                        connection.Close();
                    }
                    // Any such credit bill blocks the save. The message says the credit bill must
                    // first be un-finalised or terminated.
                    if (!String.IsNullOrEmpty(creditBillNumber))
                    {
                        if (selectedLanguage == "en")
                            message = "One or more items have already been credited to credit invoice " + creditBillNumber + ". The credit invoice must either be unchecked as finalised or terminated before this invoice can be deselected as terminated.";
                        else if (selectedLanguage == "no")
                            message = "En eller flere oppføringer har allerede blitt kreditert til kredittfaktura " + creditBillNumber + ". Kredittfakturaen må enten avvelges som fullført eller avlyst før denne fakturaen kan avvelges som avlyst.";
                        else if (selectedLanguage == "de")
                            message = "En eller flere elementer er allerede krediteret kreditfaktura " + creditBillNumber + ". Kreditfakturaen skal enten ryddes som afsluttet eller annuleres, før denne faktura kan avvælges som annuleres.";
                        else if (selectedLanguage == "fi")
                            message = "Yhtä tai useampaa kohdetta on jo hyvitetty luottolaskulle " + creditBillNumber + ". Luottolaskut on joko selvitettävä viimeisteltyinä tai päättyneinä ennen kuin tämä laskutus voidaan poistaa käytöstä lopetettuina.";
                        else
                            message = "En eller flera poster har redan blivit krediterade på kreditfaktura " + creditBillNumber + ". Kreditfakturan måste antingen avmarkeras som slutförd eller makuleras innan denna faktura kan avmakuleras.";
                        System.Windows.Forms.MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }
                // ProcessStart pairs with ProcessStop, which follows the list refresh after a
                // successful save or comes before a missing term's message (SqlExceptionError
                // calls it on an SQL error).
                ProcessStart();
                // Both terms must resolve to a real ID before history is written or the Bill row
                // is updated. Otherwise one of the two messages at the end is shown instead.
                if (termID != "" && termID != "-1")
                {
                    if (deliveryTermID != "" && deliveryTermID != "-1")
                    {
                        DateTime dateTime = DateTime.Now;
                        // One history header is created for this save, and its ID ties together
                        // the field entries below. The same dateTime is later stored as
                        // DateModified.
                        string historyID = HistoryAdd(dateTime, "Bill", currentBill);
                        // A field counts as edited when its control is drawn in colorChangedText.
                        // Only those fields get history entries, while the UPDATE below writes
                        // every field regardless.
                        if (textBoxBillCustomerBillNumber.ForeColor == colorChangedText)
                            HistoryAddInt(historyID, dateTime, "Bill", currentBill, "BillNumber", textBoxBillCustomerBillNumber.Text);
                        if (textBoxBillCustomerOCR.ForeColor == colorChangedText)
                            HistoryAddInt(historyID, dateTime, "Bill", currentBill, "OCR", textBoxBillCustomerOCR.Text);
                        if (labelBillDate.ForeColor == colorChangedText)
                            HistoryAddDate(historyID, dateTime, "Bill", currentBill, "BillDate", dateTimePickerBillDate.Value);
                        if (labelBillDueDate.ForeColor == colorChangedText)
                            HistoryAddDate(historyID, dateTime, "Bill", currentBill, "DueDate", dateTimePickerBillDueDate.Value);
                        // The pay date has no marker of its own.
                        // dateTimePickerBillPayDate_ValueChanged marks checkBoxBillPaid instead,
                        // so the Paid box colour decides both the PayDate and the Paid entries.
                        if (checkBoxBillPaid.ForeColor == colorChangedText)
                            HistoryAddDate(historyID, dateTime, "Bill", currentBill, "PayDate", dateTimePickerBillPayDate.Value);
                        if (checkBoxBillBilled.ForeColor == colorChangedText)
                            HistoryAddBoolean(historyID, dateTime, "Bill", currentBill, "Billed", checkBoxBillBilled.Checked);
                        if (checkBoxBillPaid.ForeColor == colorChangedText)
                            HistoryAddBoolean(historyID, dateTime, "Bill", currentBill, "Paid", checkBoxBillPaid.Checked);
                        if (checkBoxBillCollect.ForeColor == colorChangedText)
                            HistoryAddBoolean(historyID, dateTime, "Bill", currentBill, "Collect", checkBoxBillCollect.Checked);
                        if (checkBoxBillLast.ForeColor == colorChangedText)
                            HistoryAddBoolean(historyID, dateTime, "Bill", currentBill, "LastBill", checkBoxBillLast.Checked);
                        if (checkBoxBillTerminated.ForeColor == colorChangedText)
                            HistoryAddBoolean(historyID, dateTime, "Bill", currentBill, "Terminated", checkBoxBillTerminated.Checked);

                        try
                        {
                            SqlCommand command = new SqlCommand();
                            command.Connection = connection;
                            command.CommandType = CommandType.Text;
                            string cmd = "";
                            // One statement writes every editable column, so whatever the form
                            // shows replaces the stored row.
                            cmd = "UPDATE Bill SET TermID = @TermID, TermDeliveryID = @TermDeliveryID, BillNumber = @BillNumber, OCR = @OCR, BillDate = @BillDate, Billed = @Billed, DueDate = @DueDate, PayDate = @PayDate, Paid = @Paid, TotalAmount = @TotalAmount, Collect = @Collect, LastBill = @LastBill, Terminated = @Terminated, DateModified = @DateModified, UserModified = @UserModified WHERE BillID = @BillID";
                            command.Parameters.AddWithValue("@TermID", termID);
                            command.Parameters.AddWithValue("@TermDeliveryID", deliveryTermID);
                            command.Parameters.AddWithValue("@BillNumber", textBoxBillCustomerBillNumber.Text);
                            command.Parameters.AddWithValue("@OCR", textBoxBillCustomerOCR.Text);
                            command.Parameters.AddWithValue("@BillDate", ConvertToSqlDate(dateTimePickerBillDate.Value));
                            // Booleans are stored as the strings "True" and "False", the same form
                            // the queries above compare against ('True', 'False').
                            command.Parameters.AddWithValue("@Billed", checkBoxBillBilled.Checked.ToString());
                            command.Parameters.AddWithValue("@DueDate", ConvertToSqlDate(dateTimePickerBillDueDate.Value));
                            command.Parameters.AddWithValue("@PayDate", ConvertToSqlDate(dateTimePickerBillPayDate.Value));
                            command.Parameters.AddWithValue("@Paid", checkBoxBillPaid.Checked.ToString());
                            // A comma becomes a dot before storing, so "1250,50" is sent as
                            // "1250.50".
                            command.Parameters.AddWithValue("@TotalAmount", textBoxBillTotalPriceIncl.Text.Replace(",", "."));
                            command.Parameters.AddWithValue("@Collect", checkBoxBillCollect.Checked.ToString());
                            command.Parameters.AddWithValue("@LastBill", checkBoxBillLast.Checked.ToString());
                            command.Parameters.AddWithValue("@Terminated", checkBoxBillTerminated.Checked.ToString());
                            command.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateTime));
                            command.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                            command.Parameters.AddWithValue("@BillID", currentBill);
                            command.CommandText = string.Format(cmd, this.Name);
                            connection.Open();
                            int result = command.ExecuteNonQuery();
                            // BillSaved runs only when the UPDATE returned without an
                            // SqlException.
                            BillSaved();
                        }
                        catch (SqlException ex)
                        {
                            SqlExceptionError(ex);
                            return;
                        }
                        finally
                        {
                            connection.Close();
                        }
                        // The reminder views reload only when a BillRemind row changed in this
                        // save, either a moved due date or a termination.
                        if (billRemindChanged == saveChanges)
                        {
                            BillRemindListUpdateCurrentList("", listViewBillRemind);
                            UpdateCurrentBillRemind();
                        }
                        // The bill list is refreshed using the number as saved, so a renamed bill
                        // is found under its new number.
                        BillListUpdateCurrentList(textBoxBillCustomerBillNumber.Text, listViewBill);
                        HistoryInsertSqlQuery();
                        InsertLogEntry(SqlTransactionType.Update, "Bill", currentBill);
                        // The busy state ends here, after the refreshes and log entry and before
                        // the payment form opens.
                        ProcessStop();
                        // The form opens only when the user answered Yes to the payment prompt,
                        // because that path cleared Paid. A No answer leaves Paid ticked, so no
                        // form appears.
                        if (billPaidBecomeTrue == saveChanges)
                        {
                            if (!checkBoxBillPaid.Checked)
                            {
                                currentAction = Action.AddPayment;
                                MakeFormVisible(AddPaymentForm);
                            }
                        }
                    }
                    else
                    {
                        if (selectedLanguage == "en")
                            message = "A delivery condition must be selected.";
                        else if (selectedLanguage == "no")
                            message = "En leveringsbetingelse må velges.";
                        else if (selectedLanguage == "de")
                            message = "En leveringsbetingelse må vælges.";
                        else if (selectedLanguage == "fi")
                            message = "Toimitustila on valittava.";
                        else
                            message = "Ett leveransvillkor måste vara valt.";
                        // The busy state is ended before the modal message, because the method
                        // stops here without saving.
                        ProcessStop();
                        System.Windows.Forms.MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else
                {
                    if (selectedLanguage == "en")
                        message = "A payment term must be selected.";
                    else if (selectedLanguage == "no")
                        message = "Betalingsvilkår må velges.";
                    else if (selectedLanguage == "de")
                        message = "Betalingsbetingelser må vælges.";
                    else if (selectedLanguage == "fi")
                        message = "Maksuehto on valittava.";
                    else
                        message = "Ett betalningsvillkor måste vara valt.";
                    ProcessStop();
                    System.Windows.Forms.MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// Each payment field handler passes its control to the matching Validate helper and then
        /// calls PaymentTextBoxChanged.
        /// </summary>
        private void textBoxPaymentFromAccount_TextChanged(object sender, EventArgs e)
        {
            ValidateTextBoxChange((TextBox)sender);
            PaymentTextBoxChanged();
        }
        private void textBoxPaymentToAccount_TextChanged(object sender, EventArgs e)
        {
            ValidateTextBoxChange((TextBox)sender);
            PaymentTextBoxChanged();
        }
        private void checkBoxPaymentFinalised_CheckedChanged(object sender, EventArgs e)
        {
            ValidateCheckBoxChange((CheckBox)sender);
            PaymentTextBoxChanged();
        }

        /// <summary>
        /// The bill check-box handlers validate the sender and then call BillTextBoxChanged, which
        /// may enable the save button.
        /// </summary>
        private void checkBoxBillBilled_CheckedChanged(object sender, EventArgs e)
        {
            ValidateCheckBoxChange((CheckBox)sender);
            BillTextBoxChanged();
        }
        private void checkBoxBillPaid_CheckedChanged(object sender, EventArgs e)
        {
            bool saveChanges = true;
            ValidateCheckBoxChange((CheckBox)sender);
            BillTextBoxChanged();
            // The pay date can be edited only while Paid is ticked.
            if ((sender as CheckBox).Checked == saveChanges)
                dateTimePickerBillPayDate.Enabled = true;
            else
                dateTimePickerBillPayDate.Enabled = false;
            // Only a tick made by the user, with the box focused, stamps the pay date with now.
            // Programmatic changes, such as clearing Paid in BillSaveChanges, keep the existing
            // date.
            if ((sender as CheckBox).Focused == true && (sender as CheckBox).Checked == saveChanges)
            {
                DateTime dateTime = DateTime.Now;
                dateTimePickerBillPayDate.Value = dateTime;
            }
        }
        private void checkBoxBillTerminated_CheckedChanged(object sender, EventArgs e)
        {
            ValidateCheckBoxChange((CheckBox)sender);
            BillTextBoxChanged();
        }
        private void dateTimePickerBillDate_ValueChanged(object sender, EventArgs e)
        {
            bool saveChanges = true;
            BillTextBoxChanged();
            // The label is marked as changed only on user edits. Programmatic value changes
            // therefore leave no history entry.
            if ((sender as DateTimePicker).Focused == saveChanges)
                ValidateLabelChange(labelBillDate);
            // While boolChangeText is true, the due date must fall at least one day after the bill
            // date. A bill date on the 10th sets the earliest due date to the 11th.
            if (boolChangeText == saveChanges)
            {
                DateTime temp = dateTimePickerBillDate.Value;
                dateTimePickerBillDueDate.MinDate = temp.AddDays(1);
            }
        }
        private void dateTimePickerBillPayDate_ValueChanged(object sender, EventArgs e)
        {
            bool saveChanges = true;
            // Pay date edits are recorded on checkBoxBillPaid, which is why the history step
            // checks the Paid box colour for PayDate. Only focused, user-made changes count.
            if ((sender as DateTimePicker).Focused == saveChanges)
            {
                ValidateCheckBoxChange(checkBoxBillPaid);
                BillTextBoxChanged();
            }
        }
        private void BillTextBoxChanged()
        {
            bool saveChanges = true;
            // This only ever enables the button, and only when a bill is selected and
            // boolChangeText is true. Nothing here disables it again.
            if (!String.IsNullOrEmpty(currentBill) && boolChangeText == saveChanges)
                buttonBillSaveChanges.Enabled = true;
        }
        private void buttonPaymentVerify_Click(object sender, EventArgs e)
        {
            PaymentVerify();
        }
        private void PaymentVerify()
        {
            // currentAction is set before the form is shown, so the action is already recorded
            // when the form appears.
            currentAction = Action.PaymentsVerify;
            MakeFormVisible(PaymentsVerifyForm);
        }

        private void LoginBoxForm_buttonOK_Click(object sender, EventArgs e)
        {
            // After the login box's OK, focus goes back to the main form.
            this.Focus();
        }
    }
}
