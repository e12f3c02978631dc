/*
 * Edits the active rows of one database table through a form with a list and up to three
 * configurable fields, plus a few nested data-holder classes. The table, its ID column, each
 * column's name and DataType, the reference tables and currentID are shared fields that every
 * query here builds on. Picking a list item runs SelectStandardList, then
 * LoadSelectedStandardList, then StandardListSaved, which fills the fields and sets currentID.
 * Deleting checks every reference table, optionally asks for confirmation, marks the row inactive,
 * then reloads the list, logs the deletion and clears the form. The file also saves and restores
 * the window geometry in a small binary file, lays out controls on resize, normalises field input
 * when a field loses focus, and sets the captions for the chosen language.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class StandardList : Form
    {
        //#################################################### Objects ####################################################




        #region Disable components
        #endregion

        
        //########################################### Multiple usage components ############################################



        


        //################################################## StandardList ##################################################
        //********************************************** StandardListDelete() ***********************************************
        // Delete selected Column
        private void StandardListDelete()
        {

            // Nothing happens unless a row is loaded; StandardListClear sets currentID to "" after
            // every delete or clear, so a second press does nothing.
            if (!String.IsNullOrEmpty(currentID))
            {
                SqlConnection sqlConnection1 = new SqlConnection();

                // The new SqlConnection is replaced by the one ConnectToDatabase returns. This
                // single connection is opened and closed once per query below. Each finally closes
                // it, so the next Open in the loop or in the update step starts from a closed
                // connection.
                sqlConnection1 = ConnectToDatabase(databaseConnection2);

                ProcessStart();

                // Check if the internal column is used before delete is allowed
                #region Check if the internal column is used before delete is allowed

                for (Int16 i = 0; i < referenceTable.Length; i++)
                {
                    // Each referenceTable entry is a table that refers to this one through a
                    // column with the same name as tableNameID. A single active match there blocks
                    // the delete. A return inside this try still runs the finally, so the
                    // connection is closed before the method leaves.
                    try
                    {
                        SqlCommand sqlCommand1 = new SqlCommand();             // SqlCommand to store a SQL statement string

                        sqlCommand1.Connection = sqlConnection1;       // Set sqlCommand to the sqlConnection
                        sqlCommand1.CommandType = CommandType.Text;

                        String sqlString = "";

                        // TOP 1 is enough because only the existence of a referencing row matters.
                        // The ID goes in as a parameter, while the table and column names are
                        // joined into the text.
                        sqlString = "SELECT TOP 1 " + tableNameID + " FROM " + referenceTable[i] + " WHERE  Active = 'True' AND " + tableNameID + " = @currentID";  // Set up SQL statement

                        sqlCommand1.CommandText = String.Format(sqlString, this.Name);        // Execute SQL string and set to CommandText - Set what form that use the SQL statement
                        sqlCommand1.Parameters.AddWithValue("@currentID", currentID);

                        sqlConnection1.Open();

                        SqlDataReader sqlDataReader1 = sqlCommand1.ExecuteReader();          // Store the executed sqlCommand in the sqlDataReader

                        // Example: with two reference tables where only the second holds an active
                        // row with this ID, the first pass finds no rows, the second finds one,
                        // and the method returns before any UPDATE is run.
                        if (sqlDataReader1.HasRows)
                        {
                            sqlDataReader1.Read();

                            String selectedID = sqlDataReader1[tableNameID].ToString();

                            // The return below skips the ProcessStop at the end of the method, so
                            // the ProcessStart above is balanced here before the message box
                            // opens.
                            ProcessStop();

                            String messageString = "";

                            // The language code picks the text; en, no, de and fi each have a
                            // branch, and every other code gets the last one.
                            if (selectedLanguage == "en")
                            {
                                messageString = "The object can not be deleted because it is used by another data type.";
                            }
                            else if (selectedLanguage == "no")
                            {
                                messageString = "Objektet kan ikke slettes fordi det brukes av en annen datatype.";
                            }
                            else if (selectedLanguage == "de")
                            {
                                messageString = "Objektet kan ikke slettes, fordi det bruges af en anden datatype.";
                            }
                            else if (selectedLanguage == "fi")
                            {
                                messageString = "Objektia ei voi poistaa, koska sitä käytetään toisen tietotyypin avulla.";
                            }
                            else
                            {
                                messageString = "Objektet kan inte tas bort eftersom den används av en annan datatyp.";
                            }

                            MessageBox.Show(messageString, GetMessageTitle(messageString), MessageBoxButtons.OK, MessageBoxIcon.Information);

                            return;
                        }
                    }
                    catch (SqlException ex2)
                    {
                        // The error is reported and the whole delete is abandoned, so a failed
                        // reference check never leads to the update.
                        SqlExceptionError(ex2);
                        return;
                    }
                    finally
                    {
                        sqlConnection1.Close();
                    }
                }
                #endregion

                // The confirmation is asked only when boolMessageDelete is true. ProcessStop
                // before the dialog and ProcessStart after a Yes keep the busy state off while the
                // user decides.
                if (boolMessageDelete == true)
                {
                    ProcessStop();

                    // Do you really want to delete the selected item?
                    String messageString = "";

                    if (selectedLanguage == "en")
                    {
                        messageString = "Do you want to delete selected " + tableText + "?";
                    }
                    else if (selectedLanguage == "no")
                    {
                        messageString = "Ønsker du å slette valgt " + tableText + "?";
                    }
                    else if (selectedLanguage == "de")
                    {
                        messageString = "Vil du slette valgt " + tableText + "?";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        messageString = "Haluatko poistaa valitun " + tableText + "?";
                    }
                    else
                    {
                        messageString = "Vill du ta bort vald " + tableText + "?";
                    }

                    // Answering No leaves the row untouched; the busy state was already stopped
                    // above.
                    if (MessageBox.Show(this, messageString, GetMessageTitle(messageString), MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.No)
                    {
                        return;
                    }

                    ProcessStart();
                }

                try
                {
                    SqlCommand sqlCommand1 = new SqlCommand();  // SqlCommand to store a SQL statement string

                    sqlCommand1.Connection = sqlConnection1;    // Set sqlCommand to the sqlConnection
                    sqlCommand1.CommandType = CommandType.Text;

                    String sqlString = "";
                    // The row is not removed. Active is set to 'False', and every query in this
                    // file filters on Active = 'True', so the row vanishes from the list, from
                    // loading and from the existence check. The modification time comes from
                    // ConvertToSqlDateTime(DateTime.Now) and is joined into the text.
                    sqlString = "UPDATE " + tableName + " SET Active = 'False', UserModified = @userModified, DateModified = '" + ConvertToSqlDateTime(DateTime.Now) + "'  WHERE " + tableNameID + " = @currentID";  // Set up SQL statement

                    sqlCommand1.CommandText = String.Format(sqlString, this.Name);   // Execute SQL string and set to CommandText - Set what form that use the SQL statement
                    // A null user name is stored as an empty string.
                    sqlCommand1.Parameters.AddWithValue("@userModified", loggedInUser.UserName ?? "");
                    sqlCommand1.Parameters.AddWithValue("@currentID", currentID);

                    sqlConnection1.Open();

                    // The affected row count is not checked, so an ID that matches no row raises
                    // no error.
                    int result = sqlCommand1.ExecuteNonQuery();       // Execute SQL string
                }
                catch (SqlException ex2)
                {
                    // On failure the method returns before the list refresh, logging and clearing,
                    // so the form still shows the row.
                    SqlExceptionError(ex2);
                    return;
                }
                finally
                {
                    sqlConnection1.Close();
                }

                // The list is reloaded first so the inactive row disappears. The log entry uses
                // currentID before StandardListClear empties it, so these two calls must keep this
                // order.
                UpdateStandardListList();

                InsertLogEntry(SqlTransactionType.Delete, tableName, currentID);

                StandardListClear();

                ProcessStop();
            }
        }
        //************************************************* StandardListClear() *************************************************
        // Shows/creates blank values (empty textbox, checkboxes etc.) for Column attributes
        private void StandardListClear()
        {
            // The text boxes and check boxes are emptied, but their colours are left as they are.
            textBoxColumn1.Text = "";
            textBoxColumn2.Text = "";
            textBoxColumn3.Text = "";

            checkBoxColumn2.Checked = false;
            checkBoxColumn3.Checked = false;

            // All three buttons are disabled because no row is loaded and nothing has been typed
            // yet.
            buttonSaveNew.Enabled = false;
            buttonSaveChanges.Enabled = false;
            buttonDelete.Enabled = false;

            // An empty currentID makes StandardListDelete do nothing and makes StandardListSaved
            // disable Delete.
            currentID = "";
        }
        //*********************************************** SelectStandardList() **********************************************
        // Finds selected row in listView
        private void SelectStandardList()
        {

            // n is declared outside the loop so that its value after the loop says which item was
            // found.
            Int32 n;
            if (0 < listView.Items.Count)
            {
                // The loop stops at the first selected item, so with several items selected the
                // one with the lowest index is loaded.
                for (n = 0; n < listView.Items.Count; n++)
                {
                    if (listView.Items[n].Selected == true)
                    {
                        break;
                    }
                }

                // n equal to Count means no item is selected, and nothing is loaded.
                if (n == listView.Items.Count)
                {
                    return;
                }

                // The list text is turned into a WHERE condition for LoadSelectedStandardList. For
                // Double columns a comma becomes a period, so an item "12,5" gives columnName1 =
                // '12.5'.
                if (columnType1 == DataType.Double)
                {
                    LoadSelectedStandardList(columnName1 + " = '" + listView.Items[n].Text.Replace(",", ".").Replace("'", "''") + "'");
                }
                else
                {
                    // Single quotes are doubled to stay inside the SQL literal, so O'Hara becomes
                    // 'O''Hara'.
                    LoadSelectedStandardList(columnName1 + " = '" + listView.Items[n].Text.Replace("'", "''") + "'");
                }
            }
        }
        //******************************************** LoadSelectedStandardList() *******************************************
        // Loads all column attributes into textboxes, checkboxes etc. on the form
        private void LoadSelectedStandardList(String sqlString)
        {
            // Delete is enabled before the query; StandardListSaved at the end sets it again from
            // currentID.
            buttonDelete.Enabled = true;

            SqlConnection sqlConnection1 = new SqlConnection();

            sqlConnection1 = ConnectToDatabase(databaseConnection2);

            ProcessStart();

            String columnNameString1 = "";
            String columnNameString2 = "";
            String columnNameString3 = "";

            // Only columns whose type is not None are added to the SELECT list, so a disabled
            // column may be missing from the table altogether.
            if (columnType1 != DataType.None) { columnNameString1 = ", " + columnName1; }
            if (columnType2 != DataType.None) { columnNameString2 = ", " + columnName2; }
            if (columnType3 != DataType.None) { columnNameString3 = ", " + columnName3; }

            try
            {
                SqlCommand sqlCommand1 = new SqlCommand();             // SqlCommand to store a SQL statement string

                sqlCommand1.Connection = sqlConnection1;       // Set sqlCommand to the sqlConnection
                sqlCommand1.CommandType = CommandType.Text;

                String sqlString2 = "";

                // The caller's condition is appended after the Active filter. Example: with ID
                // column Id, columns A and B, and column 3 of type None, the text becomes SELECT
                // Id, A, B FROM the table WHERE Active = 'True' AND followed by the condition.
                sqlString2 = "SELECT " + tableNameID + columnNameString1 + columnNameString2 + columnNameString3 + " FROM " + tableName + " WHERE  Active = 'True' AND " + sqlString;  // Set up SQL statement

                sqlCommand1.CommandText = String.Format(sqlString2, this.Name);        // Execute SQL string and set to CommandText - Set what form that use the SQL statement

                sqlConnection1.Open();

                SqlDataReader sqlDataReader1 = sqlCommand1.ExecuteReader();          // Store the executed sqlCommand in the sqlDataReader

                if (sqlDataReader1.HasRows)
                {
                    // Only the first row is read; if several active rows match, the first one
                    // returned is shown.
                    sqlDataReader1.Read();

                    // currentID comes from this row and is the key that StandardListDelete later
                    // uses.
                    currentID = sqlDataReader1[tableNameID].ToString();

                    // Column 1 always goes to a text box. Columns 2 and 3 go to their check box
                    // when their type is Boolean, and to their text box otherwise. The control of
                    // a None column keeps its old value.
                    if (columnType1 != DataType.None)
                    {
                        textBoxColumn1.Text = sqlDataReader1[columnName1].ToString();
                    }

                    if (columnType2 != DataType.None)
                    {
                        if (columnType2 != DataType.Boolean)
                        {
                            textBoxColumn2.Text = sqlDataReader1[columnName2].ToString();
                        }
                        else
                        {
                            // The stored value is turned to text and parsed with
                            // Convert.ToBoolean, which accepts True or False in any letter case.
                            checkBoxColumn2.Checked = Convert.ToBoolean(sqlDataReader1[columnName2].ToString());
                        }
                    }

                    if (columnType3 != DataType.None)
                    {
                        if (columnType3 != DataType.Boolean)
                        {
                            textBoxColumn3.Text = sqlDataReader1[columnName3].ToString();
                        }
                        else
                        {
                            checkBoxColumn3.Checked = Convert.ToBoolean(sqlDataReader1[columnName3].ToString());
                        }
                    }
                }
                else
                {
                    // When no row matches, currentID keeps its previous value and the fields are
                    // left as they were.
                    MessageBox.Show("Could not find the selected Column", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (SqlException ex2)
            {
                // A database error returns at once, so the colours and buttons are not reset by
                // StandardListSaved.
                SqlExceptionError(ex2);
                return;
            }
            finally
            {
                sqlConnection1.Close();
            }

            // The freshly loaded values count as unchanged, so they are shown in the saved colour
            // and both save buttons are disabled.
            StandardListSaved();

            ProcessStop();
        }
        //*********************************************** StandardListSaved() ***********************************************
        // Changes the colour of the texts to the saved colour, which indicates that nothing is changed
        private void StandardListSaved()
        {
            // Every field goes back to the saved colour; ValidateTextBoxChange and
            // ValidateCheckBoxChange switch a field to colorChangedText when the user edits it.
            textBoxColumn1.ForeColor = colorSavedText;
            textBoxColumn2.ForeColor = colorSavedText;
            textBoxColumn3.ForeColor = colorSavedText;

            checkBoxColumn2.ForeColor = colorSavedText;
            checkBoxColumn3.ForeColor = colorSavedText;

            buttonSaveNew.Enabled = false;
            buttonSaveChanges.Enabled = false;

            // Delete stays available only while a row is loaded.
            if (currentID == "")
            {
                buttonDelete.Enabled = false;
            }
            else
            {
                buttonDelete.Enabled = true;
            }
        }
        //******************************************** UpdateStandardListList() *********************************************
        // Updates the Column list
        private void UpdateStandardListList()
        {
            // The list is emptied before the query, so if the query fails the list stays empty.
            listView.Items.Clear();

            SqlConnection sqlConnection1 = new SqlConnection();

            sqlConnection1 = ConnectToDatabase(databaseConnection2);

            ProcessStart();

            try
            {
                SqlCommand sqlCommand1 = new SqlCommand();             // SqlCommand to store a SQL statement string

                sqlCommand1.Connection = sqlConnection1;       // Set sqlCommand to the sqlConnection
                sqlCommand1.CommandType = CommandType.Text;

                String sqlString = "";

                // Only column 1 is fetched. The database does the ascending sort, so the list
                // order follows the server's ordering of that column.
                sqlString = "SELECT " + columnName1 + " FROM " + tableName + " WHERE Active = 'True' ORDER BY " + columnName1 + " ASC";  // Set up SQL statement

                sqlCommand1.CommandText = String.Format(sqlString, this.Name);        // Execute SQL string and set to CommandText - Set what form that use the SQL statement

                sqlConnection1.Open();

                SqlDataReader sqlDataReader1 = sqlCommand1.ExecuteReader();          // Store the executed sqlCommand in the sqlDataReader

                if (sqlDataReader1.HasRows)
                {
                    while (sqlDataReader1.Read())
                    {
                        // Each value is passed on in result order.
                        StandardListAddItem(sqlDataReader1[columnName1].ToString());
                    }
                }
            }
            catch (SqlException ex2)
            {
                SqlExceptionError(ex2);
                return;
            }
            finally
            {
                sqlConnection1.Close();
            }

            ProcessStop();
        }
        //****************************************** CheckIfExistStandardList() *******************************************
        // Check if entered Column already exist in the database
        private bool CheckIfExistStandardList(String sqlString)
        {
            // Callers pass a WHERE condition in the same form that SelectStandardList builds for
            // LoadSelectedStandardList.
            SqlConnection sqlConnection1 = new SqlConnection();

            sqlConnection1 = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand sqlCommand1 = new SqlCommand();             // SqlCommand to store a SQL statement string

                sqlCommand1.Connection = sqlConnection1;       // Set sqlCommand to the sqlConnection
                sqlCommand1.CommandType = CommandType.Text;

                String sqlString2 = "";

                sqlString2 = "SELECT " + columnName1 + " FROM " + tableName + " WHERE Active = 'True' AND " + sqlString;  // Set up SQL statement

                sqlCommand1.CommandText = String.Format(sqlString2, this.Name);        // Execute SQL string and set to CommandText - Set what form that use the SQL statement

                sqlConnection1.Open();

                SqlDataReader sqlDataReader1 = sqlCommand1.ExecuteReader();          // Store the executed sqlCommand in the sqlDataReader

                // Any active row matching the condition makes the result true.
                if (sqlDataReader1.HasRows)
                {
                    sqlDataReader1.Read();

                    String columnName = sqlDataReader1[columnName1].ToString();

                    // The connection is closed before each return and again in finally; calling
                    // Close on a closed SqlConnection does nothing.
                    sqlConnection1.Close();

                    return true;
                }

                sqlConnection1.Close();

                return false;
            }
            catch (SqlException ex2)
            {
                // A database error is reported and then read as "does not exist", so the caller
                // cannot tell it apart from no match.
                SqlExceptionError(ex2);

                return false;
            }
            finally
            {
                sqlConnection1.Close();
            }
        }
        //******************************************** SaveStandardListForm() *********************************************
        // Save form position and size for next start
        private bool SaveStandardListForm()
        {
            BinaryWriter binWriter;
            FileStream fileStream = null;
            Int32 attempt = 0;
            // The file is retried up to maxSaveAttempts times, with a pause after each failure. If
            // maxSaveAttempts is 0 the loop never runs and false is returned.
            while (attempt < maxSaveAttempts)
            {
                try
                {
                    // FileMode.Create replaces any earlier file, so a save always starts from an
                    // empty file.
                    fileStream = new FileStream(formDirectory + "StndLst.frm", FileMode.Create);
                    binWriter = new BinaryWriter(fileStream);

                    // The layout is a marker string followed by five numbers, each written as a
                    // length-prefixed string. LoadStandardListForm reads them back in exactly this
                    // order, so both methods must change together.
                    binWriter.Write("StndLst");               // Save filetype for recognition
                    binWriter.Write(this.Location.X.ToString());
                    binWriter.Write(this.Location.Y.ToString());
                    binWriter.Write(this.Size.Width.ToString());
                    binWriter.Write(this.Size.Height.ToString());
                    binWriter.Write(this.columnHeaderName.Width.ToString());

                    fileStream.Close();

                    return true;
                }
                catch (Exception)
                {
                    // Close the file and try again
                    try
                    {
                        // If the FileStream constructor threw, fileStream is still null or the
                        // previous stream. The resulting exception is swallowed here, so the retry
                        // goes ahead anyway.
                        fileStream.Close();
                    }
                    catch (Exception) { }

                    // The pause comes only after a failed attempt. A success returns at once, so
                    // there are at most maxSaveAttempts pauses.
                    System.Threading.Thread.Sleep(timeBetweenSaveLoad);
                }
                attempt = attempt + 1;
            }

            // Close the file
            try
            {
                // After every attempt has failed, the last stream is closed once more; a null or
                // already closed stream is ignored.
                fileStream.Close();
            }
            catch (Exception) { }

            return false;
        }
        //******************************************** LoadStandardListForm() *********************************************
        // Load form position and size from last start
        private bool LoadStandardListForm()
        {
            BinaryReader binReader;
            FileStream fileStream = null;
            Int32 attempt = 0;
            while (attempt < maxLoadAttempts)
            {
                try
                {
                    // The file is opened read-only.
                    fileStream = new FileStream(formDirectory + "StndLst.frm", FileMode.Open, FileAccess.Read);
                    binReader = new BinaryReader(fileStream);

                    // The marker is read only to move past it; its value is not compared.
                    binReader.ReadString();       // Recognise filetype
                    // Each value must fit Convert.ToInt16, from -32768 to 32767. Text that is not
                    // a number or lies out of range throws, is caught below and leads to a retry.
                    this.Location = new System.Drawing.Point(Convert.ToInt16(binReader.ReadString()), Convert.ToInt16(binReader.ReadString()));
                    this.Size = new Size(new System.Drawing.Point(Convert.ToInt16(binReader.ReadString()), Convert.ToInt16(binReader.ReadString())));
                    this.columnHeaderName.Width = Convert.ToInt16(binReader.ReadString());

                    fileStream.Close();

                    return true;
                }
                catch (Exception e1)
                {
                    // Close the file and try again
                    try
                    {
                        fileStream.Close();
                    }
                    catch (Exception) { }

                    // Break if no file is found
                    if (e1 is FileNotFoundException)
                    {
                        return false;
                    }

                    System.Threading.Thread.Sleep(timeBetweenSaveLoad);
                }
                attempt = attempt + 1;
            }

            return false;
        }
        //**************************************************************************************
        //************************************* Auto resize ************************************
        //**************************************************************************************
        // Auto resize the form when the form size has changed
        private void StandardListResizeForm()
        {
            Int32 buttonMargin;
            Int32 columnMargin;

            Int32 columnMargin1;
            Int32 columnMargin2;
            Int32 columnMargin3;

            // buttonMargin is the horizontal room beyond the design width of 445 scaled. Example:
            // ratio 1, extra 0 and width 645 give 200. The buttons move to x = 331 + 200 = 531,
            // the list grows to 150 + 100 = 250, and the fields start at 269 + 100 = 369. A form
            // narrower than the design width makes the margin negative.
            buttonMargin = (Size.Width - Convert.ToInt32(445.0 * autoScaleRatioX) - Convert.ToInt32((double)(0.5 * autoScaleExtraX)));
            // columnMargin is the vertical room beyond the design height of 309 scaled. Only the
            // Close button, the list height and a multiline third field use it.
            columnMargin = (Size.Height - Convert.ToInt32(309.0 * autoScaleRatioY) - Convert.ToInt32((double)(0.5 * autoScaleExtraY)));

            #region Margin calculations for columns
            // All three fields share one width formula of 118 scaled plus half the horizontal
            // margin. In the example above that is 218, before each field's own cap below.
            columnMargin1 = Convert.ToInt32(118 * autoScaleRatioX) + (buttonMargin / 2);
            columnMargin2 = Convert.ToInt32(118 * autoScaleRatioX) + (buttonMargin / 2);
            columnMargin3 = Convert.ToInt32(118 * autoScaleRatioX) + (buttonMargin / 2);

            // Each field is capped by its own maximum width, so a very wide form stops widening
            // the fields, while the list and buttons keep moving.
            if (columnMargin1 > columnMaxWidth1) { columnMargin1 = columnMaxWidth1; }             // Max width for textBoxColumn1
            if (columnMargin2 > columnMaxWidth2) { columnMargin2 = columnMaxWidth2; }             // Max width for textBoxColumn2
            if (columnMargin3 > columnMaxWidth3) { columnMargin3 = columnMaxWidth3; }             // Max width for textBoxColumn3
            #endregion

            // The action buttons shift by the full horizontal margin and keep fixed scaled
            // heights, so they stay pinned to the right edge.
            buttonSaveNew.Location = new System.Drawing.Point(Convert.ToInt32(331 * autoScaleRatioX) + buttonMargin, Convert.ToInt32(12 * autoScaleRatioY));
            buttonSaveChanges.Location = new System.Drawing.Point(Convert.ToInt32(331 * autoScaleRatioX) + buttonMargin, Convert.ToInt32(41 * autoScaleRatioY));
            buttonDelete.Location = new System.Drawing.Point(Convert.ToInt32(331 * autoScaleRatioX) + buttonMargin, Convert.ToInt32(70 * autoScaleRatioY));
            buttonClear.Location = new System.Drawing.Point(Convert.ToInt32(331 * autoScaleRatioX) + buttonMargin, Convert.ToInt32(99 * autoScaleRatioY));

            // Close also moves down by columnMargin, so it stays at the bottom right corner.
            buttonClose.Location = new System.Drawing.Point(Convert.ToInt32(331 * autoScaleRatioX) + buttonMargin, Convert.ToInt32(236 * autoScaleRatioY) + columnMargin);

            // The list takes half of the extra width and all of the extra height.
            listView.Size = new Size(new System.Drawing.Point(Convert.ToInt32(150 * autoScaleRatioX) + (buttonMargin / 2), Convert.ToInt32(247 * autoScaleRatioY) + columnMargin));

            // Labels, fields and check boxes shift by the same half margin the list grows by, so
            // they stay just right of the list. The integer division drops a remainder, so a
            // margin of 201 shifts them by 100.
            labelColumn1.Location = new System.Drawing.Point(Convert.ToInt32(168 * autoScaleRatioX) + (buttonMargin / 2), Convert.ToInt32(149 * autoScaleRatioY));
            textBoxColumn1.Location = new System.Drawing.Point(Convert.ToInt32(269 * autoScaleRatioX) + (buttonMargin / 2), Convert.ToInt32(149 * autoScaleRatioY));
            // The first two fields keep an unscaled height of 20 pixels.
            textBoxColumn1.Size = new Size(new System.Drawing.Point(columnMargin1, 20));

            labelColumn2.Location = new System.Drawing.Point(Convert.ToInt32(168 * autoScaleRatioX) + (buttonMargin / 2), Convert.ToInt32(175 * autoScaleRatioY));
            textBoxColumn2.Location = new System.Drawing.Point(Convert.ToInt32(269 * autoScaleRatioX) + (buttonMargin / 2), Convert.ToInt32(172 * autoScaleRatioY));
            textBoxColumn2.Size = new Size(new System.Drawing.Point(columnMargin2, 20));

            labelColumn3.Location = new System.Drawing.Point(Convert.ToInt32(168 * autoScaleRatioX) + (buttonMargin / 2), Convert.ToInt32(201 * autoScaleRatioY));
            textBoxColumn3.Location = new System.Drawing.Point(Convert.ToInt32(269 * autoScaleRatioX) + (buttonMargin / 2), Convert.ToInt32(198 * autoScaleRatioY));
            checkBoxColumn2.Location = new System.Drawing.Point(Convert.ToInt32(176 * autoScaleRatioX) + (buttonMargin / 2), Convert.ToInt32(174 * autoScaleRatioY));
            checkBoxColumn3.Location = new System.Drawing.Point(Convert.ToInt32(176 * autoScaleRatioX) + (buttonMargin / 2), Convert.ToInt32(200 * autoScaleRatioY));

            // Only a multiline third field grows in height with the form; a single-line one stays
            // at 20 scaled.
            if (textBoxColumn3.Multiline == false)
            {
                textBoxColumn3.Size = new Size(new System.Drawing.Point(columnMargin3, Convert.ToInt32(20 * autoScaleRatioY)));
            }
            else
            {
                textBoxColumn3.Size = new Size(new System.Drawing.Point(columnMargin3, Convert.ToInt32(20 * autoScaleRatioY) + columnMargin));
            }
        }
        //**************************************************************************************
        //************************************ After textBoxes update **************************
        //**************************************************************************************
        //********************************************* ValidateTextBoxChange() *******************************************
        // Validate changes
        private void ValidateTextBoxChange(TextBox textBox)
        {

            // Only a change made while the box has focus is marked, so text written by code while
            // focus is on another control keeps the saved colour.
            if (textBox.Focused == true)
            {
                textBox.ForeColor = colorChangedText;
            }
        }
        //****************************************** StandardList_SizeChanged() *****************************************
        // Executed on form size changed
        private void StandardList_SizeChanged(object sender, EventArgs e)
        {
            // Every size change recomputes the whole layout from the current form size.
            StandardListResizeForm();
        }
        //****************************************** textBoxColumn1_Leave() ******************************************
        // textBoxColumn1 validate data that the TextBox contain before exit the TextBox
        private void textBoxColumn1_Leave(object sender, EventArgs e)
        {
            // The text first goes through ProperSqlString. Int and Double columns are then
            // normalised against columnMaxValue1, which is converted to double for the Double
            // case. All other types get only the first step.
            textBoxColumn1.Text = ProperSqlString(textBoxColumn1.Text);

            switch (columnType1)
            {
                case DataType.Int:
                    textBoxColumn1.Text = GetIntFromString(textBoxColumn1.Text, false, columnMaxValue1);
                    break;

                case DataType.Double:
                    textBoxColumn1.Text = GetDoubleFromString(textBoxColumn1.Text, false, Convert.ToDouble(columnMaxValue1));
                    break;
            }
        }
        //****************************************** textBoxColumn2_Leave() ******************************************
        // textBoxColumn2 validate data that the textBox contain before exit the textBox
        private void textBoxColumn2_Leave(object sender, EventArgs e)
        {
            // Same steps as for column 1, checked against columnType2 and columnMaxValue2.
            textBoxColumn2.Text = ProperSqlString(textBoxColumn2.Text);

            switch (columnType2)
            {
                case DataType.Int:
                    textBoxColumn2.Text = GetIntFromString(textBoxColumn2.Text, false, columnMaxValue2);
                    break;

                case DataType.Double:
                    textBoxColumn2.Text = GetDoubleFromString(textBoxColumn2.Text, false, Convert.ToDouble(columnMaxValue2));
                    break;
            }
        }
        //****************************************** textBoxColumn3_Leave() ******************************************
        // textBoxColumn3 validate data that the textBox contain before exit the textBox
        private void textBoxColumn3_Leave(object sender, EventArgs e)
        {
            // Same steps as for column 1, checked against columnType3 and columnMaxValue3.
            textBoxColumn3.Text = ProperSqlString(textBoxColumn3.Text);

            switch (columnType3)
            {
                case DataType.Int:
                    textBoxColumn3.Text = GetIntFromString(textBoxColumn3.Text, false, columnMaxValue3);
                    break;

                case DataType.Double:
                    textBoxColumn3.Text = GetDoubleFromString(textBoxColumn3.Text, false, Convert.ToDouble(columnMaxValue3));
                    break;
            }
        }
        //**************************************************************************************
        //************************************ After checkBoxes update **************************
        //**************************************************************************************
        //******************************************* checkBox_CheckChanged() *******************************************
        // checkBox when the checked value changed
        private void checkBox_CheckedChanged(object sender, EventArgs e)
        {

            // Both check boxes share this handler, so the sender is cast to find which one
            // changed.
            CheckBox checkBox = (CheckBox)sender;

            // The focus check skips changes made in code, such as StandardListClear unchecking the
            // boxes or LoadSelectedStandardList filling them while another control has focus.
            if (checkBox.Focused == true)
            {
                ValidateCheckBoxChange(checkBox);

                StandardListTextBoxChanged();
            }
        }
        //********************************************* ValidateCheckBoxChange() ******************************************
        // Validate changes
        private void ValidateCheckBoxChange(CheckBox checkBox)
        {
            // A check box turns to the changed colour as soon as the user clicks it;
            // StandardListSaved turns it back.
            checkBox.ForeColor = colorChangedText;
        }
        //**************************************************************************************
        //************************** After FIXED language translation **************************
        //**************************************************************************************
        public void SetSelectedLanguage(String selectedLanguage)
        {
            // en, no and de each have a branch, and any other code falls through to the last one.
            // The column labels, check box texts and window title are the same in every branch.
            if (selectedLanguage == "en")
            {
                buttonClose.Text = "Close";
                labelColumn1.Text = "Column1";
                buttonClear.Text = "Clear";
                buttonDelete.Text = "Delete";
                buttonSaveChanges.Text = "Save Changes";
                buttonSaveNew.Text = "Save New";
                columnHeaderName.Text = "Name";
                labelColumn2.Text = "Column2";
                labelColumn3.Text = "Column3";
                checkBoxColumn2.Text = "checkBox1";
                checkBoxColumn3.Text = "checkBox2";
                Text = "StandardList";
            }
            else if (selectedLanguage == "no")
            {
                buttonClose.Text = "Lukk";
                labelColumn1.Text = "Column1";
                buttonClear.Text = "Tøm";
                buttonDelete.Text = "Slette";
                buttonSaveChanges.Text = "Lagre Endring";
                buttonSaveNew.Text = "Lagre Ny";
                columnHeaderName.Text = "Navn";
                labelColumn2.Text = "Column2";
                labelColumn3.Text = "Column3";
                checkBoxColumn2.Text = "checkBox1";
                checkBoxColumn3.Text = "checkBox2";
                Text = "StandardList";
            }
            else if (selectedLanguage == "de")
            {
                buttonClose.Text = "Lukk";
                labelColumn1.Text = "Column1";
                buttonClear.Text = "Tøm";
                buttonDelete.Text = "Slet";
                buttonSaveChanges.Text = "Gem Ændring";
                buttonSaveNew.Text = "Gem Ny";
                columnHeaderName.Text = "Navn";
                labelColumn2.Text = "Column2";
                labelColumn3.Text = "Column3";
                checkBoxColumn2.Text = "checkBox1";
                checkBoxColumn3.Text = "checkBox2";
                Text = "StandardList";
            }
            else
            {
                buttonClose.Text = "Stäng";
                labelColumn1.Text = "Column1";
                buttonClear.Text = "Rensa";
                buttonDelete.Text = "Ta Bort";
                buttonSaveChanges.Text = "Spara Ändring";
                buttonSaveNew.Text = "Spara Ny";
                columnHeaderName.Text = "Namn";
                labelColumn2.Text = "Column2";
                labelColumn3.Text = "Column3";
                checkBoxColumn2.Text = "checkBox1";
                checkBoxColumn3.Text = "checkBox2";
                Text = "StandardList";
            }
        }
        //**************************************************************************************
        //*************************************** SQL TABLES ***********************************
        //**************************************************************************************
        private class MainDatabaseTables
        {
            /// <summary>
            /// Holds a table name and a display name; both start as empty strings.
            /// </summary>
            public String Name;
            public String ShowName;

            public MainDatabaseTables()
            {
                String String1 = "";
                Name = String1;
                ShowName = String1;
            }
        }
        //**************************************************************************************
        //************************************* DOCUMENT SIZES *********************************
        //**************************************************************************************
        private class DocumentSize
        {
            /// <summary>
            /// Holds a named pair of X and Y values, both starting at 0.0, with Name starting
            /// empty.
            /// </summary>
            public double X;
            public double Y;
            public String Name;

            public DocumentSize()
            {
                X = 0.0;
                Y = 0.0;
                Name = "";
            }

            /// <summary>
            /// Overwrites all three fields of this instance with those of the argument; the
            /// argument itself is not changed.
            /// </summary>
            public void Copy(DocumentSize copy)
            {
                X = copy.X;
                Y = copy.Y;
                Name = copy.Name;
            }
        }
        //**************************************************************************************
        //********************************* USERS AND USER ACCESS ******************************
        //**************************************************************************************
        // Access rights
        private class Users
        {
            /// <summary>
            /// Holds a user's name and password, five Int16 values and three Boolean flags, all
            /// starting at zero, false or an empty string.
            /// </summary>
            public String Name;
            public String Password;
            public Int16 Administrator;
            public Int16 Customer;
            public Int16 Product;
            public Int16 Order;
            public Int16 Bill;
            public Boolean Print;
            public Boolean Settings;
            public Boolean Backup;

            public Users()
            {
                String String1 = "";
                Name = String1;
                Password = String1;
                Administrator = 0;
                Customer = 0;
                Product = 0;
                Order = 0;
                Bill = 0;
                Print = false;
                Settings = false;
                Backup = false;
            }

            public void Copy(Users copy)
            {
                // Copies all ten fields from the argument into this instance.
                Name = copy.Name;
                Password = copy.Password;
                Customer = copy.Customer;
                Administrator = copy.Administrator;
                Product = copy.Product;
                Order = copy.Order;
                Bill = copy.Bill;
                Print = copy.Print;
                Settings = copy.Settings;
                Backup = copy.Backup;
            }
        }

        private partial class Users2
        {
            /// <summary>
            /// Holds a user record: identity fields and a password criteria value, then a
            /// UserAccess value for read, save new, save changes and delete in each business area.
            /// Some areas also have a maximum search result count, and the record ends with Boolean
            /// feature flags and Boolean flags for each kind of log entry.
            /// </summary>
            public String UserName;
            public String FullName;
            public String Password;
            public Boolean Admin;
            public Int16 PasswordCriteria;

            public UserAccess CustomerRead;
            public UserAccess CustomerSaveNew;
            public UserAccess CustomerSaveChanges;
            public UserAccess CustomerDelete;
            public Int32 CustomerMaxSearchResults;

            public UserAccess TemplateRead;
            public UserAccess TemplateSaveNew;
            public UserAccess TemplateSaveChanges;
            public UserAccess TemplateDelete;

            public UserAccess OrderRead;
            public UserAccess OrderSaveNew;
            public UserAccess OrderSaveChanges;
            public UserAccess OrderDelete;
            public Int32 OrderMaxSearchResults;

            public UserAccess BillRead;
            public UserAccess BillSaveNew;
            public UserAccess BillSaveChanges;
            public UserAccess BillDelete;
            public Int32 BillMaxSearchResults;

            public UserAccess PaymentRead;
            public UserAccess PaymentSaveNew;
            public UserAccess PaymentSaveChanges;
            public UserAccess PaymentDelete;
            public Int32 PaymentMaxSearchResults;

            public UserAccess VerificationRead;
            public UserAccess VerificationSaveNew;
            public UserAccess VerificationSaveChanges;
            public UserAccess VerificationDelete;

            public UserAccess CompanyRead;
            public UserAccess CompanySaveNew;
            public UserAccess CompanySaveChanges;
            public UserAccess CompanyDelete;

            public UserAccess TicketRead;
            public UserAccess TicketSaveNew;
            public UserAccess TicketSaveChanges;
            public UserAccess TicketDelete;

            public UserAccess DocumentRead;
            public UserAccess DocumentSaveNew;
            public UserAccess DocumentSaveChanges;
            public UserAccess DocumentDelete;
            public Int32 DocumentMaxSearchResults;

            public UserAccess OfferRead;
            public UserAccess OfferSaveNew;
            public UserAccess OfferSaveChanges;
            public UserAccess OfferDelete;
            public Int32 OfferMaxSearchResults;

            public Boolean Print;
            public Boolean Settings;
            public Boolean Backup;
            public Boolean BackupRemote;
            public Boolean PrintTemplate;
            public Boolean MassUpdate;
            public Boolean Export;
            public Boolean Email;
            public Boolean ChangePassword;

            public Boolean LogSelect;
            public Boolean LogMultiSelect;
            public Boolean LogUpdate;
            public Boolean LogMultiUpdate;
            public Boolean LogInsert;
            public Boolean LogMultiInsert;
            public Boolean LogDelete;
            public Boolean LogMultiDelete;

            public Boolean LogExport;
            public Boolean LogPrint;
            public Boolean LogEmail;
        }
    }
}
