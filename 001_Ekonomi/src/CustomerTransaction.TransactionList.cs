/*
 * Drives a form for customer account transactions. It searches active transaction rows joined to
 * their customer in SQL Server, fills a list view, and loads a chosen row by its ID. It also keeps
 * the Add and Save Changes buttons in step with the amount and with whether a transaction is
 * loaded, and shows a balance for the chosen currency. The fields currentCustomer and
 * currentCustomerTransaction are the shared state: an empty currentCustomerTransaction means the
 * edit fields describe a new row, and TransactionClear empties it. Window position and size are
 * saved to and restored from a small binary file in formDirectory, controls are placed again on
 * every resize from base coordinates, and all captions are swapped by a language code. Nested
 * classes hold table names, document sizes and user rights, with their defaults set in their
 * constructors.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Threading;

namespace Ekonomi
{
    public partial class CustomerTransaction : System.Windows.Forms.Form
    {
        /// <summary>
        /// Holds two strings, Name and ShowName, both starting empty so a new instance never holds
        /// null in either field.
        /// </summary>
        class MainDatabaseTables
        {
            public string Name;
            public string ShowName;

            public MainDatabaseTables()
            {
                string emptyText = "";
                Name = emptyText;
                ShowName = emptyText;
            }
        }

        /// <summary>
        /// Holds an X and Y measurement and a Name, all zero or empty when new; Copy overwrites
        /// this instance's three fields from another one, so the two remain separate objects with
        /// equal values.
        /// </summary>
        class DocumentSize
        {
            public double X;
            public double Y;
            public string Name;
            public DocumentSize()
            {
                X = 0.0;
                Y = 0.0;
                Name = "";
            }
            /// <summary>
            /// copy must not be null, since each of its fields is read directly and a null argument
            /// throws NullReferenceException.
            /// </summary>
            public void Copy(DocumentSize copy)
            {
                X = copy.X;
                Y = copy.Y;
                Name = copy.Name;
            }
        }

        /// <summary>
        /// Stores one user's name, password, short per-area levels and three bool rights; the
        /// constructor starts every level at 0 and every flag at false.
        /// </summary>
        class Users
        {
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
            public Users()
            {
                string emptyText = "";
                Name = emptyText;
                Password = emptyText;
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
            /// Copies all ten fields one by one; the strings end up shared between the two
            /// instances, which is harmless because .NET strings are immutable.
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

        partial class Users2
        {
            /// <summary>
            /// A wider rights record: for each area it keeps Read, SaveNew, SaveChanges and Delete
            /// as UserAccess values, some areas add a MaxSearchResults cap, and bool flags cover
            /// general features and which kinds of operation are logged.
            /// </summary>
            public string UserName;
            public string FullName;
            public string Password;
            public bool Admin;
            public short PasswordCriteria;

            public UserAccess CustomerRead;
            public UserAccess CustomerSaveNew;
            public UserAccess CustomerSaveChanges;
            public UserAccess CustomerDelete;
            /// <summary>
            /// MaxSearchResults fields exist only for customers, orders, bills, payments, documents
            /// and offers; templates, verifications, companies and tickets have none.
            /// </summary>
            public int CustomerMaxSearchResults;

            public UserAccess TemplateRead;
            public UserAccess TemplateSaveNew;
            public UserAccess TemplateSaveChanges;
            public UserAccess TemplateDelete;

            public UserAccess OrderRead;
            public UserAccess OrderSaveNew;
            public UserAccess OrderSaveChanges;
            public UserAccess OrderDelete;
            public int OrderMaxSearchResults;

            public UserAccess BillRead;
            public UserAccess BillSaveNew;
            public UserAccess BillSaveChanges;
            public UserAccess BillDelete;
            public int BillMaxSearchResults;

            public UserAccess PaymentRead;
            public UserAccess PaymentSaveNew;
            public UserAccess PaymentSaveChanges;
            public UserAccess PaymentDelete;
            public int PaymentMaxSearchResults;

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
            public int DocumentMaxSearchResults;

            public UserAccess OfferRead;
            public UserAccess OfferSaveNew;
            public UserAccess OfferSaveChanges;
            public UserAccess OfferDelete;
            public int OfferMaxSearchResults;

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

            /// <summary>
            /// Starts every UserAccess field at UserAccess.None, every bool at false and
            /// PasswordCriteria at 0, while each MaxSearchResults cap starts at 1 rather than 0.
            /// </summary>
            public Users2()
            {
                string emptyText = "";
                UserName = emptyText;
                FullName = emptyText;
                Password = emptyText;
                Admin = false;
                PasswordCriteria = 0;

                CustomerRead = UserAccess.None;
                CustomerSaveNew = UserAccess.None;
                CustomerSaveChanges = UserAccess.None;
                CustomerDelete = UserAccess.None;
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

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // Managed parts are released only when called through Dispose(); the nested
            // try/finally blocks make base.Dispose and timerWait.Dispose run even if
            // DisposeComponents throws, and timerWait is still disposed if base.Dispose throws.
            if (disposing)
            {
                try
                {
                    DisposeComponents();
                }
                finally
                {
                    try
                    {
                        base.Dispose(disposing);
                    }
                    finally
                    {
                        timerWait.Dispose();
                    }
                }
            }
            else
            {
                // On the finalizer path, with disposing false, DisposeComponents and timerWait are
                // left alone and only the base class runs.
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Resets the edit area to a blank new transaction: clearing currentCustomerTransaction
        /// makes ValidateButtons enable Add instead of Save Changes, while currentCustomer is kept
        /// so the chosen customer survives the clear.
        /// </summary>
        private void TransactionClear()
        {
            currentCustomerTransaction = "";
            DateTime dateTime = DateTime.Now;
            // The date is set to the current local time rather than emptied, because a
            // DateTimePicker always holds a value.
            dateTimePickerDate.Value = dateTime;
            textBoxNumber.Text = "";
            comboBoxCurrency.Text = "";
            // The amount box is reset to zero as formatted by ConvertToPrice with no currency, so
            // it shows in the same form as other amounts.
            textBoxAmount.Text = ConvertToPrice("", "0", false, false);
            textBoxText.Text = "";
            // All three action buttons are disabled; Delete stays off after this, because
            // ValidateButtons never turns it on.
            buttonSaveChanges.Enabled = false;
            buttonSaveNew.Enabled = false;
            buttonDelete.Enabled = false;
            // TransactionSaved disables the two save buttons again and also resets the field
            // colours to colorSavedText.
            TransactionSaved();
        }

        /// <summary>
        /// Paints the editable fields in colorSavedText and disables both save buttons;
        /// textBoxNumber is not recoloured here.
        /// </summary>
        private void TransactionSaved()
        {
            dateTimePickerDate.ForeColor = colorSavedText;
            comboBoxCurrency.ForeColor = colorSavedText;
            textBoxAmount.ForeColor = colorSavedText;
            textBoxText.ForeColor = colorSavedText;
            buttonSaveChanges.Enabled = false;
            buttonSaveNew.Enabled = false;
        }

        /// <summary>
        /// Decides which save button may be used from the amount text and the loaded state.
        /// Example: amount 5 with a customer chosen and no transaction loaded enables Add; the same
        /// amount with a loaded transaction enables Save Changes; 0.0005 counts as zero and
        /// disables both.
        /// </summary>
        private void ValidateButtons()
        {
            double amount = 0;
            try { amount = Convert.ToDouble(textBoxAmount.Text); }
            catch { buttonDelete.Enabled = false; buttonSaveNew.Enabled = false; buttonSaveChanges.Enabled = false; }
            // Amounts inside the band from -0.001 to 0.001 count as zero, and a customer must be
            // selected; both conditions are needed before either save button is offered.
            if ((amount < -0.001 || amount > 0.001) && !string.IsNullOrEmpty(currentCustomer))
            {
                // Only one button is enabled here and the other is not touched: an empty
                // currentCustomerTransaction means a new row, so Add is enabled; otherwise Save
                // Changes is enabled for the loaded row.
                if (string.IsNullOrEmpty(currentCustomerTransaction)) { buttonSaveNew.Enabled = true; }
                else { buttonSaveChanges.Enabled = true; }
                return;
            }
            buttonSaveChanges.Enabled = false; buttonSaveNew.Enabled = false;
        }

        /// <summary>
        /// Loads the first selected row in the list and stops; with nothing selected it does
        /// nothing.
        /// </summary>
        private void SelectTransaction()
        {
            bool isSelected = true;
            int index = 0;
            while (index < listViewTransaction.Items.Count)
            {
                if (listViewTransaction.Items[index].Selected == isSelected)
                {
                    // The row's item text is the transaction ID, placed inside a quoted SQL
                    // literal with each single quote doubled and handed to LoadSelectedTransaction
                    // as a WHERE condition.
                    LoadSelectedTransaction("CustomerTransaction.CustomerTransactionID = '" + listViewTransaction.Items[index].Text.Replace("'", "''") + "'");
                    return;
                }
                index++;
            }
        }

        /// <summary>
        /// Fills listViewTransaction from the database. With customerSearch true it lists only
        /// currentCustomer's transactions and ignores the date box; with false it lists every
        /// active transaction, narrowed to a date range when checkBoxSearchDate is checked.
        /// </summary>
        private void TransactionSearch(bool customerSearch)
        {
            bool isActivated = true;
            // A customer search with no customer chosen returns before the list is cleared, so the
            // earlier results stay visible.
            if (customerSearch == isActivated && currentCustomer == "") return;
            // Customer is joined with a comma join and an ID match in WHERE, and only rows whose
            // Active column equals 'True' are listed.
            string queryWhere = "CustomerTransaction.Active = 'True' AND CustomerTransaction.CustomerID = Customer.CustomerID ";
            bool searchByDate = false;
            DateTime dateFrom = DateTime.MinValue;
            DateTime dateTo = DateTime.MinValue;
            if (checkBoxSearchDate.Checked == isActivated && !customerSearch)
            {
                searchByDate = true;
                dateFrom = dateTimePickerSearchFrom.Value;
                dateTo = dateTimePickerSearchTo.Value;
                // Both date bounds are passed as parameters and compared with >= and <=, so a row
                // dated exactly at either bound is included.
                queryWhere = queryWhere + " AND CustomerTransaction.Date >= @DateFrom AND CustomerTransaction.Date <= @DateTo";
            }
            else if (customerSearch == isActivated)
            {
                queryWhere = queryWhere + " AND Customer.CustomerID = @CustomerID";
            }
            // The list is emptied before connecting, so a failed query leaves it empty rather than
            // showing old rows.
            listViewTransaction.Items.Clear();
            SqlConnection mySqlConnection = new SqlConnection();
            mySqlConnection = ConnectToDatabase(databaseConnection2);
            // Only SqlException is handled, through SqlExceptionError; any other exception
            // propagates, but the finally still closes the connection.
            try
            {
                SqlCommand mySqlCommand = new SqlCommand();
                mySqlCommand.Connection = mySqlConnection;
                mySqlCommand.CommandType = CommandType.Text;
                string mySqlSelectQuery = "";
                mySqlSelectQuery = "SELECT CustomerTransaction.CustomerTransactionID,CustomerTransaction.Date,CustomerTransaction.Currency,CustomerTransaction.Amount,CustomerTransaction.Text,Customer.CustomerID,Customer.CustomerNumber,Customer.OrganisationNumber,Customer.Name" +
                    " FROM CustomerTransaction, Customer WHERE " + queryWhere;
                mySqlCommand.CommandText = String.Format(mySqlSelectQuery, Name);
                if (searchByDate)
                {
                    mySqlCommand.Parameters.AddWithValue("@DateFrom", ConvertToSqlDate(dateFrom));
                    mySqlCommand.Parameters.AddWithValue("@DateTo", ConvertToSqlDate(dateTo));
                }
                else if (customerSearch == isActivated)
                {
                    // The ?? sends DBNull if currentCustomer is null, since the empty-string check
                    // above does not catch null.
                    mySqlCommand.Parameters.AddWithValue("@CustomerID", (object)currentCustomer ?? DBNull.Value);
                }
                mySqlConnection.Open();
                SqlDataReader mySqlDataReader;
                mySqlDataReader = mySqlCommand.ExecuteReader();
                if (mySqlDataReader.HasRows)
                {
                    while (mySqlDataReader.Read())
                    {
                        // Each Date is converted through its string form and shown in the current
                        // culture's short date format; the raw Amount text is formatted later by
                        // TransactionAddItem.
                        DateTime date = Convert.ToDateTime(mySqlDataReader["Date"].ToString());
                        TransactionAddItem(mySqlDataReader["CustomerTransactionID"].ToString(), date.ToShortDateString(), mySqlDataReader["CustomerNumber"].ToString(), mySqlDataReader["Name"].ToString(), mySqlDataReader["Currency"].ToString(), mySqlDataReader["Amount"].ToString(), mySqlDataReader["Text"].ToString());
                    }
                }
            }
            catch (SqlException sqlException) { SqlExceptionError(sqlException); }
            finally { mySqlConnection.Close(); }
        }

        /// <summary>
        /// Builds one list row: the ID becomes the item text read back by SelectTransaction, and
        /// the sub-items follow in the order date, customer number, name, currency, amount and
        /// text. Each amount is formatted with its own row's currency, so rows in different
        /// currencies are formatted separately.
        /// </summary>
        private void TransactionAddItem(string number, string date, string customerNumber, string name, string currency, string amount, string text)
        {
            ListViewItem item = new ListViewItem();
            item.Text = number;
            item.SubItems.Add(date);
            item.SubItems.Add(customerNumber);
            item.SubItems.Add(name);
            item.SubItems.Add(currency);
            item.SubItems.Add(ConvertToPrice(currency, amount, false, false));
            item.SubItems.Add(text);
            listViewTransaction.Items.Add(item);
        }
        private void buttonCustomer_Click(object sender, EventArgs e)
        {
            // Sets Module1.g_int to -1, then shows the existing CustomerSearchForm instance by
            // making it visible rather than creating a new one.
            Module1.g_int = -1;
            CustomerSearchForm.Visible = true;
        }
        /// <summary>
        /// Does nothing for a null or empty ID, which leaves the previous balance on screen.
        /// Otherwise the balance is computed for the currency now in comboBoxCurrency, so changing
        /// the currency without calling this again keeps the figure for the old one.
        /// </summary>
        private void ShowCustomerTransactionBalance(string customerID)
        {
            if (string.IsNullOrEmpty(customerID)) return;
            double balance = GetCustomerTransactionBalance(customerID, comboBoxCurrency.Text);
            textBoxBalance.Text = ConvertToPrice(comboBoxCurrency.Text, balance.ToString(), false, false);
            labelBalanceCurrency.Text = comboBoxCurrency.Text;
        }

        /// <summary>
        /// Places controls from base coordinates of an 823 by 390 layout, scaled by autoScaleRatioX
        /// and autoScaleRatioY, and adds how much the window exceeds that scaled size. Example:
        /// ratio 1, autoScaleExtraX 10 and width 1023 give offsetX = 1023 - 823 - 5 = 195, so the
        /// right-hand buttons move from x 712 to 907.
        /// </summary>
        private void CustomerTransactionResizeForm()
        {
            // Convert.ToInt32 rounds halves to the nearest even number, so an extra of 5 gives
            // 2.5, which becomes 2.
            int controlOffsetX = Size.Width - Convert.ToInt32((autoScaleRatioX * 823)) - Convert.ToInt32(autoScaleExtraX * 0.5);
            int controlOffsetY = Size.Height - Convert.ToInt32((autoScaleRatioY * 390)) - Convert.ToInt32(autoScaleExtraY * 0.5);
            // The four action buttons only shift sideways; their Y stays fixed, so they keep to
            // the top right as the window widens.
            buttonSaveNew.Location = new Point(Convert.ToInt32((autoScaleRatioX * 712) + controlOffsetX), Convert.ToInt32(autoScaleRatioY * 12));
            buttonSaveChanges.Location = new Point(Convert.ToInt32((autoScaleRatioX * 712) + controlOffsetX), Convert.ToInt32(autoScaleRatioY * 41));
            buttonDelete.Location = new Point(Convert.ToInt32((autoScaleRatioX * 712) + controlOffsetX), Convert.ToInt32(autoScaleRatioY * 70));
            buttonClear.Location = new Point(Convert.ToInt32((autoScaleRatioX * 712) + controlOffsetX), Convert.ToInt32(autoScaleRatioY * 99));
            buttonSearchCustomer.Location = new Point(Convert.ToInt32((autoScaleRatioX * 580) + controlOffsetX), Convert.ToInt32(autoScaleRatioY * 17));
            buttonSearch.Location = new Point(Convert.ToInt32((autoScaleRatioX * 691) + controlOffsetX), Convert.ToInt32(autoScaleRatioY * 17));
            groupBoxSearch.Size = new Size(Convert.ToInt32((autoScaleRatioX * 783) + controlOffsetX), Convert.ToInt32(autoScaleRatioY * 51));
            // Close follows both offsets to stay in the bottom right corner, and the list view
            // below grows in both width and height to fill the space.
            buttonClose.Location = new Point(Convert.ToInt32((autoScaleRatioX * 714) + controlOffsetX), Convert.ToInt32((autoScaleRatioY * 317) + controlOffsetY));
            groupBoxTransaction.Size = new Size(Convert.ToInt32((autoScaleRatioX * 277) + controlOffsetX), Convert.ToInt32(autoScaleRatioY * 134));
            textBoxText.Size = new Size(Convert.ToInt32((autoScaleRatioX * 203) + controlOffsetX), Convert.ToInt32(autoScaleRatioY * 20));
            listViewTransaction.Size = new Size(Convert.ToInt32((autoScaleRatioX * 783) + controlOffsetX), Convert.ToInt32((autoScaleRatioY * 102) + controlOffsetY));
        }

        /// <summary>
        /// Writes window position and size to CustomerTransaction.frm in formDirectory, replacing
        /// any earlier file. Five length-prefixed strings are written in order: form name, X, Y,
        /// width and height as decimal text, which LoadCustomerTransactionForm reads back in the
        /// same order. A failure, such as the file being in use, is retried once after 500 ms, and
        /// false is returned if both tries fail.
        /// </summary>
        private bool SaveCustomerTransactionForm()
        {
            FileStream fs = null;
            for (int i = 0; i < 2; i++)
            {
                try
                {
                    fs = new FileStream(formDirectory + "CustomerTransaction.frm", FileMode.Create);
                    BinaryWriter m_BinaryWriter = new BinaryWriter(fs);
                    m_BinaryWriter.Write("CustomerTransaction");
                    m_BinaryWriter.Write(Location.X.ToString());
                    m_BinaryWriter.Write(Location.Y.ToString());
                    m_BinaryWriter.Write(Size.Width.ToString());
                    m_BinaryWriter.Write(Size.Height.ToString());
                    fs.Close();
                    return true;
                }
                catch (Exception)
                {
                    // fs is null if the FileStream constructor itself threw; the inner catch
                    // swallows the resulting exception as well as any error from a repeated close.
                    try { fs.Close(); } catch (Exception) { }
                    Thread.Sleep(500);
                }
            }
            try { fs.Close(); } catch (Exception) { }
            return (false);
        }

        /// <summary>
        /// Restores position and size from the file written by SaveCustomerTransactionForm. A
        /// missing file returns false at once without waiting. Other failures, such as a number
        /// outside the Int16 range of -32768 to 32767 or a truncated file, are retried once after
        /// 500 ms before false is returned.
        /// </summary>
        private bool LoadCustomerTransactionForm()
        {
            FileStream fs = null;
            for (int i = 0; i < 2; i++)
            {
                try
                {
                    fs = new FileStream(formDirectory + "CustomerTransaction.frm", FileMode.Open, FileAccess.Read);
                    BinaryReader m_BinaryReader = new BinaryReader(fs);
                    // The form name comes first in the file and must be consumed before the four
                    // numbers can be read.
                    string formName = m_BinaryReader.ReadString().ToString();
                    Point location = new Point(Convert.ToInt16(m_BinaryReader.ReadString()), Convert.ToInt16(m_BinaryReader.ReadString()));
                    // Location is applied before the size is read, so a failure while reading the
                    // size leaves the window moved but not resized.
                    Location = location;
                    Size size = new Size(Convert.ToInt16(m_BinaryReader.ReadString()), Convert.ToInt16(m_BinaryReader.ReadString()));
                    Size = size;
                    fs.Close();
                    return true;
                }
                catch (Exception X)
                {
                    try { fs.Close(); } catch (Exception) { }
                    if (X is FileNotFoundException) { return false; }
                    Thread.Sleep(500);
                }
            }
            return false;
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            CloseForm();
        }

        private void CustomerTransaction_SizeChanged(object sender, EventArgs e)
        {
            CustomerTransactionResizeForm();
        }

        /// <summary>
        /// Clicking the current sort column flips its direction; clicking any other column sorts it
        /// ascending. Example: column 3 clicked twice sorts ascending then descending, and a later
        /// click on column 1 starts ascending again.
        /// </summary>
        private void listViewTransaction_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            bool isSorted = true;
            if (e.Column == currentColumn)
            {
                bool currentOrder = currentSortAscending;
                if (currentOrder == isSorted) { currentSortAscending = false; }
                else if (currentOrder != isSorted) { currentSortAscending = true; }
            }
            else { currentSortAscending = true; }
            // The clicked column is stored so the next click can tell whether it is the same
            // column.
            currentColumn = (short)e.Column;
            SortListView(listViewTransaction, (short)e.Column, currentSortAscending);
        }

        private void buttonSearchCustomer_Click(object sender, EventArgs e)
        {
            TransactionSearch(true);
        }

        /// <summary>
        /// Selects the text box's value on click; the cast throws InvalidCastException if this
        /// handler is attached to a control that is not a TextBox.
        /// </summary>
        private void controlBox_MouseClick(object sender, MouseEventArgs e)
        {
            TextBox TB = (TextBox)sender;
            SelectValueInTextBox(TB);
        }

        /// <summary>
        /// Sets every caption on the form for a language code: "en", "no" and "de" have their own
        /// branches, and any other value, including null, uses the last branch. Each branch assigns
        /// the same controls, so switching language replaces every caption.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            if (selectedLanguage == "en")
            {
                groupBoxCustomer.Text = "Customer";
                // labelBalanceCurrency is reset to "---" in each branch, which replaces any
                // currency shown by ShowCustomerTransactionBalance until the balance is shown
                // again.
                labelBalanceCurrency.Text = "---";
                buttonCustomer.Text = "Search customer";
                labelBalance.Text = "Balance";
                labelCustomerName.Text = "Name";
                labelCustomerOrganisationNumber.Text = "Organisation number";
                labelCustomerNumber.Text = "Customer number";
                groupBoxTransaction.Text = "Transaction";
                labelNumber.Text = "ID";
                labelCurrency.Text = "Currency";
                labelText.Text = "Text";
                labelAmount.Text = "amount";
                labelDate.Text = "Date";
                buttonClear.Text = "Clear";
                buttonDelete.Text = "Delete";
                buttonSaveChanges.Text = "Save Changes";
                buttonSaveNew.Text = "Add";
                columnHeader1.Text = "ID";
                columnHeader2.Text = "Date";
                columnHeader3.Text = "Customer name";
                columnHeader4.Text = "Customer number";
                columnHeader5.Text = "Currency";
                columnHeader6.Text = "amount";
                columnHeader7.Text = "Text";
                groupBoxSearch.Text = "Search";
                buttonSearchCustomer.Text = "Selected customer";
                buttonSearch.Text = "Search";
                labelSearchDate.Text = "to";
                checkBoxSearchDate.Text = "Date";
                buttonClose.Text = "Close";
                // Text here is the form's own title bar caption, not a control's.
                Text = "Customer accounts and transactions";
            }
            else if (selectedLanguage == "no")
            {
                groupBoxCustomer.Text = "Kunde";
                labelBalanceCurrency.Text = "---";
                buttonCustomer.Text = "Søk kunde";
                labelBalance.Text = "Balanse";
                labelCustomerName.Text = "Navn";
                labelCustomerOrganisationNumber.Text = "Organisasjonsnummer";
                labelCustomerNumber.Text = "Kundenummer";
                groupBoxTransaction.Text = "Transaksjon";
                labelNumber.Text = "ID";
                labelCurrency.Text = "Valuta";
                labelText.Text = "Tekst";
                labelAmount.Text = "beløp";
                labelDate.Text = "Dato";
                buttonClear.Text = "Tøm";
                buttonDelete.Text = "Slett";
                buttonSaveChanges.Text = "Lagre Endring";
                buttonSaveNew.Text = "Legg til";
                columnHeader1.Text = "ID";
                columnHeader2.Text = "Dato";
                columnHeader3.Text = "Kundenavn";
                columnHeader4.Text = "Kundenummer";
                columnHeader5.Text = "Valuta";
                columnHeader6.Text = "beløp";
                columnHeader7.Text = "Tekst";
                groupBoxSearch.Text = "Søk";
                buttonSearchCustomer.Text = "Valgt kunde";
                buttonSearch.Text = "Søk";
                labelSearchDate.Text = "til";
                checkBoxSearchDate.Text = "Dato";
                buttonClose.Text = "Lukk";
                Text = "Kundekontoer og transaksjoner";
            }
            else if (selectedLanguage == "de")
            {
                groupBoxCustomer.Text = "Kunde";
                labelBalanceCurrency.Text = "---";
                buttonCustomer.Text = "Søg kunde";
                labelBalance.Text = "Balance";
                labelCustomerName.Text = "Navn";
                labelCustomerOrganisationNumber.Text = "Organisationsnummer";
                labelCustomerNumber.Text = "kundenummer";
                groupBoxTransaction.Text = "Transaktion";
                labelNumber.Text = "ID";
                labelCurrency.Text = "Valuta";
                labelText.Text = "Tekst";
                labelAmount.Text = "beløb";
                labelDate.Text = "Dato";
                buttonClear.Text = "Tøm";
                buttonDelete.Text = "Slet";
                buttonSaveChanges.Text = "Gem Ændring";
                buttonSaveNew.Text = "Tilføje";
                columnHeader1.Text = "ID";
                columnHeader2.Text = "Dato";
                columnHeader3.Text = "Kundenavn";
                columnHeader4.Text = "kundenummer";
                columnHeader5.Text = "Valuta";
                columnHeader6.Text = "beløb";
                columnHeader7.Text = "Tekst";
                groupBoxSearch.Text = "Søg";
                buttonSearchCustomer.Text = "Valgte kunde";
                buttonSearch.Text = "Søg";
                labelSearchDate.Text = "til";
                checkBoxSearchDate.Text = "Dato";
                buttonClose.Text = "Lukk";
                Text = "Kundekontoer og transaktioner";
            }
            else
            {
                groupBoxCustomer.Text = "Kund";
                labelBalanceCurrency.Text = "---";
                buttonCustomer.Text = "Sök Kund";
                labelBalance.Text = "Saldo";
                labelCustomerName.Text = "Namn";
                labelCustomerOrganisationNumber.Text = "Organisationsnummer";
                labelCustomerNumber.Text = "Kundnummer";
                groupBoxTransaction.Text = "Transaktion";
                labelNumber.Text = "ID";
                labelCurrency.Text = "Valuta";
                labelText.Text = "Text";
                labelAmount.Text = "Belopp";
                labelDate.Text = "Datum";
                buttonClear.Text = "Rensa";
                buttonDelete.Text = "Ta Bort";
                buttonSaveChanges.Text = "Spara Ändring";
                buttonSaveNew.Text = "Lägg Till";
                columnHeader1.Text = "ID";
                columnHeader2.Text = "Datum";
                columnHeader3.Text = "Kundnamn";
                columnHeader4.Text = "Kundnummer";
                columnHeader5.Text = "Valuta";
                columnHeader6.Text = "Belopp";
                columnHeader7.Text = "Text";
                groupBoxSearch.Text = "Sök";
                buttonSearchCustomer.Text = "Vald Kund";
                buttonSearch.Text = "Sök";
                labelSearchDate.Text = "till";
                checkBoxSearchDate.Text = "Datum";
                buttonClose.Text = "Stäng";
                Text = "Kundkonton och transaktioner";
            }
        }
    }
}
