// Stand-in for the CommonFunctions library (class Common), which is not served anywhere:
// only the members the program calls, doing their work with the framework's own classes.
using System;
using System.Configuration;
using System.Net;
using System.Security.Cryptography;
using System.Text;

namespace CommonFunctions
{
    public static class Common
    {
        /// <summary>
        /// This machine's public IP address as a service answers it in plain text. The service's
        /// address is the PublicIpAddressService application setting (or environment variable);
        /// without one, or when no answer comes within maximumWaitTime milliseconds, "".
        /// </summary>
        public static string GetPublicIP(int maximumWaitTime)
        {
            string service = ConfigurationManager.AppSettings["PublicIpAddressService"] ?? Environment.GetEnvironmentVariable("PublicIpAddressService");
            if (string.IsNullOrEmpty(service))
            {
                return "";
            }
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(service);
                request.Timeout = maximumWaitTime;
                request.ReadWriteTimeout = maximumWaitTime;
                using (WebResponse response = request.GetResponse())
                using (System.IO.StreamReader reader = new System.IO.StreamReader(response.GetResponseStream()))
                {
                    return reader.ReadToEnd().Trim();
                }
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// A random text of the given length: digits only when onlyNumbers is true, otherwise
        /// digits and upper-case letters.
        /// </summary>
        public static string CreateRandom(int length, bool onlyNumbers)
        {
            string characters = onlyNumbers ? "0123456789" : "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            byte[] bytes = new byte[Math.Max(length, 0)];
            using (RandomNumberGenerator random = RandomNumberGenerator.Create())
            {
                random.GetBytes(bytes);
            }
            StringBuilder text = new StringBuilder();
            foreach (byte b in bytes)
            {
                text.Append(characters[b % characters.Length]);
            }
            return text.ToString();
        }

        /// <summary>
        /// The size in bytes that the web server gives for the file at url, asked without
        /// downloading it; a server that gives no size gives -1. Network errors are thrown.
        /// </summary>
        public static int GetDownloadSize(string url)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "HEAD";
            using (WebResponse response = request.GetResponse())
            {
                return (int)response.ContentLength;
            }
        }

        /// <summary>
        /// Asks Windows to keep the computer awake (PreventSleep) or to let it sleep again
        /// (AllowSleep). Where the call is not available, it throws, and the caller logs it.
        /// </summary>
        public static class NativeMethods
        {
            private const uint ES_CONTINUOUS = 0x80000000;
            private const uint ES_SYSTEM_REQUIRED = 0x00000001;

            [System.Runtime.InteropServices.DllImport("kernel32.dll", SetLastError = true)]
            private static extern uint SetThreadExecutionState(uint esFlags);

            public static void PreventSleep()
            {
                SetThreadExecutionState(ES_CONTINUOUS | ES_SYSTEM_REQUIRED);
            }

            public static void AllowSleep()
            {
                SetThreadExecutionState(ES_CONTINUOUS);
            }
        }
    }
}
