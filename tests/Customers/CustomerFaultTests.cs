using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.Customers
{
    public class CustomerFaultTests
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

        // A group deleted earlier keeps its row, inactive; the group add dialog puts the customer in
        // the active group of the name it lists, not in the deleted one, and takes them out of it again.
        [Fact]
        public void GroupAddTakesTheActiveGroupOfTheName()
        {
            using (var w = MainWindow.Start())
            {
                long customer = CustomerJobTests.LoadCustomer(w);
                w.Seed("CustomerGroup", "Active", false, "CompanyID", -1, "Name", "Gold");
                long gold = w.Seed("CustomerGroup", "Active", true, "CompanyID", -1, "Name", "Gold");
                w.Find<TabControl>("tabControlCustomerExpanded").SelectedTab = w.Find<TabPage>("tabPageCustomerGroup");
                w.Click("buttonCustomerGroupAdd");
                var form = w.Form.CustomerGroupAddForm;
                w.Activate(form);
                MainWindow.Activate(MainWindow.Control<ListView>(form, "listViewAll"), 0);
                Assert.Equal(gold, Convert.ToInt64(w.Scalar("SELECT CustomerGroupID FROM CustomerGroupPost WHERE Active = 'True' AND CustomerID = @c", "@c", customer)));
                MainWindow.Activate(MainWindow.Control<ListView>(form, "listViewAdded"), 0);
                Assert.Equal(0L, Convert.ToInt64(w.Scalar("SELECT COUNT(*) FROM CustomerGroupPost WHERE Active = 'True'")));
            }
        }

        // A note deleted keeps its row, inactive; a note of the same day and text written after it,
        // chosen in the list and changed, is the one changed.
        [Fact]
        public void NoteChosenIsTheActiveOneOfItsText()
        {
            using (var w = MainWindow.Start())
            {
                CustomerJobTests.LoadCustomer(w);
                w.Click("buttonCustomerNote");
                var form = w.Form.NoteForm;
                w.Activate(form);
                var text = MainWindow.Control<TextBox>(form, "textBoxOther");
                var list = MainWindow.Control<ListView>(form, "listViewNote");
                Action<string> click = name => MainWindow.Control<Button>(form, name).PerformClick();
                text.Text = "Ring";
                click("buttonSaveNew");
                MainWindow.Activate(list, 0);
                w.Answer = DialogResult.Yes;
                click("buttonDelete");
                click("buttonClear");
                text.Text = "Ring";
                click("buttonSaveNew");
                click("buttonClear");
                MainWindow.Activate(list, 0);
                text.Focus();
                text.Text = "Ring igen";
                click("buttonSaveChanges");
                Assert.Equal("Ring igen", w.Scalar("SELECT Comment FROM TableNote WHERE Active = 'True'"));
            }
        }

        // A reference deleted keeps its row, inactive; a reference of the same name saved after it,
        // chosen in the company's list and renamed, is the one renamed.
        [Fact]
        public void ReferenceChosenIsTheActiveOneOfItsName()
        {
            using (var w = MainWindow.Start())
            {
                var form = CustomerJobTests.OpenCompany(w);
                MainWindow.Control<TabControl>(form, "tabControlMain").SelectedTab = MainWindow.Control<TabPage>(form, "tabPageReference");
                var name = MainWindow.Control<TextBox>(form, "textBoxOurReferenceName");
                var list = MainWindow.Control<ListView>(form, "listViewOurReference");
                Action<string> click = button => MainWindow.Control<Button>(form, button).PerformClick();
                name.Focus();
                name.Text = "Eva Berg";
                click("buttonOurReferenceSaveNew");
                MainWindow.Activate(list, 0);
                w.Answer = DialogResult.Yes;
                click("buttonOurReferenceDelete");
                click("buttonOurReferenceClear");
                name.Focus();
                name.Text = "Eva Berg";
                click("buttonOurReferenceSaveNew");
                MainWindow.Activate(list, 0);
                name.Focus();
                name.Text = "Eva Lund";
                click("buttonOurReferenceSaveChanges");
                Assert.True("Eva Lund".Equals(w.Scalar("SELECT Name FROM OurReference WHERE Active = 'True'")), string.Join(" | ", MainWindow.Messages));
            }
        }

        // A customer deleted keeps its row, inactive; the customer list's select loads the active
        // customer of the number and name listed, not the deleted one.
        [Fact]
        public void ListSelectLoadsTheActiveCustomerOfTheRow()
        {
            using (var w = MainWindow.Start())
            {
                DeletedAndNewCustomer(w);
                w.Find<TabControl>("tabControlMain").SelectedTab = w.Find<TabPage>("tabPageMainCustomer");
                w.Find<TabControl>("tabControlCustomer").SelectedTab = w.Find<TabPage>("tabPageCustomerList");
                w.Click("buttonCustomerListSearch");
                w.Find<ListView>("listViewCustomerList").Items[0].Selected = true;
                w.Click("buttonCustomerListSelect");
                Assert.Equal("Ny", w.Find<TextBox>("textBoxCustomerOther").Text);
            }
        }

        // A deleted customer, its row kept inactive, and a new one of the same number and name.
        static void DeletedAndNewCustomer(MainWindow w)
        {
            long company = w.Seed("Company", "Active", true, "Name", "Acme");
            long term = w.Insert("Term", "Text", "30 days", "Days", 30), delivery = w.Insert("TermDelivery", "Text", "Post");
            foreach (var active in new[] { false, true })
                w.Seed("Customer", "Active", active, "CustomerNumber", 1001, "Name", "Nils Holm", "Other", active ? "Ny" : "Borttagen", "CompanyID", company, "TermID", term, "TermDeliveryID", delivery);
        }

        // The customer search hands on the active customer of the row chosen, not a deleted one of
        // the same number and name.
        [Fact]
        public void CustomerSearchHandsOnTheActiveCustomerOfTheRow()
        {
            using (var w = MainWindow.Start())
            {
                DeletedAndNewCustomer(w);
                w.Find<TabControl>("tabControlMain").SelectedTab = w.Find<TabPage>("tabPageMainCustomer");
                w.Click("buttonCustomerSearchCustomer");
                var search = w.Form.CustomerSearchForm;
                w.Activate(search);
                MainWindow.Control<ComboBox>(search, "comboBoxSearch").Text = "Nils";
                MainWindow.Control<Button>(search, "buttonSearch").PerformClick();
                MainWindow.Activate(MainWindow.Control<ListView>(search, "listViewSearchResult"), 0);
                w.Activate(w.Form);
                Assert.Equal("Ny", w.Find<TextBox>("textBoxCustomerOther").Text);
            }
        }

        // A customer's due follow-up, activated in the follow-up list, opens that active customer,
        // not a deleted one of the same number.
        [Fact]
        public void FollowUpOpensTheActiveCustomerOfItsNumber()
        {
            using (var w = MainWindow.Start())
            {
                DeletedAndNewCustomer(w);
                w.Seed("TableNote", "Active", true, "TableName", "Customer", "TableID", w.Scalar("SELECT CustomerID FROM Customer WHERE Active = 'True'"), "Date", DateTime.Today,
                    "Comment", "Ring", "FollowUp", true, "FollowUpDate", DateTime.Today);
                w.Click("ToolStripMenuItemTableNoteFollowUp");
                var form = w.Form.NoteFollowUpForm;
                w.Activate(form);
                MainWindow.Activate(form.listViewNote, 0);
                Assert.Equal("Ny", w.Find<TextBox>("textBoxCustomerOther").Text);
            }
        }
    }
}
