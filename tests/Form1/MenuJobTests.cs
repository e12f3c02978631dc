using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Tests.Support;
using Xunit;

namespace Tests.Form1
{
    /// <summary>Menus and buttons that no other test runs: the server menu behind the licence check, the customer and
    /// ticket files' Open, the connection test of the user settings, the layout editor's adjust and transfer items, and
    /// the statistics view's profiles and image.</summary>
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
                CustomerTests.CreateCustomer(window, "Nils Holm");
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

        // Server > Open, Database tab: Test on a data source where no server answers says what failed; the data source
        // typed back, it opens the connection and says it works.
        [Fact]
        public void DatabaseTestTellsWhetherTheConnectionAnswers()
        {
            using (var window = MainWindow.Start())
            {
                window.Click("ToolStripMenuItemServerOpen");
                var users = window.Find<Form>("UserSettingsForm");
                window.Activate(users);
                MainWindow.Control<TabControl>(users, "tabControlMain").SelectedTab = MainWindow.Control<TabPage>(users, "tabPageDatabase");
                var source = MainWindow.Control<ComboBox>(users, "comboBoxDatabaseDataSource");
                string server = source.Text;
                foreach (var text in new[] { "127.0.0.1,1", server })
                {
                    source.Text = text;
                    typeof(Control).GetMethod("OnLeave", Any).Invoke(source, new object[] { EventArgs.Empty });
                    MainWindow.Messages.Clear();
                    MainWindow.Control<Button>(users, "buttonDatabaseTest").PerformClick();
                    Assert.Equal(new[] { (string)Get(users, text == server ? "strStandard_Message" : "strStandard_ErrorMessage") }, MainWindow.Messages);
                }
            }
        }

        // The statistics view's profile: 3D and the Fire palette saved to a file come back when it is opened after
        // Reset took them away; saved as the standard profile they are the look of the next view filled; Save image
        // writes the chart.
        [Fact]
        public void StatisticsProfileIsSavedResetAndOpenedBack()
        {
            using (var window = MainWindow.Start())
            {
                MainWindow.Fire(window.Find<ToolStripItem>("ToolStripMenuItemStatisticsDocuments"));
                var form = window.Find<Ekonomi.StatisticsData>("StatisticsDataForm");
                window.Activate(form);
                MainWindow.Control<Button>(form, "buttonProfileNew").PerformClick();
                MainWindow.Control<Button>(form, "buttonCollectionNew").PerformClick();
                MainWindow.Control<Button>(form, "buttonCollectData").PerformClick();
                Application.DoEvents();
                var view = form.StatisticsTableViewForm[0];
                Func<string, ToolStripMenuItem> item = name => (ToolStripMenuItem)Get(view, name);
                MainWindow.Fire(item("ToolStripMenuItem3D"));
                MainWindow.Fire(item("ToolStripMenuItemPaletteFire"));
                string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".eep");
                using (MainWindow.Choose((FileDialog)Get(view, "saveFileDialog"), file))
                    MainWindow.Fire(item("toolStripMenuItemSaveProfile"));
                Assert.True(File.Exists(file), Said);
                MainWindow.Fire(item("ToolStripMenuItemResetProfile"));
                Assert.False(view.chart.ChartAreas[0].Area3DStyle.Enable3D);
                Assert.Equal(ChartColorPalette.BrightPastel, view.chart.Palette);
                using (MainWindow.Choose((FileDialog)Get(view, "openFileDialog"), file))
                    MainWindow.Fire(item("toolStripMenuItemOpenProfile"));
                Assert.True(view.chart.ChartAreas[0].Area3DStyle.Enable3D, Said);
                Assert.Equal(ChartColorPalette.Fire, view.chart.Palette);
                MainWindow.Messages.Clear();
                MainWindow.Fire(item("toolStripMenuItemSaveStandardProfile"));
                Assert.Equal(new[] { (string)Get(view, "strStandard_Message") }, MainWindow.Messages);
                MainWindow.Control<Button>(form, "buttonCollectData").PerformClick();
                Application.DoEvents();
                Assert.True(form.StatisticsTableViewForm[1].Visible, Said);
                Assert.Equal(ChartColorPalette.Fire, form.StatisticsTableViewForm[1].chart.Palette);
                string image = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".bmp");
                using (MainWindow.Choose((FileDialog)Get(view, "saveFileDialog"), image))
                    MainWindow.Fire(item("ToolStripMenuItemSaveImage"));
                using (var bitmap = new System.Drawing.Bitmap(image))
                    Assert.Equal(view.chart.Width, bitmap.Width);
            }
        }

        // The layout editor's object menu: Adjust Y and Adjust height take the clicked object's values; the post tab's
        // Transfer values copies the chosen document post's page values to the other post.
        [Fact]
        public void PrintAdjustsYAndHeightAndTransfersPostValues()
        {
            Func<string, object[], object> printing = (name, args) => typeof(Printing.EditorAndExportDialogTests).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args);
            using (var window = MainWindow.Start())
            {
                var print = (Form)printing("OpenPrint", new object[] { window });
                printing("Place", new object[] { print, "buttonRectangle", 100, 100 });
                printing("Place", new object[] { print, "buttonLineHorizontal", 300, 400 });
                object first = printing("PrintObject", new object[] { print, 0 }), second = printing("PrintObject", new object[] { print, 1 });
                var panel = MainWindow.Control<Panel>(print, "panelGraphics");
                foreach (var adjust in new[] { "Y", "Height" })
                {
                    MainWindow.Fire(Get(print, "toolStripMenuItemAdjust" + adjust));
                    print.GetType().GetMethod("panelGraphics_MouseMove", Any).Invoke(print, new object[] { panel, new MouseEventArgs(MouseButtons.None, 0, 110, 110, 0) });
                    print.GetType().GetMethod("panelGraphics_MouseDown", Any).Invoke(print, new object[] { panel, new MouseEventArgs(MouseButtons.Left, 1, 110, 110, 0) });
                    Assert.Equal(Get(first, adjust), Get(second, adjust));
                }
                foreach (var x in new[] { 100, 300 })
                {
                    printing("Place", new object[] { print, "buttonAdd", x, 600 });
                    printing("ChooseType", new object[] { print, 30 });
                }
                var nextY = MainWindow.Control<MaskedTextBox>(print, "maskedTextBoxNextPageY");
                nextY.Text = "40";
                print.GetType().GetMethod("maskedTextBoxNextPageY_Leave", Any).Invoke(print, new object[] { nextY, EventArgs.Empty });
                printing("Click", new object[] { print, "buttonTransferValues" });
                Assert.Equal((short)40, Get(printing("PrintObject", new object[] { print, 2 }), "NextPageY"));
            }
        }
        // Language, answered Yes: the main window runs the language program from its own folder with the current
        // language and the program's path (EE.exe in that folder, as the code names the program), and closes.
        [Fact]
        public void LanguageMenuRestartsThroughTheLanguageProgram()
        {
            using (var window = MainWindow.Start())
            {
                window.Answer = DialogResult.Yes;
                window.Click("toolStripMenuItemLanguage");
                string[] started = null;
                for (var until = DateTime.Now.AddSeconds(20); started == null && DateTime.Now < until; System.Threading.Thread.Sleep(100))
                    foreach (string process in Directory.GetDirectories("/proc"))
                    {
                        string[] arguments;
                        try { arguments = File.ReadAllText(process + "/cmdline").Split('\0'); } catch (Exception) { continue; }
                        if (!arguments.Any(a => a.EndsWith("EElanguage.exe"))) continue;
                        started = arguments;
                        System.Diagnostics.Process.GetProcessById(int.Parse(Path.GetFileName(process))).Kill();
                    }
                Assert.NotNull(started);
                string program = started.First(a => a.EndsWith("EElanguage.exe"));
                Assert.Equal(Path.GetFullPath(MainWindow.Directory + "EElanguage.exe"), Path.GetFullPath(program));
                Assert.Equal(new[] { "se", Path.GetFullPath(MainWindow.Directory + "EE.exe") }, started.SkipWhile(a => a != program).Skip(1).Take(2).Select((a, k) => k == 0 ? a : Path.GetFullPath(a)));
                Assert.False(window.Form.Visible, Said);
            }
        }
    }
}
