/*
 * Drives the main window through the offer tab's comment, note and advanced search buttons and the
 * customer grid's SMS menu item, and checks each result in the database or in the offer list. Each
 * test seeds rows through the window, selects the tab that holds the control, triggers it and
 * reads back what was stored. The window's collected messages serve as the failure text. The
 * document tab and the offer tab share one search form, so the second test changes that form from
 * one tab and reopens it from the other.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.Form1
{
    /// <summary>The offer tab's note, comment and advanced search buttons and the customer grid's SMS item, which
    /// nothing wired before.</summary>
    public class UnwiredButtonTests
    {
        /// <summary>
        /// Joins every message the window has collected, so a failed check shows what the program
        /// reported along the way.
        /// </summary>
        static string Said => string.Join(" | ", MainWindow.Messages);

        static void Tab(MainWindow window, string control, string page) => window.Find<TabControl>(control).SelectedTab = window.Find<TabPage>(page);

        /// <summary>
        /// Seeds a term and a delivery term inline, then an active offer for the given customer,
        /// and returns the offer's ID; the title is built from the number, so number 5 gives the
        /// title Offer 5.
        /// </summary>
        static long Offer(MainWindow window, long customer, int number, bool accepted) =>
            window.Seed("Offer", "Active", true, "Number", number, "CustomerID", customer, "Title", "Offer " + number, "Date", DateTime.Today, "Accepted", accepted,
                "TermID", window.Seed("Term", "Active", true, "Text", "30 dagar"), "TermDeliveryID", window.Seed("TermDelivery", "Active", true, "Text", "Post"));

        // An offer loaded from the list has its note and comment buttons on; the comment is saved on the offer and the
        // note is kept for the offer.
        [Fact]
        public void OfferCommentAndNoteAreSavedForTheLoadedOffer()
        {
            MainWindow.Run(window =>
            {
                long offer = Offer(window, window.Seed("Customer", "Active", true, "CustomerNumber", 1001, "Name", "Anna AB"), 5, false);
                Tab(window, "tabControlMain", "tabPageOffer");
                window.Click("buttonOfferSearch");
                // The search fills the offer list, and activating its first row loads that offer,
                // which is what turns the comment and note buttons on.
                MainWindow.Activate(window.Find<ListView>("listViewOffer"), 0);
                Assert.True(window.Find<Button>("buttonOfferComment").Enabled && window.Find<Button>("buttonOfferNote").Enabled, Said);
                window.Click("buttonOfferComment");
                var comments = window.Find<Form>("CommentsForm");
                window.Activate(comments);
                var box = MainWindow.Control<TextBox>(comments, "textBoxComment");
                box.Focus();
                box.Text = "Rabatt 10%";
                MainWindow.Control<Button>(comments, "buttonSave").PerformClick();
                window.Activate(window.Form);
                // The comment is read from the offer's own row by its ID, so a comment saved on
                // any other row would not pass.
                Assert.True("Rabatt 10%".Equals(window.Scalar("SELECT Comment FROM Offer WHERE OfferID = " + offer)), Said);
                window.Click("buttonOfferNote");
                var note = window.Form.NoteForm;
                window.Activate(note);
                var text = MainWindow.Control<TextBox>(note, "textBoxOther");
                text.Focus();
                text.Text = "Ring i maj";
                MainWindow.Control<Button>(note, "buttonSaveNew").PerformClick();
                // The note goes to the shared TableNote table, keyed by the table name Offer and
                // the offer's ID rather than by a column on the offer.
                Assert.True("Offer".Equals(window.Scalar("SELECT TableName FROM TableNote WHERE Comment = 'Ring i maj' AND TableID = " + offer)), Said);
                // The note form is closed with its own button and the main window activated again,
                // so the test ends with the main window in front.
                MainWindow.Control<Button>(note, "buttonClose").PerformClick();
                window.Activate(window.Form);
            });
        }

        // The offer's advanced search has the accepted filter on again after a document search turned it off, and
        // lists the accepted offers only.
        [Fact]
        public void OfferAdvancedSearchListsTheAcceptedOffers()
        {
            MainWindow.Run(window =>
            {
                long customer = window.Seed("Customer", "Active", true, "CustomerNumber", 1001, "Name", "Anna AB");
                Offer(window, customer, 5, true);
                Offer(window, customer, 6, false);
                // The search form is fetched before either button is pressed; the offer tab later
                // shows this same instance, and the checks on its accepted box rely on that.
                var search = window.Find<Form>("DocumentSearchForm");
                var accepted = MainWindow.Control<CheckBox>(search, "checkBoxAcceptedYes");
                Tab(window, "tabControlMain", "tabPageDocument");
                var document = window.Find<Button>("buttonDocumentAdvancedSearch");
                // Raising Click through the protected OnClick skips PerformClick's check that the
                // button can be selected, so the document button's handler runs whatever the
                // button's state; that handler turns the accepted filter off.
                typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(document, new object[] { EventArgs.Empty });
                Assert.False(accepted.Enabled);
                // The form is hidden rather than closed, so the offer tab reopens the very form
                // whose filter the document search changed.
                search.Hide();
                Tab(window, "tabControlMain", "tabPageOffer");
                window.Click("buttonOfferSearchAdvanced");
                window.Activate(search);
                Assert.True(search.Visible && accepted.Enabled, Said);
                accepted.Checked = true;
                MainWindow.Control<Button>(search, "buttonSearch").PerformClick();
                // Of offer 5 (accepted) and offer 6 (not accepted), only 5 may be listed; each
                // list item's text is the offer number.
                Assert.Equal(new[] { "5" }, window.Find<ListView>("listViewOffer").Items.Cast<ListViewItem>().Select(i => i.Text));
            });
        }

        // The customer grid's SMS item queues an SMS to the row's customer for the mobile.
        [Fact]
        public void CustomerGridSmsIsQueued()
        {
            using (var window = MainWindow.Start())
            {
                CustomerTests.CreateCustomer(window, "Nils Holm");
                window.Find<TextBox>("textBoxCustomerPhone").Text = "0701234567";
                window.Click("buttonCustomerSaveChanges");
                window.Click("buttonCustomerSearch");
                var grid = window.Find<DataGridView>("dataGridViewCustomer");
                // Setting the current cell on the first row's Name column makes that row the one
                // the menu item acts on.
                grid.CurrentCell = grid.Rows[0].Cells["Name"];
                window.Click("toolStripMenuItemListMobileSms");
                // The queued command is the text sms: followed by the saved phone number, and it
                // must sit on the only active Command row.
                Assert.True("sms:0701234567".Equals(window.Scalar("SELECT CommandString FROM Command WHERE Active = 'True'")), Said);
                // The device takes the command, so the window's wait for it ends.
                window.Scalar("UPDATE Command SET Active = 'False'");
                // The worker that waits on the pending command is looked up by name so the test
                // can wait for it to finish before the window is disposed.
                var worker = window.Find<System.ComponentModel.BackgroundWorker>("backgroundWorkerPendingCommand");
                // Polls every 20 ms and pumps messages so the worker's completion can be handled;
                // it gives up after five seconds even if the worker is still busy.
                for (var until = DateTime.Now.AddSeconds(5); worker.IsBusy && DateTime.Now < until; System.Threading.Thread.Sleep(20)) Application.DoEvents();
            }
        }
    }
}
