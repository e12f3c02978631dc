using System.Drawing.Printing;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Management;
using System.Net.Mail;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.DirectoryServices;
using System.Data.SqlTypes;
using System.Web.UI.DataVisualization.Charting;
using System.Windows.Forms.DataVisualization.Charting;
using ZXing;
using System.IO.Compression;

namespace Ekonomi
{
    public partial class BillCredit : Form
    {
        /// <summary>
        /// Class containing list of data source connection strings
        /// </summary>
        private partial class DatabaseConnections
        {
            /// <summary>
            /// Copies every connection setting one field at a time, credentials included. A setting
            /// added to the class is lost in copies unless it is added here too, and a null
            /// argument throws NullReferenceException.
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
        /// Class containing list of Country name and currency type array
        /// </summary>
        private class Countries
        {
            public string Name;
            public string Currency;

            /// <summary>
            /// Fields start as empty strings, not null, so a new record can be read or compared
            /// without null checks.
            /// </summary>
            public Countries()
            {
                string blank = "";
                Name = blank;
                Currency = blank;
            }

            /// <summary>
            /// Strings are immutable, so sharing the references does not link the two records. A
            /// null argument throws.
            /// </summary>
            public void Copy(Countries copy)
            {
                Name = copy.Name;
                Currency = copy.Currency;
            }
        }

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
        /// Class containing list of backups
        /// </summary>
        private class Backups
        {
            public string Name;
            /// <summary>
            /// Location where database is stored
            /// </summary>
            public string Folder;
            /// <summary>
            /// 0 = None, 1 = Day, 2 = Week, 3 = Month
            /// </summary>
            public short Frequency;
            /// <summary>
            /// Allow database file to be overwritten, if not, two files will reside with unique filename.
            /// </summary>
            public bool Overwrite;
            /// <summary>
            /// 0 = None, 1 = Inform User but Continue Backup, 2 = Inform User but Require Backup/Operation cancelled
            /// </summary>
            public short Message;
            /// <summary>
            /// Backup Database file
            /// </summary>
            public bool Database;
            /// <summary>
            /// Backup settings file used for PC Applications/Settings
            /// </summary>
            public bool Settings;
            public bool Users;
            public short DatabaseNumber;

            /// <summary>
            /// Everything starts at 0, false or empty, so a new record has Frequency and Message of
            /// 0 (None) and selects nothing to back up until set.
            /// </summary>
            public Backups()
            {
                string blank = "";
                Name = blank;
                Folder = blank;
                Frequency = 0;
                Overwrite = false;
                Message = 0;
                Database = false;
                Settings = false;
                Users = false;
                DatabaseNumber = 0;
            }

            /// <summary>
            /// Copies all nine fields; a new field must be added here or copies drop it. A null
            /// argument throws.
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

        public enum UserAccess : short
        {
            /// <summary>
            /// The explicit 0 makes None the default for any unset UserAccess value.
            /// </summary>
            None = 0,
            Limited,
            Full
        }

        /// <summary>
        /// Class containing a list of titles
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
        /// Class containing a list of Standard Discounts
        /// </summary>
        private class StandardDiscounts
        {
            /// <summary>
            /// Held as a float, so 12.5 is stored exactly, but values such as 0.1 are only
            /// approximated.
            /// </summary>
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
    }
}
