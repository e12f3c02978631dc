/*
 * Sets the split-invoice form's UI texts and declares the small record classes the form's code
 * works with. SetSelectedLanguage maps a language code to one of four fixed sets of texts. It
 * writes that set straight into the form's labels, group boxes, column headers, buttons and window
 * title. It must therefore run after those controls exist, and it can be called again later to
 * change every text at once. The nested classes hold settings, user rights, currency formats,
 * database connection details, backups and invoice posts as public mutable fields. Most of them
 * pair a constructor that sets defaults with a Copy method that overwrites every field from
 * another instance, so callers get a field-by-field copy rather than a shared reference.
 */
using System;
using System.ComponentModel;
using System.IO.Compression;
using System.Management;
using System.Media;
using System.Runtime.ExceptionServices;
using System.Security.Cryptography;
using System.Web;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Xml.Serialization;
using ZXing;
using System.Data.SqlClient;

namespace Ekonomi
{
    public partial class BillDivide : Form
    {
        /// <summary>
        /// Picks a set of texts by exact comparison with "en", "no" and "de", and every other value
        /// falls through to the last branch. Each branch assigns the same 27 members in the same
        /// order, which is what lets a later call fully replace the texts of an earlier one. A
        /// control given text in only some branches would keep whatever text the previous call left
        /// there.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            // String == is ordinal and case-sensitive, so "EN" or "en-US" matches none of these
            // tests and gets the final set of texts. A null code also compares unequal without
            // throwing and lands in the final branch.
            if (selectedLanguage == "en")
            {
                // In every branch label1 and labelNewBillNumber receive the same word, so a change
                // to one of them usually belongs in the other too.
                label1.Text = "Invoice number";
                groupBoxOld.Text = "Current invoice";
                labelName.Text = "Customer";
                columnHeader1.Text = "Number";
                columnHeader13.Text = "Zip code";
                columnHeader11.Text = "Date";
                columnHeader2.Text = "Item number";
                columnHeader3.Text = "Name";
                columnHeader4.Text = "Description";
                columnHeader5.Text = "Total price";
                labelOldDueDate.Text = "Due date";
                labelOldBillDate.Text = "Invoce date";
                groupBoxNew.Text = "New invoice";
                // Headers 6, 14, 12, 7, 8, 9 and 10 receive the same texts as headers 1, 13, 11,
                // 2, 3, 4 and 5, in that order, in all four branches. This keeps both sets of
                // columns reading alike, so edit each pair together.
                columnHeader6.Text = "Number";
                columnHeader14.Text = "Zip code";
                columnHeader12.Text = "Date";
                columnHeader7.Text = "Item number";
                columnHeader8.Text = "Name";
                columnHeader9.Text = "Description";
                columnHeader10.Text = "Total price";
                labelNewDueDate.Text = "Due date";
                labelNewBillDate.Text = "Invoce date";
                labelNewBillNumber.Text = "Invoice number";
                labelLastBillNumber.Text = "Last invoice number";
                buttonCreate.Text = "Create";
                buttonClose.Text = "Cancel";
                // Text here is the form's own Text property, which Windows Forms shows as the
                // window title.
                Text = "Split invoice";
            }
            else if (selectedLanguage == "no")
            {
                label1.Text = "Fakturanummer";
                groupBoxOld.Text = "Nåværende faktura";
                labelName.Text = "Kunde";
                columnHeader1.Text = "Nummer";
                columnHeader13.Text = "Postnummer";
                columnHeader11.Text = "Dato";
                columnHeader2.Text = "Artikkelnummer";
                columnHeader3.Text = "Navn";
                columnHeader4.Text = "Beskrivelse";
                columnHeader5.Text = "Totalpris";
                labelOldDueDate.Text = "Forfallsdato";
                labelOldBillDate.Text = "Fakturadato";
                groupBoxNew.Text = "Ny faktura";
                columnHeader6.Text = "Nummer";
                columnHeader14.Text = "Postnummer";
                columnHeader12.Text = "Dato";
                columnHeader7.Text = "Artikkelnummer";
                columnHeader8.Text = "Navn";
                columnHeader9.Text = "Beskrivelse";
                columnHeader10.Text = "Totalpris";
                labelNewDueDate.Text = "Forfallsdato";
                labelNewBillDate.Text = "Fakturadato";
                labelNewBillNumber.Text = "Fakturanummer";
                labelLastBillNumber.Text = "Siste fakturanummer";
                buttonCreate.Text = "Opprette";
                buttonClose.Text = "Avbryt";
                Text = "Dele faktura";
            }
            else if (selectedLanguage == "de")
            {
                label1.Text = "Fakturanummer";
                groupBoxOld.Text = "Aktuel faktura";
                labelName.Text = "Kunde";
                columnHeader1.Text = "Nummer";
                columnHeader13.Text = "Postnummer";
                columnHeader11.Text = "Dato";
                columnHeader2.Text = "Varenummer";
                columnHeader3.Text = "Navn";
                columnHeader4.Text = "Beskrivelse";
                columnHeader5.Text = "Samlet pris";
                labelOldDueDate.Text = "Forfaldsdato";
                labelOldBillDate.Text = "Fakturadato";
                groupBoxNew.Text = "Ny faktura";
                columnHeader6.Text = "Nummer";
                columnHeader14.Text = "Postnummer";
                columnHeader12.Text = "Dato";
                columnHeader7.Text = "Varenummer";
                columnHeader8.Text = "Navn";
                columnHeader9.Text = "Beskrivelse";
                columnHeader10.Text = "Samlet pris";
                labelNewDueDate.Text = "Forfaldsdato";
                labelNewBillDate.Text = "Fakturadato";
                labelNewBillNumber.Text = "Fakturanummer";
                labelLastBillNumber.Text = "Sidste fakturanummer";
                buttonCreate.Text = "Opret";
                buttonClose.Text = "Afbryd";
                Text = "Dele faktura";
            }
            else
            {
                // Fallback branch for any code not matched above. After any call, every control
                // listed in these branches therefore holds a text from exactly one of the four
                // sets.
                label1.Text = "Fakturanummer";
                groupBoxOld.Text = "Nuvarande faktura";
                labelName.Text = "Kund";
                columnHeader1.Text = "Nummer";
                columnHeader13.Text = "Postnummer";
                columnHeader11.Text = "Datum";
                columnHeader2.Text = "Artikelnummer";
                columnHeader3.Text = "Namn";
                columnHeader4.Text = "Beskrivning";
                columnHeader5.Text = "Totalpris";
                labelOldDueDate.Text = "Förfallodatum";
                labelOldBillDate.Text = "Fakturadatum";
                groupBoxNew.Text = "Ny faktura";
                columnHeader6.Text = "Nummer";
                columnHeader14.Text = "Postnummer";
                columnHeader12.Text = "Datum";
                columnHeader7.Text = "Artikelnummer";
                columnHeader8.Text = "Namn";
                columnHeader9.Text = "Beskrivning";
                columnHeader10.Text = "Totalpris";
                labelNewDueDate.Text = "Förfallodatum";
                labelNewBillDate.Text = "Fakturadatum";
                labelNewBillNumber.Text = "Fakturanummer";
                labelLastBillNumber.Text = "Senaste fakturanummer";
                buttonCreate.Text = "Skapa";
                buttonClose.Text = "Avbryt";
                Text = "Dela upp faktura";
            }
        }

        //Databases and tables
        private class MainDatabaseTables
        {
            /// <summary>
            /// Both names start as empty strings rather than null, so string calls on a fresh
            /// instance do not throw. This class has no Copy method, so duplicating one means
            /// assigning both fields by hand.
            /// </summary>
            public string Name, ShowName;
            public MainDatabaseTables()
            {
                Name = ShowName = "";
            }
        }

        //Paper size
        private class DocumentSize
        {
            /// <summary>
            /// X and Y are doubles that start at 0, and Name starts empty, so a fresh instance
            /// describes no usable size until a caller fills it.
            /// </summary>
            public double X, Y;
            public string Name;
            /// <summary>
            /// Overwrites this instance with another's values. The first statement already reads
            /// from the argument, so a null argument throws NullReferenceException before any field
            /// changes. The other Copy methods below behave the same way.
            /// </summary>
            public void Copy(DocumentSize copy)
            {
                X = copy.X;
                Y = copy.Y;
                Name = copy.Name;
            }
            public DocumentSize()
            {
                X = Y = 0;
                Name = "";
            }
        }

        //Users
        private class Users
        {
            public string Name, Password;
            /// <summary>
            /// These five access fields are shorts rather than bools, so each can hold more than
            /// two states. A new user has all five at 0 and all three flags below false.
            /// </summary>
            public short Administrator, Customer, Product, Order, Bill;
            public bool Print, Settings, Backup;
            public Users()
            {
                Name = Password = "";
                Administrator = Customer = Product = Order = Bill = 0;
                Print = false;
                Settings = false;
                Backup = false;
            }
            /// <summary>
            /// Copies all ten fields, with the Password string exactly as held by the source.
            /// Strings are immutable, so sharing the same string instances with the source cannot
            /// let one object change the other.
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
        /// A finer-grained user record. For ten areas it holds separate Read, SaveNew, SaveChanges
        /// and Delete rights as UserAccess values, and it adds per-area search limits and a row of
        /// boolean permissions and log switches.
        /// </summary>
        private class Users2
        {
            public string UserName, FullName, Password;
            public bool Admin;
            public short PasswordCriteria;
            public UserAccess CustomerRead, CustomerSaveNew, CustomerSaveChanges, CustomerDelete, TemplateRead, TemplateSaveNew, TemplateSaveChanges, TemplateDelete, OrderRead, OrderSaveNew, OrderSaveChanges, OrderDelete, BillRead, BillSaveNew, BillSaveChanges, BillDelete, PaymentRead, PaymentSaveNew, PaymentSaveChanges, PaymentDelete, VerificationRead, VerificationSaveNew, VerificationSaveChanges, VerificationDelete, CompanyRead, CompanySaveNew, CompanySaveChanges, CompanyDelete, TicketRead, TicketSaveNew, TicketSaveChanges, TicketDelete, DocumentRead, DocumentSaveNew, DocumentSaveChanges, DocumentDelete, OfferRead, OfferSaveNew, OfferSaveChanges, OfferDelete;
            /// <summary>
            /// Only six areas have a search-result limit: customer, order, bill, payment, document
            /// and offer. Template, verification, company and ticket have none.
            /// </summary>
            public int CustomerMaxSearchResults, OrderMaxSearchResults, BillMaxSearchResults, PaymentMaxSearchResults, DocumentMaxSearchResults, OfferMaxSearchResults;
            public bool Print, Settings, Backup, BackupRemote, PrintTemplate, MassUpdate, Export, Email, ChangePassword, LogSelect, LogMultiSelect, LogUpdate, LogMultiUpdate, LogInsert, LogMultiInsert, LogDelete, LogMultiDelete, LogExport, LogPrint, LogEmail;
            public Users2()
            {
                UserName = FullName = Password = "";
                Admin = false;
                PasswordCriteria = 0;
                // A new Users2 starts with no rights: all 40 access fields are UserAccess.None,
                // and Admin is false.
                CustomerRead = CustomerSaveNew = CustomerSaveChanges = CustomerDelete = TemplateRead = TemplateSaveNew = TemplateSaveChanges = TemplateDelete = OrderRead = OrderSaveNew = OrderSaveChanges = OrderDelete = BillRead = BillSaveNew = BillSaveChanges = BillDelete = PaymentRead = PaymentSaveNew = PaymentSaveChanges = PaymentDelete = VerificationRead = VerificationSaveNew = VerificationSaveChanges = VerificationDelete = CompanyRead = CompanySaveNew = CompanySaveChanges = CompanyDelete = TicketRead = TicketSaveNew = TicketSaveChanges = TicketDelete = DocumentRead = DocumentSaveNew = DocumentSaveChanges = DocumentDelete = OfferRead = OfferSaveNew = OfferSaveChanges = OfferDelete = UserAccess.None;
                // The limits start at 1 rather than 0.
                CustomerMaxSearchResults = OrderMaxSearchResults = BillMaxSearchResults = PaymentMaxSearchResults = DocumentMaxSearchResults = OfferMaxSearchResults = 1;
                // Every one of the 20 flags, the logging flags included, starts false.
                Print = Settings = Backup = BackupRemote = PrintTemplate = MassUpdate = Export = Email = ChangePassword = LogSelect = LogMultiSelect = LogUpdate = LogMultiUpdate = LogInsert = LogMultiInsert = LogDelete = LogMultiDelete = LogExport = LogPrint = LogEmail = false;
            }
            /// <summary>
            /// Assigns all 71 fields, grouped by area with each area's MaxSearchResults next to its
            /// rights. Any field added to Users2 must also be added here, or copies will keep the
            /// receiver's old value for it.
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

        //Payment terms
        private class Terms
        {
            /// <summary>
            /// Days is a short, so a term longer than 32767 days cannot be stored.
            /// </summary>
            public short Days;
            public string Name;
            public void Copy(Terms copy)
            {
                Days = copy.Days;
                Name = copy.Name;
            }
            public Terms()
            {
                Days = 0;
                Name = "";
            }
        }

        //Units
        private class Units
        {
            /// <summary>
            /// Name and Abbreviation both start empty, and Copy duplicates both.
            /// </summary>
            public string Name, Abbreviation;
            public Units()
            {
                Name = Abbreviation = "";
            }
            public void Copy(Units copy)
            {
                Name = copy.Name;
                Abbreviation = copy.Abbreviation;
            }
        }
        /// <summary>
        /// Currencies is the only public class in this group, so code outside BillDivide can refer
        /// to it as BillDivide.Currencies. The other classes are private to the form.
        /// </summary>
        public class Currencies 
        {
            public string International, Name, Abbreviation, StringDivider;
            public bool Suffix, Default, RoundUp, RoundDown, Divider, UseInternational, UseAbbreviation;
            public short Decimals;
            public double Round, Ignore, Redebit;
            /// <summary>
            /// A new currency has Suffix and UseAbbreviation on, and two Decimals. Round starts at
            /// 1, while Ignore and Redebit start at 0. StringDivider is a single space, and
            /// Default, Divider, UseInternational, RoundUp and RoundDown all start false.
            /// </summary>
            public Currencies()
            {
                International = Name = Abbreviation = "";
                Suffix = true;
                Decimals = 2;
                Default = false;
                Round = 1;
                RoundUp = RoundDown = false;
                Divider = false;
                StringDivider = " ";
                UseInternational = false;
                UseAbbreviation = true;
                Ignore = Redebit = 0;
            }
            /// <summary>
            /// Copies all fifteen fields, so a copied currency holds the same rounding, decimal and
            /// naming settings as its source.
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

        //Vats
        private class Vats
        {
            public string Name;
            /// <summary>
            /// Percentage is a float that defaults to 0. Copy duplicates it together with Name, the
            /// class's only other field.
            /// </summary>
            public float Percentage;
            public void Copy(Vats copy)
            {
                Name = copy.Name;
                Percentage = copy.Percentage;
            }
            public Vats()
            {
                Name = "";
                Percentage = 0f;
            }
        }
        /// <summary>
        /// PriceGroup, like Titles further down, carries only a Name that starts as an empty
        /// string.
        /// </summary>
        private class PriceGroup
        {
            public string Name;
            public void Copy(PriceGroup copy)
            {
                Name = copy.Name;
            }
            public PriceGroup()
            {
                Name = "";
            }
        }

        //Database connections
        private class DatabaseConnections
        {
            /// <summary>
            /// Describes one database connection: a display Name, FileName, DataSource, credentials
            /// and four authentication switches.
            /// </summary>
            public string Name, FileName, DataSource, Username, Password;
            public bool WindowsAuthentication, IntegratedSecurity, UserInstance, UseUserForSQLAuth;
            /// <summary>
            /// ConnectTimeOut is a short, so it tops out at 32767, and the constructor sets it to
            /// 30.
            /// </summary>
            public short ConnectTimeOut;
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
            /// <summary>
            /// A new connection has all four switches on: WindowsAuthentication,
            /// IntegratedSecurity, UserInstance and UseUserForSQLAuth are true. Its name, file,
            /// source and credentials are empty strings.
            /// </summary>
            public DatabaseConnections()
            {
                Name = FileName = DataSource = Username = Password = "";
                WindowsAuthentication = true;
                IntegratedSecurity = true;
                UserInstance = true;
                ConnectTimeOut = 30;
                UseUserForSQLAuth = true;
            }
        }

        //Countries
        private class Countries
        {
            /// <summary>
            /// Currency is a plain string here, not a Currencies instance, so any link from a
            /// country to its currency settings has to be made by matching text.
            /// </summary>
            public string Name, Currency;
            public void Copy(Countries copy)
            {
                Name = copy.Name;
                Currency = copy.Currency;
            }
            public Countries()
            {
                Name = Currency = "";
            }
        }

        //Backups
        private class Backups
        {
            public string Name, Folder;
            /// <summary>
            /// Frequency, Message and DatabaseNumber are shorts that all start at 0. Overwrite,
            /// Database, Settings and Users all start false.
            /// </summary>
            public short Frequency, Message, DatabaseNumber;
            public bool Overwrite, Database, Settings, Users;
            /// <summary>
            /// Copies all nine fields. Message is assigned between Overwrite and Database, so the
            /// order differs from the declaration order, but every field is covered.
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
            public Backups()
            {
                Name = Folder = "";
                Frequency = 0;
                Overwrite = false;
                Message = 0;
                Database = false;
                Settings = false;
                Users = false;
                DatabaseNumber = 0;
            }
        }
        private class Titles
        {
            public string Name;
            public void Copy(Titles copy)
            {
                Name = copy.Name;
            }
            public Titles()
            {
                Name = "";
            }
        }

        //Standard discounts
        private class StandardDiscounts
        {
            /// <summary>
            /// Percent is the only field. As a float it keeps about seven significant digits, so
            /// fractional percentages are held approximately.
            /// </summary>
            public float Percent;
            public void Copy(StandardDiscounts copy)
            {
                Percent = copy.Percent;
            }
            public StandardDiscounts()
            {
                Percent = 0;
            }
        }

        //Posts
        private class ServicePosts
        {
            /// <summary>
            /// One invoice line built from a service. It holds customer and order identity, the
            /// price variants, VAT, dates and a set of text references, all as public fields.
            /// </summary>
            public bool HasBeenMerged, CustomerSchedule, PostFinalised;
            public string OrderServiceID, CustomerID, CustomerNumber, OrganisationNumber, Number, Name, BillID, TemplateServiceID, Description, Unit, Currency, VatText, OurReference, Campaign, Supplier, Other, OfferID, TermID, TermDeliveryID, OrderNumber;
            public short TermDays, CustomerIntervall, RowCount;
            public double Amount, Price, EachPriceExcl, EachPriceIncl, PriceExcl, PriceIncl, PriceExclDiscounted, PriceInclDiscounted, Discount, Vat;
            public float VatPercent;
            public DateTime BillDate, CustomerBillDate, OrderDate;
            /// <summary>
            /// A new post starts with every amount and price at 0 and every text field empty.
            /// TermDays and CustomerIntervall start at 0, and RowCount starts at 1.
            /// </summary>
            public ServicePosts()
            {
                HasBeenMerged = false;
                OrderServiceID = CustomerID = CustomerNumber = OrganisationNumber = Number = Name = "";
                TermDays = 0;
                BillID = TemplateServiceID = "";
                Amount = 0;
                // The constructor and Copy only assign these prices, and none is computed from
                // another here. Code that changes one of the Excl, Incl or Discounted values must
                // update the related ones itself.
                Price = EachPriceExcl = EachPriceIncl = PriceExcl = PriceIncl = PriceExclDiscounted = PriceInclDiscounted = Discount = 0;
                Description = "";
                // Each DateTime.Now call reads the clock separately. The three dates on a new post
                // are therefore local times that can differ by a few ticks, so compare them by
                // their Date part when only the day matters.
                BillDate = DateTime.Now;
                Unit = Currency = VatText = "";
                VatPercent = 0f;
                Vat = 0;
                CustomerSchedule = false;
                CustomerIntervall = 0;
                CustomerBillDate = DateTime.Now;
                PostFinalised = false;
                RowCount = 1;
                OurReference = Campaign = Supplier = Other = "";
                // A fresh post marks OfferID, TermID and TermDeliveryID with "-1", while every
                // other ID starts as an empty string.
                OfferID = TermID = TermDeliveryID = "-1";
                OrderNumber = "";
                OrderDate = DateTime.Now;
            }
            /// <summary>
            /// Copies all forty fields. DateTime is a value type and strings are immutable, so the
            /// result shares nothing mutable with its source.
            /// </summary>
            public void Copy(ServicePosts copy)
            {
                HasBeenMerged = copy.HasBeenMerged;
                OrderServiceID = copy.OrderServiceID;
                CustomerID = copy.CustomerID;
                CustomerNumber = copy.CustomerNumber;
                OrganisationNumber = copy.OrganisationNumber;
                Number = copy.Number;
                Name = copy.Name;
                TermDays = copy.TermDays;
                BillID = copy.BillID;
                TemplateServiceID = copy.TemplateServiceID;
                Amount = copy.Amount;
                Price = copy.Price;
                EachPriceExcl = copy.EachPriceExcl;
                EachPriceIncl = copy.EachPriceIncl;
                PriceExcl = copy.PriceExcl;
                PriceIncl = copy.PriceIncl;
                PriceExclDiscounted = copy.PriceExclDiscounted;
                PriceInclDiscounted = copy.PriceInclDiscounted;
                Discount = copy.Discount;
                Description = copy.Description;
                BillDate = copy.BillDate;
                Unit = copy.Unit;
                Currency = copy.Currency;
                VatText = copy.VatText;
                VatPercent = copy.VatPercent;
                Vat = copy.Vat;
                CustomerSchedule = copy.CustomerSchedule;
                CustomerIntervall = copy.CustomerIntervall;
                CustomerBillDate = copy.CustomerBillDate;
                PostFinalised = copy.PostFinalised;
                RowCount = copy.RowCount;
                OurReference = copy.OurReference;
                Campaign = copy.Campaign;
                Supplier = copy.Supplier;
                Other = copy.Other;
                OfferID = copy.OfferID;
                TermID = copy.TermID;
                TermDeliveryID = copy.TermDeliveryID;
                OrderNumber = copy.OrderNumber;
                OrderDate = copy.OrderDate;
            }
        }
        private partial class AgreementPosts
        {
            /// <summary>
            /// One invoice line built from an agreement. It has the same customer, price and VAT
            /// fields as a service post, plus agreement length, billing interval, cancellation and
            /// renewal state.
            /// </summary>
            public bool HasBeenMerged, Canceled, KeepBilling, ShouldBeRenewed, ShouldBeTerminated, CustomerSchedule, PostFinalised;
            public string OrderAgreementID, CustomerID, CustomerNumber, OrganisationNumber, Number, Name, BillID, TemplateAgreementID, Description, Unit, Currency, VatText, OurReference, Campaign, Supplier, Other, OfferID, TermID, TermDeliveryID, OrderNumber;
            public short TermDays, Length, BillIntervall, BillIntervallDays, CancelTime, CustomerIntervall, RowCount;
            public double Amount, Price, EachPriceExcl, EachPriceIncl, PriceExcl, PriceIncl, PriceExclDiscounted, PriceInclDiscounted, Discount, Vat;
            public DateTime StartDate, BillDate, CanceledDate, CustomerBillDate, OrderDate;
            public float VatPercent;
            public bool Renew, UpdatePrice;
            /// <summary>
            /// Fields shared with ServicePosts get the same defaults as there. Length,
            /// BillIntervall, BillIntervallDays and CancelTime start at 0, and Renew, UpdatePrice
            /// and every agreement flag start false.
            /// </summary>
            public AgreementPosts()
            {
                HasBeenMerged = false;
                OrderAgreementID = CustomerID = CustomerNumber = OrganisationNumber = Number = Name = "";
                TermDays = 0;
                BillID = TemplateAgreementID = "";
                Amount = 0;
                Price = EachPriceExcl = EachPriceIncl = PriceExcl = PriceIncl = PriceExclDiscounted = PriceInclDiscounted = Discount = 0;
                Length = 0;
                BillIntervall = 0;
                BillIntervallDays = 0;
                CancelTime = 0;
                Renew = false;
                UpdatePrice = false;
                Description = "";
                // StartDate and BillDate are read from the clock separately, so on a new post they
                // can differ by a few ticks.
                StartDate = DateTime.Now;
                BillDate = DateTime.Now;
                Canceled = false;
                // CanceledDate is set to the current time even though Canceled is false, so a
                // fresh post already carries a date here. Read Canceled, not this date, to tell
                // whether the agreement was cancelled.
                CanceledDate = DateTime.Now;
                KeepBilling = false;
                Unit = Currency = VatText = "";
                VatPercent = 0f;
                Vat = 0;
                ShouldBeRenewed = false;
                ShouldBeTerminated = false;
                CustomerSchedule = false;
                CustomerIntervall = 0;
                CustomerBillDate = DateTime.Now;
                PostFinalised = false;
                RowCount = 1;
                OurReference = Campaign = Supplier = Other = "";
                // As in ServicePosts, these three IDs start as "-1" while the other IDs start
                // empty.
                OfferID = TermID = TermDeliveryID = "-1";
                OrderNumber = "";
                OrderDate = DateTime.Now;
            }
        }
    }
}
