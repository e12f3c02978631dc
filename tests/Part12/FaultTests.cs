using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.Part12
{
    /// <summary>
    /// Faults found in the printing part's jobs, each run from the main window.
    /// </summary>
    public class FaultTests
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, Any, null, Array.ConvertAll(args, a => a.GetType()), null).Invoke(target, args);
        }

        /// <summary>The user leaves the box, as a click elsewhere does.</summary>
        static void Leave(Control control)
        {
            typeof(Control).GetMethod("OnLeave", Any).Invoke(control, new object[] { EventArgs.Empty });
        }

        // The layout editor's document titles of customer, agreement and cancel documents are kept in
        // the template, as the bill titles are.
        [Fact]
        public void EditorSavesTheTitlesOfCustomerAgreementAndCancelDocuments()
        {
            using (var window = MainWindow.Start())
            {
                window.Click("toolStripMenuItemPrinter");
                var print = window.Find<Form>("PrintForm");
                window.Activate(print);
                var kinds = new[] { "Customer", "Agreement", "CancelConfirm" };
                foreach (string kind in kinds)
                {
                    var box = MainWindow.Control<TextBox>(print, "textBoxDocumentTitle" + kind);
                    box.Text = kind + " title";
                    Leave(box);
                }
                string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".eet");
                Call(print, "SaveTemplate", file);
                Assert.True((bool)Call(print, "LoadTemplate", file));
                Call(print, "UpdateDocumentProperties");
                foreach (string kind in kinds)
                {
                    Assert.Equal(kind + " title", MainWindow.Control<TextBox>(print, "textBoxDocumentTitle" + kind).Text);
                }
                File.Delete(file);
            }
        }
    }
}
