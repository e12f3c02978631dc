/*
 * Turns an email or web address into readable words. Dots become spaces, anything from the first @
 * on is dropped, and only words longer than four characters without a colon, slash or comma are
 * kept, joined by spaces. Text without a dot, or text that leaves no word, is returned unchanged.
 * Example: "abcde.fg.hijklm" gives "abcde hijklm".
 */
using System;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class Bill : Form
    {
        private string GetStringFromInternetAddress (string address)
        {
            short sho;
            string strText;
            string [] strWords;
            string aString = address;

            if (!address.Contains ("."))
            {
                return address;
            }

            address = address.Replace (".", " ");

            for (sho = 0; sho < address.Length; sho++)
            {
                if (address.Substring (sho, 1) == "@")
                {
                    address = address.Substring (0, sho);
                    break;
                }
            }

            // An address that starts with @ leaves nothing before it and is returned as given.
            if (string.IsNullOrEmpty (address.Trim()))
            {
                return aString;
            }

            strWords = GetWords (address, " ");
            strText = "";

            for (sho = 0; sho < strWords.Length; sho++)
            {
                if ((strWords[sho].Length > 4) && (!strWords[sho].Contains (":")) &&
                    (!strWords[sho].Contains ("/")) && (!strWords[sho].Contains (",")))
                {
                    if (strText != "")
                    {
                        strText = strText + " ";
                    }

                    strText = strText + strWords[sho];
                }
            }

            if (strText == "")
            {
                return aString;
             }
            else
            {
                return strText;
            }
        }
    }
}
