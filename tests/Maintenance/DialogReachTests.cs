using System.Reflection;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.Maintenance
{
    /// <summary>
    /// The backup, log, history, accounts and VAT dialogs, opened from the main window's menus at 1280x1024 (on the chosen
    /// ticket, as History needs): every input, button and list they show is where a mouse reaches it.
    /// </summary>
    public class DialogReachTests
    {
        [Theory]
        [InlineData("ToolStripMenuItemDatabaseBackup", "DatabaseBackupForm")]
        [InlineData("ToolStripMenuItemBackupFiles", "BackupFilesForm")]
        [InlineData("ToolStripMenuItemLogText", "LogListForm")]
        [InlineData("ToolStripMenuItemLogTransaction", "LogTransactionForm")]
        [InlineData("ToolStripMenuItemHistory", "HistoryForm")]
        [InlineData("ToolStripMenuItemAccounts", "AccountsForm")]
        [InlineData("toolStripMenuItemVat", "VatForm")]
        public void DialogShowsEveryControlWithinReach(string menu, string field)
        {
            using (var window = MainWindow.Start())
            {
                window.Maximize();
                long id = window.Seed("Ticket", "Active", true, "Number", 5L, "Title", "Old");
                typeof(Ekonomi.Form1).GetField("currentMainTicket", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(window.Form, id.ToString());
                window.Find<TabControl>("tabControlMain").SelectedTab = window.Find<TabPage>("tabPageMainTicket");
                window.Click(menu);
                var form = window.Find<Form>(field);
                window.Activate(form);
                Assert.True(form.Visible, string.Join(" | ", MainWindow.Messages));
                Assert.Empty(MainWindow.Unreachable(form));
            }
        }
    }
}
