/*
 * Calls BillDivide's private Leave handler for the new bill number directly, without showing the
 * form. Before the calls, the last issued number is set to 1000 and the private currentBillNumber
 * to 1001.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Ekonomi;
using Xunit;

namespace Tests.BillsAndPayments
{
    public class BillDivideTests
    {
        [Fact]
        public void TheNewBillNumberMustExceedTheLastIssuedOneOrItReverts()
        {
            using (var form = new BillDivide())
            {
                const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
                form.Controls.Find("textBoxLastBillNumber", true)[0].Text = "1000";
                typeof(BillDivide).GetField("currentBillNumber", Private).SetValue(form, "1001");
                var number = form.Controls.Find("textBoxNewBillNumber", true)[0];
                MethodInfo leave = typeof(BillDivide).GetMethod("textBoxNewBillNumber_Leave", Private);
                // 999 does not exceed 1000, so the box is expected to fall back to
                // currentBillNumber.
                number.Text = "999";
                leave.Invoke(form, new object[] { number, EventArgs.Empty });
                Assert.Equal("1001", number.Text);
                // 01005 is above 1000, so it is expected back without its leading zero and also
                // stored as currentBillNumber.
                number.Text = "01005";
                leave.Invoke(form, new object[] { number, EventArgs.Empty });
                Assert.Equal("1005", number.Text);
                Assert.Equal("1005", typeof(BillDivide).GetField("currentBillNumber", Private).GetValue(form));
            }
        }
    }
}
