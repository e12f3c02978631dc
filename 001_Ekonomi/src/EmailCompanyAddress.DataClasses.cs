/*
 * Holds small helper types for the email/company-address form. StreamString moves strings over a
 * stream: each string is sent as a two-byte length followed by its UTF-16 bytes. The record
 * classes (DatabaseConnections, Countries, Backups, Titles, StandardDiscounts) each have a Copy
 * method that assigns fields one by one from another instance, and the shown constructors set
 * empty strings, zero or false as defaults. Two short-based enums list SQL operation kinds and
 * user access levels.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Data.Sql;
using System.Data.SqlClient;

namespace Ekonomi
{
    public partial class EmailCompanyAddress : Form
    {
        /// <summary>
        /// Reads and writes one framed string at a time on the wrapped stream, so both sides must
        /// use the same two-byte length prefix and UTF-16 byte layout.
        /// </summary>
        public class StreamString
        {
            public Stream ioStream;
            public UnicodeEncoding streamEncoding;

            public StreamString(Stream ioStream)
            {
                this.ioStream = ioStream;
                // UnicodeEncoding with no arguments is little-endian UTF-16, so the byte count is
                // twice the character count for ordinary characters.
                streamEncoding = new UnicodeEncoding();
            }

            public string ReadString()
            {
                int len = 0;

                // The length prefix is big-endian: the first byte is the high byte, so 0x01 0x2C
                // gives 1*256+44 = 300 bytes.
                len = ioStream.ReadByte() * 256;
                len += ioStream.ReadByte();
                byte[] inBuffer = new byte[len];
                int offset = 0, read;
                // Read can return fewer bytes than asked, so the loop keeps reading until len
                // bytes arrive or Read returns 0.
                while (offset < len && (read = ioStream.Read(inBuffer, offset, len - offset)) > 0)
                {
                    offset += read;
                }

                return streamEncoding.GetString(inBuffer);
            }

            public int WriteString(string outString)
            {
                byte[] outBuffer = streamEncoding.GetBytes(outString);
                int len = outBuffer.Length;
                // The prefix holds at most 65535, so longer payloads are cut to that many bytes.
                len = len > UInt16.MaxValue ? (int)UInt16.MaxValue : len;
                ioStream.WriteByte((byte)(len / 256));
                // For example, "Hi" encodes to 4 bytes, giving the prefix 0x00 0x04; a 300-byte
                // payload gives 300/256 = 1 and 300&255 = 44.
                ioStream.WriteByte((byte)(len & 255));
                ioStream.Write(outBuffer, 0, len);
                ioStream.Flush();

                // The return value counts the two prefix bytes, so "Hi" returns 4+2 = 6.
                return outBuffer.Length + 2;
            }
        }

        private partial class DatabaseConnections
        {
            /// <summary>
            /// Assigns each listed connection setting from the other instance; the string values
            /// are shared references rather than copies.
            /// </summary>
            public void Copy(DatabaseConnections copy)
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

        private class Countries
        {
            public string Name;
            public string Currency;

            /// <summary>
            /// Both fields start as empty strings instead of null.
            /// </summary>
            public Countries()
            {
                string str1 = "";
                this.Name = str1;
                this.Currency = str1;
            }

            public void Copy(EmailCompanyAddress.Countries copy)
            {
                this.Name = copy.Name;
                this.Currency = copy.Currency;
            }
        }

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

            /// <summary>
            /// Defaults are empty strings, zero and false, so a new instance starts with all
            /// options off.
            /// </summary>
            public Backups()
            {
                string str1 = "";
                this.Name = str1;
                this.Folder = str1;
                this.Frequency = (short)0;
                this.Overwrite = false;
                this.Message = (short)0;
                this.Database = false;
                this.Settings = false;
                this.Users = false;
                this.DatabaseNumber = (short)0;
            }

            public void Copy(EmailCompanyAddress.Backups copy)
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

        private class Titles
        {
            public string Name;

            public Titles() => this.Name = "";

            public void Copy(EmailCompanyAddress.Titles copy) => this.Name = copy.Name;
        }

        private class StandardDiscounts
        {
            public float Percent;

            public StandardDiscounts() => this.Percent = 0.0f;

            public void Copy(EmailCompanyAddress.StandardDiscounts copy) => this.Percent = copy.Percent;
        }

        /// <summary>
        /// The underlying type is short, numbered from None = 0 through SelectAndPrint = 10.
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
        /// The values are None = 0, Limited = 1 and Full = 2, stored as short.
        /// </summary>
        public enum UserAccess : short
        {
            None,
            Limited,
            Full
        }
    }
}
