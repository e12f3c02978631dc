/*
 * Holds part of a WinForms form: it localizes the form's captions and sets the order of steps in
 * its disposal. It also declares nested data-holder classes and short-backed enums. Most holders
 * pair a constructor that sets defaults with a Copy method that overwrites an existing instance
 * field by field. StreamString frames UTF-16 strings on a Stream with a two-byte big-endian length
 * prefix, so ReadString can read back what WriteString wrote on the other end of the stream. Apart
 * from the captions and disposal, these types keep no shared state with the form.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Printing;
using System.IO;
using System.IO.Compression;
using System.Management;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Ekonomi
{
    public partial class VerificationYear : Form
    {
        /// <summary>
        /// Sets nine visible texts from a language code: the currency and company labels, the year
        /// group box, both list column headers, the add, delete and close buttons, and the form
        /// title. It only assigns Text properties, so it can be called again at any time to switch
        /// language. Controls it does not name keep their current captions.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            // The comparisons use string ==, which is ordinal and case-sensitive, so "EN" or
            // "en-US" match no branch. A null code also matches none, because null == "en" is
            // false.
            if (selectedLanguage == "en")
            {
                this.labelCurrency.Text = "Currency";
                this.labelCompany.Text = "Company";
                this.groupBoxYear.Text = "Fiscal year";
                this.columnHeader1.Text = "From";
                this.columnHeader2.Text = "To";
                this.buttonAdd.Text = "Add";
                this.buttonDelete.Text = "Delete";
                this.buttonClose.Text = "Close";
                this.Text = "Fiscal year";
            }
            else if (selectedLanguage == "no")
            {
                this.labelCurrency.Text = "Valuta";
                this.labelCompany.Text = "Bedrift";
                this.groupBoxYear.Text = "Regnskapsår";
                this.columnHeader1.Text = "Fra";
                this.columnHeader2.Text = "Til";
                this.buttonAdd.Text = "Legg til";
                this.buttonDelete.Text = "Slett";
                this.buttonClose.Text = "Lukk";
                this.Text = "Regnskapsår";
            }
            else if (selectedLanguage == "de")
            {
                this.labelCurrency.Text = "Valuta";
                this.labelCompany.Text = "Selskab";
                this.groupBoxYear.Text = "Regnskapsår";
                this.columnHeader1.Text = "Fra";
                this.columnHeader2.Text = "Til";
                this.buttonAdd.Text = "Tilføj";
                this.buttonDelete.Text = "Slet";
                this.buttonClose.Text = "Lukk";
                this.Text = "Regnskapsår";
            }
            else if (selectedLanguage == "fi")
            {
                this.labelCurrency.Text = "Valuutta";
                this.labelCompany.Text = "Företag";
                this.groupBoxYear.Text = "Bokföringsår";
                this.columnHeader1.Text = "Från";
                this.columnHeader2.Text = "Till";
                this.buttonAdd.Text = "Lisätä";
                this.buttonDelete.Text = "Poistaa";
                this.buttonClose.Text = "Kiinni";
                this.Text = "Bokföringsår";
            }
            else
            {
                // The fallback for every code not matched above, including null and the empty
                // string. A caller that passes an unknown code gets these captions and no error.
                this.labelCurrency.Text = "Valuta";
                this.labelCompany.Text = "Företag";
                this.groupBoxYear.Text = "Bokföringsår";
                this.columnHeader1.Text = "Från";
                this.columnHeader2.Text = "Till";
                this.buttonAdd.Text = "Lägg Till";
                this.buttonDelete.Text = "Ta Bort";
                this.buttonClose.Text = "Stäng";
                this.Text = "Bokföringsår";
            }
        }

        /// <summary>
        /// Marks the method so that, on .NET Framework, corrupted process state exceptions are
        /// delivered to its exception-handling blocks.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // The disposing path releases managed members. The finalizer path (disposing false) only
            // calls the base, because other managed objects may already be finalized by then.
            if (disposing)
            {
                // The nested try/finally blocks keep the steps in a fixed order. The base form is
                // disposed even if DisposeComponents throws, and timerWait is disposed even if either earlier
                // step throws.
                try
                {
                    // Runs first, while the base form and timerWait are still alive, so anything
                    // it touches on them is still valid.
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
                        // Runs last, after the base form is disposed, and runs even when
                        // DisposeComponents or base.Dispose throws, because it sits in the
                        // innermost finally.
                        this.timerWait.Dispose();
                    }
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        /// <summary>
        /// Holds a pair of names. Both strings start as "" rather than null, so callers can compare
        /// or concatenate them before anything is assigned.
        /// </summary>
        private class MainDatabaseTables
        {
            public string Name;
            public string ShowName;

            public MainDatabaseTables()
            {
                this.Name = "";
                this.ShowName = "";
            }
        }

        /// <summary>
        /// Holds a named pair of doubles, X and Y, that start at zero with an empty name. The code
        /// gives them no unit or range.
        /// </summary>
        private class DocumentSize
        {
            public double X;
            public double Y;
            public string Name;

            public DocumentSize()
            {
                this.X = 0;
                this.Y = 0;
                this.Name = "";
            }

            /// <summary>
            /// Overwrites this existing instance instead of returning a new one, so every reference
            /// to this object sees the copied values. The copy is shallow, but the fields are
            /// doubles and immutable strings, so no state is shared. A null argument throws
            /// NullReferenceException on the first read.
            /// </summary>
            public void Copy(DocumentSize copy)
            {
                this.X = copy.X;
                this.Y = copy.Y;
                this.Name = copy.Name;
            }
        }

        /// <summary>
        /// Holds a name, a password string, five short fields that default to 0 and three flags
        /// that default to false.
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

            public Users()
            {
                this.Name = "";
                this.Password = "";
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
            /// Assigns the same ten fields that the constructor initializes, so after the call the
            /// two objects agree on every member. The assignment order differs from the declaration
            /// order (Customer before Administrator), which has no effect because each assignment
            /// is independent.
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
        /// Holds a wider record: identity strings, an Admin flag and a password criteria short. It
        /// keeps four UserAccess levels per area (read, save new, save changes, delete), a
        /// max-search-results count for some areas and a set of boolean flags.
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
            /// A new instance starts with every UserAccess field at None, every MaxSearchResults
            /// count at 1, and Admin and all boolean flags at false. A caller must raise these
            /// values on purpose.
            /// </summary>
            public Users2()
            {
                this.UserName = "";
                this.FullName = "";
                this.Password = "";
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
            /// Copies the whole record field by field into this instance. The UserAccess members
            /// are enums and the rest are value types or strings, so no mutable object ends up
            /// shared between the two instances.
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
        /// Backed by short with explicit values, so (short)Action.SaveChanges is 2 and (Action)1 is
        /// SaveNew. A cast from a short outside 0..2 still succeeds and yields an unnamed value.
        /// </summary>
        private enum Action : short
        {
            None = 0,
            SaveNew = 1,
            SaveChanges = 2,
        }

        /// <summary>
        /// The values run from None = 0 to SelectAndPrint = 10. Each single operation sits one
        /// below its Multi form, for example Update = 3 and MultiUpdate = 4.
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
            SelectAndPrint = 10,
        }

        /// <summary>
        /// Public, unlike the private holders, because public fields of Users2 expose it through
        /// their types. The numeric order rises from None (0) through Limited (1) to Full (2), so a
        /// test such as level &gt;= UserAccess.Limited is true for Limited and Full only.
        /// </summary>
        public enum UserAccess : short
        {
            None = 0,
            Limited = 1,
            Full = 2,
        }

        /// <summary>
        /// Holds a day count as a short, so its range is -32768..32767, together with a name. A new
        /// instance has 0 days and an empty name.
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

        private class Units
        {
            public string Name;
            public string Abbreviation;

            public Units()
            {
                this.Name = "";
                this.Abbreviation = "";
            }

            public void Copy(Units copy)
            {
                this.Name = copy.Name;
                this.Abbreviation = copy.Abbreviation;
            }
        }

        /// <summary>
        /// Public holder for currency settings. A fresh instance has Suffix true, 2 decimals, Round
        /// 1, UseAbbreviation true and StringDivider set to a single space. Every other flag is
        /// false and Ignore and Redebit are 0.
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
                this.International = "";
                this.Name = "";
                this.Abbreviation = "";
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
            /// Copies all fifteen fields, including StringDivider and the two double thresholds, so
            /// a copied currency behaves like the source wherever these fields are read.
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
        /// Holds a name and a float percentage starting at 0. As a float, the value is stored in
        /// binary, so a value such as 12.5 is exact but 0.1 is approximated.
        /// </summary>
        private class Vats
        {
            public string Name;
            public float Percentage;

            public Vats()
            {
                this.Name = "";
                this.Percentage = 0;
            }

            public void Copy(Vats copy)
            {
                this.Name = copy.Name;
                this.Percentage = copy.Percentage;
            }
        }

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
        /// Holds connection settings. A new instance has WindowsAuthentication, IntegratedSecurity,
        /// UserInstance and UseUserForSQLAuth all true, and ConnectTimeOut set to 30. Name,
        /// FileName, DataSource, Username and Password start empty.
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
                this.Name = "";
                this.FileName = "";
                this.DataSource = "";
                this.WindowsAuthentication = true;
                this.Username = "";
                this.Password = "";
                this.IntegratedSecurity = true;
                this.UserInstance = true;
                this.ConnectTimeOut = 30;
                this.UseUserForSQLAuth = true;
            }

            /// <summary>
            /// Copies all ten connection fields, including the credential strings, into this
            /// existing instance.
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

        private class Countries
        {
            public string Name;
            public string Currency;

            public Countries()
            {
                this.Name = "";
                this.Currency = "";
            }

            public void Copy(Countries copy)
            {
                this.Name = copy.Name;
                this.Currency = copy.Currency;
            }
        }

        /// <summary>
        /// Holds backup settings. A new instance has a zero Frequency, Message and DatabaseNumber,
        /// every flag false, and empty name and folder strings.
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
                this.Name = "";
                this.Folder = "";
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
        /// Holds a single float percent. Copy below moves only that one field.
        /// </summary>
        private class StandardDiscounts
        {
            public float Percent;

            public StandardDiscounts()
            {
                this.Percent = 0;
            }

            public void Copy(StandardDiscounts copy)
            {
                this.Percent = copy.Percent;
            }
        }

        /// <summary>
        /// Exchanges strings over any Stream as frames of a two-byte big-endian length followed by
        /// that many UTF-16 bytes. Reader and writer must both use this class, or the same framing
        /// and encoding, to agree.
        /// </summary>
        public class StreamString
        {
            public Stream ioStream;
            /// <summary>
            /// A default UnicodeEncoding is little-endian UTF-16, and GetBytes emits no byte order
            /// mark, so every character takes two bytes (four for a surrogate pair).
            /// </summary>
            public UnicodeEncoding streamEncoding;

            public StreamString(Stream ioStream)
            {
                this.ioStream = ioStream;
                this.streamEncoding = new UnicodeEncoding();
            }

            /// <summary>
            /// Reads one frame and decodes it. Example: header bytes 0x01 and 0x2C give 1 * 256 +
            /// 44 = 300, so 300 bytes (150 UTF-16 code units) are read and turned into a string.
            /// </summary>
            public string ReadString()
            {
                // ReadByte returns -1 at end of stream. A stream that is already exhausted gives
                // -256 + -1 = -257, and the array allocation below then throws OverflowException.
                int num1 = this.ioStream.ReadByte() * 256;
                int num2 = this.ioStream.ReadByte();
                byte[] buffer = new byte[num1 + num2];
                int offset = 0, read;
                // Read may return fewer bytes than asked for, so the loop keeps reading at the
                // next offset until the frame is full. If Read returns 0 first (the stream ended),
                // the unfilled tail stays zero and decodes as NUL characters.
                while (offset < num1 + num2 && (read = this.ioStream.Read(buffer, offset, num1 + num2 - offset)) > 0)
                {
                    offset += read;
                }
                // A zero-length frame gives an empty buffer, which decodes to "". An odd byte
                // count leaves half a code unit, which the decoder turns into a replacement
                // character.
                return this.streamEncoding.GetString(buffer);
            }

            /// <summary>
            /// Encodes the string, writes the two-byte header and the payload, then flushes. A null
            /// string makes GetBytes throw before anything is written.
            /// </summary>
            public int WriteString(string outString)
            {
                byte[] bytes = this.streamEncoding.GetBytes(outString);
                int length;

                // The header can hold at most 65535, so a longer payload is cut to its first 65535
                // bytes. Only that prefix reaches the stream.
                if (bytes.Length <= 65535)
                {
                    length = bytes.Length;
                }
                else
                {
                    length = 65535;
                }

                // Splits the length into its high and low bytes. For 300 bytes, 300 / 256 = 1 and
                // the byte cast keeps 300 mod 256 = 44, giving 0x01 0x2C, which ReadString
                // recombines.
                this.ioStream.WriteByte((byte)(length / 256));
                this.ioStream.WriteByte((byte)length);
                this.ioStream.Write(bytes, 0, length);
                // Flushes after each frame so a reader on the other end can get the whole message
                // without waiting for later writes.
                this.ioStream.Flush();

                // Returns the full encoded length plus the two header bytes, taken before any cut.
                // Example: "ab" encodes to 4 bytes and returns 6. For a payload over 65535 bytes,
                // the return value is larger than the number of bytes actually written.
                return bytes.Length + 2;
            }
        }
    }
}
