using System;
using System.Linq;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.Part7
{
    public class FaultTests
    {
        // The customer list's clear button empties the search fields: a search narrowed by number
        // and name finds one customer, and after the clear the same search finds both.
        [Fact]
        public void CustomerListSearchClearEmptiesTheSearch()
        {
            using (var w = MainWindow.Start())
            {
                long company = w.Seed("Company", "Active", true, "Name", "Acme");
                w.Seed("Customer", "Active", true, "Inactivated", false, "CustomerNumber", 1001, "Name", "Nils Holm", "CompanyID", company);
                w.Seed("Customer", "Active", true, "Inactivated", false, "CustomerNumber", 1002, "Name", "Eva Berg", "CompanyID", company);
                w.Find<TabControl>("tabControlMain").SelectedTab = w.Find<TabPage>("tabPageMainCustomer");
                w.Find<TabControl>("tabControlCustomer").SelectedTab = w.Find<TabPage>("tabPageCustomerList");
                w.Find<CheckBox>("checkBoxCustomerSearchNumber").Checked = true;
                w.Find<TextBox>("textBoxCustomerSearchNumberFrom").Text = "1001";
                w.Find<TextBox>("textBoxCustomerSearchNumberTo").Text = "1001";
                w.Find<CheckBox>("checkBoxCustomerSearchName").Checked = true;
                w.Find<ComboBox>("comboBoxCustomerSearchNameFrom").Text = "N";
                w.Find<ComboBox>("comboBoxCustomerSearchNameTo").Text = "N";
                w.Click("buttonCustomerListSearch");
                var list = w.Find<ListView>("listViewCustomerList");
                Assert.Equal("Nils Holm", list.Items.Cast<ListViewItem>().Single().SubItems[2].Text);
                w.Click("buttonCustomerListSearchClear");
                Assert.Equal("", w.Find<TextBox>("textBoxCustomerSearchNumberFrom").Text);
                w.Click("buttonCustomerListSearch");
                Assert.Equal(2, list.Items.Count);
            }
        }
    }
}
