/*
 * Saves a bill exception rule from one BillException form and reads it back with a second form
 * over the same directory. Private setup and load methods are called by reflection through Call,
 * which returns the method's result, or null for a void method.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Ekonomi;
using Xunit;

namespace Tests.BillsAndPayments
{
    public class BillExceptionTests
    {
        static object Call(Form form, string method) =>
            typeof(BillException).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);

        [Fact]
        public void OkSavesTheRulesAndTheNextOpeningReadsThemBack()
        {
            // A unique temporary directory keeps runs apart, and the trailing slash makes dir +
            // "Form" a folder inside it, created before either form opens.
            string dir = Path.Combine(Path.GetTempPath(), "billexception" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(dir + "Form");
            using (var form = new BillException { mainDirectory = dir })
            {
                form.Show();
                Application.DoEvents();
                Call(form, "SetExceptionDefaulValues");
                Call(form, "UpdateBillException");
                // Focus moves into each box before its text is set and away afterwards, as a
                // user's typing would.
                form.textBoxName.Focus();
                form.textBoxName.Text = "Rule A";
                form.textBoxNumber.Focus();
                form.textBoxNumber.Text = "1001";
                form.textBoxName.Focus();
                form.buttonOK.PerformClick();
                Assert.False(form.Visible);
            }
            using (var form = new BillException { mainDirectory = dir })
            {
                form.Show();
                Application.DoEvents();
                // The second form must find what the first one saved, and UpdateForm then copies
                // those values into the text boxes.
                Assert.True((bool)Call(form, "LoadBillException"));
                Call(form, "UpdateForm");
                Assert.Equal("Rule A", form.textBoxName.Text);
                Assert.Equal("1001", form.textBoxNumber.Text);
                form.Hide();
            }
            Directory.Delete(dir, true);
        }
    }
}
