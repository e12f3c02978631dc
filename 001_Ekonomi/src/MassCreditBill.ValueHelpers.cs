/*
 * Helper methods shared by the MassCreditBill form: fitting a window onto the desktop, cleaning
 * and range-limiting typed numbers, computing a mod-11 check digit, price, VAT and agreement-date
 * arithmetic, growing arrays, and gathering OS and network details. The methods hold no state of
 * their own. They read form fields such as selectedLanguage, autoScaleRatioX/Y, colorChangedText,
 * binDirectory, maxSaveAttempts and timeBetweenSaveLoad. Several methods are overload chains in
 * which the shorter overloads only supply default arguments to the full one. Failures are mostly
 * absorbed: parse errors fall back to zero or false, and a host-name failure is written through
 * SaveErrorLogEntry.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace Ekonomi
{
	public partial class MassCreditBill : Form
	{
		/// <summary>
		/// Keeps a form on the desktop, then may enlarge its MinimumSize for display scaling;
		/// ratioX/ratioY set what fraction of the scale factor above 1 is applied.
		/// </summary>
		private void CheckFormValues(Form form, double ratioX, double ratioY)
		{
			// The width is summed over every screen's working area, but the height comes only from
			// the primary screen; 700 stays the height if no screen reports itself as primary.
			bool primaryScreen = true;
			int desktopWidth = 0;
			int desktopHeight = 700;
			foreach (Screen screen in Screen.AllScreens)
			{
				if (screen.Primary == primaryScreen)
				{
					desktopHeight = screen.WorkingArea.Height;
				}
				desktopWidth = screen.WorkingArea.Width + desktopWidth;
			}
			// A top-left corner within 3 pixels of the far edge counts as off-screen; the user
			// chooses whether to move it to (3,3), and answering No leaves every later adjustment
			// undone.
			if (desktopWidth < form.Location.X + 3 || desktopHeight < form.Location.Y + 3)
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
				if (MessageBox.Show(this, str, GetMessageTitle(str), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				{
					return;
				}
				form.Location = new Point(3, 3);
			}
			// Pulls the right edge back inside the summed width and keeps a 3-pixel margin on the
			// left, even when the form is wider than the desktop.
			if (form.Width + form.Location.X > desktopWidth)
			{
				int setPos = desktopWidth - form.Width;
				if (setPos < 3)
				{
					setPos = 3;
				}
				form.Location = new Point(setPos, form.Location.Y);
			}
			if (form.Height + form.Location.Y > desktopHeight)
			{
				int setPos = desktopHeight - form.Height;
				if (setPos < 3)
				{
					setPos = 3;
				}
				form.Location = new Point(form.Location.X, setPos);
			}
			// Negative positions left or above the virtual screen origin are reset to the 3-pixel
			// margin.
			if (form.Location.X < SystemInformation.VirtualScreen.Left)
			{
				form.Location = new Point(3, form.Location.Y);
			}
			if (form.Location.Y < SystemInformation.VirtualScreen.Top)
			{
				form.Location = new Point(form.Location.X, 3);
			}
			// Shrinks an oversized form to the desktop minus 6 pixels, but never below
			// MinimumSize, so a large minimum can still leave it wider than the desktop.
			if (form.Width > desktopWidth)
			{
				int setSize = desktopWidth - 6;
				if (setSize < form.MinimumSize.Width)
				{
					setSize = form.MinimumSize.Width;
				}
				form.Size = new Size(new Point(setSize, form.Height));
			}
			if (form.Height > desktopHeight)
			{
				int setSize = desktopHeight - 6;
				if (setSize < form.MinimumSize.Height)
				{
					setSize = form.MinimumSize.Height;
				}
				form.Size = new Size(new Point(form.Width, setSize));
			}
			// Only dimensions that can be resized (minimum differs from maximum) are scaled.
			// Example: autoScaleRatioX 1.4 with ratioX 0.25 gives (0.4*0.25)+1 = 1.1, so a
			// 500-pixel minimum width becomes 550, capped at MaximumSize.Width when that is
			// positive.
			if (autoScaleRatioX > 1d || autoScaleRatioY > 1d)
			{
				if (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height)
				{
					double absoluteRatioX = (autoScaleRatioX - 1d) * ratioX + 1d;
					double absoluteRatioY = (autoScaleRatioY - 1d) * ratioY + 1d;
					int width = form.MinimumSize.Width;
					int height = form.MinimumSize.Height;
					if (form.MinimumSize.Width != form.MaximumSize.Width)
					{
						width = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * absoluteRatioX);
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
						height = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * absoluteRatioY);
						if (height > form.MaximumSize.Height)
						{
							if (form.MaximumSize.Height > 0)
							{
								height = form.MaximumSize.Height;
							}
						}
					}
					form.MinimumSize = new Size(width, height);
				}
			}
		}

		/// <summary>
		/// Default weighting: a quarter of the horizontal and half of the vertical scale excess.
		/// </summary>
		private void CheckFormValues(Form form)
		{
			CheckFormValues(form, 0.25d, 0.5d);
		}

		/// <summary>
		/// Returns a mod-11 check character for the digits of number, "" when no digits remain, and
		/// charX when the computed value is 10.
		/// </summary>
		private string GetMod11(string number, string multipliers, string charX)
		{
			int sum;
			int i;
			multipliers = OnlyKeepNumbersInString(multipliers);
			number = OnlyKeepNumbersInString(number);
			if (string.IsNullOrEmpty(number))
			{
				return "";
			}
			// The multiplier string is doubled repeatedly until it is at least as long as the
			// number, so every digit gets a weight.
			if (multipliers.Length > 0)
			{
				// The doubling only runs when multipliers is non-empty, because doubling an empty
				// string would never make it longer.
				for (i = 0; multipliers.Length < number.Length; i++)
				{
					multipliers = multipliers + multipliers;
				}
			}
			// values is reversed, so values[0] is the rightmost digit and receives the first
			// weight.
			int[] values = new int[number.Length];
			for (i = 0; i < number.Length; i++)
			{
				values[i] = Convert.ToInt32(number.Substring(number.Length - i - 1, 1));
			}
			short p;
			p = 2;
			sum = 0;
			// Without multipliers the weights cycle 2,3,4,5,6,7 from the right. Example "123":
			// 3*2+2*3+1*4 = 16.
			if (multipliers == "")
			{
				for (i = 0; i < values.Length; i++)
				{
					sum = values[i] * p + sum;
					p = (short)(p + 1);
					if (p > 7)
					{
						p = 2;
					}
				}
			}
			else
			{
				// The first multiplier character weights the rightmost digit, the second the next
				// digit to its left, and so on.
				for (i = 0; i < values.Length; i++)
				{
					sum = Convert.ToInt32(multipliers.Substring(i, 1)) * values[i] + sum;
				}
			}
			// The remainder is rebuilt from the fractional part of sum/11, so a tolerance of 0.001
			// is used when testing for zero. For 16: 16/11 = 1.4545, fraction 0.4545, 11-5 = 6, so
			// the result is "6"; a remainder of 1 gives 10 and yields charX.
			double restValue = Convert.ToDouble(sum) / 11d;
			double rest;
			rest = restValue - Convert.ToDouble(sum / 11);
			if (rest < 0.001d && rest > -0.001d)
			{
				return "0";
			}
			else
			{
				rest = 11d - rest * 11d;
				// Convert.ToInt16 rounds to the nearest integer, which absorbs floating-point
				// error in rest*11.
				if (Convert.ToInt16(rest) == 10)
				{
					return charX;
				}
				else
				{
					return Convert.ToInt16(rest).ToString();
				}
			}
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
		/// An upper limit of 0 means the full overload only clamps when a negative minimum is in
		/// play.
		/// </summary>
		private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative)
		{
			return GetIntFromString(@string, allowNegative, 0L);
		}

		private string GetIntFromString(string @string)
		{
			return GetIntFromString(@string, false, 0L);
		}

		/// <summary>
		/// Keeps only digits, plus a leading "-" when allowNegative is set or min is negative and
		/// it is the first character after trimming. Clamping to [min, max] is applied only when
		/// max &gt; 0 or min &lt; 0; otherwise the raw digit string is returned, possibly "".
		/// </summary>
		private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, long max, long min)
		{
			bool validMinus = true;
			string checkValue;
			long total;
			short i;
			bool allowMinus;
			allowMinus = min < 0 || allowNegative;
			@string = @string.Trim();
			string workString = "";
			for (i = 0; i < @string.Length; i = (short)(i + 1))
			{
				checkValue = @string.Substring(i, 1);
				// A minus sign is kept only as the very first character after trimming; all other
				// non-digits are silently dropped.
				if (checkValue == "0" || checkValue == "1" || checkValue == "2" || checkValue == "3" || checkValue == "4" || checkValue == "5" || checkValue == "6" || checkValue == "7" || checkValue == "8" || checkValue == "9" || checkValue == "-" && allowMinus == validMinus && i == 0)
				{
					workString = workString + checkValue;
				}
			}
			// Text that does not parse, such as "" or a lone "-", becomes 0 before clamping.
			// Example: "ab12x3" with max 100 gives "123", then "100".
			if (max > 0L || min < 0L)
			{
				total = 0L;
				try
				{
					total = Convert.ToInt64(workString);
				}
				catch (Exception)
				{
				}
				if (total > max)
				{
					total = max;
				}
				else if (total < min)
				{
					total = min;
				}
				workString = total.ToString();
			}
			return workString;
		}

		/// <summary>
		/// With allowNegative the range is symmetric, [-max, max]; with max 0 both bounds are 0 and
		/// no clamping happens.
		/// </summary>
		private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, long max)
		{
			bool validMinus = true;
			if (allowNegative == validMinus)
			{
				return GetIntFromString(@string, true, max, -max);
			}
			return GetIntFromString(@string, allowNegative, max, 0L);
		}

		private string GetDoubleFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative)
		{
			return GetDoubleFromString(@string, allowNegative, 0d);
		}

		private string GetDoubleFromString(string @string)
		{
			return GetDoubleFromString(@string, false);
		}

		/// <summary>
		/// Keeps digits, a leading minus when allowed, and only the first comma or period. Example:
		/// "1.234,5" becomes "1.2345".
		/// </summary>
		private string GetDoubleFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, double max)
		{
			bool validMinus = true;
			string checkValue;
			string workString = "";
			double total;
			short i;
			string test;
			bool foundComma;
			@string = @string.Trim();
			foundComma = false;
			for (i = 0; i < @string.Length; i = (short)(i + 1))
			{
				checkValue = @string.Substring(i, 1);
				if (checkValue == "0" || checkValue == "1" || checkValue == "2" || checkValue == "3" || checkValue == "4" || checkValue == "5" || checkValue == "6" || checkValue == "7" || checkValue == "8" || checkValue == "9" || checkValue == "-" && allowNegative == validMinus && i == 0)
				{
					workString = workString + checkValue;
				}
				else if ((checkValue == "," || checkValue == ".") && foundComma == false)
				{
					workString = workString + checkValue;
					foundComma = true;
				}
			}
			if (max != 0d)
			{
				double sample = 12.34;
				test = sample.ToString();
				if (test.Contains(","))
				{
					workString = workString.Replace(".", ",");
				}
				else if (test.Contains("."))
				{
					workString = workString.Replace(",", ".");
				}
				total = 0d;
				try
				{
					total = Convert.ToDouble(workString);
				}
				catch (Exception)
				{
				}
				if (total > max)
				{
					total = max;
				}
				// Lower bound is -max when negatives are allowed, otherwise 0.
				if (allowNegative == validMinus)
				{
					if (total < -max)
					{
						total = -max;
					}
				}
				else if (!allowNegative)
				{
					if (total < 0d)
					{
						total = 0d;
					}
				}
				workString = total.ToString();
			}
			return workString;
		}

		/// <summary>
		/// Reports whether the text is a positive integer; long strings are checked in 10-character
		/// chunks so their value never has to fit in Int64.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool CheckIntString(string @string)
		{
			short i;
			string workString;
			short numbers;
			// Chunk count is Length/10+1; for 15 characters that is 2 chunks covering 20
			// characters, and the appended zeros keep Substring within bounds. This path only
			// requires each chunk to parse, so unlike the short path it applies no
			// greater-than-zero test.
			if (@string.Length >= 12)
			{
				numbers = (short)(@string.Length / 10 + 1);
				@string = @string + "000000000000000000000";
				for (i = 0; i < numbers; i = (short)(i + 1))
				{
					workString = @string.Substring(i * 10, 10);
					try
					{
						Convert.ToInt64(workString);
					}
					catch (Exception)
					{
						return false;
					}
				}
				return true;
			}
			// Short strings must parse and be above 0; "0", negatives and parse failures all give
			// false.
			try
			{
				return Convert.ToInt64(@string) > 0L;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Removes selected items, then selects the item that moved into the lowest removed
		/// position and focuses the list.
		/// </summary>
		private void RemoveSelectedItems(ListView listView)
		{
			bool validSelected = true;
			int i;
			int wantedIndex = listView.Items.Count - 1;
			var loopTo = listView.Items.Count - 1;
			// Iterating from the end keeps the indices of not-yet-visited items valid after each
			// RemoveAt.
			for (i = loopTo; i >= 0; i += -1)
			{
				if (listView.Items[i].Selected == validSelected)
				{
					if (i < wantedIndex)
					{
						wantedIndex = i;
					}
					listView.Items.RemoveAt(i);
				}
			}
			// When the lowest removed index is now past the end, the last item is selected
			// instead. If nothing was selected, wantedIndex stays at the last index, so the last
			// item becomes selected.
			if (listView.Items.Count >= 1)
			{
				if (listView.Items.Count - 1 < wantedIndex)
				{
					listView.Items[listView.Items.Count - 1].Selected = true;
				}
				else
				{
					listView.Items[wantedIndex].Selected = true;
				}
				listView.Select();
			}
		}

		/// <summary>
		/// Builds text such as "Win32NT major.minor.revision.build", with revision placed before
		/// build, plus a Windows name when the version numbers match the table below.
		/// </summary>
		private string GetInformationOsVersion()
		{
			string osString;
			short osMinor;
			string[] args;
			short osBuild;
			short osMajor;
			Version osVersion;
			PlatformID osPlatform;
			int osRevision;
			OperatingSystem osInfo;
			osInfo = Environment.OSVersion;
			osPlatform = osInfo.Platform;
			if (osPlatform == PlatformID.Win32NT)
			{
				osString = "Win32NT";
			}
			else if (osPlatform == PlatformID.Win32S)
			{
				osString = "Win32S";
			}
			else if (osPlatform == PlatformID.Win32Windows)
			{
				osString = "Win32Windows";
			}
			else
			{
				// Any platform not matched above is labelled "WinCE".
				osString = "WinCE";
			}
			osVersion = osInfo.Version;
			if (osVersion != null)
			{
				// Version parts are narrowed to short before comparison and formatting.
				osBuild = (short)osVersion.Build;
				osMajor = (short)osVersion.Major;
				osMinor = (short)osVersion.Minor;
				// The revision comes from the OS version and is kept as int.
				osRevision = osVersion.Revision;
				args = new[] { osString, " ", osMajor.ToString(), ".", osMinor.ToString(), ".", osRevision.ToString(), ".", osBuild.ToString() };
				osString = string.Concat(args);
				if (osMajor == 4)
				{
					if (osMinor == 1)
					{
						osString = osString + " (WinNT)";
					}
					else if (osMinor == 10)
					{
						osString = osString + " (Windows 98)";
					}
					else if (osMinor == 90)
					{
						osString = osString + " (Windows Me)";
					}
				}
				else if (osMajor == 5)
				{
					if (osMinor == 0)
					{
						osString = osString + " (Windows 2000)";
					}
					else if (osMinor == 1)
					{
						if (osBuild == 2600)
						{
							osString = osString + " (Windows XP)";
						}
					}
					else if (osMinor == 2)
					{
						if (osBuild == 3790)
						{
							osString = osString + " (Windows XP 64-bit)";
						}
					}
				}
				else if (osMajor == 6)
				{
					if (osMinor == 0)
					{
						if (osBuild == 6000)
						{
							osString = osString + " (Vista / Win2008Server)";
						}
					}
					else if (osMinor == 1)
					{
						if (osBuild >= 7600)
						{
							osString = osString + " (Windows 7 / Win2008Server R2)";
						}
					}
					else if (osMinor == 2)
					{
						osString = osString + " (Windows 8 / Win2012Server)";
					}
					else if (osMinor == 3)
					{
						osString = osString + " (Windows 8.1 / Win2012Server R2)";
					}
				}
				else if (osMajor == 10)
				{
					osString = osString + " (Windows 10)";
				}
			}
			return osString;
		}

		/// <summary>
		/// Returns the first host address written as four dot-separated numeric parts of at most
		/// three characters each, or "" when none qualifies.
		/// </summary>
		private string GetInformationIpAddress()
		{
			string hostName = "";
			string[] checkValues;
			short i;
			string getIP;
			string spacedIP;
			try
			{
				hostName = Dns.GetHostName();
			}
			catch (Exception ex)
			{
				DateTime dateTime = DateTime.Now;
				// Only a GetHostName failure is logged; it also returns "".
				SaveErrorLogEntry(dateTime, "Exception on System::Net::Dns::GetHostName()", ex.Message);
				return "";
			}
			IPHostEntry hostEntry = Dns.GetHostEntry(hostName);
			for (i = 0; i < hostEntry.AddressList.Length; i = (short)(i + 1))
			{
				getIP = hostEntry.AddressList[i].ToString();
				// Meeting the loopback text ends the search with "" at once, even if a later
				// address would qualify.
				if (getIP == "127.0.0.1")
				{
					return "";
				}
				else
				{
					spacedIP = getIP.Replace(".", " ");
					// Entries whose text does not give four words once dots become spaces
					// (CountWords) are skipped; the Int16 conversions inside try treat non-numeric
					// parts as non-matching.
					if (CountWords(spacedIP) == 4)
					{
						checkValues = GetWords(spacedIP);
						if (checkValues[0].Length < 4 && checkValues[1].Length < 4 && checkValues[2].Length < 4 && checkValues[3].Length < 4)
						{
							try
							{
								if (Convert.ToInt16(checkValues[0]) < 1000 && Convert.ToInt16(checkValues[1]) < 1000 && Convert.ToInt16(checkValues[2]) < 1000 && Convert.ToInt16(checkValues[3]) < 1000)
								{
									return getIP;
								}
							}
							catch (Exception)
							{
							}
						}
					}
				}
			}
			return "";
		}

		/// <summary>
		/// Returns "" for null; otherwise replaces quote characters and braces, then cuts the text
		/// to maxLength characters.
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

		private string ProperSqlString(string text)
		{
			// The very large default length leaves ordinary text uncut.
			return ProperSqlString(text, 999999999);
		}

		/// <summary>
		/// Price for one billing period, with discount in percent and the result rounded to cents.
		/// </summary>
		private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
		{
			double ret;
			discount = (100d - discount) / 100d;
			// Below one day the interval is read as months of a 12-month year. Example: price
			// 1200, amount 1, discount 10, interval 3 gives 1*3*1200*0.9/12 = 270. With 30 days:
			// 32400/366 = 88.5246, rounded to 88.52.
			if (billIntervallDays < 1d)
			{
				ret = amount * billIntervall * price * discount / 12d;
			}
			else
			{
				ret = amount * billIntervallDays * price * discount / 366d;
			}
			// Convert.ToInt64 rounds to the nearest whole number of cents, sending exact halves to
			// the even neighbour.
			return Convert.ToDouble(Convert.ToInt64(ret * 100d)) / 100d;
		}

		private double CalculatePriceInclVat(double price, double vat)
		{
			// Example: price 100 at 25 percent VAT gives 125; CalculatePriceExclVat turns 125 back
			// into 100.
			return (vat + 100d) * price / 100d;
		}

		private double CalculatePriceExclVat(double priceIncl, double vat)
		{
			return 100d / (vat + 100d) * priceIncl;
		}

		private double CalculateVat(double price, double vat)
		{
			// VAT amount rounded to cents, e.g. 99.99 at 25 percent gives 24.9975, which becomes
			// 25.00.
			return Convert.ToDouble(Convert.ToInt64(price * vat / 100d * 100d)) / 100d;
		}

		private double CalculateServicePrice(double price, double amount, double discount)
		{
			return Convert.ToDouble(Convert.ToInt64(price * amount * ((100d - discount) / 100d) * 100d)) / 100d;
		}

		/// <summary>
		/// The Increase*Array methods return a new array grown by increase, with the old elements
		/// copied in order and the added slots set to a default value.
		/// </summary>
		private string[] IncreaseStringArray(string[] oldArray, int increase)
		{
			int oldUpper;
			string[] returnValues;
			int i;
			oldUpper = oldArray.Length;
			returnValues = new string[oldUpper + increase];
			for (i = 0; i < oldArray.Length; i++)
			{
				returnValues[i] = oldArray[i];
			}
			var loopTo = returnValues.Length - 1;
			for (i = oldArray.Length; i <= loopTo; i++)
			{
				returnValues[i] = "";
			}
			return returnValues;
		}

		private int[] IncreaseInt32Array(int[] oldArray, int increase)
		{
			int oldUpper;
			int[] returnValues;
			int i;
			oldUpper = oldArray.Length;
			returnValues = new int[oldUpper + increase];
			for (i = 0; i < oldArray.Length; i++)
			{
				returnValues[i] = oldArray[i];
			}
			var loopTo = returnValues.Length - 1;
			for (i = oldArray.Length; i <= loopTo; i++)
			{
				returnValues[i] = 0;
			}
			return returnValues;
		}

		private short[] IncreaseInt16Array(short[] oldArray, int increase)
		{
			int oldUpper;
			short[] returnValues;
			int i;
			oldUpper = oldArray.Length;
			returnValues = new short[oldUpper + increase];
			for (i = 0; i < oldArray.Length; i++)
			{
				returnValues[i] = oldArray[i];
			}
			var loopTo = returnValues.Length - 1;
			for (i = oldArray.Length; i <= loopTo; i++)
			{
				returnValues[i] = 0;
			}
			return returnValues;
		}

		private long[] IncreaseInt64Array(long[] oldArray, int increase)
		{
			int oldUpper;
			long[] returnValues;
			int i;
			oldUpper = oldArray.Length;
			returnValues = new long[oldUpper + increase];
			for (i = 0; i < oldArray.Length; i++)
			{
				returnValues[i] = oldArray[i];
			}
			var loopTo = returnValues.Length - 1;
			for (i = oldArray.Length; i <= loopTo; i++)
			{
				returnValues[i] = 0L;
			}
			return returnValues;
		}

		private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
		{
			int oldUpper;
			bool[] returnValues;
			int i;
			oldUpper = oldArray.Length;
			returnValues = new bool[oldUpper + increase];
			for (i = 0; i < oldArray.Length; i++)
			{
				returnValues[i] = oldArray[i];
			}
			var loopTo = returnValues.Length - 1;
			for (i = oldArray.Length; i <= loopTo; i++)
			{
				returnValues[i] = false;
			}
			return returnValues;
		}

		private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
		{
			int oldUpper;
			DateTime[] returnValues;
			int i;
			oldUpper = oldArray.Length;
			returnValues = new DateTime[oldUpper + increase];
			for (i = 0; i < oldArray.Length; i++)
			{
				returnValues[i] = oldArray[i];
			}
			var loopTo = returnValues.Length - 1;
			for (i = oldArray.Length; i <= loopTo; i++)
			{
				// DateTime.Now is read separately for each new slot, so the padded dates can
				// differ slightly.
				DateTime date = DateTime.Now;
				returnValues[i] = date;
			}
			return returnValues;
		}

		private double[] IncreaseDoubleArray(double[] oldArray, int increase)
		{
			int oldUpper;
			double[] returnValues;
			int i;
			oldUpper = oldArray.Length;
			returnValues = new double[oldUpper + increase];
			for (i = 0; i < oldArray.Length; i++)
			{
				returnValues[i] = oldArray[i];
			}
			var loopTo = returnValues.Length - 1;
			for (i = oldArray.Length; i <= loopTo; i++)
			{
				returnValues[i] = 0d;
			}
			return returnValues;
		}

		/// <summary>
		/// Finds the end date of an agreement that renews every length months. Without cancellation
		/// it returns start plus length*100 months, e.g. 1200 months for a 12-month length.
		/// </summary>
		private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, [MarshalAs(UnmanagedType.U1)] bool canceled, DateTime cancelDate, int cancelTime)
		{
			if (canceled == false)
			{
				return agreementStart.AddMonths((length * 100));
			}
			short i;
			DateTime date;
			DateTime date2;
			// The first period ends at start+length, and the notice runs until
			// cancelDate+cancelTime months.
			date = agreementStart.AddMonths(length);
			date2 = cancelDate.AddMonths(cancelTime);
			// Each pass moves the end forward one period while the notice is still later, so the
			// result is the first period end not before the notice, within 1000 periods. Example:
			// length 12 and a notice ending at month 15 gives an end at month 24.
			for (i = 0; i < 999; i = (short)(i + 1))
			{
				if (date2 > date)
				{
					date = agreementStart.AddMonths(length * (i + 2));
				}
			}
			return date;
		}

		/// <summary>
		/// Shows a localized no-permission notice; any language code not listed falls back to the
		/// last text.
		/// </summary>
		private void NoUserAccessMessage()
		{
			string sendMessage;
			if (selectedLanguage == "en")
			{
				sendMessage = "The user has no permission.";
			}
			else if (selectedLanguage == "no")
			{
				sendMessage = "Brukeren mangler tillatelse.";
			}
			else if (selectedLanguage == "de")
			{
				sendMessage = "Brugeren mangler tilladelse.";
			}
			else if (selectedLanguage == "fi")
			{
				sendMessage = "Käyttäjälle puuttuu lupa.";
			}
			else
			{
				sendMessage = "Användaren saknar behörighet.";
			}
			MessageBox.Show(sendMessage, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		/// <summary>
		/// Turns a web or mail address into readable words. Text without a dot is returned
		/// unchanged, and anything from the first "@" on is dropped.
		/// </summary>
		private string GetStringFromInternetAddress(string address)
		{
			short i;
			string ret;
			string[] words;
			short j;
			string orgAddress;
			orgAddress = address;
			if (!address.Contains("."))
			{
				return address;
			}
			address = address.Replace(".", " ");
			for (j = 0; j < address.Length; j = (short)(j + 1))
			{
				if (address.Substring(j, 1) == "@")
				{
					address = address.Substring(0, j);
					break;
				}
			}
			if (string.IsNullOrEmpty(address.Trim()))
			{
				return orgAddress;
			}
			words = GetWords(address, " ");
			ret = "";
			for (i = 0; i < words.Length; i = (short)(i + 1))
			{
				if (words[i].Length > 4 && !words[i].Contains(":") && !words[i].Contains("/") && !words[i].Contains(","))
				{
					if (ret != "")
					{
						ret = ret + " ";
					}
					ret = ret + words[i];
				}
			}
			if (ret == "")
			{
				return orgAddress;
			}
			return ret;
		}

		/// <summary>
		/// Appends a timestamp and two message strings, each length-prefixed by BinaryWriter, to
		/// ErrorLog.bin, trying up to maxSaveAttempts times and returning true on the first
		/// success.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
		{
			FileStream fileStream = null;
			int errorTries;
			errorTries = 0;
			while (errorTries < maxSaveAttempts)
			{
				try
				{
					fileStream = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);
					var binaryWriter = new BinaryWriter(fileStream);
					binaryWriter.Write(dateTime.ToString());
					binaryWriter.Write(internalError);
					binaryWriter.Write(exceptionError);
					fileStream.Close();
					return true;
				}
				catch (Exception)
				{
					// Closing is tried even when the stream was never opened; that failure is
					// swallowed before the wait and the next attempt.
					try
					{
						fileStream.Close();
					}
					catch (Exception)
					{
					}
					Thread.Sleep(this.timeBetweenSaveLoad);
				}
				errorTries = errorTries + 1;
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
		/// Sets the wait cursor; ProcessStop restores the default cursor, so the two calls are
		/// meant to be paired around long work.
		/// </summary>
		public void ProcessStart()
		{
			Cursor = Cursors.WaitCursor;
		}

		public void ProcessStop()
		{
			Cursor = Cursors.Default;
		}

		/// <summary>
		/// Returns the rounding difference between the displayed including-VAT price and the sum of
		/// the displayed VAT and excluding-VAT amounts.
		/// </summary>
		private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
		{
			bool validComma = true;
			string checkComma;
			double ret;
			// The current culture's decimal separator is taken from how 1.2 prints, and both
			// separators in each ConvertToPrice result are replaced with it before parsing.
			string sample = Convert.ToString(1.2d);
			checkComma = "";
			if (sample.Contains(",") == validComma)
			{
				checkComma = ",";
			}
			if (sample.Contains(".") == validComma)
			{
				checkComma = ".";
			}
			double tmpVat;
			tmpVat = Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", checkComma).Replace(".", checkComma));
			double tmpExcl;
			tmpExcl = Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", checkComma).Replace(".", checkComma));
			double tmpIncl;
			tmpIncl = Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", checkComma).Replace(".", checkComma));
			ret = tmpIncl - tmpVat - tmpExcl;
			// A nonzero difference is moved 0.00001 further from zero; zero stays zero.
			if (ret > 0d)
			{
				ret = ret + 0.00001d;
			}
			else if (ret < 0d)
			{
				ret = ret - 0.00001d;
			}
			return ret;
		}

		/// <summary>
		/// Returns false on the first byte of the ASCII encoding that is not in the fixed
		/// allow-list. One code is accepted only when email is true, and the one-argument overload
		/// passes true.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool CheckValidInternetCharacters(string @string, [MarshalAs(UnmanagedType.U1)] bool email)
		{
			bool allowMonkey = true;
			byte checkData;
			int i;
			int l;
			byte[] bData = Encoding.ASCII.GetBytes(@string);
			l = bData.Length;
			for (i = 0; i < l; i++)
			{
				checkData = bData[i];
				if (!(checkData == 46 || checkData > 64 && checkData < 91 || checkData > 96 && checkData < 123 || checkData > 47 && checkData < 58 || checkData == 33 || checkData > 34 && checkData < 40 || checkData == 42 || checkData == 43 || checkData == 45 || checkData == 47 || checkData == 61 || checkData == 63 || checkData == 64 && email == allowMonkey || checkData > 93 && checkData < 97 || checkData > 122 && checkData < 127 || checkData == 140 || checkData == 142 || checkData == 156 || checkData == 158 || checkData == 159 || checkData >= 192))
				{
					return false;
				}
			}
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private bool CheckValidInternetCharacters(string @string)
		{
			return CheckValidInternetCharacters(@string, true);
		}

		private void NumericUpDownSetIncrement(System.Windows.Forms.NumericUpDown numericUpDown)
		{
			int crit1 = 20;
			int incrvalue1 = 1;
			int crit2 = 200;
			int incrvalue2 = 10;
			int crit3 = 2000;
			int incrvalue3 = 100;
			int crit4 = 20000;
			int incrvalue4 = 1000;
			int crit5 = 200000;
			int incrvalue5 = 10000;
			// Sets a step of roughly a twentieth of the current magnitude, e.g. 150 gives 10. At
			// 200000 or more the increment is left as it was.
			if (numericUpDown.Value < crit1)
			{
				numericUpDown.Increment = incrvalue1;
			}
			else if (numericUpDown.Value < crit2)
			{
				numericUpDown.Increment = incrvalue2;
			}
			else if (numericUpDown.Value < crit3)
			{
				numericUpDown.Increment = incrvalue3;
			}
			else if (numericUpDown.Value < crit4)
			{
				numericUpDown.Increment = incrvalue4;
			}
			else if (numericUpDown.Value < crit5)
			{
				numericUpDown.Increment = incrvalue5;
			}
		}

		/// <summary>
		/// Marks a label as changed by giving it the colorChangedText colour; the date picker
		/// version recolours its calendar text.
		/// </summary>
		private void ValidateLabelChange(Label label)
		{
			label.ForeColor = colorChangedText;
		}

		private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
		{
			dateTimePicker.CalendarTitleForeColor = colorChangedText;
			dateTimePicker.CalendarForeColor = colorChangedText;
		}

		/// <summary>
		/// Trims the text, then removes leading zeros: "0042" gives "42" and "000" gives "". The
		/// count cap equals the trimmed length, so the loop stops once every character has been
		/// removed.
		/// </summary>
		private string RemoveInitialZeros(string @string)
		{
			int tries;
			int maxTries;
			@string = @string.Trim();
			tries = 0;
			maxTries = @string.Length;
			while (@string.Length > 0 && @string.Substring(0, 1) == "0")
			{
				@string = @string.Substring(1, @string.Length - 1);
				tries = tries + 1;
				if (tries >= maxTries)
				{
					break;
				}
			}
			return @string;
		}
	}
}
