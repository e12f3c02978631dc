/*
 * Restores a SQL Server database from a backup file recorded in the BackupLog table, and runs the
 * backup form's loading, activation, layout saving and list views. Each time the form is opened
 * again, Activated reloads the connection and user, checks the Backup right and fills the file
 * list from active BackupLog rows. Picking a file fills the position list and sets
 * currentBackupFile. The Restore button then opens a position dialog, and its OK button leads to
 * RestoreDatabase; restoring from a disk file passes an empty position instead. RestoreDatabase
 * copies the active log rows, runs the restore, then deactivates the restored log rows and inserts
 * the copied rows again. Closing only hides the form, so boolLoadFinished and formOpen decide what
 * is set up once and what is reloaded on each opening.
 */
using System;
using System.Data;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using BackupMethod = System.Int16;
using CurrencyConnectionID = System.Int16;
using CurrencyID = System.Int16;
using CustomerConnectionID = System.Int16;
using CustomerConnectionType = System.Int16;
using CustomerID = System.Int16;
using DatabaseID = System.String;
using DatabaseName = System.String;
using DatabaseType = System.Int16;
using DecimalNr = System.Int16;
using FreeText1ID = System.Int16;
using FreeText2ID = System.Int16;
using FreeText3ID = System.Int16;
using FreeText4ID = System.Int16;
using FreeText5ID = System.Int16;
using FreeText6ID = System.Int16;
using FreeText7ID = System.Int16;
using FreeText8ID = System.Int16;
using FreeText9ID = System.Int16;
using FreeText10ID = System.Int16;
using GroupID = System.Int16;
using InputRowID = System.Int16;
using InvoiceTypeID = System.Int16;
using JournalID = System.Int16;
using JournalRowNr = System.Int16;
using JournalRowTypeID = System.Int16;
using JournalType = System.Int16;
using JournalPageTypeID = System.Int16;
using LanguageID = System.Int16;
using LanguageTextID = System.Int16;
using LoginKey = System.Int16;
using MenuID = System.Int16;
using MenuName = System.String;
using MenuType = System.Int16;
using MessageID = System.Int16;
using MessageText = System.Int16;
using NrCollectionID = System.Int16;
using ParentID = System.Int16;
using PostDelayedTaxAccount = System.Int16;
using ProductID = System.Int16;
using ProductRowID = System.Int16;
using ProductRowNr = System.Int16;
using ServerID = System.Int16;
using ServerName = System.String;
using SupplierConnectionID = System.Int16;
using SupplierConnectionType = System.Int16;
using SupplierID = System.Int16;
using SurveyID = System.Int16;
using TabPage = System.Int16;
using Type = System.Int16;
using WindowsAuthentication = System.Boolean;
using WorkingDB = System.Boolean;

namespace Ekonomi
{
    public partial class BackupFiles : Form
    {
        #region New/Restore/Delete

        /// <summary>
        /// Returns true only when every step completes: confirmation, reading the log, the restore,
        /// deactivating the old log rows, writing the saved rows back and deactivating the simple
        /// log. It returns false if the user answers No or any step raises a SqlException. A
        /// position of "0" or "" restores the default backup set; any other text is used as the
        /// WITH FILE number.
        /// </summary>
        private bool RestoreDatabase(string backupFile, string position)
        {
            var connection = new SqlConnection();

            // The connection comes from ConnectToDatabase with databaseConnection2 and is reused
            // for every step below. Each step opens it and closes it again, so it is never left
            // open between statements.
            connection = ConnectToDatabase(databaseConnection2);

            if (MessageBox.Show(this, @"Databasen kommer att återställas från vald backup? Alla ändringar som gjorts efter backupen kommer att gå förlorad. Vill du fortsätta?", @"Fortsätt återställning från backup?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) ==
                DialogResult.No)
            {
                // Nothing has been read or changed yet at this point, so cancelling leaves the
                // database as it was.
                return false;
            }

            // ProcessStart runs only after the user has agreed, so a No answer never starts it.
            ProcessStart();

            SqlCommand sqlCommand;

            // The BackupLog rows live inside the database being restored, so they are read into
            // memory first and written back after the restore; otherwise the restore would replace
            // the log with the older copy stored in the backup.
            string[] savedBackupFileName = new string[2], savedBackupPosition = new string[2], savedBackupType = new string[2], savedBackupName = new string[2];
            string[] savedBackupDeactivated = new string[2], savedBackupUserCreated = new string[2];
            DateTime[] savedBackupDateCreated = new DateTime[2];
            // counterBackup ends up as the number of log rows actually read. The INSERT loop later
            // stops at that count, so slots beyond it are never written back.
            Int16 counter, counterBackup = 0;

            counter = 0;

            // Both starting slots are cleared to empty strings and the current time so that every
            // slot holds a value when the rows are written back later.
            do
            {
                savedBackupFileName[counter] = "";
                savedBackupPosition[counter] = "";
                savedBackupType[counter] = "";
                savedBackupName[counter] = "";
                savedBackupDeactivated[counter] = "";
                savedBackupDateCreated[counter] = DateTime.Now;
                savedBackupUserCreated[counter] = "";
                counter++;
            } while (counter < 2);

            try
            {
                sqlCommand = new SqlCommand
                {
                    Connection = connection,
                    CommandType = CommandType.Text
                };
                string storedProcedure = "";
                // Only active log rows are copied. The whole log is replaced by these rows after
                // the restore.
                storedProcedure = "SELECT FileName,Position,Type,Name,Deactivated,DateCreated,UserCreated FROM BackupLog " + " WHERE Active = \'True\'";

                // The text contains no {0} placeholder, so string.Format returns it unchanged and
                // savedBackupName has no effect on the query.
                sqlCommand.CommandText = string.Format(storedProcedure, savedBackupName);

                connection.Open();

                SqlDataReader dataReader;
                dataReader = sqlCommand.ExecuteReader();

                counterBackup = 0;

                // With no active rows counterBackup stays 0, the INSERT batch later stays empty,
                // and that step sends nothing.
                if (dataReader.HasRows)
                {
                    while (dataReader.Read())
                    {
                        savedBackupFileName[counterBackup] = dataReader["FileName"].ToString();
                        savedBackupPosition[counterBackup] = dataReader["Position"].ToString();
                        savedBackupType[counterBackup] = dataReader["Type"].ToString();
                        savedBackupName[counterBackup] = dataReader["Name"].ToString();
                        savedBackupDeactivated[counterBackup] = dataReader["Deactivated"].ToString();
                        // The date goes through ToString and back, so it is parsed with the
                        // current culture settings.
                        savedBackupDateCreated[counterBackup] = Convert.ToDateTime(dataReader["DateCreated"].ToString());
                        savedBackupUserCreated[counterBackup] = dataReader["UserCreated"].ToString();
                        // counterBackup is the next free index. It must stay below the array
                        // length before the next Read stores into it, which the growth check below
                        // makes sure of.
                        counterBackup++;

                        // This check keeps the arrays one slot longer than the row count. After
                        // three rows, for example, the length is four; only the rows read are
                        // written back.
                        if (counterBackup + 2 > savedBackupFileName.Length)
                        {
                            // All seven arrays grow together by one slot, so a single index always
                            // addresses the same log row in each of them.
                            savedBackupFileName = IncreaseStringArray(savedBackupFileName, 1);
                            savedBackupPosition = IncreaseStringArray(savedBackupPosition, 1);
                            savedBackupType = IncreaseStringArray(savedBackupType, 1);
                            savedBackupName = IncreaseStringArray(savedBackupName, 1);
                            savedBackupDeactivated = IncreaseStringArray(savedBackupDeactivated, 1);
                            savedBackupDateCreated = IncreaseDateArray(savedBackupDateCreated, 1);
                            savedBackupUserCreated = IncreaseStringArray(savedBackupUserCreated, 1);
                        }
                    }
                }
            }
            catch (SqlException error)
            {
                // A failure while reading happens before any restore statement is sent, so
                // returning false here leaves the database unchanged.
                SqlExceptionError(error);
                return false;
            }
            finally
            {
                // The finally block closes the connection on every path, including the early
                // return after an error, so the next step can open it again.
                connection.Close();
            }

            string databaseName = "";

            // databaseName is still empty here, so this tests for a blank FileName. With SQL login
            // credentials the default database of that login is restored. With a FileName, that
            // name is used. If neither holds, the name stays empty.
            if (databaseConnection2.FileName.Trim() == databaseName && databaseConnection2.Username != "" && !databaseConnection2.WindowsAuthentication)
            {
                databaseName = GetDefaultDatabase();
            }
            else if (databaseConnection2.FileName != "")
            {
                databaseName = databaseConnection2.FileName;
            }

            // Doubling the quote characters lets the names sit inside the quoted identifier and
            // the string literal of the statement below.
            string quotedDatabaseName = databaseName.Replace("\"", "\"\"");
            // The backup path sits inside a single-quoted literal, so each ' is doubled; for
            // example a'b.bak is sent as 'a''b.bak'.
            string quotedBackupFile = backupFile.Replace("'", "''");

            // A position of "0" or "" means no file number was chosen. The statement then omits
            // WITH FILE and restores the default backup set of the file.
            if (position != "0" && position != "")
            {
                try
                {
                    sqlCommand = new SqlCommand
                    {
                        Connection = connection,
                        CommandType = CommandType.Text
                    };

                    // For example, a position of "3" gives WITH FILE = 3, which picks the third
                    // backup set stored in the file.
                    int positionNumber;
                    // If the text does not parse, positionNumber is left at 0 and WITH FILE = 0 is
                    // sent to the server.
                    int.TryParse(position, out positionNumber);

                    string storedProcedure = "";
                    // SINGLE_USER WITH ROLLBACK IMMEDIATE disconnects the other sessions and rolls
                    // back their work. The RESTORE needs exclusive use of the database. USE master
                    // moves this session off the target database before the restore runs.
                    storedProcedure = "Alter Database \"" + quotedDatabaseName + "\"" +
                    "SET SINGLE_USER With ROLLBACK IMMEDIATE ; " +
                    " USE master" +
                    " RESTORE DATABASE \"" + quotedDatabaseName + "\"" +
                    " FROM DISK = \'" + quotedBackupFile + "\'" +
                    " WITH FILE = " + positionNumber + ", RECOVERY;";

                    sqlCommand.CommandText = storedProcedure;

                    connection.Open();

                    int result;
                    result = sqlCommand.ExecuteNonQuery();
                }
                catch (SqlException error)
                {
                    // The connection is closed first because ResetMultiUser opens it itself, and
                    // opening a SqlConnection that is already open throws. Closing it again in the
                    // finally block does no harm.
                    connection.Close();
                    // After a failed restore the database may still be in single-user mode.
                    // ResetMultiUser tries to return it to multi-user before the error is
                    // reported.
                    ResetMultiUser(connection, quotedDatabaseName);
                    SqlExceptionError(error);
                    return false;
                }
                finally
                {
                    connection.Close();
                }
            }
            else
            {
                // This branch runs for restores from a file picked on disk, which pass an empty
                // position.
                try
                {
                    sqlCommand = new SqlCommand
                    {
                        Connection = connection,
                        CommandType = CommandType.Text
                    };
                    string storedProcedure = "";
                    storedProcedure = "Alter Database \"" + quotedDatabaseName + "\"" +
                    "SET SINGLE_USER With ROLLBACK IMMEDIATE ; " +
                    " USE master" +
                    " RESTORE DATABASE \"" + quotedDatabaseName + "\"" +
                    " FROM DISK = \'" + quotedBackupFile + "\'";

                    sqlCommand.CommandText = storedProcedure;

                    // The same single-user switch and USE master are sent here as in the numbered
                    // branch. Only the WITH FILE clause is left out.
                    connection.Open();

                    int result;
                    result = sqlCommand.ExecuteNonQuery();
                }
                catch (SqlException error)
                {
                    connection.Close();
                    ResetMultiUser(connection, quotedDatabaseName);
                    SqlExceptionError(error);
                    return false;
                }
                finally
                {
                    connection.Close();
                }
            }

            // This and the following steps run on the restored database. The old log rows that
            // came back with the backup are marked inactive before the saved ones are written
            // again.
            try
            {
                // The connection reaches the database that was just restored, so the BackupLog
                // rows seen here are the ones stored in the backup.
                sqlCommand = new SqlCommand
                {
                    Connection = connection,
                    CommandType = CommandType.Text
                };

                DateTime dateTime;
                dateTime = DateTime.Now;
                string storedProcedure = "";
                storedProcedure = "UPDATE BackupLog SET Active = \'False\' WHERE Active = \'True\'";

                // As above, the format text has no placeholder, so the command text is sent as
                // written.
                sqlCommand.CommandText = string.Format(storedProcedure, savedBackupName);

                connection.Open();

                int result;
                result = sqlCommand.ExecuteNonQuery();
            }
            catch (SqlException error)
            {
                SqlExceptionError(error);
                // A failure here returns false after the restore has already happened. The
                // restored log is then left as it came from the backup, without the saved rows.
                return false;
            }
            finally
            {
                connection.Close();
            }

            try
            {
                sqlCommand = new SqlCommand
                {
                    Connection = connection,
                    CommandType = CommandType.Text
                };
                string storedProcedure = "";

                Int16 counter1;
                // All the INSERT statements, one for each row read, are joined into one batch
                // and sent in a single call.
                for (counter1 = 0; counter1 < counterBackup; ++counter1)
                {
                    storedProcedure = storedProcedure + " INSERT INTO [BackupLog] ([Active],[FileName],[Position],[Type],[Name],[Deactivated],[DateCreated],[UserCreated]) " + "VALUES(\'" +
                    "True', \'" +
                    savedBackupFileName[counter1].Replace("'", "''") + "\', \'" +
                    savedBackupPosition[counter1].Replace("'", "''") + "\', \'" +
                    savedBackupType[counter1].Replace("'", "''") + "\', \'" +
                    savedBackupName[counter1].Replace("'", "''") + "\', \'" +
                    savedBackupDeactivated[counter1].Replace("'", "''") + "\', \'" +
                    ConvertToSqlDateTime(savedBackupDateCreated[counter1]) + "\', \'" +
                    savedBackupUserCreated[counter1].Replace("'", "''") + "\') ;";
                }

                sqlCommand.CommandText = storedProcedure;

                // When no rows were saved the batch is empty. Running an empty command text would
                // fail, so the call is skipped and the step still counts as done.
                if (storedProcedure != "")
                {
                    connection.Open();

                    int result;
                    result = sqlCommand.ExecuteNonQuery();
                }
            }
            catch (SqlException error)
            {
                SqlExceptionError(error);
                return false;
            }
            finally
            {
                connection.Close();
            }

            // The simple backup log is deactivated but not written back, so after a restore it has
            // no active rows.
            try
            {
                sqlCommand = new SqlCommand
                {
                    Connection = connection,
                    CommandType = CommandType.Text
                };

                DateTime dateTime;
                dateTime = DateTime.Now;
                string storedProcedure = "";
                storedProcedure = "UPDATE BackupLogSimple" +
                " SET " +
                " Active = \'False\' " +
                " WHERE" +
                " Active = \'True\'";

                // The format text has no placeholder, so this is the plain UPDATE shown above.
                sqlCommand.CommandText = string.Format(storedProcedure, savedBackupName);

                connection.Open();

                int result;
                result = sqlCommand.ExecuteNonQuery();
            }
            catch (SqlException error)
            {
                SqlExceptionError(error);
                return false;
            }
            finally
            {
                connection.Close();
            }

            // The early returns above on error leave ProcessStop uncalled.
            ProcessStop();

            return true;
        }

        /// <summary>
        /// Puts the named database back into multi-user mode after a failed restore. The caller
        /// must pass a closed connection, because this method opens it. USE master is sent first so
        /// the session does not hold the target database. Any SqlException is swallowed, so the
        /// caller can still report the original error.
        /// </summary>
        private void ResetMultiUser(SqlConnection connection, string quotedDatabaseName)
        {
            try
            {
                connection.Open();
                SqlCommand sqlCommand = new SqlCommand("USE master ALTER DATABASE \"" + quotedDatabaseName + "\" SET MULTI_USER", connection);
                sqlCommand.ExecuteNonQuery();
            }
            catch (SqlException)
            {
            }
            finally
            {
                connection.Close();
            }
        }

        #endregion

        #region Other

        private void BackupFiles_Load(object sender, EventArgs e)
        {
            // Load can fire again when the form is shown once more. This flag keeps the one-time
            // setup from running twice.
            if (boolLoadFinished == false)
            {
                LoadAtFirstRun();
            }            
        }

        private void LoadAtFirstRun()
        {
            // The flag is set before the rest of the setup, so a Load event raised while setup
            // runs cannot start it a second time.
            boolLoadFinished = true;

            // DeclareCommonParameters runs first, ahead of the steps below that use the shared
            // settings.
            DeclareCommonParameters();
            //Reset Variable.
            formOpen = false;

            // Handlers are attached only here, so running setup twice would make a single OK click
            // restore twice.
            BackupFilesPositionForm.buttonOK.Click += new System.EventHandler(this.BackupFilesPositionForm_buttonSearch_Click);

            // Both lists start sorted on column 0 in ascending order. The first click on column 0
            // therefore switches that list to descending.
            currentColumnFile = 0;
            currentColumnPosition = 0;
            currentSortAscendingFile = true;
            currentSortAscendingPosition = true;

            // The index is the Type value stored in BackupLog: 0 for full and 1 for differential.
            // A stored type outside 0..1 throws when the set list is filled.
            backupType = new string[2];
            backupType[0] = "Full";
            backupType[1] = "Differential";

            // With no file chosen, ValidateForm keeps Delete and Restore disabled until an item is
            // activated in the file list.
            currentBackupFile = "";

            databaseWasRestored = false;
            // The saved layout is loaded before BackupResizeForm, so the controls are placed to
            // fit the restored size and splitter distance. If no layout file exists, the designer
            // size is used.
            LoadBackupForm();
            CheckFormValues(this);
            BackupResizeForm();
        }

        #endregion

        #region Events

        #region Events

        /// <summary>
        /// Runs when the position dialog's OK button is clicked. The dialog's combo box text
        /// becomes the position passed to RestoreDatabase, together with currentBackupFile.
        /// </summary>
        private void BackupFilesPositionForm_buttonSearch_Click(object sender, EventArgs e)
        {
            string message;
            WindowsAuthentication actionCompleted = true;

            // An empty position means nothing was chosen. The dialog then stays open and nothing
            // is restored.
            if (BackupFilesPositionForm.comboBox.Text != "")
            {
                // RestoreDatabase asks for confirmation itself. A No answer comes back here as
                // false, and then no success message is shown.
                actionCompleted = RestoreDatabase(currentBackupFile, BackupFilesPositionForm.comboBox.Text);

                // The dialog is closed whatever the outcome: success, failure or a cancelled
                // confirmation.
                BackupFilesPositionForm.CloseForm();

                if (actionCompleted == true)
                {
                    // The message is picked by the language code; any code not listed falls
                    // through to the last text.
                    if (selectedLanguage == "en")       { message = "The database has been restored."; }
                    else if (selectedLanguage == "no")  { message = "Databasen er gjenopprettet."; }
                    else if (selectedLanguage == "de")  { message = "Databasen er blevet gendannet."; }
                    else if (selectedLanguage == "fi")  { message = "Tietokanta on palautettu."; }
                    else                                { message = "Databasen har återställts."; }

                    MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Information);

                    // databaseWasRestored is set only after a successful restore. Activated resets
                    // it to false when the form is opened anew.
                    databaseWasRestored = true;
                }
            }
        }

        private void BackupFiles_Activated(object sender, EventArgs e)
        {
            WindowsAuthentication boolValue1 = true;

            // Focus goes to the position dialog while it is open. Otherwise the connection and
            // settings are reloaded each time the form is opened anew, tracked by formOpen.
            if (BackupFilesPositionForm.Visible == boolValue1)
            {
                BackupFilesPositionForm.Focus();
            }
            else if (formOpen != boolValue1)
            {
                // formOpen is set before the loads, so any further activation skips this block
                // until CloseForm clears the flag again.
                formOpen = true;
                LoadFileSettings();
                LoadSettings();
                LoadCurrentServer();
                LoadCurrentConnection();
                LoadCurrentUser();

                // The order matters. The database must be reached before user settings can be
                // read, and loggedInUser is checked for the Backup right only after
                // LoadUserSettings has succeeded.
                if (GetDatabaseFromServer(currentConnectionName) == false)
                {
                    NoConnectionToServerMessage();
                    // Close raises FormClosing, whose handler saves the layout and hides the form.
                    Close();
                }
                else if (LoadUserSettings(currentUserName, currentUserPassword) == false)
                {
                    NoConnectionToServerMessage();
                    Close();
                }
                else if (loggedInUser.Backup == false)
                {
                    NoUserAccessMessage();
                    // CloseForm hides the form directly, without a FormClosing event.
                    CloseForm();
                }
                else
                {
                    // Every new opening starts with no file selected and an empty position list.
                    // The file list is then read again from BackupLog.
                    databaseWasRestored = false;
                    currentBackupFile = "";
                    ValidateForm();
                    listViewPosition.Items.Clear();
                    UpdateBackupFileList();
                }
            }
        }

        /// <summary>
        /// Delete and Restore both act on the selected backup file, so they are enabled only while
        /// one is set.
        /// </summary>
        private void ValidateForm()
        {
            if (currentBackupFile != "")
            {
                buttonDelete.Enabled = true;
                buttonRestore.Enabled = true;
            }
            else
            {
                buttonDelete.Enabled = false;
                buttonRestore.Enabled = false;
            }
        }

        private void BackupFiles_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is cancelled and the form is hidden instead. This keeps the instance and its
            // handlers for the next time it is opened.
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            CloseForm();
        }

        /// <summary>
        /// Saves the layout, clears formOpen so the next activation reloads everything, and hides
        /// the form. The result of the save is not checked, so a failed save does not keep the form
        /// open.
        /// </summary>
        private void CloseForm()
        {
            WindowsAuthentication actionCompleted = false;

            actionCompleted = SaveBackupForm();

            formOpen = false;
            this.Visible = false;
        }

        private void BackupFiles_SizeChanged(object sender, EventArgs e)
        {
            BackupResizeForm();
        }

        /// <summary>
        /// Clicking the column already sorted reverses the direction, and clicking a new column
        /// starts ascending. For example, column 1 ascending, then click 1 gives descending, then
        /// click 2 gives column 2 ascending.
        /// </summary>
        private void listViewFile_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            WindowsAuthentication isClickedColumnAscending = true;

            if (e.Column == currentColumnFile)
            {
                if (currentSortAscendingFile == isClickedColumnAscending)
                {
                    currentSortAscendingFile = false;
                }
                else if (currentSortAscendingFile != isClickedColumnAscending)
                {
                    currentSortAscendingFile = true;
                }
            }
            else
            {
                currentSortAscendingFile = true;
            }

            currentColumnFile = (Int16)e.Column;

            SortListView(listViewFile, (Int16)e.Column, currentSortAscendingFile);
        }

        /// <summary>
        /// Works the same as the file list handler, but keeps its own column and direction in
        /// currentColumnPosition and currentSortAscendingPosition, so sorting one list never
        /// changes the other.
        /// </summary>
        private void listViewPosition_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            WindowsAuthentication isClickedColumnAscending = true;

            if (e.Column == currentColumnPosition)
            {
                if (currentSortAscendingPosition == isClickedColumnAscending)
                {
                    currentSortAscendingPosition = false;
                }
                else if (currentSortAscendingPosition != isClickedColumnAscending)
                {
                    currentSortAscendingPosition = true;
                }
            }
            else
            {
                currentSortAscendingPosition = true;
            }

            currentColumnPosition = (Int16)e.Column;

            SortListView(listViewPosition, (Int16)e.Column, currentSortAscendingPosition);
        }

        #endregion Events

        #region Save/Open

        /// <summary>
        /// The layout is saved as length-prefixed strings in a fixed order: a tag, X, Y, width,
        /// height, seven column widths and the splitter distance. LoadBackupForm reads them back in
        /// exactly that order.
        /// </summary>
        private bool SaveBackupForm()
        {
            BinaryWriter writer;
            FileStream fileStream = null;
            Int16 tries = 0;

            // Up to maxSaveAttempts tries are made, with a pause of timeBetweenSaveLoad between
            // them. FileMode.Create replaces any earlier file, so a successful save never leaves
            // old trailing data.
            while (tries < maxSaveAttempts)
            {
                try
                {
                    fileStream = new FileStream(formDirectory + "BackupF.frm", FileMode.Create);
                    writer = new BinaryWriter(fileStream);
                    // The tag is read back by LoadBackupForm but not compared there, so it only
                    // takes up the first slot in the sequence.
                    writer.Write("BackupF");
                    // Numbers are written as strings by Convert.ToString, so each value is stored
                    // with a length prefix followed by its digits.
                    writer.Write(Convert.ToString(Location.X));
                    writer.Write(Convert.ToString(Location.Y));
                    writer.Write(Convert.ToString(Size.Width));
                    writer.Write(Convert.ToString(Size.Height));
                    writer.Write(Convert.ToString(columnHeader1.Width));
                    writer.Write(Convert.ToString(columnHeader2.Width));
                    writer.Write(Convert.ToString(columnHeader3.Width));
                    writer.Write(Convert.ToString(columnHeader4.Width));
                    writer.Write(Convert.ToString(columnHeader5.Width));
                    writer.Write(Convert.ToString(columnHeader6.Width));
                    writer.Write(Convert.ToString(columnHeader7.Width));
                    writer.Write(Convert.ToString(splitContainer1.SplitterDistance));
                    fileStream.Close();
                    return true;
                }
                catch (Exception)
                {
                    // fileStream can still be null if the open failed. The inner catch swallows
                    // that too, and the save is then retried after a pause.
                    try { fileStream.Close(); }
                    catch (Exception) { }
                    Thread.Sleep(timeBetweenSaveLoad);
                }
                tries++;
            }
            // Reached only after every attempt failed. The extra close ignores its own error,
            // including a null stream.
            try { fileStream.Close(); }
            catch (Exception) { }
            return false;
        }

        /// <summary>
        /// Returns true when every value was read and applied, and false when the file is missing
        /// or every attempt fails. Values are applied as they are read, so a failure partway
        /// through keeps the earlier ones; for example, a bad height leaves the new Location in
        /// place.
        /// </summary>
        private bool LoadBackupForm()
        {
            BinaryReader reader;
            FileStream fileStream = null;
            Int16 tries = 0;

            // Up to maxLoadAttempts tries are made, each reading the whole file again from the
            // start.
            while (tries < maxLoadAttempts)
            {
                try
                {
                    fileStream = new FileStream(formDirectory + "BackupF.frm", FileMode.Open, FileAccess.Read);
                    reader = new BinaryReader(fileStream);
                    // The tag string is skipped and not checked, so any file with enough values is
                    // accepted.
                    reader.ReadString();
                    Point newPoint;
                    // Negative values parse, so a form saved partly off screen comes back at the
                    // same negative position.
                    newPoint = new Point(Convert.ToInt16(reader.ReadString()), Convert.ToInt16(reader.ReadString()));
                    Location = newPoint;
                    Size newSize;
                    // Values are read with ToInt16, so a stored number above 32767 fails. Every
                    // failure except a missing file leads to a retry.
                    newSize = new Size(new Point(Convert.ToInt16(reader.ReadString()), Convert.ToInt16(reader.ReadString())));
                    Size = newSize;
                    columnHeader1.Width = Convert.ToInt16(reader.ReadString());
                    columnHeader2.Width = Convert.ToInt16(reader.ReadString());
                    columnHeader3.Width = Convert.ToInt16(reader.ReadString());
                    columnHeader4.Width = Convert.ToInt16(reader.ReadString());
                    columnHeader5.Width = Convert.ToInt16(reader.ReadString());
                    columnHeader6.Width = Convert.ToInt16(reader.ReadString());
                    columnHeader7.Width = Convert.ToInt16(reader.ReadString());
                    splitContainer1.SplitterDistance = Convert.ToInt16(reader.ReadString());
                    fileStream.Close();
                    return true;
                }
                catch (Exception exception)
                {
                    try { fileStream.Close(); }
                    catch (Exception) { }
                    // A missing file means no layout has been saved yet. Retrying would not help,
                    // so the designer defaults are kept.
                    if (exception is FileNotFoundException)
                    {
                        return false;
                    }
                    Thread.Sleep(timeBetweenSaveLoad);
                }
                tries++;
            }
            return false;
        }

        #endregion Save/Open

        #region Help

        private void BackupResizeForm()
        {
            Point newLocation;
            Size newSize;

            // Vx and Vy are how far the form has grown past its designed size of 482 by 283,
            // scaled. For example, with a ratio of 1 and extra 0, a width of 582 gives Vx = 100,
            // so the split container becomes 541 wide.
            int Vx = Size.Width - Convert.ToInt32(autoScaleRatioX * 482) - Convert.ToInt32(autoScaleExtraX);
            int Vy = Size.Height - Convert.ToInt32(autoScaleRatioY * 283) - Convert.ToInt32(autoScaleExtraY);

            // The split container grows one to one with the form. Because Size is built from a
            // Point, X becomes the width and Y becomes the height.
            newLocation = new Point(Convert.ToInt32(autoScaleRatioX * 441) + Vx, Convert.ToInt32(autoScaleRatioY * 187) + Vy);
            newSize = new Size(newLocation);
            splitContainer1.Size = newSize;
            // The Close button moves with both the width and the height. The other three buttons
            // keep their scaled X and move only down by Vy.
            newLocation = new Point(Convert.ToInt32(autoScaleRatioX * 378) + Vx, Convert.ToInt32(autoScaleRatioY * 210) + Vy);
            buttonClose.Location = newLocation;
            newLocation = new Point(Convert.ToInt32(autoScaleRatioX * 12), Convert.ToInt32(autoScaleRatioY * 210) + Vy);
            buttonRestore.Location = newLocation;
            newLocation = new Point(Convert.ToInt32(autoScaleRatioX * 93), Convert.ToInt32(autoScaleRatioY * 210) + Vy);
            buttonRestoreFromFile.Location = newLocation;
            newLocation = new Point(Convert.ToInt32(autoScaleRatioX * 209), Convert.ToInt32(autoScaleRatioY * 210) + Vy);
            buttonDelete.Location = newLocation;

            Int16 FromLeft;
            // The margins are rounded to whole pixels. For example, a ratio of 1.25 turns 8 into
            // 10 and 13 into 16.
            FromLeft = Convert.ToInt16(autoScaleRatioX * 8);

            Int16 FromRight;
            FromRight = Convert.ToInt16(autoScaleRatioX * 13);

            Int16 FromBottom;
            FromBottom = Convert.ToInt16(autoScaleRatioY * 8);

            // The file list fills the left panel and the position list fills the right panel, each
            // inset by the scaled margins.
            newLocation = new Point(splitContainer1.SplitterDistance - FromLeft, splitContainer1.Height - FromBottom);
            newSize = new Size(newLocation);
            listViewFile.Size = newSize;
            // The position list takes the width to the right of the splitter less the right
            // margin. For example, 441 minus 200 minus 13 gives 228.
            listViewPosition.Size = new Size(new Point((splitContainer1.Width - splitContainer1.SplitterDistance) - FromRight, splitContainer1.Height - FromBottom));
        }

        /// <summary>
        /// Moving the splitter changes Panel1's size, so both lists are sized again to fit their
        /// panels.
        /// </summary>
        private void splitContainer1_Panel1_SizeChanged(object sender, EventArgs e)
        {
            BackupResizeForm();
        }

        #endregion Help

        /// <summary>
        /// Rebuilds the file list from the active BackupLog rows. After a SqlException the list
        /// stays empty, because it was cleared before the query.
        /// </summary>
        private void UpdateBackupFileList()
        {
            listViewFile.Items.Clear();

            var connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);

            try
            {
                var sqlCommand = new SqlCommand
                {
                    Connection = connection,
                    CommandType = CommandType.Text
                };

                string storedProcedure = "";

                // DISTINCT applies to the FileName and Name pair, so one file logged under two
                // different names appears twice.
                storedProcedure = "SELECT DISTINCT FileName,Name " +
                                    " FROM BackupLog " +
                                    " WHERE Active = \'True\'";

                // The format text has no placeholder, so the form's Name is not used and the query
                // is sent as written.
                sqlCommand.CommandText = string.Format(storedProcedure, Name);

                connection.Open();

                SqlDataReader dataReader;
                dataReader = sqlCommand.ExecuteReader();

                if (dataReader.HasRows)
                {
                    while (dataReader.Read())
                    {
                        // Log rows with a blank file name, such as the blank rows written back
                        // after a restore, are not listed.
                        if (dataReader["FileName"].ToString().Trim() != "")
                        {
                            AddItem(dataReader["FileName"].ToString(), dataReader["Name"].ToString());
                        }
                    }
                }
            }
            catch (SqlException error)
            {
                SqlExceptionError(error);
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Adds one row to the file list with the file name, the logged name and a location text.
        /// The location comes from two checks: whether the server reports the file, and whether
        /// File.Exists finds it on this machine.
        /// </summary>
        private void AddItem(string fileName, string name)
        {
            bool onServerResult = false;
            WindowsAuthentication boolValue1 = true;
            string locationText;
            bool onLocalResult = false;

            onLocalResult = false;

            // The server-side check is skipped for a local server, where the local File.Exists
            // result covers the same disk.
            if (boolLocalServer == false)
            {
                // GetFileStatusFromServer must return exactly "YES" for the file to count as on
                // the server; any other answer counts as not found.
                onServerResult = (GetFileStatusFromServer(fileName) == "YES") ? true : false;
            }

            try
            {
                // File.Exists can throw on some paths. A failure counts as not found locally.
                onLocalResult = (File.Exists(fileName) == boolValue1) ? true : false;
            }
            catch (Exception) { }

            // Both found gives the combined text, server only gives the server text, local only
            // gives the local text, and neither gives the unknown text. Each is chosen by language
            // code, with the last text as the fallback.
            if (onServerResult == boolValue1)
            {
                if (onLocalResult == boolValue1)
                {
                    if (selectedLanguage == "en")       { locationText = "Server / Local"; }
                    else if (selectedLanguage == "no")  { locationText = "Server / Lokal"; }
                    else if (selectedLanguage == "de")  { locationText = "Server / Lokal"; }
                    else if (selectedLanguage == "fi")  { locationText = "Palvelin / Paikallinen"; }
                    else                                { locationText = "Server / Lokalt"; }
                }
                else
                {
                    if (selectedLanguage == "en")       { locationText = "Server"; }
                    else if (selectedLanguage == "no")  { locationText = "Server"; }
                    else if (selectedLanguage == "de")  { locationText = "Server"; }
                    else if (selectedLanguage == "fi")  { locationText = "Palvelin"; }
                    else                                { locationText = "Server"; }
                }
            }
            else if (onLocalResult == boolValue1)
            {
                if (selectedLanguage == "en")       { locationText = "Local"; }
                else if (selectedLanguage == "no")  { locationText = "Lokal"; }
                else if (selectedLanguage == "de")  { locationText = "Lokal"; }
                else if (selectedLanguage == "fi")  { locationText = "Paikallinen"; }
                else                                { locationText = "Lokalt"; }
            }
            else
            {
                if (selectedLanguage == "en")       { locationText = "Unknown"; }
                else if (selectedLanguage == "no")  { locationText = "Ukjent"; }
                else if (selectedLanguage == "de")  { locationText = "Ukendt"; }
                else if (selectedLanguage == "fi")  { locationText = "Tuntematon"; }
                else                                { locationText = "Okänd"; }
            }

            // The columns are added in order: file name, logged name, location. The column headers
            // are expected to follow the same order.
            var listViewItem = new ListViewItem();
            listViewItem.Text = fileName;
            listViewItem.SubItems.Add(name);
            listViewItem.SubItems.Add(locationText);
            listViewFile.Items.Add(listViewItem);
            var disposable = listViewItem as IDisposable;
            disposable?.Dispose();
        }

        /// <summary>
        /// Loads the positions of the first selected item in the file list. The Count check keeps
        /// the do-while from indexing into an empty list.
        /// </summary>
        private void listViewFile_ItemActivate(object sender, EventArgs e)
        {
            WindowsAuthentication boolValue1 = true;
            int columnCounter = 0;

            if (0 < listViewFile.Items.Count)
            {
                do
                {
                    if (listViewFile.Items[columnCounter].Selected == boolValue1)
                    {
                        LoadSelectedBackupFile(listViewFile.Items[columnCounter].Text);
                        break;
                    }
                    columnCounter++;
                }
                while (columnCounter < listViewFile.Items.Count);
            }
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            CloseForm();
        }

        /// <summary>
        /// Fills the position list with every active log row for the given file and makes it the
        /// current file. Type is used as an index into backupType, and Deactivated must parse as
        /// "True" or "False". A failure of either raises an exception other than SqlException,
        /// which this method does not catch.
        /// </summary>
        private void LoadSelectedBackupFile(string fileName)
        {
            listViewPosition.Items.Clear();

            var connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);

            try
            {
                var sqlCommand = new SqlCommand
                {
                    Connection = connection,
                    CommandType = CommandType.Text
                };

                string storedProcedure = "";

                storedProcedure = "SELECT " +
                                       "BackupLogID," +
                                       "Position," +
                                       "Type," +
                                       "Deactivated," +
                                       "DateCreated" +
                                   " FROM BackupLog " +
                                   " WHERE Active = \'True\' " +
                                       "AND FileName = @FileName";

                sqlCommand.CommandText = string.Format(storedProcedure, Name);
                // The file name is sent as a parameter, so quotes in a path need no escaping here.
                // A null name is sent as an empty string, which matches no logged file name.
                sqlCommand.Parameters.AddWithValue("@FileName", fileName ?? "");

                connection.Open();

                SqlDataReader dataReader;
                dataReader = sqlCommand.ExecuteReader();

                if (dataReader.HasRows)
                {
                    while (dataReader.Read())
                    {
                        Int16 backupType;
                        backupType = Convert.ToInt16(dataReader["Type"].ToString());

                        AddFileItem(
                            dataReader["Position"].ToString(),
                            dataReader["DateCreated"].ToString(),
                            this.backupType[backupType],
                            Convert.ToBoolean(dataReader["Deactivated"].ToString()));
                    }
                }
            }
            catch (SqlException error)
            {
                SqlExceptionError(error);
                return;
            }
            finally
            {
                connection.Close();
            }
            // The selection is kept only when the query succeeded, so a failed load leaves the
            // Restore button state unchanged.
            currentBackupFile = fileName;

            ValidateForm();
        }

        /// <summary>
        /// Adds one row to the position list in this column order: position, date, type name and an
        /// active flag. The flag is the reverse of deactivated, using the shared yes/no texts.
        /// </summary>
        private void AddFileItem(string position, string date, string type, WindowsAuthentication deactivated)
        {
            WindowsAuthentication boolValue1 = true;

            var listViewItem = new ListViewItem();

            string yesNoText2;

            // The column shows whether the set is active, so a deactivated set is shown as "No".
            if (deactivated == boolValue1)
            {
                yesNoText2 = strStandard_No;
            }
            else
            {
                yesNoText2 = strStandard_Yes;
            }

            listViewItem.Text = position;
            listViewItem.SubItems.Add(date);
            listViewItem.SubItems.Add(type);
            listViewItem.SubItems.Add(yesNoText2);
            listViewPosition.Items.Add(listViewItem);
            var disposable = listViewItem as IDisposable;
            disposable?.Dispose();
        }

        /// <summary>
        /// Opens the position dialog for the current file and fills its combo box from BackupLog.
        /// Only active rows with Type '0', the full backups, are offered, so a differential set
        /// cannot be chosen here. With no file selected, nothing happens.
        /// </summary>
        private void buttonRestore_Click(object sender, EventArgs e)
        {
            if (currentBackupFile != "")
            {
                // The dialog is shown before its list is filled. After a SqlException it stays
                // open with an empty combo box, and the dialog's ValidateForm is not called.
                BackupFilesPositionForm.Visible = true;

                BackupFilesPositionForm.comboBox.Items.Clear();

                var connection = new SqlConnection();
                connection = ConnectToDatabase(databaseConnection2);

                try
                {
                    var sqlCommand = new SqlCommand
                    {
                        Connection = connection,
                        CommandType = CommandType.Text
                    };

                    string storedProcedure = "";

                    storedProcedure = "SELECT Position,DateCreated" +
                                       " FROM BackupLog " +
                                       " WHERE Active = \'True\'" +
                                         " AND Type = '0'" +
                                         " AND FileName = @FileName";

                    sqlCommand.CommandText = string.Format(storedProcedure, Name);
                    sqlCommand.Parameters.AddWithValue("@FileName", currentBackupFile ?? "");

                    connection.Open();

                    SqlDataReader dataReader;
                    dataReader = sqlCommand.ExecuteReader();

                    if (dataReader.HasRows)
                    {
                        while (dataReader.Read())
                        {
                            // Positions are added in the order the server returns them. The text
                            // chosen is later passed to RestoreDatabase unchanged.
                            BackupFilesPositionForm.comboBox.Items.Add(dataReader["Position"].ToString());
                        }
                    }
                }
                catch (SqlException error)
                {
                    SqlExceptionError(error);
                    return;
                }
                finally
                {
                    connection.Close();
                }
                BackupFilesPositionForm.ValidateForm();
            }
        }

        /// <summary>
        /// Builds a single-user switch and restore statement against a fixed database identifier
        /// and runs it. There is no catch block, so a SqlException leaves this method once the
        /// finally block has closed the connection.
        /// </summary>
        private void OLD_RestoreDatabase(string backupLogID, int position)
        {
            var connection = new SqlConnection();
            string databaseName = "";

            connection = ConnectToDatabase(databaseConnection2);

            if (databaseName == databaseName)
            {
                try
                {
                    var sqlCommand = new SqlCommand
                    {
                        Connection = connection,
                        CommandType = CommandType.Text
                    };

                    string storedProcedure = "";

                    storedProcedure = "Alter Database \"E:\\Ekonomi\\Ekonomi.mdf\"" +
                        "SET SINGLE_USER With ROLLBACK IMMEDIATE ; " +
                        " USE master" +
                        " RESTORE DATABASE \"E:\\Ekonomi\\Ekonomi.mdf\"" +
                        " FROM DISK = \'" + (currentBackupFile ?? "").Replace("'", "''") + "\'" +
                        " WITH FILE = " + databaseName + ", RECOVERY;";

                    sqlCommand.CommandText = string.Format(storedProcedure, Name);

                    connection.Open();

                    int result;
                    result = sqlCommand.ExecuteNonQuery();
                }
                finally
                {
                    connection.Close();
                }
            }
        }

        private void buttonRestoreFromFile_Click(object sender, EventArgs e)
        {
            WindowsAuthentication boolValue1 = true;
            string message;
            
            // The filter text lists .bak files first, so the dialog opens showing backup files.
            // Only the label of the all-files entry and the title change with the language code.
            if (selectedLanguage == "en")
            {
                openFileDialog.Filter = "Backup|*.bak|All|*.*";
                openFileDialog.Title = "Select backup file";
            }
            else if (selectedLanguage == "no")
            {
                openFileDialog.Filter = "Backup|*.bak|Alle|*.*";
                openFileDialog.Title = "Velg backupfil";
            }
            else if (selectedLanguage == "de")
            {
                openFileDialog.Filter = "Backup|*.bak|Alle|*.*";
                openFileDialog.Title = "Vælg backupfil";
            }
            else if (selectedLanguage == "fi")
            {
                openFileDialog.Filter = "Backup|*.bak|Kaikki|*.*";
                openFileDialog.Title = "Valitse varmuuskopiotiedosto";
            }
            else
            {
                openFileDialog.Filter = "Backup|*.bak|Alla|*.*";
                openFileDialog.Title = "Välj backupfil";
            }

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                // Any file the user picks is passed on. RestoreDatabase still asks for
                // confirmation before anything is changed.
                if (!string.IsNullOrEmpty(openFileDialog.FileName))
                {
                    // An empty position restores the default backup set in the chosen file.
                    if (RestoreDatabase(openFileDialog.FileName, "") == boolValue1)
                    {
                        if (selectedLanguage == "en")       { message = "The database has been restored."; }
                        else if (selectedLanguage == "no")  { message = "Databasen er gjenopprettet."; }
                        else if (selectedLanguage == "de")  { message = "Databasen er blevet gendannet."; }
                        else if (selectedLanguage == "fi")  { message = "Tietokanta on palautettu."; }
                        else                                { message = "Databasen har återställts."; }

                        MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Information);

                        // The file list is not rebuilt after this restore. It is refreshed the
                        // next time the form is opened and activated.
                        databaseWasRestored = true;
                    }
                }
            }
        }
        #endregion
    }
}
