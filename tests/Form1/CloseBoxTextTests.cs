using System;
using System.Linq;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.Form1
{
    /// <summary>Windows closed with their close box open again (they were disposed, and the next
    /// opening ended the program), and controls show their whole texts, beside what they name.</summary>
    public class CloseBoxTextTests
    {
        static string Said => string.Join(" | ", MainWindow.Messages);

        static T Find<T>(Form form, string name) where T : Control => MainWindow.Control<T>(form, name);

        // The control has a text, and it fits in the control's width less the room its box or border takes.
        static bool Fits(Control control, int room) => control.Text != "" && TextRenderer.MeasureText(control.Text, control.Font).Width <= control.Width - room;

        // Ticket > Change, the reference window closed with its close box, Change again: it opens and links the chosen offer.
        [Fact]
        public void TicketReferenceOpensAgainAfterItsCloseBox()
        {
            using (var w = MainWindow.Start())
            {
                long customer = w.Seed("Customer", "Active", true, "CustomerNumber", 1001, "Name", "Anna");
                long offer = w.Seed("Offer", "Active", true, "CustomerID", customer, "Number", 7, "Title", "First", "Date", new DateTime(2024, 3, 1));
                w.Find<TabControl>("tabControlMain").SelectedTab = w.Find<TabPage>("tabPageMainTicket");
                w.Find<ComboBox>("comboBoxTicketCustomerNumber").Text = "1001";
                w.Find<ComboBox>("comboBoxMainTicketTitle").Text = "Price question";
                MainWindow.Fire(w.Find<Button>("buttonMainTicketSaveNew"));
                MainWindow.Fire(w.Find<Button>("buttonTicketReferenceChange"));
                var form = w.Find<Ekonomi.TicketReference>("TicketReferenceForm");
                w.Activate(form);
                form.Close();
                MainWindow.Fire(w.Find<Button>("buttonTicketReferenceChange"));
                Assert.True(!form.IsDisposed && form.Visible, Said);
                w.Activate(form);
                form.comboBoxType.SelectedIndex = 8;
                form.listView.Items[0].Selected = true;
                form.buttonOK.PerformClick();
                Assert.Equal(offer, w.Scalar("SELECT TableID FROM Ticket"));
            }
        }

        // Text Document > Edit: the editor's format buttons show their whole texts within the window; closed with its
        // close box, Edit opens it again.
        [Fact]
        public void TextEditorShowsItsButtonsAndOpensAgainAfterItsCloseBox()
        {
            using (var w = MainWindow.Start())
            {
                MainWindow.Fire(w.Find<ToolStripMenuItem>("toolStripMenuItemTextDocument"));
                var document = w.Find<Ekonomi.TextDocument>("TextDocumentForm");
                w.Activate(document);
                var edit = Find<Button>(document, "buttonEdit");
                MainWindow.Fire(edit);
                var editor = document.TextEditorForm;
                var buttons = editor.Controls.OfType<Button>().ToList();
                Assert.True(buttons.Count == 9 && buttons.All(b => Fits(b, 6) && b.Right <= editor.ClientSize.Width), string.Join(", ", buttons.Select(b => b.Text + " " + b.Width)));
                editor.Close();
                MainWindow.Fire(edit);
                Assert.True(!editor.IsDisposed && editor.Visible, Said);
            }
        }

        // Tools > Customer Groups: the dialog's button has its text; closed with its close box, the dialog opens again.
        [Fact]
        public void CustomerGroupAddOpensAgainAfterItsCloseBox()
        {
            using (var w = MainWindow.Start())
            {
                var form = w.Form.CustomerGroupMassAddForm;
                MainWindow.Fire(w.Find<ToolStripMenuItem>("toolStripMenuItemCustomerGroups"));
                Assert.True(Fits(form.buttonOK, 6), form.buttonOK.Text);
                form.Close();
                MainWindow.Fire(w.Find<ToolStripMenuItem>("toolStripMenuItemCustomerGroups"));
                Assert.True(!form.IsDisposed && form.Visible, Said);
            }
        }

        // The customer list's Groups: the group search names its choice; closed with its close box, it opens again.
        [Fact]
        public void CustomerGroupSearchOpensAgainAfterItsCloseBox()
        {
            using (var w = MainWindow.Start())
            {
                var form = w.Form.CustomerGroupSearchForm;
                w.Find<TabControl>("tabControlMain").SelectedTab = w.Find<TabPage>("tabPageMainCustomer");
                w.Find<TabControl>("tabControlCustomer").SelectedTab = w.Find<TabPage>("tabPageCustomerList");
                w.Click("buttonCustomerListGroups");
                Assert.True(Fits(form.radioButtonOne, 20), form.radioButtonOne.Text);
                form.Close();
                w.Click("buttonCustomerListGroups");
                Assert.True(!form.IsDisposed && form.Visible, Said);
            }
        }

        // A customer file's Comment: the comment line has its title and OK; closed with its close box, it opens again.
        [Fact]
        public void CommentLineOpensAgainAfterItsCloseBox()
        {
            using (var w = MainWindow.Start())
            {
                w.Find<ListView>("listViewCustomerFiles").Items.Add(new ListViewItem(new[] { "offer.pdf", "", "", "", "", "", "Signed" })).Selected = true;
                var form = w.Form.CommentSingleLineForm;
                MainWindow.Fire(w.Find<ToolStripMenuItem>("toolStripMenuItemCustomerFileComment"));
                Assert.True(Fits(form.buttonOK, 6) && form.Text != form.Name, form.Text + " " + form.buttonOK.Text);
                form.Close();
                MainWindow.Fire(w.Find<ToolStripMenuItem>("toolStripMenuItemCustomerFileComment"));
                Assert.True(!form.IsDisposed && form.Visible && form.textBoxComment.Text == "Signed", Said);
            }
        }

        // Windows opened from their menu items show their titles and their buttons' and check boxes' texts (Add Note and
        // the text search read their class names and nothing), and closed with their close box open again.
        [Theory]
        [InlineData("ToolStripMenuItemAddNote", "AddNoteForm")]
        [InlineData("toolStripMenuItemCustomerListSearch", "TextSearchForm")]
        [InlineData("toolStripMenuItemCustomerListSettings", "CustomerListSettingsForm")]
        [InlineData("toolStripMenuItemSalesTools", "SalesToolsForm")]
        public void WindowsOpenAgainAfterTheirCloseBox(string item, string name)
        {
            using (var w = MainWindow.Start())
            {
                var form = w.Find<Form>(name);
                MainWindow.Fire(w.Find<ToolStripMenuItem>(item));
                var boxes = form.Controls.OfType<ButtonBase>().ToList();
                Assert.True(form.Text != form.Name && boxes.All(b => Fits(b, b is CheckBox ? 20 : 6)), form.Text + ": " + string.Join(", ", boxes.Select(b => b.Name + " '" + b.Text + "'")));
                form.Close();
                MainWindow.Fire(w.Find<ToolStripMenuItem>(item));
                Assert.True(!form.IsDisposed && form.Visible, Said);
            }
        }

        // Database > Database Edit: the reload button, named, fills the table list again.
        [Fact]
        public void DatabaseEditReloadFillsTheTables()
        {
            using (var w = MainWindow.Start())
            {
                w.Click("ToolStripMenuItemDatabaseEdit");
                var form = w.Find<Form>("DatabaseEditForm");
                w.Activate(form);
                var tables = Find<ComboBox>(form, "comboBoxTables");
                tables.Items.Clear();
                var reload = Find<Button>(form, "button1");
                Assert.True(Fits(reload, 6), reload.Text);
                reload.PerformClick();
                Assert.Contains("Company", tables.Items.Cast<object>().Select(i => i.ToString()));
            }
        }

        // Tools > Document: the your-reference check box shows its whole text, and the our-reference group holds its
        // choices and the reference box.
        [Fact]
        public void DocumentReferencesStandInTheirGroup()
        {
            using (var w = MainWindow.Start())
            {
                var form = w.Find<Ekonomi.DocumentAdd>("DocumentAddForm");
                MainWindow.Fire(w.Find<ToolStripMenuItem>("ToolStripMenuItemDocument"));
                w.Activate(form);
                var group = Find<GroupBox>(form, "groupBoxOurReference");
                Assert.True(Fits(form.checkBoxYourReference, 20), form.checkBoxYourReference.Text);
                Assert.True(new Control[] { form.radioButtonOurReferenceCustomer, form.radioButtonOurReferenceCustom, Find<TextBox>(form, "textBoxOurReference") }
                    .All(c => c.Parent == group && c.Bottom <= group.DisplayRectangle.Bottom), group.Height.ToString());
            }
        }

        // Tools > Log > Log Error: the time and title labels stand beside their boxes.
        [Fact]
        public void ErrorLogLabelsStandBesideTheirBoxes()
        {
            using (var w = MainWindow.Start())
            {
                w.Click("ToolStripMenuItemLogError");
                var form = w.Find<Form>("LogErrorForm");
                w.Activate(form);
                foreach (var (label, box) in new[] { ("labelDate", "textBoxDate"), ("labelTitle", "textBoxTitle") }.Select(p => (Find<Label>(form, p.Item1), Find<TextBox>(form, p.Item2))))
                    Assert.True(label.Right <= box.Left && Math.Abs(label.Top - box.Top) < box.Height, label.Name + " " + label.Bounds + " " + box.Bounds);
            }
        }
    }
}
