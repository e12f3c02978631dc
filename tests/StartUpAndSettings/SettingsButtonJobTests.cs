/*
 * Exercises settings-form buttons through the main window that MainWindow.Start opens: user copy
 * and delete, backup plans, colour codes, list colours, paper formats, database settings, phone
 * picking, process buttons, shown lists, the update download and the administrator role. The
 * helpers raise a control's protected On… methods by reflection and pump messages after each
 * action, so handlers finish before the asserts. Results are checked in the database, in files
 * under MainWindow.Directory, or in the main window's fields read with Find.
 */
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
    /// The settings forms' buttons that the other tests leave: users copied and deleted, backup plans,
    /// colour codes, list colours and paper formats, each from the main window's menus.
    /// </summary>
    public class SettingsButtonJobTests
    {
        /// <summary>
        /// Looks up the On… overload that takes exactly one EventArgs, on the runtime type, so
        /// subclasses' overrides run and other overloads are not picked.
        /// </summary>
        static void Raise(Control control, string method)
        {
            control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(EventArgs) }, null).Invoke(control, new object[] { EventArgs.Empty });
            Application.DoEvents();
        }

        /// <summary>
        /// Text is set and then Leave is raised, as tabbing away would do, so handlers bound to
        /// Leave see the new text.
        /// </summary>
        static void Type(Form form, string name, string text)
        {
            var box = MainWindow.Control<Control>(form, name);
            box.Text = text;
            Raise(box, "OnLeave");
        }

        static void Click(Form form, string name)
        {
            MainWindow.Control<Button>(form, name).PerformClick();
            Application.DoEvents();
        }

        // Server > Open: a new user is copied, the copy deleted, a backup plan added; OK saves them all.
        [Fact]
        public void UserCopyDeleteAndBackupPlanAreSaved()
        {
            using (var window = MainWindow.Start())
            {
                window.Click("ToolStripMenuItemServerOpen");
                var users = window.Find<Form>("UserSettingsForm");
                window.Activate(users);
                Click(users, "buttonNew");
                // The typed name is copied, and the copy is listed under the "Kopia av " prefix
                // before Delete removes it again.
                Type(users, "textBoxUserName", "eva");
                Click(users, "buttonCopy");
                Assert.Contains(MainWindow.Control<ListView>(users, "listViewUser").Items.Cast<ListViewItem>(), i => i.Text == "Kopia av eva");
                Click(users, "buttonDelete");
                MainWindow.Control<TabControl>(users, "tabControlMain").SelectedTab = MainWindow.Control<TabPage>(users, "tabPageBackup");
                Click(users, "buttonBackupNew");
                Type(users, "textBoxBackupName", "Weekly");
                var added = MainWindow.Control<ListView>(users, "listViewBackupUserAdded");
                // Single throws unless exactly one item is "admin"; once removed, admin must
                // appear in the removed list.
                added.Items.Cast<ListViewItem>().Single(i => i.Text == "admin").Selected = true;
                Click(users, "buttonBackupUserRemove");
                Assert.Contains(MainWindow.Control<ListView>(users, "listViewBackupUserRemoved").Items.Cast<ListViewItem>(), i => i.Text == "admin");
                Assert.Equal(2, MainWindow.Control<ListView>(users, "listViewBackup").Items.Count);
                Click(users, "buttonOK");
                // Strings written with BinaryWriter are UTF-8 after a length prefix, so plain
                // names show up as substrings of the text.
                string file = File.ReadAllText(MainWindow.Directory + "Server/Users.bin");
                Assert.True(file.Contains("eva") && !file.Contains("Kopia av") && file.Contains("Weekly"), string.Join(" | ", MainWindow.Messages));
            }
        }

        // Server > Open, Backup: a plan that overwrites its old backup copies the database again when run twice.
        [Fact]
        public void BackupThatOverwritesRunsTwice()
        {
            using (var window = MainWindow.Start())
            {
                window.Click("ToolStripMenuItemServerOpen");
                var users = window.Find<Form>("UserSettingsForm");
                window.Activate(users);
                MainWindow.Control<TabControl>(users, "tabControlMain").SelectedTab = MainWindow.Control<TabPage>(users, "tabPageBackup");
                Type(users, "textBoxBackupFolder", MainWindow.Directory + "Temp");
                MainWindow.Control<CheckBox>(users, "checkBoxBackupOverwrite").Checked = true;
                // Run twice with overwrite ticked: the second run must also succeed and leave a
                // copy named like the database file in Temp.
                Click(users, "buttonBackup");
                Click(users, "buttonBackup");
                Assert.True(File.Exists(MainWindow.Directory + "Temp/" + Path.GetFileName(window.Database)));
            }
        }

        // Customer > Color Codes: a saved code is opened from the list, renamed and saved, then deleted (made inactive).
        [Fact]
        public void ColorCodeIsChangedAndDeleted()
        {
            using (var window = MainWindow.Start())
            {
                window.Click("toolStripMenuItemSaleColor");
                var form = window.Find<Form>("ColorCodeForm");
                window.Activate(form);
                MainWindow.Control<TextBox>(form, "textBoxName").Text = "VIP";
                Click(form, "buttonSaveNew");
                var list = MainWindow.Control<ListView>(form, "listViewColorCode");
                list.Items.Cast<ListViewItem>().Single(i => i.Text == "VIP").Selected = true;
                Raise(list, "OnItemActivate");
                MainWindow.Control<TextBox>(form, "textBoxName").Text = "Gold";
                Click(form, "buttonSaveChanges");
                Assert.True("Gold" == (string)window.Scalar("SELECT Name FROM ColorCode"), string.Join(" | ", MainWindow.Messages));
                Assert.Contains(list.Items.Cast<ListViewItem>(), i => i.Text == "Gold");
                // Answer is set to Yes before Delete; the row must then be inactive, not removed,
                // and gone from the list.
                window.Answer = DialogResult.Yes;
                Click(form, "buttonDelete");
                Assert.Equal(false, window.Scalar("SELECT Active FROM ColorCode"));
                Assert.DoesNotContain(list.Items.Cast<ListViewItem>(), i => i.Text == "Gold");
            }
        }

        // Customer List > Colours: a column's colour chosen in the colour dialog is saved when the form closes and
        // shown when it is opened again; No Colour makes it white again.
        [Fact]
        public void CustomerListColumnColourIsSaved()
        {
            using (var window = MainWindow.Start())
            {
                // The same form instance is reused across both rounds: once to set a colour, once
                // to clear it.
                var form = window.Find<Ekonomi.CustomerListColorSettings>("CustomerListColorSettingsForm");
                for (int round = 0; round < 2; round++)
                {
                    window.Click("ToolStripMenuItemCustomerListSettingsColors");
                    form.listView.Items[0].Selected = true;
                    Raise(form.listView, "OnItemActivate");
                    if (round == 0)
                    {
                        // FromArgb(255, 255, 0) is opaque yellow, 0xFFFFFF00, which is -256 as an
                        // Int32; No Colour gives white, 0xFFFFFFFF, which is -1.
                        using (MainWindow.Choose(form.colorDialog, System.Drawing.Color.FromArgb(255, 255, 0)))
                            form.buttonChange.PerformClick();
                    }
                    else
                    {
                        Assert.Equal(-256, form.textBoxHeaderText.BackColor.ToArgb());
                        form.buttonNoColor.PerformClick();
                    }
                    Assert.Equal(round == 0 ? -256 : -1, form.textBoxHeaderText.BackColor.ToArgb());
                    form.Close();
                    Application.DoEvents();
                    // Main3.frm is read after Close has saved it: one string is skipped, the next
                    // gives a count, and each colour follows as four strings.
                    using (var reader = new BinaryReader(File.OpenRead(MainWindow.Directory + "Form/Main3.frm")))
                    {
                        reader.ReadString();
                        var colours = Enumerable.Range(0, int.Parse(reader.ReadString())).Select(i => string.Join(",", reader.ReadString(), reader.ReadString(), reader.ReadString(), reader.ReadString())).ToList();
                        // The chosen colour's values 255,255,255,0 must be present after round 0
                        // and gone after No Colour.
                        Assert.Equal(round == 0, colours.Contains("255,255,255,0"));
                    }
                }
            }
        }

        // File > Settings, Print: a new paper format is named, sized and saved by OK; chosen again and deleted, it is gone.
        [Fact]
        public void PaperFormatIsAddedAndDeleted()
        {
            using (var window = MainWindow.Start())
            {
                var settings = window.Find<Form>("SettingsForm");
                // Re-reads the main window's documentSize array on every call and keeps the
                // entries named "Label".
                Func<object[]> sizes = () => ((Array)window.Find<object>("documentSize")).Cast<object>().Where(d => (string)d.GetType().GetField("Name").GetValue(d) == "Label").ToArray();
                for (int round = 0; round < 2; round++)
                {
                    window.Click("toolStripMenuItemSettings");
                    window.Activate(settings);
                    MainWindow.Control<TabControl>(settings, "tabControlMain").SelectedTab = MainWindow.Control<TabPage>(settings, "tabPagePrint");
                    Application.DoEvents();
                    if (round == 0)
                    {
                        Click(settings, "buttonPaperFormatNew");
                        Type(settings, "textBoxPaperFormatName", "Label");
                        Type(settings, "textBoxPaperFormatWidthCm", "10");
                    }
                    else
                    {
                        var list = MainWindow.Control<ListView>(settings, "listViewPaperFormat");
                        list.Items.Cast<ListViewItem>().Single(i => i.Text == "Label").Selected = true;
                        // A left click at (1, 1) is raised on the list so its click handler loads
                        // the selected format before Delete.
                        list.GetType().GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0) });
                        Click(settings, "buttonPaperFormatDelete");
                    }
                    Click(settings, "buttonOK");
                    window.Activate(window.Form);
                    Assert.Equal(round == 0 ? 1 : 0, sizes().Length);
                    // The width typed as "10" must be stored as X, compared to 3 decimal places.
                    if (round == 0) Assert.Equal(10.0, Convert.ToDouble(sizes()[0].GetType().GetField("X").GetValue(sizes()[0])), 3);
                }
            }
        }

        // File > Database Settings: what OK stored is shown when the form is opened again; Cancel stores nothing.
        [Fact]
        public void DatabaseSettingsAreShownAgainAndCancelStoresNothing()
        {
            using (var window = MainWindow.Start())
            {
                var form = window.Find<Form>("DatabaseSettingsForm");
                window.Click("toolStripMenuItemDatabaseSettings");
                window.Activate(form);
                // The box is kept so its text can be changed later, while the form is still open,
                // before Cancel.
                var group = MainWindow.Control<TextBox>(form, "textBoxPriceGroup2");
                group.Text = "Guests";
                MainWindow.Control<TextBox>(form, "textBoxBillNumberMin").Text = "5000";
                MainWindow.Control<CheckBox>(form, "checkBoxOrderNumberSeparate").Checked = true;
                MainWindow.Control<NumericUpDown>(form, "numericUpDownBillRemindMax").Value = 4;
                MainWindow.Control<RadioButton>(form, "radioButtonNoteFileFolder").Checked = true;
                Click(form, "buttonOK");
                window.Click("toolStripMenuItemDatabaseSettings");
                window.Activate(form);
                Assert.Equal("5000", MainWindow.Control<TextBox>(form, "textBoxBillNumberMin").Text);
                // Ticking the separate order number must also enable the fee number minimum, as
                // the form reopened shows.
                Assert.True(MainWindow.Control<CheckBox>(form, "checkBoxOrderNumberSeparate").Checked && MainWindow.Control<TextBox>(form, "textBoxFeeNumberMin").Enabled);
                Assert.Equal(4, MainWindow.Control<NumericUpDown>(form, "numericUpDownBillRemindMax").Value);
                Assert.True(MainWindow.Control<RadioButton>(form, "radioButtonNoteFileFolder").Checked, string.Join(" | ", MainWindow.Messages));
                group.Text = "Members";
                Click(form, "buttonCancel");
                // Cancel after typing "Members" leaves "Guests", which OK stored, in the active
                // Settings row.
                Assert.Equal("Guests", window.Scalar("SELECT PriceGroupName2 FROM Settings WHERE Active = 'True'"));
            }
        }

        // Customer, Mobile SMS with two numbers in the phone field: the picker lists both, and the one chosen there
        // is queued as the mobile command; the picker closes.
        [Fact]
        public void PickedPhoneNumberIsQueued()
        {
            using (var window = MainWindow.Start())
            {
                Tests.Form1.CustomerTests.CreateCustomer(window, "Nils Holm");
                window.Find<TextBox>("textBoxCustomerPhone").Text = "0701234567;0709876543";
                // The sales tab holds these; unlicensed it is disabled, and the job runs behind that check.
                window.Find<TabPage>("tabPageCustomerSale").Enabled = true;
                window.Find<TabControl>("tabControlCustomerExpanded").SelectedTab = window.Find<TabPage>("tabPageCustomerSale");
                window.Click("buttonCustomerMobileSms");
                var picker = window.Find<Ekonomi.ListViewPicker>("ListViewPickerForm");
                Assert.True(picker.Visible && picker.listView.Items.Count == 2, string.Join(" | ", MainWindow.Messages));
                picker.listView.Items[1].Selected = true;
                Raise(picker.listView, "OnItemActivate");
                // The second number, picked in the list, is queued with the "sms:" prefix.
                Assert.Equal("sms:0709876543", window.Scalar("SELECT CommandString FROM Command"));
                Assert.False(picker.Visible);
                // The device takes the command, so the wait for it ends.
                window.Scalar("UPDATE Command SET Active = 'False'");
            }
        }

        // Tools > Process Buttons: button 1 set up with its text, program and arguments is saved by OK and shown on the
        // customer tab; clicking it runs the program with the loaded customer's number put in.
        [Fact]
        public void ProcessButtonRunsItsProgram()
        {
            using (var window = MainWindow.Start())
            {
                // A unique temp path; the button's arguments add "-%NUMBER%" to it, and the
                // customer's number replaces that placeholder.
                string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
                Tests.Form1.CustomerTests.CreateCustomer(window, "Nils Holm");
                window.Click("toolStripMenuItemProcessButtons");
                var form = window.Find<Form>("ProcessButtonsForm");
                window.Activate(form);
                MainWindow.Control<CheckBox>(form, "checkBoxButton1").Checked = true;
                MainWindow.Control<TextBox>(form, "textBoxText1").Text = "Mark";
                MainWindow.Control<TextBox>(form, "textBoxProcess1").Text = "touch";
                MainWindow.Control<TextBox>(form, "textBoxCommand1").Text = file + "-%NUMBER%";
                Click(form, "buttonOK");
                window.Activate(window.Form);
                var button = window.Find<Button>("buttonScript1");
                Assert.True(button.Visible && button.Text == "Mark", string.Join(" | ", MainWindow.Messages));
                window.Click("buttonScript1");
                // The program runs in its own process, so the test polls up to 50 × 100 ms, 5 s,
                // for the file named with number 1001.
                for (int i = 0; i < 50 && !File.Exists(file + "-1001"); i++) System.Threading.Thread.Sleep(100);
                Assert.True(File.Exists(file + "-1001"), string.Join(" | ", MainWindow.Messages));
                File.Delete(file + "-1001");
            }
        }

        // List > Show on the ticket list: the list opens in a window of its own; a row activated there opens that
        // ticket in the main window.
        [Fact]
        public void ShownListOpensTheActivatedTicket()
        {
            using (var window = MainWindow.Start())
            {
                long customer = window.Seed("Customer", "Active", true, "CustomerNumber", 1002, "Name", "Bertil AB");
                long id = window.Seed("Ticket", "Active", true, "Number", 5L, "Title", "Printer", "CustomerID", customer);
                window.Find<TabControl>("tabControlMain").SelectedTab = window.Find<TabPage>("tabPageMainTicket");
                var list = window.Find<ListView>("listViewMainTicket");
                // A row for ticket 5 is added and a left mouse-down raised on the ticket list
                // before switching to the customer tab and choosing Show.
                list.Items.Add("5");
                typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
                window.Find<TabControl>("tabControlMain").SelectedTab = window.Find<TabPage>("tabPageMainCustomer");
                window.Click("ToolStripMenuItemShow");
                // The main window keeps these forms in an array; its first one is taken.
                var shown = window.Find<Ekonomi.ShowListView[]>("ShowListViewForm")[0];
                Assert.True(shown.Visible && shown.listView.Items.Count == 1, string.Join(" | ", MainWindow.Messages));
                shown.listView.Items[0].Selected = true;
                Raise(shown.listView, "OnItemActivate");
                Assert.Equal(window.Find<TabPage>("tabPageMainTicket"), window.Find<TabControl>("tabControlMain").SelectedTab);
                // The main window's currentMainTicket must hold the seeded ticket's id as a
                // string.
                Assert.Equal(id.ToString(), window.Find<object>("currentMainTicket"));
            }
        }

        // Help > Update with no update server to reach: the wait window shows while the download is tried, then the
        // failure is reported, the wait window goes and the menu item can be used again.
        [Fact]
        public void FailedUpdateDownloadIsReported()
        {
            using (var window = MainWindow.Start())
            {
                var wait = window.Find<Form>("DownloadWaitForm");
                int before = MainWindow.Messages.Count;
                window.Click("toolStripMenuItemUpdate");
                // Waits up to 300 × 50 ms, 15 s, for the wait window to hide, pumping messages
                // between checks.
                for (int i = 0; i < 300 && wait.Visible; i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(50);
                }
                Assert.False(wait.Visible);
                Assert.True(window.Find<ToolStripMenuItem>("toolStripMenuItemUpdate").Enabled);
                // The update error text must start with "###", and at least one message must have
                // been added since the click.
                Assert.StartsWith("###", window.Find<string>("strErrorMessageBackgroundWorkerUpdate"));
                Assert.True(MainWindow.Messages.Count > before, string.Join(" | ", MainWindow.Messages));
            }
        }

        // Server > Open: a new user given the administrator role is saved with it, and logs in as an administrator.
        [Fact]
        public void AdministratorRoleIsSavedAndLogsIn()
        {
            using (var window = MainWindow.Start())
            {
                window.Click("ToolStripMenuItemServerOpen");
                var users = window.Find<Form>("UserSettingsForm");
                window.Activate(users);
                Click(users, "buttonNew");
                Type(users, "textBoxUserName", "eva");
                Type(users, "textBoxPassword", "secret");
                var role = MainWindow.Control<ComboBox>(users, "comboBoxRole");
                // Committing role index 1 must disable the customer rights group.
                role.SelectedIndex = 1;
                Raise(role, "OnSelectionChangeCommitted");
                Assert.False(MainWindow.Control<GroupBox>(users, "groupBoxCustomer").Enabled);
                Click(users, "buttonOK");
                users.Close();
                // Log out and log in again as the new user, so the role is read from what OK
                // saved.
                window.Click("toolStripMenuItemLogout");
                window.Click("toolStripMenuItemLogin");
                var login = window.Find<Ekonomi.LoginBox>("LoginBoxForm");
                window.Activate(login);
                login.textBoxUserName.Text = "eva";
                login.textBoxPassword.Text = "secret";
                login.comboBoxDatabase.SelectedItem = "Ekonomi";
                login.buttonOK.PerformClick();
                window.Activate(window.Form);
                var user = window.Find<object>("loggedInUser");
                // The main window's current user name must be the new user's, and its logged-in
                // user must have Admin set.
                Assert.True(window.Find<object>("currentUserName") as string == "eva" && (bool)user.GetType().GetField("Admin").GetValue(user), string.Join(" | ", MainWindow.Messages));
            }
        }
    }
}
