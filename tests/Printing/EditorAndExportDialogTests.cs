using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.Printing
{
    /// <summary>
    /// The layout editor's sub-dialogs (document posts, text editor, barcode) from the printer menu of
    /// the main window, and the export dialogs' choices and cancel.
    /// </summary>
    public class EditorAndExportDialogTests
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, Any).Invoke(target, args);
        }

        static object Get(object target, string field)
        {
            Type type = target.GetType();
            while (type.GetField(field, Any) == null) type = type.BaseType;
            return type.GetField(field, Any).GetValue(target);
        }

        /// <summary>Raises a control's protected event method (OnLeave, OnSelectionChangeCommitted), as the user's action does.</summary>
        static void Raise(Control control, string method)
        {
            control.GetType().GetMethod(method, Any).Invoke(control, new object[] { EventArgs.Empty });
        }

        /// <summary>The layout editor opened by the printer menu, on an A4 page of the settings.</summary>
        static Form OpenPrint(MainWindow window)
        {
            string settings = MainWindow.Directory + "BIN/EEset.bin";
            var values = new List<string>();
            using (var reader = new BinaryReader(File.OpenRead(settings)))
                while (reader.BaseStream.Position < reader.BaseStream.Length) values.Add(reader.ReadString());
            values.RemoveRange(1, 2);
            values.InsertRange(1, new[] { "1", "38", "21", "30", "A4" });
            using (var writer = new BinaryWriter(File.Create(settings)))
                values.ForEach(writer.Write);
            window.Click("toolStripMenuItemPrinter");
            var print = window.Find<Form>("PrintForm");
            window.Activate(print);
            return print;
        }

        /// <summary>Clicks a tool button, then the page at (x, y), as the user places an object.</summary>
        static void Place(Form print, string button, int x, int y)
        {
            MainWindow.Control<Button>(print, button).PerformClick();
            Call(print, "panelGraphics_MouseDown", MainWindow.Control<Panel>(print, "panelGraphics"), new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
        }

        /// <summary>Clicks a button of the editor, on the tab that shows it.</summary>
        static void Click(Form print, string name)
        {
            var button = MainWindow.Control<Button>(print, name);
            for (Control c = button; c != null; c = c.Parent)
                if (c is TabPage page) ((TabControl)page.Parent).SelectedTab = page;
            button.PerformClick();
        }

        static object PrintObject(Form print, int index)
        {
            return ((Array)Get(print, "printObject")).GetValue(index);
        }

        /// <summary>Chooses the object type of the selected object by its list entry, as the user does.</summary>
        static void ChooseType(Form print, int type)
        {
            var names = (string[])Get(print, "stringTextType");
            MethodInfo convert = print.GetType().GetMethod("ConvertToTextType", Any);
            int index = Enumerable.Range(0, names.Length).First(i => Convert.ToInt32(convert.Invoke(print, new object[] { (short)i })) == type);
            var combo = MainWindow.Control<ComboBox>(print, "comboBoxSelectObjectType");
            combo.Text = names[index];
            Raise(combo, "OnSelectionChangeCommitted");
        }

        // Document posts: without one the automatic post button only tells so; with one it proposes the
        // row spacing from the post's height; Select stores the dialog's values in the post, Select all in every post;
        // Auto index numbers the posts from the top.
        [Fact]
        public void AutoPostProposesSpacingAndSelectStoresIt()
        {
            using (var window = MainWindow.Start())
            {
                var print = OpenPrint(window);
                Place(print, "buttonAdd", 100, 300);
                var post = (Form)Get(print, "PrintPostForm");
                int shown = MainWindow.Messages.Count;
                Click(print, "buttonAutoPost");
                for (int i = 0; i < 20 && MainWindow.Messages.Count == shown; i++) { System.Threading.Thread.Sleep(50); Application.DoEvents(); }
                Assert.False(post.Visible);
                Assert.True(MainWindow.Messages.Count > shown);
                ChooseType(print, 30);
                Click(print, "buttonAutoPost");
                Assert.True(post.Visible, string.Join(" | ", MainWindow.Messages));
                short height = (short)Get(PrintObject(print, 0), "Height");
                Assert.Equal((height + 4).ToString(), MainWindow.Control<TextBox>(post, "textBoxFirstPageY").Text);
                var nextY = MainWindow.Control<TextBox>(post, "textBoxNextPageY");
                nextY.Text = "40";
                MainWindow.Control<Button>(post, "buttonSelect").PerformClick();
                Assert.Equal((short)40, Get(PrintObject(print, 0), "NextPageY"));
                Assert.Equal("40", MainWindow.Control<MaskedTextBox>(print, "maskedTextBoxNextPageY").Text);
                Assert.False(post.Visible);
                // A second post: Select all copies the values to the other post too.
                Place(print, "buttonAdd", 300, 300);
                ChooseType(print, 30);
                Click(print, "buttonAutoPost");
                MainWindow.Control<TextBox>(post, "textBoxFirstPageMax").Text = "12";
                Raise(MainWindow.Control<TextBox>(post, "textBoxFirstPageMax"), "OnLeave");
                MainWindow.Control<Button>(post, "buttonSelectAll").PerformClick();
                Assert.Equal((short)12, Get(PrintObject(print, 1), "FirstPageMax"));
                Assert.Equal((short)12, Get(PrintObject(print, 0), "FirstPageMax"));
                Assert.False(post.Visible);
                // Auto index numbers the posts from the top: the second one, moved above the first, gets 1.
                var y = MainWindow.Control<MaskedTextBox>(print, "maskedTextBoxPositionY");
                y.Text = "200";
                Call(print, "maskedTextBoxPositionY_Leave", y, EventArgs.Empty);
                Click(print, "buttonAutoindex");
                Assert.Equal(new object[] { (short)2, (short)1 }, new[] { Get(PrintObject(print, 0), "TextIndex"), Get(PrintObject(print, 1), "TextIndex") });
            }
        }

        // Fewer pages: once confirmed, every object below the new last page goes, however many follow each other.
        [Fact]
        public void FewerPagesRemoveEveryObjectBelowTheLastPage()
        {
            using (var window = MainWindow.Start())
            {
                var print = OpenPrint(window);
                var pages = MainWindow.Control<ComboBox>(print, "comboBoxNumberPages");
                pages.Text = "2";
                Raise(pages, "OnSelectionChangeCommitted");
                int height = (int)Get(print, "intTemplateY");
                Place(print, "buttonRectangle", 100, 100);
                Place(print, "buttonRectangle", 100, height + 100);
                Place(print, "buttonRectangle", 100, height + 300);
                window.Answer = DialogResult.Yes;
                pages.Text = "1";
                Raise(pages, "OnSelectionChangeCommitted");
                Func<int> active = () => ((Array)Get(print, "printObject")).Cast<object>().Count(o => (bool)Call(o, "GetActive"));
                Assert.Equal(1, active());
                Assert.Equal((short)100, Get(PrintObject(print, 0), "Y"));
            }
        }

        // Text editor: the object's text opens in the editor, and OK puts the edited text back on the object.
        [Fact]
        public void TextEditorPutsTheEditedTextOnTheObject()
        {
            using (var window = MainWindow.Start())
            {
                var print = OpenPrint(window);
                Place(print, "buttonAdd", 100, 100);
                Click(print, "buttonText");
                var editor = (Form)Get(print, "PrintTextForm");
                Assert.True(editor.Visible);
                var box = MainWindow.Control<RichTextBox>(editor, "richTextBox");
                // Mono's rich text box gives the text back with the line ends of its RTF.
                Assert.Equal(((string)Get(PrintObject(print, 0), "Text")).TrimEnd(), box.Text.TrimEnd());
                box.Text = "Tack for ordern";
                MainWindow.Control<Button>(editor, "buttonOK").PerformClick();
                Assert.Equal("Tack for ordern", ((string)Get(PrintObject(print, 0), "Text")).TrimEnd());
                Assert.Equal("Tack for ordern", MainWindow.Control<RichTextBox>(print, "richTextBoxText").Text.TrimEnd());
                Assert.False(editor.Visible);
            }
        }

        // Barcode: a placed barcode opens its dialog; the text and type chosen there reach the object,
        // and the printed page shows its bars. A quarter turn swaps its width and height, a half turn back;
        // the object menu takes the barcode off and puts it back.
        [Fact]
        public void PlacedBarcodePrintsItsBars()
        {
            using (var window = MainWindow.Start())
            {
                var print = OpenPrint(window);
                Place(print, "buttonBarcode", 100, 100);
                var dialog = (Form)Get(print, "PrintBarcodeForm");
                Assert.True(dialog.Visible);
                var text = MainWindow.Control<TextBox>(dialog, "textBox");
                text.Text = "ABC-123";
                Raise(text, "OnLeave");
                var type = MainWindow.Control<ComboBox>(dialog, "comboBoxType");
                type.SelectedItem = "CODE128";
                Raise(type, "OnSelectionChangeCommitted");
                object barcode = PrintObject(print, 0);
                Assert.Equal("ABC-123", Get(barcode, "BarcodeText"));
                Assert.Equal("CODE128", Get(barcode, "BarcodeType").ToString());
                var page = new Bitmap(850, 1100);
                using (var g = Graphics.FromImage(page))
                {
                    g.Clear(Color.White);
                    var bounds = new Rectangle(0, 0, 850, 1100);
                    Call(print, "printDocument_PrintPage", Get(print, "printDocument"), new PrintPageEventArgs(g, bounds, bounds, new PageSettings()));
                }
                // The bars alternate dark and light along a line through the middle of the object.
                int changes = 0;
                for (int x = 100; x < 250; x++)
                    if ((page.GetPixel(x, 125).GetBrightness() < 0.5f) != (page.GetPixel(x + 1, 125).GetBrightness() < 0.5f)) changes++;
                Assert.True(changes > 10, "changes: " + changes);
                var rotation = MainWindow.Control<ComboBox>(dialog, "comboBoxRotation");
                rotation.Text = "90";
                Raise(rotation, "OnSelectionChangeCommitted");
                Assert.Equal(new[] { (short)50, (short)150 }, new[] { (short)Get(barcode, "Width"), (short)Get(barcode, "Height") });
                rotation.Text = "180";
                Raise(rotation, "OnSelectionChangeCommitted");
                Assert.Equal(new[] { (short)150, (short)50 }, new[] { (short)Get(barcode, "Width"), (short)Get(barcode, "Height") });
                dialog.Hide();
                ((ToolStripMenuItem)Get(print, "ToolStripMenuItemBarcodeDelete")).PerformClick();
                Assert.False((bool)Get(barcode, "Barcode"));
                ((ToolStripMenuItem)Get(print, "ToolStripMenuItemBarcodeEdit")).PerformClick();
                Assert.True((bool)Get(barcode, "Barcode"));
                Assert.True(dialog.Visible);
                Assert.Equal("ABC-123", Get(barcode, "BarcodeText"));
            }
        }

        // Adding to bill printing: the search lists the bills of the chosen status, All moves the found
        // bills to the print list, and a double click in the print list moves one back; the customer
        // search lists the chosen customer's bills.
        [Fact]
        public void PrintBillAddFindsTheBilledBillsAndMovesThem()
        {
            using (var window = MainWindow.Start())
            {
                window.Seed("Company", "Active", true, "Name", "Bolaget");
                window.Seed("Company", "Active", true, "Name", "Andra");
                window.Seed("Customer", "Active", true, "CompanyID", 1, "CustomerNumber", 7, "Name", "Kund");
                window.Seed("Bill", "Active", true, "BillNumber", 1001, "CustomerID", 1, "Billed", false);
                window.Seed("Bill", "Active", true, "BillNumber", 1002, "CustomerID", 1, "Billed", true);
                window.Seed("Bill", "Active", true, "BillNumber", 1003, "CustomerID", 1, "Billed", true);
                window.Seed("Customer", "Active", true, "CompanyID", 1, "CustomerNumber", 8, "Name", "Annan");
                window.Seed("Bill", "Active", true, "BillNumber", 2001, "CustomerID", 2, "Billed", true);
                window.Find<TabControl>("tabControlMain").SelectedTab = window.Find<TabPage>("tabPageMainBill");
                window.Find<TabControl>("tabControlBill").SelectedTab = window.Find<TabPage>("tabPageBill");
                window.Find<ListView>("listViewBill").Items.Add(new ListViewItem(new[] { "1001", "2024-01-01", "", "7", "Kund" }));
                Call(window.Form, "PrintBillForm_UpdateCompanyLists");
                var bills = window.Find<Form>("PrintBillForm");
                bills.VisibleChanged += (s, e) => { if (bills.Visible) window.Activate(bills); };
                window.Click("toolStripMenuItemPrintDocuments");
                // The user picks the company from the list.
                MainWindow.Control<ComboBox>(bills, "comboBoxCompany").Text = "Bolaget";
                Call(bills, "comboBoxCompany_DropDownClosed", bills, EventArgs.Empty);
                MainWindow.Control<Button>(bills, "buttonAdd").PerformClick();
                var add = (Form)Get(bills, "PrintBillAddForm");
                Assert.True(add.Visible, string.Join(" | ", MainWindow.Messages));
                window.Activate(add);
                MainWindow.Control<CheckBox>(add, "checkBoxBilled").Checked = true;
                MainWindow.Control<Button>(add, "buttonSearch").PerformClick();
                var found = MainWindow.Control<ListView>(add, "listViewSearch");
                Assert.Equal(new[] { "1002", "1003", "2001" }, found.Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(t => t));
                var printList = MainWindow.Control<ListView>(add, "listViewPrint");
                typeof(Control).GetMethod("OnMouseDown", Any).Invoke(found, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0) });
                Call(add, "ToolStripMenuItemAll_Click", add, EventArgs.Empty);
                Assert.Equal(3, printList.Items.Count);
                Assert.Empty(found.Items);
                printList.Items[0].Selected = true;
                Call(add, "listViewPrint_ItemActivate", printList, EventArgs.Empty);
                Assert.Equal(2, printList.Items.Count);
                Assert.Single(found.Items);
                // The customer search: the customer chosen there gives the search its bills.
                MainWindow.Control<Button>(add, "buttonSearchCustomer").PerformClick();
                var customers = (Form)Get(add, "CustomerSearchForm");
                Assert.True(customers.Visible);
                window.Activate(customers);
                MainWindow.Control<ComboBox>(customers, "comboBoxSearch").Text = "Annan";
                MainWindow.Control<Button>(customers, "buttonSearch").PerformClick();
                var result = MainWindow.Control<ListView>(customers, "listViewSearchResult");
                result.Items[0].Selected = true;
                Call(customers, "listViewSearchResult_ItemActivate", result, EventArgs.Empty);
                Assert.False(customers.Visible);
                window.Activate(add);
                Assert.Equal(new[] { "2001" }, found.Items.Cast<ListViewItem>().Select(i => i.Text));
            }
        }

        // Label profiles: a listed profile opens by a double click, Save changes stores its edited row,
        // and Delete, once confirmed, takes it off the list.
        [Fact]
        public void LabelProfileOpensSavesChangesAndIsDeleted()
        {
            using (var window = MainWindow.Start())
            {
                window.Seed("Company", "Active", true, "Name", "Firm");
                // A profile as the program saves it: a font on every row.
                var profile = new List<object> { "Active", true, "CompanyID", 1, "Name", "Adress", "RowVisible1", true, "RowText1", "%NAME%", "RowColorA1", 255 };
                for (int n = 1; n <= 10; n++) profile.AddRange(new object[] { "RowFont" + n, "Arial, 12pt" });
                window.Seed("PrintLabel", profile.ToArray());
                window.Click("toolStripMenuItemPrintLabel");
                var form = window.Find<Form>("PrintLabelForm");
                window.Activate(form);
                var list = MainWindow.Control<ListView>(form, "listViewPrintLabel");
                list.Items.Cast<ListViewItem>().Single(i => i.Text == "Adress").Selected = true;
                Call(form, "listViewPrintLabel_ItemActivate", list, EventArgs.Empty);
                Assert.Equal("Adress", MainWindow.Control<TextBox>(form, "textBoxName").Text);
                var row = MainWindow.Control<RichTextBox>(form, "richTextBoxRow1");
                Assert.Equal("%NAME%", row.Text);
                row.Focus();
                row.Text = "%CITY%";
                var save = MainWindow.Control<Button>(form, "buttonSaveChanges");
                Assert.True(save.Enabled);
                save.PerformClick();
                Assert.Equal("%CITY%", window.Scalar("SELECT RowText1 FROM PrintLabel WHERE Name = 'Adress'"));
                window.Answer = DialogResult.Yes;
                MainWindow.Control<Button>(form, "buttonDelete").PerformClick();
                Assert.Equal(false, window.Scalar("SELECT Active FROM PrintLabel WHERE Name = 'Adress'"));
                Assert.DoesNotContain(list.Items.Cast<ListViewItem>(), i => i.Text == "Adress");
            }
        }

        // The editor's object menu: Copy and Paste put a copy beside the object, Undo takes back a move,
        // and Delete's removal is taken back by Undo delete.
        [Fact]
        public void ObjectMenuCopiesUndoesAndRestoresADeletedObject()
        {
            using (var window = MainWindow.Start())
            {
                var print = OpenPrint(window);
                Place(print, "buttonRectangle", 100, 100);
                Func<string, ToolStripMenuItem> item = name => (ToolStripMenuItem)Get(print, name);
                item("toolStripMenuItemCopy").PerformClick();
                item("toolStripMenuItemPaste").PerformClick();
                object copy = PrintObject(print, 1);
                Assert.Equal(new object[] { (short)130, (short)130, true }, new[] { Get(copy, "X"), Get(copy, "Y"), Get(copy, "Rectangle") });
                var x = MainWindow.Control<MaskedTextBox>(print, "maskedTextBoxPositionX");
                x.Text = "250";
                Call(print, "maskedTextBoxPositionX_Leave", x, EventArgs.Empty);
                Assert.Equal((short)250, Get(PrintObject(print, 1), "X"));
                item("toolStripMenuItemUndo").PerformClick();
                Assert.Equal((short)130, Get(PrintObject(print, 1), "X"));
                Func<int> active = () => ((Array)Get(print, "printObject")).Cast<object>().Count(o => (bool)Call(o, "GetActive"));
                item("toolStripMenuItemDelete").PerformClick();
                Assert.Equal(1, active());
                item("toolStripMenuItemUndoDelete").PerformClick();
                Assert.Equal(2, active());
                Assert.Equal((short)130, Get(PrintObject(print, 1), "X"));
            }
        }

        // Templates from the editor's file menu: Save writes the template's file, New empties the page,
        // and the file gives the saved objects back, each on its page (front or back).
        [Fact]
        public void FileMenuSavesTheTemplateAndNewEmptiesThePage()
        {
            using (var window = MainWindow.Start())
            {
                var print = OpenPrint(window);
                Place(print, "buttonRectangle", 140, 90);
                // A line on the back page.
                MainWindow.Control<Button>(print, "buttonSecondPage").PerformClick();
                Place(print, "buttonLineHorizontal", 50, 60);
                MainWindow.Control<Button>(print, "buttonFirstPage").PerformClick();
                string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".eet");
                Func<string, ToolStripMenuItem> item = name => (ToolStripMenuItem)Get(print, name);
                // The template has its file (as one opened or saved before): Save writes it there.
                print.GetType().GetField("strCurrentFileName", Any).SetValue(print, file);
                item("toolStripMenuItemSaveTemplate").PerformClick();
                Assert.True(File.Exists(file), string.Join(" | ", MainWindow.Messages));
                item("toolStripMenuItemNew").PerformClick();
                Assert.False((bool)Call(PrintObject(print, 0), "GetActive"));
                // Mono's open dialog, answered from a test, refuses the file once other tests ran before (its
                // message boxes "Open"): the file is read as Open reads it once the dialog gives it.
                Assert.True((bool)print.GetType().GetMethod("LoadTemplate", Any, null, new[] { typeof(string) }, null).Invoke(print, new object[] { file }));
                Assert.True((bool)Call(PrintObject(print, 0), "GetActive"));
                Assert.Equal((short)140, Get(PrintObject(print, 0), "X"));
                Assert.True((bool)Get(PrintObject(print, 0), "Rectangle"));
                Assert.Equal(new object[] { false, true }, new[] { Get(PrintObject(print, 0), "SecondPage"), Get(PrintObject(print, 1), "SecondPage") });
            }
        }

        // The export dialogs' choices: a column given the number of another swaps with it, and Cancel
        // exports nothing but keeps the choices, which the dialog of the next start reads back.
        [Fact]
        public void ExportChoicesAreKeptOnCancelAndReadAtTheNextStart()
        {
            var failed = new List<string>();
            using (var window = MainWindow.Start())
            {
                foreach (string[] pair in new[] {
                    new[] { "listViewCustomerList", "ExportListCustomerForm" }, new[] { "listViewBill", "ExportListBillForm" },
                    new[] { "listViewBillRemind", "ExportListBillRemindForm" }, new[] { "listViewCreditBill", "ExportListCreditBillForm" },
                    new[] { "listViewPayment", "ExportListPaymentForm" },
                    new[] { "listViewDocument", "ExportListDocumentForm" }, new[] { "listViewOrderService", "ExportListOrderServiceForm" },
                    new[] { "listViewOrderFee", "ExportListOrderFeeForm" }, new[] { "listViewOffer", "ExportListOfferForm" },
                    new[] { "listViewTemplateAgreement", "ExportListTemplateAgreementForm" }, new[] { "listViewTemplateService", "ExportListTemplateServiceForm" },
                    new[] { "listViewTemplateFee", "ExportListTemplateFeeForm" }, new[] { "listViewStockTransaction", "ExportListStockForm" },
                    new[] { "listViewOrderAgreement", "ExportListOrderAgreementForm" } })
                {
                    try
                    {
                        string problem = ExportChoices(window, pair[0], pair[1]);
                        if (problem != null) failed.Add(pair[1] + ": " + problem);
                    }
                    catch (Exception e)
                    {
                        failed.Add(pair[1] + ": " + (e.InnerException ?? e).Message);
                    }
                }
            }
            Assert.True(failed.Count == 0, string.Join(" | ", failed));
        }

        /// <summary>Runs one export dialog's choices and cancel; what went wrong, or null.</summary>
        static string ExportChoices(MainWindow window, string listView, string formName)
        {
            typeof(Control).GetMethod("OnMouseDown", Any).Invoke(window.Find<ListView>(listView), new object[] { new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0) });
            Call(window.Form, "exporteraToolStripMenuItem_Click", window.Form, EventArgs.Empty);
            var export = window.Find<Form>(formName);
            if (!export.Visible) return "not shown";
            window.Activate(export);
            // Every field ticked; the columns are the combo boxes beside the fields' tick boxes.
            var ticks = All<CheckBox>(export).Where(c => export.Controls.Find("comboBox" + c.Name.Substring(8), true).Length > 0).ToList();
            foreach (var tick in ticks) tick.Checked = true;
            var columns = ticks.Select(t => MainWindow.Control<ComboBox>(export, "comboBox" + t.Name.Substring(8))).ToList();
            if (columns.Count < 3) return "fields: " + columns.Count;
            string first = columns[0].Text, second = columns[1].Text;
            columns[0].Text = second;
            Raise(columns[0], "OnSelectionChangeCommitted");
            var numbers = columns.Where(c => c.Enabled).Select(c => c.Text).ToList();
            if (columns[0].Text != second || numbers.Distinct().Count() != numbers.Count || numbers.Contains(""))
                return "columns " + first + "/" + second + " gave " + string.Join(",", numbers);
            ticks[ticks.Count - 1].Checked = false;
            string state = State(export);
            MainWindow.Control<Button>(export, "buttonCancel").PerformClick();
            if (export.Visible || (bool)Get(export, "Export")) return "cancel left it open or exporting";
            window.Activate(window.Form);
            // The next start's dialog, in the same folders.
            using (var next = (Form)Activator.CreateInstance(export.GetType()))
            {
                next.GetType().GetField("mainDirectory").SetValue(next, Get(export, "mainDirectory"));
                next.Show();
                Application.DoEvents();
                string read = State(next);
                next.Hide();
                return read == state ? null : "kept " + state + " read " + read;
            }
        }

        static IEnumerable<T> All<T>(Control parent) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T t) yield return t;
                foreach (T inner in All<T>(c)) yield return inner;
            }
        }

        /// <summary>The ticks and column numbers of an export dialog.</summary>
        static string State(Form export)
        {
            return string.Join(",", All<CheckBox>(export).Select(c => c.Name.Substring(8) + "=" + c.Checked).Concat(All<ComboBox>(export).Select(c => c.Name + "=" + c.Text)));
        }
    }
}
