/*
 * Each test starts a main window over a fresh store and seeds rows, either with Seed, which gives
 * the new row's id, or with raw SQL through Scalar. It opens a job form by clicking its menu item,
 * drives controls and private handlers through reflection, and checks both the lists on screen and
 * the stored rows. window.Answer is set to Yes before each delete, as the reply to its
 * confirmation. MainWindow.Messages is added to assertion texts, so a failure shows what the
 * program said. Company must run before forms whose company and currency boxes are filled by text.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.Bookkeeping
{
    // The bookkeeping jobs that edit and remove what is kept (accounts, years, verifications and
    // their posts), run from the main window as its menus open them (behind the licence check).
    public class BookkeepingEditJobTests
    {
        /// <summary>
        /// The created and modified dates and users that end every raw insert below; it starts with
        /// a comma to follow the last real value.
        /// </summary>
        const string Stamp = ",'2020-01-01','2020-01-01','admin','admin'";

        /// <summary>
        /// Raises the menu item's protected OnClick, as a click does without the menu being open.
        /// It then takes the form that the main window keeps in the named field and activates it. A
        /// form that did not open fails with the collected messages.
        /// </summary>
        static T Open<T>(MainWindow window, string item, string field) where T : Form
        {
            typeof(ToolStripItem).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window.Find<ToolStripItem>(item), new object[] { EventArgs.Empty });
            Application.DoEvents();
            var form = window.Find<T>(field);
            window.Activate(form);
            Assert.True(form.Visible, string.Join(" | ", MainWindow.Messages));
            return form;
        }

        /// <summary>
        /// Invokes a private instance method by name, then pumps messages so its effects are on
        /// screen. Event handlers are given a null sender and EventArgs.Empty.
        /// </summary>
        static void Call(object target, string method, params object[] args)
        {
            target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
            Application.DoEvents();
        }

        // Runs a job that asks for a file in the form's save dialog, answers it with a new file of
        // the extension (a dialog still open six seconds later is cancelled, so that nothing waits
        // on it), and gives that file's text.
        static string Save(Form form, string extension, Action job)
        {
            const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Instance;
            // The dialog comes from the form's saveFileDialog field, whether public or not.
            var save = (SaveFileDialog)form.GetType().GetField("saveFileDialog", Any | BindingFlags.Public).GetValue(form);
            // A GUID name in the temp folder makes the written file easy to find afterwards.
            string name = Guid.NewGuid().ToString("N"), file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), name + extension);
            using (MainWindow.Choose(save, file))
                job();
            Application.DoEvents();
            // Any file starting with the GUID name counts, so the job may add to the offered name
            // or its extension.
            file = System.IO.Directory.GetFiles(System.IO.Path.GetTempPath(), name + "*").FirstOrDefault();
            // No file gives an empty text. Line ends become "\n" so tests can split on that
            // character.
            return file != null ? System.IO.File.ReadAllText(file).Replace("\r\n", "\n") : "";
        }

        /// <summary>
        /// Converts the scalar to a long; it is also used to read an account number, not only
        /// COUNT(*).
        /// </summary>
        static long Count(MainWindow window, string sql, params object[] args) => Convert.ToInt64(window.Scalar(sql, args));

        /// <summary>
        /// Seeds the company "Acme AB" and the krona, with the SEK code, as the default currency.
        /// The main form then reloads currencies, currency settings and companies in that order, so
        /// the boxes of forms opened later list them.
        /// </summary>
        static void Company(MainWindow window)
        {
            window.Scalar("INSERT INTO Company (Active,Account,Address1,Address2,Bankgiro,BillPath1,BillPath2,BillPath3,BillPath4,BillPath5,BillPath6,BillPath7,City,Country,Email,Fax,Name,OrganisationNumber,Phone,PlusGiro,Web,ZipCode,DateCreated,DateModified,UserCreated,UserModified) VALUES (1,'','','','','','','','','','','','','','','','Acme AB','556123-4567','','','',''" + Stamp + ")");
            window.Scalar("INSERT INTO Currency (Active,Abbreviation,Decimals,DefaultCurrency,Divider,[Ignore],International,Name,Redebit,[Round],RoundDown,RoundUp,StringDivider,Suffix,UseAbbreviation,UseInternational,DateCreated,DateModified,UserCreated,UserModified) VALUES (1,'kr',2,1,0,0,'SEK','Krona',0,0,0,0,'',1,1,0" + Stamp + ")");
            Call(window.Form, "UpdateCurrenciesFromDatabase");
            Call(window.Form, "UpdateCurrencySettings");
            Call(window.Form, "UpdateCompanyLists");
        }

        /// <summary>
        /// Seeds an active account of type 1 and gives its id.
        /// </summary>
        static long Account(MainWindow window, int number, string name) =>
            window.Seed("VerificationAccount", "Active", true, "Name", name, "Number", number, "Type", 1);

        // Verification A number "text" of the date, 100 to the bank and -100 to sales; its id.
        static long Verification(MainWindow window, int number, string text, DateTime date, bool exported, long bank, long sales)
        {
            // The verification is tied to a bill of id 0.
            long id = window.Seed("Verification", "Active", true, "CompanyID", 1, "Currency", "SEK", "Date", date, "Exported", exported, "Number", number, "Serie", "A", "TableID", 0, "TableName", "Bill", "Text", text);
            // Pairs the two accounts with +100 and -100, so the posts balance to zero.
            foreach (var (account, amount) in new[] { (bank, 100.0), (sales, -100.0) })
                window.Seed("VerificationPost", "Active", true, "Amount", amount, "Text", "", "VerificationAccountID", account, "VerificationID", id);
            return id;
        }

        [Fact]
        public void AccountsChangesAndDeletesTheSelectedAccount()
        {
            using (var window = MainWindow.Start())
            {
                Account(window, 1930, "Bank");
                var form = Open<Form>(window, "ToolStripMenuItemAccounts", "AccountsForm");
                var list = MainWindow.Control<ListView>(form, "listViewAccount");
                // Activating the first row loads the account into the edit boxes.
                MainWindow.Activate(list, 0);
                Assert.Equal("Bank", MainWindow.Control<TextBox>(form, "textBoxName").Text);
                MainWindow.Control<TextBox>(form, "textBoxName").Text = "Bank SEB";
                MainWindow.Control<Button>(form, "buttonSaveChanges").PerformClick();
                Assert.Equal("Bank SEB", window.Scalar("SELECT Name FROM VerificationAccount WHERE Number = 1930"));
                // Another account's number is refused.
                Account(window, 1910, "Cash");
                MainWindow.Control<TextBox>(form, "textBoxNumber").Text = "1910";
                MainWindow.Control<Button>(form, "buttonSaveChanges").PerformClick();
                // Still exactly one row numbered 1930: the change to 1910 was not saved.
                Assert.Equal(1L, Count(window, "SELECT COUNT(*) FROM VerificationAccount WHERE Number = 1930"));
                MainWindow.Control<TextBox>(form, "textBoxNumber").Text = "1930";
                window.Answer = DialogResult.Yes;
                MainWindow.Control<Button>(form, "buttonDelete").PerformClick();
                // Deleting only clears Active; the row stays, and the list then shows only 1910.
                Assert.False(Convert.ToBoolean(window.Scalar("SELECT Active FROM VerificationAccount WHERE Number = 1930")), string.Join(" | ", MainWindow.Messages));
                Assert.Equal("1910", list.Items[0].Text);
                Assert.Equal(1, list.Items.Count);
            }
        }

        [Fact]
        public void AnAccountThatAVerificationUsesIsNotDeleted()
        {
            using (var window = MainWindow.Start())
            {
                long bank = Account(window, 1930, "Bank");
                // A verification posts to both 1930 and 3010.
                Verification(window, 1, "Betalning", DateTime.Today, false, bank, Account(window, 3010, "Sales"));
                var form = Open<Form>(window, "ToolStripMenuItemAccounts", "AccountsForm");
                MainWindow.Activate(MainWindow.Control<ListView>(form, "listViewAccount"), 0);
                window.Answer = DialogResult.Yes;
                MainWindow.Control<Button>(form, "buttonDelete").PerformClick();
                // The account used by the verification stays active after the confirmed delete.
                Assert.True(Convert.ToBoolean(window.Scalar("SELECT Active FROM VerificationAccount WHERE Number = 1930")), string.Join(" | ", MainWindow.Messages));
            }
        }

        [Fact]
        public void VerificationYearChangesAndDeletesTheSelectedYear()
        {
            using (var window = MainWindow.Start())
            {
                Company(window);
                int year = DateTime.Today.Year;
                // The year spans this calendar year, 1 January to 31 December.
                window.Seed("VerificationYear", "Active", true, "CompanyID", 1, "Currency", "SEK", "DateStart", new DateTime(year, 1, 1), "DateEnd", new DateTime(year, 12, 31));
                var form = Open<Ekonomi.VerificationYear>(window, "toolStripMenuItemVerificationYear", "VerificationYearForm");
                form.comboBoxCompany.Text = "Acme AB";
                form.comboBoxCurrency.Text = "SEK";
                // Company and currency are set by text, which commits nothing, so the currency
                // handler is run by hand to fill the list of years.
                Call(form, "comboBoxCurrency_SelectionChangeCommitted", null, EventArgs.Empty);
                var list = MainWindow.Control<ListView>(form, "listView");
                Assert.Equal(1, list.Items.Count);
                // Activating the year opens the date form, showing its stored end.
                MainWindow.Activate(list, 0);
                var dates = form.VerificationYearDateForm;
                Assert.True(dates.Visible, string.Join(" | ", MainWindow.Messages));
                Assert.Equal(new DateTime(year, 12, 31), dates.dateTimePickerTo.Value.Date);
                // Shortening the end to 30 June is saved.
                dates.dateTimePickerTo.Value = new DateTime(year, 6, 30);
                dates.buttonOK.PerformClick();
                Application.DoEvents();
                Assert.Equal(new DateTime(year, 6, 30), Convert.ToDateTime(window.Scalar("SELECT DateEnd FROM VerificationYear")));
                // A change into the next year is refused.
                window.Seed("VerificationYear", "Active", true, "CompanyID", 1, "Currency", "SEK", "DateStart", new DateTime(year, 7, 1), "DateEnd", new DateTime(year + 1, 6, 30));
                Call(form, "comboBoxCurrency_SelectionChangeCommitted", null, EventArgs.Empty);
                Assert.Equal(2, list.Items.Count);
                // The list order is not assumed: first is the row of the year starting 1 January.
                int first = list.Items[0].Text == new DateTime(year, 1, 1).ToShortDateString() ? 0 : 1;
                MainWindow.Activate(list, first);
                // Moving the first year's end to 31 December would overlap the second year, so its
                // end stays 30 June.
                dates.dateTimePickerTo.Value = new DateTime(year, 12, 31);
                dates.buttonOK.PerformClick();
                Assert.Equal(new DateTime(year, 6, 30), Convert.ToDateTime(window.Scalar("SELECT DateEnd FROM VerificationYear WHERE DateStart = @d", "@d", new DateTime(year, 1, 1))));
                window.Answer = DialogResult.Yes;
                // Only the first year is selected before the delete.
                list.Items[1 - first].Selected = false;
                list.Items[first].Selected = true;
                MainWindow.Control<Button>(form, "buttonDelete").PerformClick();
                // The second year stays active, and the list is down to one row.
                Assert.Equal(1L, Count(window, "SELECT COUNT(*) FROM VerificationYear WHERE Active = 1 AND DateStart = @d", "@d", new DateTime(year, 7, 1)));
                Assert.True(1 == list.Items.Count, string.Join(" | ", MainWindow.Messages));
            }
        }

        // The list's verification: its text changed, a post added and one removed, then the
        // verification removed with its posts.
        [Fact]
        public void VerificationListEditsTheVerificationAndItsPostsThenRemovesIt()
        {
            using (var window = MainWindow.Start())
            {
                Company(window);
                long bank = Account(window, 1930, "Bank"), sales = Account(window, 3010, "Sales");
                // The 2610 account must exist to be picked for the new post.
                Account(window, 2610, "Vat");
                long id = Verification(window, 7, "Sale", DateTime.Today, false, bank, sales);
                var form = Open<Ekonomi.VerificationList>(window, "ToolStripMenuItemVerificationList", "VerificationListForm");
                form.comboBoxCompany.Text = "Acme AB";
                MainWindow.Control<Button>(form, "buttonSearch").PerformClick();
                var list = MainWindow.Control<ListView>(form, "listViewVerification");
                Assert.Equal(1, list.Items.Count);
                MainWindow.Activate(list, 0);
                MainWindow.Control<TextBox>(form, "textBoxText").Text = "Sale of goods";
                MainWindow.Control<Button>(form, "buttonSaveChanges").PerformClick();
                Assert.Equal("Sale of goods", window.Scalar("SELECT Text FROM Verification"));
                var account = MainWindow.Control<ComboBox>(form, "comboBoxAccount");
                // The account is picked by the item starting with 2610, and its handler is run by
                // hand.
                account.SelectedIndex = account.FindString("2610");
                Call(form, "comboBoxAccount_SelectionChangeCommitted", null, EventArgs.Empty);
                MainWindow.Control<TextBox>(form, "textBoxAmount").Text = "25";
                // A new post of 25 on 2610 gives three posts in all.
                MainWindow.Control<Button>(form, "buttonPostSaveNew").PerformClick();
                var posts = MainWindow.Control<ListView>(form, "listViewPosts");
                Assert.True(3 == posts.Items.Count, string.Join(" | ", MainWindow.Messages));
                Assert.Equal(25.0, Convert.ToDouble(window.Scalar("SELECT Amount FROM VerificationPost p JOIN VerificationAccount a ON a.VerificationAccountID = p.VerificationAccountID WHERE a.Number = 2610")));
                // The 2610 post is found by its text, so the test does not depend on the list
                // order.
                int vat = posts.Items.IndexOf(posts.Items.Cast<ListViewItem>().Single(item => item.Text.StartsWith("2610")));
                MainWindow.Activate(posts, vat);
                MainWindow.Control<TextBox>(form, "textBoxAmount").Text = "30";
                // The same post is changed to 30, not added again.
                MainWindow.Control<Button>(form, "buttonPostSaveChanges").PerformClick();
                Assert.True(30.0 == Convert.ToDouble(window.Scalar("SELECT Amount FROM VerificationPost p JOIN VerificationAccount a ON a.VerificationAccountID = p.VerificationAccountID WHERE a.Number = 2610")), string.Join(" | ", MainWindow.Messages));
                window.Answer = DialogResult.Yes;
                for (int i = 0; i < posts.Items.Count; i++) posts.Items[i].Selected = posts.Items[i].Text.StartsWith("2610");
                MainWindow.Control<Button>(form, "buttonRemove").PerformClick();
                Assert.Equal(2, posts.Items.Count);
                // Removing the 2610 post leaves two active posts; the removed one is only made
                // inactive.
                Assert.Equal(2, Count(window, "SELECT COUNT(*) FROM VerificationPost WHERE Active = 1"));
                list.Items[0].Selected = true;
                // Removing the verification clears the list, deactivates it and deactivates all
                // its posts.
                MainWindow.Control<Button>(form, "buttonVerificationRemove").PerformClick();
                Assert.Equal(0, list.Items.Count);
                Assert.False(Convert.ToBoolean(window.Scalar("SELECT Active FROM Verification WHERE VerificationID = @id", "@id", id)));
                Assert.Equal(0, Count(window, "SELECT COUNT(*) FROM VerificationPost WHERE Active = 1"));
            }
        }

        // The search's filters: a range of numbers, a period, and exported or not.
        [Fact]
        public void VerificationListFiltersByNumberDateAndExported()
        {
            using (var window = MainWindow.Start())
            {
                Company(window);
                long bank = Account(window, 1930, "Bank"), sales = Account(window, 3010, "Sales");
                int year = DateTime.Today.Year;
                // Numbers 3 (last year, exported), 7 (February, not exported) and 9 (March,
                // exported).
                Verification(window, 3, "Old", new DateTime(year - 1, 5, 5), true, bank, sales);
                Verification(window, 7, "Sale", new DateTime(year, 2, 2), false, bank, sales);
                Verification(window, 9, "Rent", new DateTime(year, 3, 3), true, bank, sales);
                var form = Open<Ekonomi.VerificationList>(window, "ToolStripMenuItemVerificationList", "VerificationListForm");
                form.comboBoxCompany.Text = "Acme AB";
                var list = MainWindow.Control<ListView>(form, "listViewVerification");
                // Clicks search and gives the texts of column 4, sorted and joined, so the list
                // order does not matter.
                Func<string> search = () =>
                {
                    MainWindow.Control<Button>(form, "buttonSearch").PerformClick();
                    var texts = new System.Collections.Generic.List<string>();
                    foreach (ListViewItem item in list.Items) texts.Add(item.SubItems[4].Text);
                    texts.Sort();
                    return string.Join(",", texts);
                };
                MainWindow.Control<CheckBox>(form, "checkBoxSearchNumber").Checked = true;
                // "5-9" takes 7 and 9; "-7", with no lower bound, takes 3 and 7.
                MainWindow.Control<TextBox>(form, "textBoxSearchNumber").Text = "5-9";
                Assert.Equal("Rent,Sale", search());
                MainWindow.Control<TextBox>(form, "textBoxSearchNumber").Text = "-7";
                Assert.Equal("Old,Sale", search());
                MainWindow.Control<CheckBox>(form, "checkBoxSearchNumber").Checked = false;
                MainWindow.Control<CheckBox>(form, "checkBoxSearchExported").Checked = true;
                Assert.Equal("Old,Rent", search());
                // Ticking "not exported" unticks "exported": only one of the two can be on.
                MainWindow.Control<CheckBox>(form, "checkBoxSearchNotExported").Checked = true;
                Assert.False(MainWindow.Control<CheckBox>(form, "checkBoxSearchExported").Checked);
                Assert.Equal("Sale", search());
                MainWindow.Control<CheckBox>(form, "checkBoxSearchNotExported").Checked = false;
                MainWindow.Control<CheckBox>(form, "checkBoxSearchDate").Checked = true;
                // 1 January to 28 February keeps only the February verification.
                MainWindow.Control<DateTimePicker>(form, "dateTimePickerSearchFrom").Value = new DateTime(year, 1, 1);
                MainWindow.Control<DateTimePicker>(form, "dateTimePickerSearchTo").Value = new DateTime(year, 2, 28);
                Assert.Equal("Sale", search());
                // A start at 14:30 on the Sale day still finds it, so the times of day do not cut
                // off that day.
                MainWindow.Control<DateTimePicker>(form, "dateTimePickerSearchFrom").Value = new DateTime(year, 2, 2, 14, 30, 0);
                Assert.Equal("Sale", search());
            }
        }

        // Two posts added to the company's bill template, then the first removed: only it is
        // made inactive.
        [Fact]
        public void VerificationTemplateRemovesTheSelectedPost()
        {
            using (var window = MainWindow.Start())
            {
                Company(window);
                Account(window, 1510, "Customers");
                Account(window, 3010, "Sales");
                var form = Open<Ekonomi.VerificationTemplate>(window, "ToolStripMenuItemVerificationTemplate", "VerificationTemplateForm");
                form.comboBoxCompany.Text = "Acme AB";
                form.comboBoxCurrency.Text = "SEK";
                // The second transaction is chosen, and its handler is run by hand to load that
                // template.
                form.comboBoxTransaction.SelectedIndex = 1;
                Call(form, "comboBoxTransaction_SelectionChangeCommitted", null, EventArgs.Empty);
                var side = MainWindow.Control<ComboBox>(form, "comboBoxSide");
                var account = MainWindow.Control<ComboBox>(form, "comboBoxAccount");
                // Two posts: the first side with 1510, then the last side with 3010.
                MainWindow.Control<ComboBox>(form, "comboBoxTransactionType").SelectedIndex = 0;
                side.SelectedIndex = 0;
                account.SelectedIndex = account.FindString("1510");
                MainWindow.Control<Button>(form, "buttonAdd").PerformClick();
                side.SelectedIndex = side.Items.Count - 1;
                account.SelectedIndex = account.FindString("3010");
                MainWindow.Control<Button>(form, "buttonAdd").PerformClick();
                var posts = MainWindow.Control<ListView>(form, "listViewPosts");
                Assert.True(2 == posts.Items.Count, string.Join(" | ", MainWindow.Messages));
                posts.Items[0].Selected = true;
                // Subitems 1 and 2 begin with the account number, which tells which post was
                // removed without relying on list order.
                string removed = posts.Items[0].SubItems[1].Text + posts.Items[0].SubItems[2].Text;
                MainWindow.Control<Button>(form, "buttonRemove").PerformClick();
                Assert.Equal(1, posts.Items.Count);
                Assert.Equal(1, Count(window, "SELECT COUNT(*) FROM VerificationTemplatePost WHERE Active = 1"));
                // Reads the account number of the one post still active, which must be the one not
                // removed.
                Assert.Equal(removed.StartsWith("1510") ? 3010L : 1510L, Count(window, "SELECT a.Number FROM VerificationTemplatePost p JOIN VerificationAccount a ON a.VerificationAccountID = p.VerificationAccountID WHERE p.Active = 1"));
                // Its text is saved on leaving the box, and both come back when it is chosen again.
                MainWindow.Control<TextBox>(form, "textBoxText").Text = "Sales";
                Call(form, "textBoxText_Leave", null, EventArgs.Empty);
                Assert.Equal("Sales", window.Scalar("SELECT Text FROM VerificationTemplate"));
                // Choosing the transaction again reloads the saved text and the single remaining
                // post.
                Call(form, "comboBoxTransaction_SelectionChangeCommitted", null, EventArgs.Empty);
                Assert.Equal("Sales", MainWindow.Control<TextBox>(form, "textBoxText").Text);
                Assert.Equal(1, posts.Items.Count);
            }
        }

        // The export's filters: a range of numbers and a series, then only those exported before.
        [Fact]
        public void VerificationExportTakesOnlyTheChosenNumbersAndSeries()
        {
            using (var window = MainWindow.Start())
            {
                Company(window);
                long bank = Account(window, 1930, "Bank"), sales = Account(window, 3010, "Sales");
                // 15 January this year, inside the export period set below.
                var day = new DateTime(DateTime.Today.Year, 1, 15);
                Verification(window, 5, "Five", day, false, bank, sales);
                // Number 6 is moved to series B by SQL after it is seeded.
                window.Scalar("UPDATE Verification SET Serie = 'B' WHERE VerificationID = @id", "@id", Verification(window, 6, "Six", day, false, bank, sales));
                Verification(window, 8, "Eight", day, false, bank, sales);
                var form = Open<Ekonomi.VerificationExport>(window, "ToolStripMenuItemExport", "VerificationExportForm");
                form.comboBoxCompany.Text = "Acme AB";
                form.comboBoxCurrency.Text = "SEK";
                Call(form, "comboBoxCompany_SelectionChangeCommitted", null, EventArgs.Empty);
                MainWindow.Control<DateTimePicker>(form, "dateTimePickerFrom").Value = new DateTime(day.Year, 1, 1);
                MainWindow.Control<DateTimePicker>(form, "dateTimePickerTo").Value = new DateTime(day.Year, 12, 31);
                // Only unexported verifications numbered 5 to 6 in series A or C: 6 is in B and 8
                // is out of range, so only A 5 is written.
                MainWindow.Control<CheckBox>(form, "checkBoxNotExported").Checked = true;
                MainWindow.Control<TextBox>(form, "textBoxNumberFrom").Text = "5";
                MainWindow.Control<TextBox>(form, "textBoxNumberTo").Text = "6";
                MainWindow.Control<TextBox>(form, "textBoxSelectSerie").Text = "A;C";
                // Calls the private Export with a temporary path, checks the file exists, and
                // gives the series and number of each "#VER" line.
                Func<string> export = () =>
                {
                    string file = System.IO.Path.GetTempFileName() + ".si";
                    typeof(Ekonomi.VerificationExport).GetMethod("Export", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { file });
                    Assert.True(System.IO.File.Exists(file), string.Join(" | ", MainWindow.Messages));
                    return string.Join(" ", System.Text.RegularExpressions.Regex.Matches(System.IO.File.ReadAllText(file), @"#VER (\w \d+)").Cast<System.Text.RegularExpressions.Match>().Select(m => m.Groups[1].Value));
                };
                // The same export through the button, with the save dialog answered by Save.
                string text = Save(form, ".si", () => MainWindow.Control<Button>(form, "buttonExport").PerformClick());
                Assert.Equal("A 5", string.Join(" ", System.Text.RegularExpressions.Regex.Matches(text, @"#VER (\w \d+)").Cast<System.Text.RegularExpressions.Match>().Select(m => m.Groups[1].Value)));
                // The next free number of the period follows the export.
                Assert.Equal("9", MainWindow.Control<TextBox>(form, "textBoxNumber").Text);
                MainWindow.Control<TextBox>(form, "textBoxNumberFrom").Text = "";
                MainWindow.Control<TextBox>(form, "textBoxNumberTo").Text = "";
                MainWindow.Control<TextBox>(form, "textBoxSelectSerie").Text = "";
                // With the filters cleared and only "exported" ticked, the export gives A 5 alone,
                // the only one written by the run above.
                MainWindow.Control<CheckBox>(form, "checkBoxExported").Checked = true;
                MainWindow.Control<CheckBox>(form, "checkBoxNotExported").Checked = false;
                Assert.Equal("A 5", export());
                // A financial year ends the period the export may reach; the series' next number.
                window.Seed("VerificationYear", "Active", true, "CompanyID", 1, "Currency", "SEK", "DateStart", new DateTime(day.Year, 1, 1), "DateEnd", new DateTime(day.Year, 6, 30));
                MainWindow.Control<DateTimePicker>(form, "dateTimePickerFrom").Value = new DateTime(day.Year, 1, 2);
                Assert.Equal(new DateTime(day.Year, 6, 30), MainWindow.Control<DateTimePicker>(form, "dateTimePickerTo").MaxDate.Date);
                Assert.Equal("9", MainWindow.Control<TextBox>(form, "textBoxNumber").Text);
                // "b" is upper-cased on leaving the box, and series B holds only 6, so its next
                // number is 7.
                MainWindow.Control<TextBox>(form, "textBoxSerie").Text = "b";
                Call(form, "textBoxSerie_Leave", null, EventArgs.Empty);
                Assert.Equal("B", MainWindow.Control<TextBox>(form, "textBoxSerie").Text);
                Assert.Equal("7", MainWindow.Control<TextBox>(form, "textBoxNumber").Text);
            }
        }

        // Bills of January and February of last year, counted and summed a month at a time.
        [Fact]
        public void StatisticsDataCountsAndSumsTheBillsOfEachMonth()
        {
            using (var window = MainWindow.Start())
            {
                int year = DateTime.Today.Year - 1;
                // Three bills from last year: one in January and two in February.
                foreach (var day in new[] { new DateTime(year, 1, 10), new DateTime(year, 2, 5), new DateTime(year, 2, 20) })
                    window.Seed("Bill", "Active", true, "BillDate", day, "Currency", "SEK");
                long service = window.Seed("TemplateService", "Active", true, "Name", "Work", "Number", 10);
                // One line of 2 at 100 on the first bill seeded, which gives 200 without VAT.
                window.Seed("ServicePost", "Active", true, "BillID", 1, "TemplateServiceID", service, "Amount", 2, "Price", 100, "Discount", 0, "VatPercent", 25);
                var form = Open<Ekonomi.StatisticsData>(window, "ToolStripMenuItemStatisticsDocuments", "StatisticsDataForm");
                // A new profile and collection row are needed before data can be collected.
                MainWindow.Control<Button>(form, "buttonProfileNew").PerformClick();
                MainWindow.Control<Button>(form, "buttonCollectionNew").PerformClick();
                var data = MainWindow.Control<ComboBox>(form, "comboBoxData");
                // The data types come from the private field dataType; index 1 gives the monthly
                // counts checked below.
                var types = (string[])typeof(Ekonomi.StatisticsData).GetField("dataType", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                data.Text = types[1];
                Call(form, "comboBoxData_SelectionChangeCommitted", null, EventArgs.Empty);
                var period = MainWindow.Control<ComboBox>(form, "comboBoxPeriod");
                // Period kind 2, from 1 January to 31 March, gives three monthly columns.
                period.SelectedIndex = 2;
                Call(form, "comboBoxPeriod_SelectionChangeCommitted", null, EventArgs.Empty);
                MainWindow.Control<MonthCalendar>(form, "monthCalendarTo").SetDate(new DateTime(year, 3, 31));
                MainWindow.Control<MonthCalendar>(form, "monthCalendarFrom").SetDate(new DateTime(year, 1, 1));
                MainWindow.Control<Button>(form, "buttonCollectData").PerformClick();
                Application.DoEvents();
                var view = form.StatisticsTableViewForm[0];
                var values = new System.Collections.Generic.List<string>();
                // The period values start at column 4. Stripping zero decimals makes "1.00" or
                // "1,00" read "1": January 1, February 2, March 0.
                for (int i = 4; i < view.dataGridView.Columns.Count; i++) values.Add(Convert.ToString(view.dataGridView.Rows[0].Cells[i].Value));
                Assert.Equal("1 2 0", System.Text.RegularExpressions.Regex.Replace(string.Join(" ", values), "[.,]0+", ""));
                // Exported from the view's menu, the first format separates with semicolons.
                var item = (ToolStripItem)typeof(Ekonomi.StatisticsTableView).GetField("ToolStripMenuItemExport", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view);
                string text = Save(view, ".skv", () => typeof(ToolStripItem).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(item, new object[] { EventArgs.Empty }));
                Assert.True(text.Contains(";"), text);
                string[] lines = text.Split('\n');
                // The header line begins with the headers of columns 2 and 3, each followed by a
                // semicolon, cut off after the second semicolon.
                Assert.Equal(view.dataGridView.Columns[2].HeaderText + ";" + view.dataGridView.Columns[3].HeaderText + ";", lines[0].Substring(0, lines[0].IndexOf(';', lines[0].IndexOf(';') + 1) + 1));
                Assert.EndsWith(";" + string.Join(";", values), lines[1]);
                // A second row deleted, then the profile.
                window.Answer = DialogResult.Yes;
                var rows = MainWindow.Control<ListView>(form, "listViewCollection");
                // A second collection row brings the list to two.
                MainWindow.Control<Button>(form, "buttonCollectionNew").PerformClick();
                Assert.Equal(2, rows.Items.Count);
                // It sums the bills' items without VAT, in a second view.
                data.Text = types[4];
                Call(form, "comboBoxData_SelectionChangeCommitted", null, EventArgs.Empty);
                MainWindow.Control<Button>(form, "buttonCollectData").PerformClick();
                Application.DoEvents();
                view = form.StatisticsTableViewForm[1];
                values.Clear();
                for (int i = 4; i < view.dataGridView.Columns.Count; i++) values.Add(Convert.ToString(view.dataGridView.Rows[1].Cells[i].Value));
                Assert.Equal("200 0 0", System.Text.RegularExpressions.Regex.Replace(string.Join(" ", values), "[.,]0+", ""));
                // Deleting the row, then the profile, empties both lists.
                MainWindow.Control<Button>(form, "buttonCollectionDelete").PerformClick();
                Assert.Equal(1, rows.Items.Count);
                MainWindow.Control<Button>(form, "buttonProfileDelete").PerformClick();
                Assert.Equal(0, MainWindow.Control<ListView>(form, "listViewProfile").Items.Count);
            }
        }

        // Strict two-month periods from 15 April end on month ends, so a bill of 31 May counts in the first;
        // single days over four years (more than 1000 periods) count the bill of 30 December in its own day.
        [Fact]
        public void StatisticsDataPeriodsEndOnMonthEndsAndGoPastAThousand()
        {
            using (var window = MainWindow.Start())
            {
                int year = DateTime.Today.Year - 1;
                foreach (var day in new[] { new DateTime(year, 5, 31), new DateTime(year, 12, 30) })
                    window.Seed("Bill", "Active", true, "BillDate", day, "Currency", "SEK");
                var form = Open<Ekonomi.StatisticsData>(window, "ToolStripMenuItemStatisticsDocuments", "StatisticsDataForm");
                MainWindow.Control<Button>(form, "buttonProfileNew").PerformClick();
                MainWindow.Control<Button>(form, "buttonCollectionNew").PerformClick();
                var types = (string[])typeof(Ekonomi.StatisticsData).GetField("dataType", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                MainWindow.Control<ComboBox>(form, "comboBoxData").Text = types[1];
                Call(form, "comboBoxData_SelectionChangeCommitted", null, EventArgs.Empty);
                // Sets the period kind and length, makes the period strict only for kind 2, sets
                // To before From, collects, and gives row 0 of the chosen view from column 4 on,
                // without zero decimals.
                string Collect(int period, int length, DateTime from, DateTime to, int view)
                {
                    MainWindow.Control<ComboBox>(form, "comboBoxPeriod").SelectedIndex = period;
                    Call(form, "comboBoxPeriod_SelectionChangeCommitted", null, EventArgs.Empty);
                    MainWindow.Control<NumericUpDown>(form, "numericUpDownPeriod").Value = length;
                    MainWindow.Control<CheckBox>(form, "checkBoxStrictPeriod").Checked = period == 2;
                    MainWindow.Control<MonthCalendar>(form, "monthCalendarTo").SetDate(to);
                    MainWindow.Control<MonthCalendar>(form, "monthCalendarFrom").SetDate(from);
                    MainWindow.Control<Button>(form, "buttonCollectData").PerformClick();
                    Application.DoEvents();
                    var grid = form.StatisticsTableViewForm[view].dataGridView;
                    return System.Text.RegularExpressions.Regex.Replace(string.Join(" ", Enumerable.Range(4, grid.Columns.Count - 4).Select(i => Convert.ToString(grid.Rows[0].Cells[i].Value))), "[.,]0+", "");
                }
                // The periods run 15 April–31 May, 1 June–31 July and 1 August–30 September, so
                // the 31 May bill counts in the first: 1 0 0.
                Assert.Equal("1 0 0", Collect(2, 2, new DateTime(year, 4, 15), new DateTime(year, 9, 30), 0));
                // The last three daily columns are 29, 30 and 31 December: 0 1 0.
                Assert.EndsWith(" 0 1 0", Collect(0, 1, new DateTime(year - 3, 1, 1), new DateTime(year, 12, 31), 1));
            }
        }

        // A billed bill of two items at 100 with 25 % VAT, and the company's bill template: the
        // customer debited the total, sales credited the rows and the VAT account the VAT.
        [Fact]
        public void VerificationCreatesTheVerificationOfABill()
        {
            using (var window = MainWindow.Start())
            {
                Company(window);
                long customers = Account(window, 1510, "Customers"), sales = Account(window, 3010, "Sales"), vat = Account(window, 2610, "Vat");
                long template = window.Seed("VerificationTemplate", "Active", true, "CompanyID", 1, "Currency", "SEK", "Text", "Bills", "TransactionType", "0");
                // Type 0 debits the customer account; types 1 and 2 credit sales and VAT.
                foreach (var (type, debit, account) in new[] { (0, true, customers), (1, false, sales), (2, false, vat) })
                    window.Seed("VerificationTemplatePost", "Active", true, "AmountType", type, "Debit", debit, "VerificationAccountID", account, "VerificationTemplateID", template);
                // 25 % VAT books to sales and the VAT account; the VAT-free accounts are -1.
                long vatId = window.Seed("Vat", "Active", true, "AccountID_Sale", sales, "AccountID_Vat", vat, "AccountID_SaleVatFree", -1, "AccountID_SaleVatFreeEU", -1, "AccountID_SaleVatFreeNotEU", -1, "Vat", 25);
                long service = window.Seed("TemplateService", "Active", true, "Name", "Work", "Number", 10, "VatID", vatId, "VerificationAccountID", -1, "VatVerificationAccountID", -1);
                long customer = window.Seed("Customer", "Active", true, "CompanyID", 1, "Name", "Kund AB");
                long bill = window.Seed("Bill", "Active", true, "Billed", true, "Accounted", false, "Currency", "SEK", "CustomerID", customer, "BillNumber", 1001, "BillDate", DateTime.Today);
                window.Seed("ServicePost", "Active", true, "BillID", bill, "TemplateServiceID", service, "Amount", 2, "Price", 100, "Discount", 0, "VatPercent", 25);
                long other = window.Seed("Bill", "Active", true, "Billed", true, "Accounted", false, "Currency", "SEK", "CustomerID", customer, "BillNumber", 1002, "BillDate", DateTime.Today);
                // Bill 1002 has one line of 1 at 40, which must stay out of the verification.
                window.Seed("ServicePost", "Active", true, "BillID", other, "TemplateServiceID", service, "Amount", 1, "Price", 40, "Discount", 0, "VatPercent", 25);
                var form = Open<Ekonomi.Verification>(window, "toolStripMenuItemVerify", "VerificationForm");
                form.comboBoxCompany.Text = "Acme AB";
                form.comboBoxCurrency.Text = "SEK";
                // The first transaction is chosen, and its handler is run by hand to load the bill
                // template.
                form.comboBoxTransaction.Text = form.transaction[0];
                Call(form, "comboBoxTransaction_SelectionChangeCommitted", null, EventArgs.Empty);
                // With the date filter off, both billed bills are fetched.
                MainWindow.Control<CheckBox>(form, "checkBoxDate").Checked = false;
                MainWindow.Control<Button>(form, "buttonGet").PerformClick();
                // The second bill is taken off the list and so left out.
                var list = MainWindow.Control<ListView>(form, "listViewVerification");
                Assert.True(2 == list.Items.Count, string.Join(" | ", MainWindow.Messages));
                foreach (ListViewItem item in list.Items) item.Selected = item.Text == "1002";
                MainWindow.Control<Button>(form, "buttonRemove").PerformClick();
                Assert.Equal("1001", list.Items.Cast<ListViewItem>().Single().Text);
                MainWindow.Control<Button>(form, "buttonCreate").PerformClick();
                Application.DoEvents();
                Func<long, double> posted = account => Convert.ToDouble(window.Scalar("SELECT SUM(Amount) FROM VerificationPost WHERE VerificationAccountID = @a", "@a", account));
                // 2 × 100 = 200, plus 25 % VAT of 50, debits 250 to customers, with -200 to sales
                // and -50 to VAT.
                Assert.True(250.0 == posted(customers), string.Join(" | ", MainWindow.Messages));
                Assert.Equal(-200.0, posted(sales));
                Assert.Equal(-50.0, posted(vat));
                Assert.True(Convert.ToBoolean(window.Scalar("SELECT Accounted FROM Bill WHERE BillNumber = 1001")));
                // The bill removed from the list stays unaccounted.
                Assert.False(Convert.ToBoolean(window.Scalar("SELECT Accounted FROM Bill WHERE BillNumber = 1002")));
                // Its credit bill, through the credit template with the sides turned, undoes it.
                long credit = window.Seed("VerificationTemplate", "Active", true, "CompanyID", 1, "Currency", "SEK", "Text", "Credits", "TransactionType", "1");
                foreach (var (type, debit, account) in new[] { (0, false, customers), (1, true, sales), (2, true, vat) })
                    window.Seed("VerificationTemplatePost", "Active", true, "AmountType", type, "Debit", debit, "VerificationAccountID", account, "VerificationTemplateID", credit);
                long creditBill = window.Seed("CreditBill", "Active", true, "Billed", true, "Accounted", false, "Currency", "SEK", "CustomerID", customer, "BillNumber", 2001, "BillDate", DateTime.Today);
                // The credit bill credits the service line of bill 1001.
                window.Seed("CreditServicePost", "Active", true, "CreditBillID", creditBill, "ServicePostID", window.Scalar("SELECT ServicePostID FROM ServicePost WHERE BillID = @b", "@b", bill));
                form.comboBoxTransaction.Text = form.transaction[1];
                Call(form, "comboBoxTransaction_SelectionChangeCommitted", null, EventArgs.Empty);
                MainWindow.Control<Button>(form, "buttonGet").PerformClick();
                Assert.True(1 == MainWindow.Control<ListView>(form, "listViewVerification").Items.Count, string.Join(" | ", MainWindow.Messages));
                MainWindow.Control<Button>(form, "buttonCreate").PerformClick();
                Application.DoEvents();
                // A second verification exists, and with it every account sums back to zero.
                Assert.Equal(2L, Count(window, "SELECT COUNT(*) FROM Verification WHERE Active = 1"));
                Assert.True(0.0 == posted(customers), string.Join(" | ", MainWindow.Messages));
                Assert.Equal(0.0, posted(sales));
                Assert.Equal(0.0, posted(vat));
                Assert.True(Convert.ToBoolean(window.Scalar("SELECT Accounted FROM CreditBill")));
                // Removed in the list of verifications, the bill's verification leaves the bill unaccounted.
                var verifications = Open<Ekonomi.VerificationList>(window, "ToolStripMenuItemVerificationList", "VerificationListForm");
                verifications.comboBoxCompany.Text = "Acme AB";
                MainWindow.Control<Button>(verifications, "buttonSearch").PerformClick();
                // The bill's verification is found by its table name and bill id, then selected by
                // that id in the list.
                string id = Convert.ToString(window.Scalar("SELECT VerificationID FROM Verification WHERE TableName = 'Bill' AND TableID = @b", "@b", bill));
                var found = MainWindow.Control<ListView>(verifications, "listViewVerification");
                foreach (ListViewItem item in found.Items) item.Selected = item.Text == id;
                window.Answer = DialogResult.Yes;
                MainWindow.Control<Button>(verifications, "buttonVerificationRemove").PerformClick();
                Assert.Equal(1, found.Items.Count);
                // Removing it leaves bill 1001 unaccounted, while the credit bill stays accounted.
                Assert.False(Convert.ToBoolean(window.Scalar("SELECT Accounted FROM Bill WHERE BillNumber = 1001")), string.Join(" | ", MainWindow.Messages));
                Assert.True(Convert.ToBoolean(window.Scalar("SELECT Accounted FROM CreditBill")));
            }
        }
    }
}
