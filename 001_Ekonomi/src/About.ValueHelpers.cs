/*
 * Helper methods for the About form: they keep a window on the desktop and rescale its minimum
 * size, clean and clamp numeric text, compute modulus-11 check digits, do price, discount and VAT
 * arithmetic, grow arrays, report OS and network details, and append error log entries. The
 * methods share form-level state rather than passing it around: selectedLanguage picks the message
 * text, autoScaleRatioX/Y drive minimum-size scaling, and binDirectory, maxSaveAttempts and
 * timeBetweenSaveLoad control error logging. Several helpers call each other, for example
 * GetInformationIpAddress logs through SaveErrorLogEntry, and the numeric overloads all forward to
 * one full version.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Net;
using System.Management;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace Ekonomi
{
	public partial class About : Form
	{
		/// <summary>
		/// Moves and resizes a form so it fits the desktop, then, when the display scale is above
		/// 1, enlarges its MinimumSize. Usable width is the sum of every screen's working-area
		/// width, while usable height comes from the primary screen only and stays 700 if no screen
		/// is marked primary. ratioX and ratioY set how much of the scale excess is applied.
		/// </summary>
		private void CheckFormValues(Form form, double ratioX, double ratioY)
		{
			bool itemWorkingArea=true;
			int index;
			int screenWidth;
			string return_string="";
			int height = 700;
			screenWidth = 0;
			checked
			{
				// Screens are added side by side, so a form on a second monitor to the right still
				// counts as inside the width.
				foreach (Screen item in Screen.AllScreens)
				{
					if (item.Primary == itemWorkingArea)
					{
						height = item.WorkingArea.Height;
					}
					screenWidth = item.WorkingArea.Width + screenWidth;
				}
				// A top-left corner within 3 pixels of the usable edges, or beyond them, counts as
				// off-screen and triggers the prompt. Answering No returns at once and also skips
				// every later size and scaling step.
				if (screenWidth < form.Location.X + 3 || height < form.Location.Y + 3) 
				{

					if (selectedLanguage == "en")
					{
						return_string = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
					}
					else if (selectedLanguage == "no")
					{
						return_string = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
					}
					else if (selectedLanguage == "de")
					{
						return_string = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
					}
					else if (selectedLanguage == "fi")
					{
						return_string = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
					}
					else
					{
						return_string = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
					}
					if (MessageBox.Show(this, return_string, GetMessageTitle(return_string), MessageBoxButtons.YesNo, MessageBoxIcon.Question)==DialogResult.No)
					{
						return;
					}
					form.Location = new Point(3, 3);
				}
				// Pulls the form left so its right edge fits, never placing it closer than 3
				// pixels to the left edge. For example, width 1920 and form width 800 give X =
				// 1120.
				if (form.Location.X + form.Width > screenWidth)
				{
					index = screenWidth - form.Width;
					if (index < 3)
					{
						index = 3;
					}
					form.Location = new Point(index, form.Location.Y);
				}
				if (form.Location.Y + form.Height > height)
				{
					index = height - form.Height;
					if (index < 3)
					{
						index = 3;
					}
					form.Location = new Point(form.Location.X, index);
				}
				// A location left of or above the virtual screen's origin is reset to 3, even when
				// a monitor sits at negative coordinates.
				if (form.Location.X < SystemInformation.VirtualScreen.Left)
				{
					form.Location = new Point(3, form.Location.Y);
				}
				if (form.Location.Y < SystemInformation.VirtualScreen.Top)
				{
					form.Location = new Point(form.Location.X, 3);
				}
				// A form larger than the desktop shrinks to the usable size minus 6, but never
				// below its MinimumSize.
				if (form.Width > screenWidth)
				{
					index = screenWidth - 6;
					if (index < form.MinimumSize.Width)
					{
						index = form.MinimumSize.Width;
					}
					form.Size = new Size(new Point(index, form.Height));
				}
				if (form.Height > height)
				{
					index = height - 6;
					if (index < form.MinimumSize.Height)
					{
						index = form.MinimumSize.Height;
					}
					form.Size = new Size(new Point(form.Width, index));
				}
				// A form whose minimum and maximum sizes are equal in both directions is
				// fixed-size and is left alone.
				if (autoScaleRatioX > 1.0 || autoScaleRatioY > 1.0)
				{
					if (form.MinimumSize.Width == form.MaximumSize.Width && form.MinimumSize.Height == form.MaximumSize.Height)
					{
						return;
					}
					// Only the part of the scale above 1 is multiplied by the ratio. For example,
					// autoScaleRatioX 1.5 and ratioX 0.25 give 1.125, so a minimum width of 400
					// becomes 450, capped at MaximumSize when that is set (greater than 0).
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
					return;
				}
			}
		}

		/// <summary>
		/// Default ratios: a quarter of the extra scale horizontally and half of it vertically.
		/// </summary>
		private void CheckFormValues(Form form)
		{
			CheckFormValues(form, 0.25, 0.5);
		}

		/// <summary>
		/// Computes a modulus-11 check digit for the digits in number. Non-digits are stripped
		/// first, and an empty result returns "". With no multipliers, weights 2 to 7 repeat from
		/// the rightmost digit. Otherwise the multiplier digits are used in order, starting at the
		/// rightmost digit. A result of 10 returns charX.
		/// </summary>
		private string GetMod11(string number, string multipliers, string charX)
		{
			int[] digits;
			double remainder;
			int sum;
			short weight;
			short index;
			int repeatCount;
			checked
			{
				multipliers = OnlyKeepNumbersInString(multipliers);
				number = OnlyKeepNumbersInString(number);
				if (string.IsNullOrEmpty(number))
				{
					return "";
				}
				// The multiplier string is doubled until it is at least as long as the number, so
				// Substring(index, 1) below stays in range. A single multiplier digit is
				// repeated too.
				if (multipliers.Length > 0)
				{
					repeatCount = 0;
					while (multipliers.Length < number.Length)
					{
						multipliers = multipliers + multipliers;
						repeatCount = repeatCount + 1;
					}
				}
				// digits holds the number reversed, so digits[0] is the rightmost digit and the
				// weights start from the right.
				digits = new int[number.Length];
				for (int i = 0; i < digits.Length; i = unchecked(i + 1))
				{
					digits[i] = 0;
				}
				index = 0;
				while (index < number.Length)
				{
					digits[index] = Convert.ToInt32(number.Substring(number.Length - index - 1, 1));
					index = (short)(index + 1);
				}
				weight = 2;
				sum = 0;
				if (multipliers == "")
				{
					for (index = 0; index < digits.Length; index = (short)(index + 1))
					{
						sum = digits[index] * weight + sum;
						weight = (short)(weight + 1);
						if (weight > 7)
						{
							weight = 2;
						}
					}
				}
				else
				{
					// The first multiplier digit pairs with the rightmost number digit. For
					// example, multipliers "21" and number "345" give 5*2 + 4*1 + 3*2 = 20.
					for (index = 0; index < digits.Length; index = (short)(index + 1))
					{
						sum = Convert.ToInt32(multipliers.Substring(index, 1)) * digits[index] + sum;
					}
				}
				// The fractional part of sum/11 stands in for the remainder: remainder = fraction
				// * 11.
				double quotient = (double)sum / 11.0;
				remainder = quotient - Convert.ToDouble(sum / 11);
			}
			// An exact multiple of 11 has check digit "0". The tolerance absorbs floating-point
			// error.
			if (remainder < 0.001 && remainder > -0.001)
			{
				return "0";
			}
			// Worked through for "123" with default weights: sum = 3*2 + 2*3 + 1*4 = 16, fraction
			// ≈ 0.4545, and 11 - 5 = 6, so "6" is returned. Convert.ToInt16 rounds to the nearest
			// whole number, which removes leftover floating-point error.
			remainder = 11.0 - remainder * 11.0;
			// A remainder of 1 gives 10, which has no single digit and so returns charX ("X" by
			// default).
			if (Convert.ToInt16(remainder) == 10)
			{
				return charX;
			}
			short checkDigit = Convert.ToInt16(remainder);
			return checkDigit.ToString();
		}

		private string GetMod11(string number, string multipliers)
		{
			return GetMod11(number, multipliers, "X");
		}

		private string GetMod11(string number)
		{
			return GetMod11(number, "");
		}

		/// <summary>
		/// Digit filtering only: max 0 means no clamping, so min never matters either.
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
		/// Keeps only digits, plus a leading '-' when allowNegative is set or min is negative and
		/// it is the first character after trimming. Clamping to [min, max] happens only when max
		/// &gt; 0 or min &lt; 0. Text that does not parse clamps as 0.
		/// </summary>
		private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, long max, long min)
		{
			bool allowMinus=true;
			string string2;
			long return_long;
			short index;
			string return_string;
			bool check_allowNeg;
			// A '-' is accepted when negatives are allowed explicitly or implied by a negative
			// min.
			if (min >= 0 && !allowNegative)
			{
				check_allowNeg = false;
			}
			else
			{
				check_allowNeg = true;
			}
			@string = @string.Trim();
			return_string = "";
			checked
			{
				index = 0;
				if (@string.Length > 0)
				{
					do
					{
						string2 = @string.Substring(index, 1);
						// The '-' test uses index == 0, so only a minus as the very first
						// character of the trimmed text is kept. "-12-3" becomes "-123".
						if (string2 == "0" || string2 == "1" || string2 == "2" || string2 == "3" || string2 == "4" || string2 == "5" || string2 == "6" || string2 == "7" || string2 == "8" || string2 == "9" || string2 == "-" && check_allowNeg == allowMinus && index == 0)
						{
							return_string = return_string + string2;
						}
						index = (short)(index + 1);
					}
					while (index < @string.Length);
				}
				// For example, "12a34" with max 1000 and min 0 filters to "1234" and returns
				// "1000". An empty filtered string with max 10 returns "0".
				if (max > 0 || min < 0)
				{
					return_long = 0L;
					try
					{
						// A lone "-" or a value too large for long makes the parse throw, and the
						// value stays 0 before clamping.
						return_long = Convert.ToInt64(return_string);
					}
					catch (Exception)
					{
					}
					unchecked
					{
						if (return_long > max)
						{
							return_long = max;
						}
						else if (return_long < min)
						{
							return_long = min;
						}
						return_string = return_long.ToString();
						return return_string;
					}
				}
				return return_string;
			}
		}

		/// <summary>
		/// With allowNegative the range is symmetric, [-max, max]. Otherwise it is [0, max]. A max
		/// of 0 turns clamping off.
		/// </summary>
		private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, long max)
		{
			bool flag = true;
			if (allowNegative == flag)
			{
				return GetIntFromString(@string, true, max, checked(-max));
			}
			return GetIntFromString(@string, allowNegative, max, 0);
		}

		private string GetDoubleFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative)
		{
			return GetDoubleFromString(@string, allowNegative, 0.0);
		}

		private string GetDoubleFromString(string @string)
		{
			return GetDoubleFromString(@string, false);
		}

		/// <summary>
		/// Keeps digits, the first ',' or '.', and a leading '-' when allowNegative is set. Later
		/// separators are dropped, so "1.234,5" becomes "1.2345". With max 0 the filtered text is
		/// returned as is. Otherwise it is parsed and clamped.
		/// </summary>
		private string GetDoubleFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, double max)
		{
			bool allowNegativeTrue=true;
			string string_part;
			string return_string;
			short index;
			double return_double;
			double dblMin;
			string check_separator;
			bool check_allowDecimalSeparatorAlreadyIsUsed=false;
			@string = @string.Trim();
			return_string = "";
			checked
			{
				index = 0;
				if (@string.Length > 0)
				{
					do
					{
						string_part = @string.Substring(index, 1);
						if (string_part == "0" || string_part == "1" || string_part == "2" || string_part == "3" || string_part == "4" || string_part == "5" || string_part == "6" || string_part == "7" || string_part == "8" || string_part == "9")
						{
							return_string = return_string + string_part;
						}
						else if (string_part != "-" || allowNegative != allowNegativeTrue || index != 0)
						{
							if ((string_part == "," || string_part == ".") && !check_allowDecimalSeparatorAlreadyIsUsed)
							{
								return_string = return_string + string_part;
								check_allowDecimalSeparatorAlreadyIsUsed = true;
							}
						}
						else
						{
							return_string = return_string + string_part;
						}
						index = (short)(index + 1);
					}
					while (index < @string.Length);
				}
				if (max != 0.0)
				{
					double separatorSample = 12.34;
					check_separator = separatorSample.ToString();
					if (check_separator.Contains(","))
					{
						return_string = return_string.Replace(".", ",");
					}
					else if (check_separator.Contains("."))
					{
						return_string = return_string.Replace(",", ".");
					}
					return_double = 0;
					try
					{
						return_double = Convert.ToDouble(return_string);
					}
					catch (Exception)
					{
					}
					unchecked
					{
						// The upper bound is max. The lower bound is -max when negatives are
						// allowed, and 0 otherwise. Text that fails to parse becomes 0 and is then
						// clamped.
						if (return_double > max)
						{
							return_double = max;
						}
						if (allowNegative == allowNegativeTrue)
						{
							dblMin = -max;
							if (return_double < dblMin)
							{
								return_double = dblMin;
							}
						}
						else if (!allowNegative && return_double < 0)
						{
							return_double = 0;
						}
					}
					return_string = return_double.ToString();
					return return_string;
				}
				return return_string;
			}
		}

		/// <summary>
		/// Strings shorter than 12 characters must parse as a long greater than zero. Longer
		/// strings are checked in 10-character chunks, each of which must parse as a long. Each
		/// chunk fits easily, whatever the total length.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool CheckIntString(string @string)
		{
			if (@string.Length < 12)
			{
				try
				{
					if (Convert.ToInt64(@string) > 0)
					{
						return true;
					}
					return false;
				}
				catch (Exception)
				{
					return false;
				}
			}
			// For example, 25 characters give 3 chunks covering positions 0 to 29. The zero
			// padding appended next keeps the last Substring in range.
			short partCount = checked((short)(@string.Length / 10 + 1));
			@string = @string + "000000000000000000000";
			checked
			{
				for (short part = 0; part < partCount; part = (short)(part + 1))
				{
					string expression = @string.Substring(part * 10, 10);
					try
					{
						Convert.ToInt64(expression);
					}
					catch (Exception)
					{
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Removes every selected item, then selects the item that now occupies the lowest removed
		/// index, or the last item when that index is past the end, and gives the list focus.
		/// </summary>
		private void RemoveSelectedItems(ListView listView)
		{
			bool itemListView=true;
			int index;
			int check_selectedIndex = checked(listView.Items.Count - 1);
			checked
			{
				for (index = listView.Items.Count - 1; index > -1; index = unchecked(index + -1))
				{
					// The loop runs backward so that RemoveAt does not shift items not yet
					// visited. For example, with items 0 to 4 and 1 and 3 selected, the lowest
					// index ends as 1, so the old item 2 becomes selected.
					if (listView.Items[index].Selected == itemListView)
					{
						int lowestIndex;
						if (index >= check_selectedIndex)
						{
							lowestIndex = check_selectedIndex;
						}
						else
						{
							lowestIndex = index;
						}
						check_selectedIndex = lowestIndex;
						listView.Items.RemoveAt(index);
					}
				}
				// If nothing was selected, check_selectedIndex keeps its start value, Count - 1,
				// and the last item is selected.
				if (listView.Items.Count >= 1)
				{
					if (listView.Items.Count - 1 < check_selectedIndex)
					{
						listView.Items[listView.Items.Count - 1].Selected = true;
					}
					else
					{
						listView.Items[check_selectedIndex].Selected = true;
					}
					listView.Select();
				}
			}
		}

		/// <summary>
		/// Builds "platform major.minor.revision.build" from Environment.OSVersion and appends a
		/// Windows product name for known major, minor and build combinations. Any platform not
		/// matched is labelled "WinCE".
		/// </summary>
		private string GetInformationOsVersion()
		{
			string string1;
			short lowBuildInt;
			short lowMinorInt;
			short lowMajorInt;
			Version version;
			checked
			{
				OperatingSystem operatingSystem = Environment.OSVersion;
				if (operatingSystem.Platform == PlatformID.Win32NT)
				{
					string1 = "Win32NT";
				}
				else if (operatingSystem.Platform == PlatformID.Win32S)
				{
					string1 = "Win32S";
				}
				else if (operatingSystem.Platform == PlatformID.Win32Windows)
				{
					string1 = "Win32Windows";
				}
				else
				{
					string1 = "WinCE";
				}
				version = operatingSystem.Version;
				Version obj = version;
				if (obj != null)
				{
					lowMajorInt = (short)obj.Major;
					lowMinorInt = (short)obj.Minor;
					lowBuildInt = (short)obj.Build;
					int lowRevInt = obj.Revision;
					// The string puts the revision before the build number, and callers that parse
					// it must use that order.
					string baseString = string1 + " " + lowMajorInt.ToString() + "." + lowMinorInt.ToString() + "." + lowRevInt.ToString() + "." + lowBuildInt.ToString();
					string1 = baseString;
					if (lowMajorInt == 4)
					{
						if (lowMinorInt == 1)
						{
							string1 = baseString + " (WinNT)";
						}
						else if (lowMinorInt == 10)
						{
							string1 = baseString + " (Windows 98)";
						}
						else if (lowMinorInt == 90)
						{
							string1 = baseString + " (Windows Me)";
						}
					}
					else if (lowMajorInt == 5)
					{
						if (lowMinorInt == 0)
						{
							string1 = baseString + " (Windows 2000)";
						}
						else if (lowMinorInt == 1)
						{
							if (lowBuildInt == 2600)
							{
								string1 = baseString + " (Windows XP)";
							}
						}
						else if (lowMinorInt == 2)
						{
							if (lowBuildInt == 3790)
							{
								string1 = baseString + " (Windows XP 64-bit)";
							}
						}
					}
					else if (lowMajorInt == 6)
					{
						if (lowMinorInt == 0)
						{
							if (lowBuildInt == 6000)
							{
								string1 = baseString + " (Vista / Win2008Server)";
							}
						}
						else if (lowMinorInt == 1)
						{
							if (lowBuildInt >= 7600)
							{
								string1 = baseString + " (Windows 7 / Win2008Server R2)";
							}
						}
						else if (lowMinorInt == 2)
						{
							string1 = baseString + " (Windows 8 / Win2012Server)";
						}
						else if (lowMinorInt == 3)
						{
							string1 = baseString + " (Windows 8.1 / Win2012Server R2)";
						}
					}
					else if (lowMajorInt == 10)
					{
						string1 = baseString + " (Windows 10)";
					}
				}
			}
			return string1;
		}

		private string GetInformationIpAddress()
		{
			string[] strArray;
			short index;
			string ipAddressString;
			string hostName = "";
			try
			{
				hostName = Dns.GetHostName();
			}
			catch (Exception ex)
			{
				SaveErrorLogEntry(DateTime.Now, "Exception on System::Net::Dns::GetHostName()", ex.Message);
				return "";
			}
			IPHostEntry hostEntry = Dns.GetHostEntry(hostName);
			checked
			{
				for (index = 0; index < hostEntry.AddressList.Length; index = (short)(index + 1))
				{
					ipAddressString = hostEntry.AddressList[index].ToString();
					// Meeting the loopback address ends the search with "", even if a later entry
					// would qualify.
					if (ipAddressString == "127.0.0.1")
					{
						return "";
					}
					// Each of the four parts must have at most 3 characters and parse as a number
					// below 1000. A part that does not parse throws, and the address is skipped.
					string whole = ipAddressString.Replace(".", " ");
					if (CountWords(whole) == 4)
					{
						strArray = GetWords(whole);
						if (strArray[0].Length < 4 && strArray[1].Length < 4 && strArray[2].Length < 4 && strArray[3].Length < 4)
						{
							try
							{
								if (Convert.ToInt16(strArray[0]) < 1000 && Convert.ToInt16(strArray[1]) < 1000 && Convert.ToInt16(strArray[2]) < 1000 && Convert.ToInt16(strArray[3]) < 1000)
								{
									return ipAddressString;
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
		/// Returns "" for null, replaces apostrophes with an acute accent and curly braces with
		/// parentheses, and then cuts the text to maxLength characters.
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
			checked
			{
				if (text.Length > maxLength)
				{
					text = text.Substring(0, maxLength);
				}
				return text;
			}
		}

		/// <summary>
		/// 999999999 acts as no length limit.
		/// </summary>
		private string ProperSqlString(string text)
		{
			return ProperSqlString(text, 999999999);
		}

		/// <summary>
		/// discount is a percentage. With billIntervallDays under 1, billIntervall counts months of
		/// a yearly price; otherwise days out of 366. For example, price 1200, amount 2, discount
		/// 10 and 3 months give 2*3*1200*0.9/12 = 540.00.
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
			// Rounds to two decimals through Convert.ToInt64, which rounds halves to the nearest
			// even number.
			return Convert.ToDouble(Convert.ToInt64((total * 100.0))) / 100.0;
		}

		/// <summary>
		/// vat is a percentage: 100 at 25 gives 125.
		/// </summary>
		private double CalculatePriceInclVat(double price, double vat)
		{
			double priceInclVat = (vat + 100.0) * price / 100.0;
			return priceInclVat;
		}

		/// <summary>
		/// Inverse of CalculatePriceInclVat: 125 at 25 gives 100/125 * 125 = 100.
		/// </summary>
		private double CalculatePriceExclVat(double priceIncl, double vat)
		{
			double priceExclVat = 100.0 / (vat + 100.0) * priceIncl;
			return priceExclVat;
		}

		/// <summary>
		/// VAT amount on a net price, rounded to two decimals: 80 at 25 gives 20.00.
		/// </summary>
		private double CalculateVat(double price, double vat)
		{
			double vatAmount = price * vat / 100.0;
			return (Convert.ToDouble(Convert.ToInt64(vatAmount * 100.0)) / 100.0);
		}

		/// <summary>
		/// price * amount minus a discount percentage, rounded to two decimals: 10 * 3 at 10 %
		/// gives 27.00.
		/// </summary>
		private double CalculateServicePrice(double price, double amount, double discount)
		{
			return (Convert.ToDouble(Convert.ToInt64(price * amount * ((100.0 - discount) / 100.0) * 100.0)) / 100.0);
		}

		/// <summary>
		/// Each Increase...Array method returns a new array, longer by increase, with the old
		/// values copied and new slots set to a default: "", 0 or false. A negative increase
		/// throws.
		/// </summary>
		private string[] IncreaseStringArray(string[] oldArray, int increase)
		{
			checked
			{
				int length = oldArray.Length;
				string[] increasedArray = new string[length + increase];
				for (int i = 0; i < oldArray.Length; i = unchecked(i + 1))
				{
					increasedArray[i] = oldArray[i];
				}
				for (int i = oldArray.Length; i < increasedArray.Length; i = unchecked(i + 1))
				{
					increasedArray[i] = "";
				}
				return increasedArray;
			}
		}

		private int[] IncreaseInt32Array(int[] oldArray, int increase)
		{
			checked
			{
				int length = oldArray.Length;
				int[] increasedArray = new int[length + increase];
				for (int i = 0; i < oldArray.Length; i = unchecked(i + 1))
				{
					increasedArray[i] = oldArray[i];
				}
				for (int i = oldArray.Length; i < increasedArray.Length; i = unchecked(i + 1))
				{
					increasedArray[i] = 0;
				}
				return increasedArray;
			}
		}

		private short[] IncreaseInt16Array(short[] oldArray, int increase)
		{
			checked
			{
				int length = oldArray.Length;
				short[] array = new short[length + increase];
				for (int i = 0; i < oldArray.Length; i = unchecked(i + 1))
				{
					array[i] = oldArray[i];
				}
				for (int i = oldArray.Length; i < array.Length; i = unchecked(i + 1))
				{
					array[i] = 0;
				}
				return array;
			}
		}

		private long[] IncreaseInt64Array(long[] oldArray, int increase)
		{
			checked
			{
				int length = oldArray.Length;
				long[] array = new long[length + increase];
				for (int i = 0; i < oldArray.Length; i = unchecked(i + 1))
				{
					array[i] = oldArray[i];
				}
				for (int i = oldArray.Length; i < array.Length; i = unchecked(i + 1))
				{
					array[i] = 0L;
				}
				return array;
			}
		}

		private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
		{
			checked
			{
				int length = oldArray.Length;
				bool[] array = new bool[length + increase];
				for (int i = 0; i < oldArray.Length; i = unchecked(i + 1))
				{
					array[i] = oldArray[i];
				}
				for (int i = oldArray.Length; i < array.Length; i = unchecked(i + 1))
				{
					array[i] = false;
				}
				return array;
			}
		}

		private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
		{
			checked
			{
				int length = oldArray.Length;
				DateTime[] array = new DateTime[length + increase];
				for (int i = 0; i < oldArray.Length; i = unchecked(i + 1))
				{
					array[i] = oldArray[i];
				}
				for (int i = oldArray.Length; i < array.Length; i = unchecked(i + 1))
				{
					// New date slots get the current time, not DateTime.MinValue.
					array[i] = System.DateTime.Now;
				}
				return array;
			}
		}

		private double[] IncreaseDoubleArray(double[] oldArray, int increase)
		{
			checked
			{
				int length = oldArray.Length;
				double[] array = new double[length + increase];
				for (int i = 0; i < oldArray.Length; i = unchecked(i + 1))
				{
					array[i] = oldArray[i];
				}
				for (int i = oldArray.Length; i < array.Length; i = unchecked(i + 1))
				{
					array[i] = 0.0;
				}
				return array;
			}
		}

		/// <summary>
		/// Finds when an agreement of repeating length-month periods really ends. When canceled,
		/// the notice runs cancelTime months from cancelDate, and the end moves forward one period
		/// at a time until it is at or after that date.
		/// </summary>
		private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, [MarshalAs(UnmanagedType.U1)] bool canceled, DateTime cancelDate, int cancelTime)
		{
			checked
			{
				if (!canceled)
				{
					// An uncanceled agreement gets an end 100 periods away.
					return agreementStart.AddMonths(length * 100);
				}
				short i = 0;
				DateTime endDate = agreementStart.AddMonths(length);
				DateTime check_cancelDate = cancelDate.AddMonths(cancelTime);
				// All 999 passes run, but the end date stops moving once it reaches the notice
				// date. For example, a start on 1 Jan, length 12, a cancel on 1 Mar of the next
				// year and cancelTime 3 give a notice date of 1 Jun next year, so the end moves
				// from 1 Jan next year to 1 Jan the year after.
				do
				{
					if (check_cancelDate > endDate)
					{
						endDate = agreementStart.AddMonths(length * (i + 2));
					}
					i = (short)(i + 1);
				}
				while (i < 999);
				return endDate;
			}
		}

		/// <summary>
		/// Shows the no-permission message in the language picked by selectedLanguage, with the
		/// fallback text for unknown codes, and strStandard_Message as caption.
		/// </summary>
		private void NoUserAccessMessage()
		{
			string @string;
			if (selectedLanguage == "en")
			{
				@string = "The user has no permission.";
			}
			else if (selectedLanguage == "no")
			{
				@string = "Brukeren mangler tillatelse.";
			}
			else if (selectedLanguage == "de")
			{
				@string = "Brugeren mangler tilladelse.";
			}
			else if (selectedLanguage == "fi")
			{
				@string = "Käyttäjälle puuttuu lupa.";
			}
			else
			{
				@string = "Användaren saknar behörighet.";
			}
			MessageBox.Show(@string, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		/// <summary>
		/// Reduces an address to its longer name parts. Dots become spaces, everything from '@' on
		/// is dropped, and words of more than 4 characters without ':', '/' or ',' are joined with
		/// spaces. The original text is returned whenever nothing usable is left.
		/// </summary>
		private string GetStringFromInternetAddress(string address)
		{
			short i;
			string return_string;
			string[] words;
			short index;
			string address2 = address;
			if (!address.Contains(".")){
				return address; // There is no valid domain name
			}
			address = address.Replace(".", " ");
			// Remove the part of the address from "@" and on
			index = 0;
			checked
			{
				if (address.Length > 0)
				{
					do
					{
						if (address.Substring(index, 1) == "@")
						{
							address = address.Substring(0, index);
							break;
						}
						index = (short)(index + 1);
					}
					while (index < address.Length);
				}
				if (string.IsNullOrEmpty(address.Trim()))
				{
					return address2; // There is no valid domain name
				}
				// Short parts such as "www" or "com" fail the length test. Parts that still
				// contain a scheme or path fail the character test.
				words = GetWords(address, " ");
				return_string = "";
				for (i = 0; i < words.Length; i = (short)(i + 1))
				{
					if (words[i].Length > 4 && words[i].Contains(":") == false && words[i].Contains("/") == false && words[i].Contains(",") == false)
					{
						if (return_string != "")
						{
							return_string = return_string + " ";
						}
						return_string = return_string + words[i];
					}
				}
				if (return_string == "")
				{
					return address2; // There is no valid domain name
				}
				return return_string;
			}
		}

		/// <summary>
		/// Appends the time, internal message and exception text as three length-prefixed strings
		/// to ErrorLog.bin under binDirectory. It tries up to maxSaveAttempts times, sleeping
		/// timeBetweenSaveLoad between tries, and returns true on the first success, false after
		/// all tries.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
		{
			checked
			{
				FileStream fileStream = null;
				int attempts = 0;
				while (attempts < maxSaveAttempts)
				{
					try
					{
						fileStream = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);
						BinaryWriter binaryWriter = new BinaryWriter(fileStream);
						// The time is stored as DateTime.ToString, so its format follows the
						// current culture.
						binaryWriter.Write(dateTime.ToString());
						binaryWriter.Write(internalError);
						binaryWriter.Write(exceptionError);
						fileStream.Close();
						return true;
					}
					catch (Exception)
					{
						// An error exists in writing/loading datafiles, there might be some other process opening it. Try again after waiting a while
						try
						{
							fileStream.Close();
						}
						catch (Exception)
						{
						}
						// If the FileStream constructor failed, fileStream is still null or the
						// old stream, and the Close above throws into the empty catch.
						Thread.Sleep((int)timeBetweenSaveLoad);
					}
					attempts = unchecked(attempts + 1);
				}
				try
				{
					fileStream.Close();
				}
				catch (Exception)
				{
				}
			}
			return false;
		}

		/// <summary>
		/// Pair with ProcessStop to show the wait cursor around long work.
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
		/// Returns the rounding difference: the price including VAT, rounded by ConvertToPrice,
		/// minus the rounded VAT and the rounded net price. A nonzero result is moved 0.00001
		/// further from zero, and zero stays zero.
		/// </summary>
		private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
		{
			bool itemUAC=true;
			string separator = "";
			double separatorSample = 1.2;
			string temp = Convert.ToString(separatorSample);
			double local = 0;
			if (temp.Contains(",") == itemUAC) {
				separator = ",";
			}
			if (temp.Contains(".") == itemUAC) {
				separator = ".";
			}
			dblVat = Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", separator).Replace(".", separator));
			dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", separator).Replace(".", separator));
			local = (Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", separator).Replace(".", separator)) - dblVat - dblPriceExcl);
			if (local > 0) {
				local += 0.00001;
			} else if (local < 0) {
				local -= 0.00001;
			}
			return local;
		}

		/// <summary>
		/// Returns false at the first byte outside the allowed set: ASCII letters, digits, '.' and
		/// a set of punctuation codes. '@' passes only when email is true. An empty string returns
		/// true.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool CheckValidInternetCharacters(string @string, [MarshalAs(UnmanagedType.U1)] bool email)
		{
			bool itemUAC=true;
			byte value;
			checked
			{
				byte[] array = Encoding.ASCII.GetBytes(@string);
				int length = array.Length;
				for (int i = 0; i < length; i = unchecked(i + 1))
				{
					value = array[i];
					if (value != 46 && (value <= 64 || value >= 91) && (value <= 96 || value >= 123) && (value <= 47 || value >= 58) && value != 33 && (value <= 34 || value >= 40) && value != 42 && value != 43 && value != 45 && value != 47 && value != 61 && value != 63 && (value != 64 || email != itemUAC) && (value <= 93 || value >= 97) && (value <= 122 || value >= 127) && value != 140 && value != 142 && value != 156 && value != 158 && value != 159 && (int)value < 192)
					{
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Defaults to email mode, so '@' is accepted.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool CheckValidInternetCharacters(string @string)
		{
			return CheckValidInternetCharacters(@string, true);
		}

		/// <summary>
		/// Sets the step size by order of magnitude: values below 20 step 1, below 200 step 10, and
		/// so on up to a step of 10000 below 200000. At 200000 and above the increment is left as
		/// it was. For example, 150 gets 10.
		/// </summary>
		private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
		{
			checked
			{
				int item = 20;
				int item2 = 1;
				int item3 = 200;
				int item4 = 10;
				int item5 = 2000;
				int item6 = 100;
				int item7 = 20000;
				int item8 = 1000;
				int item9 = 200000;
				int item10 = 10000;
				if ((decimal)item > numericUpDown.Value)
				{
					numericUpDown.Increment = item2;
					return;
				}
				if ((decimal)item3 > numericUpDown.Value)
				{
					numericUpDown.Increment = item4;
					return;
				}
				if ((decimal)item5 > numericUpDown.Value)
				{
					numericUpDown.Increment = item6;
					return;
				}
				if ((decimal)item7 > numericUpDown.Value)
				{
					numericUpDown.Increment = item8;
					return;
				}
				if ((decimal)item9 > numericUpDown.Value)
				{
					numericUpDown.Increment = item10;
				}
			}
		}

		/// <summary>
		/// Marks the label as edited with colorChangedText.
		/// </summary>
		private void ValidateLabelChange(Label label)
		{
			label.ForeColor = colorChangedText;
		}

		/// <summary>
		/// Only the calendar colours change, not the text box of the control.
		/// </summary>
		private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
		{
			dateTimePicker.CalendarTitleForeColor = colorChangedText;
			dateTimePicker.CalendarForeColor = colorChangedText;
		}

		/// <summary>
		/// Trims, then strips leading '0' characters: "0012" becomes "12", and "000" becomes "".
		/// </summary>
		private string RemoveInitialZeros(string @string)
		{
			@string = @string.Trim();
			checked
			{
				int length = @string.Length;
				for (int i = 0; i < length; i = unchecked(i + 1))
				{
					if (@string.Length <= 0)
					{
						break;
					}
					string expression = @string.Substring(0, 1);
					if (expression != "0")
					{
						break;
					}
					@string = @string.Substring(1);
				}
				return @string;
			}
		}
	}
}
