/*
 * Holds the StandardList form's settings records, a length-prefixed string reader and writer for
 * streams, and helpers that build SQL Server connections, format dates and prices, and log a user
 * in from the server's users file. Each settings class sets fixed defaults in its constructor and
 * has a Copy that takes over another instance's values field by field. Logging in and choosing a
 * database both follow the same path: GetUsersFileName picks the file, UsersFile finds the
 * matching row, and each value goes through DeCryptString before it fills a Users2 or
 * DatabaseConnections. GetDatabaseFromServer stores its result in databaseConnection2, which
 * ConnectToDatabase can turn into an unopened SqlConnection, and LoadUserSettings stores its
 * result in loggedInUser.
 */
using Ekonomi;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.IO;
using System.IO.Compression;
using System.Management;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace Ekonomi
{
    public partial class StandardList : Form
    {
        /// <summary>
        /// Backed by short, so the members count up from None at 0 through Boolean at 5.
        /// </summary>
        private enum DataType : short
        {
            None,
            Int,
            String,
            MultiString,
            Double,
            Boolean
        }

        /// <summary>
        /// Backed by short, with None at 0; each single-row kind is followed by its Multi
        /// counterpart, and the select-and-export and select-and-print kinds come last, at 9 and
        /// 10.
        /// </summary>
        private enum SqlTransactionType : short
        {
            None,
            Select,
            MultiSelect,
            Update,
            MultiUpdate,
            Insert,
            MultiInsert,
            Delete,
            MultiDelete,
            SelectAndExport,
            SelectAndPrint
        }

        /// <summary>
        /// Backed by short: None is 0, Limited 1 and Full 2, so a larger value grants more.
        /// </summary>
        public enum UserAccess : short
        {
            None,
            Limited,
            Full
        }

        private partial class Users2
        {
            /// <summary>
            /// A new user may do nothing: every access right is None, every flag is false,
            /// PasswordCriteria is 0 and each MaxSearchResults is 1. A user read from the users
            /// file starts from these values, so any right the file does not supply stays at this
            /// level.
            /// </summary>
            public Users2()
            {
                string userName = this.UserName = "";
                string fullName = this.FullName = "";
                string password = this.Password = "";
                this.Admin = false;
                this.PasswordCriteria = 0;
                this.CustomerRead = UserAccess.None;
                this.CustomerSaveNew = UserAccess.None;
                this.CustomerSaveChanges = UserAccess.None;
                this.CustomerDelete = UserAccess.None;
                this.CustomerMaxSearchResults = 1;
                this.TemplateRead = UserAccess.None;
                this.TemplateSaveNew = UserAccess.None;
                this.TemplateSaveChanges = UserAccess.None;
                this.TemplateDelete = UserAccess.None;
                this.OrderRead = UserAccess.None;
                this.OrderSaveNew = UserAccess.None;
                this.OrderSaveChanges = UserAccess.None;
                this.OrderDelete = UserAccess.None;
                this.OrderMaxSearchResults = 1;
                this.BillRead = UserAccess.None;
                this.BillSaveNew = UserAccess.None;
                this.BillSaveChanges = UserAccess.None;
                this.BillDelete = UserAccess.None;
                this.BillMaxSearchResults = 1;
                this.PaymentRead = UserAccess.None;
                this.PaymentSaveNew = UserAccess.None;
                this.PaymentSaveChanges = UserAccess.None;
                this.PaymentDelete = UserAccess.None;
                this.PaymentMaxSearchResults = 1;
                this.VerificationRead = UserAccess.None;
                this.VerificationSaveNew = UserAccess.None;
                this.VerificationSaveChanges = UserAccess.None;
                this.VerificationDelete = UserAccess.None;
                this.CompanyRead = UserAccess.None;
                this.CompanySaveNew = UserAccess.None;
                this.CompanySaveChanges = UserAccess.None;
                this.CompanyDelete = UserAccess.None;
                this.TicketRead = UserAccess.None;
                this.TicketSaveNew = UserAccess.None;
                this.TicketSaveChanges = UserAccess.None;
                this.TicketDelete = UserAccess.None;
                this.DocumentRead = UserAccess.None;
                this.DocumentSaveNew = UserAccess.None;
                this.DocumentSaveChanges = UserAccess.None;
                this.DocumentDelete = UserAccess.None;
                this.DocumentMaxSearchResults = 1;
                this.OfferRead = UserAccess.None;
                this.OfferSaveNew = UserAccess.None;
                this.OfferSaveChanges = UserAccess.None;
                this.OfferDelete = UserAccess.None;
                this.OfferMaxSearchResults = 1;
                this.Print = false;
                this.Settings = false;
                this.Backup = false;
                this.BackupRemote = false;
                this.PrintTemplate = false;
                this.MassUpdate = false;
                this.Export = false;
                this.Email = false;
                this.ChangePassword = false;
                this.LogSelect = false;
                this.LogMultiSelect = false;
                this.LogUpdate = false;
                this.LogMultiUpdate = false;
                this.LogInsert = false;
                this.LogMultiInsert = false;
                this.LogDelete = false;
                this.LogMultiDelete = false;
                this.LogExport = false;
                this.LogPrint = false;
                this.LogEmail = false;
            }

            /// <summary>
            /// Takes over each of the 71 fields the constructor sets, the name and password
            /// included. Strings and enums are immutable, so the two users share no state that one
            /// could change under the other.
            /// </summary>
            public void Copy(Users2 copy)
            {
                this.UserName = copy.UserName;
                this.FullName = copy.FullName;
                this.Password = copy.Password;
                this.Admin = copy.Admin;
                this.PasswordCriteria = copy.PasswordCriteria;
                this.CustomerRead = copy.CustomerRead;
                this.CustomerSaveNew = copy.CustomerSaveNew;
                this.CustomerSaveChanges = copy.CustomerSaveChanges;
                this.CustomerMaxSearchResults = copy.CustomerMaxSearchResults;
                this.CustomerDelete = copy.CustomerDelete;
                this.TemplateRead = copy.TemplateRead;
                this.TemplateSaveNew = copy.TemplateSaveNew;
                this.TemplateSaveChanges = copy.TemplateSaveChanges;
                this.TemplateDelete = copy.TemplateDelete;
                this.OrderRead = copy.OrderRead;
                this.OrderSaveNew = copy.OrderSaveNew;
                this.OrderSaveChanges = copy.OrderSaveChanges;
                this.OrderDelete = copy.OrderDelete;
                this.OrderMaxSearchResults = copy.OrderMaxSearchResults;
                this.BillRead = copy.BillRead;
                this.BillSaveNew = copy.BillSaveNew;
                this.BillSaveChanges = copy.BillSaveChanges;
                this.BillDelete = copy.BillDelete;
                this.BillMaxSearchResults = copy.BillMaxSearchResults;
                this.PaymentRead = copy.PaymentRead;
                this.PaymentSaveNew = copy.PaymentSaveNew;
                this.PaymentSaveChanges = copy.PaymentSaveChanges;
                this.PaymentDelete = copy.PaymentDelete;
                this.PaymentMaxSearchResults = copy.PaymentMaxSearchResults;
                this.VerificationRead = copy.VerificationRead;
                this.VerificationSaveNew = copy.VerificationSaveNew;
                this.VerificationSaveChanges = copy.VerificationSaveChanges;
                this.VerificationDelete = copy.VerificationDelete;
                this.CompanyRead = copy.CompanyRead;
                this.CompanySaveNew = copy.CompanySaveNew;
                this.CompanySaveChanges = copy.CompanySaveChanges;
                this.CompanyDelete = copy.CompanyDelete;
                this.TicketRead = copy.TicketRead;
                this.TicketSaveNew = copy.TicketSaveNew;
                this.TicketSaveChanges = copy.TicketSaveChanges;
                this.TicketDelete = copy.TicketDelete;
                this.DocumentRead = copy.DocumentRead;
                this.DocumentSaveNew = copy.DocumentSaveNew;
                this.DocumentSaveChanges = copy.DocumentSaveChanges;
                this.DocumentDelete = copy.DocumentDelete;
                this.DocumentMaxSearchResults = copy.DocumentMaxSearchResults;
                this.OfferRead = copy.OfferRead;
                this.OfferSaveNew = copy.OfferSaveNew;
                this.OfferSaveChanges = copy.OfferSaveChanges;
                this.OfferDelete = copy.OfferDelete;
                this.OfferMaxSearchResults = copy.OfferMaxSearchResults;
                this.Print = copy.Print;
                this.Settings = copy.Settings;
                this.Backup = copy.Backup;
                this.BackupRemote = copy.BackupRemote;
                this.PrintTemplate = copy.PrintTemplate;
                this.MassUpdate = copy.MassUpdate;
                this.Export = copy.Export;
                this.Email = copy.Email;
                this.ChangePassword = copy.ChangePassword;
                this.LogSelect = copy.LogSelect;
                this.LogMultiSelect = copy.LogMultiSelect;
                this.LogUpdate = copy.LogUpdate;
                this.LogMultiUpdate = copy.LogMultiUpdate;
                this.LogInsert = copy.LogInsert;
                this.LogMultiInsert = copy.LogMultiInsert;
                this.LogDelete = copy.LogDelete;
                this.LogMultiDelete = copy.LogMultiDelete;
                this.LogExport = copy.LogExport;
                this.LogPrint = copy.LogPrint;
                this.LogEmail = copy.LogEmail;
            }
        }

        /// <summary>
        /// A named payment term with its number of days; a new one is 0 days with an empty name.
        /// </summary>
        private class Terms
        {
            public short Days;

            public string Name;

            public Terms()
            {
                this.Days = 0;
                this.Name = "";
            }

            /// <summary>
            /// Overwrites both fields with those of copy; copy must not be null.
            /// </summary>
            public void Copy(Terms copy)
            {
                this.Days = copy.Days;
                this.Name = copy.Name;
            }
        }

        /// <summary>
        /// A unit name with its abbreviation, both empty when new.
        /// </summary>
        private class Units
        {
            public string Name;

            public string Abbreviation;

            public Units()
            {
                string abbreviation = this.Abbreviation = "";
                string name = this.Name = "";
            }

            public void Copy(Units copy)
            {
                this.Name = copy.Name;
                this.Abbreviation = copy.Abbreviation;
            }
        }

        /// <summary>
        /// Formatting and rounding settings for one currency. The constructor's defaults are an
        /// empty name, international code and abbreviation, 2 decimals, Round 1, a single space as
        /// StringDivider, and Suffix and UseAbbreviation on.
        /// </summary>
        public class Currencies
        {
            public string International;

            public string Name;

            public string Abbreviation;

            public bool Suffix;

            public short Decimals;

            public double Round;

            public bool RoundUp;

            public bool RoundDown;

            public bool Default;

            public bool Divider;

            public string StringDivider;

            public bool UseInternational;

            public bool UseAbbreviation;

            public double Ignore;

            public double Redebit;

            /// <summary>
            /// The chained assignments leave International, Name and Abbreviation all empty; the
            /// locals they also fill are not read afterwards.
            /// </summary>
            public Currencies()
            {
                string stringDivider = this.International = "";
                string abbreviation = this.Name = "";
                this.Abbreviation = abbreviation;
                this.Suffix = true;
                this.Decimals = 2;
                this.Default = false;
                this.Round = 1;
                this.RoundUp = false;
                this.RoundDown = false;
                this.Divider = false;
                this.StringDivider = " ";
                this.UseInternational = false;
                this.UseAbbreviation = true;
                this.Ignore = 0;
                this.Redebit = 0;
            }

            /// <summary>
            /// Copies every field the constructor sets, so a copy formats amounts exactly as its
            /// source does.
            /// </summary>
            public void Copy(Currencies copy)
            {
                this.International = copy.International;
                this.Name = copy.Name;
                this.Abbreviation = copy.Abbreviation;
                this.Suffix = copy.Suffix;
                this.Decimals = copy.Decimals;
                this.Default = copy.Default;
                this.Round = copy.Round;
                this.RoundUp = copy.RoundUp;
                this.RoundDown = copy.RoundDown;
                this.Divider = copy.Divider;
                this.StringDivider = copy.StringDivider;
                this.UseInternational = copy.UseInternational;
                this.UseAbbreviation = copy.UseAbbreviation;
                this.Ignore = copy.Ignore;
                this.Redebit = copy.Redebit;
            }
        }

        /// <summary>
        /// A named VAT rate; Percentage is a float and starts at 0.
        /// </summary>
        private class Vats
        {
            public string Name;

            public float Percentage;

            public Vats()
            {
                this.Name = "";
                this.Percentage = 0f;
            }

            public void Copy(Vats copy)
            {
                this.Name = copy.Name;
                this.Percentage = copy.Percentage;
            }
        }

        /// <summary>
        /// A price group, known only by its name.
        /// </summary>
        private class PriceGroup
        {
            public string Name;

            public PriceGroup()
            {
                this.Name = "";
            }

            public void Copy(PriceGroup copy)
            {
                this.Name = copy.Name;
            }
        }

        /// <summary>
        /// The settings ConnectToDatabase needs to build a connection string, plus a Name to look
        /// the connection up by.
        /// </summary>
        private class DatabaseConnections
        {
            public string Name;

            public string FileName;

            public string DataSource;

            public bool WindowsAuthentication;

            public string Username;

            public string Password;

            public bool IntegratedSecurity;

            public bool UserInstance;

            public short ConnectTimeOut;

            public bool UseUserForSQLAuth;

            /// <summary>
            /// The defaults describe a Windows-authenticated connection with no user or password.
            /// Traced through ConnectToDatabase they give "Integrated Security=True;Connect
            /// Timeout=30;User Instance=True", with empty Data Source and AttachDbFilename and no
            /// User ID part.
            /// </summary>
            public DatabaseConnections()
            {
                string password = this.DataSource = "";
                string fileName = this.Name = "";
                this.FileName = fileName;
                this.WindowsAuthentication = true;
                this.Username = password;
                this.Password = password;
                this.IntegratedSecurity = true;
                this.UserInstance = true;
                this.ConnectTimeOut = 30;
                this.UseUserForSQLAuth = true;
            }

            /// <summary>
            /// Copies all ten settings, the user name and password included.
            /// </summary>
            public void Copy(DatabaseConnections copy)
            {
                this.Name = copy.Name;
                this.FileName = copy.FileName;
                this.DataSource = copy.DataSource;
                this.WindowsAuthentication = copy.WindowsAuthentication;
                this.Username = copy.Username;
                this.Password = copy.Password;
                this.IntegratedSecurity = copy.IntegratedSecurity;
                this.UserInstance = copy.UserInstance;
                this.ConnectTimeOut = copy.ConnectTimeOut;
                this.UseUserForSQLAuth = copy.UseUserForSQLAuth;
            }
        }

        /// <summary>
        /// A country and the currency name that goes with it, both empty when new.
        /// </summary>
        private class Countries
        {
            public string Name;

            public string Currency;

            public Countries()
            {
                string currency = this.Name = "";
                this.Currency = currency;
            }

            public void Copy(Countries copy)
            {
                this.Name = copy.Name;
                this.Currency = copy.Currency;
            }
        }

        /// <summary>
        /// The settings for one backup job. When new it has an empty name and folder, every flag is
        /// off, and Frequency, Message and DatabaseNumber are 0.
        /// </summary>
        private class Backups
        {
            public string Name;

            public string Folder;

            public short Frequency;

            public bool Overwrite;

            public short Message;

            public bool Database;

            public bool Settings;

            public bool Users;

            public short DatabaseNumber;

            public Backups()
            {
                string folder = this.Name = "";
                this.Folder = folder;
                this.Frequency = 0;
                this.Overwrite = false;
                this.Message = 0;
                this.Database = false;
                this.Settings = false;
                this.Users = false;
                this.DatabaseNumber = 0;
            }

            public void Copy(Backups copy)
            {
                this.Name = copy.Name;
                this.Folder = copy.Folder;
                this.Frequency = copy.Frequency;
                this.Overwrite = copy.Overwrite;
                this.Message = copy.Message;
                this.Database = copy.Database;
                this.Settings = copy.Settings;
                this.Users = copy.Users;
                this.DatabaseNumber = copy.DatabaseNumber;
            }
        }

        /// <summary>
        /// A title, known only by its name.
        /// </summary>
        private class Titles
        {
            public string Name;

            public Titles()
            {
                this.Name = "";
            }

            public void Copy(Titles copy)
            {
                this.Name = copy.Name;
            }
        }

        /// <summary>
        /// One standard discount; Percent is a float and starts at 0.
        /// </summary>
        private class StandardDiscounts
        {
            public float Percent;

            public StandardDiscounts()
            {
                this.Percent = 0f;
            }

            public void Copy(StandardDiscounts copy)
            {
                this.Percent = copy.Percent;
            }
        }

        /// <summary>
        /// Sends strings over a stream in a two-byte, high-byte-first length prefix followed by
        /// that many UTF-16 bytes, so a reader and a writer on the two ends of one stream stay in
        /// step string by string.
        /// </summary>
        public class StreamString
        {
            public Stream ioStream;

            public UnicodeEncoding streamEncoding;

            public StreamString(Stream ioStream)
            {
                this.ioStream = ioStream;
                // UnicodeEncoding with no arguments is little-endian UTF-16, and GetBytes adds no
                // byte-order mark, so every character counts two bytes in the length.
                this.streamEncoding = new UnicodeEncoding();
            }

            public string ReadString()
            {
                // The first byte is the high byte: a prefix of 1 and 44 gives 1 * 256 + 44 = 300
                // bytes, which is 150 characters.
                int num = this.ioStream.ReadByte() * 256;
                num = this.ioStream.ReadByte() + num;
                byte[] array = new byte[num];
                int offset = 0, read;
                // Read may return fewer bytes than were asked for, so the loop keeps reading into
                // the rest of the buffer until all num bytes have arrived or Read returns 0.
                while (offset < num && (read = this.ioStream.Read(array, offset, num - offset)) > 0)
                {
                    offset += read;
                }
                return this.streamEncoding.GetString(array);
            }

            /// <summary>
            /// Writes the prefix and the bytes, then flushes so the other end can read the string
            /// at once. For "Hi" GetBytes gives 4 bytes, the prefix is 0 and 4, and the return
            /// value is 6.
            /// </summary>
            public int WriteString(string outString)
            {
                int num;
                byte[] bytes = this.streamEncoding.GetBytes(outString);
                num = bytes.Length;
                int num2;
                // The two-byte prefix can hold at most 65535, so no more than that many bytes are
                // written.
                if (num > 65535)
                {
                    num2 = 65535;
                }
                else
                {
                    num2 = num;
                }
                num = num2;
                // Writes the high byte first, as ReadString expects: for 300 bytes, 300 / 256 = 1
                // and (byte)300 = 44.
                this.ioStream.WriteByte((byte)(num / 256));
                this.ioStream.WriteByte((byte)num);
                this.ioStream.Write(bytes, 0, num);
                this.ioStream.Flush();
                // Counts the full encoded length plus the two prefix bytes.
                return bytes.Length + 2;
            }
        }

        /// <summary>
        /// Returns a new, unopened connection for the given settings, built as DatabaseEdit's
        /// PopulateData builds it; SQL authentication adds the user and password.
        /// </summary>
        private SqlConnection ConnectToDatabase(DatabaseConnections databaseConnection)
        {
            // The boolean settings are joined in as "True" or "False", which the connection string
            // accepts as they stand. The connection is not opened here; the caller opens it and
            // owns it.
            string connectionString = "Data Source=" + databaseConnection.DataSource + ";AttachDbFilename=" + databaseConnection.FileName + ";Integrated Security=" + databaseConnection.IntegratedSecurity +
                ";Connect Timeout=" + databaseConnection.ConnectTimeOut + ";User Instance=" + databaseConnection.UserInstance + "";
            // Only SQL authentication adds a user name and password; with Windows authentication
            // the string carries no credentials at all.
            if (databaseConnection.WindowsAuthentication == false)
            {
                connectionString += ";User ID=" + databaseConnection.Username + ";Password=" + databaseConnection.Password;
            }
            return new SqlConnection(connectionString);
        }

        /// <summary>
        /// A date and time as the SQL text and parameters of this form give it: yyyy-MM-dd HH:mm:ss.
        /// Callers hand it a DateTime, boxed or not.
        /// </summary>
        private string ConvertToSqlDateTime(ValueType dateTime)
        {
            // The cast unboxes the value, so anything but a DateTime throws. The invariant culture
            // keeps the ':' separators fixed under every user culture; 5 March 2024 at 14:07:09
            // gives "2024-03-05 14:07:09".
            return ((DateTime)dateTime).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A date as the SQL text of this form gives it: yyyy-MM-dd.
        /// </summary>
        private string ConvertToSqlDate(DateTime date)
        {
            // With the invariant culture the result is the same under every user culture.
            return date.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The title of a message box for the given text: a question (text ending in '?') gets the
        /// request title, any other text the message title.
        /// </summary>
        private string GetMessageTitle(string message)
        {
            // TrimEnd lets a question followed by spaces or a line break still count as a
            // question; null gets the message title.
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
            // true becomes "True" and false "False", which DeCryptBool reads back.
            return EnCryptString(value.ToString());
        }

        /// <summary>
        /// Reverses EnCryptBool; anything but "True" (any case) reads as false.
        /// </summary>
        private bool DeCryptBool(string word)
        {
            // A null word, or one such as "1" or "yes", reads as false.
            return string.Equals(DeCryptString(word), "True", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// A price as text with two decimals in the current culture, read with either ',' or '.'
        /// as decimal sign (text that is no number counts as 0). roundOff rounds to whole units,
        /// as a bill's total to pay is rounded; showCurrency adds the currency after the amount.
        /// </summary>
        private string ConvertToPrice(string currency, string price, bool roundOff, bool showCurrency)
        {
            // Both ',' and '.' are turned into the culture's own decimal sign before parsing, so
            // "12.345" and "12,345" read alike under any culture.
            string separator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            double value;
            // With a ',' decimal sign, "12.345" becomes "12,345" and parses as 12.345; null, empty
            // or non-numeric text gives 0.
            if (!double.TryParse((price ?? "").Trim().Replace(",", separator).Replace(".", separator), out value))
            {
                value = 0;
            }
            // Midpoints round away from zero: 12.345 gives 12.35, and with roundOff 12.5 gives 13
            // and -12.5 gives -13.
            value = Math.Round(value, roundOff ? 0 : 2, MidpointRounding.AwayFromZero);
            // Always shows two decimals in the current culture, so a rounded-off 13 shows as
            // "13,00" or "13.00".
            string text = value.ToString("0.00");
            if (showCurrency)
            {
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
            foreach (char c in text ?? "")
            {
                // Only the ASCII digits 0 to 9 are kept: "070-123 45" gives "07012345", and null
                // or a text without digits gives "".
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
            // Norwegian is matched under all three of its codes, nb, nn and no, so either written
            // form gets the Norwegian texts.
            switch (System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
            {
                case "en": return "en";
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
            // With 30 as the time-out and 3 attempts the increment is 30 / 3 = 10. With zero or
            // fewer attempts the whole time-out is used, which also avoids dividing by zero.
            serverTimeOutTcpIncrement = serverAttemptsTcp > 0 ? serverTimeOutTcp / serverAttemptsTcp : serverTimeOutTcp;
        }

        /// <summary>
        /// The server program is started with its "hide" argument and keeps no window of its own
        /// here, so there is nothing more to hide.
        /// </summary>
        private void HideServer()
        {
        }

        /// <summary>
        /// The server's users file: fileNameFileUsers with advanced file settings, otherwise
        /// Users.bin in the server directory.
        /// </summary>
        private string GetUsersFileName()
        {
            // serverDirectory is joined straight to the file name, so it has to end with a
            // directory separator for Users.bin to land inside it. An empty fileNameFileUsers
            // falls back to the default even with advanced file settings on.
            return useAdvancedFileSettings && !string.IsNullOrEmpty(fileNameFileUsers) ? fileNameFileUsers : serverDirectory + "Users.bin";
        }

        /// <summary>
        /// Makes the connection of that name in the server's users file this form's
        /// databaseConnection2; false when the file holds no such connection.
        /// </summary>
        private bool GetDatabaseFromServer(string connectionName)
        {
            // The name is put into its stored form first, because the file is searched for the
            // stored form and not the plain text.
            string[] values = UsersFile.FindConnection(GetUsersFileName(), EnCryptString(connectionName));
            if (values == null)
            {
                return false;
            }
            // The six values are read in order: name, file name, data source, integrated security,
            // user instance and time-out. WindowsAuthentication, Username and Password keep the
            // constructor's defaults, so ConnectToDatabase adds no user for such a connection.
            databaseConnection2 = new DatabaseConnections();
            databaseConnection2.Name = DeCryptString(values[0]);
            databaseConnection2.FileName = DeCryptString(values[1]);
            databaseConnection2.DataSource = DeCryptString(values[2]);
            databaseConnection2.IntegratedSecurity = DeCryptBool(values[3]);
            databaseConnection2.UserInstance = DeCryptBool(values[4]);
            // A time-out that is not a whole number throws FormatException; one above 32767 throws
            // OverflowException.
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
            // The name and password go into their stored form so that they match the file's values
            // exactly.
            string[] values = UsersFile.FindUser(GetUsersFileName(), EnCryptString(userName), EnCryptString(password));
            if (values == null)
            {
                return false;
            }
            int i = 0;
            // Both helpers share the index i, so every call moves on to the next value. The reads
            // therefore have to stay in the file's order: moving one line shifts every right after
            // it.
            Func<string> next = () => DeCryptString(values[i++]);
            Func<UserAccess> access = () => ConvertToUserAccess(Convert.ToInt16(next()));
            Users2 user = new Users2();
            user.UserName = next(); user.FullName = next(); user.Password = next();
            // Admin is read as a boolean, so any stored text other than "True" leaves the user
            // without administrator rights.
            user.PasswordCriteria = Convert.ToInt16(next()); user.Admin = DeCryptBool(values[i++]);
            // Each right is stored as a number that ConvertToUserAccess turns into a UserAccess.
            // The row holds 44 values in all, and a shorter row throws IndexOutOfRangeException
            // partway through.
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
            // The rights not read here, among them the document, offer, export, e-mail and log
            // settings, keep the Users2 constructor's defaults.
            user.Print = DeCryptBool(values[i++]); user.Settings = DeCryptBool(values[i++]); user.Backup = DeCryptBool(values[i++]);
            // loggedInUser is assigned only once every value has been read, so a row that fails
            // partway through leaves the previous user in place.
            loggedInUser = user;
            EnsureFullRightsForAdmin();
            return true;
        }

        /// <summary>
        /// Creates the form's controls; everything else waits for the first Load.
        /// </summary>
        public StandardList()
        {
            // Builds the controls only; the data and settings come in later, from Load.
            InitializeComponent();
        }
    }
}
