/*
 * Keeps the list of files attached to the current customer, drawn from three places: FileTable
 * rows for files stored in the database, CustomerFile rows for copies kept in a per-customer
 * folder under customerFileFolder, and FileLink rows that point at printed files on disk.
 * UpdateCurrentCustomerFiles rebuilds the list from all three. CustomerFileAddItem turns every
 * record into a seven-column row and looks up the document number when the record is linked to a
 * document. Dropped files are stored according to customerFileOption, and names already listed are
 * skipped and reported. Open, save, comment and delete then act on the selected rows, and column
 * 1, the source label, decides which table and which location each row uses.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Drawing;

namespace Ekonomi
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Handles files dropped on the list. Each dropped path is stored under a name taken from
        /// GetNextFileNameInListView, unless that name is already listed as a stored file. A new
        /// row is added for each stored file. One log entry and one summary of skipped files follow
        /// at the end. Most failures skip only the file concerned. A folder that cannot be created,
        /// or an SqlException while registering a file, ends the whole drop early.
        /// </summary>
        private void listViewCustomerFile_DragDrop(object sender, DragEventArgs e)
        {
            // With no customer selected the drop is ignored and no message is shown.
            if (currentCustomer != "")
            {
                // customerFileOption 0 ignores drops silently. 1 stores files in the database and
                // 2 copies them into the customer folder. Any other value reaches the final else
                // inside the loop and returns at the first file.
                if (customerFileOption != 0)
                {
                    string strMessage;
                    Exception Ex = null;
                    // A CustomerSaveChanges level whose numeric value is 0 blocks storing. Any
                    // non-zero level is accepted here, whereas DeleteSelectedCustomerFiles demands
                    // UserAccess.Full.
                    if ((Int16)loggedInUser.CustomerSaveChanges == 0)
                    {
                        AccessDeniedMessage();
                        return;
                    }
                    else if (customerFileOption == 2 && customerFileFolder.Trim() == "")
                    {
                        // Directory mode cannot build a target path without customerFileFolder, so
                        // the drop stops before anything is copied. A folder name made only of
                        // blanks counts as empty.
                        if (selectedLanguage == "en") { strMessage = "A directory for storing files must be entered under database settings."; }
                        else if (selectedLanguage == "no") { strMessage = "En mappe for lagring av filer må oppgis under databaseinnstillinger."; }
                        else if (selectedLanguage == "de") { strMessage = "En mappe til lagring af filer skal indtastes under databaseindstillinger."; }
                        else if (selectedLanguage == "fi") { strMessage = "Tietokannan asetuksiin on syötettävä hakemisto tiedostojen tallentamiseksi."; }
                        else { strMessage = "En katalog för lagring av filer måste anges under databasinställningar."; }
                        MessageBox.Show(strMessage,
                            GetMessageTitle(strMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    // ProcessStart is matched by ProcessStop on the normal exit and on the
                    // folder-creation failure path further down.
                    ProcessStart();
                    // The buffer is filled with empty strings so that the first empty slot marks
                    // the end of the dropped paths in the loop below.
                    string[] selectedFiles = new string[1000];
                    for (int index = 0; index < selectedFiles.Length; index++)
                    {
                        selectedFiles[index] = "";
                    }
                    // FileDrop data is the array of full paths of the dropped files, which is
                    // copied into the buffer in order.
                    string[] dataStrings = (string[])e.Data.GetData(DataFormats.FileDrop, false);
                    for (int index = 0; index < dataStrings.Length; index++)
                    {
                        string strData = dataStrings[index];
                        selectedFiles[index] = strData;
                    }
                    Boolean boolManageFile;
                    string strActionTable;
                    SqlCommand Command = null;
                    string strCommand;
                    string strFileName;
                    SqlConnection Connection = new SqlConnection();
                    // One connection object serves every insert in the loop. It is opened before
                    // each command and closed in the finally block.
                    Connection = ConnectToDatabase(this.databaseConnection2);
                    int intFilesNotAdded = 0;
                    // Check if files already added.
                    int arrayIndex;
                    // arrayIndex is declared outside the loop so that afterwards it holds the
                    // number of dropped paths. For example, with three dropped files the loop
                    // breaks at slot 3, and 3 is passed as totalFiles to FilesNotAddedMessage.
                    for (arrayIndex = 0; arrayIndex < selectedFiles.Length; arrayIndex++)
                    {
                        boolManageFile = false;

                        if (selectedFiles[arrayIndex] == "")
                        {
                            break;
                        }
                        
                        Boolean boolAddFileToListView = true;

                        string strPathAndFileName = selectedFiles[arrayIndex];
                        string strFileNameOnly = System.IO.Path.GetFileName(strPathAndFileName);
                        // The name returned here, not the original file name, is the one compared,
                        // copied, registered and shown in column 4.
                        strFileName = GetNextFileNameInListView(strFileNameOnly, listViewCustomerFiles, 4);

                        // Only rows whose source is database or directory are compared, so a
                        // printed-file link with the same name does not block the drop. Each match
                        // counts once in intFilesNotAdded.
                        for (int index = 0; index < listViewCustomerFiles.Items.Count; index++)
                        {
                            if (listViewCustomerFiles.Items[index].SubItems[4].Text == strFileName
                                && (listViewCustomerFiles.Items[index].SubItems[1].Text == strStandard_StoredFileDatabase
                                || listViewCustomerFiles.Items[index].SubItems[1].Text == strStandard_StoredFileDirectory))
                            {
                                intFilesNotAdded = intFilesNotAdded + 1;
                                boolAddFileToListView = false;
                                break;
                            }
                        }
                        if (boolAddFileToListView == false)
                        {
                            continue;
                        }

                        // Manage file.
                        string strManagedItem = "";
                        string strManageType = "";
                        // 1 = database.
                        if (customerFileOption == 1)
                        {
                            strManageType = strStandard_StoredFileDatabase;
                            strActionTable = "";
                            // The empty table name and ID "-1" mark a file that is not tied to any
                            // document. An empty result means nothing was stored, so the file is
                            // skipped without being counted as a duplicate.
                            strManagedItem = InsertFileIntoDatabase(currentCustomer, strActionTable, "-1", selectedFiles[arrayIndex], strFileName);
                            if (strManagedItem == "") { continue; }
                        }
                        // 2 = directory.
                        else if (customerFileOption == 2)
                        {
                            strManageType = strStandard_StoredFileDirectory;
                            // Copy file.
                            string strDirectoryAndCustomerID;
                            // Each customer gets its own subfolder named C followed by the
                            // customer ID. For example, folder D:\Files and customer 42 give
                            // D:\Files\C42.
                            strDirectoryAndCustomerID = customerFileFolder + "\\C" + currentCustomer;
                            if (System.IO.Directory.Exists(strDirectoryAndCustomerID) == false)
                            {
                                try
                                {
                                    System.IO.Directory.CreateDirectory(strDirectoryAndCustomerID);
                                }
                                catch (Exception ex)
                                {
                                    // Failing to create the folder ends the whole drop. Files
                                    // handled earlier stay stored and listed, but no log entry and
                                    // no summary of skipped files follow.
                                    Ex = ex;
                                    ProcessStop();
                                    if (selectedLanguage == "en") { strMessage = "Could not create a new directory"; }
                                    else if (selectedLanguage == "no") { strMessage = "Kunne ikke opprette en ny mappe"; }
                                    else if (selectedLanguage == "de") { strMessage = "Kunne ikke oprette en ny mappe"; }
                                    else if (selectedLanguage == "fi") { strMessage = "Uutta hakemistoa ei voitu luoda"; }
                                    else { strMessage = "Kunde inte skapa en ny katalog"; }
                                    MessageBox.Show(strMessage + ":\r\n\r\n"
                                        + Ex.Message, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    return;
                                }
                            }
                            string strNewFileNameAndPath = strDirectoryAndCustomerID + "\\" + strFileName;
                            // An existing file at the target path is not overwritten.
                            // boolManageFile then stays false and the file is skipped without
                            // being registered or counted, and a failed copy is treated the same
                            // way.
                            if (System.IO.File.Exists(strNewFileNameAndPath) == false)
                            {
                                try
                                {
                                    System.IO.File.Copy(selectedFiles[arrayIndex], strNewFileNameAndPath);
                                    boolManageFile = true;
                                }
                                catch (Exception)
                                {
                                }
                            }
                            if (boolManageFile == false)
                            {
                                continue;
                            }
                            // Register file.
                            try
                            {
                                Command = new SqlCommand();
                                Command.Connection = Connection;
                                Command.CommandType = CommandType.Text;
                                DateTime dtCreated = DateTime.Now;
                                strCommand = "";
                                // The new row is active and unlinked (TableName '' and TableID
                                // '-1'). Its created and modified dates are the same local time,
                                // and its created and modified user is the logged-in user.
                                strCommand = "INSERT INTO [CustomerFile] ([Active],[CustomerID],[TableName],[TableID],[FileName],[Comment],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @CustomerID, '', '-1', @FileName, '', '"
                                    + ConvertToSqlDateTime(dtCreated) + "', '" + ConvertToSqlDateTime(dtCreated) + "', @UserName, @UserName)";
                                // The command text holds no format placeholders, so string.Format
                                // returns it as built. The same pattern recurs in every query in
                                // this file.
                                Command.CommandText = string.Format(strCommand, this.Name);
                                Command.Parameters.AddWithValue("@CustomerID", currentCustomer);
                                Command.Parameters.AddWithValue("@FileName", strFileName);
                                Command.Parameters.AddWithValue("@UserName", loggedInUser.UserName);
                                Connection.Open();
                                Command.ExecuteNonQuery();
                            }
                            catch (SqlException ex)
                            {
                                // An SqlException is reported and ends the whole drop at this
                                // file. The copy made above stays in the customer folder.
                                SqlExceptionError(ex); return;
                            }
                            finally
                            {
                                Connection.Close();
                            }
                        }
                        else
                        {
                            // Reached only for an unknown customerFileOption, which returns before
                            // any file is handled.
                            return;
                        }
                        
                        // This is always true here, because duplicates already continued above.
                        // The new row is unlinked, so CustomerFileAddItem skips the
                        // document-number lookup and puts it at the top of the list.
                        if (boolAddFileToListView == true)
                        {
                            DateTime dateTime = DateTime.Now;
                            strActionTable = "";
                            CustomerFileAddItem(dateTime, strManageType, strActionTable, "-1", strFileName, "", "");
                        }
                    }
                    // One customer update is logged for the whole drop, even when every file was
                    // skipped.
                    if (customerFileOption == 1 || customerFileOption == 2)
                    {
                        InsertLogEntry(SqlTransactionType.Update, "Customer", currentCustomer);
                    }
                    ProcessStop();
                    // For example, 5 dropped files of which 2 were already listed give the message
                    // that 2 files were not added.
                    FilesNotAddedMessage(arrayIndex, intFilesNotAdded);
                }
            }
        }
        /// <summary>
        /// Clears the list and refills it from FileTable, then CustomerFile, then FileLink. Each
        /// query opens and closes the same connection. An SqlException in any stage is reported and
        /// stops the reload, which leaves only the rows added by the earlier stages.
        /// </summary>
        private void UpdateCurrentCustomerFiles()
        {
            if (currentCustomer == "")
            {
                return;
            }
            SqlDataReader SqlReader;
            SqlConnection Connection = new SqlConnection();
            Connection = ConnectToDatabase(this.databaseConnection2);
            // The list is re-enabled on every reload, and the right-click menu in
            // listViewCustomerFile_MouseUp is only offered while it is enabled.
            listViewCustomerFiles.Enabled = true;
            listViewCustomerFiles.Items.Clear();
            SqlCommand Command;
            SqlDataReader CommandReader;
            string strCommand;
            // Hämta filer lagrade i databasen.
            try
            {
                Command = new SqlCommand();
                Command.Connection = Connection;
                Command.CommandType = CommandType.Text;
                strCommand = "";
                // FileTable rows are labelled as stored in the database. They carry no folder, so
                // column 5 stays empty.
                strCommand = "SELECT DateCreated,FileName,TableName,TableID,Comment FROM FileTable WHERE Active = 'True' AND CustomerID = @CustomerID";
                Command.CommandText = string.Format(strCommand, this.Name);
                Command.Parameters.AddWithValue("@CustomerID", currentCustomer);
                Connection.Open();
                CommandReader = Command.ExecuteReader();
                if (CommandReader.HasRows == true)
                {
                    while (CommandReader.Read() == true)
                    {
                        // DateCreated goes through its string form, so Convert.ToDateTime parses
                        // it with the current culture.
                        DateTime tempdtDateCreated = Convert.ToDateTime(CommandReader["DateCreated"].ToString());
                        CustomerFileAddItem(tempdtDateCreated, strStandard_StoredFileDatabase, CommandReader["TableName"].ToString(), CommandReader["TableID"].ToString(), CommandReader["FileName"].ToString(), "", CommandReader["Comment"].ToString());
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
                Connection.Close();
            }
            // Hämta filer lagrade i katalogen.
            try
            {
                Command = new SqlCommand();
                Command.Connection = Connection;
                Command.CommandType = CommandType.Text;
                strCommand = "";
                // CustomerFile rows are labelled as stored in the directory. Their files live in
                // the customer's C-prefixed subfolder, not in any column of the row.
                strCommand = "SELECT DateCreated,FileName,TableName,TableID,Comment FROM CustomerFile WHERE Active = 'True' AND CustomerID = @CustomerID";
                Command.CommandText = string.Format(strCommand, this.Name);
                Command.Parameters.AddWithValue("@CustomerID", currentCustomer);
                Connection.Open();
                CommandReader = Command.ExecuteReader();
                if (CommandReader.HasRows == true)
                {
                    while (CommandReader.Read() == true)
                    {
                        DateTime tempdtDateCreated = Convert.ToDateTime(CommandReader["DateCreated"].ToString());
                        CustomerFileAddItem(tempdtDateCreated, strStandard_StoredFileDirectory, CommandReader["TableName"].ToString(), CommandReader["TableID"].ToString(), CommandReader["FileName"].ToString(), "", CommandReader["Comment"].ToString());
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
                Connection.Close();
            }
            // Hämta registrerade fillänkar.
            try
            {
                Command = new SqlCommand();
                Command.Connection = Connection;
                Command.CommandType = CommandType.Text;
                strCommand = "";
                // FileLink keeps a full path. It is split below into file name (column 4) and
                // folder (column 5), which DeleteSelectedCustomerFiles and OpenCustomerFiles join
                // again with a backslash.
                strCommand = "SELECT DateCreated,TableName,TableID,Path,Comment FROM FileLink WHERE Active = 'True' AND CustomerID = @CustomerID";
                Command.CommandText = string.Format(strCommand, this.Name);
                Command.Parameters.AddWithValue("@CustomerID", currentCustomer);
                Connection.Open();
                SqlReader = Command.ExecuteReader();
                if (SqlReader.HasRows == true)
                {
                    while (SqlReader.Read() == true)
                    {
                        // A link whose file no longer exists on disk is left out of the list, but
                        // its row stays active in FileLink.
                        if (System.IO.File.Exists(SqlReader["Path"].ToString()) == true)
                        {
                            DateTime tempdtDateCreated = Convert.ToDateTime(SqlReader["DateCreated"].ToString());
                            CustomerFileAddItem(tempdtDateCreated, strStandard_PrintedFile, SqlReader["TableName"].ToString(), SqlReader["TableID"].ToString(), System.IO.Path.GetFileName(SqlReader["Path"].ToString()), System.IO.Path.GetDirectoryName(SqlReader["Path"].ToString()), SqlReader["Comment"].ToString());
                        }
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
                Connection.Close();
            }
            // Sortera registret.
            if (listViewCustomerFiles.Items.Count < 50)
            {
                // Fewer than 50 rows are sorted by column 0, descending. That state is recorded so
                // a later click on the column 0 header switches to ascending. Larger lists keep
                // load order: each row is inserted at the top, so the last row read appears first.
                currentColumnCustomerFile = 0;
                currentSortAscendingCustomerFile = false;
                SortListView(listViewCustomerFiles, 0, false);
            }
        }
        /// <summary>
        /// Chooses a localized summary from the number of dropped files and the number skipped as
        /// duplicates, and shows it only when some were skipped. English is used for "en", the
        /// other codes have their own texts, and any other language gets the final else text.
        /// </summary>
        private void FilesNotAddedMessage(int totalFiles, int filesNotAdded)
        {
            string strMessage = "";
            if (filesNotAdded != 0)
            {
                // With a single dropped file the only possible message is that this one file was
                // skipped.
                if (totalFiles == 1)
                {
                    if (filesNotAdded == 1)
                    {
                        if (selectedLanguage == "en") { strMessage = "The file was not added because a file with the same name is already added."; }
                        else if (selectedLanguage == "no") { strMessage = "Filen ble ikke lagt til fordi en fil med samme navn allerede er lagt til."; }
                        else if (selectedLanguage == "de") { strMessage = "Filen blev ikke tilføjet, fordi en fil med samme navn allerede er tilføjet."; }
                        else if (selectedLanguage == "fi") { strMessage = "Tiedostoa ei ole lisätty, koska samaa tiedostoa on jo lisätty."; }
                        else { strMessage = "Filen lades inte till eftersom en fil med samma namn redan är tillagd."; }
                    }
                }
                else if (totalFiles == filesNotAdded)
                {
                    // Covers several files all skipped. For example, 3 dropped and 3 not added
                    // give the "no file was added" text rather than a count.
                    if (selectedLanguage == "en") { strMessage = "No file was added because files with the same name are already added."; }
                    else if (selectedLanguage == "no") { strMessage = "Ingen fil ble lagt til fordi filer med samme navn allerede er lagt til."; }
                    else if (selectedLanguage == "de") { strMessage = "Ingen fil blev tilføjet, fordi filer med samme navn allerede er tilføjet."; }
                    else if (selectedLanguage == "fi") { strMessage = "Tiedostoa ei ole lisätty, koska samannimiset tiedostot on jo lisätty."; }
                    else { strMessage = "Ingen fil lades inte till eftersom filer med samma namn redan är tillagda."; }
                }
                else if (totalFiles > 1)
                {
                    // For example, 4 dropped and 1 skipped give the "one of the files" text.
                    if (filesNotAdded == 1)
                    {
                        if (selectedLanguage == "en") { strMessage = "One of the files was not added because a file with the same name is already added."; }
                        else if (selectedLanguage == "no") { strMessage = "En av filene ble ikke lagt til fordi en fil med samme navn allerede er lagt til."; }
                        else if (selectedLanguage == "de") { strMessage = "En af filerne blev ikke tilføjet, fordi en fil med samme navn allerede er tilføjet."; }
                        else if (selectedLanguage == "fi") { strMessage = "Yksi tiedostoista ei lisätty, koska samannimistä tiedostoa on jo lisätty."; }
                        else { strMessage = "En av filerna lades inte till eftersom en fil med samma namn redan är tillagd."; }
                    }
                    else if (filesNotAdded > 1)
                    {
                        // For example, 5 dropped and 2 skipped give "A total of 2 files were not
                        // added..." in English.
                        if (selectedLanguage == "en") { strMessage = "A total of " + filesNotAdded + " files were not added because files with the same name are already added."; }
                        else if (selectedLanguage == "no") { strMessage = "Totalt " + filesNotAdded + " filer ble ikke lagt til fordi filer med samme navn allerede er lagt til."; }
                        else if (selectedLanguage == "de") { strMessage = "I alt " + filesNotAdded + " filer blev ikke tilføjet, fordi filer med samme navn allerede er tilføjet."; }
                        else if (selectedLanguage == "fi") { strMessage = "Yhteensä " + filesNotAdded + " iedostoa ei lisätty, koska samannimisiä tiedostoja on jo lisätty."; }
                        else { strMessage = "Totalt " + filesNotAdded + " filer lades inte till eftersom filer med samma namn redan är tillagda."; }
                    }
                }
                // An empty message means no combination above matched, so no dialog is shown.
                if (strMessage != "")
                    MessageBox.Show(strMessage, GetMessageTitle(strMessage), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        /// <summary>
        /// Builds one list row with columns date, source, table display name, document number, file
        /// name, folder and comment, and inserts it at the top. For a linked table it first reads
        /// the document number from that table. An unknown table name, or an SqlException during
        /// the lookup, returns before any row is added.
        /// </summary>
        private void CustomerFileAddItem(DateTime dateTime, string source, string tableName, string tableID, string fileName, string folder, string comment)
        {
            ListViewItem listViewItem = new ListViewItem();
            string strDateTime = dateTime.ToString();
            string strName;
            // This empty local serves both as the marker for "no linked table" and as the default
            // number. Unlinked rows and TextDocument rows therefore show an empty number column.
            string strStandard_ActionSummaryID = "";
            string strStandard_ActionSummaryNo = strStandard_ActionSummaryID;
            // The lookup runs only when both a table name and an ID are present and the table is
            // not TextDocument.
            if (tableName != strStandard_ActionSummaryID && tableID != "" && tableName != "TextDocument")
            {
                // Each known table maps to the column that holds its visible number. Bills use
                // BillNumber, order tables use OrderNumber, several document tables use Number,
                // and Payment uses PaymentID.
                if (tableName == "Bill" || tableName == "CreditBill")
                {
                    strName = "BillNumber";
                }
                else if (tableName == "OrderFee" || tableName == "OrderService" || tableName == "OrderAgreement")
                {
                    strName = "OrderNumber";
                }
                else if (tableName == "BillRemind" || tableName == "Offer" || tableName == "DocumentCustomer"
                    || tableName == "DocumentCancel" || tableName == "DocumentAgreement" || tableName == "Ticket")
                {
                    strName = "Number";
                }
                else if (tableName == "Payment")
                {
                    strName = "PaymentID";
                }
                else
                {
                    // A linked table not listed above ends the method, so the record never appears
                    // in the list.
                    return;
                }
                //Retrieve Action Summary number.
                SqlConnection Connection = new SqlConnection();
                Connection = ConnectToDatabase(this.databaseConnection2);
                try
                {
                    SqlCommand Command = new SqlCommand();
                    Command.Connection = Connection;
                    Command.CommandType = CommandType.Text;
                    string strCommand = "";
                    // The table name is taken from the record and the key column is assumed to be
                    // the table name plus "ID". For example, Bill with ID 17 gives SELECT
                    // BillNumber FROM Bill WHERE BillID = @TableID.
                    strCommand = "SELECT " + strName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                    Command.CommandText = string.Format(strCommand, this.Name);
                    Command.Parameters.AddWithValue("@TableID", tableID);
                    Connection.Open();
                    SqlDataReader SqlReader = Command.ExecuteReader();
                    if (SqlReader.HasRows == true)
                    {
                        SqlReader.Read();
                        // Only the first matching row is read. When no row matches, the number
                        // column stays empty.
                        strStandard_ActionSummaryNo = SqlReader[strName].ToString();
                    }
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return;
                }
                finally
                {
                    Connection.Close();
                }
            }
            // The column order is relied on elsewhere. SubItems[1] is read as the source, [4] as
            // the file name, [5] as the folder and [6] as the comment.
            listViewItem.Text = strDateTime;
            listViewItem.SubItems.Add(source);
            listViewItem.SubItems.Add(GetNameForDatabaseTable(tableName));
            listViewItem.SubItems.Add(strStandard_ActionSummaryNo);
            listViewItem.SubItems.Add(fileName);
            listViewItem.SubItems.Add(folder);
            listViewItem.SubItems.Add(comment);
            // Inserting at index 0 puts the most recently added row first.
            listViewCustomerFiles.Items.Insert(0, listViewItem);
            if (listViewItem != null && listViewItem is IDisposable)
            {
                ((IDisposable)listViewItem).Dispose();
            }
        }
        /// <summary>
        /// Activating an item (double-click or Enter) opens every selected file, subject to the
        /// read permission checked in OpenCustomerFiles.
        /// </summary>
        private void listViewCustomerFile_ItemActivate(object sender, EventArgs e)
        {
            // Open file.
            OpenCustomerFiles();
        }
        /// <summary>
        /// Clicking the current sort column toggles the direction, and clicking a new column starts
        /// ascending. For example, clicking column 2 twice sorts it ascending and then descending.
        /// </summary>
        private void listViewCustomerFile_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            Boolean boolAscending = true;
            if (e.Column == currentColumnCustomerFile)
            {
                //Decide what sorting order we want.
                if (currentSortAscendingCustomerFile == boolAscending)
                {
                    currentSortAscendingCustomerFile = false; //Change to descending order.
                }
                else if (currentSortAscendingCustomerFile == false)
                {
                    currentSortAscendingCustomerFile = boolAscending; //Change to ascending order.
                }
            }
            else
            {
                //Sort order is ascending.
                currentSortAscendingCustomerFile = boolAscending;
            }
            //Set current column to the column we are sorting by.
            currentColumnCustomerFile = (Int16)e.Column;
            //Sort the items in the list view by the correct column and in the right direction.
            SortListView(listViewCustomerFiles, (Int16)e.Column, currentSortAscendingCustomerFile);
        }
        /// <summary>
        /// The Delete key runs the same deletion as the menu command, including the permission
        /// check and the optional confirmation.
        /// </summary>
        private void listViewCustomerFile_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Delete:
                    // Delete selected files.
                    DeleteSelectedCustomerFiles();
                    break;
            }
        }
        /// <summary>
        /// Shows the file context menu on right mouse release, but only when the list has rows and
        /// is enabled.
        /// </summary>
        private void listViewCustomerFile_MouseUp(object sender, MouseEventArgs e)
        {
            Boolean boolSelected = true;
            // Visa snabbmeny för markerade filer.
            if (e.Button == MouseButtons.Right && listViewCustomerFiles.Items.Count > 0 && this.listViewCustomerFiles.Enabled == boolSelected)
            {
                // A list with exactly one row selects and focuses it, so a right-click anywhere
                // offers the menu for that file.
                if (listViewCustomerFiles.Items.Count == 1)
                {
                    listViewCustomerFiles.Items[0].Selected = boolSelected;
                    listViewCustomerFiles.Items[0].Focused = boolSelected;
                }
                // The menu appears at the mouse position, converted to screen coordinates, if at
                // least one row is selected. The break keeps it to one showing.
                for (int index = 0; index < listViewCustomerFiles.Items.Count; index++)
                {
                    if (listViewCustomerFiles.Items[index].Selected == boolSelected)
                    {
                        Point point = e.Location;
                        Point screenPoint = listViewCustomerFiles.PointToScreen(point);
                        this.contextMenuStripCustomerFile.Show(screenPoint);
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Shows the localized "access denied" text. Language codes other than en, no, de and fi
        /// fall back to the final else text.
        /// </summary>
        private void AccessDeniedMessage()
        {
            string strMessage;
            if (selectedLanguage == "en") { strMessage = "Access is denied."; }
            else if (selectedLanguage == "no") { strMessage = "Tillatelse mangler."; }
            else if (selectedLanguage == "de") { strMessage = "Tilladelse mangler."; }
            else if (selectedLanguage == "fi") { strMessage = "Pääsy kielletty."; }
            else { strMessage = "Behörighet saknas."; }
            MessageBox.Show(strMessage,
                GetMessageTitle(strMessage), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
        /// <summary>
        /// Requires full read access. The loop only checks whether any row is selected, then asks
        /// once for a target folder and passes the chosen path to SaveCustomerFiles.
        /// </summary>
        private void ToolStripMenuItemCustomerSaveFiles_Click(object sender, EventArgs e)
        {
            if (loggedInUser.CustomerRead != UserAccess.Full)
            {
                AccessDeniedMessage();
                return;
            }
            Boolean boolSelected = true;
            for (int index = 0; index < listViewCustomerFiles.Items.Count; index++)
            {
                if (listViewCustomerFiles.Items[index].Selected == boolSelected)
                {
                    if (selectedLanguage == "en") { folderBrowserDialog.Description = "Select folder"; }
                    else if (selectedLanguage == "no") { folderBrowserDialog.Description = "Velg mappe"; }
                    else if (selectedLanguage == "de") { folderBrowserDialog.Description = "Vælg mappe"; }
                    else if (selectedLanguage == "fi") { folderBrowserDialog.Description = "Valitse kansio"; }
                    else { folderBrowserDialog.Description = "Välj katalog"; }
                    // A cancelled dialog or an empty selected path saves nothing.
                    if (folderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK && !string.IsNullOrEmpty(folderBrowserDialog.SelectedPath))
                    {
                        SaveCustomerFiles(folderBrowserDialog.SelectedPath);
                    }
                    // The break stops after the first selected row, so the dialog is never shown
                    // twice.
                    break;
                }
            }
        }
        private void ToolStripMenuItemTicketDeleteFiles_Click(object sender, EventArgs e)
        {
            DeleteSelectedTicketFiles();
        }
        /// <summary>
        /// Prefills the shared single-line comment form from the selected rows and opens it. This
        /// method writes nothing itself. It uses the same non-zero CustomerSaveChanges rule as the
        /// drop handler.
        /// </summary>
        private void ToolStripMenuItemCustomerFileComment_Click(object sender, EventArgs e)
        {
            if ((Int16)loggedInUser.CustomerSaveChanges == 0)
            {
                AccessDeniedMessage();
                return;
            }
            Boolean boolSelected = true;
            string strOldText = "";
            // boolAlsoOneSelect becomes true at the first selected row. After the loop it tells
            // whether any row was selected at all.
            Boolean boolAlsoOneSelect = false;
            for (int index = 0; index < listViewCustomerFiles.Items.Count; index++)
            {
                if (listViewCustomerFiles.Items[index].Selected == boolSelected)
                {
                    if (boolAlsoOneSelect == false)
                    {
                        // The first selected comment is the proposal. Any differing comment later
                        // clears it. For example, "a" and "a" keep "a", while "a" and "b" give an
                        // empty text box.
                        strOldText = listViewCustomerFiles.Items[index].SubItems[6].Text;
                    }
                    else
                    {
                        if (listViewCustomerFiles.Items[index].SubItems[6].Text != strOldText)
                        {
                            strOldText = "";
                        }
                    }
                    boolAlsoOneSelect = true;
                }
            }
            // With nothing selected the form is not opened.
            if (boolAlsoOneSelect == false)
            {
                return;
            }
            CommentSingleLineForm.textBoxComment.Text = strOldText;
            // currentAction records that the form's result belongs to file comments, since the
            // same form serves other actions.
            currentAction = Action.Comments;
            MakeFormVisible(CommentSingleLineForm);
        }
        private void ToolStripMenuItemCustomerDeleteFiles_Click(object sender, EventArgs e)
        {
            DeleteSelectedCustomerFiles();
        }
        /// <summary>
        /// Soft-deletes every selected row in the table that matches its source and removes the
        /// files on disk for printed and directory sources. It then removes the selected rows from
        /// the list. It requires UserAccess.Full for CustomerSaveChanges.
        /// </summary>
        private void DeleteSelectedCustomerFiles()
        {
            if (loggedInUser.CustomerSaveChanges != UserAccess.Full)
            {
                AccessDeniedMessage();
                return;
            }
            Boolean boolSelected = true;
            string strMessage;
            // The confirmation is asked only when boolMessageDelete is true. Answering No returns
            // with nothing changed.
            if (boolMessageDelete == boolSelected)
            {
                if (selectedLanguage == "en") { strMessage = "Do you want to delete selected files?"; }
                else if (selectedLanguage == "no") { strMessage = "Vil du slette valgte filer?"; }
                else if (selectedLanguage == "de") { strMessage = "Vil du slette valgte filer?"; }
                else if (selectedLanguage == "fi") { strMessage = "Haluatko poistaa valitut tiedostot?"; }
                else { strMessage = "Vill du ta bort markerade filer?"; }
                if (DialogResult.No == MessageBox.Show(this, strMessage,
                         GetMessageTitle(strMessage), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                {
                    return;
                }
            }
            SqlConnection Connection = new SqlConnection();
            Connection = ConnectToDatabase(this.databaseConnection2);
            // All commands share one connection, opened and closed around each statement.
            for (int index = 0; index < listViewCustomerFiles.Items.Count; index++)
            {
                if (listViewCustomerFiles.Items[index].Selected == boolSelected)
                {
                    SqlCommand Command;
                    string strCommand;
                    if (listViewCustomerFiles.Items[index].SubItems[1].Text == strStandard_PrintedFile)
                    {
                        // The full path is rebuilt from folder (column 5) and file name (column
                        // 4), the parts UpdateCurrentCustomerFiles split from FileLink.Path.
                        string strFilePathAndName = listViewCustomerFiles.Items[index].SubItems[5].Text + "\\" + listViewCustomerFiles.Items[index].SubItems[4].Text;
                        try
                        {
                            Command = new SqlCommand();
                            Command.Connection = Connection;
                            Command.CommandType = CommandType.Text;
                            strCommand = "";
                            // Rows are deactivated, not removed, and the modified date and user
                            // are recorded. The match uses customer and exact path, so only active
                            // links with that path change.
                            strCommand = "UPDATE FileLink SET Active = 'False',DateModified = '"
                            + ConvertToSqlDateTime(DateTime.Now) + "',UserModified = @UserName"
                            + "  WHERE Active = 'True' AND CustomerID = @CustomerID AND Path = @Path";
                            Command.CommandText = string.Format(strCommand, this.Name);
                            Command.Parameters.AddWithValue("@UserName", loggedInUser.UserName);
                            Command.Parameters.AddWithValue("@CustomerID", currentCustomer);
                            Command.Parameters.AddWithValue("@Path", strFilePathAndName);
                            Connection.Open();
                            int rows = Command.ExecuteNonQuery();
                        }
                        catch (SqlException ex)
                        {
                            SqlExceptionError(ex); return;
                        }
                        finally
                        {
                            Connection.Close();
                        }
                        // The printed file is also deleted from disk. Errors are ignored, so the
                        // link stays deactivated even if the file remains.
                        if (System.IO.File.Exists(strFilePathAndName) == true)
                        {
                            try
                            {
                                System.IO.File.Delete(strFilePathAndName);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                    else if (listViewCustomerFiles.Items[index].SubItems[1].Text == strStandard_StoredFileDatabase)
                    {
                        try
                        {
                            Command = new SqlCommand();
                            Command.Connection = Connection;
                            Command.CommandType = CommandType.Text;
                            strCommand = "";
                            // Matching is by customer and file name only, so every active
                            // FileTable row of this customer with that name is deactivated.
                            strCommand = "UPDATE FileTable SET Active = 'False',DateModified = '" + ConvertToSqlDateTime(DateTime.Now)
                                + "',UserModified = @UserName  WHERE Active = 'True' AND CustomerID = @CustomerID AND FileName = @FileName";
                            Command.CommandText = string.Format(strCommand, this.Name);
                            Command.Parameters.AddWithValue("@UserName", loggedInUser.UserName);
                            Command.Parameters.AddWithValue("@CustomerID", currentCustomer);
                            Command.Parameters.AddWithValue("@FileName", listViewCustomerFiles.Items[index].SubItems[4].Text);
                            Connection.Open();
                            int rows = Command.ExecuteNonQuery();
                        }
                        catch (SqlException ex)
                        {
                            // An SqlException ends the method before RemoveSelectedItems. Rows
                            // already deactivated stay in the list until the next reload.
                            SqlExceptionError(ex); return;
                        }
                        finally
                        {
                            Connection.Close();
                        }
                    }
                    else if (listViewCustomerFiles.Items[index].SubItems[1].Text == strStandard_StoredFileDirectory)
                    {
                        try
                        {
                            Command = new SqlCommand();
                            Command.Connection = Connection;
                            Command.CommandType = CommandType.Text;
                            strCommand = "";
                            // Deactivates the CustomerFile registration by customer and file name,
                            // like the FileTable case.
                            strCommand = "UPDATE CustomerFile SET Active = 'False',DateModified = '" + ConvertToSqlDateTime(DateTime.Now)
                                + "',UserModified = @UserName  WHERE Active = 'True' AND CustomerID = @CustomerID AND FileName = @FileName";
                            Command.CommandText = string.Format(strCommand, this.Name);
                            Command.Parameters.AddWithValue("@UserName", loggedInUser.UserName);
                            Command.Parameters.AddWithValue("@CustomerID", currentCustomer);
                            Command.Parameters.AddWithValue("@FileName", listViewCustomerFiles.Items[index].SubItems[4].Text);
                            Connection.Open();
                            int rows = Command.ExecuteNonQuery();
                        }
                        catch (SqlException ex)
                        {
                            SqlExceptionError(ex); return;
                        }
                        finally
                        {
                            Connection.Close();
                        }
                        // This is the same C-prefixed customer folder path the drop handler copied
                        // into. Deletion errors are ignored.
                        string strDirectoryFilePathAndName = customerFileFolder + "\\C" + currentCustomer + "\\" + listViewCustomerFiles.Items[index].SubItems[4].Text;
                        if (System.IO.File.Exists(strDirectoryFilePathAndName))
                        {
                            try
                            {
                                System.IO.File.Delete(strDirectoryFilePathAndName);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
            }
            // Removes every selected row from the list, including any whose source matched none of
            // the three labels.
            RemoveSelectedItems(listViewCustomerFiles);
        }
        /// <summary>
        /// Requires full read access and opens each selected file with the program associated with
        /// its type. For printed files the path is built from the folder and name columns. For
        /// directory files it is built from the customer folder, and database files are first
        /// passed as a temp path to SelectFileFromDatabase.
        /// </summary>
        private void OpenCustomerFiles()
        {
            if (loggedInUser.CustomerRead != UserAccess.Full)
            {
                AccessDeniedMessage();
                return;
            }
            Boolean boolSelected = true;
            for (int index = 0; index < listViewCustomerFiles.Items.Count; index++)
            {
                if (listViewCustomerFiles.Items[index].Selected == boolSelected)
                {
                    string strPathAndFileName = "";
                    if (listViewCustomerFiles.Items[index].SubItems[1].Text == strStandard_PrintedFile)
                    {
                        strPathAndFileName = listViewCustomerFiles.Items[index].SubItems[5].Text + "\\" + listViewCustomerFiles.Items[index].SubItems[4].Text;
                    }
                    else if (listViewCustomerFiles.Items[index].SubItems[1].Text == strStandard_StoredFileDatabase)
                    {
                        // A database-stored file is opened from tempDirectory under its listed
                        // name, and that target path is passed to SelectFileFromDatabase before
                        // opening.
                        strPathAndFileName = this.tempDirectory + "\\" + listViewCustomerFiles.Items[index].SubItems[4].Text;
                        string originalFileName = "";
                        SelectFileFromDatabase(currentCustomer, "", originalFileName, strPathAndFileName);
                    }
                    else if (listViewCustomerFiles.Items[index].SubItems[1].Text == strStandard_StoredFileDirectory)
                    {
                        strPathAndFileName = customerFileFolder + "\\C" + currentCustomer + "\\" + listViewCustomerFiles.Items[index].SubItems[4].Text;
                    }
                    try
                    {
                        // Process.Start with a file path hands the file to the shell, which starts
                        // the associated program.
                        System.Diagnostics.Process.Start(strPathAndFileName);
                    }
                    catch (Exception ex)
                    {
                        DateTime dtNow = DateTime.Now;
                        SaveErrorLogEntry(dtNow, "Error when opening file: " + strPathAndFileName, ex.Message);
                        // The first failure is logged and shown, and the break leaves any later
                        // selected files unopened.
                        MessageBox.Show(ex.Message, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error); break;
                    }
                }
            }
        }
    }
}
