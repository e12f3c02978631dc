/*
 * Helper methods shared by the Verification form. They keep a window on the desktop, clean typed
 * text into digits or numbers, compute Mod11 check digits, do price and VAT arithmetic rounded to
 * cents, and grow arrays by copying. They also report the OS version and an IPv4 address, append
 * error records to a log file with retries, and show messages in the language held in
 * selectedLanguage. State is shared only through form fields such as selectedLanguage,
 * autoScaleRatioX/Y, binDirectory, maxSaveAttempts and colorChangedText. The short overloads
 * forward default arguments to the fullest version.
 */
using System;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Management;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
{
public partial class Verification : Form
{

	/// <summary>
	/// Moves, shrinks and then rescales a form so it fits the desktop. The steps run in a fixed
	/// order: restore an off-screen position, pull the right and bottom edges back inside, clamp
	/// the left and top against the virtual screen, cut the size down, then widen MinimumSize for
	/// display scaling. ratioX and ratioY set how much of the scaling surplus is applied to each
	/// axis.
	/// </summary>
	private void CheckFormValues(Form form, double ratioX, double ratioY)
	{
		const bool TRUE_VALUE = true;

		// maxX is the sum of every screen's working-area width, which treats the screens as one
		// side-by-side row. maxY is the primary screen's working-area height, and stays 700 if no
		// screen reports itself as primary.
		int maxX = 0;
		int maxY = 700;
		foreach (Screen testScreen in Screen.AllScreens)
		{
			if (testScreen.Primary == TRUE_VALUE)
			{
				maxY = testScreen.WorkingArea.Height;
			}
			maxX = testScreen.WorkingArea.Width + maxX;
		}

		string text;
		// A form whose top-left corner lies within 3 pixels of, or past, the right or bottom limit
		// counts as lost. The user is asked before it is moved.
		if ((form.Location.X > (maxX - 3)) || ((form.Location.Y > (maxY - 3))))
		{
			if (selectedLanguage == "en")
			{
				text = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
			}
			else if (selectedLanguage == "no")
			{
				text = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
			}
			else if (selectedLanguage == "de")
			{
				text = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
			}
			else if (selectedLanguage == "fi")
			{
				text = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
			}
			else
			{
				text = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
			}

			// Answering No leaves the form exactly as it was; the edge, size and scaling steps
			// below are skipped too.
			if (MessageBox.Show(this, text, GetMessageTitle(text), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
			{
				return;
			}
			form.Location = new Point(3, 3);
		}

		// If the right edge sticks out, the form is shifted left so that edge meets maxX. It never
		// goes left of x = 3. For example, maxX 1920 and width 800 at x 1500 gives x 1120.
		if (form.Location.X + form.Width > maxX)
		{
			int x = maxX - form.Width;
			if (x < 3)
			{
				x = 3;
			}
			form.Location = new Point(x, form.Location.Y);
		}
		if (form.Location.Y + form.Height > maxY)
		{
			int y = maxY - form.Height;
			if (y < 3)
			{
				y = 3;
			}
			form.Location = new Point(form.Location.X, y);
		}

		// These checks run after the edge pulls, so a form still left of or above the virtual
		// screen's origin is snapped to 3.
		if (form.Location.X < SystemInformation.VirtualScreen.Left)
		{
			form.Location = new Point(3, form.Location.Y);
		}
		if (form.Location.Y < SystemInformation.VirtualScreen.Top)
		{
			form.Location = new Point(form.Location.X, 3);
		}

		// The new size is never below the passed form's MinimumSize.
		if (form.Width > maxX)
		{
			int size = maxX - 6;
			if (size < form.MinimumSize.Width)
			{
				size = form.MinimumSize.Width;
			}
			form.Size = new Size(new Point(size, form.Height));
		}
		if (form.Height > maxY)
		{
			int size = maxY - 6;
			if (size < form.MinimumSize.Height)
			{
				size = form.MinimumSize.Height;
			}
			form.Size = new Size(new Point(form.Width, size));
		}

		// Applies only when an auto-scale ratio exceeds 1. An axis whose minimum equals its
		// maximum is treated as fixed and is never scaled.
		if (autoScaleRatioX > 1 || autoScaleRatioY > 1)
		{
			if (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height)
			{
				// Only a fraction of the extra scale is used. With autoScaleRatioX 1.5 and ratioX
				// 0.25, percentX is 0.5 × 0.25 + 1 = 1.125, so a minimum width of 400 becomes 450.
				double percentX = (autoScaleRatioX - 1) * ratioX + 1;
				double percentY = (autoScaleRatioY - 1) * ratioY + 1;

				int width = form.MinimumSize.Width;
				int height = form.MinimumSize.Height;

				if (form.MinimumSize.Width != form.MaximumSize.Width)
				{
					width = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * percentX);
					if (width > form.MaximumSize.Width)
					{
						// A MaximumSize of 0 means no limit in WinForms, so the cap is applied
						// only when the maximum is positive.
						if (form.MaximumSize.Width > 0)
						{
							width = form.MaximumSize.Width;
						}
					}
				}
				if (form.MinimumSize.Height != form.MaximumSize.Height)
				{
					height = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * percentY);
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
	/// Default weights: a quarter of the horizontal scaling surplus and half of the vertical one go
	/// into the minimum size.
	/// </summary>
	private void CheckFormValues(Form form)
	{
		CheckFormValues(form, 0.25, 0.5);
	}

	/// <summary>
	/// Computes a modulus-11 check digit. Digits are weighted from the rightmost digit leftwards.
	/// If multipliers holds no digits, the weights cycle 2,3,4,5,6,7,2,…; otherwise the weight
	/// string is read from its first character against the rightmost digit. The result is "0" when
	/// the sum divides by 11, charX when 11 minus the remainder is 10, and otherwise that
	/// difference as a digit. Empty input gives "".
	/// </summary>
	private string GetMod11(string number, string multipliers, string charX)
	{
		multipliers = OnlyKeepNumbersInString(multipliers);
		number = OnlyKeepNumbersInString(number);
		if (string.IsNullOrEmpty(number))
		{
			return "";
		}

		// The weight string is doubled until it is at least as long as number, so that
		// Substring(j, 1) below never runs past its end.
		if (multipliers.Length > 0)
		{
			for (int j = 0 ; multipliers.Length < number.Length; j++)
			{
				multipliers = multipliers + multipliers;
			}
		}

		int[] ints = new int[number.Length];

		for (int j = 0 ; j < ints.Length ; j++)
		{
			ints[j] = 0;
		}

		// ints holds the digits reversed, so ints[0] is the last digit of number.
		for (short j = 0 ; j < number.Length ; j++)
		{
			ints[j] = Convert.ToInt32(number.Substring(number.Length - j - 1, 1));
		}

		short multiplier = 2;
		int modSum = 0;
		if (multipliers == "")
		{
			// Trace for "123": reversed digits 3,2,1 get weights 2,3,4, giving 6 + 6 + 4 = 16.
			for (short j = 0 ; j < ints.Length ; j++)
			{
				modSum = ints[j] * multiplier + modSum;
				multiplier += 1;
				if (multiplier <= 7)
				{
					multiplier = multiplier;
				}
				else
				{
					multiplier = 2;
				}
			}
		}
		else
		{
			// A caller-supplied weight at position j applies to the j-th digit counted from the
			// right.
			for (short j = 0 ; j < ints.Length ; j++)
			{
				modSum = Convert.ToInt32(multipliers.Substring(j, 1)) * ints[j] + modSum;
			}
		}

		// modSum / 11 is integer division, so mod is only the fractional part. For 16 that is
		// 1.4545 − 1 = 0.4545.
		double total = Convert.ToDouble(modSum) / 11;
		double mod = total - Convert.ToDouble(modSum / 11);

		// The small tolerance absorbs floating-point error when the sum is an exact multiple of
		// 11.
		if (mod < 0.001 && mod > -0.001)
		{
			return "0";
		}

		// This turns the fraction back into 11 minus the remainder. For 16, 11 − 0.4545 × 11 = 6,
		// so "123" yields "6". Convert.ToInt16 rounds, so tiny float errors do not cut 6 down to
		// 5.
		mod = 11 - mod * 11;

		// A difference of 10 happens when the remainder is 1. It cannot be one digit, so charX is
		// returned.
		if (Convert.ToInt16(mod) == 10)
		{
			return charX;
		}

		return Convert.ToInt16(mod).ToString();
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
	/// Keeps the digits of the text, plus a leading minus sign only when allowNegative is set or
	/// min is below 0. When max &gt; 0 or min &lt; 0, the digits are parsed and clamped to [min,
	/// max]. Text that does not parse as a long becomes 0 before clamping.
	/// </summary>
	private string GetIntFromString(string @string, bool allowNegative, long max, long min)
	{
		const bool TRUE_VALUE = true;

		bool checkNegative;
		if (min < 0 || allowNegative)
		{
			checkNegative = true;
		}
		else
		{
			checkNegative = false;
		}

		@string = @string.Trim();
		string returnString = "";
		string testString;
		for (short j = 0 ; j < @string.Length ; j++)
		{
			testString = @string.Substring(j, 1);
			// After Trim, a minus sign survives only as the very first character; any later '-' is
			// dropped.
			if (testString == "0" || testString == "1" || testString == "2" || testString == "3" || testString == "4" || testString == "5" || testString == "6" || testString == "7" || testString == "8" || testString == "9" || (testString == "-" && checkNegative == TRUE_VALUE && j == 0)
			   )
			{
				returnString = returnString + testString;
			}
		}

		// When max is 0 and min is not negative, as through the one- and two-argument overloads,
		// the filtered digits are returned unparsed. That result may be empty or keep leading
		// zeros.
		if (max > 0 || min < 0)
		{
			long intValue = 0;
			try
			{
				intValue = Convert.ToInt64(returnString);
			}
			catch (Exception)
			{
			}
			// Only one bound is applied per call. Example: "-123" with max 100 and min −100 gives
			// "-100".
			if (intValue > max)
			{
				intValue = max;
			}
			else if (intValue < min)
			{
				intValue = min;
			}

			returnString = intValue.ToString();
		}

		return returnString;
	}

	/// <summary>
	/// With allowNegative set, the range is made symmetric, [−max, max]. With max 0 that range is
	/// [0, 0], so no clamping takes place.
	/// </summary>
	private string GetIntFromString(string @string, bool allowNegative, long max)
	{
		const bool TRUE_VALUE = true;

		if (allowNegative == TRUE_VALUE)
		{
			return GetIntFromString(@string, true, max, -max);
		}
		return GetIntFromString(@string, allowNegative, max, 0);
	}

	private string GetIntFromString(string @string, bool allowNegative)
	{
		return GetIntFromString(@string, allowNegative, 0);
	}

	private string GetIntFromString(string @string)
	{
		return GetIntFromString(@string, false, 0);
	}

	/// <summary>
	/// Keeps digits, a leading '-' when allowNegative is set, and only the first ',' or '.'.
	/// "1.2.3" becomes "1.23". With max 0 the filtered text is returned as is. Otherwise it is
	/// parsed and clamped to [−max, max] when negatives are allowed, else to [0, max].
	/// </summary>
	private string GetDoubleFromString(string @string, bool allowNegative, double max)
	{
		const bool TRUE_VALUE = true;

		@string = @string.Trim();
		string testString;
		string returnString = "";
		double doubleValue;

		bool hasDecimalSeparator = false;

		for (short j = 0 ; j < @string.Length ; j++)
		{
			testString = @string.Substring(j, 1);
			if (testString == "0" || testString == "1" || testString == "2" || testString == "3" || testString == "4" || testString == "5" || testString == "6" || testString == "7" || testString == "8" || testString == "9" || (testString == "-" && allowNegative == TRUE_VALUE && j == 0) || ((testString == "," || testString == ".") && hasDecimalSeparator == false)
			   )
			{
				returnString = returnString + testString;
				if (testString == "," || testString == ".")
				{
					hasDecimalSeparator = true;
				}
			}
		}

		if (max != 0)
		{
			double callValue = 12.34;
			string testValue = callValue.ToString();
			if (testValue.Contains(","))
			{
				returnString = returnString.Replace(".", ",");
			}
			else if (testValue.Contains("."))
			{
				returnString = returnString.Replace(",", ".");
			}

			doubleValue = 0;
			try
			{
				doubleValue = Convert.ToDouble(returnString);
			}
			catch (Exception)
			{
			}
			// Text that fails to parse is left at 0 and is then clamped like any other value.
			if (doubleValue > max)
			{
				doubleValue = max;
			}
			if (allowNegative == TRUE_VALUE)
			{
				if (doubleValue < -max)
				{
					doubleValue = -max;
				}
			}
			else if (!allowNegative)
			{
				if (doubleValue < 0)
				{
					doubleValue = 0;
				}
			}

			returnString = doubleValue.ToString();
		}

		return returnString;
	}

	private string GetDoubleFromString(string @string, bool allowNegative)
	{
		return GetDoubleFromString(@string, allowNegative, 0);
	}

	private string GetDoubleFromString(string @string)
	{
		return GetDoubleFromString(@string, false);
	}

	/// <summary>
	/// Returns true when the text is numeric. Under 12 characters the text must parse as a long
	/// greater than zero, so "", "0" and "-5" are false. Longer text is checked in 10-character
	/// pieces, and there each piece only has to parse, with no sign check.
	/// </summary>
	private bool CheckIntString(string @string)
	{
		const bool TRUE_VALUE = true;

		string checkString;
		bool boolReturnValue;
		int doubleIntValue;

		if (@string.Length < 12)
		{
			int val;
			try
			{
				if (Convert.ToInt64(@string) > 0)
				{
					val = 1;
				}
				else
				{
					val = 0;
				}
			}
			catch (Exception)
			{
				return false;
			}
			return val != 0;
		}
		else
		{
			// Number of pieces is Length / 10 + 1. A 15-character string gives 2 pieces:
			// characters 0–9 and 10–19.
			doubleIntValue = @string.Length / 10 + 1;

			// The appended zeros make sure the last piece has a full 10 characters, so Substring
			// never runs past the end. Here the second piece is the last 5 characters plus 5
			// zeros.
			@string += "000000000000000000000";

			for (int j = 0 ; j < doubleIntValue ; j++)
			{
				checkString = @string.Substring(j * 10, 10);
				try
				{
					Convert.ToInt64(checkString);
				}
				catch (Exception)
				{
					boolReturnValue = false;
					return boolReturnValue;
				}
			}
		}
		return TRUE_VALUE;
	}

	/// <summary>
	/// Removes every selected item and then selects a neighbour so the user can continue. Items are
	/// walked from last to first, so a removal never shifts an index not yet visited.
	/// </summary>
	private void RemoveSelectedItems(ListView listView)
	{
		const bool TRUE_VALUE = true;

		int totalItemCount;
		int firstSelectedItemNumber;

		totalItemCount = listView.Items.Count - 1;

		// totalItemCount ends up as the lowest removed index. If nothing was selected, it stays
		// the last index, and the last item gets selected.
		firstSelectedItemNumber = listView.Items.Count - 1;
		if (firstSelectedItemNumber > -1)
		{
			while (true)
			{
				if (listView.Items[firstSelectedItemNumber].Selected == TRUE_VALUE)
				{
					if (firstSelectedItemNumber < totalItemCount)
					{
						totalItemCount = firstSelectedItemNumber;
					}

					listView.Items.RemoveAt(firstSelectedItemNumber);
				}
				firstSelectedItemNumber -= 1;
				if (firstSelectedItemNumber <= -1)
				{
					break;
				}
			}
		}

		if (listView.Items.Count >= 1)
		{
			// Example: 5 items with indexes 1 and 3 selected. Both are removed, totalItemCount is
			// 1, and the item formerly at index 2 is selected. When the lowest removed index was
			// the last item, the new last item is picked instead.
			if (listView.Items.Count - 1 < totalItemCount)
			{
				listView.Items[listView.Items.Count - 1].Selected = true;
			}
			else
			{
				listView.Items[totalItemCount].Selected = true;
			}

			listView.Select();
		}
	}

	/// <summary>
	/// Builds "Platform major.minor.revision.build", with a Windows name appended for known
	/// versions. The revision comes from the operating system version.
	/// </summary>
	private string GetInformationOsVersion()
	{
		string operatingSystemString;
		short versionMajor;
		short versionMinor;
		short buildNumber;
		string[] stringArray;

		OperatingSystem operatingSystem = Environment.OSVersion;
		// Any platform other than the three Win32 values is labelled "WinCE".
		switch (operatingSystem.Platform)
		{
			case PlatformID.Win32NT:

				operatingSystemString = "Win32NT";
				break;
			case PlatformID.Win32S:

				operatingSystemString = "Win32S";
				break;
			case PlatformID.Win32Windows:

				operatingSystemString = "Win32Windows";
				break;

			default:

				operatingSystemString = "WinCE";
				break;
		}

		Version version = operatingSystem.Version;
		if (version != null)
		{
			// The narrowing cast to short overflows for build values above 32767.
			buildNumber = (short)version.Build;
			versionMajor = (short)version.Major;
			versionMinor = (short)version.Minor;
			int revision = version.Revision;

			stringArray = new string[9];

			stringArray[0] = operatingSystemString;
			stringArray[1] = " ";
			stringArray[2] = versionMajor.ToString();
			stringArray[3] = ".";
			stringArray[4] = versionMinor.ToString();
			stringArray[5] = ".";
			stringArray[6] = revision.ToString();
			stringArray[7] = ".";
			stringArray[8] = buildNumber.ToString();

			operatingSystemString = String.Concat(stringArray);

			// A Windows name is appended only for the major, minor and build combinations listed.
			// Other versions get just the numbers.
			if (versionMajor == 4)
			{
				if (versionMinor == 1)
				{
					operatingSystemString += " (WinNT)";
				}
				else if (versionMinor == 10)
				{
					operatingSystemString += " (Windows 98)";
				}
				else if (versionMinor == 90)
				{
					operatingSystemString += " (Windows Me)";
				}
			}
			else if (versionMajor == 5)
			{
				if (versionMinor == 0)
				{
					operatingSystemString += " (Windows 2000)";
				}
				else if (versionMinor == 1)
				{
					if (buildNumber == 2600)
					{
						operatingSystemString += " (Windows XP)";
					}
				}
				else if (versionMinor == 2)
				{
					if (buildNumber == 3790)
					{
						operatingSystemString += " (Windows XP 64-bit)";
					}
				}
			}
			else if (versionMajor == 6)
			{
				if (versionMinor == 0)
				{
					if (buildNumber == 6000)
					{
						operatingSystemString += " (Vista / Win2008Server)";
					}
				}
				else if (versionMinor == 1)
				{
					if (buildNumber >= 7600)
					{
						operatingSystemString += " (Windows 7 / Win2008Server R2)";
					}
				}
				else if (versionMinor == 2)
				{
					operatingSystemString += " (Windows 8 / Win2012Server)";
				}
				else if (versionMinor == 3)
				{
					operatingSystemString += " (Windows 8.1 / Win2012Server R2)";
				}
			}
			else if (versionMajor == 10)
			{
				operatingSystemString += " (Windows 10)";
			}
		}

		return operatingSystemString;
	}

	private string GetInformationIpAddress()
	{
		string internetAddressString1;
		string internetAddressString;
		try
		{
			internetAddressString1 = System.Net.Dns.GetHostName();
		}
		catch (Exception exception)
		{
			DateTime dateTimeNow = DateTime.Now;
			// A failed host-name lookup is recorded in the error log file and is not shown to the
			// user.
			SaveErrorLogEntry(dateTimeNow, "Exception on System::Net::Dns::GetHostName()", exception.Message);
			return "";
		}

		System.Net.IPHostEntry ipHostEntry = System.Net.Dns.GetHostEntry(internetAddressString1);
		for (short j = 0 ; j < ipHostEntry.AddressList.Length ; j++)
		{
			internetAddressString = ipHostEntry.AddressList[j].ToString();

			if (internetAddressString == "127.0.0.1")
			{
				return "";
			}
			else
			{
				string testString = internetAddressString.Replace(".", " ");
				// Dots are turned into spaces so that CountWords and GetWords can split the parts.
				// Only strings that give exactly four words go on.
				if (CountWords(testString) == 4)
				{
					string[] stringArray = new string[4];
					stringArray = GetWords(testString);
					if (stringArray[0].Length < 4 && stringArray[1].Length < 4 && stringArray[2].Length < 4 && stringArray[3].Length < 4)
					{
						try
						{
							// A part that fails to convert throws here, and the catch just moves
							// on to the next address.
							if (Convert.ToInt16(stringArray[0]) < 1000 && Convert.ToInt16(stringArray[1]) < 1000 && Convert.ToInt16(stringArray[2]) < 1000 && Convert.ToInt16(stringArray[3]) < 1000)
							{
								return internetAddressString;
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
	/// Prepares text for placing inside an SQL string literal. Apostrophes become '´', curly braces
	/// become round ones, and the result is cut to maxLength characters. Null gives "".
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
		// The very large length limit means the text is never truncated in practice.
		return ProperSqlString(text, 999999999);
	}

	/// <summary>
	/// Price for one billing period of an agreement, rounded to cents. With billIntervallDays under
	/// 1, the period is billIntervall twelfths of price. Otherwise it is billIntervallDays parts in
	/// 366 of price.
	/// </summary>
	private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
	{
		// A discount of 10 becomes the factor 0.9.
		discount = (100 - discount) / 100;
		double totalPrice;
		// Example in months: price 1200, amount 1, discount 10 and a 3-month interval give 3 ×
		// 1200 × 0.9 / 12 = 270. Example in days: 30 days at price 366 with the same discount give
		// 27.
		if (billIntervallDays < 1)
		{
			totalPrice = amount * billIntervall * price * discount / 12;
		}
		else
		{
			totalPrice = amount * billIntervallDays * price * discount / 366;
		}

		// Multiplying by 100, converting to long and dividing back rounds to 2 decimals.
		// Convert.ToInt64 rounds to the nearest whole number, and a half goes to the even
		// neighbour.
		return Convert.ToDouble(Convert.ToInt64(totalPrice * 100)) / 100;
	}

	private double CalculatePriceInclVat(double price, double vat)
	{
		// Example: price 100 with vat 25 gives 125.
		return (vat + 100) * price / 100;
	}

	private double CalculatePriceExclVat(double priceIncl, double vat)
	{
		// Inverse of CalculatePriceInclVat: 125 with vat 25 gives 100. The result is not rounded.
		return 100 / (vat + 100) * priceIncl;
	}

	private double CalculateVat(double price, double vat)
	{
		// VAT amount rounded to cents, for example 100 at 25 gives 25.
		return Convert.ToDouble(Convert.ToInt64(price * vat / 100 * 100)) / 100;
	}

	private double CalculateServicePrice(double price, double amount, double discount)
	{
		// Example: 19.99 × 3 × 0.85 = 50.9745, which rounds to 50.97.
		return Convert.ToDouble(Convert.ToInt64(price * amount * ((100 - discount) / 100) * 100)) / 100;
	}

	/// <summary>
	/// Each Increase…Array method returns a new array: the old elements are copied, then increase
	/// extra slots follow, filled with a default value. increase must not be negative, because a
	/// shorter result makes the copy loop index past its end.
	/// </summary>
	private string[] IncreaseStringArray(string[] oldArray, int increase)
	{
		int oldArrayLength = oldArray.Length;
		string[] returnArray = new string[oldArrayLength + increase];

		for (int j = 0 ; j < oldArray.Length ; j++)
		{
			returnArray[j] = oldArray[j];
		}

		for (int j = oldArray.Length ; j < returnArray.Length ; j++)
		{
			returnArray[j] = "";
		}

		return returnArray;
	}

	private int[] IncreaseInt32Array(int[] oldArray, int increase)
	{
		int oldArrayLength = oldArray.Length;
		int[] returnArray = new int[oldArrayLength + increase];

		for (int j = 0 ; j < oldArray.Length ; j++)
		{
			returnArray[j] = oldArray[j];
		}

		for (int j = oldArray.Length ; j < returnArray.Length ; j++)
		{
			returnArray[j] = 0;
		}

		return returnArray;
	}

	private short[] IncreaseInt16Array(short[] oldArray, int increase)
	{
		int oldArrayLength = oldArray.Length;
		short[] returnArray = new short[oldArrayLength + increase];

		for (int j = 0 ; j < oldArray.Length ; j++)
		{
			returnArray[j] = oldArray[j];
		}

		for (int j = oldArray.Length ; j < returnArray.Length ; j++)
		{
			returnArray[j] = 0;
		}

		return returnArray;
	}

	private long[] IncreaseInt64Array(long[] oldArray, int increase)
	{
		int oldArrayLength = oldArray.Length;
		long[] returnArray = new long[oldArrayLength + increase];

		for (int j = 0 ; j < oldArray.Length ; j++)
		{
			returnArray[j] = oldArray[j];
		}

		for (int j = oldArray.Length ; j < returnArray.Length ; j++)
		{
			returnArray[j] = 0;
		}

		return returnArray;
	}

	private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
	{
		int oldArrayLength = oldArray.Length;
		bool[] returnArray = new bool[oldArrayLength + increase];

		for (int j = 0 ; j < oldArray.Length ; j++)
		{
			returnArray[j] = oldArray[j];
		}

		for (int j = oldArray.Length ; j < returnArray.Length ; j++)
		{
			returnArray[j] = false;
		}

		return returnArray;
	}

	private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
	{
		int oldArrayLength = oldArray.Length;
		DateTime[] returnArray = new DateTime[oldArrayLength + increase];

		for (int j = 0 ; j < oldArray.Length ; j++)
		{
			returnArray[j] = oldArray[j];
		}

		for (int j = oldArray.Length ; j < returnArray.Length ; j++)
		{
			// Each new slot reads the clock separately, so the slots can differ slightly.
			returnArray[j] = DateTime.Now;
		}

		return returnArray;
	}

	private double[] IncreaseDoubleArray(double[] oldArray, int increase)
	{
		int oldArrayLength = oldArray.Length;
		double[] returnArray = new double[oldArrayLength + increase];

		for (int j = 0 ; j < oldArray.Length ; j++)
		{
			returnArray[j] = oldArray[j];
		}

		for (int j = oldArray.Length ; j < returnArray.Length ; j++)
		{
			returnArray[j] = 0;
		}

		return returnArray;
	}

	/// <summary>
	/// Finds when an agreement ends. An uncancelled agreement is given an end far away, 100
	/// agreement lengths on. A cancelled one ends at the first multiple of length months after the
	/// start that is not before cancelDate plus cancelTime months.
	/// </summary>
	private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
	{

		if (canceled == false)
		{
			return agreementStart.AddMonths(length * 100);
		}

		DateTime endDate = agreementStart.AddMonths(length);
		DateTime dateTemp = cancelDate.AddMonths(cancelTime);

		// Each pass moves the end one agreement length further while the notice date is still
		// later, for at most 999 passes. Example: length 12 with the notice falling 17 months
		// after the start moves the end from month 12 to month 24 and then stops.
		short j = 0;
		do
		{
			if (dateTemp > endDate)
			{
				endDate = agreementStart.AddMonths(length * (j + 2));
			}

			j = (short)(j + 1);

		}
		while (j < 999);

		return endDate;
	}

	/// <summary>
	/// Any selectedLanguage value other than the four codes tested falls through to the final text.
	/// </summary>
	private void NoUserAccessMessage()
	{
		string text;
		if (selectedLanguage == "en")
		{
			text = "The user has no permission.";
		}
		else if (selectedLanguage == "no")
		{
			text = "Brukeren mangler tillatelse.";
		}
		else if (selectedLanguage == "de")
		{
			text = "Brugeren mangler tilladelse.";
		}
		else if (selectedLanguage == "fi")
		{
			text = "Käyttäjälle puuttuu lupa.";
		}
		else
		{
			text = "Användaren saknar behörighet.";
		}

		MessageBox.Show(text, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
	}

	/// <summary>
	/// Makes a readable name from an address. Dots act as word breaks, and everything from the
	/// first '@' on is cut. Words longer than 4 characters and free of ':', '/' and ',' are kept,
	/// joined by spaces. For example, parts of 3, 7 and 3 letters keep only the 7-letter one.
	/// </summary>
	private string GetStringFromInternetAddress(string address)
	{
		const string wordSeparator = " ";

		string originalAddress = address;

		// Text without a dot is returned unchanged.
		if (!address.Contains("."))
		{
			return address;
		}

		address = address.Replace(".", " ");
		short j;
		for (j = 0 ; j < address.Length ; j++)
		{
			if (address.Substring(j, 1) == "@")
			{
				break;
			}
		}

		if (j < address.Length)
		{
			address = address.Substring(0, j);
		}

		// If nothing is left before the '@', or no word passes the filter further down, the
		// original address is returned.
		if (String.IsNullOrEmpty(address.Trim()))
		{
			return originalAddress;
		}

		string[] strArray = GetWords(address, wordSeparator);
		string returnString = "";

		for (short i = 0 ; i < strArray.Length ; i++)
		{
			if (strArray[i].Length > 4 && !strArray[i].Contains(":") && !strArray[i].Contains("/") && !strArray[i].Contains(","))
			{
				if (returnString != "")
				{
					returnString += " ";
				}

				returnString += strArray[i];
			}
		}

		if (returnString == "")
		{
			return originalAddress;
		}

		return returnString;
	}

	/// <summary>
	/// Appends one record to ErrorLog.bin in binDirectory. Each record is three length-prefixed
	/// strings in this order: the time, internalError and exceptionError. The write is tried up to
	/// maxSaveAttempts times, with a pause of timeBetweenSaveLoad between tries. Returns true on
	/// the first success and false if every try fails.
	/// </summary>
	private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
	{
		FileStream writeStream = null;
		BinaryWriter writeBinary;
		int attempts = 0;

		while (attempts < maxSaveAttempts)
		{
			try
			{
				writeStream = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);

				writeBinary = new BinaryWriter(writeStream);

				// The time is written with the current culture's date format, so a reader must
				// parse it the same way.
				writeBinary.Write(dateTime.ToString());

				writeBinary.Write(internalError);
				writeBinary.Write(exceptionError);

				writeStream.Close();

				return true;
			}
			catch (Exception)
			{
				// writeStream is still null if the FileStream constructor threw. The resulting
				// exception from Close is swallowed, as it is at the final Close below.
				try
				{
					writeStream.Close();
				}
				catch (Exception)
				{
				}
				Thread.Sleep(timeBetweenSaveLoad);
			}

			attempts += 1;
		}

		try
		{
			writeStream.Close();
		}
		catch (Exception)
		{
		}
		return false;
	}

	/// <summary>
	/// Shows the wait cursor. ProcessStop puts the default cursor back, so the two are called as a
	/// pair around long work.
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
	/// Rounding difference of a price: the rounded price including VAT minus the rounded VAT and
	/// the rounded price excluding VAT. All three are formatted by ConvertToPrice for the currency,
	/// with the third argument true only for the inclusive price.
	/// </summary>
	private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
	{
		const bool TRUE_VALUE = true;

		string decimalSeparator = "";
		double doubleReturnValue;

		double doubleValue = 1.2;
		string stringValue = Convert.ToString(doubleValue);
		if (stringValue.Contains(",") == TRUE_VALUE)
		{
			decimalSeparator = ",";
		}
		if (stringValue.Contains(".") == TRUE_VALUE)
		{
			decimalSeparator = ".";
		}

		string stringValueVat = ConvertToPrice(currency, dblVat.ToString(), false, false);
		dblVat = Convert.ToDouble(stringValueVat.Replace(",", decimalSeparator).Replace(".", decimalSeparator));

		string stringValueExcl = ConvertToPrice(currency, dblPriceExcl.ToString(), false, false);
		dblPriceExcl = Convert.ToDouble(stringValueExcl.Replace(",", decimalSeparator).Replace(".", decimalSeparator));

		string stringValueIncl = ConvertToPrice(currency, dblPriceIncl.ToString(), true, false);
		doubleReturnValue = Convert.ToDouble(stringValueIncl.Replace(",", decimalSeparator).Replace(".", decimalSeparator)) - dblVat - dblPriceExcl;

		// A nonzero difference is moved 0.00001 further from zero; a difference of exactly zero is
		// left as it is.
		if (doubleReturnValue > 0)
		{
			doubleReturnValue = doubleReturnValue + 0.00001;
		}
		else if (doubleReturnValue < 0)
		{
			doubleReturnValue = doubleReturnValue - 0.00001;
		}

		return doubleReturnValue;
	}

	/// <summary>
	/// Returns false at the first byte outside the allowed set and true otherwise, so an empty
	/// string passes. Allowed are letters, digits and these symbols: . ! # $ % &amp; ' * + - / = ?
	/// ^ _ ` { | } ~. '@' is allowed only when email is set. Space, quotes, brackets, ',', ':',
	/// ';', '&lt;', '&gt;' and '\' are rejected.
	/// </summary>
	private bool CheckValidInternetCharacters(string @string, bool email)
	{
		const bool TRUE_VALUE = true;

		byte asciiByteChar;

		byte[] stringArray = System.Text.Encoding.ASCII.GetBytes(@string);

		for (int j = 0 ; j < stringArray.Length ; j++)
		{
			asciiByteChar = stringArray[j];

			if (asciiByteChar == 46 || (asciiByteChar > 64 && asciiByteChar < 91) || (asciiByteChar > 96 && asciiByteChar < 123) || (asciiByteChar > 47 && asciiByteChar < 58) || asciiByteChar == 33 || ((asciiByteChar > 34 && asciiByteChar < 40) || asciiByteChar == 42 || asciiByteChar == 43 || asciiByteChar == 45 || asciiByteChar == 47 || asciiByteChar == 61 || asciiByteChar == 63 || (asciiByteChar == 64 && email == TRUE_VALUE) || (asciiByteChar > 93 && asciiByteChar < 97) || (asciiByteChar > 122 && asciiByteChar < 127) || asciiByteChar == 140 || asciiByteChar == 142 || asciiByteChar == 156 || asciiByteChar == 158 || asciiByteChar == 159 || asciiByteChar >= 192))
			{
			}
			else
			{
				return false;
			}
		}

		return true;
	}

	private bool CheckValidInternetCharacters(string @string)
	{
		return CheckValidInternetCharacters(@string, true);
	}

	/// <summary>
	/// Makes the step roughly a tenth of the current size: below 20 it steps by 1, below 200 by 10,
	/// and so on. A value of 200000 or more leaves Increment unchanged. Example: 150 steps by 10.
	/// </summary>
	private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
	{
		const int SWITCH_LIMIT_1 = 20;
		const int SWITCH_LIMIT_2 = 200;
		const int SWITCH_LIMIT_3 = 2000;
		const int SWITCH_LIMIT_4 = 20000;
		const int SWITCH_LIMIT_5 = 200000;

		const decimal INCREMENT_1 = 1m;
		const decimal INCREMENT_2 = 10m;
		const decimal INCREMENT_3 = 100m;
		const decimal INCREMENT_4 = 1000m;
		const decimal INCREMENT_5 = 10000m;

		if (numericUpDown.Value < SWITCH_LIMIT_1)
		{
			numericUpDown.Increment = INCREMENT_1;
		}
		else if (numericUpDown.Value < SWITCH_LIMIT_2)
		{
			numericUpDown.Increment = INCREMENT_2;
		}
		else if (numericUpDown.Value < SWITCH_LIMIT_3)
		{
			numericUpDown.Increment = INCREMENT_3;
		}
		else if (numericUpDown.Value < SWITCH_LIMIT_4)
		{
			numericUpDown.Increment = INCREMENT_4;
		}
		else if (numericUpDown.Value < SWITCH_LIMIT_5)
		{
			numericUpDown.Increment = INCREMENT_5;
		}
	}

	/// <summary>
	/// Marks a field as edited by giving it the shared colorChangedText colour.
	/// ValidateDateTimePickerChange does the same for the calendar's title and day text.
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
	/// Trims the text and strips its leading zeros, so "  0042" becomes "42". A string of only
	/// zeros becomes "".
	/// </summary>
	private string RemoveInitialZeros(string @string)
	{
		@string = @string.Trim();

		int numberLength = @string.Length;

		int j = 0;
		if (0 < numberLength)
		{
			while (@string.Length > 0 && @string.Substring(0, 1) == "0")
			{
				@string = @string.Substring(1, @string.Length - 1);

				j += 1;

				// The counter stops the loop after at most as many removals as the trimmed text
				// had characters.
				if (j >= numberLength)
				{
					break;
				}
			}
		}
		return @string;
	}
}
}
