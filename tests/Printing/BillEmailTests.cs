/*
 * Drives the main window end to end, with Python's aiosmtpd module as a local SMTP server on a
 * free loopback port. A company, a customer, a bill and an e-mail template are seeded, and bill
 * printing is opened from the bill list. Its E-mail button and the e-mail form then queue a row in
 * the Email table, which is checked. Form1's server and port fields are then pointed at the local
 * server, and Send now is clicked. The server's output, gathered by a background reader, is polled
 * for the message. The finally block kills the server and deletes the template even when an
 * assertion fails.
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

namespace Tests.Printing
{
    /// <summary>Bills sent by e-mail from bill printing, from the program's start.</summary>
    public class BillEmailTests
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        // E-mail: the listed bill's page goes with an e-mail from the chosen template to its customer, the bill
        // is marked billed, and Form1's Send now delivers the e-mail with the page to the SMTP server.
        [Fact]
        public void EmailQueuesTheBillsPageToTheCustomerAndSendNowDeliversIt()
        {
            // Port 0 makes the OS pick a free loopback port, and the listener is stopped at once
            // so the SMTP process can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            // The -u flag keeps Python's output unbuffered, so each line the server prints reaches
            // the handler below while the test is still waiting.
            var smtp = Process.Start(new ProcessStartInfo("/usr/bin/python3", "-u -m aiosmtpd -n -l 127.0.0.1:" + port) { UseShellExecute = false, RedirectStandardOutput = true });
            var received = new StringBuilder();
            // OutputDataReceived fires on a background thread, so appends to the shared builder
            // are locked.
            smtp.OutputDataReceived += (s, e) => { lock (received) received.AppendLine(e.Data); };
            smtp.BeginOutputReadLine();
            // A random file name in the temp folder keeps runs from sharing a template.
            string template = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".eet");
            try
            {
                // BinaryWriter.Write(string) writes each value length-prefixed, in the sequence
                // the template file is read in.
                using (var w = new BinaryWriter(File.Create(template)))
                    foreach (string value in new[] { "Template", "1", "800", "1100", "10", "10", "780", "1080", "", "", "", "", "0" }) w.Write(value);
                using (var window = MainWindow.Start())
                {
                    // With two companies the list offers all of them, which the menu chooses.
                    window.Seed("Company", "Active", true, "Name", "Bolaget", "BillPath1", template);
                    window.Seed("Company", "Active", true, "Name", "Andra", "BillPath1", template);
                    // The subject expected below names Bolaget, so CompanyID 1 here is the first
                    // company seeded.
                    window.Seed("Customer", "Active", true, "CompanyID", 1, "CustomerNumber", 7, "Name", "Kund", "Email", "kund@example.com");
                    window.Seed("Bill", "Active", true, "BillNumber", 1001, "CustomerID", 1, "Billed", false);
                    // The Text column holds the UTF-8 bytes of the Base64 of the RTF body, and
                    // %COMPANYNAME% in the subject is replaced by the company name.
                    window.Seed("EmailTemplate", "Active", true, "Name", "Faktura", "Subject", "Bill from %COMPANYNAME%", "AddressFrom", "office@example.com",
                        "Text", Encoding.UTF8.GetBytes(Convert.ToBase64String(Encoding.UTF8.GetBytes(@"{\rtf1\ansi Hi %NAME%}"))));
                    window.Find<TabControl>("tabControlMain").SelectedTab = window.Find<TabPage>("tabPageMainBill");
                    window.Find<TabControl>("tabControlBill").SelectedTab = window.Find<TabPage>("tabPageBill");
                    // The row's first column is the bill number and the fourth the customer
                    // number, matching the seeded bill and customer.
                    window.Find<ListView>("listViewBill").Items.Add(new ListViewItem(new[] { "1001", "2024-01-01", "", "7", "Kund" }));
                    // The method is non-public, so it is reached by reflection; it fills the
                    // company lists of bill printing before the form opens.
                    typeof(Ekonomi.Form1).GetMethod("PrintBillForm_UpdateCompanyLists", Any).Invoke(window.Form, null);
                    var bills = window.Find<Ekonomi.PrintBill>("PrintBillForm");
                    bills.VisibleChanged += (s, e) => { if (bills.Visible) window.Activate(bills); };
                    window.Click("toolStripMenuItemPrintDocuments");
                    MainWindow.Control<CheckBox>(bills, "checkBoxMarkAsBilled").Checked = true;
                    MainWindow.Control<Button>(bills, "buttonEmail").PerformClick();
                    var email = bills.EmailAddForm;
                    // The application's messages are joined into the failure text, so a form that
                    // never showed explains why.
                    Assert.True(email.Visible, string.Join(" | ", MainWindow.Messages));
                    window.Activate(email);
                    email.comboBoxTemplate.Text = "Faktura";
                    email.radioButtonFromTemplate.Checked = true;
                    email.checkBoxToCustomer.Checked = true;
                    email.buttonOK.PerformClick();
                    // Lets the window messages queued by OK run before the database is read.
                    Application.DoEvents();
                    Assert.True("kund@example.com".Equals(window.Scalar("SELECT AddressTo FROM Email")), string.Join(" | ", MainWindow.Messages));
                    Assert.Equal("Bill from Bolaget", window.Scalar("SELECT Subject FROM Email"));
                    string attachment = (string)window.Scalar("SELECT Attachments FROM Email");
                    // The page is saved as Bill_<bill number>_<page>.png.
                    Assert.EndsWith("Bill_1001_1.png", attachment);
                    Assert.True(File.Exists(attachment));
                    Assert.Equal(true, window.Scalar("SELECT Billed FROM Bill"));
                    // The SMTP server and port, as the settings window sets them.
                    typeof(Ekonomi.Form1).GetField("emailSmptServer", Any).SetValue(window.Form, "127.0.0.1");
                    typeof(Ekonomi.Form1).GetField("emailPort", Any).SetValue(window.Form, port.ToString());
                    window.Click("toolStripMenuItemEmailSendNow");
                    Assert.True((bool)window.Scalar("SELECT Sent FROM Email"), string.Join(" | ", MainWindow.Messages) + window.Scalar("SELECT ErrorMessage FROM Email"));
                }
                // Waits up to 50 × 100 ms, about 5 seconds, for the server to print the
                // attachment's name, stopping as soon as it appears.
                for (int i = 0; i < 50 && !received.ToString().Contains("Bill_1001_1.png"); i++) System.Threading.Thread.Sleep(100);
                Assert.Contains("Subject: Bill from Bolaget", received.ToString());
                Assert.Contains("Bill_1001_1.png", received.ToString());
            }
            finally
            {
                if (!smtp.HasExited) smtp.Kill();
                File.Delete(template);
            }
        }
    }
}
