using System.Windows.Forms;
using Ekonomi;
using Xunit;

namespace Tests.Part13
{
    public class DocumentAddTests
    {
        [Fact]
        public void OurReferenceIsWrittenOnlyWhenCustomAndCancelOnlyHides()
        {
            using (var form = new DocumentAdd())
            {
                form.Show();
                Application.DoEvents();
                Assert.True(form.boolLoadFinished);
                Assert.False(form.textBoxOurReference.Enabled);
                form.radioButtonOurReferenceCustom.Checked = true;
                Assert.True(form.textBoxOurReference.Enabled);
                form.radioButtonOurReferenceCustomer.Checked = true;
                Assert.False(form.textBoxOurReference.Enabled);
                ((Button)form.Controls.Find("buttonCancel", true)[0]).PerformClick();
                Assert.False(form.Visible);
                Assert.False(form.IsDisposed);
            }
        }
    }
}
