/*
 * Each test runs against a MainWindow given by MainWindow.Run. TwoBills seeds the database and
 * loads bill 1, and ToOtherBill then drives the post selection, the button and the BillList
 * chooser. Afterwards the test checks the rows through Scalar and the form's post list.
 * ToOtherBill relies on TwoBills having run first, since it asserts that the loaded bill shows
 * exactly two posts.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.BillsAndPayments
{
    // The bill tab's post copy and move buttons: the selected post goes to a bill chosen in BillList.
    public class BillPostTests
    {
        // Two unbilled bills (numbers 1 and 2) of one customer, the first with an agreement post (number 1) and a
        // service post (number 2); the first is loaded on the bill tab. Returns both bills' ids.
        static long[] TwoBills(MainWindow window)
        {
            // Each Seed result is used as the id that later rows refer to, so the rows must be
            // seeded in this order.
            long vat = window.Seed("Vat", "Active", true, "Text", "Moms 25%", "Vat", 25.0);
            long term = window.Seed("Term", "Active", true, "Days", 30, "Text", "30 dagar"), delivery = window.Seed("TermDelivery", "Active", true, "Text", "Post");
            long customer = window.Seed("Customer", "Active", true, "CustomerNumber", 1001, "Name", "Anna AB", "TermID", term, "TermDeliveryID", delivery);
            long service = window.Seed("TemplateService", "Active", true, "Number", 10, "Name", "Skruv", "Price1", 100.0, "Currency", "SEK", "VatID", vat);
            long rent = window.Seed("TemplateAgreement", "Active", true, "Number", 4, "Name", "Hyra", "Price1", 100.0, "Currency", "SEK", "VatID", vat);
            long order = window.Seed("OrderService", "Active", true, "CustomerID", customer, "TemplateServiceID", service, "OrderNumber", 1, "Amount", 1.0, "Price", 50.0);
            long agreement = window.Seed("OrderAgreement", "Active", true, "CustomerID", customer, "TemplateAgreementID", rent, "OrderNumber", 9, "BillIntervall", 1);
            var bills = new long[2];
            for (int i = 0; i < 2; i++)
                bills[i] = window.Seed("Bill", "Active", true, "BillNumber", i + 1, "CustomerID", customer, "TermID", term, "TermDeliveryID", delivery, "Currency", "SEK");
            // Both posts go on the first bill, and the second bill starts empty.
            window.Seed("AgreementPost", "Active", true, "BillID", bills[0], "OrderAgreementID", agreement, "TemplateAgreementID", rent, "Number", 1, "Amount", 1.0, "Price", 100.0, "BillIntervall", 1.0, "Length", 12,
                "Description", "Hyra", "VatPercent", 25.0, "StartDate", DateTime.Today, "BillDate", DateTime.Today);
            window.Seed("ServicePost", "Active", true, "BillID", bills[0], "OrderServiceID", order, "TemplateServiceID", service, "Number", 2, "Amount", 1.0, "Price", 50.0);
            window.Find<TabControl>("tabControlMain").SelectedTab = window.Find<TabPage>("tabPageMainBill");
            window.Find<TabControl>("tabControlBill").SelectedTab = window.Find<TabPage>("tabPageBill");
            // Searching lists the bills in listViewBill, and activating the row whose text is 1
            // loads that bill. DoEvents lets the form finish handling this before the posts are
            // read.
            window.Click("buttonBillSearch");
            var list = window.Find<ListView>("listViewBill");
            MainWindow.Activate(list, list.Items.Cast<ListViewItem>().First(item => item.Text == "1").Index);
            Application.DoEvents();
            return bills;
        }

        // Selects the post of the given number on the loaded bill, presses the button and chooses the other bill in BillList.
        static void ToOtherBill(MainWindow window, string button, string number)
        {
            var posts = window.Find<ListView>("listViewAgreementPost");
            // Both posts of bill 1 must be listed, and on failure the assertion message carries
            // MainWindow.Messages to aid diagnosis.
            Assert.True(2 == posts.Items.Count, string.Join(" | ", MainWindow.Messages));
            // The post number is read from the third column.
            posts.Items.Cast<ListViewItem>().First(item => item.SubItems[2].Text == number).Selected = true;
            window.Click(button);
            var chooser = window.Find<Ekonomi.BillList>("BillListForm");
            Assert.True(chooser.Visible);
            // The chooser is expected to list only bill 2, leaving out the bill the post comes
            // from.
            Assert.Equal(new[] { "2" }, chooser.listView.Items.Cast<ListViewItem>().Select(item => item.Text));
            chooser.listView.Items[0].Selected = true;
            // OK with bill 2 selected completes the move or copy, and the chooser must then be
            // hidden.
            chooser.buttonOK.PerformClick();
            Application.DoEvents();
            Assert.False(chooser.Visible);
        }

        [Fact]
        public void ServicePostIsMovedToTheChosenBill() => MainWindow.Run(window =>
        {
            long[] bills = TwoBills(window);
            ToOtherBill(window, "buttonBillPostMove", "2");
            // A move changes the post's BillID to the second bill, and the loaded bill's list
            // drops to the agreement post alone.
            Assert.Equal(bills[1], Convert.ToInt64(window.Scalar("SELECT BillID FROM ServicePost")));
            Assert.Single(window.Find<ListView>("listViewAgreementPost").Items);
        });

        [Fact]
        public void AgreementPostIsCopiedToTheChosenBill() => MainWindow.Run(window =>
        {
            long[] bills = TwoBills(window);
            ToOtherBill(window, "buttonBillCopyPost", "1");
            // A copy leaves the original on the first bill, and the copy on the second bill is
            // looked up by number 3.
            Assert.Equal(1L, Convert.ToInt64(window.Scalar("SELECT COUNT(*) FROM AgreementPost WHERE BillID = " + bills[0])));
            Assert.Equal("Hyra", window.Scalar("SELECT Description FROM AgreementPost WHERE Number = 3 AND BillID = " + bills[1]));
        });

        // A service post copied to the chosen bill keeps its bill date (the copy was dated 1900-01-01).
        [Fact]
        public void ServicePostIsCopiedWithItsBillDate() => MainWindow.Run(window =>
        {
            long[] bills = TwoBills(window);
            // The date is set through a parameter on the only service post before copying, and
            // must come back unchanged on the copy.
            window.Scalar("UPDATE ServicePost SET BillDate = @date", "@date", new DateTime(2024, 3, 15));
            ToOtherBill(window, "buttonBillCopyPost", "2");
            Assert.Equal(new DateTime(2024, 3, 15), Convert.ToDateTime(window.Scalar("SELECT BillDate FROM ServicePost WHERE BillID = " + bills[1])));
        });

        // A billed bill's posts may still be copied but no longer moved.
        [Fact]
        public void BilledBillsPostsAreCopiedNotMoved() => MainWindow.Run(window =>
        {
            // The private UpdateCurrentBill of Form1 is invoked on window.Form after the database
            // change, so the buttons are evaluated again for the now billed bill.
            window.Scalar("UPDATE Bill SET Billed = 1 WHERE BillID = " + TwoBills(window)[0]);
            typeof(Ekonomi.Form1).GetMethod("UpdateCurrentBill", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(window.Form, null);
            Assert.True(window.Find<Button>("buttonBillCopyPost").Enabled);
            Assert.False(window.Find<Button>("buttonBillPostMove").Enabled);
        });
    }
}
