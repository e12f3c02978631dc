/*
 * Drives the settings forms as a user would: each test shows a form, triggers its controls with
 * PerformClick, and calls Application.DoEvents so queued window messages are handled before
 * asserting. Find looks up controls by name. Field reads private form state through reflection.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Tests.StartUpAndSettings
{
    /// <summary>
    /// The settings forms, driven through their controls under Xvfb.
    /// </summary>
    public class SettingsTests
    {
        internal static T Find<T>(Form form, string name) where T : Control
        {
            // Searches nested child controls too. A missing name throws IndexOutOfRangeException,
            // and a control of another type throws InvalidCastException.
            return (T)form.Controls.Find(name, true)[0];
        }

        internal static object Field(object o, string name)
        {
            // A missing or static field makes GetField return null, so GetValue then throws.
            return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        [Fact]
        public void SettingsOpensWithItsChoices()
        {
            using (var form = new global::Ekonomi.Settings())
            {
                form.Show();
                // Lets pending messages, such as load and layout handling, run before the combo
                // boxes are checked.
                Application.DoEvents();
                Assert.Equal(3, Find<ComboBox>(form, "comboBoxInsertDocumentAgreement").Items.Count);
                Assert.NotEmpty(Find<ComboBox>(form, "comboBoxCulture").Items);
                Assert.NotEmpty(Find<ComboBox>(form, "comboBoxEncoding").Items);
                form.Hide();
            }
        }

        [Fact]
        public void PdfDialogOptionsReachSettingsWhenItCloses()
        {
            using (var form = new global::Ekonomi.Settings())
            {
                form.Show();
                // The advanced PDF button lives on the save-file tab, so that tab is selected
                // before it is clicked.
                Find<TabControl>(form, "tabControlMain").SelectedTab = Find<TabPage>(form, "tabPageSaveFile");
                Application.DoEvents();
                Find<Button>(form, "buttonPdfAdvanced").PerformClick();
                Application.DoEvents();
                Assert.True(form.SettingsPdfForm.Visible);
                form.SettingsPdfForm.checkBoxPdfBill.Checked = true;
                form.SettingsPdfForm.textBoxUserPassword.Text = "secret";
                Find<Button>(form.SettingsPdfForm, "buttonClose").PerformClick();
                Application.DoEvents();
                Assert.False(form.SettingsPdfForm.Visible);
                // The dialog's choices reach these fields only once its close button has run, not
                // when the checkbox or text box changes.
                Assert.True((bool)Field(form, "pdfSecurityBill"));
                Assert.Equal("secret", Field(form, "pdfUserPassword"));
                form.Hide();
            }
        }

        [Fact]
        public void ClosingSettingsOnlyHidesIt()
        {
            var form = new global::Ekonomi.Settings();
            form.Show();
            Application.DoEvents();
            // The form is expected to survive Close without being disposed, so it is disposed by
            // hand at the end.
            form.Close();
            Application.DoEvents();
            Assert.False(form.IsDisposed);
            Assert.False(form.Visible);
            form.Dispose();
        }

        [Fact]
        public void CustomerListColumnsMoveAndSwitchLists()
        {
            using (var form = new global::Ekonomi.CustomerListSettings())
            {
                form.Show();
                form.listViewShown.Items.Add("Name");
                form.listViewShown.Items.Add("City");
                form.listViewShown.Items[1].Selected = true;
                Find<Button>(form, "buttonUp").PerformClick();
                Assert.Equal("City", form.listViewShown.Items[0].Text);
                // City is already at index 0, so moving it up again must leave the order
                // unchanged.
                Find<Button>(form, "buttonUp").PerformClick();
                Assert.Equal("City", form.listViewShown.Items[0].Text);
                Find<Button>(form, "buttonDown").PerformClick();
                Assert.Equal("City", form.listViewShown.Items[1].Text);
                // OnItemActivate is protected, so reflection raises item activation directly. The
                // selected City item then moves from the shown list to the not-shown list.
                typeof(ListView).GetMethod("OnItemActivate", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form.listViewShown, new object[] { EventArgs.Empty });
                Assert.Single(form.listViewShown.Items);
                Assert.Equal("City", form.listViewNotShown.Items[0].Text);
                form.Hide();
            }
        }
    }
}
