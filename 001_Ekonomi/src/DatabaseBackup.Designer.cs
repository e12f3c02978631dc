using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Ekonomi
{
    /// <summary>
    /// The designer, fields and helpers that the other pieces of DatabaseBackup use; the fields have
    /// the type and start value they have in the other forms.
    /// </summary>
    public partial class DatabaseBackup : Form
    {
        public DatabaseBackup()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.labelFile = new System.Windows.Forms.Label();
            this.labelType = new System.Windows.Forms.Label();
            this.labelExpire = new System.Windows.Forms.Label();
            this.labelName = new System.Windows.Forms.Label();
            this.textBoxFile = new System.Windows.Forms.TextBox();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.checkBoxFormat = new System.Windows.Forms.CheckBox();
            this.checkBoxCopyOnly = new System.Windows.Forms.CheckBox();
            this.numericUpDownExpire = new System.Windows.Forms.NumericUpDown();
            this.comboBoxType = new System.Windows.Forms.ComboBox();
            this.listView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.groupBox = new System.Windows.Forms.GroupBox();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.toolTipListView = new System.Windows.Forms.ToolTip();
            this.buttonSaveNew = new System.Windows.Forms.Button();
            this.buttonSaveChanges = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.buttonClear = new System.Windows.Forms.Button();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonBackup = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // labelFile
            this.labelFile.Location = new System.Drawing.Point(6, 82);
            this.labelFile.Size = new System.Drawing.Size(40, 13);
            this.labelFile.Name = "labelFile";
            // labelType
            this.labelType.Location = new System.Drawing.Point(6, 51);
            this.labelType.Size = new System.Drawing.Size(40, 13);
            this.labelType.Name = "labelType";
            // labelExpire
            this.labelExpire.Location = new System.Drawing.Point(6, 109);
            this.labelExpire.Size = new System.Drawing.Size(130, 13);
            this.labelExpire.Name = "labelExpire";
            // labelName
            this.labelName.Location = new System.Drawing.Point(6, 22);
            this.labelName.Size = new System.Drawing.Size(40, 13);
            this.labelName.Name = "labelName";
            // textBoxFile
            this.textBoxFile.Location = new System.Drawing.Point(46, 79);
            this.textBoxFile.Size = new System.Drawing.Size(144, 20);
            this.textBoxFile.Name = "textBoxFile";
            this.textBoxFile.TextChanged += this.textBoxFile_TextChanged;
            // textBoxName
            this.textBoxName.Location = new System.Drawing.Point(46, 19);
            this.textBoxName.Size = new System.Drawing.Size(170, 20);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.TextChanged += this.textBoxName_TextChanged;
            // checkBoxFormat
            this.checkBoxFormat.Location = new System.Drawing.Point(9, 135);
            this.checkBoxFormat.Size = new System.Drawing.Size(80, 17);
            this.checkBoxFormat.Name = "checkBoxFormat";
            this.checkBoxFormat.CheckedChanged += this.checkBoxFormat_CheckedChanged;
            // checkBoxCopyOnly
            this.checkBoxCopyOnly.Location = new System.Drawing.Point(100, 135);
            this.checkBoxCopyOnly.Size = new System.Drawing.Size(120, 17);
            this.checkBoxCopyOnly.Name = "checkBoxCopyOnly";
            this.checkBoxCopyOnly.CheckedChanged += this.checkBoxCopyOnly_CheckedChanged;
            // numericUpDownExpire
            this.numericUpDownExpire.Location = new System.Drawing.Point(140, 107);
            this.numericUpDownExpire.Size = new System.Drawing.Size(50, 20);
            this.numericUpDownExpire.Name = "numericUpDownExpire";
            this.numericUpDownExpire.ValueChanged += this.numericUpDownExpire_ValueChanged;
            // comboBoxType
            this.comboBoxType.Location = new System.Drawing.Point(46, 48);
            this.comboBoxType.Size = new System.Drawing.Size(100, 21);
            this.comboBoxType.Name = "comboBoxType";
            this.comboBoxType.SelectedIndexChanged += this.comboBoxType_SelectedIndexChanged;
            // listView
            this.listView.Location = new System.Drawing.Point(12, 181);
            this.listView.Size = new System.Drawing.Size(385, 61);
            this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.columnHeader1, this.columnHeader2, this.columnHeader3 });
            this.listView.View = System.Windows.Forms.View.Details;
            this.listView.FullRowSelect = true;
            this.listView.Name = "listView";
            this.listView.ColumnClick += this.listView_ColumnClick;
            this.listView.ItemActivate += this.listView_ItemActivate;
            // columnHeader1
            this.columnHeader1.Name = "columnHeader1";
            // columnHeader2
            this.columnHeader2.Name = "columnHeader2";
            // columnHeader3
            this.columnHeader3.Name = "columnHeader3";
            // groupBox
            this.groupBox.Location = new System.Drawing.Point(12, 12);
            this.groupBox.Size = new System.Drawing.Size(385, 163);
            this.groupBox.Name = "groupBox";
            // openFileDialog
            // toolTipListView
            // buttonSaveNew
            this.buttonSaveNew.Location = new System.Drawing.Point(293, 19);
            this.buttonSaveNew.Size = new System.Drawing.Size(85, 23);
            this.buttonSaveNew.Name = "buttonSaveNew";
            this.buttonSaveNew.Click += this.buttonSaveNew_Click;
            // buttonSaveChanges
            this.buttonSaveChanges.Location = new System.Drawing.Point(293, 48);
            this.buttonSaveChanges.Size = new System.Drawing.Size(85, 23);
            this.buttonSaveChanges.Name = "buttonSaveChanges";
            this.buttonSaveChanges.Click += this.buttonSaveChanges_Click;
            // buttonDelete
            this.buttonDelete.Location = new System.Drawing.Point(293, 77);
            this.buttonDelete.Size = new System.Drawing.Size(85, 23);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Click += this.buttonDelete_Click;
            // buttonClear
            this.buttonClear.Location = new System.Drawing.Point(293, 106);
            this.buttonClear.Size = new System.Drawing.Size(85, 23);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Click += this.buttonClear_Click;
            // buttonBrowse
            this.buttonBrowse.Location = new System.Drawing.Point(196, 79);
            this.buttonBrowse.Size = new System.Drawing.Size(75, 23);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Click += this.buttonBrowse_Click;
            // buttonClose
            this.buttonClose.Location = new System.Drawing.Point(323, 250);
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Click += this.buttonClose_Click;
            // buttonBackup
            this.buttonBackup.Location = new System.Drawing.Point(12, 250);
            this.buttonBackup.Size = new System.Drawing.Size(75, 23);
            this.buttonBackup.Name = "buttonBackup";
            this.buttonBackup.Click += this.buttonBackup_Click;
            // DatabaseBackup
            this.ClientSize = new System.Drawing.Size(418, 296);
            this.groupBox.Controls.Add(this.labelName);
            this.groupBox.Controls.Add(this.textBoxName);
            this.groupBox.Controls.Add(this.labelType);
            this.groupBox.Controls.Add(this.comboBoxType);
            this.groupBox.Controls.Add(this.labelFile);
            this.groupBox.Controls.Add(this.textBoxFile);
            this.groupBox.Controls.Add(this.buttonBrowse);
            this.groupBox.Controls.Add(this.labelExpire);
            this.groupBox.Controls.Add(this.numericUpDownExpire);
            this.groupBox.Controls.Add(this.checkBoxFormat);
            this.groupBox.Controls.Add(this.checkBoxCopyOnly);
            this.groupBox.Controls.Add(this.buttonSaveNew);
            this.groupBox.Controls.Add(this.buttonSaveChanges);
            this.groupBox.Controls.Add(this.buttonDelete);
            this.groupBox.Controls.Add(this.buttonClear);
            this.Controls.Add(this.groupBox);
            this.Controls.Add(this.listView);
            this.Controls.Add(this.buttonBackup);
            this.Controls.Add(this.buttonClose);
            this.MinimumSize = new System.Drawing.Size(426, 323);
            this.Name = "DatabaseBackup";
            this.Load += this.DatabaseBackup_Load;
            this.Activated += this.DatabaseBackup_Activated;
            this.FormClosing += this.DatabaseBackup_FormClosing;
            this.SizeChanged += this.DatabaseBackup_SizeChanged;
            this.textBoxFile.Leave += this.controlBox_Leave;
            this.textBoxName.Leave += this.controlBox_Leave;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Spreads the TCP time-out over the attempts: each new attempt waits this much longer.
        /// </summary>
        private void CalculateServerTimeOutTcpIncrement()
        {
            serverTimeOutTcpIncrement = serverAttemptsTcp > 0 ? serverTimeOutTcp / serverAttemptsTcp : serverTimeOutTcp;
        }

        /// <summary>
        /// Returns a new, unopened connection for the given settings, built as DatabaseEdit's
        /// PopulateData builds it; SQL authentication adds the user and password.
        /// </summary>
        private SqlConnection ConnectToDatabase(DatabaseConnections databaseConnection)
        {
            string connectionString = "Data Source=" + databaseConnection.DataSource + ";AttachDbFilename=" + databaseConnection.FileName + ";Integrated Security=" + databaseConnection.IntegratedSecurity +
                ";Connect Timeout=" + databaseConnection.ConnectTimeOut + ";User Instance=" + databaseConnection.UserInstance + "";
            if (databaseConnection.WindowsAuthentication == false)
            {
                connectionString += ";User ID=" + databaseConnection.Username + ";Password=" + databaseConnection.Password;
            }
            return new SqlConnection(connectionString);
        }

        /// <summary>
        /// Formats a price as the named currency of the settings shows it: with its number of
        /// decimals and, when round is true, rounded to its Round step (up or down where RoundUp or
        /// RoundDown is set); showCurrency adds its abbreviation before or after (Suffix). An
        /// unknown currency formats with two decimals.
        /// </summary>
        private string ConvertToPrice(string currencyName, string price, bool round, bool showCurrency)
        {
            double value;
            if (!double.TryParse((price ?? "").Replace(",", ".").Replace(" ", ""), NumberStyles.Any, CultureInfo.InvariantCulture, out value))
            {
                value = 0;
            }
            Currencies found = null;
            if (currency != null)
            {
                foreach (Currencies c in currency)
                {
                    if (c != null && (c.Name == currencyName || c.Abbreviation == currencyName || c.International == currencyName))
                    {
                        found = c;
                        break;
                    }
                }
            }
            int decimals = found == null ? 2 : Math.Max((int)found.Decimals, 0);
            if (round && found != null && found.Round > 0)
            {
                double steps = value / found.Round;
                steps = found.RoundUp ? Math.Ceiling(steps) : found.RoundDown ? Math.Floor(steps) : Math.Round(steps, MidpointRounding.AwayFromZero);
                value = steps * found.Round;
            }
            string text = Math.Round(value, decimals, MidpointRounding.AwayFromZero).ToString("F" + decimals);
            if (showCurrency && found != null)
            {
                text = found.Suffix ? text + " " + found.Abbreviation : found.Abbreviation + " " + text;
            }
            return text;
        }

        /// <summary>
        /// A date as the SQL text of this form gives it: yyyy-MM-dd.
        /// </summary>
        private string ConvertToSqlDate(DateTime date)
        {
            return date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A date and time as the SQL text and parameters of this form give it: yyyy-MM-dd HH:mm:ss.
        /// Callers hand it a DateTime, boxed or not.
        /// </summary>
        private string ConvertToSqlDateTime(ValueType dateTime)
        {
            return ((DateTime)dateTime).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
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
            return EnCryptString(value.ToString());
        }

        /// <summary>
        /// Reverses EnCryptBool; anything but "True" (any case) reads as false.
        /// </summary>
        private bool DeCryptBool(string word)
        {
            return string.Equals(DeCryptString(word), "True", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Makes the connection of that name in the server's users file this form's
        /// databaseConnection2; false when the file holds no such connection.
        /// </summary>
        private bool GetDatabaseFromServer(string connectionName)
        {
            foreach (string[] values in ReadUsersFile(false))
            {
                if (values[0] == EnCryptString(connectionName))
                {
                    databaseConnection2 = new DatabaseConnections();
                    databaseConnection2.Name = DeCryptString(values[0]);
                    databaseConnection2.FileName = DeCryptString(values[1]);
                    databaseConnection2.DataSource = DeCryptString(values[2]);
                    databaseConnection2.IntegratedSecurity = DeCryptBool(values[3]);
                    databaseConnection2.WindowsAuthentication = databaseConnection2.IntegratedSecurity;
                    databaseConnection2.UserInstance = DeCryptBool(values[4]);
                    databaseConnection2.ConnectTimeOut = Convert.ToInt16(DeCryptString(values[5]));
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The users (44 values each) or the database connections (6 values each) of the server's
        /// users file, in the layout UserSettings writes: "Users", the number of users and their
        /// values, then the number of connections and theirs. A file that can't be read gives none.
        /// </summary>
        private List<string[]> ReadUsersFile(bool users)
        {
            List<string[]> list = new List<string[]>();
            string fileName = useAdvancedFileSettings && !string.IsNullOrEmpty(fileNameFileUsers) ? fileNameFileUsers : serverDirectory + "Users.bin";
            try
            {
                using (BinaryReader reader = new BinaryReader(new FileStream(fileName, FileMode.Open, FileAccess.Read)))
                {
                    if (reader.ReadString() != "Users")
                    {
                        return list;
                    }
                    for (int part = 0; part < 2; part++)
                    {
                        int count = Convert.ToInt32(reader.ReadString());
                        for (int i = 0; i < count; i++)
                        {
                            string[] values = new string[part == 0 ? 44 : 6];
                            for (int j = 0; j < values.Length; j++)
                            {
                                values[j] = reader.ReadString();
                            }
                            if (users == (part == 0))
                            {
                                list.Add(values);
                            }
                        }
                        if (users)
                        {
                            return list;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return list;
        }

        /// <summary>
        /// The caption of a message box, picked from its text: a question (ending in "?") gets
        /// strStandard_QuestionMessage, any other text strStandard_Message.
        /// </summary>
        private string GetMessageTitle(string message)
        {
            if (message != null && message.TrimEnd().EndsWith("?"))
            {
                return strStandard_QuestionMessage;
            }
            return strStandard_Message;
        }

        /// <summary>
        /// The language code the texts are chosen by, from the user interface culture: "en",
        /// "no", "de" (the Danish texts) or "fi"; any other culture gives "", the Swedish texts.
        /// </summary>
        private string GetSelectedLanguage()
        {
            switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
            {
                case "en": return "en";
                case "nb": case "nn": case "no": return "no";
                case "da": return "de";
                case "fi": return "fi";
                default: return "";
            }
        }

        /// <summary>
        /// This is the reading side of SaveCurrentConnection. It holds a single encrypted string,
        /// and a missing file returns false without logging.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadCurrentConnection()
        {
            ProcessStart();
            FileStream fileStream = null;
            int num = 0;
            while (num < 5)
            {
                try
                {
                    fileStream = new FileStream(this.tempDirectory + "CI.tmp", FileMode.Open, FileAccess.Read);
                    this.currentConnectionName = this.DeCryptString(new BinaryReader(fileStream).ReadString());
                    fileStream.Close();
                    return true;
                }
                catch (FileNotFoundException)
                {
                    return false;
                }
                catch (Exception ex)
                {
                    try
                    {
                        fileStream.Close();
                    }
                    catch
                    {
                    }
                    System.Threading.Thread.Sleep(500);
                }
                finally
                {
                    ProcessStop();
                }
                num++;
            }
            DateTime now = DateTime.Now;
            SaveErrorLogEntry(now, "The connection could not be loaded", "");
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadCurrentServer()
        {
            // With license type 11 the file is never read. Fixed values are used instead, and
            // currentServer and the TCP address, port and attempts keep whatever they held before.
            if (this.licenseType == 11)
            {
                this.boolLocalServer = true;
                this.serverTimeOut = 20;
                this.userDefinedServerKey = "SERVER_KEY_PLACEHOLDER";
                this.boolTcpClient = false;
                return true;
            }
            ProcessStart();
            FileStream fileStream = null;
            int num = 0;
            while (num < 5)
            {
                try
                {
                    fileStream = new FileStream(this.serverDirectory + "SI.bin", FileMode.Open, FileAccess.Read);
                    BinaryReader binaryReader = new BinaryReader(fileStream);
                    // The fields are read in the same order SaveCurrentServer writes them: local
                    // flag, server name, time-out, key, TCP flag, address, port, TCP time-out, TCP
                    // attempts. Any change to one side must be made to the other, or every later
                    // field is read from the wrong entry.
                    this.boolLocalServer = this.DeCryptBool(binaryReader.ReadString());
                    // This check can only be reached when license type 11 is not set, because that
                    // case has already returned above.
                    if (this.licenseType == 11)
                    {
                        this.boolLocalServer = true;
                    }
                    this.currentServer = this.DeCryptString(binaryReader.ReadString());
                    // Convert.ToInt16 throws on text that is empty, not numeric or outside the
                    // short range. That lands in the general catch, so a damaged file is retried
                    // five times and then reported as not loaded.
                    this.serverTimeOut = Convert.ToInt16(this.DeCryptString(binaryReader.ReadString()));
                    this.userDefinedServerKey = this.DeCryptString(binaryReader.ReadString());
                    this.boolTcpClient = this.DeCryptBool(binaryReader.ReadString());
                    this.currentTcpIPAdress = this.DeCryptString(binaryReader.ReadString());
                    this.currentTcpPort = Convert.ToInt32(this.DeCryptString(binaryReader.ReadString()));
                    this.serverTimeOutTcp = Convert.ToInt16(this.DeCryptString(binaryReader.ReadString()));
                    this.serverAttemptsTcp = Convert.ToInt16(this.DeCryptString(binaryReader.ReadString()));
                    fileStream.Close();
                    // The increment is only recalculated after every TCP setting has been read.
                    // Calling it earlier would use the values left over from before the load.
                    this.CalculateServerTimeOutTcpIncrement();
                    return true;
                }
                catch (FileNotFoundException fileNotFoundException)
                {
                    DateTime now = DateTime.Now;
                    SaveErrorLogEntry(now, string.Concat(fileNotFoundException.Message), "");
                    return false;
                }
                catch (Exception ex)
                {
                    DateTime now = DateTime.Now;
                    SaveErrorLogEntry(now, string.Concat(ex.Message), "");
                    try
                    {
                        fileStream.Close();
                    }
                    catch
                    {
                    }
                    System.Threading.Thread.Sleep(500);
                }
                finally
                {
                    ProcessStop();
                }
                num++;
            }
            DateTime dateTime = DateTime.Now;
            SaveErrorLogEntry(dateTime, "The server information could not be loaded", "");
            return false;
        }

        /// <summary>
        /// Reads the stored user name and password from UI.tmp. A missing file returns false at
        /// once. Any other error is retried up to five times, 500 ms apart, and only the final
        /// failure is logged.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadCurrentUser()
        {
            FileStream fileStream = null;
            ProcessStart();
            int num = 0;
            while (num < 5)
            {
                try
                {
                    fileStream = new FileStream(this.tempDirectory + "UI.tmp", FileMode.Open, FileAccess.Read);
                    BinaryReader binaryReader = new BinaryReader(fileStream);
                    // The name must be read before the password, because the two strings are
                    // stored one after the other in that order.
                    this.currentUserName = this.DeCryptString(binaryReader.ReadString());
                    this.currentUserPassword = this.DeCryptString(binaryReader.ReadString());
                    fileStream.Close();
                    return true;
                }
                catch (FileNotFoundException)
                {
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
                    System.Threading.Thread.Sleep(500);
                }
                finally
                {
                    ProcessStop();
                }
                num++;
            }
            DateTime now = DateTime.Now;
            SaveErrorLogEntry(now, "The user could not be loaded", "");
            return false;
        }

        /// <summary>
        /// Logs the user in: loggedInUser gets the rights stored for that name and password in the
        /// server's users file (in the order UserSettings writes them), and an administrator gets
        /// full rights. False when no user has that name and password.
        /// </summary>
        private bool LoadUserSettings(string userName, string password)
        {
            foreach (string[] values in ReadUsersFile(true))
            {
                if (!string.Equals(values[0], EnCryptString(userName), StringComparison.OrdinalIgnoreCase) || values[2] != EnCryptString(password))
                {
                    continue;
                }
                int i = 0;
                Func<string> next = () => DeCryptString(values[i++]);
                Func<UserAccess> access = () => ConvertToUserAccess(Convert.ToInt16(next()));
                Users2 user = new Users2();
                user.UserName = next(); user.FullName = next(); user.Password = next();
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
                user.Print = DeCryptBool(values[i++]); user.Settings = DeCryptBool(values[i++]); user.Backup = DeCryptBool(values[i++]);
                loggedInUser = user;
                EnsureFullRightsForAdmin();
                return true;
            }
            return false;
        }

        private void NoConnectionToServerMessage()
        {
            string str;
            if (this.selectedLanguage == "en")
            {
                str = "Unable to connect to the server.";
            }
            else if (this.selectedLanguage == "no")
            {
                str = "Kan ikke koble til serveren.";
            }
            else if (this.selectedLanguage == "de")
            {
                str = "Kan ikke oprette forbindelse til serveren.";
            }
            else if (this.selectedLanguage != "fi")
            {
                str = "Det g\u00e5r inte att ansluta till servern.";
            }
            else
            {
                str = "Yhteyden muodostaminen palvelimeen ei onnistu.";
            }
            MessageBox.Show(str, GetMessageTitle(str), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Returns the digits of the text in their order; every other character is dropped.
        /// </summary>
        private string OnlyKeepNumbersInString(string text)
        {
            string numbers = "";
            foreach (char c in text ?? "")
            {
                if (c >= '0' && c <= '9')
                {
                    numbers += c;
                }
            }
            return numbers;
        }

        private System.Windows.Forms.Label labelFile;
        private System.Windows.Forms.Label labelType;
        private System.Windows.Forms.Label labelExpire;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.TextBox textBoxFile;
        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.CheckBox checkBoxFormat;
        private System.Windows.Forms.CheckBox checkBoxCopyOnly;
        private System.Windows.Forms.NumericUpDown numericUpDownExpire;
        private System.Windows.Forms.ComboBox comboBoxType;
        private System.Windows.Forms.ListView listView;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.GroupBox groupBox;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.ToolTip toolTipListView;
        private System.Windows.Forms.Button buttonSaveNew;
        private System.Windows.Forms.Button buttonSaveChanges;
        private System.Windows.Forms.Button buttonDelete;
        private System.Windows.Forms.Button buttonClear;
        private System.Windows.Forms.Button buttonBrowse;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonBackup;
        private DatabaseConnections databaseConnection2;
        private Users2 loggedInUser;
        public string selectedLanguage;
        private string strStandard_Message;
        private string strStandard_ErrorMessage;
        private string strStandard_TextDocument;
        private MainDatabaseTables[] mainDatabaseTable;
        public Color colorSavedText;
        private string currentBackup = "";
        private Wait WaitForm = new Wait();
        public short connectionAttempt;
        public short maxConnectionAttempt;
        public bool boolLoadFinished;
        private bool formOpen;
        private short currentColumn;
        private bool currentSortAscending;
        private string[] backupType;
        private string currentConnectionName;
        private string currentUserName;
        private string currentUserPassword;
        private short maxSaveAttempts;
        private string formDirectory;
        private short timeBetweenSaveLoad;
        private short maxLoadAttempts;
        public double autoScaleRatioX;
        public double autoScaleExtraX;
        public double autoScaleRatioY;
        public double autoScaleExtraY;
        private bool boolMessageDelete;
        public Color colorChangedText;
        private string strHistorySqlQuery;
        private bool useAdvancedFileSettings;
        private string fileNameFileSettings;
        private string fileNameFileUsers;
        private string localIpAddress;
        private string localMachineName;
        private string localUserName;
        private CultureInfo cultureSql;
        public string strDecimal;
        private string saveFileNameBill;
        private string saveFileNameBillRemind;
        private string saveFileNameCreditBill;
        private string saveFilePathBill;
        private string saveFilePathBillRemind;
        private string saveFilePathCreditBill;
        private string saveFileNameDocumentCustomer;
        private string saveFileNameDocumentAgreement;
        private string saveFileNameDocumentCancel;
        private string saveFilePathDocumentCustomer;
        private string saveFilePathDocumentAgreement;
        private string saveFilePathDocumentCancel;
        private string saveFileNameOffer;
        private string saveFilePathOffer;
        private string pdfUserPassword;
        private string pdfOwnerPassword;
        private string pdfTitle;
        private string pdfAuthor;
        private string pdfSubject;
        private string pdfKeywords;
        private string sqlOrderResults;
        private string emailSmptServer;
        private string emailPort;
        private string emailPickupDirectoryLocation;
        private string emailFileName;
        private string emailUsername;
        private string emailPassword;
        private string cultureName;
        public string noteFileFolder;
        public string customerFileFolder;
        public string saveFileNameTextDocument;
        public string saveFilePathTextDocument;
        private string strStandard_CustomerName;
        private string strStandard_CustomerNumber;
        private string strStandard_OrgNr;
        private string strStandard_Order;
        private string strStandard_OrderAgreement;
        private string strStandard_OrderService;
        private string strStandard_OrderFee;
        private string strStandard_Bill;
        private string strStandard_BillRemind;
        private string strStandard_CreditBill;
        private string strStandard_Payment;
        private string strStandard_Customer;
        private string strStandard_OCRfile;
        private string strStandard_All;
        private string strStandard_Yes;
        private string strStandard_No;
        private string strStandard_UnknownFormat;
        private string strStandard_QuestionMessage;
        private string strStandard_CouldNotFindAny;
        private string strStandard_ThatMatchesCriteria;
        private string strStandard_Bills;
        private string strStandard_BillReminds;
        private string strStandard_CreditBills;
        private string strStandard_Document;
        private string strStandard_Documents;
        private string strStandard_DocumentAgreement;
        private string strStandard_DocumentsAgreement;
        private string strStandard_DocumentCustomer;
        private string strStandard_DocumentsCustomer;
        private string strStandard_DocumentCancel;
        private string strStandard_DocumentsCancel;
        private string strStandard_Offer;
        private string strStandard_Offers;
        private string strStandard_Template;
        private string strStandard_TemplateService;
        private string strStandard_TemplateAgreement;
        private string strStandard_TemplateFee;
        private string strStandard_CancelConfirm;
        private string strStandard_Ticket;
        private string strStandard_Tickets;
        private string strStandard_Note;
        private string strStandard_TableNote;
        private string strStandard_Email;
        private string strStandard_EmailTemplate;
        private string strStandard_NewName;
        private string strStandard_Search;
        private string strStandard_PrimaryConnection;
        private string strStandard_Company;
        private string strStandard_OurReference;
        private string strStandard_YourReference;
        private string strStandard_Verification;
        private string strStandard_SearchString;
        private string strStandard_Terminated;
        private string strStandard_StockTransaction;
        private string strStandard_Custom;
        private string strStandard_Files;
        private string strStandard_PrintedFile;
        private string strStandard_StoredFileDatabase;
        private string strStandard_StoredFileDirectory;
        private string strStandard_CreatedFiles;
        private string strStandard_None;
        private string thisProgramName;
        private string thisProgramVersion;
        private DateTime thisProgramVersionDate;
        private bool releaseVersion;
        private string serverKey;
        private string serverPipe;
        private string userDefinedServerKey;
        public string mainDirectory;
        private string tempDirectory;
        private string serverDirectory;
        private string binDirectory;
        private string resourcesDirectory;
        private string exeDirectory;
        private string databaseDirectory;
        private string backupDirectory;
        private string templateDirectory;
        private string webDirectory;
        public Color colorInvalidText;
        private bool boolLocalServer;
        private string currentServer;
        private bool boolTcpClient;
        private string currentTcpIPAdress;
        private int currentTcpPort;
        private bool ocrUse;
        private short ocrCustomerNumberOrder;
        private short ocrBillNumberOrder;
        private short ocrOrganisationNumberOrder;
        private short minimumOcrNumber;
        private string fillOcrNumber;
        private short maximumOcrNumber;
        private int increamentCreditBillNumber;
        private long minimumCreditBillNumber;
        public readonly Random randNum;
        public Currencies[] currency;
        private long minimumCustomerNumber;
        private int increamentCustomerNumber;
        private bool generateCustomerNumber;
        private long minimumTicketNumber;
        private int increamentTicketNumber;
        private PriceGroup[] priceGroup;
        private long minimumOrderNumber;
        private int increamentOrderNumber;
        private bool separateOrderNumber;
        private long minimumAgreementNumber;
        private int increamentAgreementNumber;
        private long minimumFeeNumber;
        private int increamentFeeNumber;
        private long minimumBillNumber;
        private int increamentBillNumber;
        private short maxBillRemind;
        private short feeBillRemind;
        private bool maxOneBillRemind;
        private bool boolRebillRees;
        private bool boolUpdateFeeDescription;
        private string strUpdateFeeDescription;
        public int noteFileOption;
        public int customerFileOption;
        private short serverTimeOut;
        private short serverTimeOutTcp;
        private short serverAttemptsTcp;
        private bool boolUnmarkNewAuto;
        private bool boolUnmarkNewDays;
        private short intUnmarkNewDays;
        private DocumentSize[] documentSize;
        private Terms[] term;
        private Units[] unit;
        private Vats[] vat;
        private Countries[] country;
        private Titles[] title;
        private bool boolMessageValidate;
        private bool boolMessageHelp;
        private short searchMaxResults;
        private bool ocrCustomerNumber;
        private bool ocrBillNumber;
        private bool ocrOrganisationNumber;
        private StandardDiscounts[] standardDiscount;
        private bool saveFileAuto;
        private short saveFileResolution;
        private short saveFileBit;
        private string saveFileFormat;
        private bool saveFileTransparent;
        private bool saveFileBillPrintDate;
        private bool saveFileBillRemindPrintDate;
        private bool saveFileCreditBillPrintDate;
        private bool saveFileDocumentCustomerPrintDate;
        private bool saveFileDocumentAgreementPrintDate;
        private bool saveFileDocumentCancelPrintDate;
        private bool saveFileBillDocumentDate;
        private bool saveFileBillRemindDocumentDate;
        private bool saveFileCreditBillDocumentDate;
        private bool saveFileDocumentCustomerDocumentDate;
        private bool saveFileDocumentAgreementDocumentDate;
        private bool saveFileDocumentCancelDocumentDate;
        private bool saveFileOfferPrintDate;
        private bool saveFileOfferDocumentDate;
        private bool boolOptimizePerformance;
        private bool boolAdvancedSearchAuto;
        private bool boolAdvancedSearchOpen;
        private bool boolIncludeAllSubstrings;
        private short maxDropDown;
        private bool fillCustomerComboBoxes;
        public int customerSearchHistory;
        private bool boolInsertDocumentAgreement;
        private bool boolInsertDocumentAgreementAsk;
        private bool boolInsertDocumentCancel;
        private bool boolInsertDocumentCancelAsk;
        private bool pdfSecurityBill;
        private bool pdfSecurityBillRemind;
        private bool pdfSecurityCreditBill;
        private bool pdfSecurityDocumentAgreement;
        private bool pdfSecurityDocumentCustomer;
        private bool pdfSecurityDocumentCancel;
        private bool pdfEncrypted40Bit;
        private bool pdfPermitAccessibilityExtractContent;
        private bool pdfPermitAnnotations;
        private bool pdfPermitAssembleDocument;
        private bool pdfPermitExtractContent;
        private bool pdfPermitFormsFill;
        private bool pdfPermitFullQualityPrint;
        private bool pdfPermitModifyDocument;
        private bool pdfPermitPrint;
        private short emailTimeOut;
        private bool emailSpecifiedPickupDirectory;
        private short emailWait;
        private short emailMax;
        private bool emailPreventSleepMode;
        private bool emailSsl;
        public int encodingCodePage;
        public int intUpdateCurrentListMax;
        public bool saveFileDateTextDocument;
        public bool customerSuggestCity;
        public bool customerAddCitiesCapital;
        public bool customerAddCities;
        public bool customerSuggestCountry;
        private float floatPixelPerCm;
        public short licenseType;
        public short showToolTipListView;
        private int serverTimeOutTcpIncrement;

    }
}
