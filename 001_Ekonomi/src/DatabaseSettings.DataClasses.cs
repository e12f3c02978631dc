/*
 * Defines the settings form's nested value holders: user permission flags, payment terms, units,
 * currencies, VAT rates, price groups, database connections, countries, backups, titles and
 * standard discounts. Most have a constructor that fills neutral defaults and a Copy method that
 * overwrites every field from another instance, so an edited object can take on a source's values
 * while keeping its own identity. StreamString frames strings on a stream as a two-byte big-endian
 * length followed by UTF-16 bytes, and ReadString is the reverse of WriteString. Two Int16-backed
 * enums name SQL transaction kinds and user access levels.
 */
using BarcodeLib;
using System.IO;
using System.Windows;
using System.Windows.Forms;
using System.Runtime;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using System.Data;
using System.Data.OleDb;
using System.Text;
using System.Dynamic;
using System;
using Microsoft.Win32;
using System.Web.UI.DataVisualization.Charting;
using System.Data.SqlClient;
using System.IO.Compression;
using System.Net.NetworkInformation;
using System.Management;
using ZXing;
using ZXing.Common;
using System.IO.Ports;
using System.Drawing.Printing;
using System.Windows.Forms.DataVisualization.Charting;


namespace Ekonomi
{
    public partial class DatabaseSettings : Form
    {
        private partial class Users2
        {
            //copy all the fields, in order to avoid reference
            public void Copy(Users2 copy)
            {
                // Copies identity and login fields first; copy must be non-null, or the first
                // member access throws NullReferenceException before anything is overwritten.
                this.UserName = copy.UserName;
                this.FullName = copy.FullName;
                this.Password = copy.Password;
                this.Admin = copy.Admin;
                this.PasswordCriteria = copy.PasswordCriteria;

                // Per-area permissions follow the same Read, SaveNew, SaveChanges, Delete pattern,
                // with a MaxSearchResults limit on the searchable areas; a member added to the
                // class must also be added here, or Copy silently leaves it at this object's old
                // value.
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

                // Feature-level permissions that are not tied to one record area.
                this.Print = copy.Print;
                this.Settings = copy.Settings;
                this.Backup = copy.Backup;
                this.BackupRemote = copy.BackupRemote;
                this.PrintTemplate = copy.PrintTemplate;
                this.MassUpdate = copy.MassUpdate;
                this.Export = copy.Export;
                this.Email = copy.Email;
                this.ChangePassword = copy.ChangePassword;

                // Log flags line up with the SqlTransactionType kinds below (Select, MultiSelect,
                // Update and so on), plus export, print and email.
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
        /// Payment terms pair a display name with a day count.
        /// </summary>
        private class Terms
        {
		    /// <summary>
		    /// Int16 limits the day count to at most 32767.
		    /// </summary>
		    public Int16 Days;

		    public string Name;

            public Terms()
            {
                Days = 0;
                Name = "";
            }

            //copy all the fields, in order to avoid reference
            public void Copy(Terms copy)
            {
                // Both fields are a value type or an immutable string, so after Copy, reassigning
                // a field on either object never changes the other.
                this.Days = copy.Days;
                this.Name = copy.Name;
            }
		}

        //merni edinitsi
        private class Units
        {
            public string Name;
            public string Abbreviation;

            /// <summary>
            /// Starts with empty strings rather than null, so callers can read Name and
            /// Abbreviation without null checks.
            /// </summary>
            public Units()
            {
                string nullString = "";

                this.Name = nullString;
                this.Abbreviation = nullString;
            }

            //copy all the fields, in order to avoid reference
            public void Copy(Units copy)
            {
                this.Name = copy.Name;
                this.Abbreviation = copy.Abbreviation;
            }
        }

        /// <summary>
        /// Unlike most siblings this class is public, so code outside the form can reach its fields
        /// directly.
        /// </summary>
        public class Currencies 
	    {
		    public string International;
		    public string Name;
		    public string Abbreviation;
		    public bool Suffix;
		    public Int16 Decimals;
		    public double Round;
		    public bool RoundUp;
            public bool RoundDown;
		    public bool Default;
            public bool Divider;
		    /// <summary>
		    /// Separator text used together with the Divider flag; it defaults to a single space.
		    /// </summary>
		    public string StringDivider;
		    public bool UseInternational;
            public bool UseAbbreviation;
            public double Ignore;
            public double Redebit;

            /// <summary>
            /// Defaults describe a currency shown with two decimals, Round 1, the symbol as a
            /// suffix, the abbreviation rather than the international code, and no rounding
            /// direction, divider, Ignore or Redebit value set.
            /// </summary>
            public Currencies()
            {
                string nullString = "";

		        this.International = nullString;
		        this.Name = nullString;
		        this.Abbreviation = nullString;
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

            //copy all the fields, in order to avoid reference
            public void Copy(Currencies copy)
            {
                // All fifteen fields are reassigned, including Default, so copying over the
                // default currency's entry also copies or clears its Default flag.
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

        //danatzi
        private class Vats
        {
            public string Name;
            /// <summary>
            /// Stored as float, so a rate such as 20 is held exactly but fractional rates may not
            /// be.
            /// </summary>
            public float Percentage;

            public Vats()
            {
                this.Name = "";
                this.Percentage = 0;
            }

            //copy all the fields, in order to avoid reference
            public void Copy(Vats copy)
            {
                this.Name = copy.Name;
                this.Percentage = copy.Percentage;
            }
        }

        //ceni
        private class PriceGroup
        {
            public string Name;

            /// <summary>
            /// A price group is identified only by its name, initialised to an empty string.
            /// </summary>
            public PriceGroup()
            {
                this.Name = "";
            }

            //copy all the fields, in order to avoid reference
            public void Copy(PriceGroup copy)
            {
                this.Name = copy.Name;
            }
        }

        /// <summary>
        /// Holds connection settings; the fields are stored as given and nothing here builds or
        /// validates a connection string from them.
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
            public Int16 ConnectTimeOut;
            public bool UseUserForSQLAuth;

            /// <summary>
            /// Defaults lean towards Windows sign-in: WindowsAuthentication, IntegratedSecurity and
            /// UserInstance start true, with empty credentials.
            /// </summary>
            public DatabaseConnections()
            {
                string nullString = "";

                this.Name = nullString;
                this.FileName = nullString;
                this.DataSource = nullString;
                this.WindowsAuthentication = true;
                this.Username = nullString;
                this.Password = nullString;
                this.IntegratedSecurity = true;
                this.UserInstance = true;
                // Connection timeout starts at 30 and, being Int16, cannot exceed 32767.
                this.ConnectTimeOut = 30;
                this.UseUserForSQLAuth = true;
            }

            //copy all the fields, in order to avoid reference
            public void Copy(DatabaseConnections copy)
            {
                // Password is copied along with the other fields, so a copied entry carries the
                // same credentials as its source.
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

        //strani
        private class Countries
        {
            public string Name;
            public string Currency;

            /// <summary>
            /// Currency starts empty, so a new country has no currency linked until one is
            /// assigned.
            /// </summary>
            public Countries()
            {
                string nullString = "";

                this.Name = nullString;
                this.Currency = nullString;
            }

            //copy all the fields, in order to avoid reference
            public void Copy(Countries copy)
            {
                this.Name = copy.Name;
                this.Currency = copy.Currency;
            }
        }

        //arhivi
        private class Backups
        {
            /// <summary>
            /// Backup job settings; Frequency, Message and DatabaseNumber are plain Int16 codes
            /// whose meaning is decided by the code that reads them.
            /// </summary>
            public string Name;
            public string Folder;
            public Int16 Frequency;
            public bool Overwrite;
            public Int16 Message;
            public bool Database;
            public bool Settings;
            public bool Users;
            public Int16 DatabaseNumber;

            /// <summary>
            /// A new backup has no folder and all content flags (Database, Settings, Users) false,
            /// so it selects nothing to back up until they are set.
            /// </summary>
            public Backups()
            {
                string nullString = "";

                this.Name = nullString;
                this.Folder = nullString;
                this.Frequency = 0;
                this.Overwrite = false;
                this.Message = 0;
                this.Database = false;
                this.Settings = false;
                this.Users = false;
                this.DatabaseNumber = 0;
            }

            //copy all the fields, in order to avoid reference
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

        //titli
        private class Titles
        {
            public string Name;

            public Titles()
            {
                this.Name = "";
            }

            //copy all the fields, in order to avoid reference
            public void Copy(Titles copy)
            {
                this.Name = copy.Name;
            }
        }

        //standardni popusti
        private class StandardDiscounts
        {
            /// <summary>
            /// Only a percentage is stored; there is no name, so two entries with the same Percent
            /// cannot be told apart.
            /// </summary>
            public float Percent;

            public StandardDiscounts()
            {
                this.Percent = 0;
            }

            //copy all the fields, in order to avoid reference
            public void Copy(StandardDiscounts copy)
            {
                this.Percent = copy.Percent;
            }
        }

        /// <summary>
        /// Message framing over any Stream: each message is a two-byte big-endian byte count
        /// followed by that many UTF-16 bytes, so one message carries at most 65535 bytes.
        /// </summary>
        public class StreamString
        {
            public Stream ioStream;
            /// <summary>
            /// UnicodeEncoding with its default settings is little-endian UTF-16 and writes no
            /// byte-order mark from GetBytes, so both ends must use the same encoding.
            /// </summary>
            public UnicodeEncoding streamEncoding;

            public StreamString(Stream ioStream)
            {
                this.ioStream = ioStream;
                streamEncoding = new UnicodeEncoding();
            }

            public string ReadString()
            {
                // High byte first: a header of 0x01 0x2C gives 1*256 + 44 = 300 bytes. If the
                // stream ends before the header, ReadByte returns -1, len goes negative and the
                // array allocation throws.
                Int32 len = (Int32)ioStream.ReadByte() * 256;
                len = len + ioStream.ReadByte();
                byte[] inBuffer = new byte[len];
                int offset = 0, read;
                // Read may return fewer bytes than asked, so the loop keeps reading until len
                // bytes arrive or Read returns 0 at end of stream; in the end-of-stream case the
                // unfilled tail stays zero and decodes as NUL characters.
                while (offset < len && (read = ioStream.Read(inBuffer, offset, len - offset)) > 0)
                {
                    offset += read;
                }

                // Decodes the whole buffer, including any unfilled tail.
                return streamEncoding.GetString(inBuffer);
            }

            public int WriteString(string outString)
            {
                int len;

                // Each UTF-16 code unit is two bytes, so "Hi" becomes 4 bytes.
                byte[] outBuffer = streamEncoding.GetBytes(outString);
                len = outBuffer.Length;

                Int32 a;
                // Caps the length at what two header bytes can express; a 70000-byte string is
                // sent as its first 65535 bytes.
                if (len <= UInt16.MaxValue)
                    a = len;
                else
                    a = UInt16.MaxValue;
                len = a;
                // Writes the header high byte then low byte, matching ReadString; for "Hi" the
                // header is 0x00 0x04. The cast to byte keeps only the low eight bits of len.
                ioStream.WriteByte((byte)(len / 256));
                ioStream.WriteByte((byte)len);
                ioStream.Write(outBuffer, 0, len);
                // Flushing after each message pushes it through buffered streams such as pipes, so
                // the reader's ReadString is not left waiting.
                ioStream.Flush();

                // Returns header plus the full encoded length, not the capped one: "Hi" returns 6,
                // while a 70000-byte string returns 70002 even though only 65537 bytes were
                // written.
                return outBuffer.Length + 2;
            }
        }

        //enumerati
        private enum SqlTransactionType : Int16
        {
            /// <summary>
            /// Explicit Int16 values keep each kind's stored number fixed whatever the order of the
            /// members; the Multi variants sit directly after their single-row forms.
            /// </summary>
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
        /// Public and Int16-backed; the levels rise numerically from None through Limited to Full,
        /// so they can be compared with &lt; and &gt;.
        /// </summary>
        public enum UserAccess : Int16
        {
            None = 0,
            Limited = 1,
            Full = 2
        }
    }
}
