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
    /// The designer, fields and helpers that the other pieces of DatabaseMaintenance use; the fields have
    /// the type and start value they have in the other forms.
    /// </summary>
    public partial class DatabaseMaintenance : Form
    {
        public DatabaseMaintenance()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.checkBoxDeleteNonActive = new System.Windows.Forms.CheckBox();
            this.checkBoxDeleteFiles = new System.Windows.Forms.CheckBox();
            this.dateTimePickerDeleteFiles = new System.Windows.Forms.DateTimePicker();
            this.checkBoxDeleteNotes = new System.Windows.Forms.CheckBox();
            this.dateTimePickerDeleteNotes = new System.Windows.Forms.DateTimePicker();
            this.checkBoxDeleteLog = new System.Windows.Forms.CheckBox();
            this.dateTimePickerDeleteLog = new System.Windows.Forms.DateTimePicker();
            this.checkBoxDeleteTransactionLog = new System.Windows.Forms.CheckBox();
            this.dateTimePickerDeleteTransactionLog = new System.Windows.Forms.DateTimePicker();
            this.checkBoxDeleteEmail = new System.Windows.Forms.CheckBox();
            this.dateTimePickerDeleteEmail = new System.Windows.Forms.DateTimePicker();
            this.checkBoxDeleteHistory = new System.Windows.Forms.CheckBox();
            this.dateTimePickerDeleteHistory = new System.Windows.Forms.DateTimePicker();
            this.timerWait = new System.Windows.Forms.Timer();
            this.toolTipListView = new System.Windows.Forms.ToolTip();
            this.buttonAnalysis = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // checkBoxDeleteNonActive
            this.checkBoxDeleteNonActive.Location = new System.Drawing.Point(12, 12);
            this.checkBoxDeleteNonActive.Size = new System.Drawing.Size(300, 23);
            this.checkBoxDeleteNonActive.Name = "checkBoxDeleteNonActive";
            this.checkBoxDeleteNonActive.CheckedChanged += this.checkBoxDeleteNonActive_CheckedChanged;
            // checkBoxDeleteFiles
            this.checkBoxDeleteFiles.Location = new System.Drawing.Point(12, 41);
            this.checkBoxDeleteFiles.Size = new System.Drawing.Size(300, 23);
            this.checkBoxDeleteFiles.Name = "checkBoxDeleteFiles";
            this.checkBoxDeleteFiles.CheckedChanged += this.checkBoxDeleteFiles_CheckedChanged;
            // dateTimePickerDeleteFiles
            this.dateTimePickerDeleteFiles.Location = new System.Drawing.Point(12, 70);
            this.dateTimePickerDeleteFiles.Size = new System.Drawing.Size(300, 23);
            this.dateTimePickerDeleteFiles.Name = "dateTimePickerDeleteFiles";
            // checkBoxDeleteNotes
            this.checkBoxDeleteNotes.Location = new System.Drawing.Point(12, 99);
            this.checkBoxDeleteNotes.Size = new System.Drawing.Size(300, 23);
            this.checkBoxDeleteNotes.Name = "checkBoxDeleteNotes";
            this.checkBoxDeleteNotes.CheckedChanged += this.checkBoxDeleteNotes_CheckedChanged;
            // dateTimePickerDeleteNotes
            this.dateTimePickerDeleteNotes.Location = new System.Drawing.Point(12, 128);
            this.dateTimePickerDeleteNotes.Size = new System.Drawing.Size(300, 23);
            this.dateTimePickerDeleteNotes.Name = "dateTimePickerDeleteNotes";
            // checkBoxDeleteLog
            this.checkBoxDeleteLog.Location = new System.Drawing.Point(12, 157);
            this.checkBoxDeleteLog.Size = new System.Drawing.Size(300, 23);
            this.checkBoxDeleteLog.Name = "checkBoxDeleteLog";
            this.checkBoxDeleteLog.CheckedChanged += this.checkBoxDeleteLog_CheckedChanged;
            // dateTimePickerDeleteLog
            this.dateTimePickerDeleteLog.Location = new System.Drawing.Point(12, 186);
            this.dateTimePickerDeleteLog.Size = new System.Drawing.Size(300, 23);
            this.dateTimePickerDeleteLog.Name = "dateTimePickerDeleteLog";
            // checkBoxDeleteTransactionLog
            this.checkBoxDeleteTransactionLog.Location = new System.Drawing.Point(12, 215);
            this.checkBoxDeleteTransactionLog.Size = new System.Drawing.Size(300, 23);
            this.checkBoxDeleteTransactionLog.Name = "checkBoxDeleteTransactionLog";
            this.checkBoxDeleteTransactionLog.CheckedChanged += this.checkBoxDeleteTransactionLog_CheckedChanged;
            // dateTimePickerDeleteTransactionLog
            this.dateTimePickerDeleteTransactionLog.Location = new System.Drawing.Point(12, 244);
            this.dateTimePickerDeleteTransactionLog.Size = new System.Drawing.Size(300, 23);
            this.dateTimePickerDeleteTransactionLog.Name = "dateTimePickerDeleteTransactionLog";
            // checkBoxDeleteEmail
            this.checkBoxDeleteEmail.Location = new System.Drawing.Point(12, 273);
            this.checkBoxDeleteEmail.Size = new System.Drawing.Size(300, 23);
            this.checkBoxDeleteEmail.Name = "checkBoxDeleteEmail";
            this.checkBoxDeleteEmail.CheckedChanged += this.checkBoxDeleteEmail_CheckedChanged;
            // dateTimePickerDeleteEmail
            this.dateTimePickerDeleteEmail.Location = new System.Drawing.Point(12, 302);
            this.dateTimePickerDeleteEmail.Size = new System.Drawing.Size(300, 23);
            this.dateTimePickerDeleteEmail.Name = "dateTimePickerDeleteEmail";
            // checkBoxDeleteHistory
            this.checkBoxDeleteHistory.Location = new System.Drawing.Point(12, 331);
            this.checkBoxDeleteHistory.Size = new System.Drawing.Size(300, 23);
            this.checkBoxDeleteHistory.Name = "checkBoxDeleteHistory";
            this.checkBoxDeleteHistory.CheckedChanged += this.checkBoxDeleteHistory_CheckedChanged;
            // dateTimePickerDeleteHistory
            this.dateTimePickerDeleteHistory.Location = new System.Drawing.Point(12, 360);
            this.dateTimePickerDeleteHistory.Size = new System.Drawing.Size(300, 23);
            this.dateTimePickerDeleteHistory.Name = "dateTimePickerDeleteHistory";
            // timerWait
            // toolTipListView
            // buttonAnalysis
            this.buttonAnalysis.Location = new System.Drawing.Point(12, 389);
            this.buttonAnalysis.Size = new System.Drawing.Size(75, 23);
            this.buttonAnalysis.Name = "buttonAnalysis";
            // buttonOK
            this.buttonOK.Location = new System.Drawing.Point(93, 389);
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Click += this.buttonOK_Click;
            // buttonCancel
            this.buttonCancel.Location = new System.Drawing.Point(174, 389);
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += this.buttonCancel_Click;
            // DatabaseMaintenance
            this.ClientSize = new System.Drawing.Size(324, 424);
            this.Controls.Add(this.checkBoxDeleteNonActive);
            this.Controls.Add(this.checkBoxDeleteFiles);
            this.Controls.Add(this.dateTimePickerDeleteFiles);
            this.Controls.Add(this.checkBoxDeleteNotes);
            this.Controls.Add(this.dateTimePickerDeleteNotes);
            this.Controls.Add(this.checkBoxDeleteLog);
            this.Controls.Add(this.dateTimePickerDeleteLog);
            this.Controls.Add(this.checkBoxDeleteTransactionLog);
            this.Controls.Add(this.dateTimePickerDeleteTransactionLog);
            this.Controls.Add(this.checkBoxDeleteEmail);
            this.Controls.Add(this.dateTimePickerDeleteEmail);
            this.Controls.Add(this.checkBoxDeleteHistory);
            this.Controls.Add(this.dateTimePickerDeleteHistory);
            this.Controls.Add(this.buttonAnalysis);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Name = "DatabaseMaintenance";
            this.Load += this.DatabaseMaintenance_Load;
            this.Activated += this.DatabaseMaintenance_Activated;
            this.FormClosing += this.DatabaseMaintenance_FormClosing;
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
        /// Disposes the designer's component container, when there is one.
        /// </summary>
        private void DisposeComponents()
        {
            if (components != null)
                components.Dispose();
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

        /// <summary>
        /// Storlekar och annat för fönstret
        /// </summary>
        private void ResizeFormOnce(Form form)
        {
            // Sizes the form once to its current designer size plus the extra scale margins. For
            // example, a 595 by 518 form with extra values of 10.4 and 20.6 becomes 605 by 539,
            // because Convert.ToInt32 rounds to the nearest integer (with ties going to the even
            // number).
            Size OriginalSize = form.Size;
            // The extra margins are doubles that are added to the size, not multiplied, so a zero
            // margin leaves the size unchanged and a negative margin shrinks the form.
            var screenSize = new Point(Convert.ToInt32(autoScaleExtraX) + OriginalSize.Width, Convert.ToInt32(autoScaleExtraY) + OriginalSize.Height);
            var windowSize = new Size(screenSize);
            // The maximum is set before the size, so the later assignment of Size is not clamped
            // by an older, smaller maximum.
            try
            {
                // Each step has its own try block, so a rejected value for one limit does not stop
                // the later steps. A failure is swallowed without notice, and the form keeps its
                // earlier value for that property.
                form.MaximumSize = windowSize;
            }
            catch (Exception)
            {
            }
            // Size is set between the maximum and the minimum, so it already matches both limits
            // when they are fixed to the same value.
            try
            {
                form.Size = windowSize;
            }
            catch (Exception)
            {
            }
            // The minimum is set last, so the new size already fits under the maximum. With the
            // minimum equal to the maximum, the user cannot resize the window.
            try
            {
                form.MinimumSize = windowSize;
            }
            catch (Exception)
            {
            }
        }

        private System.Windows.Forms.CheckBox checkBoxDeleteNonActive;
        private System.Windows.Forms.CheckBox checkBoxDeleteFiles;
        private System.Windows.Forms.DateTimePicker dateTimePickerDeleteFiles;
        private System.Windows.Forms.CheckBox checkBoxDeleteNotes;
        private System.Windows.Forms.DateTimePicker dateTimePickerDeleteNotes;
        private System.Windows.Forms.CheckBox checkBoxDeleteLog;
        private System.Windows.Forms.DateTimePicker dateTimePickerDeleteLog;
        private System.Windows.Forms.CheckBox checkBoxDeleteTransactionLog;
        private System.Windows.Forms.DateTimePicker dateTimePickerDeleteTransactionLog;
        private System.Windows.Forms.CheckBox checkBoxDeleteEmail;
        private System.Windows.Forms.DateTimePicker dateTimePickerDeleteEmail;
        private System.Windows.Forms.CheckBox checkBoxDeleteHistory;
        private System.Windows.Forms.DateTimePicker dateTimePickerDeleteHistory;
        private System.Windows.Forms.Timer timerWait;
        private System.Windows.Forms.ToolTip toolTipListView;
        private System.Windows.Forms.Button buttonAnalysis;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        public string selectedLanguage;
        private short maxLoadAttempts;
        private DatabaseConnections databaseConnection2;
        private string formDirectory;
        private short timeBetweenSaveLoad;
        public string mainDirectory;
        private bool useAdvancedFileSettings;
        private string fileNameFileSettings;
        public string strDecimal;
        private bool ocrUse;
        private short ocrCustomerNumberOrder;
        private short ocrBillNumberOrder;
        private short ocrOrganisationNumberOrder;
        private short minimumOcrNumber;
        private string fillOcrNumber;
        private short maximumOcrNumber;
        private string strStandard_Message;
        private short maxSaveAttempts;
        private string binDirectory;
        public double autoScaleRatioY;
        public double autoScaleRatioX;
        public Color colorChangedText;
        private int increamentCreditBillNumber;
        private long minimumCreditBillNumber;
        private Users2 loggedInUser;
        private bool boolUnmarkNewAuto;
        private bool boolUnmarkNewDays;
        private short intUnmarkNewDays;
        public readonly Random randNum;
        private MainDatabaseTables[] mainDatabaseTable;
        public double autoScaleExtraX;
        public double autoScaleExtraY;
        private string strHistorySqlQuery;
        private string strStandard_ErrorMessage;
        private string strStandard_TextDocument;
        private bool formOpen;
        private string currentConnectionName;
        private string currentUserName;
        private string currentUserPassword;
        private short serverTimeOut;
        private short serverTimeOutTcp;
        private short serverAttemptsTcp;
        private string localMachineName;
        private string localUserName;
        private CultureInfo cultureSql;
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
        private string thisProgramName;
        private string strStandard_Payment;
        private string strStandard_Customer;
        private string strStandard_OCRfile;
        private string strStandard_All;
        private string strStandard_Yes;
        private string strStandard_No;
        private string strStandard_UnknownFormat;
        private string thisProgramVersion;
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
        private DateTime thisProgramVersionDate;
        private string strStandard_Custom;
        private string strStandard_Files;
        private string strStandard_PrintedFile;
        private string strStandard_StoredFileDatabase;
        private string strStandard_StoredFileDirectory;
        private string strStandard_CreatedFiles;
        private string strStandard_None;
        private bool releaseVersion;
        private string serverKey;
        private string serverPipe;
        private string userDefinedServerKey;
        private string tempDirectory;
        private string serverDirectory;
        private string resourcesDirectory;
        private string exeDirectory;
        private string databaseDirectory;
        private string backupDirectory;
        private string templateDirectory;
        private string webDirectory;
        public Color colorSavedText;
        public Color colorInvalidText;
        private bool boolLocalServer;
        private string currentServer;
        private bool boolTcpClient;
        private string currentTcpIPAdress;
        private int currentTcpPort;
        public short connectionAttempt;
        public short maxConnectionAttempt;
        private string fileNameFileUsers;
        private string localIpAddress;
        private Units[] unit;
        public Currencies[] currency;
        private Vats[] vat;
        private Countries[] country;
        private Titles[] title;
        private bool boolMessageValidate;
        private bool boolMessageDelete;
        private bool boolMessageHelp;
        private short searchMaxResults;
        private long minimumOrderNumber;
        private bool separateOrderNumber;
        private int increamentOrderNumber;
        private long minimumTicketNumber;
        private int increamentTicketNumber;
        private long minimumAgreementNumber;
        private int increamentAgreementNumber;
        private long minimumCustomerNumber;
        private int increamentCustomerNumber;
        private bool generateCustomerNumber;
        private long minimumBillNumber;
        private int increamentBillNumber;
        private long minimumFeeNumber;
        private int increamentFeeNumber;
        private bool ocrCustomerNumber;
        private bool ocrBillNumber;
        private bool ocrOrganisationNumber;
        private short maxBillRemind;
        private short feeBillRemind;
        private bool maxOneBillRemind;
        private bool boolRebillRees;
        private bool boolUpdateFeeDescription;
        private string strUpdateFeeDescription;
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
        private PriceGroup[] priceGroup;
        private DocumentSize[] documentSize;
        private float floatPixelPerCm;
        private Terms[] term;
        public bool boolLoadFinished;
        public short licenseType;
        private int serverTimeOutTcpIncrement;
        private System.ComponentModel.IContainer components = null;
    }
}
