/*
 * Windows Forms code for an agreement search form that saves and clears search criteria, plus the
 * settings data and helpers it relies on. Small settings classes each hold public fields and a
 * Copy that overwrites them field by field from another instance. Session state is read from files
 * by LoadCurrentUser, LoadCurrentServer and LoadCurrentConnection, each retrying up to five times.
 * GetDatabaseFromServer and LoadUserSettings read the server's users file into databaseConnection2
 * and loggedInUser, and SearchSaveNew uses both. SearchSaveNew writes the criteria through
 * ConnectToDatabase as one parameterised INSERT, and paired Yes/No check box handlers keep each
 * pair from having both boxes checked.
 */
#region
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Management;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Drawing;
using System.Globalization;
using System.Threading;
#endregion
namespace Ekonomi {
    public partial class AdvancedSearchAgreement : Form {
        private partial class Users2 {
            /// <summary>
            /// Overwrites every field named below with the value from copy, so a field added to
            /// Users2 keeps its old value here until a line is added for it. Strings are assigned
            /// by reference, which is harmless because they are immutable. Passing null for copy
            /// throws NullReferenceException on the first read.
            /// </summary>
            public void Copy(Users2 copy) {
                this.UserName                   = copy.UserName;
                this.FullName                   = copy.FullName;
                this.Password                   = copy.Password;
                this.Admin                      = copy.Admin;
                this.PasswordCriteria           = copy.PasswordCriteria;
                this.CustomerRead               = copy.CustomerRead;
                this.CustomerSaveNew            = copy.CustomerSaveNew;
                this.CustomerSaveChanges        = copy.CustomerSaveChanges;
                this.CustomerDelete             = copy.CustomerDelete;
                this.CustomerMaxSearchResults   = copy.CustomerMaxSearchResults;
                this.TemplateRead               = copy.TemplateRead;
                this.TemplateSaveNew            = copy.TemplateSaveNew;
                this.TemplateSaveChanges        = copy.TemplateSaveChanges;
                this.TemplateDelete             = copy.TemplateDelete;
                this.OrderRead                  = copy.OrderRead;
                this.OrderSaveNew               = copy.OrderSaveNew;
                this.OrderSaveChanges           = copy.OrderSaveChanges;
                this.OrderDelete                = copy.OrderDelete;
                this.OrderMaxSearchResults      = copy.OrderMaxSearchResults;
                this.BillRead                   = copy.BillRead;
                this.BillSaveNew                = copy.BillSaveNew;
                this.BillSaveChanges            = copy.BillSaveChanges;
                this.BillDelete                 = copy.BillDelete;
                this.BillMaxSearchResults       = copy.BillMaxSearchResults;
                this.PaymentRead                = copy.PaymentRead;
                this.PaymentSaveNew             = copy.PaymentSaveNew;
                this.PaymentSaveChanges         = copy.PaymentSaveChanges;
                this.PaymentDelete              = copy.PaymentDelete;
                this.PaymentMaxSearchResults    = copy.PaymentMaxSearchResults;
                this.VerificationRead           = copy.VerificationRead;
                this.VerificationSaveNew        = copy.VerificationSaveNew;
                this.VerificationSaveChanges    = copy.VerificationSaveChanges;
                this.VerificationDelete         = copy.VerificationDelete;
                this.CompanyRead                = copy.CompanyRead;
                this.CompanySaveNew             = copy.CompanySaveNew;
                this.CompanySaveChanges         = copy.CompanySaveChanges;
                this.CompanyDelete              = copy.CompanyDelete;
                this.TicketRead                 = copy.TicketRead;
                this.TicketSaveNew              = copy.TicketSaveNew;
                this.TicketSaveChanges          = copy.TicketSaveChanges;
                this.TicketDelete               = copy.TicketDelete;
                this.DocumentRead               = copy.DocumentRead;
                this.DocumentSaveNew            = copy.DocumentSaveNew;
                this.DocumentSaveChanges        = copy.DocumentSaveChanges;
                this.DocumentDelete             = copy.DocumentDelete;
                this.DocumentMaxSearchResults   = copy.DocumentMaxSearchResults;
                this.OfferRead                  = copy.OfferRead;
                this.OfferSaveNew               = copy.OfferSaveNew;
                this.OfferSaveChanges           = copy.OfferSaveChanges;
                this.OfferDelete                = copy.OfferDelete;
                this.OfferMaxSearchResults      = copy.OfferMaxSearchResults;
                this.Print                      = copy.Print;
                this.Settings                   = copy.Settings;
                this.Backup                     = copy.Backup;
                this.BackupRemote               = copy.BackupRemote;
                this.PrintTemplate              = copy.PrintTemplate;
                this.MassUpdate                 = copy.MassUpdate;
                this.Export                     = copy.Export;
                this.Email                      = copy.Email;
                this.ChangePassword             = copy.ChangePassword;
                this.LogSelect                  = copy.LogSelect;
                this.LogMultiSelect             = copy.LogMultiSelect;
                this.LogUpdate                  = copy.LogUpdate;
                this.LogMultiUpdate             = copy.LogMultiUpdate;
                this.LogInsert                  = copy.LogInsert;
                this.LogMultiInsert             = copy.LogMultiInsert;
                this.LogDelete                  = copy.LogDelete;
                this.LogMultiDelete             = copy.LogMultiDelete;
                this.LogExport                  = copy.LogExport;
                this.LogPrint                   = copy.LogPrint;
                this.LogEmail                   = copy.LogEmail;
            }
        }
        /// <summary>
        /// A named period counted in days; a new instance has 0 days and an empty name.
        /// </summary>
        private class Terms {
            public short    Days;
            public string   Name;
            public Terms() {
                this.Days   = 0;
                this.Name   = "";
            }
            public void Copy(Terms copy) {
                this.Days = copy.Days;
                this.Name = copy.Name;
            }
        }
        /// <summary>
        /// A unit name with its abbreviation; both start as empty strings, never null.
        /// </summary>
        private class Units {
            public string Name;
            public string Abbreviation;
            public Units() {
                string Empty;
                Empty = "";
                this.Name = Empty;
                this.Abbreviation = Empty;
            }
            public void Copy(Units copy) {
                this.Name           = copy.Name;
                this.Abbreviation   = copy.Abbreviation;
            }
        }
        /// <summary>
        /// Display and rounding settings for one currency, copied as a whole by Copy.
        /// </summary>
        public class Currencies {
            public string   International;
            public string   Name;
            public string   Abbreviation;
            public bool     Suffix;
            public short    Decimals;
            public double   Round;
            public bool     RoundUp;
            public bool     RoundDown;
            public bool     Default;
            public bool     Divider;
            public string   StringDivider;
            public bool     UseInternational;
            public bool     UseAbbreviation;
            public double   Ignore;
            public double   Redebit;
            /// <summary>
            /// Defaults for a new currency: amount suffix on, 2 decimals, Round 1, no rounding up
            /// or down, a single space as StringDivider, abbreviation used instead of the
            /// international code, and Ignore and Redebit both 0.
            /// </summary>
            public Currencies() {
                string Empty;
                Empty               = "";
                this.International  = Empty;
                this.Name           = Empty;
                this.Abbreviation   = Empty;
                this.Suffix         = true;
                this.Decimals       = 2;
                this.Default        = false;
                this.Round          = 1;
                this.RoundUp        = false;
                this.RoundDown      = false;
                this.Divider        = false;
                this.StringDivider  = " ";
                this.UseInternational = false;
                this.UseAbbreviation = true;
                this.Ignore         = 0;
                this.Redebit        = 0;
            }
            /// <summary>
            /// Copies all fifteen fields, including Default, so the target can take the default
            /// flag from the source as well.
            /// </summary>
            public void Copy(Currencies copy) {
                this.International      = copy.International;
                this.Name               = copy.Name;
                this.Abbreviation       = copy.Abbreviation;
                this.Suffix             = copy.Suffix;
                this.Decimals           = copy.Decimals;
                this.Default            = copy.Default;
                this.Round              = copy.Round;
                this.RoundUp            = copy.RoundUp;
                this.RoundDown          = copy.RoundDown;
                this.Divider            = copy.Divider;
                this.StringDivider      = copy.StringDivider;
                this.UseInternational   = copy.UseInternational;
                this.UseAbbreviation    = copy.UseAbbreviation;
                this.Ignore             = copy.Ignore;
                this.Redebit            = copy.Redebit;
            }
        }
        /// <summary>
        /// A named VAT rate; Percentage is a float and starts at 0.
        /// </summary>
        private class Vats {
            public string   Name;
            public float    Percentage;
            public Vats() {
                this.Name           = "";
                this.Percentage     = 0;
            }
            public void Copy(Vats copy) {
                this.Name           = copy.Name;
                this.Percentage     = copy.Percentage;
            }
        }
        /// <summary>
        /// A price group identified only by its name, which starts empty.
        /// </summary>
        private class PriceGroup {
            public string Name;
            public PriceGroup() {
                this.Name = "";
            }
            public void Copy(PriceGroup copy) {
                this.Name = copy.Name;
            }
        }
        /// <summary>
        /// Settings for one database connection, filled by GetDatabaseFromServer and turned into a
        /// connection string by ConnectToDatabase.
        /// </summary>
        private class DatabaseConnections {
            public string   Name;
            public string   FileName;
            public string   DataSource;
            public bool     WindowsAuthentication;
            public string   Username;
            public string   Password;
            public bool     IntegratedSecurity;
            public bool     UserInstance;
            public short    ConnectTimeOut;
            public bool     UseUserForSQLAuth;
            /// <summary>
            /// Defaults: Windows authentication, integrated security and user instance all on, a 30
            /// second connect timeout, and empty name, file, data source and credentials. With
            /// WindowsAuthentication true, ConnectToDatabase adds no User ID or Password.
            /// </summary>
            public DatabaseConnections() {
                string Empty;
                Empty                   = "";
                this.Name               = Empty;
                this.FileName           = Empty;
                this.DataSource         = Empty;
                this.WindowsAuthentication = true;
                this.Username           = Empty;
                this.Password           = Empty;
                this.IntegratedSecurity = true;
                this.UserInstance       = true;
                this.ConnectTimeOut     = 30;
                this.UseUserForSQLAuth  = true;
            }
            public void Copy(DatabaseConnections copy) {
                this.Name                   = copy.Name;
                this.FileName               = copy.FileName;
                this.DataSource             = copy.DataSource;
                this.WindowsAuthentication  = copy.WindowsAuthentication;
                this.Username               = copy.Username;
                this.Password               = copy.Password;
                this.IntegratedSecurity     = copy.IntegratedSecurity;
                this.UserInstance           = copy.UserInstance;
                this.ConnectTimeOut         = copy.ConnectTimeOut;
                this.UseUserForSQLAuth      = copy.UseUserForSQLAuth;
            }
        }
        /// <summary>
        /// A country name with the name of its currency; both start empty.
        /// </summary>
        private class Countries {
            public string Name;
            public string Currency;
            public Countries() {
                string Empty;
                Empty           = "";
                this.Name       = Empty;
                this.Currency   = Empty;
            }
            public void Copy(Countries copy) {
                this.Name               = copy.Name;
                this.Currency           = copy.Currency;
            }
        }
        /// <summary>
        /// One backup job's settings; a new instance has empty name and folder, all numbers 0 and
        /// all flags false.
        /// </summary>
        private class Backups {
            public string   Name;
            public string   Folder;
            public short    Frequency;
            public bool     Overwrite;
            public short    Message;
            public bool     Database;
            public bool     Settings;
            public bool     Users;
            public short    DatabaseNumber;
            public Backups() {
                string Empty;
                Empty               = "";
                this.Name           = Empty;
                this.Folder         = Empty;
                this.Frequency      = 0;
                this.Overwrite      = false;
                this.Message        = 0;
                this.Database       = false;
                this.Settings       = false;
                this.Users          = false;
                this.DatabaseNumber = 0;
            }
            public void Copy(Backups copy) {
                this.Name               = copy.Name;
                this.Folder             = copy.Folder;
                this.Frequency          = copy.Frequency;
                this.Overwrite          = copy.Overwrite;
                this.Message            = copy.Message;
                this.Database           = copy.Database;
                this.Settings           = copy.Settings;
                this.Users              = copy.Users;
                this.DatabaseNumber     = copy.DatabaseNumber;
            }
        }
        /// <summary>
        /// A title held only as a name, starting empty.
        /// </summary>
        private class Titles {
            public string Name;
            public Titles() {
                this.Name = "";
            }
            public void Copy(Titles copy) {
                this.Name = copy.Name;
            }
        }
        /// <summary>
        /// One standard discount, held as a percentage that starts at 0.
        /// </summary>
        private class StandardDiscounts {
            public float Percent;
            public StandardDiscounts() {
                this.Percent = 0;
            }
            public void Copy(StandardDiscounts copy) {
                this.Percent = copy.Percent;
            }
        }
        /// <summary>
        /// Reads and writes strings on a stream as a two-byte length followed by the UTF-16
        /// little-endian bytes of the text, as UnicodeEncoding gives them with no byte order mark.
        /// </summary>
        public class StreamString {
            public Stream           ioStream;
            public UnicodeEncoding  streamEncoding;
            public StreamString(Stream ioStream) {
                this.ioStream       = ioStream;
                this.streamEncoding = new UnicodeEncoding();
            }
            /// <summary>
            /// Reads the two-byte length, high byte first, then fills a buffer of that many bytes
            /// and decodes it.
            /// </summary>
            public string ReadString() {
                int Length;
                byte[] Buffer;
                // Prefix bytes 0x01 0x02 give 1 × 256 + 2 = 258 bytes, that is 129 UTF-16 code
                // units.
                Length = ioStream.ReadByte() * 256;
                Length = ioStream.ReadByte() + Length;
                Buffer = new byte[Length];
                int Offset = 0;
                // Stream.Read may return fewer bytes than asked, so the loop keeps reading until
                // the buffer is full; if the stream ends first, the loop stops and the unread tail
                // of the buffer stays zero bytes.
                while (Offset < Length) {
                    int Count = ioStream.Read(Buffer, Offset, Length - Offset);
                    if (Count <= 0) {
                        break;
                    }
                    Offset += Count;
                }
                return streamEncoding.GetString(Buffer);
            }
            /// <summary>
            /// Writes the length prefix and then the encoded text, and flushes so the reader on the
            /// other end gets it at once. Example: "Hi" encodes to 4 bytes, so 0x00 0x04 is written
            /// followed by those 4 bytes, and 6 is returned.
            /// </summary>
            public int WriteString(string outString) {
                int Length;
                byte[] Buffer;
                Buffer = streamEncoding.GetBytes(outString);
                Length = Buffer.Length;
                // The prefix holds at most 65535, so longer encodings are cut to that many bytes.
                if (Length > UInt16.MaxValue) {
                    Length = UInt16.MaxValue;
                }
                // High byte first and low byte second, the order ReadString expects; the cast to
                // byte keeps only the low 8 bits of Length.
                ioStream.WriteByte((byte)(Length / 256));
                ioStream.WriteByte((byte)(Length));
                ioStream.Write(Buffer, 0, Length);
                ioStream.Flush();
                // Counts the full encoded length, before any cut, plus the two prefix bytes.
                return Buffer.Length + 2;
            }
        }
        /// <summary>
        /// Kind of database action, passed to InsertLogEntry; the explicit values keep each
        /// member's number fixed as a short.
        /// </summary>
        private enum SqlTransactionType : short {
            None        = 0,
            Select      = 1,
            MultiSelect = 2,
            Update      = 3,
            MultiUpdate = 4,
            Insert      = 5,
            MultiInsert = 6,
            Delete      = 7,
            MultiDelete = 8,
            SelectAndExport = 9,
            SelectAndPrint = 10
        }
        /// <summary>
        /// Access level for one right, in increasing order from None (0) through Limited (1) to
        /// Full (2).
        /// </summary>
        public enum UserAccess : short {
            None    = 0,
            Limited = 1,
            Full    = 2
        }

        /// <summary>
        /// Returns a new, unopened connection for the given settings, built as DatabaseEdit's
        /// PopulateData builds it; SQL authentication adds the user and password.
        /// </summary>
        private SqlConnection ConnectToDatabase(DatabaseConnections databaseConnection)
        {
            // Booleans concatenate as "True" or "False". With the defaults and data source X this
            // gives "Data Source=X;AttachDbFilename=;Integrated Security=True;Connect
            // Timeout=30;User Instance=True".
            string connectionString = "Data Source=" + databaseConnection.DataSource + ";AttachDbFilename=" + databaseConnection.FileName + ";Integrated Security=" + databaseConnection.IntegratedSecurity +
                ";Connect Timeout=" + databaseConnection.ConnectTimeOut + ";User Instance=" + databaseConnection.UserInstance + "";
            // SQL authentication appends the stored user name and password to the same string.
            if (databaseConnection.WindowsAuthentication == false)
            {
                connectionString += ";User ID=" + databaseConnection.Username + ";Password=" + databaseConnection.Password;
            }
            // The connection is not opened here; the caller opens it and must close it, as
            // SearchSaveNew does in its finally block.
            return new SqlConnection(connectionString);
        }

        /// <summary>
        /// A date and time as the SQL text and parameters of this form give it: yyyy-MM-dd HH:mm:ss.
        /// Callers hand it a DateTime, boxed or not.
        /// </summary>
        private string ConvertToSqlDateTime(ValueType dateTime)
        {
            // The cast unboxes the value, so anything other than a DateTime throws
            // InvalidCastException. The invariant culture keeps '-' and ':' as separators whatever
            // the user's regional settings are.
            return ((DateTime)dateTime).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A date as the SQL text of this form gives it: yyyy-MM-dd.
        /// </summary>
        private string ConvertToSqlDate(DateTime date)
        {
            // The time of day is dropped, and the invariant culture fixes the separators, so
            // DateTime.Now gives only the year, month and day.
            return date.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The title of a message box for the given text: a question (text ending in '?') gets the
        /// request title, any other text the message title.
        /// </summary>
        private string GetMessageTitle(string message)
        {
            // Trailing whitespace is ignored, so "Continue? " counts as a question; null or
            // "Done." gets the plain message title.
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
            // Returns the text unchanged, so values written to and looked up in the users and
            // settings files are the plain text; DeCryptString likewise returns its input, so the
            // two undo each other for any string, null included.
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
        /// Reverses EnCryptBool; anything but "True" (any case) reads as false.
        /// </summary>
        private bool DeCryptBool(string word)
        {
            // The static string.Equals treats null as unequal, so null reads as false; "true" and
            // "TRUE" read as true, while "1" and "yes" read as false.
            return string.Equals(DeCryptString(word), "True", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// A price as text with two decimals in the current culture, read with either ',' or '.'
        /// as decimal sign (text that is no number counts as 0). roundOff rounds to whole units,
        /// as a bill's total to pay is rounded; showCurrency adds the currency after the amount.
        /// </summary>
        private string ConvertToPrice(string currency, string price, bool roundOff, bool showCurrency)
        {
            // The decimal sign of the current culture, used both for parsing and by the "0.00"
            // format below.
            string separator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            double value;
            // Both ',' and '.' become the culture's decimal sign before parsing, so " 12,5 " and
            // "12.5" read as 12.5 in any culture; null or non-numeric text gives 0.
            if (!double.TryParse((price ?? "").Trim().Replace(",", separator).Replace(".", separator), out value))
            {
                value = 0;
            }
            // Midpoints round away from zero: 12.5 becomes 13 with roundOff and stays 12.5 without
            // it, and -12.5 becomes -13 with roundOff.
            value = System.Math.Round(value, roundOff ? 0 : 2, System.MidpointRounding.AwayFromZero);
            // The current culture's decimal sign is used, so 12.5 gives "12.50" or "12,50"
            // depending on the culture.
            string text = value.ToString("0.00");
            if (showCurrency)
            {
                // With showCurrency, currency follows after one space, for example "13.00 SEK"
                // when currency is "SEK".
                text += " " + currency;
            }
            return text;
        }

        /// <summary>
        /// The digits of the text, in order; every other character is dropped.
        /// </summary>
        private string OnlyKeepNumbersInString(string text)
        {
            System.Text.StringBuilder digits = new System.Text.StringBuilder();
            // Null is treated as empty text, so the result is "" rather than an exception.
            foreach (char c in text ?? "")
            {
                // Only ASCII digits are kept, so "+46 (0)70-12" gives "4607012" and digits from
                // other scripts are dropped.
                if (c >= '0' && c <= '9')
                {
                    digits.Append(c);
                }
            }
            return digits.ToString();
        }

        /// <summary>
        /// The language code the texts are chosen by, from the user interface culture: "en",
        /// "no", "de" (the Danish texts) or "fi"; any other culture gives "", the Swedish texts.
        /// </summary>
        private string GetSelectedLanguage()
        {
            // Based on the UI culture rather than the formatting culture, so it follows the
            // display language.
            switch (System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
            {
                case "en": return "en";
                // All three Norwegian codes (Bokmål, Nynorsk and the general one) share the "no"
                // texts.
                case "nb": case "nn": case "no": return "no";
                case "da": return "de";
                case "fi": return "fi";
                default: return "";
            }
        }

        /// <summary>
        /// Spreads the TCP time-out over the attempts: each new attempt waits this much longer.
        /// </summary>
        private void CalculateServerTimeOutTcpIncrement()
        {
            // Example: a 20 timeout over 4 attempts gives an increment of 5. When the attempt
            // count is 0 or less, the whole timeout is used, which also avoids dividing by zero.
            serverTimeOutTcpIncrement = serverAttemptsTcp > 0 ? serverTimeOutTcp / serverAttemptsTcp : serverTimeOutTcp;
        }

        /// <summary>
        /// The server's users file: fileNameFileUsers with advanced file settings, otherwise
        /// Users.bin in the server directory.
        /// </summary>
        private string GetUsersFileName()
        {
            // serverDirectory is joined with no separator added, so it must end in one; "C:\Srv\"
            // gives "C:\Srv\Users.bin". An advanced setting with an empty file name falls back to
            // the default path.
            return useAdvancedFileSettings && !string.IsNullOrEmpty(fileNameFileUsers) ? fileNameFileUsers : serverDirectory + "Users.bin";
        }

        /// <summary>
        /// Makes the connection of that name in the server's users file this form's
        /// databaseConnection2; false when the file holds no such connection.
        /// </summary>
        private bool GetDatabaseFromServer(string connectionName)
        {
            // The name goes through EnCryptString so it matches the stored form; null means the
            // file has no connection by that name.
            string[] values = UsersFile.FindConnection(GetUsersFileName(), EnCryptString(connectionName));
            if (values == null)
            {
                return false;
            }
            // A fresh object replaces any earlier databaseConnection2, so fields not read below,
            // such as WindowsAuthentication, Username and Password, take the constructor defaults.
            databaseConnection2 = new DatabaseConnections();
            databaseConnection2.Name = DeCryptString(values[0]);
            databaseConnection2.FileName = DeCryptString(values[1]);
            databaseConnection2.DataSource = DeCryptString(values[2]);
            databaseConnection2.IntegratedSecurity = DeCryptBool(values[3]);
            databaseConnection2.UserInstance = DeCryptBool(values[4]);
            // Positions 0 to 5 are name, file, data source, integrated security, user instance and
            // timeout. A timeout that is not a whole number in the short range throws here, after
            // databaseConnection2 has already been replaced.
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
            // Both name and password are passed in stored form, and the lookup needs both to
            // match; null means no user has that pair.
            string[] values = UsersFile.FindUser(GetUsersFileName(), EnCryptString(userName), EnCryptString(password));
            if (values == null)
            {
                return false;
            }
            // i is a shared cursor: next, access and each values[i++] move it forward by one, so
            // the statements below must read the fields in exactly the order they were written.
            int i = 0;
            Func<string> next = () => DeCryptString(values[i++]);
            // Reads the next value as a short and turns it into a UserAccess; text that is not a
            // number throws FormatException.
            Func<UserAccess> access = () => ConvertToUserAccess(Convert.ToInt16(next()));
            Users2 user = new Users2();
            user.UserName = next(); user.FullName = next(); user.Password = next();
            // Admin is read as a boolean at position 4, after the password criteria at position 3.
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
            // The last three flags end the read at position 43, so the array must hold at least 44
            // values or an IndexOutOfRangeException is thrown. Rights not read here, such as the
            // document and offer rights or Email and Export, keep the values a new Users2 holds.
            user.Print = DeCryptBool(values[i++]); user.Settings = DeCryptBool(values[i++]); user.Backup = DeCryptBool(values[i++]);
            // The user is stored first so that EnsureFullRightsForAdmin acts on the newly loaded
            // rights.
            loggedInUser = user;
            EnsureFullRightsForAdmin();
            return true;
        }

        /// <summary>
        /// Tells the user the server cannot be reached, in the text chosen by selectedLanguage; any
        /// code other than "en", "no", "de" or "fi" gets the Swedish text.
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
            // No text ends in '?', so GetMessageTitle always gives the plain message title here.
            MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    /// <summary>
    /// Grows the form by autoScaleExtraX by autoScaleExtraY and fixes it at that size by setting
    /// the maximum, actual and minimum sizes to the same value. Each call grows it again, so it
    /// should run once per form. Example: 400×300 with extras 16 and 8 becomes a fixed 416×308.
    /// </summary>
    private void ResizeFormOnce(System.Windows.Forms.Form form) {
      System.Drawing.Size tempSize=form.Size;
      System.Drawing.Size rightSize=new System.Drawing.Size(tempSize.Width+System.Convert.ToInt32(autoScaleExtraX), tempSize.Height+System.Convert.ToInt32(autoScaleExtraY));
      try {
        // The maximum is raised first so that setting Size is not held back by the old maximum,
        // and the minimum is set last, once the form already has that size.
        form.MaximumSize=rightSize;
      } catch (System.Exception) {}
      // Each step has its own try, so a failure in one step does not stop the others.
      try {
        form.Size=rightSize;
      } catch (System.Exception) {}
      try {
        form.MinimumSize=rightSize;
      } catch (System.Exception) {}
    }
        /// <summary>
        /// Reads the current user's name and password from UI.tmp in the temp directory, trying up
        /// to five times with 500 ms between tries; a missing file ends the loop at once with
        /// false.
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
                    // The file holds two BinaryReader strings, each with a length prefix: user
                    // name first, then password.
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
                    // When the FileStream constructor throws, fileStream is still null, and the
                    // empty catch swallows the resulting NullReferenceException.
                    try
                    {
                        fileStream.Close();
                    }
                    catch
                    {
                        // ignored
                    }
                    // A missing file will not appear on a retry, so it returns false at once
                    // without logging; other errors, such as the file being in use, fall through
                    // to the wait and retry.
                    if (ex is FileNotFoundException)
                    {
                        return false;
                    }
                    // Five tries with 500 ms each add up to about 2.5 seconds of waiting at most.
                    System.Threading.Thread.Sleep(500);
                }
                finally
                {
                    // Runs after each attempt, including the one that returns.
                    ProcessStop();
                }
                i += 1;
            }
            // Reached only when all five tries failed with an error other than a missing file.
            System.DateTime DateAndTime = System.DateTime.Now;
            SaveErrorLogEntry(DateAndTime, "The user could not be loaded", "");
            return false;
        }
        /// <summary>
        /// Loads the server settings from SI.bin in the server directory with the same retry
        /// pattern as LoadCurrentUser, but logs the message of every failed attempt.
        /// </summary>
        private Boolean LoadCurrentServer()
        {
            // With licenseType 11, fixed values are used and the file is never read; currentServer
            // and the TCP address, port, timeout and attempts keep their earlier values, and the
            // increment is not recalculated.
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
                    // Nine strings in this order: local server flag, server, timeout, key, TCP
                    // client flag, TCP address, TCP port, TCP timeout and TCP attempts. A numeric
                    // field holding anything but a number throws, which counts as a failed attempt
                    // and is retried.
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
                    // Calculated after the TCP timeout and attempts have been read, so the
                    // increment matches the new values.
                    CalculateServerTimeOutTcpIncrement();
                    return true;
                }
                catch (Exception ex)
                {
                    // Logged before the missing-file check, so even a missing SI.bin leaves an
                    // error log entry.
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
        /// Reads the current connection name from CI.tmp in the temp directory, with the same five
        /// tries and missing-file rule as LoadCurrentUser.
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
                    // The file holds a single BinaryReader string, the connection name.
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
        /// Creates the form's controls, the wait timer that Dispose disposes and the month picker
        /// it opens; everything else waits for the first Load.
        /// </summary>
        public AdvancedSearchAgreement()
        {
            InitializeComponent();
            timerWait = new System.Windows.Forms.Timer();
            SearchMonthForm = new SearchMonth();
        }

        /// <summary>
        /// Disposes the designer's components and the month picker (Dispose calls it first).
        /// </summary>
        private void DisposeManagedResources()
        {
            DisposeComponents();
            SearchMonthForm.Dispose();
        }

        /// <summary>
        /// Yes/No pairs act as a three-way filter (yes, no or neither): checking one box clears its
        /// partner, and both boxes may be left unchecked.
        /// </summary>
        private void checkBoxRenewYes_CheckedChanged(object sender, EventArgs e)
        {
            bool flag = true;
            // Acts only when the box has focus, so a change made by code, such as ClearForm or the
            // partner unchecking it, neither marks the form changed nor cascades further.
            if (this.checkBoxRenewYes.Focused == flag)
            {
                this.ValueChanged();
                // Unchecking the partner fires the partner's handler, but that box has no focus,
                // so the handler does nothing.
                if (this.checkBoxRenewYes.Checked == flag)
                    this.checkBoxRenewNo.Checked = false;
            }
        }

        /// <summary>
        /// Mirror of the Renew Yes handler: a focused check clears Renew Yes.
        /// </summary>
        private void checkBoxRenewNo_CheckedChanged(object sender, EventArgs e)
        {
            bool flag = true;
            if (this.checkBoxRenewNo.Focused == flag)
            {
                this.ValueChanged();
                if (this.checkBoxRenewNo.Checked == flag)
                    this.checkBoxRenewYes.Checked = false;
            }
        }

        /// <summary>
        /// Same focus-guarded pairing for the UpdatePrice boxes.
        /// </summary>
        private void checkBoxUpdatePriceYes_CheckedChanged(object sender, EventArgs e)
        {
            bool flag = true;
            if (this.checkBoxUpdatePriceYes.Focused == flag)
            {
                this.ValueChanged();
                if (this.checkBoxUpdatePriceYes.Checked == flag)
                    this.checkBoxUpdatePriceNo.Checked = false;
            }
        }

        /// <summary>
        /// Mirror of UpdatePrice Yes.
        /// </summary>
        private void checkBoxUpdatePriceNo_CheckedChanged(object sender, EventArgs e)
        {
            bool flag = true;
            if (this.checkBoxUpdatePriceNo.Focused == flag)
            {
                this.ValueChanged();
                if (this.checkBoxUpdatePriceNo.Checked == flag)
                    this.checkBoxUpdatePriceYes.Checked = false;
            }
        }

        /// <summary>
        /// Same focus-guarded pairing for the Terminated boxes.
        /// </summary>
        private void checkBoxTerminatedYes_CheckedChanged(object sender, EventArgs e)
        {
            bool flag = true;
            if (this.checkBoxTerminatedYes.Focused == flag)
            {
                this.ValueChanged();
                if (this.checkBoxTerminatedYes.Checked == flag)
                    this.checkBoxTerminatedNo.Checked = false;
            }
        }

        /// <summary>
        /// Mirror of Terminated Yes.
        /// </summary>
        private void checkBoxTerminatedNo_CheckedChanged(object sender, EventArgs e)
        {
            bool flag = true;
            if (this.checkBoxTerminatedNo.Focused == flag)
            {
                this.ValueChanged();
                if (this.checkBoxTerminatedNo.Checked == flag)
                    this.checkBoxTerminatedYes.Checked = false;
            }
        }

        /// <summary>
        /// Same focus-guarded pairing for the Canceled boxes.
        /// </summary>
        private void checkBoxCanceledYes_CheckedChanged(object sender, EventArgs e)
        {
            bool flag = true;
            if (this.checkBoxCanceledYes.Focused == flag)
            {
                this.ValueChanged();
                if (this.checkBoxCanceledYes.Checked == flag)
                    this.checkBoxCanceledNo.Checked = false;
            }
        }

        /// <summary>
        /// Mirror of Canceled Yes.
        /// </summary>
        private void checkBoxCanceledNo_CheckedChanged(object sender, EventArgs e)
        {
            bool flag = true;
            if (this.checkBoxCanceledNo.Focused == flag)
            {
                this.ValueChanged();
                if (this.checkBoxCanceledNo.Checked == flag)
                    this.checkBoxCanceledYes.Checked = false;
            }
        }

        /// <summary>
        /// Same focus-guarded pairing for the Billed boxes.
        /// </summary>
        private void checkBoxBilledYes_CheckedChanged(object sender, EventArgs e)
        {
            bool flag = true;
            if (this.checkBoxBilledYes.Focused == flag)
            {
                this.ValueChanged();
                if (this.checkBoxBilledYes.Checked == flag)
                    this.checkBoxBilledNo.Checked = false;
            }
        }

        /// <summary>
        /// Mirror of Billed Yes.
        /// </summary>
        private void checkBoxBilledNo_CheckedChanged(object sender, EventArgs e)
        {
            bool flag = true;
            if (this.checkBoxBilledNo.Focused == flag)
            {
                this.ValueChanged();
                if (this.checkBoxBilledNo.Checked == flag)
                    this.checkBoxBilledYes.Checked = false;
            }
        }

        /// <summary>
        /// Turns the order date range on or off by enabling or disabling both of its pickers.
        /// </summary>
        private void checkBoxOrderDate_CheckedChanged(object sender, EventArgs e)
        {
            bool flag = true;
            // Pickers follow the box even when code changes it, so ClearForm's uncheck also
            // disables them.
            if (this.checkBoxOrderDate.Checked == flag)
            {
                this.dateTimePickerOrderFrom.Enabled = true;
                this.dateTimePickerOrderTo.Enabled = true;
            }
            else
            {
                this.dateTimePickerOrderFrom.Enabled = false;
                this.dateTimePickerOrderTo.Enabled = false;
            }
            // Only a user change with focus marks the form as changed.
            if (this.checkBoxOrderDate.Focused == flag)
                this.ValueChanged();
        }

        /// <summary>
        /// Same as the order date handler, for the canceled date range.
        /// </summary>
        private void checkBoxCanceledDate_CheckedChanged(object sender, EventArgs e)
        {
            bool flag = true;
            if (this.checkBoxCanceledDate.Checked == flag)
            {
                this.dateTimePickerCanceledFrom.Enabled = true;
                this.dateTimePickerCanceledTo.Enabled = true;
            }
            else
            {
                this.dateTimePickerCanceledFrom.Enabled = false;
                this.dateTimePickerCanceledTo.Enabled = false;
            }
            if (this.checkBoxCanceledDate.Focused == flag)
                this.ValueChanged();
        }

        /// <summary>
        /// Stores the form's criteria as a new SearchOrderAgreement row, the counterpart of
        /// SearchSaveChanges: with main false under the name and schedule in the form (a name in
        /// use is refused) and added to the list; with main true as the user's Main row, with an
        /// empty name and default scheduling. Returns false when nothing was written.
        /// </summary>
        private bool SearchSaveNew(bool main)
        {
            // These defaults are what a Main row stores, since its block below is skipped.
            string strName = "";
            bool autoSearch = false;
            bool inactive = false;
            short inactiveDays = 0;
            short searchFrequency = 0;
            bool updateDates = false;
            if (main != true)
            {
                strName = textBoxName.Text.Trim();
                autoSearch = checkBoxAutoSearch.Checked;
                inactive = checkBoxInactive.Checked;
                // A blank or non-numeric value, or one outside the short range, gives 1 day.
                try
                {
                    inactiveDays = Convert.ToInt16(comboBoxInactive.Text);
                }
                catch (Exception)
                {
                    inactiveDays = 1;
                }
                // Index 0 of strSearchFrequency is never matched, so text that equals no later
                // entry leaves searchFrequency at 0. Example: text equal to strSearchFrequency[2]
                // stores 2.
                for (short i = 1; i < strSearchFrequency.Length; i++)
                {
                    if (comboBoxSearchFrequency.Text == strSearchFrequency[i])
                    {
                        searchFrequency = i;
                        break;
                    }
                }
                updateDates = checkBoxUpdateDates.Checked;
                // Only named rows are checked for duplicates; Main rows always have an empty name
                // and are not checked.
                if (CheckIfExists(strName, false) == true)
                {
                    string strMessage;
                    if (selectedLanguage == "en") strMessage = "A search criteria with the same name already exists.";
                    else if (selectedLanguage == "no") strMessage = "En søkekriterium med samme navn eksisterer allerede.";
                    else if (selectedLanguage == "de") strMessage = "Der er allerede et søgekriterier med samme navn.";
                    else if (selectedLanguage == "fi") strMessage = "Saman nimen hakukriteeri on jo olemassa.";
                    else strMessage = "Ett sökkriteria med samma namn finns redan.";
                    MessageBox.Show(strMessage, GetMessageTitle(strMessage), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
            }
            // One timestamp serves LastSearch, DateCreated and DateModified, so the created and
            // modified times are equal.
            DateTime today = DateTime.Now;
            System.Collections.Generic.List<string> columns = new System.Collections.Generic.List<string>();
            System.Collections.Generic.List<object> values = new System.Collections.Generic.List<object>();
            // columns and values are parallel lists: each call adds to both at the same index, and
            // every column name also serves as its parameter name.
            Action<string, object> add = (column, value) => { columns.Add(column); values.Add(value); };
            add("Active", true); add("Main", main); add("Name", strName); add("AutoSearch", autoSearch);
            add("SearchFrequency", searchFrequency); add("UpdateDates", updateDates); add("Inactive", inactive);
            // LastSearch is stored as the date twelve months before today.
            add("InactiveDays", inactiveDays); add("LastSearch", ConvertToSqlDate(today.AddMonths(-12)));
            // Controls.Find searches nested containers; each box named "checkBox" + pair + "Yes"
            // or "No" must exist, otherwise indexing [0] throws IndexOutOfRangeException.
            foreach (string pair in new string[] { "Renew", "UpdatePrice", "Terminated", "Canceled", "Billed", "KeepBilling" })
            {
                add(pair + "Yes", ((CheckBox)Controls.Find("checkBox" + pair + "Yes", true)[0]).Checked);
                add(pair + "No", ((CheckBox)Controls.Find("checkBox" + pair + "No", true)[0]).Checked);
            }
            // Each range stores its on/off state and both picker dates as yyyy-MM-dd text, even
            // when the range is off.
            add("CreatedDate", checkBoxCreated.Checked); add("CreatedFrom", ConvertToSqlDate(dateTimePickerCreatedFrom.Value)); add("CreatedTo", ConvertToSqlDate(dateTimePickerCreatedTo.Value));
            add("ModifiedDate", checkBoxModified.Checked); add("ModifiedFrom", ConvertToSqlDate(dateTimePickerModifiedFrom.Value)); add("ModifiedTo", ConvertToSqlDate(dateTimePickerModifiedTo.Value));
            add("CanceledDate", checkBoxCanceledDate.Checked); add("CanceledFrom", ConvertToSqlDate(dateTimePickerCanceledFrom.Value)); add("CanceledTo", ConvertToSqlDate(dateTimePickerCanceledTo.Value));
            add("OrderDate", checkBoxOrderDate.Checked); add("OrderFrom", ConvertToSqlDate(dateTimePickerOrderFrom.Value)); add("OrderTo", ConvertToSqlDate(dateTimePickerOrderTo.Value));
            add("FirstStartDate", checkBoxFirstStartDate.Checked); add("FirstStartFrom", ConvertToSqlDate(dateTimePickerFirstStartFrom.Value)); add("FirstStartTo", ConvertToSqlDate(dateTimePickerFirstStartTo.Value));
            add("StartDate", checkBoxStartDate.Checked); add("StartFrom", ConvertToSqlDate(dateTimePickerStartFrom.Value)); add("StartTo", ConvertToSqlDate(dateTimePickerStartTo.Value));
            add("EndDate", checkBoxEndDate.Checked); add("EndFrom", ConvertToSqlDate(dateTimePickerEndFrom.Value)); add("EndTo", ConvertToSqlDate(dateTimePickerEndTo.Value));
            add("BillStartDate", checkBoxBillStart.Checked); add("BillStartFrom", ConvertToSqlDate(dateTimePickerBillStartFrom.Value)); add("BillStartTo", ConvertToSqlDate(dateTimePickerBillStartTo.Value));
            // Numeric ranges are stored as the text typed, with no check that it is a number.
            add("Length", checkBoxLength.Checked); add("LengthFrom", textBoxLengthFrom.Text); add("LengthTo", textBoxLengthTo.Text);
            add("BillIntervall", checkBoxBillIntervall.Checked); add("BillIntervallFrom", textBoxBillIntervallFrom.Text); add("BillIntervallTo", textBoxBillIntervallTo.Text);
            add("Price", checkBoxPrice.Checked); add("PriceFrom", textBoxPriceFrom.Text); add("PriceTo", textBoxPriceTo.Text);
            add("PriceMonth", checkBoxPriceMonth.Checked); add("PriceMonthFrom", textBoxPriceMonthFrom.Text); add("PriceMonthTo", textBoxPriceMonthTo.Text);
            add("Discount", checkBoxDiscount.Checked); add("DiscountFrom", textBoxDiscountFrom.Text); add("DiscountTo", textBoxDiscountTo.Text);
            add("Currency", checkBoxCurrency.Checked); add("CurrencyString", comboBoxCurrency.Text);
            // The month boxes live on SearchMonthForm, so that form must still exist, not yet
            // disposed, when this runs.
            foreach (string month in new string[] { "Jan", "Feb", "Mar", "Apr", "May", "Jun", "Jul", "Aug", "Sep", "Oct", "Nov", "Dec" })
            {
                add("Bill" + month + "Yes", ((CheckBox)SearchMonthForm.Controls.Find("checkBox" + month + "Yes", true)[0]).Checked);
                add("Bill" + month + "No", ((CheckBox)SearchMonthForm.Controls.Find("checkBox" + month + "No", true)[0]).Checked);
            }
            add("Product", textBoxProduct.Text.Trim()); add("Customer", textBoxCustomer.Text.Trim()); add("Campaign", textBoxCampaign.Text.Trim());
            add("Supplier", textBoxSupplier.Text.Trim()); add("AgreementReference", textBoxAgreementReference.Text.Trim());
            add("Description", textBoxDescription.Text.Trim()); add("Other", textBoxOther.Text.Trim());
            // Full date and time here, unlike the date-only range columns.
            add("DateCreated", ConvertToSqlDateTime(today)); add("DateModified", ConvertToSqlDateTime(today));
            // A null user name is stored as an empty string; loggedInUser itself must be set.
            add("UserCreated", loggedInUser.UserName ?? ""); add("UserModified", loggedInUser.UserName ?? "");

            // databaseConnection2 must already be set, for example by GetDatabaseFromServer.
            SqlConnection con = ConnectToDatabase(databaseConnection2);
            ProcessStart();
            try
            {
                // The statement takes the form "INSERT INTO SearchOrderAgreement (Active, Main, …)
                // VALUES (@Active, @Main, …)". Every value goes in as a parameter; only the fixed
                // column names become part of the SQL text.
                SqlCommand command = new SqlCommand("INSERT INTO SearchOrderAgreement (" + string.Join(", ", columns) + ") VALUES (@" + string.Join(", @", columns) + ")", con);
                for (int i = 0; i < columns.Count; i++)
                {
                    command.Parameters.AddWithValue("@" + columns[i], values[i]);
                }
                con.Open();
                command.ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
                // Only SqlException is handled here; any other exception propagates to the caller,
                // and finally still closes the connection.
                SqlExceptionError(ex);
                return false;
            }
            finally
            {
                con.Close();
            }
            // Logged only after a successful insert.
            InsertLogEntry(SqlTransactionType.Insert, "SearchOrderAgreement", "");
            // Only named rows appear in the list; Save New is turned off once the row is saved.
            if (main != true)
            {
                ListViewItem listItem = new ListViewItem();
                listItem.Text = strName;
                listViewSearch.Items.Add(listItem);
                buttonSaveNew.Enabled = false;
            }
            ProcessStop();
            return true;
        }

        /// <summary>
        /// Empties every criterion: no yes/no choice, no range switched on (their pickers off and
        /// set to today), no text, and no month in the month picker.
        /// </summary>
        private void ClearForm()
        {
            // Both boxes of each pair are unchecked, leaving no yes/no filter; the pair handlers
            // ignore these changes unless their box has focus.
            foreach (string pair in new string[] { "Renew", "UpdatePrice", "Terminated", "Canceled", "Billed", "KeepBilling" })
            {
                ((CheckBox)Controls.Find("checkBox" + pair + "Yes", true)[0]).Checked = false;
                ((CheckBox)Controls.Find("checkBox" + pair + "No", true)[0]).Checked = false;
            }
            // Unchecking the order and canceled boxes also disables their pickers through their
            // handlers, and the loop below disables all of them anyway.
            foreach (CheckBox checkBox in new CheckBox[] { checkBoxCreated, checkBoxModified, checkBoxCanceledDate, checkBoxOrderDate, checkBoxFirstStartDate, checkBoxStartDate, checkBoxEndDate, checkBoxBillStart, checkBoxLength, checkBoxBillIntervall, checkBoxPrice, checkBoxPriceMonth, checkBoxDiscount, checkBoxCurrency })
            {
                checkBox.Checked = false;
            }
            // Every picker is reset to today's date and disabled, whatever its range's handler
            // did.
            foreach (DateTimePicker picker in new DateTimePicker[] { dateTimePickerCreatedFrom, dateTimePickerCreatedTo, dateTimePickerModifiedFrom, dateTimePickerModifiedTo, dateTimePickerCanceledFrom, dateTimePickerCanceledTo, dateTimePickerOrderFrom, dateTimePickerOrderTo, dateTimePickerFirstStartFrom, dateTimePickerFirstStartTo, dateTimePickerStartFrom, dateTimePickerStartTo, dateTimePickerEndFrom, dateTimePickerEndTo, dateTimePickerBillStartFrom, dateTimePickerBillStartTo })
            {
                picker.Value = DateTime.Now;
                picker.Enabled = false;
            }
            // Clears the numeric range boxes and the free-text criteria.
            foreach (TextBox textBox in new TextBox[] { textBoxLengthFrom, textBoxLengthTo, textBoxBillIntervallFrom, textBoxBillIntervallTo, textBoxPriceFrom, textBoxPriceTo, textBoxPriceMonthFrom, textBoxPriceMonthTo, textBoxDiscountFrom, textBoxDiscountTo, textBoxProduct, textBoxCustomer, textBoxCampaign, textBoxSupplier, textBoxAgreementReference, textBoxDescription, textBoxOther })
            {
                textBox.Text = "";
            }
            // No currency filter remains once both the box and the text are cleared.
            comboBoxCurrency.Text = "";
            // The month boxes on SearchMonthForm are cleared as well, so the month picker shows no
            // selection the next time it opens.
            foreach (string month in new string[] { "Jan", "Feb", "Mar", "Apr", "May", "Jun", "Jul", "Aug", "Sep", "Oct", "Nov", "Dec" })
            {
                ((CheckBox)SearchMonthForm.Controls.Find("checkBox" + month + "Yes", true)[0]).Checked = false;
                ((CheckBox)SearchMonthForm.Controls.Find("checkBox" + month + "No", true)[0]).Checked = false;
            }
        }
    }
}
