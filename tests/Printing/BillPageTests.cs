using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.Printing
{
    /// <summary>
    /// The pages of a printed bill: Save file in bill printing puts bill 1001 (BillXmlTests.Open) through a template
    /// of pages 800 x 1100 with back page objects, page numbers, a page range and objects that follow added pages.
    /// </summary>
    public class BillPageTests
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        // "Save file with back page": the back page's terms stand on a page of their own after the front page, whose
        // page object reads "Sida 1/1"; the front page shows nothing where the terms stand on the back.
        [Fact]
        public void SaveFileWithBackPageSavesTheBackObjectsOnAPageAfterTheFront()
        {
            Run(1, Template(), bills => MainWindow.Control<CheckBox>(bills, "checkBoxPrintFileSecondPage").Checked = true, (files, objects) =>
            {
                Assert.Equal(new[] { "Bill_1001_1.png", "Bill_1001_2.png" }, files.Select(Path.GetFileName));
                Assert.Equal(new[] { "Faktura@50 True", "Villkor@1600 True", "Sida 1/1@1000 True" }, objects);
                Assert.False(Dark(files[0], 500));
                Assert.True(Dark(files[1], 500));
            });
        }

        // Without the box the back page's objects are left out, not drawn over the front page.
        [Fact]
        public void SaveFileWithoutBackPageLeavesTheBackObjectsOut()
        {
            Run(1, Template(), bills => { }, (files, objects) =>
            {
                Assert.Equal(new[] { "Bill_1001_1.png" }, files.Select(Path.GetFileName));
                Assert.Equal("Villkor@500 False", objects[1]);
                Assert.False(Dark(files[0], 500));
            });
        }

        // Pages 2 to 2 of a two-page template: only the second page is saved, and its page object reads "Sida 2/2".
        [Fact]
        public void ThePageRangeKeepsOnlyItsPages()
        {
            var objects = new[] { Text("Sida ##/%%", 57, 50, 50), Text("Sida ##/%%", 57, 50, 1150), Text("Andra", 1, 50, 1200) };
            Run(2, objects, bills => MainWindow.Control<ComboBox>(bills, "comboBoxPageFrom").Text = MainWindow.Control<ComboBox>(bills, "comboBoxPageTo").Text = "2", (files, texts) =>
            {
                Assert.Equal(new[] { "Bill_1001_1.png" }, files.Select(Path.GetFileName));
                Assert.Equal(new[] { "Sida 1/2@-1050 False", "Sida 2/2@50 True", "Andra@100 True" }, texts);
                Assert.True(Dark(files[0], 100));
            });
        }

        // The rows go on to an added page (2 on the first): the frame marked Expand stretches over it, and the one
        // marked Expand with copy stands again on it from its margin (60) down to where it ends on the first page.
        [Fact]
        public void FramesMarkedExpandFollowTheRowsOntoTheAddedPage()
        {
            var objects = new[] { Post(), Frame(30, 280, 200, 33, 0), Frame(40, 290, 100, 38, 60) };
            Run(1, objects, bills => { }, (files, texts) =>
            {
                Assert.Equal(2, files.Length);
                var frames = texts.Where(t => t.StartsWith("@")).ToArray();
                Assert.Equal(new[] { "@280 True 1300", "@290 True 100", "@1160 True 330" }, frames);
            });
        }

        static string[][] Template() => new[] { Text("Faktura", 1, 50, 50), Back(Text("Villkor", 1, 50, 500)), Text("Sida ##/%%", 57, 50, 1000) };

        static string[] Back(string[] o) { o[o.Length - 1] = "True"; return o; }

        /// <summary>True when the page's row band at y (20 high, x 50 to 250) has dark pixels.</summary>
        static bool Dark(string file, int y)
        {
            using (var page = new Bitmap(file))
                return Enumerable.Range(50, 200).SelectMany(x => Enumerable.Range(y, 20).Select(v => page.GetPixel(x, v).GetBrightness())).Any(b => b < 0.5);
        }

        /// <summary>
        /// Save file with the bill printing form's Save file button (after setup) into a new folder, with a version 2
        /// template of that many pages holding the objects; the check gets the saved files and each object's
        /// text@Y Visible (and its height for objects without text).
        /// </summary>
        static void Run(int pages, string[][] objects, Action<Ekonomi.PrintBill> setup, Action<string[], string[]> check)
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string template = folder + ".eet";
            try
            {
                using (var w = new BinaryWriter(File.Create(template)))
                    foreach (string value in new[] { "PrintTemplate2", pages.ToString(), "800", "1100", "10", "10", "780", "1080", "", "", "", "", objects.Length.ToString() }.Concat(objects.SelectMany(o => o)))
                        w.Write(value);
                MainWindow.Run(window =>
                {
                    var bills = BillXmlTests.Open(window, "SE556677889901");
                    window.Scalar("UPDATE Company SET BillPath1 = @path", "@path", template);
                    window.Seed("Company", "Active", true, "Name", "Andra");
                    typeof(Ekonomi.Form1).GetMethod("PrintBillForm_UpdateCompanyLists", Any).Invoke(window.Form, null);
                    window.Click("toolStripMenuItemPrintDocuments");
                    setup(bills);
                    MainWindow.Messages.Clear();
                    using (MainWindow.Choose((FolderBrowserDialog)typeof(Ekonomi.PrintBill).GetField("folderBrowserDialog", Any).GetValue(bills), folder))
                        MainWindow.Control<Button>(bills, "buttonSaveFile").PerformClick();
                    Assert.True(MainWindow.Messages.Count == 0, string.Join(" | ", MainWindow.Messages));
                    var texts = ((Array)typeof(Ekonomi.PrintBill).GetField("printObject", Any).GetValue(bills)).Cast<object>()
                        .TakeWhile(o => (bool)o.GetType().GetMethod("GetActive").Invoke(o, null))
                        .Select(o => new Func<string, object>(name => o.GetType().GetField(name, Any).GetValue(o)))
                        .Where(get => !get("Type").ToString().StartsWith("Post"))
                        .Select(get => get("Text") + "@" + get("Y") + " " + get("Visible") + (get("Text").Equals("") ? " " + get("Height") : "")).ToArray();
                    check(Directory.GetFiles(folder).OrderBy(f => f).ToArray(), texts);
                });
            }
            finally
            {
                Directory.Delete(folder, true);
                File.Delete(template);
            }
        }

        /// <summary>An Auto row of descriptions at Y 300, 2 on the first page and 10 on the next, from its Y 100.</summary>
        static string[] Post() => Text("", 32, 50, 300, 2, 2, 30, 5, 10, 100, 40);

        /// <summary>A rectangle with no text, marked at field 33 (Expand) or 38 (Expand with copy, with its margin).</summary>
        static string[] Frame(int x, int y, int height, int flag, int margin)
        {
            string[] o = Text("", 1, x, y);
            o[13] = height.ToString();
            o[14] = o[flag] = "True";
            o[39] = margin.ToString();
            return o;
        }

        /// <summary>
        /// A text object of a version 2 template (as BillPostRowTests.Text, then Circle, Rotate and back page).
        /// </summary>
        static string[] Text(string text, int type, int x, int y, params int[] post)
        {
            int[] values = post.Concat(new[] { 1, 1, 50, 1, 1, 50, 50 }.Skip(post.Length)).ToArray();
            return new[] { "True", "Arial", "12", "0", "255", "0", "0", "0", "255", "0", "0", "0", "False", "20", "False", "0", "", text, "0", type.ToString(),
                "300", x.ToString(), y.ToString(), "1", "0", "0", "1", "False", "False", "False", "", "False", "False", "False", "False", "False", "0", "False",
                "False", "0", "0", "0", "0", "0", "0", "0" }.Concat(values.Select(v => v.ToString())).Concat(new[] { "False", "0", "False" }).ToArray();
        }
    }
}
