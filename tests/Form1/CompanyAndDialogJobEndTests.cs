using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.Form1
{
    /// <summary>Jobs of the main window that ended wrong: a new company, bill printing's
    /// company, the verification export's company, the customer group dialogs and the database editor's grid.</summary>
    public class CompanyAndDialogJobEndTests
    {
        static string Said => string.Join(" | ", MainWindow.Messages);

        static T Find<T>(Form form, string name) where T : Control => MainWindow.Control<T>(form, name);

        // After New the new company shows none of the company shown before, and a field typed before the close box is saved.
        [Fact]
        public void NewCompanyIsEmptyAndItsFieldIsSavedOnClose()
        {
            using (var w = MainWindow.Start())
            {
                w.Seed("Company", "Active", true, "Name", "Alfa", "Phone", "111-1111", "VatNumber", "SE111");
                w.Click("ToolStripMenuItemCompany");
                var form = w.Find<Form>("CompanyForm");
                w.Activate(form);
                var companies = Find<ListView>(form, "listViewCompany");
                companies.Items[0].Selected = true;
                typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(companies, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
                Find<Button>(form, "buttonNew").PerformClick();
                Assert.Equal("", Find<TextBox>(form, "textBoxPhone").Text + Find<TextBox>(form, "textBoxVatNumber").Text);
                var vat = Find<TextBox>(form, "textBoxVatNumber");
                vat.Focus();
                vat.Text = "SE222";
                form.Close();
                Assert.True("SE222".Equals(w.Scalar("SELECT VatNumber FROM Company WHERE Name = '--Ny--'")), Said);
            }
        }

        // Print documents with one company, its window activated after Show as under Mono: the bills listed, the company chosen
        // and the buttons working.
        [Fact]
        public void PrintDocumentsChoosesTheOnlyCompany()
        {
            using (var w = MainWindow.Start())
            {
                long company = w.Seed("Company", "Active", true, "Name", "Alfa");
                w.Seed("Customer", "Active", true, "CompanyID", company, "CustomerNumber", 7, "Name", "Kund");
                w.Seed("Bill", "Active", true, "BillNumber", 1001, "CustomerID", 1, "BillDate", DateTime.Today);
                w.Find<TabControl>("tabControlMain").SelectedTab = w.Find<TabPage>("tabPageMainBill");
                w.Find<TabControl>("tabControlBill").SelectedTab = w.Find<TabPage>("tabPageBill");
                w.Find<ListView>("listViewBill").Items.Add(new ListViewItem(new[] { "1001", "2024-01-01", "", "7", "Kund" }));
                typeof(Ekonomi.Form1).GetMethod("PrintBillForm_UpdateCompanyLists", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(w.Form, null);
                // The form is activated once Show has returned, as Mono's window manager answers.
                var print = w.Find<Form>("PrintBillForm");
                print.VisibleChanged += (s, e) => { if (print.Visible) print.BeginInvoke(new Action(() => w.Activate(print))); };
                w.Click("toolStripMenuItemPrintDocuments");
                Assert.Equal("1001", Find<ListView>(print, "listViewPrint").Items.Cast<ListViewItem>().FirstOrDefault()?.Text);
                Assert.Equal("Alfa", Find<ComboBox>(print, "comboBoxCompany").Text);
                Assert.True(Find<Button>(print, "buttonSaveFile").Enabled, Said);
            }
        }

        // The verification export's company can be chosen on first use, which turns on the export.
        [Fact]
        public void VerificationExportCompanyIsChosen()
        {
            using (var w = MainWindow.Start())
            {
                w.Seed("Company", "Active", true, "Name", "Alfa");
                typeof(Ekonomi.Form1).GetMethod("UpdateCompanyLists", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(w.Form, null);
                w.Click("ToolStripMenuItemExport");
                var form = w.Find<Form>("VerificationExportForm");
                w.Activate(form);
                var company = Find<ComboBox>(form, "comboBoxCompany");
                Assert.True(company.Enabled);
                company.SelectedItem = "Alfa";
                typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(company, new object[] { EventArgs.Empty });
                Assert.True(Find<Button>(form, "buttonExport").Enabled, Said);
            }
        }

        // The customer group's advanced dialog ends with its OK: the group window and the main window work again.
        [Fact]
        public void GroupAdvancedDialogEndsWithOk()
        {
            using (var w = MainWindow.Start())
            {
                w.Seed("CustomerGroup", "Active", true, "Name", "Gold", "CompanyID", -1);
                w.Click("ToolStripMenuItemCustomerGroup");
                var form = w.Form.CustomerGroupForm;
                w.Activate(form);
                MainWindow.Activate(Find<ListView>(form, "listViewCustomerGroup"), 0);
                var advanced = form.CustomerGroupAdvancedForm;
                bool ended = true;
                int ticks = 0;
                var timer = new Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    if (advanced.Visible && ticks == 0) { ticks = 1; advanced.buttonOK.PerformClick(); }
                    else if (ticks > 0 && ++ticks > 5) { timer.Stop(); ended = false; advanced.DialogResult = DialogResult.Cancel; }
                };
                timer.Start();
                Find<Button>(form, "buttonAdvanced").PerformClick();
                timer.Stop();
                Assert.True(ended && w.Form.Enabled && form.Enabled, Said);
            }
        }

        // Database Edit opens a table's rows in its grid.
        [Fact]
        public void DatabaseEditShowsTheTableRows()
        {
            using (var w = MainWindow.Start())
            {
                w.Seed("Company", "Active", true, "Name", "Alfa");
                w.Click("ToolStripMenuItemDatabaseEdit");
                var form = w.Find<Form>("DatabaseEditForm");
                w.Activate(form);
                Find<ComboBox>(form, "comboBoxTables").Text = "Company";
                Find<Button>(form, "buttonOpen").PerformClick();
                var grid = Find<DataGridView>(form, "dataGridView");
                Assert.True(grid.Rows.Cast<DataGridViewRow>().Any(r => !r.IsNewRow && grid.Columns.Contains("Name") && "Alfa".Equals(r.Cells["Name"].Value)), grid.Columns.Count + " " + Said);
            }
        }
    }
}
