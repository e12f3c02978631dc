using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.BillsAndPayments
{
    // Bill, payment, currency, VAT, OCR and import jobs that the other tests leave, from the program's start.
    public class BillAndPaymentJobTests : IDisposable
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

        long Count(string sql) => Convert.ToInt64(window.Scalar(sql));

        // The first column of a list of the main window, row by row.
        string Texts(string listView) => string.Join(",", window.Find<ListView>(listView).Items.Cast<ListViewItem>().Select(i => i.Text));

        // A value as the job left it, with the messages the window showed on the way.
        void Is(string expected, object actual) => Assert.True(expected == Convert.ToString(actual), expected + " != " + actual + "; " + Said);

        string Said => string.Join(" | ", MainWindow.Messages);

        // A billed, unpaid bill of 250 SEK with OCR 10016 for a new customer, due a month ago.
        long OverdueBill()
        {
            long term = window.Seed("Term", "Active", true, "Days", 10, "Text", "10 dagar"), delivery = window.Seed("TermDelivery", "Active", true, "Text", "Post");
            long customer = window.Seed("Customer", "Active", true, "CustomerNumber", 1002, "Name", "Bertil AB", "BillDate", DateTime.Today, "TermID", term, "TermDeliveryID", delivery);
            return window.Seed("Bill", "Active", true, "BillNumber", 1001, "OCR", "10016", "CustomerID", customer, "TermID", term, "TermDeliveryID", delivery, "Billed", true, "Currency", "SEK", "TotalAmount", 250.0,
                "BillDate", DateTime.Today.AddDays(-40), "DueDate", DateTime.Today.AddDays(-30), "PayDate", DateTime.Today.AddDays(-40));
        }

        // Brings a tab forward as a click on it does; pairs of tab control and tab page.
        void Tab(params string[] names)
        {
            for (int i = 0; i < names.Length; i += 2) window.Find<TabControl>(names[i]).SelectedTab = window.Find<TabPage>(names[i + 1]);
            Application.DoEvents();
        }

        // Double-clicks the first row of a list.
        static void Open(ListView list)
        {
            Assert.True(list.Items.Count > 0, list.Name + " is empty; " + string.Join(" | ", MainWindow.Messages));
            list.Items[0].Selected = true;
            typeof(ListView).GetMethod("OnItemActivate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { EventArgs.Empty });
            Application.DoEvents();
        }

        static T Control<T>(Form form, string name) where T : Control => form.Controls.Find(name, true).FirstOrDefault() as T ?? (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(form);

        static void Press(Form form, string name)
        {
            Control<Button>(form, name).PerformClick();
            Application.DoEvents();
        }

        // Types into a box as a user does: focus first, so that its change marks the record changed.
        static void Type(Control box, string text)
        {
            box.Focus();
            box.Text = text;
            Application.DoEvents();
        }

        // A loaded payment gets a new amount through Save Changes (with its history row), then is deleted once asked; an accounted one is not.
        [Fact]
        public void PaymentIsChangedAndDeleted()
        {
            window.Seed("Payment", "Active", true, "BillID", OverdueBill(), "Amount", 250.0, "Currency", "SEK", "OCR", "10016");
            Tab("tabControlMain", "tabPagePayment", "tabControlPayment", "tabPagePaymentIn");
            window.Click("buttonPaymentSearch");
            Open(window.Find<ListView>("listViewPayment"));
            Type(window.Find<TextBox>("textBoxPaymentAmount"), "300");
            Assert.True(window.Find<Button>("buttonPaymentSaveChanges").Enabled, "save changes off; " + window.Find<TextBox>("textBoxPaymentAmount").Text);
            window.Click("buttonPaymentSaveChanges");
            Is("300", window.Scalar("SELECT Amount FROM Payment"));
            Assert.Equal(1, Count("SELECT COUNT(*) FROM HistoryFloat WHERE ColumnName = 'Amount'"));
            window.Answer = DialogResult.Yes;
            window.Click("buttonPaymentDelete");
            Assert.True(0 == Count("SELECT COUNT(*) FROM Payment WHERE Active = 1"), Said);
            Assert.Empty(window.Find<ListView>("listViewPayment").Items);
            // An accounted payment loaded after it can't be deleted.
            window.Seed("Payment", "Active", true, "BillID", window.Scalar("SELECT BillID FROM Bill"), "Amount", 100.0, "Currency", "SEK", "Accounted", true);
            window.Click("buttonPaymentSearch");
            Open(window.Find<ListView>("listViewPayment"));
            Assert.False(window.Find<Button>("buttonPaymentDelete").Enabled);
        }
    
        // A loaded reminder gets a new number through Save Changes; its bill button loads its bill, whose reminder
        // button lists it again; the bill's customer button loads the customer, whose bill button lists the bill.
        [Fact]
        public void ReminderIsChangedAndItsBillAndCustomerShown()
        {
            window.Seed("BillRemind", "Active", true, "BillID", OverdueBill(), "Number", 1);
            Tab("tabControlMain", "tabPageMainBill", "tabControlBill", "tabPageBillRemind");
            window.Click("buttonBillRemindSearch");
            Open(window.Find<ListView>("listViewBillRemind"));
            Type(window.Find<TextBox>("textBoxBillRemindNumber"), "5");
            window.Click("buttonBillRemindSaveChanges");
            Is("5", window.Scalar("SELECT Number FROM BillRemind"));
            // The history keeps the old number under the reminder's own column, without a SQL error on the way.
            Is("1", window.Scalar("SELECT Value FROM HistoryInt WHERE ColumnName = 'Number'"));
            Assert.Empty(MainWindow.Messages);
            window.Click("buttonBillRemindBill");
            Assert.Same(window.Find<TabPage>("tabPageBill"), window.Find<TabControl>("tabControlBill").SelectedTab);
            Assert.Equal("1001", window.Find<TextBox>("textBoxBillCustomerBillNumber").Text);
            window.Find<ListView>("listViewBillRemind").Items.Clear();
            window.Click("buttonBillRemind");
            Is("5", Texts("listViewBillRemind"));
            Tab("tabControlBill", "tabPageBill");
            window.Click("buttonBillLoadCustomer");
            Is("Bertil AB", window.Find<ComboBox>("comboBoxCustomerName").Text);
            window.Find<ListView>("listViewBill").Items.Clear();
            window.Click("buttonCustomerBill");
            Assert.Same(window.Find<TabPage>("tabPageMainBill"), window.Find<TabControl>("tabControlMain").SelectedTab);
            Is("1001", Texts("listViewBill"));
        }

        // The advanced search by due dates and customer text lists only the overdue bill of the named customer.
        [Fact]
        public void BillIsFoundByDueDateAndCustomer()
        {
            OverdueBill();
            object term = window.Scalar("SELECT TermID FROM Bill"), delivery = window.Scalar("SELECT TermDeliveryID FROM Bill");
            long other = window.Seed("Customer", "Active", true, "CustomerNumber", 1003, "Name", "Cesar AB", "BillDate", DateTime.Today);
            window.Seed("Bill", "Active", true, "BillNumber", 1002, "CustomerID", other, "TermID", term, "TermDeliveryID", delivery, "Currency", "SEK", "DueDate", DateTime.Today.AddDays(-30));
            window.Seed("Bill", "Active", true, "BillNumber", 1003, "CustomerID", window.Scalar("SELECT CustomerID FROM Customer WHERE CustomerNumber = 1002"), "TermID", term, "TermDeliveryID", delivery, "Currency", "SEK", "DueDate", DateTime.Today);
            Tab("tabControlMain", "tabPageMainBill", "tabControlBill", "tabPageBill");
            window.Click("buttonBillAdvancedSearch");
            var search = window.Find<Ekonomi.BillSearch>("BillSearchForm");
            window.Activate(search);
            search.checkBoxDue.Checked = true;
            search.dateTimePickerDueFrom.Value = DateTime.Today.AddDays(-35);
            search.dateTimePickerDueTo.Value = DateTime.Today.AddDays(-25);
            search.textBoxCustomer.Text = "Bertil";
            search.buttonSearch.PerformClick();
            Application.DoEvents();
            Is("1001", Texts("listViewBill"));
        }

        // Reads a payment file as the payment tab's import button does after its file dialog; the result text.
        string ReadPaymentFile(string extension, string text)
        {
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "payments-" + Guid.NewGuid().ToString("N") + extension);
            System.IO.File.WriteAllText(file, text);
            Tab("tabControlMain", "tabPagePayment", "tabControlPayment", "tabPagePaymentImport");
            return (string)typeof(Ekonomi.Form1).GetMethod("ReadOcrFile", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window.Form, new object[] { file });
        }

        // A bank's camt.054 notification (XML) of one payment of 250 SEK with the bill's OCR is read and linked to the bill.
        [Fact]
        public void CamtFileIsReadAndPaymentLinkedToBill()
        {
            long bill = OverdueBill();
            string today = DateTime.Today.ToString("yyyy-MM-dd");
            string result = ReadPaymentFile(".xml", "<?xml version=\"1.0\"?><Document xmlns=\"urn:iso:std:iso:20022:tech:xsd:camt.054.001.02\"><BkToCstmrDbtCdtNtfctn>" +
                "<GrpHdr><MsgId>M1</MsgId><CreDtTm>" + today + "T10:00:00</CreDtTm></GrpHdr>" +
                "<Ntfctn><Acct><Id><IBAN>SE4550000000058398257466</IBAN></Id></Acct><Ntry><ValDt><Dt>" + today + "</Dt></ValDt>" +
                "<NtryDtls><TxDtls><AmtDtls><TxAmt><Amt Ccy=\"SEK\">250</Amt></TxAmt></AmtDtls><RltdPties><Dbtr><Nm>Bertil AB</Nm></Dbtr></RltdPties>" +
                "<RmtInf><Strd><CdtrRefInf><Ref>10016</Ref></CdtrRefInf></Strd></RmtInf></TxDtls></NtryDtls></Ntry></Ntfctn></BkToCstmrDbtCdtNtfctn></Document>");
            Assert.True(1 == Count("SELECT COUNT(*) FROM Payment WHERE Amount = 250 AND BillID = " + bill), result + " | " + Said);
            Is("Bertil AB", window.Scalar("SELECT Name1 FROM Payment"));
        }

        // A Total-IN file of one payment of 250.00 SEK with the bill's OCR and the payer's name, the fields at the columns the reader takes, is read and linked to the bill.
        [Fact]
        public void TotalInFileIsReadAndPaymentLinkedToBill()
        {
            long bill = OverdueBill();
            string today = DateTime.Today.ToString("yyyyMMdd");
            string result = ReadPaymentFile(".txt", string.Join("\r\n", new[]
            {
                "00" + "000000000001" + today + "101500" + new string(' ', 11) + "TOTALIN   ",
                "10" + "99123456".PadLeft(36, '0') + "SEK",
                "20" + "10016".PadRight(35) + "25000".PadLeft(15, '0') + "00000000000000001" + "12345678",
                "50" + "Bertil AB".PadRight(35) + new string(' ', 35),
                "90" + "00000001" + "25000".PadLeft(17, '0') + today,
                "99",
            }) + "\r\n");
            Assert.True(1 == Count("SELECT COUNT(*) FROM Payment WHERE Amount = 250 AND Currency = 'SEK' AND BillID = " + bill), result + " | " + Said);
            Is("Bertil AB", window.Scalar("SELECT Name1 FROM Payment"));
        }

        // An OCR profile for the company Bolaget (the seeded customers' company) and SEK, its rules set by the given step, kept as the form closes.
        void OcrProfile(Action<Form> rules)
        {
            window.Scalar("UPDATE Customer SET CompanyID = @c", "@c", window.Seed("Company", "Active", true, "Name", "Bolaget"));
            window.Seed("Currency", "Active", true, "International", "SEK", "Name", "Krona");
            window.Click("toolStripMenuItemCurrency");
            Press(window.Find<Form>("CurrencyListForm"), "buttonClose");
            window.Activate(window.Form);
            window.Click("ToolStripMenuItemOcr");
            var form = window.Find<Form>("OCRSettingsForm");
            window.Activate(form);
            Press(form, "buttonNew");
            Control<TextBox>(form, "textBoxName").Text = "Kund";
            rules(form);
            Control<ComboBox>(form, "comboBoxCompany").Text = "Bolaget";
            Press(form, "buttonCompany");
            Control<ComboBox>(form, "comboBoxCurrency").Text = "SEK";
            Press(form, "buttonCurrency");
            Press(form, "buttonClose");
            window.Activate(window.Form);
        }

        // Loads the bill of the bill tab's list and presses its OCR button; the OCR it shows.
        string NewOcrOfLoadedBill()
        {
            Tab("tabControlMain", "tabPageMainBill", "tabControlBill", "tabPageBill");
            window.Click("buttonBillSearch");
            Open(window.Find<ListView>("listViewBill"));
            window.Click("buttonBillOCR");
            return window.Find<TextBox>("textBoxBillCustomerOCR").Text;
        }

        // The bill tab's OCR button gives the loaded bill the OCR of the profile for its customer's company and currency.
        [Fact]
        public void LoadedBillGetsOcrFromItsButton()
        {
            OverdueBill();
            OcrProfile(form =>
            {
                Control<CheckBox>(form, "checkBoxCustomerNumber").Checked = true;
                Control<CheckBox>(form, "checkBoxCheckModulus").Checked = true;
            });
            // 1002 and its modulus 10 check digit: 2·2 + 0 + 0·2 + 1 = 5, so 5.
            Is("10025", NewOcrOfLoadedBill());
        }

        // With a modulus 11 profile, a number whose check digit would be X gets its third digit from the end raised and the check digit of the new number.
        [Fact]
        public void LoadedBillGetsModulus11OcrWithoutX()
        {
            OverdueBill();
            window.Scalar("UPDATE Customer SET CustomerNumber = 1009");
            OcrProfile(form =>
            {
                Control<CheckBox>(form, "checkBoxCustomerNumber").Checked = true;
                Control<CheckBox>(form, "checkBoxCheckModulus").Checked = true;
                Control<ComboBox>(form, "comboBoxModulus").Text = "Modulus 11";
            });
            // 1009: 9·2 + 1·5 = 23, 11 - 23 mod 11 = 10, so X; 1109: 9·2 + 1·4 + 1·5 = 27, 11 - 27 mod 11 = 6.
            Is("11096", NewOcrOfLoadedBill());
        }

        // A profile of the organisation number cut to its last four digits (and an OCR of at least four) gives those four digits.
        [Fact]
        public void OcrOfOrganisationNumberIsCutToItsLength()
        {
            OverdueBill();
            window.Scalar("UPDATE Customer SET OrganisationNumber = '5566778899'");
            OcrProfile(form =>
            {
                Control<CheckBox>(form, "checkBoxOrganisationNumber").Checked = true;
                Control<CheckBox>(form, "checkBoxOrganisationNumberLength").Checked = true;
                Control<NumericUpDown>(form, "numericUpDownOrganisationNumberLength").Value = 4;
                Control<NumericUpDown>(form, "numericUpDownLengthMin").Value = 4;
            });
            Is("8899", NewOcrOfLoadedBill());
        }

        // A reminder's fee line gets a new price through the change post form that the reminder tab's button opens.
        [Fact]
        public void ReminderFeeIsChanged()
        {
            long remind = window.Seed("BillRemind", "Active", true, "BillID", OverdueBill(), "Number", 1);
            long customer = Convert.ToInt64(window.Scalar("SELECT CustomerID FROM Customer"));
            long template = window.Seed("TemplateFee", "Active", true, "Number", 20, "Name", "Avgift", "Price", 50.0, "Currency", "SEK");
            long order = window.Seed("OrderFee", "Active", true, "CustomerID", customer, "TemplateFeeID", template, "OrderNumber", 7, "Price", 50.0);
            window.Seed("FeePost", "Active", true, "BillID", -1, "BillRemindID", remind, "OrderFeeID", order, "TemplateFeeID", template, "Number", 1, "Price", 50.0, "Description", "Avgift");
            Tab("tabControlMain", "tabPageMainBill", "tabControlBill", "tabPageBillRemind");
            window.Click("buttonBillRemindSearch");
            Open(window.Find<ListView>("listViewBillRemind"));
            Assert.True(1 == window.Find<ListView>("listViewBillRemindFee").Items.Count, Said);
            window.Click("buttonBillRemindChangePost");
            var post = window.Find<Ekonomi.ChangeBillPost>("ChangeBillPostForm");
            Assert.True(post.Visible, Said);
            window.Activate(post);
            Type(Control<TextBox>(post, "textBoxPrice"), "60");
            Press(post, "buttonOK");
            Is("60", window.Scalar("SELECT Price FROM FeePost"));
        }

        // A service is added to an unbilled bill of the bill list through the add order form (behind the licence check of the list's menu).
        [Fact]
        public void ServiceIsAddedToBillFromTheList()
        {
            long bill = OverdueBill();
            window.Scalar("UPDATE Bill SET Billed = 0");
            long vat = window.Seed("Vat", "Active", true, "Text", "Moms 25%", "Vat", 25.0);
            window.Seed("TemplateService", "Active", true, "Number", 10, "Name", "Skruv", "Price1", 100.0, "Unit", "st", "Currency", "SEK", "VatID", vat);
            typeof(Ekonomi.Form1).GetMethod("TemplateServiceListUpdate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window.Form, null);
            Tab("tabControlMain", "tabPageMainBill", "tabControlBill", "tabPageBill");
            window.Click("buttonBillSearch");
            var list = window.Find<ListView>("listViewBill");
            typeof(Ekonomi.Form1).GetMethod("listViewBill_MouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window.Form, new object[] { list, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0) });
            list.Items[0].Selected = true;
            typeof(Ekonomi.Form1).GetMethod("ToolStripMenuItemAddOrderToBill_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window.Form, new object[] { null, EventArgs.Empty });
            var add = window.Find<Ekonomi.AddOrder>("AddOrderForm");
            Assert.True(add.Visible, "add order hidden; " + Said);
            window.Activate(add);
            add.comboBoxService.SelectedItem = "10 (Skruv)";
            typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(add.comboBoxService, new object[] { EventArgs.Empty });
            Press(add, "buttonOK");
            Assert.True(1 == Count("SELECT COUNT(*) FROM ServicePost WHERE BillID = " + bill), add.comboBoxService.Text + "; " + Said);
        }

        // A currency saved with its own format (no decimals, its abbreviation after the amount) shows it again when loaded.
        [Fact]
        public void CurrencyFormatIsSavedAndLoaded()
        {
            window.Click("toolStripMenuItemCurrency");
            var form = window.Find<Form>("CurrencyListForm");
            window.Activate(form);
            Control<TextBox>(form, "textBoxCurrencyInternational").Text = "NOK";
            Control<TextBox>(form, "textBoxCurrencyName").Text = "Krone";
            Control<TextBox>(form, "textBoxCurrencyAbbreviation").Text = "kr";
            Control<CheckBox>(form, "checkBoxCurrencyAbbreviation").Checked = true;
            Control<NumericUpDown>(form, "numericUpDownCurrencyDecimal").Value = 0;
            Control<RadioButton>(form, "radioButtonCurrencySuffix").Checked = true;
            Press(form, "buttonSaveNew");
            Assert.True(1 == Count("SELECT COUNT(*) FROM Currency WHERE Decimals = 0 AND UseAbbreviation = 1 AND Suffix = 1"), Said);
            Open(Control<ListView>(form, "listViewCurrency"));
            Assert.Equal(0, Control<NumericUpDown>(form, "numericUpDownCurrencyDecimal").Value);
            Assert.True(Control<CheckBox>(form, "checkBoxCurrencyAbbreviation").Checked);
            Assert.True(Control<RadioButton>(form, "radioButtonCurrencySuffix").Checked);
        }

        // An import profile's schedule shorter than five minutes is raised to five, with a message.
        [Fact]
        public void ImportScheduleIsAtLeastFiveMinutes()
        {
            window.Click("ToolStripMenuItemImportTemplateService");
            var import = window.Find<Form>("ImportFromFileForm");
            window.Activate(import);
            Press(import, "buttonProfiles");
            var profiles = (Form)import.GetType().GetField("ImportProfilesForm").GetValue(import);
            window.Activate(profiles);
            Press(profiles, "buttonProfileNew");
            var picker = Control<DateTimePicker>(profiles, "dateTimePickerScheduled");
            picker.Value = new DateTime(2018, 1, 1, 0, 2, 0);
            typeof(Control).GetMethod("OnLeave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(picker, new object[] { EventArgs.Empty });
            Assert.Equal(new TimeSpan(0, 5, 0), picker.Value.TimeOfDay);
            Assert.Single(MainWindow.Messages);
        }
    }
}
