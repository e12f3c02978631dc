/*
 * Opens dialogs from the maximised main window. It checks list cells by the text of their header
 * rather than by column index, and it checks that Unreachable reports nothing on the opened form.
 * It also verifies that typed payment details, group options and verification exports reach the
 * database. Private methods, including handlers, are invoked through Call on the object's runtime
 * type. Company seeds a company and a currency and runs the main form's three refreshes so that
 * the combo boxes offer them.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.Form1
{
    // Dialogs whose designer this project wrote, opened from the maximized main window: each list shows a value
    // under the header that names it, the check boxes stand in the group they belong to, payment information
    // can be typed and saved, and the verification export exports one chosen kind of transaction.
    public class DialogColumnBoxTests
    {
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        static string Said => string.Join(" | ", MainWindow.Messages);

        /// <summary>
        /// GetMethod is called on the target's runtime type, so both the dialogs' private methods
        /// and a combo box's protected OnSelectionChangeCommitted are found this way.
        /// </summary>
        static object Call(object target, string method, params object[] arguments) =>
            target.GetType().GetMethod(method, Private).Invoke(target, arguments);

        // The text of the item's cell in the column whose header reads header.
        static string Under(ListView list, ListViewItem item, string header) =>
            item.SubItems[list.Columns.Cast<ColumnHeader>().Single(c => c.Text == header).Index].Text;

        // A company Acme AB and the currency SEK, loaded into the windows' lists as the main window does.
        static void Company(MainWindow window)
        {
            window.Seed("Company", "Active", true, "Name", "Acme AB", "OrganisationNumber", "556123-4567");
            window.Seed("Currency", "Active", true, "Abbreviation", "kr", "Decimals", 2, "DefaultCurrency", true, "International", "SEK", "Name", "Krona", "Suffix", true, "UseAbbreviation", true);
            foreach (string method in new[] { "UpdateCurrenciesFromDatabase", "UpdateCurrencySettings", "UpdateCompanyLists" })
                Call(window.Form, method);
        }

        static Form Open(MainWindow window, string item, string field)
        {
            // The main window is maximised before the dialog opens, and the reachability check is
            // made at that size.
            window.Maximize();
            MainWindow.Fire(window.Find<object>(item));
            var form = window.Find<Form>(field);
            window.Activate(form);
            Assert.True(form.Visible, Said);
            // Unreachable must report nothing for the opened form.
            Assert.Empty(MainWindow.Unreachable(form));
            return form;
        }

        [Fact]
        public void CustomerTransactionShowsTheCustomerNumberAndNameUnderTheirHeaders()
        {
            using (var window = MainWindow.Start())
            {
                var form = (Ekonomi.CustomerTransaction)Open(window, "ToolStripMenuItemCustomerTransaction", "CustomerTransactionForm");
                // English is selected so that the headers read "Customer number" and "Customer
                // name".
                form.SetSelectedLanguage("en");
                // TransactionAddItem receives all of its cells as strings. Only the customer
                // number and name are checked below.
                Call(form, "TransactionAddItem", "5", "2026-01-02", "K-17", "Nils Holm", "SEK", "100", "Rent");
                var list = MainWindow.Control<ListView>(form, "listViewTransaction");
                Assert.Equal("K-17", Under(list, list.Items[0], "Customer number"));
                Assert.Equal("Nils Holm", Under(list, list.Items[0], "Customer name"));
            }
        }

        [Fact]
        public void VerificationListsTheBillNumberAndDateUnderTheirHeaders()
        {
            using (var window = MainWindow.Start())
            {
                Company(window);
                long customers = window.Seed("VerificationAccount", "Active", true, "Name", "Customers", "Number", 1510, "Type", 1);
                long sales = window.Seed("VerificationAccount", "Active", true, "Name", "Sales", "Number", 3010, "Type", 4);
                long vatAccount = window.Seed("VerificationAccount", "Active", true, "Name", "Vat", "Number", 2610, "Type", 2);
                long template = window.Seed("VerificationTemplate", "Active", true, "CompanyID", 1, "Currency", "SEK", "Text", "Bills", "TransactionType", "0");
                // The template posts debit the customer account and credit the sales and VAT
                // accounts, using AmountType 0, 1 and 2.
                foreach (var (type, debit, account) in new[] { (0, true, customers), (1, false, sales), (2, false, vatAccount) })
                    window.Seed("VerificationTemplatePost", "Active", true, "AmountType", type, "Debit", debit, "VerificationAccountID", account, "VerificationTemplateID", template);
                long vat = window.Seed("Vat", "Active", true, "AccountID_Sale", sales, "AccountID_Vat", vatAccount, "AccountID_SaleVatFree", -1, "AccountID_SaleVatFreeEU", -1, "AccountID_SaleVatFreeNotEU", -1, "Vat", 25);
                long service = window.Seed("TemplateService", "Active", true, "Name", "Work", "Number", 10, "VatID", vat, "VerificationAccountID", -1, "VatVerificationAccountID", -1);
                long customer = window.Seed("Customer", "Active", true, "CompanyID", 1, "Name", "Kund AB");
                long bill = window.Seed("Bill", "Active", true, "Billed", true, "Accounted", false, "Currency", "SEK", "CustomerID", customer, "BillNumber", 1001, "BillDate", DateTime.Today);
                // Two units at 100 with 25 percent VAT, on a bill that is billed but not yet
                // accounted, dated today, number 1001.
                window.Seed("ServicePost", "Active", true, "BillID", bill, "TemplateServiceID", service, "Amount", 2, "Price", 100, "Discount", 0, "VatPercent", 25);
                var form = (Ekonomi.Verification)Open(window, "toolStripMenuItemVerify", "VerificationForm");
                form.comboBoxCompany.Text = "Acme AB";
                form.comboBoxCurrency.Text = "SEK";
                // form.transaction[0] is the same index as the template's TransactionType "0".
                form.comboBoxTransaction.Text = form.transaction[0];
                Call(form, "comboBoxTransaction_SelectionChangeCommitted", null, EventArgs.Empty);
                MainWindow.Control<CheckBox>(form, "checkBoxDate").Checked = false;
                MainWindow.Control<Button>(form, "buttonGet").PerformClick();
                var list = MainWindow.Control<ListView>(form, "listViewVerification");
                Assert.True(1 == list.Items.Count, list.Items.Count + Said);
                // Reads the form's header texts from its fields, public or private, so the lookups
                // match whatever language the form was built with.
                string text(string field) => (string)typeof(Ekonomi.Verification).GetField(field, Private | BindingFlags.Public).GetValue(form);
                Assert.Equal("1001", Under(list, list.Items[0], text("strCommon_Number")));
                Assert.Equal(DateTime.Today, Convert.ToDateTime(Under(list, list.Items[0], text("strCommon_Date"))));
            }
        }

        // Both lists of the divide form, the current bill's and the new one's.
        [Fact]
        public void BillDivideShowsEachLineUnderItsHeaders()
        {
            using (var window = MainWindow.Start())
            {
                // The divide form is already a field of the main form, so it is used without being
                // opened.
                var form = window.Find<Ekonomi.BillDivide>("BillDivideForm");
                form.SetSelectedLanguage("en");
                foreach (string name in new[] { "listViewOld", "listViewNew" })
                {
                    var list = MainWindow.Control<ListView>(form, name);
                    // The same cells go into each list, and the assertions below read them back by
                    // header.
                    Call(form, "AddItem", list, "9", "2", "2026-01-02", "K-17", "Kund AB", "Hyra", "125");
                    Assert.Equal("2026-01-02", Under(list, list.Items[0], "Date"));
                    Assert.Equal("K-17", Under(list, list.Items[0], "Item number"));
                    Assert.Equal("Hyra", Under(list, list.Items[0], "Description"));
                    Assert.Equal("125", Under(list, list.Items[0], "Total price"));
                }
            }
        }

        // The customer's page opens the group dialog, whose list shows the group; activating it adds the customer.
        [Fact]
        public void CustomerIsAddedToAGroupFromItsPage()
        {
            using (var window = MainWindow.Start())
            {
                CustomerTests.CreateCustomer(window, "Nils Holm");
                window.Seed("CustomerGroup", "Active", true, "Name", "Gold", "CompanyID", -1);
                var form = Open(window, "buttonCustomerGroupAdd", "CustomerGroupAddForm");
                var all = MainWindow.Control<ListView>(form, "listViewAll");
                // One visible column and one row, the seeded group; a zero-width column would hide
                // the group's name.
                Assert.True(all.Columns.Count == 1 && all.Columns[0].Width > 0 && all.Items.Count == 1, Said);
                MainWindow.Activate(all, 0);
                Assert.Equal("Gold", MainWindow.Control<ListView>(form, "listViewAdded").Items.Cast<ListViewItem>().Single().Text);
                // The active group post belongs to the only customer, so activating the row saved
                // the membership.
                Assert.Equal(window.Scalar("SELECT CustomerID FROM Customer"), window.Scalar("SELECT CustomerID FROM CustomerGroupPost WHERE Active = 1"));
            }
        }

        // Each of the advanced dialog's check boxes stands in the group of its kind (made, printed, printed to
        // file), within reach; one ticked in the file group is saved to its column.
        [Fact]
        public void GroupAdvancedCheckBoxesStandInTheirGroupsAndAreSaved()
        {
            using (var window = MainWindow.Start())
            {
                window.Seed("CustomerGroup", "Active", true, "Name", "Gold", "CompanyID", -1);
                var form = (Ekonomi.CustomerGroups)Open(window, "ToolStripMenuItemCustomerGroup", "CustomerGroupForm");
                MainWindow.Activate(MainWindow.Control<ListView>(form, "listViewCustomerGroup"), 0);
                var advanced = form.CustomerGroupAdvancedForm;
                // Keeps this text if the dialog never became visible, which fails the assertion
                // below.
                string misplaced = "not shown";
                // buttonAdvanced opens the dialog modally, so PerformClick does not return until
                // the dialog closes. The checks therefore run from timer ticks inside the dialog's
                // message loop.
                var timer = new Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    if (!advanced.Visible) return;
                    // Stopping at once keeps the checks to a single run while the dialog is open.
                    timer.Stop();
                    var boxes = advanced.GetType().GetFields(Private | BindingFlags.Public).Where(f => f.FieldType == typeof(CheckBox)).Select(f => (CheckBox)f.GetValue(advanced)).ToList();
                    // Maps a box to the group its name suffix requires. For example,
                    // checkBoxNextBillPrintFile belongs in groupBoxNextPrintFile, and a name
                    // ending in Print belongs in groupBoxNextPrint.
                    string group(CheckBox box) => box.Name.EndsWith("PrintFile") ? "groupBoxNextPrintFile" : box.Name.EndsWith("Print") ? "groupBoxNextPrint" : "groupBoxNext";
                    // Misplaced box names and unreachable controls are joined into one string, so
                    // "" means neither was found.
                    misplaced = string.Join(",", boxes.Where(b => b.Parent.Name != group(b)).Select(b => b.Name).Concat(MainWindow.Unreachable(advanced)));
                    advanced.checkBoxNextBillPrintFile.Checked = true;
                    advanced.buttonOK.PerformClick();
                    // If OK leaves the dialog open, Cancel closes it so that ShowDialog returns
                    // and the test cannot hang.
                    if (advanced.Visible) advanced.DialogResult = DialogResult.Cancel;
                };
                timer.Start();
                MainWindow.Control<Button>(form, "buttonAdvanced").PerformClick();
                timer.Stop();
                Assert.Equal("", misplaced);
                Assert.Equal(true, window.Scalar("SELECT NextBillPrintFile FROM CustomerGroup"));
            }
        }

        // A payment's payer typed in its payment information and saved with Save Changes.
        [Fact]
        public void PaymentInformationIsTypedAndSaved()
        {
            MainWindow.Run(window =>
            {
                // A payment with BillID -1, the one row that the payment search will list.
                window.Seed("Payment", "Active", true, "BillID", -1, "Amount", 250.0, "Currency", "SEK", "OCR", "10016");
                window.Find<TabControl>("tabControlMain").SelectedTab = window.Find<TabPage>("tabPagePayment");
                window.Click("buttonPaymentSearch");
                MainWindow.Activate(window.Find<ListView>("listViewPayment"), 0);
                var info = Open(window, "buttonPaymentInfo", "PaymentInfoForm");
                var name = MainWindow.Control<TextBox>(info, "textBoxName1");
                Assert.False(name.ReadOnly);
                // The name box is focused and the text typed, and DoEvents lets the box's handlers
                // run before saving.
                name.Focus();
                name.Text = "Bertil AB";
                Application.DoEvents();
                // The payment is saved by the main window's Save Changes button, not by a button
                // on the information form.
                window.Click("buttonPaymentSaveChanges");
                Assert.True("Bertil AB".Equals(window.Scalar("SELECT Name1 FROM Payment")), Said);
            });
        }

        // Of a bill's and a payment's verification, only the bill's kind is moved to the export list and
        // exported, and marked as exported.
        [Fact]
        public void VerificationExportExportsOneChosenKindAndMarksIt()
        {
            using (var window = MainWindow.Start())
            {
                Company(window);
                long bank = window.Seed("VerificationAccount", "Active", true, "Name", "Bank", "Number", 1930, "Type", 1);
                long sales = window.Seed("VerificationAccount", "Active", true, "Name", "Sales", "Number", 3010, "Type", 4);
                foreach (var (number, table) in new[] { (7, "Bill"), (8, "Payment") })
                {
                    long id = window.Seed("Verification", "Active", true, "CompanyID", 1, "Currency", "SEK", "Date", DateTime.Today, "Exported", false, "Number", number, "Serie", "A", "TableID", 0, "TableName", table, "Text", table);
                    window.Seed("VerificationPost", "Active", true, "Amount", 100.0, "Text", "", "VerificationAccountID", bank, "VerificationID", id);
                    window.Seed("VerificationPost", "Active", true, "Amount", -100.0, "Text", "", "VerificationAccountID", sales, "VerificationID", id);
                }
                var form = (Ekonomi.VerificationExport)Open(window, "ToolStripMenuItemExport", "VerificationExportForm");
                // Setting SelectedItem in code raises no SelectionChangeCommitted, so the
                // protected method that raises it is invoked to load the company's data.
                form.comboBoxCompany.SelectedItem = "Acme AB";
                Call(form.comboBoxCompany, "OnSelectionChangeCommitted", EventArgs.Empty);
                form.comboBoxCurrency.Text = "SEK";
                Assert.Empty(MainWindow.Unreachable(form));
                MainWindow.Control<DateTimePicker>(form, "dateTimePickerFrom").Value = new DateTime(DateTime.Today.Year, 1, 1);
                MainWindow.Control<CheckBox>(form, "checkBoxNotExported").Checked = true;
                var choose = MainWindow.Control<ListView>(form, "listViewDontExport");
                // Index 0 of the form's transaction names is the bill kind, and it is looked up in
                // the choice list by that text.
                string bills = ((string[])typeof(Ekonomi.VerificationExport).GetField("transaction", Private).GetValue(form))[0];
                // Activating the bill row moves that kind into the list of kinds to export.
                MainWindow.Activate(choose, choose.Items.Cast<ListViewItem>().Select(i => i.Text).ToList().IndexOf(bills));
                string file = Path.GetTempFileName() + ".si";
                Call(form, "Export", file);
                Assert.True(File.Exists(file), Said);
                string text = File.ReadAllText(file);
                // The trailing space keeps "#VER A 7" from matching a longer number such as 70,
                // and verification 8 must be missing from the file.
                Assert.True(text.Contains("#VER A 7 ") && !text.Contains("#VER A 8 "), text + Said);
                Assert.Equal(true, window.Scalar("SELECT Exported FROM Verification WHERE Number = 7"));
                // Verification 8 stays not exported, so only the chosen kind was marked.
                Assert.Equal(false, window.Scalar("SELECT Exported FROM Verification WHERE Number = 8"));
            }
        }
    }
}
