////////////////////////////////////////////////////////////////////////
namespace Ekonomi {
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.InteropServices;

////////////////////////////////////////////////////////////////////////
public partial class LogTransaction : System.Windows.Forms.Form {
        //*********************************************************************
        private void controlBox_Leave(object sender, System.EventArgs e) {
            // One Leave handler serves any control wired to it, so the sender is cast to Control
            // instead of naming a specific box. The text is trimmed first and then passed through
            // ProperSqlString, and the result is written back, so the control already holds the
            // processed text once focus moves on.
            Control c = (Control)sender;
            c.Text = c.Text.Trim();
            c.Text = ProperSqlString(c.Text);
        }
        //*********************************************************************
        private void LogTransaction_Activated(object sender, System.EventArgs e) {
            // Activated fires every time the form regains focus. The formOpen flag makes the
            // loading sequence below run once per showing, and CloseForm clears it so the next
            // showing loads again. If a step fails and returns early, formOpen stays true, so
            // later activations do not retry until CloseForm runs.
            if (formOpen == false) {
                formOpen = true;

                // The loaders run before the checks below, which read currentConnectionName,
                // currentUserName and currentUserPassword.
                LoadFileSettings();
                LoadSettings();
                LoadCurrentServer();
                LoadCurrentConnection();
                LoadCurrentUser();

                // If no database can be reached, a message is shown and the method returns, but
                // the form stays visible.
                if (GetDatabaseFromServer(currentConnectionName) == false) {
                    NoConnectionToServerMessage();
                    return;
                }

                if (LoadUserSettings(currentUserName, currentUserPassword) == false) {
                    NoConnectionToServerMessage();
                    return;
                }
                
                // A user without the Admin flag is told so, and the form is then hidden through
                // CloseForm, which also saves its layout.
                if (loggedInUser.Admin == false) {
                    NoUserAccessMessage();
                    CloseForm();
                    return;
                }
            }
        }
        //*********************************************************************
        private void LogTransaction_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e) {
            // A user's close is cancelled and the form is only hidden, so this instance and its
            // controls live on to be shown again. Both the window's close box and buttonClose go
            // through CloseForm.
            e.Cancel = e.CloseReason == System.Windows.Forms.CloseReason.UserClosing;

            // This runs for every close reason. When the reason is not UserClosing, Cancel stays
            // false, so the layout is still saved before the form really closes.
            CloseForm();
        }
        //*********************************************************************
        private void CloseForm() {
            // Saving comes first, while the controls still hold the current position, size, column
            // widths and dates. Clearing formOpen lets the next Activated event run the full
            // loading sequence again.
            SaveLogTransactionForm();
            formOpen = false;
            Visible = false;
        }
        //*********************************************************************
        private void LogTransaction_SizeChanged(object sender, System.EventArgs e) {
            LogTransactionResizeForm();
        }
        //*********************************************************************
        private void LogTransactionResizeForm() {
            // The design size is 686 by 300, scaled by autoScaleRatio plus half of autoScaleExtra.
            // wDelta and hDelta are how far the form has grown past that baseline. For example,
            // with ratio 1 and extra 0, a width of 786 gives wDelta 100, and a height of 350 gives
            // hDelta 50.
            int wDelta = Size.Width - Convert.ToInt32(autoScaleRatioX * 686) - Convert.ToInt32(autoScaleExtraX * 0.5);
            int hDelta = Size.Height - Convert.ToInt32(autoScaleRatioY * 300) - Convert.ToInt32(autoScaleExtraY * 0.5);
            
            // The close button keeps its distance from the bottom-right corner. With the deltas
            // above (100 and 50), it moves to 683, 277.
            buttonClose.Location = new Point(Convert.ToInt32(autoScaleRatioX * 583) + wDelta, Convert.ToInt32(autoScaleRatioY * 227) + hDelta);

            // The list takes up all of the extra width and height. With the deltas above, it
            // becomes 746 by 120 at ratio 1.
            listView.Size = new Size(Convert.ToInt32(autoScaleRatioX * 646) + wDelta, Convert.ToInt32(autoScaleRatioY * 70) + hDelta);
            // The information group box and its text box only widen. Their heights stay at the
            // scaled design values whatever hDelta is.
            groupBoxInfo.Size = new Size(Convert.ToInt32(autoScaleRatioX * 239) + wDelta, Convert.ToInt32(autoScaleRatioY * 133));
            textBoxInfo.Size = new Size(Convert.ToInt32(autoScaleRatioX * 227) + wDelta, Convert.ToInt32(autoScaleRatioY * 106));
        }        
        //*********************************************************************
        private void dateTimePickerFrom_ValueChanged(object sender, System.EventArgs e) {
            DateTime value = dateTimePickerFrom.Value;
            // The chosen From date becomes the earliest value the To picker accepts, so the user
            // cannot pick a range that ends before it starts.
            dateTimePickerTo.MinDate = value;
        }
        //*********************************************************************
        private void listView_ColumnClick(object sender, ColumnClickEventArgs e) {
            // Clicking the same column again flips the direction, and clicking a different column
            // always starts ascending. For example, clicking column 2 twice gives ascending and
            // then descending; clicking column 3 next gives ascending again.
            if (e.Column == currentColumn) { //användaren har klickat på samma kolumn som förut
                if (currentSortAscending == true) {
                    currentSortAscending = false;
                } else if (currentSortAscending == false) {
                    currentSortAscending = true;
                }
            } else {
                currentSortAscending = true; //hela tiden om användaren klickat på annan kolumn
            }
            currentColumn = (short)e.Column; //vald kolumn används för att avgöra ifall användaren klickat på samma kolumn som tidigare

            // The actual reordering is left to SortListView, which gets the clicked column and the
            // direction just decided.
            SortListView(listView, (short)e.Column, currentSortAscending);
        }
//*********************************************************************
[return: MarshalAs(UnmanagedType.U1)]
private bool SaveLogTransactionForm() {
    BinaryWriter binaryWriter;
    FileStream formFile = null;

    // The form state is written as twelve length-prefixed strings: a marker, X, Y, width, height,
    // five column widths, and then the To and From dates. LoadLogTransactionForm reads them back
    // in exactly this order, so the two lists must change together. Each failed attempt pauses for
    // timeBetweenSaveLoad before the next one. The method returns true on the first success and
    // false after maxSaveAttempts failures.
    for (int fileAttempts = 0; fileAttempts < maxSaveAttempts; fileAttempts++) {
        try {
            // FileMode.Create replaces any earlier file completely. The name is appended straight
            // to formDirectory, so formDirectory must end with a path separator.
            formFile = new FileStream(formDirectory + "LogTrns.frm", FileMode.Create);
            binaryWriter = new BinaryWriter(formFile);
            // The loader reads this marker and discards it; it is not checked.
            binaryWriter.Write("LogTrns");
            binaryWriter.Write(Location.X.ToString());
            binaryWriter.Write(Location.Y.ToString());
            binaryWriter.Write(Size.Width.ToString());
            binaryWriter.Write(Size.Height.ToString());
            binaryWriter.Write(columnHeader1.Width.ToString());
            binaryWriter.Write(columnHeader2.Width.ToString());
            binaryWriter.Write(columnHeader3.Width.ToString());
            binaryWriter.Write(columnHeader4.Width.ToString());
            binaryWriter.Write(columnHeader5.Width.ToString());
            // The dates are written with the current culture's short date pattern. The loader
            // parses them with Convert.ToDateTime, also under the current culture.
            binaryWriter.Write(dateTimePickerTo.Value.ToShortDateString());
            binaryWriter.Write(dateTimePickerFrom.Value.ToShortDateString());
            // Closing the stream flushes the written data and releases the file before success is
            // reported.
            formFile.Close();
            return true;
        } catch (Exception) {
            // formFile is still null if the FileStream constructor threw. The inner try swallows
            // whatever Close then raises, so the retry loop goes on.
            try {
                formFile.Close();
            } catch (Exception) {}
            
            Thread.Sleep(timeBetweenSaveLoad);
        }
    }

    try {
        // After the loop, formFile is either the stream from the last attempt or null, and the
        // guarded Close covers both cases.
        formFile.Close();
    } catch (Exception) {}
    return false;
}
//*********************************************************************
[return: MarshalAs(UnmanagedType.U1)]
private bool LoadLogTransactionForm() {
    BinaryReader binaryReader;
    FileStream formFile = null;

    // The values are read in the same order SaveLogTransactionForm writes them. Each number passes
    // through Convert.ToInt16, so it must fit between -32768 and 32767. Text that fails to parse
    // or is out of range throws and leads to a retry. Properties set before a failing read keep
    // their new values.
    for (int fileAttempts = 0; fileAttempts < maxLoadAttempts; fileAttempts++) {
        try {
            formFile = new FileStream(formDirectory + "LogTrns.frm", FileMode.Open, FileAccess.Read);
            binaryReader = new BinaryReader(formFile);
            // This discards the leading marker string.
            binaryReader.ReadString();
            Location = new Point(Convert.ToInt16(binaryReader.ReadString()), Convert.ToInt16(binaryReader.ReadString()));
            Size = new Size(Convert.ToInt16(binaryReader.ReadString()), Convert.ToInt16(binaryReader.ReadString()));
            columnHeader1.Width = Convert.ToInt16(binaryReader.ReadString());
            columnHeader2.Width = Convert.ToInt16(binaryReader.ReadString());
            columnHeader3.Width = Convert.ToInt16(binaryReader.ReadString());
            columnHeader4.Width = Convert.ToInt16(binaryReader.ReadString());
            columnHeader5.Width = Convert.ToInt16(binaryReader.ReadString());
            // The To date is set before the From date. Setting From then runs
            // dateTimePickerFrom_ValueChanged, which raises To's MinDate to the new From value.
            dateTimePickerTo.Value = Convert.ToDateTime(binaryReader.ReadString());
            dateTimePickerFrom.Value = Convert.ToDateTime(binaryReader.ReadString());
            formFile.Close();
            return true;
        } catch (Exception e) {
            try {
                formFile.Close();
            } catch (Exception) {}
            
            // A missing file cannot appear by waiting, so false is returned at once with no
            // retries. Other errors, such as a locked file or bad contents, wait and try again, up
            // to maxLoadAttempts.
            if (e is FileNotFoundException) {
                return false;
            } else {
                Thread.Sleep(timeBetweenSaveLoad);
            }
        }
    }

    return false;
}
        //*********************************************************************
        private void buttonSearch_Click(object sender, System.EventArgs e) {
            Search();
        }
        //*********************************************************************
        private void Search() {
            string searchString;
            DateTime dateFrom, dateTo;
            dateFrom = dateTimePickerFrom.Value;
            dateTo = dateTimePickerTo.Value;
            // The upper bound is moved one day past the chosen To value, so rows logged later on
            // the To day still satisfy the <= test.
            dateTo = dateTo.AddDays(1);

            // The text starts with a space because UpdateListView appends it directly after the
            // word WHERE. The date range is always present, and the optional filters below are
            // added to it with AND.
            searchString = "" + " DateTime >= '" + ConvertToSqlDate(dateFrom) + "' AND DateTime <= '" + ConvertToSqlDate(dateTo) + "'";
            // The user name goes in as the placeholder @userName, not as literal text.
            // UpdateListView looks for this placeholder and binds it. A blank or whitespace-only
            // box adds no user filter.
            if (textBoxUser.Text.Trim() != "") searchString += " AND UserName LIKE @userName";
            // The combo box shows display names, so the matching entry in table is searched to get
            // the database name used in the filter. If no entry matches, no table filter is added.
            if (comboBoxTable.Text != "") {
                for (short tableIndex = 0; tableIndex < table.Length; tableIndex++) {
                    if (table[tableIndex].ShowName == comboBoxTable.Text) {
                        searchString += " AND TableName = '" + table[tableIndex].Name + "'";
                        break;
                    }
                }
            }
            if (comboBoxType.Text != "") {
                // The type filter uses the position of the chosen text in transactionType. Only
                // positions above zero add a filter. Position 0, and a text that is not in the
                // list (-1), leave the type unrestricted.
                short typeIndex = (short)Array.IndexOf(transactionType, comboBoxType.Text);
                if (typeIndex > 0) {
                    Int16 convert = typeIndex;
                    searchString += " AND SqlTransactionType = '" + convert + "'";
                }
            }

            UpdateListView(searchString);
        }        
        //*********************************************************************
        private void UpdateListView(string searchString) {
            string sqlOrder = "";
            // When sqlOrderResults is empty, no ORDER BY is added and the rows come back in
            // whatever order the server returns them.
            if (sqlOrderResults != "") sqlOrder = " ORDER BY SqlTransactionLogID " + sqlOrderResults;

            // The list is cleared before the query, so the old results are already gone if the
            // query fails.
            listView.Items.Clear();

            SqlConnection databaseConnection = new SqlConnection();
            // The connection actually used is the one ConnectToDatabase returns for
            // databaseConnection2; the one created on the line above is replaced.
            databaseConnection = ConnectToDatabase(databaseConnection2);

            ProcessStart();
            
            try {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = databaseConnection;
                sqlCommand.CommandType = CommandType.Text;
                string sqlString = "";

                sqlString = "SELECT SqlTransactionLogID,TableName,SqlTransactionType,DateTime,UserName FROM SqlTransactionLog WHERE" + searchString + sqlOrder;
                sqlCommand.CommandText = String.Format(sqlString, base.Name);
                // The parameter is bound only when Search put the placeholder in the filter. The
                // trimmed text is wrapped in % signs, so LIKE matches it anywhere in the name; for
                // example, "ann" matches "Johanna".
                if (searchString.Contains("@userName")) {
                    sqlCommand.Parameters.AddWithValue("@userName", "%" + textBoxUser.Text.Trim() + "%");
                }
                databaseConnection.Open();

                SqlDataReader sqlReader = sqlCommand.ExecuteReader();
                string tableName = "";

                // For each row, the stored table name is mapped back to its display name, and
                // "Okänd" is used when no entry matches. The stored type number is used directly
                // as an index into transactionType, so it must be a valid index there.
                if (sqlReader.HasRows) {
                    while (sqlReader.Read()) {
                        tableName = "Okänd";
                        for (short tableIndex = 0; tableIndex < table.Length; tableIndex++) {
                            if (table[tableIndex].Name == sqlReader["TableName"].ToString()) {
                                tableName = table[tableIndex].ShowName;
                                break;
                            }
                        }
                        int typeIndex = Convert.ToInt16(sqlReader["SqlTransactionType"].ToString());

                        // The argument order must match the order of AddItem's parameters. AddItem
                        // puts the ID in the item text and the other values in the sub-items.
                        AddItem(sqlReader["SqlTransactionLogID"].ToString(), sqlReader["DateTime"].ToString(), sqlReader["UserName"].ToString(), tableName, transactionType[typeIndex]);
                    }
                }
            } catch (SqlException ex) {
                SqlExceptionError(ex);
                return;
            } finally {
                // The finally block closes the connection both after a normal read and after a
                // SqlException has been reported.
                databaseConnection.Close();
            }

            ProcessStop();
        }
        //*********************************************************************
        private void AddItem(string id, string date, string user, string table, string type) {
            try {
                // If the date text cannot be parsed, the cell shows "Fel format" instead, and the
                // row is still added.
                DateTime dateLocal = Convert.ToDateTime(date); //ge tiden till den inläggande staionens datum och tid format
                date = dateLocal.ToString();
            } catch (Exception) {
                date = "Fel format";
            }

            ListViewItem listViewItem = new ListViewItem();
            listViewItem.Text = id;
            listViewItem.SubItems.Add(date);
            listViewItem.SubItems.Add(user);
            listViewItem.SubItems.Add(table);
            listViewItem.SubItems.Add(type);

            this.listView.Items.Add(listViewItem);

            IDisposable disposable = listViewItem as IDisposable;
            if (disposable != null) { disposable.Dispose(); }
        }
        //*********************************************************************
        private void SelectLog() {
            // Only the first selected item, in list order, is used; its text is the log ID. If
            // nothing is selected, nothing is loaded.
            for (int i = 0; i < listView.Items.Count; i++) {
                if (listView.Items[i].Selected == true) {
                    LoadSelectedLog(listView.Items[i].Text);
                    break;
                }
            }
        }
        //*********************************************************************
        private void LoadSelectedLog(string logID) {
            // Two queries share this connection. The first reads which table and row the log entry
            // points to. The connection is closed in its finally block and opened again for the
            // second query. If the log row is not found, tableName and tableID both stay empty.
            SqlConnection databaseConnection = new SqlConnection();
            databaseConnection = ConnectToDatabase(databaseConnection2);

            string tableName = "";
            string tableID = "";

            ProcessStart();

            try {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = databaseConnection;
                sqlCommand.CommandType = CommandType.Text;
                string sqlString = "";

                sqlString = "SELECT TableName,TableID FROM SqlTransactionLog WHERE SqlTransactionLogID = @logID";
                sqlCommand.CommandText = String.Format(sqlString, base.Name);
                sqlCommand.Parameters.AddWithValue("@logID", logID);
                databaseConnection.Open();

                SqlDataReader sqlReader = sqlCommand.ExecuteReader();

                if (sqlReader.HasRows) {
                    sqlReader.Read();
                    tableName = sqlReader["TableName"].ToString();
                    tableID = sqlReader["TableID"].ToString();
                }
            } catch (SqlException ex) {
                SqlExceptionError(ex);
                return;
            } finally {
                databaseConnection.Close();
            }

            // A TableID of "-1" marks a log entry with no linked row, so the info box is cleared
            // and nothing more is queried.
            if (tableID == "-1") {
                ProcessStop();
                textBoxInfo.Text = "";
                return;
            }

            short selectedTable = -1;
            // The loop does not stop at a match, so if two entries share the same Name, the later
            // one wins. The value stays -1 when no entry matches.
            for (short i = 0; i < table.Length; i++) {
                selectedTable = (table[i].Name == tableName) ? i:selectedTable;
            }
            if (selectedTable == -1) {
                ProcessStop();
                textBoxInfo.Text = "";
                return;
            }

            string text = "";
            try {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = databaseConnection;
                sqlCommand.CommandType = CommandType.Text;
                string sqlString = "";

                // The condition is appended directly to the entry's SearchString, so SearchString
                // must end where a condition can follow. For a table named Customer, the text ends
                // with "Customer.CustomerID = @tableID".
                sqlString = table[selectedTable].SearchString + tableName + "." + tableName + "ID = @tableID";
                sqlCommand.CommandText = String.Format(sqlString, base.Name);
                sqlCommand.Parameters.AddWithValue("@tableID", tableID);
                databaseConnection.Open();

                SqlDataReader sqlReader = sqlCommand.ExecuteReader();

                if (sqlReader.HasRows) {
                    sqlReader.Read();

                    // Each non-blank ColumnN adds a line "ShowColumnN: value", and the lines are
                    // joined with CRLF. Column1 assigns the text and the rest append, so when
                    // Column1 is blank the text starts with a line break.
                    if (table[selectedTable].Column1 != "") text = table[selectedTable].ShowColumn1 + ": " + sqlReader[table[selectedTable].Column1].ToString();
                    if (table[selectedTable].Column2 != "") text += "\r\n" + table[selectedTable].ShowColumn2 + ": " + sqlReader[table[selectedTable].Column2].ToString();
                    if (table[selectedTable].Column3 != "") text += "\r\n" + table[selectedTable].ShowColumn3 + ": " + sqlReader[table[selectedTable].Column3].ToString();
                    if (table[selectedTable].Column4 != "") text += "\r\n" + table[selectedTable].ShowColumn4 + ": " + sqlReader[table[selectedTable].Column4].ToString();
                    if (table[selectedTable].Column5 != "") text += "\r\n" + table[selectedTable].ShowColumn5 + ": " + sqlReader[table[selectedTable].Column5].ToString();
                    if (table[selectedTable].Column6 != "") text += "\r\n" + table[selectedTable].ShowColumn6 + ": " + sqlReader[table[selectedTable].Column6].ToString();
                }
            } catch (SqlException ex) {
                SqlExceptionError(ex);
                return;
            } finally {
                databaseConnection.Close();
            }

            // If the second query found no row, text is still empty, and the info box is cleared.
            textBoxInfo.Text = text;
            ProcessStop();
        }
        //*********************************************************************
        class Tables {
            /// <summary>
            /// Each Tables entry describes one table the log can refer to. Name is compared with
            /// the stored TableName, and ShowName is what the combo box and list show. The ColumnN
            /// and ShowColumnN pairs drive the info box lines, and SearchString is the query
            /// prefix. The constructor sets every field to "", so the comparisons with "" in
            /// LoadSelectedLog never meet null.
            /// </summary>
            public string Name;
            public string ShowName;
            public string Column1;
            public string Column2;
            public string Column3;
            public string Column4;
            public string Column5;
            public string Column6;
            public string ShowColumn1;
            public string ShowColumn2;
            public string ShowColumn3;
            public string ShowColumn4;
            public string ShowColumn5;
            public string ShowColumn6;
            public string SearchString;

            public Tables() {
                string empty = "";
                Name = empty;
                ShowName = empty;
                Column1 = empty;
                Column2 = empty;
                Column3 = empty;
                Column4 = empty;
                Column5 = empty;
                Column6 = empty;
                ShowColumn1 = empty;
                ShowColumn2 = empty;
                ShowColumn3 = empty;
                ShowColumn4 = empty;
                ShowColumn5 = empty;
                ShowColumn6 = empty;
                SearchString = empty;
            }
        }
        //*********************************************************************
        class MainDatabaseTables {
            /// <summary>
            /// This holds a database name and a display name, and both start as "".
            /// </summary>
            public string Name;
            public string ShowName;

            public MainDatabaseTables() {
                string empty = "";
                Name = empty;
                ShowName = empty;
            }
        }
        //*********************************************************************
        class DocumentSize {
            public double X;
            public double Y;
            public string Name;

            public DocumentSize() {
                X = 0;
                Y = 0;
                Name = "";
            }
            /// <summary>
            /// All three values are copied from the given instance onto this one, so copy must not
            /// be null.
            /// </summary>
            public void Copy(DocumentSize copy) {
                this.X = copy.X;
                this.Y = copy.Y;
                this.Name = copy.Name;
            }
        }
        //*********************************************************************
        class Users {
            public string Name;
            public string Password;
            public short Administrator;
            public short Customer;
            public short Product;
            public short Order;
            public short Bill;
            public bool Print;
            public bool Settings;
            public bool Backup;

            public Users() {
                string empty = "";
                Name = empty;
                Password = empty;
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
            /// All ten fields are copied one by one from copy onto this instance, and copy must not
            /// be null.
            /// </summary>
            public void Copy(Users copy) {
                this.Name = copy.Name;
                this.Password = copy.Password;
                this.Customer = copy.Customer;
                this.Administrator = copy.Administrator;
                this.Product = copy.Product;
                this.Order = copy.Order;
                this.Bill = copy.Bill;
                this.Print = copy.Print;
                this.Settings = copy.Settings;
                this.Backup = copy.Backup;
            }
        }
        //*********************************************************************
        partial class Users2 {
            /// <summary>
            /// This holds one user's name, full name, password, admin flag, per-area access levels,
            /// search limits and feature flags.
            /// </summary>
            public string UserName;
            public string FullName;
            public string Password;
            public bool Admin;
            public short PasswordCriteria;
            //
            public UserAccess CustomerRead;
            public UserAccess CustomerSaveNew;
            public UserAccess CustomerSaveChanges;
            public UserAccess CustomerDelete;
            public int CustomerMaxSearchResults;
            //
            public UserAccess TemplateRead;
            public UserAccess TemplateSaveNew;
            public UserAccess TemplateSaveChanges;
            public UserAccess TemplateDelete;
            //
            public UserAccess OrderRead;
            public UserAccess OrderSaveNew;
            public UserAccess OrderSaveChanges;
            public UserAccess OrderDelete;
            public int OrderMaxSearchResults;
            //
            public UserAccess BillRead;
            public UserAccess BillSaveNew;
            public UserAccess BillSaveChanges;
            public UserAccess BillDelete;
            public int BillMaxSearchResults;
            //
            public UserAccess PaymentRead;
            public UserAccess PaymentSaveNew;
            public UserAccess PaymentSaveChanges;
            public UserAccess PaymentDelete;
            public int PaymentMaxSearchResults;
            //
            public UserAccess VerificationRead;
            public UserAccess VerificationSaveNew;
            public UserAccess VerificationSaveChanges;
            public UserAccess VerificationDelete;
            //
            public UserAccess CompanyRead;
            public UserAccess CompanySaveNew;
            public UserAccess CompanySaveChanges;
            public UserAccess CompanyDelete;
            //
            public UserAccess TicketRead;
            public UserAccess TicketSaveNew;
            public UserAccess TicketSaveChanges;
            public UserAccess TicketDelete;
            //
            public UserAccess DocumentRead;
            public UserAccess DocumentSaveNew;
            public UserAccess DocumentSaveChanges;
            public UserAccess DocumentDelete;
            public int DocumentMaxSearchResults;
            //
            public UserAccess OfferRead;
            public UserAccess OfferSaveNew;
            public UserAccess OfferSaveChanges;
            public UserAccess OfferDelete;
            public int OfferMaxSearchResults;
            //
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

            public Users2() {
                string empty = "";
                                UserName = empty;
                                FullName = empty;
                                Password = empty;
                                Admin = false;
                PasswordCriteria = 0;
                                // A fresh instance grants nothing: every UserAccess is None and
                                // every flag is false, until the fields are filled in.
                                CustomerRead = UserAccess.None;
                                CustomerSaveNew = UserAccess.None;
                                CustomerSaveChanges = UserAccess.None;
                                CustomerDelete = UserAccess.None;
                // Each per-area search limit starts at 1, not 0.
                CustomerMaxSearchResults = 1;
                                TemplateRead = UserAccess.None;
                                TemplateSaveNew = UserAccess.None;
                                TemplateSaveChanges = UserAccess.None;
                                TemplateDelete = UserAccess.None;
                                OrderRead = UserAccess.None;
                                OrderSaveNew = UserAccess.None;
                                OrderSaveChanges = UserAccess.None;
                                OrderDelete = UserAccess.None;
                OrderMaxSearchResults = 1;
                                BillRead = UserAccess.None;
                                BillSaveNew = UserAccess.None;
                                BillSaveChanges = UserAccess.None;
                                BillDelete = UserAccess.None;
                BillMaxSearchResults = 1;
                                PaymentRead = UserAccess.None;
                                PaymentSaveNew = UserAccess.None;
                                PaymentSaveChanges = UserAccess.None;
                                PaymentDelete = UserAccess.None;
                PaymentMaxSearchResults = 1;
                                VerificationRead = UserAccess.None;
                                VerificationSaveNew = UserAccess.None;
                                VerificationSaveChanges = UserAccess.None;
                                VerificationDelete = UserAccess.None;
                                CompanyRead = UserAccess.None;
                                CompanySaveNew = UserAccess.None;
                                CompanySaveChanges = UserAccess.None;
                                CompanyDelete = UserAccess.None;
                                TicketRead = UserAccess.None;
                                TicketSaveNew = UserAccess.None;
                                TicketSaveChanges = UserAccess.None;
                                TicketDelete = UserAccess.None;
                                DocumentRead = UserAccess.None;
                                DocumentSaveNew = UserAccess.None;
                                DocumentSaveChanges = UserAccess.None;
                                DocumentDelete = UserAccess.None;
                DocumentMaxSearchResults = 1;
                                OfferRead = UserAccess.None;
                                OfferSaveNew = UserAccess.None;
                                OfferSaveChanges = UserAccess.None;
                                OfferDelete = UserAccess.None;
                OfferMaxSearchResults = 1;
                                Print = false;
                                Settings = false;
                                Backup = false;
                                BackupRemote = false;
                                PrintTemplate = false;
                                MassUpdate = false;
                                Export = false;
                                Email = false;
                                ChangePassword = false;
                                LogSelect = false;
                                LogMultiSelect = false;
                                LogUpdate = false;
                                LogMultiUpdate = false;
                                LogInsert = false;
                                LogMultiInsert = false;
                                LogDelete = false;
                                LogMultiDelete = false;
                                LogExport = false;
                                LogPrint = false;
                                LogEmail = false;
            }
        }
        //*********************************************************************
        private void listView_ItemActivate(object sender, System.EventArgs e) {
            // Activating an item in the list loads the details of the first selected log entry
            // into the info box.
            SelectLog();
        }
        //*********************************************************************
        private void buttonClose_Click(object sender, System.EventArgs e) {
            // The Close button takes the same path as the window's close box, so the layout is
            // saved and the form is hidden.
            CloseForm();
        }
        //*********************************************************************
        public void SetSelectedLanguage(string selectedLanguage) { //delegat
            // Only the codes en, no and de are recognised. Any other value, null included, gives
            // the Swedish captions in the final branch. The ID column header reads LogID in every
            // language.
            if (selectedLanguage == "en") {
                                columnHeader5.Text = "LogID";
                    columnHeader1.Text = "Date / Time";
                    columnHeader2.Text = "User";
                    columnHeader3.Text = "Table";
                    columnHeader4.Text = "Type";
                    groupBoxSearch.Text = "Search";
                    buttonSearch.Text = "Search";
                    labelType.Text = "Type";
                    labelUser.Text = "User name";
                    labelTable.Text = "Table";
                    labelDate2.Text = "to";
                    labelDate1.Text = "From";
                    groupBoxInfo.Text = "Information";
                    buttonClose.Text = "Close";
                    this.Text = "Transactionslog";

            } else if (selectedLanguage == "no") {
                                columnHeader5.Text = "LogID";
                    columnHeader1.Text = "Dato / Tid";
                    columnHeader2.Text = "Bruker";
                    columnHeader3.Text = "Tabell";
                    columnHeader4.Text = "Type";
                    groupBoxSearch.Text = "Søk";
                    buttonSearch.Text = "Søk";
                    labelType.Text = "Type";
                    labelUser.Text = "Brukernavn";
                    labelTable.Text = "Tabell";
                    labelDate2.Text = "til";
                    labelDate1.Text = "Fra";
                    groupBoxInfo.Text = "Informasjon";
                    buttonClose.Text = "Lukk";
                    this.Text = "Transaksjonslog";
            } else if (selectedLanguage == "de") {
                                columnHeader5.Text = "LogID";
                    columnHeader1.Text = "Dato / Tid";
                    columnHeader2.Text = "Bruger";
                    columnHeader3.Text = "Tabel";
                    columnHeader4.Text = "Type";
                    groupBoxSearch.Text = "Søg";
                    buttonSearch.Text = "Søg";
                    labelType.Text = "Type";
                    labelUser.Text = "Brugernavn";
                    labelTable.Text = "Tabel";
                    labelDate2.Text = "til";
                    labelDate1.Text = "Fra";
                    groupBoxInfo.Text = "Information";
                    buttonClose.Text = "Lukk";
                    this.Text = "Transaktionslog";
            } else {
                                columnHeader5.Text = "LogID";
                    columnHeader1.Text = "Datum / Tid";
                    columnHeader2.Text = "Användare";
                    columnHeader3.Text = "Tabell";
                    columnHeader4.Text = "Typ";
                    groupBoxSearch.Text = "Sök";
                    buttonSearch.Text = "Sök";
                    labelType.Text = "Typ";
                    labelUser.Text = "Användarnamn";
                    labelTable.Text = "Tabell";
                    labelDate2.Text = "till";
                    labelDate1.Text = "Från";
                    groupBoxInfo.Text = "Information";
                    buttonClose.Text = "Stäng";
                    this.Text = "Transaktionslog";
            }
        }
}
}
