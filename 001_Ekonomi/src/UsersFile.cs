using System;
using System.IO;

namespace Ekonomi
{
    /// <summary>
    /// Reads the users file that the server keeps (the layout UserSettings writes and its
    /// LoadUsers2 reads): "Users", the number of users and each user's 44 values, then the number
    /// of database connections and each connection's 6 values, each value written through
    /// EnCryptString or EnCryptBool, which store the text as it is. The forms' GetDatabaseFromServer
    /// and LoadUserSettings take their connection and user from it.
    /// </summary>
    internal static class UsersFile
    {
        public const int UserValues = 44;
        public const int ConnectionValues = 6;

        /// <summary>
        /// The values of the user with this name and password (names compared without case), or
        /// null when the file can't be read or holds no such user.
        /// </summary>
        public static string[] FindUser(string fileName, string userName, string password)
        {
            foreach (string[] user in Read(fileName, true))
            {
                if (string.Equals(user[0], userName, StringComparison.OrdinalIgnoreCase) && user[2] == password)
                {
                    return user;
                }
            }
            return null;
        }

        /// <summary>
        /// The values of the database connection with this name, or null when there is none.
        /// </summary>
        public static string[] FindConnection(string fileName, string connectionName)
        {
            foreach (string[] connection in Read(fileName, false))
            {
                if (connection[0] == connectionName)
                {
                    return connection;
                }
            }
            return null;
        }

        private static System.Collections.Generic.List<string[]> Read(string fileName, bool users)
        {
            System.Collections.Generic.List<string[]> list = new System.Collections.Generic.List<string[]>();
            try
            {
                using (BinaryReader reader = new BinaryReader(new FileStream(fileName, FileMode.Open, FileAccess.Read)))
                {
                    if (reader.ReadString() != "Users")
                    {
                        return list;
                    }
                    int count = Convert.ToInt32(reader.ReadString());
                    for (int i = 0; i < count; i++)
                    {
                        string[] user = ReadValues(reader, UserValues);
                        if (users) list.Add(user);
                    }
                    if (users) return list;
                    count = Convert.ToInt32(reader.ReadString());
                    for (int i = 0; i < count; i++)
                    {
                        list.Add(ReadValues(reader, ConnectionValues));
                    }
                }
            }
            catch (Exception)
            {
            }
            return list;
        }

        private static string[] ReadValues(BinaryReader reader, int count)
        {
            string[] values = new string[count];
            for (int i = 0; i < count; i++)
            {
                values[i] = reader.ReadString();
            }
            return values;
        }
    }
}
