/*
 * Shared helpers for the payment form: they keep windows on screen, compute check digits and
 * prices, clean up typed numbers, grow arrays, describe the host, and write to an error log. Most
 * methods are stand-alone and return new values. The ones that touch form state read the fields
 * selectedLanguage, autoScaleRatioX/Y, colorChangedText, binDirectory, maxSaveAttempts and
 * timeBetweenSaveLoad. Several methods have shorter overloads that fill in defaults and call the
 * full version, so any change to behaviour belongs in the longest overload.
 * GetInformationIpAddress logs a failed host-name lookup through SaveErrorLogEntry.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using Microsoft.Win32;
using System.Net;
using System.IO;
using System.Threading;
using System.Text;
using System.Data.SqlTypes;
using System.Drawing.Printing;

namespace Ekonomi
{
	public partial class PaymentInfo : System.Windows.Forms.Form
	{
		// Methods
		private void CheckFormValues(Form form, double ratioX, double ratioY)
		{
			// Adds up the working-area widths of all screens as if they sat side by side. Height
			// comes only from the primary screen, and stays 700 if no screen reports itself as
			// primary.
			int totalWidth;
			string message;
			int primaryHeight = 700;
			int lastScreen = Screen.AllScreens.Length - 1;
			totalWidth = 0;
			for (int i = 0; i <= lastScreen; i++)
			{
				Screen screen = Screen.AllScreens[i];
				if (screen.Primary)
				{
					primaryHeight = screen.WorkingArea.Height;
				}
				totalWidth = screen.WorkingArea.Width + totalWidth;
			}
			// A form counts as off-desktop when its top-left corner lies within 3 pixels of, or
			// beyond, the summed width or primary height.
			if (((totalWidth < (form.Location.X + 3)) || (primaryHeight < (form.Location.Y + 3))))
			{
				// The message is picked by language code: "en", "no", "de" and "fi" each have
				// their own text, and any other code gets the final fallback text.
				if ((selectedLanguage == "en"))
				{
					message = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
				}
				else
				{
					if ((selectedLanguage == "no"))
					{
						message = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
					}
					else
					{
						if ((selectedLanguage == "de"))
						{
							message = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
						}
						else
						{
							message = (((selectedLanguage == "fi")) ? "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?" : "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?");
						}
					}
				}
				// Answering No leaves the method at once, so none of the clamping or minimum-size
				// scaling below runs.
				if ((MessageBox.Show(this, message, GetMessageTitle(message), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No))
				{
					return;
				}
				form.Location = new Point(3, 3);
			}
			// A form that sticks out to the right is moved left so its right edge meets
			// totalWidth, but never closer than 3 pixels to the left edge. For example, width 800
			// on a 1280 desktop at X 600 becomes X 480.
			if ((form.Width + form.Location.X) > totalWidth)
			{
				int left = totalWidth - form.Width;
				left = (((left)>(3))?(left):(3));
				form.Location = new Point(left, form.Location.Y);
			}
			if ((form.Height + form.Location.Y) > primaryHeight)
			{
				int top = primaryHeight - form.Height;
				top = (((top)>(3))?(top):(3));
				form.Location = new Point(form.Location.X, top);
			}
			// Positions left of or above the virtual screen, which can be negative on
			// multi-monitor layouts, are reset to the 3-pixel margin.
			if ((form.Location.X < SystemInformation.VirtualScreen.Left))
			{
				form.Location = new Point(3, form.Location.Y);
			}
			if ((form.Location.Y < SystemInformation.VirtualScreen.Top))
			{
				form.Location = new Point(form.Location.X, 3);
			}
			// The resize keeps a 6-pixel margin but never goes below the form's minimum
			// size.
			if ((form.Width > totalWidth))
			{
				totalWidth -= 6;

				totalWidth = (((totalWidth)>(form.MinimumSize.Width))?(totalWidth):(form.MinimumSize.Width));

				form.Size = new Size(new Point(totalWidth, form.Height));
			}
			if ((form.Height > primaryHeight))
			{
				primaryHeight -= 6;

				primaryHeight = (((primaryHeight)>(form.MinimumSize.Height))?(primaryHeight):(form.MinimumSize.Height));

				form.Size = new Size(new Point(form.Width, primaryHeight));
			}

			// Only when auto-scaling enlarged the UI is the minimum size grown. The growth is the
			// extra scale times the ratio argument: autoScaleRatioX 1.5 with ratioX 0.25 gives
			// 1.125, so a 400-pixel minimum width becomes 450.
			if ((autoScaleRatioX > 1) || (autoScaleRatioY > 1))
			{
				// Forms whose minimum and maximum sizes are equal are fixed-size and are left
				// alone.
				if (form.MinimumSize.Width == form.MaximumSize.Width && form.MinimumSize.Height == form.MaximumSize.Height)
				{
					return;
				}
				double scaleX = ((autoScaleRatioX - 1) * ratioX + 1);
				double scaleY = ((autoScaleRatioY - 1) * ratioY + 1);
				int minWidth = form.MinimumSize.Width;
				int minHeight = form.MinimumSize.Height;
				if (form.MinimumSize.Width != form.MaximumSize.Width)
				{
					minWidth = Convert.ToInt32((Convert.ToDouble(form.MinimumSize.Width) * scaleX));
					if (minWidth > form.MaximumSize.Width)
					{
						// A MaximumSize dimension of 0 means no maximum in WinForms, so the cap
						// applies only to a positive maximum.
						if (form.MaximumSize.Width > 0)
						{
							minWidth = form.MaximumSize.Width;
						}
					}
				}
				if (form.MinimumSize.Height != form.MaximumSize.Height)
				{
					minHeight = Convert.ToInt32((Convert.ToDouble(form.MinimumSize.Height) * scaleY));
					if (minHeight > form.MaximumSize.Height)
					{
						if (form.MaximumSize.Height > 0)
						{
							minHeight = form.MaximumSize.Height;
						}
					}
				}
				Size size = new Size(minWidth, minHeight);
				form.MinimumSize = size;
			}
		}

		private void CheckFormValues(Form form)
		{
			// Default blend: a quarter of the extra width scale and half of the extra height
			// scale.
			this.CheckFormValues(form, (double)0.25, (double)0.5);
		}

		/// <summary>
		/// Computes a modulus-11 check digit. It returns "0" when the weighted sum is divisible by
		/// 11, charX when 11 minus the remainder is 10, and otherwise that difference as text. Both
		/// inputs are stripped to digits first, and an input with no digits gives "".
		/// </summary>
		private string GetMod11(string number, string multipliers, string charX)
		{
			multipliers = this.OnlyKeepNumbersInString(multipliers);
			number = this.OnlyKeepNumbersInString(number);
			if (string.IsNullOrEmpty(number))
			{
				return "";
			}
			// A multiplier pattern is repeated until it covers every digit, e.g. "21" for five
			// digits becomes "21212121".
			if ((multipliers.Length > 0))
			{
				while (multipliers.Length < number.Length)
				{
					multipliers = (multipliers + multipliers);
				}
			}
			// digits holds the number reversed, so digits[0] is the rightmost digit and weights
			// start from the right.
			int[] digits = new int[number.Length];
			for (int i = 0; (i <= (digits.Length - 1)); i++)
			{
				digits[i] = 0;
			}
			short index = (short)(number.Length - 1);
			while ((index >= 0))
			{
				digits[index] = Convert.ToInt32(number.Substring((number.Length - index - 1), 1));
				index -= 1;
			}
			short weight = 2;
			int sum = 0;
			// Without multipliers the weights cycle 2,3,4,5,6,7,2 from the right. For "123" the
			// digits [3,2,1] get weights 2,3,4, giving a sum of 16. 16 mod 11 is 5, and 11 - 5 =
			// 6, so the result is "6".
			if ((multipliers == ""))
			{
				for (int i = 0; (i <= (digits.Length - 1)); i++)
				{
					sum = ((digits[i] * weight) + sum);
					weight = (short)(weight + 1);
					if ((weight > 7))
					{
						weight = 2;
					}
				}
			}
			else
			{
				// Given multipliers are read left to right against digits from the right, so the
				// first multiplier applies to the last digit of the number.
				for (int i = 0; (i <= (digits.Length - 1)); i++)
				{
					sum = ((int.Parse(multipliers.Substring(i, 1)) * digits[i]) + sum);
				}
			}
			// The remainder is taken as the fractional part of sum/11. Multiplying that fraction
			// by 11 and taking it from 11 gives 11 - (sum mod 11), which Convert.ToInt16 rounds
			// back to a whole number.
			double remainder = ((double)sum / 11.0 - Convert.ToDouble(sum / 11));
			if (remainder < 0.001 && remainder > -0.001)
			{
				return "0";
			}
			remainder = 11.0 - remainder * 11.0;

			if ((Convert.ToInt16(remainder) == 10))
			{
				return charX;
			}
			return Convert.ToInt16(remainder).ToString();
		}

		private string GetMod11(string number, string multipliers)
		{
			return this.GetMod11(number, multipliers, "X");
		}

		private string GetMod11(string number)
		{
			return this.GetMod11(number, "", "X");
		}

		private string GetIntFromString(string @string, bool allowNegative)
		{
			return this.GetIntFromString(@string, allowNegative, 0L);
		}

		private string GetIntFromString(string @string)
		{
			return this.GetIntFromString(@string, false, 0L);
		}

		/// <summary>
		/// Keeps only the digits of the trimmed input, plus a leading minus when negatives are
		/// allowed. Clamping to [min, max] happens only when max is positive or min is negative, so
		/// the shorter overloads (max 0, min 0) return the bare digit string unclamped.
		/// </summary>
		private string GetIntFromString(string @string, bool allowNegative, long max, long min)
		{
			string character;
			long value;
			string result;
			bool negativeAllowed;
			// A minus sign is kept when allowNegative is set or min is negative.
			if ((min < 0L || allowNegative))
			{
				negativeAllowed = true;
			}
			else
			{
				negativeAllowed = false;
			}
			@string = @string.Trim();
			result = "";
			for (int i = 0; (i <= (@string.Length - 1)); i++)
			{
				character = @string.Substring(i, 1);
				// A minus is kept only as the first character of the trimmed string, so "-12"
				// stays negative while "1-2" becomes "12".
				if ((((((((((((character == "0") || (character == "1")) || (character == "2")) || (character == "3")) || (character == "4")) || (character == "5")) || (character == "6")) || (character == "7")) || (character == "8")) || (character == "9")) || ((((character == "-") && negativeAllowed) && (i == 0)))))
				{
					result = (result + character);
				}
			}
			if (((max > 0) || (min < 0)))
			{
				value = 0L;
				try
				{
					// Text that cannot be parsed, such as "" or a lone "-", falls back to 0 and is
					// then clamped. With max 1000, the input "12a34" becomes 1234 and then "1000".
					value = Convert.ToInt64(result);
				}
				catch (Exception)
				{
				}
				if ((value > max))
				{
					value = max;
				}
				else
				{
					if ((value < min))
					{
						value = min;
					}
				}
				result = value.ToString();
			}
			return result;
		}

		private string GetIntFromString(string @string, bool allowNegative, long max)
		{
			if (allowNegative)
			{
				// With negatives allowed the range is symmetric, so max 500 allows -500 to 500.
				return this.GetIntFromString(@string, true, max, -max);
			}
			return this.GetIntFromString(@string, allowNegative, max, 0L);
		}

		private string GetDoubleFromString(string @string, bool allowNegative)
		{
			return this.GetDoubleFromString(@string, allowNegative, 0.0);
		}

		private string GetDoubleFromString(string @string)
		{
			return this.GetDoubleFromString(@string, false);
		}

		/// <summary>
		/// Keeps digits, a leading minus when allowed, and only the first decimal separator,
		/// whether comma or point. Any later separators are dropped, so "1.234,5" becomes "1.2345".
		/// Clamping and conversion to a number happen only for a non-zero max; otherwise the
		/// filtered text is returned with its original separator.
		/// </summary>
		private string GetDoubleFromString(string @string, bool allowNegative, double max)
		{
			@string = @string.Trim();
			string character;
			string result = "";
			double value;
			double minimum;
			string sample;
			bool hasSeparator = false;
			for (int i = 0; (i <= (@string.Length - 1)); i++)
			{
				character = @string.Substring(i, 1);
				if ((((((((((((character == "0") || (character == "1")) || (character == "2")) || (character == "3")) || (character == "4")) || (character == "5")) || (character == "6")) || (character == "7")) || (character == "8")) || (character == "9")) || ((((((character == "-") && allowNegative) && (i == 0)) || (((character == ",") || (character == ".")) && (hasSeparator == false)))))))
				{
					result = (result + character);
					if (((character == ",") || (character == ".")))
					{
						hasSeparator = true;
					}
				}
			}
			if (max != 0.0)
			{
				double sampleValue = 12.34;
				sample = sampleValue.ToString();
				if (sample.Contains(","))
				{
					result = result.Replace(".", ",");
				}
				else
				{
					if (sample.Contains("."))
					{
						result = result.Replace(",", ".");
					}
				}
				value = 0.0;
				try
				{
					value = Convert.ToDouble(result);
				}
				catch (Exception)
				{
				}
				if ((value > max))
				{
					value = max;
				}

				// Without negatives allowed, a negative parse result becomes 0. With negatives
				// allowed, the lower bound is -max.
				if (allowNegative)
				{
					minimum = -max;
					if ((value < minimum))
					{
						value = minimum;
					}
				}
				else
				{
					if ((!allowNegative && (value < 0.0)))
					{
						value = 0.0;
					}
				}
				result = value.ToString();
			}
			return result;
		}

		/// <summary>
		/// Accepts a digit string. Strings under 12 characters must parse as a positive Int64.
		/// Longer strings are checked in 10-character chunks, each of which only has to parse, so a
		/// zero value passes there.
		/// </summary>
		private bool CheckIntString(string @string)
		{
			short partCount;
			string part;
			if ((@string.Length < 12))
			{
				try
				{
					return (Convert.ToInt64(@string) > 0L);
				}
				catch (Exception)
				{
					return false;
				}
			}
			// The zero padding keeps the last Substring in range. For example, 25 characters give
			// partCount 3, and the chunk starting at 20 reads 5 real characters and 5 padding
			// zeros.
			partCount = (short)(@string.Length / 10 + 1);
			@string = @string + "000000000000000000000";
			short partIndex = 0;
			while (partIndex < partCount)
			{
				part = @string.Substring((partIndex * 10), 10);
				try
				{
					Convert.ToInt64(part);
				}
				catch (Exception)
				{
					return false;
				}
				partIndex = (short)(partIndex + 1);
			}
			return true;
		}

		/// <summary>
		/// Removes the selected items, walking from the end so RemoveAt does not shift indexes
		/// still to be visited. It then selects the item that took the lowest removed position, or
		/// the last item if that position is now past the end.
		/// </summary>
		private void RemoveSelectedItems(ListView listView)
		{
			int index;
			// If nothing is selected, firstRemoved stays at the last index, so the last item ends
			// up selected.
			int firstRemoved = (listView.Items.Count - 1);
			index = (listView.Items.Count - 1);
			if ((index > -1))
			{
				do
				{
					if (listView.Items[index].Selected)
					{
						firstRemoved = (((index >= firstRemoved)) ? (firstRemoved) : (index));
						listView.Items.RemoveAt(index);
					}
					index = (index - 1);
				} while ((index > -1));
			}
			if ((listView.Items.Count >= 1))
			{
				if ((listView.Items.Count - 1 < firstRemoved))
				{
					listView.Items[listView.Items.Count - 1].Selected = true;
				}
				else
				{
					listView.Items[firstRemoved].Selected = true;
				}
				listView.Select();
			}
		}

		private string GetInformationOsVersion()
		{
			string result;
			OperatingSystem oSVersion = Environment.OSVersion;
			PlatformID platform = oSVersion.Platform;
			if (platform == System.PlatformID.Win32NT)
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
			System.Version version = oSVersion.Version;
			if ((version != null))
			{
				short build = (short)version.Build;
				short major = (short)version.Major;
				short minor = (short)version.Minor;
				// The revision comes from the OS version and is kept as int.
				int revision = version.Revision;
				// The version is written as major.minor.revision.build, with revision before
				// build, after the platform name.
				string[] array = new string[]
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
				};
				result = string.Concat(array);
				// A readable Windows name is appended only for the major/minor/build combinations
				// tested here; any other version gets just the numbers.
				if ((major == 4))
				{
					if ((minor == 1))
					{
						result = (result + " (WinNT)");
					}
					else
					{
						if ((minor == 10))
						{
							result = (result + " (Windows 98)");
						}
						else if ((minor == 90))
						{
							result = (result + " (Windows Me)");
						}
					}
				}
				else if ((major == 5))
				{
					if ((minor == 0))
					{
						result = (result + " (Windows 2000)");
					}
					else if ((minor == 1))
					{
						if ((build == 2600))
						{
							result = (result + " (Windows XP)");
						}
					}
					else if ((minor == 2) && (build == 3790))
					{
						result = (result + " (Windows XP 64-bit)");
					}
				}
				else if ((major == 6))
				{
					if ((minor == 0))
					{
						if ((build == 6000))
						{
							result = (result + " (Vista / Win2008Server)");
						}
					}
					else if ((minor == 1))
					{
						if ((build >= 7600))
						{
							result = (result + " (Windows 7 / Win2008Server R2)");
						}
					}
					else if ((minor == 2))
					{
						result = (result + " (Windows 8 / Win2012Server)");
					}
					else if ((minor == 3))
					{
						result = (result + " (Windows 8.1 / Win2012Server R2)");
					}
				}
				else if ((major == 10))
				{
					result = (result + " (Windows 10)");
				}
			}
			return result;
		}

		private string GetInformationIpAddress()
		{
			string[] parts;
			short index;
			string address;
			string spacedAddress;
			IPHostEntry iPHostEntry;
			string hostName = "";
			try
			{
				hostName = Dns.GetHostName();
			}
			catch (Exception exception)
			{
				this.SaveErrorLogEntry(DateTime.Now, "Exception on System::Net::Dns::GetHostName()", exception.Message);
				return "";
			}
			iPHostEntry = Dns.GetHostEntry(hostName);
			index = 0;
			while ((index < iPHostEntry.AddressList.Length))
			{
				address = iPHostEntry.AddressList[index].ToString();
				if ((address == "127.0.0.1"))
				{
					return "";
				}
				spacedAddress = address.Replace(".", " ");
				// Dots become spaces so CountWords and GetWords can split the address. IPv6
				// addresses have no dots and so fail the four-word test.
				if ((this.CountWords(spacedAddress) == 4))
				{
					parts = this.GetWords(spacedAddress);
					if (((parts[0].Length < 4) && (parts[1].Length < 4) && (parts[2].Length < 4) && (parts[3].Length < 4)))
					{
						try
						{
							if (((Convert.ToInt16(parts[0]) < 1000) && (Convert.ToInt16(parts[1]) < 1000) && (Convert.ToInt16(parts[2]) < 1000) && (Convert.ToInt16(parts[3]) < 1000)))
							{
								return address;
							}
						}
						catch (Exception)
						{
						}
					}
				}
				index = (short)(index + 1);
			}
			return "";
		}

		/// <summary>
		/// Replaces the listed quote and brace characters, then cuts the text to maxLength
		/// characters. A null input gives "".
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
			if ((text.Length > maxLength))
			{
				text = text.Substring(0, maxLength);
			}
			return text;
		}

		private string ProperSqlString(string text)
		{
			return this.ProperSqlString(text, 999999999);
		}

		/// <summary>
		/// Prorates a yearly price to one billing period after a percentage discount, rounded to
		/// cents. Without a day count it uses months/12, so price 1200, amount 1, 10% discount and
		/// 3 months give 270. With days it uses days/366, so 30 days at 1200 give 98.36.
		/// </summary>
		private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
		{
			discount = (100.0 - discount) / 100.0;
			double agreementPrice;
			if ((billIntervallDays < 1))
			{
				agreementPrice = (amount * billIntervall * price * discount / 12.0);
			}
			else
			{
				agreementPrice = (amount * billIntervallDays * price * discount / 366.0);
			}
			long cents = Convert.ToInt64((agreementPrice * 100.0));
			return (double)cents / 100.0;
		}

		private double CalculatePriceInclVat(double price, double vat)
		{
			// VAT is a percentage: 100 at 25 gives 125.
			return (vat + 100.0) * price / 100.0;
		}

		private double CalculatePriceExclVat(double priceIncl, double vat)
		{
			// Inverse of CalculatePriceInclVat: 125 at 25 gives back 100.
			return (double)100.0 / (vat + 100.0) * priceIncl;
		}

		private double CalculateVat(double price, double vat)
		{
			// The VAT share of a net price, rounded to cents by Convert.ToInt64. For example,
			// 99.99 at 25 gives 25.00.
			return (double)Convert.ToInt64((price * vat / 100.0 * 100.0)) / 100.0;
		}

		private double CalculateServicePrice(double price, double amount, double discount)
		{
			// Line total after a percentage discount, rounded to cents: 50 × 3 with 20% off gives
			// 120.
			return (double)Convert.ToInt64((price * amount * ((100.0 - discount) / 100.0) * 100.0)) / 100.0;
		}

		/// <summary>
		/// Returns a new array with increase extra slots. It copies the old items and fills the new
		/// slots with "". An empty input array (upper bound -1) skips the copy and gives an array
		/// of just the new slots.
		/// </summary>
		private string[] IncreaseStringArray(string[] oldArray, int increase)
		{
			int upperBound = oldArray.GetUpperBound(0);
			string[] newArray = new string[upperBound + increase + 1];
			int index2 = 0;
			if (0 <= upperBound)
			{
				do
				{
					newArray[index2] = (string)oldArray[index2];
					index2 = index2 + 1;
				} while ((index2 <= oldArray.GetUpperBound(0)));
			}
			int index = oldArray.GetUpperBound(0) + 1;
			if ((index <= newArray.GetUpperBound(0)))
			{
				do
				{
					newArray[index] = "";
					index = index + 1;
				} while ((index <= newArray.GetUpperBound(0)));
			}
			return newArray;
		}

		/// <summary>
		/// Same growth scheme as IncreaseStringArray, with new slots set to 0.
		/// </summary>
		private int[] IncreaseInt32Array(int[] oldArray, int increase)
		{
			int index;
			int upperBound = oldArray.GetUpperBound(0);
			int[] newArray = new int[upperBound + increase + 1];
			int index2 = 0;
			if (0 <= upperBound)
			{
				do
				{
					newArray[index2] = oldArray[index2];
					index2 = index2 + 1;
				} while ((index2 <= oldArray.GetUpperBound(0)));
			}
			index = oldArray.GetUpperBound(0) + 1;
			if ((index <= newArray.GetUpperBound(0)))
			{
				do
				{
					newArray[index] = 0;
					index = index + 1;
				} while ((index <= newArray.GetUpperBound(0)));
			}
			return newArray;
		}

		/// <summary>
		/// Same growth scheme for short values, with new slots set to 0.
		/// </summary>
		private short[] IncreaseInt16Array(short[] oldArray, int increase)
		{
			int index;
			int upperBound = oldArray.GetUpperBound(0);
			short[] newArray = new short[upperBound + increase + 1];
			int index2 = 0;
			if (0 <= upperBound)
			{
				do
				{
					newArray[index2] = oldArray[index2];
					index2 = index2 + 1;
				} while ((index2 <= oldArray.GetUpperBound(0)));
			}
			index = oldArray.GetUpperBound(0) + 1;
			if ((index <= newArray.GetUpperBound(0)))
			{
				do
				{
					newArray[index] = 0;
					index = index + 1;
				} while ((index <= newArray.GetUpperBound(0)));
			}
			return newArray;
		}

		/// <summary>
		/// Same growth scheme for long values, with new slots set to 0L.
		/// </summary>
		private long[] IncreaseInt64Array(long[] oldArray, int increase)
		{
			int index;
			int upperBound = oldArray.GetUpperBound(0);
			long[] newArray = new long[upperBound + increase + 1];
			int index2 = 0;
			if (0 <= upperBound)
			{
				do
				{
					newArray[index2] = oldArray[index2];
					index2 = index2 + 1;
				} while ((index2 <= oldArray.GetUpperBound(0)));
			}
			index = oldArray.GetUpperBound(0) + 1;
			if ((index <= newArray.GetUpperBound(0)))
			{
				do
				{
					newArray[index] = 0L;
					index = index + 1;
				} while ((index <= newArray.GetUpperBound(0)));
			}
			return newArray;
		}

		/// <summary>
		/// Same growth scheme for bool values, with new slots set to false.
		/// </summary>
		private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
		{
			int index;
			int upperBound = oldArray.GetUpperBound(0);
			bool[] newArray = new bool[upperBound + increase + 1];
			int index2 = 0;
			if (0 <= upperBound)
			{
				do
				{
					newArray[index2] = oldArray[index2];
					index2 = index2 + 1;
				} while ((index2 <= oldArray.GetUpperBound(0)));
			}
			index = oldArray.GetUpperBound(0) + 1;
			if ((index <= newArray.GetUpperBound(0)))
			{
				do
				{
					newArray[index] = false;
					index = index + 1;
				} while ((index <= newArray.GetUpperBound(0)));
			}
			return newArray;
		}

		/// <summary>
		/// Same growth scheme; each new slot gets DateTime.Now read at the time it is filled, not a
		/// default date.
		/// </summary>
		private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
		{
			int index;
			int upperBound = oldArray.GetUpperBound(0);
			DateTime[] newArray = new DateTime[upperBound + increase + 1];
			int index2 = 0;
			if (0 <= upperBound)
			{
				do
				{
					newArray[index2] = (DateTime)oldArray[index2];
					index2 = index2 + 1;
				} while ((index2 <= oldArray.GetUpperBound(0)));
			}
			index = oldArray.GetUpperBound(0) + 1;
			if ((index <= newArray.GetUpperBound(0)))
			{
				do
				{
					DateTime now = DateTime.Now;
					newArray[index] = now;
					index = index + 1;
				} while ((index <= newArray.GetUpperBound(0)));
			}
			return newArray;
		}

		/// <summary>
		/// Same growth scheme for double values, with new slots set to 0.0.
		/// </summary>
		private double[] IncreaseDoubleArray(double[] oldArray, int increase)
		{
			int index;
			int upperBound = oldArray.GetUpperBound(0);
			double[] newArray = new double[upperBound + increase + 1];
			int index2 = 0;
			if (0 <= upperBound)
			{
				do
				{
					newArray[index2] = oldArray[index2];
					index2 = index2 + 1;
				} while ((index2 <= oldArray.GetUpperBound(0)));
			}
			index = oldArray.GetUpperBound(0) + 1;
			if ((index <= newArray.GetUpperBound(0)))
			{
				do
				{
					newArray[index] = 0.0;
					index = index + 1;
				} while ((index <= newArray.GetUpperBound(0)));
			}
			return newArray;
		}

		/// <summary>
		/// An agreement that is not canceled gets a far-off end of length × 100 months. A canceled
		/// one ends at the first whole multiple of length months from the start that is not before
		/// the cancel date plus cancelTime months.
		/// </summary>
		private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
		{
			if (!canceled)
				return agreementStart.AddMonths(length * 100);
			short counter = 0;
			DateTime endDate = agreementStart.AddMonths(length);
			DateTime cancelEnd = cancelDate.AddMonths(cancelTime);
			// Each pass moves the end one more period forward while the cancel end is still later;
			// 999 passes cap the search. For example, with length 12 and the cancel end at month
			// 30, the end goes 12 → 24 → 36 and then stays at 36.
			do
			{
				if (cancelEnd > endDate)
				{
					endDate = agreementStart.AddMonths(length * (counter + 2));
				}
				counter++;
			} while ((counter < 999));
			return endDate;
		}

		private void NoUserAccessMessage()
		{
			string message;
			// Same language choice as in CheckFormValues; the text shows with strStandard_Message
			// as the caption.
			if ((selectedLanguage == "en"))
			{
				message = "The user has no permission.";
			}
			else
			{
				if ((selectedLanguage == "no"))
				{
					message = "Brukeren mangler tillatelse.";
				}
				else
				{
					if ((selectedLanguage == "de"))
					{
						message = "Brugeren mangler tilladelse.";
					}
					else
					{
						message = (((selectedLanguage == "fi")) ? "Käyttäjälle puuttuu lupa." : "Användaren saknar behörighet.");
					}
				}
			}
			MessageBox.Show(message, this.strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		private string GetStringFromInternetAddress(string address)
		{
			if (!address.Contains("."))
			{
				return address;
			}
			string originalAddress = address;
			address = address.Replace(".", " ");
			for (int i = 0; (i <= (address.Length - 1)); i++)
			{
				if ((address.Substring(i, 1) == "@"))
				{
					address = address.Substring(0, (i));
					break;
				}
			}
			if (string.IsNullOrEmpty(address.Trim()))
			{
				return originalAddress;
			}
			string[] array = this.GetWords(address, " ");
			string result = "";
			for (int i = 0; (i <= (array.Length - 1)); i++)
			{
				if ((array[i].Length > 4 && !array[i].Contains(":") && !array[i].Contains("/") && !array[i].Contains(",")))
				{
					if ((result != ""))
					{
						result = (result + " ");
					}
					result = (result + array[i]);
				}
			}
			if ((result == ""))
			{
				return originalAddress;
			}
			return result;
		}

		/// <summary>
		/// Appends the time, internal text and exception text as three length-prefixed BinaryWriter
		/// strings to ErrorLog.bin under binDirectory. binDirectory is joined without a separator,
		/// so it must end with one. On failure it closes the stream, waits timeBetweenSaveLoad and
		/// retries, up to maxSaveAttempts times, then returns false.
		/// </summary>
		private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
		{
			FileStream fs = null;

			int attempt = 0;
			while ((attempt < maxSaveAttempts))
			{
				try
				{
					fs = new FileStream((binDirectory + "ErrorLog.bin"), FileMode.Append);
					BinaryWriter writer = new BinaryWriter(fs);
					writer.Write(dateTime.ToString());
					writer.Write(internalError);
					writer.Write(exceptionError);
					fs.Close();
					return true;
				}
				catch (Exception)
				{
					try
					{
						// The inner try is needed because fs is still null when the FileStream
						// constructor itself threw.
						fs.Close();
					}
					catch (Exception)
					{
					}
					Thread.Sleep(this.timeBetweenSaveLoad);
				}
				attempt = attempt + 1;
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
			// ProcessStart and ProcessStop are meant as a pair around long work; only the form's
			// own cursor changes.
			Cursor = Cursors.WaitCursor;
		}

		public void ProcessStop()
		{
			Cursor = Cursors.Default;
		}

		/// <summary>
		/// Returns the rounding difference: the price incl. VAT formatted by ConvertToPrice with
		/// its third flag set, minus the formatted VAT and the formatted net price. Each formatted
		/// string is read back with the culture's decimal separator, found by formatting 1.2.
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
			dblVat = Convert.ToDouble(this.ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", separator).Replace(".", separator));
			dblPriceExcl = Convert.ToDouble(this.ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", separator).Replace(".", separator));
			double roundOffAmount = Convert.ToDouble(this.ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", separator).Replace(".", separator)) - dblVat - dblPriceExcl;
			// A non-zero difference is moved 0.00001 further from zero; an exact zero is returned
			// unchanged.
			if ((roundOffAmount > 0.0))
			{
				roundOffAmount += 0.00001;
			}
			else if ((roundOffAmount < 0.0))
			{
				roundOffAmount = (roundOffAmount - 0.00001);
			}
			return roundOffAmount;
		}

		/// <summary>
		/// Returns false at the first byte outside the allowed ranges. When email is false, byte 64
		/// is also rejected. Characters outside ASCII are first encoded by Encoding.ASCII, so they
		/// are checked as whatever byte it produces.
		/// </summary>
		private bool CheckValidInternetCharacters(string @string, bool email)
		{
			byte[] bytes = Encoding.ASCII.GetBytes(@string);
			for (int index = 0; index < bytes.Length; index++)
			{
				byte character = bytes[index];
				switch (character)
				{
					case 33:
					case 42:
					case 43:
					case 45:
					case 46:
					case 47:
					case 61:
					case 63:
					case 140:
					case 142:
					case 156:
					case 158:
					case 159:
						break;
					case 64:
						{
							if (!email)
							{
								return false;
							}
							break;
						}
					default:
						{
							if (!(((character < 91) && (character > 64)) ||
								((character < 123) && (character > 96)) ||
								((character < 58) && (character > 47)) ||
								((character < 40) && (character > 34)) ||
								((character < 97) && (character > 93)) ||
								((character < 127) && (character > 122)) ||
								(character >= 192)))
							{
								return false;
							}
							break;
						}
				}
			}
			return true;
		}

		private bool CheckValidInternetCharacters(string @string)
		{
			return this.CheckValidInternetCharacters(@string, true);
		}

		/// <summary>
		/// The step grows with the value by decades: below 20 it is 1, below 200 it is 10, and so
		/// on. At 200000 or more the increment is left as it was.
		/// </summary>
		private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
		{
			if ((numericUpDown.Value < 20m))
			{
				numericUpDown.Increment = 1m;
			}
			else if ((numericUpDown.Value < 200m))
			{
				numericUpDown.Increment = 10m;
			}
			else if ((numericUpDown.Value < 2000m))
			{
				numericUpDown.Increment = 100m;
			}
			else if ((numericUpDown.Value < 20000m))
			{
				numericUpDown.Increment = 1000m;
			}
			else if ((numericUpDown.Value < 200000m))
			{
				numericUpDown.Increment = 10000m;
			}
		}

		/// <summary>
		/// Marks a label as changed by giving it the shared changed-text colour.
		/// </summary>
		private void ValidateLabelChange(Label label)
		{
			label.ForeColor = colorChangedText;
		}

		/// <summary>
		/// Only the calendar drop-down colours change; the text shown in the closed picker keeps
		/// its colour.
		/// </summary>
		private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
		{
			dateTimePicker.CalendarTitleForeColor = colorChangedText;
			dateTimePicker.CalendarForeColor = colorChangedText;
		}

		/// <summary>
		/// Strips leading zeros after trimming, so "0012" becomes "12" and "000" becomes "".
		/// </summary>
		private string RemoveInitialZeros(string @string)
		{
			@string = @string.Trim();
			int removed = 0;
			int length = @string.Length;
			if (0 < length)
			{
				while (((@string.Length > 0) && (@string.Substring(0, 1) == "0")))
				{
					@string = @string.Substring(1, (@string.Length - 1));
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
