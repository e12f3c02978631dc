/*
 * Drives the program's print forms end to end through the running main window, reaching private
 * fields and handlers by reflection where no control exposes them. Modal common dialogs are
 * answered by Answer: a UI-thread timer fills in the choice and presses OK while the blocking call
 * waits. OpenPrint rewrites the settings file before the layout editor opens, so the page size is
 * known. Place, Click and PrintObject then build and read the editor's objects, while PrintedPage
 * and Count render a page to a bitmap and count coloured pixels to check what would print.
 * OpenBills seeds the data and opens bill printing as the bill list does.
 */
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
    /// Print jobs no other test runs: bill printing's printer and e-mail buttons and its options,
    /// the layout editor's tools and dialogs, label fonts and rows, customer label printing.
    /// </summary>
    public class PrintJobTests
    {
        /// <summary>
        /// Every lookup in this class uses these flags: instance members, private or public.
        /// </summary>
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        static object Call(object target, string method, params object[] args)
        {
            // The lookup is by name alone, so the target method must not be overloaded, or
            // GetMethod throws AmbiguousMatchException.
            return target.GetType().GetMethod(method, Any).Invoke(target, args);
        }

        static object Get(object target, string field)
        {
            // Private fields declared on a base class are not returned for a derived type, so the
            // walk goes up the chain; if no type declares the field, type becomes null and the
            // loop throws.
            Type type = target.GetType();
            while (type.GetField(field, Any) == null) type = type.BaseType;
            return type.GetField(field, Any).GetValue(target);
        }

        /// <summary>Answers the modal dialog the action opens as the user does: makes the choice, presses OK;
        /// the dialog is closed if that did not end it.</summary>
        static void Answer(CommonDialog dialog, Action choose, Action action)
        {
            // The dialog's window lives in a private field named form somewhere in its class
            // chain. It is looked up once, before the action runs, so each tick can check whether
            // the dialog is up; if no class has the field, the first tick throws.
            FieldInfo field = null;
            for (Type t = dialog.GetType(); field == null && t != null; t = t.BaseType) field = t.GetField("form", BindingFlags.Instance | BindingFlags.NonPublic);
            // A Windows Forms timer ticks on the UI thread, so it keeps firing inside the modal
            // loop while action is blocked in the dialog; 300 ms gives the dialog time to appear.
            var timer = new Timer { Interval = 300 };
            // PerformClick and Close can process messages, letting another tick arrive before this
            // one ends; busy turns such nested ticks away.
            bool busy = false;
            timer.Tick += (s, e) =>
            {
                var form = (Form)field.GetValue(dialog);
                // Ticks that arrive before the dialog opens, or after it has closed, do nothing.
                if (busy || form == null || !form.Visible) return;
                busy = true;
                choose();
                // The dialog's own okButton field is used if it has one, else the form's
                // AcceptButton; if neither exists, the dialog is only closed, and the choice is
                // dropped.
                var ok = (Button)dialog.GetType().GetField("okButton", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(dialog) ?? form.AcceptButton;
                if (ok != null) ok.PerformClick();
                // Closing a window the OK press left open makes the modal call return, so the test
                // cannot hang on a rejected choice.
                if (form.Visible) form.Close();
                busy = false;
            };
            timer.Start();
            // The timer is disposed even when action throws, so no leftover ticks answer a later
            // dialog.
            try { action(); }
            finally { timer.Dispose(); }
        }

        /// <summary>The colour the user clicks in the colour dialog.</summary>
        static Action Pick(ColorDialog dialog, Color color)
        {
            // The returned action runs inside Answer's tick while the dialog is open; it only sets
            // the colour panel, and the OK press that follows hands the colour on.
            return () => ((Panel)Get(dialog, "selectedColorPanel")).BackColor = color;
        }

        /// <summary>The layout editor opened by the printer menu, on an A4 page of the settings.</summary>
        static Form OpenPrint(MainWindow window)
        {
            // The settings file is a run of BinaryWriter strings, read back until the stream ends.
            string settings = MainWindow.Directory + "BIN/EEset.bin";
            var values = new List<string>();
            using (var reader = new BinaryReader(File.OpenRead(settings)))
                while (reader.BaseStream.Position < reader.BaseStream.Length) values.Add(reader.ReadString());
            // The two strings after the first are swapped for five page values ending in A4; every
            // other value keeps its place.
            values.RemoveRange(1, 2);
            values.InsertRange(1, new[] { "1", "38", "21", "30", "A4" });
            // File.Create truncates the file, so the list as rewritten fully replaces the old
            // settings before the menu reads them.
            using (var writer = new BinaryWriter(File.Create(settings)))
                values.ForEach(writer.Write);
            window.Click("toolStripMenuItemPrinter");
            var print = window.Find<Form>("PrintForm");
            window.Activate(print);
            return print;
        }

        /// <summary>Clicks a tool button (on its tab), then the page at (x, y), as the user places an object.</summary>
        static void Place(Form print, string button, int x, int y)
        {
            // The tool is chosen before the page is clicked, so the mouse-down places an object of
            // that tool.
            Click(print, button);
            // A left-button, single mouse-down at (x, y) in the panel's own coordinates.
            Call(print, "panelGraphics_MouseDown", MainWindow.Control<Panel>(print, "panelGraphics"), new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
        }

        static void Click(Form print, string name)
        {
            var button = MainWindow.Control<Button>(print, name);
            // Every tab page holding the button is selected, innermost first, so the button is on
            // a visible page; PerformClick does nothing on a button that cannot be selected.
            for (Control c = button; c != null; c = c.Parent)
                if (c is TabPage page) ((TabControl)page.Parent).SelectedTab = page;
            button.PerformClick();
        }

        static object PrintObject(Form print, int index)
        {
            // The array is read as a plain Array, so the test never needs the element type;
            // indexes follow the order objects were placed.
            return ((Array)Get(print, "printObject")).GetValue(index);
        }

        /// <summary>The page as the printer gets it, drawn by the editor's PrintPage on a bitmap.</summary>
        static Bitmap PrintedPage(Form print)
        {
            // The bitmap is cleared to white, and bounds and margin bounds are both the full
            // bitmap, so the drawing is not shifted by a margin.
            var page = new Bitmap(850, 1100);
            using (var g = Graphics.FromImage(page))
            {
                g.Clear(Color.White);
                var bounds = new Rectangle(0, 0, 850, 1100);
                // The editor's own printDocument goes in as sender, as the print system passes it.
                Call(print, "printDocument_PrintPage", Get(print, "printDocument"), new PrintPageEventArgs(g, bounds, bounds, new PageSettings()));
            }
            return page;
        }

        /// <summary>
        /// The area must lie inside the bitmap, or GetPixel throws; the caller's predicate decides
        /// what counts.
        /// </summary>
        static int Count(Bitmap page, Rectangle area, Func<Color, bool> match)
        {
            int n = 0;
            for (int x = area.Left; x < area.Right; x++)
                for (int y = area.Top; y < area.Bottom; y++)
                    if (match(page.GetPixel(x, y))) n++;
            return n;
        }

        /// <summary>Bill printing opened by the bill list's Print documents, bill 1001 of company 1 listed,
        /// the companies' template one empty page.</summary>
        static Form OpenBills(MainWindow window)
        {
            // Each value is written as a length-prefixed string, the form BinaryReader.ReadString
            // reads; the file name is new on every call.
            string template = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".eet");
            using (var w = new BinaryWriter(File.Create(template)))
                foreach (string value in new[] { "Template", "1", "800", "1100", "10", "10", "780", "1080", "", "", "", "", "0" }) w.Write(value);
            // Both companies point at the same template, so the company lists hold more than one
            // entry.
            window.Seed("Company", "Active", true, "Name", "Bolaget", "BillPath1", template);
            window.Seed("Company", "Active", true, "Name", "Andra", "BillPath1", template);
            // Customer number 7 and this name match the bill list row added below.
            window.Seed("Customer", "Active", true, "CompanyID", 1, "CustomerNumber", 7, "Name", "Kund");
            window.Seed("Bill", "Active", true, "BillNumber", 1001, "CustomerID", 1, "Billed", false);
            window.Find<TabControl>("tabControlMain").SelectedTab = window.Find<TabPage>("tabPageMainBill");
            window.Find<TabControl>("tabControlBill").SelectedTab = window.Find<TabPage>("tabPageBill");
            // The bill row is put straight into the list view, with its columns laid out by hand,
            // instead of coming from a search.
            window.Find<ListView>("listViewBill").Items.Add(new ListViewItem(new[] { "1001", "2024-01-01", "", "7", "Kund" }));
            // The print form's company lists are refreshed so they include the companies just
            // seeded.
            Call(window.Form, "PrintBillForm_UpdateCompanyLists");
            var bills = window.Find<Form>("PrintBillForm");
            // The form is shown during the menu click, so this hook is attached first, and it
            // activates the form at the moment it becomes visible.
            bills.VisibleChanged += (s, e) => { if (bills.Visible) window.Activate(bills); };
            window.Click("toolStripMenuItemPrintDocuments");
            return bills;
        }

        // Print: the listed bill goes through its company's template (one page of 800 x 1100) to the
        // printer; Mono has none here, which the job tells, so the page is drawn as PrintPage draws it.
        // E-mail: without an e-mail template it only tells so; with one the e-mail form opens, taking the
        // bills without asking for sender or receiver. E-mail XML opens it the same way. Eleven customer
        // groups are marked for bill printing, more than the ten slots the dialog's group lists start with.
        [Fact]
        public void PrintSendsTheBillToThePrinterAndEmailOpensTheEmailForm()
        {
            using (var window = MainWindow.Start())
            {
                // The groups are seeded before OpenBills, so the dialog finds all eleven when it
                // first loads its group lists.
                for (int i = 0; i < 11; i++) window.Seed("CustomerGroup", "Active", true, "CompanyID", -1, "Name", "Grupp " + i, "NextBillPrint", true);
                var bills = OpenBills(window);
                // The count is taken before the click, so the assertion below can check that the
                // click added exactly one message.
                int shown = MainWindow.Messages.Count;
                MainWindow.Control<Button>(bills, "buttonPrint").PerformClick();
                // Print sends to the printer alone; the file and e-mail flags stay off.
                Assert.True(new[] { true, false, false } .SequenceEqual(new[] { "boolToPrinter", "boolToFile", "boolToEmail" }.Select(f => (bool)Get(bills, f))));
                // The template size is read from the template file, 800 by 1100.
                Assert.Equal(new object[] { 800, 1100 }, new[] { Get(bills, "intTemplateX"), Get(bills, "intTemplateY") });
                Assert.Equal(shown + 1, MainWindow.Messages.Count);
                // The page is rendered at template size; one bill on a one-page template must not
                // ask for another page.
                var page = new Bitmap(800, 1100);
                using (var g = Graphics.FromImage(page))
                {
                    var e = new PrintPageEventArgs(g, new Rectangle(0, 0, 800, 1100), new Rectangle(0, 0, 800, 1100), new PageSettings());
                    Call(bills, "printDocument_PrintPage", Get(bills, "printDocument"), e);
                    Assert.False(e.HasMorePages);
                }
                // The e-mail form already exists before any click; only its visibility changes.
                var email = (Form)Get(bills, "EmailAddForm");
                shown = MainWindow.Messages.Count;
                MainWindow.Control<Button>(bills, "buttonEmail").PerformClick();
                // With no EmailTemplate row, the button only posts a message and leaves the form
                // hidden.
                Assert.False(email.Visible);
                Assert.True(MainWindow.Messages.Count > shown);
                // One active template row is enough for the next click to open the form; the
                // messages become the failure text if it does not open.
                window.Seed("EmailTemplate", "Active", true);
                MainWindow.Control<Button>(bills, "buttonEmail").PerformClick();
                Assert.True(email.Visible, string.Join(" | ", MainWindow.Messages));
                Assert.True((bool)Get(email, "insertWithoutFrom") && (bool)Get(email, "insertWithoutTo") && !(bool)Get(email, "insertAsk"));
                // The form is hidden, not closed, so the same instance can be shown again by
                // E-mail XML.
                email.Hide();
                MainWindow.Control<Button>(bills, "buttonEmailXml").PerformClick();
                Assert.True(email.Visible);
                // E-mail XML sets both the XML flag and the e-mail flag.
                Assert.True((bool)Get(bills, "boolToXml") && (bool)Get(bills, "boolToEmail"));
                email.Hide();
            }
        }

        // The options: with bills listed the filters are off and locked; with none, the date filter opens
        // its dates, whose start bounds the end, and All and Billed exclude each other. Verification keeps
        // e-mail and XML off; merging opens its own options, each of which opens its box.
        [Fact]
        public void OptionsOpenTheirFieldsAndExcludeEachOther()
        {
            using (var window = MainWindow.Start())
            {
                var bills = OpenBills(window);
                Func<string, CheckBox> box = name => MainWindow.Control<CheckBox>(bills, name);
                Func<string, bool> on = name => bills.Controls.Find(name, true)[0].Enabled;
                // While a bill is listed, the date filter is disabled.
                Assert.False(on("checkBoxBillDate"));
                // ClearPrintList empties the list, and UpdateForm then works out again which
                // controls are enabled.
                Call(bills, "ClearPrintList");
                Call(bills, "UpdateForm");
                box("checkBoxBillDate").Checked = true;
                Assert.True(on("dateTimePickerBillDateFrom") && on("dateTimePickerBillDateTo"));
                var from = MainWindow.Control<DateTimePicker>(bills, "dateTimePickerBillDateFrom");
                from.Value = new DateTime(2024, 3, 1);
                // The end picker's MinDate follows the start date, so an end before the start
                // cannot be picked.
                Assert.Equal(new DateTime(2024, 3, 1), MainWindow.Control<DateTimePicker>(bills, "dateTimePickerBillDateTo").MinDate.Date);
                box("checkBoxBilled").Checked = true;
                // Billed is ticked first and All second: ticking All clears Billed.
                box("checkBoxBillAll").Checked = true;
                Assert.False(box("checkBoxBilled").Checked);
                Assert.True(on("buttonEmail") && on("buttonXml"));
                box("checkBoxVerification").Checked = true;
                // Verification leaves Print on but disables every e-mail and XML button.
                Assert.True(on("buttonPrint") && !on("buttonEmail") && !on("buttonXml") && !on("buttonEmailXml"));
                box("checkBoxMulti").Checked = true;
                Assert.True(on("comboBoxMulti"));
                box("checkBoxMerge").Checked = true;
                Assert.True(on("checkBoxMergeMax") && on("checkBoxMergeLength") && on("checkBoxMergeDescription"));
                box("checkBoxMergeMax").Checked = true;
                // Ticking the box and then clearing it leaves its text box disabled again.
                box("checkBoxMergeMax").Checked = false;
                Assert.False(on("textBoxMergeMax"));
                box("checkBoxMergeLength").Checked = true;
                Assert.True(on("textBoxMergeLength"));
                // Ignore is ticked before Description, because ticking Description clears Ignore.
                box("checkBoxMergeIgnore").Checked = true;
                box("checkBoxMergeDescription").Checked = true;
                Assert.False(box("checkBoxMergeIgnore").Checked);
                box("checkBoxMergeOrder").Checked = true;
                Assert.True(on("checkBoxMergeOrderAmount") && on("textBoxMergeOrder"));
                box("checkBoxNewDate").Checked = true;
                Assert.True(on("dateTimePickerNewDate"));
            }
        }

        // Adding to bill printing: the date filter opens its dates, and the search then lists only the
        // bills dated inside them; All and Billed exclude each other.
        [Fact]
        public void PrintBillAddSearchKeepsToTheDates()
        {
            using (var window = MainWindow.Start())
            {
                var bills = OpenBills(window);
                // Of these two bills, 1002 falls inside the range set below and 1003 falls after
                // it.
                window.Seed("Bill", "Active", true, "BillNumber", 1002, "CustomerID", 1, "BillDate", new DateTime(2024, 2, 10));
                window.Seed("Bill", "Active", true, "BillNumber", 1003, "CustomerID", 1, "BillDate", new DateTime(2024, 5, 10));
                MainWindow.Control<ComboBox>(bills, "comboBoxCompany").Text = "Bolaget";
                // Setting Text from code raises no DropDownClosed, so the handler is called by
                // hand to load that company's data.
                Call(bills, "comboBoxCompany_DropDownClosed", bills, EventArgs.Empty);
                MainWindow.Control<Button>(bills, "buttonAdd").PerformClick();
                var add = (Form)Get(bills, "PrintBillAddForm");
                Assert.True(add.Visible, string.Join(" | ", MainWindow.Messages));
                window.Activate(add);
                Func<string, CheckBox> box = name => MainWindow.Control<CheckBox>(add, name);
                box("checkBoxBilled").Checked = true;
                box("checkBoxBillAll").Checked = true;
                Assert.False(box("checkBoxBilled").Checked);
                box("checkBoxBillAll").Checked = false;
                box("checkBoxBillDate").Checked = true;
                var from = MainWindow.Control<DateTimePicker>(add, "dateTimePickerBillDateFrom");
                var to = MainWindow.Control<DateTimePicker>(add, "dateTimePickerBillDateTo");
                Assert.True(from.Enabled && to.Enabled);
                // Setting Value below MinDate throws, so the end picker's lower bound is dropped
                // first.
                to.MinDate = DateTimePicker.MinimumDateTime;
                // The end is set before the start; setting the start afterwards moves the end's
                // MinDate up to it.
                to.Value = new DateTime(2024, 3, 1);
                from.Value = new DateTime(2024, 2, 1);
                Assert.Equal(new DateTime(2024, 2, 1), to.MinDate.Date);
                MainWindow.Control<Button>(add, "buttonSearch").PerformClick();
                // The search returns only bill 1002, the one dated between the two pickers.
                Assert.Equal(new[] { "1002" }, MainWindow.Control<ListView>(add, "listViewSearch").Items.Cast<ListViewItem>().Select(i => i.Text));
                box("checkBoxBillDate").Checked = false;
                // Clearing the filter disables both pickers again.
                Assert.False(from.Enabled || to.Enabled);
            }
        }

        // The editor's tools: a vertical line and an image placed on the page print there; the line's
        // colour, and a text's colour and font, come from their dialogs.
        [Fact]
        public void LineImageColoursAndFontsReachThePrintedPage()
        {
            using (var window = MainWindow.Start())
            {
                var print = OpenPrint(window);
                Place(print, "buttonLineVertical", 100, 100);
                object line = PrintObject(print, 0);
                // The placed line measures 16 by 100, stored as shorts, hence the casts.
                Assert.Equal(new object[] { (short)16, (short)100 }, new[] { Get(line, "Width"), Get(line, "Height") });
                var colors = (ColorDialog)Get(print, "colorDialog");
                // Answer runs the click that opens the colour dialog modally; a tick picks red and
                // presses OK.
                Answer(colors, Pick(colors, Color.Red), () => Click(print, "buttonGraphicsColor"));
                Assert.Equal(Color.Red.ToArgb(), ((Color)Get(line, "GraphicsColor")).ToArgb());
                var page = PrintedPage(print);
                // More than 20 strongly red pixels (R above 200, G below 80) must fall in a strip
                // around the line.
                Assert.True(Count(page, new Rectangle(95, 110, 30, 80), c => c.R > 200 && c.G < 80) > 20);
                // An image file of solid blue, chosen in the open dialog.
                string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".png");
                using (var image = new Bitmap(40, 40))
                {
                    using (var g = Graphics.FromImage(image)) g.Clear(Color.Blue);
                    image.Save(file);
                }
                var open = (FileDialog)Get(print, "openFileDialog");
                // The file name is typed into the dialog's name box; the dialog opens during the
                // mouse-down that places the image object.
                Answer(open, () => ((ComboBox)Get(open, "fileNameComboBox")).Text = file, () => Place(print, "buttonImage", 300, 300));
                Assert.True((bool)Get(PrintObject(print, 1), "HasImage"), string.Join(" | ", MainWindow.Messages));
                page = PrintedPage(print);
                // More than 400 of the 1600 pixels in the 40 by 40 area at the placement point
                // must be blue.
                Assert.True(Count(page, new Rectangle(300, 300, 40, 40), c => c.B > 200 && c.R < 80) > 400);
                // The image menu: Adjust sizes the object to the image, Remove takes the image off.
                object picture = PrintObject(print, 1);
                // The width is widened to 120, so Adjust has to bring it back to the image's 40.
                picture.GetType().GetField("Width").SetValue(picture, (short)120);
                var panel = MainWindow.Control<Panel>(print, "panelGraphics");
                // A move comes before the right-button down, so the editor knows which object is
                // under the pointer.
                Call(print, "panelGraphics_MouseMove", panel, new MouseEventArgs(MouseButtons.None, 0, 305, 305, 0));
                Call(print, "panelGraphics_MouseDown", panel, new MouseEventArgs(MouseButtons.Right, 1, 305, 305, 0));
                ((ContextMenuStrip)Get(print, "contextMenuStripClick")).Close();
                ((ToolStripMenuItem)Get(print, "toolStripMenuItemAdjust")).PerformClick();
                Assert.Equal((short)40, Get(picture, "Width"));
                ((ToolStripMenuItem)Get(print, "toolStripMenuItemRemove")).PerformClick();
                Assert.False((bool)Get(picture, "HasImage"));
                // A text: its colour and font.
                Place(print, "buttonAdd", 500, 100);
                object text = PrintObject(print, 2);
                Answer(colors, Pick(colors, Color.Green), () => Click(print, "buttonTextColor"));
                Assert.Equal(Color.Green.ToArgb(), ((Color)Get(text, "TextColor")).ToArgb());
                var fonts = (FontDialog)Get(print, "fontDialogText");
                // The font is set inside the tick, and size 20 must reach the text object.
                Answer(fonts, () => fonts.Font = new Font(FontFamily.GenericSansSerif, 20), () => Click(print, "buttonTextFont"));
                Assert.Equal(20f, ((Font)Get(text, "Font")).Size);
            }
        }

        // The barcode dialog: its colours and font reach the object, and the bars print in the chosen colour.
        [Fact]
        public void BarcodeColoursAndFontReachThePrintedBars()
        {
            using (var window = MainWindow.Start())
            {
                var print = OpenPrint(window);
                Place(print, "buttonBarcode", 100, 100);
                var dialog = (Form)Get(print, "PrintBarcodeForm");
                var text = MainWindow.Control<TextBox>(dialog, "textBox");
                text.Text = "ABC-123";
                // OnLeave is protected, so it is invoked by reflection to raise Leave as if focus
                // had moved away.
                typeof(Control).GetMethod("OnLeave", Any).Invoke(text, new object[] { EventArgs.Empty });
                var type = MainWindow.Control<ComboBox>(dialog, "comboBoxType");
                type.SelectedItem = "CODE128";
                // SelectionChangeCommitted fires only on user picks, not on SelectedItem set from
                // code, so its protected raiser is called directly.
                typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", Any).Invoke(type, new object[] { EventArgs.Empty });
                var colors = (ColorDialog)Get(dialog, "colorDialog");
                Answer(colors, Pick(colors, Color.Red), () => MainWindow.Control<Button>(dialog, "buttonColor").PerformClick());
                Answer(colors, Pick(colors, Color.Yellow), () => MainWindow.Control<Button>(dialog, "buttonBackColor").PerformClick());
                var fonts = (FontDialog)Get(dialog, "fontDialog");
                Answer(fonts, () => fonts.Font = new Font(FontFamily.GenericSansSerif, 14), () => MainWindow.Control<Button>(dialog, "buttonFont").PerformClick());
                object barcode = PrintObject(print, 0);
                Assert.Equal(Color.Red.ToArgb(), ((Color)Get(barcode, "BarcodeForeColor")).ToArgb());
                Assert.Equal(Color.Yellow.ToArgb(), ((Color)Get(barcode, "BarcodeBackColor")).ToArgb());
                Assert.Equal(14f, ((Font)Get(barcode, "BarcodeFont")).Size);
                var page = PrintedPage(print);
                // The same area must hold more than 50 red pixels and more than 50 yellow ones;
                // the two tests differ only in the green channel.
                var area = new Rectangle(100, 100, 150, 50);
                Assert.True(Count(page, area, c => c.R > 200 && c.G < 80 && c.B < 80) > 50);
                Assert.True(Count(page, area, c => c.R > 200 && c.G > 200 && c.B < 80) > 50);
            }
        }

        // The object's print rules: Move, Expand and Copy exclude each other, as do One page and Exactly,
        // "bill equals agreement" and its opposite, and capitals and case; the text conditions open their box.
        [Fact]
        public void ObjectRulesExcludeEachOther()
        {
            using (var window = MainWindow.Start())
            {
                var print = OpenPrint(window);
                Place(print, "buttonAdd", 100, 100);
                object text = PrintObject(print, 0);
                // Each box's tab is selected and the box focused before it flips, and the test
                // fails at once if focus could not be taken.
                Action<string> tick = name =>
                {
                    var box = MainWindow.Control<CheckBox>(print, name);
                    for (Control c = box; c != null; c = c.Parent)
                        if (c is TabPage page) ((TabControl)page.Parent).SelectedTab = page;
                    box.Focus();
                    Assert.True(box.Focused, name);
                    box.Checked = !box.Checked;
                };
                tick("checkBoxMove");
                Assert.True((bool)Get(text, "Move"));
                tick("checkBoxExpand");
                // Ticking Expand clears Move, both on the object and on its check box.
                Assert.Equal(new object[] { true, false }, new[] { Get(text, "Expand"), Get(text, "Move") });
                Assert.False(MainWindow.Control<CheckBox>(print, "checkBoxMove").Checked);
                tick("checkBoxCopy");
                Assert.Equal(new object[] { true, false }, new[] { Get(text, "CopyText"), Get(text, "Expand") });
                tick("checkBoxOnePage");
                tick("checkBoxExactly");
                Assert.Equal(new object[] { true, false }, new[] { Get(text, "Exact"), Get(text, "OnePage") });
                tick("checkBoxBillEqualsAgreement");
                tick("checkBoxBillNotEqualsAgreement");
                Assert.Equal(new object[] { true, false }, new[] { Get(text, "BillNotEqualsAgreement"), Get(text, "BillEqualsAgreement") });
                Assert.False(MainWindow.Control<CheckBox>(print, "checkBoxBillEqualsAgreement").Checked);
                tick("checkBoxFormatTextCase");
                tick("checkBoxFormatTextCapitals");
                Assert.Equal(new object[] { true, false }, new[] { Get(text, "FormatTextCapitals"), Get(text, "FormatTextCase") });
                // "Does contain" opens its text box with the object's text, and closes it empty, keeping the text.
                text.GetType().GetField("DoesContainText").SetValue(text, "AB");
                var contains = MainWindow.Control<TextBox>(print, "textBoxDoesContain");
                tick("checkBoxDoesContain");
                Assert.True(contains.Enabled && contains.Text == "AB" && (bool)Get(text, "DoesContain"), "opened");
                // The second tick closes the box: it is disabled and emptied and the flag goes
                // off, while the stored text stays as it was.
                tick("checkBoxDoesContain");
                Assert.True(!contains.Enabled && contains.Text == "" && !(bool)Get(text, "DoesContain"), "closed");
                Assert.Equal("AB", Get(text, "DoesContainText"));
                // A full turn is none.
                var rotate = MainWindow.Control<NumericUpDown>(print, "numericUpDownRotate");
                rotate.Value = 90;
                Assert.Equal((short)90, Get(text, "Rotate"));
                // 360 wraps to 0 on both the object and the control.
                rotate.Value = 360;
                Assert.True(0 == (short)Get(text, "Rotate") && rotate.Value == 0, "full turn");
            }
        }

        // Label profiles: each row's box turns that row and its position list on and off, the position
        // aligns that row, and the font button sets the row's font.
        [Fact]
        public void LabelRowsTurnOnAlignAndTakeTheirFont()
        {
            using (var window = MainWindow.Start())
            {
                window.Click("toolStripMenuItemPrintLabel");
                var form = window.Find<Form>("PrintLabelForm");
                window.Activate(form);
                // Rows 2 to 10 are checked here; row 1 is kept for the font check below.
                for (int n = 2; n <= 10; n++)
                {
                    var box = MainWindow.Control<CheckBox>(form, "checkBoxRow" + n);
                    var row = MainWindow.Control<RichTextBox>(form, "richTextBoxRow" + n);
                    var position = MainWindow.Control<ComboBox>(form, "comboBoxPosition" + n);
                    box.Checked = true;
                    Assert.True(row.Enabled && position.Enabled, "row " + n);
                    // Index 2 in the position list must right-align the row.
                    position.SelectedIndex = 2;
                    typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", Any).Invoke(position, new object[] { EventArgs.Empty });
                    Assert.True(HorizontalAlignment.Right == row.SelectionAlignment, "row " + n);
                    box.Checked = false;
                    Assert.False(row.Enabled || position.Enabled, "row " + n);
                }
                var fonts = (FontDialog)Get(form, "fontDialog");
                var row1 = MainWindow.Control<RichTextBox>(form, "richTextBoxRow1");
                // The row gets text first, so the font has something to apply to; SelectAll then
                // reads the font across all of it.
                row1.Text = "%NAME%";
                Answer(fonts, () => fonts.Font = new Font(FontFamily.GenericSansSerif, 18), () => MainWindow.Control<Button>(form, "buttonFont1").PerformClick());
                row1.SelectAll();
                Assert.Equal(18f, row1.SelectionFont.Size);
            }
        }
        // The object menu: Adjust X and Width take the clicked object's values; Back draws the object first,
        // Forward last; Page down and up move it a page, within the pages there are.
        [Fact]
        public void ObjectMenuAdjustsOrdersAndMovesBetweenPages()
        {
            using (var window = MainWindow.Start())
            {
                var print = OpenPrint(window);
                var pages = MainWindow.Control<ComboBox>(print, "comboBoxNumberPages");
                // Two pages, so Page down has a page to move to.
                pages.Text = "2";
                typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", Any).Invoke(pages, new object[] { EventArgs.Empty });
                Place(print, "buttonRectangle", 100, 100);
                Place(print, "buttonLineHorizontal", 300, 400);
                object first = PrintObject(print, 0), second = PrintObject(print, 1);
                Func<string, ToolStripMenuItem> item = name => (ToolStripMenuItem)Get(print, name);
                Action<int, int> click = (x, y) =>
                {
                    var panel = MainWindow.Control<Panel>(print, "panelGraphics");
                    Call(print, "panelGraphics_MouseMove", panel, new MouseEventArgs(MouseButtons.None, 0, x, y, 0));
                    Call(print, "panelGraphics_MouseDown", panel, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
                };
                // Each adjust item is chosen first; the click that follows then copies the clicked
                // rectangle's value to the line, the object last placed.
                item("toolStripMenuItemAdjustX").PerformClick();
                click(110, 110);
                Assert.Equal((short)100, Get(second, "X"));
                item("toolStripMenuItemAdjustWidth").PerformClick();
                click(110, 110);
                Assert.Equal(Get(first, "Width"), Get(second, "Width"));
                item("toolStripMenuItemMoveBack").PerformClick();
                // Move back puts the line at index 0, so it is drawn first; the Y values show the
                // two swapped.
                Assert.Equal(new object[] { (short)400, (short)100 }, new[] { Get(PrintObject(print, 0), "Y"), Get(PrintObject(print, 1), "Y") });
                item("toolStripMenuItemMoveForward").PerformClick();
                Assert.Equal(new object[] { (short)100, (short)400 }, new[] { Get(PrintObject(print, 0), "Y"), Get(PrintObject(print, 1), "Y") });
                // One page height is what a move to the next or previous page adds to or takes
                // from Y.
                int height = (int)Get(print, "intTemplateY");
                item("toolStripMenuItemMovePageDown").PerformClick();
                Assert.Equal((short)(400 + height), Get(PrintObject(print, 1), "Y"));
                item("toolStripMenuItemMovePageDown").PerformClick();
                // A second Page down leaves Y alone, since there are only two pages.
                Assert.Equal((short)(400 + height), Get(PrintObject(print, 1), "Y"));
                item("toolStripMenuItemMovePageUp").PerformClick();
                Assert.Equal((short)400, Get(PrintObject(print, 1), "Y"));
            }
        }

        // Templates through the file menu's dialogs: Save as writes the chosen file, Open reads it back
        // after the page was emptied, and Exit closes the editor.
        [Fact]
        public void SaveAsAndOpenTemplateThroughTheirDialogs()
        {
            using (var window = MainWindow.Start())
            {
                var print = OpenPrint(window);
                // The rectangle at X 140 is what the saved file has to bring back.
                Place(print, "buttonRectangle", 140, 90);
                string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".eet");
                Func<string, ToolStripMenuItem> item = name => (ToolStripMenuItem)Get(print, name);
                var save = (FileDialog)Get(print, "saveFileDialog");
                Answer(save, () => ((ComboBox)Get(save, "fileNameComboBox")).Text = file, () => item("toolStripMenuItemSaveAsTemplate").PerformClick());
                Assert.True(File.Exists(file), string.Join(" | ", MainWindow.Messages));
                // New empties the page, so the first slot is inactive.
                item("toolStripMenuItemNew").PerformClick();
                Assert.False((bool)Call(PrintObject(print, 0), "GetActive"));
                var open = (FileDialog)Get(print, "openFileDialog");
                Answer(open, () => ((ComboBox)Get(open, "fileNameComboBox")).Text = file, () => item("toolStripMenuItemOpenTemplate").PerformClick());
                // After Open, slot 0 is active again and holds X 140, read from the file.
                Assert.True((bool)Call(PrintObject(print, 0), "GetActive"), string.Join(" | ", MainWindow.Messages));
                Assert.Equal((short)140, Get(PrintObject(print, 0), "X"));
                item("toolStripMenuItemExit").PerformClick();
                Assert.False(print.Visible);
            }
        }

        // Customer labels: the longest text box opens with its check box, and the labels' rows are cut
        // to that length; Print loads the labels and starts at the label chosen.
        [Fact]
        public void CustomerLabelsCutTheRowsToTheLongestText()
        {
            using (var window = MainWindow.Start())
            {
                window.Seed("Company", "Active", true, "Name", "Firm");
                window.Seed("Customer", "Active", true, "CompanyID", 1, "CustomerNumber", 7, "Name", "Alva Berg");
                // The profile's first row holds the key word %NAME%.
                window.Seed("PrintLabel", "Active", true, "CompanyID", 1, "Name", "Address", "RowVisible1", true, "RowText1", "%NAME%", "RowFont1", "Arial, 12pt", "RowColorA1", 255);
                // The main window reloads its label profiles from the table just seeded.
                Call(window.Form, "UpdatePrintLabelFromDatabase");
                window.Find<ListView>("listViewCustomerList").Items.Add("7");
                // The mouse-down on the customer list runs with only customer 7 listed, before the
                // labels menu opens.
                Call(window.Form, "listViewCustomerList_MouseDown", window.Form, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
                window.Click("toolStripMenuItemPrintCustomerLabels");
                var labels = window.Find<Ekonomi.PrintCustomerLabels>("PrintCustomerLabelsForm");
                window.Activate(labels);
                labels.comboBoxPrintLabel.Text = "Address";
                string[] sheet = { "DocumentMarginXLeft", "0", "DocumentMarginXRight", "0", "DocumentMarginYUpper", "0", "DocumentMarginYLower", "0", "LabelMarginXLeft", "0", "LabelMarginXRight", "0",
                    "LabelMarginYUpper", "0", "LabelMarginYLower", "0", "DocumentSizeWidth", "210", "DocumentSizeHeight", "297", "NumberOfLabelsX", "3", "NumberOfLabelsY", "8", "StartX", "1", "StartY", "1" };
                // The array alternates name and value, so the loop steps by two.
                for (int i = 0; i < sheet.Length; i += 2) labels.Controls.Find("textBox" + sheet[i], true)[0].Text = sheet[i + 1];
                var box = MainWindow.Control<CheckBox>(labels, "checkBoxMaxTextLength");
                var length = MainWindow.Control<TextBox>(labels, "textBoxMaxTextLength");
                box.Checked = false;
                Assert.False(length.Enabled);
                box.Checked = true;
                Assert.True(length.Enabled);
                // A limit of 4 cuts the row to its first four characters.
                length.Text = "4";
                MainWindow.Control<Button>(labels, "buttonPreview").PerformClick();
                // The viewer is closed before the array is read.
                labels.ImageViewerForm.Close();
                Assert.Equal("Alva", ((string[,])Get(labels, "allLabelRowText"))[0, 0]);
                // Print, from the second label across: the print dialog's OK loads the labels and starts
                // there; Mono has no printer here, which the job logs. The start goes back to the first.
                length.Text = "20";
                MainWindow.Control<TextBox>(labels, "textBoxStartX").Text = "2";
                ((string[,])Get(labels, "allLabelRowText"))[0, 0] = "";
                // The choose action does nothing, so OK is pressed with the dialog's defaults.
                Answer((CommonDialog)Get(labels, "printDialog"), () => { }, () => MainWindow.Control<Button>(labels, "buttonPrint").PerformClick());
                Assert.Equal("Alva Berg", ((string[,])Get(labels, "allLabelRowText"))[0, 0]);
                // After the job, startX is back at 1, and its text box says 1 too.
                Assert.Equal(1, Get(labels, "startX"));
                Assert.Equal("1", MainWindow.Control<TextBox>(labels, "textBoxStartX").Text);
            }
        }
    }
}
