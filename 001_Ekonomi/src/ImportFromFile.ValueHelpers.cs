/*
 * Helper methods for the import form: window placement and scaling, check-digit and number
 * parsing, price and VAT arithmetic, array growth, list and control tweaks, system information
 * lookups and error logging. CheckFormValues reads the screen layout, may ask the user to restore
 * the form's position, then clamps the form's position and size and scales its MinimumSize.
 * Several methods use the form's shared state: selectedLanguage picks message text,
 * autoScaleRatioX/Y drive scaling, and binDirectory, maxSaveAttempts and timeBetweenSaveLoad
 * control logging. GetInformationIpAddress writes its failures through SaveErrorLogEntry.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
namespace Ekonomi;


public partial class ImportFromFile : Form
{
	/// <summary>
	/// Treats the screens as one row whose width is the sum of all working-area widths, with the
	/// primary screen's working-area height as the only height limit; ratioX and ratioY set what
	/// share of the auto-scale growth is applied to MinimumSize.
	/// </summary>
	private void CheckFormValues(Form form, double ratioX, double ratioY)
	{
		int totalWidth = 0;
		string text;
		// This fallback height stays in use when no screen reports itself as primary.
		int screenHeight = 700;
		Screen[] allScreens = Screen.AllScreens;
		foreach (Screen screen in allScreens)
		{
			if (screen.Primary)
			{
				Rectangle rectangle = screen.WorkingArea;
				screenHeight = rectangle.Height;
			}
			Rectangle rectangle2 = screen.WorkingArea;
			totalWidth += rectangle2.Width;
		}
		// A form whose top-left corner lies within 3 pixels of, or beyond, the right or bottom
		// limit counts as off the desktop; a "Yes" answer moves it to (3,3).
		if (totalWidth < form.Location.X + 3 || screenHeight < form.Location.Y + 3)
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
			// A "No" answer returns at once, so none of the clamping or MinimumSize scaling below
			// runs.
			if (MessageBox.Show(this, text, GetMessageTitle(text), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
			{
				return;
			}
			form.Location = new Point(3, 3);
		}
		// Pulls the right edge back inside totalWidth while keeping the left edge at least 3. For
		// example, a form 800 wide at X 1500 on a 1920-wide desktop moves to X 1120.
		if (form.Width + form.Location.X > totalWidth)
		{
			int x = totalWidth - form.Width;
			if (x < 3)
			{
				x = 3;
			}
			form.Location = new Point(x, form.Location.Y);
		}
		if (form.Height + form.Location.Y > screenHeight)
		{
			int y = screenHeight - form.Height;
			if (y < 3)
			{
				y = 3;
			}
			form.Location = new Point(form.Location.X, y);
		}
		// The left and top edges are checked against the virtual screen origin, which can be
		// negative when a screen sits left of or above the primary one.
		if (form.Location.X < SystemInformation.VirtualScreen.Left)
		{
			form.Location = new Point(3, form.Location.Y);
		}
		if (form.Location.Y < SystemInformation.VirtualScreen.Top)
		{
			form.Location = new Point(form.Location.X, 3);
		}
		// Shrinks an oversized form to the limit minus 6, but never below its MinimumSize.
		if (form.Width > totalWidth)
		{
			int width = totalWidth - 6;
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
		// Forms with the same minimum and maximum size in both directions are skipped. Each call
		// scales the current MinimumSize again, so repeated calls compound.
		if (autoScaleRatioX > 1.0 || autoScaleRatioY > 1.0)
		{
			if (form.MinimumSize.Width == form.MaximumSize.Width && form.MinimumSize.Height == form.MaximumSize.Height)
			{
				return;
			}
			// Only a share of the extra scale is applied. For example, autoScaleRatioX 1.5 with
			// ratioX 0.25 gives 1.125, so a minimum width of 400 becomes 450, capped at
			// MaximumSize.Width when that is positive.
			double scaleX = (autoScaleRatioX - 1.0) * ratioX + 1.0;
			double scaleY = (autoScaleRatioY - 1.0) * ratioY + 1.0;
			int minimumWidth = form.MinimumSize.Width;
			int minimumHeight = form.MinimumSize.Height;
			if (form.MinimumSize.Width != form.MaximumSize.Width)
			{
				minimumWidth = Convert.ToInt32((double)form.MinimumSize.Width * scaleX);
				if (minimumWidth > form.MaximumSize.Width && form.MaximumSize.Width > 0)
				{
					minimumWidth = form.MaximumSize.Width;
				}
			}
			if (form.MinimumSize.Height != form.MaximumSize.Height)
			{
				minimumHeight = Convert.ToInt32((double)form.MinimumSize.Height * scaleY);
				if (minimumHeight > form.MaximumSize.Height && form.MaximumSize.Height > 0)
				{
					minimumHeight = form.MaximumSize.Height;
				}
			}
			form.MinimumSize = new Size(minimumWidth, minimumHeight);
		}
	}

	/// <summary>
	/// Uses a quarter of the horizontal and half of the vertical auto-scale growth.
	/// </summary>
	private void CheckFormValues(Form form)
	{
		CheckFormValues(form, 0.25, 0.5);
	}

	/// <summary>
	/// Returns a modulus-11 check digit for the digits in number. The result is "0" when the
	/// weighted sum divides by 11, charX when the check value is 10, and "" when number has no
	/// digits.
	/// </summary>
	private string GetMod11(string number, string multipliers, string charX)
	{
		multipliers = OnlyKeepNumbersInString(multipliers);
		number = OnlyKeepNumbersInString(number);
		if (string.IsNullOrEmpty(number))
		{
			return "";
		}
		if (multipliers.Length > 0)
		{
			// Doubles the multiplier string until it is longer than the number, so Substring(i, 1)
			// in the weighted loop never runs past the end.
			for (int i = 0; multipliers.Length < number.Length; i++)
			{
				multipliers = string.Concat(multipliers, multipliers);
			}
		}
		// Stores the digits right to left, so index 0 is the last digit and receives the first
		// weight.
		int[] digits = new int[number.Length];
		for (int i = 0; i < number.Length; i++)
		{
			digits[i] = Convert.ToInt32(number.Substring(number.Length - i - 1, 1));
		}
		// Default weights cycle 2,3,4,5,6,7,2… from the rightmost digit. For "123" the sum is
		// 3*2+2*3+1*4 = 16.
		short weight = 2;
		int sum = 0;
		if (multipliers == "")
		{
			for (int i = 0; i < digits.Length; i++)
			{
				sum += digits[i] * weight;
				weight++;
				if (weight > 7)
				{
					weight = 2;
				}
			}
		}
		else
		{
			// Custom weights apply in order from the rightmost digit, one multiplier character per
			// digit.
			for (int i = 0; i < digits.Length; i++)
			{
				sum += Convert.ToInt32(multipliers.Substring(i, 1)) * digits[i];
			}
		}
		// Gets the fractional part of sum/11. For 16 that is 16/11 - 1 ≈ 0.4545; the tolerance
		// absorbs floating error.
		double remainder = Convert.ToDouble(sum) / 11.0 - Convert.ToDouble(sum / 11);
		if (remainder < 0.001 && remainder > -0.001)
		{
			return "0";
		}
		// 11 - 0.4545*11 = 6, so "123" yields "6"; a sum with remainder 1 gives 10 and returns
		// charX.
		remainder = 11.0 - remainder * 11.0;
		if (Convert.ToInt16(remainder) == 10)
		{
			return charX;
		}
		return Convert.ToInt16(remainder).ToString();
	}

	private string GetMod11(string number, string multipliers)
	{
		return GetMod11(number, multipliers, "X");
	}

	private string GetMod11(string number)
	{
		return GetMod11(number, "", "X");
	}

	private string GetIntFromString(string @string, bool allowNegative)
	{
		return GetIntFromString(@string, allowNegative, 0L);
	}

	private string GetIntFromString(string @string)
	{
		return GetIntFromString(@string, false, 0L);
	}

	/// <summary>
	/// Keeps only digits and a '-' at index 0 of the trimmed text, so "-5" keeps its sign and "5-"
	/// does not. Clamping to [min, max] happens only when max is positive or min is negative.
	/// </summary>
	private string GetIntFromString(string @string, bool allowNegative, long max, long min)
	{
		// A leading '-' is kept when allowNegative is set or min is negative.
		bool negativeAllowed = min < 0L || allowNegative;
		@string = @string.Trim();
		string result = "";
		for (int i = 0; i < @string.Length; i++)
		{
			string character = @string.Substring(i, 1);
			if (character == "0" || character == "1" || character == "2" || character == "3" || character == "4" || character == "5" || character == "6" || character == "7" || character == "8" || character == "9" || (character == "-" && negativeAllowed && i == 0))
			{
				result = string.Concat(result, character);
			}
		}
		// Text that cannot parse, such as "", a lone "-" or an overflowing value, becomes 0 before
		// clamping. For example, " 12a3 " with max 100 gives "100".
		if (max > 0L || min < 0L)
		{
			long value = 0L;
			try
			{
				value = Convert.ToInt64(result);
			}
			catch (Exception)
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
	/// With allowNegative the range becomes [-max, max]; with max 0 no clamping happens either way.
	/// </summary>
	private string GetIntFromString(string @string, bool allowNegative, long max)
	{
		if (allowNegative)
		{
			return GetIntFromString(@string, true, max, -max);
		}
		return GetIntFromString(@string, allowNegative, max, 0L);
	}

	private string GetDoubleFromString(string @string, bool allowNegative)
	{
		return GetDoubleFromString(@string, allowNegative, 0.0);
	}

	private string GetDoubleFromString(string @string)
	{
		return GetDoubleFromString(@string, false);
	}

	/// <summary>
	/// Keeps digits, a '-' at index 0 when allowNegative is set, and only the first ',' or '.', so
	/// "1.234,5" becomes "1.2345". With max 0 the filtered text is returned without parsing.
	/// </summary>
	private string GetDoubleFromString(string @string, bool allowNegative, double max)
	{
		@string = @string.Trim();
		string result = "";
		bool hasSeparator = false;
		for (int i = 0; i < @string.Length; i++)
		{
			string character = @string.Substring(i, 1);
			if (character == "0" || character == "1" || character == "2" || character == "3" || character == "4" || character == "5" || character == "6" || character == "7" || character == "8" || character == "9")
			{
				result = string.Concat(result, character);
			}
			else if (character == "-" && allowNegative && i == 0)
			{
				result = string.Concat(result, character);
			}
			else if ((character == "," || character == ".") && !hasSeparator)
			{
				result = string.Concat(result, character);
				hasSeparator = true;
			}
		}
		if (max != 0.0)
		{
			string sample = 12.34.ToString();
			if (sample.Contains(","))
			{
				result = result.Replace(".", ",");
			}
			else if (sample.Contains("."))
			{
				result = result.Replace(",", ".");
			}
			double value = 0.0;
			try
			{
				value = Convert.ToDouble(result);
			}
			catch (Exception)
			{
			}
			// Clamps to [-max, max] when negatives are allowed, otherwise to [0, max]; unparsable
			// text counts as 0.
			if (value > max)
			{
				value = max;
			}
			if (allowNegative)
			{
				if (value < -max)
				{
					value = -max;
				}
			}
			else if (value < 0.0)
			{
				value = 0.0;
			}
			result = value.ToString();
		}
		return result;
	}

	/// <summary>
	/// Text shorter than 12 characters must parse as a positive Int64. Longer text is checked in
	/// 10-character chunks that each must parse, with no sign test.
	/// </summary>
	private bool CheckIntString(string @string)
	{
		if (@string.Length < 12)
		{
			try
			{
				return Convert.ToInt64(@string) > 0L;
			}
			catch (Exception)
			{
				return false;
			}
		}
		// The zero padding keeps the last chunk in range. For example, 15 characters give 2
		// chunks, the second being 5 real characters and 5 zeros.
		int parts = @string.Length / 10 + 1;
		@string = string.Concat(@string, "000000000000000000000");
		for (int i = 0; i < parts; i++)
		{
			try
			{
				Convert.ToInt64(@string.Substring(i * 10, 10));
			}
			catch (Exception)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Walks backwards so that removing an item does not shift the indices still to be visited,
	/// while lastIndex keeps the lowest removed index.
	/// </summary>
	private void RemoveSelectedItems(ListView listView)
	{
		int lastIndex = listView.Items.Count - 1;
		for (int i = listView.Items.Count - 1; i > -1; i--)
		{
			if (listView.Items[i].Selected)
			{
				if (i < lastIndex)
				{
					lastIndex = i;
				}
				listView.Items.RemoveAt(i);
			}
		}
		// Selects the item that now sits where the first removed item was, or the last item if
		// that index is past the end. With five items and items 1 and 3 selected, the original
		// item 2 becomes selected; with nothing selected, the last item is selected.
		if (listView.Items.Count >= 1)
		{
			if (listView.Items.Count - 1 < lastIndex)
			{
				listView.Items[listView.Items.Count - 1].Selected = true;
			}
			else
			{
				listView.Items[lastIndex].Selected = true;
			}
			listView.Select();
		}
	}

	private string GetInformationOsVersion()
	{
		string result;
		OperatingSystem operatingSystem = Environment.OSVersion;
		PlatformID platform = operatingSystem.Platform;
		// Any platform value other than the three named ones is reported as "WinCE".
		if (platform == PlatformID.Win32NT)
		{
			result = "Win32NT";
		}
		else if (platform == PlatformID.Win32S)
		{
			result = "Win32S";
		}
		else if (platform == PlatformID.Win32Windows)
		{
			result = "Win32Windows";
		}
		else
		{
			result = "WinCE";
		}
		Version version = operatingSystem.Version;
		if (version != null)
		{
			short build = (short)version.Build;
			short major = (short)version.Major;
			short minor = (short)version.Minor;
			// The third part is the OS revision, kept as int.
			int revision = version.Revision;
			result = string.Concat(new string[]
			{
				result,
				" ",
				major.ToString(),
				".",
				minor.ToString(),
				".",
				revision.ToString(),
				".",
				build.ToString()
			});
			// Appends a friendly name only for the major/minor/build combinations listed; other
			// versions keep just the numeric string.
			if (major == 4)
			{
				if (minor == 1)
				{
					result = string.Concat(result, " (WinNT)");
				}
				else if (minor == 10)
				{
					result = string.Concat(result, " (Windows 98)");
				}
				else if (minor == 90)
				{
					result = string.Concat(result, " (Windows Me)");
				}
			}
			else if (major == 5)
			{
				if (minor == 0)
				{
					result = string.Concat(result, " (Windows 2000)");
				}
				else if (minor == 1)
				{
					if (build == 2600)
					{
						result = string.Concat(result, " (Windows XP)");
					}
				}
				else if (minor == 2 && build == 3790)
				{
					result = string.Concat(result, " (Windows XP 64-bit)");
				}
			}
			else if (major == 6)
			{
				if (minor == 0)
				{
					if (build == 6000)
					{
						result = string.Concat(result, " (Vista / Win2008Server)");
					}
				}
				else if (minor == 1)
				{
					if (build >= 7600)
					{
						result = string.Concat(result, " (Windows 7 / Win2008Server R2)");
					}
				}
				else if (minor == 2)
				{
					result = string.Concat(result, " (Windows 8 / Win2012Server)");
				}
				else if (minor == 3)
				{
					result = string.Concat(result, " (Windows 8.1 / Win2012Server R2)");
				}
			}
			else if (major == 10)
			{
				result = string.Concat(result, " (Windows 10)");
			}
		}
		return result;
	}

	/// <summary>
	/// Returns the first host address that splits on dots into four numeric parts of at most three
	/// characters each, or "" when none matches. If the loopback address comes first, the method
	/// returns "" even when later addresses would match.
	/// </summary>
	private string GetInformationIpAddress()
	{
		string hostName = "";
		try
		{
			hostName = Dns.GetHostName();
		}
		catch (Exception ex)
		{
			// A failed host-name lookup is logged and reported as "", but exceptions from
			// GetHostEntry are not caught here.
			SaveErrorLogEntry(DateTime.Now, "Exception on System::Net::Dns::GetHostName()", ex.Message);
			return "";
		}
		IPHostEntry hostEntry = Dns.GetHostEntry(hostName);
		for (int i = 0; i < hostEntry.AddressList.Length; i++)
		{
			string address = hostEntry.AddressList[i].ToString();
			if (address == "127.0.0.1")
			{
				return "";
			}
			string spacedAddress = address.Replace(".", " ");
			if (CountWords(spacedAddress) == 4)
			{
				string[] words = GetWords(spacedAddress);
				if (words[0].Length < 4 && words[1].Length < 4 && words[2].Length < 4 && words[3].Length < 4)
				{
					try
					{
						if (Convert.ToInt16(words[0]) < 1000 && Convert.ToInt16(words[1]) < 1000 && Convert.ToInt16(words[2]) < 1000 && Convert.ToInt16(words[3]) < 1000)
						{
							return address;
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
	/// Replaces quote characters with an accent mark and curly braces with parentheses, then
	/// truncates to maxLength; null becomes "".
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
		// The very large limit means the text is never truncated in practice.
		return ProperSqlString(text, 999999999);
	}

	/// <summary>
	/// Turns a discount percentage into a factor. A billIntervallDays value below 1 treats
	/// billIntervall as months of a yearly price (/12); otherwise the days share 366. For example,
	/// price 1200, amount 2, discount 10 and 3 months gives 2*3*1200*0.9/12 = 540.
	/// </summary>
	private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
	{
		discount = (100.0 - discount) / 100.0;
		double total;
		if (billIntervallDays < 1.0)
		{
			total = amount * billIntervall * price * discount / 12.0;
		}
		else
		{
			total = amount * billIntervallDays * price * discount / 366.0;
		}
		// Rounds to two decimals by scaling by 100 and rounding with Convert.ToInt64.
		return Convert.ToDouble(Convert.ToInt64(total * 100.0)) / 100.0;
	}

	private double CalculatePriceInclVat(double price, double vat)
	{
		// Not rounded; 100 at 25 percent gives 125.
		return (vat + 100.0) * price / 100.0;
	}

	private double CalculatePriceExclVat(double priceIncl, double vat)
	{
		// The inverse of CalculatePriceInclVat, so 125 at 25 percent gives back 100, unrounded.
		return 100.0 / (vat + 100.0) * priceIncl;
	}

	private double CalculateVat(double price, double vat)
	{
		// Rounded to two decimals; 19.99 at 25 percent is 4.9975, which becomes 5.00.
		return Convert.ToDouble(Convert.ToInt64(price * vat / 100.0 * 100.0)) / 100.0;
	}

	private double CalculateServicePrice(double price, double amount, double discount)
	{
		// Price times amount less the discount percentage, rounded to two decimals.
		return Convert.ToDouble(Convert.ToInt64(price * amount * ((100.0 - discount) / 100.0) * 100.0)) / 100.0;
	}

	private string[] IncreaseStringArray(string[] oldArray, int increase)
	{
		// This and the following Increase methods return a new, longer array with the old values
		// copied in and the new slots filled, here with "".
		string[] newArray = new string[oldArray.Length + increase];
		for (int i = 0; i < oldArray.Length; i++)
		{
			newArray[i] = oldArray[i];
		}
		for (int i = oldArray.Length; i < newArray.Length; i++)
		{
			newArray[i] = "";
		}
		return newArray;
	}

	private int[] IncreaseInt32Array(int[] oldArray, int increase)
	{
		int[] newArray = new int[oldArray.Length + increase];
		for (int i = 0; i < oldArray.Length; i++)
		{
			newArray[i] = oldArray[i];
		}
		for (int i = oldArray.Length; i < newArray.Length; i++)
		{
			newArray[i] = 0;
		}
		return newArray;
	}

	private short[] IncreaseInt16Array(short[] oldArray, int increase)
	{
		short[] newArray = new short[oldArray.Length + increase];
		for (int i = 0; i < oldArray.Length; i++)
		{
			newArray[i] = oldArray[i];
		}
		for (int i = oldArray.Length; i < newArray.Length; i++)
		{
			newArray[i] = 0;
		}
		return newArray;
	}

	private long[] IncreaseInt64Array(long[] oldArray, int increase)
	{
		long[] newArray = new long[oldArray.Length + increase];
		for (int i = 0; i < oldArray.Length; i++)
		{
			newArray[i] = oldArray[i];
		}
		for (int i = oldArray.Length; i < newArray.Length; i++)
		{
			newArray[i] = 0L;
		}
		return newArray;
	}

	private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
	{
		bool[] newArray = new bool[oldArray.Length + increase];
		for (int i = 0; i < oldArray.Length; i++)
		{
			newArray[i] = oldArray[i];
		}
		for (int i = oldArray.Length; i < newArray.Length; i++)
		{
			newArray[i] = false;
		}
		return newArray;
	}

	private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
	{
		DateTime[] newArray = new DateTime[oldArray.Length + increase];
		for (int i = 0; i < oldArray.Length; i++)
		{
			newArray[i] = oldArray[i];
		}
		for (int i = oldArray.Length; i < newArray.Length; i++)
		{
			// New date slots get the current time, not DateTime's default value.
			newArray[i] = DateTime.Now;
		}
		return newArray;
	}

	private double[] IncreaseDoubleArray(double[] oldArray, int increase)
	{
		double[] newArray = new double[oldArray.Length + increase];
		for (int i = 0; i < oldArray.Length; i++)
		{
			newArray[i] = oldArray[i];
		}
		for (int i = oldArray.Length; i < newArray.Length; i++)
		{
			newArray[i] = 0.0;
		}
		return newArray;
	}

	/// <summary>
	/// Without a cancellation the agreement runs 100 periods. Otherwise the end moves forward in
	/// whole periods from the start until it is on or after the cancel date plus cancelTime months,
	/// for at most 1000 periods.
	/// </summary>
	private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
	{
		if (!canceled)
		{
			return agreementStart.AddMonths(length * 100);
		}
		DateTime endDate = agreementStart.AddMonths(length);
		DateTime cancelEndDate = cancelDate.AddMonths(cancelTime);
		// For example, with 12-month periods and a notice end 23 months after the start, the first
		// pass extends the end from month 12 to month 24, and later passes leave it unchanged.
		for (int i = 0; i < 999; i++)
		{
			if (cancelEndDate > endDate)
			{
				endDate = agreementStart.AddMonths(length * (i + 2));
			}
		}
		return endDate;
	}

	private void NoUserAccessMessage()
	{
		string text;
		// Any language code other than the four tested gets the last text.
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
		MessageBox.Show(text, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
	}

	private string GetStringFromInternetAddress(string address)
	{
		string originalAddress = address;
		if (!address.Contains("."))
		{
			return address;
		}
		address = address.Replace(".", " ");
		for (int i = 0; i < address.Length; i++)
		{
			if (address.Substring(i, 1) == "@")
			{
				address = address.Substring(0, i);
				break;
			}
		}
		if (string.IsNullOrEmpty(address.Trim()))
		{
			return originalAddress;
		}
		string[] words = GetWords(address, " ");
		string result = "";
		for (int i = 0; i < words.Length; i++)
		{
			if (words[i].Length > 4 && !words[i].Contains(":") && !words[i].Contains("/") && !words[i].Contains(","))
			{
				if (result != "")
				{
					result = string.Concat(result, " ");
				}
				result = string.Concat(result, words[i]);
			}
		}
		if (result == "")
		{
			return originalAddress;
		}
		return result;
	}

	/// <summary>
	/// Appends one record of three length-prefixed strings to ErrorLog.bin, retrying up to
	/// maxSaveAttempts times with a pause between tries. Returns true on the first successful write
	/// and false when every attempt fails.
	/// </summary>
	private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
	{
		FileStream fileStream = null;
		for (int attempt = 0; attempt < maxSaveAttempts; attempt++)
		{
			try
			{
				fileStream = new FileStream(string.Concat(binDirectory, "ErrorLog.bin"), FileMode.Append);
				BinaryWriter binaryWriter = new BinaryWriter(fileStream);
				binaryWriter.Write(dateTime.ToString());
				binaryWriter.Write(internalError);
				binaryWriter.Write(exceptionError);
				fileStream.Close();
				return true;
			}
			catch (Exception)
			{
				// fileStream can still be null or hold an earlier failed stream here, so closing
				// it is guarded.
				try
				{
					fileStream.Close();
				}
				catch (Exception)
				{
				}
				Thread.Sleep(timeBetweenSaveLoad);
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
	/// Sets the wait cursor; ProcessStop restores the default and should follow every ProcessStart.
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
	/// Returns how much the rounded price including VAT differs from the rounded VAT plus the
	/// rounded price excluding VAT, each formatted through ConvertToPrice and read back.
	/// </summary>
	private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
	{
		string separator = "";
		string sample = Convert.ToString(1.2);
		if (sample.Contains(","))
		{
			separator = ",";
		}
		if (sample.Contains("."))
		{
			separator = ".";
		}
		dblVat = Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", separator).Replace(".", separator));
		dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", separator).Replace(".", separator));
		double roundOff = Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", separator).Replace(".", separator)) - dblVat - dblPriceExcl;
		// A non-zero difference is pushed 0.00001 further from zero; zero stays zero.
		if (roundOff > 0.0)
		{
			roundOff += 1E-05;
		}
		else if (roundOff < 0.0)
		{
			roundOff -= 1E-05;
		}
		return roundOff;
	}

	/// <summary>
	/// Converts the text to ASCII bytes and returns false on the first byte outside the accepted
	/// set. Byte 64 is accepted only when email is true.
	/// </summary>
	private bool CheckValidInternetCharacters(string @string, bool email)
	{
		byte[] bytes = Encoding.ASCII.GetBytes(@string);
		foreach (byte character in bytes)
		{
			bool valid = character == 46
				|| (character > 64 && character < 91)
				|| (character > 96 && character < 123)
				|| (character > 47 && character < 58)
				|| character == 33
				|| (character > 34 && character < 40)
				|| character == 42 || character == 43 || character == 45 || character == 47 || character == 61 || character == 63
				|| (character == 64 && email)
				|| (character > 93 && character < 97)
				|| (character > 122 && character < 127)
				|| character == 140 || character == 142 || character == 156 || character == 158 || character == 159
				|| character >= 192;
			if (!valid)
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

	private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
	{
		// Chooses the step by magnitude, so a value of 150 steps by 10. Values of 200000 or more
		// keep their current Increment.
		if (numericUpDown.Value < 20m)
		{
			numericUpDown.Increment = 1m;
		}
		else if (numericUpDown.Value < 200m)
		{
			numericUpDown.Increment = 10m;
		}
		else if (numericUpDown.Value < 2000m)
		{
			numericUpDown.Increment = 100m;
		}
		else if (numericUpDown.Value < 20000m)
		{
			numericUpDown.Increment = 1000m;
		}
		else if (numericUpDown.Value < 200000m)
		{
			numericUpDown.Increment = 10000m;
		}
	}

	private void ValidateLabelChange(Label label)
	{
		// Marks the control as changed by setting its text colour to the shared colorChangedText.
		label.ForeColor = colorChangedText;
	}

	private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
	{
		dateTimePicker.CalendarTitleForeColor = colorChangedText;
		dateTimePicker.CalendarForeColor = colorChangedText;
	}

	/// <summary>
	/// Strips leading zeros after trimming, so "0042" gives "42" and "000" gives an empty string.
	/// </summary>
	private string RemoveInitialZeros(string @string)
	{
		@string = @string.Trim();
		int length = @string.Length;
		for (int i = 0; i < length && @string.Length > 0 && @string.Substring(0, 1) == "0"; i++)
		{
			@string = @string.Substring(1, @string.Length - 1);
		}
		return @string;
	}
}
