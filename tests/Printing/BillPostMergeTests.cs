using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.Printing
{
    /// <summary>
    /// The Advanced options of bill printing on the post rows: Save file puts bill 1001 (BillXmlTests.Open: consulting
    /// of template number 0, 2 hours at 500 less 10 %, a book without template, a fee of 50) with the lines each test
    /// adds through a template of one row of description, quantity, price each and amount, and an administration fee.
    /// </summary>
    public class BillPostMergeTests
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        static readonly string Base = "Konsulttimmar|2|" + Price(500) + "|" + Price(900) + ",Bok|1|" + Price(100) + "|" + Price(100);

        // Licenses of template number 200 (A, B, A at 100, A at 80) and an administration fee marked BillFee.
        [Fact]
        public void MergeIdenticalItemsJoinsTheLinesOfTheNumbersTemplates()
        {
            Run(window =>
            {
                long licence = window.Seed("TemplateService", "Active", true, "Name", "Licens", "Number", 200L, "Unit", "ST");
                foreach (var post in new[] { ("Licens A", 1.0, 100.0), ("Licens B", 3.0, 100.0), ("Licens A", 1.0, 100.0), ("Licens A", 1.0, 80.0) })
                    window.Seed("ServicePost", "Active", true, "BillID", 1, "Description", post.Item1, "Amount", post.Item2, "Price", post.Item3, "VatPercent", 25.0, "TemplateServiceID", licence);
                window.Seed("FeePost", "Active", true, "BillID", 1, "BillRemindID", -1, "Description", "Aviavgift", "Price", 25.0, "VatPercent", 25.0, "BillFee", true);
            }, print =>
            {
                string[] lines = { "Licens A|1|" + Price(100) + "|" + Price(100), "Licens B|3|" + Price(100) + "|" + Price(300), "Licens A|1|" + Price(80) + "|" + Price(80), "Fakturaavgift|1|" + Price(50) + "|" + Price(50) };
                // As the form opens: the fee marked BillFee stands apart, in the fee object; nothing merged.
                Assert.Equal(Rows(Base, lines[0], lines[1], lines[0], lines[2], lines[3], "Fee " + Price(25)), print(bills => { }));
                // Identical: the same template, price and description; the fee back among the rows when not separated.
                Assert.Equal(Rows(Base, "Licens A|2|" + Price(100) + "|" + Price(200), lines[1], lines[2], lines[3], "Aviavgift|1|" + Price(25) + "|" + Price(25), "Fee X"), print(bills =>
                {
                    Box(bills, "checkBoxMerge").Checked = true;
                    MainWindow.Control<TextBox>(bills, "textBoxMerge").Text = "100;200";
                    Box(bills, "checkBoxBillFee").Checked = false;
                }));
                // Ignoring the description, at most 2 posts a line.
                Assert.Equal(Rows(Base, "Licens A|4|" + Price(100) + "|" + Price(400), lines[0], lines[2], lines[3], "Fee " + Price(25)), print(bills =>
                {
                    Box(bills, "checkBoxMerge").Checked = Box(bills, "checkBoxMergeIgnore").Checked = Box(bills, "checkBoxMergeMax").Checked = true;
                    MainWindow.Control<TextBox>(bills, "textBoxMerge").Text = "2%";
                    MainWindow.Control<TextBox>(bills, "textBoxMergeMax").Text = "2";
                }));
                // Descriptions joined with the separator, at most 20 characters; a number the pattern lacks merges nothing.
                Assert.Equal(Rows(Base, "Licens A / Licens B|4|" + Price(100) + "|" + Price(400), lines[0], lines[2], lines[3], "Fee " + Price(25)), print(bills =>
                {
                    Box(bills, "checkBoxMerge").Checked = Box(bills, "checkBoxMergeDescription").Checked = Box(bills, "checkBoxMergeLength").Checked = true;
                    MainWindow.Control<TextBox>(bills, "textBoxMergeDivider").Text = " / ";
                    MainWindow.Control<TextBox>(bills, "textBoxMergeLength").Text = "20";
                    MainWindow.Control<TextBox>(bills, "textBoxMerge").Text = "200";
                }));
                Assert.Equal(Rows(Base, lines[0], lines[1], lines[0], lines[2], lines[3], "Fee " + Price(25)), print(bills =>
                {
                    Box(bills, "checkBoxMerge").Checked = true;
                    MainWindow.Control<TextBox>(bills, "textBoxMerge").Text = "20";
                }));
            });
        }

        // Three posts of agreement order 5 (template number 300, 1 200 a year billed 3 months: 300 each), two of the
        // contract period from 2024 and one from 2025.
        [Fact]
        public void MergeOrderJoinsAnAgreementsPostsAndMultiSpreadsALineOverTheMonths()
        {
            Run(window =>
            {
                long rent = window.Seed("TemplateAgreement", "Active", true, "Name", "Hyra", "Number", 300L, "Unit", "MÅN");
                foreach (int year in new[] { 2024, 2024, 2025 })
                    window.Seed("AgreementPost", "Active", true, "BillID", 1, "OrderAgreementID", 5, "TemplateAgreementID", rent, "Description", "Hyra", "Amount", 1.0, "Price", 1200.0,
                        "BillIntervall", 3.0, "VatPercent", 25.0, "StartDate", new DateTime(year, 1, 1));
            }, print =>
            {
                string fee = "Fakturaavgift|1|" + Price(50) + "|" + Price(50);
                // The price is added up, within one contract period.
                Assert.Equal(Rows(Base, "Hyra|1|" + Price(2400) + "|" + Price(600), "Hyra|1|" + Price(1200) + "|" + Price(300), fee, "Fee " + Price(0)), print(bills =>
                {
                    Box(bills, "checkBoxMergeOrder").Checked = true;
                    MainWindow.Control<TextBox>(bills, "textBoxMergeOrder").Text = "300";
                }));
                // Every period, the quantity added up instead.
                Assert.Equal(Rows(Base, "Hyra|3|" + Price(1200) + "|" + Price(900), fee, "Fee " + Price(0)), print(bills =>
                {
                    Box(bills, "checkBoxMergeOrder").Checked = Box(bills, "checkBoxMergeOrderAgreement").Checked = Box(bills, "checkBoxMergeOrderAmount").Checked = true;
                    MainWindow.Control<TextBox>(bills, "textBoxMergeOrder").Text = "300";
                }));
                // 3 months: the quantity times 3, the amount (before discount) over the new quantity; the book has no number.
                string month = "Hyra|3|" + Price(100) + "|" + Price(300);
                Assert.Equal(Rows("Konsulttimmar|6|" + Price(500.0 / 3) + "|" + Price(900), "Bok|1|" + Price(100) + "|" + Price(100), month, month, month, fee, "Fee " + Price(0)), print(bills =>
                {
                    Box(bills, "checkBoxMulti").Checked = true;
                    MainWindow.Control<ComboBox>(bills, "comboBoxMulti").Text = "3";
                    MainWindow.Control<TextBox>(bills, "textBoxMulti").Text = "300;0";
                }));
            });
        }

        static string Price(double value) => value.ToString("0.00");

        static string[] Rows(params string[] rows) => string.Join(",", rows).Split(',');

        static CheckBox Box(Form form, string name) => MainWindow.Control<CheckBox>(form, name);

        /// <summary>
        /// Seeds bill 1001 and the lines, then the job's print: the Advanced options as they stand at the start, then as
        /// its action sets them, Save file into a new folder; it gives the post rows as description|quantity|each|amount
        /// and "Fee " with the administration fee object's text.
        /// </summary>
        static void Run(Action<MainWindow> seed, Action<Func<Action<Ekonomi.PrintBill>, string[]>> job)
        {
            var types = typeof(Ekonomi.PrintBill).GetNestedType("TextTypes", BindingFlags.NonPublic);
            Func<string, int> type = name => Convert.ToInt32(Enum.Parse(types, name));
            var objects = new[] { "PostDescription", "PostAmount", "PostEachPriceExcl", "PostPriceExclDiscounted" }
                .Select((name, i) => BillPostRowTests.Text("", type(name), 0, 50 + 150 * i, 300, false, false, 10, 20, 30))
                .Concat(new[] { BillPostRowTests.Text("X", type("BillFee"), 0, 50, 1000, false, false) }).ToArray();
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            string template = folder + ".eet";
            try
            {
                using (var w = new BinaryWriter(File.Create(template)))
                    foreach (string value in new[] { "PrintTemplate0", "1", "800", "1100", "10", "10", "780", "1080", "", "", "", "", objects.Length.ToString() }.Concat(objects.SelectMany(o => o)))
                        w.Write(value);
                MainWindow.Run(window =>
                {
                    var bills = BillXmlTests.Open(window, "SE556677889901");
                    seed(window);
                    window.Scalar("UPDATE Company SET BillPath1 = @path", "@path", template);
                    window.Seed("Company", "Active", true, "Name", "Andra");
                    typeof(Ekonomi.Form1).GetMethod("PrintBillForm_UpdateCompanyLists", Any).Invoke(window.Form, null);
                    window.Click("toolStripMenuItemPrintDocuments");
                    var start = bills.Controls.Find("groupBoxAdvanced", true)[0].Controls.OfType<Control>().ToDictionary(c => c, c => c is CheckBox box ? box.Checked.ToString() : c.Text);
                    job(options =>
                    {
                        foreach (var control in start)
                            if (control.Key is CheckBox box) box.Checked = control.Value == "True"; else control.Key.Text = control.Value;
                        options(bills);
                        Directory.CreateDirectory(folder);
                        MainWindow.Messages.Clear();
                        using (MainWindow.Choose((FolderBrowserDialog)typeof(Ekonomi.PrintBill).GetField("folderBrowserDialog", Any).GetValue(bills), folder))
                            MainWindow.Control<Button>(bills, "buttonSaveFile").PerformClick();
                        Directory.Delete(folder, true);
                        Assert.True(MainWindow.Messages.Count == 0, string.Join(" | ", MainWindow.Messages));
                        var posts = new List<Tuple<int, int, string>>();
                        string fee = null;
                        foreach (object o in (Array)typeof(Ekonomi.PrintBill).GetField("printObject", Any).GetValue(bills))
                        {
                            Func<string, object> get = name => o.GetType().GetField(name, Any).GetValue(o);
                            if (!(bool)o.GetType().GetMethod("GetActive").Invoke(o, null)) break;
                            if (get("Type").ToString() == "BillFee") fee = "Fee " + get("Text");
                            else if (get("Type").ToString().StartsWith("Post")) posts.Add(Tuple.Create(Convert.ToInt32(get("Y")), Convert.ToInt32(get("X")), (string)get("Text")));
                        }
                        return posts.GroupBy(p => p.Item1).OrderBy(g => g.Key).Select(g => string.Join("|", g.OrderBy(p => p.Item2).Select(p => p.Item3))).Concat(new[] { fee }).ToArray();
                    });
                });
            }
            finally
            {
                if (Directory.Exists(folder)) Directory.Delete(folder, true);
                File.Delete(template);
            }
        }
    }
}
