using System.Data;
using System.Data.SqlClient;

namespace Ekonomi
{
    /// <summary>
    /// Program-wide network values that Form1's payment-file copying reads: the folders of its
    /// Settings (empty, no folder, unless set) and the connection to the database the user
    /// logged in to, which Form1's GetDatabaseFromServer hands on and which opens when it is used.
    /// </summary>
    public static class EksNet
    {
        public static class Settings
        {
            public static string paymentsDownloadDirectory = "";
            public static string backupFilePathOCR = "";
        }

        private static SqlConnection connection;

        public static SqlConnection databaseConnection
        {
            get
            {
                if (connection != null && connection.State != ConnectionState.Open)
                {
                    connection.Close();
                    connection.Open();
                }
                return connection;
            }
            set
            {
                if (connection != null)
                {
                    connection.Close();
                }
                connection = value;
            }
        }
    }
}
