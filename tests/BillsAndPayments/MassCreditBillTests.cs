/*
 * Opens the mass-credit dialog and waits until its load has finished. It then switches the dialog
 * to English and checks one caption, including its trailing space. Cancel must hide the form
 * without disposing it, so it can be shown again.
 */
using System.Windows.Forms;
using Ekonomi;
using Xunit;

namespace Tests.BillsAndPayments
{
    public class MassCreditBillTests
    {
        [Fact]
        public void OpensWithItsCaptionsAndCancelOnlyHides()
        {
            using (var form = new MassCreditBill())
            {
                form.Show();
                Application.DoEvents();
                Assert.True(form.boolLoadFinished);
                form.SetSelectedLanguage("en");
                Assert.Equal("Add a note to the invoice ", form.checkBoxBillNote.Text);
                form.buttonCancel.PerformClick();
                Assert.False(form.Visible);
                Assert.False(form.IsDisposed);
            }
        }
    }
}
