/*
 * Holds the small record classes the EmailAdd form works with, such as users and their access
 * rights, currencies, VAT rates, units, terms, database connections and backups, together with the
 * form's caption localisation, two checkbox handlers and its Dispose override. Most records pair a
 * parameterless constructor that sets every field to a neutral default with a Copy method that
 * overwrites every field from another instance. Every field is a value type or a string, so a
 * copied record shares nothing mutable with its source. StreamString frames strings on a byte
 * stream as a two-byte big-endian length followed by UTF-16 bytes, and ReadString and WriteString
 * must agree on that framing. SetSelectedLanguage rewrites all visible captions from a language
 * code, falling back to one default set.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Management;
using System.Runtime.ExceptionServices;
using System.Security.Permissions;
using System.Text;
using System.Windows.Forms;
namespace Ekonomi
{
    public partial class EmailAdd: Form
    {
        /// <summary>
        /// Pairs a Name with a ShowName; the chained assignment leaves both fields holding the same
        /// empty string, so neither is null after construction. Unlike the other records it has no
        /// Copy method.
        /// </summary>
        private class MainDatabaseTables
        {
            public string Name;
            public string ShowName;
            public MainDatabaseTables()
            {
                string text;
                Name = (text = "");
                ShowName = text;
            }
        }
        /// <summary>
        /// Holds two double dimensions and a name; a new instance has X = 0.0, Y = 0.0 and an empty
        /// name.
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
            /// Overwrites all three fields with the argument's values; a null argument throws
            /// NullReferenceException on the first read, before any field of this instance changes.
            /// </summary>
            public void Copy(DocumentSize copy)
            {
                X = copy.X;
                Y = copy.Y;
                Name = copy.Name;
            }
        }
        /// <summary>
        /// Stores permissions for one user as short levels (Administrator, Customer, Product,
        /// Order, Bill) and three boolean flags; the constructor zeroes or clears all of them, so a
        /// fresh instance grants nothing until its fields are set.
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
                string text;
                Name = (text = "");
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
            /// Copies all ten fields; Customer is assigned before Administrator, which changes
            /// nothing because each assignment is independent of the others.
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
        /// Holds per-area access rights as UserAccess values, one each for read, save-new,
        /// save-changes and delete, plus max-search-result counts for some areas and boolean
        /// feature and logging flags.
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
            /// Every access right starts at UserAccess.None and every boolean at false, but each
            /// MaxSearchResults count starts at 1 rather than 0. A newly built user can therefore
            /// run searches limited to one result while having no access anywhere.
            /// </summary>
            public Users2()
            {
                string text;
                UserName = (text = "");
                FullName = text;
                Password = text;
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
            /// Mirrors the field declarations one for one, 71 assignments for 71 fields. A field
            /// added to the class must also be added here and in the constructor, otherwise a
            /// copied instance silently keeps its previous value for that field.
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
        /// Pairs a short day count with a name; both start at 0 and the empty string.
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
        /// Pairs a name with an abbreviation; both start as the same empty string through the
        /// chained assignment.
        /// </summary>
        private class Units
        {
            public string Name;
            public string Abbreviation;
            public Units()
            {
                string text;
                Name = (text = "");
                Abbreviation = text;
            }
            public void Copy(Units copy)
            {
                Name = copy.Name;
                Abbreviation = copy.Abbreviation;
            }
        }
        /// <summary>
        /// Declared public, unlike most sibling records, so code outside the form can also hold
        /// instances. It stores display and rounding settings for one currency.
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
            /// Defaults: Suffix true, Decimals 2, Round 1.0, StringDivider a single space,
            /// UseAbbreviation true, and every other flag false with Ignore and Redebit at 0.0. A
            /// fresh instance is therefore not marked Default until that field is set explicitly.
            /// </summary>
            public Currencies()
            {
                string text;
                International = (text = "");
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
            /// Overwrites all fifteen fields, including the rounding and divider settings, from the
            /// argument.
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
        /// Pairs a name with a float percentage that starts at 0f.
        /// </summary>
        private class Vats
        {
            public string Name;
            public float Percentage;
            public Vats()
            {
                Name = "";
                Percentage = 0f;
            }
            public void Copy(Vats copy)
            {
                Name = copy.Name;
                Percentage = copy.Percentage;
            }
        }
        /// <summary>
        /// Wraps a single name string that starts empty.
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
        /// Holds the settings for one database connection as plain values; the class builds no
        /// connection string itself.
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
            /// Four boolean options start as true (WindowsAuthentication, IntegratedSecurity,
            /// UserInstance, UseUserForSQLAuth) and ConnectTimeOut starts at 30. Username and
            /// Password start as empty strings rather than null.
            /// </summary>
            public DatabaseConnections()
            {
                string text;
                Name = (text = "");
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
            /// Copies all ten fields, Password included, so the copy holds the same credential
            /// string as its source.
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
        /// Pairs a country name with a currency string; both start empty.
        /// </summary>
        private class Countries
        {
            public string Name;
            public string Currency;
            public Countries()
            {
                string text;
                Name = (text = "");
                Currency = text;
            }
            public void Copy(Countries copy)
            {
                Name = copy.Name;
                Currency = copy.Currency;
            }
        }
        /// <summary>
        /// Describes one backup job: a name, a folder, short codes for Frequency, Message and
        /// DatabaseNumber, and flags for what to include. Everything starts at empty, 0 or false.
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
                string text;
                Name = (text = "");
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
            /// Overwrites all nine fields from the argument.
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
        /// Values follow declaration order, so None is 0, Limited is 1 and Full is 2, stored as a
        /// short. A zero-initialised field, or default(UserAccess), therefore equals None.
        /// </summary>
        public enum UserAccess: short
        {
            None,
            Limited,
            Full
        }
        /// <summary>
        /// Wraps a single name string that starts empty.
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
        /// Holds one float percentage that starts at 0f.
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
        /// Wraps a caller-supplied stream to exchange strings framed as a two-byte big-endian byte
        /// count followed by UTF-16 little-endian bytes from UnicodeEncoding. It never closes or
        /// disposes the stream, so the caller keeps ownership of it.
        /// </summary>
        public class StreamString
        {
            public Stream ioStream;
            /// <summary>
            /// A new UnicodeEncoding uses little-endian byte order, and GetBytes adds no byte-order
            /// mark, so the byte count in each frame covers only the text.
            /// </summary>
            public UnicodeEncoding streamEncoding = new UnicodeEncoding();
            public StreamString(Stream ioStream)
            {
                this.ioStream = ioStream;
            }
            /// <summary>
            /// Reads one frame as WriteString produces it: the high byte of the length, then the
            /// low byte, then that many bytes decoded as UTF-16.
            /// </summary>
            public string ReadString()
            {
                // Example: prefix bytes 0x01 and 0x2C give 1 * 256 + 44 = 300 bytes, which is 150
                // UTF-16 characters. If the stream is already at its end, ReadByte returns -1 for
                // both reads, the length becomes -257, and allocating the array throws
                // OverflowException.
                int num = ioStream.ReadByte() * 256;
                num += ioStream.ReadByte();
                byte[] array = new byte[num];
                // Read may return fewer bytes than requested, so it is called until the array is
                // full or the stream ends.
                int offset = 0, read;
                while (offset < num && (read = ioStream.Read(array, offset, num - offset)) > 0)
                {
                    offset += read;
                }
                // If the stream ends before the buffer fills, the unread tail of the array stays
                // zero and decodes as U+0000 characters at the end of the returned string.
                return streamEncoding.GetString(array);
            }
            /// <summary>
            /// Encodes the whole string, writes the two-byte length prefix and at most 65535
            /// payload bytes, then flushes so the frame reaches the other side right away.
            /// </summary>
            public int WriteString(string outString)
            {
                byte[] bytes = streamEncoding.GetBytes(outString);
                int num = bytes.Length;
                // The prefix can express at most 65535, the value of 0xFF 0xFF. For a longer
                // payload only its first 65535 bytes are written, and the reader receives the
                // string cut short.
                if (num > 65535)
                {
                    num = 65535;
                }
                // Example: a 300-byte payload writes 300 / 256 = 1 and then (byte)300 = 44, the
                // low eight bits, which ReadString rebuilds as 300.
                ioStream.WriteByte((byte)(num / 256));
                ioStream.WriteByte((byte)num);
                ioStream.Write(bytes, 0, num);
                ioStream.Flush();
                // Reports the full encoded size plus the two prefix bytes even when the payload
                // was capped. For example, "hi" encodes to 4 bytes, is framed as 0x00 0x04 plus
                // those bytes, and returns 6.
                return bytes.Length + 2;
            }
        }
        /// <summary>
        /// Lists eleven operation kinds backed by short values 0 through 10 in declaration order,
        /// with None as 0.
        /// </summary>
        private enum SqlTransactionType: short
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
        /// Sets the captions of the form's labels, group boxes, radio buttons, check boxes and
        /// buttons, and the window title through base.Text. The code is matched with case-sensitive
        /// ordinal string equality against "en", "no" and "de", and each matched branch returns
        /// after writing its captions. Any other value, including null, an empty string or "EN",
        /// falls through to the default captions. Each of the four blocks writes the same twenty
        /// captions, so a new control needs a line in all four blocks or it will keep a caption
        /// from an earlier call.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            if (selectedLanguage == "en")
            {
                labelTemplate.Text = "Template";
                groupBoxFrom.Text = "From";
                radioButtonFromTemplate.Text = "Template";
                radioButtonFromCustom.Text = "Other address";
                radioButtonFromCompany.Text = "Company";
                groupBoxTo.Text = "To";
                checkBoxToSpecificReference.Text = "Specific reference";
                checkBoxToBillReference.Text = "Invoice reference";
                checkBoxToAllReferences.Text = "All references";
                checkBoxToCustomer.Text = "Customer";
                groupBoxCc.Text = "Copy";
                checkBoxCcSpecificReference.Text = "Specific reference";
                checkBoxCcBillReference.Text = "Invoice reference";
                checkBoxCcAllReferences.Text = "All references";
                checkBoxCcCustomer.Text = "Customer";
                checkBoxScheduled.Text = "Send earliest";
                buttonShow.Text = "Show";
                buttonOK.Text = "OK";
                buttonCancel.Text = "Cancel";
                base.Text = "Compose e-mails";
                return;
            }
            if (selectedLanguage == "no")
            {
                labelTemplate.Text = "Mal";
                groupBoxFrom.Text = "Fra";
                radioButtonFromTemplate.Text = "Mal";
                radioButtonFromCustom.Text = "Annen adresse";
                radioButtonFromCompany.Text = "Bedrift";
                groupBoxTo.Text = "Til";
                checkBoxToSpecificReference.Text = "Spesifikk referanse";
                checkBoxToBillReference.Text = "Fakturareferanse";
                checkBoxToAllReferences.Text = "Alle referanser";
                checkBoxToCustomer.Text = "Kunde";
                groupBoxCc.Text = "Kopi";
                checkBoxCcSpecificReference.Text = "Spesifikk referanse";
                checkBoxCcBillReference.Text = "Fakturareferanse";
                checkBoxCcAllReferences.Text = "Alle referanser";
                checkBoxCcCustomer.Text = "Kunde";
                checkBoxScheduled.Text = "Send tidligst";
                buttonShow.Text = "Vis";
                // The OK caption is identical in every branch but is still written in each one,
                // keeping all four blocks the same shape.
                buttonOK.Text = "OK";
                buttonCancel.Text = "Avbryt";
                base.Text = "Opprett e-poster";
                return;
            }
            if (selectedLanguage == "de")
            {
                labelTemplate.Text = "Skabelon";
                groupBoxFrom.Text = "Fra";
                radioButtonFromTemplate.Text = "Skabelon";
                radioButtonFromCustom.Text = "Anden adresse";
                radioButtonFromCompany.Text = "Selskab";
                groupBoxTo.Text = "Til";
                checkBoxToSpecificReference.Text = "Specifik reference";
                checkBoxToBillReference.Text = "Fakturareference";
                checkBoxToAllReferences.Text = "Alle referencer";
                checkBoxToCustomer.Text = "Kunde";
                groupBoxCc.Text = "Kopi";
                checkBoxCcSpecificReference.Text = "Specifik reference";
                checkBoxCcBillReference.Text = "Fakturareference";
                checkBoxCcAllReferences.Text = "Alle referencer";
                checkBoxCcCustomer.Text = "Kunde";
                checkBoxScheduled.Text = "Send tidligst";
                buttonShow.Text = "Vis";
                buttonOK.Text = "OK";
                buttonCancel.Text = "Afbryd";
                base.Text = "Opret e-mails";
                return;
            }
            // Default block, reached by any code not matched above. It writes the same twenty
            // targets as the other branches, so after any call every caption reflects one single
            // language choice.
            labelTemplate.Text = "Mall";
            groupBoxFrom.Text = "Från";
            radioButtonFromTemplate.Text = "Mall";
            radioButtonFromCustom.Text = "Annan adress";
            radioButtonFromCompany.Text = "Företag";
            groupBoxTo.Text = "Till";
            checkBoxToSpecificReference.Text = "Specific referens";
            checkBoxToBillReference.Text = "Fakturareferens";
            checkBoxToAllReferences.Text = "Alla referenser";
            checkBoxToCustomer.Text = "Kund";
            groupBoxCc.Text = "Kopia";
            checkBoxCcSpecificReference.Text = "Specific referens";
            checkBoxCcBillReference.Text = "Fakturareferens";
            checkBoxCcAllReferences.Text = "Alla referenser";
            checkBoxCcCustomer.Text = "Kund";
            checkBoxScheduled.Text = "Sänd tidigast";
            buttonShow.Text = "Visa";
            buttonOK.Text = "OK";
            buttonCancel.Text = "Avbryt";
            base.Text = "Skapa e-poster";
        }
        /// <summary>
        /// Runs ValidateForm each time the To-customer box is checked or unchecked, so the form's
        /// validation reacts to the change immediately.
        /// </summary>
        private void checkBoxToCustomer_CheckedChanged(object sender, EventArgs e)
        {
            ValidateForm();
        }
        /// <summary>
        /// Runs ValidateForm in the same way for the copy-to-customer box, so both recipient boxes
        /// trigger the same validation.
        /// </summary>
        private void checkBoxCcCustomer_CheckedChanged(object sender, EventArgs e)
        {
            ValidateForm();
        }
        /// <summary>
        /// The attribute only affects exception handling inside this method; the method itself uses
        /// nested finally blocks rather than catch clauses.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // With disposing true, the steps run in a fixed order: DisposeComponents, then
            // base.Dispose, then timerWait.Dispose. Each later step sits in a finally block, so it
            // still runs if an earlier step throws, and the first exception then continues to the
            // caller after the remaining steps finish.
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
                        base.Dispose(disposing);
                    }
                    finally
                    {
                        // timerWait is disposed last, after the base form, and even if
                        // base.Dispose throws.
                        timerWait.Dispose();
                    }
                }
            }
            else
            {
                // On the finalizer path only the base class is disposed. Managed members such as
                // timerWait are left alone because they may already have been finalized.
                base.Dispose(disposing);
            }
        }
    }
}
