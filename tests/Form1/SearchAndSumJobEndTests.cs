/*
 * Drives the main window through three end-to-end jobs, each inside MainWindow.Run. Rows are
 * seeded straight into the database, tabs are selected, fields typed and buttons clicked, and then
 * the visible result or the text of a message box is asserted. Reflection reaches private
 * handlers, and the window's private timer, where no control raises the event. Every assertion
 * message carries the texts MainWindow has collected, so a failure shows what the program said.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.Form1
{
    /// <summary>Jobs of the main window that ended wrong: the customer search for all words,
    /// the fee orders' sum including VAT and the bill's round-off after a merge.</summary>
    public class SearchAndSumJobEndTests
    {
        /// <summary>
        /// Public and non-public instance members, used to reach Form1's private handlers and
        /// MainWindow's private timer field by reflection.
        /// </summary>
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// Failure text: every message MainWindow has recorded, joined so they read on one line.
        /// </summary>
        static string Said => string.Join(" | ", MainWindow.Messages);

        // "Contains all words" with "Alfa Konsult" in the name finds the one customer whose name holds both words.
        [Fact]
        public void CustomerSearchForAllWordsNeedsEachWord()
        {
            MainWindow.Run(window =>
            {
                // Term, delivery term and company rows come first so that the customers' foreign
                // keys of 1 point at them.
                window.Seed("Term", "Text", "30");
                window.Seed("TermDelivery", "Text", "Post");
                window.Seed("Company", "Active", true, "Name", "Acme");
                int number = 1;
                // Customer numbers run 1, 2, 3 in this order, so the only name holding both words
                // is number 3; the first two names each hold just one of the words.
                foreach (string name in new[] { "Alfa AB", "Konsult AB", "Alfa Konsult AB" })
                    window.Seed("Customer", "Active", true, "CustomerNumber", number++, "Name", name, "TermID", 1, "TermDeliveryID", 1, "CompanyID", 1);
                window.Find<TabControl>("tabControlMain").SelectedTab = window.Find<TabPage>("tabPageMainCustomer");
                window.Find<TabControl>("tabControlCustomer").SelectedTab = window.Find<TabPage>("tabPageCustomer");
                // Lets the tab changes' handlers run before the search fields are set.
                Application.DoEvents();
                window.Find<ComboBox>("comboBoxCustomerSearch").SelectedIndex = 0;
                window.Find<ComboBox>("comboBoxCustomerName").Text = "Alfa Konsult";
                window.Click("buttonCustomerSearch");
                // The first column holds the customer number; joined with spaces, a search that
                // matched any single word would give "1 2 3" instead of "3".
                var found = window.Find<ListView>("listViewCustomerList").Items.Cast<ListViewItem>().Select(i => i.Text);
                Assert.True("3" == string.Join(" ", found), string.Join(" ", found) + "; " + Said);
            });
        }

        // Fee templates saved at 25 % and 12 % VAT: their fee orders of 65.00 and 35.50 sum to 121.01 including VAT.
        [Fact]
        public void FeeOrdersSumIncludesTheirTemplatesVat()
        {
            MainWindow.Run(window =>
            {
                // Both rates exist before the templates are saved, so the VAT combo box can take
                // their texts.
                window.Seed("Vat", "Active", true, "Text", "25%", "Vat", 25.0);
                window.Seed("Vat", "Active", true, "Text", "12%", "Vat", 12.0);
                window.Find<TabControl>("tabControlMain").SelectedTab = window.Find<TabPage>("tabPageTemplate");
                window.Find<TabControl>("tabControlTemplate").SelectedTab = window.Find<TabPage>("tabPageTemplateFee");
                foreach (var (number, vat) in new[] { ("31", "25%"), ("32", "12%") })
                {
                    window.Find<TextBox>("textBoxTemplateFeeNumber").Text = number;
                    window.Find<TextBox>("textBoxTemplateFeeName").Text = "Avgift " + vat;
                    window.Find<ComboBox>("comboBoxTemplateFeeCurrency").Text = "SEK";
                    window.Find<ComboBox>("comboBoxTemplateFeeVat").Text = vat;
                    // One save-new per template: number 31 carries the 25% rate and number 32 the
                    // 12% rate.
                    window.Click("buttonTemplateFeeSaveNew");
                }
                foreach (var (order, template, price) in new[] { (1, 31, 65.0), (2, 32, 35.5) })
                {
                    // The fee template was saved through the form, not seeded, so its ID is looked
                    // up by its number.
                    window.Seed("OrderFee", "Active", true, "CustomerID", 1, "OrderNumber", order, "Price", price,
                        "TemplateFeeID", window.Scalar("SELECT TemplateFeeID FROM TemplateFee WHERE Number = @Number", "@Number", template));
                    // The item's text is the order number, matching the seeded fee order.
                    window.Find<ListView>("listViewOrderFee").Items.Add(order.ToString());
                }
                // Raises the list's private mouse-down handler as a left click with a null sender,
                // so the Sum menu item works on the list.
                typeof(Ekonomi.Form1).GetMethod("listViewOrderFee_MouseDown", Any).Invoke(window.Form, new object[] { null, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0) });
                window.Click("ToolStripMenuItemSum");
                var form = window.Find<Ekonomi.SumFromList>("SumFromListForm");
                form.comboBoxCurrency.Text = "SEK";
                form.comboBoxSelection.SelectedIndex = 1;
                var texts = new System.Collections.Generic.List<string>();
                // The window's closer stands aside while this one reads the message's text, then closes it.
                var closer = (Timer)typeof(MainWindow).GetField("timer", Any).GetValue(window);
                // The window's own closer is stopped so it cannot close the result box before its
                // text is read.
                closer.Stop();
                var reader = new Timer { Interval = 100 };
                reader.Tick += (s, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.GetType().Name.Contains("MessageBox")).ToList())
                    {
                        texts.AddRange(box.GetType().GetFields(Any).Where(x => x.FieldType == typeof(string)).Select(x => (string)x.GetValue(box) ?? ""));
                        box.Close();
                    }
                };
                reader.Start();
                // PerformClick blocks while the modal result box is shown; the reader's ticks
                // still run inside that box's message loop, copy its string fields and close it,
                // which lets the click return. Expected total: 65.00 × 1.25 = 81.25 plus 35.50 ×
                // 1.12 = 39.76 gives 121.01.
                form.buttonOK.PerformClick();
                reader.Stop();
                // The closer is restarted only after the reader has stopped, so the two never
                // handle the same box.
                closer.Start();
                // Commas become points so the total also matches when the culture writes a decimal
                // comma.
                Assert.True(texts.Any(t => t.Replace(",", ".").Contains("121.01")), string.Join(" | ", MainWindow.Messages.Concat(texts)));
            });
        }

        // Two bills of one 33.48 line at 12 % VAT each are merged: 66.96 and 8.04 VAT make 75.00 even, so Round shows 0.00
        // (its rest is the 1.0E-05 that the round-off adds).
        [Fact]
        public void MergedBillRoundsToNothing()
        {
            MainWindow.Run(window =>
            {
                // Each Seed result is kept as the key that later rows refer to.
                long vat = window.Seed("Vat", "Active", true, "Text", "Moms 12%", "Vat", 12.0);
                long term = window.Seed("Term", "Active", true, "Days", 30, "Text", "30 dagar");
                long delivery = window.Seed("TermDelivery", "Active", true, "Text", "Post");
                long customer = window.Seed("Customer", "Active", true, "CustomerNumber", 1001, "Name", "Anna AB", "TermID", term, "TermDeliveryID", delivery, "BillDate", DateTime.Today);
                long template = window.Seed("TemplateService", "Active", true, "Number", 10, "Name", "Skruv", "Price1", 33.48, "Unit", "st", "Currency", "SEK", "VatID", vat);
                // The order holds two units at 33.48; each bill below takes one unit of it.
                long order = window.Seed("OrderService", "Active", true, "CustomerID", customer, "TemplateServiceID", template, "OrderNumber", 1, "Amount", 2.0, "Price", 33.48, "BillDate", DateTime.Today);
                for (int i = 1; i <= 2; i++)
                {
                    // Bill numbers 1 and 2, each with one 12% line pointing at the same order and
                    // template.
                    long bill = window.Seed("Bill", "Active", true, "BillNumber", i, "CustomerID", customer, "TermID", term, "TermDeliveryID", delivery, "Currency", "SEK");
                    window.Seed("ServicePost", "Active", true, "BillID", bill, "OrderServiceID", order, "TemplateServiceID", template, "Amount", 1.0, "Price", 33.48, "VatPercent", 12.0);
                }
                window.Find<TabControl>("tabControlMain").SelectedTab = window.Find<TabPage>("tabPageMainBill");
                window.Find<TabControl>("tabControlBill").SelectedTab = window.Find<TabPage>("tabPageBill");
                Application.DoEvents();
                window.Click("buttonBillSearch");
                // Activates the first bill found, so the merge starts from it.
                MainWindow.Activate(window.Find<ListView>("listViewBill"), 0);
                // Yes is set before the merge click, so a yes/no box raised by it lets the merge
                // go on.
                window.Answer = DialogResult.Yes;
                window.Click("buttonBillMerge");
                var merge = window.Find<Ekonomi.BillMerge>("BillMergeForm");
                // The merge form is activated first so it is shown and its handlers have run
                // before its button is clicked.
                window.Activate(merge);
                MainWindow.Control<Button>(merge, "buttonMerge").PerformClick();
                // The main window, active again once the merge window has closed, loads the merged bill.
                window.Activate(window.Form);
                // Total and round-off are compared as one string, so the message shows both actual
                // values.
                Assert.True("75.00 0.00" == window.Find<TextBox>("textBoxBillTotalPriceIncl").Text + " " + window.Find<TextBox>("textBoxBillRound").Text,
                    window.Find<TextBox>("textBoxBillTotalPriceIncl").Text + " " + window.Find<TextBox>("textBoxBillRound").Text + "; " + Said);
            });
        }
    }
}
