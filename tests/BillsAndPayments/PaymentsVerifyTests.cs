/*
 * Opens the verify dialog, waits until its load has finished and checks one caption in English.
 * Both Cancel and Close must only hide it. After either, the form is still undisposed and can be
 * shown again.
 */
using System.Windows.Forms;
using Ekonomi;
using Xunit;

namespace Tests.BillsAndPayments
{
    public class PaymentsVerifyTests
    {
        [Fact]
        public void OpensInTheChosenLanguageAndClosingOnlyHides()
        {
            using (var form = new PaymentsVerify())
            {
                form.Show();
                Application.DoEvents();
                Assert.True(form.boolLoadFinished);
                form.SetSelectedLanguage("en");
                Assert.Equal("Verify invoices and payments", form.checkBoxPayments.Text);
                form.buttonCancel.PerformClick();
                Assert.False(form.Visible);
                Assert.False(form.IsDisposed);
                form.Show();
                form.Close();
                Assert.False(form.IsDisposed);
            }
        }
    }
}
