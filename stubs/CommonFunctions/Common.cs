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
    }
}
