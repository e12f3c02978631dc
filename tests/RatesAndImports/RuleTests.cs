/*
 * Checks two forms without a database. The first is the OCR settings form's private Luhn helpers.
 * The second is the accounts import form's select-all menu item, which moves every row from the
 * not-import list to the import list and enables the start button.
 */
using System.Reflection;
using System.Windows.Forms;
using Ekonomi;
using Xunit;

namespace Tests.RatesAndImports
{
    public class RuleTests
    {
        static object Call(object form, string method, params object[] args)
        {
            // Only non-public instance methods are searched, and the arguments' runtime types pick
            // the overload.
            return form.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null,
                System.Array.ConvertAll(args, a => a.GetType()), null).Invoke(form, args);
        }

        // OCR references end in a Luhn check digit.
        [Fact]
        public void OcrCheckDigitIsLuhn()
        {
            using (var form = new OCRSettings())
            {
                Assert.Equal("3", Call(form, "GetLuhn", "7992739871"));
                // Hyphens and spaces are skipped, so the same digits give the same check digit,
                // while a letter gives "E" instead of a digit.
                Assert.Equal("3", Call(form, "GetLuhn", "799-273 9871"));
                Assert.Equal("E", Call(form, "GetLuhn", "79x"));
                // CheckLuhn takes the whole reference with its check digit last, so changing that
                // digit from 3 to 4 must fail.
                Assert.True((bool)Call(form, "CheckLuhn", "79927398713"));
                Assert.False((bool)Call(form, "CheckLuhn", "79927398714"));
            }
        }

        [Fact]
        public void AccountsImportSelectAllMovesEveryAccountToImport()
        {
            using (var form = new AccountsImport())
            {
                // Shown so that its Load runs before the lists are filled by hand.
                form.Show();
                var from = (ListView)form.Controls.Find("listViewNotImport", true)[0];
                var to = (ListView)form.Controls.Find("listViewImport", true)[0];
                foreach (var number in new[] { "1910", "3001" })
                {
                    var item = new ListViewItem(number);
                    item.SubItems.Add("Account " + number);
                    item.SubItems.Add("T");
                    from.Items.Add(item);
                }
                var menu = (ContextMenuStrip)typeof(AccountsImport).GetField("contextMenuStrip", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                // With nothing in the import list, the start button begins disabled.
                Assert.False(form.Controls.Find("buttonStartImport", true)[0].Enabled);
                menu.Items[0].PerformClick();
                Assert.Empty(from.Items);
                Assert.Equal(2, to.Items.Count);
                Assert.True(form.Controls.Find("buttonStartImport", true)[0].Enabled);
            }
        }
    }
}
