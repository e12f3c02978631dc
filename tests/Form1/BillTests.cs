using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.Form1
{
    // Bills, reminders, credit bills and payments on the main window, from the program's start.
    public class BillTests : IDisposable
    {
        MainWindow started;

        // The window starts in the test, not in the constructor, so that the jobs' background workers end on its
        // context (see SynchronizationContextReset). Searches list at most the settings' maximum of results, which
        // the shipped settings leave at 0: 100, as the Settings form sets it.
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

        // A row with the given values, and zero, empty text or today for every other column without a default.
        long Seed(string table, params object[] values)
        {
            var list = new System.Collections.Generic.List<object>(values);
            string schema = File.ReadAllText(Path.Combine(Tests.Support.MainWindow.Root(), "001_Ekonomi", "Database", "Ekonomi.sql"));
            foreach (Match column in Regex.Matches(Regex.Match(schema, @"CREATE TABLE \[" + table + @"\] \((.*?)\);").Groups[1].Value, @"\[(\w+)\] (\w+)[^,\[]*NOT NULL(?! DEFAULT)(?!\w)"))
                if (!column.Value.Contains("IDENTITY") && list.IndexOf(column.Groups[1].Value) < 0)
                    list.AddRange(new object[] { column.Groups[1].Value, column.Groups[2].Value.Contains("char") ? "" : column.Groups[2].Value == "datetime" ? (object)DateTime.Today : 0 });
            return window.Insert(table, list.ToArray());
        }

        long Count(string sql) => Convert.ToInt64(window.Scalar(sql));

        // A customer (terms 30 days) with one unbilled service order of 2 x 100 at 25 % VAT.
        long ServiceOrder()
        {
            long vat = Seed("Vat", "Active", true, "Text", "Moms 25%", "Vat", 25.0);
            long term = Seed("Term", "Active", true, "Days", 30, "Text", "30 dagar");
            long delivery = Seed("TermDelivery", "Active", true, "Text", "Post");
            long customer = Seed("Customer", "Active", true, "CustomerNumber", 1001, "Name", "Anna AB", "TermID", term, "TermDeliveryID", delivery, "BillDate", DateTime.Today);
            long template = Seed("TemplateService", "Active", true, "Number", 10, "Name", "Skruv", "Price1", 100.0, "Unit", "st", "Currency", "SEK", "VatID", vat);
            return Seed("OrderService", "Active", true, "CustomerID", customer, "TemplateServiceID", template, "OrderNumber", 1, "Amount", 2.0, "Price", 100.0, "BillDate", DateTime.Today.AddDays(-1));
        }

        // Brings a tab forward as a click on it does; pairs of tab control and tab page.
        void Tab(params string[] names)
        {
            for (int i = 0; i < names.Length; i += 2) window.Find<TabControl>(names[i]).SelectedTab = window.Find<TabPage>(names[i + 1]);
            Application.DoEvents();
        }

        // A billed, unpaid bill of 250 SEK with OCR 10016 for a new customer, due a month ago.
        long OverdueBill()
        {
            long customer = Seed("Customer", "Active", true, "CustomerNumber", 1002, "Name", "Bertil AB", "BillDate", DateTime.Today);
            long term = Seed("Term", "Active", true, "Days", 10, "Text", "10 dagar"), delivery = Seed("TermDelivery", "Active", true, "Text", "Post");
            return Seed("Bill", "Active", true, "BillNumber", 1001, "OCR", "10016", "CustomerID", customer, "TermID", term, "TermDeliveryID", delivery, "Billed", true, "Currency", "SEK", "TotalAmount", 250.0,
                "BillDate", DateTime.Today.AddDays(-40), "DueDate", DateTime.Today.AddDays(-30), "PayDate", DateTime.Today.AddDays(-40));
        }

        // Double-clicks the first row of a list of the main window.
        void Open(string listView)
        {
            var list = window.Find<ListView>(listView);
            Assert.True(list.Items.Count > 0, listView + " is empty; " + string.Join(" | ", MainWindow.Messages));
            list.Items[0].Selected = true;
            typeof(ListView).GetMethod("OnItemActivate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { EventArgs.Empty });
            Application.DoEvents();
        }

        static void Press(Form form, string name)
        {
            ((Button)form.Controls.Find(name, true)[0]).PerformClick();
            Application.DoEvents();
        }

        static T Control<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true)[0];

        // Makes the bills of all customers' orders through the bill form that the bill tab's button opens.
        Ekonomi.Bill MakeBills()
        {
            Tab("tabControlMain", "tabPageMainBill", "tabControlBill", "tabPageBill");
            window.Click("buttonBill");
            var bill = window.Find<Ekonomi.Bill>("BillForm");
            window.Activate(bill);
            Control<CheckBox>(bill, "checkBoxBillDueDays").Checked = true;
            Control<CheckBox>(bill, "checkBoxBill").Checked = true;
            Press(bill, "buttonCreateBill");
            return bill;
        }

        [Fact]
        public void BillIsMadeFromServiceOrder()
        {
            ServiceOrder();
            MakeBills();
            Assert.True(1 == Count("SELECT COUNT(*) FROM Bill"), string.Join(" | ", MainWindow.Messages));
            Assert.Equal(1, Count("SELECT COUNT(*) FROM ServicePost WHERE Amount = 2"));
            Assert.Equal(1, Count("SELECT COUNT(*) FROM OrderService WHERE Billed = 1"));
        }

        [Fact]
        public void ReminderIsMadeForOverdueBill()
        {
            long bill = OverdueBill();
            Tab("tabControlMain", "tabPageMainBill", "tabControlBill", "tabPageBill");
            window.Click("buttonBill");
            var form = window.Find<Ekonomi.Bill>("BillForm");
            window.Activate(form);
            Control<ComboBox>(form, "comboBoxRemindDueDays").Text = "5";
            Control<CheckBox>(form, "checkBoxRemind").Checked = true;
            Press(form, "buttonCreateBill");
            Assert.True(1 == Count("SELECT COUNT(*) FROM BillRemind WHERE BillID = " + bill), string.Join(" | ", MainWindow.Messages));
            form.Hide();
            Tab("tabControlBill", "tabPageBillRemind");
            window.Click("buttonBillRemindSearch");
            Assert.Single(window.Find<ListView>("listViewBillRemind").Items);
        }

        [Fact]
        public void BillIsFoundAndCredited()
        {
            ServiceOrder();
            MakeBills().Hide();
            window.Scalar("UPDATE Bill SET Billed = 1");
            window.Click("buttonBillSearch");
            Open("listViewBill");
            Assert.True(window.Find<TextBox>("textBoxBillCustomerBillNumber").Text != "", string.Join(" | ", MainWindow.Messages));
            window.Click("buttonBillCredit");
            var credit = window.Find<Ekonomi.BillCredit>("BillCreditForm");
            Assert.True(credit.Visible);
            credit.radioButtonAll.Focus();
            credit.radioButtonAll.Checked = true;
            credit.buttonOK.PerformClick();
            Application.DoEvents();
            Assert.True(1 == Count("SELECT COUNT(*) FROM CreditBill"), string.Join(" | ", MainWindow.Messages));
            Tab("tabControlBill", "tabPageCreditBill");
            window.Click("buttonCreditBillSearch");
            Assert.Single(window.Find<ListView>("listViewCreditBill").Items);
        }

        [Fact]
        public void PaymentIsRegisteredByHandAndVerified()
        {
            long bill = OverdueBill();
            Tab("tabControlMain", "tabPagePayment", "tabControlPayment", "tabPagePaymentIn");
            window.Find<ComboBox>("comboBoxPaymentCurrency").Text = "SEK";
            window.Find<TextBox>("textBoxPaymentReference").Text = "10016";
            window.Click("buttonPaymentSuggest");
            Open("listViewPaymentBill");
            window.Find<TextBox>("textBoxPaymentAmount").Text = "250";
            window.Click("buttonPaymentSaveNew");
            Assert.True(1 == Count("SELECT COUNT(*) FROM Payment WHERE BillID = " + bill), string.Join(" | ", MainWindow.Messages));
            window.Find<ListView>("listViewPayment").Items.Clear();
            window.Click("buttonPaymentSearch");
            Assert.Single(window.Find<ListView>("listViewPayment").Items);
            window.Click("buttonPaymentVerify");
            var verify = window.Find<Ekonomi.PaymentsVerify>("PaymentsVerifyForm");
            verify.checkBoxPayments.Checked = true;
            verify.buttonOK.PerformClick();
            Application.DoEvents();
            Assert.True(1 == Count("SELECT COUNT(*) FROM Bill WHERE Paid = 1"), string.Join(" | ", MainWindow.Messages));
        }
    

        // A BgMax file of one OCR payment of 250.00 SEK with reference 10016, the fields at the columns the reader takes.
        static string BgMaxFile()
        {
            string file = Path.Combine(Path.GetTempPath(), "bgmax-" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllLines(file, new[]
            {
                "01BGMAX               01" + DateTime.Today.ToString("yyyyMMdd") + "101500",
                "05" + "0009912346" + "          SEK",
                "20" + "0003783511" + "10016".PadRight(25) + "25000".PadLeft(18, '0') + "2" + "1" + "000120000018" + "0",
                "15" + "12345678".PadRight(35) + DateTime.Today.ToString("yyyyMMdd") + "00001" + "25000".PadLeft(18, '0') + "SEK" + "00000001",
                "70" + "00000001",
            });
            return file;
        }

        [Fact]
        public void OcrFileIsReadAndPaymentLinkedToBill()
        {
            long bill = OverdueBill();
            Tab("tabControlMain", "tabPagePayment", "tabControlPayment", "tabPagePaymentImport");
            // The import button asks for the file in a file dialog; the test hands its file to what the button calls after it.
            string result = (string)typeof(Ekonomi.Form1).GetMethod("ReadOcrFile", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window.Form, new object[] { BgMaxFile() });
            Assert.True(1 == Count("SELECT COUNT(*) FROM Payment WHERE Amount = 250 AND BillID = " + bill), result + " | " + string.Join(" | ", MainWindow.Messages));
            Assert.Equal(1, Count("SELECT COUNT(*) FROM OCRfile"));
        }
    

        [Fact]
        public void LoadedBillIsPutInThePrintList()
        {
            OverdueBill();
            Tab("tabControlMain", "tabPageMainBill", "tabControlBill", "tabPageBill");
            window.Click("buttonBillSearch");
            Open("listViewBill");
            // A click on the menu bar's Printer menu, which sets the menu items for what is loaded.
            var menu = window.Find<MenuStrip>("menuStrip");
            typeof(ToolStrip).GetMethod("OnItemClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(menu, new object[] { new ToolStripItemClickedEventArgs(window.Find<ToolStripItem>("toolStripMenuItemPrinter")) });
            window.Click("ToolStripMenuItemPrintCurrent");
            var print = window.Find<Ekonomi.PrintBill>("PrintBillForm");
            Assert.True(print.Visible, string.Join(" | ", MainWindow.Messages));
            var list = (ListView)typeof(Ekonomi.PrintBill).GetField("listViewPrint", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(print);
            Assert.Equal("1001", list.Items[0].Text);
        }
    }
}
