/*
 * Tests for the main window's order, template, stock, offer, payment and import jobs. Each test
 * seeds database rows through window.Seed, moves between tabs, and presses buttons or calls
 * private handlers and fields by reflection. It then checks control text, private fields and
 * database values. Run must wrap each test body, because it sets the window field that every
 * helper reads. Tab, Open, Dialog, Call and Import build on one another, so a test can load a
 * record or fill a dialog in one line. Failure texts append the window's collected messages
 * through Messages.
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
    // The order, template, stock and offer jobs of the main window that no other test runs: clears, notes, template searches, imports.
    public class OrderTemplateJobTests
    {
        /// <summary>
        /// Set by Run when its started callback fires, so Control, Call, Tab, Open, Dialog and
        /// Import work only inside the job passed to Run. xUnit makes a new class instance for each
        /// test, so one test's window never reaches another.
        /// </summary>
        MainWindow window;

        // Each test starts, drives and closes the window within the test (see SynchronizationContextReset).
        void Run(Action job) => MainWindow.Run(started => { window = started; job(); });

        /// <summary>
        /// Typed lookup by name on the main window through window.Find, which the tests also use to
        /// read private fields such as currentOrderService.
        /// </summary>
        T Control<T>(string name) where T : class => window.Find<T>(name);

        /// <summary>
        /// Calls a non-public instance method of the form by name with a null sender and
        /// EventArgs.Empty, the way the event would. The form defaults to the main window.
        /// </summary>
        void Call(string method, object form = null)
        {
            form = form ?? window.Form;
            // Only a method taking exactly two parameters can be called this way. If the name
            // matches no method, GetMethod returns null and the Invoke call throws a
            // NullReferenceException rather than a clear message.
            form.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
            // Processes pending window messages, so work the handler queued on the UI thread
            // finishes before the caller asserts.
            Application.DoEvents();
        }

        /// <summary>
        /// Joined with " | " and used as the failure text of asserts, so a failed check shows what
        /// the window reported.
        /// </summary>
        string Messages => string.Join(" | ", MainWindow.Messages);

        /// <summary>
        /// Seeds an active 25% VAT row and returns its id. Each call adds another row, so a test
        /// that calls it three times has three VAT rows.
        /// </summary>
        long Vat() => window.Seed("Vat", "Active", true, "Text", "25%", "Vat", 25.0);

        /// <summary>
        /// Customer number 1001 named "Anna AB". The customer searches type "Anna" and expect 1001,
        /// and the order imports refer to 1001.
        /// </summary>
        long Customer() => window.Seed("Customer", "Active", true, "CustomerNumber", 1001, "Name", "Anna AB");

        /// <summary>
        /// Seeds an agreement template with number 20, then an agreement order with number 7 that
        /// uses it for the given customer. It returns the order's id, not the template's.
        /// </summary>
        long Agreement(long customer, long vat)
        {
            long template = window.Seed("TemplateAgreement", "Active", true, "Number", 20, "Name", "Service", "Length", 12, "BillIntervall", 1, "Currency", "SEK", "VatID", vat);
            // The order's id is what Open and the note rows later refer to.
            return window.Seed("OrderAgreement", "Active", true, "CustomerID", customer, "TemplateAgreementID", template, "OrderNumber", 7, "OfferID", -1, "Length", 12, "BillIntervall", 1, "BillJan", true);
        }

        /// <summary>
        /// Picks a page of the main tab control and, when a sub tab control is named, a page of
        /// that control. The page argument is read only together with control.
        /// </summary>
        void Tab(string main, string control = null, string page = null)
        {
            Control<TabControl>("tabControlMain").SelectedTab = Control<TabPage>(main);
            if (control != null) Control<TabControl>(control).SelectedTab = Control<TabPage>(page);
        }

        // Searches the order tab of the kind and opens the first row found, as a double click does.
        void Open(string kind)
        {
            // The kind forms every name it uses. For example, "OrderFee" gives tabPageOrderFee,
            // buttonOrderFeeSearch, listViewOrderFee and listViewOrderFee_ItemActivate.
            Tab("tabPageOrder", "tabControlOrder", "tabPage" + kind);
            window.Click("button" + kind + "Search");
            // Items[0] throws if the search found no row, so the kind must have a seeded record.
            Control<ListView>("listView" + kind).Items[0].Selected = true;
            // Selecting an item in code does not raise ItemActivate, so the handler is called
            // directly.
            Call("listView" + kind + "_ItemActivate");
        }

        // Opens a dialog of the main window by its handler (or button) and activates it.
        Form Dialog(string handler, string field)
        {
            // A name ending in "_Click" is called as a handler through Call, which runs it even
            // when its button is disabled. Any other name is clicked as a button. For example,
            // "button2_Click" is called and "buttonOrderServiceTemplateSearch" is clicked.
            if (handler.EndsWith("_Click")) Call(handler); else window.Click(handler);
            // The opened dialog is found by the main window's field name, not by its title.
            var form = window.Find<Form>(field);
            window.Activate(form);
            return form;
        }

        // The template search opened from the service order tab, and from the agreement order tab's button behind the
        // licence check, hands the template chosen to its order.
        [Fact]
        public void TemplateSearchFillsTheServiceAndAgreementOrders()
        {
            // Seeds one template of each kind, then opens the template search from each order tab.
            Run(() =>
            {
                long vat = Vat();
                window.Seed("TemplateService", "Active", true, "Number", 10, "Name", "Skruv", "Unit", "st", "Currency", "SEK", "VatID", vat);
                window.Seed("TemplateAgreement", "Active", true, "Number", 20, "Name", "Drift", "Length", 12, "BillIntervall", 1, "Currency", "SEK", "VatID", vat);
                foreach (var kind in new[] { "Service", "Agreement" })
                {
                    // For example, "Service" selects tabPageOrderService.
                    Tab("tabPageOrder", "tabControlOrder", "tabPageOrder" + kind);
                    // The agreement tab's search is the handler button2_Click, so Dialog calls it
                    // instead of clicking its button.
                    var form = Dialog(kind == "Service" ? "buttonOrderServiceTemplateSearch" : "button2_Click", "TemplateSearchForm");
                    // Activates the first row of the search list, then OK hands the template back
                    // to the order tab.
                    MainWindow.Activate(MainWindow.Control<ListView>(form, "listViewTemplate"), 0);
                    MainWindow.Control<Button>(form, "buttonOK").PerformClick();
                    // Focus goes back to the main window before its boxes are read.
                    window.Activate(window.Form);
                    // Service expects "Skruv" and Agreement expects "Drift", the names seeded
                    // above for those kinds.
                    Assert.True((kind == "Service" ? "Skruv" : "Drift") == Control<ComboBox>("comboBoxOrder" + kind + "Name").Text, kind + ": " + Messages);
                }
            });
        }

        // The clear buttons empty a loaded service, fee and agreement order, service and fee template, stock transaction and offer, and let go of the record.
        [Fact]
        public void ClearLetsGoOfTheLoadedOrdersStockAndOffer()
        {
            // Loads each record, clears it, and checks that both the record field and the boxes
            // are emptied.
            Run(() =>
            {
                long customer = Customer();
                long vat = Vat();
                long service = window.Seed("TemplateService", "Active", true, "Number", 10, "Name", "Skruv", "Unit", "st", "Currency", "SEK", "VatID", vat);
                // This service order is also what the stock transaction below refers to.
                long order = window.Seed("OrderService", "Active", true, "CustomerID", customer, "TemplateServiceID", service, "OrderNumber", 8, "OfferID", -1, "Amount", 1.0);
                // The inner Seed makes the fee template and passes its id straight into the fee
                // order.
                window.Seed("OrderFee", "Active", true, "CustomerID", customer, "TemplateFeeID", window.Seed("TemplateFee", "Active", true, "Number", 30, "Name", "Avgift", "Currency", "SEK", "VatID", vat), "OrderNumber", 9);
                Agreement(customer, vat);
                foreach (var kind in new[] { "Service", "Fee", "Agreement" })
                {
                    Open("Order" + kind);
                    // A non-empty currentOrder field shows the record is loaded, so the clear that
                    // follows has something to let go of.
                    Assert.NotEqual("", window.Find<string>("currentOrder" + kind));
                    window.Click("buttonOrder" + kind + "Clear");
                    // Clear must empty both the loaded-record field and the order number box.
                    Assert.True("" == window.Find<string>("currentOrder" + kind) && "" == Control<TextBox>("textBoxOrder" + kind + "OrderNumber").Text, kind);
                    // After a clear, Delete is off, since no record is loaded.
                    Assert.False(Control<Button>("buttonOrder" + kind + "Delete").Enabled, kind);
                }
                // Templates are loaded through the template search dialog, not from their list.
                foreach (var kind in new[] { "Service", "Fee" })
                {
                    Tab("tabPageTemplate", "tabControlTemplate", "tabPageTemplate" + kind);
                    var search = Dialog("buttonTemplate" + kind + "Search", "TemplateSearchForm");
                    MainWindow.Activate(MainWindow.Control<ListView>(search, "listViewTemplate"), 0);
                    MainWindow.Control<Button>(search, "buttonOK").PerformClick();
                    window.Activate(window.Form);
                    Assert.NotEqual("", window.Find<string>("currentTemplate" + kind));
                    window.Click("buttonTemplate" + kind + "Clear");
                    Assert.True("" == window.Find<string>("currentTemplate" + kind) && "" == Control<TextBox>("textBoxTemplate" + kind + "Name").Text, kind);
                }
                // No stock list is opened. Instead, the stock transaction's id text is written
                // straight into currentStock.
                long stock = window.Seed("Stock", "Active", true, "OrderServiceID", order, "TemplateServiceID", service, "Quantity", 3.0, "Supplier", "Lev");
                typeof(Ekonomi.Form1).GetField("currentStock", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(window.Form, stock.ToString());
                Tab("tabPageStock");
                // Gives the supplier box text, so the clear has something to empty.
                Control<ComboBox>("comboBoxStockSupplier").Text = "Lev";
                window.Click("buttonStockClear");
                Assert.True("" == window.Find<string>("currentStock") && "" == Control<ComboBox>("comboBoxStockSupplier").Text);
                // The offer needs a payment term and a delivery term row, each seeded inline.
                window.Seed("Offer", "Active", true, "Number", 5, "CustomerID", customer, "Title", "Tak", "Date", DateTime.Today, "TermID", window.Seed("Term", "Active", true, "Text", "30 dagar"), "TermDeliveryID", window.Seed("TermDelivery", "Active", true, "Text", "Post"));
                Tab("tabPageOffer");
                window.Click("buttonOfferSearch");
                // Activating the first offer row loads it, which the title check confirms.
                MainWindow.Activate(Control<ListView>("listViewOffer"), 0);
                Assert.Equal("Tak", Control<TextBox>("textBoxOfferTitle").Text);
                window.Click("buttonOfferClear");
                Assert.True("" == window.Find<string>("currentOffer") && "" == Control<TextBox>("textBoxOfferTitle").Text, Messages);
            });
        }

        // The note buttons of a loaded service, fee and agreement order and stock transaction open the notes of that record;
        // the stock transaction's comment button opens and saves its comment.
        [Fact]
        public void NotesAndCommentOpenOnTheLoadedRecord()
        {
            // Seeds one record of each kind with a single note, then opens each record's note
            // dialog.
            Run(() =>
            {
                long customer = Customer();
                long vat = Vat();
                long service = window.Seed("TemplateService", "Active", true, "Number", 10, "Name", "Skruv", "Unit", "st", "Currency", "SEK", "VatID", vat);
                long order = window.Seed("OrderService", "Active", true, "CustomerID", customer, "TemplateServiceID", service, "OrderNumber", 8, "OfferID", -1, "Amount", 1.0);
                long fee = window.Seed("OrderFee", "Active", true, "CustomerID", customer, "TemplateFeeID", window.Seed("TemplateFee", "Active", true, "Number", 30, "Name", "Avgift", "Currency", "SEK", "VatID", vat), "OrderNumber", 9);
                long stock = window.Seed("Stock", "Active", true, "OrderServiceID", order, "TemplateServiceID", service, "Quantity", 3.0, "Comment", "Gammal");
                long agreement = Agreement(customer, vat);
                // Each note names its table and record id, and its comment "Not " plus the table
                // is what the note list shows in column 1.
                foreach (var note in new[] { Tuple.Create("OrderService", order), Tuple.Create("OrderFee", fee), Tuple.Create("OrderAgreement", agreement), Tuple.Create("Stock", stock) })
                    window.Seed("TableNote", "Active", true, "TableName", note.Item1, "TableID", note.Item2, "Date", DateTime.Today, "Comment", "Not " + note.Item1);
                // The kind strings are both table names and name parts. For example, "OrderFee"
                // opens through Open and reaches buttonOrderFeeNote_Click.
                foreach (var kind in new[] { "OrderService", "OrderFee", "OrderAgreement", "Stock" })
                {
                    // Stock has no Open path, so its id is put into currentStock.
                    if (kind == "Stock")
                        typeof(Ekonomi.Form1).GetField("currentStock", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(window.Form, stock.ToString());
                    else
                        Open(kind);
                    // The note handlers are called by name, so Dialog goes through Call.
                    var form = Dialog("button" + kind + "Note_Click", "NoteForm");
                    var list = MainWindow.Control<ListView>(form, "listViewNote");
                    // Exactly one note must be listed, the one seeded for that record.
                    Assert.True(list.Items.Count == 1 && list.Items[0].SubItems[1].Text == "Not " + kind, kind + ": " + Messages);
                    // The note dialog is closed, and focus returns to the main window before the
                    // next kind.
                    MainWindow.Control<Button>(form, "buttonClose").PerformClick();
                    window.Activate(window.Form);
                }
                // Stock is last in the loop, so currentStock still holds the seeded stock
                // transaction when its comment dialog opens.
                var comment = Dialog("buttonStockComment_Click", "CommentsForm");
                var box = MainWindow.Control<TextBox>(comment, "textBoxComment");
                Assert.Equal("Gammal", box.Text);
                // The text is changed while the box has focus, as a user's typing would be.
                box.Focus();
                box.Text = "Ny";
                MainWindow.Control<Button>(comment, "buttonSave").PerformClick();
                // Only one Stock row exists, so the unfiltered query reads the saved comment.
                Assert.True("Ny" == (string)window.Scalar("SELECT Comment FROM Stock"), Messages);
            });
        }

        // An agreement template or agreement order that is not found when it is opened (its template's VAT row is gone)
        // leaves Delete off: Delete no longer removes the template or order opened before it.
        [Theory]
        [InlineData("tabPageTemplate", "tabControlTemplate", "TemplateAgreement", "22", "21", "SELECT Active FROM TemplateAgreement WHERE Number = 22")]
        [InlineData("tabPageOrder", "tabControlOrder", "OrderAgreement", "7", "8", "SELECT Active FROM OrderAgreement WHERE OrderNumber = 7")]
        public void RecordNotFoundLeavesTheOneOpenedBeforeUndeleted(string main, string control, string kind, string first, string second, string kept)
        {
            // Opens a first record, then a second one whose template's VatID is 0, then answers
            // Yes to Delete. The kept query checks that the first record is still active. In the
            // template row, 22 is opened first and template 21 second. In the order row, order 7
            // is opened first and order 8, which uses template 21, second.
            Run(() =>
            {
                long customer = Customer();
                // Template 20 and order 7, both on the first VAT row.
                Agreement(customer, Vat());
                // Template 21 gets its own VAT row. The UPDATE below later changes that VAT
                // reference.
                long template = window.Seed("TemplateAgreement", "Active", true, "Number", 21, "Name", "Drift", "Length", 12, "BillIntervall", 1, "Currency", "SEK", "VatID", Vat());
                window.Seed("OrderAgreement", "Active", true, "CustomerID", customer, "TemplateAgreementID", template, "OrderNumber", 8, "OfferID", -1, "Length", 12, "BillIntervall", 1, "BillJan", true);
                // A template no order uses, which its Delete may remove.
                window.Seed("TemplateAgreement", "Active", true, "Number", 22, "Name", "Reserv", "Length", 12, "BillIntervall", 1, "Currency", "SEK", "VatID", Vat());
                // For example, "OrderAgreement" selects tabPageOrderAgreement on tabControlOrder.
                Tab(main, control, "tabPage" + kind);
                // The template list is filled at the start and after each save; the order list by its search.
                if (kind == "TemplateAgreement")
                    window.Form.GetType().GetMethod("TemplateAgreementListUpdate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window.Form, null);
                else
                    window.Click("button" + kind + "Search");
                // The list stays the same object across both activations, so its rows can be
                // selected again.
                var list = Control<ListView>("listView" + kind);
                foreach (string number in new[] { first, second })
                {
                    // Runs only before the second activation, so the first record opens normally.
                    if (number == second) window.Scalar("UPDATE TemplateAgreement SET VatID = 0 WHERE TemplateAgreementID = " + template);
                    // Exactly the row whose first column equals the number is left selected, so
                    // ItemActivate sees that row alone.
                    foreach (ListViewItem item in list.Items) item.Selected = item.Text == number;
                    Call("listView" + kind + "_ItemActivate");
                }
                // Answers the confirmation Delete asks, so the delete goes ahead.
                window.Answer = DialogResult.Yes;
                window.Click("button" + kind + "Delete");
                // Equals(true, …) is false for null or for any value that is not the boolean true,
                // so a missing row also fails.
                Assert.True(Equals(true, window.Scalar(kept)), Messages);
            });
        }

        // A bill made from an offer opens that offer on the offer tab.
        [Fact]
        public void BillsOfferOpensOnTheOfferTab()
        {
            // A bill that points to an offer is loaded through currentBill, and its offer button
            // is then pressed.
            Run(() =>
            {
                long customer = Customer();
                long offer = window.Seed("Offer", "Active", true, "Number", 5, "CustomerID", customer, "Title", "Tak", "Date", DateTime.Today, "TermID", window.Seed("Term", "Active", true, "Text", "30 dagar"), "TermDeliveryID", window.Seed("TermDelivery", "Active", true, "Text", "Post"));
                // OfferID links the bill to the offer seeded just above.
                long bill = window.Seed("Bill", "Active", true, "BillNumber", 500, "CustomerID", customer, "BillDate", DateTime.Today, "OfferID", offer);
                // Loads the bill by writing its id text into the private field, without the bill
                // list.
                typeof(Ekonomi.Form1).GetField("currentBill", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(window.Form, bill.ToString());
                Call("buttonBillOffer_Click");
                Assert.True("Tak" == Control<TextBox>("textBoxOfferTitle").Text, Messages);
                // The offer tab must also be the one shown, not only filled.
                Assert.Same(Control<TabPage>("tabPageOffer"), Control<TabControl>("tabControlMain").SelectedTab);
            });
        }

        // The payment file search lists, with its date box checked, only the files read between the dates.
        [Fact]
        public void PaymentFileSearchKeepsToTheDates()
        {
            // Two payment files are read 2 and 40 days ago, and only one falls inside a 10-day
            // window.
            Run(() =>
            {
                // Payments is 40 − days, which gives 42 and 80, so the two rows differ in more
                // than their date.
                foreach (var days in new[] { -2, -40 })
                    window.Seed("OCRfile", "Active", true, "OCRDate", DateTime.Today.AddDays(days), "Payments", 40 - days, "ToAccount", "", "TotalAmount", 1.0);
                Tab("tabPagePayment", "tabControlPayment", "tabPagePaymentImport");
                // The range runs from 10 days ago to today: the 2-day-old file is inside it and
                // the 40-day-old file is not.
                Control<DateTimePicker>("dateTimePickerImportFrom").Value = DateTime.Today.AddDays(-10);
                Control<DateTimePicker>("dateTimePickerImportTo").Value = DateTime.Today;
                Control<CheckBox>("checkBoxImportSearchDate").Checked = true;
                window.Click("buttonImportSearch");
                var list = Control<ListView>("listViewImport");
                // Checked date box: one row. The message gives the count found.
                Assert.True(list.Items.Count == 1, list.Items.Count + " " + Messages);
                // With the date box unchecked, both files are listed whatever their dates.
                Control<CheckBox>("checkBoxImportSearchDate").Checked = false;
                window.Click("buttonImportSearch");
                Assert.Equal(2, list.Items.Count);
            });
        }

        // Reads a one-line file into the import window the menu opens, maps its columns in turn to the fields whose text ends as
        // given, as a user chooses them, imports, and closes the window.
        void Import(string menu, string line, params string[] fields)
        {
            // The import window is opened by its menu item and found by its field name.
            var form = Dialog(menu, "ImportFromFileForm");
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".csv");
            File.WriteAllLines(file, new[] { line });
            // The private reader is called with the file path, bypassing the open file dialog.
            form.GetType().GetMethod("ReadFileIntoListView", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { file, true });
            var data = MainWindow.Control<ComboBox>(form, "comboBoxData");
            // Field i goes to column i + 1. For example, with "*Artikelnummer", "*Artikelnamn" and
            // "Pris / Belopp", column "1" gets the number, "2" the name and "3" the price.
            for (int i = 0; i < fields.Length; i++)
            {
                // The field is matched by the end of its item text. First throws if no item ends
                // that way.
                object item = data.Items.Cast<object>().First(o => o.ToString().EndsWith(fields[i]));
                // The column box is set before the data box. The tuple holds object, so a string
                // and a combo item fit in one array.
                foreach (var choice in new[] { Tuple.Create("comboBoxColumn", (object)(i + 1).ToString()), Tuple.Create("comboBoxData", item) })
                {
                    var box = MainWindow.Control<ComboBox>(form, choice.Item1);
                    box.SelectedItem = choice.Item2;
                    // Setting SelectedItem in code does not raise SelectionChangeCommitted, so the
                    // committed event is raised by hand.
                    typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { EventArgs.Empty });
                }
                // Adds the column-to-field pair before the next pair is chosen.
                MainWindow.Control<Button>(form, "buttonAdd").PerformClick();
            }
            MainWindow.Control<Button>(form, "buttonImport").PerformClick();
            // Lets the import finish its queued work before the window is closed.
            Application.DoEvents();
            MainWindow.Control<Button>(form, "buttonClose").PerformClick();
            window.Activate(window.Form);
            // The temporary file is removed only after the import has read it.
            File.Delete(file);
        }

        // A fee template and an agreement template are imported from files; then a fee order and an agreement order of the
        // imported templates, for a customer there already, by their numbers, the fee order at its template's price.
        [Fact]
        public void FeeAndAgreementTemplatesAndOrdersAreImported()
        {
            // The templates must exist before the orders, because the order lines refer to them by
            // number.
            Run(() =>
            {
                Vat();
                Customer();
                // The line's three fields, split at semicolons, go to number 41, name "Påminnelse"
                // and price 60.
                Import("ToolStripMenuItemImportTemplateFee", "41;Påminnelse;60", "*Artikelnummer", "*Artikelnamn", "Pris / Belopp");
                // A missing row becomes 0.0, so the assert fails and shows the messages instead of
                // passing.
                Assert.True(60.0 == Convert.ToDouble(window.Scalar("SELECT Price FROM TemplateFee WHERE Number = 41 AND Name = 'Påminnelse'") ?? 0.0), Messages);
                Import("ToolStripMenuItemImportTemplateAgreement", "21;Drift", "*Artikelnummer", "*Artikelnamn");
                Assert.True("Drift" == (string)window.Scalar("SELECT Name FROM TemplateAgreement WHERE Number = 21"), Messages);
                // 1001 is the customer seeded above, and 41 is the fee template just imported.
                Import("ToolStripMenuItemImportOrderFee", "1001;41", "*Kundnummer", ": *Artikelnummer");
                Assert.True(1 == Convert.ToInt64(window.Scalar("SELECT COUNT(*) FROM OrderFee WHERE CustomerID = 1 AND TemplateFeeID = 1 AND Price = 60")), Messages);
                // 21 is the agreement template imported above.
                Import("ToolStripMenuItemImportOrderAgreement", "1001;21", "*Kundnummer", ": *Artikelnummer");
                Assert.True(1 == Convert.ToInt64(window.Scalar("SELECT COUNT(*) FROM OrderAgreement WHERE CustomerID = 1 AND TemplateAgreementID = 1")), Messages);
                // None of the collected messages may be the text "test".
                Assert.DoesNotContain("test", MainWindow.Messages);
            });
        }

        // Process buttons 2 to 4 each run the program set up for that button, not another's.
        [Fact]
        public void EachProcessButtonRunsItsOwnProgram()
        {
            // All four process buttons are set up, but only buttons 2 to 4 are pressed.
            Run(() =>
            {
                // Each button's command is this base path plus "-" and its number, so the file
                // that appears shows which button ran.
                string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
                // The buttons act on the customer loaded.
                CustomerTests.CreateCustomer(window, "Nils Holm");
                var form = Dialog("toolStripMenuItemProcessButtons", "ProcessButtonsForm");
                for (int i = 1; i <= 4; i++)
                {
                    MainWindow.Control<CheckBox>(form, "checkBoxButton" + i).Checked = true;
                    MainWindow.Control<TextBox>(form, "textBoxText" + i).Text = "Knapp " + i;
                    // The program is touch, which creates the file named as its argument.
                    MainWindow.Control<TextBox>(form, "textBoxProcess" + i).Text = "touch";
                    MainWindow.Control<TextBox>(form, "textBoxCommand" + i).Text = file + "-" + i;
                }
                MainWindow.Control<Button>(form, "buttonOK").PerformClick();
                window.Activate(window.Form);
                Tab("tabPageMainCustomer");
                // Button 1 is never pressed, so a file "-1" would mean a button ran button 1's
                // program.
                for (int i = 2; i <= 4; i++)
                {
                    window.Click("buttonScript" + i);
                    // Waits up to 50 × 100 ms, or 5 seconds, for the started program to create its
                    // file.
                    for (int wait = 0; wait < 50 && !File.Exists(file + "-" + i); wait++) System.Threading.Thread.Sleep(100);
                    Assert.True(File.Exists(file + "-" + i) && !File.Exists(file + "-1"), i + ": " + Messages);
                    // Each file is removed after its check, so the temporary folder is left as it
                    // was.
                    File.Delete(file + "-" + i);
                }
            });
        }

        // The advanced agreement search: a range's check box opens its dates, a No box takes back its Yes box, and the month
        // window's Yes and No boxes of a month exclude each other; a month chosen marks the month button; a range's To date
        // follows its From date. The monthly price, discount and terminated boxes each find their agreement.
        [Fact]
        public void AdvancedSearchBoxesKeepTheirRules()
        {
            // Checks the dialog's box rules first, then seeds three agreements and runs one search
            // for each criterion.
            Run(() =>
            {
                Tab("tabPageOrder", "tabControlOrder", "tabPageOrderAgreement");
                var form = Dialog("buttonOrderAgreementAdvancedSearch", "AdvancedSearchAgreementForm");
                // Clear resets the dialog, so the checks below start from empty boxes.
                MainWindow.Control<Button>(form, "buttonClear").PerformClick();
                MainWindow.Control<CheckBox>(form, "checkBoxBillStart").Checked = true;
                Assert.True(MainWindow.Control<DateTimePicker>(form, "dateTimePickerBillStartTo").Enabled);
                // Each box is focused before it is checked, as a user's click would focus it. The
                // No box is set last, so it is the one that must win.
                foreach (var box in new[] { "checkBoxCanceledYes", "checkBoxCanceledNo" })
                {
                    MainWindow.Control<CheckBox>(form, box).Focus();
                    MainWindow.Control<CheckBox>(form, box).Checked = true;
                }
                Assert.False(MainWindow.Control<CheckBox>(form, "checkBoxCanceledYes").Checked);
                MainWindow.Control<Button>(form, "buttonMonth").PerformClick();
                // The month window is read from the dialog's own field after the month button
                // opens it.
                var month = (Form)form.GetType().GetField("SearchMonthForm", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(form);
                Assert.True(month.Visible);
                // January Yes, then January No, then February Yes. The last leaves a month chosen
                // for the month button to mark.
                foreach (var box in new[] { "checkBoxJanYes", "checkBoxJanNo", "checkBoxFebYes" })
                {
                    MainWindow.Control<CheckBox>(month, box).Focus();
                    MainWindow.Control<CheckBox>(month, box).Checked = true;
                }
                Assert.False(MainWindow.Control<CheckBox>(month, "checkBoxJanYes").Checked);
                MainWindow.Control<Button>(month, "buttonOK").PerformClick();
                // A month chosen shows as "..." at the end of the month button's text.
                Assert.EndsWith("...", MainWindow.Control<Button>(form, "buttonMonth").Text);
                // The From date is set 30 days ahead, and the To date must move to at least that
                // date.
                MainWindow.Control<DateTimePicker>(form, "dateTimePickerBillStartFrom").Value = DateTime.Today.AddDays(30);
                Assert.True(MainWindow.Control<DateTimePicker>(form, "dateTimePickerBillStartTo").Value >= DateTime.Today.AddDays(30));
                // The monthly price (the yearly price in twelve), discount and terminated boxes keep to their agreements.
                long customer = Customer();
                long template = window.Seed("TemplateAgreement", "Active", true, "Number", 20, "Name", "Service", "Length", 12, "BillIntervall", 1, "Currency", "SEK", "VatID", Vat());
                // The rows are (order number, yearly price, discount, terminated). Order 7 costs
                // 1200 a year, which is 100 a month, inside 80–150. Order 8 costs 500 a month and
                // is terminated. Order 9 costs 50 a month with a 10 discount, inside 5–20. So each
                // criterion matches exactly one order.
                foreach (var row in new object[][] { new object[] { 7, 1200.0, 0.0, false }, new object[] { 8, 6000.0, 0.0, true }, new object[] { 9, 600.0, 10.0, false } })
                    window.Seed("OrderAgreement", "Active", true, "CustomerID", customer, "TemplateAgreementID", template, "OfferID", -1, "BillIntervall", 1, "Length", 12, "OrderNumber", row[0], "Price", row[1], "Discount", row[2], "Terminated", row[3]);
                // Each pair holds the sorted, comma-joined order numbers expected and the action
                // that sets the criterion.
                var criteria = new (string, Action)[]
                {
                    ("7", () => { MainWindow.Control<CheckBox>(form, "checkBoxPriceMonth").Checked = true; MainWindow.Control<TextBox>(form, "textBoxPriceMonthFrom").Text = "80"; MainWindow.Control<TextBox>(form, "textBoxPriceMonthTo").Text = "150"; }),
                    ("9", () => { MainWindow.Control<CheckBox>(form, "checkBoxDiscount").Checked = true; MainWindow.Control<TextBox>(form, "textBoxDiscountFrom").Text = "5"; MainWindow.Control<TextBox>(form, "textBoxDiscountTo").Text = "20"; }),
                    ("8", () => MainWindow.Control<CheckBox>(form, "checkBoxTerminatedYes").Checked = true),
                };
                foreach (var (expected, set) in criteria)
                {
                    // Clear before each criterion, so the one set before does not narrow the next
                    // search.
                    MainWindow.Control<Button>(form, "buttonClear").PerformClick();
                    set();
                    MainWindow.Control<Button>(form, "buttonSearch").PerformClick();
                    window.Activate(window.Form);
                    // The order numbers are sorted and joined with commas, so "7" means order 7
                    // alone was found.
                    string found = string.Join(",", Control<ListView>("listViewOrderAgreement").Items.Cast<ListViewItem>().Select(item => item.Text).OrderBy(text => text));
                    Assert.True(expected == found, expected + " <> " + found + " " + Messages);
                    // The dialog is opened again for the next criterion. After the last criterion
                    // it is left open.
                    form = Dialog("buttonOrderAgreementAdvancedSearch", "AdvancedSearchAgreementForm");
                }
            });
        }

        // On the fee order tab, a template chosen by name fills its number, a customer chosen by name fills the customer's
        // number, and marking a loaded fee order billed lets it be saved.
        [Fact]
        public void FeeOrderBoxesFollowTheChosenTemplateAndCustomer()
        {
            // A fee template priced at 25 and a fee order for customer 1001 are seeded before the
            // boxes are filled.
            Run(() =>
            {
                long template = window.Seed("TemplateFee", "Active", true, "Number", 30, "Name", "Avgift", "Price", 25.0, "Currency", "SEK", "VatID", Vat());
                window.Seed("OrderFee", "Active", true, "CustomerID", Customer(), "TemplateFeeID", template, "OrderNumber", 9);
                // The template boxes list what the window read at its start; they are read again, as saving a template does.
                typeof(Ekonomi.Form1).GetMethod("LoadTemplateFeeIntoComboBox", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window.Form, null);
                Tab("tabPageOrder", "tabControlOrder", "tabPageOrderFee");
                // Each tuple holds the box chosen, its text, the box it should fill and the text
                // expected there.
                foreach (var choice in new[] { Tuple.Create("comboBoxOrderFeeName", "Avgift", "comboBoxOrderFeeNumber", "30"), Tuple.Create("comboBoxOrderFeeCustomerName", "Anna AB", "comboBoxOrderFeeCustomerNumber", "1001") })
                {
                    var box = Control<ComboBox>(choice.Item1);
                    box.Focus();
                    box.Text = choice.Item2;
                    // Typing in code does not commit a choice, so the committed event is raised to
                    // make the box fill its partner.
                    typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { EventArgs.Empty });
                    Assert.True(choice.Item4 == Control<ComboBox>(choice.Item3).Text, choice.Item1 + ": " + Messages);
                }
                // Loading the fee order leaves Save changes off until something is changed.
                Open("OrderFee");
                Assert.False(Control<Button>("buttonOrderFeeSaveChanges").Enabled);
                // Checking Billed counts as a change, so saving becomes possible.
                Control<CheckBox>("checkBoxOrderFeeBilled").Checked = true;
                Assert.True(Control<Button>("buttonOrderFeeSaveChanges").Enabled);
            });
        }

        // On the agreement search results, marking a result inactive marks it finalised and not new; marking it new again
        // takes back both.
        [Fact]
        public void SearchResultInactiveMeansFinalisedAndNotNew()
        {
            // One saved search result links the agreement and is marked New.
            Run(() =>
            {
                long vat = Vat();
                long template = window.Seed("TemplateAgreement", "Active", true, "Number", 20, "Name", "Service", "Length", 12, "BillIntervall", 1, "Currency", "SEK", "VatID", vat);
                long agreement = window.Seed("OrderAgreement", "Active", true, "CustomerID", Customer(), "TemplateAgreementID", template, "OrderNumber", 7, "OfferID", -1, "Length", 12, "BillIntervall", 1, "BillJan", true);
                long search = window.Seed("SearchOrderAgreement", "Active", true, "Main", false, "Name", "Förnyas");
                // New is true, so the New box must show checked when the result is opened.
                window.Seed("SearchOrderAgreementResult", "Active", true, "SearchOrderAgreementID", search, "OrderAgreementID", agreement, "Number", 1, "New", true);
                var form = Dialog("toolStripMenuItemAgreementList", "SearchResultsForm");
                // Opening the first row of the not-finalised list loads the result's boxes.
                MainWindow.Activate(MainWindow.Control<ListView>(form, "listViewNotFinalised"), 0);
                // Local helper that finds a check box on the results form by the part of its name
                // after "checkBox".
                CheckBox Box(string name) => MainWindow.Control<CheckBox>(form, "checkBox" + name);
                Assert.True(Box("New").Checked, Messages);
                // Focus first, as a user's click would give it, before the box is checked.
                Box("Inactive").Focus();
                Box("Inactive").Checked = true;
                // Inactive turns Finalised on and New off.
                Assert.True(Box("Finalised").Checked && !Box("New").Checked);
                Assert.True(MainWindow.Control<Button>(form, "buttonSaveChanges").Enabled);
                // Checking New again must clear both Finalised and Inactive.
                Box("New").Focus();
                Box("New").Checked = true;
                Assert.False(Box("Finalised").Checked || Box("Inactive").Checked);
            });
        }

        // The customer search of each order tab hands the customer chosen to that tab's order.
        [Fact]
        public void CustomerSearchFillsEachOrderTab()
        {
            // Opens each order tab's customer search, searches "Anna" and activates the first
            // result.
            Run(() =>
            {
                Customer();
                foreach (var kind in new[] { "Service", "Agreement", "Fee" })
                {
                    Tab("tabPageOrder", "tabControlOrder", "tabPageOrder" + kind);
                    // The agreement tab's button stays off unlicensed: its job is run behind the check.
                    var search = Dialog("buttonOrder" + kind + "SearchCustomer" + (kind == "Agreement" ? "_Click" : ""), "CustomerSearchForm");
                    // "Anna" matches the seeded customer "Anna AB".
                    MainWindow.Control<ComboBox>(search, "comboBoxSearch").Text = "Anna";
                    MainWindow.Control<Button>(search, "buttonSearch").PerformClick();
                    // Activating the result hands the customer to the order tab.
                    MainWindow.Activate(MainWindow.Control<ListView>(search, "listViewSearchResult"), 0);
                    window.Activate(window.Form);
                    // The customer number box must then show 1001, the seeded customer's number.
                    Assert.True("1001" == Control<ComboBox>("comboBoxOrder" + kind + "CustomerNumber").Text, kind + ": " + Messages);
                }
            });
        }

        // The agreement order's offer button links the agreement to one of its customer's offers.
        [Fact]
        public void AgreementOrderIsAddedToAnOffer()
        {
            // Loads agreement order 7, opens its offer dialog and picks the customer's offer.
            Run(() =>
            {
                long customer = Customer();
                Agreement(customer, Vat());
                // The offer has no terms, only a number, a customer and a title.
                long offer = window.Seed("Offer", "Active", true, "Number", 5, "CustomerID", customer, "Title", "Tak");
                Open("OrderAgreement");
                window.Click("buttonOrderAgreementOffer");
                // The dialog's list and OK button are reached through its fields instead of by
                // name lookup.
                var form = window.Find<Ekonomi.OrderAddOffer>("OrderAddOfferForm");
                form.listView.Items[0].Selected = true;
                form.buttonOK.PerformClick();
                // The Offer flag is compared as the text 'True', and OfferID must be the seeded
                // offer's id.
                Assert.True(1 == Convert.ToInt64(window.Scalar("SELECT COUNT(*) FROM OrderAgreement WHERE Offer = 'True' AND OfferID = " + offer)), Messages);
            });
        }

        // Save changes on a template tab with a blank name and a VAT chosen saves nothing, so the edited description
        // stays marked as unsaved.
        [Theory]
        [InlineData("Service")]
        [InlineData("Fee")]
        [InlineData("Agreement")]
        public void TemplateWithBlankNameIsNotMarkedSaved(string kind)
        {
            // With a VAT chosen, only the blank name keeps the save from happening.
            Run(() =>
            {
                Tab("tabPageTemplate", "tabControlTemplate", "tabPageTemplate" + kind);
                Control<ComboBox>("comboBoxTemplate" + kind + "Vat").Text = "25%";
                var description = Control<TextBox>("textBoxTemplate" + kind + "Description");
                description.Focus();
                description.Text = "Ny";
                // The description's colour after the edit is recorded. If the save did nothing, it
                // must stay this colour.
                var edited = description.ForeColor;
                MainWindow.Fire(Control<Button>("buttonTemplate" + kind + "SaveChanges"));
                Assert.True(edited == description.ForeColor, kind + ": " + Messages);
            });
        }

        // A user without the right to save new templates changes a template's number and saves the change: the
        // template's list row shows the new number.
        [Theory]
        [InlineData("Service")]
        [InlineData("Fee")]
        [InlineData("Agreement")]
        public void TemplateNumberChangeIsListed(string kind)
        {
            // The new template row is listed, opened, given number 11, and saved through Save
            // changes.
            Run(() =>
            {
                window.Seed("Template" + kind, "Active", true, "Number", 10, "Name", "Stol", "VatID", Vat());
                object user = window.Find<object>("loggedInUser");
                // TemplateSaveNew is an enum field, so 0 is turned into that enum type through
                // Enum.ToObject before it is set.
                user.GetType().GetField("TemplateSaveNew").SetValue(user, Enum.ToObject(user.GetType().GetField("TemplateSaveNew").FieldType, 0));
                Tab("tabPageTemplate", "tabControlTemplate", "tabPageTemplate" + kind);
                // The list is refreshed so the template seeded after start appears in it.
                window.Form.GetType().GetMethod("Template" + kind + "ListUpdate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window.Form, null);
                var list = Control<ListView>("listViewTemplate" + kind);
                list.Items[0].Selected = true;
                Call("listViewTemplate" + kind + "_ItemActivate");
                // A VAT is chosen, so the only change saved is the number.
                Control<ComboBox>("comboBoxTemplate" + kind + "Vat").Text = "25%";
                var number = Control<TextBox>("textBoxTemplate" + kind + "Number");
                number.Focus();
                number.Text = "11";
                MainWindow.Fire(Control<Button>("buttonTemplate" + kind + "SaveChanges"));
                // The first list row must now show 11, not 10.
                Assert.True("11" == list.Items[0].Text, kind + ": " + Messages);
            });
        }

        // A deleted template keeps its number, and a new one takes it: a change saved to the new template shows in its
        // list row, not the deleted one's name.
        [Theory]
        [InlineData("Service")]
        [InlineData("Fee")]
        [InlineData("Agreement")]
        public void ChangeSavedBesideADeletedTemplateOfTheSameNumberIsListed(string kind)
        {
            // Seeds an inactive and an active template with the same number 10, then edits the
            // active one.
            Run(() =>
            {
                long vat = Vat();
                // The inactive row, "Gammal", is the deleted template that keeps number 10.
                window.Seed("Template" + kind, "Active", false, "Number", 10, "Name", "Gammal", "VatID", vat);
                window.Seed("Template" + kind, "Active", true, "Number", 10, "Name", "Stol", "VatID", vat);
                Tab("tabPageTemplate", "tabControlTemplate", "tabPageTemplate" + kind);
                window.Form.GetType().GetMethod("Template" + kind + "ListUpdate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window.Form, null);
                var list = Control<ListView>("listViewTemplate" + kind);
                list.Items[0].Selected = true;
                Call("listViewTemplate" + kind + "_ItemActivate");
                var description = Control<TextBox>("textBoxTemplate" + kind + "Description");
                description.Focus();
                description.Text = "Ny";
                MainWindow.Fire(Control<Button>("buttonTemplate" + kind + "SaveChanges"));
                // The description must land on the active row only.
                Assert.True("Ny" == Convert.ToString(window.Scalar("SELECT Description FROM Template" + kind + " WHERE Active = 'True'")), kind + ": " + Messages);
                // Column 1 of the first row must still show "Stol", not "Gammal".
                Assert.True("Stol" == list.Items[0].SubItems[1].Text, kind + ": " + list.Items[0].SubItems[1].Text + " " + Messages);
            });
        }
    }
}
