using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.Form1
{
    /// <summary>
    /// Settings, users, database settings, backup, maintenance, logs, history and mass updates,
    /// each opened from the main window's menus as the program opens them.
    /// </summary>
    public class SettingsMaintenanceTests
    {
        // The users file as UserSettings writes it ends with its backup plans; the window's seed has none.
        static void AddBackupPlan()
        {
            using (var writer = new BinaryWriter(File.Open(MainWindow.Directory + "Server/Users.bin", FileMode.Append)))
                foreach (var value in new[] { "1", "Ekonomi", "", "0", "False", "0", "True", "True", "True", "0" }) writer.Write(value);
        }

        static T Control<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true)[0];

        static void Raise(Control control, string method)
        {
            control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(EventArgs) }, null).Invoke(control, new object[] { EventArgs.Empty });
            Application.DoEvents();
        }

        // Server > Open: a new user is added and saved to Server\Users.bin; after logging out,
        // the log-in accepts the new user.
        [Fact]
        public void NewUserIsSavedAndLogsIn()
        {
            using (var window = MainWindow.Start())
            {
                AddBackupPlan();
                window.Click("ToolStripMenuItemServerOpen");
                var users = window.Find<Form>("UserSettingsForm");
                window.Activate(users);
                Control<Button>(users, "buttonNew").PerformClick();
                var name = Control<TextBox>(users, "textBoxUserName");
                name.Text = "eva";
                Raise(name, "OnLeave");
                var password = Control<TextBox>(users, "textBoxPassword");
                password.Text = "secret";
                Raise(password, "OnLeave");
                Control<Button>(users, "buttonOK").PerformClick();
                users.Close();
                window.Click("toolStripMenuItemLogout");
                Assert.False(Ekonomi.Module1.g_loggedIn);
                window.Click("toolStripMenuItemLogin");
                var login = window.Find<Ekonomi.LoginBox>("LoginBoxForm");
                window.Activate(login);
                login.textBoxUserName.Text = "eva";
                login.textBoxPassword.Text = "secret";
                login.comboBoxDatabase.SelectedItem = "Ekonomi";
                login.buttonOK.PerformClick();
                                window.Activate(window.Form);
                Assert.True(Ekonomi.Module1.g_loggedIn, string.Join(" | ", MainWindow.Messages));
                Assert.Equal("eva", window.Find<object>("currentUserName"));
            }
        }
    }
}
