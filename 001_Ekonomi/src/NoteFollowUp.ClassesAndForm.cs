/*
 * Defines the note follow-up form's nested helper types and its form logic. The helpers are a
 * length-prefixed UTF-16 string framer for streams, plain records for settings and user
 * permissions with field-by-field Copy methods, and two enums with fixed short values. The form
 * part saves and restores window position, size, column widths and splitter position in one file,
 * and Save and Load must read and write the same fields in the same order. The list handlers share
 * currentColumnNote and currentSortAscendingNote to toggle sort direction. The selection handler
 * fills the detail pane, and ClearItem resets it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class NoteFollowUp : Form
    {
        /// <summary>
        /// Each member has an explicit short value, so a stored or compared number keeps mapping to
        /// the same member even if the members are reordered; the Multi variants sit directly after
        /// their single counterparts.
        /// </summary>
        private enum SqlTransactionType : short
        {
            None = 0,
            Select = 1,
            MultiSelect = 2,
            Update = 3,
            MultiUpdate = 4,
            Insert = 5,
            MultiInsert = 6,
            Delete = 7,
            MultiDelete = 8,
            SelectAndExport = 9,
            SelectAndPrint = 10
        }

        /// <summary>
        /// Public access level used by the many permission fields of Users2; None is 0, so a
        /// default-initialised field means no access.
        /// </summary>
        public enum UserAccess : short
        {
            None = 0,
            Limited = 1,
            Full = 2
        }

        /// <summary>
        /// Frames strings on a stream as a two-byte big-endian byte count followed by that many
        /// UTF-16 little-endian bytes. For example, "Hi" encodes to 4 bytes, so the stream receives
        /// 0x00, 0x04 and then the four character bytes.
        /// </summary>
        public class StreamString
        {
            /// <summary>
            /// The stream is used as given and is never closed here, so whoever passes it in keeps
            /// ownership and must close it.
            /// </summary>
            public Stream ioStream;
            /// <summary>
            /// UnicodeEncoding with default settings is little-endian, and GetBytes emits no byte
            /// order mark, so only the character bytes follow the length header.
            /// </summary>
            public UnicodeEncoding streamEncoding;

            /// <summary>
            /// Wraps an existing stream without reading or writing anything; the first call to
            /// ReadString or WriteString starts at the stream's current position.
            /// </summary>
            public StreamString(Stream ioStream)
            {
                this.ioStream = ioStream;
                streamEncoding = new UnicodeEncoding();
            }

            /// <summary>
            /// Reads one frame written by WriteString. It builds the byte count from the high byte
            /// and then the low byte, reads until that many bytes have arrived, and decodes them as
            /// UTF-16.
            /// </summary>
            public string ReadString()
            {
                // High byte first: a header of 0x01, 0x02 gives 1 * 256 + 2 = 258 bytes.
                int num = ioStream.ReadByte() * 256;
                num = ioStream.ReadByte() + num;
                // The buffer is sized to the declared count up front, so a header of 0x00, 0x00
                // yields an empty array and an empty string.
                byte[] numArray = new byte[num];
                int offset = 0, read;
                // Read may return fewer bytes than asked for, especially on pipes and network
                // streams, so the loop keeps reading into the remaining space until the count is
                // met or Read returns 0 at end of stream.
                while (offset < num && (read = ioStream.Read(numArray, offset, num - offset)) > 0)
                {
                    offset += read;
                }
                // If the stream ended early, the unread tail of the buffer is still zero bytes and
                // is decoded along with the rest.
                return streamEncoding.GetString(numArray);
            }

            /// <summary>
            /// Writes outString as one frame: a two-byte length header, the encoded bytes, then a
            /// flush so the peer can read the frame at once.
            /// </summary>
            public int WriteString(string outString)
            {
                // The length is in bytes, not characters, so each UTF-16 code unit counts two; a
                // 10-character string gives 20.
                int length = streamEncoding.GetBytes(outString).Length;
                int num;
                // The header holds at most 65535, so a longer encoding is capped at that many
                // bytes and only that prefix is written.
                num = length > ushort.MaxValue ? ushort.MaxValue : length;
                length = num;
                // Writes length / 256 as the high byte and the cast of length as the low byte,
                // because casting to byte keeps only the low 8 bits; 258 becomes 0x01 then 0x02.
                ioStream.WriteByte((byte) (length / 256));
                ioStream.WriteByte((byte) length);
                ioStream.Write(streamEncoding.GetBytes(outString), 0, length);
                // Flushing pushes the frame out of any stream buffer now rather than when the
                // stream is later closed.
                ioStream.Flush();
                // Returns the byte count of the full encoding plus the two header bytes, for
                // example 22 for a 10-character string.
                return streamEncoding.GetBytes(outString).Length + 2;
            }
        }

        /// <summary>
        /// Pairs a table's Name with a ShowName; both start empty rather than null, so string
        /// operations on a fresh instance do not throw.
        /// </summary>
        private class MainDatabaseTables
        {
            public string Name;
            public string ShowName;

            public MainDatabaseTables()
            {
                string empty = string.Empty;
                Name = empty;
                ShowName = empty;
            }
        }

        /// <summary>
        /// A named pair of double dimensions, starting at 0.0, 0.0 with an empty name.
        /// </summary>
        private class DocumentSize
        {
            public double X;
            public double Y;
            public string Name;

            public DocumentSize()
            {
                X = 0.0;
                Y = 0.0;
                Name = "";
            }

            /// <summary>
            /// Overwrites this instance's fields with those of copy, so the two objects stay
            /// separate afterwards; a null argument throws NullReferenceException.
            /// </summary>
            public void Copy(DocumentSize copy)
            {
                X = copy.X;
                Y = copy.Y;
                Name = copy.Name;
            }
        }

        /// <summary>
        /// A user record with short values for five areas and three boolean rights, all starting at
        /// zero or false.
        /// </summary>
        private class Users
        {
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

            /// <summary>
            /// Strings start empty and every numeric or boolean right starts at 0 or false, so a
            /// new user holds no rights until fields are set.
            /// </summary>
            public Users()
            {
                string empty = string.Empty;
                Name = empty;
                Password = empty;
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
            /// Copies all ten fields from copy into this instance. Strings are immutable, so
            /// sharing their references between the two objects has no side effects.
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
        /// Extended user record: for each business area it holds Read, SaveNew, SaveChanges and
        /// Delete access levels, and for some areas a MaxSearchResults limit, followed by feature
        /// flags and per-operation Log flags.
        /// </summary>
        private class Users2
        {
            public string UserName;
            public string FullName;
            public string Password;
            public bool Admin;
            public short PasswordCriteria;
            public UserAccess CustomerRead;
            public UserAccess CustomerSaveNew;
            public UserAccess CustomerSaveChanges;
            public UserAccess CustomerDelete;
            /// <summary>
            /// The MaxSearchResults fields exist only for Customer, Order, Bill, Payment, Document
            /// and Offer; Template, Verification, Company and Ticket have none.
            /// </summary>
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
            /// <summary>
            /// The Log flags come in the same groups as the Select through Delete members of
            /// SqlTransactionType, plus Export, Print and Email.
            /// </summary>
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
            /// A new Users2 starts with every access level at UserAccess.None, every flag false and
            /// Admin false.
            /// </summary>
            public Users2()
            {
                string empty = string.Empty;
                UserName = empty;
                FullName = empty;
                Password = empty;
                Admin = false;
                PasswordCriteria = 0;
                CustomerRead = UserAccess.None;
                CustomerSaveNew = UserAccess.None;
                CustomerSaveChanges = UserAccess.None;
                CustomerDelete = UserAccess.None;
                // Every MaxSearchResults field defaults to 1, not 0.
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
            /// Copies every field from copy into this instance, one assignment per field. A field
            /// added to the class must also be added here, or Copy will silently leave it at its
            /// old value.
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
        /// A payment-term style record: a name with a day count, starting at 0 and empty.
        /// </summary>
        private class Terms
        {
            public short Days;
            public string Name;

            public Terms()
            {
                Days = 0;
                Name = "";
            }

            /// <summary>
            /// Copies Days and Name from copy; a null argument throws NullReferenceException.
            /// </summary>
            public void Copy(Terms copy)
            {
                Days = copy.Days;
                Name = copy.Name;
            }
        }

        /// <summary>
        /// Holds a unit name and its abbreviation, both starting as empty strings.
        /// </summary>
        private class Units
        {
            public string Name;
            public string Abbreviation;

            public Units()
            {
                string empty = string.Empty;
                Name = empty;
                Abbreviation = empty;
            }

            public void Copy(Units copy)
            {
                Name = copy.Name;
                Abbreviation = copy.Abbreviation;
            }
        }

        /// <summary>
        /// Currency formatting settings. Its public Copy and default constructor let callers
        /// outside the form build and duplicate instances.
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
            /// Unlike most records here, the defaults are not all empty or false: Suffix true,
            /// Decimals 2, Round 1.0, StringDivider a single space and UseAbbreviation true, while
            /// Ignore and Redebit start at 0.0.
            /// </summary>
            public Currencies()
            {
                string empty = string.Empty;
                International = empty;
                Name = empty;
                Abbreviation = empty;
                Suffix = true;
                Decimals = 2;
                Default = false;
                Round = 1.0;
                RoundUp = false;
                RoundDown = false;
                Divider = false;
                StringDivider = " ";
                UseInternational = false;
                UseAbbreviation = true;
                Ignore = 0.0;
                Redebit = 0.0;
            }

            /// <summary>
            /// Copies all fifteen fields from copy, in a different order from the constructor but
            /// covering the same set.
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

        /// <summary>
        /// A named percentage stored as a float, starting at 0.0f with an empty name.
        /// </summary>
        private class Vats
        {
            public string Name;
            public float Percentage;

            public Vats()
            {
                Name = "";
                Percentage = 0.0f;
            }

            /// <summary>
            /// Copies Name and Percentage from copy into this instance.
            /// </summary>
            public void Copy(Vats copy)
            {
                Name = copy.Name;
                Percentage = copy.Percentage;
            }
        }

        /// <summary>
        /// Holds only a name; Copy exists so it can be duplicated the same way as the other
        /// records.
        /// </summary>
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
        /// Database connection settings with a name, file name, data source, credentials and
        /// connection flags.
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
            /// Four boolean settings default to true, UserInstance among them, and ConnectTimeOut
            /// defaults to 30; the string fields start empty.
            /// </summary>
            public DatabaseConnections()
            {
                string empty = string.Empty;
                Name = empty;
                FileName = empty;
                DataSource = empty;
                WindowsAuthentication = true;
                Username = empty;
                Password = empty;
                IntegratedSecurity = true;
                UserInstance = true;
                // ConnectTimeOut is a short, so it holds at most 32767.
                ConnectTimeOut = 30;
                UseUserForSQLAuth = true;
            }

            /// <summary>
            /// Copies all ten fields from copy, including Username and Password, into this
            /// instance.
            /// </summary>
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

        /// <summary>
        /// Holds a country Name and a Currency string, both starting empty.
        /// </summary>
        private class Countries
        {
            public string Name;
            public string Currency;

            public Countries()
            {
                string empty = string.Empty;
                Name = empty;
                Currency = empty;
            }

            public void Copy(Countries copy)
            {
                Name = copy.Name;
                Currency = copy.Currency;
            }
        }

        /// <summary>
        /// Backup job settings: a name and folder, short Frequency, Message and DatabaseNumber
        /// values, and flags for Overwrite and for including Database, Settings and Users.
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

            /// <summary>
            /// Every short starts at 0, every flag at false and both strings empty.
            /// </summary>
            public Backups()
            {
                string empty = string.Empty;
                Name = empty;
                Folder = empty;
                Frequency = 0;
                Overwrite = false;
                Message = 0;
                Database = false;
                Settings = false;
                Users = false;
                DatabaseNumber = 0;
            }

            /// <summary>
            /// Copies all nine fields from copy into this instance.
            /// </summary>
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

        /// <summary>
        /// Holds only a Name string, starting empty.
        /// </summary>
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
        /// Holds one float Percent, starting at 0.0f.
        /// </summary>
        private class StandardDiscounts
        {
            public float Percent;

            public StandardDiscounts()
            {
                Percent = 0.0f;
            }

            public void Copy(StandardDiscounts copy)
            {
                Percent = copy.Percent;
            }
        }

        /// <summary>
        /// Writes the form layout to NoteFwUp.frm in formDirectory, trying up to maxSaveAttempts
        /// times with a pause of timeBetweenSaveLoad between failures. It returns true after the
        /// first complete write and false if every attempt fails.
        /// </summary>
        private bool SaveNoteFollowUpForm()
        {
            // Declared outside the loop so the catch block and the final cleanup can reach the
            // stream from the last attempt.
            FileStream output = null;
            for (int index = 0; index < maxSaveAttempts; ++index)
            {
                try
                {
                    // FileMode.Create truncates an existing file, so each attempt rewrites the
                    // layout from the start.
                    output = new FileStream(formDirectory + "NoteFwUp.frm", FileMode.Create);
                    // BinaryWriter.Write(string) writes a 7-bit-encoded length prefix followed by
                    // UTF-8 bytes; LoadNoteFollowUpForm relies on this through
                    // BinaryReader.ReadString.
                    BinaryWriter binaryWriter = new BinaryWriter(output);
                    // A fixed marker string comes first, and the loader reads it and discards it.
                    binaryWriter.Write("NoteFwUp");
                    // Each number is written as text rather than as a binary int.
                    // LoadNoteFollowUpForm reads them back in exactly this order: X, Y, width,
                    // height, five column widths, then the splitter distance.
                    binaryWriter.Write(Location.X.ToString());
                    binaryWriter.Write(Location.Y.ToString());
                    binaryWriter.Write(Size.Width.ToString());
                    binaryWriter.Write(Size.Height.ToString());
                    binaryWriter.Write(columnHeader1.Width.ToString());
                    binaryWriter.Write(columnHeader2.Width.ToString());
                    binaryWriter.Write(columnHeader3.Width.ToString());
                    binaryWriter.Write(columnHeader4.Width.ToString());
                    binaryWriter.Write(columnHeader5.Width.ToString());
                    // The splitter distance is written last, and the loader reads it with
                    // Convert.ToInt32 while every other value is read as Int16.
                    binaryWriter.Write(splitContainer1.SplitterDistance.ToString());
                    // Closing the FileStream flushes its buffer to disk before the method reports
                    // success.
                    output.Close();
                    return true;
                }
                catch (Exception)
                {
                    // The close is wrapped because output may still be null if the constructor
                    // threw, and a failing close must not stop the retry.
                    try
                    {
                        output.Close();
                    }
                    catch (Exception)
                    {
                    }
                    // The pause gives another holder of the file time to release it before the
                    // next attempt.
                    Thread.Sleep(timeBetweenSaveLoad);
                }
            }
            // Repeats the guarded close once all attempts have failed; if output is null or
            // already closed, the error is swallowed.
            try
            {
                output.Close();
            }
            catch (Exception)
            {
            }
            // Every attempt failed; the file on disk may be empty or partially written.
            return false;
        }

        /// <summary>
        /// Restores the form layout from NoteFwUp.frm, retrying up to maxLoadAttempts times. It
        /// returns false immediately when the file does not exist and true once every value has
        /// been applied.
        /// </summary>
        private bool LoadNoteFollowUpForm()
        {
            // Kept outside the loop so the catch block can close the stream from the failed
            // attempt.
            FileStream input = null;
            for (int index = 0; index < maxLoadAttempts; ++index)
            {
                try
                {
                    // Opens read-only, so a missing file raises FileNotFoundException, which the
                    // catch handles separately.
                    input = new FileStream(formDirectory + "NoteFwUp.frm", FileMode.Open, FileAccess.Read);
                    BinaryReader binaryReader = new BinaryReader(input);
                    // Skips the leading marker string without checking its value.
                    binaryReader.ReadString();
                    // Location and Size are assigned directly, so the form moves and resizes as
                    // the values are read. Values outside the Int16 range of -32768 to 32767 throw
                    // OverflowException and send the attempt to the retry path.
                    Location = new Point(Convert.ToInt16(binaryReader.ReadString()), Convert.ToInt16(binaryReader.ReadString()));
                    // Builds a Size from a Point, so the first value becomes Width and the second
                    // Height; "800" and "600" give an 800 by 600 form.
                    Size = new Size(new Point(Convert.ToInt16(binaryReader.ReadString()), Convert.ToInt16(binaryReader.ReadString())));
                    // Column widths are applied in header order, matching the order
                    // SaveNoteFollowUpForm wrote them.
                    columnHeader1.Width = Convert.ToInt16(binaryReader.ReadString());
                    columnHeader2.Width = Convert.ToInt16(binaryReader.ReadString());
                    columnHeader3.Width = Convert.ToInt16(binaryReader.ReadString());
                    columnHeader4.Width = Convert.ToInt16(binaryReader.ReadString());
                    columnHeader5.Width = Convert.ToInt16(binaryReader.ReadString());
                    // Applied last; if this or any earlier step throws, properties already set in
                    // this attempt keep their new values.
                    splitContainer1.SplitterDistance = Convert.ToInt32(binaryReader.ReadString());
                    input.Close();
                    return true;
                }
                catch (Exception ex)
                {
                    // Guarded because input is null when the FileStream constructor itself threw.
                    try
                    {
                        input.Close();
                    }
                    catch (Exception)
                    {
                    }
                    // A missing file is treated as having no saved layout, so there is no retry
                    // and no delay.
                    if (ex is FileNotFoundException)
                        return false;
                    // Any other failure, such as a locked file, unreadable data or a number that
                    // does not parse, waits and tries again from the beginning of the file.
                    Thread.Sleep(timeBetweenSaveLoad);
                }
            }
            // Reached only after maxLoadAttempts failures that were not file-not-found.
            return false;
        }

        /// <summary>
        /// Rebuilds the note list on demand through UpdateNoteFollowUpList.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            UpdateNoteFollowUpList();
        }

        /// <summary>
        /// Relays every size change of the splitter's second panel to NoteFollowUpResizeForm, so
        /// the layout follows both form resizes and splitter drags.
        /// </summary>
        private void splitContainer1_Panel2_SizeChanged(object sender, EventArgs e)
        {
            NoteFollowUpResizeForm();
        }

        /// <summary>
        /// Empty handler; selection is processed in listViewNote_MouseUp instead.
        /// </summary>
        private void listViewNote_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Delegates closing to CloseForm rather than calling Close directly.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            CloseForm();
        }

        /// <summary>
        /// Empty handler; activating an item has no effect beyond the selection handling done on
        /// mouse up.
        /// </summary>
        private void listViewNote_ItemActivate(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Changing the date reloads the list at once, using the same path as button1.
        /// </summary>
        private void dateTimePicker_ValueChanged(object sender, EventArgs e)
        {
            UpdateNoteFollowUpList();
        }

        /// <summary>
        /// Empty handler; all mouse work happens on button release.
        /// </summary>
        private void listViewNote_MouseDown(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// On mouse release, shows the first selected item in list order in the detail pane, or
        /// clears the pane when nothing is selected. Handling it on release means the ListView has
        /// already updated Selected for the click.
        /// </summary>
        private void listViewNote_MouseUp(object sender, MouseEventArgs e)
        {
            // flag is simply true, so the test below checks Selected == true.
            bool flag = true;
            int index = 0;
            // The count check guards the do-while, which would otherwise index item 0 of an empty
            // list.
            if (0 < listViewNote.Items.Count)
            {
                do
                {
                    // Only the first match is used, so with several items selected only the
                    // topmost one fills the pane.
                    if (listViewNote.Items[index].Selected == flag)
                    {
                        // SubItems[4] is the fifth column, whose header SetSelectedLanguage labels
                        // as the note.
                        textBox.Text = listViewNote.Items[index].SubItems[4].Text;
                        dateTimePickerFollowUp.Enabled = true;
                        buttonDontFollowUp.Enabled = true;
                        // SubItems[1] is the follow-up column. Its text is parsed with
                        // Convert.ToDateTime under the current culture, so the list must have
                        // written it in a format that culture reads.
                        DateTime dateTime = Convert.ToDateTime(listViewNote.Items[index].SubItems[1].Text);
                        dateTimePickerFollowUp.Value = dateTime;
                        // Returning here skips ClearItem, leaving the pane enabled for this item.
                        return;
                    }
                    ++index;
                }
                while (index < listViewNote.Items.Count);
            }
            // Reached when the list is empty or nothing is selected, such as after a click on
            // blank space.
            ClearItem();
        }

        /// <summary>
        /// Returns the detail pane to its idle state: the follow-up date picker and the
        /// close-follow-up button are disabled and the note text is emptied. It is public, so
        /// callers outside the form can reset the pane too.
        /// </summary>
        public void ClearItem()
        {
            dateTimePickerFollowUp.Enabled = false;
            buttonDontFollowUp.Enabled = false;
            textBox.Text = "";
        }

        /// <summary>
        /// Sorts the note list by the clicked column. Clicking the current sort column flips the
        /// direction, and clicking another column starts ascending. For example, column 2 clicked
        /// three times sorts ascending, then descending, then ascending, and a click on column 0
        /// sorts it ascending.
        /// </summary>
        private void listViewNote_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            bool flag = true;
            // The detail pane is emptied on every header click, whether or not a selection
            // survives the sort.
            ClearItem();
            // currentColumnNote holds the column of the previous sort; the comparison decides
            // between flipping and restarting.
            if (e.Column == currentColumnNote)
            {
                // The two branches together flip the bool: true becomes false and false becomes
                // true.
                if (currentSortAscendingNote == flag)
                {
                    currentSortAscendingNote = false;
                }
                else if (!currentSortAscendingNote)
                {
                    currentSortAscendingNote = true;
                }
            }
            else
            {
                // A different column always starts in ascending order, regardless of the previous
                // direction.
                currentSortAscendingNote = true;
            }
            // Stored as a short, so the next click on this column is recognised as a repeat and
            // flips the direction.
            currentColumnNote = (short) e.Column;
            // The actual ordering is done by SortListView with the chosen column and direction.
            SortListView(listViewNote, (short) e.Column, currentSortAscendingNote);
        }

        /// <summary>
        /// Sets every visible caption on the form for a language code: "en", "no" and "de" each
        /// have their own branch.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            // The comparisons are exact and case-sensitive, so "EN" or "en-US" take the final
            // branch.
            if (selectedLanguage == "en")
            {
                columnHeader1.Text = "Date";
                columnHeader2.Text = "Follow up";
                columnHeader3.Text = "Type";
                columnHeader4.Text = "Number";
                columnHeader5.Text = "Note";
                buttonDontFollowUp.Text = "Close Follow-up";
                buttonClose.Text = "Close";
                labelDate.Text = "Until date";
                Text = "Follow up note";
            }
            else if (selectedLanguage == "no")
            {
                columnHeader1.Text = "Dato";
                columnHeader2.Text = "Oppfølging";
                columnHeader3.Text = "Type";
                columnHeader4.Text = "Nummer";
                columnHeader5.Text = "Notat";
                buttonDontFollowUp.Text = "Lukke Oppfølging";
                buttonClose.Text = "Lukk";
                labelDate.Text = "Inntil dato";
                Text = "Oppfølging notat";
            }
            else if (selectedLanguage == "de")
            {
                columnHeader1.Text = "Dato";
                columnHeader2.Text = "Opfølgning";
                columnHeader3.Text = "Type";
                columnHeader4.Text = "Nummer";
                columnHeader5.Text = "Note";
                buttonDontFollowUp.Text = "Lukke Opfølgning";
                buttonClose.Text = "Lukk";
                labelDate.Text = "Indtil dato";
                Text = "Opfølgning note";
            }
            else
            {
                // Any other code, including null or an empty string, falls through to this branch,
                // which makes it the default caption set.
                columnHeader1.Text = "Datum";
                columnHeader2.Text = "Följ upp";
                columnHeader3.Text = "Typ";
                columnHeader4.Text = "Nummer";
                columnHeader5.Text = "Notering";
                buttonDontFollowUp.Text = "Avsluta Uppföljning";
                buttonClose.Text = "Stäng";
                labelDate.Text = "Fram till datum";
                Text = "Följ upp notering";
            }
        }

        /// <summary>
        /// The attribute is the .NET Framework opt-in for catch and finally handling of
        /// corrupted-state exceptions, and Dispose applies it to the cleanup chain below.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose; when called with false,
            // only the base cleanup runs.
            if (disposing)
            {
                // The nested try/finally blocks make the later steps run even if an earlier one
                // throws: first DisposeComponents, then base.Dispose(true), and finally
                // timerWait.Dispose.
                try
                {
                    DisposeComponents();
                }
                finally
                {
                    // base.Dispose(true) runs even if DisposeComponents threw.
                    try
                    {
                        base.Dispose(true);
                    }
                    finally
                    {
                        // Runs last and even if base.Dispose threw, so the timer is released on
                        // every explicit Dispose.
                        timerWait.Dispose();
                    }
                }
            }
            else
            {
                // With disposing false, managed fields such as timerWait are left alone and only
                // the base form's cleanup runs.
                base.Dispose(false);
            }
        }
    }
}
