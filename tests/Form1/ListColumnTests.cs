/*
 * Seeds one linked row per table into a started main window, fills each list the way the window
 * does (a search button, activating a bill row, or a private list update job called by
 * reflection), and then checks the lists one at a time with Under. Under needs the list to hold
 * exactly one row whose value count equals the column count. It then finds a header by name and
 * reads the row's value at that header's position, so a missing or shifted column fails with both
 * counts and the window's messages in the text.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.Form1
{
    // The main window's lists have one column per value their rows carry, each value under its own header.
    public class ListColumnTests
    {
        /// <summary>
        /// These flags reach Form1's list update jobs whether they are declared private or public.
        /// </summary>
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        // The customer list's search, the bill search and the bill's posts, the service order and agreement template
        // lists, each filled by its job: the row has as many values as the list has columns, and a known value stands
        // under its header.
        [Fact]
        public void ListedValuesStandUnderTheirHeaders()
        {
            using (var window = MainWindow.Start())
            {
                // Seed returns the new row's key, and later rows refer to earlier keys, so
                // companies, customers, templates and orders must be seeded before the rows that
                // point at them.
                long company = window.Seed("Company", "Active", true, "Name", "Firma");
                long customer = window.Seed("Customer", "Active", true, "CompanyID", company, "CustomerNumber", 4711, "Name", "Kund", "City", "Lund", "Phone", "046-1");
                long template = window.Seed("TemplateService", "Active", true, "Number", 5, "Name", "Skruv");
                long order = window.Seed("OrderService", "Active", true, "CustomerID", customer, "TemplateServiceID", template, "OrderNumber", 8, "Amount", 2.0, "Price", 10.0, "OrderDate", new DateTime(2024, 3, 9));
                // The term and delivery rows are seeded inline only to give the bill the keys it
                // refers to.
                long bill = window.Seed("Bill", "Active", true, "BillNumber", 1001, "CustomerID", customer, "Currency", "SEK", "TermID", window.Seed("Term", "Active", true), "TermDeliveryID", window.Seed("TermDelivery", "Active", true));
                window.Seed("ServicePost", "Active", true, "BillID", bill, "OrderServiceID", order, "TemplateServiceID", template, "Number", 1, "Amount", 2.0, "Price", 10.0);
                window.Seed("TemplateAgreement", "Active", true, "Number", 6, "Name", "Avtal", "Length", 12, "BillIntervall", 3);
                // The customer tab and its list page are chosen before the search is pressed, the
                // way a user reaches that button.
                window.Find<TabControl>("tabControlMain").SelectedTab = window.Find<TabPage>("tabPageMainCustomer");
                window.Find<TabControl>("tabControlCustomer").SelectedTab = window.Find<TabPage>("tabPageCustomerList");
                window.Click("buttonCustomerListSearch");
                Under(window, "listViewCustomerList", "columnHeader3", "Kund");
                window.Find<TabControl>("tabControlMain").SelectedTab = window.Find<TabPage>("tabPageMainBill");
                window.Click("buttonBillSearch");
                Under(window, "listViewBill", "columnHeader19", "Kund");
                // Activating the first bill row fills the bill's post list, which is checked under
                // the template name header.
                MainWindow.Activate(window.Find<ListView>("listViewBill"), 0);
                Under(window, "listViewAgreementPost", "columnHeaderTemplateName", "Skruv");
                // The order service list is filled by calling its update job directly, picked out
                // by its single string parameter, with an empty string as the argument.
                typeof(Ekonomi.Form1).GetMethod("OrderServiceListUpdate", Any, null, new[] { typeof(string) }, null).Invoke(window.Form, new object[] { "" });
                // The expected text uses ToShortDateString, so it follows the current culture in
                // the same way as the list's date column.
                Under(window, "listViewOrderService", "columnHeaderOrderService2", new DateTime(2024, 3, 9).ToShortDateString());
                typeof(Ekonomi.Form1).GetMethod("TemplateAgreementListUpdate", Any, null, Type.EmptyTypes, null).Invoke(window.Form, null);
                Under(window, "listViewTemplateAgreement", "columnHeaderTemplateAgreement4", "3");
            }
        }

        /// <summary>
        /// SingleOrDefault throws if the list holds two or more rows, so a duplicate row stops the
        /// test before the assert, while an empty list fails the assert with "0 columns" style
        /// text.
        /// </summary>
        static void Under(MainWindow window, string name, string header, string value)
        {
            var list = window.Find<ListView>(name);
            var row = list.Items.Cast<ListViewItem>().SingleOrDefault();
            Assert.True(row != null && list.Columns.Count == row.SubItems.Count, name + ": " + list.Columns.Count + " columns, " + row?.SubItems.Count + " values; " + string.Join(" | ", MainWindow.Messages));
            // IndexOf gives the header's position among the list's columns; a header that belongs
            // to another list gives -1, and the indexer then throws.
            Assert.Equal(value, row.SubItems[list.Columns.IndexOf(window.Find<ColumnHeader>(header))].Text);
        }
    }
}
