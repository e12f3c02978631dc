/*
 * Writes a users file in a temporary directory, points a StandardList form's private server
 * directory at it, and calls the form's private login and connection lookups by reflection. xUnit
 * builds a new instance per test, so each test gets its own directory and form, and Dispose
 * removes both.
 */
using System;
using System.IO;
using System.Reflection;
using Ekonomi;
using Xunit;

namespace Tests.Orders
{
    // The forms take their database connection and user from the server's users file (the
    // layout UserSettings writes) before any database job runs.
    public class LoginTests : IDisposable
    {
        readonly string directory = Path.Combine(Path.GetTempPath(), "orderlogin" + Guid.NewGuid().ToString("N"));
        readonly StandardList form = new StandardList();

        public LoginTests()
        {
            Directory.CreateDirectory(directory);
            // Every value is a string. The file holds a tag, the user count, each user, the
            // connection count, then each connection's name, database file, data source, two flags
            // and connect timeout.
            using (var writer = new BinaryWriter(File.Create(Path.Combine(directory, "Users.bin"))))
            {
                writer.Write("Users");
                writer.Write("2");
                WriteUser(writer, "anna", "secret", false, "1");
                WriteUser(writer, "boss", "top", true, "0");
                writer.Write("1");
                foreach (var value in new[] { "Main", "/data/ekonomi.mdf", "127.0.0.1", "False", "False", "15" })
                {
                    writer.Write(value);
                }
            }
            // Points the form at the directory just filled; the value carries a trailing
            // separator.
            Set("serverDirectory", directory + Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// Each user record is the name, the upper-cased name, the password, a zero, the admin
        /// flag, 36 rights and three true flags. Slots 4, 13, 18 and 23 get 100 in place of the
        /// access code; the first test reads 100 back as the order search limit.
        /// </summary>
        static void WriteUser(BinaryWriter writer, string name, string password, bool admin, string access)
        {
            writer.Write(name);
            writer.Write(name.ToUpper());
            writer.Write(password);
            writer.Write("0");
            writer.Write(admin.ToString());
            for (int i = 0; i < 36; i++)
            {
                writer.Write(i == 4 || i == 13 || i == 18 || i == 23 ? "100" : access);
            }
            for (int i = 0; i < 3; i++)
            {
                writer.Write("True");
            }
        }

        /// <summary>
        /// Finds private instance fields only; a wrong name gives a null FieldInfo and so a
        /// NullReferenceException.
        /// </summary>
        void Set(string field, object value)
        {
            typeof(StandardList).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, value);
        }

        object Get(object target, string field)
        {
            return target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        /// <summary>
        /// The invoked method must return bool, or the cast throws.
        /// </summary>
        bool Call(string method, params object[] args)
        {
            return (bool)typeof(StandardList).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, args);
        }

        [Fact]
        public void UserGetsTheRightsStoredForNameAndPassword()
        {
            Assert.True(Call("LoadUserSettings", "anna", "secret"));
            object user = Get(form, "loggedInUser");
            Assert.Equal("anna", Get(user, "UserName"));
            // Access code 1 comes back as Limited for reading orders.
            Assert.Equal("Limited", Get(user, "OrderRead").ToString());
            Assert.Equal(100, Get(user, "OrderMaxSearchResults"));
            Assert.False((bool)Get(user, "Admin"));
        }

        [Fact]
        public void AdministratorGetsFullRights()
        {
            Assert.True(Call("LoadUserSettings", "boss", "top"));
            object user = Get(form, "loggedInUser");
            Assert.Equal("Full", Get(user, "OrderDelete").ToString());
            // With the admin flag set, access code 0 still yields Full, and the customer limit
            // reads 32766 though no slot was written with that value.
            Assert.Equal(32766, Get(user, "CustomerMaxSearchResults"));
        }

        [Fact]
        public void WrongPasswordOrUnknownConnectionIsRefused()
        {
            Assert.False(Call("LoadUserSettings", "anna", "guess"));
            // Only a connection named Main was written, so any other name is refused.
            Assert.False(Call("GetDatabaseFromServer", "Other"));
        }

        [Fact]
        public void NamedConnectionBecomesTheFormsConnection()
        {
            Assert.True(Call("GetDatabaseFromServer", "Main"));
            object connection = Get(form, "databaseConnection2");
            Assert.Equal("127.0.0.1", Get(connection, "DataSource"));
            Assert.Equal("/data/ekonomi.mdf", Get(connection, "FileName"));
            Assert.Equal((short)15, Get(connection, "ConnectTimeOut"));
        }

        public void Dispose()
        {
            form.Dispose();
            Directory.Delete(directory, true);
        }
    }
}
