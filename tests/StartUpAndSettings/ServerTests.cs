/*
 * Starts a TcpListener on loopback so that a real port answers. A ServerSelection form is then
 * given a users file and set to that address and port over TCP. Pressing OK must leave
 * Server/SI.bin in the folder. The finally block stops the listener even when an assert fails.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Xunit;

namespace Tests.StartUpAndSettings
{
    /// <summary>
    /// The choice of server: a server that answers over TCP is saved for the next start.
    /// </summary>
    public class ServerTests
    {
        [Fact]
        public void ServerThatAnswersOverTcpIsSaved()
        {
            string folder = LoginTests.WriteUsersFile("anna", "pw");
            // Port 0 lets the system pick a free port, read back from LocalEndpoint below.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                using (var form = new global::Ekonomi.ServerSelection())
                {
                    form.mainDirectory = folder;
                    form.Show();
                    Application.DoEvents();
                    ((CheckBox)form.Controls.Find("checkBoxLocal", true)[0]).Checked = false;
                    ((ComboBox)form.Controls.Find("comboBoxName", true)[0]).Text = "server1";
                    ((CheckBox)form.Controls.Find("checkBoxTcp", true)[0]).Checked = true;
                    ((ComboBox)form.Controls.Find("comboBoxIP", true)[0]).Text = "127.0.0.1";
                    ((TextBox)form.Controls.Find("textBoxPort", true)[0]).Text = ((IPEndPoint)listener.LocalEndpoint).Port.ToString();
                    ((Button)form.Controls.Find("buttonOK", true)[0]).PerformClick();
                    // Only the file's existence is checked, not what it holds.
                    Assert.True(File.Exists(folder + "Server/SI.bin"));
                }
            }
            finally
            {
                listener.Stop();
            }
        }
    }
}
