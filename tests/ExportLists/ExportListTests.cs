/*
 * Checks the export list dialogs from their public Export field and their visibility, and checks
 * the offer dialog's column numbering. For each dialog type, the first test shows the form and
 * presses OK, then shows it again and closes it. The second test turns the offer's Name, City and
 * Country boxes off and on again. It then sets Name to column 3 and calls the private
 * ValidateComboBoxes, as the combo box's change would, and expects the three numbers to remain 1
 * to 3 with no repeats.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Ekonomi;
using Xunit;

namespace Tests.ExportLists
{
    public class ExportListTests
    {
        /// <summary>
        /// Searches child containers too, so a control inside a group box is found; if no control
        /// has that name, indexing [0] throws IndexOutOfRangeException.
        /// </summary>
        static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        static bool Export(Form form)
        {
            // Reads the public instance field Export by reflection, so one helper serves every
            // dialog type; a type without that field makes GetField return null and the call
            // throw.
            return (bool)form.GetType().GetField("Export").GetValue(form);
        }

        [Theory]
        [InlineData(typeof(ExportListBill))]
        [InlineData(typeof(ExportListBillRemind))]
        [InlineData(typeof(ExportListCreditBill))]
        [InlineData(typeof(ExportListCustomer))]
        [InlineData(typeof(ExportListDocument))]
        [InlineData(typeof(ExportListOffer))]
        [InlineData(typeof(ExportListOcr))]
        public void OkExportsAndClosingDoesNot(Type type)
        {
            using (var form = (Form)Activator.CreateInstance(type))
            {
                form.Show();
                Find<Button>(form, "buttonOK").PerformClick();
                Assert.True(Export(form));
                // OK both sets Export and hides the form, so the dialog's answer can be read after
                // it is gone.
                Assert.False(form.Visible);
                form.Show();
                form.Close();
                // Closing after a second Show leaves the form undisposed and Export false, so the
                // same instance can be shown and asked again.
                Assert.False(form.IsDisposed);
                Assert.False(Export(form));
            }
        }

        [Fact]
        public void OfferColumnPositionsStayUniqueAndGapless()
        {
            using (var form = new ExportListOffer())
            {
                form.Show();
                var boxes = new[] { "Name", "City", "Country" };
                foreach (var b in boxes)
                {
                    Find<CheckBox>(form, "checkBox" + b).Checked = false;
                }
                foreach (var b in boxes)
                {
                    Find<CheckBox>(form, "checkBox" + b).Checked = true;
                }
                var name = Find<ComboBox>(form, "comboBoxName");
                name.Text = "3";
                // Passing the changed combo box as the argument tells the method which box keeps
                // its number and which others must yield.
                form.GetType().GetMethod("ValidateComboBoxes", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { name });
                Assert.Equal("3", name.Text);
                var numbers = new[] { Find<ComboBox>(form, "comboBoxCity").Text, Find<ComboBox>(form, "comboBoxCountry").Text, name.Text };
                Array.Sort(numbers);
                // Sorting ignores which box holds which number; the set must be exactly 1, 2 and
                // 3, with Name keeping 3.
                Assert.Equal(new[] { "1", "2", "3" }, numbers);
            }
        }
    }
}
