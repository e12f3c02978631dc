using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class Company
    {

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
        /// A date and time as SQL Server reads it inside quotes, whatever the culture:
        /// yyyy-MM-dd HH:mm:ss.
        /// </summary>
        private string ConvertToSqlDateTime(object dateTime)
        {
            return Convert.ToDateTime(dateTime).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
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
        /// Shows the control's whole text as its tool tip, so text wider than the box can be read.
        /// </summary>
        private void SetControlToolTip(ToolTip toolTip, Control control)
        {
            toolTip.SetToolTip(control, control.Text);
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

        private bool LoadCurrentServer()
        {
            // Licence type 11 always uses the local server with fixed settings and never reads the
            // server file.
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
            FileStream fileStream = null;
            int attempt = 0;

            while (attempt < 5)
            {
                try
                {
                    fileStream = new FileStream(serverDirectory + "SI.bin", FileMode.Open, FileAccess.Read);
                    binaryReader = new BinaryReader(fileStream);
                    boolLocalServer = DeCryptBool(binaryReader.ReadString());

                    if (licenseType == 11)
                    {
                        boolLocalServer = true;
                    }

                    currentServer = DeCryptString(binaryReader.ReadString());
                    // Convert.ToInt16 throws on a value that is not numeric or is outside the
                    // short range. That error is caught, logged and retried like a read error.
                    serverTimeOut = (Convert.ToInt16(DeCryptString(binaryReader.ReadString())));
                    userDefinedServerKey = DeCryptString(binaryReader.ReadString());
                    boolTcpClient = DeCryptBool(binaryReader.ReadString());
                    currentTcpIPAdress = DeCryptString(binaryReader.ReadString());
                    currentTcpPort = (Convert.ToInt32(DeCryptString(binaryReader.ReadString())));
                    serverTimeOutTcp = (Convert.ToInt16(DeCryptString(binaryReader.ReadString())));
                    serverAttemptsTcp = (Convert.ToInt16(DeCryptString(binaryReader.ReadString())));

                    fileStream.Close();

                    CalculateServerTimeOutTcpIncrement();
                    return true;

                }
                catch (Exception exception)
                {
                    DateTime localtime = DateTime.Now;
                    SaveErrorLogEntry(localtime, exception.Message + "", "");
                    try
                    {
                        fileStream.Close();
                    }
                    catch (Exception)
                    {
                    }
                    if (exception is FileNotFoundException)
                    {
                        return false;
                    }
                    Thread.Sleep(500);
                }
                finally
                {
                    ProcessStop();
                }
                attempt++;
            }

            DateTime localtime2 = DateTime.Now;
            SaveErrorLogEntry(localtime2, "The server information could not be loaded" + "", "");
            return (false);
        }

        private bool LoadCurrentConnection()
        {
            ProcessStart();

            FileStream fileStream = null;
            int attempt = 0;
            // Up to 5 attempts are made, 500 ms apart, for reading errors such as the file being
            // locked. A missing file ends the attempts at once with false, because retrying cannot
            // help.
            while (attempt < 5)
            {
                try
                {
                    fileStream = new FileStream(tempDirectory + "CI.tmp", FileMode.Open, FileAccess.Read);
                    BinaryReader binaryReader = new BinaryReader(fileStream);
                    currentConnectionName = DeCryptString(binaryReader.ReadString());
                    fileStream.Close();
                    return true;
                }
                catch (Exception exception)
                {
                    try
                    {
                        fileStream.Close();
                    }
                    catch (Exception)
                    {
                    }
                    if (exception is FileNotFoundException)
                    {
                        return false;
                    }
                    Thread.Sleep(500);

                }
                finally
                {
                    // The finally block runs on every pass, including the early returns.
                    // ProcessStop is therefore called once per attempt, while ProcessStart is
                    // called only once before the loop.
                    ProcessStop();
                }
                attempt++;


            }

            DateTime dateTime = DateTime.Now;
            SaveErrorLogEntry(dateTime, "The connection could not be loaded" + "", "");
            return false;
        }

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
                    Thread.Sleep(500);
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

        private void NoConnectionToServerMessage()
        {
            string message;

            if (selectedLanguage == "en")
            {
                message = "Unable to connect to the server.";
            }
            else if (selectedLanguage == "no")
            {
                message = "Kan ikke koble til serveren.";
            }
            else if (selectedLanguage == "de")
            {
                message = "Kan ikke oprette forbindelse til serveren.";
            }
            else if (selectedLanguage == "fi")
            {
                message = "Yhteyden muodostaminen palvelimeen ei onnistu.";
            }
            else
            {
                message = "Det går inte att ansluta till servern.";

            }

            MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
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
            return "sw";
        }

        /// <summary>
        /// A date as SQL Server reads it inside quotes, whatever the culture: yyyy-MM-dd.
        /// </summary>
        private string ConvertToSqlDate(object dateTime)
        {
            return Convert.ToDateTime(dateTime).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns the digits of the text, in order, with every other character left out.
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
        /// Writes an amount as text with two decimals and the current culture's decimal sign, so
        /// that it parses back. roundTotal rounds a price including VAT to whole units of the
        /// currency; codes starting with '#' (#Q quantities, #INTEREST, #VER) are no currency and
        /// keep two decimals. showCurrency adds the currency code after the number. Text that is
        /// no number comes back as it is.
        /// </summary>
        private string ConvertToPrice(string currency, string price, bool roundTotal, bool showCurrency)
        {
            double value;
            string text = (price ?? "").Trim().Replace(" ", "").Replace(",", ".");
            if (!double.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value))
            {
                return price;
            }
            bool isCurrency = !(currency ?? "").StartsWith("#");
            bool wholeUnits = roundTotal && isCurrency;
            value = Math.Round(value, wholeUnits ? 0 : 2, MidpointRounding.AwayFromZero);
            string result = value.ToString(wholeUnits ? "0" : "0.00");
            if (showCurrency && isCurrency && !String.IsNullOrEmpty(currency))
            {
                result += " " + currency;
            }
            return result;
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
        private bool DeCryptBool(string text)
        {
            return string.Equals(DeCryptString(text), "True", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The wait between attempts to reach the server over TCP: the TCP time-out spread over
        /// the number of attempts.
        /// </summary>
        private void CalculateServerTimeOutTcpIncrement()
        {
            serverTimeOutTcpIncrement = serverAttemptsTcp > 0 ? serverTimeOutTcp / serverAttemptsTcp : serverTimeOutTcp;
        }

        /// <summary>
        /// The server's users file: fileNameFileUsers with advanced file settings, otherwise
        /// Users.bin in the server directory.
        /// </summary>
        private string GetUsersFileName()
        {
            return useAdvancedFileSettings && !string.IsNullOrEmpty(fileNameFileUsers) ? fileNameFileUsers : serverDirectory + "Users.bin";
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
    }
}
