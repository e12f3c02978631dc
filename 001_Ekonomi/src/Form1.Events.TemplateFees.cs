/*
 * Manages the fee template tab of the main form. Edits to the number, name, price and currency
 * fields enable the Save New and Save Changes buttons, and the buttons insert, update, soft-delete
 * or clear a TemplateFee row in SQL Server. Two pieces of shared state drive change tracking.
 * boolChangeText is switched off while code fills the fields, and currentTemplateFee holds the ID
 * of the loaded row and is empty when none is loaded. Each database step gets a connection from
 * ConnectToDatabase, runs one command and closes the connection in a finally block. After a save
 * or delete, TemplateFeeSaved resets field colours so the next edit can be detected, and the list
 * view and the fee combo boxes on this form, the order form and the customer template form are
 * refreshed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class Form1 : Form
    {
        //-------------------------------------------------------------------------------------------------

        private void textBoxTemplateFeeNumber_TextChanged(object sender, EventArgs e)
        {
            // ValidateTextBoxChange runs on every change, including changes made by code. The Save
            // New test below runs only when the user is typing in the box or when boolChangeText
            // lets code-driven changes count.
            ValidateTextBoxChange(textBoxTemplateFeeNumber);
            if (boolChangeText == true || textBoxTemplateFeeNumber.Focused == true)
            {
                // Save New needs both number and name to be non-blank after trimming. A number of
                // only spaces counts as empty and leaves the button disabled.
                if (string.IsNullOrEmpty(textBoxTemplateFeeNumber.Text.Trim()) == false && string.IsNullOrEmpty(textBoxTemplateFeeName.Text.Trim()) == false)
                    buttonTemplateFeeSaveNew.Enabled = true;
                else
                    buttonTemplateFeeSaveNew.Enabled = false;
            }
            // Called even when the Save New check was skipped, because TemplateFeeTextBoxChanged
            // applies its own currentTemplateFee and boolChangeText guard for the Save Changes
            // button.
            TemplateFeeTextBoxChanged();
        }

        private void textBoxTemplateFeePrice_TextChanged(object sender, EventArgs e)
        {
            // The Focused test means only user typing is handled. When LoadSelectedTemplateFee or
            // TemplateFeeClear sets the price text, this handler does nothing, so the price is
            // neither marked as changed nor passed to PriceTextChanged.
            if (textBoxTemplateFeePrice.Focused == true)
            {
                ValidateTextBoxChange(textBoxTemplateFeePrice);
                TemplateFeeTextBoxChanged();
                // PriceTextChanged runs only after the change has been marked and the Save Changes
                // state updated.
                PriceTextChanged(textBoxTemplateFeePrice);
            }
        }

        private void comboBoxTemplateFeeCurrency_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // The Focused test excludes code-driven selection changes. A currency change is marked
            // on labelTemplateFeeCurrency, not on the combo box itself.
            if (comboBoxTemplateFeeCurrency.Focused == true)
            {
                ValidateLabelChange(labelTemplateFeeCurrency);
                TemplateFeeTextBoxChanged();
            }
        }

        private void buttonTemplateFeeSaveNew_Click(object sender, EventArgs e)
        {
            // ProcessStart and ProcessStop bracket the save, and TemplateFeeSaveNew also calls
            // them itself on its database path.
            ProcessStart();
            TemplateFeeSaveNew();
            ProcessStop();
        }

        private void buttonTemplateFeeSaveChanges_Click(object sender, EventArgs e)
        {
            TemplateFeeSaveChanges();
        }

        private void buttonTemplateFeeDelete_Click(object sender, EventArgs e)
        {
            // TemplateFeeDelete tests currentTemplateFee first, so this does nothing when no fee
            // is loaded.
            TemplateFeeDelete();
        }

        private void buttonTemplateFeeClear_Click(object sender, EventArgs e)
        {
            TemplateFeeClear();
        }

        //-------------------------------------------------------------------------------------------------

        private void TemplateFeeTextBoxChanged()
        {
            // Acts only when a fee is loaded and code-driven filling is not in progress. If either
            // test fails, the Save Changes button keeps its current state rather than being
            // disabled. Example: after TemplateFeeClear sets currentTemplateFee to an empty
            // string, typing a number and name enables Save New but not Save Changes.
            if (string.IsNullOrEmpty(currentTemplateFee) == false && boolChangeText == true)
            {
                if(string.IsNullOrEmpty(textBoxTemplateFeeName.Text.Trim()) == false && string.IsNullOrEmpty(textBoxTemplateFeeNumber.Text.Trim()) == false)
                    buttonTemplateFeeSaveChanges.Enabled = true;
                else
                    buttonTemplateFeeSaveChanges.Enabled = false;
            }
        }

        //-------------------------------------------------------------------------------------------------
        // BUTTON-FUNCTION Save NEW and SAVE CHANGE ADD ITEM TO LISTVIEW
        //-------------------------------------------------------------------------------------------------

        private void TemplateFeeSaveNew()
        {
            // With a blank number or name after trimming, the method returns silently without
            // touching the database.
            if (string.IsNullOrEmpty(textBoxTemplateFeeNumber.Text.Trim()) == false && string.IsNullOrEmpty(textBoxTemplateFeeName.Text.Trim()) == false)
            {
                // The VAT combo text is required because it is turned into a VatID for the insert.
                // Without it a message is shown and nothing is written.
                if (string.IsNullOrEmpty(comboBoxTemplateFeeVat.Text))
                {
                    string message;

                    // The message language follows selectedLanguage, and any code other than the
                    // four tested falls through to the last branch.
                    if (selectedLanguage == "en")
                        message = "VAT-rate must be selected.";
                    else if (selectedLanguage == "no")
                        message = "Momsverdien må velges.";
                    else if (selectedLanguage == "de")
                        message = "Moms sats skal vælges.";
                    else if (selectedLanguage == "fi")
                        message = "Arvonlisäverokanta on valittava.";
                    else
                        message = "Momssats måste väljas.";

                    MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    // An empty currency is filled with GetDefaultCurrency before saving, which
                    // also changes what the user sees in the combo box.
                    if (string.IsNullOrEmpty(comboBoxTemplateFeeCurrency.Text))
                        comboBoxTemplateFeeCurrency.Text = GetDefaultCurrency();

                    SqlConnection databaseConnection = new SqlConnection();
                    databaseConnection = ConnectToDatabase(databaseConnection2);

                    ProcessStart();

                    SqlCommand SQLcommand;
                    SqlDataReader reader;
                    string stringQuery;

                    try
                    {
                        SQLcommand = new SqlCommand();
                        SQLcommand.Connection = databaseConnection;
                        SQLcommand.CommandType = CommandType.Text;

                        string sqlString = "";
                        // Only active rows count as duplicates, so a number used by a soft-deleted
                        // fee can be reused. The number is trimmed here and in the insert, so "
                        // 100" and "100" clash.
                        sqlString = "SELECT TemplateFeeID FROM TemplateFee WHERE Active = 'True' AND Number = @Number";

                        // The query goes through string.Format, so any literal brace added to this
                        // SQL text would be read as a format item.
                        SQLcommand.CommandText = string.Format(sqlString, this.Name);
                        SQLcommand.Parameters.AddWithValue("@Number", textBoxTemplateFeeNumber.Text.Trim());
                        databaseConnection.Open();

                        reader = SQLcommand.ExecuteReader();
                        // Any matching row blocks the insert; the reader only has to show that one
                        // exists.
                        if (reader.HasRows && reader.Read())
                        {
                            string message = "";

                            if (selectedLanguage == "en")
                                message = "A product with the same number already exists.";
                            else if (selectedLanguage == "no")
                                message = "Et produkt med samme nummer eksisterer allerede.";
                            else if (selectedLanguage == "de")
                                message = "Der findes allerede et produkt med samme nummer.";
                            else if (selectedLanguage == "fi")
                                message = "Saman numeron sisältävä tuote on jo olemassa.";
                            else
                                message = "En produkt med samma nummer finns redan.";

                            MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Information);

                            // ProcessStop, Close and return end the method early. The finally
                            // block still runs and calls Close again, which SqlConnection allows
                            // on an already closed connection.
                            ProcessStop();
                            databaseConnection.Close();
                            return;
                        }
                    }
                    catch (System.Data.SqlClient.SqlException ex)
                    {
                        // On a database error the insert is not attempted and SqlExceptionError
                        // reports the problem.
                        SqlExceptionError(ex);
                        return;
                    }
                    finally
                    {
                        databaseConnection.Close();
                    }

                    try
                    {
                        SQLcommand = new SqlCommand();
                        SQLcommand.Connection = databaseConnection;
                        SQLcommand.CommandType = CommandType.Text;

                        // Created and modified times are two separate readings of the clock, both
                        // passed through ConvertToSqlDateTime.
                        DateTime currentDateTimeModified = DateTime.Now;
                        DateTime currentDateTimeCreated = DateTime.Now;

                        stringQuery = "";
                        // The batch inserts the row and then selects @@identity, so the
                        // ExecuteReader below gets the new TemplateFeeID as IdentityNo in a
                        // one-row result. Active is written as the text 'True', which matches the
                        // Active = 'True' filters in the selects of this file.
                        stringQuery = "INSERT INTO [TemplateFee] ([Active],[Number],[Name],[Currency],[Price],[VatID],[VerificationAccountID],[VatVerificationAccountID],[Description],[BillFee],[Interest],[DateCreated],[DateModified],[UserCreated],[UserModified]) " +
                                "VALUES('True', @Number, @Name, @Currency, @Price, @VatID, @VerificationAccountID, @VatVerificationAccountID, @Description, @BillFee, @Interest, @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo";
                                
                        SQLcommand.CommandText = string.Format(stringQuery, this.Name);
                        SQLcommand.Parameters.AddWithValue("@Number", textBoxTemplateFeeNumber.Text.Trim());
                        SQLcommand.Parameters.AddWithValue("@Name", textBoxTemplateFeeName.Text);
                        SQLcommand.Parameters.AddWithValue("@Currency", comboBoxTemplateFeeCurrency.Text);
                        // Commas become dots, so a price typed as "12,50" is sent as the string
                        // "12.50".
                        SQLcommand.Parameters.AddWithValue("@Price", textBoxTemplateFeePrice.Text.Replace(",", "."));
                        // A lookup that returns null is sent as an empty string. An AddWithValue
                        // parameter whose value is null is not sent to the server, and the command
                        // would then fail for a missing parameter.
                        SQLcommand.Parameters.AddWithValue("@VatID", GetVatIDFromVatText(comboBoxTemplateFeeVat.Text) ?? "");
                        SQLcommand.Parameters.AddWithValue("@VerificationAccountID", GetVerificationAccountIDFromNumber(comboBoxTemplateFeeAccountPrice.Text) ?? "");
                        SQLcommand.Parameters.AddWithValue("@VatVerificationAccountID", GetVerificationAccountIDFromNumber(comboBoxTemplateFeeAccountVat.Text) ?? "");
                        SQLcommand.Parameters.AddWithValue("@Description", textBoxTemplateFeeDescription.Text);
                        // Checked.ToString() gives "True" or "False", the same text form that
                        // LoadSelectedTemplateFee later parses with Convert.ToBoolean.
                        SQLcommand.Parameters.AddWithValue("@BillFee", checkBoxTemplateFeeBill.Checked.ToString());
                        SQLcommand.Parameters.AddWithValue("@Interest", checkBoxTemplateFeeInterest.Checked.ToString());
                        SQLcommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(currentDateTimeCreated));
                        SQLcommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(currentDateTimeModified));
                        SQLcommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                        SQLcommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                        databaseConnection.Open();

                        reader = SQLcommand.ExecuteReader();
                        if (reader.HasRows)
                        {
                            reader.Read();
                            // currentTemplateFee now holds the new ID, so the fee stays loaded.
                            // Later edits go through Save Changes, and SaveTemplateVat and
                            // InsertLogEntry below use this ID.
                            currentTemplateFee = reader["IdentityNo"].ToString();
                        }

                        databaseConnection.Close();

                        // Resetting colours and disabling both save buttons marks the
                        // just-inserted values as the baseline for change tracking.
                        TemplateFeeSaved();
                    }
                    catch (System.Data.SqlClient.SqlException ex)
                    {
                        SqlExceptionError(ex);
                        return;
                    }
                    finally
                    {
                        databaseConnection.Close();
                    }

                    // The list row uses the number text as typed, while the database received the
                    // trimmed number.
                    TemplateFeeAddItem(textBoxTemplateFeeNumber.Text, textBoxTemplateFeeName.Text, textBoxTemplateFeeDescription.Text);

                    // Add TemplateFee to comboboxes
                    AddOrderForm.comboBoxFee.Items.Add(textBoxTemplateFeeNumber.Text + " (" + textBoxTemplateFeeName.Text + ")");
                    // The order form gets its single new entry in "number (name)" form, for
                    // example "100 (Reminder)". The combo boxes on this form and on the customer
                    // template form are instead rebuilt from the database.
                    LoadTemplateFeeIntoComboBox();

                    // SaveTemplateVat and the log entry need the new ID, so they run only after
                    // the insert has returned it.
                    SaveTemplateVat("Fee", currentTemplateFee);
                    InsertLogEntry(SqlTransactionType.Insert, "TemplateFee", currentTemplateFee);

                    ProcessStop();
                }
            }
        }

        /// <summary>
        /// Adds one list row with the number as item text, then name and description as subitems in
        /// that column order. SelectTemplateFee and TemplateFeeDelete later find rows by this item
        /// text.
        /// </summary>
        private void TemplateFeeAddItem(string number, string name, string description)
        {
            ListViewItem newRow = new ListViewItem();
            newRow.Text = number;
            newRow.SubItems.Add(name);
            newRow.SubItems.Add(description);

            listViewTemplateFee.Items.Add(newRow);

            var disposable = newRow as IDisposable;
            if (disposable != null)
                disposable.Dispose();
        }

        //-------------------------------------------------------------------------------------------------
        // BUTTON-FUNCTION SAVE CHANGES
        //-------------------------------------------------------------------------------------------------

        private void TemplateFeeSaveChanges()
        {
            // The VAT rate is checked before the number and name, so a missing rate is reported
            // even when other fields are blank.
            if (string.IsNullOrEmpty(comboBoxTemplateFeeVat.Text))
            {
                string message;

                if (selectedLanguage == "en")
                    message = "VAT-rate must be selected.";
                else if (selectedLanguage == "no")
                    message = "Momsverdien må velges.";
                else if (selectedLanguage == "de")
                    message = "Moms sats skal vælges.";
                else if (selectedLanguage == "fi")
                    message = "Arvonlisäverokanta on valittava.";
                else
                    message = "Momssats måste väljas.";

                MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                SqlCommand SQLcommand;
                SqlDataReader sqlReader;
                // boolCityData becomes true only when the number or name was changed. It later
                // decides whether the fee combo boxes are reloaded and whether the whole list is
                // rebuilt.
                bool boolCityData = false;

                // With a blank number or name the method returns without any database work.
                if (string.IsNullOrEmpty(textBoxTemplateFeeNumber.Text) == false && string.IsNullOrEmpty(textBoxTemplateFeeName.Text) == false)
                {
                    if (string.IsNullOrEmpty(comboBoxTemplateFeeCurrency.Text))
                        comboBoxTemplateFeeCurrency.Text = GetDefaultCurrency();

                    SqlConnection databaseConnection = new SqlConnection();
                    databaseConnection = ConnectToDatabase(databaseConnection2);

                    string sqlString;

                    try
                    {
                        SQLcommand = new SqlCommand();
                        SQLcommand.Connection = databaseConnection;
                        SQLcommand.CommandType = CommandType.Text;

                        sqlString = "";
                        // The duplicate check excludes the fee being edited. Example: fee 7 has
                        // number 100; saving it again as 100 finds only row 7, which the != test
                        // drops, so no message appears. Saving it as 200 while active fee 9 has
                        // 200 is rejected.
                        sqlString = "SELECT TemplateFeeID FROM TemplateFee WHERE Active = 'True' AND Number = @Number AND TemplateFeeID != @TemplateFeeID";

                        SQLcommand.CommandText = string.Format(sqlString, this.Name);
                        SQLcommand.Parameters.AddWithValue("@Number", textBoxTemplateFeeNumber.Text.Trim());
                        // With no fee loaded, the ID is sent as an empty string.
                        SQLcommand.Parameters.AddWithValue("@TemplateFeeID", currentTemplateFee ?? "");
                        databaseConnection.Open();

                        sqlReader = SQLcommand.ExecuteReader();
                        if (sqlReader.HasRows && sqlReader.Read())
                        {
                            string message = "";

                            if (selectedLanguage == "en")
                                message = "A product with the same number already exists.";
                            else if (selectedLanguage == "no")
                                message = "Et produkt med samme nummer eksisterer allerede.";
                            else if (selectedLanguage == "de")
                                message = "Der findes allerede et produkt med samme nummer.";
                            else if (selectedLanguage == "fi")
                                message = "Saman numeron sisältävä tuote on jo olemassa.";
                            else
                                message = "En produkt med samma nummer finns redan.";

                            MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Information);

                            // Same early exit as in Save New. Nothing has been written yet, so no
                            // history entry or update happens.
                            ProcessStop();
                            databaseConnection.Close();
                            return;
                        }
                    }
                    catch (System.Data.SqlClient.SqlException ex)
                    {
                        SqlExceptionError(ex);
                        return;
                    }
                    finally
                    {
                        databaseConnection.Close();
                    }

                    //-------------------------------------------------------------------------------------------------
                    // HISTORY SAVE
                    //-------------------------------------------------------------------------------------------------

                    DateTime currentDateTime = DateTime.Now;
                    // HistoryAdd creates the history header for this save and returns its ID. Each
                    // HistoryAdd call below attaches one field's new value to that header, using
                    // the same timestamp the UPDATE writes as DateModified.
                    string currentHistoryID = HistoryAdd(currentDateTime, "TemplateFee", currentTemplateFee);

                    // A field counts as changed only when its ForeColor equals colorChangedText.
                    // TemplateFeeSaved later resets these colours to colorSavedText, so this block
                    // must run before that call.
                    if (textBoxTemplateFeeNumber.ForeColor == colorChangedText)
                    {
                        boolCityData = true;
                        HistoryAddNvarchar(currentHistoryID, currentDateTime, "TemplateFee", currentTemplateFee, "Number", textBoxTemplateFeeNumber.Text);
                    }
                    if (textBoxTemplateFeeName.ForeColor == colorChangedText)
                    {
                        boolCityData = true;
                        HistoryAddNvarchar(currentHistoryID, currentDateTime, "TemplateFee", currentTemplateFee, "Name", textBoxTemplateFeeName.Text);
                    }
                    // The VAT history value is the percent text from textBoxTemplateFeeVat,
                    // recorded as a float under VatPercent, while the UPDATE stores the VatID
                    // looked up from the combo text. Currency and the two account combos are
                    // written by the UPDATE but are not recorded in history.
                    if (textBoxTemplateFeeVat.ForeColor == colorChangedText)
                        HistoryAddFloat(currentHistoryID, currentDateTime, "TemplateFee", currentTemplateFee, "VatPercent", textBoxTemplateFeeVat.Text);

                    if (textBoxTemplateFeePrice.ForeColor == colorChangedText)
                        HistoryAddFloat(currentHistoryID, currentDateTime, "TemplateFee", currentTemplateFee, "Price", textBoxTemplateFeePrice.Text);

                    if (textBoxTemplateFeeDescription.ForeColor == colorChangedText)
                        HistoryAddNvarchar(currentHistoryID, currentDateTime, "TemplateFee", currentTemplateFee, "Description", textBoxTemplateFeeDescription.Text);

                    // Check boxes go into history as booleans taken from Checked, not as text.
                    if (checkBoxTemplateFeeBill.ForeColor == colorChangedText)
                        HistoryAddBoolean(currentHistoryID, currentDateTime, "TemplateFee", currentTemplateFee, "BillFee", checkBoxTemplateFeeBill.Checked);

                    if (checkBoxTemplateFeeInterest.ForeColor == colorChangedText)
                        HistoryAddBoolean(currentHistoryID, currentDateTime, "TemplateFee", currentTemplateFee, "Interest", checkBoxTemplateFeeInterest.Checked);

                    //-------------------------------------------------------------------------------------------------
                    // UPDATE SQL CURRENT FEE
                    //-------------------------------------------------------------------------------------------------
                    try
                    {
                        SQLcommand = new SqlCommand();
                        SQLcommand.Connection = databaseConnection;
                        SQLcommand.CommandType = CommandType.Text;

                        sqlString = "";
                        // Every editable column is rewritten, whether changed or not, while
                        // DateCreated and UserCreated keep their stored values. The number is
                        // written as typed, without the Trim used by the duplicate check.
                        sqlString = "UPDATE TemplateFee SET " +
                            "Number = @Number, " +
                            "Name = @Name, " +
                            "Currency = @Currency, " +
                            "Price = @Price, " +
                            "VatID = @VatID, " +
                            "VerificationAccountID = @VerificationAccountID, " +
                            "VatVerificationAccountID = @VatVerificationAccountID, " +
                            "Description = @Description, " +
                            "BillFee = @BillFee, " +
                            "Interest = @Interest, " +
                            "DateModified = @DateModified, " +
                            "UserModified = @UserModified " +
                            "WHERE TemplateFeeID = @TemplateFeeID";

                        SQLcommand.CommandText = string.Format(sqlString, this.Name);
                        SQLcommand.Parameters.AddWithValue("@Number", textBoxTemplateFeeNumber.Text);
                        SQLcommand.Parameters.AddWithValue("@Name", textBoxTemplateFeeName.Text);
                        SQLcommand.Parameters.AddWithValue("@Currency", comboBoxTemplateFeeCurrency.Text);
                        SQLcommand.Parameters.AddWithValue("@Price", textBoxTemplateFeePrice.Text.Replace(",", "."));
                        SQLcommand.Parameters.AddWithValue("@VatID", GetVatIDFromVatText(comboBoxTemplateFeeVat.Text) ?? "");
                        SQLcommand.Parameters.AddWithValue("@VerificationAccountID", GetVerificationAccountIDFromNumber(comboBoxTemplateFeeAccountPrice.Text) ?? "");
                        SQLcommand.Parameters.AddWithValue("@VatVerificationAccountID", GetVerificationAccountIDFromNumber(comboBoxTemplateFeeAccountVat.Text) ?? "");
                        SQLcommand.Parameters.AddWithValue("@Description", textBoxTemplateFeeDescription.Text);
                        SQLcommand.Parameters.AddWithValue("@BillFee", checkBoxTemplateFeeBill.Checked.ToString());
                        SQLcommand.Parameters.AddWithValue("@Interest", checkBoxTemplateFeeInterest.Checked.ToString());
                        SQLcommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(currentDateTime));
                        SQLcommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                        SQLcommand.Parameters.AddWithValue("@TemplateFeeID", currentTemplateFee ?? "");
                        databaseConnection.Open();
                        int rowAffected = SQLcommand.ExecuteNonQuery();
                    }
                    catch (System.Data.SqlClient.SqlException ex)
                    {
                        SqlExceptionError(ex);
                        return;
                    }
                    finally
                    {
                        databaseConnection.Close();
                    }

                    // Reload fee comboboxes if the number or name has been changed
                    if (boolCityData == true)
                        LoadTemplateFeeIntoComboBox();
                }
                else
                    return;

                // An enabled Save New button, or a changed number or name, rebuilds the whole list;
                // otherwise only the current row is updated in place.
                if (buttonTemplateFeeSaveNew.Enabled == true || boolCityData == true)
                    TemplateFeeListUpdate();
                else
                    TemplateFeeListUpdateCurrentList(textBoxTemplateFeeNumber.Text, listViewTemplateFee);

                // The queued history entries are written only after the update.
                HistoryInsertSqlQuery();
                // TemplateFeeSaved runs after the list update, which reads
                // buttonTemplateFeeSaveNew.Enabled, and after the history queue is written. It
                // then disables both save buttons and resets colours, so the saved values become
                // the new baseline.
                TemplateFeeSaved();

                // VAT settings and the log entry use currentTemplateFee, which the update leaves
                // unchanged.
                SaveTemplateVat("Fee", currentTemplateFee);
                InsertLogEntry(SqlTransactionType.Update, "TemplateFee", currentTemplateFee);
            }
        }

        //-------------------------------------------------------------------------------------------------
        // INSERT DATA INTO COMBOBOXES
        //-------------------------------------------------------------------------------------------------

        private void LoadTemplateFeeIntoComboBox()
        {
            SqlDataReader sqlReader;
            SqlCommand SQLcommand;
            SqlConnection databaseConnection;
            string sqlString;
            string currentNumber;
            string currentName;
            string currentValue1;
            string currentValue2;
            string currentValue3;

            List<string> arrayOrderFeeNumberLabels = new List<string>();
            List<string> arrayOrderFeeNameLabels = new List<string>();

            // The current selections are saved so they can be put back after the item lists are
            // rebuilt. Only the five combo boxes on this form get their text restored at the end.
            currentNumber = comboBoxOrderFeeNumber.Text;
            currentName = comboBoxOrderFeeName.Text;
            currentValue1 = comboBoxCustomerFee.Text;
            currentValue2 = comboBoxCustomerBillFee.Text;
            currentValue3 = comboBoxCustomerLateFee.Text;

            // Each box is cleared and given an empty first entry, so the user can choose no fee.
            comboBoxOrderFeeNumber.Items.Clear();
            comboBoxOrderFeeName.Items.Clear();
            comboBoxCustomerFee.Items.Clear();
            comboBoxCustomerBillFee.Items.Clear();
            comboBoxCustomerLateFee.Items.Clear();

            CustomerTemplateForm.comboBoxCustomerFee.Items.Clear();
            CustomerTemplateForm.comboBoxCustomerBillFee.Items.Clear();
            CustomerTemplateForm.comboBoxCustomerLateFee.Items.Clear();

            comboBoxOrderFeeNumber.Items.Add("");
            comboBoxOrderFeeName.Items.Add("");
            comboBoxCustomerFee.Items.Add("");
            comboBoxCustomerBillFee.Items.Add("");
            comboBoxCustomerLateFee.Items.Add("");

            CustomerTemplateForm.comboBoxCustomerFee.Items.Add("");
            CustomerTemplateForm.comboBoxCustomerBillFee.Items.Add("");
            CustomerTemplateForm.comboBoxCustomerLateFee.Items.Add("");

            databaseConnection = new SqlConnection();
            databaseConnection = ConnectToDatabase(databaseConnection2);

            try
            {
                SQLcommand = new SqlCommand();
                SQLcommand.Connection = databaseConnection;
                SQLcommand.CommandType = CommandType.Text;

                sqlString = "";
                // Reads every active fee; the BillFee column decides which fees are also offered
                // as bill fees.
                sqlString = "SELECT Number,Name,BillFee FROM TemplateFee WHERE Active = 'True'";

                SQLcommand.CommandText = string.Format(sqlString, this.Name);
                databaseConnection.Open();

                sqlReader = SQLcommand.ExecuteReader();
                if (sqlReader.HasRows)
                {
                    while (sqlReader.Read())
                    {
                        arrayOrderFeeNumberLabels.Add(sqlReader["Number"].ToString());
                        arrayOrderFeeNameLabels.Add(sqlReader["Name"].ToString());

                        // BillFee is parsed with Convert.ToBoolean, so "True" in any letter case
                        // counts. The bill fee boxes are filled row by row, while the other lists
                        // are collected first and added with AddRange. Example: rows (10,
                        // Reminder, True) and (20, Late, False) give number lists "", 10, 20 and
                        // bill fee lists "", 10.
                        if (Convert.ToBoolean(sqlReader["BillFee"].ToString()) == true)
                        {
                            comboBoxCustomerBillFee.Items.Add(sqlReader["Number"].ToString());
                            CustomerTemplateForm.comboBoxCustomerBillFee.Items.Add(sqlReader["Number"].ToString());
                        }
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // On a database error the method returns before the AddRange calls, so the boxes
                // keep only their empty entry and the saved selections are not restored.
                SqlExceptionError(ex);
                return;
            }
            finally
            {
                databaseConnection.Close();
            }

            // The name list is built in the same row order as the number list. Both boxes are then
            // sorted independently, so item positions in the two boxes need not match.
            comboBoxOrderFeeNumber.Items.AddRange(arrayOrderFeeNumberLabels.ToArray());
            comboBoxOrderFeeName.Items.AddRange(arrayOrderFeeNameLabels.ToArray());
            comboBoxCustomerFee.Items.AddRange(arrayOrderFeeNumberLabels.ToArray());
            CustomerTemplateForm.comboBoxCustomerFee.Items.AddRange(arrayOrderFeeNumberLabels.ToArray());
            comboBoxCustomerLateFee.Items.AddRange(arrayOrderFeeNumberLabels.ToArray());
            CustomerTemplateForm.comboBoxCustomerLateFee.Items.AddRange(arrayOrderFeeNumberLabels.ToArray());

            comboBoxOrderFeeNumber.Sorted = true;
            comboBoxOrderFeeName.Sorted = true;

            // Because the text is restored after sorting, the earlier selection is matched by text
            // rather than by index and survives the reordering.
            comboBoxOrderFeeNumber.Text = currentNumber;
            comboBoxOrderFeeName.Text = currentName;
            comboBoxCustomerFee.Text = currentValue1;
            comboBoxCustomerBillFee.Text = currentValue2;
            comboBoxCustomerLateFee.Text = currentValue3;
        }

        //-------------------------------------------------------------------------------------------------
        // BUTTON-FUNCTION HELP MODULES
        //-------------------------------------------------------------------------------------------------

        private void TemplateFeeSaved()
        {
            // Resets the tracked fields and labels to colorSavedText. The Save Changes history
            // step reads these colours, so after this call no field counts as changed until it is
            // edited again. A VAT change is marked on labelTemplateFeeVat.
            textBoxTemplateFeeNumber.ForeColor = colorSavedText;
            textBoxTemplateFeeName.ForeColor = colorSavedText;
            comboBoxTemplateFeeCurrency.ForeColor = colorSavedText;
            textBoxTemplateFeePrice.ForeColor = colorSavedText;
            textBoxTemplateFeeDescription.ForeColor = colorSavedText;
            checkBoxTemplateFeeBill.ForeColor = colorSavedText;
            checkBoxTemplateFeeInterest.ForeColor = colorSavedText;

            labelTemplateFeeCurrency.ForeColor = colorSavedText;
            labelTemplateFeeVat.ForeColor = colorSavedText;

            // Both save buttons are disabled; later edits re-enable them through the TextChanged
            // handlers.
            buttonTemplateFeeSaveNew.Enabled = false;
            buttonTemplateFeeSaveChanges.Enabled = false;

            labelTemplateFeeAccountPrice.ForeColor = colorSavedText;
            labelTemplateFeeAccountVat.ForeColor = colorSavedText;
            comboBoxTemplateFeeAccountPrice.ForeColor = colorSavedText;
            comboBoxTemplateFeeAccountVat.ForeColor = colorSavedText;
        }

        //-------------------------------------------------------------------------------------------------
        // BUTTON-FUNCTION DELETE
        //-------------------------------------------------------------------------------------------------

        private void TemplateFeeDelete()
        {
            // Deletion applies only to a loaded fee. With currentTemplateFee empty, control goes
            // straight to endOfRoutine without a message.
            if (string.IsNullOrEmpty(currentTemplateFee) == false)
            {
                SqlConnection databaseConnection = new SqlConnection();
                string sqlString;
                string message;

                databaseConnection = ConnectToDatabase(databaseConnection2);

                try
                {
                    SqlCommand SQLcommand = new SqlCommand();
                    SQLcommand.Connection = databaseConnection;
                    SQLcommand.CommandType = CommandType.Text;

                    sqlString = "";
                    // A fee still referenced by any active OrderFee row cannot be deleted; finding
                    // one row is enough to block it.
                    sqlString = "SELECT OrderFeeID FROM OrderFee WHERE Active = 'True' AND TemplateFeeID = @TemplateFeeID";

                    SQLcommand.CommandText = string.Format(sqlString, this.Name);
                    SQLcommand.Parameters.AddWithValue("@TemplateFeeID", currentTemplateFee);
                    databaseConnection.Open();

                    SqlDataReader sqlReader = SQLcommand.ExecuteReader();
                    if (sqlReader.HasRows)
                    {
                        sqlReader.Read();

                        message = "";

                        if (selectedLanguage == "en")
                            message = "This template is used for one or more orders and can not be deleted.";
                        else if (selectedLanguage == "no")
                            message = "Denne malen brukes til en eller flere ordrer og kan ikke slettes.";
                        else if (selectedLanguage == "de")
                            message = "Denne skabelon bruges til en eller flere ordrer og kan ikke slettes.";
                        else if (selectedLanguage == "fi")
                            message = "Tätä mallia käytetään yhdessä tai useammassa tilauksessa, eikä sitä voi poistaa.";
                        else
                            message = "Denna mall används för en eller flera ordrar och kan inte tas bort.";

                        MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // The goto leaves the try block, so the finally below still closes the
                        // connection before control reaches endOfRoutine.
                        goto endOfRoutine;
                    }
                }
                catch (System.Data.SqlClient.SqlException ex)
                {
                    SqlExceptionError(ex);
                    goto endOfRoutine;
                }
                finally
                {
                    databaseConnection.Close();
                }

                // Confirmation is asked only when boolMessageDelete is set; otherwise deletion
                // goes ahead without a prompt. Answering No exits with nothing written.
                if (boolMessageDelete == true)
                {
                    if (selectedLanguage == "en")
                        message = "Do you want to delete this fee?";
                    else if (selectedLanguage == "no")
                        message = "Vil du slette denne avgiften?";
                    else if (selectedLanguage == "de")
                        message = "Vil du slette denne gebyr?";
                    else if (selectedLanguage == "fi")
                        message = "Haluatko poistaa tämän maksun?";
                    else
                        message = "Vill du ta bort denna avgift?";

                    if (MessageBox.Show(this, message, GetMessageTitle(message), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                        goto endOfRoutine;
                }

                try
                {
                    SqlCommand SQLcommand = new SqlCommand();
                    SQLcommand.Connection = databaseConnection;
                    SQLcommand.CommandType = CommandType.Text;

                    sqlString = "";
                    // The delete is soft. The row stays with Active set to 'False', which the
                    // selects in this file filter out, so Save New can reuse its number.
                    // DateModified is not updated here.
                    sqlString = "UPDATE TemplateFee SET " +
                        "Active = 'False', " +
                        "UserModified = @UserModified " +
                        "WHERE TemplateFeeID = @TemplateFeeID";

                    SQLcommand.CommandText = string.Format(sqlString, this.Name);
                    SQLcommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                    SQLcommand.Parameters.AddWithValue("@TemplateFeeID", currentTemplateFee);
                    databaseConnection.Open();

                    int rowAffected = SQLcommand.ExecuteNonQuery();
                }
                catch (System.Data.SqlClient.SqlException ex)
                {
                    SqlExceptionError(ex);
                    goto endOfRoutine;
                }
                finally
                {
                    databaseConnection.Close();
                }

                //-------------------------------------------------------------------------------------------------
                // SE IF IT EXIST ON LIST AND DELETE IT
                //-------------------------------------------------------------------------------------------------

                for (int i = 0; i < listViewTemplateFee.Items.Count; i++)
                {
                    // The row is found by the number in the textbox, which is the loaded fee's
                    // number unless the user has edited it. Only the first match is removed.
                    if (listViewTemplateFee.Items[i].Text == textBoxTemplateFeeNumber.Text)
                    {
                        listViewTemplateFee.Items.RemoveAt(i);
                        break;
                    }
                }

                // The order windows' fee lists drop it too, as after a save.
                TemplateFeeListUpdate();
                // The combo boxes are rebuilt from the database, which no longer returns the
                // inactive fee.
                LoadTemplateFeeIntoComboBox();

                // The log entry is written before TemplateFeeClear empties currentTemplateFee, so
                // it still carries the deleted ID.
                InsertLogEntry(SqlTransactionType.Delete, "TemplateFee", currentTemplateFee);
                TemplateFeeClear();
            }
            // Shared exit point for the no-fee, blocked, cancelled and failed paths.
            endOfRoutine: ;
        }

        //-------------------------------------------------------------------------------------------------
        // BUTTON-FUNCTION CLEAR FIELDS
        //-------------------------------------------------------------------------------------------------

        private void TemplateFeeClear()
        {
            // boolChangeText is false while the fields are emptied. The number handler therefore
            // skips its Save New check, and TemplateFeeTextBoxChanged does nothing. It is set back
            // to true before TemplateFeeSaved.
            boolChangeText = false;

            // currentTemplateFee is emptied before the fields, so no handler fired by the clearing
            // treats the form as a loaded fee.
            currentTemplateFee = "";
            textBoxTemplateFeeNumber.Text = "";
            textBoxTemplateFeeName.Text = "";
            string empty = "";
            // The price box gets whatever ConvertToPrice returns for an empty currency and value,
            // rather than a plain empty string.
            textBoxTemplateFeePrice.Text = ConvertToPrice(empty, empty, false, false);
            textBoxTemplateFeeDescription.Text = "";
            checkBoxTemplateFeeBill.Checked = false;
            checkBoxTemplateFeeInterest.Checked = false;
            // The currency and both account combo boxes are not cleared here and keep their last
            // values.
            comboBoxTemplateFeeVat.Text = "";
            textBoxTemplateFeeVat.Text = "";

            labelTemplateFeeCurrency.ForeColor = colorSavedText;
            labelTemplateFeeVat.ForeColor = colorSavedText;

            // Delete is disabled because no fee is loaded; LoadSelectedTemplateFee enables it
            // again.
            buttonTemplateFeeDelete.Enabled = false;
            buttonTemplateFeeSaveNew.Enabled = false;
            buttonTemplateFeeSaveChanges.Enabled = false;

            boolChangeText = true;

            TemplateFeeSaved();
        }

        //-------------------------------------------------------------------------------------------------
        // LIST INDEX CHANGE
        //-------------------------------------------------------------------------------------------------

        private void SelectTemplateFee()
        {
            // Loads only the first selected row. The number is put into a SQL text literal with
            // single quotes doubled, so O'10 becomes Number = 'O''10' and the quote stays inside
            // the string.
            for (int i = 0; i < listViewTemplateFee.Items.Count; i++)
            {
                if (listViewTemplateFee.Items[i].Selected == true)
                {
                    LoadSelectedTemplateFee("Number = '" + listViewTemplateFee.Items[i].Text.Replace("'", "''") + "'");
                    break;
                }
            }
        }

        //-------------------------------------------------------------------------------------------------
        // LIST INDEX CHANGE
        //-------------------------------------------------------------------------------------------------
        private void LoadSelectedTemplateFee(string sqlString)
        {
            SqlDataReader reader;
            SqlCommand SQLcommand;
            SqlConnection databaseConnection = new SqlConnection();

            // Nothing is loaded unless the user's TemplateRead value is non-zero; otherwise
            // buttons and fields stay as they were.
            if (loggedInUser.TemplateRead != 0)
            {                
                // Delete is enabled before the query runs, so it stays enabled even when the fee
                // is not found.
                buttonTemplateFeeDelete.Enabled = true;
                buttonTemplateFeeSaveNew.Enabled = false;
                buttonTemplateFeeSaveChanges.Enabled = false;

                databaseConnection = ConnectToDatabase(databaseConnection2);
                // While boolChangeText is false, the field assignments below do not enable the
                // save buttons through the TextChanged handlers.
                boolChangeText = false;

                try
                {
                    SQLcommand = new SqlCommand();
                    SQLcommand.Connection = databaseConnection;
                    SQLcommand.CommandType = CommandType.Text;

                    string settingAsString = "";
                    // The comma join with Vat acts as an inner join, so a fee whose VatID matches
                    // no Vat row is not found and the error message is shown. sqlString is
                    // appended as raw SQL after AND, so callers must pass a complete condition
                    // with any literals already quoted.
                    settingAsString = "SELECT TemplateFee.TemplateFeeID,TemplateFee.Number,TemplateFee.Name,TemplateFee.Currency,TemplateFee.VerificationAccountID,TemplateFee.VatVerificationAccountID,TemplateFee.Price,TemplateFee.Description,TemplateFee.BillFee,TemplateFee.Interest,Vat.Text AS VatText,Vat.Vat FROM TemplateFee, Vat " +
                                      "WHERE TemplateFee.Active = 'True' AND TemplateFee.VatID = Vat.VatID AND " + sqlString;

                    SQLcommand.CommandText = string.Format(settingAsString, this.Name);
                    databaseConnection.Open();

                    reader = SQLcommand.ExecuteReader();
                    if (reader.HasRows)
                    {
                        // Only the first matching row is read; the duplicate checks in both saves
                        // keep numbers unique among active fees.
                        reader.Read();

                        currentTemplateFee = reader["TemplateFeeID"].ToString();
                        textBoxTemplateFeeNumber.Text = reader["Number"].ToString();
                        textBoxTemplateFeeName.Text = reader["Name"].ToString();
                        comboBoxTemplateFeeCurrency.Text = reader["Currency"].ToString();
                        // The price is formatted for the currency just set on the combo box, so
                        // the currency must be assigned before the price.
                        textBoxTemplateFeePrice.Text = ConvertToPrice(comboBoxTemplateFeeCurrency.Text, reader["price"].ToString(), false, false);
                        comboBoxTemplateFeeVat.Text = reader["VatText"].ToString();
                        textBoxTemplateFeeVat.Text = reader["Vat"].ToString();
                        textBoxTemplateFeeDescription.Text =reader["Description"].ToString();
                        checkBoxTemplateFeeBill.Checked = Convert.ToBoolean(reader["BillFee"].ToString());
                        checkBoxTemplateFeeInterest.Checked = Convert.ToBoolean(reader["Interest"].ToString());
                        // Account IDs are turned back into account numbers for display; the saves
                        // do the reverse with GetVerificationAccountIDFromNumber.
                        comboBoxTemplateFeeAccountPrice.Text = GetNumberFromVerificationAccountID(reader["VerificationAccountID"].ToString());
                        comboBoxTemplateFeeAccountVat.Text = GetNumberFromVerificationAccountID(reader["VatVerificationAccountID"].ToString());
                    }
                    else
                        MessageBox.Show("Could not find the selected Fee", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch (System.Data.SqlClient.SqlException ex)
                {
                    SqlExceptionError(ex);
                    // On a database error the method returns here, before boolChangeText is set
                    // back to true and before TemplateFeeSaved runs.
                    return;
                }
                finally
                {
                    databaseConnection.Close();
                }

                // Change tracking resumes only after every field has been filled.
                boolChangeText = true;

                // TemplateFeeSaved resets colours and disables both save buttons, so the freshly
                // loaded values count as unchanged. The Select log entry then uses the loaded ID,
                // or the previous one if no row was found.
                TemplateFeeSaved();
                InsertLogEntry(SqlTransactionType.Select, "TemplateFee", currentTemplateFee);
            }
        }
    }
}
