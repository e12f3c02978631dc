/*
 * Drives the main window's order, offer, agreement, fee, template and stock handlers end to end,
 * and checks the database rows they leave behind. Every test runs its body inside Run, which first
 * stores the started window in the field that all the helpers use. Rows are seeded straight into
 * tables with Seed, and controls are filled by name. Handlers are invoked either through
 * window.Click or by reflection with a null sender, after which pending window messages are
 * pumped. Dialogs that a handler opens are found by name, activated, filled and closed through
 * their own buttons, then the main window is activated again. Results are read back as COUNT
 * queries through Scalar.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.Form1
{
    // Orders, agreements, services, fees, stock and offers on the main window, from the program's start.
    public class OrderTests
    {
        /// <summary>
        /// Set only inside Run's callback, so the helpers below are usable only from within a
        /// test's job; xUnit builds a new instance of this class for each test, so no window
        /// carries over between tests.
        /// </summary>
        MainWindow window;

        // Each test starts, drives and closes the window within the test (see SynchronizationContextReset).
        void Run(Action job) => MainWindow.Run(started => { window = started; job(); });

        /// <summary>
        /// Seeds customer number 1001, the number the tests type into the customer combo boxes to
        /// pick this customer. Each call seeds again, so tests that need the customer's id a second
        /// time read CustomerID back from OrderAgreement instead of calling this twice.
        /// </summary>
        long Customer() => window.Seed("Customer", "Active", true, "CustomerNumber", 1001, "Name", "Anna AB");

        /// <summary>
        /// Looks a control up by name on the main window; the generic type only fixes what the
        /// caller gets back.
        /// </summary>
        T Control<T>(string name) where T : class => window.Find<T>(name);

        // Runs a handler of the main window, or of the form given, as its event does.
        void Call(string method, object form = null)
        {
            // With no form given, the handler is looked up on the main window's form; dialog
            // handlers pass their own form.
            form = form ?? window.Form;
            // The handler is found as a non-public instance method and called with a null sender
            // and empty args. A misspelled name makes GetMethod return null and the call throw
            // NullReferenceException, and an exception thrown inside the handler arrives wrapped
            // in TargetInvocationException.
            form.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
            // Pumps the message queue so that work the handler posted to the window has run before
            // the caller asserts.
            Application.DoEvents();
        }

        /// <summary>
        /// COUNT results are converted to long so that assertions can compare them with integer
        /// literals.
        /// </summary>
        long Count(string sql, params object[] parameters) => Convert.ToInt64(window.Scalar(sql, parameters));

        // Brings the order tab of the kind forward, searches with its button and opens the first row found, as a double click does.
        void Open(string kind)
        {
            // The outer tab must be brought forward first so that the inner order tab control and
            // its page are the ones on show.
            Control<TabControl>("tabControlMain").SelectedTab = Control<TabPage>("tabPageOrder");
            // The kind is spliced into the control names: "OrderAgreement" gives
            // tabPageOrderAgreement, buttonOrderAgreementSearch, listViewOrderAgreement and
            // listViewOrderAgreement_ItemActivate, so every kind passed in must follow that
            // naming.
            Control<TabControl>("tabControlOrder").SelectedTab = Control<TabPage>("tabPage" + kind);
            window.Click("button" + kind + "Search");
            // Items[0] throws ArgumentOutOfRangeException if the search found nothing, which fails
            // the test before any handler runs on stale data.
            Control<ListView>("listView" + kind).Items[0].Selected = true;
            // Selecting the row does not raise ItemActivate, so the activation handler is called
            // directly to load the row.
            Call("listView" + kind + "_ItemActivate");
        }

        // A dialog's control, by name.
        static T In<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true)[0];

        // Templates carry a VAT, which loading an order joins.
        long Vat() => window.Seed("Vat", "Active", true, "Text", "25%", "Vat", 25.0);

        /// <summary>
        /// Number 10 and name "Skruv" are what the tests type into the service number box and
        /// expect to see loaded.
        /// </summary>
        long Template() => window.Seed("TemplateService", "Active", true, "Number", 10, "Name", "Skruv", "Unit", "st", "Currency", "SEK", "VatID", Vat());

        long Agreement()
        {
            // Template number 20 with a length of 12 and a bill interval of 1. Its VAT row also
            // supplies the "25%" that the later fee-template tests choose.
            long template = window.Seed("TemplateAgreement", "Active", true, "Number", 20, "Name", "Service", "Length", 12, "BillIntervall", 1, "Currency", "SEK", "VatID", Vat());
            // OfferID -1 leaves the agreement unlinked to any offer, the same value the
            // offer-delete test expects on service orders once they are detached. Order number 7
            // and a fresh customer 1001 come with each call.
            return window.Seed("OrderAgreement", "Active", true, "CustomerID", Customer(), "TemplateAgreementID", template, "OrderNumber", 7, "OfferID", -1, "Length", 12, "BillIntervall", 1, "BillJan", true);
        }

        /// <summary>
        /// The template is seeded without a VatID. The order is added from the typed customer
        /// number, template number, amount 2 and price 100.
        /// </summary>
        [Fact]
        public void ServiceOrderIsAddedWithItsStockRow()
        {
            Run(() =>
            {
                Customer();
                window.Seed("TemplateService", "Active", true, "Number", 10, "Name", "Skruv", "Price1", 100.0, "Unit", "st", "Currency", "SEK");
                Control<ComboBox>("comboBoxOrderServiceCustomerNumber").Text = "1001";
                Control<ComboBox>("comboBoxOrderServiceNumber").Text = "10";
                Control<ComboBox>("comboBoxOrderServiceAmount").Text = "2";
                Control<TextBox>("textBoxOrderServicePrice").Text = "100";
                Call("buttonOrderServiceAdd_Click");
                // The stock assertion expects Quantity -2, the amount of the added order booked
                // out of stock as a negative quantity.
                Assert.Equal(1, Count("SELECT COUNT(*) FROM OrderService WHERE Amount = 2"));
                Assert.Equal(1, Count("SELECT COUNT(*) FROM Stock WHERE Quantity = -2"));
            });
        }

        /// <summary>
        /// Only the customer number and template number 20 are typed; price, length and billing
        /// come from the seeded template.
        /// </summary>
        [Fact]
        public void AgreementOrderIsAdded()
        {
            Run(() =>
            {
                Customer();
                window.Seed("TemplateAgreement", "Active", true, "Number", 20, "Name", "Service", "Price1", 500.0, "Length", 12, "BillIntervall", 1, "Unit", "st", "Currency", "SEK");
                Control<ComboBox>("comboBoxOrderAgreementCustomerNumber").Text = "1001";
                Control<ComboBox>("comboBoxOrderAgreementNumber").Text = "20";
                Call("buttonOrderAgreementAdd_Click");
                Assert.Equal(1, Count("SELECT COUNT(*) FROM OrderAgreement"));
            });
        }

        /// <summary>
        /// The fee order is created with the save-new handler from the typed customer 1001 and
        /// template number 30.
        /// </summary>
        [Fact]
        public void FeeOrderIsAdded()
        {
            Run(() =>
            {
                Customer();
                window.Seed("TemplateFee", "Active", true, "Number", 30, "Name", "Avgift", "Price", 25.0, "Currency", "SEK");
                Control<ComboBox>("comboBoxOrderFeeCustomerNumber").Text = "1001";
                Control<ComboBox>("comboBoxOrderFeeNumber").Text = "30";
                Call("buttonOrderFeeSaveNew_Click");
                Assert.Equal(1, Count("SELECT COUNT(*) FROM OrderFee"));
            });
        }

        /// <summary>
        /// Creates a fee template entirely from typed fields, with no seeded template.
        /// </summary>
        [Fact]
        public void TemplateFeeIsAdded()
        {
            Run(() =>
            {
                Control<TextBox>("textBoxTemplateFeeNumber").Text = "40";
                Control<TextBox>("textBoxTemplateFeeName").Text = "Påminnelse";
                Control<TextBox>("textBoxTemplateFeePrice").Text = "60";
                // The VAT row is seeded with only its text, which is enough for the "25%" typed
                // into the combo box on the next line.
                window.Seed("Vat", "Active", true, "Text", "25%");
                Control<ComboBox>("comboBoxTemplateFeeVat").Text = "25%";
                Call("buttonTemplateFeeSaveNew_Click");
                Assert.Equal(1, Count("SELECT COUNT(*) FROM TemplateFee WHERE Number = 40"));
            });
        }

        // Deleting an offer flags it inactive and terminates its service orders and their stock rows.
        [Fact]
        public void OfferDeleteTerminatesItsServiceOrders()
        {
            // An offer with one linked service order (Offer true, OfferID set) and one stock row
            // on that order is deleted through the offer tab's handler.
            Run(() =>
            {
                long customer = Customer();
                long offer = window.Seed("Offer", "Active", true, "Number", 5, "CustomerID", customer);
                long service = window.Seed("OrderService", "Active", true, "CustomerID", customer, "Offer", true, "OfferID", offer, "OrderNumber", 7);
                window.Seed("Stock", "Active", true, "OrderServiceID", service);
                // The handler works on the private currentOffer field, which holds the offer id as
                // a string, so the field is set by reflection instead of loading the offer through
                // the UI.
                typeof(Ekonomi.Form1).GetField("currentOffer", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(window.Form, offer.ToString());
                Call("buttonOfferDelete_Click");
                Assert.Equal(0, Count("SELECT COUNT(*) FROM Offer WHERE Active = 'True'"));
                // The expected OfferID of -1 shows that the order is detached from the deleted
                // offer as well as terminated.
                Assert.Equal(1, Count("SELECT COUNT(*) FROM OrderService WHERE Terminated = 'True' AND OfferID = -1"));
                Assert.Equal(1, Count("SELECT COUNT(*) FROM Stock WHERE Terminated = 'True'"));
            });
        }

        // An offer's changes saved with no payment term chosen are refused with a message, and the wait cursor ends.
        [Fact]
        public void OfferSaveChangesWithoutATermEndsTheWaitCursor()
        {
            // Checks the failure path of saving offer changes rather than a stored result.
            Run(() =>
            {
                long offer = window.Seed("Offer", "Active", true, "Number", 5, "CustomerID", Customer());
                typeof(Ekonomi.Form1).GetField("currentOffer", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(window.Form, offer.ToString());
                // Clearing the terms text leaves no payment term chosen, which is the condition
                // the handler refuses.
                Control<ComboBox>("comboBoxOfferTerms").Text = "";
                Call("buttonOfferSaveChanges_Click");
                // Cursors.WaitCursor is one shared instance, so a reference check is enough to
                // tell whether the form was left in its wait state.
                Assert.NotSame(Cursors.WaitCursor, window.Form.Cursor);
            });
        }

        // An agreement is found by the search, changed and deleted on the agreement tab.
        [Fact]
        public void AgreementIsFoundChangedAndDeleted()
        {
            // The same agreement is found, changed and then deleted, so the delete acts on the row
            // the save just changed.
            Run(() =>
            {
                Agreement();
                Open("OrderAgreement");
                Control<TextBox>("textBoxOrderAgreementDescription").Text = "Ny";
                Call("buttonOrderAgreementSaveChange_Click");
                Assert.Equal(1, Count("SELECT COUNT(*) FROM OrderAgreement WHERE Description = 'Ny'"));
                // Answer is set only between the save and the delete. The assertion after the
                // delete expects no active agreement, so the delete must go through with this
                // answer.
                window.Answer = DialogResult.Yes;
                Call("buttonOrderAgreementDelete_Click");
                Assert.Equal(0, Count("SELECT COUNT(*) FROM OrderAgreement WHERE Active = 'True'"));
            });
        }

        // The agreement's start and bill start are moved through their dialogs and saved.
        [Fact]
        public void AgreementDatesAreChanged()
        {
            // Both date dialogs are driven in one loop, and the final save has to store both dates
            // together.
            Run(() =>
            {
                Agreement();
                Open("OrderAgreement");
                foreach (var job in new[] { "DateChange", "BillDateChange" })
                {
                    Call("buttonOrderAgreement" + job + "_Click");
                    // The job name picks the dialog: DateChange opens ChangeAgreementDateForm and
                    // BillDateChange opens ChangeBillDateForm.
                    var form = window.Find<Form>(job == "DateChange" ? "ChangeAgreementDateForm" : "ChangeBillDateForm");
                    window.Activate(form);
                    // Both dates are set to 1 January 2030, so the single query that checks YEAR =
                    // 2030 for both columns proves each dialog's value reached the agreement.
                    In<DateTimePicker>(form, "dateTimePickerDate").Value = new DateTime(2030, 1, 1);
                    In<Button>(form, "buttonOK").PerformClick();
                    // The main window is activated again before the next button, so the second
                    // dialog and the save run from the main form.
                    window.Activate(window.Form);
                }
                Call("buttonOrderAgreementSaveChange_Click");
                Assert.Equal(1, Count("SELECT COUNT(*) FROM OrderAgreement WHERE YEAR(StartDate) = 2030 AND YEAR(BillDate) = 2030"));
            });
        }

        /// <summary>
        /// The order is seeded unlinked (OfferID -1) with amount 1 so that the service order search
        /// lists it, then it is changed and deleted as on the agreement tab.
        /// </summary>
        [Fact]
        public void ServiceOrderIsFoundChangedAndDeleted()
        {
            Run(() =>
            {
                long template = Template();
                window.Seed("OrderService", "Active", true, "CustomerID", Customer(), "TemplateServiceID", template, "OrderNumber", 8, "OfferID", -1, "Amount", 1.0);
                Open("OrderService");
                Control<TextBox>("textBoxOrderServiceDescription").Text = "Ny";
                Call("buttonOrderServiceChange_Click");
                Assert.Equal(1, Count("SELECT COUNT(*) FROM OrderService WHERE Description = 'Ny'"));
                window.Answer = DialogResult.Yes;
                Call("buttonOrderServiceDelete_Click");
                Assert.Equal(0, Count("SELECT COUNT(*) FROM OrderService WHERE Active = 'True'"));
            });
        }

        /// <summary>
        /// The fee template carries a VAT row, which loading the fee order joins. The order is
        /// found, its description changed and then deleted with a Yes answer.
        /// </summary>
        [Fact]
        public void FeeOrderIsFoundChangedAndDeleted()
        {
            Run(() =>
            {
                long template = window.Seed("TemplateFee", "Active", true, "Number", 30, "Name", "Avgift", "Price", 25.0, "Currency", "SEK", "VatID", Vat());
                window.Seed("OrderFee", "Active", true, "CustomerID", Customer(), "TemplateFeeID", template, "OrderNumber", 9);
                Open("OrderFee");
                Control<TextBox>("textBoxOrderFeeDescription").Text = "Ny";
                Call("buttonOrderFeeSaveChanges_Click");
                Assert.Equal(1, Count("SELECT COUNT(*) FROM OrderFee WHERE Description = 'Ny'"));
                window.Answer = DialogResult.Yes;
                Call("buttonOrderFeeDelete_Click");
                Assert.Equal(0, Count("SELECT COUNT(*) FROM OrderFee WHERE Active = 'True'"));
            });
        }

        // A new offer takes the customer's open service order and is accepted for billing.
        [Fact]
        public void OfferIsSavedTakesAnOrderAndIsAccepted()
        {
            // The order is seeded unlinked for customer 1001, and the offer is then saved new for
            // the same customer number.
            Run(() =>
            {
                long template = Template();
                long service = window.Seed("OrderService", "Active", true, "CustomerID", Customer(), "TemplateServiceID", template, "OrderNumber", 8, "OfferID", -1, "Amount", 1.0);
                Control<ComboBox>("comboBoxOfferCustomerNumber").Text = "1001";
                Control<TextBox>("textBoxOfferTitle").Text = "Offert";
                Call("buttonOfferSaveNew_Click");
                Assert.Equal(1, Count("SELECT COUNT(*) FROM Offer WHERE Title = 'Offert'"));
                Call("buttonOfferOrder_Click");
                // OfferAddOrder is a known type, so its listView and buttonOK are reached as
                // members instead of being searched for by name.
                var form = window.Find<Ekonomi.OfferAddOrder>("OfferAddOrderForm");
                form.listView.Items[0].Selected = true;
                form.buttonOK.PerformClick();
                // Messages are pumped after the OK click so that the dialog's work has reached the
                // database before the count.
                Application.DoEvents();
                // The order that started with OfferID -1 must now be flagged as an offer order
                // with a positive OfferID.
                Assert.Equal(1, Count("SELECT COUNT(*) FROM OrderService WHERE Offer = 'True' AND OfferID > 0"));
                // Answer is OK rather than Yes for the billing step, and the following assertion
                // expects the offer to be accepted.
                window.Answer = DialogResult.OK;
                Call("buttonOfferBill_Click");
                Assert.Equal(1, Count("SELECT COUNT(*) FROM Offer WHERE Accepted = 'True'"));
            });
        }

        // The fee order tab's template search hands the chosen template to the order (the agreement tab's stays off unlicensed).
        [Fact]
        public void TemplateSearchFillsTheFeeOrder()
        {
            // The fee order tab is opened by hand, not through Open, because no search or row
            // activation is wanted here.
            Run(() =>
            {
                window.Seed("TemplateFee", "Active", true, "Number", 30, "Name", "Avgift", "Price", 25.0, "Currency", "SEK", "VatID", Vat());
                Control<TabControl>("tabControlMain").SelectedTab = Control<TabPage>("tabPageOrder");
                Control<TabControl>("tabControlOrder").SelectedTab = Control<TabPage>("tabPageOrderFee");
                window.Click("buttonOrderFeeSearchTemplate");
                var form = window.Find<Form>("TemplateSearchForm");
                window.Activate(form);
                In<ListView>(form, "listViewTemplate").Items[0].Selected = true;
                In<Button>(form, "buttonOK").PerformClick();
                window.Activate(window.Form);
                // "30" is the number of the only seeded fee template, so the combo box shows it
                // only if the dialog's choice was handed back.
                Assert.Equal("30", Control<ComboBox>("comboBoxOrderFeeNumber").Text);
            });
        }

        // The service order tab's offer button links the order to one of its customer's offers.
        [Fact]
        public void ServiceOrderIsAddedToAnOffer()
        {
            // One unlinked service order and one offer, "Tak", are seeded for the same customer,
            // so the offer dialog has exactly that offer to choose.
            Run(() =>
            {
                long template = Template();
                long customer = Customer();
                window.Seed("OrderService", "Active", true, "CustomerID", customer, "TemplateServiceID", template, "OrderNumber", 8, "OfferID", -1, "Amount", 1.0);
                long offer = window.Seed("Offer", "Active", true, "Number", 5, "CustomerID", customer, "Title", "Tak");
                Open("OrderService");
                window.Click("buttonOrderServiceOffer");
                var form = window.Find<Ekonomi.OrderAddOffer>("OrderAddOfferForm");
                form.listView.Items[0].Selected = true;
                form.buttonOK.PerformClick();
                // The offer id is appended to the SQL as a number, and the count is 1 only if the
                // order now points to that exact offer.
                Assert.Equal(1, Count("SELECT COUNT(*) FROM OrderService WHERE Offer = 'True' AND OfferID = " + offer));
            });
        }

        // The agreement list's menu adds a fee order to the customers of the rows chosen.
        [Fact]
        public void FeeOrderIsAddedToTheListedCustomers()
        {
            // Agreement also seeds a "25%" VAT row, which is what lets the fee template typed
            // below choose "25%".
            Run(() =>
            {
                Agreement();
                Control<TextBox>("textBoxTemplateFeeNumber").Text = "40";
                Control<TextBox>("textBoxTemplateFeeName").Text = "Avgift";
                Control<TextBox>("textBoxTemplateFeePrice").Text = "60";
                Control<ComboBox>("comboBoxTemplateFeeVat").Text = "25%";
                Call("buttonTemplateFeeSaveNew_Click");
                Open("OrderAgreement");
                // MouseDown is invoked with a single left click at 0,0 and a null sender, as the
                // list's handler receives it, before the context menu item runs.
                typeof(Ekonomi.Form1).GetMethod("listViewOrderAgreement_MouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window.Form, new object[] { null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
                Call("ToolStripMenuItemAddOrderToCustomer_Click");
                var form = window.Find<Ekonomi.AddOrder>("AddOrderForm");
                window.Activate(form);
                // SelectedItem is set to the text "40 (Avgift)", the template's number followed by
                // its name in brackets. It takes effect only if an equal item is in the list.
                form.comboBoxFee.SelectedItem = "40 (Avgift)";
                In<RadioButton>(form, "radioButtonFee").Checked = true;
                In<Button>(form, "buttonOK").PerformClick();
                // A single fee order is expected, one for the one customer on the listed agreement
                // row.
                Assert.Equal(1, Count("SELECT COUNT(*) FROM OrderFee"));
            });
        }

        // The advanced agreement search hands its search back to the agreement list.
        [Fact]
        public void AgreementIsFoundByTheAdvancedSearch()
        {
            // The agreement is first loaded through the normal search.
            Run(() =>
            {
                Agreement();
                Open("OrderAgreement");
                // The list is emptied after the normal search so that the single item asserted
                // below can only come from the advanced search.
                Control<ListView>("listViewOrderAgreement").Items.Clear();
                window.Click("buttonOrderAgreementAdvancedSearch");
                var form = window.Find<Form>("AdvancedSearchAgreementForm");
                window.Activate(form);
                In<Button>(form, "buttonSearch").PerformClick();
                window.Activate(window.Form);
                Assert.Single(Control<ListView>("listViewOrderAgreement").Items);
            });
        }

        // A cancelled agreement's info window lists the periods left to bill.
        [Fact]
        public void AgreementInfoListsTheCancelledAgreementsPeriods()
        {
            // Only the Canceled flag is changed, through Scalar, whose result is ignored for an
            // UPDATE.
            Run(() =>
            {
                Agreement();
                window.Scalar("UPDATE OrderAgreement SET Canceled = 1");
                Open("OrderAgreement");
                window.Click("buttonOrderAgreementInfo");
                var form = window.Find<Form>("OrderAgreementInfoForm");
                window.Activate(form);
                // The test asks only that some period be listed, without checking how many.
                Assert.NotEmpty(In<ListView>(form, "listViewPost").Items);
            });
        }

        // A cancelled agreement that starts on the 31st ends on the last day of its term's month (30 April), not on a day carried from February.
        [Fact]
        public void AgreementInfoEndsTheTermOnTheMonthsLastDay()
        {
            // A start on 31 January 2024 with length 1 and cancel time 1, cancelled on 15 March
            // 2024, is expected to end on 30 April 2024.
            Run(() =>
            {
                Agreement();
                // Dates are passed as parameter name and value pairs after the SQL.
                window.Scalar("UPDATE OrderAgreement SET Canceled = 1, Length = 1, CancelTime = 1, StartDate = @start, CanceledDate = @canceled", "@start", new DateTime(2024, 1, 31), "@canceled", new DateTime(2024, 3, 15));
                Open("OrderAgreement");
                window.Click("buttonOrderAgreementInfo");
                var form = window.Find<Form>("OrderAgreementInfoForm");
                window.Activate(form);
                // The expected end date is formatted with the current culture's short date
                // pattern, not a fixed format, so it is compared as the text the box shows.
                Assert.Equal(new DateTime(2024, 4, 30).ToShortDateString(), In<TextBox>(form, "textBoxEndDate").Text);
            });
        }

        // A cancelled agreement billed from partway into its last period: that shorter period is listed and counted in the totals.
        [Fact]
        public void AgreementInfoTotalsCountTheShorterLastPeriod()
        {
            // Uses the same dates as the end-date test, with the price set to 120, amount 1 and a
            // bill start of 15 April 2024, halfway into the last period, which ends on 30 April.
            Run(() =>
            {
                Agreement();
                window.Scalar("UPDATE OrderAgreement SET Canceled = 1, Length = 1, CancelTime = 1, Price = 120, Amount = 1, StartDate = @start, CanceledDate = @canceled, BillDate = @bill", "@start", new DateTime(2024, 1, 31), "@canceled", new DateTime(2024, 3, 15), "@bill", new DateTime(2024, 4, 15));
                Open("OrderAgreement");
                window.Click("buttonOrderAgreementInfo");
                var form = window.Find<Form>("OrderAgreementInfoForm");
                window.Activate(form);
                // Assert.Single both checks that exactly one period is listed and returns it as an
                // object, hence the cast.
                var row = (ListViewItem)Assert.Single(In<ListView>(form, "listViewPost").Items);
                // With one row, the excluding-VAT total must equal that row's amount column, so
                // the shorter period is counted once and nothing else is added.
                Assert.Equal(row.SubItems[1].Text, In<TextBox>(form, "textBoxExcl").Text);
            });
        }

        // Unticking Canceled on a cancelled agreement, its bill start left as it is, offers to remove its termination confirmation.
        [Fact]
        public void UncancelledAgreementsConfirmationIsRemoved()
        {
            // A cancelled agreement with a cancellation document and one post on it is seeded; the
            // document's customer is read from the agreement instead of seeding another customer.
            Run(() =>
            {
                long agreement = Agreement();
                window.Scalar("UPDATE OrderAgreement SET Canceled = 1");
                long document = window.Seed("DocumentCancel", "Active", true, "Number", 3, "CustomerID", window.Scalar("SELECT CustomerID FROM OrderAgreement"));
                window.Seed("DocumentCancelPost", "Active", true, "DocumentCancelID", document, "OrderAgreementID", agreement);
                Open("OrderAgreement");
                // Only the Canceled box is cleared, and the bill start is left as loaded.
                Control<CheckBox>("checkBoxOrderAgreementCanceled").Checked = false;
                window.Answer = DialogResult.Yes;
                Call("buttonOrderAgreementSaveChange_Click");
                // With Yes as the answer, the post that tied the agreement to the confirmation
                // must no longer be active.
                Assert.Equal(0, Count("SELECT COUNT(*) FROM DocumentCancelPost WHERE Active = 'True'"));
            });
        }

        // The agreement's bills button lists the bills it stands on; the one chosen opens on the bill tab.
        [Fact]
        public void AgreementBillIsListedAndOpened()
        {
            // A bill dated today and one agreement post link the bill to the seeded agreement,
            // which is what the bills dialog lists.
            Run(() =>
            {
                long agreement = Agreement();
                long bill = window.Seed("Bill", "Active", true, "BillNumber", 500, "CustomerID", window.Scalar("SELECT CustomerID FROM OrderAgreement"), "BillDate", DateTime.Today);
                window.Seed("AgreementPost", "Active", true, "BillID", bill, "OrderAgreementID", agreement, "Length", 12, "BillIntervall", 1.0);
                Open("OrderAgreement");
                window.Click("buttonOrderAgreementBills");
                var form = window.Find<Form>("ListPostsForm");
                window.Activate(form);
                In<ListView>(form, "listViewAgreementPost").Items[0].Selected = true;
                // The activation handler is on the dialog, so its form is passed to Call.
                Call("listViewAgreementPost_ItemActivate", form);
                window.Activate(window.Form);
                // Success is shown by the main tab moving to the bill page.
                Assert.Same(Control<TabPage>("tabPageMainBill"), Control<TabControl>("tabControlMain").SelectedTab);
            });
        }

        // The units menu opens the standard list, which stores a new unit.
        [Fact]
        public void UnitIsAddedThroughTheMenu()
        {
            // The menu item's dialog has two generic text columns; the first is stored as the
            // unit's name.
            Run(() =>
            {
                window.Click("toolStripMenuItemUnit");
                var form = window.Find<Form>("StandardListForm");
                window.Activate(form);
                In<TextBox>(form, "textBoxColumn1").Text = "Styck";
                In<TextBox>(form, "textBoxColumn2").Text = "st";
                In<Button>(form, "buttonSaveNew").PerformClick();
                // The value typed in the first column is the one looked up in Unit.
                Assert.Equal(1, Count("SELECT COUNT(*) FROM Unit WHERE Unit = 'Styck'"));
            });
        }

        // A cancellation confirmation takes the customer's cancelled agreement.
        [Fact]
        public void CancelConfirmationTakesTheCancelledAgreement()
        {
            // A cancelled agreement and an empty cancellation document are seeded for the same
            // customer.
            Run(() =>
            {
                Agreement();
                window.Scalar("UPDATE OrderAgreement SET Canceled = 1");
                long document = window.Seed("DocumentCancel", "Active", true, "Number", 3, "CustomerID", window.Scalar("SELECT CustomerID FROM OrderAgreement"));
                Control<ComboBox>("comboBoxCancelConfirmCustomerNumber").Text = "1001";
                // Like currentOffer, currentCancelConfirm holds the document id as a string and is
                // set by reflection.
                typeof(Ekonomi.Form1).GetField("currentCancelConfirm", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(window.Form, document.ToString());
                Call("buttonCancelConfirmAgreement_Click");
                var form = window.Find<Form>("CancelConfirmAgreementForm");
                window.Activate(form);
                In<ListView>(form, "listViewNotAdded").Items[0].Selected = true;
                // The not-added row is activated on the dialog's own handler before OK, and one
                // active post is expected afterwards.
                Call("listViewNotAdded_ItemActivate", form);
                In<Button>(form, "buttonOK").PerformClick();
                Assert.Equal(1, Count("SELECT COUNT(*) FROM DocumentCancelPost WHERE Active = 'True'"));
            });
        }

        // Terminating a billed agreement, after its bill start is moved, offers to credit its bills; the bill chosen gets a credit bill.
        [Fact]
        public void TerminatedAgreementsBillIsCredited()
        {
            // The bill is seeded as Billed and linked to the agreement by an agreement post,
            // giving the terminated agreement something to credit.
            Run(() =>
            {
                long agreement = Agreement();
                long bill = window.Seed("Bill", "Active", true, "Billed", true, "BillNumber", 500, "CustomerID", window.Scalar("SELECT CustomerID FROM OrderAgreement"), "BillDate", DateTime.Today);
                window.Seed("AgreementPost", "Active", true, "BillID", bill, "OrderAgreementID", agreement, "Length", 12, "BillIntervall", 1.0);
                Open("OrderAgreement");
                Call("buttonOrderAgreementBillDateChange_Click");
                var dates = window.Find<Form>("ChangeBillDateForm");
                window.Activate(dates);
                // The bill start is moved one month past today, ahead of the seeded bill's date;
                // the test's comment ties the credit offer to this move.
                In<DateTimePicker>(dates, "dateTimePickerDate").Value = DateTime.Today.AddMonths(1);
                In<Button>(dates, "buttonOK").PerformClick();
                window.Activate(window.Form);
                Control<CheckBox>("checkBoxOrderAgreementTerminated").Checked = true;
                // Yes is the answer in force when terminating, and the credit dialog is expected
                // to have opened from the save.
                window.Answer = DialogResult.Yes;
                Call("buttonOrderAgreementSaveChange_Click");
                var form = window.Find<Form>("CreditAgreementForm");
                window.Activate(form);
                In<ListView>(form, "listViewDebit").Items[0].Selected = true;
                Call("listViewDebit_ItemActivate", form);
                // The dialog's handler is named buttonOk_Click, with a lowercase k, and is called
                // on the dialog form.
                Call("buttonOk_Click", form);
                Assert.Equal(1, Count("SELECT COUNT(*) FROM CreditAgreementPost"));
            });
        }

        // A new service template keeps the stock values typed in its stock window, and takes stock on the stock tab.
        [Fact]
        public void ServiceTemplateIsSavedWithItsStockInfoAndTakesStock()
        {
            // Vat supplies the "25%" chosen below. The stock window is filled before the template
            // fields and the save, so its values must still be held when the template is saved.
            Run(() =>
            {
                Vat();
                Control<TabControl>("tabControlMain").SelectedTab = Control<TabPage>("tabPageTemplate");
                Control<TabControl>("tabControlTemplate").SelectedTab = Control<TabPage>("tabPageTemplateService");
                window.Click("buttonOrderServiceStock");
                var form = window.Find<Form>("StockInfoForm");
                window.Activate(form);
                In<TextBox>(form, "textBoxWarehouse").Text = "Lager A";
                In<TextBox>(form, "textBoxTemplateServiceOrderPoint").Text = "2";
                Control<TextBox>("textBoxTemplateServiceNumber").Text = "11";
                Control<TextBox>("textBoxTemplateServiceName").Text = "Mutter";
                Control<ComboBox>("comboBoxTemplateServiceVat").Text = "25%";
                Call("buttonTemplateServiceSaveNew_Click");
                // The warehouse and order point typed in the stock window are expected on the
                // saved template row.
                Assert.Equal(1, Count("SELECT COUNT(*) FROM TemplateService WHERE Warehouse = 'Lager A' AND OrderPoint = 2"));
                Control<ListView>("listViewStockTemplate").Items[0].Selected = true;
                Call("listViewStockTemplate_ItemActivate");
                Control<TextBox>("textBoxStockQuantity").Text = "5";
                Call("buttonStockSaveNew_Click");
                // The stock row from the stock tab has OrderServiceID -1, since it comes from a
                // template and not from an order.
                Assert.Equal(1, Count("SELECT COUNT(*) FROM Stock WHERE Quantity = 5 AND OrderServiceID = -1"));
            });
        }

        // An offer found by the offer search opens when its row is activated, and is changed.
        [Fact]
        public void OfferIsFoundOpenedAndChanged()
        {
            // The term and delivery term rows are seeded inline, with Seed's returned ids used
            // directly as the offer's keys.
            Run(() =>
            {
                window.Seed("Offer", "Active", true, "Number", 5, "CustomerID", Customer(), "Title", "Tak", "Date", DateTime.Today, "TermID", window.Seed("Term", "Active", true, "Text", "30 dagar"), "TermDeliveryID", window.Seed("TermDelivery", "Active", true, "Text", "Post"));
                Control<TabControl>("tabControlMain").SelectedTab = Control<TabPage>("tabPageOffer");
                window.Click("buttonOfferSearch");
                var list = Control<ListView>("listViewOffer");
                list.Items[0].Selected = true;
                // OnItemActivate raises the list's ItemActivate event, so whichever handler is
                // wired to the list runs, instead of a method looked up by name.
                typeof(ListView).GetMethod("OnItemActivate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { EventArgs.Empty });
                Assert.Equal("Tak", Control<TextBox>("textBoxOfferTitle").Text);
                Control<TextBox>("textBoxOfferTitle").Text = "Nytt tak";
                Call("buttonOfferSaveChanges_Click");
                Assert.Equal(1, Count("SELECT COUNT(*) FROM Offer WHERE Title = 'Nytt tak'"));
            });
        }

        // The agreement list menu shows what the saved agreement searches found.
        [Fact]
        public void AgreementSearchResultsAreListed()
        {
            // A saved agreement search with Main false and one result row marked New, pointing at
            // the seeded agreement.
            Run(() =>
            {
                long agreement = Agreement();
                long search = window.Seed("SearchOrderAgreement", "Active", true, "Main", false, "Name", "Förnyas");
                window.Seed("SearchOrderAgreementResult", "Active", true, "SearchOrderAgreementID", search, "OrderAgreementID", agreement, "Number", 1, "New", true);
                window.Click("toolStripMenuItemAgreementList");
                var form = window.Find<Form>("SearchResultsForm");
                window.Activate(form);
                // The one result row is expected in the not-finalised list.
                Assert.Single(In<ListView>(form, "listViewNotFinalised").Items);
            });
        }

        // Ordering from a stock row opens its service order on the order tab.
        [Fact]
        public void StockOrderOpensItsServiceOrder()
        {
            // The stock row points at a service order with order number 77, the value checked once
            // the order opens.
            Run(() =>
            {
                long template = Template();
                long service = window.Seed("OrderService", "Active", true, "CustomerID", Customer(), "TemplateServiceID", template, "OrderNumber", 77, "OfferID", -1);
                long stock = window.Seed("Stock", "Active", true, "OrderServiceID", service, "TemplateServiceID", template);
                // currentStock holds the stock row's id as a string, set by reflection as with the
                // offer and document fields.
                typeof(Ekonomi.Form1).GetField("currentStock", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(window.Form, stock.ToString());
                Call("buttonStockOrder_Click");
                Assert.Equal("77", Control<TextBox>("textBoxOrderServiceOrderNumber").Text);
                Assert.Same(Control<TabPage>("tabPageOrder"), Control<TabControl>("tabControlMain").SelectedTab);
            });
        }

        // A template chosen in the service order's number box, as its drop-down list closes, fills the name.
        [Fact]
        public void TemplateChosenInTheServiceNumberBoxIsLoaded()
        {
            // The template is typed into the number box and the drop-down's close is raised, as
            // when a choice is made from the list.
            Run(() =>
            {
                Template();
                Control<TabControl>("tabControlMain").SelectedTab = Control<TabPage>("tabPageOrder");
                Control<TabControl>("tabControlOrder").SelectedTab = Control<TabPage>("tabPageOrderService");
                var number = Control<ComboBox>("comboBoxOrderServiceNumber");
                // Focus is given to the box before its text is set and the close event is raised.
                number.Focus();
                number.Text = "10";
                // OnDropDownClosed raises DropDownClosed on the combo box, so its wired handler
                // runs.
                typeof(ComboBox).GetMethod("OnDropDownClosed", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(number, new object[] { EventArgs.Empty });
                // On failure, the window's collected messages are joined into the assertion text
                // to show what the handler reported.
                Assert.True("Skruv" == Control<ComboBox>("comboBoxOrderServiceName").Text, string.Join(" | ", MainWindow.Messages));
            });
        }

        // The service order's total follows the price, quantity and discount typed.
        [Fact]
        public void ServiceOrderTotalFollowsPriceAmountAndDiscount()
        {
            // Nothing is seeded; the total comes from the typed fields alone.
            Run(() =>
            {
                Control<TextBox>("textBoxOrderServicePrice").Text = "200";
                Control<ComboBox>("comboBoxOrderServiceAmount").Text = "3";
                Control<ComboBox>("comboBoxOrderServiceDiscount").Text = "15";
                // 200 times 3 gives 600, and a 15 percent discount takes off 90, giving 510.
                // Contains is used so that decimals or other text around the digits do not matter.
                Assert.Contains("510", Control<TextBox>("textBoxOrderServiceTotalPrice").Text);
            });
        }

        // The agreement document's Agreement button opens the agreement window on the document loaded.
        [Fact]
        public void AgreementButtonOpensTheDocumentsAgreements()
        {
            // The document is seeded with number 5, and a list row with the text "5" is added by
            // hand instead of searching.
            Run(() =>
            {
                long document = window.Seed("DocumentAgreement", "Active", true, "CustomerID", Customer(), "Number", 5, "Title", "Service");
                Control<TabControl>("tabControlMain").SelectedTab = Control<TabPage>("tabPageDocument");
                Control<TabControl>("tabControlDocument").SelectedTab = Control<TabPage>("tabPageAgreementDocument");
                var list = Control<ListView>("listViewAgreementDocument");
                list.Items.Add("5").Selected = true;
                // The handler's name is listViewDocumentAgreement_ItemActivate, which differs from
                // the list's name, and it is called directly on the main form.
                Call("listViewDocumentAgreement_ItemActivate");
                window.Click("buttonAgreement");
                var form = window.Find<Ekonomi.CancelConfirmAgreement>("CancelConfirmAgreementForm");
                // On failure, the collected messages are shown as the assertion text.
                Assert.True(form.Visible, string.Join(" | ", MainWindow.Messages));
                // documentID is a string, so the seeded id is compared in its string form.
                Assert.Equal(document.ToString(), form.documentID);
            });
        }
    }
}
