using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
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

        // The ticket tab with a ticket of number 5 chosen, as opening it from the list does.
        static long Ticket(MainWindow window)
        {
            long id = window.Seed("Ticket", "Active", true, "Number", 5L, "Title", "Old");
            typeof(Ekonomi.Form1).GetField("currentMainTicket", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(window.Form, id.ToString());
            window.Find<TabControl>("tabControlMain").SelectedTab = window.Find<TabPage>("tabPageMainTicket");
            return id;
        }

        static T Control<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true)[0];

        static void Raise(Control control, string method)
        {
            control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(EventArgs) }, null).Invoke(control, new object[] { EventArgs.Empty });
            Application.DoEvents();
        }

        // A database whose upgrade from version 119 ran but was not recorded (the start stopped before the version row)
        // is brought to the current version by the next start's check: the tables and columns made before are kept.
        [Fact]
        public void UnrecordedUpgradeIsRecordedAtTheNextStart()
        {
            using (var window = MainWindow.Start())
            {
                window.Scalar("UPDATE DatabaseVersion SET Version = 119");
                object result = typeof(Ekonomi.Form1).GetMethod("CheckDatabaseVersion", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window.Form, null);
                Assert.True("UPDATED".Equals(result), result + "; " + string.Join(" | ", MainWindow.Messages));
                Assert.Equal(133, Convert.ToInt32(window.Scalar("SELECT MAX(Version) FROM DatabaseVersion")));
            }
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

        // The settings file written under a culture with a decimal comma (the program's own culture) is read back
        // under one with a decimal point (the system's at the next start): the pixel density keeps its value, in
        // the main window and in a form that reads the file itself.
        [Fact]
        public void SettingsWrittenWithADecimalCommaAreReadWithAPoint()
        {
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            using (var window = MainWindow.Start())
                try
                {
                    var flags = BindingFlags.NonPublic | BindingFlags.Instance;
                    System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("sv-SE");
                    typeof(Ekonomi.Form1).GetField("floatPixelPerCm", flags).SetValue(window.Form, 37.8f);
                    Assert.True((bool)typeof(Ekonomi.Form1).GetMethod("SaveSettings", flags).Invoke(window.Form, null));
                    System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
                    Assert.True((bool)typeof(Ekonomi.Form1).GetMethod("LoadSettings", flags).Invoke(window.Form, null));
                    Assert.Equal(37.8f, window.Find<object>("floatPixelPerCm"));
                    window.Click("toolStripMenuItemCustomerTemplate");
                    window.Activate(window.Form.CustomerTemplateForm);
                    Assert.Equal(37.8f, typeof(Ekonomi.CustomerTemplate).GetField("floatPixelPerCm", flags).GetValue(window.Form.CustomerTemplateForm));
                }
                finally
                {
                    System.Threading.Thread.CurrentThread.CurrentCulture = culture;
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

        // File > Database Settings: the credit bill increment stepped down from 1 stays 1, as the other increments do.
        [Fact]
        public void CreditBillIncrementStaysAboveZero()
        {
            using (var window = MainWindow.Start())
            {
                window.Click("toolStripMenuItemDatabaseSettings");
                var settings = window.Find<Form>("DatabaseSettingsForm");
                window.Activate(settings);
                Control<NumericUpDown>(settings, "numericUpDownCreditBillNumberIncreament").DownButton();
                Control<TextBox>(settings, "textBoxPriceGroup2").Text = "Members";
                Control<Button>(settings, "buttonOK").PerformClick();
                Assert.Equal("1", window.Scalar("SELECT CreditBillNumberIncrement FROM Settings WHERE Active = 'True'").ToString());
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
                // The backup log is written back with the rows it held, and no blank ones.
                Assert.Equal(0L, Convert.ToInt64(window.Scalar("SELECT COUNT(*) FROM BackupLog WHERE Active = 'True' AND FileName = ''")));
            }
        }
    

        // Tools > Mass Update on the ticket list: the chosen column of every listed ticket gets the new value.
        [Fact]
        public void MassUpdateChangesTheListedTickets()
        {
            using (var window = MainWindow.Start())
            {
                long id = Ticket(window);
                var list = window.Find<ListView>("listViewMainTicket");
                list.Items.Add("5");
                typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
                window.Answer = DialogResult.OK;
                window.Click("ToolStripMenuItemMassUpdate");
                var column = window.Find<Form>("MassUpdateColumnForm");
                window.Activate(column);
                object title = ((Array)column.GetType().GetField("Selection").GetValue(column)).GetValue(169);
                Control<ComboBox>(column, "comboBoxSelection").Text = (string)title.GetType().GetField("Text").GetValue(title);
                Control<Button>(column, "buttonOK").PerformClick();
                var text = window.Find<Form>("MassUpdateStringForm");
                window.Activate(text);
                Control<TextBox>(text, "textBox").Text = "New";
                Control<Button>(text, "buttonOK").PerformClick();
                Assert.True("New" == (string)window.Scalar("SELECT Title FROM Ticket WHERE TicketID = " + id), string.Join(" | ", MainWindow.Messages));
            }
        }

        // Tools > History on the chosen ticket: its saved versions are listed.
        [Fact]
        public void HistoryListsTheChosenTicketsVersions()
        {
            using (var window = MainWindow.Start())
            {
                long id = Ticket(window);
                window.Insert("History", "Active", true, "TableID", id, "TableName", "Ticket", "DateCreated", DateTime.Now, "UserCreated", "admin");
                window.Click("ToolStripMenuItemHistory");
                var form = window.Find<Form>("HistoryForm");
                window.Activate(form);
                Assert.True(1 == Control<ListView>(form, "listViewTable").Items.Count, string.Join(" | ", MainWindow.Messages));
            }
        }

        // Database > Database Row Info on the chosen ticket: its row's columns and values are listed.
        [Fact]
        public void RowInfoListsTheChosenTicket()
        {
            using (var window = MainWindow.Start())
            {
                Ticket(window);
                window.Click("ToolStripMenuItemDatabaseRowInfo");
                var form = window.Find<Form>("DatabaseRowInfoForm");
                window.Activate(form);
                var rows = Control<ListView>(form, "listViewRow").Items;
                Assert.Contains(rows.Cast<ListViewItem>(), r => r.Text == "Title" && r.SubItems[1].Text == "Old");
            }
        }

        // File > Change Password, for a user allowed to: the new password is saved in the users file.
        [Fact]
        public void ChangedPasswordIsSaved()
        {
            using (var window = MainWindow.Start())
            {
                var user = window.Find<object>("loggedInUser");
                user.GetType().GetField("ChangePassword").SetValue(user, true);
                window.Answer = DialogResult.Yes;
                window.Click("ToolStripMenuItemChangePassword");
                var form = window.Find<Form>("ChangePasswordForm");
                Control<TextBox>(form, "textBoxCurrent").Text = "admin";
                Control<TextBox>(form, "textBoxNew1").Text = "Ny-Kod-2027";
                Control<TextBox>(form, "textBoxNew2").Text = "Ny-Kod-2027";
                Control<Button>(form, "buttonOK").PerformClick();
                Assert.True(File.ReadAllText(MainWindow.Directory + "Server/Users.bin").Contains("Ny-Kod-2027"), string.Join(" | ", MainWindow.Messages));
            }
        }

        // Log > Errors: the entries the program wrote to its error log are listed.
        [Fact]
        public void ErrorLogListsTheWrittenEntries()
        {
            using (var window = MainWindow.Start())
            {
                typeof(Ekonomi.Form1).GetMethod("SaveErrorLogEntry", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window.Form, new object[] { DateTime.Now, "Import failed", "disk full" });
                window.Click("ToolStripMenuItemLogError");
                var form = window.Find<Form>("LogErrorForm");
                window.Activate(form);
                // The program's own timers may log entries of theirs beside it.
                Assert.Contains(Control<ListView>(form, "listViewLogList").Items.Cast<ListViewItem>(), item => item.SubItems[1].Text == "Import failed");
            }
        }

        // Backup > Backup Files: the backup a profile wrote is listed and the database restored from it.
        [Fact]
        public void BackupFilesRestoresTheBackup()
        {
            using (var window = MainWindow.Start())
            {
                window.Insert("BackupProfile", "Active", true, "CopyOnly", false, "ExpireDays", (short)0, "FileName", Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bak"), "Format", true, "Name", "Daily", "Type", (short)0,
                    "DateCreated", DateTime.Now, "DateModified", DateTime.Now, "UserCreated", "admin", "UserModified", "admin");
                window.Click("ToolStripMenuItemDatabaseBackup");
                var backup = window.Find<Form>("DatabaseBackupForm");
                window.Activate(backup);
                Control<Button>(backup, "buttonBackup").PerformClick();
                window.Insert("Country", "Active", true, "Country", "After");
                window.Click("ToolStripMenuItemBackupFiles");
                var form = window.Find<Ekonomi.BackupFiles>("BackupFilesForm");
                window.Activate(form);
                var files = Control<ListView>(form, "listViewFile");
                files.Items[0].Selected = true;
                typeof(ListView).GetMethod("OnItemActivate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(files, new object[] { EventArgs.Empty });
                window.Answer = DialogResult.Yes;
                Control<Button>(form, "buttonRestore").PerformClick();
                form.BackupFilesPositionForm.comboBox.SelectedIndex = 0;
                Control<Button>(form.BackupFilesPositionForm, "buttonOK").PerformClick();
                Assert.True(0L == Convert.ToInt64(window.Scalar("SELECT COUNT(*) FROM Country")), string.Join(" | ", MainWindow.Messages));
            }
        }

        // Server > Logged In Users: the user logged in here is listed once the logged-in timer has told the server.
        [Fact]
        public void LoggedInUsersListsThisUser()
        {
            using (var window = MainWindow.Start())
            {
                typeof(Ekonomi.Form1).GetMethod("timerUserLoggedIn_Tick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window.Form, new object[] { null, EventArgs.Empty });
                var worker = window.Find<System.ComponentModel.BackgroundWorker>("backgroundWorkerUserLoggedIn");
                for (int i = 0; i < 100 && worker.IsBusy; i++)
                {
                    System.Threading.Thread.Sleep(50);
                    Application.DoEvents();
                }
                window.Click("ToolStripMenuItemLoggedInUsers");
                var form = window.Find<Form>("LoggedInUsersForm");
                window.Activate(form);
                Assert.Contains(Control<ListView>(form, "listView").Items.Cast<ListViewItem>(), i => i.Text == "admin");
            }
        }

        // Database > Database Edit: a table opened for editing saves the changed row.
        [Fact]
        public void DatabaseEditSavesTheChangedRow()
        {
            using (var window = MainWindow.Start())
            {
                window.Insert("Country", "Active", true, "Country", "Old");
                window.Click("ToolStripMenuItemDatabaseEdit");
                var form = window.Find<Form>("DatabaseEditForm");
                window.Activate(form);
                Control<ComboBox>(form, "comboBoxTables").Text = "Country";
                Control<Button>(form, "buttonEdit").PerformClick();
                var grid = Control<DataGridView>(form, "dataGridView");
                ((System.Data.DataTable)((BindingSource)grid.DataSource).DataSource).Rows[0]["Country"] = "New";
                Control<Button>(form, "buttonSave").PerformClick();
                Assert.True("New" == (string)window.Scalar("SELECT Country FROM Country"), string.Join(" | ", MainWindow.Messages));
            }
        }
    

        // Bill > Credit Bill on the bill list, answered Yes: each listed bill gets its credit bill.
        [Fact]
        public void MassCreditCreditsTheListedBills()
        {
            using (var window = MainWindow.Start())
            {
                long customer = window.Seed("Customer", "Active", true, "CustomerNumber", 1002, "Name", "Bertil AB");
                long bill = window.Seed("Bill", "Active", true, "BillNumber", 1001, "CustomerID", customer, "Billed", true, "Currency", "SEK", "TotalAmount", 250.0);
                // A bill with no active post gets no credit bill, so the bill has one.
                window.Seed("ServicePost", "Active", true, "BillID", bill, "Number", 1, "Amount", 1.0, "Price", 200.0, "VatPercent", 25.0, "Description", "Skruv");
                window.Find<TabControl>("tabControlMain").SelectedTab = window.Find<TabPage>("tabPageMainBill");
                window.Find<ListView>("listViewBill").Items.Add("1001");
                window.Answer = DialogResult.Yes;
                window.Click("toolStripMenuItemCreditBill");
                var form = window.Find<Form>("MassCreditBillForm");
                window.Activate(form);
                Control<Button>(form, "buttonOK").PerformClick();
                Assert.True(1L == Convert.ToInt64(window.Scalar("SELECT COUNT(*) FROM CreditBill")), string.Join(" | ", MainWindow.Messages));
            }
        }
    

        // Log > Log Text, an entry opened: its text is shown (the program logs whole seconds).
        [Fact]
        public void LogTextShowsTheOpenedEntry()
        {
            using (var window = MainWindow.Start())
            {
                window.Insert("Log", "Text", "3 customers read", "Title", "Nightly import", "DateCreated", DateTime.Today.AddHours(DateTime.Now.Hour), "UserCreated", "admin");
                window.Click("ToolStripMenuItemLogText");
                var form = window.Find<Form>("LogListForm");
                window.Activate(form);
                var list = Control<ListView>(form, "listViewLogList");
                list.Items[0].Selected = true;
                typeof(ListView).GetMethod("OnItemActivate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { EventArgs.Empty });
                Assert.True("3 customers read" == Control<TextBox>(form, "textBoxText").Text, string.Join(" | ", MainWindow.Messages));
            }
        }

        // Customer > Color Codes: a new colour code is saved.
        [Fact]
        public void ColorCodeIsSaved()
        {
            using (var window = MainWindow.Start())
            {
                window.Click("toolStripMenuItemSaleColor");
                var form = window.Find<Form>("ColorCodeForm");
                window.Activate(form);
                Control<TextBox>(form, "textBoxName").Text = "VIP";
                Control<Button>(form, "buttonSaveNew").PerformClick();
                Assert.True(1L == Convert.ToInt64(window.Scalar("SELECT COUNT(*) FROM ColorCode WHERE Name = 'VIP'")), string.Join(" | ", MainWindow.Messages));
            }
        }
    

        // Customer List > Settings: a column taken off the shown list is saved and stays off when opened again.
        [Fact]
        public void CustomerListColumnChoiceIsSaved()
        {
            using (var window = MainWindow.Start())
            {
                window.Click("toolStripMenuItemCustomerListSettings");
                var form = window.Find<Form>("CustomerListSettingsForm");
                var shown = Control<ListView>(form, "listViewShown");
                string column = shown.Items[0].Text;
                shown.Items[0].Selected = true;
                typeof(ListView).GetMethod("OnItemActivate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(shown, new object[] { EventArgs.Empty });
                Control<Button>(form, "buttonClose").PerformClick();
                window.Click("toolStripMenuItemCustomerListSettings");
                Assert.Contains(Control<ListView>(form, "listViewNotShown").Items.Cast<ListViewItem>(), i => i.Text == column);
            }
        }
    
        // List > Sum on the order list: the chosen currency's active agreements are summed (100 x 3 less 10 %).
        [Fact]
        public void SumFromListSumsTheListedAgreements()
        {
            using (var window = MainWindow.Start())
            {
                window.Seed("TemplateAgreement", "Active", true, "Currency", "SEK");
                window.Seed("OrderAgreement", "Active", true, "OrderNumber", 17L, "TemplateAgreementID", 1L, "Price", 100.0, "Amount", 3.0, "Discount", 10.0);
                window.Find<ListView>("listViewOrderAgreement").Items.Add("17");
                typeof(Ekonomi.Form1).GetMethod("listViewOrderAgreement_MouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window.Form, new object[] { null, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0) });
                window.Click("ToolStripMenuItemSum");
                var form = window.Find<Ekonomi.SumFromList>("SumFromListForm");
                Assert.True(form.Visible);
                form.comboBoxCurrency.Text = "SEK";
                var texts = new System.Collections.Generic.List<string>();
                // The window's closer stands aside while this one reads the message's text, then closes it.
                var closer = (Timer)typeof(MainWindow).GetField("timer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window);
                closer.Stop();
                var reader = new Timer { Interval = 100 };
                reader.Tick += (s, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.GetType().Name.Contains("MessageBox")).ToList())
                    {
                        texts.AddRange(box.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Where(x => x.FieldType == typeof(string)).Select(x => (string)x.GetValue(box) ?? ""));
                        box.Close();
                    }
                };
                reader.Start();
                form.buttonOK.PerformClick();
                reader.Stop();
                closer.Start();
                Assert.True(texts.Any(t => t.Contains("270")), string.Join(" | ", MainWindow.Messages.Concat(texts)));
            }
        }

        // Backup > Backup To File on a connection that names no database file, as the shipped one (SQL authentication
        // to the server's default database): the database is written to the file chosen in the save dialog.
        [Fact]
        public void BackupToFileWritesTheChosenFile()
        {
            using (var window = MainWindow.Start())
            {
                int port = SqlServerStandIn.Start(window.Database, out System.Diagnostics.Process server);
                try
                {
                    object connection = window.Find<object>("databaseConnection2");
                    connection.GetType().GetField("FileName").SetValue(connection, "");
                    connection.GetType().GetField("DataSource").SetValue(connection, "127.0.0.1," + port);
                    string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".bak");
                    var save = window.Find<SaveFileDialog>("saveFileDialog");
                    using (MainWindow.Choose(save, file))
                        window.Click("ToolStripMenuItemBackupToFile");
                    Assert.True(File.Exists(file), string.Join(" | ", MainWindow.Messages));
                }
                finally { server.Kill(); }
            }
        }

        // Error Report: the menu shows the form; closing it only hides it, so the menu shows the same form again.
        [Fact]
        public void ErrorReportOpensAgainAfterClosing()
        {
            using (var window = MainWindow.Start())
            {
                window.Click("toolStripMenuItemErrorReport");
                var form = window.Find<Form>("ErrorReportForm");
                Assert.True(form.Visible);
                form.Close();
                window.Click("toolStripMenuItemErrorReport");
                Assert.True(form.Visible && !form.IsDisposed);
            }
        }
}
}
