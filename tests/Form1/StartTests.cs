using Tests.Support;
using Xunit;

namespace Tests.Form1
{
    public class StartTests
    {
        // The program's start: the main window loads, finds its local server and users file,
        // and the log-in as admin on the connection "Ekonomi" opens the session.
        [Fact]
        public void StartLogsIn()
        {
            using (var window = MainWindow.Start())
            {
                Assert.True(Ekonomi.Module1.g_loggedIn, string.Join(" | ", MainWindow.Messages));
                Assert.Equal("admin", window.Find<object>("currentUserName"));
            }
        }
    }
}
