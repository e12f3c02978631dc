/*
 * Drives the main window's customer, ticket and order tabs inside MainWindow.Run, seeding rows
 * with Seed and pressing buttons with Click or Fire. It checks the bill form's list, the Bill and
 * Ticket tables, and the main form's currentBill and currentTicket fields. Tab selects nested tab
 * pages before a button is pressed on them, and Is compares values whatever their numeric or
 * string type.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.Form1
{
    /// <summary>The customer tab's bill-create and ticket-new buttons and the order tabs' bill buttons.</summary>
    public class CustomerButtonTests
    {
        /// <summary>
        /// Every message the program has shown so far, joined for use in failure messages.
        /// </summary>
        static string Said => string.Join(" | ", MainWindow.Messages);

        /// <summary>
        /// Compares the string forms of the two values, so a long from Scalar equals an int or a
        /// string that is expected. For example, 1L and 1 both become "1".
        /// </summary>
        static void Is(object expected, object actual) => Assert.True(Convert.ToString(expected) == Convert.ToString(actual), expected + " != " + actual + "; " + Said);

        static void Tab(MainWindow window, params string[] names)
        {
            // The names come in pairs of tab control and page, outer pair first. For example,
            // tabControlMain/tabPageOrder followed by tabControlOrder/tabPageOrderService selects
            // the inner page only after its parent page is shown. An odd count throws
            // IndexOutOfRangeException.
            for (int i = 0; i < names.Length; i += 2) window.Find<TabControl>(names[i]).SelectedTab = window.Find<TabPage>(names[i + 1]);
            // Lets the selection handlers of the tab controls run before the caller presses
            // anything.
            Application.DoEvents();
        }

        // The loaded customer's bill-create button lists that customer in the bill form, which bills it alone; its
        // ticket-new button opens the customer's ticket tab cleared, and the ticket saved there is a new one.
        [Fact]
        public void CustomerBillCreateAndTicketNew()
        {
            MainWindow.Run(window =>
            {
                long vat = window.Seed("Vat", "Active", true, "Text", "Moms 25%", "Vat", 25.0);
                long term = window.Seed("Term", "Active", true, "Days", 30, "Text", "30 dagar"), delivery = window.Seed("TermDelivery", "Active", true, "Text", "Post");
                long template = window.Seed("TemplateService", "Active", true, "Number", 10, "Name", "Skruv", "Price1", 100.0, "Unit", "st", "Currency", "SEK", "VatID", vat);
                // Each customer gets a service order of 2 × 100, so the bill form could list
                // either customer.
                foreach (var (number, name) in new[] { (1001, "Anna AB"), (1002, "Bertil AB") })
                {
                    long customer = window.Seed("Customer", "Active", true, "CustomerNumber", number, "Name", name, "TermID", term, "TermDeliveryID", delivery, "BillDate", DateTime.Today);
                    window.Seed("OrderService", "Active", true, "CustomerID", customer, "TemplateServiceID", template, "OrderNumber", number, "Amount", 2.0, "Price", 100.0, "BillDate", DateTime.Today.AddDays(-1));
                }
                // The bill tab's customer button loads the customer by number.
                window.Find<TextBox>("textBoxBillCustomerNumber").Text = "1001";
                MainWindow.Fire(window.Find<Button>("buttonBillLoadCustomer"));
                Is("Anna AB", window.Find<ComboBox>("comboBoxCustomerName").Text);
                window.Click("buttonCustomerBillCreate");
                var bill = window.Form.BillForm;
                Assert.True(bill.Visible, Said);
                window.Activate(bill);
                // Only "1001" listed shows that the create button restricted the bill form to the
                // loaded customer.
                Is("1001", string.Join(",", bill.listViewBill.Items.Cast<ListViewItem>().Select(i => i.Text)));
                MainWindow.Control<CheckBox>(bill, "checkBoxBillDueDays").Checked = true;
                bill.checkBoxBill.Checked = true;
                MainWindow.Control<Button>(bill, "buttonCreateBill").PerformClick();
                Application.DoEvents();
                Is(1001, window.Scalar("SELECT Customer.CustomerNumber FROM Bill, Customer WHERE Bill.CustomerID = Customer.CustomerID"));
                // Exactly one bill exists, so the other customer was not billed.
                Is(1, window.Scalar("SELECT COUNT(*) FROM Bill"));
                bill.Hide();
                // The bill form is hidden and the main window reactivated so that the following
                // finds and clicks reach the main form.
                window.Activate(window.Form);

                var title = window.Find<ComboBox>("comboBoxTicketTitle");
                title.Text = "Fakturafråga";
                MainWindow.Fire(window.Find<Button>("buttonTicketSaveNew"));
                // A ticket number appears once the first ticket for the loaded customer has been
                // saved.
                Assert.NotEqual("", window.Find<TextBox>("textBoxTicketNumber").Text);
                Tab(window, "tabControlMain", "tabPageTicket");
                window.Click("buttonCustomerTicketNew");
                Assert.Same(window.Find<TabPage>("tabPageTicket"), window.Find<TabControl>("tabControlMain").SelectedTab);
                // The three values are joined, so any one of them left non-empty fails: the title,
                // the ticket number and currentTicket.
                Is("", title.Text + window.Find<TextBox>("textBoxTicketNumber").Text + window.Find<string>("currentTicket"));
                title.Text = "Leverans";
                MainWindow.Fire(window.Find<Button>("buttonTicketSaveNew"));
                // Two tickets for the same customer show that the second save created a new row
                // instead of overwriting the first.
                Is(2, window.Scalar("SELECT COUNT(*) FROM Ticket WHERE CustomerID = (SELECT CustomerID FROM Customer WHERE CustomerNumber = 1001)"));
            });
        }

        // A billed service order's and fee order's bill buttons load the bill that the order's post stands on.
        [Fact]
        public void OrderBillButtonsLoadTheOrdersBill()
        {
            MainWindow.Run(window =>
            {
                long term = window.Seed("Term", "Active", true, "Days", 30, "Text", "30 dagar"), delivery = window.Seed("TermDelivery", "Active", true, "Text", "Post");
                long customer = window.Seed("Customer", "Active", true, "CustomerNumber", 1001, "Name", "Anna AB", "TermID", term, "TermDeliveryID", delivery);
                long vat = window.Seed("Vat", "Active", true, "Text", "Moms 25%", "Vat", 25.0);
                long service = window.Seed("TemplateService", "Active", true, "Number", 10, "Name", "Skruv", "Currency", "SEK", "VatID", vat);
                long fee = window.Seed("TemplateFee", "Active", true, "Number", 3, "Name", "Avgift", "Currency", "SEK", "VatID", vat);
                long serviceOrder = window.Seed("OrderService", "Active", true, "CustomerID", customer, "TemplateServiceID", service, "OrderNumber", 8, "Amount", 1.0, "Price", 100.0, "Billed", true);
                long feeOrder = window.Seed("OrderFee", "Active", true, "CustomerID", customer, "TemplateFeeID", fee, "OrderNumber", 9, "Price", 60.0, "Billed", true);
                // Three bills numbered 5001 to 5003. The service order's post goes on the first
                // two bills and the fee order's post on the third.
                long[] bills = new long[3];
                for (int i = 0; i < 3; i++)
                    bills[i] = window.Seed("Bill", "Active", true, "BillNumber", 5001 + i, "CustomerID", customer, "TermID", term, "TermDeliveryID", delivery, "Billed", true, "Currency", "SEK");
                // The service order's post on the first bill was taken off; it stands on the second bill now.
                window.Seed("ServicePost", "Active", false, "BillID", bills[0], "OrderServiceID", serviceOrder, "TemplateServiceID", service, "Amount", 1.0, "Price", 100.0);
                window.Seed("ServicePost", "Active", true, "BillID", bills[1], "OrderServiceID", serviceOrder, "TemplateServiceID", service, "Amount", 1.0, "Price", 100.0);
                window.Seed("FeePost", "Active", true, "BillID", bills[2], "OrderFeeID", feeOrder, "TemplateFeeID", fee, "Price", 60.0);
                // Each order kind is paired with the bill it must load. For services that is
                // bills[1], not bills[0], so the inactive post must be passed over.
                foreach (var (kind, bill) in new[] { ("Service", bills[1]), ("Fee", bills[2]) })
                {
                    Tab(window, "tabControlMain", "tabPageOrder", "tabControlOrder", "tabPageOrder" + kind);
                    window.Click("buttonOrder" + kind + "Search");
                    // Activates the first search hit, which is the one seeded order of that kind.
                    MainWindow.Activate(window.Find<ListView>("listViewOrder" + kind), 0);
                    // Checks that the button is enabled before clicking it, so a disabled button
                    // fails with the kind and the program's messages.
                    Assert.True(window.Find<Button>("buttonOrder" + kind + "Bill").Enabled, kind + ": " + Said);
                    window.Click("buttonOrder" + kind + "Bill");
                    Assert.Same(window.Find<TabPage>("tabPageMainBill"), window.Find<TabControl>("tabControlMain").SelectedTab);
                    Assert.Same(window.Find<TabPage>("tabPageBill"), window.Find<TabControl>("tabControlBill").SelectedTab);
                    // currentBill holds the bill's ID as a string, and Is compares it with the
                    // long ID.
                    Is(bill, window.Find<string>("currentBill"));
                }
            });
        }
    }
}
