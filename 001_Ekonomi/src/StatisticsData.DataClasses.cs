/*
 * Nested data classes of the StatisticsData form hold configuration records: user permissions,
 * payment terms, units, currencies, VAT rates, price groups, database connections, countries,
 * backups, titles and standard discounts. Each record class has a constructor that fills in its
 * default values and a Copy method that overwrites the instance's fields from another instance,
 * one field at a time, so a caller can edit a working copy and then write it back. StreamString
 * sends and receives strings over any Stream as UTF-16 bytes behind a two-byte big-endian length
 * prefix, so both ends must use it for the framing to match. Two short-backed enums name the kinds
 * of SQL transaction and the three levels of user access.
 */
using System.IO;
using System.Windows.Forms;
using BarcodeLib;
using System.Security.Cryptography;

namespace Ekonomi
{
    public partial class StatisticsData : Form
    {

        #region Form Events ********************* Events *****************************


        private partial class Users2
        {
            /// <summary>
            /// Starts a user with no rights: every Read/SaveNew/SaveChanges/Delete level is
            /// UserAccess.None, every feature and logging flag is false, and Admin is false, so any
            /// right has to be granted explicitly after construction.
            /// </summary>
            public Users2()
            {
                string s = "";
                UserName = s;
                FullName = s;
                Password = s;
                Admin = false;
                PasswordCriteria = 0;

                CustomerRead = UserAccess.None;
                CustomerSaveNew = UserAccess.None;
                CustomerSaveChanges = UserAccess.None;
                CustomerDelete = UserAccess.None;
                // The MaxSearchResults limits start at 1 rather than 0, so a fresh user can still
                // get a single search hit.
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
            /// Overwrites every field of this instance with the one from copy, in the same groups
            /// as the constructor; copy must not be null because its members are read directly. A
            /// field added to the class must also be added here, or Copy leaves it at its previous
            /// value.
            /// </summary>
            public void Copy(Users2 copy)
            {
                UserName = copy.UserName;
                FullName = copy.FullName;
                // The password is copied exactly as it is held in the source record, with no
                // transformation.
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
        /// Payment term record: a display name and a number of days, both empty or zero by default.
        /// </summary>
        private class Terms
        {
            /// <summary>
            /// Stored as a short, so the day count can be at most 32767.
            /// </summary>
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
        /// Unit of measure: a full name and its abbreviation, both starting as empty strings.
        /// </summary>
        private class Units
        {
            public string Name;
            public string Abbreviation;

            public Units()
            {
                string s = "";
                Name = s;
                Abbreviation = s;
            }


            public void Copy(Units copy)
            {
                Name = copy.Name;
                Abbreviation = copy.Abbreviation;
            }
        }

        /// <summary>
        /// Currency display and rounding settings. Unlike most records here it is public, so code
        /// outside the form can use it.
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
            /// Defaults give a suffix symbol, two decimals, a Round value of 1, no forced rounding
            /// direction, no divider (with a single space ready as the divider text), the
            /// abbreviation rather than the international code, and zero for Ignore and Redebit.
            /// </summary>
            public Currencies()
            {
                string s = "";
                International = s;
                Name = s;
                Abbreviation = s;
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
            /// Copies all fifteen fields, including Default, so copying a currency that is marked
            /// as default into another instance makes that instance default as well.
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
        /// VAT rate: a name and a percentage held as a float, both empty or zero by default.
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
        /// Price group, identified only by its name.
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
        /// Settings for one database connection, covering both the file and data-source fields and
        /// the choice between Windows and SQL credentials.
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
            /// A new connection defaults to Windows authentication, integrated security, a user
            /// instance, a ConnectTimeOut of 30 and UseUserForSQLAuth set, with empty name, file,
            /// source and credentials.
            /// </summary>
            public DatabaseConnections()
            {
                string s = "";
                Name = s;
                FileName = s;
                DataSource = s;
                WindowsAuthentication = true;
                Username = s;
                Password = s;
                IntegratedSecurity = true;
                UserInstance = true;
                ConnectTimeOut = 30;
                UseUserForSQLAuth = true;
            }


            /// <summary>
            /// Copies all ten fields, including Username and Password, so the copy carries the same
            /// credentials as the source.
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
        /// Country record; Currency is kept as a plain string here, not as a Currencies instance.
        /// </summary>
        private class Countries
        {
            public string Name;
            public string Currency;

            public Countries()
            {
                string s = "";
                Name = s;
                Currency = s;
            }


            public void Copy(Countries copy)
            {
                Name = copy.Name;
                Currency = copy.Currency;
            }
        }


        /// <summary>
        /// Backup job settings. Frequency, Message and DatabaseNumber are short codes, and all of
        /// them start at 0.
        /// </summary>
        private class Backups
        {
            public string Name;
            public string Folder;
            public short Frequency;
            public bool Overwrite;
            //(0)None (1)Current (2)All (3)Selection
            public short Message;
            /// <summary>
            /// These three flags choose which parts go into the backup; all start false, so a new
            /// job includes none of them.
            /// </summary>
            public bool Database;
            public bool Settings;
            public bool Users;
            //(0)All (1)Selection
            public short DatabaseNumber;

            public Backups()
            {
                string s = "";
                Name = s;
                Folder = s;
                Frequency = 0;
                Overwrite = false;
                Message = 0;
                Database = false;
                Settings = false;
                Users = false;
                DatabaseNumber = 0;
            }


            /// <summary>
            /// Copies all nine fields, so the coded values in Message and DatabaseNumber pass
            /// across unchanged.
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
        /// Title record holding only a name.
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
        /// A single discount percentage held as a float, zero by default.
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

        /// <summary>
        /// Wraps a caller-supplied stream; the wrapper neither opens nor closes it, so the stream's
        /// lifetime stays with the caller.
        /// </summary>
        public class StreamString
        {
            public Stream ioStream;
            /// <summary>
            /// Created with the default UnicodeEncoding, which is little-endian UTF-16, so each
            /// char takes two bytes and a byte count of 300 means 150 chars.
            /// </summary>
            public System.Text.UnicodeEncoding streamEncoding;

            public StreamString(Stream ioStream)
            {
                this.ioStream = ioStream;
                streamEncoding = new System.Text.UnicodeEncoding();
            }

            /// <summary>
            /// Reads one message written by WriteString: a two-byte length followed by that many
            /// bytes, which are then decoded as UTF-16.
            /// </summary>
            public string ReadString()
            {
                int len;
                // The first byte is the high byte and the second the low byte, so bytes 1 and 44
                // give 1*256 + 44 = 300.
                len = this.ioStream.ReadByte() * 256;
                len += this.ioStream.ReadByte();
                var inBuffer = new byte[len];
                int offset = 0, read;
                // Read may return fewer bytes than requested, so it is called again until the
                // buffer is full or the stream reports no more data.
                while (offset < len && (read = this.ioStream.Read(inBuffer, offset, len - offset)) > 0)
                {
                    offset += read;
                }
                // Decodes the whole buffer; bytes the loop did not fill stay zero and decode as
                // NUL chars.
                return this.streamEncoding.GetString(inBuffer);
            }

            /// <summary>
            /// Writes the length prefix and then the encoded bytes, and flushes after each message.
            /// </summary>
            public int WriteString(string outString)
            {
                int len;
                byte[] outBuffer = this.streamEncoding.GetBytes(outString);
                len = outBuffer.Length;

                // The prefix has only two bytes, so the length is capped at 65535 and any bytes
                // past that are not sent.
                if (len > 65535)
                {
                    len = 65535;
                }

                // Encodes the length high byte first; 300 becomes 300/256 = 1 and (byte)300 = 44,
                // matching what ReadString rebuilds.
                this.ioStream.WriteByte((byte)(len / 256));
                this.ioStream.WriteByte((byte)(len));
                this.ioStream.Write(outBuffer, 0, len);
                // Flushing pushes each message out at once, so the reader is not kept waiting on
                // buffered data.
                this.ioStream.Flush();
                // Returns the full encoded length plus the two prefix bytes, taken before the cap,
                // so for a string over 65535 bytes it is larger than the number of bytes actually
                // written.
                return outBuffer.Length + 2;
            }
        }

        /// <summary>
        /// Kinds of SQL operation stored as short codes 0 to 10, with single-row and multi-row
        /// variants of select, update, insert and delete plus select-and-export and
        /// select-and-print.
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
        /// Access level for each right in Users2, stored as a short: None is 0, Limited is 1 and
        /// Full is 2, so a higher number means more access.
        /// </summary>
        public enum UserAccess : short
        {
            None = 0,
            Limited = 1,
            Full = 2
        }
        #endregion *************************** Events **********************************************


    }
}
