/*
 * Runs Form1 menu jobs that the other tests leave out, one fact each, against a started main
 * window with a fresh database. Each test seeds rows, sets up the list or record that the menu
 * works on, fires the menu item, then checks the database, the form that opened, files on disk or
 * the window's own fields. Set writes a Form1 field by reflection, and ListView parses a name into
 * Form1's nested SelectedListView enum, so a test can make a list current without clicking it, as
 * the menus that read currentListView need. Tests that write files use new folders under the temp
 * path or put back what they changed.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.Form1
{
    /// <summary>Form1's own menus that no other test runs: the standard lists of the Tools menu, the customer list and the
    /// mass text document of the chosen list, refresh, show list, the customer grid's colour code, clear and mobile open,
    /// ticket file delete, customer file reference, the current menu's tickets, a fee order on a reminder, the choices
    /// kept in Main.frm, and exit.</summary>
    public class MainWindowMenuJobTests
    {
        /// <summary>
        /// Joins the window's messages for use as assert failure text.
        /// </summary>
        static string Said => string.Join(" | ", MainWindow.Messages);

        /// <summary>
        /// Writes any Form1 instance field by name; a name with no matching field makes GetField
        /// return null and SetValue then throws.
        /// </summary>
        static void Set(MainWindow window, string field, object value) =>
            typeof(Ekonomi.Form1).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).SetValue(window.Form, value);

        /// <summary>
        /// Enum.Parse throws on a name the enum lacks, so a renamed list kind fails here rather
        /// than in the menu.
        /// </summary>
        static object ListView(string name) => Enum.Parse(typeof(Ekonomi.Form1).GetNestedType("SelectedListView", BindingFlags.NonPublic | BindingFlags.Public), name);

        // Each list of the Tools menu opens the standard list on its own table, which stores a new row.
        [Fact]
        public void StandardListMenusStoreInTheirTables()
        {
            using (var window = MainWindow.Start())
            {
                // Each entry is a menu item name and the table its list stores into, split on the
                // space into pair.
                foreach (var pair in new[] { "toolStripMenuItemTerms Term", "toolStripMenuItemTitle ReferenceTitle", "toolStripMenuItemDiscount Discount",
                    "toolStripMenuItemCountry Country", "toolStripMenuItemInterest Interest", "toolStripMenuItemTermDelivery TermDelivery",
                    "toolStripMenuItemDeliveryMethod DeliveryMethod", "toolStripMenuItemDocumentTemplate DocumentTemplate" }.Select(p => p.Split(' ')))
                {
                    MainWindow.Fire(window.Find<object>(pair[0]));
                    var form = window.Find<Form>("StandardListForm");
                    window.Activate(form);
                    Assert.True(form.Visible, pair[0] + Said);
                    // Only visible column boxes are filled, since each standard list shows as many
                    // columns as its table needs; "12" is accepted both as text and as a number.
                    foreach (var box in new[] { "textBoxColumn1", "textBoxColumn2", "textBoxColumn3" })
                        foreach (var c in form.Controls.Find(box, true).Where(c => c.Visible)) c.Text = "12";
                    ((Button)form.Controls.Find("buttonSaveNew", true)[0]).PerformClick();
                    // Exactly one row is expected because every pass writes to a different table
                    // of a fresh database.
                    Assert.True(1.Equals(Convert.ToInt32(window.Scalar("SELECT COUNT(*) FROM " + pair[1]))), pair[1] + Said);
                    ((Button)form.Controls.Find("buttonClose", true)[0]).PerformClick();
                }
            }
        }

        // The customer list menu lists the customers of the bills in the bill list.
        [Fact]
        public void CustomerListMenuListsTheCustomersOfTheBillList()
        {
            using (var window = MainWindow.Start())
            {
                long company = window.Seed("Company", "Active", true, "Name", "Acme");
                long term = window.Seed("Term", "Active", true, "Text", "30");
                long delivery = window.Seed("TermDelivery", "Active", true, "Text", "Post");
                foreach (var n in new[] { 7, 8 })
                    window.Seed("Customer", "Active", true, "CompanyID", company, "CustomerNumber", n, "Name", "Kund " + n, "TermID", term, "TermDeliveryID", delivery);
                // CustomerID 2 is the second customer, numbered 8, so only that customer should be
                // listed.
                window.Seed("Bill", "Active", true, "BillNumber", 1001, "CustomerID", 2, "TermID", term, "TermDeliveryID", delivery, "BillDate", DateTime.Today);
                // The bill list row carries only the bill number, which is all the menu reads from
                // it.
                window.Find<ListView>("listViewBill").Items.Add(new ListViewItem(new[] { "1001" }));
                // Makes the bill list current, as clicking it would, since the menu works on the
                // current list.
                Set(window, "currentListView", ListView("Bill"));
                MainWindow.Fire(window.Find<object>("toolStripMenuItemCustomerList"));
                var list = window.Find<ListView>("listViewCustomerList");
                Assert.True(list.Items.Count == 1, Said);
                Assert.Equal("8", list.Items[0].SubItems[0].Text);
                // The menu also switches the main tabs to the customer page.
                Assert.Same(window.Find<TabPage>("tabPageMainCustomer"), window.Find<TabControl>("tabControlMain").SelectedTab);
            }
        }

        // The refresh menu reads the rows of the current list again from the database.
        [Fact]
        public void RefreshMenuReadsTheCurrentListAgain()
        {
            using (var window = MainWindow.Start())
            {
                long company = window.Seed("Company", "Active", true, "Name", "Acme");
                long term = window.Seed("Term", "Active", true, "Text", "30");
                long delivery = window.Seed("TermDelivery", "Active", true, "Text", "Post");
                window.Seed("Customer", "Active", true, "CompanyID", company, "CustomerNumber", 7, "Name", "Kund", "TermID", term, "TermDeliveryID", delivery);
                window.Seed("Bill", "Active", true, "BillNumber", 1001, "CustomerID", 1, "TermID", term, "TermDeliveryID", delivery, "BillDate", DateTime.Today);
                var bills = window.Find<ListView>("listViewBill");
                // A stale row with "Old" in one value; refresh must replace it with values read
                // from the database.
                bills.Items.Add(new ListViewItem(new[] { "1001", "", "", "", "Old", "", "", "", "", "" }));
                Set(window, "currentListView", ListView("Bill"));
                MainWindow.Fire(window.Find<object>("toolStripMenuItemRefresh"));
                Assert.True(bills.Items.Count == 1, Said);
                // Any value equal to the customer's name is accepted, so the check does not depend
                // on which column shows it.
                Assert.Contains(bills.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>(), s => s.Text == "Kund");
            }
        }

        // The customer grid's menu: no colour code writes -1 to the customer; clearing empties the grid.
        [Fact]
        public void CustomerGridColourCodeIsClearedAndTheGridEmptied()
        {
            using (var window = MainWindow.Start())
            {
                window.Seed("Company", "Active", true, "Name", "Acme");
                long color = window.Seed("ColorCode", "Active", true, "Name", "Blue");
                // City and bill city are both set so that the search by city finds the customer.
                window.Seed("Customer", "Active", true, "CompanyID", 1, "CustomerNumber", 7, "Name", "Anna Berg", "City", "Lund", "BillCity", "Lund", "ColorCodeID", color);
                window.Find<TabControl>("tabControlMain").SelectedTab = window.Find<TabPage>("tabPageMainCustomer");
                window.Find<ComboBox>("comboBoxCustomerCity").Text = "Lund";
                MainWindow.Fire(window.Find<Button>("buttonCustomerSearch"));
                var grid = window.Find<DataGridView>("dataGridViewCustomer");
                Assert.True(grid.Rows.Count >= 1, Said);
                // The current cell picks the grid row that the colour and clear menus act on.
                grid.CurrentCell = grid.Rows[0].Cells["Name"];
                MainWindow.Fire(window.Find<object>("toolStripMenuItemColorCodeNone"));
                // No colour code is stored as -1 on the customer, not as an empty value.
                Assert.True((-1).Equals(Convert.ToInt32(window.Scalar("SELECT ColorCodeID FROM Customer"))), Said);
                MainWindow.Fire(window.Find<object>("toolStripMenuItemCustomerListClear"));
                // The new-row placeholder that a grid may show is not counted as a row.
                Assert.Equal(0, grid.Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow));
            }
        }

        // The ticket files' menu deletes the chosen file of the open note (it stays, inactive).
        [Fact]
        public void TicketFileIsDeletedThroughTheMenu()
        {
            using (var window = MainWindow.Start())
            {
                // Note files are pointed at a new folder under the temp path, and
                // LoadDatabaseSettings is called next so the window takes in the changed settings.
                window.Scalar("UPDATE Settings SET NoteFileOption = 2, NoteFileFolder = @folder", "@folder", System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N")));
                typeof(Ekonomi.Form1).GetMethod("LoadDatabaseSettings", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window.Form, null);
                window.Seed("Customer", "Active", true, "CustomerNumber", 1001, "Name", "Andersson Bygg");
                window.Find<ComboBox>("comboBoxTicketCustomerNumber").Text = "1001";
                window.Find<ComboBox>("comboBoxMainTicketTitle").Text = "Printer broken";
                // A ticket is saved, then a note on it, so that a note is open to take the file.
                MainWindow.Fire(window.Find<object>("buttonMainTicketSaveNew"));
                window.Find<ComboBox>("comboBoxTicketNoteTitle").Text = "Call back";
                MainWindow.Fire(window.Find<object>("buttonTicketNoteSaveNew"));
                var files = window.Find<ListView>("listViewTicketFiles");
                // The drop carries a new temp file as a file drop, as if it were dragged onto the
                // list.
                var drop = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { System.IO.Path.GetTempFileName() }), 0, 0, 0, DragDropEffects.All, DragDropEffects.All);
                typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(files, new object[] { drop });
                Assert.True(files.Items.Count == 1, Said);
                files.Items[0].Selected = true;
                window.Answer = DialogResult.Yes;
                MainWindow.Fire(window.Find<object>("ToolStripMenuItemTicketDeleteFiles"));
                // No note file may stay active after the delete; the row itself is kept with
                // Active no longer 'True'.
                Assert.True(0.Equals(Convert.ToInt32(window.Scalar("SELECT COUNT(*) FROM NoteFile WHERE Active = 'True'"))), Said);
                Assert.Empty(files.Items);
            }
        }

        // The customer grid's mobile menu queues an open-customer command for the mobile.
        [Fact]
        public void CustomerGridQueuesTheMobileOpenCommand()
        {
            using (var window = MainWindow.Start())
            {
                window.Seed("Company", "Active", true, "Name", "Acme");
                long customer = window.Seed("Customer", "Active", true, "CompanyID", 1, "CustomerNumber", 7, "Name", "Anna Berg", "City", "Lund", "BillCity", "Lund");
                window.Find<TabControl>("tabControlMain").SelectedTab = window.Find<TabPage>("tabPageMainCustomer");
                window.Find<ComboBox>("comboBoxCustomerCity").Text = "Lund";
                MainWindow.Fire(window.Find<Button>("buttonCustomerSearch"));
                var grid = window.Find<DataGridView>("dataGridViewCustomer");
                grid.CurrentCell = grid.Rows[0].Cells["Name"];
                MainWindow.Fire(window.Find<object>("ToolStripMenuItemCustomerListMobileOpen"));
                // The queued command is "##Customer:" followed by the customer's key.
                Assert.True(("##Customer:" + customer).Equals(window.Scalar("SELECT CommandString FROM Command")), Said);
            }
        }

        // The show menu opens a separate window with a copy of the current list.
        [Fact]
        public void ShowMenuOpensACopyOfTheCurrentList()
        {
            using (var window = MainWindow.Start())
            {
                // The row has the bill number first, which must reappear in the copy.
                window.Find<ListView>("listViewBill").Items.Add(new ListViewItem(new[] { "1001", "", "", "7", "Kund" }));
                Set(window, "currentListView", ListView("Bill"));
                MainWindow.Fire(window.Find<object>("ToolStripMenuItemShow"));
                // The copy is found among the open forms as the first visible ShowListView.
                var shown = Application.OpenForms.OfType<Ekonomi.ShowListView>().FirstOrDefault(f => f.Visible);
                Assert.True(shown != null, Said);
                Assert.Equal("1001", shown.listView.Items.Cast<ListViewItem>().Single().Text);
            }
        }

        // The menus' choices (short dates, Windows theme, list tooltips, update reminder, e-mail sending) are kept in Main.frm and read back.
        [Fact]
        public void ViewChoicesAreSavedAndReadBack()
        {
            using (var window = MainWindow.Start())
            {
                MainWindow.Fire(window.Find<object>("ToolStripMenuItemThemeDateShort"));
                MainWindow.Fire(window.Find<object>("ToolStripMenuItemThemeWindows"));
                MainWindow.Fire(window.Find<object>("ToolStripMenuItemUpdateRemind"));
                MainWindow.Fire(window.Find<object>("ToolStripMenuItemEmailSend"));
                // The states are read after toggling, because the starting state of each choice is
                // not fixed by the test.
                bool windows = window.Find<ToolStripMenuItem>("ToolStripMenuItemThemeWindows").Checked;
                bool remind = window.Find<ToolStripMenuItem>("ToolStripMenuItemUpdateRemind").Checked;
                bool send = window.Find<ToolStripMenuItem>("ToolStripMenuItemEmailSend").Checked;
                var tips = window.Find<ToolStripComboBox>("toolStripComboBoxShowToolTipListView");
                // Choosing index 1 in the tooltip combo box must set the window's
                // showToolTipListView field to 1.
                tips.SelectedIndex = 1;
                Assert.Equal((short)1, Convert.ToInt16(window.Find<object>("showToolTipListView")));
                // Calls a private parameterless Form1 method that returns whether it succeeded.
                Func<string, bool> call = m => (bool)typeof(Ekonomi.Form1).GetMethod(m, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window.Form, null);
                Assert.True(call("SaveMainForm"), Said);
                // From here every choice is moved away from what was saved, so LoadMainForm must
                // bring each one back.
                MainWindow.Fire(window.Find<object>("ToolStripMenuItemThemeDateLong"));
                MainWindow.Fire(window.Find<object>("ToolStripMenuItemThemeWindows"));
                MainWindow.Fire(window.Find<object>("ToolStripMenuItemUpdateRemind"));
                // E-mail sending is flipped directly rather than through its menu.
                window.Find<ToolStripMenuItem>("ToolStripMenuItemEmailSend").Checked = !send;
                tips.SelectedIndex = 0;
                Assert.True(call("LoadMainForm"), Said);
                // Short dates and long dates are one choice, so reading back short must leave long
                // unchecked.
                Assert.True(window.Find<ToolStripMenuItem>("ToolStripMenuItemThemeDateShort").Checked);
                Assert.False(window.Find<ToolStripMenuItem>("ToolStripMenuItemThemeDateLong").Checked);
                Assert.Equal(windows, window.Find<ToolStripMenuItem>("ToolStripMenuItemThemeWindows").Checked);
                Assert.Equal(remind, window.Find<ToolStripMenuItem>("ToolStripMenuItemUpdateRemind").Checked);
                Assert.Equal(send, window.Find<ToolStripMenuItem>("ToolStripMenuItemEmailSend").Checked);
                Assert.Equal((short)1, Convert.ToInt16(window.Find<object>("showToolTipListView")));
            }
        }

        // The custom theme with SetColors in EEsettings.txt: a colour group given there is used, and a group left at
        // "default", as the program writes it, keeps the built-in colours.
        [Fact]
        public void ThemeTakesTheColoursOfTheSettingsFile()
        {
            using (var window = MainWindow.Start())
            {
                string file = MainWindow.Directory + "EEsettings.txt";
                // The existing settings file, if any, is kept so the finally block can restore it.
                string kept = System.IO.File.Exists(file) ? System.IO.File.ReadAllText(file) : null;
                try
                {
                    // The form colour is given as alpha, red, green and blue values; the tab page
                    // group is left at "default" in all four.
                    System.IO.File.WriteAllText(file, "SetColors = true\r\nFormBackColorA = 255\r\nFormBackColorR = 200\r\nFormBackColorG = 210\r\nFormBackColorB = 220\r\n" +
                        "TabPageBackColorA = default\r\nTabPageBackColorR = default\r\nTabPageBackColorG = default\r\nTabPageBackColorB = default\r\n");
                    // The Windows theme is switched off so that ResetTheme uses the custom
                    // colours.
                    window.Find<ToolStripMenuItem>("ToolStripMenuItemThemeWindows").Checked = false;
                    typeof(Ekonomi.Form1).GetMethod("ResetTheme", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(bool) }, null).Invoke(window.Form, new object[] { true });
                    Assert.Equal(System.Drawing.Color.FromArgb(255, 200, 210, 220).ToArgb(), window.Form.themeSettings.FormBackColor.ToArgb());
                    // The tab page keeps the built-in colour that applies when its group is left
                    // at "default".
                    Assert.Equal(System.Drawing.Color.FromArgb(255, 222, 230, 250).ToArgb(), window.Form.themeSettings.TabPageBackColor.ToArgb());
                }
                finally
                {
                    // Restores the settings file, or deletes it when none existed before the test.
                    if (kept == null) System.IO.File.Delete(file); else System.IO.File.WriteAllText(file, kept);
                }
            }
        }

        // The current menu counts the tickets of the bill on screen, and lists them on the ticket tab.
        [Fact]
        public void CurrentMenuListsTheTicketsOfTheBill()
        {
            using (var window = MainWindow.Start())
            {
                long customer = window.Seed("Customer", "Active", true, "CustomerNumber", 7, "Name", "Kund");
                long bill = window.Seed("Bill", "Active", true, "BillNumber", 1001, "CustomerID", customer, "TermID", window.Seed("Term", "Active", true, "Text", "30"),
                    "TermDeliveryID", window.Seed("TermDelivery", "Active", true, "Text", "Post"), "BillDate", DateTime.Today);
                window.Seed("Ticket", "Active", true, "CustomerID", customer, "Number", 5, "Title", "Wrong amount", "TableName", "Bill", "TableID", bill);
                window.Find<TabControl>("tabControlMain").SelectedTab = window.Find<TabPage>("tabPageMainBill");
                window.Find<TabControl>("tabControlBill").SelectedTab = window.Find<TabPage>("tabPageBill");
                // currentBill holds the bill's key as a string; the current menu counts tickets
                // for it.
                Set(window, "currentBill", bill.ToString());
                // The drop-down opening handler is called directly to fill the menu's counts, as
                // opening the menu would.
                typeof(Ekonomi.Form1).GetMethod("toolStripMenuItemCurrent_DropDownOpening", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window.Form, new object[] { null, EventArgs.Empty });
                var item = window.Find<ToolStripMenuItem>("toolStripMenuItemCurrentTicket");
                // The ticket item must be enabled and end with the count "(1)".
                Assert.True(item.Enabled && item.Text.EndsWith("(1)"), item.Text + Said);
                MainWindow.Fire(item);
                Assert.Same(window.Find<TabPage>("tabPageMainTicket"), window.Find<TabControl>("tabControlMain").SelectedTab);
                Assert.True(window.Find<ListView>("listViewMainTicket").Items.Count == 1, Said);
            }
        }

        // The mass text document: the template is written once for each customer of the customer list.
        [Fact]
        public void MassTextDocumentIsWrittenForEachListedCustomer()
        {
            using (var window = MainWindow.Start())
            {
                long company = window.Seed("Company", "Active", true, "Name", "Acme");
                // The customer number is the name's length plus its first letter's character code:
                // "Anna" gives 4 + 65 = 69, "Eva" gives 3 + 69 = 72, two distinct numbers.
                foreach (var name in new[] { "Anna", "Eva" })
                    window.Seed("Customer", "Active", true, "CompanyID", company, "CustomerNumber", name.Length + name[0], "Name", name);
                long template = window.Seed("TextDocument", "Active", true, "Name", "Letter", "Rtf", false);
                // The template file holds "Dear %NAME%", whose placeholder is replaced with each
                // customer's name.
                window.Seed("FileTable", "Active", true, "TableName", "TextDocument", "TableID", template, "FileName", "text.txt", "FileBinary", System.Text.Encoding.ASCII.GetBytes("Dear %NAME%"));
                foreach (var name in new[] { "Anna", "Eva" })
                    window.Find<ListView>("listViewCustomerList").Items.Add((name.Length + name[0]).ToString());
                Set(window, "currentListView", ListView("Customer"));
                MainWindow.Fire(window.Find<object>("toolStripMenuItemTextDocumentMassCreate"));
                var form = window.Find<Ekonomi.TextDocumentCreate>("TextDocumentCreateForm");
                window.Activate(form);
                // In mass mode the option to open the document is hidden.
                Assert.True(form.Visible && !form.checkBoxOpenDocument.Visible, Said);
                // A new empty folder under the temp path receives the written documents.
                string folder = System.IO.Directory.CreateDirectory(System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
                form.comboBoxTextDocument.Text = "Letter";
                form.textBoxTextDocumentName.Text = "Letter %NAME%";
                form.textBoxTextDocumentPath.Text = folder;
                // With the date option off, the file names are only the name pattern with the
                // placeholder filled in.
                form.checkBoxTextDocumentDate.Checked = false;
                // Leaving the name box is raised through OnLeave, as moving focus away would,
                // before OK is pressed.
                typeof(Control).GetMethod("OnLeave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form.textBoxTextDocumentName, new object[] { EventArgs.Empty });
                form.buttonOK.PerformClick();
                // Both customers must get a file, "Letter Eva.txt" and "Letter Anna.txt", each
                // with its own name put in.
                Assert.True(System.IO.File.Exists(System.IO.Path.Combine(folder, "Letter Eva.txt")), Said);
                Assert.Equal("Dear Anna", System.IO.File.ReadAllText(System.IO.Path.Combine(folder, "Letter Anna.txt")));
            }
        }

        // The reminder list's menu adds a fee order to the chosen reminder, billed on it at once.
        [Fact]
        public void FeeOrderIsAddedToTheChosenReminder()
        {
            using (var window = MainWindow.Start())
            {
                long customer = window.Seed("Customer", "Active", true, "CustomerNumber", 7, "Name", "Kund");
                long bill = window.Seed("Bill", "Active", true, "BillNumber", 1001, "CustomerID", customer, "TermID", window.Seed("Term", "Active", true, "Text", "30"),
                    "TermDeliveryID", window.Seed("TermDelivery", "Active", true, "Text", "Post"), "BillDate", DateTime.Today, "Currency", "SEK");
                long remind = window.Seed("BillRemind", "Active", true, "BillID", bill, "Number", 3, "BillDate", DateTime.Today, "DueDate", DateTime.Today);
                window.Seed("TemplateFee", "Active", true, "Number", 31, "Name", "Frakt", "Price", 50.0, "Currency", "SEK", "VatID", window.Seed("Vat", "Active", true, "Text", "25%", "Vat", 25.0));
                // Refreshing with the fee list current reads the seeded fee into the window before
                // the order form is opened.
                Set(window, "currentListView", ListView("TemplateFee"));
                MainWindow.Fire(window.Find<object>("toolStripMenuItemRefresh"));
                // Items.Add returns the new row, which is selected at once as the reminder to add
                // the fee to.
                window.Find<ListView>("listViewBillRemind").Items.Add("3").Selected = true;
                Set(window, "currentListView", ListView("BillRemind"));
                MainWindow.Fire(window.Find<object>("ToolStripMenuItemOrderAddToBillRemind"));
                var form = window.Find<Ekonomi.AddOrder>("AddOrderForm");
                window.Activate(form);
                Assert.True(form.Visible, Said);
                var fee = (ComboBox)form.Controls.Find("comboBoxFee", true)[0];
                // The fee is chosen by the item whose text starts with its number 31.
                fee.SelectedItem = fee.Items.Cast<object>().First(i => i.ToString().StartsWith("31"));
                // SelectionChangeCommitted is not raised when SelectedItem is set in code, so the
                // form's handler is called directly.
                typeof(Ekonomi.AddOrder).GetMethod("comboBox_SelectionChangeCommitted", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { fee, EventArgs.Empty });
                ((Button)form.Controls.Find("buttonOK", true)[0]).PerformClick();
                // The fee post must be tied to the chosen reminder's key.
                Assert.True(remind.Equals(Convert.ToInt64(window.Scalar("SELECT BillRemindID FROM FeePost"))), Said);
            }
        }

        // The exit menu closes the main window, which keeps its layout in Main.frm.
        [Fact]
        public void ExitMenuClosesTheWindowAndKeepsItsLayout()
        {
            using (var window = MainWindow.Start())
            {
                // The layout file is deleted first, so its existence afterwards shows that exit
                // wrote it.
                string file = (string)window.Find<object>("formDirectory") + "Main.frm";
                System.IO.File.Delete(file);
                MainWindow.Fire(window.Find<object>("avslutaToolStripMenuItem"));
                Assert.False(window.Form.Visible, Said);
                Assert.True(System.IO.File.Exists(file), Said);
            }
        }

        // The customer files' menu opens the reference window on the type and number of the chosen file.
        [Fact]
        public void CustomerFileReferenceOpensOnTheChosenFile()
        {
            using (var window = MainWindow.Start())
            {
                long customer = window.Seed("Customer", "Active", true, "CustomerNumber", 1001, "Name", "Anna");
                Set(window, "currentCustomer", customer.ToString());
                // The file row holds the file name, a date, the type and the number that the
                // reference window should open on.
                window.Find<ListView>("listViewCustomerFiles").Items.Add(new ListViewItem(new[] { "offer.pdf", "2024-03-01", "Offer", "5" })).Selected = true;
                MainWindow.Fire(window.Find<object>("toolStripMenuItemCustomerFileReference"));
                var form = window.Find<Ekonomi.TicketReference>("TicketReferenceForm");
                window.Activate(form);
                Assert.True(form.Visible, Said);
                // The reference window takes the customer from currentCustomer set above.
                Assert.Equal(customer.ToString(), form.customerID);
                Assert.Equal("Offer", form.textBoxType.Text);
                Assert.Equal("5", form.textBoxNumber.Text);
                Assert.True(form.buttonOK.Enabled);
            }
        }
    }
}
