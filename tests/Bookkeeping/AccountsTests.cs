/*
 * Opens the accounts form and clicks its import button, checking that the import form it exposes
 * becomes visible. That form is disposed here as well, next to the accounts form that the using
 * disposes.
 */
using System.Linq;
using System.Windows.Forms;
using Ekonomi;
using Xunit;

namespace Tests.Bookkeeping
{
    public class AccountsTests
    {
        [Fact]
        public void ImportOpensTheImportOfAccounts()
        {
            using (var form = new Accounts())
            {
                form.Show();
                Application.DoEvents();
                ((Button)form.Controls.Find("buttonImport", true).Single()).PerformClick();
                Application.DoEvents();
                Assert.True(form.AccountsImportForm.Visible);
                form.AccountsImportForm.Dispose();
            }
        }
    }
}
