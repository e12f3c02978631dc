/*
 * Holds small record classes nested in the form, plus a stream helper and two enums. Each record
 * class has a parameterless constructor that sets empty strings, zeros or fixed flags, and a Copy
 * method that overwrites the instance's fields from another instance of the same type. Copy
 * assigns field by field into the existing object, so references held elsewhere see the new
 * values. StreamString sends and receives strings over any Stream as a two-byte length header
 * followed by UTF-16 bytes, and its ReadString and WriteString calls must be paired in that format
 * on both ends.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Management;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data;
using System.Drawing.Text;
using System.IO.Ports;
using System.Net.Sockets;
using System.Web;
using BarcodeLib;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using System.IO.Compression;
using System.Windows.Forms.DataVisualization.Charting;

namespace Ekonomi
{
    public partial class TextDocumentCreate : Form
    {
        /// <summary>
        /// A name paired with a single-precision percentage; a new instance starts as an empty name
        /// with 0.
        /// </summary>
        private class Vats
        {
            public string Name;
            public Single Percentage;
            public Vats()
            {
                Name = "";
                Percentage = 0;
            }
            /// <summary>
            /// The argument must not be null, or reading its fields throws NullReferenceException
            /// before any field changes.
            /// </summary>
            public void Copy(Vats copy)
            {
                Name = copy.Name;
                Percentage = copy.Percentage;
            }
        }

        /// <summary>
        /// Carries only a name, which starts as an empty string.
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

        public partial class Currencies
        {
            /// <summary>
            /// Copies the fifteen members listed below in order; any Currencies member not named
            /// here keeps its current value.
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
        /// Settings for one database connection, kept as public fields with no checks on their
        /// contents.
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
            /// Defaults turn on all four flags and set the connect timeout to 30; the name, file,
            /// data source and credential strings start empty.
            /// </summary>
            public DatabaseConnections()
            {
                string tempString = "";
                Name = tempString;
                FileName = tempString;
                DataSource = tempString;
                WindowsAuthentication = true;
                Username = tempString;
                Password = tempString;
                IntegratedSecurity = true;
                UserInstance = true;
                ConnectTimeOut = 30;
                UseUserForSQLAuth = true;
            }
            /// <summary>
            /// Both objects then share the same string instances, which is harmless because strings
            /// are immutable.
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
        /// A name and a currency text, both starting empty; Currency is plain text, not a
        /// Currencies reference.
        /// </summary>
        private class Countries
        {
            public string Name;
            public string Currency;
            public Countries()
            {
                string tempString = "";
                Name = tempString;
                Currency = tempString;
            }
            public void Copy(Countries copy)
            {
                Name = copy.Name;
                Currency = copy.Currency;
            }
        }

        /// <summary>
        /// Every numeric field starts at 0, every flag at false and both strings empty, so a new
        /// instance has all options switched off.
        /// </summary>
        private class Backups
        {
            public string Name;
            public string Folder;
            public Int16 Frequency;
            public bool Overwrite;
            public Int16 Message;
            public bool Database;
            public bool Settings;
            public bool Users;
            public Int16 DatabaseNumber;
            public Backups()
            {
                string tempString = "";
                Name = tempString;
                Folder = tempString;
                Frequency = 0;
                Overwrite = false;
                Message = 0;
                Database = false;
                Settings = false;
                Users = false;
                DatabaseNumber = 0;
            }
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
        /// Only a name, defaulting to an empty string.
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
        /// A single percent value defaulting to 0.
        /// </summary>
        private class StandardDiscounts
        {
            public Single Percent;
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
        /// Frames strings on the wrapped stream; the caller owns the stream, and this class never
        /// opens or closes it.
        /// </summary>
        public class StreamString
        {
            public Stream ioStream;
            public UnicodeEncoding streamEncoding;
            public StreamString(Stream ioStream)
            {
                this.ioStream = ioStream;
                streamEncoding = new UnicodeEncoding();
            }
            /// <summary>
            /// Reads a two-byte big-endian length, then that many bytes, and decodes them as
            /// UTF-16.
            /// </summary>
            public string ReadString()
            {
                int len;
                // The high byte comes first: bytes 0x01 then 0x2C give 1 * 256 + 44 = 300 bytes,
                // which is 150 characters.
                len = this.ioStream.ReadByte() * 256;
                len += this.ioStream.ReadByte();
                var inBuffer = new byte[len];
                int offset = 0, read;
                // Read may return fewer bytes than asked, so the loop resumes at offset until len
                // bytes arrive or Read returns 0.
                while (offset < len && (read = this.ioStream.Read(inBuffer, offset, len - offset)) > 0)
                {
                    offset += read;
                }

                // If the stream ended early, the unfilled tail of the buffer is still zero bytes
                // and decodes as NUL characters.
                return this.streamEncoding.GetString(inBuffer);
            }
            /// <summary>
            /// For "Hi", UTF-16 gives 4 bytes, so it writes 0x00, 0x04, then those 4 bytes.
            /// </summary>
            public int WriteString(string outString)
            {
                int len;
                byte[] outBuffer = this.streamEncoding.GetBytes(outString);
                len = outBuffer.Length;

                // The two-byte header cannot hold more than 65535, so the length is capped here.
                if (len > UInt16.MaxValue)
                {
                    len = UInt16.MaxValue;
                }
                // len / 256 gives the high byte; the cast on the next line keeps only the low 8
                // bits, so 300 is written as 1 and 44.
                this.ioStream.WriteByte((byte)(len / 256));
                this.ioStream.WriteByte((byte)(len));
                this.ioStream.Write(outBuffer, 0, len);
                this.ioStream.Flush();

                // Counts the two header bytes plus the full encoded length, measured before the
                // cap.
                return outBuffer.Length + 2;
            }
        }

        /// <summary>
        /// Stored as short; members count up from None = 0 to SelectAndPrint = 10.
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
            SelectAndPrint
        }

        /// <summary>
        /// None is 0, so an unset field of this type means no access; Limited is 1 and Full is 2.
        /// </summary>
        public enum UserAccess : Int16
        {
            None,
            Limited,
            Full
        }
    }
}
