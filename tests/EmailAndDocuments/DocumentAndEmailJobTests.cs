/*
 * Runs jobs of the Ekonomi program end to end: each test starts the main window inside a using
 * block, seeds rows with Seed, reaches a form through tabs, buttons and menu items, then asserts
 * on what the lists show and on values read back with Scalar. Protected WinForms methods such as
 * OnItemActivate, OnLeave and OnKeyDown are invoked through reflection to stand in for double
 * clicks, focus changes and key presses. The program's file dialogs are answered by the timer that
 * Choose returns. Said joins the messages collected so far, so a failed assertion shows what the
 * program reported.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.EmailAndDocuments
{
    /// <summary>Jobs from the program's start: document and ticket searches, ticket titles and references, file links, address books, e-mails and templates, the text editor and the text search.</summary>
    public class DocumentAndEmailJobTests
    {
        /// <summary>
        /// Setting SelectedTab raises the tab control's selection events as a click on the tab
        /// would; Find must resolve both names.
        /// </summary>
        static void Tab(MainWindow window, string control, string page) => window.Find<TabControl>(control).SelectedTab = window.Find<TabPage>(page);

        /// <summary>
        /// Read anew each time, so it holds the messages up to the failing assertion; it is passed
        /// as the message of Assert.True.
        /// </summary>
        static string Said => string.Join(" | ", MainWindow.Messages);

        // The advanced document search lists the customer documents whose title holds the words.
        [Fact]
        public void DocumentSearchListsTheDocumentsWithTheTitle()
        {
            using (var window = MainWindow.Start())
            {
                // Seed takes a table name and then column and value pairs; its result is used as
                // the key of later rows, here CustomerID.
                long customer = window.Seed("Customer", "Active", true, "CustomerNumber", 1001, "Name", "Anna");
                foreach (var title in new[] { "Service offer", "Price list" })
                    window.Seed("DocumentCustomer", "Active", true, "CustomerID", customer, "Number", title.Length, "Title", title);
                Tab(window, "tabControlMain", "tabPageDocument");
                Tab(window, "tabControlDocument", "tabPageCustomerDocument");
                MainWindow.Fire(window.Find<Button>("buttonDocumentAdvancedSearch"));
                var search = window.Find<Form>("DocumentSearchForm");
                window.Activate(search);
                // "offer" matches only "Service offer", so exactly one listed document is
                // expected.
                MainWindow.Control<TextBox>(search, "textBoxTitle").Text = "offer";
                MainWindow.Fire(MainWindow.Control<Button>(search, "buttonSearch"));
                var list = window.Find<ListView>("listViewDocument");
                Assert.True(list.Items.Count == 1, Said);
                Assert.Contains(list.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>(), s => s.Text == "Service offer");
            }
        }

        // My tickets: the open tickets of the logged-in user's reference, not the finalised ones nor another's.
        [Fact]
        public void MyTicketsListsTheUsersOpenTickets()
        {
            using (var window = MainWindow.Start())
            {
                long mine = window.Seed("OurReference", "Active", true, "Name", "Admin", "UserName", "admin");
                long other = window.Seed("OurReference", "Active", true, "Name", "Bo", "UserName", "bo");
                long customer = window.Seed("Customer", "Active", true, "CustomerNumber", 1001, "Name", "Anna");
                // Three tickets: 1 is the user's and open, 2 is the user's but finalised, 3 is
                // open but belongs to the other reference, so only T1 may be listed.
                foreach (var (number, reference, finalised) in new[] { (1, mine, false), (2, mine, true), (3, other, false) })
                    window.Seed("Ticket", "Active", true, "CustomerID", customer, "Number", number, "Title", "T" + number, "OurReferenceID", reference, "Finalised", finalised);
                MainWindow.Fire(window.Find<Button>("buttonTicketSearchMine"));
                var list = window.Find<ListView>("listViewMainTicket");
                Assert.True(list.Items.Count == 1, Said);
                Assert.Contains(list.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>(), s => s.Text == "T1");
            }
        }

        // A ticket title opened from the list is changed (leaving the name box turns its quote into an acute accent, as
        // Campaign's boxes do), then deleted.
        [Fact]
        public void TicketTitleIsChangedAndDeleted()
        {
            using (var window = MainWindow.Start())
            {
                window.Seed("TicketTitle", "Active", true, "Name", "Printer", "TicketTitle", true);
                MainWindow.Fire(window.Find<ToolStripMenuItem>("toolStripMenuItemTicketTitle"));
                var form = window.Find<Form>("TicketTitleForm");
                window.Activate(form);
                var list = MainWindow.Control<ListView>(form, "listViewTicketTitle");
                Assert.True(list.Items.Count == 1, Said);
                list.Items[0].Selected = true;
                // OnItemActivate is protected; invoking it raises ItemActivate with item 0
                // selected, as a double click would, so the handler opens that title.
                typeof(ListView).GetMethod("OnItemActivate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { EventArgs.Empty });
                var name = MainWindow.Control<TextBox>(form, "textBoxName");
                name.Text = "Printer's broken";
                // Raises Leave without moving focus; it must come before saving, or the saved name
                // keeps the plain quote and the database assertion fails.
                typeof(Control).GetMethod("OnLeave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(name, new object[] { EventArgs.Empty });
                MainWindow.Fire(MainWindow.Control<Button>(form, "buttonSaveChanges"));
                // Assert.True with Equals is used so that Said becomes the failure message.
                Assert.True("Printer´s broken".Equals(window.Scalar("SELECT Name FROM TicketTitle WHERE Active = 1")), Said);
                Assert.Equal("Printer´s broken", list.Items.Cast<ListViewItem>().Single().Text);
                // Set before Delete, so the confirmation the delete asks for is answered with Yes.
                window.Answer = DialogResult.Yes;
                MainWindow.Fire(MainWindow.Control<Button>(form, "buttonDelete"));
                Assert.Empty(list.Items);
                // The query finds no active row, which holds whether the row was removed or only
                // made inactive.
                Assert.Null(window.Scalar("SELECT Name FROM TicketTitle WHERE Active = 1"));
            }
        }

        // A ticket is linked to a customer document chosen in the reference window, and Go to opens that document.
        [Fact]
        public void TicketReferenceLinksTheDocumentAndGoesToIt()
        {
            using (var window = MainWindow.Start())
            {
                long customer = window.Seed("Customer", "Active", true, "CustomerNumber", 1001, "Name", "Anna");
                window.Seed("DocumentCustomer", "Active", true, "CustomerID", customer, "Number", 5, "Title", "Service agreement", "Date", new DateTime(2024, 3, 1));
                Tab(window, "tabControlMain", "tabPageMainTicket");
                window.Find<ComboBox>("comboBoxTicketCustomerNumber").Text = "1001";
                window.Find<ComboBox>("comboBoxMainTicketTitle").Text = "Printer broken";
                // The new ticket must be saved first, so there is a row for the reference to be
                // linked to.
                MainWindow.Fire(window.Find<Button>("buttonMainTicketSaveNew"));
                MainWindow.Fire(window.Find<Button>("buttonTicketReferenceChange"));
                var form = window.Find<Ekonomi.TicketReference>("TicketReferenceForm");
                Assert.True(form.Visible, Said);
                window.Activate(form);
                // Choosing this entry of the type combo box fills listView; the test expects just
                // the one seeded document.
                form.comboBoxType.SelectedIndex = 9;
                Assert.True(form.listView.Items.Count == 1, Said);
                form.listView.Items[0].Selected = true;
                form.buttonOK.PerformClick();
                Assert.Equal("DocumentCustomer", window.Scalar("SELECT TableName FROM Ticket"));
                // TableID is the seeded document's key, 1, compared as a long.
                Assert.Equal(1L, window.Scalar("SELECT TableID FROM Ticket"));
                // The reference box shows the linked document's Number, 5, as text.
                Assert.Equal("5", window.Find<TextBox>("textBoxTicketReferenceNumber").Text);
                MainWindow.Fire(window.Find<Button>("buttonTicketReferenceGoTo"));
                Assert.Equal("Service agreement", window.Find<TextBox>("textBoxDocumentTitle").Text);
            }
        }

        // The document's files: a link to a missing file is left out with a message, Show all lists it.
        [Fact]
        public void FileLinksShowAllListsTheMissingFiles()
        {
            using (var window = MainWindow.Start())
            {
                long customer = window.Seed("Customer", "Active", true, "CustomerNumber", 1001, "Name", "Anna");
                window.Seed("DocumentCustomer", "Active", true, "CustomerID", customer, "Number", 5, "Title", "Offer");
                // GetTempFileName creates an empty file, so this link points to a file that
                // exists, while the second path does not; both point at the document with key 1.
                window.Seed("FileLink", "Active", true, "Path", System.IO.Path.GetTempFileName(), "TableName", "DocumentCustomer", "TableID", 1);
                window.Seed("FileLink", "Active", true, "Path", "/nowhere/gone.pdf", "TableName", "DocumentCustomer", "TableID", 1);
                Tab(window, "tabControlMain", "tabPageDocument");
                Tab(window, "tabControlDocument", "tabPageCustomerDocument");
                var documents = window.Find<ListView>("listViewDocument");
                // The document's number is added to the list by hand and activated instead of
                // being searched for, so the document form opens document 5.
                documents.Items.Add("5").Selected = true;
                typeof(ListView).GetMethod("OnItemActivate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(documents, new object[] { EventArgs.Empty });
                MainWindow.Fire(window.Find<ToolStripMenuItem>("ToolStripMenuItemCurrentFiles"));
                var form = window.Find<Form>("FileLinkForm");
                window.Activate(form);
                var list = MainWindow.Control<ListView>(form, "listView");
                // Only the existing file is listed at first, and the message box must not be
                // empty.
                Assert.True(list.Items.Count == 1, Said);
                Assert.NotEqual("", MainWindow.Control<TextBox>(form, "textBoxMessage").Text);
                MainWindow.Fire(MainWindow.Control<Button>(form, "buttonShowAll"));
                // Filtering on the third column's file name and comparing with a one-element array
                // asserts that the missing file appears exactly once.
                Assert.Equal(new[] { "gone.pdf" }, list.Items.Cast<ListViewItem>().Select(i => i.SubItems[2].Text).Where(n => n == "gone.pdf"));
                Assert.Equal(2, list.Items.Count);
            }
        }

        // A document from the list's menu: one document for the customer of the chosen agreement, its name put in the title.
        [Fact]
        public void DocumentMenuCreatesADocumentForTheChosenOrdersCustomer()
        {
            using (var window = MainWindow.Start())
            {
                // The literal keys 1 used below assume that each table's first seeded row gets the
                // key 1.
                window.Seed("Term", "Text", "30");
                window.Seed("Company", "Active", true, "Name", "Acme");
                window.Seed("Customer", "Active", true, "CustomerNumber", 1001, "Name", "Anna", "TermID", 1, "CompanyID", 1);
                window.Seed("OrderAgreement", "Active", true, "CustomerID", 1, "OrderNumber", 17);
                var list = window.Find<ListView>("listViewOrderAgreement");
                list.Items.Add(new ListViewItem(new[] { "17", "Anna" }));
                // A row with order number 17 is added by hand, and the private MouseDown handler
                // is called directly with a left click at x 1, y 1, before the menu item fires.
                typeof(Ekonomi.Form1).GetMethod("listViewOrderAgreement_MouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window.Form, new object[] { list, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0) });
                MainWindow.Fire(window.Find<ToolStripMenuItem>("ToolStripMenuItemDocument"));
                var form = window.Find<Ekonomi.DocumentAdd>("DocumentAddForm");
                Assert.True(form.Visible, Said);
                window.Activate(form);
                // %NAME% in the title is replaced by the customer's name, so "Offer for %NAME%"
                // must be saved as "Offer for Anna".
                form.textBoxTitle.Text = "Offer for %NAME%";
                form.textBoxText.Text = "Dear customer";
                form.buttonOK.PerformClick();
                Assert.True("Offer for Anna".Equals(window.Scalar("SELECT Title FROM DocumentCustomer WHERE CustomerID = 1")), Said);
                Assert.Equal("Dear customer", window.Scalar("SELECT Text FROM DocumentCustomer"));
            }
        }

        // The address book: the chosen customer's contacts are listed, and the one chosen goes to Cc of the new e-mail.
        // The company addresses' list empties from its menu.
        [Fact]
        public void AddressBookPutsTheContactInCc()
        {
            using (var window = MainWindow.Start())
            {
                window.Seed("Company", "Active", true, "Name", "Acme", "Email", "office@example.com");
                long customer = window.Seed("Customer", "Active", true, "CustomerNumber", 1001, "Name", "Anna Berg", "Email", "anna@example.com", "YourReference", "Anna");
                // The contact is expected after the customer's own address, in that order, in the
                // address list.
                window.Seed("YourReference", "Active", true, "CustomerID", customer, "Name", "Bo Ek", "Email", "bo@example.com");
                MainWindow.Fire(window.Find<ToolStripMenuItem>("ToolStripMenuItemEmailShow"));
                var emails = window.Find<Ekonomi.EmailList>("EmailListForm");
                window.Activate(emails);
                MainWindow.Fire(MainWindow.Control<Button>(emails, "buttonNew"));
                // The To button opens the address book, which is reached afterwards through the
                // list form's EmailAddressForm.
                MainWindow.Fire(emails.EmailViewForm.buttonTo);
                var book = emails.EmailAddressForm;
                window.Activate(book);
                // "Berg" matches only the one customer, so a single row is expected.
                MainWindow.Control<TextBox>(book, "textBoxCustomer").Text = "Berg";
                MainWindow.Fire(MainWindow.Control<Button>(book, "buttonSearch"));
                var customers = MainWindow.Control<ListView>(book, "listViewCustomer");
                Assert.True(customers.Items.Count == 1, Said);
                customers.Items[0].Selected = true;
                typeof(ListView).GetMethod("OnItemActivate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(customers, new object[] { EventArgs.Empty });
                var addresses = MainWindow.Control<ListView>(book, "listViewEmail");
                Assert.Equal(new[] { "anna@example.com", "bo@example.com" }, addresses.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
                // The second address, the contact's, is chosen for Cc; To must stay empty.
                addresses.Items[1].Selected = true;
                MainWindow.Fire(MainWindow.Control<Button>(book, "buttonEmailCc"));
                MainWindow.Fire(book.buttonOK);
                Assert.Equal("bo@example.com", emails.EmailViewForm.textBoxCc.Text);
                Assert.Equal("", emails.EmailViewForm.textBoxTo.Text);
                MainWindow.Fire(emails.EmailViewForm.buttonFrom);
                var companies = emails.EmailCompanyAddressForm;
                window.Activate(companies);
                // Choosing the company by its name fills the list with that company's address.
                MainWindow.Control<ComboBox>(companies, "comboBoxCompany").SelectedItem = "Acme";
                var list = MainWindow.Control<ListView>(companies, "listView");
                Assert.Equal("office@example.com", list.Items.Cast<ListViewItem>().Single().SubItems[1].Text);
                // The first item of the list's context menu is the one expected to empty it.
                MainWindow.Fire(list.ContextMenuStrip.Items[0]);
                Assert.Empty(list.Items);
            }
        }

        /// <summary>
        /// The RTF text is UTF-8 encoded, turned into Base64, and the Base64 string's own bytes are
        /// stored, so the Text column holds Base64 characters as bytes.
        /// </summary>
        static byte[] Body(string rtf) => System.Text.Encoding.UTF8.GetBytes(Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(rtf)));

        static void Raise(Control control, string method, EventArgs args)
        {
            // The method is looked up by name and by the exact runtime type of args, so OnKeyDown
            // is matched with KeyEventArgs. No match makes GetMethod return null, and Invoke then
            // throws a NullReferenceException.
            control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { args.GetType() }, null).Invoke(control, new object[] { args });
            Application.DoEvents();
        }

        static Ekonomi.EmailList Emails(MainWindow window)
        {
            // Opens the e-mail list from the menu and activates it; both e-mail tests start here.
            MainWindow.Fire(window.Find<ToolStripMenuItem>("ToolStripMenuItemEmailShow"));
            var emails = window.Find<Ekonomi.EmailList>("EmailListForm");
            window.Activate(emails);
            return emails;
        }

        // An e-mail that could not be sent is opened and sent again; deleted, then deleted from the deleted list, it is gone.
        [Fact]
        public void FailedEmailIsResentThenDeletedForGood()
        {
            using (var window = MainWindow.Start())
            {
                // ErrorOnSend together with an error message makes this a failed e-mail in the
                // outbox.
                window.Seed("Email", "Active", true, "AddressTo", "anna@example.com", "Subject", "Your bill", "ErrorOnSend", true, "ErrorMessage", "No server", "Text", Body(@"{\rtf1\ansi Hello}"));
                var emails = Emails(window);
                var outbox = MainWindow.Control<ListView>(emails, "listViewOut");
                Assert.True(outbox.Items.Count == 1, Said);
                outbox.Items[0].Selected = true;
                // The item is selected first, so the Click and ItemActivate handlers both read it.
                Raise(outbox, "OnClick", EventArgs.Empty);
                Raise(outbox, "OnItemActivate", EventArgs.Empty);
                // labelInfo's text is the failure message, so a hidden resend button shows what
                // the view reported.
                Assert.True(emails.EmailViewForm.buttonResend.Visible, emails.EmailViewForm.labelInfo.Text);
                MainWindow.Fire(emails.EmailViewForm.buttonResend);
                // After resending, the flag must be false and the message an empty string rather
                // than null.
                Assert.Equal(false, window.Scalar("SELECT ErrorOnSend FROM Email"));
                Assert.Equal("", window.Scalar("SELECT ErrorMessage FROM Email"));
                emails.EmailViewForm.Close();
                // Delete in the outbox moves the e-mail to the deleted list; a second Delete there
                // removes it from the list.
                Raise(outbox, "OnKeyDown", new KeyEventArgs(Keys.Delete));
                var deleted = MainWindow.Control<ListView>(emails, "listViewDeleted");
                deleted.Items[0].Selected = true;
                Raise(deleted, "OnKeyDown", new KeyEventArgs(Keys.Delete));
                Assert.Empty(deleted.Items);
                // The row is still in the table but inactive, so Scalar finds it with Active
                // false.
                Assert.Equal(false, window.Scalar("SELECT Active FROM Email"));
            }
        }

        // A template opened from its list is changed, a file attached through the attachments window's file dialog, and saved.
        [Fact]
        public void EmailTemplateIsOpenedAndChanged()
        {
            using (var window = MainWindow.Start())
            {
                window.Seed("EmailTemplate", "Active", true, "Name", "Welcome", "Subject", "Hello", "Text", Body(@"{\rtf1\ansi Hi}"));
                var emails = Emails(window);
                var templates = MainWindow.Control<ListView>(emails, "listViewTemplate");
                Assert.True(templates.Items.Count == 1, Said);
                templates.Items[0].Selected = true;
                // A double click: Click, then ItemActivate.
                Raise(templates, "OnClick", EventArgs.Empty);
                Raise(templates, "OnItemActivate", EventArgs.Empty);
                var view = emails.EmailViewForm;
                Assert.True(view.Visible, Said);
                Assert.Equal("Welcome", view.textBoxName.Text);
                view.textBoxSubject.Text = "Hello again";
                MainWindow.Fire(view.buttonAttachments);
                var attachments = view.EmailAttachmentsForm;
                Assert.True(attachments.Visible);
                string file = System.IO.Path.GetTempFileName();
                // The timer is started before the button opens the modal dialog, and using
                // disposes it after the handler returns, so it cannot answer a later dialog.
                using (Choose(attachments, "openFileDialog", file))
                    MainWindow.Fire(attachments.buttonAdd);
                attachments.Close();
                // The box shows only the file name, while the saved column must end with it.
                Assert.Equal(System.IO.Path.GetFileName(file), view.textBoxAttachments.Text);
                MainWindow.Fire(view.buttonOK);
                Assert.True("Hello again".Equals(window.Scalar("SELECT Subject FROM EmailTemplate WHERE Active = 1")), Said);
                Assert.EndsWith(System.IO.Path.GetFileName(file), (string)window.Scalar("SELECT Attachments FROM EmailTemplate"));
                // A single template row shows that saving changed the existing template instead of
                // adding a new one.
                Assert.Equal(1, window.Scalar("SELECT COUNT(*) FROM EmailTemplate"));
            }
        }
    
        // Answers the job's file dialog (a field of the form) as a user does.
        static Timer Choose(object owner, string dialogField, string path) =>
            MainWindow.Choose((FileDialog)owner.GetType().GetField(dialogField, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner), path);

        // The text editor of a text document: Save as writes the file, New empties the editor, Open reads the file back.
        // The document itself takes its text from a file.
        [Fact]
        public void TextEditorSavesAndOpensAFile()
        {
            using (var window = MainWindow.Start())
            {
                // A folder named from a new GUID keeps runs from colliding over the same files.
                string folder = System.IO.Directory.CreateDirectory(System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
                string text = System.IO.Path.Combine(folder, "note.txt"), rtf = System.IO.Path.Combine(folder, "letter.rtf");
                // The placeholder stays literal, because the document must take the file's text as
                // it is.
                System.IO.File.WriteAllText(text, "Dear %NAME%");
                MainWindow.Fire(window.Find<ToolStripMenuItem>("toolStripMenuItemTextDocument"));
                var document = window.Find<Ekonomi.TextDocument>("TextDocumentForm");
                window.Activate(document);
                using (Choose(document, "openFileDialog", text))
                    MainWindow.Fire(MainWindow.Control<Button>(document, "buttonFromFile"));
                Assert.True(MainWindow.Control<RadioButton>(document, "radioButtonText").Checked);
                Assert.Equal("Dear %NAME%", MainWindow.Control<TextBox>(document, "textBoxText").Text);
                MainWindow.Fire(MainWindow.Control<Button>(document, "buttonEdit"));
                var editor = document.TextEditorForm;
                Assert.Equal("Dear %NAME%", editor.richTextBox.Text);
                editor.richTextBox.Text = "Hello world";
                // The editor's menu items are private fields, so they are read by name through
                // reflection.
                object Item(string name) => editor.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(editor);
                using (Choose(editor, "saveFileDialog", rtf))
                    MainWindow.Fire(Item("ToolStripMenuItemSaveAs"));
                Assert.True(System.IO.File.Exists(rtf), Said);
                // Contains is used because the saved file holds RTF markup around the text.
                Assert.Contains("Hello world", System.IO.File.ReadAllText(rtf));
                MainWindow.Fire(Item("ToolStripMenuItemNew"));
                Assert.Equal("", editor.richTextBox.Text);
                // Messages stays empty, so New showed no message after the save.
                Assert.Empty(MainWindow.Messages);
                using (Choose(editor, "openFileDialog", rtf))
                    MainWindow.Fire(Item("ToolStripMenuItemOpen"));
                // The text read back may end in a line break, which is trimmed before comparing.
                Assert.Equal("Hello world", editor.richTextBox.Text.TrimEnd('\n'));
                editor.richTextBox.Text = "Hello again";
                // Save has no dialog to answer and writes to the path chosen by Save as.
                MainWindow.Fire(Item("ToolStripMenuItemSave"));
                Assert.Contains("Hello again", System.IO.File.ReadAllText(rtf));
            }
        }
    
        // The customer list's text search moves to the next cell holding the text, and keeps the text in its history.
        [Fact]
        public void TextSearchFindsTheCustomerInTheList()
        {
            using (var window = MainWindow.Start())
            {
                window.Seed("Company", "Active", true, "Name", "Acme");
                foreach (var name in new[] { "Anna Berg", "Anna Ek" })
                    window.Seed("Customer", "Active", true, "CompanyID", 1, "CustomerNumber", name.Length, "Name", name, "City", "Lund", "BillCity", "Lund");
                Tab(window, "tabControlMain", "tabPageMainCustomer");
                window.Find<ComboBox>("comboBoxCustomerCity").Text = "Lund";
                MainWindow.Fire(window.Find<Button>("buttonCustomerSearch"));
                var grid = window.Find<DataGridView>("dataGridViewCustomer");
                // At least two rows, so an extra grid row does not fail the count.
                Assert.True(grid.Rows.Count >= 2, Said);
                MainWindow.Fire(window.Find<ToolStripMenuItem>("toolStripMenuItemCustomerListSearch"));
                var search = window.Form.TextSearchForm;
                Assert.True(search.Visible, Said);
                search.comboBoxSearch.Text = "Ek";
                MainWindow.Fire(search.buttonSearch);
                // "Ek" is first found in "Anna Ek", so the current cell must move to that name.
                Assert.Equal("Anna Ek", grid.CurrentCell.Value);
                // The searched text is put first, at index 0, in the combo box's history.
                Assert.Equal("Ek", search.comboBoxSearch.Items[0]);
            }
        }
    }
}
