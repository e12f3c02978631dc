/*
 * Drives two maintenance pickers through show, confirm, close and clear, checking that closing
 * only hides them and that their choices survive. Controls are reached by name through Find, or
 * through the forms' own fields.
 */
using System.Windows.Forms;
using Ekonomi;
using Xunit;

namespace Tests.Maintenance
{
    public class PickerTests
    {
        /// <summary>
        /// Searches nested containers too; with no control of that name the index throws, and with
        /// another type the cast throws.
        /// </summary>
        static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        [Fact]
        public void SearchMonthCancelRestoresWhatOkKept()
        {
            using (var form = new SearchMonth())
            {
                form.Show();
                Find<CheckBox>(form, "checkBoxJanYes").Checked = true;
                Find<Button>(form, "buttonOK").PerformClick();
                Assert.False(form.Visible);
                form.Show();
                Find<CheckBox>(form, "checkBoxJanYes").Checked = false;
                Find<CheckBox>(form, "checkBoxFebNo").Checked = true;
                // Closing after edits without OK leaves the form undisposed and puts the boxes
                // back to what OK last kept.
                form.Close();
                Assert.False(form.IsDisposed);
                Assert.True(form.checkBoxJanYes.Checked);
                Assert.False(form.checkBoxFebNo.Checked);
                form.CheckIfBoxesAreChecked();
                Assert.True(form.anyCheckBoxChecked);
                form.Show();
                // Clear unticks every box, so the check after it finds none ticked.
                Find<Button>(form, "buttonClear").PerformClick();
                form.CheckIfBoxesAreChecked();
                Assert.False(form.anyCheckBoxChecked);
            }
        }

        [Fact]
        public void MassUpdateBooleanHidesOnCloseAndKeepsItsChoice()
        {
            using (var form = new MassUpdateBoolean())
            {
                form.SetSelectedLanguage("en");
                form.Show();
                // Pumps queued messages so handlers that run after Show have set the load flag
                // before it is read.
                Application.DoEvents();
                Assert.True(form.boolLoadFinished);
                Assert.Equal("Bulk update value", form.Text);
                form.checkBox.Checked = true;
                form.Close();
                Assert.False(form.IsDisposed);
                Assert.False(form.Visible);
                Assert.True(form.checkBox.Checked);
            }
        }
    }
}
