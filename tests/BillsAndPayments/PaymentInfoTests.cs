/*
 * Opens the payment-information form and switches it to English, checking the window title. Close
 * must only hide the form and leave it undisposed, so the same instance can be reused.
 */
using System.Windows.Forms;
using Ekonomi;
using Xunit;

namespace Tests.BillsAndPayments
{
    public class PaymentInfoTests
    {
        [Fact]
        public void ShowsThePaymentInTheChosenLanguageAndCloseOnlyHides()
        {
            using (var form = new PaymentInfo())
            {
                form.Show();
                Application.DoEvents();
                form.SetSelectedLanguage("en");
                form.textBoxName1.Text = "Anna";
                Assert.Equal("Payment information", form.Text);
                form.Close();
                Assert.False(form.Visible);
                Assert.False(form.IsDisposed);
            }
        }
    }
}
