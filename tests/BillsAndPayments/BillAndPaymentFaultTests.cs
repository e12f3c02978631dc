using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.BillsAndPayments
{
    // Bill and payment jobs that gave a wrong result, from the program's start.
    public class BillAndPaymentFaultTests : IDisposable
    {
        MainWindow started;

        // The window starts in the test, never in the constructor (see SynchronizationContextReset); searches list up to 100.
        MainWindow window
        {
            get
            {
                if (started != null) return started;
                started = MainWindow.Start();
                typeof(Ekonomi.Form1).GetField("searchMaxResults", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(started.Form, (short)100);
                typeof(Ekonomi.Form1).GetMethod("SetStringSqlRowMax", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(started.Form, null);
                return started;
            }
        }

        public void Dispose() => started?.Dispose();

        void Is(object expected, object actual) => Assert.True(Convert.ToString(expected) == Convert.ToString(actual), expected + " != " + actual + "; " + string.Join(" | ", MainWindow.Messages));

        // A billed, unpaid bill 1001 of 2 x 100 at 25 % VAT (250 SEK) for a new customer; returns its BillID.
        long BilledBill()
        {
            long term = window.Seed("Term", "Active", true, "Days", 30, "Text", "30 dagar"), delivery = window.Seed("TermDelivery", "Active", true, "Text", "Post");
            long customer = window.Seed("Customer", "Active", true, "CustomerNumber", 1001, "Name", "Anna AB", "TermID", term, "TermDeliveryID", delivery, "BillDate", DateTime.Today);
            long bill = window.Seed("Bill", "Active", true, "BillNumber", 1001, "OCR", "10016", "CustomerID", customer, "TermID", term, "TermDeliveryID", delivery, "Billed", true, "Currency", "SEK", "TotalAmount", 250.0,
                "BillDate", DateTime.Today.AddDays(-10), "DueDate", DateTime.Today.AddDays(20), "PayDate", DateTime.Today.AddDays(-10));
            long template = window.Seed("TemplateService", "Active", true, "Number", 10, "Name", "Skruv", "Price1", 100.0, "Unit", "st", "Currency", "SEK");
            long order = window.Seed("OrderService", "Active", true, "CustomerID", customer, "TemplateServiceID", template, "OrderNumber", 1, "Amount", 2.0, "Price", 100.0, "Billed", true);
            window.Seed("ServicePost", "Active", true, "BillID", bill, "OrderServiceID", order, "TemplateServiceID", template, "Number", 1, "Amount", 2.0, "Price", 100.0, "VatPercent", 25.0, "Description", "Skruv");
            return bill;
        }

        // Lists the bills and loads the first, as a double click does.
        void OpenBill()
        {
            window.Find<TabControl>("tabControlMain").SelectedTab = window.Find<TabPage>("tabPageMainBill");
            window.Find<TabControl>("tabControlBill").SelectedTab = window.Find<TabPage>("tabPageBill");
            Application.DoEvents();
            window.Click("buttonBillSearch");
            MainWindow.Activate(window.Find<ListView>("listViewBill"), 0);
        }

        // A bill paid in part, whose rest is credited: the payment then settles it (the credit checked the payment
        // whose PaymentID was the bill's BillID).
        [Fact]
        public void PartPaidBillIsSettledWhenItsRestIsCredited()
        {
            window.Seed("Payment", "Active", false, "BillID", -1, "Currency", "SEK", "Amount", 1.0, "PaymentDate", DateTime.Today);
            long bill = BilledBill();
            long payment = window.Seed("Payment", "Active", true, "BillID", bill, "Currency", "SEK", "Amount", 200.0, "PaymentDate", DateTime.Today);
            OpenBill();
            window.Click("buttonBillCredit");
            var credit = window.Find<Ekonomi.BillCredit>("BillCreditForm");
            credit.radioButtonAmount.Checked = true;
            credit.buttonOK.PerformClick();
            Application.DoEvents();
            Is(1, window.Scalar("SELECT COUNT(*) FROM CreditBillPost"));
            Is(true, window.Scalar("SELECT Finalised FROM Payment WHERE PaymentID = " + payment));
            Is(true, window.Scalar("SELECT Paid FROM Bill WHERE BillID = " + bill));
        }

        // A credit bill of a fee line of 100 at 25 % VAT is 125 in all, as its order lines count with their VAT
        // (the fee lines added their VAT alone to the total).
        [Fact]
        public void CreditedFeeLineCountsWithItsVatInTheCreditBillTotal()
        {
            long bill = BilledBill(), customer = Convert.ToInt64(window.Scalar("SELECT CustomerID FROM Bill"));
            long template = window.Seed("TemplateFee", "Active", true, "Number", 5, "Name", "Avgift", "Price", 100.0, "Currency", "SEK");
            long order = window.Seed("OrderFee", "Active", true, "CustomerID", customer, "TemplateFeeID", template, "OrderNumber", 2, "Price", 100.0, "Billed", true);
            long fee = window.Seed("FeePost", "Active", true, "BillID", bill, "BillRemindID", -1, "OrderFeeID", order, "TemplateFeeID", template, "Number", 2, "Price", 100.0, "VatPercent", 25.0, "Description", "Avgift");
            long credit = window.Seed("CreditBill", "Active", true, "CustomerID", customer, "BillNumber", 5001, "Currency", "SEK", "Billed", true, "BillDate", DateTime.Today);
            window.Seed("CreditFeePost", "Active", true, "CreditBillID", credit, "FeePostID", fee);
            window.Find<TabControl>("tabControlMain").SelectedTab = window.Find<TabPage>("tabPageMainBill");
            window.Find<TabControl>("tabControlBill").SelectedTab = window.Find<TabPage>("tabPageCreditBill");
            Application.DoEvents();
            window.Click("buttonCreditBillSearch");
            MainWindow.Activate(window.Find<ListView>("listViewCreditBill"), 0);
            string total = window.Find<TextBox>("textBoxCreditBillTotalPriceIncl").Text;
            Assert.True(total.StartsWith("125"), total + "; " + string.Join(" | ", MainWindow.Messages));
        }

        // The divide form lists each line at its price with VAT: an agreement line of 100 at 25 % as 125, as a service
        // line is listed (the agreement lines were listed without their VAT).
        [Fact]
        public void DivideListsAgreementLineWithItsVat()
        {
            long bill = BilledBill(), customer = Convert.ToInt64(window.Scalar("SELECT CustomerID FROM Bill"));
            long template = window.Seed("TemplateAgreement", "Active", true, "Number", 4, "Name", "Hyra", "Price1", 100.0, "Currency", "SEK");
            long agreement = window.Seed("OrderAgreement", "Active", true, "CustomerID", customer, "TemplateAgreementID", template, "OrderNumber", 9, "BillIntervall", 12);
            window.Seed("AgreementPost", "Active", true, "BillID", bill, "OrderAgreementID", agreement, "TemplateAgreementID", template, "Number", 2, "Amount", 1.0, "Price", 100.0, "BillIntervall", 12.0, "Length", 12,
                "Description", "Hyra", "VatPercent", 25.0, "StartDate", DateTime.Today, "BillDate", DateTime.Today);
            window.Scalar("UPDATE Bill SET Billed = 0");
            OpenBill();
            window.Click("buttonBillDivide");
            var divide = window.Find<Ekonomi.BillDivide>("BillDivideForm");
            window.Activate(divide);
            var lines = MainWindow.Control<ListView>(divide, "listViewOld").Items.Cast<ListViewItem>().ToList();
            string price = lines.Where(l => l.SubItems[5].Text == "Hyra").Select(l => l.SubItems[6].Text).FirstOrDefault() ?? "none of " + lines.Count;
            Assert.True(price.StartsWith("125"), price + "; " + string.Join(" | ", MainWindow.Messages));
            divide.Hide();
        }

        // The reminder list's last column tells whether the reminded bill is paid, on the search as on the list's
        // refresh (the search filled it with whether the reminder was billed).
        [Fact]
        public void ReminderListShowsWhetherTheBillIsPaid()
        {
            long bill = BilledBill();
            window.Seed("BillRemind", "Active", true, "Number", 1, "BillID", bill, "Count", 1, "Billed", true, "BillDate", DateTime.Today, "DueDate", DateTime.Today.AddDays(10));
            window.Find<TabControl>("tabControlMain").SelectedTab = window.Find<TabPage>("tabPageMainBill");
            window.Find<TabControl>("tabControlBill").SelectedTab = window.Find<TabPage>("tabPageBillRemind");
            Application.DoEvents();
            window.Click("buttonBillRemindSearch");
            var list = window.Find<ListView>("listViewBillRemind");
            Assert.True(list.Items.Count == 1, string.Join(" | ", MainWindow.Messages));
            Is(window.Find<string>("strStandard_No"), list.Items[0].SubItems[8].Text);
        }

        // A payment of a Total-IN file whose OCR matches no bill is listed among the payments without a bill, as one
        // registered by hand is (it was stored with BillID '' = 0, which neither list query finds).
        [Fact]
        public void ImportedPaymentWithoutBillIsListed()
        {
            string today = DateTime.Today.ToString("yyyyMMdd"), file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "payments-" + Guid.NewGuid().ToString("N") + ".txt");
            System.IO.File.WriteAllText(file, string.Join("\r\n", new[]
            {
                "00" + "000000000001" + today + "101500" + new string(' ', 11) + "TOTALIN   ",
                "10" + "99123456".PadLeft(36, '0') + "SEK",
                "20" + "99999".PadRight(35) + "25000".PadLeft(15, '0') + "00000000000000001" + "12345678",
                "90" + "00000001" + "25000".PadLeft(17, '0') + today,
                "99",
            }) + "\r\n");
            window.Find<TabControl>("tabControlMain").SelectedTab = window.Find<TabPage>("tabPagePayment");
            window.Find<TabControl>("tabControlPayment").SelectedTab = window.Find<TabPage>("tabPagePaymentImport");
            Application.DoEvents();
            typeof(Ekonomi.Form1).GetMethod("ReadOcrFile", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window.Form, new object[] { file });
            Is(1, window.Scalar("SELECT COUNT(*) FROM Payment WHERE Amount = 250"));
            window.Find<TabControl>("tabControlPayment").SelectedTab = window.Find<TabPage>("tabPagePaymentIn");
            Application.DoEvents();
            window.Click("buttonPaymentSearch");
            Assert.True(1 == window.Find<ListView>("listViewPayment").Items.Count, "listed: " + window.Find<ListView>("listViewPayment").Items.Count + "; BillID " + window.Scalar("SELECT BillID FROM Payment"));
        }
    }
}
