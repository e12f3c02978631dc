/*
 * Drives the main window's bookkeeping and statistics windows end to end; each fact starts its own
 * MainWindow, seeds rows through its Insert, Seed and Scalar helpers, then works the job window's
 * controls found by name. Open raises a menu item's protected OnClick and returns the activated
 * job window. Call and several tests reach private handlers by reflection. Company must run before
 * opening any window that reads company and currency lists, and Sale and Payments build on the IDs
 * Account returns. Assertions read the database back or count the windows' list rows.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.Form1
{
    // The bookkeeping and statistics jobs as the main window opens them. Unlicensed, their menus are
    // hidden, so each test raises the menu item's Click behind the licence check.
    public class BookkeepingTests
    {
        /// <summary>
        /// Appended after the last value of a VALUES list so a raw INSERT also fills DateCreated,
        /// DateModified, UserCreated and UserModified; it begins with a comma, so the text before
        /// it must end on a value.
        /// </summary>
        const string Stamp = ",'2020-01-01','2020-01-01','admin','admin'";

        /// <summary>
        /// Looks up a non-public instance method of Ekonomi.Form1 by name, runs it on the window's
        /// form, then pumps the message queue so UI work the method queued is done before the
        /// caller goes on.
        /// </summary>
        static void Call(MainWindow window, string method, params object[] args)
        {
            typeof(Ekonomi.Form1).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window.Form, args);
            Application.DoEvents();
        }

        // Opens a job by its menu item's Click (hidden items take no PerformClick) and activates its
        // window, as the window manager would.
        static T Open<T>(MainWindow window, string item, string field) where T : Form
        {
            // Calling the protected OnClick raises Click directly, so the menu handler runs even
            // though the item is hidden.
            typeof(ToolStripItem).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window.Find<ToolStripItem>(item), new object[] { EventArgs.Empty });
            // Lets the handler's show and layout messages be processed before the job window is
            // looked up.
            Application.DoEvents();
            var form = window.Find<T>(field);
            window.Activate(form);
            // The failure message joins the messages MainWindow recorded, so a handler that
            // stopped before showing its window reports why.
            Assert.True(form.Visible, string.Join(" | ", MainWindow.Messages));
            return form;
        }

        /// <summary>
        /// Searches the whole control tree of the form and takes the first match; an unknown name
        /// throws IndexOutOfRangeException on the empty array, and a wrong type throws
        /// InvalidCastException.
        /// </summary>
        static C Get<C>(Form form, string name) where C : Control => (C)form.Controls.Find(name, true)[0];

        // A company Acme AB and the currency SEK, loaded into the windows' lists as the main window
        // reloads them after its company and currency dialogs.
        static void Company(MainWindow window)
        {
            // Only the name and organisation number hold text; every other text column is an empty
            // string.
            window.Scalar("INSERT INTO Company (Active,Account,Address1,Address2,Bankgiro,BillPath1,BillPath2,BillPath3,BillPath4,BillPath5,BillPath6,BillPath7,City,Country,Email,Fax,Name,OrganisationNumber,Phone,PlusGiro,Web,ZipCode,DateCreated,DateModified,UserCreated,UserModified) VALUES (1,'','','','','','','','','','','','','','','','Acme AB','556123-4567','','','',''" + Stamp + ")");
            // The currency row is active and marked as the default, with two decimals and SEK as
            // the code the job windows' currency boxes are later set to.
            window.Scalar("INSERT INTO Currency (Active,Abbreviation,Decimals,DefaultCurrency,Divider,[Ignore],International,Name,Redebit,[Round],RoundDown,RoundUp,StringDivider,Suffix,UseAbbreviation,UseInternational,DateCreated,DateModified,UserCreated,UserModified) VALUES (1,'kr',2,1,0,0,'SEK','Krona',0,0,0,0,'',1,1,0" + Stamp + ")");
            // Currencies are reread from the database before the currency settings and company
            // lists are refreshed.
            Call(window, "UpdateCurrenciesFromDatabase");
            Call(window, "UpdateCurrencySettings");
            Call(window, "UpdateCompanyLists");
        }

        /// <summary>
        /// Inserts an active account of type 1 and returns the new row's ID, which callers use as
        /// VerificationAccountID.
        /// </summary>
        static long Account(MainWindow window, int number, string name) =>
            window.Insert("VerificationAccount", "Active", true, "Name", name, "Number", number, "Type", 1, "DateCreated", DateTime.Now, "DateModified", DateTime.Now, "UserCreated", "admin", "UserModified", "admin");

        // Verification A 7 "Sale" of today: 100 to the bank, -100 to sales.
        static void Sale(MainWindow window)
        {
            // The verification below uses CompanyID 1, so in a fresh database Company must already
            // have inserted its company.
            long bank = Account(window, 1930, "Bank"), sales = Account(window, 3010, "Sales");
            long id = window.Insert("Verification", "Active", true, "CompanyID", 1, "Currency", "SEK", "Date", DateTime.Today, "Exported", false, "Number", 7, "Serie", "A", "TableID", 0, "TableName", "Bill", "Text", "Sale", "DateCreated", DateTime.Now, "DateModified", DateTime.Now, "UserCreated", "admin", "UserModified", "admin");
            // The two posts sum to zero: 100 on the bank account and -100 on sales.
            foreach (var (account, amount) in new[] { (bank, 100.0), (sales, -100.0) })
                window.Insert("VerificationPost", "Active", true, "Amount", amount, "Text", "", "VerificationAccountID", account, "VerificationID", id);
        }

        [Fact]
        public void AccountsSavesANewAccount()
        {
            using (var window = MainWindow.Start())
            {
                // The accounts window is opened as a plain Form because the test reaches its
                // controls only by name; no company is seeded.
                var form = Open<Form>(window, "ToolStripMenuItemAccounts", "AccountsForm");
                Get<TextBox>(form, "textBoxNumber").Text = "1930";
                Get<TextBox>(form, "textBoxName").Text = "Bank";
                var type = Get<ComboBox>(form, "comboBoxType");
                // Picks the last account type offered, whatever the list holds.
                type.SelectedIndex = type.Items.Count - 1;
                Get<Button>(form, "buttonSaveNew").PerformClick();
                Assert.Equal("Bank", window.Scalar("SELECT Name FROM VerificationAccount WHERE Number = 1930"));
                Assert.Equal(1, Get<ListView>(form, "listViewAccount").Items.Count);
                // A second account with the same number is refused.
                Get<Button>(form, "buttonSaveNew").PerformClick();
                // The count stays at one because the second click, made with the same number still
                // entered, added no row.
                Assert.Equal(1L, Convert.ToInt64(window.Scalar("SELECT COUNT(*) FROM VerificationAccount")));
            }
        }

        [Fact]
        public void VerificationYearAddsAYearFromTheDateDialog()
        {
            using (var window = MainWindow.Start())
            {
                // Seeding comes before Open so the company and currency are in the lists the year
                // window's boxes offer.
                Company(window);
                var form = Open<Ekonomi.VerificationYear>(window, "toolStripMenuItemVerificationYear", "VerificationYearForm");
                form.comboBoxCompany.Text = "Acme AB";
                form.comboBoxCurrency.Text = "SEK";
                // Add shows the date dialog; the year is only written when that dialog's OK is
                // clicked.
                Get<Button>(form, "buttonAdd").PerformClick();
                Assert.True(form.VerificationYearDateForm.Visible);
                form.VerificationYearDateForm.buttonOK.PerformClick();
                Application.DoEvents();
                // With the dialog's dates untouched, the saved year ends on 31 December of the
                // current year.
                Assert.Equal(new DateTime(DateTime.Today.Year, 12, 31), Convert.ToDateTime(window.Scalar("SELECT DateEnd FROM VerificationYear WHERE Currency = 'SEK'")));
                // The next year starts the day after the last one ends.
                Get<Button>(form, "buttonAdd").PerformClick();
                // Once a year ending 31 December is saved, the dialog proposes 1 January of the
                // following year as its start.
                Assert.Equal(new DateTime(DateTime.Today.Year + 1, 1, 1), form.VerificationYearDateForm.dateTimePickerFrom.Value.Date);
            }
        }

        [Fact]
        public void VerificationTemplateSavesATemplateWithItsFirstPost()
        {
            using (var window = MainWindow.Start())
            {
                Company(window);
                // This account is the one the template's account box can offer.
                Account(window, 1510, "Customers");
                var form = Open<Ekonomi.VerificationTemplate>(window, "ToolStripMenuItemVerificationTemplate", "VerificationTemplateForm");
                form.comboBoxCompany.Text = "Acme AB";
                form.comboBoxCurrency.Text = "SEK";
                form.comboBoxTransaction.SelectedIndex = 1;
                // Setting SelectedIndex in code doesn't raise SelectionChangeCommitted, which
                // fires only on a user's choice, so the handler is invoked directly to refill the
                // boxes that depend on the transaction.
                typeof(Ekonomi.VerificationTemplate).GetMethod("comboBoxTransaction_SelectionChangeCommitted", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
                foreach (var name in new[] { "comboBoxTransactionType", "comboBoxSide", "comboBoxAccount" })
                {
                    var box = Get<ComboBox>(form, name);
                    // Each box takes its last entry; the handler above must have filled it, since
                    // an empty box gets index -1.
                    box.SelectedIndex = box.Items.Count - 1;
                }
                Get<Button>(form, "buttonAdd").PerformClick();
                // The join counts posts of templates in this currency; one shows Add saved the
                // template together with the post chosen above.
                Assert.Equal(1L, Convert.ToInt64(window.Scalar("SELECT COUNT(*) FROM VerificationTemplatePost p JOIN VerificationTemplate t ON t.VerificationTemplateID = p.VerificationTemplateID WHERE t.Currency = 'SEK'")));
                Assert.Equal(1, Get<ListView>(form, "listViewPosts").Items.Count);
            }
        }

        // Payments not bound to a bill, and the company's payment template debiting the bank, listed
        // in the Verification window; with a payment file, the payments are its own and the file is listed.
        static Ekonomi.Verification Payments(MainWindow window, long bank, int count, long ocrFile = -1)
        {
            Company(window);
            // Type 2 is used for payments without a file and 3 with one; the same number becomes
            // the template's TransactionType and indexes form.transaction to choose the window's
            // transaction.
            int type = ocrFile < 0 ? 2 : 3;
            long template = window.Insert("VerificationTemplate", "Active", true, "CompanyID", 1, "Currency", "SEK", "Text", "Payments", "TransactionType", type.ToString(), "DateCreated", DateTime.Now, "DateModified", DateTime.Now, "UserCreated", "admin", "UserModified", "admin");
            // The template's one post debits the bank account passed in, so booking puts the
            // payment amount there.
            window.Insert("VerificationTemplatePost", "Active", true, "AmountType", 3, "Debit", true, "VerificationAccountID", bank, "VerificationTemplateID", template);
            // BillID -1 binds each payment to no bill, and Accounted false leaves it waiting to be
            // booked; OCRfileID is -1 unless a file is given.
            var payment = new object[] { "Active", true, "Accounted", false, "Amount", 250.0, "Avdragskod", 0, "Avi", 0, "BillID", -1, "Currency", "SEK", "DoNotAccount", false, "Finalised", false, "Imported", false, "OCRfileID", ocrFile, "PaymentCode", 0, "PaymentDate", DateTime.Today, "Reference", "Paid", "DateCreated", DateTime.Now, "DateModified", DateTime.Now, "UserCreated", "admin", "UserModified", "admin" };
            // Every payment gets the shared values plus fourteen text columns set to empty
            // strings, as name and value pairs like the other Insert calls.
            for (int i = 0; i < count; i++)
                window.Insert("Payment", payment.Concat(new[] { "Address", "BGC", "City", "Comment", "Country", "FromAccount", "Name1", "Name2", "OCR", "OrganisationNumber", "Text", "ToAccount", "ToBGAccount", "ZipCode" }.SelectMany(c => new object[] { c, "" })).ToArray());
            var form = Open<Ekonomi.Verification>(window, "toolStripMenuItemVerify", "VerificationForm");
            form.comboBoxCompany.Text = "Acme AB";
            form.comboBoxCurrency.Text = "SEK";
            form.comboBoxTransaction.Text = form.transaction[type];
            // As in the template test, the commit handler is invoked because setting Text in code
            // doesn't raise it.
            typeof(Ekonomi.Verification).GetMethod("comboBoxTransaction_SelectionChangeCommitted", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
            Get<CheckBox>(form, "checkBoxDate").Checked = false;
            Get<CheckBox>(form, "checkBoxIncludeNonbound").Checked = true;
            // The date box is cleared and unbound payments included before Get, so the rows just
            // inserted without a bill are listed.
            Get<Button>(form, "buttonGet").PerformClick();
            // Without a file each payment is its own row, so a count of 2 lists 2 rows; with a
            // file the file alone is listed as one row.
            Assert.Equal(ocrFile < 0 ? count : 1, Get<ListView>(form, "listViewVerification").Items.Count);
            return form;
        }

        // The window creates the verification of a payment with the template's post.
        [Fact]
        public void VerificationCreatesTheVerificationOfAPayment()
        {
            using (var window = MainWindow.Start())
            {
                long bank = Account(window, 1930, "Bank");
                var form = Payments(window, bank, 1);
                Get<Button>(form, "buttonCreate").PerformClick();
                Application.DoEvents();
                // 250 is the payment's amount, placed on the bank account by the template's debit
                // post.
                Assert.Equal(250.0, Convert.ToDouble(window.Scalar("SELECT Amount FROM VerificationPost WHERE VerificationAccountID = @a", "@a", bank)));
                // Booking marks the payment Accounted.
                Assert.True(Convert.ToBoolean(window.Scalar("SELECT Accounted FROM Payment")));
            }
        }

        // A listed payment gone before Create stops the run there; the one booked before it leaves
        // the list, so a second Create can't book it again.
        [Fact]
        public void VerificationStoppedByAMissingPaymentListsNoBookedPayment()
        {
            using (var window = MainWindow.Start())
            {
                var form = Payments(window, Account(window, 1930, "Bank"), 2);
                var list = Get<ListView>(form, "listViewVerification");
                // The first sub-item of a row holds the payment's ID; deleting the second payment
                // after listing leaves the window showing a payment that no longer exists.
                window.Scalar("DELETE FROM Payment WHERE PaymentID = @p", "@p", list.Items[1].SubItems[0].Text);
                Get<Button>(form, "buttonCreate").PerformClick();
                Application.DoEvents();
                // One verification means the first payment was booked before the run stopped at
                // the deleted one.
                Assert.Equal(1L, Convert.ToInt64(window.Scalar("SELECT COUNT(*) FROM Verification")));
                Assert.Equal(1, list.Items.Count);
            }
        }

        // A listed payment file whose payment is gone before Create stops after its voucher was
        // begun; no active voucher is left for the file that stays unbooked.
        [Fact]
        public void VerificationStoppedInAPaymentFileLeavesNoActiveVoucher()
        {
            using (var window = MainWindow.Start())
            {
                // The file's ID is passed on, so the payment is inserted as part of this file.
                long file = window.Seed("OCRfile", "Active", true, "Accounted", false, "OCRDate", DateTime.Today, "TotalAmount", 250.0);
                var form = Payments(window, Account(window, 1930, "Bank"), 1, file);
                // Active is written as the text 'False', the form the count below compares with
                // 'True', so the file's payment is gone for Create while the file stays listed.
                window.Scalar("UPDATE Payment SET Active = 'False'");
                Get<Button>(form, "buttonCreate").PerformClick();
                Application.DoEvents();
                Assert.True(0L == Convert.ToInt64(window.Scalar("SELECT COUNT(*) FROM Verification WHERE Active = 'True'")), string.Join(" | ", MainWindow.Messages));
                // The file stays unaccounted because its payment could not be booked.
                Assert.False(Convert.ToBoolean(window.Scalar("SELECT Accounted FROM OCRfile")));
            }
        }

        [Fact]
        public void VerificationListFindsAVerificationByTextAndShowsItsPosts()
        {
            using (var window = MainWindow.Start())
            {
                Company(window);
                Sale(window);
                var form = Open<Ekonomi.VerificationList>(window, "ToolStripMenuItemVerificationList", "VerificationListForm");
                form.comboBoxCompany.Text = "Acme AB";
                // Only the text search is switched on; "Sal" is a leading part of the voucher text
                // "Sale", so a partial match must find it.
                Get<CheckBox>(form, "checkBoxSearchText").Checked = true;
                Get<TextBox>(form, "textBoxSearchText").Text = "Sal";
                Get<Button>(form, "buttonSearch").PerformClick();
                var list = Get<ListView>(form, "listViewVerification");
                Assert.Equal(1, list.Items.Count);
                list.Items[0].Selected = true;
                // After the row is selected in code, the private SelectVerification is called to
                // load the chosen voucher into the detail controls.
                typeof(Ekonomi.VerificationList).GetMethod("SelectVerification", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
                Assert.Equal("Sale", Get<TextBox>(form, "textBoxText").Text);
                // The two posts are the bank and sales posts written by Sale.
                Assert.Equal(2, Get<ListView>(form, "listViewPosts").Items.Count);
            }
        }

        [Fact]
        public void VerificationExportWritesTheYearToAnSieFile()
        {
            using (var window = MainWindow.Start())
            {
                Company(window);
                Sale(window);
                var form = Open<Ekonomi.VerificationExport>(window, "ToolStripMenuItemExport", "VerificationExportForm");
                form.comboBoxCompany.Text = "Acme AB";
                form.comboBoxCurrency.Text = "SEK";
                // Starting the range on 1 January of the current year puts today's voucher inside
                // it.
                Get<DateTimePicker>(form, "dateTimePickerFrom").Value = new DateTime(DateTime.Today.Year, 1, 1);
                // Limits the export to vouchers not yet exported; Sale writes its voucher with
                // Exported false.
                Get<CheckBox>(form, "checkBoxNotExported").Checked = true;
                // The path is a fresh temporary name with ".si" appended, so Export writes to a
                // file that doesn't exist yet.
                string file = System.IO.Path.GetTempFileName() + ".si";
                // Export is called with the path directly, so no file dialog is involved.
                typeof(Ekonomi.VerificationExport).GetMethod("Export", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { file });
                Assert.True(System.IO.File.Exists(file), string.Join(" | ", MainWindow.Messages));
                // "#VER A 7" is the SIE line for series A, number 7, the voucher Sale inserted.
                Assert.Contains("#VER A 7", System.IO.File.ReadAllText(file));
                // Exporting also marks the voucher as Exported, so the not-exported filter would
                // skip it next time.
                Assert.True(Convert.ToBoolean(window.Scalar("SELECT Exported FROM Verification")));
            }
        }

        // A new profile with one collection over the chosen period: the data fill the first free
        // table view, one row a collection, and its chart one series a row.
        [Fact]
        public void StatisticsDataDrawsTheCollectedDataInATableView()
        {
            using (var window = MainWindow.Start())
            {
                // The statistics window needs no company or currency seeded.
                var form = Open<Ekonomi.StatisticsData>(window, "ToolStripMenuItemStatisticsDocuments", "StatisticsDataForm");
                Get<Button>(form, "buttonProfileNew").PerformClick();
                Get<Button>(form, "buttonCollectionNew").PerformClick();
                var period = Get<ComboBox>(form, "comboBoxPeriod");
                // Chooses the last period offered.
                period.SelectedIndex = period.Items.Count - 1;
                Get<Button>(form, "buttonCollectData").PerformClick();
                Application.DoEvents();
                // Single throws unless exactly one table view is visible, so this also checks that
                // the data went to a single view.
                var view = form.StatisticsTableViewForm.Single(v => v.Visible);
                Assert.Equal(1, view.dataGridView.Rows.Count);
                // With one collection there is one row and so one series.
                Assert.Single(view.chart.Series);
            }
        }
        // The table view's switch button shows the chart, then the table again.
        [Fact]
        public void StatisticsTableViewSwitchesBetweenChartAndTable()
        {
            using (var window = MainWindow.Start())
            {
                var form = Open<Ekonomi.StatisticsData>(window, "ToolStripMenuItemStatisticsDocuments", "StatisticsDataForm");
                Get<Button>(form, "buttonProfileNew").PerformClick();
                Get<Button>(form, "buttonCollectionNew").PerformClick();
                // Unlike the test above, the period is left at its default before collecting.
                Get<Button>(form, "buttonCollectData").PerformClick();
                Application.DoEvents();
                var view = form.StatisticsTableViewForm.Single(v => v.Visible);
                var button = Get<Button>(view, "buttonSwitch");
                button.PerformClick();
                // The button's text is the failure message, so a failed check shows the label the
                // button had after the click.
                Assert.True(view.chart.Visible && !view.dataGridView.Visible, button.Text);
                button.PerformClick();
                Assert.True(view.dataGridView.Visible && !view.chart.Visible, button.Text);
            }
        }
    }
}
