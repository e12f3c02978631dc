/*
 * Tests of the main window's customer tab, each run on a fresh MainWindow that is disposed when
 * the test ends. A test creates or seeds customers, drives controls by name through Click, Find
 * and Activate, and then checks both the database (through Scalar) and the controls' state.
 * Messages gathered by MainWindow are joined into each assertion's failure text. Mobile buttons
 * queue rows in the Command table, and Consume must run between them so that one active command is
 * read at a time. Private fields and helpers are reached by reflection, and MainWindow.Choose
 * gives a dialog its answer around a single click.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.Form1
{
    /// <summary>The customer tab's jobs that the other tests leave: the loaded customer's references, the customer
    /// grid's save after a list search, and the buttons that hand the customer on to other tabs, the mobile and files.</summary>
    public class CustomerTabJobTests
    {
        /// <summary>
        /// Joins every message MainWindow has gathered with " | ", so a failed assertion shows what
        /// the program said on the way.
        /// </summary>
        static string Said => string.Join(" | ", MainWindow.Messages);

        /// <summary>
        /// Builds the customer the way CustomerTests does. The later queries that read Customer
        /// with no WHERE, such as SELECT CustomerID FROM Customer, rely on it being the only
        /// customer row.
        /// </summary>
        static void CreateCustomer(MainWindow window, string name) =>
            CustomerTests.CreateCustomer(window, name);

        // The references tab: a reference saved new is listed, activated from the list, changed and deleted (it stays, inactive).
        [Fact]
        public void YourReferenceIsSavedChangedAndDeleted()
        {
            // Each test owns its window, and the using block disposes it even when an assertion
            // fails.
            using (var window = MainWindow.Start())
            {
                CreateCustomer(window, "Nils Holm");
                window.Find<TabControl>("tabControlCustomerExpanded").SelectedTab = window.Find<TabPage>("tabPageCustomerYourReference");
                window.Find<TextBox>("textBoxYourReferenceName").Text = "Bo Ek";
                window.Find<TextBox>("textBoxYourReferencePhone").Text = "0701";
                window.Click("buttonYourReferenceSaveNew");
                // The subquery returns one value only while exactly one customer exists, which
                // CreateCustomer has just ensured.
                Assert.True("Bo Ek".Equals(window.Scalar("SELECT Name FROM YourReference WHERE CustomerID = (SELECT CustomerID FROM Customer)")), Said);
                var list = window.Find<ListView>("listViewYourReference");
                // Clear empties the fields but leaves the list, so the phone that appears after
                // Activate can only have been loaded from the saved row.
                window.Click("buttonYourReferenceClear");
                Assert.Equal("", window.Find<TextBox>("textBoxYourReferenceName").Text);
                MainWindow.Activate(list, 0);
                Assert.Equal("0701", window.Find<TextBox>("textBoxYourReferencePhone").Text);
                window.Find<TextBox>("textBoxYourReferenceEmail").Text = "bo@example.com";
                window.Click("buttonYourReferenceSaveChanges");
                Assert.Equal("bo@example.com", window.Scalar("SELECT Email FROM YourReference"));
                // Sets the answer for the delete button's question before the click, since the
                // test cannot answer a question once the click has started.
                window.Answer = DialogResult.Yes;
                window.Click("buttonYourReferenceDelete");
                // Delete only turns Active off and the row stays in the table, while the list no
                // longer shows it.
                Assert.Equal(false, window.Scalar("SELECT Active FROM YourReference"));
                Assert.Empty(list.Items);
            }
        }

        // A customer changed after a list search is saved, and its grid row shows the change.
        [Fact]
        public void SaveChangesAfterAListSearch()
        {
            using (var window = MainWindow.Start())
            {
                CreateCustomer(window, "Nils Holm");
                // The search fills the grid; one row is expected because one customer exists.
                window.Click("buttonCustomerSearch");
                var grid = window.Find<DataGridView>("dataGridViewCustomer");
                Assert.True(grid.Rows.Count == 1, Said);
                window.Find<TextBox>("textBoxCustomerAddress1").Text = "Storgatan 1";
                window.Click("buttonCustomerSaveChanges");
                Assert.Equal("Storgatan 1", window.Scalar("SELECT Address1 FROM Customer"));
                // The saved change must also reach the grid row already shown, not only the
                // database.
                Assert.Equal("Storgatan 1", grid.Rows[0].Cells["Address1"].Value);
                window.Find<TabControl>("tabControlCustomer").SelectedTab = window.Find<TabPage>("tabPageCustomerList");
                window.Click("buttonCustomerListClear");
                // Clearing the list tab must empty both the grid and the list view.
                Assert.True(grid.Rows.Count == 0 && window.Find<ListView>("listViewCustomerList").Items.Count == 0);
            }
        }

        // A listed customer that another user deletes before it is selected is not found; the loaded customer's unsaved
        // change stays unsaved, ready to be saved.
        [Fact]
        public void CustomerDeletedAfterTheListSearchKeepsTheChangeUnsaved()
        {
            using (var window = MainWindow.Start())
            {
                CreateCustomer(window, "Nils Holm");
                // A second customer, 1002 Eva Berg, is saved new and becomes the loaded customer;
                // the final query checks that row.
                window.Find<ComboBox>("comboBoxCustomerNumber").Text = "1002";
                window.Find<ComboBox>("comboBoxCustomerName").Text = "Eva Berg";
                window.Click("buttonCustomerSaveNew");
                window.Find<TabControl>("tabControlCustomer").SelectedTab = window.Find<TabPage>("tabPageCustomerList");
                window.Click("buttonCustomerListSearch");
                // A direct UPDATE plays another user's deletion, after the list was filled but
                // before any row is selected.
                window.Scalar("UPDATE Customer SET Active = 'False' WHERE Name = 'Nils Holm'");
                // This edit belongs to the loaded customer, Eva Berg, and is made before the
                // failed selection.
                window.Find<TextBox>("textBoxCustomerAddress1").Text = "Storgatan 1";
                // SubItems[2] holds the name, and Single also fails if the name is listed twice.
                window.Find<ListView>("listViewCustomerList").Items.Cast<ListViewItem>().Single(i => i.SubItems[2].Text == "Nils Holm").Selected = true;
                window.Click("buttonCustomerListSelect");
                // Selecting the now inactive customer must report an error instead of loading it.
                Assert.Contains("Error", MainWindow.Messages);
                Assert.True(window.Find<Button>("buttonCustomerSaveChanges").Enabled, Said);
                // The save still goes to Eva Berg, showing that the failed selection replaced
                // neither the loaded customer nor her unsaved change.
                window.Click("buttonCustomerSaveChanges");
                Assert.Equal("Storgatan 1", window.Scalar("SELECT Address1 FROM Customer WHERE Name = 'Eva Berg'"));
            }
        }

        // The device takes the queued command, so the window's wait for it ends.
        static void Consume(MainWindow window)
        {
            // Turns off every queued command, so the worker waiting on the command ends and the
            // next query sees only the command queued after this.
            window.Scalar("UPDATE Command SET Active = 'False'");
            var worker = window.Find<System.ComponentModel.BackgroundWorker>("backgroundWorkerPendingCommand");
            // Pumps messages every 20 ms while the worker is busy, so its completion can run on
            // this thread, for at most 5 seconds, about 250 rounds.
            for (var until = DateTime.Now.AddSeconds(5); worker.IsBusy && DateTime.Now < until; System.Threading.Thread.Sleep(20)) Application.DoEvents();
        }

        // The customer tab's mobile buttons queue the loaded customer's e-mail and the customer itself for the mobile; the
        // customer grid's menu queues the e-mail and a call of the row's customer.
        [Fact]
        public void MobileCommandsOfTheLoadedAndListedCustomer()
        {
            using (var window = MainWindow.Start())
            {
                CreateCustomer(window, "Nils Holm");
                // Kept for the expected "##Customer:" + id command of the open button.
                string id = window.Scalar("SELECT CustomerID FROM Customer").ToString();
                window.Find<TextBox>("textBoxCustomerEmail").Text = "nils@example.com";
                window.Find<TextBox>("textBoxCustomerPhone").Text = "0701234567";
                // Saved so that the customer row found by the later search holds this e-mail and
                // phone.
                window.Click("buttonCustomerSaveChanges");
                // The sales tab holds these; unlicensed it is disabled, and the job runs behind that check.
                window.Find<TabPage>("tabPageCustomerSale").Enabled = true;
                // The mobile buttons sit on the sales tab, which must be both enabled and
                // selected.
                window.Find<TabControl>("tabControlCustomerExpanded").SelectedTab = window.Find<TabPage>("tabPageCustomerSale");
                window.Click("buttonCustomerMobileEmail");
                // After each Consume only the newest command is active, so this single-value query
                // reads the one just queued.
                Assert.True("mailto:nils@example.com".Equals(window.Scalar("SELECT CommandString FROM Command WHERE Active = 'True'")), Said);
                Consume(window);
                window.Click("buttonCustomerMobileOpen");
                Assert.Equal("##Customer:" + id, window.Scalar("SELECT CommandString FROM Command WHERE Active = 'True'"));
                Consume(window);
                window.Click("buttonCustomerSearch");
                var grid = window.Find<DataGridView>("dataGridViewCustomer");
                // The current cell picks row 0 as the row the grid's menu items act on.
                grid.CurrentCell = grid.Rows[0].Cells["Name"];
                window.Click("ToolStripMenuItemCustomerListEmail");
                Assert.Equal("mailto:nils@example.com", window.Scalar("SELECT CommandString FROM Command WHERE Active = 'True'"));
                Consume(window);
                window.Click("ToolStripMenuItemCustomerListMobileCall");
                // The call command is built from the saved phone, 0701234567, as tel:0701234567.
                Assert.Equal("tel:0701234567", window.Scalar("SELECT CommandString FROM Command WHERE Active = 'True'"));
                Consume(window);
            }
        }

        // The document and service buttons list only the loaded customer's documents and service orders, on their tabs.
        [Fact]
        public void DocumentAndServiceButtonsListTheLoadedCustomers()
        {
            using (var window = MainWindow.Start())
            {
                // The other customer, number 900, is seeded before CreateCustomer, so two
                // customers exist from here on.
                long other = window.Seed("Customer", "Active", true, "CustomerNumber", 900, "Name", "Eva Berg");
                CreateCustomer(window, "Nils Holm");
                // With two customers the ID has to be found by name.
                long mine = Convert.ToInt64(window.Scalar("SELECT CustomerID FROM Customer WHERE Name = 'Nils Holm'"));
                long template = window.Seed("TemplateService", "Active", true, "Number", 1, "Name", "Service");
                // Each customer gets one document and one service order, numbered 1 for the loaded
                // customer and 2 for the other, so a listed "1" alone proves the filter.
                foreach (var (customer, number) in new[] { (mine, 1), (other, 2) })
                {
                    window.Seed("DocumentCustomer", "Active", true, "CustomerID", customer, "Number", number, "Title", "Doc" + number);
                    window.Seed("OrderService", "Active", true, "CustomerID", customer, "OrderNumber", number, "TemplateServiceID", template, "Amount", 1, "Price", 10);
                }
                window.Click("buttonCustomerDocument");
                Assert.Equal(window.Find<TabPage>("tabPageDocument"), window.Find<TabControl>("tabControlMain").SelectedTab);
                // Single fails if customer 900's document 2 is listed as well.
                Assert.Equal("1", window.Find<ListView>("listViewDocument").Items.Cast<ListViewItem>().Single().Text);
                // Returns to the customer tab, which the document button left, before using its
                // service button.
                window.Find<TabControl>("tabControlMain").SelectedTab = window.Find<TabPage>("tabPageMainCustomer");
                window.Click("buttonCustomerService");
                Assert.Equal(window.Find<TabPage>("tabPageOrder"), window.Find<TabControl>("tabControlMain").SelectedTab);
                Assert.Equal("1", window.Find<ListView>("listViewOrderService").Items.Cast<ListViewItem>().Single().Text);
            }
        }

        // The overview tab sums the loaded customer's billed bills; a bill's row, activated, loads that bill.
        [Fact]
        public void OverviewRowLoadsItsBill()
        {
            using (var window = MainWindow.Start())
            {
                CreateCustomer(window, "Nils Holm");
                // Seeded as billed, with a currency, bill date and term IDs, for the only
                // customer, so the overview has a bill to list.
                long bill = window.Seed("Bill", "Active", true, "Billed", true, "BillNumber", 1001, "CustomerID", window.Scalar("SELECT CustomerID FROM Customer"), "Currency", "SEK",
                    "BillDate", DateTime.Today, "TermID", 1, "TermDeliveryID", 1);
                window.Find<TabControl>("tabControlCustomerExpanded").SelectedTab = window.Find<TabPage>("tabPageCustomerOverview");
                var overview = window.Find<ListView>("listViewCustomerOverview");
                // SubItems[2] holds the bill number; FindIndex gives -1 if no row shows 1001.
                int row = overview.Items.Cast<ListViewItem>().ToList().FindIndex(i => i.SubItems[2].Text == "1001");
                // On failure the row texts are added to the messages, to show what the overview
                // listed.
                Assert.True(row >= 0, Said + string.Join(";", overview.Items.Cast<ListViewItem>().Select(i => i.Text)));
                MainWindow.Activate(overview, row);
                Assert.Equal(window.Find<TabPage>("tabPageMainBill"), window.Find<TabControl>("tabControlMain").SelectedTab);
                // The window's currentBill member, read as a string, must equal the seeded bill's
                // ID.
                Assert.Equal(bill.ToString(), window.Find<string>("currentBill"));
            }
        }

        /// <summary>
        /// Finds a non-public static method by name on another test class and invokes it with the
        /// given values. If no such method exists, GetMethod returns null and the call throws.
        /// </summary>
        static T Helper<T>(Type tests, string name, params object[] values) =>
            (T)tests.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, values);

        // The company's browse button takes a chosen printing template as the bill path, and leaves the path for a file that
        // is none; the reference tab's clear button empties the reference.
        [Fact]
        public void CompanyBrowseTakesAPrintingTemplate()
        {
            using (var window = MainWindow.Start())
            {
                // OpenCompany, from the customer job tests, opens the company window and returns
                // it.
                var form = Helper<Form>(typeof(Tests.Customers.CustomerJobTests), "OpenCompany", window);
                MainWindow.Control<TabControl>(form, "tabControlMain").SelectedTab = MainWindow.Control<TabPage>(form, "tabPageBill");
                var path = MainWindow.Control<TextBox>(form, "textBoxBillPath1");
                // Two files: one starting with "PrintTemplate 1" must become the path, and one
                // starting with other text must not.
                foreach (var (first, expected) in new[] { ("PrintTemplate 1", true), ("Not a template", false) })
                {
                    // A fresh temporary file with the .eet extension; format "N" gives 32 hex
                    // digits without hyphens.
                    string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".eet");
                    // BinaryWriter.Write(string) writes a length prefix before the UTF-8 text, so
                    // "PrintTemplate 1" is stored as the byte 15 followed by its 15 characters.
                    using (var writer = new System.IO.BinaryWriter(System.IO.File.Create(file))) writer.Write(first);
                    // The window's private open-file dialog is fetched by reflection and given the
                    // file for this one click.
                    using (MainWindow.Choose((FileDialog)form.GetType().GetField("openFileDialog", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form), file))
                        MainWindow.Control<Button>(form, "buttonBillBrowse1").PerformClick();
                    // The path must equal the file exactly when the file is the template; the
                    // second file must leave the path as it was.
                    Assert.True(expected == (path.Text == file), path.Text + Said);
                    System.IO.File.Delete(file);
                }
                MainWindow.Control<TabControl>(form, "tabControlMain").SelectedTab = MainWindow.Control<TabPage>(form, "tabPageReference");
                MainWindow.Control<TextBox>(form, "textBoxOurReferenceName").Text = "Eva Berg";
                MainWindow.Control<Button>(form, "buttonOurReferenceClear").PerformClick();
                Assert.Equal("", MainWindow.Control<TextBox>(form, "textBoxOurReferenceName").Text);
            }
        }

        // The colour code's background and text colours are chosen in the colour dialog and saved with the code; a text
        // colour equal to the background is refused.
        [Fact]
        public void ColorCodeColoursAreChosenAndSaved()
        {
            using (var window = MainWindow.Start())
            {
                window.Click("toolStripMenuItemSaleColor");
                var form = window.Find<Form>("ColorCodeForm");
                window.Activate(form);
                var dialog = (ColorDialog)form.GetType().GetField("colorDialog", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                var example = MainWindow.Control<TextBox>(form, "textBoxExample");
                var yellow = System.Drawing.Color.FromArgb(255, 255, 0);
                // Three picks in order: a yellow background, navy text (0, 0, 128), and then
                // yellow text, which equals the background and must be refused.
                foreach (var (button, color) in new[] { ("buttonBackColor", yellow), ("buttonForeColor", System.Drawing.Color.FromArgb(0, 0, 128)), ("buttonForeColor", yellow) })
                {
                    using (MainWindow.Choose(dialog, color))
                        MainWindow.Control<Button>(form, button).PerformClick();
                }
                // Compared by ToArgb, because Color equality also weighs whether a colour is
                // named, not only its channel values.
                Assert.Equal(yellow.ToArgb(), example.BackColor.ToArgb());
                // Blue 128 shows the text is still navy, so the third, yellow pick was refused.
                Assert.Equal(128, example.ForeColor.B);
                MainWindow.Control<TextBox>(form, "textBoxName").Text = "VIP";
                MainWindow.Control<Button>(form, "buttonSaveNew").PerformClick();
                // Yellow is (255, 255, 0), so its green channel is saved as 255; Convert lets any
                // integer column type compare.
                Assert.True(255L.Equals(Convert.ToInt64(window.Scalar("SELECT BackColorG FROM ColorCode"))), Said);
                Assert.Equal(128L, Convert.ToInt64(window.Scalar("SELECT ForeColorB FROM ColorCode")));
            }
        }

        // The customer template's fee and bill scheme boxes enable their choices (a scheme gets 12 months), clearing a fee
        // when unticked; a ticked rule box is saved with the template.
        [Fact]
        public void CustomerTemplateRuleBoxes()
        {
            using (var window = MainWindow.Start())
            {
                window.Click("toolStripMenuItemCustomerTemplate");
                var form = window.Form.CustomerTemplateForm;
                window.Activate(form);
                var name = MainWindow.Control<TextBox>(form, "textBoxName");
                // The name is focused before it is typed, as a user's typing would do.
                name.Focus();
                name.Text = "Standard";
                var scheme = MainWindow.Control<CheckBox>(form, "checkBoxCustomerBillScheme");
                scheme.Checked = true;
                Assert.True(MainWindow.Control<ComboBox>(form, "comboBoxCustomerBillIntervall").Enabled);
                // Ticking the scheme enables its interval box and fills in 12 months.
                Assert.Equal("12", MainWindow.Control<ComboBox>(form, "comboBoxCustomerBillIntervall").Text);
                var fee = MainWindow.Control<CheckBox>(form, "checkBoxCustomerBillFee");
                var feeChoice = MainWindow.Control<ComboBox>(form, "comboBoxCustomerBillFee");
                fee.Checked = true;
                Assert.True(feeChoice.Enabled);
                feeChoice.Text = "25";
                fee.Checked = false;
                // Unticking the fee disables its choice and clears the 25 typed before.
                Assert.True(!feeChoice.Enabled && feeChoice.Text == "");
                MainWindow.Control<CheckBox>(form, "checkBoxCustomerNoVat").Checked = true;
                MainWindow.Control<Button>(form, "buttonSaveNew").PerformClick();
                // The ticked NoVat box and the bill scheme are both stored on the new template.
                Assert.True(true.Equals(window.Scalar("SELECT NoVat FROM CustomerTemplate WHERE Name = 'Standard'")), Said);
                Assert.Equal(true, window.Scalar("SELECT BillScheme FROM CustomerTemplate"));
            }
        }

        // The customer's time window: with both ends ticked on one day, a start after the end is moved back to the end; a
        // ticked list flag makes the customer changed, and Save Changes stores it.
        [Fact]
        public void CustomerTimeWindowAndListFlag()
        {
            using (var window = MainWindow.Start())
            {
                CreateCustomer(window, "Nils Holm");
                // The sales tab holds these; unlicensed it is disabled, and the job runs behind that check.
                window.Find<TabPage>("tabPageCustomerSale").Enabled = true;
                window.Find<TabControl>("tabControlCustomerExpanded").SelectedTab = window.Find<TabPage>("tabPageCustomerSale");
                // Both dates are today at midnight, the start time 14:00 and the end time 09:00,
                // so the start lies after the end.
                foreach (var (picker, hour) in new[] { ("DateFrom", 0), ("DateTo", 0), ("DateTimeFrom", 14), ("DateTimeTo", 9) })
                    window.Find<DateTimePicker>("dateTimePickerCustomer" + picker).Value = DateTime.Today.AddHours(hour);
                // The end box is ticked before the start box, so both are ticked when the start is
                // checked against the end; the priority flag is ticked last.
                foreach (var box in new[] { "checkBoxCustomerDateTimeTo", "checkBoxCustomerDateTimeFrom", "checkBoxCustomerListPriority" })
                {
                    window.Find<CheckBox>(box).Focus();
                    window.Find<CheckBox>(box).Checked = true;
                }
                // The 14:00 start was moved back to the 09:00 end.
                Assert.Equal(9, window.Find<DateTimePicker>("dateTimePickerCustomerDateTimeFrom").Value.Hour);
                // The ticked priority flag marks the customer changed, which enables Save Changes.
                Assert.True(window.Find<Button>("buttonCustomerSaveChanges").Enabled, Said);
                window.Click("buttonCustomerSaveChanges");
                Assert.Equal(true, window.Scalar("SELECT ListPriority FROM Customer"));
            }
        }

        // The customer files' Save menu writes the chosen stored file to the folder chosen in the folder dialog.
        [Fact]
        public void CustomerFileIsSavedToTheChosenFolder()
        {
            using (var window = MainWindow.Start())
            {
                CreateCustomer(window, "Nils Holm");
                // Stores a three-byte file, offer.pdf, for the only customer, so the files tab
                // lists one row.
                window.Insert("FileTable", "CustomerID", window.Scalar("SELECT CustomerID FROM Customer"), "FileBinary", new byte[] { 1, 2, 3 }, "FileName", "offer.pdf", "DateCreated", DateTime.Now, "DateModified", DateTime.Now);
                window.Find<TabControl>("tabControlCustomerExpanded").SelectedTab = window.Find<TabPage>("tabPageCustomerFiles");
                window.Find<ListView>("listViewCustomerFiles").Items[0].Selected = true;
                // A new folder with a unique name under the temporary path, deleted at the end
                // together with its contents.
                string folder = System.IO.Directory.CreateDirectory(System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
                using (MainWindow.Choose(window.Find<FolderBrowserDialog>("folderBrowserDialog"), folder))
                    window.Click("toolStripMenuItemCustomerSaveFiles");
                Assert.True(System.IO.File.Exists(System.IO.Path.Combine(folder, "offer.pdf")), Said);
                // The written file must hold exactly the stored bytes 1, 2 and 3.
                Assert.Equal(new byte[] { 1, 2, 3 }, System.IO.File.ReadAllBytes(System.IO.Path.Combine(folder, "offer.pdf")));
                System.IO.Directory.Delete(folder, true);
            }
        }
    }
}
