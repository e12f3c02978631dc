namespace Ekonomi
{
    /// <summary>
    /// The values the forms hand to each other through one shared place: g_int and g_int2 carry
    /// the chosen row's ID (and its kind) from a search or list dialog back to the form that
    /// opened it, -1 meaning none; g_loggedIn tells whether a user is logged in; g_usedConnection
    /// and g_usedUser are the indexes of the connection and user in use.
    /// </summary>
    internal static class Module1
    {
        public static long g_int = -1;
        public static long g_int2 = -1;
        public static bool g_loggedIn = false;
        public static int g_usedConnection = 0;
        public static int g_usedUser = 0;
    }
}
