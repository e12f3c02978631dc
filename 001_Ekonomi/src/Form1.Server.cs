using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.NetworkInformation;
using System.Windows.Forms;

namespace Ekonomi
{
    /// <summary>
    /// The server, log-in and network members Form1 calls. The server program (EEsrv.exe, which
    /// OpenServer starts) is outside this project and optional: what Form1 asks of it is done on
    /// the files it keeps in the server directory, as the other forms read its Users.bin.
    /// </summary>
    public partial class Form1 : Form
    {
        /// <summary>
        /// The server's users file: fileNameFileUsers with advanced file settings, otherwise
        /// Users.bin in the server directory.
        /// </summary>
        private string GetUsersFileName()
        {
            return useAdvancedFileSettings && !string.IsNullOrEmpty(fileNameFileUsers) ? fileNameFileUsers : serverDirectory + "Users.bin";
        }

        /// <summary>
        /// "" when the server answers, that is when its users file is there; otherwise the reason.
        /// </summary>
        private string TestServer()
        {
            return File.Exists(GetUsersFileName()) ? "" : "No users file: " + GetUsersFileName();
        }

        /// <summary>
        /// The server program's window is hidden by that program; there is nothing of it to hide
        /// from here.
        /// </summary>
        private void HideServer()
        {
        }

        /// <summary>
        /// Asks the running server program to close, or ends it when force is set.
        /// </summary>
        private void CloseServer(bool force = false)
        {
            foreach (Process process in Process.GetProcessesByName("EEsrv"))
            {
                if (force) process.Kill(); else process.CloseMainWindow();
            }
        }

        /// <summary>
        /// Spreads the TCP time-out over the attempts: each new attempt waits this much longer.
        /// </summary>
        private void CalculateServerTimeOutTcpIncrement()
        {
            serverTimeOutTcpIncrement = serverAttemptsTcp > 0 ? serverTimeOutTcp / serverAttemptsTcp : serverTimeOutTcp;
        }

        /// <summary>
        /// Logs the user in: loggedInUser gets the rights stored for that name and password in the
        /// server's users file (in the order UserSettings writes them), and an administrator gets
        /// full rights. False when no user has that name and password.
        /// </summary>
        private bool LoadUserSettings(string userName, string password)
        {
            string[] values = UsersFile.FindUser(GetUsersFileName(), EnCryptString(userName), EnCryptString(password));
            if (values == null)
            {
                return false;
            }
            int i = 0;
            Func<string> next = () => DeCryptString(values[i++]);
            Func<UserAccess> access = () => ConvertToUserAccess(Convert.ToInt16(next()));
            Users2 user = new Users2();
            user.UserName = next(); user.FullName = next(); user.Password = next();
            user.PasswordCriteria = Convert.ToInt16(next()); user.Admin = DeCryptBool(values[i++]);
            user.CustomerRead = access(); user.CustomerSaveNew = access(); user.CustomerSaveChanges = access(); user.CustomerDelete = access();
            user.CustomerMaxSearchResults = Convert.ToInt32(next());
            user.TemplateRead = access(); user.TemplateSaveNew = access(); user.TemplateSaveChanges = access(); user.TemplateDelete = access();
            user.OrderRead = access(); user.OrderSaveNew = access(); user.OrderSaveChanges = access(); user.OrderDelete = access();
            user.OrderMaxSearchResults = Convert.ToInt32(next());
            user.BillRead = access(); user.BillSaveNew = access(); user.BillSaveChanges = access(); user.BillDelete = access();
            user.BillMaxSearchResults = Convert.ToInt32(next());
            user.PaymentRead = access(); user.PaymentSaveNew = access(); user.PaymentSaveChanges = access(); user.PaymentDelete = access();
            user.PaymentMaxSearchResults = Convert.ToInt32(next());
            user.VerificationRead = access(); user.VerificationSaveNew = access(); user.VerificationSaveChanges = access(); user.VerificationDelete = access();
            user.CompanyRead = access(); user.CompanySaveNew = access(); user.CompanySaveChanges = access(); user.CompanyDelete = access();
            user.TicketRead = access(); user.TicketSaveNew = access(); user.TicketSaveChanges = access(); user.TicketDelete = access();
            user.Print = DeCryptBool(values[i++]); user.Settings = DeCryptBool(values[i++]); user.Backup = DeCryptBool(values[i++]);
            loggedInUser = user;
            EnsureFullRightsForAdmin();
            return true;
        }

        /// <summary>
        /// Makes the connection of that name in the server's users file this form's
        /// databaseConnection2 (and EksNet's connection); false when the file holds no such connection.
        /// </summary>
        private bool GetDatabaseFromServer(string connectionName)
        {
            string[] values = UsersFile.FindConnection(GetUsersFileName(), EnCryptString(connectionName));
            if (values == null)
            {
                return false;
            }
            databaseConnection2 = new DatabaseConnections();
            databaseConnection2.Name = DeCryptString(values[0]);
            databaseConnection2.FileName = DeCryptString(values[1]);
            databaseConnection2.DataSource = DeCryptString(values[2]);
            databaseConnection2.IntegratedSecurity = DeCryptBool(values[3]);
            databaseConnection2.WindowsAuthentication = databaseConnection2.IntegratedSecurity;
            databaseConnection2.UserInstance = DeCryptBool(values[4]);
            databaseConnection2.ConnectTimeOut = Convert.ToInt16(DeCryptString(values[5]));
            EksNet.databaseConnection = ConnectToDatabase(databaseConnection2);
            return true;
        }

        /// <summary>
        /// Changes the user's password in the server's users file: "OK" when changed, "WRONG"
        /// when the current password is not the stored one, "NO" when the file can't be read or
        /// written or holds no such user.
        /// </summary>
        private string ChangeServerPassword(string userName, string currentPassword, string newPassword)
        {
            List<string> values = new List<string>();
            try
            {
                using (BinaryReader reader = new BinaryReader(new FileStream(GetUsersFileName(), FileMode.Open, FileAccess.Read)))
                {
                    while (reader.BaseStream.Position < reader.BaseStream.Length)
                    {
                        values.Add(reader.ReadString());
                    }
                }
                int count = Convert.ToInt32(values[1]);
                for (int i = 0; i < count; i++)
                {
                    int first = 2 + i * UsersFile.UserValues;
                    if (string.Equals(DeCryptString(values[first]), userName, StringComparison.OrdinalIgnoreCase))
                    {
                        if (DeCryptString(values[first + 2]) != currentPassword)
                        {
                            return "WRONG";
                        }
                        values[first + 2] = EnCryptString(newPassword);
                        using (BinaryWriter writer = new BinaryWriter(new FileStream(GetUsersFileName(), FileMode.Create)))
                        {
                            foreach (string value in values)
                            {
                                writer.Write(value);
                            }
                        }
                        return "OK";
                    }
                }
            }
            catch (Exception)
            {
            }
            return "NO";
        }

        private static readonly object loggedInUsersLock = new object();

        /// <summary>
        /// The server's list of logged-in users: a line "user TAB computer" for each.
        /// </summary>
        private string GetLoggedInUsersFileName()
        {
            return serverDirectory + "LoggedInUsers.txt";
        }

        /// <summary>
        /// Tells the server that the user is logged in on this computer (the list gets the line
        /// once; the timer repeats it).
        /// </summary>
        private void UserLoggedIn(string userName)
        {
            // The timer's worker and the window both write the list: one at a time.
            lock (loggedInUsersLock)
            try
            {
                string line = userName + "\t" + localMachineName;
                if (!File.Exists(GetLoggedInUsersFileName()) || Array.IndexOf(File.ReadAllLines(GetLoggedInUsersFileName()), line) < 0)
                {
                    File.AppendAllText(GetLoggedInUsersFileName(), line + Environment.NewLine);
                }
            }
            catch (Exception ex)
            {
                SaveErrorLogEntry(DateTime.Now, "Could not tell the server that the user is logged in", ex.Message);
            }
        }

        /// <summary>
        /// Tells the server that the user has logged out on this computer.
        /// </summary>
        private void UserLoggedOut(string userName)
        {
            lock (loggedInUsersLock)
            try
            {
                if (File.Exists(GetLoggedInUsersFileName()))
                {
                    List<string> lines = new List<string>(File.ReadAllLines(GetLoggedInUsersFileName()));
                    lines.Remove(userName + "\t" + localMachineName);
                    File.WriteAllLines(GetLoggedInUsersFileName(), lines.ToArray());
                }
            }
            catch (Exception ex)
            {
                SaveErrorLogEntry(DateTime.Now, "Could not tell the server that the user is logged out", ex.Message);
            }
        }

        /// <summary>
        /// The logged-in users as pairs: user, computer, user, computer... Empty when the server's
        /// list can't be read.
        /// </summary>
        private string[] GetLoggedInUsersFromServer(string userName)
        {
            List<string> pairs = new List<string>();
            try
            {
                foreach (string line in File.ReadAllLines(GetLoggedInUsersFileName()))
                {
                    pairs.AddRange(line.Split('\t'));
                }
            }
            catch (Exception)
            {
            }
            return pairs.ToArray();
        }

        /// <summary>
        /// This computer's IP address, name and the signed-in Windows user.
        /// </summary>
        private void GetComputerInformation(ref string ipAddress, ref string machineName, ref string userName)
        {
            ipAddress = GetInformationIpAddress();
            machineName = Environment.MachineName;
            userName = Environment.UserName;
        }

        /// <summary>
        /// The network ID of the given kind: "MAC" gives the address of this computer's first
        /// working network card (hex digits, no separators; "" without one), any other kind the
        /// machine name.
        /// </summary>
        private string GetNetworkID(string kind, string machineName)
        {
            if (kind != "MAC")
            {
                return machineName;
            }
            foreach (NetworkInterface networkInterface in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (networkInterface.OperationalStatus == OperationalStatus.Up && networkInterface.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                {
                    return networkInterface.GetPhysicalAddress().ToString();
                }
            }
            return "";
        }
    }
}
