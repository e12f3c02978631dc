/*
 * Helpers for the LoggedInUsers form. They keep a window on the desktop and scale its minimum
 * size, clean typed numbers and text, compute a modulus-11 check digit, do price and VAT
 * arithmetic and grow fixed-length arrays, plus small UI and environment utilities. Many methods
 * only read their arguments and return a new value. Others read form fields such as
 * selectedLanguage, autoScaleRatioX/Y, binDirectory, maxSaveAttempts, timeBetweenSaveLoad and
 * colorChangedText. Several overloads only forward default arguments to a fuller version.
 * GetInformationIpAddress reports failures through SaveErrorLogEntry.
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
	public partial class LoggedInUsers : Form
	{
		/// <summary>
		/// Pulls a form back onto the desktop, shrinks it to fit, then enlarges its MinimumSize by
		/// part of the auto-scale ratio. The desktop is treated as one horizontal strip: X uses the
		/// summed working-area widths of every screen, Y uses the primary screen's working height,
		/// or 700 if no screen reports itself primary. ratioX and ratioY set how much of the ratio
		/// above 1 is applied.
		/// </summary>
		private void CheckFormValues(System.Windows.Forms.Form form, double ratioX, double ratioY)
		{

			int screenMaxX = 0;
			int screenMaxY = 700;

			foreach (Screen screen in Screen.AllScreens)
			{
				if (screen.Primary == true)
				{
					screenMaxY = screen.WorkingArea.Height;
				}
				screenMaxX += screen.WorkingArea.Width;
			}

			// A form whose top-left corner lies within 3 pixels of the right or bottom limit, or
			// beyond it, is offered a reset to (3,3). Answering No returns at once and skips every
			// later adjustment, including the minimum-size scaling.
			if (screenMaxX < form.Location.X + 3 || screenMaxY < form.Location.Y + 3)
			{
				string message;
				if (selectedLanguage == "en")
				{
					message = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
				}
				else if (selectedLanguage == "no")
				{
					message = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
				}
				else if (selectedLanguage == "de")
				{
					message = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
				}
				else if (selectedLanguage == "fi")
				{
					message = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
				}
				else
				{
					message = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
				}

				if (MessageBox.Show(this, message, GetMessageTitle(message), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				{
					return;
				}
				form.Location = new Point(3, 3);
			}

			// Moves the form left so its right edge fits, but never left of X=3. A form wider than
			// the whole strip therefore still overhangs here and is narrowed further down.
			if (form.Location.X + form.Width > screenMaxX)
			{
				int screenX = screenMaxX - form.Width;
				screenX = ((screenX < 3) ? 3 : screenX);
				form.Location = new Point(screenX, form.Location.Y);
			}

			if (form.Location.Y + form.Height > screenMaxY)
			{
				int screenY = screenMaxY - form.Height;
				screenY = ((screenY < 3) ? 3 : screenY);
				form.Location = new Point(form.Location.X, screenY);
			}

			// Left and top are compared with the virtual screen origin, which can be negative with
			// several monitors; anything beyond it snaps to 3.
			if (form.Location.X < SystemInformation.VirtualScreen.Left)
			{
				form.Location = new Point(3, form.Location.Y);
			}

			if (form.Location.Y < SystemInformation.VirtualScreen.Top)
			{
				form.Location = new Point(form.Location.X, 3);
			}

			// Width and height are cut to the desktop size minus 6, a 3-pixel margin on each side,
			// but never below MinimumSize, so a large minimum can still exceed the desktop.
			if (form.Width > screenMaxX)
			{
				int changedWidth = screenMaxX - 6;
				if (changedWidth < form.MinimumSize.Width)
				{
					changedWidth = form.MinimumSize.Width;
				}
				form.Size = new Size(new Point(changedWidth, form.Height));
			}

			if (form.Height > screenMaxY)
			{
				int changedHeight = screenMaxY - 6;
				if (changedHeight < form.MinimumSize.Height)
				{
					changedHeight = form.MinimumSize.Height;
				}
				form.Size = new Size(new Point(form.Width, changedHeight));
			}

			// Scaling needs at least one auto-scale ratio above 1, and forms fixed in size on both
			// axes (minimum equal to maximum) are left untouched.
			if (autoScaleRatioX <= 1.0 && autoScaleRatioY <= 1.0)
			{
				return;
			}
			if (form.MinimumSize.Width == form.MaximumSize.Width && form.MinimumSize.Height == form.MaximumSize.Height)
			{
				return;
			}
			// Only the excess over 1 is scaled. Example: MinimumSize 400x300, autoScaleRatioX 2,
			// autoScaleRatioY 1.2 and the default ratios 0.25/0.5 give factors 1.25 and 1.1, so
			// the new minimum is 500x330, unless a smaller positive MaximumSize caps it.
			double newRatioX = (autoScaleRatioX - 1.0) * ratioX + 1.0;
			double newRatioY = (autoScaleRatioY - 1.0) * ratioY + 1.0;
			int newWidth = form.MinimumSize.Width;
			int newHeight = form.MinimumSize.Height;
			// An axis whose minimum equals its maximum keeps its value. A MaximumSize of 0 on an
			// axis means the scaled value is not capped.
			if (form.MinimumSize.Width != form.MaximumSize.Width)
			{
				newWidth = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * newRatioX);
				if (newWidth > form.MaximumSize.Width && form.MaximumSize.Width > 0)
				{
					newWidth = form.MaximumSize.Width;
				}
			}
			if (form.MinimumSize.Height != form.MaximumSize.Height)
			{
				newHeight = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * newRatioY);
				if (newHeight > form.MaximumSize.Height && form.MaximumSize.Height > 0)
				{
					newHeight = form.MaximumSize.Height;
				}
			}
			form.MinimumSize = new Size(newWidth, newHeight);
		}

		private void CheckFormValues(System.Windows.Forms.Form form)
		{
			// The default applies a quarter of the horizontal and half of the vertical auto-scale
			// excess.
			CheckFormValues(form, 0.25, 0.5);
		}

		/// <summary>
		/// Computes a modulus-11 check digit from the digits of number. With no multiplier string,
		/// the weights cycle 2,3,4,5,6,7,2,… starting at the rightmost digit. Otherwise the i-th
		/// digit from the right is weighted by the i-th multiplier character. The result is 11
		/// minus the weighted sum mod 11: "0" when the remainder is 0, and charX when the result
		/// would be 10. Returns an empty string if number has no digits.
		/// </summary>
		private string GetMod11(string number, string multipliers, string charX)
		{
			multipliers = OnlyKeepNumbersInString(multipliers);
			number = OnlyKeepNumbersInString(number);
			if (string.IsNullOrEmpty(number))
			{
				return "";
			}
			// A multiplier string is repeated until it covers every digit.
			if (multipliers.Length > 0)
			{
				// Doubling may overshoot the needed length; only the first number.Length
				// characters are read later.
				while (multipliers.Length < number.Length)
				{
					multipliers += multipliers;
				}
			}
			int[] numArray = new int[number.Length];
			int num2 = 0;
			int num3 = numArray.Length - 1;
			for (int i = num2; i <= num3; i++)
			{
				numArray[i] = 0;
			}
			short num5 = 0;
			short num4 = (short)(number.Length - 1);
			// numArray holds the digits reversed, so index 0 is the rightmost digit: "1234"
			// becomes 4,3,2,1.
			for (short j = num5; j <= num4; j++)
			{
				numArray[j] = Convert.ToInt32(number.Substring(number.Length - j - 1, 1));
			}
			short num6 = 2;
			int num7 = 0;
			if (multipliers == "")
			{
				int num29 = numArray.Length - 1;
				for (int k = 0; k <= num29; k++)
				{
					num7 += numArray[k] * num6;
					num6++;
					if (num6 > 7)
					{
						num6 = 2;
					}
				}
			}
			else
			{
				short num8 = 0;
				short num9 = (short)(numArray.Length - 1);
				for (short l = num8; l <= num9; l++)
				{
					num7 = Convert.ToInt32(multipliers.Substring(l, 1)) * numArray[l] + num7;
				}
			}
			// The remainder is recovered as the fractional part of sum/11, since num7 / 11 is
			// integer division, with a tolerance for floating-point error. Example: "12345" with
			// default weights gives 5*2+4*3+3*4+2*5+1*6 = 50, remainder 6, check digit 11-6 = 5.
			double num10 = Convert.ToDouble(num7) / 11.0;
			double num11 = num10 - Convert.ToDouble(num7 / 11);
			if (num11 < 0.001 && num11 > -0.001)
			{
				return "0";
			}
			num11 = 11.0 - num11 * 11.0;
			// A remainder of 1 produces 10, which is not a single digit, so charX is returned
			// instead.
			if (Convert.ToInt16(num11) == 10)
			{
				return charX;
			}
			short number2 = Convert.ToInt16(num11);
			return number2.ToString();
		}

		/// <summary>
		/// Uses "X" as the symbol for a check value of 10.
		/// </summary>
		private string GetMod11(string number, string multipliers)
		{
			return GetMod11(number, multipliers, "X");
		}

		/// <summary>
		/// Uses the cyclic weights 2 to 7 and "X" for a check value of 10.
		/// </summary>
		private string GetMod11(string number)
		{
			return GetMod11(number, "", "X");
		}

		/// <summary>
		/// With max 0 the three-argument overload ends with min 0, so no clamping happens; only
		/// digit filtering and an optional leading minus remain.
		/// </summary>
		private string GetIntFromString(string @string, bool allowNegative)
		{
			return GetIntFromString(@string, allowNegative, 0L);
		}

		private string GetIntFromString(string @string)
		{
			return GetIntFromString(@string, false, 0L);
		}

		/// <summary>
		/// Keeps only digits, plus a leading '-' when allowNegative is set or min is negative. If
		/// max is positive or min is negative, the result is parsed and clamped into [min, max].
		/// Unparsable text becomes 0, and then is raised to min when min is positive.
		/// </summary>
		private string GetIntFromString(string @string, bool allowNegative, long max, long min)
		{
			bool allowMinus;
			// A minus sign is allowed only when allowNegative is set or min < 0.
			if (min < 0L || allowNegative)
			{
				allowMinus = true;
			}
			else
			{
				allowMinus = false;
			}
			// @string must not be null, since Trim is called on it directly.
			@string = @string.Trim();
			string validInt = "";
			string character;
			// A minus is kept only as the first character after trimming. Every other character,
			// including spaces, dots and later minus signs, is dropped, so "1 2.5" becomes "125"
			// and "5-3" becomes "53".
			for (short j = 0; j < @string.Length; j++)
			{
				character = @string.Substring(j, 1);
				if (character == "0" || character == "1" ||
				    character == "2" || character == "3"
				    || character == "4" || character == "5"
				    || character == "6" || character == "7"
				    || character == "8" || character == "9"
				    || (character == "-" && allowMinus == true && j == 0))
				{
					validInt += character;
				}
			}
			// The parse-and-clamp step runs only when a bound is active. An empty or overlong
			// digit string fails Convert.ToInt64 and counts as 0. Example: with max 100 and min
			// 10, "250" gives "100" and "abc" gives "10".
			if (max > 0L || min < 0L)
			{
				long convertedNumber = 0L;
				try
				{
					convertedNumber = Convert.ToInt64(validInt);
				}
				catch
				{
				}
				if (convertedNumber > max)
				{
					convertedNumber = max;
				}
				else if (convertedNumber < min)
				{
					convertedNumber = min;
				}
				validInt = convertedNumber.ToString();
			}
			return validInt;
		}

		private string GetIntFromString(string @string, bool allowNegative, long max)
		{
			// With allowNegative the range is symmetric, [-max, max]; otherwise it is [0, max]. A
			// max of 0 with allowNegative gives min 0 too, so nothing is clamped.
			if (allowNegative == true)
			{
				return GetIntFromString(@string, allowNegative: true, max, -max);
			}
			return GetIntFromString(@string, allowNegative, max, 0L);
		}

		private string GetDoubleFromString(string @string, bool allowNegative)
		{
			// A max of 0.0 skips parsing, so the result is only the filtered text.
			return GetDoubleFromString(@string, allowNegative, 0.0);
		}

		private string GetDoubleFromString(string @string)
		{
			return GetDoubleFromString(@string, false);
		}

		/// <summary>
		/// Keeps digits, an optional leading minus, and the first ',' or '.' as the decimal point;
		/// later separators are dropped, so "1.234,5" becomes "1.2345". When max is non-zero, the
		/// text is parsed in the current culture and clamped to [-max, max], or to [0, max] without
		/// allowNegative.
		/// </summary>
		private string GetDoubleFromString(string @string, bool allowNegative, double max)
		{
			@string = @string.Trim();
			string validString = "";
			bool hasDecimalPoint = false;

			for (short num = 0; num < @string.Length; num++)
			{
				string text = @string.Substring(num, 1);
				if (text == "0" || text == "1" || text == "2" || text == "3" ||
				    text == "4" || text == "5" ||
				    text == "6" || text == "7" || text == "8" || text == "9"
				    || (text == "-" && allowNegative == true && num == 0)
				    || ((text == "," || text == ".") && !hasDecimalPoint))
				{
					validString += text;
					if (text == "," || text == ".")
					{
						hasDecimalPoint = true;
					}
				}
			}

			if (max != 0.0)
			{
				double convertedString;
				double sampleNumber = 12.34;
				string sampleString = sampleNumber.ToString();
				if (sampleString.Contains(","))
				{
					validString = validString.Replace(".", ",");
				}
				else if (sampleString.Contains("."))
				{
					validString = validString.Replace(",", ".");
				}
				// A parse failure leaves 0.0, which then passes through the range checks.
				convertedString = 0.0;
				try
				{
					convertedString = Convert.ToDouble(validString);
				}
				catch
				{
				}
				if (convertedString > max)
				{
					convertedString = max;
				}
				if (allowNegative == true)
				{
					double minNumber = -1.0 * max;
					if (convertedString < minNumber)
					{
						convertedString = minNumber;
					}
				}
				else if (!allowNegative && convertedString < 0.0)
				{
					convertedString = 0.0;
				}
				// The clamped value is returned as culture-formatted text, so its separator can
				// differ from what was typed.
				validString = convertedString.ToString();
			}
			return validString;
		}

		/// <summary>
		/// Strings shorter than 12 characters must parse as an Int64 greater than 0. Longer strings
		/// are padded with zeros and checked in 10-character chunks that each only need to parse.
		/// Example: 25 characters give 25/10+1 = 3 chunks covering positions 0–29, the tail coming
		/// from the padding.
		/// </summary>
		private bool CheckIntString(string @string)
		{
			if (@string.Length < 12)
			{
				try
				{
					return Convert.ToInt64(@string) > 0;
				}
				catch
				{
					return false;
				}
			}
			short num = (short)(@string.Length / 10 + 1);
			// The 21 appended zeros keep the last chunk's Substring within range for any length.
			@string += "000000000000000000000";
			for (short interatorj = 0; interatorj < num; interatorj++)
			{
				string s = @string.Substring(interatorj * 10, 10);
				try
				{
					Convert.ToInt64(s);
				}
				catch
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Deletes every selected item, walking backwards so removals do not shift indexes still to
		/// be visited, while num tracks the lowest removed index. Then it selects the item now at
		/// that index, or the last item if fewer remain, and focuses the list. Example: 5 items
		/// with 1 and 3 selected leave 3 items, and index 1 is selected. With nothing selected, the
		/// last item becomes selected.
		/// </summary>
		private void RemoveSelectedItems(ListView listView)
		{
			int num = listView.Items.Count - 1;
			for (int item = listView.Items.Count - 1; item > -1; item--)
			{
				if (listView.Items[item].Selected == true)
				{
					num = ((item >= num) ? num : item);
					listView.Items.RemoveAt(item);
				}
			}

			if (listView.Items.Count < 1)
			{
				return;
			}
			if (listView.Items.Count - 1 < num)
			{
				listView.Items[listView.Items.Count - 1].Selected = true;
			}
			else
			{
				listView.Items[num].Selected = true;
			}
			listView.Select();
		}

		/// <summary>
		/// Builds "Platform major.minor.revision.build" and appends a product name when the
		/// major/minor/build combination matches one of the branches below; other combinations get
		/// no name. Any platform other than the three Win32 values is reported as "WinCE".
		/// </summary>
		private string GetInformationOsVersion()
		{
			string currentOperatingSystem;
			switch (Environment.OSVersion.Platform)
			{
			case PlatformID.Win32NT:
				currentOperatingSystem = "Win32NT";
				break;
			case PlatformID.Win32S:
				currentOperatingSystem = "Win32S";
				break;
			case PlatformID.Win32Windows:
				currentOperatingSystem = "Win32Windows";
				break;
			default:
				currentOperatingSystem = "WinCE";
				break;
			}
			Version version = Environment.OSVersion.Version;
			if (version != null)
			{
				// The Build number is labelled as the service pack. The revision comes from
				// the OS version and is kept as int.
				short osServicePack = (short)version.Build;
				short osMajorVersion = (short)version.Major;
				short osMinorVersion = (short)version.Minor;
				int osRevisionVersion = version.Revision;
				currentOperatingSystem = currentOperatingSystem + " " + osMajorVersion.ToString() + "." + osMinorVersion.ToString()
					+ "." + osRevisionVersion.ToString() + "." + osServicePack.ToString();
				if (osMajorVersion == 4)
				{
					if (osMinorVersion == 1)
					{
						currentOperatingSystem += " (WinNT)";
					}
					else if (osMinorVersion == 10)
					{
						currentOperatingSystem += " (Windows 98)";
					}
					else if (osMinorVersion == 90)
					{
						currentOperatingSystem += " (Windows Me)";
					}
				}
				else if (osMajorVersion == 5)
				{
					if (osMinorVersion == 0)
					{
						currentOperatingSystem += " (Windows 2000)";
					}
					else if (osMinorVersion == 1)
					{
						if (osServicePack == 2600)
						{
							currentOperatingSystem += " (Windows XP)";
						}
					}
					else if (osMinorVersion == 2 && osServicePack == 3790)
					{
						currentOperatingSystem += " (Windows XP 64-bit)";
					}
				}
				else if (osMajorVersion == 6)
				{
					if (osMinorVersion == 0)
					{
						if (osServicePack == 6000)
						{
							currentOperatingSystem += " (Vista / Win2008Server)";
						}
					}
					else if (osMinorVersion == 1)
					{
						// Windows 7 is recognised by the OS build.
						if (osServicePack >= 7600)
						{
							currentOperatingSystem += " (Windows 7 / Win2008Server R2)";
						}
					}
					else if (osMinorVersion == 2)
					{
						currentOperatingSystem += " (Windows 8 / Win2012Server)";
					}
					else if (osMinorVersion == 3)
					{
						currentOperatingSystem += " (Windows 8.1 / Win2012Server R2)";
					}
				}
				else if (osMajorVersion == 10)
				{
					currentOperatingSystem += " (Windows 10)";
				}
			}
			return currentOperatingSystem;
		}

		/// <summary>
		/// Returns the first host address that splits into four dot-separated parts of at most
		/// three characters, each parsing as Int16. If the host name cannot be read, the error is
		/// logged and an empty string returned.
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
				DateTime errorTime = DateTime.Now;
				SaveErrorLogEntry(errorTime, "Exception on System::Net::Dns::GetHostName()", ex.Message);
				return "";
			}
			// GetHostEntry sits outside the try, so a resolution failure propagates to the caller.
			IPHostEntry ipHostEntry = Dns.GetHostEntry(hostName);

			short interatorj = 0;
			while (interatorj < ipHostEntry.AddressList.Length)
			{
				string thisIpAddress = ipHostEntry.AddressList[interatorj].ToString();
				// Reaching the loopback entry ends the search with an empty string, even if later
				// entries would qualify.
				if (thisIpAddress == "127.0.0.1")
				{
					return "";
				}
				string modIp = thisIpAddress.Replace(".", " ");
				if (CountWords(modIp) == 4)
				{
					string[] modIpWords = GetWords(modIp);
					if (modIpWords[0].Length < 4 && modIpWords[1].Length < 4
					    && modIpWords[2].Length < 4 && modIpWords[3].Length < 4)
					{
						try
						{
							if (Convert.ToInt16(modIpWords[0]) < 1000 && Convert.ToInt16(modIpWords[1]) < 1000 &&
							    Convert.ToInt16(modIpWords[2]) < 1000 && Convert.ToInt16(modIpWords[3]) < 1000)
							{
								return thisIpAddress;
							}
						}
						catch
						{
						}
					}
				}
				interatorj++;
			}
			return "";
		}

		/// <summary>
		/// Returns "" for null. Otherwise it replaces quote characters with ´ and curly braces with
		/// parentheses, then truncates to maxLength characters; maxLength must not be negative.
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
			// The very large limit means no truncation in practice.
			return ProperSqlString(text, 999999999);
		}

		/// <summary>
		/// Charge for one billing period after a percentage discount, rounded to cents, with price
		/// treated as a yearly amount. If billIntervallDays is below 1, billIntervall counts months
		/// out of 12; otherwise it uses billIntervallDays out of 366. Example: price 1200, amount
		/// 2, discount 10, billIntervall 3, days 0 give 2*3*1200*0.9/12 = 540.
		/// </summary>
		private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
		{
			discount = (100.0 - discount) / 100.0;
			double finalPrice;
			if (billIntervallDays < 1.0)
			{
				finalPrice = amount * billIntervall * price * discount / 12.0;
			}
			else
			{
				finalPrice = amount * billIntervallDays * price * discount / 366.0;
			}
			// Convert.ToInt64 rounds to the nearest integer, with exact halves going to even, so
			// scaling by 100 first rounds to cents.
			return Convert.ToDouble(Convert.ToInt64(finalPrice * 100.0)) / 100.0;
		}

		private double CalculatePriceInclVat(double price, double vat)
		{
			// Example: price 100 at vat 25 gives 125; the result is not rounded.
			return (vat + 100.0) * price / 100.0;
		}

		private double CalculatePriceExclVat(double priceIncl, double vat)
		{
			// Inverse of CalculatePriceInclVat: 125 at vat 25 gives 100, unrounded.
			return 100.0 / (vat + 100.0) * priceIncl;
		}

		private double CalculateVat(double price, double vat)
		{
			// VAT amount on a net price, rounded to cents: 39.90 at 12 gives 4.788, which becomes
			// 4.79.
			return Convert.ToDouble(Convert.ToInt64(price * vat / 100.0 * 100.0)) / 100.0;
		}

		private double CalculateServicePrice(double price, double amount, double discount)
		{
			// Line total after a percentage discount, rounded to cents: price 50, amount 3,
			// discount 20 give 120.
			return Convert.ToDouble(Convert.ToInt64(price * amount * ((100.0 - discount) / 100.0) * 100.0)) / 100.0;
		}

		/// <summary>
		/// Returns a new array lengthened by increase, with the old values copied and new slots set
		/// to "" rather than null; callers must keep the returned array.
		/// </summary>
		private string[] IncreaseStringArray(string[] oldArray, int increase)
		{
			int oldLength = oldArray.Length;
			string[] newArray = new string[oldLength + increase];
			int i = 0;
			int num = oldArray.Length - 1;
			for (int j = i; j <= num; j++)
			{
				newArray[j] = oldArray[j];
			}
			int num2 = oldArray.Length;
			int num3 = newArray.Length - 1;
			for (int k = num2; k <= num3; k++)
			{
				newArray[k] = "";
			}
			return newArray;
		}

		/// <summary>
		/// Same copy-and-extend pattern; new slots are 0.
		/// </summary>
		private int[] IncreaseInt32Array(int[] oldArray, int increase)
		{
			int oldLength = oldArray.Length;
			int[] newArray = new int[oldLength + increase];
			int i = 0;
			int num = oldArray.Length - 1;
			for (int j = i; j <= num; j++)
			{
				newArray[j] = oldArray[j];
			}
			int num2 = oldArray.Length;
			int num3 = newArray.Length - 1;
			for (int k = num2; k <= num3; k++)
			{
				newArray[k] = 0;
			}
			return newArray;
		}

		/// <summary>
		/// Same copy-and-extend pattern for short; new slots are 0.
		/// </summary>
		private short[] IncreaseInt16Array(short[] oldArray, int increase)
		{
			int oldLength = oldArray.Length;
			short[] newArray = new short[oldLength + increase];
			int i = 0;
			int num = oldArray.Length - 1;
			for (int j = i; j <= num; j++)
			{
				newArray[j] = oldArray[j];
			}
			int num2 = oldArray.Length;
			int num3 = newArray.Length - 1;
			for (int k = num2; k <= num3; k++)
			{
				newArray[k] = 0;
			}
			return newArray;
		}

		/// <summary>
		/// Same copy-and-extend pattern for long; new slots are 0.
		/// </summary>
		private long[] IncreaseInt64Array(long[] oldArray, int increase)
		{
			int oldLength = oldArray.Length;
			long[] newArray = new long[oldLength + increase];
			int i = 0;
			int num = oldArray.Length - 1;
			for (int j = i; j <= num; j++)
			{
				newArray[j] = oldArray[j];
			}
			int num2 = oldArray.Length;
			int num3 = newArray.Length - 1;
			for (int k = num2; k <= num3; k++)
			{
				newArray[k] = 0L;
			}
			return newArray;
		}

		/// <summary>
		/// Same copy-and-extend pattern; new slots are false.
		/// </summary>
		private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
		{
			int oldLength = oldArray.Length;
			bool[] newArray = new bool[oldLength + increase];
			int i = 0;
			int num = oldArray.Length - 1;
			for (int j = i; j <= num; j++)
			{
				newArray[j] = oldArray[j];
			}
			int num2 = oldArray.Length;
			int num3 = newArray.Length - 1;
			for (int k = num2; k <= num3; k++)
			{
				newArray[k] = false;
			}
			return newArray;
		}

		/// <summary>
		/// Same copy-and-extend pattern, except each new slot gets DateTime.Now read at that moment
		/// instead of the default date.
		/// </summary>
		private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
		{
			int oldLength = oldArray.Length;
			DateTime[] newArray = new DateTime[oldLength + increase];
			int i = 0;
			int num = oldArray.Length - 1;
			for (int j = i; j <= num; j++)
			{
				newArray[j] = oldArray[j];
			}
			int num2 = oldArray.Length;
			int num3 = newArray.Length - 1;
			for (int k = num2; k <= num3; k++)
			{
				newArray[k] = DateTime.Now;
			}
			return newArray;
		}

		/// <summary>
		/// Same copy-and-extend pattern; new slots are 0.0.
		/// </summary>
		private double[] IncreaseDoubleArray(double[] oldArray, int increase)
		{
			int oldLength = oldArray.Length;
			double[] newArray = new double[oldLength + increase];
			int i = 0;
			int num = oldArray.Length - 1;
			for (int j = i; j <= num; j++)
			{
				newArray[j] = oldArray[j];
			}
			int num2 = oldArray.Length;
			int num3 = newArray.Length - 1;
			for (int k = num2; k <= num3; k++)
			{
				newArray[k] = 0.0;
			}
			return newArray;
		}

		/// <summary>
		/// An active agreement ends 100 lengths after start. A cancelled one starts from one length
		/// after start. Whenever the notice deadline (cancelDate plus cancelTime months) is later
		/// than the current end, the end moves to start plus (num+2) lengths. Example: length 12
		/// with a deadline 15 months after start moves the end to start+24, which is past the
		/// deadline, so it stays.
		/// </summary>
		private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
		{
			if (!canceled)
			{
				return agreementStart.AddMonths(length * 100);
			}
			DateTime result = agreementStart.AddMonths(length);
			DateTime dateTime = cancelDate.AddMonths(cancelTime);
			int num = 0;
			// The loop makes 999 passes regardless; once the end passes the deadline, the
			// remaining passes change nothing.
			do
			{
				if (dateTime > result)
				{
					result = agreementStart.AddMonths(length * (num + 2));
				}
				num++;
			}
			while (num != 999);
			return result;
		}

		/// <summary>
		/// Shows a permission-denied notice in the selected language; any unrecognised code uses
		/// the final else branch's text.
		/// </summary>
		private void NoUserAccessMessage()
		{
			string message;
			if (selectedLanguage == "en")
			{
				message = "The user has no permission.";
			}
			else if (selectedLanguage == "no")
			{
				message = "Brukeren mangler tillatelse.";
			}
			else if (selectedLanguage == "de")
			{
				message = "Brugeren mangler tilladelse.";
			}
			else if (selectedLanguage == "fi")
			{
				message = "Käyttäjälle puuttuu lupa.";
			}
			else
			{
				message = "Användaren saknar behörighet.";
			}
			MessageBox.Show(message, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		/// <summary>
		/// Input without a dot is returned unchanged. Otherwise dots become spaces, everything from
		/// the first '@' on is cut off, and words longer than four characters that contain no ':',
		/// '/' or ',' are joined with spaces. If that leaves nothing, the original input is
		/// returned.
		/// </summary>
		private string GetStringFromInternetAddress(string address)
		{
			string originalAddress = address;
			if (!address.Contains("."))
			{
				return address;
			}
			address = address.Replace(".", " ");
			for (int letteri = 0; letteri < address.Length; letteri++)
			{
				if (address.Substring(letteri, 1) == "@")
				{
					address = address.Substring(0, letteri);
					break;
				}
			}

			if (string.IsNullOrEmpty(address.Trim()))
			{
				return originalAddress;
			}
			string[] addressWords = GetWords(address, " ");
			string result = "";
			for (short interatorj = 0; interatorj < addressWords.Length; interatorj++)
			{
				if (addressWords[interatorj].Length > 4 && !addressWords[interatorj].Contains(":")
				     && !addressWords[interatorj].Contains("/")
				     && !addressWords[interatorj].Contains(","))
				{
					if (result != "")
					{
						result += " ";
					}
					result += addressWords[interatorj];
				}
			}
			if (result == "")
			{
				return originalAddress;
			}
			return result;
		}

		/// <summary>
		/// Appends the time as culture-formatted text, internalError and exceptionError as three
		/// length-prefixed BinaryWriter strings to ErrorLog.bin in binDirectory. A failed attempt
		/// closes any open stream and waits timeBetweenSaveLoad before retrying, up to
		/// maxSaveAttempts times; true means an attempt succeeded.
		/// </summary>
		private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
		{
			FileStream outStream = null;
			BinaryWriter writer = null;
			for (int saveErrorLogEntry = 0; saveErrorLogEntry < maxSaveAttempts; saveErrorLogEntry++)
			{
				try
				{
					outStream = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);
					writer = new BinaryWriter(outStream);
					writer.Write(dateTime.ToString());
					writer.Write(internalError);
					writer.Write(exceptionError);
					outStream.Close();
					return true;
				}
				catch
				{
					try
					{
						outStream.Close();
					}
					catch
					{
					}
					Thread.Sleep(timeBetweenSaveLoad);
				}
			}
			try
			{
				outStream.Close();
			}
			catch
			{
			}
			return false;
		}

		/// <summary>
		/// Shows the wait cursor on this form; ProcessStop restores the default one.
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
		/// Returns the rounding difference: the incl-VAT price passed through ConvertToPrice with
		/// its third argument true, minus VAT and net price passed through with it false. The
		/// culture's decimal separator is found by formatting 1.2, and ConvertToPrice output is
		/// normalised to it before parsing.
		/// </summary>
		private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
		{
			string decimalSeparator = "";
			double dblRoundOffValue;
			string resultSeparator = Convert.ToString(1.2);
			if (resultSeparator.Contains(",") == true)
			{
				decimalSeparator = ",";
			}
			if (resultSeparator.Contains(".") == true)
			{
				decimalSeparator = ".";
			}
			dblVat = Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", decimalSeparator).Replace(".", decimalSeparator));
			dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", decimalSeparator).Replace(".", decimalSeparator));
			dblRoundOffValue = Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", decimalSeparator).Replace(".", decimalSeparator)) - dblVat - dblPriceExcl;
			// A non-zero result is pushed 0.00001 further from zero; exactly 0 stays 0.
			if (dblRoundOffValue > 0.0)
			{
				dblRoundOffValue += 1E-05;
			}
			else if (dblRoundOffValue < 0.0)
			{
				dblRoundOffValue += -1E-05;
			}
			return dblRoundOffValue;
		}

		/// <summary>
		/// Encodes the string as ASCII and accepts it only if every byte is in the allowed set;
		/// byte 64 is allowed only when email is true. ASCIIEncoding turns non-ASCII characters
		/// into its replacement character, which this set accepts.
		/// </summary>
		private bool CheckValidInternetCharacters(string @string, bool email)
		{
			ASCIIEncoding asciiEncoder = new ASCIIEncoding();
			byte[] byteArr = asciiEncoder.GetBytes(@string);
			for (int thisIndex = 0; thisIndex < byteArr.Length; thisIndex++)
			{
				byte thisAscii = byteArr[thisIndex];
				if (thisAscii == 64)
				{
					if (!email)
					{
						return false;
					}
					continue;
				}
				bool validCharacter = thisAscii == 33
					|| (thisAscii >= 35 && thisAscii <= 39)
					|| thisAscii == 42 || thisAscii == 43 || thisAscii == 45 || thisAscii == 46 || thisAscii == 47
					|| (thisAscii >= 48 && thisAscii <= 57)
					|| thisAscii == 61 || thisAscii == 63
					|| (thisAscii >= 65 && thisAscii <= 90)
					|| (thisAscii >= 94 && thisAscii <= 126)
					|| thisAscii == 140 || thisAscii == 142 || thisAscii == 156 || thisAscii == 158 || thisAscii == 159
					|| thisAscii >= 192;
				if (!validCharacter)
				{
					return false;
				}
			}
			return true;
		}

		private bool CheckValidInternetCharacters(string @string)
		{
			// Defaults to email mode, so byte 64 is accepted.
			return CheckValidInternetCharacters(@string, email: true);
		}

		/// <summary>
		/// Sets the step to the order of magnitude of the value: 1 below 20, 10 below 200, up to
		/// 10000 below 200000. Example: 350 gives a step of 100. At 200000 or more, Increment is
		/// left unchanged.
		/// </summary>
		private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
		{
			decimal numericValue = numericUpDown.Value;
			if (numericValue < 20m)
			{
				decimal num = 1m;
				numericUpDown.Increment = num;
			}
			else if (numericValue < 200m)
			{
				decimal num = 10m;
				numericUpDown.Increment = num;
			}
			else if (numericValue < 2000m)
			{
				decimal num = 100m;
				numericUpDown.Increment = num;
			}
			else if (numericValue < 20000m)
			{
				decimal num = 1000m;
				numericUpDown.Increment = num;
			}
			else if (numericValue < 200000m)
			{
				decimal num = 10000m;
				numericUpDown.Increment = num;
			}
		}

		private void ValidateLabelChange(Label label)
		{
			// Marks the label as edited by switching it to colorChangedText.
			label.ForeColor = colorChangedText;
		}

		private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
		{
			// Marks the picker as edited by colouring its calendar title and text with
			// colorChangedText.
			dateTimePicker.CalendarTitleForeColor = colorChangedText;
			dateTimePicker.CalendarForeColor = colorChangedText;
		}

		/// <summary>
		/// Trims whitespace and strips leading zeros, never more than the trimmed length. "0070"
		/// becomes "70", and an all-zero input such as "000" becomes an empty string.
		/// </summary>
		private string RemoveInitialZeros(string @string)
		{
			@string = @string.Trim();
			int loopCount = @string.Length;
			int iteratori = 0;
			while (iteratori <= loopCount - 1 && @string.Length > 0 && @string.Substring(0, 1) == "0")
			{
				@string = @string.Substring(1, @string.Length - 1);
				iteratori++;
				if (iteratori >= loopCount)
				{
					return @string;
				}
			}
			return @string;
		}
	}
}
