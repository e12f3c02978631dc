/*
 * Shows an AddPayment form and pumps pending messages so its load can finish. The test expects
 * Cancel only to hide the form, so it can be shown again, and expects a later Close to leave it
 * undisposed.
 */
using System.Windows.Forms;
using Ekonomi;
using Xunit;

namespace Tests.BillsAndPayments
{
    public class AddPaymentTests
    {
        [Fact]
        public void OpensAndCancelOnlyHidesSoFormOneCanReuseIt()
        {
            using (var form = new AddPayment())
            {
                form.Show();
                Application.DoEvents();
                Assert.True(form.boolLoadFinished);
                form.buttonCancel.PerformClick();
                Assert.False(form.Visible);
                form.Show();
                form.Close();
                Assert.False(form.IsDisposed);
            }
        }
    }
}
