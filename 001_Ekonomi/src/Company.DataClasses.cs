/*
 * Holds the small types nested in the Company form: two short-backed enums, a helper that reads
 * and writes length-prefixed strings on a stream, and a set of plain settings records. Each record
 * fills its fields with defaults in its constructor and has a Copy method that overwrites every
 * field with another instance's values, so an edited copy can be written back onto the original.
 * StreamString keeps no state beyond the stream and encoding it was built with, so a writer and a
 * reader of the same format can work on opposite ends of a pipe or socket.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Windows.Forms;
using System.IO;

namespace Ekonomi
{
    public partial class Company : Form
    {
        #region Types
        /// <summary>
        /// Values run from 0 to 10 in steps of one, with None at 0, so a zero-initialised field of
        /// this type reads as None.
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
        };
        /// <summary>
        /// Ordered from no access at 0 to full access at 2.
        /// </summary>
        public enum UserAccess : short
        {
            None = 0,
            Limited = 1,
            Full = 2
        };
        /// <summary>
        /// Frames each string as a two-byte big-endian byte count followed by the UTF-16
        /// little-endian bytes of the text.
        /// </summary>
        public class StreamString
        {
            public Stream ioStream;
            public System.Text.UnicodeEncoding streamEncoding;

            public StreamString(Stream ioStream)
            {
                this.ioStream    = ioStream;
                streamEncoding = new System.Text.UnicodeEncoding();
            }

            public string ReadString()
            {
                int len;

                // The high byte comes first; bytes 0x01 then 0x02 give 1 * 256 + 2 = 258 bytes to
                // read.
                len  = ioStream.ReadByte() * 256;
                len += ioStream.ReadByte();

                byte[] inBuffer = new byte[len];
                int total = 0;
                // Read may return fewer bytes than asked, so the loop keeps reading until the full
                // count arrives. If the stream ends first, the bytes not yet read stay zero and
                // are decoded along with the rest.
                while (total < len)
                {
                    int count = ioStream.Read(inBuffer, total, len - total);
                    if (count <= 0)
                        break;
                    total += count;
                }

                return streamEncoding.GetString(inBuffer);
            }

            /// <summary>
            /// Returns the byte count of the frame that ReadString on the other end expects: the
            /// two length bytes plus the encoded text.
            /// </summary>
            public int WriteString(string outString)
            {
                int len;
                byte[] outBuffer = streamEncoding.GetBytes(outString);

                len = outBuffer.Length;
                // The length prefix holds at most 65535, so longer text is cut to that many bytes
                // before it is written.
                len = len > System.UInt16.MaxValue ? 
                    (int)System.UInt16.MaxValue : 
                        (int)len;

                // For 300 encoded bytes this writes 1 and 44, since 300 / 256 = 1 and 300 & 255 =
                // 44.
                ioStream.WriteByte((byte)(len / 256));
                ioStream.WriteByte((byte)(len & 255));
                ioStream.Write(outBuffer, 0, len);
                // Flushing after every string pushes the whole frame out at once, so a reader
                // blocked on the other end can return without waiting for more writes.
                ioStream.Flush();

                // Counts the full encoded length even when fewer bytes were written because of the
                // cap.
                return outBuffer.Length + 2;
            }
        }
        public partial class Currencies
        {
            public Currencies()
            {
                // One empty string is shared by the text fields, which is harmless because strings
                // are immutable.
                string tmp = "";

                International     = tmp;
                Name              = tmp;
                Abbreviation      = tmp;
                Suffix            = true;
                // By default amounts use two decimals, the symbol goes after the amount, the
                // abbreviation is shown, and groups of digits are set apart by a space.
                Decimals          = 2;
                Default           = false;
                Round             = 1;
                RoundUp           = false;
                RoundDown         = false;
                Divider           = false;
                StringDivider     = " ";
                UseInternational  = false;
                UseAbbreviation   = true;
                Ignore            = 0D;
                Redebit           = 0D;
            }

            /// <summary>
            /// Overwrites every field of this instance with the values from copy; a null copy
            /// throws NullReferenceException on its first field.
            /// </summary>
            public void Copy(Currencies copy)
            {
                International     = copy.International;
                Name              = copy.Name;
                Abbreviation      = copy.Abbreviation;
                Suffix            = copy.Suffix;
                Decimals          = copy.Decimals;
                Default           = copy.Default;
                Round             = copy.Round;
                RoundUp           = copy.RoundUp;
                RoundDown         = copy.RoundDown;
                Divider           = copy.Divider;
                StringDivider     = copy.StringDivider;
                UseInternational  = copy.UseInternational;
                UseAbbreviation   = copy.UseAbbreviation;
                Ignore            = copy.Ignore;
                Redebit           = copy.Redebit;
            }
        }
        /// <summary>
        /// Name paired with a percentage rate; a new instance starts at an empty name and 0.
        /// </summary>
        private class Vats
        {
            public string Name;
            public float  Percentage;

            public Vats()
            {
                Name        = "";
        	    Percentage = 0.0F;
            }

            public void Copy(Vats copy)
            {
                Name       = copy.Name;
                Percentage = copy.Percentage;
            }
        };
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
        };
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
            /// The defaults describe a Windows-authenticated, integrated-security user-instance
            /// connection with a 30-second timeout and empty login fields.
            /// </summary>
            public DatabaseConnections()
            {
                string tmp = "";

                Name                = tmp;
                FileName            = tmp;
                DataSource          = tmp;
                WindowsAuthentication = true;
                Username            = tmp;
                Password            = tmp;
                IntegratedSecurity  = true;
                UserInstance        = true;
                ConnectTimeOut      = 30;
                UseUserForSQLAuth   = true;
            }

            /// <summary>
            /// Every field, the password included, is copied from copy.
            /// </summary>
            public void Copy(DatabaseConnections copy)
            {
                Name                  = copy.Name;
                FileName              = copy.FileName;
                DataSource            = copy.DataSource;
                WindowsAuthentication = copy.WindowsAuthentication;
                Username              = copy.Username;
                Password              = copy.Password;
                IntegratedSecurity    = copy.IntegratedSecurity;
                UserInstance          = copy.UserInstance;
                ConnectTimeOut        = copy.ConnectTimeOut;
                UseUserForSQLAuth     = copy.UseUserForSQLAuth;
            }
        };
        private class Countries
        {
            public string Name;
            public string Currency;

            public Countries()
            {
                string tmp = "";

                Name     = tmp;
                Currency = tmp;
            }

            public void Copy(Countries copy)
            {
                Name     = copy.Name;
                Currency = copy.Currency;
            }
        };
        /// <summary>
        /// A new backup entry starts with an empty name and folder, zero frequency and message, and
        /// nothing selected to back up.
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
                string tmp = "";

                Name           = tmp;
                Folder         = tmp;
                Frequency      = 0;
                Overwrite      = false;
                Message        = 0;
                Database       = false;
                Settings       = false;
                Users          = false;
                DatabaseNumber = 0;
            }

            /// <summary>
            /// Overwrites all nine fields with the values from copy.
            /// </summary>
            public void Copy(Backups copy)
            {
                Name           = copy.Name;
                Folder         = copy.Folder;
                Frequency      = copy.Frequency;
                Overwrite      = copy.Overwrite;
                Message        = copy.Message;
                Database       = copy.Database;
                Settings       = copy.Settings;
                Users          = copy.Users;
                DatabaseNumber = copy.DatabaseNumber;
            }
        };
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
        };
        /// <summary>
        /// Holds a single discount rate that starts at 0.
        /// </summary>
        private class StandardDiscounts
        {
            public float Percent;

            public StandardDiscounts()
            {
                Percent = 0.0F;
            }

            public void Copy(StandardDiscounts copy)
            {
                Percent = copy.Percent;
            }
        };
        #endregion
    };
}
