#region
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Management;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
#endregion
namespace Ekonomi {
    public partial class AdvancedSearchAgreement : Form {
        private partial class Users2 {
            /// <summary>
            /// Copies the listed fields, one by one, into this existing instance, so every holder
            /// of a reference to it sees the new values. A field not listed here keeps its old
            /// value. Strings are shared rather than duplicated, which is harmless because strings
            /// are immutable.
            /// </summary>
            public void Copy(Users2 copy) {
                this.UserName                   = copy.UserName;
                this.FullName                   = copy.FullName;
                this.Password                   = copy.Password;
                this.Admin                      = copy.Admin;
                this.PasswordCriteria           = copy.PasswordCriteria;
                this.CustomerRead               = copy.CustomerRead;
                this.CustomerSaveNew            = copy.CustomerSaveNew;
                this.CustomerSaveChanges        = copy.CustomerSaveChanges;
                this.CustomerDelete             = copy.CustomerDelete;
                this.CustomerMaxSearchResults   = copy.CustomerMaxSearchResults;
                this.TemplateRead               = copy.TemplateRead;
                this.TemplateSaveNew            = copy.TemplateSaveNew;
                this.TemplateSaveChanges        = copy.TemplateSaveChanges;
                this.TemplateDelete             = copy.TemplateDelete;
                this.OrderRead                  = copy.OrderRead;
                this.OrderSaveNew               = copy.OrderSaveNew;
                this.OrderSaveChanges           = copy.OrderSaveChanges;
                this.OrderDelete                = copy.OrderDelete;
                this.OrderMaxSearchResults      = copy.OrderMaxSearchResults;
                this.BillRead                   = copy.BillRead;
                this.BillSaveNew                = copy.BillSaveNew;
                this.BillSaveChanges            = copy.BillSaveChanges;
                this.BillDelete                 = copy.BillDelete;
                this.BillMaxSearchResults       = copy.BillMaxSearchResults;
                this.PaymentRead                = copy.PaymentRead;
                this.PaymentSaveNew             = copy.PaymentSaveNew;
                this.PaymentSaveChanges         = copy.PaymentSaveChanges;
                this.PaymentDelete              = copy.PaymentDelete;
                this.PaymentMaxSearchResults    = copy.PaymentMaxSearchResults;
                this.VerificationRead           = copy.VerificationRead;
                this.VerificationSaveNew        = copy.VerificationSaveNew;
                this.VerificationSaveChanges    = copy.VerificationSaveChanges;
                this.VerificationDelete         = copy.VerificationDelete;
                this.CompanyRead                = copy.CompanyRead;
                this.CompanySaveNew             = copy.CompanySaveNew;
                this.CompanySaveChanges         = copy.CompanySaveChanges;
                this.CompanyDelete              = copy.CompanyDelete;
                this.TicketRead                 = copy.TicketRead;
                this.TicketSaveNew              = copy.TicketSaveNew;
                this.TicketSaveChanges          = copy.TicketSaveChanges;
                this.TicketDelete               = copy.TicketDelete;
                this.DocumentRead               = copy.DocumentRead;
                this.DocumentSaveNew            = copy.DocumentSaveNew;
                this.DocumentSaveChanges        = copy.DocumentSaveChanges;
                this.DocumentDelete             = copy.DocumentDelete;
                this.DocumentMaxSearchResults   = copy.DocumentMaxSearchResults;
                this.OfferRead                  = copy.OfferRead;
                this.OfferSaveNew               = copy.OfferSaveNew;
                this.OfferSaveChanges           = copy.OfferSaveChanges;
                this.OfferDelete                = copy.OfferDelete;
                this.OfferMaxSearchResults      = copy.OfferMaxSearchResults;
                this.Print                      = copy.Print;
                this.Settings                   = copy.Settings;
                this.Backup                     = copy.Backup;
                this.BackupRemote               = copy.BackupRemote;
                this.PrintTemplate              = copy.PrintTemplate;
                this.MassUpdate                 = copy.MassUpdate;
                this.Export                     = copy.Export;
                this.Email                      = copy.Email;
                this.ChangePassword             = copy.ChangePassword;
                this.LogSelect                  = copy.LogSelect;
                this.LogMultiSelect             = copy.LogMultiSelect;
                this.LogUpdate                  = copy.LogUpdate;
                this.LogMultiUpdate             = copy.LogMultiUpdate;
                this.LogInsert                  = copy.LogInsert;
                this.LogMultiInsert             = copy.LogMultiInsert;
                this.LogDelete                  = copy.LogDelete;
                this.LogMultiDelete             = copy.LogMultiDelete;
                this.LogExport                  = copy.LogExport;
                this.LogPrint                   = copy.LogPrint;
                this.LogEmail                   = copy.LogEmail;
            }
        }
        private class Terms {
            public short    Days;
            public string   Name;
            /// <summary>
            /// Days is a short, so a payment term is limited to 32767 days.
            /// </summary>
            public Terms() {
                this.Days   = 0;
                this.Name   = "";
            }
            public void Copy(Terms copy) {
                this.Days = copy.Days;
                this.Name = copy.Name;
            }
        }
        private class Units {
            public string Name;
            public string Abbreviation;
            public Units() {
                string Empty;
                Empty = "";
                this.Name = Empty;
                this.Abbreviation = Empty;
            }
            public void Copy(Units copy) {
                this.Name           = copy.Name;
                this.Abbreviation   = copy.Abbreviation;
            }
        }
        /// <summary>
        /// Holds a currency's display and rounding settings. Unlike most of the nested classes
        /// here, it is public.
        /// </summary>
        public class Currencies {
            public string   International;
            public string   Name;
            public string   Abbreviation;
            public bool     Suffix;
            public short    Decimals;
            public double   Round;
            public bool     RoundUp;
            public bool     RoundDown;
            public bool     Default;
            public bool     Divider;
            public string   StringDivider;
            public bool     UseInternational;
            public bool     UseAbbreviation;
            public double   Ignore;
            public double   Redebit;
            public Currencies() {
                string Empty;
                Empty               = "";
                this.International  = Empty;
                this.Name           = Empty;
                this.Abbreviation   = Empty;
                // By default the symbol follows the amount, with two decimals and a rounding step
                // of 1. No rounding direction is forced, and the divider is a single space.
                this.Suffix         = true;
                this.Decimals       = 2;
                this.Default        = false;
                this.Round          = 1;
                this.RoundUp        = false;
                this.RoundDown      = false;
                this.Divider        = false;
                this.StringDivider  = " ";
                this.UseInternational = false;
                this.UseAbbreviation = true;
                this.Ignore         = 0;
                this.Redebit        = 0;
            }
            /// <summary>
            /// Copies field by field, so this object must already exist. Copying it does not clear
            /// or reset Default on other currencies.
            /// </summary>
            public void Copy(Currencies copy) {
                this.International      = copy.International;
                this.Name               = copy.Name;
                this.Abbreviation       = copy.Abbreviation;
                this.Suffix             = copy.Suffix;
                this.Decimals           = copy.Decimals;
                this.Default            = copy.Default;
                this.Round              = copy.Round;
                this.RoundUp            = copy.RoundUp;
                this.RoundDown          = copy.RoundDown;
                this.Divider            = copy.Divider;
                this.StringDivider      = copy.StringDivider;
                this.UseInternational   = copy.UseInternational;
                this.UseAbbreviation    = copy.UseAbbreviation;
                this.Ignore             = copy.Ignore;
                this.Redebit            = copy.Redebit;
            }
        }
        private class Vats {
            public string   Name;
            public float    Percentage;
            /// <summary>
            /// Percentage is a float, so a rate such as 25 is held as 25, not as 0.25.
            /// </summary>
            public Vats() {
                this.Name           = "";
                this.Percentage     = 0;
            }
            public void Copy(Vats copy) {
                this.Name           = copy.Name;
                this.Percentage     = copy.Percentage;
            }
        }
        private class PriceGroup {
            public string Name;
            public PriceGroup() {
                this.Name = "";
            }
            public void Copy(PriceGroup copy) {
                this.Name = copy.Name;
            }
        }
        private class DatabaseConnections {
            public string   Name;
            public string   FileName;
            public string   DataSource;
            public bool     WindowsAuthentication;
            public string   Username;
            public string   Password;
            public bool     IntegratedSecurity;
            public bool     UserInstance;
            public short    ConnectTimeOut;
            public bool     UseUserForSQLAuth;
            /// <summary>
            /// A new connection defaults to Windows and integrated authentication, a user instance,
            /// and a connect timeout of 30. Username and Password start empty.
            /// </summary>
            public DatabaseConnections() {
                string Empty;
                Empty                   = "";
                this.Name               = Empty;
                this.FileName           = Empty;
                this.DataSource         = Empty;
                this.WindowsAuthentication = true;
                this.Username           = Empty;
                this.Password           = Empty;
                this.IntegratedSecurity = true;
                this.UserInstance       = true;
                this.ConnectTimeOut     = 30;
                this.UseUserForSQLAuth  = true;
            }
            public void Copy(DatabaseConnections copy) {
                this.Name                   = copy.Name;
                this.FileName               = copy.FileName;
                this.DataSource             = copy.DataSource;
                this.WindowsAuthentication  = copy.WindowsAuthentication;
                this.Username               = copy.Username;
                this.Password               = copy.Password;
                this.IntegratedSecurity     = copy.IntegratedSecurity;
                this.UserInstance           = copy.UserInstance;
                this.ConnectTimeOut         = copy.ConnectTimeOut;
                this.UseUserForSQLAuth      = copy.UseUserForSQLAuth;
            }
        }
        private class Countries {
            public string Name;
            public string Currency;
            public Countries() {
                string Empty;
                Empty           = "";
                this.Name       = Empty;
                this.Currency   = Empty;
            }
            public void Copy(Countries copy) {
                this.Name               = copy.Name;
                this.Currency           = copy.Currency;
            }
        }
        private class Backups {
            public string   Name;
            public string   Folder;
            public short    Frequency;
            public bool     Overwrite;
            public short    Message;
            public bool     Database;
            public bool     Settings;
            public bool     Users;
            public short    DatabaseNumber;
            /// <summary>
            /// A new backup entry starts with nothing selected: no database, settings or users, and
            /// a frequency and message of zero.
            /// </summary>
            public Backups() {
                string Empty;
                Empty               = "";
                this.Name           = Empty;
                this.Folder         = Empty;
                this.Frequency      = 0;
                this.Overwrite      = false;
                this.Message        = 0;
                this.Database       = false;
                this.Settings       = false;
                this.Users          = false;
                this.DatabaseNumber = 0;
            }
            public void Copy(Backups copy) {
                this.Name               = copy.Name;
                this.Folder             = copy.Folder;
                this.Frequency          = copy.Frequency;
                this.Overwrite          = copy.Overwrite;
                this.Message            = copy.Message;
                this.Database           = copy.Database;
                this.Settings           = copy.Settings;
                this.Users              = copy.Users;
                this.DatabaseNumber     = copy.DatabaseNumber;
            }
        }
        private class Titles {
            public string Name;
            public Titles() {
                this.Name = "";
            }
            public void Copy(Titles copy) {
                this.Name = copy.Name;
            }
        }
        private class StandardDiscounts {
            /// <summary>
            /// Percent is a float, and a new discount starts at 0.
            /// </summary>
            public float Percent;
            public StandardDiscounts() {
                this.Percent = 0;
            }
            public void Copy(StandardDiscounts copy) {
                this.Percent = copy.Percent;
            }
        }
        /// <summary>
        /// Sends and receives strings over a shared stream. Each message is a two-byte length, high
        /// byte first, followed by that many bytes of UTF-16 text. Both ends must use this same
        /// framing.
        /// </summary>
        public class StreamString {
            public Stream           ioStream;
            public UnicodeEncoding  streamEncoding;
            public StreamString(Stream ioStream) {
                this.ioStream       = ioStream;
                this.streamEncoding = new UnicodeEncoding();
            }
            /// <summary>
            /// Reads one message written by WriteString. The length prefix counts bytes, not
            /// characters.
            /// </summary>
            public string ReadString() {
                int Length;
                byte[] Buffer;
                // The high byte is read first and scaled by 256. For the prefix bytes 0x01 0x2C
                // the length is 1 * 256 + 44 = 300 bytes, which is 150 characters. At end of
                // stream ReadByte yields -1, so the length goes negative and the array allocation
                // throws.
                Length = ioStream.ReadByte() * 256;
                Length = ioStream.ReadByte() + Length;
                Buffer = new byte[Length];
                ioStream.Read(Buffer, 0, Length);
                // The default UnicodeEncoding decodes little-endian UTF-16, matching the bytes
                // GetBytes produces in WriteString.
                return streamEncoding.GetString(Buffer);
            }
            /// <summary>
            /// Writes one length-prefixed message and flushes it. For "hi" it writes 00 04 followed
            /// by 4 text bytes, and returns 6.
            /// </summary>
            public int WriteString(string outString) {
                int Length;
                byte[] Buffer;
                // GetBytes emits no byte order mark, so the buffer holds only the text. Each
                // character takes two bytes, and a surrogate pair takes four.
                Buffer = streamEncoding.GetBytes(outString);
                Length = Buffer.Length;
                // The prefix has only two bytes, so the largest length it can carry is 65535.
                // Longer text is cut to that many bytes, and only those bytes are sent.
                if (Length > UInt16.MaxValue) {
                    Length = UInt16.MaxValue;
                }
                // The high byte goes first and the low byte second, the same order ReadString
                // expects. The cast keeps only the low 8 bits, so 300 is sent as 1 and 44.
                ioStream.WriteByte((byte)(Length / 256));
                ioStream.WriteByte((byte)(Length));
                ioStream.Write(Buffer, 0, Length);
                ioStream.Flush();
                // This counts the prefix and the full encoded text, even when the text was cut
                // above.
                return Buffer.Length + 2;
            }
        }
        /// <summary>
        /// The values are fixed explicitly and backed by short, so reordering the members does not
        /// change their numbers. The member names line up with the Log flags on Users2, with
        /// SelectAndExport and SelectAndPrint pairing with LogExport and LogPrint.
        /// </summary>
        private enum SqlTransactionType : short {
            None        = 0,
            Select      = 1,
            MultiSelect = 2,
            Update      = 3,
            MultiUpdate = 4,
            Insert      = 5,
            MultiInsert = 6,
            Delete      = 7,
            MultiDelete = 8,
            SelectAndExport = 9,
            SelectAndPrint = 10
        }
        /// <summary>
        /// The numbers rise with the level of access, from None = 0 to Full = 2. A new level placed
        /// between them would shift any comparison that relies on this order.
        /// </summary>
        public enum UserAccess : short {
            None    = 0,
            Limited = 1,
            Full    = 2
        }
    }
}
