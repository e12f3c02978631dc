/*
 * Drives the EmailList window and the dialogs it opens through their controls, then checks both
 * what the forms show and what the database file holds. Each test gets a fresh folder written by
 * ServerFolder and its own database file. The form is created on first use and must go through
 * Open, so it has its folder and has run its activation code, before any button is clicked. Click,
 * Raise and Activate call the WinForms handlers directly and pump the message loop, so the
 * handlers' work is done before the asserts. Rows reads the data back over a separate connection.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.EmailAndDocuments
{
    /// <summary>
    /// EmailList, the e-mail window that Form1 opens, with the editor (EmailView), address book
    /// (EmailAddress) and company addresses (EmailCompanyAddress) it creates, against the SQL
    /// Server stand-in: the form takes its connection and user from the server's Users.bin
    /// (named by Temp\CI.tmp and Temp\UI.tmp) when it is activated.
    /// </summary>
    public class EmailListTests : IDisposable
    {
        /// <summary>
        /// A GUID makes the folder unique per test instance, and the trailing separator lets tests
        /// append file names directly, as in directory + "bill.pdf".
        /// </summary>
        readonly string directory = Path.Combine(Path.GetTempPath(), "emaillist" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;

        /// <summary>
        /// A separate database file per test instance, so rows written by one test never appear in
        /// another; Rows and the seeding connections reach it through
        /// SqlServerStandIn.ConnectionString.
        /// </summary>
        readonly string database = SqlServerStandIn.NewDatabaseFile();

        /// <summary>
        /// Stays null until the form property first runs; Dispose checks it to know whether any
        /// form exists to close.
        /// </summary>
        global::Ekonomi.EmailList shown;

        // Made in the test, not in the constructor (see Support/SynchronizationContextReset).
        global::Ekonomi.EmailList form => shown ?? (shown = new global::Ekonomi.EmailList());

        /// <summary>
        /// xUnit builds a new instance for every test, so each test writes its own server folder,
        /// pointing at its own database, before any form exists.
        /// </summary>
        public EmailListTests()
        {
            ServerFolder.Write(directory, database);
        }

        public void Dispose()
        {
            // Checking shown keeps Dispose from building a form only to dispose it, since reading
            // form creates one. The dialogs are disposed before the forms that hold them:
            // attachments first, the list form last.
            if (shown != null)
                foreach (Form dialog in new Form[] { form.EmailViewForm.EmailAttachmentsForm, form.EmailViewForm, form.EmailAddressForm, form.EmailCompanyAddressForm, form }) dialog.Dispose();
            // The recursive delete also removes anything the test wrote into the folder.
            Directory.Delete(directory, true);
        }

        // As Form1 hands them on before it shows the form; Xvfb has no window manager: raise
        // Activated as Windows would.
        void Open()
        {
            // Set before Show and Activate, because the form takes its connection from this folder
            // when it is activated.
            form.mainDirectory = directory;
            form.autoScaleRatioX = form.autoScaleRatioY = 1;
            form.Show();
            // Show alone does not raise Activated here, so the handler that loads the lists is run
            // by hand.
            Activate(form);
        }

        static void Activate(Form target)
        {
            // OnActivated is protected, so it is reached through reflection; calling it raises
            // Activated as if the window had gained focus.
            typeof(Form).GetMethod("OnActivated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, new object[] { EventArgs.Empty });
            // Pumps queued messages so that work posted by the handlers runs before the caller
            // continues.
            Application.DoEvents();
        }

        /// <summary>
        /// Searches nested controls at any depth and takes the first match; a missing name throws
        /// IndexOutOfRangeException rather than returning null.
        /// </summary>
        static T Find<T>(Form target, string name) where T : Control => (T)target.Controls.Find(name, true)[0];

        // Clicks a button and returns the text of the message box it showed (null for none).
        static string Click(Button button)
        {
            string message = null;
            // A WinForms timer ticks on the UI thread even while a modal message box runs its own
            // message loop. That is how the box can be read and closed while PerformClick is still
            // blocked inside it.
            var closer = new Timer { Interval = 200 };
            closer.Tick += (sender, e) =>
            {
                // The box is recognised by its type name and by being visible; the first such form
                // is taken.
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name.Contains("MessageBox"));
                if (box != null)
                {
                    // Form.Text is the box's caption, so the caption is what gets returned.
                    message = box.Text;
                    box.Close();
                }
            };
            // Started before the click, because PerformClick does not return while a modal box is
            // open.
            closer.Start();
            button.PerformClick();
            Application.DoEvents();
            // Stopped so that a box shown by a later click is not closed by this timer.
            closer.Stop();
            return message;
        }

        /// <summary>
        /// Opens its own connection, so it sees only what the form has written. A single-column
        /// query yields bare values, so "SELECT Subject FROM Email" gives { "Your bill" }. Wider
        /// queries yield one object[] per row, which the tests compare with Assert.Equal.
        /// </summary>
        object[] Rows(string sql)
        {
            using (var connection = new SqlConnection(SqlServerStandIn.ConnectionString(database)))
            {
                connection.Open();
                var reader = new SqlCommand(sql, connection).ExecuteReader();
                var rows = new System.Collections.Generic.List<object>();
                while (reader.Read()) rows.Add(reader.FieldCount == 1 ? reader[0] : Enumerable.Range(0, reader.FieldCount).Select(reader.GetValue).ToArray());
                return rows.ToArray();
            }
        }

        [Fact]
        public void NewEmailIsSavedToTheOutbox()
        {
            Open();
            // buttonNew shows the editor, EmailViewForm, which belongs to the list form and is
            // reused for every e-mail.
            Click(Find<Button>(form, "buttonNew"));
            var view = form.EmailViewForm;
            Assert.True(view.Visible);
            view.textBoxFrom.Text = "shop@example.com";
            view.textBoxTo.Text = "anna@example.com";
            view.textBoxSubject.Text = "Your bill";
            view.richTextBox.Text = "Dear Anna";
            // A null result means OK raised no message box and the e-mail was accepted.
            Assert.Null(Click(view.buttonOK));
            Assert.False(view.Visible);
            var row = (object[])Rows("SELECT AddressFrom, AddressTo, Subject, Sent FROM Email").Single();
            // Sent reads back as false: saving only queues the e-mail in the outbox.
            Assert.Equal(new object[] { "shop@example.com", "anna@example.com", "Your bill", false }, row);
            var item = Find<ListView>(form, "listViewOut").Items.Cast<ListViewItem>().Single();
            // Sub-item 4 of an outbox row holds the subject.
            Assert.Equal("Your bill", item.SubItems[4].Text);
        }
            // A new e-mail with one file attached, as the editor and its attachments window make it.
        void SaveEmailWithAttachment(string file)
        {
            Click(Find<Button>(form, "buttonNew"));
            var view = form.EmailViewForm;
            view.textBoxTo.Text = "anna@example.com";
            view.textBoxSubject.Text = "Your bill";
            Click(view.buttonAttachments);
            Assert.True(view.EmailAttachmentsForm.Visible);
            view.EmailAttachmentsForm.AddAttachment(file);
            view.EmailAttachmentsForm.Close();
            // By the time the window is closed, the editor shows only the file name, without its
            // folder.
            Assert.Equal("bill.pdf", view.textBoxAttachments.Text);
            Click(view.buttonOK);
        }

        [Fact]
        public void EmailIsShownAndOpenedWithItsAttachments()
        {
            Open();
            SaveEmailWithAttachment(directory + "bill.pdf");
            // The Attachments column keeps the full path, so only its ending is compared.
            Assert.EndsWith("bill.pdf", (string)Rows("SELECT Attachments FROM Email").Single());
            var list = Find<ListView>(form, "listViewOut");
            list.Items[0].Selected = true;
            // A click on the selected row fills the list form's own preview boxes with that
            // e-mail.
            Raise(list, "OnClick");
            Assert.Equal("bill.pdf", Find<TextBox>(form, "textBoxAttachments").Text);
            Assert.Equal("anna@example.com", Find<TextBox>(form, "textBoxTo").Text);
            // ItemActivate, raised by a double click or Enter, opens the e-mail in the editor; the
            // attachments window then lists the file by name in sub-item 1.
            Raise(list, "OnItemActivate");
            Assert.True(form.EmailViewForm.Visible);
            Assert.Equal("Your bill", form.EmailViewForm.textBoxSubject.Text);
            Assert.Equal("bill.pdf", form.EmailViewForm.EmailAttachmentsForm.listView.Items.Cast<ListViewItem>().Single().SubItems[1].Text);
        }

        [Fact]
        public void AddressBookGivesTheCustomersAddress()
        {
            using (var connection = new SqlConnection(SqlServerStandIn.ConnectionString(database)))
            {
                connection.Open();
                // Insert adds a customer row with one named value. The UPDATE then makes the
                // customer active with an e-mail address, so the address book's search can find
                // it.
                EmailAddTests.Insert(connection, "Customer", "Name", "Anna Berg");
                new SqlCommand("UPDATE Customer SET Active = 1, Email = 'anna@example.com'", connection).ExecuteNonQuery();
            }
            Open();
            Click(Find<Button>(form, "buttonNew"));
            // buttonTo on the editor opens the address book, EmailAddressForm.
            Click(form.EmailViewForm.buttonTo);
            var book = form.EmailAddressForm;
            Assert.True(book.Visible);
            // Activated by hand, as the list form is, before its controls are used.
            Activate(book);
            // Only part of the name is typed: "Berg" matches "Anna Berg".
            Find<TextBox>(book, "textBoxCustomer").Text = "Berg";
            Click(Find<Button>(book, "buttonSearch"));
            Find<ListView>(book, "listViewCustomer").Items.Cast<ListViewItem>().Single().Selected = true;
            // buttonCustomerTo copies the selected customer's address into the book's To box; OK
            // then passes that box on to the editor.
            Click(Find<Button>(book, "buttonCustomerTo"));
            Assert.Equal("anna@example.com", book.textBoxTo.Text);
            Click(book.buttonOK);
            Assert.False(book.Visible);
            Assert.Equal("anna@example.com", form.EmailViewForm.textBoxTo.Text);
        }

        [Fact]
        public void CompanyAddressBecomesTheSender()
        {
            using (var connection = new SqlConnection(SqlServerStandIn.ConnectionString(database)))
            {
                connection.Open();
                EmailAddTests.Insert(connection, "Company", "Name", "Shop AB");
                // The company is made active and given an address, so it appears in the company
                // address window.
                new SqlCommand("UPDATE Company SET Active = 1, Email = 'shop@example.com'", connection).ExecuteNonQuery();
            }
            Open();
            Click(Find<Button>(form, "buttonNew"));
            Click(form.EmailViewForm.buttonFrom);
            var companies = form.EmailCompanyAddressForm;
            Assert.True(companies.Visible);
            Activate(companies);
            // Choosing the company fills listView with its addresses; there is one row here.
            Find<ComboBox>(companies, "comboBoxCompany").SelectedItem = "Shop AB";
            Find<ListView>(companies, "listView").Items.Cast<ListViewItem>().Single().Selected = true;
            Click(Find<Button>(companies, "buttonFrom"));
            Click(companies.buttonOK);
            Assert.Equal("shop@example.com", form.EmailViewForm.textBoxFrom.Text);
        }

        [Fact]
        public void TemplateIsSavedAndDeleted()
        {
            Open();
            Click(Find<Button>(form, "buttonNewTemplate"));
            // OK starts disabled for a new template. PerformClick does nothing on a disabled
            // button, so the later save shows that typing a name enables it.
            Assert.False(form.EmailViewForm.buttonOK.Enabled);
            form.EmailViewForm.textBoxName.Text = "Reminder";
            form.EmailViewForm.textBoxSubject.Text = "Please pay";
            Click(form.EmailViewForm.buttonOK);
            var list = Find<ListView>(form, "listViewTemplate");
            // Sub-item 1 of a template row holds its name.
            Assert.Equal("Reminder", list.Items.Cast<ListViewItem>().Single().SubItems[1].Text);
            Assert.Equal("Please pay", Rows("SELECT Subject FROM EmailTemplate WHERE Active = 1").Single());
            list.Items[0].Selected = true;
            // The Delete key on the selected row removes it from the list and leaves no active
            // template row in the database.
            Raise(list, "OnKeyDown", new KeyEventArgs(Keys.Delete));
            Assert.Empty(list.Items);
            Assert.Empty(Rows("SELECT Name FROM EmailTemplate WHERE Active = 1"));
        }

        [Fact]
        public void DeletedEmailMovesToTheDeletedList()
        {
            Open();
            SaveEmailWithAttachment(directory + "bill.pdf");
            var list = Find<ListView>(form, "listViewOut");
            list.Items[0].Selected = true;
            // The Delete key on an outbox row moves the e-mail from listViewOut to
            // listViewDeleted.
            Raise(list, "OnKeyDown", new KeyEventArgs(Keys.Delete));
            Assert.Empty(list.Items);
            Assert.Equal("Your bill", Find<ListView>(form, "listViewDeleted").Items.Cast<ListViewItem>().Single().SubItems[4].Text);
            // The row stays in the table and is flagged Deleted.
            Assert.Equal(true, Rows("SELECT Deleted FROM Email").Single());
        }

        [Fact]
        public void ResetAllClearsTheSendErrors()
        {
            Open();
            SaveEmailWithAttachment(directory + "bill.pdf");
            using (var connection = new SqlConnection(SqlServerStandIn.ConnectionString(database)))
            {
                connection.Open();
                // The send error is written straight into the database to give buttonResendAll
                // something to clear.
                new SqlCommand("UPDATE Email SET ErrorOnSend = 1, ErrorMessage = 'No server'", connection).ExecuteNonQuery();
            }
            // buttonResendAll answers with a message box, which Click closes; NotNull checks that
            // one appeared.
            Assert.NotNull(Click(form.buttonResendAll));
            // ErrorMessage is reset to an empty string, not NULL.
            Assert.Equal(new object[] { false, "" }, Rows("SELECT ErrorOnSend, ErrorMessage FROM Email").Single());
        }

        [Fact]
        public void OpenedEmailIsChanged()
        {
            Open();
            SaveEmailWithAttachment(directory + "bill.pdf");
            var list = Find<ListView>(form, "listViewOut");
            list.Items[0].Selected = true;
            // A double click: Click, then ItemActivate.
            Raise(list, "OnClick");
            Raise(list, "OnItemActivate");
            // An unsent e-mail opens in the editor for changes.
            Assert.False(form.EmailViewForm.textBoxSubject.ReadOnly);
            form.EmailViewForm.textBoxSubject.Text = "Your new bill";
            Click(form.EmailViewForm.buttonOK);
            // Saving updates the existing outbox row instead of adding a second one, so Single
            // still holds.
            Assert.Equal("Your new bill", list.Items.Cast<ListViewItem>().Single().SubItems[4].Text);
            Assert.Equal("Your new bill", Rows("SELECT Subject FROM Email").Single());
        }

        [Fact]
        public void SentEmailIsListedAndOpensReadOnly()
        {
            Open();
            SaveEmailWithAttachment(directory + "bill.pdf");
            using (var connection = new SqlConnection(SqlServerStandIn.ConnectionString(database)))
            {
                connection.Open();
                // The e-mail is marked sent directly in the database. The window is then closed
                // and opened again so its lists reload from the table.
                new SqlCommand("UPDATE Email SET Sent = 1, DateSent = '2024-05-01 10:00:00'", connection).ExecuteNonQuery();
            }
            Click(Find<Button>(form, "buttonClose"));
            // Closing hides the form rather than disposing it, since Open shows the same instance
            // again.
            Assert.False(form.Visible);
            Open();
            // A sent e-mail no longer appears in the outbox; it is listed in listViewSent.
            Assert.Empty(Find<ListView>(form, "listViewOut").Items);
            var list = Find<ListView>(form, "listViewSent");
            list.Items.Cast<ListViewItem>().Single().Selected = true;
            Raise(list, "OnItemActivate");
            Assert.Equal("Your bill", form.EmailViewForm.textBoxSubject.Text);
            // A sent e-mail opens read-only.
            Assert.True(form.EmailViewForm.textBoxSubject.ReadOnly);
        }

        /// <summary>
        /// Looks up a protected On… method by name and by the exact type of args, so OnKeyDown
        /// matches KeyEventArgs and OnClick matches EventArgs. When no args are given,
        /// EventArgs.Empty is passed. The lookup runs on the control's own type, so inherited
        /// Control methods are found as well.
        /// </summary>
        static void Raise(Control control, string method, EventArgs args = null)
        {
            control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { args == null ? typeof(EventArgs) : args.GetType() }, null)
                .Invoke(control, new object[] { args ?? EventArgs.Empty });
            // Pumps messages so that whatever the handler posted has run before the caller
            // asserts.
            Application.DoEvents();
        }
    }
}
