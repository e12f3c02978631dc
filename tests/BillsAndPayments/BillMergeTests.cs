/*
 * Calls BillMerge's private buttonRemove_Click by reflection on a form that is never shown, whose
 * bill list holds three numbers. With the first and third selected, only 1002 must remain.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Ekonomi;
using Xunit;

namespace Tests.BillsAndPayments
{
    public class BillMergeTests
    {
        [Fact]
        public void RemoveTakesOnlyTheSelectedBillsOutOfTheMerge()
        {
            using (var form = new BillMerge())
            {
                var list = (ListView)form.Controls.Find("listViewBill", true)[0];
                foreach (string number in new[] { "1001", "1002", "1003" })
                    list.Items.Add(number);
                list.Items[0].Selected = true;
                list.Items[2].Selected = true;
                typeof(BillMerge).GetMethod("buttonRemove_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form.buttonRemove, EventArgs.Empty });
                Assert.Single(list.Items);
                Assert.Equal("1002", list.Items[0].Text);
            }
        }
    }
}
