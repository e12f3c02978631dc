using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.ExportLists
{
    /// <summary>
    /// The list export's choices: the export form's delimiter, file type and quoting shape the
    /// file the main window writes. The export menu is hidden without a licence; its handler is
    /// called behind the check.
    /// </summary>
    public class ExportFormatTests
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        /// <summary>A payment listed by the payment search, exported from the list's context menu with the
        /// export form's combos chosen as a user does; the save dialog answered with file; the file's lines.</summary>
        static string[] Export(int dataType, int textType, string file, out string filter)
        {
            using (var window = MainWindow.Start())
            {
                window.Seed("Payment", "Active", true, "BillID", -1, "Reference", "0471", "Amount", 12.5, "Currency", "SEK", "Finalised", false, "PaymentDate", new DateTime(2026, 3, 1));
                typeof(Ekonomi.Form1).GetMethod("PaymentListUpdate", Any).Invoke(window.Form, new object[] { "" });
                var list = window.Find<ListView>("listViewPayment");
                typeof(Control).GetMethod("OnMouseDown", Any).Invoke(list, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0) });
                typeof(Ekonomi.Form1).GetMethod("exporteraToolStripMenuItem_Click", Any).Invoke(window.Form, new object[] { window.Form, EventArgs.Empty });
                var export = window.Find<Form>("ExportListPaymentForm");
                window.Activate(export);
                Choose(MainWindow.Control<ComboBox>(export, "comboBoxDataType"), dataType);
                Choose(MainWindow.Control<ComboBox>(export, "comboBoxTextType"), textType);
                MainWindow.Control<Button>(export, "buttonOK").PerformClick();
                var save = window.Find<SaveFileDialog>("saveFileDialog");
                using (MainWindow.Choose(save, file))
                    window.Activate(window.Form);
                filter = save.Filter;
                return File.Exists(file) ? File.ReadAllLines(file) : new string[0];
            }
        }

        static void Choose(ComboBox box, int index)
        {
            box.SelectedIndex = index;
            typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", Any).Invoke(box, new object[] { EventArgs.Empty });
        }

        // Tab delimited (which picks TSV) and all text: every cell quoted, tabs between them.
        [Fact]
        public void ExportWritesTheFormsDelimiterFileTypeAndQuoting()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".tsv");
            string[] lines = Export(2, 2, file, out string filter);
            Assert.StartsWith("TSV|*.tsv", filter);
            Assert.Equal(2, lines.Length);
            Assert.Contains("\t\"0471\"\t", lines[1]);
            Assert.DoesNotContain(";", lines[1]);
            Assert.All(lines[1].Split('\t'), cell => Assert.Matches("^\".*\"$", cell));
        }

        // Colon delimited and numbers starting with 0: only the reference 0471 is quoted, not the
        // payment's number, amount or date.
        [Fact]
        public void NumberStartingWithZeroQuotesOnlyThoseCells()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".csv");
            string[] lines = Export(1, 1, file, out string filter);
            Assert.StartsWith("CSV|*.csv", filter);
            Assert.Equal(2, lines.Length);
            Assert.StartsWith("1:", lines[1]);
            Assert.Contains(":\"0471\":", lines[1]);
            Assert.Equal(2, lines[1].Split('"').Length - 1);
        }
    }
}
