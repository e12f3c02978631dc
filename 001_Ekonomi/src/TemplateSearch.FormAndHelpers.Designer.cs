using System;
using System.IO;
using System.Text;
using System.Management;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.IO.Compression;
using System.Drawing;
using System.Globalization;
using System.Threading;

namespace Ekonomi
{
    public partial class TemplateSearch : Form
    {

        #region Global Classes
        public partial class Currencies
        {
            /// <summary>
            /// New currencies default to two decimals, a suffix placed after the amount, a space as
            /// the divider text and a rounding step of 1.
            /// </summary>
            public Currencies()
            {
                string Nothing = "";
                International = Nothing;
                Name = Nothing;
                Abbreviation = Nothing;
                Suffix = true;
                Decimals = 2;
                Default = false;
                Round = 1D;
                RoundUp = false;
                RoundDown = false;
                Divider = false;
                StringDivider = " ";
                UseInternational = false;
                UseAbbreviation = true;
                Ignore = 0D;
                Redebit = 0D;  
            }
            /// <summary>
            /// Copies every field onto this instance so that existing references to it see the new
            /// values. A null argument throws NullReferenceException.
            /// </summary>
            public void Copy(Currencies copy)
            {
                International = copy.International;
                Name = copy.Name;
                Abbreviation = copy.Abbreviation;
                Suffix = copy.Suffix;
                Decimals = copy.Decimals;
                Default = copy.Default;
                Round = copy.Round;
                RoundUp = copy.RoundUp;
                RoundDown = copy.RoundDown;
                Divider = copy.Divider;
                StringDivider = copy.StringDivider;
                UseInternational = copy.UseInternational;
                UseAbbreviation = copy.UseAbbreviation;
                Ignore = copy.Ignore;
                Redebit = copy.Redebit;  
            }
        }

        private class Vats
        {
            public string Name;
            public float Percentage;

            public Vats()
            {
                Name = "";
                Percentage = 0f;
            }
            public void Copy(Vats copy)
            {
                Name = copy.Name;
                Percentage = copy.Percentage;
            }
        }
        private class PriceGroup
        {
            public string Name;

            public PriceGroup()
            {
                Name = "";
            }
            public void Copy(PriceGroup copy)
            {
                Name = copy.Name;
            }
        }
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
            /// New connections default to Windows authentication, integrated security, a user
            /// instance and a 30-second connect timeout.
            /// </summary>
            public DatabaseConnections()
            {
                string Nothing = "";
                Name = Nothing;
                FileName = Nothing;
                DataSource = Nothing;
                WindowsAuthentication = true;
                Username = Nothing;
                Password = Nothing;
                IntegratedSecurity = true;
                UserInstance = true;
                ConnectTimeOut = 30;
                UseUserForSQLAuth = true;

            }
            public void Copy(DatabaseConnections copy)
            {
                Name = copy.Name;
                FileName = copy.FileName;
                DataSource = copy.DataSource;
                WindowsAuthentication = copy.WindowsAuthentication;
                Username = copy.Username;
                Password = copy.Password;
                IntegratedSecurity = copy.IntegratedSecurity;
                UserInstance = copy.UserInstance;
                ConnectTimeOut = copy.ConnectTimeOut;
                UseUserForSQLAuth = copy.UseUserForSQLAuth;
            }
        }
        private class Countries
        {
            public string Name;
            public string Currency;

            public Countries()
            {
                string Nothing = "";
                Name = Nothing;
                Currency = Nothing;
            }
            public void Copy(Countries copy)
            {
                Name = copy.Name;
                Currency = copy.Currency;
            }
        }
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
                string Nothing = "";
                Name = Nothing;
                Folder = Nothing;
                Frequency = 0;
                Overwrite = false;
                Message = 0;
                Database = false;
                Settings = false;
                Users = false;
                DatabaseNumber = 0;
            }
            public void Copy(Backups copy)
            {
                Name = copy.Name;
                Folder = copy.Folder;
                Frequency = copy.Frequency;
                Overwrite = copy.Overwrite;
                Message = copy.Message;
                Database = copy.Database;
                Settings = copy.Settings;
                Users = copy.Users;
                DatabaseNumber = copy.DatabaseNumber;
            }
        }
        private class Titles
        {
            public string Name;
            public Titles()
            {
                Name = "";
            }
            public void Copy(Titles copy)
            {
                Name = copy.Name;
            }
        }
        private class StandardDiscounts
        {
            public float Percent;

            public StandardDiscounts()
            {
                Percent = 0f;
            }
            public void Copy(StandardDiscounts copy)
            {
                Percent = copy.Percent;
            }
        }
        public class StreamString
        {
            public Stream ioStream;
            public UnicodeEncoding streamEncoding;
            public StreamString(Stream ioStream)
            {
                this.ioStream = ioStream;
                // UnicodeEncoding with no arguments is little-endian UTF-16, and GetBytes writes
                // no byte order mark, so both ends must use this same encoding.
                streamEncoding = new UnicodeEncoding();
            }
            /// <summary>
            /// Reads one string written by WriteString: a two-byte big-endian byte count, then that
            /// many bytes of UTF-16 text.
            /// </summary>
            public string ReadString()
            {
                int len = 0;
                // The high byte comes first, so the prefix bytes 0x01 0x2C give 1 * 256 + 44 = 300
                // bytes, which is 150 UTF-16 characters.
                len = ioStream.ReadByte() * 256;
                len += ioStream.ReadByte();
                var inBuffer = new byte[len];
                int offset = 0, read;
                while (offset < len && (read = ioStream.Read(inBuffer, offset, len - offset)) > 0)
                {
                    offset += read;
                }

                // The byte count, not a character count, sizes the buffer, because each UTF-16
                // code unit takes two bytes.
                return streamEncoding.GetString(inBuffer);
            }
            /// <summary>
            /// Writes the prefix and text in the layout ReadString expects. For "AB", UTF-16 gives
            /// 4 bytes, so the stream receives 0x00 0x04 followed by those 4 bytes.
            /// </summary>
            public int WriteString(string outString)
            {
                byte[] outBuffer = streamEncoding.GetBytes(outString);
                int len = outBuffer.Length;
                // The prefix holds at most 65535, so longer text is cut to that many bytes.
                // Without this cap, len / 256 would overflow the byte cast and the prefix would no
                // longer match the bytes written.
                if (len > UInt16.MaxValue)
                {
                    len = (int)UInt16.MaxValue;
                }
                ioStream.WriteByte((byte)(len / 256));
                ioStream.WriteByte((byte)(len & 255));
                ioStream.Write(outBuffer, 0, len);
                // Flushing after each string sends the prefix and body out together, before any
                // reply is awaited.
                ioStream.Flush();

                // The return value counts the two prefix bytes plus the encoded length before the
                // cap, so "AB" returns 6.
                return outBuffer.Length + 2;
            }
        }
        #endregion
        #region Common Enumerations
        /// <summary>
        /// Each member has an explicit short value, so reordering or inserting members does not
        /// renumber the existing ones.
        /// </summary>
        private enum SqlTransactionType : short
        {
            None               = 0,
            Select             = 1,
            MultiSelect        = 2,
            Update             = 3,
            MultiUpdate        = 4,
            Insert             = 5,
            MultiInsert        = 6,
            Delete             = 7,
            MultiDelete        = 8,
            SelectAndExport    = 9,
            SelectAndPrint     = 10,
        }
        /// <summary>
        /// Like the other enums here, the values are fixed explicitly and stored as short.
        /// </summary>
        public enum Template : short
        {
            Service         = 0,
            Agreement       = 1,
            Fee             = 2,
        }


        public enum UserAccess : short
        {
            None            = 0,
            Limited         = 1,
            Full            = 2,
        }
        #endregion

        public partial class Currencies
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
        /// A date and time as the SQL text and parameters of this form give it: yyyy-MM-dd HH:mm:ss.
        /// Callers hand it a DateTime, boxed or not.
        /// </summary>
        private string ConvertToSqlDateTime(ValueType dateTime)
        {
            return ((DateTime)dateTime).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A date as the SQL text of this form gives it: yyyy-MM-dd.
        /// </summary>
        private string ConvertToSqlDate(DateTime date)
        {
            return date.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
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
        /// Reverses EnCryptBool; anything but "True" (any case) reads as false.
        /// </summary>
        private bool DeCryptBool(string word)
        {
            return string.Equals(DeCryptString(word), "True", StringComparison.OrdinalIgnoreCase);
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

        /// <summary>
        /// Spreads the TCP time-out over the attempts: each new attempt waits this much longer.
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

        private MainDatabaseTables[] mainDatabaseTable;
        public string selectedLanguage;
        private DatabaseConnections databaseConnection2;
        public string strHistorySqlQuery;
        public Currencies[] currency;
        private PriceGroup[] priceGroup;
        private Users2 loggedInUser;
        public string mainDirectory = @"C:\Stockinfo\EconExact\";
        public string strStandard_YourReference;
        public string strStandard_Verification;
        public string strStandard_Ticket;
        public string strStandard_TemplateService;
        public string strStandard_TemplateFee;
        public string strStandard_TemplateAgreement;
        public string strStandard_TableNote;
        public string strStandard_QuestionMessage;
        public string strStandard_Payment;
        public string strStandard_OurReference;
        public string strStandard_OrderService;
        public string strStandard_OrderFee;
        public string strStandard_OrderAgreement;
        public string strStandard_Offer;
        public string strStandard_OCRfile;
        public string strStandard_Message;
        public string strStandard_DocumentCustomer;
        public string strStandard_DocumentCancel;
        public string strStandard_DocumentAgreement;
        public string strStandard_Customer;
        public string strStandard_CreditBill;
        public string strStandard_Company;
        public string strStandard_BillRemind;
        public string strStandard_Bill;
        private string strUpdateFeeDescription = "None";
        public string strStandard_Yes;
        public string strStandard_UnknownFormat;
        public string strStandard_Tickets;
        public string strStandard_ThatMatchesCriteria;
        public string strStandard_TextDocument;
        public string strStandard_Terminated;
        public string strStandard_Template;
        public string strStandard_StoredFileDirectory;
        public string strStandard_StoredFileDatabase;
        public string strStandard_StockTransaction;
        public string strStandard_SearchString;
        public string strStandard_Search;
        public string strStandard_PrintedFile;
        public string strStandard_PrimaryConnection;
        public string strStandard_OrgNr;
        public string strStandard_Order;
        public string strStandard_Offers;
        public string strStandard_Note;
        public string strStandard_None;
        public string strStandard_No;
        public string strStandard_NewName;
        public string strStandard_Files;
        public string strStandard_ErrorMessage;
        public string strStandard_EmailTemplate;
        public string strStandard_Email;
        public string strStandard_DocumentsCustomer;
        public string strStandard_DocumentsCancel;
        public string strStandard_DocumentsAgreement;
        public string strStandard_Documents;
        public string strStandard_Document;
        public string strStandard_CustomerNumber;
        public string strStandard_CustomerName;
        public string strStandard_Custom;
        public string strStandard_CreditBills;
        public string strStandard_CreatedFiles;
        public string strStandard_CouldNotFindAny;
        public string strStandard_CancelConfirm;
        public string strStandard_Bills;
        public string strStandard_BillReminds;
        public string strStandard_All;
        public string strDecimal;
        public string fileNameFileUsers;
		/// <summary>
		/// Returns the largest value in the column as text, or "0" when the table is empty, the
		/// maximum is NULL, or only inactive rows exist with searchOnlyActive set. Returns "" on a
		/// SqlException, so callers can tell a failure from an empty table.
		/// </summary>
		private string GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
		{
			bool true1 = true;
			
			string sqlSelectCommand = "";
			
			if (searchOnlyActive == true1)
			{
				//Set search to only search active records
				sqlSelectCommand = " WHERE Active = 'True'";
			}
			
			SqlConnection myConnection = new SqlConnection();
			myConnection = ConnectToDatabase(databaseConnection2);
			string latestValueString = "";
			
			try
			{
				SqlCommand myCommand = new SqlCommand();
				myCommand.Connection = myConnection;
				myCommand.CommandType = CommandType.Text;
				string query = "";
				// The table and column names are joined straight into the SQL text, so they must
				// be plain identifiers. With searchOnlyActive the filter starts with WHERE,
				// because this query has no other condition to extend.
				query = "SELECT  MAX (" + column + ") as MaxValue FROM " + table + sqlSelectCommand;
				// string.Format treats braces as placeholders, so a table or column name holding
				// '{' or '}' makes this line throw a FormatException.
				myCommand.CommandText = string.Format(query, this.Name);
				myConnection.Open();
				SqlDataReader myReader = myCommand.ExecuteReader();

				// An aggregate without GROUP BY always returns one row, so this branch is taken
				// even on an empty table; the NULL it then reads becomes "" and is turned into "0"
				// below.
				if (myReader.HasRows)
				{
					myReader.Read();
					
					latestValueString = myReader["MaxValue"].ToString();
				}
				else
				{
					latestValueString = "";
				}
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return "";
			}
			finally
			{
				myConnection.Close();
			}

            if (string.IsNullOrEmpty(latestValueString))
            {
                latestValueString = "0";
            }
			return latestValueString;	
		}
        private string GetIntFromString(string @string, bool allowNegative)
        {
            return GetIntFromString(@string, allowNegative, 0);
        }


        private string GetIntFromString(string @string)
        {
            return GetIntFromString(@string, false, 0);
        }


        private string GetIntFromString(string @string, bool allowNegative, long max, long min)////E0241
        {
            bool VERTRUE = true; string strCheckChar; long longVal;
            // A minus sign is accepted only when allowNegative is set or min is negative. It must
            // also be the first character after trimming.
            bool allowEqualNegative; if (min < 0 || allowNegative) { allowEqualNegative = VERTRUE; } else { allowEqualNegative = false; }
            @string = @string.Trim(); string strNumbers = ""; short i;
            for (i = 0; i < @string.Length; i++)
            {
                strCheckChar = @string.Substring(i, 1);
                if (strCheckChar == "0"
                    || strCheckChar == "1"
                    || strCheckChar == "2"
                    || strCheckChar == "3"
                    || strCheckChar == "4"
                    || strCheckChar == "5"
                    || strCheckChar == "6"
                    || strCheckChar == "7"
                    || strCheckChar == "8"
                    || strCheckChar == "9"
                    || (strCheckChar == "-" && allowEqualNegative == VERTRUE && i == 0)
                    )
                {
                    strNumbers = strNumbers + strCheckChar;
                }
            }
            // Clamping and reformatting happen only when a bound is set. With max 0 and min 0 the
            // raw digit string is returned, and it may be empty or have leading zeros.
            if (max > 0 || min < 0)////E0241
            {
                longVal = 0;
                try
                {
                    // An empty or too-long digit string fails to convert, and the value stays 0
                    // before clamping.
                    longVal = Convert.ToInt64(strNumbers);
                }
                catch (Exception)
                {
                }
                // The upper bound is checked first. When only a negative min is set, max stays 0,
                // so every positive value is clamped down to 0.
                if (longVal > max)
                {
                    longVal = max;
                }
                else if (longVal < min)
                {
                    longVal = min;
                }
                strNumbers = longVal.ToString(); ////E0118
            }
            return strNumbers;
        }


        private string GetIntFromString(string @string, bool allowNegative, long max)
        {
            bool VERTRUE = true;
            if (allowNegative == VERTRUE)
            {
                // allowNegative turns max into a symmetric range, so max 500 becomes -500..500.
                return GetIntFromString(@string, VERTRUE, max, -max);
            }
            else
            {
                return GetIntFromString(@string, allowNegative, max, 0);////E0241
            }
        }
        private bool CheckIntString(string @string)
        {
            // Below 12 characters the string must parse as a positive Int64, so "0", negatives and
            // empty text give false.
            if (@string.Length < 12)
            {
                try
                {
                    if (Convert.ToInt64(@string) > 0)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            }
            else
            {
                Int16 iLoops = Convert.ToInt16(@string.Length / 10 + 1); Int16 i;
                // Padding lets the 10-character windows below run past the real end without
                // Substring throwing. Each window must parse as Int64, so signs or spaces inside a
                // window are still accepted there.
                @string = @string + "000000000000000000000";//E0109
                for (i = 0; i < iLoops; i++)
                {
                    string strCompare = @string.Substring(i * 10, 10);
                    try
                    {
                        Convert.ToInt64(strCompare);
                    }
                    catch (Exception)
                    {
                        return false;//E0109 return false if any 10 values are nondigit 
                    }
                }
            }
            return true;
        }
        private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
        {
            // Turns a percent discount into a factor. A discount of 10 gives 0.9.
            discount = (100 - discount) / 100;
            double dblResult;
            // When billIntervallDays is under 1, billIntervall is read as months of a 12-month
            // year. Otherwise days are taken over a 366-day year. For example, 2 units × 3 months
            // × 100 × 0.9 / 12 = 45.
            if (billIntervallDays < 1)
                dblResult = amount * billIntervall * price * discount / 12;//E0236
            else
                dblResult = amount * billIntervallDays * price * discount / 366;//E0236
            // Convert.ToInt64 rounds to even, so the result is kept to two decimals: 12.345
            // becomes 12.34 and 12.355 becomes 12.36.
            return Convert.ToDouble(Convert.ToInt64(dblResult * 100)) / 100;
        }
        public bool useAdvancedFileSettings;
        private DateTime thisProgramVersionDate;
        private short serverTimeOutTcp;
        public string serverDirectory;
        private short serverAttemptsTcp;
        private bool separateOrderNumber;
        public string noteFileFolder;
        private long minimumTicketNumber;
        private long minimumOrderNumber;
        private long minimumFeeNumber;
        private long minimumCustomerNumber;
        private long minimumCreditBillNumber;
        private long minimumBillNumber;
        private long minimumAgreementNumber;
        private bool maxOneBillRemind;
        private short maxBillRemind = 3;
        private int increamentTicketNumber;
        private int increamentOrderNumber;
        private int increamentFeeNumber;
        private int increamentCustomerNumber;
        private int increamentCreditBillNumber;
        private int increamentBillNumber;
        private int increamentAgreementNumber;
        private bool generateCustomerNumber;
        private short feeBillRemind = 0;
        public string customerFileFolder;
        private bool boolUpdateFeeDescription = false;
        private bool boolRebillRees = false;
        private partial class Users2
        {
            public String UserName;
            public String FullName;
            public String Password;
            public Boolean Admin;
            public Int16 PasswordCriteria;

            public UserAccess CustomerRead;
            public UserAccess CustomerSaveNew;
            public UserAccess CustomerSaveChanges;
            public UserAccess CustomerDelete;
            public Int32 CustomerMaxSearchResults;

            public UserAccess TemplateRead;
            public UserAccess TemplateSaveNew;
            public UserAccess TemplateSaveChanges;
            public UserAccess TemplateDelete;

            public UserAccess OrderRead;
            public UserAccess OrderSaveNew;
            public UserAccess OrderSaveChanges;
            public UserAccess OrderDelete;
            public Int32 OrderMaxSearchResults;

            public UserAccess BillRead;
            public UserAccess BillSaveNew;
            public UserAccess BillSaveChanges;
            public UserAccess BillDelete;
            public Int32 BillMaxSearchResults;

            public UserAccess PaymentRead;
            public UserAccess PaymentSaveNew;
            public UserAccess PaymentSaveChanges;
            public UserAccess PaymentDelete;
            public Int32 PaymentMaxSearchResults;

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
            public Int32 DocumentMaxSearchResults;

            public UserAccess OfferRead;
            public UserAccess OfferSaveNew;
            public UserAccess OfferSaveChanges;
            public UserAccess OfferDelete;
            public Int32 OfferMaxSearchResults;

            public Boolean Print;
            public Boolean Settings;
            public Boolean Backup;
            public Boolean BackupRemote;
            public Boolean PrintTemplate;
            public Boolean MassUpdate;
            public Boolean Export;
            public Boolean Email;
            public Boolean ChangePassword;

            public Boolean LogSelect;
            public Boolean LogMultiSelect;
            public Boolean LogUpdate;
            public Boolean LogMultiUpdate;
            public Boolean LogInsert;
            public Boolean LogMultiInsert;
            public Boolean LogDelete;
            public Boolean LogMultiDelete;

            public Boolean LogExport;
            public Boolean LogPrint;
            public Boolean LogEmail;
        }
        /// <summary>
        /// One entry per database table: Name is the table name used in code, and ShowName is the
        /// label shown to the user in the selected language.
        /// </summary>
        public class MainDatabaseTables
        {
            public string Name;
            public string ShowName;
        }
        private string GetDoubleFromString(string @string, bool allowNegative)
        {
            return GetDoubleFromString(@string, allowNegative, 0);
        }


        private string GetDoubleFromString(string @string)
        {
            return GetDoubleFromString(@string, false);
        }


        private string GetDoubleFromString(string @string, bool allowNegative, double max)
        {
            bool VERTRUE = true;
            @string = @string.Trim(); string strBoolVal, strCompare = ""; double dblVal; short i; double dblCompare; bool boolFoundDecimal = false;
            for (i = 0; i < @string.Length; i++)
            {
                strBoolVal = @string.Substring(i, 1);
                if (strBoolVal == "0"
                    || strBoolVal == "1"
                    || strBoolVal == "2"
                    || strBoolVal == "3"
                    || strBoolVal == "4"
                    || strBoolVal == "5"
                    || strBoolVal == "6"
                    || strBoolVal == "7"
                    || strBoolVal == "8"
                    || strBoolVal == "9"
                    || (strBoolVal == "-" && allowNegative == VERTRUE && i == 0)
                    || ((strBoolVal == "," || strBoolVal == ".") && !boolFoundDecimal)
                    )
                {
                    strCompare = strCompare + strBoolVal;
                }
                if (strBoolVal == "," || strBoolVal == ".")
                {
                    boolFoundDecimal = true;
                }
            }
            // A max of 0 means no limit, and the filtered text is returned as typed, which may be
            // empty or hold a trailing separator.
            if (max != 0)
            {
                double dblDecimalTest = 12.34; string strNumber = dblDecimalTest.ToString(); if (strNumber.Contains(",")) { strCompare = strCompare.Replace(".", ","); } else if (strNumber.Contains(".")) { strCompare = strCompare.Replace(",", "."); }////E0176
                dblVal = 0;
                // On a failed parse, such as an empty string or a lone "-", the value stays 0 and
                // is then clamped like any other value.
                try { dblVal = Convert.ToDouble(strCompare); } catch (Exception) { }
                if (dblVal > max) { dblVal = max; }
                // With allowNegative the lower bound mirrors max, so max 100 clamps to the range
                // -100..100. Without it, negatives are raised to 0.
                if (allowNegative == VERTRUE) { dblCompare = -max; if (dblVal < dblCompare) { dblVal = dblCompare; } } else if (!allowNegative && dblVal < 0) { dblVal = 0; }////E0176
                strCompare = dblVal.ToString();////E0118
            }
            return strCompare;
        }
        public string webDirectory;
        public string userDefinedServerKey;
        public System.Windows.Forms.ToolTip toolTipListView;
        public int timeBetweenSaveLoad;
        private string thisProgramVersion;
        public string thisProgramName;
        public string templateDirectory;
        public string tempDirectory;
        public string sqlOrderResults;
        private int serverTimeOutTcpIncrement;
        public string serverPipe;
        public string serverKey;
        public string saveFilePathTextDocument;
        public string saveFilePathOffer;
        public string saveFilePathDocumentCustomer;
        public string saveFilePathDocumentCancel;
        public string saveFilePathDocumentAgreement;
        public string saveFilePathCreditBill;
        public string saveFilePathBillRemind;
        public string saveFilePathBill;
        public string saveFileNameTextDocument;
        public string saveFileNameOffer;
        public string saveFileNameDocumentCustomer;
        public string saveFileNameDocumentCancel;
        public string saveFileNameDocumentAgreement;
        public string saveFileNameCreditBill;
        public string saveFileNameBillRemind;
        public string saveFileNameBill;
        public string resourcesDirectory;
        private bool releaseVersion;
        public readonly Random randNum = new Random();
        public string pdfUserPassword;
        public string pdfTitle;
        public string pdfSubject;
        public string pdfOwnerPassword;
        public string pdfKeywords;
        public string pdfAuthor;
        public int noteFileOption;
        public int maxSaveAttempts;
        public int maxLoadAttempts;
        public int maxConnectionAttempt;
        public string localUserName;
        public string localMachineName;
        public string localIpAddress;
        private short intUnmarkNewDays;
        public string formDirectory;
        public string fileNameFileSettings;
        public string exeDirectory;
        public string emailUsername;
        public string emailSmptServer;
        public string emailPort;
        public string emailPickupDirectoryLocation;
        public string emailPassword;
        public string emailFileName;
        public string databaseDirectory;
        public int customerFileOption;
        public string currentUserPassword;
        public string currentUserName;
        public int currentTcpPort;
        public string currentTcpIPAdress;
        public string currentServer;
        public string currentConnectionName;
        public CultureInfo cultureSql;
        public string cultureName;
        public int connectionAttempt;
        public Color colorSavedText;
        public Color colorInvalidText;
        public Color colorChangedText;
        private bool boolUnmarkNewDays;
        private bool boolUnmarkNewAuto;
        public bool boolTcpClient;
        public bool boolLocalServer;
        public string binDirectory;
        public string backupDirectory;
        public double autoScaleRatioY = 0;
        public double autoScaleRatioX = 0;
        public double autoScaleExtraY = 0;
        public double autoScaleExtraX = 0;
        private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
        {
            FileStream fileStream = null; BinaryWriter binaryWriter; int i = 0;
            // Retries up to maxSaveAttempts times, pausing timeBetweenSaveLoad between tries,
            // because the log file may be held open by another writer. Returns false when every
            // try fails.
            while (i < maxSaveAttempts)
            {
                try
                {
                    fileStream = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);
                    // Each entry is three length-prefixed strings from BinaryWriter. Readers must
                    // read them back in the same order.
                    binaryWriter = new BinaryWriter(fileStream); binaryWriter.Write(dateTime.ToString()); binaryWriter.Write(internalError); binaryWriter.Write(exceptionError); fileStream.Close(); return true;
                }
                catch (Exception) { try { fileStream.Close(); } catch (Exception) { } Thread.Sleep(timeBetweenSaveLoad); }
                i++;
            }
            try { fileStream.Close(); } catch (Exception) { }
            return false;
        }
        public void ProcessStop()//E0238
        {
            this.Cursor = Cursors.Default;
        }
        private string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            int j; string[] newArray; int length = oldArray.Length;
            newArray = new string[length + increase];
            for (j = 0; j < oldArray.Length; j++) { newArray[j] = oldArray[j]; }
            // New slots are filled with "" rather than null, so callers can concatenate or compare
            // them at once.
            for (j = oldArray.Length; j < newArray.Length; j++) { newArray[j] = ""; }
            return newArray;
        }
        private string GetMod11(string number, string multipliers, string charX)//E0055
        {
            int j, intMod11; multipliers = OnlyKeepNumbersInString(multipliers);
            number = OnlyKeepNumbersInString(number);
            if (string.IsNullOrEmpty(number))
            {
                // Returns an empty string when no digits remain. Callers must treat "" as no check
                // digit.
                return "";//E0188 invalid string "OnlyKeepNumbersInString" does not deal with.
            }
            if (multipliers.Length > 0)
            {
                // Doubles the pattern until it is at least as long as the number, so every digit
                // gets a multiplier. "21" doubled reaches "2121..." past the number length.
                for (j = 0; multipliers.Length < number.Length; j++)
                {
                    multipliers = multipliers + multipliers;
                }
            }
            int[] NumberDigit = new Int32[number.Length];
            int[] Multiplier = new Int32[number.Length];
            for (j = 0; j < NumberDigit.Length; j++)
            {
                NumberDigit[j] = 0;
            }
            for (Int16 i = 0; i < number.Length; i++)
            {
                // Digits are stored rightmost first, so multipliers apply starting from the last
                // digit.
                NumberDigit[i] = Convert.ToInt32(number.Substring(number.Length - i - 1, 1));
            }

            Int16 intMultiplier; intMultiplier = 2; intMod11 = 0;
            if (multipliers == "")
            {
                // With no pattern given, the weights cycle 2,3,4,5,6,7 from the right.
                for (Int16 i = 0; i < NumberDigit.Length; i++)
                {
                    intMod11 = NumberDigit[i] * intMultiplier + intMod11;
                    intMultiplier++;
                    if (intMultiplier > 7) { intMultiplier = 2; }
                }
            }
            else
            {
                for (Int16 i = 0; i < NumberDigit.Length; i++)
                {
                    intMod11 = (Convert.ToInt32(multipliers.Substring(i, 1)) * NumberDigit[i]) + intMod11;
                }
            }
            // The fractional part of the sum divided by 11 gives the remainder over 11. For a sum
            // of 25: 25/11 = 2.2727, so the fraction is 0.2727 and the check is 11 - 3 = 8.
            Double dblMod11 = Convert.ToDouble(intMod11) / 11; double dblCheck;
            dblCheck = dblMod11 - Convert.ToDouble(intMod11 / 11);
            // A remainder of 0 gives check digit "0" rather than 11.
            if (dblCheck < 0.001 && dblCheck > -0.001)
            {
                return "0";
            }
            dblCheck = 11 - (dblCheck * 11);
            // A remainder of 1 gives 10, which is not a single digit, so charX is returned in its
            // place.
            if (Convert.ToInt16(dblCheck) == 10)
            {
                return charX;   //E0005 Norwegian identity / other
            }
            else
            {
                return Convert.ToInt16(dblCheck).ToString();
            }
        }


        private string GetMod11(string number, string multipliers) { return GetMod11(number, multipliers, "X"); }//E0055

        private string GetMod11(string number) { return GetMod11(number, "", "X"); }//E0055
        /// <summary>
        /// This builds the Luhn digit to append, so the rightmost given digit gets weight 2, since
        /// it moves one place left once the check digit is added. For example, "7992739871" gives
        /// "3". A sum ending in 0 gives "0", not "10".
        /// </summary>
        string GetLuhn(string strValue)
        {
            int intLen = strValue.Length;
            short number;
            short evenDigit = 0;
            short kontrollsiffer;
            int i;
            short a = 0;
            string temp;

            number = 2;

            //Fjerne bindestreker og mellomrom
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            intLen = strValue.Length;

            for (i = intLen; i > 0; i--)
            {
                try
                {
                    a = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * number);
                }
                catch (Exception ex)
                {
                    return "E";
                }

                if (a > 9)
                {
                    evenDigit = (short)(evenDigit + a - 9);
                }
                else
                {
                    evenDigit = (short)(a + evenDigit);
                }

                number = (short)(number + 1);
                if (number == 3) number = 1;
            }

            temp = Convert.ToString(evenDigit);
            temp = temp.Substring(temp.Length - 1, 1);
            // Ten minus the last digit of the sum, so a last digit of 7 gives 3. 10 is folded to 0
            // below.
            kontrollsiffer = (short)(10 - Convert.ToInt16(temp));
            if (kontrollsiffer == 10) kontrollsiffer = 0;

            return Convert.ToString(kontrollsiffer);
        }
        /// <summary>
        /// For administrators only, this overwrites every stored per-area right with Full and turns
        /// on all feature flags. It must run after the user's rights are loaded, or the loaded
        /// values would replace these. Non-admin users are left unchanged.
        /// </summary>
        private void EnsureFullRightsForAdmin()
        {
            if (this.loggedInUser.Admin == true)
            {
                this.loggedInUser.CustomerRead = UserAccess.Full;
                this.loggedInUser.CustomerSaveNew = UserAccess.Full;
                this.loggedInUser.CustomerSaveChanges = UserAccess.Full;
                this.loggedInUser.CustomerDelete = UserAccess.Full;
                // The search result limits for admins are raised to this same fixed ceiling in
                // every area.
                this.loggedInUser.CustomerMaxSearchResults = 32766;

                this.loggedInUser.TemplateRead = UserAccess.Full;
                this.loggedInUser.TemplateSaveNew = UserAccess.Full;
                this.loggedInUser.TemplateSaveChanges = UserAccess.Full;
                this.loggedInUser.TemplateDelete = UserAccess.Full;

                this.loggedInUser.OrderRead = UserAccess.Full;
                this.loggedInUser.OrderSaveNew = UserAccess.Full;
                this.loggedInUser.OrderSaveChanges = UserAccess.Full;
                this.loggedInUser.OrderDelete = UserAccess.Full;
                this.loggedInUser.OrderMaxSearchResults = 32766;

                this.loggedInUser.BillRead = UserAccess.Full;
                this.loggedInUser.BillSaveNew = UserAccess.Full;
                this.loggedInUser.BillSaveChanges = UserAccess.Full;
                this.loggedInUser.BillDelete = UserAccess.Full;
                this.loggedInUser.BillMaxSearchResults = 32766;

                this.loggedInUser.PaymentRead = UserAccess.Full;
                this.loggedInUser.PaymentSaveNew = UserAccess.Full;
                this.loggedInUser.PaymentSaveChanges = UserAccess.Full;
                this.loggedInUser.PaymentDelete = UserAccess.Full;
                this.loggedInUser.PaymentMaxSearchResults = 32766;

                this.loggedInUser.VerificationRead = UserAccess.Full;
                this.loggedInUser.VerificationSaveNew = UserAccess.Full;
                this.loggedInUser.VerificationSaveChanges = UserAccess.Full;
                this.loggedInUser.VerificationDelete = UserAccess.Full;

                this.loggedInUser.CompanyRead = UserAccess.Full;
                this.loggedInUser.CompanySaveNew = UserAccess.Full;
                this.loggedInUser.CompanySaveChanges = UserAccess.Full;
                this.loggedInUser.CompanyDelete = UserAccess.Full;

                this.loggedInUser.TicketRead = UserAccess.Full;
                this.loggedInUser.TicketSaveNew = UserAccess.Full;
                this.loggedInUser.TicketSaveChanges = UserAccess.Full;
                this.loggedInUser.TicketDelete = UserAccess.Full;

                this.loggedInUser.DocumentRead = UserAccess.Full;
                this.loggedInUser.DocumentSaveNew = UserAccess.Full;
                this.loggedInUser.DocumentSaveChanges = UserAccess.Full;
                this.loggedInUser.DocumentDelete = UserAccess.Full;
                this.loggedInUser.DocumentMaxSearchResults = 32766;

                this.loggedInUser.OfferRead = UserAccess.Full;
                this.loggedInUser.OfferSaveNew = UserAccess.Full;
                this.loggedInUser.OfferSaveChanges = UserAccess.Full;
                this.loggedInUser.OfferDelete = UserAccess.Full;
                this.loggedInUser.OfferMaxSearchResults = 32766;

                this.loggedInUser.Print = true;
                this.loggedInUser.Settings = true;
                this.loggedInUser.Backup = true;
                this.loggedInUser.PrintTemplate = true;
                this.loggedInUser.MassUpdate = true;
                this.loggedInUser.Export = true;
                this.loggedInUser.Email = true;
            }
        }
        /// <summary>
        /// Stored values 0, 1 and 2 map to None, Limited and Full. Any other value is reported and
        /// treated as None.
        /// </summary>
        UserAccess ConvertToUserAccess(short i)
        {
            if (i == (short)0) return UserAccess.None;
            if (i == (short)1) return UserAccess.Limited;
            if (i == (short)2) return UserAccess.Full;
            else MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return UserAccess.None;
        }

        private System.Windows.Forms.Label labelSearch;
        private System.Windows.Forms.TextBox textBoxSearch;
        private System.Windows.Forms.Button buttonSearch;
        private System.Windows.Forms.ListView listViewTemplate;
        private System.Windows.Forms.ColumnHeader columnHeaderNumber;
        private System.Windows.Forms.ColumnHeader columnHeaderName;
        private System.Windows.Forms.ColumnHeader columnHeaderDescription;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        /// <summary>
        /// Set by the main window before it shows the form: which templates to search.
        /// </summary>
        public Template currentTemplate = Template.Service;
        /// <summary>
        /// Read by the main window after the form closes: the id of the chosen template, or "-1"
        /// when none was chosen.
        /// </summary>
        public string returnID = "-1";
        public short showToolTipListView;

        /// <summary>
        /// Creates the form's controls; everything else waits for the form to be shown.
        /// </summary>
        public TemplateSearch()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.labelSearch = new System.Windows.Forms.Label();
            this.textBoxSearch = new System.Windows.Forms.TextBox();
            this.buttonSearch = new System.Windows.Forms.Button();
            this.listViewTemplate = new System.Windows.Forms.ListView();
            this.columnHeaderNumber = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderDescription = new System.Windows.Forms.ColumnHeader();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.labelSearch.Location = new System.Drawing.Point(12, 15);
            this.labelSearch.Name = "labelSearch";
            this.labelSearch.Size = new System.Drawing.Size(80, 20);
            this.textBoxSearch.Location = new System.Drawing.Point(98, 12);
            this.textBoxSearch.Name = "textBoxSearch";
            this.textBoxSearch.Size = new System.Drawing.Size(240, 20);
            this.buttonSearch.Location = new System.Drawing.Point(344, 10);
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Size = new System.Drawing.Size(75, 23);
            this.buttonSearch.Click += new System.EventHandler(this.buttonSearch_Click);
            this.listViewTemplate.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.columnHeaderNumber, this.columnHeaderName, this.columnHeaderDescription });
            this.listViewTemplate.FullRowSelect = true;
            this.listViewTemplate.HideSelection = false;
            this.listViewTemplate.MultiSelect = false;
            this.listViewTemplate.View = System.Windows.Forms.View.Details;
            this.listViewTemplate.Location = new System.Drawing.Point(12, 41);
            this.listViewTemplate.Name = "listViewTemplate";
            this.listViewTemplate.Size = new System.Drawing.Size(407, 200);
            this.listViewTemplate.ItemActivate += new System.EventHandler(this.buttonOK_Click);
            this.columnHeaderNumber.Width = 70;
            this.columnHeaderName.Width = 150;
            this.columnHeaderDescription.Width = 180;
            this.buttonOK.Location = new System.Drawing.Point(263, 250);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            this.buttonCancel.Location = new System.Drawing.Point(344, 250);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            this.ClientSize = new System.Drawing.Size(431, 285);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.labelSearch, this.textBoxSearch, this.buttonSearch, this.listViewTemplate, this.buttonOK, this.buttonCancel });
            this.AcceptButton = this.buttonSearch;
            this.Name = "TemplateSearch";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Activated += new System.EventHandler(this.TemplateSearch_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TemplateSearch_FormClosing);
            this.SetSelectedLanguage("");
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// The texts in the given language ("en"; any other gives the Swedish texts).
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            this.selectedLanguage = selectedLanguage;
            bool en = selectedLanguage == "en";
            this.Text = en ? "Search template" : "Sök mall";
            this.labelSearch.Text = en ? "Search" : "Sök";
            this.buttonSearch.Text = en ? "Search" : "Sök";
            this.columnHeaderNumber.Text = en ? "Number" : "Nummer";
            this.columnHeaderName.Text = en ? "Name" : "Namn";
            this.columnHeaderDescription.Text = en ? "Description" : "Beskrivning";
            this.buttonOK.Text = "OK";
            this.buttonCancel.Text = en ? "Cancel" : "Avbryt";
        }

        /// <summary>
        /// On each showing: nothing chosen yet, the connection and user loaded as the other forms
        /// load them, and every active template of the kind listed.
        /// </summary>
        private void TemplateSearch_Activated(object sender, EventArgs e)
        {
            if (formOpen)
            {
                return;
            }
            formOpen = true;
            returnID = "-1";
            if (!boolLoadFinished)
            {
                boolLoadFinished = true;
                DeclareCommonParameters();
            }
            LoadFileSettings();
            LoadSettings();
            LoadCurrentServer();
            LoadCurrentConnection();
            LoadCurrentUser();
            if (!GetDatabaseFromServer(currentConnectionName) || !LoadUserSettings(currentUserName, currentUserPassword))
            {
                NoConnectionToServerMessage();
                return;
            }
            SearchTemplates();
        }

        private void buttonSearch_Click(object sender, EventArgs e)
        {
            SearchTemplates();
        }

        /// <summary>
        /// Lists the active templates of the current kind whose name or description holds the
        /// search text, by number.
        /// </summary>
        private void SearchTemplates()
        {
            string table = "Template" + currentTemplate.ToString();
            listViewTemplate.Items.Clear();
            SqlConnection connection = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand command = new SqlCommand("SELECT " + table + "ID, Number, Name, Description FROM " + table +
                    " WHERE Active = 'True' AND (Name LIKE @search OR Description LIKE @search) ORDER BY Number", connection);
                command.Parameters.AddWithValue("@search", "%" + textBoxSearch.Text.Trim() + "%");
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    ListViewItem item = new ListViewItem(reader["Number"].ToString());
                    item.SubItems.Add(reader["Name"].ToString());
                    item.SubItems.Add(reader["Description"].ToString());
                    item.Tag = reader[table + "ID"].ToString();
                    listViewTemplate.Items.Add(item);
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// The chosen template becomes returnID and the form closes; with none chosen it stays open.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (listViewTemplate.SelectedItems.Count == 1)
            {
                returnID = (string)listViewTemplate.SelectedItems[0].Tag;
                CloseForm();
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            returnID = "-1";
            CloseForm();
        }

        private void TemplateSearch_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                CloseForm();
            }
        }

        /// <summary>
        /// Closing only hides the form: the main window reads returnID and shows it again later.
        /// </summary>
        private void CloseForm()
        {
            formOpen = false;
            Visible = false;
        }

        private bool formOpen;
        public bool boolLoadFinished = false;
        /// <summary>
        /// Shows the "cannot connect" notice in the selected language. Any code not listed here
        /// falls back to the Swedish text.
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

		// Private Methods (3)

		private bool LoadSettings() {
			// Hämtar information om IP-adress
			localIpAddress = GetInformationIpAddress();

			// Läser senaste inställningsfil.
			BinaryReader stream;
			int version = 0;
			// The current window title is kept so it can be restored whatever the outcome.
			string strText = Text;
			ProcessStart();
			FileStream file = null;
			for (int i = 0; i < maxLoadAttempts; i++) {
				try {
					file = new FileStream(binDirectory + "EEset.bin", FileMode.Open, FileAccess.Read);
					stream = new BinaryReader(file);
					string text = stream.ReadString();
					version = 0;
					// Kollar vilken version
					if (text.Length == 9) {
						// The header is "Settings" plus the version number. A 9-character header
						// such as "Settings7" gives a one-digit version.
						version = Convert.ToInt16(text[8].ToString());
					} else if (text.Length == 10) {
						// A 10-character header such as "Settings20" gives a two-digit version,
						// here 20. Any other header length leaves version at 0, so the file is
						// read as the oldest layout.
						version = Convert.ToInt16(text.Substring(8, 2));
					}

					// Blocks guarded by version <= 14 exist only in older files. SaveSettings no
					// longer writes them, so for newer files these arrays and fields keep whatever
					// values they already had.
					if (version <= 14) {
						try { priceGroup = null; } catch (Exception) { }
						priceGroup = new PriceGroup[5];
						for (int ii = 0; ii < priceGroup.Length; ii++) {
							priceGroup[ii] = new PriceGroup();
							priceGroup[ii].Name = stream.ReadString();
						}
					}

					// The count and the pixels-per-cm value come before the size entries. This
					// matches the write order in SaveSettings, and every read here must follow
					// that order or all later fields shift.
					short numberOfSizes = Convert.ToInt16(stream.ReadString());
					floatPixelPerCm = Convert.ToSingle(stream.ReadString().Replace(',', '.'), CultureInfo.InvariantCulture);
					// Dokumentstorlekar
					try { documentSize = null; } catch (Exception) { }
					// The array is rebuilt at the size stored in the file. A stored count of 0
					// leaves documentSize empty.
					documentSize = new DocumentSize[numberOfSizes];
					for (int ii = 0; ii < documentSize.Length; ii++) {
						documentSize[ii] = new DocumentSize();
					}
					for (int i2 = 0; i2 < numberOfSizes; i2++) {
						documentSize[i2].X = Convert.ToSingle(stream.ReadString().Replace(',', '.'), CultureInfo.InvariantCulture);
						documentSize[i2].Y = Convert.ToSingle(stream.ReadString().Replace(',', '.'), CultureInfo.InvariantCulture);
						documentSize[i2].Name = stream.ReadString();
						// Both dimensions are clamped to the range 1 to 99. A stored 150 becomes
						// 99, and a stored 0.5 becomes 1.
						if (documentSize[i2].X > 99) {
							documentSize[i2].X = 99;
						}
						if (documentSize[i2].X < 1) {
							documentSize[i2].X = 1;
						}
						if (documentSize[i2].Y > 99) {
							documentSize[i2].Y = 99;
						}
						if (documentSize[i2].Y < 1) {
							documentSize[i2].Y = 1;
						}
					}

					if (version <= 14) {
						short numberOfTerms = Convert.ToInt16(stream.ReadString());
						try { term = null; } catch (Exception) { }
						term = new Terms[numberOfTerms];
						for (int ii = 0; ii < term.Length; ii++) {
							term[ii] = new Terms();
						}
						for (int i3 = 0; i3 < numberOfTerms; i3++) {
							term[i3].Name = stream.ReadString();
							term[i3].Days = Convert.ToInt16(stream.ReadString());
						}

						if (version <= 14) {
							short units = Convert.ToInt16(stream.ReadString());
							try { unit = null; } catch (Exception) { }
							unit = new Units[units];
							for (int ii = 0; ii < unit.Length; ii++) {
								unit[ii] = new Units();
							}
							for (int i9 = 0; i9 < units; i9++) {
								unit[i9].Name = stream.ReadString();
								unit[i9].Abbreviation = stream.ReadString();
							}
						}
					}

					// This currency block is read only for files up to version 13. Inside it, the
					// rounding fields need version 10 or later and Default needs version 11 or
					// later.
					if (version <= 13) {
						// Valuta
						short numberOfCurr = Convert.ToInt16(stream.ReadString());
						try { currency = null; } catch (Exception) { }
						currency = new Currencies[numberOfCurr];
						for (int ii = 0; ii < currency.Length; ii++) {
							currency[ii] = new Currencies();
						}
						for (int i3 = 0; i3 < numberOfCurr; i3++) {
							currency[i3].International = stream.ReadString();
							currency[i3].Name = stream.ReadString();
							currency[i3].Abbreviation = stream.ReadString();
							currency[i3].Suffix = Convert.ToBoolean(stream.ReadString());
							currency[i3].Decimals = Convert.ToInt16(stream.ReadString());
							currency[i3].Round = Convert.ToDouble(stream.ReadString());
							currency[i3].Divider = Convert.ToBoolean(stream.ReadString());
							currency[i3].StringDivider = stream.ReadString();
							currency[i3].UseInternational = Convert.ToBoolean(stream.ReadString());
							currency[i3].UseAbbreviation = Convert.ToBoolean(stream.ReadString());
							currency[i3].Ignore = Convert.ToDouble(stream.ReadString());
							currency[i3].Redebit = Convert.ToDouble(stream.ReadString());
							// The older layout carried fewer fields per currency, so these reads
							// must stay inside their version guard or the stream falls out of
							// step.
							if (version >= 10) {
								currency[i3].RoundUp = Convert.ToBoolean(stream.ReadString());
								currency[i3].RoundDown = Convert.ToBoolean(stream.ReadString());
							}
							if (version >= 11) {
								currency[i3].Default = Convert.ToBoolean(stream.ReadString());
							}
						}
					}

					if (version <= 14) {
						// Momssatser
						short numberOfVats = Convert.ToInt16(stream.ReadString());
						try { vat = null; } catch (Exception) { }
						vat = new Vats[numberOfVats];
						for (int ii = 0; ii < vat.Length; ii++) {
							vat[ii] = new Vats();
						}
						for (int i3 = 0; i3 < numberOfVats; i3++) {
							vat[i3].Name = stream.ReadString();
							vat[i3].Percentage = Convert.ToSingle(stream.ReadString());
						}

						if (version <= 14) {
							short numberOfFeeTexts = Convert.ToInt16(stream.ReadString());
							try { country = null; } catch (Exception) { }
							country = new Countries[numberOfFeeTexts];
							for (int ii = 0; ii < country.Length; ii++) {
								country[ii] = new Countries();
							}
							for (int i3 = 0; i3 < numberOfFeeTexts; i3++) {
								country[i3].Name = stream.ReadString();
								country[i3].Currency = stream.ReadString();
							}

							if (version <= 14) {
								short numberOfTitles = Convert.ToInt16(stream.ReadString());
								try { title = null; } catch (Exception) { }
								title = new Titles[numberOfTitles];
								for (int ii = 0; ii < title.Length; ii++) {
									title[ii] = new Titles();
								}
								for (int i3 = 0; i3 < numberOfTitles; i3++) {
									title[i3].Name = stream.ReadString();
								}
							}
						}
					}

					// Betalare
					boolMessageValidate = Convert.ToBoolean(stream.ReadString());
					boolMessageDelete = Convert.ToBoolean(stream.ReadString());
					boolMessageHelp = Convert.ToBoolean(stream.ReadString());
					searchMaxResults = Convert.ToInt16(stream.ReadString());

					// Nummer & OCR
					if (version <= 14) {
						minimumOrderNumber = Convert.ToInt32(stream.ReadString());
						separateOrderNumber = Convert.ToBoolean(stream.ReadString());
						increamentOrderNumber = Convert.ToInt32(stream.ReadString());
						minimumTicketNumber = Convert.ToInt32(stream.ReadString());
						increamentTicketNumber = Convert.ToInt32(stream.ReadString());
						minimumAgreementNumber = Convert.ToInt32(stream.ReadString());
						increamentAgreementNumber = Convert.ToInt32(stream.ReadString());
						minimumCustomerNumber = Convert.ToInt32(stream.ReadString());
						increamentCustomerNumber = Convert.ToInt32(stream.ReadString());
						generateCustomerNumber = Convert.ToBoolean(stream.ReadString());
						minimumBillNumber = Convert.ToInt32(stream.ReadString());
						increamentBillNumber = Convert.ToInt32(stream.ReadString());
						minimumCreditBillNumber = Convert.ToInt32(stream.ReadString());
						increamentCreditBillNumber = Convert.ToInt32(stream.ReadString());
						minimumFeeNumber = Convert.ToInt32(stream.ReadString());
						increamentFeeNumber = Convert.ToInt32(stream.ReadString());
						ocrUse = Convert.ToBoolean(stream.ReadString());
						ocrCustomerNumber = Convert.ToBoolean(stream.ReadString());
						ocrBillNumber = Convert.ToBoolean(stream.ReadString());
						ocrOrganisationNumber = Convert.ToBoolean(stream.ReadString());
						ocrCustomerNumberOrder = Convert.ToInt16(stream.ReadString());
						ocrBillNumberOrder = Convert.ToInt16(stream.ReadString());
						ocrOrganisationNumberOrder = Convert.ToInt16(stream.ReadString());
						maximumOcrNumber = Convert.ToInt16(stream.ReadString());
						minimumOcrNumber = Convert.ToInt16(stream.ReadString());
						fillOcrNumber = stream.ReadString();
						// Påminnelser & Rekvisitions
						maxBillRemind = Convert.ToInt16(stream.ReadString());
						feeBillRemind = Convert.ToInt16(stream.ReadString());
						maxOneBillRemind = Convert.ToBoolean(stream.ReadString());
						boolRebillRees = Convert.ToBoolean(stream.ReadString());
						boolUpdateFeeDescription = Convert.ToBoolean(stream.ReadString());
						strUpdateFeeDescription = stream.ReadString();
						// Rabatt
						short numberOfDiscounts = Convert.ToInt16(stream.ReadString());
						try { standardDiscount = null; } catch (Exception) { }
						standardDiscount = new StandardDiscounts[numberOfDiscounts];
						for (int ii = 0; ii < standardDiscount.Length; ii++) {
							standardDiscount[ii] = new StandardDiscounts();
						}
						for (int i2 = 0; i2 < numberOfDiscounts; i2++) {
							standardDiscount[i2].Percent = Convert.ToSingle(stream.ReadString());
						}
					}

					// Spara Faktura mm
					saveFileAuto = Convert.ToBoolean(stream.ReadString());
					saveFileResolution = Convert.ToInt16(stream.ReadString());
					saveFileBit = Convert.ToInt16(stream.ReadString());
					saveFileFormat = stream.ReadString();
					saveFileTransparent = Convert.ToBoolean(stream.ReadString());
					saveFileNameBill = stream.ReadString();
					saveFileNameBillRemind = stream.ReadString();
					saveFileNameCreditBill = stream.ReadString();
					saveFilePathBill = stream.ReadString();
					saveFilePathBillRemind = stream.ReadString();
					saveFilePathCreditBill = stream.ReadString();
					if (version >= 2) {
						saveFileNameDocumentCustomer = stream.ReadString();
						saveFileNameDocumentAgreement = stream.ReadString();
						saveFileNameDocumentCancel = stream.ReadString();
						saveFilePathDocumentCustomer = stream.ReadString();
						saveFilePathDocumentAgreement = stream.ReadString();
						saveFilePathDocumentCancel = stream.ReadString();
					}
					if (version >= 3) {
						saveFileBillPrintDate = Convert.ToBoolean(stream.ReadString());
						saveFileBillRemindPrintDate = Convert.ToBoolean(stream.ReadString());
						saveFileCreditBillPrintDate = Convert.ToBoolean(stream.ReadString());
						saveFileDocumentCustomerPrintDate = Convert.ToBoolean(stream.ReadString());
						saveFileDocumentAgreementPrintDate = Convert.ToBoolean(stream.ReadString());
						saveFileDocumentCancelPrintDate = Convert.ToBoolean(stream.ReadString());
						saveFileBillDocumentDate = Convert.ToBoolean(stream.ReadString());
						saveFileBillRemindDocumentDate = Convert.ToBoolean(stream.ReadString());
						saveFileCreditBillDocumentDate = Convert.ToBoolean(stream.ReadString());
						saveFileDocumentCustomerDocumentDate = Convert.ToBoolean(stream.ReadString());
						saveFileDocumentAgreementDocumentDate = Convert.ToBoolean(stream.ReadString());
						saveFileDocumentCancelDocumentDate = Convert.ToBoolean(stream.ReadString());
					}
					if (version >= 13) {
						saveFileNameOffer = stream.ReadString();
						saveFilePathOffer = stream.ReadString();
						saveFileOfferPrintDate = Convert.ToBoolean(stream.ReadString());
						saveFileOfferDocumentDate = Convert.ToBoolean(stream.ReadString());
					}

					// Avancerad Sökning, Okläggor & Optimera rutinerna.
					boolOptimizePerformance = Convert.ToBoolean(stream.ReadString());
					boolAdvancedSearchAuto = Convert.ToBoolean(stream.ReadString());
					boolAdvancedSearchOpen = Convert.ToBoolean(stream.ReadString());
					boolUnmarkNewAuto = Convert.ToBoolean(stream.ReadString());
					boolUnmarkNewDays = Convert.ToBoolean(stream.ReadString());
					intUnmarkNewDays = Convert.ToInt16(stream.ReadString());
					if (version >= 4) {
						boolIncludeAllSubstrings = Convert.ToBoolean(stream.ReadString());
					}

					// Utseende & Sök historik
					maxDropDown = Convert.ToInt16(stream.ReadString());
					fillCustomerComboBoxes = Convert.ToBoolean(stream.ReadString());
					customerSearchHistory = Convert.ToInt16(stream.ReadString());

					// Automatiska Treideringsavtal
					if (version >= 3) {
						boolInsertDocumentAgreement = Convert.ToBoolean(stream.ReadString());
						boolInsertDocumentAgreementAsk = Convert.ToBoolean(stream.ReadString());
						boolInsertDocumentCancel = Convert.ToBoolean(stream.ReadString());
						boolInsertDocumentCancelAsk = Convert.ToBoolean(stream.ReadString());
					}
					// PDF info
					if (version >= 4) {
						pdfTitle = stream.ReadString();
						pdfAuthor = stream.ReadString();
						pdfSubject = stream.ReadString();
						pdfKeywords = stream.ReadString();
						pdfSecurityBill = Convert.ToBoolean(stream.ReadString());
						pdfSecurityBillRemind = Convert.ToBoolean(stream.ReadString());
						pdfSecurityCreditBill = Convert.ToBoolean(stream.ReadString());
						pdfSecurityDocumentAgreement = Convert.ToBoolean(stream.ReadString());
						pdfSecurityDocumentCustomer = Convert.ToBoolean(stream.ReadString());
						pdfSecurityDocumentCancel = Convert.ToBoolean(stream.ReadString());
						pdfUserPassword = stream.ReadString();
						pdfOwnerPassword = stream.ReadString();
						pdfEncrypted40Bit = Convert.ToBoolean(stream.ReadString());
						pdfPermitAccessibilityExtractContent = Convert.ToBoolean(stream.ReadString());
						pdfPermitAnnotations = Convert.ToBoolean(stream.ReadString());
						pdfPermitAssembleDocument = Convert.ToBoolean(stream.ReadString());
						pdfPermitExtractContent = Convert.ToBoolean(stream.ReadString());
						pdfPermitFormsFill = Convert.ToBoolean(stream.ReadString());
						pdfPermitFullQualityPrint = Convert.ToBoolean(stream.ReadString());
						pdfPermitModifyDocument = Convert.ToBoolean(stream.ReadString());
						pdfPermitPrint = Convert.ToBoolean(stream.ReadString());
					}
					if (version >= 6) {
						string strTemp = stream.ReadString();
						// Only "ASC", "DESC" or an empty string is kept. Any other stored text
						// becomes the empty string.
						sqlOrderResults = strTemp;
						if (strTemp != "ASC" && sqlOrderResults != "DESC" && sqlOrderResults != "") {
							sqlOrderResults = "";
						}
					}
					// E-Post
					if (version >= 7) {
						emailSmptServer = stream.ReadString();
						emailPort = stream.ReadString();
						emailTimeOut = Convert.ToInt16(stream.ReadString());
						emailPickupDirectoryLocation = stream.ReadString();
						emailSpecifiedPickupDirectory = Convert.ToBoolean(stream.ReadString());
						emailFileName = stream.ReadString();
					}
					// E-Post
					if (version >= 9) {
						emailWait = Convert.ToInt16(stream.ReadString());
						emailMax = Convert.ToInt16(stream.ReadString());
					}
					// E-Post
					if (version >= 16) {
						emailPreventSleepMode = Convert.ToBoolean(stream.ReadString());
					}
					// E-Post
					if (version >= 17) {
						// The stored credentials pass through DeCryptString, mirroring
						// EnCryptString in SaveSettings. This applies only to version 17 or later.
						emailUsername = DeCryptString(stream.ReadString());
						emailPassword = DeCryptString(stream.ReadString());
						emailSsl = Convert.ToBoolean(stream.ReadString());
					}
					// Språk & Kodsida
					if (version >= 8) {
						cultureName = stream.ReadString();
						encodingCodePage = Convert.ToInt32(stream.ReadString());
					}

					// Maximalt antal träffar i uppdateringslistan
					if (version >= 12) {
						intUpdateCurrentListMax = Convert.ToInt32(stream.ReadString());
					}

					if (version >= 18) {
						saveFileNameTextDocument = stream.ReadString();
						saveFilePathTextDocument = stream.ReadString();
						saveFileDateTextDocument = Convert.ToBoolean(stream.ReadString());
					}

					if (version >= 19) {
						customerSuggestCity = Convert.ToBoolean(stream.ReadString());
						customerAddCitiesCapital = Convert.ToBoolean(stream.ReadString());
						customerAddCities = Convert.ToBoolean(stream.ReadString());
					} else {
						customerSuggestCity = true;
						customerAddCitiesCapital = false;
						customerAddCities = false;
					}

					if (version >= 20) {
						customerSuggestCountry = Convert.ToBoolean(stream.ReadString());
					} else {
						customerSuggestCountry = true;
					}

					// Kontrollerar Timeout
					if (emailTimeOut < 1 || emailTimeOut > 9999) {
						emailTimeOut = 1;
					}
					if (emailWait < 1 || emailWait > 9999) {
						emailWait = 1;
					}
					if (emailMax < 1 || emailMax > 9999) {
						emailMax = 1;
					}
					file.Close();
					// The window title saved in strText is put back on success.
					Text = strText;
					return true;
				} catch (Exception exc) {
					// The file is null when the FileStream constructor itself threw, so the close
					// is wrapped to ignore that case.
					try { file.Close(); } catch (Exception) { }
					// A missing file ends loading at once with false. Other errors, such as a
					// locked file or a value that does not parse, wait and retry up to
					// maxLoadAttempts times.
					if (exc is FileNotFoundException) {
						return false;
					}
					Thread.Sleep((int)timeBetweenSaveLoad);
				} finally {
					ProcessStop();
				}
			}
			// All attempts failed. The title is restored and the caller gets false.
			Text = strText;
			return false;
		}
        private bool LoadFileSettings()
        {
            return true;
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
        private Boolean LoadCurrentServer()
        {
            // With licenseType 11, fixed local-server settings are applied and SI.bin is never
            // read. currentServer and the TCP address and port keep whatever values they already
            // had.
            if (licenseType == 11)
            {
                this.boolLocalServer = true;
                this.serverTimeOut = 20;
                this.userDefinedServerKey = "SERVER_KEY_PLACEHOLDER";
                this.boolTcpClient = false;
                return true;
            }

            // ProcessStart is only reached on the file path, so the early return above does no
            // cursor handling.
            ProcessStart();

            int i = 0;
            int j = 5;
            while (i < j)
            {
                FileStream fileStream = null;
                try
                {
                    using (fileStream = new FileStream(serverDirectory + "SI.bin", FileMode.Open, FileAccess.Read))
                    {
                        BinaryReader br = new BinaryReader(fileStream);
                        // The fields are read in exactly the order SaveCurrentServer writes them.
                        // Any change to one side must be made on the other.
                        this.boolLocalServer = DeCryptBool(br.ReadString());

                        // MUST ensure that only the correct serial number can use the local server
                        if (licenseType == 11)
                        {
                            this.boolLocalServer = true;
                        }

                        this.currentServer = DeCryptString(br.ReadString());
                        // Convert.ToInt16 throws FormatException or OverflowException on bad text.
                        // That exception is caught below, logged, and retried like a file lock.
                        this.serverTimeOut = Convert.ToInt16(DeCryptString(br.ReadString()));
                        this.userDefinedServerKey = DeCryptString(br.ReadString());
                        
                        this.boolTcpClient = DeCryptBool(br.ReadString());
                        this.currentTcpIPAdress = DeCryptString(br.ReadString());
                        this.currentTcpPort = Convert.ToInt32(DeCryptString(br.ReadString()));
                        this.serverTimeOutTcp = Convert.ToInt16(DeCryptString(br.ReadString()));
                        this.serverAttemptsTcp = Convert.ToInt16(DeCryptString(br.ReadString()));
                        fileStream.Close();
                    }
                    // The TCP timeout increment is derived from the freshly loaded values. It must
                    // run after the reads, not before them.
                    CalculateServerTimeOutTcpIncrement();
                    return true;
                }
                catch (Exception ex)
                {
                    // Unlike the other loaders, every failed attempt is logged here, including the
                    // missing-file case. A final summary entry is also written after 5 failed
                    // attempts.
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
        /// This mirrors LoadCurrentUser for CI.tmp. A missing file returns false without retrying,
        /// and other errors are retried 5 times, 500 ms apart.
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

        private DocumentSize[] documentSize;
        private Vats[] vat;
        private Units[] unit;
        private Terms[] term;
        private Countries[] country;
        private Titles[] title;
        private StandardDiscounts[] standardDiscount;
        private short emailWait;
        private short emailTimeOut;
        private short emailMax;
        public void ProcessStart()//E0238
        {
            this.Cursor = Cursors.WaitCursor;
        }
        private short serverTimeOut = 300;
        public short licenseType = 0;
        public bool customerSuggestCountry;
        public bool customerSuggestCity;
        public bool customerAddCitiesCapital;
        public bool customerAddCities;
        private class DocumentSize
        {
            public double X;
            public double Y;
            public String Name;

            public DocumentSize()
            {
                X = 0.0;
                Y = 0.0;
                Name = "";
            }

            public void Copy(DocumentSize copy)
            {
                X = copy.X;
                Y = copy.Y;
                Name = copy.Name;
            }
        }
        private short searchMaxResults;
        private bool saveFileTransparent;
        private short saveFileResolution;
        private bool saveFileOfferPrintDate;
        private bool saveFileOfferDocumentDate;
        private string saveFileFormat;
        private bool saveFileDocumentCustomerPrintDate;
        private bool saveFileDocumentCustomerDocumentDate;
        private bool saveFileDocumentCancelPrintDate;
        private bool saveFileDocumentCancelDocumentDate;
        private bool saveFileDocumentAgreementPrintDate;
        private bool saveFileDocumentAgreementDocumentDate;
        public bool saveFileDateTextDocument;
        private bool saveFileCreditBillPrintDate;
        private bool saveFileCreditBillDocumentDate;
        private short saveFileBit;
        private bool saveFileBillRemindPrintDate;
        private bool saveFileBillRemindDocumentDate;
        private bool saveFileBillPrintDate;
        private bool saveFileBillDocumentDate;
        private bool saveFileAuto;
        private bool pdfSecurityDocumentCustomer;
        private bool pdfSecurityDocumentCancel;
        private bool pdfSecurityDocumentAgreement;
        private bool pdfSecurityCreditBill;
        private bool pdfSecurityBillRemind;
        private bool pdfSecurityBill;
        private bool pdfPermitPrint;
        private bool pdfPermitModifyDocument;
        private bool pdfPermitFullQualityPrint;
        private bool pdfPermitFormsFill;
        private bool pdfPermitExtractContent;
        private bool pdfPermitAssembleDocument;
        private bool pdfPermitAnnotations;
        private bool pdfPermitAccessibilityExtractContent;
        private bool pdfEncrypted40Bit;
        private bool ocrUse = false;
        private short ocrOrganisationNumberOrder = 2;
        private bool ocrOrganisationNumber = false;
        private short ocrCustomerNumberOrder = 1;
        private bool ocrCustomerNumber = false;
        private short ocrBillNumberOrder = 2;
        private bool ocrBillNumber = true;
        private short minimumOcrNumber = 11;
        private short maximumOcrNumber = 11;
        private short maxDropDown;
        public int intUpdateCurrentListMax;
        private float floatPixelPerCm;
        private string fillOcrNumber = "Left";
        private bool fillCustomerComboBoxes;
        public int encodingCodePage;
        private bool emailSsl;
        private bool emailSpecifiedPickupDirectory;
        private bool emailPreventSleepMode;
        public int customerSearchHistory;
        private bool boolOptimizePerformance;
        private bool boolMessageValidate;
        private bool boolMessageHelp;
        private bool boolMessageDelete;
        private bool boolInsertDocumentCancelAsk;
        private bool boolInsertDocumentCancel;
        private bool boolInsertDocumentAgreementAsk;
        private bool boolInsertDocumentAgreement;
        private bool boolIncludeAllSubstrings;
        private bool boolAdvancedSearchOpen;
        private bool boolAdvancedSearchAuto;
        private string GetInformationIpAddress()//E0004
        {
            // GetHostName failures are logged and give "". GetHostEntry on the next line is not
            // guarded.
            string strIpHost = ""; try { strIpHost = System.Net.Dns.GetHostName(); } catch (Exception ex) { DateTime dttLogDateTime = DateTime.Now; SaveErrorLogEntry(dttLogDateTime, "Exception on System::Net::Dns::GetHostName()", ex.Message); return ""; }//E0052
            System.Net.IPHostEntry ipHostEntry = System.Net.Dns.GetHostEntry(strIpHost); string strAddress, strWords, strIp; string[] Words, strIpAddress = new string[4]; short i;
            for (i = 0; i < ipHostEntry.AddressList.Length; i++)
            {
                strAddress = ipHostEntry.AddressList[i].ToString();
                // Any loopback entry ends the search at once with "", even if a later entry holds
                // a usable IPv4 address.
                if (strAddress == "127.0.0.1")//E0188 Ignores 127.0.0.1
                {
                    return "";//E0188 Ignores 127.0.0.1
                }
                strWords = strAddress.Replace(".", " ");
                // Only entries with four dot-separated parts and numeric pieces of up to three
                // digits are treated as IPv4. IPv6 entries are skipped.
                if (CountWords(strWords) == 4)
                {
                    Words = GetWords(strWords);
                    if (Words[0].Length < 4 && Words[1].Length < 4 && Words[2].Length < 4 && Words[3].Length < 4)
                    {
                        try
                        {
                            if (Convert.ToInt16(Words[0]) < 1000 && Convert.ToInt16(Words[1]) < 1000 && Convert.ToInt16(Words[2]) < 1000 && Convert.ToInt16(Words[3]) < 1000)
                            {
                                strIp = strAddress; return strIp;
                            }
                        }
                        catch (Exception) { }
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Each record type here follows the same pattern. The constructor gives every string a
        /// non-null starting value, and Copy overwrites each field from another instance of the
        /// same type. When a field is added, both the constructor and Copy must be updated.
        /// </summary>
        private class Units
        {
            public string Name;
            public string Abbreviation;

            public Units()
            {
                Name = "";
                Abbreviation = "";
            }
            public void Copy(Units copy)
            {
                Name = copy.Name;
                Abbreviation = copy.Abbreviation;
            }
        }
        private class Terms
        {
            /// <summary>
            /// A short, so Days can hold at most 32767.
            /// </summary>
            public short Days;
            public string Name;

            public Terms()
            {
                Days = 0;
                Name = "";
            }
            public void Copy(Terms copy)
            {
                Days = copy.Days;
                Name = copy.Name;
            }
        }

        /// <summary>
        /// The result length always equals CountWords for the same divider. Entries are
        /// trimmed.
        /// </summary>
        string[] GetWords(string phrase, string divider)
        {
            phrase = phrase.Trim();

            string[] result;
            int i;
            int start;
            int count;
            int index;
            int j;
            short wordCount;

            wordCount = (short)CountWords(phrase, divider);
            if (wordCount == 0)
            {
                string[] tempResult;

                tempResult = new string[1];
                tempResult[0] = "";

                return tempResult;
            }
            result = new string[wordCount];
            for (j = 0; j < result.Length; j++)
            {
                result[j] = "";
            }

            count = -1;
            start = 0;
            index = 0;
            for (i = 0; i < phrase.Length; i++)
            {
                count++;

                if (phrase.Substring(i, 1).Contains(divider))
                {
                    if (count >= 0)
                    {
                        result[index] = phrase.Substring(start, count);
                        result[index] = result[index].Trim();
                        index++;
                    }
                    // Once every slot is filled, the split stops so that the index cannot run past
                    // the array.
                    if (index == CountWords(phrase, divider)) return result;
                    start = i + 1;
                    count = -1;
                }
            }
            if (phrase.Length > 0)
            {
                result[index] = phrase.Substring(start, count + 1).Trim();
            }

            return result;
        }


        /// <summary>
        /// An empty or blank phrase gives an empty array instead of one empty string.
        /// </summary>
        string[] GetWords(string phrase)
        {
            phrase = phrase.Trim();

            if (phrase == "") return new string[0];

            string[] result;
            int i;
            int start;
            int count;
            int index;

            result = new string[CountWords(phrase)];

            count = 0;
            start = 0;
            index = 0;
            for (i = 1; i < phrase.Length; i++)
            {
                count++;
                if (phrase.Substring(i, 1).Contains(" "))
                {
                    if (count != 0)
                    {
                        result[index] = phrase.Substring(start, count);
                        index++;
                    }
                    if (index == CountWords(phrase)) return result;
                    start = i + 1;
                    count = -1;
                }
            }
            result[index] = phrase.Substring(start, count + 1);
            Array.Resize(ref result, index + 1);

            return result;
        }
        /// <summary>
        /// This counts dividers plus one, so an empty phrase still counts as one word and
        /// consecutive dividers count as empty words.
        /// </summary>
        int CountWords(string phrase, string divider)
        {
            phrase = phrase.Trim();

            int i;
            int len = phrase.Length;
            int count;

            count = 0;
            for (i = 0; i < len; i++)
            {
                if (phrase.Substring(i, 1) == divider)
                {
                    count++;
                }
            }

            return count + 1;
        }


        /// <summary>
        /// Runs of spaces count as extra words here, so the result can be larger than the number of
        /// non-empty words.
        /// </summary>
        int CountWords(string phrase)
        {
            phrase = phrase.Trim();

            if (phrase == "") return 0;

            int i;
            int len = phrase.Length;
            int count;

            count = 0;
            for (i = 0; i < len; i++)
            {
                if (phrase.Substring(i, 1) == " ")
                {
                    count++;
                }
            }

            return count + 1;
        }
    }

}
