/*
 * Saves, updates, soft-deletes, clears and selects customer templates on this form, turning the
 * form's controls into rows of the CustomerTemplate table. The save paths first reject a name that
 * CheckIfExistCustomerTemplate finds already in use. They then turn display texts into stored ids:
 * term and delivery-term texts through GetTermIDFromTermText and GetTermDeliveryIDFromTermText,
 * fee template numbers through GetFeeID, and the price group name into its index in priceGroup.
 * Each database call gets its own connection from ConnectToDatabase and closes it in a finally
 * block. The methods share currentCustomerTemplate, the id of the template being edited: the
 * insert sets it, update and delete use it, and CustomerTemplateClear empties it.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using DataTable = System.Data.DataTable;
using Font = System.Drawing.Font;
using Rectangle = System.Drawing.Rectangle;
using static System.Int32;
using ComboBox = System.Windows.Forms.ComboBox;
using ListView = System.Windows.Forms.ListView;

namespace Ekonomi
{
    public partial class CustomerTemplate : Form
    {
        /// <summary>
        /// Inserts a new template from the form. The name is trimmed and its single quotes are
        /// doubled before it goes into the condition text for CheckIfExistCustomerTemplate, so
        /// O'Neil becomes 'O''Neil'. A match shows a message and stops, with nothing written.
        /// </summary>
        private void CustomerTemplateSaveNew()
        {
            if (CheckIfExistCustomerTemplate("CustomerTemplate.Name = '" + textBoxName.Text.Trim().Replace("'", "''") + "'") == true)
            {
                string messageBoxText;
                // The message language comes from selectedLanguage; any code other than en, no, de
                // or fi falls through to the last branch.
                if (selectedLanguage == "en") // English
                {
                    messageBoxText = "A template with the same name already exists.";
                }
                else if (selectedLanguage == "no") // Norwegian
                {
                    messageBoxText = "En mal med samme navn eksisterer allerede.";
                }
                else if (selectedLanguage == "de") // German
                {
                    messageBoxText = "Der findes allerede en skabelon med samme navn.";
                }
                else if (selectedLanguage == "fi") // Finnish
                {
                    messageBoxText = "Saman nimen omaava malli on jo olemassa.";
                }
                else // Swedish
                {
                    messageBoxText = "En mall med samma namn existerar redan.";
                }
                MessageBox.Show(messageBoxText, GetMessageTitle(messageBoxText), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                // The form is marked busy here; each early return below calls ProcessStop before
                // leaving so the busy state is released.
                ProcessStart();

                //Get TermID from Terms combobox
                string customerTerms = GetTermIDFromTermText(comboBoxCustomerTerms.Text);
                // For a non-empty text that matches an active term exactly, the lookup returns
                // that id. Empty or unmatched text falls back to the highest active id, which is
                // an empty string when no active row exists. "-1" marks a database error.
                string customerDeliveryTerms = GetTermDeliveryIDFromTermText(comboBoxCustomerDeliveryTerms.Text);

                //Get Fee template numbers for Fee, BillFee and LateFee
                string feeNumberID = "";
                // Each fee kind is stored as a flag plus an id. An unchecked box leaves the id at
                // its default: an empty string for the plain fee but "-1" for the bill and late
                // fees. A checked box with an empty combo aborts the whole save with a prompt.
                if (checkBoxCustomerFee.Checked == true)
                {
                    if (string.IsNullOrEmpty(comboBoxCustomerFee.Text))
                    {
                        ProcessStop();
                        ShowTemplateNeedsToBeSelectedMessage();
                        return;
                    }
                    // GetFeeID appends this condition to its query as is, which is why single
                    // quotes in the number are doubled here; a number matching no active fee
                    // template gives "-1".
                    feeNumberID = GetFeeID("Number = '" + comboBoxCustomerFee.Text.Replace("'", "''") + "'");
                }
                string feeNumberIDBill = "-1";
                if (checkBoxCustomerBillFee.Checked == true)
                {
                    if (string.IsNullOrEmpty(comboBoxCustomerBillFee.Text))
                    {
                        ProcessStop();
                        ShowTemplateNeedsToBeSelectedMessage();
                        return;
                    }
                    feeNumberIDBill = GetFeeID("Number = '" + comboBoxCustomerBillFee.Text.Replace("'", "''") + "'");
                }
                string feeNumberIDLate = "-1";
                if (checkBoxCustomerLateFee.Checked == true)
                {
                    if (string.IsNullOrEmpty(comboBoxCustomerLateFee.Text))
                    {
                        ProcessStop();
                        ShowTemplateNeedsToBeSelectedMessage();
                        return;
                    }
                    feeNumberIDLate = GetFeeID("Number = '" + comboBoxCustomerLateFee.Text.Replace("'", "''") + "'");
                }

                // ConnectToDatabase supplies the connection for databaseConnection2; it stays
                // closed until just before the command runs.
                SqlConnection conn = new SqlConnection();
                conn = ConnectToDatabase(databaseConnection2);
                // Price is stored as the position of the chosen group in priceGroup, not its name:
                // with groups named A, B, C and "B" chosen, the stored value is "1". A blank box
                // or a name not found keeps "0", which is also the first group's index.
                string customerPrice = "0";
                if (comboBoxCustomerPrice.Text.Trim() == "")
                {
                    customerPrice = "0";
                }
                else
                {
                    // The comparison is exact and untrimmed, and the first matching name wins.
                    for (int i = 0; i < priceGroup.Length; i++)
                    {
                        if (comboBoxCustomerPrice.Text == priceGroup[i].Name)
                        {
                            customerPrice = i.ToString();
                            break;
                        }
                    }
                }
                ProcessStart();
                try
                {
                    //Create a object for the SQL statement
                    SqlCommand objSqlCommand = new SqlCommand();
                    objSqlCommand.Connection = conn;
                    objSqlCommand.CommandType = CommandType.Text;

                    // Both stamps come from the local clock and are passed through
                    // ConvertToSqlDateTime before being sent.
                    DateTime dateCreated = DateTime.Now;
                    DateTime dateModified = DateTime.Now;

                    // Active is written as the literal 'True', the same text the lookups in this
                    // file compare against; every other value goes in as a parameter. The trailing
                    // select returns @@identity, the last identity value generated in this
                    // session, so the new row's id comes back from the same command.
                    string sqlQuery = "";
                    // Create the SQL statement
                    sqlQuery = "INSERT INTO" +
                                   "[CustomerTemplate] " +
                                   "([Active]," +
                                   "[Name]," +
                                   "[Country]," +
                                   "[TermID]," +
                                   "[TermDeliveryID]," +
                                   "[NoVat]," +
                                   "[Price]," +
                                   "[Interest]," +
                                   "[Campaign]," +
                                   "[BillSameAddress]," +
                                   "[BillScheme]," +
                                   "[BillIntervall]," +
                                   "[Fee]," +
                                   "[FeeID]," +
                                   "[BillFee]," +
                                   "[BillFeeID]," +
                                   "[LateFee]," +
                                   "[LateFeeID]," +
                                   "[Ignore]," +
                                   "[IgnoreBillRemind]," +
                                   "[IgnorePrint]," +
                                   "[IgnorePrintFile]," +
                                   "[DateCreated]," +
                                   "[DateModified]," +
                                   "[UserCreated]," +
                                   "[UserModified]) " +
                                   "VALUES(" +
                                   "'" + "True" + "', " +
                                   "@Name, " +
                                   "@Country, " +
                                   "@TermID, " +
                                   "@TermDeliveryID, " +
                                   "@NoVat, " +
                                   "@Price, " +
                                   "@Interest, " +
                                   "@Campaign, " +
                                   "@BillSameAddress, " +
                                   "@BillScheme, " +
                                   "@BillIntervall, " +
                                   "@Fee, " +
                                   "@FeeID, " +
                                   "@BillFee, " +
                                   "@BillFeeID, " +
                                   "@LateFee, " +
                                   "@LateFeeID, " +
                                   "@Ignore, " +
                                   "@IgnoreBillRemind, " +
                                   "@IgnorePrint, " +
                                   "@IgnorePrintFile, " +
                                   "@DateCreated, " +
                                   "@DateModified, " +
                                   "@UserCreated, " +
                                   "@UserModified); " +
                                   "select @@identity as IdentityNo";

                    // The name is trimmed here exactly as in the duplicate check, so the stored
                    // and compared names agree.
                    objSqlCommand.Parameters.AddWithValue("@Name", textBoxName.Text.Trim());
                    objSqlCommand.Parameters.AddWithValue("@Country", comboBoxCustomerCountry.Text);
                    objSqlCommand.Parameters.AddWithValue("@TermID", customerTerms);
                    objSqlCommand.Parameters.AddWithValue("@TermDeliveryID", customerDeliveryTerms);
                    // Check box states are sent as the strings "True" or "False" from
                    // bool.ToString, matching how Active is written and compared.
                    objSqlCommand.Parameters.AddWithValue("@NoVat", checkBoxCustomerNoVat.Checked.ToString());
                    objSqlCommand.Parameters.AddWithValue("@Price", customerPrice);
                    // Commas become dots, so an interest typed as 2,5 is sent as 2.5.
                    objSqlCommand.Parameters.AddWithValue("@Interest", comboBoxCustomerInterest.Text.Replace(",", "."));
                    objSqlCommand.Parameters.AddWithValue("@Campaign", comboBoxCustomerCampaign.Text);
                    objSqlCommand.Parameters.AddWithValue("@BillSameAddress", checkBoxCustomerBillSameAddress.Checked.ToString());
                    objSqlCommand.Parameters.AddWithValue("@BillScheme", checkBoxCustomerBillScheme.Checked.ToString());
                    objSqlCommand.Parameters.AddWithValue("@BillIntervall", comboBoxCustomerBillIntervall.Text);
                    objSqlCommand.Parameters.AddWithValue("@Fee", checkBoxCustomerFee.Checked.ToString());
                    objSqlCommand.Parameters.AddWithValue("@FeeID", feeNumberID);
                    objSqlCommand.Parameters.AddWithValue("@BillFee", checkBoxCustomerBillFee.Checked.ToString());
                    objSqlCommand.Parameters.AddWithValue("@BillFeeID", feeNumberIDBill);
                    objSqlCommand.Parameters.AddWithValue("@LateFee", checkBoxCustomerLateFee.Checked.ToString());
                    objSqlCommand.Parameters.AddWithValue("@LateFeeID", feeNumberIDLate);
                    objSqlCommand.Parameters.AddWithValue("@Ignore", checkBoxCustomerIgnore.Checked.ToString());
                    objSqlCommand.Parameters.AddWithValue("@IgnoreBillRemind", checkBoxBillRemindIgnore.Checked.ToString());
                    objSqlCommand.Parameters.AddWithValue("@IgnorePrint", checkBoxPrintIgnore.Checked.ToString());
                    objSqlCommand.Parameters.AddWithValue("@IgnorePrintFile", checkBoxPrintFileIgnore.Checked.ToString());
                    objSqlCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateCreated));
                    objSqlCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateModified));
                    // At insert time the logged-in user is recorded as both creator and last
                    // modifier.
                    objSqlCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName);
                    objSqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);

                    //Execute the SQL statement
                    objSqlCommand.CommandText = string.Format(sqlQuery, Name);
                    conn.Open();

                    // The reader's row carries the IdentityNo column produced by the trailing
                    // select.
                    SqlDataReader dataReaderResult = objSqlCommand.ExecuteReader();

                    //Get the new id
                    if (dataReaderResult.HasRows)
                    {
                        dataReaderResult.Read();
                        // From here on currentCustomerTemplate names the new row, and the log
                        // entry below and later saves and deletes rely on it.
                        currentCustomerTemplate = dataReaderResult["IdentityNo"].ToString();
                    }

                    // CustomerTemplateSaved is reached only when the insert and the id read did
                    // not throw.
                    CustomerTemplateSaved();
                }
                catch (SqlException sqlException)
                {
                    // A database error is reported and the method returns at once, so no list item
                    // and no log entry are added.
                    SqlExceptionError(sqlException);
                    return;
                }
                finally
                {
                    // Closing in finally runs on success and also on the return inside the catch
                    // block.
                    conn.Close();
                }
                // The list gets the trimmed name, the same text that was inserted, so
                // SelectCustomerTemplate can find the row again by name.
                CustomerTemplateAddItem(textBoxName.Text.Trim());
                // Logged with the id read back from the insert.
                InsertLogEntry(SqlTransactionType.Insert, "CustomerTemplate", currentCustomerTemplate);
                ProcessStop();
            }
        }

        /// <summary>
        /// Tells the user that a fee check box is ticked with no fee template chosen; the save
        /// methods call it after ProcessStop and then return.
        /// </summary>
        private void ShowTemplateNeedsToBeSelectedMessage()
        {
            string messageBoxText;
            if (selectedLanguage == "en") // English
            {
                messageBoxText = "A fee template must be selected.";
            }
            else if (selectedLanguage == "no") // Norwegian
            {
                messageBoxText = "En avgiftsmal må velges.";
            }
            else if (selectedLanguage == "de") // German
            {
                messageBoxText = "En skabelon for gebyr må vælges.";
            }
            else if (selectedLanguage == "fi") // Finnish
            {
                messageBoxText = "Valintamaksumalli on valittava.";
            }
            else // Swedish
            {
                messageBoxText = "En avgiftsmall måste vara vald.";
            }
            MessageBox.Show(messageBoxText.ToString(), GetMessageTitle(messageBoxText), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Returns the TemplateFeeID of the first active TemplateFee row matching strSearch, a raw
        /// SQL condition such as Number = '12' that is appended after AND. Callers must quote and
        /// escape it themselves. A null or empty condition, no match and a database error all give
        /// "-1", so the result alone cannot tell these cases apart.
        /// </summary>
        private string GetFeeID(string strSearch)
        {
            // Guards against a query that would end in a bare AND.
            if (string.IsNullOrEmpty(strSearch))
                return "-1";
            SqlCommand objSqlCommand;
            SqlDataReader dataReaderResult;
            SqlConnection conn = new SqlConnection();
            conn = ConnectToDatabase(databaseConnection2);
            // Default result shared by the error path and the no-row path.
            string selectedID = "-1";
            try
            {
                //Create a object for the SQL statement
                objSqlCommand = new SqlCommand();
                objSqlCommand.Connection = conn;
                objSqlCommand.CommandType = CommandType.Text;

                //Create the SQL statement
                string sqlQuery = "";
                // Inactive fee templates are never returned.
                sqlQuery = "SELECT TemplateFeeID FROM TemplateFee WHERE Active = 'True' AND " + strSearch;

                //Execute the SQL statement
                objSqlCommand.CommandText = string.Format(sqlQuery, Name);

                conn.Open();
                dataReaderResult = objSqlCommand.ExecuteReader();

                //Get the result
                if (dataReaderResult.HasRows)
                {
                    // When several active templates share the number, only the first row read is
                    // used.
                    dataReaderResult.Read();
                    selectedID = dataReaderResult["TemplateFeeID"].ToString();
                    // The finally block still closes the connection after this return.
                    return selectedID;
                }
            }
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                return selectedID;
            }
            finally
            {
                conn.Close();
            }
            return "-1";
        }

        /// <summary>
        /// Maps a term's display text to its TermID. An exact match among active terms wins.
        /// Otherwise, including for empty text, it falls back to the highest active TermID, so with
        /// active ids 1, 2 and 5 and an unknown text the result is "5". A database error gives
        /// "-1".
        /// </summary>
        private string GetTermIDFromTermText(string text)
        {
            SqlConnection conn = new SqlConnection();
            conn = ConnectToDatabase(databaseConnection2);
            // Only non-empty text is looked up by name; the connection closed by the finally block
            // below is opened again by the fallback query.
            if (text != "")
            {
                try
                {
                    //Create a object for the SQL statement
                    SqlCommand objSqlCommand = new SqlCommand();
                    objSqlCommand.Connection = conn;
                    objSqlCommand.CommandType = CommandType.Text;

                    //Create the SQL statement
                    string sqlQuery = "";
                    // The match is on the full text and only among active terms.
                    sqlQuery = "SELECT TermID FROM Term WHERE Active = 'True' AND Text = @Text";
                    objSqlCommand.Parameters.AddWithValue("@Text", text);

                    //Execute the SQL statement
                    objSqlCommand.CommandText = string.Format(sqlQuery, Name);

                    conn.Open();
                    SqlDataReader dataReaderResult = objSqlCommand.ExecuteReader();

                    //Get the result

                    if (dataReaderResult.HasRows)
                    {
                        dataReaderResult.Read();
                        // Returning inside try still runs the finally block, so the connection is
                        // closed before the caller continues.
                        return dataReaderResult["TermID"].ToString();
                    }
                }
                catch (SqlException sqlException)
                {
                    SqlExceptionError(sqlException);
                    return "-1";
                }
                finally
                {
                    conn.Close();
                }
            }
            // Fallback query, reached for empty text or when no active term has that text.
            try
            {
                //Create a object for the SQL statement
                SqlCommand objSqlCommand = new SqlCommand();
                objSqlCommand.Connection = conn;
                objSqlCommand.CommandType = CommandType.Text;

                //Create the SQL statement
                string sqlQuery = "";
                // MAX without GROUP BY always yields one row; with no active terms its value is
                // NULL, which ToString turns into an empty string rather than "-1".
                sqlQuery = "SELECT  MAX (TermID) as MaxID FROM Term WHERE Active = 'True'";

                //Execute the SQL statement
                objSqlCommand.CommandText = string.Format(sqlQuery, Name);

                conn.Open();
                SqlDataReader dataReaderResult = objSqlCommand.ExecuteReader();

                //Get the result
                if (dataReaderResult.HasRows)
                {
                    dataReaderResult.Read();
                    return dataReaderResult["MaxID"].ToString();
                }
            }
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                return "-1";
            }
            finally
            {
                conn.Close();
            }
            // Reached only if the reader reports no rows.
            return "-1";
        }

        /// <summary>
        /// Same lookup as GetTermIDFromTermText, applied to TermDelivery: an exact active match,
        /// else the highest active TermDeliveryID, else "-1" on a database error.
        /// </summary>
        private string GetTermDeliveryIDFromTermText(string text)
        {
            SqlConnection conn = new SqlConnection();
            conn = ConnectToDatabase(databaseConnection2);
            if (text != "")
            {
                try
                {
                    //Create a object for the SQL statement
                    SqlCommand objSqlCommand = new SqlCommand();
                    objSqlCommand.Connection = conn;
                    objSqlCommand.CommandType = CommandType.Text;

                    //Create the SQL statement
                    string sqlQuery = "";
                    sqlQuery = "SELECT TermDeliveryID FROM TermDelivery WHERE Active = 'True' AND Text = @Text";
                    objSqlCommand.Parameters.AddWithValue("@Text", text);

                    //Execute the SQL statement
                    objSqlCommand.CommandText = string.Format(sqlQuery, Name);

                    conn.Open();
                    SqlDataReader dataReaderResult = objSqlCommand.ExecuteReader();

                    //Get the result

                    if (dataReaderResult.HasRows)
                    {
                        dataReaderResult.Read();
                        return dataReaderResult["TermDeliveryID"].ToString();
                    }
                }
                catch (SqlException sqlException)
                {
                    SqlExceptionError(sqlException);
                    return "-1";
                }
                finally
                {
                    conn.Close();
                }
            }
            try
            {
                //Create a object for the SQL statement
                SqlCommand objSqlCommand = new SqlCommand();
                objSqlCommand.Connection = conn;
                objSqlCommand.CommandType = CommandType.Text;

                //Create the SQL statement
                string sqlQuery = "";
                // As in the term lookup, a TermDelivery table with no active rows gives an empty
                // string here, not "-1".
                sqlQuery = "SELECT  MAX (TermDeliveryID) as MaxID FROM TermDelivery WHERE Active = 'True'";

                //Execute the SQL statement
                objSqlCommand.CommandText = string.Format(sqlQuery, Name);

                conn.Open();
                SqlDataReader dataReaderResult = objSqlCommand.ExecuteReader();

                //Get the result
                if (dataReaderResult.HasRows)
                {
                    dataReaderResult.Read();
                    return dataReaderResult["MaxID"].ToString();
                }
            }
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                return "-1";
            }
            finally
            {
                conn.Close();
            }
            return "-1";
        }

        /// <summary>
        /// Writes the form back over the row named by currentCustomerTemplate. The duplicate check
        /// leaves that id out, so a template may keep its own name but may not take another
        /// template's name.
        /// </summary>
        private void CustomerTemplateSaveChanges()
        {
            string messageBoxText;
            // The id is quote-escaped as well because the whole condition reaches
            // CheckIfExistCustomerTemplate as text.
            if (CheckIfExistCustomerTemplate("Name = '" + textBoxName.Text.Trim().Replace("'", "''") + "' AND CustomerTemplateID != '" + currentCustomerTemplate.Replace("'", "''") + "'") == true)
            {
                if (selectedLanguage == "en") // English
                {
                    messageBoxText = "A template with the same name already exists.";
                }
                else if (selectedLanguage == "no") // Norwegian
                {
                    messageBoxText = "En mal med samme navn eksisterer allerede.";
                }
                else if (selectedLanguage == "de") // German
                {
                    messageBoxText = "Der findes allerede en skabelon med samme navn.";
                }
                else if (selectedLanguage == "fi") // Finnish
                {
                    messageBoxText = "Saman nimen omaava malli on jo olemassa.";
                }
                else // Swedish
                {
                    messageBoxText = "En mall med samma namn existerar redan.";
                }
                MessageBox.Show(messageBoxText, GetMessageTitle(messageBoxText), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            //Get TermID from Terms combobox
            string customerTerms = GetTermIDFromTermText(comboBoxCustomerTerms.Text);
            // Term ids and fee ids are resolved exactly as in CustomerTemplateSaveNew, before any
            // row is written.
            string customerDeliveryTerms = GetTermDeliveryIDFromTermText(comboBoxCustomerDeliveryTerms.Text);

            //Get Fee template numbers for Fee, BillFee and LateFee
            string feeNumberID = "";
            // Fee checks follow the insert path: a ticked box with no fee template chosen stops
            // the update with a prompt.
            if (checkBoxCustomerFee.Checked == true)
            {
                if (string.IsNullOrEmpty(comboBoxCustomerFee.Text))
                {
                    ProcessStop();
                    ShowTemplateNeedsToBeSelectedMessage();
                    return;
                }
                feeNumberID = GetFeeID("Number = '" + comboBoxCustomerFee.Text.Replace("'", "''") + "'");
            }
            string feeNumberIDBill = "-1";
            if (checkBoxCustomerBillFee.Checked == true)
            {
                if (string.IsNullOrEmpty(comboBoxCustomerBillFee.Text))
                {
                    ProcessStop();
                    ShowTemplateNeedsToBeSelectedMessage();
                    return;
                }
                feeNumberIDBill = GetFeeID("Number = '" + comboBoxCustomerBillFee.Text.Replace("'", "''") + "'");
            }
            string feeNumberIDLate = "-1";
            if (checkBoxCustomerLateFee.Checked == true)
            {
                if (string.IsNullOrEmpty(comboBoxCustomerLateFee.Text))
                {
                    ProcessStop();
                    ShowTemplateNeedsToBeSelectedMessage();
                    return;
                }
                feeNumberIDLate = GetFeeID("Number = '" + comboBoxCustomerLateFee.Text.Replace("'", "''") + "'");
            }

            // Only an empty name box skips the update; this test uses the raw text, while the
            // stored name is trimmed.
            if (!string.IsNullOrEmpty(textBoxName.Text))
            {
                ProcessStart();
                SqlConnection conn = new SqlConnection();
                conn = ConnectToDatabase(databaseConnection2);
                // The price index is found the same way as on insert: the position in priceGroup,
                // or "0" for a blank or unknown name.
                string customerPrice = "0";
                if (comboBoxCustomerPrice.Text.Trim() == "")
                {
                    customerPrice = "0";
                }
                else
                {
                    for (int i = 0; i < priceGroup.Length; i++)
                    {
                        if (comboBoxCustomerPrice.Text == priceGroup[i].Name)
                        {
                            customerPrice = i.ToString();
                            break;
                        }
                    }
                }
                // Only the modified stamp and user are refreshed; DateCreated and UserCreated keep
                // their stored values.
                DateTime dateModified = DateTime.Now;
                try
                {
                    //Create a object for the SQL statement
                    SqlCommand objSqlCommand = new SqlCommand();
                    objSqlCommand.Connection = conn;
                    objSqlCommand.CommandType = CommandType.Text;

                    // Every edited column is overwritten except Active, so saving does not change
                    // whether a template is active.
                    string sqlQuery = "";
                    // Create the SQL statement
                    sqlQuery = "UPDATE " +
                                   "CustomerTemplate " +
                                   "SET" +
                                   " Name = @Name," +
                                   " Country = @Country," +
                                   " TermID = @TermID," +
                                   " TermDeliveryID = @TermDeliveryID," +
                                   " NoVat = @NoVat," +
                                   " Price = @Price," +
                                   " Interest = @Interest," +
                                   " Campaign = @Campaign," +
                                   " BillSameAddress = @BillSameAddress," +
                                   " BillScheme = @BillScheme," +
                                   " BillIntervall = @BillIntervall," +
                                   " Fee = @Fee," +
                                   " FeeID = @FeeID," +
                                   " BillFee = @BillFee," +
                                   " BillFeeID = @BillFeeID," +
                                   " LateFee = @LateFee," +
                                   " LateFeeID = @LateFeeID," +
                                   " Ignore = @Ignore," +
                                   " IgnoreBillRemind = @IgnoreBillRemind," +
                                   " IgnorePrint = @IgnorePrint," +
                                   " IgnorePrintFile = @IgnorePrintFile," +
                                   " DateModified = @DateModified," +
                                   " UserModified = @UserModified" +
                                   " WHERE CustomerTemplateID = @CustomerTemplateID";

                    // Trimmed as in the duplicate check, so the stored name matches what was
                    // compared.
                    objSqlCommand.Parameters.AddWithValue("@Name", textBoxName.Text.Trim());
                    objSqlCommand.Parameters.AddWithValue("@Country", comboBoxCustomerCountry.Text);
                    objSqlCommand.Parameters.AddWithValue("@TermID", customerTerms);
                    objSqlCommand.Parameters.AddWithValue("@TermDeliveryID", customerDeliveryTerms);
                    objSqlCommand.Parameters.AddWithValue("@NoVat", checkBoxCustomerNoVat.Checked.ToString());
                    objSqlCommand.Parameters.AddWithValue("@Price", customerPrice);
                    objSqlCommand.Parameters.AddWithValue("@Interest", comboBoxCustomerInterest.Text.Replace(",", "."));
                    objSqlCommand.Parameters.AddWithValue("@Campaign", comboBoxCustomerCampaign.Text);
                    objSqlCommand.Parameters.AddWithValue("@BillSameAddress", checkBoxCustomerBillSameAddress.Checked.ToString());
                    objSqlCommand.Parameters.AddWithValue("@BillScheme", checkBoxCustomerBillScheme.Checked.ToString());
                    objSqlCommand.Parameters.AddWithValue("@BillIntervall", comboBoxCustomerBillIntervall.Text);
                    objSqlCommand.Parameters.AddWithValue("@Fee", checkBoxCustomerFee.Checked.ToString());
                    objSqlCommand.Parameters.AddWithValue("@FeeID", feeNumberID);
                    objSqlCommand.Parameters.AddWithValue("@BillFee", checkBoxCustomerBillFee.Checked.ToString());
                    objSqlCommand.Parameters.AddWithValue("@BillFeeID", feeNumberIDBill);
                    objSqlCommand.Parameters.AddWithValue("@LateFee", checkBoxCustomerLateFee.Checked.ToString());
                    objSqlCommand.Parameters.AddWithValue("@LateFeeID", feeNumberIDLate);
                    objSqlCommand.Parameters.AddWithValue("@Ignore", checkBoxCustomerIgnore.Checked.ToString());
                    objSqlCommand.Parameters.AddWithValue("@IgnoreBillRemind", checkBoxBillRemindIgnore.Checked.ToString());
                    objSqlCommand.Parameters.AddWithValue("@IgnorePrint", checkBoxPrintIgnore.Checked.ToString());
                    objSqlCommand.Parameters.AddWithValue("@IgnorePrintFile", checkBoxPrintFileIgnore.Checked.ToString());
                    objSqlCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateModified));
                    objSqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);
                    // The update targets only the row whose id is held in currentCustomerTemplate.
                    objSqlCommand.Parameters.AddWithValue("@CustomerTemplateID", currentCustomerTemplate);

                    //Execute the SQL statement
                    objSqlCommand.CommandText = string.Format(sqlQuery, Name);

                    conn.Open();

                    int rowsAffected = objSqlCommand.ExecuteNonQuery();
                }
                catch (SqlException sqlException)
                {
                    // On a database error the list, the saved state and the log are left as they
                    // were.
                    SqlExceptionError(sqlException);
                    return;
                }
                finally
                {
                    conn.Close();
                }
                // The list is rebuilt only when the name box's colour differs from colorSavedText;
                // this test runs before CustomerTemplateSaved is called.
                if (textBoxName.ForeColor != colorSavedText)
                {
                    UpdateCustomerTemplateList();
                }
                CustomerTemplateSaved();

                // Logged under the same id that was updated.
                InsertLogEntry(SqlTransactionType.Update, "CustomerTemplate", currentCustomerTemplate);
                ProcessStop();
            }
            else
            {
                ProcessStop();
            }
        }

        /// <summary>
        /// Appends a list row whose text is the template name; the list holds names only, and
        /// selecting a row later reloads the template by that name.
        /// </summary>
        private void CustomerTemplateAddItem(string name)
        {
            ListViewItem listViewItem = new ListViewItem();
            listViewItem.Text = name;
            listView.Items.Add(listViewItem);
            (listViewItem as IDisposable)?.Dispose();
        }

        /// <summary>
        /// Deactivates the current template by setting Active to 'False' instead of removing the
        /// row, so queries that filter on Active = 'True' skip it. It does nothing when no template
        /// id is loaded.
        /// </summary>
        private void CustomerTemplateDelete()
        {
            if (!string.IsNullOrEmpty(currentCustomerTemplate))
            {
                SqlConnection conn = new SqlConnection();
                conn = ConnectToDatabase(databaseConnection2);
                string messageBoxText;
                // The confirmation appears only when boolMessageDelete is set; answering No
                // returns with nothing changed.
                if (boolMessageDelete == true)
                {
                    if (selectedLanguage == "en") // English
                    {
                        messageBoxText = "Do you want to delete this template?";
                    }
                    else if (selectedLanguage == "no") // Norwegian
                    {
                        messageBoxText = "Vil du slette denne malen?";
                    }
                    else if (selectedLanguage == "de") // German
                    {
                        messageBoxText = "Vil du slette denne skabelon?";
                    }
                    else if (selectedLanguage == "fi") // Finnish
                    {
                        messageBoxText = "Haluatko poistaa tämän mallin?";
                    }
                    else // Swedish
                    {
                        messageBoxText = "Vill du ta bort denna mall?";
                    }
                    // Passing this form as owner ties the dialog to it.
                    if (MessageBox.Show(this, messageBoxText, GetMessageTitle(messageBoxText), MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.No)
                    {
                        return;
                    }
                }
                ProcessStart();
                try
                {
                    //Create an object for the SQL statement
                    SqlCommand objSqlCommand = new SqlCommand();
                    objSqlCommand.Connection = conn;
                    objSqlCommand.CommandType = CommandType.Text;

                    //Create the SQL statement
                    string sqlQuery = "";
                    sqlQuery = "UPDATE CustomerTemplate " +
                        "SET" +
                        " Active = 'False'," +
                        " UserModified = @UserModified " +
                        " WHERE CustomerTemplateID = @CustomerTemplateID";
                    // The deleting user is recorded as the last modifier.
                    objSqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);
                    objSqlCommand.Parameters.AddWithValue("@CustomerTemplateID", currentCustomerTemplate);

                    //Execute the sql statement
                    objSqlCommand.CommandText = string.Format(sqlQuery, Name);

                    conn.Open();

                    int rowsAffected = objSqlCommand.ExecuteNonQuery();
                }
                catch (SqlException sqlException)
                {
                    // On a database error the template stays loaded in the form and nothing is
                    // logged.
                    SqlExceptionError(sqlException);
                    return;
                }
                finally
                {
                    conn.Close();
                }
                // Order matters: the log entry needs currentCustomerTemplate, and
                // CustomerTemplateClear sets it to an empty string, so the clear has to come after
                // the log entry.
                UpdateCustomerTemplateList();
                InsertLogEntry(SqlTransactionType.Delete, "CustomerTemplate", currentCustomerTemplate);
                CustomerTemplateClear();
                ProcessStop();
            }
        }

        /// <summary>
        /// Resets the editing controls to an empty template, disables the fee and interval combos
        /// and the three action buttons, and drops the current template id.
        /// </summary>
        private void CustomerTemplateClear()
        {
            textBoxName.Text = "";
            comboBoxCustomerCountry.Text = "";
            comboBoxCustomerTerms.Text = "";
            checkBoxCustomerNoVat.Checked = false;
            comboBoxCustomerPrice.Text = "";
            checkBoxCustomerBillSameAddress.Checked = false;
            checkBoxCustomerBillScheme.Checked = false;
            comboBoxCustomerBillIntervall.Text = "";
            // Each dependent combo is disabled together with its cleared check box.
            comboBoxCustomerBillIntervall.Enabled = false;
            checkBoxCustomerFee.Checked = false;
            comboBoxCustomerFee.Text = "";
            comboBoxCustomerFee.Enabled = false;
            checkBoxCustomerBillFee.Checked = false;
            comboBoxCustomerBillFee.Text = "";
            comboBoxCustomerBillFee.Enabled = false;
            checkBoxCustomerLateFee.Checked = false;
            comboBoxCustomerLateFee.Text = "";
            comboBoxCustomerLateFee.Enabled = false;
            checkBoxCustomerIgnore.Checked = false;
            checkBoxBillRemindIgnore.Checked = false;
            checkBoxPrintIgnore.Checked = false;
            checkBoxPrintFileIgnore.Checked = false;
            comboBoxCustomerCampaign.Text = "";
            // Interest is not left blank; it is filled with what ConvertToPrice returns for "0"
            // under the #INTEREST key.
            comboBoxCustomerInterest.Text = ConvertToPrice("#INTEREST", "0", false, false);
            buttonSaveNew.Enabled = false;
            buttonSaveChanges.Enabled = false;
            buttonDelete.Enabled = false;
            // With the id empty, CustomerTemplateDelete does nothing until another template is
            // loaded.
            currentCustomerTemplate = "";
            CustomerTemplateSaved();
        }

        /// <summary>
        /// Loads the template of the first selected list item by its name; when nothing is
        /// selected, no load happens.
        /// </summary>
        private void SelectCustomerTemplate()
        {
            //Get selected customer template
            for (int i = 0; i < listView.Items.Count; i++)
            {
                if (listView.Items[i].Selected == true)
                {
                    // The name is quote-escaped because LoadSelectedCustomerTemplate receives the
                    // condition as text. The name must be unique for this to match one template,
                    // and both save methods check for that.
                    LoadSelectedCustomerTemplate("CustomerTemplate.Name = '" + listView.Items[i].Text.Replace("'", "''") + "'");
                    break;
                }
            }
        }
    }
}
