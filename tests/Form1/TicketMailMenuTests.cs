/*
 * Starts the program afresh for each test and works Form1's tickets, e-mail, file handling and
 * menu-opened forms the way a user would. Rows are inserted by Row, which fills required columns
 * from the schema script, so each test names only the columns it cares about. Every test runs
 * under Watch, whose timer closes stray modal windows and records them in the shared Faults text
 * that the assertion messages print. Where no control raises an event, protected On methods and
 * Form1's private handlers are called by reflection. One test also starts a local SMTP server
 * process and reads what it receives.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.Form1
{
    /// <summary>Tickets, e-mail sending and the forms that Form1's menus and buttons open, from the program's start.</summary>
    public class TicketMailMenuTests
    {
        /// <summary>
        /// Looks the member up by name in the window and fires it through MainWindow, for menu
        /// items and buttons alike.
        /// </summary>
        static void Fire(MainWindow window, string name) => MainWindow.Fire(window.Find<object>(name));

        /// <summary>
        /// Shared by all tests and cleared by each Watch call, so it holds the faults seen since
        /// the current test began.
        /// </summary>
        static readonly StringBuilder Faults = new StringBuilder();
        static string current = "";

        // A modal window other than a message box (an SQL error, say) would stop the run: it is closed and named as a fault.
        static Timer Watch()
        {
            Faults.Clear();
            // Every 300 ms it looks for visible modal forms whose type name lacks "MessageBox";
            // message boxes are left to MainWindow.
            var timer = new Timer { Interval = 300 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && !f.GetType().Name.Contains("MessageBox")).ToList())
                {
                    // The line names the form's type and the texts of its top-level controls, so
                    // the assertion message shows what that window said.
                    Faults.AppendLine(current + ": " + form.GetType().Name + " " + string.Join(" ", form.Controls.Cast<Control>().Select(c => c.Text)));
                    form.Close();
                }
            };
            timer.Start();
            // Each caller disposes the timer with using, which stops it when the test ends.
            return timer;
        }

        // Sets fields of the program's settings window as a user does: opened from its menu, typed, left, OK.
        static void Settings(MainWindow window, params string[] namesAndValues)
        {
            // Settings go through the window itself, so they pass the same checks and saving as a
            // user's entries.
            Fire(window, "toolStripMenuItemSettings");
            var settings = window.Find<Form>("SettingsForm");
            window.Activate(settings);
            // Arguments come in name, value pairs; an odd count makes namesAndValues[i + 1] throw.
            for (int i = 0; i < namesAndValues.Length; i += 2)
            {
                // Searched in all child controls; [0] throws if no control has the name.
                var box = settings.Controls.Find(namesAndValues[i], true)[0];
                box.Text = namesAndValues[i + 1];
                // Setting Text raises no Leave event, so OnLeave is called to run the box's leave
                // handlers as if the user tabbed away.
                typeof(Control).GetMethod("OnLeave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { EventArgs.Empty });
            }
            MainWindow.Fire(settings.Controls.Find("buttonOK", true)[0]);
            // Brings the main window back to the front once the settings window has closed.
            window.Activate(window.Form);
        }

        // Inserts a row; the columns that the schema requires and the call leaves out get an empty value.
        static long Row(MainWindow window, string table, params object[] values)
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!Directory.Exists(Path.Combine(dir.FullName, "001_Ekonomi"))) dir = dir.Parent;
            // Columns are read from the single line that starts the table's CREATE TABLE
            // statement; First throws if no such line exists.
            string sql = File.ReadAllLines(Path.Combine(dir.FullName, "001_Ekonomi", "Database", "Ekonomi.sql")).First(l => l.StartsWith("CREATE TABLE [" + table + "] "));
            // Values come as name, value pairs; each required column not yet named gets a value by
            // its type: bit false, datetime today, nvarchar empty, varbinary an empty array,
            // anything else 0.
            var list = values.ToList();
            // Matches columns such as "[Name] nvarchar(50) NOT NULL", giving Name and nvarchar,
            // and skips those declared with a DEFAULT, which the database fills itself.
            foreach (Match m in Regex.Matches(sql, @"\[(\w+)\] (\w+)(?:\(\w+\))? NOT NULL(?! DEFAULT)"))
                if (!list.Contains(m.Groups[1].Value))
                    list.AddRange(new[] { m.Groups[1].Value, m.Groups[2].Value == "bit" ? false : m.Groups[2].Value == "datetime" ? DateTime.Today
                        : m.Groups[2].Value == "nvarchar" ? "" : m.Groups[2].Value == "varbinary" ? new byte[0] : (object)0 });
            // Insert's result is returned as the new row's key, which tests pass on as foreign
            // keys.
            return window.Insert(table, list.ToArray());
        }

        [Fact]
        public void TicketIsSavedAndFoundByTheTicketSearch()
        {
            using (var window = MainWindow.Start())
            using (Watch())
            {
                // Only the customer is inserted; the ticket itself is saved through the form with
                // the customer number and title typed.
                Row(window, "Customer", "Active", true, "CustomerNumber", 1001, "Name", "Andersson Bygg");
                window.Find<ComboBox>("comboBoxTicketCustomerNumber").Text = "1001";
                window.Find<ComboBox>("comboBoxMainTicketTitle").Text = "Printer broken";
                Fire(window, "buttonMainTicketSaveNew");
                // The saved title is checked in the database before the search, so a failed save
                // is told apart from a failed search.
                Assert.True("Printer broken".Equals(window.Scalar("SELECT Title FROM Ticket")), Faults.ToString());
                Fire(window, "buttonTicketSearchAdvanced");
                var search = window.Find<Form>("TicketSearchForm");
                Assert.True(search.Visible);
                // The search runs with no filters, so the one saved ticket is the one expected in
                // the main list.
                MainWindow.Fire(search.Controls.Find("buttonSearch", true)[0]);
                Assert.True(window.Find<ListView>("listViewMainTicket").Items.Count == 1, Faults + string.Join(" | ", MainWindow.Messages));
            }
        }

        // A search by ticket title and note title lists the tickets that match both.
        [Fact]
        public void TicketSearchByNoteKeepsTheTicketFilters()
        {
            using (var window = MainWindow.Start())
            using (Watch())
            {
                long customer = Row(window, "Customer", "Active", true, "CustomerNumber", 1001, "Name", "Andersson Bygg");
                // The inner Row inserts the ticket and its key becomes the note's TicketID; both
                // notes share a title and only one ticket title holds "Printer", so the note
                // filter alone would list both.
                foreach (var title in new[] { "Printer broken", "Screen broken" })
                    Row(window, "Note", "Active", true, "Title", "Call back", "TicketID", Row(window, "Ticket", "Active", true, "CustomerID", customer, "Title", title));
                Fire(window, "buttonTicketSearchAdvanced");
                var search = window.Find<Form>("TicketSearchForm");
                search.Controls.Find("textBoxTitle", true)[0].Text = "Printer";
                search.Controls.Find("textBoxTitleNote", true)[0].Text = "Call";
                MainWindow.Fire(search.Controls.Find("buttonSearch", true)[0]);
                var list = window.Find<ListView>("listViewMainTicket");
                // The title column's index comes from its header, so the check holds whatever the
                // column order; Single throws unless exactly one ticket is listed.
                Assert.Equal("Printer broken", list.Items.Cast<ListViewItem>().Single().SubItems[list.Columns.IndexOf(window.Find<ColumnHeader>("columnHeaderMainTicketTitle"))].Text);
            }
        }

        // The list windows of the menus save a new name: a ticket title, a text document, a colour code.
        [Theory]
        [InlineData("toolStripMenuItemTicketTitle", "TicketTitleForm", "TicketTitle")]
        [InlineData("toolStripMenuItemTextDocument", "TextDocumentForm", "TextDocument")]
        [InlineData("toolStripMenuItemSaleColor", "ColorCodeForm", "ColorCode")]
        public void ListWindowSavesANewName(string menu, string field, string table)
        {
            using (var window = MainWindow.Start())
            using (Watch())
            {
                Fire(window, menu);
                var form = window.Find<Form>(field);
                window.Activate(form);
                // Only some of these windows have the ticket check box; the loop checks it where
                // found and does nothing otherwise.
                foreach (var box in form.Controls.Find("checkBoxTicket", true)) ((CheckBox)box).Checked = true;
                form.Controls.Find("textBoxName", true)[0].Text = "Blue";
                ((Button)form.Controls.Find("buttonSaveNew", true)[0]).PerformClick();
                // The table name also serves as the list's name suffix on the next line.
                Assert.True("Blue".Equals(window.Scalar("SELECT Name FROM " + table)), Faults + string.Join(" | ", MainWindow.Messages));
                Assert.Equal(1, ((ListView)form.Controls.Find("listView" + table, true)[0]).Items.Count);
            }
        }

        // Sales tools count the customers assigned to the logged-in user's reference.
        [Fact]
        public void SalesToolsChartsTheUsersAssignedCustomers()
        {
            using (var window = MainWindow.Start())
            using (Watch())
            {
                // The customer's AssignedOurReferenceID points at this reference, so the chart's
                // first point should count that one customer.
                long reference = Row(window, "OurReference", "Active", true, "Name", "Admin", "UserName", "admin");
                Row(window, "Customer", "Active", true, "CustomerNumber", 1001, "Name", "Andersson Bygg", "AssignedOurReferenceID", reference);
                Fire(window, "toolStripMenuItemSalesTools");
                var form = window.Find<Ekonomi.SalesTools>("SalesToolsForm");
                Assert.True(form.Visible, Faults.ToString());
                // YValues[0] of the first point of the first series must be 1.0 for the single
                // assigned customer.
                Assert.Equal(1.0, form.chartCustomer.Series[0].Points[0].YValues[0]);
            }
        }

        // An e-mail from a template to the customer of the chosen agreement or fee order is queued.
        [Theory]
        [InlineData("OrderAgreement")]
        [InlineData("OrderFee")]
        public void EmailMenuQueuesTheTemplateToTheChosenOrdersCustomer(string table)
        {
            using (var window = MainWindow.Start())
            using (Watch())
            {
                Row(window, "Company", "Active", true, "Name", "Acme AB", "Email", "office@example.com");
                // CompanyID 1 and, below, CustomerID 1 rely on the company and the customer being
                // the first rows of their tables.
                Row(window, "Customer", "Active", true, "CompanyID", 1, "CustomerNumber", 1001, "Name", "Anna", "Email", "anna@example.com");
                Row(window, table, "Active", true, "CustomerID", 1, "OrderNumber", 17);
                // The template text is stored as UTF-8 bytes of a Base64 string of the UTF-8 text,
                // two layers, with %NAME% as the placeholder.
                Row(window, "EmailTemplate", "Active", true, "Name", "Welcome", "Subject", "Hello", "AddressFrom", "office@example.com", "Text", Encoding.UTF8.GetBytes(Convert.ToBase64String(Encoding.UTF8.GetBytes("Hi %NAME%"))));
                var list = window.Find<ListView>("listView" + table);
                // A row whose first column is the inserted order's number 17.
                list.Items.Add(new ListViewItem(new[] { "17", "Anna" }));
                // Raises the list's private mouse-down handler as a left click with the list as
                // sender, so the e-mail menu works on that order.
                typeof(Ekonomi.Form1).GetMethod("listView" + table + "_MouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window.Form, new object[] { list, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0) });
                Fire(window, "ToolStripMenuItemEmail");
                var form = window.Find<Ekonomi.EmailAdd>("EmailAddForm");
                window.Activate(form);
                // Index 0 is the only template; sending from the template to the customer is
                // chosen before OK.
                form.comboBoxTemplate.SelectedIndex = 0;
                ((RadioButton)form.Controls.Find("radioButtonFromTemplate", true)[0]).Checked = true;
                ((CheckBox)form.Controls.Find("checkBoxToCustomer", true)[0]).Checked = true;
                form.buttonOK.PerformClick();
                // The queued e-mail is found by the template's subject; its recipient must be the
                // customer's address, not the company's.
                Assert.True("anna@example.com".Equals(window.Scalar("SELECT AddressTo FROM Email WHERE Subject = 'Hello'")), Faults + string.Join(" | ", MainWindow.Messages));
            }
        }

        // The current object's files: the links of the chosen bill open in the file link window.
        [Fact]
        public void CurrentFilesListsTheLinksOfTheChosenBill()
        {
            using (var window = MainWindow.Start())
            using (Watch())
            {
                Row(window, "Term", "Text", "30");
                Row(window, "TermDelivery", "Text", "Post");
                Row(window, "Customer", "Active", true, "CustomerNumber", 7, "Name", "Kund");
                // Bill key 1 is what the file link's TableName and TableID point at; the link's
                // path is a temp file that exists.
                Row(window, "Bill", "Active", true, "BillNumber", 1001, "CustomerID", 1, "TermID", 1, "TermDeliveryID", 1);
                Row(window, "FileLink", "Active", true, "Path", Path.GetTempFileName(), "TableName", "Bill", "TableID", 1);
                window.Find<TabControl>("tabControlMain").SelectedTab = window.Find<TabPage>("tabPageMainBill");
                window.Find<TabControl>("tabControlBill").SelectedTab = window.Find<TabPage>("tabPageBill");
                var list = window.Find<ListView>("listViewBill");
                // The first column is the bill number and the fourth the customer number, matching
                // the inserted rows; Selected marks the item that the activate handler reads.
                list.Items.Add(new ListViewItem(new[] { "1001", "2024-01-01", "", "7", "Kund" })).Selected = true;
                // The private ItemActivate handler is invoked with the list as sender, loading the
                // bill as the current object for the files menu.
                typeof(Ekonomi.Form1).GetMethod("listViewBill_ItemActivate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window.Form, new object[] { list, EventArgs.Empty });
                Fire(window, "ToolStripMenuItemCurrentFiles");
                var form = window.Find<Form>("FileLinkForm");
                window.Activate(form);
                Assert.True(form.Visible, Faults + string.Join(" | ", MainWindow.Messages));
                Assert.Equal(1, ((ListView)form.Controls.Find("listView", true)[0]).Items.Count);
            }
        }

        // The customer document's template button: the chosen template's title and text fill the document.
        [Fact]
        public void DocumentTemplateFillsTheCustomerDocument()
        {
            using (var window = MainWindow.Start())
            using (Watch())
            {
                Row(window, "DocumentTemplate", "Active", true, "Name", "Offer", "Title", "Our offer", "Text", "Dear customer");
                window.Find<TabControl>("tabControlMain").SelectedTab = window.Find<TabPage>("tabPageDocument");
                window.Find<TabControl>("tabControlDocument").SelectedTab = window.Find<TabPage>("tabPageCustomerDocument");
                window.Click("buttonCustomerTemplate");
                var form = window.Find<Ekonomi.DocumentTemplate>("DocumentTemplateForm");
                window.Activate(form);
                var list = (ListView)form.Controls.Find("listView", true)[0];
                list.Items[0].Selected = true;
                // Raises ItemActivate on the list, as a double-click would, so the chosen template
                // is taken before OK.
                typeof(ListView).GetMethod("OnItemActivate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { EventArgs.Empty });
                form.buttonOK.PerformClick();
                Assert.Equal("Our offer", window.Find<TextBox>("textBoxDocumentTitle").Text);
                Assert.Equal("Dear customer", window.Find<TextBox>("textBoxDocumentDescription").Text);
            }
        }

        // A file dropped on the ticket's file list is copied to the note files' folder and listed with the open note.
        [Fact]
        public void FileDroppedOnTheTicketIsStoredWithTheNote()
        {
            using (var window = MainWindow.Start())
            using (Watch())
            {
                string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
                // The settings row is changed in the database and LoadDatabaseSettings reloads it
                // into the form, bypassing the settings window; the folder has a new random name,
                // so it starts out absent.
                window.Scalar("UPDATE Settings SET NoteFileOption = 2, NoteFileFolder = @folder", "@folder", folder);
                typeof(Ekonomi.Form1).GetMethod("LoadDatabaseSettings", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window.Form, null);
                Row(window, "Customer", "Active", true, "CustomerNumber", 1001, "Name", "Andersson Bygg");
                window.Find<ComboBox>("comboBoxTicketCustomerNumber").Text = "1001";
                window.Find<ComboBox>("comboBoxMainTicketTitle").Text = "Printer broken";
                Fire(window, "buttonMainTicketSaveNew");
                window.Find<ComboBox>("comboBoxTicketNoteTitle").Text = "Call back";
                // The ticket and then its note are saved first, since the dropped file is to be
                // stored with the open note.
                Fire(window, "buttonTicketNoteSaveNew");
                string file = Path.GetTempFileName();
                var drop = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { file }), 0, 0, 0, DragDropEffects.All, DragDropEffects.All);
                // OnDragDrop is protected, so it is raised by reflection with a file-drop data
                // object, as a drop from the desktop would do.
                typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window.Find<ListView>("listViewTicketFiles"), new object[] { drop });
                Assert.True(Path.GetFileName(file).Equals(window.Scalar("SELECT FileName FROM NoteFile")), Faults + string.Join(" | ", MainWindow.Messages));
                Assert.Equal(1, window.Find<ListView>("listViewTicketFiles").Items.Count);
                // AllDirectories lets the copy sit in any subfolder under the folder, but exactly
                // one copy must exist.
                Assert.Single(Directory.GetFiles(folder, Path.GetFileName(file), SearchOption.AllDirectories));
            }
        }

        // The e-mail list shows the queued e-mail in its outbox.
        [Fact]
        public void EmailListShowsTheQueuedEmail()
        {
            using (var window = MainWindow.Start())
            using (Watch())
            {
                // Sent and Deleted false make this an unsent, kept e-mail; its text is stored in
                // the same Base64-in-UTF-8 form as the templates.
                Row(window, "Email", "Active", true, "Sent", false, "Deleted", false, "AddressFrom", "office@example.com", "AddressTo", "anna@example.com", "Subject", "Your bill",
                    "Text", Encoding.UTF8.GetBytes(Convert.ToBase64String(Encoding.UTF8.GetBytes("Hello"))));
                Fire(window, "ToolStripMenuItemEmailShow");
                var form = window.Find<Form>("EmailListForm");
                window.Activate(form);
                var outbox = (ListView)form.Controls.Find("listViewOut", true)[0];
                Assert.True(outbox.Items.Count == 1, Faults + string.Join(" | ", MainWindow.Messages));
                // The subject may sit in any column, so all subitems are searched.
                Assert.Contains(outbox.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>(), i => i.Text == "Your bill");
            }
        }

        // An agreement document chosen in its list is loaded into the agreement document's fields.
        [Fact]
        public void AgreementDocumentChosenInTheListIsLoaded()
        {
            using (var window = MainWindow.Start())
            using (Watch())
            {
                Row(window, "Customer", "Active", true, "CustomerNumber", 1001, "Name", "Andersson Bygg");
                Row(window, "DocumentAgreement", "Active", true, "CustomerID", 1, "Number", 5, "Title", "Service agreement");
                window.Find<TabControl>("tabControlMain").SelectedTab = window.Find<TabPage>("tabPageDocument");
                window.Find<TabControl>("tabControlDocument").SelectedTab = window.Find<TabPage>("tabPageAgreementDocument");
                var list = window.Find<ListView>("listViewAgreementDocument");
                // The item's text is the agreement document's Number, 5, and the item is selected
                // before activation.
                list.Items.Add("5").Selected = true;
                typeof(ListView).GetMethod("OnItemActivate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { EventArgs.Empty });
                Assert.True(window.Find<TextBox>("textBoxAgreementTitle").Text == "Service agreement", Faults + string.Join(" | ", MainWindow.Messages));
            }
        }

        [Fact]
        public void SendNowDeliversTheQueuedEmailToTheSmtpServerOfTheSettings()
        {
            // Port 0 lets the system pick a free port; the listener is stopped at once so the SMTP
            // server can bind that port, though another process could take it in between.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            // Python runs the aiosmtpd module unbuffered (-u) so each output line reaches the
            // reader at once; -n skips changing user and -l sets the address and port.
            var smtp = Process.Start(new ProcessStartInfo("/usr/bin/python3", "-u -m aiosmtpd -n -l 127.0.0.1:" + port) { UseShellExecute = false, RedirectStandardOutput = true });
            var received = new StringBuilder();
            // Output lines arrive on another thread, so received is locked while appending.
            smtp.OutputDataReceived += (s, e) => { lock (received) received.AppendLine(e.Data); };
            smtp.BeginOutputReadLine();
            try
            {
                using (var window = MainWindow.Start())
                using (Watch())
                {
                    // Server and port go through the settings window; the box name stands as the
                    // program spells it.
                    Settings(window, "textBoxEmailSmptServer", "127.0.0.1", "textBoxEmailPort", port.ToString());
                    // The flags are all given: unsent, not deleted, no send error, Priority false;
                    // the text is RTF in the Base64-in-UTF-8 form.
                    Row(window, "Email", "Active", true, "Sent", false, "Deleted", false, "ErrorOnSend", false, "Priority", false,
                        "AddressFrom", "office@example.com", "AddressTo", "anna@example.com", "Subject", "Your bill",
                        "Text", Encoding.UTF8.GetBytes(Convert.ToBase64String(Encoding.UTF8.GetBytes(@"{\rtf1\ansi Hello Anna}"))));
                    Fire(window, "toolStripMenuItemEmailSendNow");
                    // Sent must already be set when the menu's send has returned.
                    Assert.True((bool)window.Scalar("SELECT Sent FROM Email"), string.Join(" | ", MainWindow.Messages) + Faults);
                }
                // Waits up to 50 × 100 ms, five seconds, for the server's printout to contain the
                // subject.
                for (int i = 0; i < 50 && !received.ToString().Contains("Your bill"); i++) System.Threading.Thread.Sleep(100);
                Assert.Contains("Subject: Your bill", received.ToString());
            }
            finally
            {
                // The server is killed even when an assertion fails, so it does not outlive the
                // test.
                if (!smtp.HasExited) smtp.Kill();
            }
        }
        // The customer Anna, typed on the customer tab and saved with its button: the current customer.
        static void Customer(MainWindow window)
        {
            // Term, delivery term and company rows must exist so the typed combo texts match them
            // when the customer is saved.
            Row(window, "Term", "Text", "30");
            Row(window, "TermDelivery", "Text", "Post");
            Row(window, "Company", "Active", true, "Name", "Acme");
            window.Find<TabControl>("tabControlMain").SelectedTab = window.Find<TabPage>("tabPageMainCustomer");
            // Each pair names the combo box by its suffix after "comboBoxCustomer" and the text
            // typed into it.
            foreach (var (box, text) in new[] { ("Number", "1001"), ("Name", "Anna"), ("Terms", "30"), ("DeliveryTerms", "Post"), ("Company", "Acme") })
                window.Find<ComboBox>("comboBoxCustomer" + box).Text = text;
            window.Click("buttonCustomerSaveNew");
        }

        // Files stored in the database (the database settings' customer file option): files dropped on the customer's file
        // list, an empty one too and one in a folder whose name holds braces, are stored in FileTable and saved back from
        // the list with the same bytes.
        [Fact]
        public void CustomerFilesStoredInTheDatabaseAreSavedBack()
        {
            using (var window = MainWindow.Start())
            using (Watch())
            {
                // Chooses, in the database settings window, that customer files are kept in the
                // database, then returns to the main window.
                window.Click("toolStripMenuItemDatabaseSettings");
                var settings = window.Find<Form>("DatabaseSettingsForm");
                window.Activate(settings);
                ((RadioButton)settings.Controls.Find("radioButtonCustomerFileDatabase", true)[0]).Checked = true;
                ((Button)settings.Controls.Find("buttonOK", true)[0]).PerformClick();
                window.Activate(window.Form);
                Customer(window);
                // Three files keyed by path: six bytes and zero bytes in the temp folder itself
                // (Path.Combine skips the empty part), two bytes in a new folder named by a GUID
                // in braces; each gets a random .pdf name.
                var dropped = new[] { new byte[] { 37, 80, 68, 70, 0, 255 }, new byte[0], new byte[] { 80, 75 } }.ToDictionary(b => Path.Combine(Path.GetTempPath(), b.Length == 2 ? "{" + Guid.NewGuid().ToString("N") + "}" : "", Guid.NewGuid().ToString("N") + ".pdf"));
                foreach (var file in dropped)
                {
                    // The brace folder must exist before its file is written.
                    Directory.CreateDirectory(Path.GetDirectoryName(file.Key));
                    File.WriteAllBytes(file.Key, file.Value);
                }
                var files = window.Find<ListView>("listViewCustomerFiles");
                var drop = new DragEventArgs(new DataObject(DataFormats.FileDrop, dropped.Keys.ToArray()), 0, 0, 0, DragDropEffects.All, DragDropEffects.All);
                typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(files, new object[] { drop });
                // All three must be listed, the empty file too.
                Assert.True(files.Items.Count == 3, Faults + string.Join(" | ", MainWindow.Messages));
                // Every item is selected before the private save is invoked with the target
                // folder.
                foreach (ListViewItem item in files.Items) item.Selected = true;
                string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
                typeof(Ekonomi.Form1).GetMethod("SaveCustomerFiles", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window.Form, new object[] { folder });
                // Each file is read back by its name from the target folder and compared byte for
                // byte, so the empty file must come back empty.
                foreach (var file in dropped)
                    Assert.Equal(file.Value, File.ReadAllBytes(Path.Combine(folder, Path.GetFileName(file.Key))));
            }
        }

        // Text document create, its handler called behind the licence check (the menu item stays disabled unlicensed): the
        // chosen template, stored in the database, is filled with the current customer's values and
        // written to the chosen folder, linked to the customer.
        [Fact]
        public void TextDocumentCreateWritesTheTemplateForTheCurrentCustomer()
        {
            using (var window = MainWindow.Start())
            using (Watch())
            {
                Customer(window);
                // The template row, with Rtf false, gets its content from the FileTable row linked
                // to it by TableName and TableID.
                long template = Row(window, "TextDocument", "Active", true, "Name", "Letter", "Rtf", false);
                Row(window, "FileTable", "Active", true, "TableName", "TextDocument", "TableID", template, "FileName", "text.txt", "FileBinary", Encoding.ASCII.GetBytes("Dear %NAME%"));
                // The click handler is invoked directly, with a null sender.
                typeof(Ekonomi.Form1).GetMethod("toolStripMenuItemTextDocumentCreate_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window.Form, new object[] { null, EventArgs.Empty });
                var form = window.Find<Ekonomi.TextDocumentCreate>("TextDocumentCreateForm");
                window.Activate(form);
                string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
                form.comboBoxTextDocument.Text = "Letter";
                form.textBoxTextDocumentName.Text = "Letter %NAME%";
                form.textBoxTextDocumentPath.Text = folder;
                // Both boxes are cleared; the assertions expect the plain name with no date.
                form.checkBoxTextDocumentDate.Checked = form.checkBoxOpenDocument.Checked = false;
                // Setting Text raises no Leave, so OnLeave runs the name box's handler as a user
                // leaving it would.
                typeof(Control).GetMethod("OnLeave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form.textBoxTextDocumentName, new object[] { EventArgs.Empty });
                form.buttonOK.PerformClick();
                // "Letter %NAME%" becomes "Letter " plus the customer's name, with the stored
                // file's .txt extension, and "Dear %NAME%" in the content is filled the same way.
                Assert.True(File.Exists(Path.Combine(folder, "Letter Anna.txt")), Faults + string.Join(" | ", MainWindow.Messages));
                Assert.Equal("Dear Anna", File.ReadAllText(Path.Combine(folder, "Letter Anna.txt")));
                // The written document must also be linked through a FileLink row whose Path ends
                // with its file name.
                Assert.EndsWith("Letter Anna.txt", (string)window.Scalar("SELECT Path FROM FileLink WHERE TableName = 'TextDocument'"));
            }
        }
    }
}
