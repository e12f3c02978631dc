using System;
using System.Collections.Generic;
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
    /// The bill's lines on its printed pages: Save file in bill printing puts bill 1001 (BillXmlTests.Open: 2 hours
    /// of consulting at 500 less 10 %, a book of 100, a fee of 50) through a template whose post objects make its rows.
    /// </summary>
    public class BillPostRowTests
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        // An Auto row of text and amount at Y 300, 30 apart; a numbered text for line 2 and one for line 5, which the
        // bill lacks: the three lines stand on one page, each at its place, and the page shows the third.
        [Fact]
        public void SaveFilePrintsEachLineOfTheBillAsARowOfThePostObjects()
        {
            Run(new[] { Post(32, 0, 50, 300, 10, 20, 30), Post(36, 0, 500, 300, 10, 20, 30), Post(32, 2, 50, 800), Post(32, 5, 50, 850) }, (folder, pages, rows) =>
            {
                Assert.Equal(new[] { "Bill_1001_1.png" }, Directory.GetFiles(folder).Select(Path.GetFileName));
                Assert.Equal(new[] { "Konsulttimmar@50,300", Price(900) + "@500,300", "Bok@50,800", "@50,850", "Bok@50,330", Price(100) + "@500,330",
                    "Fakturaavgift@50,360", Price(50) + "@500,360" }, rows);
                Assert.Equal(1, pages);
                using (var page = new Bitmap(Path.Combine(folder, "Bill_1001_1.png")))
                    Assert.Contains(Enumerable.Range(50, 200).SelectMany(x => Enumerable.Range(360, 20).Select(y => page.GetPixel(x, y).GetBrightness())), b => b < 0.5);
            });
        }

        // At most 2 lines on the first page (more than 2 give a new page): the third goes to an added page, 100 from its
        // top, and the total marked Move with it; the heading marked Copy stands on both pages, the bill is saved as two.
        [Fact]
        public void LinesBeyondTheFirstPagesLimitContinueOnAnAddedPage()
        {
            Run(new[] { Text("Faktura", 1, 0, 50, 50, false, true), Post(32, 0, 50, 300, 2, 2, 30, 5, 10, 100, 40), Text("Summa", 1, 0, 50, 900, true, false) }, (folder, pages, rows) =>
            {
                Assert.Equal(new[] { "Bill_1001_1.png", "Bill_1001_2.png" }, Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(f => f));
                Assert.Equal(2, pages);
                Assert.Equal(new[] { "Faktura@50,50", "Konsulttimmar@50,300", "Summa@50,2000", "Faktura@50,1150", "Bok@50,330", "Fakturaavgift@50,1200" }, rows);
            });
        }

        static string Price(double value) => value.ToString("0.00");

        /// <summary>
        /// Save file with the bill printing form's Save file button into a new folder, with a template of one page
        /// 800 x 1100 holding the objects; then the check gets the folder, the pages and each post object's text@X,Y.
        /// </summary>
        static void Run(string[][] objects, Action<string, int, string[]> check)
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string template = folder + ".eet";
            try
            {
                using (var w = new BinaryWriter(File.Create(template)))
                    foreach (string value in new[] { "PrintTemplate0", "1", "800", "1100", "10", "10", "780", "1080", "", "", "", "", objects.Length.ToString() }.Concat(objects.SelectMany(o => o)))
                        w.Write(value);
                MainWindow.Run(window =>
                {
                    var bills = BillXmlTests.Open(window, "SE556677889901");
                    window.Scalar("UPDATE Company SET BillPath1 = @path", "@path", template);
                    // With one company the menu leaves the company unchosen and Save file off; with two it chooses all.
                    window.Seed("Company", "Active", true, "Name", "Andra");
                    typeof(Ekonomi.Form1).GetMethod("PrintBillForm_UpdateCompanyLists", Any).Invoke(window.Form, null);
                    window.Click("toolStripMenuItemPrintDocuments");
                    MainWindow.Messages.Clear();
                    using (MainWindow.Choose((FolderBrowserDialog)typeof(Ekonomi.PrintBill).GetField("folderBrowserDialog", Any).GetValue(bills), folder))
                        MainWindow.Control<Button>(bills, "buttonSaveFile").PerformClick();
                    Assert.True(MainWindow.Messages.Count == 0, string.Join(" | ", MainWindow.Messages));
                    var rows = new List<string>();
                    foreach (object o in (Array)typeof(Ekonomi.PrintBill).GetField("printObject", Any).GetValue(bills))
                    {
                        Func<string, object> get = name => o.GetType().GetField(name, Any).GetValue(o);
                        if (!(bool)o.GetType().GetMethod("GetActive").Invoke(o, null)) break;
                        if (get("Type").ToString().StartsWith("Post") || get("Move").Equals(true) || get("CopyText").Equals(true))
                            rows.Add(get("Text") + "@" + get("X") + "," + get("Y"));
                    }
                    check(folder, (short)typeof(Ekonomi.PrintBill).GetField("intNumberPages", Any).GetValue(bills), rows.ToArray());
                });
            }
            finally
            {
                Directory.Delete(folder, true);
                File.Delete(template);
            }
        }

        /// <summary>
        /// A post object of a version 0 template: type (32 PostDescription, 36 PostPriceExclDiscounted), document post
        /// index (0 Auto), place, and its post values: first page's new-page count, maximum and Y to the next post, next
        /// page's new-page count, maximum, start Y and Y to the next post.
        /// </summary>
        static string[] Post(int type, int index, int x, int y, params int[] post) => Text("", type, index, x, y, false, false, post);

        /// <summary>A text object of a version 0 template, with its Move and Copy (the editor's page expansion).</summary>
        internal static string[] Text(string text, int type, int index, int x, int y, bool move, bool copy, params int[] post)
        {
            int[] values = post.Concat(new[] { 1, 1, 50, 1, 1, 50, 50 }.Skip(post.Length)).ToArray();
            return new[] { "True", "Arial", "12", "0", "255", "0", "0", "0", "255", "0", "0", "0", "False", "20", "False", "0", "", text, index.ToString(), type.ToString(),
                "300", x.ToString(), y.ToString(), "1", "0", "0", "1", "False", "False", "False", "", "False", move.ToString(), "False", "False", "False", "0", copy.ToString(),
                "False", "0", "0", "0", "0", "0", "0", "0" }.Concat(values.Select(v => v.ToString())).ToArray();
        }
    }
}
