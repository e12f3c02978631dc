/*
 * Holds the nested types and event handlers of the form that exports a list of invoices.
 * StreamString reads length-prefixed UTF-16 strings from a stream. The data classes each pair a
 * constructor that sets default values with a Copy method that takes over every field of another
 * instance. SetSelectedLanguage sets the caption of each control. The checkbox handlers enable or
 * disable and clear their paired combo boxes, and the combo handlers then call ValidateComboBoxes
 * or ValidateFileComboBoxes, which keep the export settings consistent.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.IO;
using System.Security.Principal;
using System.Security.AccessControl;
using System.Data.SqlTypes;
using System.IO.Pipes;
using System.Windows.Forms.DataVisualization.Charting;
using Microsoft.Win32;
using System.Management;

namespace Ekonomi
{
    public partial class ExportListCreditBill : Form
    {
        #region stream
        public partial class StreamString
        {
            /// <summary>
            /// The stream that ReadString reads from. It is supplied by the constructor, and this
            /// wrapper only reads from it and never closes it.
            /// </summary>
            public Stream ioStream;
            /// <summary>
            /// The UTF-16 encoding that turns the bytes read into text, so each character in a
            /// message takes two bytes of the length prefix's count.
            /// </summary>
            public System.Text.UnicodeEncoding streamEncoding;

            /// <summary>
            /// Only wraps the given stream and creates the encoding; nothing is read until
            /// ReadString is called.
            /// </summary>
            public StreamString(Stream ioStream)
            {
                this.ioStream = ioStream;
                streamEncoding = new System.Text.UnicodeEncoding();
            }

            /// <summary>
            /// Read a string from the stream
            /// </summary>
            public string ReadString()
            {
                int len;

                // The first two bytes form a big-endian byte count: the high byte is multiplied by
                // 256 and the low byte is added. For bytes 0x01 and 0x04 the length is 1*256 + 4 =
                // 260 bytes, which is 130 UTF-16 characters. The largest length that fits is
                // 255*256 + 255 = 65535 bytes.
                len = this.ioStream.ReadByte() * 256;
                // ReadByte returns -1 at the end of the stream, so a stream that ends inside the
                // prefix gives a negative length. For example, -1*256 + -1 = -257, and allocating
                // the buffer then throws.
                len += this.ioStream.ReadByte();

                // Sized to exactly the announced byte count, so a zero prefix gives an empty array
                // and ReadString returns an empty string.
                byte[] inBuffer = new byte[len];

                int offset = 0, read;
                // Stream.Read may return fewer bytes than asked for, so the loop keeps reading
                // into the next free offset until the buffer is full. It stops early if Read
                // returns 0 at the end of the stream, and any unfilled bytes stay zero.
                while (offset < len && (read = this.ioStream.Read(inBuffer, offset, len - offset)) > 0)
                {
                    offset += read;
                }

                // The whole buffer is decoded, including any trailing zero bytes left by a short
                // read, so a truncated message yields null characters at its end.
                return streamEncoding.GetString(inBuffer);
            }

        }
        #endregion

        #region data classes
        /// <summary>
        /// Pairs a table's Name with a ShowName. Both start as empty strings rather than null, and
        /// unlike its neighbours this class has no Copy method.
        /// </summary>
        private class MainDatabaseTables
        {
            public string Name;
            public string ShowName;

            public MainDatabaseTables()
            {
                Name = "";
                ShowName = "";
            }
        }

        /// <summary>
        /// Holds an X and Y size as doubles together with a name. The constructor starts all three
        /// at zero or empty.
        /// </summary>
        private class DocumentSize
        {
            public double X;
            public double Y;
            public string Name;

            public DocumentSize()
            {
                X = 0;
                Y = 0;
                Name = "";
            }

            /// <summary>
            /// Copies the three fields one by one from another instance, so the target keeps its
            /// own identity while taking the other's values. A null argument throws on the first
            /// field access.
            /// </summary>
            public void Copy(DocumentSize copy)
            {
                X = copy.X;
                Y = copy.Y;
                Name = copy.Name;
            }
        }

        /// <summary>
        /// A user record in which the section rights (Customer, Product, Order, Bill and
        /// Administrator) are short values starting at 0 and the remaining rights are flags
        /// starting at false.
        /// </summary>
        private class Users
        {
            public string Name;
            public string Password;
            /// <summary>
            /// Administrator is stored as a short like the section rights, not as a bool, so any
            /// check on it compares numbers.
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
                Name = "";
                Password = "";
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
            /// Every one of the ten fields is copied. Customer is assigned before Administrator
            /// here, unlike the declaration order, but plain field copies do not depend on order.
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
        /// A fuller user record with one UserAccess value per action (Read, SaveNew, SaveChanges,
        /// Delete) for each data area, a per-area limit on search results for some areas, and a set
        /// of feature and log flags. Any field added here must also be set in the constructor and
        /// in Copy to keep the three in step.
        /// </summary>
        private class Users2
        {
            public string UserName;
            public string FullName;
            public string Password;
            public bool Admin;
            /// <summary>
            /// A short kept and copied like the other fields; nothing in this file gives its values
            /// any meaning.
            /// </summary>
            public short PasswordCriteria;
            public UserAccess CustomerRead;
            public UserAccess CustomerSaveNew;
            public UserAccess CustomerSaveChanges;
            public UserAccess CustomerDelete;
            /// <summary>
            /// Only Customer, Order, Bill, Payment, Document and Offer have a MaxSearchResults
            /// field; Template, Verification, Company and Ticket have none.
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
            /// The Log flags pair single and multi variants of select, update, insert and delete,
            /// plus export, print and email. All are plain bools that start false.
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
            /// A new Users2 starts with no rights at all: Admin is false, every UserAccess field is
            /// UserAccess.None and every flag is false.
            /// </summary>
            public Users2()
            {
                UserName = "";
                FullName = "";
                Password = "";
                Admin = false;
                PasswordCriteria = 0;
                CustomerRead = UserAccess.None;
                CustomerSaveNew = UserAccess.None;
                CustomerSaveChanges = UserAccess.None;
                CustomerDelete = UserAccess.None;
                // Each MaxSearchResults default is 1, not 0, so a fresh record still allows a
                // result count of one in each area that has a limit.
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
            /// Copies every field declared in the class one by one from another instance. Enum and
            /// numeric fields are value copies, and the string fields are immutable, so later
            /// changes to the source do not show up in the target.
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
        /// A payment term: a whole number of Days stored as a short, which caps it at 32767, plus
        /// its display name.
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
            /// Copies Days and Name from another instance; a null argument throws.
            /// </summary>
            public void Copy(Terms copy)
            {
                Days = copy.Days;
                Name = copy.Name;
            }
        }

        /// <summary>
        /// A unit with its full name and abbreviation, both starting as empty strings.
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

        /// <summary>
        /// Currency settings. It is the only data class here declared public, so it can be used
        /// outside this form. Apart from the name fields, the settings cover display (Suffix,
        /// Decimals, Divider, StringDivider, UseInternational, UseAbbreviation), rounding (Round,
        /// RoundUp, RoundDown) and two double amounts, Ignore and Redebit.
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
            /// The defaults are not all empty. Suffix and UseAbbreviation start true, Decimals
            /// starts at 2, Round at 1 and StringDivider at a single space, while the other flags
            /// and both amounts start false or 0.
            /// </summary>
            public Currencies()
            {
                International = "";
                Name = "";
                Abbreviation = "";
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

            /// <summary>
            /// Copies all fifteen fields. Default is assigned before Round here, unlike the
            /// declaration order, but the order of these plain copies has no effect.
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
        /// A named VAT rate whose Percentage is a float starting at 0.
        /// </summary>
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

        /// <summary>
        /// Holds only a name, starting empty.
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
        /// Connection settings. They include an authentication mode, a user name and password, a
        /// user-instance flag and a timeout. The constructor turns on WindowsAuthentication,
        /// IntegratedSecurity, UserInstance and UseUserForSQLAuth and leaves every string empty.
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
                Name = "";
                FileName = "";
                DataSource = "";
                WindowsAuthentication = true;
                Username = "";
                Password = "";
                IntegratedSecurity = true;
                UserInstance = true;
                // The connect timeout starts at 30 and is a short, so values are limited to 32767.
                ConnectTimeOut = 30;
                UseUserForSQLAuth = true;
            }

            /// <summary>
            /// Copies all ten connection fields, including Password, into this instance.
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
        /// A country with the name of its currency, both empty strings by default.
        /// </summary>
        private class Countries
        {
            public string Name;
            public string Currency;

            public Countries()
            {
                Name = "";
                Currency = "";
            }

            public void Copy(Countries copy)
            {
                Name = copy.Name;
                Currency = copy.Currency;
            }
        }

        /// <summary>
        /// A backup setting: a name and folder, short codes for Frequency, Message and
        /// DatabaseNumber starting at 0, and flags starting false. The flags cover overwriting and
        /// whether the database, settings and users are included.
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
                Name = "";
                Folder = "";
                Frequency = 0;
                Overwrite = false;
                Message = 0;
                Database = false;
                Settings = false;
                Users = false;
                DatabaseNumber = 0;
            }

            /// <summary>
            /// Copies all nine backup fields one by one from another instance.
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
        /// Holds only a name, starting empty.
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
        /// Holds a single float percentage starting at 0.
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
        #endregion data classes

        /// <summary>
        /// When disposing is true, DisposeComponents runs first. The nested finally blocks then
        /// make sure base.Dispose and timerWait.Dispose both still run if an earlier step throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // With disposing true the managed parts are released in a fixed order through the
            // nested finally blocks described above.
            if (disposing)
            {
                try
                {
                    DisposeComponents();
                }
                finally
                {
                    try
                    {
                        base.Dispose(true);
                    }
                    finally
                    {
                        ((IDisposable)timerWait).Dispose();
                    }
                }
            }
            else
            {
                // On the finalizer path only the base class runs, with false, and neither
                // DisposeComponents nor timerWait is touched.
                base.Dispose(false);
            }
        }

        /// <summary>
        /// Sets each caption of the form from the code passed in. The comparisons are exact and
        /// case-sensitive, so "EN", an empty string or null all fall through to the final branch.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            // English captions; every branch sets the same set of controls and the form title, so
            // a control added to the form must be given text in all four branches.
            if (selectedLanguage == "en")
            {
                this.checkBoxBilled.Text = "Finalised";
                this.checkBoxCurrency.Text = "Currency";
                this.checkBoxAccounted.Text = "Accounted";
                this.checkBoxBillDate.Text = "Invoce date";
                this.checkBoxBillNumber.Text = "Invoice number";
                this.checkBoxTerminated.Text = "Terminated";
                this.checkBoxPriceIncl.Text = "Amount (incl VAT)";
                this.checkBoxPriceExcl.Text = "Amount (excl VAT)";
                this.checkBoxCountry.Text = "Country";
                this.checkBoxCity.Text = "City";
                this.checkBoxZipCode.Text = "Zip code";
                this.checkBoxAddress2.Text = "Address 2";
                this.checkBoxAddress1.Text = "Address 1";
                this.checkBoxName.Text = "Customer name";
                this.checkBoxCustomerNumber.Text = "Customer number";
                this.buttonCancel.Text = "Cancel";
                this.buttonOK.Text = "OK";
                this.groupBoxFile.Text = "File format";
                this.labelTextType.Text = "Delineate";
                this.labelFileType.Text = "File type";
                this.labelDataType.Text = "Type";
                this.checkBoxOrganisationNumber.Text = "Organisation number";
                this.Text = "Export list";
            }
            else if (selectedLanguage == "no")
            {
                this.checkBoxBilled.Text = "Fullført";
                this.checkBoxCurrency.Text = "Valuta";
                this.checkBoxAccounted.Text = "Bokførd";
                this.checkBoxBillDate.Text = "Fakturadato";
                this.checkBoxBillNumber.Text = "Fakturanummer";
                this.checkBoxTerminated.Text = "Avlyst";
                this.checkBoxPriceIncl.Text = "Beløp (ink MVA)";
                this.checkBoxPriceExcl.Text = "Beløp (eks MVA)";
                this.checkBoxCountry.Text = "Land";
                this.checkBoxCity.Text = "By";
                this.checkBoxZipCode.Text = "Postnummer";
                this.checkBoxAddress2.Text = "Adresse 2";
                this.checkBoxAddress1.Text = "Adresse 1";
                this.checkBoxName.Text = "Kundenavn";
                this.checkBoxCustomerNumber.Text = "Kundenummer";
                this.buttonCancel.Text = "Avbryt";
                this.buttonOK.Text = "OK";
                this.groupBoxFile.Text = "Filformat";
                this.labelTextType.Text = "Avgrense";
                this.labelFileType.Text = "Filtype";
                this.labelDataType.Text = "Type";
                this.checkBoxOrganisationNumber.Text = "Organisasjonsnummer";
                this.Text = "Eksporter liste";
            }
            else if (selectedLanguage == "de")
            {
                this.checkBoxBilled.Text = "Afsluttet";
                this.checkBoxCurrency.Text = "Valuta";
                this.checkBoxAccounted.Text = "Bogført";
                this.checkBoxBillDate.Text = "Fakturadato";
                this.checkBoxBillNumber.Text = "Fakturanummer";
                this.checkBoxTerminated.Text = "Annuleret";
                this.checkBoxPriceIncl.Text = "Beløb (ink moms)";
                this.checkBoxPriceExcl.Text = "Beløb (eks moms)";
                this.checkBoxCountry.Text = "Land";
                this.checkBoxCity.Text = "By";
                this.checkBoxZipCode.Text = "Postnummer";
                this.checkBoxAddress2.Text = "Adresse 2";
                this.checkBoxAddress1.Text = "Adresse 1";
                this.checkBoxName.Text = "Kundenavn";
                this.checkBoxCustomerNumber.Text = "kundenummer";
                this.buttonCancel.Text = "Afbryd";
                this.buttonOK.Text = "OK";
                this.groupBoxFile.Text = "Filformat";
                this.labelTextType.Text = "Afgrænse";
                this.labelFileType.Text = "Filtype";
                this.labelDataType.Text = "Type";
                this.checkBoxOrganisationNumber.Text = "Organisationsnummer";
                this.Text = "Eksport liste";
            }
            //default is sv-SE
            else
            {
                this.checkBoxBilled.Text = "Slutförd";
                this.checkBoxCurrency.Text = "Valuta";
                this.checkBoxAccounted.Text = "Bokförd";
                this.checkBoxBillDate.Text = "Fakturadatum";
                this.checkBoxBillNumber.Text = "Fakturanummer";
                this.checkBoxTerminated.Text = "Makulerad";
                this.checkBoxPriceIncl.Text = "Belopp (inkl moms)";
                this.checkBoxPriceExcl.Text = "Belopp (exkl moms)";
                this.checkBoxCountry.Text = "Land";
                this.checkBoxCity.Text = "Ort";
                this.checkBoxZipCode.Text = "Postnummer";
                this.checkBoxAddress2.Text = "Adress 2";
                this.checkBoxAddress1.Text = "Adress 1";
                this.checkBoxName.Text = "Kundnamn";
                this.checkBoxCustomerNumber.Text = "Kundnummer";
                this.buttonCancel.Text = "Avbryt";
                this.buttonOK.Text = "OK";
                this.groupBoxFile.Text = "Filformat";
                this.labelTextType.Text = "Avgränsa";
                this.labelFileType.Text = "Filtyp";
                this.labelDataType.Text = "Typ";
                this.checkBoxOrganisationNumber.Text = "Organisationsnummer";
                this.Text = "Exportera lista";
            }
        }

        #region checkBox_checkedChanged
        /// <summary>
        /// Ties the combo box to its checkbox. An unchecked box disables the combo and empties its
        /// text, and a checked box only enables it without restoring any earlier text.
        /// </summary>
        private void checkBoxBilled_CheckedChanged(object sender, EventArgs e)
        {
            // The combo is emptied before ValidateComboBoxes runs, so that check always sees a
            // blank combo whenever the checkbox is off.
            if (checkBoxBilled.Checked == false) { comboBoxBilled.Enabled = false; comboBoxBilled.Text = ""; }
            // A second independent if rather than an else; since Checked cannot be both, exactly
            // one of the two lines takes effect.
            if (checkBoxBilled.Checked == true) { comboBoxBilled.Enabled = true; }

            // Called whatever the checkbox state, so turning the box on is checked again as well.
            ValidateComboBoxes(comboBoxBilled);
        }

        /// <summary>
        /// Same pattern as the billed checkbox: it disables and clears comboBoxTerminated when
        /// unchecked, enables it when checked and then validates.
        /// </summary>
        private void checkBoxTerminated_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxTerminated.Checked == false) { comboBoxTerminated.Enabled = false; comboBoxTerminated.Text = ""; }
            if (checkBoxTerminated.Checked == true) { comboBoxTerminated.Enabled = true; }
            ValidateComboBoxes(comboBoxTerminated);
        }

        /// <summary>
        /// Same pattern for the accounted checkbox and comboBoxAccounted.
        /// </summary>
        private void checkBoxAccounted_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxAccounted.Checked == false) { comboBoxAccounted.Enabled = false; comboBoxAccounted.Text = ""; }
            if (checkBoxAccounted.Checked == true) { comboBoxAccounted.Enabled = true; }
            ValidateComboBoxes(comboBoxAccounted);
        }
        #endregion checkBox_checkedChanged

        #region comboBox_selectionChangeCommitted
        /// <summary>
        /// Each of these handlers passes its own combo box to ValidateComboBoxes once the user
        /// commits a choice. SelectionChangeCommitted fires for user selections, not for text set
        /// from code such as the clearing in the checkbox handlers.
        /// </summary>
        private void comboBoxBillNumber_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxBillNumber);
        }

        private void comboBoxCustomerNumber_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxCustomerNumber);
        }

        private void comboBoxName_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxName);
        }

        private void comboBoxAddress1_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxAddress1);
        }

        private void comboBoxAddress2_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxAddress2);
        }

        private void comboBoxZipCode_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxZipCode);
        }

        private void comboBoxCity_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxCity);
        }

        private void comboBoxCountry_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxCountry);
        }

        private void comboBoxCurrency_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxCurrency);
        }

        private void comboBoxBillDate_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxBillDate);
        }

        private void comboBoxPriceExcl_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxPriceExcl);
        }

        private void comboBoxPriceIncl_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxPriceIncl);
        }

        private void comboBoxBilled_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxBilled);
        }

        private void comboBoxTerminated_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxTerminated);
        }

        private void comboBoxAccounted_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxAccounted);
        }

        /// <summary>
        /// Finds the position of the selected text in strDataType and uses that index as the new
        /// data type. It also uses the same index as the file type, so picking a data type resets
        /// the file type to the entry at the same position.
        /// </summary>
        private void comboBoxDataType_SelectionChangeCommitted(object sender, EventArgs e)
        {
            int intFileCounter, chkIndex;

            // -1 means no match; it stays -1 for an empty array or for text that matches no entry.
            chkIndex = -1;

            if (strDataType.Length > 0)
            {
                for (intFileCounter = 0; intFileCounter < strDataType.Length; intFileCounter++)
                {
                    // An exact string match, and the break keeps the first match if the array
                    // holds the same text twice. For example, if strDataType is {"A","B","C"} and
                    // "B" is selected, chkIndex becomes 1.
                    if (comboBoxDataType.Text == strDataType[intFileCounter])
                    {
                        chkIndex = intFileCounter;
                        break;
                    }
                }
            }

            // Without a match both stored types keep their earlier values.
            if (chkIndex > -1)
            {
                // The index is cast to short. This assumes the array holds fewer than 32768
                // entries, which is far more than a combo box list would hold.
                intDataType = (short)chkIndex;
                intFileType = (short)chkIndex;
            }
            // Runs even when no match was found, so the file combo boxes are rechecked after every
            // committed data type choice.
            ValidateFileComboBoxes();
        }

        /// <summary>
        /// Maps the selected text to its index in strTextType, in the same way as the data type
        /// handler, and stores it as intTextType. No other setting changes and no validation
        /// follows.
        /// </summary>
        private void comboBoxTextType_SelectionChangeCommitted(object sender, EventArgs e)
        {
            int intFileCounter, chkIndex;

            chkIndex = -1;

            if (strTextType.Length > 0)
            {
                for (intFileCounter = 0; intFileCounter < strTextType.Length; intFileCounter++)
                {
                    if (comboBoxTextType.Text == strTextType[intFileCounter])
                    {
                        chkIndex = intFileCounter;
                        break;
                    }
                }
            }

            // An unmatched text leaves intTextType unchanged.
            if (chkIndex > -1)
            {
                intTextType = (short)chkIndex;
            }
        }

        /// <summary>
        /// Maps the selected text to its index in strFileType and stores it as intFileType. Unlike
        /// the data type handler, it leaves intDataType alone and calls no validation.
        /// </summary>
        private void comboBoxFileType_SelectionChangeCommitted(object sender, EventArgs e)
        {
            int intFileCounter, chkIndex;

            chkIndex = -1;

            if (strFileType.Length > 0)
            {
                for (intFileCounter = 0; intFileCounter < strFileType.Length; intFileCounter++)
                {
                    if (comboBoxFileType.Text == strFileType[intFileCounter])
                    {
                        chkIndex = intFileCounter;
                        break;
                    }
                }
            }

            // An unmatched text leaves intFileType as it was, which may be the value last set by
            // the data type handler.
            if (chkIndex > -1)
            {
                intFileType = (short)chkIndex;
            }
        }

        #endregion comboBox_selectionChangeCommitted

        /// <summary>
        /// Same enable, clear and validate pattern as the other checkboxes, here for
        /// comboBoxOrganisationNumber. The combo is emptied before validation when the box is
        /// unchecked.
        /// </summary>
        private void checkBoxOrganisationNumber_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxOrganisationNumber.Checked == false) { comboBoxOrganisationNumber.Enabled = false; comboBoxOrganisationNumber.Text = ""; }
            if (checkBoxOrganisationNumber.Checked == true) { comboBoxOrganisationNumber.Enabled = true; }
            ValidateComboBoxes(comboBoxOrganisationNumber);
        }

        /// <summary>
        /// Like the other combo handlers, it passes comboBoxOrganisationNumber to
        /// ValidateComboBoxes after a committed user selection.
        /// </summary>
        private void comboBoxOrganisationNumber_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxOrganisationNumber);
        }
    }

}
