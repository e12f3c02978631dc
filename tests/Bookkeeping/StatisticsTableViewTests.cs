/*
 * Checks that the 3D menu item of a statistics view turns the chart to 3D while the title typed in
 * the menu's text box stays shown. The view is prepared by the same calls, in the same order, that
 * ready it before it is filled.
 */
using System.Reflection;
using System.Windows.Forms;
using Ekonomi;
using Xunit;

namespace Tests.Bookkeeping
{
    public class StatisticsTableViewTests
    {
        [Fact]
        public void ThreeDFromTheMenuTurnsTheChartAndShowsItsTitle()
        {
            using (var form = new StatisticsTableView())
            {
                // Made ready as StatisticsData makes a view ready before it fills it.
                form.AsignStandardValues();
                form.UpdateMenuFromChart();
                form.AsignStandardColorsAndFonts();
                form.toolStripTextBoxTitle.Text = "Sales";
                form.Show();
                Application.DoEvents();
                // The menu item is a non-public instance field, so it is read by reflection.
                // GetField returns null if no field has this name, and GetValue would then throw.
                var item = (ToolStripMenuItem)typeof(StatisticsTableView).GetField("ToolStripMenuItem3D", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                item.PerformClick();
                Assert.True(form.chart.ChartAreas[0].Area3DStyle.Enable3D);
                // The first title must keep the text from toolStripTextBoxTitle after the redraw
                // to 3D and stay visible.
                Assert.Equal("Sales", form.chart.Titles[0].Text);
                Assert.True(form.chart.Titles[0].Visible);
            }
        }
    }
}
