using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
{
    /// <summary>
    /// Fields, helpers and nested types that the other pieces of PrintCustomerLabels use and that stand in no
    /// piece of it; each is declared as the other forms of the program declare it.
    /// </summary>
    public partial class PrintCustomerLabels : Form
    {
        public PrintCustomerLabels()
        {
            InitializeComponent();
            // Dispose disposes timerWait, and the preview shows in ImageViewerForm, which no piece creates.
            timerWait = new System.Windows.Forms.Timer();
            ImageViewerForm = new ImageViewer();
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
        /// A price as text with two decimals in the current culture, read with either ',' or '.'
        /// as decimal sign (text that is no number counts as 0). roundOff rounds to whole units,
        /// as a bill's total to pay is rounded; showCurrency adds the currency after the amount.
        /// </summary>
        private string ConvertToPrice(string currency, string price, bool roundOff, bool showCurrency)
        {
            string separator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            double value;
            if (!double.TryParse((price ?? "").Trim().Replace(",", separator).Replace(".", separator), out value))
            {
                value = 0;
            }
            value = System.Math.Round(value, roundOff ? 0 : 2, System.MidpointRounding.AwayFromZero);
            string text = value.ToString("0.00");
            if (showCurrency)
            {
                text += " " + currency;
            }
            return text;
        }

        /// <summary>
        /// A date as the SQL text of this form gives it: yyyy-MM-dd.
        /// </summary>
        private string ConvertToSqlDate(DateTime date)
        {
            return date.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A date and time as the SQL text and parameters of this form give it: yyyy-MM-dd HH:mm:ss.
        /// Callers hand it a DateTime, boxed or not.
        /// </summary>
        private string ConvertToSqlDateTime(ValueType dateTime)
        {
            return ((DateTime)dateTime).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reverses EnCryptString.
        /// </summary>
        private string DeCryptString(string word)
        {
            return word;
        }

        /// <summary>
        /// The form a value is stored in in the settings files: as UserSettings' XEnCryptString, the text itself.
        /// </summary>
        private string EnCryptString(string word)
        {
            return word;
        }

        /// <summary>
        /// Makes the connection of that name in the server's users file this form's
        /// databaseConnection2; false when the file holds no such connection.
        /// </summary>
        private bool GetDatabaseFromServer(string connectionName)
        {
            string[] values = UsersFile.FindConnection(GetUsersFileName(), EnCryptString(connectionName));
            if (values == null)
            {
                return false;
            }
            databaseConnection2 = new DatabaseConnections();
            databaseConnection2.Name = DeCryptString(values[0]);
            databaseConnection2.FileName = DeCryptString(values[1]);
            databaseConnection2.DataSource = DeCryptString(values[2]);
            databaseConnection2.IntegratedSecurity = DeCryptBool(values[3]);
            databaseConnection2.UserInstance = DeCryptBool(values[4]);
            databaseConnection2.ConnectTimeOut = Convert.ToInt16(DeCryptString(values[5]));
            return true;
        }

        /// <summary>
        /// The title of a message box for the given text: a question (text ending in '?') gets the
        /// request title, any other text the message title.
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
            switch (System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
            {
                case "en": return "en";
                case "nb": case "nn": case "no": return "no";
                case "da": return "de";
                case "fi": return "fi";
                default: return "";
            }
        }

        private bool LoadCurrentConnection()
        {
            //Periodically check CPU load
            ProcessStart();

            // Declared outside the loop so the catch block can close a stream from a failed
            // attempt. It is still null if the open itself failed, and the inner try swallows the
            // resulting exception.
            FileStream          fstream = null;
            // Up to five attempts, 500 ms apart, for cases where the file is briefly locked or
            // unreadable. A missing file ends the loop at once.
            for(int m=0;m<5;m++)
            {
                try
                {
                    try
                    {
                        fstream     = new FileStream(tempDirectory+"CI.tmp", FileMode.Open, FileAccess.Read);
                        BinaryReader    binReader       = new BinaryReader(fstream);
                        // The file holds one encrypted string written with BinaryWriter, so it
                        // must be read back with ReadString.
                        currentConnectionName           = DeCryptString(binReader.ReadString());
                        fstream.Close();

                        return true;
                    }
                    catch(Exception fatal)
                    {
                        try
                        {
                            fstream.Close();
                        }
                        catch (Exception)
                        {
                        }

                        // A missing file means no connection has been chosen yet. That is a normal
                        // state, so it returns false without an error log entry.
                        if(fatal is  FileNotFoundException)
                        {
                            return false;
                        }
                        Thread.Sleep(500);
                    }
                }
                finally
                {
                    // Runs after every attempt, including the successful one, while ProcessStart
                    // ran only once before the loop.
                    ProcessStop(); //Stop to check CPU load
                }
            }

            // Reached only after all five attempts failed for reasons other than a missing file.
            DateTime errorTime                      = DateTime.Now;
            SaveErrorLogEntry(errorTime, "The connection could not be loaded", "");
            return false;
        }

        /// <summary>
        /// Loads the server settings from SI.bin into the shared fields. Returns false at once if
        /// the file does not exist, and false after five failed tries otherwise.
        /// </summary>
        bool LoadCurrentServer()
        {
            // License type 11 always uses the local server with fixed settings and never reads
            // SI.bin. ProcessStart is not called on this path.
            if (licenseType == 11)
            {
                boolLocalServer = true;
                serverTimeOut = 20;
                userDefinedServerKey = "SERVER_KEY_PLACEHOLDER";
                boolTcpClient = false;
                return true;
            }

            ProcessStart();
            BinaryReader binaryReader;
            FileStream fs = null;
            for (int i = 0; i < 5; i++)
            {
                try
                {
                    try
                    {
                        // Values are read in exactly the order SaveCurrentServer writes them.
                        // Adding, removing or reordering a field in one method breaks the other.
                        fs = new FileStream(serverDirectory + "SI.bin", FileMode.Open, FileAccess.Read);
                        binaryReader = new BinaryReader(fs);
                        boolLocalServer = DeCryptBool(binaryReader.ReadString());
                        if (licenseType == 11)
                        {
                            boolLocalServer = true;
                        }
                        currentServer = DeCryptString(binaryReader.ReadString());
                        // serverTimeOut, serverTimeOutTcp and serverAttemptsTcp must parse as
                        // Int16 and the port as Int32. A bad value throws FormatException or
                        // OverflowException, which is logged and retried like an I/O error.
                        serverTimeOut = Convert.ToInt16(DeCryptString(binaryReader.ReadString()));
                        userDefinedServerKey = DeCryptString(binaryReader.ReadString());
                        boolTcpClient = DeCryptBool(binaryReader.ReadString());
                        currentTcpIPAdress = DeCryptString(binaryReader.ReadString());
                        currentTcpPort = Convert.ToInt32(DeCryptString(binaryReader.ReadString()));
                        serverTimeOutTcp = Convert.ToInt16(DeCryptString(binaryReader.ReadString()));
                        serverAttemptsTcp = Convert.ToInt16(DeCryptString(binaryReader.ReadString()));
                        fs.Close();
                        // The derived TCP timeout increment is recalculated only after every field
                        // has loaded.
                        CalculateServerTimeOutTcpIncrement();
                        return true;
                    }
                    catch (Exception e)
                    {
                        // Every failed attempt is logged, so a file that is locked for all five
                        // tries leaves five entries plus the final one.
                        DateTime errorDateTime = DateTime.Now;
                        SaveErrorLogEntry(errorDateTime, e.Message, "");

                        // fs is still null if the FileStream constructor threw, and the inner
                        // catch swallows the resulting exception from Close.
                        try
                        {
                            fs.Close();
                        }
                        catch (Exception en)
                        {
                        }
                        // A missing file cannot appear by retrying, so the method gives up
                        // immediately instead of sleeping.
                        if (e is FileNotFoundException)
                        {
                            return false;
                        }
                        Thread.Sleep(500);
                    }
                }
                finally
                {
                    // This finally block runs after every pass of the loop, including the passes
                    // that return.
                    ProcessStop();
                }
            }
            DateTime errorDateTime2 = DateTime.Now;
            SaveErrorLogEntry(errorDateTime2, "The server information could not be loaded", "");
            return false;
        }

        /// <summary>
        /// Reads the user name and password from UI.tmp in tempDirectory, in the same order they
        /// were written. A missing file returns false at once. Any other failure, such as the file
        /// being locked, is retried up to 5 times with 500 ms between attempts. After that the
        /// failure is logged and false is returned.
        /// </summary>
        private Boolean LoadCurrentUser()
        {
            // ProcessStart is called once, before the loop. The finally block below calls
            // ProcessStop on every pass, including the pass that returns.
            ProcessStart();
            int i = 0;
            int j = 5;
            while (i < j)
            {
                FileStream fileStream = null;
                try
                {
                    using (fileStream = new FileStream(tempDirectory + "UI.tmp", FileMode.Open, FileAccess.Read))
                    {
                        BinaryReader br = new BinaryReader(fileStream);
                        // Two encrypted strings are read in a fixed order: the user name, then the
                        // password. A short file throws EndOfStreamException, which is retried
                        // like a lock.
                        this.currentUserName = DeCryptString(br.ReadString());
                        this.currentUserPassword = DeCryptString(br.ReadString());
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    try
                    {
                        // fileStream is null when the constructor itself threw. The resulting
                        // NullReferenceException is swallowed here.
                        fileStream.Close();
                    }
                    catch
                    {
                        // ignored
                    }
                    // A missing file is the normal "nothing stored" case, so retrying it would
                    // only add a 2.5 second delay.
                    if (ex is FileNotFoundException)
                    {
                        return false;
                    }
                    System.Threading.Thread.Sleep(500);
                }
                finally
                {
                    ProcessStop();
                }
                i += 1;
            }
            System.DateTime DateAndTime = System.DateTime.Now;
            SaveErrorLogEntry(DateAndTime, "The user could not be loaded", "");
            return false;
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

        /// <summary>
        /// Any selectedLanguage other than en, no, de or fi falls through to the last message.
        /// </summary>
        private void NoConnectionToServerMessage()
        {
            string containsMessage;
            if (selectedLanguage == "en")
            {
                containsMessage = "Unable to connect to the server.";
            }
            else if (selectedLanguage == "no")
            {
                containsMessage = "Kan ikke koble til serveren.";
            }
            else if (selectedLanguage == "de")
            {
                containsMessage = "Kan ikke oprette forbindelse til serveren.";
            }
            else if (selectedLanguage == "fi")
            {
                containsMessage = "Yhteyden muodostaminen palvelimeen ei onnistu.";
            }
            else
            {
                containsMessage = "Det går inte att ansluta till servern.";

            }
            MessageBox.Show(containsMessage, GetMessageTitle(containsMessage), MessageBoxButtons.OK, MessageBoxIcon.Information);

        }

        /// <summary>
        /// The digits of the text, in order; every other character is dropped.
        /// </summary>
        private string OnlyKeepNumbersInString(string text)
        {
            System.Text.StringBuilder digits = new System.Text.StringBuilder();
            foreach (char c in text ?? "")
            {
                if (c >= '0' && c <= '9')
                {
                    digits.Append(c);
                }
            }
            return digits.ToString();
        }

        /// <summary>
        /// Spreads the TCP time-out over the attempts: each new attempt waits this much longer.
        /// </summary>
        private void CalculateServerTimeOutTcpIncrement()
        {
            serverTimeOutTcpIncrement = serverAttemptsTcp > 0 ? serverTimeOutTcp / serverAttemptsTcp : serverTimeOutTcp;
        }

        /// <summary>
        /// Reverses EnCryptBool; anything but "True" (any case) reads as false.
        /// </summary>
        private bool DeCryptBool(string word)
        {
            return string.Equals(DeCryptString(word), "True", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The server's users file: fileNameFileUsers with advanced file settings, otherwise
        /// Users.bin in the server directory.
        /// </summary>
        private string GetUsersFileName()
        {
            return useAdvancedFileSettings && !string.IsNullOrEmpty(fileNameFileUsers) ? fileNameFileUsers : serverDirectory + "Users.bin";
        }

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

        /// <summary>
        /// Shows the form beside this one without blocking it, brought to the front.
        /// </summary>
        private void MakeFormVisible(Form form)
        {
            if (form.WindowState == FormWindowState.Minimized)
            {
                form.WindowState = FormWindowState.Normal;
            }
            form.Show();
            form.BringToFront();
            form.Focus();
        }
    }
}
