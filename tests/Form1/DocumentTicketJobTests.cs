/*
 * UI tests that start the whole program through the MainWindow helper and drive its document,
 * ticket and e-mail screens like a user would. Each test seeds database rows, picks tabs by
 * control name, fills in fields and fires buttons or menu items. It then reads values back from
 * the database with Scalar or from the controls. Seeded rows get IDs in insertion order from 1, so
 * literal IDs such as 1 and 2 in the queries and seeds point at the first and second rows seeded.
 * Every assertion that can fail for reasons the program reports passes Said, so the program's
 * shown messages end up in the failure output.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.Form1
{
    /// <summary>The document tabs' jobs (agreement document, cancel confirmation, customer document) and the tickets' jobs, from the program's start.</summary>
    public class DocumentTicketJobTests
    {
        /// <summary>
        /// Selects a page of a tab control, both looked up by name, the same way a user's click on
        /// the tab would.
        /// </summary>
        static void Tab(MainWindow window, string control, string page) => window.Find<TabControl>(control).SelectedTab = window.Find<TabPage>(page);

        /// <summary>
        /// Joins every message the program has shown so far with " | ". Assertions use it as their
        /// failure text, so a failed save shows why the program refused it.
        /// </summary>
        static string Said => string.Join(" | ", MainWindow.Messages);

        // A document of each kind: saved new for the typed customer, changed, commented, given a note, cleared, found by
        // its search and loaded from the list, then deleted.
        [Theory]
        [InlineData("Agreement", "tabPageAgreementDocument", "buttonAgreementDocumentSearch", "listViewAgreementDocument", "DocumentAgreement")]
        [InlineData("CancelConfirm", "tabPageCancelConfirm", "buttonCancelConfirmSearch", "listViewCancelConfirm", "DocumentCancel")]
        [InlineData("Document", "tabPageCustomerDocument", "buttonDocumentSearch", "listViewDocument", "DocumentCustomer")]
        public void DocumentIsSavedChangedFoundAndDeleted(string kind, string page, string search, string listName, string table)
        {
            using (var window = MainWindow.Start())
            {
                // A customer must exist before the customer number 1001 typed below can be saved
                // with the document.
                window.Seed("Customer", "Active", true, "CustomerNumber", 1001, "Name", "Anna");
                Tab(window, "tabControlMain", "tabPageDocument");
                // The inner tab control picks which of the three document kinds is tested. The
                // kind string builds every control name, e.g. "textBox" + "Agreement" + "Title".
                Tab(window, "tabControlDocument", page);
                var title = window.Find<TextBox>("textBox" + kind + "Title");
                window.Find<ComboBox>("comboBox" + kind + "CustomerNumber").Text = "1001";
                title.Text = "First";
                MainWindow.Fire(window.Find<Button>("button" + kind + "SaveNew"));
                // Only this one document exists, so filtering on Active = 1 just confirms that the
                // new row is active.
                Assert.True("First".Equals(window.Scalar("SELECT Title FROM " + table + " WHERE Active = 1")), Said);
                // With the table empty before the save, the first document gets number 1, and the
                // form shows it after saving.
                Assert.Equal("1", window.Find<TextBox>("textBox" + kind + "Number").Text);
                title.Text = "Second";
                MainWindow.Fire(window.Find<Button>("button" + kind + "SaveChanges"));
                Assert.Equal("Second", window.Scalar("SELECT Title FROM " + table));
                MainWindow.Fire(window.Find<Button>("button" + kind + "Comment"));
                var comments = window.Find<Form>("CommentsForm");
                // The comment window must be active before its controls are filled and saved, and
                // the main form is reactivated afterwards so later Find calls and fires act on it.
                window.Activate(comments);
                MainWindow.Control<TextBox>(comments, "textBoxComment").Text = "Signed";
                MainWindow.Fire(MainWindow.Control<Button>(comments, "buttonSave"));
                window.Activate(window.Form);
                Assert.True("Signed".Equals(window.Scalar("SELECT Comment FROM " + table)), Said);
                MainWindow.Fire(window.Find<Button>("button" + kind + "Note"));
                var note = window.Form.NoteForm;
                window.Activate(note);
                var text = MainWindow.Control<TextBox>(note, "textBoxOther");
                // The note text box gets the focus before its text is set, matching how a user
                // types into it.
                text.Focus();
                text.Text = "Call back";
                MainWindow.Fire(MainWindow.Control<Button>(note, "buttonSaveNew"));
                // The note is stored in TableNote against the document's table name and its ID,
                // which is 1 because it is the first row of that table.
                Assert.Equal(table, window.Scalar("SELECT TableName FROM TableNote WHERE Comment = 'Call back' AND TableID = 1"));
                MainWindow.Fire(MainWindow.Control<Button>(note, "buttonClose"));
                window.Activate(window.Form);
                // Clear empties the fields without touching the database; the search below proves
                // the document can still be found.
                MainWindow.Fire(window.Find<Button>("button" + kind + "Clear"));
                Assert.Equal("", title.Text);
                var list = window.Find<ListView>(listName);
                // The list is emptied first, so the assertion shows that the search itself filled
                // it and did not rely on rows left from the save.
                list.Items.Clear();
                MainWindow.Fire(window.Find<Button>(search));
                Assert.Equal(new[] { "1" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
                // Activating item 0 loads that document back into the fields, which is why the
                // changed title "Second" reappears.
                MainWindow.Activate(list, 0);
                Assert.Equal("Second", title.Text);
                // The delete asks for confirmation; with the answer set to Yes it goes ahead.
                window.Answer = DialogResult.Yes;
                MainWindow.Fire(window.Find<Button>("button" + kind + "Delete"));
                // Delete keeps the row and sets Active to false. The list is emptied and the
                // fields are cleared as well.
                Assert.Equal(false, window.Scalar("SELECT Active FROM " + table));
                Assert.Empty(list.Items);
                Assert.Equal("", title.Text);
            }
        }

        // On the customer document tab, the Current menu's Tickets lists the tickets linked to the loaded document (it
        // listed none).
        [Fact]
        public void CurrentTicketsListsTheDocumentsTickets()
        {
            using (var window = MainWindow.Start())
            {
                // The value Seed returns is used as the customer's ID for the document and for
                // both tickets.
                long customer = window.Seed("Customer", "Active", true, "CustomerNumber", 1001, "Name", "Anna");
                long document = window.Seed("DocumentCustomer", "Active", true, "CustomerID", customer, "Number", 1, "Title", "Avtal");
                // Ticket 5 is linked to the document through TableName and TableID. Ticket 6 has
                // no link and must not be listed.
                window.Seed("Ticket", "Active", true, "CustomerID", customer, "Number", 5, "Title", "Fråga", "TableName", "DocumentCustomer", "TableID", document);
                window.Seed("Ticket", "Active", true, "CustomerID", customer, "Number", 6, "Title", "Annat");
                Tab(window, "tabControlMain", "tabPageDocument");
                Tab(window, "tabControlDocument", "tabPageCustomerDocument");
                MainWindow.Fire(window.Find<Button>("buttonDocumentSearch"));
                MainWindow.Activate(window.Find<ListView>("listViewDocument"), 0);
                // Checks that the document really loaded before the menu item, which acts on the
                // loaded document, is used.
                Assert.True("Avtal" == window.Find<TextBox>("textBoxDocumentTitle").Text, Said);
                MainWindow.Fire(window.Find<ToolStripMenuItem>("toolStripMenuItemCurrentTicket"));
                // Only the linked ticket's number appears in the main ticket list.
                Assert.Equal(new[] { "5" }, window.Find<ListView>("listViewMainTicket").Items.Cast<ListViewItem>().Select(i => i.Text));
            }
        }

        // The ticket tab: a ticket saved new, its note saved, cleared, chosen in the note list, changed and deleted; the
        // ticket finalised (which takes its follow-up away), given another reference, changed, cleared, found by the ticket search and deleted.
        [Fact]
        public void TicketAndItsNoteAreSavedChangedAndDeleted()
        {
            using (var window = MainWindow.Start())
            {
                window.Seed("Customer", "Active", true, "CustomerNumber", 1001, "Name", "Anna");
                // Two references are seeded, so the second one, "Bo", has ID 2, the value checked
                // in OurReferenceID further down.
                foreach (var name in new[] { "Anna", "Bo" })
                    window.Seed("OurReference", "Active", true, "Name", name);
                Tab(window, "tabControlMain", "tabPageMainTicket");
                var title = window.Find<ComboBox>("comboBoxMainTicketTitle");
                window.Find<ComboBox>("comboBoxTicketCustomerNumber").Text = "1001";
                title.Text = "Printer broken";
                MainWindow.Fire(window.Find<Button>("buttonMainTicketSaveNew"));
                var noteTitle = window.Find<ComboBox>("comboBoxTicketNoteTitle");
                noteTitle.Text = "Call back";
                // The note is saved under the ticket just saved new, which is still loaded in the
                // ticket fields.
                MainWindow.Fire(window.Find<Button>("buttonTicketNoteSaveNew"));
                Assert.True("Call back".Equals(window.Scalar("SELECT Title FROM Note")), Said);
                MainWindow.Fire(window.Find<Button>("buttonTicketNoteClear"));
                Assert.Equal("", noteTitle.Text);
                var notes = window.Find<ListView>("listViewTicketNote");
                // The column index is looked up from its header, so the check holds whatever
                // position the title column has in the list.
                Assert.Equal("Call back", notes.Items[0].SubItems[notes.Columns.IndexOf(window.Find<ColumnHeader>("columnHeaderTicketNoteTitle"))].Text);
                MainWindow.Activate(notes, 0);
                Assert.Equal("Call back", noteTitle.Text);
                window.Find<TextBox>("textBoxTicketNoteText").Text = "Called at nine";
                MainWindow.Fire(window.Find<Button>("buttonTicketNoteSaveChanges"));
                Assert.Equal("Called at nine", window.Scalar("SELECT Text FROM Note"));
                window.Answer = DialogResult.Yes;
                MainWindow.Fire(window.Find<Button>("buttonTicketNoteDelete"));
                Assert.Equal(false, window.Scalar("SELECT Active FROM Note"));
                Assert.Equal("", noteTitle.Text);
                var followUp = window.Find<CheckBox>("checkBoxMainTicketFollowUp");
                // Follow-up is ticked first so that the effect of ticking Finalised on it can be
                // seen.
                followUp.Checked = true;
                window.Find<CheckBox>("checkBoxMainTicketFinalised").Checked = true;
                // Ticking Finalised unticks Follow-up, enables the finalised date picker and
                // disables the follow-up date picker.
                Assert.False(followUp.Checked);
                Assert.True(window.Find<DateTimePicker>("dateTimePickerMainTicketFinalised").Enabled);
                Assert.False(window.Find<DateTimePicker>("dateTimePickerMainTicketFollowUp").Enabled);
                title.Text = "Printer fixed";
                window.Find<ComboBox>("comboBoxMainTicketOurReference").Text = "Bo";
                MainWindow.Fire(window.Find<Button>("buttonMainTicketSaveChanges"));
                // Choosing "Bo" as our reference stores that reference's ID, 2, on the ticket.
                Assert.Equal(2L, window.Scalar("SELECT OurReferenceID FROM Ticket"));
                Assert.True("Printer fixed".Equals(window.Scalar("SELECT Title FROM Ticket")), Said);
                Assert.Equal(true, window.Scalar("SELECT Finalised FROM Ticket"));
                // Follow-up was unticked by Finalised on screen, and the save stores that state.
                Assert.Equal(false, window.Scalar("SELECT FollowUp FROM Ticket"));
                MainWindow.Fire(window.Find<Button>("buttonMainTicketClear"));
                Assert.Equal("", title.Text);
                var list = window.Find<ListView>("listViewMainTicket");
                // Emptied so the ticket search alone has to produce the single row counted below.
                list.Items.Clear();
                MainWindow.Fire(window.Find<Button>("buttonTicketSearch"));
                Assert.Equal(1, list.Items.Count);
                MainWindow.Activate(list, 0);
                Assert.Equal("Printer fixed", title.Text);
                // No Answer is set here; Answer still holds the Yes given for the note's delete
                // above.
                MainWindow.Fire(window.Find<Button>("buttonMainTicketDelete"));
                Assert.Equal(false, window.Scalar("SELECT Active FROM Ticket"));
                Assert.Empty(list.Items);
                Assert.Equal("", title.Text);
            }
        }

        // The customer's own ticket tab: a ticket of the loaded customer saved new and changed; chosen in its list it opens
        // on the ticket tab; deleted; the fields cleared.
        [Fact]
        public void CustomersTicketIsSavedChangedOpenedAndDeleted()
        {
            using (var window = MainWindow.Start())
            {
                // Terms, delivery terms and company must already exist with these texts for the
                // customer typed below to be saved.
                window.Seed("Term", "Text", "30");
                window.Seed("TermDelivery", "Text", "Post");
                window.Seed("Company", "Active", true, "Name", "Acme");
                Tab(window, "tabControlMain", "tabPageMainCustomer");
                foreach (var (box, text) in new[] { ("Number", "1001"), ("Name", "Anna"), ("Terms", "30"), ("DeliveryTerms", "Post"), ("Company", "Acme") })
                    window.Find<ComboBox>("comboBoxCustomer" + box).Text = text;
                window.Click("buttonCustomerSaveNew");
                var title = window.Find<ComboBox>("comboBoxTicketTitle");
                title.Text = "Invoice question";
                MainWindow.Fire(window.Find<Button>("buttonTicketSaveNew"));
                // The customer saved through the form is the first customer row, ID 1, and the
                // ticket saved on its tab belongs to it.
                Assert.True("Invoice question".Equals(window.Scalar("SELECT Title FROM Ticket WHERE CustomerID = 1")), Said);
                var list = window.Find<ListView>("listViewTicket");
                // Saving a ticket on the customer's tab also lists it in that tab's own ticket
                // list.
                Assert.Equal(1, list.Items.Count);
                title.Text = "Invoice answered";
                MainWindow.Fire(window.Find<Button>("buttonTicketSaveChanges"));
                Assert.Equal("Invoice answered", window.Scalar("SELECT Title FROM Ticket"));
                // Choosing the ticket in the customer's list switches the main tab to the ticket
                // tab and loads the ticket there.
                MainWindow.Activate(list, 0);
                Assert.Same(window.Find<TabPage>("tabPageMainTicket"), window.Find<TabControl>("tabControlMain").SelectedTab);
                Assert.Equal("Invoice answered", window.Find<ComboBox>("comboBoxMainTicketTitle").Text);
                window.Answer = DialogResult.Yes;
                MainWindow.Fire(window.Find<Button>("buttonTicketDelete"));
                Assert.Equal(false, window.Scalar("SELECT Active FROM Ticket"));
                Assert.Empty(list.Items);
                // A title is typed after the delete so that Clear has something to empty.
                title.Text = "Draft";
                MainWindow.Fire(window.Find<Button>("buttonTicketClear"));
                Assert.Equal("", title.Text);
            }
        }

        // An agreement document's and a cancel confirmation's agreements: chosen in the document's agreement list, the order
        // agreement opens on the order tab. The agreement document's template button fills the title with the customer's name.
        [Fact]
        public void DocumentsAgreementOpensAndTemplateNamesTheCustomer()
        {
            using (var window = MainWindow.Start())
            {
                window.Seed("Term", "Text", "30");
                window.Seed("Company", "Active", true, "Name", "Acme");
                // The customer refers to term 1 and company 1 seeded just above.
                window.Seed("Customer", "Active", true, "CustomerNumber", 1001, "Name", "Anna", "TermID", 1, "CompanyID", 1);
                window.Seed("Vat", "Active", true, "Text", "25");
                window.Seed("TemplateAgreement", "Active", true, "Number", 1, "Name", "Service", "VatID", 1);
                // Agreement 1 with order number 17 is what both documents link to through their
                // post rows below.
                window.Seed("OrderAgreement", "Active", true, "CustomerID", 1, "OrderNumber", 17, "TemplateAgreementID", 1);
                window.Seed("DocumentAgreement", "Active", true, "CustomerID", 1, "Number", 5, "Title", "Service agreement");
                window.Seed("DocumentAgreementPost", "Active", true, "DocumentAgreementID", 1, "OrderAgreementID", 1);
                window.Seed("DocumentCancel", "Active", true, "CustomerID", 1, "Number", 6, "Title", "Cancelled");
                window.Seed("DocumentCancelPost", "Active", true, "DocumentCancelID", 1, "OrderAgreementID", 1);
                // The template title holds a %NAME% placeholder, which the program replaces with
                // the customer's name.
                window.Seed("DocumentTemplate", "Active", true, "Name", "Offer", "Title", "Agreement for %NAME%", "Text", "Dear customer");
                var order = window.Find<TextBox>("textBoxOrderAgreementOrderNumber");
                // The cancel confirmation page comes first and the agreement document page last,
                // so the agreement document page stays selected for the template step after the
                // loop.
                foreach (var (page, listName, posts) in new[] { ("tabPageCancelConfirm", "listViewCancelConfirm", "listViewCancelConfirmAgreement"), ("tabPageAgreementDocument", "listViewAgreementDocument", "listViewAgreementDocumentPost") })
                {
                    Tab(window, "tabControlMain", "tabPageDocument");
                    Tab(window, "tabControlDocument", page);
                    var list = window.Find<ListView>(listName);
                    // A row with the document number is added by hand instead of searching;
                    // activating it loads document 6 or 5.
                    list.Items.Add(page == "tabPageCancelConfirm" ? "6" : "5");
                    MainWindow.Activate(list, 0);
                    var agreements = window.Find<ListView>(posts);
                    // Loading the document fills its agreement list from its post rows, so it
                    // holds exactly one agreement.
                    Assert.True(agreements.Items.Count == 1, Said);
                    // The order number field is emptied so that the assertion proves opening the
                    // agreement filled it with 17.
                    order.Text = "";
                    MainWindow.Activate(agreements, 0);
                    Assert.Same(window.Find<TabPage>("tabPageOrder"), window.Find<TabControl>("tabControlMain").SelectedTab);
                    Assert.Equal("17", order.Text);
                }
                // Only the main tab is changed back; the inner tab control still shows the
                // agreement document page from the loop's last pass.
                Tab(window, "tabControlMain", "tabPageDocument");
                MainWindow.Fire(window.Find<Button>("buttonAgreementTemplate"));
                var form = window.Find<Ekonomi.DocumentTemplate>("DocumentTemplateForm");
                window.Activate(form);
                // The first template in the template window's list is chosen before OK applies it.
                MainWindow.Activate(MainWindow.Control<ListView>(form, "listView"), 0);
                form.buttonOK.PerformClick();
                Assert.Equal("Dear customer", window.Find<TextBox>("textBoxAgreementDescription").Text);
                // The template's text goes to the description, and its title goes to the title
                // with %NAME% replaced by the loaded document's customer's name.
                Assert.Equal("Agreement for Anna", window.Find<TextBox>("textBoxAgreementTitle").Text);
            }
        }

        // Ticks a box as a user does: it has the focus first.
        static void Tick(Form form, string name, bool value = true)
        {
            // The box is looked up by name on the given form, not on the main window.
            var box = MainWindow.Control<CheckBox>(form, name);
            box.Focus();
            box.Checked = value;
            // Handles pending window messages, so anything set off by the change is done before
            // the caller checks other controls.
            Application.DoEvents();
        }

        // The advanced search of the agreement documents and of the cancel confirmations: Finalised Yes takes No away, the
        // created box enables its dates, and the search lists the finalised documents created in the chosen month only.
        [Fact]
        public void DocumentSearchFiltersOnFinalisedAndCreated()
        {
            using (var window = MainWindow.Start())
            {
                window.Seed("Customer", "Active", true, "CustomerNumber", 1001, "Name", "Anna");
                // Each table gets three documents: 1 is finalised and created in March, 2 is
                // created in March but not finalised, and 3 is finalised but created in May. Only
                // number 1 passes both filters.
                foreach (var table in new[] { "DocumentAgreement", "DocumentCancel" })
                    foreach (var (number, finalised, created) in new[] { (1, true, new DateTime(2024, 3, 10)), (2, false, new DateTime(2024, 3, 12)), (3, true, new DateTime(2024, 5, 1)) })
                        window.Seed(table, "Active", true, "CustomerID", 1, "Number", number, "Finalised", finalised, "DateCreated", created, "Date", created);
                Tab(window, "tabControlMain", "tabPageDocument");
                foreach (var (kind, page, listName) in new[] { ("Agreement", "tabPageAgreementDocument", "listViewAgreementDocument"), ("CancelConfirm", "tabPageCancelConfirm", "listViewCancelConfirm") })
                {
                    Tab(window, "tabControlDocument", page);
                    MainWindow.Fire(window.Find<Button>("button" + kind + "AdvancedSearch"));
                    var search = window.Find<Form>("DocumentSearchForm");
                    window.Activate(search);
                    // The search form's choices are cleared first, so each pass of the loop starts
                    // from the same state.
                    MainWindow.Fire(MainWindow.Control<Button>(search, "buttonClear"));
                    // No is ticked before Yes, so the assertion shows that ticking Yes takes No
                    // away.
                    Tick(search, "checkBoxFinalisedNo");
                    Tick(search, "checkBoxFinalisedYes");
                    Assert.False(MainWindow.Control<CheckBox>(search, "checkBoxFinalisedNo").Checked);
                    var from = MainWindow.Control<DateTimePicker>(search, "dateTimePickerCreatedFrom");
                    // The created date pickers stay disabled until the created box is ticked.
                    Assert.False(from.Enabled);
                    Tick(search, "checkBoxCreated");
                    Assert.True(from.Enabled);
                    from.Value = new DateTime(2024, 3, 1);
                    // Setting From raises the To picker's MinDate to the same date, so To cannot
                    // be set earlier than From.
                    Assert.Equal(new DateTime(2024, 3, 1), MainWindow.Control<DateTimePicker>(search, "dateTimePickerCreatedTo").MinDate);
                    MainWindow.Control<DateTimePicker>(search, "dateTimePickerCreatedTo").Value = new DateTime(2024, 3, 31);
                    MainWindow.Fire(MainWindow.Control<Button>(search, "buttonSearch"));
                    // Searching lists only document 1, the finalised one created within the chosen
                    // March range.
                    Assert.Equal(new[] { "1" }, window.Find<ListView>(listName).Items.Cast<ListViewItem>().Select(i => i.Text));
                }
            }
        }

        // The ticket search: the closed date range is usable only with Closed Yes, and lists the tickets closed in it;
        // Follow-up Yes takes No away.
        [Fact]
        public void TicketSearchFiltersOnTheClosedDates()
        {
            using (var window = MainWindow.Start())
            {
                window.Seed("Customer", "Active", true, "CustomerNumber", 1001, "Name", "Anna");
                // Ticket 1 is closed inside March, ticket 2 is closed in June, and ticket 3 has a
                // March date but is not finalised. Only ticket 1 should be found.
                foreach (var (number, finalised, date) in new[] { (1, true, new DateTime(2024, 3, 10)), (2, true, new DateTime(2024, 6, 1)), (3, false, new DateTime(2024, 3, 10)) })
                    window.Seed("Ticket", "Active", true, "CustomerID", 1, "Number", number, "Title", "T" + number, "Finalised", finalised, "FinalisedDate", date);
                MainWindow.Fire(window.Find<Button>("buttonTicketSearchAdvanced"));
                var search = window.Find<Form>("TicketSearchForm");
                window.Activate(search);
                var range = MainWindow.Control<CheckBox>(search, "checkBoxFinalised");
                // The closed date range box is disabled until Closed Yes is ticked.
                Assert.False(range.Enabled);
                Tick(search, "checkBoxFinalisedYes");
                Assert.True(range.Enabled);
                Tick(search, "checkBoxFinalised");
                var from = MainWindow.Control<DateTimePicker>(search, "dateTimePickerFinalisedFrom");
                Assert.True(from.Enabled);
                from.Value = new DateTime(2024, 3, 1);
                MainWindow.Control<DateTimePicker>(search, "dateTimePickerFinalisedTo").Value = new DateTime(2024, 3, 31);
                // No then Yes shows that ticking Follow-up Yes unticks No.
                Tick(search, "checkBoxFollowUpNo");
                Tick(search, "checkBoxFollowUpYes");
                Assert.False(MainWindow.Control<CheckBox>(search, "checkBoxFollowUpNo").Checked);
                // Yes is unticked again, so no follow-up box is ticked when the search runs and
                // only the closed filters decide the result.
                Tick(search, "checkBoxFollowUpYes", false);
                MainWindow.Fire(MainWindow.Control<Button>(search, "buttonSearch"));
                Assert.Equal(new[] { "1" }, window.Find<ListView>("listViewMainTicket").Items.Cast<ListViewItem>().Select(i => i.Text));
            }
        }

        // A file of a ticket's note, kept in the note files' folder, is saved from the file list's menu to the chosen folder.
        [Fact]
        public void TicketFileIsSavedToTheChosenFolder()
        {
            using (var window = MainWindow.Start())
            {
                // A unique folder name is made for the note files; it is not created here. The
                // target folder "-to" is created, so the file has somewhere to be saved.
                string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")), target = Directory.CreateDirectory(folder + "-to").FullName;
                // Scalar also runs statements; here it changes the note-file settings, passing the
                // folder as the @folder parameter.
                window.Scalar("UPDATE Settings SET NoteFileOption = 2, NoteFileFolder = @folder", "@folder", folder);
                // The settings were changed after start, so the form's private
                // LoadDatabaseSettings is called through reflection to read them again.
                typeof(Ekonomi.Form1).GetMethod("LoadDatabaseSettings", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window.Form, null);
                window.Seed("Customer", "Active", true, "CustomerNumber", 1001, "Name", "Anna");
                Tab(window, "tabControlMain", "tabPageMainTicket");
                window.Find<ComboBox>("comboBoxTicketCustomerNumber").Text = "1001";
                window.Find<ComboBox>("comboBoxMainTicketTitle").Text = "Printer broken";
                MainWindow.Fire(window.Find<Button>("buttonMainTicketSaveNew"));
                window.Find<ComboBox>("comboBoxTicketNoteTitle").Text = "Call back";
                MainWindow.Fire(window.Find<Button>("buttonTicketNoteSaveNew"));
                // A temporary file with known text is the file that gets dropped on the file list.
                string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt");
                File.WriteAllText(file, "Error log");
                var files = window.Find<ListView>("listViewTicketFiles");
                var drop = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { file }), 0, 0, 0, DragDropEffects.All, DragDropEffects.All);
                // The protected OnDragDrop raises the list's DragDrop event with file-drop data,
                // as a real drop would. The program then keeps the file and lists it.
                typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(files, new object[] { drop });
                Assert.True(files.Items.Count == 1, Said);
                // Saving acts on the selected files, so the one listed file is selected first.
                files.Items[0].Selected = true;
                // The folder dialog is answered with the target folder while the using block runs,
                // so the save menu item writes there.
                using (MainWindow.Choose(window.Find<FolderBrowserDialog>("folderBrowserDialog"), target))
                    MainWindow.Fire(window.Find<ToolStripMenuItem>("ToolStripMenuItemTicketSaveFiles"));
                // The file is saved under its original name with its original content.
                Assert.Equal("Error log", File.ReadAllText(Path.Combine(target, Path.GetFileName(file))));
            }
        }

        // A new e-mail from a template to the chosen agreement's customer: To the bill reference (the contact named as the
        // customer's reference), Cc all references; ticking Cc all references takes Cc bill reference away.
        [Fact]
        public void EmailGoesToTheBillReferenceAndCcToAllReferences()
        {
            using (var window = MainWindow.Start())
            {
                window.Seed("Company", "Active", true, "Name", "Acme AB", "Email", "office@example.com");
                // The customer's YourReference field names the contact who becomes the bill
                // reference; the test expects the first reference row.
                window.Seed("Customer", "Active", true, "CompanyID", 1, "CustomerNumber", 1001, "Name", "Anna AB", "Email", "info@example.com", "YourReference", "Anna");
                window.Seed("YourReference", "Active", true, "CustomerID", 1, "Name", "Anna Berg", "Email", "anna@example.com");
                window.Seed("YourReference", "Active", true, "CustomerID", 1, "Name", "Bo Ek", "Email", "bo@example.com");
                window.Seed("OrderAgreement", "Active", true, "CustomerID", 1, "OrderNumber", 17);
                // The template's Text column holds the UTF-8 bytes of a Base64 string of the body.
                window.Seed("EmailTemplate", "Active", true, "Name", "Welcome", "Subject", "Hello", "AddressFrom", "office@example.com", "Text", System.Text.Encoding.UTF8.GetBytes(Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("Hi"))));
                var list = window.Find<ListView>("listViewOrderAgreement");
                list.Items.Add(new ListViewItem(new[] { "17", "Anna AB" }));
                // The form's private MouseDown handler is called directly as a left click at the
                // list's top left, which picks up the hand-added row as the chosen agreement
                // before the e-mail menu item runs.
                typeof(Ekonomi.Form1).GetMethod("listViewOrderAgreement_MouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window.Form, new object[] { list, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0) });
                MainWindow.Fire(window.Find<ToolStripMenuItem>("ToolStripMenuItemEmail"));
                var form = window.Find<Ekonomi.EmailAdd>("EmailAddForm");
                window.Activate(form);
                form.comboBoxTemplate.SelectedIndex = 0;
                // The from-template option makes the chosen template fill the new e-mail.
                MainWindow.Control<RadioButton>(form, "radioButtonFromTemplate").Checked = true;
                Tick(form, "checkBoxToBillReference");
                Tick(form, "checkBoxCcBillReference");
                // Cc bill reference is ticked before Cc all references, so the assertion shows
                // that the latter takes the former away.
                Tick(form, "checkBoxCcAllReferences");
                Assert.False(MainWindow.Control<CheckBox>(form, "checkBoxCcBillReference").Checked);
                form.buttonOK.PerformClick();
                Assert.True("anna@example.com".Equals(window.Scalar("SELECT AddressTo FROM Email")), Said);
                // Cc all references lists every reference's address, joined with " ; ".
                Assert.Equal("anna@example.com ; bo@example.com", window.Scalar("SELECT AddressCc FROM Email"));
            }
        }

        // A new e-mail scheduled for a time of its own (the box shows its date and time), copied to every customer the
        // address book found (its list's Select all, then Cc), is queued with its schedule.
        [Fact]
        public void ScheduledEmailIsCopiedToAllFoundCustomers()
        {
            using (var window = MainWindow.Start())
            {
                // Both names end in " AB", so the address book's search for "AB" finds both
                // customers.
                foreach (var (number, name) in new[] { (1, "anna"), (2, "bo") })
                    window.Seed("Customer", "Active", true, "CustomerNumber", number, "Name", name + " AB", "Email", name + "@example.com");
                MainWindow.Fire(window.Find<ToolStripMenuItem>("ToolStripMenuItemEmailShow"));
                var emails = window.Find<Ekonomi.EmailList>("EmailListForm");
                window.Activate(emails);
                MainWindow.Fire(MainWindow.Control<Button>(emails, "buttonNew"));
                var view = emails.EmailViewForm;
                var date = MainWindow.Control<DateTimePicker>(view, "dateTimePickerDate");
                // The schedule pickers stay hidden until Scheduled is ticked.
                Assert.False(date.Visible);
                Tick(view, "checkBoxScheduled");
                Assert.True(date.Visible && MainWindow.Control<DateTimePicker>(view, "dateTimePickerTime").Visible);
                date.Value = new DateTime(2030, 1, 2);
                // The date comes from the date picker and the time from the time picker; the saved
                // DateScheduled combines them.
                MainWindow.Control<DateTimePicker>(view, "dateTimePickerTime").Value = new DateTime(2030, 1, 2, 8, 30, 0);
                view.textBoxFrom.Text = "shop@example.com";
                view.textBoxTo.Text = "office@example.com";
                view.textBoxSubject.Text = "News";
                MainWindow.Fire(view.buttonTo);
                var book = emails.EmailAddressForm;
                window.Activate(book);
                MainWindow.Control<TextBox>(book, "textBoxCustomer").Text = "AB";
                MainWindow.Fire(MainWindow.Control<Button>(book, "buttonSearch"));
                var customers = MainWindow.Control<ListView>(book, "listViewCustomer");
                Assert.True(customers.Items.Count == 2, Said);
                // A right-button mouse down opens the list's context menu through the protected
                // OnMouseDown.
                typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(customers, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 1, 1, 0) });
                // Reads a field of the address form by name through reflection, public or not.
                object Item(string name) => book.GetType().GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(book);
                ((ContextMenuStrip)Item("contextMenuStrip")).Close();
                MainWindow.Fire(Item("ToolStripMenuItemSelectAll"));
                Assert.Equal(2, customers.SelectedItems.Count);
                // Cc adds the addresses of the selected customers to the e-mail's copy list.
                MainWindow.Fire(MainWindow.Control<Button>(book, "buttonCustomerCc"));
                MainWindow.Fire(book.buttonOK);
                MainWindow.Fire(view.buttonOK);
                // true.Equals(...) passes only if the stored Scheduled value is the boolean true.
                Assert.True(true.Equals(window.Scalar("SELECT Scheduled FROM Email")), Said);
                Assert.Equal(new DateTime(2030, 1, 2, 8, 30, 0), window.Scalar("SELECT DateScheduled FROM Email"));
                string cc = (string)window.Scalar("SELECT AddressCc FROM Email");
                // Both found customers' addresses must be in Cc; the order and separator are not
                // checked.
                Assert.Contains("anna@example.com", cc);
                Assert.Contains("bo@example.com", cc);
            }
        }
    }
}
