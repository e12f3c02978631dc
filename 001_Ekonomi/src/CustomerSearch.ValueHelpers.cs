/*
 * Helper routines for the customer search form: keeping a form on the desktop and scaling its
 * minimum size, computing mod-11 check digits, filtering typed text into integer or decimal
 * strings, money arithmetic rounded to cents, growing arrays by copying, reading OS and IP
 * information, and appending entries to a binary error log with retries. Most methods take their
 * inputs as arguments and return a value. Some instead read form-level fields such as
 * selectedLanguage, the auto-scale ratios, colorChangedText and the save-retry settings. Others
 * change the form's cursor, a passed control or a passed form. GetInformationIpAddress calls
 * SaveErrorLogEntry when the host name cannot be read.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Linq;
using System.Net;
using System.Data;
using System.Drawing;
using System.Management;
namespace Ekonomi
{
	public partial class CustomerSearch : Form
	{
	/// <summary>
	/// Moves and resizes the form so it fits the desktop, then may raise its MinimumSize by part of
	/// the auto-scale ratio. Width is the sum of all screens' working-area widths, but height comes
	/// from the primary screen only: two 1920-wide screens give 3840. If the form lies beyond that
	/// edge, the user gets a Yes/No prompt. No returns at once and skips every later step. Yes
	/// moves the form to (3,3).
	/// </summary>
	private void CheckFormValues(Form form, double ratioX, double ratioY)
	{
		bool desktopExists = true;
		int desktopWidth;
		string question = "";
		// 700 is kept only if no screen reports itself as primary.
		int desktopHeight = 700;
		desktopWidth = 0;
		foreach (Screen screen in Screen.AllScreens)
		{
			if (screen.Primary == desktopExists)
			{
				desktopHeight = screen.WorkingArea.Height;
			}
			desktopWidth += screen.WorkingArea.Width;
		}
		if (form.Location.X > desktopWidth - 3 || form.Location.Y > desktopHeight - 3)
		{
			if (selectedLanguage == "en")
			{
				question = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
			}
			else if (selectedLanguage == "no")
			{
			question = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
			}
			else if (selectedLanguage == "de")
			{
				question = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
			}
			else if (selectedLanguage == "fi")
			{
				question = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
			}
			else
			{
			question = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
			}
			if (MessageBox.Show(this, question, GetMessageTitle(question), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
			{
				return;
			}
			form.Location = new Point(3, 3);
		}
		// Right edge past the desktop: X 3000 with Width 1000 on a 3840 desktop gives X 2840. A
		// form wider than the desktop would go negative, so the result is floored at 3.
		if (form.Location.X + form.Width > desktopWidth)
		{
			int iNewLocation = desktopWidth - form.Width;
			iNewLocation = (iNewLocation >= 3 ? iNewLocation : 3);
			form.Location = new Point(iNewLocation, form.Location.Y);
		}
		if (form.Location.Y + form.Height > desktopHeight)
		{
			int iNewLocation = desktopHeight - form.Height;
			iNewLocation = (iNewLocation >= 3 ? iNewLocation : 3);
			form.Location = new Point(form.Location.X, iNewLocation);
		}
		// A position left of or above the virtual screen's origin is reset to 3 on that axis.
		if (form.Location.X < SystemInformation.VirtualScreen.Left)
		{
			form.Location = new Point(3, form.Location.Y);
		}
		if (form.Location.Y < SystemInformation.VirtualScreen.Top)
		{
			form.Location = new Point(form.Location.X, 3);
		}
		// Shrinks an oversized form to the desktop less 6 pixels, but never below MinimumSize, so
		// on a small desktop the form can still exceed it.
		if (form.Width > desktopWidth)
		{
			int iNewWidth = desktopWidth - 6;
			if (iNewWidth < form.MinimumSize.Width)
			{
				iNewWidth = form.MinimumSize.Width;
			}
			form.Size = new Size(new Point(iNewWidth, form.Height));
		}
		if (form.Height > desktopHeight)
		{
			int iNewHeight = desktopHeight - 6;
			if (iNewHeight < form.MinimumSize.Height)
			{
				iNewHeight = form.MinimumSize.Height;
			}
			form.Size = new Size(new Point(form.Width, iNewHeight));
		}
		// Runs only when some auto-scale ratio exceeds 1 and the form is resizable in at least one
		// axis, meaning its minimum differs from its maximum. Only a fraction of the extra scale
		// is applied: ratio 1.5 with ratioX 0.25 gives 1.125, so a minimum width of 800 becomes
		// 900.
		if ((autoScaleRatioX > 1 | autoScaleRatioY > 1) & (form.MinimumSize.Width != form.MaximumSize.Width | form.MinimumSize.Height != form.MaximumSize.Height))
		{
			var ratioMaxX = (autoScaleRatioX - 1) * ratioX + 1;
			var ratioMaxY = (autoScaleRatioY - 1) * ratioY + 1;
			int iNewWidth = form.MinimumSize.Width;
			int iNewHeight = form.MinimumSize.Height;
			if (form.MinimumSize.Width != form.MaximumSize.Width)
			{
				iNewWidth = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * ratioMaxX);
				if (iNewWidth > form.MaximumSize.Width)
				{
					// In Windows Forms a MaximumSize of 0 means no maximum, so the cap is applied
					// only for a positive maximum.
					if (form.MaximumSize.Width > 0)
					{
						iNewWidth = form.MaximumSize.Width;
					}
				}
			}
			if (form.MinimumSize.Height != form.MaximumSize.Height)
			{
				iNewHeight = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * ratioMaxY);
				if (iNewHeight > form.MaximumSize.Height)
				{
					if (form.MaximumSize.Height > 0)
					{
						iNewHeight = form.MaximumSize.Height;
					}
				}
			}
			// An axis whose minimum equals its maximum keeps its old minimum value.
			var newScale = new Size(iNewWidth, iNewHeight);
			form.MinimumSize = newScale;
		}
	}

	private void CheckFormValues(Form form)
	{
		// These defaults apply a quarter of the extra horizontal scale and half of the vertical
		// scale.
		CheckFormValues(form, 0.25, 0.5);
	}

	/// <summary>
	/// Computes a modulus-11 check digit; non-digits are stripped from both number and weights
	/// first, and an empty number gives "". Without weights the factors run 2 to 7 and repeat. For
	/// "1234" the sum is 4·2+3·3+2·4+1·5 = 30; 30 mod 11 is 8, and 11−8 gives "3". A remainder of 0
	/// gives "0", and a result of 10 gives charX.
	/// </summary>
	private string GetMod11(string number, string multipliers, string charX)
	{
		int x;
		Int16[] digits;
		double calc;
		int modSum;
		Int16 multiplier;

		multipliers = OnlyKeepNumbersInString(multipliers);
		number = OnlyKeepNumbersInString(number);
		if (string.IsNullOrEmpty(number))
		{
			return "";
		}
		// The weight string is doubled until it is at least as long as the number.
		if (multipliers.Length > 0)
		{
			for (x = 0; multipliers.Length < number.Length; x++)
			{
				multipliers = multipliers + multipliers;
			}
		}
		digits = new Int16[number.Length];
		for (int i = 0; i < digits.Length; i++)
		{
			digits[i] = 0;
		}
		// digits[0] is the rightmost digit, so weights are applied starting from the right end of
		// the number.
		for (Int16 i = 0; i < number.Length; i++)
		{
			digits[i] = Convert.ToInt16(number.Substring(number.Length - i - 1, 1));
		}
		multiplier = 2;
		modSum = 0;
		if (multipliers == "")
		{
			for (Int16 i = 0; i < digits.Length; i++)
			{
				modSum += digits[i] * multiplier;
				multiplier++;
				multiplier = (multiplier <= 7 ? multiplier : (Int16)2);
			}
		}
		else
		{
			for (Int16 i = 0; i < digits.Length; i++)
			{
				// Custom weights are taken from the start of the weight string, the first one
				// pairing with the rightmost digit.
				modSum += Convert.ToInt16(multipliers.Substring(i, 1)) * digits[i];
			}
		}
		// The remainder is found as a fraction: 30/11 = 2.727…, minus the integer quotient 2,
		// leaves 0.727…. The tolerance absorbs floating-point error when the sum divides evenly.
		calc = Convert.ToDouble(modSum) / 11;
		calc = calc - Convert.ToDouble(modSum / 11);
		if (calc < 0.001 & calc > -0.001)
		{
			return "0";
		}
		else
		{
			// 11 − 0.727…·11 is 3 up to rounding error; Convert.ToInt16 rounds to the nearest
			// whole number, so 2.9999 still becomes 3.
			calc = 11 - calc * 11;
			if (Convert.ToInt16(calc) == 10)
			{
				return charX;
			}
			else
			{
				return Convert.ToString(Convert.ToInt16(calc));
			}
		}
	}

	private string GetMod11(string number, string multipliers)
	{
		// Returns "X" when the check value works out to 10.
		return GetMod11(number, multipliers, "X");
	}
	private string GetMod11(string number)
	{
		// Empty weights select the cycling 2–7 factors.
		return GetMod11(number, "", "X");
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
	/// Keeps only digits, and a leading "-" when allowNegative is set or min is below zero; the
	/// minus is dropped anywhere else. When max &gt; 0 or min &lt; 0 the value is clamped into
	/// [min, max]. Unparsable text, such as "" or a lone "-", becomes 0 before clamping. With max
	/// 0 and min 0 the raw digit string is returned unclamped and may be empty.
	/// </summary>
	private string GetIntFromString(string @string, bool allowNegative, long max, long min)
	{

		bool negative;
		// The minus is kept when negatives are requested or when the lower bound is negative.
		if (min < 0 || allowNegative)
		{
			 negative = true;
		}
		else
		{
			negative = false;
		}
		bool allowingNegative = true;
		string @char;
		long value;
		Int16 i;
		string result;

		@string = @string.Trim();
		result = "";
		for (i = 0; i < @string.Length; i++)
		{
			@char = @string.Substring(i, 1);
			switch (@char)
			{
				case "0":
				case "1":
				case "2":
				case "3":
				case "4":
				case "5":
				case "6":
				case "7":
				case "8":
				case "9":
					result = result + @char;
					break;
				case "-":
					// Only a minus at index 0 of the trimmed text survives: "-12" keeps it, while
					// "1-2" becomes "12".
					if (negative == allowingNegative && i == 0)
					{
						result = result + @char;
					}
					break;
			}
		}
		// "abc" with max 100 fails to parse and becomes "0", and "500" becomes "100". Max is
		// tested first, so with max 0 and min −10 any positive value is clamped to 0.
		if (max > 0 | min < 0)
		{
			value = 0;
			try
			{
				value = Convert.ToInt64(result);
			}
			catch (Exception ex)
			{
			}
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
	/// When negatives are allowed the range is symmetric, from -max to max. With max 0 this means
	/// no clamping, and a minus sign is kept.
	/// </summary>
	private string GetIntFromString(string @string, bool allowNegative, long max)
	{
		bool allowingNegative = true;
		if (allowNegative == allowingNegative)
		{
			// Max 100 yields the range −100 to 100.
			return GetIntFromString(@string, true, max, -max);
		}
		// Without negatives the lower bound is 0.
		return GetIntFromString(@string, allowNegative, max, 0);
	}
	private string GetDoubleFromString(string @string, bool allowNegative)
	{
		// Max 0 means the filtered text comes back unparsed and unclamped.
		return GetDoubleFromString(@string, allowNegative, 0);
	}

	private string GetDoubleFromString(string @string)
	{
		return GetDoubleFromString(@string, false);
	}

	/// <summary>
	/// Keeps digits, a minus only at index 0 when allowNegative is set, and the first "," or "." as
	/// the decimal separator; later separators are dropped, so "1.234,5" becomes "1.2345". A
	/// nonzero max means the text is parsed and clamped. Otherwise it is returned as filtered, with
	/// its separator unchanged, and it may be empty.
	/// </summary>
	private string GetDoubleFromString(string @string, bool allowNegative, double max)
	{
		bool allowingNegative = true;
		string @char;
		Int16 i;
		string result;
		double value;
		bool decimalSeparatorExists = false;
		string valueString;

		@string = @string.Trim();
		result = "";
		for (i = 0; i < @string.Length; i++)
		{
			@char = @string.Substring(i, 1);
			switch (@char)
			{
				case "0":
				case "1":
				case "2":
				case "3":
				case "4":
				case "5":
				case "6":
				case "7":
				case "8":
				case "9":
					result = result + @char;
					break;
				case "-":
					if (allowNegative == allowingNegative && i == 0)
					{
						result = result + @char;
					}
					break;
				case ",":
				case ".":
					if (!decimalSeparatorExists)
					{
						result = result + @char;
						decimalSeparatorExists = true;
						break;
					}
					break;
			}
		}
		if (max != 0)
		{
			valueString = 12.34.ToString();
			if (valueString.Contains(","))
			{
				result = result.Replace(".", ",");
			}
			else if (valueString.Contains("."))
			{
				result = result.Replace(",", ".");
			}
			value = 0;
			// Unparsable text such as "" or "-" leaves the value at 0.
			try
			{
				value = Convert.ToDouble(result);
			}
			catch (Exception ex)
			{
			}
			// With max 100, "150" becomes 100. Negatives are floored at −max when allowed,
			// otherwise at 0.
			if (value > max)
			{
				value = max;
			}
			if (allowNegative == allowingNegative)
			{
				if (value < -max)
				{
					value = -max;
				}
			}
			else if (!allowNegative)
			{
				if (value < 0)
				{
					value = 0;
				}
			}
			// The result is formatted in the current culture, so its separator may differ from the
			// input's.
			result = value.ToString();
		}
		return result;

	}

	/// <summary>
	/// Checks that text is a whole number. Under 12 characters it must parse as Int64 and be above
	/// zero, so "0", "-5" and "12a" all fail. Longer text is only checked for parsing, in
	/// 10-character chunks; the positive test is not applied there.
	/// </summary>
	private bool CheckIntString(string @string)
	{
		Int64 n;
		byte valid;

		if (@string.Length < 12)
		{
			try
			{
				if (Convert.ToInt64(@string) > 0)
				{
					valid = 1;
				}
				else
				{
					valid = 0;
				}
			}
			catch (Exception ex)
			{
				return false;
			}
		}
		else
		{
			// The chunk count is length/10 + 1, so 25 characters give 3 chunks covering positions
			// 0–29. The appended zeros let the last Substring read past the original end without
			// throwing, and they parse as digits.
			Int16 alternatives = Convert.ToInt16(@string.Length / 10 + 1);
			@string = @string + "000000000000000000000";
			for (Int16 i = 0; i < alternatives; i++)
			{
				string newString = @string.Substring(i * 10, 10);
				try
				{
					n = Convert.ToInt64(newString);
				}
				catch (Exception ex)
				{
					return false;
				}
			}
			return true;
		}

		if (valid == 0)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Deletes every selected item, then selects the item that moved into the place of the first
	/// removed one. Iterating from the end keeps unvisited indexes stable while RemoveAt shifts
	/// later items down. Five items with 1 and 3 selected leave three items, and the new index 1,
	/// formerly index 2, is selected.
	/// </summary>
	private void RemoveSelectedItems(ListView listView)
	{
		bool allSelected = true;

		int j;
		// If nothing is selected this stays at the last index, so the last item ends up selected.
		// An empty list gives −1, which is never used.
		int lowestSelected = listView.Items.Count - 1;

		for (j = listView.Items.Count - 1; j > -1; j -= 1)
		{
			if (listView.Items[j].Selected == allSelected)
			{
				if (j < lowestSelected)
				{
					lowestSelected = j;
				}
				listView.Items.RemoveAt(j);
			}
		}

		if (listView.Items.Count < 1)
		{
		}
		else
		{
			// When the lowest removed index is past the new end, the last remaining item is
			// selected instead.
			if (listView.Items.Count - 1 < lowestSelected)
			{
				listView.Items[listView.Items.Count - 1].Selected = true;
			}
			else
			{
				listView.Items[lowestSelected].Selected = true;
			}
			listView.Select();
		}
	}

	/// <summary>
	/// Builds text from Environment.OSVersion: the platform name, then major.minor.revision.build,
	/// then a release name when the major and minor numbers, and for some releases the build, match
	/// a known case.
	/// </summary>
	private string GetInformationOsVersion()
	{
		string osVersion;
		Int16 osBuild;
		Int16 osMinor;
		Int16 osMajor;
		int osRevision;

		var os = Environment.OSVersion;
		var platformId = os.Platform;
		switch (platformId)
		{
			case PlatformID.Win32NT:
				{
					osVersion = "Win32NT";
					break;
				}
			case PlatformID.Win32S:
				{
					osVersion = "Win32S";
					break;
				}
			case PlatformID.Win32Windows:
				{
					osVersion = "Win32Windows";
					break;
				}
			// Any platform ID other than the three above, not just CE, is labelled "WinCE".
			default:
				{
					osVersion = "WinCE";
					break;
				}
		}
		var version = os.Version;
		if (version != null)
		{
			osBuild = (Int16)version.Build;
			osMajor = (Int16)version.Major;
			osMinor = (Int16)version.Minor;
			// Revision is read from the OS version and is kept as int.
			osRevision = version.Revision;
			osVersion = (osVersion + " " + Convert.ToInt16(osMajor) + "." + Convert.ToInt16(osMinor) + "." + Convert.ToInt16(osRevision) + "." + Convert.ToInt16(osBuild));
			// Version numbers without a matching case get no name. For 5.1, 5.2 and 6.0 the build
			// must also match exactly, while 6.1 accepts any build from 7600 up. Every major 10 is
			// labelled Windows 10.
			if (osMajor == 4)
			{
				if (osMinor == 1)
				{
					osVersion = osVersion + " (WinNT)";
				}
				else if (osMinor == 10)
				{
					osVersion = osVersion + " (Windows 98)";
				}
				else if (osMinor == 90)
				{
					osVersion = osVersion + " (Windows Me)";
				}
			}
			else if (osMajor == 5)
			{
				if (osMinor == 0)
				{
					osVersion = osVersion + " (Windows 2000)";
				}
				else if (osMinor == 1)
				{
					if (osBuild == 2600)
					{
						osVersion = osVersion + " (Windows XP)";
					}
				}
				else if (osMinor == 2)
				{
					if (osBuild == 3790)
					{
						osVersion = osVersion + " (Windows XP 64-bit)";
					}
				}
			}
			else if (osMajor == 6)
			{
				if (osMinor == 0)
				{
					if (osBuild == 6000)
					{
						osVersion = osVersion + " (Vista / Win2008Server)";
					}
				}
				else if (osMinor == 1)
				{
					if (osBuild >= 7600)
					{
						osVersion = osVersion + " (Windows 7 / Win2008Server R2)";
					}
				}
				else if (osMinor == 2)
				{
					osVersion = osVersion + " (Windows 8 / Win2012Server)";
				}
				else if (osMinor == 3)
				{
					osVersion = osVersion + " (Windows 8.1 / Win2012Server R2)";
				}
			}
			else if (osMajor == 10)
			{
				osVersion = osVersion + " (Windows 10)";
			}
		}

		return osVersion;
	}

	/// <summary>
	/// Returns the first address of the local host that looks like dotted IPv4, or "" when none is
	/// found. A failure reading the host name is logged through SaveErrorLogEntry and yields "".
	/// </summary>
	private string GetInformationIpAddress()
	{
		string hostString;
		try
		{
			hostString = Dns.GetHostName();
		}
		catch (Exception ex)
		{
			DateTime nowDateTime = DateTime.Now;
			SaveErrorLogEntry(nowDateTime, "Exception on System::Net::Dns::GetHostName()", ex.Message);
			return "";
		}

		IPHostEntry hostEntry = Dns.GetHostEntry(hostString);
		for (Int16 i = 0; i < hostEntry.AddressList.Length; i++)
		{
			string ipAddress = hostEntry.AddressList[i].ToString();
			// Meeting the loopback address ends the search with "", even when later entries remain
			// in the list.
			if (ipAddress == "127.0.0.1")
			{
				return "";
			}
			string ipAddressString = ipAddress.Replace(".", " ");
			// Dots become spaces so the parts can be counted and split. The address is accepted
			// when it has four parts of at most three characters, each parsing below 1000. Parse
			// failures are swallowed and the next address is tried.
			if (CountWords(ipAddressString) == 4)
			{
				string[] ipAddressParts = new string[4];
				ipAddressParts = GetWords(ipAddressString);
				if (ipAddressParts[0].Length < 4 && ipAddressParts[1].Length < 4 && ipAddressParts[2].Length < 4 && ipAddressParts[3].Length < 4)
				{
					try
					{
						if (Convert.ToInt16(ipAddressParts[0]) < 1000 && Convert.ToInt16(ipAddressParts[1]) < 1000 && Convert.ToInt16(ipAddressParts[2]) < 1000 && Convert.ToInt16(ipAddressParts[3]) < 1000)
						{
							return ipAddress;
						}
					}
					catch (Exception ex)
					{
					}
				}
			}
		}
		return "";
	}

	/// <summary>
	/// Apostrophes become ´, braces become parentheses, and the result is cut to maxLength
	/// characters; null gives "". For example, "it's{x}" with maxLength 5 gives "it´s(".
	/// </summary>
	private string ProperSqlString(string text, Int32 maxLength)
	{
		if (text is null)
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
		// 999999999 leaves any practical text untruncated.
		return ProperSqlString(text, 999999999);
	}

	/// <summary>
	/// Prices an agreement line for one billing period and rounds it to cents. The discount
	/// percentage becomes a factor, so 10 gives 0.9. With billIntervallDays below 1, price is per
	/// year and the interval is in months: 1200 × 2 units × 3 months × 0.9 / 12 = 540. Otherwise
	/// days over 366 are used: 2 × 30 × 1200 × 0.9 / 366 = 177.049…, which becomes 177.05.
	/// </summary>
	private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
	{
		discount = (100 - discount) / 100;
		double result;
		if (billIntervallDays < 1)
		{
			result = amount * billIntervall * price * discount / 12;
		}
		else
		{
			result = amount * billIntervallDays * price * discount / 366;
		}
		// Convert.ToInt64 rounds to the nearest whole number, ties to even, so multiplying by 100
		// first rounds to the nearest cent.
		return (Convert.ToDouble(Convert.ToInt64(result * 100)) / 100);
	}

	private double CalculatePriceInclVat(double price, double vat)
	{
		// VAT is a percentage, so price 100 at 25 gives 125; no rounding is done here.
		return (vat + 100) * price / 100;
	}

	private double CalculatePriceExclVat(double priceIncl, double vat)
	{
		// Inverse of CalculatePriceInclVat: 125 at 25 gives 100/125 × 125 = 100, unrounded.
		return (100 / (vat + 100) * priceIncl);
	}

	private double CalculateVat(double price, double vat)
	{
		// Price 99.99 at 25 gives 24.9975, which rounds to 25.00.
		return (Convert.ToDouble(Convert.ToInt64(price * vat / 100 * 100)) / 100);
	}

	private double CalculateServicePrice(double price, double amount, double discount)
	{
		// Price 10, amount 3 and discount 12.5 give 30 × 0.875 = 26.25, rounded to cents as in
		// CalculateAgreementPrice.
		return (Convert.ToDouble(Convert.ToInt64(price * amount * ((100 - discount) / 100) * 100)) / 100);
	}

	/// <summary>
	/// Returns a new array longer by increase, with old elements copied in order and new slots set
	/// to "" rather than null. Callers must use the returned array; an increase of 0 gives a copy.
	/// </summary>
	private string[] IncreaseStringArray(string[] oldArray, int increase)
	{
		int x;
		string[] newArray;

		newArray = new string[oldArray.Length + increase];
		for (x = 0; x < oldArray.Length; x++)
		{
			newArray[x] = oldArray[x];
		}
		for (x = oldArray.Length; x < newArray.Length; x++)
		{
			newArray[x] = "";
		}
		return newArray;
	}

	private int[] IncreaseInt32Array(int[] oldArray, int increase)
	{
		int x;
		int[] newArray;

		newArray = new int[oldArray.Length + increase];
		for (x = 0; x < oldArray.Length; x++)
		{
			newArray[x] = oldArray[x];
		}
		for (x = oldArray.Length; x < newArray.Length; x++)
		{
			newArray[x] = 0;
		}
		return newArray;
	}

	private Int16[] IncreaseInt16Array(Int16[] oldArray, int increase)
	{
		int x;
		Int16[] newArray;

		newArray = new Int16[oldArray.Length + increase];
		for (x = 0; x < oldArray.Length; x++)
		{
			newArray[x] = oldArray[x];
		}
		for (x = oldArray.Length; x < newArray.Length; x++)
		{
			newArray[x] = (Int16)(0);
		}
		return newArray;
	}

	private Int64[] IncreaseInt64Array(Int64[] oldArray, int increase)
	{
		int x;
		Int64[] newArray;

		newArray = new Int64[oldArray.Length + increase];
		for (x = 0; x < oldArray.Length; x++)
		{
			newArray[x] = oldArray[x];
		}
		for (x = oldArray.Length; x < newArray.Length; x++)
		{
			newArray[x] = 0;
		}
		return newArray;
	}

	private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
	{
		int x;
		bool[] newArray;

		newArray = new bool[oldArray.Length + increase];
		for (x = 0; x < oldArray.Length; x++)
		{
			newArray[x] = oldArray[x];
		}
		for (x = oldArray.Length; x < newArray.Length; x++)
		{
			newArray[x] = false;
		}
		return newArray;
	}

	/// <summary>
	/// Same copy pattern, but new slots get the current time, read once per slot, rather than
	/// DateTime's default value.
	/// </summary>
	private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
	{
		int x;
		DateTime[] newArray;
		DateTime zeroDate;

		newArray = new DateTime[oldArray.Length + increase];
		for (x = 0; x < oldArray.Length; x++)
		{
			newArray[x] = oldArray[x];
		}
		for (x = oldArray.Length; x < newArray.Length; x++)
		{
			zeroDate = DateTime.Now;
			newArray[x] = zeroDate;
		}
		return newArray;
	}

	private double[] IncreaseDoubleArray(double[] oldArray, int increase)
	{
		int x;
		double[] newArray;

		newArray = new double[oldArray.Length + increase];
		for (x = 0; x < oldArray.Length; x++)
		{
			newArray[x] = oldArray[x];
		}
		for (x = oldArray.Length; x < newArray.Length; x++)
		{
			newArray[x] = 0;
		}
		return newArray;
	}

	/// <summary>
	/// Finds the end of the agreement period in which a cancellation takes effect; an uncancelled
	/// agreement gets start plus 100 periods. Otherwise the notice end, cancelDate plus cancelTime
	/// months, is rounded up to a whole number of periods from the start. Length 12 with a notice
	/// end 20 months after the start gives start plus 24 months. A notice end equal to a period end
	/// stays in that period.
	/// </summary>
	private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
	{
		Int16 x;

		DateTime endDate = agreementStart.AddMonths(length);
		if (!canceled)
		{
			return agreementStart.AddMonths(length * 100);
		}
		DateTime canceledEndDate = cancelDate.AddMonths(cancelTime);
		// The end advances one period per iteration while the notice end lies beyond it, so at
		// most 1000 periods are reachable; length 0 leaves the start date.
		for (x = 1; x <= 999; x++)
		{
			if (canceledEndDate > endDate)
			{
				endDate = agreementStart.AddMonths(length * (x + 1));
			}
		}
		return endDate;
	}

	private void NoUserAccessMessage()
	{
		string question = "";

		// Chooses the text by selectedLanguage; any unmatched code falls through to the last
		// branch.
		if (selectedLanguage == "en")
		{
		question = "The user has no permission.";
		}
		else if (selectedLanguage == "no")
		{
		question = "Brukeren mangler tillatelse.";
		}
		else if (selectedLanguage == "de")
		{
		question = "Brugeren mangler tilladelse.";
		}
		else if (selectedLanguage == "fi")
		{
			question = "Käyttäjälle puuttuu lupa.";
		}
		else
		{
		question = "Användaren saknar behörighet.";
		}
		MessageBox.Show(question, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
	}

	private string GetStringFromInternetAddress(string address)
	{
		Int16 i;
		string newString;
		string[] addressParts;

		string oldAddress = address;
		if (!address.Contains("."))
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
		// An address starting with "@" leaves nothing before it, so the original is returned.
		if (string.IsNullOrEmpty(address.Trim()))
		{
			return oldAddress;
		}
		addressParts = GetWords(address, " ");
		newString = "";
		for (i = 0; i < addressParts.Length; i++)
		{
			if (addressParts[i].Length > 4 && !addressParts[i].Contains(":") && !addressParts[i].Contains("/") && !addressParts[i].Contains(","))
			{
				if (newString != "")
				{
					newString = newString + " ";
				}
				newString = newString + addressParts[i];
			}
		}
		if (newString == "")
		{
			return oldAddress;
		}
		return newString;
	}

	/// <summary>
	/// Appends one entry to ErrorLog.bin in binDirectory: the date as text, then the internal
	/// message, then the exception message. BinaryWriter writes each as a length-prefixed string,
	/// so a reader must read three strings per entry in this order. A failed attempt closes the
	/// stream, sleeps for timeBetweenSaveLoad and retries, up to maxSaveAttempts times. Returns
	/// true on the first success, false once every attempt has failed.
	/// </summary>
	private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
	{
		FileStream strWrite = null;
		int supressInfinitLoop = 0;

		while (supressInfinitLoop < maxSaveAttempts)
		{
			try
			{
				strWrite = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);
				var binWriter = new BinaryWriter(strWrite);
				binWriter.Write(Convert.ToString(dateTime));
				binWriter.Write(internalError);
				binWriter.Write(exceptionError);
				strWrite.Close();
				return true;
			}
			catch (Exception ex)
			{
				// Closing can throw, for instance when the FileStream constructor failed and
				// strWrite is still null, so it has its own empty catch.
				try
				{
					strWrite.Close();
				}
				catch (Exception exc)
				{
				}
				System.Threading.Thread.Sleep(timeBetweenSaveLoad);
			}
			supressInfinitLoop += 1;
		}

		try
		{
			strWrite.Close();
		}
		catch (Exception ex)
		{
		}
		return false;
	}

	public void ProcessStart()
	{
		// Pairs with ProcessStop, which restores the default cursor; until that is called, the
		// wait cursor stays.
		Cursor = Cursors.WaitCursor;
	}

	public void ProcessStop()
	{
		Cursor = Cursors.Default;
	}

	/// <summary>
	/// Computes the incl price as ConvertToPrice formats it with the third argument true, minus the
	/// VAT and excl price formatted with false. Before parsing, both separators are rewritten to
	/// the current culture's decimal symbol, found by formatting 1.2.
	/// </summary>
	private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
	{
		bool allowingPeriod = true;
		string decimalSymbol = "";

		string test = Convert.ToString(1.2);
		if (test.Contains(",") == allowingPeriod)
		{
			decimalSymbol = ",";
		}
		if (test.Contains(".") == allowingPeriod)
		{
			decimalSymbol = ".";
		}

		dblVat = Convert.ToDouble(ConvertToPrice(currency, Convert.ToString(dblVat), false, false).Replace(",", decimalSymbol).Replace(".", decimalSymbol));
		dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, Convert.ToString(dblPriceExcl), false, false).Replace(",", decimalSymbol).Replace(".", decimalSymbol));
		var dblRoundOffValue = Convert.ToDouble(ConvertToPrice(currency, Convert.ToString(dblPriceIncl), true, false).Replace(",", decimalSymbol).Replace(".", decimalSymbol)) - dblVat - dblPriceExcl;

		// Nonzero results are pushed 0.00001 further from zero, so −0.37 becomes −0.37001; zero
		// stays zero.
		if (dblRoundOffValue > 0)
		{
			dblRoundOffValue = dblRoundOffValue + 0.00001;
		}
		else if (dblRoundOffValue < 0)
		{
			dblRoundOffValue = dblRoundOffValue - 0.00001;
		}

		return dblRoundOffValue;
	}

	/// <summary>
	/// Returns false as soon as any byte of the ASCII-encoded text falls outside the allowed set;
	/// empty text returns true. Byte 64 is allowed only when email is true.
	/// </summary>
	private bool CheckValidInternetCharacters(string @string, bool email)
	{
		bool allowingEmail = true;

		int a;
		int b;
		byte i;
		var chars = Encoding.ASCII.GetBytes(@string);
		for (a = 0, b = chars.Length; a < b; a += 1)
		{
			i = chars[a];
			if (!(i == 46 || ((i > 64) & (i < 91)) || ((i > 96) & (i < 123)) || ((i > 47) & (i < 58)) || i == 33 || (i > 34) & (i < 40) || i == 42 || i == 43 || i == 45 || i == 47 || i == 61 || i == 63 || i == 64 & email == allowingEmail || i == 140 || i == 142 || i == 156 || i == 158 || i == 159 || (i > 93) & (i < 97) || (i > 122) & (i < 127) || i >= 192))
			{
				return false;
			}
		}
		return true;
	}

	private bool CheckValidInternetCharacters(string @string)
	{
		// Checks with email set to true.
		return CheckValidInternetCharacters(@string, true);
	}

	/// <summary>
	/// Sets the arrow step from the current value: below 20 it is 1, below 200 it is 10, rising
	/// tenfold per band up to 10000 below 200000, so 150 gives 10. From 200000 up, the increment is
	/// left as it was.
	/// </summary>
	private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
	{
		int if10 = 20;
		int if11 = 1;
		int if20 = 200;
		int if21 = 10;
		int if30 = 2000;
		int if31 = 100;
		int if40 = 20000;
		int if41 = 1000;
		int if50 = 200000;
		int if51 = 10000;

		if (numericUpDown.Value < if10)
		{
			numericUpDown.Increment = if11;
		}
		else if (numericUpDown.Value < if20)
		{
			numericUpDown.Increment = if21;
		}
		else if (numericUpDown.Value < if30)
		{
			numericUpDown.Increment = if31;
		}
		else if (numericUpDown.Value < if40)
		{
			numericUpDown.Increment = if41;
		}
		else if (numericUpDown.Value < if50)
		{
			numericUpDown.Increment = if51;
		}
	}

	private void ValidateLabelChange(Label label)
	{
		label.ForeColor = colorChangedText;
	}

	private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
	{
		// Only the drop-down calendar's title and day colors change, not the text shown in the
		// box.
		dateTimePicker.CalendarTitleForeColor = colorChangedText;
		dateTimePicker.CalendarForeColor = colorChangedText;
	}

	/// <summary>
	/// Trims and removes leading zeros: "007" gives "7", "0.5" gives ".5", and "000" gives an empty
	/// string. The loop is bounded by the trimmed length, which is enough to strip every zero.
	/// </summary>
	private string RemoveInitialZeros(string @string)
	{
		int x;
		int length;

		@string = @string.Trim();
		length = @string.Length;
		for (x = 0; x < length; x += 1)
		{
			if (@string.Length > 0 && @string.Substring(0, 1) == "0")
			{
				@string = @string.Substring(1, @string.Length - 1);
			}
			else
			{
				break;
			}
		}

		return @string;
	}

	}
}
