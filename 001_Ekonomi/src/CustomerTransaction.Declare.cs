/*
 * Holds the helpers of the customer transaction form: it picks the interface language, builds SQL
 * Server connections, formats amounts and SQL dates, reads and writes stored text and booleans,
 * reads the current user from a temp file, creates the form's controls and loads connections and
 * user rights from the server's users file. GetDatabaseFromServer and LoadUserSettings both use
 * the file that GetUsersFileName names. They send the search key through EnCryptString and decode
 * each returned field with DeCryptString or DeCryptBool. The results go into the shared fields
 * databaseConnection2 and loggedInUser, and a connection loaded this way can be passed to
 * ConnectToDatabase.
 */
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class CustomerTransaction
    {

        /// <summary>
        /// The code of the interface language, taken from the user's UI culture: "en", "no"
        /// (Norwegian Bokmål and Nynorsk too), "de" or "fi"; any other culture gives "sw", which
        /// the text branches show as Swedish.
        /// </summary>
        private string GetSelectedLanguage()
        {
            string language = System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            if (language == "nb" || language == "nn")
            {
                return "no";
            }
            if (language == "en" || language == "no" || language == "de" || language == "fi")
            {
                return language;
            }
            // Any other language lands here, so a French interface ("fr") gives "sw".
            return "sw";
        }

        /// <summary>
        /// Returns a new, unopened connection for the given settings, built as DatabaseEdit's
        /// PopulateData builds it; SQL authentication adds the user and password.
        /// </summary>
        private SqlConnection ConnectToDatabase(DatabaseConnections databaseConnection)
        {
            // Booleans join through bool.ToString as "True" or "False", and a ConnectTimeOut of 30
            // becomes "Connect Timeout=30".
            string connectionString = "Data Source=" + databaseConnection.DataSource + ";AttachDbFilename=" + databaseConnection.FileName + ";Integrated Security=" + databaseConnection.IntegratedSecurity +
                ";Connect Timeout=" + databaseConnection.ConnectTimeOut + ";User Instance=" + databaseConnection.UserInstance + "";
            // Credentials are added only when WindowsAuthentication is false; with it true,
            // Username and Password are ignored even when filled.
            if (databaseConnection.WindowsAuthentication == false)
            {
                connectionString += ";User ID=" + databaseConnection.Username + ";Password=" + databaseConnection.Password;
            }
            // Nothing is opened here, so the caller opens the connection and must dispose of it.
            return new SqlConnection(connectionString);
        }

        /// <summary>
        /// The title of a message box for the given text: a question (text ending in '?') gets the
        /// request title, any other text the message title.
        /// </summary>
        private string GetMessageTitle(string message)
        {
            // TrimEnd lets trailing spaces or line breaks pass, so "Delete this? " still counts as
            // a question, and null text gets the message title.
            if (message != null && message.TrimEnd().EndsWith("?"))
            {
                return strStandard_QuestionMessage;
            }
            return strStandard_Message;
        }

        /// <summary>
        /// Returns the digits of the text, in order, with every other character left out.
        /// </summary>
        private string OnlyKeepNumbersInString(string text)
        {
            string numbers = "";
            // Null text counts as empty and gives "". Only ASCII digits are kept, so "556677-8899"
            // gives "5566778899".
            foreach (char c in text ?? "")
            {
                if (c >= '0' && c <= '9')
                {
                    numbers += c;
                }
            }
            return numbers;
        }

        /// <summary>
        /// Writes an amount as text with two decimals and the current culture's decimal sign, so
        /// that it parses back. roundTotal rounds a price including VAT to whole units of the
        /// currency; codes starting with '#' (#Q quantities, #INTEREST, #VER) are no currency and
        /// keep two decimals. showCurrency adds the currency code after the number. Text that is
        /// no number comes back as it is.
        /// </summary>
        private string ConvertToPrice(string currency, string price, bool roundTotal, bool showCurrency)
        {
            double value;
            // Spaces are removed and commas become dots before the invariant parse, so "1 234,5"
            // reads as 1234.5. "1,234.50" becomes "1.234.50", fails to parse and is returned as it
            // was.
            string text = (price ?? "").Trim().Replace(" ", "").Replace(",", ".");
            if (!double.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value))
            {
                // The original text comes back, not the cleaned one, so null input returns null.
                return price;
            }
            // A null or empty currency does not start with '#', so it counts as a currency for
            // rounding.
            bool isCurrency = !(currency ?? "").StartsWith("#");
            bool wholeUnits = roundTotal && isCurrency;
            // AwayFromZero sends halves outward: with roundTotal and "SEK", 1234.5 gives 1235 and
            // -0.5 gives -1. Without roundTotal, 10.125 gives 10.13.
            value = Math.Round(value, wholeUnits ? 0 : 2, MidpointRounding.AwayFromZero);
            // ToString uses the current culture, so under Swedish settings 10.13 is written
            // "10,13".
            string result = value.ToString(wholeUnits ? "0" : "0.00");
            // The code follows after a space, as in "1235 SEK", and only for a real, non-empty
            // currency.
            if (showCurrency && isCurrency && !String.IsNullOrEmpty(currency))
            {
                result += " " + currency;
            }
            return result;
        }

        /// <summary>
        /// A date and time as SQL Server reads it inside quotes, whatever the culture:
        /// yyyy-MM-dd HH:mm:ss.
        /// </summary>
        private string ConvertToSqlDateTime(object dateTime)
        {
            // Convert.ToDateTime gives DateTime.MinValue for null, written "0001-01-01 00:00:00",
            // and throws for DBNull or text it cannot read.
            return Convert.ToDateTime(dateTime).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A date as SQL Server reads it inside quotes, whatever the culture: yyyy-MM-dd.
        /// </summary>
        private string ConvertToSqlDate(object dateTime)
        {
            // Any time of day is dropped, so 14:30 on a day is written as that day alone.
            return Convert.ToDateTime(dateTime).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The form a value is stored in in the settings files: as UserSettings' XEnCryptString, the text itself.
        /// </summary>
        private string EnCryptString(string word)
        {
            return word;
        }

        /// <summary>
        /// Reverses EnCryptString.
        /// </summary>
        private string DeCryptString(string word)
        {
            return word;
        }

        /// <summary>
        /// A boolean in the stored form of EnCryptString ("True" or "False").
        /// </summary>
        private string EnCryptBool(bool value)
        {
            // bool.ToString gives "True" or "False", which DeCryptBool compares without regard to
            // case.
            return EnCryptString(value.ToString());
        }

        /// <summary>
        /// Reverses EnCryptBool; anything but "True" (any case) reads as false.
        /// </summary>
        private bool DeCryptBool(string text)
        {
            // "true" and "TRUE" read as true; "1", "yes", "" and null read as false.
            return string.Equals(DeCryptString(text), "True", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The wait between attempts to reach the server over TCP: the TCP time-out spread over
        /// the number of attempts.
        /// </summary>
        private void CalculateServerTimeOutTcpIncrement()
        {
            // A time-out of 3000 over 3 attempts gives 1000 each. Zero or fewer attempts keep the
            // whole time-out rather than dividing by zero.
            serverTimeOutTcpIncrement = serverAttemptsTcp > 0 ? serverTimeOutTcp / serverAttemptsTcp : serverTimeOutTcp;
        }

        /// <summary>
        /// Keeps the server process out of sight once it runs. The server is a program of its own
        /// that this build does not start, so there is no window to hide.
        /// </summary>
        private void HideServer()
        {
        }

        /// <summary>
        /// Reads the current user's name and password from UI.tmp in the temp directory, trying up
        /// to five times. It returns true once both strings are read, and false at once when the
        /// file is missing. After five other failures it logs an error and returns false.
        /// </summary>
        private bool LoadCurrentUser()
        {
            FileStream fileStream = null;
            // ProcessStart runs once before the loop, while ProcessStop in the finally block runs
            // after every attempt, including both early returns.
            ProcessStart();
            int num = 0;
            while (num < 5)
            {
                try
                {
                    // This constructor shares the file for reading only, so a file held open for
                    // writing elsewhere throws IOException, which the general catch turns into a
                    // retry.
                    fileStream = new FileStream(this.tempDirectory + "UI.tmp", FileMode.Open, FileAccess.Read);
                    BinaryReader binaryReader = new BinaryReader(fileStream);
                    // The name must be read before the password, because the two strings are
                    // stored one after the other in that order.
                    this.currentUserName = this.DeCryptString(binaryReader.ReadString());
                    // A file that ends before both strings are read throws EndOfStreamException
                    // and is retried like any other failure.
                    this.currentUserPassword = this.DeCryptString(binaryReader.ReadString());
                    fileStream.Close();
                    return true;
                }
                catch (FileNotFoundException)
                {
                    // A missing file means no stored user, so there is no retry and no log entry.
                    return false;
                }
                catch (Exception ex)
                {
                    // fileStream is still null if the constructor itself threw. The empty catch
                    // absorbs the NullReferenceException from Close in that case.
                    try
                    {
                        fileStream.Close();
                    }
                    catch
                    {
                    }
                    // Sleep blocks the calling thread, so five failures hold it for about two and
                    // a half seconds.
                    Thread.Sleep(500);
                }
                finally
                {
                    ProcessStop();
                }
                num++;
            }
            // Reached only after five failed attempts that were not a missing file.
            DateTime now = DateTime.Now;
            SaveErrorLogEntry(now, "The user could not be loaded", "");
            return false;
        }

        /// <summary>
        /// Selects the whole value of the box, so typing replaces it.
        /// </summary>
        private void SelectValueInTextBox(TextBox textBox)
        {
            textBox.SelectAll();
        }

        /// <summary>
        /// Creates the form and its controls.
        /// </summary>
        public CustomerTransaction()
        {
            InitializeComponent();
            // The customer search this form opens with its customer button.
            CustomerSearchForm = new CustomerSearch();
        }

        /// <summary>
        /// Creates the controls that the form's code and the main window use, where
        /// CustomerTransactionResizeForm places them (its base size 823 by 390): the customer and
        /// transaction group boxes side by side, the buttons on the right, the search group above the
        /// list; and joins each to the handlers the form holds for it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBoxCustomer = new System.Windows.Forms.GroupBox();
            this.labelCustomerName = new System.Windows.Forms.Label();
            this.labelCustomerOrganisationNumber = new System.Windows.Forms.Label();
            this.labelCustomerNumber = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.textBoxOrganisationNumber = new System.Windows.Forms.TextBox();
            this.textBoxCustomerNumber = new System.Windows.Forms.TextBox();
            this.groupBoxTransaction = new System.Windows.Forms.GroupBox();
            this.comboBoxCurrency = new System.Windows.Forms.ComboBox();
            this.textBoxBalance = new System.Windows.Forms.TextBox();
            this.labelBalance = new System.Windows.Forms.Label();
            this.buttonClear = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.buttonSaveChanges = new System.Windows.Forms.Button();
            this.buttonSaveNew = new System.Windows.Forms.Button();
            this.labelText = new System.Windows.Forms.Label();
            this.textBoxText = new System.Windows.Forms.TextBox();
            this.labelAmount = new System.Windows.Forms.Label();
            this.textBoxAmount = new System.Windows.Forms.TextBox();
            this.labelDate = new System.Windows.Forms.Label();
            this.dateTimePickerDate = new System.Windows.Forms.DateTimePicker();
            this.labelCurrency = new System.Windows.Forms.Label();
            this.listViewTransaction = new System.Windows.Forms.ListView();
            this.groupBoxSearch = new System.Windows.Forms.GroupBox();
            this.buttonSearch = new System.Windows.Forms.Button();
            this.dateTimePickerSearchTo = new System.Windows.Forms.DateTimePicker();
            this.labelSearchDate = new System.Windows.Forms.Label();
            this.dateTimePickerSearchFrom = new System.Windows.Forms.DateTimePicker();
            this.checkBoxSearchDate = new System.Windows.Forms.CheckBox();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.textBoxNumber = new System.Windows.Forms.TextBox();
            this.labelNumber = new System.Windows.Forms.Label();
            this.buttonCustomer = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.labelBalanceCurrency = new System.Windows.Forms.Label();
            this.buttonSearchCustomer = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.groupBoxCustomer.Name = "groupBoxCustomer";
            this.groupBoxCustomer.Location = new System.Drawing.Point(12, 12);
            this.groupBoxCustomer.Size = new System.Drawing.Size(411, 134);
            this.Controls.Add(this.groupBoxCustomer);
            this.labelCustomerName.Name = "labelCustomerName";
            this.labelCustomerName.Location = new System.Drawing.Point(6, 22);
            this.labelCustomerName.Size = new System.Drawing.Size(118, 13);
            this.groupBoxCustomer.Controls.Add(this.labelCustomerName);
            this.labelCustomerOrganisationNumber.Name = "labelCustomerOrganisationNumber";
            this.labelCustomerOrganisationNumber.Location = new System.Drawing.Point(6, 48);
            this.labelCustomerOrganisationNumber.Size = new System.Drawing.Size(124, 13);
            this.groupBoxCustomer.Controls.Add(this.labelCustomerOrganisationNumber);
            this.labelCustomerNumber.Name = "labelCustomerNumber";
            this.labelCustomerNumber.Location = new System.Drawing.Point(6, 74);
            this.labelCustomerNumber.Size = new System.Drawing.Size(118, 13);
            this.groupBoxCustomer.Controls.Add(this.labelCustomerNumber);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Location = new System.Drawing.Point(130, 19);
            this.textBoxName.Size = new System.Drawing.Size(275, 20);
            this.groupBoxCustomer.Controls.Add(this.textBoxName);
            this.textBoxOrganisationNumber.Name = "textBoxOrganisationNumber";
            this.textBoxOrganisationNumber.Location = new System.Drawing.Point(130, 45);
            this.textBoxOrganisationNumber.Size = new System.Drawing.Size(275, 20);
            this.groupBoxCustomer.Controls.Add(this.textBoxOrganisationNumber);
            this.textBoxCustomerNumber.Name = "textBoxCustomerNumber";
            this.textBoxCustomerNumber.Location = new System.Drawing.Point(130, 71);
            this.textBoxCustomerNumber.Size = new System.Drawing.Size(275, 20);
            this.groupBoxCustomer.Controls.Add(this.textBoxCustomerNumber);
            this.groupBoxTransaction.Name = "groupBoxTransaction";
            this.groupBoxTransaction.Location = new System.Drawing.Point(429, 12);
            this.groupBoxTransaction.Size = new System.Drawing.Size(277, 134);
            this.Controls.Add(this.groupBoxTransaction);
            this.comboBoxCurrency.Name = "comboBoxCurrency";
            this.comboBoxCurrency.Location = new System.Drawing.Point(190, 19);
            this.comboBoxCurrency.Size = new System.Drawing.Size(66, 21);
            this.groupBoxTransaction.Controls.Add(this.comboBoxCurrency);
            this.textBoxBalance.Name = "textBoxBalance";
            this.textBoxBalance.Location = new System.Drawing.Point(130, 97);
            this.textBoxBalance.Size = new System.Drawing.Size(120, 20);
            this.groupBoxCustomer.Controls.Add(this.textBoxBalance);
            this.labelBalance.Name = "labelBalance";
            this.labelBalance.Location = new System.Drawing.Point(6, 100);
            this.labelBalance.Size = new System.Drawing.Size(118, 13);
            this.groupBoxCustomer.Controls.Add(this.labelBalance);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Location = new System.Drawing.Point(712, 99);
            this.buttonClear.Size = new System.Drawing.Size(89, 23);
            this.Controls.Add(this.buttonClear);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Location = new System.Drawing.Point(712, 70);
            this.buttonDelete.Size = new System.Drawing.Size(89, 23);
            this.Controls.Add(this.buttonDelete);
            this.buttonSaveChanges.Name = "buttonSaveChanges";
            this.buttonSaveChanges.Location = new System.Drawing.Point(712, 41);
            this.buttonSaveChanges.Size = new System.Drawing.Size(89, 23);
            this.Controls.Add(this.buttonSaveChanges);
            this.buttonSaveNew.Name = "buttonSaveNew";
            this.buttonSaveNew.Location = new System.Drawing.Point(712, 12);
            this.buttonSaveNew.Size = new System.Drawing.Size(89, 23);
            this.Controls.Add(this.buttonSaveNew);
            this.labelText.Name = "labelText";
            this.labelText.Location = new System.Drawing.Point(6, 100);
            this.labelText.Size = new System.Drawing.Size(56, 13);
            this.groupBoxTransaction.Controls.Add(this.labelText);
            this.textBoxText.Name = "textBoxText";
            this.textBoxText.Location = new System.Drawing.Point(68, 97);
            this.textBoxText.Size = new System.Drawing.Size(203, 20);
            this.groupBoxTransaction.Controls.Add(this.textBoxText);
            this.labelAmount.Name = "labelAmount";
            this.labelAmount.Location = new System.Drawing.Point(6, 74);
            this.labelAmount.Size = new System.Drawing.Size(56, 13);
            this.groupBoxTransaction.Controls.Add(this.labelAmount);
            this.textBoxAmount.Name = "textBoxAmount";
            this.textBoxAmount.Location = new System.Drawing.Point(68, 71);
            this.textBoxAmount.Size = new System.Drawing.Size(100, 20);
            this.groupBoxTransaction.Controls.Add(this.textBoxAmount);
            this.labelDate.Name = "labelDate";
            this.labelDate.Location = new System.Drawing.Point(6, 48);
            this.labelDate.Size = new System.Drawing.Size(56, 13);
            this.groupBoxTransaction.Controls.Add(this.labelDate);
            this.dateTimePickerDate.Name = "dateTimePickerDate";
            this.dateTimePickerDate.Location = new System.Drawing.Point(68, 45);
            this.dateTimePickerDate.Size = new System.Drawing.Size(180, 20);
            this.groupBoxTransaction.Controls.Add(this.dateTimePickerDate);
            this.labelCurrency.Name = "labelCurrency";
            this.labelCurrency.Location = new System.Drawing.Point(134, 22);
            this.labelCurrency.Size = new System.Drawing.Size(50, 13);
            this.groupBoxTransaction.Controls.Add(this.labelCurrency);
            this.listViewTransaction.Name = "listViewTransaction";
            this.listViewTransaction.Location = new System.Drawing.Point(12, 209);
            this.listViewTransaction.Size = new System.Drawing.Size(783, 102);
            this.listViewTransaction.View = View.Details;
            this.Controls.Add(this.listViewTransaction);
            this.groupBoxSearch.Name = "groupBoxSearch";
            this.groupBoxSearch.Location = new System.Drawing.Point(12, 152);
            this.groupBoxSearch.Size = new System.Drawing.Size(783, 51);
            this.Controls.Add(this.groupBoxSearch);
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Location = new System.Drawing.Point(691, 17);
            this.buttonSearch.Size = new System.Drawing.Size(86, 23);
            this.groupBoxSearch.Controls.Add(this.buttonSearch);
            this.dateTimePickerSearchTo.Name = "dateTimePickerSearchTo";
            this.dateTimePickerSearchTo.Location = new System.Drawing.Point(292, 17);
            this.dateTimePickerSearchTo.Size = new System.Drawing.Size(180, 20);
            this.groupBoxSearch.Controls.Add(this.dateTimePickerSearchTo);
            this.labelSearchDate.Name = "labelSearchDate";
            this.labelSearchDate.Location = new System.Drawing.Point(258, 20);
            this.labelSearchDate.Size = new System.Drawing.Size(30, 13);
            this.groupBoxSearch.Controls.Add(this.labelSearchDate);
            this.dateTimePickerSearchFrom.Name = "dateTimePickerSearchFrom";
            this.dateTimePickerSearchFrom.Location = new System.Drawing.Point(72, 17);
            this.dateTimePickerSearchFrom.Size = new System.Drawing.Size(180, 20);
            this.groupBoxSearch.Controls.Add(this.dateTimePickerSearchFrom);
            this.checkBoxSearchDate.Name = "checkBoxSearchDate";
            this.checkBoxSearchDate.Location = new System.Drawing.Point(6, 19);
            this.checkBoxSearchDate.Size = new System.Drawing.Size(62, 17);
            this.groupBoxSearch.Controls.Add(this.checkBoxSearchDate);
            this.columnHeader1.Text = "";
            this.listViewTransaction.Columns.Add(this.columnHeader1);
            this.columnHeader2.Text = "";
            this.listViewTransaction.Columns.Add(this.columnHeader2);
            this.columnHeader4.Text = "";
            this.listViewTransaction.Columns.Add(this.columnHeader4);
            this.columnHeader3.Text = "";
            this.listViewTransaction.Columns.Add(this.columnHeader3);
            this.columnHeader5.Text = "";
            this.listViewTransaction.Columns.Add(this.columnHeader5);
            this.columnHeader6.Text = "";
            this.listViewTransaction.Columns.Add(this.columnHeader6);
            this.columnHeader7.Text = "";
            this.listViewTransaction.Columns.Add(this.columnHeader7);
            this.textBoxNumber.Name = "textBoxNumber";
            this.textBoxNumber.Location = new System.Drawing.Point(68, 19);
            this.textBoxNumber.Size = new System.Drawing.Size(60, 20);
            this.groupBoxTransaction.Controls.Add(this.textBoxNumber);
            this.labelNumber.Name = "labelNumber";
            this.labelNumber.Location = new System.Drawing.Point(6, 22);
            this.labelNumber.Size = new System.Drawing.Size(56, 13);
            this.groupBoxTransaction.Controls.Add(this.labelNumber);
            this.buttonCustomer.Name = "buttonCustomer";
            this.buttonCustomer.Location = new System.Drawing.Point(316, 97);
            this.buttonCustomer.Size = new System.Drawing.Size(89, 23);
            this.groupBoxCustomer.Controls.Add(this.buttonCustomer);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Location = new System.Drawing.Point(714, 317);
            this.buttonClose.Size = new System.Drawing.Size(87, 23);
            this.Controls.Add(this.buttonClose);
            this.labelBalanceCurrency.Name = "labelBalanceCurrency";
            this.labelBalanceCurrency.Location = new System.Drawing.Point(256, 100);
            this.labelBalanceCurrency.Size = new System.Drawing.Size(50, 13);
            this.groupBoxCustomer.Controls.Add(this.labelBalanceCurrency);
            this.buttonSearchCustomer.Name = "buttonSearchCustomer";
            this.buttonSearchCustomer.Location = new System.Drawing.Point(580, 17);
            this.buttonSearchCustomer.Size = new System.Drawing.Size(105, 23);
            this.groupBoxSearch.Controls.Add(this.buttonSearchCustomer);
            this.FormClosing += this.CustomerTransaction_FormClosing;
            this.Activated += this.CustomerTransaction_Activated;
            this.buttonCustomer.Click += this.buttonCustomer_Click;
            this.buttonClose.Click += this.buttonClose_Click;
            this.SizeChanged += this.CustomerTransaction_SizeChanged;
            this.listViewTransaction.ColumnClick += this.listViewTransaction_ColumnClick;
            this.buttonSearchCustomer.Click += this.buttonSearchCustomer_Click;
            this.Load += this.CustomerTransaction_Load;
            this.buttonSearch.Click += this.buttonSearch_Click;
            this.buttonSaveNew.Click += this.buttonSaveNew_Click;
            this.buttonSaveChanges.Click += this.buttonSaveChanges_Click;
            this.buttonDelete.Click += this.buttonDelete_Click;
            this.buttonClear.Click += this.buttonClear_Click;
            this.comboBoxCurrency.SelectionChangeCommitted += this.comboBoxCurrency_SelectionChangeCommitted;
            this.listViewTransaction.ItemActivate += this.listViewTransaction_ItemActivate;
            this.dateTimePickerDate.ValueChanged += this.dateTimePickerDate_ValueChanged;
            this.textBoxAmount.TextChanged += this.textBoxAmount_TextChanged;
            this.textBoxAmount.Leave += this.textBoxAmount_Leave;
            this.textBoxAmount.MouseClick += this.controlBox_MouseClick;
            this.textBoxText.TextChanged += this.textBoxText_TextChanged;
            this.textBoxText.Leave += this.controlBox_Leave;
            this.ClientSize = new System.Drawing.Size(807, 351);
            this.Name = "CustomerTransaction";
            this.Text = "CustomerTransaction";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The server's users file: fileNameFileUsers with advanced file settings, otherwise
        /// Users.bin in the server directory.
        /// </summary>
        private string GetUsersFileName()
        {
            // An empty advanced file name falls back to Users.bin. serverDirectory is joined
            // without a separator, so it must end with one.
            return useAdvancedFileSettings && !string.IsNullOrEmpty(fileNameFileUsers) ? fileNameFileUsers : serverDirectory + "Users.bin";
        }

        /// <summary>
        /// Makes the connection of that name in the server's users file this form's
        /// databaseConnection2; false when the file holds no such connection.
        /// </summary>
        private bool GetDatabaseFromServer(string connectionName)
        {
            // The name is looked up in its stored form; null means the file has no such
            // connection.
            string[] values = UsersFile.FindConnection(GetUsersFileName(), EnCryptString(connectionName));
            if (values == null)
            {
                return false;
            }
            databaseConnection2 = new DatabaseConnections();
            // Fields are read by position: name, file, data source, integrated security, user
            // instance, time-out. WindowsAuthentication stays true from the constructor, so
            // ConnectToDatabase adds no user or password for this connection.
            databaseConnection2.Name = DeCryptString(values[0]);
            databaseConnection2.FileName = DeCryptString(values[1]);
            databaseConnection2.DataSource = DeCryptString(values[2]);
            databaseConnection2.IntegratedSecurity = DeCryptBool(values[3]);
            databaseConnection2.UserInstance = DeCryptBool(values[4]);
            // Convert.ToInt16 throws on text that is not a number or on values above 32767.
            databaseConnection2.ConnectTimeOut = Convert.ToInt16(DeCryptString(values[5]));
            return true;
        }

        /// <summary>
        /// Logs the user in: loggedInUser gets the rights stored for that name and password in the
        /// server's users file (in the order UserSettings writes them), and an administrator gets
        /// full rights. False when no user has that name and password.
        /// </summary>
        private bool LoadUserSettings(string userName, string password)
        {
            string[] values = UsersFile.FindUser(GetUsersFileName(), EnCryptString(userName), EnCryptString(password));
            if (values == null)
            {
                return false;
            }
            int i = 0;
            // i is captured by the lambda, so each call to next reads the following field and
            // advances. The calls must therefore follow the file's field order exactly; C#
            // evaluates them left to right within a line.
            Func<string> next = () => DeCryptString(values[i++]);
            Func<UserAccess> access = () => ConvertToUserAccess(Convert.ToInt16(next()));
            Users2 user = new Users2();
            user.UserName = next(); user.FullName = next(); user.Password = next();
            // Admin is read as a boolean directly through values[i++], which still advances the
            // shared index.
            user.PasswordCriteria = Convert.ToInt16(next()); user.Admin = DeCryptBool(values[i++]);
            user.CustomerRead = access(); user.CustomerSaveNew = access(); user.CustomerSaveChanges = access(); user.CustomerDelete = access();
            user.CustomerMaxSearchResults = Convert.ToInt32(next());
            user.TemplateRead = access(); user.TemplateSaveNew = access(); user.TemplateSaveChanges = access(); user.TemplateDelete = access();
            user.OrderRead = access(); user.OrderSaveNew = access(); user.OrderSaveChanges = access(); user.OrderDelete = access();
            user.OrderMaxSearchResults = Convert.ToInt32(next());
            user.BillRead = access(); user.BillSaveNew = access(); user.BillSaveChanges = access(); user.BillDelete = access();
            user.BillMaxSearchResults = Convert.ToInt32(next());
            user.PaymentRead = access(); user.PaymentSaveNew = access(); user.PaymentSaveChanges = access(); user.PaymentDelete = access();
            user.PaymentMaxSearchResults = Convert.ToInt32(next());
            user.VerificationRead = access(); user.VerificationSaveNew = access(); user.VerificationSaveChanges = access(); user.VerificationDelete = access();
            user.CompanyRead = access(); user.CompanySaveNew = access(); user.CompanySaveChanges = access(); user.CompanyDelete = access();
            user.TicketRead = access(); user.TicketSaveNew = access(); user.TicketSaveChanges = access(); user.TicketDelete = access();
            // Fields not read here, such as the Document and Offer rights and the log flags, keep
            // the values a new Users2 starts with.
            user.Print = DeCryptBool(values[i++]); user.Settings = DeCryptBool(values[i++]); user.Backup = DeCryptBool(values[i++]);
            // The new user is in place before EnsureFullRightsForAdmin is called.
            loggedInUser = user;
            EnsureFullRightsForAdmin();
            return true;
        }
    }
}
