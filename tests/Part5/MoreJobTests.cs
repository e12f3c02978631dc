using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.Part5
{
    /// <summary>
    /// The settings forms' buttons that the other tests leave: users copied and deleted, backup plans,
    /// colour codes, list colours and paper formats, each from the main window's menus.
    /// </summary>
    public class MoreJobTests
    {
        static T Control<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true)[0];

        static void Raise(Control control, string method)
        {
            control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(EventArgs) }, null).Invoke(control, new object[] { EventArgs.Empty });
            Application.DoEvents();
        }

        static void Type(Form form, string name, string text)
        {
            var box = Control<Control>(form, name);
            box.Text = text;
            Raise(box, "OnLeave");
        }

        static void Click(Form form, string name)
        {
            Control<Button>(form, name).PerformClick();
            Application.DoEvents();
        }

        // Server > Open: a new user is copied, the copy deleted, a backup plan added; OK saves them all.
        [Fact]
        public void UserCopyDeleteAndBackupPlanAreSaved()
        {
            using (var window = MainWindow.Start())
            {
                window.Click("ToolStripMenuItemServerOpen");
                var users = window.Find<Form>("UserSettingsForm");
                window.Activate(users);
                Click(users, "buttonNew");
                Type(users, "textBoxUserName", "eva");
                Click(users, "buttonCopy");
                Assert.Contains(Control<ListView>(users, "listViewUser").Items.Cast<ListViewItem>(), i => i.Text == "Kopia av eva");
                Click(users, "buttonDelete");
                Control<TabControl>(users, "tabControlMain").SelectedTab = Control<TabPage>(users, "tabPageBackup");
                Click(users, "buttonBackupNew");
                Type(users, "textBoxBackupName", "Weekly");
                var added = Control<ListView>(users, "listViewBackupUserAdded");
                added.Items.Cast<ListViewItem>().Single(i => i.Text == "admin").Selected = true;
                Click(users, "buttonBackupUserRemove");
                Assert.Contains(Control<ListView>(users, "listViewBackupUserRemoved").Items.Cast<ListViewItem>(), i => i.Text == "admin");
                Assert.Equal(2, Control<ListView>(users, "listViewBackup").Items.Count);
                Click(users, "buttonOK");
                string file = File.ReadAllText(MainWindow.Directory + "Server/Users.bin");
                Assert.True(file.Contains("eva") && !file.Contains("Kopia av") && file.Contains("Weekly"), string.Join(" | ", MainWindow.Messages));
            }
        }
    }
}
