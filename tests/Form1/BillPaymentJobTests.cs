/*
 * Drives the main window and the forms it opens (bill, search, note, credit, divide, post) as a
 * user would, and checks the outcome in the database or in controls. Each test seeds rows with
 * window.Seed, selects tabs with Tab, and presses buttons. After each action it pumps the message
 * queue with Application.DoEvents so the handlers' work is done before the next step. Results are
 * read back with window.Scalar or from control state. The main window is started lazily on first
 * use of window and disposed in Dispose. Every failure text ends with the messages the program
 * showed, through Said.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.Form1
{
    // Bill, reminder, credit bill and payment jobs of the main window and the bill form, from the program's start.
    public class BillPaymentJobTests : IDisposable
    {
        /// <summary>
        /// Stays null until a test first touches window; Dispose relies on that to start nothing
        /// for a test that never used it.
        /// </summary>
        MainWindow started;

        // Started in the test, never in the constructor (see SynchronizationContextReset); searches list up to 100 rows.
        MainWindow window
        {
            get
            {
                if (started != null) return started;
                started = MainWindow.Start();
                // Sets the private field to 100 before SetStringSqlRowMax is invoked, so that
                // method runs with the raised limit. The setter needs the exact field type, so the
                // value is cast to short.
                typeof(Ekonomi.Form1).GetField("searchMaxResults", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(started.Form, (short)100);
                typeof(Ekonomi.Form1).GetMethod("SetStringSqlRowMax", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(started.Form, null);
                return started;
            }
        }

        /// <summary>
        /// xUnit makes a new instance for each test and calls Dispose after it, so every test gets
        /// its own main window.
        /// </summary>
        public void Dispose() => started?.Dispose();

        /// <summary>
        /// Joins the program's recorded messages with " | " so a failed assertion shows what the
        /// program told the user.
        /// </summary>
        string Said => string.Join(" | ", MainWindow.Messages);

        /// <summary>
        /// Compares string forms, so values of different types can match. For example, Is(2,
        /// Scalar("SELECT COUNT(*)…")) passes whether the count comes back as an int or a long, and
        /// a long id matches a form field holding its digits.
        /// </summary>
        void Is(object expected, object actual) => Assert.True(Convert.ToString(expected) == Convert.ToString(actual), expected + " != " + actual + "; " + Said);

        void Tab(params string[] names)
        {
            // Names come in pairs: a tab control, then the page to select on it. An odd count
            // throws at names[i + 1]. Outer controls are listed before inner ones, so the inner
            // page is selected once its parent page is showing.
            for (int i = 0; i < names.Length; i += 2) window.Find<TabControl>(names[i]).SelectedTab = window.Find<TabPage>(names[i + 1]);
            Application.DoEvents();
        }

        static void Press(Form form, string name)
        {
            // The click is followed by a pump of the message queue so that anything the handler
            // queued has run before the caller checks results.
            MainWindow.Control<Button>(form, name).PerformClick();
            Application.DoEvents();
        }

        // A customer with one unbilled service order of 2 x 100 at 25 % VAT, terms 30 days.
        long ServiceOrder(int number, string name)
        {
            // Each call seeds its own VAT, term and delivery rows, so three calls create three of
            // each. The template number equals the customer number, and the order's bill date is
            // yesterday, so the order is already due for billing today.
            long vat = window.Seed("Vat", "Active", true, "Text", "Moms 25%", "Vat", 25.0);
            long term = window.Seed("Term", "Active", true, "Days", 30, "Text", "30 dagar");
            long delivery = window.Seed("TermDelivery", "Active", true, "Text", "Post");
            long customer = window.Seed("Customer", "Active", true, "CustomerNumber", number, "Name", name, "TermID", term, "TermDeliveryID", delivery, "BillDate", DateTime.Today);
            long template = window.Seed("TemplateService", "Active", true, "Number", number, "Name", "Skruv", "Price1", 100.0, "Unit", "st", "Currency", "SEK", "VatID", vat);
            window.Seed("OrderService", "Active", true, "CustomerID", customer, "TemplateServiceID", template, "OrderNumber", number, "Amount", 2.0, "Price", 100.0, "BillDate", DateTime.Today.AddDays(-1));
            return customer;
        }

        // A billed, unpaid bill of 250 SEK with OCR 10016 for a new customer, due a month ago.
        long OverdueBill()
        {
            // The term is 10 days. The bill has Billed set and no Paid flag, with its due date 30
            // days back, so it counts as overdue and unpaid.
            long term = window.Seed("Term", "Active", true, "Days", 10, "Text", "10 dagar"), delivery = window.Seed("TermDelivery", "Active", true, "Text", "Post");
            long customer = window.Seed("Customer", "Active", true, "CustomerNumber", 1002, "Name", "Bertil AB", "BillDate", DateTime.Today, "TermID", term, "TermDeliveryID", delivery);
            return window.Seed("Bill", "Active", true, "BillNumber", 1001, "OCR", "10016", "CustomerID", customer, "TermID", term, "TermDeliveryID", delivery, "Billed", true, "Currency", "SEK", "TotalAmount", 250.0,
                "BillDate", DateTime.Today.AddDays(-40), "DueDate", DateTime.Today.AddDays(-30), "PayDate", DateTime.Today.AddDays(-40));
        }

        Ekonomi.Bill BillForm()
        {
            // Opens the bill form from the bill tab and activates it, so later presses act on that
            // form rather than the main window.
            Tab("tabControlMain", "tabPageMainBill", "tabControlBill", "tabPageBill");
            window.Click("buttonBill");
            var bill = window.Find<Ekonomi.Bill>("BillForm");
            window.Activate(bill);
            return bill;
        }

        // The bill form bills only the customers in its list: one added by number, one through the customer search;
        // a third added and removed again stays unbilled. Clear empties the list.
        [Fact]
        public void BillsAreMadeForTheListedCustomers()
        {
            ServiceOrder(1001, "Anna AB");
            ServiceOrder(1002, "Bertil AB");
            ServiceOrder(1003, "Cesar AB");
            var bill = BillForm();
            var list = MainWindow.Control<ListView>(bill, "listViewBill");
            // 1001 and 1003 are added by typed number, and 1002 is added later through the search,
            // so the list order is 1001,1003,1002.
            foreach (string number in new[] { "1001", "1003" })
            {
                MainWindow.Control<ComboBox>(bill, "comboBoxCustomerBill").Text = number;
                Press(bill, "buttonAddBill");
            }
            Press(bill, "buttonSearchCustomerBill");
            var search = bill.CustomerSearchForm;
            Assert.True(search.Visible);
            // The search form hands the customer chosen in its list back through Module1.g_int, and closes.
            Ekonomi.Module1.g_int = Convert.ToInt64(window.Scalar("SELECT CustomerID FROM Customer WHERE CustomerNumber = 1002"));
            search.CloseForm();
            window.Activate(bill);
            Is("1001,1003,1002", string.Join(",", list.Items.Cast<ListViewItem>().Select(i => i.Text)));
            // Index 1 is customer 1003; removing it leaves 1001,1002, so 1003's order must stay
            // unbilled.
            list.Items[1].Selected = true;
            Press(bill, "buttonRemoveBill");
            Is("1001,1002", string.Join(",", list.Items.Cast<ListViewItem>().Select(i => i.Text)));
            // Both boxes are ticked in every test that makes bills before buttonCreateBill is
            // pressed.
            MainWindow.Control<CheckBox>(bill, "checkBoxBillDueDays").Checked = true;
            MainWindow.Control<CheckBox>(bill, "checkBoxBill").Checked = true;
            // Chosen months open the months form; ignoring the bill months takes them off again.
            MainWindow.Control<CheckBox>(bill, "checkBoxMonths").Checked = true;
            Press(bill, "buttonMonths");
            Assert.True(bill.MonthsForm.Visible);
            bill.MonthsForm.Hide();
            MainWindow.Control<CheckBox>(bill, "checkBoxIgnoreBillMonths").Checked = true;
            Assert.False(MainWindow.Control<CheckBox>(bill, "checkBoxMonths").Checked || MainWindow.Control<Button>(bill, "buttonMonths").Enabled);
            Press(bill, "buttonCreateBill");
            Is(2, window.Scalar("SELECT COUNT(*) FROM Bill"));
            // The query skips order 1003 on purpose: it must remain unbilled, while every order of
            // 1001 and 1002 becomes billed.
            Is(0, window.Scalar("SELECT COUNT(*) FROM OrderService WHERE Billed = 0 AND OrderNumber <> 1003"));
            Press(bill, "buttonClearBill");
            Assert.Empty(list.Items);
        }

        // Double-clicks the row of a main window's list whose first column reads text.
        void Open(string listView, string text)
        {
            var list = window.Find<ListView>(listView);
            // FindIndex gives -1 when no row's first column matches; the assertion then fails with
            // the list's name, the text and the program's messages.
            int row = list.Items.Cast<ListViewItem>().ToList().FindIndex(item => item.Text == text);
            Assert.True(row >= 0, listView + " lacks " + text + "; " + Said);
            MainWindow.Activate(list, row);
        }

        // A reminder's list of the bill's other reminders loads the one double-clicked; the customer button loads its customer.
        [Fact]
        public void OtherReminderOfTheBillIsLoadedAndItsCustomerShown()
        {
            long bill = OverdueBill();
            foreach (int number in new[] { 1, 2 })
                window.Seed("BillRemind", "Active", true, "BillID", bill, "Number", number, "BillDate", DateTime.Today.AddDays(-number), "DueDate", DateTime.Today.AddDays(10 - number));
            Tab("tabControlMain", "tabPageMainBill", "tabControlBill", "tabPageBillRemind");
            window.Click("buttonBillRemindSearch");
            Open("listViewBillRemind", "1");
            // Opening reminder 1 lists 2 as its other reminder. Opening 2 from there loads it, and
            // the other-list then holds only 1.
            Open("listViewBillRemindOther", "2");
            Is("2", window.Find<TextBox>("textBoxBillRemindNumber").Text);
            Is("1", window.Find<ListView>("listViewBillRemindOther").Items.Cast<ListViewItem>().Single().Text);
            window.Click("buttonBillRemindCustomer");
            Assert.Same(window.Find<TabPage>("tabPageMainCustomer"), window.Find<TabControl>("tabControlMain").SelectedTab);
            Is("Bertil AB", window.Find<ComboBox>("comboBoxCustomerName").Text);
        }

        // The note button of a loaded bill, reminder, credit bill and payment writes a note on that record;
        // the clear button then leaves no record loaded.
        [Fact]
        public void NotesAreWrittenOnTheLoadedRecordAndClearUnloadsIt()
        {
            long bill = OverdueBill(), customer = Convert.ToInt64(window.Scalar("SELECT CustomerID FROM Bill"));
            window.Seed("BillRemind", "Active", true, "BillID", bill, "Number", 1);
            window.Seed("CreditBill", "Active", true, "BillNumber", 1, "CustomerID", customer, "Currency", "SEK");
            window.Seed("Payment", "Active", true, "BillID", bill, "Amount", 250.0, "Currency", "SEK", "OCR", "10016");
            // Each table name doubles as the suffix of its controls and fields. For example,
            // "CreditBill" gives tabPageCreditBill, buttonCreditBillSearch, listViewCreditBill,
            // currentCreditBill, buttonCreditBillNote and buttonCreditBillClear. Payment sits on
            // its own main tab.
            foreach (var table in new[] { "Bill", "BillRemind", "CreditBill", "Payment" })
            {
                if (table == "Payment") Tab("tabControlMain", "tabPagePayment", "tabControlPayment", "tabPagePaymentIn");
                else Tab("tabControlMain", "tabPageMainBill", "tabControlBill", table == "Bill" ? "tabPageBill" : "tabPage" + table);
                window.Click("button" + table + "Search");
                MainWindow.Activate(window.Find<ListView>("listView" + table), 0);
                // The loaded record's id is taken before the note is written, so the TableNote row
                // can be matched against it.
                string id = window.Find<string>("current" + table);
                window.Click("button" + table + "Note");
                var note = window.Form.NoteForm;
                Assert.True(note.Visible, table);
                window.Activate(note);
                var text = MainWindow.Control<TextBox>(note, "textBoxOther");
                text.Focus();
                text.Text = "Ring " + table;
                Press(note, "buttonSaveNew");
                // Parameters are passed as name/value pairs after the SQL, here the table name and
                // the note text.
                Is(id, window.Scalar("SELECT TableID FROM TableNote WHERE TableName = @t AND Comment = @c", "@t", table, "@c", "Ring " + table));
                Press(note, "buttonClose");
                // The main window is activated again so the clear button acts on it after the note
                // form is closed.
                window.Activate(window.Form);
                window.Click("button" + table + "Clear");
                Is("", window.Find<string>("current" + table));
            }
        }

        // A line of a loaded credit bill opens the service order it credits.
        [Fact]
        public void CreditBillLineOpensItsOrder()
        {
            ServiceOrder(1001, "Anna AB");
            var bill = BillForm();
            MainWindow.Control<CheckBox>(bill, "checkBoxBillDueDays").Checked = true;
            MainWindow.Control<CheckBox>(bill, "checkBoxBill").Checked = true;
            Press(bill, "buttonCreateBill");
            bill.Hide();
            // Sets Billed on every bill directly in the database, so the search and the credit
            // steps work on a billed bill.
            window.Scalar("UPDATE Bill SET Billed = 1");
            window.Click("buttonBillSearch");
            MainWindow.Activate(window.Find<ListView>("listViewBill"), 0);
            window.Click("buttonBillCredit");
            var credit = window.Find<Ekonomi.BillCredit>("BillCreditForm");
            credit.radioButtonAll.Focus();
            credit.radioButtonAll.Checked = true;
            // Crediting with "all" makes a credit bill with a line for the one service order. Its
            // first line is then opened from the credit bill tab.
            credit.buttonOK.PerformClick();
            Application.DoEvents();
            Tab("tabControlBill", "tabPageCreditBill");
            window.Click("buttonCreditBillSearch");
            MainWindow.Activate(window.Find<ListView>("listViewCreditBill"), 0);
            MainWindow.Activate(window.Find<ListView>("listViewCreditBillPosts"), 0);
            Assert.Same(window.Find<TabPage>("tabPageOrder"), window.Find<TabControl>("tabControlMain").SelectedTab);
            Assert.Same(window.Find<TabPage>("tabPageOrderService"), window.Find<TabControl>("tabControlOrder").SelectedTab);
            // The only service order's id must be the one loaded, and the main window must switch
            // to the order tab's service page.
            Is(window.Scalar("SELECT OrderServiceID FROM OrderService"), window.Find<string>("currentOrderService"));
        }

        // A loaded bill's offer button loads the offer it was made from; its print button opens the print form.
        [Fact]
        public void BillOpensItsOfferAndPrintForm()
        {
            OverdueBill();
            // The offer reuses the bill's customer, term and delivery read back with Scalar. Its
            // number 5 is what the offer tab must show after the jump.
            long offer = window.Seed("Offer", "Active", true, "Number", 5, "CustomerID", window.Scalar("SELECT CustomerID FROM Bill"), "TermID", window.Scalar("SELECT TermID FROM Bill"), "TermDeliveryID", window.Scalar("SELECT TermDeliveryID FROM Bill"));
            window.Scalar("UPDATE Bill SET OfferID = @o", "@o", offer);
            Tab("tabControlMain", "tabPageMainBill", "tabControlBill", "tabPageBill");
            window.Click("buttonBillSearch");
            MainWindow.Activate(window.Find<ListView>("listViewBill"), 0);
            window.Click("buttonBillPrint");
            Assert.True(window.Find<Form>("PrintBillForm").Visible, Said);
            // The print form is hidden so the next click reaches the main window.
            window.Find<Form>("PrintBillForm").Hide();
            window.Click("buttonBillOffer");
            Assert.Same(window.Find<TabPage>("tabPageOffer"), window.Find<TabControl>("tabControlMain").SelectedTab);
            Is("5", window.Find<TextBox>("textBoxOfferNumber").Text);
        }

        // The import tab's OCR button reads the BgMax file chosen in its file dialog: a payment of 250.00 SEK with reference 10016 on the bill of that OCR.
        [Fact]
        public void OcrButtonReadsTheChosenFile()
        {
            long bill = OverdueBill();
            // A GUID in "N" format (32 hex digits) gives each run its own file in the temp folder.
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "bgmax-" + Guid.NewGuid().ToString("N") + ".txt");
            System.IO.File.WriteAllLines(file, new[]
            {
                "01BGMAX               01" + DateTime.Today.ToString("yyyyMMdd") + "101500",
                "05" + "0009912346" + "          SEK",
                "20" + "0003783511" + "10016".PadRight(25) + "25000".PadLeft(18, '0') + "2" + "1" + "000120000018" + "0",
                "15" + "12345678".PadRight(35) + DateTime.Today.ToString("yyyyMMdd") + "00001" + "25000".PadLeft(18, '0') + "SEK" + "00000001",
                "70" + "00000001",
            });
            Tab("tabControlMain", "tabPagePayment", "tabControlPayment", "tabPagePaymentImport");
            // The chosen file applies only inside the using block, which covers the one click that
            // opens the dialog.
            using (MainWindow.Choose(window.Find<FileDialog>("openFileDialog"), file))
                window.Click("buttonPaymentOcr");
            // Exactly one payment of 250 must exist and point at the overdue bill whose OCR is
            // 10016.
            Is(1, window.Scalar("SELECT COUNT(*) FROM Payment WHERE Amount = 250 AND BillID = @b", "@b", bill));
        }

        // Final bills are made, marked last and due on the chosen date, for every customer in the bill form's list.
        [Fact]
        public void FinalBillsAreMadeForEveryListedCustomer()
        {
            ServiceOrder(1001, "Anna AB");
            ServiceOrder(1002, "Bertil AB");
            var bill = BillForm();
            foreach (string number in new[] { "1001", "1002" })
            {
                MainWindow.Control<ComboBox>(bill, "comboBoxCustomerBill").Text = number;
                Press(bill, "buttonAddBill");
            }
            // A chosen due date, at least a day after the final bills' date.
            MainWindow.Control<CheckBox>(bill, "checkBoxBillDueDateFinal").Checked = true;
            // With the final bills dated today + 20, the due date picker's minimum moves to today
            // + 21.
            MainWindow.Control<DateTimePicker>(bill, "dateTimePickerBillDateFinal").Value = DateTime.Today.AddDays(20);
            var due = MainWindow.Control<DateTimePicker>(bill, "dateTimePickerBillDueDateFinal");
            Is(DateTime.Today.AddDays(21), due.MinDate);
            due.Value = DateTime.Today.AddDays(30);
            MainWindow.Control<CheckBox>(bill, "checkBoxBillFinal").Checked = true;
            Press(bill, "buttonCreateBill");
            Is(2, window.Scalar("SELECT COUNT(*) FROM Bill WHERE LastBill = 1"));
            foreach (var edge in new[] { "MIN", "MAX" })
                Is(DateTime.Today.AddDays(30), Convert.ToDateTime(window.Scalar("SELECT " + edge + "(DueDate) FROM Bill")).Date);
        }

        // A fee line of a credit bill opens the fee order it credits; the credit bill's loss boxes are saved.
        [Fact]
        public void CreditBillFeeLineOpensItsFeeOrder()
        {
            long bill = OverdueBill(), customer = Convert.ToInt64(window.Scalar("SELECT CustomerID FROM Bill"));
            long vat = window.Seed("Vat", "Active", true, "Text", "Moms 25%", "Vat", 25.0);
            long template = window.Seed("TemplateFee", "Active", true, "Number", 3, "Name", "Påminnelse", "Price", 60.0, "Currency", "SEK", "VatID", vat);
            long fee = window.Seed("OrderFee", "Active", true, "CustomerID", customer, "TemplateFeeID", template, "OrderNumber", 7, "Price", 60.0, "Billed", true);
            // The chain runs bill, fee post, credit fee post, credit bill. Opening the credit
            // bill's line must find the fee order through the fee post.
            long post = window.Seed("FeePost", "Active", true, "BillID", bill, "OrderFeeID", fee, "TemplateFeeID", template, "Number", 1, "Price", 60.0, "Description", "Avgift");
            // The credit bill starts as a suspected loss, so the later check proves that ticking
            // actual loss clears it.
            long credit = window.Seed("CreditBill", "Active", true, "BillNumber", 1, "CustomerID", customer, "Currency", "SEK", "SuspectedLoss", true);
            window.Seed("CreditFeePost", "Active", true, "CreditBillID", credit, "FeePostID", post);
            Tab("tabControlMain", "tabPageMainBill", "tabControlBill", "tabPageCreditBill");
            window.Click("buttonCreditBillSearch");
            MainWindow.Activate(window.Find<ListView>("listViewCreditBill"), 0);
            MainWindow.Activate(window.Find<ListView>("listViewCreditBillPosts"), 0);
            Is(fee, window.Find<string>("currentOrderFee"));
            Assert.Same(window.Find<TabPage>("tabPageOrderFee"), window.Find<TabControl>("tabControlOrder").SelectedTab);
            // An actual loss is no longer a suspected one, and is saved so.
            Tab("tabControlMain", "tabPageMainBill", "tabControlBill", "tabPageCreditBill");
            var actual = window.Find<CheckBox>("checkBoxCreditBillActualLoss");
            actual.Focus();
            actual.Checked = true;
            Assert.False(window.Find<CheckBox>("checkBoxCreditBillSuspectedLoss").Checked);
            window.Click("buttonCreditBillSaveChanges");
            Is(1, window.Scalar("SELECT COUNT(*) FROM CreditBill WHERE ActualLoss = 1 AND SuspectedLoss = 0"));
        }

        /// <summary>
        /// Sorts the first-column texts so the check does not depend on the list's own order; for
        /// example, it gives "2005,2020".
        /// </summary>
        string Texts(string listView) => string.Join(",", window.Find<ListView>(listView).Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(t => t));

        // The bill tab's search by due and paid; the advanced search's paid date range, open only while "paid" is ticked, lists
        // the bill paid in it; "unpaid on" a date lists the bills billed by then and not paid by then.
        [Fact]
        public void BillsAreFoundByTabSearchPaidDateAndUnpaidOnADate()
        {
            OverdueBill();
            foreach (int days in new[] { 5, 20 })
                window.Seed("Bill", "Active", true, "BillNumber", 2000 + days, "CustomerID", window.Scalar("SELECT CustomerID FROM Bill"), "TermID", window.Scalar("SELECT TermID FROM Bill"), "TermDeliveryID", window.Scalar("SELECT TermDeliveryID FROM Bill"),
                    "Currency", "SEK", "Paid", true, "BillDate", DateTime.Today.AddDays(-40), "PayDate", DateTime.Today.AddDays(-days));
            Tab("tabControlMain", "tabPageMainBill", "tabControlBill", "tabPageBill");
            // The tab's own search: "due" lists the overdue unpaid bill; "paid" takes "due" off and lists the paid ones.
            var due = window.Find<CheckBox>("checkBoxBillSearchDue");
            due.Checked = true;
            window.Click("buttonBillSearch");
            Is("1001", Texts("listViewBill"));
            window.Find<CheckBox>("checkBoxBillSearchPaid").Checked = true;
            Assert.False(due.Checked);
            window.Click("buttonBillSearch");
            Is("2005,2020", Texts("listViewBill"));
            window.Find<CheckBox>("checkBoxBillSearchPaid").Checked = false;
            window.Click("buttonBillAdvancedSearch");
            var search = window.Find<Ekonomi.BillSearch>("BillSearchForm");
            window.Activate(search);
            var paid = MainWindow.Control<CheckBox>(search, "checkBoxPaid");
            MainWindow.Control<CheckBox>(search, "checkBoxPaidYes").Checked = true;
            Assert.True(paid.Enabled);
            paid.Checked = true;
            // Paid from today - 10 keeps bill 2005, paid 5 days ago, and drops 2020, paid 20 days
            // ago.
            MainWindow.Control<DateTimePicker>(search, "dateTimePickerPaidFrom").Value = DateTime.Today.AddDays(-10);
            Press(search, "buttonSearch");
            Is("2005", Texts("listViewBill"));
            // Reopening the advanced search reuses the same form instance found above, so its
            // boxes still hold their earlier state.
            window.Click("buttonBillAdvancedSearch");
            MainWindow.Control<CheckBox>(search, "checkBoxPaidYes").Checked = false;
            Assert.False(paid.Enabled || paid.Checked);
            MainWindow.Control<CheckBox>(search, "checkBoxUnpaid").Checked = true;
            // On today - 10, bill 1001 is unpaid and 2005 was not yet paid, so both are listed.
            // Bill 2020 had been paid 10 days earlier, so it is not.
            MainWindow.Control<DateTimePicker>(search, "dateTimePickerUnpaid").Value = DateTime.Today.AddDays(-10);
            Press(search, "buttonSearch");
            Is("1001,2005", Texts("listViewBill"));
        }

        // The payment search's "no" boxes of imported and of do-not-account each leave out the payments that are.
        [Fact]
        public void PaymentsAreFoundByNotImportedAndNotDoNotAccount()
        {
            long bill = OverdueBill();
            foreach (var kind in new[] { "Imported", "DoNotAccount", "" })
                window.Seed("Payment", "Active", true, "BillID", bill, "Amount", 10.0 + kind.Length, "Currency", "SEK", "OCR", "10016", "Imported", kind == "Imported", "DoNotAccount", kind == "DoNotAccount");
            Tab("tabControlMain", "tabPagePayment", "tabControlPayment", "tabPagePaymentIn");
            window.Click("buttonPaymentAdvancedSearch");
            var search = window.Find<Ekonomi.PaymentSearch>("PaymentSearchForm");
            window.Activate(search);
            search.checkBoxImportedNo.Checked = true;
            search.checkBoxDoNotAccountNo.Checked = true;
            search.buttonSearch.PerformClick();
            Application.DoEvents();
            Assert.True(1 == window.Find<ListView>("listViewPayment").Items.Count, Said);
        }

        // In the divide form a line moved to the new bill is moved back by a double click on it: the new bill gets only the other line.
        [Fact]
        public void DivideLineIsMovedBackFromTheNewBill()
        {
            long customer = ServiceOrder(1001, "Anna AB");
            // A second order for the same customer, 3 x 100 on the same template, puts two service
            // lines on one bill so it can be divided.
            window.Seed("OrderService", "Active", true, "CustomerID", customer, "TemplateServiceID", window.Scalar("SELECT TemplateServiceID FROM TemplateService"), "OrderNumber", 2, "Amount", 3.0, "Price", 100.0, "BillDate", DateTime.Today.AddDays(-1));
            var bill = BillForm();
            MainWindow.Control<CheckBox>(bill, "checkBoxBillDueDays").Checked = true;
            MainWindow.Control<CheckBox>(bill, "checkBoxBill").Checked = true;
            Press(bill, "buttonCreateBill");
            bill.Hide();
            window.Click("buttonBillSearch");
            MainWindow.Activate(window.Find<ListView>("listViewBill"), 0);
            window.Click("buttonBillDivide");
            var divide = window.Find<Ekonomi.BillDivide>("BillDivideForm");
            window.Activate(divide);
            var old = MainWindow.Control<ListView>(divide, "listViewOld");
            var moved = MainWindow.Control<ListView>(divide, "listViewNew");
            MainWindow.Activate(old, 0);
            // Two double-clicks on row 0 move both lines to the new bill and empty the old list.
            // One double-click on the new list then moves a line back.
            MainWindow.Activate(old, 0);
            Assert.Empty(old.Items);
            MainWindow.Activate(moved, 0);
            Assert.Single(old.Items);
            Press(divide, "buttonCreate");
            // ServicePost rows spread over two bills means the divide made a new bill holding only
            // the line left on the new list.
            Is(2, window.Scalar("SELECT COUNT(DISTINCT BillID) FROM ServicePost"));
        }

        // A made bill's remaining amount is credited, with the note ticked for the credit bill: the note stands on the new credit bill.
        [Fact]
        public void RemainingAmountIsCreditedWithANoteOnTheCreditBill()
        {
            ServiceOrder(1001, "Anna AB");
            var bill = BillForm();
            MainWindow.Control<CheckBox>(bill, "checkBoxBillDueDays").Checked = true;
            MainWindow.Control<CheckBox>(bill, "checkBoxBill").Checked = true;
            Press(bill, "buttonCreateBill");
            bill.Hide();
            window.Scalar("UPDATE Bill SET Billed = 1");
            window.Click("buttonBillSearch");
            MainWindow.Activate(window.Find<ListView>("listViewBill"), 0);
            window.Click("buttonBillCredit");
            var credit = window.Find<Ekonomi.BillCredit>("BillCreditForm");
            credit.radioButtonAmount.Checked = true;
            // Choosing the remaining amount must enable OK before the note is ticked and written.
            Assert.True(credit.buttonOK.Enabled);
            credit.checkBoxCreditBillNote.Checked = true;
            credit.textBoxNote.Text = "Kreditering";
            credit.buttonOK.PerformClick();
            Application.DoEvents();
            Is(window.Scalar("SELECT CreditBillID FROM CreditBill"), window.Scalar("SELECT TableID FROM TableNote WHERE TableName = 'CreditBill' AND Comment = 'Kreditering'"));
            // Crediting the remaining amount makes exactly one credit bill line.
            Is(1, window.Scalar("SELECT COUNT(*) FROM CreditBillPost"));
        }

        // An agreement line of an unfinalised bill gets a new billing period through the post form: start and end on the same day of the month give whole months.
        [Fact]
        public void AgreementLineGetsANewBillingPeriod()
        {
            long bill = OverdueBill(), customer = Convert.ToInt64(window.Scalar("SELECT CustomerID FROM Bill"));
            long vat = window.Seed("Vat", "Active", true, "Text", "Moms 25%", "Vat", 25.0);
            long template = window.Seed("TemplateAgreement", "Active", true, "Number", 4, "Name", "Hyra", "Price1", 100.0, "Currency", "SEK", "VatID", vat);
            // BillIntervall 1 on the order and the post is the period the post form must change.
            long agreement = window.Seed("OrderAgreement", "Active", true, "CustomerID", customer, "TemplateAgreementID", template, "OrderNumber", 9, "BillIntervall", 1);
            window.Seed("AgreementPost", "Active", true, "BillID", bill, "OrderAgreementID", agreement, "TemplateAgreementID", template, "Number", 1, "Amount", 1.0, "Price", 100.0, "BillIntervall", 1.0, "Length", 12,
                "Description", "Hyra", "VatPercent", 25.0, "StartDate", DateTime.Today.AddMonths(-1), "BillDate", DateTime.Today.AddMonths(-1));
            // Setting Billed to 0 makes the bill unfinalised, so the change-post button can edit
            // its agreement line.
            window.Scalar("UPDATE Bill SET Billed = 0");
            Tab("tabControlMain", "tabPageMainBill", "tabControlBill", "tabPageBill");
            window.Click("buttonBillSearch");
            MainWindow.Activate(window.Find<ListView>("listViewBill"), 0);
            window.Click("buttonChangePost");
            var post = window.Find<Ekonomi.ChangeBillPost>("ChangeBillPostForm");
            Assert.True(post.Visible, Said);
            window.Activate(post);
            // Starting on the first of this month and ending three months later on the same day
            // gives 3 whole months. The interval becomes 3, and the post's bill date moves to the
            // start.
            DateTime start = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            MainWindow.Control<DateTimePicker>(post, "dateTimePickerBillStart").Value = start;
            MainWindow.Control<DateTimePicker>(post, "dateTimePickerBillEnd").Value = start.AddMonths(3);
            Press(post, "buttonOK");
            Is(3, window.Scalar("SELECT BillIntervall FROM AgreementPost"));
            Is(start, Convert.ToDateTime(window.Scalar("SELECT BillDate FROM AgreementPost")));
        }
    }
}
