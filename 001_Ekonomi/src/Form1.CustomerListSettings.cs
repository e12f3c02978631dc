/*
 * Manages the customer list grid's column settings, search triggers, date/time editing, color
 * codes and right-click menu. A settings dialog moves column headers between a shown and a
 * not-shown list. Closing it renumbers customerTableColumn by that list order and writes each
 * column's Index and Visible to CLS.bin; LoadCustomerListSettings reads them back in the same
 * array order, so the array's length and order must match between a save and a later load. A
 * right-click selects the row, shows its color code name and opens the context menu. Picking a
 * code there looks up its ColorCodeID, writes it to the Customer table and recolors the row
 * through SetColorOfRow. SetColorOfRow paints each cell in the row's color-code colors unless a
 * column's own color applies.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Threading;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.IO;
using System.Data.SqlTypes;
using System.Drawing.Imaging;
using BarcodeLib;
using System.Linq;

namespace Ekonomi
{
	public partial class Form1
	{
        #region CustomerListSettings

        /// <summary>
        /// Saving comes before closing, so the list order the user left in the dialog is what gets
        /// stored.
        /// </summary>
        private void CustomerListSettingsForm_buttonClose_Click(object sender, EventArgs e)
        {
            SaveCustomerListSettings();
            CustomerListSettingsForm.CloseForm();
        }
        private void CustomerListSettingsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a close started by the user is cancelled, so the form is not destroyed and
            // CloseForm handles it instead; closes for any other reason go ahead after the same
            // save.
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            SaveCustomerListSettings();
            CustomerListSettingsForm.CloseForm();
        }

        /// <summary>
        /// Fills both list views in column order: for each position n from 0 to Length-1, the inner
        /// loop finds the column whose Index is n. A column whose Index lies outside that range is
        /// never listed, and columns sharing an Index are listed in array order. Columns marked
        /// NeverVisible, with an empty header text or of type None are left out of both lists, so
        /// the user cannot move them.
        /// </summary>
        private void UpdateCustomerListSettings()
        {
            CustomerListSettingsForm.listViewShown.Items.Clear();
            CustomerListSettingsForm.listViewNotShown.Items.Clear();

            // The shown list gets a tint with the highest green component (240,255,242) and the
            // not-shown list below gets one with the highest red (255,242,240), so the two lists
            // can be told apart.
            Color yellowColor = Color.FromArgb(240, 255, 242);
            CustomerListSettingsForm.listViewShown.BackColor = yellowColor;

            Color redColor = Color.FromArgb(255, 242, 240);
            CustomerListSettingsForm.listViewNotShown.BackColor = redColor;

            for (int n = 0; n < customerTableColumn.Length; n++)
            {
                for (int j = 0; j < customerTableColumn.Length; j++)
                {
                    CustomerTableColumns customerTableColumn = this.customerTableColumn[j];
                    if (customerTableColumn.Index == n)
                    {
                        if (customerTableColumn.NeverVisible == false && customerTableColumn.HeaderText != "")
                        {
                            customerTableColumn = this.customerTableColumn[j];
                            if (customerTableColumn.Type != ColumnType.None)
                            {
                                CustomerListSettingsAddItem(customerTableColumn);

                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The item text is the column's HeaderText, which SaveCustomerListSettings later matches
        /// back to the column, so header texts work as the keys linking list items to columns.
        /// </summary>
        private void CustomerListSettingsAddItem(CustomerTableColumns customerTableColumn)
        {
            ListViewItem listViewItem = new ListViewItem();
            listViewItem.Text = customerTableColumn.HeaderText;
            if (customerTableColumn.Visible == true)
            {
                CustomerListSettingsForm.listViewShown.Items.Add(listViewItem);
            }
            else
            {
                CustomerListSettingsForm.listViewNotShown.Items.Add(listViewItem);
            }
            IDisposable disposable = listViewItem as IDisposable;
            if (disposable != null)
                disposable.Dispose();
        }

        //This saves customerTableColumn for the customer list
        bool SaveCustomerListSettings()
        {
            // One counter runs across both loops, so shown columns get indexes 0 to s-1 in list
            // order and not-shown columns carry on from s. For example, 3 shown and 2 not shown
            // give 0, 1, 2 and then 3, 4. Columns in neither list keep their previous Index and
            // Visible.
            int customerTableColumnIndex = 0;
            //For the shown customerTableColumns
            for (int i = 0; i < CustomerListSettingsForm.listViewShown.Items.Count; i++)
            {
                //This lets the table know, how many columns that are shown,
                //to later be able to position the order the columns should have
                for (int j = 0; j < customerTableColumn.Length; j++)
                {
                    // If two columns share a header text, both match the same item and each takes
                    // its own index.
                    if (CustomerListSettingsForm.listViewShown.Items[i].Text == customerTableColumn[j].HeaderText)
                    {
                        customerTableColumn[j].Visible = true;
                        customerTableColumn[j].Index = customerTableColumnIndex;
                        customerTableColumnIndex++;
                    }
                }
            }

            // This loop runs after the shown loop so that hidden columns always sort after every
            // shown column.
            for (int i = 0; i < CustomerListSettingsForm.listViewNotShown.Items.Count; i++)
            {
                for (int k = 0; k < customerTableColumn.Length; k++)
                {
                    if (CustomerListSettingsForm.listViewNotShown.Items[i].Text == customerTableColumn[k].HeaderText)
                    {
                        customerTableColumn[k].Visible = false;
                        customerTableColumn[k].Index = customerTableColumnIndex;
                        customerTableColumnIndex++;
                    }
                }
            }

            // The write is tried up to maxSaveAttempts times, sleeping timeBetweenSaveLoad after
            // each failure. FileMode.Create truncates any earlier file, so a failed attempt never
            // leaves old data mixed with new.
            FileStream fileStream = null;

            short attempt = 0;
            while (attempt < maxSaveAttempts)
            {
                try
                {
                    fileStream = new FileStream(binDirectory + "CLS.bin", FileMode.Create);
                    
                    BinaryWriter bw = new BinaryWriter(fileStream);
                    // A fixed marker string comes first; LoadCustomerListSettings reads it and
                    // discards it before the column values.
                    bw.Write("CustomerListSettingsData");
                    
                    //Write all the values to the file
                    for (int i = 0; i < customerTableColumn.Length; i++)
                    {
                        // Two strings are written per column in array order, Index and then
                        // Visible; bool.ToString gives "True" or "False", which Convert.ToBoolean
                        // parses back on load.
                        bw.Write(customerTableColumn[i].Index.ToString());
                        bw.Write(customerTableColumn[i].Visible.ToString());
                    }

                    fileStream.Close();
                    return true;
                }
                catch (Exception)
                {
                    try
                    {
                        // fileStream is still null if the FileStream constructor threw, and the
                        // empty catch absorbs the exception from this Close.
                        fileStream.Close();
                    }
                    catch (Exception)
                    {
                    }
                    Thread.Sleep(timeBetweenSaveLoad);
                }
                attempt++;
            }
            // Reached only after every attempt failed; the method then reports false.
            try
            {
                fileStream.Close();
            }
            catch (Exception)
            {
            }

            return false;

        }


        //This loads the column settings for the customer table
        //The order that the columns are arranged in the customer table are loaded
        bool LoadCustomerListSettings()
        {			
            // Reads the values back in the order SaveCustomerListSettings wrote them, with up to
            // maxLoadAttempts tries. A missing file returns false at once. A file holding fewer
            // columns than the array makes ReadString throw at end of stream, and that error is
            // retried like any other. Columns read before the exception keep their new values even
            // when the method ends up returning false.
            FileStream fileStream = null;

            short attempt = 0;
            while (attempt < maxLoadAttempts)
            {
                try
                {
                    // Read-only access, so the file can be opened for reading while another reader
                    // has it open.
                    fileStream = new FileStream(binDirectory + "CLS.bin", FileMode.Open, FileAccess.Read);

                    BinaryReader br = new BinaryReader(fileStream);

                    // The marker string is read only to skip it; its content is not checked.
                    br.ReadString();

                    for (int i = 0; i < customerTableColumn.Length; i++)
                    {
                        // Convert.ToInt32 and Convert.ToBoolean throw on text they cannot parse,
                        // which sends that attempt to the catch and a retry.
                        customerTableColumn[i].Index = Convert.ToInt32(br.ReadString());
                        customerTableColumn[i].Visible = Convert.ToBoolean(br.ReadString());
                    }

                    fileStream.Close();

                    return true;
                }
                catch (Exception ex)
                {
                    try
                    {
                        fileStream.Close();
                    }
                    catch (Exception)
                    {
                    }
                    //If the file does not exist
                    if (ex is FileNotFoundException)
                    {
                        // A missing file is not retried or waited on; the caller gets false
                        // straight away.
                        return false;
                    }

                    // Every other failure waits timeBetweenSaveLoad before the next attempt.
                    Thread.Sleep(timeBetweenSaveLoad);
                }
                attempt++;
            }

            return false;
        }

        #endregion
        #region TextSearch

        /// <summary>
        /// Enter runs the search only for non-blank text, but the key press is suppressed either
        /// way so the combo box does not handle Enter itself.
        /// </summary>
        private void TextSearchForm_comboBoxSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                if (TextSearchForm.comboBoxSearch.Text.Trim() != "")
                {
                    TextSearchCustomerList();
                }
                e.SuppressKeyPress = true;
            }
        }

        private void TextSearchForm_buttonSearch_Click(object sender, EventArgs e)
        {
            if (TextSearchForm.comboBoxSearch.Text.Trim() != "")
            {
                TextSearchCustomerList();
            }
        }

        #endregion

        #region CustomerListToFromDate

        /// <summary>
        /// Opens the from/to editor only for the four date and time columns. The column is taken
        /// from CurrentCell rather than from e, and a double-click on the header row (RowIndex -1)
        /// is ignored.
        /// </summary>
        private void dataGridViewCustomer_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || dataGridViewCustomer.CurrentCell == null)
                return;
            string temp = dataGridViewCustomer.Columns[dataGridViewCustomer.CurrentCell.ColumnIndex].Name.ToString();
            if (temp == "ListDateTimeFrom" || temp == "ListDateTimeTo" || temp == "ListTimeFrom" || temp == "ListTimeTo")
            {
                currentAction = Action.CustomerListToFromDate;
                MakeFormVisible(CustomerListToFromDateForm);

                // Time-only columns hide the date pickers. An empty stored value leaves its
                // checkbox unchecked and shows a default of 08:00 for from and 16:00 for to, on
                // the placeholder date 1900-01-01.
                if (temp.Contains("ListTime"))
                {
                    CustomerListToFromDateForm.dateTimePickerDateFrom.Visible = false;
                    CustomerListToFromDateForm.dateTimePickerDateTo.Visible = false;

                    if (dataGridViewCustomer.CurrentRow.Cells["ListTimeTo"].Value.ToString() != "")
                    {
                        // If the stored text does not parse, the picker falls back to the current
                        // date and time, but the checkbox is still checked because the cell was
                        // not empty.
                        DateTime dateTimeTemp = DateTime.Now;
                        try
                        {
                            dateTimeTemp = Convert.ToDateTime(dataGridViewCustomer.CurrentRow.Cells["ListTimeTo"].Value);

                        }
                        catch (Exception)
                        {
                        }
                        CustomerListToFromDateForm.checkBoxDateTo.Checked = true;
                        CustomerListToFromDateForm.dateTimePickerTimeTo.Value = dateTimeTemp;
                    }
                    else
                    {
                        CustomerListToFromDateForm.checkBoxDateTo.Checked = false;
                        DateTime dateTimeTemp = new DateTime(1900, 1, 1, 16, 0, 0);
                        CustomerListToFromDateForm.dateTimePickerTimeTo.Value = dateTimeTemp;
                    }
                    if (dataGridViewCustomer.CurrentRow.Cells["ListTimeFrom"].Value.ToString() != "")
                    {
                        DateTime dateTimeTemp = DateTime.Now;
                        try
                        {
                            dateTimeTemp = Convert.ToDateTime(dataGridViewCustomer.CurrentRow.Cells["ListTimeFrom"].Value);
                        }
                        catch (Exception)
                        {
                        }
                        CustomerListToFromDateForm.checkBoxDateFrom.Checked = true;
                        CustomerListToFromDateForm.dateTimePickerTimeFrom.Value = dateTimeTemp;
                    }
                    else
                    {
                        CustomerListToFromDateForm.checkBoxDateFrom.Checked = false;
                        DateTime dateTimeTemp = new DateTime(1900, 1, 1, 8, 0, 0);
                        CustomerListToFromDateForm.dateTimePickerTimeFrom.Value = dateTimeTemp;
                    }
                }
                else
                {
                    CustomerListToFromDateForm.dateTimePickerDateFrom.Visible = true;
                    CustomerListToFromDateForm.dateTimePickerDateTo.Visible = true;

                    // Both date pickers get MinDate 1 January 1800 before any Value is assigned,
                    // because a DateTimePicker throws when given a Value below its MinDate.
                    DateTime dateTimeTemp = new DateTime(1800, 1, 1, 0, 0, 0);
                    CustomerListToFromDateForm.dateTimePickerDateFrom.MinDate = dateTimeTemp;
                    dateTimeTemp = new DateTime(1800, 1, 1, 0, 0, 0);
                    CustomerListToFromDateForm.dateTimePickerDateTo.MinDate = dateTimeTemp;

                    if (dataGridViewCustomer.CurrentRow.Cells["ListDateTimeTo"].Value.ToString() != "")
                    {
                        DateTime nowTemp = DateTime.Now;
                        try
                        {
                            nowTemp = Convert.ToDateTime(dataGridViewCustomer.CurrentRow.Cells["ListDateTimeTo"].Value);
                        }
                        catch (Exception)
                        {
                        }
                        CustomerListToFromDateForm.checkBoxDateTo.Checked = true;
                        CustomerListToFromDateForm.dateTimePickerDateTo.Value = nowTemp;
                        // The time picker gets only the time of day of the stored value, placed on
                        // 1900-01-01; a stored value at 14:30:00 becomes 1900-01-01 14:30:00.
                        dateTimeTemp = new DateTime(1900, 1, 1, nowTemp.Hour, nowTemp.Minute, nowTemp.Second);
                        CustomerListToFromDateForm.dateTimePickerTimeTo.Value = dateTimeTemp;
                    }
                    else
                    {
                        CustomerListToFromDateForm.checkBoxDateTo.Checked = false;
                        DateTime nowTemp = DateTime.Now;
                        // With no stored end date, the date picker shows today and the time picker
                        // shows 16:00, but the unchecked box marks the value as unset.
                        CustomerListToFromDateForm.dateTimePickerDateTo.Value = nowTemp;


                        dateTimeTemp = new DateTime(1900, 1, 1, 16, 0, 0);
                        CustomerListToFromDateForm.dateTimePickerTimeTo.Value = dateTimeTemp;
                    }
                    if (dataGridViewCustomer.CurrentRow.Cells["ListDateTimeFrom"].Value.ToString() != "")
                    {
                        DateTime nowTemp = DateTime.Now;
                        try
                        {
                            nowTemp = Convert.ToDateTime(dataGridViewCustomer.CurrentRow.Cells["ListDateTimeFrom"].Value);
                        }
                        catch (Exception)
                        {
                        }
                        CustomerListToFromDateForm.checkBoxDateFrom.Checked = true;
                        CustomerListToFromDateForm.dateTimePickerDateFrom.Value = nowTemp;
                        dateTimeTemp = new DateTime(1900, 1, 1, nowTemp.Hour, nowTemp.Minute, nowTemp.Second);
                        CustomerListToFromDateForm.dateTimePickerTimeFrom.Value = dateTimeTemp;
                    }
                    else
                    {
                        CustomerListToFromDateForm.checkBoxDateFrom.Checked = false;
                        DateTime nowTemp = DateTime.Now;
                        CustomerListToFromDateForm.dateTimePickerDateFrom.Value = nowTemp;

                        dateTimeTemp = new DateTime(1900, 1, 1, 8, 0, 0);
                        CustomerListToFromDateForm.dateTimePickerTimeFrom.Value = dateTimeTemp;
                    }
                }

                // OK starts disabled, and ValidateForm runs last, after every picker and checkbox
                // above has been filled.
                CustomerListToFromDateForm.buttonOK.Enabled = false;
                CustomerListToFromDateForm.ValidateForm();
            }
        }
        #endregion

        #region ColorCode

        private void dataGridViewCustomer_RowHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
        }       
        private void dataGridViewCustomer_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
        }
        private void dataGridViewCustomer_RowLeave(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// Right-click handling: the row under the pointer is selected, its color code name is put
        /// in the menu combo box, the row count is shown, and the context menu opens at the click
        /// point.
        /// </summary>
        private void dataGridViewCustomer_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                if (dataGridViewCustomer.RowCount > 0)
                {
                    //Need to use the e.Location to get the exact location of the click
                    int hitTestRowIndex = dataGridViewCustomer.HitTest(e.Location.X, e.Location.Y).RowIndex;
                    int hitTestColumnIndex = dataGridViewCustomer.HitTest(e.Location.X, e.Location.Y).ColumnIndex;

                    // HitTest returns -1 for headers and empty grid space, so clicks outside a
                    // real cell open no menu.
                    if (hitTestRowIndex >= 0 && hitTestRowIndex < dataGridViewCustomer.Rows.Count && hitTestColumnIndex >= 0 && hitTestColumnIndex < dataGridViewCustomer.Columns.Count)
                    {
                        dataGridViewCustomer.ClearSelection();
                        dataGridViewCustomer.Rows[hitTestRowIndex].Selected = true;
                        // Setting CurrentCell moves CurrentRow to the clicked row, so the Cells
                        // lookups below read that row.
                        dataGridViewCustomer.CurrentCell = dataGridViewCustomer.Rows[hitTestRowIndex].Cells[hitTestColumnIndex];
                        if (dataGridViewCustomer.CurrentRow != null)
                        {
                            // A ColorCodeID of -1 or an empty value means no color code, and the
                            // combo box then shows strStandard_None.
                            if (dataGridViewCustomer.CurrentRow.Cells["ColorCodeID"].Value.ToString() != "-1" && dataGridViewCustomer.CurrentRow.Cells["ColorCodeID"].Value.ToString() != "")
                            {
                                SqlConnection SqlConnectionDatabase = new SqlConnection();
                                SqlConnectionDatabase = ConnectToDatabase(databaseConnection2);
                                try
                                {
                                    SqlCommand SqlCommandDatabase = new SqlCommand();
                                    SqlCommandDatabase.Connection = SqlConnectionDatabase;
                                    SqlCommandDatabase.CommandType = CommandType.Text;

                                    string commandText = "";

                                    //Choose the database table to use and which row and column of the table that are seen of all of the rows and columns in that table			
                                    commandText = "SELECT Name FROM ColorCode WHERE ColorCodeID = @ColorCodeID";
                                    SqlCommandDatabase.Parameters.AddWithValue("@ColorCodeID", dataGridViewCustomer.CurrentRow.Cells["ColorCodeID"].Value.ToString());

                                    // string.Format returns the text unchanged here because it
                                    // holds no placeholders.
                                    SqlCommandDatabase.CommandText = string.Format(commandText, Name);
                                    SqlConnectionDatabase.Open();
                                    SqlDataReader sqlDataReader = SqlCommandDatabase.ExecuteReader();
                                    if (sqlDataReader.HasRows)
                                    {
                                        sqlDataReader.Read();
                                        // Setting Text here is done while the menu combo box is
                                        // not focused, so
                                        // toolStripComboBoxColorCode_SelectedIndexChanged does not
                                        // write this value back to the database.
                                        toolStripComboBoxColorCode.Text = sqlDataReader["Name"].ToString();
                                    }
                                }
                                //If connecting to the server does not work, an SqlException will be thrown.
                                //The exception thrown contains a ExceptionMessage that we use to show in out error message
                                catch (SqlException exceptionMessage)
                                {
                                    //The standard error message
                                    SqlExceptionError(exceptionMessage);
                                    // On a database error the menu is not shown for this click.
                                    return;
                                }
                                finally
                                {
                                    SqlConnectionDatabase.Close();
                                }
                            }
                            else
                            {
                                toolStripComboBoxColorCode.Text = strStandard_None;
                            }

                            //Now add how many rows that exist
                            int rows = dataGridViewCustomer.Rows.Count;
                            // The label shows the grid's Rows.Count followed by a fixed word.
                            toolStripMenuItemCustomerListNumberOfRows.Text = rows.ToString() + " rader";


                            //Create the popup menu for the table
                            Point p = dataGridViewCustomer.PointToScreen(e.Location);
                            contextMenuStripCustomerList.Show(p);
                        }
                    }
                }
            }
        }

        #endregion

        private void dataGridViewCustomer_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {

        }
        private void dataGridViewCustomer_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {

        }

        #region Mobile interaction	
        private void ToolStripMenuItemCustomerListEmail_Click(object sender, EventArgs e)
        {
            // commandType is set before the call, and OpenPhone is shared by the call and SMS
            // items, which differ only by this value.
            ListViewPickerForm.commandType = ListViewPicker.CommandType.MobileEmail;
            OpenEmail(dataGridViewCustomer.CurrentRow.Cells["CustomerID"].Value.ToString());
        }
        private void ToolStripMenuItemCustomerListMobileCall_Click(object sender, EventArgs e)
        {
            ListViewPickerForm.commandType = ListViewPicker.CommandType.MobilePhone;
            OpenPhone(dataGridViewCustomer.CurrentRow.Cells["CustomerID"].Value.ToString());
        }
        private void ToolStripMenuItemCustomerListMobileOpen_Click(object sender, EventArgs e)
        {
            // The command text is "##Customer:" followed by the current row's CustomerID.
            InsertMobileCommand("##Customer:" + dataGridViewCustomer.CurrentRow.Cells["CustomerID"].Value.ToString());
        }
        private void toolStripMenuItemListMobileSms_Click(object sender, EventArgs e)
        {
            ListViewPickerForm.commandType = ListViewPicker.CommandType.MobileSms;
            OpenPhone(dataGridViewCustomer.CurrentRow.Cells["CustomerID"].Value.ToString());
        }

        #endregion

        private void toolStripMenuItemSaleColor_Click(object sender, EventArgs e)
        {
            currentAction = Action.ColorCode;
            MakeFormVisible(ColorCodeForm);
        }

        /// <summary>
        /// Refills both color code combo boxes with the names of active codes, sorted by name. The
        /// menu box starts with strStandard_None and the customer box with an empty entry, so each
        /// has a "no color" first item. Names are later looked up to find an ID, so a name shared
        /// by two active codes returns only the first match.
        /// </summary>
        private void AddColorCodesToComboBox()
        {
            toolStripComboBoxColorCode.Items.Clear();
            toolStripComboBoxColorCode.Items.Add(strStandard_None);

            comboBoxCustomerColorCode.Items.Clear();
            comboBoxCustomerColorCode.Items.Add("");

            SqlConnection SqlConnectionDatabase = new SqlConnection();
            SqlDataReader sqlDataReader;
            SqlCommand SqlCommandDatabase;

            SqlConnectionDatabase = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommandDatabase = new SqlCommand();
                SqlCommandDatabase.Connection = SqlConnectionDatabase;
                SqlCommandDatabase.CommandType = CommandType.Text;

                string commandText = "";

                //Choose the database table to use and which row and column of the table that are seen of all of the rows and columns in that table			
                commandText = "SELECT Name FROM ColorCode WHERE Active = 'True' ORDER BY Name ASC";

                SqlCommandDatabase.CommandText = string.Format(commandText, Name);
                SqlConnectionDatabase.Open();
                sqlDataReader = SqlCommandDatabase.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    while (sqlDataReader.Read())
                    {
                        toolStripComboBoxColorCode.Items.Add(sqlDataReader["Name"].ToString());
                        comboBoxCustomerColorCode.Items.Add(sqlDataReader["Name"].ToString());
                    }
                }
            }
            //If connecting to the server does not work, an SqlException will be thrown.
            //The exception thrown contains a ExceptionMessage that we use to show in out error message
            catch (SqlException exceptionMessage)
            {
                //The standard error message
                SqlExceptionError(exceptionMessage);
            }
            finally
            {
                SqlConnectionDatabase.Close();
            }
        }
        /// <summary>
        /// Writes the row's ColorCodeID cell to that customer's record, passing both cell values as
        /// strings. It returns true once the UPDATE runs, whatever the number of rows it changed,
        /// and false after reporting a database error.
        /// </summary>
        bool SaveColorCodeToCustomer(DataGridViewRow row)
        {
            string commandText = "";

            SqlConnection SqlConnectionDatabase = new SqlConnection();
            SqlConnectionDatabase = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand SqlCommandDatabase = new SqlCommand();
                SqlCommandDatabase.Connection = SqlConnectionDatabase;
                SqlCommandDatabase.CommandType = CommandType.Text;

                commandText = "";

                commandText = "UPDATE Customer SET " +
                              "ColorCodeID = @ColorCodeID " +
                              "WHERE CustomerID = @CustomerID";
                SqlCommandDatabase.Parameters.AddWithValue("@ColorCodeID", row.Cells["ColorCodeID"].Value.ToString());
                SqlCommandDatabase.Parameters.AddWithValue("@CustomerID", row.Cells["CustomerID"].Value.ToString());
                              
                SqlCommandDatabase.CommandText = string.Format(commandText, Name);
                SqlConnectionDatabase.Open();
                int deleted = SqlCommandDatabase.ExecuteNonQuery();
                return true;
            }
            //If connecting to the server does not work, an SqlException will be thrown.
            //The exception thrown contains a ExceptionMessage that we use to show in out error message
            catch (SqlException exceptionMessage)
            {
                //The standard error message
                SqlExceptionError(exceptionMessage);
                return false;
            }
            finally
            {
                SqlConnectionDatabase.Close();
            }
        }

        /// <summary>
        /// Runs only while the menu combo box has focus, so Text set in code (as in
        /// dataGridViewCustomer_MouseDown) does not trigger a database write.
        /// </summary>
        private void toolStripComboBoxColorCode_SelectedIndexChanged(object sender, EventArgs e)
        {
            //This is for, when the user select a new colorCode
            //Hereby is the color updated in the database

            if (toolStripComboBoxColorCode.Focused == true)
            {
                // For a chosen name, the ID of the matching active code is put in the row's cell.
                // If no active code has that name, the cell keeps its previous ID, and that ID is
                // saved again below.
                if (toolStripComboBoxColorCode.Text != "" && toolStripComboBoxColorCode.Text != strStandard_None)
                {
                    SqlConnection SqlConnectionDatabase = new SqlConnection();
                    SqlDataReader sqlDataReader;
                    SqlCommand SqlCommandDatabase;

                    SqlConnectionDatabase = ConnectToDatabase(databaseConnection2);
                    try
                    {
                        SqlCommandDatabase = new SqlCommand();
                        SqlCommandDatabase.Connection = SqlConnectionDatabase;
                        SqlCommandDatabase.CommandType = CommandType.Text;

                        string commandText = "";

                        //Choose the database table to use and which row and column of the table that are seen of all of the rows and columns in that table			
                        commandText = "SELECT ColorCodeID FROM ColorCode WHERE Active = 'True' AND Name = @Name";
                        SqlCommandDatabase.Parameters.AddWithValue("@Name", toolStripComboBoxColorCode.Text);

                        SqlCommandDatabase.CommandText = string.Format(commandText, Name);
                        SqlConnectionDatabase.Open();
                        sqlDataReader = SqlCommandDatabase.ExecuteReader();
                        if (sqlDataReader.HasRows)
                        {
                            sqlDataReader.Read();
                            dataGridViewCustomer.CurrentRow.Cells["ColorCodeID"].Value = Convert.ToInt64(sqlDataReader["ColorCodeID"].ToString());
                        }
                    }
                    //If connecting to the server does not work, an SqlException will be thrown.
                    //The exception thrown contains a ExceptionMessage that we use to show in out error message
                    catch (SqlException exceptionMessage)
                    {
                        //The standard error message
                        SqlExceptionError(exceptionMessage);
                        // After a lookup error nothing is saved and the row keeps its colors.
                        return;
                    }
                    finally
                    {
                        SqlConnectionDatabase.Close();
                    }
                }
                else
                    dataGridViewCustomer.CurrentRow.Cells["ColorCodeID"].Value = -1; //Standard = nothing
                
                // The save comes before recoloring so the stored ID and the painted row agree;
                // hiding the menu follows.
                SaveColorCodeToCustomer(dataGridViewCustomer.CurrentRow);

                SetColorOfRow(dataGridViewCustomer.CurrentRow);

                contextMenuStripCustomerList.Hide();
            }
        }
        /// <summary>
        /// Paints every cell of a row. If the ColorCodeID cell is null, nothing changes. An
        /// inactivated row turns grey and skips all per-column colors. Otherwise the row's default
        /// colors come from its color code in the database, or black on white when it has none.
        /// Each cell may then get its column's custom color, and any cell that does not takes the
        /// row colors.
        /// </summary>
        void SetColorOfRow(DataGridViewRow row)
        {
            bool BNew = true;
            Color BForeColor = Color.Black;
            Color BBackColor = Color.White;

            if (row.Cells["ColorCodeID"].Value != null)
            {
                // BNew is true, so this branch is for rows whose Inactivated value is true.
                if (Convert.ToBoolean(row.Cells["Inactivated"].Value) == BNew)
                {
                    foreach (DataGridViewCell DataGridViewCell in row.Cells)
                    {
                        BForeColor = Color.FromArgb(50, 50, 50);
                        DataGridViewCell.Style.ForeColor = BForeColor;
                        BBackColor = Color.FromArgb(200, 200, 200);
                        DataGridViewCell.Style.BackColor = BBackColor;
                    }
                    return;
                }
                else if (row.Cells["ColorCodeID"].Value.ToString() != "" && row.Cells["ColorCodeID"].Value.ToString() != "-1")
                {
                    SqlConnection SqlConnectionDatabase = new SqlConnection();
                    SqlConnectionDatabase = ConnectToDatabase(databaseConnection2);
                    try
                    {
                        SqlCommand SqlCommandDatabase = new SqlCommand();
                        SqlCommandDatabase.Connection = SqlConnectionDatabase;
                        SqlCommandDatabase.CommandType = CommandType.Text;

                        string commandText = "";

                        //Choose the database table to use and which row and column of the table that are seen of all of the rows and columns in that table			
                        commandText = "SELECT " +
                                             "ColorCode.ForeColorA," +
                                             "ColorCode.ForeColorR," +
                                             "ColorCode.ForeColorG," +
                                             "ColorCode.ForeColorB," +
                                             "ColorCode.BackColorA," +
                                             "ColorCode.BackColorR," +
                                             "ColorCode.BackColorG," +
                                             "ColorCode.BackColorB " +
                                             "FROM ColorCode " +
                                             "WHERE ColorCodeID = @ColorCodeID";
                        SqlCommandDatabase.Parameters.AddWithValue("@ColorCodeID", row.Cells["ColorCodeID"].Value.ToString());


                        SqlCommandDatabase.CommandText = string.Format(commandText, Name);
                        SqlConnectionDatabase.Open();
                        SqlDataReader sqlDataReader = SqlCommandDatabase.ExecuteReader();
                        if (sqlDataReader.HasRows)
                        {
                            sqlDataReader.Read();
                            // Color.FromArgb throws ArgumentException for any component outside 0
                            // to 255, and only SqlException is caught here.
                            BForeColor = Color.FromArgb(Convert.ToInt32(sqlDataReader["ForeColorA"].ToString()), Convert.ToInt32(sqlDataReader["ForeColorR"].ToString()), Convert.ToInt32(sqlDataReader["ForeColorG"].ToString()), Convert.ToInt32(sqlDataReader["ForeColorB"].ToString()));
                            BBackColor = Color.FromArgb(Convert.ToInt32(sqlDataReader["BackColorA"].ToString()), Convert.ToInt32(sqlDataReader["BackColorR"].ToString()), Convert.ToInt32(sqlDataReader["BackColorG"].ToString()), Convert.ToInt32(sqlDataReader["BackColorB"].ToString()));

                        }
                    }
                    //If connecting to the server does not work, an SqlException will be thrown.
                    //The exception thrown contains a ExceptionMessage that we use to show in out error message
                    catch (SqlException exceptionMessage)
                    {
                        //The standard error message
                        SqlExceptionError(exceptionMessage);
                        return;
                    }
                    finally
                    {
                        SqlConnectionDatabase.Close();
                    }
                }


                // For each cell the matching customerTableColumn entry is found by column name;
                // the search stops at the first entry with an empty Name, so entries after it are
                // never checked.
                foreach (DataGridViewCell DataGridViewCell in row.Cells)
                {
                    bool done = false;
                    int i = 0;
                    for (i = 0; i < customerTableColumn.Length; i++)
                    {
                        if (dataGridViewCustomer.Columns[DataGridViewCell.ColumnIndex].Name.ToString() == customerTableColumn[i].Name)
                        {
                            if (customerTableColumn[i].CustomColor == true)
                            {
                                //If we want the custom color to be used, we first check that the color is not the standard white
                                Color white = Color.FromName("White");
                                // Color equality also compares whether a color is named, so a
                                // BackColor built from ARGB 255,255,255 does not equal the named
                                // White and still counts as custom.
                                if (customerTableColumn[i].BackColor != white)
                                {
                                    //If the cell is a checkbox, the background color is changed if the value is true
                                    if (DataGridViewCell.GetType().ToString().Contains("CheckBox"))
                                    {
                                        if (DataGridViewCell.Value.ToString().ToLower() == "true")
                                        {
                                         TempText("---CheckBox");
                                            DataGridViewCell.Style.ForeColor = SetBlackOrWhiteColor(customerTableColumn[i].BackColor);
                                            DataGridViewCell.Style.BackColor = customerTableColumn[i].BackColor;
                                            done = true;
                                            break;
                                        }
                                    }

                                    //If the cell is a (from-to)date-editing cell, the background color is changed if the value is at the current date
                                    else if (DataGridViewCell.GetType().ToString().Contains("TextBox") && (customerTableColumn[i].Name.Contains("ListDateTime") || customerTableColumn[i].Name.Contains("ListTime")) && (row.Cells["ListDateTimeFrom"].Value.ToString() != "" || row.Cells["ListDateTimeTo"].Value.ToString() != "" || row.Cells["ListTimeFrom"].Value.ToString() != "" || row.Cells["ListTimeTo"].Value.ToString() != ""))
                                    {
                                        // Any missing bound is replaced with a far-off value (now
                                        // minus 200 years for a start, now plus 300 years for an
                                        // end) so it never limits the window.
                                        DateTime dateTimeFrom = new DateTime();
                                        DateTime dateTimeTo = new DateTime();

                                        DateTime timeFrom = new DateTime();
                                        DateTime timeTo = new DateTime();

                                        if (row.Cells["ListDateTimeFrom"].Value.ToString() != "")
                                            dateTimeFrom = Convert.ToDateTime(row.Cells["ListDateTimeFrom"].Value.ToString());
                                        else
                                        {
                                            DateTime nowTemp = DateTime.Now;
                                            dateTimeFrom = nowTemp.AddYears(-200);
                                        }
                                        if (row.Cells["ListDateTimeTo"].Value.ToString() != "")
                                            dateTimeTo = Convert.ToDateTime(row.Cells["ListDateTimeTo"].Value.ToString());
                                        else
                                        {
                                            DateTime nowTemp = DateTime.Now;
                                            dateTimeTo = nowTemp.AddYears(300);
                                        }

                                        // timeFrom and timeTo are compared below to the full
                                        // current date and time, not just its time of day, so
                                        // their date parts take part in the check.
                                        if (row.Cells["ListTimeFrom"].Value.ToString() != "")
                                            timeFrom = Convert.ToDateTime(row.Cells["ListTimeFrom"].Value.ToString());
                                        else
                                        {
                                            DateTime nowTemp = DateTime.Now;
                                            timeFrom = nowTemp.AddYears(-200);
                                        }
                                        if (row.Cells["ListTimeTo"].Value.ToString() != "")
                                            timeTo = Convert.ToDateTime(row.Cells["ListTimeTo"].Value.ToString());
                                        else
                                        {
                                            DateTime nowTemp = DateTime.Now;
                                            timeTo = nowTemp.AddYears(300);
                                        }

                                        // If both a date bound and a time bound are set, the
                                        // current moment must fall inside both windows; otherwise
                                        // only the group that has a value is checked. For example,
                                        // ListDateTimeFrom set to an earlier day with everything
                                        // else empty gives dateTimeTo = now + 300 years and only
                                        // the date test, which passes.
                                        if ((row.Cells["ListDateTimeFrom"].Value.ToString() != "" || row.Cells["ListDateTimeTo"].Value.ToString() != "") && (row.Cells["ListTimeFrom"].Value.ToString() != "" || row.Cells["ListTimeTo"].Value.ToString() != ""))
                                        {
                                            if (dateTimeFrom <= DateTime.Now && dateTimeTo >= DateTime.Now && timeFrom <= DateTime.Now && timeTo >= DateTime.Now)
                                                done = true;
                                        }
                                        else
                                        {
                                            if (row.Cells["ListDateTimeFrom"].Value.ToString() != "" || row.Cells["ListDateTimeTo"].Value.ToString() != "")
                                            {
                                                if (dateTimeFrom <= DateTime.Now && dateTimeTo >= DateTime.Now)
                                                    done = true;
                                            }
                                            else if (row.Cells["ListTimeFrom"].Value.ToString() != "" || row.Cells["ListTimeTo"].Value.ToString() != "")
                                            {
                                                if (timeFrom <= DateTime.Now && timeTo >= DateTime.Now)
                                                    done = true;
                                            }
                                        }

                                        // Only a window that contains the current moment colors
                                        // the cell with the column's color, using the text color
                                        // SetBlackOrWhiteColor picks for that background;
                                        // otherwise done stays false and the row colors apply.
                                        if (done == true)
                                        {
                                            DataGridViewCell.Style.ForeColor = SetBlackOrWhiteColor(customerTableColumn[i].BackColor);
                                            DataGridViewCell.Style.BackColor = customerTableColumn[i].BackColor;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        // The search for the cell's column ends at the first entry with an empty
                        // Name.
                        if (customerTableColumn[i].Name == "")
                            break;
                    }

                    //If the cell did not get a custom color above, it is set to the color of the row
                    if (done == false)
                    {
                        // Cells with no column color take the row's code colors, or black on white
                        // when the row has no color code.
                        DataGridViewCell.Style.ForeColor = BForeColor;
                        DataGridViewCell.Style.BackColor = BBackColor;
                    }
                }
            }
        }
   
    }
}
