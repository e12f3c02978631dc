namespace Ekonomi
{
    /// <summary>
    /// Values one form hands to the next: g_int (an id or choice, -1 for none) and g_int2 (a
    /// second one, such as a company number or table kind), and who is logged in (g_loggedIn,
    /// g_usedUser, g_usedConnection).
    /// </summary>
    public static class Module1
    {
        public static long g_int = -1;
        public static long g_int2 = -1;
        public static bool g_loggedIn;
        public static int g_usedUser;
        public static int g_usedConnection;
    }
}
