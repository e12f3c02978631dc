/*
 * Drives the customer windows of the main form end to end: each test starts a MainWindow, seeds
 * rows, clicks menus and buttons by control name and reads the database back with Scalar to check
 * what the click saved. LoadCustomer and OpenCompany are shared setups that leave a customer or a
 * company loaded for later steps. Events that a change made in code does not raise (mouse clicks,
 * Leave, column clicks, cell double clicks) are raised through reflection on the control's
 * protected On methods. Before a delete, Answer is set to Yes, and failing asserts carry the
 * joined Messages as their text.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.Customers
{
    public class CustomerJobTests
    {
        /// <summary>
        /// Looks up the protected handler by name on Control and invokes it with one argument. A
        /// name that matches no method makes GetMethod return null, so Invoke throws.
        /// </summary>
        static void Raise(Control control, string method, EventArgs e) =>
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });

        // A name saved from the window its menu item opens, for the company chosen, is chosen in the
        // list (its company shown again), renamed with Save Changes and then deleted (the question
        // answered Yes): the row stays, inactive.
        [Theory]
        [InlineData("ToolStripMenuItemSupplier", "SupplierForm", "Supplier", "listViewSupplier")]
        [InlineData("ToolStripMenuItemCampaign", "CampaignForm", "Campaign", "listViewCampaign")]
        [InlineData("ToolStripMenuItemCustomerGroup", "CustomerGroupForm", "CustomerGroup", "listViewCustomerGroup")]
        public void NameIsRenamedAndDeleted(string menu, string field, string table, string listName)
        {
            using (var w = MainWindow.Start())
            {
                // Seed's return value is used as the company's key, which the saved row's
                // CompanyID must equal.
                long acme = w.Seed("Company", "Active", true, "Name", "Acme");
                w.Click(menu);
                var form = w.Find<Form>(field);
                w.Activate(form);
                var company = MainWindow.Control<ComboBox>(form, "comboBoxCompany");
                company.Text = "Acme";
                var name = MainWindow.Control<TextBox>(form, "textBoxName");
                name.Focus();
                name.Text = "Alfa";
                MainWindow.Control<Button>(form, "buttonSaveNew").PerformClick();
                // Shows that the company typed into the combo box was turned into that company's
                // key on save.
                Assert.Equal(acme, Convert.ToInt64(w.Scalar("SELECT CompanyID FROM " + table)));
                var list = MainWindow.Control<ListView>(form, listName);
                // Clear empties the fields first, so the company shown afterwards can only have
                // come from loading the chosen row.
                MainWindow.Control<Button>(form, "buttonClear").PerformClick();
                MainWindow.Activate(list, 0);
                Assert.Equal("Acme", company.Text);
                name.Focus();
                name.Text = "Beta";
                MainWindow.Control<Button>(form, "buttonSaveChanges").PerformClick();
                // object.Equals on the returned value avoids a type mismatch between the string
                // and the database object, and the joined Messages become the failure text.
                Assert.True("Beta".Equals(w.Scalar("SELECT Name FROM " + table)), string.Join(" | ", MainWindow.Messages));
                MainWindow.Activate(list, 0);
                w.Answer = DialogResult.Yes;
                MainWindow.Control<Button>(form, "buttonDelete").PerformClick();
                // The delete keeps the row and sets Active to false, so the row is read back
                // rather than counted; the list must then be empty.
                Assert.True(Equals(false, w.Scalar("SELECT Active FROM " + table)), string.Join(" | ", MainWindow.Messages));
                Assert.Empty(list.Items);
            }
        }
        // A customer of a company, with terms, loaded into the main window's customer tab as its list's select loads it.
        internal static long LoadCustomer(MainWindow w)
        {
            // The term and delivery rows are inserted inline, and their returned keys become the
            // customer's TermID and TermDeliveryID.
            long company = w.Seed("Company", "Active", true, "Name", "Acme");
            long id = w.Seed("Customer", "Active", true, "CustomerNumber", 1001, "Name", "Nils Holm", "CompanyID", company,
                "TermID", w.Insert("Term", "Text", "30 days", "Days", 30), "TermDeliveryID", w.Insert("TermDelivery", "Text", "Post"));
            // The customer tab must be the selected one before its search is used.
            w.Find<TabControl>("tabControlMain").SelectedTab = w.Find<TabPage>("tabPageMainCustomer");
            w.Find<ComboBox>("comboBoxCustomerName").Text = "Nils Holm";
            w.Click("buttonCustomerSearch");
            // Items[0] throws if the search by name found nothing; the select button then loads
            // the chosen row into the customer tab.
            w.Find<ListView>("listViewCustomerList").Items[0].Selected = true;
            w.Click("buttonCustomerListSelect");
            return id;
        }

        internal static Form OpenCompany(MainWindow w)
        {
            w.Click("ToolStripMenuItemCompany");
            var form = w.Find<Form>("CompanyForm");
            w.Activate(form);
            // buttonNew adds a company, which gives the list the row that item 0 refers to.
            MainWindow.Control<Button>(form, "buttonNew").PerformClick();
            var companies = MainWindow.Control<ListView>(form, "listViewCompany");
            companies.Items[0].Selected = true;
            // Setting Selected in code raises no mouse event, so the click that loads the chosen
            // company is raised by reflection at a point inside the list.
            Raise(companies, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            return form;
        }

        // Leaving a changed field of the chosen company saves it, as does ticking F-skatt; Close saves
        // its bill paths.
        [Fact]
        public void CompanyIsSavedOnLeaveAndItsBillPathsOnClose()
        {
            using (var w = MainWindow.Start())
            {
                var form = OpenCompany(w);
                var name = MainWindow.Control<TextBox>(form, "textBoxName");
                name.Focus();
                name.Text = "Acme AB";
                // Giving focus and changing Text do not move focus away, so Leave is raised
                // directly to start the save.
                Raise(name, "OnLeave", EventArgs.Empty);
                Assert.True("Acme AB".Equals(w.Scalar("SELECT Name FROM Company")), string.Join(" | ", MainWindow.Messages));
                var fskatt = MainWindow.Control<CheckBox>(form, "checkBoxFskatt");
                fskatt.Focus();
                // Inverting the box instead of setting it to true makes the change real whatever
                // the saved start value, and the assert below compares with the new state.
                fskatt.Checked = !fskatt.Checked;
                Assert.Equal(fskatt.Checked, w.Scalar("SELECT Fskatt FROM Company"));
                // The bill path is only typed, with no Leave, so the value read back after Close
                // shows that Close saves it.
                MainWindow.Control<TextBox>(form, "textBoxBillPath1").Text = "bill.eet";
                MainWindow.Control<Button>(form, "buttonClose").PerformClick();
                Assert.Equal("bill.eet", w.Scalar("SELECT BillPath1 FROM Company"));
            }
        }

        // A reference of the company, chosen in its list, is renamed with Save Changes and deleted;
        // the company is deleted only while no active customer belongs to it.
        [Fact]
        public void CompanyReferenceAndCompanyAreDeleted()
        {
            using (var w = MainWindow.Start())
            {
                var form = OpenCompany(w);
                // The reference controls are on their own tab, which is selected before they are
                // used.
                MainWindow.Control<TabControl>(form, "tabControlMain").SelectedTab = MainWindow.Control<TabPage>(form, "tabPageReference");
                var name = MainWindow.Control<TextBox>(form, "textBoxOurReferenceName");
                name.Focus();
                name.Text = "Eva Berg";
                MainWindow.Control<Button>(form, "buttonOurReferenceSaveNew").PerformClick();
                // The saved reference is chosen in its list before Save Changes, so the change
                // goes to that row.
                MainWindow.Activate(MainWindow.Control<ListView>(form, "listViewOurReference"), 0);
                name.Focus();
                name.Text = "Eva Lund";
                MainWindow.Control<Button>(form, "buttonOurReferenceSaveChanges").PerformClick();
                Assert.True("Eva Lund".Equals(w.Scalar("SELECT Name FROM OurReference")), string.Join(" | ", MainWindow.Messages));
                MainWindow.Activate(MainWindow.Control<ListView>(form, "listViewOurReference"), 0);
                w.Answer = DialogResult.Yes;
                MainWindow.Control<Button>(form, "buttonOurReferenceDelete").PerformClick();
                Assert.Equal(false, w.Scalar("SELECT Active FROM OurReference"));
                // An active customer is tied to the company's key, so the first delete below must
                // leave the company active.
                long customer = w.Seed("Customer", "Active", true, "CustomerNumber", 1001, "Name", "Nils Holm", "CompanyID", w.Scalar("SELECT CompanyID FROM Company"));
                MainWindow.Control<Button>(form, "buttonDelete").PerformClick();
                Assert.Equal(true, w.Scalar("SELECT Active FROM Company"));
                // Scalar also runs an update with a named parameter; with the customer inactive,
                // the second delete of the company goes through.
                w.Scalar("UPDATE Customer SET Active = 'False' WHERE CustomerID = @id", "@id", customer);
                MainWindow.Control<Button>(form, "buttonDelete").PerformClick();
                Assert.True(Equals(false, w.Scalar("SELECT Active FROM Company")), string.Join(" | ", MainWindow.Messages));
            }
        }

        // The customer's transactions are listed by the customer search, not by a search of another period;
        // one chosen is changed and deleted.
        [Fact]
        public void CustomerTransactionIsListedChangedAndDeleted()
        {
            using (var w = MainWindow.Start())
            {
                long customer = LoadCustomer(w);
                // The window is activated again after Module1.g_int is set to the customer's key,
                // so that activation runs with that key in place.
                w.Click("ToolStripMenuItemCustomerTransaction");
                var form = w.Form.CustomerTransactionForm;
                w.Activate(form);
                Ekonomi.Module1.g_int = customer;
                w.Activate(form);
                var amount = MainWindow.Control<TextBox>(form, "textBoxAmount");
                amount.Focus();
                amount.Text = "100";
                MainWindow.Control<Button>(form, "buttonSaveNew").PerformClick();
                // Clear empties the list and fields, so any row listed later comes from a search.
                MainWindow.Control<Button>(form, "buttonClear").PerformClick();
                // The date search lists only the transactions of its period; the customer search the customer's.
                MainWindow.Control<CheckBox>(form, "checkBoxSearchDate").Checked = true;
                // The period runs from nine days ago to yesterday, which leaves out the
                // transaction saved today, so the date search must list nothing.
                MainWindow.Control<DateTimePicker>(form, "dateTimePickerSearchFrom").Value = DateTime.Today.AddDays(-9);
                MainWindow.Control<DateTimePicker>(form, "dateTimePickerSearchTo").Value = DateTime.Today.AddDays(-1);
                MainWindow.Control<Button>(form, "buttonSearch").PerformClick();
                var list = MainWindow.Control<ListView>(form, "listViewTransaction");
                Assert.Empty(list.Items);
                // The customer search ignores that period and lists the one transaction of the
                // loaded customer.
                MainWindow.Control<Button>(form, "buttonSearchCustomer").PerformClick();
                Assert.Single(list.Items);
                MainWindow.Activate(list, 0);
                amount.Focus();
                amount.Text = "250";
                MainWindow.Control<Button>(form, "buttonSaveChanges").PerformClick();
                Assert.True(250.0 == Convert.ToDouble(w.Scalar("SELECT Amount FROM CustomerTransaction")), string.Join(" | ", MainWindow.Messages));
                MainWindow.Activate(list, 0);
                w.Answer = DialogResult.Yes;
                MainWindow.Control<Button>(form, "buttonDelete").PerformClick();
                Assert.Equal(false, w.Scalar("SELECT Active FROM CustomerTransaction"));
                Assert.Empty(list.Items);
            }
        }

        // The transactions sort by date, also in a culture whose short dates do not sort as text.
        [Fact]
        public void CustomerTransactionsSortByDate()
        {
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // The culture is saved and replaced with en-US, where the month comes first in short
            // dates, because the list parses its dates with the current culture.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
            try
            {
                // The form is hidden, not disposed: its Dispose throws on the timer it never creates.
                var form = new Ekonomi.CustomerTransaction();
                form.Show();
                var list = MainWindow.Control<ListView>(form, "listViewTransaction");
                // The dates are added out of order; compared as text they would sort by their
                // leading month digits and not by year, so only a comparison as dates gives the
                // expected order.
                foreach (var date in new[] { "1/3/2026", "12/5/2025", "6/1/2025" })
                    list.Items.Add(new ListViewItem(new[] { "1", date, "", "", "", "", "" }));
                // ListView.OnColumnClick is protected, so the header click on column 1 is raised
                // by reflection to start the sort.
                typeof(ListView).GetMethod("OnColumnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { new ColumnClickEventArgs(1) });
                form.Hide();
                Assert.Equal("6/1/2025 12/5/2025 1/3/2026", string.Join(" ", list.Items.Cast<ListViewItem>().Select(item => item.SubItems[1].Text)));
            }
            finally
            {
                // Restored in finally, so an assertion that fails above does not leave en-US on
                // the thread for later tests.
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        // Activating a group of the customer's added ones takes the customer out of that group.
        [Fact]
        public void CustomerIsRemovedFromAGroup()
        {
            using (var w = MainWindow.Start())
            {
                long customer = LoadCustomer(w);
                long group = w.Seed("CustomerGroup", "Active", true, "CompanyID", -1, "Name", "Gold");
                // The post ties the customer to the group, so the group is listed among the
                // customer's added ones.
                w.Insert("CustomerGroupPost", "Active", true, "CustomerGroupID", group, "CustomerID", customer);
                w.Find<TabControl>("tabControlCustomerExpanded").SelectedTab = w.Find<TabPage>("tabPageCustomerGroup");
                w.Click("buttonCustomerGroupAdd");
                var form = w.Form.CustomerGroupAddForm;
                w.Activate(form);
                var added = MainWindow.Control<ListView>(form, "listViewAdded");
                // Activating the only added group removes the customer from it: the list becomes
                // empty and the post's Active becomes false rather than the row being deleted.
                MainWindow.Activate(added, 0);
                Assert.Empty(added.Items);
                Assert.True(Equals(false, w.Scalar("SELECT Active FROM CustomerGroupPost")), string.Join(" | ", MainWindow.Messages));
            }
        }

        // A due follow-up chosen in the list is moved to a later date, which takes it off the
        // list until a later until-date is chosen; another is closed with the don't-follow-up button.
        [Fact]
        public void FollowUpIsMovedAndClosed()
        {
            using (var w = MainWindow.Start())
            {
                long customer = LoadCustomer(w);
                // Both notes are due today; they differ only in comment and in their dates of one
                // and two days ago.
                foreach (var text in new[] { "Ring", "Skriv" })
                    w.Seed("TableNote", "Active", true, "TableName", "Customer", "TableID", customer, "Date", DateTime.Today.AddDays(text == "Ring" ? -1 : -2), "Comment", text, "FollowUp", true, "FollowUpDate", DateTime.Today);
                w.Click("ToolStripMenuItemTableNoteFollowUp");
                var form = w.Form.NoteFollowUpForm;
                w.Activate(form);
                var list = form.listViewNote;
                Assert.Equal(2, list.Items.Count);
                // The list order is not assumed: the note is found by its comment, shown in column
                // 4.
                int ring = list.Items[0].SubItems[4].Text == "Ring" ? 0 : 1;
                list.Items[ring].Selected = true;
                // Selecting in code raises no mouse event, so the mouse-up that loads the chosen
                // note is raised directly.
                Raise(list, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                // Changing the picker alone saves the new follow-up date, three days ahead, which
                // lies past the list's until-date, so the note leaves the list.
                form.dateTimePickerFollowUp.Value = DateTime.Today.AddDays(3);
                Assert.True(DateTime.Today.AddDays(3).Equals(w.Scalar("SELECT FollowUpDate FROM TableNote WHERE Comment = 'Ring'")), string.Join(" | ", MainWindow.Messages));
                Assert.Single(list.Items);
                list.Items[0].Selected = true;
                Raise(list, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                // With the other note chosen, this button sets its FollowUp to false instead of
                // moving its date.
                form.buttonDontFollowUp.PerformClick();
                Assert.Equal(false, w.Scalar("SELECT FollowUp FROM TableNote WHERE Comment = 'Skriv'"));
                // A later until-date lists the moved follow-up again.
                form.dateTimePicker.Value = DateTime.Today.AddDays(5);
                Assert.Equal("Ring", list.Items.Cast<ListViewItem>().Single().SubItems[4].Text);
            }
        }
        // The files menu's delete takes the chosen stored file off the customer. A customer with a
        // billed bill is not deleted; one whose bills are not billed yet is, with those bills.
        [Fact]
        public void CustomerFileAndCustomerAreDeleted()
        {
            using (var w = MainWindow.Start())
            {
                long customer = LoadCustomer(w);
                // A stored file of one byte for the loaded customer; the customer was already
                // loaded, and the files list must already show the file.
                w.Insert("FileTable", "CustomerID", customer, "FileBinary", new byte[] { 1 }, "FileName", "offer.pdf", "DateCreated", DateTime.Now, "DateModified", DateTime.Now);
                var files = w.Find<ListView>("listViewCustomerFiles");
                w.Find<TabControl>("tabControlCustomerExpanded").SelectedTab = w.Find<TabPage>("tabPageCustomerFiles");
                files.Items[0].Selected = true;
                // A right mouse-up is raised on the chosen file before the files menu's delete
                // item is clicked.
                Raise(files, "OnMouseUp", new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
                w.Answer = DialogResult.Yes;
                w.Click("ToolStripMenuItemCustomerDeleteFiles");
                Assert.True(Equals(false, w.Scalar("SELECT Active FROM FileTable")), string.Join(" | ", MainWindow.Messages));
                // A billed bill of the customer must stop the delete, so Customer stays active.
                w.Seed("Bill", "Active", true, "Billed", true, "CustomerID", customer, "BillNumber", 5001);
                w.Click("buttonCustomerDelete");
                Assert.Equal(true, w.Scalar("SELECT Active FROM Customer"));
                // Once no bill is billed, the delete goes through and sets Active to false on the
                // customer and on its bill, and empties the customer list.
                w.Scalar("UPDATE Bill SET Billed = 'False'");
                w.Click("buttonCustomerDelete");
                Assert.True(Equals(false, w.Scalar("SELECT Active FROM Customer")), string.Join(" | ", MainWindow.Messages));
                Assert.Equal(false, w.Scalar("SELECT Active FROM Bill"));
                Assert.Empty(w.Find<ListView>("listViewCustomerList").Items);
            }
        }

        // A template's fee is saved as the chosen fee's identity and loaded back as its number; the
        // template is renamed with Save Changes, handed to the customer form by Select, and deleted.
        [Fact]
        public void TemplateFeeIsSavedAndHandedToTheCustomer()
        {
            using (var w = MainWindow.Start())
            {
                // The fee is seeded with number 7, and the returned key is what the template must
                // store as FeeID.
                long fee = w.Seed("TemplateFee", "Active", true, "Number", 7, "Name", "Avi");
                w.Insert("Term", "Text", "10 days", "Days", 10);
                w.Insert("TermDelivery", "Text", "Post");
                // The fee and term lists are filled again as their saves fill them.
                foreach (var update in new[] { "LoadTemplateFeeIntoComboBox", "UpdateTermsFromDatabase", "UpdateDeliveryTermsFromDatabase" })
                    w.Form.GetType().GetMethod(update, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(w.Form, null);
                w.Click("toolStripMenuItemCustomerTemplate");
                var form = w.Form.CustomerTemplateForm;
                w.Activate(form);
                var name = MainWindow.Control<TextBox>(form, "textBoxName");
                name.Focus();
                name.Text = "Avgift";
                form.comboBoxCustomerTerms.Text = "10 days";
                form.comboBoxCustomerDeliveryTerms.Text = "Post";
                form.checkBoxCustomerFee.Checked = true;
                // The fee is chosen by its number as the combo box shows it, though its key is
                // what is saved.
                form.comboBoxCustomerFee.Text = "7";
                MainWindow.Control<Button>(form, "buttonSaveNew").PerformClick();
                Assert.True(fee.Equals(Convert.ToInt64(w.Scalar("SELECT FeeID FROM CustomerTemplate"))), string.Join(" | ", MainWindow.Messages));
                MainWindow.Control<Button>(form, "buttonClear").PerformClick();
                // Clear empties the fee box, so the number shown after the list row is activated
                // comes from loading the template.
                Assert.Equal("", form.comboBoxCustomerFee.Text);
                MainWindow.Activate(MainWindow.Control<ListView>(form, "listView"), 0);
                Assert.Equal("7", form.comboBoxCustomerFee.Text);
                name.Focus();
                name.Text = "Standard";
                MainWindow.Control<Button>(form, "buttonSaveChanges").PerformClick();
                Assert.Equal("Standard", w.Scalar("SELECT Name FROM CustomerTemplate"));
                // Select copies the template to the main window's customer fields, whose fee box
                // and check box are then read.
                form.buttonSelect.PerformClick();
                Assert.True(w.Find<CheckBox>("checkBoxCustomerFee").Checked);
                Assert.Equal("7", w.Find<ComboBox>("comboBoxCustomerFee").Text);
                // The menu opens the same form instance again, so its list and controls are still
                // valid here.
                w.Click("toolStripMenuItemCustomerTemplate");
                w.Activate(form);
                MainWindow.Activate(MainWindow.Control<ListView>(form, "listView"), 0);
                w.Answer = DialogResult.Yes;
                // Messages is emptied right before the delete, so the count below holds only what
                // the delete showed.
                MainWindow.Messages.Clear();
                MainWindow.Control<Button>(form, "buttonDelete").PerformClick();
                Assert.Equal(false, w.Scalar("SELECT Active FROM CustomerTemplate"));
                // The confirmation is the only message the delete shows.
                Assert.Single(MainWindow.Messages);
            }
        }
        // The transaction window's customer button opens its customer search; the customer chosen
        // there is loaded when the window is active again.
        [Fact]
        public void TransactionCustomerIsChosenInTheSearch()
        {
            using (var w = MainWindow.Start())
            {
                LoadCustomer(w);
                w.Click("ToolStripMenuItemCustomerTransaction");
                var form = w.Form.CustomerTransactionForm;
                w.Activate(form);
                // The customer button sets CustomerSearchForm, which is then driven like any other
                // window.
                MainWindow.Control<Button>(form, "buttonCustomer").PerformClick();
                var search = form.CustomerSearchForm;
                w.Activate(search);
                MainWindow.Control<ComboBox>(search, "comboBoxSearch").Text = "Nils";
                MainWindow.Control<Button>(search, "buttonSearch").PerformClick();
                // Activating the only search result chooses it and hides the search window.
                MainWindow.Activate(MainWindow.Control<ListView>(search, "listViewSearchResult"), 0);
                Assert.False(search.Visible);
                // The customer number appears only after the transaction window is activated
                // again, not when the result is chosen.
                w.Activate(form);
                Assert.Equal("1001", MainWindow.Control<TextBox>(form, "textBoxCustomerNumber").Text);
            }
        }

        // A double click on a list period cell of the customer grid opens the period dialog, with its
        // Swedish title and check boxes; its OK saves the period to that customer, an open end as 2100-01-01.
        [Fact]
        public void ListPeriodIsSavedFromTheCustomerGrid()
        {
            using (var w = MainWindow.Start())
            {
                LoadCustomer(w);
                var grid = w.Find<DataGridView>("dataGridViewCustomer");
                // The current cell is picked by column name, so the column index passed to the
                // double click is that of ListDateTimeFrom.
                grid.CurrentCell = grid.Rows[0].Cells["ListDateTimeFrom"];
                // OnCellDoubleClick is protected on DataGridView, so the double click on row 0 is
                // raised by reflection.
                typeof(DataGridView).GetMethod("OnCellDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { new DataGridViewCellEventArgs(grid.CurrentCell.ColumnIndex, 0) });
                var period = w.Form.CustomerListToFromDateForm;
                Assert.True(period.Visible);
                // Title and both check box texts are joined with spaces, so one comparison checks
                // all three.
                Assert.Equal("Datum och tid Från Till", period.Text + " " + period.checkBoxDateFrom.Text + " " + period.checkBoxDateTo.Text);
                period.checkBoxDateFrom.Checked = true;
                period.dateTimePickerDateFrom.Value = new DateTime(2026, 5, 1);
                period.dateTimePickerTimeFrom.Value = new DateTime(2026, 5, 1, 8, 0, 0);
                // With the end box unchecked the period has no end, and the stored end date must
                // be the one for an open end.
                period.checkBoxDateTo.Checked = false;
                period.buttonOK.PerformClick();
                Assert.True(new DateTime(2026, 5, 1, 8, 0, 0).Equals(w.Scalar("SELECT ListDateTimeFrom FROM Customer")), string.Join(" | ", MainWindow.Messages));
                Assert.Equal(new DateTime(2100, 1, 1), w.Scalar("SELECT ListDateTimeTo FROM Customer"));
            }
        }
            // The sales tools' action takes the user's priority customer before the others, and passes
        // over one whose list period has not begun.
        [Fact]
        public void SalesToolsTakesThePriorityCustomerFirst()
        {
            using (var w = MainWindow.Start())
            {
                LoadCustomer(w);
                // An OurReference row with UserName admin, whose key both customers get as
                // AssignedOurReferenceID.
                long me = w.Seed("OurReference", "Active", true, "CompanyID", -1, "Name", "Admin", "UserName", "admin");
                w.Scalar("UPDATE Customer SET AssignedOurReferenceID = @me", "@me", me);
                // The second customer shares the loaded customer's company and terms, and is the
                // only one with ListPriority set.
                w.Seed("Customer", "Active", true, "CustomerNumber", 1002, "Name", "Eva Berg", "AssignedOurReferenceID", me, "ListPriority", true,
                    "CompanyID", w.Scalar("SELECT CompanyID FROM Customer"), "TermID", w.Scalar("SELECT TermID FROM Customer"), "TermDeliveryID", w.Scalar("SELECT TermDeliveryID FROM Customer"));
                w.Click("toolStripMenuItemSalesTools");
                // The action loads the customer it takes into the main window's customer name box,
                // which is read next.
                w.Form.SalesToolsForm.buttonAction.PerformClick();
                var name = w.Find<ComboBox>("comboBoxCustomerName");
                Assert.True("Eva Berg" == name.Text, string.Join(" | ", MainWindow.Messages));
                // Moving the priority customer's list start to tomorrow means its period has not
                // begun, so the next action takes the other customer.
                w.Scalar("UPDATE Customer SET ListDateTimeFrom = @tomorrow WHERE CustomerNumber = 1002", "@tomorrow", DateTime.Today.AddDays(1));
                w.Form.SalesToolsForm.buttonAction.PerformClick();
                Assert.Equal("Nils Holm", name.Text);
            }
        }
    }
}
