/*
 * Tests that drive the program's settings forms from the main window's menus. Each test starts its
 * own MainWindow inside a using block, seeds database rows, then reaches the forms' controls by
 * name. Buttons, ticks and combo choices go through the small helpers here, which pump the message
 * queue after each action. Protected ComboBox handlers and private fields are reached through
 * reflection. Results are checked in control state or with Scalar queries against the seeded
 * tables. MainWindow.Messages is attached to most assertions, so a failure shows what the program
 * reported.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.RatesAndImports
{
    /// <summary>The rules of the settings forms that no other test runs, from the main window's menus: an import
    /// profile's log folder, the OCR profile's order and length choices, a currency's rounding and notation boxes,
    /// a VAT rate's ROT mark, the statistics' paid filter, the verification list's new post and its access rule,
    /// and the Statistics SQL menu.</summary>
    public class SettingsFormJobTests
    {
        /// <summary>
        /// Instance members of any access, so the protected OnSelectionChangeCommitted and the
        /// forms' private fields can be reached.
        /// </summary>
        const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

        /// <summary>
        /// Expression-bodied, so each use joins MainWindow.Messages as they stand when the
        /// assertion's arguments are evaluated.
        /// </summary>
        static string Said => string.Join(" | ", MainWindow.Messages);

        static T Control<T>(Form form, string name) where T : Control => MainWindow.Control<T>(form, name);

        /// <summary>
        /// PerformClick runs the click handler, and DoEvents then drains queued window messages so
        /// the test reads the state after the click has settled.
        /// </summary>
        static void Press(Form form, string name)
        {
            Control<Button>(form, name).PerformClick();
            Application.DoEvents();
        }

        /// <summary>
        /// Setting Text or SelectedIndex in code does not raise SelectionChangeCommitted, so the
        /// protected OnSelectionChangeCommitted is invoked to run the form's handler as a user's
        /// choice would. The box gets the focus first, as a real choice gives it.
        /// </summary>
        static void Commit(ComboBox box, string text)
        {
            box.Focus();
            box.Text = text;
            typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", Any).Invoke(box, new object[] { EventArgs.Empty });
            Application.DoEvents();
        }

        // Ticks or clears a box with the focus on it, as a click does.
        static void Tick(Form form, string name, bool value)
        {
            var box = Control<CheckBox>(form, name);
            box.Focus();
            box.Checked = value;
            Application.DoEvents();
        }

        /// <summary>
        /// Clicks the named menu item, finds the form by its control name and activates it. The
        /// form must then be visible; otherwise the assertion fails with the collected messages.
        /// </summary>
        static Form Show(MainWindow window, string menu, string field)
        {
            window.Click(menu);
            var form = window.Find<Form>(field);
            window.Activate(form);
            Assert.True(form.Visible, Said);
            return form;
        }

        // A profile's log folder is chosen in the folder dialog, and the profile's import writes its log there.
        [Fact]
        public void ImportProfileLogGoesToTheChosenFolder()
        {
            using (var window = MainWindow.Start())
            {
                window.Seed("Vat", "Active", true, "Text", "Moms 25%", "Vat", 25.0);
                // A fresh GUID-named folder holds only this run's files, so the later count of
                // .txt files sees nothing but this import's log. The mall.csv source has one
                // semicolon-separated line.
                string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName, file = Path.Combine(folder, "mall.csv");
                File.WriteAllLines(file, new[] { "831;Bult" });
                var import = Show(window, "ToolStripMenuItemImportTemplateService", "ImportFromFileForm");
                Press(import, "buttonProfiles");
                // GetField without flags finds only public fields, so ImportProfilesForm is read
                // as a public field of the import form.
                var profiles = (Form)import.GetType().GetField("ImportProfilesForm").GetValue(import);
                window.Activate(profiles);
                Press(profiles, "buttonProfileNew");
                Control<RadioButton>(profiles, "radioButtonSourceFile").Checked = true;
                Control<TextBox>(profiles, "textBoxSource").Text = file;
                Control<RadioButton>(profiles, "radioButtonMeasureNone").Checked = true;
                // Each entry is column digit, then the data name. For "1*Artikelnummer",
                // Substring(0, 1) gives "1" and Substring(1) gives "*Artikelnummer" with its star.
                // Only single-digit columns fit this split.
                foreach (var field in new[] { "1*Artikelnummer", "2*Artikelnamn" })
                {
                    Control<ComboBox>(profiles, "comboBoxColumn").Text = field.Substring(0, 1);
                    Control<ComboBox>(profiles, "comboBoxData").Text = field.Substring(1);
                    Press(profiles, "buttonAdd");
                }
                Control<CheckBox>(profiles, "checkBoxLog").Checked = true;
                // The profile's private folderBrowserDialog is handed to MainWindow.Choose with
                // the folder for as long as buttonLog is pressed. The next line expects textBoxLog
                // to then hold that folder.
                using (MainWindow.Choose((FolderBrowserDialog)profiles.GetType().GetField("folderBrowserDialog", Any).GetValue(profiles), folder))
                    Press(profiles, "buttonLog");
                Assert.Equal(folder, Control<TextBox>(profiles, "textBoxLog").Text);
                Press(profiles, "buttonDoImport");
                // Number 831 and name Bult come from the file's two columns, so this row proves
                // the import ran.
                Assert.True("Bult" == (string)window.Scalar("SELECT Name FROM TemplateService WHERE Number = 831"), Said);
                // Exactly one .txt file must exist in the folder. mall.csv does not match the
                // pattern, so that file is the log.
                Assert.Single(Directory.GetFiles(folder, "*.txt"));
                Directory.Delete(folder, true);
            }
        }

        // The change-column measure of a profile rewrites its column in a file whose lines start with an empty
        // field, the other columns left in their places.
        [Fact]
        public void ImportChangeColumnKeepsALeadingEmptyField()
        {
            using (var window = MainWindow.Start())
            {
                window.Seed("Vat", "Active", true, "Text", "Moms 25%", "Vat", 25.0);
                string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".csv");
                // Splitting on ';' gives the fields "", "831" and "Bult" as columns 1 to 3.
                // Columns 2 and 3 are therefore the mapped ones, and column 3 is the one to
                // change.
                File.WriteAllLines(file, new[] { ";831;Bult" });
                var import = Show(window, "ToolStripMenuItemImportTemplateService", "ImportFromFileForm");
                Press(import, "buttonProfiles");
                var profiles = (Form)import.GetType().GetField("ImportProfilesForm").GetValue(import);
                window.Activate(profiles);
                Press(profiles, "buttonProfileNew");
                Control<RadioButton>(profiles, "radioButtonSourceFile").Checked = true;
                Control<TextBox>(profiles, "textBoxSource").Text = file;
                Control<RadioButton>(profiles, "radioButtonMeasureChange").Checked = true;
                Control<TextBox>(profiles, "textBoxMeasureChangeColumn").Text = "3";
                Control<TextBox>(profiles, "textBoxMeasureChangeValue").Text = "Klar";
                foreach (var field in new[] { "2*Artikelnummer", "3*Artikelnamn" })
                {
                    Control<ComboBox>(profiles, "comboBoxColumn").Text = field.Substring(0, 1);
                    Control<ComboBox>(profiles, "comboBoxData").Text = field.Substring(1);
                    Press(profiles, "buttonAdd");
                }
                Press(profiles, "buttonDoImport");
                // The file is expected to be rewritten in place: column 3 becomes "Klar", while
                // the empty first field and 831 stay. On failure, the file's lines and the
                // messages are shown.
                Assert.True(new[] { ";831;Klar" }.SequenceEqual(File.ReadAllLines(file)), string.Join("/", File.ReadAllLines(file)) + " " + Said);
                File.Delete(file);
            }
        }

        // An order chosen that another part holds moves that part to a free place; the length boxes open their
        // numbers, a random fill closes the fill text, and the longest length bounds the shortest; all are kept.
        [Fact]
        public void OcrProfileOrderAndLengthRulesAreKept()
        {
            using (var window = MainWindow.Start())
            {
                var form = Show(window, "ToolStripMenuItemOcr", "OCRSettingsForm");
                Press(form, "buttonNew");
                Control<TextBox>(form, "textBoxName").Text = "Kund";
                foreach (var part in new[] { "checkBoxCustomerNumber", "checkBoxBillNumber", "checkBoxOrganisationNumber" })
                    Control<CheckBox>(form, part).Checked = true;
                ComboBox customer = Control<ComboBox>(form, "comboBoxCustomerNumber"), bill = Control<ComboBox>(form, "comboBoxBillNumber"), organisation = Control<ComboBox>(form, "comboBoxOrganisationNumber");
                // Ticking the three parts in turn gives them the orders 1, 2 and 3.
                Assert.Equal("1 2 3", customer.Text + " " + bill.Text + " " + organisation.Text);
                // Bill takes 1, which the customer part holds, so the customer part moves to 2,
                // the place bill left free. The result is "2 1 3".
                Commit(bill, "1");
                Assert.Equal("2 1 3", customer.Text + " " + bill.Text + " " + organisation.Text);
                // Organisation takes 1, now held by bill, so bill moves to 3, the place
                // organisation left free. The result is "2 3 1".
                Commit(organisation, "1");
                Assert.Equal("2 3 1", customer.Text + " " + bill.Text + " " + organisation.Text);
                foreach (var length in new[] { "BillNumber", "CustomerNumber" })
                {
                    Control<CheckBox>(form, "checkBox" + length + "Length").Checked = true;
                    Assert.True(Control<NumericUpDown>(form, "numericUpDown" + length + "Length").Enabled, length);
                }
                Control<CheckBox>(form, "checkBoxFillRandom").Checked = true;
                Assert.False(Control<TextBox>(form, "textBoxFill").Enabled);
                Control<NumericUpDown>(form, "numericUpDownLengthMax").Value = 6;
                // A maximum of 6 must become the upper bound of the minimum box.
                Assert.Equal(6, Control<NumericUpDown>(form, "numericUpDownLengthMin").Maximum);
                Press(form, "buttonClose");
                // Closing the form must leave exactly one OCRProfile row with the orders traced
                // above and the other choices made here.
                Assert.True(1 == Convert.ToInt64(window.Scalar("SELECT COUNT(*) FROM OCRProfile WHERE CustomerNumberOrder = 2 AND BillNumberOrder = 3 AND OrganisationNumberOrder = 1 AND BillNumberLength = 1 AND CustomerNumberLength = 1 AND FillRandom = 1 AND LengthMax = 6")), Said);
            }
        }

        // A currency rounds one way only and shows its international code or its abbreviation, not both; its
        // thousands divider is chosen once the box for it is ticked; changed and saved, it keeps them.
        [Fact]
        public void CurrencyRoundingAndNotationBoxesExcludeEachOther()
        {
            using (var window = MainWindow.Start())
            {
                // The currency is seeded as a suffix currency, so choosing the prefix radio below
                // must be saved as Suffix = 0.
                window.Seed("Currency", "Active", true, "International", "EUR", "Name", "Euro", "Suffix", true);
                var form = Show(window, "toolStripMenuItemCurrency", "CurrencyListForm");
                MainWindow.Activate(Control<ListView>(form, "listViewCurrency"), 0);
                Tick(form, "checkBoxCurrencyRoundUp", true);
                // Ticking round-down must clear round-up, checked on the next line; the
                // abbreviation and international boxes follow the same rule.
                Tick(form, "checkBoxCurrencyRoundDown", true);
                Assert.False(Control<CheckBox>(form, "checkBoxCurrencyRoundUp").Checked);
                Tick(form, "checkBoxCurrencyAbbreviation", true);
                Tick(form, "checkBoxCurrencyInternational", true);
                Assert.False(Control<CheckBox>(form, "checkBoxCurrencyAbbreviation").Checked);
                var divider = Control<ComboBox>(form, "comboBoxCurrencyDivider");
                Tick(form, "checkBoxCurrencyDivider", true);
                Assert.True(divider.Enabled);
                Commit(divider, ",");
                var prefix = Control<RadioButton>(form, "radioButtonCurrencyPrefix");
                prefix.Focus();
                prefix.Checked = true;
                Press(form, "buttonSaveChanges");
                // The saved row must hold round-down only, the international code only, a divider
                // of ',' and prefix placement.
                Assert.True(1 == Convert.ToInt64(window.Scalar("SELECT COUNT(*) FROM Currency WHERE RoundDown = 1 AND RoundUp = 0 AND UseInternational = 1 AND UseAbbreviation = 0 AND Divider = 1 AND StringDivider = ',' AND Suffix = 0")), Said);
                // After the save, clearing the divider box must close its combo again.
                Tick(form, "checkBoxCurrencyDivider", false);
                Assert.False(divider.Enabled);
            }
        }

        // A VAT rate loaded from the list gets the ROT mark, saved as a change and shown again when loaded.
        [Fact]
        public void VatRateGetsTheRotMark()
        {
            using (var window = MainWindow.Start())
            {
                window.Seed("Vat", "Active", true, "Text", "Moms 25%", "Vat", 25.0);
                var form = Show(window, "toolStripMenuItemVat", "VatForm");
                MainWindow.Activate(Control<ListView>(form, "listViewVat"), 0);
                Tick(form, "checkBoxRot", true);
                Press(form, "buttonSaveChanges");
                Assert.True(1 == Convert.ToInt64(window.Scalar("SELECT COUNT(*) FROM Vat WHERE ROT = 1")), Said);
                // Clear must empty the form. Loading row 0 afterwards can then show the mark only
                // if it came back from the database.
                Press(form, "buttonClear");
                Assert.False(Control<CheckBox>(form, "checkBoxRot").Checked);
                MainWindow.Activate(Control<ListView>(form, "listViewVat"), 0);
                Assert.True(Control<CheckBox>(form, "checkBoxRot").Checked);
            }
        }

        // A VAT rate named with a curly brace is loaded from the list and saved as a change.
        [Fact]
        public void VatRateNamedWithABraceIsLoadedAndSaved()
        {
            using (var window = MainWindow.Start())
            {
                // The rate's text holds curly braces. Loading and saving it must still reach the
                // row and store the ROT mark.
                window.Seed("Vat", "Active", true, "Text", "Moms {25%}", "Vat", 25.0);
                var form = Show(window, "toolStripMenuItemVat", "VatForm");
                MainWindow.Activate(Control<ListView>(form, "listViewVat"), 0);
                Tick(form, "checkBoxRot", true);
                Press(form, "buttonSaveChanges");
                Assert.True(1 == Convert.ToInt64(window.Scalar("SELECT COUNT(*) FROM Vat WHERE ROT = 1")), Said);
            }
        }

        // The count of bills a month takes the paid ones only, then, the other box ticked, the unpaid ones only.
        [Fact]
        public void StatisticsCountPaidOrUnpaidBills()
        {
            using (var window = MainWindow.Start())
            {
                // Last year's dates keep January to March wholly in the past whatever today is.
                int year = DateTime.Today.Year - 1;
                // One paid bill falls in January and two unpaid bills in February, so the paid
                // count is 1 0 0 and the unpaid count 0 2 0 over the three months.
                window.Seed("Bill", "Active", true, "BillDate", new DateTime(year, 1, 10), "Currency", "SEK", "Paid", true);
                foreach (var day in new[] { 5, 20 })
                    window.Seed("Bill", "Active", true, "BillDate", new DateTime(year, 2, day), "Currency", "SEK", "Paid", false);
                window.Click("ToolStripMenuItemStatisticsDocuments");
                var form = window.Find<Ekonomi.StatisticsData>("StatisticsDataForm");
                window.Activate(form);
                Press(form, "buttonProfileNew");
                Press(form, "buttonCollectionNew");
                // The private dataType array supplies the data choice's text, and its second entry
                // is the one committed.
                var types = (string[])typeof(Ekonomi.StatisticsData).GetField("dataType", Any).GetValue(form);
                Commit(Control<ComboBox>(form, "comboBoxData"), types[1]);
                var period = Control<ComboBox>(form, "comboBoxPeriod");
                // SelectedIndex set in code raises no commit, so the protected handler is called
                // by hand, as in Commit.
                period.SelectedIndex = 2;
                typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", Any).Invoke(period, new object[] { EventArgs.Empty });
                Control<MonthCalendar>(form, "monthCalendarTo").SetDate(new DateTime(year, 3, 31));
                Control<MonthCalendar>(form, "monthCalendarFrom").SetDate(new DateTime(year, 1, 1));
                var counts = new System.Collections.Generic.List<string>();
                // Each pass ticks one paid box, expects the other cleared, collects, and reads the
                // new result view.
                foreach (var (box, other) in new[] { ("checkBoxPaidYes", "checkBoxPaidNo"), ("checkBoxPaidNo", "checkBoxPaidYes") })
                {
                    Tick(form, box, true);
                    Assert.False(Control<CheckBox>(form, other).Checked);
                    Press(form, "buttonCollectData");
                    // Each collect adds a view, so counts.Count, 0 and then 1, indexes the view
                    // made in this pass.
                    var view = form.StatisticsTableViewForm[counts.Count];
                    // Values are read from row 0, starting at column 4 and running to the last
                    // column.
                    var values = Enumerable.Range(4, view.dataGridView.Columns.Count - 4).Select(i => Convert.ToString(view.dataGridView.Rows[0].Cells[i].Value));
                    // Trailing decimal zeros are stripped so the text does not hang on number
                    // format: "1,00 0,00 0,00" becomes "1 0 0".
                    counts.Add(System.Text.RegularExpressions.Regex.Replace(string.Join(" ", values), "[.,]0+", ""));
                }
                Assert.Equal(new[] { "1 0 0", "0 2 0" }, counts);
            }
        }

        // A loaded post is let go by the new-post button; a user who may only partly change verifications gets
        // the post's text and amount boxes closed again when an account opens them.
        [Fact]
        public void VerificationListNewPostAndLimitedUserRule()
        {
            using (var window = MainWindow.Start())
            {
                window.Seed("Company", "Active", true, "Name", "Acme AB");
                window.Seed("Currency", "Active", true, "International", "SEK", "Name", "Krona", "DefaultCurrency", true);
                // The main window's currency, settings and company lists are refreshed so the
                // freshly seeded rows are known before the list form opens.
                foreach (var update in new[] { "UpdateCurrenciesFromDatabase", "UpdateCurrencySettings", "UpdateCompanyLists" })
                    typeof(Ekonomi.Form1).GetMethod(update, Any).Invoke(window.Form, null);
                // Seed returns the new row's id, which links the verification's post to this
                // account.
                long bank = window.Seed("VerificationAccount", "Active", true, "Name", "Bank", "Number", 1930, "Type", 1);
                long id = window.Seed("Verification", "Active", true, "CompanyID", 1, "Currency", "SEK", "Date", DateTime.Today, "Number", 7, "Serie", "A", "TableID", 0, "TableName", "Bill", "Text", "Sale");
                window.Seed("VerificationPost", "Active", true, "Amount", 100.0, "Text", "In", "VerificationAccountID", bank, "VerificationID", id);
                window.Click("ToolStripMenuItemVerificationList");
                var form = window.Find<Ekonomi.VerificationList>("VerificationListForm");
                window.Activate(form);
                form.comboBoxCompany.Text = "Acme AB";
                Press(form, "buttonSearch");
                MainWindow.Activate(Control<ListView>(form, "listViewVerification"), 0);
                MainWindow.Activate(Control<ListView>(form, "listViewPosts"), 0);
                var text = Control<TextBox>(form, "textBoxPostText");
                Assert.True("In" == text.Text, Said);
                // Clearing the post must empty its text and disable saving changes, since no post
                // is loaded any more.
                Press(form, "buttonPostClear");
                Assert.Equal("", text.Text);
                Assert.False(Control<Button>(form, "buttonPostSaveChanges").Enabled);
                var account = Control<ComboBox>(form, "comboBoxAccount");
                // With no account chosen, the committed change must leave the text box closed.
                account.SelectedIndex = -1;
                typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", Any).Invoke(account, new object[] { EventArgs.Empty });
                Assert.False(text.Enabled);
                object user = typeof(Ekonomi.VerificationList).GetField("loggedInUser", Any).GetValue(form);
                FieldInfo saveChanges = user.GetType().GetField("VerificationSaveChanges");
                // The logged-in user's VerificationSaveChanges is set through reflection to its
                // enum's value 1, the right the test then checks.
                saveChanges.SetValue(user, Enum.ToObject(saveChanges.FieldType, 1));
                // FindString matches the first item starting with "1930", the seeded Bank account.
                account.SelectedIndex = account.FindString("1930");
                typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", Any).Invoke(account, new object[] { EventArgs.Empty });
                // Even with a valid account chosen, this user's text and amount boxes must stay
                // closed.
                Assert.False(text.Enabled);
                Assert.False(Control<TextBox>(form, "textBoxAmount").Enabled);
            }
        }

        // The Statistics SQL menu (an administrator's) shows the main window's StatisticsSQL form.
        [Fact]
        public void StatisticsSqlMenuShowsItsForm()
        {
            using (var window = MainWindow.Start())
            {
                window.Click("ToolStripMenuItemStatisticsSQL");
                // The form is found by the name StatisticsMainForm and must be visible after the
                // menu click.
                Assert.True(window.Find<Ekonomi.StatisticsSQL>("StatisticsMainForm").Visible, Said);
            }
        }
    }
}
