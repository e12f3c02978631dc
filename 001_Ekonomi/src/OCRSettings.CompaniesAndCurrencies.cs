/*
 * Keeps three position number combo boxes free of clashes and gaps, sizes the fill-position list
 * to match them, and links companies and currencies to the current OCR profile in the database. An
 * add looks for an active link first and inserts one only if none exists. Each database step opens
 * and then closes one shared connection, so steps run strictly one after another. A removal keeps
 * the row but sets Active to False. Each link change that gets past every SqlException is logged
 * as an update of currentProfile, and the UpdateList methods refill the two list views from the
 * database.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Management;

namespace Ekonomi
{
    public partial class OCRSettings : System.Windows.Forms.Form
    {
        /// <summary>
        /// Puts order on the numbers in three position combo boxes, where an empty text counts as 0
        /// (unset). Each non-empty text must parse as a short, since Convert.ToInt16 throws
        /// otherwise. An unset primary gets a free number, a clash between the primary and a
        /// secondary moves the secondary, and the numbers are then closed up so they start at 1
        /// with no gaps. Finally the boxes are written back and the fill-position list is rebuilt
        /// to fit them.
        /// </summary>
        private void ValidateComboBoxes(ComboBox primComboBox, ComboBox secComboBox1, ComboBox secComboBox2)
        {
            // primFound is always true, so the test against it below only asks whether the primary
            // box is enabled.
            bool 
                primFound = true;

            short
                primIndex = 0, 
                sec1Index = 0, 
                sec2Index = 0;

            if (!String.IsNullOrEmpty(primComboBox.Text))
            {
                primIndex = Convert.ToInt16(primComboBox.Text);
            }

            if (!String.IsNullOrEmpty(secComboBox1.Text))
            {
                sec1Index = Convert.ToInt16(secComboBox1.Text);
            }

            if (!String.IsNullOrEmpty(secComboBox2.Text))
            {
                sec2Index = Convert.ToInt16(secComboBox2.Text);
            }

            // An unset, enabled primary takes the lowest of 1, 2 and 3 that neither secondary
            // holds. For example, sec1 = 1 and sec2 = 2 gives the primary 3, while sec1 = 2 and
            // sec2 = 0 gives it 1. A disabled primary stays 0.
            if (primIndex == 0)
            {
                //Find unused index
                if (primComboBox.Enabled == primFound)
                {
                    if (sec1Index != 1 && sec2Index != 1)
                    {
                        primIndex = 1;
                    }
                    else if (sec1Index != 2 && sec2Index != 2)
                    {
                        primIndex = 2;
                    }
                    else if (sec1Index != 3 && sec2Index != 3)
                    {
                        primIndex = 3;
                    }
                }
            }
            else if (primIndex > 0)
            {
                //Compare primIndex to secondary indexes. If a match is found, arrange indexes accordingly
                if (primIndex == sec1Index)
                {
                    // The primary clashes with sec1, so sec1 takes a number that is neither the
                    // primary's nor sec2's. For primary 1 it tries 2 then 3, for 2 it tries 1 then
                    // 3, and for 3 it tries 2 then 1. For example, primary 1, sec1 1 and sec2 2
                    // gives sec1 3.
                    if (primIndex == 1)
                    {
                        if (sec2Index != 2)
                        {
                            sec1Index = 2;
                        }
                        else
                        {
                            sec1Index = 3;
                        }
                    }
                    else if (primIndex == 2)
                    {
                        if (sec2Index != 1)
                        {
                            sec1Index = 1;
                        }
                        else
                        {
                            sec1Index = 3;
                        }
                    }
                    else if (primIndex == 3)
                    {
                        if (sec2Index == 2)
                        {
                            sec1Index = 1;
                        }
                        else
                        {
                            sec1Index = 2;
                        }
                    }
                }
                else if (primIndex == sec2Index)
                {
                    // This runs only when sec1 did not clash, because it is an else-if. sec2 moves
                    // off the primary in the same order of tries as sec1 above, skipping sec1's
                    // number. For example, primary 2, sec1 1 and sec2 2 gives sec2 3.
                    if (primIndex == 1)
                    {
                        if (sec1Index == 2)
                        {
                            sec2Index = 3;
                        }
                        else
                        {
                            sec2Index = 2;
                        }
                    }
                    else if (primIndex == 2)
                    {
                        if (sec1Index == 1)
                        {
                            sec2Index = 3;
                        }
                        else
                        {
                            sec2Index = 1;
                        }
                    }
                    else if (primIndex == 3)
                    {
                        if (sec1Index == 2)
                        {
                            sec2Index = 1;
                        }
                        else
                        {
                            sec2Index = 2;
                        }
                    }
                }
            }

            // The gaps are closed in two passes, and the pass for 2 must come before the pass for
            // 1 so that a value lowered to 2 can drop again. For example, primary 3 with both
            // secondaries at 0 becomes 2 here and then 1 below. With the passes the other way
            // round it would stop at 2.
            if (primIndex != 2 && sec1Index != 2 && sec2Index != 2)
            {
                //No index is 2, move the higher indexes down by one
                if (primIndex > 2)
                {
                    primIndex--;
                }

                if (sec1Index > 2)
                {
                    sec1Index--;
                }

                if (sec2Index > 2)
                {
                    sec2Index--;
                }
            }

            // After this pass the set values run 1, 2 and so on without gaps. For example, primary
            // 2, sec1 3 and sec2 0 becomes 1 and 2.
            if (primIndex != 1 && sec1Index != 1 && sec2Index != 1)
            {
                //No index is 1, therefore move all indexes down by one
                if (primIndex > 1)
                {
                    primIndex--;
                }

                if (sec1Index > 1)
                {
                    sec1Index--;
                }

                if (sec2Index > 1)
                {
                    sec2Index--;
                }
            }

            //Update ComboBoxes accordingly
            if (primIndex > 0)
            {
                // A value still at 0 leaves the box text untouched, so an unset box keeps its
                // empty text instead of showing 0.
                primComboBox.Text = primIndex.ToString();
            }

            if (sec1Index > 0)
            {
                secComboBox1.Text = sec1Index.ToString();
            }

            if (sec2Index > 0)
            {
                secComboBox2.Text = sec2Index.ToString();
            }

            // This must come last, because the fill choices are chosen from the numbers just
            // written into the boxes.
            ValidateFillPositions();            
        }

        /// <summary>
        /// Rebuilds comboBoxFillPosition from strFillPosition so its length follows the highest
        /// number shown in the organisation, customer and bill number boxes. A 3 offers every
        /// entry, a 2 offers all but the last, and anything else offers only the first two. The
        /// earlier choice is kept while it is still offered; otherwise it resets to the first
        /// entry.
        /// </summary>
        private void ValidateFillPositions()
        {
            int
                strCount;
            short
                fillIndex = 0,
                i = 0;

            strCount = strFillPosition.Length;

            // The current text is matched before the items are cleared, because clearing would
            // lose it. With no match fillIndex stays 0, which picks the first entry.
            for (i = 0; i < strCount; i++)
            {
                if (comboBoxFillPosition.Text == strFillPosition[i])
                {
                    fillIndex = i;
                    break;
                }
            }

            comboBoxFillPosition.Items.Clear();

            // The tests compare exact texts, so a box showing 3 wins over one showing 2.
            if (comboBoxOrganisationNumber.Text == "3" || comboBoxCustomerNumber.Text == "3" || comboBoxBillNumber.Text == "3")
            {
                for (i = 0; i < strCount; i++)
                {
                    comboBoxFillPosition.Items.Add(strFillPosition[i]);
                }

                comboBoxFillPosition.Text = strFillPosition[fillIndex];
            }
            else if (comboBoxOrganisationNumber.Text == "2" || comboBoxCustomerNumber.Text == "2" || comboBoxBillNumber.Text == "2")
            {
                for (i = 0; i < (strFillPosition.Length - 1); i++)
                {
                    comboBoxFillPosition.Items.Add(strFillPosition[i]);
                }

                // An index above Length - 2 means the last entry was chosen, and this shorter list
                // no longer has it. For example, with four entries and the fourth chosen,
                // fillIndex 3 is above 2 and resets to the first entry.
                if (fillIndex > (strFillPosition.Length - 2))
                {
                    comboBoxFillPosition.Text = strFillPosition[0];
                }
                else
                {
                    comboBoxFillPosition.Text = strFillPosition[fillIndex];
                }
            }
            else
            {
                // strFillPosition needs at least two entries, because this branch reads the first
                // two without a length check. For example, with four entries and the third chosen,
                // fillIndex 2 is above 1 and the choice falls back to the first entry.
                for (i = 0; i < 2; i++)
                {
                    comboBoxFillPosition.Items.Add(strFillPosition[i]);
                }

                if (fillIndex > 1)
                {
                    comboBoxFillPosition.Text = strFillPosition[0];
                }
                else
                {
                    comboBoxFillPosition.Text = strFillPosition[fillIndex];
                }
            }
        }

        /// <summary>
        /// A checked random-fill box turns off the manual fill text box. Unchecking it turns the
        /// box back on.
        /// </summary>
        private void checkBoxFillRandom_CheckedChanged(object sender, EventArgs e)
        {
            bool 
                isRandom = true;

            if (checkBoxFillRandom.Checked == isRandom)
            {
                textBoxFill.Enabled = false;
            }
            else
            {
                textBoxFill.Enabled = true;
            }
        }


        //Company
        private void buttonCompany_Click(object sender, EventArgs e)
        {
            // Links the company named in the combo box to the current profile, and an empty combo
            // box does nothing. It takes three steps on one connection: find the active CompanyID,
            // stop with a message if an active link already exists, and otherwise insert the link.
            // Each step closes the connection in its finally. This matters because opening a
            // SqlConnection that is already open throws, so every step depends on the one before
            // it having closed.
            if (!String.IsNullOrEmpty(comboBoxCompany.Text))
            {
                SqlConnection
                    conEkonomi = new SqlConnection();

                conEkonomi = ConnectToDatabase(databaseConnection2);

                string
                    companyID = "",
                    messageString;

                //Get CompanyID
                try
                {
                    SqlCommand
                        SQLCommandString = new SqlCommand();

                    SQLCommandString.Connection = conEkonomi;
                    SQLCommandString.CommandType = CommandType.Text;

                    string
                        sqlQuery = "";

                    sqlQuery = "SELECT CompanyID FROM Company WHERE Active = 'True' AND Name = @Name";

                    // The query has no format items, so string.Format returns it unchanged. Values
                    // reach SQL only through the parameters.
                    SQLCommandString.CommandText = string.Format(sqlQuery, this.Name);
                    SQLCommandString.Parameters.AddWithValue("@Name", comboBoxCompany.Text);

                    conEkonomi.Open();

                    SqlDataReader
                        companyReader = SQLCommandString.ExecuteReader();

                    // Only the first row is read, so if several active companies share the name,
                    // the first ID returned is used.
                    if (companyReader.HasRows)
                    {
                        companyReader.Read();
                        companyID = companyReader["CompanyID"].ToString();
                    }
                    else
                    {
                        // A return inside try still runs finally, so the connection is closed
                        // before leaving.
                        MessageBox.Show("Could not find the selected Company", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        return;
                    }
                }
                catch (SqlException SQLexception)
                {
                    SqlExceptionError(SQLexception);
                    return;
                }
                finally
                {
                    conEkonomi.Close();
                }

                //Check for existing combination of profile and company
                try
                {
                    SqlCommand
                        SQLCommandString = new SqlCommand();

                    SQLCommandString.Connection = conEkonomi;
                    SQLCommandString.CommandType = CommandType.Text;

                    string
                        sqlQuery = "";

                    sqlQuery = "SELECT OCRProfileCompanyID FROM OCRProfileCompany WHERE Active = 'True' AND OCRProfileID = @OCRProfileID AND CompanyID = @CompanyID";

                    SQLCommandString.CommandText = string.Format(sqlQuery, this.Name);
                    // A null currentProfile is sent as an empty string instead of a null
                    // parameter.
                    SQLCommandString.Parameters.AddWithValue("@OCRProfileID", currentProfile ?? "");
                    SQLCommandString.Parameters.AddWithValue("@CompanyID", companyID);

                    conEkonomi.Open();

                    SqlDataReader
                        OCRProfileCompanyReader = SQLCommandString.ExecuteReader();

                    if (OCRProfileCompanyReader.HasRows)
                    {
                        OCRProfileCompanyReader.Read();
                        OCRProfileCompanyReader["OCRProfileCompanyID"].ToString();

                        // The message text follows selectedLanguage. Any value other than the four
                        // listed gets the final else text.
                        messageString = "";
                        //Create Message
                        if (selectedLanguage == "en")//English
                        {
                            messageString = "This company has already been added.";
                        }
                        else if (selectedLanguage == "no")//Norwegian
                        {
                            messageString = "Denne bedriften har allerede blitt lagt til.";
                        }
                        else if (selectedLanguage == "de")//Deutsch
                        {
                            messageString = "Dette selskab er allerede blevet tilføjet.";
                        }
                        else if (selectedLanguage == "fi")//Suomi
                        {
                            messageString = "Tämä yritys on jo lisätty.";
                        }
                        else//Swedish
                        {
                            messageString = "Detta företag har redan lagts till.";
                        }
                        MessageBox.Show(messageString, GetMessageTitle(messageString), MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                        
                        conEkonomi.Close();

                        return;
                    }  
                }
                catch (SqlException SQLexception)
                {
                    SqlExceptionError(SQLexception);
                    return;
                }
                finally
                {
                    conEkonomi.Close();
                }

                //Add combination of profile and company
                try
                {
                    SqlCommand
                        SQLCommandString = new SqlCommand();

                    SQLCommandString.Connection = conEkonomi;
                    SQLCommandString.CommandType = CommandType.Text;

                    string
                        sqlQuery = "";

                    // The new link is stored as active. Closing the connection in finally also
                    // closes the reader opened on it.
                    sqlQuery = "INSERT INTO [OCRProfileCompany] ([Active],[OCRProfileID],[CompanyID]) VALUES('True', @OCRProfileID, @CompanyID)";

                    SQLCommandString.CommandText = string.Format(sqlQuery, this.Name);
                    SQLCommandString.Parameters.AddWithValue("@OCRProfileID", currentProfile ?? "");
                    SQLCommandString.Parameters.AddWithValue("@CompanyID", companyID);

                    conEkonomi.Open();

                    SqlDataReader
                        OCRProfileCompanyReader = SQLCommandString.ExecuteReader();

                    if (OCRProfileCompanyReader.HasRows)
                    {
                        OCRProfileCompanyReader.Read();
                    }

                    conEkonomi.Close();
                }
                catch (SqlException SQLexception)
                {
                    SqlExceptionError(SQLexception);
                    return;
                }
                finally
                {
                    conEkonomi.Close();
                }

                // The list view gets the item directly instead of being reloaded. This is reached
                // only after the insert, since every SqlException path returns earlier.
                listViewCompany.Items.Add(comboBoxCompany.Text);

                // The change is logged against the profile, not against the company row.
                InsertLogEntry(SqlTransactionType.Update, "OCRProfile", currentProfile);
            }
        }

        /// <summary>
        /// Refills listViewCompany with the names of active companies that have an active link to
        /// the current profile. The list is cleared first, so after a SqlException it is left empty
        /// or partly filled and the error is reported. Sorting is switched off before the adds, so
        /// the items keep the order the query returns.
        /// </summary>
        private void UpdateListCompany()
        {
            SqlConnection
                conEkonomi = new SqlConnection();
            SqlCommand
                SQLCommandString;
            SqlDataReader
                sqlCompanyReader;

            conEkonomi = ConnectToDatabase(databaseConnection2);

            listViewCompany.Items.Clear();

            try
            {
                SQLCommandString = new SqlCommand();

                SQLCommandString.Connection = conEkonomi;
                SQLCommandString.CommandType = CommandType.Text;

                string
                    sqlQuery = "";

                sqlQuery = "SELECT Company.Name " + " FROM OCRProfileCompany, Company WHERE OCRProfileCompany.OCRProfileID = @OCRProfileID AND OCRProfileCompany.Active = 'True' AND " +
                           "OCRProfileCompany.CompanyID = Company.CompanyID AND Company.Active = 'True'";

                SQLCommandString.CommandText = string.Format(sqlQuery, this.Name);
                SQLCommandString.Parameters.AddWithValue("@OCRProfileID", currentProfile ?? "");

                conEkonomi.Open();

                sqlCompanyReader = SQLCommandString.ExecuteReader();

                if (sqlCompanyReader.HasRows)
                {
                    listViewCompany.Sorting = System.Windows.Forms.SortOrder.None;

                    while (sqlCompanyReader.Read())
                    {
                        listViewCompany.Items.Add(sqlCompanyReader["Name"].ToString());
                    }
                }
            }
            catch (SqlException SQLexception)
            {
                SqlExceptionError(SQLexception);
            }
            finally
            {
                conEkonomi.Close();
            }
        }

        private void buttonCompanyRemove_Click(object sender, EventArgs e)
        {
            DeleteSelectedCompany();
        }

        /// <summary>
        /// Removes the selected items from listViewCompany and then sets the matching
        /// profile-company links in the database to inactive. The log entry is written only when
        /// the update raised no SqlException.
        /// </summary>
        private void DeleteSelectedCompany()
        {
            bool
                isSelectedTrue = true;
            int
                i;            
            string
                removedCompany = "";

            // The walk runs from the last item to the first, so RemoveAt never shifts items that
            // are still to be visited.
            for (i = listViewCompany.Items.Count - 1; i > -1; i--)
            {
                if (listViewCompany.Items[i].Selected == isSelectedTrue)
                {
                    removedCompany = listViewCompany.Items[i].Text;
                    listViewCompany.Items.RemoveAt(i);
                }
            }

            SqlConnection
                conEkonomi = new SqlConnection();

            conEkonomi = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand
                     SQLCommandString = new SqlCommand();

                SQLCommandString.Connection = conEkonomi;
                SQLCommandString.CommandType = CommandType.Text;

                string
                    sqlQuery = "";

                // The join matches on Company.Name without checking Company.Active, so this
                // profile's links to any company with that name are flagged. The rows are kept
                // with Active = False. UpdateListCompany and the duplicate check in
                // buttonCompany_Click both filter on Active = 'True', so they stop seeing these
                // rows and the company can be added again.
                sqlQuery = "UPDATE OCRProfileCompany SET Active = 'False' FROM OCRProfileCompany, Company WHERE OCRProfileCompany.OCRProfileID = @OCRProfileID AND " +
                           "OCRProfileCompany.CompanyID = Company.CompanyID AND Company.Name = @Name";

                SQLCommandString.CommandText = string.Format(sqlQuery, this.Name);
                SQLCommandString.Parameters.AddWithValue("@OCRProfileID", currentProfile ?? "");
                SQLCommandString.Parameters.AddWithValue("@Name", removedCompany);

                conEkonomi.Open();

                int
                    sqlUpdateProfileCompany = SQLCommandString.ExecuteNonQuery();
            }
            catch (SqlException SQLexception)
            {
                SqlExceptionError(SQLexception);
                return;
            }
            finally
            {
                conEkonomi.Close();
            }

            // This is reached only when the update raised no SqlException, because the catch
            // returns.
            InsertLogEntry(SqlTransactionType.Update, "OCRProfile", currentProfile);
        }

        private void listViewCompany_KeyDown(object sender, KeyEventArgs e)
        {
            // The Delete key in the list does the same as the remove button.
            if (e.KeyCode == Keys.Delete)
            {
                DeleteSelectedCompany();
            }
        }




        //Currency
        private void buttonCurrency_Click(object sender, EventArgs e)
        {
            // Links the currency text to the current profile, and an empty combo box does nothing.
            // The text itself is stored, with no lookup table, after a check for an existing
            // active link. As with companies, each step closes the shared connection before the
            // next one opens it.
            if (!String.IsNullOrEmpty(comboBoxCurrency.Text))
            {
                SqlConnection
                    conEkonomi = new SqlConnection();

                conEkonomi = ConnectToDatabase(databaseConnection2);

                string
                    messageString;

                //Check for existing combination of profile and currency
                try
                {
                    SqlCommand
                        SQLCommandString = new SqlCommand();

                    SQLCommandString.Connection = conEkonomi;
                    SQLCommandString.CommandType = CommandType.Text;

                    string
                        sqlQuery = "";

                    // A match on Active = 'True' means a currency that was removed earlier is not
                    // treated as a duplicate.
                    sqlQuery = "SELECT OCRProfileCurrencyID FROM OCRProfileCurrency WHERE Active = 'True' AND OCRProfileID = @OCRProfileID AND Currency = @Currency";

                    SQLCommandString.CommandText = string.Format(sqlQuery, this.Name);
                    SQLCommandString.Parameters.AddWithValue("@OCRProfileID", currentProfile ?? "");
                    SQLCommandString.Parameters.AddWithValue("@Currency", comboBoxCurrency.Text);

                    conEkonomi.Open();

                    SqlDataReader
                        OCRProfileCurrencyReader = SQLCommandString.ExecuteReader();

                    if (OCRProfileCurrencyReader.HasRows)
                    {
                        OCRProfileCurrencyReader.Read();
                        OCRProfileCurrencyReader["OCRProfileCurrencyID"].ToString();

                        messageString = "";
                        //Create Message
                        if (selectedLanguage == "en")//English
                        {
                            messageString = "This currency has already been added.";
                        }
                        else if (selectedLanguage == "no")//Norwegian
                        {
                            messageString = "Denne valutaen er allerede lagt til.";
                        }
                        else if (selectedLanguage == "de")//Deutsch
                        {
                            messageString = "Denne valuta er allerede tilføjet.";
                        }
                        else if (selectedLanguage == "fi")//Suomi
                        {
                            messageString = "Tämä valuutta on jo lisätty.";
                        }
                        else//Swedish
                        {
                            messageString = "Denna valuta har redan lagts till.";
                        }
                        MessageBox.Show(messageString, GetMessageTitle(messageString), MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                        
                        conEkonomi.Close();

                        return;
                    }
                }
                catch (SqlException SQLexception)
                {
                    SqlExceptionError(SQLexception);
                    return;
                }
                finally
                {
                    conEkonomi.Close();
                }


                //Add combination of profile and currency
                try
                {
                    SqlCommand
                        SQLCommandString = new SqlCommand();

                    SQLCommandString.Connection = conEkonomi;
                    SQLCommandString.CommandType = CommandType.Text;

                    string
                        sqlQuery = "";

                    // A new active row is inserted even if an inactive row for the same currency
                    // exists, because that row is never reused.
                    sqlQuery = "INSERT INTO [OCRProfileCurrency] ([Active],[OCRProfileID],[Currency]) VALUES('True', @OCRProfileID, @Currency)";

                    SQLCommandString.CommandText = string.Format(sqlQuery, this.Name);
                    SQLCommandString.Parameters.AddWithValue("@OCRProfileID", currentProfile ?? "");
                    SQLCommandString.Parameters.AddWithValue("@Currency", comboBoxCurrency.Text);

                    conEkonomi.Open();

                    SqlDataReader
                        OCRProfileCurrencyReader = SQLCommandString.ExecuteReader();

                    if (OCRProfileCurrencyReader.HasRows)
                    {
                        OCRProfileCurrencyReader.Read();
                    }

                    conEkonomi.Close();
                }
                catch (SqlException SQLexception)
                {
                    SqlExceptionError(SQLexception);
                    return;
                }
                finally
                {
                    conEkonomi.Close();
                }

                // The item is added locally only after the insert succeeded, since every
                // SqlException path returns earlier.
                listViewCurrency.Items.Add(comboBoxCurrency.Text);

                InsertLogEntry(SqlTransactionType.Update, "OCRProfile", currentProfile);
            }
        }

        private void buttonCurrencyRemove_Click(object sender, EventArgs e)
        {
            DeleteSelectedCurrency();
        }

        /// <summary>
        /// Removes the selected items from listViewCurrency, walking backwards so RemoveAt does not
        /// shift items still to be visited. Then it flags the matching profile-currency links
        /// inactive and logs the change.
        /// </summary>
        private void DeleteSelectedCurrency()
        {
            bool
                isSelectedTrue = true;
            int
                i;
            string
                removedCurrency = "";

            for (i = listViewCurrency.Items.Count - 1; i > -1; i--)
            {
                if (listViewCurrency.Items[i].Selected == isSelectedTrue)
                {
                    removedCurrency = listViewCurrency.Items[i].Text;
                    listViewCurrency.Items.RemoveAt(i);
                }
            }

            SqlConnection
                conEkonomi = new SqlConnection();

            conEkonomi = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand
                     SQLCommandString = new SqlCommand();

                SQLCommandString.Connection = conEkonomi;
                SQLCommandString.CommandType = CommandType.Text;

                string
                    sqlQuery = "";

                // The match uses only the profile and the currency text. Rows are kept with Active
                // = False, which hides them from UpdateListCurrency and from the duplicate check
                // in buttonCurrency_Click.
                sqlQuery = "UPDATE OCRProfileCurrency SET Active = 'False' FROM OCRProfileCurrency WHERE OCRProfileID = @OCRProfileID AND " +
                           "Currency = @Currency";

                SQLCommandString.CommandText = string.Format(sqlQuery, this.Name);
                SQLCommandString.Parameters.AddWithValue("@OCRProfileID", currentProfile ?? "");
                SQLCommandString.Parameters.AddWithValue("@Currency", removedCurrency);

                conEkonomi.Open();

                int
                    sqlUpdateProfileCompany = SQLCommandString.ExecuteNonQuery();
            }
            catch (SqlException SQLexception)
            {
                SqlExceptionError(SQLexception);
                return;
            }
            finally
            {
                conEkonomi.Close();
            }

            InsertLogEntry(SqlTransactionType.Update, "OCRProfile", currentProfile);
        }

        /// <summary>
        /// Refills listViewCurrency with the active currencies linked to the current profile, in
        /// the order the query returns them. The list is cleared first, so after a SqlException it
        /// is left empty or partly filled and the error is reported.
        /// </summary>
        private void UpdateListCurrency()
        {
            SqlConnection
                conEkonomi = new SqlConnection();
            SqlCommand
                SQLCommandString;
            SqlDataReader
                sqlCompanyReader;

            conEkonomi = ConnectToDatabase(databaseConnection2);

            listViewCurrency.Items.Clear();

            try
            {
                SQLCommandString = new SqlCommand();

                SQLCommandString.Connection = conEkonomi;
                SQLCommandString.CommandType = CommandType.Text;

                string
                    sqlQuery = "";

                sqlQuery = "SELECT Currency " + " FROM OCRProfileCurrency WHERE Active = 'True' AND OCRProfileID = @OCRProfileID";

                SQLCommandString.CommandText = string.Format(sqlQuery, this.Name);
                SQLCommandString.Parameters.AddWithValue("@OCRProfileID", currentProfile ?? "");

                conEkonomi.Open();

                sqlCompanyReader = SQLCommandString.ExecuteReader();

                if (sqlCompanyReader.HasRows)
                {
                    listViewCurrency.Sorting = System.Windows.Forms.SortOrder.None;

                    while (sqlCompanyReader.Read())
                    {
                        listViewCurrency.Items.Add(sqlCompanyReader["Currency"].ToString());
                    }
                }
            }
            catch (SqlException SQLexception)
            {
                SqlExceptionError(SQLexception);
            }
            finally
            {
                conEkonomi.Close();
            }
        }


        /// <summary>
        /// The length spinner is usable only while its check box is ticked. The two handlers below
        /// work the same way for the bill and organisation numbers.
        /// </summary>
        private void checkBoxCustomerNumberLength_CheckedChanged(object sender, EventArgs e)
        {
            bool
                isChecked = true;

            if (checkBoxCustomerNumberLength.Checked == isChecked)
            {
                numericUpDownCustomerNumberLength.Enabled = true;
            }
            else
            {
                numericUpDownCustomerNumberLength.Enabled = false;
            }
        }

        private void checkBoxBillNumberLength_CheckedChanged(object sender, EventArgs e)
        {
            bool
                isChecked = true;

            if (checkBoxBillNumberLength.Checked == isChecked)
            {
                numericUpDownBillNumberLength.Enabled = true;
            }
            else
            {
                numericUpDownBillNumberLength.Enabled = false;
            }
        }

        private void checkBoxOrganisationNumberLength_CheckedChanged(object sender, EventArgs e)
        {
            bool
                isChecked = true;

            if (checkBoxOrganisationNumberLength.Checked == isChecked)
            {
                numericUpDownOrganisationNumberLength.Enabled = true;
            }
            else
            {
                numericUpDownOrganisationNumberLength.Enabled = false;
            }
        }

        private void textBoxStart_Enter(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// On leaving the box, the text goes through ProperSqlString and then GetIntFromString. The
        /// second call works on the output of the first, so the order of the two calls matters.
        /// </summary>
        private void textBoxStart_Leave(object sender, EventArgs e)
        {
            textBoxStart.Text = ProperSqlString(textBoxStart.Text);
            textBoxStart.Text = GetIntFromString(textBoxStart.Text);
        }

        /// <summary>
        /// The Delete key in the currency list does the same as the remove button.
        /// </summary>
        private void listViewCurrency_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                DeleteSelectedCurrency();
            }
        }

        /// <summary>
        /// All resize layout work is handed to OCRSettingsResizeForm.
        /// </summary>
        private void OCRSettings_Resize(object sender, EventArgs e)
        {
            OCRSettingsResizeForm();
        }
    }
}
