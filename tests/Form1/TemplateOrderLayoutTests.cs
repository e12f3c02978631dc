/*
 * Checks, for each of the six template and order sub-tabs of the maximized main window, that no
 * control on the page is unreachable and that no visible button's text is wider than the button.
 * Each case selects the main tab, then the sub-tab, and pumps messages so the layout has settled
 * before anything is measured.
 */
using System.Linq;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.Form1
{
    // The template and order tabs of the maximized main window at 1280x1024, as ResizeForm lays them out.
    public class TemplateOrderLayoutTests
    {
        [Theory]
        [InlineData("tabPageTemplate", "tabControlTemplate", "tabPageTemplateFee")]
        [InlineData("tabPageTemplate", "tabControlTemplate", "tabPageTemplateService")]
        [InlineData("tabPageTemplate", "tabControlTemplate", "tabPageTemplateAgreement")]
        [InlineData("tabPageOrder", "tabControlOrder", "tabPageOrderFee")]
        [InlineData("tabPageOrder", "tabControlOrder", "tabPageOrderService")]
        [InlineData("tabPageOrder", "tabControlOrder", "tabPageOrderAgreement")]
        public void EveryControlOfThePageCanBeClickedAndEveryButtonShowsItsWholeText(string main, string control, string name)
        {
            MainWindow.Run(window =>
            {
                window.Maximize();
                window.Find<TabControl>("tabControlMain").SelectedTab = window.Find<TabPage>(main);
                var page = window.Find<TabPage>(name);
                window.Find<TabControl>(control).SelectedTab = page;
                Application.DoEvents();

                Assert.Empty(MainWindow.Unreachable(page));
                // TextRenderer measures the text in the button's own font; only visible buttons
                // count, and the names of clipped ones are what the assertion prints.
                Assert.Empty(Descendants(page).OfType<Button>().Where(b => b.Visible && TextRenderer.MeasureText(b.Text, b.Font).Width > b.Width).Select(b => b.Name));
            });
        }

        /// <summary>
        /// Depth first, each control before its children, over the whole tree below root, root
        /// itself excluded.
        /// </summary>
        static System.Collections.Generic.IEnumerable<Control> Descendants(Control root) =>
            root.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
    }
}
