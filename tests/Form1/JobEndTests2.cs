using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.Form1
{
    /// <summary>Jobs of the main window that ended wrong (issue 26, items 7 to 11): a new company, bill printing's
    /// company, the verification export's company, the customer group dialogs and the database editor's grid.</summary>
    public class JobEndTests2
    {
        static string Said => string.Join(" | ", MainWindow.Messages);

        static T Find<T>(Form form, string name) where T : Control => MainWindow.Control<T>(form, name);

        // After New the new company shows none of the company shown before, and a field typed before the close box is saved.
        [Fact]
        public void NewCompanyIsEmptyAndItsFieldIsSavedOnClose()
        {
            using (var w = MainWindow.Start())
            {
                w.Seed("Company", "Active", true, "Name", "Alfa", "Phone", "111-1111", "VatNumber", "SE111");
                w.Click("ToolStripMenuItemCompany");
                var form = w.Find<Form>("CompanyForm");
                w.Activate(form);
                var companies = Find<ListView>(form, "listViewCompany");
                companies.Items[0].Selected = true;
                typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(companies, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
                Find<Button>(form, "buttonNew").PerformClick();
                Assert.Equal("", Find<TextBox>(form, "textBoxPhone").Text + Find<TextBox>(form, "textBoxVatNumber").Text);
                var vat = Find<TextBox>(form, "textBoxVatNumber");
                vat.Focus();
                vat.Text = "SE222";
                form.Close();
                Assert.True("SE222".Equals(w.Scalar("SELECT VatNumber FROM Company WHERE Name = '--Ny--'")), Said);
            }
        }
    }
}
