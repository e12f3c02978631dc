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

        // File > Settings: a changed value is saved by OK and read back by the main window.
        [Fact]
        public void SettingsAreSavedAndReadBack()
        {
            using (var window = MainWindow.Start())
            {
                window.Click("toolStripMenuItemSettings");
                var settings = window.Find<Form>("SettingsForm");
                window.Activate(settings);
                Control<NumericUpDown>(settings, "numericUpDownMaxDropDown").Value = 12;
                Control<Button>(settings, "buttonOK").PerformClick();
                window.Activate(window.Form);
                Assert.Equal((short)12, window.Find<object>("maxDropDown"));
            }
        }

        // File > Database Settings: a price group's name is stored in the database's Settings.
        [Fact]
        public void DatabaseSettingsAreStored()
        {
            using (var window = MainWindow.Start())
            {
                window.Click("toolStripMenuItemDatabaseSettings");
                var settings = window.Find<Form>("DatabaseSettingsForm");
                window.Activate(settings);
                Control<TextBox>(settings, "textBoxPriceGroup2").Text = "Members";
                Control<Button>(settings, "buttonOK").PerformClick();
                Assert.Equal("Members", window.Scalar("SELECT PriceGroupName2 FROM Settings WHERE Active = 'True'"));
            }
        }

        // Backup > Database Backup: each active backup profile is written to its file.
        [Fact]
        public void BackupProfileWritesItsFile()
        {
            using (var window = MainWindow.Start())
            {
                string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bak");
                window.Insert("BackupProfile", "Active", true, "CopyOnly", false, "ExpireDays", (short)0, "FileName", file, "Format", true, "Name", "Daily", "Type", (short)0,
                    "DateCreated", DateTime.Now, "DateModified", DateTime.Now, "UserCreated", "admin", "UserModified", "admin");
                window.Click("ToolStripMenuItemDatabaseBackup");
                var backup = window.Find<Form>("DatabaseBackupForm");
                window.Activate(backup);
                Control<Button>(backup, "buttonBackup").PerformClick();
                Assert.True(File.Exists(file), string.Join(" | ", MainWindow.Messages));
            }
        }

        // Database > Perform Maintenance: nothing is deleted unless its warning is answered OK
        // (the window's timer closes the warning, which answers Cancel).
        [Fact]
        public void MaintenanceDeletesNothingUnconfirmed()
        {
            using (var window = MainWindow.Start())
            {
                window.Click("ToolStripMenuItemPerformMaintenance");
                var form = window.Find<Form>("DatabaseMaintenanceForm");
                window.Activate(form);
                window.Insert("Country", "Active", false, "Country", "Gone");
                window.Insert("Country", "Active", true, "Country", "Kept");
                Control<CheckBox>(form, "checkBoxDeleteNonActive").Checked = true;
                Control<Button>(form, "buttonOK").PerformClick();
                Assert.Equal(2L, Convert.ToInt64(window.Scalar("SELECT COUNT(*) FROM Country")));
            }
        }

        // Log > Log Text: the log's entries since the chosen date are listed.
        [Fact]
        public void LogTextListsTheLog()
        {
            using (var window = MainWindow.Start())
            {
                window.Insert("Log", "Text", "details", "Title", "Nightly import", "DateCreated", DateTime.Now, "UserCreated", "admin");
                window.Click("ToolStripMenuItemLogText");
                var form = window.Find<Form>("LogListForm");
                window.Activate(form);
                Assert.Equal("Nightly import", Control<ListView>(form, "listViewLogList").Items[0].SubItems[1].Text);
            }
        }

        // Log > Log Transaction: a search lists the logged changes of the database.
        [Fact]
        public void TransactionLogIsSearched()
        {
            using (var window = MainWindow.Start())
            {
                window.Insert("SqlTransactionLog", "DateTime", DateTime.Now, "SqlTransactionType", (short)1, "TableID", 7L, "TableName", "Customer", "UserName", "admin");
                window.Click("ToolStripMenuItemLogTransaction");
                var form = window.Find<Form>("LogTransactionForm");
                window.Activate(form);
                Control<Button>(form, "buttonSearch").PerformClick();
                Assert.Equal("Kund", Control<ListView>(form, "listView").Items[0].SubItems[3].Text);
            }
        }

        // Backup > Fast Backup Perform, then Fast Backup Restore: the database comes back as it was backed up.
        [Fact]
        public void FastBackupIsRestored()
        {
            using (var window = MainWindow.Start())
            {
                window.Insert("Country", "Country", "Before");
                window.Click("toolStripMenuItemFastBackupPerform");
                window.Insert("Country", "Country", "After");
                window.Click("toolStripMenuItemFastBackupRestore");
                Assert.True(1L == Convert.ToInt64(window.Scalar("SELECT COUNT(*) FROM Country")), string.Join(" | ", MainWindow.Messages));
            }
        }
    }
}
