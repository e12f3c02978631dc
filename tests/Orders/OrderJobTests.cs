/*
 * Drives the main window and its dialogs end to end as xUnit facts. Each test seeds rows with
 * window.Seed, works the controls by name as a user would, and checks the database with SQL
 * counts. Event handlers that no control click reaches are invoked by reflection through Call,
 * which then pumps pending Windows messages. The shared window field is set only while
 * MainWindow.Run executes a test's job, so the helpers that use it work only inside Run; the last
 * test builds its form directly instead. Confirmation questions are answered in advance through
 * window.Answer, and failing asserts show the messages the window collected.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.Orders
{
    // The template, stock, order and agreement jobs of the main window and its dialogs that no other test runs.
    public class OrderJobTests
    {
        /// <summary>
        /// Set by the callback in Run before the job starts and read by every helper below, so it
        /// refers to the window of the test now running.
        /// </summary>
        MainWindow window;

        // Each test starts, drives and closes the window within the test (see SynchronizationContextReset).
        void Run(Action job) => MainWindow.Run(started => { window = started; job(); });

        /// <summary>
        /// Looks up a control of the main window by its designer name; the lookups below rely on
        /// those names matching the form exactly.
        /// </summary>
        T Control<T>(string name) where T : class => window.Find<T>(name);


        /// <summary>
        /// Runs a private instance handler of the given form, or of the main form when none is
        /// given, with a null sender and EventArgs.Empty. This works only for handlers whose second
        /// parameter accepts EventArgs; mouse handlers get their own arguments further down. A
        /// misspelt name makes GetMethod return null, so the Invoke call fails.
        /// </summary>
        void Call(string method, object form = null)
        {
            form = form ?? window.Form;
            form.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
            // Pumps the message queue so that work the handler posted to the UI thread has
            // finished before the test reads controls or counts rows.
            Application.DoEvents();
        }

        /// <summary>
        /// Convert.ToInt64 accepts whatever numeric type the scalar query returns, so callers can
        /// compare the count with a long.
        /// </summary>
        long Count(string sql) => Convert.ToInt64(window.Scalar(sql));

        /// <summary>
        /// Joins the messages the window has collected, which the asserts pass as their failure
        /// text, so a failed save shows what the program reported.
        /// </summary>
        string Messages => string.Join(" | ", MainWindow.Messages);

        /// <summary>
        /// Seeds a VAT row whose text is "25%", which is what the VAT combo boxes are set to below;
        /// saves that pick a VAT rate need this row first.
        /// </summary>
        long Vat() => window.Seed("Vat", "Active", true, "Text", "25%", "Vat", 25.0);

        /// <summary>
        /// Customer number 1001 is the number the cancellation test types into its customer combo
        /// box.
        /// </summary>
        long Customer() => window.Seed("Customer", "Active", true, "CustomerNumber", 1001, "Name", "Anna AB");

        /// <summary>
        /// Selects the main tab, then the inner tab page when both an inner tab control and a page
        /// name are given.
        /// </summary>
        void Tab(string main, string control = null, string page = null)
        {
            Control<TabControl>("tabControlMain").SelectedTab = Control<TabPage>(main);
            if (control != null) Control<TabControl>(control).SelectedTab = Control<TabPage>(page);
        }

        /// <summary>
        /// Seeds service template 10 with a fresh VAT row and returns its id, for orders that refer
        /// to it through TemplateServiceID.
        /// </summary>
        long Template() => window.Seed("TemplateService", "Active", true, "Number", 10, "Name", "Skruv", "Unit", "st", "Currency", "SEK", "VatID", Vat());

        /// <summary>
        /// Seeds a customer, an agreement template and an active order agreement, number 7, that
        /// uses both, and returns the agreement's id; its customer is read back through SELECT
        /// CustomerID FROM OrderAgreement.
        /// </summary>
        long Agreement()
        {
            long template = window.Seed("TemplateAgreement", "Active", true, "Number", 20, "Name", "Service", "Length", 12, "BillIntervall", 1, "Currency", "SEK", "VatID", Vat());
            return window.Seed("OrderAgreement", "Active", true, "CustomerID", Customer(), "TemplateAgreementID", template, "OrderNumber", 7, "OfferID", -1, "Length", 12, "BillIntervall", 1, "BillJan", true);
        }

        // Searches the order tab of the kind and opens the first row found, as a double click does.
        void Open(string kind)
        {
            // The tab page, search button, list and handler names all follow one pattern, so kind
            // must be "OrderService", "OrderAgreement" or "OrderFee" for every name to exist.
            Tab("tabPageOrder", "tabControlOrder", "tabPage" + kind);
            window.Click("button" + kind + "Search");
            // Takes the first row the search lists, so the search must return at least one row;
            // with none, Items[0] throws.
            Control<ListView>("listView" + kind).Items[0].Selected = true;
            Call("listView" + kind + "_ItemActivate");
        }

        // Opens a dialog of the main window by its button and activates it.
        Form Dialog(string button, string field)
        {
            // The button creates or shows the dialog; it is then found by its form name and made
            // active so that later lookups and clicks reach it.
            window.Click(button);
            var form = window.Find<Form>(field);
            window.Activate(form);
            return form;
        }

        // Saves a template through its tab, as the user types it: the order windows list it from then on.
        void SaveTemplate(string kind, string number, string name)
        {
            // Callers seed the "25%" VAT row first, since the VAT combo is filled in by text.
            Tab("tabPageTemplate", "tabControlTemplate", "tabPageTemplate" + kind);
            Control<TextBox>("textBoxTemplate" + kind + "Number").Text = number;
            Control<TextBox>("textBoxTemplate" + kind + "Name").Text = name;
            Control<ComboBox>("comboBoxTemplate" + kind + "Vat").Text = "25%";
            // After this save the template appears in the order combo boxes and in the add-order
            // dialog as "Number (Name)", which the later tests look for.
            window.Click("buttonTemplate" + kind + "SaveNew");
        }

        // The template search of a template tab loads the template chosen.
        void SearchTemplate(string kind)
        {
            Tab("tabPageTemplate", "tabControlTemplate", "tabPageTemplate" + kind);
            window.Click("buttonTemplate" + kind + "Search");
            // Chooses the first listed template and confirms with OK, which loads it into the
            // template tab's boxes.
            var form = window.Find<Form>("TemplateSearchForm");
            window.Activate(form);
            MainWindow.Control<ListView>(form, "listViewTemplate").Items[0].Selected = true;
            MainWindow.Control<Button>(form, "buttonOK").PerformClick();
            // Gives focus back to the main window so that the clicks and lookups after this helper
            // go to it and not to the closed search dialog.
            window.Activate(window.Form);
        }

        // An agreement template is saved, found by the template search, changed and deleted.
        [Fact]
        public void AgreementTemplateIsSavedFoundChangedAndDeleted()
        {
            Run(() =>
            {
                // The VAT row must exist before the combo is set to "25%".
                Vat();
                Tab("tabPageTemplate", "tabControlTemplate", "tabPageTemplateAgreement");
                Control<TextBox>("textBoxTemplateAgreementNumber").Text = "21";
                Control<TextBox>("textBoxTemplateAgreementName").Text = "Drift";
                Control<ComboBox>("comboBoxTemplateAgreementVat").Text = "25%";
                Control<ComboBox>("comboBoxTemplateAgreementLength").Text = "12";
                Control<ComboBox>("comboBoxTemplateAgreementBillIntervall").Text = "3";
                window.Click("buttonTemplateAgreementSaveNew");
                // Checking Length as well as Number shows that the length chosen in the combo was
                // stored along with the number.
                Assert.True(1 == Count("SELECT COUNT(*) FROM TemplateAgreement WHERE Number = 21 AND Length = 12"), Messages);
                // The boxes are cleared before the search, so the "Drift" that is read back can
                // come only from the template the search loaded.
                window.Click("buttonTemplateAgreementClear");
                SearchTemplate("Agreement");
                Assert.Equal("Drift", Control<TextBox>("textBoxTemplateAgreementName").Text);
                Control<TextBox>("textBoxTemplateAgreementName").Text = "Drift 2";
                window.Click("buttonTemplateAgreementSaveChanges");
                Assert.True(1 == Count("SELECT COUNT(*) FROM TemplateAgreement WHERE Name = 'Drift 2'"), Messages);
                // The delete asks for confirmation; the answer has to be set before the click,
                // because the question is raised during it.
                window.Answer = DialogResult.Yes;
                window.Click("buttonTemplateAgreementDelete");
                // The delete is checked through the Active flag, so the row may stay in the table
                // marked as inactive.
                Assert.True(0 == Count("SELECT COUNT(*) FROM TemplateAgreement WHERE Active = 'True'"), Messages);
            });
        }

        // The template search lists the templates whose name holds the text searched for; service and fee templates
        // are found by it, changed and deleted.
        [Fact]
        public void ServiceAndFeeTemplatesAreFoundChangedAndDeleted()
        {
            Run(() =>
            {
                long vat = Vat();
                // Two service templates and one fee template are seeded, so the service search
                // listing exactly two shows that fee templates are kept out of it.
                window.Seed("TemplateService", "Active", true, "Number", 10, "Name", "Skruv", "Unit", "st", "Currency", "SEK", "VatID", vat);
                window.Seed("TemplateService", "Active", true, "Number", 11, "Name", "Mutter", "Unit", "st", "Currency", "SEK", "VatID", vat);
                window.Seed("TemplateFee", "Active", true, "Number", 30, "Name", "Avgift", "Price", 25.0, "Currency", "SEK", "VatID", vat);
                Tab("tabPageTemplate", "tabControlTemplate", "tabPageTemplateService");
                var search = Dialog("buttonTemplateServiceSearch", "TemplateSearchForm");
                Assert.Equal(2, MainWindow.Control<ListView>(search, "listViewTemplate").Items.Count);
                // "mut" matches only "Mutter", number 11, although the search text is lower case.
                MainWindow.Control<TextBox>(search, "textBoxSearch").Text = "mut";
                MainWindow.Control<Button>(search, "buttonSearch").PerformClick();
                Assert.Equal("11", MainWindow.Control<ListView>(search, "listViewTemplate").Items.Cast<ListViewItem>().Single().Text);
                // The filter is emptied before cancelling, so the template searches made later
                // start from the full list instead of from "mut".
                MainWindow.Control<TextBox>(search, "textBoxSearch").Text = "";
                MainWindow.Control<Button>(search, "buttonCancel").PerformClick();
                window.Activate(window.Form);
                // One answer covers both deletes in the loop, since nothing resets it in between.
                window.Answer = DialogResult.Yes;
                foreach (var kind in new[] { "Service", "Fee" })
                {
                    // For services the first listed row may be either template; one row named "Ny"
                    // follows either way, which is all the counts check.
                    SearchTemplate(kind);
                    Control<TextBox>("textBoxTemplate" + kind + "Name").Text = "Ny";
                    window.Click("buttonTemplate" + kind + "SaveChanges");
                    Assert.True(1 == Count("SELECT COUNT(*) FROM Template" + kind + " WHERE Name = 'Ny'"), kind + ": " + Messages);
                    window.Click("buttonTemplate" + kind + "Delete");
                    // Counting by the new name as well as Active leaves the other service
                    // template, still active, out of the check.
                    Assert.True(0 == Count("SELECT COUNT(*) FROM Template" + kind + " WHERE Active = 'True' AND Name = 'Ny'"), kind + ": " + Messages);
                }
            });
        }

        // A deleted template leaves the stock list and the order windows' template lists at once.
        [Fact]
        public void DeletedTemplateLeavesTheStockAndOrderLists()
        {
            Run(() =>
            {
                Vat();
                // Answered in advance for the three deletes in the loop.
                window.Answer = DialogResult.Yes;
                foreach (var kind in new[] { "Service", "Agreement", "Fee" })
                {
                    // Each kind gets template number 40 named "Ny", saved through its tab so that
                    // it reaches the order lists before it is deleted.
                    SaveTemplate(kind, "40", "Ny");
                    SearchTemplate(kind);
                    window.Click("buttonTemplate" + kind + "Delete");
                    // The order tab combo lists bare numbers, so "40" must be gone from it right
                    // after the delete, without a search or restart.
                    Assert.DoesNotContain("40", Control<ComboBox>("comboBoxOrder" + kind + "Number").Items.Cast<object>().Select(item => item.ToString()));
                    // The add-order dialog lists the same templates as "Number (Name)"; it is
                    // looked up by name, and its combo for the kind must no longer hold "40 (Ny)".
                    Assert.DoesNotContain("40 (Ny)", MainWindow.Control<ComboBox>(window.Find<Form>("AddOrderForm"), "comboBox" + kind).Items.Cast<object>().Select(item => item.ToString()));
                }
                // After all three templates are deleted, the stock tab's template list is expected
                // to be empty.
                Assert.Empty(Control<ListView>("listViewStockTemplate").Items);
            });
        }

        // A stock transaction of a template is opened on the stock tab, changed and deleted.
        [Fact]
        public void StockTransactionIsChangedAndDeleted()
        {
            Run(() =>
            {
                Vat();
                Tab("tabPageTemplate", "tabControlTemplate", "tabPageTemplateService");
                Control<TextBox>("textBoxTemplateServiceNumber").Text = "11";
                Control<TextBox>("textBoxTemplateServiceName").Text = "Mutter";
                Control<ComboBox>("comboBoxTemplateServiceVat").Text = "25%";
                // The template is saved through the tab, as a user would, so it reaches the stock
                // tab's template list.
                window.Click("buttonTemplateServiceSaveNew");
                Tab("tabPageStock");
                Control<ListView>("listViewStockTemplate").Items[0].Selected = true;
                // Opening the template on the stock tab prepares the quantity box for a new
                // transaction of that template.
                Call("listViewStockTemplate_ItemActivate");
                Control<TextBox>("textBoxStockQuantity").Text = "5";
                Call("buttonStockSaveNew_Click");
                // Quantity 5 identifies the new stock row among any others.
                Assert.True(1 == Count("SELECT COUNT(*) FROM Stock WHERE Quantity = 5"), Messages);
                Control<ListView>("listViewStockTransaction").Items[0].Selected = true;
                // The transaction saved above is the only row in the transaction list, so Items[0]
                // is that row.
                Call("listViewStockTransaction_ItemActivate");
                Control<TextBox>("textBoxStockQuantity").Text = "7";
                // Stock rows are edited only under the licences that allow it: the jobs run behind that check.
                Call("buttonStockSaveChanges_Click");
                Assert.True(1 == Count("SELECT COUNT(*) FROM Stock WHERE Quantity = 7"), Messages);
                // Answers the delete question before the handler asks it.
                window.Answer = DialogResult.Yes;
                Call("buttonStockDelete_Click");
                // The only stock row is the one changed to 7, so no active stock row must remain.
                Assert.True(0 == Count("SELECT COUNT(*) FROM Stock WHERE Active = 'True'"), Messages);
            });
        }

        // A service order and an agreement are copied into new orders of the same customer; the agreement's totals follow its
        // yearly price, quantity, discount and billing period; the offer's bill button opens the bill made from the offer.
        [Fact]
        public void OrdersAreCopiedAndPricedAndTheOffersBillOpens()
        {
            Run(() =>
            {
                Agreement();
                // The service order uses the agreement's customer, so both copies below belong to
                // one customer.
                window.Seed("OrderService", "Active", true, "CustomerID", window.Scalar("SELECT CustomerID FROM OrderAgreement"), "TemplateServiceID", Template(), "OrderNumber", 8, "OfferID", -1, "Amount", 1.0);
                Open("OrderService");
                // Copy prepares a new order from the opened one; Add saves it, which makes two
                // active service orders.
                window.Click("buttonOrderServiceCopy");
                Call("buttonOrderServiceAdd_Click");
                Assert.True(2 == Count("SELECT COUNT(*) FROM OrderService WHERE Active = 'True'"), Messages);
                Open("OrderAgreement");
                window.Click("buttonOrderAgreementCopy");
                Call("buttonOrderAgreementAdd_Click");
                // The copy keeps the source agreement's length of 12, which the count checks along
                // with the number of rows.
                Assert.True(2 == Count("SELECT COUNT(*) FROM OrderAgreement WHERE Active = 'True' AND Length = 12"), Messages);
                Control<TextBox>("textBoxOrderAgreementPrice").Text = "600";
                Control<ComboBox>("comboBoxOrderAgreementAmount").Text = "2";
                Control<ComboBox>("comboBoxOrderAgreementBillIntervall").Text = "3";
                Control<ComboBox>("comboBoxOrderAgreementDiscount").Text = "25";
                var totals = new[] { "TotalPrice", "MonthlyTotalPrice", "PeriodPrice", "PeriodTotalPrice" }.Select(box => Control<TextBox>("textBoxOrderAgreement" + box).Text).ToArray();
                // The expected starts follow from the inputs: 600 × 2 less 25% is 900; 900 over
                // the 12-month length is 75 a month; 75 × 3 months is 225; and 112 is the start of
                // 112.5, which is 600 / 12 × 3 less 25% for one unit. StartsWith keeps the check
                // independent of decimal formatting.
                Assert.True(totals[0].StartsWith("900") && totals[1].StartsWith("75") && totals[2].StartsWith("112") && totals[3].StartsWith("225"), string.Join(" | ", totals));
                long customer = Convert.ToInt64(window.Scalar("SELECT CustomerID FROM OrderAgreement"));
                long offer = window.Seed("Offer", "Active", true, "Number", 5, "CustomerID", customer, "Accepted", true);
                // The bill points at the offer through OfferID and carries number 500, the number
                // the bill tab must show once it opens.
                window.Seed("Bill", "Active", true, "BillNumber", 500, "CustomerID", customer, "OfferID", offer, "BillDate", DateTime.Today, "TermID", window.Seed("Term", "Active", true, "Text", "30 dagar"), "TermDeliveryID", window.Seed("TermDelivery", "Active", true, "Text", "Post"));
                // Marks the seeded offer as the current one through a private field holding the id
                // as a string, in place of opening the offer through its tab.
                typeof(Ekonomi.Form1).GetField("currentOffer", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(window.Form, offer.ToString());
                Call("buttonOfferBill2_Click");
                // The bill button must switch the main tabs to the bill tab and load bill 500
                // there.
                Assert.Same(Control<TabPage>("tabPageMainBill"), Control<TabControl>("tabControlMain").SelectedTab);
                Assert.True("500" == Control<TextBox>("textBoxBillCustomerBillNumber").Text, Messages);
            });
        }

        // A unit of the standard list is opened from its list, changed and deleted; a term in use is not deleted.
        [Fact]
        public void StandardListUnitIsChangedAndDeletedButATermInUseIsKept()
        {
            Run(() =>
            {
                window.Seed("Unit", "Active", true, "Unit", "Styck", "Abbreviation", "st");
                // Opens the standard list for units; the same list form serves terms below, told
                // apart by the menu item that opened it.
                var form = Dialog("toolStripMenuItemUnit", "StandardListForm");
                var list = MainWindow.Control<ListView>(form, "listView");
                list.Items[0].Selected = true;
                // Activating a row loads it into the edit boxes of the list form, whose handler
                // Call invokes on the dialog itself.
                Call("listView_ItemActivate", form);
                Assert.Equal("Styck", MainWindow.Control<TextBox>(form, "textBoxColumn1").Text);
                MainWindow.Control<TextBox>(form, "textBoxColumn1").Text = "Stycke";
                MainWindow.Control<Button>(form, "buttonSaveChanges").PerformClick();
                Assert.True(1 == Count("SELECT COUNT(*) FROM Unit WHERE Unit = 'Stycke' AND Active = 'True'"), Messages);
                // The row is selected and opened again after the save so that the delete acts on
                // the renamed unit.
                list.Items[0].Selected = true;
                Call("listView_ItemActivate", form);
                window.Answer = DialogResult.Yes;
                MainWindow.Control<Button>(form, "buttonDelete").PerformClick();
                // Only one unit was seeded, so no active unit remains after the delete.
                Assert.True(0 == Count("SELECT COUNT(*) FROM Unit WHERE Active = 'True'"), Messages);
                // A term that a customer uses is kept.
                MainWindow.Control<Button>(form, "buttonClose").PerformClick();
                // A customer refers to the seeded term through TermID, which puts the term in use.
                window.Seed("Customer", "Active", true, "CustomerNumber", 1001, "Name", "Anna AB", "TermID", window.Seed("Term", "Active", true, "Text", "30 dagar", "Days", 30));
                form = Dialog("toolStripMenuItemTerms", "StandardListForm");
                // Picks the term by its text, since the list can hold more than one row.
                MainWindow.Control<ListView>(form, "listView").Items.Cast<ListViewItem>().Single(item => item.Text == "30 dagar").Selected = true;
                Call("listView_ItemActivate", form);
                // Answer is still Yes from the unit delete, so the term being kept comes from the
                // in-use check and not from a No answer.
                MainWindow.Control<Button>(form, "buttonDelete").PerformClick();
                // The seeded term is the only active term, so a count of 1 shows the delete left
                // it alone.
                Assert.True(1 == Count("SELECT COUNT(*) FROM Term WHERE Active = 'True'"), Messages);
            });
        }

        // An agreement taken into a cancellation confirmation is taken out again.
        [Fact]
        public void CancelConfirmationLetsTheAgreementGo()
        {
            Run(() =>
            {
                Agreement();
                // Marks the agreement as canceled before the confirmation document is seeded for
                // its customer.
                window.Scalar("UPDATE OrderAgreement SET Canceled = 1");
                long document = window.Seed("DocumentCancel", "Active", true, "Number", 3, "CustomerID", window.Scalar("SELECT CustomerID FROM OrderAgreement"));
                // 1001 is the customer number from Customer, which selects whose agreements the
                // dialog offers.
                Control<ComboBox>("comboBoxCancelConfirmCustomerNumber").Text = "1001";
                // Makes the seeded cancellation document the current one through a private field
                // holding its id as a string.
                typeof(Ekonomi.Form1).GetField("currentCancelConfirm", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(window.Form, document.ToString());
                // The order of the lists matters: the first pass moves the agreement from the
                // not-added list into the document, and the second takes it out of the added list,
                // where it only is after the first pass.
                foreach (var list in new[] { "listViewNotAdded", "listViewAdded" })
                {
                    Call("buttonCancelConfirmAgreement_Click");
                    var form = window.Find<Form>("CancelConfirmAgreementForm");
                    window.Activate(form);
                    MainWindow.Control<ListView>(form, list).Items[0].Selected = true;
                    Call(list + "_ItemActivate", form);
                    MainWindow.Control<Button>(form, "buttonOK").PerformClick();
                    window.Activate(window.Form);
                }
                // After being added and removed, the document must hold no active agreement posts.
                Assert.True(0 == Count("SELECT COUNT(*) FROM DocumentCancelPost WHERE Active = 'True'"), Messages);
            });
        }

        // The advanced search of the service orders keeps to the campaign asked for; the fee orders' lists every fee order.
        [Fact]
        public void ServiceAndFeeOrdersAreFoundByTheAdvancedSearch()
        {
            Run(() =>
            {
                long customer = Customer();
                long template = Template();
                // Only order 8 carries the campaign, so the campaign search has to leave order 9
                // out.
                window.Seed("OrderService", "Active", true, "CustomerID", customer, "TemplateServiceID", template, "OrderNumber", 8, "OfferID", -1, "Amount", 1.0, "Campaign", "Vår");
                window.Seed("OrderService", "Active", true, "CustomerID", customer, "TemplateServiceID", template, "OrderNumber", 9, "OfferID", -1, "Amount", 1.0);
                window.Seed("OrderFee", "Active", true, "CustomerID", customer, "TemplateFeeID", window.Seed("TemplateFee", "Active", true, "Number", 30, "Name", "Avgift", "Currency", "SEK", "VatID", Vat()), "OrderNumber", 10);
                foreach (var kind in new[] { "Service", "Fee" })
                {
                    Tab("tabPageOrder", "tabControlOrder", "tabPageOrder" + kind);
                    // Service and fee orders open the same advanced search form, found by one
                    // name.
                    var form = Dialog("buttonOrder" + kind + "AdvancedSearch", "AdvancedSearchAgreementForm");
                    // The fee search runs with an empty campaign, so it must list the only fee
                    // order, number 10.
                    MainWindow.Control<TextBox>(form, "textBoxCampaign").Text = kind == "Service" ? "Vår" : "";
                    MainWindow.Control<Button>(form, "buttonSearch").PerformClick();
                    window.Activate(window.Form);
                    var items = Control<ListView>("listViewOrder" + kind).Items.Cast<ListViewItem>().Select(item => item.Text).ToList();
                    // SequenceEqual checks both that exactly one row is listed and that it is the
                    // expected order.
                    Assert.True(new[] { kind == "Service" ? "8" : "10" }.SequenceEqual(items), kind + ": " + string.Join(",", items) + " " + Messages);
                }
            });
        }

        // A bill moved to the credit list and back is not credited.
        [Fact]
        public void BillTakenOffTheCreditListIsNotCredited()
        {
            Run(() =>
            {
                long agreement = Agreement();
                // A billed bill with a post tying it to the agreement gives the credit dialog one
                // debit row to offer.
                long bill = window.Seed("Bill", "Active", true, "Billed", true, "BillNumber", 500, "CustomerID", window.Scalar("SELECT CustomerID FROM OrderAgreement"), "BillDate", DateTime.Today);
                window.Seed("AgreementPost", "Active", true, "BillID", bill, "OrderAgreementID", agreement, "Length", 12, "BillIntervall", 1.0);
                Open("OrderAgreement");
                // Moves the bill date a month ahead through its dialog before the agreement is
                // terminated.
                Call("buttonOrderAgreementBillDateChange_Click");
                var dates = window.Find<Form>("ChangeBillDateForm");
                window.Activate(dates);
                MainWindow.Control<DateTimePicker>(dates, "dateTimePickerDate").Value = DateTime.Today.AddMonths(1);
                MainWindow.Control<Button>(dates, "buttonOK").PerformClick();
                window.Activate(window.Form);
                Control<CheckBox>("checkBoxOrderAgreementTerminated").Checked = true;
                // Answers the question raised while the terminated agreement is saved; the credit
                // dialog then opens.
                window.Answer = DialogResult.Yes;
                Call("buttonOrderAgreementSaveChange_Click");
                var form = window.Find<Form>("CreditAgreementForm");
                window.Activate(form);
                MainWindow.Control<ListView>(form, "listViewDebit").Items[0].Selected = true;
                MainWindow.Control<Button>(form, "buttonAdd").PerformClick();
                // Add moves the selected debit row into the credit list, which then holds exactly
                // one item.
                Assert.Single(MainWindow.Control<ListView>(form, "listViewCredit").Items);
                MainWindow.Control<ListView>(form, "listViewCredit").Items[0].Selected = true;
                MainWindow.Control<Button>(form, "buttonRemove").PerformClick();
                // Remove returns it, leaving the debit list with its one bill again.
                Assert.Single(MainWindow.Control<ListView>(form, "listViewDebit").Items);
                // OK is run through its handler on the credit dialog; with an empty credit list it
                // must write no credit posts.
                Call("buttonOk_Click", form);
                Assert.True(0 == Count("SELECT COUNT(*) FROM CreditAgreementPost"), Messages);
            });
        }

        // Several bills selected together all move to the credit list at once and are all credited.
        [Fact]
        public void SeveralBillsSelectedTogetherAreAllCredited()
        {
            Run(() =>
            {
                long agreement = Agreement();
                // Three billed bills, each tied to the agreement by its own post, give the credit
                // dialog three debit rows.
                foreach (int number in new[] { 500, 501, 502 })
                {
                    long bill = window.Seed("Bill", "Active", true, "Billed", true, "BillNumber", number, "CustomerID", window.Scalar("SELECT CustomerID FROM OrderAgreement"), "BillDate", DateTime.Today);
                    window.Seed("AgreementPost", "Active", true, "BillID", bill, "OrderAgreementID", agreement, "Length", 12, "BillIntervall", 1.0);
                }
                Open("OrderAgreement");
                Call("buttonOrderAgreementBillDateChange_Click");
                var dates = window.Find<Form>("ChangeBillDateForm");
                window.Activate(dates);
                MainWindow.Control<DateTimePicker>(dates, "dateTimePickerDate").Value = DateTime.Today.AddMonths(1);
                MainWindow.Control<Button>(dates, "buttonOK").PerformClick();
                window.Activate(window.Form);
                Control<CheckBox>("checkBoxOrderAgreementTerminated").Checked = true;
                window.Answer = DialogResult.Yes;
                Call("buttonOrderAgreementSaveChange_Click");
                var form = window.Find<Form>("CreditAgreementForm");
                window.Activate(form);
                // Selects every debit row before one Add, so that one click must move all of them.
                foreach (ListViewItem item in MainWindow.Control<ListView>(form, "listViewDebit").Items)
                    item.Selected = true;
                MainWindow.Control<Button>(form, "buttonAdd").PerformClick();
                // The debit list empties and the credit list gets all three rows from a single
                // Add.
                Assert.Empty(MainWindow.Control<ListView>(form, "listViewDebit").Items);
                Assert.Equal(3, MainWindow.Control<ListView>(form, "listViewCredit").Items.Count);
                Call("buttonOk_Click", form);
                // One credit post per bill credited.
                Assert.True(3 == Count("SELECT COUNT(*) FROM CreditAgreementPost"), Messages);
            });
        }

        // The bill and agreement date dialogs closed by their close box change neither date of the agreement.
        [Fact]
        public void DateDialogsClosedByTheirCloseBoxChangeNoDate()
        {
            Run(() =>
            {
                Agreement();
                // All three dates get one known value, so both boxes show a fixed text to compare
                // against.
                window.Scalar("UPDATE OrderAgreement SET StartDate = @Date, FirstStartDate = @Date, BillDate = @Date", "@Date", new DateTime(2024, 1, 1));
                Open("OrderAgreement");
                // Each pair names a date dialog's opening handler, the dialog's form name and the
                // box on the agreement tab that shows the date it changes.
                foreach (var (button, dialog, box) in new[] { ("buttonOrderAgreementBillDateChange_Click", "ChangeBillDateForm", "textBoxOrderAgreementBillStart"),
                    ("buttonOrderAgreementDateChange_Click", "ChangeAgreementDateForm", "textBoxOrderAgreementStart") })
                {
                    // Reads the shown date before the dialog opens, so any change the closed
                    // dialog makes shows up in the compare.
                    string date = Control<TextBox>(box).Text;
                    Call(button);
                    var form = window.Find<Form>(dialog);
                    window.Activate(form);
                    // Closing the form directly stands for the close box: neither OK nor any other
                    // button of the dialog is pressed.
                    form.Close();
                    window.Activate(window.Form);
                    Assert.True(date == Control<TextBox>(box).Text, dialog + ": " + date + " became " + Control<TextBox>(box).Text);
                }
            });
        }

        // The list menus add orders of each kind: a service order and an agreement to the customers of the agreement rows
        // chosen, and a service and a fee order to the bills chosen, billed at once with their posts on the bill.
        [Fact]
        public void OrdersAreAddedToTheListedCustomersAndBills()
        {
            Run(() =>
            {
                Agreement();
                // The bill carries currency, term and delivery rows so that orders added to it can
                // be billed on it at once.
                long bill = window.Seed("Bill", "Active", true, "BillNumber", 500, "CustomerID", window.Scalar("SELECT CustomerID FROM OrderAgreement"), "BillDate", DateTime.Today, "Currency", "SEK",
                    "TermID", window.Seed("Term", "Active", true, "Text", "30 dagar"), "TermDeliveryID", window.Seed("TermDelivery", "Active", true, "Text", "Post"));
                // The three templates are saved through their tabs so that the add-order dialog
                // lists them under the texts chosen below.
                SaveTemplate("Service", "11", "Mutter");
                SaveTemplate("Agreement", "21", "Drift");
                SaveTemplate("Fee", "31", "Frakt");
                // Each pair names the list the menu is opened from and the kind of order added:
                // agreement rows add to their customer and bill rows add to the bill.
                foreach (var (list, kind) in new[] { ("OrderAgreement", "Service"), ("OrderAgreement", "Agreement"), ("Bill", "Service"), ("Bill", "Fee") })
                {
                    if (list == "Bill")
                    {
                        Tab("tabPageMainBill", "tabControlBill", "tabPageBill");
                        window.Click("buttonBillSearch");
                        // The only seeded bill is the first row the bill search lists.
                        Control<ListView>("listViewBill").Items[0].Selected = true;
                    }
                    else Open(list);
                    // The list's MouseDown handler takes MouseEventArgs, so it is invoked here
                    // with a left click instead of through Call, which would pass EventArgs.Empty.
                    typeof(Ekonomi.Form1).GetMethod("listView" + list + "_MouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window.Form, new object[] { null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
                    Call(list == "Bill" ? "ToolStripMenuItemAddOrderToBill_Click" : "ToolStripMenuItemAddOrderToCustomer_Click");
                    // The add-order dialog is found by name and typed as the program's own form
                    // class.
                    var form = window.Find<Ekonomi.AddOrder>("AddOrderForm");
                    window.Activate(form);
                    MainWindow.Control<RadioButton>(form, "radioButton" + kind).Checked = true;
                    // The template chosen from the list, as the user's choice commits it.
                    MainWindow.Control<ComboBox>(form, "comboBox" + kind).SelectedItem = kind == "Service" ? "11 (Mutter)" : kind == "Fee" ? "31 (Frakt)" : "21 (Drift)";
                    // SelectionChangeCommitted is raised only by a user's choice, not by setting
                    // SelectedItem in code, so its handler is invoked directly.
                    Call("comboBox_SelectionChangeCommitted", form);
                    MainWindow.Control<Button>(form, "buttonOK").PerformClick();
                    window.Activate(window.Form);
                }
                // The service order added to the agreement's customer stays unbilled, while the
                // one added to the bill is billed.
                Assert.True(1 == Count("SELECT COUNT(*) FROM OrderService WHERE Billed = 'False'"), Messages);
                // The seeded agreement and the one added from the menu.
                Assert.True(2 == Count("SELECT COUNT(*) FROM OrderAgreement WHERE Active = 'True'"), Messages);
                foreach (var kind in new[] { "Service", "Fee" })
                {
                    Assert.True(1 == Count("SELECT COUNT(*) FROM Order" + kind + " WHERE Billed = 'True'"), kind + ": " + Messages);
                    // Each order added to the bill must also put one post of its kind on that
                    // bill.
                    Assert.True(1 == Count("SELECT COUNT(*) FROM " + kind + "Post WHERE BillID = " + bill), kind + ": " + Messages);
                }
            });
        }

        // The advanced agreement search keeps to each criterion (renewal, length, price, description, billing month), and
        // saves its criteria under a name, renames them and deletes them.
        [Fact]
        public void AgreementsAreFoundByEachCriterionAndTheSearchIsSaved()
        {
            Run(() =>
            {
                long customer = Customer();
                long template = window.Seed("TemplateAgreement", "Active", true, "Number", 20, "Name", "Service", "Length", 12, "BillIntervall", 1, "Currency", "SEK", "VatID", Vat());
                // Each row holds order number, renewal, length, price, description and whether
                // January is a billing month, so each criterion selects a different pair.
                foreach (var row in new object[][] { new object[] { 7, true, 12, 1000.0, "Hosting", true }, new object[] { 8, false, 24, 500.0, "Support", false }, new object[] { 9, true, 6, 200.0, "Hosting extra", false } })
                    window.Seed("OrderAgreement", "Active", true, "CustomerID", customer, "TemplateAgreementID", template, "OfferID", -1, "BillIntervall", 1, "OrderNumber", row[0], "Renew", row[1], "Length", row[2], "Price", row[3], "Description", row[4], "BillJan", row[5]);
                Tab("tabPageOrder", "tabControlOrder", "tabPageOrderAgreement");
                // Each entry pairs the sorted order numbers expected with the criterion to set.
                // Renewal keeps 7 and 9; length 10 to 30 keeps 12 and 24, orders 7 and 8; price
                // 300 to 2000 keeps 1000 and 500, orders 7 and 8; "Hosting" is found in 7 and 9;
                // January billing keeps only 7.
                var criteria = new (string, Action<Form>)[]
                {
                    ("7,9", f => MainWindow.Control<CheckBox>(f, "checkBoxRenewYes").Checked = true),
                    ("7,8", f => { MainWindow.Control<CheckBox>(f, "checkBoxLength").Checked = true; MainWindow.Control<TextBox>(f, "textBoxLengthFrom").Text = "10"; MainWindow.Control<TextBox>(f, "textBoxLengthTo").Text = "30"; }),
                    ("7,8", f => { MainWindow.Control<CheckBox>(f, "checkBoxPrice").Checked = true; MainWindow.Control<TextBox>(f, "textBoxPriceFrom").Text = "300"; MainWindow.Control<TextBox>(f, "textBoxPriceTo").Text = "2000"; }),
                    ("7,9", f => MainWindow.Control<TextBox>(f, "textBoxDescription").Text = "Hosting"),
                    ("7", f => MainWindow.Control<CheckBox>((Form)f.GetType().GetField("SearchMonthForm", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(f), "checkBoxJanYes").Checked = true),
                };
                Form form;
                foreach (var (expected, set) in criteria)
                {
                    form = Dialog("buttonOrderAgreementAdvancedSearch", "AdvancedSearchAgreementForm");
                    // Clearing first drops the criterion of the pass before, so each search tests
                    // one criterion alone.
                    MainWindow.Control<Button>(form, "buttonClear").PerformClick();
                    set(form);
                    MainWindow.Control<Button>(form, "buttonSearch").PerformClick();
                    window.Activate(window.Form);
                    // Sorting the listed numbers makes the compare independent of the list's
                    // order; single-digit numbers sort the same as text.
                    string found = string.Join(",", Control<ListView>("listViewOrderAgreement").Items.Cast<ListViewItem>().Select(item => item.Text).OrderBy(text => text));
                    Assert.True(expected == found, expected + " <> " + found + " " + Messages);
                }
                form = Dialog("buttonOrderAgreementAdvancedSearch", "AdvancedSearchAgreementForm");
                MainWindow.Control<Button>(form, "buttonClear").PerformClick();
                MainWindow.Control<TextBox>(form, "textBoxName").Text = "Förnyas";
                MainWindow.Control<CheckBox>(form, "checkBoxRenewYes").Checked = true;
                // Saves the current criteria under the name typed in textBoxName.
                Call("buttonSaveNew_Click", form);
                Assert.True(1 == Count("SELECT COUNT(*) FROM SearchOrderAgreement WHERE Name = 'Förnyas' AND Active = 'True'"), Messages);
                // Clearing before loading the saved search means the renewal box ends up checked
                // only if the saved criteria restore it.
                MainWindow.Control<Button>(form, "buttonClear").PerformClick();
                MainWindow.Control<ListView>(form, "listViewSearch").Items.Cast<ListViewItem>().Single(item => item.Text == "Förnyas").Selected = true;
                Call("listViewSearch_ItemActivate", form);
                Assert.True(MainWindow.Control<CheckBox>(form, "checkBoxRenewYes").Checked);
                MainWindow.Control<TextBox>(form, "textBoxName").Text = "Förnyas snart";
                // This handler stores the new name for the loaded search, which the count then
                // finds.
                Call("button1_Click", form);
                Assert.True(1 == Count("SELECT COUNT(*) FROM SearchOrderAgreement WHERE Name = 'Förnyas snart'"), Messages);
                window.Answer = DialogResult.Yes;
                // Answer is set just above because the delete asks for confirmation.
                Call("buttonDelete_Click", form);
                // The count covers only searches with Main false, so rows with Main true are left
                // out of the check.
                Assert.True(0 == Count("SELECT COUNT(*) FROM SearchOrderAgreement WHERE Active = 'True' AND Main = 'False'"), Messages);
            });
        }

        // The search results list keeps to the search chosen, to the new results, and to the active ones unless asked; a result
        // is marked finalised with a comment, moves to the finalised list, and is deleted; closing the list marks the finalised
        // results of a search that retires them after a day inactive.
        [Fact]
        public void SearchResultsAreListedFinalisedDeletedAndRetired()
        {
            Run(() =>
            {
                long agreement = Agreement();
                // The renewal search has result 1, marked new.
                long renew = window.Seed("SearchOrderAgreement", "Active", true, "Main", false, "Name", "Förnyas");
                // The cancellation search retires its results after one inactive day; its result 2
                // was finalised five days ago and result 3 is already inactive.
                long cancel = window.Seed("SearchOrderAgreement", "Active", true, "Main", false, "Name", "Uppsägning", "Inactive", true, "InactiveDays", 1);
                window.Seed("SearchOrderAgreementResult", "Active", true, "SearchOrderAgreementID", renew, "OrderAgreementID", agreement, "Number", 1, "New", true);
                window.Seed("SearchOrderAgreementResult", "Active", true, "SearchOrderAgreementID", cancel, "OrderAgreementID", agreement, "Number", 2, "Finalised", true, "DateCreated", DateTime.Today.AddDays(-5));
                window.Seed("SearchOrderAgreementResult", "Active", true, "SearchOrderAgreementID", cancel, "OrderAgreementID", agreement, "Number", 3, "Inactive", true);
                window.Click("toolStripMenuItemAgreementList");
                var form = window.Find<Form>("SearchResultsForm");
                window.Activate(form);
                var criteria = MainWindow.Control<ComboBox>(form, "comboBoxSearchCriteria");
                // Invokes the handler for the criteria box, since setting the selection in code
                // does not raise it, then returns the numbers from both lists, sorted and joined.
                string Listed()
                {
                    Call("comboBoxSearchCriteria_SelectionChangeCommitted", form);
                    return string.Join(",", new[] { "listViewNotFinalised", "listViewFinalised" }.SelectMany(list => MainWindow.Control<ListView>(form, list).Items.Cast<ListViewItem>()).Select(item => item.Text).OrderBy(text => text));
                }
                // Index 1 lists only result 1, the result of the renewal search.
                criteria.SelectedIndex = 1;
                Assert.Equal("1", Listed());
                criteria.SelectedItem = "Uppsägning";
                Assert.Equal("2", Listed());
                MainWindow.Control<CheckBox>(form, "checkBoxIncludeInactive").Checked = true;
                // Including inactive results adds result 3 to the cancellation search.
                Assert.Equal("2,3", Listed());
                MainWindow.Control<CheckBox>(form, "checkBoxIncludeInactive").Checked = false;
                criteria.SelectedIndex = 0;
                // Index 0 lists the results of both searches, leaving inactive result 3 out again.
                Assert.Equal("1,2", Listed());
                // Result 1 is the only result that is not finalised, so it is the first row of
                // that list.
                MainWindow.Control<ListView>(form, "listViewNotFinalised").Items[0].Selected = true;
                Call("listViewNotFinalised_ItemActivate", form);
                MainWindow.Control<CheckBox>(form, "checkBoxFinalised").Checked = true;
                MainWindow.Control<TextBox>(form, "textBoxComment").Text = "Klar";
                Call("buttonSaveChanges_Click", form);
                Assert.True(1 == Count("SELECT COUNT(*) FROM SearchOrderAgreementResult WHERE Finalised = 'True' AND Comment = 'Klar'"), Messages);
                // Result 1 joins result 2 in the finalised list, and the not-finalised list is
                // left empty.
                Assert.Equal(2, MainWindow.Control<ListView>(form, "listViewFinalised").Items.Count);
                Assert.Empty(MainWindow.Control<ListView>(form, "listViewNotFinalised").Items);
                window.Answer = DialogResult.Yes;
                // Deletes the result loaded above, result 1, after the answer set just before.
                Call("buttonDelete_Click", form);
                Assert.True(0 == Count("SELECT COUNT(*) FROM SearchOrderAgreementResult WHERE Active = 'True' AND Number = 1"), Messages);
                MainWindow.Control<Button>(form, "buttonClose").PerformClick();
                // Closing the list marks result 2 inactive: it was finalised five days ago, more
                // than the one inactive day its search allows.
                Assert.True(1 == Count("SELECT COUNT(*) FROM SearchOrderAgreementResult WHERE Number = 2 AND Inactive = 'True'"), Messages);
            });
        }

        // With results unmarked as new after 30 days (Settings), closing the list unmarks an older result and keeps today's new.
        [Fact]
        public void ClosedSearchResultsLoseTheirNewMarkAfterTheSetDays()
        {
            Run(() =>
            {
                long agreement = Agreement();
                long search = window.Seed("SearchOrderAgreement", "Active", true, "Main", false, "Name", "Förnyas");
                window.Seed("SearchOrderAgreementResult", "Active", true, "SearchOrderAgreementID", search, "OrderAgreementID", agreement, "Number", 1, "New", true);
                // Result 2 is 40 days old, past the 30 days set below; result 1 is seeded with no
                // date.
                window.Seed("SearchOrderAgreementResult", "Active", true, "SearchOrderAgreementID", search, "OrderAgreementID", agreement, "Number", 2, "New", true, "DateCreated", DateTime.Today.AddDays(-40));
                window.Click("toolStripMenuItemAgreementList");
                var form = window.Find<Form>("SearchResultsForm");
                window.Activate(form);
                // Pairs of private field names and values set on the results form in place of the
                // saved settings: no automatic unmarking, unmarking after a number of days, and 30
                // days. The 30 is boxed as a short because FieldInfo.SetValue does not widen or
                // narrow a boxed value to the field's type.
                var fields = new object[] { "boolUnmarkNewAuto", false, "boolUnmarkNewDays", true, "intUnmarkNewDays", (short)30 };
                // Steps through the array two at a time, setting each named field to the value
                // that follows it.
                for (int i = 0; i < fields.Length; i += 2) form.GetType().GetField((string)fields[i], BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, fields[i + 1]);
                // The unmarking runs when the form is closed, so the counts are read after the
                // close.
                MainWindow.Control<Button>(form, "buttonClose").PerformClick();
                Assert.True(1 == Count("SELECT COUNT(*) FROM SearchOrderAgreementResult WHERE Number = 1 AND New = 'True'"), Messages);
                Assert.True(1 == Count("SELECT COUNT(*) FROM SearchOrderAgreementResult WHERE Number = 2 AND New = 'False'"), Messages);
            });
        }

        // The agreement info's periods sort by a column's numbers, up on the first click and down on the next.
        [Fact]
        public void AgreementInfoPeriodsSortByNumberBothWays()
        {
            // Runs outside MainWindow.Run: the info form is created and shown on its own, and
            // using disposes it at the end.
            using (var form = new Ekonomi.OrderAgreementInfo())
            {
                form.Show();
                var list = MainWindow.Control<ListView>(form, "listViewPost");
                // The numbers are chosen so that numeric and text order differ: as text they would
                // sort 10, 100, 25, 9.
                foreach (var price in new[] { "10", "9", "100", "25" })
                    list.Items.Add(new ListViewItem(new[] { "2026-01", price, price }));
                foreach (var order in new[] { "9 10 25 100", "100 25 10 9" })
                {
                    // OnColumnClick is protected, so it is invoked by reflection on the list to
                    // raise ColumnClick for column 1, which the form handles by sorting.
                    typeof(ListView).GetMethod("OnColumnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { new ColumnClickEventArgs(1) });
                    // The first click must sort column 1 upwards by number and the second
                    // downwards.
                    Assert.Equal(order, string.Join(" ", list.Items.Cast<ListViewItem>().Select(item => item.SubItems[1].Text)));
                }
            }
        }
    }
}
