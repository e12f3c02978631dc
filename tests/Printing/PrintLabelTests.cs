/*
 * Drives the label profile form straight through reflection, with no database behind it. Open runs
 * the form's Load handler, puts a built user into the private loggedInUser field, and then clears
 * the form as Activated would. Each test then sets controls and calls the private handlers that
 * the events would call. Every test builds its own form and disposes of it.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Ekonomi;
using Xunit;

namespace Tests.Printing
{
    /// <summary>
    /// The label profile form (PrintLabel) without the database: its start, the rows' position
    /// lists and check boxes, and the rule that enables Save New.
    /// </summary>
    public class PrintLabelTests
    {
        /// <summary>
        /// Searches the whole control tree. A name that is not there throws on the [0] index
        /// instead of returning null.
        /// </summary>
        static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Looks the method up by name alone, so it only works for handlers that are not
        /// overloaded. An exception inside the handler comes back wrapped in
        /// TargetInvocationException.
        /// </summary>
        static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }

        /// <summary>The form as Load and Activated leave it, with a user of the given rights logged in.</summary>
        static PrintLabel Open(bool saveNew)
        {
            var form = new PrintLabel();
            // The form is never shown, so Load is raised by hand.
            Call(form, "PrintLabel_Load", form, EventArgs.Empty);
            var userType = typeof(PrintLabel).GetNestedType("Users2", BindingFlags.NonPublic);
            // Passing true lets the user type be built even without a public constructor.
            object user = Activator.CreateInstance(userType, true);
            var accessType = typeof(PrintLabel).GetNestedType("UserAccess", BindingFlags.NonPublic | BindingFlags.Public);
            // saveNew picks which of two enum values the CustomerSaveNew right gets.
            // SaveNewNeedsNameAndRight expects 2 to enable Save New and 0 not to.
            userType.GetField("CustomerSaveNew").SetValue(user, Enum.ToObject(accessType, saveNew ? 2 : 0));
            typeof(PrintLabel).GetField("loggedInUser", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, user);
            // As Activated does once the user is logged in.
            Call(form, "PrintLabelClear");
            return form;
        }

        [Fact]
        public void PositionListAlignsItsRow()
        {
            using (var form = Open(true))
            {
                var combo = Find<ComboBox>(form, "comboBoxPosition1");
                Assert.Equal(3, combo.Items.Count);
                var row = Find<RichTextBox>(form, "richTextBoxRow1");
                // Setting SelectedIndex in code does not raise SelectionChangeCommitted, so the
                // handler is called by hand after each change.
                combo.SelectedIndex = 2;
                Call(form, "comboBoxPosition1_SelectionChangeCommitted", combo, EventArgs.Empty);
                Assert.Equal(HorizontalAlignment.Right, row.SelectionAlignment);
                combo.SelectedIndex = 1;
                Call(form, "comboBoxPosition1_SelectionChangeCommitted", combo, EventArgs.Empty);
                Assert.Equal(HorizontalAlignment.Center, row.SelectionAlignment);
            }
        }

        [Fact]
        public void RowCheckBoxTurnsRowOnAndOff()
        {
            using (var form = Open(true))
            {
                var check = Find<CheckBox>(form, "checkBoxRow2");
                var row = Find<RichTextBox>(form, "richTextBoxRow2");
                // Unlike the combo, a change of Checked in code raises CheckedChanged, so the row
                // is expected to follow without a direct call.
                check.Checked = true;
                Assert.True(row.Enabled);
                check.Checked = false;
                Assert.False(row.Enabled);
            }
        }

        [Theory]
        [InlineData(true, true)]
        [InlineData(false, false)]
        public void SaveNewNeedsNameAndRight(bool right, bool enabled)
        {
            using (var form = Open(right))
            {
                var saveNew = Find<Button>(form, "buttonSaveNew");
                Find<TextBox>(form, "textBoxName").Text = "Address";
                Call(form, "PrintLabelTextBoxChanged");
                Assert.Equal(enabled, saveNew.Enabled);
                // An empty name must disable Save New whatever right the user has.
                Find<TextBox>(form, "textBoxName").Text = "";
                Call(form, "PrintLabelTextBoxChanged");
                Assert.False(saveNew.Enabled);
            }
        }
    }
}
