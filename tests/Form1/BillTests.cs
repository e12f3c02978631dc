using System;
using System.IO;
using System.Linq;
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

        long Count(string sql) => Convert.ToInt64(window.Scalar(sql));

        // A customer (terms 30 days) with one unbilled service order of 2 x 100 at 25 % VAT.
        long ServiceOrder()
        {
            long vat = window.Seed("Vat", "Active", true, "Text", "Moms 25%", "Vat", 25.0);
            long term = window.Seed("Term", "Active", true, "Days", 30, "Text", "30 dagar");
            long delivery = window.Seed("TermDelivery", "Active", true, "Text", "Post");
            long customer = window.Seed("Customer", "Active", true, "CustomerNumber", 1001, "Name", "Anna AB", "TermID", term, "TermDeliveryID", delivery, "BillDate", DateTime.Today);
            long template = window.Seed("TemplateService", "Active", true, "Number", 10, "Name", "Skruv", "Price1", 100.0, "Unit", "st", "Currency", "SEK", "VatID", vat);
            return window.Seed("OrderService", "Active", true, "CustomerID", customer, "TemplateServiceID", template, "OrderNumber", 1, "Amount", 2.0, "Price", 100.0, "BillDate", DateTime.Today.AddDays(-1));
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
            long customer = window.Seed("Customer", "Active", true, "CustomerNumber", 1002, "Name", "Bertil AB", "BillDate", DateTime.Today);
            long term = window.Seed("Term", "Active", true, "Days", 10, "Text", "10 dagar"), delivery = window.Seed("TermDelivery", "Active", true, "Text", "Post");
            return window.Seed("Bill", "Active", true, "BillNumber", 1001, "OCR", "10016", "CustomerID", customer, "TermID", term, "TermDeliveryID", delivery, "Billed", true, "Currency", "SEK", "TotalAmount", 250.0,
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
            Control<Button>(form, name).PerformClick();
            Application.DoEvents();
        }

        // A control of a form by its name, or by its field where the designer gives it no name.
        static T Control<T>(Form form, string name) where T : Control => form.Controls.Find(name, true).FirstOrDefault() as T ?? (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(form);

        static void Activate(ListView list, int row)
        {
            list.Items[row].Selected = true;
            typeof(ListView).GetMethod("OnItemActivate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { EventArgs.Empty });
            Application.DoEvents();
        }

        // Opens a form of the main window by its menu item or button, activated as a window manager does.
        T Show<T>(string click, string field) where T : Form
        {
            window.Click(click);
            var form = window.Find<T>(field);
            Assert.True(form.Visible, string.Join(" | ", MainWindow.Messages));
            window.Activate(form);
            return form;
        }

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

        // A reminder's fee carries its fee template's VAT (it was stored without any), and none for a customer without VAT.
        [Fact]
        public void ReminderFeeCarriesItsTemplatesVat()
        {
            long vat = window.Seed("Vat", "Active", true, "Text", "Moms 25%", "Vat", 25.0);
            long fee = window.Seed("TemplateFee", "Active", true, "Number", 20, "Name", "Påminnelseavgift", "Price", 50.0, "Currency", "SEK", "VatID", vat);
            long bill = OverdueBill();
            window.Scalar("UPDATE Customer SET Fee = 1, FeeID = @fee", "@fee", fee);
            long noVat = window.Seed("Customer", "Active", true, "CustomerNumber", 1003, "Name", "Cesar AB", "Fee", true, "FeeID", fee, "NoVat", true);
            long other = window.Seed("Bill", "Active", true, "BillNumber", 1002, "CustomerID", noVat, "TermID", window.Scalar("SELECT TermID FROM Bill"), "TermDeliveryID", window.Scalar("SELECT TermDeliveryID FROM Bill"),
                "Billed", true, "Currency", "SEK", "BillDate", DateTime.Today.AddDays(-40), "DueDate", DateTime.Today.AddDays(-30));
            Tab("tabControlMain", "tabPageMainBill", "tabControlBill", "tabPageBill");
            window.Click("buttonBill");
            var form = window.Find<Ekonomi.Bill>("BillForm");
            window.Activate(form);
            Control<ComboBox>(form, "comboBoxRemindDueDays").Text = "5";
            Control<CheckBox>(form, "checkBoxRemind").Checked = true;
            Control<CheckBox>(form, "checkBoxRemindFee").Checked = true;
            Press(form, "buttonCreateBill");
            object feeOf(long id, string column) => window.Scalar("SELECT FeePost." + column + " FROM FeePost, BillRemind WHERE FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.BillID = " + id);
            Assert.True(25.0 == Convert.ToDouble(feeOf(bill, "VatPercent")), feeOf(bill, "VatPercent") + "; " + string.Join(" | ", MainWindow.Messages));
            Assert.Equal("Moms 25%", feeOf(bill, "VatText"));
            Assert.Equal(0.0, Convert.ToDouble(feeOf(other, "VatPercent")));
            Assert.Equal("", feeOf(other, "VatText"));
        }

        // Late fees go to a paid bill paid later than its due date and the grace months, not to one paid on time (the
        // grace was added to the pay date, so every paid bill got one).
        [Fact]
        public void LateFeeIsMadeOnlyForBillPaidLate()
        {
            long fee = window.Seed("TemplateFee", "Active", true, "Number", 21, "Name", "Förseningsavgift", "Price", 60.0, "Currency", "SEK", "VatID", window.Seed("Vat", "Active", true, "Text", "Momsfri", "Vat", 0.0));
            long late = OverdueBill();
            window.Scalar("UPDATE Customer SET LateFee = 1, LateFeeID = @fee", "@fee", fee);
            window.Scalar("UPDATE Bill SET Paid = 1, DueDate = @due, PayDate = @paid", "@due", DateTime.Today.AddDays(-100), "@paid", DateTime.Today.AddDays(-10));
            long onTime = window.Seed("Bill", "Active", true, "BillNumber", 1002, "CustomerID", window.Scalar("SELECT CustomerID FROM Bill"), "TermID", window.Scalar("SELECT TermID FROM Bill"),
                "TermDeliveryID", window.Scalar("SELECT TermDeliveryID FROM Bill"), "Billed", true, "Paid", true, "Currency", "SEK",
                "BillDate", DateTime.Today.AddDays(-40), "DueDate", DateTime.Today.AddDays(-30), "PayDate", DateTime.Today.AddDays(-31));
            Tab("tabControlMain", "tabPageMainBill", "tabControlBill", "tabPageBill");
            window.Click("buttonBill");
            var form = window.Find<Ekonomi.Bill>("BillForm");
            window.Activate(form);
            Control<ComboBox>(form, "comboBoxFeeDueDays").Text = "1";
            Control<CheckBox>(form, "checkBoxFee").Checked = true;
            Press(form, "buttonCreateBill");
            Assert.True(1 == Count("SELECT COUNT(*) FROM OrderFee"), Count("SELECT COUNT(*) FROM OrderFee") + " fees; " + string.Join(" | ", MainWindow.Messages));
            Assert.Equal(1, Count("SELECT LateFee FROM Bill WHERE BillID = " + late));
            Assert.Equal(0, Count("SELECT LateFee FROM Bill WHERE BillID = " + onTime));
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

        // Crediting a bill terminates the order of its service post, also when the post's ID is not the order's.
        [Fact]
        public void CreditTerminatesTheOrderOfItsServicePost()
        {
            window.Seed("ServicePost", "Active", false);
            long order = ServiceOrder();
            MakeBills().Hide();
            window.Scalar("UPDATE Bill SET Billed = 1");
            window.Click("buttonBillSearch");
            Open("listViewBill");
            window.Click("buttonBillCredit");
            var credit = window.Find<Ekonomi.BillCredit>("BillCreditForm");
            credit.radioButtonAll.Focus();
            credit.radioButtonAll.Checked = true;
            credit.buttonOK.PerformClick();
            Application.DoEvents();
            Assert.True(1 == Count("SELECT COUNT(*) FROM OrderService WHERE Terminated = 1 AND OrderServiceID = " + order), string.Join(" | ", MainWindow.Messages));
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
    

        // Under a Swedish culture (decimal comma) a payment amount typed with a point is saved as new and, loaded
        // again, changed: the amount check reads it as the Save buttons do.
        [Fact]
        public void PaymentAmountWithAPointIsSavedUnderADecimalComma()
        {
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            try
            {
                long bill = OverdueBill();
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("sv-SE");
                Tab("tabControlMain", "tabPagePayment", "tabControlPayment", "tabPagePaymentIn");
                window.Find<ComboBox>("comboBoxPaymentCurrency").Text = "SEK";
                window.Find<TextBox>("textBoxPaymentReference").Text = "10016";
                window.Click("buttonPaymentSuggest");
                Open("listViewPaymentBill");
                window.Find<TextBox>("textBoxPaymentAmount").Text = "250.50";
                window.Click("buttonPaymentSaveNew");
                Assert.True(250.5 == Convert.ToDouble(window.Scalar("SELECT SUM(Amount) FROM Payment WHERE BillID = " + bill)), string.Join(" | ", MainWindow.Messages));
                window.Find<ListView>("listViewPayment").Items.Clear();
                window.Click("buttonPaymentSearch");
                Open("listViewPayment");
                var amount = window.Find<TextBox>("textBoxPaymentAmount");
                amount.Focus();
                amount.Text = "300.25";
                Application.DoEvents();
                window.Click("buttonPaymentSaveChanges");
                Assert.True(300.25 == Convert.ToDouble(window.Scalar("SELECT SUM(Amount) FROM Payment WHERE BillID = " + bill)), string.Join(" | ", MainWindow.Messages));
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        // Return in the payment's reference box suggests the bill of that OCR.
        [Fact]
        public void ReturnInThePaymentReferenceSuggestsItsBill()
        {
            OverdueBill();
            Tab("tabControlMain", "tabPagePayment", "tabControlPayment", "tabPagePaymentIn");
            window.Find<ComboBox>("comboBoxPaymentCurrency").Text = "SEK";
            var reference = window.Find<TextBox>("textBoxPaymentReference");
            reference.Text = "10016";
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(reference, new object[] { new KeyEventArgs(Keys.Return) });
            Assert.Single(window.Find<ListView>("listViewPaymentBill").Items);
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
            typeof(ToolStrip).GetMethod("OnItemClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(menu, new object[] { new ToolStripItemClickedEventArgs(window.Find<ToolStripItem>("toolStripMenuItemMainPrinter")) });
            window.Click("ToolStripMenuItemPrintCurrent");
            var print = window.Find<Ekonomi.PrintBill>("PrintBillForm");
            Assert.True(print.Visible, string.Join(" | ", MainWindow.Messages));
            var list = (ListView)typeof(Ekonomi.PrintBill).GetField("listViewPrint", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(print);
            Assert.Equal("1001", list.Items[0].Text);
        }

        // A click on the bill list, then on the payment list, and the context menu's export opens the export form of that list.
        [Fact]
        public void BillAndPaymentListsAreExported()
        {
            OverdueBill();
            Tab("tabControlMain", "tabPageMainBill", "tabControlBill", "tabPageBill");
            window.Click("buttonBillSearch");
            foreach (var list in new[] { "Bill", "Payment" })
            {
                typeof(Ekonomi.Form1).GetMethod("listView" + list + "_MouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window.Form, new object[] { null, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0) });
                typeof(Ekonomi.Form1).GetMethod("exporteraToolStripMenuItem_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window.Form, new object[] { null, EventArgs.Empty });
                Assert.True(window.Find<Form>("ExportList" + list + "Form").Visible, list);
            }
        }

        // A bill of two lines: the second line is moved to a new bill.
        [Fact]
        public void BillIsDivided()
        {
            ServiceOrder();
            window.Seed("OrderService", "Active", true, "CustomerID", window.Scalar("SELECT CustomerID FROM Customer"), "TemplateServiceID", window.Scalar("SELECT TemplateServiceID FROM TemplateService"), "OrderNumber", 2, "Amount", 3.0, "Price", 100.0, "BillDate", DateTime.Today.AddDays(-1));
            MakeBills().Hide();
            window.Click("buttonBillSearch");
            Open("listViewBill");
            var divide = Show<Ekonomi.BillDivide>("buttonBillDivide", "BillDivideForm");
            Activate(Control<ListView>(divide, "listViewOld"), 1);
            Press(divide, "buttonCreate");
            Assert.True(2 == Count("SELECT COUNT(*) FROM Bill"), string.Join(" | ", MainWindow.Messages));
            Assert.Equal(2, Count("SELECT COUNT(DISTINCT BillID) FROM ServicePost"));
        }

        // Two unbilled bills of a customer: the second one's line goes to the first, which is loaded.
        [Fact]
        public void BillsAreMerged()
        {
            long order = ServiceOrder(), first = 0;
            for (int i = 1; i <= 2; i++)
            {
                long bill = window.Seed("Bill", "Active", true, "BillNumber", i, "CustomerID", window.Scalar("SELECT CustomerID FROM Customer"), "TermID", window.Scalar("SELECT TermID FROM Term"), "TermDeliveryID", window.Scalar("SELECT TermDeliveryID FROM TermDelivery"), "Currency", "SEK");
                window.Seed("ServicePost", "Active", true, "BillID", bill, "OrderServiceID", order, "TemplateServiceID", window.Scalar("SELECT TemplateServiceID FROM TemplateService"), "Amount", 1.0, "Price", 50.0);
                first = first == 0 ? bill : first;
            }
            Tab("tabControlMain", "tabPageMainBill", "tabControlBill", "tabPageBill");
            window.Click("buttonBillSearch");
            Open("listViewBill");
            window.Answer = DialogResult.Yes;
            var merge = Show<Ekonomi.BillMerge>("buttonBillMerge", "BillMergeForm");
            Assert.Single(Control<ListView>(merge, "listViewBill").Items);
            Press(merge, "buttonMerge");
            Assert.True(2 == Count("SELECT COUNT(*) FROM ServicePost WHERE BillID = " + first), string.Join(" | ", MainWindow.Messages));
        }

        // An agreement's billing start is moved one period on through the date change form.
        [Fact]
        public void AgreementBillStartIsChanged()
        {
            window.Seed("Customer", "Active", true, "CustomerNumber", 1001, "Name", "Anna AB");
            Tab("tabControlMain", "tabPageOrder", "tabControlOrder", "tabPageOrderAgreement");
            window.Seed("TemplateAgreement", "Active", true, "Number", 20, "Name", "Service", "Price1", 500.0, "Length", 12, "BillIntervall", 1, "Unit", "st", "Currency", "SEK");
            window.Find<ComboBox>("comboBoxOrderAgreementCustomerNumber").Text = "1001";
            window.Find<ComboBox>("comboBoxOrderAgreementNumber").Text = "20";
            typeof(Ekonomi.Form1).GetMethod("buttonOrderAgreementAdd_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window.Form, new object[] { null, EventArgs.Empty });
            window.Click("buttonOrderAgreementSearch");
            Open("listViewOrderAgreement");
            var start = window.Find<TextBox>("textBoxOrderAgreementBillStart");
            string before = start.Text;
            var change = Show<Ekonomi.ChangeBillDate>("buttonOrderAgreementBillDateChange", "ChangeBillDateForm");
            Press(change, "buttonOrderAgreementNextPeriod");
            Press(change, "buttonOK");
            window.Activate(window.Form);
            Assert.Equal(Convert.ToDateTime(before).AddMonths(1).ToShortDateString(), start.Text);
        }

        // A currency is added in the currency form that the menu opens.
        [Fact]
        public void CurrencyIsAdded()
        {
            var form = Show<Form>("toolStripMenuItemCurrency", "CurrencyListForm");
            Control<TextBox>(form, "textBoxCurrencyInternational").Text = "EUR";
            Control<TextBox>(form, "textBoxCurrencyName").Text = "Euro";
            Press(form, "buttonSaveNew");
            Assert.True(1 == Count("SELECT COUNT(*) FROM Currency WHERE International = 'EUR'"), string.Join(" | ", MainWindow.Messages));
            // Back on the main window, its currency lists hold the new currency.
            Press(form, "buttonClose");
            window.Activate(window.Form);
            Assert.Contains("EUR", window.Find<ComboBox>("comboBoxPaymentCurrency").Items.Cast<object>().Select(o => o.ToString()));
        }

        // A VAT rate is added in the VAT form that the menu opens.
        [Fact]
        public void VatRateIsAdded()
        {
            var form = Show<Form>("toolStripMenuItemVat", "VatForm");
            Control<TextBox>(form, "textBoxText").Text = "Moms 12%";
            Control<TextBox>(form, "textBoxVat").Text = "12";
            Press(form, "buttonSaveNew");
            Assert.True(1 == Count("SELECT COUNT(*) FROM Vat WHERE Vat = 12"), string.Join(" | ", MainWindow.Messages));
        }

        // A new OCR profile is named and kept when the form closes.
        [Fact]
        public void OcrProfileIsSaved()
        {
            var form = Show<Form>("ToolStripMenuItemOcr", "OCRSettingsForm");
            Press(form, "buttonNew");
            Control<TextBox>(form, "textBoxName").Text = "Kund";
            Press(form, "buttonClose");
            Assert.True(1 == Count("SELECT COUNT(*) FROM OCRProfile WHERE Name = 'Kund'"), string.Join(" | ", MainWindow.Messages));
        }

        // A line of a made bill gets a new amount through the post form.
        [Fact]
        public void BillPostIsChanged()
        {
            ServiceOrder();
            MakeBills().Hide();
            window.Click("buttonBillSearch");
            Open("listViewBill");
            var post = Show<Ekonomi.ChangeBillPost>("buttonChangePost", "ChangeBillPostForm");
            Control<TextBox>(post, "textBoxAmount").Text = "5";
            Press(post, "buttonOK");
            window.Activate(window.Form);
            Assert.True(1 == Count("SELECT COUNT(*) FROM ServicePost WHERE Amount = 5"), string.Join(" | ", MainWindow.Messages));
        }

        // The advanced search of bills lists only the finalised one of two bills.
        [Fact]
        public void BillIsFoundByAdvancedSearch()
        {
            OverdueBill();
            window.Seed("Bill", "Active", true, "BillNumber", 1002, "CustomerID", window.Scalar("SELECT CustomerID FROM Bill"), "TermID", window.Scalar("SELECT TermID FROM Bill"), "TermDeliveryID", window.Scalar("SELECT TermDeliveryID FROM Bill"), "Currency", "SEK");
            Tab("tabControlMain", "tabPageMainBill", "tabControlBill", "tabPageBill");
            var search = Show<Ekonomi.BillSearch>("buttonBillAdvancedSearch", "BillSearchForm");
            search.checkBoxBilledYes.Checked = true;
            search.buttonSearch.PerformClick();
            Application.DoEvents();
            Assert.Equal("1001", window.Find<ListView>("listViewBill").Items.Cast<ListViewItem>().Single().Text);
        }

        // The advanced search of payments lists only the verified one of two payments.
        [Fact]
        public void PaymentIsFoundByAdvancedSearch()
        {
            long bill = OverdueBill();
            foreach (bool verified in new[] { true, false }) window.Seed("Payment", "Active", true, "BillID", bill, "Amount", verified ? 100.0 : 50.0, "Currency", "SEK", "OCR", "10016", "Finalised", verified);
            Tab("tabControlMain", "tabPagePayment", "tabControlPayment", "tabPagePaymentIn");
            var search = Show<Ekonomi.PaymentSearch>("buttonPaymentAdvancedSearch", "PaymentSearchForm");
            search.checkBoxVerifiedYes.Checked = true;
            search.buttonSearch.PerformClick();
            Application.DoEvents();
            Assert.True(1 == window.Find<ListView>("listViewPayment").Items.Count, string.Join(" | ", MainWindow.Messages));
        }

        // A loaded bill is marked paid and saved; the question to add a payment is answered Yes, and the payment form's OK records it.
        [Fact]
        public void PaymentIsAddedWhenBillIsMarkedPaid()
        {
            ServiceOrder();
            MakeBills().Hide();
            long bill = Convert.ToInt64(window.Scalar("SELECT BillID FROM Bill"));
            window.Click("buttonBillSearch");
            Open("listViewBill");
            window.Answer = DialogResult.Yes;
            window.Find<CheckBox>("checkBoxBillPaid").Checked = true;
            window.Click("buttonBillSaveChanges");
            var add = window.Find<Ekonomi.AddPayment>("AddPaymentForm");
            Assert.True(add.Visible, string.Join(" | ", MainWindow.Messages));
            window.Activate(add);
            add.buttonOK.PerformClick();
            Application.DoEvents();
            Assert.True(1 == Count("SELECT COUNT(*) FROM Payment WHERE Amount = 250 AND BillID = " + bill), string.Join(" | ", MainWindow.Messages));
        }

        // A billed bill whose payment term is no longer active is terminated and the credit question answered Yes: the save
        // stops at the term, so nothing is credited.
        [Fact]
        public void BillWithoutActiveTermIsNotCreditedOnTerminate()
        {
            long order = ServiceOrder();
            long bill = window.Seed("Bill", "Active", true, "BillNumber", 1, "CustomerID", window.Scalar("SELECT CustomerID FROM Customer"), "TermID", window.Scalar("SELECT TermID FROM Term"), "TermDeliveryID", window.Scalar("SELECT TermDeliveryID FROM TermDelivery"), "Currency", "SEK", "Billed", true);
            window.Seed("ServicePost", "Active", true, "BillID", bill, "OrderServiceID", order, "TemplateServiceID", window.Scalar("SELECT TemplateServiceID FROM TemplateService"), "Amount", 2.0, "Price", 100.0);
            window.Scalar("UPDATE Term SET Active = 0");
            Tab("tabControlMain", "tabPageMainBill", "tabControlBill", "tabPageBill");
            window.Click("buttonBillSearch");
            Open("listViewBill");
            window.Answer = DialogResult.Yes;
            window.Find<CheckBox>("checkBoxBillTerminated").Checked = true;
            window.Click("buttonBillSaveChanges");
            Assert.True(0 == Count("SELECT COUNT(*) FROM CreditBill"), string.Join(" | ", MainWindow.Messages));
        }

        // A bill saved while its payment term is no longer active is refused with a message, and the wait cursor ends.
        [Fact]
        public void BillSaveRefusedForItsTermEndsTheWaitCursor()
        {
            OverdueBill();
            window.Scalar("UPDATE Term SET Active = 0");
            Tab("tabControlMain", "tabPageMainBill", "tabControlBill", "tabPageBill");
            window.Click("buttonBillSearch");
            Open("listViewBill");
            MainWindow.Fire(window.Find<Button>("buttonBillSaveChanges"));
            Assert.NotSame(Cursors.WaitCursor, window.Form.Cursor);
        }

        // Service templates are read from a file of number, name, unit and price, the columns mapped to the fields, and imported.
        [Fact]
        public void TemplatesAreImportedFromFile()
        {
            window.Seed("Vat", "Active", true, "Text", "Moms 25%", "Vat", 25.0);
            var form = Show<Form>("ToolStripMenuItemImportTemplateService", "ImportFromFileForm");
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".csv");
            File.WriteAllLines(file, new[] { "501;Skruv;st;100", "502;Mutter;st;50" });
            // The open button asks for the file in a file dialog; the test hands its file to what the button calls after it.
            form.GetType().GetMethod("ReadFileIntoListView", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { file, true });
            string[] fields = { "*Artikelnummer", "*Artikelnamn", "Enhet", "Pris 1" };
            for (int i = 0; i < fields.Length; i++)
            {
                // Each box is chosen as a user chooses it, which is what the form checks its buttons on.
                foreach (var choice in new[] { Tuple.Create("comboBoxColumn", (i + 1).ToString()), Tuple.Create("comboBoxData", fields[i]) })
                {
                    var box = Control<ComboBox>(form, choice.Item1);
                    box.SelectedItem = choice.Item2;
                    typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { EventArgs.Empty });
                }
                Press(form, "buttonAdd");
            }
            Press(form, "buttonImport");
            Assert.True(2 == Count("SELECT COUNT(*) FROM TemplateService WHERE Unit = 'st'"), string.Join(" | ", MainWindow.Messages));
            Assert.Equal("Mutter", window.Scalar("SELECT Name FROM TemplateService WHERE Number = 502"));
        }

        // A payment of the payment list is loaded and its payer shows in the payment information form.
        [Fact]
        public void PaymentInfoShowsThePayer()
        {
            window.Seed("Payment", "Active", true, "BillID", OverdueBill(), "Amount", 250.0, "Currency", "SEK", "OCR", "10016", "Name1", "Bertil AB", "City", "Lund");
            Tab("tabControlMain", "tabPagePayment", "tabControlPayment", "tabPagePaymentIn");
            window.Click("buttonPaymentSearch");
            Open("listViewPayment");
            var info = Show<Form>("buttonPaymentInfo", "PaymentInfoForm");
            Assert.Equal("Bertil AB", Control<TextBox>(info, "textBoxName1").Text);
            Assert.Equal("Lund", Control<TextBox>(info, "textBoxCity").Text);
        }

        // The chart of accounts' import reads an SIE file's accounts (code page 437, as SIE files are written); one is chosen and imported.
        [Fact]
        public void AccountIsImportedFromSieFile()
        {
            var accounts = Show<Form>("ToolStripMenuItemAccounts", "AccountsForm");
            Press(accounts, "buttonImport");
            var import = (Form)accounts.GetType().GetField("AccountsImportForm").GetValue(accounts);
            Assert.True(import.Visible, string.Join(" | ", MainWindow.Messages));
            window.Activate(import);
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".se");
            File.WriteAllLines(file, new[] { "#FLAGGA 0", "#KONTO 1910 \"Kassa\"", "#KTYP 1910 T", "#KONTO 3010 \"Försäljning tjänster\"" }, System.Text.Encoding.GetEncoding(437));
            // The open button asks for the file in a file dialog; the test hands its file to what the button calls after it.
            import.GetType().GetMethod("ImportFromFile", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(import, new object[] { file });
            Activate(Control<ListView>(import, "listViewNotImport"), 1);
            Press(import, "buttonStartImport");
            Assert.Equal("Försäljning tjänster", window.Scalar("SELECT Name FROM VerificationAccount WHERE Number = 3010"));
            Assert.Equal(1, Count("SELECT COUNT(*) FROM VerificationAccount"));
        }

        // An import profile names a file and the columns' fields; the profile's import now reads the file into service templates.
        [Fact]
        public void TemplatesAreImportedByProfile()
        {
            window.Seed("Vat", "Active", true, "Text", "Moms 25%", "Vat", 25.0);
            var import = Show<Form>("ToolStripMenuItemImportTemplateService", "ImportFromFileForm");
            Press(import, "buttonProfiles");
            var profiles = (Form)import.GetType().GetField("ImportProfilesForm").GetValue(import);
            Assert.True(profiles.Visible, string.Join(" | ", MainWindow.Messages));
            window.Activate(profiles);
            Press(profiles, "buttonProfileNew");
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".csv");
            File.WriteAllLines(file, new[] { "601;Spik" });
            Control<RadioButton>(profiles, "radioButtonFromFile").Checked = true;
            Control<RadioButton>(profiles, "radioButtonSourceFile").Checked = true;
            Control<TextBox>(profiles, "textBoxSource").Text = file;
            foreach (var field in new[] { "1*Artikelnummer", "2*Artikelnamn" })
            {
                Control<ComboBox>(profiles, "comboBoxColumn").Text = field.Substring(0, 1);
                Control<ComboBox>(profiles, "comboBoxData").Text = field.Substring(1);
                Press(profiles, "buttonAdd");
            }
            Press(profiles, "buttonDoImport");
            Assert.True("Spik" == (string)window.Scalar("SELECT Name FROM TemplateService WHERE Number = 601"), string.Join(" | ", MainWindow.Messages));
        }

        // An OCR profile of the customer number with a check digit, for the customer's company and SEK, gives the bill its OCR.
        [Fact]
        public void BillGetsOcrOfProfile()
        {
            ServiceOrder();
            window.Scalar("UPDATE Customer SET CompanyID = @c", "@c", window.Seed("Company", "Active", true, "Name", "Bolaget"));
            // The currency is chosen from the main window's currencies, which it reads again when the currency form closes.
            window.Seed("Currency", "Active", true, "International", "SEK", "Name", "Krona");
            Press(Show<Form>("toolStripMenuItemCurrency", "CurrencyListForm"), "buttonClose");
            window.Activate(window.Form);
            var form = Show<Form>("ToolStripMenuItemOcr", "OCRSettingsForm");
            Press(form, "buttonNew");
            Control<TextBox>(form, "textBoxName").Text = "Kund";
            Control<CheckBox>(form, "checkBoxCustomerNumber").Checked = true;
            Control<CheckBox>(form, "checkBoxCheckModulus").Checked = true;
            Control<ComboBox>(form, "comboBoxCompany").Text = "Bolaget";
            Press(form, "buttonCompany");
            Control<ComboBox>(form, "comboBoxCurrency").Text = "SEK";
            Press(form, "buttonCurrency");
            Press(form, "buttonClose");
            MakeBills();
            // 1001 and its modulus 10 check digit: 1·2 + 0 + 0·2 + 1 = 3, so 7.
            Assert.Equal("10017", window.Scalar("SELECT OCR FROM Bill"));
        }

        // The bill form's exceptions: a rule is added and kept in the forms' folder, where billing reads it.
        [Fact]
        public void BillExceptionIsSaved()
        {
            Tab("tabControlMain", "tabPageMainBill", "tabControlBill", "tabPageBill");
            var bill = Show<Ekonomi.Bill>("buttonBill", "BillForm");
            Control<CheckBox>(bill, "checkBoxBill").Checked = true;
            Press(bill, "buttonBillException");
            var rules = bill.BillExceptionForm;
            Assert.True(rules.Visible, string.Join(" | ", MainWindow.Messages));
            window.Activate(rules);
            Press(rules, "buttonAdd");
            Assert.Single(Control<ListView>(rules, "listViewBillException").Items);
            Press(rules, "buttonOK");
            using (var reader = new BinaryReader(File.OpenRead(MainWindow.Directory + "Form/BillException.frm")))
                Assert.Equal(new[] { "BillException", "1" }, new[] { reader.ReadString(), reader.ReadString() });
        }

        // A loaded bill is copied through the divide form in copy mode: a second bill with the same line.
        [Fact]
        public void BillIsCopied()
        {
            ServiceOrder();
            MakeBills().Hide();
            window.Click("buttonBillSearch");
            Open("listViewBill");
            Press(Show<Ekonomi.BillDivide>("buttonBillCopy", "BillDivideForm"), "buttonCreate");
            Assert.True(2 == Count("SELECT COUNT(*) FROM Bill"), string.Join(" | ", MainWindow.Messages));
            Assert.Equal(2, Count("SELECT COUNT(*) FROM ServicePost WHERE Amount = 2"));
        }

        // A copied bill's fee line keeps its bill date (the copy was dated 1900-01-01).
        [Fact]
        public void BillIsCopiedWithItsFeeDate()
        {
            ServiceOrder();
            MakeBills().Hide();
            long bill = Count("SELECT BillID FROM Bill"), template = window.Seed("TemplateFee", "Active", true, "Number", 5, "Name", "Avgift", "Price", 100.0, "Currency", "SEK");
            long order = window.Seed("OrderFee", "Active", true, "CustomerID", window.Scalar("SELECT CustomerID FROM Bill"), "TemplateFeeID", template, "OrderNumber", 2, "Price", 100.0);
            window.Seed("FeePost", "Active", true, "BillID", bill, "BillRemindID", -1, "OrderFeeID", order, "TemplateFeeID", template, "Number", 9, "Price", 100.0, "Description", "Avgift", "BillDate", new DateTime(2024, 3, 15));
            window.Click("buttonBillSearch");
            Open("listViewBill");
            Press(Show<Ekonomi.BillDivide>("buttonBillCopy", "BillDivideForm"), "buttonCreate");
            Assert.Equal(new DateTime(2024, 3, 15), Convert.ToDateTime(window.Scalar("SELECT BillDate FROM FeePost WHERE BillID <> @id", "@id", bill)));
        }

        // The loaded bill's payments button lists only that bill's payments, on the payment tab.
        [Fact]
        public void BillPaymentsAreListed()
        {
            long bill = OverdueBill();
            long other = window.Seed("Bill", "Active", true, "BillNumber", 1002, "OCR", "10024", "CustomerID", window.Scalar("SELECT CustomerID FROM Bill"), "TermID", window.Scalar("SELECT TermID FROM Bill"), "TermDeliveryID", window.Scalar("SELECT TermDeliveryID FROM Bill"), "Billed", true, "Currency", "SEK");
            foreach (long id in new[] { bill, other }) window.Seed("Payment", "Active", true, "BillID", id, "Amount", 100.0, "Currency", "SEK");
            Tab("tabControlMain", "tabPageMainBill", "tabControlBill", "tabPageBill");
            window.Click("buttonBillSearch");
            Open("listViewBill");
            window.Click("buttonBillPayments");
            Assert.Same(window.Find<TabPage>("tabPagePayment"), window.Find<TabControl>("tabControlMain").SelectedTab);
            Assert.True(1 == window.Find<ListView>("listViewPayment").Items.Count, string.Join(" | ", MainWindow.Messages));
        }

        // An unbilled bill without lines is deleted once the question is answered Yes.
        [Fact]
        public void EmptyBillIsDeleted()
        {
            OverdueBill();
            window.Scalar("UPDATE Bill SET Billed = 0");
            Tab("tabControlMain", "tabPageMainBill", "tabControlBill", "tabPageBill");
            window.Click("buttonBillSearch");
            Open("listViewBill");
            window.Answer = DialogResult.Yes;
            window.Click("buttonBillDelete");
            Assert.True(0 == Count("SELECT COUNT(*) FROM Bill WHERE Active = 1"), string.Join(" | ", MainWindow.Messages));
        }

        // A loaded reminder of the reminder list is deleted once the question is answered Yes.
        [Fact]
        public void ReminderIsDeleted()
        {
            window.Seed("BillRemind", "Active", true, "BillID", OverdueBill(), "Number", 1);
            Tab("tabControlMain", "tabPageMainBill", "tabControlBill", "tabPageBillRemind");
            window.Click("buttonBillRemindSearch");
            Open("listViewBillRemind");
            window.Answer = DialogResult.Yes;
            window.Click("buttonBillRemindDelete");
            Assert.True(0 == Count("SELECT COUNT(*) FROM BillRemind WHERE Active = 1"), string.Join(" | ", MainWindow.Messages));
        }

        // A user without the right to delete bills finds the delete button of a loaded reminder disabled.
        [Fact]
        public void ReminderIsNotDeletedWithoutTheRight()
        {
            window.Seed("BillRemind", "Active", true, "BillID", OverdueBill(), "Number", 1);
            object user = window.Find<object>("loggedInUser");
            user.GetType().GetField("BillDelete").SetValue(user, Enum.ToObject(user.GetType().GetField("BillDelete").FieldType, 0));
            Tab("tabControlMain", "tabPageMainBill", "tabControlBill", "tabPageBillRemind");
            window.Click("buttonBillRemindSearch");
            Open("listViewBillRemind");
            Assert.False(window.Find<Button>("buttonBillRemindDelete").Enabled);
        }

        // A loaded bill's, reminder's and credit bill's comment shows in the comments form its comment button opens; and a new one is saved.
        [Fact]
        public void BillReminderAndCreditBillCommentsAreChanged()
        {
            long bill = OverdueBill();
            window.Scalar("UPDATE Bill SET Comment = 'Gammal'");
            window.Seed("BillRemind", "Active", true, "BillID", bill, "Number", 1, "Comment", "Gammal");
            window.Seed("CreditBill", "Active", true, "BillNumber", 1, "CustomerID", window.Scalar("SELECT CustomerID FROM Bill"), "Currency", "SEK", "Comment", "Gammal");
            foreach (var table in new[] { "Bill", "BillRemind", "CreditBill" })
            {
                Tab("tabControlMain", "tabPageMainBill", "tabControlBill", table == "Bill" ? "tabPageBill" : "tabPage" + table);
                window.Click("button" + table + "Search");
                Open("listView" + table);
                var form = Show<Form>("button" + table + "Comment", "CommentsForm");
                var box = Control<TextBox>(form, "textBoxComment");
                Assert.Equal("Gammal", box.Text);
                box.Focus();
                box.Text = "Ny " + table;
                Press(form, "buttonSave");
                window.Activate(window.Form);
                Assert.True("Ny " + table == (string)window.Scalar("SELECT Comment FROM " + table), string.Join(" | ", MainWindow.Messages));
            }
        }

        // The made bill of a service order, credited whole through the credit form, and the credit bill loaded from its list.
        void CreditBillLoaded()
        {
            ServiceOrder();
            MakeBills().Hide();
            window.Scalar("UPDATE Bill SET Billed = 1");
            window.Click("buttonBillSearch");
            Open("listViewBill");
            window.Click("buttonBillCredit");
            var credit = window.Find<Ekonomi.BillCredit>("BillCreditForm");
            credit.radioButtonAll.Focus();
            credit.radioButtonAll.Checked = true;
            credit.buttonOK.PerformClick();
            Application.DoEvents();
            Tab("tabControlBill", "tabPageCreditBill");
            window.Click("buttonCreditBillSearch");
            Open("listViewCreditBill");
        }

        // A loaded credit bill is marked terminated and saved; its bill button lists the credited bill, its customer button loads the customer.
        [Fact]
        public void CreditBillIsChangedAndItsBillAndCustomerShown()
        {
            CreditBillLoaded();
            var terminated = window.Find<CheckBox>("checkBoxCreditBillTerminated");
            terminated.Focus();
            terminated.Checked = true;
            window.Click("buttonCreditBillSaveChanges");
            Assert.True(1 == Count("SELECT COUNT(*) FROM CreditBill WHERE Terminated = 1"), string.Join(" | ", MainWindow.Messages));
            window.Find<ListView>("listViewBill").Items.Clear();
            window.Click("buttonCreditBill");
            Assert.Same(window.Find<TabPage>("tabPageBill"), window.Find<TabControl>("tabControlBill").SelectedTab);
            Assert.Single(window.Find<ListView>("listViewBill").Items);
            Tab("tabControlBill", "tabPageCreditBill");
            window.Click("buttonCreditBillCustomer");
            Assert.Equal("Anna AB", window.Find<ComboBox>("comboBoxCustomerName").Text);
        }

        // The loaded credit bill is not deleted while it has lines; its only line is deleted once asked, and then the credit bill.
        [Fact]
        public void CreditBillPostAndCreditBillAreDeleted()
        {
            CreditBillLoaded();
            window.Answer = DialogResult.Yes;
            // While it has lines, the credit bill is not deleted.
            window.Click("buttonCreditBillDelete");
            Assert.Equal(1, Count("SELECT COUNT(*) FROM CreditBill WHERE Active = 1"));
            window.Click("buttonCreditBillDeletePost");
            Assert.True(0 == Count("SELECT COUNT(*) FROM CreditServicePost WHERE Active = 1"), string.Join(" | ", MainWindow.Messages));
            window.Click("buttonCreditBillDelete");
            Assert.True(0 == Count("SELECT COUNT(*) FROM CreditBill WHERE Active = 1"), string.Join(" | ", MainWindow.Messages));
        }

        // The credit bill tab's advanced search lists only the finalised one of two credit bills.
        [Fact]
        public void CreditBillIsFoundByAdvancedSearch()
        {
            long customer = window.Seed("Customer", "Active", true, "CustomerNumber", 1002, "Name", "Bertil AB");
            foreach (bool billed in new[] { true, false }) window.Seed("CreditBill", "Active", true, "BillNumber", billed ? 1 : 2, "CustomerID", customer, "Currency", "SEK", "Billed", billed);
            Tab("tabControlMain", "tabPageMainBill", "tabControlBill", "tabPageCreditBill");
            var search = Show<Ekonomi.BillSearch>("buttonCreditBillAdvancedSearch", "BillSearchForm");
            search.checkBoxBilledYes.Checked = true;
            search.buttonSearch.PerformClick();
            Application.DoEvents();
            Assert.True("1" == window.Find<ListView>("listViewCreditBill").Items.Cast<ListViewItem>().Single().Text, string.Join(" | ", MainWindow.Messages));
        }

        // A credit bill's number is not changed to another credit bill's: the save tells so and keeps its number.
        [Fact]
        public void CreditBillKeepsItsNumberWhenTheNewOneIsTaken()
        {
            long customer = window.Seed("Customer", "Active", true, "CustomerNumber", 1002, "Name", "Bertil AB");
            foreach (int billNumber in new[] { 1, 2 }) window.Seed("CreditBill", "Active", true, "BillNumber", billNumber, "CustomerID", customer, "Currency", "SEK");
            Tab("tabControlMain", "tabPageMainBill", "tabControlBill", "tabPageCreditBill");
            window.Click("buttonCreditBillSearch");
            var list = window.Find<ListView>("listViewCreditBill");
            Activate(list, list.Items.Cast<ListViewItem>().ToList().FindIndex(item => item.Text == "2"));
            var number = window.Find<TextBox>("textBoxCreditBillNumber");
            number.Focus();
            number.Text = "1";
            window.Click("buttonCreditBillSaveChanges");
            Assert.Single(MainWindow.Messages);
            Assert.Equal(1, Count("SELECT COUNT(*) FROM CreditBill WHERE BillNumber = 2"));
        }
    }
}
