/*
 * Tests the payment search form. Its date pickers are enabled only while the date check box is
 * ticked. An amount typed into the lower limit is rewritten as a two-decimal price when focus
 * leaves the box, while an empty upper limit stays empty. Activate is shared with other test
 * classes whose forms need their Activated handler to run.
 */
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Ekonomi;
using Xunit;

namespace Tests.BillsAndPayments
{
    public class PaymentSearchTests
    {
        // Xvfb has no window manager, so the form is never activated by it: raise Activated as it would.
        internal static void Activate(Form form) =>
            typeof(Form).GetMethod("OnActivated", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(form, new object[] { System.EventArgs.Empty });

        /// <summary>
        /// Searches nested controls as well and takes the first match; a name with no match throws.
        /// </summary>
        static T Find<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true)[0];

        [Fact]
        public void OpensClearedAndDateRangeFollowsItsCheckBox()
        {
            using (var form = new PaymentSearch())
            {
                form.Show();
                Activate(form);
                Application.DoEvents();
                var from = Find<DateTimePicker>(form, "dateTimePickerDateFrom");
                // The pickers start disabled and follow each change of the check box, both of them
                // together.
                Assert.False(from.Enabled);
                Find<CheckBox>(form, "checkBoxDate").Checked = true;
                Assert.True(from.Enabled && Find<DateTimePicker>(form, "dateTimePickerDateTo").Enabled);
                Find<CheckBox>(form, "checkBoxDate").Checked = false;
                Assert.False(from.Enabled);
                form.Close();
                Assert.False(form.Visible);
            }
        }

        [Fact]
        public void AmountLimitBecomesAPriceAndEmptyStaysEmpty()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            // The culture is pinned so the expected "12.35", with a point, does not depend on the
            // machine; the finally restores it even when an assertion fails.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                using (var form = new PaymentSearch())
                {
                    form.Show();
                    Application.DoEvents();
                    var from = Find<TextBox>(form, "textBoxAmountFrom");
                    var to = Find<TextBox>(form, "textBoxAmountTo");
                    from.Focus();
                    from.Text = "12,345";
                    // Moving focus to the upper box makes the lower one lose it, which is when its
                    // text is rewritten; DoEvents lets the focus events run. "12,345" becomes
                    // "12.35", rounded to two decimals.
                    to.Focus();
                    Application.DoEvents();
                    Assert.Equal("12.35", from.Text);
                    from.Focus();
                    Application.DoEvents();
                    // Leaving the empty upper box does not fill it with a zero.
                    Assert.Equal("", to.Text);
                    form.Hide();
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
