using System;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.Form1
{
    public class CustomerTests
    {
        // A customer typed on the customer tab and saved with its button, with the terms and
        // company a new customer needs.
        static void CreateCustomer(MainWindow w, string name)
        {
            w.Insert("Term", "Text", "30 days", "Days", 30);
            w.Insert("TermDelivery", "Text", "Post");
            w.Insert("Company", "Active", true, "Account", "", "Address1", "", "Address2", "", "Bankgiro", "", "BillPath1", "", "BillPath2", "", "BillPath3", "", "BillPath4", "", "BillPath5", "", "BillPath6", "", "BillPath7", "",
                "City", "", "Country", "", "Email", "", "Fax", "", "Name", "Acme", "OrganisationNumber", "", "Phone", "", "PlusGiro", "", "Web", "", "ZipCode", "", "DateCreated", DateTime.Now, "DateModified", DateTime.Now, "UserCreated", "", "UserModified", "");
            w.Find<TabControl>("tabControlMain").SelectedTab = w.Find<TabPage>("tabPageMainCustomer");
            w.Find<TabControl>("tabControlCustomer").SelectedTab = w.Find<TabPage>("tabPageCustomer");
            w.Find<ComboBox>("comboBoxCustomerNumber").Text = "1001";
            w.Find<ComboBox>("comboBoxCustomerName").Text = name;
            w.Find<ComboBox>("comboBoxCustomerTerms").Text = "30 days";
            w.Find<ComboBox>("comboBoxCustomerDeliveryTerms").Text = "Post";
            w.Find<ComboBox>("comboBoxCustomerCompany").Text = "Acme";
            w.Click("buttonCustomerSaveNew");
        }

        [Fact]
        public void CreateCustomerFromTheCustomerTab()
        {
            using (var w = MainWindow.Start())
            {
                CreateCustomer(w, "Nils Holm");
                Assert.Equal(1L, Convert.ToInt64(w.Scalar("SELECT COUNT(*) FROM Customer WHERE Name = 'Nils Holm' AND Active = 'True'")));
            }
        }

        // The search button lists the customers with the name typed in the cleared form;
        // the chosen one is loaded back into the form.
        [Fact]
        public void FindCustomerByName()
        {
            using (var w = MainWindow.Start())
            {
                CreateCustomer(w, "Nils Holm");
                w.Click("buttonCustomerClear");
                Assert.Equal("", w.Find<ComboBox>("comboBoxCustomerNumber").Text);
                w.Find<ComboBox>("comboBoxCustomerName").Text = "Nils Holm";
                w.Click("buttonCustomerSearch");
                var list = w.Find<ListView>("listViewCustomerList");
                Assert.Single(list.Items);
                list.Items[0].Selected = true;
                w.Click("buttonCustomerListSelect");
                Assert.Equal("Nils Holm", w.Find<ComboBox>("comboBoxCustomerName").Text);
                Assert.Equal("1001", w.Find<ComboBox>("comboBoxCustomerNumber").Text);
            }
        }

        // A changed address is saved to the loaded customer with the save changes button.
        [Fact]
        public void ChangeAndSaveCustomer()
        {
            using (var w = MainWindow.Start())
            {
                CreateCustomer(w, "Nils Holm");
                w.Find<TextBox>("textBoxCustomerAddress1").Text = "Storgatan 1";
                Assert.True(w.Find<Button>("buttonCustomerSaveChanges").Enabled);
                w.Click("buttonCustomerSaveChanges");
                Assert.Equal("Storgatan 1", w.Scalar("SELECT Address1 FROM Customer WHERE Name = 'Nils Holm'"));
            }
        }

        // The customer list's Customer Groups menu item opens the dialog that adds the listed
        // customers to a group.
        [Fact]
        public void CustomerGroupsFromTheMenu()
        {
            using (var w = MainWindow.Start())
            {
                w.Click("toolStripMenuItemCustomerGroups");
                Assert.True(w.Find<Ekonomi.CustomerGroupMassAdd>("CustomerGroupMassAddForm").Visible);
            }
        }

        // The Company menu item opens the company window.
        [Fact]
        public void CompanyFromItsMenu()
        {
            using (var w = MainWindow.Start())
            {
                w.Click("ToolStripMenuItemCompany");
                Assert.True(w.Find<Form>("CompanyForm").Visible);
            }
        }
    }
}
