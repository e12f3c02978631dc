/*
 * Keeps a window inside the desktop, cleans typed numbers with optional clamping, computes a
 * mod-11 check digit, does price and VAT arithmetic rounded to two decimals, grows arrays, builds
 * OS and IPv4 text, appends to a binary error log, and runs small UI steps. Form state shared with
 * the rest of the class steers several helpers. selectedLanguage picks message text, and
 * binDirectory, maxSaveAttempts and timeBetweenSaveLoad control the log. Shorter overloads pass
 * defaults to one full version, and the IP lookup logs host name failures through
 * SaveErrorLogEntry.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class CustomerGroupSearch : Form
	{
		/// <summary>
		/// Uses the primary screen's working-area height, or 700 when no screen is marked primary,
		/// and the sum of all screen widths as the desktop limits. If the form starts outside them,
		/// the user is asked before it moves to (3,3). It is then pulled inside with a 3-pixel
		/// margin and shrunk, but not below MinimumSize. The shrink steps set the Size of the
		/// form passed in.
		/// </summary>
		private void CheckFormValues(Form form, double ratioX, double ratioY)
		{
			// num becomes the sum of every screen's working-area width and i the primary screen's
			// working height, so two screens 1920 wide give num 3840 even when stacked.
			bool flag = true;
			Screen[] allScreens = Screen.AllScreens;
			int num = 0;
			int i = 700;
			int length = 0;
			while (length < allScreens.Length)
			{
				Screen screen = allScreens[length];
				if (screen.Primary == flag)
				{
					_ = screen.WorkingArea.Width;
					i = screen.WorkingArea.Height;
				}
				num += screen.WorkingArea.Width;
				length++;
			}
			// A corner within 3 pixels of a limit already counts as outside: with num 3840, X 3838
			// gives 3840 < 3841.
			if (num < form.Location.X + 3 || i < form.Location.Y + 3)
			{
				string str;
				if (selectedLanguage == "en")
				{
					str = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
				}
				else if (selectedLanguage == "no")
				{
					str = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
				}
				else if (selectedLanguage == "de")
				{
					str = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
				}
				else if (selectedLanguage == "fi")
				{
					str = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
				}
				else
				{
					str = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
				}
				// Answering No returns at once, so that call does no clamping, shrinking or
				// MinimumSize scaling.
				if (MessageBox.Show(this, str, GetMessageTitle(str), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				{
					return;
				}
				form.Location = new Point(3, 3);
			}
			// Moves the form left until its right edge meets num, never past X = 3. Example: num
			// 1920, width 800 and X 1500 give X 1120.
			if (form.Width + form.Location.X > num)
			{
				int num1 = num - form.Width;
				num1 = (num1 >= 3 ? num1 : 3);
				form.Location = new Point(num1, form.Location.Y);
			}
			if (form.Height + form.Location.Y > i)
			{
				int num2 = i - form.Height;
				num2 = (num2 >= 3 ? num2 : 3);
				form.Location = new Point(form.Location.X, num2);
			}
			// VirtualScreen spans all monitors and its Left or Top may be negative; only a
			// position beyond that whole area is reset to 3.
			if (form.Location.X < SystemInformation.VirtualScreen.Left)
			{
				form.Location = new Point(3, form.Location.Y);
			}
			if (form.Location.Y < SystemInformation.VirtualScreen.Top)
			{
				form.Location = new Point(form.Location.X, 3);
			}
			// num - 6 leaves the 3-pixel margin on both sides unless MinimumSize needs more.
			// Example: num 1280 and width 1400 give 1274.
			if (form.Width > num)
			{
				int width = num - 6;
				if (width < form.MinimumSize.Width)
				{
					width = form.MinimumSize.Width;
				}
				form.Size = new Size(new Point(width, form.Height));
			}
			if (form.Height > i)
			{
				int height = i - 6;
				if (height < form.MinimumSize.Height)
				{
					height = form.MinimumSize.Height;
				}
				form.Size = new Size(new Point(form.Width, height));
			}
			// MinimumSize grows by the share ratioX/ratioY of the scale above 1. Example:
			// autoScaleRatioX 1.5 and ratioX 0.25 give 1.125, so a minimum width of 400 becomes
			// 450. That value is capped at MaximumSize.Width when this is above 0. A dimension
			// whose minimum equals its maximum stays as it is.
			if (autoScaleRatioX > 1 || autoScaleRatioY > 1)
			{
				if (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height)
				{
					double num3 = (autoScaleRatioX - 1) * ratioX + 1;
					double num4 = (autoScaleRatioY - 1) * ratioY + 1;
					int width1 = form.MinimumSize.Width;
					int height1 = form.MinimumSize.Height;
					if (form.MinimumSize.Width != form.MaximumSize.Width)
					{
						width1 = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * num3);
						if (width1 > form.MaximumSize.Width && form.MaximumSize.Width > 0)
						{
							width1 = form.MaximumSize.Width;
						}
					}
					if (form.MinimumSize.Height != form.MaximumSize.Height)
					{
						height1 = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * num4);
						if (height1 > form.MaximumSize.Height && form.MaximumSize.Height > 0)
						{
							height1 = form.MaximumSize.Height;
						}
					}
					form.MinimumSize = new Size(width1, height1);
				}
			}
		}

		private void CheckFormValues(Form form)
		{
			CheckFormValues(form, 0.25, 0.5);
		}

		/// <summary>
		/// Weights the digits from the rightmost one, cycling 2 to 7 without multipliers or using
		/// the multiplier digits in order otherwise. The result is 11 minus the remainder by 11,
		/// "0" for remainder 0, charX for 10, and "" when no digits remain.
		/// </summary>
		private string GetMod11(string number, string multipliers, string charX)
		{
			multipliers = OnlyKeepNumbersInString(multipliers);
			number = OnlyKeepNumbersInString(number);
			if (string.IsNullOrEmpty(number))
			{
				return "";
			}
			// The multiplier digits are doubled until the string is at least as long as the
			// number, so each digit has a weight.
			if (multipliers.Length > 0)
			{
				int num = 0;
				if (multipliers.Length < number.Length)
				{
					do
					{
						multipliers = string.Concat(multipliers, multipliers);
						num++;
					}
					while (multipliers.Length < number.Length);
				}
			}
			// numArray holds the digits reversed: "123" becomes [3,2,1].
			int[] numArray = new int[number.Length];
			int length = 0;
			if (0 < numArray.Length)
			{
				do
				{
					numArray[length] = 0;
					length++;
				}
				while (length < numArray.Length);
			}
			short num1 = 0;
			if (0 < number.Length)
			{
				do
				{
					numArray[num1] = Convert.ToInt32(number.Substring(number.Length - num1 - 1, 1));
					num1 = (short)(num1 + 1);
				}
				while (num1 < number.Length);
			}
			short num2 = 2;
			int num3 = 0;
			// Default weights on "123": 3*2 + 2*3 + 1*4 = 16.
			if (multipliers == "")
			{
				short num4 = 0;
				int length1 = numArray.Length;
				if (0 < length1)
				{
					do
					{
						num3 = numArray[num4] * num2 + num3;
						num2 = (short)(num2 + 1);
						num2 = (short)(num2 > 7 ? (short)2 : num2);
						num4 = (short)(num4 + 1);
					}
					while (num4 < length1);
				}
			}
			else
			{
				// Multipliers "21" on "123" repeat to "2121", giving 3*2 + 2*1 + 1*2 = 10.
				short num5 = 0;
				if (0 < numArray.Length)
				{
					do
					{
						num3 = Convert.ToInt32(multipliers.Substring(num5, 1)) * numArray[num5] + num3;
						num5 = (short)(num5 + 1);
					}
					while (num5 < numArray.Length);
				}
			}
			// num7 is the fractional part of num3 / 11, and one within 0.001 of zero means
			// remainder 0. Example: 16 / 11 leaves 0.4545..., times 11 is 5, so "6" is returned; a
			// sum of 10 gives "1".
			double num6 = Convert.ToDouble(num3) / 11;
			double num7 = num6 - Convert.ToDouble(num3 / 11);
			if (num7 < 0.001 && num7 > -0.001)
			{
				return "0";
			}
			num7 = 11 - num7 * 11;
			// Convert.ToInt16 rounds, so a float result such as 5.9999 still counts as 6.
			// Remainder 1 gives 10, which has no single digit, so charX is returned.
			if (Convert.ToInt16(num7) == 10)
			{
				return charX;
			}
			return Convert.ToInt16(num7).ToString();
		}

		private string GetMod11(string number, string multipliers)
		{
			return GetMod11(number, multipliers, "X");
		}

		private string GetMod11(string number)
		{
			return GetMod11(number, "", "X");
		}

		/// <summary>
		/// Max 0 turns clamping off, so only digits and an optional leading '-' are kept.
		/// </summary>
		private string GetIntFromString(string @string, bool allowNegative)
		{
			return GetIntFromString(@string, allowNegative, (long)0);
		}

		private string GetIntFromString(string @string)
		{
			return GetIntFromString(@string, false, (long)0);
		}

		/// <summary>
		/// Keeps only digits, plus a leading '-' when allowNegative is set or min is negative and
		/// the '-' is the first character after trimming.
		/// The result is clamped only when max &gt; 0 or min &lt; 0. If it cannot be parsed, such
		/// as an empty string or a lone "-", it becomes 0 before clamping.
		/// </summary>
		private string GetIntFromString(string @string, bool allowNegative, long max, long min)
		{
			string str;
			// A negative min alone also allows the minus sign.
			bool flag = min < (long)0 || allowNegative;
			@string = @string.Trim();
			string str1 = "";
			short num = 0;
			if (0 < @string.Length)
			{
				do
				{
					str = @string.Substring(num, 1);
					// Digits from anywhere are joined, and '-' counts only as the first trimmed
					// character: "a1b-2" gives "12".
					if (str == "0" || str == "1" || str == "2" || str == "3" || str == "4" || str == "5" || str == "6" || str == "7" || str == "8" || str == "9" || str == "-" && flag && num == 0)
					{
						str1 = string.Concat(str1, str);
					}
					num = (short)(num + 1);
				}
				while (num < @string.Length);
			}
			// Unclamped output may be empty or keep leading zeros: " 007" stays "007".
			if (max > (long)0 || min < (long)0)
			{
				long num1 = (long)0;
				try
				{
					num1 = Convert.ToInt64(str1);
				}
				catch (Exception)
				{
				}
				// With max 100 and min 0, "250" gives "100" and "x" gives "0". With max 0 and min
				// -50, positives drop to 0, since max stays the upper bound.
				if (num1 <= max)
				{
					if (num1 < min)
					{
						num1 = min;
					}
				}
				else
				{
					num1 = max;
				}
				str1 = num1.ToString();
			}
			return str1;
		}

		/// <summary>
		/// Negative input gives the range -max..max, otherwise 0..max; max 0 turns clamping off
		/// either way.
		/// </summary>
		private string GetIntFromString(string @string, bool allowNegative, long max)
		{
			if (allowNegative)
			{
				return GetIntFromString(@string, true, max, -max);
			}
			return GetIntFromString(@string, allowNegative, max, (long)0);
		}

		private string GetDoubleFromString(string @string, bool allowNegative)
		{
			return GetDoubleFromString(@string, allowNegative, 0);
		}

		private string GetDoubleFromString(string @string)
		{
			return GetDoubleFromString(@string, false);
		}

		private string GetDoubleFromString(string @string, bool allowNegative, double max)
		{
			string str;
			bool flag = true;
			string str1;
			@string = @string.Trim();
			string str2 = "";
			bool flag1 = false;
			short num = 0;
			if (0 < @string.Length)
			{
				do
				{
					str = @string.Substring(num, 1);
					// Only the first '.' or ',' is kept: "1.234,5" becomes "1.2345".
					if (str == "0" || str == "1" || str == "2" || str == "3" || str == "4" || str == "5" || str == "6" || str == "7" || str == "8" || str == "9" || allowNegative == flag && str == "-" && num == 0)
					{
						str2 = string.Concat(str2, str);
					}
					else if ((str == "," || str == ".") && !flag1)
					{
						str2 = string.Concat(str2, str);
						flag1 = true;
					}
					num = (short)(num + 1);
				}
				while (num < @string.Length);
			}
			if (max != 0)
			{
				double num1 = 12.34;
				str1 = num1.ToString();
				if (str1.Contains(","))
				{
					str2 = str2.Replace(".", ",");
				}
				else if (str1.Contains("."))
				{
					str2 = str2.Replace(",", ".");
				}
				double num2 = 0;
				try
				{
					num2 = Convert.ToDouble(str2);
				}
				catch (Exception)
				{
				}
				// Unparsable text counts as 0. With max 50, "75,5" gives 50, and with
				// allowNegative "-80" gives -50.
				if (num2 > max)
				{
					num2 = max;
				}
				if (allowNegative == flag)
				{
					double num3 = -max;
					if (num2 < num3)
					{
						num2 = num3;
					}
				}
				else if (!allowNegative && num2 < 0)
				{
					num2 = 0;
				}
				str2 = num2.ToString();
			}
			return str2;
		}

		private bool CheckIntString(string @string)
		{
			// Long strings are checked in 10-character chunks that must each parse as Int64, and
			// the padding gives the last chunk ten characters. Example: 15 characters give 15 / 10
			// + 1 = 2 chunks.
			if (@string.Length >= 12)
			{
				short length = (short)(@string.Length / 10 + 1);
				@string = string.Concat(@string, "000000000000000000000");
				short num = 0;
				while (num < length)
				{
					string str = @string.Substring(num * 10, 10);
					try
					{
						Convert.ToInt64(str);
					}
					catch (Exception)
					{
						return false;
					}
					num = (short)(num + 1);
				}
				return true;
			}
			// Shorter strings must parse and be above zero, so "0", "-5" and "" return false.
			byte num1 = 0;
			try
			{
				if (Convert.ToInt64(@string) > (long)0)
				{
					num1 = 1;
				}
				else
				{
					num1 = 0;
				}
			}
			catch (Exception)
			{
				return false;
			}
			return num1 != 0;
		}

		private void RemoveSelectedItems(ListView listView)
		{
			bool flag = true;
			int count = listView.Items.Count - 1;
			// Walking from the end keeps RemoveAt from shifting unvisited indexes, and count ends
			// as the lowest removed index. Example: five items with 1 and 2 selected leave the old
			// item 3 selected at index 1.
			int num = listView.Items.Count - 1;
			if (num > -1)
			{
				do
				{
					if (listView.Items[num].Selected == flag)
					{
						count = (num < count ? num : count);
						listView.Items.RemoveAt(num);
					}
					num--;
				}
				while (num > -1);
			}
			// If count is past the end, the new last item is selected. With nothing selected
			// beforehand the last item gets selected. An emptied list gets neither selection nor
			// focus.
			if (listView.Items.Count >= 1)
			{
				if (listView.Items.Count - 1 < count)
				{
					listView.Items[listView.Items.Count - 1].Selected = flag;
				}
				else
				{
					listView.Items[count].Selected = flag;
				}
				listView.Select();
			}
		}

		private string GetInformationOsVersion()
		{
			short num;
			string platform = "";
			// Any platform value other than the three named ones is labeled "WinCE".
			PlatformID platform1 = Environment.OSVersion.Platform;
			if (platform1 == PlatformID.Win32NT)
			{
				platform = "Win32NT";
			}
			else if (platform1 == PlatformID.Win32S)
			{
				platform = "Win32S";
			}
			else if (platform1 == PlatformID.Win32Windows)
			{
				platform = "Win32Windows";
			}
			else
			{
				platform = "WinCE";
			}
			Version version = Environment.OSVersion.Version;
			if (version != null)
			{
				short build = (short)version.Build;
				short major = (short)version.Major;
				short minor = (short)version.Minor;
				// The revision comes from the operating system's version and is kept as int.
				int revision = version.Revision;
				// The text is platform, major, minor, revision, build: "Win32NT 6.1.0.7601", which
				// then gets the 6.1 label because build >= 7600.
				string[] str = new string[] { platform, " ", null, null, null, null, null, null, null };
				short num1 = major;
				str[2] = num1.ToString();
				str[3] = ".";
				num = minor;
				str[4] = num.ToString();
				str[5] = ".";
				int num2 = revision;
				str[6] = num2.ToString();
				str[7] = ".";
				short num3 = build;
				str[8] = num3.ToString();
				platform = string.Concat(str);
				// Versions outside the listed combinations, such as 6.4, get no label.
				if (major == 4)
				{
					if (minor == 1)
					{
						platform = string.Concat(platform, " (WinNT)");
					}
					else if (minor == 10)
					{
						platform = string.Concat(platform, " (Windows 98)");
					}
					else if (minor == 90)
					{
						platform = string.Concat(platform, " (Windows Me)");
					}
				}
				else if (major == 5)
				{
					if (minor == 0)
					{
						platform = string.Concat(platform, " (Windows 2000)");
					}
					else if (minor == 1)
					{
						if (build == 2600)
						{
							platform = string.Concat(platform, " (Windows XP)");
						}
					}
					else if (minor == 2 && build == 3790)
					{
						platform = string.Concat(platform, " (Windows XP 64-bit)");
					}
				}
				else if (major == 6)
				{
					if (minor == 0)
					{
						if (build == 6000)
						{
							platform = string.Concat(platform, " (Vista / Win2008Server)");
						}
					}
					else if (minor == 1)
					{
						if (build >= 7600)
						{
							platform = string.Concat(platform, " (Windows 7 / Win2008Server R2)");
						}
					}
					else if (minor == 2)
					{
						platform = string.Concat(platform, " (Windows 8 / Win2012Server)");
					}
					else if (minor == 3)
					{
						platform = string.Concat(platform, " (Windows 8.1 / Win2012Server R2)");
					}
				}
				else if (major == 10)
				{
					platform = string.Concat(platform, " (Windows 10)");
				}
			}
			return platform;
		}

		private string GetInformationIpAddress()
		{
			string str;
			string[] strArray = new string[] { "", null, null, null };
			string hostName = "";
			try
			{
				// A host name failure is logged and gives "". GetHostEntry sits outside the try,
				// so its exceptions reach the caller.
				hostName = Dns.GetHostName();
			}
			catch (Exception exception)
			{
				SaveErrorLogEntry(DateTime.Now, "Exception on System::Net::Dns::GetHostName()", exception.Message);
				return "";
			}
			IPHostEntry hostEntry = Dns.GetHostEntry(hostName);
			short num = 0;
			while (num < hostEntry.AddressList.Length)
			{
				string str1 = hostEntry.AddressList[num].ToString();
				if (str1 == "127.0.0.1")
				{
					return "";
				}
				// Dots become spaces so the parts can be counted. Only four parts of at most three
				// characters, each parsing as Int16 below 1000, are returned; a parse failure
				// moves on.
				str = (str1.Replace(".", " ") ?? "");
				if (CountWords(str) == 4)
				{
					strArray = new string[] { "", null, null, null };
					strArray = GetWords(str);
					if (strArray[0].Length < 4 && strArray[1].Length < 4 && strArray[2].Length < 4 && strArray[3].Length < 4)
					{
						try
						{
							if (Convert.ToInt16(strArray[0]) < 1000 && Convert.ToInt16(strArray[1]) < 1000 && Convert.ToInt16(strArray[2]) < 1000 && Convert.ToInt16(strArray[3]) < 1000)
							{
								return str1;
							}
						}
						catch (Exception)
						{
						}
					}
				}
				num = (short)(num + 1);
			}
			return "";
		}

		private string ProperSqlString(string text, int maxLength)
		{
			if (text == null)
			{
				return "";
			}
			// Quotes become an acute accent and braces parentheses before the cut to maxLength.
			// Null gives "".
			text = text.Replace("'", "´");
			text = text.Replace("'", "´");
			text = text.Replace("{", "(");
			text = text.Replace("}", ")");
			if (text.Length > maxLength)
			{
				text = text.Substring(0, maxLength);
			}
			return text;
		}

		private string ProperSqlString(string text)
		{
			return ProperSqlString(text, 999999999);
		}

		private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
		{
			discount = (100 - discount) / 100;
			// One or more billIntervallDays bills by days out of 366, otherwise billIntervall
			// months out of 12. Example: price 1200, amount 1, no discount, 3 months give 300. The
			// Int64 round keeps two decimals.
			double num = (!(billIntervallDays < 1) ? amount * billIntervallDays * price * discount / 366 : amount * billIntervall * price * discount / 12);
			return Convert.ToDouble(Convert.ToInt64(num * 100)) / 100;
		}

		private double CalculatePriceInclVat(double price, double vat)
		{
			// Example: 100 at 25 percent gives 125; not rounded.
			return (vat + 100) * price / 100;
		}

		private double CalculatePriceExclVat(double priceIncl, double vat)
		{
			// Inverse of CalculatePriceInclVat: 125 at 25 percent gives 100.
			return 100 / (vat + 100) * priceIncl;
		}

		private double CalculateVat(double price, double vat)
		{
			// Rounded to two decimals: 80 at 25 percent gives 20.
			return Convert.ToDouble(Convert.ToInt64(price * vat / 100 * 100)) / 100;
		}

		private double CalculateServicePrice(double price, double amount, double discount)
		{
			// Example: 49.90 * 3 at 10 percent discount gives 134.73.
			return Convert.ToDouble(Convert.ToInt64(price * amount * ((100 - discount) / 100) * 100)) / 100;
		}

		/// <summary>
		/// Returns a new array with the old values in front and "" in the added slots. The old
		/// array is unchanged. The typed versions below fill with their zero value.
		/// </summary>
		private string[] IncreaseStringArray(string[] oldArray, int increase)
		{
			string[] strArray = new string[oldArray.Length + increase];
			int length = oldArray.Length;
			int num = 0;
			if (0 < length)
			{
				do
				{
					strArray[num] = oldArray[num];
					num++;
				}
				while (num < oldArray.Length);
			}
			int length1 = oldArray.Length;
			if (length1 < strArray.Length)
			{
				do
				{
					strArray[length1] = "";
					length1++;
				}
				while (length1 < strArray.Length);
			}
			return strArray;
		}

		private int[] IncreaseInt32Array(int[] oldArray, int increase)
		{
			int[] numArray = new int[oldArray.Length + increase];
			int length = oldArray.Length;
			int num = 0;
			if (0 < length)
			{
				do
				{
					numArray[num] = oldArray[num];
					num++;
				}
				while (num < oldArray.Length);
			}
			int length1 = oldArray.Length;
			if (length1 < numArray.Length)
			{
				do
				{
					numArray[length1] = 0;
					length1++;
				}
				while (length1 < numArray.Length);
			}
			return numArray;
		}

		private short[] IncreaseInt16Array(short[] oldArray, int increase)
		{
			short[] numArray = new short[oldArray.Length + increase];
			int length = oldArray.Length;
			int num = 0;
			if (0 < length)
			{
				do
				{
					numArray[num] = oldArray[num];
					num++;
				}
				while (num < oldArray.Length);
			}
			int length1 = oldArray.Length;
			if (length1 < numArray.Length)
			{
				do
				{
					numArray[length1] = 0;
					length1++;
				}
				while (length1 < numArray.Length);
			}
			return numArray;
		}

		private long[] IncreaseInt64Array(long[] oldArray, int increase)
		{
			long[] numArray = new long[oldArray.Length + increase];
			int length = oldArray.Length;
			int num = 0;
			if (0 < length)
			{
				do
				{
					numArray[num] = oldArray[num];
					num++;
				}
				while (num < oldArray.Length);
			}
			int length1 = oldArray.Length;
			if (length1 < numArray.Length)
			{
				do
				{
					numArray[length1] = (long)0;
					length1++;
				}
				while (length1 < numArray.Length);
			}
			return numArray;
		}

		private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
		{
			bool[] flagArray = new bool[oldArray.Length + increase];
			int length = oldArray.Length;
			int num = 0;
			if (0 < length)
			{
				do
				{
					flagArray[num] = oldArray[num];
					num++;
				}
				while (num < oldArray.Length);
			}
			int length1 = oldArray.Length;
			if (length1 < flagArray.Length)
			{
				do
				{
					flagArray[length1] = false;
					length1++;
				}
				while (length1 < flagArray.Length);
			}
			return flagArray;
		}

		private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
		{
			DateTime[] time = new DateTime[oldArray.Length + increase];
			int length = oldArray.Length;
			int num = 0;
			if (0 < length)
			{
				do
				{
					time[num] = oldArray[num];
					num++;
				}
				while (num < oldArray.Length);
			}
			int length1 = oldArray.Length;
			if (length1 < time.Length)
			{
				do
				{
					// New date slots get DateTime.Now, read again for each slot.
					DateTime now = DateTime.Now;
					time[length1] = now;
					length1++;
				}
				while (length1 < time.Length);
			}
			return time;
		}

		private double[] IncreaseDoubleArray(double[] oldArray, int increase)
		{
			double[] numArray = new double[oldArray.Length + increase];
			int length = oldArray.Length;
			int num = 0;
			if (0 < length)
			{
				do
				{
					numArray[num] = oldArray[num];
					num++;
				}
				while (num < oldArray.Length);
			}
			int length1 = oldArray.Length;
			if (length1 < numArray.Length)
			{
				do
				{
					numArray[length1] = 0;
					length1++;
				}
				while (length1 < numArray.Length);
			}
			return numArray;
		}

		private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
		{
			if (!canceled)
			{
				// Not canceled: 100 periods after start, so length 12 gives 1200 months.
				return agreementStart.AddMonths(length * 100);
			}
			// While the notice end (cancelDate plus cancelTime months) is later, the end moves one
			// whole period further, up to 1000 periods. Example: start in January, length 12,
			// notice ending the next June: the end becomes January two years after the start.
			DateTime dateTime = agreementStart.AddMonths(length);
			DateTime dateTime1 = cancelDate.AddMonths(cancelTime);
			int num = 0;
			do
			{
				if (dateTime1 > dateTime)
				{
					dateTime = agreementStart.AddMonths(length * (num + 2));
				}
				num++;
			}
			while (num < 999);
			return dateTime;
		}

		private void NoUserAccessMessage()
		{
			string str;
			// Codes other than "en", "no", "de" and "fi", null included, use the last branch.
			if (selectedLanguage == "en")
			{
				str = "The user has no permission.";
			}
			else if (selectedLanguage == "no")
			{
				str = "Brukeren mangler tillatelse.";
			}
			else if (selectedLanguage == "de")
			{
				str = "Brugeren mangler tilladelse.";
			}
			else if (selectedLanguage == "fi")
			{
				str = "Käyttäjälle puuttuu lupa.";
			}
			else
			{
				str = "Användaren saknar behörighet.";
			}
			MessageBox.Show(str, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		private string GetStringFromInternetAddress(string address)
		{
			string str = address;
			if (!address.Contains("."))
			{
				return address;
			}
			// Everything from the first '@' is dropped. If only spaces remain, the original text
			// is returned.
			address = address.Replace(".", " ");
			short num = 0;
			if (0 < address.Length)
			{
				do
				{
					if (address.Substring(num, 1) == "@")
					{
						address = address.Substring(0, num);
						break;
					}
					num = (short)(num + 1);
				}
				while (num < address.Length);
			}
			if (string.IsNullOrEmpty(address.Trim()))
			{
				return str;
			}
			string[] words = GetWords(address, " ");
			string str1 = "";
			short length = 0;
			if (0 < words.Length)
			{
				do
				{
					// Words over four characters without ':', '/' or ',' are joined with spaces:
					// "alpha" stays, "beta" is dropped. If none qualify, the original is returned.
					if (words[length].Length > 4 && !words[length].Contains(":") && !words[length].Contains("/") && !words[length].Contains(","))
					{
						if (str1 != "")
						{
							str1 = string.Concat(str1, " ");
						}
						str1 = string.Concat(str1, words[length]);
					}
					length = (short)(length + 1);
				}
				while (length < words.Length);
			}
			if (str1 == "")
			{
				return str;
			}
			return str1;
		}

		private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
		{
			FileStream fileStream = null;
			byte num = 0;
			int num1 = 0;
			// Tries up to maxSaveAttempts times, sleeping timeBetweenSaveLoad after each failure.
			// A success appends three length-prefixed strings to ErrorLog.bin: the
			// culture-formatted time, internalError and exceptionError. It returns true only then.
			while (num1 < maxSaveAttempts)
			{
				try
				{
					fileStream = new FileStream(string.Concat(binDirectory, "ErrorLog.bin"), FileMode.Append);
					BinaryWriter binaryWriter = new BinaryWriter(fileStream);
					binaryWriter.Write(dateTime.ToString());
					binaryWriter.Write(internalError);
					binaryWriter.Write(exceptionError);
					fileStream.Close();
					num = 1;
					break;
				}
				catch (Exception)
				{
					try
					{
						// fileStream may be null when opening failed, and that close exception is
						// ignored.
						fileStream.Close();
					}
					catch (Exception)
					{
					}
					Thread.Sleep(timeBetweenSaveLoad);
				}
				num1 = num1 + 1;
			}
			try
			{
				fileStream.Close();
			}
			catch (Exception)
			{
			}
			return num != 0;
		}

		public void ProcessStart()
		{
			// No nesting count: one ProcessStop ends the wait cursor after any number of starts.
			base.Cursor = Cursors.WaitCursor;
		}

		public void ProcessStop()
		{
			base.Cursor = Cursors.Default;
		}

		private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
		{
			bool flag = true;
			string str1 = "";
			// Formatting 1.2 reveals the culture's decimal separator, which replaces both '.' and
			// ',' in the ConvertToPrice output before parsing.
			string str2 = Convert.ToString(1.2);
			if (str2.Contains(",") == flag)
			{
				str1 = ",";
			}
			if (str2.Contains(".") == flag)
			{
				str1 = ".";
			}
			dblVat = Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", str1).Replace(".", str1));
			dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", str1).Replace(".", str1));
			double num = dblPriceIncl;
			double num1 = Convert.ToDouble(ConvertToPrice(currency, num.ToString(), true, false).Replace(",", str1).Replace(".", str1)) - dblVat - dblPriceExcl;
			// A nonzero difference moves 0.00001 further from zero, -0.02 becoming -0.02001; zero
			// stays zero.
			if (num1 > 0)
			{
				num1 += 0.00001;
			}
			else if (num1 < 0)
			{
				num1 -= 0.00001;
			}
			return num1;
		}

		private bool CheckValidInternetCharacters(string @string, bool email)
		{
			bool flag = true;
			byte[] bytes = Encoding.ASCII.GetBytes(@string);
			int num = 0;
			int length = bytes.Length;
			while (num < length)
			{
				byte character = bytes[num];
				// Accepted directly: '.', A-Z, a-z, 0-9, '!' and codes 35-39 ('#' through the
				// apostrophe). An empty string is valid.
				bool valid = character == 46
					|| (character > 64 && character < 91)
					|| (character > 96 && character < 123)
					|| (character > 47 && character < 58)
					|| character == 33
					|| (character > 34 && character < 40);
				if (!valid)
				{
					// Also accepted: '*', '+', '-', '/', '=', '?', codes 94-126 and 192 up, and
					// '@' only for email. Rejected: space, '"', '(', ')', ',', ':', ';', '<', '>',
					// '[', '\' and ']'.
					switch (character)
					{
						case 42:
						case 43:
						case 45:
						case 47:
						case 61:
						case 63:
						case 140:
						case 142:
						case 156:
						case 158:
						case 159:
							valid = true;
							break;
						case 64:
							valid = email == flag;
							break;
						default:
							valid = (character > 93 && character < 127) || character >= 192;
							break;
					}
				}
				if (!valid)
				{
					return false;
				}
				num = num + 1;
			}
			return true;
		}

		private bool CheckValidInternetCharacters(string @string)
		{
			return CheckValidInternetCharacters(@string, true);
		}

		private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
		{
			int num = 20;
			int num1 = 1;
			int num2 = 200;
			int num3 = 10;
			int num4 = 2000;
			int num5 = 100;
			int num6 = 20000;
			int num7 = 1000;
			int num8 = 200000;
			int num9 = 10000;
			// Below 20 the step is 1, then 10, 100, 1000 and 10000 below 200, 2000, 20000 and
			// 200000. From 200000 the Increment is unchanged. Example: 150 gives 10.
			decimal num10 = num;
			if (numericUpDown.Value < num10)
			{
				decimal increment1 = num1;
				numericUpDown.Increment = increment1;
			}
			else
			{
				decimal num11 = num2;
				if (numericUpDown.Value < num11)
				{
					decimal num12 = num3;
					numericUpDown.Increment = num12;
				}
				else
				{
					decimal num13 = num4;
					if (numericUpDown.Value < num13)
					{
						decimal increment100 = num5;
						numericUpDown.Increment = increment100;
					}
					else
					{
						decimal num14 = num6;
						if (numericUpDown.Value < num14)
						{
							decimal num15 = num7;
							numericUpDown.Increment = num15;
						}
						else
						{
							decimal num16 = num8;
							if (numericUpDown.Value < num16)
							{
								decimal num17 = num9;
								numericUpDown.Increment = num17;
							}
						}
					}
				}
			}
		}

		private void ValidateLabelChange(Label label)
		{
			label.ForeColor = colorChangedText;
		}

		private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
		{
			// Only the drop-down calendar's colors change, not the date box.
			dateTimePicker.CalendarTitleForeColor = colorChangedText;
			dateTimePicker.CalendarForeColor = colorChangedText;
		}

		private string RemoveInitialZeros(string @string)
		{
			// "0012" becomes "12", "000" becomes "" and "-012" is unchanged.
			@string = @string.Trim();
			int length = @string.Length;
			int num = 0;
			if (0 < length)
			{
				while (@string.Length > 0 && @string.Substring(0, 1) == "0")
				{
					@string = @string.Substring(1, @string.Length - 1);
					num++;
					if (num >= length)
					{
						break;
					}
				}
			}
			return @string;
		}
	}
}
