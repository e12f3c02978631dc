using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.ExportLists
{
    /// <summary>
    /// Ticked fields that the screen's list does not show are read from the database row the
    /// listed item stands for. The export menu is hidden without a licence; its item is clicked
    /// behind the check.
    /// </summary>
    public class ExportFieldTests
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        /// <summary>The list filled by its update method with where (none: filled before), exported from its context
        /// menu with the named export form's fields ticked (numbered in that order); the file's lines.</summary>
        static string[] Export(MainWindow window, string update, string where, string list, string form, params string[] ticked)
        {
            if (update != null) typeof(Ekonomi.Form1).GetMethod(update, Any, null, new[] { typeof(string) }, null).Invoke(window.Form, new object[] { where });
            typeof(Control).GetMethod("OnMouseDown", Any).Invoke(window.Find<ListView>(list), new object[] { new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0) });
            window.Click("ToolStripMenuItemListViewExport");
            var export = window.Find<Form>(form);
            window.Activate(export);
            for (int i = 0; i < ticked.Length; i++)
            {
                MainWindow.Control<CheckBox>(export, "checkBox" + ticked[i]).Checked = true;
                var number = MainWindow.Control<ComboBox>(export, "comboBox" + ticked[i]);
                number.SelectedIndex = number.Items.IndexOf((i + 1).ToString());
                typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", Any).Invoke(number, new object[] { EventArgs.Empty });
            }
            MainWindow.Control<Button>(export, "buttonOK").PerformClick();
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".skv");
            using (MainWindow.Choose(window.Find<SaveFileDialog>("saveFileDialog"), file))
                window.Activate(window.Form);
            return File.ReadAllLines(file);
        }

        // Fax, our reference, the invoicing city and the term's days stand in no list column; the
        // customer number does: all five are written, in their numbers' order.
        [Fact]
        public void CustomerExportWritesFieldsTheListDoesNotShow()
        {
            using (var window = MainWindow.Start())
            {
                window.Seed("Company", "Active", true, "Name", "Firma");
                long term = window.Seed("Term", "Active", true, "Days", 30, "Text", "30 dagar");
                window.Seed("Customer", "Active", true, "CompanyID", window.Scalar("SELECT CompanyID FROM Company"), "CustomerNumber", 4711, "Name", "Kund", "Fax", "046-2", "OurReference", "Eva", "BillCity", "Malmö", "TermID", term);
                string[] lines = Export(window, "CustomerListUpdate", "Customer.CustomerNumber = 4711", "listViewCustomerList", "ExportListCustomerForm", "Fax", "CustomerNumber", "OurReference", "PostCity", "TermDays");
                Assert.Equal("046-2;4711;Eva;Malmö;30", lines[1]);
            }
        }

        // A bill's reminder date as its tab shows it: the latest of its billed reminders not
        // terminated. A reminder's own fee (60 and 100 at 25 % VAT, none), excl and incl VAT, and
        // whether its bill has a payment.
        [Fact]
        public void BillAndReminderExportsWriteReminderDateFeesAndPayment()
        {
            using (var window = MainWindow.Start())
            {
                long customer = window.Seed("Customer", "Active", true, "CustomerNumber", 12, "Name", "Kund");
                long bill = window.Seed("Bill", "Active", true, "CustomerID", customer, "BillNumber", 901, "BillDate", new DateTime(2026, 1, 1), "DueDate", new DateTime(2026, 1, 31));
                long first = window.Seed("BillRemind", "Active", true, "BillID", bill, "Number", 1, "Count", 1, "Billed", true, "BillDate", new DateTime(2026, 2, 10));
                long second = window.Seed("BillRemind", "Active", true, "BillID", bill, "Number", 2, "Count", 2, "Billed", true, "BillDate", new DateTime(2026, 3, 10));
                window.Seed("BillRemind", "Active", true, "BillID", bill, "Number", 3, "Count", 3, "Billed", true, "Terminated", true, "BillDate", new DateTime(2026, 4, 10));
                window.Seed("FeePost", "Active", true, "BillRemindID", first, "Price", 60.0, "VatPercent", 25.0);
                window.Seed("FeePost", "Active", true, "BillRemindID", second, "Price", 100.0, "VatPercent", 25.0);
                window.Seed("Payment", "Active", true, "BillID", bill, "Amount", 50.0);
                Assert.Equal("901;" + new DateTime(2026, 3, 10).ToShortDateString(), Export(window, "BillListUpdate", "", "listViewBill", "ExportListBillForm", "BillNumber", "Remind")[1]);
                string[] lines = Export(window, "BillRemindListUpdate", "", "listViewBillRemind", "ExportListBillRemindForm", "Number", "FeeExcl", "FeeIncl", "PaymentReceived");
                Assert.Equal(new[] { "1;60;75;Ja", "2;100;125;Ja", "3;0;0;Ja" }, lines.Skip(1).OrderBy(line => line));
            }
        }

        // A document's or offer's amount excl and incl VAT: its orders' price x amount less the
        // discount, with their templates' VAT (an agreement of 2 at 100 less 10 % at 25 % VAT; an
        // offer's agreement of 1 at 100 and service of 3 at 10 at 20 % VAT).
        [Fact]
        public void DocumentAndOfferExportsWriteTheirAmounts()
        {
            using (var window = MainWindow.Start())
            {
                long customer = window.Seed("Customer", "Active", true, "CustomerNumber", 12, "Name", "Kund");
                long agreement = window.Seed("TemplateAgreement", "Active", true, "VatPercent", 25.0);
                long service = window.Seed("TemplateService", "Active", true, "VatPercent", 20.0);
                long order = window.Seed("OrderAgreement", "Active", true, "CustomerID", customer, "TemplateAgreementID", agreement, "Amount", 2.0, "Price", 100.0, "Discount", 10.0, "OfferID", -1);
                long document = window.Seed("DocumentAgreement", "Active", true, "CustomerID", customer, "Number", 31);
                window.Seed("DocumentAgreementPost", "Active", true, "DocumentAgreementID", document, "OrderAgreementID", order);
                long cancel = window.Seed("DocumentCancel", "Active", true, "CustomerID", customer, "Number", 41);
                window.Seed("DocumentCancelPost", "Active", true, "DocumentCancelID", cancel, "OrderAgreementID", order);
                long offer = window.Seed("Offer", "Active", true, "CustomerID", customer, "Number", 51);
                window.Seed("OrderAgreement", "Active", true, "CustomerID", customer, "TemplateAgreementID", agreement, "Amount", 1.0, "Price", 100.0, "OfferID", offer);
                window.Seed("OrderService", "Active", true, "CustomerID", customer, "TemplateServiceID", service, "Amount", 3.0, "Price", 10.0, "OfferID", offer);
                Assert.Equal("31;180;225", Export(window, "AgreementListUpdate", "", "listViewAgreementDocument", "ExportListDocumentForm", "Number", "PriceExcl", "PriceIncl")[1]);
                Assert.Equal("41;180;225", Export(window, "CancelConfirmListUpdate", "", "listViewCancelConfirm", "ExportListDocumentForm", "Number", "PriceExcl", "PriceIncl")[1]);
                Assert.Equal("51;130;161", Export(window, "OfferListUpdate", "", "listViewOffer", "ExportListOfferForm", "Number", "PriceExcl", "PriceIncl")[1]);
            }
        }

        // The bill's own city and currency, its customer's organisation number and its reminder
        // fee of 60 at 25 % VAT, excl and incl VAT.
        [Fact]
        public void BillExportWritesTheBillsRowAndItsCustomers()
        {
            using (var window = MainWindow.Start())
            {
                long customer = window.Seed("Customer", "Active", true, "CustomerNumber", 12, "Name", "Kund", "OrganisationNumber", "556000-0000");
                long bill = window.Seed("Bill", "Active", true, "CustomerID", customer, "BillNumber", 901, "BillCity", "Lund", "Currency", "SEK", "BillDate", new DateTime(2026, 1, 1), "DueDate", new DateTime(2026, 1, 31));
                long remind = window.Seed("BillRemind", "Active", true, "BillID", bill, "Number", 1, "Billed", true, "Terminated", false);
                window.Seed("FeePost", "Active", true, "BillRemindID", remind, "Price", 60.0, "VatPercent", 25.0);
                string[] lines = Export(window, "BillListUpdate", "", "listViewBill", "ExportListBillForm", "BillNumber", "City", "OrganisationNumber", "Currency", "FeeExcl", "FeeIncl");
                Assert.Equal("901;Lund;556000-0000;SEK;60;75", lines[1]);
            }
        }

        // A credit bill's amounts excl and incl VAT, as the list's Sum reads them: a credited service line of 2 at 50
        // with 25 % VAT.
        [Fact]
        public void CreditBillExportWritesItsAmounts()
        {
            using (var window = MainWindow.Start())
            {
                long customer = window.Seed("Customer", "Active", true, "CustomerNumber", 12, "Name", "Kund");
                long bill = window.Seed("Bill", "Active", true, "CustomerID", customer, "BillNumber", 901, "BillDate", new DateTime(2026, 1, 1), "DueDate", new DateTime(2026, 1, 31));
                long post = window.Seed("ServicePost", "Active", true, "BillID", bill, "Amount", 2.0, "Price", 50.0, "Discount", 0.0, "VatPercent", 25.0);
                long credit = window.Seed("CreditBill", "Active", true, "CustomerID", customer, "BillNumber", 2001, "Currency", "SEK", "BillDate", new DateTime(2026, 2, 1));
                window.Seed("CreditServicePost", "Active", true, "CreditBillID", credit, "ServicePostID", post);
                string[] lines = Export(window, "CreditBillListUpdate", "", "listViewCreditBill", "ExportListCreditBillForm", "BillNumber", "PriceExcl", "PriceIncl");
                Assert.Equal("2001;100;125", lines[1]);
            }
        }

        // An agreement of 2 at 1200 a year, 10 % off, billed every 3 months: its end (start plus
        // length; a canceled one's last end by its notice), its next bill period, its first bill's
        // date (its bill date while it has none), its prices a period, a month and a year (the
        // list's) and its totals less the discount, in the list's price form.
        [Fact]
        public void OrderAgreementExportWritesItsDatesAndPrices()
        {
            using (var window = MainWindow.Start())
            {
                long customer = window.Seed("Customer", "Active", true, "CustomerNumber", 12, "Name", "Kund");
                long template = window.Seed("TemplateAgreement", "Active", true, "Number", 4, "Name", "Hyra");
                long running = window.Seed("OrderAgreement", "Active", true, "CustomerID", customer, "TemplateAgreementID", template, "OrderNumber", 501, "Amount", 2.0, "Price", 1200.0, "Discount", 10.0, "BillIntervall", 3, "Length", 12,
                    "StartDate", new DateTime(2026, 1, 1), "FirstStartDate", new DateTime(2025, 1, 1), "BillDate", new DateTime(2026, 4, 1));
                window.Seed("AgreementPost", "Active", true, "OrderAgreementID", running, "BillDate", new DateTime(2026, 1, 1));
                window.Seed("AgreementPost", "Active", true, "OrderAgreementID", running, "BillDate", new DateTime(2025, 1, 1));
                window.Seed("OrderAgreement", "Active", true, "CustomerID", customer, "TemplateAgreementID", template, "OrderNumber", 502, "Amount", 1.0, "Price", 600.0, "Discount", 0.0, "BillIntervall", 1, "Length", 12,
                    "StartDate", new DateTime(2026, 1, 1), "BillDate", new DateTime(2026, 6, 1), "Canceled", true, "CanceledDate", new DateTime(2026, 11, 15), "CancelTime", 3);
                string[] lines = Export(window, "OrderAgreementListUpdate", "", "listViewOrderAgreement", "ExportListOrderAgreementForm",
                    "OrderNumber", "End", "BillStart", "BillEnd", "FirstBillStart", "PriceBill", "PriceMonth", "PriceYear", "TotalpriceBill", "TotalpriceMonth", "TotalpriceYear");
                Func<int, int, string> date = (year, month) => new DateTime(year, month, 1).ToShortDateString();
                Assert.Equal("501;" + date(2027, 1) + ";" + date(2026, 4) + ";" + date(2026, 7) + ";" + date(2025, 1) + ";270.00;100.00;1200.00;540.00;180.00;2160.00", lines[1]);
                Assert.Equal("502;" + date(2028, 1) + ";" + date(2026, 6) + ";" + date(2026, 7) + ";" + date(2026, 6) + ";50.00;50.00;600.00;50.00;50.00;600.00", lines[2]);
            }
        }

        // The List menu item shows the current list in the list window's grid: its headers, then
        // its rows.
        [Fact]
        public void ListMenuShowsTheCurrentListInTheListWindow()
        {
            using (var window = MainWindow.Start())
            {
                window.Seed("Company", "Active", true, "Name", "Firma");
                window.Seed("Customer", "Active", true, "CompanyID", window.Scalar("SELECT CompanyID FROM Company"), "CustomerNumber", 4711, "Name", "Kund", "City", "Lund");
                typeof(Ekonomi.Form1).GetMethod("CustomerListUpdate", Any, null, new[] { typeof(string) }, null).Invoke(window.Form, new object[] { "Customer.CustomerNumber = 4711" });
                var list = window.Find<ListView>("listViewCustomerList");
                typeof(Control).GetMethod("OnMouseDown", Any).Invoke(list, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0) });
                MainWindow.Fire(window.Find<ToolStripMenuItem>("ToolStripMenuItemList"));
                var form = window.Form.ExportListForm;
                Assert.True(form.Visible);
                window.Activate(form);
                var grid = MainWindow.Control<DataGridView>(form, "dataGridView");
                Assert.Equal(list.Columns[7].Text, grid.Columns[7].HeaderText);
                Assert.Equal(new object[] { "4711", "Lund" }, new[] { grid.Rows[0].Cells[0].Value, grid.Rows[0].Cells[7].Value });
            }
        }

        // The stock: a product's transactions of +10, -3 and +5 write the balance up to each one's
        // date, as the stock tab shows a chosen transaction's; the product list its whole balance
        // and the stock value (the balance at its value of 2.5).
        [Fact]
        public void StockExportsWriteTheirBalances()
        {
            using (var window = MainWindow.Start())
            {
                long product = window.Seed("TemplateService", "Active", true, "Number", 5, "Name", "Skruv", "Value", 2.5, "Currency", "SEK");
                foreach (var (date, quantity) in new[] { (new DateTime(2026, 1, 1), 10.0), (new DateTime(2026, 2, 1), -3.0), (new DateTime(2026, 3, 1), 5.0) })
                    window.Seed("Stock", "Active", true, "TemplateServiceID", product, "OrderServiceID", -1, "Date", date, "Quantity", quantity, "Terminated", false);
                typeof(Ekonomi.Form1).GetMethod("LoadSelectedStockTemplate", Any).Invoke(window.Form, new object[] { "TemplateService.Number = '5'", true });
                string[] lines = Export(window, null, null, "listViewStockTransaction", "ExportListStockForm", "Date", "Balance");
                Assert.Equal(new[] { new DateTime(2026, 3, 1).ToShortDateString() + ";" + 12.ToString("F2"), new DateTime(2026, 2, 1).ToShortDateString() + ";" + 7.ToString("F2"), new DateTime(2026, 1, 1).ToShortDateString() + ";" + 10.ToString("F2") }, new[] { lines[1], lines[2], lines[3] });
                typeof(Ekonomi.Form1).GetMethod("TemplateServiceListUpdate", Any).Invoke(window.Form, null);
                lines = Export(window, null, null, "listViewTemplateService", "ExportListTemplateServiceForm", "TemplateNumber", "Balance", "StockValue");
                Assert.Equal("5;" + 12.ToString("F2") + ";" + 30.ToString("F2"), lines[1]);
            }
        }

        // The list window's Export writes the rows it shows, its headers first, to the file chosen.
        [Fact]
        public void ListWindowExportWritesItsRows()
        {
            using (var window = MainWindow.Start())
            {
                window.Seed("Company", "Active", true, "Name", "Firma");
                window.Seed("Customer", "Active", true, "CompanyID", window.Scalar("SELECT CompanyID FROM Company"), "CustomerNumber", 4711, "Name", "Kund", "City", "Lund");
                typeof(Ekonomi.Form1).GetMethod("CustomerListUpdate", Any, null, new[] { typeof(string) }, null).Invoke(window.Form, new object[] { "Customer.CustomerNumber = 4711" });
                var list = window.Find<ListView>("listViewCustomerList");
                typeof(Control).GetMethod("OnMouseDown", Any).Invoke(list, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0) });
                MainWindow.Fire(window.Find<ToolStripMenuItem>("ToolStripMenuItemList"));
                window.Activate(window.Form.ExportListForm);
                MainWindow.Control<Button>(window.Form.ExportListForm, "buttonExport").PerformClick();
                string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".skv");
                using (MainWindow.Choose(window.Find<SaveFileDialog>("saveFileDialog"), file))
                    window.Activate(window.Form);
                string[] lines = File.ReadAllLines(file);
                Assert.Equal(new[] { list.Columns[7].Text, "4711", "Lund" }, new[] { lines[0].Split(';')[7], lines[1].Split(';')[0], lines[1].Split(';')[7] });
            }
        }
    }
}
