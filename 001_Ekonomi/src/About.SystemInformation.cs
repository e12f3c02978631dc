/*
 * Fills an About window with program, Windows, .NET, network and SQL Server details, read through
 * registry and WMI helpers that return an empty string or zero instead of throwing. On the first
 * activation after opening, About_Activated loads settings, connection and user, then UpdateValues
 * fills most labels at once and starts a background worker. The worker fetches the public IP and
 * the latest program version, and backgroundWorker_RunWorkerCompleted writes them to labels
 * afterwards on the UI thread. Shared state ties the steps together: formOpen stops repeat loads
 * while the window stays open, and getSQLdata decides whether UpdateValues queries the server.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Net;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Management;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using Microsoft.Win32;

namespace Ekonomi
{
    public partial class About : Form
    {
        /// <summary>
        /// Gives an administrator Full access on every entity and sets the search limits to
        /// Int16.MaxValue - 1 (32766), whatever was loaded; non-admins are left unchanged. It does
        /// not touch BackupRemote, ChangePassword or the Log flags.
        /// </summary>
        void EnsureFullRightsForAdmin()
        {
            // In case of wrong setting for admin, this function ensure that
            // the admin has full right to everything
            bool isTrue = true;
            if (loggedInUser.Admin == isTrue)
            {
                loggedInUser.CustomerRead = UserAccess.Full;
                loggedInUser.CustomerSaveNew = UserAccess.Full;
                loggedInUser.CustomerSaveChanges = UserAccess.Full;
                loggedInUser.CustomerDelete = UserAccess.Full;
                loggedInUser.CustomerMaxSearchResults = Int16.MaxValue - 1;
                loggedInUser.TemplateRead = UserAccess.Full;
                loggedInUser.TemplateSaveNew = UserAccess.Full;
                loggedInUser.TemplateSaveChanges = UserAccess.Full;
                loggedInUser.TemplateDelete = UserAccess.Full;
                loggedInUser.OrderRead = UserAccess.Full;
                loggedInUser.OrderSaveNew = UserAccess.Full;
                loggedInUser.OrderSaveChanges = UserAccess.Full;
                loggedInUser.OrderDelete = UserAccess.Full;
                loggedInUser.OrderMaxSearchResults = Int16.MaxValue - 1;
                loggedInUser.BillRead = UserAccess.Full;
                loggedInUser.BillSaveNew = UserAccess.Full;
                loggedInUser.BillSaveChanges = UserAccess.Full;
                loggedInUser.BillDelete = UserAccess.Full;
                loggedInUser.BillMaxSearchResults = Int16.MaxValue - 1;
                loggedInUser.PaymentRead = UserAccess.Full;
                loggedInUser.PaymentSaveNew = UserAccess.Full;
                loggedInUser.PaymentSaveChanges = UserAccess.Full;
                loggedInUser.PaymentDelete = UserAccess.Full;
                loggedInUser.PaymentMaxSearchResults = Int16.MaxValue - 1;
                loggedInUser.VerificationRead = UserAccess.Full;
                loggedInUser.VerificationSaveNew = UserAccess.Full;
                loggedInUser.VerificationSaveChanges = UserAccess.Full;
                loggedInUser.VerificationDelete = UserAccess.Full;
                loggedInUser.CompanyRead = UserAccess.Full;
                loggedInUser.CompanySaveNew = UserAccess.Full;
                loggedInUser.CompanySaveChanges = UserAccess.Full;
                loggedInUser.CompanyDelete = UserAccess.Full;
                loggedInUser.TicketRead = UserAccess.Full;
                loggedInUser.TicketSaveNew = UserAccess.Full;
                loggedInUser.TicketSaveChanges = UserAccess.Full;
                loggedInUser.TicketDelete = UserAccess.Full;
                loggedInUser.DocumentRead = UserAccess.Full;
                loggedInUser.DocumentSaveNew = UserAccess.Full;
                loggedInUser.DocumentSaveChanges = UserAccess.Full;
                loggedInUser.DocumentDelete = UserAccess.Full;
                loggedInUser.DocumentMaxSearchResults = Int16.MaxValue - 1;
                loggedInUser.OfferRead = UserAccess.Full;
                loggedInUser.OfferSaveNew = UserAccess.Full;
                loggedInUser.OfferSaveChanges = UserAccess.Full;
                loggedInUser.OfferDelete = UserAccess.Full;
                loggedInUser.OfferMaxSearchResults = Int16.MaxValue - 1;
                loggedInUser.Print = true;
                loggedInUser.Settings = true;
                loggedInUser.Backup = true;
                loggedInUser.PrintTemplate = true;
                loggedInUser.MassUpdate = true;
                loggedInUser.Export = true;
                loggedInUser.Email = true;
            }
        }

        private string GetRegistryValue(string name)
        {
            string result = null;
            // OpenSubKey returns null when the key is absent; the GetValue call below then throws
            // and is caught, so the result stays "".
            RegistryKey key = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey("TeldeLio.Main\\");
            result = "";
            try
            {
                // A missing value also lands in the catch, because ToString is called on the null
                // that GetValue returns.
                result = key.GetValue(name).ToString();
            }
            catch (Exception)
            {
            }

            if (result != null)
            {
                return result;
            }
            return "";
        }

        /// <summary>
        /// Reads the major number from both the Version and svcVersion values and returns the
        /// larger one, or 0 when neither parses. Example: "9.11.x" and "11.0.x" give 9 and 11, so
        /// 11 is returned.
        /// </summary>
        private int GetIEVersion()
        {
            string resultStr;
            String resultStr2 = null;

            resultStr = null;

            RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Internet Explorer");
            int resultInt1 = 0;
            int resultInt2 = 0;

            try
            {
                resultStr2 = key.GetValue("Version").ToString();
                // Keeps only the text before the first dot, so "11.0.9600" becomes "11" before
                // conversion.
                resultStr2 = resultStr2.Split('.')[0];
                resultInt1 = Convert.ToInt32(resultStr2);
            }
            catch (Exception)
            {
            }
            try
            {
                resultStr = key.GetValue("svcVersion").ToString();
                resultStr = resultStr.Split('.')[0];
                resultInt2 = Convert.ToInt32(resultStr);
            }
            catch (Exception)
            {
            }

            if (resultInt1 > resultInt2)
            {
                return resultInt1;
            }
            return resultInt2;
        }

        /// <summary>
        /// Returns the emulation-mode value stored for one executable name, as text, or "" when the
        /// key or value is missing.
        /// </summary>
        private string GetIEEmulationVersion()
        {
            string resultStr = null;

            RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Internet Explorer\\Main\\FeatureControl\\FEATURE_BROWSER_EMULATION");
            resultStr = "";
            try
            {
                resultStr = key.GetValue("EE.exe").ToString();
            }
            catch (Exception)
            {
            }

            return resultStr;
        }

        /// <summary>
        /// Tries the .NET 4 Full key first and falls back to the NDP key only when the first lookup
        /// gave "", so a found 4.x version always wins.
        /// </summary>
        private string GetNetVersion()
        {
            string resultStr = null;
            RegistryKey key;

            key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\NET Framework Setup\\NDP\\v4\\Full");
            resultStr = "";
            try
            {
                resultStr = key.GetValue("Version").ToString();
            }
            catch (Exception)
            {
            }

            if (resultStr == "")
            {
                key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\NET Framework Setup\\NDP");
                try
                {
                    resultStr = key.GetValue("Version").ToString();
                }
                catch (Exception)
                {
                }
            }

            return resultStr;
        }

        /// <summary>
        /// Builds a query of the form SELECT Instance FROM Win32Class and returns the first
        /// property value of the first object found. It returns "" when nothing matches, when the
        /// value is null (ToString throws and is caught) or when WMI fails.
        /// </summary>
        private string GetWin32Information(string Win32Class, string Instance)
        {
            using (ManagementObjectSearcher win32InformationSearcher =
                new ManagementObjectSearcher("SELECT " +
                                                Instance + " FROM " + Win32Class))
            {
                try
                {
                    foreach (ManagementObject win32information in win32InformationSearcher.Get())
                    {
                        foreach (PropertyData data in win32information.Properties)
                        {
                            // Returning from inside the loops still disposes the searcher, because
                            // the using block ends on return.
                            return data.Value.ToString();
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            return "";
        }

        /// <summary>
        /// Each field gets its own WMI query, so a failing property leaves only that field as ""
        /// and does not stop the others.
        /// </summary>
        private ComputerSoftFingerPrint GetComputerSoftFingerPrint()
        {
            ComputerSoftFingerPrint result = new ComputerSoftFingerPrint();

            result.NumberOfLogicalProcessors = GetWin32Information("Win32_ComputerSystem", "NumberOfLogicalProcessors");
            result.NumberOfProcessors = GetWin32Information("Win32_ComputerSystem", "NumberOfProcessors");
            result.SystemType = GetWin32Information("Win32_ComputerSystem", "SystemType");
            result.TotalPhysicalMemory = GetWin32Information("Win32_ComputerSystem", "TotalPhysicalMemory");

            result.MBVendor = GetWin32Information("Win32_ComputerSystemProduct", "Vendor");

            result.VideoCaption = GetWin32Information("Win32_VideoController", "Caption");

            result.ProcessorId = GetWin32Information("Win32_Processor", "ProcessorId");

            return result;
        }

        private ComputerHardFingerPrint GetComputerHardFingerPrint()
        {
            ComputerHardFingerPrint result = new ComputerHardFingerPrint();

            // WMI dates are in CIM datetime form, so the first 14 characters hold year through
            // seconds; the crop below drops the fraction and the UTC offset.
            result.InstallDate = GetWin32Information("Win32_OperatingSystem", "InstallDate");
            result.SerialNumber = GetWin32Information("Win32_OperatingSystem", "SerialNumber");
            result.OSCaption = GetWin32Information("Win32_OperatingSystem", "Caption");

            // Crop result.InstallDate if it's too long string
            if (result.InstallDate.Length > 14)
            {
                result.InstallDate = result.InstallDate.Substring(0, 14);
            }

            return result;
        }

        /// <summary>
        /// Collects operating system details; UpdateValues uses only Caption and CSDVersion from
        /// the result.
        /// </summary>
        private OSInformation GetOSInformation()
        {
            OSInformation result = new OSInformation();

            result.Caption = GetWin32Information("Win32_OperatingSystem", "Caption");
            result.CodeSet = GetWin32Information("Win32_OperatingSystem", "CodeSet");
            result.CSDVersion = GetWin32Information("Win32_OperatingSystem", "CSDVersion");
            result.LastBootUpTime = GetWin32Information("Win32_OperatingSystem", "LastBootUpTime");
            result.OSArchitecture = GetWin32Information("Win32_OperatingSystem", "OSArchitecture");
            result.Version = GetWin32Information("Win32_OperatingSystem", "Version");
            result.SystemDirectory = GetWin32Information("Win32_OperatingSystem", "SystemDirectory");
            result.WindowsDirectory = GetWin32Information("Win32_OperatingSystem", "WindowsDirectory");

            // Crop result.LastBootUpTime if it's too long string
            if (result.LastBootUpTime.Length > 14)
            {
                // As with InstallDate, keeps the yyyymmddHHMMSS part of the CIM datetime.
                result.LastBootUpTime = result.LastBootUpTime.Substring(0, 14);
            }
            
            return result;
        }

        private void About_Load(object sender, EventArgs e)
        {
            // Some settings
            DeclareCommonParameters();
            // Starts with an empty public IP so the completion handler shows "-" if the worker
            // cannot fetch one.
            publicIP = "";
            // Clearing formOpen lets the next Activated event run the full load.
            formOpen = false;
            // The End
        }

        /// <summary>
        /// Activated fires every time the window gains focus; the formOpen check limits the load to
        /// once per opening, until CloseForm clears the flag.
        /// </summary>
        private void About_Activated(object sender, EventArgs e)
        {
            bool isTrue = true;
            if (formOpen != isTrue)
            {
                formOpen = true;

                // Some settings
                getSQLdata = true;

                LoadFileSettings();
                LoadSettings();
                LoadCurrentServer();
                LoadCurrentConnection();
                LoadCurrentUser();
                // If the database or the user settings cannot be loaded, getSQLdata is cleared so
                // UpdateValues skips the SQL Server query.
                if (GetDatabaseFromServer(currentConnectionName) == false)
                {
                    getSQLdata = false;
                }
                if (LoadUserSettings(currentUserName, currentUserPassword) == false)
                {
                    getSQLdata = false;
                }
                // The End

                ProcessStart();

                UpdateValues();

                ProcessStop();

            }
        }

        private void About_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A close by the user is cancelled and the window is only hidden, so the same instance
            // can be shown again; other close reasons, such as shutdown, proceed.
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            CloseForm();
        }

        private void CloseForm()
        {
            // Resetting formOpen makes the next activation reload settings and refresh every
            // label.
            formOpen = false;
            this.Visible = false;
        }

        /// <summary>
        /// Synchronous labels are filled here, while the public IP and the latest version arrive
        /// later through the background worker. The IsBusy check prevents a second RunWorkerAsync
        /// call, which would throw while the worker is still running.
        /// </summary>
        private void UpdateValues()
        {
            bool isTrue = true;
            if (!backgroundWorker.IsBusy)
            {
                backgroundWorker.RunWorkerAsync();
            }

            // Diverse stringupdateringar
            this.Text = thisProgramName;
            labelVersion2.Text = thisProgramVersion;
            labelVersionDate2.Text = thisProgramVersionDate.ToShortDateString();
            labelNet2.Text = GetNetVersion();
            labelUser2.Text = Environment.UserName;
            labelComputer2.Text = Environment.MachineName;

            OSInformation information = GetOSInformation();
            string tempString = information.Caption;
            if (information.CSDVersion != "")
            {
                tempString = tempString + " (" + information.CSDVersion + ")";
            }
            // The service pack text is appended in parentheses only when WMI returned one, e.g.
            // "Windows 7 Professional (Service Pack 1)".
            labelWin2.Text = tempString;

            labelIp2.Text = GetInformationIpAddress();
            // An empty string from GetInformationIpAddress is read as "no network adapter", and a
            // localized text is shown instead; any language code not listed falls to the final
            // else.
            if (labelIp2.Text == "")
            {
                // No network adapter was found
                if (selectedLanguage == "en")
                {
                    labelIp2.Text = "No network";
                }
                else if (selectedLanguage == "no")
                {
                    labelIp2.Text = "Ingen nettverk";
                }
                else if (selectedLanguage == "de")
                {
                    labelIp2.Text = "Intet netværk";
                }
                else if (selectedLanguage == "fi")
                {
                    labelIp2.Text = "Ei verkkoa";
                }
                else
                {
                    labelIp2.Text = "Inget nätverk";
                }
            }

            // Both conditions are needed: a null connection setting or a failed load in
            // About_Activated skips the query, and labelSql2 then keeps its earlier text.
            if ((databaseConnection2 != null) && (getSQLdata == isTrue))
            {
                SqlConnection connection = new SqlConnection();
                connection = ConnectToDatabase(databaseConnection2);
                try
                {
                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = connection;
                    cmd.CommandType = CommandType.Text;
                    string sql = "";

                    // SERVERPROPERTY returns the server's product version and edition; the label
                    // shows them as "edition version".
                    sql = "SELECT SERVERPROPERTY('productversion') AS 'VERSION'," +
                        "SERVERPROPERTY('edition') AS 'EDITION'";
                    cmd.CommandText = string.Format(sql, this.Name);
                    connection.Open();
                    SqlDataReader rdr = cmd.ExecuteReader();

                    if (rdr.HasRows)
                    {
                        rdr.Read();
                        labelSql2.Text = rdr["EDITION"].ToString() + " " + rdr["VERSION"].ToString();
                    }
                    else
                    {
                        // No rows and any exception both give "?", so the label never stays half
                        // filled after a query attempt.
                        labelSql2.Text = "?";
                    }
                }
                catch (SqlException)
                {
                    labelSql2.Text = "?";
                }
                catch (Exception)
                {
                    labelSql2.Text = "?";
                }
                finally
                {
                    // Close has its own try so that a failure while closing cannot escape from the
                    // finally block.
                    try
                    {
                        connection.Close();
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        private void label1_Click(object sender, EventArgs e)
        {

        }
        private void buttonOK_Click(object sender, EventArgs e)
        {
            CloseForm();
        }

        /// <summary>
        /// Sets the fixed captions for "en", "no" and "de", and every other code, "fi" included,
        /// gets the final else texts.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            // Set the user interface language according to what it's been set
            if (selectedLanguage == "en")
            {
                buttonOK.Text = "OK";
                labelIp1.Text = "Lokal IP address";
                labelIp3.Text = "Public IP address";
                labelComputer1.Text = "Computer name";
                labelUser1.Text = "User";
                labelNet1.Text = ".NET version";
                labelWin1.Text = "Operating system";
                labelVersion1.Text = "Program version";
                labelSql1.Text = "SQL version";
                labelLicenceDate1.Text = "The licence valid until";
                labelLicenceType1.Text = "Type of licence";
                labelVersionDate1.Text = "Date";
                labelLicenceName1.Text = "Registered for";
                this.Text = "About";
            }
            else if (selectedLanguage == "no")
            {
                buttonOK.Text = "OK";
                labelIp1.Text = "Lokal IP adresse";
                labelIp3.Text = "Publikk IP address";
                labelComputer1.Text = "Datamaskinnavn";
                labelUser1.Text = "Bruker";
                labelNet1.Text = ".NET versjon";
                labelWin1.Text = "Operativsystem";
                labelVersion1.Text = "Programversjon";
                labelSql1.Text = "SQL versjon";
                labelLicenceDate1.Text = "Lisensen er gyldig til";
                labelLicenceType1.Text = "Lisenstype";
                labelVersionDate1.Text = "Dato";
                labelLicenceName1.Text = "Registrert til";
                this.Text = "Om";
            }
            else if (selectedLanguage == "de")
            {
                buttonOK.Text = "OK";
                labelIp1.Text = "Local IP adresse";
                labelIp3.Text = "Publik IP address";
                labelComputer1.Text = "Computernavn";
                labelUser1.Text = "Bruger";
                labelNet1.Text = ".NET version";
                labelWin1.Text = "Operativsystem";
                labelVersion1.Text = "Programversion";
                labelSql1.Text = "SQL version";
                labelLicenceDate1.Text = "Licensen gælder indtil";
                labelLicenceType1.Text = "Licens type";
                labelVersionDate1.Text = "Dato";
                labelLicenceName1.Text = "Registreret til";
                this.Text = "Om";
            }
            else
            {
                buttonOK.Text = "OK";
                labelIp1.Text = "Lokal IP adress";
                labelIp3.Text = "Publik IP address";
                labelComputer1.Text = "Datornamn";
                labelUser1.Text = "Användare";
                labelNet1.Text = ".NET version";
                labelWin1.Text = "Operativsystem";
                labelVersion1.Text = "Programversion";
                labelSql1.Text = "SQL version";
                labelLicenceDate1.Text = "Licensen giltig till";
                labelLicenceType1.Text = "Typ av licens";
                labelVersionDate1.Text = "Datum";
                labelLicenceName1.Text = "Registrerad till";
                this.Text = "Om";
            }
        }

        /// <summary>
        /// Runs on a worker thread and only stores results in publicIP and latestProgramVersion;
        /// labels are updated in the completion handler, which runs on the UI thread.
        /// </summary>
        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            int maximumWaitTime = 5000; // for a fast answer

            try
            {
                // Exceptions leave publicIP at its previous value, which About_Load and each
                // completion reset to "".
                publicIP = CommonFunctions.Common.GetPublicIP(maximumWaitTime);
            }
            catch (Exception)
            {
            }

            // Get the lates program version
            System.Net.WebClient client = new System.Net.WebClient();
            // Reset before the download so a failed request leaves "", which NewerVersionExists
            // rejects because it splits into fewer than four parts.
            latestProgramVersion = "";
            try
            {
                latestProgramVersion = client.DownloadString("http://vendor.example/downloads/version.txt");
            }
            catch (Exception)
            {
            }
        }

        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            bool isTrue = true;
            string[] splitArray = publicIP.Split('.');


            if (splitArray.Length == 4 && publicIP.Length > 6 && publicIP.Length < 17)
            {
                labelIp4.Text = publicIP; // Update Public IP Adress
            }
            else
            {
                labelIp4.Text = "-"; // No Public IP Adress found
            }

            // Cleared after use so a later run that fails does not show this run's address.
            publicIP = "";

            // Check if there's a new program version available
            if (NewerVersionExists(latestProgramVersion, thisProgramVersion) == isTrue)
            {
                // Update the labelVersion2 data
                if (selectedLanguage == "en")
                {
                    labelVersion2.Text = thisProgramVersion + " (New version " + latestProgramVersion + " is available)";
                }
                else if (selectedLanguage == "no")
                {
                    labelVersion2.Text = thisProgramVersion + " (Ny versjon " + latestProgramVersion + " er tilgjengelig)";
                }
                else if (selectedLanguage == "de")
                {
                    labelVersion2.Text = thisProgramVersion + " (Ny version " + latestProgramVersion + " er tilgængelig)";
                }
                else if (selectedLanguage == "fi")
                {
                    labelVersion2.Text = thisProgramVersion + " (uusi versio " + latestProgramVersion + " on ladattavissa)";
                }
                else
                {
                    labelVersion2.Text = thisProgramVersion + " (Ny version " + latestProgramVersion + " är tillgänglig)";
                }
            }
        }

        public bool NewerVersionExists(string latestVersion, string currentVersion)
        {
            string[] splitVersionArray = latestVersion.Split('.');
            string[] splitCurrentVersionArray = currentVersion.Split('.');

            if ((splitVersionArray.Length >= 4) && (splitCurrentVersionArray.Length >= 4))
            {
                int version1 = 0;
                int version2 = 0;
                int version3 = 0;
                int version4 = 0;

                int currentVersion1 = 0;
                int currentVersion2 = 0;
                int currentVersion3 = 0;
                int currentVersion4 = 0;

                try
                {
                    version1 = Convert.ToInt32(splitVersionArray[0]);
                    version2 = Convert.ToInt32(splitVersionArray[1]);
                    version3 = Convert.ToInt32(splitVersionArray[2]);
                    version4 = Convert.ToInt32(splitVersionArray[3]);

                    currentVersion1 = Convert.ToInt32(splitCurrentVersionArray[0]);
                    currentVersion2 = Convert.ToInt32(splitCurrentVersionArray[1]);
                    currentVersion3 = Convert.ToInt32(splitCurrentVersionArray[2]);
                    currentVersion4 = Convert.ToInt32(splitCurrentVersionArray[3]);
                }
                catch (Exception)
                {
                    return false;
                }

                // Each inner level is reached only when every field before it is equal, so a
                // larger later field cannot outweigh a smaller earlier one.
                if ((version1 > currentVersion1) || ((version1 == currentVersion1) && ((version2 > currentVersion2) ||
                    ((version2 == currentVersion2) && ((version3 > currentVersion3) ||
                    ((version3 == currentVersion3) && (version4 > currentVersion4)))))))
                {
                    return true;
                }
                return false;
            }
            return false;
        }
    }
}
