/*
 * Event handlers and database helpers for an agreement search form that keep its filter controls,
 * save buttons and list of saved searches in step. Range checkboxes enable or disable their paired
 * inputs, and each "from" date picker raises the minimum of its "to" partner. The checkbox, date,
 * name and frequency handlers pass focused changes to ValueChanged, which decides from the name
 * box and currentSearchOrderAgreement whether the save buttons can be used. Saved searches are
 * rows in SearchOrderAgreement: UpdateList fills listViewSearch with active names, SelectSearch
 * passes the chosen name to LoadSearch as a filter, and SearchDelete marks the current agreement
 * and its results inactive before dropping its row from the list. Each database helper calls
 * ProcessStart before its query and reports SQL errors through SqlExceptionError.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class AdvancedSearchAgreement : Form
    {
        /// <summary>
        /// Ticking the box turns on both ends of the first-start date range, and unticking greys
        /// them out. The other range checkboxes below follow the same pattern.
        /// </summary>
        private void checkBoxFirstStartDate_CheckedChanged(object sender, EventArgs e)
        {
            bool result = true;
            if (checkBoxFirstStartDate.Checked == result)
            {
                dateTimePickerFirstStartFrom.Enabled = true;
                dateTimePickerFirstStartTo.Enabled = true;
            }
            else
            {
                dateTimePickerFirstStartFrom.Enabled = false;
                dateTimePickerFirstStartTo.Enabled = false;
            }

            // ValueChanged runs only when this checkbox has focus, so a change made while another
            // control has focus leaves the save buttons as they are.
            if (checkBoxFirstStartDate.Focused == result)
            {
                ValueChanged();
            }
        }

        private void checkBoxStartDate_CheckedChanged(object sender, EventArgs e)
        {
            bool result = true;
            if (checkBoxStartDate.Checked == result)
            {
                dateTimePickerStartFrom.Enabled = true;
                dateTimePickerStartTo.Enabled = true;
            }
            else
            {
                dateTimePickerStartFrom.Enabled = false;
                dateTimePickerStartTo.Enabled = false;
            }

            if (checkBoxStartDate.Focused == result)
            {
                ValueChanged();
            }
        }

        private void checkBoxEndDate_CheckedChanged(object sender, EventArgs e)
        {
            bool result = true;
            if (checkBoxEndDate.Checked == result)
            {
                dateTimePickerEndFrom.Enabled = true;
                dateTimePickerEndTo.Enabled = true;
            }
            else
            {
                dateTimePickerEndFrom.Enabled = false;
                dateTimePickerEndTo.Enabled = false;
            }

            if (checkBoxEndDate.Focused == result)
            {
                ValueChanged();
            }
        }

        /// <summary>
        /// The length limits are typed into text boxes rather than chosen in pickers, but they are
        /// switched on and off the same way.
        /// </summary>
        private void checkBoxLength_CheckedChanged(object sender, EventArgs e)
        {
            bool result = true;
            if (checkBoxLength.Checked == result)
            {
                textBoxLengthFrom.Enabled = true;
                textBoxLengthTo.Enabled = true;
            }
            else
            {
                textBoxLengthFrom.Enabled = false;
                textBoxLengthTo.Enabled = false;
            }

            if (checkBoxLength.Focused == result)
            {
                ValueChanged();
            }
        }

        private void checkBoxBillIntervall_CheckedChanged(object sender, EventArgs e)
        {
            bool result = true;
            if (checkBoxBillIntervall.Checked == result)
            {
                textBoxBillIntervallFrom.Enabled = true;
                textBoxBillIntervallTo.Enabled = true;
            }
            else
            {
                textBoxBillIntervallFrom.Enabled = false;
                textBoxBillIntervallTo.Enabled = false;
            }

            if (checkBoxBillIntervall.Focused == result)
            {
                ValueChanged();
            }
        }

        /// <summary>
        /// The "to" pickers only report the change; their lower bound is set by the matching "from"
        /// picker.
        /// </summary>
        private void dateTimePickerCanceledTo_ValueChanged(object sender, EventArgs e)
        {
            bool result = true;

            if (dateTimePickerCanceledTo.Focused == result)
            {
                ValueChanged();
            }
        }
        private void dateTimePickerOrderTo_ValueChanged(object sender, EventArgs e)
        {
            bool result = true;

            if (dateTimePickerOrderTo.Focused == result)
            {
                ValueChanged();
            }
        }
        private void dateTimePickerFirstStartTo_ValueChanged(object sender, EventArgs e)
        {
            bool result = true;

            if (dateTimePickerFirstStartTo.Focused == result)
            {
                ValueChanged();
            }
        }
        private void dateTimePickerStartTo_ValueChanged(object sender, EventArgs e)
        {
            bool result = true;

            if (dateTimePickerStartTo.Focused == result)
            {
                ValueChanged();
            }
        }
        private void dateTimePickerEndTo_ValueChanged(object sender, EventArgs e)
        {
            bool result = true;

            if (dateTimePickerEndTo.Focused == result)
            {
                ValueChanged();
            }
        }

        /// <summary>
        /// Leaving a length or bill interval box replaces its text with what GetIntFromString
        /// returns for it, so the stored text is normalised when the user moves on. These handlers
        /// do not call ValueChanged.
        /// </summary>
        private void textBoxLengthFrom_Leave(object sender, EventArgs e)
        {
            textBoxLengthFrom.Text = GetIntFromString(textBoxLengthFrom.Text);
        }
        private void textBoxLengthTo_Leave(object sender, EventArgs e)
        {
            textBoxLengthTo.Text = GetIntFromString(textBoxLengthTo.Text);
        }
        private void textBoxBillIntervallFrom_Leave(object sender, EventArgs e)
        {
            textBoxBillIntervallFrom.Text = GetIntFromString(textBoxBillIntervallFrom.Text);
        }
        private void textBoxBillIntervallTo_Leave(object sender, EventArgs e)
        {
            textBoxBillIntervallTo.Text = GetIntFromString(textBoxBillIntervallTo.Text);
        }

        /// <summary>
        /// Each "from" picker sets its "to" partner's MinDate, so a range cannot end before it
        /// starts. If the "to" value was earlier than the new minimum, the picker moves it up to
        /// that minimum. That fires the "to" handler, but the "to" picker does not have focus, so
        /// ValueChanged is not called a second time.
        /// </summary>
        private void dateTimePickerCanceledFrom_ValueChanged(object sender, EventArgs e)
        {
            bool result = true;
            DateTime date = dateTimePickerCanceledFrom.Value;
            dateTimePickerCanceledTo.MinDate = date;

            if (dateTimePickerCanceledFrom.Focused == result)
            {
                ValueChanged();
            }
        }
        private void dateTimePickerOrderFrom_ValueChanged(object sender, EventArgs e)
        {
            bool result = true;
            DateTime date = dateTimePickerOrderFrom.Value;
            dateTimePickerOrderTo.MinDate = date;

            if (dateTimePickerOrderFrom.Focused == result)
            {
                ValueChanged();
            }
        }
        private void dateTimePickerFirstStartFrom_ValueChanged(object sender, EventArgs e)
        {
            bool result = true;
            DateTime date = dateTimePickerFirstStartFrom.Value;
            dateTimePickerFirstStartTo.MinDate = date;

            if (dateTimePickerFirstStartFrom.Focused == result)
            {
                ValueChanged();
            }
        }
        private void dateTimePickerStartFrom_ValueChanged(object sender, EventArgs e)
        {
            bool result = true;
            DateTime date = dateTimePickerStartFrom.Value;
            dateTimePickerStartTo.MinDate = date;

            if (dateTimePickerStartFrom.Focused == result)
            {
                ValueChanged();
            }
        }
        private void dateTimePickerEndFrom_ValueChanged(object sender, EventArgs e)
        {
            bool result = true;
            DateTime date = dateTimePickerEndFrom.Value;
            dateTimePickerEndTo.MinDate = date;

            if (dateTimePickerEndFrom.Focused == result)
            {
                ValueChanged();
            }
        }

        /// <summary>
        /// A non-empty name enables Save new. When the name is cleared, ValueChanged disables both
        /// save buttons.
        /// </summary>
        private void textBoxName_TextChanged(object sender, EventArgs e)
        {
            bool result = true;
            if (textBoxName.Focused == result)
            {
                if (!string.IsNullOrEmpty(textBoxName.Text))
                {
                    buttonSaveNew.Enabled = true;
                }

                ValueChanged();
            }
        }
        /// <summary>
        /// This handler belongs to comboBoxSearchFrequency despite its name. A committed selection
        /// counts as an edit only when the combo box has focus.
        /// </summary>
        private void comboBox1_SelectionChangeCommitted(object sender, EventArgs e)
        {
            bool result = true;
            if (comboBoxSearchFrequency.Focused == result)
            {
                ValueChanged();
            }
        }
        /// <summary>
        /// The search frequency only applies when automatic search is on, so the combo box is
        /// enabled and disabled with this checkbox.
        /// </summary>
        private void checkBoxAutoSearch_CheckedChanged(object sender, EventArgs e)
        {
            bool result = true;
            if (checkBoxAutoSearch.Checked == result)
            {
                comboBoxSearchFrequency.Enabled = true;
            }
            else
            {
                comboBoxSearchFrequency.Enabled = false;
            }

            if (checkBoxAutoSearch.Focused == result)
            {
                ValueChanged();
            }
        }
        private void checkBoxUpdateDates_CheckedChanged(object sender, EventArgs e)
        {
            bool result = true;

            if (checkBoxUpdateDates.Focused == result)
            {
                ValueChanged();
            }
        }

        /// <summary>
        /// Turns a number string into text in the range 1 to 9999. Blank or whitespace input gives
        /// "". Otherwise the value is clamped, so "0" or "-5" gives "1", "42" stays "42" and
        /// "12000" gives "9999".
        /// </summary>
        private string CheckInt(string text)
        {
            if (text.Trim() == "")
            {
                return "";
            }

            short numb = 0;

            try
            {
                numb = (short)Convert.ToInt32(text); // check conversion and get number
            }
            catch (Exception)
            {
                // Text that fails to convert falls back to 1, the lowest allowed value.
                numb = 1;
            }

            // check if number is in range
            if (numb > 9999)
            {
                numb = 9999;
            }
            else
            {
                numb = (numb < 1 ? (short)1 : numb);
            }

            return numb.ToString();
        }

        /// <summary>
        /// Save changes is enabled only when there is a name and an agreement ID is loaded in
        /// currentSearchOrderAgreement. With no name, both save buttons are disabled. This method
        /// never enables Save new; the name box handler does that.
        /// </summary>
        private void ValueChanged()
        {
            if (!string.IsNullOrEmpty(textBoxName.Text))
            {
                if (!string.IsNullOrEmpty(currentSearchOrderAgreement))
                {
                    buttonSaveChanges.Enabled = true;
                }
                else
                {
                    buttonSaveChanges.Enabled = false;
                }
            }
            else
            {
                buttonSaveNew.Enabled = false;
                buttonSaveChanges.Enabled = false;
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            CloseForm();
        }
        private void buttonSaveNew_Click(object sender, EventArgs e)
        {
            SearchSaveNew(false);
        }
        /// <summary>
        /// Passes the edits to SearchSaveChanges for the loaded search.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            SearchSaveChanges(false);
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            SearchDelete();
        }

        /// <summary>
        /// Builds the confirmation text for the selected language code, using the last message for
        /// any code other than the four checked.
        /// </summary>
        private void SearchDelete()
        {
            string language2 = selectedLanguage;
            string text = "";
            if (language2 == "en")
            {
                text = "All search results for this profile will be deleted. Do you want to continue?";
            }
            else if (language2 == "no")
            {
                text = "Alle søkeresultatene for denne profilen blir slettet. Vil du fortsette?";
            }
            else if (language2 == "de")
            {
                text = "Alle søgeresultater for denne profil bliver slettet. Vil du fortsætte?";
            }
            else if (language2 == "fi")
            {
                text = "Tämän profiilin kaikki hakutulokset poistetaan. Haluatko jatkaa?";
            }
            else
            {
                text = "Alla sökresultat för denna profil kommer att tas bort. Vill du fortsätta?";
            }

            // Only Yes goes on to the deletion. The delete is soft: first the agreement row and
            // then its result rows get Active = 'False', a modification date and the user, matched
            // on currentSearchOrderAgreement.
            if (MessageBox.Show(this, text, GetMessageTitle(text), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) != DialogResult.No)
            {
                SqlConnection connection = new SqlConnection();
                connection = ConnectToDatabase(databaseConnection2);
                ProcessStart();
                try
                {
                    SqlCommand command = new SqlCommand();
                    command.Connection = connection;
                    command.CommandType = CommandType.Text;
                    string query = "";
                    // The date goes into the SQL as text from ConvertToSqlDateTime, while the user
                    // and the ID are passed as parameters. The query has no format placeholders,
                    // so string.Format with Name returns it unchanged.
                    query = "UPDATE SearchOrderAgreement SET Active = 'False', DateModified = '" + ConvertToSqlDateTime(DateTime.Now) + "', UserModified = @userModified  WHERE SearchOrderAgreementID = @searchOrderAgreementId";
                    command.Parameters.AddWithValue("@userModified", loggedInUser.UserName ?? "");
                    command.Parameters.AddWithValue("@searchOrderAgreementId", currentSearchOrderAgreement ?? "");
                    command.CommandText = string.Format(query, Name);
                    connection.Open();
                    int rows = command.ExecuteNonQuery();
                }
                catch (SqlException exception)
                {
                    // On an SQL error the method returns here, so the result rows, the list and
                    // the log are not touched.
                    SqlExceptionError(exception);
                    return;
                }
                finally
                {
                    // The connection is closed after each statement so that the next command can
                    // open it again.
                    connection.Close();
                }

                // The result rows are marked inactive by a separate command. If this command
                // fails, the agreement row has already been updated.
                try
                {
                    SqlCommand resultCommand = new SqlCommand();
                    resultCommand.Connection = connection;
                    resultCommand.CommandType = CommandType.Text;
                    string resultQuery = "";
                    resultQuery = "UPDATE SearchOrderAgreementResult SET Active = 'False', DateModified = '" + ConvertToSqlDateTime(DateTime.Now) + "', UserModified = @userModified  WHERE SearchOrderAgreementID = @searchOrderAgreementId";
                    resultCommand.Parameters.AddWithValue("@userModified", loggedInUser.UserName ?? "");
                    resultCommand.Parameters.AddWithValue("@searchOrderAgreementId", currentSearchOrderAgreement ?? "");
                    resultCommand.CommandText = string.Format(resultQuery, Name);
                    connection.Open();
                    int resultRows = resultCommand.ExecuteNonQuery();
                }
                catch (SqlException resultException)
                {
                    SqlExceptionError(resultException);
                    return;
                }
                finally
                {
                    connection.Close();
                }

                // The name is read again by ID, and that query does not filter on Active, so it
                // still finds the agreement marked inactive above. Only the first list item with
                // that text is removed.
                string currentName = GetCurrentName();
                int count = 0;
                while (count < listViewSearch.Items.Count)
                {
                    if (listViewSearch.Items[count].Text == currentName)
                    {
                        listViewSearch.Items.RemoveAt(count);
                        break;
                    }

                    count++;
                }

                // The delete is logged against the agreement ID only after both updates have
                // succeeded.
                InsertLogEntry(SqlTransactionType.Delete, "SearchOrderAgreement", currentSearchOrderAgreement);
                ProcessStop();
            }
        }

        /// <summary>
        /// Looks up the name of the agreement whose ID is in currentSearchOrderAgreement. If
        /// several rows come back, the last one read wins. No row or an SQL error gives "".
        /// </summary>
        private string GetCurrentName()
        {
            string currentName = "";
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);
            ProcessStart();
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                string query = "";
                query = "SELECT Name FROM SearchOrderAgreement WHERE SearchOrderAgreementID = @searchOrderAgreementId";
                command.Parameters.AddWithValue("@searchOrderAgreementId", currentSearchOrderAgreement ?? "");
                command.CommandText = string.Format(query, Name);
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        currentName = reader["Name"].ToString();
                    }
                }
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
                return "";
            }
            finally
            {
                connection.Close();
            }
            ProcessStop();
            return currentName;
        }

        /// <summary>
        /// Returns true when an active agreement with this name exists. With ignoreCurrent true,
        /// the loaded agreement is left out, so keeping its own name when saving changes does not
        /// count as a clash. An SQL error is reported and gives false.
        /// </summary>
        private bool CheckIfExists(string name, bool ignoreCurrent)
        {
            bool result = true;
            bool exists = false;
            string agreementID = "";
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);
            ProcessStart();
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                string query = "";
                query = "SELECT SearchOrderAgreementID FROM SearchOrderAgreement WHERE Active = 'True' AND Name = @name";
                command.Parameters.AddWithValue("@name", name ?? "");
                if (ignoreCurrent == result)
                {
                    query += " AND SearchOrderAgreementID != @searchOrderAgreementId";
                    command.Parameters.AddWithValue("@searchOrderAgreementId", currentSearchOrderAgreement ?? "");
                }
                command.CommandText = string.Format(query, Name);
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        agreementID = reader["SearchOrderAgreementID"].ToString();
                        exists = true;
                    }
                }
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
                return false;
            }
            finally
            {
                connection.Close();
            }
            ProcessStop();
            return exists;
        }

        /// <summary>
        /// Rebuilds listViewSearch from scratch with the names of active agreements whose Main flag
        /// is 'False'. The list is cleared first, so after an SQL error it stays empty.
        /// </summary>
        private void UpdateList()
        {
            listViewSearch.Items.Clear();
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);
            ProcessStart();
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                string query = "";
                query = "SELECT Name FROM SearchOrderAgreement WHERE Active = 'True' AND Main = 'False'";
                command.CommandText = string.Format(query, Name);
                connection.Open();
                SqlDataReader dataReader = command.ExecuteReader();
                if (dataReader.HasRows)
                {
                    while (dataReader.Read())
                    {
                        AddItem(dataReader["Name"].ToString());
                    }
                }
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
                return;
            }
            finally
            {
                connection.Close();
            }
            ProcessStop();
        }

        /// <summary>
        /// Adds one list row whose text is the saved search name. SelectSearch and SearchDelete
        /// later find the row by that text.
        /// </summary>
        private void AddItem(string name)
        {
            ListViewItem listItem = new ListViewItem();
            listItem.Text = name;
            listViewSearch.Items.Add(listItem);
            (listItem as IDisposable)?.Dispose();
        }

        private void buttonClear_Click(object sender, EventArgs e)
        {
            ClearForm();
        }
        private void listViewSearch_ItemActivate(object sender, EventArgs e)
        {
            SelectSearch();
        }

        /// <summary>
        /// Finds the first selected item in listViewSearch and loads the search with that name. If
        /// the list is empty or nothing is selected, nothing happens.
        /// </summary>
        private void SelectSearch()
        {
            bool result = true;
            int count = 0;
            if (count < listViewSearch.Items.Count)
            {
                // Moves forward until a selected item is found or the end is reached. If item 0 is
                // selected, the loop body never runs.
                while (listViewSearch.Items[count].Selected != result)
                {
                    count++;
                    if (count >= listViewSearch.Items.Count)
                    {
                        break;
                    }
                }

                if (count < listViewSearch.Items.Count)
                {
                    // The name is placed in the filter as a quoted literal with single quotes
                    // doubled, so Tenant's plan becomes Name = 'Tenant''s plan'.
                    LoadSearch("Name = '" + listViewSearch.Items[count].Text.Replace("'", "''") + "'");
                }
            }
        }
    }
}
