using System.Drawing;
using System.Windows.Forms;
using Ekonomi;
using Xunit;

namespace Tests.Part13
{
    public class TextEditorTests
    {
        [Fact]
        public void UnderlineStylesTheSelectionAndKeepsIt()
        {
            using (var form = new TextEditor())
            {
                form.Show();
                Application.DoEvents();
                form.richTextBox.Text = "Dear customer";
                form.richTextBox.Select(5, 8);
                ((Button)form.Controls.Find("buttonUnderline", true)[0]).PerformClick();
                Assert.Equal(5, form.richTextBox.SelectionStart);
                Assert.Equal(8, form.richTextBox.SelectionLength);
                form.richTextBox.Select(6, 1);
                Assert.True(form.richTextBox.SelectionFont.Underline);
                form.richTextBox.Select(2, 1);
                Assert.False(form.richTextBox.SelectionFont.Underline);
                form.Close();
                Assert.False(form.IsDisposed);
            }
        }
    }
}
