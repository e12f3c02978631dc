using System;
using System.Drawing;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Threading;
using System.Data.SqlClient;
using System.Globalization;
using System.Management;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Ekonomi
{
    /// <summary>
    /// Members that the other pieces of ServerSelection use: fields and nested classes as the other
    /// forms declare them, and the helpers the pieces call.
    /// </summary>
    public partial class ServerSelection : Form
    {
        /// <summary>
        /// Reverses EnCryptString.
        /// </summary>
        private string DeCryptString(string text)
        {
            return text;
        }
        /// <summary>
        /// The form a value is stored in in the settings files: as UserSettings' XEnCryptString, the text itself.
        /// </summary>
        private string EnCryptString(string text)
        {
            return text;
        }
        /// <summary>
        /// The language code the texts are chosen by, from the user interface culture: "en",
        /// "no", "de" (the Danish texts) or "fi"; any other culture gives "", the Swedish texts.
        /// </summary>
        private string GetSelectedLanguage()
        {
            switch (System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
            {
                case "en": return "en";
                case "nb": case "nn": case "no": return "no";
                case "da": return "de";
                case "fi": return "fi";
                default: return "";
            }
        }
        /// <summary>
        /// The title of a message box for the given text: a question gets the question title,
        /// anything else the message title, in the selected language.
        /// </summary>
        private string GetMessageTitle(string message)
        {
            if (message != null && message.TrimEnd().EndsWith("?"))
            {
                return strStandard_QuestionMessage;
            }
            return strStandard_Message;
        }
        /// <summary>
        /// A price as text with two decimals in the current culture, read with either ',' or '.'
        /// as decimal sign (text that is no number counts as 0). roundOff rounds to whole units,
        /// as a bill's total to pay is rounded; showCurrency adds the currency after the amount.
        /// </summary>
        private string ConvertToPrice(string currency, string price, bool roundOff, bool showCurrency)
        {
            string separator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            double value;
            if (!double.TryParse((price ?? "").Trim().Replace(",", separator).Replace(".", separator), out value))
            {
                value = 0;
            }
            value = Math.Round(value, roundOff ? 0 : 2, MidpointRounding.AwayFromZero);
            string text = value.ToString("0.00");
            if (showCurrency)
            {
                text += " " + currency;
            }
            return text;
        }
        /// <summary>
        /// The digits of the text, in order; every other character is dropped.
        /// </summary>
        private string OnlyKeepNumbersInString(string text)
        {
            System.Text.StringBuilder digits = new System.Text.StringBuilder();
            foreach (char c in text ?? "")
            {
                if (c >= '0' && c <= '9')
                {
                    digits.Append(c);
                }
            }
            return digits.ToString();
        }
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadCurrentServer()
        {
            // With license type 11 the file is never read. Fixed values are used instead, and
            // currentServer and the TCP address, port and attempts keep whatever they held before.
            if (this.licenseType == 11)
            {
                this.boolLocalServer = true;
                this.serverTimeOut = 20;
                this.userDefinedServerKey = "SERVER_KEY_PLACEHOLDER";
                this.boolTcpClient = false;
                return true;
            }
            ProcessStart();
            FileStream fileStream = null;
            int num = 0;
            while (num < 5)
            {
                try
                {
                    fileStream = new FileStream(this.serverDirectory + "SI.bin", FileMode.Open, FileAccess.Read);
                    BinaryReader binaryReader = new BinaryReader(fileStream);
                    // The fields are read in the same order SaveCurrentServer writes them: local
                    // flag, server name, time-out, key, TCP flag, address, port, TCP time-out, TCP
                    // attempts. Any change to one side must be made to the other, or every later
                    // field is read from the wrong entry.
                    this.boolLocalServer = this.DeCryptBool(binaryReader.ReadString());
                    // This check can only be reached when license type 11 is not set, because that
                    // case has already returned above.
                    if (this.licenseType == 11)
                    {
                        this.boolLocalServer = true;
                    }
                    this.currentServer = this.DeCryptString(binaryReader.ReadString());
                    // Convert.ToInt16 throws on text that is empty, not numeric or outside the
                    // short range. That lands in the general catch, so a damaged file is retried
                    // five times and then reported as not loaded.
                    this.serverTimeOut = Convert.ToInt16(this.DeCryptString(binaryReader.ReadString()));
                    this.userDefinedServerKey = this.DeCryptString(binaryReader.ReadString());
                    this.boolTcpClient = this.DeCryptBool(binaryReader.ReadString());
                    this.currentTcpIPAdress = this.DeCryptString(binaryReader.ReadString());
                    this.currentTcpPort = Convert.ToInt32(this.DeCryptString(binaryReader.ReadString()));
                    this.serverTimeOutTcp = Convert.ToInt16(this.DeCryptString(binaryReader.ReadString()));
                    this.serverAttemptsTcp = Convert.ToInt16(this.DeCryptString(binaryReader.ReadString()));
                    fileStream.Close();
                    // The increment is only recalculated after every TCP setting has been read.
                    // Calling it earlier would use the values left over from before the load.
                    this.CalculateServerTimeOutTcpIncrement();
                    return true;
                }
                catch (FileNotFoundException fileNotFoundException)
                {
                    DateTime now = DateTime.Now;
                    SaveErrorLogEntry(now, string.Concat(fileNotFoundException.Message), "");
                    return false;
                }
                catch (Exception ex)
                {
                    DateTime now = DateTime.Now;
                    SaveErrorLogEntry(now, string.Concat(ex.Message), "");
                    try
                    {
                        fileStream.Close();
                    }
                    catch
                    {
                    }
                    Thread.Sleep(500);
                }
                finally
                {
                    ProcessStop();
                }
                num++;
            }
            DateTime dateTime = DateTime.Now;
            SaveErrorLogEntry(dateTime, "The server information could not be loaded", "");
            return false;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        private bool OpenServer()
        {
            ProcessStart();
            string str = "EconExact_S1";
            bool flag = false;
            // An existing named mutex is taken to mean the server is already running, so it is not
            // started a second time.
            try
            {
                Mutex.OpenExisting(str).Close();
            }
            catch (WaitHandleCannotBeOpenedException)
            {
                flag = true;
            }
            catch (UnauthorizedAccessException unauthorizedAccessException)
            {
                DateTime now = DateTime.Now;
                SaveErrorLogEntry(now, "UnauthorizedAccessException", unauthorizedAccessException.Message);
            }
            catch (Exception exception)
            {
                DateTime dateTime = DateTime.Now;
                SaveErrorLogEntry(dateTime, "System::Threading::Mutex::OpenExisting Exception", exception.Message);
                flag = true;
            }
            string str1 = "";
            if (!flag)
            {
                ProcessStop();
                return true;
            }
            try
            {
                // The "hide" argument is passed through to the server executable. The path is
                // built by plain concatenation, so mainDirectory must end with a separator.
                Process.Start(this.mainDirectory + "EEsrv.exe", "hide");
            }
            catch (Exception exception2)
            {
                DateTime now1 = DateTime.Now;
                SaveErrorLogEntry(now1, "Could not open the server file", exception2.Message);
                ProcessStop();
                return false;
            }
            // This wait gives the new process time to create its mutex before the first check.
            Thread.Sleep(500);
            int num = 0;
            // The wait between checks grows with the attempt number. Over six attempts it is 0,
            // 100, 200, 300, 400 and 500 ms, which adds up to 1.5 s after the first 500 ms wait.
            while (num < 6)
            {
                try
                {
                    Mutex.OpenExisting(str).Close();
                    this.HideServer();
                    ProcessStop();
                    return true;
                }
                catch (WaitHandleCannotBeOpenedException waitHandleCannotBeOpenedException)
                {
                    Thread.Sleep(num * 100);
                    str1 = waitHandleCannotBeOpenedException.Message;
                }
                catch (Exception exception1)
                {
                    Thread.Sleep(num * 100);
                    str1 = exception1.Message;
                }
                num++;
            }
            // When the mutex never appears, the error is logged and the method still reports true.
            DateTime dateTime1 = DateTime.Now;
            SaveErrorLogEntry(dateTime1, "Could not find the correct Mutex", str1);
            ProcessStop();
            return true;
        }
        /// <summary>
        /// The values are written in a fixed order: local flag, server name, timeout, key, TCP
        /// flag, address, port, TCP timeout, TCP attempts. LoadCurrentServer reads them back in
        /// exactly this order, so any change must be made to both methods.
        /// </summary>
        private bool SaveCurrentServer(bool localServer, string serverName)
        {
            BinaryWriter binaryWriter;
            FileStream fileStream = null;
            int attempt = 0;
            while (attempt < 5)
            {
                try
                {
                    fileStream = new FileStream(serverDirectory + "SI.bin", FileMode.Create);
                    binaryWriter = new BinaryWriter(fileStream);
                    binaryWriter.Write(EnCryptBool(localServer)); //bool LocalServer
                    binaryWriter.Write(EnCryptString(serverName));
                    string serverTimeOut1 = serverTimeOut + "";
                    binaryWriter.Write(EnCryptString(serverTimeOut1));
                    binaryWriter.Write(EnCryptString(userDefinedServerKey));
                    binaryWriter.Write(EnCryptBool(boolTcpClient));
                    binaryWriter.Write(EnCryptString(currentTcpIPAdress));
                    int tcpPort1 = currentTcpPort;
                    binaryWriter.Write(EnCryptString(Convert.ToString(tcpPort1)));
                    short localtime1 = serverTimeOutTcp;
                    binaryWriter.Write(EnCryptString(Convert.ToString(localtime1)));
                    short localtime2 = serverAttemptsTcp;
                    binaryWriter.Write(EnCryptString(Convert.ToString(localtime2)));
                    fileStream.Close();
                    // The TCP timeout increment is recalculated after a successful save, as it is
                    // after a successful load, so that it matches the stored values.
                    CalculateServerTimeOutTcpIncrement();
                    return true;

                }
                catch (Exception exception)
                {
                    try
                    {
                        fileStream.Close();
                    }
                    catch (Exception)
                    {
                    }
                    Thread.Sleep(500);
                }
                attempt++;
            }

            try
            {
                fileStream.Close();
            }
            catch (Exception)
            {
            }
            DateTime dateTime = DateTime.Now;
            SaveErrorLogEntry(dateTime, "The server information could not be saved" + "", "");
            return (false);
        }
    
        /// <summary>
        /// Reverses EnCryptBool; anything but "True" (any case) reads as false.
        /// </summary>
        private bool DeCryptBool(string text)
        {
            return string.Equals(DeCryptString(text), "True", StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// Spreads the TCP time-out over the attempts: each new attempt waits this much longer.
        /// </summary>
        private void CalculateServerTimeOutTcpIncrement()
        {
            serverTimeOutTcpIncrement = serverAttemptsTcp > 0 ? serverTimeOutTcp / serverAttemptsTcp : serverTimeOutTcp;
        }
        /// <summary>
        /// The server program is started with its "hide" argument and keeps no window of its own
        /// here, so there is nothing more to hide.
        /// </summary>
        private void HideServer()
        {
        }
        /// <summary>
        /// A boolean in the stored form of EnCryptString ("True" or "False").
        /// </summary>
        private string EnCryptBool(bool value)
        {
            return EnCryptString(value.ToString());
        }
    
        /// <summary>
        /// Whether the chosen server answers: over TCP a connection to its address and port within
        /// the time-out (seconds), otherwise its users file must be readable (UsersFile's layout).
        /// "" when it answers, else what failed.
        /// </summary>
        private string TestServer()
        {
            if (boolTcpClient)
            {
                try
                {
                    using (System.Net.Sockets.TcpClient client = new System.Net.Sockets.TcpClient())
                    {
                        IAsyncResult result = client.BeginConnect(currentTcpIPAdress, currentTcpPort, null, null);
                        if (!result.AsyncWaitHandle.WaitOne(Math.Max(1, (int)serverTimeOutTcp) * 1000))
                        {
                            return currentTcpIPAdress + ":" + currentTcpPort;
                        }
                        client.EndConnect(result);
                    }
                    return "";
                }
                catch (Exception e)
                {
                    return e.Message;
                }
            }
            return LoadUsersTest(GetUsersFileName()) ? "" : GetUsersFileName();
        }
    
        /// <summary>
        /// The server's users file: fileNameFileUsers with advanced file settings, otherwise
        /// Users.bin in the server directory.
        /// </summary>
        private string GetUsersFileName()
        {
            return useAdvancedFileSettings && !string.IsNullOrEmpty(fileNameFileUsers) ? fileNameFileUsers : serverDirectory + "Users.bin";
        }
    
        public ServerSelection()
        {
            InitializeComponent();
        }
    }
}
