using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.Form1
{
    // The dialogs whose designer this project wrote, opened from the maximized main window by their
    // menu item (raised behind the licence check that hides some of them) and activated: every input,
    // button and list that their jobs use lies inside the window, in front of the other controls,
    // and a click in its middle or at a corner lands on it.
    public class DialogControlsReachTests
    {
        // The inputs, buttons and lists whose middle or a corner is taken by another control in front.
        static List<string> MiddleMissed(Form form)
        {
            IEnumerable<Control> own(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(own(x)));
            Control hit(Control parent, System.Drawing.Point p)
            {
                Control child = parent.GetChildAtPoint(p);
                return child == null ? parent : hit(child, child.PointToClient(parent.PointToScreen(p)));
            }
            return own(form).Where(c => c.Visible && (c is TextBoxBase || c is ComboBox || c is ButtonBase || c is DateTimePicker || c is ListView))
                .Where(c => new[] { (2, 2), (c.Width / 2, c.Height / 2), (c.Width - 3, c.Height - 3) }
                    .Any(p => hit(form, form.PointToClient(c.PointToScreen(new System.Drawing.Point(p.Item1, p.Item2)))) != c))
                .Select(c => c.Name).ToList();
        }

        [Theory]
        [InlineData("toolStripMenuItemVerificationYear", "VerificationYearForm")]
        [InlineData("ToolStripMenuItemVerificationTemplate", "VerificationTemplateForm")]
        [InlineData("toolStripMenuItemVerify", "VerificationForm")]
        [InlineData("ToolStripMenuItemCustomerTransaction", "CustomerTransactionForm")]
        [InlineData("ToolStripMenuItemTableNoteFollowUp", "NoteFollowUpForm")]
        [InlineData("buttonCustomerSearchCustomer", "CustomerSearchForm")]
        [InlineData("buttonCustomerNote", "NoteForm")]
        [InlineData("buttonCustomerGroupAdd", "CustomerGroupAddForm")]
        [InlineData("toolStripMenuItemTicketTitle", "TicketTitleForm")]
        [InlineData("toolStripMenuItemSaleColor", "ColorCodeForm")]
        [InlineData("ToolStripMenuItemCustomerGroup", "CustomerGroupForm")]
        [InlineData("buttonAgreementTemplate", "DocumentTemplateForm", "DocumentTemplate")]
        public void DialogShowsEveryControlWithinReach(string item, string field, string table = null)
        {
            using (var window = MainWindow.Start())
            {
                window.Maximize();
                // The customer tab's buttons act on a loaded customer; a template picker opens on a table with a row.
                if (item.StartsWith("buttonCustomer")) CustomerTests.CreateCustomer(window, "Nils Holm");
                if (table != null) window.Seed(table, "Active", true);
                MainWindow.Fire(window.Find<object>(item));
                var form = window.Find<Form>(field);
                window.Activate(form);
                Assert.True(form.Visible, string.Join(" | ", MainWindow.Messages));
                Assert.Empty(MainWindow.Unreachable(form));
                Assert.Empty(MiddleMissed(form));
            }
        }
    }
}
