using System.Windows.Forms;
using Ekonomi;
using Xunit;

namespace Tests.Part13
{
    public class TicketReferenceTests
    {
        [Fact]
        public void PickingARecordSetsTheReferenceAndEnablesOk()
        {
            using (var form = new TicketReference())
            {
                form.Show();
                Application.DoEvents();
                form.comboBoxType.Items.Add("Faktura");
                form.comboBoxType.SelectedIndex = 0;
                form.ResetValues();
                Assert.False(form.buttonOK.Enabled);
                form.comboBoxType.SelectedIndex = 0;
                form.listView.Items.Add(new ListViewItem(new[] { "2024-05-01", "1042" }));
                form.listView.Items[0].Selected = true;
                Application.DoEvents();
                Assert.Equal("Faktura", form.textBoxType.Text);
                Assert.Equal("1042", form.textBoxNumber.Text);
                Assert.True(form.buttonOK.Enabled);
                form.Close();
                Assert.False(form.IsDisposed);
            }
        }
    }
}
