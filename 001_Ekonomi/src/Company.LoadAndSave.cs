/*
 * Loads, checks, saves and soft-deletes company records behind the Company form, and saves new or
 * changed contact references for the loaded company, opening and closing a SQL Server connection
 * around each query with named parameters. The field currentCompany carries the loaded CompanyID
 * between methods: LoadSelectedCompany sets it from the list selection, the save, delete and
 * reference methods key their SQL on it, and ClearFields empties it, which makes textBox_Leave and
 * SaveBillInfo do nothing. Edits reach the database when a field is left: textBox_TextChanged
 * raises textChanged, and textBox_Leave checks the name, then saves or reloads stored values with
 * LoadCompany. A close by the user is cancelled and the form hidden, so Company_Activated repeats
 * its setup only after CloseForm has cleared formOpen. Each catch hands the SqlException to
 * SqlExceptionError and returns, so no log entry is written for a failed command.
 */
#region using statements
using System;
using System.Data;
using System.Data.SqlClient;
using System.Net.Mail;
using System.Windows.Forms;
#endregion

namespace Ekonomi
{
    public partial class Company : Form
    {
        //-------------- Methods

        private void LoadSelectedCompany(short selectedItem)
        {
            // Activate fields for input
            EnableFields();

            // Get company records
            SqlConnection connection = new SqlConnection();
            // Fills the form from the active Company row whose Name equals the text of
            // listViewCompany item selectedItem. It then enables or disables buttonDelete
            // depending on whether an active customer uses that company, and refreshes the
            // reference list. An index outside the list throws ArgumentOutOfRangeException at the
            // item lookup, which the SqlException catch does not handle.
            SqlDataReader dataReader;
            // The same connection object is opened and closed twice in this method, once for each
            // query.
            connection = ConnectToDatabase(databaseConnection2);
            SqlCommand readSqlCommand;
            try
            {
                readSqlCommand = new SqlCommand
                                     {
                                         Connection = connection,
                                         CommandType = CommandType.Text
                                     };
                string sqlText = "";
                // The row is found by its Name and Active = 'True', not by an ID. If several
                // active rows share a name, only the first row read is used, and without ORDER BY
                // that row is not fixed.
                sqlText = "SELECT CompanyID," +
                          "OrganisationNumber," +
                          "Name," +
                          "Address1," +
                          "Address2," +
                          "ZipCode," +
                          "City," +
                          "Country," +
                          "VatNumber," +
                          "Domicile," +
                          "Email," +
                          "Web," +
                          "Phone," +
                          "Fax," +
                          "Bankgiro," +
                          "PlusGiro," +
                          "Account," +
                          "BIC," +
                          "IBAN," +
                          "Fskatt," +
                          "BillPath1," +
                          "BillPath2," +
                          "BillPath3," +
                          "BillPath4," +
                          "BillPath5," +
                          "BillPath6," +
                          "BillPath7," +
                          "DateCreated," +
                          "DateModified," +
                          "UserCreated," +
                          "UserModified " +
                          "FROM Company " +
                          "WHERE Name = @Name AND Active = 'True'";
                // The text has no format placeholders, so String.Format returns it as written. The
                // value arrives through @Name on the next line.
                readSqlCommand.CommandText = String.Format(sqlText, Name);
                readSqlCommand.Parameters.AddWithValue("@Name", listViewCompany.Items[selectedItem].Text);
                connection.Open();
                dataReader = readSqlCommand.ExecuteReader();
                if (dataReader.HasRows)
                {
                    // Read from database
                    dataReader.Read();
                    
                    // The CompanyID read here becomes currentCompany. The customer check below,
                    // and every later save, delete and reference call, key on it.
                    currentCompany = dataReader["CompanyID"].ToString();
                    textBoxNumber.Text = dataReader["OrganisationNumber"].ToString();
                    textBoxName.Text = dataReader["Name"].ToString();
                    textBoxAddress1.Text = dataReader["Address1"].ToString();
                    textBoxAddress2.Text = dataReader["Address2"].ToString();
                    textBoxZipCode.Text = dataReader["ZipCode"].ToString();
                    textBoxCity.Text = dataReader["City"].ToString();
                    textBoxDomicile.Text = dataReader["Domicile"].ToString();
                    textBoxEmail.Text = dataReader["Email"].ToString();
                    comboBoxCountry.Text = dataReader["Country"].ToString();
                    textBoxVatNumber.Text = dataReader["VatNumber"].ToString();
                    textBoxWeb.Text = dataReader["Web"].ToString();
                    textBoxPhone.Text = dataReader["Phone"].ToString();
                    textBoxFax.Text = dataReader["Fax"].ToString();
                    textBoxBankgiro.Text = dataReader["Bankgiro"].ToString();
                    textBoxPlusGiro.Text = dataReader["PlusGiro"].ToString();
                    textBoxAccount.Text = dataReader["Account"].ToString();
                    textBoxBIC.Text = dataReader["BIC"].ToString();
                    textBoxIBAN.Text = dataReader["IBAN"].ToString();
                    // The column must hold text that Convert.ToBoolean reads as true or false.
                    // SaveCompany writes it with bool.ToString(), which gives "True" or "False".
                    checkBoxFskatt.Checked = Convert.ToBoolean(dataReader["Fskatt"].ToString());
                    // The seven bill paths are loaded here but written only by SaveBillInfo, not
                    // by SaveCompany.
                    textBoxBillPath1.Text = dataReader["BillPath1"].ToString();
                    textBoxBillPath2.Text = dataReader["BillPath2"].ToString();
                    textBoxBillPath3.Text = dataReader["BillPath3"].ToString();
                    textBoxBillPath4.Text = dataReader["BillPath4"].ToString();
                    textBoxBillPath5.Text = dataReader["BillPath5"].ToString();
                    textBoxBillPath6.Text = dataReader["BillPath6"].ToString();
                    textBoxBillPath7.Text = dataReader["BillPath7"].ToString();

                }
                else
                {
                    // When no row matches, currentCompany keeps whatever value it had before, and
                    // the customer check and reference refresh below still run with it.
                    MessageBox.Show("Could not find the selected Company", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (SqlException sqlError)
            {
                // Returning here skips the customer check and the reference refresh. The finally
                // block still closes the connection first.
                SqlExceptionError(sqlError);
                return;
            }
            finally
            {
                connection.Close();
            }

            // Check if there are any customers connected to this company
            try
            {
                // A closed SqlConnection can be opened again, so the second query reuses the
                // connection from the first.
                readSqlCommand = new SqlCommand
                {
                    Connection = connection,
                    CommandType = CommandType.Text
                };
                string sqlText = "";
                // TOP 1 is enough, because the code only needs to know whether at least one active
                // customer points at the company.
                sqlText = "SELECT TOP 1" +
                          "CustomerID " +
                          "FROM Customer " +
                          "WHERE Active = 'True' " +
                          "AND CompanyID = @CompanyID";
                readSqlCommand.CommandText = String.Format(sqlText, Name);
                readSqlCommand.Parameters.AddWithValue("@CompanyID", currentCompany);
                connection.Open();
                dataReader = readSqlCommand.ExecuteReader();
                if (dataReader.HasRows)
                {
                    // Read from database
                    dataReader.Read();

                    string customerSelected;
                    customerSelected = dataReader["CustomerID"].ToString();

                    // If any active customer uses the company, Delete is disabled.
                    // buttonDelete_Click runs this query again before deleting, so the button
                    // state only guides the user.
                    buttonDelete.Enabled = false;
                }
                else
                {
                    // EnableFields has already set this at the start. It is set again here so the
                    // result of the customer check decides the final state.
                    buttonDelete.Enabled = true;
                }
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return;
            }
            finally
            {
                connection.Close();
            }

            // Get our reference records
            OurReferenceListUpdate();
            // This line is reached only when neither query raised a SqlException, and the
            // reference list above was just rebuilt for the company now in currentCompany.
            OurReferenceClear();
        }

        /// <summary>
        /// Returns the CompanyID of an active company whose name contains the trimmed input, or
        /// whose name is contained in it. For example, input "Nordic Trade" matches a stored
        /// "Nordic", and input "Trade" matches a stored "Nordic Trade AB". String.Contains compares
        /// ordinally and case-sensitively. It returns "" when nothing matches or a SqlException
        /// occurs.
        /// </summary>
        private string CheckIfCompanyExists(string name)
        {
            // Trimming first stops leading or trailing spaces from defeating the containment test
            // in either direction.
            name = name.Trim();
            string companyIDCompare = "";
            SqlConnection connection = new SqlConnection();
            SqlDataReader dataReader;
            SqlCommand searchSqlCommand;
            connection = ConnectToDatabase(databaseConnection2);
            try
            {
                searchSqlCommand = new SqlCommand
                {
                    Connection = connection,
                    CommandType = CommandType.Text
                };
                string sqlText = "";
                // Every active company is read, and the matching is done in C# rather than in SQL.
                sqlText = "SELECT CompanyID, Name " +
                          "FROM Company WHERE Active = 'True'";
                connection.Open();
                searchSqlCommand.CommandText = String.Format(sqlText, Name);
                dataReader = searchSqlCommand.ExecuteReader();
                if (dataReader.HasRows)
                {
                    // The loop goes on after a match, so each later match overwrites the earlier
                    // one and the last row read wins. If both the edited company and another
                    // company match, the result depends on row order. A stored empty Name matches
                    // any input, because every string contains the empty string.
                    while (dataReader.Read())
                        if (name.Contains(dataReader["Name"].ToString()) ||  dataReader["Name"].ToString().Contains(name))
                            companyIDCompare = dataReader["CompanyID"].ToString();
                }
                else
                    // Not found
                    companyIDCompare = "";
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                // On error the caller receives "", the same as "no match", so textBox_Leave goes
                // on to save.
                return "";
            }
            finally
            {
                connection.Close();
            }
            return companyIDCompare;
        }

        /// <summary>
        /// Shared TextChanged handler. It marks a pending edit for textBox_Leave, flags a company
        /// name change only while the name box has focus, and refreshes the sender's tooltip.
        /// </summary>
        private void textBox_TextChanged(object sender, EventArgs e)
        {
            const bool valueChanged = true;
            textChanged = true;
            // Comparing Focused with the constant true is the same as testing Focused.
            if (textBoxName.Focused == valueChanged)
                companyNameChanged = true;
            var control = (Control)sender;
            SetControlToolTip(toolTip, control);
        }

        /// <summary>
        /// Shared Leave handler. It cleans the left control's text and limits the country to 49
        /// characters. When an edit is pending for a loaded company, it refuses an empty, reserved
        /// or duplicate name by reloading stored values; otherwise it saves the company and
        /// refreshes the list.
        /// </summary>
        private void textBox_Leave(object sender, EventArgs e)
        {
            var control = (Control)sender;

            // Cleanup input
            control.Text = ProperSqlString(control.Text);

            // Check number of allowed caracters
            if (comboBoxCountry.Text.Length > 49)
            {
                // When the country text is longer than 49 characters, it goes through the
                // ProperSqlString overload with a limit of 49. This check applies whichever
                // control was left.
                comboBoxCountry.Text = ProperSqlString(comboBoxCountry.Text, 49);
            }

            // Check if there are changes
            if (textChanged && !string.IsNullOrEmpty(currentCompany))
            {
                // The flag is cleared before any branch runs, so each batch of edits is handled
                // once, whether it ends in a save or a reload.
                textChanged = false;

                // Check if name are valid
                if (string.IsNullOrEmpty(textBoxName.Text.Trim()))
                {
                    string returnMessage;
                    // Picks the message by selectedLanguage for "en", "no", "de" and "fi"; any
                    // other value, null included, gets the final default text. The same pattern
                    // repeats for every message in this file.
                    if (selectedLanguage == "en") returnMessage = "The 'Name' field must have a value.";
                    else if (selectedLanguage == "no") returnMessage = "Feltet 'Navn' må ha en verdi.";
                    else if (selectedLanguage == "de") returnMessage = "Feltet 'Navn' skal have en værdi.";
                    else if (selectedLanguage == "fi") returnMessage = "Kenttään 'Nimi' on oltava arvo.";
                    else returnMessage = "Fältet 'Namn' måste ha ett värde.";
                    MessageBox.Show(returnMessage, GetMessageTitle(returnMessage), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // LoadCompany reads only nine columns, so only those boxes return to their
                    // stored values. Other boxes keep what was typed, and nothing is saved.
                    LoadCompany(currentCompany);
                    return;
                }
                const string dash = "-";
                // Let S be the value of strStandard_All. After trimming, both S and -S- are
                // refused as company names.
                if (textBoxName.Text.Trim() != dash + strStandard_All + dash && textBoxName.Text.Trim() != strStandard_All)
                {
                    // Check if name already exists
                    string companyIDCompare = CheckIfCompanyExists(textBoxName.Text);
                    // A match whose ID equals currentCompany is the company being edited, so it is
                    // not a conflict. Any other match blocks the save. When nothing blocks,
                    // SaveCompany writes the form and UpdateList refreshes the company list.
                    if (!string.IsNullOrEmpty(companyIDCompare) && companyIDCompare != currentCompany)
                    {
                        // Show message
                        string returnMessage;
                        if (selectedLanguage == "en") returnMessage = "A company with similar name already exists.";
                        else if (selectedLanguage == "no") returnMessage = "En bedrift med lignende navn eksisterer allerede.";
                        else if (selectedLanguage == "de") returnMessage = "Et selskab med tilsvarende navne eksisterer allerede.";
                        else if (selectedLanguage == "fi") returnMessage = "Yhtiö, jolla on vastaava nimi, on jo olemassa.";
                        else returnMessage = "Ett företag med liknande namn existerar redan.";
                        MessageBox.Show(returnMessage, GetMessageTitle(returnMessage), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        LoadCompany(currentCompany);
                    }
                    else
                    {
                        // Save 
                        SaveCompany();

                        // Update list
                        UpdateList();
                    }
                }
                else
                {
                    string returnMessage;
                    if (selectedLanguage == "en") returnMessage = "Invalid company name.";
                    else if (selectedLanguage == "no") returnMessage = "Ugyldig navn.";
                    else if (selectedLanguage == "de") returnMessage = "Ugyldigt navn.";
                    else if (selectedLanguage == "fi") returnMessage = "Virheellinen yrityksen nimi.";
                    else returnMessage = "Ogiltigt företagsnamn.";
                    MessageBox.Show(returnMessage, GetMessageTitle(returnMessage), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    LoadCompany(currentCompany);
                }
            }
        }

        /// <summary>
        /// Reads nine columns of one Company row by ID, without an Active filter, puts them back
        /// into the form, and writes a Select log entry.
        /// </summary>
        private void LoadCompany(string CompanyID)
        {
            // Activate fields for input
            EnableFields();

            // Get company records
            SqlConnection connection = new SqlConnection();
            SqlDataReader dataReader;
            connection = ConnectToDatabase(databaseConnection2);
            SqlCommand readSqlCommand;
            try
            {
                readSqlCommand = new SqlCommand
                                     {
                                         Connection = connection,
                                         CommandType = CommandType.Text
                                     };
                string sqlText = "";
                sqlText = "SELECT CompanyID," +
                          "OrganisationNumber," +
                          "Name," +
                          "Address1," +
                          "Address2," +
                          "ZipCode," +
                          "City," +
                          "Country," +
                          "Email " +
                          "FROM Company " +
                          "WHERE CompanyID = @CompanyID";
                readSqlCommand.CommandText = String.Format(sqlText, Name);
                // The query binds the field currentCompany, not the CompanyID parameter; the calls
                // shown pass that same value.
                readSqlCommand.Parameters.AddWithValue("@CompanyID", currentCompany);
                connection.Open();
                dataReader = readSqlCommand.ExecuteReader();
                if (dataReader.HasRows)
                {
                    // Read from database
                    dataReader.Read();
                    
                    currentCompany = dataReader["CompanyID"].ToString();
                    textBoxNumber.Text = dataReader["OrganisationNumber"].ToString();
                    textBoxName.Text = dataReader["Name"].ToString();
                    textBoxAddress1.Text = dataReader["Address1"].ToString();
                    textBoxAddress2.Text = dataReader["Address2"].ToString();
                    textBoxZipCode.Text = dataReader["ZipCode"].ToString();
                    textBoxCity.Text = dataReader["City"].ToString();
                    comboBoxCountry.Text = dataReader["Country"].ToString();
                    textBoxEmail.Text = dataReader["Email"].ToString();
                }
                else
                {
                    MessageBox.Show("Could not find the current Company", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return;
            }
            finally
            {
                connection.Close();
            }
            // The log entry is written whenever no SqlException occurred, including when no row
            // was found.
            InsertLogEntry(SqlTransactionType.Select, "Company", currentCompany);
        }

        /// <summary>
        /// Writes the 21 editable and audit columns of the loaded company from the form. It does
        /// nothing for a user whose CompanySaveChanges right is None. DateCreated, UserCreated and
        /// the bill paths are left untouched.
        /// </summary>
        private void SaveCompany()
        {
            // This returns silently with no message. textBox_Leave has already cleared textChanged
            // at this point, so the edit is not retried on the next leave.
            if (loggedInUser.CompanySaveChanges == UserAccess.None) return;

            // Save 
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand writeSqlCommand = new SqlCommand
                                                 {Connection = connection, CommandType = CommandType.Text};
                string sqlText = "";
                DateTime timeNow = DateTime.Now;
                DateTime dateTimeModified = timeNow;
                sqlText = ("UPDATE Company SET " +
                           "OrganisationNumber = @OrganisationNumber, " +
                           "Name = @Name, " +
                           "Address1 = @Address1, " +
                           "Address2 = @Address2, " +
                           "ZipCode = @ZipCode, " +
                           "City = @City, " +
                           "Country = @Country, " +
                           "Domicile = @Domicile, " +
                           "VatNumber = @VatNumber, " +
                           "Email = @Email, " +
                           "Web = @Web, " +
                           "Phone = @Phone, " +
                           "Fax = @Fax, " +
                           "Bankgiro = @Bankgiro, " +
                           "PlusGiro = @PlusGiro, " +
                           "Account = @Account, " +
                           "BIC = @BIC, " +
                           "IBAN = @IBAN, " +
                           "Fskatt = @Fskatt, " +
                           "DateModified = @DateModified, " +
                           "UserModified = @UserModified " +
                           "WHERE CompanyID = @CompanyID");
                writeSqlCommand.CommandText = String.Format(sqlText, Name);
                writeSqlCommand.Parameters.AddWithValue("@OrganisationNumber", textBoxNumber.Text);
                writeSqlCommand.Parameters.AddWithValue("@Name", textBoxName.Text);
                writeSqlCommand.Parameters.AddWithValue("@Address1", textBoxAddress1.Text);
                writeSqlCommand.Parameters.AddWithValue("@Address2", textBoxAddress2.Text);
                writeSqlCommand.Parameters.AddWithValue("@ZipCode", textBoxZipCode.Text);
                writeSqlCommand.Parameters.AddWithValue("@City", textBoxCity.Text);
                writeSqlCommand.Parameters.AddWithValue("@Country", comboBoxCountry.Text);
                writeSqlCommand.Parameters.AddWithValue("@Domicile", textBoxDomicile.Text);
                writeSqlCommand.Parameters.AddWithValue("@VatNumber", textBoxVatNumber.Text);
                writeSqlCommand.Parameters.AddWithValue("@Email", textBoxEmail.Text);
                writeSqlCommand.Parameters.AddWithValue("@Web", textBoxWeb.Text);
                writeSqlCommand.Parameters.AddWithValue("@Phone", textBoxPhone.Text);
                writeSqlCommand.Parameters.AddWithValue("@Fax", textBoxFax.Text);
                writeSqlCommand.Parameters.AddWithValue("@Bankgiro", textBoxBankgiro.Text);
                writeSqlCommand.Parameters.AddWithValue("@PlusGiro", textBoxPlusGiro.Text);
                writeSqlCommand.Parameters.AddWithValue("@Account", textBoxAccount.Text);
                writeSqlCommand.Parameters.AddWithValue("@BIC", textBoxBIC.Text);
                writeSqlCommand.Parameters.AddWithValue("@IBAN", textBoxIBAN.Text);
                // The value is stored as the text "True" or "False", and LoadSelectedCompany reads
                // it back with Convert.ToBoolean.
                writeSqlCommand.Parameters.AddWithValue("@Fskatt", checkBoxFskatt.Checked.ToString());
                writeSqlCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(timeNow));
                writeSqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);
                // The WHERE clause uses currentCompany. textBox_Leave calls this only when that
                // field is non-empty.
                writeSqlCommand.Parameters.AddWithValue("@CompanyID", currentCompany);
                connection.Open();
                int returnValue = writeSqlCommand.ExecuteNonQuery();
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return;
            }
            finally
            {
                connection.Close();
            }
            // Reached only after ExecuteNonQuery returned without a SqlException; the row count it
            // returned is not checked.
            InsertLogEntry(SqlTransactionType.Update, "Company", currentCompany);
        }

        /// <summary>
        /// Writes the seven bill path boxes plus the modified stamp to the loaded company.
        /// buttonClose_Click calls it before the form closes.
        /// </summary>
        private void SaveBillInfo()
        {
            // With no company loaded there is no row to key on, so nothing is written.
            if (string.IsNullOrEmpty(currentCompany)) return;
            if (loggedInUser.CompanySaveChanges == UserAccess.None) return;

            // Save 
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand writeSqlCommand = new SqlCommand
                {
                    Connection = connection,
                    CommandType = CommandType.Text
                };
                string sqlText = "";
                DateTime timeNow = DateTime.Now;
                DateTime dateTimeModified = timeNow;
                // Only the bill paths and the audit columns are set, so the fields saved by
                // SaveCompany stay as they are.
                sqlText = ("UPDATE Company SET " +
                           "BillPath1 = @BillPath1, " +
                           "BillPath2 = @BillPath2, " +
                           "BillPath3 = @BillPath3, " +
                           "BillPath4 = @BillPath4, " +
                           "BillPath5 = @BillPath5, " +
                           "BillPath6 = @BillPath6, " +
                           "BillPath7 = @BillPath7, " +
                           "DateModified = @DateModified, " +
                           "UserModified = @UserModified " +
                           "WHERE CompanyID = @CompanyID");
                writeSqlCommand.CommandText = String.Format(sqlText, Name);
                writeSqlCommand.Parameters.AddWithValue("@BillPath1", textBoxBillPath1.Text);
                writeSqlCommand.Parameters.AddWithValue("@BillPath2", textBoxBillPath2.Text);
                writeSqlCommand.Parameters.AddWithValue("@BillPath3", textBoxBillPath3.Text);
                writeSqlCommand.Parameters.AddWithValue("@BillPath4", textBoxBillPath4.Text);
                writeSqlCommand.Parameters.AddWithValue("@BillPath5", textBoxBillPath5.Text);
                writeSqlCommand.Parameters.AddWithValue("@BillPath6", textBoxBillPath6.Text);
                writeSqlCommand.Parameters.AddWithValue("@BillPath7", textBoxBillPath7.Text);
                writeSqlCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(timeNow));
                writeSqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);
                writeSqlCommand.Parameters.AddWithValue("@CompanyID", currentCompany);
                connection.Open();
                int returnValue = writeSqlCommand.ExecuteNonQuery();
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return;
            }
            finally
            {
                connection.Close();
            }
            InsertLogEntry(SqlTransactionType.Update, "Company", currentCompany);
        }

        /// <summary>
        /// Soft-deletes the loaded company after confirming it has no active customers and asking
        /// the user. Then it logs the change, refreshes the list and clears the form.
        /// </summary>
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            const bool oneResult = true;

            // An empty currentCompany means no company is loaded, for example after ClearFields.
            if (string.IsNullOrEmpty(currentCompany)) return;

            // Check if there are any customers connected to this company
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);
            SqlCommand deleteSqlCommand;
            SqlDataReader dataReader;
            // Every path that reaches the test below assigns this value; the catch returns before
            // the test is reached.
            bool hasRows = true;
            try
            {
                deleteSqlCommand = new SqlCommand
                                       {
                                           Connection = connection,
                                           CommandType = CommandType.Text
                                       };
                string sqlText = "";
                // The customer query is run again here, rather than relying on buttonDelete's
                // state, so the decision uses the data as it is now.
                sqlText = "SELECT TOP 1" +
                          "CustomerID " +
                          "FROM Customer " +
                          "WHERE Active = 'True' " +
                          "AND CompanyID = @CompanyID";
                deleteSqlCommand.CommandText = String.Format(sqlText, Name);
                deleteSqlCommand.Parameters.AddWithValue("@CompanyID", currentCompany);
                connection.Open();
                dataReader = deleteSqlCommand.ExecuteReader();
                if (dataReader.HasRows)
                {
                    // Read from database
                    dataReader.Read();

                    string customerSelected;
                    customerSelected = dataReader["CustomerID"].ToString();

                    hasRows = true;
                }
                else
                {
                    hasRows = false;
                }
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return;
            }
            finally
            {
                connection.Close();
            }

            // The comparison with oneResult (true) is the same as testing hasRows.
            if (hasRows == oneResult)
            {
                string returnMessage;
                if (selectedLanguage == "en") returnMessage = "The company can not be deleted because there are customers belonging to the company.";
                else if (selectedLanguage == "no") returnMessage = "Bedriften kan ikke slettes fordi kunder er tilknyttet selskapet.";
                else if (selectedLanguage == "de") returnMessage = "Selskabet kan ikke slettes, fordi kunder er forbundet med selskabet.";
                else if (selectedLanguage == "fi") returnMessage = "Yhtiötä ei voida poistaa, koska yhtiöön kuuluu asiakkaita.";
                else returnMessage = "Företaget kan inte tas bort eftersom kunder är kopplade till företaget.";
                MessageBox.Show(returnMessage, GetMessageTitle(returnMessage), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Ask for delete confirmation
            string confirmMessage;
            if (selectedLanguage == "en") confirmMessage = "Do you want to delete this company?";
            else if (selectedLanguage == "no") confirmMessage = "Vil du slette denne bedrift?";
            else if (selectedLanguage == "de") confirmMessage = "Vil du slette dette selskab";
            else if (selectedLanguage == "fi") confirmMessage = "Haluatko poistaa tämän yrityksen?";
            else confirmMessage = "Vill du ta bort detta företag?";
            // The dialog offers only Yes and No; No ends here, and Yes goes on to the update.
            if (MessageBox.Show(this, confirmMessage, GetMessageTitle(confirmMessage), MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.No)
                return;

            // Delete 
            try
            {
                deleteSqlCommand = new SqlCommand
                                       {
                                           Connection = connection,
                                           CommandType = CommandType.Text
                                       };
                DateTime timeNow = DateTime.Now;
                DateTime dateTimeModified = timeNow;
                string sqlText = "";
                // The row is kept and only marked Active = 'False'. LoadSelectedCompany and
                // CheckIfCompanyExists filter on Active = 'True', so the company drops out of
                // both, and its name no longer blocks a new one.
                sqlText = "UPDATE Company SET " +
                          "Active = 'False', " +
                          "DateModified = @DateModified, " +
                          "UserModified = @UserModified " +
                          "WHERE CompanyID = @CompanyID";
                deleteSqlCommand.CommandText = String.Format(sqlText, Name);
                deleteSqlCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(timeNow));
                deleteSqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);
                deleteSqlCommand.Parameters.AddWithValue("@CompanyID", currentCompany);
                connection.Open();
                int returnValue = deleteSqlCommand.ExecuteNonQuery();
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return;
            }
            finally
            {
                connection.Close();
            }

            // The log, the list refresh and the clearing run only when the update raised no
            // SqlException.
            InsertLogEntry(SqlTransactionType.Delete, "Company", currentCompany);

            // Update list
            UpdateList();

            // Clear fields
            ClearFields();
        }

        /// <summary>
        /// Puts the form back to "no company loaded": it empties currentCompany, blanks and
        /// disables the company fields, and clears the reference inputs and list.
        /// </summary>
        private void ClearFields()
        {
            // An empty currentCompany makes textBox_Leave skip saving and makes SaveBillInfo and
            // buttonDelete_Click return early.
            currentCompany = "";
            buttonDelete.Enabled = false;
            textBoxNumber.Text = "";
            textBoxName.Text = "";
            textBoxAddress1.Text = "";
            textBoxAddress2.Text = "";
            textBoxZipCode.Text = "";
            textBoxCity.Text = "";
            comboBoxCountry.Text = "";
            textBoxVatNumber.Text = "";
            textBoxDomicile.Text = "";
            textBoxEmail.Text = "";
            textBoxWeb.Text = "";
            textBoxPhone.Text = "";
            textBoxFax.Text = "";
            textBoxBankgiro.Text = "";
            textBoxPlusGiro.Text = "";
            textBoxAccount.Text = "";
            textBoxBIC.Text = "";
            textBoxIBAN.Text = "";
            checkBoxFskatt.Checked = false;
            textBoxNumber.Enabled = false;
            textBoxName.Enabled = false;
            textBoxAddress1.Enabled = false;
            textBoxAddress2.Enabled = false;
            textBoxZipCode.Enabled = false;
            textBoxCity.Enabled = false;
            comboBoxCountry.Enabled = false;
            textBoxVatNumber.Enabled = false;
            textBoxDomicile.Enabled = false;
            textBoxEmail.Enabled = false;
            textBoxWeb.Enabled = false;
            textBoxPhone.Enabled = false;
            textBoxFax.Enabled = false;
            textBoxBankgiro.Enabled = false;
            textBoxPlusGiro.Enabled = false;
            textBoxAccount.Enabled = false;
            textBoxBIC.Enabled = false;
            textBoxIBAN.Enabled = false;
            checkBoxFskatt.Enabled = false;
            OurReferenceClear();
            listViewOurReference.Items.Clear();
            // The bill path boxes are emptied, but unlike the company fields their Enabled state
            // is left as it is.
            textBoxBillPath1.Text = "";
            textBoxBillPath2.Text = "";
            textBoxBillPath3.Text = "";
            textBoxBillPath4.Text = "";
            textBoxBillPath5.Text = "";
            textBoxBillPath6.Text = "";
            textBoxBillPath7.Text = "";
        }

        /// <summary>
        /// Enables the company input fields and Delete before a company's values are filled in.
        /// LoadSelectedCompany later sets Delete again from its customer check. The bill path boxes
        /// and reference controls are not touched here.
        /// </summary>
        private void EnableFields()
        {
            buttonDelete.Enabled = true;
            textBoxNumber.Enabled = true;
            textBoxName.Enabled = true;
            textBoxAddress1.Enabled = true;
            textBoxAddress2.Enabled = true;
            textBoxZipCode.Enabled = true;
            textBoxCity.Enabled = true;
            comboBoxCountry.Enabled = true;
            textBoxVatNumber.Enabled = true;
            textBoxDomicile.Enabled = true;
            textBoxEmail.Enabled = true;
            textBoxWeb.Enabled = true;
            textBoxPhone.Enabled = true;
            textBoxFax.Enabled = true;
            textBoxBankgiro.Enabled = true;
            textBoxPlusGiro.Enabled = true;
            textBoxAccount.Enabled = true;
            textBoxBIC.Enabled = true;
            textBoxIBAN.Enabled = true;
            checkBoxFskatt.Enabled = true;
        }

        private void Company_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a close started by the user is cancelled. For other reasons, such as Windows
            // shutting down or an Application.Exit call, Cancel stays false and the form really
            // closes, after CloseForm below has run.
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            // The fields save when they are left, as a click on the close button leaves them.
            buttonClose.Focus();
            CloseForm();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            // Bill paths are saved first; SaveBillInfo does nothing without a loaded company or
            // without save rights.
            SaveBillInfo();
            CloseForm();
        }

        private void CloseForm()
        {
            // SaveForm runs before formOpen is cleared and the form is hidden.
            SaveForm();
            // Clearing formOpen makes the next Company_Activated run its full setup again when the
            // hidden form is shown.
            formOpen = false;
            Visible = false;
        }

        private void Company_Activated(object sender, EventArgs e)
        {
            const bool valueChanged = true;
            // Activated fires each time the form gains focus. The formOpen guard limits the setup
            // to the first activation after the form is opened or shown again.
            if (formOpen != valueChanged)
            {
                formOpen = true;

                // Load file settings
                LoadFileSettings();

                // Other settings
                LoadSettings();

                // Load current database
                LoadCurrentServer();

                // Load database connection
                LoadCurrentConnection();

                // Load user settings
                LoadCurrentUser();

                // Get info from server
                if (!GetDatabaseFromServer(currentConnectionName))
                {
                    // formOpen is already true here, so later activations will not retry the
                    // connection until CloseForm clears it.
                    NoConnectionToServerMessage();
                    return;
                }

                // Check if user can use this program
                if (!LoadUserSettings(currentUserName, currentUserPassword))
                {
                    // The same message is used when LoadUserSettings refuses the stored user name
                    // and password.
                    NoConnectionToServerMessage();
                    return;
                }

                // Check all access rights
                if (loggedInUser.CompanyRead == UserAccess.None)
                {
                    // A user with no read right on companies is told so, and the form is hidden
                    // through CloseForm.
                    NoUserAccessMessage();
                    CloseForm();
                }

                // Standard setup
                textChanged = false;
                // The pending-edit flags are reset so that leftovers from an earlier session of
                // the hidden form are not saved.
                textChangedReference = false;
                buttonDelete.Enabled = false;
                currentCompany = "";
                currentOurReference = "";
                // ClearFields also disables the company fields, so nothing can be edited until a
                // company is picked from the list.
                ClearFields();

                // Update list
                UpdateList();

                // Disable tab control
                tabControlMain.Enabled = false;

                // Check the plausibility
                ValidateForm();
            }
        }

        private void buttonOurReferenceSaveNew_Click(object sender, EventArgs e)
        {
            OurReferenceSaveNew();
        }

        private void buttonOurReferenceSaveChanges_Click(object sender, EventArgs e)
        {
            OurReferenceSaveChanges();
        }

        private void buttonOurReferenceClear_Click(object sender, EventArgs e)
        {
            OurReferenceClear();
        }

        private void buttonOurReferenceDelete_Click(object sender, EventArgs e)
        {
            OurReferenceDelete();
        }

        /// <summary>
        /// Loads the first selected item of listViewOurReference, if there is one.
        /// </summary>
        private void SelectOurReference()
        {
            // Find the selected item
            const bool selected = true;
            int i;
            for (i = 0; i < listViewOurReference.Items.Count; i++)
            {
                if (listViewOurReference.Items[i].Selected == selected)
                    break;
            }
            // The loop leaves i equal to Count when no item is selected, and then there is nothing
            // to load.
            if (i >= listViewOurReference.Items.Count) return;

            // The index is cast to short, which holds values up to 32767.
            LoadSelectedOurReference((short)i);
        }

        /// <summary>
        /// Inserts a new active reference for the loaded company, records its new ID in
        /// currentOurReference, adds it to the list, switches the buttons and logs the insert. It
        /// stops silently when the name is empty or CheckIfOurReferenceExists returns true.
        /// </summary>
        private void OurReferenceSaveNew()
        {
            const bool validCompareResult = true;
            // The existence check gets the trimmed name and user, but the emptiness test uses the
            // untrimmed name, so a name of only spaces passes this test.
            if (string.IsNullOrEmpty(textBoxOurReferenceName.Text) || CheckIfOurReferenceExists(textBoxOurReferenceName.Text.Trim(), textBoxOurReferenceUser.Text.Trim()) == validCompareResult)
                return;

            // Save new reference
            SqlConnection connection = new SqlConnection();
            SqlDataReader dataReader;
            string identityNumber = "";
            connection = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand writeSqlCommand;
                writeSqlCommand = new SqlCommand
                {
                    Connection = connection,
                    CommandType = CommandType.Text
                };
                string sqlText = "";
                DateTime timeNow = DateTime.Now;
                DateTime dateTimeModified = timeNow;
                timeNow = DateTime.Now;
                dateTimeModified = timeNow;
                // Active is written as the literal 'True'. The batch ends with SELECT @@identity,
                // so the command returns the new row's ID as IdentityNo.
                sqlText = ("INSERT INTO [OurReference] (" +
                           "[Active]," +
                           "[CompanyID]," +
                           "[Common]," +
                           "[Name]," +
                           "[Title]," +
                           "[Phone]," +
                           "[Email]," +
                           "[UserName]," +
                           "[Other]," +
                           "[DateCreated]," +
                           "[DateModified]," +
                           "[UserCreated]," +
                           "[UserModified]" +
                           ") VALUES(" +
                           "'" + "True" + "', " +
                           "@CompanyID, " +
                           "@Common, " +
                           "@Name, " +
                           "@Title, " +
                           "@Phone, " +
                           "@Email, " +
                           "@UserName, " +
                           "@Other, " +
                           "@DateCreated, " +
                           "@DateModified, " +
                           "@UserCreated, " +
                           "@UserModified); " +
                           "select @@identity as IdentityNo");
                writeSqlCommand.CommandText = String.Format(sqlText, Name);
                writeSqlCommand.Parameters.AddWithValue("@CompanyID", currentCompany);
                writeSqlCommand.Parameters.AddWithValue("@Common", checkBoxCommon.Checked.ToString());
                // Name, Title, Phone and Email are stored trimmed; UserName and Other are stored
                // as typed.
                writeSqlCommand.Parameters.AddWithValue("@Name", textBoxOurReferenceName.Text.Trim());
                writeSqlCommand.Parameters.AddWithValue("@Title", comboBoxOurReferenceTitle.Text.Trim());
                writeSqlCommand.Parameters.AddWithValue("@Phone", textBoxOurReferencePhone.Text.Trim());
                writeSqlCommand.Parameters.AddWithValue("@Email", textBoxOurReferenceEmail.Text.Trim());
                writeSqlCommand.Parameters.AddWithValue("@UserName", textBoxOurReferenceUser.Text);
                writeSqlCommand.Parameters.AddWithValue("@Other", textBoxOurReferenceOther.Text);
                writeSqlCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(timeNow));
                writeSqlCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateTimeModified));
                writeSqlCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName);
                writeSqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);
                connection.Open();
                // ExecuteReader is used instead of ExecuteNonQuery because the batch returns the
                // identity row.
                dataReader = writeSqlCommand.ExecuteReader();
                identityNumber = "";
                if (dataReader.HasRows)
                {
                    // Read from database
                    dataReader.Read();
                    // From here on, OurReferenceSaveChanges and the log entry below use this new
                    // ID.
                    currentOurReference = dataReader["IdentityNo"].ToString();
                }
                connection.Close();
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return;
            }
            finally
            {
                connection.Close();
            }

            // Add to list
            var listItem = new ListViewItem { Text = textBoxOurReferenceName.Text };
            // The list entry shows the untrimmed name from the box, while the database holds the
            // trimmed one.
            listViewOurReference.Items.Add(listItem);
            var disposableItem = (object)listItem as IDisposable;
            if (disposableItem != null)
                disposableItem.Dispose();

            // Change buttons
            buttonOurReferenceDelete.Enabled = true;
            // After an insert, only Delete stays active, so saving the same input again needs
            // another action that re-enables the save buttons.
            buttonOurReferenceSaveNew.Enabled = false;
            buttonOurReferenceSaveChanges.Enabled = false;

            // Log action
            InsertLogEntry(SqlTransactionType.Insert, "OurReference", currentOurReference);
        }

        /// <summary>
        /// Updates the reference whose ID is in currentOurReference with the current inputs, moves
        /// it to the loaded company, refreshes the list when needed and logs the update.
        /// </summary>
        private void OurReferenceSaveChanges()
        {
            const bool validCompareResult = true;
            // The same duplicate test as for new references; it leaves out the reference being
            // edited, so a change to its other fields alone is saved.
            if (string.IsNullOrEmpty(textBoxOurReferenceName.Text) || CheckIfOurReferenceExists(textBoxOurReferenceName.Text.Trim(), textBoxOurReferenceUser.Text.Trim()) == validCompareResult)
                return;

            // Save changed record
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand writeSqlCommand;
                writeSqlCommand = new SqlCommand
                {
                    Connection = connection,
                    CommandType = CommandType.Text
                };
                string sqlText = "";
                DateTime timeNow = DateTime.Now;
                DateTime dateTimeModified = timeNow;
                // CompanyID is set again from currentCompany, so saving while another company is
                // loaded moves the reference to that company.
                sqlText =
                    ("UPDATE OurReference SET " +
                     "CompanyID = @CompanyID, " +
                     "Common = @Common, " +
                     "Name = @Name, " +
                     "Title = @Title, " +
                     "Phone = @Phone, " +
                     "Email = @Email, " +
                     "UserName = @UserName, " +
                     "Other = @Other, " +
                     "DateModified = @DateModified, " +
                     "UserModified = @UserModified " +
                     "WHERE OurReferenceID = @OurReferenceID");
                writeSqlCommand.CommandText = String.Format(sqlText, Name);
                writeSqlCommand.Parameters.AddWithValue("@CompanyID", currentCompany);
                writeSqlCommand.Parameters.AddWithValue("@Common", checkBoxCommon.Checked.ToString());
                writeSqlCommand.Parameters.AddWithValue("@Name", textBoxOurReferenceName.Text.Trim());
                writeSqlCommand.Parameters.AddWithValue("@Title", comboBoxOurReferenceTitle.Text.Trim());
                writeSqlCommand.Parameters.AddWithValue("@Phone", textBoxOurReferencePhone.Text.Trim());
                writeSqlCommand.Parameters.AddWithValue("@Email", textBoxOurReferenceEmail.Text.Trim());
                writeSqlCommand.Parameters.AddWithValue("@UserName", textBoxOurReferenceUser.Text);
                writeSqlCommand.Parameters.AddWithValue("@Other", textBoxOurReferenceOther.Text);
                writeSqlCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(timeNow));
                writeSqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);
                // currentOurReference must hold the ID of the reference being edited. With no
                // matching ID, the UPDATE changes no rows, and the log entry is still written.
                writeSqlCommand.Parameters.AddWithValue("@OurReferenceID", currentOurReference);
                connection.Open();
                int returnValue = writeSqlCommand.ExecuteNonQuery();
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return;
            }
            finally
            {
                connection.Close();
            }

            // Update name in list
            if (textBoxOurReferenceName.ForeColor != colorSavedText)
                OurReferenceListUpdate();
            // The list is rebuilt above only when the name box's ForeColor differs from
            // colorSavedText; otherwise the existing list entry is kept. OurReferenceSaved then
            // runs in either case.
            OurReferenceSaved();

            // Log action
            InsertLogEntry(SqlTransactionType.Update, "OurReference", currentOurReference);
        }
    }
}
