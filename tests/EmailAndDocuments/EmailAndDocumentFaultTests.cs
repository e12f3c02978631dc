/*
 * Runs each scenario through MainWindow from Tests.Support, which opens the program's window,
 * seeds rows, finds controls and forms by name, fires clicks and reads scalars back. The tests
 * walk through the ticket reference picker, the document file link list, the customer tab's
 * ticket, the e-mail list and its attachments, text document creation from a template, and the
 * text editor's formatting buttons. Each test checks either the database or the state of the forms
 * it opened. The three static helpers select a tab, join MainWindow.Messages for assertion
 * messages, and raise a ListView's item activation by reflection.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.EmailAndDocuments
{
    /// <summary>Faults found in the e-mail, document, text editor, file link and ticket jobs, each run from the program's start.</summary>
    public class EmailAndDocumentFaultTests
    {
        /// <summary>
        /// Setting SelectedTab raises the TabControl's selection events as a click on the tab
        /// would.
        /// </summary>
        static void Tab(MainWindow window, string control, string page) => window.Find<TabControl>(control).SelectedTab = window.Find<TabPage>(page);

        /// <summary>
        /// Passed as the assertion message, so a failure shows what the program reported.
        /// </summary>
        static string Said => string.Join(" | ", MainWindow.Messages);

        /// <summary>
        /// Setting an item's Selected does not raise ItemActivate, so the protected OnItemActivate
        /// is invoked directly.
        /// </summary>
        static void Activate(ListView list) => typeof(ListView).GetMethod("OnItemActivate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { EventArgs.Empty });

        // An offer chosen as the ticket's reference is linked by the number the list shows, not by its row id.
        [Fact]
        public void TicketReferenceLinksTheOfferByItsNumber()
        {
            using (var window = MainWindow.Start())
            {
                long customer = window.Seed("Customer", "Active", true, "CustomerNumber", 1001, "Name", "Anna");
                // An earlier offer numbered 7 is seeded first, so in a new table the offer
                // numbered 1 gets a different row id. Linking by the wrong one lands on the other
                // offer.
                window.Seed("Offer", "Active", true, "CustomerID", customer, "Number", 7, "Title", "First", "Date", new DateTime(2024, 3, 1));
                long offer = window.Seed("Offer", "Active", true, "CustomerID", customer, "Number", 1, "Title", "Second", "Date", new DateTime(2024, 3, 2));
                Tab(window, "tabControlMain", "tabPageMainTicket");
                window.Find<ComboBox>("comboBoxTicketCustomerNumber").Text = "1001";
                window.Find<ComboBox>("comboBoxMainTicketTitle").Text = "Price question";
                // The ticket is saved first, so a ticket row exists for the reference to be stored
                // on.
                MainWindow.Fire(window.Find<Button>("buttonMainTicketSaveNew"));
                MainWindow.Fire(window.Find<Button>("buttonTicketReferenceChange"));
                var form = window.Find<Ekonomi.TicketReference>("TicketReferenceForm");
                window.Activate(form);
                form.comboBoxType.SelectedIndex = 8;
                // Single picks the row whose second column shows "1" and fails if there are none
                // or several.
                var row = form.listView.Items.Cast<ListViewItem>().Single(i => i.SubItems[1].Text == "1");
                row.Selected = true;
                form.buttonOK.PerformClick();
                // TableID must equal the row id Seed returned for the offer numbered 1.
                Assert.Equal(offer, window.Scalar("SELECT TableID FROM Ticket"));
            }
        }

        // The file link window's columns are headed by what they hold: the file name under the file name header.
        [Fact]
        public void FileLinkColumnsHoldWhatTheirHeadersSay()
        {
            using (var window = MainWindow.Start())
            {
                long customer = window.Seed("Customer", "Active", true, "CustomerNumber", 1001, "Name", "Anna");
                window.Seed("DocumentCustomer", "Active", true, "CustomerID", customer, "Number", 5, "Title", "Offer");
                // GetTempFileName creates a real empty file, so the linked path exists.
                string file = System.IO.Path.GetTempFileName();
                window.Seed("FileLink", "Active", true, "Path", file, "TableName", "DocumentCustomer", "TableID", 1);
                Tab(window, "tabControlMain", "tabPageDocument");
                Tab(window, "tabControlDocument", "tabPageCustomerDocument");
                var documents = window.Find<ListView>("listViewDocument");
                // The document number is added and selected by hand; activating it loads that
                // document.
                documents.Items.Add("5").Selected = true;
                Activate(documents);
                MainWindow.Fire(window.Find<ToolStripMenuItem>("ToolStripMenuItemCurrentFiles"));
                var form = window.Find<Form>("FileLinkForm");
                window.Activate(form);
                var list = MainWindow.Control<ListView>(form, "listView");
                Assert.True(list.Items.Count == 1, Said);
                var headers = list.Columns.Cast<ColumnHeader>().Select(c => c.Text).ToList();
                // Headers are matched in Swedish or English, so the check holds in either UI
                // language.
                int name = headers.FindIndex(h => h == "Filnamn" || h == "File name");
                int folder = headers.FindIndex(h => h == "Mapp" || h == "Folder");
                Assert.True(name >= 0 && folder >= 0, string.Join(",", headers));
                // The file name column must hold only the name, and the folder column the
                // directory part of the same path.
                Assert.Equal(System.IO.Path.GetFileName(file), list.Items[0].SubItems[name].Text);
                Assert.Equal(System.IO.Path.GetDirectoryName(file), list.Items[0].SubItems[folder].Text);
            }
        }
        // On the customer's ticket tab, changing the ticket's your reference marks that ticket as changed (it marked the ticket tab's ticket instead).
        [Fact]
        public void CustomersTicketYourReferenceChangeIsSaved()
        {
            using (var window = MainWindow.Start())
            {
                // The term, delivery term and company rows exist so that the texts typed into the
                // customer boxes name existing entries.
                window.Seed("Term", "Text", "30");
                window.Seed("TermDelivery", "Text", "Post");
                window.Seed("Company", "Active", true, "Name", "Acme");
                Tab(window, "tabControlMain", "tabPageMainCustomer");
                foreach (var (box, text) in new[] { ("Number", "1001"), ("Name", "Anna"), ("Terms", "30"), ("DeliveryTerms", "Post"), ("Company", "Acme") })
                    window.Find<ComboBox>("comboBoxCustomer" + box).Text = text;
                window.Click("buttonCustomerSaveNew");
                window.Find<ComboBox>("comboBoxTicketTitle").Text = "Invoice question";
                MainWindow.Fire(window.Find<Button>("buttonTicketSaveNew"));
                var save = window.Find<Button>("buttonTicketSaveChanges");
                // Right after the ticket is created, nothing is changed and the save button is
                // off.
                Assert.False(save.Enabled, Said);
                // Typing a reference must enable the save button of this same ticket.
                window.Find<ComboBox>("comboBoxTicketYourReference").Text = "Bo";
                Assert.True(save.Enabled, Said);
                MainWindow.Fire(save);
                // Only one ticket exists, so the scalar is that ticket's stored reference.
                Assert.Equal("Bo", window.Scalar("SELECT YourReference FROM Ticket"));
            }
        }
            // A new e-mail starts with no attachments: it took the previous e-mail's, which its editor had cleared from view.
        [Fact]
        public void NewEmailDoesNotTakeThePreviousEmailsAttachments()
        {
            using (var window = MainWindow.Start())
            {
                MainWindow.Fire(window.Find<ToolStripMenuItem>("ToolStripMenuItemEmailShow"));
                var form = window.Find<Ekonomi.EmailList>("EmailListForm");
                window.Activate(form);
                // The list keeps one EmailViewForm and reuses it for every new e-mail, so the
                // second e-mail opens in the editor that held the first one's attachment.
                var view = form.EmailViewForm;
                // The order matters: the e-mail with an attachment comes first.
                foreach (string subject in new[] { "With bill", "Without" })
                {
                    MainWindow.Fire(MainWindow.Control<Button>(form, "buttonNew"));
                    view.textBoxTo.Text = "anna@example.com";
                    view.textBoxSubject.Text = subject;
                    if (subject == "With bill")
                    {
                        view.buttonAttachments.PerformClick();
                        view.EmailAttachmentsForm.AddAttachment(MainWindow.Directory + "bill.pdf");
                        view.EmailAttachmentsForm.Close();
                    }
                    // The box shows only the file name, while the stored column holds the full
                    // path.
                    Assert.Equal(subject == "With bill" ? "bill.pdf" : "", view.textBoxAttachments.Text);
                    view.buttonOK.PerformClick();
                    // DoEvents lets the save and close messages finish before the next e-mail
                    // starts.
                    Application.DoEvents();
                }
                Assert.EndsWith("bill.pdf", (string)window.Scalar("SELECT Attachments FROM Email WHERE Subject = 'With bill'"));
                // An e-mail without attachments stores an empty string, not NULL.
                Assert.Equal("", window.Scalar("SELECT Attachments FROM Email WHERE Subject = 'Without'"));
            }
        }
            // Text document create on the customer document tab fills the template for the loaded document's customer (it looked the document up by the customer tab's id).
        [Fact]
        public void TextDocumentOfTheLoadedDocumentIsForItsCustomer()
        {
            using (var window = MainWindow.Start())
            {
                long company = window.Seed("Company", "Active", true, "Name", "Acme");
                window.Seed("Customer", "Active", true, "CustomerNumber", 1001, "Name", "Anna", "CompanyID", company);
                // The document belongs to Bo, the second customer, so a lookup by another id would
                // fill the template with a different name.
                long bo = window.Seed("Customer", "Active", true, "CustomerNumber", 1002, "Name", "Bo", "CompanyID", company);
                window.Seed("DocumentCustomer", "Active", true, "CustomerID", bo, "Number", 5, "Title", "Offer");
                // Rtf false makes the template plain text. Its content is the ASCII bytes of "Dear
                // %NAME%", stored in FileTable under the file name text.txt.
                long template = window.Seed("TextDocument", "Active", true, "Name", "Letter", "Rtf", false);
                window.Seed("FileTable", "Active", true, "TableName", "TextDocument", "TableID", template, "FileName", "text.txt", "FileBinary", System.Text.Encoding.ASCII.GetBytes("Dear %NAME%"));
                Tab(window, "tabControlMain", "tabPageDocument");
                Tab(window, "tabControlDocument", "tabPageCustomerDocument");
                var documents = window.Find<ListView>("listViewDocument");
                documents.Items.Add("5").Selected = true;
                Activate(documents);
                // The private click handler is invoked by reflection with a null sender.
                typeof(Ekonomi.Form1).GetMethod("toolStripMenuItemTextDocumentCreate_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window.Form, new object[] { null, EventArgs.Empty });
                var form = window.Find<Ekonomi.TextDocumentCreate>("TextDocumentCreateForm");
                window.Activate(form);
                string folder = System.IO.Directory.CreateDirectory(System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
                form.comboBoxTextDocument.Text = "Letter";
                // %NAME% in the name must become Bo, giving "Letter Bo" plus the template's .txt
                // extension.
                form.textBoxTextDocumentName.Text = "Letter %NAME%";
                form.textBoxTextDocumentPath.Text = folder;
                // With both boxes cleared, the expected file is exactly "Letter Bo.txt" in the new
                // folder.
                form.checkBoxTextDocumentDate.Checked = form.checkBoxOpenDocument.Checked = false;
                // OK is forced on because PerformClick does nothing on a disabled button.
                form.buttonOK.Enabled = true;
                form.buttonOK.PerformClick();
                Assert.True(System.IO.File.Exists(System.IO.Path.Combine(folder, "Letter Bo.txt")), Said + " | " + string.Join(",", System.IO.Directory.GetFiles(folder)));
            }
        }

        // The text editor's bold and italic buttons and its font and size boxes (unwired; underline alone worked) format the
        // selection: the style on and off, a typed size or font name with Return for each selected character.
        [Fact]
        public void TextEditorStyleFontAndSizeFormatTheSelection()
        {
            using (var window = MainWindow.Start())
            {
                MainWindow.Fire(window.Find<ToolStripMenuItem>("toolStripMenuItemTextDocument"));
                var document = window.Find<Ekonomi.TextDocument>("TextDocumentForm");
                window.Activate(document);
                MainWindow.Fire(MainWindow.Control<Button>(document, "buttonEdit"));
                var editor = document.TextEditorForm;
                editor.richTextBox.Text = "Hello world";
                editor.richTextBox.Select(0, 5);
                // "Hello" gets bold, then "world" gets italic. Each character is checked
                // afterwards with a one-character selection.
                MainWindow.Fire(MainWindow.Control<Button>(editor, "buttonBold"));
                editor.richTextBox.Select(6, 5);
                MainWindow.Fire(MainWindow.Control<Button>(editor, "buttonItalic"));
                editor.richTextBox.Select(0, 1);
                Assert.True(editor.richTextBox.SelectionFont.Bold);
                editor.richTextBox.Select(6, 1);
                Assert.False(editor.richTextBox.SelectionFont.Bold);
                Assert.True(editor.richTextBox.SelectionFont.Italic);
                // Underline on bold text keeps it bold.
                editor.richTextBox.Select(0, 1);
                // Underline is applied to the bold "H", which must stay bold.
                MainWindow.Fire(MainWindow.Control<Button>(editor, "buttonUnderline"));
                editor.richTextBox.Select(0, 1);
                Assert.True(editor.richTextBox.SelectionFont.Bold && editor.richTextBox.SelectionFont.Underline);
                editor.richTextBox.Select(0, 1);
                // A second bold click on the same character turns bold off.
                MainWindow.Fire(MainWindow.Control<Button>(editor, "buttonBold"));
                editor.richTextBox.Select(0, 1);
                Assert.False(editor.richTextBox.SelectionFont.Bold);
                // Sets the box's text and raises its protected OnKeyDown with Return, since no
                // real key is pressed.
                void Return(string box, string text)
                {
                    var combo = MainWindow.Control<ComboBox>(editor, box);
                    combo.Text = text;
                    typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(combo, new object[] { new KeyEventArgs(Keys.Return) });
                }
                editor.richTextBox.Select(0, 5);
                // An empty font box with Return is sent alongside the size of 20, and only the
                // size is then checked.
                Return("comboBoxFont", "");
                Return("comboBoxSize", "20");
                // "o" at index 4 is inside the sized range, while "w" at index 6 must keep its own
                // size.
                editor.richTextBox.Select(4, 1);
                Assert.Equal(20f, editor.richTextBox.SelectionFont.Size);
                editor.richTextBox.Select(6, 1);
                Assert.NotEqual(20f, editor.richTextBox.SelectionFont.Size);
                editor.richTextBox.Select(6, 5);
                Return("comboBoxSize", "");
                Return("comboBoxFont", "Courier New");
                editor.richTextBox.Select(6, 1);
                // The name is read through a Font object so it compares equal to whatever the
                // system resolves "Courier New" to.
                string courier = new System.Drawing.Font("Courier New", 10).Name;
                // The box's own Font must stay unchanged; only the selection's font changes.
                Assert.NotEqual(courier, editor.richTextBox.Font.Name);
                Assert.Equal(courier, editor.richTextBox.SelectionFont.Name);
                // The italic set earlier on "world" must survive the font change.
                Assert.True(editor.richTextBox.SelectionFont.Italic);
            }
        }

        // The text editor's font button (no handler before) sets the font chosen in its dialog on the selection only.
        [Fact]
        public void TextEditorFontButtonSetsTheChosenFont()
        {
            using (var window = MainWindow.Start())
            {
                MainWindow.Fire(window.Find<ToolStripMenuItem>("toolStripMenuItemTextDocument"));
                var document = window.Find<Ekonomi.TextDocument>("TextDocumentForm");
                window.Activate(document);
                MainWindow.Fire(MainWindow.Control<Button>(document, "buttonEdit"));
                var editor = document.TextEditorForm;
                editor.richTextBox.Text = "Hello world";
                editor.richTextBox.Select(6, 5);
                // ?. yields null if the editor has no fontDialog field, so Assert.NotNull reports
                // it instead of an exception.
                var dialog = (FontDialog)editor.GetType().GetField("fontDialog", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(editor);
                Assert.NotNull(dialog);
                var font = new System.Drawing.Font("Courier New", 20, System.Drawing.FontStyle.Bold);
                // The using scope ends whatever Choose sets up on the dialog once the click has
                // run.
                using (MainWindow.Choose(dialog, font))
                    MainWindow.Fire(MainWindow.Control<Button>(editor, "buttonFont"));
                // The selection must still span "world" after the dialog closes.
                Assert.Equal(6, editor.richTextBox.SelectionStart);
                Assert.Equal(5, editor.richTextBox.SelectionLength);
                // "d" is the last character of "world", so the whole selection must carry Courier
                // New at size 20, bold.
                editor.richTextBox.Select(10, 1);
                Assert.Equal(font.Name, editor.richTextBox.SelectionFont.Name);
                Assert.Equal(20f, editor.richTextBox.SelectionFont.Size);
                Assert.True(editor.richTextBox.SelectionFont.Bold);
                // "o" in "Hello" lies outside the selection and must keep its size.
                editor.richTextBox.Select(4, 1);
                Assert.NotEqual(20f, editor.richTextBox.SelectionFont.Size);
            }
        }
    }
}
