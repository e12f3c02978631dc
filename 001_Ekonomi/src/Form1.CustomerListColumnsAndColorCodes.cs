/*
 * Supports the customer screen of the main form in several ways: it restores saved customer-grid
 * column widths from a binary file, saves a customer's from/to list dates or times chosen in a
 * dialog, and resolves color codes between names, ids and combo-box colors. It also keeps the
 * customer date and time pickers in a valid order, and routes email, phone, SMS and open-customer
 * requests either to the desktop mail handler or into the Command table. Most event handlers act
 * only when their own control has focus, so values set by code do not count as user edits. Each
 * database method gets a new connection from ConnectToDatabase(databaseConnection2), closes it in
 * finally and reports SqlException through SqlExceptionError. The mobile buttons must set
 * ListViewPickerForm.commandType before opening the picker, because the picker's ItemActivate
 * handler later decides what to do from that value.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Reads Main2.frm in formDirectory as a series of BinaryReader length-prefixed strings and
        /// applies 33 of them, in this fixed column order, as widths of the customer grid. Returns
        /// true only when every width was applied. Returns false at once when the file is missing,
        /// and also returns false after maxLoadAttempts failed tries. Any other failure, such as an
        /// unreadable file, a non-numeric width or an unknown column name, causes a pause and a
        /// retry.
        /// </summary>
        private bool LoadCustomerListColumnWidths()
        {
            // Counts failed tries. The loop ends when this reaches maxLoadAttempts.
            int loadAttempts = 0;
            // Declared outside the try so that the catch block can close the stream.
            System.IO.FileStream readStream = null;

            // With maxLoadAttempts = 3, the loop runs tries 0, 1 and 2 with a sleep after each
            // failure, so three sleeps happen before the final return false.
            while (loadAttempts < maxLoadAttempts)
            {
                try
                {
                    /*The reader*/
                    readStream = new System.IO.FileStream(this.formDirectory + "Main2.frm", System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    System.IO.BinaryReader reader = new System.IO.BinaryReader(readStream);

                    // The first string is read only to move past it; its value is not used.
                    string s = reader.ReadString();

                    // Convert.ToInt32 throws FormatException on non-numeric text, and that goes to
                    // the retry path rather than returning false. Widths already set earlier in
                    // the same try remain applied.
                    this.dataGridViewCustomer.Columns["CompanyName"].Width = Convert.ToInt32(reader.ReadString());
                    this.dataGridViewCustomer.Columns["Name"].Width = Convert.ToInt32(reader.ReadString());
                    this.dataGridViewCustomer.Columns["CustomerNumber"].Width = Convert.ToInt32(reader.ReadString());
                    this.dataGridViewCustomer.Columns["OrganisationNumber"].Width = Convert.ToInt32(reader.ReadString());
                    this.dataGridViewCustomer.Columns["Address1"].Width = Convert.ToInt32(reader.ReadString());
                    this.dataGridViewCustomer.Columns["Address2"].Width = Convert.ToInt32(reader.ReadString());
                    this.dataGridViewCustomer.Columns["ZipCode"].Width = Convert.ToInt32(reader.ReadString());
                    this.dataGridViewCustomer.Columns["City"].Width = Convert.ToInt32(reader.ReadString());
                    this.dataGridViewCustomer.Columns["Country"].Width = Convert.ToInt32(reader.ReadString());
                    this.dataGridViewCustomer.Columns["Phone"].Width = Convert.ToInt32(reader.ReadString());
                    this.dataGridViewCustomer.Columns["Fax"].Width = Convert.ToInt32(reader.ReadString());
                    this.dataGridViewCustomer.Columns["Web"].Width = Convert.ToInt32(reader.ReadString());
                    this.dataGridViewCustomer.Columns["Email"].Width = Convert.ToInt32(reader.ReadString());
                    this.dataGridViewCustomer.Columns["Campaign"].Width = Convert.ToInt32(reader.ReadString());
                    this.dataGridViewCustomer.Columns["Other"].Width = Convert.ToInt32(reader.ReadString());
                    this.dataGridViewCustomer.Columns["BillName"].Width = Convert.ToInt32(reader.ReadString());
                    this.dataGridViewCustomer.Columns["BillAddress1"].Width = Convert.ToInt32(reader.ReadString());
                    this.dataGridViewCustomer.Columns["BillAddress2"].Width = Convert.ToInt32(reader.ReadString());
                    this.dataGridViewCustomer.Columns["BillZipCode"].Width = Convert.ToInt32(reader.ReadString());
                    this.dataGridViewCustomer.Columns["BillCity"].Width = Convert.ToInt32(reader.ReadString());
                    this.dataGridViewCustomer.Columns["BillCountry"].Width = Convert.ToInt32(reader.ReadString());
                    this.dataGridViewCustomer.Columns["YourReference"].Width = Convert.ToInt32(reader.ReadString());
                    this.dataGridViewCustomer.Columns["OurReference"].Width = Convert.ToInt32(reader.ReadString());
                    this.dataGridViewCustomer.Columns["ListFinalised"].Width = Convert.ToInt32(reader.ReadString());
                    this.dataGridViewCustomer.Columns["ListReturn"].Width = Convert.ToInt32(reader.ReadString());
                    this.dataGridViewCustomer.Columns["ListPriority"].Width = Convert.ToInt32(reader.ReadString());
                    this.dataGridViewCustomer.Columns["ListDateTimeFrom"].Width = Convert.ToInt32(reader.ReadString());
                    this.dataGridViewCustomer.Columns["ListDateTimeTo"].Width = Convert.ToInt32(reader.ReadString());
                    this.dataGridViewCustomer.Columns["ListNote"].Width = Convert.ToInt32(reader.ReadString());
                    this.dataGridViewCustomer.Columns["ListIgnore"].Width = Convert.ToInt32(reader.ReadString());
                    this.dataGridViewCustomer.Columns["ListTimeFrom"].Width = Convert.ToInt32(reader.ReadString());
                    this.dataGridViewCustomer.Columns["ListTimeTo"].Width = Convert.ToInt32(reader.ReadString());
                    // This is the last of the 33 widths. Any further data in the file is ignored.
                    this.dataGridViewCustomer.Columns["Inactivated"].Width = Convert.ToInt32(reader.ReadString());

                    /* Close the stream */
                    readStream.Close();
                    // This is reached only when all 33 reads and assignments succeeded.
                    return true;
                }
                catch (Exception e)
                {
                    try
                    {
                        // The empty catch also absorbs the NullReferenceException that occurs when
                        // the FileStream constructor itself failed on the first try, leaving
                        // readStream null.
                        readStream.Close();
                    }
                    catch (Exception)
                    {
                    }

                    // A missing file means no widths were ever saved. Retrying would not help, so
                    // the designer's default widths are kept.
                    if (e is FileNotFoundException)
                    {
                        //Just use the standard as no config-file exist.
                        return false;
                    }
                    else
                    {
                        // Other failures, such as the file being held open elsewhere, wait
                        // timeBetweenSaveLoad milliseconds before the next try.
                        Thread.Sleep((int)this.timeBetweenSaveLoad);
                    }
                }
                // Only failed tries get here, because success and a missing file both return
                // inside the loop.
                loadAttempts++;
            }

            //If not exiting before -> return false
            return false;
        }

        /// <summary>
        /// OK handler of the from/to dialog for the current grid row. It picks the date-time or
        /// time-only column pair and builds each bound from the dialog pickers, or uses a sentinel
        /// when a bound is unchecked. It then writes display text to the row, saves both bounds in
        /// one UPDATE, and recolors the row. If the UPDATE throws SqlException, the method returns
        /// after reporting it, before SetColorOfRow and ProcessStop.
        /// </summary>
        private void CustomerListToFromDateForm_buttonOK_Click(object sender, EventArgs e)
        {
            ////// START PROCESS /////////////////////
            bool b = true;
            ProcessStart();

            //Retrieve, validate and pair DateTime
            string fieldFrom;
            string fieldTo;
            // The date picker is visible only in date-time mode. In time-only mode it is hidden,
            // so this visibility test selects the column pair.
            if (CustomerListToFromDateForm.dateTimePickerDateFrom.Visible == b)
            {
                fieldFrom = "ListDateTimeFrom";
                fieldTo = "ListDateTimeTo";
            }
            else
            {
                fieldFrom = "ListTimeFrom";
                fieldTo = "ListTimeTo";
            }


            // These initial values are always replaced by one of the branches below.
            DateTime dateTimeFrom = DateTime.Now;
            DateTime dateTimeTo = DateTime.Now;

            //From
            if (CustomerListToFromDateForm.checkBoxDateFrom.Checked == b)
            {
                // In time-only mode the date part still comes from the hidden date-from picker,
                // but only the time is shown in the grid.
                int year = CustomerListToFromDateForm.dateTimePickerDateFrom.Value.Year;
                int month = CustomerListToFromDateForm.dateTimePickerDateFrom.Value.Month;
                int day = CustomerListToFromDateForm.dateTimePickerDateFrom.Value.Day;

                int hour = CustomerListToFromDateForm.dateTimePickerTimeFrom.Value.Hour;
                int minute = CustomerListToFromDateForm.dateTimePickerTimeFrom.Value.Minute;
                int seconds = CustomerListToFromDateForm.dateTimePickerTimeFrom.Value.Second;

                // Combines the date from the date picker with the time from the time picker.
                // Milliseconds are dropped. For example, a date of day 5 and a time of 14:30:07
                // give that day at 14:30:07.
                dateTimeFrom = new DateTime(year, month, day, hour, minute, seconds);

                if (CustomerListToFromDateForm.dateTimePickerDateFrom.Visible == b)
                {
                    // Date-time mode shows the full value in the current culture's format.
                    // Time-only mode shows only the short time, for example 14:30 or 2:30 PM
                    // depending on culture.
                    dataGridViewCustomer.CurrentRow.Cells[fieldFrom].Value = dateTimeFrom.ToString();
                }
                else
                {
                    dataGridViewCustomer.CurrentRow.Cells[fieldFrom].Value = dateTimeFrom.ToShortTimeString();
                }

            }
            else
            {
                // An unchecked lower bound is stored in the database as the low sentinel (year
                // 1900, midnight) and shown as an empty cell.
                dateTimeFrom = new DateTime(1900, 1, 1, 0, 0, 0);
                dataGridViewCustomer.CurrentRow.Cells[fieldFrom].Value = "";
            }

            //To
            if (CustomerListToFromDateForm.checkBoxDateTo.Checked == b)
            {
                int year = CustomerListToFromDateForm.dateTimePickerDateTo.Value.Year;
                int month = CustomerListToFromDateForm.dateTimePickerDateTo.Value.Month;
                int day = CustomerListToFromDateForm.dateTimePickerDateTo.Value.Day;

                int hour = CustomerListToFromDateForm.dateTimePickerTimeTo.Value.Hour;
                int minute = CustomerListToFromDateForm.dateTimePickerTimeTo.Value.Minute;
                int seconds = CustomerListToFromDateForm.dateTimePickerTimeTo.Value.Second;

                dateTimeTo = new DateTime(year, month, day, hour, minute, seconds);

                // The mode is tested on the date-from picker here too, so both bounds always use
                // the same display format.
                if (CustomerListToFromDateForm.dateTimePickerDateFrom.Visible == b)
                {
                    dataGridViewCustomer.CurrentRow.Cells[fieldTo].Value = dateTimeTo.ToString();
                }
                else
                {
                    dataGridViewCustomer.CurrentRow.Cells[fieldTo].Value = dateTimeTo.ToShortTimeString();
                }
            }
            else
            {
                // An unchecked upper bound becomes year 2100 for ListDateTimeTo, leaving the date
                // range open-ended. For ListTimeTo, which lacks "Date", it becomes the same 1900
                // midnight value as an unchecked lower bound.
                if (fieldTo.Contains("Date") == true)
                {
                    dateTimeTo = new DateTime(2100, 1, 1, 0, 0, 0);
                }
                else
                {
                    dateTimeTo = new DateTime(1900, 1, 1, 0, 0, 0);
                }
                dataGridViewCustomer.CurrentRow.Cells[fieldTo].Value = "";
            }


            //Database
            SqlConnection ConnectionSql = new SqlConnection();
            // The new SqlConnection created above is replaced by the one ConnectToDatabase
            // returns.
            ConnectionSql = ConnectToDatabase(databaseConnection2);
            DateTime datenow = System.DateTime.Now;

            //close the form already here to avoid the user to change values before datagridview is updated
            CustomerListToFromDateForm.CloseForm();

            //special code for datetime from and to and fielfrom and fieldto

            try
            {
                //Database Connection
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = ConnectionSql;
                cmd.CommandType = CommandType.Text;

                // The column names are concatenated into the SQL, but they can only be one of the
                // two fixed pairs chosen above. All values are passed as parameters.
                string query = "UPDATE Customer SET " + fieldFrom + " = @dateTimeFrom,"
                    + fieldTo + " = @dateTimeTo"
                    + ", DateModified = @dateModified,  UserModified = @userModified"
                    + " WHERE CustomerID = @customerID";

                cmd.CommandText = string.Format(query, this.Name);
                cmd.Parameters.AddWithValue("@dateTimeFrom", ConvertToSqlDateTime(dateTimeFrom));
                cmd.Parameters.AddWithValue("@dateTimeTo", ConvertToSqlDateTime(dateTimeTo));
                cmd.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(datenow));
                cmd.Parameters.AddWithValue("@userModified", this.loggedInUser.UserName ?? "");
                // Requires a current row in the grid. The CustomerID cell is passed as text and
                // identifies the single customer to update.
                cmd.Parameters.AddWithValue("@customerID", dataGridViewCustomer.CurrentRow.Cells["CustomerID"].Value.ToString());

                ConnectionSql.Open();
                int result = cmd.ExecuteNonQuery();

            }
            catch (SqlException sqlException)
            {
                // The error is reported and the method exits. The grid cells have already been
                // changed, but the database has not.
                SqlExceptionError(sqlException);
                return;
            }
            finally
            {
                // This runs on the early return from the catch as well, so the connection is
                // closed on every path.
                ConnectionSql.Close();
            }

            //Also update color
            SetColorOfRow(dataGridViewCustomer.CurrentRow);

            // Reached only when the UPDATE did not throw SqlException.
            ProcessStop();
        }

        /// <summary>
        /// Maps a color-code name to its id as a string. It returns "-1" for a blank or whitespace
        /// name, "" when no active code has that name or when a SQL error occurred, and otherwise
        /// the id. The name must not be null, because Trim is called on it first.
        /// </summary>
        private string GetColorCodeIDFromName(string name)
        {
            // Whitespace-only names count as blank. For example, "  " returns "-1" without
            // querying the database.
            if (string.IsNullOrEmpty(name.Trim()) == true)
            {
                return "-1";
            }

            SqlDataReader reader;
            SqlCommand cmd;
            SqlConnection ConnectionSql = new SqlConnection();
            ConnectionSql = ConnectToDatabase(databaseConnection2);

            string id = "";

            try
            {
                //Database Connection
                cmd = new SqlCommand();
                cmd.Connection = ConnectionSql;
                cmd.CommandType = CommandType.Text;

                string query = "";
                // Only codes marked Active are matched, so an inactive code's name resolves to "".
                query = "SELECT ColorCodeID  FROM ColorCode WHERE Active = 'True' AND Name = @name";
                cmd.CommandText = string.Format(query, this.Name);
                cmd.Parameters.AddWithValue("@name", name);

                ConnectionSql.Open();
                reader = cmd.ExecuteReader();
                if (reader.HasRows == true)
                {
                    // If several active codes share a name, the id from the last row read wins.
                    while (reader.Read())
                    {
                        id = reader["ColorCodeID"].ToString();
                    }
                }
            }
            catch (SqlException sqlException)
            {
                // After the error is reported, id is still "", so callers cannot tell a failure
                // from a name that was not found.
                SqlExceptionError(sqlException);
            }
            finally
            {
                ConnectionSql.Close();
            }

            //If not found, it stays as blank ""
            return id; 
        }


        /// <summary>
        /// The reverse of GetColorCodeIDFromName. Null, empty and the "-1" blank marker give ""
        /// without any query. Otherwise it returns the Name of the code with that id, or "" if
        /// there is none.
        /// </summary>
        private string GetNameFromColorCodeID(string id)
        {
            if (string.IsNullOrEmpty(id) == true || id=="-1")
            {
                return "";
            }

            SqlDataReader reader;
            SqlCommand cmd;
            SqlConnection ConnectionSql = new SqlConnection();
            ConnectionSql = ConnectToDatabase(databaseConnection2);

            string name = "";

            try
            {
                //Database Connection
                cmd = new SqlCommand();
                cmd.Connection = ConnectionSql;
                cmd.CommandType = CommandType.Text;

                string query = "";
                // Unlike the lookup by name, this query does not filter on Active, so an inactive
                // code's id still yields its name.
                query = "SELECT Name  FROM ColorCode WHERE ColorCodeID = @id";
                cmd.CommandText = string.Format(query, this.Name);
                cmd.Parameters.AddWithValue("@id", id);

                ConnectionSql.Open();
                reader = cmd.ExecuteReader();
                if (reader.HasRows == true)
                {
                    while (reader.Read())
                    {
                        name = reader["Name"].ToString();
                    }
                }
            }
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);
            }
            finally
            {
                ConnectionSql.Close();
            }

            //If not found, it stays as blank ""
            return name;
        }

        /// <summary>
        /// Colors the color-code combo box with the fore and back colors of the active code whose
        /// name equals the combo text. It uses black on white when the text is empty or no code
        /// matches. On SqlException it returns before assigning any colors, so the combo keeps its
        /// previous colors.
        /// </summary>
        private void SetComboBoxFromColorCode()
        {
            SqlDataReader reader;
            SqlCommand cmd;
            SqlConnection ConnectionSql;

            // These defaults are used for an empty combo text and for a name that has no active
            // match.
            Color foreColor = Color.Black;
            Color bakColor = Color.White;

            if (comboBoxCustomerColorCode.Text != "")
            {
                ConnectionSql = new SqlConnection();
                ConnectionSql = ConnectToDatabase(databaseConnection2);

                try
                {
                    //Database Connection
                    cmd = new SqlCommand();
                    cmd.Connection = ConnectionSql;
                    cmd.CommandType = CommandType.Text;

                    string query = "";
                    query = "SELECT ColorCode.ForeColorA,ColorCode.ForeColorR,ColorCode.ForeColorG,ColorCode.ForeColorB,ColorCode.BackColorA,ColorCode.BackColorR,ColorCode.BackColorG,ColorCode.BackColorB" +
                        " FROM ColorCode WHERE Active = 'True' AND Name = @name";
                    cmd.CommandText = string.Format(query, this.Name);
                    cmd.Parameters.AddWithValue("@name", comboBoxCustomerColorCode.Text);

                    ConnectionSql.Open();
                    reader = cmd.ExecuteReader();
                    if (reader.HasRows == true)
                    {
                        // Only the first matching row is used.
                        reader.Read();
                        // Each ARGB channel is stored in its own column and converted through its
                        // string form. Color.FromArgb throws ArgumentException for values outside
                        // 0–255, and an empty value makes Convert.ToInt32 throw. Neither exception
                        // is caught here. For example, A=255, R=255, G=0, B=0 gives opaque red.
                        foreColor = Color.FromArgb(Convert.ToInt32(reader["ForeColorA"].ToString()), Convert.ToInt32(reader["ForeColorR"].ToString()), Convert.ToInt32(reader["ForeColorG"].ToString()), Convert.ToInt32(reader["ForeColorB"].ToString()));
                        bakColor = Color.FromArgb(Convert.ToInt32(reader["BackColorA"].ToString()), Convert.ToInt32(reader["BackColorR"].ToString()), Convert.ToInt32(reader["BackColorG"].ToString()), Convert.ToInt32(reader["BackColorB"].ToString()));
                    }
                }
                catch (SqlException sqlException)
                {
                    SqlExceptionError(sqlException);
                    return;
                }
                finally
                {
                    ConnectionSql.Close();
                }
            }

            // Reached after a successful query or when the text is empty, so an empty selection
            // resets the colors to black on white.
            comboBoxCustomerColorCode.ForeColor = foreColor;
            comboBoxCustomerColorCode.BackColor = bakColor;
        }

        /// <summary>
        /// Reacts only when the user changes the combo box, since it must have focus. A selection
        /// set by code neither recolors the combo nor calls CustomerTextBoxChanged.
        /// </summary>
        private void comboBoxCustomerColorCode_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool b = true;
            if (comboBoxCustomerColorCode.Focused == b)
            {
                //Set color in combobox background
                SetComboBoxFromColorCode();

                CustomerTextBoxChanged();
            }
        }
        /// <summary>
        /// Each date or time checkbox handler makes the same three calls in the same order. The
        /// last call, ValidateCustomerDateTimeFromTo, enables or disables the matching pickers to
        /// follow the new checked state.
        /// </summary>
        private void checkBoxCustomerDateTimeFrom_CheckedChanged(object sender, EventArgs e)
        {
            bool b = true;
            if (checkBoxCustomerDateTimeFrom.Focused == b)
            {
                ValidateCheckBoxChange(checkBoxCustomerDateTimeFrom);
                CustomerTextBoxChanged();

                ValidateCustomerDateTimeFromTo();
            }
        }

        /// <summary>
        /// Same as the date-time-from handler, but for the upper date-time bound.
        /// </summary>
        private void checkBoxCustomerDateTimeTo_CheckedChanged(object sender, EventArgs e)
        {
            bool b = true;
            if (checkBoxCustomerDateTimeTo.Focused == b)
            {
                ValidateCheckBoxChange(checkBoxCustomerDateTimeTo);
                CustomerTextBoxChanged();

                ValidateCustomerDateTimeFromTo();
            }
        }


        /// <summary>
        /// Same pattern for the time-only lower bound.
        /// </summary>
        private void checkBoxCustomerTimeFrom_CheckedChanged(object sender, EventArgs e)
        {
            bool b = true;
            if (checkBoxCustomerTimeFrom.Focused == b)
            {
                ValidateCheckBoxChange(checkBoxCustomerTimeFrom);
                CustomerTextBoxChanged();

                ValidateCustomerDateTimeFromTo();
            }
        }

        /// <summary>
        /// Same pattern for the time-only upper bound.
        /// </summary>
        private void checkBoxCustomerTimeTo_CheckedChanged(object sender, EventArgs e)
        {
            bool b = true;
            if (checkBoxCustomerTimeTo.Focused == b)
            {
                ValidateCheckBoxChange(checkBoxCustomerTimeTo);
                CustomerTextBoxChanged();

                ValidateCustomerDateTimeFromTo();
            }
        }
        /// <summary>
        /// List flag checkboxes do not affect any picker, so they skip the date and time
        /// validation.
        /// </summary>
        private void checkBoxCustomerListIgnore_CheckedChanged(object sender, EventArgs e)
        {
            bool b = true;
            if (checkBoxCustomerListIgnore.Focused == b)
            {
                ValidateCheckBoxChange(checkBoxCustomerListIgnore);
                CustomerTextBoxChanged();
            }
        }
        /// <summary>
        /// Same focus-guarded pattern as the other list flags.
        /// </summary>
        private void checkBoxCustomerListReturn_CheckedChanged(object sender, EventArgs e)
        {
            bool b = true;
            if (checkBoxCustomerListReturn.Focused == b)
            {
                ValidateCheckBoxChange(checkBoxCustomerListReturn);
                CustomerTextBoxChanged();
            }
        }
        /// <summary>
        /// Same focus-guarded pattern as the other list flags.
        /// </summary>
        private void checkBoxCustomerListFinalised_CheckedChanged(object sender, EventArgs e)
        {
            bool b = true;
            if (checkBoxCustomerListFinalised.Focused == b)
            {
                ValidateCheckBoxChange(checkBoxCustomerListFinalised);
                CustomerTextBoxChanged();
            }
        }

        /// <summary>
        /// Same focus-guarded pattern as the other list flags.
        /// </summary>
        private void checkBoxCustomerListPriority_CheckedChanged(object sender, EventArgs e)
        {
            bool b = true;
            if (checkBoxCustomerListPriority.Focused == b)
            {
                ValidateCheckBoxChange(checkBoxCustomerListPriority);
                CustomerTextBoxChanged();
            }
        }
        /// <summary>
        /// Note edits go through ValidateTextBoxChange, where the checkboxes use
        /// ValidateCheckBoxChange.
        /// </summary>
        private void textBoxCustomerListNote_TextChanged(object sender, EventArgs e)
        {
            bool b = true;
            if (textBoxCustomerListNote.Focused == b)
            {
                ValidateTextBoxChange(textBoxCustomerListNote);
                CustomerTextBoxChanged();
            }
        }

        /// <summary>
        /// When the user changes the from-date, the to-date picker's MinDate is raised to match, so
        /// the to-date cannot be picked earlier than the from-date.
        /// </summary>
        private void dateTimePickerCustomerDateFrom_ValueChanged(object sender, EventArgs e)
        {
            bool b = true;
            if (dateTimePickerCustomerDateFrom.Focused == b)
            {
                DateTime dt = this.dateTimePickerCustomerDateFrom.Value;
                this.dateTimePickerCustomerDateTo.MinDate = dt;

                CustomerTextBoxChanged();
            }
            
            // Validation runs even when the value was set by code, unlike CustomerTextBoxChanged,
            // so from/to ordering is enforced either way.
            ValidateCustomerDateTimeFromTo();
        }

        /// <summary>
        /// This picker holds the time part of the from date-time bound.
        /// </summary>
        private void dateTimePickerCustomerDateTimeFrom_ValueChanged(object sender, EventArgs e)
        {
            bool b = true;
            if (dateTimePickerCustomerDateTimeFrom.Focused == b)
            {
                CustomerTextBoxChanged();
            }
            
            ValidateCustomerDateTimeFromTo();
        }
        /// <summary>
        /// This picker holds the date part of the to date-time bound.
        /// </summary>
        private void dateTimePickerCustomerDateTo_ValueChanged(object sender, EventArgs e)
        {
            bool b = true;
            if (dateTimePickerCustomerDateTo.Focused == b)
            {
                CustomerTextBoxChanged();
            }
            
            ValidateCustomerDateTimeFromTo();
        }
        /// <summary>
        /// This picker holds the time part of the to date-time bound.
        /// </summary>
        private void dateTimePickerCustomerDateTimeTo_ValueChanged(object sender, EventArgs e)
        {
            bool b = true;
            if (dateTimePickerCustomerDateTimeTo.Focused == b)
            {
                CustomerTextBoxChanged();
            }
            ValidateCustomerDateTimeFromTo();
        }

        /// <summary>
        /// Lower picker of the time-only pair.
        /// </summary>
        private void dateTimePickerCustomerTimeFrom_ValueChanged(object sender, EventArgs e)
        {
            bool b = true;
            if (dateTimePickerCustomerTimeFrom.Focused == b)
            {
                CustomerTextBoxChanged();
            }
            ValidateCustomerDateTimeFromTo();
        }
        /// <summary>
        /// Upper picker of the time-only pair.
        /// </summary>
        private void dateTimePickerCustomerTimeTo_ValueChanged(object sender, EventArgs e)
        {
            bool b = true;
            if (dateTimePickerCustomerTimeTo.Focused == b)
            {
                CustomerTextBoxChanged();
            }
            ValidateCustomerDateTimeFromTo();
        }

        /// <summary>
        /// Keeps each enabled from/to pair ordered by pulling the from value down to the to value,
        /// then enables each picker according to its checkbox. Setting a picker's Value raises its
        /// ValueChanged handler, which calls this method again. On that second pass from equals to,
        /// so nothing more changes.
        /// </summary>
        private void ValidateCustomerDateTimeFromTo()
        {
            //Time
            if (checkBoxCustomerTimeFrom.Checked && checkBoxCustomerTimeTo.Checked)
            {
                DateTime dateTimeTo = dateTimePickerCustomerTimeTo.Value;
                // Compares the whole DateTime values held by the time pickers, not only their
                // clock times. For example, with from at 15:00 and to at 09:00 on the same day,
                // from becomes 09:00.
                if (dateTimePickerCustomerTimeFrom.Value > dateTimeTo)
                {
                    dateTimePickerCustomerTimeFrom.Value = dateTimePickerCustomerTimeTo.Value;
                }
            }

            //DateTime DateTime
            if (checkBoxCustomerDateTimeFrom.Checked && checkBoxCustomerDateTimeTo.Checked)
            {
                DateTime dateTo = dateTimePickerCustomerDateTo.Value;
                DateTime dateFrom = dateTimePickerCustomerDateFrom.Value;

                // Times are compared only when both pickers fall on the same calendar day,
                // compared through their short-date strings. On different days the to-date's
                // MinDate already keeps the pair in order.
                if (dateFrom.ToShortDateString() == dateTo.ToShortDateString())
                {
                    DateTime dateTimeTo = dateTimePickerCustomerDateTimeTo.Value;
                    if (dateTimePickerCustomerDateTimeFrom.Value > dateTimeTo)
                    {
                        dateTimePickerCustomerDateTimeFrom.Value = dateTimePickerCustomerDateTimeTo.Value;
                    }
                }
            }

            //Make sure selection is allowed
            dateTimePickerCustomerDateFrom.Enabled = checkBoxCustomerDateTimeFrom.Checked;
            // The date and time pickers of each bound are enabled together, following the one
            // checkbox for that bound.
            dateTimePickerCustomerDateTimeFrom.Enabled = checkBoxCustomerDateTimeFrom.Checked;

            dateTimePickerCustomerDateTo.Enabled = checkBoxCustomerDateTimeTo.Checked;
            dateTimePickerCustomerDateTimeTo.Enabled = checkBoxCustomerDateTimeTo.Checked;

            // Each time-only picker has its own checkbox.
            dateTimePickerCustomerTimeFrom.Enabled = checkBoxCustomerTimeFrom.Checked;
            dateTimePickerCustomerTimeTo.Enabled = checkBoxCustomerTimeTo.Checked;
        }

        /// <summary>
        /// Finds the first selected item in the picker list and returns if the list is empty or
        /// nothing is selected. It then acts according to commandType and closes the picker. When
        /// nothing is selected the picker stays open.
        /// </summary>
        private void ListViewPickerForm_listView_ItemActivate(object sender, EventArgs e)
        {
            //find selected
            bool b = true;
            int i = 0;
            // An empty list returns immediately.
            if (i < ListViewPickerForm.listView.Items.Count)
            {
                do
                {
                    if (ListViewPickerForm.listView.Items[i].Selected == b)
                    {
                        break;
                    }
                    // Stops at the first selected item. If none is selected, i ends equal to
                    // Count, which the check below catches.
                    i++;
                } while (i < ListViewPickerForm.listView.Items.Count);
            }
            else { return; }

            //Nothing selected
            if (i >= ListViewPickerForm.listView.Items.Count)
            {
                // Nothing selected, so the picker is left open.
                return;
            }

            //found index for selected item i

            //////For Email: add to command-list
            switch (ListViewPickerForm.commandType)
            {
                case ListViewPicker.CommandType.DesktopEmail:
                    // The mailto URI is handed to the shell, which opens whatever mail handler is
                    // registered for it.
                    Process.Start("mailto:" + ListViewPickerForm.listView.Items[i].Text);
                    break;
                case ListViewPicker.CommandType.MobileEmail:
                    // Mobile actions are not run here. Each is queued as a Command row with a URI
                    // scheme prefix, for example "tel:" followed by the item text.
                    InsertMobileCommand("mailto:" + ListViewPickerForm.listView.Items[i].Text);
                    break;
                case ListViewPicker.CommandType.MobilePhone:
                    InsertMobileCommand("tel:" + ListViewPickerForm.listView.Items[i].Text);
                    break;
                case ListViewPicker.CommandType.MobileSms:
                    InsertMobileCommand("sms:" + ListViewPickerForm.listView.Items[i].Text);
                    break;
                // An unrecognized commandType does nothing, but the picker is still closed.
                default:
                    break;
            }


            //Close the form
            ListViewPickerForm.CloseForm();
        }

        private void InsertMobileCommand(string command)
        {
            SqlConnection ConnectionSql = new SqlConnection();
            ConnectionSql = ConnectToDatabase(databaseConnection2);

            try
            {
                //Database Connection
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = ConnectionSql;
                cmd.CommandType = CommandType.Text;

                string query = "";
                // Created and modified share one timestamp, since the row is new.
                DateTime datenow = System.DateTime.Now;

                // Active is written as the literal 'True'. The other values are parameters.
                query = "INSERT INTO [Command] ([Active],[CommandString],[DateCreated],[DateModified],[UserCreated],[UserModified])"
                    + " VALUES('" + "True" + "', @command, @dateCreated, @dateModified"
                    + ", @userCreated, @userModified); select @@identity as IdentityNo";

                cmd.CommandText = string.Format(query, this.Name);
                cmd.Parameters.AddWithValue("@command", command ?? "");
                cmd.Parameters.AddWithValue("@dateCreated", ConvertToSqlDateTime(datenow));
                cmd.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(datenow));
                cmd.Parameters.AddWithValue("@userCreated", this.loggedInUser.UserName ?? "");
                cmd.Parameters.AddWithValue("@userModified", this.loggedInUser.UserName ?? "");

                ConnectionSql.Open();
                // The reader returns the SELECT at the end of the batch, which holds the new row's
                // id.
                SqlDataReader reader = cmd.ExecuteReader();

                string identityNo = "";
                if (reader.HasRows == true)
                {
                    reader.Read();
                    identityNo = reader["IdentityNo"].ToString();
                    // Called only when the identity row was returned.
                    CheckForPendingCommand(identityNo);
                }

            }
            catch (SqlException sqlException)
            {
                // After a SQL error is reported, no command id is passed on.
                SqlExceptionError(sqlException);
            }
            finally
            {
                ConnectionSql.Close();
            }
        }

        //Customer buttons
        private void buttonCustomerMobileEmail_Click(object sender, EventArgs e)
        {
            // commandType must be set before the picker opens, so that choosing an address queues
            // a mobile mailto command instead of opening the desktop mail handler.
            ListViewPickerForm.commandType = ListViewPicker.CommandType.MobileEmail;
            OpenEmail(currentCustomer);
        }

        private void buttonCustomerMobilePhone_Click(object sender, EventArgs e)
        {
            ListViewPickerForm.commandType = ListViewPicker.CommandType.MobilePhone;
            // Phone and SMS both use OpenPhone. Only commandType decides whether "tel:" or "sms:"
            // is queued.
            OpenPhone(currentCustomer);
        }

        private void buttonCustomerMobileSms_Click(object sender, EventArgs e)
        {
            ListViewPickerForm.commandType = ListViewPicker.CommandType.MobileSms;
            // Same path as the phone button, but commandType selects "sms:".
            OpenPhone(currentCustomer);
        }


        /// <summary>
        /// No picker is involved. The command is queued directly. For example, currentCustomer "42"
        /// queues "##Customer:42".
        /// </summary>
        private void buttonCustomerMobileOpen_Click(object sender, EventArgs e)
        {
            //Ask the mobile to open the current customer
            InsertMobileCommand("##Customer:" + currentCustomer);
        }

    }
}
