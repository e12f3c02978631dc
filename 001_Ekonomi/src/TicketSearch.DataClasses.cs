/*
 * Holds small record classes for database connections, countries, backups, titles and standard
 * discounts. Each one's constructor sets empty-string or zero defaults, and each has a Copy method
 * that overwrites every field from another instance. StreamString frames UTF-16 strings on a
 * stream behind a two-byte big-endian length prefix. StreamBoundary is the largest length that
 * prefix can carry. Two short-backed enums name SQL operation kinds and user access levels.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace Ekonomi
{
public partial class TicketSearch : Form
{
    /// <summary>
    /// Largest value a two-byte length prefix can hold (255*256+255); WriteString sends at most
    /// this many bytes of one string.
    /// </summary>
    const int StreamBoundary = 65535;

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
        /// Text fields start as empty strings rather than null. The Windows authentication,
        /// integrated security, user instance and SQL-auth user flags start on, and the connect
        /// timeout starts at 30.
        /// </summary>
        public DatabaseConnections()
        {
            string Space = "";

            Name = Space;
            FileName = Space;
            DataSource = Space;
            WindowsAuthentication = true;
            Username = Space;
            Password = Space;
            IntegratedSecurity = true;
            UserInstance = true;
            ConnectTimeOut = 30;
            UseUserForSQLAuth = true;
        }

        /// <summary>
        /// Overwrites each field from copy, so this instance takes another's values while staying a
        /// separate object; copy is dereferenced and must not be null.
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

    private class Countries
    {
        public string Name;
        public string Currency;

        public Countries()
        {
            string Space = "";

            Name = Space;
            Currency = Space;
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

        /// <summary>
        /// Strings start empty, numeric fields at zero and every flag at false.
        /// </summary>
        public Backups()
        {
            string Space = "";

            Name = Space;
            Folder = Space;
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

    /// <summary>
    /// Reads and writes length-prefixed UTF-16 strings on a shared stream; both ends must use this
    /// same framing for ReadString to find where each message ends.
    /// </summary>
    public class StreamString
    {
        public Stream ioStream;
        public System.Text.UnicodeEncoding streamEncoding;

        public StreamString(System.IO.Stream ioStream)
        {
            this.ioStream = ioStream;
            streamEncoding = new System.Text.UnicodeEncoding();
        }

        public string ReadString()
        {
            int len;

            // Rebuilds the big-endian prefix: bytes 1 and 44 give 1*256+44 = 300 bytes to read.
            len = ioStream.ReadByte() * 256;
            len = ioStream.ReadByte() + len;

            Byte[] inBuffer = new Byte[len];
            int offset = 0, read;
            // Read may return fewer bytes than asked, so this loops until len bytes arrive or Read
            // returns 0, in which case the rest of the buffer stays zero.
            while (offset < len && (read = ioStream.Read(inBuffer, offset, len - offset)) > 0)
            {
                offset += read;
            }

            return streamEncoding.GetString(inBuffer);
        }

        public int WriteString(string outString)
        {
            int len;

            // UnicodeEncoding gives two bytes per character here, so "Hi" becomes 4 bytes and the
            // prefix is 0, 4.
            Byte[] outBuffer = streamEncoding.GetBytes(outString);

            len = outBuffer.Length;

            // Lengths over StreamBoundary are capped, and only the first StreamBoundary bytes are
            // written, so the prefix still matches the data sent.
            if (len <= StreamBoundary)
            {
                len = outBuffer.Length;
            }
            else
            {
                len = StreamBoundary;
            }

            // High byte first, then low byte; the cast keeps only the low eight bits, so 300
            // writes 1 then 44.
            ioStream.WriteByte((System.Byte)(len / 256));
            ioStream.WriteByte((System.Byte)(len));
            ioStream.Write(outBuffer, 0, len);
            // Pushes the whole message out before returning so the reader on the other end can
            // receive it.
            ioStream.Flush();

            // The count is the full encoded length plus the two prefix bytes, even when the
            // payload was capped.
            return outBuffer.Length + 2;
        }
    }

    /// <summary>
    /// Backed by short with every value given explicitly, so reordering members does not change the
    /// stored numbers.
    /// </summary>
    enum SqlTransactionType : short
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
    /// Backed by short; None, Limited and Full are fixed at 0, 1 and 2.
    /// </summary>
    public enum UserAccess : short
    {
        None = 0,
        Limited = 1,
        Full = 2
    }
}
}
