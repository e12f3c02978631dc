using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.StartUpAndSettings
{
    /// <summary>
    /// About's update check: the maker's update server is stood in for by Python's http.server on
    /// 127.0.0.1:80, reached through the name the code asks (vendor.example, added to the hosts file
    /// for the test and removed after), serving downloads/version.txt; About is opened from the main window's menu.
    /// </summary>
    public class AboutUpdateTests
    {
        [Fact]
        public void UpdateCheckReportsTheServedVersion()
        {
            string root = Path.Combine(Path.GetTempPath(), "update" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "downloads"));
            File.WriteAllText(Path.Combine(root, "downloads", "version.txt"), "9.0.0.1\n");
            string hosts = File.ReadAllText("/etc/hosts");
            bool added = !hosts.Split('\n').Any(l => l.Split(' ', '\t').Contains("vendor.example"));
            if (added)
            {
                File.AppendAllText("/etc/hosts", (hosts.EndsWith("\n") ? "" : "\n") + "127.0.0.1 vendor.example\n");
            }
            Process server = Process.Start(new ProcessStartInfo("python3", "-m http.server 80 --bind 127.0.0.1 --directory " + root) { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true });
            try
            {
                for (int i = 0; i < 100; i++)
                {
                    try { using (new TcpClient("127.0.0.1", 80)) break; } catch (SocketException) { Thread.Sleep(100); }
                }
                using (var window = MainWindow.Start())
                {
                    window.Click("toolStripMenuItemAbout");
                    var form = window.Find<Form>("AboutForm");
                    window.Activate(form);
                    Label label = (Label)form.Controls.Find("labelVersion2", true)[0];
                    for (int i = 0; i < 600 && !label.Text.Contains("9.0.0.1"); i++)
                    {
                        Application.DoEvents();
                        Thread.Sleep(50);
                    }
                    Assert.True(label.Text.StartsWith("1.2.5.6 (") && label.Text.Contains("9.0.0.1"), label.Text + " | " + string.Join(" | ", MainWindow.Messages));
                    // The server's edition and version, asked on the connection the user logged in to.
                    Assert.Contains("Edition", form.Controls.Find("labelSql2", true)[0].Text);
                }
            }
            finally
            {
                server.Kill();
                if (added)
                {
                    File.WriteAllText("/etc/hosts", hosts);
                }
                Directory.Delete(root, true);
            }
        }
    }
}
