/*
 * Seeds a customer with one ticket that is both followed up and finalised, loads the customer
 * through the customer tab's search and select buttons, and checks that the ticket list shows the
 * ticket.
 */
using System;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.Form1
{
    /// <summary>The customer tab's ticket list, from the program's start.</summary>
    public class CustomerTicketListTests
    {
        // A loaded customer's ticket, followed up and finalised, shows its title under the ticket list's title header.
        [Fact]
        public void CustomersTicketShowsItsTitleUnderTheTitleHeader()
        {
            using (var window = MainWindow.Start())
            {
                window.Seed("Term", "Text", "30");
                window.Seed("TermDelivery", "Text", "Post");
                window.Seed("Company", "Active", true, "Name", "Acme");
                // TermID, TermDeliveryID and CompanyID 1 point at the rows seeded just above,
                // assuming each was the first of its table.
                long customer = window.Seed("Customer", "Active", true, "CustomerNumber", 1001, "Name", "Anna", "TermID", 1, "TermDeliveryID", 1, "CompanyID", 1);
                window.Seed("Ticket", "Active", true, "CustomerID", customer, "Number", 7, "Title", "Printer broken",
                    "FollowUp", true, "FollowUpDate", DateTime.Today.AddDays(3), "Finalised", true, "FinalisedDate", DateTime.Today);
                window.Find<TabControl>("tabControlMain").SelectedTab = window.Find<TabPage>("tabPageMainCustomer");
                window.Find<ComboBox>("comboBoxCustomerName").Text = "Anna";
                window.Click("buttonCustomerSearch");
                window.Find<ListView>("listViewCustomerList").Items[0].Selected = true;
                window.Click("buttonCustomerListSelect");
                var list = window.Find<ListView>("listViewTicket");
                var row = (ListViewItem)Assert.Single(list.Items);
                Assert.Equal("7", row.Text);
                // The title column is located from its header object's position, so the check
                // still holds if the columns are reordered.
                Assert.Equal("Printer broken", row.SubItems[list.Columns.IndexOf(window.Find<ColumnHeader>("columnHeaderTicketTitle"))].Text);
            }
        }
    }
}
