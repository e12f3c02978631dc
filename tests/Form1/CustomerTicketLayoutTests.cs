using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.Form1
{
    /// <summary>The customer search modes.</summary>
    public class CustomerTicketLayoutTests
    {
        static string Said => string.Join(" | ", MainWindow.Messages);

        // The customer tab's search mode decides how the typed words match: all of them, any of them, the phrase, its
        // start or its end.
        [Fact]
        public void CustomerSearchMatchesByTheChosenMode()
        {
            using (var window = MainWindow.Start())
            {
                window.Seed("Term", "Text", "30");
                window.Seed("TermDelivery", "Text", "Post");
                window.Seed("Company", "Active", true, "Name", "Acme");
                foreach (var (number, web) in new[] { (1, "anna berg"), (2, "berg anna"), (3, "anna lind"), (4, "olle berg") })
                    window.Seed("Customer", "Active", true, "CustomerNumber", number, "Name", "Kund " + number, "Web", web, "TermID", 1, "TermDeliveryID", 1, "CompanyID", 1);
                foreach (var (mode, text, found) in new[] { (0, "anna berg", "1 2"), (1, "anna berg", "1 2 3 4"), (2, "anna berg", "1"), (3, "anna", "1 3"), (4, "berg", "1 4") })
                {
                    window.Find<TabControl>("tabControlMain").SelectedTab = window.Find<TabPage>("tabPageMainCustomer");
                    window.Find<TabControl>("tabControlCustomer").SelectedTab = window.Find<TabPage>("tabPageCustomer");
                    Application.DoEvents();
                    window.Click("buttonCustomerClear");
                    window.Find<ComboBox>("comboBoxCustomerSearch").SelectedIndex = mode;
                    window.Find<TextBox>("textBoxCustomerWeb").Text = text;
                    window.Click("buttonCustomerSearch");
                    var list = window.Find<ListView>("listViewCustomerList");
                    Assert.True(found == string.Join(" ", list.Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(n => n)), mode + " " + text + ": " + string.Join(" ", list.Items.Cast<ListViewItem>().Select(i => i.Text)) + "; " + Said);
                }
            }
        }
    }
}
