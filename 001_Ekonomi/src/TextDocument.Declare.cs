/*
 * Holds the text document template window's data classes, its shared helpers and its template
 * workflow. The helpers format SQL dates and prices, build connections, and read the user, server
 * and connection from small binary files, retrying on failure. They also compute a Luhn check
 * digit and split text into words. A template is one active row in the TextDocument table plus a
 * file row written from a temporary file; saving writes the row first and the file after, and
 * loading reverses that. currentTextDocument ("" when nothing is loaded), boolChangeText,
 * databaseConnection2 and loggedInUser are shared by these methods. databaseConnection2 and
 * loggedInUser must be set before any save, load or button change.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
{
    /// <summary>
    /// Members that TextDocument's pieces and the main window use: the nested data classes and the
    /// helpers as the other forms hold them (PrintCustomerLabels, TextDocumentCreate, AddOrder),
    /// and the form's own work on its text document templates.
    /// </summary>
    public partial class TextDocument
    {
        #region Data classes

        /// <summary>
        /// One keyword entry, filled by InitializeDatabaseKeyWords and SetDatabaseKeyWord. An entry
        /// that is created but never set keeps empty texts with TypeString true and TypeDate false,
        /// so it counts as a string column.
        /// </summary>
        public class DatabaseKeyWords
        {
            public string	    Table;
            public string	    Column;
            public string	    Alias;
            public string	    KeyWord1;
            public string	    KeyWord2;
            public string	    KeyWord3;
            public bool	    TypeString;
            public bool	    TypeDate;
            public DatabaseKeyWords()
            {
                string n	= "";
                Table		= n;
                Column		= n;
                Alias		= n;
                KeyWord1	= n;
                KeyWord2	= n;
                KeyWord3	= n;
                TypeString	= true;
                TypeDate	= false;
            }
        }

        /// <summary>
        /// A table name and the name it is shown under; both start as "".
        /// </summary>
        private class MainDatabaseTables
        {
            public string	    Name;
            public string	    ShowName;
            public MainDatabaseTables()
            {
                string n	= "";
                Name		= n;
                ShowName	= n;
            }
        }

        /// <summary>
        /// A size in X and Y with a name. It starts at 0, 0 and "".
        /// </summary>
        private class DocumentSize
        {
            public double	    X;
            public double	    Y;
            public string	    Name;
            public DocumentSize()
            {
                X		= 0;
                Y		= 0;
                Name	= "";
            }
            /// <summary>
            /// Takes over all three fields of copy. A null copy throws a NullReferenceException on
            /// the first read.
            /// </summary>
            public void Copy(DocumentSize copy)
            {
                X		= copy.X;
                Y		= copy.Y;
                Name	= copy.Name;
            }
        }

        /// <summary>
        /// Rights as short levels plus three flags. A new object has every level at 0 and every
        /// flag false.
        /// </summary>
        private class Users
        {
            public string		Name;
            public string		Password;
            public short        Administrator;
            public short    	Customer;
            public short		Product;
            public short		Order;
            public short        Bill;
            public bool		    Print;
            public bool		    Settings;
            public bool		    Backup;
            public Users()
            {
                string n	= "";
                Name		= n;
                Password	= n;
                Administrator	= 0;
                Customer	= 0;
                Product		= 0;
                Order		= 0;
                Bill		= 0;
                Print		= false;
                Settings	= false;
                Backup		= false;
            }
            /// <summary>
            /// Copies all ten fields. The order of the assignments does not matter, since none
            /// reads another.
            /// </summary>
            public void Copy(Users copy)
            {
                Name		= copy.Name;
                Password	= copy.Password;
                Customer	= copy.Customer;
                Administrator = copy.Administrator;
                Product		= copy.Product;
                Order		= copy.Order;
                Bill		= copy.Bill;
                Print		= copy.Print;
                Settings	= copy.Settings;
                Backup		= copy.Backup;
            }
        }

        #endregion Data classes

        #region Common functions

        /// <summary>
        /// A date and time as the SQL text and parameters of this form give it: yyyy-MM-dd HH:mm:ss.
        /// Callers hand it a DateTime, boxed or not.
        /// </summary>
        private string ConvertToSqlDateTime(ValueType dateTime)
        {
            // The cast unboxes, so any value type other than DateTime throws an
            // InvalidCastException. HH is the 24-hour clock, and the invariant culture keeps the
            // separators fixed whatever the user's culture is.
            return ((DateTime)dateTime).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A date as the SQL text of this form gives it: yyyy-MM-dd.
        /// </summary>
        private string ConvertToSqlDate(DateTime date)
        {
            // The time of day is left out, so two moments on the same day give the same text.
            return date.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns a new, unopened connection for the given settings, built as DatabaseEdit's
        /// PopulateData builds it; SQL authentication adds the user and password.
        /// </summary>
        private SqlConnection ConnectToDatabase(DatabaseConnections databaseConnection)
        {
            // The settings are joined into the string as they are; bool values become "True" or
            // "False" through ToString. The connection is only built here: every caller opens it
            // and closes it in its own finally.
            string connectionString = "Data Source=" + databaseConnection.DataSource + ";AttachDbFilename=" + databaseConnection.FileName + ";Integrated Security=" + databaseConnection.IntegratedSecurity +
                ";Connect Timeout=" + databaseConnection.ConnectTimeOut + ";User Instance=" + databaseConnection.UserInstance + "";
            // Only when WindowsAuthentication is false are the user name and password added;
            // otherwise the connection relies on the Integrated Security value.
            if (databaseConnection.WindowsAuthentication == false)
            {
                connectionString += ";User ID=" + databaseConnection.Username + ";Password=" + databaseConnection.Password;
            }
            return new SqlConnection(connectionString);
        }

        /// <summary>
        /// The title of a message box for the given text: a question (text ending in '?') gets the
        /// request title, any other text the message title.
        /// </summary>
        private string GetMessageTitle(string message)
        {
            // TrimEnd lets "Delete this? " with trailing spaces count as a question. A null
            // message gets the message title.
            if (message != null && message.TrimEnd().EndsWith("?"))
            {
                return strStandard_QuestionMessage;
            }
            return strStandard_Message;
        }

        /// <summary>
        /// The form a value is stored in in the settings files: as UserSettings' XEnCryptString, the text itself.
        /// </summary>
        private string EnCryptString(string word)
        {
            // The text goes back unchanged, so whatever is written through it reads back the same
            // through DeCryptString.
            return word;
        }

        /// <summary>
        /// Reverses EnCryptString.
        /// </summary>
        private string DeCryptString(string word)
        {
            // Returns the text unchanged, matching EnCryptString.
            return word;
        }

        /// <summary>
        /// Reverses EnCryptBool; anything but "True" (any case) reads as false.
        /// </summary>
        private bool DeCryptBool(string word)
        {
            // "true" and "TRUE" give true; "1", "" and null all give false, since the static
            // string.Equals accepts null.
            return string.Equals(DeCryptString(word), "True", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// A price as text with two decimals in the current culture, read with either ',' or '.'
        /// as decimal sign (text that is no number counts as 0). roundOff rounds to whole units,
        /// as a bill's total to pay is rounded; showCurrency adds the currency after the amount.
        /// </summary>
        private string ConvertToPrice(string currency, string price, bool roundOff, bool showCurrency)
        {
            // Both ',' and '.' become the current culture's decimal sign before parsing. "12,5"
            // and "12.5" both read as twelve and a half, whatever the culture.
            string separator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            double value;
            if (!double.TryParse((price ?? "").Trim().Replace(",", separator).Replace(".", separator), out value))
            {
                value = 0;
            }
            // Rounding is away from zero: 12.5 with roundOff gives 13 and -2.5 gives -3. Without
            // roundOff, 12.345 gives 12.35.
            value = System.Math.Round(value, roundOff ? 0 : 2, System.MidpointRounding.AwayFromZero);
            // The format always prints two decimals in the current culture, even after rounding to
            // whole units: 13 prints as "13,00" under a culture whose decimal sign is ','.
            string text = value.ToString("0.00");
            if (showCurrency)
            {
                // The currency text goes after one space, e.g. "13,00 kr" when currency is "kr";
                // an empty currency leaves a trailing space.
                text += " " + currency;
            }
            return text;
        }

        /// <summary>
        /// The digits of the text, in order; every other character is dropped.
        /// </summary>
        private string OnlyKeepNumbersInString(string text)
        {
            // A null text gives "". "07-123 45" gives "0712345".
            System.Text.StringBuilder digits = new System.Text.StringBuilder();
            foreach (char c in text ?? "")
            {
                // Only the ASCII digits 0 to 9 are kept; digits of other scripts are dropped like
                // any other character.
                if (c >= '0' && c <= '9')
                {
                    digits.Append(c);
                }
            }
            return digits.ToString();
        }

        /// <summary>
        /// Shows that the server could not be reached, in the language of selectedLanguage. Any
        /// code other than the four listed gets the Swedish text. Each text ends in '.', so
        /// GetMessageTitle gives it the message title.
        /// </summary>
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
            MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// The server's users file: fileNameFileUsers with advanced file settings, otherwise
        /// Users.bin in the server directory.
        /// </summary>
        private string GetUsersFileName()
        {
            // Advanced settings take effect only with a non-empty fileNameFileUsers.
            // serverDirectory is joined without a separator, so it must end with one for the path
            // to be right.
            return useAdvancedFileSettings && !string.IsNullOrEmpty(fileNameFileUsers) ? fileNameFileUsers : serverDirectory + "Users.bin";
        }

        /// <summary>
        /// Makes the connection of that name in the server's users file this form's
        /// databaseConnection2; false when the file holds no such connection.
        /// </summary>
        private bool GetDatabaseFromServer(string connectionName)
        {
            // The name is passed in its stored form. A null result ends with false and leaves
            // databaseConnection2 as it was.
            string[] values = UsersFile.FindConnection(GetUsersFileName(), EnCryptString(connectionName));
            if (values == null)
            {
                return false;
            }
            // A new object is made each time. The fields not read below, such as
            // WindowsAuthentication, Username and Password, keep what the DatabaseConnections
            // constructor gives them.
            databaseConnection2 = new DatabaseConnections();
            // The six values come in this order: name, database file, data source, integrated
            // security, user instance and connect time-out.
            databaseConnection2.Name = DeCryptString(values[0]);
            databaseConnection2.FileName = DeCryptString(values[1]);
            databaseConnection2.DataSource = DeCryptString(values[2]);
            databaseConnection2.IntegratedSecurity = DeCryptBool(values[3]);
            databaseConnection2.UserInstance = DeCryptBool(values[4]);
            // A time-out that is not a number throws a FormatException, and one above 32767 throws
            // an OverflowException. Neither is caught here.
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
            // The name and password are passed in their stored form. A null result ends with false
            // and leaves loggedInUser unchanged.
            string[] values = UsersFile.FindUser(GetUsersFileName(), EnCryptString(userName), EnCryptString(password));
            if (values == null)
            {
                return false;
            }
            // i is shared by both lambdas and by the direct values[i++] reads. Every read moves
            // one position on, so the order of the assignments below is the order of the values in
            // the file: moving one line shifts every later field.
            int i = 0;
            Func<string> next = () => DeCryptString(values[i++]);
            // One value is read as a short and turned into a right by ConvertToUserAccess: 0 None,
            // 1 Limited, 2 Full.
            Func<UserAccess> access = () => ConvertToUserAccess(Convert.ToInt16(next()));
            Users2 user = new Users2();
            user.UserName = next(); user.FullName = next(); user.Password = next();
            // Worked positions: 0 user name, 1 full name, 2 password, 3 criteria, 4 admin, 5 to 8
            // customer rights, 9 customer maximum, 10 to 13 template, 14 to 17 order, 18 order
            // maximum. An array shorter than the positions read throws an
            // IndexOutOfRangeException.
            user.PasswordCriteria = Convert.ToInt16(next()); user.Admin = DeCryptBool(values[i++]);
            user.CustomerRead = access(); user.CustomerSaveNew = access(); user.CustomerSaveChanges = access(); user.CustomerDelete = access();
            user.CustomerMaxSearchResults = Convert.ToInt32(next());
            user.TemplateRead = access(); user.TemplateSaveNew = access(); user.TemplateSaveChanges = access(); user.TemplateDelete = access();
            user.OrderRead = access(); user.OrderSaveNew = access(); user.OrderSaveChanges = access(); user.OrderDelete = access();
            user.OrderMaxSearchResults = Convert.ToInt32(next());
            // Continuing: 19 to 22 bill, 23 bill maximum, 24 to 27 payment, 28 payment maximum, 29
            // to 32 verification, 33 to 36 company and 37 to 40 ticket.
            user.BillRead = access(); user.BillSaveNew = access(); user.BillSaveChanges = access(); user.BillDelete = access();
            user.BillMaxSearchResults = Convert.ToInt32(next());
            user.PaymentRead = access(); user.PaymentSaveNew = access(); user.PaymentSaveChanges = access(); user.PaymentDelete = access();
            user.PaymentMaxSearchResults = Convert.ToInt32(next());
            user.VerificationRead = access(); user.VerificationSaveNew = access(); user.VerificationSaveChanges = access(); user.VerificationDelete = access();
            user.CompanyRead = access(); user.CompanySaveNew = access(); user.CompanySaveChanges = access(); user.CompanyDelete = access();
            user.TicketRead = access(); user.TicketSaveNew = access(); user.TicketSaveChanges = access(); user.TicketDelete = access();
            // Positions 41, 42 and 43 end the read: 44 values in all. The Users2 fields not
            // assigned here keep what new Users2() gives them.
            user.Print = DeCryptBool(values[i++]); user.Settings = DeCryptBool(values[i++]); user.Backup = DeCryptBool(values[i++]);
            loggedInUser = user;
            EnsureFullRightsForAdmin();
            return true;
        }

        /// <summary>
        /// Reads the current user name and password, in that order, from UI.tmp in the temporary
        /// folder. It tries up to five times, 500 ms apart. A missing file gives false at once with
        /// no log entry; after five other failures it logs once and gives false.
        /// </summary>
        private Boolean LoadCurrentUser()
        {
            ProcessStart();
            int i = 0;
            int j = 5;
            while (i < j)
            {
                FileStream fileStream = null;
                try
                {
                    // fileStream is assigned outside the using so the catch can reach it. If the
                    // constructor threw, fileStream is still null, Close throws a
                    // NullReferenceException, and the inner catch swallows it.
                    using (fileStream = new FileStream(tempDirectory + "UI.tmp", FileMode.Open, FileAccess.Read))
                    {
                        BinaryReader br = new BinaryReader(fileStream);
                        this.currentUserName = DeCryptString(br.ReadString());
                        this.currentUserPassword = DeCryptString(br.ReadString());
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    try
                    {
                        fileStream.Close();
                    }
                    catch
                    {
                        // ignored
                    }
                    // Only a missing file stops the loop early. Any other exception, a missing
                    // directory among them, waits 500 ms and tries again, at most five times or
                    // about 2.5 s of waiting.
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
        /// Reads the server settings from SI.bin in serverDirectory, with the same five tries 500
        /// ms apart as LoadCurrentUser. With licenseType 11 the file is not read at all: fixed
        /// values are set and true is returned before ProcessStart.
        /// </summary>
        private Boolean LoadCurrentServer()
        {
            if (licenseType == 11)
            {
                this.boolLocalServer = true;
                this.serverTimeOut = 20;
                this.userDefinedServerKey = "SERVER_KEY_PLACEHOLDER";
                this.boolTcpClient = false;
                return true;
            }

            ProcessStart();

            int i = 0;
            int j = 5;
            while (i < j)
            {
                FileStream fileStream = null;
                try
                {
                    // Nine strings are read in this order: local flag, server, time-out, key, TCP
                    // flag, IP address, port, TCP time-out and TCP attempts. A short file throws
                    // an EndOfStreamException, which counts as a failed attempt.
                    using (fileStream = new FileStream(serverDirectory + "SI.bin", FileMode.Open, FileAccess.Read))
                    {
                        BinaryReader br = new BinaryReader(fileStream);
                        this.boolLocalServer = DeCryptBool(br.ReadString());

                        // MUST ensure that only the correct serial number can use the local server
                        if (licenseType == 11)
                        {
                            this.boolLocalServer = true;
                        }

                        this.currentServer = DeCryptString(br.ReadString());
                        this.serverTimeOut = Convert.ToInt16(DeCryptString(br.ReadString()));
                        this.userDefinedServerKey = DeCryptString(br.ReadString());
                        
                        this.boolTcpClient = DeCryptBool(br.ReadString());
                        this.currentTcpIPAdress = DeCryptString(br.ReadString());
                        this.currentTcpPort = Convert.ToInt32(DeCryptString(br.ReadString()));
                        this.serverTimeOutTcp = Convert.ToInt16(DeCryptString(br.ReadString()));
                        this.serverAttemptsTcp = Convert.ToInt16(DeCryptString(br.ReadString()));
                        fileStream.Close();
                    }
                    // The increment is worked out only after a complete read, from the two TCP
                    // values just loaded.
                    CalculateServerTimeOutTcpIncrement();
                    return true;
                }
                catch (Exception ex)
                {
                    // Each failed attempt is logged with its exception message, a missing file
                    // included, before the check that ends the loop.
                    System.DateTime ErrorDateAndTime = System.DateTime.Now;
                    SaveErrorLogEntry(ErrorDateAndTime, ex.Message, "");

                    try
                    {
                        fileStream.Close();
                    }
                    catch
                    {
                        // ignored
                    }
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
            SaveErrorLogEntry(DateAndTime, "The server information could not be loaded", "");
            return false;
        }

        /// <summary>
        /// Reads the current connection name, one string, from CI.tmp in the temporary folder. It
        /// uses the same five tries, 500 ms waits and missing-file rule as LoadCurrentUser.
        /// </summary>
        private Boolean LoadCurrentConnection()
        {
            //Sets the mouse cursor to whait mode
            ProcessStart();
            int i = 0;
            int j = 5;
            while (i < j)
            {
                FileStream fileStream = null;
                try
                {
                    using (fileStream = new FileStream(tempDirectory + "CI.tmp", FileMode.Open, FileAccess.Read))
                    {
                        BinaryReader br = new BinaryReader(fileStream);
                        this.currentConnectionName = DeCryptString(br.ReadString());
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    try
                    {
                        fileStream.Close();
                    }
                    catch
                    {
                        // ignored
                    }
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
            SaveErrorLogEntry(DateAndTime, "The connection could not be loaded", "");
            return false;
        }

        /// <summary>
        /// Spreads the TCP time-out over the attempts: each new attempt waits this much longer.
        /// </summary>
        private void CalculateServerTimeOutTcpIncrement()
        {
            // With a time-out of 20 over 4 attempts, each attempt adds 5. Zero or negative
            // attempts use the whole time-out and avoid a division by zero.
            serverTimeOutTcpIncrement = serverAttemptsTcp > 0 ? serverTimeOutTcp / serverAttemptsTcp : serverTimeOutTcp;
        }

        /// <summary>
        /// The code of the interface language, taken from the user's UI culture: "en", "no"
        /// (Norwegian Bokmål and Nynorsk too), "de" or "fi"; any other culture gives "sw", which
        /// the text branches show as Swedish.
        /// </summary>
        private string GetSelectedLanguage()
        {
            // Two-letter names follow ISO 639-1, so the Norwegian variants "nb" and "nn" are
            // folded into "no" first.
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

        private bool LoadFileSettings()
        {
            return true;
        }

        /// <summary>
        /// Gives the check digit of a digit string as text. Digits are weighted 2, 1, 2, 1 from the
        /// right, a product above 9 has 9 taken off, and the digit is what brings the sum up to the
        /// next ten. Example "1234": 4×2=8, 3×1=3, 2×2=4, 1×1=1 makes 16, and 10−6 gives "4".
        /// </summary>
        private string GetLuhn(string strValue)
        {
            int intLuhnLength;
            short shortMultiplier;
            short shortSum = 0;
            short shortLeftDigit;
            short shortDigits = 0;
            shortMultiplier = 2;
            // Hyphens and spaces are removed first, so "12-34" and "12 34" give the same digit as
            // "1234". An empty string skips the loop and gives "0".
            strValue = strValue.Replace("-", ""); // Remove - from number
            strValue = strValue.Replace(" ", ""); // Remove spaces from number
            intLuhnLength = strValue.Length;
            int i;
            for (i = intLuhnLength; i >= 1; i--)
            {
                try
                {
                    // Any other character that is not a digit makes Convert.ToInt16 throw, and the
                    // method returns "E" instead of a digit.
                    shortDigits = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * shortMultiplier);
                }
                catch (Exception)
                {
                    return "E";
                }
                // A doubled digit above 9 has 9 taken off, which equals the sum of its two digits:
                // 8×2=16 counts as 7.
                if (shortDigits > 9)
                {
                    shortSum = (short)(shortSum + (shortDigits) - 9);
                }
                else
                {
                    shortSum = (short)(shortDigits + shortSum);
                }
                shortMultiplier = (short)(shortMultiplier + 1);
                // The weight alternates: 2+1 makes 3, which becomes 1, and 1+1 makes 2, which
                // stays.
                shortMultiplier = (short)((shortMultiplier != 3) ? shortMultiplier : 1);
            }
            string strSum;
            strSum = Convert.ToString(shortSum);                         // Convert the number to a string to be able to get the last number
            shortLeftDigit = Convert.ToInt16(strSum.Substring(strSum.Length - 1, 1));
            shortLeftDigit = (short)(10 - Convert.ToInt16(shortLeftDigit));           // Subtract the last digit from 10...
            shortLeftDigit = (shortLeftDigit != 10) ? shortLeftDigit : (short)0;          // ...if it is 10 then it will be 0
            return Convert.ToString(shortLeftDigit);
            // Returns the right digit
        }

        /// <summary>
        /// Counts the parts a divider splits the trimmed text into: the number of dividers plus
        /// one. "a;b;;c" with ";" gives 4, and an empty text gives 1. Each character is compared as
        /// a one-character string, so a divider longer than one character never matches and the
        /// count is 1. A null phrase throws.
        /// </summary>
        private int CountWords(string phrase, string divider)
        {
            phrase = phrase.Trim();
            int intLength = phrase.Length;
            int intCount = 0;
            for (int i = 0; i < intLength; ++i)
            {
                if (phrase.Substring(i, 1) == divider)
                {
                    ++intCount;
                }
            }

            return intCount + 1;
        }

        /// <summary>
        /// Counts words split by single spaces, with an empty or blank text giving 0. Each space
        /// counts, so "a  b" with two spaces gives 3.
        /// </summary>
        private int CountWords(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase == "")
            {
                return 0;
            }
            else
            {
                int intLength = phrase.Length;
                int intCount = 0;
                for (int i = 0; i < intLength; ++i)
                {
                    if (phrase.Substring(i, 1) == " ")
                    {
                        ++intCount;
                    }
                }

                return intCount + 1;
            }
        }

        /// <summary>
        /// Splits the trimmed text at the divider and trims each part. ctr holds the length of the
        /// part since the last divider, as it is reset to -1 and raised before each character.
        /// Example "a; b;c": parts "a" at index 0, " b" from index 2 trimmed to "b", then "c".
        /// </summary>
        private string[] GetWords(string phrase, string divider)
        {
            phrase = phrase.Trim();
            short shortArrayLength = (short)CountWords(phrase, divider);
            if (shortArrayLength == 0)
            {
                return new string[] { "" };
            }
            string[] wordArray = new string[shortArrayLength];
            for (int i = 0; i < wordArray.Length; i++)
            {
                wordArray[i] = "";
            }

            int ctr = -1, start = 0, wctr = 0;
            for (int i = 0; i < phrase.Length; ++i)
            {
                ctr = ctr + 1;
                // A divider at the end gives an empty last part: "a;" gives "a" and "".
                if (phrase.Substring(i, 1).Contains(divider))
                {
                    if (ctr >= 0)
                    {
                        wordArray[wctr] = phrase.Substring(start, ctr);
                        wordArray[wctr] = wordArray[wctr].Trim();
                        wctr++;
                    }

                    if (wctr == CountWords(phrase, divider))
                    {
                        return wordArray;
                    }
                    start = i + 1;
                    ctr = -1;
                }
            }

            // The text after the last divider is stored here. Like the earlier parts, it is
            // trimmed.
            if (phrase.Length > 0)
            {
                // An empty text skips this and returns its single empty part.
                wordArray[wctr] = phrase.Substring(start, ctr + 1).Trim();
            }

            return wordArray;
        }

        /// <summary>
        /// Splits the trimmed text at spaces with no empty words. The loop starts at index 1, since
        /// a trimmed text never starts with a space. Example "a  b": the first space stores "a",
        /// the second finds ctr 0 and stores nothing, and the tail stores "b". The array of three
        /// is then cut to two.
        /// </summary>
        private string[] GetWords(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase == "")
            {
                return new string[] { };
            }

            string[] wordArray = new string[CountWords(phrase)];

            int ctr = 0, start = 0, wctr = 0;
            for (int i = 1; i < phrase.Length; ++i)
            {
                ctr = ctr + 1;
                if (phrase.Substring(i, 1).Contains(" "))
                {
                    // ctr is 0 only when this space directly follows another one, so runs of
                    // spaces add no empty word.
                    if (ctr != 0)
                    {
                        wordArray[wctr] = phrase.Substring(start, ctr);
                        wctr++;
                    }

                    if (wctr == CountWords(phrase))
                    {
                        return wordArray;
                    }
                    start = i + 1;
                    ctr = -1;
                }
            }

            // The text after the last space, or the whole text when there is none, fills the next
            // slot. "abc" gives "abc".
            wordArray[wctr] = phrase.Substring(start, ctr + 1);
            // CountWords counts every space, so runs of spaces leave unused slots. The resize
            // drops them.
            Array.Resize(ref wordArray, wctr + 1);

            return wordArray;
        }

        private TextDocument.UserAccess ConvertToUserAccess(short i)
        {
            // 0, 1 and 2 map to None, Limited and Full. Any other value shows an error box and
            // gives None, so an unknown stored value means no access.
            if (i == 0)
            {
                return TextDocument.UserAccess.None;
            }
            else if (i == 1)
            {
                return TextDocument.UserAccess.Limited;
            }
            else if (i == 2)
            {
                return TextDocument.UserAccess.Full;
            }
            MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return TextDocument.UserAccess.None;
        }

        #endregion Common functions

        #region Text documents

        /// <summary>
        /// Creates the row of a new text document from the name, company and type in the form, and
        /// stores its text as the document's file. Only active rows count as duplicates.
        /// </summary>
        private void TextDocumentSaveNew()
        {
            // The duplicate check runs first; when it finds an active row with the same trimmed
            // name, nothing is written. The name cannot be empty here, since
            // TextDocumentTextBoxChanged enables Save New only with a name.
            if (CheckIfExistTextDocument("Name = @Name", new SqlParameter("@Name", textBoxName.Text.Trim())) == true)
            {
                ShowTextDocumentExistsMessage();
                return;
            }
            // Looked up before the insert, on its own connection. A name that matches no company
            // stores "-1".
            string companyID = GetCompanyID(comboBoxCompany.Text);
            SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
            ProcessStart();
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = sqlConnection;
                cmd.CommandType = CommandType.Text;
                DateTime dateTime = DateTime.Now;
                // Both statements run as one command, so the second returns the identity of the
                // row just inserted. It is read as IdentityNo and becomes currentTextDocument.
                cmd.CommandText = "INSERT INTO TextDocument (Active, CompanyID, Name, Rtf, Text, DateCreated, DateModified, UserCreated, UserModified) " +
                    "VALUES ('True', @CompanyID, @Name, @Rtf, @Text, @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo";
                cmd.Parameters.AddWithValue("@CompanyID", companyID);
                cmd.Parameters.AddWithValue("@Name", ProperSqlString(textBoxName.Text, 100));
                // Rtf and Text store the two radio buttons, so exactly one of them is true when
                // one button is checked.
                cmd.Parameters.AddWithValue("@Rtf", radioButtonRtf.Checked);
                cmd.Parameters.AddWithValue("@Text", radioButtonText.Checked);
                // Both dates are passed as formatted text, and created and modified get the same
                // moment.
                cmd.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateTime));
                cmd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateTime));
                cmd.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                cmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                sqlConnection.Open();
                SqlDataReader dataReader = cmd.ExecuteReader();
                if (dataReader.HasRows == true)
                {
                    dataReader.Read();
                    currentTextDocument = dataReader["IdentityNo"].ToString();
                }
            }
            catch (SqlException SqlEx)
            {
                SqlExceptionError(SqlEx);
                ProcessStop();
                return;
            }
            finally
            {
                sqlConnection.Close();
            }
            // The file is saved only now because SaveTextDocumentFile files it under
            // currentTextDocument, which the insert has just set.
            SaveTextDocumentFile();
            TextDocumentSaved();
            UpdateTextDocumentList();
            InsertLogEntry(SqlTransactionType.Insert, "TextDocument", currentTextDocument);
            ProcessStop();
        }

        /// <summary>
        /// Saves the name, company, type and text of the loaded text document. The row being edited
        /// is left out of the duplicate check, so it can be saved again under its own name.
        /// </summary>
        private void TextDocumentSaveChanges()
        {
            // The loaded row is left out, so saving an unchanged name passes. The check runs
            // before the empty-name check below.
            if (CheckIfExistTextDocument("Name = @Name AND TextDocumentID != @TextDocumentID", new SqlParameter("@Name", textBoxName.Text.Trim()), new SqlParameter("@TextDocumentID", currentTextDocument)) == true)
            {
                ShowTextDocumentExistsMessage();
                return;
            }
            // A name of only spaces is refused, since it is trimmed before the comparison.
            if (textBoxName.Text.Trim() == "")
            {
                string strMessage;
                if (selectedLanguage == "en")
                {
                    strMessage = "The field 'Name' must have a value.";
                }
                else if (selectedLanguage == "no")
                {
                    strMessage = "Feltet 'Navn' må ha en verdi.";
                }
                else if (selectedLanguage == "de")
                {
                    strMessage = "Feltet 'Navn' skal have en værdi.";
                }
                else if (selectedLanguage == "fi")
                {
                    strMessage = "Kenttään 'Nimi' on oltava arvo.";
                }
                else
                {
                    strMessage = "Fältet 'Namn' måste ha ett värde.";
                }
                MessageBox.Show(strMessage, GetMessageTitle(strMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            string companyID = GetCompanyID(comboBoxCompany.Text);
            SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
            ProcessStart();
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = sqlConnection;
                cmd.CommandType = CommandType.Text;
                // Active, the creation date and the creation user are not changed by an update.
                cmd.CommandText = "UPDATE TextDocument SET Name = @Name, CompanyID = @CompanyID, Rtf = @Rtf, Text = @Text, DateModified = @DateModified, UserModified = @UserModified WHERE TextDocumentID = @TextDocumentID";
                cmd.Parameters.AddWithValue("@Name", ProperSqlString(textBoxName.Text, 100));
                cmd.Parameters.AddWithValue("@CompanyID", companyID);
                cmd.Parameters.AddWithValue("@Rtf", radioButtonRtf.Checked);
                cmd.Parameters.AddWithValue("@Text", radioButtonText.Checked);
                cmd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(DateTime.Now));
                cmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                cmd.Parameters.AddWithValue("@TextDocumentID", currentTextDocument);
                sqlConnection.Open();
                cmd.ExecuteNonQuery();
            }
            catch (SqlException SqlEx)
            {
                SqlExceptionError(SqlEx);
                ProcessStop();
                return;
            }
            finally
            {
                sqlConnection.Close();
            }
            // The text file is replaced only after the row update has succeeded.
            SaveTextDocumentFile();
            TextDocumentSaved();
            UpdateTextDocumentList();
            InsertLogEntry(SqlTransactionType.Update, "TextDocument", currentTextDocument);
            ProcessStop();
        }

        private void ShowTextDocumentExistsMessage()
        {
            string strMessage;
            if (selectedLanguage == "en")
            {
                strMessage = "A text document with the same name already exists.";
            }
            else if (selectedLanguage == "no")
            {
                strMessage = "Et tekstdokument med samme navn eksisterer allerede.";
            }
            else if (selectedLanguage == "de")
            {
                strMessage = "Der findes allerede et tekstdokument med samme navn.";
            }
            else if (selectedLanguage == "fi")
            {
                strMessage = "Samanniminen tekstitiedosto on jo olemassa.";
            }
            else
            {
                strMessage = "Ett textdokument med samma namn existerar redan.";
            }
            MessageBox.Show(strMessage, GetMessageTitle(strMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Removing a text document only sets Active to 'False'; the list, the duplicate check and
        /// the main window's document choice all read active rows only.
        /// </summary>
        private void TextDocumentDelete()
        {
            // "" means no text document is loaded, so there is nothing to remove.
            if (currentTextDocument == "")
            {
                return;
            }
            // With boolMessageDelete false the removal goes ahead without asking.
            if (boolMessageDelete == true)
            {
                string strMessage;
                if (selectedLanguage == "en")
                {
                    strMessage = "Do you want to delete this text document?";
                }
                else if (selectedLanguage == "no")
                {
                    strMessage = "Vil du slette dette tekstdokumentet?";
                }
                else if (selectedLanguage == "de")
                {
                    strMessage = "Vil du slette dette tekstdokument?";
                }
                else if (selectedLanguage == "fi")
                {
                    strMessage = "Haluatko poistaa tämän tekstitiedoston?";
                }
                else
                {
                    strMessage = "Vill du ta bort detta textdokument?";
                }
                if (MessageBox.Show(this, strMessage, GetMessageTitle(strMessage), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.No)
                {
                    return;
                }
            }
            SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
            ProcessStart();
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = sqlConnection;
                cmd.CommandType = CommandType.Text;
                // Only the row's Active flag changes. Its rows in FileTable are left as they are.
                cmd.CommandText = "UPDATE TextDocument SET Active = 'False', UserModified = @UserModified, DateModified = @DateModified WHERE TextDocumentID = @TextDocumentID";
                cmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                cmd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(DateTime.Now));
                cmd.Parameters.AddWithValue("@TextDocumentID", currentTextDocument);
                sqlConnection.Open();
                cmd.ExecuteNonQuery();
            }
            catch (SqlException SqlEx)
            {
                SqlExceptionError(SqlEx);
                ProcessStop();
                return;
            }
            finally
            {
                sqlConnection.Close();
            }
            // The log entry must come before TextDocumentClear, which sets currentTextDocument to
            // "" and would lose the ID being logged.
            UpdateTextDocumentList();
            InsertLogEntry(SqlTransactionType.Delete, "TextDocument", currentTextDocument);
            TextDocumentClear();
            ProcessStop();
        }

        /// <summary>
        /// Returns the form to a new, empty document with RTF chosen. TextDocumentSaved comes after
        /// the texts are emptied, so its colors and button states are the last ones set, and Delete
        /// is off since the ID is now "".
        /// </summary>
        private void TextDocumentClear()
        {
            textBoxName.Text = "";
            textBoxText.Text = "";
            richTextBoxText.Text = "";
            radioButtonRtf.Checked = true;
            currentTextDocument = "";
            TextDocumentSaved();
            ValidateForm();
        }

        /// <summary>
        /// Restores the saved look: text in colorSavedText and both save buttons disabled; Delete
        /// only when a text document is loaded.
        /// </summary>
        private void TextDocumentSaved()
        {
            // Only the two plain boxes get the saved color; the rich text box keeps its own
            // colors.
            textBoxName.ForeColor = colorSavedText;
            textBoxText.ForeColor = colorSavedText;
            buttonSaveNew.Enabled = false;
            buttonSaveChanges.Enabled = false;
            // A loaded document can be deleted even while nothing has changed. The EnabledChanged
            // handlers can still turn the button back off.
            buttonDelete.Enabled = currentTextDocument != "";
        }

        /// <summary>
        /// Shows the box of the chosen type: the plain text box for text, the rich text box for RTF.
        /// </summary>
        private void ValidateForm()
        {
            // The rich text box is shown whenever the plain text choice is not checked.
            textBoxText.Visible = radioButtonText.Checked;
            richTextBoxText.Visible = !radioButtonText.Checked;
        }

        private void TextDocumentTextBoxChanged()
        {
            // Save Changes needs a loaded document, a name, and boolChangeText true.
            // boolChangeText is false while a document loads, so the filling itself does not
            // enable saving. Save New is offered only while nothing is loaded, so a loaded
            // document can only be saved as changes.
            buttonSaveChanges.Enabled = currentTextDocument != "" && boolChangeText == true && textBoxName.Text != "";
            buttonSaveNew.Enabled = currentTextDocument == "" && textBoxName.Text != "";
        }

        private void TextDocumentAddItem(string name)
        {
            listViewTextDocument.Items.Add(new ListViewItem(name));
        }

        private void UpdateTextDocumentList()
        {
            // The list is emptied first, so after a SqlException it stays empty.
            listViewTextDocument.Items.Clear();
            SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
            try
            {
                // Only names are listed, and a selection is loaded by name, which is why the save
                // methods keep names unique among active rows.
                SqlCommand cmd = new SqlCommand("SELECT Name FROM TextDocument WHERE Active = 'True' ORDER BY Name ASC", sqlConnection);
                sqlConnection.Open();
                SqlDataReader dataReader = cmd.ExecuteReader();
                while (dataReader.Read())
                {
                    TextDocumentAddItem(dataReader["Name"].ToString());
                }
            }
            catch (SqlException SqlEx)
            {
                SqlExceptionError(SqlEx);
            }
            finally
            {
                sqlConnection.Close();
            }
        }

        /// <summary>
        /// Returns whether any active row matches the condition. sqlString is joined into the SQL
        /// text as written, while the values come in as parameters. A SqlException gives false.
        /// </summary>
        private bool CheckIfExistTextDocument(string sqlString, params SqlParameter[] parameters)
        {
            SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand cmd = new SqlCommand("SELECT Name FROM TextDocument WHERE Active = 'True' AND " + sqlString, sqlConnection);
                cmd.Parameters.AddRange(parameters);
                sqlConnection.Open();
                // The result is taken before the finally block closes the connection.
                return cmd.ExecuteReader().HasRows;
            }
            catch (SqlException SqlEx)
            {
                SqlExceptionError(SqlEx);
                return false;
            }
            finally
            {
                sqlConnection.Close();
            }
        }

        /// <summary>
        /// Returns the CompanyID for a company name as text, "-1" if no company has that name (the
        /// "all companies" choice), or "" after a SqlException.
        /// </summary>
        private string GetCompanyID(string name)
        {
            // ExecuteScalar gives the first column of the first row, or null when no company has
            // the name. With several companies of the same name, the first row returned wins.
            SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand cmd = new SqlCommand("SELECT CompanyID FROM Company WHERE Name = @Name", sqlConnection);
                cmd.Parameters.AddWithValue("@Name", name ?? "");
                sqlConnection.Open();
                object companyID = cmd.ExecuteScalar();
                return companyID == null ? "-1" : companyID.ToString();
            }
            catch (SqlException SqlEx)
            {
                SqlExceptionError(SqlEx);
                return "";
            }
            finally
            {
                sqlConnection.Close();
            }
        }

        /// <summary>
        /// Loads the first selected text document of the list, looked up by its name.
        /// </summary>
        private void SelectTextDocument()
        {
            // Only the first selected item is used, and no selection does nothing.
            foreach (ListViewItem item in listViewTextDocument.SelectedItems)
            {
                LoadSelectedTextDocument(item.Text);
                return;
            }
        }

        /// <summary>
        /// Fills the form with the active text document of that name: its name, company, type and
        /// the text of its stored file.
        /// </summary>
        private void LoadSelectedTextDocument(string name)
        {
            string companyID = "";
            bool rtf = true;
            SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
            ProcessStart();
            try
            {
                // Only an active row is found, so a removed document with the same name is
                // ignored.
                SqlCommand cmd = new SqlCommand("SELECT TextDocumentID, Name, CompanyID, Rtf FROM TextDocument WHERE Active = 'True' AND Name = @Name", sqlConnection);
                cmd.Parameters.AddWithValue("@Name", name);
                sqlConnection.Open();
                SqlDataReader dataReader = cmd.ExecuteReader();
                // ProcessStop runs before the message so the box does not show under the wait
                // cursor. The finally block still closes the connection.
                if (dataReader.HasRows == false)
                {
                    ProcessStop();
                    MessageBox.Show("Could not find the selected TextDocument", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                dataReader.Read();
                // Kept false while the fields are filled, so the TextChanged handlers neither mark
                // the text as changed nor enable saving. It is set back to true at the end and on
                // a SqlException.
                boolChangeText = false;
                currentTextDocument = dataReader["TextDocumentID"].ToString();
                textBoxName.Text = dataReader["Name"].ToString();
                companyID = dataReader["CompanyID"].ToString();
                // The column is read as text and parsed, so it must read "True" or "False".
                rtf = Convert.ToBoolean(dataReader["Rtf"].ToString());
                // The reader is closed before the second command, since the connection string does
                // not enable several active result sets and the connection cannot run a command
                // while a reader is open.
                dataReader.Close();
                // A CompanyID of -1, or one with no company, stands for all companies.
                cmd = new SqlCommand("SELECT Name FROM Company WHERE CompanyID = @CompanyID", sqlConnection);
                cmd.Parameters.AddWithValue("@CompanyID", companyID);
                object company = cmd.ExecuteScalar();
                comboBoxCompany.Text = company == null ? strStandard_All : company.ToString();
            }
            catch (SqlException SqlEx)
            {
                SqlExceptionError(SqlEx);
                boolChangeText = true;
                ProcessStop();
                return;
            }
            finally
            {
                sqlConnection.Close();
            }
            // The radio buttons are set before LoadTextDocumentFile, which uses radioButtonRtf to
            // pick the file name and the way it is read.
            radioButtonRtf.Checked = rtf;
            radioButtonText.Checked = !rtf;
            LoadTextDocumentFile();
            TextDocumentSaved();
            ValidateForm();
            boolChangeText = true;
            ProcessStop();
        }

        /// <summary>
        /// The file a text document's text is stored under: text.rtf or text.txt in the temporary
        /// folder, the names under which the main window reads a document template back.
        /// </summary>
        private string GetTextDocumentFileName()
        {
            // Saving and loading use the same path for the same type. tempDirectory is joined
            // without a separator, so it must end with one.
            return tempDirectory + (radioButtonRtf.Checked ? "text.rtf" : "text.txt");
        }

        /// <summary>
        /// Writes the text of the chosen type to path: RTF from the rich text box, plain text from
        /// the text box in the program's code page.
        /// </summary>
        private bool WriteTextDocumentFile(string path)
        {
            try
            {
                if (radioButtonRtf.Checked)
                {
                    // RTF keeps the formatting of the rich text box, while the plain branch writes
                    // the text box's characters in code page encodingCodePage. A failure is only
                    // logged, and false is returned.
                    richTextBoxText.SaveFile(path, RichTextBoxStreamType.RichText);
                }
                else
                {
                    File.WriteAllText(path, textBoxText.Text, Encoding.GetEncoding(encodingCodePage));
                }
                return true;
            }
            catch (Exception ex)
            {
                SaveErrorLogEntry(DateTime.Now, "Could not write the file: " + path, ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Stores the text as the file of the current text document; the file it had before is
        /// made inactive.
        /// </summary>
        private bool SaveTextDocumentFile()
        {
            // The file is written first; if that fails, the database is not touched.
            string path = GetTextDocumentFileName();
            if (WriteTextDocumentFile(path) == false)
            {
                return false;
            }
            SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
            try
            {
                // Every earlier active file row of this document is marked inactive before the new
                // file is added, so only the newest file stays active.
                SqlCommand cmd = new SqlCommand("UPDATE FileTable SET Active = 'False' WHERE TableName = 'TextDocument' AND TableID = @TableID", sqlConnection);
                cmd.Parameters.AddWithValue("@TableID", currentTextDocument);
                sqlConnection.Open();
                cmd.ExecuteNonQuery();
            }
            catch (SqlException SqlEx)
            {
                SqlExceptionError(SqlEx);
                return false;
            }
            finally
            {
                sqlConnection.Close();
            }
            // An empty result from InsertFileIntoDatabase counts as a failed save. The temporary
            // file is removed either way.
            bool saved = InsertFileIntoDatabase("-1", "TextDocument", currentTextDocument, path) != "";
            DeleteFile(path);
            return saved;
        }

        /// <summary>
        /// Reads the stored file of the current text document into both boxes.
        /// </summary>
        private void LoadTextDocumentFile()
        {
            string path = GetTextDocumentFileName();
            // The rich text box is emptied first, so a document without a stored file shows empty
            // boxes.
            richTextBoxText.Text = "";
            if (SelectFileFromDatabase("TextDocument", currentTextDocument, path) == true)
            {
                ReadTextDocumentFile(path, radioButtonRtf.Checked);
                DeleteFile(path);
            }
            // The plain box takes the rich box's text, so for an RTF document it gets the text
            // without formatting.
            textBoxText.Text = richTextBoxText.Text;
        }

        private void ReadTextDocumentFile(string path, bool rtf)
        {
            try
            {
                if (rtf)
                {
                    // Content that is not valid RTF makes LoadFile throw. The error is logged and
                    // shown, and the box keeps what it had before.
                    richTextBoxText.LoadFile(path, RichTextBoxStreamType.RichText);
                }
                else
                {
                    richTextBoxText.Text = File.ReadAllText(path, Encoding.GetEncoding(encodingCodePage));
                }
            }
            catch (Exception ex)
            {
                SaveErrorLogEntry(DateTime.Now, "Could not read the file: " + path, ex.Message);
                MessageBox.Show("Could not read the file: " + path, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Removes a temporary file; one that is missing or in use is left as it is.
        /// </summary>
        private void DeleteFile(string path)
        {
            // Errors are ignored because the file is only a temporary copy.
            try
            {
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion Text documents

        #region Form settings

        /// <summary>
        /// Writes the window position, size and the name column width to TextDocument.frm.
        /// </summary>
        private bool SaveTextDocumentForm()
        {
            // Writes six length-prefixed strings: the marker "TextDocument", X, Y, width, height
            // and the name column width. FileMode.Create replaces an old file. It tries
            // maxSaveAttempts times with timeBetweenSaveLoad ms between tries; a limit of 0 or
            // less writes nothing and gives false.
            FileStream fileStream = null;
            for (int i = 0; i < maxSaveAttempts; i++)
            {
                try
                {
                    fileStream = new FileStream(formDirectory + "TextDocument.frm", FileMode.Create);
                    BinaryWriter binaryWriter = new BinaryWriter(fileStream);
                    binaryWriter.Write("TextDocument");
                    binaryWriter.Write(Location.X.ToString());
                    binaryWriter.Write(Location.Y.ToString());
                    binaryWriter.Write(Size.Width.ToString());
                    binaryWriter.Write(Size.Height.ToString());
                    binaryWriter.Write(columnHeaderName.Width.ToString());
                    fileStream.Close();
                    return true;
                }
                catch (Exception)
                {
                    try
                    {
                        fileStream.Close();
                    }
                    catch (Exception)
                    {
                    }
                    Thread.Sleep(timeBetweenSaveLoad);
                }
            }
            return false;
        }

        /// <summary>
        /// Reads the file in the order SaveTextDocumentForm writes it. A missing file gives false
        /// at once, and the window keeps its designer place and size. Any other error, such as a
        /// value outside the short range, is retried up to maxLoadAttempts times.
        /// </summary>
        private bool LoadTextDocumentForm()
        {
            FileStream fileStream = null;
            for (int i = 0; i < maxLoadAttempts; i++)
            {
                try
                {
                    fileStream = new FileStream(formDirectory + "TextDocument.frm", FileMode.Open, FileAccess.Read);
                    BinaryReader binaryReader = new BinaryReader(fileStream);
                    // The first string is the form name marker and is skipped.
                    binaryReader.ReadString();
                    Location = new Point(Convert.ToInt16(binaryReader.ReadString()), Convert.ToInt16(binaryReader.ReadString()));
                    // The size is built from a point, so the first number read is the width and
                    // the second the height.
                    Size = new Size(new Point(Convert.ToInt16(binaryReader.ReadString()), Convert.ToInt16(binaryReader.ReadString())));
                    columnHeaderName.Width = Convert.ToInt16(binaryReader.ReadString());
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
                    Thread.Sleep(timeBetweenSaveLoad);
                }
            }
            return false;
        }

        /// <summary>
        /// num and num2 are how far the window is wider or taller than its 531×376 design size,
        /// scaled by autoScaleRatio. The right-hand buttons shift by num, the fields by half of it
        /// (num4); the text boxes and the list grow with the window. Both text boxes take the same
        /// place, as only the one of the chosen type is shown.
        /// </summary>
        private void TextDocumentResizeForm()
        {
            // Convert.ToInt32 rounds halves to the even number, so 0.5 becomes 0 and 1.5 becomes
            // 2. Example with ratios 1 and extras 0: a width of 631 gives num 100 and num4 50, and
            // a height of 476 gives num2 100.
            int num = Size.Width - Convert.ToInt32(autoScaleRatioX * 531) - Convert.ToInt32(autoScaleExtraX * 0.5);
            int num2 = Size.Height - Convert.ToInt32(autoScaleRatioY * 376) - Convert.ToInt32(autoScaleExtraY * 0.5);
            // Integer division truncates toward zero: 101 gives 50 and -101 gives -50.
            int num4 = num / 2;
            // With the example above the right-hand buttons stand at x 517, 100 more than at
            // design size.
            int right = Convert.ToInt32(autoScaleRatioX * 417) + num;
            buttonSaveNew.Location = new Point(right, Convert.ToInt32(autoScaleRatioY * 12));
            buttonSaveChanges.Location = new Point(right, Convert.ToInt32(autoScaleRatioY * 41));
            buttonDelete.Location = new Point(right, Convert.ToInt32(autoScaleRatioY * 70));
            buttonClear.Location = new Point(right, Convert.ToInt32(autoScaleRatioY * 99));
            buttonClose.Location = new Point(right, Convert.ToInt32(autoScaleRatioY * 303) + num2);
            // With the example the list is 191 wide and 414 high.
            listViewTextDocument.Size = new Size(Convert.ToInt32(autoScaleRatioX * 141) + num4, Convert.ToInt32(autoScaleRatioY * 314) + num2);
            int left = Convert.ToInt32(autoScaleRatioX * 163) + num4;
            int field = Convert.ToInt32(autoScaleRatioX * 233) + num4;
            // With the example the fields start at x 283 and are 320 wide.
            int width = Convert.ToInt32(autoScaleRatioX * 270) + num4;
            labelName.Location = new Point(left, Convert.ToInt32(autoScaleRatioY * 137));
            labelCompany.Location = new Point(left, Convert.ToInt32(autoScaleRatioY * 164));
            labelText.Location = new Point(left, Convert.ToInt32(autoScaleRatioY * 265));
            textBoxName.Location = new Point(field, Convert.ToInt32(autoScaleRatioY * 134));
            textBoxName.Size = new Size(width, textBoxName.Size.Height);
            comboBoxCompany.Location = new Point(field, Convert.ToInt32(autoScaleRatioY * 160));
            comboBoxCompany.Size = new Size(width, comboBoxCompany.Size.Height);
            radioButtonText.Location = new Point(field, Convert.ToInt32(autoScaleRatioY * 187));
            radioButtonRtf.Location = new Point(field, Convert.ToInt32(autoScaleRatioY * 210));
            buttonEdit.Location = new Point(field, Convert.ToInt32(autoScaleRatioY * 233));
            // The three buttons stand in one row, 92 scaled units apart.
            buttonFromFile.Location = new Point(field + Convert.ToInt32(autoScaleRatioX * 92), Convert.ToInt32(autoScaleRatioY * 233));
            buttonOpen.Location = new Point(field + Convert.ToInt32(autoScaleRatioX * 184), Convert.ToInt32(autoScaleRatioY * 233));
            textBoxText.Location = new Point(field, Convert.ToInt32(autoScaleRatioY * 262));
            textBoxText.Size = new Size(width, Convert.ToInt32(autoScaleRatioY * 35) + num2);
            // The rich text box copies the plain box after that box is placed, so the two always
            // cover the same area.
            richTextBoxText.Location = textBoxText.Location;
            richTextBoxText.Size = textBoxText.Size;
        }

        private void ValidateTextBoxChange(TextBox textBox)
        {
            // While boolChangeText is false, as during a load, text is shown in the saved color.
            textBox.ForeColor = boolChangeText ? colorChangedText : colorSavedText;
        }

        #endregion Form settings

        #region Events

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            TextDocumentDelete();
        }

        private void buttonClear_Click(object sender, EventArgs e)
        {
            TextDocumentClear();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            CloseForm();
        }

        private void textBoxName_TextChanged(object sender, EventArgs e)
        {
            ValidateTextBoxChange(textBoxName);
            TextDocumentTextBoxChanged();
        }

        private void textBoxText_TextChanged(object sender, EventArgs e)
        {
            ValidateTextBoxChange(textBoxText);
            TextDocumentTextBoxChanged();
        }

        private void richTextBoxText_TextChanged(object sender, EventArgs e)
        {
            // The rich text box is not recolored; its change only updates the save buttons.
            TextDocumentTextBoxChanged();
        }

        private void comboBoxCompany_SelectionChangeCommitted(object sender, EventArgs e)
        {
            TextDocumentTextBoxChanged();
        }

        // The two boxes hold the same text; the one that is left hands its text to the other.
        private void textBoxText_Leave(object sender, EventArgs e)
        {
            // The comparison avoids resetting the rich box when nothing differs, since setting
            // Text replaces its content and its formatting.
            if (richTextBoxText.Text != textBoxText.Text)
            {
                richTextBoxText.Text = textBoxText.Text;
            }
        }

        /// <summary>
        /// The plain box always takes the rich box's text without formatting, so both hold the same
        /// characters after either is left.
        /// </summary>
        private void richTextBoxText_Leave(object sender, EventArgs e)
        {
            textBoxText.Text = richTextBoxText.Text;
        }

        // The plain text box takes the look the rich text box is given.
        private void richTextBoxText_BackColorChanged(object sender, EventArgs e)
        {
            textBoxText.BackColor = richTextBoxText.BackColor;
        }

        private void richTextBoxText_FontChanged(object sender, EventArgs e)
        {
            textBoxText.Font = richTextBoxText.Font;
        }

        private void richTextBoxText_ForeColorChanged(object sender, EventArgs e)
        {
            textBoxText.ForeColor = richTextBoxText.ForeColor;
        }

        private void radioButtonText_CheckedChanged(object sender, EventArgs e)
        {
            ValidateForm();
            TextDocumentTextBoxChanged();
        }

        private void radioButtonRtf_CheckedChanged(object sender, EventArgs e)
        {
            ValidateForm();
            TextDocumentTextBoxChanged();
        }

        private void listViewTextDocument_ItemActivate(object sender, EventArgs e)
        {
            SelectTextDocument();
        }

        // A second click on the same column turns the order round.
        private void listViewTextDocument_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // A new column sorts ascending, and the same column again flips the order: ascending
            // becomes descending and back.
            currentSortAscendingTextDocument = e.Column != currentColumnTextDocument || !currentSortAscendingTextDocument;
            currentColumnTextDocument = (short)e.Column;
            // With no ListViewItemSorter, the list sorts by item text, that is, by the name.
            listViewTextDocument.Sorting = currentSortAscendingTextDocument ? System.Windows.Forms.SortOrder.Ascending : System.Windows.Forms.SortOrder.Descending;
            listViewTextDocument.Sort();
        }

        /// <summary>
        /// Hands the text to the text editor; when the editor is closed, TextDocument_Activated
        /// takes its text back.
        /// </summary>
        private void buttonEdit_Click(object sender, EventArgs e)
        {
            if (radioButtonRtf.Checked)
            {
                // For RTF the editor gets the Rtf property, so the formatting goes along; plain
                // text is copied as text.
                TextEditorForm.richTextBox.Rtf = richTextBoxText.Rtf;
            }
            else
            {
                TextEditorForm.richTextBox.Text = textBoxText.Text;
            }
            currentAction = Action.TextEditor;
            TextEditorForm.Show();
            TextEditorForm.Focus();
        }

        /// <summary>
        /// Reads the text from a file: an .rtf file as rich text, any other as plain text.
        /// </summary>
        private void buttonFromFile_Click(object sender, EventArgs e)
        {
            // Three choices: RTF, text and all files. The third shows "*.*" both as its name and
            // as its pattern.
            openFileDialog.Filter = "RTF (*.rtf)|*.rtf|Text (*.txt)|*.txt|*.*|*.*";
            if (openFileDialog.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }
            // The comparison is made in lowercase, so ".RTF" counts as RTF. A file with no
            // extension is read as plain text.
            bool rtf = Path.GetExtension(openFileDialog.FileName).ToLower() == ".rtf";
            // The radio buttons are set before the read, so the right box is shown and
            // ReadTextDocumentFile reads the file the same way.
            radioButtonRtf.Checked = rtf;
            radioButtonText.Checked = !rtf;
            ReadTextDocumentFile(openFileDialog.FileName, rtf);
            textBoxText.Text = richTextBoxText.Text;
        }

        /// <summary>
        /// Opens the text in the program the system gives its type (temp.rtf or temp.txt in the
        /// temporary folder, removed when the form closes).
        /// </summary>
        private void buttonOpen_Click(object sender, EventArgs e)
        {
            // temp.rtf and temp.txt differ from the text.rtf and text.txt used for storing, so
            // opening a copy does not clash with a save or a load.
            string path = tempDirectory + (radioButtonRtf.Checked ? "temp.rtf" : "temp.txt");
            if (WriteTextDocumentFile(path) == false)
            {
                return;
            }
            try
            {
                // The file opens in whatever program the system links to its type. A failure, such
                // as no program for the type, is only logged.
                System.Diagnostics.Process.Start(path);
            }
            catch (Exception ex)
            {
                SaveErrorLogEntry(DateTime.Now, "Could not open the file: " + path, ex.Message);
            }
        }

        private void TextDocument_SizeChanged(object sender, EventArgs e)
        {
            TextDocumentResizeForm();
        }

        /// <summary>
        /// A user without the right to add, change or remove customers can not enable these buttons.
        /// </summary>
        private void buttonSaveNew_EnabledChanged(object sender, EventArgs e)
        {
            // Setting Enabled to false raises this event again, but the button is then already
            // off, so it does not repeat. loggedInUser must be set before any of these buttons
            // changes.
            if (loggedInUser.CustomerSaveNew == UserAccess.None)
            {
                buttonSaveNew.Enabled = false;
            }
        }

        private void buttonSaveChanges_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.CustomerSaveChanges == UserAccess.None)
            {
                buttonSaveChanges.Enabled = false;
            }
        }

        private void buttonDelete_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.CustomerDelete == UserAccess.None)
            {
                buttonDelete.Enabled = false;
            }
        }

        #endregion Events

        #region Main window

        public void InitializeDatabaseKeyWords(int length)
        {
            // Replaces the whole array. Earlier entries are dropped and each new slot gets a
            // default entry; a length of 0 leaves an empty array.
            databaseKeyWord = new DatabaseKeyWords[length];
            for (int i = 0; i < databaseKeyWord.Length; i++)
            {
                databaseKeyWord[i] = new DatabaseKeyWords();
            }
        }

        public void SetDatabaseKeyWord(Int32 index, string table, string column, string alias, string keyword1, string keyword2, string keyword3, bool typeString, bool typeDate)
        {
            // index must be below the length given to InitializeDatabaseKeyWords, or an
            // IndexOutOfRangeException is thrown.
            databaseKeyWord[index].Table = table;
            databaseKeyWord[index].Column = column;
            databaseKeyWord[index].Alias = alias;
            databaseKeyWord[index].KeyWord1 = keyword1;
            databaseKeyWord[index].KeyWord2 = keyword2;
            databaseKeyWord[index].KeyWord3 = keyword3;
            databaseKeyWord[index].TypeString = typeString;
            databaseKeyWord[index].TypeDate = typeDate;
        }

        /// <summary>
        /// The parameter has the same name as the field selectedLanguage and hides it. This method
        /// only sets captions; the field that the message methods read is left as it was.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            if (selectedLanguage == "en")
            {
                SetTexts("Name", "Company", "Text", "Close", "Clear", "Delete", "Save Changes", "Save New", "Edit", "From File", "Open", "Text document template");
            }
            else if (selectedLanguage == "no")
            {
                SetTexts("Navn", "Bedrift", "Tekst", "Lukk", "Tøm", "Slett", "Lagre Endring", "Lagre Ny", "Rediger", "Fra Fil", "Åpne", "Tekstdokumentmal");
            }
            else if (selectedLanguage == "de")
            {
                SetTexts("Navn", "Selskab", "Tekst", "Luk", "Tøm", "Slet", "Gem Ændring", "Gem Ny", "Rediger", "Fra Fil", "Åbn", "Tekstdokumentskabelon");
            }
            else if (selectedLanguage == "fi")
            {
                SetTexts("Nimi", "Yritys", "Teksti", "Sulje", "Tyhjennä", "Poista", "Tallenna Muutos", "Tallenna Uusi", "Muokkaa", "Tiedostosta", "Avaa", "Tekstiasiakirjamalli");
            }
            else
            {
                SetTexts("Namn", "Företag", "Text", "Stäng", "Rensa", "Ta Bort", "Spara Ändring", "Spara Ny", "Redigera", "Från Fil", "Öppna", "Textdokumentmall");
            }
        }

        /// <summary>
        /// name is used for both the label and the list column, and text for both the label and the
        /// plain text choice. The RTF choice keeps its own caption.
        /// </summary>
        private void SetTexts(string name, string company, string text, string close, string clear, string delete, string saveChanges, string saveNew, string edit, string fromFile, string open, string title)
        {
            labelName.Text = name;
            columnHeaderName.Text = name;
            labelCompany.Text = company;
            labelText.Text = text;
            radioButtonText.Text = text;
            buttonClose.Text = close;
            buttonClear.Text = clear;
            buttonDelete.Text = delete;
            buttonSaveChanges.Text = saveChanges;
            buttonSaveNew.Text = saveNew;
            buttonEdit.Text = edit;
            buttonFromFile.Text = fromFile;
            buttonOpen.Text = open;
            Text = title;
        }

        #endregion Main window
    }
}
