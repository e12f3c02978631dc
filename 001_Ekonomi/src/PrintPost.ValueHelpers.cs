/*
 * Helpers for the PrintPost form: keeping a form inside the desktop work area and scaling its
 * minimum size, cleaning and clamping numeric text, computing mod-11 check digits, prices, VAT and
 * agreement end dates, growing typed arrays, and reading OS and network details. Most methods only
 * compute a return value. Others read form fields such as selectedLanguage, autoScaleRatioX/Y,
 * colorChangedText, binDirectory, maxSaveAttempts and timeBetweenSaveLoad, or change a control
 * passed in. Parse failures are mostly caught and turned into a default such as 0, an empty string
 * or false. GetInformationIpAddress logs a host-name failure through SaveErrorLogEntry.
 */
namespace Ekonomi
{
	using System;
	using System.Drawing;
	using System.Linq;
	using System.Data;
	using System.Windows.Forms;
	using System.Text;
	using System.IO;
	using System.Management;
	using System.Security.Cryptography;
	using System.Runtime;

	public partial class PrintPost : Form
	{
		/// <summary>
		/// Moves and resizes the form so it fits the combined work area, then enlarges MinimumSize
		/// by a damped share of the auto-scale ratio. ratioX and ratioY set how much of the scaling
		/// beyond 1.0 reaches the minimum size.
		/// </summary>
		private void CheckFormValues(Form form, double ratioX, double ratioY)
		{
			// Width is the sum of every screen's work-area width, as if screens sat side by side.
			// Height comes only from the primary screen; 700 is kept only if no screen reports
			// itself as primary.
			bool primaryScreen = true;

			int workingScreenWidth = 0;
			int workingScreenHeight = 700;

			foreach (Screen screen in Screen.AllScreens)
			{
				if (screen.Primary == primaryScreen)
				{
					workingScreenHeight = screen.WorkingArea.Height;
				}

				workingScreenWidth += screen.WorkingArea.Width;
			}

			// A top-left corner within 3 pixels of, or past, the right or bottom limit counts as
			// off-screen and the user is asked. Answering No returns at once and skips every size
			// and minimum-size adjustment below.
			if (workingScreenWidth < form.Location.X + 3 || workingScreenHeight < form.Location.Y + 3)
			{
				string questionText = "";

				if (selectedLanguage == "en")
					questionText = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
				else if (selectedLanguage == "no")
					questionText = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
				else if (selectedLanguage == "de")
					questionText = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
				else if (selectedLanguage == "fi")
					questionText = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
				else
					questionText = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";

				if (MessageBox.Show(this, questionText, GetMessageTitle(questionText), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					form.Location = new Point(3, 3);
				else
					return;
			}

			// Pulls the form left so its right edge fits. A form wider than the area gets x = 3
			// instead of a negative value; it is narrowed further down.
			if (form.Width + form.Location.X > workingScreenWidth)
			{
				int xValue = workingScreenWidth - form.Width;

				if (xValue < 3)
					xValue = 3;

				form.Location = new Point(xValue, form.Location.Y);
			}

			if (form.Height + form.Location.Y > workingScreenHeight)
			{
				int yValue = workingScreenHeight - form.Height;

				if (yValue < 3)
					yValue = 3;

				form.Location = new Point(form.Location.X, yValue);
			}

			// Compares against the virtual screen's left and top, which can be negative with
			// monitors left of or above the primary, so only positions past that edge are reset to
			// 3.
			if (form.Location.X < SystemInformation.VirtualScreen.Left)
				form.Location = new Point(3, form.Location.Y);

			if (form.Location.Y < SystemInformation.VirtualScreen.Top)
				form.Location = new Point(form.Location.X, 3);

			// Shrinks an oversized form to the area minus a 6-pixel margin, but never below
			// MinimumSize. With a minimum larger than the area, the form stays larger.
			if (form.Width > workingScreenWidth)
			{
				int maxWidth = workingScreenWidth - 6;

				if (maxWidth < form.MinimumSize.Width)
					maxWidth = form.MinimumSize.Width;

				form.Size = new Size(new Point(maxWidth, form.Height));
			}

			if (form.Height > workingScreenHeight)
			{
				int maxHeight = workingScreenHeight - 6;

				if (maxHeight < form.MinimumSize.Height)
					maxHeight = form.MinimumSize.Height;

				form.Size = new Size(new Point(form.Width, maxHeight));
			}

			// The minimum size is scaled only when at least one auto-scale ratio exceeds 1.0. Each
			// axis is scaled only if its minimum and maximum differ, so a locked axis keeps its
			// fixed size.
			if (this.autoScaleRatioX > 1.0 || this.autoScaleRatioY > 1.0)
			{
				if (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height)
				{
					// Only the part of the ratio above 1.0 is applied, weighted by ratioX.
					// Example: autoScaleRatioX 1.5 with ratioX 0.25 gives 1.125, so a minimum
					// width of 400 becomes 450. An axis whose ratio is 1.0 gets factor 1.0 and is
					// unchanged.
					double ratioXMinimumSize = (this.autoScaleRatioX - 1.0) * ratioX + 1.0;
					double ratioYMinimumSize = (this.autoScaleRatioY - 1.0) * ratioY + 1.0;
					int minimumWidth = form.MinimumSize.Width;
					int minimumHeight = form.MinimumSize.Height;

					if (form.MinimumSize.Width != form.MaximumSize.Width)
					{
						minimumWidth = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * ratioXMinimumSize);

						// A MaximumSize of 0 means no upper bound in WinForms, so the cap applies
						// only when a positive maximum exists.
						if (minimumWidth > form.MaximumSize.Width)
							if (form.MaximumSize.Width > 0)
								minimumWidth = form.MaximumSize.Width;
					}

					if (form.MinimumSize.Height != form.MaximumSize.Height)
					{
						minimumHeight = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * ratioYMinimumSize);

						if (minimumHeight > form.MaximumSize.Height)
							if (form.MaximumSize.Height > 0)
								minimumHeight = form.MaximumSize.Height;
					}

					form.MinimumSize = new Size(minimumWidth, minimumHeight);
				}
			}
		}

		/// <summary>
		/// Default weighting: a quarter of the extra horizontal scale and half of the extra
		/// vertical scale.
		/// </summary>
		private void CheckFormValues(Form form)
		{
			CheckFormValues(form, 0.25, 0.5);
		}

		/// <summary>
		/// Returns a modulus-11 check digit for the digits of number. Result is "0" for remainder
		/// 0, charX when 11 minus the remainder is 10, otherwise that value as text. Returns ""
		/// when number has no digits.
		/// </summary>
		private string GetMod11(string number, string multipliers, string charX)
		{
			multipliers = OnlyKeepNumbersInString(multipliers);
			number = OnlyKeepNumbersInString(number);

			if (string.IsNullOrEmpty(number))
				return "";

			// Custom weights are repeated by doubling until there is at least one per digit.
			// Weight index 0 pairs with the rightmost digit.
			if (multipliers.Length > 0)
				for (int charPos = 0; multipliers.Length < number.Length; charPos++)
					multipliers = multipliers + multipliers;

			int[] numbers = new int[number.Length];
			for (int charPos = 0; charPos < numbers.Length; charPos++)
				numbers[charPos] = 0;

			// Reverses the digits, so numbers[0] holds the rightmost digit of number.
			for (short charPos = 0; charPos < number.Length; charPos++)
				numbers[charPos] = Convert.ToInt32(number.Substring(number.Length - charPos - 1, 1));

			short multiplier = 2;
			int curSum = 0;

			// Without custom weights, weights cycle 2,3,4,5,6,7,2,... from the rightmost digit.
			// Example "123": 3*2 + 2*3 + 1*4 = 16.
			if (multipliers == "")
				for (short charPos = 0; charPos < numbers.Length; charPos++)
				{
					curSum = numbers[charPos] * multiplier + curSum;
					multiplier = ++multiplier <= 7 ? multiplier : (short)2;
				}
			else
				for (short charPos = 0; charPos < numbers.Length; charPos++)
					curSum = Convert.ToInt32(multipliers.Substring(charPos, 1)) * numbers[charPos] + curSum;

			// Derives the remainder as a fraction: 16/11 leaves 0.4545, so endSum becomes 11 - 5 =
			// 6 and "6" is returned. The tolerance absorbs floating-point error when the sum
			// divides evenly.
			double endSum = Convert.ToDouble(curSum) / 11.0;
			double endSumCheckIfZero = endSum - Convert.ToDouble(curSum / 11);

			if (endSumCheckIfZero < 0.001 && endSumCheckIfZero > -0.001)
				return "0";

			endSum = 11.0 - (endSumCheckIfZero * 11.0);

			// Convert.ToInt16 rounds to nearest, which removes tiny errors such as 5.9999999.
			// Remainder 1 gives 10 and therefore charX.
			if (Convert.ToInt16(endSum) == 10)
				return charX;

			return Convert.ToInt16(endSum).ToString();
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
		/// Keeps digits and optionally a leading minus, with no clamping because max and min are 0.
		/// </summary>
		private string GetIntFromString(string @string, bool allowNegative)
		{
			return GetIntFromString(@string, allowNegative, 0, 0);
		}

		private string GetIntFromString(string @string)
		{
			return GetIntFromString(@string, false, 0, 0);
		}

		/// <summary>
		/// A minus sign is kept only when allowNegative is set or min is below zero, and only as
		/// the first character after trimming.
		/// </summary>
		private string GetIntFromString(string @string, bool allowNegative, long max, long min)
		{
			// Digits are kept from anywhere in the trimmed text and joined. Example: "a1b2-3"
			// gives "123", because the minus is not at index 0.
			bool _allowNegative = true;

			if (min < 0 || allowNegative)
				_allowNegative = true;
			else
				_allowNegative = false;

			@string = @string.Trim();
			string character = "";
			string numberText = "";

			for (short i = 0; i < @string.Length; i++)
			{
				character = @string.Substring(i, 1);

				if (character == "0" || character == "1" || character == "2" || character == "3" || character == "4" || character == "5" || character == "6" || character == "7" || character == "8" || character == "9" || (character == "-" && _allowNegative == true && i == 0))
					numberText = numberText + character;
			}

			// Clamping only runs when a positive max or negative min is given. Only then is the
			// text parsed, which also drops leading zeros ("007" becomes "7" here but stays "007"
			// without limits).
			if (max > 0 || min < 0)
			{
				long numberNo = 0;

				try
				{
					// Empty text, a lone "-" or a value beyond Int64 fails to parse and is treated
					// as 0 before clamping.
					numberNo = Convert.ToInt64(numberText);
				}
				catch (Exception)
				{
				}

				if (numberNo > max)
					numberNo = (long)max;
				else if (numberNo < min)
					numberNo = (long)min;

				numberText = numberNo.ToString();
			}

			return numberText;
		}

		/// <summary>
		/// A negative-allowed call clamps to the symmetric range -max..max; otherwise to 0..max.
		/// Example: "-250" with max 100 and allowNegative true gives "-100".
		/// </summary>
		private string GetIntFromString(string @string, bool allowNegative, long max)
		{
			bool _allowNegative = true;

			if (allowNegative == _allowNegative)
				return GetIntFromString(@string, true, max, -max);
			else
				return GetIntFromString(@string, allowNegative, max, 0);
		}

		/// <summary>
		/// Keeps digits, a leading minus and the first decimal separator, with no parsing because
		/// max is 0.
		/// </summary>
		private string GetDoubleFromString(string @string, bool allowNegative)
		{
			return GetDoubleFromString(@string, allowNegative, 0d);
		}

		private string GetDoubleFromString(string @string)
		{
			return GetDoubleFromString(@string, false);
		}

		private string GetDoubleFromString(string @string, bool allowNegative, double max)
		{
			bool _allowNegative = true;

			// The variable usedDecimalSeparator accumulates the cleaned number text, not only the
			// separator. Only the first "," or "." is kept and any later one is dropped. Example:
			// "1.234,5" becomes "1.2345".
			@string = @string.Trim();
			string character = "";
			string usedDecimalSeparator = "";
			bool decimalFound = false;

			for (short i = 0; i < @string.Length; i++)
			{
				character = @string.Substring(i, 1);

				if (character == "0" || character == "1" || character == "2" || character == "3" || character == "4" || character == "5" || character == "6" || character == "7" || character == "8" || character == "9" || (character == "-" && allowNegative == _allowNegative && i == 0))
				{
					usedDecimalSeparator = usedDecimalSeparator + character;
				}
				else if (character == "," || character == ".")
				{
					if (decimalFound == false)
					{
						usedDecimalSeparator = usedDecimalSeparator + character;
						decimalFound = true;
					}
				}
			}

			// Parsing and clamping happen only for a non-zero max, and the result is then
			// reformatted with the current culture.
			if (max != 0.0)
			{
				double numberNo = 0.0;
				double dblTest = 12.34;
				// Formats 12.34 with the current culture to learn its decimal separator. The kept
				// separator is then rewritten to match, so "1.5" parses under both comma and
				// period cultures.
				string strSeparator = dblTest.ToString();

				if (strSeparator.Contains(","))
					usedDecimalSeparator = usedDecimalSeparator.Replace(".", ",");
				else if (strSeparator.Contains("."))
					usedDecimalSeparator = usedDecimalSeparator.Replace(",", ".");

				try
				{
					numberNo = Convert.ToDouble(usedDecimalSeparator);
				}
				catch (Exception)
				{
				}

				if (numberNo > max)
					numberNo = max;

				// With negatives allowed, the floor is -max; otherwise any negative result becomes
				// 0.0.
				if (allowNegative == _allowNegative)
				{
					double negMax = -max;

					if (numberNo < negMax)
						numberNo = negMax;
				}
				else if (allowNegative == false)
					if (numberNo < 0.0)
						numberNo = 0.0;

				usedDecimalSeparator = numberNo.ToString();
			}

			return usedDecimalSeparator;
		}

		/// <summary>
		/// Checks whether text is a positive integer. Up to 11 characters it must parse as an Int64
		/// greater than 0. Longer text is tested in 10-character blocks, so numbers longer than
		/// Int64 can hold still pass.
		/// </summary>
		private bool CheckIntString(string @string)
		{
			if (@string.Length < 12)
				try
				{
					if (Convert.ToInt64(@string) > 0)
						return true;
					else
						return false;
				}
				catch (Exception)
				{
					return false;
				}

			// Block count is length/10 + 1. The padding of 21 zeros keeps the last Substring
			// within the string. Example: length 25 gives 3 blocks covering 30 characters, 5 of
			// them padding.
			short divider = Convert.ToInt16(@string.Length / 10 + 1);
			@string = @string + "000000000000000000000";

			for (short d = 0; d < divider; d++)
				try
				{
					Convert.ToInt64(@string.Substring(d * 10, 10));
				}
				catch (Exception)
				{
					return false;
				}

			return true;
		}

		/// <summary>
		/// Removes every selected item, then selects the item now at the lowest removed index, or
		/// the last item if that index is past the end, and focuses the list.
		/// </summary>
		private void RemoveSelectedItems(ListView listView)
		{
			bool selected = true;
			int itemNo = 0;
			int lastIndex = listView.Items.Count - 1;

			// Walks from the end so each RemoveAt shifts only items already visited. Example: with
			// 5 items and indexes 1 and 3 selected, both go, lastIndex is 1, and the item
			// originally at index 2 gets selected.
			itemNo = listView.Items.Count - 1;
			if (itemNo > -1)
				do
				{
					if (listView.Items[itemNo].Selected == selected)
					{
						lastIndex = itemNo < lastIndex ? itemNo : lastIndex;

						listView.Items.RemoveAt(itemNo);
					}

					itemNo = itemNo - 1;
				} while (itemNo > -1);

			// When nothing was selected, lastIndex stays at the last item, so the last item
			// becomes selected. Existing selections are not cleared.
			if (listView.Items.Count >= 1)
			{
				if (listView.Items.Count - 1 < lastIndex)
					listView.Items[listView.Items.Count - 1].Selected = true;
				else
					listView.Items[lastIndex].Selected = true;

				listView.Select();
			}
		}

		/// <summary>
		/// Builds text "Platform major.minor.revision.build" and appends a Windows name when the
		/// version numbers match a known pair.
		/// </summary>
		private string GetInformationOsVersion()
		{
			string platformText = "";
			OperatingSystem versionInformation = Environment.OSVersion;

			// Every platform value besides the three Windows ones falls to the default label.
			switch (versionInformation.Platform)
			{
				case (System.PlatformID.Win32NT):
					platformText = "Win32NT";
					break;
				case (System.PlatformID.Win32S):
					platformText = "Win32S";
					break;
				case (System.PlatformID.Win32Windows):
					platformText = "Win32Windows";
					break;
				default:
					platformText = "WinCE";
					break;
			}

			Version ver = versionInformation.Version;

			if (ver != null)
			{
				short minorVersion = (short)ver.Minor;
				short majorVersion = (short)ver.Major;
				short build = (short)ver.Build;
				int revision = ver.Revision;

				platformText = platformText + " " + majorVersion + "." + minorVersion + "." + revision + "." + build;
							
				// Some names need an exact build number (2600, 3790, 6000) or at least 7600. A
				// matching major and minor with another build gets no name.
				if (majorVersion == 4)
				{
					if (minorVersion == 1)
						platformText = platformText + " (WinNT)";
					else if (minorVersion == 10)
						platformText = platformText + " (Windows 98)";
					else if (minorVersion == 90)
						platformText = platformText + " (Windows Me)";
				}
				else if (majorVersion == 5)
				{
					if (minorVersion == 0)
						platformText = platformText + " (Windows 2000)";
					else if (minorVersion == 1)
					{
						if (build == 2600)
							platformText = platformText + " (Windows XP)";
					}
					else if (minorVersion == 2)
					{
						if (build == 3790)
							platformText = platformText + " (Windows XP 64-bit)";
					}
				}
				else if (majorVersion == 6)
				{
					if (minorVersion == 0)
					{
						if (build == 6000)
							platformText = platformText + " (Vista / Win2008Server)";
					}
					else if (minorVersion == 1)
					{
						if (build >= 7600)
							platformText = platformText + " (Windows 7 / Win2008Server R2)";
					}
					else if (minorVersion == 2)
						platformText = platformText + " (Windows 8 / Win2012Server)";
					else if (minorVersion == 3)
						platformText = platformText + " (Windows 8.1 / Win2012Server R2)";
				}
				else if (majorVersion == 10)
					platformText = platformText + " (Windows 10)";
			}

			return platformText;
		}

		/// <summary>
		/// Returns the first IPv4-looking address of the local host, or "" when the host name
		/// lookup fails, a loopback address is met or no address qualifies.
		/// </summary>
		private string GetInformationIpAddress()
		{
			string hostName = "";

			try
			{
				hostName = System.Net.Dns.GetHostName();
			}
			catch (Exception exceptionError)
			{
				DateTime dateTime = DateTime.Now;
				SaveErrorLogEntry(dateTime, "Exception on System::Net::Dns::GetHostName()", exceptionError.Message);

				return "";
			}

			System.Net.IPHostEntry host = System.Net.Dns.GetHostEntry(hostName);

			for (short i = 0; i < host.AddressList.Length; i++)
			{
				string hostString = host.AddressList[i].ToString();

				if (hostString == "127.0.0.1")
					return "";

				// Turns dots into spaces so the address can be split into words. Only text with
				// exactly four words, each up to 3 characters and parsing as a number below 1000,
				// is accepted; other forms such as IPv6 are passed over.
				string hostSeperate = hostString.Replace(".", " ");

				if (CountWords(hostSeperate) == 4)
				{
					string[] wordsInString = GetWords(hostSeperate);

					if (wordsInString[0].Length < 4 && wordsInString[1].Length < 4 && wordsInString[2].Length < 4 && wordsInString[3].Length < 4)
					{
						try
						{
							if (Convert.ToInt16(wordsInString[0]) < 1000 && Convert.ToInt16(wordsInString[1]) < 1000 && Convert.ToInt16(wordsInString[2]) < 1000 && Convert.ToInt16(wordsInString[3]) < 1000)
							{
								string myIP = hostString;

								return myIP;
							}
						}
						catch (Exception)
						{
						}
					}
				}
			}

			return "";
		}

		/// <summary>
		/// Returns "" for null. Replaces quotes with an acute accent and braces with parentheses,
		/// then truncates to maxLength characters.
		/// </summary>
		private string ProperSqlString(string text, int maxLength)
		{
			if (text == null)
				return "";

			text = text.Replace("'", "´");
			text = text.Replace("'", "´");
			text = text.Replace("{", "(");
			text = text.Replace("}", ")");

			if (text.Length > maxLength)
				text = text.Substring(0, maxLength);

			return text;
		}

		private string ProperSqlString(string text)
		{
			return ProperSqlString(text, 999999999);
		}

		/// <summary>
		/// Discount is a percentage turned into a factor (10 becomes 0.9). Without a day count,
		/// billIntervall is in months over a 12-month year. Otherwise days are used over a 366-day
		/// year. Example: price 1200, amount 2, discount 10, 3 months gives 540.00. With 30 days
		/// instead, it gives 64800/366 = 177.05 after rounding.
		/// </summary>
		private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
		{
			discount = (100.0 - discount) / 100.0;

			double totalPrice = 0.0;

			if (billIntervallDays < 1.0)
				totalPrice = amount * billIntervall * price * discount / 12.0;
			else
				totalPrice = amount * billIntervallDays * price * discount / 366.0;

			// Rounds to two decimals through Int64. Convert.ToInt64 rounds half to even, so an
			// exact .5 cent goes to the even cent.
			return Convert.ToDouble(Convert.ToInt64(totalPrice * 100.0)) / 100.0;
		}

		/// <summary>
		/// Example: price 100 with vat 25 gives 125. No rounding is applied.
		/// </summary>
		private double CalculatePriceInclVat(double price, double vat)
		{
			return (vat + 100.0) * price / 100.0;
		}

		/// <summary>
		/// Inverse of CalculatePriceInclVat: 125 with vat 25 gives 100, unrounded.
		/// </summary>
		private double CalculatePriceExclVat(double priceIncl, double vat)
		{
			return (100.0 / (vat + 100.0)) * priceIncl;
		}

		/// <summary>
		/// Rounded to two decimals. Example: 99.99 at 25 gives 24.9975, then 2499.75 cents rounds
		/// to 2500, returning 25.00.
		/// </summary>
		private double CalculateVat(double price, double vat)
		{
			return Convert.ToDouble(Convert.ToInt64(price * vat / 100.0 * 100.0)) / 100.0;
		}

		/// <summary>
		/// Line total after a percentage discount, rounded to two decimals the same way as
		/// CalculateVat.
		/// </summary>
		private double CalculateServicePrice(double price, double amount, double discount)
		{
			return Convert.ToDouble(Convert.ToInt64(price * amount * ((100.0 - discount) / 100.0) * 100.0)) / 100.0;
		}

		/// <summary>
		/// Returns a larger copy with the old values first and the new slots set to "". increase
		/// must be zero or more, since a negative value fails when the array is created or filled.
		/// </summary>
		private string[] IncreaseStringArray(string[] oldArray, int increase)
		{
			int oldLength = oldArray.Length;
			string[] newArray = new string[oldLength + increase];

			for (int counterNo = 0; counterNo < oldArray.Length; counterNo++)
				newArray[counterNo] = oldArray[counterNo];

			for (int counterNo = oldArray.Length; counterNo < newArray.Length; counterNo++)
				newArray[counterNo] = "";

			return newArray;
		}

		/// <summary>
		/// Same pattern for int arrays; new slots are 0.
		/// </summary>
		private int[] IncreaseInt32Array(int[] oldArray, int increase)
		{
			int oldLength = oldArray.Length;
			int[] newArray = new int[oldLength + increase];

			for (int counterNo = 0; counterNo < oldArray.Length; counterNo++)
				newArray[counterNo] = oldArray[counterNo];

			for (int counterNo = oldArray.Length; counterNo < newArray.Length; counterNo++)
				newArray[counterNo] = 0;

			return newArray;
		}

		/// <summary>
		/// Same pattern for short arrays; new slots are 0.
		/// </summary>
		private short[] IncreaseInt16Array(short[] oldArray, int increase)
		{
			int oldLength = oldArray.Length;
			short[] newArray = new short[oldLength + increase];

			for (int counterNo = 0; counterNo < oldArray.Length; counterNo++)
				newArray[counterNo] = oldArray[counterNo];

			for (int counterNo = oldArray.Length; counterNo < newArray.Length; counterNo++)
				newArray[counterNo] = 0;

			return newArray;
		}

		/// <summary>
		/// Same pattern for long arrays; new slots are 0.
		/// </summary>
		private long[] IncreaseInt64Array(long[] oldArray, int increase)
		{
			int oldLength = oldArray.Length;
			long[] newArray = new long[oldLength + increase];

			for (int counterNo = 0; counterNo < oldArray.Length; counterNo++)
				newArray[counterNo] = oldArray[counterNo];

			for (int counterNo = oldArray.Length; counterNo < newArray.Length; counterNo++)
				newArray[counterNo] = 0;

			return newArray;
		}

		/// <summary>
		/// Same pattern for bool arrays; new slots are false.
		/// </summary>
		private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
		{
			int oldLength = oldArray.Length;
			bool[] newArray = new bool[oldLength + increase];

			for (int counterNo = 0; counterNo < oldArray.Length; counterNo++)
				newArray[counterNo] = oldArray[counterNo];

			for (int counterNo = oldArray.Length; counterNo < newArray.Length; counterNo++)
				newArray[counterNo] = false;

			return newArray;
		}

		/// <summary>
		/// New slots get DateTime.Now, read again for each slot, so the values can differ slightly.
		/// </summary>
		private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
		{
			int oldLength = oldArray.Length;
			DateTime[] newArray = new DateTime[oldLength + increase];

			for (int counterNo = 0; counterNo < oldArray.Length; counterNo++)
				newArray[counterNo] = oldArray[counterNo];

			for (int counterNo = oldArray.Length; counterNo < newArray.Length; counterNo++)
				newArray[counterNo] = DateTime.Now;

			return newArray;
		}

		/// <summary>
		/// Same pattern for double arrays; new slots are 0.0.
		/// </summary>
		private double[] IncreaseDoubleArray(double[] oldArray, int increase)
		{
			int oldLength = oldArray.Length;
			double[] newArray = new double[oldLength + increase];

			for (int counterNo = 0; counterNo < oldArray.Length; counterNo++)
				newArray[counterNo] = oldArray[counterNo];

			for (int counterNo = oldArray.Length; counterNo < newArray.Length; counterNo++)
				newArray[counterNo] = 0.0;

			return newArray;
		}

		/// <summary>
		/// An active agreement is given an end 100 periods after start. A cancelled one ends at the
		/// first whole period boundary that is not before cancelDate plus the notice months in
		/// cancelTime.
		/// </summary>
		private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
		{
			if (canceled == false)
				return agreementStart.AddMonths(length * 100);

			DateTime proposedAgreementEnd = agreementStart.AddMonths(length);
			DateTime extraCanceledTime = cancelDate.AddMonths(cancelTime);

			// Each pass that finds the notice end still later moves the end to the next boundary,
			// up to 1000 periods. Example in months: start 0, length 12, cancel at 20, notice 3
			// gives notice end 23. The end moves from 12 to 24 and stays there. With length 0 the
			// end never moves and start is returned.
			for (short i = 0; i < 999; i++)
			{
				if (extraCanceledTime > proposedAgreementEnd)
					proposedAgreementEnd = agreementStart.AddMonths(length * (i + 2));
			}

			return proposedAgreementEnd;
		}

		/// <summary>
		/// Shows a no-permission message in the language of selectedLanguage. Any code other than
		/// en, no, de or fi gets the last text.
		/// </summary>
		private void NoUserAccessMessage()
		{
			string accessText = "";

			if (selectedLanguage == "en")
				accessText = "The user has no permission.";
			else if (selectedLanguage == "no")
				accessText = "Brukeren mangler tillatelse.";
			else if (selectedLanguage == "de")
				accessText = "Brugeren mangler tilladelse.";
			else if (selectedLanguage == "fi")
				accessText = "Käyttäjälle puuttuu lupa.";
			else
				accessText = "Användaren saknar behörighet.";

			MessageBox.Show(accessText, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		/// <summary>
		/// Turns a dotted name into its significant words. Example: "aaaaa.bb.ccccc" becomes "aaaaa
		/// ccccc". The input is returned unchanged when it has no dot, is blank before "@", or
		/// yields no qualifying word.
		/// </summary>
		private string GetStringFromInternetAddress(string address)
		{
			string _address = address;

			if (address.Contains(".") == false)
				return address;

			address = address.Replace(".", " ");

			// Everything from the first "@" onward is dropped, leaving only the local part.
			for (short i = 0; i < address.Length; i++)
			{
				if (address.Substring(i, 1) == "@")
				{
					address = address.Substring(0, i);
					break;
				}
			}

			if (string.IsNullOrEmpty(address.Trim()))
				return _address;

			string[] words = GetWords(address, " ");
			string final = "";

			// Keeps only words longer than 4 characters that contain no ":", "/" or ",", which
			// drops short parts and scheme or port fragments.
			for (short counter = 0; counter < words.Length; counter++)
				if (words[counter].Length > 4 && words[counter].Contains(":") == false && words[counter].Contains("/") == false && words[counter].Contains(",") == false)
				{
					if (final != "")
						final = final + " ";

					final = final + words[counter];
				}

			if (final == "")
				return _address;

			return final;
		}

		/// <summary>
		/// Appends three length-prefixed strings (culture-formatted time, internal text, exception
		/// text) to ErrorLog.bin in binDirectory. A failed attempt closes the stream, waits
		/// timeBetweenSaveLoad and retries up to maxSaveAttempts times, returning false if all
		/// fail.
		/// </summary>
		private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
		{
			FileStream fileStream = null;
			BinaryWriter binaryWriter;

			for (int attempts = 0; attempts < maxSaveAttempts; attempts++)
			{
				try
				{
					fileStream = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);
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
						// fileStream may still be null if opening failed; the resulting exception
						// is swallowed.
						fileStream.Close();
					}
					catch (Exception)
					{
					}

					System.Threading.Thread.Sleep(timeBetweenSaveLoad);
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
		/// Sets the wait cursor on the form; pair with ProcessStop so the default cursor returns.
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
		/// Formats VAT, the excluding price and the including price with ConvertToPrice, then
		/// returns including minus VAT minus excluding as the rounding difference.
		/// </summary>
		private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
		{
			bool dplMatch = true;
			string decimalSeperator = "";
			double roundOffValue;

			double testValue = 1.2;

			if (Convert.ToString(testValue).Contains(",") == dplMatch)
				decimalSeperator = ",";

			if (Convert.ToString(testValue).Contains(".") == dplMatch)
				decimalSeperator = ".";

			dblVat = Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", decimalSeperator).Replace(".", decimalSeperator));
			dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", decimalSeperator).Replace(".", decimalSeperator));

			roundOffValue = Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", decimalSeperator).Replace(".", decimalSeperator)) - dblVat - dblPriceExcl;

			// A non-zero difference is moved 0.00001 further from zero; zero stays zero.
			if (roundOffValue > 0.0)
				roundOffValue = roundOffValue + 0.00001;
			else if (roundOffValue < 0.0)
				roundOffValue = roundOffValue - 0.00001;

			return roundOffValue;
		}

		/// <summary>
		/// Checks every byte of the ASCII-encoded text against the allowed set and returns false at
		/// the first byte outside it. An empty string returns true.
		/// </summary>
		private bool CheckValidInternetCharacters(string @string, bool email)
		{
			bool dplMatch = true;
			byte character;

			byte[] characters = System.Text.Encoding.ASCII.GetBytes(@string);

			for (int charNo = 0; charNo < characters.Length; charNo++)
			{
				character = characters[charNo];

				switch (character)
				{
					//0-9
					case 48:
						break;
					case 49:
						break;
					case 50:
						break;
					case 51:
						break;
					case 52:
						break;
					case 53:
						break;
					case 54:
						break;
					case 55:
						break;
					case 56:
						break;
					case 57:
						break;
					//A-Z
					case 65:
						break;
					case 66:
						break;
					case 67:
						break;
					case 68:
						break;
					case 69:
						break;
					case 70:
						break;
					case 71:
						break;
					case 72:
						break;
					case 73:
						break;
					case 74:
						break;
					case 75:
						break;
					case 76:
						break;
					case 77:
						break;
					case 78:
						break;
					case 79:
						break;
					case 80:
						break;
					case 81:
						break;
					case 82:
						break;
					case 83:
						break;
					case 84:
						break;
					case 85:
						break;
					case 86:
						break;
					case 87:
						break;
					case 88:
						break;
					case 89:
						break;
					case 90:
						break;
					//a - z
					case 97:
						break;
					case 98:
						break;
					case 99:
						break;
					case 100:
						break;
					case 101:
						break;
					case 102:
						break;
					case 103:
						break;
					case 104:
						break;
					case 105:
						break;
					case 106:
						break;
					case 107:
						break;
					case 108:
						break;
					case 109:
						break;
					case 110:
						break;
					case 111:
						break;
					case 112:
						break;
					case 113:
						break;
					case 114:
						break;
					case 115:
						break;
					case 116:
						break;
					case 117:
						break;
					case 118:
						break;
					case 119:
						break;
					case 120:
						break;
					case 121:
						break;
					case 122:
						break;
					case 140:
						break;
					case 142:
						break;
					case 156:
						break;
					case 158:
						break;
					case 159:
						break;
					case 192:
						break;

					default:
						if (character == 46)
							break;
						else if (character == 33 || (character > 34 && character < 40))	// !#$%&'
							break;
						else if (character == 42 || character == 43 || character == 45 || character == 47 || character == 61)	// *+-/=
							break;
						else if (character == 63)	// ?
							break;
						else if (character == 64 && email == dplMatch)
							break;
						else if ((character > 93 && character < 97) || (character > 122 && character < 127) || character >= 192)	// ^_` {|}~
							break;
						else
							return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Checks with email set to true.
		/// </summary>
		private bool CheckValidInternetCharacters(string @string)
		{
			return CheckValidInternetCharacters(@string, true);
		}

		/// <summary>
		/// Picks a step size from the current value: below 20 steps by 1, below 200 by 10, and so
		/// on up to 10000 below 200000. Example: value 150 gets 10. From 200000 up the increment is
		/// left as it was.
		/// </summary>
		private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
		{
			int divider1 = 20;
			int divider2 = 200;
			int divider3 = 2000;
			int divider4 = 20000;
			int divider5 = 200000;
			int increase0 = 1;
			int increase1 = 10;
			int increase2 = 100;
			int increase3 = 1000;
			int increase4 = 10000;

			if (numericUpDown.Value < Convert.ToDecimal(divider1))
				numericUpDown.Increment = Convert.ToDecimal(increase0);
			else if (numericUpDown.Value < Convert.ToDecimal(divider2))
				numericUpDown.Increment = Convert.ToDecimal(increase1);
			else if (numericUpDown.Value < Convert.ToDecimal(divider3))
				numericUpDown.Increment = Convert.ToDecimal(increase2);
			else if (numericUpDown.Value < Convert.ToDecimal(divider4))
				numericUpDown.Increment = Convert.ToDecimal(increase3);
			else if (numericUpDown.Value < Convert.ToDecimal(divider5))
				numericUpDown.Increment = Convert.ToDecimal(increase4);
		}

		/// <summary>
		/// Marks the label as edited with the shared changed-text color.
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
		/// Trims the text, then strips leading zeros. Example: " 0012 " gives "12", and "000" gives
		/// "". The loop is bounded by the starting length.
		/// </summary>
		private string RemoveInitialZeros(string @string)
		{
			@string = @string.Trim();

			int maxLength = @string.Length;
			int i;

			for (i = 0; i < maxLength; i++)
			{
				if (@string.Length > 0 && @string.Substring(0, 1) == "0")
					@string = @string.Substring(1, @string.Length - 1);
				else
					break;
			}

			return @string;
		}
	}
}
