using System;
using System.IO;
using System.Text;
using System.Management;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.IO.Compression;

namespace Ekonomi
{
    public partial class TemplateSearch : Form
    {

        #region Global Classes
        public partial class Currencies
        {
            /// <summary>
            /// New currencies default to two decimals, a suffix placed after the amount, a space as
            /// the divider text and a rounding step of 1.
            /// </summary>
            public Currencies()
            {
                string Nothing = "";
                International = Nothing;
                Name = Nothing;
                Abbreviation = Nothing;
                Suffix = true;
                Decimals = 2;
                Default = false;
                Round = 1D;
                RoundUp = false;
                RoundDown = false;
                Divider = false;
                StringDivider = " ";
                UseInternational = false;
                UseAbbreviation = true;
                Ignore = 0D;
                Redebit = 0D;  
            }
            /// <summary>
            /// Copies every field onto this instance so that existing references to it see the new
            /// values. A null argument throws NullReferenceException.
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
            /// New connections default to Windows authentication, integrated security, a user
            /// instance and a 30-second connect timeout.
            /// </summary>
            public DatabaseConnections()
            {
                string Nothing = "";
                Name = Nothing;
                FileName = Nothing;
                DataSource = Nothing;
                WindowsAuthentication = true;
                Username = Nothing;
                Password = Nothing;
                IntegratedSecurity = true;
                UserInstance = true;
                ConnectTimeOut = 30;
                UseUserForSQLAuth = true;

            }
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
        private class Countries
        {
            public string Name;
            public string Currency;

            public Countries()
            {
                string Nothing = "";
                Name = Nothing;
                Currency = Nothing;
            }
            public void Copy(Countries copy)
            {
                Name = copy.Name;
                Currency = copy.Currency;
            }
        }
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
                string Nothing = "";
                Name = Nothing;
                Folder = Nothing;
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
                Percent = 0f;
            }
            public void Copy(StandardDiscounts copy)
            {
                Percent = copy.Percent;
            }
        }
        public class StreamString
        {
            public Stream ioStream;
            public UnicodeEncoding streamEncoding;
            public StreamString(Stream ioStream)
            {
                this.ioStream = ioStream;
                // UnicodeEncoding with no arguments is little-endian UTF-16, and GetBytes writes
                // no byte order mark, so both ends must use this same encoding.
                streamEncoding = new UnicodeEncoding();
            }
            /// <summary>
            /// Reads one string written by WriteString: a two-byte big-endian byte count, then that
            /// many bytes of UTF-16 text.
            /// </summary>
            public string ReadString()
            {
                int len = 0;
                // The high byte comes first, so the prefix bytes 0x01 0x2C give 1 * 256 + 44 = 300
                // bytes, which is 150 UTF-16 characters.
                len = ioStream.ReadByte() * 256;
                len += ioStream.ReadByte();
                var inBuffer = new byte[len];
                ioStream.Read(inBuffer, 0, len);

                // The byte count, not a character count, sizes the buffer, because each UTF-16
                // code unit takes two bytes.
                return streamEncoding.GetString(inBuffer);
            }
            /// <summary>
            /// Writes the prefix and text in the layout ReadString expects. For "AB", UTF-16 gives
            /// 4 bytes, so the stream receives 0x00 0x04 followed by those 4 bytes.
            /// </summary>
            public int WriteString(string outString)
            {
                byte[] outBuffer = streamEncoding.GetBytes(outString);
                int len = outBuffer.Length;
                // The prefix holds at most 65535, so longer text is cut to that many bytes.
                // Without this cap, len / 256 would overflow the byte cast and the prefix would no
                // longer match the bytes written.
                if (len > UInt16.MaxValue)
                {
                    len = (int)UInt16.MaxValue;
                }
                ioStream.WriteByte((byte)(len / 256));
                ioStream.WriteByte((byte)(len & 255));
                ioStream.Write(outBuffer, 0, len);
                // Flushing after each string sends the prefix and body out together, before any
                // reply is awaited.
                ioStream.Flush();

                // The return value counts the two prefix bytes plus the encoded length before the
                // cap, so "AB" returns 6.
                return outBuffer.Length + 2;
            }
        }
        #endregion
        #region Common Enumerations
        /// <summary>
        /// Each member has an explicit short value, so reordering or inserting members does not
        /// renumber the existing ones.
        /// </summary>
        private enum SqlTransactionType : short
        {
            None               = 0,
            Select             = 1,
            MultiSelect        = 2,
            Update             = 3,
            MultiUpdate        = 4,
            Insert             = 5,
            MultiInsert        = 6,
            Delete             = 7,
            MultiDelete        = 8,
            SelectAndExport    = 9,
            SelectAndPrint     = 10,
        }
        /// <summary>
        /// Like the other enums here, the values are fixed explicitly and stored as short.
        /// </summary>
        public enum Template : short
        {
            Service         = 0,
            Agreement       = 1,
            Fee             = 2,
        }


        public enum UserAccess : short
        {
            None            = 0,
            Limited         = 1,
            Full            = 2,
        }
        #endregion

    }

}
