using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Ekonomi;
using Xunit;

namespace Tests.Printing
{
    /// <summary>
    /// The layout editor of printed documents (Print) without the database: placing an object,
    /// the object panel, saving and opening a template, and printing the page.
    /// </summary>
    public class PrintTests
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, Any, null, Array.ConvertAll(args, a => a.GetType()), null).Invoke(target, args);
        }

        static object Get(object target, string field)
        {
            return target.GetType().GetField(field, Any).GetValue(target);
        }

        /// <summary>The editor as it stands after its start, its folders in a new temporary directory.</summary>
        static Print Open()
        {
            string main = Path.Combine(Path.GetTempPath(), "print-" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(main + "Temp");
            var form = new Print();
            form.mainDirectory = main;
            form.Show();
            // The page of an A4 document, as Activated sizes it once a user is logged in.
            form.GetType().GetField("intTemplateX", Any).SetValue(form, 794);
            form.GetType().GetField("intTemplateY", Any).SetValue(form, 1123);
            return form;
        }

        /// <summary>Clicks a tool button, then the panel at (x, y), as the user places an object.</summary>
        static void Place(Print form, string button, int x, int y)
        {
            Find<Button>(form, button).PerformClick();
            var panel = Find<Panel>(form, "panelGraphics");
            Call(form, "panelGraphics_MouseDown", panel, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
        }

        static object FirstObject(Print form)
        {
            return ((Array)Get(form, "printObject")).GetValue(0);
        }

        [Fact]
        public void PlacedTextShowsInObjectPanel()
        {
            using (var form = Open())
            {
                Place(form, "buttonAdd", 120, 80);
                Assert.Equal((short)120, Get(FirstObject(form), "X"));
                Assert.Equal("120", Find<MaskedTextBox>(form, "maskedTextBoxPositionX").Text);
                Assert.Equal("80", Find<MaskedTextBox>(form, "maskedTextBoxPositionY").Text);
                Assert.True(Find<TabPage>(form, "tabPageObject").Enabled);
                Assert.True((bool)Get(form, "templateChanged"));
            }
        }

        [Fact]
        public void PanelValueMovesObject()
        {
            using (var form = Open())
            {
                Place(form, "buttonLineHorizontal", 50, 60);
                var box = Find<MaskedTextBox>(form, "maskedTextBoxPositionX");
                box.Text = "200";
                Call(form, "maskedTextBoxPositionX_Leave", box, EventArgs.Empty);
                Assert.Equal((short)200, Get(FirstObject(form), "X"));
            }
        }

        [Fact]
        public void ClickOnEmptySpaceEmptiesPanel()
        {
            using (var form = Open())
            {
                Place(form, "buttonAdd", 120, 80);
                Call(form, "panelGraphics_MouseDown", Find<Panel>(form, "panelGraphics"), new MouseEventArgs(MouseButtons.Left, 1, 600, 600, 0));
                Assert.Equal("", Find<MaskedTextBox>(form, "maskedTextBoxPositionX").Text);
                Assert.False(Find<TabPage>(form, "tabPageObject").Enabled);
            }
        }

        [Fact]
        public void SavedTemplateOpensAgain()
        {
            using (var form = Open())
            {
                Place(form, "buttonRectangle", 140, 90);
                string file = form.mainDirectory + "Temp/layout.eet";
                Call(form, "SaveTemplate", file);
                Call(form, "ClearAll");
                Assert.False((bool)Call(FirstObject(form), "GetActive"));
                Assert.True((bool)Call(form, "LoadTemplate", file));
                Assert.True((bool)Call(FirstObject(form), "GetActive"));
                Assert.Equal((short)140, Get(FirstObject(form), "X"));
                Assert.True((bool)Get(FirstObject(form), "Rectangle"));
                // A file that can't be made: the editor tells so and goes on.
                int told = 0;
                using (var closer = new Timer { Interval = 200 })
                {
                    closer.Tick += (s, e) =>
                    {
                        foreach (Form box in Application.OpenForms)
                            if (box.Visible && box.GetType().Name.Contains("MessageBox")) { told++; box.Close(); break; }
                    };
                    closer.Start();
                    Call(form, "SaveTemplate", form.mainDirectory + "Missing/layout.eet");
                }
                Assert.Equal(1, told);
            }
        }

        // A pixel width box left empty keeps the page's size and shows it again.
        [Fact]
        public void EmptyPixelWidthKeepsSize()
        {
            using (var form = Open())
            {
                // The named page sizes come with a logged-in user: none here.
                var sizes = form.GetType().GetField("documentSize", Any);
                sizes.SetValue(form, Array.CreateInstance(sizes.FieldType.GetElementType(), 0));
                Call(form, "UpdateDocumentProperties");
                var box = Find<MaskedTextBox>(form, "maskedTextBoxDocumentPixelWidth");
                box.Text = "";
                Call(form, "maskedTextBoxDocumentPixel_Leave", box, EventArgs.Empty);
                Assert.Equal(794, Get(form, "intTemplateX"));
                Assert.Equal("794", box.Text);
            }
        }

        // Printing a saved template with a later change keeps its file and the change to save.
        [Fact]
        public void PrintingKeepsFileAndChange()
        {
            using (var form = Open())
            {
                Place(form, "buttonRectangle", 140, 90);
                string file = form.mainDirectory + "Temp/layout.eet";
                Call(form, "SaveTemplate", file);
                Place(form, "buttonAdd", 300, 300);
                // No printer here: one that prints no pages.
                ((PrintDocument)Get(form, "printDocument")).BeginPrint += (s, e) => e.Cancel = true;
                using (var ok = new Timer { Interval = 200 })
                {
                    ok.Tick += (s, e) =>
                    {
                        foreach (Form box in Application.OpenForms)
                            if (box != form && box.Visible && box.AcceptButton != null) { ((Button)box.AcceptButton).PerformClick(); break; }
                    };
                    ok.Start();
                    ((ToolStripMenuItem)Get(form, "toolStripMenuItemPrintDialog")).PerformClick();
                }
                Assert.Equal(file, Get(form, "strCurrentFileName"));
                Assert.True((bool)Get(form, "templateChanged"));
            }
        }

        // A thousand paints of the vertical ruler (a 31 x 506 bitmap each, some 140 MB if kept) leave
        // no bitmaps behind.
        [Fact]
        public void RulerPaintsLeaveNoBitmaps()
        {
            using (var form = Open())
            {
                form.autoScaleRatioX = form.autoScaleRatioY = 1;
                Call(form, "SetPanel");
                var ruler = Find<Panel>(form, "panelHeight");
                var process = System.Diagnostics.Process.GetCurrentProcess();
                using (var g = ruler.CreateGraphics())
                {
                    Call(form, "panelHeight_Paint", ruler, new PaintEventArgs(g, ruler.ClientRectangle));
                    process.Refresh();
                    long before = process.WorkingSet64;
                    for (int i = 0; i < 1000; i++)
                        Call(form, "panelHeight_Paint", ruler, new PaintEventArgs(g, ruler.ClientRectangle));
                    process.Refresh();
                    Assert.InRange(process.WorkingSet64 - before, long.MinValue, 40L << 20);
                }
            }
        }

        // Adjust X takes the clicked object's X; a click on empty space leaves the selected one as it is.
        // Back after a change of the object behind it: Undo gives that object its old place, not the moved one.
        [Fact]
        public void AdjustOnEmptySpaceAndUndoAfterBackKeepTheirObjects()
        {
            using (var form = Open())
            {
                Place(form, "buttonRectangle", 100, 100);
                var box = Find<MaskedTextBox>(form, "maskedTextBoxPositionX");
                box.Text = "150";
                Call(form, "maskedTextBoxPositionX_Leave", box, EventArgs.Empty);
                Place(form, "buttonLineHorizontal", 300, 400);
                var panel = Find<Panel>(form, "panelGraphics");
                ((ToolStripMenuItem)Get(form, "toolStripMenuItemAdjustX")).PerformClick();
                Call(form, "panelGraphics_MouseMove", panel, new MouseEventArgs(MouseButtons.None, 0, 600, 600, 0));
                Call(form, "panelGraphics_MouseDown", panel, new MouseEventArgs(MouseButtons.Left, 1, 600, 600, 0));
                var objects = (Array)Get(form, "printObject");
                Assert.Equal((short)300, Get(objects.GetValue(1), "X"));
                ((ToolStripMenuItem)Get(form, "toolStripMenuItemMoveBack")).PerformClick();
                Call(form, "Undo");
                Assert.Equal(new object[] { (short)400, (short)100 }, new[] { Get(objects.GetValue(0), "Y"), Get(objects.GetValue(1), "X") });
            }
        }

        // A copied text pasted after New still prints with its font.
        [Fact]
        public void CopiedTextPastedAfterNewPrints()
        {
            using (var form = Open())
            {
                Place(form, "buttonAdd", 100, 100);
                ((ToolStripMenuItem)Get(form, "toolStripMenuItemCopy")).PerformClick();
                Call(form, "ClearAll");
                ((ToolStripMenuItem)Get(form, "toolStripMenuItemPaste")).PerformClick();
                Assert.True((bool)Call(FirstObject(form), "GetActive"));
                using (var page = new Bitmap(850, 1100))
                using (var g = Graphics.FromImage(page))
                {
                    var bounds = new Rectangle(0, 0, 850, 1100);
                    Call(form, "printDocument_PrintPage", Get(form, "printDocument"), new PrintPageEventArgs(g, bounds, bounds, new PageSettings()));
                }
            }
        }

        [Fact]
        public void PrintedPageShowsRectangle()
        {
            using (var form = Open())
            {
                Place(form, "buttonRectangle", 100, 100);
                // The page the printer hands the document's PrintPage handler, one unit a pixel.
                var page = new Bitmap(850, 1100);
                using (var g = Graphics.FromImage(page))
                {
                    g.Clear(Color.White);
                    var bounds = new Rectangle(0, 0, 850, 1100);
                    Call(form, "printDocument_PrintPage", Get(form, "printDocument"), new PrintPageEventArgs(g, bounds, bounds, new PageSettings()));
                }
                int edge = 100;
                int dark = 0;
                for (int y = edge + 5; y < edge + 20; y++)
                {
                    for (int x = edge - 3; x <= edge + 3; x++)
                    {
                        if (page.GetPixel(x, y).GetBrightness() < 0.5f) dark++;
                    }
                }
                Assert.True(dark > 0);
            }
        }
    }
}
