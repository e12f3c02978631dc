using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace Tests.Customers
{
    public class CustomerFormsTests
    {
        // Each form sets its common parameters (texts, table names) the first time it is shown,
        // after the main window has handed on mainDirectory and the scale factors.
        [Theory]
        [InlineData(typeof(global::Ekonomi.CustomerGroupSearch))]
        [InlineData(typeof(global::Ekonomi.CustomerGroupMassAdd))]
        [InlineData(typeof(global::Ekonomi.CustomerGroupAdvanced))]
        [InlineData(typeof(global::Ekonomi.CommentSingleLine))]
        [InlineData(typeof(global::Ekonomi.AddNote))]
        [InlineData(typeof(global::Ekonomi.SalesTools))]
        [InlineData(typeof(global::Ekonomi.CustomerListToFromDate))]
        [InlineData(typeof(global::Ekonomi.NoteFollowUpQuery))]
        public void FormOpensAndSetsItsCommonParameters(Type formType)
        {
            using (var form = (Form)Activator.CreateInstance(formType))
            {
                formType.GetField("mainDirectory").SetValue(form, AppDomain.CurrentDomain.BaseDirectory);
                form.Show();
                Application.DoEvents();
                Assert.True(form.Visible);
                var showName = formType.GetField("mainDatabaseTable", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance).GetValue(form) as Array;
                Assert.NotNull(showName);
                form.Hide();
            }
        }

        // The group search box shows an italic placeholder; entering it clears the placeholder
        // and switches to regular text, while typed text stays.
        [Fact]
        public void GroupSearchBoxClearsOnlyThePlaceholder()
        {
            using (var form = new global::Ekonomi.CustomerGroupSearch())
            {
                form.Show();
                var box = (TextBox)form.Controls.Find("textBoxSearch", true)[0];
                box.Font = new Font(box.Font, FontStyle.Italic);
                box.Text = "Sök ...";
                typeof(Control).GetMethod("OnEnter", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(box, new object[] { EventArgs.Empty });
                Assert.Equal("", box.Text);
                Assert.False(box.Font.Italic);
                box.Text = "Gold";
                typeof(Control).GetMethod("OnEnter", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(box, new object[] { EventArgs.Empty });
                Assert.Equal("Gold", box.Text);
                form.Hide();
            }
        }

        // The main window loads a customer's list period and lets ValidateForm decide OK: a
        // start after the end is refused, an open bound is not compared.
        [Fact]
        public void ListPeriodRefusesStartAfterEnd()
        {
            using (var form = new global::Ekonomi.CustomerListToFromDate())
            {
                form.Show();
                form.checkBoxDateFrom.Checked = true;
                form.checkBoxDateTo.Checked = true;
                form.dateTimePickerDateFrom.Value = new DateTime(2026, 5, 2);
                form.dateTimePickerDateTo.Value = new DateTime(2026, 5, 1);
                form.ValidateForm();
                Assert.False(form.buttonOK.Enabled);
                form.checkBoxDateTo.Checked = false;
                form.ValidateForm();
                Assert.True(form.buttonOK.Enabled);
                Assert.False(form.dateTimePickerDateTo.Enabled);
                form.Hide();
            }
        }

        // Answering the follow-up question: Show tells the main window to open the notes,
        // Close does not; both hide the question.
        [Fact]
        public void FollowUpQuestionHandsOnTheAnswer()
        {
            using (var form = new global::Ekonomi.NoteFollowUpQuery())
            {
                form.Show();
                ((Button)form.Controls.Find("buttonShow", true)[0]).PerformClick();
                Assert.True(form.show);
                Assert.False(form.Visible);
                form.Show();
                Assert.False(form.show);
                ((Button)form.Controls.Find("buttonClose", true)[0]).PerformClick();
                Assert.False(form.show);
                Assert.False(form.Visible);
            }
        }
    }
}
