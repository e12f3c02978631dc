/*
 * Checks that two bookkeeping windows hide rather than dispose when closed, so the same instance
 * can be shown again. Each test gives its form a folder under the system temp path, shows it,
 * pumps messages, presses a button and then checks Visible and IsDisposed.
 */
using System.Windows.Forms;
using Ekonomi;
using Xunit;

namespace Tests.Bookkeeping
{
    public class BookkeepingTests
    {
        /// <summary>
        /// Controls.Find with true searches nested containers as well. Indexing [0] throws when no
        /// control has the name, and the cast throws when the control is of another type.
        /// </summary>
        static T Find<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true)[0];

        [Fact]
        public void YearDateDialogCancelHidesItAndOkIsIgnoredAfterwards()
        {
            using (var form = new VerificationYear())
            {
                // Set before Show, so whatever the form does while it is shown already uses this
                // temp folder and not a real one.
                form.mainDirectory = System.IO.Path.GetTempPath() + "BookkeepingYear" + System.IO.Path.DirectorySeparatorChar;
                form.Show();
                // Pumps pending window messages so the form's load and show handlers have run
                // before the dialog is used.
                Application.DoEvents();
                var dialog = form.VerificationYearDateForm;
                dialog.Show();
                Assert.True(dialog.Visible);
                dialog.buttonCancel.PerformClick();
                Assert.False(dialog.Visible);
                dialog.Show();
                // OK is pressed on a dialog that was cancelled once and then shown again; it must
                // hide the dialog without disposing it.
                dialog.buttonOK.PerformClick();
                Assert.False(dialog.Visible);
                Assert.False(dialog.IsDisposed);
                form.Hide();
            }
        }

        [Fact]
        public void VerificationListCloseHidesTheWindowForTheNextUse()
        {
            using (var form = new VerificationList())
            {
                form.mainDirectory = System.IO.Path.GetTempPath() + "BookkeepingList" + System.IO.Path.DirectorySeparatorChar;
                form.Show();
                Application.DoEvents();
                Find<Button>(form, "buttonClose").PerformClick();
                Assert.False(form.Visible);
                Assert.False(form.IsDisposed);
            }
        }
    }
}
