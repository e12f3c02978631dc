/*
 * Holds the log window's nested data records and the form logic that restores, lays out,
 * translates and releases the window. Every record class except MainDatabaseTables pairs a
 * constructor that sets defaults with a Copy method that overwrites the instance field by field
 * from another instance, so a caller can keep an independent working copy. StreamString frames
 * UTF-16 strings with a two-byte, high-byte-first length prefix for exchange over any stream.
 * LoadLogListForm restores position, size, column widths and the shown date from a binary file,
 * retrying while the file is busy. LogListResizeForm places the controls from scale factors each
 * time the first split panel changes size, and changing the date picker by hand reloads the list.
 */
#region Import
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Management;
using System.Runtime.ExceptionServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
#endregion
namespace Ekonomi
{
    public partial class LogList : Form
    {
        #region Constructor
        /// <summary>
        /// Holds two strings, Name and ShowName, both starting empty; unlike the other records here
        /// it has no Copy method, so duplicating one means assigning both fields by hand.
        /// </summary>
        private class MainDatabaseTables
        {
            public MainDatabaseTables()
            {
                // One shared empty local is assigned to both fields, so neither is null on a fresh
                // instance and string calls on them do not throw.
                string Empty = "";
                this.Name = Empty;
                this.ShowName = Empty;
            }
            public string Name;
            public string ShowName;
        }
        /// <summary>
        /// Pairs two doubles, X and Y, with a Name; a new instance starts at zero for both numbers
        /// and an empty name.
        /// </summary>
        private class DocumentSize
        {
            public DocumentSize()
            {
                this.X = 0d;
                this.Y = 0d;
                this.Name = "";
            }
            /// <summary>
            /// Overwrites all three fields from copy; a null argument throws NullReferenceException
            /// at the first read, before any field has changed.
            /// </summary>
            public void Copy(DocumentSize copy)
            {
                this.X = copy.X;
                this.Y = copy.Y;
                this.Name = copy.Name;
            }
            public double X;
            public double Y;
            public string Name;
        }
        /// <summary>
        /// Per-user record with a name, a password string, five short levels starting at 0 and
        /// three flags starting false.
        /// </summary>
        private class Users
        {
            public Users()
            {
                string Empty = "";
                this.Name = Empty;
                this.Password = Empty;
                this.Administrator = 0;
                this.Customer = 0;
                this.Product = 0;
                this.Order = 0;
                this.Bill = 0;
                this.Print = false;
                this.Settings = false;
                this.Backup = false;
            }
            /// <summary>
            /// Copies all ten fields; none depends on another, so their order does not matter.
            /// </summary>
            public void Copy(Users copy)
            {
                this.Name = copy.Name;
                this.Password = copy.Password;
                this.Customer = copy.Customer;
                this.Administrator = copy.Administrator;
                this.Product = copy.Product;
                this.Order = copy.Order;
                this.Bill = copy.Bill;
                this.Print = copy.Print;
                this.Settings = copy.Settings;
                this.Backup = copy.Backup;
            }
            public string Name;
            public string Password;
            public short Administrator;
            public short Customer;
            public short Product;
            public short Order;
            public short Bill;
            public bool Print;
            public bool Settings;
            public bool Backup;
        }
        /// <summary>
        /// Per-user rights record: each area has a UserAccess for read, save-new, save-changes and
        /// delete, and every one starts at None, so a fresh instance grants nothing until it is
        /// filled in.
        /// </summary>
        private class Users2
        {
            public Users2()
            {
                string Empty = "";
                this.UserName = Empty;
                this.FullName = Empty;
                this.Password = Empty;
                // Admin starts false and PasswordCriteria at 0, so a new user is not an
                // administrator.
                this.Admin = false;
                this.PasswordCriteria = 0;
                this.CustomerRead = UserAccess.None;
                this.CustomerSaveNew = UserAccess.None;
                this.CustomerSaveChanges = UserAccess.None;
                this.CustomerDelete = UserAccess.None;
                // Each area that has a MaxSearchResults starts at 1 rather than 0.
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
                // The feature flags and the Log* flags all start false.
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
            /// Copies field by field; a field added to the class must also be added here and in the
            /// constructor, or copies keep the default value for it.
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
                this.CustomerDelete = copy.CustomerDelete;
                this.CustomerMaxSearchResults = copy.CustomerMaxSearchResults;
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
            public string UserName;
            public string FullName;
            public string Password;
            public bool Admin;
            /// <summary>
            /// A short, so the value is limited to -32768..32767.
            /// </summary>
            public short PasswordCriteria;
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
        }
        /// <summary>
        /// Pairs a Name with a day count; Days is a short, so it holds at most 32767.
        /// </summary>
        private class Terms
        {
            public Terms()
            {
                this.Days = 0;
                this.Name = "";
            }
            /// <summary>
            /// Overwrites both fields from copy; a null argument throws NullReferenceException.
            /// </summary>
            public void Copy(Terms copy)
            {
                this.Days = copy.Days;
                this.Name = copy.Name;
            }
            public short Days;
            public string Name;
        }
        /// <summary>
        /// Pairs a Name with an Abbreviation, both starting empty.
        /// </summary>
        private class Units
        {
            public Units()
            {
                string Empty = "";
                this.Name = Empty;
                this.Abbreviation = Empty;
            }
            public void Copy(Units copy)
            {
                this.Name = copy.Name;
                this.Abbreviation = copy.Abbreviation;
            }
            public string Name;
            public string Abbreviation;
        }
        /// <summary>
        /// Public unlike most sibling records, so it can appear in public members of the form.
        /// </summary>
        public class Currencies
        {
            public Currencies()
            {
                string Empty = "";
                this.International = Empty;
                this.Name = Empty;
                this.Abbreviation = Empty;
                // Defaults: Suffix and UseAbbreviation true, Decimals 2, Round 1 and StringDivider
                // a single space; the other flags start false and Ignore and Redebit at zero.
                this.Suffix = true;
                this.Decimals = 2;
                this.Default = false;
                this.Round = 1d;
                this.RoundUp = false;
                this.RoundDown = false;
                this.Divider = false;
                this.StringDivider = " ";
                this.UseInternational = false;
                this.UseAbbreviation = true;
                this.Ignore = 0d;
                this.Redebit = 0d;
            }
            /// <summary>
            /// Copies all fifteen fields; Default is copied too, so two instances copied from the
            /// same source both carry the same Default value.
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
        /// Percentage is a float, so a value such as 12.5 is exact but one such as 0.1 is only
        /// approximated.
        /// </summary>
        private class Vats
        {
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
            public string Name;
            public float Percentage;
        }
        /// <summary>
        /// Holds only a Name, starting empty.
        /// </summary>
        private class PriceGroup
        {
            public PriceGroup()
            {
                this.Name = "";
            }
            public void Copy(PriceGroup copy)
            {
                this.Name = copy.Name;
            }
            public string Name;
        }
        /// <summary>
        /// Connection settings; the constructor leaves the string fields empty and the four boolean
        /// fields true.
        /// </summary>
        private class DatabaseConnections
        {
            public DatabaseConnections()
            {
                string Empty = "";
                this.Name = Empty;
                this.FileName = Empty;
                this.DataSource = Empty;
                this.WindowsAuthentication = true;
                this.Username = Empty;
                this.Password = Empty;
                this.IntegratedSecurity = true;
                this.UserInstance = true;
                // ConnectTimeOut starts at 30 and, being a short, cannot exceed 32767.
                this.ConnectTimeOut = 30;
                this.UseUserForSQLAuth = true;
            }
            /// <summary>
            /// Overwrites all ten fields, Password included, from copy.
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
        }
        /// <summary>
        /// Pairs a country Name with a Currency string.
        /// </summary>
        private class Countries
        {
            public Countries()
            {
                string Empty = "";
                this.Name = Empty;
                this.Currency = Empty;
            }
            public void Copy(Countries copy)
            {
                this.Name = copy.Name;
                this.Currency = copy.Currency;
            }
            public string Name;
            public string Currency;
        }
        /// <summary>
        /// A new instance starts with empty Name and Folder, all flags false and all counts at
        /// zero.
        /// </summary>
        private class Backups
        {
            public Backups()
            {
                string Empty = "";
                this.Name = Empty;
                this.Folder = Empty;
                this.Frequency = 0;
                this.Overwrite = false;
                this.Message = 0;
                this.Database = false;
                this.Settings = false;
                this.Users = false;
                this.DatabaseNumber = 0;
            }
            /// <summary>
            /// Copies all nine fields from copy.
            /// </summary>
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
            public string Name;
            public string Folder;
            public short Frequency;
            public bool Overwrite;
            public short Message;
            public bool Database;
            public bool Settings;
            public bool Users;
            public short DatabaseNumber;
        }
        /// <summary>
        /// Holds only a Name, starting empty.
        /// </summary>
        private class Titles
        {
            public Titles()
            {
                this.Name = "";
            }
            public void Copy(Titles copy)
            {
                this.Name = copy.Name;
            }
            public string Name;
        }
        /// <summary>
        /// Holds one float Percent, starting at 0.
        /// </summary>
        private class StandardDiscounts
        {
            public StandardDiscounts()
            {
                this.Percent = 0f;
            }
            public void Copy(StandardDiscounts copy)
            {
                this.Percent = copy.Percent;
            }
            public float Percent;
        }
        /// <summary>
        /// Frames strings on a stream as a two-byte length, high byte first, followed by that many
        /// bytes of UTF-16; both ends must use this class or the same framing.
        /// </summary>
        public class StreamString
        {
            public StreamString(Stream ioStream)
            {
                this.ioStream = ioStream;
                // UnicodeEncoding is little-endian UTF-16, and GetBytes emits no byte-order mark,
                // so "abc" encodes to 6 bytes.
                this.streamEncoding = new UnicodeEncoding();
            }
            public string ReadString()
            {
                int len = 0;
                // The first byte read is the high byte: a prefix of 0x01 0x2C gives 1*256 + 44 =
                // 300 bytes to read.
                len = this.ioStream.ReadByte() * 256;
                len += this.ioStream.ReadByte();
                byte[] inBuffer = new byte[len];
                int offset = 0, read;
                // Stream.Read may return fewer bytes than asked, as on pipes or sockets, so the
                // loop keeps reading until len bytes arrive or Read returns 0 at end of stream.
                while (offset < len && (read = ioStream.Read(inBuffer, offset, len - offset)) > 0)
                {
                    offset += read;
                }
                // Decodes the whole buffer as UTF-16; with 300 bytes that is 150 UTF-16 code
                // units.
                return streamEncoding.GetString(inBuffer);
            }
            /// <summary>
            /// Writes the length prefix, then the bytes, then flushes; the return value is the
            /// encoded byte count plus the two prefix bytes.
            /// </summary>
            public int WriteString(string outString)
            {
                int len = 0;
                byte[] outBuffer = streamEncoding.GetBytes(outString);
                int len1 = outBuffer.Length;
                // 65535 is the largest count two bytes can express, so a longer encoding is cut to
                // its first 65535 bytes.
                if (len1 <= 65535)
                {
                    len = len1;
                }
                else
                {
                    len = 65535;
                }
                // len/256 is the high byte and the cast of len keeps its low eight bits: for 300
                // bytes the prefix is 1 then 44, matching what ReadString rebuilds.
                this.ioStream.WriteByte((byte)(len / 256));
                this.ioStream.WriteByte((byte)len);
                this.ioStream.Write(outBuffer, 0, len);
                // Flushing after each string pushes it to the other end at once rather than
                // leaving it in a buffer.
                this.ioStream.Flush();
                return outBuffer.Length + 2;
            }
            public Stream ioStream;
            public UnicodeEncoding streamEncoding;
        }
        /// <summary>
        ///  Type of Transaction
        /// </summary>
        private enum SqlTransactionType : short
        {
            /// <summary>
            /// No transaction
            /// </summary>
            None = 0,
            // 1
            Select,
            // 2
            MultiSelect,
            // 3
            Update,
            // 4
            MultiUpdate,
            // 5
            Insert,
            // 6
            MultiInsert,
            // 7
            Delete,
            // 8
            MultiDelete,
            // 9
            SelectAndExport,
            // 10
            SelectAndPrint
        }
        /// <summary>
        ///  User Access
        /// </summary>
        public enum UserAccess : short
        {
            /// <summary>
            /// No access
            /// </summary>
            None = 0,
            /// <summary>
            /// With None = 0, Limited is 1 and Full is 2, stored as a short.
            /// </summary>
            Limited,
            Full
        }
        #endregion
        #region Form - Load
        /// <summary>
        /// Returns true only after every stored value has been read and applied; returns false at
        /// once when the file is missing, or after maxLoadAttempts failed attempts.
        /// </summary>
        private bool LoadLogListForm()
        {
            BinaryReader r;
            FileStream s = null;
            // n counts failed attempts; a missing file returns before it is incremented.
            int n = 0;
            while (n < this.maxLoadAttempts)
            {
                try
                {
                    // The file is opened for reading and shared for reading only, so
                    // opening fails while another handle is writing the file. That IOException
                    // lands in the catch below and is retried after a pause.
                    s = new FileStream(formDirectory + "LogList.frm", FileMode.Open, FileAccess.Read);
                    r = new BinaryReader(s);
                    // The first stored string is read and discarded; BinaryReader.ReadString takes
                    // the next length-prefixed string, so reads must follow the writer's order
                    // exactly.
                    r.ReadString();
                    // Convert.ToInt16 throws on non-numeric text or values outside -32768..32767;
                    // that exception goes to the catch and counts as a failed attempt, even though
                    // earlier lines may already have moved the form.
                    this.Location = new Point(Convert.ToInt16(r.ReadString()), Convert.ToInt16(r.ReadString()));
                    // Width and height go through a Point because this Size constructor takes a
                    // Point; both come from the next two stored strings.
                    this.Size = new Size(new Point(Convert.ToInt16(r.ReadString()), Convert.ToInt16(r.ReadString())));
                    this.columnHeader1.Width = Convert.ToInt16(r.ReadString());
                    this.columnHeader2.Width = Convert.ToInt16(r.ReadString());
                    // Convert.ToDateTime parses with the current culture. The picker is not
                    // focused while this runs, so its ValueChanged handler does not call
                    // UpdateLogList here.
                    this.dateTimePickerLog.Value = Convert.ToDateTime(r.ReadString());
                    // Closing the stream releases the file handle before returning; the reader
                    // holds no handle of its own.
                    s.Close();
                    return true;
                }
                catch (Exception E)
                {
                    // s is still null if the FileStream constructor threw, so Close may raise
                    // NullReferenceException, which the empty catch absorbs.
                    try
                    {
                        s.Close();
                    }
                    catch
                    {
                    }
                    // A missing file will not appear by waiting, so the method returns false at
                    // once instead of retrying.
                    if (E is FileNotFoundException)
                    {
                        return false;
                    }
                    else
                    {
                        // Any other failure, such as the file being locked or a value failing to
                        // parse, waits timeBetweenSaveLoad milliseconds and tries again; the sleep
                        // blocks the calling thread, which here is the UI thread.
                        Thread.Sleep((int)this.timeBetweenSaveLoad);
                        n += 1;
                    }
                }
            }
            // Reached only after maxLoadAttempts failures; if maxLoadAttempts is 0 or less, the
            // loop never runs and the method returns false.
            return false;
        }
        #endregion
        #region Form - Resize
        /// <summary>
        /// Places each control by adding how far the form has grown beyond its scaled design size
        /// to the control's scaled design position or size, so the right and bottom edges follow
        /// the window.
        /// </summary>
        private void LogListResizeForm()
        {
            // moveX is the growth in width: with autoScaleRatioX 1, autoScaleExtraX 0 and a form
            // 562 wide, moveX = 562 - 462 - 0 = 100, so the split container becomes 422 + 100 =
            // 522 wide and buttonClose moves to x = 459.
            int moveX = this.Size.Width - Convert.ToInt32(this.autoScaleRatioX * 462) - Convert.ToInt32(this.autoScaleExtraX * 0.5);
            // moveY2 is the same for height against the design height 224; a form 300 high at
            // ratio 1 gives 76, so the container is 133 + 76 = 209 high.
            int moveY2 = this.Size.Height - Convert.ToInt32(this.autoScaleRatioY * 224) - Convert.ToInt32(this.autoScaleExtraY * 0.5);
            this.splitContainer1.Size = new Size(new Point(Convert.ToInt32(this.autoScaleRatioX * 422) + moveX, Convert.ToInt32(this.autoScaleRatioY * 133) + moveY2));
            // The list fills the left panel, less 8 scaled pixels each way, so it depends on
            // SplitterDistance as well as on the form size.
            this.listViewLogList.Size = new Size(new Point(this.splitContainer1.SplitterDistance - Convert.ToInt32(this.autoScaleRatioX * 8), this.splitContainer1.Height - Convert.ToInt32(this.autoScaleRatioY * 8)));
            this.buttonClose.Location = new Point(Convert.ToInt32(this.autoScaleRatioX * 359) + moveX, Convert.ToInt32(this.autoScaleRatioY * 151) + moveY2);
            // The width left to the right of the splitter, less 68 scaled pixels, is capped at
            // 120: width 522 with SplitterDistance 200 gives 254, which becomes 120.
            short l = (short)(this.splitContainer1.Width - this.splitContainer1.SplitterDistance - Convert.ToInt32(this.autoScaleRatioX * 68));
            if (l > Convert.ToInt32(this.autoScaleRatioX * 120))
            {
                l = (short)Convert.ToInt32(this.autoScaleRatioX * 120);
            }
            this.textBoxDate.Size = new Size(new Point((int)l, Convert.ToInt32(this.autoScaleRatioY * 20)));
            // Same starting width as the date box but capped at 600, so in the example above the
            // title box keeps all 254.
            short p = (short)(this.splitContainer1.Width - this.splitContainer1.SplitterDistance - Convert.ToInt32(this.autoScaleRatioX * 68));
            if (p > Convert.ToInt32(this.autoScaleRatioX * 600))
            {
                p = (short)Convert.ToInt32(this.autoScaleRatioX * 600);
            }
            this.textBoxTitle.Size = new Size(new Point((int)p, Convert.ToInt32(this.autoScaleRatioY * 20)));
            // The text box takes the right panel's width less 13 and the container height less 62
            // scaled pixels, so it grows in both directions.
            this.textBoxText.Size = new Size(new Point(this.splitContainer1.Width - this.splitContainer1.SplitterDistance - Convert.ToInt32(this.autoScaleRatioX * 13), this.splitContainer1.Height - Convert.ToInt32(this.autoScaleRatioY * 62)));
            // The date label and picker keep their x position and move only down, staying in line
            // with buttonClose.
            this.labelLogDate.Location = new Point(Convert.ToInt32(this.autoScaleRatioX * 12), Convert.ToInt32(this.autoScaleRatioY * 156) + moveY2);
            this.dateTimePickerLog.Location = new Point(Convert.ToInt32(this.autoScaleRatioX * 83), Convert.ToInt32(this.autoScaleRatioY * 154) + moveY2);
        }
        /// <summary>
        /// Panel1 changes size when the splitter moves as well as when the container grows, so the
        /// controls that depend on SplitterDistance are recomputed in both cases.
        /// </summary>
        private void splitContainer1_Panel1_SizeChanged(object sender, EventArgs e)
        {
            LogListResizeForm();
        }
        #endregion
        #region Form - Buttons
        /// <summary>
        /// Delegates to CloseForm rather than calling Close directly.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.CloseForm();
        }
        #endregion
        #region Form - Date-, Time and NumericUpDowns
        /// <summary>
        /// Reloads the list only while the picker has focus, so values set in code, as in
        /// LoadLogListForm, do not trigger a reload; a user change does.
        /// </summary>
        private void dateTimePickerLog_ValueChanged(object sender, EventArgs e)
        {
            bool Focused = true;
            if (this.dateTimePickerLog.Focused == Focused)
            {
                this.UpdateLogList();
            }
        }
        #endregion
        #region Form - Others
        /// <summary>
        /// Sets the column, label, button and window texts for "en", "no" or "de"; any other value,
        /// null included, falls through to the final set.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            if (selectedLanguage == "en")
            {
                this.columnHeader1.Text = "Date";
                this.columnHeader2.Text = "Title";
                this.labelDate.Text = "Time";
                this.labelTitle.Text = "Title";
                this.buttonClose.Text = "Close";
                this.labelLogDate.Text = "Show log from";
                this.Text = "Log";
            }
            else if (selectedLanguage == "no")
            {
                this.columnHeader1.Text = "Dato";
                this.columnHeader2.Text = "Titel";
                this.labelDate.Text = "Tid";
                this.labelTitle.Text = "Titel";
                this.buttonClose.Text = "Lukk";
                this.labelLogDate.Text = "Vis log fra";
                this.Text = "Logg";
            }
            else if (selectedLanguage == "de")
            {
                this.columnHeader1.Text = "Dato";
                this.columnHeader2.Text = "Titel";
                this.labelDate.Text = "Tid";
                this.labelTitle.Text = "Titel";
                this.buttonClose.Text = "Lukk";
                this.labelLogDate.Text = "Vis log fra";
                this.Text = "Log";
            }
            else
            {
                // Default branch, used for every code not matched above.
                this.columnHeader1.Text = "Datum";
                this.columnHeader2.Text = "Titel";
                this.labelDate.Text = "Tid";
                this.labelTitle.Text = "Titel";
                this.buttonClose.Text = "Stäng";
                this.labelLogDate.Text = "Visa log från";
                this.Text = "Logg";
            }
        }
        #endregion
        #region Constructor and other functions
        /// <summary>
        /// Releases resources in nested finally blocks. base.Dispose still runs if DisposeComponents
        /// throws, and timerWait is still disposed if base.Dispose throws.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // With disposing true, reached from an explicit Dispose call, managed members are
            // released; the false branch is the finaliser path, where only the base class is told
            // to clean up.
            if (disposing)
            {
                try
                {
                    this.DisposeComponents();
                }
                finally
                {
                    try
                    {
                        base.Dispose(true);
                    }
                    finally
                    {
                        // Runs even if DisposeComponents or base.Dispose threw, so the timer is
                        // always released on the disposing path; the pending exception still
                        // propagates afterwards.
                        this.timerWait.Dispose();
                    }
                }
            }
            else
            {
                // The finaliser path releases neither components nor the timer, since other
                // managed objects may already be finalised at that point.
                base.Dispose(false);
            }
        }
        #endregion
    }
}
