using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Management;
using System.IO;
using System.Net.Mail;
using BarcodeLib;
using System.Web.UI.DataVisualization.Charting;
using System.Security.Cryptography;
using System.Windows.Forms.DataVisualization.Charting;
using System.DirectoryServices;
using System.Drawing.Text;
using System.Drawing.Imaging;
using System.Management.Instrumentation;
using System.Media;
using System.Drawing.Printing;
using System.Data.Common;
using ZXing;

namespace Ekonomi
{
    public partial class SearchResults : Form
    {
        private partial class Units
        {
            /// <summary>
            /// Copies Name and Abbreviation from copy, which must not be null.
            /// </summary>
            public void Copy(Units copy)
            {
                Name = copy.Name;
                Abbreviation = copy.Abbreviation;
            }
        }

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
            /// New currencies default to two decimals, a Round value of 1, both rounding flags off,
            /// and a space as the divider.
            /// </summary>
            public Currencies()
            {
                string leer = "";

                International = leer;
                Name = leer;
                Abbreviation = leer;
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
            /// Copies every field from copy, so a field added to the class must also be added here.
            /// Strings are shared, not duplicated, and copy must not be null.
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
                Percentage = 0;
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
            /// instance and a 30 second connect timeout.
            /// </summary>
            public DatabaseConnections()
            {
                string leer = "";

                Name = leer;
                FileName = leer;
                DataSource = leer;
                WindowsAuthentication = true;
                Username = leer;
                Password = leer;
                IntegratedSecurity = true;
                UserInstance = true;
                ConnectTimeOut = 30;
                UseUserForSQLAuth = true;
            }

            /// <summary>
            /// Copies every field from copy, including Password, so a field added to the class must
            /// also be added here.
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
                string leer = "";

                Name = leer;
                Currency = leer;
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
                string leer = "";

                Name = leer;
                Folder = leer;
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
                Percent = 0;
            }

            public void Copy(StandardDiscounts copy)
            {
                Percent = copy.Percent;
            }
        }
    

        /// <summary>
        /// Sends and receives strings over one stream as a two-byte length followed by UTF-16
        /// bytes. Both ends must use the same framing.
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
                int iLength;

                // The length prefix is two bytes, high byte first. For example, 0x01 then 0x2C
                // gives 1 * 256 + 44 = 300 bytes to read.
                iLength = ioStream.ReadByte() * 256;
                iLength += ioStream.ReadByte();

                // The length counts bytes, not characters. UnicodeEncoding uses two bytes per
                // UTF-16 code unit, so 300 bytes hold 150 code units.
                byte[] inBuffer = new byte[iLength];
                ioStream.Read(inBuffer, 0, iLength);
                return streamEncoding.GetString(inBuffer);
            }

            public int WriteString(string outString)
            {
                int iLength;
                // Encoding a null string throws here, before anything is written to the stream.
                byte[] outBuffer = streamEncoding.GetBytes(outString);

                iLength = outBuffer.Length;

                // A two-byte prefix can hold at most 65535, so longer payloads are cut to that
                // many bytes.
                iLength = iLength > UInt16.MaxValue ? UInt16.MaxValue : iLength;

                // The prefix is written high byte first, to match what ReadString expects. For
                // example, "Hi" encodes to 4 bytes and writes 0x00, 0x04, then the 4 bytes.
                ioStream.WriteByte((byte)(iLength / 256));
                ioStream.WriteByte((byte)(iLength & 255));
                ioStream.Write(outBuffer, 0, iLength);
                // The stream is flushed after each message so the receiver gets the whole message
                // without waiting for more writes.
                ioStream.Flush();

                // The return value is the full encoded length plus the two prefix bytes, so "Hi"
                // returns 6. It is computed before the clamp is applied.
                return outBuffer.Length + 2;
            }
        }


        /// <summary>
        /// The values are explicit, so each member keeps its number when members are added or
        /// reordered.
        /// </summary>
        private enum SqlTransactionType : short
        {
            None = 0
            , Select = 1
            , MultiSelect = 2
            , Update = 3
            , MultiUpdate = 4
            , Insert = 5
            , MultiInsert = 6
            , Delete = 7
            , MultiDelete = 8
            , SelectAndExport = 9
            , SelectAndPrint = 10
        }

        /// <summary>
        /// The values follow declaration order: None is 0 and is also the default, Limited is 1,
        /// and Full is 2.
        /// </summary>
        public enum UserAccess : short
        {
            None,
            Limited,
            Full
        }
    }
}
