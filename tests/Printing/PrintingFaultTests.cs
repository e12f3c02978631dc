using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.Printing
{
    /// <summary>
    /// Faults found in the printing jobs, each run from the main window.
    /// </summary>
    public class PrintingFaultTests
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
                var print = OpenEditor(window);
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

        /// <summary>Customer labels opened from the printer menu for the customer list's customer 7, on a
        /// sheet of 3 x 8 A4 labels with no margins; the profiles given are in the PrintLabel table.</summary>
        static Ekonomi.PrintCustomerLabels OpenLabels(MainWindow window, params object[][] profiles)
        {
            window.Seed("Company", "Active", true, "Name", "Firm");
            window.Seed("Customer", "Active", true, "CompanyID", 1, "CustomerNumber", 7, "Name", "Alva Berg");
            foreach (object[] profile in profiles) window.Seed("PrintLabel", profile);
            window.Form.GetType().GetMethod("UpdatePrintLabelFromDatabase", Any, null, Type.EmptyTypes, null).Invoke(window.Form, null);
            window.Find<ListView>("listViewCustomerList").Items.Add("7");
            Call(window.Form, "listViewCustomerList_MouseDown", window.Form, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
            window.Click("toolStripMenuItemPrintCustomerLabels");
            var labels = window.Find<Ekonomi.PrintCustomerLabels>("PrintCustomerLabelsForm");
            window.Activate(labels);
            string[] sheet = { "DocumentMarginXLeft", "0", "DocumentMarginXRight", "0", "DocumentMarginYUpper", "0", "DocumentMarginYLower", "0", "LabelMarginXLeft", "0", "LabelMarginXRight", "0",
                "LabelMarginYUpper", "0", "LabelMarginYLower", "0", "DocumentSizeWidth", "210", "DocumentSizeHeight", "297", "NumberOfLabelsX", "3", "NumberOfLabelsY", "8", "StartX", "1", "StartY", "1" };
            for (int i = 0; i < sheet.Length; i += 2) labels.Controls.Find("textBox" + sheet[i], true)[0].Text = sheet[i + 1];
            return labels;
        }

        static void Preview(Ekonomi.PrintCustomerLabels labels, string profile)
        {
            labels.comboBoxPrintLabel.Text = profile;
            MainWindow.Control<Button>(labels, "buttonPreview").PerformClick();
            labels.ImageViewerForm.Close();
        }

        static object Field(object target, string name)
        {
            return target.GetType().GetField(name, Any).GetValue(target);
        }

        // Customer labels' longest text cuts the row as printed: a key word later in the list than the
        // customer's name is put in before the cut, not cut to a piece of the key word.
        [Fact]
        public void CustomerLabelsCutTheRowAfterItsKeyWordsArePutIn()
        {
            using (var window = MainWindow.Start())
            {
                var labels = OpenLabels(window, new object[] { "Active", true, "CompanyID", 1, "Name", "Number", "RowVisible1", true, "RowText1", "%NUMBER%", "RowFont1", "Arial, 12pt", "RowColorA1", 255 });
                MainWindow.Control<CheckBox>(labels, "checkBoxMaxTextLength").Checked = true;
                MainWindow.Control<TextBox>(labels, "textBoxMaxTextLength").Text = "4";
                Preview(labels, "Number");
                Assert.Equal("7", ((string[,])Field(labels, "allLabelRowText"))[0, 0]);
            }
        }

        /// <summary>The layout editor from the printer menu, on an A4 page of the settings.</summary>
        static Form OpenEditor(MainWindow window)
        {
            string settings = MainWindow.Directory + "BIN/EEset.bin";
            var values = new System.Collections.Generic.List<string>();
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

        /// <summary>A click on the editor's page at (x, y), the mouse moved there first.</summary>
        static void ClickPage(Form print, int x, int y)
        {
            Call(print, "panelGraphics_MouseMove", MainWindow.Control<Panel>(print, "panelGraphics"), new MouseEventArgs(MouseButtons.None, 0, x, y, 0));
            Call(print, "panelGraphics_MouseDown", MainWindow.Control<Panel>(print, "panelGraphics"), new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
        }

        // The layout editor's Undo takes back a change of a text's alignment, as it does a move: the undo
        // copy has an alignment of its own, not the one the change then alters.
        [Fact]
        public void UndoTakesBackATextsAlignment()
        {
            using (var window = MainWindow.Start())
            {
                var print = OpenEditor(window);
                MainWindow.Control<Button>(print, "buttonAdd").PerformClick();
                ClickPage(print, 120, 80);
                object text = ((Array)print.GetType().GetField("printObject", Any).GetValue(print)).GetValue(0);
                Func<System.Drawing.StringAlignment> alignment = () => ((System.Drawing.StringFormat)text.GetType().GetField("TextStringFormat", Any).GetValue(text)).Alignment;
                var box = MainWindow.Control<ComboBox>(print, "comboBoxTextAlignment");
                box.Text = (string)print.GetType().GetField("strAlignmentCenter", Any).GetValue(print);
                typeof(ComboBox).GetMethod("OnDropDownClosed", Any).Invoke(box, new object[] { EventArgs.Empty });
                Assert.Equal(System.Drawing.StringAlignment.Center, alignment());
                ((ToolStripMenuItem)print.GetType().GetField("toolStripMenuItemUndo", Any).GetValue(print)).PerformClick();
                text = ((Array)print.GetType().GetField("printObject", Any).GetValue(print)).GetValue(0);
                Assert.Equal(System.Drawing.StringAlignment.Near, alignment());
            }
        }

        // A rectangle's rounding shows as it was typed: the box holds half the stored value, as its Leave
        // stores twice what it holds, so choosing the object again and leaving its box keeps the rounding.
        [Fact]
        public void RectangleRoundingStaysWhenItsBoxIsLeftAgain()
        {
            using (var window = MainWindow.Start())
            {
                var print = OpenEditor(window);
                MainWindow.Control<Button>(print, "buttonRectangle").PerformClick();
                ClickPage(print, 140, 90);
                object rectangle = ((Array)print.GetType().GetField("printObject", Any).GetValue(print)).GetValue(0);
                var box = MainWindow.Control<MaskedTextBox>(print, "maskedTextBoxRectangleSmoothing");
                box.Text = "5";
                Leave(box);
                Assert.Equal((short)10, rectangle.GetType().GetField("RectangleSmoothing", Any).GetValue(rectangle));
                // Another click away and back on the rectangle, then through its rounding box.
                ClickPage(print, 600, 600);
                ClickPage(print, 145, 95);
                Assert.Equal("5", box.Text);
                Leave(box);
                Assert.Equal((short)10, rectangle.GetType().GetField("RectangleSmoothing", Any).GetValue(rectangle));
            }
        }

        // A text formatted as an OCR line keeps the format when the user clicks away from it: emptying
        // the object panel does not write the panel's empty OCR box onto the last object chosen.
        [Fact]
        public void OcrFormatStaysWhenTheTextIsNoLongerChosen()
        {
            using (var window = MainWindow.Start())
            {
                var print = OpenEditor(window);
                MainWindow.Control<Button>(print, "buttonAdd").PerformClick();
                ClickPage(print, 120, 80);
                object text = ((Array)print.GetType().GetField("printObject", Any).GetValue(print)).GetValue(0);
                MainWindow.Control<CheckBox>(print, "checkBoxFormatOCR").Checked = true;
                Assert.True((bool)text.GetType().GetField("FormatOCR", Any).GetValue(text));
                ClickPage(print, 600, 600);
                Assert.True((bool)text.GetType().GetField("FormatOCR", Any).GetValue(text));
            }
        }

        // An object put back by Undo delete stays when another object is deleted next: the slot holds a copy
        // of the backup, not the backup that the next delete fills.
        [Fact]
        public void ObjectPutBackByUndoDeleteStaysWhenTheNextIsDeleted()
        {
            using (var window = MainWindow.Start())
            {
                var print = OpenEditor(window);
                MainWindow.Control<Button>(print, "buttonRectangle").PerformClick();
                ClickPage(print, 100, 100);
                MainWindow.Control<Button>(print, "buttonLineHorizontal").PerformClick();
                ClickPage(print, 300, 400);
                Func<string, ToolStripMenuItem> item = name => (ToolStripMenuItem)Field(print, name);
                item("toolStripMenuItemDelete").PerformClick();
                item("toolStripMenuItemUndoDelete").PerformClick();
                ClickPage(print, 105, 105);
                item("toolStripMenuItemDelete").PerformClick();
                object first = ((Array)Field(print, "printObject")).GetValue(0);
                Assert.Equal(new object[] { (short)300, (short)400 }, new[] { Field(first, "X"), Field(first, "Y") });
            }
        }

        // The print form's end page is kept when it is left while the start page is empty.
        [Fact]
        public void EndPageStaysWhenLeftWithTheStartPageEmpty()
        {
            using (var window = MainWindow.Start())
            {
                var bills = window.Find<Ekonomi.PrintBill>("PrintBillForm");
                window.Click("toolStripMenuItemPrintDocuments");
                MainWindow.Control<ComboBox>(bills, "comboBoxPageFrom").Text = "";
                var to = MainWindow.Control<ComboBox>(bills, "comboBoxPageTo");
                to.Text = "5";
                Leave(to);
                Assert.Equal("5", to.Text);
            }
        }
    }
}
