/*
 * Helpers for the picker form. One method keeps a form's position and size inside the combined
 * screen working area and scales its minimum size. Others reduce typed text to integer or decimal
 * strings with optional clamping, compute a modulus-11 check digit, and do price, VAT and discount
 * arithmetic rounded to two decimals. The rest grow typed arrays, build system and address
 * strings, and append error entries to a binary log with retries. The methods share form fields
 * such as selectedLanguage, autoScaleRatioX/Y, colorChangedText, binDirectory, maxSaveAttempts and
 * timeBetweenSaveLoad, and GetInformationIpAddress reports failures through SaveErrorLogEntry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Threading;
using System.Collections;
using System.IO;
using System.Drawing;
using System.Runtime.InteropServices;
using Microsoft.Win32;

using System.Net;
using System.Resources;

namespace Ekonomi
{
	public partial class ListViewPicker : Form
	{
		/// <summary>
		/// Desktop width is the sum of every screen's working-area width, so screens are treated as
		/// side by side. Height comes from the primary screen only and stays 700 if none is
		/// primary. Example: two screens 1920 wide, primary 1040 high, give a 3840 x 1040 area.
		/// </summary>
		private void CheckFormValues(Form form, double ratioX, double ratioY)
		{
			bool primary = true;
			int desktopWidth;
			string message;
			int left;
			int top;
			int desktopHeight = 700;
			desktopWidth = 0;
			IEnumerator enumerator = Screen.AllScreens.GetEnumerator();
			while (enumerator.MoveNext())
			{
				// Primary screen
				Screen screen = (Screen)enumerator.Current;
				if (screen.Primary == primary)
				{
					desktopHeight = screen.WorkingArea.Height;
				}
				desktopWidth = screen.WorkingArea.Width + desktopWidth;
			}
			// A form whose top-left corner is within 3 px of the area's right or bottom edge, or
			// past it, triggers a question. Answering No returns at once, so neither the size
			// checks nor the minimum-size scaling below run; Yes moves the form to (3,3).
			if (desktopWidth < form.Location.X + 3 || desktopHeight < form.Location.Y + 3)
			{
				if (this.selectedLanguage == "en")
				{
					message = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
				}
				else if (this.selectedLanguage == "no")
				{
					message = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
				}
				else if (this.selectedLanguage == "de")
				{
					message = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
				}
				else if (this.selectedLanguage == "fi")
				{
					message = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
				}
				else
				{
					message = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
				}
				if (MessageBox.Show(this, message, this.GetMessageTitle(message), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				{
					return;
				}
				form.Location = new Point(3, 3);
			}
			// The right edge is pulled back to the desktop edge but never left of X = 3. Example:
			// width 800 at X 3500 on a 3840-wide desktop gives X 3040.
			if (form.Width + form.Location.X > desktopWidth)
			{
				left = desktopWidth - form.Width;
				form.Location = new Point(Math.Max(left, 3), form.Location.Y);
			}
			if (form.Height + form.Location.Y > desktopHeight)
			{
				top = desktopHeight - form.Height;
				top = Math.Max(top, 3);
				form.Location = new Point(form.Location.X, top);
			}
			// VirtualScreen.Left is negative when a screen lies left of the primary, so only
			// positions beyond the whole virtual screen are reset.
			if (form.Location.X < SystemInformation.VirtualScreen.Left)
			{
				form.Location = new Point(3, form.Location.Y);
			}
			if (form.Location.Y < SystemInformation.VirtualScreen.Top)
			{
				form.Location = new Point(form.Location.X, 3);
			}
			// Oversized forms shrink to the desktop size less 6 px (a 3 px margin on each side),
			// but never below MinimumSize.
			if (form.Width > desktopWidth)
			{
				int width = desktopWidth - 6;
				if (width < form.MinimumSize.Width)
				{
					width = form.MinimumSize.Width;
				}
				form.Size = new Size(width, form.Height);
			}
			if (form.Height > desktopHeight)
			{
				int height = desktopHeight - 6;
				if (height < form.MinimumSize.Height)
				{
					height = form.MinimumSize.Height;
				}
				form.Size = new Size(form.Width, height);
			}
			// Only runs when the form is auto-scaled up. Forms whose minimum and maximum sizes are
			// equal in both directions are left alone.
			if (this.autoScaleRatioX > 1.0 || this.autoScaleRatioY > 1.0)
			{
				if (form.MinimumSize.Width == form.MaximumSize.Width && form.MinimumSize.Height == form.MaximumSize.Height)
				{
					return;
				}
				// Only the given fraction of the extra scale is applied. Example: autoScaleRatioX
				// 1.5 with ratioX 0.25 gives 1.125, so a minimum width of 400 becomes 450.
				double scaleX = (this.autoScaleRatioX - 1.0) * ratioX + 1.0;
				double scaleY = (this.autoScaleRatioY - 1.0) * ratioY + 1.0;
				int minWidth = form.MinimumSize.Width;
				int minHeight = form.MinimumSize.Height;
				if (form.MinimumSize.Width != form.MaximumSize.Width)
				{
					minWidth = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * scaleX);
					// A MaximumSize dimension of 0 means no upper limit, so the cap applies only
					// when it is positive.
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
		
		private void CheckFormValues(Form form)
		{
			// Width gets a quarter and height half of the auto-scale increase.
			CheckFormValues(form, 0.25, 0.5);
		}
		
		/// <summary>
		/// Both inputs are first reduced to digits, and an empty number gives "". Digits are read
		/// from the right. Without multipliers the weights cycle 2..7 starting at the rightmost
		/// digit; with multipliers, the multiplier at position i weights the i-th digit from the
		/// right. Example: "123" with no multipliers gives weights 3×2 + 2×3 + 1×4 = 16, and 16 mod
		/// 11 is 5, so the result is 11 − 5 = "6". A result of 10 is returned as charX.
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
				int count = 0;
				// Doubles the multiplier string until it is at least as long as the number, so
				// Substring(position, 1) in the weighted loop cannot run past its end.
				while (multipliers.Length < number.Length)
				{
					multipliers = multipliers + multipliers;
					count++;
				}
			}
			int[] digits = new int[number.Length];
			for (int index = 0; index < digits.Length; index++)
			{
				digits[index] = 0;
			}
			for (short position = 0; position < number.Length; position++)
			{
				// Index 0 holds the rightmost digit, so the weights line up from the right end of
				// the number.
				digits[position] = Convert.ToInt32(number.Substring(number.Length - position - 1, 1));
			}
			short weight = 2;
			int sum = 0;
			// Empty here only when the multiplier text held no digits.
			if (multipliers == "")
			{
				for (short position = 0; position < digits.Length; position++)
				{
					sum = digits[position] * weight + sum;
					weight++;
					weight = weight <= 7 ? weight : (short)2;
				}
			}
			else
			{
				for (short position = 0; position < digits.Length; position++)
				{
					sum = Convert.ToInt32(multipliers.Substring(position, 1)) * digits[position] + sum;
				}
			}
			double quotient = Convert.ToDouble(sum) / 11.0;
			// sum / 11 is integer division, so this is the fractional part of sum/11. It is
			// compared with a 0.001 tolerance to catch exact multiples despite floating-point
			// error.
			double remainder = quotient - Convert.ToDouble(sum / 11);
			if (remainder < 0.001 && remainder > -0.001)
			{
				return "0";
			}
			remainder = 11.0 - remainder * 11.0;
			// Convert.ToInt16 rounds to the nearest integer, so 4.9999 from floating-point error
			// still counts as 5.
			return Convert.ToInt16(remainder) == 10 ? charX : Convert.ToString(Convert.ToInt16(remainder));
		}
		
		private string GetMod11(string number, string multipliers)
		{
			return GetMod11(number, multipliers, "X");
		}
		
		private string GetMod11(string number)
		{
			return GetMod11(number, "", "X");
		}
		
		private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative)
		{
			// A max of 0 leaves the result unclamped unless a negative minimum is reached through
			// the three-argument overload.
			return GetIntFromString(@string, allowNegative, 0L);
		}
		
		private string GetIntFromString(string @string)
		{
			return GetIntFromString(@string, false, 0L);
		}
		
		/// <summary>
		/// Keeps only digits, plus a leading "-" when allowNegative is set or min is negative.
		/// When max or min limits are set the result is parsed and clamped to them, and text that
		/// does not parse becomes 0 before clamping.
		/// </summary>
		private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, long max, long min)
		{
			bool negativeAllowed = min < 0L || allowNegative;
			@string = @string.Trim();
			string result = "";
			for (short index = 0; index < @string.Length; index++)
			{
				string character = @string.Substring(index, 1);
				switch (character)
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
					result = result + character;
					break;
				default:
					// A minus sign is kept only as the first character of the trimmed text, so
					// "-12a3" gives "-123" and "1-2" gives "12".
					if (character == "-" && negativeAllowed == true && index == 0)
					{
						result = result + character;
					}
					break;
				}
			}
			// Empty text or a lone "-" fails to parse and becomes 0 before clamping. Example: max
			// 50 with "75" gives "50".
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
				result = Convert.ToString(value);
			}
			return result;
		}
		
		private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, long max)
		{
			// With negatives allowed the range is symmetric, so max 100 allows -100..100. With max
			// 0 both bounds are 0 and no clamping happens.
			return (!allowNegative) ? GetIntFromString(@string, allowNegative, max, 0L) : GetIntFromString(@string, true, max, -max);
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
		/// Keeps digits, a leading minus when allowed, and only the first "," or "." found, so
		/// "1.234,5" gives "1.2345". With max 0 this filtered text is returned as is, separator
		/// unchanged.
		/// </summary>
		private string GetDoubleFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, double max)
		{
			@string = @string.Trim();
			string character;
			string result = "";
			bool decimalFound = false;
			for (short index = 0; index < @string.Length; index++)
			{
				character = @string.Substring(index, 1);
				if (character != "0" && character != "1" && character != "2" && character != "3" && character != "4" && character != "5" && character != "6" && character != "7" && character != "8" && character != "9" && (character != "-" || !allowNegative || index != 0))
				{
					if (character == "," || character == ".")
					{
						if (!decimalFound)
						{
							result = result + character;
							decimalFound = true;
						}
					}
				}
				else
				{
					result = result + character;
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
				if (value > max)
				{
					value = max;
				}
				// Negative values are floored at -max when allowed, otherwise at 0. The result is
				// formatted again in the current culture.
				if (allowNegative)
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
				result = value.ToString();
			}
			return result;
		}
		
		[return: MarshalAs(UnmanagedType.U1)]
		private bool CheckIntString(string @string)
		{
			if (@string.Length >= 12)
			{
				// Long text is checked in 10-character blocks. Example: length 25 gives 3 blocks
				// covering 30 characters, and the appended zeros supply the characters past the
				// end. On this path a block only has to parse; it does not have to be positive.
				short parts = (short)(@string.Length / 10 + 1);
				@string += "000000000000000000000";
				for (short part = 0; part < parts; part++)
				{
					string section = @string.Substring(part * 10, 10);
					try
					{
						Convert.ToInt64(section);
					}
					catch (Exception)
					{
						return false;
					}
				}
				return true;
			}
			try
			{
				return Convert.ToInt64(@string) > 0L;
			}
			catch (Exception)
			{
				return false;
			}
		}
		
		private void RemoveSelectedItems(ListView listView)
		{
			bool selected = true;
			int index;
			int lowestIndex = listView.Items.Count - 1;
			checked
			{
				// Walking from the end means each removal shifts only indices already visited.
				for (index = listView.Items.Count - 1; index > -1; index += -1)
				{
					if (listView.Items[index].Selected == selected)
					{
						lowestIndex = ((index < lowestIndex) ? index : lowestIndex);
						listView.Items.RemoveAt(index);
					}
				}
				// The item that now sits at the lowest removed index is selected, or the last item
				// if the list became shorter. Example: items 0..4 with 1 and 3 selected leaves
				// three items and selects index 1, which was item 2. With nothing selected,
				// lowestIndex keeps its starting value and the last item is selected.
				if (listView.Items.Count >= 1)
				{
					if (listView.Items.Count - 1 < lowestIndex)
					{
						listView.Items[listView.Items.Count - 1].Selected = true;
					}
					else
					{
						listView.Items[lowestIndex].Selected = true;
					}
					listView.Select();
				}
			}
		}
		
		private string GetInformationOsVersion()
		{
			string text;
			System.OperatingSystem oSVersion = Environment.OSVersion;
			// Any platform other than the three listed is reported as "WinCE".
			switch (oSVersion.Platform)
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
			Version version = oSVersion.Version;
			// Unchecked, so casting version parts above 32767 to short wraps instead of throwing.
			unchecked
			{
				if (version != null)
				{
					short build = (short)version.Build;
					short major = (short)version.Major;
					short minor = (short)version.Minor;
					// The third part printed is the OS revision, kept as int.
					int revision = version.Revision;
					text = string.Concat(new string[]
					{
						text,
						" ",
						Convert.ToString(major),
						".",
						Convert.ToString(minor),
						".",
						Convert.ToString(revision),
						".",
						Convert.ToString(build)
					});
					// A name is appended only for the major/minor pairs listed, and some of them
					// also need an exact or minimum build. Other versions get the numbers alone.
					if (major == 4)
					{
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
					}
					else if (major == 5)
					{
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
						else if (minor == 2)
						{
							if (build == 3790)
							{
								text += " (Windows XP 64-bit)";
							}
						}
					}
					else if (major == 6)
					{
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
					}
					else if (major == 10)
					{
						text += " (Windows 10)";
					}
				}
				return text;
			}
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
				DateTime dateTime = DateTime.Now;
				this.SaveErrorLogEntry(dateTime, "Exception on System::Net::Dns::GetHostName()", ex.Message);
				return "";
			}
			// Exceptions from GetHostEntry are not caught here and reach the caller.
			IPHostEntry hostEntry = Dns.GetHostEntry(hostName);
			short index = 0;
			while (index < hostEntry.AddressList.Length)
			{
				string address = hostEntry.AddressList[index].ToString();
				// The loopback address ends the search with "" even if later entries would
				// qualify.
				if (address == "127.0.0.1")
				{
					return "";
				}
				string spacedAddress = address.Replace(".", " ");
				// Only an address whose dotted parts give exactly four words, each under 4
				// characters and parsing as a number below 1000, is returned. A failed parse is
				// swallowed and the next entry is tried.
				if (this.CountWords(spacedAddress) == 4)
				{
					string[] parts = this.GetWords(spacedAddress);
					if (parts[0].Length < 4 && parts[1].Length < 4 && parts[2].Length < 4 && parts[3].Length < 4)
					{
						try
						{
							if (Convert.ToInt16(parts[0]) < 1000 && Convert.ToInt16(parts[1]) < 1000 && Convert.ToInt16(parts[2]) < 1000 && Convert.ToInt16(parts[3]) < 1000)
							{
								return address;
							}
						}
						catch (Exception)
						{
						}
					}
				}
				index++;
			}
			return "";
		}
		
		/// <summary>
		/// Null gives "". Apostrophes become acute accents and braces become parentheses, and the
		/// text is then cut to maxLength. Example: "{O'Ne}" with max 5 gives "(O´Ne".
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
			return ProperSqlString(text, 999999999);
		}
		
		private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
		{
			// Turns a discount percentage into a factor, so 10 becomes 0.9.
			discount = (100.0 - discount) / 100.0;
			double total;
			// With fewer than 1 interval day, billIntervall counts months of a yearly price;
			// otherwise billIntervallDays counts days of a 366-day year. Example: price 1200,
			// amount 2, discount 10 and 3 months give 540; 30 days give 177.049…, which rounds to
			// 177.05.
			if (billIntervallDays < 1.0)
			{
				total = amount * billIntervall * price * discount / 12.0;
			}
			else
			{
				total = amount * billIntervallDays * price * discount / 366.0;
			}
			// Scaling by 100 and converting to Int64 rounds to the nearest cent, with .5 ties
			// going to the even value.
			return Convert.ToDouble(Convert.ToInt64(total * 100.0)) / 100.0;
		}
		
		private double CalculatePriceInclVat(double price, double vat)
		{
			// Unrounded. Example: 100 at 25 % VAT gives 125, and CalculatePriceExclVat turns 125
			// back into 100.
			return (vat + 100.0) * price / 100.0;
		}
		
		private double CalculatePriceExclVat(double priceIncl, double vat)
		{
			return 100.0 / (vat + 100.0) * priceIncl;
		}
		
		private double CalculateVat(double price, double vat)
		{
			// Rounded to cents. Example: 99.99 at 25 % gives 24.9975, stored as 25.00.
			return Convert.ToDouble(Convert.ToInt64(price * vat / 100.0 * 100.0)) / 100.0;
		}
		
		private double CalculateServicePrice(double price, double amount, double discount)
		{
			// Example: 19.99 × 3 with a 15 % discount gives 50.9745, stored as 50.97.
			return Convert.ToDouble(Convert.ToInt64(price * amount * ((100.0 - discount) / 100.0) * 100.0)) / 100.0;
		}
		
		/// <summary>
		/// Returns a new array of old length plus increase, with the old values copied and the new
		/// slots set to "" rather than null. The guards skip each loop when there is nothing to
		/// copy or fill. With a negative increase the copy loop indexes past the shorter array and
		/// throws.
		/// </summary>
		private string[] IncreaseStringArray(string[] oldArray, int increase)
		{
			int newLength = oldArray.Length + increase;
			string[] array = new string[newLength];
			int index = 0;
			if (0 < oldArray.Length)
			{
				do
				{
					array[index] = oldArray[index];
					index++;
				}
				while (index < oldArray.Length);
			}
			int newIndex = oldArray.Length;
			if (newIndex < array.Length)
			{
				do
				{
					array[newIndex] = "";
					newIndex++;
				}
				while (newIndex < array.Length);
			}
			return array;
		}
		
		/// <summary>
		/// Same copy-and-fill as IncreaseStringArray; new slots are 0.
		/// </summary>
		private int[] IncreaseInt32Array(int[] oldArray, int increase)
		{
			int newLength = oldArray.Length + increase;
			int[] array = new int[newLength];
			int index = 0;
			if (0 < oldArray.Length)
			{
				do
				{
					array[index] = oldArray[index];
					index++;
				}
				while (index < oldArray.Length);
			}
			int newIndex = oldArray.Length;
			if (newIndex < array.Length)
			{
				do
				{
					array[newIndex] = 0;
					newIndex++;
				}
				while (newIndex < array.Length);
			}
			return array;
		}
		
		/// <summary>
		/// Same copy-and-fill as IncreaseStringArray; new slots are 0.
		/// </summary>
		private short[] IncreaseInt16Array(short[] oldArray, int increase)
		{
			int newLength = oldArray.Length + increase;
			short[] array = new short[newLength];
			int index = 0;
			if (0 < oldArray.Length)
			{
				do
				{
					array[index] = oldArray[index];
					index++;
				}
				while (index < oldArray.Length);
			}
			int newIndex = oldArray.Length;
			if (newIndex < array.Length)
			{
				do
				{
					array[newIndex] = 0;
					newIndex++;
				}
				while (newIndex < array.Length);
			}
			return array;
		}
		
		/// <summary>
		/// Same copy-and-fill as IncreaseStringArray; new slots are 0.
		/// </summary>
		private long[] IncreaseInt64Array(long[] oldArray, int increase)
		{
			int newLength = oldArray.Length + increase;
			long[] array = new long[newLength];
			int index = 0;
			if (0 < oldArray.Length)
			{
				do
				{
					array[index] = oldArray[index];
					index++;
				}
				while (index < oldArray.Length);
			}
			int newIndex = oldArray.Length;
			if (newIndex < array.Length)
			{
				do
				{
					array[newIndex] = 0L;
					newIndex++;
				}
				while (newIndex < array.Length);
			}
			return array;
		}
		
		/// <summary>
		/// Same copy-and-fill as IncreaseStringArray; new slots are false.
		/// </summary>
		private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
		{
			int newLength = oldArray.Length + increase;
			bool[] array = new bool[newLength];
			int index = 0;
			if (0 < oldArray.Length)
			{
				do
				{
					array[index] = oldArray[index];
					index++;
				}
				while (index < oldArray.Length);
			}
			int newIndex = oldArray.Length;
			if (newIndex < array.Length)
			{
				do
				{
					array[newIndex] = false;
					newIndex++;
				}
				while (newIndex < array.Length);
			}
			return array;
		}
		
		private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
		{
			int newLength = oldArray.Length + increase;
			DateTime[] array = new DateTime[newLength];
			int index = 0;
			if (0 < oldArray.Length)
			{
				do
				{
					array[index] = oldArray[index];
					index++;
				}
				while (index < oldArray.Length);
			}
			int newIndex = oldArray.Length;
			if (newIndex < array.Length)
			{
				do
				{
					// DateTime.Now is read for each slot, so new entries can differ by the time
					// spent in the loop.
					DateTime dateTime = DateTime.Now;
					array[newIndex] = dateTime;
					newIndex++;
				}
				while (newIndex < array.Length);
			}
			return array;
		}
		
		/// <summary>
		/// Same copy-and-fill as IncreaseStringArray; new slots are 0.0.
		/// </summary>
		private double[] IncreaseDoubleArray(double[] oldArray, int increase)
		{
			int newLength = oldArray.Length + increase;
			double[] array = new double[newLength];
			int index = 0;
			if (0 < oldArray.Length)
			{
				do
				{
					array[index] = oldArray[index];
					index++;
				}
				while (index < oldArray.Length);
			}
			int newIndex = oldArray.Length;
			if (newIndex < array.Length)
			{
				do
				{
					array[newIndex] = 0.0;
					newIndex++;
				}
				while (newIndex < array.Length);
			}
			return array;
		}
		
		private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, [MarshalAs(UnmanagedType.U1)] bool canceled, DateTime cancelDate, int cancelTime)
		{
			// An agreement that is not canceled gets an end 100 periods ahead.
			if (!canceled)
			{
				return agreementStart.AddMonths(length * 100);
			}
			DateTime endDate = agreementStart.AddMonths(length);
			DateTime cancelLimit = cancelDate.AddMonths(cancelTime);
			short count = 0;
			// The end moves to the first whole period boundary on or after the cancel limit.
			// Example: length 12, start at month 0, cancel at month 14 with cancelTime 3 gives a
			// limit at month 17, so the end moves from 12 to 24. The loop always runs 999 times,
			// and a length of 0 never moves the end.
			do
			{
				if (cancelLimit > endDate)
				{
					endDate = agreementStart.AddMonths(length * (count + 2));
				}
				count++;
			}
			while (count < 999);
			return endDate;
		}
		
		private void NoUserAccessMessage()
		{
			string message;
			// Any language code not listed falls through to the last text.
			if (this.selectedLanguage == "en")
			{
				message = "The user has no permission.";
			}
			else if (this.selectedLanguage == "no")
			{
				message = "Brukeren mangler tillatelse.";
			}
			else if (this.selectedLanguage == "de")
			{
				message = "Brugeren mangler tilladelse.";
			}
			else if (this.selectedLanguage == "fi")
			{
				message = "Käyttäjälle puuttuu lupa.";
			}
			else
			{
				message = "Användaren saknar behörighet.";
			}
			MessageBox.Show(message, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
		
		private string GetStringFromInternetAddress(string address)
		{
			string originalAddress = address;
			// Text without a dot is returned unchanged.
			if (!address.Contains("."))
			{
				return address;
			}
			address = address.Replace(".", " ");
			short position = 0;
			if (0 < address.Length)
			{
				do
				{
					// Everything from the first "@" onward is dropped. If nothing but blanks is
					// left, the original text is returned.
					if (address.Substring(position, 1) == "@")
					{
						address = address.Substring(0, position);
						break;
					}
					position++;
				}
				while (position < address.Length);
			}
			if (string.IsNullOrEmpty(address.Trim()))
			{
				return originalAddress;
			}
			string[] words = this.GetWords(address, " ");
			string text = "";
			short index = 0;
			if (0 < words.Length)
			{
				do
				{
					// Keeps words longer than 4 characters with no ":", "/" or ",", joined by
					// single spaces. Example: "alpha.bravo42.com" gives "alpha bravo42". If no
					// word is kept, the original text is returned.
					if (words[index].Length > 4 && !words[index].Contains(":") && !words[index].Contains("/") && !words[index].Contains(","))
					{
						if (text != "")
						{
							text += " ";
						}
						text += words[index];
					}
					index++;
				}
				while (index < words.Length);
			}
			return (text == "") ? originalAddress : text;
		}
		
		[return: MarshalAs(UnmanagedType.U1)]
		private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
		{
			FileStream fs = null;
			int attempt = 0;
			// Each attempt appends the date text and both messages as length-prefixed strings. It
			// returns true on the first success and sleeps timeBetweenSaveLoad ms after each
			// failure.
			while (attempt < maxSaveAttempts)
			{
				try
				{
					fs = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);
					BinaryWriter bw = new BinaryWriter(fs);
					bw.Write(dateTime.ToString());
					bw.Write(internalError);
					bw.Write(exceptionError);
					fs.Close();
					return true;
				}
				catch (Exception)
				{
					try
					{
						// fs is null when opening the file failed, so Close is wrapped again.
						fs.Close();
					}
					catch (Exception)
					{
					}
					Thread.Sleep((int)timeBetweenSaveLoad);
				}
				attempt++;
			}
			try
			{
				fs.Close();
			}
			catch (Exception)
			{
			}
			return false;
		}
		
		public void ProcessStart()
		{
			// Should be paired with ProcessStop so the wait cursor does not stay on the form.
			Cursor = Cursors.WaitCursor;
		}
		
		public void ProcessStop()
		{
			Cursor = Cursors.Default;
		}
		
		private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
		{
			bool flag = true;
			string separator = "";
			string sample = Convert.ToString(1.2);
			if (sample.Contains(",") == flag)
			{
				separator = ",";
			}
			if (sample.Contains(".") == flag)
			{
				separator = ".";
			}
			dblVat = Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", separator).Replace(".", separator));
			dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", separator).Replace(".", separator));
			// The round-off is the rounded price including VAT minus the rounded VAT minus the
			// rounded price excluding VAT.
			double roundOff = Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", separator).Replace(".", separator)) - dblVat - dblPriceExcl;
			// A nonzero result is moved 0.00001 further from zero; zero stays 0.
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
		
		[return: MarshalAs(UnmanagedType.U1)]
		private bool CheckValidInternetCharacters(string @string, [MarshalAs(UnmanagedType.U1)] bool email)
		{
			// Checks each ASCII byte against the allowed values and returns false at the first
			// byte outside them. Empty text returns true.
			byte[] bytes = Encoding.ASCII.GetBytes(@string);
			foreach (byte b in bytes)
			{
				bool valid = b == 46
					|| (b > 64 && b < 91)
					|| (b > 96 && b < 123)
					|| (b > 47 && b < 58)
					|| b == 33
					|| (b > 34 && b < 40)
					|| b == 42 || b == 43 || b == 45 || b == 47 || b == 61 || b == 63
					|| (b == 64 && email)
					|| (b > 93 && b < 97)
					|| (b > 122 && b < 127)
					|| b == 140 || b == 142 || b == 156 || b == 158 || b == 159
					|| b >= 192;
				if (!valid)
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
		
		private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
		{
			int limit1 = 20;
			int step1 = 1;
			int limit2 = 200;
			int step2 = 10;
			int limit3 = 2000;
			int step3 = 100;
			int limit4 = 20000;
			int step4 = 1000;
			int limit5 = 200000;
			int step5 = 10000;
			// The step grows tenfold with the value range. Example: 350 gives an increment of 100.
			// At 200000 or more the current Increment is left unchanged.
			if (numericUpDown.Value < (decimal)limit1)
			{
				decimal increment = (decimal)step1;
				numericUpDown.Increment = increment;
			}
			else if (numericUpDown.Value < (decimal)limit2)
			{
				decimal increment = (decimal)step2;
				numericUpDown.Increment = increment;
			}
			else if (numericUpDown.Value < (decimal)limit3)
			{
				decimal increment = (decimal)step3;
				numericUpDown.Increment = increment;
			}
			else if (numericUpDown.Value < (decimal)limit4)
			{
				decimal increment = (decimal)step4;
				numericUpDown.Increment = increment;
			}
			else if (numericUpDown.Value < (decimal)limit5)
			{
				decimal increment = (decimal)step5;
				numericUpDown.Increment = increment;
			}
		}
		
		private void ValidateLabelChange(Label label)
		{
			// Marks the control as changed; nothing here resets the color.
			label.ForeColor = colorChangedText;
		}
		
		private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
		{
			dateTimePicker.CalendarTitleForeColor = colorChangedText;
			dateTimePicker.CalendarForeColor = colorChangedText;
		}

        private string RemoveInitialZeros(string @string)
        {
            // Trims, then strips leading zeros, so "0070" gives "70" and "000" gives "".
            @string = @string.Trim();
            int length = @string.Length;
            int removed = 0;
            if (0 < length)
            {
                while (@string.Length > 0 && @string.Substring(0, 1) == "0")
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
