/*
 * Handles files attached to ticket notes, manual database backup to a file, and a set of menu,
 * button and field event handlers on the main form. Deleting selected note files marks each one
 * inactive in two tables, deletes its copy on disk and then drops the rows from the list. Opening
 * or copying a note file picks either the copy on disk or one fetched through
 * SelectFileFromDatabase, depending on noteFileOption and on which copy exists. Menu handlers set
 * currentAction before showing a shared form, and StandardListForm is told which list to show
 * first. Picker date limits are set from one base date, and choosing a document template fills the
 * active tab's title and description, replacing customer placeholders.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Diagnostics;
using System.Drawing.Printing;
using System.IO;
using System.IO.Compression;
using System.Resources;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Net.Mail;
using System.Security.Principal;
using System.Net.Sockets;
using System.Management;
using BarcodeLib;

namespace Ekonomi
{
    public partial class Form1 : Form
    {

        private Backups[] backup = new Backups[1];

        // NoteFileOption:
        // 1 = Files in both database and file system
        // 2 = Files in file system only
        public int noteFileOption;


        /// <summary>
        /// Soft-deletes every selected file in listViewTicketFiles for currentNote. It needs Full
        /// TicketSaveChanges access and may ask for confirmation first. For each selected item it
        /// sets Active to 'False' in NoteFile and then in FileTable, then deletes the disk copy. A
        /// SqlException on either update reports the error and jumps to Skip, past
        /// RemoveSelectedItems, so the list keeps every row, including rows whose database records
        /// were already deactivated.
        /// </summary>
        void DeleteSelectedTicketFiles()
        {
            // boolTrue is always true, so each comparison against it is a plain boolean test.
            Boolean boolTrue = true;

            if (loggedInUser.TicketSaveChanges == UserAccess.Full)
            {
                // boolMessageDelete decides whether the question is asked; when it is false,
                // deletion goes ahead without a prompt.
                if (boolMessageDelete == boolTrue)
                {
                    string message;
                    // The text is chosen by the selectedLanguage code; any code other than the
                    // four listed falls through to the last text.
                    if (selectedLanguage == "en") message = "Do you want to delete selected files?";
                    else if (selectedLanguage == "no") message = "Vil du slette valgte filer?";
                    else if (selectedLanguage == "de") message = "Vil du slette valgte filer?";
                    else if (selectedLanguage == "fi") message = "Haluatko poistaa valitut tiedostot?";
                    else message = "Vill du ta bort markerade filer?";

                    // Answering No jumps to Skip before any connection is made, so nothing in the
                    // database, on disk or in the list changes.
                    if (MessageBox.Show(this, message, GetMessageTitle(message),
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) goto Skip;
                }

                // The connection built here is replaced at once by the one from ConnectToDatabase,
                // which is then reused for every item.
                SqlConnection sqlConnection = new SqlConnection();
                // The same connection is opened and closed around each single command, so it is
                // never left open between items or after an error.
                sqlConnection = ConnectToDatabase(databaseConnection2);

                // ProcessStart here and ProcessStop after the list update bracket the whole loop.
                ProcessStart();

                // The loop walks all items by index and only tests Selected, so no row is removed
                // while the indexes are in use; removal happens once after the loop.
                for (int listViewIndex = 0; listViewIndex < listViewTicketFiles.Items.Count; listViewIndex++)
                {
                    if (listViewTicketFiles.Items[listViewIndex].Selected == boolTrue)
                    {
                        try
                        {
                            SqlCommand sqlCommand = new SqlCommand();
                            sqlCommand.Connection = sqlConnection;
                            sqlCommand.CommandType = System.Data.CommandType.Text;

                            string sqlString = "";

                            // The row is kept and only marked inactive. Only rows matching both
                            // the file name and currentNote are changed, so several rows with the
                            // same name under the same note would all be marked. The timestamp is
                            // written into the SQL text, while the user, file name and note are
                            // passed as parameters.
                            sqlString = 
                                "UPDATE NoteFile " +
                                "SET Active = 'False', DateModified = '" + ConvertToSqlDateTime(DateTime.Now) +
                                "', UserModified = @UserModified" +
                                "  WHERE FileName = @FileName" + 
                                " AND NoteID = @NoteID";
                            sqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                            sqlCommand.Parameters.AddWithValue("@FileName", listViewTicketFiles.Items[listViewIndex].Text ?? "");
                            // A null currentNote becomes an empty string, which then matches only
                            // rows whose NoteID is empty.
                            sqlCommand.Parameters.AddWithValue("@NoteID", currentNote ?? "");

                            // The SQL text has no format placeholders, so string.Format returns it
                            // as written.
                            sqlCommand.CommandText = string.Format(sqlString, this.Name);

                            sqlConnection.Open();

                            // The row count is not checked, so zero matching rows counts as
                            // success and the method goes on to the next step.
                            int affectedRows = sqlCommand.ExecuteNonQuery();
                        }
                        catch (SqlException sqlException)
                        {
                            // The error is reported after the finally block closes the connection.
                            // Items earlier in the loop keep their changes.
                            SqlExceptionError(sqlException);
                            goto Skip;
                        }
                        finally
                        {
                            sqlConnection.Close();
                        }
                        try
                        {
                            SqlCommand sqlCommand = new SqlCommand();
                            sqlCommand.Connection = sqlConnection;
                            sqlCommand.CommandType = System.Data.CommandType.Text;

                            string sqlString = "";

                            // FileTable rows belong to a note when TableName is 'Note' and TableID
                            // equals currentNote. This update runs only after the NoteFile update
                            // for the same item succeeded.
                            sqlString =
                                "UPDATE FileTable " +
                                "SET Active = 'False',  DateModified = '" + ConvertToSqlDateTime(DateTime.Now) +
                                "',  UserModified = @UserModified" +
                                "  WHERE FileName = @FileName" +
                                " AND TableName = 'Note' AND TableID = @TableID";
                            sqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                            sqlCommand.Parameters.AddWithValue("@FileName", listViewTicketFiles.Items[listViewIndex].Text ?? "");
                            sqlCommand.Parameters.AddWithValue("@TableID", currentNote ?? "");
                            sqlCommand.CommandText = string.Format(sqlString, this.Name);

                            sqlConnection.Open();

                            int affectedRows = sqlCommand.ExecuteNonQuery();
                        }
                        catch (SqlException sqlException)
                        {
                            SqlExceptionError(sqlException);
                            goto Skip;
                        }
                        finally
                        {
                            sqlConnection.Close();
                        }

                        // Disk copies live under noteFileFolder, then the ticket, then the note.
                        // For example, folder C:\Files, ticket 12, note 34 and item a.pdf give
                        // C:\Files\12\34\a.pdf.
                        string fileName = noteFileFolder + "\\" + currentMainTicket + "\\" +
                            currentNote + "\\" + listViewTicketFiles.Items[listViewIndex].Text;
                        if (File.Exists(fileName))
                        {
                            // Delete errors are ignored, so a locked file stays on disk while its
                            // database rows are already inactive.
                            try { File.Delete(fileName); }
                            catch (Exception) { ; }
                        }
                    }
                }

                // Drops all still-selected rows in one pass, after every selected item has been
                // processed.
                RemoveSelectedItems(listViewTicketFiles);

                ProcessStop();
            }
            else AccessDeniedMessage();
        // Shared exit for the declined prompt and the database error paths.
        Skip:
            ;
        }

        /// <summary>
        /// Activating an item opens every selected file, not only the activated one.
        /// </summary>
        private void listViewTicketFile_ItemActivate(object sender, EventArgs e)
        {
            SelectTicketFile(listViewTicketFiles);
        }

        // Select NoteFile in ListView
        private void SelectTicketFile(ListView listView, string targetDirectory)
        {
            // Handles each selected item. When targetDirectory is empty the file is opened with
            // the shell; otherwise a copy ends up in targetDirectory. The copy is taken from disk
            // or through SelectFileFromDatabase, as chosen below.
            Boolean boolTrue = true;
            string fileName, tempFileName, fileNameAndTableName;

            for (int listViewIndex = 0; listViewIndex < listView.Items.Count; listViewIndex++)
            {
                if (listView.Items[listViewIndex].Selected == boolTrue)
                {
                    fileName = "";
                    // This path is passed to SelectFileFromDatabase and becomes the file used when
                    // that call returns true. It lies in targetDirectory when one is given, and in
                    // tempDirectory otherwise.
                    if (targetDirectory != "")
                        fileNameAndTableName = targetDirectory + "\\" + listView.Items[listViewIndex].Text;
                    else fileNameAndTableName = tempDirectory + "\\" + listView.Items[listViewIndex].Text;

                    // Disk path with the same layout that DeleteSelectedTicketFiles deletes from.
                    tempFileName = this.noteFileFolder + "\\" + currentMainTicket + "\\" +
                        currentNote + "\\" + listView.Items[listViewIndex].Text;

                    // NoteFileOption:
                    // 1 = Files in both database and file system
                    // 2 = Files in file system only
                    int noteFileRetrieveOption = 0;
                    // When noteFileOption is 2, an existing disk file wins and the database is
                    // never queried. Otherwise the database is tried first and the disk copy is
                    // the fallback. If neither is found, fileName stays empty and
                    // noteFileRetrieveOption stays 0.
                    if (noteFileOption == 2 && System.IO.File.Exists(tempFileName))
                    {
                        noteFileRetrieveOption = 2;
                        fileName = tempFileName;
                    }
                    // Select NoteFile in database
                    else if (SelectFileFromDatabase("Note", this.currentNote, fileNameAndTableName) == true)
                    {
                        noteFileRetrieveOption = 1;
                        fileName = fileNameAndTableName;
                    }
                    // Select NoteFile in file system
                    else if (System.IO.File.Exists(tempFileName))
                    {
                        noteFileRetrieveOption = 2;
                        fileName = tempFileName;
                    }

                    // Only a file found on disk is copied here; a file found through the database
                    // used a path that already lies in targetDirectory. The copy overwrites any
                    // existing file of the same name.
                    if (targetDirectory != "" && noteFileRetrieveOption == 2)
                    {
                        try
                        {
                            // Copy file from temp file to file in another directory
                            System.IO.File.Copy(tempFileName, targetDirectory + "\\" + listView.Items[listViewIndex].Text, true);
                        }
                        catch (Exception ex)
                        {
                            // A failed copy is logged and shown, and the loop goes on with the
                            // next selected item.
                            DateTime dateTime = DateTime.Now;
                            SaveErrorLogEntry(dateTime, "Error when copying file: " + fileName, ex.Message);
                            MessageBox.Show(ex.Message, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    // Open the file
                    if (targetDirectory == "")
                    {
                        try
                        {
                            // Process.Start opens the file with the program associated with its
                            // type. An empty fileName, when no copy was found, makes it throw, and
                            // that is reported below.
                            Process.Start(fileName);
                        }
                        catch (Exception ex)
                        {
                            DateTime dateTime = DateTime.Now;
                            SaveErrorLogEntry(dateTime, "Error when opening file: " + fileName, ex.Message);
                            MessageBox.Show(ex.Message, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            // Unlike a failed copy, a failed open stops the loop, so any later
                            // selected files are not opened.
                            break;
                        }
                    }
                }
            }
        }

        private void SelectTicketFile(ListView listView)
        {
            // An empty target directory selects the open path in the overload above.
            SelectTicketFile(listView, "");
        }

        private void ToolStripMenuItemBackupToFile_Click(object sender, EventArgs e)
        {
            ManualBackupToFile();
        }

        /// <summary>
        /// Backs up the database to a file the user picks. The attempt is refused only when the
        /// connection has no database file name and uses Windows authentication. A blank file name
        /// with the other authentication mode still reaches the dialog, where Path.GetFileName
        /// gives an empty bakFileName.
        /// </summary>
        private void ManualBackupToFile()
        {
            Boolean boolTrue = true;
            string strTemp;
            // Both conditions must hold for the refusal message; no backup is tried in that case.
            if (databaseConnection2.FileName.Trim() == "" && databaseConnection2.WindowsAuthentication == boolTrue)
            {
                string message;
                if (selectedLanguage == "en") message = "A filename must be specified for the database " +
                    "under the connection settings in EconExact Server. If no filename for " +
                    "the database is specified, backup can be done via EconExact Server instead.";
                else if (selectedLanguage == "no") message = "Et filnavn må angis for databasen under tilkoblingsinnstillingene " + 
                    "i EconExact Server. Hvis det ikke er oppgitt et filnavn for databasen, kan backup gjøres via EconExact Server " +
                    "i stedet.";
                else if (selectedLanguage == "de") message = "Et filnavn skal angives til databasen under forbindelsesindstillingerne " + 
                    "i EconExact Server. Hvis der ikke er angivet et filnavn til databasen, kan backup ske via EconExact Server " +
                    "i stedet.";
                else if (selectedLanguage == "fi") message = 
	                "Tietokannalle on määritettävä tiedostonimi yhteysasetuksissa. Jos tietokannasta ei ole tiedostonimiä, " +
	                "varmuuskopiointi voidaan tehdä sen sijaan palvelimen kautta.";
                else message = "Ett filnamn måste anges för databasen under inställningarna för anslutningen i EconExact Server. " + 
                    "Om inget filnamn för databasen angetts kan backup istället göras via EconExact Server.";

                MessageBox.Show(message, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                // Each language gets its own filter and title. The .bak entry comes first in every
                // filter, so it is the initial file type.
                if (selectedLanguage == "en")
                {
                    saveFileDialog.Filter = "Backup|*.bak|All|*.*";
                    saveFileDialog.Title = "Backup to file";
                }
                else if (selectedLanguage == "no")
                {
                    saveFileDialog.Filter = "Backup|*.bak|Alle|*.*";
                    saveFileDialog.Title = "Sikkerhetskopiering til fil";
                }
                else if (selectedLanguage == "de")
                {
                    saveFileDialog.Filter = "Backup|*.bak|Alle|*.*";
                    saveFileDialog.Title = "Sikkerhedskopiering til fil";
                }
                else if (selectedLanguage == "fi")
                {
                    saveFileDialog.Filter = "Backup|*.bak|Kaikki|*.*";
                    saveFileDialog.Title = "Varmuuskopio tiedostoon";
                }
                else
                {
                    saveFileDialog.Filter = "Backup|*.bak|Alla|*.*";
                    saveFileDialog.Title = "Backup till fil";
                }
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // An OK result with an empty name does nothing.
                    if (!string.IsNullOrEmpty(saveFileDialog.FileName))
                    {
                        string bakFileName = "";
                        try
                        {
                            // Strips the folder from the database file name, for example
                            // D:\Data\Econ.mdf gives Econ.mdf. If this throws, the message below
                            // is shown and the backup is skipped.
                            bakFileName = Path.GetFileName(databaseConnection2.FileName);
                        }
                        catch (Exception)
                        {
                            if (selectedLanguage == "en")
                                strTemp = "A filename must be specified for the backup file.";
                            else if (selectedLanguage == "no")
                                strTemp = "Et filnavn må spesifiseres for backupfilen.";
                            else if (selectedLanguage == "de")
                                strTemp = "Et filnavn skal angives for backupfilen.";
                            else if (selectedLanguage == "fi")
                                strTemp = "Varmuuskopiotiedostolle on määritettävä tiedostonimi.";
                            else
                                strTemp = "Ett filnamn måste anges för backupfilen.";
                            MessageBox.Show(strTemp, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            goto Skip;
                        }
                        ProcessStart();
                        // Passes the database file path, its bare name and the chosen target path;
                        // the remaining flag and number arguments are passed unchanged to
                        // BackupDatabase.
                        BackupDatabase(databaseConnection2.FileName,
                            bakFileName,
                            saveFileDialog.FileName, boolTrue, false, boolTrue, boolTrue, 0);
                        ProcessStop();
                    }
                }
            }

            Skip:
                ;
        }

        private void buttonBillPostMove_EnabledChanged(object sender, EventArgs e)
        {
            // Whenever other code enables this button for a user without Full BillSaveChanges
            // access, this turns it off again, so enabling code need not check rights. Setting an
            // already false Enabled raises no further event, so this does not loop.
            if (loggedInUser.BillSaveChanges != UserAccess.Full)
                buttonBillPostMove.Enabled = false;
        }

        private void buttonBillCopyPost_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.BillSaveChanges != UserAccess.Full)
                buttonBillCopyPost.Enabled = false;
        }

        private void buttonBillCredit_EnabledChanged(object sender, EventArgs e)
        {
            // Any BillSaveNew level above None keeps the credit button enabled, while the two
            // buttons above need Full BillSaveChanges.
            if (loggedInUser.BillSaveNew == UserAccess.None)
                buttonBillCredit.Enabled = false;
        }

        // Update the list in the combo box
        private void UpdateYourReferenceIntoComboBox(string sqlString, ComboBox comboBox)
        {
            // sqlString is appended as is, as an extra condition after the YourReference to
            // Customer join, so callers must pass valid condition text. Blank text leaves the
            // combo box untouched.
            if (sqlString.Trim() != "")
            {
                SqlConnection sqlConnection = new SqlConnection();
                sqlConnection = ConnectToDatabase(databaseConnection2);
                SqlDataReader resultSet;
                try
                {
                    SqlCommand sqlCommand = new SqlCommand();
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.CommandType = System.Data.CommandType.Text;

                    string sql = "";
                    sql =
                    "SELECT YourReference.Name FROM YourReference, Customer WHERE " +
                    "YourReference.Active = 'True' AND Yourreference.CustomerID = Customer.CustomerID AND " +
                    sqlString;
                    sqlCommand.CommandText = string.Format(sql, this.Name);

                    sqlConnection.Open();
                    resultSet = sqlCommand.ExecuteReader();

                    // Items are cleared only after the reader opens, so on a SqlException the old
                    // items stay.
                    comboBox.Items.Clear();
                    if (resultSet.HasRows)
                    {
                        // Every active name is added, but the combo text is set only while it is
                        // still empty. The first name read becomes the text, and text already
                        // present is kept.
                        while (resultSet.Read())
                        {
                            comboBox.Items.Add(resultSet["Name"].ToString());

                            // No mention in combo box, so use the first name found
                            if (String.IsNullOrEmpty(comboBox.Text))
                                comboBox.Text = resultSet["Name"].ToString();
                        }
                    }
                }
                catch (SqlException sqlException)
                {
                    SqlExceptionError(sqlException);
                }
                finally
                {
                    sqlConnection.Close();
                }
            }
        }

        private void splitContainer2_Panel2_SizeChanged(object sender, EventArgs e)
        {
            ResizeOfferSplitContainer();
        }

        private void textBoxPaymentOcr2_TextChanged(object sender, EventArgs e)
        {
            Boolean boolTrue = true;

            // Only edits made while the field has focus are validated and forwarded, so values
            // filled in by code do not count as user changes.
            if (textBoxPaymentOcr2.Focused == boolTrue)
            {
                ValidateTextBoxChange(textBoxPaymentOcr2);
                PaymentTextBoxChanged();
            }
        }

        private void checkBoxTemplateAgreementRenew_CheckedChanged(object sender, EventArgs e)
        {
            Boolean boolTrue = true;

            // Same focus rule as the payment field: code that sets the box does not trigger
            // validation or the template update.
            if (checkBoxTemplateAgreementRenew.Focused == boolTrue)
            {
                ValidateCheckBoxChange(checkBoxTemplateAgreementRenew);
                TemplateAgreementTextBoxChanged();
            }
        }

        private void checkBoxTemplateAgreementUpdatePrice_CheckedChanged(object sender, EventArgs e)
        {
            Boolean boolTrue = true;

            if (checkBoxTemplateAgreementUpdatePrice.Focused == boolTrue)
            {
                ValidateCheckBoxChange(checkBoxTemplateAgreementUpdatePrice);
                TemplateAgreementTextBoxChanged();
            }
        }

        private void checkBoxTemplateFeeInterest_CheckedChanged(object sender, EventArgs e)
        {
            Boolean boolTrue = true;

            if (checkBoxTemplateFeeInterest.Focused == boolTrue)
            {
                ValidateCheckBoxChange(checkBoxTemplateFeeInterest);
                TemplateFeeTextBoxChanged();
            }
        }

        private void toolStripMenuItemCurrency_Click(object sender, EventArgs e)
        {
            // currentAction is set before the form is shown, so the shared handlers know which
            // list is being edited.
            currentAction = Action.CurrencyList;
            MakeFormVisible(CurrencyListForm);
        }

        private void toolStripMenuItemTicketTitle_Click(object sender, EventArgs e)
        {
            currentAction = Action.TicketTitle;
            MakeFormVisible(TicketTitleForm);
        }

        private void toolStripMenuItemTerms_Click(object sender, EventArgs e)
        {
            currentAction = Action.StandardList;
            // StandardListForm serves several lists; UpdateForm loads the named list before the
            // form is made visible.
            StandardListForm.UpdateForm("Term");
            MakeFormVisible(StandardListForm);
        }

        private void toolStripMenuItemVat_Click(object sender, EventArgs e)
        {
            currentAction = Action.Vat;
            MakeFormVisible(VatForm);
        }

        private void toolStripMenuItemTitle_Click(object sender, EventArgs e)
        {
            currentAction = Action.StandardList;
            StandardListForm.UpdateForm("ReferenceTitle");
            MakeFormVisible(StandardListForm);
        }

        private void toolStripMenuItemUnit_Click(object sender, EventArgs e)
        {
            currentAction = Action.StandardList;
            StandardListForm.UpdateForm("Unit");
            MakeFormVisible(StandardListForm);
        }

        private void toolStripMenuItemDiscount_Click(object sender, EventArgs e)
        {
            currentAction = Action.StandardList;
            StandardListForm.UpdateForm("Discount");
            MakeFormVisible(StandardListForm);
        }

        private void toolStripMenuItemCountry_Click(object sender, EventArgs e)
        {
            currentAction = Action.StandardList;
            StandardListForm.UpdateForm("Country");
            MakeFormVisible(StandardListForm);
        }

        private void toolStripMenuItemInterest_Click(object sender, EventArgs e)
        {
            currentAction = Action.StandardList;
            StandardListForm.UpdateForm("Interest");
            MakeFormVisible(StandardListForm);
        }

        private void toolStripMenuItemDatabaseSettings_Click(object sender, EventArgs e)
        {
            currentAction = Action.DatabaseSettings;
            MakeFormVisible(DatabaseSettingsForm);
        }

        /// <summary>
        /// Sets the latest selectable date on many pickers to the base date plus a number of
        /// months. The bill date, remind date and add-order pickers get 6 months, and the others
        /// get 12. AddMonths clamps to the month end, so a base of 31 August plus 6 months gives 28
        /// February, or 29 February in a leap year.
        /// </summary>
        private void SetDateTimePickerMaxValues(DateTime dateTime)
        {
            SetDateTimePickerMaxValue(
                BillForm.dateTimePickerBillDate,
                dateTime, 6);
            SetDateTimePickerMaxValue(
                BillForm.dateTimePickerBillRemindDate,
                dateTime, 6);
            SetDateTimePickerMaxValue(
                BillForm.dateTimePickerBillDateFinal,
                dateTime, 12);
            SetDateTimePickerMaxValue(
                BillSearchForm.dateTimePickerModifiedTo,
                dateTime, 12);
            SetDateTimePickerMaxValue(
                BillSearchForm.dateTimePickerCreatedTo,
                dateTime, 12);
            SetDateTimePickerMaxValue(
                BillSearchForm.dateTimePickerBillTo,
                dateTime, 12);
            SetDateTimePickerMaxValue(
                BillSearchForm.dateTimePickerDueTo,
                dateTime, 12);
            SetDateTimePickerMaxValue(
                BillSearchForm.dateTimePickerPaidTo,
                dateTime, 12);
            SetDateTimePickerMaxValue(
                BillSearchForm.dateTimePickerModifiedFrom,
                dateTime, 12);
            SetDateTimePickerMaxValue(
                BillSearchForm.dateTimePickerCreatedFrom,
                dateTime, 12);
            SetDateTimePickerMaxValue(
                BillSearchForm.dateTimePickerBillFrom,
                dateTime, 12);
            SetDateTimePickerMaxValue(
                BillSearchForm.dateTimePickerDueFrom,
                dateTime, 12);
            SetDateTimePickerMaxValue(
                BillSearchForm.dateTimePickerPaidFrom,
                dateTime, 12);

            SetDateTimePickerMaxValue(
                AdvancedSearchAgreementForm.dateTimePickerCanceledTo,
                dateTime, 12);
            SetDateTimePickerMaxValue(
                AdvancedSearchAgreementForm.dateTimePickerFirstStartTo,
                dateTime, 12);
            SetDateTimePickerMaxValue(
                AdvancedSearchAgreementForm.dateTimePickerStartTo,
                dateTime, 12);
            SetDateTimePickerMaxValue(
                AdvancedSearchAgreementForm.dateTimePickerEndTo,
                dateTime, 12);
            SetDateTimePickerMaxValue(
                AdvancedSearchAgreementForm.dateTimePickerOrderTo,
                dateTime, 12);
            SetDateTimePickerMaxValue(
                AdvancedSearchAgreementForm.dateTimePickerBillStartTo,
                dateTime, 12);
            SetDateTimePickerMaxValue(
                AdvancedSearchAgreementForm.dateTimePickerModifiedTo,
                dateTime, 12);
            SetDateTimePickerMaxValue(
                AdvancedSearchAgreementForm.dateTimePickerCreatedTo,
                dateTime, 12);
            SetDateTimePickerMaxValue(
                AdvancedSearchAgreementForm.dateTimePickerCanceledFrom,
                dateTime, 12);
            SetDateTimePickerMaxValue(
                AdvancedSearchAgreementForm.dateTimePickerFirstStartFrom,
                dateTime, 12);
            SetDateTimePickerMaxValue(
                AdvancedSearchAgreementForm.dateTimePickerStartFrom,
                dateTime, 12);
            SetDateTimePickerMaxValue(
                AdvancedSearchAgreementForm.dateTimePickerEndFrom,
                dateTime, 12);
            SetDateTimePickerMaxValue(
                AdvancedSearchAgreementForm.dateTimePickerOrderFrom,
                dateTime, 12);
            SetDateTimePickerMaxValue(
                AdvancedSearchAgreementForm.dateTimePickerBillStartFrom,
                dateTime, 12);
            SetDateTimePickerMaxValue(
                AdvancedSearchAgreementForm.dateTimePickerModifiedFrom,
                dateTime, 12);
            SetDateTimePickerMaxValue(
                AdvancedSearchAgreementForm.dateTimePickerCreatedFrom,
                dateTime, 12);

            SetDateTimePickerMaxValue(
                DocumentSearchForm.dateTimePickerDateTo,
                dateTime, 12);
            SetDateTimePickerMaxValue(
                DocumentSearchForm.dateTimePickerModifiedTo,
                dateTime, 12);
            SetDateTimePickerMaxValue(
                DocumentSearchForm.dateTimePickerCreatedTo,
                dateTime, 12);
            SetDateTimePickerMaxValue(
                DocumentSearchForm.dateTimePickerDateFrom,
                dateTime, 12);
            SetDateTimePickerMaxValue(
                DocumentSearchForm.dateTimePickerModifiedFrom,
                dateTime, 12);
            SetDateTimePickerMaxValue(
                DocumentSearchForm.dateTimePickerCreatedFrom,
                dateTime, 12);

            SetDateTimePickerMaxValue(
                TicketSearchForm.dateTimePickerDateTo,
                dateTime, 12);
            SetDateTimePickerMaxValue(
                TicketSearchForm.dateTimePickerModifiedTo,
                dateTime, 12);
            SetDateTimePickerMaxValue(
                TicketSearchForm.dateTimePickerCreatedTo,
                dateTime, 12);
            SetDateTimePickerMaxValue(
                TicketSearchForm.dateTimePickerFollowUpTo,
                dateTime, 12);
            SetDateTimePickerMaxValue(
                TicketSearchForm.dateTimePickerFinalisedTo,
                dateTime, 12);
            SetDateTimePickerMaxValue(
                TicketSearchForm.dateTimePickerDateFrom,
                dateTime, 12);
            SetDateTimePickerMaxValue(
                TicketSearchForm.dateTimePickerModifiedFrom,
                dateTime, 12);
            SetDateTimePickerMaxValue(
                TicketSearchForm.dateTimePickerCreatedFrom,
                dateTime, 12);
            SetDateTimePickerMaxValue(
                TicketSearchForm.dateTimePickerFollowUpFrom,
                dateTime, 12);
            SetDateTimePickerMaxValue(
                TicketSearchForm.dateTimePickerFinalisedFrom,
                dateTime, 12);

            // MonthCalendar controls need their own helper because they are not DateTimePickers.
            SetMonthCalenderMaxValue(
                StatisticsDataForm.monthCalendarTo,
                dateTime, 12);
            SetMonthCalenderMaxValue(
                StatisticsDataForm.monthCalendarFrom,
                dateTime, 12);

            SetDateTimePickerMaxValue(
                MassUpdateDateForm.dateTimePicker,
                dateTime, 12);

            SetDateTimePickerMaxValue(
                PrintBillForm.dateTimePickerNewDate,
                dateTime, 12);
            SetDateTimePickerMaxValue(
                PrintBillForm.dateTimePickerBillDateFrom,
                dateTime, 12);
            SetDateTimePickerMaxValue(
                PrintBillForm.dateTimePickerBillDateTo,
                dateTime, 12);
            SetDateTimePickerMaxValue(
                PrintBillForm.PrintBillAddForm.dateTimePickerBillDateFrom,
                dateTime, 12);
            SetDateTimePickerMaxValue(
                PrintBillForm.PrintBillAddForm.dateTimePickerBillDateTo,
                dateTime, 12);

            SetDateTimePickerMaxValue(
                AddOrderForm.dateTimePicker,
                dateTime, 6);
        }

        /// <summary>
        /// DateTimePicker.MaxDate throws ArgumentException if the new limit is earlier than the
        /// picker's MinDate. A current Value above the new limit is pulled down to it.
        /// </summary>
        private void SetDateTimePickerMaxValue(DateTimePicker dateTimePicker, DateTime dateTime, short months)
        {
            DateTime maxDateTime = dateTime.AddMonths(months);
            dateTimePicker.MaxDate = maxDateTime;
        }

        private void SetMonthCalenderMaxValue(MonthCalendar monthCalendar, DateTime dateTime, short months)
        {
            DateTime maxDateTime = dateTime.AddMonths(months);
            monthCalendar.MaxDate = maxDateTime;
        }

        private void toolStripMenuItemPrintSetup_Click(object sender, EventArgs e)
        {
            // The dialog edits the print document's page settings and is handed the document
            // first. On OK the document is assigned back to PrintBillForm.
            pageSetupDialog.Document = PrintBillForm.printDocument;
            DialogResult result = pageSetupDialog.ShowDialog();
            if (result == DialogResult.OK)
                PrintBillForm.printDocument = pageSetupDialog.Document;
        }

        private void textBoxBillRemindCount_TextChanged(object sender, EventArgs e)
        {
            // Unlike the focus-guarded handlers, this validates on every change, including text
            // set by code.
            ValidateTextBoxChange(textBoxBillRemindCount);
            BillRemindTextBoxChanged();
        }

        private void buttonDocumentTemplate_Click(object sender, EventArgs e)
        {
            // With no active DocumentTemplate rows, the user is offered the template list to add
            // one; otherwise the template picker opens.
            if (GetNumberOfActiveRows("DocumentTemplate") == 0)
            {
                string message;

                if (selectedLanguage == "en") message = "There is no document template. Do you want to add a new one?";
                else if (selectedLanguage == "no") message = "Der er ingen dokumentmal. Vil du legge til en ny?";
                else if (selectedLanguage == "de") message = "Der er ingen dokumentskabelon. Vil du tilføje en ny?";
                else if (selectedLanguage == "fi") message = "Asiakirjamallia ei ole. Haluatko lisätä uuden?";
                else message = "Det finns ingen dokumentmall. Vill du lägga till en ny?";

                if (MessageBox.Show(this, message, GetMessageTitle(message),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                {
                    currentAction = Action.StandardList;
                    StandardListForm.UpdateForm("DocumentTemplate");
                    MakeFormVisible(StandardListForm);
                }

            }
            else
            {
                currentAction = Action.DocumentTemplate;
                MakeFormVisible(DocumentTemplateForm);
            }
        }

        private void toolStripMenuItemDocumentTemplate_Click(object sender, EventArgs e)
        {
            currentAction = Action.StandardList;
            StandardListForm.UpdateForm("DocumentTemplate");
            MakeFormVisible(StandardListForm);
        }

        private void DocumentTemplateForm_buttonOK_Click(object sender, EventArgs e)
        {
            // The picker is closed first, and then its title and text are copied into the text-box
            // pair of the active document tab.
            DocumentTemplateForm.CloseForm();

            TextBox title, description;
            if (tabControlDocument.SelectedTab == tabPageCustomerDocument)
            {
                title = textBoxDocumentTitle;
                description = textBoxDocumentDescription;
            }
            else if (tabControlDocument.SelectedTab == tabPageAgreementDocument)
            {
                title = textBoxAgreementTitle;
                description = textBoxAgreementDescription;
            }
            else if (tabControlDocument.SelectedTab == tabPageCancelConfirm)
            {
                title = textBoxCancelConfirmTitle;
                description = textBoxCancelConfirmDescription;
            }
            else
            {
                // An unrecognised tab shows an error, and nothing is copied.
                MessageBox.Show("TabPage not identified", "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                goto Skip;
            }
 
            title.Text = DocumentTemplateForm.textBoxTitle.Text;
            description.Text = DocumentTemplateForm.textBoxText.Text;

            // Placeholders are filled only when the active tab's customer number has text.
            if ((tabControlDocument.SelectedTab == tabPageAgreementDocument ? comboBoxAgreementCustomerNumber : tabControlDocument.SelectedTab == tabPageCancelConfirm ? comboBoxCancelConfirmCustomerNumber : comboBoxDocumentCustomerNumber).Text.Trim() != "")
            {
                // ReplaceCustomerStrings is called only when the text holds at least two '%'
                // characters; text with one or none is kept as copied. The customer number is
                // trimmed and its single quotes are doubled, so A'1 becomes the condition
                // Customer.CustomerNumber = 'A''1'.
                if (CountSubstringInString(description.Text, "%") > 1)
                {
                    if (tabControlDocument.SelectedTab == tabPageCustomerDocument)
                        description.Text = 
                            ReplaceCustomerStrings(description.Text, "Customer.CustomerNumber = '" +
                                comboBoxDocumentCustomerNumber.Text.Trim().Replace("'", "''") + "'");
                    else if (tabControlDocument.SelectedTab == tabPageAgreementDocument)
                        description.Text =
                            ReplaceCustomerStrings(description.Text, "Customer.CustomerNumber = '" +
                                comboBoxAgreementCustomerNumber.Text.Trim().Replace("'", "''") + "'");
                    // This is a separate if rather than an else if, but a tab can equal only one
                    // page, so at most one replacement runs.
                    if (tabControlDocument.SelectedTab == tabPageCancelConfirm)
                        description.Text =
                            ReplaceCustomerStrings(description.Text, "Customer.CustomerNumber = '" +
                                comboBoxCancelConfirmCustomerNumber.Text.Trim().Replace("'", "''") + "'");
                }
                // The title follows the same two-'%' rule and per-tab customer condition as the
                // description.
                if (CountSubstringInString(title.Text, "%") > 1)
                {
                    if (tabControlDocument.SelectedTab == tabPageCustomerDocument)
                        title.Text =
                            ReplaceCustomerStrings(title.Text, "Customer.CustomerNumber = '" +
                                comboBoxDocumentCustomerNumber.Text.Trim().Replace("'", "''") + "'");
                    else if (tabControlDocument.SelectedTab == tabPageAgreementDocument)
                        title.Text =
                            ReplaceCustomerStrings(title.Text, "Customer.CustomerNumber = '" +
                                comboBoxAgreementCustomerNumber.Text.Trim().Replace("'", "''") + "'");
                    if (tabControlDocument.SelectedTab == tabPageCancelConfirm)
                        title.Text =
                            ReplaceCustomerStrings(title.Text, "Customer.CustomerNumber = '" +
                                comboBoxCancelConfirmCustomerNumber.Text.Trim().Replace("'", "''") + "'");
                }
            }
            Skip:
            ;
        }

        /// <summary>
        /// Counts occurrences by testing every start position, so overlaps count: "aaa" with "aa"
        /// gives 2, and "%name%" with "%" gives 2. An empty or null text or substring gives 0, and
        /// so does a substring longer than the text, because the loop never runs.
        /// </summary>
        private int CountSubstringInString(string text, string substring)
        {
            if (!String.IsNullOrEmpty(substring) && !String.IsNullOrEmpty(text))
            {
                int place = 0, substringsInStringCount = 0;
                while (place <= (text.Length - substring.Length))
                {
                    if (text.Substring(place, substring.Length) == substring) substringsInStringCount++;
                    place++;
                }
                return substringsInStringCount;
            }
            else return 0;
        }
    }
}
