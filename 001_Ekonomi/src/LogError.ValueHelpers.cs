/*
 * Partial form helpers shared by the rest of the class: they keep a window on the desktop, clean
 * and clamp numeric text, compute a modulus-11 check digit, do price, VAT and agreement arithmetic
 * rounded to two decimals, grow arrays, and append error entries to a binary log file. Several of
 * them read form state: selectedLanguage picks the text of localized messages, binDirectory,
 * maxSaveAttempts and timeBetweenSaveLoad steer SaveErrorLogEntry, and autoScaleRatioX/Y and
 * colorChangedText feed the layout helpers. GetInformationIpAddress reports a failed host-name
 * lookup through SaveErrorLogEntry.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class LogError : Form
	{
		/// <summary>
		/// Pulls the form back onto the desktop and shrinks it to fit. It then raises its minimum
		/// size in proportion to the auto-scale ratios. ratioX and ratioY set how much of the
		/// scale-up goes into the minimum size.
		/// </summary>
		private void CheckFormValues(Form form, double ratioX, double ratioY)
		{
			string message = "";

			// Available width is the sum of all screens' working-area widths, as if they sat side
			// by side. Height comes from the primary screen only and stays 700 when no screen
			// reports itself as primary.
			Screen[] allScreens = Screen.AllScreens;

			int screenArea = 0;
			int screenHeight = 700;

			for (int screenIndex = 0; screenIndex < (int)allScreens.Length; screenIndex++)
			{
				Screen screen = allScreens[screenIndex];
				if (screen.Primary == true)
				{
					screenHeight = screen.WorkingArea.Height;
				}
				screenArea = screen.WorkingArea.Width + screenArea;
			}
			// A form whose top-left corner lies within 3 pixels of, or past, the right or bottom
			// limit counts as off the desktop. The user is asked before it is moved to (3,3).
			if (screenArea < form.Location.X + 3 || screenHeight < form.Location.Y + 3)
			{
				if (this.selectedLanguage == "en")
				{
					message = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
				}
				else if (this.selectedLanguage == "no")
				{
					message = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
				}
				else if (this.selectedLanguage == "de")
				{
					message = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
				}
				else if (this.selectedLanguage != "fi")
				{
					message = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
				}
				else
				{
					message = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
				}
				string messageTitle = this.GetMessageTitle(message);
				// Answering No returns at once, so none of the edge clamping, shrinking or
				// minimum-size scaling below runs either.
				if (MessageBox.Show(this, message, messageTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				{
					return;
				}
				form.Location = new Point(3, 3);
			}
			// Pulls the right edge inside the summed width without going left of x=3. Example:
			// width 4000 and form 800 wide at x=3500 gives x=3200.
			if (form.Width + form.Location.X > screenArea)
			{
				int locationX = screenArea - form.Width;
				form.Location = new Point(Math.Max(locationX, 3), form.Location.Y);
			}
			if (form.Height + form.Location.Y > screenHeight)
			{
				int locationY = screenHeight - form.Height;
				form.Location = new Point(form.Location.X, Math.Max(locationY, 3));
			}
			// Compared against the virtual screen, so a negative x is allowed when a monitor lies
			// left of the primary one.
			if (form.Location.X < SystemInformation.VirtualScreen.Left)
			{
				form.Location = new Point(3, form.Location.Y);
			}
			if (form.Location.Y < SystemInformation.VirtualScreen.Top)
			{
				form.Location = new Point(form.Location.X, 3);
			}
			// A form wider than the area is cut to the area minus 6 pixels but never below its
			// MinimumSize. The same rule applies to height below.
			if (form.Width > screenArea)
			{
				int width = screenArea - 6;
				if (width < form.MinimumSize.Width)
				{
					width = form.MinimumSize.Width;
				}
				form.Size = new Size(width, form.Height);
			}
			if (form.Height > screenHeight)
			{
				int height = screenHeight - 6;
				if (height < form.MinimumSize.Height)
				{
					height = form.MinimumSize.Height;
				}
				form.Size = new Size(form.Width, height);
			}
			// Runs only when a scale ratio exceeds 1 and the form can be resized in at least one
			// direction (minimum differs from maximum).
			if ((this.autoScaleRatioX > 1 | this.autoScaleRatioY > 1) && (form.MinimumSize.Width != form.MaximumSize.Width | form.MinimumSize.Height != form.MaximumSize.Height))
			{
				// Only part of the extra scale is applied. Example: autoScaleRatioX 1.5 with
				// ratioX 0.25 gives 1.125, so a minimum width of 400 becomes 450, capped at
				// MaximumSize when that is set (above 0).
				double scaleX = (this.autoScaleRatioX - 1) * ratioX + 1;
				double scaleY = (this.autoScaleRatioY - 1) * ratioY + 1;
				int minimumSizeWidth = form.MinimumSize.Width;
				int minimumSizeHeight = form.MinimumSize.Height;
				if (form.MinimumSize.Width != form.MaximumSize.Width)
				{
					minimumSizeWidth = Convert.ToInt32((double)form.MinimumSize.Width * scaleX);
					if (minimumSizeWidth > form.MaximumSize.Width & form.MaximumSize.Width > 0)
					{
						minimumSizeWidth = form.MaximumSize.Width;
					}
				}
				if (form.MinimumSize.Height != form.MaximumSize.Height)
				{
					minimumSizeHeight = Convert.ToInt32((double)form.MinimumSize.Height * scaleY);
					if (minimumSizeHeight > form.MaximumSize.Height & form.MaximumSize.Height > 0)
					{
						minimumSizeHeight = form.MaximumSize.Height;
					}
				}
				form.MinimumSize = new Size(minimumSizeWidth, minimumSizeHeight);
			}
		}

		/// <summary>
		/// Default weights: a quarter of the extra horizontal scale and half of the vertical.
		/// </summary>
		private void CheckFormValues(Form form)
		{
			this.CheckFormValues(form, 0.25, 0.5);
		}

		/// <summary>
		/// Modulus-11 check digit of the digits in number. Weights are applied from the rightmost
		/// digit. Without multipliers they cycle 2,3,4,5,6,7,2… With multipliers, its digits are
		/// used in order from its first character. A result of 10 returns charX, an even multiple
		/// of 11 returns "0", and a number with no digits returns "".
		/// </summary>
		private string GetMod11(string number, string multipliers, string charX)
		{
			int[] digits;

			double remainder;

			int sum;

			int multiplierIndex;

			short weight;

			short position;

			int clearIndex;

			int doubling;

			// Both inputs are stripped to digits first, so separators such as spaces or dashes in
			// either do not shift the weights.
			multipliers = this.OnlyKeepNumbersInString(multipliers);
			number = this.OnlyKeepNumbersInString(number);
			if (string.IsNullOrEmpty(number))
			{
				return "";
			}
			// The weight string is doubled until it is longer than number, so indexing by digit
			// position cannot run past its end.
			if (multipliers.Length > 0)
			{
				doubling = 0;
				while (multipliers.Length < number.Length)
				{
					multipliers = string.Concat(multipliers, multipliers);
					doubling++;
				}
			}
			digits = new int[number.Length];
			clearIndex = 0;
			while (clearIndex < (int)digits.Length)
			{
				digits[clearIndex] = 0;
				clearIndex++;
			}
			// digits[0] holds the last character of number, so weighting starts at the right.
			for (position = 0; position < number.Length; position++)
			{
				digits[(int)position] = Convert.ToInt32(number.Substring(number.Length - position - 1, 1));
			}
			// Example with default weights: "123" reversed is 3,2,1, times 2,3,4 gives 6+6+4=16.
			weight = 2;
			sum = 0;
			if (multipliers == "")
			{
				for (position = 0; position < (int)digits.Length; position++)
				{
					sum = digits[(int)position] * weight + sum;
					weight = (short)(weight + 1);
					weight = (weight <= 7 ? weight : (short)2);
				}
			}
			else
			{
				for (multiplierIndex = 0; multiplierIndex < (int)digits.Length; multiplierIndex++)
				{
					sum = Convert.ToInt32(multipliers.Substring(multiplierIndex, 1)) * digits[multiplierIndex] + sum;
				}
			}
			// The remainder is found as the fractional part of sum/11, within a 0.001 tolerance.
			// For 16 the fraction is 5/11, so 11−5 gives "6"; a fraction near zero returns "0".
			remainder = (double)sum / 11;
			remainder = remainder - (double)(sum / 11);
			if (remainder < 0.001 && remainder > -0.001)
			{
				return "0";
			}
			remainder = 11 - remainder * 11;
			// Convert.ToInt16 rounds the floating result, which absorbs the small error left by
			// the division.
			if (Convert.ToInt16(remainder) == 10)
			{
				return charX;
			}
			short checkDigit = Convert.ToInt16(remainder);
			return checkDigit.ToString();
		}

		private string GetMod11(string number, string multipliers)
		{
			return this.GetMod11(number, multipliers, "X");
		}

		private string GetMod11(string number)
		{
			return this.GetMod11(number, "", "X");
		}

		/// <summary>
		/// With no max or min given, the digits are only filtered and never clamped.
		/// </summary>
		private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative)
		{
			return this.GetIntFromString(@string, allowNegative, (long)0);
		}

		private string GetIntFromString(string @string)
		{
			return this.GetIntFromString(@string, false, (long)0);
		}

		/// <summary>
		/// Keeps only digits, plus one minus as the first character after trimming. When max is
		/// above 0 or min below 0, the text is parsed and clamped into [min, max]. Text that does
		/// not parse, such as "" or a lone "-", becomes 0 before clamping.
		/// </summary>
		private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, long max, long min)
		{
			long value;

			// A leading minus is kept when allowNegative is set or min is negative.
			bool allowMinus = min < (long)0 || allowNegative;

			string result;

			short position;

			@string = @string.Trim();
			result = "";
			for (position = 0; position < @string.Length; position = (short)(position + 1))
			{
				string character = @string.Substring((int)position, 1);
				// A minus at any later position is dropped, so "1-2" becomes "12".
				if (character == "0" || character == "1" || character == "2" || character == "3" || character == "4" || character == "5" || character == "6" || character == "7" || character == "8" || character == "9" || character == "-" && allowMinus && position == 0)
				{
					result = string.Concat(result, character);
				}
			}
			// With max 0 and min 0 the raw filtered text is returned, which may be empty or just
			// "-".
			if (max > (long)0 | min < (long)0)
			{
				value = (long)0;
				try
				{
					value = Convert.ToInt64(result);
				}
				catch (Exception)
				{
				}
				// Example: "-12a3" with allowNegative and max 100 gives "-123", clamped to min
				// −100.
				if (value > max)
				{
					value = max;
				}
				else if (value < min)
				{
					value = min;
				}
				result = value.ToString();
			}
			return result;
		}

		/// <summary>
		/// With allowNegative the range becomes symmetric, [−max, max]; otherwise it is [0, max].
		/// </summary>
		private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, long max)
		{
			if (allowNegative)
			{
				return this.GetIntFromString(@string, true, max, -max);
			}
			return this.GetIntFromString(@string, allowNegative, max, (long)0);
		}

		private string GetDoubleFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative)
		{
			return this.GetDoubleFromString(@string, allowNegative, 0);
		}

		private string GetDoubleFromString(string @string)
		{
			return this.GetDoubleFromString(@string, false);
		}

		/// <summary>
		/// Keeps digits, a leading minus when allowNegative is set, and the first "," or "." only;
		/// later separators are dropped, so "1.234,5" becomes "1.2345".
		/// </summary>
		private string GetDoubleFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, double max)
		{
			string character;

			string result = "";

			short position;

			string separatorTest;

			bool hasSeparator = false;

			@string = @string.Trim();
			for (position = 0; position < @string.Length; position = (short)(position + 1))
			{
				character = @string.Substring((int)position, 1);
				if (character == "0" || character == "1" || character == "2" || character == "3" || character == "4" || character == "5" || character == "6" || character == "7" || character == "8" || character == "9" || character == "-" && allowNegative && position == 0)
				{
					result = string.Concat(result, character);
				}
				else if ((character == "," | character == "." ? !hasSeparator : false))
				{
					result = string.Concat(result, character);
					hasSeparator = true;
				}
			}
			// With max 0 the filtered text is returned as typed, without separator conversion or
			// clamping.
			if (max != 0)
			{
				double testNumber = 12.34;
				separatorTest = testNumber.ToString();
				if (separatorTest.Contains(","))
				{
					result = result.Replace(".", ",");
				}
				else if (separatorTest.Contains("."))
				{
					result = result.Replace(",", ".");
				}
				double value = 0;
				try
				{
					value = Convert.ToDouble(result);
				}
				catch (Exception)
				{
				}
				// Clamped to max, then to −max when negatives are allowed, or to 0 when they are
				// not. Unparseable text counts as 0.
				if (value > max)
				{
					value = max;
				}
				if (allowNegative)
				{
					double minimum = -max;
					if (value < minimum)
					{
						value = minimum;
					}
				}
				else if (!allowNegative & value < 0)
				{
					value = 0;
				}
				result = value.ToString();
			}
			return result;
		}

		/// <summary>
		/// Tells whether text is a positive whole number. Text of 12 or more characters is checked
		/// in 10-character chunks, zero-padded, each of which must parse as Int64. Long text
		/// therefore passes even when all zeros. Shorter text must parse and be above 0, so "0" and
		/// negatives fail.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool CheckIntString(string @string)
		{
			if (@string.Length >= 12)
			{
				// Example: 25 characters gives 3 chunks; padding makes the third chunk, from index
				// 20 to 29, exist.
				short parts = (short)(@string.Length / 10 + 1);
				@string = string.Concat(@string, "000000000000000000000");
				for (short i = 0; i < parts; i = (short)(i + 1))
				{
					string part = @string.Substring(i * 10, 10);
					try
					{
						Convert.ToInt64(part);
					}
					catch (Exception)
					{
						return false;
					}
				}
				return true;
			}
			try
			{
				return Convert.ToInt64(@string) > 0;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Removes every selected item, then selects the item that now sits where the first removed
		/// one was, or the last item if that index is past the end.
		/// </summary>
		private void RemoveSelectedItems(ListView listView)
		{
			int count = listView.Items.Count - 1;
			// Walking from the end keeps the indexes of items not yet visited valid while RemoveAt
			// shifts the list.
			for (int i = listView.Items.Count - 1; i > -1; i--)
			{
				if (listView.Items[i].Selected)
				{
					count = (i >= count ? count : i);
					listView.Items.RemoveAt(i);
				}
			}
			// Example: five items with 1 and 3 selected leaves three items and selects index 1.
			// With nothing selected, count stays at the last index and the last item gets
			// selected.
			if (listView.Items.Count >= 1)
			{
				if (listView.Items.Count - 1 < count)
				{
					listView.Items[listView.Items.Count - 1].Selected = true;
				}
				else
				{
					listView.Items[count].Selected = true;
				}
				listView.Select();
			}
		}

		/// <summary>
		/// Builds a text such as "Win32NT 6.1.0.7601 (Windows 7 / Win2008Server R2)". The order is
		/// major.minor.revision.build, and a known release name is appended when major, minor and
		/// build match.
		/// </summary>
		private string GetInformationOsVersion()
		{
			string platformName;

			short build;

			short major;

			short minor;

			int revision;

			string[] versionParts = new string[9];

			OperatingSystem operatingSystem = Environment.OSVersion;

			PlatformID platform = operatingSystem.Platform;

			// Any platform other than the three named here is labelled "WinCE".
			if (platform == PlatformID.Win32NT)
			{
				platformName = "Win32NT";
			}
			else if (platform == PlatformID.Win32S)
			{
				platformName = "Win32S";
			}
			else if (platform != PlatformID.Win32Windows)
			{
				platformName = "WinCE";
			}
			else
			{
				platformName = "Win32Windows";
			}
			// Without a Version object only the platform name is returned.
			Version osVersion = operatingSystem.Version;
			if (osVersion != null)
			{
				build = (short)osVersion.Build;
				major = (short)osVersion.Major;
				minor = (short)osVersion.Minor;
				// Revision comes from the OS version and is kept as int.
				revision = osVersion.Revision;
				versionParts[0] = platformName;
				versionParts[1] = " ";
				versionParts[2] = major.ToString();
				versionParts[3] = ".";
				versionParts[4] = minor.ToString();
				versionParts[5] = ".";
				versionParts[6] = revision.ToString();
				versionParts[7] = ".";
				versionParts[8] = build.ToString();
				platformName = string.Concat(versionParts);
				if (major == 4)
				{
					if (minor == 1)
					{
						platformName = string.Concat(platformName, " (WinNT)");
					}
					else if (minor == 10)
					{
						platformName = string.Concat(platformName, " (Windows 98)");
					}
					else if (minor == 90)
					{
						platformName = string.Concat(platformName, " (Windows Me)");
					}
				}
				else if (major == 5)
				{
					if (minor == 0)
					{
						platformName = string.Concat(platformName, " (Windows 2000)");
					}
					else if (minor == 1)
					{
						if (build == 2600)
						{
							platformName = string.Concat(platformName, " (Windows XP)");
						}
					}
					else if (minor == 2 && build == 3790)
					{
						platformName = string.Concat(platformName, " (Windows XP 64-bit)");
					}
				}
				else if (major == 6)
				{
					if (minor == 0)
					{
						if (build == 6000)
						{
							platformName = string.Concat(platformName, " (Vista / Win2008Server)");
						}
					}
					else if (minor == 1)
					{
						if (build >= 7600)
						{
							platformName = string.Concat(platformName, " (Windows 7 / Win2008Server R2)");
						}
					}
					else if (minor == 2)
					{
						platformName = string.Concat(platformName, " (Windows 8 / Win2012Server)");
					}
					else if (minor == 3)
					{
						platformName = string.Concat(platformName, " (Windows 8.1 / Win2012Server R2)");
					}
				}
				else if (major == 10)
				{
					platformName = string.Concat(platformName, " (Windows 10)");
				}
			}
			return platformName;
		}

		/// <summary>
		/// Returns the first address of the local host that looks like dotted IPv4, or "". A failed
		/// host-name lookup is written to the error log.
		/// </summary>
		private string GetInformationIpAddress()
		{
			string[] parts;

			short index;

			string strHostName = "";

			try
			{
				strHostName = Dns.GetHostName();
			}
			catch (Exception exception)
			{
				DateTime now = DateTime.Now;
				this.SaveErrorLogEntry(now, "Exception on System::Net::Dns::GetHostName()", exception.Message);
				return "";
			}
			// This lookup is outside the try, so its exceptions reach the caller.
			IPHostEntry hostEntry = Dns.GetHostEntry(strHostName);
			index = 0;
			while (index < hostEntry.AddressList.Length)
			{
				string address = hostEntry.AddressList[(int)index].ToString();
				// Meeting the loopback address ends the search with "", even if a usable address
				// follows it in the list.
				if (address == "127.0.0.1")
				{
					return "";
				}
				string spacedAddress = address.Replace(".", " ");
				// Dots become spaces so CountWords and GetWords can split the address. Each of the
				// four parts must have at most three characters and parse below 1000.
				if (this.CountWords(spacedAddress) == 4)
				{
					parts = this.GetWords(spacedAddress);
					if (parts[0].Length < 4 && parts[1].Length < 4 && parts[2].Length < 4 && parts[3].Length < 4)
					{
						try
						{
							if (Convert.ToInt16(parts[0]) < 1000 && Convert.ToInt16(parts[1]) < 1000 && Convert.ToInt16(parts[2]) < 1000 && Convert.ToInt16(parts[3]) < 1000)
							{
								return address;
							}
						}
						catch (Exception)
						{
						}
					}
				}

				index = (short)(index + 1);
			}
			return "";
		}

		/// <summary>
		/// Replaces quotes with an acute accent and curly braces with round ones, then cuts to
		/// maxLength characters. Null gives "".
		/// </summary>
		private string ProperSqlString(string text, int maxLength)
		{
			if (text == null)
			{
				return "";
			}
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

		/// <summary>
		/// Uses a limit large enough that ordinary text is never cut.
		/// </summary>
		private string ProperSqlString(string text)
		{
			return this.ProperSqlString(text, 999999999);
		}

		/// <summary>
		/// Prices a billing period of an agreement, with price treated as a yearly amount. When
		/// billIntervallDays is at least 1 it is spread over days/366; otherwise billIntervall
		/// counts months out of 12.
		/// </summary>
		private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
		{
			// discount is a percent turned into a factor: 10 becomes 0.9.
			discount = (100 - discount) / 100;
			double totalPrice = 0;
			if (billIntervallDays >= 1)
			{
				totalPrice = amount * billIntervallDays * price * discount / 366;
			}
			else
			{
				totalPrice = amount * billIntervall * price * discount / 12;
			}
			// Rounds to cents through Int64. Example: price 1200, amount 1, discount 10, 3 months
			// gives 1×3×1200×0.9/12 = 270.
			return Convert.ToDouble(Convert.ToInt64(totalPrice * 100)) / 100;
		}

		/// <summary>
		/// Adds VAT given in percent: 100 at 25 gives 125.
		/// </summary>
		private double CalculatePriceInclVat(double price, double vat)
		{
			return (vat + 100) * price / 100;
		}

		/// <summary>
		/// Inverse of CalculatePriceInclVat: 125 at 25 gives 100.
		/// </summary>
		private double CalculatePriceExclVat(double priceIncl, double vat)
		{
			return 100 / (vat + 100) * priceIncl;
		}

		/// <summary>
		/// VAT amount on an excl. price, rounded to cents: 99.99 at 25 gives 25.00.
		/// </summary>
		private double CalculateVat(double price, double vat)
		{
			return Convert.ToDouble(Convert.ToInt64(price * vat / 100 * 100)) / 100;
		}

		/// <summary>
		/// price × amount less a percent discount, rounded to cents.
		/// </summary>
		private double CalculateServicePrice(double price, double amount, double discount)
		{
			return Convert.ToDouble(Convert.ToInt64(price * amount * ((100 - discount) / 100) * 100)) / 100;
		}

		/// <summary>
		/// Returns a longer copy with the new slots set to "". The other Increase…Array methods
		/// work the same way with 0, false or the current time.
		/// </summary>
		private string[] IncreaseStringArray(string[] oldArray, int increase)
		{
			int newIndex;

			int oldIndex;

			string[] newArray = new string[oldArray.Length + increase];
			for (oldIndex = 0; oldIndex < oldArray.Length; oldIndex++)
			{
				newArray[oldIndex] = oldArray[oldIndex];
			}
			for (newIndex = oldArray.Length; newIndex < newArray.Length; newIndex++)
			{
				newArray[newIndex] = "";
			}
			return newArray;
		}

		private int[] IncreaseInt32Array(int[] oldArray, int increase)
		{
			int newIndex;

			int oldIndex;

			int[] newArray = new int[oldArray.Length + increase];
			for (oldIndex = 0; oldIndex < oldArray.Length; oldIndex++)
			{
				newArray[oldIndex] = oldArray[oldIndex];
			}
			for (newIndex = oldArray.Length; newIndex < newArray.Length; newIndex++)
			{
				newArray[newIndex] = 0;
			}
			return newArray;
		}

		private short[] IncreaseInt16Array(short[] oldArray, int increase)
		{
			int newIndex;

			int oldIndex;

			short[] newArray = new short[oldArray.Length + increase];
			for (oldIndex = 0; oldIndex < oldArray.Length; oldIndex++)
			{
				newArray[oldIndex] = oldArray[oldIndex];
			}
			for (newIndex = oldArray.Length; newIndex < newArray.Length; newIndex++)
			{
				newArray[newIndex] = 0;
			}
			return newArray;
		}

		private long[] IncreaseInt64Array(long[] oldArray, int increase)
		{
			int newIndex;

			int oldIndex;

			long[] newArray = new long[oldArray.Length + increase];
			for (oldIndex = 0; oldIndex < oldArray.Length; oldIndex++)
			{
				newArray[oldIndex] = oldArray[oldIndex];
			}
			for (newIndex = oldArray.Length; newIndex < newArray.Length; newIndex++)
			{
				newArray[newIndex] = (long)0;
			}
			return newArray;
		}

		private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
		{
			int newIndex;

			int oldIndex;

			bool[] newArray = new bool[oldArray.Length + increase];
			for (oldIndex = 0; oldIndex < oldArray.Length; oldIndex++)
			{
				newArray[oldIndex] = oldArray[oldIndex];
			}
			for (newIndex = oldArray.Length; newIndex < newArray.Length; newIndex++)
			{
				newArray[newIndex] = false;
			}
			return newArray;
		}

		private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
		{
			int newIndex;

			int oldIndex;

			DateTime[] newArray = new DateTime[oldArray.Length + increase];
			for (oldIndex = 0; oldIndex < oldArray.Length; oldIndex++)
			{
				newArray[oldIndex] = oldArray[oldIndex];
			}
			// DateTime.Now is read once per new slot.
			for (newIndex = oldArray.Length; newIndex < newArray.Length; newIndex++)
			{
				DateTime now = DateTime.Now;
				newArray[newIndex] = now;
			}
			return newArray;
		}

		private double[] IncreaseDoubleArray(double[] oldArray, int increase)
		{
			int newIndex;

			int oldIndex;

			double[] newArray = new double[oldArray.Length + increase];
			for (oldIndex = 0; oldIndex < oldArray.Length; oldIndex++)
			{
				newArray[oldIndex] = oldArray[oldIndex];
			}
			for (newIndex = oldArray.Length; newIndex < newArray.Length; newIndex++)
			{
				newArray[newIndex] = 0;
			}
			return newArray;
		}

		/// <summary>
		/// End date of the last agreement period. Without cancellation it is start plus length×100
		/// months. With cancellation, the end moves forward one period of length months at a time
		/// until it is no earlier than the cancel date plus cancelTime notice months.
		/// </summary>
		private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, [MarshalAs(UnmanagedType.U1)] bool canceled, DateTime cancelDate, int cancelTime)
		{
			if (!canceled)
			{
				return agreementStart.AddMonths(length * 100);
			}
			DateTime endDate = agreementStart.AddMonths(length);
			DateTime cancelEndDate = cancelDate.AddMonths(cancelTime);
			// Example: start at a January 1, length 12, notice ending September 1 of the next
			// year. The first end, January 1 of the next year, is earlier, so i=0 moves it to
			// start+24 months, and no later pass changes it.
			for (short i = 0; i < 999; i = (short)(i + 1))
			{
				if (DateTime.Compare(cancelEndDate, endDate) > 0)
				{
					endDate = agreementStart.AddMonths(length * (i + 2));
				}
			}
			return endDate;
		}

		/// <summary>
		/// Shows the localized "no permission" message under the standard message title; language
		/// codes choose text as in CheckFormValues.
		/// </summary>
		private void NoUserAccessMessage()
		{
			string message;

			if (this.selectedLanguage == "en")
			{
				message = "The user has no permission.";
			}
			else if (this.selectedLanguage == "no")
			{
				message = "Brukeren mangler tillatelse.";
			}
			else if (this.selectedLanguage == "de")
			{
				message = "Brugeren mangler tilladelse.";
			}
			else if (this.selectedLanguage != "fi")
			{
				message = "Användaren saknar behörighet.";
			}
			else
			{
				message = "Käyttäjälle puuttuu lupa.";
			}
			MessageBox.Show(message, this.strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		private string GetStringFromInternetAddress(string address)
		{
			string[] words;
			string result;

			short index;

			string output = address;
			if (!address.Contains("."))
			{
				return address;
			}
			address = address.Replace(".", " ");
			// The first "@" truncates the text, which ends the loop because the length shrinks.
			for (short i = 0; i < address.Length; i = (short)(i + 1))
			{
				if (address.Substring((int)i, 1) == "@")
				{
					address = address.Substring(0, (int)i);
				}
			}
			if (string.IsNullOrEmpty(address.Trim()))
			{
				return output;
			}
			words = this.GetWords(address, " ");
			result = "";
			for (index = 0; index < words.Length; index = (short)(index + 1))
			{
				if ((int)words[(int)index].Length > 4 && !words[(int)index].Contains(":") && !words[(int)index].Contains("/") && !words[(int)index].Contains(","))
				{
					if (result != "")
					{
						result = string.Concat(result, " ");
					}
					result = string.Concat(result, words[(int)index]);
				}
			}
			if (result == "")
			{
				return output;
			}
			return result;
		}

		/// <summary>
		/// Appends the time, the internal error text and the exception message to ErrorLog.bin in
		/// binDirectory. Each is written as a BinaryWriter length-prefixed string, with the time in
		/// current-culture format. Up to maxSaveAttempts tries are made, with a pause between them;
		/// returns true after the first success.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
		{
			FileStream fileStream = null;
			BinaryWriter binaryWriter;
			for (int i = 0; i < this.maxSaveAttempts; i++)
			{
				try
				{
					// FileMode.Append creates the file when it is missing and positions the writer
					// at its end.
					fileStream = new FileStream(string.Concat(this.binDirectory, "ErrorLog.bin"), FileMode.Append);
					binaryWriter = new BinaryWriter(fileStream);
					binaryWriter.Write(dateTime.ToString());
					binaryWriter.Write(internalError);
					binaryWriter.Write(exceptionError);
					fileStream.Close();
					return true;
				}
				catch (Exception)
				{
					try
					{
						fileStream.Close();
					}
					catch (Exception)
					{
					}
					// The pause gives another writer holding the file time to release it before
					// the next attempt.
					Thread.Sleep(this.timeBetweenSaveLoad);
				}
			}
			try
			{
				fileStream.Close();
			}
			catch (Exception)
			{
			}
			return false;
		}

		/// <summary>
		/// Wait cursor while work runs; ProcessStop restores the default cursor.
		/// </summary>
		public void ProcessStart()
		{
			this.Cursor = Cursors.WaitCursor;
		}

		public void ProcessStop()
		{
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Round-off amount: the incl. price as returned by ConvertToPrice, minus the VAT and excl.
		/// price as returned by it. The third argument is true only for the incl. price. The result
		/// is nudged 0.00001 away from zero.
		/// </summary>
		private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
		{
			string separator = "";

			double roundOff = 0.0;

			double mydouble = 1.2;
			string myvar = Convert.ToString(mydouble);
			if (myvar.Contains(",") == true) // Swedish and other
			{
				separator = ",";
			}
			if (myvar.Contains(".") == true) // English/US
			{
				separator = ".";
			}
			string priceText = this.ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", separator).Replace(".", separator);
			dblVat = Convert.ToDouble(priceText);
			priceText = this.ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", separator).Replace(".", separator);
			dblPriceExcl = Convert.ToDouble(priceText);
			priceText = this.ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", separator).Replace(".", separator);
			roundOff = Convert.ToDouble(priceText) - dblVat - dblPriceExcl;

			if (roundOff > 0)
			{
				roundOff = roundOff + 0.00001;
			}
			else if (roundOff < 0)
			{
				roundOff = roundOff - 0.00001;
			}
			return roundOff;
		}

		/// <summary>
		/// Tells whether every character is allowed in an internet address. An empty string passes.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool CheckValidInternetCharacters(string @string, [MarshalAs(UnmanagedType.U1)] bool email)
		{
			byte[] bytes;

			int index;

			int length;

			// Encoding.ASCII turns characters outside ASCII into "?", code 63, which is in the
			// allowed set.
			bytes = Encoding.ASCII.GetBytes(@string);
			index = 0;
			length = (int)bytes.Length;
			while (index < length)
			{
				byte character = bytes[index];
				// ASCII codes: letters, digits, "." and a set of punctuation pass, "@" (64) only
				// when email is true. Space, double quote, parentheses and comma fail.
				if (character == 46 || character > 64 && character < 91 || character > 96 && character < 123 || character > 47 && character < 58 || character == 33 || character > 34 && character < 40 || character == 42 || character == 43 || character == 45 || character == 47 || character == 61 || character == 63 || character == 64 && email || character > 93 && character < 97 || character > 122 && character < 127 || character == 140 || character == 142 || character == 156 || character == 158 || character == 159 || character >= 192)
				{
					index++;
				}
				else
				{
					return false;
				}
			}
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private bool CheckValidInternetCharacters(string @string)
		{
			return this.CheckValidInternetCharacters(@string, true);
		}

		/// <summary>
		/// Step grows tenfold with magnitude: below 20 it is 1, below 200 it is 10, and so on up to
		/// 10000 below 200000. From 200000 up the existing increment is kept.
		/// </summary>
		private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
		{
			if ((decimal)numericUpDown.Value < (decimal)20)
			{
				numericUpDown.Increment = 1;
			}
			else if ((decimal)numericUpDown.Value < (decimal)200)
			{
				numericUpDown.Increment = 10;
			}
			else if ((decimal)numericUpDown.Value < (decimal)2000)
			{
				numericUpDown.Increment = 100;
			}
			else if ((decimal)numericUpDown.Value < (decimal)20000)
			{
				numericUpDown.Increment = 1000;
			}
			else if ((decimal)numericUpDown.Value < (decimal)200000)
			{
				numericUpDown.Increment = 10000;
			}
		}

		/// <summary>
		/// Marks a control as edited by giving it colorChangedText.
		/// </summary>
		private void ValidateLabelChange(Label label)
		{
			label.ForeColor = this.colorChangedText;
		}

		private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
		{
			dateTimePicker.CalendarTitleForeColor = this.colorChangedText;
			dateTimePicker.CalendarForeColor = this.colorChangedText;
		}

		/// <summary>
		/// Trims and strips leading zeros: "  0042" gives "42", and "000" gives "".
		/// </summary>
		private string RemoveInitialZeros(string @string)
		{
			int length;

			int removed;

			@string = @string.Trim();
			length = @string.Length;
			removed = 0;
			while (removed < length && @string.Length > 0 && @string.Substring(0, 1) == "0")
			{
				@string = @string.Substring(1, @string.Length - 1);
				removed++;
				if (removed >= length)
				{
					break;
				}
			}
			return @string;
		}
	}
}
