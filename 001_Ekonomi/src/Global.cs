using System;

namespace Ekonomi
{
    /// <summary>
    /// Program-wide values read when a form is built: the program's version and build date (as
    /// the forms' DeclareCommonParameters give them) and the licence type, which stays 0, no
    /// licence, until the main window hands each form its own.
    /// </summary>
    public static class Global
    {
        public static string progVersion = "1.2.5.6";
        public static DateTime progVersionTime = new DateTime(2021, 3, 12);
        public static short licenseType = 0;
    }
}
