/*
 * Exercises the message dialog, the password change form and the user settings form, each made
 * directly. The password and user tests share a pattern: LoginTests.WriteUsersFile makes a folder
 * holding one user, a form works on that folder through mainDirectory, and a LoginBox then logs in
 * against the same folder, so a passing login shows what the first form left in the users file.
 * Private members are reached by reflection, and Application.DoEvents after Show lets each form
 * finish loading first.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Tests.StartUpAndSettings
{
    /// <summary>
    /// The message, password and user dialogs.
    /// </summary>
    public class DialogTests
    {
        [Fact]
        public void MessageKeepsItsTypeAndShowAgainChoice()
        {
            using (var form = new global::Ekonomi.DisplayMessage())
            {
                // An empty button text leaves OK hidden; the last argument is the type that
                // GetType returns below.
                form.SetForm(true, "", "Welcome", "Text", "welcome");
                form.Show();
                Application.DoEvents();
                Assert.False(form.buttonOK.Visible);
                Assert.Equal("welcome", form.GetType());
                Assert.True(form.ShowAgain());
                ((CheckBox)form.Controls.Find("checkBoxShowAgain", true)[0]).Checked = false;
                Assert.False(form.ShowAgain());
                // A second SetForm with a button text shows OK, so its visibility follows each
                // call.
                form.SetForm(true, "Yes please!", "Backup?", "Text", "backup");
                Assert.True(form.buttonOK.Visible);
                form.CloseForm();
                Assert.False(form.Visible);
            }
        }

        [Fact]
        public void NewPasswordNeedsTheOldOneAndThenLogsIn()
        {
            string folder = LoginTests.WriteUsersFile("anna", "old");
            using (var password = new global::Ekonomi.Password())
            using (var login = new global::Ekonomi.LoginBox())
            {
                password.mainDirectory = folder;
                password.Show();
                Application.DoEvents();
                // SetNewPassword is private; it returns false when the old password is wrong and
                // true when it matches.
                MethodInfo setNewPassword = typeof(global::Ekonomi.Password).GetMethod("SetNewPassword", BindingFlags.Instance | BindingFlags.NonPublic);
                Assert.False((bool)setNewPassword.Invoke(password, new object[] { "anna", "wrong", "new" }));
                Assert.True((bool)setNewPassword.Invoke(password, new object[] { "anna", "old", "new" }));
                password.Hide();

                login.mainDirectory = folder;
                login.Show();
                Application.DoEvents();
                // An item is added and selected so the login has a database chosen.
                login.comboBoxDatabase.Items.Add("Main");
                login.comboBoxDatabase.SelectedIndex = 0;
                login.textBoxUserName.Text = "anna";
                login.textBoxPassword.Text = "new";
                // Logging in with "new" works only if the change reached the users file in folder.
                login.buttonOK.PerformClick();
                Assert.True(login.loginOK);
            }
        }

        // The server refuses the login's change (its password is not the program's): the program password stays.
        [Fact]
        public void RefusedServerLoginChangeKeepsTheProgramPassword()
        {
            string folder = LoginTests.WriteUsersFile("britt", "old");
            const BindingFlags any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
            using (var password = new global::Ekonomi.Password())
            using (var closer = new Timer { Interval = 200 })
            {
                password.mainDirectory = folder;
                password.Show();
                Application.DoEvents();
                Func<string, object> make = name => Activator.CreateInstance(typeof(global::Ekonomi.Password).GetNestedType(name, any));
                object connection = make("DatabaseConnections"), user = make("Users2");
                // Triples of target, field name and value: the connection uses server password
                // "server", unlike the program password "old", and it and the user become the
                // form's fields.
                object[] fields = { connection, "DataSource", Support.SqlServerStandIn.DataSource, connection, "FileName", Support.SqlServerStandIn.NewDatabaseFile(), connection, "WindowsAuthentication", false,
                    connection, "IntegratedSecurity", false, connection, "UserInstance", false, connection, "Username", "britt", connection, "Password", "server", user, "UserName", "britt", user, "Password", "old",
                    password, "databaseConnection2", connection, password, "loggedInUser", user };
                // Each pass sets one field; i = 0 sets the connection's DataSource.
                for (int i = 0; i < fields.Length; i += 3)
                    fields[i].GetType().GetField((string)fields[i + 1], any).SetValue(fields[i], fields[i + 2]);
                foreach (var (box, text) in new[] { ("textBoxOldPassword", "old"), ("textBoxNewPassword1", "new"), ("textBoxNewPassword2", "new") })
                    password.Controls.Find(box, true)[0].Text = text;
                // The refused change shows an SQLError window; the timer closes the first visible
                // one every 200 ms so the click can return.
                closer.Tick += (s, e) => { foreach (Form form in Application.OpenForms) if (form is global::Ekonomi.SQLError && form.Visible) { form.Close(); break; } };
                closer.Start();
                ((Button)password.Controls.Find("buttonOk", true)[0]).PerformClick();
                MethodInfo setNewPassword = typeof(global::Ekonomi.Password).GetMethod("SetNewPassword", any);
                // Checking "old" against "old" succeeds only while the stored password is still
                // "old", so the refusal left it unchanged.
                Assert.True((bool)setNewPassword.Invoke(password, new object[] { "britt", "old", "old" }));
            }
        }

        [Fact]
        public void UsersSavedByUserSettingsCanLogIn()
        {
            string folder = LoginTests.WriteUsersFile("anna", "pw");
            using (var form = new global::Ekonomi.UserSettings())
            {
                form.mainDirectory = folder;
                form.Show();
                Application.DoEvents();
                // Activated is raised by calling OnActivated directly, and the item count is
                // checked after it.
                typeof(Form).GetMethod("OnActivated", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { EventArgs.Empty });
                var combo = (ComboBox)form.Controls.Find("comboBoxCustomerRead", true)[0];
                Assert.Equal(3, combo.Items.Count);
                combo.SelectedIndex = 1;
                // Setting SelectedIndex in code does not raise SelectionChangeCommitted, so it is
                // raised by hand for the form to take the choice.
                typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(combo, new object[] { EventArgs.Empty });
                object user = ((Array)SettingsTests.Field(form, "user2")).GetValue(0);
                Assert.Equal("Limited", user.GetType().GetField("CustomerRead").GetValue(user).ToString());
                form.Hide();
            }
            using (var login = new global::Ekonomi.LoginBox())
            {
                // A new LoginBox reads the users file in the same folder, so Limited on its
                // logged-in user shows the level was saved there.
                login.mainDirectory = folder;
                login.Show();
                Application.DoEvents();
                login.comboBoxDatabase.Items.Add("Main");
                login.comboBoxDatabase.SelectedIndex = 0;
                login.textBoxUserName.Text = "anna";
                login.textBoxPassword.Text = "pw";
                login.buttonOK.PerformClick();
                Assert.True(login.loginOK);
                object user = SettingsTests.Field(login, "loggedInUser");
                Assert.Equal("Limited", user.GetType().GetField("CustomerRead").GetValue(user).ToString());
            }
        }
    }
}
