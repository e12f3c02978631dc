/*
 * Holds the in-memory records and enumerations that Form1 works with: user rights, lookup lists
 * such as terms, units, currencies, VAT rates, countries and titles, database connection and
 * backup settings, customer list columns, theme colours and fonts, payments read from files, and
 * machine details. Each record fills every field in its constructor, and most records have a Copy
 * method that overwrites an existing instance field by field. An edited working copy can therefore
 * be written back into an object that other code already holds. ConnectToDatabase is the one
 * method here that acts on a record: it turns a DatabaseConnections record into an unopened
 * SqlConnection. The enumerations give every member an explicit short value.
 */
using System;
using System.Drawing;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class Form1 : Form
    {
        #region DataClasses

        /// <summary>
        /// Returns a new, unopened connection for the given settings, built as DatabaseEdit's
        /// PopulateData builds it; SQL authentication adds the user and password.
        /// </summary>
        private SqlConnection ConnectToDatabase(DatabaseConnections databaseConnection)
        {
            // The parts are joined with semicolons, and the bool and short fields become text
            // through ToString. With the defaults of DatabaseConnections, a DataSource of (local)
            // and a FileName of C:\Data\E.mdf, the result is Data
            // Source=(local);AttachDbFilename=C:\Data\E.mdf;Integrated Security=True;Connect
            // Timeout=30;User Instance=True. The trailing empty string adds nothing.
            string connectionString = "Data Source=" + databaseConnection.DataSource + ";AttachDbFilename=" + databaseConnection.FileName + ";Integrated Security=" + databaseConnection.IntegratedSecurity +
                ";Connect Timeout=" + databaseConnection.ConnectTimeOut + ";User Instance=" + databaseConnection.UserInstance + "";
            // Only this flag decides whether credentials are appended, while Integrated Security
            // is written above from its own field. If IntegratedSecurity is still true, SqlClient
            // logs on with the Windows account and ignores the User ID and Password added here.
            // Both flags must be false for SQL authentication to take effect.
            if (databaseConnection.WindowsAuthentication == false)
            {
                // The credentials come after User Instance, so the finished string ends with the
                // password. An empty Username still produces "User ID=" with nothing after it.
                connectionString += ";User ID=" + databaseConnection.Username + ";Password=" + databaseConnection.Password;
            }
            // The SqlConnection constructor only parses the string, and nothing reaches the server
            // until the caller calls Open. A malformed string makes this constructor throw
            // ArgumentException. The caller owns the returned connection and has to dispose of it.
            return new SqlConnection(connectionString);
        }

        /// <summary>
        /// Both names start empty rather than null, as do the string fields of the other records
        /// here. String members can therefore be compared or measured without a null check until
        /// something assigns null.
        /// </summary>
        private class MainDatabaseTables
        {
            public string Name;
            public string ShowName;

            public MainDatabaseTables()
            {
                // Strings cannot change, so both fields can share one empty instance. Assigning a
                // new value to Name later leaves ShowName empty. The other constructors here use
                // the same pattern.
                string text = "";
                Name = text;
                ShowName = text;
            }
        }

        /// <summary>
        /// A size made of two doubles and a name, and a new one is 0 by 0 with no name. Nothing
        /// here checks that X and Y are positive.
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
            /// Copy overwrites this instance in place, so any code holding a reference to it sees
            /// the new values. Strings end up shared with the source object. Passing null throws a
            /// NullReferenceException before any field changes. The other record classes' Copy
            /// methods follow the same rule.
            /// </summary>
            public void Copy(DocumentSize copy)
            {
                X = copy.X;
                Y = copy.Y;
                Name = copy.Name;
            }
        }

        /// <summary>
        /// Module rights are short levels, while Print, Settings and Backup are on/off flags. A new
        /// Users has level 0 and false everywhere.
        /// </summary>
        private class Users
        {
            public string Name;
            public string Password;
            /// <summary>
            /// The five module rights are shorts with no range check, so any value from -32768 to
            /// 32767 can be stored in them.
            /// </summary>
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
                string text = "";
                Name = text;
                Password = text;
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
            /// Copies every field, Password included, though not in declaration order. A field
            /// added to Users must be added here and in the constructor, or Copy leaves it at its
            /// old value.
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
        /// Rights are held per module and per action as UserAccess values, next to plain on/off
        /// flags. A new Users2 has None for every action and false for every flag, so it grants
        /// nothing until values are assigned or copied in.
        /// </summary>
        private class Users2
        {
            public string UserName;
            public string FullName;
            public string Password;
            /// <summary>
            /// Admin is a single flag held beside the per-module rights, and nothing in this class
            /// makes it override or fill in those rights.
            /// </summary>
            public bool Admin;
            public short PasswordCriteria;
            /// <summary>
            /// Each module repeats the same four actions: Read, SaveNew, SaveChanges and Delete.
            /// Customer, Order, Bill, Payment, Document and Offer also carry a MaxSearchResults
            /// count, while Template, Verification, Company and Ticket have none.
            /// </summary>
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
            /// <summary>
            /// The flags from Print to ChangePassword are plain yes-or-no rights, with no level in
            /// between, unlike the UserAccess fields above.
            /// </summary>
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
            /// By name, the Log flags follow the SqlTransactionType members Select through
            /// MultiDelete, plus Export and Print. LogEmail has no counterpart there, and
            /// SelectAndExport and SelectAndPrint have no flag.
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

            public Users2()
            {
                string text = "";
                UserName = text;
                FullName = text;
                Password = text;
                Admin = false;
                PasswordCriteria = 0;
                // Every action starts at None, so a right compared with UserAccess.Limited using
                // >= fails for a new user until it is raised.
                CustomerRead = UserAccess.None;
                CustomerSaveNew = UserAccess.None;
                CustomerSaveChanges = UserAccess.None;
                CustomerDelete = UserAccess.None;
                // The per-module search limits start at 1 rather than 0, in every module that has
                // one.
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
                // Every yes-or-no right starts false, Admin included, so a new Users2 describes
                // the most restricted user this class can hold.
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
            /// Mirrors every field of the class one for one. A field added to Users2 needs a line
            /// here as well as in the constructor, or a copy keeps its old value for that field
            /// without any error.
            /// </summary>
            public void Copy(Users2 copy)
            {
                UserName = copy.UserName;
                FullName = copy.FullName;
                Password = copy.Password;
                Admin = copy.Admin;
                PasswordCriteria = copy.PasswordCriteria;
                // UserAccess is an enum, which is a value type, so each right is copied as a value
                // and later changes to the source leave this object as it was. Strings are shared
                // with the source, but because they cannot change, the effect is the same.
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
        /// A named count of days. Days is a short, so its positive range is 0 to 32767, and a new
        /// term has 0 days and no name.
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

            public void Copy(Terms copy)
            {
                Days = copy.Days;
                Name = copy.Name;
            }
        }

        /// <summary>
        /// A unit keeps its full name and its abbreviation as two separate texts, both starting
        /// empty.
        /// </summary>
        private class Units
        {
            public string Name;
            public string Abbreviation;

            public Units()
            {
                string text = "";
                Name = text;
                Abbreviation = text;
            }

            public void Copy(Units copy)
            {
                Name = copy.Name;
                Abbreviation = copy.Abbreviation;
            }
        }

        /// <summary>
        /// Unlike most records here, this class is public, so code outside Form1 can name it as
        /// Form1.Currencies.
        /// </summary>
        public class Currencies
        {
            public string International;
            public string Name;
            public string Abbreviation;
            public bool Suffix;
            /// <summary>
            /// Decimals is a short count with no range check here.
            /// </summary>
            public short Decimals;
            public double Round;
            /// <summary>
            /// RoundUp and RoundDown are separate flags, so both can be true at once, although the
            /// constructor turns both off.
            /// </summary>
            public bool RoundUp;
            public bool RoundDown;
            public bool Default;
            public bool Divider;
            public string StringDivider;
            /// <summary>
            /// UseInternational and UseAbbreviation are also separate flags, and only
            /// UseAbbreviation is on by default.
            /// </summary>
            public bool UseInternational;
            public bool UseAbbreviation;
            /// <summary>
            /// Ignore and Redebit are doubles that start at 0.0 and are copied as they are.
            /// </summary>
            public double Ignore;
            public double Redebit;

            /// <summary>
            /// A new currency starts with Suffix and UseAbbreviation on, UseInternational off, 2
            /// decimals and a Round of 1.0. Both RoundUp and RoundDown start off. StringDivider
            /// holds a space even though Divider starts off, so turning Divider on has a value
            /// ready.
            /// </summary>
            public Currencies()
            {
                string text = "";
                International = text;
                Name = text;
                Abbreviation = text;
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
            /// Copies all fifteen fields. The doubles Round, Ignore and Redebit keep their exact
            /// bits, so the copy compares equal with == to its source unless a value is NaN.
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
            /// <summary>
            /// Percentage is a float and Copy transfers it unchanged. A value such as 12.5 is held
            /// exactly, while one such as 25.1 is only approximated, so compare it with a tolerance
            /// rather than with ==.
            /// </summary>
            public float Percentage;

            public Vats()
            {
                Name = "";
                Percentage = 0f;
            }

            /// <summary>
            /// Percentage keeps the same float bits, so the copy and its source compare equal with
            /// == unless the value is NaN.
            /// </summary>
            public void Copy(Vats copy)
            {
                Name = copy.Name;
                Percentage = copy.Percentage;
            }
        }

        /// <summary>
        /// A price group holds nothing but its Name, which starts empty.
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
        /// Holds the values ConnectToDatabase reads to build a connection string: DataSource,
        /// FileName, the two authentication flags, user, password, UserInstance and ConnectTimeOut.
        /// </summary>
        private class DatabaseConnections
        {
            public string Name;
            public string FileName;
            public string DataSource;
            /// <summary>
            /// When true, ConnectToDatabase leaves Username and Password out of the connection
            /// string.
            /// </summary>
            public bool WindowsAuthentication;
            public string Username;
            public string Password;
            public bool IntegratedSecurity;
            public bool UserInstance;
            /// <summary>
            /// SqlClient reads Connect Timeout in seconds, so the default of 30 waits half a minute
            /// for the server before Open fails.
            /// </summary>
            public short ConnectTimeOut;
            public bool UseUserForSQLAuth;

            /// <summary>
            /// A new connection defaults to Windows authentication with integrated security, a user
            /// instance and UseUserForSQLAuth on, with a ConnectTimeOut of 30. ConnectTimeOut is a
            /// short, so it cannot exceed 32767.
            /// </summary>
            public DatabaseConnections()
            {
                string text = "";
                Name = text;
                FileName = text;
                DataSource = text;
                WindowsAuthentication = true;
                Username = text;
                Password = text;
                IntegratedSecurity = true;
                UserInstance = true;
                ConnectTimeOut = 30;
                UseUserForSQLAuth = true;
            }

            /// <summary>
            /// Copies all ten fields, Password and UseUserForSQLAuth included. A new field that
            /// affects the connection would need a line here as well as in ConnectToDatabase.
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
        /// Currency is held as text, and nothing in this class ties it to a Currencies record.
        /// </summary>
        private class Countries
        {
            public string Name;
            public string Currency;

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

        private class Backups
        {
            public string Name;
            public string Folder;
            /// <summary>
            /// Frequency, Message and DatabaseNumber are shorts with no range check.
            /// </summary>
            public short Frequency;
            public bool Overwrite;
            public short Message;
            /// <summary>
            /// Database, Settings and Users are three independent flags, so any mix of them,
            /// including none, can be stored.
            /// </summary>
            public bool Database;
            public bool Settings;
            public bool Users;
            public short DatabaseNumber;

            /// <summary>
            /// Every backup option starts off, with Frequency, Message and DatabaseNumber at 0.
            /// </summary>
            public Backups()
            {
                string text = "";
                Name = text;
                Folder = text;
                Frequency = 0;
                Overwrite = false;
                Message = 0;
                Database = false;
                Settings = false;
                Users = false;
                DatabaseNumber = 0;
            }

            /// <summary>
            /// Copies all nine fields, so the copy keeps the same folder and every flag and code of
            /// its source.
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
        /// A title is only a name, and a new one is empty.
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
        /// Percent is a float like Vats.Percentage and starts at 0, and nothing here limits it to
        /// the range 0 to 100.
        /// </summary>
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

        /// <summary>
        /// All text fields start as empty strings rather than null, and the type flags default to
        /// string, not date.
        /// </summary>
        private class DatabaseKeyWords
        {
            public string Table;
            public string Column;
            public string Alias;
            public string KeyWord1;
            public string KeyWord2;
            public string KeyWord3;
            /// <summary>
            /// TypeString and TypeDate are separate flags. The constructor sets exactly one of
            /// them, but later code can set both or neither, and the class has no Copy method.
            /// </summary>
            public bool TypeString;
            public bool TypeDate;

            public DatabaseKeyWords()
            {
                string n = "";
                Table = n;
                Column = n;
                Alias = n;
                KeyWord1 = n;
                KeyWord2 = n;
                KeyWord3 = n;
                TypeString = true;
                TypeDate = false;
            }
        }

        /// <summary>
        /// One column of the customer list. A new column is a visible, editable text box column
        /// with no name (so it is not shown until named), the grid's own input limit and no colour
        /// of its own; Index is its display position.
        /// </summary>
        private class CustomerTableColumns
        {
            /// <summary>
            /// Index starts at 0 for every new column, so two new columns share position 0 until
            /// one of them is given another value.
            /// </summary>
            public int Index;
            public string Name;
            public string HeaderText;
            /// <summary>
            /// The type starts as TextBox rather than ColumnType.None, which is the value the field
            /// would have if it were left unset.
            /// </summary>
            public ColumnType Type;
            public int MaxInputLength;
            public bool ReadOnly;
            public bool Visible;
            /// <summary>
            /// NeverVisible is held apart from Visible, so a column can be marked never visible
            /// while Visible is still true. Both are stored as given.
            /// </summary>
            public bool NeverVisible;
            public bool CustomColor;
            /// <summary>
            /// Color.Empty is not a real colour: its IsEmpty is true, and it differs from
            /// Color.Transparent.
            /// </summary>
            public Color BackColor;

            public CustomerTableColumns()
            {
                Index = 0;
                Name = "";
                HeaderText = "";
                Type = ColumnType.TextBox;
                MaxInputLength = 32767;
                ReadOnly = false;
                Visible = true;
                NeverVisible = false;
                CustomColor = false;
                BackColor = Color.Empty;
            }
        }

        /// <summary>
        /// One line of the zip code file: zip code, city and country.
        /// </summary>
        private class AddressInformation
        {
            /// <summary>
            /// All three parts are strings, so a zip code keeps any leading zeros and spaces it was
            /// read with.
            /// </summary>
            public string ZipCode;
            public string City;
            public string Country;

            public AddressInformation()
            {
                ZipCode = "";
                City = "";
                Country = "";
            }
        }

        /// <summary>
        /// The colours and fonts that SetTheme gives the forms. A new one has the system colours
        /// and the default font in all three sizes; the Set...FontSize methods change only the
        /// size.
        /// </summary>
        public class ThemeSettings
        {
            /// <summary>
            /// This class is public, so code outside Form1 can name it as Form1.ThemeSettings.
            /// </summary>
            public Color FormBackColor;
            public Color TabPageBackColor;
            public Color TextBoxBackColor;
            public Color MenuBackColor;
            public Color ListViewBackColor;
            public Font SmallTextFont;
            public Font TextFont;
            public Font LargeTextFont;

            public ThemeSettings()
            {
                // SystemColors entries follow the Windows colour settings, so their actual shade
                // is not fixed.
                FormBackColor = SystemColors.Control;
                TabPageBackColor = Color.Transparent;
                TextBoxBackColor = SystemColors.Window;
                MenuBackColor = SystemColors.Control;
                ListViewBackColor = SystemColors.Window;
                // All three fonts start as the same Control.DefaultFont object. Each Set method
                // assigns a new Font to its own field only, so changing one size leaves the other
                // two at the default.
                SmallTextFont = Control.DefaultFont;
                TextFont = Control.DefaultFont;
                LargeTextFont = Control.DefaultFont;
            }

            public void SetSmallFontSize(float size)
            {
                // The new font keeps the old family and style, and its size is in points because
                // this Font constructor uses GraphicsUnit.Point. A size of 0 or less makes the
                // constructor throw ArgumentException, and SmallTextFont then stays as it was.
                SmallTextFont = new Font(SmallTextFont.FontFamily, size, SmallTextFont.Style);
            }

            public void SetFontSize(float size)
            {
                // For example, with the default font and a size of 12, TextFont becomes the same
                // family and style at 12 points, while SmallTextFont and LargeTextFont stay
                // unchanged.
                TextFont = new Font(TextFont.FontFamily, size, TextFont.Style);
            }

            public void SetLargeFontSize(float size)
            {
                // Works like SetSmallFontSize, for the largest of the three fonts.
                LargeTextFont = new Font(LargeTextFont.FontFamily, size, LargeTextFont.Style);
            }
        }

        /// <summary>
        /// One payment read from an OCR payment file (fixed-width or XML). Texts start empty,
        /// codes and the amount at 0, the date at now and Finalised (its section's totals read) off;
        /// Copy copies every field.
        /// </summary>
        private class Payments
        {
            public string BillID;
            public string OCR;
            public string Reference;
            public string Text;
            /// <summary>
            /// Amount is a double, so a sum of many payments can pick up tiny binary rounding
            /// errors. Round totals, or compare them with a tolerance.
            /// </summary>
            public double Amount;
            public string Currency;
            public DateTime Date;
            public string FromAccount;
            public string FromBIC;
            public string ToAccount;
            public string ToBGAccount;
            public string BIC;
            public string BGCnumber;
            public string Name1;
            public string Name2;
            public string Address;
            public string ZipCode;
            public string City;
            public string Country;
            public string OrganisationNumber;
            /// <summary>
            /// PaymentCode, Avi and Avdragskod are shorts. Because 0 is both their starting value
            /// and a value that can be read in, 0 alone does not show whether a code was set.
            /// </summary>
            public short PaymentCode;
            public short Avi;
            public short Avdragskod;
            public string FamilyCode;
            public string SubFamilyCode;
            public string ProprietaryCode;
            public string Issuer;
            public bool Finalised;

            public Payments()
            {
                string text = "";
                // "-1" until the OCR is matched to a bill: the payment lists and searches take -1 for no bill.
                BillID = "-1";
                OCR = text;
                Reference = text;
                Text = text;
                Amount = 0.0;
                Currency = text;
                // DateTime.Now is the local time when the object is created, so two payments
                // created at different moments differ here even if nothing else was set.
                Date = DateTime.Now;
                FromAccount = text;
                FromBIC = text;
                ToAccount = text;
                ToBGAccount = text;
                BIC = text;
                BGCnumber = text;
                Name1 = text;
                Name2 = text;
                Address = text;
                ZipCode = text;
                City = text;
                Country = text;
                OrganisationNumber = text;
                PaymentCode = 0;
                Avi = 0;
                Avdragskod = 0;
                FamilyCode = text;
                SubFamilyCode = text;
                ProprietaryCode = text;
                Issuer = text;
                Finalised = false;
            }

            /// <summary>
            /// Copies all twenty-eight fields, BillID and Finalised included, so the copy keeps its
            /// source's bill match and finalised state.
            /// </summary>
            public void Copy(Payments copy)
            {
                BillID = copy.BillID;
                OCR = copy.OCR;
                Reference = copy.Reference;
                Text = copy.Text;
                Amount = copy.Amount;
                Currency = copy.Currency;
                Date = copy.Date;
                FromAccount = copy.FromAccount;
                FromBIC = copy.FromBIC;
                ToAccount = copy.ToAccount;
                ToBGAccount = copy.ToBGAccount;
                BIC = copy.BIC;
                BGCnumber = copy.BGCnumber;
                Name1 = copy.Name1;
                Name2 = copy.Name2;
                Address = copy.Address;
                ZipCode = copy.ZipCode;
                City = copy.City;
                Country = copy.Country;
                OrganisationNumber = copy.OrganisationNumber;
                PaymentCode = copy.PaymentCode;
                Avi = copy.Avi;
                Avdragskod = copy.Avdragskod;
                FamilyCode = copy.FamilyCode;
                SubFamilyCode = copy.SubFamilyCode;
                ProprietaryCode = copy.ProprietaryCode;
                Issuer = copy.Issuer;
                Finalised = copy.Finalised;
            }
        }

        /// <summary>
        /// Machine values are kept as strings, even the counts and memory size, so each one is
        /// stored as read without parsing. This class has no Copy method, unlike the editable
        /// records above.
        /// </summary>
        private class ComputerSoftFingerPrint
        {
            /// <summary>
            /// Every field starts empty, so an empty value cannot be told apart from a value that
            /// was read as empty.
            /// </summary>
            public string NumberOfLogicalProcessors;
            public string NumberOfProcessors;
            public string SystemType;
            public string TotalPhysicalMemory;
            public string MBVendor;
            public string VideoCaption;
            public string ProcessorId;

            public ComputerSoftFingerPrint()
            {
                string s = "";
                NumberOfLogicalProcessors = s;
                NumberOfProcessors = s;
                SystemType = s;
                TotalPhysicalMemory = s;
                MBVendor = s;
                VideoCaption = s;
                ProcessorId = s;
            }
        }

        /// <summary>
        /// Like ComputerSoftFingerPrint, every field starts as an empty string and there is no Copy
        /// method.
        /// </summary>
        private class ComputerHardFingerPrint
        {
            /// <summary>
            /// InstallDate is text, so comparing two install dates compares characters, not dates.
            /// </summary>
            public string InstallDate;
            public string SerialNumber;
            public string OSCaption;

            public ComputerHardFingerPrint()
            {
                string s = "";
                InstallDate = s;
                SerialNumber = s;
                OSCaption = s;
            }
        }

        /// <summary>
        /// Operating system details, held as strings that start empty. There is no Copy method, so
        /// a second instance has to be filled field by field.
        /// </summary>
        private class OSInformation
        {
            public string Caption;
            public string CodeSet;
            public string CSDVersion;
            /// <summary>
            /// LastBootUpTime is kept as text, so code that needs it as a date has to parse it
            /// first.
            /// </summary>
            public string LastBootUpTime;
            public string OSArchitecture;
            public string Version;
            public string SystemDirectory;
            public string WindowsDirectory;

            public OSInformation()
            {
                string s = "";
                Caption = s;
                CodeSet = s;
                CSDVersion = s;
                LastBootUpTime = s;
                OSArchitecture = s;
                Version = s;
                SystemDirectory = s;
                WindowsDirectory = s;
            }
        }

        #endregion

        #region Enumerations

        /// <summary>
        /// Each member has an explicit short value from 0 to 118. Members are in alphabetical order
        /// except ExportList, which sits at the end with 118, so every other member keeps its
        /// number.
        /// </summary>
        private enum Action : short
        {
            None = 0,
            About = 1,
            Accounts = 2,
            AddOrder = 3,
            AddPayment = 4,
            ApplicationFiles = 5,
            BackupFiles = 6,
            Bill = 7,
            BillCredit = 8,
            BillDivide = 9,
            BillMerge = 10,
            BillSearch = 11,
            CancelConfirmAgreement = 12,
            ChangeAgreementDate = 13,
            ChangeBillDate = 14,
            ChangeBillPost = 15,
            ChangePassword = 16,
            ColorCode = 17,
            Comments = 18,
            Company = 19,
            Copy = 20,
            CreditAgreement = 21,
            CurrencyList = 22,
            CustomerGroup = 23,
            CustomerGroupAdd = 24,
            CustomerListColorSettings = 25,
            CustomerListSettings = 26,
            CustomerListToFromDate = 27,
            CustomerSearch = 28,
            CustomerTemplate = 29,
            CustomerTransaction = 30,
            DatabaseBackup = 31,
            DatabaseMaintenance = 32,
            DatabaseRowInfo = 33,
            DatabaseSettings = 34,
            Divide = 35,
            DocumentAdd = 36,
            DocumentAgreementSearch = 37,
            DocumentCancelSearch = 38,
            DocumentCustomerSearch = 39,
            DocumentTemplate = 40,
            DownloadWait = 41,
            EmailAdd = 42,
            EmailList = 43,
            ErrorReport = 44,
            ExportAgreement = 45,
            ExportBill = 46,
            ExportBillRemind = 47,
            ExportCancelConfirm = 48,
            ExportCreditBill = 49,
            ExportCustomer = 50,
            ExportDocument = 51,
            ExportOcr = 52,
            ExportOffer = 53,
            ExportOrderAgreement = 54,
            ExportOrderFee = 55,
            ExportOrderService = 56,
            ExportPayment = 57,
            ExportStock = 58,
            ExportTemplateAgreement = 59,
            ExportTemplateFee = 60,
            ExportTemplateService = 61,
            FileLink = 62,
            History = 63,
            ImportFromFile = 64,
            ListPosts = 65,
            ListViewPicker = 66,
            LogEntry = 67,
            LogError = 68,
            LogList = 69,
            LogTransaction = 70,
            LoggedInUsers = 71,
            Login = 72,
            MassCreditBill = 73,
            MassUpdateBoolean = 74,
            MassUpdateColumn = 75,
            MassUpdateDate = 76,
            MassUpdateString = 77,
            Note = 78,
            NoteFollowUp = 79,
            NoteFollowUpQuery = 80,
            OCRSettings = 81,
            OrderAgreementInfo = 82,
            Password = 83,
            PaymentSearch = 84,
            PaymentsVerify = 85,
            Print = 86,
            PrintBill = 87,
            PrintCustomerLabels = 88,
            PrintLabel = 89,
            ProcessButtons = 90,
            SearchOrderAgreement = 91,
            SearchOrderFee = 92,
            SearchOrderService = 93,
            SearchResults = 94,
            ServerSelection = 95,
            Settings = 96,
            StandardList = 97,
            StartUp = 98,
            StartUpMessage = 99,
            StatisticsData = 100,
            StatisticsMain = 101,
            SumFromList = 102,
            Supplier = 103,
            TemplateSearch = 104,
            TextDocument = 105,
            TextDocumentCreate = 106,
            TextSearch = 107,
            TicketReference = 108,
            TicketSearch = 109,
            TicketTitle = 110,
            UserSettings = 111,
            Vat = 112,
            Verification = 113,
            VerificationExport = 114,
            VerificationList = 115,
            VerificationTemplate = 116,
            VerificationYear = 117,
            /// <summary>
            /// A new member needs a new value of its own. Reusing a number would make two names
            /// equal when compared or cast.
            /// </summary>
            ExportList = 118
        }

        /// <summary>
        /// The values run from None at 0 to TemplateService at 19, with no gaps.
        /// </summary>
        private enum SelectedListView : short
        {
            None = 0,
            Agreement = 1,
            Bill = 2,
            BillRemind = 3,
            CancelConfirm = 4,
            CreditBill = 5,
            Customer = 6,
            Document = 7,
            MainTicket = 8,
            Ocr = 9,
            Offer = 10,
            OrderAgreement = 11,
            OrderFee = 12,
            OrderService = 13,
            Payment = 14,
            StockTemplate = 15,
            StockTransaction = 16,
            TemplateAgreement = 17,
            TemplateFee = 18,
            TemplateService = 19
        }

        /// <summary>
        /// Many names match SelectedListView, but the numbers differ. For example, Bill is 2 there
        /// and 3 here, and Customer is 6 there and 7 here, so casting one enum to the other by
        /// number picks the wrong member.
        /// </summary>
        private enum TabPage : short
        {
            None = 0,
            Agreement = 1,
            AgreementDocument = 2,
            Bill = 3,
            BillRemind = 4,
            CancelConfirm = 5,
            CreditBill = 6,
            Customer = 7,
            CustomerList = 8,
            Document = 9,
            Ocr = 10,
            Offer = 11,
            OrderAgreement = 12,
            OrderFee = 13,
            OrderService = 14,
            Payment = 15,
            Service = 16,
            Start = 17,
            Stock = 18,
            TemplateAgreement = 19,
            TemplateFee = 20,
            TemplateService = 21,
            Ticket = 22
        }

        /// <summary>
        /// None is 0, the default value of an unset ColumnType field. CustomerTableColumns starts
        /// its columns at TextBox instead.
        /// </summary>
        private enum ColumnType : short
        {
            None = 0,
            TextBox = 1,
            CheckBox = 2,
            DateTime = 3
        }

        /// <summary>
        /// Each single operation has a Multi form directly after it, so the single forms have odd
        /// values from 1 to 7 and the Multi forms even values from 2 to 8.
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
            /// <summary>
            /// SelectAndExport and SelectAndPrint combine a read with its follow-up in one value,
            /// while Export at 11 and Print at 12 stand alone.
            /// </summary>
            SelectAndExport = 9,
            SelectAndPrint = 10,
            Export = 11,
            Print = 12
        }

        /// <summary>
        /// The levels rise with the number, from None at 0 to Full at 2.
        /// </summary>
        public enum UserAccess : short
        {
            /// <summary>
            /// None is also default(UserAccess), so a field or array element that is never assigned
            /// grants nothing. Because the levels rise, a check such as access &gt;=
            /// UserAccess.Limited accepts both Limited and Full.
            /// </summary>
            None = 0,
            Limited = 1,
            Full = 2
        }

        #endregion
    }
}
