/*
 * Holds nested record classes for users, access rights, currencies, VAT rates, units, terms,
 * backups, database connections and similar settings for the payment export form. Each class sets
 * fixed defaults in its constructor and can take over another instance's values through a
 * field-by-field Copy. StreamString writes and reads UTF-16 strings on a stream behind a two-byte
 * big-endian length, so both ends of the stream must use the same framing. Filter check boxes and
 * combo boxes send their change events to ValidateComboBoxes, and each check box first enables, or
 * disables and clears, its paired combo box. SetSelectedLanguage sets every caption from one of
 * four fixed text sets, and Dispose releases components, the base form and the wait timer in a set
 * order.
 */
using System.Windows.Forms;
using System;
using System.Runtime.ExceptionServices;

namespace Ekonomi
{
    public partial class ExportListPayment : Form
    {
        /// <summary>
        /// Kinds of database operation, stored as short, with values 0 to 10: a None value, then
        /// single and multi-row forms of select, update, insert and delete in pairs, then the two
        /// select-then-export and select-then-print kinds.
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
        /// Three access levels, stored as short and numbered in rising order of rights: None is 0,
        /// Limited is 1 and Full is 2.
        /// </summary>
        public enum UserAccess : short
        {
            None = 0,
            Limited = 1,
            Full = 2
        }

        /// <summary>
        /// Pairs a table's Name with a separate ShowName, both starting as empty strings rather
        /// than null.
        /// </summary>
        private class MainDatabaseTables
        {
            public string Name;

            public string ShowName;

            public MainDatabaseTables()
            {
                // The chained assignment gives Name the empty string and then copies that same
                // value into ShowName, so both fields start empty.
                string text = (this.Name = "");
                this.ShowName = text;
            }
        }

        /// <summary>
        /// A named page size, with X and Y held as doubles and every field starting at zero or the
        /// empty string.
        /// </summary>
        private class DocumentSize
        {
            public double X;

            public double Y;

            public string Name;

            public DocumentSize()
            {
                this.X = 0.0;
                this.Y = 0.0;
                this.Name = "";
            }

            /// <summary>
            /// Overwrites all three fields with the values from the argument; a null argument
            /// throws NullReferenceException at the first field access.
            /// </summary>
            public void Copy(DocumentSize copy)
            {
                this.X = copy.X;
                this.Y = copy.Y;
                this.Name = copy.Name;
            }
        }

        /// <summary>
        /// An older user record that holds its per-area rights (Administrator, Customer, Product,
        /// Order, Bill) as short numbers and three plain feature switches as booleans.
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
            /// A new user has empty name and password, every short right at 0 and every feature
            /// switch off, so it has no rights until values are copied or assigned.
            /// </summary>
            public Users()
            {
                string text = (this.Name = "");
                this.Password = text;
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
            /// Copies every one of the ten fields from the argument, in a different order from the
            /// declarations; the order has no effect because each field is assigned on its own.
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
        }

        /// <summary>
        /// The fuller user record: each business area has Read, SaveNew, SaveChanges and Delete
        /// levels as UserAccess, some areas add a search-result cap, and feature switches and Log*
        /// flags are booleans.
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
            /// A per-area cap on search results. Customer, Order, Bill, Payment, Document and Offer
            /// have one; Template, Verification, Company and Ticket do not.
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
            /// Starts a user with the least access: empty strings, Admin off, PasswordCriteria 0,
            /// every UserAccess field None, every boolean false, and each search cap set to 1.
            /// </summary>
            public Users2()
            {
                string text = (this.UserName = "");
                this.FullName = text;
                this.Password = text;
                this.Admin = false;
                this.PasswordCriteria = 0;
                this.CustomerRead = UserAccess.None;
                this.CustomerSaveNew = UserAccess.None;
                this.CustomerSaveChanges = UserAccess.None;
                this.CustomerDelete = UserAccess.None;
                // The search caps default to 1, not 0, so a new user record allows a single result
                // rather than none.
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
            /// Copies every field declared above, including all search caps and Log* flags. A field
            /// added to the class must also be added here, or Copy will silently keep the old value
            /// for it.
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
        }

        /// <summary>
        /// A payment term: a name and a day count held as short, which limits it to 32767 days.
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

            public void Copy(Terms copy)
            {
                this.Days = copy.Days;
                this.Name = copy.Name;
            }
        }

        /// <summary>
        /// A unit with a full Name and an Abbreviation, both starting as empty strings.
        /// </summary>
        private class Units
        {
            public string Name;

            public string Abbreviation;

            public Units()
            {
                string text = (this.Name = "");
                this.Abbreviation = text;
            }

            public void Copy(Units copy)
            {
                this.Name = copy.Name;
                this.Abbreviation = copy.Abbreviation;
            }
        }

        /// <summary>
        /// Describes how a currency is named and rounded; unlike most records here it is public, so
        /// it can be used outside the form.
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

            public Currencies()
            {
                // The chained assignment leaves International, Name and Abbreviation all as the
                // empty string; the local text only carries that value along.
                string text = (this.International = (this.Name = (this.Abbreviation = "")));
                // Defaults: the symbol follows the amount (Suffix true), two decimals, the
                // abbreviation shown rather than the international code, and no rounding direction
                // forced.
                this.Suffix = true;
                this.Decimals = 2;
                this.Default = false;
                // Round starts at 1.0, and Ignore and Redebit start at 0.0.
                this.Round = 1.0;
                this.RoundUp = false;
                this.RoundDown = false;
                this.Divider = false;
                // StringDivider defaults to a single space while Divider starts off, so a
                // separator is already set before Divider is switched on.
                this.StringDivider = " ";
                this.UseInternational = false;
                this.UseAbbreviation = true;
                this.Ignore = 0.0;
                this.Redebit = 0.0;
            }

            /// <summary>
            /// Copies all fifteen fields from the argument, including the rounding and divider
            /// settings.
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
        /// A named VAT rate held as a float Percentage, starting at 0 with an empty name.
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
        /// A price group that holds only a name, starting as the empty string.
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
        /// Settings for one database connection: file, data source, credentials, security flags and
        /// a timeout.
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

            public DatabaseConnections()
            {
                // Name, FileName and DataSource start empty, and Username and Password then take
                // that same empty value.
                string text = (this.Name = (this.FileName = (this.DataSource = "")));
                this.WindowsAuthentication = true;
                this.Username = (this.Password = text);
                this.IntegratedSecurity = true;
                this.UserInstance = true;
                // New connections default to Windows authentication, integrated security, a user
                // instance, UseUserForSQLAuth on and a ConnectTimeOut of 30.
                this.ConnectTimeOut = 30;
                this.UseUserForSQLAuth = true;
            }

            /// <summary>
            /// Copies all ten fields, including the Password string, from the argument.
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
        /// A country paired with a currency, held as a plain string.
        /// </summary>
        private class Countries
        {
            public string Name;

            public string Currency;

            public Countries()
            {
                // The chained assignment sets Currency and then Name to the empty string; the
                // local text is not used again.
                string text = (this.Name = (this.Currency = ""));
            }

            public void Copy(Countries copy)
            {
                this.Name = copy.Name;
                this.Currency = copy.Currency;
            }
        }

        /// <summary>
        /// A backup profile: target Folder, Frequency and Message codes as shorts, flags for what
        /// to include (Database, Settings, Users), and a DatabaseNumber.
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
            /// New profiles start with no folder, zero codes and every content flag off, so they
            /// include nothing until set.
            /// </summary>
            public Backups()
            {
                string text = (this.Name = (this.Folder = ""));
                this.Frequency = 0;
                this.Overwrite = false;
                this.Message = 0;
                this.Database = false;
                this.Settings = false;
                this.Users = false;
                this.DatabaseNumber = 0;
            }

            /// <summary>
            /// Copies all nine fields from the argument.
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
        }

        /// <summary>
        /// A title that holds only its name, starting as the empty string.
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
        /// A standard discount percentage held as a float, starting at 0.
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
        /// Frames strings on a stream. Each string is written as a two-byte length, high byte
        /// first, followed by that many bytes of UTF-16 text, and ReadString expects the same
        /// layout.
        /// </summary>
        public class StreamString
        {
            public System.IO.Stream ioStream;

            /// <summary>
            /// A default UnicodeEncoding, which is little-endian UTF-16; GetBytes adds no
            /// byte-order mark, so the length counts only the text bytes.
            /// </summary>
            public System.Text.UnicodeEncoding streamEncoding;

            public StreamString(System.IO.Stream ioStream)
            {
                this.ioStream = ioStream;
                this.streamEncoding = new System.Text.UnicodeEncoding();
            }

            /// <summary>
            /// Reads one framed string: the first two bytes give the payload length, then the
            /// payload is read and decoded as UTF-16.
            /// </summary>
            public string ReadString()
            {
                // Builds the length from the first byte as the high part and the second as the low
                // part; for example, bytes 0x01 then 0x2C give 256 + 44 = 300 bytes, which is 150
                // UTF-16 characters.
                int num = this.ioStream.ReadByte() * 256;
                num += this.ioStream.ReadByte();
                byte[] array = new byte[num];
                int offset = 0, read;
                // Read may return fewer bytes than asked for, so the loop keeps reading into the
                // rest of the array; it stops once num bytes have arrived or Read returns 0, and
                // any unread tail stays zero.
                while (offset < num && (read = this.ioStream.Read(array, offset, num - offset)) > 0)
                {
                    offset += read;
                }
                // Decodes the whole buffer, so a zero length gives the empty string.
                return this.streamEncoding.GetString(array);
            }

            /// <summary>
            /// Writes one string in the framed layout and returns the number of bytes it reports as
            /// sent.
            /// </summary>
            public int WriteString(string outString)
            {
                byte[] bytes = this.streamEncoding.GetBytes(outString);
                int val;
                // The two-byte prefix can hold at most 65535, so the written length is capped
                // there; for 40000 characters (80000 bytes), val becomes 65535.
                if (bytes.Length <= 65535)
                {
                    val = bytes.Length;
                }
                else
                {
                    val = 65535;
                }
                // The high byte is val / 256; for 6 bytes this is 0, and for 65535 it is 255.
                this.ioStream.WriteByte((byte)(val / 256));
                // The cast keeps only the low eight bits, so 6 gives 0x06 and 65535 gives 0xFF.
                this.ioStream.WriteByte((byte)val);
                // Writes only the first val bytes of the encoded text, so the payload always
                // matches the prefix.
                this.ioStream.Write(bytes, 0, val);
                // Flushes after each string so that a reader on the other end gets the whole frame
                // without waiting for more writes.
                this.ioStream.Flush();
                // Returns the full encoded length plus the two prefix bytes: "Hej" is 6 bytes and
                // returns 8, while the 80000-byte example returns 80002 even though only 65535
                // payload bytes were written.
                return bytes.Length + 2;
            }
        }

        /// <summary>
        /// Each combo box's committed selection passes that combo box to ValidateComboBoxes, so one
        /// shared routine handles every filter value.
        /// </summary>
        private void comboBoxAmount_SelectionChangeCommitted(object sender, EventArgs e)
        {
            this.ValidateComboBoxes(this.comboBoxAmount);
        }

        private void comboBoxCurrency_SelectionChangeCommitted(object sender, EventArgs e)
        {
            this.ValidateComboBoxes(this.comboBoxCurrency);
        }

        private void comboBoxLB_SelectionChangeCommitted(object sender, EventArgs e)
        {
            this.ValidateComboBoxes(this.comboBoxLB);
        }

        private void comboBoxFinalised_SelectionChangeCommitted(object sender, EventArgs e)
        {
            this.ValidateComboBoxes(this.comboBoxFinalised);
        }

        private void comboBoxAccounted_SelectionChangeCommitted(object sender, EventArgs e)
        {
            this.ValidateComboBoxes(this.comboBoxAccounted);
        }

        /// <summary>
        /// The Customer number check box controls its combo box: unchecking disables it and clears
        /// its text, checking enables it again.
        /// </summary>
        private void checkBoxCustomerNumber_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.checkBoxCustomerNumber.Checked)
            {
                this.comboBoxCustomerNumber.Enabled = false;
                // Clearing the text means a disabled filter keeps no leftover value that the
                // validation or export could still read.
                this.comboBoxCustomerNumber.Text = "";
            }
            else
            {
                this.comboBoxCustomerNumber.Enabled = true;
            }
            // Validation runs after the enable state and text are set, in both the checked and
            // unchecked cases, so it sees the box's final state.
            this.ValidateComboBoxes(this.comboBoxCustomerNumber);
        }

        /// <summary>
        /// Name filter toggle, following the same disable-and-clear, then validate, pattern as the
        /// customer number.
        /// </summary>
        private void checkBoxName_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.checkBoxName.Checked)
            {
                this.comboBoxName.Enabled = false;
                this.comboBoxName.Text = "";
            }
            else
            {
                this.comboBoxName.Enabled = true;
            }
            this.ValidateComboBoxes(this.comboBoxName);
        }

        /// <summary>
        /// Organisation number filter toggle, following the same pattern.
        /// </summary>
        private void checkBoxOrganisationNumber_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.checkBoxOrganisationNumber.Checked)
            {
                this.comboBoxOrganisationNumber.Enabled = false;
                this.comboBoxOrganisationNumber.Text = "";
            }
            else
            {
                this.comboBoxOrganisationNumber.Enabled = true;
            }
            this.ValidateComboBoxes(this.comboBoxOrganisationNumber);
        }

        /// <summary>
        /// The three filter combo boxes also validate on a committed selection, not only when their
        /// check box changes.
        /// </summary>
        private void comboBoxOrganisationNumber_SelectionChangeCommitted(object sender, EventArgs e)
        {
            this.ValidateComboBoxes(this.comboBoxOrganisationNumber);
        }

        private void comboBoxCustomerNumber_SelectionChangeCommitted(object sender, EventArgs e)
        {
            this.ValidateComboBoxes(this.comboBoxCustomerNumber);
        }

        private void comboBoxName_SelectionChangeCommitted(object sender, EventArgs e)
        {
            this.ValidateComboBoxes(this.comboBoxName);
        }

        /// <summary>
        /// Sets every button, label and check box caption, and the window title, from one fixed
        /// text set chosen by the language code.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            // Codes are matched exactly and case-sensitively, so "EN" or "en-GB" does not match.
            if (selectedLanguage == "en")
            {
                this.buttonCancel.Text = "Cancel";
                this.buttonOK.Text = "OK";
                this.checkBoxDate.Text = "Date";
                this.groupBoxFile.Text = "File format";
                this.labelTextType.Text = "Delineate";
                this.label1.Text = "File type";
                this.labelDataType.Text = "Type";
                this.checkBoxBillNumber.Text = "Invoice number";
                this.checkBoxOcr.Text = "OCR";
                this.checkBoxReference.Text = "Reference";
                this.checkBoxAmount.Text = "amount";
                this.checkBoxFromAccount.Text = "From account";
                this.checkBoxToAccount.Text = "To account";
                this.checkBoxCurrency.Text = "Currency";
                this.checkBoxAccounted.Text = "Accounted";
                this.checkBoxLB.Text = "Suppliersbetalning";
                this.checkBoxFinalised.Text = "Verified";
                this.checkBoxOrganisationNumber.Text = "Organisation number";
                this.checkBoxName.Text = "Customer name";
                this.checkBoxCustomerNumber.Text = "Customer number";
                base.Text = "Export list";
            }
            else if (selectedLanguage == "no")
            {
                this.buttonCancel.Text = "Avbryt";
                this.buttonOK.Text = "OK";
                this.checkBoxDate.Text = "Dato";
                this.groupBoxFile.Text = "Filformat";
                this.labelTextType.Text = "Avgrense";
                this.label1.Text = "Filtype";
                this.labelDataType.Text = "Type";
                this.checkBoxBillNumber.Text = "Fakturanummer";
                this.checkBoxOcr.Text = "OCR";
                this.checkBoxReference.Text = "Referanse";
                this.checkBoxAmount.Text = "beløp";
                this.checkBoxFromAccount.Text = "Fra konto";
                this.checkBoxToAccount.Text = "Til konto";
                this.checkBoxCurrency.Text = "Valuta";
                this.checkBoxAccounted.Text = "Bokførd";
                this.checkBoxLB.Text = "Leverandørsbetalning";
                this.checkBoxFinalised.Text = "Verifisert";
                this.checkBoxOrganisationNumber.Text = "Organisasjonsnummer";
                this.checkBoxName.Text = "Kundenavn";
                this.checkBoxCustomerNumber.Text = "Kundenummer";
                base.Text = "Eksporter liste";
            }
            else if (selectedLanguage == "de")
            {
                this.buttonCancel.Text = "Afbryd";
                this.buttonOK.Text = "OK";
                this.checkBoxDate.Text = "Dato";
                this.groupBoxFile.Text = "Filformat";
                this.labelTextType.Text = "Afgrænse";
                this.label1.Text = "Filtype";
                this.labelDataType.Text = "Type";
                this.checkBoxBillNumber.Text = "Fakturanummer";
                this.checkBoxOcr.Text = "OCR";
                this.checkBoxReference.Text = "Reference";
                this.checkBoxAmount.Text = "beløb";
                this.checkBoxFromAccount.Text = "Fra konto";
                this.checkBoxToAccount.Text = "Til konto";
                this.checkBoxCurrency.Text = "Valuta";
                this.checkBoxAccounted.Text = "Bogført";
                this.checkBoxLB.Text = "Leverandørsbetalning";
                this.checkBoxFinalised.Text = "Bekræftet";
                this.checkBoxOrganisationNumber.Text = "Organisationsnummer";
                this.checkBoxName.Text = "Kundenavn";
                this.checkBoxCustomerNumber.Text = "kundenummer";
                base.Text = "Eksport liste";
            }
            else
            {
                this.buttonCancel.Text = "Avbryt";
                this.buttonOK.Text = "OK";
                this.checkBoxDate.Text = "Datum";
                this.groupBoxFile.Text = "Filformat";
                this.labelTextType.Text = "Avgränsa";
                this.label1.Text = "Filtyp";
                this.labelDataType.Text = "Typ";
                this.checkBoxBillNumber.Text = "Fakturanummer";
                this.checkBoxOcr.Text = "OCR";
                this.checkBoxReference.Text = "Referens";
                this.checkBoxAmount.Text = "Belopp";
                this.checkBoxFromAccount.Text = "Från konto";
                this.checkBoxToAccount.Text = "Till konto";
                this.checkBoxCurrency.Text = "Valuta";
                this.checkBoxAccounted.Text = "Bokförd";
                this.checkBoxLB.Text = "Leverantörsbetalning";
                this.checkBoxFinalised.Text = "Verifierad mot faktura";
                this.checkBoxOrganisationNumber.Text = "Organisationsnummer";
                this.checkBoxName.Text = "Kundnamn";
                this.checkBoxCustomerNumber.Text = "Kundnummer";
                base.Text = "Exportera lista";
            }
        }

        /// <summary>
        /// The attribute lets this method handle process-corrupted-state exceptions on .NET
        /// Framework; the cleanup below is protected by nested try/finally blocks.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // Managed objects are released only when called through Dispose; the finalizer path
            // just forwards to the base form.
            if (disposing)
            {
                try
                {
                    // DisposeComponents runs first; the finally blocks make the later steps run
                    // even if it throws.
                    this.DisposeComponents();
                }
                finally
                {
                    try
                    {
                        // The base form is disposed next, inside its own try, so a throw here
                        // still lets the timer be disposed.
                        base.Dispose(true);
                    }
                    finally
                    {
                        // timerWait is disposed last, after the form and its components.
                        this.timerWait.Dispose();
                    }
                }
            }
            else
            {
                // On the finalizer path, only the base form's unmanaged cleanup runs; the timer
                // and components are not touched.
                base.Dispose(false);
            }
        }
    }
}
