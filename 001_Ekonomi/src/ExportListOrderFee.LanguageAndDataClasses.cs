/*
 * Sets the export form's captions for a chosen language, disposes the form in a fixed order, and
 * holds nested types used by the form. Most nested classes are plain field records whose
 * constructor fills in defaults and whose Copy method overwrites every field from another instance
 * of the same class. Users2 keeps its permission levels in the UserAccess enum. StreamString reads
 * and writes strings on a stream framed as a two-byte, high-byte-first length followed by UTF-16
 * bytes, so both ends of the stream must use this same framing. SqlTransactionType is a
 * short-backed list of operation kinds.
 */
using System;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class ExportListOrderFee : Form
    {
        /// <summary>
        /// Picks captions by comparing the code with "en", "no" and "de" as exact, case-sensitive
        /// strings. Any other value, including "EN", an empty string or null, falls to the last
        /// branch. Every branch sets the same seventeen captions: both buttons, ten check boxes,
        /// the group box, three labels and the title bar. A control added to one branch must be
        /// added to all four, or it keeps whatever text it had before the call.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            if (selectedLanguage == "en")
            {
                this.buttonCancel.Text = "Cancel";
                buttonOK.Text = "OK";
                checkBoxDescription.Text = "Description";
                checkBoxOther.Text = "Notes";
                checkBoxPrice.Text = "amount";
                checkBoxCustomerOrganisationNumber.Text = "Organisation number";
                checkBoxCustomerName.Text = "Customer name";
                checkBoxTemplateNumber.Text = "Product number";
                checkBoxTemplateName.Text = "Product name";
                checkBoxCustomerNumber.Text = "Customer number";
                checkBoxOrderDate.Text = "Order date";
                checkBoxOrderNumber.Text = "Order number";
                groupBoxFile.Text = "File format";
                labelTextType.Text = "Delineate";
                label1.Text = "File type";
                labelDataType.Text = "Type";
                this.Text = "Export list";
            }
            else if (selectedLanguage == "no")
            {
                this.buttonCancel.Text = "Avbryt";
                buttonOK.Text = "OK";
                checkBoxDescription.Text = "Beskrivelse";
                checkBoxOther.Text = "Noteringer";
                checkBoxPrice.Text = "beløp";
                checkBoxCustomerOrganisationNumber.Text = "Organisasjonsnummer";
                checkBoxCustomerName.Text = "Kundenavn";
                checkBoxTemplateNumber.Text = "Produktnummer";
                checkBoxTemplateName.Text = "Produktnavn";
                checkBoxCustomerNumber.Text = "Kundenummer";
                checkBoxOrderDate.Text = "Ordredato";
                checkBoxOrderNumber.Text = "Ordrenummer";
                groupBoxFile.Text = "Filformat";
                labelTextType.Text = "Avgrense";
                label1.Text = "Filtype";
                labelDataType.Text = "Type";
                this.Text = "Eksporter liste";
            }
            else if (selectedLanguage == "de")
            {
                this.buttonCancel.Text = "Afbryd";
                buttonOK.Text = "OK";
                checkBoxDescription.Text = "Beskrivelse";
                checkBoxOther.Text = "Notes";
                checkBoxPrice.Text = "beløb";
                checkBoxCustomerOrganisationNumber.Text = "Organisationsnummer";
                checkBoxCustomerName.Text = "Kundenavn";
                checkBoxTemplateNumber.Text = "Produktnummer";
                checkBoxTemplateName.Text = "Produktnavn";
                checkBoxCustomerNumber.Text = "kundenummer";
                checkBoxOrderDate.Text = "Ordredato";
                checkBoxOrderNumber.Text = "Ordrenummer";
                groupBoxFile.Text = "Filformat";
                labelTextType.Text = "Afgrænse";
                label1.Text = "Filtype";
                labelDataType.Text = "Type";
                this.Text = "Eksport liste";
            }
            else
            {
                // Fallback branch with Swedish captions. Because unknown codes land here too, any
                // call sets a full caption set and never leaves the form partly translated.
                this.buttonCancel.Text = "Avbryt";
                buttonOK.Text = "OK";
                checkBoxDescription.Text = "Beskrivning";
                checkBoxOther.Text = "Övrigt";
                checkBoxPrice.Text = "Belopp";
                checkBoxCustomerOrganisationNumber.Text = "Kundorganisationsnummer";
                checkBoxCustomerName.Text = "Kundnamn";
                checkBoxTemplateNumber.Text = "Produktnummer";
                checkBoxTemplateName.Text = "Produktnamn";
                checkBoxCustomerNumber.Text = "Kundnummer";
                checkBoxOrderDate.Text = "Orderdatum";
                checkBoxOrderNumber.Text = "Ordernummer";
                groupBoxFile.Text = "Filformat";
                labelTextType.Text = "Avgränsa";
                label1.Text = "Filtyp";
                labelDataType.Text = "Typ";
                this.Text = "Exportera lista";
            }
        }

        /// <summary>
        /// With disposing true, three steps run in order: Component_Dispose, then
        /// base.Dispose(true), then timerWait.Dispose. Each later step sits in a finally block, so
        /// it still runs if an earlier step throws. The earlier exception then continues upward
        /// after the later steps finish, unless a later step throws and replaces it.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // Runs first, before the base Form disposes its child controls and handle.
                    Component_Dispose();
                }
                finally
                {
                    try
                    {
                        // The base Form is told to release managed resources as well as its
                        // handle, matching the disposing flag of this branch.
                        base.Dispose(true);
                    }
                    finally
                    {
                        // In the innermost finally, so the timer is disposed even when both
                        // earlier steps throw.
                        this.timerWait.Dispose();
                    }
                }
            }
            else
            {
                // Finalizer path. Only the base class is called, and timerWait and other managed
                // objects are left alone, because they may already have been finalized by then.
                base.Dispose(false);
            }
        }

        /// <summary>
        /// Name and ShowName pair. Both start as empty strings rather than null, so string calls on
        /// a fresh instance need no null check. Unlike the classes after it, this one has no Copy
        /// method.
        /// </summary>
        private class MainDatabaseTables
        {
            public string Name;
            public string ShowName;

            public MainDatabaseTables()
            {
                string empty = "";
                this.Name = empty;
                this.ShowName = empty;
            }
        }

        /// <summary>
        /// Name plus two double values X and Y. A new instance starts with 0.0, 0.0 and an empty
        /// name.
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
            /// Overwrites all three fields from copy and leaves copy unchanged. A null argument
            /// throws NullReferenceException on the first field read. The Copy methods of the
            /// classes below follow the same pattern.
            /// </summary>
            public void Copy(ExportListOrderFee.DocumentSize copy)
            {
                this.X = copy.X;
                this.Y = copy.Y;
                this.Name = copy.Name;
            }
        }

        /// <summary>
        /// Name and Password strings, five short levels and three bool flags. The constructor
        /// starts every level at 0 and every flag at false.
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
                string empty = "";
                this.Name = empty;
                this.Password = empty;
                this.Administrator = (short)0;
                this.Customer = (short)0;
                this.Product = (short)0;
                this.Order = (short)0;
                this.Bill = (short)0;
                this.Print = false;
                this.Settings = false;
                this.Backup = false;
            }

            /// <summary>
            /// Assigns all ten fields. Customer is copied before Administrator, unlike the
            /// declaration order, but each assignment is independent, so the order has no effect.
            /// </summary>
            public void Copy(ExportListOrderFee.Users copy)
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
        /// Four UserAccess fields (Read, SaveNew, SaveChanges, Delete) for each of ten areas, plus
        /// an int MaxSearchResults for Customer, Order, Bill, Payment, Document and Offer.
        /// Template, Verification, Company and Ticket have no such limit field. The trailing bools
        /// are separate flags, including a group of Log flags.
        /// </summary>
        private class Users2
        {
            public string UserName;
            public string FullName;
            public string Password;
            public bool Admin;
            /// <summary>
            /// Stored as a short and started at 0; nothing in this class gives meaning to its
            /// values.
            /// </summary>
            public short PasswordCriteria;
            /// <summary>
            /// UserAccess is short-backed, with None 0, Limited 1 and Full 2, so each such field
            /// holds one of three levels.
            /// </summary>
            public ExportListOrderFee.UserAccess CustomerRead;
            public ExportListOrderFee.UserAccess CustomerSaveNew;
            public ExportListOrderFee.UserAccess CustomerSaveChanges;
            public ExportListOrderFee.UserAccess CustomerDelete;
            public int CustomerMaxSearchResults;
            public ExportListOrderFee.UserAccess TemplateRead;
            public ExportListOrderFee.UserAccess TemplateSaveNew;
            public ExportListOrderFee.UserAccess TemplateSaveChanges;
            public ExportListOrderFee.UserAccess TemplateDelete;
            public ExportListOrderFee.UserAccess OrderRead;
            public ExportListOrderFee.UserAccess OrderSaveNew;
            public ExportListOrderFee.UserAccess OrderSaveChanges;
            public ExportListOrderFee.UserAccess OrderDelete;
            public int OrderMaxSearchResults;
            public ExportListOrderFee.UserAccess BillRead;
            public ExportListOrderFee.UserAccess BillSaveNew;
            public ExportListOrderFee.UserAccess BillSaveChanges;
            public ExportListOrderFee.UserAccess BillDelete;
            public int BillMaxSearchResults;
            public ExportListOrderFee.UserAccess PaymentRead;
            public ExportListOrderFee.UserAccess PaymentSaveNew;
            public ExportListOrderFee.UserAccess PaymentSaveChanges;
            public ExportListOrderFee.UserAccess PaymentDelete;
            public int PaymentMaxSearchResults;
            public ExportListOrderFee.UserAccess VerificationRead;
            public ExportListOrderFee.UserAccess VerificationSaveNew;
            public ExportListOrderFee.UserAccess VerificationSaveChanges;
            public ExportListOrderFee.UserAccess VerificationDelete;
            public ExportListOrderFee.UserAccess CompanyRead;
            public ExportListOrderFee.UserAccess CompanySaveNew;
            public ExportListOrderFee.UserAccess CompanySaveChanges;
            public ExportListOrderFee.UserAccess CompanyDelete;
            public ExportListOrderFee.UserAccess TicketRead;
            public ExportListOrderFee.UserAccess TicketSaveNew;
            public ExportListOrderFee.UserAccess TicketSaveChanges;
            public ExportListOrderFee.UserAccess TicketDelete;
            public ExportListOrderFee.UserAccess DocumentRead;
            public ExportListOrderFee.UserAccess DocumentSaveNew;
            public ExportListOrderFee.UserAccess DocumentSaveChanges;
            public ExportListOrderFee.UserAccess DocumentDelete;
            public int DocumentMaxSearchResults;
            public ExportListOrderFee.UserAccess OfferRead;
            public ExportListOrderFee.UserAccess OfferSaveNew;
            public ExportListOrderFee.UserAccess OfferSaveChanges;
            public ExportListOrderFee.UserAccess OfferDelete;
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
            /// Every UserAccess field starts at UserAccess.None and every MaxSearchResults field at
            /// 1. Every bool starts false, and the three strings start empty.
            /// </summary>
            public Users2()
            {
                string empty = "";
                this.UserName = empty;
                this.FullName = empty;
                this.Password = empty;
                this.Admin = false;
                this.PasswordCriteria = (short)0;
                this.CustomerRead = ExportListOrderFee.UserAccess.None;
                this.CustomerSaveNew = ExportListOrderFee.UserAccess.None;
                this.CustomerSaveChanges = ExportListOrderFee.UserAccess.None;
                this.CustomerDelete = ExportListOrderFee.UserAccess.None;
                // Starts at 1, not 0, like the other five MaxSearchResults fields.
                this.CustomerMaxSearchResults = 1;
                this.TemplateRead = ExportListOrderFee.UserAccess.None;
                this.TemplateSaveNew = ExportListOrderFee.UserAccess.None;
                this.TemplateSaveChanges = ExportListOrderFee.UserAccess.None;
                this.TemplateDelete = ExportListOrderFee.UserAccess.None;
                this.OrderRead = ExportListOrderFee.UserAccess.None;
                this.OrderSaveNew = ExportListOrderFee.UserAccess.None;
                this.OrderSaveChanges = ExportListOrderFee.UserAccess.None;
                this.OrderDelete = ExportListOrderFee.UserAccess.None;
                this.OrderMaxSearchResults = 1;
                this.BillRead = ExportListOrderFee.UserAccess.None;
                this.BillSaveNew = ExportListOrderFee.UserAccess.None;
                this.BillSaveChanges = ExportListOrderFee.UserAccess.None;
                this.BillDelete = ExportListOrderFee.UserAccess.None;
                this.BillMaxSearchResults = 1;
                this.PaymentRead = ExportListOrderFee.UserAccess.None;
                this.PaymentSaveNew = ExportListOrderFee.UserAccess.None;
                this.PaymentSaveChanges = ExportListOrderFee.UserAccess.None;
                this.PaymentDelete = ExportListOrderFee.UserAccess.None;
                this.PaymentMaxSearchResults = 1;
                this.VerificationRead = ExportListOrderFee.UserAccess.None;
                this.VerificationSaveNew = ExportListOrderFee.UserAccess.None;
                this.VerificationSaveChanges = ExportListOrderFee.UserAccess.None;
                this.VerificationDelete = ExportListOrderFee.UserAccess.None;
                this.CompanyRead = ExportListOrderFee.UserAccess.None;
                this.CompanySaveNew = ExportListOrderFee.UserAccess.None;
                this.CompanySaveChanges = ExportListOrderFee.UserAccess.None;
                this.CompanyDelete = ExportListOrderFee.UserAccess.None;
                this.TicketRead = ExportListOrderFee.UserAccess.None;
                this.TicketSaveNew = ExportListOrderFee.UserAccess.None;
                this.TicketSaveChanges = ExportListOrderFee.UserAccess.None;
                this.TicketDelete = ExportListOrderFee.UserAccess.None;
                this.DocumentRead = ExportListOrderFee.UserAccess.None;
                this.DocumentSaveNew = ExportListOrderFee.UserAccess.None;
                this.DocumentSaveChanges = ExportListOrderFee.UserAccess.None;
                this.DocumentDelete = ExportListOrderFee.UserAccess.None;
                this.DocumentMaxSearchResults = 1;
                this.OfferRead = ExportListOrderFee.UserAccess.None;
                this.OfferSaveNew = ExportListOrderFee.UserAccess.None;
                this.OfferSaveChanges = ExportListOrderFee.UserAccess.None;
                this.OfferDelete = ExportListOrderFee.UserAccess.None;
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
            /// Copies every field one by one. A field added to Users2 must be added both here and
            /// in the constructor. Otherwise a copy keeps the target's old value for that field, or
            /// a new instance keeps the type default.
            /// </summary>
            public void Copy(ExportListOrderFee.Users2 copy)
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
        /// Days as a short and a Name. A new instance has 0 days and an empty name.
        /// </summary>
        private class Terms
        {
            public short Days;
            public string Name;

            public Terms()
            {
                this.Days = (short)0;
                this.Name = "";
            }

            /// <summary>
            /// Copies Days and Name; a null copy throws on the first read.
            /// </summary>
            public void Copy(ExportListOrderFee.Terms copy)
            {
                this.Days = copy.Days;
                this.Name = copy.Name;
            }
        }

        /// <summary>
        /// Name and Abbreviation strings, both empty on a new instance.
        /// </summary>
        private class Units
        {
            public string Name;
            public string Abbreviation;

            public Units()
            {
                string empty = "";
                this.Name = empty;
                this.Abbreviation = empty;
            }

            public void Copy(ExportListOrderFee.Units copy)
            {
                this.Name = copy.Name;
                this.Abbreviation = copy.Abbreviation;
            }
        }

        /// <summary>
        /// Public, unlike the other record classes in this file. Defaults: Suffix true, Decimals 2,
        /// Round 1.0, RoundUp and RoundDown false, Default false, Divider false, StringDivider a
        /// single space, UseInternational false, UseAbbreviation true, Ignore and Redebit 0.0.
        /// </summary>
        public class Currencies
        {
            public string International;
            public string Name;
            public string Abbreviation;
            public bool Suffix;
            /// <summary>
            /// Short count of decimals; the constructor sets it to 2.
            /// </summary>
            public short Decimals;
            public double Round;
            public bool RoundUp;
            public bool RoundDown;
            public bool Default;
            public bool Divider;
            /// <summary>
            /// Starts as one space, not empty, unlike the other strings in this class.
            /// </summary>
            public string StringDivider;
            public bool UseInternational;
            public bool UseAbbreviation;
            public double Ignore;
            public double Redebit;

            public Currencies()
            {
                string empty = "";
                this.International = empty;
                this.Name = empty;
                this.Abbreviation = empty;
                this.Suffix = true;
                this.Decimals = (short)2;
                this.Default = false;
                this.Round = 1.0;
                this.RoundUp = false;
                this.RoundDown = false;
                this.Divider = false;
                this.StringDivider = " ";
                this.UseInternational = false;
                this.UseAbbreviation = true;
                this.Ignore = 0.0;
                this.Redebit = 0.0;
            }

            /// <summary>
            /// Copies all fifteen fields. Default is copied between Decimals and Round, but the
            /// order has no effect because no field depends on another.
            /// </summary>
            public void Copy(ExportListOrderFee.Currencies copy)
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
        /// Name plus a float Percentage. Because the percentage is a float, it carries single
        /// precision only.
        /// </summary>
        private class Vats
        {
            public string Name;
            public float Percentage;

            public Vats()
            {
                this.Name = "";
                this.Percentage = 0.0f;
            }

            /// <summary>
            /// Copies Name and Percentage; a null copy throws on the first read.
            /// </summary>
            public void Copy(ExportListOrderFee.Vats copy)
            {
                this.Name = copy.Name;
                this.Percentage = copy.Percentage;
            }
        }

        /// <summary>
        /// Holds a single Name, empty on a new instance.
        /// </summary>
        private class PriceGroup
        {
            public string Name;

            public PriceGroup()
            {
                this.Name = "";
            }

            public void Copy(ExportListOrderFee.PriceGroup copy)
            {
                this.Name = copy.Name;
            }
        }

        /// <summary>
        /// Connection settings held as plain fields. The constructor sets WindowsAuthentication,
        /// IntegratedSecurity, UserInstance and UseUserForSQLAuth to true, and ConnectTimeOut to
        /// 30. All strings start empty.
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
            /// <summary>
            /// Short field, so it holds at most 32767; the constructor sets 30.
            /// </summary>
            public short ConnectTimeOut;
            public bool UseUserForSQLAuth;

            public DatabaseConnections()
            {
                string empty = "";
                this.Name = empty;
                this.FileName = empty;
                this.DataSource = empty;
                this.WindowsAuthentication = true;
                this.Username = empty;
                this.Password = empty;
                this.IntegratedSecurity = true;
                this.UserInstance = true;
                this.ConnectTimeOut = (short)30;
                this.UseUserForSQLAuth = true;
            }

            /// <summary>
            /// Copies all ten fields, including Username and Password, from copy.
            /// </summary>
            public void Copy(ExportListOrderFee.DatabaseConnections copy)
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
        /// Name and Currency, both stored as strings and both empty on a new instance.
        /// </summary>
        private class Countries
        {
            public string Name;
            public string Currency;

            public Countries()
            {
                string empty = "";
                this.Name = empty;
                this.Currency = empty;
            }

            public void Copy(ExportListOrderFee.Countries copy)
            {
                this.Name = copy.Name;
                this.Currency = copy.Currency;
            }
        }

        /// <summary>
        /// Name and Folder strings, three short values (Frequency, Message, DatabaseNumber)
        /// starting at 0, and three bools starting false.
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
                string empty = "";
                this.Name = empty;
                this.Folder = empty;
                this.Frequency = (short)0;
                this.Overwrite = false;
                this.Message = (short)0;
                this.Database = false;
                this.Settings = false;
                this.Users = false;
                this.DatabaseNumber = (short)0;
            }

            /// <summary>
            /// Copies all nine fields; a null copy throws on the first read.
            /// </summary>
            public void Copy(ExportListOrderFee.Backups copy)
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
        /// Holds a single Name, empty on a new instance.
        /// </summary>
        private class Titles
        {
            public string Name;

            public Titles()
            {
                this.Name = "";
            }

            public void Copy(ExportListOrderFee.Titles copy)
            {
                this.Name = copy.Name;
            }
        }

        /// <summary>
        /// Holds a single float Percent, starting at 0.0f.
        /// </summary>
        private class StandardDiscounts
        {
            public float Percent;

            public StandardDiscounts()
            {
                this.Percent = 0.0f;
            }

            public void Copy(ExportListOrderFee.StandardDiscounts copy)
            {
                this.Percent = copy.Percent;
            }
        }

        /// <summary>
        /// Wraps a stream given by the caller. The class never closes or disposes that stream, so
        /// the caller keeps ownership of it.
        /// </summary>
        public class StreamString
        {
            public Stream ioStream;
            /// <summary>
            /// UnicodeEncoding built with its parameterless constructor is little-endian UTF-16, so
            /// each character of the basic plane takes two bytes. GetBytes writes no byte-order
            /// mark.
            /// </summary>
            public UnicodeEncoding streamEncoding;

            public StreamString(Stream ioStream)
            {
                this.ioStream = ioStream;
                this.streamEncoding = new UnicodeEncoding();
            }

            /// <summary>
            /// Reads a two-byte length, high byte first, and then that many bytes, which it decodes
            /// as UTF-16. For example, the prefix bytes 0x01 and 0x2C give 1*256 + 44 = 300, so 300
            /// bytes are read and decoded into 150 characters. A zero length gives an empty string.
            /// </summary>
            public string ReadString()
            {
                // If the stream is already at its end, ReadByte returns -1 for both bytes. The
                // length becomes -256 + -1 = -257, and allocating the array throws
                // OverflowException.
                int count = this.ioStream.ReadByte() * 256;
                int num = this.ioStream.ReadByte();
                int count1 = count + num;
                byte[] buffer = new byte[count1];
                int offset = 0, read;
                // Stream.Read may return fewer bytes than asked for, so the loop keeps reading
                // until the buffer is full. It also stops when Read returns 0 at end of stream,
                // leaving the unfilled tail as zero bytes, which decode as '\0' characters.
                while (offset < count1 && (read = this.ioStream.Read(buffer, offset, count1 - offset)) > 0)
                {
                    offset += read;
                }
                return this.streamEncoding.GetString(buffer);
            }

            /// <summary>
            /// Writes the length prefix, high byte first, then the encoded bytes, and flushes. For
            /// example, "Hi" encodes to 4 bytes, so the bytes 0x00 and 0x04 are written before
            /// them. ReadString on the other end then reads 2 + 4 bytes back into "Hi".
            /// </summary>
            public int WriteString(string outString)
            {
                byte[] bytes = this.streamEncoding.GetBytes(outString);
                int length = bytes.Length;
                // Clamps the length to 65535, the largest value two bytes can hold. Only the first
                // 65535 bytes of a longer encoding are written.
                int num = !(length <= (int) ushort.MaxValue) ? (int) ushort.MaxValue : length;
                int count = num;
                // count / 256 yields the high byte. For a length of 300 this is 1, and the cast to
                // byte keeps the low eight bits, 300 - 256 = 44.
                this.ioStream.WriteByte((byte) (count / 256));
                this.ioStream.WriteByte((byte) count);
                this.ioStream.Write(bytes, 0, count);
                // Flushes after every string, so a buffered stream passes each framed string on
                // without waiting for more data.
                this.ioStream.Flush();
                return bytes.Length + 2;
            }
        }

        /// <summary>
        /// Short-backed, numbered by declaration order from None = 0 to SelectAndPrint = 10.
        /// Inserting a member in the middle renumbers every member after it, which changes any of
        /// these numbers already stored elsewhere.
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
            SelectAndPrint,
        }

        /// <summary>
        /// None 0, Limited 1, Full 2. Declaration order matches numeric order, so comparisons such
        /// as level &gt;= Limited rank the three levels as listed. None is also the value a field
        /// of this type holds before anything assigns it.
        /// </summary>
        public enum UserAccess : short
        {
            None,
            Limited,
            Full,
        }
    }
}
