/*
 * Shows the attachments window and checks that AddAttachment splits a path into a folder column
 * and a file column, and that ClearAttachments empties the list.
 */
using System.Windows.Forms;
using Xunit;

namespace Tests.EmailAndDocuments
{
    /// <summary>
    /// The e-mail forms that are in the build.
    /// </summary>
    public class EmailTests
    {
        [Fact]
        public void AttachmentsKeepFolderAndFileApart()
        {
            using (var form = new global::Ekonomi.EmailAttachments())
            {
                form.Show();
                Application.DoEvents();
                // The space in the name is kept, and the folder is shown without its trailing
                // slash.
                form.AddAttachment("/tmp/bills/bill 1.pdf");
                Assert.Equal("/tmp/bills", form.listView.Items[0].SubItems[0].Text);
                Assert.Equal("bill 1.pdf", form.listView.Items[0].SubItems[1].Text);
                form.ClearAttachments();
                Assert.Empty(form.listView.Items);
                form.Hide();
            }
        }
    }
}
