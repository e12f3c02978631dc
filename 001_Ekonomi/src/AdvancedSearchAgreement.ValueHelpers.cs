/*
 * Helper methods for the agreement search form. They keep a window on the desktop and scale its
 * minimum size, and filter free text into digit-only or decimal strings with optional clamping.
 * They also compute mod-11 check digits, work out prices, VAT and agreement amounts rounded to
 * cents, grow typed arrays, and gather OS and IP text. Shared form state replaces parameters:
 * selectedLanguage picks message text, autoScaleRatioX/Y drive minimum-size scaling, and
 * binDirectory, maxSaveAttempts and timeBetweenSaveLoad govern error-log writes. Most overloads
 * fill in defaults and forward to one full method, so behavior lives in that method.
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
	public partial class AdvancedSearchAgreement : Form
	{
		/// <summary>
		/// Pulls a form back onto the desktop, shrinks it to fit, then scales its minimum size. The
		/// width bound is the sum of all screens' working-area widths. The height bound is the
		/// primary screen's working-area height, or 700 if no screen reports Primary. ratioX and
		/// ratioY damp the auto-scale. With autoScaleRatioX 1.5 and ratioX 0.25, scaleX is 1.125,
		/// so a 400 px minimum width becomes 450.
		/// </summary>
		private void CheckFormValues(Form form, double ratioX, double ratioY)
		{
			bool defaultScreen = true;
			int maxWidth = 0;
			int maxHeight = 700;
			Screen[] allScreens = Screen.AllScreens;
			// Screens are treated as side by side: their widths add up, while the height comes
			// from the primary screen alone.
			for (int index = 0; index < allScreens.Length; index++)
			{
				Screen screen = allScreens[index];
				if (screen.Primary == defaultScreen)
				{
					maxHeight = screen.WorkingArea.Height;
				}
				maxWidth = screen.WorkingArea.Width + maxWidth;
			}
			// The top-left corner counts as off the desktop when it lies within 3 px of the
			// combined width or primary height, or beyond them. Answering No returns at once, so
			// none of the later clamping or scaling runs.
			if (form.Location.X > maxWidth - 3 || form.Location.Y > maxHeight - 3)
			{
				string strMessage;
				if (selectedLanguage == "en")
				{
					strMessage = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
				}
				else if (selectedLanguage == "no")
				{
					strMessage = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
				}
				else if (selectedLanguage == "de")
				{
					strMessage = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
				}
				else if (selectedLanguage == "fi")
				{
					strMessage = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
				}
				else
				{
					strMessage = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
				}
				if (MessageBox.Show(this, strMessage, GetMessageTitle(strMessage), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				{
					return;
				}
				// Yes moves the form to 3,3, the same margin the clamps below use.
				Point location = new Point(3, 3);
				form.Location = location;
			}
			// Shifts the form left so its right edge fits. If the form is wider than the bound,
			// the left edge stops at 3, and the width is shrunk further down.
			if (form.Location.X + form.Width > maxWidth)
			{
				int left = maxWidth - form.Width;
				if (left < 3)
				{
					left = 3;
				}
				form.Location = new Point(left, form.Location.Y);
			}
			if (form.Location.Y + form.Height > maxHeight)
			{
				int top = maxHeight - form.Height;
				if (top < 3)
				{
					top = 3;
				}
				form.Location = new Point(form.Location.X, top);
			}
			// VirtualScreen can start at negative coordinates when a monitor sits left of or above
			// the primary one. A location before its left or top edge snaps to 3.
			if (form.Location.X < SystemInformation.VirtualScreen.Left)
			{
				form.Location = new Point(3, form.Location.Y);
			}
			if (form.Location.Y < SystemInformation.VirtualScreen.Top)
			{
				form.Location = new Point(form.Location.X, 3);
			}
			// Size is clamped after position, leaving a 6 px total margin, but never below
			// MinimumSize. For example, maxWidth 1280 gives width 1274.
			if (form.Width > maxWidth)
			{
				int width = maxWidth - 6;
				if (width < form.MinimumSize.Width)
				{
					width = form.MinimumSize.Width;
				}
				form.Size = new Size(width, form.Height);
			}
			if (form.Height > maxHeight)
			{
				int height = maxHeight - 6;
				if (height < form.MinimumSize.Height)
				{
					height = form.MinimumSize.Height;
				}
				form.Size = new Size(form.Width, height);
			}
			// The minimum size grows only when a scale ratio is above 1, and only on axes where
			// the minimum and maximum differ, so a fixed-size form keeps its size. A MaximumSize
			// of 0 skips the cap.
			if (autoScaleRatioX > 1.0 || autoScaleRatioY > 1.0)
			{
				if (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height)
				{
					double scaleX = (autoScaleRatioX - 1.0) * ratioX + 1.0;
					double scaleY = (autoScaleRatioY - 1.0) * ratioY + 1.0;
					int minWidth = form.MinimumSize.Width;
					int minHeight = form.MinimumSize.Height;
					if (form.MinimumSize.Width != form.MaximumSize.Width)
					{
						minWidth = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * scaleX);
						if (minWidth > form.MaximumSize.Width && form.MaximumSize.Width > 0)
						{
							minWidth = form.MaximumSize.Width;
						}
					}
					if (form.MinimumSize.Height != form.MaximumSize.Height)
					{
						minHeight = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * scaleY);
						if (minHeight > form.MaximumSize.Height && form.MaximumSize.Height > 0)
						{
							minHeight = form.MaximumSize.Height;
						}
					}
					form.MinimumSize = new Size(minWidth, minHeight);
				}
			}
		}
		
		/// <summary>
		/// Default damping puts a quarter of the extra horizontal scale and half of the extra
		/// vertical scale into the minimum size.
		/// </summary>
		private void CheckFormValues(Form form)
		{
			CheckFormValues(form, 0.25, 0.5);
		}
		
		/// <summary>
		/// Computes a modulus-11 check digit over the digits of number, read right to left. Without
		/// multipliers the weights cycle 2 through 7. Otherwise the multiplier digits are used from
		/// the left, the first one pairing with the rightmost digit. Example with default weights,
		/// number 123: 3*2 + 2*3 + 1*4 = 16, remainder 5, result 11 - 5 = 6. Input with no digits
		/// returns an empty string.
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
				// Doubling covers any length: 3 multipliers become 6, then 12, and so on until
				// they reach the number's length.
				for (int count = 0; multipliers.Length < number.Length; count++)
				{
					multipliers += multipliers;
				}
			}
			int[] digits = new int[number.Length];
			for (int index = 0; index < digits.Length; index++)
			{
				digits[index] = 0;
			}
			for (int index = 0; index < number.Length; index++)
			{
				digits[index] = Convert.ToInt32(number.Substring(number.Length - index - 1, 1));
			}
			short weight = 2;
			int sum = 0;
			if (string.Equals(multipliers, ""))
			{
				for (int index = 0; index < digits.Length; index++)
				{
					sum = digits[index] * weight + sum;
					weight++;
					if (weight > 7)
					{
						weight = 2;
					}
				}
			}
			else
			{
				for (int index = 0; index < digits.Length; index++)
				{
					sum = Convert.ToInt32(multipliers.Substring(index, 1)) * digits[index] + sum;
				}
			}
			// The remainder is taken as a fraction (sum/11 minus its integer part). The tolerance
			// test therefore stands for a zero remainder, and Convert.ToInt16 rounds the rescaled
			// value back to a whole digit.
			double quotient = Convert.ToDouble(sum) / 11.0;
			double remainder = quotient - Convert.ToDouble(sum / 11);
			if (remainder < 1E-3 && remainder > -0.001)
			{
				return "0";
			}
			remainder = 11.0 - remainder * 11.0;
			// A remainder of 1 gives 11 - 1 = 10, which has no single digit, so charX is returned
			// instead ("X" in the shorter overloads).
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
		
		/// <summary>
		/// These overloads pass max 0. Through the three-argument form that also sets min to 0, so
		/// no clamping happens and only the filtered text is returned.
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
		/// Keeps the digits, plus an allowed leading minus, of the trimmed input, then clamps if a
		/// bound is active. Clamping runs only when max is positive or min is negative. Text that
		/// fails to parse (empty, a lone "-", or too long for long) counts as 0 before clamping.
		/// Example: "abc 12x5" with max 100 and min 0 gives "125", clamped to "100". With max 0 and
		/// min 0 the filtered text comes back as is, possibly empty.
		/// </summary>
		private string GetIntFromString(string @string, bool allowNegative, long max, long min)
		{
			bool defaultAllowNegative = true;
			// A negative min also enables the minus sign, so GetIntFromString(s, false, 10, -5)
			// keeps "-3".
			bool negativeAllowed = min < 0L || allowNegative;
			@string = @string.Trim();
			string text = "";
			for (int index = 0; index < @string.Length; index++)
			{
				string character = @string.Substring(index, 1);
				// A minus sign is kept only as the first character after trimming, and only when
				// allowNegative is set or min is negative.
				if (string.Equals(character, "0") || string.Equals(character, "1") || string.Equals(character, "2") || string.Equals(character, "3") || string.Equals(character, "4") || string.Equals(character, "5") || string.Equals(character, "6") || string.Equals(character, "7") || string.Equals(character, "8") || string.Equals(character, "9") || (string.Equals(character, "-") && negativeAllowed == defaultAllowNegative && index == 0))
				{
					text += character;
				}
			}
			if (max > 0L || min < 0L)
			{
				long value = 0L;
				try
				{
					value = Convert.ToInt64(text);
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
				text = value.ToString();
			}
			return text;
		}
		
		/// <summary>
		/// The range is symmetric. With allowNegative the lower bound is -max, otherwise 0; max 50
		/// with allowNegative gives -50 to 50.
		/// </summary>
		private string GetIntFromString(string @string, bool allowNegative, long max)
		{
			return GetIntFromString(@string, allowNegative, max, allowNegative ? (-max) : 0);
		}
		
		/// <summary>
		/// max 0 disables clamping, so these overloads return only the filtered text.
		/// </summary>
		private string GetDoubleFromString(string @string, bool allowNegative)
		{
			return GetDoubleFromString(@string, allowNegative, 0.0);
		}
		
		private string GetDoubleFromString(string @string)
		{
			return GetDoubleFromString(@string, false);
		}
		
		/// <summary>
		/// Works like the integer filter, but keeps the first comma or period as the decimal mark
		/// and drops later ones. Clamping runs only when max is nonzero. The text is then parsed
		/// (failures become 0) and capped at max. It is floored at -max when negatives are allowed,
		/// or at 0 otherwise. Example: "1.2.3" keeps "1.23"; with max 1 it becomes 1, formatted by
		/// the current culture.
		/// </summary>
		private string GetDoubleFromString(string @string, bool allowNegative, double max)
		{
			bool defaultAllowNegative = true;
			@string = @string.Trim();
			string text = "";
			bool hasDecimal = false;
			for (int index = 0; index < @string.Length; index++)
			{
				string character = @string.Substring(index, 1);
				if (string.Equals(character, "0") || string.Equals(character, "1") || string.Equals(character, "2") || string.Equals(character, "3") || string.Equals(character, "4") || string.Equals(character, "5") || string.Equals(character, "6") || string.Equals(character, "7") || string.Equals(character, "8") || string.Equals(character, "9") || (string.Equals(character, "-") && allowNegative == defaultAllowNegative && index == 0))
				{
					text += character;
				}
				else if ((string.Equals(character, ",") || string.Equals(character, ".")) && !hasDecimal)
				{
					text += character;
					hasDecimal = true;
				}
			}
			if (max != 0.0)
			{
				string sample = 12.34.ToString();
				if (sample.Contains(","))
				{
					text = text.Replace(".", ",");
				}
				else if (sample.Contains("."))
				{
					text = text.Replace(",", ".");
				}
				double value = 0.0;
				try
				{
					value = Convert.ToDouble(text);
				}
				catch (Exception)
				{
				}
				if (value > max)
				{
					value = max;
				}
				if (allowNegative == defaultAllowNegative)
				{
					double negativeMax = -max;
					if (value < negativeMax)
					{
						value = negativeMax;
					}
				}
				else if (!allowNegative && value < 0.0)
				{
					value = 0.0;
				}
				text = value.ToString();
			}
			return text;
		}
		
		/// <summary>
		/// Inputs under 12 characters pass only if they parse as a long greater than 0. Longer
		/// inputs are checked in 10-character chunks, each of which must parse as a long, with no
		/// positivity test.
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
			// The chunk count rounds past the length. For 25 characters, 3 chunks read positions 0
			// to 29, and the 21 appended zeros keep the last Substring inside the string.
			int parts = @string.Length / 10 + 1;
			@string += "000000000000000000000";
			for (int part = 0; part < parts; part++)
			{
				string value = @string.Substring(part * 10, 10);
				try
				{
					Convert.ToInt64(value);
				}
				catch (Exception)
				{
					return false;
				}
			}
			return true;
		}
		
		/// <summary>
		/// Removes every selected item, walking backwards so removals do not shift indices still to
		/// be visited. The item now at the lowest removed index is selected, or the last item if
		/// the list got shorter; focus then moves to the list. Example: 5 items with 1 and 3
		/// selected leave 3 items, and the new item at index 1 is selected. With nothing selected,
		/// the last item becomes selected.
		/// </summary>
		private void RemoveSelectedItems(ListView listView)
		{
			bool defaultEqual = true;
			int selectIndex = listView.Items.Count - 1;
			for (int index = listView.Items.Count - 1; index > -1; index--)
			{
				if (listView.Items[index].Selected == defaultEqual)
				{
					if (index < selectIndex)
					{
						selectIndex = index;
					}
					listView.Items.RemoveAt(index);
				}
			}
			if (listView.Items.Count >= 1)
			{
				if (listView.Items.Count - 1 < selectIndex)
				{
					listView.Items[listView.Items.Count - 1].Selected = true;
				}
				else
				{
					listView.Items[selectIndex].Selected = true;
				}
				listView.Select();
			}
		}
		
		/// <summary>
		/// Builds a readable OS string: the platform name, the numbers as
		/// major.minor.revision.build, and a product name in parentheses for known combinations.
		/// Build, major and minor are cast unchecked to short before the comparisons below. Any
		/// platform other than the three Win32 values gets the default label.
		/// </summary>
		private string GetInformationOsVersion()
		{
			string text;
			switch (Environment.OSVersion.Platform)
			{
			case PlatformID.Win32S:
				text = "Win32S";
				break;
			case PlatformID.Win32Windows:
				text = "Win32Windows";
				break;
			case PlatformID.Win32NT:
				text = "Win32NT";
				break;
			default:
				text = "WinCE";
				break;
			}
			Version version = Environment.OSVersion.Version;
			if (version != null)
			{
				short build = unchecked((short)version.Build);
				short major = unchecked((short)version.Major);
				short minor = unchecked((short)version.Minor);
				// The revision comes from the OS version and is kept as int.
				int revision = version.Revision;
				text = text + " " + major.ToString() + "." + minor.ToString() + "." + revision.ToString() + "." + build.ToString();
				// Only the listed combinations get a name. Other versions, such as 6.1 with a
				// build below 7600, keep just the numbers.
				switch (major)
				{
				case 4:
					if (minor == 1)
					{
						text += " (WinNT)";
					}
					else if (minor == 10)
					{
						text += " (Windows 98)";
					}
					else if (minor == 90)
					{
						text += " (Windows Me)";
					}
					break;
				case 5:
					if (minor == 0)
					{
						text += " (Windows 2000)";
					}
					else if (minor == 1)
					{
						if (build == 2600)
						{
							text += " (Windows XP)";
						}
					}
					else if (minor == 2 && build == 3790)
					{
						text += " (Windows XP 64-bit)";
					}
					break;
				case 6:
					if (minor == 0)
					{
						if (build == 6000)
						{
							text += " (Vista / Win2008Server)";
						}
					}
					else if (minor == 1)
					{
						if (build >= 7600)
						{
							text += " (Windows 7 / Win2008Server R2)";
						}
					}
					else if (minor == 2)
					{
						text += " (Windows 8 / Win2012Server)";
					}
					else if (minor == 3)
					{
						text += " (Windows 8.1 / Win2012Server R2)";
					}
					break;
				case 10:
					text += " (Windows 10)";
					break;
				}
			}
			return text;
		}
		
		private string GetInformationIpAddress()
		{
			string hostName = "";
			try
			{
				hostName = Dns.GetHostName();
			}
			catch (Exception ex)
			{
				DateTime now = DateTime.Now;
				SaveErrorLogEntry(now, "Exception on System::Net::Dns::GetHostName()", ex.Message);
				return "";
			}
			IPHostEntry hostEntry = Dns.GetHostEntry(hostName);
			for (int index = 0; index < hostEntry.AddressList.Length; index++)
			{
				string address = hostEntry.AddressList[index].ToString();
				if (string.Equals(address, "127.0.0.1"))
				{
					return "";
				}
				string text = address.Replace(".", " ");
				if (CountWords(text) == 4)
				{
					string[] words = GetWords(text);
					if (words[0].Length < 4 && words[1].Length < 4 && words[2].Length < 4 && words[3].Length < 4)
					{
						try
						{
							// Convert.ToInt16 throws on a non-numeric group; the empty catch moves
							// on to the next address.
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
		/// Replaces apostrophes with an acute accent and braces with parentheses, then cuts the
		/// text to maxLength characters. Null returns an empty string.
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
		/// The very large default length means no practical truncation.
		/// </summary>
		private string ProperSqlString(string text)
		{
			return ProperSqlString(text, 999999999);
		}
		
		/// <summary>
		/// Price for one billing period, rounded to cents. The discount is a percentage turned into
		/// a factor, so 10 becomes 0.9. With billIntervallDays below 1, the period is billIntervall
		/// months out of 12; otherwise it is that many days out of 366. Example: price 1200, amount
		/// 2, discount 10 and 3 months gives 2*3*1200*0.9/12 = 540.00.
		/// </summary>
		private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
		{
			discount = (100.0 - discount) / 100.0;
			double num;
			if (billIntervallDays < 1.0)
			{
				num = amount * billIntervall * price * discount / 12.0;
			}
			else
			{
				num = amount * billIntervallDays * price * discount / 366.0;
			}
			// Rounds to cents: multiply by 100, apply Math.Round (which by default sends exact
			// halves to the even value), then divide by 100.
			double num2 = Convert.ToDouble(Convert.ToInt64(Math.Round(num * 100.0))) / 100.0;
			return num2;
		}
		
		/// <summary>
		/// vat is a percentage: price 100 at vat 25 gives 125.
		/// </summary>
		private double CalculatePriceInclVat(double price, double vat)
		{
			return (vat + 100.0) * price / 100.0;
		}
		
		/// <summary>
		/// The unrounded inverse of CalculatePriceInclVat: 125 at vat 25 gives 100.
		/// </summary>
		private double CalculatePriceExclVat(double priceIncl, double vat)
		{
			return 100.0 / (vat + 100.0) * priceIncl;
		}
		
		/// <summary>
		/// VAT amount on an excl-VAT price, rounded to cents: 80 at 25 gives 20.00.
		/// </summary>
		private double CalculateVat(double price, double vat)
		{
			return Convert.ToDouble(Convert.ToInt64(Math.Round(price * vat / 100.0 * 100.0))) / 100.0;
		}
		
		/// <summary>
		/// Line total, price times amount less a percentage discount, rounded to cents: 99.5 * 3 at
		/// 10 gives 268.65.
		/// </summary>
		private double CalculateServicePrice(double price, double amount, double discount)
		{
			return Convert.ToDouble(Convert.ToInt64(Math.Round(price * amount * ((100.0 - discount) / 100.0) * 100.0))) / 100.0;
		}
		
		/// <summary>
		/// Returns a new array longer by increase. The old entries are copied and the new slots
		/// hold empty strings rather than null. The input array is left as it was, so callers must
		/// keep the returned one.
		/// </summary>
		private string[] IncreaseStringArray(string[] oldArray, int increase)
		{
			int oldLength = oldArray.Length;
			string[] array = new string[oldLength + increase];
			for (int index = 0; index < oldLength; index++)
			{
				array[index] = oldArray[index];
			}
			for (int index = oldArray.Length; index < array.Length; index++)
			{
				array[index] = "";
			}
			return array;
		}
		
		/// <summary>
		/// Same pattern as IncreaseStringArray, with new slots set to 0.
		/// </summary>
		private int[] IncreaseInt32Array(int[] oldArray, int increase)
		{
			int oldLength = oldArray.Length;
			int[] array = new int[oldLength + increase];
			for (int index = 0; index < oldLength; index++)
			{
				array[index] = oldArray[index];
			}
			for (int index = oldArray.Length; index < array.Length; index++)
			{
				array[index] = 0;
			}
			return array;
		}
		
		private short[] IncreaseInt16Array(short[] oldArray, int increase)
		{
			int oldLength = oldArray.Length;
			short[] array = new short[oldLength + increase];
			for (int index = 0; index < oldLength; index++)
			{
				array[index] = oldArray[index];
			}
			for (int index = oldArray.Length; index < array.Length; index++)
			{
				array[index] = 0;
			}
			return array;
		}
		
		private long[] IncreaseInt64Array(long[] oldArray, int increase)
		{
			int oldLength = oldArray.Length;
			long[] array = new long[oldLength + increase];
			for (int index = 0; index < oldLength; index++)
			{
				array[index] = oldArray[index];
			}
			for (int index = oldArray.Length; index < array.Length; index++)
			{
				array[index] = 0L;
			}
			return array;
		}
		
		private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
		{
			int oldLength = oldArray.Length;
			bool[] array = new bool[oldLength + increase];
			for (int index = 0; index < oldLength; index++)
			{
				array[index] = oldArray[index];
			}
			for (int index = oldArray.Length; index < array.Length; index++)
			{
				array[index] = false;
			}
			return array;
		}
		
		/// <summary>
		/// New slots get the current time at the moment of growth, not DateTime.MinValue.
		/// </summary>
		private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
		{
			int oldLength = oldArray.Length;
			DateTime[] array = new DateTime[oldLength + increase];
			for (int index = 0; index < oldLength; index++)
			{
				array[index] = oldArray[index];
			}
			for (int index = oldArray.Length; index < array.Length; index++)
			{
				array[index] = DateTime.Now;
			}
			return array;
		}
		
		private double[] IncreaseDoubleArray(double[] oldArray, int increase)
		{
			int oldLength = oldArray.Length;
			double[] array = new double[oldLength + increase];
			for (int index = 0; index < oldLength; index++)
			{
				array[index] = oldArray[index];
			}
			for (int index = oldArray.Length; index < array.Length; index++)
			{
				array[index] = 0.0;
			}
			return array;
		}
		
		/// <summary>
		/// Without cancellation, the end lies 100 periods of length months after the start. With
		/// cancellation, the notice date is cancelDate plus cancelTime months. Whenever that date
		/// lies past the current end, the end moves to later period boundaries. Example: with
		/// length 12 and a notice date 5 months after the start, the first end at start plus 12
		/// months is later, so it is returned.
		/// </summary>
		private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
		{
			if (!canceled)
			{
				return agreementStart.AddMonths(length * 100);
			}
			DateTime agreementEnd = agreementStart.AddMonths(length);
			cancelDate = cancelDate.AddMonths(cancelTime);
			// Each pass where the notice date still lies after the end sets the end to start plus
			// (count + 2) periods. The end therefore steps forward one period at a time, and once
			// it passes the notice date it stops changing for the rest of the 999 passes.
			for (int count = 0; count < 999; count++)
			{
				if (cancelDate > agreementEnd)
				{
					agreementEnd = agreementStart.AddMonths(length * (count + 2));
				}
			}
			return agreementEnd;
		}
		
		/// <summary>
		/// Shows a permission notice in the language given by selectedLanguage, captioned with
		/// strStandard_Message. Any code other than the four tested falls to the last text.
		/// </summary>
		private void NoUserAccessMessage()
		{
			string messageNoUserAccess;
			if (selectedLanguage == "en")
			{
				messageNoUserAccess = "The user has no permission.";
			}
			else if (selectedLanguage == "no")
			{
				messageNoUserAccess = "Brukeren mangler tillatelse.";
			}
			else if (selectedLanguage == "de")
			{
				messageNoUserAccess = "Brugeren mangler tilladelse.";
			}
			else if (selectedLanguage == "fi")
			{
				messageNoUserAccess = "Käyttäjälle puuttuu lupa.";
			}
			else
			{
				messageNoUserAccess = "Användaren saknar behörighet.";
			}
			MessageBox.Show(messageNoUserAccess, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}
		
		/// <summary>
		/// Reduces an address to a few readable words. Input without a period comes back unchanged.
		/// Otherwise periods become spaces and everything from the first @ on is dropped. Only
		/// words longer than four characters with no colon, slash or comma are kept, joined by
		/// spaces. If nothing survives, the original input is returned.
		/// </summary>
		private string GetStringFromInternetAddress(string address)
		{
			string originalString = address;
			if (!address.Contains("."))
			{
				return address;
			}
			address = address.Replace(".", " ");
			for (int index = 0; index < address.Length; index++)
			{
				if (string.Equals(address.Substring(index, 1), "@"))
				{
					address = address.Substring(0, index);
					break;
				}
			}
			if (string.IsNullOrEmpty(address.Trim()))
			{
				return originalString;
			}
			string[] words = GetWords(address, " ");
			string internetAddress = "";
			for (int index = 0; index < words.Length; index++)
			{
				if (words[index].Length > 4 && !words[index].Contains(":") && !words[index].Contains("/") && !words[index].Contains(","))
				{
					if (internetAddress != "")
					{
						internetAddress += " ";
					}
					internetAddress += words[index];
				}
			}
			if (string.Equals(internetAddress, ""))
			{
				return originalString;
			}
			return internetAddress;
		}
		
		/// <summary>
		/// Appends one record to ErrorLog.bin in binDirectory: the timestamp text, the internal
		/// message and the exception message. Each is written as a length-prefixed BinaryWriter
		/// string, so readers must read the three strings in this order. A failed attempt sleeps
		/// timeBetweenSaveLoad and retries, up to maxSaveAttempts times. Returns true on the first
		/// success and false once the attempts run out.
		/// </summary>
		private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
		{
			FileStream fileStream = null;
			for (int attempt = 0; attempt < maxSaveAttempts; attempt++)
			{
				try
				{
					fileStream = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);
					BinaryWriter binaryWriter = new BinaryWriter(fileStream);
					binaryWriter.Write(dateTime.ToString());
					binaryWriter.Write(internalError);
					binaryWriter.Write(exceptionError);
					fileStream.Close();
					return true;
				}
				catch (Exception)
				{
					// fileStream is null if the constructor threw; the empty catch absorbs the
					// resulting exception.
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
		/// Pair ProcessStart with ProcessStop around long work; together they only swap this form's
		/// cursor.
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
		/// Round-off amount: the incl-VAT price as formatted by ConvertToPrice with its true flag,
		/// minus the VAT and excl-VAT prices formatted with false. Before each parse, any comma or
		/// period in ConvertToPrice's output becomes the current culture's decimal mark. A nonzero
		/// result is then moved 0.00001 further from zero.
		/// </summary>
		private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
		{
			bool defaultDecimal = true;
			string decimalCharacter = "";
			string sample = Convert.ToString(1.2);
			if (sample.Contains(",") == defaultDecimal)
			{
				decimalCharacter = ",";
			}
			if (sample.Contains(".") == defaultDecimal)
			{
				decimalCharacter = ".";
			}
			double vatValue = Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", decimalCharacter).Replace(".", decimalCharacter));
			double priceExcl = Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", decimalCharacter).Replace(".", decimalCharacter));
			double roundOff = Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", decimalCharacter).Replace(".", decimalCharacter)) - vatValue - priceExcl;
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
		/// Accepts letters, digits, the period and the punctuation ! # $ % &amp; ' * + - / = ? ^ _
		/// ` { | } ~. The @ sign is accepted only when email is true. Encoding.ASCII turns each
		/// non-ASCII character into '?' (63), which is in the accepted set.
		/// </summary>
		private bool CheckValidInternetCharacters(string @string, bool email)
		{
			bool defaultEmail = true;
			byte[] bytes = Encoding.ASCII.GetBytes(@string);
			for (int index = 0; index < bytes.Length; index++)
			{
				byte b = bytes[index];
				if (b != 46 && ((b <= 64 || b >= 91) && ((b <= 96 || b >= 123) && ((b <= 47 || b >= 58) && (b != 33 && ((b <= 34 || b >= 40) && b != 42 && b != 43 && b != 45 && b != 47 && b != 61 && b != 63 && (b != 64 || email != defaultEmail) && ((b <= 93 || b >= 97) && ((b <= 122 || b >= 127) && b != 140 && b != 142 && b != 156 && b != 158 && b != 159 && b < 192))))))))
				{
					return false;
				}
			}
			return true;
		}
		
		/// <summary>
		/// The default treats the text as an e-mail address, so @ is accepted.
		/// </summary>
		private bool CheckValidInternetCharacters(string @string)
		{
			return CheckValidInternetCharacters(@string, true);
		}
		
		/// <summary>
		/// The step grows with the value so the arrows move by about one leading digit. Below 20
		/// the step is 1, below 200 it is 10, and so on up to 10000 below 200000. At 200000 or more
		/// the increment is left unchanged.
		/// </summary>
		private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
		{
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
		
		/// <summary>
		/// Marks a label as edited by recoloring it with colorChangedText.
		/// </summary>
		private void ValidateLabelChange(Label label)
		{
			label.ForeColor = colorChangedText;
		}
		
		/// <summary>
		/// Only the drop-down calendar colors change; the picker's own text keeps its color.
		/// </summary>
		private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
		{
			dateTimePicker.CalendarTitleForeColor = colorChangedText;
			dateTimePicker.CalendarForeColor = colorChangedText;
		}
		
		/// <summary>
		/// Trims the input and strips leading zeros, so an all-zero input such as "000" becomes an
		/// empty string, not "0". The removed counter caps the loop at the original length.
		/// </summary>
		private string RemoveInitialZeros(string @string)
		{
			@string = @string.Trim();
			int length = @string.Length;
			int removed = 0;
			if (0 < length)
			{
				while (@string.Length > 0 && string.Equals(@string.Substring(0, 1), "0"))
				{
					@string = @string.Substring(1, @string.Length - 1);
					removed++;
					if (removed >= length)
					{
						break;
					}
				}
			}
			return @string;
		}
	}
}
