using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.Part14
{
    /// <summary>
    /// Ticked fields that the screen's list does not show are read from the database row the
    /// listed item stands for. The export menu is hidden without a licence; its item is clicked
    /// behind the check.
    /// </summary>
    public class ExportFieldTests
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        /// <summary>The list filled by its update method with where, exported from its context
        /// menu with the named export form's fields ticked (numbered in that order); the file's lines.</summary>
        static string[] Export(MainWindow window, string update, string where, string list, string form, params string[] ticked)
        {
            typeof(Ekonomi.Form1).GetMethod(update, Any, null, new[] { typeof(string) }, null).Invoke(window.Form, new object[] { where });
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
    }
}