/*
 * Helpers for the AccountsImport form, all working on the form's shared fields: selectedLanguage,
 * autoScaleRatioX/Y, binDirectory, maxSaveAttempts, timeBetweenSaveLoad, colorChangedText and
 * strStandard_Message. One method keeps a window inside the combined screen area and scales its
 * minimum size. Others compute a weighted mod-11 check digit, pull digits out of free text and
 * clamp them to a range, round price, discount and VAT arithmetic to hundredths, and grow typed
 * arrays. The rest report OS and IP information, append to a binary error log, and check
 * characters against a fixed byte list. Each short overload only fills in defaults and passes on
 * to its fullest overload.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class AccountsImport : Form
	{

		// ***************************************************
		private void CheckFormValues(Form form, double ratioX, double ratioY)
		{
			// Compared against Screen.Primary, so the height limit comes from the primary screen
			// only.
			bool bolPrimaryScreen = true;
			int intMaxWidth, intMaxHeight, intWidth, intHeight;
			Screen[] screen = Screen.AllScreens;
			string strMargin;

			// 700 stays the height limit only when no screen reports itself as primary.
			intMaxHeight = 700;
			intMaxWidth = 0;

			// Widths of all screens are added up, as if they sat side by side, while the height is
			// taken from the primary screen alone. For example, two screens with 1920-wide working
			// areas give intMaxWidth 3840.
			for (int intScreen = 0; intScreen < screen.Length; intScreen++)
			{
				if (screen[intScreen].Primary == bolPrimaryScreen)
					intMaxHeight = screen[intScreen].WorkingArea.Height;
				intMaxWidth = screen[intScreen].WorkingArea.Width + intMaxWidth;
			}

			// The top-left corner is tested with a 3-pixel margin against the summed width and the
			// primary height. If the user answers No, the return exits the whole method, so size
			// and minimum size are left untouched as well.
			if ((intMaxWidth < form.Location.X + 3) || (intMaxHeight < form.Location.Y + 3))
			{
				if (selectedLanguage == "en")
					strMargin = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
				else if (selectedLanguage == "no")
					strMargin = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
				else if (selectedLanguage == "de")
					strMargin = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
				else if (selectedLanguage == "fi")
					strMargin = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
				else
					strMargin = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";

				if (MessageBox.Show(this, strMargin, GetMessageTitle(strMargin), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
					return;
				// Only a Yes answer reaches this line; the corner is reset to (3,3), which matches
				// the margin used in the test above.
				form.Location = new System.Drawing.Point(3, 3);
			}

			// Moves the form left so its right edge fits, but never past X = 3. Example:
			// intMaxWidth 1920, Width 800, X 1500 gives 1920 - 800 = 1120.
			if (form.Location.X + form.Width > intMaxWidth)
			{
				intWidth = intMaxWidth - form.Width;
				if (intWidth < 3)
					intWidth = 3;
				form.Location = new System.Drawing.Point(intWidth, form.Location.Y);
			}

			// The same rule on the vertical axis, against the primary screen's working height.
			if (form.Location.Y + form.Height > intMaxHeight)
			{
				intHeight = intMaxHeight - form.Height;
				if (intHeight < 3)
					intHeight = 3;
				form.Location = new System.Drawing.Point(form.Location.X, intHeight);
			}

			// VirtualScreen.Left can be negative when a screen lies left of the primary one, so
			// this only fires for positions left of every screen.
			if (form.Location.X < SystemInformation.VirtualScreen.Left)
				form.Location = new System.Drawing.Point(3, form.Location.Y);

			if (form.Location.Y < SystemInformation.VirtualScreen.Top)
				form.Location = new System.Drawing.Point(form.Location.X, 3);

			// Shrinks the form to 6 pixels less than the limit, but MinimumSize wins if it is
			// larger. Location is not changed here.
			if (form.Width > intMaxWidth)
			{
				intWidth = intMaxWidth - 6;
				if (intWidth < form.MinimumSize.Width)
					intWidth = form.MinimumSize.Width;
				form.Size = new System.Drawing.Size(new System.Drawing.Point(intWidth, form.Height));
			}

			if (form.Height > intMaxHeight)
			{
				intHeight = intMaxHeight - 6;
				if (intHeight < form.MinimumSize.Height)
					intHeight = form.MinimumSize.Height;
				form.Size = new System.Drawing.Size(new System.Drawing.Point(form.Width, intHeight));
			}

			// Runs only when one of the form-level auto-scale ratios is above 1, and only for
			// forms whose minimum and maximum differ in at least one dimension. A form fixed in
			// both dimensions keeps its size limits.
			if (autoScaleRatioX > 1 || autoScaleRatioY > 1)
			{
				if (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height)
				{
					// Only the share ratioX or ratioY of the extra scale is applied. Example:
					// autoScaleRatioX 1.5 and ratioX 0.25 give 1 + 0.5 × 0.25 = 1.125, so a
					// 400-pixel minimum width becomes 450.
					double dblAutoScaleRatioX = (autoScaleRatioX - 1) * ratioX + 1;
					double dblAutoScaleRatioY = (autoScaleRatioY - 1) * ratioY + 1;

					int intMinWidth = form.MinimumSize.Width, intMinHeight = form.MinimumSize.Height;

					if (form.MinimumSize.Width != form.MaximumSize.Width)
					{
						intMinWidth = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * dblAutoScaleRatioX);
						// The cap applies only when MaximumSize.Width is above 0, because a zero
						// maximum means the form has no maximum in that dimension.
						if (intMinWidth > form.MaximumSize.Width)
							if (form.MaximumSize.Width > 0)
								intMinWidth = form.MaximumSize.Width;
					}

					if (form.MinimumSize.Height != form.MaximumSize.Height)
					{
						intMinHeight = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * dblAutoScaleRatioY);
						if (intMinHeight > form.MaximumSize.Height)
							if (form.MaximumSize.Height > 0)
								intMinHeight = form.MaximumSize.Height;
					}

					// The minimum is raised after the position and size checks, so those checks
					// used the old minimum.
					form.MinimumSize = new System.Drawing.Size(intMinWidth, intMinHeight);
				}
			}
		}

		// ***************************************************
		private void CheckFormValues(Form form)
		{
			// Default shares: a quarter of the extra horizontal scale and half of the extra
			// vertical scale.
			CheckFormValues(form, 0.25, 0.5);
		}

		// ***************************************************
		private string GetMod11(string number)
		{
			// With no multipliers the cyclic weights 2 to 7 are used, and "X" stands for a check
			// value of 10.
			return GetMod11(number, "", "X");
		}

		// ***************************************************
		private string GetMod11(string number, string multipliers)
		{
			return GetMod11(number, multipliers, "X");
		}

		// ***************************************************
		private string GetMod11(string number, string multipliers, string charX)
		{
			// Both inputs go through OnlyKeepNumbersInString first. A number with nothing left
			// after that returns "".
			multipliers = OnlyKeepNumbersInString(multipliers);
			number = OnlyKeepNumbersInString(number);

			if (String.IsNullOrEmpty(number))
				return "";

			// The multiplier string is doubled until it covers every digit. For example, "21" with
			// five digits becomes "2121" and then "21212121". Its first character weights the
			// rightmost digit.
			if (multipliers.Length > 0)
			{
				int intPos;

				for (intPos = 0; multipliers.Length < number.Length; intPos++)
					multipliers = multipliers + multipliers;
			}

			int[] intNumber = new int[number.Length];

			for (int intPos = 0; intPos < intNumber.Length; intPos++)
				intNumber[intPos] = 0;

			// Digits are stored in reverse, so index 0 holds the last digit of the number.
			for (short intPos = 0; intPos < number.Length; intPos++)
				intNumber[intPos] = Convert.ToInt32(number.Substring(number.Length - intPos - 1, 1));

			Int32 intSum;
			short intMult = 2;
			short intCount;

			intSum = 0;
			// Default weights run 2, 3, 4, 5, 6, 7 from the rightmost digit and then start again
			// at 2. For "123" the reversed digits 3, 2, 1 give 3×2 + 2×3 + 1×4 = 16.
			if (multipliers == "")
			{
				for (intCount = 0; intCount < intNumber.Length; intCount++)
				{
					intSum = intNumber[intCount] * intMult + intSum;
					intMult = (short)(intMult + 1);
					if (intMult > 7)
						intMult = 2;
				}
			}
			else
			{
				for (intCount = 0; intCount < intNumber.Length; intCount++)
					intSum = Convert.ToInt32(multipliers.Substring(intCount, 1)) * intNumber[intCount] + intSum;
			}

			// The remainder is found as a fraction: sum/11 minus the integer quotient. A fraction
			// near zero means the sum divides evenly, and "0" is returned.
			double dblMod11 = Convert.ToDouble(intSum) / 11, dblTemp;

			dblTemp = dblMod11 - Convert.ToDouble(intSum / 11);
			if (dblTemp < 0.001 && dblTemp > -0.001)
				return "0";

			// 11 minus the remainder. For sum 16: 16/11 = 1.4545, fraction 0.4545, times 11 gives
			// 5, and 11 - 5 = 6, so "6" is returned. A remainder of 1 gives 10, which returns
			// charX instead.
			dblTemp = 11 - dblTemp * 11;
			// Convert.ToInt16 rounds to the nearest whole number, which absorbs the floating-point
			// error in the fraction.
			if (Convert.ToInt16(dblTemp) == 10)
				return charX;

			return Convert.ToInt16(dblTemp).ToString();
		}

		// ***************************************************
		private string GetIntFromString(string @string, bool allowNegative)
		{
			// With max and min both 0, no clamping is done and only the digit filtering applies.
			return GetIntFromString(@string, allowNegative, 0, 0);
		}

		// ***************************************************
		private string GetIntFromString(string @string, bool allowNegative, long max)
		{
			// A negative-allowed range is symmetric, from -max to max.
			if (allowNegative == true)
				return GetIntFromString(@string, true, max, -max);
			else
				return GetIntFromString(@string, allowNegative, max, 0);
		}

		// ***************************************************
		private string GetIntFromString(string @string)
		{
			return GetIntFromString(@string, false, 0, 0);
		}

		// ***************************************************
		private string GetIntFromString(string @string, bool allowNegative, long max, long min)
		{
			bool bolTrue = true;
			string strChar;
			long i;
			short intCount;
			string strNumber;
			bool bolNegative;

			// A minus sign is accepted when min is negative, even if allowNegative is false.
			bolNegative = (min < 0 || allowNegative);

			@string = @string.Trim();
			strNumber = "";

			// Keeps digits in order and keeps a minus only as the first character after Trim.
			// Example: " 12a-3" gives "123", and "-5" gives "-5" when negatives are allowed.
			for (intCount = 0; intCount < @string.Length; intCount++)
			{
				strChar = @string.Substring(intCount, 1);
				if (strChar == "0" || strChar == "1" || strChar == "2" || strChar == "3" || strChar == "4" || strChar == "5" || strChar == "6" || strChar == "7" || strChar == "8" || strChar == "9" || (strChar == "-" & bolNegative == bolTrue & intCount == 0))
					strNumber = strNumber + strChar;
			}

			// Clamping happens only when a range is given. Text that fails to parse, such as "" or
			// a lone "-", leaves i at 0, and the 0 is then clamped. Example with max 100: "250"
			// becomes "100".
			if (max > 0 || min < 0)
			{
				i = 0;
				try
				{
                    i = System.Convert.ToInt64(strNumber);
				}
				catch (Exception)
				{
				}
				if (i > max)
					i = max;
				else if (i < min)
					i = min;
				strNumber = i.ToString();
			}

			return strNumber;
		}

		// ***************************************************
		private string GetDoubleFromString(string @string, bool allowNegative)
		{
			// A max of 0 turns off parsing and clamping, so the filtered text is returned as it
			// is.
			return GetDoubleFromString(@string, allowNegative, 0);
		}

		// ***************************************************
		private string GetDoubleFromString(string @string)
		{
			return GetDoubleFromString(@string, false);
		}

		// ***************************************************
		private string GetDoubleFromString(string @string, bool allowNegative, double max)
		{
			bool bolTrue = true;
			string strChar;
			double dblNumber;
			short intCount;
			string strNumber;
			string strSeparator;
			bool bolDecimal = false;

			@string = @string.Trim();
			strNumber = "";

			for (intCount = 0; intCount < @string.Length; intCount++)
			{
				strChar = @string.Substring(intCount, 1);
				// A minus is kept only at index 0. Only the first comma or period is kept, so
				// "1.234,5" becomes "1.2345".
				if (strChar == "0" || strChar == "1" || strChar == "2" || strChar == "3" || strChar == "4" || strChar == "5" || strChar == "6" || strChar == "7" || strChar == "8" || strChar == "9" || (strChar == "-" && allowNegative == bolTrue && intCount == 0))
					strNumber = strNumber + strChar;
				else if ((strChar == "," || strChar == ".") && !bolDecimal)
				{
					strNumber = strNumber + strChar;
					bolDecimal = true;
				}
			}

			if (max != 0)
			{
				// Finds the current culture's decimal mark by formatting 12.34, then rewrites the
				// kept separator to match. For example, "3.5" becomes "3,5" under a comma culture,
				// so it parses as 3.5.
				strSeparator = (12.34).ToString();
				if (strSeparator.Contains(","))
					strNumber = strNumber.Replace(".", ",");
				else if (strSeparator.Contains("."))
					strNumber = strNumber.Replace(",", ".");

				// Text that cannot be parsed becomes 0. The value is then clamped to ±max, or to
				// 0..max when negatives are not allowed. The result string is formatted in the
				// current culture.
				dblNumber = 0;
				try
				{
					dblNumber = System.Convert.ToDouble(strNumber);
				}
				catch (Exception)
				{
				}
				if (dblNumber > max)
					dblNumber = max;
				if (allowNegative == bolTrue)
				{
					if (dblNumber < -max)
						dblNumber = -max;
				}
				else if (dblNumber < 0)
					dblNumber = 0;
				strNumber = dblNumber.ToString();
			}

			return strNumber;
		}

		// ***************************************************
		private bool CheckIntString(string @string)
		{
			short i;
			short s;
			bool bolResult = true;
			string strInt;

			// Up to 11 characters, the text must parse as Int64 and be above zero, so "0" returns
			// false.
			if (@string.Length < 12)
			{
				try
				{
					if (Convert.ToInt64(@string) > 0)
					{
						bolResult = true;
					}
					else
					{
						bolResult = false;
					}
				}
				catch (Exception)
				{
					return false;
				}
			}
			else
			{
				// Longer text is padded with zeros and checked in 10-character pieces, each of
				// which must parse. Example: 25 characters give s = 25/10 + 1 = 3 pieces, and the
				// padding supplies the last 5 characters. No positivity check is made on this
				// path.
				s = (short)((double)@string.Length / 10 + 1);
				@string = @string + "000000000000000000000";

				for (i = 0; i < s; i++)
				{
					strInt = @string.Substring(i * 10, 10);
					try
					{
						Convert.ToInt64(strInt);
					}
					catch (Exception)
					{
						return false;
					}
				}
			}

			return bolResult;
		}

		// ***************************************************
		private void RemoveSelectedItems(ListView listVIew)
		{
			bool bolTrue = true;
			int intCount, intMaxItem;

			// Walks backwards so that RemoveAt does not shift items that have not been visited
			// yet. intMaxItem ends as the lowest removed index.
			intMaxItem = listVIew.Items.Count - 1;

			for (intCount = listVIew.Items.Count - 1; intCount > -1; intCount--)
				if (listVIew.Items[intCount].Selected == bolTrue)
				{
					if (intCount < intMaxItem)
						intMaxItem = intCount;
					listVIew.Items.RemoveAt(intCount);
				}

			// The item that moved into the first removed slot gets selected, or the last item if
			// that slot is past the end. Example: five items with 1 and 3 selected leave three
			// items, and index 1 is selected. With nothing selected, the last item becomes
			// selected.
			if (listVIew.Items.Count >= 1)
			{
				if (intMaxItem > listVIew.Items.Count - 1)
					listVIew.Items[listVIew.Items.Count - 1].Selected = true;
				else
					listVIew.Items[intMaxItem].Selected = true;
				// Gives the list focus so the new selection is visible.
				listVIew.Select();
			}
		}

		// ***************************************************
		private string GetInformationOsVersion()
		{
			string result;
			short minor, major, build;
			int revision;

			System.OperatingSystem os = Environment.OSVersion;
			// Any platform other than the three named ones is reported as "WinCE".
			switch (os.Platform)
			{
				case PlatformID.Win32NT:
					result = "Win32NT";
					break;
				case PlatformID.Win32S:
					result = "Win32S";
					break;
				case PlatformID.Win32Windows:
					result = "Win32Windows";
					break;
				default:
					result = "WinCE";
					break;
			}

			// The version is printed as major.minor.revision.build, which is not the order
			// System.Version itself uses.
			System.Version v = os.Version;
			if (!ReferenceEquals(v, null))
			{
				build = (short) v.Build;
				major = (short) v.Major;
				minor = (short) v.Minor;
				revision = v.Revision;

				result = result + " " + major + "." + minor + "." + revision + "." + build;

				// A release label is added only for known major/minor pairs, and some of those
				// also require a specific build number. Any other version gets no label.
				if (major == 4)
				{
					switch (minor)
					{
						case 1:
							result = result + " (WinNT)";
							break;
						case 10:
							result = result + " (Windows 98)";
							break;
						case 90:
							result = result + " (Windows Me)";
							break;
					}
				}
				else if (major == 5)
				{
					switch (minor)
					{
						case 0: // OS tillhör Win2000-serien
							result = result + " (Windows 2000)";
							break;
						case 1: // OS tillhör WinXP-serien
							if (build == 2600)
								result = result + " (Windows XP)";
							break;
						case 2: // OS tillhör Win2003/WinXP64-serien
							if (build == 3790)
								result = result + " (Windows XP 64-bit)";
							break;
					}
				}
				else if(major == 6)
				{
					switch(minor)
					{
						case 0: // OS tillhör WinVista/Win2008Server-serien
							if (build == 6000)
								result = result + " (Vista / Win2008Server)";
							break;
						case 1: // OS tillhör Win7/Win2008ServerR2-serien
							if (build >= 7600)
								result = result + " (Windows 7 / Win2008Server R2)";
							break;
						case 2: // OS tillhör Win8/Win2012Server-serien
							result = result + " (Windows 8 / Win2012Server)";
							break;
						case 3: // OS tillhör Win8.1/Win2012ServerR2-serien
							result = result + " (Windows 8.1 / Win2012Server R2)";
							break;
					}
				}
				else if (major == 10)
				{
					// OS tillhör Win10-serien
					result = result + " (Windows 10)";
				}
			}
			return result;
		}

		// ***************************************************
		private string GetInformationIpAddress()
		{
			string strHostName, strAddress, strTemp;
			string[] strTempAddress;
			System.Net.IPHostEntry ipEntry;
			short intCount;

			DateTime dttErrorLogDateTime;

			// If GetHostName fails, the failure is logged through SaveErrorLogEntry and "" is
			// returned.
			strHostName = "";
			try
			{
				strHostName = System.Net.Dns.GetHostName();
			}
			catch (Exception e)
			{
				dttErrorLogDateTime = DateTime.Now;
				SaveErrorLogEntry(dttErrorLogDateTime, "Exception on System::Net::Dns::GetHostName()", e.Message);
				return "";
			}

			// This call is outside the try, so its exceptions reach the caller.
			ipEntry = System.Net.Dns.GetHostEntry(strHostName);

			for (intCount = 0; intCount < ipEntry.AddressList.Length; intCount++)
			{
				strAddress = ipEntry.AddressList[intCount].ToString();

				// Returns "" as soon as the loopback address is met, even if later entries would
				// have matched.
				if (strAddress == "127.0.0.1")
					return "";

				// Dots become spaces so that CountWords and GetWords can split the address into
				// its parts. The first entry with four parts, each under 4 characters and parsing
				// as a short below 1000, is returned.
				strTemp = strAddress.Replace(".", " ");

				if (CountWords(strTemp) == 4)
				{
					strTempAddress = new string[4];
					strTempAddress = GetWords(strTemp);

					if (strTempAddress[0].Length < 4 && strTempAddress[1].Length < 4 && strTempAddress[2].Length < 4 && strTempAddress[3].Length < 4)
					{
						try
						{
							if (Convert.ToInt16(strTempAddress[0]) < 1000 && Convert.ToInt16(strTempAddress[1]) < 1000 && Convert.ToInt16(strTempAddress[2]) < 1000 && Convert.ToInt16(strTempAddress[3]) < 1000)
								return strAddress;
						}
						catch (Exception)
						{
						}
					}
				}
			}

			return "";
		}

		// ***************************************************
		private string ProperSqlString(string text, int maxLength)
		{
            string result;

            if (ReferenceEquals(text,null))
                return("");

            // Apostrophes become acute accents and braces become parentheses. Braces would
            // otherwise be read as format items by string.Format, which the command builders in
            // this code apply to their SQL text. A null input returns "".
            result = text.Replace("'", "´");
			result = result.Replace("'", "´");
			result = result.Replace("{", "(");
			result = result.Replace("}", ")");

			if (result.Length > maxLength)
				result = result.Substring(0, maxLength);

			return result;
		}

		// ***************************************************
		private string ProperSqlString(string text)
		{
			// 999999999 acts as no length limit.
			return ProperSqlString(text, 999999999);
		}

		// ************************************************************
		private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
		{
			double calcPrice;

			// Turns a percentage into a factor; a discount of 25 gives 0.75.
			discount = (100 - discount) / 100;
            
			// When billIntervallDays is below 1, billIntervall counts months of a yearly price.
			// Otherwise the price is prorated by days out of 366. Example: price 1200, amount 1,
			// no discount, interval 3 gives 300.
			if (billIntervallDays < 1)
				calcPrice = amount * billIntervall * price * discount / 12;
			else
				calcPrice = amount * billIntervallDays * price * discount / 366;
			
			// Multiplying by 100, converting to Int64 (which rounds to the nearest, ties to even)
			// and dividing by 100 leaves two decimals.
			return (Convert.ToDouble(Convert.ToInt64(calcPrice * 100)) / 100);
		}

		// ************************************************************
		private double CalculatePriceInclVat(double price, double vat)
		{
			// Example: price 100 with vat 25 gives 125. CalculatePriceExclVat reverses this,
			// turning 125 back into 100.
			return ((vat + 100) * price / 100);
		}

		// ************************************************************
		private double CalculatePriceExclVat(double priceIncl, double vat)
		{
			return (100 / (vat + 100) * priceIncl);
		}

		// ************************************************************
		private double CalculateVat(double price, double vat)
		{
			// The VAT amount is rounded to hundredths. For example, 99.99 at 25 gives 24.9975,
			// which becomes 25.
			return Convert.ToDouble(Convert.ToInt64(price * vat / 100 * 100)) / 100;
		}

		// ************************************************************
		private double CalculateServicePrice(double price, double amount, double discount)
		{
			// Example: price 10, amount 3 and discount 10 give 10 × 3 × 0.9 = 27, rounded to
			// hundredths.
			return (Convert.ToDouble(Convert.ToInt64(price * amount * ((100 - discount) / 100) * 100)) / 100);
		}

		// ************************************************************
		private string[] IncreaseStringArray(string[] oldArray, int increase)
		{
			int i;
			int oldArrayCount = oldArray.Length;
			// The new array holds the old elements first, followed by `increase` empty strings.
			string[] newArray = new string[oldArrayCount + increase];

			for (i = 0; i < oldArrayCount; i++)
				newArray[i] = oldArray[i];
			for (i = oldArray.Length; i < newArray.Length; i++)
				newArray[i] = "";

			return newArray;
		}

		// ************************************************************
		private int[] IncreaseInt32Array(int[] oldArray, int increase)
		{
			int i;
			int oldArrayCount = oldArray.Length;
			int[] newArray = new int[oldArrayCount + increase];

			for (i = 0; i < oldArrayCount; i++)
				newArray[i] = oldArray[i];
			for (i = oldArray.Length; i < newArray.Length; i++)
				newArray[i] = 0;

			return newArray;
		}

		// ************************************************************
		private short[] IncreaseInt16Array(short[] oldArray, int increase)
		{
			int i;
			int oldArrayCount = oldArray.Length;
			short[] newArray = new short[oldArrayCount + increase];

			for (i = 0; i < oldArrayCount; i++)
				newArray[i] = oldArray[i];
			for (i = oldArray.Length; i < newArray.Length; i++)
				newArray[i] = 0;

			return newArray;
		}

		// ************************************************************
		private Int64[] IncreaseInt64Array(Int64[] oldArray, int increase)
		{
			int i;
			int oldArrayCount = oldArray.Length;
            Int64[] newArray = new Int64[oldArrayCount + increase];

			for (i = 0; i < oldArrayCount; i++)
				newArray[i] = oldArray[i];
			for (i = oldArray.Length; i < newArray.Length; i++)
				newArray[i] = 0;

			return newArray;
		}

		// ************************************************************
		private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
		{
			int i;
			int oldArrayCount = oldArray.Length;
			bool[] newArray = new bool[oldArrayCount + increase];

			for (i = 0; i < oldArrayCount; i++)
				newArray[i] = oldArray[i];
			for (i = oldArray.Length; i < newArray.Length; i++)
				newArray[i] = false;

			return newArray;
		}

		// ************************************************************
		private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
		{
			int i;
			int oldArrayCount = oldArray.Length;
			// Unlike the other Increase helpers, new date slots are filled with the current time
			// rather than the type's default.
			DateTime[] newArray = new DateTime[oldArrayCount + increase];

			for (i = 0; i < oldArrayCount; i++)
				newArray[i] = oldArray[i];
			for (i = oldArray.Length; i < newArray.Length; i++)
				newArray[i] = DateTime.Now;

			return newArray;
		}

		// ************************************************************
		private double[] IncreaseDoubleArray(double[] oldArray, int increase)
		{
			int i;
			int oldArrayCount = oldArray.Length;
			double[] newArray = new double[oldArrayCount + increase];

			for (i = 0; i < oldArrayCount; i++)
				newArray[i] = oldArray[i];
			for (i = oldArray.Length; i < newArray.Length; i++)
				newArray[i] = 0;

			return newArray;
		}

		// ************************************************************
		private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
		{
			short intCount;
			DateTime dtmLastDate, dtmCancelDate;

			// An agreement that is not cancelled gets an end date of length × 100 months after the
			// start.
			if (!canceled)
			{
				return agreementStart.AddMonths(length * 100);
			}
			else
			{
				// For a cancelled agreement, the end starts one period after the start and is
				// moved forward in whole periods while the effective cancel date lies beyond it.
				// Example: length 12, effective cancel at start + 30 months: the end goes from +12
				// to +24 to +36, then stays at +36. With length 0 the end never moves.
				dtmLastDate = agreementStart.AddMonths(length);
				dtmCancelDate = cancelDate.AddMonths(cancelTime);

				for (intCount = 0; intCount < 999; intCount++)
				{
					if (dtmCancelDate > dtmLastDate)
					{
						dtmLastDate = agreementStart.AddMonths(length * (intCount + 2));
					}
				}

				return dtmLastDate;
			}
		}

		// ************************************************************
		private void NoUserAccessMessage()
		{
			string strMessage;

			if (selectedLanguage == "en")
				strMessage = "The user has no permission.";
			else if (selectedLanguage == "no")
				strMessage = "Brukeren mangler tillatelse.";
			else if (selectedLanguage == "de")
				strMessage = "Brugeren mangler tilladelse.";
			else if (selectedLanguage == "fi")
				strMessage = "Käyttäjälle puuttuu lupa.";
			else
				strMessage = "Användaren saknar behörighet.";

			// Uses strStandard_Message as the box caption, and the text follows selectedLanguage.
			MessageBox.Show(strMessage, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		// ************************************************************
		private string GetStringFromInternetAddress(string address)
		{
			string icao;
			string[] strFragment;
			short intCount;
			string strAddress = address;

			// Text without a dot comes back unchanged.
			if (!address.Contains("."))
			{
				return address;
			}

			// Dots become spaces, and everything from the first "@" on is cut off. Words longer
			// than 4 characters that contain no ':', '/' or ',' are then joined with spaces.
			// Example: "abcdef.gh.ijklm" gives "abcdef ijklm". If no word qualifies, the original
			// text is returned.
			address = address.Replace(".", " ");
			for (intCount = 0; intCount < address.Length; intCount++)
			{
				if (address.Substring(intCount, 1) == "@")
				{
					address = address.Substring(0, intCount);
					break;
				}
			}
			if (string.IsNullOrWhiteSpace(address))
			{
				return strAddress;
			}

			strFragment = GetWords(address, " ");
			icao = "";

			for (intCount = 0; intCount < strFragment.Length; intCount++)
			{
				if (strFragment[intCount].Length > 4)
				{
					if (!strFragment[intCount].Contains(":") && !strFragment[intCount].Contains("/") && !strFragment[intCount].Contains(","))
					{
						if (icao != "")
						{
							icao = icao + " ";
						}
						icao = icao + strFragment[intCount];
					}
				}
			}
			if (icao == "")
			{
				return strAddress;
			}

			return icao;
		}

		// ************************************************************
		private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
		{
			bool bolResult = false;
			FileStream fsErrorLog = null;
			BinaryWriter bwErrorLog;

			short intCount = 0;
			// Makes up to maxSaveAttempts tries, waiting timeBetweenSaveLoad between them. A value
			// of 0 or less makes no attempt and returns false.
			while (intCount < maxSaveAttempts)
			{
				try
				{
					fsErrorLog = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);
					bwErrorLog = new BinaryWriter(fsErrorLog);

					// Each entry is three length-prefixed strings written by BinaryWriter: the
					// time as current-culture text, then the internal and exception messages. A
					// reader must take them in this order.
					bwErrorLog.Write(dateTime.ToString());
					bwErrorLog.Write(internalError);
					bwErrorLog.Write(exceptionError);

					fsErrorLog.Close();
					bolResult = true;
					break;

				}
				catch (Exception)
				{
					try
					{
						fsErrorLog.Close();
					}
					catch (Exception)
					{
					}

					System.Threading.Thread.Sleep(timeBetweenSaveLoad);
				}
				intCount = (short)(intCount + 1);
			}

			// A last Close in its own try, because fsErrorLog may still be null here or may
			// already be closed.
			try
			{
				fsErrorLog.Close();
			}
			catch (Exception)
			{
			}

			return bolResult;
		}

		// ************************************************************
		public void ProcessStart()
		{
			// ProcessStart and ProcessStop are a pair; the wait cursor stays until ProcessStop is
			// called.
			Cursor = Cursors.WaitCursor;
		}
		public void ProcessStop()
		{
			Cursor = Cursors.Default;
		}

		// ************************************************************
		private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
		{
			bool bolTrue = true;

			string separator = "";

			double rounding = 0;
			string sep = Convert.ToString(1.2);

			if (sep.Contains(",") == bolTrue)
			{
				separator = ",";
			}
			if (sep.Contains(".") == bolTrue)
			{
				separator = ".";
			}

			double dblPriceInclTemp = dblPriceIncl;
			double dblPriceExclTemp = dblPriceExcl;
			double dblVatTemp = dblVat;

			dblVat = Convert.ToDouble(ConvertToPrice(currency, dblVatTemp.ToString(), false, false).Replace(",", separator).Replace(".", separator));
			dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, dblPriceExclTemp.ToString(), false, false).Replace(",", separator).Replace(".", separator));
			// Only the price including VAT is passed true as the third ConvertToPrice argument.
			// The rounding is what remains after subtracting VAT and the net price.
			dblPriceIncl = Convert.ToDouble(ConvertToPrice(currency, dblPriceInclTemp.ToString(), bolTrue, false).Replace(",", separator).Replace(".", separator));

			rounding = dblPriceIncl - dblVat - dblPriceExcl;

			// A nonzero result is pushed 0.00001 further from zero.
			if (rounding > 0)
			{
				rounding = rounding + 0.00001;
			}
			else if (rounding < 0)
			{
				rounding = rounding - 0.00001;
			}

			return rounding;

		}

		// ************************************************************
		private bool CheckValidInternetCharacters(string @string, bool email)
		{
			bool bolTrue = true;
			byte byteChar;
			int intCount;
			int intChars;
			byte[] byteChars = System.Text.Encoding.ASCII.GetBytes(@string);


			for (intCount = 0, intChars = byteChars.Length; intCount < intChars; intCount++)
			{
				// Vissa tecken är otliåtna i strängen
				byteChar = byteChars[intCount];
				// Every byte must appear in the accepted case list. Any other value returns false
				// at once. An empty string returns true.
				switch (byteChar)
				{
					case 46:
					case 65:
					case 66:
					case 67:
					case 68:
					case 69:
					case 70:
					case 71:
					case 72:
					case 73:
					case 74:
					case 75:
					case 76:
					case 77:
					case 78:
					case 79:
					case 80:
					case 81:
					case 82:
					case 83:
					case 84:
					case 85:
					case 86:
					case 87:
					case 88:
					case 89:
					case 90:
					case 97:
					case 98:
					case 99:
					case 100:
					case 101:
					case 102:
					case 103:
					case 104:
					case 105:
					case 106:
					case 107:
					case 108:
					case 109:
					case 110:
					case 111:
					case 112:
					case 113:
					case 114:
					case 115:
					case 116:
					case 117:
					case 118:
					case 119:
					case 120:
					case 121:
					case 122:
					case 48:
					case 49:
					case 50:
					case 51:
					case 52:
					case 53:
					case 54:
					case 55:
					case 56:
					case 57:
					case 33:
					case 35:
					case 36:
					case 37:
					case 38:
					case 39:
					case 42:
					case 43:
					case 45:
					case 47:
					case 61:
					case 63:
					case 94:
					case 95:
					case 96:
					case 123:
					case 124:
					case 125:
					case 126:
					case 140:
					case 142:
					case 156:
					case 158:
					case 159:
					case 192:
					case 193:
					case 194:
					case 195:
					case 196:
					case 197:
					case 198:
					case 199:
					case 200:
					case 201:
					case 202:
					case 203:
					case 204:
					case 205:
					case 206:
					case 207:
					case 208:
					case 209:
					case 210:
					case 211:
					case 212:
					case 213:
					case 214:
					case 215:
					case 216:
					case 217:
					case 218:
					case 219:
					case 220:
					case 221:
					case 222:
					case 223:
					case 224:
					case 225:
					case 226:
					case 227:
					case 228:
					case 229:
					case 230:
					case 231:
					case 232:
					case 233:
					case 234:
					case 235:
					case 236:
					case 237:
					case 238:
					case 239:
					case 240:
					case 241:
					case 242:
					case 243:
					case 244:
					case 245:
					case 246:
					case 247:
					case 248:
					case 249:
					case 250:
					case 251:
					case 252:
					case 253:
					case 254:
					case 255:
						break;
					default:
						return false;

					// Byte 64 is accepted only when email is true.
					case 64:
						if (email == bolTrue)
						{
							break;
						}
						return false;
				}
			}

			return true;
		}

		// ************************************************************
		private bool CheckValidInternetCharacters(string @string)
		{
			// The default allows byte 64.
			return CheckValidInternetCharacters(@string, true);
		}

		// ************************************************************
		private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
		{
			int intLimit1 = 20;
			int intIncrement1 = 1;
			int intLimit2 = 200;
			int intIncrement2 = 10;
			int intLimit3 = 2000;
			int intIncrement3 = 100;
			int intLimit4 = 20000;
			int intIncrement4 = 1000;
			int intLimit5 = 200000;
			int intIncrement5 = 10000;

			// The step grows with the value: below 20 → 1, below 200 → 10, and so on up to below
			// 200000 → 10000. For example, a value of 150 steps by 10. At 200000 or more,
			// Increment is left as it was.
			if (numericUpDown.Value < intLimit1)
			{
				numericUpDown.Increment = intIncrement1;
			}
			else if (numericUpDown.Value < intLimit2)
			{
				numericUpDown.Increment = intIncrement2;
			}
			else if (numericUpDown.Value < intLimit3)
			{
				numericUpDown.Increment = intIncrement3;
			}
			else if (numericUpDown.Value < intLimit4)
			{
				numericUpDown.Increment = intIncrement4;
			}
			else if (numericUpDown.Value < intLimit5)
			{
				numericUpDown.Increment = intIncrement5;
			}
		}

		// ************************************************************
		private void ValidateLabelChange(Label label)
		{
			// Marks a changed field by colouring it with colorChangedText; the DateTimePicker
			// version colours only its calendar.
			label.ForeColor = colorChangedText;
		}

		// ************************************************************
		private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
		{
			dateTimePicker.CalendarTitleForeColor = colorChangedText;
			dateTimePicker.CalendarForeColor = colorChangedText;
		}

		// ************************************************************
		private string RemoveInitialZeros(string @string)
		{
			// Trims the text and strips every leading zero: "0012" gives "12", and "000" gives "".
			// The counter stops the stripping once it reaches the original length.
			@string = @string.Trim();
			int i = @string.Length;
			for (int intCount = 0; intCount < i; intCount++)
			{
				while (@string.Length > 0 && @string.Substring(0, 1) == "0")
				{
					@string = @string.Substring(1, @string.Length - 1);
					intCount++;
					if (intCount >= i)
					{
						break;
					}
				}
			}
			return @string;
		}
	}
}
