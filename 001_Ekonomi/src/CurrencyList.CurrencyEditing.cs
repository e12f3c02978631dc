/*
 * Manages currency records on the CurrencyList form. It creates, updates, soft-deletes and loads
 * rows of the Currency table through parameterized SQL, and keeps the list view and edit controls
 * in step with the database. The shared field currentCurrency holds the selected row's CurrencyID.
 * Loading a row sets it, inserting sets it from the new identity, and clearing empties it;
 * updating, deleting and the default-flag reset all use it as their key. The database methods each
 * open a connection from ConnectToDatabase(databaseConnection2), close it in finally and pass
 * SqlException to SqlExceptionError. Window position, size and column width are also saved to and
 * restored from a binary Currency.frm file, with retry loops.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using System.Data.SqlClient;

namespace Ekonomi
{
    public partial class CurrencyList : Form
    {
        /// <summary>
        /// Inserts the form's values as a new active currency. It does nothing when the trimmed
        /// International code is empty, and shows a localized error when an active currency already
        /// uses that code. On success it stores the new identity in currentCurrency and appends the
        /// code to the list view. If the Default box is checked, it also clears the default flag on
        /// other rows, then refreshes, logs and marks the form as saved.
        /// </summary>
        void CurrencySaveNew()
        {
            if (!String.IsNullOrEmpty(textBoxCurrencyInternational.Text.Trim()))
            {
                // CheckIfExistCurrency only looks at rows with Active = 'True', so a code that
                // belongs only to a soft-deleted currency counts as free and can be inserted
                // again.
                if (CheckIfExistCurrency("Currency.International = @International", new SqlParameter("@International", textBoxCurrencyInternational.Text.Trim())) == true)
                {
                    String strMessage;

                    // The message is chosen by selectedLanguage. Any value other than the four
                    // listed codes falls through to the final branch.
                    if (selectedLanguage == "en")
                    {
                        strMessage = "A currency with the same name already exists.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strMessage = "En valuta med samme navn eksisterer allerede.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strMessage = "Der findes allerede en valuta med samme navn.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strMessage = "A currency with the same name already exists.";
                    }
                    else
                    {
                        strMessage = "En valuta med samma namn existerar redan.";
                    }

                    MessageBox.Show(strMessage, GetMessageTitle(strMessage), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    SqlConnection connection = new SqlConnection();

                    SqlConnection connection2 = ConnectToDatabase(databaseConnection2);

                    // ProcessStart is paired with the ProcessStop at the end of the success path.
                    // The SqlException handler returns from inside catch, so the steps after the
                    // try block run only when the insert completes.
                    ProcessStart();

                    try
                    {
                        SqlCommand sqlCommand = new SqlCommand();
                        sqlCommand.Connection = connection2;
                        sqlCommand.CommandType = System.Data.CommandType.Text;

                        // Active is written as the literal 'True'. The boolean flags below are
                        // sent as the strings "True" or "False" from bool.ToString(), which
                        // matches the 'True'/'False' comparisons used by the other queries here.
                        // The trailing select returns @@identity in a column named IdentityNo, and
                        // the reader below reads it.
                        String sqlString = "INSERT INTO [Currency] ([Active],[International],[Name],[Abbreviation],[Suffix],[Decimals],[Round],[RoundUp],[RoundDown],[DefaultCurrency],[Divider],[StringDivider],[UseInternational],[UseAbbreviation],[Ignore],[Redebit],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" +
                        "True', " +
                        "@International, @Name, @Abbreviation, @Suffix, @Decimals, @Round, @RoundUp, @RoundDown, @DefaultCurrency, @Divider, @StringDivider, @UseInternational, @UseAbbreviation, @Ignore, @Redebit, @DateCreated, @DateModified, @UserCreated, @UserModified" +
                        "); select @@identity as IdentityNo";

                        sqlCommand.Parameters.AddWithValue("@International", textBoxCurrencyInternational.Text.Trim());
                        sqlCommand.Parameters.AddWithValue("@Name", textBoxCurrencyName.Text);
                        sqlCommand.Parameters.AddWithValue("@Abbreviation", textBoxCurrencyAbbreviation.Text);
                        // Placement is stored as a single flag: True when the suffix radio button
                        // is checked, and False, meaning prefix, otherwise.
                        sqlCommand.Parameters.AddWithValue("@Suffix", this.radioButtonCurrencySuffix.Checked.ToString());
                        // NumericUpDown.Value is a decimal, so a setting of 2 is sent as the text
                        // "2".
                        sqlCommand.Parameters.AddWithValue("@Decimals", this.numericUpDownCurrencyDecimal.Value.ToString());
                        // Commas are replaced with dots, so a value typed with a decimal comma
                        // such as "0,5" reaches the database as "0.5". Ignore and Redebit get the
                        // same treatment below.
                        sqlCommand.Parameters.AddWithValue("@Round", this.comboBoxCurrencyRound.Text.Replace(",", "."));
                        sqlCommand.Parameters.AddWithValue("@RoundUp", this.checkBoxCurrencyRoundUp.Checked.ToString());
                        sqlCommand.Parameters.AddWithValue("@RoundDown", this.checkBoxCurrencyRoundDown.Checked.ToString());
                        sqlCommand.Parameters.AddWithValue("@DefaultCurrency", this.checkBoxCurrencyDefault.Checked.ToString());
                        sqlCommand.Parameters.AddWithValue("@Divider", this.checkBoxCurrencyDivider.Checked.ToString());
                        sqlCommand.Parameters.AddWithValue("@StringDivider", this.comboBoxCurrencyDivider.Text);
                        sqlCommand.Parameters.AddWithValue("@UseInternational", this.checkBoxCurrencyInternational.Checked.ToString());
                        sqlCommand.Parameters.AddWithValue("@UseAbbreviation", this.checkBoxCurrencyAbbreviation.Checked.ToString());
                        sqlCommand.Parameters.AddWithValue("@Ignore", this.textBoxCurrencyIgnore.Text.Replace(",", "."));
                        sqlCommand.Parameters.AddWithValue("@Redebit", this.textBoxCurrencyRedebit.Text.Replace(",", "."));
                        // Both stamps are set from DateTime.Now via ConvertToSqlDateTime, so a new
                        // row starts with equal created and modified times.
                        sqlCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(DateTime.Now));
                        sqlCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(DateTime.Now));
                        // A null user name is stored as an empty string rather than as a database
                        // null.
                        sqlCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                        sqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                        // The query text has no {0} placeholder, so string.Format returns it
                        // unchanged. Literal braces added to a query would make Format throw a
                        // FormatException; the same pattern recurs in every query here.
                        sqlCommand.CommandText = string.Format(sqlString, this.Name);

                        connection2.Open();
                        SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                        String strItem1 = "";

                        // Only the first result row is read. For a new identity of 7,
                        // currentCurrency becomes the string "7", which the default reset and the
                        // log entry below then use.
                        if (sqlDataReader.HasRows)
                        {
                            sqlDataReader.Read();
                            currentCurrency = sqlDataReader["IdentityNo"].ToString();
                        }
                    }
                    catch (SqlException SqlError)
                    {
                        SqlExceptionError(SqlError);
                        return;
                    }
                    finally
                    {
                        connection2.Close();
                    }

                    // The code is appended at the end of the list view without re-sorting.
                    // UpdateCurrencyList is what rebuilds and sorts the list.
                    CurrencyAddItem(textBoxCurrencyInternational.Text);

                    // This runs after the insert, so currentCurrency already holds the new ID.
                    // ResetDefaultCurrencies skips that ID, which leaves the new row as the only
                    // row still marked default.
                    if (checkBoxCurrencyDefault.Checked == true)
                    {
                        ResetDefaultCurrencies();
                    }

                    UpdateCurrenciesFromDatabase();
                    // Records an Insert on the Currency table, keyed by the new ID read from
                    // @@identity.
                    InsertLogEntry(SqlTransactionType.Insert, "Currency", currentCurrency);
                    CurrencySaved();
                    ProcessStop();
                }
            }
        }

        /// <summary>
        /// Sets DefaultCurrency to 'False' on every row currently marked 'True' except the row
        /// whose ID is currentCurrency, so one default can be kept while all others are cleared. A
        /// SqlException is reported but not rethrown, so callers carry on with their remaining
        /// steps either way.
        /// </summary>
        void ResetDefaultCurrencies()
        {
            SqlConnection connection = new SqlConnection();

            SqlConnection connection2 = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = connection2;
                sqlCommand.CommandType = System.Data.CommandType.Text;

                String sqlString = "";
                // There is no Active filter, so soft-deleted rows lose their default flag as well.
                sqlString = "UPDATE Currency SET DefaultCurrency = 'False'  WHERE DefaultCurrency = 'True' AND CurrencyID != @CurrencyID";
                // A null currentCurrency is sent as an empty string.
                sqlCommand.Parameters.AddWithValue("@CurrencyID", currentCurrency ?? "");

                sqlCommand.CommandText = string.Format(sqlString, this.Name);

                connection2.Open();
                int recordsAffected = sqlCommand.ExecuteNonQuery();
            }
            catch (System.Data.SqlClient.SqlException SqlError)
            {
                SqlExceptionError(SqlError);
            }
            finally
            {
                connection2.Close();
            }
        }

        /// <summary>
        /// Updates the row identified by currentCurrency with all current form values, after
        /// checking that no other active row uses the same trimmed International code. When it
        /// finds a duplicate, it shows a fixed message and title instead of choosing them by
        /// selectedLanguage. After the update, the list view is rebuilt, the default flag is
        /// cleared on other rows if needed, and the change is logged.
        /// </summary>
        void CurrencySaveChanges()
        {
            if (!String.IsNullOrEmpty(textBoxCurrencyInternational.Text.Trim()))
            {
                // The CurrencyID != @CurrencyID clause leaves out the row being edited, so saving
                // without changing the code is not treated as a duplicate of itself.
                if (CheckIfExistCurrency("International = @International AND CurrencyID != @CurrencyID", new SqlParameter("@International", textBoxCurrencyInternational.Text.Trim()), new SqlParameter("@CurrencyID", currentCurrency ?? "")) == true)
                {
                    MessageBox.Show("En valuta med samma namn finns redan", "Meddelande", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    // Busy state starts here, and the matching ProcessStop is the last step of
                    // this branch. A SqlException returns from inside catch before reaching it.
                    ProcessStart();

                    if (!String.IsNullOrEmpty(textBoxCurrencyInternational.Text.Trim()))
                    {
                        SqlConnection connection = new SqlConnection();

                        connection = ConnectToDatabase(databaseConnection2);

                        try
                        {
                            SqlCommand sqlCommand = new SqlCommand();
                            sqlCommand.Connection = connection;
                            sqlCommand.CommandType = System.Data.CommandType.Text;

                            String sqlString = "";
                            // Every editable column and the modification stamp are overwritten.
                            // Active, DateCreated and UserCreated are not part of the SET list, so
                            // they keep their stored values.
                            sqlString = "UPDATE Currency SET International = @International, Name = @Name, Abbreviation = @Abbreviation, " +
                            "Decimals = @Decimals, Round = @Round, RoundUp = @RoundUp, RoundDown = @RoundDown, DefaultCurrency = @DefaultCurrency, " +
                            "UseAbbreviation = @UseAbbreviation, UseInternational = @UseInternational, Suffix = @Suffix, Divider = @Divider, " +
                            "StringDivider = @StringDivider, Ignore = @Ignore, Redebit = @Redebit, DateModified = @DateModified, UserModified = @UserModified " +
                            "WHERE CurrencyID = @CurrencyID";

                            sqlCommand.Parameters.AddWithValue("@International", textBoxCurrencyInternational.Text.Trim());
                            sqlCommand.Parameters.AddWithValue("@Name", textBoxCurrencyName.Text);
                            sqlCommand.Parameters.AddWithValue("@Abbreviation", textBoxCurrencyAbbreviation.Text);
                            sqlCommand.Parameters.AddWithValue("@Decimals", this.numericUpDownCurrencyDecimal.Value.ToString());
                            sqlCommand.Parameters.AddWithValue("@Round", this.comboBoxCurrencyRound.Text.Replace(",", "."));
                            sqlCommand.Parameters.AddWithValue("@RoundUp", this.checkBoxCurrencyRoundUp.Checked.ToString());
                            sqlCommand.Parameters.AddWithValue("@RoundDown", this.checkBoxCurrencyRoundDown.Checked.ToString());
                            sqlCommand.Parameters.AddWithValue("@DefaultCurrency", this.checkBoxCurrencyDefault.Checked.ToString());
                            sqlCommand.Parameters.AddWithValue("@UseAbbreviation", this.checkBoxCurrencyAbbreviation.Checked.ToString());
                            sqlCommand.Parameters.AddWithValue("@UseInternational", this.checkBoxCurrencyInternational.Checked.ToString());
                            sqlCommand.Parameters.AddWithValue("@Suffix", this.radioButtonCurrencySuffix.Checked.ToString());
                            sqlCommand.Parameters.AddWithValue("@Divider", this.checkBoxCurrencyDivider.Checked.ToString());
                            sqlCommand.Parameters.AddWithValue("@StringDivider", this.comboBoxCurrencyDivider.Text);
                            sqlCommand.Parameters.AddWithValue("@Ignore", this.textBoxCurrencyIgnore.Text.Replace(",", "."));
                            sqlCommand.Parameters.AddWithValue("@Redebit", this.textBoxCurrencyRedebit.Text.Replace(",", "."));
                            sqlCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(DateTime.Now));
                            sqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                            // This is the WHERE key. currentCurrency normally comes from
                            // LoadSelectedCurrency or from an earlier CurrencySaveNew.
                            sqlCommand.Parameters.AddWithValue("@CurrencyID", currentCurrency ?? "");

                            sqlCommand.CommandText = string.Format(sqlString, this.Name);

                            connection.Open();
                            int numberOfRowsAffected = sqlCommand.ExecuteNonQuery();
                        }
                        catch (SqlException SqlError)
                        {
                            SqlExceptionError(SqlError);
                            return;
                        }
                        finally
                        {
                            connection.Close();
                        }
                    }
                    else
                    {
                        String strMessage;

                        if (selectedLanguage == "en")
                        {
                            strMessage = "The 'International' field must have a value.";
                        }
                        else if (selectedLanguage == "no")
                        {
                            strMessage = "Feltet 'Internasjonalt' må ha en verdi.";
                        }
                        else if (selectedLanguage == "de")
                        {
                            strMessage = "Feltet 'International' må have en værdi.";
                        }
                        else if (selectedLanguage == "fi")
                        {
                            strMessage = "Kansainvälinen: lla on oltava arvo.";
                        }
                        else
                        {
                            strMessage = "Fältet 'Internationell' måste ha ett värde.";
                        }

                        MessageBox.Show(strMessage, GetMessageTitle(strMessage), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                    // The list view is rebuilt from the database so that a changed International
                    // code shows up in sorted position.
                    UpdateCurrencyList();

                    // The reset runs after the update has stored this row's flag. It clears every
                    // other default and excludes this row by currentCurrency.
                    if (checkBoxCurrencyDefault.Checked == true)
                    {
                        ResetDefaultCurrencies();
                    }

                    UpdateCurrenciesFromDatabase();
                    // The update is logged under the same ID that the WHERE clause used.
                    InsertLogEntry(SqlTransactionType.Update, "Currency", currentCurrency);
                    CurrencySaved();
                    ProcessStop();
                }
            }
        }

        /// <summary>
        /// Appends one ListViewItem whose text is the given name. It does not check for duplicates
        /// or sort; UpdateCurrencyList sorts after its loop of calls to this method.
        /// </summary>
        void CurrencyAddItem(String name)
        {
            ListViewItem LVI = new ListViewItem();
            LVI.Text = name;
            listViewCurrency.Items.Add(LVI);
        }

        /// <summary>
        /// Soft-deletes the selected currency by setting Active to 'False'. This happens only when
        /// currentCurrency is not empty and no active row in any of the twelve tables checked below
        /// refers to the International code. When boolMessageDelete is true, the user must also
        /// confirm. On success the list is rebuilt, the delete is logged and the form is cleared.
        /// </summary>
        void CurrencyDelete()
        {
            if (!String.IsNullOrEmpty(currentCurrency))
            {
                SqlConnection connection = new SqlConnection();

                connection = ConnectToDatabase(databaseConnection2);

                Boolean boolCurrencyIsUsed = false;

                ProcessStart();

                // The || chain stops at the first table that reports a match. Matching uses the
                // International text shown in the text box, not the CurrencyID. A check that hits
                // a SqlException reports it and returns false, so that table counts as not using
                // the currency.
                if (CheckIfCurrencyIsUsedInTable("TemplateService", textBoxCurrencyInternational.Text) == true || CheckIfCurrencyIsUsedInTable("TemplateAgreement", textBoxCurrencyInternational.Text) == true || CheckIfCurrencyIsUsedInTable("TemplateFee", textBoxCurrencyInternational.Text) == true || CheckIfCurrencyIsUsedInTable("Bill", textBoxCurrencyInternational.Text) == true || CheckIfCurrencyIsUsedInTable("CreditBill", textBoxCurrencyInternational.Text) == true || CheckIfCurrencyIsUsedInTable("Payment", textBoxCurrencyInternational.Text) == true || CheckIfCurrencyIsUsedInTable("DocumentCustomer", textBoxCurrencyInternational.Text) == true || CheckIfCurrencyIsUsedInTable("DocumentAgreement", textBoxCurrencyInternational.Text) == true || CheckIfCurrencyIsUsedInTable("DocumentCancel", textBoxCurrencyInternational.Text) == true || CheckIfCurrencyIsUsedInTable("Verification", textBoxCurrencyInternational.Text) == true || CheckIfCurrencyIsUsedInTable("VerificationTemplate", textBoxCurrencyInternational.Text) == true || CheckIfCurrencyIsUsedInTable("CustomerTransaction", textBoxCurrencyInternational.Text) == true)
                {
                    boolCurrencyIsUsed = true;
                }

                // Busy state ends before any message box is shown. A second ProcessStart brackets
                // the update itself.
                ProcessStop();

                if (boolCurrencyIsUsed == true)
                {
                    String strMessage;

                    if (selectedLanguage == "en")
                    {
                        strMessage = "The currency is used and can not be deleted.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strMessage = "Valutaen brukes og kan ikke slettes.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strMessage = "Valutaen bruges og kan ikke slettes.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strMessage = "Valuutta käytetään, eikä sitä voi poistaa.";
                    }
                    else
                    {
                        strMessage = "Valutan används och kan inte tas bort.";
                    }

                    MessageBox.Show(strMessage, GetMessageTitle(strMessage), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    // Answering No returns with nothing changed. ProcessStop has already run by
                    // this point, so no busy state is left open.
                    if (boolMessageDelete == true)
                    {
                        String strMessage;

                        if (selectedLanguage == "en")
                        {
                            strMessage = "Do you want to delete this currency?";
                        }
                        else if (selectedLanguage == "no")
                        {
                            strMessage = "Vil du slette denne valutaen?";
                        }
                        else if (selectedLanguage == "de")
                        {
                            strMessage = "Vil du slette denne valuta?";
                        }
                        else if (selectedLanguage == "fi")
                        {
                            strMessage = "Haluatko poistaa tämän valuutan?";
                        }
                        else
                        {
                            strMessage = "Vill du ta bort denna valuta?";
                        }

                        if (MessageBox.Show(this, strMessage, GetMessageTitle(strMessage), MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.No)
                        {
                            return;
                        }
                    }

                    ProcessStart();

                    try
                    {
                        SqlCommand sqlCommand = new SqlCommand();
                        sqlCommand.Connection = connection;
                        sqlCommand.CommandType = System.Data.CommandType.Text;

                        String sqlString = "";
                        // The row itself remains in the table. Because the other queries here
                        // filter on Active = 'True', it disappears from the list, from lookups and
                        // from duplicate checks, which frees its code for reuse.
                        sqlString = "UPDATE Currency SET Active = 'False', UserModified = @UserModified, DateModified = @DateModified  WHERE CurrencyID = @CurrencyID";
                        sqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                        sqlCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(DateTime.Now));
                        sqlCommand.Parameters.AddWithValue("@CurrencyID", currentCurrency);

                        sqlCommand.CommandText = string.Format(sqlString, this.Name);

                        connection.Open();
                        int numberOfRowsAffected = sqlCommand.ExecuteNonQuery();
                    }
                    catch (SqlException SqlError)
                    {
                        SqlExceptionError(SqlError);
                        return;
                    }
                    finally
                    {
                        connection.Close();
                    }

                    // The log entry has to come before CurrencyClear, because CurrencyClear
                    // empties currentCurrency and the log reads the ID from it.
                    UpdateCurrencyList();
                    InsertLogEntry(SqlTransactionType.Delete, "Currency", currentCurrency);
                    ProcessStop();
                    CurrencyClear();
                }
            }
        }

        Boolean CheckIfCurrencyIsUsedInTable(String table, String strInternational)
        {
            SqlConnection connection = new SqlConnection();

            connection = ConnectToDatabase(databaseConnection2);

            Boolean isUsed = false;

            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = connection;
                sqlCommand.CommandType = System.Data.CommandType.Text;

                String sqlString = "";

                sqlString = "SELECT TOP 1 " + table + "ID FROM " + table + " WHERE Active = 'True' AND Currency = @Currency";
                // A null code is sent as an empty string.
                sqlCommand.Parameters.AddWithValue("@Currency", strInternational ?? "");

                sqlCommand.CommandText = string.Format(sqlString, this.Name);

                connection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();

                // HasRows answers the question without reading the row, and TOP 1 keeps the result
                // to at most one row.
                isUsed = sqlDataReader.HasRows;
            }
            catch (SqlException SqlError)
            {
                SqlExceptionError(SqlError);
                return false;
            }
            finally
            {
                connection.Close();
            }

            return isUsed;
        }

        /// <summary>
        /// Resets the edit controls to the defaults for a new entry: 2 decimals, rounding "1",
        /// suffix placement, a space as divider, and Ignore and Redebit set to "1". It then empties
        /// currentCurrency and calls CurrencySaved, which unlocks the International field and
        /// disables Delete because the ID is empty.
        /// </summary>
        void CurrencyClear()
        {
            this.textBoxCurrencyInternational.Text = "";
            this.textBoxCurrencyName.Text = "";
            this.textBoxCurrencyAbbreviation.Text = "";
            this.numericUpDownCurrencyDecimal.Value = 2;
            this.comboBoxCurrencyRound.Text = "1";

            this.checkBoxCurrencyRoundUp.Checked = false;
            this.checkBoxCurrencyRoundDown.Checked = false;
            this.checkBoxCurrencyDefault.Checked = false;
            this.checkBoxCurrencyAbbreviation.Checked = false;
            this.checkBoxCurrencyInternational.Checked = false;

            // The suffix radio button is checked and the prefix one unchecked, matching a Suffix
            // value of True on the next insert.
            this.radioButtonCurrencySuffix.Checked = true;
            this.radioButtonCurrencyPrefix.Checked = false;
            this.checkBoxCurrencyDivider.Checked = false;
            this.comboBoxCurrencyDivider.Text = " ";

            this.textBoxCurrencyIgnore.Text = "1";
            this.textBoxCurrencyRedebit.Text = "1";

            textBoxCurrencyExample.Text = "";

            this.buttonSaveNew.Enabled = false;
            this.buttonSaveChanges.Enabled = false;
            this.buttonDelete.Enabled = false;
            // This must happen before CurrencySaved, which checks currentCurrency == "" to decide
            // whether the form holds a new entry.
            currentCurrency = "";
            CurrencySaved();
        }

        /// <summary>
        /// Loads the first selected list item by its International text. If nothing is selected,
        /// the loop ends without loading anything.
        /// </summary>
        void SelectCurrency()
        {
            for (int i = 0; i < listViewCurrency.Items.Count; i++)
            {
                if (listViewCurrency.Items[i].Selected == true)
                {
                    LoadSelectedCurrency("Currency.International = @International", new SqlParameter("@International", this.listViewCurrency.Items[i].Text));
                    break;
                }
            }
        }

        /// <summary>
        /// sqlString is a WHERE fragment appended after "Active = 'True' AND", and its values come
        /// in parameters. The method fills every edit control from the first matching row and sets
        /// currentCurrency to that row's ID. It then marks the form as saved and logs a Select
        /// entry.
        /// </summary>
        void LoadSelectedCurrency(String sqlString, params SqlParameter[] parameters)
        {
            // Delete is enabled at once. CurrencySaved later sets it again based on whether
            // currentCurrency ended up empty.
            this.buttonDelete.Enabled = true;

            SqlConnection connection = new SqlConnection();

            connection = ConnectToDatabase(databaseConnection2);

            // boolChangeText stays false while the controls are filled from the database. It is
            // set back to true only after the try block finishes without a SqlException.
            boolChangeText = false;

            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = connection;
                sqlCommand.CommandType = System.Data.CommandType.Text;

                String sqlString2 = "";
                sqlString2 = "SELECT CurrencyID,International,Name,Abbreviation,Suffix,Decimals,Round,RoundUp,RoundDown,DefaultCurrency,Divider,StringDivider,UseInternational,UseAbbreviation,Ignore,Redebit FROM Currency WHERE  Active = 'True' AND " + sqlString;

                if (parameters != null)
                {
                    // The caller's SqlParameter objects are attached to this command. A call with
                    // no parameters passes an empty array, which adds nothing.
                    sqlCommand.Parameters.AddRange(parameters);
                }

                sqlCommand.CommandText = string.Format(sqlString2, this.Name);

                connection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();

                if (sqlDataReader.HasRows)
                {
                    // Only the first matching row is read, even if the fragment matches several.
                    sqlDataReader.Read();
                    currentCurrency = sqlDataReader["CurrencyID"].ToString();
                    this.textBoxCurrencyInternational.Text = sqlDataReader["International"].ToString();
                    this.textBoxCurrencyName.Text = sqlDataReader["Name"].ToString();

                    this.textBoxCurrencyAbbreviation.Text = sqlDataReader["Abbreviation"].ToString();

                    this.numericUpDownCurrencyDecimal.Value = System.Convert.ToInt16(sqlDataReader["Decimals"].ToString());
                    // Round is parsed as a double and formatted again in the current culture. A
                    // stored 0.5 can therefore show as "0,5", which the save methods turn back
                    // into "0.5" with Replace.
                    this.comboBoxCurrencyRound.Text = System.Convert.ToDouble(sqlDataReader["Round"].ToString()).ToString();
                    this.checkBoxCurrencyRoundUp.Checked = System.Convert.ToBoolean(sqlDataReader["RoundUp"].ToString());
                    this.checkBoxCurrencyRoundDown.Checked = System.Convert.ToBoolean(sqlDataReader["RoundDown"].ToString());
                    this.checkBoxCurrencyDefault.Checked = System.Convert.ToBoolean(sqlDataReader["DefaultCurrency"].ToString());
                    this.checkBoxCurrencyAbbreviation.Checked = System.Convert.ToBoolean(sqlDataReader["UseAbbreviation"].ToString());
                    this.checkBoxCurrencyInternational.Checked = System.Convert.ToBoolean(sqlDataReader["UseInternational"].ToString());

                    // The prefix radio button is checked whenever the stored Suffix flag is False.
                    if (System.Convert.ToBoolean(sqlDataReader["Suffix"].ToString()) == true)
                    {
                        radioButtonCurrencySuffix.Checked = true;
                    }
                    else
                    {
                        this.radioButtonCurrencyPrefix.Checked = true;
                    }

                    // When Divider is False, the divider combo box keeps whatever text it already
                    // had.
                    if (System.Convert.ToBoolean(sqlDataReader["Divider"].ToString()) == true)
                    {
                        this.checkBoxCurrencyDivider.Checked = true;
                        this.comboBoxCurrencyDivider.Text = sqlDataReader["StringDivider"].ToString();
                    }
                    else
                    {
                        this.checkBoxCurrencyDivider.Checked = false;
                    }

                    // Ignore and Redebit go through the same double round trip as Round, so they
                    // display in the current culture's number format.
                    this.textBoxCurrencyIgnore.Text = System.Convert.ToDouble(sqlDataReader["Ignore"].ToString()).ToString();
                    this.textBoxCurrencyRedebit.Text = System.Convert.ToDouble(sqlDataReader["Redebit"].ToString()).ToString();

                    // The sample amount 12345.6789 is formatted with ConvertToPrice for this
                    // currency's code, giving a live preview in the example box.
                    textBoxCurrencyExample.Text = ConvertToPrice(textBoxCurrencyInternational.Text, "12345.6789", true, true);
                }
                else
                {
                    // When no row is found, currentCurrency and the controls keep their previous
                    // values.
                    MessageBox.Show("Could not find the selected Currency", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (SqlException SqlError)
            {
                SqlExceptionError(SqlError);
                return;
            }
            finally
            {
                connection.Close();
            }

            // At this point currentCurrency is set, so CurrencySaved locks the International field
            // and enables Delete.
            CurrencySaved();
            boolChangeText = true;

            InsertLogEntry(SqlTransactionType.Select, "Currency", currentCurrency);
        }

        /// <summary>
        /// Marks the form as unmodified. It gives every edit control the colorSavedText foreground
        /// and disables both save buttons. An empty currentCurrency, meaning a new entry, makes
        /// International editable, disables Delete and clears the preview. Otherwise International
        /// becomes read-only and leaves the tab order, Delete is enabled and the price preview is
        /// computed again.
        /// </summary>
        void CurrencySaved()
        {
            this.textBoxCurrencyInternational.ForeColor = colorSavedText;
            this.textBoxCurrencyName.ForeColor = colorSavedText;
            this.textBoxCurrencyAbbreviation.ForeColor = colorSavedText;
            this.labelCurrencyDecimal.ForeColor = colorSavedText;

            this.comboBoxCurrencyRound.ForeColor = colorSavedText;
            this.checkBoxCurrencyRoundUp.ForeColor = colorSavedText;
            this.checkBoxCurrencyRoundDown.ForeColor = colorSavedText;
            this.checkBoxCurrencyDefault.ForeColor = colorSavedText;
            this.checkBoxCurrencyAbbreviation.ForeColor = colorSavedText;
            this.checkBoxCurrencyInternational.ForeColor = colorSavedText;

            this.radioButtonCurrencySuffix.ForeColor = colorSavedText;
            this.radioButtonCurrencyPrefix.ForeColor = colorSavedText;
            this.checkBoxCurrencyDivider.ForeColor = colorSavedText;
            this.comboBoxCurrencyDivider.ForeColor = colorSavedText;
            this.comboBoxCurrencyDivider.ForeColor = colorSavedText;
            this.textBoxCurrencyIgnore.ForeColor = colorSavedText;
            this.textBoxCurrencyRedebit.ForeColor = colorSavedText;

            this.textBoxCurrencyExample.ForeColor = colorSavedText;

            this.buttonSaveNew.Enabled = false;
            this.buttonSaveChanges.Enabled = false;

            // The comparison is with "" exactly, so a null currentCurrency takes the else branch.
            if (currentCurrency == "")
            {
                this.buttonDelete.Enabled = false;
                this.textBoxCurrencyInternational.ReadOnly = false;
                this.textBoxCurrencyInternational.TabStop = true;

                this.textBoxCurrencyExample.Text = "";
            }
            else
            {
                this.buttonDelete.Enabled = true;
                this.textBoxCurrencyInternational.ReadOnly = true;
                this.textBoxCurrencyInternational.TabStop = false;

                textBoxCurrencyExample.Text = ConvertToPrice(textBoxCurrencyInternational.Text, "12345.6789", true, true);
            }
        }

        /// <summary>
        /// Empties the list view, adds the International code of every active currency, then sorts
        /// with SortListView on column 0. A SqlException returns before the sort step.
        /// </summary>
        void UpdateCurrencyList()
        {
            listViewCurrency.Items.Clear();
            SqlConnection connection = new SqlConnection();

            connection = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = connection;
                sqlCommand.CommandType = System.Data.CommandType.Text;

                String sqlString = "";

                sqlString = "SELECT International FROM Currency WHERE Active = 'True'";

                sqlCommand.CommandText = string.Format(sqlString, this.Name);

                connection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();

                if (sqlDataReader.HasRows)
                {
                    while (sqlDataReader.Read())
                    {
                        CurrencyAddItem(sqlDataReader["International"].ToString());
                    }
                }
            }
            catch (SqlException SqlError)
            {
                SqlExceptionError(SqlError);
                return;
            }
            finally
            {
                connection.Close();
            }

            SortListView(listViewCurrency, 0, true);
        }

        /// <summary>
        /// Uses the same fragment-plus-parameters convention as LoadSelectedCurrency. Returns true
        /// if any active row matches, and false when none does or when a SqlException occurs.
        /// Closing again in finally after an explicit Close is harmless, because
        /// SqlConnection.Close may be called on a closed connection.
        /// </summary>
        Boolean CheckIfExistCurrency(String sqlString, params SqlParameter[] parameters)
        {
            SqlConnection connection = new SqlConnection();

            connection = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = connection;
                sqlCommand.CommandType = System.Data.CommandType.Text;

                String sqlString2 = "";

                sqlString2 = "SELECT International FROM Currency WHERE Active = 'True' AND " + sqlString;

                if (parameters != null)
                {
                    // A SqlParameter can belong to only one parameter collection at a time, so
                    // callers create new parameter objects for each call.
                    sqlCommand.Parameters.AddRange(parameters);
                }

                sqlCommand.CommandText = string.Format(sqlString2, this.Name);

                connection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();

                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    String strResult = sqlDataReader["International"].ToString();

                    connection.Close();
                    return true;
                }

                connection.Close();
                return false;
            }
            catch (SqlException SqlError)
            {
                SqlExceptionError(SqlError);
                return false;
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Writes the window layout to formDirectory + "Currency.frm" as six length-prefixed
        /// strings in this order: the marker "Currency", X, Y, Width, Height and the name column
        /// width. LoadCurrencyForm reads them back in the same order. It tries up to
        /// maxSaveAttempts times, sleeping timeBetweenSaveLoad after each failure, and returns true
        /// on the first success or false when every attempt fails.
        /// </summary>
        Boolean SaveCurrencyForm()
        {
            FileStream myFileStream = null;

            //BINARY WRITER - WRITES DATA TO FILE
            BinaryWriter myBinaryWriter;

            int intNumberOfAttempts = 0;

            while (intNumberOfAttempts < maxSaveAttempts)
            {
                try
                {
                    // FileMode.Create truncates an existing file, so each save replaces the whole
                    // layout.
                    myFileStream = new FileStream(formDirectory + "Currency.frm", FileMode.Create);
                    myBinaryWriter = new BinaryWriter(myFileStream);
                    // BinaryWriter.Write(string) adds a length prefix before each string, which is
                    // what lets BinaryReader.ReadString split the values again.
                    myBinaryWriter.Write("Currency"); // !!! To make it easier to find the right place in the file if the file is changed. 

                    myBinaryWriter.Write((Location.X).ToString());
                    myBinaryWriter.Write((Location.Y).ToString());
                    myBinaryWriter.Write((Width).ToString());
                    myBinaryWriter.Write((Height).ToString());

                    myBinaryWriter.Write((columnHeaderName.Width).ToString());

                    // Closing the FileStream flushes the written bytes to the file before the
                    // method reports success.
                    myFileStream.Close();
                    return true;
                }
                catch (Exception e)
                {
                    // Close has its own try block because myFileStream is still null if the
                    // FileStream constructor failed on the first attempt.
                    try
                    {
                        myFileStream.Close();
                    }
                    catch (Exception exep)
                    {
                    }

                    Thread.Sleep(timeBetweenSaveLoad); //wait before making a new attempt
                }

                ++intNumberOfAttempts;
            }

            // One more close is attempted after the last failed attempt, and any error from it is
            // ignored.
            try
            {
                myFileStream.Close();
            }
            catch (Exception exep)
            {
            }

            return false;
        }

        /// <summary>
        /// Reads the layout written by SaveCurrencyForm. It skips the marker, then applies X, Y,
        /// Width, Height and the column width, each parsed with Convert.ToInt16. A missing file
        /// returns false at once without retrying. Other failures, including text that won't parse
        /// as a 16-bit integer, are retried up to maxLoadAttempts times with timeBetweenSaveLoad
        /// between them.
        /// </summary>
        Boolean LoadCurrencyForm()
        {
            FileStream myFileStream = null;

            //STREAM READER - READS DATA FROM FILE
            BinaryReader myBinaryReader;

            int intNumberOfAttempts = 0;

            while (intNumberOfAttempts < maxLoadAttempts)
            {
                try
                {
                    myFileStream = new FileStream(formDirectory + "Currency.frm", FileMode.Open, FileAccess.Read);
                    myBinaryReader = new BinaryReader(myFileStream);

                    // The marker string is read only to move past it; its value is not compared.
                    myBinaryReader.ReadString();

                    Location = new System.Drawing.Point(Convert.ToInt16(myBinaryReader.ReadString()), Convert.ToInt16(myBinaryReader.ReadString()));
                    // The Size is built from a Point whose X is the width and whose Y is the
                    // height. Stored strings "800" and "600" give an 800 by 600 window.
                    Size = new System.Drawing.Size(new System.Drawing.Point(Convert.ToInt16(myBinaryReader.ReadString()), Convert.ToInt16(myBinaryReader.ReadString())));

                    columnHeaderName.Width = Convert.ToInt16(myBinaryReader.ReadString());

                    myFileStream.Close();
                    return true;
                }
                catch (Exception e)
                {
                    try
                    {
                        myFileStream.Close();
                    }
                    catch (Exception exep)
                    {
                    }

                    // A FileNotFoundException means no layout has been saved yet, so the method
                    // stops without retrying. A DirectoryNotFoundException is a different type and
                    // does go through the retries.
                    if (e is FileNotFoundException)
                    {
                        return false;
                    }

                    Thread.Sleep(timeBetweenSaveLoad); //wait before making a new attempt
                }

                ++intNumberOfAttempts;
            }

            return false;
        }
    }
}
