using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.Form1
{
    /// <summary>The document and stock tabs of the maximized main window: every input, button and list can be reached.</summary>
    public class DocumentStockLayoutTests
    {
        // Each page as ResizeForm lays it out at 1280x1024: the customer and document boxes side by side above the
        // split description/agreement and search/list panels, the button grid at the right; stock's product and
        // transaction boxes above its two lists.
        [Theory]
        [InlineData("tabPageDocument", "tabPageCancelConfirm")]
        [InlineData("tabPageDocument", "tabPageCustomerDocument")]
        [InlineData("tabPageDocument", "tabPageAgreementDocument")]
        [InlineData("tabPageStock", null)]
        public void EveryControlOfThePageCanBeReached(string main, string page)
        {
            using (var window = MainWindow.Start())
            {
                window.Maximize();
                window.Find<TabControl>("tabControlMain").SelectedTab = window.Find<TabPage>(main);
                if (page != null) window.Find<TabControl>("tabControlDocument").SelectedTab = window.Find<TabPage>(page);
                Application.DoEvents();
                Assert.Empty(MainWindow.Unreachable(window.Find<TabPage>(page ?? main)));
            }
        }
    }
}
