/*
 * Handles the notes attached to the current main ticket, plus list-column sorting, bill deletion
 * and a few template-fee handlers on the main form. Notes live in the Note table, keyed by
 * TicketID, with a per-ticket Number. Deletion only sets Active to 'False', and each query here
 * filters on Active = 'True'. The shared state is currentMainTicket, currentNote (the NoteID of
 * the open note, or "" when none is open) and listViewTicketNote. Each database step gets a
 * connection from ConnectToDatabase(databaseConnection2), runs one parameterized command and
 * closes the connection in a finally block. The column-click handlers each keep their own list's
 * last column and direction and pass both to SortListView.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Imaging;
using System.IO.Compression;
using System.Management;
using System.Web;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Rebuilds the note list from scratch with every active note of currentMainTicket, one
        /// list row per database row, between ProcessStart and ProcessStop.
        /// </summary>
        private void NoteListUpdate()
        {
            ProcessStart();

            // Clearing first keeps rows from being duplicated when the list is reloaded after a
            // save, load or delete.
            listViewTicketNote.Items.Clear();

            SqlConnection cnn;
            cnn = new SqlConnection();
            SqlDataReader reader;
            SqlCommand cmd;
            cnn = ConnectToDatabase(databaseConnection2);
            try
            {
                cmd = new SqlCommand();
                cmd.Connection = cnn;
                cmd.CommandType = CommandType.Text;
                String s = "";
                // Only active notes are listed, so notes deleted by NoteDelete (Active = 'False')
                // drop out of the list.
                s = "SELECT Note.Date,Note.Number,Note.Title" +
                    " FROM Note" +
                    " WHERE Note.Active = 'True' AND Note.TicketID = @TicketID";
                // The query text has no {n} placeholders, so String.Format returns it as written;
                // the values are sent as SQL parameters.
                cmd.CommandText = String.Format(s, Name);
                // A null ticket is sent as an empty string so the parameter always has a value.
                // With no ticket chosen, the query then matches only rows whose TicketID equals
                // "".
                cmd.Parameters.AddWithValue("@TicketID", currentMainTicket ?? "");

                cnn.Open();
                reader = cmd.ExecuteReader();

                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        // Rows are added in whatever order the server returns them, because the
                        // query has no ORDER BY. The list is only ordered once the user clicks a
                        // column header.
                        NoteAddItem(reader["Number"].ToString(), reader["Date"].ToString(), reader["Title"].ToString());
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
                // The finally block closes the connection on success and also after the SQL error
                // handler has run, despite the early return.
                cnn.Close();
            }

            ProcessStop();
        }

        /// <summary>
        /// Appends one row to the note list with the columns number, date and title. Its date text
        /// comes from a database value or a DateTime string and is reformatted for display.
        /// </summary>
        private void NoteAddItem(string number, string date, string title)
        {
            try
            {
                // A date string that parses is shown in the current culture's short date form,
                // without a time part. Text that fails to parse, such as the empty string produced
                // by a NULL column, throws and is replaced below.
                DateTime dt = Convert.ToDateTime(date);
                date = Convert.ToString(dt.ToShortDateString());
            }
            catch (Exception)
            {
                // Any parse failure shows this fixed text in the date column instead of aborting
                // the whole list load.
                date = "Fel format";
            }
            // The subitems must be added in this order to line up with the list's second and third
            // columns.
            ListViewItem item = new ListViewItem();
            item.Text = number;
            item.SubItems.Add(date);
            item.SubItems.Add(title);
            listViewTicketNote.Items.Add(item);
            IDisposable disposable = item as IDisposable;
            disposable?.Dispose();
        }

        /// <summary>
        /// Re-reads every note currently shown, one query per row, and keeps the rows in the order
        /// they had on screen. This holds a column sort the user has applied, unlike
        /// NoteListUpdate, which reloads in server order.
        /// </summary>
        private void NoteUpdateCurrentList()
        {
            // The count is taken before the list is cleared, because it sizes both the snapshot
            // and the query loop.
            int n = listViewTicketNote.Items.Count;
            string[] id = new string[n];
            int i;
            for (i = 0; i < id.Length; i++)
            {
                id[i] = "";
            }
            // Snapshots each row's Number, its first column, in display order. For a list showing
            // 3, 1, 2, the loop later queries 3, then 1, then 2.
            for (i = 0; i < listViewTicketNote.Items.Count; i++)
            {
                id[i] = listViewTicketNote.Items[i].Text;
            }


            // The list is cleared only after the snapshot, because the snapshot is read from the
            // rows themselves.
            listViewTicketNote.Items.Clear();

            SqlConnection cnn;
            cnn = new SqlConnection();
            cnn = ConnectToDatabase(databaseConnection2);
            // Each pass opens and closes the same connection, so the finally below must close it
            // before the next pass calls Open again.
            for (int j = 0; j < n; j++)
            {
                try
                {
                    SqlCommand cmd;
                    cmd = new SqlCommand();
                    cmd.Connection = cnn;
                    cmd.CommandType = CommandType.Text;
                    String s = "";
                    // The Active filter makes a note that was just deactivated return no rows, so
                    // it is not re-added.
                    s = "SELECT Date,Number,Title" +
                        " FROM Note" +
                        " WHERE Active = 'True' AND Number = @Number AND TicketID = @TicketID";
                    cmd.CommandText = String.Format(s, Name);
                    cmd.Parameters.AddWithValue("@Number", id[j] ?? "");
                    cmd.Parameters.AddWithValue("@TicketID", currentMainTicket ?? "");
                    SqlDataReader reader;
                    cnn.Open();
                    reader = cmd.ExecuteReader();
                    // A number with no active match adds nothing. If two active notes of the
                    // ticket share a Number, each lookup of that Number adds both rows.
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            NoteAddItem(reader["Number"].ToString(), reader["Date"].ToString(), reader["Title"].ToString());
                        }
                    }
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    // A SQL error stops the loop, so any numbers after the failing one are not
                    // re-added and the list stays partly filled.
                    break;
                }
                finally
                {
                    cnn.Close();
                }
            }

        }

        /// <summary>
        /// Inserts a new note for currentMainTicket and gives it the next free Number. It stores
        /// the returned identity in currentNote, appends the row to the list and logs the insert.
        /// </summary>
        private void NoteSaveNew()
        {
            // Nothing is saved unless the title or the text holds something. An all-empty note is
            // ignored without a message.
            if (comboBoxTicketNoteTitle.Text != "" || textBoxTicketNoteText.Text != "")
            {
                int id;
                id = 0;

                SqlConnection cnn;
                cnn = new SqlConnection();
                cnn = ConnectToDatabase(databaseConnection2);
                ProcessStart();
                {
                    try
                    {
                        SqlCommand cmd2;
                        cmd2 = new SqlCommand();
                        cmd2.Connection = cnn;
                        cmd2.CommandType = CommandType.Text;
                        String s = "";
                        // No Active filter is used, so deleted notes still count toward the
                        // highest number and their numbers are not handed out again.
                        s = "SELECT Number" +
                            " FROM Note" +
                            " WHERE TicketID = @TicketID";
                        cmd2.CommandText = String.Format(s, Name);
                        cmd2.Parameters.AddWithValue("@TicketID", currentMainTicket ?? "");
                        SqlDataReader reader2;

                        cnn.Open();
                        reader2 = cmd2.ExecuteReader();

                        // i starts at 1 and keeps its last parsed value when a Number does not
                        // parse.
                        int i = 1; ;
                        if (reader2.HasRows)
                        {
                            while (reader2.Read())
                            {
                                try
                                {
                                    // For Numbers 2, "x", 5, the running maximum goes 2, then 2
                                    // (the "x" row reuses i = 2), then 5. Unparsable numbers are
                                    // skipped in effect.
                                    i = Convert.ToInt32(reader2["Number"].ToString());
                                }
                                catch (Exception)
                                {
                                }
                                // id keeps the highest Number seen so far. It stays 0 when the
                                // ticket has no notes yet.
                                id = i > id ? i : id;
                            }
                        }
                    }
                    catch(SqlException ex)
                    {
                        SqlExceptionError(ex);
                        return;
                    }
                    finally
                    {
                        cnn.Close();
                    }
                }

                // The new number is the highest existing one plus 1. Numbers 1, 2, 5 give 6, and a
                // ticket with no notes gives 1.
                id++;
                // An empty or whitespace-only title is filled in from the text. Text of up to 42
                // characters is copied whole.
                if (comboBoxTicketNoteTitle.Text.Trim() == "")
                {
                    if (textBoxTicketNoteText.Text.Length <= 42)
                    {
                        comboBoxTicketNoteTitle.Text = string.Concat(textBoxTicketNoteText.Text);
                    }
                    else
                    {
                        // Longer text is cut to its first 38 characters plus "...", so a
                        // 50-character text becomes a 41-character title.
                        comboBoxTicketNoteTitle.Text = string.Concat(textBoxTicketNoteText.Text.Substring(0, 38), "...");
                    }
                }

                DateTime dt;
                try
                {
                    SqlCommand cmd;
                    cmd = new SqlCommand();
                    cmd.Connection = cnn;
                    cmd.CommandType = CommandType.Text;
                    // Two separate DateTime.Now reads supply DateCreated and DateModified, so the
                    // two may differ by the time between the reads.
                    DateTime dateTime = DateTime.Now;
                    var warning = dateTime;
                    dateTime = DateTime.Now;
                    var datemodified = dateTime;
                    String s = "";
                    // The INSERT and the identity SELECT run as one batch. The insert itself
                    // returns no result set, so the reader's first result set is the one-row
                    // IdentityNo from the SELECT.
                    s = "INSERT INTO [Note] ([Active],[TicketID],[Date],[Number],[Title],[Text],[DateCreated],[DateModified],[UserCreated],[UserModified])" +
                        " VALUES(" +
                        "'True', @TicketID, @Date, @Number, @Title, @Text, @DateCreated, @DateModified, @UserCreated, @UserModified" +
                        "); select @@identity as IdentityNo";
                    cmd.CommandText = String.Format(s, Name);
                    cmd.Parameters.AddWithValue("@TicketID", currentMainTicket ?? "");
                    // Only the date part of the picker goes into Date, while DateCreated and
                    // DateModified carry a full date and time.
                    cmd.Parameters.AddWithValue("@Date", ConvertToSqlDate(dateTimePickerTicketNoteDate.Value));
                    cmd.Parameters.AddWithValue("@Number", id.ToString());
                    cmd.Parameters.AddWithValue("@Title", comboBoxTicketNoteTitle.Text);
                    cmd.Parameters.AddWithValue("@Text", textBoxTicketNoteText.Text);
                    cmd.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(warning));
                    cmd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(datemodified));
                    cmd.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    cmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                    cnn.Open();

                    var reader = cmd.ExecuteReader();
                    string data = "";
                    if (reader.HasRows)
                    {
                        reader.Read(); 
                        // currentNote now holds the new row's NoteID. NoteSaveChanges, NoteDelete
                        // and LoadNoteFiles all use it as their key.
                        currentNote = reader["IdentityNo"].ToString();
                    }

                    // The connection is closed before NoteSaved runs. Calling Close again in
                    // finally on a closed SqlConnection does nothing.
                    cnn.Close();
                    NoteSaved();
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return;
                }
                finally
                {
                    cnn.Close();
                }

                // The computed number is shown in the form, so it matches the value stored in the
                // row.
                textBoxTicketNoteNumber.Text = id.ToString();
                dt = dateTimePickerTicketNoteDate.Value;
                // The new row is appended locally rather than re-queried. The picker value goes
                // through ToString and is parsed back by NoteAddItem for its short-date form.
                NoteAddItem(textBoxTicketNoteNumber.Text, dt.ToString(), comboBoxTicketNoteTitle.Text);
                InsertLogEntry(SqlTransactionType.Insert, "Note", currentNote);

                ProcessStop();
            }

        }

        /// <summary>
        /// Writes the form's date, title and text back to the note whose NoteID is in currentNote,
        /// then refreshes the visible rows in place and logs the update.
        /// </summary>
        private void NoteSaveChanges()
        {
            // This guard checks the title or the number box, unlike NoteSaveNew, which checks the
            // title or the text.
            if (comboBoxTicketNoteTitle.Text != "" || textBoxTicketNoteNumber.Text != "")
            {
                // The button is disabled before the write. Re-enabling it is left to other code.
                buttonTicketNoteSaveChanges.Enabled = false;
                SqlConnection cnn;
                cnn = new SqlConnection();
                cnn = ConnectToDatabase(databaseConnection2);
                ProcessStart();
                // Same title fallback as NoteSaveNew: 42 characters or fewer are copied whole, and
                // longer text becomes its first 38 characters plus "...".
                if (comboBoxTicketNoteTitle.Text.Trim() == "")
                {
                    if (textBoxTicketNoteText.Text.Length <= 42)
                    {
                        comboBoxTicketNoteTitle.Text = string.Concat(textBoxTicketNoteText.Text);
                    }
                    else
                    {
                        comboBoxTicketNoteTitle.Text = string.Concat(textBoxTicketNoteText.Text.Substring(0, 38), "...");
                    }
                }

                try
                {
                    SqlCommand cmd;
                    cmd = new SqlCommand();
                    cmd.Connection = cnn;
                    cmd.CommandType = CommandType.Text;
                    DateTime datemodified = DateTime.Now; ;
                    String s = "";
                    // Number and TicketID are not in the SET list, so an update never renumbers a
                    // note or moves it to another ticket.
                    s = "UPDATE Note SET Date = @Date, Title = @Title, Text = @Text, DateModified = @DateModified" +
                        ", UserModified = @UserModified WHERE NoteID = @NoteID";

                    cmd.CommandText = String.Format(s, Name);
                    cmd.Parameters.AddWithValue("@Date", ConvertToSqlDate(dateTimePickerTicketNoteDate.Value));
                    cmd.Parameters.AddWithValue("@Title", comboBoxTicketNoteTitle.Text);
                    cmd.Parameters.AddWithValue("@Text", textBoxTicketNoteText.Text);
                    cmd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(datemodified));
                    cmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                    cmd.Parameters.AddWithValue("@NoteID", currentNote ?? "");
                    cnn.Open();
                    int result = cmd.ExecuteNonQuery();
                    NoteSaved();
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return;
                }
                finally
                {
                    cnn.Close();
                }
                // The refresh keeps the on-screen order and picks up the changed title and date of
                // the edited row.
                NoteUpdateCurrentList();
                InsertLogEntry(SqlTransactionType.Update, "Note", currentNote);
                ProcessStop();

            }
        }

        /// <summary>
        /// Opens the first selected row of the note list by its Number. It does nothing when no row
        /// is selected.
        /// </summary>
        private void SelectNote()
        {
            bool selected = true;
            for (int i = 0; i < listViewTicketNote.Items.Count; i++)
            {
                if (listViewTicketNote.Items[i].Selected == selected)
                {
                    // The Number column text is passed as the @Number parameter value rather than
                    // placed into the SQL string.
                    LoadSelectedNote("Number = @Number", listViewTicketNote.Items[i].Text);
                    break;
                }
            }
        }

        private void LoadSelectedNote(string sqlString)
        {
            LoadSelectedNote(sqlString, null);
        }

        private void LoadSelectedNote(string sqlString, string number)
        {
            // After a load, only Delete is enabled. Both save buttons stay off until other code
            // turns them on again.
            buttonTicketNoteDelete.Enabled = true;
            buttonTicketNoteSaveNew.Enabled = false;
            buttonTicketNoteSaveChanges.Enabled = false;
            SqlConnection cnn;
            cnn = new SqlConnection();
            SqlDataReader reader;
            SqlCommand cmd;
            cnn = ConnectToDatabase(databaseConnection2);
     
            // boolChangeText is false while the fields are filled from the database and is set
            // back to true only after the load steps below.
            boolChangeText = false;
            try
            {
                cmd = new SqlCommand();
                cmd.Connection = cnn;
                cmd.CommandType = CommandType.Text;
                String s = "";
                // sqlString is joined as raw SQL after " AND ". The only caller here passes
                // "Number = @Number", with the value carried by a parameter.
                s = "SELECT NoteID,Date,Number,Title,Text FROM Note WHERE Active = 'True' AND TicketID = @TicketID" 
                    + " AND " + sqlString;

                cmd.CommandText = String.Format(s, Name);
                cmd.Parameters.AddWithValue("@TicketID", currentMainTicket ?? "");
                if (number != null)
                {
                    cmd.Parameters.AddWithValue("@Number", number);
                }

                cnn.Open();
                reader = cmd.ExecuteReader();
                // Only the first matching row is read. If Numbers repeat within a ticket,
                // whichever row the server returns first is opened.
                if (reader.HasRows)
                {
                    reader.Read();
                    currentNote = reader["NoteID"].ToString();
                    textBoxTicketNoteNumber.Text = reader["Number"].ToString();
                    comboBoxTicketNoteTitle.Text = reader["Title"].ToString();
                    textBoxTicketNoteText.Text = reader["Text"].ToString();
                    // The Date text is parsed with the current culture. A parse failure, or a date
                    // outside the picker's MinDate and MaxDate, throws an exception that the
                    // SqlException catch below does not handle.
                    DateTime dt = Convert.ToDateTime(reader["Date"].ToString());
                    dateTimePickerTicketNoteDate.Value = dt;

                }
                else
                {
                    MessageBox.Show("Could not find the selected YourReference", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return;
            }
            finally
            {
                cnn.Close();
            }
            // The list is rebuilt from the database after the load, which clears any selection and
            // resets the order to server order.
            NoteListUpdate();
            // LoadNoteFiles keys on currentNote, which was just set above, so it must run after
            // the load.
            LoadNoteFiles();
            boolChangeText = true;
            NoteSaved();
            InsertLogEntry(SqlTransactionType.Select, "Note", currentNote);

        }

        /// <summary>
        /// Fills the file list with the FileName of every active NoteFile row whose NoteID equals
        /// currentNote.
        /// </summary>
        private void LoadNoteFiles()
        {
            SqlConnection cnn;
            cnn = new SqlConnection();
            SqlCommand cmd;
            SqlDataReader reader;
            cnn = ConnectToDatabase(databaseConnection2);
            // The list is cleared before the query, so it stays empty if the query fails or no
            // rows match.
            listViewTicketFiles.Items.Clear();
            try
            {
                cmd = new SqlCommand();
                cmd.Connection = cnn;
                cmd.CommandType = CommandType.Text;
                String s = "";
                s = "SELECT FileName" +
                    " FROM NoteFile" +
                    " WHERE Active = 'True' AND NoteID = @NoteID";
                cmd.CommandText = String.Format(s, Name);
                cmd.Parameters.AddWithValue("@NoteID", currentNote ?? "");

                cnn.Open();
                reader = cmd.ExecuteReader();

                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        NoteFileAddItem(reader["FileName"].ToString());
                    }
                }

            }
            catch (SqlException ex)
            {
                // No early return is needed here: the finally still closes the connection and
                // nothing follows the try.
                SqlExceptionError(ex);
            }
            finally
            {
                cnn.Close();
            }

        }

        /// <summary>
        /// Resets the note editor to an empty state. currentNote becomes "", which NoteDelete
        /// treats as "no note open".
        /// </summary>
        private void NoteClear()
        {
            currentNote = "";
            listViewTicketFiles.Items.Clear();
            textBoxTicketNoteNumber.Text = "";
            comboBoxTicketNoteTitle.Text = "";
            textBoxTicketNoteText.Text = "";
            DateTime dateTime = System.DateTime.Now;
            // The date picker is reset to the current date and time.
            dateTimePickerTicketNoteDate.Value = dateTime;
            buttonTicketNoteDelete.Enabled = false;
            buttonTicketNoteSaveNew.Enabled = false;
            buttonTicketNoteSaveChanges.Enabled = false;
            NoteSaved();
        }

        /// <summary>
        /// Soft-deletes the open note and then its files by setting Active = 'False'. It refreshes
        /// the visible list, logs the delete and clears the editor.
        /// </summary>
        private void NoteDelete()
        {
            bool messagedelete = true;


            // With no note open (currentNote is ""), the method does nothing and shows no message.
            if (currentNote != "")
            {
                DateTime dateTime = DateTime.Now;
                var datemodified = dateTime;
                var datemodified2 = dateTime;
                // The confirmation prompt is shown only when boolMessageDelete is true. Otherwise
                // the delete goes ahead at once.
                if (boolMessageDelete == messagedelete)
                {
                    string message = "";
                    // Prompt text is chosen by language code. Any code other than en, no, de or
                    // fi, including an empty one, gets the last branch's text.
                    if (selectedLanguage == "en")
                    {
                        message = "Do you want to delete this note?";
                    }
                    else if (selectedLanguage == "no")
                    {
                        message = "Vil du slette dette notatet?";
                    }
                    else if (selectedLanguage == "de")
                    {
                        message = "Vil du slette denne note?";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        message = "Haluatko poistaa tämän huomautuksen?";
                    }
                    else
                    {
                        message = "Vill du ta bort denna notering?";
                    }
                    DialogResult result2 = MessageBox.Show(this, message, GetMessageTitle(message), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (result2 == DialogResult.No)
                    {
                        return;
                    }
                }

                SqlConnection cnn;
                cnn = new SqlConnection();
                cnn = ConnectToDatabase(databaseConnection2);
                try
                {
                    SqlCommand cmd;
                    cmd = new SqlCommand();
                    cmd.Connection = cnn;
                    cmd.CommandType = CommandType.Text;
                    String s3 = "";
                    // The row is kept and only marked inactive, so the Number stays taken (see
                    // NoteSaveNew).
                    s3 = "UPDATE Note SET Active = 'False', DateModified = @DateModified, UserModified = @UserModified"
                        + "  WHERE NoteID = @NoteID";
                    cmd.CommandText = String.Format(s3, Name);
                    cmd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(datemodified));
                    cmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                    cmd.Parameters.AddWithValue("@NoteID", currentNote ?? "");
                    cnn.Open();
                    int result = cmd.ExecuteNonQuery();
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return;
                }
                finally
                {
                    cnn.Close();
                }

                // The files are deactivated in a second, separate command with no transaction. If
                // this step fails, the note stays inactive while its files stay active, and the
                // method returns before refreshing the list.
                try
                {
                    SqlCommand cmd;
                    cmd = new SqlCommand();
                    cmd.Connection = cnn;
                    cmd.CommandType = CommandType.Text;
                    String s2 = "";
                    s2 = "UPDATE NoteFile SET Active = 'False', DateModified = @DateModified, UserModified = @UserModified"
                        + "  WHERE NoteID = @NoteID";
                    cmd.CommandText = String.Format(s2, Name);
                    cmd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(datemodified2));
                    cmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                    cmd.Parameters.AddWithValue("@NoteID", currentNote ?? "");
                    cnn.Open();
                    int result = cmd.ExecuteNonQuery();
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return;
                }
                finally
                {
                    cnn.Close();
                }

                // The refresh drops the deleted note, because NoteUpdateCurrentList only re-adds
                // active rows.
                NoteUpdateCurrentList();
                // The log entry must come before NoteClear, because NoteClear sets currentNote to
                // "".
                InsertLogEntry(SqlTransactionType.Delete, "Note", currentNote);
                NoteClear();
            }
        }

        /// <summary>
        /// Sorts the customer list by the clicked column. Clicking the same column again flips the
        /// direction, and a new column always starts ascending, so clicking column 2 twice sorts
        /// ascending, then descending.
        /// </summary>
        private void listViewCustomerList_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            bool sortascending = true;
            // The comparison is against the column saved on the last click for this list.
            if (e.Column == currentColumnCustomer)
            {
                if (currentSortAscendingCustomer == sortascending)
                {
                    currentSortAscendingCustomer = false;
                }
                else if (currentSortAscendingCustomer == false)
                {
                    currentSortAscendingCustomer = true;
                }
            }
            else
            {
                // A newly chosen column always starts ascending, whatever the previous direction
                // was.
                currentSortAscendingCustomer = true;
            }

            // The column is saved after the direction is decided, so the next click can tell
            // whether it is a repeat.
            currentColumnCustomer = (short)e.Column;
            SortListView(listViewCustomerList, (short)e.Column, currentSortAscendingCustomer);
        }

        /// <summary>
        /// Same toggle rule for the order-service list, using its own column and direction fields.
        /// </summary>
        private void listViewOrderService_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            bool sortascending = true;
            if (e.Column == currentColumnOrderService)
            {
                if (currentSortAscendingOrderService == sortascending)
                {
                    currentSortAscendingOrderService = false;
                }
                else if (currentSortAscendingOrderService == false)
                {
                    currentSortAscendingOrderService = true;
                }
            }
            else
            {
                currentSortAscendingOrderService = true;
            }

            currentColumnOrderService = (short)e.Column;
            SortListView(listViewOrderService, (short)e.Column, currentSortAscendingOrderService);
        }

        /// <summary>
        /// Same toggle rule for the order-agreement list, using its own fields.
        /// </summary>
        private void listViewOrderAgreement_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            bool sortascending = true;
            if (e.Column == currentColumnOrderAgreement)
            {
                if (currentSortAscendingOrderAgreement == sortascending)
                {
                    currentSortAscendingOrderAgreement = false;
                }
                else if (currentSortAscendingOrderAgreement == false)
                {
                    currentSortAscendingOrderAgreement = true;
                }
            }
            else
            {
                currentSortAscendingOrderAgreement = true;
            }

            currentColumnOrderAgreement = (short)e.Column;
            SortListView(listViewOrderAgreement, (short)e.Column, currentSortAscendingOrderAgreement);
        }
        /// <summary>
        /// Same toggle rule for the ticket list.
        /// </summary>
        private void listViewTicket_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            bool sortascending = true;
            if (e.Column == currentColumnTicket)
            {
                if (currentSortAscendingTicket == sortascending)
                {
                    currentSortAscendingTicket = false;
                }
                else if (currentSortAscendingTicket == false)
                {
                    currentSortAscendingTicket = true;
                }
            }
            else
            {
                currentSortAscendingTicket = true;
            }

            currentColumnTicket = (short)e.Column;
            SortListView(listViewTicket, (short)e.Column, currentSortAscendingTicket);
        }

        /// <summary>
        /// Same toggle rule for the template-service list.
        /// </summary>
        private void listViewTemplateService_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            bool sortascending = true;
            if (e.Column == currentColumnTemplateService)
            {
                if (currentSortAscendingTemplateService == sortascending)
                {
                    currentSortAscendingTemplateService = false;
                }
                else if (currentSortAscendingTemplateService == false)
                {
                    currentSortAscendingTemplateService = true;
                }
            }
            else
            {
                currentSortAscendingTemplateService = true;
            }

            currentColumnTemplateService = (short)e.Column;
            SortListView(listViewTemplateService, (short)e.Column, currentSortAscendingTemplateService);

        }

        /// <summary>
        /// Same toggle rule for the template-agreement list.
        /// </summary>
        private void listViewTemplateAgreement_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            bool sortascending = true;
            if (e.Column == currentColumnTemplateAgreement)
            {
                if (currentSortAscendingTemplateAgreement == sortascending)
                {
                    currentSortAscendingTemplateAgreement = false;
                }
                else if (currentSortAscendingTemplateAgreement == false)
                {
                    currentSortAscendingTemplateAgreement = true;
                }
            }
            else
            {
                currentSortAscendingTemplateAgreement = true;
            }

            currentColumnTemplateAgreement = (short)e.Column;
            SortListView(listViewTemplateAgreement, (short)e.Column, currentSortAscendingTemplateAgreement);
        }

        /// <summary>
        /// Same toggle rule for the bill list.
        /// </summary>
        private void listViewBill_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            bool sortascending = true;
            if (e.Column == currentColumnBill)
            {
                if (currentSortAscendingBill == sortascending)
                {
                    currentSortAscendingBill = false;
                }
                else if (currentSortAscendingBill == false)
                {
                    currentSortAscendingBill = true;
                }
            }
            else
            {
                currentSortAscendingBill = true;
            }

            currentColumnBill = (short)e.Column;
            SortListView(listViewBill, (short)e.Column, currentSortAscendingBill);
        }

        /// <summary>
        /// Same toggle rule for the agreement-post list.
        /// </summary>
        private void listViewAgreementPost_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            bool sortascending = true;
            if (e.Column == currentColumnAgreementPost)
            {
                if (currentSortAscendingAgreementPost == sortascending)
                {
                    currentSortAscendingAgreementPost = false;
                }
                else if (currentSortAscendingAgreementPost == false)
                {
                    currentSortAscendingAgreementPost = true;
                }
            }
            else
            {
                currentSortAscendingAgreementPost = true;
            }

            currentColumnAgreementPost = (short)e.Column;
            SortListView(listViewAgreementPost, (short)e.Column, currentSortAscendingAgreementPost);
        }

        /// <summary>
        /// Same toggle rule for the payment-bill list.
        /// </summary>
        private void listViewPaymentBill_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            bool sortascending = true;
            if (e.Column == currentColumnPaymentBill)
            {
                if (currentSortAscendingPaymentBill == sortascending)
                {
                    currentSortAscendingPaymentBill = false;
                }
                else if (currentSortAscendingPaymentBill == false)
                {
                    currentSortAscendingPaymentBill = true;
                }
            }
            else
            {
                currentSortAscendingPaymentBill = true;
            }

            currentColumnPaymentBill = (short)e.Column;
            SortListView(listViewPaymentBill, (short)e.Column, currentSortAscendingPaymentBill);
        }

        /// <summary>
        /// Same toggle rule for the payment list.
        /// </summary>
        private void listViewPayment_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            bool sortascending = true;
            if (e.Column == currentColumnPayment)
            {
                if (currentSortAscendingPayment == sortascending)
                {
                    currentSortAscendingPayment = false;
                }
                else if (currentSortAscendingPayment == false)
                {
                    currentSortAscendingPayment = true;
                }
            }
            else
            {
                currentSortAscendingPayment = true;
            }

            currentColumnPayment = (short)e.Column;
            SortListView(listViewPayment, (short)e.Column, currentSortAscendingPayment);

        }

        /// <summary>
        /// Same toggle rule for the main-ticket list.
        /// </summary>
        private void listViewMainTicket_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            bool sortascending = true;
            if (e.Column == currentColumnMainTicket)
            {
                if (currentSortAscendingMainTicket == sortascending)
                {
                    currentSortAscendingMainTicket = false;
                }
                else if (currentSortAscendingMainTicket == false)
                {
                    currentSortAscendingMainTicket = true;
                }
            }
            else
            {
                currentSortAscendingMainTicket = true;
            }

            currentColumnMainTicket = (short)e.Column;
            SortListView(listViewMainTicket, (short)e.Column, currentSortAscendingMainTicket);

        }

        /// <summary>
        /// Same toggle rule for the note list. Its direction is the one NoteUpdateCurrentList keeps
        /// when it re-reads rows.
        /// </summary>
        private void listViewTicketNote_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            bool sortascending = true;
            if (e.Column == currentColumnNote)
            {
                if (currentSortAscendingNote == sortascending)
                {
                    currentSortAscendingNote = false;
                }
                else if (currentSortAscendingNote == false)
                {
                    currentSortAscendingNote = true;
                }
            }
            else
            {
                currentSortAscendingNote = true;
            }

            currentColumnNote = (short)e.Column;
            SortListView(listViewTicketNote, (short)e.Column, currentSortAscendingNote);

        }


        /// <summary>
        /// Passes the current order agreement to the posts form through Module1.g_int, shows that
        /// form and records ListPosts as the current action.
        /// </summary>
        private void buttonOrderAgreementBills_Click(object sender, EventArgs e)
        {
            if (currentOrderAgreement != "")
            {
                // Convert.ToInt64 throws a FormatException for non-numeric text. When no agreement
                // is selected, g_int keeps whatever value it held before.
                Module1.g_int = Convert.ToInt64(currentOrderAgreement);
            }
            MakeFormVisible(ListPostsForm);
            currentAction = Action.ListPosts;
        }


        /// <summary>
        /// Soft-deletes the current bill, but only if no active ServicePost or AgreementPost still
        /// points to it. Both checks run before the user is asked to confirm.
        /// </summary>
        private void BillDelete()
        {
            bool messagedelete = true;
            if (currentBill != "")
            {
                SqlConnection cnn;
                cnn = new SqlConnection();
                cnn = ConnectToDatabase(databaseConnection2);
                SqlCommand cmd;
                cmd = new SqlCommand();
                SqlDataReader reader;
                // ServicePost
                try
                {
                    cmd = new SqlCommand();
                    cmd.Connection = cnn;
                    cmd.CommandType = CommandType.Text;
                    String s2 = "";
                    // Any active service post joined to this bill is enough to block the delete.
                    // The first found row only triggers the message.
                    s2 = "SELECT ServicePost.ServicePostID,Bill.Billed" +
                        " FROM ServicePost, Bill" +
                        " WHERE ServicePost.Active = 'True' AND ServicePost.BillID = Bill.BillID AND ServicePost.BillID = @BillID";
                    cmd.CommandText = String.Format(s2, Name);
                    cmd.Parameters.AddWithValue("@BillID", currentBill ?? "");

                    cnn.Open();
                    reader = cmd.ExecuteReader();
                    if (reader.HasRows)
                    {
                        reader.Read();
                        // The return happens inside the try, so the finally still closes the
                        // connection before the method exits.
                        MessageBox.Show("Active ServicePost - Deletion forbidden.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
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
                    cnn.Close();
                }

                // AgreementPost
                try
                {
                    cmd = new SqlCommand();
                    cmd.Connection = cnn;
                    cmd.CommandType = CommandType.Text;
                    String s2 = "";
                    // The second guard does the same check for agreement posts. It runs only when
                    // no active service post was found.
                    s2 = "SELECT AgreementPost.AgreementPostID,Bill.Billed" +
                        " FROM AgreementPost, Bill" +
                        " WHERE AgreementPost.Active = 'True' AND AgreementPost.BillID = Bill.BillID AND AgreementPost.BillID = @BillID";
                    cmd.CommandText = String.Format(s2, Name);
                    cmd.Parameters.AddWithValue("@BillID", currentBill ?? "");

                    cnn.Open();
                    reader = cmd.ExecuteReader();
                    if (reader.HasRows)
                    {
                        reader.Read();
                        MessageBox.Show("Active AgreementPost - Deletion forbidden.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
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
                    cnn.Close();
                }

                // Confirmation follows the same boolMessageDelete and language rules as
                // NoteDelete.
                if (boolMessageDelete == messagedelete)
                {
                    string message = "";
                    if (selectedLanguage == "en")
                    {
                        message = "Do you want to delete this invoice?";
                    }
                    else if (selectedLanguage == "no")
                    {
                        message = "Vil du slette denne fakturaen?";
                    }
                    else if (selectedLanguage == "de")
                    {
                        message = "Vil du slette denne faktura?";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        message = "Haluatko poistaa tämän laskun?";
                    }
                    else
                    {
                        message = "Vill du ta bort denna faktura?";
                    }
                    DialogResult result2 = MessageBox.Show(this, message, GetMessageTitle(message), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (result2 == DialogResult.No)
                    {
                        return;
                    }
                }

                try
                {
                    cmd = new SqlCommand();
                    cmd.Connection = cnn;
                    cmd.CommandType = CommandType.Text;
                    String s2 = "";
                    // The bill row is kept and marked inactive, with its modifier and modification
                    // time recorded.
                    s2 = "UPDATE Bill SET Active = 'False', UserModified = @UserModified, DateModified = @DateModified WHERE BillID = @BillID";
                    cmd.CommandText = String.Format(s2, Name);
                    cmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                    cmd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(DateTime.Now));
                    cmd.Parameters.AddWithValue("@BillID", currentBill ?? "");

                    cnn.Open();
                    int result = cmd.ExecuteNonQuery();
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return;
                }
                finally
                {
                    cnn.Close();
                }

                // Finds the first list row whose first column matches the bill number shown on the
                // form. If none matches, i ends equal to Count.
                int i = 0;
                for (i = 0; i < listViewBill.Items.Count; i++)
                {
                    if (listViewBill.Items[i].Text == textBoxBillCustomerBillNumber.Text)
                        break;
                }
                // When i equals Count no row matched and nothing is removed, so the list can still
                // show a bill that is now inactive.
                if (i < listViewBill.Items.Count)
                {
                    listViewBill.Items.RemoveAt(i);
                }

                // The log entry uses currentBill, so it is written before BillClear resets the
                // form.
                InsertLogEntry(SqlTransactionType.Delete, "Bill", currentBill);
                BillClear();
            }


        }
        /// <summary>
        /// Delegates to BillDelete, which does its own checks for an empty currentBill and linked
        /// posts.
        /// </summary>
        private void buttonBillDelete_Click(object sender, EventArgs e)
        {
            BillDelete();
        }
        /// <summary>
        /// Wraps the selection in ProcessStart and ProcessStop, just as the note list load does.
        /// </summary>
        private void listViewTemplateFee_ItemActivate(object sender, EventArgs e)
        {
            ProcessStart();
            SelectTemplateFee();
            ProcessStop();
        }
        // The list is recorded on any mouse button, as for the other lists, so that the context menu's
        // commands (export, refresh) act on it.
        private void listViewTemplateFee_MouseDown(object sender, MouseEventArgs e)
        {
            // The list is recorded before the button check, so a left click also marks it as
            // current.
            currentListView = SelectedListView.TemplateFee;
            if (e.Button == MouseButtons.Right)
            {
                ShowContextMenu(listViewTemplateFee, listViewTemplateFee.PointToScreen(e.Location), false, false);
            }
        }
        /// <summary>
        /// The text is validated first, and then the template-fee change handling runs for every
        /// edit.
        /// </summary>
        private void textBoxTemplateFeeDescription_TextChanged(object sender, EventArgs e)
        {
            ValidateTextBoxChange(textBoxTemplateFeeDescription);
            TemplateFeeTextBoxChanged();
        }

    }
}
