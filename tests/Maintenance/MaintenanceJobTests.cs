/*
 * Drives the program's maintenance jobs end to end through its main window. Each test starts a
 * MainWindow, puts rows in with Seed or Insert, opens a dialog from a menu with Open, sets its
 * controls and clicks its buttons, then checks the database through Scalar and Count and checks
 * the dialog's controls. window.Answer is set before the clicks that raise a question, and Log is
 * passed as the message of most assertions, so a failure shows what the program said. Private
 * handlers and fields are reached by reflection with Any, and the mass update tests go through
 * Choose to pick a column by its index.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.Maintenance
{
    /// <summary>
    /// Backup profiles and files, maintenance, logs, history, stored lists and mass updates, each
    /// run from the main window's menus as the program runs them.
    /// </summary>
    public class MaintenanceJobTests
    {
        /// <summary>
        /// Non-public instance members, used to reach the forms' private fields and handlers
        /// (currentMainTicket, transactionType, openFileDialog, the _MouseDown handlers, OnLeave,
        /// OnKeyDown) that a user reaches only by mouse or keyboard.
        /// </summary>
        const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// Everything MainWindow.Messages has collected, joined with " | ". Passing it as an
        /// assertion's message means a failed check prints the texts the program showed on the way.
        /// </summary>
        static string Log => string.Join(" | ", MainWindow.Messages);

        /// <summary>
        /// Clicks the menu item, finds the dialog it opened by its form name and activates it, so
        /// the controls read next belong to that dialog.
        /// </summary>
        static Form Open(MainWindow window, string menu, string form)
        {
            window.Click(menu);
            var opened = window.Find<Form>(form);
            window.Activate(opened);
            return opened;
        }

        // A button the form enables as the user types: enabled as typing would, then clicked.
        static void Click(Form form, string name)
        {
            // The button is looked up by name anywhere in the form; Enabled is forced because the
            // text boxes are set in code, which may not enable the button the way typing does.
            var button = MainWindow.Control<Button>(form, name);
            button.Enabled = true;
            button.PerformClick();
            // Lets the messages posted by the click be handled before the test reads the database
            // or the controls.
            Application.DoEvents();
        }

        /// <summary>
        /// Calls Form1's private handler whose name is the list's name plus "_MouseDown", with no
        /// sender and a single left click at (1, 1). The tests call it after filling a list and
        /// before a menu job on that list, as a user's click on the list would come first.
        /// </summary>
        static void MouseDown(MainWindow window, string list) =>
            typeof(Ekonomi.Form1).GetMethod(list + "_MouseDown", Any).Invoke(window.Form, new object[] { null, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0) });

        static long Count(MainWindow window, string sql, params object[] parameters) => Convert.ToInt64(window.Scalar("SELECT COUNT(*) FROM " + sql, parameters));

        // Backup > Database Backup: a profile is saved new, opened with its settings, changed and deleted (made inactive).
        [Fact]
        public void BackupProfileIsSavedChangedAndDeleted()
        {
            using (var window = MainWindow.Start())
            {
                var form = Open(window, "ToolStripMenuItemDatabaseBackup", "DatabaseBackupForm");
                // A GUID in the name gives each run its own backup file in the temp folder.
                string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bak");
                MainWindow.Control<ComboBox>(form, "comboBoxType").SelectedIndex = 0;
                MainWindow.Control<TextBox>(form, "textBoxFile").Text = file;
                MainWindow.Control<TextBox>(form, "textBoxName").Text = "Weekly";
                MainWindow.Control<CheckBox>(form, "checkBoxCopyOnly").Checked = true;
                MainWindow.Control<NumericUpDown>(form, "numericUpDownExpire").Value = 7;
                // Saving as new must leave exactly one active profile with this name and file;
                // Active is compared as the text 'True'.
                Click(form, "buttonSaveNew");
                Assert.True(1L == Count(window, "BackupProfile WHERE Name = 'Weekly' AND Active = 'True' AND FileName = @f", "@f", file), Log);
                // Clear empties the boxes, and opening the first row of the list fills them again.
                // That way the next asserts check values read back from the saved profile, not
                // values left standing in the boxes.
                Click(form, "buttonClear");
                MainWindow.Activate(MainWindow.Control<ListView>(form, "listView"), 0);
                Assert.Equal(file, MainWindow.Control<TextBox>(form, "textBoxFile").Text);
                // Format was never checked, so it must come back unchecked while CopyOnly comes
                // back checked.
                Assert.True(MainWindow.Control<CheckBox>(form, "checkBoxCopyOnly").Checked && !MainWindow.Control<CheckBox>(form, "checkBoxFormat").Checked);
                Assert.Equal(7m, MainWindow.Control<NumericUpDown>(form, "numericUpDownExpire").Value);
                MainWindow.Control<TextBox>(form, "textBoxName").Text = "Monthly";
                Click(form, "buttonSaveChanges");
                Assert.True(1L == Count(window, "BackupProfile WHERE Name = 'Monthly'"), Log);
                // Delete asks first, and the test answers Yes.
                window.Answer = DialogResult.Yes;
                Click(form, "buttonDelete");
                // Deleting only makes the profile inactive: the row stays with Active 'False', and
                // the list no longer shows it.
                Assert.True(1L == Count(window, "BackupProfile WHERE Active = 'False'"), Log);
                Assert.Empty(MainWindow.Control<ListView>(form, "listView").Items);
            }
        }

        // Database > Perform Maintenance answered OK: inactive rows, old log and transaction log
        // entries and old history go; the rest stays; no table's delete fails.
        [Fact]
        public void MaintenanceDeletesWhatIsChosen()
        {
            using (var window = MainWindow.Start())
            {
                var form = Open(window, "ToolStripMenuItemPerformMaintenance", "DatabaseMaintenanceForm");
                // Rows dated two years back fall before the one-year cut-off set on the pickers
                // below, while rows dated DateTime.Now fall after it.
                DateTime old = DateTime.Today.AddYears(-2);
                window.Insert("Country", "Active", false, "Country", "Gone");
                window.Insert("Country", "Active", true, "Country", "Kept");
                window.Insert("Log", "Text", "", "Title", "old", "DateCreated", old, "UserCreated", "admin");
                window.Insert("Log", "Text", "", "Title", "new", "DateCreated", DateTime.Now, "UserCreated", "admin");
                window.Insert("SqlTransactionLog", "DateTime", old, "SqlTransactionType", (short)1, "TableID", 7L, "TableName", "Customer", "UserName", "admin");
                // A history row with one HistoryNvarchar100 row under it; the check at the end
                // needs both tables empty.
                long history = window.Seed("History", "Active", true, "TableID", 1L, "TableName", "Ticket", "DateCreated", old);
                window.Seed("HistoryNvarchar100", "HistoryID", history, "ColumnName", "Title", "Value", "x");
                // Each check box is named "checkBoxDelete" plus the part listed, so all four
                // deletions are chosen.
                foreach (var box in new[] { "NonActive", "Log", "TransactionLog", "History" })
                    MainWindow.Control<CheckBox>(form, "checkBoxDelete" + box).Checked = true;
                // Log, transaction log and history each get the same cut-off, one year back.
                foreach (var picker in new[] { "Log", "TransactionLog", "History" })
                    MainWindow.Control<DateTimePicker>(form, "dateTimePickerDelete" + picker).Value = DateTime.Today.AddYears(-1);
                window.Answer = DialogResult.OK;
                MainWindow.Control<Button>(form, "buttonOK").PerformClick();
                // The question and nothing else: a failed delete shows its table under the same caption.
                Assert.True(1 == MainWindow.Messages.Count(m => m == "Meddelande"), Log);
                // Scalar gives back a single value from the query, so this check relies on "Kept"
                // being the only Country row left once "Gone", the inactive one, is deleted.
                Assert.Equal("Kept", window.Scalar("SELECT Country FROM Country"));
                Assert.Equal("new", window.Scalar("SELECT Title FROM Log"));
                Assert.Equal(0L, Count(window, "SqlTransactionLog WHERE TableID = 7"));
                // The two counts are added, so any row left in either table fails the check.
                Assert.Equal(0L, Count(window, "History") + Count(window, "HistoryNvarchar100"));
            }
        }

        // Database > Perform Maintenance (removing deleted objects) also corrects the stock of order lines: a stock row
        // that holds its line's amount (typed in on the stock tab) takes the amount out again; a row in step stays as it is.
        [Fact]
        public void MaintenanceCorrectsTheStockOfOrders()
        {
            using (var window = MainWindow.Start())
            {
                // Two order lines, one with amount 2 and one with amount 3.
                long typed = window.Seed("OrderService", "Active", true, "Amount", 2.0), inStep = window.Seed("OrderService", "Active", true, "Amount", 3.0);
                // This stock row holds +2.0, the line's amount itself.
                window.Seed("Stock", "Active", true, "OrderServiceID", typed, "Quantity", 2.0, "UserModified", "eva");
                // This stock row holds -3.0, minus its line's amount of 3.0, which is what the
                // test takes as being in step.
                window.Seed("Stock", "Active", true, "OrderServiceID", inStep, "Quantity", -3.0, "UserModified", "eva");
                var form = Open(window, "ToolStripMenuItemPerformMaintenance", "DatabaseMaintenanceForm");
                MainWindow.Control<CheckBox>(form, "checkBoxDeleteNonActive").Checked = true;
                window.Answer = DialogResult.OK;
                MainWindow.Control<Button>(form, "buttonOK").PerformClick();
                // The row that held +2.0 must end at -2.0, the same form as the row in step.
                Assert.True(-2.0 == Convert.ToDouble(window.Scalar("SELECT Quantity FROM Stock WHERE OrderServiceID = @id", "@id", typed)), Log);
                // UserModified still being "eva" shows the row in step was not written again.
                Assert.Equal("eva", window.Scalar("SELECT UserModified FROM Stock WHERE OrderServiceID = @id", "@id", inStep));
            }
        }

        // Log > Log Transaction: the user, table and type filters narrow the search; an entry
        // opened shows its row.
        [Fact]
        public void TransactionLogIsFilteredAndOpened()
        {
            using (var window = MainWindow.Start())
            {
                long customer = window.Seed("Customer", "Active", true, "CustomerNumber", 1002, "Name", "Bertil AB");
                window.Insert("SqlTransactionLog", "DateTime", DateTime.Now, "SqlTransactionType", (short)3, "TableID", customer, "TableName", "Customer", "UserName", "admin");
                window.Insert("SqlTransactionLog", "DateTime", DateTime.Now, "SqlTransactionType", (short)5, "TableID", 9L, "TableName", "Bill", "UserName", "eva");
                var form = Open(window, "ToolStripMenuItemLogTransaction", "LogTransactionForm");
                var list = MainWindow.Control<ListView>(form, "listView");
                // "ev" is only part of a user name, yet it must find eva's entry alone;
                // SubItems[2] is the column the test reads the user from.
                MainWindow.Control<TextBox>(form, "textBoxUser").Text = "ev";
                MainWindow.Control<Button>(form, "buttonSearch").PerformClick();
                Assert.True(1 == list.Items.Count && list.Items[0].SubItems[2].Text == "eva", Log);
                MainWindow.Control<TextBox>(form, "textBoxUser").Text = "";
                var type = MainWindow.Control<ComboBox>(form, "comboBoxType");
                // Takes the entry at index 3 of the form's private transactionType array, the same
                // number as the SqlTransactionType given to admin's entry, so only admin's entry
                // should match.
                type.Text = (string)((Array)form.GetType().GetField("transactionType", Any).GetValue(form)).GetValue(3);
                MainWindow.Control<Button>(form, "buttonSearch").PerformClick();
                Assert.True(1 == list.Items.Count && list.Items[0].SubItems[2].Text == "admin", Log);
                type.Text = "";
                // The table filter gets the table text of the row the last search left, which is
                // admin's Customer entry, so this filter alone must give the same single row.
                MainWindow.Control<ComboBox>(form, "comboBoxTable").Text = list.Items[0].SubItems[3].Text;
                MainWindow.Control<Button>(form, "buttonSearch").PerformClick();
                Assert.True(1 == list.Items.Count && list.Items[0].SubItems[2].Text == "admin", Log);
                // Opening that entry loads the customer row it points to by TableID, so its name
                // "Bertil AB" shows in the info box.
                MainWindow.Activate(list, 0);
                Assert.True(MainWindow.Control<TextBox>(form, "textBoxInfo").Text.Contains("Bertil AB"), Log);
            }
        }

        // Log > Log Transaction: an e-mail entry opened shows its sender and recipient; an entry of a table the log
        // does not know opens with an empty text.
        [Fact]
        public void TransactionLogOpensEmailAndUnknownEntries()
        {
            using (var window = MainWindow.Start())
            {
                // An e-mail row whose Text is an empty byte array; only its addresses are checked.
                long email = window.Seed("Email", "Active", true, "AddressFrom", "anna@example.se", "AddressTo", "bertil@example.se", "Subject", "Faktura", "Text", new byte[0]);
                window.Insert("SqlTransactionLog", "DateTime", DateTime.Now, "SqlTransactionType", (short)3, "TableID", email, "TableName", "Email", "UserName", "admin");
                // An entry whose TableName, "Removed", is not one of the tables the log opens, and
                // whose TableID 5 has no row behind it.
                window.Insert("SqlTransactionLog", "DateTime", DateTime.Now, "SqlTransactionType", (short)3, "TableID", 5L, "TableName", "Removed", "UserName", "eva");
                var form = Open(window, "ToolStripMenuItemLogTransaction", "LogTransactionForm");
                var list = MainWindow.Control<ListView>(form, "listView");
                var info = MainWindow.Control<TextBox>(form, "textBoxInfo");
                MainWindow.Control<TextBox>(form, "textBoxUser").Text = "admin";
                // Filtering on admin leaves only the e-mail entry, so row 0 is that entry.
                MainWindow.Control<Button>(form, "buttonSearch").PerformClick();
                MainWindow.Activate(list, 0);
                Assert.True(info.Text.Contains("anna@example.se") && info.Text.Contains("bertil@example.se"), Log);
                MainWindow.Control<TextBox>(form, "textBoxUser").Text = "eva";
                MainWindow.Control<Button>(form, "buttonSearch").PerformClick();
                MainWindow.Activate(list, 0);
                // Opening the entry of the unknown table must leave the info box empty, and no
                // text from the e-mail entry may stay in it.
                Assert.Equal("", info.Text);
            }
        }

        // Tools > History on the chosen ticket: a saved value is opened and restored to the ticket.
        [Fact]
        public void HistoryRestoresTheChosenValue()
        {
            using (var window = MainWindow.Start())
            {
                long id = window.Seed("Ticket", "Active", true, "Number", 5L, "Title", "Old");
                // Makes the seeded ticket the chosen one, the way picking it on the ticket tab
                // would; the private field holds the ID as a string.
                typeof(Ekonomi.Form1).GetField("currentMainTicket", Any).SetValue(window.Form, id.ToString());
                window.Find<TabControl>("tabControlMain").SelectedTab = window.Find<TabPage>("tabPageMainTicket");
                // Today plus the current hour gives the start of this hour, so the history row is
                // dated today and never later than now.
                long history = window.Seed("History", "Active", true, "TableID", id, "TableName", "Ticket", "DateCreated", DateTime.Today.AddHours(DateTime.Now.Hour));
                window.Seed("HistoryNvarchar100", "HistoryID", history, "ColumnName", "Title", "Value", "Older");
                var form = Open(window, "ToolStripMenuItemHistory", "HistoryForm");
                // Opening the first table row fills listViewColumn with the columns kept for it,
                // here only Title.
                MainWindow.Activate(MainWindow.Control<ListView>(form, "listViewTable"), 0);
                var columns = MainWindow.Control<ListView>(form, "listViewColumn");
                Assert.True(1 == columns.Items.Count, Log);
                MainWindow.Activate(columns, 0);
                // Restore asks first, and the test answers Yes.
                window.Answer = DialogResult.Yes;
                Click(form, "buttonRestore");
                // The ID is a long, so building the query from it gives a plain number.
                Assert.True("Older" == (string)window.Scalar("SELECT Title FROM Ticket WHERE TicketID = " + id), Log);
            }
        }

        // List > Store Current List on the bill list, then Stored List: the list is kept, opened
        // again into the bill list, renamed and deleted; a customer list is opened into the customer list.
        [Fact]
        public void StoredListIsKeptOpenedRenamedAndDeleted()
        {
            using (var window = MainWindow.Start())
            {
                long customer = window.Seed("Customer", "Active", true, "CustomerNumber", 1002, "Name", "Bertil AB");
                window.Seed("Bill", "Active", true, "BillNumber", 1001, "CustomerID", customer);
                window.Seed("Bill", "Active", true, "BillNumber", 1003, "CustomerID", customer);
                // Two bills exist, but the list gets only "1001" by hand, so the stored list must
                // count 1.
                var bills = window.Find<ListView>("listViewBill");
                bills.Items.Add("1001");
                MouseDown(window, "listViewBill");
                window.Click("toolStripMenuItemStoreCurrentList");
                Assert.True(1L == Count(window, "StoredList WHERE TableName = 'Bill' AND Count = 1 AND Active = 'True'"), Log);
                window.Click("ToolStripMenuItemStoredList");
                // Found by its own type, so its public listView and textBoxText can be used
                // without a lookup.
                var form = window.Find<Ekonomi.StoredList>("StoredListForm");
                Assert.True(1 == form.listView.Items.Count, Log);
                // The bill list is emptied first, so a single "1001" afterwards can only come from
                // opening the stored list.
                bills.Items.Clear();
                MainWindow.Activate(form.listView, 0);
                Assert.True(1 == bills.Items.Count && bills.Items[0].Text == "1001", Log);
                form.textBoxText.Text = "Unpaid";
                // Renaming is saved when the text box is left, so OnLeave is called after the text
                // is set.
                typeof(Control).GetMethod("OnLeave", Any).Invoke(form.textBoxText, new object[] { EventArgs.Empty });
                Assert.True(1L == Count(window, "StoredList WHERE Text = 'Unpaid'"), Log);
                form.listView.Items[0].Selected = true;
                // A Delete key press on the selected row deletes the stored list, which must leave
                // no active stored list and an empty list.
                typeof(Control).GetMethod("OnKeyDown", Any).Invoke(form.listView, new object[] { new KeyEventArgs(Keys.Delete) });
                Assert.Equal(0L, Count(window, "StoredList WHERE Active = 'True'"));
                Assert.Empty(form.listView.Items);
                // A stored customer list opens into the customer list (its search stands alone there).
                long company = window.Seed("Company", "Name", "Us");
                // This customer has a Company row behind it, unlike the earlier customer.
                window.Seed("Customer", "Active", true, "CustomerNumber", 1004, "Name", "Cecilia AB", "CompanyID", company);
                var customers = window.Find<ListView>("listViewCustomerList");
                // The customer list is emptied and refilled by hand so that the stored list holds
                // only "1004".
                customers.Items.Clear();
                customers.Items.Add("1004");
                MouseDown(window, "listViewCustomerList");
                window.Click("toolStripMenuItemStoreCurrentList");
                // Emptied again, so the check below sees only what opening the stored list brings
                // back.
                customers.Items.Clear();
                // The same StoredList form is used again; the bill list was deleted above, so its
                // first row is now the customer list.
                MainWindow.Activate(form.listView, 0);
                Assert.True(1 == customers.Items.Count && customers.Items[0].Text == "1004", Log);
            }
        }

        // Tools > Mass Update on the ticket list, one column of each kind: a date moved on by days, a yes/no set,
        // a text part replaced (the change kept in the history), and (on the order list) a number added to within its limit.
        [Fact]
        public void MassUpdateOfDatesBooleansTextsAndNumbers()
        {
            using (var window = MainWindow.Start())
            {
                long ticket = window.Seed("Ticket", "Active", true, "Number", 5L, "Date", new DateTime(2026, 1, 10), "Finalised", false, "Title", "Old ticket");
                window.Find<ListView>("listViewMainTicket").Items.Add("5");
                MouseDown(window, "listViewMainTicket");
                window.Answer = DialogResult.OK;
                var column = Open(window, "ToolStripMenuItemMassUpdate", "MassUpdateColumnForm");
                // Index 168 of the column form's Selection array, cast to the date form that the
                // entry opens.
                var date = (Ekonomi.MassUpdateDate)Choose(window, column, 168, "MassUpdateDateForm");
                date.checkBox.Checked = true;
                date.textBox.Text = "5";
                // The unit is set to the form's own strDays text, so the 5 counts as days.
                date.comboBox.Text = date.strDays;
                date.buttonOK.PerformClick();
                // Moved on by 5 days, the 10th becomes the 15th.
                Assert.True(new DateTime(2026, 1, 15) == Convert.ToDateTime(window.Scalar("SELECT Date FROM Ticket WHERE TicketID = " + ticket)), Log);
                // The menu is clicked again, and Choose is given the column form from the first
                // Open, so that form is shown again and not looked up anew.
                window.Click("ToolStripMenuItemMassUpdate");
                var yesNo = (Ekonomi.MassUpdateBoolean)Choose(window, column, 171, "MassUpdateBooleanForm");
                yesNo.checkBox.Checked = true;
                yesNo.buttonOK.PerformClick();
                Assert.True(Convert.ToBoolean(window.Scalar("SELECT Finalised FROM Ticket WHERE TicketID = " + ticket)), Log);
                window.Click("ToolStripMenuItemMassUpdate");
                var text = (Ekonomi.MassUpdateString)Choose(window, column, 169, "MassUpdateStringForm");
                text.checkBoxReplace.Checked = true;
                text.textBoxReplace.Text = "Old";
                text.textBox.Text = "New";
                text.buttonOK.PerformClick();
                Assert.True("New ticket" == (string)window.Scalar("SELECT Title FROM Ticket WHERE TicketID = " + ticket), Log);
                // Changing the text must also leave at least one History row for this ticket.
                Assert.True(0L < Count(window, "History WHERE TableName = 'Ticket' AND TableID = " + ticket), Log);

                // Two order agreements with 10 and 998 days before billing, both added to the
                // order list below.
                window.Seed("OrderAgreement", "Active", true, "OrderNumber", 17L, "DaysBeforeBill", (short)10);
                window.Seed("OrderAgreement", "Active", true, "OrderNumber", 18L, "DaysBeforeBill", (short)998);
                window.Find<ListView>("listViewOrderAgreement").Items.Add("17");
                window.Find<ListView>("listViewOrderAgreement").Items.Add("18");
                MouseDown(window, "listViewOrderAgreement");
                window.Click("ToolStripMenuItemMassUpdate");
                // With Replace off and Addition on, the number typed is added to the value already
                // there.
                var number = (Ekonomi.MassUpdateString)Choose(window, column, 175, "MassUpdateStringForm");
                number.checkBoxReplace.Checked = false;
                number.checkBoxAddition.Checked = true;
                number.textBox.Text = "5";
                number.buttonOK.PerformClick();
                // 10 + 5 = 15.
                Assert.True(15L == Convert.ToInt64(window.Scalar("SELECT DaysBeforeBill FROM OrderAgreement WHERE OrderNumber = 17")), Log);
                // The column's limit (999) holds: 998 + 5 is left as it was.
                Assert.True(998L == Convert.ToInt64(window.Scalar("SELECT DaysBeforeBill FROM OrderAgreement WHERE OrderNumber = 18")), Log);
            }
        }

        // Tools > Mass Update adding to a number that the column's limit (999) leaves as it was keeps no history of a change.
        [Fact]
        public void MassUpdateKeepsNoHistoryForARowItsLimitLeavesAsItWas()
        {
            using (var window = MainWindow.Start())
            {
                // Only the row at 998 is listed, so 998 + 5 = 1003 goes past the limit and the row
                // stays as it was.
                window.Seed("OrderAgreement", "Active", true, "OrderNumber", 18L, "DaysBeforeBill", (short)998);
                window.Find<ListView>("listViewOrderAgreement").Items.Add("18");
                MouseDown(window, "listViewOrderAgreement");
                window.Answer = DialogResult.OK;
                var column = Open(window, "ToolStripMenuItemMassUpdate", "MassUpdateColumnForm");
                var number = (Ekonomi.MassUpdateString)Choose(window, column, 175, "MassUpdateStringForm");
                number.checkBoxReplace.Checked = false;
                number.checkBoxAddition.Checked = true;
                number.textBox.Text = "5";
                number.buttonOK.PerformClick();
                Assert.True(998L == Convert.ToInt64(window.Scalar("SELECT DaysBeforeBill FROM OrderAgreement")), Log);
                // No HistoryInt row may be written for the row that stayed as it was.
                Assert.True(0L == Count(window, "HistoryInt"), Log);
            }
        }

        // Tools > Mass Update on the reminder list sets Paid on an unaccounted reminder; on the customer list it sets
        // the customer's exemption from billing.
        [Fact]
        public void MassUpdateSetsReminderPaidAndCustomerIgnore()
        {
            using (var window = MainWindow.Start())
            {
                // The reminder is not accounted and not paid; setting Paid must work on such a
                // reminder.
                long remind = window.Seed("BillRemind", "Active", true, "Number", 3L, "Accounted", false, "Paid", false);
                window.Find<ListView>("listViewBillRemind").Items.Add("3");
                MouseDown(window, "listViewBillRemind");
                window.Answer = DialogResult.OK;
                var column = Open(window, "ToolStripMenuItemMassUpdate", "MassUpdateColumnForm");
                var paid = (Ekonomi.MassUpdateBoolean)Choose(window, column, 47, "MassUpdateBooleanForm");
                paid.checkBox.Checked = true;
                paid.buttonOK.PerformClick();
                Assert.True(Convert.ToBoolean(window.Scalar("SELECT Paid FROM BillRemind WHERE BillRemindID = " + remind)), Log);

                // Ignore starts false, and the check below needs it true.
                long customer = window.Seed("Customer", "Active", true, "CustomerNumber", 1004L, "Name", "Cecilia AB", "Ignore", false);
                window.Find<ListView>("listViewCustomerList").Items.Add("1004");
                MouseDown(window, "listViewCustomerList");
                window.Click("ToolStripMenuItemMassUpdate");
                // The same column form again, now for the customer list, with index 82 of its
                // Selection array.
                var ignore = (Ekonomi.MassUpdateBoolean)Choose(window, column, 82, "MassUpdateBooleanForm");
                ignore.checkBox.Checked = true;
                ignore.buttonOK.PerformClick();
                // The Ignore column is written in square brackets in this query.
                Assert.True(Convert.ToBoolean(window.Scalar("SELECT [Ignore] FROM Customer WHERE CustomerID = " + customer)), Log);
            }
        }

        // Tools > Mass Update on the payment list sets the to-account of the unaccounted payments only.
        [Fact]
        public void MassUpdateSetsToAccountOfUnaccountedPaymentsOnly()
        {
            using (var window = MainWindow.Start())
            {
                // Two payments with the same to-account, one unaccounted and one accounted.
                long open = window.Seed("Payment", "Active", true, "Accounted", false, "ToAccount", "111");
                long accounted = window.Seed("Payment", "Active", true, "Accounted", true, "ToAccount", "111");
                // Each list item carries seven texts, the payment ID first and the rest empty.
                foreach (long payment in new[] { open, accounted })
                    window.Find<ListView>("listViewPayment").Items.Add(new ListViewItem(new[] { payment.ToString(), "", "", "", "", "", "" }));
                MouseDown(window, "listViewPayment");
                window.Answer = DialogResult.OK;
                var column = Open(window, "ToolStripMenuItemMassUpdate", "MassUpdateColumnForm");
                var account = (Ekonomi.MassUpdateString)Choose(window, column, 86, "MassUpdateStringForm");
                // With Replace off, the text typed becomes the new value.
                account.checkBoxReplace.Checked = false;
                account.textBox.Text = "222";
                account.buttonOK.PerformClick();
                // The unaccounted payment must take the new account.
                Assert.True("222" == (string)window.Scalar("SELECT ToAccount FROM Payment WHERE PaymentID = " + open), Log);
                // The accounted payment must keep "111".
                Assert.Equal("111", window.Scalar("SELECT ToAccount FROM Payment WHERE PaymentID = " + accounted));
            }
        }

        // Backup > Backup Files, Restore From File: the database comes back from the file chosen in the open dialog;
        // then Delete answered Yes: the backup's file and its log entry go.
        [Fact]
        public void BackupIsRestoredFromTheChosenFileAndDeleted()
        {
            using (var window = MainWindow.Start())
            {
                string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bak");
                // A profile with Format on, which this test uses for a single backup.
                window.Insert("BackupProfile", "Active", true, "CopyOnly", false, "ExpireDays", (short)0, "FileName", file, "Format", true, "Name", "Daily", "Type", (short)0,
                    "DateCreated", DateTime.Now, "DateModified", DateTime.Now, "UserCreated", "admin", "UserModified", "admin");
                // The backup is taken before the "After" country is added, so restoring it must
                // leave no Country row.
                MainWindow.Control<Button>(Open(window, "ToolStripMenuItemDatabaseBackup", "DatabaseBackupForm"), "buttonBackup").PerformClick();
                window.Insert("Country", "Active", true, "Country", "After");
                var form = Open(window, "ToolStripMenuItemBackupFiles", "BackupFilesForm");
                // The form's private open dialog is fetched so that MainWindow.Choose can answer
                // it with the backup file.
                var open = (OpenFileDialog)form.GetType().GetField("openFileDialog", Any).GetValue(form);
                window.Answer = DialogResult.Yes;
                // The choice holds only for the using block, which covers just the restore click.
                using (MainWindow.Choose(open, file))
                    MainWindow.Control<Button>(form, "buttonRestoreFromFile").PerformClick();
                Assert.True(0L == Count(window, "Country"), Log);
                // The log is written back with the rows it held, and no blank ones.
                Assert.Equal(0L, Count(window, "BackupLog WHERE Active = 'True' AND FileName = ''"));
                // Opening the first file row chooses the backup that Delete works on.
                MainWindow.Activate(MainWindow.Control<ListView>(form, "listViewFile"), 0);
                Click(form, "buttonDelete");
                // Deleting removes the backup file from disk as well as its active BackupLog
                // entry.
                Assert.False(File.Exists(file), Log);
                Assert.Equal(0L, Count(window, "BackupLog WHERE Active = 'True' AND FileName = @f", "@f", file));
                Assert.Empty(MainWindow.Control<ListView>(form, "listViewFile").Items);
            }
        }

        // Backup > Database Backup with a profile that appends (no Format): the second backup goes to the file's next
        // position, and Backup Files restores the position chosen.
        [Fact]
        public void AppendedBackupIsRestoredByItsPosition()
        {
            using (var window = MainWindow.Start())
            {
                string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bak");
                // The same profile but with Format off, so the second backup is appended to the
                // file.
                window.Insert("BackupProfile", "Active", true, "CopyOnly", false, "ExpireDays", (short)0, "FileName", file, "Format", false, "Name", "Daily", "Type", (short)0,
                    "DateCreated", DateTime.Now, "DateModified", DateTime.Now, "UserCreated", "admin", "UserModified", "admin");
                var backup = Open(window, "ToolStripMenuItemDatabaseBackup", "DatabaseBackupForm");
                window.Insert("Country", "Active", true, "Country", "First");
                // The first backup is taken while "First" is the only country.
                MainWindow.Control<Button>(backup, "buttonBackup").PerformClick();
                window.Insert("Country", "Active", true, "Country", "Second");
                // The second backup also holds "Second".
                MainWindow.Control<Button>(backup, "buttonBackup").PerformClick();
                // Position is compared as text: the second backup must be logged at position '2'
                // of the same file.
                Assert.True(1L == Count(window, "BackupLog WHERE FileName = @f AND Position = '2'", "@f", file), Log);
                var form = (Ekonomi.BackupFiles)Open(window, "ToolStripMenuItemBackupFiles", "BackupFilesForm");
                MainWindow.Activate(MainWindow.Control<ListView>(form, "listViewFile"), 0);
                window.Answer = DialogResult.Yes;
                MainWindow.Control<Button>(form, "buttonRestore").PerformClick();
                // Position 1 is the backup taken when "First" was the only country.
                form.BackupFilesPositionForm.comboBox.SelectedItem = "1";
                MainWindow.Control<Button>(form.BackupFilesPositionForm, "buttonOK").PerformClick();
                // After the restore, "First" must be the only Country row.
                Assert.True("First" == (string)window.Scalar("SELECT Country FROM Country") && 1L == Count(window, "Country"), Log);
            }
        }

        // Database > Database Edit, Open: the table is shown read-only, with nothing to save.
        [Fact]
        public void DatabaseEditOpensATableReadOnly()
        {
            using (var window = MainWindow.Start())
            {
                window.Insert("Country", "Active", true, "Country", "Norge");
                var form = Open(window, "ToolStripMenuItemDatabaseEdit", "DatabaseEditForm");
                // The table is chosen by typing its name into the combo box.
                MainWindow.Control<ComboBox>(form, "comboBoxTables").Text = "Country";
                Click(form, "buttonOpen");
                var grid = MainWindow.Control<DataGridView>(form, "dataGridView");
                // The grid's rows are reached through its BindingSource down to the DataTable,
                // whose first row must be the inserted country.
                Assert.Equal("Norge", ((System.Data.DataTable)((BindingSource)grid.DataSource).DataSource).Rows[0]["Country"]);
                // Every column must be read-only, and Save must stay disabled.
                Assert.True(grid.Columns.Cast<DataGridViewColumn>().All(c => c.ReadOnly));
                Assert.False(MainWindow.Control<Button>(form, "buttonSave").Enabled);
            }
        }

        // Log > Log Text: an earlier date chosen lists the older entries too. Log > Errors: the chosen entry's error
        // is shown; Clear answered Yes deletes the error log and empties its list.
        [Fact]
        public void LogTextListsFromTheChosenDateAndErrorLogIsCleared()
        {
            using (var window = MainWindow.Start())
            {
                // One entry ten days old and one from now.
                window.Insert("Log", "Text", "", "Title", "Old import", "DateCreated", DateTime.Today.AddDays(-10), "UserCreated", "admin");
                window.Insert("Log", "Text", "", "Title", "New import", "DateCreated", DateTime.Now, "UserCreated", "admin");
                var form = Open(window, "ToolStripMenuItemLogText", "LogListForm");
                var list = MainWindow.Control<ListView>(form, "listViewLogList");
                // Only the entry from now is listed at first.
                Assert.True(1 == list.Items.Count, Log);
                var picker = MainWindow.Control<DateTimePicker>(form, "dateTimePickerLog");
                // The picker is focused before its value changes, and DoEvents lets the posted
                // messages run before the count is checked.
                picker.Focus();
                picker.Value = DateTime.Today.AddDays(-20);
                Application.DoEvents();
                // Going back twenty days takes in the ten-day-old entry as well, making two.
                Assert.True(2 == list.Items.Count, Log);
                // Writes an error entry through Form1's private SaveErrorLogEntry, with a time, a
                // title and the error text.
                typeof(Ekonomi.Form1).GetMethod("SaveErrorLogEntry", Any).Invoke(window.Form, new object[] { DateTime.Now, "Import failed", "disk full" });
                var errors = Open(window, "ToolStripMenuItemLogError", "LogErrorForm");
                // The entry is found by its title in SubItems[1] and selected; DoEvents then lets
                // the form show its error.
                MainWindow.Control<ListView>(errors, "listViewLogList").Items.Cast<ListViewItem>().First(i => i.SubItems[1].Text == "Import failed").Selected = true;
                Application.DoEvents();
                Assert.Equal("disk full", MainWindow.Control<TextBox>(errors, "textBoxError").Text);
                window.Answer = DialogResult.Yes;
                MainWindow.Control<Button>(errors, "buttonClear").PerformClick();
                // Clearing must delete ErrorLog.bin under the program's BIN folder.
                Assert.False(File.Exists(MainWindow.Directory + "BIN/ErrorLog.bin"), Log);
                Assert.Empty(MainWindow.Control<ListView>(errors, "listViewLogList").Items);
            }
        }

        /// <summary>
        /// Picks one entry of the column form's public Selection array by index, puts that entry's
        /// Text into comboBoxSelection, confirms with OK, and then finds and activates the form
        /// named by next. The caller casts the result to that form's type.
        /// </summary>
        static Form Choose(MainWindow window, Form column, int selection, string next)
        {
            window.Activate(column);
            // Selection and each entry's Text are read as public fields by reflection, so the
            // index must lie inside the array.
            object entry = ((Array)column.GetType().GetField("Selection").GetValue(column)).GetValue(selection);
            MainWindow.Control<ComboBox>(column, "comboBoxSelection").Text = (string)entry.GetType().GetField("Text").GetValue(entry);
            // OK opens the next form from the text in the combo box, so the text must match the
            // entry exactly.
            MainWindow.Control<Button>(column, "buttonOK").PerformClick();
            var form = window.Find<Form>(next);
            window.Activate(form);
            return form;
        }
    }
}
