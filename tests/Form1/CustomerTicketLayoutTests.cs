using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.Form1
{
    /// <summary>The customer, customer list and ticket tabs at 1280x1024 maximized, the customer search modes, and the
    /// order list's and the Tools menu's items that open their forms.</summary>
    public class CustomerTicketLayoutTests
    {
        static string Said => string.Join(" | ", MainWindow.Messages);

        // Every input, button and list of the page (each inner page in turn) can be reached with the mouse.
        [Theory]
        [InlineData("tabPageMainCustomer", "tabPageCustomer", "tabControlCustomerExpanded")]
        [InlineData("tabPageMainCustomer", "tabPageCustomerList", "tabControlCustomerList")]
        [InlineData("tabPageMainTicket", null, null)]
        [InlineData("tabPageTicket", null, null)]
        public void PageShowsEveryControl(string main, string page, string inner)
        {
            using (var window = MainWindow.Start())
            {
                window.Maximize();
                TabPage root = window.Find<TabPage>(main);
                window.Find<TabControl>("tabControlMain").SelectedTab = root;
                if (page != null) window.Find<TabControl>("tabControlCustomer").SelectedTab = root = window.Find<TabPage>(page);
                Application.DoEvents();
                foreach (TabPage innerPage in inner == null ? new TabPage[] { null } : window.Find<TabControl>(inner).TabPages.Cast<TabPage>().ToArray())
                {
                    if (innerPage != null) window.Find<TabControl>(inner).SelectedTab = innerPage;
                    Application.DoEvents();
                    var hidden = MainWindow.Unreachable(root);
                    Assert.True(hidden.Count == 0, innerPage?.Name + ": " + string.Join(", ", hidden));
                }
            }
        }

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

        // The order list's context menu holds the Order items: Add to customer opens the add order form. The Tools
        // menu's stock item opens the stock descriptions' list.
        [Fact]
        public void MenuItemsOpenTheirForms()
        {
            using (var window = MainWindow.Start())
            {
                window.Find<TabControl>("tabControlMain").SelectedTab = window.Find<TabPage>("tabPageOrder");
                var list = window.Find<ListView>("listViewOrderService");
                list.Items.Add("1").Selected = true;
                typeof(Ekonomi.Form1).GetMethod("listViewOrderService_MouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(window.Form, new object[] { list, new MouseEventArgs(MouseButtons.Right, 1, 1, 1, 0) });
                var menu = window.Find<ContextMenuStrip>("contextMenuStripListView");
                var order = window.Find<ToolStripMenuItem>("StripMenuItemOrder");
                var add = window.Find<ToolStripMenuItem>("ToolStripMenuItemOrderAddToCustomer");
                Assert.Same(menu, order.Owner);
                Assert.True(order.Available && add.Available, order.Available + " " + add.Available + "; " + Said);
                Assert.Contains(add, order.DropDownItems.Cast<ToolStripItem>());
                menu.Close();
                // The item is enabled under the licences that allow adding orders: its job runs behind that check.
                typeof(Ekonomi.Form1).GetMethod("ToolStripMenuItemAddOrderToCustomer_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window.Form, new object[] { add, EventArgs.Empty });
                Assert.True(window.Find<Form>("AddOrderForm").Visible, "add order hidden; " + Said);
                window.Find<Form>("AddOrderForm").Hide();
                window.Activate(window.Form);
                window.Click("toolStripMenuItemStockTransaction");
                Assert.True(window.Find<Form>("StandardListForm").Visible, "list hidden; " + Said);
            }
        }
    }
}
