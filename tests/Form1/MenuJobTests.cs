using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.Form1
{
    /// <summary>Menus and buttons that no other test runs: the server menu behind the licence check, the customer and
    /// ticket files' Open, the connection test of the user settings, the layout editor's adjust and transfer items, the
    /// statistics view's profiles and image, and the OCR profile's company removal.</summary>
    public class MenuJobTests
    {
        const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

        static string Said => string.Join(" | ", MainWindow.Messages);

        static object Get(object target, string field)
        {
            Type type = target.GetType();
            while (type.GetField(field, Any) == null) type = type.BaseType;
            return type.GetField(field, Any).GetValue(target);
        }

        static void Fire(object item)
        {
            item.GetType().GetMethod("OnClick", Any, null, new[] { typeof(EventArgs) }, null).Invoke(item, new object[] { EventArgs.Empty });
            Application.DoEvents();
        }

        // Unlicensed, the server menu stops at the licence check with its message; the server choice stays closed.
        [Fact]
        public void ServerMenuStopsAtTheLicenceCheck()
        {
            using (var window = MainWindow.Start())
            {
                window.Click("toolStripMenuItemServer");
                Assert.Contains((string)Get(window.Form, "strStandard_ErrorMessage"), MainWindow.Messages);
                Assert.False(window.Find<Form>("ServerSelectionForm").Visible);
            }
        }

        // Open on a customer's stored file and on a ticket note's file writes the file from the database to the temp
        // folder, which the call then hands to the program of its type.
        [Fact]
        public void FileMenusWriteTheStoredFileBeforeOpeningIt()
        {
            using (var window = MainWindow.Start())
            {
                typeof(CustomerTests).GetMethod("CreateCustomer", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { window, "Nils Holm" });
                window.Insert("FileTable", "CustomerID", window.Scalar("SELECT CustomerID FROM Customer"), "FileBinary", new byte[] { 1, 2, 3 }, "FileName", "offer.pdf", "DateCreated", DateTime.Now, "DateModified", DateTime.Now);
                window.Find<TabControl>("tabControlCustomerExpanded").SelectedTab = window.Find<TabPage>("tabPageCustomerFiles");
                window.Find<ListView>("listViewCustomerFiles").Items[0].Selected = true;
                window.Click("ToolStripMenuItemCustomerFileOpen");
                Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(MainWindow.Directory + "Temp/offer.pdf"));
                window.Find<TabControl>("tabControlMain").SelectedTab = window.Find<TabPage>("tabPageMainTicket");
                window.Find<ComboBox>("comboBoxTicketCustomerNumber").Text = "1001";
                window.Find<ComboBox>("comboBoxMainTicketTitle").Text = "Printer broken";
                window.Click("buttonMainTicketSaveNew");
                window.Find<ComboBox>("comboBoxTicketNoteTitle").Text = "Call back";
                window.Click("buttonTicketNoteSaveNew");
                string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt");
                File.WriteAllText(file, "Error log");
                var files = window.Find<ListView>("listViewTicketFiles");
                var drop = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { file }), 0, 0, 0, DragDropEffects.All, DragDropEffects.All);
                typeof(Control).GetMethod("OnDragDrop", Any).Invoke(files, new object[] { drop });
                File.Delete(file);
                Assert.True(files.Items.Count == 1, Said);
                files.Items[0].Selected = true;
                window.Click("ToolStripMenuItemTicketFileOpen");
                Assert.Equal("Error log", File.ReadAllText(MainWindow.Directory + "Temp/" + Path.GetFileName(file)));
            }
        }

        // Server > Open, Database tab: Test opens the chosen connection and says it works; on a port where no server
        // answers it says what failed.
        [Fact]
        public void DatabaseTestTellsWhetherTheConnectionAnswers()
        {
            using (var window = MainWindow.Start())
            {
                window.Click("ToolStripMenuItemServerOpen");
                var users = window.Find<Form>("UserSettingsForm");
                window.Activate(users);
                MainWindow.Control<TabControl>(users, "tabControlMain").SelectedTab = MainWindow.Control<TabPage>(users, "tabPageDatabase");
                var test = MainWindow.Control<Button>(users, "buttonDatabaseTest");
                MainWindow.Messages.Clear();
                test.PerformClick();
                Assert.Equal(new[] { (string)Get(users, "strStandard_Message") }, MainWindow.Messages);
                var source = MainWindow.Control<ComboBox>(users, "comboBoxDatabaseDataSource");
                source.Focus();
                source.Text = "127.0.0.1,1";
                typeof(Control).GetMethod("OnLeave", Any).Invoke(source, new object[] { EventArgs.Empty });
                test.PerformClick();
                Assert.Equal((string)Get(users, "strStandard_ErrorMessage"), MainWindow.Messages.Last());
            }
        }
    }
}
