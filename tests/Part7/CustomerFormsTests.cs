using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace Tests.Part7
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
    }
}
