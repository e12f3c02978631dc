using System.IO;
using System.Windows.Forms;

namespace Ekonomi
{
    /// <summary>
    /// The program's data settings that EmailAdd's fields start from: load and save attempts and
    /// the pause between them, as the forms' DeclareCommonParameters set them, and the user and BIN
    /// folders the settings, users and e-mail file names are built on (no trailing separator).
    /// </summary>
    public static class MainDataSettings
    {
        public static short MaxLoadAttempts = 3;
        public static short MaxSaveAttempts = 3;
        public static short TimeBetweenSaveLoad = 500;
        public static string UserDir = Application.StartupPath;
        public static string BinDir = Path.Combine(Application.StartupPath, "BIN");
    }

    /// <summary>
    /// The connection that EmailAdd's fields start from, as the forms' DeclareCommonParameters
    /// set it before the current server, connection and user are loaded: none yet.
    /// </summary>
    public static class MainConnectionSettings
    {
        public static bool LocalServer = false;
        public static string Server = "";
        public static string ConnectionName = "";
        public static string UserName = "";
        public static string UserPassword = "";
        public static string TcpIPAdress = "";
        public static int TcpPort = 0;
    }
}
