/*
 * Manages the backup profiles kept in the BackupProfile table and runs backups from them for the
 * DatabaseBackup form. Button handlers call BackupSaveNew, BackupSaveChanges and BackupDelete.
 * Each of these opens a connection from ConnectToDatabase(databaseConnection2), runs one
 * parameterised statement and closes the connection in finally. It then refreshes the list or adds
 * an item and writes a log entry. The field currentBackup holds the selected profile's ID as text:
 * an insert sets it, BackupClear empties it, and BackupTextBoxChanged uses it to decide whether
 * Save New or Save Changes is enabled. PerformBackups reads every active profile and hands each
 * one to BackupDatabase while a wait form shows progress. The language codes en, no, de and fi
 * choose the text of messages, dialog filters and control labels.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Data.SqlClient;

namespace Ekonomi
{
    public partial class DatabaseBackup : Form
    {
        /// <summary>
        /// Marks the selected profile inactive rather than removing its row. PerformBackups reads
        /// only rows whose Active is 'True', so a deleted profile is no longer backed up. When
        /// currentBackup is null or empty the method does nothing at all.
        /// </summary>
        private void BackupDelete()
        {
            if (!string.IsNullOrEmpty(currentBackup))
            {
                SqlConnection sqlConnection1 = new SqlConnection();

                SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);

                // The confirmation is asked only when boolMessageDelete is true; otherwise the
                // delete goes ahead without a prompt. Choosing No returns before any database work
                // is done.
                if (boolMessageDelete == true)
                {
                    string messageText = "";

                    // Any language code other than en, no, de and fi falls through to the last
                    // branch.
                    if(selectedLanguage == "en")
                        messageText = "Do you want to delete this backup profile?";
                    else if (selectedLanguage == "no")
                        messageText = "Vil du slette denne backup-profilen?";
                    else if (selectedLanguage == "de")
                        messageText = "Vil du slette denne backup-profil?";
                    else if (selectedLanguage == "fi")
                        messageText = "Haluatko poistaa tämän varmuuskopiointiprofiilin?";
                    else
                        messageText = "Vill du ta bort denna backup profil?";


                    // Passing this as the owner keeps the question box modal to this form.
                    if (MessageBox.Show(this, messageText, GetMessageTitle(messageText), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        return;
                    }
                }

                // On a SqlException the error is reported and the method returns, so the list
                // refresh, log entry and clearing below run only after the update succeeded.
                try
                {
                    SqlCommand sqlCommand = new SqlCommand();
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.CommandType = CommandType.Text;

                    string sql = "";

                    sql = "UPDATE BackupProfile SET Active = 'False', UserModified = @UserModified, DateModified = @DateModified  WHERE BackupProfileID = @BackupProfileID";

                    sqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                    // DateModified takes the local clock time, converted by ConvertToSqlDateTime
                    // before it is sent.
                    sqlCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(DateTime.Now));
                    // currentBackup is the profile ID as text, in the same form BackupSaveNew
                    // reads back from @@identity.
                    sqlCommand.Parameters.AddWithValue("@BackupProfileID", currentBackup);

                    // The SQL text contains no {0} placeholder, so String.Format returns it
                    // unchanged. A literal brace added to this SQL would be read as a format item
                    // and make Format throw FormatException.
                    sqlCommand.CommandText = String.Format(sql, this.Name);
                    sqlConnection.Open();
                    int count = sqlCommand.ExecuteNonQuery();
                }
                catch (System.Data.SqlClient.SqlException sqlException)
                {
                    SqlExceptionError(sqlException);
                    return;
                }
                finally
                {
                    // Always call Close when done reading.
                    sqlConnection.Close();
                }

                UpdateBackupList();

                // The log entry is written before BackupClear, because BackupClear sets
                // currentBackup to "" and the entry needs the deleted ID.
                InsertLogEntry(SqlTransactionType.Delete, "BackupProfile", currentBackup);

                BackupClear();
            }
        }


        /// <summary>
        /// Empties the editing fields and disables all three save and delete buttons. Because
        /// currentBackup becomes "", the next call to BackupTextBoxChanged can enable only Save
        /// New. comboBoxType is left as it is.
        /// </summary>
        private void BackupClear()
        {
            int integer = 0;
            textBoxFile.Text = "";
            textBoxName.Text = "";
            checkBoxFormat.Checked = false;
            checkBoxCopyOnly.Checked = false;
            // Assigning 0 needs numericUpDownExpire's Minimum to allow zero; NumericUpDown throws
            // ArgumentOutOfRangeException for a value outside its range.
            numericUpDownExpire.Value = integer;
            buttonSaveNew.Enabled = false;
            buttonSaveChanges.Enabled = false;
            buttonDelete.Enabled = false;
            currentBackup = "";
        }

        /// <summary>
        /// Inserts a new active profile built from the form fields and reads its generated ID back
        /// into currentBackup. It then adds the profile to the list and logs the insert.
        /// </summary>
        private void BackupSaveNew()
        {
            SqlConnection sqlConnection1 = new SqlConnection();

            SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;

                string sql = "";


                // Both timestamps come from separate DateTime.Now calls, so they may differ by the
                // time between the two calls.
                DateTime currentdateTime = DateTime.Now;
                DateTime dateTimeModified = DateTime.Now;

                // The batch ends with select @@identity, so ExecuteReader returns one row holding
                // the last identity value generated on this connection, under the column name
                // IdentityNo.
                sql = "INSERT INTO [BackupProfile] " +
                    "([Active],[Name],[Type],[FileName],[Format],[CopyOnly],[ExpireDays]," +
                    "[DateCreated],[DateModified],[UserCreated],[UserModified]) " +

                    "VALUES(" +

                    "'True', @Name, @Type, @FileName, @Format, @CopyOnly, @ExpireDays, " +
                    "@DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo";

                sqlCommand.Parameters.AddWithValue("@Name", textBoxName.Text);
                // Type is stored as the position of the combo text in backupType. If the text
                // equals backupType[1] the value is "1". Array.IndexOf gives "-1" when the text is
                // not in the array. PerformBackups later treats any Type above 0 as true for its
                // fifth BackupDatabase argument.
                sqlCommand.Parameters.AddWithValue("@Type", Array.IndexOf(backupType, comboBoxType.Text).ToString());
                sqlCommand.Parameters.AddWithValue("@FileName", textBoxFile.Text);
                // bool.ToString gives "True" or "False", which PerformBackups turns back into a
                // bool with Convert.ToBoolean.
                sqlCommand.Parameters.AddWithValue("@Format", checkBoxFormat.Checked.ToString());
                sqlCommand.Parameters.AddWithValue("@CopyOnly", checkBoxCopyOnly.Checked.ToString());
                // The decimal is stored as text. PerformBackups parses it with Convert.ToInt16, so
                // it must be a whole number within Int16 range.
                sqlCommand.Parameters.AddWithValue("@ExpireDays", numericUpDownExpire.Value.ToString());
                sqlCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(currentdateTime));
                sqlCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateTimeModified));
                sqlCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                sqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                sqlCommand.CommandText = String.Format(sql, this.Name);

                sqlConnection.Open();

                SqlDataReader reader = sqlCommand.ExecuteReader();

                string tempString = "";
                // When a row comes back, currentBackup becomes the new ID. From then on
                // BackupTextBoxChanged treats the form as editing an existing profile.
                if (reader.HasRows)
                {
                    reader.Read();
                    currentBackup = (reader["IdentityNo"].ToString());
                }

                // BackupSaved runs inside the try, before finally closes the connection. AddItem
                // and the log entry run only after a successful insert, because the catch returns.
                BackupSaved();
            }
            catch (System.Data.SqlClient.SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                return;
            }
            finally
            {
                // Always call Close when done reading.
                sqlConnection.Close();
            }
            // The new list entry receives the ID, the type text and the file path.
            AddItem(currentBackup, comboBoxType.Text, textBoxFile.Text);
            InsertLogEntry(SqlTransactionType.Insert, "BackupProfile", currentBackup);
        }

        /// <summary>
        /// Writes the form fields over the row of the selected profile, then refreshes the list and
        /// logs the update. A File field that is blank or only whitespace stops the save and shows
        /// a localized message instead.
        /// </summary>
        private void BackupSaveChanges()
        {
            string messageText = "";

            if (!string.IsNullOrEmpty(textBoxFile.Text.Trim()))
            {
                SqlConnection sqlConnection1 = new SqlConnection();

                SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);

                try
                {
                    SqlCommand sqlCommand = new SqlCommand();
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.CommandType = CommandType.Text;

                    string sql = "";

                    DateTime dateTimeModified = DateTime.Now;

                    sql = "UPDATE BackupProfile SET Name = @Name, " +
                    "Type = @Type, " +
                    "FileName = @FileName, " +
                    "Format = @Format, " +
                    "CopyOnly = @CopyOnly, " +
                    "ExpireDays = @ExpireDays, " +
                    "DateModified = @DateModified, " +
                    "UserModified = @UserModified " +
                    "WHERE BackupProfileID = @BackupProfileID";

                    sqlCommand.Parameters.AddWithValue("@Name", textBoxName.Text);
                    sqlCommand.Parameters.AddWithValue("@Type", Array.IndexOf(backupType, comboBoxType.Text).ToString());
                    sqlCommand.Parameters.AddWithValue("@FileName", textBoxFile.Text);
                    sqlCommand.Parameters.AddWithValue("@Format", checkBoxFormat.Checked.ToString());
                    sqlCommand.Parameters.AddWithValue("@CopyOnly", checkBoxCopyOnly.Checked.ToString());
                    sqlCommand.Parameters.AddWithValue("@ExpireDays", numericUpDownExpire.Value.ToString());
                    sqlCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateTimeModified));
                    sqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                    // A null currentBackup is sent as "" as the ID to match.
                    sqlCommand.Parameters.AddWithValue("@BackupProfileID", currentBackup ?? "");

                    sqlCommand.CommandText = String.Format(sql, this.Name);

                    sqlConnection.Open();

                    int count = sqlCommand.ExecuteNonQuery();
                }
                catch (System.Data.SqlClient.SqlException sqlException)
                {
                    SqlExceptionError(sqlException);
                    return;
                }
                finally
                {
                    // Always call Close when done reading.
                    sqlConnection.Close();
                }
                // BackupSaved, UpdateBackupList and InsertLogEntry run in this order, and only
                // when the update raised no SqlException.
                BackupSaved();

                UpdateBackupList();

                InsertLogEntry(SqlTransactionType.Update, "BackupProfile", currentBackup);
            }
            else
            {
                
                if (selectedLanguage == "en")
                    messageText = "The 'File' field must have a value.";
                else if (selectedLanguage == "no")
                    messageText = "Feltet 'File' må ha en verdi.";
                else if (selectedLanguage == "de")
                    messageText = "Feltet 'Fil' skal have en værdi.";
                else if (selectedLanguage == "fi")
                    messageText = "Kentässä on oltava arvo.";
                else
                    messageText = "Fältet 'Fil' måste ha ett värde.";

                // Unlike the delete prompt, this box is shown without an owner window.
                MessageBox.Show(messageText, GetMessageTitle(messageText), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

      

        private void buttonSaveNew_Click(object sender, EventArgs e)
        {
            BackupSaveNew();
        }

        private void buttonSaveChanges_Click(object sender, EventArgs e)
        {
            BackupSaveChanges();
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            BackupDelete();
        }

        private void buttonClear_Click(object sender, EventArgs e)
        {
            BackupClear();
        }

        /// <summary>
        /// Activating a list item hands over to SelectBackup.
        /// </summary>
        private void listView_ItemActivate(object sender, EventArgs e)
        {
            SelectBackup();
        }

        /// <summary>
        /// The Focused check limits the reaction to edits made while the box has focus. Text set
        /// from code while focus is elsewhere, for example by BackupClear or by the browse dialog,
        /// is neither recoloured nor re-checked.
        /// </summary>
        private void textBoxFile_TextChanged(object sender, EventArgs e)
        {
            if (textBoxFile.Focused == true)
            {
                ValidateTextBoxChange(textBoxFile);
               
                // The button state is worked out from the text before RemoveInvalidPathChar cleans
                // it on the next line.
                BackupTextBoxChanged();

                // Writing the cleaned text back while the box still has focus can raise this
                // handler again, this time with the cleaned text.
                textBoxFile.Text = RemoveInvalidPathChar(textBoxFile.Text, false);
            }
        }

        private void textBoxName_TextChanged(object sender, EventArgs e)
        {
            if (textBoxName.Focused == true)
            {
                ValidateTextBoxChange(textBoxName);
                BackupTextBoxChanged();
            }
        }

        /// <summary>
        /// Marks a field as edited by giving it colorChangedText. This method only sets the colour
        /// and never restores it.
        /// </summary>
        private void ValidateTextBoxChange(TextBox textBox)
        {
            textBox.ForeColor = colorChangedText;
        }

        /// <summary>
        /// Enables at most one of the two save buttons. Both need a non-empty File text and Type
        /// text, and currentBackup decides which one applies. Example: with currentBackup "7", a
        /// file path and a type chosen, Save Changes is on and Save New is off. With currentBackup
        /// "" the reverse holds, and with an empty File both are off.
        /// </summary>
        private void BackupTextBoxChanged()
        {
            if (!string.IsNullOrEmpty(currentBackup) && !string.IsNullOrEmpty(textBoxFile.Text) && !string.IsNullOrEmpty(comboBoxType.Text))
            {
                buttonSaveChanges.Enabled = true;
            }
            else
            {
                buttonSaveChanges.Enabled = false;
            }

            if (string.IsNullOrEmpty(currentBackup) && !string.IsNullOrEmpty(textBoxFile.Text) && !string.IsNullOrEmpty(comboBoxType.Text))
            {
                buttonSaveNew.Enabled = true;
            }
            else
            {
                buttonSaveNew.Enabled = false;
            }
        }

      

        /// <summary>
        /// The Filter string is pairs of display text and pattern separated by '|', so each
        /// language offers .bak files and all files. The File box changes only when the user clicks
        /// OK and a name was chosen, so cancelling keeps the current path.
        /// </summary>
        private void OpenFileDialogForm()
        {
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

            if (openFileDialog.ShowDialog() == DialogResult.OK)//if the user clicked OK
            {
                if (!string.IsNullOrEmpty(openFileDialog.FileName))
                {
                    textBoxFile.Text = openFileDialog.FileName;
                }
            }
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialogForm();
        }


        /// <summary>
        /// BackupTextBoxChanged runs on every index change, including changes made from code. The
        /// warning appears only when the user picks backupType[1] while the combo has focus.
        /// </summary>
        private void comboBoxType_SelectedIndexChanged(object sender, EventArgs e)
        {
            BackupTextBoxChanged();

            if (comboBoxType.Focused == true)
            {
                if (comboBoxType.Text == backupType[1])
                {
                    string messageText = "";

                    // The message takes both type names from backupType, so editing that array
                    // changes the warning's wording.
                    if (selectedLanguage == "en")
                        messageText = "'" + backupType[1] + "'" + " " + " requires manual restoration. Use only " + " '" + backupType[0] + "' backup if you are not sure how to use this.";
                    else if (selectedLanguage == "no")
                        messageText = "'" + backupType[1] + "'" + "  krever manuell tilbakestilling. Bruk kun '" + backupType[0] + "' backup hvis du er usikker.";
                    else if (selectedLanguage == "de")
                        messageText = "'" + backupType[1] + "'" + " kræver manuel nulstilling. Brug kun '" + backupType[0] + "' backup, hvis du er usikker.";
                    else if (selectedLanguage == "fi")
                        messageText = "'" + backupType[1] + "'" + " vaatii manuaalisen palautuksen. Käytä vain '" + backupType[0] + "' varmuuskopiota, jos et ole varma.";
                    else
                        messageText = "'" + backupType[1] + "'" + " backup kräver manuell återställning. Använd endast '" + backupType[0] + "' backup om du är osäker.";

                    MessageBox.Show(messageText, GetMessageTitle(messageText), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// Runs a fixed RESTORE DATABASE against master over the profile database connection. WITH
        /// FILE = 5 picks the fifth backup set in the media file, and REPLACE lets the restore
        /// overwrite an existing database. There is no catch here, so SQL errors reach the caller
        /// after finally has closed the connection.
        /// </summary>
        private void LoadFile()
        {
            SqlConnection sqlConnection1 = new SqlConnection();

            SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;

                string sql = "";

                sql = (" USE master RESTORE DATABASE \"E:\\Ekonomi\\Ekonomi.mdf\" FROM DISK = 'K:\\Backup\\Eko.Bak' WITH FILE = 5, REPLACE");

                sqlCommand.CommandText = String.Format(sql, this.Name);

                sqlConnection.Open();

                int count = sqlCommand.ExecuteNonQuery();
            }
            finally
            {
                // Always call Close when done reading.
                sqlConnection.Close();
            }
        }

        private void buttonBackup_Click(object sender, EventArgs e)
        {
            PerformBackups();
        }

        /// <summary>
        /// Refuses to start when the database name is missing under Windows authentication.
        /// Otherwise it counts the active profiles to size the progress steps and then backs up
        /// each active profile in turn while the wait form is shown.
        /// </summary>
        private void PerformBackups()
        {
            string messageText = "";

            // A backup is blocked only when FileName is blank and Windows authentication is on.
            // With SQL authentication, an empty FileName passes on to BackupDatabase.
            if (databaseConnection2.FileName.Trim() == "" && databaseConnection2.WindowsAuthentication == true)
            {
                if (selectedLanguage == "en")
                    messageText = "The name of the specified database is empty. A database name must be specified in the database connection settings before a backup can be made.";
                else if (selectedLanguage == "no")
                    messageText = "Navnet på den angitte databasen er tom. Et databasenavn må spesifiseres i innstillingene til databaseforbindelsen før en sikkerhetskopiering kan gjøres.";
                else if (selectedLanguage == "de")
                    messageText = "Navnet på den angivne database er tom. Et navn skal angives i indstillingerne til databaseforbindelsen, før en sikkerhedskopi kan foretages.";
                else if (selectedLanguage == "fi")
                    messageText = "Määritetyn tietokannan nimi on tyhjä. Tietokannan nimi on määritettävä tietokantayhteysasetuksissa, ennen kuin varmuuskopiointi voidaan tehdä.";
                else
                    messageText = "Namnet på angiven databas är tomt. Ett namn på databasen måste anges under inställningar för databasanslutningen innan en backup kan göras.";

                MessageBox.Show(messageText, GetMessageTitle(messageText), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                // ProcessStart is paired with ProcessStop on both ways out below: the early return
                // after a failed count and the normal end.
                ProcessStart();

                SqlConnection sqlConnection1 = new SqlConnection();

                SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);

                int number;
                int count = 0;

                try
                {
                    SqlCommand sqlCommand = new SqlCommand();
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.CommandType = CommandType.Text;

                    string sql = "";

                    // Counts active profiles only to work out the progress value passed to
                    // WaitFormUpdate.
                    sql = "SELECT COUNT (" + "BackupProfileID" + ") AS 'COUNT' FROM " + "BackupProfile" + " WHERE Active = 'True'";

                    sqlCommand.CommandText = String.Format(sql, this.Name);
                    sqlConnection.Open();
                    SqlDataReader reader = sqlCommand.ExecuteReader();

                    string tempString = "";
                    if (reader.HasRows)
                    {
                        reader.Read();
                        count = Convert.ToInt32(reader["COUNT"].ToString());
                    }
                }
                catch (System.Data.SqlClient.SqlException sqlException)
                {
                    SqlExceptionError(sqlException);
                    ProcessStop();
                    return;
                }
                finally
                {
                    // Always call Close when done reading.
                    sqlConnection.Close();
                }

                // 1000 is split into count + 1 shares, with a floor of 1. Example: 3 profiles give
                // 1000 / 4 = 250; 1500 profiles give 0, which is raised to 1; no profiles keeps
                // 1000.
                number = 1000;

                if (count > 0)
                {
                    number = 1000 / (count + 1);
                    if (number < 1)
                    {
                        number = 1;
                    }
                }

                if (selectedLanguage == "en")
                    messageText = "Performing backup...";
                else if (selectedLanguage == "no")
                    messageText = "Utfør sikkerhetskopiering...";
                else if (selectedLanguage == "de")
                    messageText = "Udfør sikkerhedskopiering...";
                else if (selectedLanguage == "fi")
                    messageText = "Varmuuskopiointi...";
                else
                    messageText = "Utför backup...";

                // The wait form is shown only after the count succeeded, so the early return above
                // leaves nothing to hide.
                WaitFormShow();
                WaitFormUpdate(1, messageText);
                

                try
                {
                    SqlCommand sqlCommand = new SqlCommand();
                    // The same SqlConnection is reused; it was closed in the finally above and is
                    // opened again here, which a closed SqlConnection allows.
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.CommandType = CommandType.Text;

                    string sql = "";

                    sql = "SELECT Name,Type,FileName,Format,CopyOnly,ExpireDays FROM " + "BackupProfile" + " WHERE Active = 'True'";

                    sqlCommand.CommandText = String.Format(sql, this.Name);
                    sqlConnection.Open();
                    SqlDataReader reader = sqlCommand.ExecuteReader();

                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            bool tempBool;
                            // The stored Type is an index into backupType. Any value above 0 gives
                            // true, while 0 and -1 give false.
                            if (Convert.ToInt16(reader["Type"].ToString()) > 0)
                            {
                                tempBool = true;
                            }
                            else
                            {
                                tempBool = false;
                            }

                            if (tempBool == true)
                            {
                                if (selectedLanguage == "en")
                                    messageText = "Performing backup to ";
                                else if (selectedLanguage == "no")
                                    messageText = "Utfør sikkerhetskopiering til ";
                                else if (selectedLanguage == "de")
                                    messageText = "Udfør sikkerhedskopiering til ";
                                else if (selectedLanguage == "fi")
                                    messageText = "Varmuuskopiointi tiedostoon: ";
                                else
                                    messageText = "Utför backup till ";
                            }
                            else
                            {
                                if (selectedLanguage == "en")
                                    messageText = "Performing backup to ";
                                else if (selectedLanguage == "no")
                                    messageText = "Utfør sikkerhetskopiering til ";
                                else if (selectedLanguage == "de")
                                    messageText = "Udfør sikkerhedskopiering til ";
                                else if (selectedLanguage == "fi")
                                    messageText = "Varmuuskopiointi tiedostoon: ";
                                else
                                    messageText = "Utför backup till ";
                            }


                            // Each profile passes the same number together with its own target
                            // file name.
                            WaitFormUpdate(number, messageText + reader["FileName"].ToString());

                            tempBool = false;

                            if (Convert.ToInt16(reader["Type"].ToString()) > 0)
                            {
                                tempBool = true;
                            }
                            else
                            {
                                tempBool = false;
                            }

                            // The arguments are the database name from the connection settings,
                            // the profile name, the target file, the Format flag, the Type flag
                            // worked out above, a constant false, the CopyOnly flag and
                            // ExpireDays. Convert.ToBoolean needs the "True"/"False" text that the
                            // save methods write.
                            BackupDatabase(databaseConnection2.FileName, reader["Name"].ToString(), reader["FileName"].ToString(), Convert.ToBoolean(reader["Format"].ToString()), tempBool, false, Convert.ToBoolean(reader["CopyOnly"].ToString()), Convert.ToInt16(reader["ExpireDays"].ToString()));
                        }
                    }
                }
                catch (System.Data.SqlClient.SqlException sqlException)
                {
                    // A SqlException ends the loop, so the remaining profiles are skipped. The
                    // wait form is still hidden and ProcessStop still runs afterwards.
                    SqlExceptionError(sqlException);
                }
                finally
                {
                    // Always call Close when done reading.
                    sqlConnection.Close();
                }

                WaitFormHide();

                ProcessStop();
            }
        }
        /// <summary>
        /// Same pattern as the text boxes: react only to focused edits, recolour the control, then
        /// re-evaluate the save buttons.
        /// </summary>
        private void checkBoxFormat_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxFormat.Focused == true)
            {
                ValidateCheckBoxChange(checkBoxFormat);
               
                BackupTextBoxChanged();
            }
        }

        private void ValidateCheckBoxChange(CheckBox checkBox)
        {
            checkBox.ForeColor = colorChangedText;
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            CloseForm();
        }

        private void checkBoxCopyOnly_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxCopyOnly.Focused == true)
            {
                ValidateCheckBoxChange(checkBoxCopyOnly);
               
                BackupTextBoxChanged();
            }
        }

        /// <summary>
        /// A value set from code while the control lacks focus leaves both its colour and the
        /// buttons unchanged.
        /// </summary>
        private void numericUpDownExpire_ValueChanged(object sender, EventArgs e)
        {
            if (numericUpDownExpire.Focused == true)
            {
                ValidatenNumericUpDownChange(numericUpDownExpire);

                BackupTextBoxChanged();
            }
        }

        private void ValidatenNumericUpDownChange(NumericUpDown numericUpDown)
        {
            numericUpDown.ForeColor = colorChangedText;
        }

        /// <summary>
        /// Sets the labels, buttons, list column headers and window caption from the parameter.
        /// Only en, no and de have their own branch; every other code, fi included, gets the texts
        /// of the last branch. The method reads only its parameter and does not assign the
        /// selectedLanguage field used by the message branches elsewhere in this class.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            if (selectedLanguage == "en")
            {
                labelFile.Text = "File";
                labelType.Text = "Type";
                groupBox.Text = "Backup profile";
                checkBoxCopyOnly.Text = "Copy only";
                labelExpire.Text = "Overwrite after (days)";
                checkBoxFormat.Text = "Format";
                labelName.Text = "Name";
                buttonBrowse.Text = "Select";
                buttonClear.Text = "Clear";
                buttonDelete.Text = "Delete";
                buttonSaveChanges.Text = "Save Changes";
                buttonSaveNew.Text = "Save New";

                columnHeader1.Text = "ID";
                columnHeader2.Text = "Type";
                columnHeader3.Text = "File";

                buttonClose.Text = "Close";
                buttonBackup.Text = "Backup";

                this.Text = "Backup of database";
            }
            else if (selectedLanguage == "no")
            {
                labelFile.Text = "Fil";
                labelType.Text = "Type";
                groupBox.Text = "Backup profil";
                checkBoxCopyOnly.Text = "Kun kopi";
                labelExpire.Text = "Skriv over etter (dager)";
                checkBoxFormat.Text = "Formatere";
                labelName.Text = "Navn";
                buttonBrowse.Text = "Velg";
                buttonClear.Text = "Tøm";
                buttonDelete.Text = "Slett";
                buttonSaveChanges.Text = "Lagre Endring";
                buttonSaveNew.Text = "Lagre Ny";

                columnHeader1.Text = "ID";
                columnHeader2.Text = "Type";
                columnHeader3.Text = "Fil";

                buttonClose.Text = "Lukk";
                buttonBackup.Text = "Backup";

                this.Text = "Backup av database";
            }
            else if (selectedLanguage == "de")
            {
                labelFile.Text = "Fil";
                labelType.Text = "Type";
                groupBox.Text = "Backup profil";
                checkBoxCopyOnly.Text = "Kun kopi";
                labelExpire.Text = "Overskriv efter (dage)";
                checkBoxFormat.Text = "Formatere";
                labelName.Text = "Navn";
                buttonBrowse.Text = "Vælg";
                buttonClear.Text = "Tøm";
                buttonDelete.Text = "Slet";
                buttonSaveChanges.Text = "Gem Ændring";
                buttonSaveNew.Text = "Gem Ny";

                columnHeader1.Text = "ID";
                columnHeader2.Text = "Type";
                columnHeader3.Text = "Fil";

                buttonClose.Text = "Lukk";
                buttonBackup.Text = "Backup";

                this.Text = "Backup af database";
            }
            else
            {
                labelFile.Text = "Fil";
                labelType.Text = "Typ";
                groupBox.Text = "Backup profil";
                checkBoxCopyOnly.Text = "Enbart kopia";
                labelExpire.Text = "Skriv över efter (dagar)";
                checkBoxFormat.Text = "Formatera";
                labelName.Text = "Namn";
                buttonBrowse.Text = "Välj";
                buttonClear.Text = "Rensa";
                buttonDelete.Text = "Ta Bort";
                buttonSaveChanges.Text = "Spara Ändring";
                buttonSaveNew.Text = "Spara Ny";

                columnHeader1.Text = "ID";
                columnHeader2.Text = "Typ";
                columnHeader3.Text = "Fil";

                buttonClose.Text = "Stäng";
                buttonBackup.Text = "Backup";

                this.Text = "Backup av databas";
            }
        }

        /// <summary>
        /// Holds two strings, both starting empty.
        /// </summary>
        private class MainDatabaseTables
        {
            public string Name;
            public string ShowName;

            public MainDatabaseTables()
            {
                string tempString = "";
                Name = tempString;
                ShowName = tempString;
            }
        }

        /// <summary>
        /// Starts at X = 0, Y = 0 and an empty Name; Copy overwrites all three from another
        /// instance.
        /// </summary>
        private class DocumentSize
        {
            public double X;
            public double Y;
            public string Name;

            public DocumentSize()
            {
                X = 0;
                Y = 0;
                Name = "";
            }

            /// <summary>
            /// A null argument throws NullReferenceException. Doubles and strings are assigned by
            /// value, so later changes to copy's fields do not flow back.
            /// </summary>
            public void Copy(DocumentSize copy)
            {
                X = copy.X;
                Y = copy.Y;
                Name = copy.Name;
            }
        }

        /// <summary>
        /// Five Int16 fields and three bool flags, all set to zero or false by the constructor
        /// along with empty strings.
        /// </summary>
        private class Users
        {
            public string Name;
            public string Password;
            public Int16 Administrator;
            public Int16 Customer;
            public Int16 Product;
            public Int16 Order;
            public Int16 Bill;
            public bool Print;
            public bool Settings;
            public bool Backup;

            public Users()
            {
                string tempString = "";
                Name = tempString;
                Password = tempString;
                Administrator = 0;
                Customer = 0;
                Product = 0;
                Order = 0;
                Bill = 0;
                Print = false;
                Settings = false;
                Backup = false;
            }

            /// <summary>
            /// Assigns all ten fields from the argument; a null argument throws
            /// NullReferenceException.
            /// </summary>
            public void Copy(Users copy)
            {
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
            /// Ten areas below, Customer through Offer, each have Read, SaveNew, SaveChanges and
            /// Delete fields of type UserAccess. Six of these areas also have an Int32
            /// MaxSearchResults field.
            /// </summary>
            public string UserName;
            public string FullName;
            public string Password;
            public bool Admin;

            //Password criteria
            public Int16 PasswordCriteria;

            //Customer
            public UserAccess CustomerRead;
            public UserAccess CustomerSaveNew;
            public UserAccess CustomerSaveChanges;
            public UserAccess CustomerDelete;
            public Int32 CustomerMaxSearchResults;

            //Template
            public UserAccess TemplateRead;
            public UserAccess TemplateSaveNew;
            public UserAccess TemplateSaveChanges;
            public UserAccess TemplateDelete;

            //Order
            public UserAccess OrderRead;
            public UserAccess OrderSaveNew;
            public UserAccess OrderSaveChanges;
            public UserAccess OrderDelete;
            public Int32 OrderMaxSearchResults;

            //Invoice
            public UserAccess BillRead;
            public UserAccess BillSaveNew;
            public UserAccess BillSaveChanges;
            public UserAccess BillDelete;
            public Int32 BillMaxSearchResults;

            //Payment
            public UserAccess PaymentRead;
            public UserAccess PaymentSaveNew;
            public UserAccess PaymentSaveChanges;
            public UserAccess PaymentDelete;
            public Int32 PaymentMaxSearchResults;

            //Verification
            public UserAccess VerificationRead;
            public UserAccess VerificationSaveNew;
            public UserAccess VerificationSaveChanges;
            public UserAccess VerificationDelete;

            //Company
            public UserAccess CompanyRead;
            public UserAccess CompanySaveNew;
            public UserAccess CompanySaveChanges;
            public UserAccess CompanyDelete;

            //Ticket
            public UserAccess TicketRead;
            public UserAccess TicketSaveNew;
            public UserAccess TicketSaveChanges;
            public UserAccess TicketDelete;

            //Document
            public UserAccess DocumentRead;
            public UserAccess DocumentSaveNew;
            public UserAccess DocumentSaveChanges;
            public UserAccess DocumentDelete;
            public Int32 DocumentMaxSearchResults;

            //Offer
            public UserAccess OfferRead;
            public UserAccess OfferSaveNew;
            public UserAccess OfferSaveChanges;
            public UserAccess OfferDelete;
            public Int32 OfferMaxSearchResults;

            //Allow
            public bool Print;
            public bool Settings;
            public bool Backup;
            public bool BackupRemote;
            public bool PrintTemplate;
            public bool MassUpdate;
            public bool Export;
            public bool Email;
            public bool ChangePassword;
            public bool LogSelect;
            /// <summary>
            /// The Log fields come in single and Multi pairs for select, update, insert and delete,
            /// plus single flags for export, print and email.
            /// </summary>
            public bool LogMultiSelect;
            public bool LogUpdate;
            public bool LogMultiUpdate;
            public bool LogInsert;
            public bool LogMultiInsert;
            public bool LogDelete;
            public bool LogMultiDelete;
            public bool LogExport;
            public bool LogPrint;
            public bool LogEmail;
        }
    }
}
