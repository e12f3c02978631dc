using System.Data.SqlClient;
using System.Net.Mail;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Serialization;
using BarcodeLib;

namespace Ekonomi
{
    public partial class OrderAddOffer : Form
    {
        /// <summary>
        /// The numbers are explicit and stored as short. Reordering or inserting members changes
        /// the value of everything after them for any code that keeps the number. Each single-row
        /// operation is followed by its multi-row variant.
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
        /// The attribute lets this method's handlers see corrupted-state exceptions, so the finally
        /// blocks below still run when one escapes.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Managed members are touched only when disposing is true. On the finalizer path only
            // the base class is released, and ja and timerWait are left alone.
            if (disposing)
            {
                try
                {
                    // This runs first, while the form and its controls are still whole. If it
                    // throws, the finally blocks below still release the form and the timer.
                    this.ja();
                }
                finally
                {
                    try
                    {
                        // Passing true rather than disposing keeps the base call the same, since
                        // this branch only runs when disposing is true.
                        base.Dispose(true);
                    }
                    finally
                    {
                        // The timer is disposed last, after the base form, and is reached even if
                        // base.Dispose throws.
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
        /// Name has no initializer, so the constructor sets it to "". Without that a new instance
        /// would hold null there.
        /// </summary>
        private class Users
        {
            public string Name;
            public string Password = "";
            public short Administrator = 0;
            public short Customer = 0;
            public short Product = 0;
            public short Order = 0;
            public short Bill = 0;
            public bool Print = false;
            public bool Settings = false;
            public bool Backup = false;

            public Users()
            {
                string str = Name = "";
                Password = str;
            }

            /// <summary>
            /// This overwrites every field of this instance with the values from copy. A field
            /// added to the class must also be added here, or copies keep their old value. A null
            /// copy throws NullReferenceException.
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
        /// A fresh instance grants nothing: every access is None, every flag false and every search
        /// limit 1. Rights exist only once they are set or copied in.
        /// </summary>
        private class Users2
        {
            public string UserName;
            public string FullName;
            public string Password = "";
            public bool Admin = false;
            public short PasswordCriteria = 0;

            public UserAccess CustomerRead = UserAccess.None;
            public UserAccess CustomerSaveNew = UserAccess.None;
            public UserAccess CustomerSaveChanges = UserAccess.None;
            public UserAccess CustomerDelete = UserAccess.None;
            /// <summary>
            /// Only Customer, Order, Bill, Payment, Document and Offer carry a search limit.
            /// Template, Verification, Company and Ticket have none.
            /// </summary>
            public int CustomerMaxSearchResults = 1;

            public UserAccess TemplateRead = UserAccess.None;
            public UserAccess TemplateSaveNew = UserAccess.None;
            public UserAccess TemplateSaveChanges = UserAccess.None;
            public UserAccess TemplateDelete = UserAccess.None;

            public UserAccess OrderRead = UserAccess.None;
            public UserAccess OrderSaveNew = UserAccess.None;
            public UserAccess OrderSaveChanges = UserAccess.None;
            public UserAccess OrderDelete = UserAccess.None;
            public int OrderMaxSearchResults = 1;

            public UserAccess BillRead = UserAccess.None;
            public UserAccess BillSaveNew = UserAccess.None;
            public UserAccess BillSaveChanges = UserAccess.None;
            public UserAccess BillDelete = UserAccess.None;
            public int BillMaxSearchResults = 1;

            public UserAccess PaymentRead = UserAccess.None;
            public UserAccess PaymentSaveNew = UserAccess.None;
            public UserAccess PaymentSaveChanges = UserAccess.None;
            public UserAccess PaymentDelete = UserAccess.None;
            public int PaymentMaxSearchResults = 1;

            public UserAccess VerificationRead = UserAccess.None;
            public UserAccess VerificationSaveNew = UserAccess.None;
            public UserAccess VerificationSaveChanges = UserAccess.None;
            public UserAccess VerificationDelete = UserAccess.None;

            public UserAccess CompanyRead = UserAccess.None;
            public UserAccess CompanySaveNew = UserAccess.None;
            public UserAccess CompanySaveChanges = UserAccess.None;
            public UserAccess CompanyDelete = UserAccess.None;

            public UserAccess TicketRead = UserAccess.None;
            public UserAccess TicketSaveNew = UserAccess.None;
            public UserAccess TicketSaveChanges = UserAccess.None;
            public UserAccess TicketDelete = UserAccess.None;

            public UserAccess DocumentRead = UserAccess.None;
            public UserAccess DocumentSaveNew = UserAccess.None;
            public UserAccess DocumentSaveChanges = UserAccess.None;
            public UserAccess DocumentDelete = UserAccess.None;
            public int DocumentMaxSearchResults = 1;

            public UserAccess OfferRead = UserAccess.None;
            public UserAccess OfferSaveNew = UserAccess.None;
            public UserAccess OfferSaveChanges = UserAccess.None;
            public UserAccess OfferDelete = UserAccess.None;
            public int OfferMaxSearchResults = 1;

            public bool Print = false;
            public bool Settings = false;
            public bool Backup = false;
            public bool BackupRemote = false;
            public bool PrintTemplate = false;
            public bool MassUpdate = false;
            public bool Export = false;
            public bool Email = false;
            public bool ChangePassword = false;

            /// <summary>
            /// There is one log switch per SqlTransactionType kind except None. LogEmail has no
            /// matching enum member.
            /// </summary>
            public bool LogSelect = false;
            public bool LogMultiSelect = false;
            public bool LogUpdate = false;
            public bool LogMultiUpdate = false;
            public bool LogInsert = false;
            public bool LogMultiInsert = false;
            public bool LogDelete = false;
            public bool LogMultiDelete = false;
            public bool LogExport = false;
            public bool LogPrint = false;
            public bool LogEmail = false;

            /// <summary>
            /// The chained assignment sets UserName, FullName and Password to the same empty
            /// string.
            /// </summary>
            public Users2()
            {
                string str = UserName = "";
                string str2 = FullName = str;
                Password = str2;
            }

            /// <summary>
            /// This assigns every field in declaration order. The order does not matter, but any
            /// new right must be added here too.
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
        /// Values rise with the level of access, so a comparison against Limited also admits Full.
        /// </summary>
        public enum UserAccess : short
        {
            None = 0,
            Limited = 1,
            Full = 2
        }

        private class Terms
        {
            /// <summary>
            /// Stored as short, so at most 32767 days.
            /// </summary>
            public short Days = 0;
            public string Name = "";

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
                string str = Name = "";
                Abbreviation = str;
            }

            public void Copy(Units copy)
            {
                Name = copy.Name;
                Abbreviation = copy.Abbreviation;
            }
        }

        /// <summary>
        /// This is the only record type here that is public. Defaults are two decimals, symbol
        /// after the amount, a Round of 1 and neither rounding direction chosen.
        /// </summary>
        public class Currencies
        {
            public string International;
            public string Name;
            public string Abbreviation;
            public bool Suffix = true;
            public short Decimals = 2;
            public bool Default = false;
            public double Round = 1;
            public bool RoundUp = false;
            public bool RoundDown = false;
            public bool Divider = false;
            public string StringDivider = " ";
            public bool UseInternational = false;
            public bool UseAbbreviation = true;
            public double Ignore = 0;
            public double Redebit = 0;

            public Currencies()
            {
                // International, Name and Abbreviation start as "" rather than null.
                string str = International = "";
                string str2 = Name = str;
                Abbreviation = str2;
            }

            /// <summary>
            /// Copy covers all fifteen fields. A new formatting option must be added here or copies
            /// lose it.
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
            public string Name = "";
            public float Percentage = 0f;

            public void Copy(Vats copy)
            {
                Name = copy.Name;
                Percentage = copy.Percentage;
            }
        }

        private class PriceGroup
        {
            public string Name = "";

            public void Copy(PriceGroup copy)
            {
                Name = copy.Name;
            }
        }

        /// <summary>
        /// The defaults select Windows authentication, integrated security and a user instance.
        /// Username and Password start empty, and the connect timeout is 30.
        /// </summary>
        private class DatabaseConnections
        {
            public string Name;
            public string FileName;
            public string DataSource;
            public bool WindowsAuthentication = true;
            public string Username;
            public string Password;
            public bool IntegratedSecurity = true;
            public bool UserInstance = true;
            /// <summary>
            /// Held as short, so the timeout cannot exceed 32767.
            /// </summary>
            public short ConnectTimeOut = 30;
            public bool UseUserForSQLAuth = true;

            public DatabaseConnections()
            {
                // Name, FileName, DataSource, Username and Password all start as "".
                var str = Name = "";
                var str2 = FileName = str;
                var str3 = DataSource = str2;
                var str4 = Username = str3;
                Password = str4;
            }

            /// <summary>
            /// Password is copied like every other field, so the copy holds the same credential
            /// text.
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

        private class Countries
        {
            public string Name;
            public string Currency;

            public Countries()
            {
                string str = Name = "";
                Currency = str;
            }

            public void Copy(Countries copy)
            {
                Name = copy.Name;
                Currency = copy.Currency;
            }
        }

        /// <summary>
        /// Frequency, Message and DatabaseNumber start at 0, and Database, Settings and Users are
        /// all off. A new backup entry includes nothing until these are set.
        /// </summary>
        private class Backups
        {
            public string Name;
            public string Folder;
            public short Frequency = 0;
            public bool Overwrite = false;
            public short Message = 0;
            public bool Database = false;
            public bool Settings = false;
            public bool Users = false;
            public short DatabaseNumber = 0;

            public Backups()
            {
                string str = Name = "";
                Folder = str;
            }

            /// <summary>
            /// Copy overwrites every field of this instance from copy.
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
        /// Percent is a float starting at 0, so a new entry applies no discount.
        /// </summary>
        private class StandardDiscounts
        {
            public float Percent = 0f;

            public void Copy(StandardDiscounts copy)
            {
                Percent = copy.Percent;
            }
        }

        /// <summary>
        /// X, Y and Name are all copied together, so a copy always describes the same size as its
        /// source.
        /// </summary>
        private class DocumentSize
        {
            public double X = 0;
            public double Y = 0;
            public string Name = "";

            public void Copy(DocumentSize copy)
            {
                X = copy.X;
                Y = copy.Y;
                Name = copy.Name;
            }
        }

        /// <summary>
        /// Unlike the other record types this one has no Copy method. It only pairs a table Name
        /// with the ShowName used for it.
        /// </summary>
        private class MainDatabaseTables
        {
            public string Name = "";
            public string ShowName = "";
        }
    }
}
