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
        static string Said => string.Join(" | ", MainWindow.Messages);

        static void CreateCustomer(MainWindow window, string name) =>
            typeof(CustomerTests).GetMethod("CreateCustomer", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { window, name });

        // The references tab: a reference saved new is listed, activated from the list, changed and deleted (it stays, inactive).
        [Fact]
        public void YourReferenceIsSavedChangedAndDeleted()
        {
            using (var window = MainWindow.Start())
            {
                CreateCustomer(window, "Nils Holm");
                window.Find<TabControl>("tabControlCustomerExpanded").SelectedTab = window.Find<TabPage>("tabPageCustomerYourReference");
                window.Find<TextBox>("textBoxYourReferenceName").Text = "Bo Ek";
                window.Find<TextBox>("textBoxYourReferencePhone").Text = "0701";
                window.Click("buttonYourReferenceSaveNew");
                Assert.True("Bo Ek".Equals(window.Scalar("SELECT Name FROM YourReference WHERE CustomerID = (SELECT CustomerID FROM Customer)")), Said);
                var list = window.Find<ListView>("listViewYourReference");
                window.Click("buttonYourReferenceClear");
                Assert.Equal("", window.Find<TextBox>("textBoxYourReferenceName").Text);
                MainWindow.Activate(list, 0);
                Assert.Equal("0701", window.Find<TextBox>("textBoxYourReferencePhone").Text);
                window.Find<TextBox>("textBoxYourReferenceEmail").Text = "bo@example.com";
                window.Click("buttonYourReferenceSaveChanges");
                Assert.Equal("bo@example.com", window.Scalar("SELECT Email FROM YourReference"));
                window.Answer = DialogResult.Yes;
                window.Click("buttonYourReferenceDelete");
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
                window.Click("buttonCustomerSearch");
                var grid = window.Find<DataGridView>("dataGridViewCustomer");
                Assert.True(grid.Rows.Count == 1, Said);
                window.Find<TextBox>("textBoxCustomerAddress1").Text = "Storgatan 1";
                window.Click("buttonCustomerSaveChanges");
                Assert.Equal("Storgatan 1", window.Scalar("SELECT Address1 FROM Customer"));
                Assert.Equal("Storgatan 1", grid.Rows[0].Cells["Address1"].Value);
            }
        }
    }
}
