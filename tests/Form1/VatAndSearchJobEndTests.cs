using System;
using System.Linq;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.Form1
{
    /// <summary>Jobs of the main window that ended wrong: a new VAT rate in the template
    /// VAT lists, the start-up's automatic agreement search and Customer Transaction's customer search.</summary>
    public class VatAndSearchJobEndTests
    {
        static string Said => string.Join(" | ", MainWindow.Messages);

        static T Find<T>(Form form, string name) where T : Control => MainWindow.Control<T>(form, name);

        // Tables > Vat: a rate saved there is offered by the template VAT lists once the main window is active again.
        [Fact]
        public void NewVatRateIsOfferedAtOnce()
        {
            using (var w = MainWindow.Start())
            {
                w.Click("toolStripMenuItemVat");
                var form = w.Find<Form>("VatForm");
                w.Activate(form);
                Find<TextBox>(form, "textBoxText").Text = "Moms 25%";
                Find<TextBox>(form, "textBoxVat").Text = "25";
                Find<Button>(form, "buttonSaveNew").PerformClick();
                Find<Button>(form, "buttonClose").PerformClick();
                w.Activate(w.Form);
                Assert.True(w.Find<ComboBox>("comboBoxTemplateServiceVat").Items.Contains("Moms 25%"), Said);
            }
        }

        // A search saved to run at start, with Settings' automatic search and its opening of the results on: the next
        // log-in runs it and shows its result list with the agreement found.
        [Fact]
        public void AutomaticSearchRunsAtStart()
        {
            using (var w = MainWindow.Start())
            {
                long customer = w.Seed("Customer", "Active", true, "CustomerNumber", 1001, "Name", "Nils Holm");
                long template = w.Seed("TemplateAgreement", "Active", true, "Number", 20, "Name", "Drift", "Length", 12, "BillIntervall", 1, "Currency", "SEK");
                w.Seed("OrderAgreement", "Active", true, "CustomerID", customer, "TemplateAgreementID", template, "OrderNumber", 5);
                w.Seed("SearchOrderAgreement", "Active", true, "Main", false, "Name", "Alla", "AutoSearch", true, "SearchFrequency", 2, "LastSearch", DateTime.Today.AddMonths(-12));
                w.Click("toolStripMenuItemSettings");
                var settings = w.Find<Form>("SettingsForm");
                w.Activate(settings);
                Find<CheckBox>(settings, "checkBoxAdvancedSearchAuto").Checked = true;
                Find<CheckBox>(settings, "checkBoxAdvancedSearchOpenForm").Checked = true;
                Find<Button>(settings, "buttonOK").PerformClick();
                w.Activate(w.Form);
                w.Click("toolStripMenuItemLogin");
                var login = w.Form.LoginBoxForm;
                w.Activate(login);
                login.textBoxPassword.Text = "admin";
                login.buttonOK.PerformClick();
                w.Activate(w.Form);
                var results = w.Form.SearchResultsForm;
                Assert.True(results.Visible, Said);
                w.Activate(results);
                Assert.True(1 == Find<ListView>(results, "listViewNotFinalised").Items.Count, Said);
            }
        }

        // Customer Transaction > customer: the customer search shows Search, with its text, Cancel and its group box in its
        // window, in the theme's font as the main window's customer search (its labels' texts fit), and finds and hands on
        // the customer picked.
        [Fact]
        public void TransactionCustomerSearchIsReachedAndPicks()
        {
            using (var w = MainWindow.Start())
            {
                w.Seed("Customer", "Active", true, "CustomerNumber", 1001, "Name", "Nils Holm");
                w.Click("ToolStripMenuItemCustomerTransaction");
                var form = w.Form.CustomerTransactionForm;
                w.Activate(form);
                Find<Button>(form, "buttonCustomer").PerformClick();
                var search = form.CustomerSearchForm;
                w.Activate(search);
                Assert.Empty(MainWindow.Unreachable(search));
                Assert.NotEqual("", Find<Button>(search, "buttonSearch").Text);
                Assert.Equal(Find<Label>(w.Form.CustomerSearchForm, "labelSearch").Font, Find<Label>(search, "labelSearch").Font);
                Find<ComboBox>(search, "comboBoxSearch").Text = "Nils";
                Find<Button>(search, "buttonSearch").PerformClick();
                MainWindow.Activate(Find<ListView>(search, "listViewSearchResult"), 0);
                w.Activate(form);
                Assert.Equal("Nils Holm", Find<TextBox>(form, "textBoxName").Text);
            }
        }
    }
}
