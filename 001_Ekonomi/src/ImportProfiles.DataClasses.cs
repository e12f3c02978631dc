/*
 * Holds the ImportProfiles form's nested data types and its helpers for the settings, users and
 * server files. The small record classes start with empty or zero fields and offer a Copy that
 * overwrites their fields from another instance. Profile also keeps two parallel int arrays, which
 * CreateDataTables, AddDataTable and DeleteDataTable resize together. StreamString frames each
 * string on a stream as a two-byte length followed by UTF-16 bytes. The form methods read the
 * current user, server and connection from small files, retrying up to five times, and look users
 * and connections up in the server's users file. Other helpers format prices and show messages in
 * the chosen language.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Globalization;
using System.Data.SqlClient;
using System.IO;
using System.Threading;
namespace Ekonomi
{
	public partial class ImportProfiles : Form
	{
		/// <summary>
		/// Members number from 0 at None in declaration order and are stored as short, so inserting
		/// or reordering a member changes the number of every member after it.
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
		public enum UserAccess : short
		{
			None,
			Limited,
			Full
		}

		/// <summary>
		/// Used as Tables.DataType. As with the other enums here, the numbers follow declaration
		/// order from None = 0.
		/// </summary>
		public enum DataTypes : short
		{
			None,
			Int16,
			Int32,
			Int64,
			Double,
			String,
			MultiString,
			Date,
			Boolean,
			ID
		}

		private partial class DatabaseConnections
		{
			/// <summary>
			/// Overwrites this connection's listed fields with those of copy. Strings are
			/// immutable, so sharing the same string objects keeps the two connections independent.
			/// </summary>
			public void Copy(DatabaseConnections copy)
			{
				Name = copy.Name;
				FileName = copy.FileName;
				DataSource = copy.DataSource;
				WindowsAuthentication = copy.WindowsAuthentication;
				Username = copy.Username;
				this.Password = copy.Password;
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
			/// <summary>
			/// Both fields start as empty strings rather than null.
			/// </summary>
			public Countries()
			{
				string text = "";
				Name = text;
				Currency = text;
			}
			public void Copy(Countries copy)
			{
				Name = copy.Name;
				Currency = copy.Currency;
			}
		}

		/// <summary>
		/// The constructor leaves name and folder empty and every other field zero or false. Copy
		/// takes over all nine fields.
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
				string text = "";
				Name = text;
				Folder = text;
				Frequency = 0;
				Overwrite = false;
				Message = 0;
				Database = false;
				this.Settings = false;
				this.Users = false;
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
				this.Settings = copy.Settings;
				this.Users = copy.Users;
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

		/// <summary>
		/// Percent is a float that starts at 0, and Copy takes it over unchanged.
		/// </summary>
		private class StandardDiscounts
		{
			public float Percent;
			public StandardDiscounts()
			{
				Percent = 0;
			}
			public void Copy(StandardDiscounts copy)
			{
				Percent = copy.Percent;
			}
		}

		// Defines the data protocol for reading and writing strings on our stream
		public class StreamString
		{
			/// <summary>
			/// StreamString only reads and writes this stream and never opens or closes it. Every
			/// write flushes it.
			/// </summary>
			public System.IO.Stream ioStream;
			/// <summary>
			/// UTF-16 little-endian. GetBytes adds no byte-order mark, so each UTF-16 code unit of
			/// the text takes exactly two bytes.
			/// </summary>
			public System.Text.UnicodeEncoding streamEncoding;

			public StreamString(System.IO.Stream ioStream)
			{
				this.ioStream = ioStream;
				streamEncoding = new System.Text.UnicodeEncoding();
			}

			public string ReadString()
			{
				int len;
				// The length prefix is two bytes with the high byte first, and it counts bytes,
				// not characters. Bytes 1 and 44 give 1*256+44 = 300 bytes, which is 150 UTF-16
				// code units.
				len = this.ioStream.ReadByte() * 256;
				len += this.ioStream.ReadByte();
				byte[] inBuffer = new byte[len];
				int offset = 0, read;
				// Read may return fewer bytes than asked, so the loop keeps reading until len
				// bytes have arrived. If the stream ends first, Read returns 0 and the rest of the
				// buffer stays zero, which decodes as NUL characters.
				while (offset < len && (read = this.ioStream.Read(inBuffer, offset, len - offset)) > 0)
				{
					offset += read;
				}

				return this.streamEncoding.GetString(inBuffer);
			}

			public int WriteString(string outString)
			{
				// Example: "Hi" gives 4 bytes. The method writes 0, 4 and those 4 bytes, then
				// returns 6.
				var outBuffer = this.streamEncoding.GetBytes(outString);
				int len = outBuffer.Length;
				// The two-byte prefix can hold at most 65535, so longer text is cut to its first
				// 65535 bytes.
				if (len > System.UInt16.MaxValue)
				{
					len = (int)System.UInt16.MaxValue;
				}
				this.ioStream.WriteByte((byte)(len / 256));
				this.ioStream.WriteByte((byte)(len & 255));
				this.ioStream.Write(outBuffer, 0, len);
				// Pushes each framed string out of any buffer in the stream at once.
				this.ioStream.Flush();

				return outBuffer.Length + 2;
			}

		}
		/// <summary>
		/// Starts with empty strings, DataTypes.None and both limits at 0. Copy takes over all
		/// seven fields.
		/// </summary>
		public class Tables
		{
			public string Table;
			public string NotTable;
			public string Column;
			public string Text;
			public DataTypes DataType;
			public double MinValue;
			public double MaxValue;
			public Tables()
			{
				string text = "";
				Table = text;
				NotTable = text;
				Column = text;
				Text = text;
				DataType = DataTypes.None;
				MinValue = 0;
				MaxValue = 0;
			}
			public void Copy(Tables copy)
			{
				Table = copy.Table;
				NotTable = copy.NotTable;
				Column = copy.Column;
				Text = copy.Text;
				DataType = copy.DataType;
				MinValue = copy.MinValue;
				MaxValue = copy.MaxValue;
			}
		}
		/// <summary>
		/// DataTableColumn and DataTableType are parallel arrays: entry n of one belongs with entry
		/// n of the other. Copy, AddDataTable and DeleteDataTable index both with one counter, so
		/// they rely on the two lengths being equal.
		/// </summary>
		public class Profile
		{
			public string Name;
			public int Interval;
			public int SecSinceLastImport;
			public bool SaveLog;
			public string LogFolder;
			public bool FromFile;
			public bool FromFtp;
			public string FtpUserName;
			public string FtpPassword;
			public bool FtpUseBinary;
			public bool FtpUsePassive;
			public bool File;
			public string Path;
			public bool MeasureNone;
			public bool MeasureDelete;
			public bool MeasureMove;
			public bool MeasureChange;
			public string MeasureMovePath;
			public int MeasureChangeColumn;
			public string MeasureChangeValue;
			public int[] DataTableColumn;
			public int[] DataTableType;
			public Profile()
			{
				string text = "";
				Name = text;
				// SecSinceLastImport starts at 90000, larger than the Interval of 3600. The source
				// defaults to a file rather than FTP, both FTP options are on, and MeasureNone is
				// the only measure set.
				Interval = 3600;
				SecSinceLastImport = 90000;
				SaveLog = false;
				LogFolder = text;
				FromFile = true;
				FromFtp = false;
				FtpUserName = text;
				FtpPassword = text;
				FtpUseBinary = true;
				FtpUsePassive = true;
				File = false;
				Path = text;
				MeasureNone = true;
				MeasureDelete = false;
				MeasureMove = false;
				MeasureChange = false;
				MeasureMovePath = text;
				MeasureChangeColumn = 1;
				MeasureChangeValue = text;
				// The arrays start empty rather than null, so Length is 0 and Copy and
				// AddDataTable work on a new profile.
				DataTableColumn = new int[0];
				DataTableType = new int[0];
			}
			public void Copy(Profile copy)
			{
				Name = copy.Name;
				Interval = copy.Interval;
				SecSinceLastImport = copy.SecSinceLastImport;
				SaveLog = copy.SaveLog;
				LogFolder = copy.LogFolder;
				FromFile = copy.FromFile;
				FromFtp = copy.FromFtp;
				FtpUserName = copy.FtpUserName;
				FtpPassword = copy.FtpPassword;
				FtpUseBinary = copy.FtpUseBinary;
				FtpUsePassive = copy.FtpUsePassive;
				File = copy.File;
				Path = copy.Path;
				MeasureNone = copy.MeasureNone;
				MeasureDelete = copy.MeasureDelete;
				MeasureMove = copy.MeasureMove;
				MeasureChange = copy.MeasureChange;
				MeasureMovePath = copy.MeasureMovePath;
				MeasureChangeColumn = copy.MeasureChangeColumn;
				MeasureChangeValue = copy.MeasureChangeValue;
				// Both arrays are copied into new ones rather than shared, so changing an entry in
				// one profile leaves the other as it was.
				DataTableColumn = null;
				int num;
				int[] array = new int[copy.DataTableColumn.Length];
				DataTableColumn = array;
				DataTableType = null;
				DataTableType = new int[copy.DataTableType.Length];
				num = 0;
				// The check skips the do-while for empty arrays. The loop counts up to the column
				// length and reads copy.DataTableType at the same index, which requires copy's two
				// arrays to be the same length.
				if (0 < array.Length)
				{
					do
					{
						ref int reference = ref DataTableColumn[num];
						reference = copy.DataTableColumn[num];
						ref int reference2 = ref DataTableType[num];
						reference2 = copy.DataTableType[num];
						num = num + 1;
					} while (num < DataTableColumn.Length);
				}
			}

			/// <summary>
			/// Replaces both arrays with new ones of the given length, filled with 0, and drops all
			/// earlier entries. Length 0 gives empty arrays, and a negative length throws.
			/// </summary>
			public void CreateDataTables(int length)
			{
				DataTableColumn = null;
				int num;
				int num2;
				int[] array;
				int[] array2 = new int[length];
				DataTableColumn = array2;
				num2 = 0;
				if (0 < array2.Length)
				{
					do
					{
						DataTableColumn[num2] = 0;
						num2 = num2 + 1;
					} while (num2 < DataTableColumn.Length);
				}
				DataTableType = null;
				array = new int[length];
				DataTableType = array;
				num = 0;
				if (0 < array.Length)
				{
					do
					{
						DataTableType[num] = 0;
						num = num + 1;
					} while (num < DataTableType.Length);
				}
			}

			/// <summary>
			/// Appends one entry of 0 to both arrays: types [2, 5] and columns [1, 3] become [2, 5,
			/// 0] and [1, 3, 0]. It builds longer temporary arrays first, then copies them into new
			/// arrays of the same size.
			/// </summary>
			public void AddDataTable()
			{
				int num;
				int num2;
				int[] array;
				int[] array2;
				int[] array3;
				int length = DataTableType.Length;
				array2 = new int[length + 1];
				array = new int[DataTableColumn.Length + 1];
				num2 = 0;
				if (0 < length)
				{
					do
					{
						array2[num2] = DataTableType[num2];
						array[num2] = DataTableColumn[num2];
						num2 = num2 + 1;
					} while (num2 < DataTableType.Length);
				}
				// The new last slot is set explicitly because the loop above only filled indexes
				// below the old length.
				array2[DataTableType.Length] = 0;
				array[DataTableColumn.Length] = 0;
				DataTableType = null;
				DataTableColumn = null;
				array3 = new int[array2.Length];
				DataTableType = array3;
				DataTableColumn = new int[array.Length];
				num = 0;
				if (0 < array3.Length)
				{
					do
					{
						ref int reference = ref DataTableType[num];
						reference = array2[num];
						ref int reference2 = ref DataTableColumn[num];
						reference2 = array[num];
						num = num + 1;
					} while (num < DataTableType.Length);
				}
			}

			/// <summary>
			/// Removes entry index from both arrays and shifts the later entries down by one: types
			/// [4, 7, 9] with index 1 become [4, 9]. With empty arrays it does nothing. Any index
			/// outside 0 to Length - 1 throws IndexOutOfRangeException.
			/// </summary>
			public void DeleteDataTable(int index)
			{
				int num;
				int num2;
				int[] array;
				int[] array2;
				int DataTableType_Length = DataTableType.Length;
				if (DataTableType_Length != 0)
				{
					// Both arrays are copied aside first because the fields are replaced by
					// shorter arrays before the entries are copied back.
					array2 = new int[DataTableType_Length];
					array = new int[DataTableColumn.Length];
					num2 = 0;
					if (0 < DataTableType_Length)
					{
						do
						{
							array2[num2] = DataTableType[num2];
							array[num2] = DataTableColumn[num2];
							num2 = num2 + 1;
						} while (num2 < DataTableType.Length);
					}
					DataTableType = null;
					DataTableColumn = null;
					DataTableType = new int[array2.Length - 1];
					DataTableColumn = new int[array.Length - 1];
					num = 0;
					// Entries before index keep their place. The guard is needed because a
					// do-while body would otherwise run once even for index 0.
					if (0 < index)
					{
						do
						{
							ref int reference = ref DataTableType[num];
							reference = array2[num];
							ref int reference2 = ref DataTableColumn[num];
							reference2 = array[num];
							num = num + 1;
						} while (num < index);
					}
					num2 = index;
					// Each slot from index onward takes the entry one place further along in the
					// saved copy, which drops the old entry at index.
					if (index < DataTableType.Length)
					{
						do
						{
							ref int reference3 = ref DataTableType[num2];
							reference3 = array2[num2 + 1];
							ref int reference4 = ref DataTableColumn[num2];
							reference4 = array[num2 + 1];
							num2 = num2 + 1;
						} while (num2 < DataTableType.Length);
					}
				}
			}
		}

        /// <summary>
        /// Creates the form's controls and the wait timer that Dispose disposes; everything else
        /// waits for the first Load.
        /// </summary>
        public ImportProfiles()
        {
            InitializeComponent();
            timerWait = new System.Windows.Forms.Timer();
        }

        /// <summary>
        /// Disposes the designer's components (Dispose calls it first).
        /// </summary>
        private void DisposeManaged()
        {
            if (components != null)
            {
                components.Dispose();
            }
        }

        /// <summary>
        /// The title of a message box for the given text: a question (text ending in '?') gets the
        /// request title, any other text the message title.
        /// </summary>
        private string GetMessageTitle(string message)
        {
            // Null counts as no question. Trailing blanks are trimmed first, so "Save changes? "
            // still gets the question title.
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
        /// A price as text with two decimals in the current culture, read with either ',' or '.'
        /// as decimal sign (text that is no number counts as 0). roundOff rounds to whole units,
        /// as a bill's total to pay is rounded; showCurrency adds the currency after the amount.
        /// </summary>
        private string ConvertToPrice(string currency, string price, bool roundOff, bool showCurrency)
        {
            string separator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            double value;
            // Both ',' and '.' are turned into the culture's decimal sign, so "7,25" and "7.25"
            // read the same. Text containing both, such as "1,234.50", ends up with two decimal
            // signs, fails to parse and counts as 0.
            if (!double.TryParse((price ?? "").Trim().Replace(",", separator).Replace(".", separator), out value))
            {
                value = 0;
            }
            // AwayFromZero rounds halves up in size. With roundOff, 2.5 gives 3 and 7.25 gives 7,
            // written as "3.00" and "7.00". Without it, 7.25 stays 7.25. The text uses the
            // culture's decimal sign.
            value = System.Math.Round(value, roundOff ? 0 : 2, System.MidpointRounding.AwayFromZero);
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
            // Null text gives an empty string. Only ASCII 0 to 9 are kept: "SE-123 45" gives
            // "12345".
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
                // Norwegian has three culture codes, and all of them map to "no".
                case "nb": case "nn": case "no": return "no";
                case "da": return "de";
                case "fi": return "fi";
                default: return "";
            }
        }

        /// <summary>
        /// The server's users file: fileNameFileUsers with advanced file settings, otherwise
        /// Users.bin in the server directory.
        /// </summary>
        private string GetUsersFileName()
        {
            // serverDirectory is joined without a separator, so it must end with one for Users.bin
            // to land inside the directory.
            return useAdvancedFileSettings && !string.IsNullOrEmpty(fileNameFileUsers) ? fileNameFileUsers : serverDirectory + "Users.bin";
        }

        /// <summary>
        /// Makes the connection of that name in the server's users file this form's
        /// databaseConnection2; false when the file holds no such connection.
        /// </summary>
        private bool GetDatabaseFromServer(string connectionName)
        {
            // The name is passed through EnCryptString so it is looked up in the form the file
            // stores it in.
            string[] values = UsersFile.FindConnection(GetUsersFileName(), EnCryptString(connectionName));
            if (values == null)
            {
                return false;
            }
            // Replaces any earlier databaseConnection2 and takes only these six values from the
            // file, in this order. A time-out that is not a number makes Convert.ToInt16 throw out
            // of this method.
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
            // next and access share the counter i, so each call takes the following value. The
            // assignments below must keep the file's order, 44 values in all, and fewer values
            // throw IndexOutOfRangeException.
            Func<string> next = () => DeCryptString(values[i++]);
            Func<UserAccess> access = () => ConvertToUserAccess(Convert.ToInt16(next()));
            Users2 user = new Users2();
            user.UserName = next(); user.FullName = next(); user.Password = next();
            // Admin, like Print, Settings and Backup below, is read as a bool, so i is advanced by
            // hand instead of through next.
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
        /// Shows the control's changed text in full when the pointer rests on it.
        /// </summary>
        private void SetControlToolTip(ToolTip toolTip, Control control)
        {
            toolTip.SetToolTip(control, control.Text);
        }

        /// <summary>
        /// Tells the user in the selected language that the server cannot be reached, using the
        /// Swedish text for any unmatched code. The text ends with '.', so the box gets the message
        /// title rather than the question title.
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
        /// Reads the current user's name and then password from UI.tmp in the temp directory. A
        /// missing file returns false at once without a log entry. Any other failure, such as a
        /// locked file or a missing directory, waits 500 ms and retries, and after five failed
        /// attempts an error is logged and false returned.
        /// </summary>
        private Boolean LoadCurrentUser()
        {
            // ProcessStart runs once before the loop, while ProcessStop runs in the finally of
            // every attempt, including the one that returns.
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
                        this.currentUserName = DeCryptString(br.ReadString());
                        this.currentUserPassword = DeCryptString(br.ReadString());
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    try
                    {
                        // If the FileStream constructor threw, fileStream is still null and Close
                        // throws NullReferenceException, which the empty catch swallows. After a
                        // failed read, the using block has already disposed the stream.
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
            SaveErrorLogEntry(DateAndTime, "The user could not be loaded", "");
            return false;
        }
        private Boolean LoadCurrentServer()
        {
            // License type 11 gets fixed local-server values and reads no file: time-out 20, a
            // fixed server key and no TCP client. currentServer and the TCP address, port,
            // time-out and attempts keep their earlier values, and the TCP increment is not
            // recalculated.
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
                    // SI.bin holds nine strings, read in this fixed order: local flag, server,
                    // time-out, key, TCP flag, address, port, TCP time-out and TCP attempts. A
                    // value that is not a number makes Convert throw, which counts as a failed
                    // attempt.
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
                    // The increment depends on the TCP time-out and attempt count just read, so it
                    // is recalculated only after a complete read.
                    CalculateServerTimeOutTcpIncrement();
                    return true;
                }
                catch (Exception ex)
                {
                    System.DateTime ErrorDateAndTime = System.DateTime.Now;
                    // Unlike the user and connection loaders, this loader logs every failure with
                    // its message, including a missing file, before retrying or returning.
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
        /// Reads the current connection's name from CI.tmp in the temp directory. It uses the same
        /// five attempts, 500 ms waits and immediate false on a missing file as LoadCurrentUser.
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
            // Zero or negative attempts keep the whole time-out as the step. A TCP time-out of 20
            // over 4 attempts gives 5 per step.
            serverTimeOutTcpIncrement = serverAttemptsTcp > 0 ? serverTimeOutTcp / serverAttemptsTcp : serverTimeOutTcp;
        }
	}
}
