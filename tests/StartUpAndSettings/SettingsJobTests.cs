using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.StartUpAndSettings
{
    /// <summary>
    /// The settings forms' file and folder choices, the users' database connections and backup plans,
    /// and the main window's menus and wait window, each from the program's start.
    /// </summary>
    public class SettingsJobTests
    {
        const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Instance;

        static void Click(Form form, string name)
        {
            MainWindow.Control<Button>(form, name).PerformClick();
            Application.DoEvents();
        }

        // Answers the file or folder dialog (a field of the form) with the path, as a user does.
        static Timer Answer(Form owner, string dialogField, string path)
        {
            var dialog = owner.GetType().GetField(dialogField, Any).GetValue(owner);
            return dialog is FolderBrowserDialog folder ? MainWindow.Choose(folder, path) : MainWindow.Choose((FileDialog)dialog, path);
        }

        static string Said => string.Join(" | ", MainWindow.Messages);

        // The users file as strings, in the order UserSettings writes them.
        static string[] UsersFile()
        {
            using (var reader = new BinaryReader(File.OpenRead(MainWindow.Directory + "Server/Users.bin")))
                return Enumerable.Range(0, int.MaxValue).TakeWhile(i => reader.BaseStream.Position < reader.BaseStream.Length).Select(i => reader.ReadString()).ToArray();
        }

        static void Leave(Control box, string text)
        {
            box.Text = text;
            typeof(Control).GetMethod("OnLeave", Any).Invoke(box, new object[] { EventArgs.Empty });
            Application.DoEvents();
        }

        static void Choose(ListView list, string text)
        {
            list.SelectedItems.Clear();
            list.Items.Cast<ListViewItem>().Single(i => i.Text == text).Selected = true;
            list.GetType().GetMethod("OnMouseClick", Any).Invoke(list, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0) });
            Application.DoEvents();
        }

        static Form OpenUsers(MainWindow window, string tab)
        {
            window.Click("ToolStripMenuItemServerOpen");
            var users = window.Find<Form>("UserSettingsForm");
            window.Activate(users);
            MainWindow.Control<TabControl>(users, "tabControlMain").SelectedTab = MainWindow.Control<TabPage>(users, tab);
            Application.DoEvents();
            return users;
        }

        // Server > Open, Database tab: a new connection is named; a database file is imported; the chosen
        // connection's file is changed with Open and its user instance set, which stays when another is chosen;
        // one is deleted. OK saves the list.
        [Fact]
        public void DatabaseConnectionsAreAddedChangedAndDeleted()
        {
            using (var window = MainWindow.Start())
            {
                string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
                string first = Path.Combine(folder, "first.mdf"), second = Path.Combine(folder, "second.mdf");
                File.WriteAllText(first, "");
                File.WriteAllText(second, "");
                var users = OpenUsers(window, "tabPageDatabase");
                var list = MainWindow.Control<ListView>(users, "listViewDatabase");
                var name = MainWindow.Control<TextBox>(users, "textBoxDatabaseName");
                var file = MainWindow.Control<TextBox>(users, "textBoxDatabaseFileName");
                using (Answer(users, "saveFileDialog", Path.Combine(folder, "new.mdf")))
                    Click(users, "buttonDatabaseNew");
                Assert.True("--Ny--" == name.Text, Said);
                Assert.Equal(Path.Combine(folder, "new.mdf"), file.Text);
                Leave(name, "Second");
                using (Answer(users, "openFileDialog", first))
                    Click(users, "buttonDatabaseImport");
                Assert.Equal(first, file.Text);
                Leave(name, "Third");
                Choose(list, "Second");
                using (Answer(users, "openFileDialog", second))
                    Click(users, "buttonDatabaseOpen");
                Assert.Equal(second, file.Text);
                MainWindow.Control<CheckBox>(users, "checkBoxDatabaseUserInstance").Checked = true;
                Choose(list, "Ekonomi");
                Assert.Equal(window.Database, file.Text);
                Choose(list, "Third");
                Click(users, "buttonDatabaseDelete");
                Assert.Equal(new[] { "Ekonomi", "Second" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
                Choose(list, "Second");
                Assert.True(MainWindow.Control<CheckBox>(users, "checkBoxDatabaseUserInstance").Checked);
                Click(users, "buttonOK");
                var saved = UsersFile();
                int at = Array.IndexOf(saved, "Second");
                Assert.True(at > 0 && saved[at + 1] == second && saved[at + 4] == "True", string.Join(",", saved));
                Assert.DoesNotContain("Third", saved);
            }
        }

        // Server > Open, Backup tab: the plan's folder is chosen with Open, its database part switched on and the
        // connection, frequency and message chosen; a user taken off the backup is added again; a new plan is deleted. OK saves them.
        [Fact]
        public void BackupPlanFolderUsersAndDeleteAreSaved()
        {
            using (var window = MainWindow.Start())
            {
                string folder = Path.GetTempPath().TrimEnd('/');
                var users = OpenUsers(window, "tabPageBackup");
                var plans = MainWindow.Control<ListView>(users, "listViewBackup");
                Choose(plans, "Ekonomi");
                using (Answer(users, "folderBrowserDialog", folder))
                    Click(users, "buttonBackupOpen");
                Assert.True(folder == MainWindow.Control<TextBox>(users, "textBoxBackupFolder").Text, Said);
                var database = MainWindow.Control<CheckBox>(users, "checkBoxBackupDatabase");
                var connection = MainWindow.Control<ComboBox>(users, "comboBoxBackupDatabase");
                database.Checked = false;
                Assert.False(connection.Enabled);
                database.Checked = true;
                Assert.True(connection.Enabled);
                foreach (var choice in new[] { Tuple.Create("comboBoxBackupDatabase", 1), Tuple.Create("comboBoxBackupFrequency", 2), Tuple.Create("comboBoxBackupMessage", 1) })
                {
                    var box = MainWindow.Control<ComboBox>(users, choice.Item1);
                    box.SelectedIndex = choice.Item2;
                    box.GetType().GetMethod("OnSelectionChangeCommitted", Any).Invoke(box, new object[] { EventArgs.Empty });
                }
                MainWindow.Control<CheckBox>(users, "checkBoxBackupOverwrite").Checked = true;
                var added = MainWindow.Control<ListView>(users, "listViewBackupUserAdded");
                var removed = MainWindow.Control<ListView>(users, "listViewBackupUserRemoved");
                added.Items[0].Selected = true;
                Click(users, "buttonBackupUserRemove");
                removed.Items.Cast<ListViewItem>().Single(i => i.Text == "admin").Selected = true;
                Click(users, "buttonBackupUserAdd");
                Assert.Contains(added.Items.Cast<ListViewItem>(), i => i.Text == "admin");
                Click(users, "buttonBackupNew");
                Assert.Equal(2, plans.Items.Count);
                Click(users, "buttonBackupDelete");
                Assert.Equal(new[] { "Ekonomi" }, plans.Items.Cast<ListViewItem>().Select(i => i.Text));
                Click(users, "buttonOK");
                var saved = UsersFile();
                Assert.True(saved.Length > 4 && saved[saved.Length - 9] == "Ekonomi" && saved[saved.Length - 8] == folder, string.Join(",", saved));
                Assert.Equal(new[] { "2", "True", "1", "True", "True", "True", "0" }, saved.Skip(saved.Length - 7));
            }
        }

        // Server > Open: with the backup plan on the second connection, deleting the first one keeps the plan on
        // the same connection, now the first, and the form shows it.
        [Fact]
        public void BackupKeepsItsConnectionWhenAnEarlierOneIsDeleted()
        {
            using (var window = MainWindow.Start())
            {
                var users = OpenUsers(window, "tabPageDatabase");
                using (Answer(users, "saveFileDialog", Path.Combine(Path.GetTempPath(), "second.mdf")))
                    Click(users, "buttonDatabaseNew");
                Leave(MainWindow.Control<TextBox>(users, "textBoxDatabaseName"), "Second");
                var connection = MainWindow.Control<ComboBox>(users, "comboBoxBackupDatabase");
                connection.SelectedIndex = 2;
                connection.GetType().GetMethod("OnSelectionChangeCommitted", Any).Invoke(connection, new object[] { EventArgs.Empty });
                Choose(MainWindow.Control<ListView>(users, "listViewDatabase"), "Ekonomi");
                Click(users, "buttonDatabaseDelete");
                Assert.Equal("Second", connection.Text);
                Click(users, "buttonOK");
                Assert.Equal("0", UsersFile().Last());
            }
        }

        // A button on a tab page is clicked as a user does: its page is chosen first.
        static void ClickOnItsPage(Form form, string name)
        {
            var button = MainWindow.Control<Button>(form, name);
            for (Control c = button; c != null; c = c.Parent)
                if (c is TabPage page) ((TabControl)page.Parent).SelectedTab = page;
            Application.DoEvents();
            button.PerformClick();
            Application.DoEvents();
        }

        // File > Settings: the folder chosen with each Browse button (the bills', reminders', credit bills', documents',
        // offers', text documents' and the e-mail pickup folder) is saved by OK and read by the main window.
        [Fact]
        public void ChosenFoldersAreSavedAndReadBack()
        {
            using (var window = MainWindow.Start())
            {
                var folders = new[] { "Bill", "BillRemind", "CreditBill", "DocumentCustomer", "DocumentAgreement", "DocumentCancel", "Offer" }
                    .ToDictionary(k => "buttonSaveFile" + k, k => "saveFilePath" + k);
                folders["buttonEmailPickupDirectoryLocation"] = "emailPickupDirectoryLocation";
                folders["buttonTextDocumentPath"] = "saveFilePathTextDocument";
                string root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
                window.Click("toolStripMenuItemSettings");
                var settings = window.Find<Form>("SettingsForm");
                window.Activate(settings);
                foreach (var button in folders.Keys)
                    using (Answer(settings, "folderBrowserDialog", Directory.CreateDirectory(Path.Combine(root, button)).FullName))
                        ClickOnItsPage(settings, button);
                Click(settings, "buttonOK");
                window.Activate(window.Form);
                foreach (var pair in folders)
                    Assert.True(Path.Combine(root, pair.Key) == window.Find<string>(pair.Value), pair.Value + ": " + window.Find<string>(pair.Value) + Said);
            }
        }

        // File > Database Settings: a check box set by the program leaves OK as it is; the note and customer file
        // folders chosen with Browse are stored by OK in the database's settings.
        [Fact]
        public void BrowsedFileFoldersAreStored()
        {
            using (var window = MainWindow.Start())
            {
                string notes = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
                string customers = Directory.CreateDirectory(Path.Combine(notes, "customers")).FullName;
                window.Click("toolStripMenuItemDatabaseSettings");
                var form = window.Find<Form>("DatabaseSettingsForm");
                window.Activate(form);
                var ok = MainWindow.Control<Button>(form, "buttonOK");
                var remind = MainWindow.Control<CheckBox>(form, "checkBoxBillRemind");
                remind.Checked = !remind.Checked;
                Assert.False(ok.Enabled);
                using (Answer(form, "folderBrowserDialog", notes))
                    ClickOnItsPage(form, "buttonNoteFileBrowse");
                Assert.True(ok.Enabled, Said);
                using (Answer(form, "folderBrowserDialog", customers))
                    ClickOnItsPage(form, "buttonCustomerFileBrowse");
                Assert.Equal(customers, MainWindow.Control<TextBox>(form, "textBoxCustomerFileFolder").Text);
                Click(form, "buttonOK");
                Assert.Equal(notes, window.Scalar("SELECT NoteFileFolder FROM Settings WHERE Active = 'True'"));
                Assert.Equal(customers, window.Scalar("SELECT CustomerFileFolder FROM Settings WHERE Active = 'True'"));
            }
        }

        // Pumps the window's messages until the condition holds or the time is up.
        static bool Until(Func<bool> done, int milliseconds)
        {
            for (var end = DateTime.Now.AddMilliseconds(milliseconds); !done() && DateTime.Now < end; System.Threading.Thread.Sleep(20))
                Application.DoEvents();
            return done();
        }

        // Customer, Mobile Open: the wait window shows the waiting text with its dots counting and a pale pulse; when
        // the device takes the command it turns green and goes. A click on it ends the wait at once; closed, it is only
        // hidden, and the next command shows it again.
        [Fact]
        public void WaitWindowFollowsTheQueuedCommand()
        {
            using (var window = MainWindow.Start())
            {
                Tests.Form1.CustomerTests.CreateCustomer(window, "Nils Holm");
                var pending = window.Find<Ekonomi.Pending>("PendingForm");
                var worker = window.Find<System.ComponentModel.BackgroundWorker>("backgroundWorkerPendingCommand");
                var label = MainWindow.Control<Label>(pending, "labelMessage");
                Action consume = () =>
                {
                    window.Scalar("UPDATE Command SET Active = 'False'");
                    Assert.True(Until(() => !worker.IsBusy, 5000));
                };
                // The sales tab holds these; unlicensed it is disabled, and the job runs behind that check.
                window.Find<TabPage>("tabPageCustomerSale").Enabled = true;
                window.Find<TabControl>("tabControlCustomerExpanded").SelectedTab = window.Find<TabPage>("tabPageCustomerSale");
                window.Click("buttonCustomerMobileOpen");
                Assert.True(pending.Visible && label.Text == "Väntar.", label.Text + Said);
                Assert.True(Until(() => label.Text == "Väntar.." && pending.BackColor.B < 255, 2000), label.Text + " " + pending.BackColor);
                window.Scalar("UPDATE Command SET Active = 'False'");
                bool green = false;
                Assert.True(Until(() => (green |= pending.BackColor.G > pending.BackColor.R + 50) && !pending.Visible, 5000), pending.BackColor.ToString());
                window.Click("buttonCustomerMobileOpen");
                Assert.True(pending.Visible);
                pending.GetType().GetMethod("OnMouseClick", Any).Invoke(pending, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0) });
                Assert.False(pending.Visible);
                consume();
                window.Click("buttonCustomerMobileOpen");
                pending.Close();
                Application.DoEvents();
                Assert.False(pending.Visible || pending.IsDisposed);
                consume();
                window.Click("buttonCustomerMobileOpen");
                Assert.True(pending.Visible, Said);
                consume();
            }
        }

        // File > File Settings shows the application files window (Language: Form1.MenuJobTests).
        [Fact]
        public void FileSettingsMenu()
        {
            using (var window = MainWindow.Start())
            {
                window.Click("toolStripMenuItemFileSettings");
                Assert.True(window.Find<Form>("ApplicationFilesForm").Visible, Said);
            }
        }

        // Server > Open: a new user whose bill reading is set to none is saved so; logged in, the user's bill searches
        // are shut. Show password shows the typed password.
        [Fact]
        public void AccessLevelIsSavedAndShutsTheBillSearch()
        {
            using (var window = MainWindow.Start())
            {
                var users = OpenUsers(window, "tabPageUser");
                Click(users, "buttonNew");
                Leave(MainWindow.Control<TextBox>(users, "textBoxUserName"), "eva");
                var password = MainWindow.Control<TextBox>(users, "textBoxPassword");
                Leave(password, "secret");
                MainWindow.Control<CheckBox>(users, "checkBoxPassword").Checked = true;
                Assert.False(password.UseSystemPasswordChar);
                var read = MainWindow.Control<ComboBox>(users, "comboBoxBillRead");
                read.SelectedIndex = 0;
                read.GetType().GetMethod("OnSelectionChangeCommitted", Any).Invoke(read, new object[] { EventArgs.Empty });
                Click(users, "buttonOK");
                users.Close();
                Assert.True(window.Find<Button>("buttonBillSearch").Enabled);
                window.Click("toolStripMenuItemLogout");
                window.Click("toolStripMenuItemLogin");
                var login = window.Find<Ekonomi.LoginBox>("LoginBoxForm");
                window.Activate(login);
                login.textBoxUserName.Text = "eva";
                login.textBoxPassword.Text = "secret";
                login.comboBoxDatabase.SelectedItem = "Ekonomi";
                login.buttonOK.PerformClick();
                window.Activate(window.Form);
                Assert.True("eva" == window.Find<object>("currentUserName") as string, Said);
                Assert.False(window.Find<Button>("buttonBillSearch").Enabled || window.Find<Button>("buttonCreditBillSearch").Enabled);
            }
        }

        // File > Settings: unmarking new rows automatically and after some days exclude each other, and the days
        // can be chosen only with the latter; automatic advanced search off takes its opening of the form with it.
        // OK hands what is left on to the main window.
        [Fact]
        public void UnmarkAndAdvancedSearchChoicesExcludeEachOther()
        {
            using (var window = MainWindow.Start())
            {
                window.Click("toolStripMenuItemSettings");
                var settings = window.Find<Form>("SettingsForm");
                window.Activate(settings);
                CheckBox Box(string name) => MainWindow.Control<CheckBox>(settings, name);
                Box("checkBoxUnmarkNewDays").Checked = true;
                Assert.True(MainWindow.Control<ComboBox>(settings, "comboBoxUnmarkNewDays").Enabled);
                Box("checkBoxUnmarkNewAuto").Checked = true;
                Assert.False(Box("checkBoxUnmarkNewDays").Checked || MainWindow.Control<ComboBox>(settings, "comboBoxUnmarkNewDays").Enabled);
                Assert.True(Box("checkBoxUnmarkNewAuto").Checked);
                Box("checkBoxAdvancedSearchAuto").Checked = true;
                Box("checkBoxAdvancedSearchOpenForm").Checked = true;
                Box("checkBoxAdvancedSearchAuto").Checked = false;
                Assert.False(Box("checkBoxAdvancedSearchOpenForm").Checked);
                Click(settings, "buttonOK");
                window.Activate(window.Form);
                Assert.Equal(new object[] { true, false, false, false },
                    new[] { "boolUnmarkNewAuto", "boolUnmarkNewDays", "boolAdvancedSearchAuto", "boolAdvancedSearchOpen" }.Select(f => window.Find<object>(f)));
            }
        }

        // File > Settings: the paper format's pixel width and height boxes and the pixels-per-cm box, emptied and
        // left, keep the stored size and resolution (shown again) instead of ending in a conversion error.
        [Fact]
        public void EmptiedPixelBoxesKeepThePaperFormat()
        {
            using (var window = MainWindow.Start())
            {
                window.Click("toolStripMenuItemSettings");
                var settings = window.Find<Form>("SettingsForm");
                window.Activate(settings);
                var names = new[] { "maskedTextBoxPaperFormatWidth", "maskedTextBoxPaperFormatHeight", "maskedTextBoxPrintPixelPerCm" };
                var shown = names.Select(n => MainWindow.Control<MaskedTextBox>(settings, n).Text).ToList();
                foreach (var name in names) Leave(MainWindow.Control<MaskedTextBox>(settings, name), "");
                Assert.Equal(shown, names.Select(n => MainWindow.Control<MaskedTextBox>(settings, n).Text));
            }
        }
    }
}
