using System;
using System.Drawing.Printing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.Form1
{
    /// <summary>
    /// Printing and list export from the main window: each dialog opened by Form1's menu or button,
    /// then run up to the print document (a preview controller stands in for the printer Mono lacks
    /// here) or the written file.
    /// </summary>
    public class PrintExportTests
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, Any).Invoke(target, args);
        }

        static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, Any).GetValue(target);
        }

        static Form Open(MainWindow window, string menu, string form)
        {
            int shown = MainWindow.Messages.Count;
            window.Click(menu);
            var dialog = window.Find<Form>(form);
            Assert.True(dialog.Visible);
            window.Activate(dialog);
            Assert.Equal("", string.Join(" | ", MainWindow.Messages.GetRange(shown, MainWindow.Messages.Count - shown)));
            return dialog;
        }

        // The context menu's export of the order list behind the licence check: the export dialog's
        // OK, then the main window's return writes the list to the file chosen in the save dialog.
        [Fact]
        public void ListExportWritesTheListToTheChosenFile()
        {
            using (var window = MainWindow.Start())
            {
                var list = window.Find<ListView>("listViewOrderAgreement");
                list.Items.Add(new ListViewItem(new[] { "A-17", "Kund" }));
                Call(window.Form, "listViewOrderAgreement_MouseDown", list, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
                Call(window.Form, "exporteraToolStripMenuItem_Click", window.Form, EventArgs.Empty);
                var export = window.Find<Form>("ExportListOrderAgreementForm");
                Assert.True(export.Visible);
                window.Activate(export);
                ((Button)export.Controls.Find("buttonOK", true)[0]).PerformClick();
                Assert.False(export.Visible);
                string file = Path.GetTempFileName();
                var save = window.Find<SaveFileDialog>("saveFileDialog");
                var answer = new Timer { Interval = 300 };
                answer.Tick += (s, e) =>
                {
                    var dialog = Field<Form>(save, "form");
                    if (dialog == null || !dialog.Visible) return;
                    answer.Stop();
                    Field<ComboBox>(save, "fileNameComboBox").Text = file;
                    Call(save, "OnClickOpenSaveButton", save, EventArgs.Empty);
                };
                answer.Start();
                window.Activate(window.Form);
                answer.Stop();
                Assert.Contains("A-17;Kund", File.ReadAllText(file));
            }
        }

        // Printer: the template designer opens, and its document prints a page.
        [Fact]
        public void PrinterMenuOpensTheTemplateDesignerThatPrints()
        {
            using (var window = MainWindow.Start())
            {
                var print = Open(window, "toolStripMenuItemPrinter", "PrintForm");
                var document = Field<PrintDocument>(print, "printDocument");
                var preview = new PreviewPrintController();
                document.PrintController = preview;
                document.Print();
                Assert.NotEmpty(preview.GetPreviewPageInfo());
            }
        }

        // Print label profiles open from the printer menu.
        [Fact]
        public void PrintLabelMenuOpensTheLabelProfiles()
        {
            using (var window = MainWindow.Start())
            {
                Open(window, "toolStripMenuItemPrintLabel", "PrintLabelForm");
            }
        }

        // Customer labels open from the printer menu with the customer search's selection.
        [Fact]
        public void PrintCustomerLabelsMenuOpensTheLabels()
        {
            using (var window = MainWindow.Start())
            {
                Open(window, "toolStripMenuItemPrintCustomerLabels", "PrintCustomerLabelsForm");
            }
        }

        // The bill's print button opens bill printing.
        [Fact]
        public void BillPrintButtonOpensBillPrinting()
        {
            using (var window = MainWindow.Start())
            {
                Open(window, "buttonBillPrint", "PrintBillForm");
            }
        }
    }
}
