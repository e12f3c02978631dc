/*
 * Opens the maintenance and list dialogs on their own, without the main window, and checks their
 * state after load, close and reset. Forms that fill themselves on activation are shown first and
 * then given an Activated event by the Activate helper. The other forms are driven through public
 * fields and methods such as currentTable, ResetForm and ValidateForm. The close test checks that
 * Close only hides a form and that Dispose is what ends it.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Ekonomi;
using Xunit;

namespace Tests.Maintenance
{
    public class ListFormTests
    {
        // Xvfb has no window manager to activate a form, so the Activated event is raised as
        // activation raises it.
        internal static void Activate(Form form)
        {
            typeof(Form).GetMethod("OnActivated", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(form, new object[] { EventArgs.Empty });
        }

        [Fact]
        public void MassUpdateColumnListsTheTablesColumnsAndCancelResets()
        {
            using (var form = new MassUpdateColumn())
            {
                // The table is set before Show and activation, since activation is what lists its
                // columns into the sorted selection box and sets boolLoadFinished.
                form.currentTable = "OrderAgreement";
                form.Show();
                Activate(form);
                Assert.True(form.boolLoadFinished);
                Assert.True(form.comboBoxSelection.Items.Count > 1);
                Assert.True(form.comboBoxSelection.Sorted);
                ((Button)form.Controls.Find("buttonCancel", true)[0]).PerformClick();
                Assert.Equal("", form.currentTable);
                Assert.Equal(-1, form.currentSelection);
                Assert.False(form.Visible);
            }
        }

        [Theory]
        [InlineData(typeof(MassUpdateBoolean))]
        [InlineData(typeof(MassUpdateString))]
        [InlineData(typeof(MassUpdateDate))]
        [InlineData(typeof(MassUpdateColumn))]
        [InlineData(typeof(StoredList))]
        [InlineData(typeof(SumFromList))]
        [InlineData(typeof(Months))]
        [InlineData(typeof(LogEntry))]
        [InlineData(typeof(BackupFilesPosition))]
        public void FormOpensHidesOnCloseAndDisposes(Type type)
        {
            // Every listed type has a parameterless constructor and is built through Activator;
            // DoEvents lets the shown form handle its pending messages before it is closed.
            var form = (Form)Activator.CreateInstance(type);
            form.Show();
            Application.DoEvents();
            // After Close the form must be hidden but not disposed; only the explicit Dispose ends
            // it.
            form.Close();
            Assert.False(form.IsDisposed);
            Assert.False(form.Visible);
            form.Dispose();
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void MassUpdateDateOffersDaysFirst()
        {
            using (var form = new MassUpdateDate())
            {
                // Setting the language fills the unit box with days first; choosing index 1 must
                // then show a different unit.
                form.SetSelectedLanguage("en");
                Assert.Equal(form.strDays, form.comboBox.Text);
                form.comboBox.SelectedIndex = 1;
                Assert.NotEqual(form.strDays, form.comboBox.Text);
            }
        }

        [Fact]
        public void StoredListChoosingAListMakesItCurrent()
        {
            using (var form = new StoredList())
            {
                form.Show();
                var item = new ListViewItem("17");
                // The row's text is the list's ID and its last subitem is the list's name;
                // selecting the row must copy both into the form.
                foreach (var s in new[] { "2026-01-01", "Bill", "3", "my list" }) item.SubItems.Add(s);
                form.listView.Items.Add(item);
                item.Selected = true;
                // DoEvents lets the selection change be handled before the checks run.
                Application.DoEvents();
                Assert.Equal("17", form.currentStoredList);
                Assert.Equal("my list", form.textBoxText.Text);
                // ResetForm clears the current list and disables the name box again.
                form.ResetForm();
                Assert.Equal("", form.currentStoredList);
                Assert.False(form.textBoxText.Enabled);
            }
        }

        [Fact]
        public void BackupFilesPositionOkNeedsAPosition()
        {
            using (var form = new BackupFilesPosition())
            {
                form.comboBox.Items.Add("1");
                // With an item present but none chosen, validation keeps OK off; choosing the item
                // enables OK without another call to ValidateForm.
                form.ValidateForm();
                Assert.False(form.buttonOK.Enabled);
                form.comboBox.SelectedIndex = 0;
                Assert.True(form.buttonOK.Enabled);
            }
        }

        [Fact]
        public void LogErrorListsTheErrorLogNewestFirst()
        {
            // A fresh temporary folder whose path ends in a slash, because the error log's path is
            // built by appending BIN/ErrorLog.bin to it.
            string dir = Path.Combine(Path.GetTempPath(), "logform" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(dir + "BIN");
            using (var writer = new BinaryWriter(File.Create(dir + "BIN/ErrorLog.bin")))
            {
                // Six strings in groups of three make two entries, and the group written last is
                // listed first, so the first row's second column holds the middle string of the
                // second group.
                foreach (var s in new[] { "t1", "first", "e1", "t2", "second", "e2" }) writer.Write(s);
            }
            using (var form = new LogError())
            {
                form.mainDirectory = dir;
                form.Show();
                Activate(form);
                var list = (ListView)form.Controls.Find("listViewLogList", true)[0];
                Assert.Equal(2, list.Items.Count);
                Assert.Equal("second", list.Items[0].SubItems[1].Text);
            }
            Directory.Delete(dir, true);
        }
    }
}
