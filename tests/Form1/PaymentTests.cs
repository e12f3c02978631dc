using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.Form1
{
    // Currencies, VAT rates and OCR profiles changed and deleted on the main window's forms, from the program's start.
    public class PaymentTests : IDisposable
    {
        MainWindow started;

        // The window starts in the test, never in the constructor (see SynchronizationContextReset). Searches list
        // at most the settings' maximum of results, which the shipped settings leave at 0: 100, as the Settings form sets it.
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

        // A billed, unpaid bill of 250 SEK with OCR 10016 for a new customer, due a month ago.
        long OverdueBill()
        {
            long customer = window.Seed("Customer", "Active", true, "CustomerNumber", 1002, "Name", "Bertil AB", "BillDate", DateTime.Today);
            return window.Seed("Bill", "Active", true, "BillNumber", 1001, "OCR", "10016", "CustomerID", customer, "TermID", window.Seed("Term", "Active", true, "Days", 10, "Text", "10 dagar"),
                "TermDeliveryID", window.Seed("TermDelivery", "Active", true, "Text", "Post"), "Billed", true, "Currency", "SEK", "TotalAmount", 250.0, "DueDate", DateTime.Today.AddDays(-30));
        }

        long Count(string sql) => Convert.ToInt64(window.Scalar(sql));

        static T Control<T>(Form form, string name) where T : Control => form.Controls.Find(name, true).FirstOrDefault() as T ?? (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(form);

        static void Press(Form form, string name)
        {
            Control<Button>(form, name).PerformClick();
            Application.DoEvents();
        }

        // Opens a form of the main window by its menu item, activated as a window manager does.
        Form Show(string click, string field)
        {
            window.Click(click);
            var form = window.Find<Form>(field);
            Assert.True(form.Visible, string.Join(" | ", MainWindow.Messages));
            window.Activate(form);
            return form;
        }

        // Double-clicks the first row of a form's list.
        static void Activate(Form form, string listView)
        {
            var list = Control<ListView>(form, listView);
            Assert.True(list.Items.Count > 0, listView + " is empty; " + string.Join(" | ", MainWindow.Messages));
            list.Items[0].Selected = true;
            typeof(ListView).GetMethod("OnItemActivate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { EventArgs.Empty });
            Application.DoEvents();
        }

        // A currency loaded from the list gets a new name, then is deleted once asked.
        [Fact]
        public void CurrencyIsChangedAndDeleted()
        {
            window.Seed("Currency", "Active", true, "International", "EUR", "Name", "Euro");
            var form = Show("toolStripMenuItemCurrency", "CurrencyListForm");
            Activate(form, "listViewCurrency");
            Control<TextBox>(form, "textBoxCurrencyName").Focus();
            Control<TextBox>(form, "textBoxCurrencyName").Text = "Euron";
            Press(form, "buttonSaveChanges");
            Assert.True(1 == Count("SELECT COUNT(*) FROM Currency WHERE Name = 'Euron'"), string.Join(" | ", MainWindow.Messages));
            Activate(form, "listViewCurrency");
            window.Answer = DialogResult.Yes;
            Press(form, "buttonDelete");
            Assert.True(0 == Count("SELECT COUNT(*) FROM Currency WHERE Active = 'True'"), string.Join(" | ", MainWindow.Messages));
        }

        // A new currency made the standard one takes that place from the currency that held it.
        [Fact]
        public void NewDefaultCurrencyReplacesTheOld()
        {
            window.Seed("Currency", "Active", true, "International", "EUR", "Name", "Euro", "DefaultCurrency", true);
            var form = Show("toolStripMenuItemCurrency", "CurrencyListForm");
            Control<TextBox>(form, "textBoxCurrencyInternational").Text = "SEK";
            Control<TextBox>(form, "textBoxCurrencyName").Text = "Krona";
            Control<CheckBox>(form, "checkBoxCurrencyDefault").Checked = true;
            Press(form, "buttonSaveNew");
            Assert.True("SEK" == (string)window.Scalar("SELECT International FROM Currency WHERE DefaultCurrency = 1"), string.Join(" | ", MainWindow.Messages));
            Assert.Equal(1, Count("SELECT COUNT(*) FROM Currency WHERE DefaultCurrency = 1"));
        }

        // A VAT rate loaded from the list gets a new rate, then is deleted once asked.
        [Fact]
        public void VatRateIsChangedAndDeleted()
        {
            window.Seed("Vat", "Active", true, "Text", "Moms 12%", "Vat", 12.0);
            var form = Show("toolStripMenuItemVat", "VatForm");
            Activate(form, "listViewVat");
            Control<TextBox>(form, "textBoxVat").Focus();
            Control<TextBox>(form, "textBoxVat").Text = "6";
            Press(form, "buttonSaveChanges");
            Assert.True(1 == Count("SELECT COUNT(*) FROM Vat WHERE Vat = 6"), string.Join(" | ", MainWindow.Messages));
            Activate(form, "listViewVat");
            window.Answer = DialogResult.Yes;
            Press(form, "buttonDelete");
            Assert.True(0 == Count("SELECT COUNT(*) FROM Vat WHERE Active = 'True'"), string.Join(" | ", MainWindow.Messages));
        }

        // A VAT rate keeps its sales and VAT accounts and its RUT mark, and shows them again when loaded from the list.
        [Fact]
        public void VatRateKeepsItsAccounts()
        {
            long sale = window.Seed("VerificationAccount", "Active", true, "Number", 3010, "Name", "Försäljning", "Type", 4);
            window.Seed("VerificationAccount", "Active", true, "Number", 2610, "Name", "Utgående moms", "Type", 2);
            // The main window reads the accounts again when the chart of accounts closes.
            Press(Show("ToolStripMenuItemAccounts", "AccountsForm"), "buttonClose");
            window.Activate(window.Form);
            var form = Show("toolStripMenuItemVat", "VatForm");
            Control<TextBox>(form, "textBoxText").Text = "Moms 25%";
            Control<TextBox>(form, "textBoxVat").Text = "25";
            Control<ComboBox>(form, "comboBoxAccountSale").SelectedItem = "3010";
            Control<ComboBox>(form, "comboBoxAccountVat").SelectedItem = "2610";
            Control<CheckBox>(form, "checkBoxRut").Checked = true;
            Press(form, "buttonSaveNew");
            Assert.True(sale == Convert.ToInt64(window.Scalar("SELECT AccountID_Sale FROM Vat WHERE RUT = 1")), string.Join(" | ", MainWindow.Messages));
            Press(form, "buttonClear");
            Activate(form, "listViewVat");
            Assert.Equal("2610", Control<ComboBox>(form, "comboBoxAccountVat").Text);
        }

        // A new OCR profile is deleted once asked, and closing the form does not bring it back.
        [Fact]
        public void OcrProfileIsDeleted()
        {
            var form = Show("ToolStripMenuItemOcr", "OCRSettingsForm");
            Press(form, "buttonNew");
            Control<TextBox>(form, "textBoxName").Text = "Kund";
            window.Answer = DialogResult.Yes;
            Press(form, "buttonDelete");
            Press(form, "buttonClose");
            Assert.True(0 == Count("SELECT COUNT(*) FROM OCRProfile WHERE Active = 'True'"), string.Join(" | ", MainWindow.Messages));
        }

        // Choosing a profile in the list keeps the edits of the one shown and shows the chosen one's own settings.
        [Fact]
        public void OcrProfileIsChosenFromList()
        {
            var form = Show("ToolStripMenuItemOcr", "OCRSettingsForm");
            var name = Control<TextBox>(form, "textBoxName");
            Press(form, "buttonNew");
            name.Text = "Kund";
            Control<CheckBox>(form, "checkBoxCustomerNumber").Checked = true;
            // The name box saves the profile when the focus leaves it.
            typeof(Control).GetMethod("OnLeave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(name, new object[] { EventArgs.Empty });
            Press(form, "buttonNew");
            Control<CheckBox>(form, "checkBoxBillNumber").Checked = true;
            var list = Control<ListView>(form, "listViewOcr");
            list.Items.Cast<ListViewItem>().Single(i => i.Text == "Kund").Selected = true;
            typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
            Assert.True("Kund" == name.Text, string.Join(" | ", MainWindow.Messages));
            Assert.True(Control<CheckBox>(form, "checkBoxCustomerNumber").Checked);
            Assert.False(Control<CheckBox>(form, "checkBoxBillNumber").Checked);
            Assert.Equal(1, Count("SELECT COUNT(*) FROM OCRProfile WHERE BillNumber = 1 AND CustomerNumber = 0"));
        }

        // A profile renamed to the name of another profile keeps its own name, in the box and in the database.
        [Fact]
        public void OcrProfileIsNotRenamedToATakenName()
        {
            var form = Show("ToolStripMenuItemOcr", "OCRSettingsForm");
            var name = Control<TextBox>(form, "textBoxName");
            Press(form, "buttonNew");
            name.Text = "Kund";
            typeof(Control).GetMethod("OnLeave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(name, new object[] { EventArgs.Empty });
            Press(form, "buttonNew");
            string given = name.Text;
            typeof(Control).GetMethod("OnEnter", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(name, new object[] { EventArgs.Empty });
            name.Text = "Kund";
            typeof(Control).GetMethod("OnLeave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(name, new object[] { EventArgs.Empty });
            Press(form, "buttonClose");
            Assert.True(1 == Count("SELECT COUNT(*) FROM OCRProfile WHERE Active = 'True' AND Name = 'Kund'"), string.Join(" | ", MainWindow.Messages));
            Assert.Equal(given, name.Text);
        }

        // A company and a currency added to a profile are removed again, by the Delete key and by the remove button.
        [Fact]
        public void OcrProfileCompanyAndCurrencyAreRemoved()
        {
            window.Seed("Company", "Active", true, "Name", "Bolaget");
            // The main window reads its currencies again when the currency form closes.
            window.Seed("Currency", "Active", true, "International", "SEK", "Name", "Krona");
            Press(Show("toolStripMenuItemCurrency", "CurrencyListForm"), "buttonClose");
            window.Activate(window.Form);
            var form = Show("ToolStripMenuItemOcr", "OCRSettingsForm");
            Press(form, "buttonNew");
            Control<ComboBox>(form, "comboBoxCompany").Text = "Bolaget";
            Press(form, "buttonCompany");
            Control<ComboBox>(form, "comboBoxCurrency").Text = "SEK";
            Press(form, "buttonCurrency");
            Assert.True(1 == Count("SELECT COUNT(*) FROM OCRProfileCompany WHERE Active = 1"), string.Join(" | ", MainWindow.Messages));
            var companies = Control<ListView>(form, "listViewCompany");
            companies.Items[0].Selected = true;
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(companies, new object[] { new KeyEventArgs(Keys.Delete) });
            Control<ListView>(form, "listViewCurrency").Items[0].Selected = true;
            Press(form, "buttonCurrencyRemove");
            Assert.Equal(0, Count("SELECT COUNT(*) FROM OCRProfileCompany WHERE Active = 1"));
            Assert.Equal(0, Count("SELECT COUNT(*) FROM OCRProfileCurrency WHERE Active = 1"));
            Assert.Empty(companies.Items);
        }

        // A profile of a start digit, the bill number filled with zeros to eight digits and a length digit, for the customer's company and SEK, gives a bill made of an order its OCR.
        [Fact]
        public void BillGetsOcrFilledToLength()
        {
            long customer = window.Seed("Customer", "Active", true, "CustomerNumber", 1001, "Name", "Anna AB", "CompanyID", window.Seed("Company", "Active", true, "Name", "Bolaget"), "BillDate", DateTime.Today,
                "TermID", window.Seed("Term", "Active", true, "Days", 30, "Text", "30 dagar"), "TermDeliveryID", window.Seed("TermDelivery", "Active", true, "Text", "Post"));
            long template = window.Seed("TemplateService", "Active", true, "Number", 10, "Name", "Skruv", "Price1", 100.0, "Unit", "st", "Currency", "SEK", "VatID", window.Seed("Vat", "Active", true, "Text", "Moms 25%", "Vat", 25.0));
            window.Seed("OrderService", "Active", true, "CustomerID", customer, "TemplateServiceID", template, "OrderNumber", 1, "Amount", 2.0, "Price", 100.0, "BillDate", DateTime.Today.AddDays(-1));
            window.Seed("Currency", "Active", true, "International", "SEK", "Name", "Krona");
            Press(Show("toolStripMenuItemCurrency", "CurrencyListForm"), "buttonClose");
            window.Activate(window.Form);
            var form = Show("ToolStripMenuItemOcr", "OCRSettingsForm");
            Press(form, "buttonNew");
            Control<CheckBox>(form, "checkBoxBillNumber").Checked = true;
            var start = Control<TextBox>(form, "textBoxStart");
            start.Text = "9a";
            typeof(Control).GetMethod("OnLeave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(start, new object[] { EventArgs.Empty });
            Control<NumericUpDown>(form, "numericUpDownLengthMin").Value = 8;
            Control<CheckBox>(form, "checkBoxCheckLength").Checked = true;
            Control<ComboBox>(form, "comboBoxCompany").Text = "Bolaget";
            Press(form, "buttonCompany");
            Control<ComboBox>(form, "comboBoxCurrency").Text = "SEK";
            Press(form, "buttonCurrency");
            Press(form, "buttonClose");
            window.Find<TabControl>("tabControlMain").SelectedTab = window.Find<TabPage>("tabPageMainBill");
            window.Find<TabControl>("tabControlBill").SelectedTab = window.Find<TabPage>("tabPageBill");
            var bill = Show("buttonBill", "BillForm");
            Control<CheckBox>(bill, "checkBoxBillDueDays").Checked = true;
            Control<CheckBox>(bill, "checkBoxBill").Checked = true;
            Press(bill, "buttonCreateBill");
            string number = Convert.ToString(window.Scalar("SELECT BillNumber FROM Bill"));
            Assert.True(number != "", string.Join(" | ", MainWindow.Messages));
            Assert.Equal("9" + number + new string('0', 6 - number.Length) + "8", window.Scalar("SELECT OCR FROM Bill"));
        }

        // A semicolon file whose rows each hold a time of day is split on the semicolons, not on the colon.
        [Fact]
        public void SemicolonFileWithTimesIsSplitOnSemicolons()
        {
            var import = Show("ToolStripMenuItemImportTemplateService", "ImportFromFileForm");
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".csv");
            File.WriteAllLines(file, new[] { "701;Skruv;12:30", "702;Mutter;13:45" });
            import.GetType().GetMethod("ReadFileIntoListView", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(import, new object[] { file, true });
            var list = Control<ListView>(import, "listView");
            Assert.Equal(new[] { "701", "Skruv", "12:30" }, list.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(i => i.Text).Take(3).ToArray());
        }

        // An import profile made in the profile form of the template import is deleted once asked.
        [Fact]
        public void ImportProfileIsDeleted()
        {
            var import = Show("ToolStripMenuItemImportTemplateService", "ImportFromFileForm");
            Press(import, "buttonProfiles");
            var profiles = (Form)import.GetType().GetField("ImportProfilesForm").GetValue(import);
            window.Activate(profiles);
            Press(profiles, "buttonProfileNew");
            Assert.Single(Control<ListView>(profiles, "listViewProfile").Items.Cast<ListViewItem>());
            window.Answer = DialogResult.Yes;
            Press(profiles, "buttonProfileDelete");
            Assert.Empty(Control<ListView>(profiles, "listViewProfile").Items.Cast<ListViewItem>());
        }

        // An import profile made in the profile form is kept when the form's OK closes it, and listed when the form opens again.
        [Fact]
        public void ImportProfileIsSavedAndLoaded()
        {
            var import = Show("ToolStripMenuItemImportTemplateService", "ImportFromFileForm");
            Press(import, "buttonProfiles");
            var profiles = (Form)import.GetType().GetField("ImportProfilesForm").GetValue(import);
            window.Activate(profiles);
            Press(profiles, "buttonProfileNew");
            Control<TextBox>(profiles, "textBoxName").Text = "Natt";
            Press(profiles, "buttonOK");
            Assert.False(profiles.Visible);
            Press(import, "buttonProfiles");
            window.Activate(profiles);
            Assert.Equal("Natt", Control<ListView>(profiles, "listViewProfile").Items.Cast<ListViewItem>().Single().Text);
        }

        // A profile form opened while another program holds the profile file says the file could not be read and closes
        // unsaved; the profiles are listed once the file is free.
        [Fact]
        public void ImportProfilesOfAHeldFileAreKept()
        {
            var import = Show("ToolStripMenuItemImportTemplateService", "ImportFromFileForm");
            Press(import, "buttonProfiles");
            var profiles = (Form)import.GetType().GetField("ImportProfilesForm").GetValue(import);
            window.Activate(profiles);
            Press(profiles, "buttonProfileNew");
            Control<TextBox>(profiles, "textBoxName").Text = "Natt";
            Press(profiles, "buttonOK");
            using (new FileStream(Directory.GetFiles(MainWindow.Directory + "BIN", "*_ImportPrfl.bin").Single(), FileMode.Open, FileAccess.Read, FileShare.None))
            {
                Press(import, "buttonProfiles");
                window.Activate(profiles);
            }
            Assert.Contains("Felmeddelande", MainWindow.Messages);
            Assert.False(profiles.Visible);
            Press(import, "buttonProfiles");
            window.Activate(profiles);
            Assert.Equal("Natt", Control<ListView>(profiles, "listViewProfile").Items.Cast<ListViewItem>().Single().Text);
        }

        // A new profile of the service template import with the columns number and name, of the given source and after-import measure, its boxes filled as given.
        Form Profile(string sourceRadio, string source, string measureRadio, params string[] boxesAndTexts)
        {
            var import = Show("ToolStripMenuItemImportTemplateService", "ImportFromFileForm");
            Press(import, "buttonProfiles");
            var profiles = (Form)import.GetType().GetField("ImportProfilesForm").GetValue(import);
            window.Activate(profiles);
            Press(profiles, "buttonProfileNew");
            Control<RadioButton>(profiles, sourceRadio).Checked = true;
            Control<TextBox>(profiles, "textBoxSource").Text = source;
            Control<RadioButton>(profiles, measureRadio).Checked = true;
            for (int i = 0; i < boxesAndTexts.Length; i += 2) Control<TextBox>(profiles, boxesAndTexts[i]).Text = boxesAndTexts[i + 1];
            foreach (var field in new[] { "1*Artikelnummer", "2*Artikelnamn" })
            {
                Control<ComboBox>(profiles, "comboBoxColumn").Text = field.Substring(0, 1);
                Control<ComboBox>(profiles, "comboBoxData").Text = field.Substring(1);
                Press(profiles, "buttonAdd");
            }
            return profiles;
        }

        // A profile of a folder imports each of its files, then moves it to the profile's folder for imported files.
        [Fact]
        public void FolderIsImportedByProfileAndFilesMoved()
        {
            window.Seed("Vat", "Active", true, "Text", "Moms 25%", "Vat", 25.0);
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName, moved = Directory.CreateDirectory(Path.Combine(folder, "klar")).FullName;
            File.WriteAllLines(Path.Combine(folder, "mall.csv"), new[] { "811;Kil" });
            Press(Profile("radioButtonSourceFolder", folder, "radioButtonMeasureMove", "textBoxMeasureMove", moved), "buttonDoImport");
            Assert.True("Kil" == (string)window.Scalar("SELECT Name FROM TemplateService WHERE Number = 811"), string.Join(" | ", MainWindow.Messages));
            Assert.Empty(Directory.GetFiles(folder));
            Assert.True(File.Exists(Path.Combine(moved, "mall.csv")));
            Directory.Delete(folder, true);
        }

        // A profile of a file whose measure changes a column imports the file, then writes the given value into that column of its lines.
        [Fact]
        public void ImportedFileGetsColumnChanged()
        {
            window.Seed("Vat", "Active", true, "Text", "Moms 25%", "Vat", 25.0);
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".csv");
            File.WriteAllLines(file, new[] { "821;Nit;0" });
            Press(Profile("radioButtonSourceFile", file, "radioButtonMeasureChange", "textBoxMeasureChangeColumn", "3", "textBoxMeasureChangeValue", "1"), "buttonDoImport");
            Assert.True("Nit" == (string)window.Scalar("SELECT Name FROM TemplateService WHERE Number = 821"), string.Join(" | ", MainWindow.Messages));
            Assert.Equal(new[] { "821;Nit;1" }, File.ReadAllLines(file));
        }

        // The import menu's automatic import runs the saved profiles in the background when its timer ticks.
        [Fact]
        public void TemplatesAreImportedOnSchedule()
        {
            window.Seed("Vat", "Active", true, "Text", "Moms 25%", "Vat", 25.0);
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".csv");
            File.WriteAllLines(file, new[] { "801;Plugg" });
            Press(Profile("radioButtonSourceFile", file, "radioButtonMeasureNone"), "buttonOK");
            var import = window.Find<Form>("ImportFromFileForm");
            window.Click("ToolStripMenuItemImportAutomatic");
            var timer = (Timer)import.GetType().GetField("timerImport", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(import);
            Assert.True(timer.Enabled, string.Join(" | ", MainWindow.Messages));
            typeof(Timer).GetMethod("OnTick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(timer, new object[] { EventArgs.Empty });
            var worker = (System.ComponentModel.BackgroundWorker)import.GetType().GetField("backgroundWorker", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(import);
            for (int i = 0; i < 200 && worker.IsBusy; i++, System.Threading.Thread.Sleep(50)) Application.DoEvents();
            window.Click("ToolStripMenuItemImportAutomatic");
            Assert.False(timer.Enabled);
            Assert.True("Plugg" == (string)window.Scalar("SELECT Name FROM TemplateService WHERE Number = 801"), string.Join(" | ", MainWindow.Messages));
        }

        // The FTP server of Debian's python3-pyftpdlib on a free loopback port, serving the folder to one user.
        static Process Ftp(string folder, out int port)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var ftp = Process.Start(new ProcessStartInfo("/usr/bin/python3", "-m pyftpdlib -i 127.0.0.1 -p " + port + " -w -u kund -P hemligt -d " + folder) { UseShellExecute = false, RedirectStandardError = true });
            ftp.BeginErrorReadLine();
            for (int i = 0; i < 100; i++, System.Threading.Thread.Sleep(100))
                try { using (new TcpClient("127.0.0.1", port)) return ftp; } catch (SocketException) { }
            ftp.Kill();
            throw new InvalidOperationException("no FTP server on port " + port);
        }

        // A profile of a folder on an FTP server passes the profile form's FTP test; its import reads each file of the folder into service templates, then deletes it on the server.
        [Fact]
        public void TemplatesAreImportedByFtp()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            foreach (var row in new[] { "701;Bult", "702;Mutter" }) File.WriteAllLines(Path.Combine(folder, row.Substring(0, 3) + ".csv"), new[] { row });
            var ftp = Ftp(folder, out int port);
            try
            {
                window.Seed("Vat", "Active", true, "Text", "Moms 25%", "Vat", 25.0);
                var profiles = Profile("radioButtonSourceFolder", "ftp://127.0.0.1:" + port + "/", "radioButtonMeasureDelete", "textBoxFtpUserName", "kund", "textBoxFtpPassword", "hemligt");
                Control<RadioButton>(profiles, "radioButtonFromFtp").Checked = true;
                Press(profiles, "buttonFtpTest");
                Assert.Equal(new[] { (string)profiles.GetType().GetField("strStandard_Message", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(profiles) }, MainWindow.Messages);
                Press(profiles, "buttonDoImport");
                Assert.True("Mutter" == (string)window.Scalar("SELECT Name FROM TemplateService WHERE Number = 702"), string.Join(" | ", MainWindow.Messages));
                Assert.Equal(2, Count("SELECT COUNT(*) FROM TemplateService"));
                Assert.Empty(Directory.GetFiles(folder));
            }
            finally
            {
                if (!ftp.HasExited) ftp.Kill();
                Directory.Delete(folder, true);
            }
        }

        // All accounts of an SIE file are chosen by the right-click menu's select all, and one is taken back by a double click; the one whose number is taken already is left as it was.
        [Fact]
        public void AccountsAreImportedButTakenNumberIsLeft()
        {
            window.Seed("VerificationAccount", "Active", true, "Number", 1910, "Name", "Kontanter", "Type", 1);
            var accounts = Show("ToolStripMenuItemAccounts", "AccountsForm");
            Press(accounts, "buttonImport");
            var import = (Form)accounts.GetType().GetField("AccountsImportForm").GetValue(accounts);
            window.Activate(import);
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".se");
            File.WriteAllLines(file, new[] { "#KONTO 1910 \"Kassa\"", "#KONTO 3010 \"Intäkter\"", "#KTYP 3010 I", "#KONTO 4010 \"Inköp\"" }, System.Text.Encoding.GetEncoding(437));
            import.GetType().GetMethod("ImportFromFile", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(import, new object[] { file });
            var list = Control<ListView>(import, "listViewNotImport");
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0) });
            var menu = (ContextMenuStrip)import.GetType().GetField("contextMenuStrip", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(import);
            Assert.True(menu.Visible);
            menu.Items[0].PerformClick();
            menu.Close();
            var chosen = Control<ListView>(import, "listViewImport");
            chosen.Items.Cast<ListViewItem>().Single(i => i.Text == "4010").Selected = true;
            typeof(ListView).GetMethod("OnItemActivate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(chosen, new object[] { EventArgs.Empty });
            Assert.Equal("4010", list.Items.Cast<ListViewItem>().Single().Text);
            Press(import, "buttonStartImport");
            Assert.True("Kontanter" == (string)window.Scalar("SELECT Name FROM VerificationAccount WHERE Number = 1910"), string.Join(" | ", MainWindow.Messages));
            Assert.Equal(4, Convert.ToInt32(window.Scalar("SELECT Type FROM VerificationAccount WHERE Number = 3010")));
            Assert.Equal(2, Count("SELECT COUNT(*) FROM VerificationAccount"));
        }

        // The service order import makes the file's new customer first, then its order of the service template by number.
        [Fact]
        public void ServiceOrdersAreImportedFromFile()
        {
            window.Seed("CustomerTemplate", "Active", true, "Name", "Standard");
            window.Seed("Company", "Active", true, "Name", "Firma AB");
            long template = window.Seed("TemplateService", "Active", true, "Number", 10, "Name", "Skruv", "Price1", 100.0, "Unit", "st", "Currency", "SEK", "VatID", window.Seed("Vat", "Active", true, "Text", "Moms 25%", "Vat", 25.0));
            typeof(Ekonomi.Form1).GetMethod("UpdateCompanyLists", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window.Form, null);
            var form = Show("ToolStripMenuItemImportOrderService", "ImportFromFileForm");
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".csv");
            File.WriteAllLines(file, new[] { "Cecilia AB;2001;556000-0001;10;3" });
            form.GetType().GetMethod("ReadFileIntoListView", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { file, true });
            foreach (var choice in new[] { Tuple.Create("comboBoxCompany", "Firma AB"), Tuple.Create("comboBoxTemplate", "Standard") })
                Control<ComboBox>(form, choice.Item1).SelectedItem = choice.Item2;
            var data = Control<ListView>(form, "listViewData");
            foreach (ListViewItem item in data.Items) item.Selected = true;
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(data, new object[] { new KeyEventArgs(Keys.Delete) });
            var texts = Control<ComboBox>(form, "comboBoxData").Items.Cast<object>().Select(o => o.ToString()).ToList();
            var fields = texts.Where(t => t.StartsWith("Kund: *")).Take(3).Concat(new[] { texts.First(t => t.EndsWith(": *Artikelnummer")), texts.First(t => t.EndsWith(": Kvantitet")) }).ToArray();
            for (int i = 0; i < fields.Length; i++)
            {
                foreach (var choice in new[] { Tuple.Create("comboBoxColumn", (i + 1).ToString()), Tuple.Create("comboBoxData", fields[i]) })
                {
                    var box = Control<ComboBox>(form, choice.Item1);
                    box.SelectedItem = choice.Item2;
                    typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { EventArgs.Empty });
                }
                Press(form, "buttonAdd");
            }
            Press(form, "buttonImport");
            object customer = window.Scalar("SELECT CustomerID FROM Customer WHERE CustomerNumber = 2001");
            Assert.True(customer != null, string.Join(" | ", fields) + " | " + string.Join(" | ", MainWindow.Messages));
            Assert.Equal(3.0, Convert.ToDouble(window.Scalar("SELECT Amount FROM OrderService WHERE TemplateServiceID = @t AND CustomerID = @c", "@t", template, "@c", customer)));
        }

        // Two files dropped on the import list are read, the second one's rows after the first one's.
        [Fact]
        public void DroppedFilesAreRead()
        {
            var form = Show("ToolStripMenuItemImportTemplateService", "ImportFromFileForm");
            var files = new[] { "501;Skruv", "502;Mutter" }.Select(row =>
            {
                string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".csv");
                File.WriteAllLines(file, new[] { row });
                return file;
            }).ToArray();
            var rows = Control<ListView>(form, "listView");
            var drop = new DragEventArgs(new DataObject(DataFormats.FileDrop, files), 0, 5, 5, DragDropEffects.All, DragDropEffects.All);
            typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(rows, new object[] { drop });
            Assert.Equal("501 502", string.Join(" ", rows.Items.Cast<ListViewItem>().Select(i => i.Text)));
        }

        // A click on a column of the file's rows sorts them by its numbers, a second click the other way round, also
        // where a number repeats or is written with the other decimal mark.
        [Fact]
        public void ImportRowsAreSortedByColumn()
        {
            var form = Show("ToolStripMenuItemImportTemplateService", "ImportFromFileForm");
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".csv");
            File.WriteAllLines(file, new[] { "b;20,5", "a;3", "c;100", "d;3", "e;3" });
            form.GetType().GetMethod("ReadFileIntoListView", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { file, true });
            var rows = Control<ListView>(form, "listView");
            foreach (var order in new[] { "a d e b c", "c b a d e" })
            {
                typeof(ListView).GetMethod("OnColumnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(rows, new object[] { new ColumnClickEventArgs(1) });
                Assert.Equal(order, string.Join(" ", rows.Items.Cast<ListViewItem>().Select(i => i.Text)));
            }
        }

        // A number column with one blank cell sorts by its numbers both ways (the file read again before the second
        // click): the blank cell is one value that is no number, however often the sort compares it.
        [Fact]
        public void ImportRowsWithABlankCellAreSortedByNumber()
        {
            var form = Show("ToolStripMenuItemImportTemplateService", "ImportFromFileForm");
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".csv");
            File.WriteAllLines(file, new[] { "a;100", "b;", "c;50", "d;10", "e;9", "f;5" });
            var rows = Control<ListView>(form, "listView");
            foreach (var order in new[] { "b f e d c a", "a c d e f b" })
            {
                form.GetType().GetMethod("ReadFileIntoListView", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { file, true });
                typeof(ListView).GetMethod("OnColumnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(rows, new object[] { new ColumnClickEventArgs(1) });
                Assert.Equal(order, string.Join(" ", rows.Items.Cast<ListViewItem>().Select(i => i.Text)));
            }
        }

        // The columns' fields of an import are kept, and the next file read takes them again, in the order of the columns.
        [Fact]
        public void ImportColumnsAreKeptForNextFile()
        {
            window.Seed("Vat", "Active", true, "Text", "Moms 25%", "Vat", 25.0);
            var form = Show("ToolStripMenuItemImportTemplateService", "ImportFromFileForm");
            var read = form.GetType().GetMethod("ReadFileIntoListView", BindingFlags.NonPublic | BindingFlags.Instance);
            var data = Control<ListView>(form, "listViewData");
            foreach (var row in new[] { "902;Bricka", "901;Skruv" })
            {
                string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".csv");
                File.WriteAllLines(file, new[] { row });
                read.Invoke(form, new object[] { file, true });
                if (row.StartsWith("901")) Assert.Equal("1 2", string.Join(" ", data.Items.Cast<ListViewItem>().Select(i => i.Text)));
                for (int i = 0; data.Items.Count < 2; i++)
                    foreach (var choice in new[] { Tuple.Create("comboBoxColumn", (2 - i).ToString()), Tuple.Create("comboBoxData", i == 0 ? "*Artikelnamn" : "*Artikelnummer") })
                    {
                        var box = Control<ComboBox>(form, choice.Item1);
                        box.SelectedItem = choice.Item2;
                        typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { EventArgs.Empty });
                        if (choice.Item1 == "comboBoxData") Press(form, "buttonAdd");
                    }
                Press(form, "buttonImport");
            }
            Assert.True("Skruv" == (string)window.Scalar("SELECT Name FROM TemplateService WHERE Number = 901"), string.Join(" | ", MainWindow.Messages));
        }

        // The customer import of the import menu opens the import form for customers, whose rows become customers.
        [Fact]
        public void CustomersAreImportedFromFile()
        {
            window.Seed("CustomerTemplate", "Active", true, "Name", "Standard");
            window.Seed("Company", "Active", true, "Name", "Firma AB");
            // The main window lists the companies as it does once the company form closes.
            typeof(Ekonomi.Form1).GetMethod("UpdateCompanyLists", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window.Form, null);
            var form = Show("ToolStripMenuItemImportCustomer", "ImportFromFileForm");
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".csv");
            File.WriteAllLines(file, new[] { "Cecilia AB;2001;556000-0001" });
            // The open button asks for the file in a file dialog; the test hands its file to what the button calls after it.
            form.GetType().GetMethod("ReadFileIntoListView", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { file, true });
            foreach (var choice in new[] { Tuple.Create("comboBoxCompany", "Firma AB"), Tuple.Create("comboBoxTemplate", "Standard") })
                Control<ComboBox>(form, choice.Item1).SelectedItem = choice.Item2;
            // The columns the form guesses are removed with the Delete key, as a user removes them.
            var data = Control<ListView>(form, "listViewData");
            foreach (ListViewItem item in data.Items) item.Selected = true;
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(data, new object[] { new KeyEventArgs(Keys.Delete) });
            var fields = Control<ComboBox>(form, "comboBoxData").Items.Cast<object>().Select(o => o.ToString()).Where(t => t.StartsWith("*")).ToArray();
            for (int i = 0; i < 3; i++)
            {
                foreach (var choice in new[] { Tuple.Create("comboBoxColumn", (i + 1).ToString()), Tuple.Create("comboBoxData", fields[i]) })
                {
                    var box = Control<ComboBox>(form, choice.Item1);
                    box.SelectedItem = choice.Item2;
                    typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { EventArgs.Empty });
                }
                Press(form, "buttonAdd");
            }
            Press(form, "buttonImport");
            Assert.True("Cecilia AB" == (string)window.Scalar("SELECT Name FROM Customer WHERE CustomerNumber = 2001"), string.Join(" | ", MainWindow.Messages));
        }

        // The reminder tab's advanced search lists only the sent one of two reminders of an overdue bill.
        [Fact]
        public void ReminderIsFoundByAdvancedSearch()
        {
            long bill = OverdueBill();
            foreach (bool billed in new[] { true, false }) window.Seed("BillRemind", "Active", true, "BillID", bill, "Number", billed ? 1 : 2, "Billed", billed);
            window.Find<TabControl>("tabControlMain").SelectedTab = window.Find<TabPage>("tabPageMainBill");
            window.Find<TabControl>("tabControlBill").SelectedTab = window.Find<TabPage>("tabPageBillRemind");
            var search = (Ekonomi.BillSearch)Show("buttonBillRemindAdvancedSearch", "BillSearchForm");
            search.checkBoxBilledYes.Checked = true;
            search.buttonSearch.PerformClick();
            Application.DoEvents();
            Assert.True(1 == window.Find<ListView>("listViewBillRemind").Items.Count, string.Join(" | ", MainWindow.Messages));
        }

        // A loaded payment's comment shows in the comments form its comment button opens, and a new one is saved.
        [Fact]
        public void PaymentCommentIsChanged()
        {
            window.Seed("Payment", "Active", true, "BillID", OverdueBill(), "Amount", 250.0, "Currency", "SEK", "OCR", "10016", "Comment", "Delbetalning");
            window.Find<TabControl>("tabControlMain").SelectedTab = window.Find<TabPage>("tabPagePayment");
            window.Find<TabControl>("tabControlPayment").SelectedTab = window.Find<TabPage>("tabPagePaymentIn");
            window.Click("buttonPaymentSearch");
            Activate(window.Form, "listViewPayment");
            var form = Show("buttonPaymentComment", "CommentsForm");
            var box = Control<TextBox>(form, "textBoxComment");
            Assert.Equal("Delbetalning", box.Text);
            box.Focus();
            box.Text = "Slutbetald";
            Press(form, "buttonSave");
            Assert.True("Slutbetald" == (string)window.Scalar("SELECT Comment FROM Payment"), string.Join(" | ", MainWindow.Messages));
        }
    }
}
