using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.Form1
{
    public class BillPaymentOfferLayoutTests
    {
        // Maximized at 1280x1024, every input, button and list of the bill, credit bill, reminder, payment,
        // payment import and offer pages can be reached with the mouse: the buttons stand on the page where the
        // layout code places them, the search boxes span their lists, and no box covers the fields beside it.
        [Fact]
        public void BillPaymentAndOfferPagesShowTheirControls()
        {
            using (var window = MainWindow.Start())
            {
                window.Maximize();
                var hidden = new List<string>();
                foreach (var name in new[] { "tabPageBill", "tabPageCreditBill", "tabPageBillRemind", "tabPagePaymentIn", "tabPagePaymentImport", "tabPageOffer" })
                {
                    var page = window.Find<TabPage>(name);
                    for (Control c = page; c.Parent != null; c = c.Parent)
                        if (c is TabPage tab) ((TabControl)tab.Parent).SelectedTab = tab;
                    Application.DoEvents();
                    hidden.AddRange(MainWindow.Unreachable(page).Select(control => name + "/" + control));
                }
                Assert.Empty(hidden);
            }
        }
    }
}
