/*
 * Holds the form's shared helpers: keeping a window and its minimum size on the screens, computing
 * check digits, cleaning numeric text, price and VAT arithmetic rounded to hundredths, growing
 * arrays, describing the OS and local IP address, a localized permission notice, error logging to
 * a binary file, and small control tweaks. Most helpers take all input as arguments and return a
 * result. Those that touch state read form fields such as selectedLanguage, autoScaleRatioX/Y,
 * binDirectory, maxSaveAttempts, timeBetweenSaveLoad and colorChangedText. GetInformationIpAddress
 * reports failures through SaveErrorLogEntry. Overloads with fewer arguments forward to the
 * fullest version with fixed defaults, so behavior changes belong there.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Management;
using System.Net;
using System.Threading;
using Microsoft.Win32;
using System.IO;
using System.Text;
using System.DirectoryServices;
using System.Security.AccessControl;

namespace Ekonomi
{
    public partial class PrintBill : Form
    {
        #region *** Help methods ***

		/// <summary>
		/// Keeps a form on the desktop. Width is measured as the sum of all screens' working-area
		/// widths, and height as the primary screen's working height (700 if no screen is primary).
		/// The ratios damp how much of the form-level auto-scale factor is applied to MinimumSize
		/// at the end. Answering No to the off-screen question returns before any later correction
		/// runs.
		/// </summary>
		void CheckFormValues(Form form, double ratioX, double ratioY)
		{
			int i;
			string message;
			int totalWidthHeightScreens = 700;
			int totalWidthScreens = 0;
			foreach (Screen screen in Screen.AllScreens)
			{
				if (screen.Primary == true)
				{
					totalWidthHeightScreens = screen.WorkingArea.Height;
				}
				totalWidthScreens += screen.WorkingArea.Width;
			}
			// The 3-pixel slack means a form whose corner sits within 3 pixels of the far edge
			// also counts as outside. Yes moves it to (3,3) before the edge checks below run.
			if (form.Location.X + 3 > totalWidthScreens || form.Location.Y + 3 > totalWidthHeightScreens)
			{
				// Unknown or unset language codes fall to the default text.
				switch (selectedLanguage)
				{
					case "en":
						message = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
						break;
					case "no":
						message = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
						break;
					case "de":
						message = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
						break;
					case "fi":
						message = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
						break;
					default:
						message = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
						break;
				}
				if (MessageBox.Show(this, message, this.GetMessageTitle(message), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				{
					return;
				}
				form.Location = new Point(3, 3);
			}
			// Pulls the right edge back within the summed width, but never left of x = 3. For
			// example, width 1000 at x 1500 on a 1920 total gives x 920.
			if (form.Width + form.Location.X > totalWidthScreens)
			{
				i = totalWidthScreens - form.Width;
				if (i < 3)
				{
					i = 3;
				}
				form.Location = new Point(i, form.Location.Y);
			}
			// Same rule for the bottom edge against the primary working height.
			if (form.Height + form.Location.Y > totalWidthHeightScreens)
			{
				i = totalWidthHeightScreens - form.Height;
				if (i < 3)
				{
					i = 3;
				}
				form.Location = new Point(form.Location.X, i);
			}
			// Compared with the virtual screen origin, which can be negative when a monitor lies
			// left of or above the primary one.
			if (form.Location.X < SystemInformation.VirtualScreen.Left)
			{
				form.Location = new Point(3, form.Location.Y);
			}
			if (form.Location.Y < SystemInformation.VirtualScreen.Top)
			{
				form.Location = new Point(form.Location.X, 3);
			}
			// An oversized form shrinks to 6 pixels less than the available span, but not below
			// its MinimumSize, so it can still exceed the screen.
			if (form.Width > totalWidthScreens)
			{
				i = totalWidthScreens - 6;
				if (i < form.MinimumSize.Width)
				{
					i = form.MinimumSize.Width;
				}
				form.Size = new Size(i, form.Height);
			}
			if (form.Height > totalWidthHeightScreens)
			{
				i = totalWidthHeightScreens - 6;
				if (i < form.MinimumSize.Height)
				{
					i = form.MinimumSize.Height;
				}
				form.Size = new Size(form.Width, i);
			}
			// Only forms whose minimum and maximum differ in some axis are rescaled; a fixed-size
			// form keeps its size.
			if (autoScaleRatioX > 1 || autoScaleRatioY > 1)
			{
				if (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height)
				{
					// Blends the stored auto-scale factor toward 1. With autoScaleRatioX 1.5 and
					// ratioX 0.25, calcRatioX is 1.125, so a minimum width of 800 becomes 900.
					double calcRatioX = (autoScaleRatioX - 1) * ratioX + 1;
					double calcRatioY = (autoScaleRatioY - 1) * ratioY + 1;
					int width = form.MinimumSize.Width;
					int height = form.MinimumSize.Height;
					if (form.MinimumSize.Width != form.MaximumSize.Width)
					{
						width = System.Convert.ToInt32(System.Convert.ToDouble(form.MinimumSize.Width) * calcRatioX);
						// A MaximumSize of 0 means no upper bound, so the cap applies only when it
						// is positive.
						if (width > form.MaximumSize.Width)
						{
							if (form.MaximumSize.Width > 0)
							{
								width = form.MaximumSize.Width;
							}
						}
					}
					if (form.MinimumSize.Height != form.MaximumSize.Height)
					{
						height = System.Convert.ToInt32(System.Convert.ToDouble(form.MinimumSize.Height) * calcRatioY);
						if (height > form.MaximumSize.Height)
						{
							if (form.MaximumSize.Height > 0)
							{
								height = form.MaximumSize.Height;
							}
						}
					}
					// Only MinimumSize changes here; WinForms grows the form when its current size
					// is below the new minimum.
					form.MinimumSize = new Size(width, height);
				}
			}
		}
		/// <summary>
		/// Default damping applies a quarter of the horizontal and half of the vertical auto-scale
		/// gain.
		/// </summary>
		void CheckFormValues(Form form)
		{
			this.CheckFormValues(form, 0.25, 0.5);
		}
        /// <summary>
        /// Computes a modulus-11 check digit with digits weighted from the right. Without
        /// multipliers the weights cycle 2,3,4,5,6,7; otherwise the i-th multiplier digit weights
        /// the i-th digit from the right. The result is "0" when the weighted sum divides by 11,
        /// charX when 11 minus the remainder is 10, and that difference otherwise. Example: "123"
        /// gives 3·2+2·3+1·4 = 16, remainder 5, check digit "6".
        /// </summary>
        private string GetMod11(string number, string multipliers, string charX)
        {
            multipliers = this.OnlyKeepNumbersInString(multipliers);
            number = this.OnlyKeepNumbersInString(number);
            if (string.IsNullOrEmpty(number)) { return ""; }
            // Repeats the multiplier string until it covers every digit, so "21" for a five-digit
            // number becomes "21212121".
            if (multipliers.Length > 0)
            {
                for (int j = 0; multipliers.Length < number.Length; j++)
                {
                    multipliers = multipliers + multipliers;
                }
            }
            int[] intSecvens = new int[number.Length];
            for (int j = 0; j < intSecvens.Length; j++)
            {
                intSecvens[j] = 0;
            }
            short part;
            for (part = 0; part < number.Length; part++)
            {
                // Stores digits right to left, so index 0 holds the last digit of the number.
                intSecvens[part] = System.Convert.ToInt32(number.Substring(number.Length - part - 1, 1));
            }
            short n = 2;
            int total = 0;
            double dCheck;
            if (multipliers == "")
            {
                for (part = 0; part < intSecvens.Length; part++)
                {
                    total = (intSecvens[part] * n) + total;
                    if (++n > 7) { n = 2; }
                }
            }
            else
            {
                for (part = 0; part < intSecvens.Length; part++)
                {
                    total = (System.Convert.ToInt32(multipliers.Substring(part, 1)) * intSecvens[part]) + total;
                }
            }
            dCheck = System.Convert.ToDouble(total) / 11;
            // The remainder is found through doubles: 16/11 minus the integer quotient 1 leaves
            // 0.4545..., which times 11 is 5. The Convert.ToInt16 calls round away the
            // floating-point error.
            double dRest = dCheck - System.Convert.ToDouble(total / 11);
            if (dRest < 0.001 && dRest > -0.001) { return "0"; }
            dRest = 11 - (dRest * 11);
            if (System.Convert.ToInt16(dRest) == 10) { return charX; }
            return (System.Convert.ToInt16(dRest)).ToString();
        }
        /// <summary>
        /// "X" is the check character returned when 11 minus the remainder is 10.
        /// </summary>
        private string GetMod11(string number, string multipliers)
        {
            return GetMod11(number, multipliers, "X");
        }
        /// <summary>
        /// An empty multiplier string selects the cycling 2–7 weights.
        /// </summary>
        private string GetMod11(string number)
        {
            return GetMod11(number, "", "X");
        }
        /// <summary>
        /// With max 0 and no negative min, the full overload does no clamping. It returns the raw
        /// digit string, which can be "" (or "-" alone when negatives are allowed); for example, "
        /// 12a3 " gives "123".
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative)
        {
            return this.GetIntFromString(@string, allowNegative, (long)0);
        }
        private string GetIntFromString(string @string)
        {
            return this.GetIntFromString(@string, false, (long)0);
        }
        /// <summary>
        /// Keeps only the digits of the input. A minus sign is kept only as the very first
        /// character and only when allowNegative is set or min is negative. Clamping happens only
        /// when max is positive or min is negative. Text that cannot be parsed, including "" and a
        /// lone "-", is then treated as 0. For example, "a-12" with min −100 gives "12", because
        /// the minus is not at index 0. Without limits the digit string is returned unparsed and
        /// may be "".
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative, long max, long min)
        {
            string @char, @return = "";
            long iValue;
            short i;
            bool checkMin = (min < 0 || allowNegative);
            @string = @string.Trim();
            for (i = 0; i < @string.Length; i++)
            {
                @char = @string.Substring(i, 1);
                if (@char == "0" || @char == "1" || @char == "2" || @char == "3" || @char == "4" || @char == "5" || @char == "6" || @char == "7" || @char == "8" || @char == "9" || (@char == "-" && checkMin == true && i == 0))
                {
                    @return = @return + @char;
                }
            }
            // Max is checked first, so with max 0 and a negative min any positive value becomes 0.
            // For example, min −5 and max 0 turn "12" into "0".
            if (max > 0 || min < 0) {
                iValue = 0;
                try
                {
                    iValue = System.Convert.ToInt64(@return);
                }
                catch (Exception) { }
                if (iValue > max)
                {
                    iValue = max;
                }
                else if (iValue < min)
                {
                    iValue = min;
                }
                @return = iValue.ToString();
            }
            return @return;
        }
        /// <summary>
        /// Negatives are allowed down to −max, so allowNegative true with max 50 clamps "-80" to
        /// "-50". With max 0 both limits are 0 and no clamping occurs.
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative, long max)
        {
            if (allowNegative == true)
            {
                return this.GetIntFromString(@string, allowNegative, max, -max);
            }
            return this.GetIntFromString(@string, allowNegative, max, 0);
        }
        /// <summary>
        /// Max 0 means the filtered text comes back without parsing or clamping.
        /// </summary>
        private string GetDoubleFromString(string @string, bool allowNegative)
        {
            return this.GetDoubleFromString(@string, allowNegative, 0);
        }
        private string GetDoubleFromString(string @string)
        {
            return this.GetDoubleFromString(@string, false);
        }
        /// <summary>
        /// Keeps digits, a leading minus only when allowNegative is set (checkNegative is always
        /// true), and the first comma or period. Later separators are dropped, so "1.2.3" becomes
        /// "1.23". A non-zero max triggers parsing and clamping to [−max, max] when negatives are
        /// allowed, or [0, max] otherwise; with max 0 the filtered text is returned as is.
        /// </summary>
        private string GetDoubleFromString(string @string, bool allowNegative, double max)
        {
            string @char, @return = "";
            double dValue;
            short i;
            bool checkNegative = true, isDot = false;
            @string = @string.Trim();
            for (i = 0; i < @string.Length; i++)
            {
                @char = @string.Substring(i, 1);
                if (@char == "0" || @char == "1" || @char == "2" || @char == "3" || @char == "4" || @char == "5" || @char == "6" || @char == "7" || @char == "8" || @char == "9" || (@char == "-" && allowNegative == checkNegative && i == 0))
                {
                    @return = @return + @char;
                }
                if ((@char == "," || @char == ".") && isDot == false)
                {
                    @return = @return + @char;
                    isDot = true;
                }
            }
            if (max != 0)
            {
                // Formats 1.234 under the current culture to learn its decimal separator and
                // rewrites the kept separator to match, so "3,5" and "3.5" both parse as 3.5.
                string minusDot = (1.234).ToString();
                if (minusDot.Contains(","))
                {
                    @return = @return.Replace(".", ",");
                }
                else if (minusDot.Contains("."))
                {
                    @return = @return.Replace(",", ".");
                }
                dValue = 0;
                try
                {
                    dValue = System.Convert.ToDouble(@return);
                }
                catch (Exception) { }
                if (dValue > max)
                {
                    dValue = max;
                }
                if (allowNegative == checkNegative)
                {
                    double min = -max;
                    if (dValue < min)
                    {
                        dValue = min;
                    }
                }
                else if (allowNegative == false && dValue < 0)
                {
                    dValue = 0;
                }
                @return = dValue.ToString();
            }
            return @return;
        }
        /// <summary>
        /// Strings under 12 characters are valid only if they parse as a positive Int64, so "0" and
        /// "-5" fail. Longer strings are checked in 10-character chunks that must each parse as
        /// Int64, with no positivity test. This lets digit strings too long for Int64 pass.
        /// </summary>
        private bool CheckIntString(string @string)
        {
            short i;
            if (@string.Length < 12)
            {
                try
                {
                    if (System.Convert.ToInt64(@string) > 0) { return true; }
                    return false;
                }
                catch (Exception) { return false; }
            }
            else
            {
                short iTimes = (short)(@string.Length / 10 + 1);
                // The zero padding keeps the last Substring in range. A 15-character string gets
                // iTimes 2, and its second chunk is characters 10–14 plus five zeros.
                @string = @string + "000000000000000000000";
                for (i = 0; i < iTimes; i++)
                {
                    string test = @string.Substring(i * 10, 10);
                    try
                    {
                        System.Convert.ToInt64(test);
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Removes every selected item, then selects the item now at the lowest removed position,
        /// or the last item if that position is past the end, and focuses the list. Walking
        /// backwards keeps RemoveAt from shifting indexes not yet visited. Example: with items 0–4
        /// and items 1 and 3 selected, old item 2 ends up selected. With nothing selected, the last
        /// item gets selected.
        /// </summary>
        private void RemoveSelectedItems(ListView listView)
        {
            int i;
            int topIndex = listView.Items.Count - 1;
            for (i = listView.Items.Count - 1; i > -1; i--)
            {
                if (listView.Items[i].Selected == true)
                {
                    if (i >= topIndex)
                    {
                        topIndex = topIndex;
                    }
                    else
                    {
                        topIndex = i;
                    }
                    listView.Items.RemoveAt(i);
                }
            }
            if (listView.Items.Count >= 1)
            {
                if (listView.Items.Count - 1 < topIndex)
                {
                    listView.Items[listView.Items.Count - 1].Selected = true;
                }
                else
                {
                    listView.Items[topIndex].Selected = true;
                }
                listView.Select();
            }
        }
        /// <summary>
        /// Builds "Platform major.minor.revision.build" from Environment.OSVersion; the revision
        /// comes before the build. It appends a Windows name for recognised major/minor pairs, and
        /// for some pairs only at a specific build; unrecognised pairs get no name. Any platform
        /// other than the three Win32 values is labelled "WinCE".
        /// </summary>
        private string GetInformationOsVersion()
        {
            string platformId;
            short minor;
            System.OperatingSystem os = System.Environment.OSVersion;
            switch (os.Platform)
            {
                case System.PlatformID.Win32NT:
                    platformId = "Win32NT";
                    break;
                case System.PlatformID.Win32S:
                    platformId = "Win32S";
                    break;
                case System.PlatformID.Win32Windows:
                    platformId = "Win32Windows";
                    break;
                default:
                    platformId = "WinCE";
                    break;
            }
            if (os.Version != null)
            {
                short build = (short)os.Version.Build;
                short major = (short)os.Version.Major;
                minor = (short)os.Version.Minor;
                int revision = os.Version.Revision;
                platformId = platformId + " " + major.ToString() + "." + minor.ToString() + "." + revision.ToString() + "." + build.ToString();
                if (major == 4)
                {
                    if (minor == 1)
                    {
                        platformId = platformId + " (WinNT)";
                    }
                    else if (minor == 10)
                    {
                        platformId = platformId + " (Windows 98)";
                    }
                    else if (minor == 90)
                    {
                        platformId = platformId + " (Windows Me)";
                    }
                }
                else if (major == 5)
                {
                    if (minor == 0)
                    {
                        platformId = platformId + " (Windows 2000)";
                    }
                    else if (minor == 1)
                    {
                        if (build == 2600)
                        {
                            platformId = platformId + " (Windows XP)";
                        }
                    }
                    else if (minor == 2)
                    {
                        if (build == 3790)
                        {
                            platformId = platformId + " (Windows XP 64-bit)";
                        }
                    }
                }
                else if (major == 6)
                {
                    if (minor == 0)
                    {
                        if (build == 6000)
                        {
                            platformId = platformId + " (Vista / Win2008Server)";
                        }
                    }
                    else if (minor == 1)
                    {
                        if (build >= 7600)
                        {
                            platformId = platformId + " (Windows 7 / Win2008Server R2)";
                        }
                    }
                    else if (minor == 2)
                    {
                        platformId = platformId + " (Windows 8 / Win2012Server)";
                    }
                    else if (minor == 3)
                    {
                        platformId = platformId + " (Windows 8.1 / Win2012Server R2)";
                    }
                }
                else if (major == 10)
                {
                    platformId = platformId + " (Windows 10)";
                }
            }
            return platformId;
        }
        /// <summary>
        /// Returns the host's first address that reads as four dot-separated parts of at most three
        /// digits each, or "" when none qualifies. A GetHostName failure is logged and gives "".
        /// Only that call is guarded, so an exception from GetHostEntry reaches the caller.
        /// </summary>
        private string GetInformationIpAddress()
        {
            string hostName = "", ipHost;
            try
            {
                hostName = System.Net.Dns.GetHostName();
            }
            catch (Exception exc1)
            {
                DateTime dat = DateTime.Now;
                this.SaveErrorLogEntry(dat, "Exception on System::Net::Dns::GetHostName()", exc1.Message);
                return "";
            }
            IPHostEntry tmpIpHostEntry = System.Net.Dns.GetHostEntry(hostName);
            for (short i = 0; i < tmpIpHostEntry.AddressList.Length; i++)
            {
                ipHost = tmpIpHostEntry.AddressList[i].ToString();
                // Meeting the loopback address ends the search with "", even if a later address
                // would qualify.
                if (ipHost == "127.0.0.1") { return ""; }
                string sIpHost = ipHost.Replace(".", " ");
                // Dots become spaces so CountWords and GetWords can split the parts; addresses
                // without exactly four parts, such as IPv6, are skipped.
                if (this.CountWords(sIpHost) == 4)
                {
                    string[] arrIpAdress = new string[4];
                    arrIpAdress = this.GetWords(sIpHost);
                    if (arrIpAdress[0].Length < 4 && arrIpAdress[1].Length < 4 && arrIpAdress[2].Length < 4 && arrIpAdress[3].Length < 4)
                    {
                        try
                        {
                            // ToInt16 throws on non-numeric parts, and the catch turns that into
                            // skipping the address.
                            if (System.Convert.ToInt16(arrIpAdress[0]) < 1000 && System.Convert.ToInt16(arrIpAdress[1]) < 1000 && System.Convert.ToInt16(arrIpAdress[2]) < 1000 && System.Convert.ToInt16(arrIpAdress[3]) < 1000)
                            {
                                return ipHost;
                            }
                        }
                        catch (Exception) { }
                    }
                }
            }
            return "";
        }
        /// <summary>
        /// Replaces quote characters with an acute accent and braces with parentheses, then cuts
        /// the text to maxLength characters. Null gives "".
        /// </summary>
        private string ProperSqlString(string text, int maxLength)
        {
            if (text == null) { return ""; }
            text = text.Replace("'", "´");
            text = text.Replace("'", "´");
            text = text.Replace("{", "(");
            text = text.Replace("}", ")");
            if (text.Length > maxLength) { text = text.Substring(0, maxLength); }
            return text;
        }
        /// <summary>
        /// A limit of 999999999 leaves practically every string uncut.
        /// </summary>
        private string ProperSqlString(string text)
        {
            return this.ProperSqlString(text, 999999999);
        }
        // Calculate
        private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
        {
            discount = (100 - discount) / 100;
            double dPrice;
            if (billIntervallDays < 1)
            {
                dPrice = amount * billIntervall * price * discount / 12;
            }
            else
            {
                dPrice = amount * billIntervallDays * price * discount / 366;
            }
            return System.Convert.ToDouble(System.Convert.ToInt64(dPrice * 100)) / 100;
        }
        /// <summary>
        /// Adds VAT given in percent, so 100 at 25 gives 125; the result is not rounded.
        /// </summary>
        private double CalculatePriceInclVat(double price, double vat)
        {
            return (vat + 100) * price / 100;
        }
        /// <summary>
        /// Inverse of CalculatePriceInclVat: 125 at 25 gives 100. It is not rounded, so the result
        /// can carry floating-point noise.
        /// </summary>
        private double CalculatePriceExclVat(double priceIncl, double vat)
        {
            return 100 / (vat + 100) * priceIncl;
        }
        /// <summary>
        /// The VAT amount is rounded to hundredths: 99.99 at 25 is 24.9975, which becomes 25.
        /// </summary>
        private double CalculateVat(double price, double vat)
        {
            return System.Convert.ToDouble(System.Convert.ToInt64((price * vat / 100) * 100)) / 100;
        }
        /// <summary>
        /// Multiplies price by amount after a percent discount and rounds to hundredths: 19.90 × 3
        /// at 10 gives 53.73.
        /// </summary>
        private double CalculateServicePrice(double price, double amount, double discount)
        {
            return System.Convert.ToDouble(System.Convert.ToInt64(price * amount * ((100 - discount) / 100) * 100)) / 100;
        }
        // Array
        private string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            int length = oldArray.Length;
            string[] tmpArray = new string[length + increase];
            int i;
            for (i = 0; i < length; i++)
            {
                tmpArray[i] = oldArray[i];
            }
            length = oldArray.Length;
            for (i = length; i < tmpArray.Length; i++)
            {
                tmpArray[i] = "";
            }
            return tmpArray;
        }
        /// <summary>
        /// Same pattern for Int32; the zero padding equals the default of a new array.
        /// </summary>
        private int[] IncreaseInt32Array(int[] oldArray, int increase)
        {
            int length = oldArray.Length;
            int[] tmpArray = new int[length + increase];
            int i;
            for (i = 0; i < length; i++)
            {
                tmpArray[i] = oldArray[i];
            }
            length = oldArray.Length;
            for (i = length; i < tmpArray.Length; i++)
            {
                tmpArray[i] = 0;
            }
            return tmpArray;
        }
        private short[] IncreaseInt16Array(short[] oldArray, int increase)
        {
            int length = oldArray.Length;
            short[] tmpArray = new short[length + increase];
            int i;
            for (i = 0; i < length; i++)
            {
                tmpArray[i] = oldArray[i];
            }
            length = oldArray.Length;
            for (i = length; i < tmpArray.Length; i++)
            {
                tmpArray[i] = 0;
            }
            return tmpArray;
        }
        private long[] IncreaseInt64Array(long[] oldArray, int increase)
        {
            int length = oldArray.Length;
            long[] tmpArray = new long[length + increase];
            int i;
            for (i = 0; i < length; i++)
            {
                tmpArray[i] = oldArray[i];
            }
            length = oldArray.Length;
            for (i = length; i < tmpArray.Length; i++)
            {
                tmpArray[i] = 0;
            }
            return tmpArray;
        }
        private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
        {
            int length = oldArray.Length;
            bool[] tmpArray = new bool[length + increase];
            int i;
            for (i = 0; i < length; i++)
            {
                tmpArray[i] = oldArray[i];
            }
            length = oldArray.Length;
            for (i = length; i < tmpArray.Length; i++)
            {
                tmpArray[i] = false;
            }
            return tmpArray;
        }
        /// <summary>
        /// Date slots are padded with DateTime.Now, read once per slot, rather than the default
        /// DateTime.MinValue.
        /// </summary>
        private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
        {
            int length = oldArray.Length;
            DateTime[] tmpArray = new DateTime[length + increase];
            int i;
            for (i = 0; i < length; i++)
            {
                tmpArray[i] = oldArray[i];
            }
            length = oldArray.Length;
            for (i = length; i < tmpArray.Length; i++)
            {
                DateTime date = DateTime.Now;
                tmpArray[i] = date;
            }
            return tmpArray;
        }
        private double[] IncreaseDoubleArray(double[] oldArray, int increase)
        {
            int length = oldArray.Length;
            double[] tmpArray = new double[length + increase];
            int i;
            for (i = 0; i < length; i++)
            {
                tmpArray[i] = oldArray[i];
            }
            length = oldArray.Length;
            for (i = length; i < tmpArray.Length; i++)
            {
                tmpArray[i] = 0;
            }
            return tmpArray;
        }
        // Other
        private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
        {
            if (canceled == false)
            {
                return agreementStart.AddMonths(length * 100);
            }
            short i;
            DateTime endDate = agreementStart.AddMonths(length);
            DateTime cancelDateTime = cancelDate.AddMonths(cancelTime);
            for (i = 0; i < 999; i++)
            {
                if (cancelDateTime > endDate)
                {
                    // Cancel date is later than the regular enddate
                    endDate = agreementStart.AddMonths(length * (i + 2));
                }
            }
            return endDate;
        }
        /// <summary>
        /// Shows a localized no-permission notice titled with strStandard_Message; unknown language
        /// codes use the default text.
        /// </summary>
        private void NoUserAccessMessage()
        {
            string message;
            switch (selectedLanguage)
            {
                case "en":
                    message = "The user has no permission.";
                    break;
                case "no":
                    message = "Brukeren mangler tillatelse.";
                    break;
                case "de":
                    message = "Brugeren mangler tilladelse.";
                    break;
                case "fi":
                    message = "Käyttäjälle puuttuu lupa.";
                    break;
                default:
                    message = "Användaren saknar behörighet.";
                    break;
            }
            MessageBox.Show(message, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        private string GetStringFromInternetAddress(string address)
        {
            short i;
            string strReturn = "";
            string[] arrString;
            string originalAddress = address;
            if (address.Contains(".") == false)
            {
                return address;
            }
            address = address.Replace(".", " ");
            for (i = 0; i < address.Length; i++)
            {
                if (address.Substring(i, 1) == "@")
                {
                    address = address.Substring(0, i);
                    break;
                }
            }
            if (string.IsNullOrEmpty(address.Trim()) == true)
            {
                return originalAddress;
            }
            arrString = this.GetWords(address, " ");
            for (i = 0; i < arrString.Length; i++)
            {
                if (arrString[i].Length > 4 && arrString[i].Contains(":") == false && arrString[i].Contains("/") == false && arrString[i].Contains(",") == false)
                {
                    if (strReturn != "")
                    {
                        strReturn = strReturn + " ";
                    }
                    strReturn = strReturn + arrString[i];
                }
            }
            if (strReturn == "")
            {
                return originalAddress;
            }
            return strReturn;
        }
        /// <summary>
        /// Appends the time (as current-culture text), the internal description and the exception
        /// message to ErrorLog.bin as BinaryWriter length-prefixed strings, so a reader needs three
        /// ReadString calls per entry. A failed attempt waits timeBetweenSaveLoad ms and retries,
        /// up to maxSaveAttempts times. True means an attempt succeeded; a maxSaveAttempts of 0 or
        /// less returns false at once.
        /// </summary>
        private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
        {
            int i = 0;
            FileStream fsOut = null;
            while (i < this.maxSaveAttempts)
            {
                try
                {
                    // binDirectory is joined by plain concatenation, so it must end with a
                    // directory separator.
                    fsOut = new FileStream(this.binDirectory + @"ErrorLog.bin", System.IO.FileMode.Append);
                    BinaryWriter fsWrite = new System.IO.BinaryWriter(fsOut);
                    fsWrite.Write(dateTime.ToString());
                    fsWrite.Write(internalError);
                    fsWrite.Write(exceptionError);
                    fsOut.Close();
                    return true;
                }
                catch (Exception)
                {
                    // fsOut is still null if the FileStream constructor threw, which is why Close
                    // is wrapped.
                    try { fsOut.Close(); }
                    catch (Exception) { }
                    Thread.Sleep(this.timeBetweenSaveLoad);
                }
                i++;
            }
            try { fsOut.Close(); }
            catch (Exception) { }
            return false;
        }
        /// <summary>
        /// Pair with ProcessStop around long work; the wait cursor stays until ProcessStop runs.
        /// </summary>
        public void ProcessStart()
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
        }
        public void ProcessStop()
        {
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }
        /// <summary>
        /// Returns how far the incl-VAT price, after ConvertToPrice, differs from the sum of the
        /// converted VAT and excl-VAT amounts. ConvertToPrice's output is made parseable by turning
        /// both "," and "." into the decimal separator that formatting 1.2 shows for the current
        /// culture.
        /// </summary>
        private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
        {
            bool dot = true;
            string fix = "";
            double dblReturn;
            if (System.Convert.ToString(1.2).Contains(",") == dot) { fix = ","; }
            if (System.Convert.ToString(1.2).Contains(".") == dot) { fix = "."; }
            dblVat = System.Convert.ToDouble(this.ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", fix).Replace(".", fix));
            dblPriceExcl = System.Convert.ToDouble(this.ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", fix).Replace(".", fix));
            dblReturn = System.Convert.ToDouble(this.ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", fix).Replace(".", fix)) - dblVat - dblPriceExcl;
            // Non-zero differences move 0.00001 further from zero; zero stays zero.
            if (dblReturn > 0) { dblReturn = dblReturn + 0.00001; }
            else if (dblReturn < 0) { dblReturn = dblReturn - 0.00001; }
            return dblReturn;
        }
        /// <summary>
        /// ASCII encoding turns any non-ASCII character into "?", which is allowed, so such
        /// characters pass. Accepted: letters, digits and ! # $ % &amp; ' * + - . / = ? ^ _ ` { | }
        /// ~, plus "@" only when email is true. Space, control characters and " ( ) , : ; &lt; &gt;
        /// [ \ ] fail. An empty string is valid.
        /// </summary>
        private bool CheckValidInternetCharacters(string @string, bool email)
        {
            byte b;
            bool @return = true;
            byte[] array = Encoding.ASCII.GetBytes(@string);
            int i, length;
            for (i = 0, length = array.Length; i < length; i++)
            {
                b = array[i];
                if (!(b == 46 || (b > 64 && b < 91) || (b > 96 && b < 123) || (b > 47 && b < 58) ||
                    b == 33 || (b > 34 && b < 40) || b == 42 || b == 43 || b == 45 || b == 47 || b == 61 || b == 63 ||
                    (email == @return && b == 64) ||
                    (b > 93 && b < 97) || (b > 122 && b < 127) || b == 140 || b == 142 || b == 156 || b == 158 || b == 159 || b > 191))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Defaults to email rules, under which "@" is allowed.
        /// </summary>
        private bool CheckValidInternetCharacters(string @string)
        {
            return this.CheckValidInternetCharacters(@string, true);
        }
        /// <summary>
        /// Scales the spin step with the current value: 1 below 20, 10 below 200, and so on up to
        /// 10000 below 200000, so 150 gives 10. At 200000 or more the increment keeps its previous
        /// value.
        /// </summary>
        private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
        {
            int max1 = 20, max2 = 200, max3 = 2000, max4 = 20000, max5 = 200000;
            int inc1 = 1, inc2 = 10, inc3 = 100, inc4 = 1000, inc5 = 10000;
            if (numericUpDown.Value < max1)
            {
                numericUpDown.Increment = inc1;
            }
            else if (numericUpDown.Value < max2)
            {
                numericUpDown.Increment = inc2;
            }
            else if (numericUpDown.Value < max3)
            {
                numericUpDown.Increment = inc3;
            }
            else if (numericUpDown.Value < max4)
            {
                numericUpDown.Increment = inc4;
            }
            else if (numericUpDown.Value < max5)
            {
                numericUpDown.Increment = inc5;
            }
        }

		/// <summary>
		/// Marks a label as edited by switching its text to colorChangedText.
		/// </summary>
		private void ValidateLabelChange(Label label)
		{
			label.ForeColor = colorChangedText;
		}
		/// <summary>
		/// For a DateTimePicker, only the calendar title and day text get the color; the field text
		/// is untouched.
		/// </summary>
		private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
		{
			dateTimePicker.CalendarTitleForeColor = colorChangedText;
			dateTimePicker.CalendarForeColor = colorChangedText;
		}
        /// <summary>
        /// Trims, then strips leading "0" characters: "0012" gives "12", "000" gives "", and "-007"
        /// is unchanged. The counter bounds the loop to the trimmed length.
        /// </summary>
        private string RemoveInitialZeros(string @string)
        {
            @string = @string.Trim();
            int iStartLength = @string.Length, i = 0;
            while (@string.Length > 0 && @string.Substring(0, 1) == "0" && i < iStartLength)
            {
                @string = @string.Substring(1, @string.Length - 1);
                i++;
            }
            return @string;
        }

        #endregion
    }
}
