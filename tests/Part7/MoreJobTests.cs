using System;
using System.Reflection;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.Part7
{
    public class MoreJobTests
    {
        static T Find<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true)[0];

        static void Raise(Control control, string method, EventArgs e) =>
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });

        static void Activate(ListView list, int index)
        {
            list.Items[index].Selected = true;
            typeof(ListView).GetMethod("OnItemActivate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { EventArgs.Empty });
        }

        // A name saved from the window its menu item opens is chosen in the list, renamed with
        // Save Changes and then deleted (the question answered Yes): the row stays, inactive.
        [Theory]
        [InlineData("ToolStripMenuItemSupplier", "SupplierForm", "Supplier", "listViewSupplier")]
        [InlineData("ToolStripMenuItemCampaign", "CampaignForm", "Campaign", "listViewCampaign")]
        [InlineData("ToolStripMenuItemCustomerGroup", "CustomerGroupForm", "CustomerGroup", "listViewCustomerGroup")]
        [InlineData("toolStripMenuItemCustomerTemplate", "CustomerTemplateForm", "CustomerTemplate", "listView")]
        public void NameIsRenamedAndDeleted(string menu, string field, string table, string listName)
        {
            using (var w = MainWindow.Start())
            {
                w.Click(menu);
                var form = w.Find<Form>(field);
                w.Activate(form);
                var name = Find<TextBox>(form, "textBoxName");
                name.Focus();
                name.Text = "Alfa";
                Find<Button>(form, "buttonSaveNew").PerformClick();
                var list = Find<ListView>(form, listName);
                Activate(list, 0);
                name.Focus();
                name.Text = "Beta";
                Find<Button>(form, "buttonSaveChanges").PerformClick();
                Assert.True("Beta".Equals(w.Scalar("SELECT Name FROM " + table)), string.Join(" | ", MainWindow.Messages));
                Activate(list, 0);
                w.Answer = DialogResult.Yes;
                Find<Button>(form, "buttonDelete").PerformClick();
                Assert.True(Equals(false, w.Scalar("SELECT Active FROM " + table)), string.Join(" | ", MainWindow.Messages));
                Assert.Empty(list.Items);
            }
        }
    }
}
