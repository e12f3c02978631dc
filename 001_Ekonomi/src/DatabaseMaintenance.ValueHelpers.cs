/*
 * Gives the DatabaseMaintenance form a set of helpers that keep windows on screen, compute modulus
 * 11 check digits, filter and clamp numbers typed as text, do VAT, discount and agreement price
 * arithmetic, grow arrays, and write an error log. Most methods depend only on their arguments,
 * but several read form fields: selectedLanguage picks message text, autoScaleRatioX and
 * autoScaleRatioY drive minimum size growth, and binDirectory, maxSaveAttempts and
 * timeBetweenSaveLoad control error logging. Overloads with fewer parameters only forward fixed
 * defaults to the fullest version. GetInformationIpAddress writes to the log through
 * SaveErrorLogEntry when the host name lookup fails, and the wait cursor set by ProcessStart stays
 * until ProcessStop runs.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using BarcodeLib;
using ZXing;

namespace Ekonomi
{
	public partial class DatabaseMaintenance : Form
	{
		/// <summary>
		/// Total width is the sum of every screen's working area width, so screens are treated as
		/// lying side by side; height comes from the primary screen only, and 700 is kept if no
		/// screen reports itself primary. The form is first offered a reset to (3,3) when its
		/// corner is off that area, then pulled back so its right and bottom edges fit, then shrunk
		/// to 6 pixels under the area but never below MinimumSize.
		/// </summary>
		void CheckFormValues(Form form, Double ratioX, Double ratioY)
		{
			bool boolPrimary = true;
			string strText;
			Int32 intScreenWidth, intScreenHeight, i;
			intScreenWidth = 0;
			intScreenHeight = 700;
			Screen[] screen = Screen.AllScreens;
			for (i = 0; i < screen.Length; i++)
			{
				var workingScreen = screen[i];
				if (workingScreen.Primary == boolPrimary)
				{
					intScreenHeight = workingScreen.WorkingArea.Height;
				}
				intScreenWidth = intScreenWidth + workingScreen.WorkingArea.Width;
			}
			if (intScreenWidth < form.Location.X + 3 || intScreenHeight < form.Location.Y + 3)
			{
				if (selectedLanguage == "en") { strText = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?"; }
				else if (selectedLanguage == "no") { strText = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?"; }
				else if (selectedLanguage == "de") { strText = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?"; }
				else if (selectedLanguage == "fi") { strText = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?"; }
				else { strText = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?"; }
				// Answering No leaves the form untouched and skips every later adjustment,
				// including the minimum size scaling.
				if (MessageBox.Show(this, strText, GetMessageTitle(strText), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) { return; }
				form.Location = new Point(3, 3);
			}
			// Example: area width 1920, form width 800 at X 1500 gives 1920 - 800 = 1120; if the
			// form were wider than the area the result would be negative and 3 is used instead.
			if (form.Width + form.Location.X > intScreenWidth)
			{
				Int32 intX = intScreenWidth - form.Width;
				if (intX >= 3) { form.Location = new Point(intX, form.Location.Y); } else { form.Location = new Point(3, form.Location.Y); }
			}
			if (form.Height + form.Location.Y > intScreenHeight)
			{
				Int32 intY = intScreenHeight - form.Height;
				if (intY >= 3) { form.Location = new Point(form.Location.X, intY); } else { form.Location = new Point(form.Location.X, 3); }
			}
			// SystemInformation.VirtualScreen can start left of or above zero when screens are
			// arranged that way; a corner beyond those bounds is reset to 3.
			if (form.Location.X < SystemInformation.VirtualScreen.Left) { form.Location = new Point(3, form.Location.Y); }
			if (form.Location.Y < SystemInformation.VirtualScreen.Top) { form.Location = new Point(form.Location.X, 3); }
			if (form.Width > intScreenWidth)
			{
				Int32 intWith = intScreenWidth - 6;
				if (intWith < form.MinimumSize.Width) { intWith = form.MinimumSize.Width; }
				form.Size = new Size(new Point(intWith, form.Height));
			}
			if (form.Height > intScreenHeight)
			{
				Int32 intHeight;
				intHeight = intScreenHeight - 6;
				if (intHeight < form.MinimumSize.Height) { intHeight = form.MinimumSize.Height; }
				form.Size = new Size(new Point(form.Width, intHeight));
			}
			// Growth is damped by ratioX and ratioY: with autoScaleRatioX 1.5 and ratioX 0.25 the
			// factor is (1.5 - 1) * 0.25 + 1 = 1.125, so a minimum width of 400 becomes 450.
			if (autoScaleRatioX > 1 || autoScaleRatioY > 1)
			{
				// A dimension whose minimum equals its maximum is fixed and keeps its minimum; a
				// growing dimension is capped at MaximumSize only when that maximum is positive,
				// since zero means no maximum in Windows Forms.
				if (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height)
				{
				double doubleRatioX = (autoScaleRatioX - 1) * ratioX + 1;
				double doubleRatioY = (autoScaleRatioY - 1) * ratioY + 1;
				Int32 intWidth = form.MinimumSize.Width;
				Int32 intHeight = form.MinimumSize.Height;
				if (form.MinimumSize.Width != form.MaximumSize.Width)
				{
					intWidth = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * doubleRatioX);
					if (intWidth > form.MaximumSize.Width)
					{
						if (form.MaximumSize.Width > 0) { intWidth = form.MaximumSize.Width; }
					}
				}
				if (form.MinimumSize.Height != form.MaximumSize.Height)
				{
					intHeight = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * doubleRatioY);
					if (intHeight > form.MaximumSize.Height)
					{
						if (form.MaximumSize.Height > 0) { intHeight = form.MaximumSize.Height; }
					}
				}
				form.MinimumSize = new Size(intWidth, intHeight);
				}
			}
		}

		/// <summary>
		/// Default damping lets a quarter of the horizontal and half of the vertical scale ratio
		/// flow into the minimum size.
		/// </summary>
		void CheckFormValues(Form form)
		{
			CheckFormValues(form, 0.25, 0.5);
		}

		/// <summary>
		/// Digits of number are weighted from the right; without multipliers the weights cycle 2 to
		/// 7, otherwise the multiplier digits are used left to right against the number's digits
		/// right to left. The result is 11 minus the weighted sum's remainder by 11, with remainder
		/// 0 giving "0" and remainder 1 giving charX. Example: "123" gives 3*2 + 2*3 + 1*4 = 16,
		/// remainder 5, check digit "6".
		/// </summary>
		string GetMod11(string number, string multipliers, string charX)
		{
			multipliers = OnlyKeepNumbersInString(multipliers);
			number = OnlyKeepNumbersInString(number);
			// With no digits left after filtering, the result is empty rather than a check digit.
			if (String.IsNullOrEmpty(number))
			{
			  return "";
			}
			if (multipliers.Length > 0)
			{
				// Doubling repeats the pattern until it covers every digit, so "12" for a five
				// digit number becomes "12121212"; the loop counter itself is not used.
				for (int i = 0; multipliers.Length < number.Length; i++)
				{
					multipliers = multipliers + multipliers;
				}
			}
			var numberInt32 = new Int32[number.Length];
			for (int i = 0; i < numberInt32.Length; i++)
			{
			  numberInt32[i] = 0;
			}
			for (Int16 i = 0; i < number.Length; i++)
			{
				numberInt32[i] = Convert.ToInt32(number.Substring(number.Length - i - 1, 1));
			}
			Int16 intMultiplier = 2;
			Int32 intFaktor = 0;
			if (multipliers == "")
			{
				for (Int16 i = 0; i < numberInt32.Length; i++)
				{
					intFaktor = intMultiplier * numberInt32[i] + intFaktor;
					intMultiplier = (Int16)(intMultiplier + 1);
					if (intMultiplier > 7) { intMultiplier = 2; }
				}
			}
			else
			{
				for (Int16 i = 0; i < numberInt32.Length; i++)
				{
					intFaktor = Convert.ToInt32(multipliers.Substring(i, 1)) * numberInt32[i] + intFaktor;
				}
			}
			// The remainder is recovered as a fraction: 16 / 11 is 1.4545, minus the integer
			// quotient 1 leaves 0.4545, and 11 - 0.4545 * 11 is 6. Convert.ToInt16 rounds to the
			// nearest whole number, which absorbs floating point error in that product.
			Double doubleRest = Convert.ToDouble(intFaktor) / 11;
			Double doubleResultat = doubleRest - Convert.ToDouble(intFaktor / 11);
			if (doubleResultat < 0.001 && doubleResultat > -0.001) { return "0"; }
			doubleResultat = 11 - doubleResultat * 11;
			if (Convert.ToInt16(doubleResultat) == 10) { return charX; }
			return Convert.ToInt16(doubleResultat).ToString();
		}

		string GetMod11(string number, string multipliers)
		{
			return GetMod11(number, multipliers, "X");
		}

		string GetMod11(string number)
		{
			return GetMod11(number, "", "X");
		}

		/// <summary>
		/// Only digits survive, plus a minus sign when it is the first character after trimming and
		/// negatives are allowed through allowNegative or a negative min; a later minus is dropped,
		/// so "1-2" becomes "12".
		/// </summary>
		string GetIntFromString(string @string, bool allowNegative, long max, long min)
		{
			bool boolPositive = true;
			string strTegn;
			Int16 intPos;
			string strInt = "";
			bool boolNegativeAvalible;
			if (min < 0 || allowNegative) { boolNegativeAvalible = true; } else { boolNegativeAvalible = false; }
			@string = @string.Trim();
			intPos = 0;
			while (intPos < @string.Length)
			{
				strTegn = @string.Substring(intPos, 1);
				if (strTegn == "0" || strTegn == "1" || strTegn == "2" || strTegn == "3" || strTegn == "4" || strTegn == "5" || strTegn == "6" || strTegn == "7" || strTegn == "8" || strTegn == "9" || (strTegn == "-" && boolNegativeAvalible == boolPositive && intPos == 0)) { strInt = strInt + strTegn; }
				intPos = (Int16)(intPos + 1);
			}
			// Clamping runs only when a range was given; otherwise the filtered text is returned
			// as is, which may be empty. Text that cannot be parsed, such as "" or "-" alone or a
			// value beyond Int64, becomes 0 before clamping. Example: " 12a3 " with max 100
			// filters to "123" and is clamped to "100".
			if (max > 0 || min < 0)
			{
				Int64 intInt = 0;
				try { intInt = Convert.ToInt64(strInt); }
				catch (Exception) { }
				if (intInt > max) { intInt = max; }
				else if (intInt < min) { intInt = min; }
				strInt = intInt.ToString();
			}
			return strInt;
		}

		/// <summary>
		/// Allowing negatives makes the range symmetric, -max to max; otherwise it is 0 to max.
		/// With max 0 neither range triggers parsing in the four-argument version, so the two
		/// shorter overloads only filter characters.
		/// </summary>
		string GetIntFromString(string @string, bool allowNegative, long max)
		{
			bool boolPositive = true;
			if (allowNegative == boolPositive) { return GetIntFromString(@string, true, max, -max); } else { return GetIntFromString(@string, allowNegative, max, 0); }
		}

		string GetIntFromString(string @string, bool allowNegative)
		{
			return GetIntFromString(@string, allowNegative, 0);
		}

		string GetIntFromString(string @string)
		{
			return GetIntFromString(@string, false, 0);
		}

		/// <summary>
		/// Keeps digits, a leading minus when allowNegative is true, and only the first comma or
		/// period, so "1.234,5" filters to "1.2345". When max is nonzero the value is parsed and
		/// clamped to max above and to -max or 0 below; when max is 0 the filtered text is returned
		/// with its original separator.
		/// </summary>
		string GetDoubleFromString(string @string, bool allowNegative, double max)
		{
			bool boolPositive = true;
			@string = @string.Trim();
			string strTegn;
			string strDouble = "";
			Double doubleResultat;
			Int16 intPos;
			Double minNeg;
			var doubleKomma = 12.34;
			string strKomma;
			bool boolKomma = false;
			intPos = 0;
			while (intPos < @string.Length)
			{
				strTegn = @string.Substring(intPos, 1);
				if (strTegn == "0" || strTegn == "1" || strTegn == "2" || strTegn == "3" || strTegn == "4" || strTegn == "5" || strTegn == "6" || strTegn == "7" || strTegn == "8" || strTegn == "9" || (strTegn == "-" && allowNegative == boolPositive && intPos == 0) || ((strTegn == "," || strTegn == ".") && boolKomma == false))
				{
					strDouble = strDouble + strTegn;
					if (strTegn == "," || strTegn == ".") { boolKomma = true; }
				}
			  intPos = (Int16)(intPos + 1);
			}
			if (max != 0)
			{
				strKomma = doubleKomma.ToString();
				if (strKomma.Contains(",")) { strDouble = strDouble.Replace(".", ","); }
				else if (strKomma.Contains(".")) { strDouble = strDouble.Replace(",", "."); }
				doubleResultat = 0;
				try { doubleResultat = Convert.ToDouble(strDouble); }
				catch (Exception) { }
				if (doubleResultat > max) { doubleResultat = max; }
				if (allowNegative == boolPositive)
				{
					minNeg = -max;
					if (doubleResultat < minNeg) { doubleResultat = minNeg; }
				}
				else if (allowNegative == false && doubleResultat < 0) { doubleResultat = 0; }
				strDouble = doubleResultat.ToString();
			}
			return strDouble;
		}

		string GetDoubleFromString(string @string, bool allowNegative)
		{
			return GetDoubleFromString(@string, allowNegative, 0);
		}

		string GetDoubleFromString(string @string)
		{
			return GetDoubleFromString(@string, false);
		}

		/// <summary>
		/// Strings shorter than 12 characters must parse as a positive Int64. Longer strings are
		/// checked in 10 character chunks that must each parse on their own, so overall length is
		/// not limited by the Int64 range.
		/// </summary>
		bool CheckIntString(string @string)
		{
			Int16 intNum1;
			Int16 intAntallCheck;
			bool bool1;
			string strCheckString;
			if (@string.Length < 12)
			{
				try { if (Convert.ToInt64(@string) > 0) { return true; } else { return false; } }
				catch (Exception) { return false; }
			}
			// Example: 25 characters give 25 / 10 + 1 = 3 chunks ending at index 30; the appended
			// zeros pad the last chunk so Substring never runs past the end.
			intAntallCheck = (Int16)(@string.Length / 10 + 1);
			@string = @string + "000000000000000000000";
			for (intNum1 = 0; intNum1 < intAntallCheck; intNum1++)
			{
				strCheckString = @string.Substring((intNum1) * 10, 10);
				try { Convert.ToInt64(strCheckString); }
				catch (Exception) { bool1 = false; return bool1; }
			}
			return true;
		}

		/// <summary>
		/// Walking from the last index down means each RemoveAt shifts only items already visited.
		/// </summary>
		void RemoveSelectedItems(ListView listView)
		{
			bool boolTrue = true;
			Int32 intCount, i;
			int applyCount = listView.Items.Count - 1;
			intCount = listView.Items.Count - 1;
			// applyCount ends at the lowest removed index, whose slot now holds the item that
			// followed the removed block; with nothing selected it stays at the last index, so the
			// last item becomes selected.
			if (intCount > -1) { for (i = intCount; i > -1; i--) { if (listView.Items[i].Selected == boolTrue) { { applyCount = (i >= applyCount) ? applyCount : i; } listView.Items.RemoveAt(i); } } }
			if (listView.Items.Count >= 1)
			{
				// When the removed items were at the end, that index lies past the list and the
				// new last item is selected instead; an emptied list gets no selection.
				if (listView.Items.Count - 1 < applyCount) { listView.Items[listView.Items.Count - 1].Selected = true; }
				else { listView.Items[applyCount].Selected = true; }
				listView.Select();
			}
		}

		/// <summary>
		/// Builds the platform name, then major.minor.revision.build, then a Windows name for known
		/// major and minor pairs; any platform not listed is reported as "WinCE". Some pairs also
		/// require a specific build number before a name is added, and unmatched pairs keep only
		/// the numbers.
		/// </summary>
		string GetInformationOsVersion()
		{
			string strOS;
			Int16 intMajor, intMinor, intBuild;
			int intRevision;
			var osInfo = Environment.OSVersion;
			switch (osInfo.Platform)
			{
				case PlatformID.Win32NT:
					strOS = "Win32NT";
					break;
				case PlatformID.Win32S:
					strOS = "Win32S";
					break;
				case PlatformID.Win32Windows:
					strOS = "Win32Windows";
					break;
				default:
					strOS = "WinCE";
					break;
			}
			var ver = osInfo.Version;
			if (ver != null)
			{
				intBuild = (Int16)ver.Build;
				intMajor = (Int16)ver.Major;
				intMinor = (Int16)ver.Minor;
				intRevision = ver.Revision;
				strOS = strOS + " " + intMajor + "." + intMinor + "." + intRevision + "." + intBuild;
				if (intMajor == 4)
				{
					if (intMinor == 1) { strOS = strOS + " (WinNT)"; }
					else if (intMinor == 10) { strOS = strOS + " (Windows 98)"; }
					else if (intMinor == 90) { strOS = strOS + " (Windows Me)"; }
				}
				else if (intMajor == 5)
				{
					if (intMinor == 0) { strOS = strOS + " (Windows 2000)"; }
					else if (intMinor == 1) { if (intBuild == 2600) { strOS = strOS + " (Windows XP)"; } }
					else if (intMinor == 2) { if (intBuild == 3790) { strOS = strOS + " (Windows XP 64-bit)"; } }
				}
				else if (intMajor == 6)
				{
					if (intMinor == 0) { if (intBuild == 6000) { strOS = strOS + " (Vista / Win2008Server)"; } }
					else if (intMinor == 1) { if (intBuild >= 7600) { strOS = strOS + " (Windows 7 / Win2008Server R2)"; } }
					else if (intMinor == 2) { strOS = strOS + " (Windows 8 / Win2012Server)"; }
					else if (intMinor == 3) { strOS = strOS + " (Windows 8.1 / Win2012Server R2)"; }
				}
				else if (intMajor == 10) { strOS = strOS + " (Windows 10)"; }
			}
			return strOS;
		}

		/// <summary>
		/// Returns the first resolved address that splits on periods into four numeric parts of at
		/// most three characters each, which excludes IPv6 text because it uses colons. A failed
		/// host name lookup is logged and gives "".
		/// </summary>
		string GetInformationIpAddress()
		{
			String[] strParts;
			string strName;
			try
			{
				strName = Dns.GetHostName();
			}
			catch (Exception error) { var dateTime = DateTime.Now; SaveErrorLogEntry(dateTime, "Exception on System::Net::Dns::GetHostName()", error.Message); return ""; }
			var ips = Dns.GetHostEntry(strName);
			Int16 i;
			for (i = 0; i < ips.AddressList.Length; i++)
			{
				string ip = ips.AddressList[i].ToString();
				// Meeting the loopback address ends the search with "" even when later addresses
				// would qualify.
				if (ip == "127.0.0.1") { return ""; }
				string strIP = ip.Replace(".", " ");
				if (CountWords(strIP) == 4)
				{
					strParts = new string[4];
					strParts = GetWords(strIP);
					if (strParts[0].Length < 4 && strParts[1].Length < 4 && strParts[2].Length < 4 && strParts[3].Length < 4)
					{
						// A part that is not a number throws inside Convert.ToInt16, and the catch
						// moves on to the next address.
						try { if (Convert.ToInt16(strParts[0]) < 1000 && Convert.ToInt16(strParts[1]) < 1000 && Convert.ToInt16(strParts[2]) < 1000 && Convert.ToInt16(strParts[3]) < 1000) { return ip; } }
						catch (Exception) { }
					}
				}
			}
			return "";
		}

		/// <summary>
		/// Apostrophes become acute accents and braces become parentheses before truncation to
		/// maxLength characters; null gives an empty string.
		/// </summary>
		string ProperSqlString(string text, Int32 maxLength)
		{
			if (text == null) { return ""; }
			text = text.Replace("'", "´");
			text = text.Replace("'", "´");
			text = text.Replace("{", "(");
			text = text.Replace("}", ")");
			if (text.Length > maxLength) { text = text.Substring(0, maxLength); }
			return (text);
		}

		string ProperSqlString(string text)
		{
			// The default length is large enough that no realistic text is shortened.
			return ProperSqlString(text, 999999999);
		}

		/// <summary>
		/// discount is a percentage turned into a factor, so 10 becomes 0.9. With billIntervallDays
		/// below 1, price is treated as yearly and billIntervall as months: price 1200, amount 1,
		/// 10 percent off and 3 months gives 3 * 1200 * 0.9 / 12 = 270. Otherwise days are divided
		/// by 366. The result is rounded to cents through Convert.ToInt64, which rounds halves to
		/// even.
		/// </summary>
		double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
		{
			discount = (100 - discount) / 100;
			double doubleResultat;
			if (billIntervallDays < 1) { doubleResultat = amount * billIntervall * price * discount / 12; }
			else { doubleResultat = amount * billIntervallDays * price * discount / 366; }
			return (Convert.ToDouble(Convert.ToInt64(doubleResultat * 100))) / 100;
		}

		double CalculatePriceInclVat(double price, double vat)
		{
			// Example: 100 at 25 percent VAT gives 125; no rounding is applied.
			return ((vat + 100) * price) / 100;
		}

		double CalculatePriceExclVat(double priceIncl, double vat)
		{
			// Reverses CalculatePriceInclVat: 125 at 25 percent gives 100, unrounded.
			return (100 / (vat + 100) * priceIncl);
		}

		double CalculateVat(double price, double vat)
		{
			// VAT amount rounded to cents: 19.99 at 25 percent is 4.9975, and 499.75 cents rounds
			// to 500, giving 5.
			return (Convert.ToDouble(Convert.ToInt64(((price * vat) / 100 * 100)))) / 100;
		}

		double CalculateServicePrice(double price, double amount, double discount)
		{
			// Line total after a percentage discount, rounded to cents; a half cent rounds to
			// even, so 12.5 cents becomes 12.
			return (Convert.ToDouble(Convert.ToInt64(price * amount * ((100 - discount) / 100) * 100)) / 100);
		}

		/// <summary>
		/// Copies into a new array longer by increase and fills the new slots with empty strings,
		/// so callers must keep the returned array; the Int32, Int16, Int64, bool and double
		/// versions below work the same way with 0 or false.
		/// </summary>
		string[] IncreaseStringArray(string[] oldArray, Int32 increase)
		{
			Int32 i;
			Int32 intOrg = oldArray.Length;
			var newArray = new string[intOrg + increase];
			for (i = 0; i < oldArray.Length; i++)
			{
				newArray[i] = oldArray[i];
			}
			for (i = oldArray.Length; i < newArray.Length; i++)
			{
				newArray[i] = "";
			}
			return (newArray);
		}

		Int32[] IncreaseInt32Array(Int32[] oldArray, Int32 increase)
		{
			Int32 i;
			Int32 intOrg = oldArray.Length;
			var newArray = new Int32[intOrg + increase];
			for (i = 0; i < oldArray.Length; i++)
			{
				newArray[i] = oldArray[i];
			}
			for (i = oldArray.Length; i < newArray.Length; i++)
			{
				newArray[i] = 0;
			}
			return (newArray);
		}

		Int16[] IncreaseInt16Array(Int16[] oldArray, int increase)
		{
			int i;
			Int32 intOrg = oldArray.Length;
			var newArray = new Int16[intOrg + increase];
			for (i = 0; i < oldArray.Length; i++)
			{
				newArray[i] = oldArray[i];
			}
			for (i = oldArray.Length; i < newArray.Length; i++)
			{
				newArray[i] = 0;
			}
			return (newArray);
		}

		Int64[] IncreaseInt64Array(Int64[] oldArray, Int32 increase)
		{
			Int32 i;
			Int32 intOrg = oldArray.Length;
			var newArray = new Int64[intOrg + increase];
			for (i = 0; i < oldArray.Length; i++)
			{
				newArray[i] = oldArray[i];
			}
			for (i = oldArray.Length; i < newArray.Length; i++)
			{
				newArray[i] = 0;
			}
			return (newArray);
		}

		bool[] IncreaseBooleanArray(bool[] oldArray, Int32 increase)
		{
			Int32 i;
			Int32 intOrg = oldArray.Length;
			var newArray = new bool[intOrg + increase];
			for (i = 0; i < oldArray.Length; i++)
			{
				newArray[i] = oldArray[i];
			}
			for (i = oldArray.Length; i < newArray.Length; i++)
			{
				newArray[i] = false;
			}
			return (newArray);
		}

		DateTime[] IncreaseDateArray(DateTime[] oldArray, Int32 increase)
		{
			Int32 i;
			Int32 intOrg = oldArray.Length;
			var newArray = new DateTime[intOrg + increase];
			for (i = 0; i < oldArray.Length; i++)
			{
				newArray[i] = oldArray[i];
			}
			for (i = oldArray.Length; i < newArray.Length; i++)
			{
				// Each new slot reads the clock separately, so slots filled in one call can differ
				// slightly.
				var dateNow = DateTime.Now;
				newArray[i] = dateNow;
			}
			return (newArray);
		}

		double[] IncreaseDoubleArray(double[] oldArray, Int32 increase)
		{
			Int32 i;
			Int32 intOrg = oldArray.Length;
			var newArray = new double[intOrg + increase];
			for (i = 0; i < oldArray.Length; i++)
			{
				newArray[i] = oldArray[i];
			}
			for (i = oldArray.Length; i < newArray.Length; i++) { newArray[i] = 0; }
			return (newArray);
		}

		/// <summary>
		/// Without cancellation the end lies length * 100 months after the start. After
		/// cancellation the billing end is cancelDate plus cancelTime months, and the end moves
		/// forward in whole periods of length months until it is no earlier than that, at most to
		/// 1000 periods. Example: length 12, canceled 30 months after start with cancelTime 3 bills
		/// to month 33, and the end moves from 12 to 24 to 36 months.
		/// </summary>
		DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
		{
			if (canceled == false) { return agreementStart.AddMonths(length*100); }
			Int16 i;
			var agreementEnd = agreementStart.AddMonths(length);
			var billTime = cancelDate.AddMonths(cancelTime);
			for (i = 0; i < 999; i++)
			{
				if (billTime > agreementEnd) { agreementEnd = agreementStart.AddMonths(length * (i + 2)); }
			}
			return agreementEnd;
		}

		void NoUserAccessMessage()
		{
			string strText;
			// Any language code other than the four listed falls through to the last text; the
			// caption comes from strStandard_Message.
			if (selectedLanguage == "en") { strText = "The user has no permission."; }
			else if (selectedLanguage == "no") { strText = "Brukeren mangler tillatelse."; }
			else if (selectedLanguage == "de") { strText = "Brugeren mangler tilladelse."; }
			else if (selectedLanguage == "fi") { strText = "Käyttäjälle puuttuu lupa."; }
			else { strText = "Användaren saknar behörighet."; }
			MessageBox.Show(strText, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		/// <summary>
		/// Returns the input unchanged when it has no period. Otherwise periods become spaces,
		/// everything from the first "@" on is dropped, and the words longer than four characters
		/// without ":", "/" or "," are joined with spaces, so "abc.defgh.ij" gives "defgh". If
		/// nothing is left, the original text is returned.
		/// </summary>
		string GetStringFromInternetAddress(string address)
		{
			string strHit;
			Int32 intPos;
			string[] strName;
			Int32 i;
			string strReservBeforeRemoval = address;
			if (!address.Contains(".")) { return address; }
			address = address.Replace(".", " ");
			// Truncating at the first "@" shortens the string, so the loop ends there.
			for (i = 0; i < address.Length; i++) { if (address.Substring(i, 1) == "@") { address = address.Substring(0, i); } } 
			if (string.IsNullOrEmpty(address.Trim())) { return strReservBeforeRemoval; }
			strName = GetWords(address, " ");
			strHit = "";
			for (intPos = 0; intPos < strName.Length; intPos++)
			{
				if (strName[intPos].Length > 4 && !strName[intPos].Contains(":") && !strName[intPos].Contains("/") && !strName[intPos].Contains(","))
				{
					if (strHit != "") { strHit = strHit + " "; }
					strHit = strHit + strName[intPos];
				}
			}
			if (strHit == "") { return strReservBeforeRemoval; }
			return strHit;
		}

		/// <summary>
		/// Appends the time, internal message and exception message as three length-prefixed
		/// BinaryWriter strings to ErrorLog.bin in binDirectory. A failed attempt, for example
		/// while another process holds the file, closes whatever was opened, waits
		/// timeBetweenSaveLoad and retries, up to maxSaveAttempts attempts in all; true means one
		/// attempt succeeded.
		/// </summary>
		bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
		{
			Int32 i = 0;
			FileStream objFileStream = null;
			while (i < maxSaveAttempts)
			{
				try
				{
					objFileStream = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);
					var writer = new BinaryWriter(objFileStream);
					writer.Write(dateTime.ToString());
					writer.Write(internalError);
					writer.Write(exceptionError);
					objFileStream.Close();
					return true;
				}
				catch (Exception)
				{
					// objFileStream is still null when the FileStream constructor itself failed,
					// and the exception Close then raises is swallowed.
					try { objFileStream.Close(); }
						catch (Exception) { }
					Thread.Sleep(timeBetweenSaveLoad);
				}
				i++;
			}
			try { objFileStream.Close(); }
				catch (Exception) { }
			return false;
		}

		public void ProcessStart()
		{
			Cursor = Cursors.WaitCursor;
		}

		public void ProcessStop()
		{
			Cursor = Cursors.Default;
		}

		/// <summary>
		/// The price including VAT, the VAT and the price excluding VAT are each passed through
		/// ConvertToPrice, switched to the current culture's decimal separator and parsed back; the
		/// round-off is what the converted including price has beyond the other two. A nonzero
		/// result is pushed 0.00001 further from zero, and zero is returned unchanged.
		/// </summary>
		double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
		{
			bool boolTrue = true;
			string strDecimal = "";
			Double doubleRoundOf;
			// Formatting 1.2 reveals whether the current culture writes decimals with a comma or a
			// period.
			string round = Convert.ToString(1.2);
			if (round.Contains(",") == boolTrue) { strDecimal = ","; }
			if (round.Contains(".") == boolTrue) { strDecimal = "."; }
			dblVat = Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", strDecimal).Replace(".", strDecimal));
			dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", strDecimal).Replace(".", strDecimal));
			doubleRoundOf = Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", strDecimal).Replace(".", strDecimal)) - dblVat - dblPriceExcl;
			if (doubleRoundOf > 0) { doubleRoundOf = doubleRoundOf + 0.00001; }
			else if (doubleRoundOf < 0) { doubleRoundOf = doubleRoundOf - 0.00001; }
			return doubleRoundOf;
		}

		/// <summary>
		/// Returns false at the first character outside the allowed set: periods always pass,
		/// letters and digits pass, "@" passes only when email is true, and the other accepted
		/// codes are listed below the test. Spaces and any other characters fail, and an empty
		/// string gives true.
		/// </summary>
		bool CheckValidInternetCharacters(string @string, bool email)
		{
			bool boolEmail = true;
			byte ASCIIValues;
			Int32 intLength;
			Int32 i;

			// Compare the characters of a string to the ASCII value of the Latin alphabet's lower and upper case alphabets:
			byte[] array = Encoding.ASCII.GetBytes(@string);
			for (i = 0, intLength = array.Length; i < intLength; i++)
			{
				ASCIIValues = array[i];
				if (ASCIIValues != 46) { if (!((ASCIIValues > 64 && ASCIIValues < 91) || (ASCIIValues > 96 && ASCIIValues < 123) || (ASCIIValues > 47 && ASCIIValues < 58) || (ASCIIValues == 33) || (ASCIIValues > 34 && ASCIIValues < 40) || ASCIIValues == 42 || ASCIIValues == 43 || ASCIIValues == 45 || ASCIIValues == 47 || ASCIIValues == 61 || ASCIIValues == 63 || (ASCIIValues == 64 && email == boolEmail) || (ASCIIValues > 93 && ASCIIValues < 97) || (ASCIIValues > 122 && ASCIIValues < 127) || ASCIIValues == 140 || ASCIIValues == 142 || ASCIIValues == 156 || ASCIIValues == 158 || ASCIIValues == 159 || ASCIIValues >= 192)) { return false; } }
				// 46 = .
				// 47 = /
				// 33 = !
				// 63 = ?
				// 35 = #
				// 37 = %
				// 38 = &
				// 39 = '
				// 42 = *
				// 43 = +
				// 61 = =
				// 45 = -
				// 64 = @ if email = true
				// 140 = ?
				// 142 = ?
				// 156 = ?
				// 158 = ?
				// 159 = ?
				// ASCIIValue is 192 or over
			}
			return true;
		}

		bool CheckValidInternetCharacters(string @string)
		{
			return CheckValidInternetCharacters(@string, true);
		}

		/// <summary>
		/// Step size follows the current value's order of magnitude: below 20 it is 1, below 200 it
		/// is 10, and so on up to 10000 below 200000; from 200000 on the increment is left as it
		/// was. Example: a value of 150 gets steps of 10.
		/// </summary>
		void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
		{
			Int32 intValue = 20;
			Int32 intValue1 = 1;
			Int32 intValue2 = 200;
			Int32 intValue3 = 10;
			Int32 intValue4 = 2000;
			Int32 intValue5 = 100;
			Int32 intValue6 = 20000;
			Int32 intValue7 = 1000;
			Int32 intValue8 = 200000;
			Int32 intValue9 = 10000;
			if (numericUpDown.Value < intValue) { numericUpDown.Increment = intValue1; }
			else if (numericUpDown.Value < intValue2) { numericUpDown.Increment = intValue3; }
			else if (numericUpDown.Value < intValue4) { numericUpDown.Increment = intValue5; }
			else if (numericUpDown.Value < intValue6) { numericUpDown.Increment = intValue7; }
			else if (numericUpDown.Value < intValue8) { numericUpDown.Increment = intValue9; }
		}

		/// <summary>
		/// Marks a label as edited by giving it colorChangedText; nothing here sets it back.
		/// </summary>
		void ValidateLabelChange(Label label)
		{
			label.ForeColor = colorChangedText;
		}
		/// <summary>
		/// Colours the calendar title and calendar text with colorChangedText to mark the picker as
		/// edited.
		/// </summary>
		void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
		{
			dateTimePicker.CalendarTitleForeColor = colorChangedText;
			dateTimePicker.CalendarForeColor = colorChangedText;
		}

		/// <summary>
		/// Trims, then strips leading zeros one at a time; a string of only zeros becomes empty,
		/// and "0.5" becomes ".5".
		/// </summary>
		string RemoveInitialZeros(string @string)
		{
			Int32 i;
			Int32 intLength;
			@string = @string.Trim();
			intLength = @string.Length;
			for (i = 0; i < intLength; i++) { if (@string.Length > 0 && @string.Substring(0, 1) == "0") { @string = @string.Substring(1, @string.Length - 1); } else { break; } }
			return (@string);
		}

	}
}
