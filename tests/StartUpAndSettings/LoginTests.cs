/*
 * Writes a users file for the login tests and for other test classes, then checks LoginBox against
 * it. A login needs a user name and a chosen connection before OK is enabled. The user name is
 * matched without regard to case, and a login that succeeds hides the dialog.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Tests.StartUpAndSettings
{
    /// <summary>
    /// The log-in at start against a users file as UserSettings writes it.
    /// </summary>
    public class LoginTests
    {
        /// <summary>
        /// Writes Server/Users.bin under a new folder: one user (not an administrator) with the
        /// given password and full rights, one database connection and one backup; returns the folder with a trailing slash.
        /// </summary>
        internal static string WriteUsersFile(string userName, string password)
        {
            // Ends with "/" because callers append "Server/…" and similar paths directly.
            string folder = Path.Combine(Path.GetTempPath(), "login-" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(folder + "Server");
            Directory.CreateDirectory(folder + "Form");
            using (var writer = new BinaryWriter(File.Create(folder + "Server/Users.bin")))
            {
                writer.Write("Users");
                writer.Write("1");
                writer.Write(userName);
                writer.Write("Full Name");
                writer.Write(password);
                writer.Write("0");
                writer.Write("False");
                // i runs from 5 to 40, 36 entries, with "100" at 9, 18, 23 and 28: the same places
                // as 4, 13, 18 and 23 in SchemaTests' loop from 0.
                for (int i = 5; i < 41; i++)
                {
                    writer.Write(i == 9 || i == 18 || i == 23 || i == 28 ? "100" : "2");
                }
                writer.Write("True");
                writer.Write("True");
                writer.Write("True");
                // The count of connections, 1, comes before that connection's six fields; its name
                // "Main" is what the tests add to comboBoxDatabase.
                writer.Write("1");
                foreach (string value in new[] { "Main", "Ekonomi.mdf", "127.0.0.1", "False", "False", "30" })
                {
                    writer.Write(value);
                }
                // The count of backups, 1, comes before that backup's nine fields.
                writer.Write("1");
                foreach (string value in new[] { "Daily", "", "1", "False", "0", "True", "False", "False", "0" })
                {
                    writer.Write(value);
                }
            }
            return folder;
        }

        [Fact]
        public void RightPasswordLogsInAndHidesTheDialog()
        {
            string folder = WriteUsersFile("anna", "pw1");
            using (var form = new global::Ekonomi.LoginBox())
            {
                form.mainDirectory = folder;
                form.Show();
                Application.DoEvents();
                form.comboBoxDatabase.Items.Add("Main");
                form.comboBoxDatabase.SelectedIndex = 0;
                // The file holds the lowercase name, so typing it in capitals must still log in.
                form.textBoxUserName.Text = "ANNA";
                form.textBoxPassword.Text = "pw1";
                Assert.True(form.buttonOK.Enabled);
                form.buttonOK.PerformClick();
                Assert.True(form.loginOK);
                Assert.False(form.Visible);
            }
        }

        [Fact]
        public void OkWaitsForUserNameAndConnection()
        {
            using (var form = new global::Ekonomi.LoginBox())
            {
                form.Show();
                Application.DoEvents();
                // OK stays disabled with a name but no connection, and again with a connection but
                // no name.
                form.textBoxUserName.Text = "anna";
                Assert.False(form.buttonOK.Enabled);
                form.comboBoxDatabase.Items.Add("Main");
                form.comboBoxDatabase.SelectedIndex = 0;
                form.textBoxUserName.Text = "";
                Assert.False(form.buttonOK.Enabled);
                form.Hide();
            }
        }
    }
}
