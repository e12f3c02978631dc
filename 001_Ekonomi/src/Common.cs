using System;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;

namespace Ekonomi
{
    /// <summary>
    /// Small utilities the main window calls: random names for temporary files and folders, the
    /// size of a file on a web server, and keeping the computer awake while e-mails are sent.
    /// </summary>
    internal static class Common
    {
        private static readonly Random random = new Random();

        /// <summary>
        /// A random name of the given length: letters and digits, or digits only when
        /// useLetters is false.
        /// </summary>
        public static string CreateRandom(int length, bool useLetters)
        {
            const string digits = "0123456789";
            const string lettersAndDigits = "abcdefghijklmnopqrstuvwxyz0123456789";
            string characters = useLetters ? lettersAndDigits : digits;
            StringBuilder text = new StringBuilder(length);
            lock (random)
            {
                for (int i = 0; i < length; i++)
                {
                    text.Append(characters[random.Next(characters.Length)]);
                }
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
        internal static class NativeMethods
        {
            private const uint ES_CONTINUOUS = 0x80000000;
            private const uint ES_SYSTEM_REQUIRED = 0x00000001;

            [DllImport("kernel32.dll", SetLastError = true)]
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
