using System.Windows.Forms;
using Ekonomi;
using Xunit;

namespace Tests.Part13
{
    public class TextSearchTests
    {
        [Fact]
        public void HistoryPutsTheLatestSearchFirstOnceAndKeepsItsLimit()
        {
            using (var form = new TextSearch { customerSearchHistory = 2 })
            {
                form.Show();
                Application.DoEvents();
                form.InsertStringInList("anna");
                form.InsertStringInList("bo");
                form.InsertStringInList("anna");
                Assert.Equal(new object[] { "anna", "bo" }, new System.Collections.ArrayList(form.comboBoxSearch.Items).ToArray());
                form.InsertStringInList("cecilia");
                Assert.Equal(2, form.comboBoxSearch.Items.Count);
                Assert.Equal("cecilia", form.comboBoxSearch.Items[0]);
                form.Close();
                Assert.False(form.IsDisposed);
            }
        }
    }
}
