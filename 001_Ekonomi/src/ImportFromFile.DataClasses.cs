/*
 * Holds the import form's settings classes and the helpers that work out who is logged in, which
 * server to use and which database connection to use. Each settings class pairs a constructor that
 * sets defaults with a Copy method that takes over the fields of another instance. Profile also
 * keeps two parallel int arrays whose length CreateDataTables, AddDataTable and DeleteDataTable
 * change together. LoadCurrentUser, LoadCurrentServer and LoadCurrentConnection read UI.tmp,
 * SI.bin and CI.tmp with up to five attempts each, and LoadUserSettings and GetDatabaseFromServer
 * fill loggedInUser and databaseConnection2 from the server's users file. StreamString frames text
 * on a stream behind a two-byte length, and the remaining helpers format prices, dates, titles and
 * language codes.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Drawing;
using System.Globalization;
using System.IO;

namespace Ekonomi
{
	public partial class ImportFromFile : System.Windows.Forms.Form
	{
        private partial class DocumentSize
        {
            /// <summary>
            /// Overwrites X, Y and Name with those of copy; a null copy throws
            /// NullReferenceException at the first read.
            /// </summary>
            public void Copy(DocumentSize copy)
            {
                X = copy.X;
                Y = copy.Y;
                Name = copy.Name;
            }
        }
        /// <summary>
        /// A user record with one Int16 level per area and three yes/no rights; a new instance has
        /// empty name and password, level 0 everywhere and every right false.
        /// </summary>
        private class Users
        {
            public string Name;
            public string Password;
            public Int16 Administrator;
            public Int16 Customer;
            public Int16 Product;
            public Int16 Order;
            public Int16 Bill;
            public bool Print;
            public bool Settings;
            public bool Backup;
            public Users()
            {
                string st = "";
                Name = st;
                Password = st;
                Administrator = 0;
                Customer = 0;
                Product = 0;
                Order = 0;
                Bill = 0;
                Print = false;
                Settings = false;
                Backup = false;
            }
            /// <summary>
            /// Field-for-field overwrite; the strings are shared with copy, which is harmless
            /// because .NET strings cannot change.
            /// </summary>
            public void Copy(Users copy)
            {
                Name = copy.Name;
                Password = copy.Password;
                Customer = copy.Customer;
                Administrator = copy.Administrator;
                Product = copy.Product;
                Order = copy.Order;
                Bill = copy.Bill;
                Print = copy.Print;
                Settings = copy.Settings;
                Backup = copy.Backup;
            }
        }
        /// <summary>
        /// The fuller user record: for each area a UserAccess for read, save new, save changes and
        /// delete, for some areas also a cap on search results, then feature flags and Log flags;
        /// LoadUserSettings builds one from the users file.
        /// </summary>
        private class Users2
        {
            public string UserName;
            public string FullName;
            public string Password;
            public bool Admin;
            public Int16 PasswordCriteria;
            public UserAccess CustomerRead;
            public UserAccess CustomerSaveNew;
            public UserAccess CustomerSaveChanges;
            public UserAccess CustomerDelete;
            public int CustomerMaxSearchResults;
            public UserAccess TemplateRead;
            public UserAccess TemplateSaveNew;
            public UserAccess TemplateSaveChanges;
            public UserAccess TemplateDelete;
            public UserAccess OrderRead;
            public UserAccess OrderSaveNew;
            public UserAccess OrderSaveChanges;
            public UserAccess OrderDelete;
            public int OrderMaxSearchResults;
            public UserAccess BillRead;
            public UserAccess BillSaveNew;
            public UserAccess BillSaveChanges;
            public UserAccess BillDelete;
            public int BillMaxSearchResults;
            public UserAccess PaymentRead;
            public UserAccess PaymentSaveNew;
            public UserAccess PaymentSaveChanges;
            public UserAccess PaymentDelete;
            public int PaymentMaxSearchResults;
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
            public int DocumentMaxSearchResults;
            public UserAccess OfferRead;
            public UserAccess OfferSaveNew;
            public UserAccess OfferSaveChanges;
            public UserAccess OfferDelete;
            public int OfferMaxSearchResults;
            public bool Print;
            public bool Settings;
            public bool Backup;
            public bool BackupRemote;
            public bool PrintTemplate;
            public bool MassUpdate;
            public bool Export;
            public bool Email;
            public bool ChangePassword;
            public bool LogSelect;
            public bool LogMultiSelect;
            public bool LogUpdate;
            public bool LogMultiUpdate;
            public bool LogInsert;
            public bool LogMultiInsert;
            public bool LogDelete;
            public bool LogMultiDelete;
            public bool LogExport;
            public bool LogPrint;
            public bool LogEmail;
            /// <summary>
            /// A new user starts with UserAccess.None in every area, a search cap of 1 wherever one
            /// exists and every flag false, so any right has to be set explicitly.
            /// </summary>
            public Users2()
            {
                string st = "";
                UserName = st;
                FullName = st;
                Password = st;
                Admin = false;
                PasswordCriteria = 0;
                CustomerRead = UserAccess.None;
                CustomerSaveNew = UserAccess.None;
                CustomerSaveChanges = UserAccess.None;
                CustomerDelete = UserAccess.None;
                CustomerMaxSearchResults = 1;
                TemplateRead = UserAccess.None;
                TemplateSaveNew = UserAccess.None;
                TemplateSaveChanges = UserAccess.None;
                TemplateDelete = UserAccess.None;
                OrderRead = UserAccess.None;
                OrderSaveNew = UserAccess.None;
                OrderSaveChanges = UserAccess.None;
                OrderDelete = UserAccess.None;
                OrderMaxSearchResults = 1;
                BillRead = UserAccess.None;
                BillSaveNew = UserAccess.None;
                BillSaveChanges = UserAccess.None;
                BillDelete = UserAccess.None;
                BillMaxSearchResults = 1;
                PaymentRead = UserAccess.None;
                PaymentSaveNew = UserAccess.None;
                PaymentSaveChanges = UserAccess.None;
                PaymentDelete = UserAccess.None;
                PaymentMaxSearchResults = 1;
                VerificationRead = UserAccess.None;
                VerificationSaveNew = UserAccess.None;
                VerificationSaveChanges = UserAccess.None;
                VerificationDelete = UserAccess.None;
                CompanyRead = UserAccess.None;
                CompanySaveNew = UserAccess.None;
                CompanySaveChanges = UserAccess.None;
                CompanyDelete = UserAccess.None;
                TicketRead = UserAccess.None;
                TicketSaveNew = UserAccess.None;
                TicketSaveChanges = UserAccess.None;
                TicketDelete = UserAccess.None;
                DocumentRead = UserAccess.None;
                DocumentSaveNew = UserAccess.None;
                DocumentSaveChanges = UserAccess.None;
                DocumentDelete = UserAccess.None;
                DocumentMaxSearchResults = 1;
                OfferRead = UserAccess.None;
                OfferSaveNew = UserAccess.None;
                OfferSaveChanges = UserAccess.None;
                OfferDelete = UserAccess.None;
                OfferMaxSearchResults = 1;
                Print = false;
                Settings = false;
                Backup = false;
                BackupRemote = false;
                PrintTemplate = false;
                MassUpdate = false;
                Export = false;
                Email = false;
                ChangePassword = false;
                LogSelect = false;
                LogMultiSelect = false;
                LogUpdate = false;
                LogMultiUpdate = false;
                LogInsert = false;
                LogMultiInsert = false;
                LogDelete = false;
                LogMultiDelete = false;
                LogExport = false;
                LogPrint = false;
                LogEmail = false;
            }
            /// <summary>
            /// Copies each field by assignment; every field is a string, bool, Int16, int or enum,
            /// so the two instances share nothing that can change afterwards.
            /// </summary>
            public void Copy(Users2 copy)
            {
                UserName = copy.UserName;
                FullName = copy.FullName;
                Password = copy.Password;
                Admin = copy.Admin;
                PasswordCriteria = copy.PasswordCriteria;
                CustomerRead = copy.CustomerRead;
                CustomerSaveNew = copy.CustomerSaveNew;
                CustomerSaveChanges = copy.CustomerSaveChanges;
                CustomerDelete = copy.CustomerDelete;
                CustomerMaxSearchResults = copy.CustomerMaxSearchResults;
                TemplateRead = copy.TemplateRead;
                TemplateSaveNew = copy.TemplateSaveNew;
                TemplateSaveChanges = copy.TemplateSaveChanges;
                TemplateDelete = copy.TemplateDelete;
                OrderRead = copy.OrderRead;
                OrderSaveNew = copy.OrderSaveNew;
                OrderSaveChanges = copy.OrderSaveChanges;
                OrderDelete = copy.OrderDelete;
                OrderMaxSearchResults = copy.OrderMaxSearchResults;
                BillRead = copy.BillRead;
                BillSaveNew = copy.BillSaveNew;
                BillSaveChanges = copy.BillSaveChanges;
                BillDelete = copy.BillDelete;
                BillMaxSearchResults = copy.BillMaxSearchResults;
                PaymentRead = copy.PaymentRead;
                PaymentSaveNew = copy.PaymentSaveNew;
                PaymentSaveChanges = copy.PaymentSaveChanges;
                PaymentDelete = copy.PaymentDelete;
                PaymentMaxSearchResults = copy.PaymentMaxSearchResults;
                VerificationRead = copy.VerificationRead;
                VerificationSaveNew = copy.VerificationSaveNew;
                VerificationSaveChanges = copy.VerificationSaveChanges;
                VerificationDelete = copy.VerificationDelete;
                CompanyRead = copy.CompanyRead;
                CompanySaveNew = copy.CompanySaveNew;
                CompanySaveChanges = copy.CompanySaveChanges;
                CompanyDelete = copy.CompanyDelete;
                TicketRead = copy.TicketRead;
                TicketSaveNew = copy.TicketSaveNew;
                TicketSaveChanges = copy.TicketSaveChanges;
                TicketDelete = copy.TicketDelete;
                DocumentRead = copy.DocumentRead;
                DocumentSaveNew = copy.DocumentSaveNew;
                DocumentSaveChanges = copy.DocumentSaveChanges;
                DocumentDelete = copy.DocumentDelete;
                DocumentMaxSearchResults = copy.DocumentMaxSearchResults;
                OfferRead = copy.OfferRead;
                OfferSaveNew = copy.OfferSaveNew;
                OfferSaveChanges = copy.OfferSaveChanges;
                OfferDelete = copy.OfferDelete;
                OfferMaxSearchResults = copy.OfferMaxSearchResults;
                Print = copy.Print;
                Settings = copy.Settings;
                Backup = copy.Backup;
                BackupRemote = copy.BackupRemote;
                PrintTemplate = copy.PrintTemplate;
                MassUpdate = copy.MassUpdate;
                Export = copy.Export;
                Email = copy.Email;
                ChangePassword = copy.ChangePassword;
                LogSelect = copy.LogSelect;
                LogMultiSelect = copy.LogMultiSelect;
                LogUpdate = copy.LogUpdate;
                LogMultiUpdate = copy.LogMultiUpdate;
                LogInsert = copy.LogInsert;
                LogMultiInsert = copy.LogMultiInsert;
                LogDelete = copy.LogDelete;
                LogMultiDelete = copy.LogMultiDelete;
                LogExport = copy.LogExport;
                LogPrint = copy.LogPrint;
                LogEmail = copy.LogEmail;
            }
        }
        /// <summary>
        /// Like the other small settings classes below, it starts with empty text and zero numbers,
        /// and Copy overwrites every field from the given instance.
        /// </summary>
        private class Terms
        {
            public Int16 Days;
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
        private class Units
        {
            public string Name;
            public string Abbreviation;
            public Units()
            {
                string st = "";
                Name = st;
                Abbreviation = st;
            }
            public void Copy(Units copy)
            {
                Name = copy.Name;
                Abbreviation = copy.Abbreviation;
            }
        }
        /// <summary>
        /// Defaults: two decimals, Round 1, the abbreviation used and placed as a suffix, a space
        /// as StringDivider, neither rounding direction chosen, and Ignore and Redebit 0.
        /// </summary>
        public class Currencies
        {
            public string International;
            public string Name;
            public string Abbreviation;
            public bool Suffix;
            public Int16 Decimals;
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
            public Currencies()
            {
                string st = "";
                International = st;
                Name = st;
                Abbreviation = st;
                Suffix = true;
                Decimals = 2;
                Default = false;
                Round = 1;
                RoundUp = false;
                RoundDown = false;
                Divider = false;
                StringDivider = " ";
                UseInternational = false;
                UseAbbreviation = true;
                Ignore = 0;
                Redebit = 0;
            }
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
                Percentage = 0;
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
        /// <summary>
        /// ConnectToDatabase puts DataSource, FileName, IntegratedSecurity, ConnectTimeOut and
        /// UserInstance into the connection string, and adds Username and Password only when
        /// WindowsAuthentication is false.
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
            public Int16 ConnectTimeOut;
            public bool UseUserForSQLAuth;
            /// <summary>
            /// Defaults give Windows authentication, integrated security, a user instance and a
            /// connect timeout of 30, so a fresh instance yields a connection string with no user
            /// name or password.
            /// </summary>
            public DatabaseConnections()
            {
                string st = "";
                Name = st;
                FileName = st;
                DataSource = st;
                WindowsAuthentication = true;
                Username = st;
                Password = st;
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
                string st = "";
                Name = st;
                Currency = st;
            }
            public void Copy(Countries copy)
            {
                Name = copy.Name;
                Currency = copy.Currency;
            }
        }
        /// <summary>
        /// All text starts empty, every number 0 and every flag false, so a new backup entry
        /// selects nothing to back up.
        /// </summary>
        private class Backups
        {
            public string Name;
            public string Folder;
            public Int16 Frequency;
            public bool Overwrite;
            public Int16 Message;
            public bool Database;
            public bool Settings;
            public bool Users;
            public Int16 DatabaseNumber;
            public Backups()
            {
                string st = "";
                Name = st;
                Folder = st;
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
                Percent = 0;
            }
            public void Copy(StandardDiscounts copy)
            {
                Percent = copy.Percent;
            }
        }
        /// <summary>
        /// Text on the stream is a two-byte length, high byte first, followed by the text as UTF-16
        /// little-endian bytes; reader and writer must both use this framing.
        /// </summary>
        public class StreamString
        {
            public System.IO.Stream ioStream;
            public System.Text.UnicodeEncoding streamEncoding;
            /// <summary>
            /// The stream is used as given and is neither closed nor disposed by this class; the
            /// caller keeps ownership of it.
            /// </summary>
            public StreamString(System.IO.Stream ioStream)
            {
                this.ioStream = ioStream;
                streamEncoding = new System.Text.UnicodeEncoding();
            }
            public string ReadString()
            {
                int len;
                // High byte first: bytes 0x01 and 0x2C give 1 * 256 + 44 = 300 bytes, which decode
                // to 150 UTF-16 characters.
                len = ioStream.ReadByte() * 256;
                len += ioStream.ReadByte();
                var inBuffer = new byte[len];
                int offset = 0, read;
                // Read may return fewer bytes than asked for, so the loop keeps reading until len
                // bytes are in or Read returns 0 at the end of the stream; any bytes never filled
                // stay zero.
                while (offset < len && (read = ioStream.Read(inBuffer, offset, len - offset)) > 0)
                {
                    offset += read;
                }
                return streamEncoding.GetString(inBuffer);
            }
            public int WriteString(string outString)
            {
                int len;
                // UnicodeEncoding with default settings gives two little-endian bytes per UTF-16
                // code unit and GetBytes adds no byte-order mark, so "Hi" becomes 4 bytes.
                byte[] outBuffer = streamEncoding.GetBytes(outString);
                int value = outBuffer.Length;
                int value2;
                // The length has to fit in two bytes; for text longer than 65535 bytes only the
                // first 65535 bytes are written.
                if (value <= 65535)
                {
                    value2 = value;
                }
                else
                {
                    value2 = 65535;
                }
                len = value2;
                // len / 256 is the high byte; the cast in the next write keeps only the low 8
                // bits, so 4 goes out as 0x00 0x04 and 300 as 0x01 0x2C.
                ioStream.WriteByte((byte)(len / 256));
                ioStream.WriteByte((byte)len);
                ioStream.Write(outBuffer, 0, len);
                // Flushing after each string hands the buffered frame to the underlying stream at
                // once instead of leaving it in a buffer.
                ioStream.Flush();

                // The returned count is the encoded text length plus the two prefix bytes, e.g. 6
                // for "Hi".
                return outBuffer.Length + 2;
            }
        }
        /// <summary>
        /// A new instance has empty text in all four string fields, DataType None, and both
        /// MinValue and MaxValue 0.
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
                string st = "";
                Table = st;
                NotTable = st;
                Column = st;
                Text = st;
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
        /// DataTableColumn and DataTableType run in parallel: entry i of one belongs with entry i
        /// of the other, and CreateDataTables, AddDataTable and DeleteDataTable each resize both
        /// arrays together.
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
            /// <summary>
            /// Defaults: reading from file rather than FTP, MeasureNone chosen, MeasureChangeColumn
            /// 1, Interval 3600, SecSinceLastImport 90000 and two empty arrays, so the array
            /// methods never meet null on a fresh profile.
            /// </summary>
            public Profile()
            {
                string st = "";
                Name = st;
                Interval = 3600;
                SecSinceLastImport = 90000;
                SaveLog = false;
                LogFolder = st;
                FromFile = true;
                FromFtp = false;
                FtpUserName = st;
                FtpPassword = st;
                FtpUseBinary = true;
                FtpUsePassive = true;
                File = false;
                Path = st;
                MeasureNone = true;
                MeasureDelete = false;
                MeasureMove = false;
                MeasureChange = false;
                MeasureMovePath = st;
                MeasureChangeColumn = 1;
                MeasureChangeValue = st;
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
                // New arrays of copy's lengths are allocated, so later changes to either profile's
                // arrays do not reach the other.
                DataTableColumn = null;
                DataTableColumn = new int[copy.DataTableColumn.Length];
                DataTableType = null;
                DataTableType = new int[copy.DataTableType.Length];
                // The loop is bounded by DataTableColumn's length but fills both arrays at each
                // index, so copy's two arrays must be the same length.
                for (int i = 0; i <= DataTableColumn.Length - 1; i++)
                {
                    DataTableColumn[i] = copy.DataTableColumn[i];
                    DataTableType[i] = copy.DataTableType[i];
                }
            }
            /// <summary>
            /// Replaces both arrays with new ones of the given length, all zero, and drops the
            /// earlier entries; length 0 gives empty arrays and a negative length throws
            /// OverflowException.
            /// </summary>
            public void CreateDataTables(int length)
            {
                DataTableColumn = null;
                DataTableColumn = new int[length];
                for (int i = 0; i <= DataTableColumn.Length - 1; i++)
                {
                    DataTableColumn[i] = 0;
                }
                DataTableType = null;
                DataTableType = new int[length];
                for (int i = 0; i <= DataTableType.Length - 1; i++)
                {
                    DataTableType[i] = 0;
                }
            }
            /// <summary>
            /// Appends one zero entry to both arrays by copying into temporaries one longer and
            /// then back into fresh arrays: [5, 7] becomes [5, 7, 0].
            /// </summary>
            public void AddDataTable()
            {
                int i;
                int oldlength = DataTableType.Length;
                int[] arTemp = new int[oldlength + 1];
                int[] arTemp2 = new int[DataTableColumn.Length + 1];
                // The copy loop is bounded by DataTableType's old length and also indexes
                // DataTableColumn, so both arrays must start with the same length.
                for (i = 0; i <= oldlength - 1; i++)
                {
                    arTemp[i] = DataTableType[i];
                    arTemp2[i] = DataTableColumn[i];
                }
                arTemp[DataTableType.Length] = 0;
                arTemp2[DataTableColumn.Length] = 0;
                DataTableType = null;
                DataTableColumn = null;
                DataTableType = new int[arTemp.Length];
                DataTableColumn = new int[arTemp2.Length];
                for (i = 0; i <= DataTableType.Length - 1; i++)
                {
                    DataTableType[i] = arTemp[i];
                    DataTableColumn[i] = arTemp2[i];
                }
            }
            /// <summary>
            /// Removes the entry at index from both arrays and shifts later entries down: with [a,
            /// b, c] and index 1 the loops copy a, then c, giving [a, c]. Empty arrays are left as
            /// they are.
            /// </summary>
            public void DeleteDataTable(int index)
            {
                int i;
                int oldlength;
                oldlength = DataTableType.Length;
                if (oldlength != 0)
                {
                    int[] arTemp = new int[oldlength];
                    int[] arTemp2 = new int[DataTableColumn.Length];
                    for (i = 0; i <= DataTableType.Length - 1; i++)
                    {
                        arTemp[i] = DataTableType[i];
                        arTemp2[i] = DataTableColumn[i];
                    }
                    DataTableType = null;
                    DataTableColumn = null;
                    DataTableType = new int[arTemp.Length - 1];
                    DataTableColumn = new int[arTemp2.Length - 1];
                    // Entries before index are copied unchanged; the next loop takes each later
                    // entry from one place further on, which closes the gap.
                    for (i = 0; i <= index - 1; i++)
                    {
                        DataTableType[i] = arTemp[i];
                        DataTableColumn[i] = arTemp2[i];
                    }
                    for (i = index; i <= DataTableType.Length - 1; i++)
                    {
                        DataTableType[i] = arTemp[i + 1];
                        DataTableColumn[i] = arTemp2[i + 1];
                    }
                }
            }
        }
        /// <summary>
        /// Stored as Int16; members take values in declaration order, None = 0 up to ID = 9, so
        /// inserting or reordering members changes the number each one converts to.
        /// </summary>
        public enum DataTypes : Int16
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
        /// <summary>
        /// Values run in declaration order from None = 0 to SelectAndPrint = 10.
        /// </summary>
        private enum SqlTransactionType : Int16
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
        /// None = 0, Limited = 1, Full = 2; LoadUserSettings turns the numbers stored in the users
        /// file into these through ConvertToUserAccess.
        /// </summary>
        public enum UserAccess : Int16
        {
            None,
            Limited,
            Full
        }

        /// <summary>
        /// Shows the form beside this one without blocking it, brought to the front.
        /// </summary>
        private void MakeFormVisible(Form form)
        {
            // A minimized window would still be minimized after Show, so it is restored first;
            // BringToFront and Focus then put it on top and give it the keyboard.
            if (form.WindowState == FormWindowState.Minimized)
            {
                form.WindowState = FormWindowState.Normal;
            }
            form.Show();
            form.BringToFront();
            form.Focus();
        }

        /// <summary>
        /// "true", "yes", "1" and "on" (any case, trimmed) are true; anything else is false.
        /// </summary>
        private bool GetBooleanFromString(string text)
        {
            // Null counts as empty text and so gives false; " On " is trimmed and lowered to "on"
            // and gives true.
            string value = (text ?? "").Trim().ToLower();
            return value == "true" || value == "yes" || value == "1" || value == "on";
        }

        /// <summary>
        /// The text with every digit left out.
        /// </summary>
        private string RemoveNumbersFromString(string text)
        {
            // Only the ASCII digits '0' to '9' are dropped, and digits from other scripts stay:
            // "Box 12 B" gives "Box  B", and null gives "".
            System.Text.StringBuilder rest = new System.Text.StringBuilder();
            foreach (char c in text ?? "")
            {
                if (c < '0' || c > '9')
                {
                    rest.Append(c);
                }
            }
            return rest.ToString();
        }

        /// <summary>
        /// Reads a price typed or stored with ',' or '.' as the decimal sign; anything that is not
        /// a number gives 0.
        /// </summary>
        private double ConvertPriceFromStringToDouble(string price)
        {
            // A null price is handed on as empty text rather than as null.
            return Convert.ToDouble(GetDoubleFromString(price ?? "", true, double.MaxValue));
        }

        /// <summary>
        /// Returns a new, unopened connection for the given settings, built as DatabaseEdit's
        /// PopulateData builds it; SQL authentication adds the user and password.
        /// </summary>
        private SqlConnection ConnectToDatabase(DatabaseConnections databaseConnection)
        {
            // The bools are joined in as "True" or "False", which SqlConnection accepts. With
            // DataSource "srv", FileName "C:\d.mdf" and the defaults, the string is "Data
            // Source=srv;AttachDbFilename=C:\d.mdf;Integrated Security=True;Connect
            // Timeout=30;User Instance=True".
            string connectionString = "Data Source=" + databaseConnection.DataSource + ";AttachDbFilename=" + databaseConnection.FileName + ";Integrated Security=" + databaseConnection.IntegratedSecurity +
                ";Connect Timeout=" + databaseConnection.ConnectTimeOut + ";User Instance=" + databaseConnection.UserInstance + "";
            // Under SQL authentication the user and password follow the other keys; with Windows
            // authentication nothing is added and Integrated Security governs the login.
            if (databaseConnection.WindowsAuthentication == false)
            {
                connectionString += ";User ID=" + databaseConnection.Username + ";Password=" + databaseConnection.Password;
            }
            // The connection comes back unopened; opening and disposing it is up to the caller.
            return new SqlConnection(connectionString);
        }

        /// <summary>
        /// A date and time as the SQL text and parameters of this form give it: yyyy-MM-dd HH:mm:ss.
        /// Callers hand it a DateTime, boxed or not.
        /// </summary>
        private string ConvertToSqlDateTime(ValueType dateTime)
        {
            // The cast unboxes the value, so any ValueType that is not a DateTime throws
            // InvalidCastException. InvariantCulture keeps '-' and ':' whatever the user's
            // culture, and HH is the 24-hour clock.
            return ((DateTime)dateTime).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A date as the SQL text of this form gives it: yyyy-MM-dd.
        /// </summary>
        private string ConvertToSqlDate(DateTime date)
        {
            // The time of day is dropped; as above, the invariant culture fixes the separators.
            return date.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The title of a message box for the given text: a question (text ending in '?') gets the
        /// request title, any other text the message title.
        /// </summary>
        private string GetMessageTitle(string message)
        {
            // TrimEnd lets trailing spaces or a line break after the '?' still count as a
            // question; null and empty text get the message title.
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
            // "True", "true" and "TRUE" give true; "1", "yes" and null give false, unlike
            // GetBooleanFromString.
            return string.Equals(DeCryptString(word), "True", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// A price as text with two decimals in the current culture, read with either ',' or '.'
        /// as decimal sign (text that is no number counts as 0). roundOff rounds to whole units,
        /// as a bill's total to pay is rounded; showCurrency adds the currency after the amount.
        /// </summary>
        private string ConvertToPrice(string currency, string price, bool roundOff, bool showCurrency)
        {
            // Both ',' and '.' become the culture's decimal sign before parsing, so "1234,5" and
            // "1234.5" both read as 1234.5 whatever the culture.
            string separator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            double value;
            if (!double.TryParse((price ?? "").Trim().Replace(",", separator).Replace(".", separator), out value))
            {
                value = 0;
            }
            // roundOff rounds to 0 decimals, otherwise to 2, with halves going away from zero:
            // 1234.5 with roundOff becomes 1235 and is written "1235.00" under a culture with '.'
            // as decimal sign.
            value = System.Math.Round(value, roundOff ? 0 : 2, System.MidpointRounding.AwayFromZero);
            // "0.00" always writes exactly two decimals with the current culture's decimal sign
            // and adds no thousands separator.
            string text = value.ToString("0.00");
            if (showCurrency)
            {
                // The currency text follows the amount after a single space; without showCurrency
                // only the number is returned.
                text += " " + currency;
            }
            return text;
        }

        /// <summary>
        /// The digits of the text, in order; every other character is dropped.
        /// </summary>
        private string OnlyKeepNumbersInString(string text)
        {
            // "070-123 45" gives "07012345"; null gives "".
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
            // The three Norwegian codes all map to "no", so the Norwegian texts are used for
            // Bokmål and Nynorsk alike.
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
            // With serverTimeOutTcp 20 and serverAttemptsTcp 4 the increment is 5; zero or a
            // negative count of attempts gives the whole time-out, which also keeps the division
            // from dividing by zero.
            serverTimeOutTcpIncrement = serverAttemptsTcp > 0 ? serverTimeOutTcp / serverAttemptsTcp : serverTimeOutTcp;
        }

        /// <summary>
        /// The server's users file: fileNameFileUsers with advanced file settings, otherwise
        /// Users.bin in the server directory.
        /// </summary>
        private string GetUsersFileName()
        {
            // serverDirectory is joined without a separator, so it must already end with one; with
            // advanced settings but an empty fileNameFileUsers the path still falls back to
            // Users.bin.
            return useAdvancedFileSettings && !string.IsNullOrEmpty(fileNameFileUsers) ? fileNameFileUsers : serverDirectory + "Users.bin";
        }

        /// <summary>
        /// Makes the connection of that name in the server's users file this form's
        /// databaseConnection2; false when the file holds no such connection.
        /// </summary>
        private bool GetDatabaseFromServer(string connectionName)
        {
            // The name is put into stored form before the lookup because the file holds
            // EnCryptString values; a null result means no connection matched.
            string[] values = UsersFile.FindConnection(GetUsersFileName(), EnCryptString(connectionName));
            if (values == null)
            {
                return false;
            }
            // Fields not read here keep the constructor's defaults, including Windows
            // authentication with empty user name and password, so ConnectToDatabase adds no SQL
            // login for this connection.
            databaseConnection2 = new DatabaseConnections();
            databaseConnection2.Name = DeCryptString(values[0]);
            databaseConnection2.FileName = DeCryptString(values[1]);
            databaseConnection2.DataSource = DeCryptString(values[2]);
            databaseConnection2.IntegratedSecurity = DeCryptBool(values[3]);
            databaseConnection2.UserInstance = DeCryptBool(values[4]);
            // values[5] has to be a whole number in the Int16 range; otherwise Convert.ToInt16
            // throws out of this method after databaseConnection2 has already been replaced.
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
            // Name and password are both matched in stored form; null means no user has that
            // combination.
            string[] values = UsersFile.FindUser(GetUsersFileName(), EnCryptString(userName), EnCryptString(password));
            if (values == null)
            {
                return false;
            }
            int i = 0;
            // next reads the value at i and then moves i on, so every call uses up one field and
            // the order of the assignments below must match the order in the file; access reads
            // one field as a number and turns it into a UserAccess.
            Func<string> next = () => DeCryptString(values[i++]);
            Func<UserAccess> access = () => ConvertToUserAccess(Convert.ToInt16(next()));
            Users2 user = new Users2();
            // The first five values, values[0] to values[4], are the user name, full name,
            // password, password criteria and administrator flag.
            user.UserName = next(); user.FullName = next(); user.Password = next();
            user.PasswordCriteria = Convert.ToInt16(next()); user.Admin = DeCryptBool(values[i++]);
            // Customer takes values[5] to values[8] and its search cap values[9]; the later areas
            // follow in the same way, ending with the Ticket rights at values[37] to values[40].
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
            // Print, Settings and Backup are values[41] to values[43]; the Document and Offer
            // rights, BackupRemote and the other flags are not read and keep the constructor's
            // defaults.
            user.Print = DeCryptBool(values[i++]); user.Settings = DeCryptBool(values[i++]); user.Backup = DeCryptBool(values[i++]);
            // loggedInUser is replaced only after every field has been read, so a failed
            // conversion above leaves the previous user in place.
            loggedInUser = user;
            EnsureFullRightsForAdmin();
            return true;
        }

        /// <summary>
        /// All five texts end in '.', so GetMessageTitle picks the message title and never the
        /// question title.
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
        /// Reads the current user name and password from UI.tmp in the temp directory. A missing
        /// file gives false at once; any other error waits 500 ms and tries again, up to five
        /// attempts, after which an error log entry is written and false is returned.
        /// </summary>
        private Boolean LoadCurrentUser()
        {
            // ProcessStart runs once before the loop, while ProcessStop in the finally block below
            // runs after every attempt, the successful one included.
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
                        // UI.tmp must hold two length-prefixed strings of the kind
                        // BinaryWriter.Write(string) writes, the name first and then the password.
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
                        // fileStream is still null when the FileStream constructor itself threw,
                        // so this Close can throw NullReferenceException, which the empty catch
                        // swallows.
                        fileStream.Close();
                    }
                    catch
                    {
                        // ignored
                    }
                    // A missing file ends the attempts at once without a log entry; every other
                    // error is retried.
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
            // Reached only when all five attempts failed with errors other than a missing file.
            System.DateTime DateAndTime = System.DateTime.Now;
            SaveErrorLogEntry(DateAndTime, "The user could not be loaded", "");
            return false;
        }
        private Boolean LoadCurrentServer()
        {
            // With licenseType 11, fixed settings are used and SI.bin is not read: a local server,
            // time-out 20, a fixed key and no TCP client. ProcessStart is not called on this path,
            // so ProcessStop is not called either.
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
                    // SI.bin holds nine BinaryReader strings in this order: local-server flag,
                    // server, time-out, key, TCP flag, TCP address, TCP port, TCP time-out and TCP
                    // attempts. A change of order on the writing side breaks every field after it.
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
                        // A value that is not a whole number makes Convert.ToInt16 throw; the
                        // catch below logs that and the attempt is retried.
                        this.serverTimeOut = Convert.ToInt16(DeCryptString(br.ReadString()));
                        this.userDefinedServerKey = DeCryptString(br.ReadString());
                        
                        this.boolTcpClient = DeCryptBool(br.ReadString());
                        this.currentTcpIPAdress = DeCryptString(br.ReadString());
                        this.currentTcpPort = Convert.ToInt32(DeCryptString(br.ReadString()));
                        this.serverTimeOutTcp = Convert.ToInt16(DeCryptString(br.ReadString()));
                        this.serverAttemptsTcp = Convert.ToInt16(DeCryptString(br.ReadString()));
                        fileStream.Close();
                    }
                    // The increment depends on serverTimeOutTcp and serverAttemptsTcp, so it is
                    // recalculated only after the whole file has been read.
                    CalculateServerTimeOutTcpIncrement();
                    return true;
                }
                catch (Exception ex)
                {
                    System.DateTime ErrorDateAndTime = System.DateTime.Now;
                    // Unlike the user and connection loaders, this logs every failed attempt, a
                    // missing file included.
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
        /// Reads only the connection name from CI.tmp, with the same five attempts, 500 ms wait and
        /// missing-file rule as LoadCurrentUser.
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
                        // CI.tmp must start with one length-prefixed string of the kind
                        // BinaryWriter.Write(string) writes; anything after it is not read.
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
        /// Creates the form's controls, the wait timer that Dispose disposes and the profile form
        /// it opens; everything else waits for the first Load.
        /// </summary>
        public ImportFromFile()
        {
            InitializeComponent();
            timerWait = new System.Windows.Forms.Timer();
            ImportProfilesForm = new ImportProfiles();
        }
    }
}
