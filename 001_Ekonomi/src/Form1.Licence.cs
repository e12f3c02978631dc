using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;

namespace Ekonomi
{
    /// <summary>
    /// The licence, registration, time check and program update members Form1 calls.
    /// </summary>
    public partial class Form1 : Form
    {
        /// <summary>
        /// The licence types that keep every control (the values the agreement, stock and server
        /// checks test for: 33 and 55).
        /// </summary>
        private enum LicenseTypes : short
        {
            Full = 33,
            SalesTools = 55
        }

        /// <summary>
        /// The licence types of the editions whose customer search also fills the customer grid.
        /// </summary>
        private enum LicenseType : short
        {
            BrabevelEkonomiAnalys = 77,
            BrabevelEkonomiAnalys2014 = 99
        }

        /// <summary>
        /// Set by CheckProductLicence when this computer's serial has passed its last valid day.
        /// </summary>
        private bool licenceExpired;

        /// <summary>
        /// Reads the licence: the serial the registration program stores (value SK of the
        /// program's registry key, as GetRegistryValue reads it), in the form the registration
        /// program writes it (EnCryptInt with 3, 3, 0, 3, 3, 4 of: this computer's key,
        /// GetWindowsIDKey, 14 digits; the last valid day, yyyyMMdd; the licence type, 2 digits).
        /// Without a serial, or with one that is unreadable, for another computer or past its day,
        /// licenseType stays as it is (0, no licence).
        /// </summary>
        private void CheckProductLicence()
        {
            string serial = GetRegistryValue("SK");
            if (serial == "")
            {
                return;
            }
            try
            {
                string text = DeCryptInt(serial, 3, 3, 0, 3, 3, 4);
                if (text.Length < 24 || text.Substring(0, 14) != GetWindowsIDKey())
                {
                    return;
                }
                if (DateTime.ParseExact(text.Substring(14, 8), "yyyyMMdd", CultureInfo.InvariantCulture) < DateTime.Today)
                {
                    licenceExpired = true;
                    return;
                }
                licenseType = Convert.ToInt16(text.Substring(22, 2));
            }
            catch (Exception ex)
            {
                SaveErrorLogEntry(DateTime.Now, "The licence could not be read", ex.Message);
            }
        }

        /// <summary>
        /// When this computer's licence has expired, says so and offers to register the program.
        /// </summary>
        private void CheckProductExpiration()
        {
            if (!licenceExpired)
            {
                return;
            }
            string text;
            if (selectedLanguage == "en")
                text = "The licence has expired. Do you want to register the program?";
            else if (selectedLanguage == "no")
                text = "Lisensen har utløpt. Vil du registrere programmet?";
            else if (selectedLanguage == "de")
                text = "Licensen er udløbet. Vil du registrere programmet?";
            else if (selectedLanguage == "fi")
                text = "Lisenssi on vanhentunut. Haluatko rekisteröidä ohjelman?";
            else
                text = "Licensen har gått ut. Vill du registrera programmet?";
            if (MessageBox.Show(text, GetMessageTitle(text), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                AskRegisterProduct("renew");
            }
        }

        /// <summary>
        /// Starts the registration program with the given command ("renew": it starts this
        /// program again when done) and closes this one.
        /// </summary>
        private void AskRegisterProduct(string command)
        {
            try
            {
                Process.Start(mainDirectory + "EkonomiReg.exe", command);
                Close();
            }
            catch (Exception ex)
            {
                SaveErrorLogEntry(DateTime.Now, "Could not open the file EkonomiReg.exe.", ex.Message);
                MessageBox.Show("Could not open the file EkonomiReg.exe:\r\n\r\n" + ex.Message, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// The time of a NIST time server (its daytime answer on port 13: "JJJJJ YY-MM-DD
        /// HH:MM:SS ..." in UTC), or null when it does not answer in time.
        /// </summary>
        private DateTime? CheckNistServer(string server)
        {
            try
            {
                using (TcpClient client = new TcpClient())
                {
                    if (!client.ConnectAsync(server, 13).Wait(3000))
                    {
                        return null;
                    }
                    client.ReceiveTimeout = 3000;
                    using (StreamReader reader = new StreamReader(client.GetStream()))
                    {
                        string[] parts = reader.ReadToEnd().Trim().Split(' ');
                        return DateTime.ParseExact(parts[1] + " " + parts[2], "yy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal);
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// While the update reminder is on, tells of a newer version on the update server; the
        /// message's button starts the update (DisplayMessageForm_buttonOK_Click).
        /// </summary>
        private void DisplayUpdateMessage()
        {
            if (!ToolStripMenuItemUpdateRemind.Checked)
            {
                return;
            }
            string newestVersion = "";
            try
            {
                newestVersion = new WebClient().DownloadString("http://www.update-server.example/downloads/version.txt").Trim();
            }
            catch (WebException)
            {
            }
            if (newestVersion == "" || newestVersion == thisProgramVersion.Trim())
            {
                return;
            }
            string message, header, button;
            if (selectedLanguage == "en")
            {
                message = "Version " + newestVersion + " is available. Press the button below to download and install it now.";
                header = "A new version is available!";
                button = "Update";
            }
            else if (selectedLanguage == "no")
            {
                message = "Versjon " + newestVersion + " er tilgjengelig. Trykk på knappen nedenfor for å laste ned og installere den nå.";
                header = "En ny versjon er tilgjengelig!";
                button = "Oppdater";
            }
            else if (selectedLanguage == "de")
            {
                message = "Version " + newestVersion + " er tilgængelig. Tryk på knappen nedenfor for at hente og installere den nu.";
                header = "En ny version er tilgængelig!";
                button = "Opdater";
            }
            else if (selectedLanguage == "fi")
            {
                message = "Versio " + newestVersion + " on saatavilla. Lataa ja asenna se nyt painamalla alla olevaa painiketta.";
                header = "Uusi versio on saatavilla!";
                button = "Päivitä";
            }
            else
            {
                message = "Version " + newestVersion + " finns tillgänglig. Tryck på knappen nedanför för att ladda ner och installera den nu.";
                header = "En ny version finns tillgänglig!";
                button = "Uppdatera";
            }
            DisplayMessageForm.SetForm(true, button, header, message, "update");
            MakeDialogFormVisible(DisplayMessageForm);
        }

        /// <summary>
        /// Shows how much of the update has been downloaded in the wait window's title.
        /// </summary>
        private void timerDownload_Tick(object sender, EventArgs e)
        {
            FileInfo fileInfo = new FileInfo(strDownloadUpdateDirectory + "\\TeldeLioPatch.exe");
            if (downloadFileSize > 0 && fileInfo.Exists)
            {
                DownloadWaitForm.Text = (fileInfo.Length * 100 / downloadFileSize).ToString() + " %";
            }
        }

        /// <summary>
        /// The download has ended: a cancelled one is dropped, a failed one is reported, and a
        /// finished one is started (the patch installs the new version) and this program closes.
        /// </summary>
        private void backgroundWorkerUpdate_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            timerDownload.Stop();
            DownloadWaitForm.Visible = false;
            toolStripMenuItemUpdate.Enabled = true;
            if (strErrorMessageBackgroundWorkerUpdate == "#CANCELED")
            {
                return;
            }
            if (strErrorMessageBackgroundWorkerUpdate != "")
            {
                MessageBox.Show("The update could not be downloaded:\r\n\r\n" + strErrorMessageBackgroundWorkerUpdate.Replace("###", ""), strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            try
            {
                Process.Start(strDownloadUpdateDirectory + "\\TeldeLioPatch.exe");
                Close();
            }
            catch (Exception ex)
            {
                SaveErrorLogEntry(DateTime.Now, "Could not start the update.", ex.Message);
                MessageBox.Show("Could not start the update:\r\n\r\n" + ex.Message, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Closing the wait window cancels the update: what the download brings is dropped.
        /// </summary>
        private void DownloadWait_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (backgroundWorkerUpdate.IsBusy)
            {
                strErrorMessageBackgroundWorkerUpdate = "#CANCELED";
            }
            if (timerDownload != null)
            {
                timerDownload.Stop();
            }
            toolStripMenuItemUpdate.Enabled = true;
        }

        private void DownloadWait_buttonCancel_Click(object sender, EventArgs e)
        {
            DownloadWaitForm.Close();
        }
    }
}
