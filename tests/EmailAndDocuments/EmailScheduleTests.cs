/*
 * Starts the whole program through MainWindow, seeds rows into its database and checks how Form1
 * treats queued e-mails. The Send now tests point Form1's private server and port fields at a
 * local aiosmtpd process started with Python, then read its printed output to see which messages
 * arrived. The pickup test instead points at a port where nothing listens. The last test writes a
 * bill template file, queues a bill through the print and e-mail dialogs, and then empties the
 * temporary folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Tests.Support;
using Xunit;

namespace Tests.EmailAndDocuments
{
    /// <summary>Scheduled e-mails and the files of queued bill e-mails, from the program's start.</summary>
    public class EmailScheduleTests
    {
        /// <summary>
        /// Lets reflection reach Form1's private fields and methods as well as its public ones.
        /// </summary>
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// The Text column holds UTF-8 bytes of the Base64 form of the RTF; for example "AB" would
        /// be stored as the bytes of "QUI=".
        /// </summary>
        static byte[] Text(string rtf) => Encoding.UTF8.GetBytes(Convert.ToBase64String(Encoding.UTF8.GetBytes(rtf)));

        // Send now: a scheduled e-mail whose date is still to come waits (queued first, it is skipped), one whose
        // date has passed goes to the SMTP server.
        [Fact]
        public void SendNowLeavesAScheduledEmailUntilItsDate()
        {
            // Binding to port 0 makes the system pick a free port. The listener is stopped at once
            // so that the SMTP process can take that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            // -n runs aiosmtpd without switching user and -l sets its listen address. -u keeps
            // Python's output unbuffered, so each message's lines reach the redirected stdout as
            // they are printed.
            var smtp = Process.Start(new ProcessStartInfo("/usr/bin/python3", "-u -m aiosmtpd -n -l 127.0.0.1:" + port) { UseShellExecute = false, RedirectStandardOutput = true });
            var received = new StringBuilder();
            // Output arrives on a thread-pool thread, so every append is done under a lock on the
            // builder.
            smtp.OutputDataReceived += (s, e) => { lock (received) received.AppendLine(e.Data); };
            smtp.BeginOutputReadLine();
            try
            {
                using (var window = MainWindow.Start())
                {
                    // One e-mail is scheduled a day ahead and one an hour in the past, both
                    // flagged Scheduled.
                    foreach (var (subject, date) in new[] { ("Later", DateTime.Now.AddDays(1)), ("Due", DateTime.Now.AddHours(-1)) })
                        window.Seed("Email", "Active", true, "Scheduled", true, "DateScheduled", date, "AddressFrom", "office@example.com",
                            "AddressTo", "anna@example.com", "Subject", subject, "Text", Text(@"{\rtf1\ansi Hello}"));
                    // Set after start, so these values replace whatever server settings the
                    // program loaded; the port is stored as text.
                    typeof(Ekonomi.Form1).GetField("emailSmptServer", Any).SetValue(window.Form, "127.0.0.1");
                    typeof(Ekonomi.Form1).GetField("emailPort", Any).SetValue(window.Form, port.ToString());
                    window.Click("toolStripMenuItemEmailSendNow");
                    // MainWindow.Messages becomes the failure text, so a failed assert shows what
                    // the program reported.
                    Assert.True((bool)window.Scalar("SELECT Sent FROM Email WHERE Subject = 'Due'"), string.Join(" | ", MainWindow.Messages));
                    Assert.False((bool)window.Scalar("SELECT Sent FROM Email WHERE Subject = 'Later'"));
                }
                // Waits up to five seconds (50 × 100 ms) for the server's output, which can lag
                // behind the database update.
                for (int i = 0; i < 50 && !received.ToString().Contains("Subject: Due"); i++) System.Threading.Thread.Sleep(100);
                Assert.Contains("Subject: Due", received.ToString());
                // The Later e-mail must not reach the server at all, not merely stay unsent.
                Assert.DoesNotContain("Subject: Later", received.ToString());
            }
            finally
            {
                // The server runs until it is killed, so it is stopped here even when an assert
                // has failed.
                if (!smtp.HasExited) smtp.Kill();
            }
        }

        // Send now: a queued e-mail whose text is no Base64 is marked failed, and the e-mail queued after it still
        // goes to the SMTP server.
        [Fact]
        public void SendNowMarksAnUnreadableEmailFailedAndSendsTheNext()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var smtp = Process.Start(new ProcessStartInfo("/usr/bin/python3", "-u -m aiosmtpd -n -l 127.0.0.1:" + port) { UseShellExecute = false, RedirectStandardOutput = true });
            var received = new StringBuilder();
            smtp.OutputDataReceived += (s, e) => { lock (received) received.AppendLine(e.Data); };
            smtp.BeginOutputReadLine();
            try
            {
                using (var window = MainWindow.Start())
                {
                    // Priority puts Broken ahead of Fine in the queue, so the test shows that one
                    // failure does not stop the rest of the queue.
                    window.Seed("Email", "Active", true, "Priority", true, "AddressFrom", "office@example.com", "AddressTo", "anna@example.com",
                        "Subject", "Broken", "Text", Encoding.UTF8.GetBytes("{not base64}"));
                    window.Seed("Email", "Active", true, "AddressFrom", "office@example.com", "AddressTo", "anna@example.com",
                        "Subject", "Fine", "Text", Text(@"{\rtf1\ansi Hello}"));
                    typeof(Ekonomi.Form1).GetField("emailSmptServer", Any).SetValue(window.Form, "127.0.0.1");
                    typeof(Ekonomi.Form1).GetField("emailPort", Any).SetValue(window.Form, port.ToString());
                    window.Click("toolStripMenuItemEmailSendNow");
                    // The failed e-mail gets ErrorOnSend set and stays unsent.
                    Assert.True((bool)window.Scalar("SELECT ErrorOnSend FROM Email WHERE Subject = 'Broken'"), string.Join(" | ", MainWindow.Messages));
                    Assert.False((bool)window.Scalar("SELECT Sent FROM Email WHERE Subject = 'Broken'"));
                    Assert.True((bool)window.Scalar("SELECT Sent FROM Email WHERE Subject = 'Fine'"), string.Join(" | ", MainWindow.Messages));
                }
                for (int i = 0; i < 50 && !received.ToString().Contains("Subject: Fine"); i++) System.Threading.Thread.Sleep(100);
                Assert.Contains("Subject: Fine", received.ToString());
            }
            finally
            {
                if (!smtp.HasExited) smtp.Kill();
            }
        }

        // Send now with the SMTP server unreachable and the pickup folder on: the copy is saved there, but the
        // e-mail, which no recipient got, is marked failed, not sent.
        [Fact]
        public void SendNowMarksAnEmailFailedWhenOnlyThePickupCopyIsSaved()
        {
            // The port is only reserved and then released, so nothing listens on it and the SMTP
            // connection fails.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            // A uniquely named pickup folder, removed again in finally.
            string pickup = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(pickup);
            try
            {
                using (var window = MainWindow.Start())
                {
                    window.Seed("Email", "Active", true, "AddressFrom", "office@example.com", "AddressTo", "anna@example.com",
                        "Subject", "Copy", "Text", Text(@"{\rtf1\ansi Hello}"));
                    typeof(Ekonomi.Form1).GetField("emailSmptServer", Any).SetValue(window.Form, "127.0.0.1");
                    typeof(Ekonomi.Form1).GetField("emailPort", Any).SetValue(window.Form, port.ToString());
                    // Turns the pickup folder on, so a copy of each message is written to disk as
                    // well.
                    typeof(Ekonomi.Form1).GetField("emailSpecifiedPickupDirectory", Any).SetValue(window.Form, true);
                    typeof(Ekonomi.Form1).GetField("emailPickupDirectoryLocation", Any).SetValue(window.Form, pickup);
                    window.Click("toolStripMenuItemEmailSendNow");
                    // Exactly one file: the copy was written even though the connection failed.
                    Assert.Single(Directory.GetFiles(pickup));
                    Assert.False((bool)window.Scalar("SELECT Sent FROM Email"), string.Join(" | ", MainWindow.Messages));
                    Assert.True((bool)window.Scalar("SELECT ErrorOnSend FROM Email"));
                }
            }
            finally
            {
                Directory.Delete(pickup, true);
            }
        }

        // A bill e-mailed from bill printing keeps its page after Form1 empties the temporary folder, as it does
        // when the program closes: the queued e-mail still has its attachment to send at the next start.
        [Fact]
        public void QueuedBillEmailKeepsItsPageWhenTheTemporaryFolderIsEmptied()
        {
            // A temporary template file that the seeded companies use as BillPath1.
            string template = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".eet");
            try
            {
                using (var w = new BinaryWriter(File.Create(template)))
                    foreach (string value in new[] { "Template", "1", "800", "1100", "10", "10", "780", "1080", "", "", "", "", "0" }) w.Write(value);
                using (var window = MainWindow.Start())
                {
                    window.Seed("Company", "Active", true, "Name", "Bolaget", "BillPath1", template);
                    window.Seed("Company", "Active", true, "Name", "Andra", "BillPath1", template);
                    // CompanyID 1 ties the customer to the first company, and its Email gives the
                    // bill a recipient.
                    window.Seed("Customer", "Active", true, "CompanyID", 1, "CustomerNumber", 7, "Name", "Kund", "Email", "kund@example.com");
                    window.Seed("Bill", "Active", true, "BillNumber", 1001, "CustomerID", 1, "Billed", false);
                    window.Seed("EmailTemplate", "Active", true, "Name", "Faktura", "Subject", "Bill", "AddressFrom", "office@example.com", "Text", Text(@"{\rtf1\ansi Hi}"));
                    // Selecting the bill tab and adding a row for bill 1001 of customer number 7
                    // gives printing a bill to work on.
                    window.Find<TabControl>("tabControlMain").SelectedTab = window.Find<TabPage>("tabPageMainBill");
                    window.Find<TabControl>("tabControlBill").SelectedTab = window.Find<TabPage>("tabPageBill");
                    window.Find<ListView>("listViewBill").Items.Add(new ListViewItem(new[] { "1001", "2024-01-01", "", "7", "Kund" }));
                    // Called directly so that PrintBillForm has its company lists before it opens.
                    typeof(Ekonomi.Form1).GetMethod("PrintBillForm_UpdateCompanyLists", Any).Invoke(window.Form, null);
                    var bills = window.Find<Ekonomi.PrintBill>("PrintBillForm");
                    // Activation is not raised by showing a window here, so the print window is
                    // activated each time it becomes visible.
                    bills.VisibleChanged += (s, e) => { if (bills.Visible) window.Activate(bills); };
                    window.Click("toolStripMenuItemPrintDocuments");
                    MainWindow.Control<Button>(bills, "buttonEmail").PerformClick();
                    var email = bills.EmailAddForm;
                    window.Activate(email);
                    // Takes the text from the template Faktura and sends to the customer's own
                    // address.
                    email.comboBoxTemplate.Text = "Faktura";
                    email.radioButtonFromTemplate.Checked = true;
                    email.checkBoxToCustomer.Checked = true;
                    email.buttonOK.PerformClick();
                    Application.DoEvents();
                    string attachment = (string)window.Scalar("SELECT Attachments FROM Email");
                    // The attachment is the rendered first page of bill 1001, named
                    // Bill_1001_1.png.
                    Assert.True(attachment != null && attachment.EndsWith("Bill_1001_1.png"), string.Join(" | ", MainWindow.Messages));
                    // DeleteTemporaryFiles is the clean-up Form1 runs when the program closes; the
                    // queued attachment must survive it.
                    typeof(Ekonomi.Form1).GetMethod("DeleteTemporaryFiles", Any).Invoke(window.Form, null);
                    Assert.True(File.Exists(attachment), attachment);
                }
            }
            finally
            {
                File.Delete(template);
                // Removes the Email folder the run may leave under MainWindow.Directory; any
                // failure to delete it is ignored.
                try { Directory.Delete(MainWindow.Directory + "Email", true); } catch (Exception) { }
            }
        }
    }
}
