/*
 * Holds the settings records that the BillSearch form uses: database connections, countries,
 * backups, titles and standard discounts. Each record's constructor sets default values, and its
 * Copy method overwrites every field with the values from another instance of the same type.
 * StreamString sends and receives strings over any Stream as UTF-16 bytes, each preceded by a
 * two-byte length. The enums give short-backed codes for SQL operation kinds and user access
 * levels.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Management;

namespace Ekonomi
{
    public partial class BillSearch : Form
    {
        private partial class DatabaseConnections
        {
            /// <summary>
            /// Text settings start empty, Windows and integrated authentication and user instance
            /// start on, and the connect timeout starts at 30.
            /// </summary>
            public DatabaseConnections()
            {
                string Cs = "";

                Name = Cs;
                FileName = Cs;
                DataSource = Cs;
                WindowsAuthentication = true;
                Username = Cs;
                Password = Cs;
                IntegratedSecurity = true;
                UserInstance = true;
                ConnectTimeOut = 30;
                UseUserForSQLAuth = true;

            }

            /// <summary>
            /// Overwrites all ten settings with those of copy; a null argument throws when its
            /// first field is read.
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
        /// Pairs a country name with its currency text, both empty until set.
        /// </summary>
        private class Countries
        {
            public string Name;
            public string Currency;

            public Countries()
            {
                string Cs = "";

                Name = Cs;
                Currency = Cs;

            }

            public void Copy(Countries copy)
            {
                Name = copy.Name;
                Currency = copy.Currency;

            }

        }


        /// <summary>
        /// Defaults are empty name and folder, zero for the numeric settings and false for every
        /// flag.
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
                string Cs = "";

                Name = Cs;
                Folder = Cs;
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

        private class StandardDiscounts
        {
            public float Percent;

            public StandardDiscounts()
            {
                Percent = 0F;
            }

            public void Copy(StandardDiscounts copy)
            {
                Percent = copy.Percent;
            }

        }

        /// <summary>
        /// Frames strings as a two-byte length followed by that many UTF-16 bytes, so both ends
        /// must use this class or the same layout.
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

            public string ReadString()
            {
                // The length comes high byte first: bytes 1 and 2 give 1*256+2 = 258 bytes, which
                // decode to 129 UTF-16 characters.
                int len = ioStream.ReadByte() * 256;
                len += ioStream.ReadByte();
                var inBuffer = new byte[len];
                int offset = 0;
                // Read may return fewer bytes than asked, so the loop repeats until len bytes
                // arrive; if the stream ends first, it stops and unfilled bytes stay zero.
                while (offset < len)
                {
                    int n = ioStream.Read(inBuffer, offset, len - offset);
                    if (n <= 0)
                    {
                        break;
                    }
                    offset += n;
                }

                return streamEncoding.GetString(inBuffer);
            }

            public int WriteString(string outString)
            {
                int len;
                byte[] outBuffer = streamEncoding.GetBytes(outString);

                len = outBuffer.Length;
                // Two bytes can hold at most 65535, so a longer payload is cut to that many bytes.
                if (len > UInt16.MaxValue)
                {
                    len = UInt16.MaxValue;
                }
                // High byte then low byte, matching ReadString: a 300-byte payload writes 1 and
                // 44.
                ioStream.WriteByte((byte)(len / 256));
                ioStream.WriteByte((byte)(len & 255));
                ioStream.Write(outBuffer, 0, len);
                // Flushing sends the frame at once instead of leaving it buffered.
                ioStream.Flush();

                // The result is the full encoded length plus the two prefix bytes.
                return outBuffer.Length + 2;
            }

        }

        enum SqlTransactionType : Int16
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
        /// Access levels rise numerically from None through Limited to Full.
        /// </summary>
        public enum UserAccess : Int16
        {
            None = 0,
            Limited = 1,
            Full = 2
        }

    }
}
