/*
 * Reproduces particular wrong results in the main window's list jobs. Each test drives the window
 * through seeded rows, list rows added by hand, and protected Control event methods called by
 * reflection, then asserts on the database or on the lists. Said joins the messages the window has
 * collected and is passed as the failure text, so a failed assert shows what the window reported.
 * Key, and the OnMouseDown and OnColumnClick calls, run the same handlers that a real key press,
 * mouse press or header click would run, without needing a shown window.
 */
using System.Reflection;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.Form1
{
    /// <summary>Wrong results in the main window's list jobs, each seen failing before its mend.</summary>
    public class ListJobFaultTests
    {
        /// <summary>
        /// Read fresh on each use, so it holds every message raised up to the failing assert.
        /// </summary>
        static string Said => string.Join(" | ", MainWindow.Messages);

        /// <summary>
        /// Raises the list's KeyDown handlers through the protected OnKeyDown, as a key press on
        /// that list would.
        /// </summary>
        static void Key(ListView list, Keys key) =>
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { new KeyEventArgs(key) });

        // Delete on an agreement document's agreements takes the chosen one off the document (after Yes);
        // Delete on the bill's posts leaves the document's agreements alone.
        [Fact]
        public void DeleteKeyRemovesTheAgreementFromItsDocumentOnly()
        {
            using (var window = MainWindow.Start())
            {
                window.Seed("Customer", "Active", true, "CustomerNumber", 1001, "Name", "Anna");
                window.Seed("TemplateAgreement", "Active", true, "Number", 1, "Name", "Service", "VatID", 1);
                // The literal 1 keys take the customer and agreement template seeded just before,
                // as the first rows of their tables.
                window.Seed("OrderAgreement", "Active", true, "CustomerID", 1, "OrderNumber", 17, "TemplateAgreementID", 1);
                window.Seed("DocumentAgreement", "Active", true, "CustomerID", 1, "Number", 5, "Title", "Service agreement");
                window.Seed("DocumentAgreementPost", "Active", true, "DocumentAgreementID", 1, "OrderAgreementID", 1);
                window.Find<TabControl>("tabControlMain").SelectedTab = window.Find<TabPage>("tabPageDocument");
                window.Find<TabControl>("tabControlDocument").SelectedTab = window.Find<TabPage>("tabPageAgreementDocument");
                var list = window.Find<ListView>("listViewAgreementDocument");
                // The document row is added by hand with only its number; activating it loads that
                // document's agreements into the post list.
                list.Items.Add("5");
                MainWindow.Activate(list, 0);
                var posts = window.Find<ListView>("listViewAgreementDocumentPost");
                Assert.True(posts.Items.Count == 1, Said);
                posts.Items[0].Selected = true;
                // Answer is the reply given to the confirmation question that a delete asks.
                window.Answer = DialogResult.Yes;
                // Delete on the bill's post list goes first and must leave the document's
                // agreement active.
                Key(window.Find<ListView>("listViewAgreementPost"), Keys.Delete);
                Assert.Equal(true, window.Scalar("SELECT Active FROM DocumentAgreementPost"));
                Key(posts, Keys.Delete);
                // false.Equals is used so that a null or wrongly typed value from Scalar fails the
                // assert with the messages instead of throwing.
                Assert.True(false.Equals(window.Scalar("SELECT Active FROM DocumentAgreementPost")), Said);
                Assert.Empty(posts.Items);
            }
        }

        // A reminder's due follow-up note is listed with the reminder's number, and choosing it opens that reminder.
        [Fact]
        public void FollowUpNoteOfAReminderOpensTheReminder()
        {
            using (var window = MainWindow.Start())
            {
                window.Seed("Customer", "Active", true, "CustomerNumber", 1001, "Name", "Anna");
                window.Seed("Bill", "Active", true, "BillNumber", 40, "CustomerID", 1);
                window.Seed("BillRemind", "Active", true, "Number", 3, "BillID", 1);
                // The note is dated two days back with its follow-up one day back, so it counts as
                // due today.
                window.Seed("TableNote", "Active", true, "TableName", "BillRemind", "TableID", 1, "Comment", "Call", "FollowUp", true,
                    "Date", System.DateTime.Today.AddDays(-2), "FollowUpDate", System.DateTime.Today.AddDays(-1));
                window.Click("ToolStripMenuItemTableNoteFollowUp");
                var form = window.Find<Form>("NoteFollowUpForm");
                window.Activate(form);
                var list = MainWindow.Control<ListView>(form, "listViewNote");
                Assert.True(list.Items.Count == 1, Said);
                // The fourth value must be the reminder's number 3, not the bill number 40.
                Assert.Equal("3", list.Items[0].SubItems[3].Text);
                MainWindow.Activate(list, 0);
                Assert.Equal("3", window.Find<TextBox>("textBoxBillRemindNumber").Text);
            }
        }

        // The customer list menu on the reminder list and on the credit note list lists the customers of their rows.
        [Fact]
        public void CustomerListMenuListsTheCustomersOfRemindersAndCreditNotes()
        {
            using (var window = MainWindow.Start())
            {
                long company = window.Seed("Company", "Active", true, "Name", "Acme");
                foreach (var n in new[] { 7, 8 })
                    window.Seed("Customer", "Active", true, "CompanyID", company, "CustomerNumber", n, "Name", "Kund " + n);
                // CustomerID 2 is the second customer seeded, number 8, so the menu must list 8
                // and not 7.
                window.Seed("Bill", "Active", true, "BillNumber", 40, "CustomerID", 2);
                window.Seed("BillRemind", "Active", true, "Number", 3, "BillID", 1);
                window.Seed("CreditBill", "Active", true, "BillNumber", 50, "CustomerID", 2);
                foreach (var (name, row) in new[] { ("listViewBillRemind", "3"), ("listViewCreditBill", "50") })
                {
                    var rows = window.Find<ListView>(name);
                    rows.Items.Add(row);
                    // A left mouse press makes this list the one the customer list menu acts on,
                    // as a click would.
                    typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(rows, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
                    MainWindow.Fire(window.Find<object>("toolStripMenuItemCustomerList"));
                    var list = window.Find<ListView>("listViewCustomerList");
                    Assert.True(list.Items.Count == 1, name + ": " + Said);
                    Assert.Equal("8", list.Items[0].Text);
                    // The customer list is emptied so the next pass counts only its own customers.
                    list.Items.Clear();
                }
            }
        }

        // The stock lists sort as the others: a click on another column starts ascending, even after a descending sort;
        // the offer and OCR import lists (no sort handler) sort so too.
        [Fact]
        public void StockOfferAndImportListsSortANewColumnAscending()
        {
            using (var window = MainWindow.Start())
            {
                foreach (var name in new[] { "listViewStockTemplate", "listViewStockTransaction", "listViewOffer", "listViewImport" })
                {
                    var list = window.Find<ListView>(name);
                    // The rows hold 2, 1, 3 in the first column and b, c, a in the second.
                    foreach (var row in new[] { new[] { "2", "b" }, new[] { "1", "c" }, new[] { "3", "a" } })
                        list.Items.Add(new ListViewItem(row));
                    // Clicks on column 0, column 0 again, then column 1: the second click on the
                    // same column sorts 3, 2, 1 descending, and the switch to column 1 must sort
                    // ascending to a, b, c and not carry the descending order over.
                    foreach (int column in new[] { 0, 0, 1 })
                        typeof(ListView).GetMethod("OnColumnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { new ColumnClickEventArgs(column) });
                    Assert.Equal("a b c", string.Join(" ", System.Linq.Enumerable.Select(System.Linq.Enumerable.Cast<ListViewItem>(list.Items), i => i.SubItems[1].Text)));
                }
            }
        }

        // Tools > Mass Update on the offer list: the chosen column of every listed offer gets the new value; Add Note,
        // offered with it, notes every listed offer.
        [Fact]
        public void MassUpdateAndAddNoteActOnTheListedOffers()
        {
            using (var window = MainWindow.Start())
            {
                window.Seed("Customer", "Active", true, "CustomerNumber", 1001, "Name", "Anna");
                window.Seed("Offer", "Active", true, "CustomerID", 1, "Number", 8, "OurReference", "Old");
                var list = window.Find<ListView>("listViewOffer");
                // Six values with the offer number first and the customer's number third, enough
                // for the menu jobs to read the row.
                list.Items.Add(new ListViewItem(new[] { "8", "", "1001", "Anna", "", "" }));
                // A mouse press makes the offer list the current list for the Tools menu.
                typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
                // OK answers every question the mass update asks on the way.
                window.Answer = DialogResult.OK;
                window.Click("ToolStripMenuItemMassUpdate");
                var column = window.Find<Form>("MassUpdateColumnForm");
                window.Activate(column);
                // The column is picked from the column form's public Selection array by
                // reflection; that entry's Text field is what the combo box accepts as a choice.
                object reference = ((System.Array)column.GetType().GetField("Selection").GetValue(column)).GetValue(197);
                MainWindow.Control<ComboBox>(column, "comboBoxSelection").Text = (string)reference.GetType().GetField("Text").GetValue(reference);
                MainWindow.Control<Button>(column, "buttonOK").PerformClick();
                var text = window.Find<Form>("MassUpdateStringForm");
                window.Activate(text);
                MainWindow.Control<TextBox>(text, "textBox").Text = "New";
                MainWindow.Control<Button>(text, "buttonOK").PerformClick();
                // The seeded reference must be replaced in the database, not only in the list.
                Assert.True("New".Equals(window.Scalar("SELECT OurReference FROM Offer")), Said);
                window.Click("ToolStripMenuItemAddNote");
                window.Form.AddNoteForm.textBoxOther.Text = "Call back";
                window.Form.AddNoteForm.buttonOk.PerformClick();
                // The note must name the Offer table and carry the offer's own key.
                Assert.True("Offer".Equals(window.Scalar("SELECT TableName FROM TableNote WHERE Comment = 'Call back' AND TableID = (SELECT OfferID FROM Offer)")), Said);
            }
        }
    }
}
