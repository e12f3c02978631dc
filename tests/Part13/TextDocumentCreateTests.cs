using System.Windows.Forms;
using Ekonomi;
using Xunit;

namespace Tests.Part13
{
    public class TextDocumentCreateTests
    {
        [Fact]
        public void OkNeedsATemplateAndAFileName()
        {
            using (var form = new TextDocumentCreate())
            {
                form.Show();
                Application.DoEvents();
                form.comboBoxTextDocument.Items.Add("Welcome letter");
                form.comboBoxTextDocument.SelectedIndex = 0;
                form.textBoxTextDocumentName.Focus();
                form.textBoxTextDocumentName.Text = "   ";
                form.textBoxTextDocumentPath.Focus();
                Application.DoEvents();
                Assert.False(form.buttonOK.Enabled);
                form.textBoxTextDocumentName.Focus();
                form.textBoxTextDocumentName.Text = "letter";
                form.textBoxTextDocumentPath.Focus();
                Application.DoEvents();
                Assert.True(form.buttonOK.Enabled);
                form.Hide();
            }
        }
    }
}
