using System.Windows.Forms;
using Xunit;

namespace Tests.EkonomiReg
{
    public class WizardTests
    {
        [Fact]
        public void FormOpensOnAgreementPage()
        {
            using (var form = new global::EkonomiReg.Form1())
            {
                form.Show();
                Application.DoEvents();
                Assert.True(form.Controls.Find("groupBoxAgreement", true)[0].Visible);
                form.Hide();
            }
        }
    }
}
