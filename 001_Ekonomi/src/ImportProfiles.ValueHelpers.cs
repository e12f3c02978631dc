/*
 * Helper methods for a Windows Forms form: they keep a window inside the desktop and scale its
 * minimum size, filter and clamp numeric text, compute a weighted modulus-11 check digit and
 * price, VAT and agreement figures, grow typed arrays, and report OS and network details. Several
 * read shared form fields such as selectedLanguage, autoScaleRatioX/Y, colorChangedText,
 * binDirectory, maxSaveAttempts and timeBetweenSaveLoad. Localized messages pick text from
 * selectedLanguage, and the final else branch covers any unmatched code. Several methods catch
 * parse or file errors and fall back to a default value or false, and GetInformationIpAddress logs
 * a host-name failure through SaveErrorLogEntry.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
using System.IO.Compression;

namespace Ekonomi
{
    public partial class ImportProfiles : Form
    {


		/// <summary>
		/// Checks the form in a fixed order: prompt and reset if it is off the desktop, shift it so
		/// its right and bottom edges fit, snap it to the virtual screen's top-left, shrink
		/// oversized sides, then scale MinimumSize. ratioX and ratioY set how much of the extra
		/// autoScaleRatio is applied.
		/// </summary>
		private void CheckFormValues(Form form, double ratioX, double ratioY)
		{
			// Only the primary screen's working area supplies the height.
			const bool maximizeAllowed = true;

			string str;

			// Stays 700 when no screen reports itself as primary.
			int screenHeight = 700;
			int screenWidth = 0;

			foreach (Screen screen in Screen.AllScreens)
			{
				if (screen.Primary == maximizeAllowed)
				{
					screenHeight = screen.WorkingArea.Height;
				}

				// Widths of all screens are added up, so the check treats the monitors as one row.
				screenWidth = screen.WorkingArea.Width + screenWidth;
			}

			// A top-left corner that is not at least 3 pixels inside the summed width or the
			// primary height counts as off the desktop.
			if (screenWidth < form.Location.X + 3 || screenHeight < form.Location.Y + 3)
			{
				if (selectedLanguage == "en")
				{
					str = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
				}
				else if (selectedLanguage == "no")
				{
					str = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
				}
				else if (selectedLanguage == "de")
				{
					str = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
				}
				else if (selectedLanguage == "fi")
				{
					str = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
				}
				else
				{
					str = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
				}

				// Answering No returns at once and skips every later adjustment, including the
				// MinimumSize scaling.
				if (MessageBox.Show(this, str, GetMessageTitle(str), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				{
					return;
				}

				form.Location = new Point(3, 3);
			}

			// Moves the form left so its right edge fits, but never to an X below 3.
			if (form.Width + form.Location.X > screenWidth)
			{
				int x = screenWidth - form.Width;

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

			if (form.Location.X < SystemInformation.VirtualScreen.Left)
			{
				form.Location = new Point(3, form.Location.Y);
			}

			if (form.Location.Y < SystemInformation.VirtualScreen.Top)
			{
				form.Location = new Point(form.Location.X, 3);
			}

			// A form wider than all screens is shrunk to the summed width minus 6, but not below
			// its MinimumSize.
			if (form.Width > screenWidth)
			{
				int width = screenWidth - 6;

				if (width < form.MinimumSize.Width)
				{
					width = form.MinimumSize.Width;
				}

				form.Size = new Size(new Point(width, form.Height));
			}

			if (form.Height > screenHeight)
			{
				int height = screenHeight - 6;

				if (height < form.MinimumSize.Height)
				{
					height = form.MinimumSize.Height;
				}

				form.Size = new Size(new Point(form.Width, height));
			}

			// Runs only when automatic scaling enlarged the form and the form can resize on at
			// least one axis.
			if (autoScaleRatioX > 1.0 || autoScaleRatioY > 1.0)
			{
				if (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height)
				{
					// Only part of the extra scale is applied: with autoScaleRatioX 1.5 and ratioX
					// 0.25 this gives 1.125, so a minimum width of 800 becomes 900.
					double ratioX_ = (autoScaleRatioX - 1.0) * ratioX + 1.0;
					double ratioY_ = (autoScaleRatioY - 1.0) * ratioY + 1.0;

					int minWidth = form.MinimumSize.Width;
					int minHeight = form.MinimumSize.Height;

					if (form.MinimumSize.Width != form.MaximumSize.Width)
					{
						minWidth = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * ratioX_);

						if (minWidth > form.MaximumSize.Width)
						{
							// A MaximumSize of 0 means no upper bound, so the minimum is capped
							// only when a maximum is set.
							if (form.MaximumSize.Width > 0)
							{
								minWidth = form.MaximumSize.Width;
							}
						}
					}
					if (form.MinimumSize.Height != form.MaximumSize.Height)
					{
						minHeight = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * ratioY_);

						if (minHeight > form.MaximumSize.Height)
						{
							if (form.MaximumSize.Height > 0)
							{
								minHeight = form.MaximumSize.Height;
							}
						}
					}

					// Each call scales the current MinimumSize again, so repeated calls build on
					// one another.
					form.MinimumSize = new Size(minWidth, minHeight);
				}
			}

		}
		


		/// <summary>
		/// Applies a quarter of the extra horizontal scale and half of the extra vertical scale.
		/// </summary>
		private void CheckFormValues(Form form)
		{
			CheckFormValues(form, 0.25, 0.5);
		}



		/// <summary>
		/// Computes a modulus-11 check digit over the digits of number, returning "" for no digits,
		/// "0" when the sum divides by 11, charX when the result would be 10, and otherwise one
		/// digit. Example with no multipliers: "123" is read right to left as 3,2,1 and weighted
		/// 2,3,4, giving 16; 16/11 leaves 5, and 11-5 gives "6".
		/// </summary>
		private string GetMod11(string number, string multipliers, string charX)
		{
			int i;
			double dblResult;
			short s;
			short t;
			int[] intArray;

			multipliers = OnlyKeepNumbersInString(multipliers);
			number = OnlyKeepNumbersInString(number);

			if (string.IsNullOrEmpty(number))
			{
				return "";
			}

			// The multiplier digits are doubled until they cover every digit. Multiplier digit t
			// pairs with the t-th digit from the right.
			if (multipliers.Length > 0)
			{
				for (int m = 0; multipliers.Length < number.Length; m++)
				{
					multipliers = multipliers + multipliers;
				}
			}

			//Multiply the number.
			intArray = new int[number.Length];

			for (int n = 0; n < intArray.Length; n++)
			{
				intArray[n] = 0;
			}

			for (short sh = 0; sh < number.Length; sh++)
			{
				intArray[sh] = Convert.ToInt32(number.Substring(number.Length - sh - 1, 1));
			}

			s = 2;
			i = 0;

			// Without multipliers the weights cycle 2,3,4,5,6,7 from the rightmost digit.
			if (multipliers == "")
			{
				for (t = 0; t < intArray.Length; t++)
				{
					i = intArray[t] * s + i;

					s++;

					if (s > 7)
					{
						s = 2;
					}
				}
			}
			else
			{
				for (t = 0; t < intArray.Length; t++)
				{
					i = Convert.ToInt32(multipliers.Substring(t, 1)) * intArray[t] + i;
				}
			}

			dblResult = Convert.ToDouble(i) / 11;
			// Keeps only the fractional part of sum/11, so the remainder is that fraction times
			// 11. The tolerance below absorbs floating-point error.
			dblResult = dblResult - Convert.ToDouble(i / 11);

			if (dblResult < 0.001 && dblResult > -0.001)
			{
				return "0";
			}

			dblResult = 11 - dblResult * 11;

			// Convert.ToInt16 rounds to the nearest integer, so a value such as 5.9999999 still
			// counts as 6.
			if (Convert.ToInt16(dblResult) == 10)
			{
				return charX;
			}

			return Convert.ToInt16(dblResult).ToString();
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
			return GetIntFromString(@string, allowNegative, 0);
		}
		


		/// <summary>
		/// Both short overloads pass max 0, and min becomes 0 as well, so they only filter
		/// characters and never clamp.
		/// </summary>
		private string GetIntFromString(string @string)
		{
			return GetIntFromString(@string, false, 0);
		}



		/// <summary>
		/// Keeps only digits, plus a leading "-" when allowNegative is set or min &lt; 0. For
		/// example, " 1 2a3" becomes "123".
		/// </summary>
		private string GetIntFromString(string @string, bool allowNegative, long max, long min)
		{
			const bool negativeAllowed = true;

			bool canContainNegativeSign;
			string str;
			long value;
			short s;
			string strReturn;

			// A negative min allows the sign even when allowNegative is false.
			if (min < 0 || allowNegative)
			{
				canContainNegativeSign = true;
			}
			else
			{
				canContainNegativeSign = false;
			}

			@string = @string.Trim();

			strReturn = "";

			for (s = 0; s < @string.Length; s++)
			{
				str = @string.Substring(s, 1);

				// A "-" is kept only as the first character of the trimmed input.
				if (str == "0" || str == "1" || str == "2" || str == "3" || str == "4" || str == "5" || str == "6" || str == "7" || str == "8" || str == "9"
					|| (str == "-" && canContainNegativeSign == negativeAllowed && s == 0))
				{
					strReturn = strReturn + str;
				}
			}

			// Clamping runs only when a bound is set. Text that does not parse, such as "" or "-",
			// becomes 0 and is then clamped.
			if (max > 0 || min < 0)
			{
				value = 0;

				try
				{
					value = Convert.ToInt64(strReturn);
				}
				catch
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

				strReturn = "";

				strReturn = Convert.ToString(value);
			}

			return strReturn;
		}
		


		private string GetIntFromString(string @string, bool allowNegative, long max)
		{
			const bool negativeAllowed = true;

			if (allowNegative == negativeAllowed)
			{
				// The range is symmetric: "-50" with max 20 becomes "-20".
				return GetIntFromString(@string, true, max, -max);
			}
			else
			{
				return GetIntFromString(@string, allowNegative, max, 0);
			}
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
		/// Keeps digits, a leading "-" when allowNegative is true, and only the first "," or "."
		/// found. For example "abc1.234,5" becomes "1.2345". When max is 0, that filtered text is
		/// returned with the separator as typed.
		/// </summary>
		private string GetDoubleFromString(string @string, bool allowNegative, double max)
		{
			const bool negativeAllowed = true;

			string str;
			string strReturn;
			double value;
			short s;
			double dblReturn;
			string strToReplace;
			bool comma;

			@string = @string.Trim();

			strReturn = "";
			comma = false;

			for (s = 0; s < @string.Length; s++)
			{
				str = @string.Substring(s, 1);

				if (str == "0" || str == "1" || str == "2" || str == "3" || str == "4" || str == "5" || str == "6" || str == "7" || str == "8"
					|| str == "9" || (str == "-" && allowNegative == negativeAllowed && s == 0))
				{
					strReturn = strReturn + str;
				}
				else if ((str == "," || str == ".") && !comma)
				{
					strReturn = strReturn + str;
					comma = true;
				}
			}

			if (max != 0)
			{
				// Formatting 12.34 reveals the current culture's decimal separator, so the kept
				// separator can be swapped for it before parsing.
				dblReturn = 12.34;

				strToReplace = dblReturn.ToString();

				if (strToReplace.Contains(","))
				{
					strReturn = strReturn.Replace(".", ",");
				}
				else if (strToReplace.Contains("."))
				{
					strReturn = strReturn.Replace(",", ".");
				}

				value = 0;

				try
				{
					// Text that cannot be parsed becomes 0.
					value = Convert.ToDouble(strReturn);
				}
				catch
				{
				}

				if (value > max)
				{
					value = max;
				}

				// Negative values are clamped at -max. Without allowNegative they are raised to 0.
				if (allowNegative == negativeAllowed)
				{
					double x = -max;

					if (value < x)
					{
						value = x;
					}
				}
				else if (!allowNegative)
				{
					if (value < 0)
					{
						value = 0;
					}
				}

				dblReturn = value;

				// The result is formatted in the current culture, so the separator may differ from
				// the input.
				strReturn = Convert.ToString(dblReturn);
			}

			return strReturn;
		}




		/// <summary>
		/// Strings shorter than 12 characters pass only if Convert.ToInt64 accepts them and the
		/// value is above 0. Longer strings are checked in 10-character chunks.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool CheckIntString(string @string)
		{
			const byte stringLength = 10;

			if (@string.Length < 12)
			{
				try
				{
					if (Convert.ToInt64(@string) > 0)
					{
						return true;
					}
				}
				catch
				{
					return false;
				}

				return false;
			}
			else
			{
				short s;
				string subString;

				// A 25-character string gives 3 chunks covering positions 0-29.
				int max = @string.Length / stringLength + 1;

				// Zero padding keeps the last Substring inside the string. A length that is a
				// multiple of 10 gives a final chunk made only of zeros.
				@string = @string + "000000000000000000000";

				for (s = 0; s < max; s++)
				{
					subString = @string.Substring(s * stringLength, stringLength);

					try
					{
						Convert.ToInt64(subString);
					}
					catch
					{
						return false;
					}
				}

				return true;
			}
		}



		/// <summary>
		/// Removes all selected items, then selects the item that took the place of the first
		/// removed one, or the last item if the removed block was at the end. With 5 items and
		/// items 1 and 2 selected, the item that was at index 3 ends up selected at index 1.
		/// </summary>
		private void RemoveSelectedItems(ListView listView)
		{
			int n;
			int i;

			i = listView.Items.Count - 1;

			// The loop runs backward so RemoveAt does not shift the indices of items it has not
			// yet visited.
			for (n = listView.Items.Count - 1; n >= 0; n -= 1)
			{
				if (listView.Items[n].Selected)
				{
					if (n < i)
					{
						i = n;
					}

					listView.Items.RemoveAt(n);
				}
			}
			
			// When nothing was selected, i is still the last index, so the last item becomes
			// selected.
			if (listView.Items.Count >= 1)
			{
				if (listView.Items.Count - 1 < i)
				{
					listView.Items[listView.Items.Count - 1].Selected = true;
				}
				else
				{
					listView.Items[i].Selected = true;
				}

				listView.Select();
			}
		}
		
		
		
		/// <summary>
		/// Builds "Platform major.minor.revision.build" and appends a Windows name for known
		/// version combinations. Note that revision comes before build.
		/// </summary>
		private string GetInformationOsVersion()
		{
			string strReturn;
			
			var osPlatform = System.Environment.OSVersion.Platform;

			if (osPlatform == System.PlatformID.Win32NT)
			{
				strReturn = "Win32NT";
			}
			else if (osPlatform == System.PlatformID.Win32S)
			{
				strReturn = "Win32S";
			}
			else if (osPlatform == System.PlatformID.Win32Windows)
			{
				strReturn = "Win32Windows";
			}
			else
			{
				// Any platform not matched above is labeled WinCE.
				strReturn = "WinCE";
			}

			var osVersion = System.Environment.OSVersion.Version;

			if (osVersion != null)
			{
				short osBuildVersion, osMajorVersion, osMinorVersion;
				int osRevisionVersion;

				osBuildVersion = Convert.ToInt16(osVersion.Build);
				osMajorVersion = Convert.ToInt16(osVersion.Major);
				osMinorVersion = Convert.ToInt16(osVersion.Minor);
				osRevisionVersion = osVersion.Revision;

				strReturn = strReturn + " " + osMajorVersion + "." + osMinorVersion + "." + osRevisionVersion + "." + osBuildVersion;

				if (osMajorVersion == 4)			// Version 4.x
				{
					if (osMinorVersion == 1)
					{
						strReturn = strReturn + " (WinNT)";
					}
					else if (osMinorVersion == 10)
					{
						strReturn = strReturn + " (Windows 98)";
					}
					else if (osMinorVersion == 90)
					{
						strReturn = strReturn + " (Windows Me)";
					}
				}
				else if (osMajorVersion == 5)			// Version 5.x
				{
					if (osMinorVersion == 0)
					{
						strReturn = strReturn + " (Windows 2000)";
					}
					else if (osMinorVersion == 1)
					{
						if (osBuildVersion == 2600)
						{
							strReturn = strReturn + " (Windows XP)";
						}
					}
					else if (osMinorVersion == 2)
					{
						if (osBuildVersion == 3790)
						{
							strReturn = strReturn + " (Windows XP 64-bit)";
						}
					}
				}
				else if (osMajorVersion == 6)			// Version 6.x was first used by Windows Vista and Windows 2008 Server
				{
					if (osMinorVersion == 0)
					{
						if (osBuildVersion == 6000)
						{
							strReturn = strReturn + " (Vista / Win2008Server)";
						}
					}
					else if (osMinorVersion == 1)
					{
						if (osBuildVersion >= 7600)
						{
							strReturn = strReturn + " (Windows 7 / Win2008Server R2)";
						}
					}
					else if (osMinorVersion == 2)
					{
						strReturn = strReturn + " (Windows 8 / Win2012Server)";
					}
					else if (osMinorVersion == 3)
					{
						strReturn = strReturn + " (Windows 8.1 / Win2012Server R2)";
					}
				}
				else if (osMajorVersion == 10)
				{
					strReturn = strReturn + " (Windows 10)";
				}
			}

			return strReturn;
		}
		


		private string GetInformationIpAddress()
		{
			const string ipAddressLocalhost = "127.0.0.1";

			string ipInternal = "";
			string[] ipNumbers;

			try
			{
				ipInternal = System.Net.Dns.GetHostName();
			}
			catch (Exception ex)
			{
				DateTime dt = DateTime.Now;
				SaveErrorLogEntry(dt, "Exception on System::Net::Dns::GetHostName()", ex.Message);
				return "";
			}

			System.Net.IPHostEntry heserver = System.Net.Dns.GetHostEntry(ipInternal);

			for (short ss = 0; ss < heserver.AddressList.Length; ss++)
			{
				string ipLocal = heserver.AddressList[ss].ToString();

				// Meeting the loopback address ends the search at once, even if later addresses
				// would qualify.
				if (ipLocal == ipAddressLocalhost)
				{
					return "";
				}

				string str = ipLocal.Replace(".", " ");

				if (CountWords(str) == 4)
				{
					ipNumbers = GetWords(str);

					if (ipNumbers[0].Length < 4 && ipNumbers[1].Length < 4 && ipNumbers[2].Length < 4 && ipNumbers[3].Length < 4)
					{
						try
						{
							// A part that Convert.ToInt16 rejects skips this address through the
							// empty catch.
							if (Convert.ToInt16(ipNumbers[0]) < 1000 && Convert.ToInt16(ipNumbers[1]) < 1000 && Convert.ToInt16(ipNumbers[2]) < 1000 && Convert.ToInt16(ipNumbers[3]) < 1000)
							{
								return ipLocal;
							}
						}
						catch
						{
						}
					}
				}
			}
			
			return "";
		}



		/// <summary>
		/// Returns "" for null. Otherwise it swaps the quote character for a look-alike and braces
		/// for parentheses, then cuts the text to maxLength characters.
		/// </summary>
		private string ProperSqlString(string text, int maxLength)
		{
			if (text == null)
			{
				return "";
			}

			text = text.Replace("'", "´");		//That sign tells sql there's a new string coming. This new character has the same look as the old one.
			text = text.Replace("'", "´");		//http://stackoverflow.com/questions/5460034/how-to-escape-single-quote-in-single-quote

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




		/// <summary>
		/// discount is a percentage. Without a day count, the price covers billIntervall months out
		/// of 12; otherwise it covers billIntervallDays out of 366. Example: price 1200, amount 1,
		/// discount 10, interval 3, days 0 gives 1200*3*0.9/12 = 270. With 30 days it gives
		/// 32400/366 = 88.5245, which is returned as 88.52.
		/// </summary>
		private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
		{
			discount = (100 - discount) / 100;

			double dblReturn;

			if (billIntervallDays < 1)
			{
				dblReturn = amount * billIntervall * price * discount / 12;
			}
			else
			{
				dblReturn = amount * billIntervallDays * price * discount / 366;
			}

			// Rounds to two decimals by scaling by 100, converting to Int64 (nearest integer) and
			// dividing back.
			return Convert.ToDouble(Convert.ToInt64(dblReturn * 100)) / 100;
		}



		private double CalculatePriceInclVat(double price, double vat)
		{
			// Not rounded: price 100 with vat 25 gives 125.
			return (vat + 100) * price / 100;
		}



		private double CalculatePriceExclVat(double priceIncl, double vat)
		{
			// The inverse of CalculatePriceInclVat, also not rounded: 125 with vat 25 gives 100.
			return 100 / (vat + 100) * priceIncl;
		}



		private double CalculateVat(double price, double vat)
		{
			// The VAT amount on an excluding price, rounded to two decimals: 100 with vat 25 gives
			// 25.
			return Convert.ToDouble(Convert.ToInt64(price * vat / 100 * 100)) / 100;
		}



		private double CalculateServicePrice(double price, double amount, double discount)
		{
			// price times amount, less discount percent, rounded to two decimals: 10 x 3 with 10
			// discount gives 27.
			return Convert.ToDouble(Convert.ToInt64(price * amount * ((100 - discount) / 100) * 100)) / 100;
		}



		/// <summary>
		/// Each Increase*Array method returns a new array of old length plus increase, with old
		/// values copied in order. Only the fill value for new slots differs; here new slots hold
		/// "" rather than null.
		/// </summary>
		private string[] IncreaseStringArray(string[] oldArray, int increase)
		{
			int n;
			string[] newArray;
			int oldSize;

			oldSize = oldArray.Length;
			newArray = new string[oldSize + increase];

			for (n = 0; n < oldSize; n++)
			{
				newArray[n] = oldArray[n];
			}

			for (n = oldArray.Length; n < newArray.Length; n++)
			{
				newArray[n] = "";
			}

			return newArray;
		}


		
		private int[] IncreaseInt32Array(int[] oldArray, int increase)
		{
			int n;
			int[] newArray;
			int oldSize;

			oldSize = oldArray.Length;
			newArray = new int[oldSize + increase];

			for (n = 0; n < oldSize; n++)
			{
				newArray[n] = oldArray[n];
			}

			for (n = oldArray.Length; n < newArray.Length; n++)
			{
				newArray[n] = 0;
			}

			return newArray;
		}



		private short[] IncreaseInt16Array(short[] oldArray, int increase)
		{
			int n;
			short[] newArray;
			int oldSize;

			oldSize = oldArray.Length;
			newArray = new short[oldSize + increase];

			for (n = 0; n < oldSize; n++)
			{
				newArray[n] = oldArray[n];
			}

			for (n = oldArray.Length; n < newArray.Length; n++)
			{
				newArray[n] = 0;
			}

			return newArray;
		}



		private long[] IncreaseInt64Array(long[] oldArray, int increase)
		{
			int n;
			long[] newArray;
			int oldSize;

			oldSize = oldArray.Length;
			newArray = new long[oldSize + increase];

			for (n = 0; n < oldSize; n++)
			{
				newArray[n] = oldArray[n];
			}

			for (n = oldArray.Length; n < newArray.Length; n++)
			{
				newArray[n] = 0;
			}

			return newArray;
		}



		private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
		{
			int n;
			bool[] newArray;
			int oldSize;

			oldSize = oldArray.Length;
			newArray = new bool[oldSize + increase];

			for (n = 0; n < oldSize; n++)
			{
				newArray[n] = oldArray[n];
			}

			for (n = oldArray.Length; n < newArray.Length; n++)
			{
				newArray[n] = false;
			}

			return newArray;
		}



		private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
		{
			int n;
			DateTime[] newArray;
			int oldSize;

			oldSize = oldArray.Length;
			newArray = new DateTime[oldSize + increase];

			for (n = 0; n < oldSize; n++)
			{
				newArray[n] = oldArray[n];
			}

			for (n = oldArray.Length; n < newArray.Length; n++)
			{
				// New slots get the current local time, read separately for each slot.
				newArray[n] = DateTime.Now;
			}

			return newArray;
		}


		
		private double[] IncreaseDoubleArray(double[] oldArray, int increase)
		{
			int n;
			double[] newArray;
			int oldSize;

			oldSize = oldArray.Length;
			newArray = new double[oldSize + increase];

			for (n = 0; n < oldSize; n++)
			{
				newArray[n] = oldArray[n];
			}

			for (n = oldArray.Length; n < newArray.Length; n++)
			{
				newArray[n] = 0.0;
			}

			return newArray;
		}
		
		
		
		/// <summary>
		/// When not canceled, the end is agreementStart plus length*100 months. When canceled, the
		/// end moves forward in whole periods of length months while the cancel date plus the
		/// notice months (cancelTime) falls after it. Example: start at a year's beginning, length
		/// 12, cancel in December, cancelTime 3: the notice ends in March, after the first end, so
		/// the end becomes start plus 24 months.
		/// </summary>
		private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
		{
			if (!canceled)
			{
				return agreementStart.AddMonths(Convert.ToInt32(length * 100));
			}
			else
			{
				short n;
				DateTime agreementEnd = agreementStart.AddMonths(Convert.ToInt32(length));
				DateTime cancelTimeDate = cancelDate.AddMonths(cancelTime);

				// Each pass that still finds the notice date after agreementEnd sets the end to
				// start plus (n+2) periods. After that, later passes leave it unchanged.
				for (n = 0; n < 999; n++)
				{
					if (cancelTimeDate > agreementEnd)
					{
						agreementEnd = agreementStart.AddMonths(Convert.ToInt32(length) * (n + 2));
					}
				}

				return agreementEnd;
			}
		}


		
		/// <summary>
		/// Shows the localized permission message with the strStandard_Message title.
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

			MessageBox.Show(message, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
		



		private string GetStringFromInternetAddress(string address)
		{
			string addressNew;
			short s;
			string[] results;
			string strRet;

			string orgAddress = address;

			if (!address.Contains(@"."))
			{
				return address;
			}

			address = address.Replace(@".", " ");

			for (s = 0; s < address.Length; s++)
			{
				if (address.Substring(s, 1) == "@")
				{
					address = address.Substring(0, s);
					break;
				}
			}

			if (string.IsNullOrEmpty(address.Trim()))
			{
				return orgAddress;
			}

			results = GetWords(address, @" ");

			addressNew = "";

			for (s = 0; s < results.Length; s++)
			{
				if (results[s].Length > 4 && results[s].Contains(@":") == false
					&& results[s].Contains(@"/") == false
					&& results[s].Contains(@",") == false)
				{
					if (addressNew != "")
					{
						addressNew = addressNew + " ";
					}

					addressNew = addressNew + results[s];
				}
			}

			if (addressNew == "")
			{
				strRet = orgAddress;
			}
			else
			{
				strRet = addressNew;
			}

			return strRet;
		}



		/// <summary>
		/// Appends date, internal text and exception text as three BinaryWriter strings to
		/// ErrorLog.bin, so a reader must read three strings per entry in that order. It retries up
		/// to maxSaveAttempts times and sleeps timeBetweenSaveLoad between failures.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool SaveErrorLogEntry(System.DateTime dateTime, string internalError, string exceptionError)
		{
			FileStream file = null;
			BinaryWriter bw;
			byte n = 0;

			while (n < maxSaveAttempts)
			{
				try
				{
					file = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);
					bw = new BinaryWriter(file);

					// The date is stored as text in the current culture's format.
					bw.Write(Convert.ToString(dateTime));
					bw.Write(internalError);
					bw.Write(exceptionError);

					file.Close();

					return true;
				}
				catch
				{
					// file is still null if opening the stream failed. The resulting exception is
					// swallowed here.
					try
					{
						file.Close();
					}
					catch
					{
					}

					System.Threading.Thread.Sleep(timeBetweenSaveLoad);
				}

				n++;
			}

			try
			{
				file.Close();
			}
			catch
			{
			}

			return false;
		}



        /// <summary>
        /// Shows the wait cursor on this form. Pair each call with ProcessStop.
        /// </summary>
        public void ProcessStart()
        {
            this.Cursor = Cursors.WaitCursor;
        }
        


        public void ProcessStop()
        {
            this.Cursor = Cursors.Default;
        }




		/// <summary>
		/// Returns the difference between the ConvertToPrice result for the including price and the
		/// sum of the ConvertToPrice results for VAT and the excluding price, nudged 0.00001
		/// further from zero. A zero difference stays zero.
		/// </summary>
		private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
		{
			const bool equals = true;

			double dblReturn;
			string decimalSeparator = "";

			//Standard culture.
			string numDouble = Convert.ToString(1.2);

			if (numDouble.Contains(",") == equals)
			{
				decimalSeparator = ",";
			}

			if (numDouble.Contains(".") == equals)
			{
				decimalSeparator = ".";
			}

			double d = dblVat;
			dblVat = Convert.ToDouble(ConvertToPrice(currency, Convert.ToString(d), false, false).Replace(",", decimalSeparator).Replace(".", decimalSeparator));

			d = dblPriceExcl;
			dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, Convert.ToString(d), false, false).Replace(",", decimalSeparator).Replace(".", decimalSeparator));

			//Now do the math so that we see what we sould actually reach.
			d = dblPriceIncl;
			dblReturn = Convert.ToDouble(ConvertToPrice(currency, Convert.ToString(d), true, false).Replace(",", decimalSeparator).Replace(".", decimalSeparator)) - dblVat - dblPriceExcl;

			//Add the minumum rounded off value.
			if (dblReturn > 0)
			{
				dblReturn = dblReturn + 0.00001;
			}
			else if (dblReturn < 0)
			{
				dblReturn = dblReturn - 0.00001;
			}

			return dblReturn;
		}



		/// <summary>
		/// Returns false at the first byte of the ASCII-encoded string that is outside the fixed
		/// allowed set. With email true, byte 64 is also accepted. An empty string returns true.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool CheckValidInternetCharacters(string @string, [MarshalAs(UnmanagedType.U1)] bool email)
		{
			const bool allowed = true;

			byte charByte;
			int n, count;
			byte[] ByteArr = System.Text.Encoding.ASCII.GetBytes(@string);

			for (n = 0, count = ByteArr.Length; n < count; n++)
			{
				charByte = ByteArr[n];

				if (charByte == 46 || (charByte > 64 && charByte < 91) || (charByte > 96 && charByte < 123) || (charByte > 47 && charByte < 58)
					|| charByte == 33 || (charByte > 34 && charByte < 40) || charByte == 42 || charByte == 43 || charByte == 45 || charByte == 47
					|| charByte == 61 || charByte == 63 || (charByte > 93 && charByte < 97) || (charByte > 122 && charByte < 127)
					|| charByte == 140 || charByte == 142 || charByte == 156 || charByte == 158 || charByte == 159 || charByte >= 192)
				{
					continue;
				}
				else if (email == allowed && charByte == 64)
				{
					continue;
				}
				else
				{
					return false;
				}
			}

			return true;
		}
		


		[return: MarshalAs(UnmanagedType.U1)]
		private bool CheckValidInternetCharacters(string @string)
		{
			const bool mailIsAllowed = true;

			return CheckValidInternetCharacters(@string, mailIsAllowed);
		}
		






		/// <summary>
		/// Sets the step by the current value: below 20 it is 1, below 200 it is 10, below 2000 it
		/// is 100, and so on up to 10000 below 200000. At 200000 or above, Increment is left as it
		/// is. Example: a value of 2500 gets a step of 1000.
		/// </summary>
		private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
		{
			const int limit1 = 20;
			const int step1 = 1;

			const int limit2 = 200;
			const int step2 = 10;

			const int limit3 = 2000;
			const int step3 = 100;

			const int limit4 = 20000;
			const int step4 = 1000;

			const int limit5 = 200000;
			const int step5 = 10000;

			if (numericUpDown.Value < limit1)
			{
				numericUpDown.Increment = step1;
			}
			else if (numericUpDown.Value < limit2)
			{
				numericUpDown.Increment = step2;
			}
			else if (numericUpDown.Value < limit3)
			{
				numericUpDown.Increment = step3;
			}
			else if (numericUpDown.Value < limit4)
			{
				numericUpDown.Increment = step4;
			}
			else if (numericUpDown.Value < limit5)
			{
				numericUpDown.Increment = step5;
			}
		}
		






		/// <summary>
		/// Marks the label as changed by giving it colorChangedText.
		/// </summary>
		private void ValidateLabelChange(Label label)
		{
			label.ForeColor = colorChangedText;
		}



		/// <summary>
		/// Only the calendar colors change; the text shown in the closed picker keeps its color.
		/// </summary>
		private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
		{
			dateTimePicker.CalendarTitleForeColor = colorChangedText;
			dateTimePicker.CalendarForeColor = colorChangedText;
		}
		





		/// <summary>
		/// Trims the text, then strips leading zeros: "0070" gives "70" and "000" gives "". The
		/// loop runs up to the original length, which is enough passes to remove every leading
		/// zero.
		/// </summary>
		private string RemoveInitialZeros(string @string)
		{
			@string = @string.Trim();

			int n;
			int count = @string.Length;

			for (n = 0; n < count; n++)
			{
				if (@string.Length > 0)
				{
					if (@string.Substring(0, 1) == "0")
					{
						@string = @string.Substring(1, @string.Length - 1);
					}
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
