using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.ExportLists
{
    /// <summary>
    /// The list export writes the fields ticked in the export form, in the order of their column
    /// numbers. The export menu is hidden without a licence; its item is clicked behind the check.
    /// </summary>
    public class ExportColumnTests
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        // City and customer number ticked, city then given column 1: the file holds those two
        // columns, city first, under the tick boxes' texts.
        [Fact]
        public void CustomerExportWritesTheTickedFieldsInTheirOrder()
        {
            using (var window = MainWindow.Start())
            {
                window.Seed("Company", "Active", true, "Name", "Firma");
                window.Seed("Customer", "Active", true, "CompanyID", window.Scalar("SELECT CompanyID FROM Company"), "CustomerNumber", 4711, "Name", "Kund", "City", "Lund", "Phone", "046-1");
                typeof(Ekonomi.Form1).GetMethod("CustomerListUpdate", Any, null, new[] { typeof(string) }, null).Invoke(window.Form, new object[] { "Customer.CustomerNumber = 4711" });
                var list = window.Find<ListView>("listViewCustomerList");
                typeof(Control).GetMethod("OnMouseDown", Any).Invoke(list, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0) });
                window.Click("ToolStripMenuItemListViewExport");
                var export = window.Form.ExportListCustomerForm;
                window.Activate(export);
                export.checkBoxCustomerNumber.Checked = true;
                export.checkBoxCity.Checked = true;
                export.comboBoxCity.SelectedIndex = export.comboBoxCity.Items.IndexOf("1");
                typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", Any).Invoke(export.comboBoxCity, new object[] { EventArgs.Empty });
                Assert.Equal("2", export.comboBoxCustomerNumber.Text);
                MainWindow.Control<Button>(export, "buttonOK").PerformClick();
                string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".skv");
                using (MainWindow.Choose(window.Find<SaveFileDialog>("saveFileDialog"), file))
                    window.Activate(window.Form);
                Assert.Equal(new[] { export.checkBoxCity.Text + ";" + export.checkBoxCustomerNumber.Text, "Lund;4711" }, File.ReadAllLines(file));
            }
        }
    }
}
