/*
 * Drives jobs of the main window to their end, one per test, each inside MainWindow.Run, which
 * hands the started window to the job through the shared window field. The helpers build on that
 * field: Control finds a main-window control by name, In looks inside a given dialog, and Open
 * clicks a menu item, then finds and activates the form it shows. Tests seed rows, set controls,
 * click buttons or call non-public methods through reflection. They then assert on the forms or on
 * a scalar query, with the recorded messages as failure text.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.Form1
{
    // Jobs of the main window that ended wrong when run from the start: each run to its end.
    public class JobEndTests
    {
        /// <summary>
        /// Non-public instance members are included so reflection can reach private fields and
        /// handlers of the forms, and ComboBox's protected OnDropDownClosed.
        /// </summary>
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// Set by Run just before each job, so Control and Open work only inside a job passed to
        /// Run.
        /// </summary>
        MainWindow window;

        // Each test starts, drives and closes the window within the test (see SynchronizationContextReset).
        void Run(Action job) => MainWindow.Run(started => { window = started; job(); });

        T Control<T>(string name) where T : class => window.Find<T>(name);

        /// <summary>
        /// Looks inside the given dialog rather than the main window, so it can reach controls of
        /// forms that Open returned.
        /// </summary>
        static T In<T>(Form form, string name) where T : Control => MainWindow.Control<T>(form, name);

        /// <summary>
        /// Joins what MainWindow recorded with " | ", so a failed assert shows what the window
        /// said.
        /// </summary>
        string Messages => string.Join(" | ", MainWindow.Messages);

        /// <summary>
        /// The form is looked up only after the click, and activated so its buttons and boxes can
        /// be driven directly.
        /// </summary>
        Form Open(string menu, string form)
        {
            window.Click(menu);
            var opened = window.Find<Form>(form);
            window.Activate(opened);
            return opened;
        }

        // Backup > Database Backup on a connection that names no database file, as the shipped one (SQL
        // authentication to the server's default database): the backup is made, not refused for the empty name.
        [Fact]
        public void BackupIsMadeOnAConnectionWithoutAFileName()
        {
            Run(() =>
            {
                // Start gives back the port the server listens on and hands out its process; the
                // finally kills that process even when the assert fails.
                int port = SqlServerStandIn.Start(window.Database, out Process server);
                try
                {
                    // A fresh GUID name in the temp folder keeps runs apart, and the assert looks
                    // for exactly this file.
                    string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bak");
                    window.Seed("BackupProfile", "Active", true, "FileName", file, "Format", true, "Name", "Daily");
                    var backup = Open("ToolStripMenuItemDatabaseBackup", "DatabaseBackupForm");
                    // Reaches the backup form's private connection and blanks FileName, so the
                    // backup runs with no database file named.
                    object connection = backup.GetType().GetField("databaseConnection2", Any).GetValue(backup);
                    connection.GetType().GetField("FileName").SetValue(connection, "");
                    // "host,port" is the SQL Server client's form for a server on a given port.
                    connection.GetType().GetField("DataSource").SetValue(connection, "127.0.0.1," + port);
                    In<Button>(backup, "buttonBackup").PerformClick();
                    Assert.True(File.Exists(file), Messages);
                }
                finally { server.Kill(); }
            });
        }

        // Tools > Document, OK, and Tools > Document again: the dialog opens the second time too, and again after
        // its window is closed.
        [Fact]
        public void DocumentDialogOpensAgainAfterOKAndClose()
        {
            Run(() =>
            {
                // Taken before the first Fire; every later assert checks this same instance, so
                // the dialog must be reused, not disposed, after OK and after Close.
                var form = Control<Ekonomi.DocumentAdd>("DocumentAddForm");
                MainWindow.Fire(Control<ToolStripMenuItem>("ToolStripMenuItemDocument"));
                window.Activate(form);
                form.buttonOK.PerformClick();
                MainWindow.Fire(Control<ToolStripMenuItem>("ToolStripMenuItemDocument"));
                Assert.True(!form.IsDisposed && form.Visible);
                ((Form)form).Close();
                MainWindow.Fire(Control<ToolStripMenuItem>("ToolStripMenuItemDocument"));
                Assert.True(!form.IsDisposed && form.Visible);
            });
        }

        // Customer Transaction opened while a customer is handed on (as the customer search hands it): the
        // window reads its connection and shows that customer.
        [Fact]
        public void CustomerTransactionOpensOnTheHandedCustomer()
        {
            Run(() =>
            {
                // The seeded customer's id is put in g_int before the window opens, which is how
                // the customer is handed on.
                Ekonomi.Module1.g_int = window.Seed("Customer", "Active", true, "CustomerNumber", 1001, "Name", "Nils Holm");
                var form = Open("ToolStripMenuItemCustomerTransaction", "CustomerTransactionForm");
                Assert.Equal("Nils Holm", In<TextBox>(form, "textBoxName").Text);
            });
        }

        // Campaign lists the active companies in its company box.
        [Fact]
        public void CampaignListsTheCompanies()
        {
            Run(() =>
            {
                window.Seed("Company", "Active", true, "Name", "Acme");
                var form = Open("ToolStripMenuItemCampaign", "CampaignForm");
                // Items are compared as objects, so the entry must equal the string "Acme".
                Assert.Contains("Acme", In<ComboBox>(form, "comboBoxCompany").Items.Cast<object>());
            });
        }

        // Templates saved with 25 % VAT: the service order chosen from its template shows that VAT, and the
        // agreement of 2 x 1200 a year, billed monthly, shows 200.00 excluding and 250.00 including VAT in its info window.
        [Fact]
        public void OrdersShowTheirTemplatesVat()
        {
            Run(() =>
            {
                // The combo boxes below pick this VAT by its Text, "25%".
                window.Seed("Vat", "Active", true, "Text", "25%", "Vat", 25.0);
                Control<TabControl>("tabControlMain").SelectedTab = Control<TabPage>("tabPageTemplate");
                Control<TabControl>("tabControlTemplate").SelectedTab = Control<TabPage>("tabPageTemplateService");
                Control<TextBox>("textBoxTemplateServiceNumber").Text = "11";
                Control<TextBox>("textBoxTemplateServiceName").Text = "Mutter";
                Control<ComboBox>("comboBoxTemplateServiceVat").Text = "25%";
                window.Click("buttonTemplateServiceSaveNew");
                Control<TabControl>("tabControlMain").SelectedTab = Control<TabPage>("tabPageOrder");
                Control<TabControl>("tabControlOrder").SelectedTab = Control<TabPage>("tabPageOrderService");
                var number = Control<ComboBox>("comboBoxOrderServiceNumber");
                // Focus, then the typed number, then OnDropDownClosed acts like picking "11" from
                // the list, which fills the order from the template.
                number.Focus();
                number.Text = "11";
                typeof(ComboBox).GetMethod("OnDropDownClosed", Any).Invoke(number, new object[] { EventArgs.Empty });
                Assert.True("25%" == Control<TextBox>("textBoxOrderServiceVat").Text, Messages);
                Control<TabControl>("tabControlMain").SelectedTab = Control<TabPage>("tabPageTemplate");
                Control<TabControl>("tabControlTemplate").SelectedTab = Control<TabPage>("tabPageTemplateAgreement");
                Control<TextBox>("textBoxTemplateAgreementNumber").Text = "21";
                Control<TextBox>("textBoxTemplateAgreementName").Text = "Drift";
                Control<ComboBox>("comboBoxTemplateAgreementVat").Text = "25%";
                Control<ComboBox>("comboBoxTemplateAgreementLength").Text = "12";
                Control<ComboBox>("comboBoxTemplateAgreementBillIntervall").Text = "1";
                window.Click("buttonTemplateAgreementSaveNew");
                long customer = window.Seed("Customer", "Active", true, "CustomerNumber", 1001, "Name", "Anna AB");
                // Amount 2 times Price 1200 gives 2400 a year; over 12 months billed every month
                // that is 200 a period, and 25 % VAT on top gives 250.
                window.Seed("OrderAgreement", "Active", true, "CustomerID", customer, "TemplateAgreementID", window.Scalar("SELECT TemplateAgreementID FROM TemplateAgreement"),
                    "OrderNumber", 7, "OfferID", -1, "Amount", 2.0, "Price", 1200.0, "Length", 12, "BillIntervall", 1, "BillDate", DateTime.Today, "StartDate", DateTime.Today,
                    "Canceled", true, "CanceledDate", DateTime.Today);
                Control<TabControl>("tabControlMain").SelectedTab = Control<TabPage>("tabPageOrder");
                Control<TabControl>("tabControlOrder").SelectedTab = Control<TabPage>("tabPageOrderAgreement");
                window.Click("buttonOrderAgreementSearch");
                // Selects the first row of the search result so Info opens on that agreement.
                MainWindow.Activate(Control<ListView>("listViewOrderAgreement"), 0);
                window.Click("buttonOrderAgreementInfo");
                var form = window.Find<Form>("OrderAgreementInfoForm");
                window.Activate(form);
                var period = In<ListView>(form, "listViewPost").Items[0];
                // StartsWith lets the amounts pass whichever decimal separator and decimals the
                // culture shows.
                Assert.True(period.SubItems[1].Text.StartsWith("200") && period.SubItems[2].Text.StartsWith("250"), period.SubItems[1].Text + " / " + period.SubItems[2].Text + " " + Messages);
            });
        }

        // The start-up's automatic agreement search with a customer name finds the customer's agreement.
        [Fact]
        public void AutomaticAgreementSearchFindsByCustomerName()
        {
            Run(() =>
            {
                long customer = window.Seed("Customer", "Active", true, "CustomerNumber", 1001, "Name", "Anna AB");
                long template = window.Seed("TemplateAgreement", "Active", true, "Number", 20, "Name", "Drift");
                long agreement = window.Seed("OrderAgreement", "Active", true, "CustomerID", customer, "TemplateAgreementID", template, "OrderNumber", 7);
                // The search's Customer text "Anna" is only the start of the name "Anna AB", so
                // the match rests on part of the customer name.
                window.Seed("SearchOrderAgreement", "Active", true, "Main", false, "AutoSearch", true, "SearchFrequency", 2, "LastSearch", new DateTime(2000, 1, 1), "Name", "Anna", "Customer", "Anna");
                // Type.EmptyTypes picks the overload of SearchOrderAgreement that takes no
                // parameters.
                typeof(Ekonomi.Form1).GetMethod("SearchOrderAgreement", Any, null, Type.EmptyTypes, null).Invoke(window.Form, null);
                // Scalar reads the first result row's id, which must be the seeded agreement's.
                Assert.True(agreement == Convert.ToInt64(window.Scalar("SELECT OrderAgreementID FROM SearchOrderAgreementResult")), Messages);
            });
        }
    }
}
