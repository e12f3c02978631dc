using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class Months : Form
	{
		private void CheckFormValues(Form form, double ratioX, double ratioY)
		{
			//Purpose: Make sure that the form is entirely located within the borders of the computer's desktop space display.
			bool convertDouble = true;

			int q;
			string st;
			int W = 700;

			//Check if the forms are located outside the edges of the desktop's work space.

			q = 0;
			Screen[] screens = Screen.AllScreens;
			// q becomes the sum of the working-area widths of all screens, so monitors are treated
			// as lying side by side. W is the working-area height of the primary screen only, and
			// it stays 700 if no screen reports itself as primary.
			for (int k=0, loopTo=screens.Length-1; k<=loopTo; k++)
			{
				Screen scrn = screens[k];
				if (scrn.Primary == convertDouble)
					W = scrn.WorkingArea.Height;
				q = scrn.WorkingArea.Width + q;
			}
			// The 3 pixel margin also catches a form whose top-left corner sits within 3 pixels of
			// the far edge. If the user answers No, the method returns before any later step runs,
			// so nothing is moved or resized.
			if (q < form.Location.X + 3 || W < form.Location.Y + 3)
			{
				if (selectedLanguage == "en")
				{
					st = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
				}
				else if (selectedLanguage == "no")
				{
					st = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
				}
				else if (selectedLanguage == "de")
				{
					st = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
				}
				else if (selectedLanguage == "fi")
				{
					st = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
				}
				else
				{
					st = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
				}
				if (MessageBox.Show(this, st, GetMessageTitle(st), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
					return;
				form.Location = new Point(3, 3);
			}

			// Move the form inside the desktop's work space.
			if (form.Location.X + form.Width > q)
			{
				// If the form is wider than the whole width, q - Width is below 3, so the form is
				// pinned at X = 3 instead.
				int dlp = q - form.Width;
				int me;
				if (dlp >= 3)
					me = dlp;
				else me = 3;

				dlp = me;
				form.Location = new Point(dlp, form.Location.Y);
			}
			if (form.Location.Y + form.Height > W)
			{
				int dlp = W - form.Height;
				int me;
				if (dlp >= 3)
					me = dlp;
				else me = 3;

				dlp = me;
				form.Location = new Point(form.Location.X, dlp);
			}
			// This catches positions left of or above all screens that the checks above do not,
			// such as a form dragged off the left or top edge.
			if (form.Location.X < SystemInformation.VirtualScreen.Left)
				form.Location = new Point(3, form.Location.Y);
			if (form.Location.Y < SystemInformation.VirtualScreen.Top)
				form.Location = new Point(form.Location.X, 3);

			//Program size shall not be larger than the size of the work space of the desktop.
			if (form.Width > q)
			{
				// The new size keeps 3 pixels free on each side, but it is never made smaller than
				// the form's MinimumSize.
				int n = q - 6;
				if (n < form.MinimumSize.Width)
					n = form.MinimumSize.Width;
				var size = new Size(new Point(n, form.Height));
				form.Size = size;
			}
			if (form.Height > W)
			{
				int n = W - 6;
				if (n < form.MinimumSize.Height)
					n = form.MinimumSize.Height;
				var size = new Size(new Point(form.Width, n));
				form.Size = size;
			}

			//Forms with fixed sizes (minimum equals maximum) are not changed.
			if (autoScaleRatioX > 1d | autoScaleRatioY > 1d)
			{
				// A form whose minimum and maximum sizes are equal in both directions keeps its
				// minimum size unchanged.
				if (form.MinimumSize.Width == form.MaximumSize.Width)
				{
					if (form.MinimumSize.Height == form.MaximumSize.Height)
					{
						return;
					}
				}

				// Each multiplier rises with the auto-scale ratio, weighted by the given ratio.
				// Example: autoScaleRatioX 1.5 with ratioX 0.25 gives (1.5 - 1) * 0.25 + 1 =
				// 1.125.
				double multiplierX = (autoScaleRatioX - 1d) * ratioX + 1d;
				double multiplierY = (autoScaleRatioY - 1d) * ratioY + 1d;

				int x = form.MinimumSize.Width;
				int y = form.MinimumSize.Height;

				if (form.MinimumSize.Width != form.MaximumSize.Width)
				{
					x = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * multiplierX);
					if (x > form.MaximumSize.Width)
					{
						// A MaximumSize of 0 means there is no limit, so the scaled value is only
						// capped when a positive maximum is set.
						if (form.MaximumSize.Width > 0)
							x = form.MaximumSize.Width;
					}
				}
				if (form.MinimumSize.Height != form.MaximumSize.Height)
				{
					y = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * multiplierY);
					if (y > form.MaximumSize.Height)
					{
						if (form.MaximumSize.Height > 0)
							y = form.MaximumSize.Height;
					}
				}
				var size = new Size(x, y);
				form.MinimumSize = size;
			}
		} // private void CheckFormValues(Form form, double ratioX, double ratioY)

		/// <summary>
		/// The default weights let the minimum width grow by a quarter and the minimum height by
		/// half of the extra auto-scale ratio.
		/// </summary>
		private void CheckFormValues(Form form)
		{
			const double X_MIN = 0.25;
			const double Y_MIN = 0.5;
			CheckFormValues(form, X_MIN, Y_MIN);
		} // private void CheckFormValues(Form form)
		
		private string GetMod11(string number, string multipliers, string charX)
		{
			//Purpose: Calculates the MOD11 check digit of a number.

			//PROBLEM: This function will not work for 15-16 digit account numbers.

			multipliers = this.OnlyKeepNumbersInString(multipliers);
			number = this.OnlyKeepNumbersInString(number);
			if (string.IsNullOrEmpty(number))
			{
				return "";
			}

			//Extends the multipliers if that is shorter than the length of the number.
			if (multipliers.Length > 0)
			{
				int k;
				// The multiplier string is doubled until it is at least as long as the number.
				for (k = 0; multipliers.Length < number.Length; k++)
					multipliers += multipliers;
			}

			int[] numbers = new int[number.Length];

			int g;
			int loopTo1 = numbers.Length - 1;
			for (g = 0; g <= loopTo1; g++)
				numbers[g] = 0;

			short z;
			int loopTo2 = number.Length - 1;
			// The digits are stored in reverse order, so numbers[0] is the rightmost digit and the
			// first multiplier applies to it.
			for (z = 0; z <= loopTo2; z++)
				numbers[z] = Convert.ToInt32(number.Substring(number.Length - z - 1, 1));

			short multiplier = 2;
			int multipliedSum = 0;

			//Without multipliers, the multipliers will be 2,3,4,5,6,7,2,3,4,5,6,7,2,3,4,...
			if (multipliers == "")
			{
				int loopTo3 = numbers.Length - 1;
				for (z = 0; z <= loopTo3; z++)
				{
					// The default weights run 2 to 7 starting at the rightmost digit, then start
					// again at 2. Example: for "123" the sum is 3*2 + 2*3 + 1*4 = 16.
					multipliedSum = numbers[z] * multiplier + multipliedSum;
					multiplier += 1;
					short me;
					if (multiplier <= 7)
						me = multiplier;
					else me = 2;

					multiplier = me;
				}
			}
			else
			{
				short i;
				int loopTo4 = numbers.Length - 1;
				for (i = 0; i <= loopTo4; i++)
					multipliedSum = Convert.ToInt32(multipliers.Substring(i, 1)) * numbers[i] + multipliedSum;
			}

			// checksum is the fractional part of sum / 11. Example: 16 / 11 = 1.4545, and 1.4545 -
			// 1 = 0.4545.
			double mod = Convert.ToDouble(multipliedSum) / 11d;
			double checksum = mod - Convert.ToDouble(multipliedSum / 11);

			//Check out if the sum is divisible by 11. In that case the check digit is zero.
			if (checksum < 0.001 && checksum > -0.001)
			{
				return "0";
			}
			else
			{
				// This gives 11 minus the remainder. Example: 11 - 0.4545 * 11 = 6, so the check
				// digit for "123" is 6. The small tolerance above absorbs floating-point error
				// when the sum is an exact multiple of 11.
				checksum = 11d - checksum * 11d;
			}

			//If the check digit is 10, charX is returned instead.
			if (Convert.ToInt16(checksum) == 10)
			{
				return charX;
			}
			else
			{
				short me2 = Convert.ToInt16(checksum);
				return me2.ToString();
			}
		} // private string GetMod11(string number, string multipliers, string charX)

		private string GetMod11(string number, string multipliers)
		{
			return GetMod11(number, multipliers, "X");
		} // private string GetMod11(string number, string multipliers)
		private string GetMod11(string number)
		{
			return GetMod11(number, "", "X");
		} // private string GetMod11(string number)

		private string GetIntFromString(string @string, bool allowNegative)
		{
			// With max = 0, no clamping happens, so only digits are kept, and a leading minus sign
			// when allowNegative is set.
			return GetIntFromString(@string, allowNegative, 0L);
		}
		private string GetIntFromString(string @string)
		{
			return GetIntFromString(@string, false, 0L);
		}
		private string GetIntFromString(string @string, bool allowNegative, long max, long min)
		{
			bool convertBool = true;

			bool b;

			// A leading minus sign is only kept when allowNegative is set or min is negative.
			if (min < 0L || allowNegative)
				b = true;
			else
				b = false;

			@string = @string.Trim();
			string newString;
			newString = "";

			short x;
			int loopTo = @string.Length - 1;
			for (x = 0; x <= loopTo; x++)
			{
				var c = @string.Substring(x, 1);
				// The '-' is only accepted at index 0 of the trimmed input. The digit test uses
				// non-short-circuit operators, so every comparison runs.
				if (c == "0" | c == "1" | c == "2" | c == "3" | c == "4" | c == "5" | c == "6" | c == "7" | c == "8" | c == "9" | (c == "-" & b == convertBool & x == 0))
				{
					newString += c;
				}
			}

			// Clamping only happens when a maximum or a negative minimum is given. If the text
			// does not parse, for example when it is empty or just "-", the result falls back to 0
			// before it is clamped.
			if (max > 0L | min < 0L)
			{
				long result = 0L;
				try
				{
					result = Convert.ToInt64(newString);
				}
				catch (Exception)
				{
				}
				if (result > max)
				{
					result = max;
				}
				else if (result < min)
				{
					result = min;
				}
				var loc = result;
				newString = loc.ToString();
			} // End if MAX > 0

			return newString;
		} // GetIntFromString

		private string GetIntFromString(string @string, bool allowNegative, long max)
		{
			bool convertBool = true;
			if (allowNegative == convertBool)
			{
				// When negatives are allowed, the range is symmetric, -max..max.
				return GetIntFromString(@string, true, max, -max);
			}
			else
			{
				return GetIntFromString(@string, allowNegative, max, 0L);
			}
		}

		private string GetDoubleFromString(string @string, bool allowNegative)
		{
			return GetDoubleFromString(@string, allowNegative, 0d);
		}
		private string GetDoubleFromString(string @string)
		{
			return GetDoubleFromString(@string, false);
		}
		private string GetDoubleFromString(string @string, bool allowNegative, double max)
		{
			bool convertBool = true;

			@string = @string.Trim();
			string c;
			string newString = "";
			double result;
			short x;
			double lastDec;
			string decimalSymbol;
			bool hasOneDecimal = false;
			x = 0;
			int loopTo = @string.Length - 1;
			for (x = 0; x <= loopTo; x++)
			{
				c = @string.Substring(x, 1);
				// Only the first ',' or '.' is kept, and any later separators are dropped.
				if (c == "0" | c == "1" | c == "2" | c == "3" | c == "4" | c == "5" | c == "6" | c == "7" | c == "8" | c == "9" | (c == "-" & allowNegative == convertBool & x == 0))
				{
					//If negative numbers is allowed, and it is at the first letter, write it.
					newString += c;
				}
				else if ((c == "," | c == ".") & !hasOneDecimal)
				{
					newString += c;
					hasOneDecimal = true;
				}
			}
			// A max of 0 means no range check: the filtered text is returned without being parsed
			// or normalised.
			if (max != 0d)
			{
				double me;
				// The current culture's decimal separator is found by formatting 12.34, and both
				// ',' and '.' are mapped to it before parsing.
				double v = 12.34;
				decimalSymbol = v.ToString();
				if (decimalSymbol.Contains(","))
				{
					newString = newString.Replace(".", ",");
				}
				else if (decimalSymbol.Contains("."))
				{
					newString = newString.Replace(",", ".");
				}
				result = 0d;
				try
				{
					result = Convert.ToDouble(newString);
				}
				catch (Exception)
				{
				}
				if (result > max)
				{
					result = max;
				}
				if (allowNegative == convertBool)
				{
					lastDec = -max;
					if (result < lastDec)
					{
						result = lastDec;
					}
				}
				else if (!allowNegative & result < 0d)
				{
					result = 0d;
				}
				me = result;
				newString = me.ToString();
			} // End if MAX > 0

			return newString;
		} // GetDoubleFromString

		private bool CheckIntString(string @string)
		{
			//Check if the string consists of only numbers.
			if ((@string.Length < 12))
			{
				try
				{
					return Convert.ToInt64(@string) > 0;
				}
				catch (Exception)
				{
					// The string was something else than a sequence of this set: {1,2,3,4,5,6,7,8,9,0}.
					return false;
				}
			}
			else
			{
				string checkify;
				short strLen;
				// Longer strings are checked in 10-character chunks. They are padded with zeros so
				// the last chunk is always 10 characters long. Only parseability is tested, so a
				// sign or spaces inside a chunk may still pass.
				strLen = (short)(@string.Length / 10 + 1);
				@string += "000000000000000000000";
				short oi;
				int loopTo = strLen - 1;
				for (oi = 0; oi <= loopTo; oi++)
				{
					checkify = @string.Substring(oi * 10, 10);
					try
					{
						checkify = Convert.ToInt64(checkify).ToString();
					}
					catch (Exception)
					{
						// The string was something else than a sequence of this set: {1,2,3,4,5,6,7,8,9,0}.
						return false;
					}
				}
				return true;
			}
		}

		private void RemoveSelectedItems(ListView listView)
		{
			//Purpose: Removes the selected rows and selects the nearest remaining row.

			int oi;
			int newSelectedIndex = listView.Items.Count - 1;
			// Removing items from the end keeps the indices of items not yet visited valid.
			for (oi = listView.Items.Count - 1; oi >= 0; oi += -1)
			{ // Fastest way to delete selected rows
				if (listView.Items[oi].Selected == true)
				{
					if (oi >= newSelectedIndex)
					{
						newSelectedIndex = newSelectedIndex;
					}
					else
					{
						newSelectedIndex = oi;
					}
					listView.Items.RemoveAt(oi);
				}
			} // End of for loop
			if (listView.Items.Count >= 1)
			{
				// The nearest row is the one now at the lowest removed index. If that index lies
				// past the new end, the last row is selected instead.
				if (listView.Items.Count - 1 < newSelectedIndex)
				{
					listView.Items[listView.Items.Count - 1].Selected = true;
				}
				else
				{
					listView.Items[newSelectedIndex].Selected = true;
				}
				listView.Select();
			} // listView.Items.Count >= 1
		} // private void RemoveSelectedItems(ListView listView)

		private string GetInformationOsVersion()
		{
			string OSversion;
			short versionOsMinor, versionOsMajor;
			short versionOsBuild;
			int versionOsRevision;
			string[] strFunction = new string[9];

			var os = Environment.OSVersion;
			// Example: 5.1.2600

			if (os.Platform == PlatformID.Win32NT)
			{
				OSversion = "Win32NT";
			}
			else if (os.Platform == PlatformID.Win32S)
			{
				OSversion = "Win32S";
			}
			else if (os.Platform == PlatformID.Win32Windows)
			{
				OSversion = "Win32Windows";
			}
			else
			{
				OSversion = "WinCE";
			}

			var osVersion = os.Version;
			if (osVersion != null)
			{
				versionOsBuild = (short)osVersion.Build;
				versionOsMajor = (short)osVersion.Major;
				versionOsMinor = (short)osVersion.Minor;
				// This revision is taken from the OS version as int, and it is placed between
				// minor and build in the string.
				versionOsRevision = osVersion.Revision;
				strFunction[0] = OSversion;
				strFunction[1] = " ";
				strFunction[2] = versionOsMajor.ToString();
				strFunction[3] = ".";
				strFunction[4] = versionOsMinor.ToString();
				strFunction[5] = ".";
				strFunction[6] = versionOsRevision.ToString();
				strFunction[7] = ".";
				strFunction[8] = versionOsBuild.ToString();
				OSversion = string.Concat(strFunction);

				if (versionOsMajor == 4)
				{
					if (versionOsMinor == 1)
					{
						OSversion += " (WinNT)";
					}
					else if (versionOsMinor == 10)
					{
						OSversion += " (Windows 98)";
					}
					else if (versionOsMinor == 90)
					{
						OSversion += " (Windows Me)";
					}
				}
				else if (versionOsMajor == 5)
				{
					if (versionOsMinor == 0)
					{
						OSversion += " (Windows 2000)";
					}
					else if (versionOsMinor == 1)
					{
						if (versionOsBuild == 2600)
						{
							OSversion += " (Windows XP)";
						}
					}
					else if (versionOsMinor == 2)
					{
						if (versionOsBuild == 3790)
						{
							OSversion += " (Windows XP 64-bit)";
						}
					}
				}
				else if (versionOsMajor == 6)
				{
					if (versionOsMinor == 0)
					{
						if (versionOsBuild == 6000)
						{
							OSversion += " (Vista / Win2008Server)";
						}
					}
					else if (versionOsMinor == 1)
					{
						// This test uses the OS build, as the neighbouring checks do.
						if (versionOsBuild >= 7600)
						{
							OSversion += " (Windows 7 / Win2008Server R2)";
						}
					}
					else if (versionOsMinor == 2)
					{
						OSversion += " (Windows 8 / Win2012Server)";
					}
					else if (versionOsMinor == 3)
					{
						OSversion += " (Windows 8.1 / Win2012Server R2)";
					}
				}
				else if (versionOsMajor == 10)
				{
					OSversion += " (Windows 10)";
				}
			}

			return OSversion;

		} // private string GetInformationOsVersion()
		
		private string GetInformationIpAddress()
		{
			// Will get local Ip address of the running computer.
			// Example: 127.0.1.1
			string theip = "";
			string[] stringSplit;
			short x;
			string tempString, andReplace;
			System.Net.IPHostEntry hostentry;

			try
			{
				theip = System.Net.Dns.GetHostName();
			}
			catch (Exception ex)
			{
				var dateTime = DateTime.Now;
				SaveErrorLogEntry(dateTime, "Exception on System::Net::Dns::GetHostName()", ex.Message);
				return "";
			}
			// GetHostEntry is outside the try block, so a resolution failure here propagates to
			// the caller.
			hostentry = System.Net.Dns.GetHostEntry(theip);
			for (x = 0; x <= hostentry.AddressList.Length - 1; x++)
			{
				andReplace = hostentry.AddressList[x].ToString(); // 127.0.0.1
				if (andReplace == "127.0.0.1")
				{
					return "";
				}
				else
				{
					tempString = andReplace.Replace(".", " "); // 127 0 0 1
					if (CountWords(tempString) == 4)
					{
						stringSplit = GetWords(tempString);
						if (stringSplit[0].Length < 4 & stringSplit[1].Length < 4 & stringSplit[2].Length < 4 & stringSplit[3].Length < 4)
						{
							try
							{
								if (Convert.ToInt16(stringSplit[0]) < 1000 & Convert.ToInt16(stringSplit[1]) < 1000 & Convert.ToInt16(stringSplit[2]) < 1000 & Convert.ToInt16(stringSplit[3]) < 1000)
								{
									return andReplace;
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
		} // private string GetInformationIpAddress()

		private string ProperSqlString(string text, int maxLength)
		{
			//Purpose: Replaces signs that can cause trouble in a MSDE SQL database. Make sure that the string is OK before opening SQLConn.

			if (text == null)
			{
				return "";
			}

			// Single quotes are replaced with an acute accent, and braces with parentheses. The
			// text is truncated to maxLength after the replacement.
			text = text.Replace("'", "´");
			text = text.Replace("'", "´"); // Varning! Det kan vara helt olika tecken i databasen
			text = text.Replace("{", "(");
			text = text.Replace("}", ")");

			if (text.Length > maxLength)
			{
				text = text.Substring(0, maxLength);
			}
			return text;
		} // private string ProperSqlString(string text, int maxLength)
		private string ProperSqlString(string text)
		{
			//Purpose: Replaces signs that can cause trouble in a MSDE SQL database. Make sure that the string is OK before opening SQLConn.
			const int HIGH_LENGTH = 999999999;
			return ProperSqlString(text, HIGH_LENGTH);
		} // private string ProperSqlString(string text)

		private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
		{
			//Purpose: Calculate the price of agreement on a one monthly basis. Some agreements are annually, biannually, triennially or quinquennially.

			//Discount has into percent and amount is the number of items for each of the customer's installations.
			//BillIntervall is either 1 month, 3 months, 6 months, 12 months, 36 months, 60 months and any number of days (e.g. 14 days).

			discount = (100d - discount) / 100d;

			double result;
			if (billIntervallDays < 1d)
			{
				// For month-based intervals the monthly cost is scaled by months / 12. Example:
				// price 120, amount 1, 12 months, 0 % discount gives 1 * 12 * 120 / 12 = 120. A
				// billIntervallDays value of 1 or more switches to a per-day basis over 366 days.
				result = amount * billIntervall * price * discount / 12d;
			}
			else
			{
				result = amount * billIntervallDays * price * discount / 366d;
			}

			// Convert.ToInt64 rounds to nearest even, so this rounds to two decimals. Example:
			// 12.345 * 100 = 1234.5 becomes 1234, giving 12.34, subject to double error.
			return Convert.ToDouble(Convert.ToInt64(result * 100d)) / 100d;
		} // private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)

		private double CalculatePriceInclVat(double price, double vat)
		{
			//Purpose: Calculates the price including VAT.

			return (vat + 100d) * price / 100d;
		} // private double CalculatePriceInclVat(double price, double vat)

		/// <summary>
		/// This is the inverse of CalculatePriceInclVat. Example: 125 incl. with 25 % VAT gives 100
		/// / 125 * 125 = 100.
		/// </summary>
		private double CalculatePriceExclVat(double priceIncl, double vat)
		{
			//Purpose: Calculates the price excluding VAT.

			return 100d / (vat + 100d) * priceIncl;
		} // private double CalculatePriceExclVat(double priceIncl, double vat)

		private double CalculateVat(double price, double vat)
		{
			//Purpose: Calculates the VAT of a price.

			return Convert.ToDouble(Convert.ToInt64(price * vat / 100d * 100d)) / 100d; // Rounds off to two decimals.
		} // private double CalculateVat(double price, double vat)

		private double CalculateServicePrice(double price, double amount, double discount)
		{
			//Purpose: Calculate the price of services. Some services are free.

			//Be aware that services can have a negative cost if we wish to give hardware materials away.

			return Convert.ToDouble(Convert.ToInt64(price * amount * ((100d - discount) / 100d) * 100d)) / 100d;
		} // private double CalculateServicePrice(double price, double amount, double discount)

		private string[] IncreaseStringArray(string[] oldArray, int increase)
		{
			//Purpose: Dynamically increases the array size with a number of indexes, and the new indexes will be empty.

			var newArray = new string[oldArray.Length + increase];

			//The new array has a different pointer than the old array, so we manually have to copy the values back again.
			int a;
			int loopTo = oldArray.Length - 1;
			for (a = 0; a <= loopTo; a++)
				newArray[a] = oldArray[a];

			for (a = oldArray.Length; a < newArray.Length; a++)
				newArray[a] = "";

			return newArray;
		} // private string[] IncreaseStringArray(string[] oldArray, int increase)

		private int[] IncreaseInt32Array(int[] oldArray, int increase)
		{
			//Purpose: Dynamically increases the array size with a number of indexes, and the new indexes will be empty.

			//See notes above about the pointers when increasing arrays.

			var newArray = new int[oldArray.Length + increase];
			int a;
			int loopTo = oldArray.Length - 1;
			for (a = 0; a <= loopTo; a++)
				newArray[a] = oldArray[a];

			for (a = oldArray.Length; a < newArray.Length; a++)
				newArray[a] = 0;

			return newArray;
		} // private int[] IncreaseInt32Array(int[] oldArray, int increase)

		private short[] IncreaseInt16Array(short[] oldArray, int increase)
		{
			//Purpose: Dynamically increases the array size with a number of indexes, and the new indexes will be empty.

			//See notes above about the pointers when increasing arrays.

			var newArray = new short[oldArray.Length + increase];
			int a;
			int loopTo = oldArray.Length - 1;
			for (a = 0; a <= loopTo; a++)
				newArray[a] = oldArray[a];

			for (a = oldArray.Length; a < newArray.Length; a++)
				newArray[a] = 0;

			return newArray;
		} // private short[] IncreaseInt16Array(short[] oldArray, int increase)

		private long[] IncreaseInt64Array(long[] oldArray, int increase)
		{
			//Purpose: Dynamically increases the array size with a number of indexes, and the new indexes will be empty.

			//See notes above about the pointers when increasing arrays.

			var newArray = new long[oldArray.Length + increase];
			int a;
			int loopTo = oldArray.Length - 1;
			for (a = 0; a <= loopTo; a++)
				newArray[a] = oldArray[a];

			for (a = oldArray.Length; a < newArray.Length; a++)
				newArray[a] = 0L;

			return newArray;
		} // private long[] IncreaseInt64Array(long[] oldArray, int increase)

		private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
		{
			//Purpose: Dynamically increases the array size with a number of indexes, and the new indexes will be empty.

			//See notes above about the pointers when increasing arrays.

			var newArray = new bool[oldArray.Length + increase];
			int a;
			int loopTo = oldArray.Length - 1;
			for (a = 0; a <= loopTo; a++)
				newArray[a] = oldArray[a];

			for (a = oldArray.Length; a < newArray.Length; a++)
				newArray[a] = false;

			return newArray;
		} // private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)

		private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
		{
			//Purpose: Dynamically increases the array size with a number of indexes, and the new indexes get the current date.

			//See notes above about the pointers when increasing arrays.

			var newArray = new DateTime[oldArray.Length + increase];
			int a;
			int loopTo = oldArray.Length - 1;
			for (a = 0; a <= loopTo; a++)
				newArray[a] = oldArray[a];

			for (a = oldArray.Length; a < newArray.Length; a++)
			{
				// Each new slot takes its own DateTime.Now, so the values may differ slightly from
				// one slot to the next.
				var t = DateTime.Now;
				newArray[a] = t;
			}

			return newArray;
		} // private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)

		private double[] IncreaseDoubleArray(double[] oldArray, int increase)
		{
			//Purpose: Dynamically increases the array size with a number of indexes, and the new indexes will be empty.

			//See notes above about the pointers when increasing arrays.

			var newArray = new double[oldArray.Length + increase];

			int a;
			int loopTo = oldArray.Length - 1;
			for (a = 0; a <= loopTo; a++)
				newArray[a] = oldArray[a];

			for (a = oldArray.Length; a < newArray.Length; a++)
				newArray[a] = 0d;

			return newArray;
		} // private double[] IncreaseDoubleArray(double[] oldArray, int increase)

		private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
		{
			//Purpose: Get the last date when the current package expires.

			if ((canceled == false))
			{
				// An agreement that is not cancelled is treated as running for 100 times its
				// length.
				return agreementStart.AddMonths(length * 100);
			}
			else
			{
				short y;
				DateTime result = agreementStart.AddMonths(length);
				DateTime cancelResult = cancelDate.AddMonths(cancelTime);
				// The end date moves forward in whole periods until it reaches or passes the
				// cancel date plus the notice months. The loop is capped at 999 periods, and a
				// length of 0 never advances.
				for (y = 0; y < 999; y++)
				{
					if (cancelResult > result)
					{
						result = agreementStart.AddMonths(length * (y + 2));
					}
				}
				return result;
			}
		} // private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)

		private void NoUserAccessMessage()
		{
			//Purpose: User doesn't have permission for specific actions

			string strMessage;

			if (selectedLanguage == "en")
			{
				strMessage = "The user has no permission.";
			}
			else if (selectedLanguage == "no")
			{
				strMessage = "Brukeren mangler tillatelse.";
			}
			else if (selectedLanguage == "de")
			{
				strMessage = "Brugeren mangler tilladelse.";
			}
			else if (selectedLanguage == "fi")
			{
				strMessage = "Käyttäjälle puuttuu lupa.";
			}
			else
			{
				strMessage = "Användaren saknar behörighet.";
			}
			MessageBox.Show(strMessage, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		} // private void NoUserAccessMessage()

		private string GetStringFromInternetAddress(string address)
		{
			string convertString = address;
			// Text without a dot is returned as is.
			if (address.Contains(".") == false)
			{
				return address;
			}
			address = address.Replace(".", " ");
			short x;
			int loopTo = address.Length - 1;
			for (x = 0; x <= loopTo; x++)
			{
				if (address.Substring(x, 1) == "@")
				{
					// Everything from the first '@' onward is dropped, so only the local part of
					// an e-mail address remains.
					address = address.Substring(0, x);
					break;
				}
			}
			if (string.IsNullOrEmpty(address.Trim()))
			{
				return convertString;
			}
			var words = GetWords(address, " ");
			string newAddress = "";
			short z;
			int loopTo1 = words.Length - 1;
			for (z = 0; z <= loopTo1; z++)
			{
				// Only words longer than 4 characters without ':', '/' or ',' are kept, which
				// drops short parts and scheme or path fragments. If nothing is kept, the original
				// address is returned.
				if (words[z].Length > 4 && (!words[z].Contains(":")) && (!words[z].Contains("/")) && (!words[z].Contains(",")))
				{
					if (newAddress != "")
					{
						newAddress += " ";
					}
					newAddress += words[z];
				}
			} // End of for loop
			if (newAddress == "")
			{
				return convertString;
			}
			return newAddress;
		} // private string GetStringFromInternetAddress(string address)

		private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
		{
			//Purpose: Log errors in file ErrorLog.bin

			FileStream objWriteFile = null;
			BinaryWriter objBinaryWriter;
			int loopLock = 0;

			while (loopLock < maxSaveAttempts)
			{
				try
				{
					// Each attempt appends three length-prefixed strings. Failures are retried up
					// to maxSaveAttempts times, with timeBetweenSaveLoad pauses between them.
					// objWriteFile may still be null when the stream constructor fails, and the
					// resulting exception is swallowed by the inner catch.
					objWriteFile = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);
					objBinaryWriter = new BinaryWriter(objWriteFile);
					objBinaryWriter.Write(dateTime.ToString());
					objBinaryWriter.Write(internalError);
					objBinaryWriter.Write(exceptionError);
					objWriteFile.Close();
					return true;
				}
				catch (Exception)
				{
					try
					{
						objWriteFile.Close();
					}
					catch (Exception)
					{
					}
					System.Threading.Thread.Sleep(timeBetweenSaveLoad);
				}

				loopLock += 1;
			}
			try
			{
				objWriteFile.Close();
			}
			catch (Exception)
			{
			}
			return false;
		} // private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)

		public void ProcessStart()
		{
			Cursor = Cursors.WaitCursor;
		} // public void ProcessStart()
		public void ProcessStop()
		{
			Cursor = Cursors.Default;
		} // public void ProcessStop()

		private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
		{
			//Purpose: Rounded off value of Price Excl. VAT

			bool convertBool = true;
			string decimalSymbol = "";
			string numberAsString;
			numberAsString = Convert.ToString(1.2);
			if (numberAsString.Contains(",") == convertBool)
			{
				decimalSymbol = ",";
			}
			if (numberAsString.Contains(".") == convertBool)
			{
				decimalSymbol = ".";
			}
			// The values are reformatted through ConvertToPrice so that all three are rounded the
			// same way before the remainder is taken. Both separators are mapped to the culture's
			// own separator before parsing.
			dblVat = Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", decimalSymbol).Replace(".", decimalSymbol));
			dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", decimalSymbol).Replace(".", decimalSymbol));
			var @double = Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", decimalSymbol).Replace(".", decimalSymbol)) - dblVat - dblPriceExcl;
			if (@double > 0d)
			{
				// This nudges the value away from zero so that a later rounding of an x.xx5 result
				// is not pulled down by double error.
				@double += 0.00001d;
			}
			else if (@double < 0d)
			{
				@double += -0.00001d;
			}
			return @double;
		} // private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)

		private bool CheckValidInternetCharacters(string @string, bool email)
		{
			//Purpose: Instead of valid Internet characters a..z A..Z _ . : - / and @, it is better to check for invalid characters.

			bool convertBool = true;
			byte currentByte;
			int i;
			int max;
			// ASCII encoding turns every non-ASCII character into '?', which is byte 63 and is
			// accepted. The branches for bytes above 127 can therefore never be reached.
			byte[] byteString = System.Text.Encoding.ASCII.GetBytes(@string);
			i = 0;
			max = byteString.Length;
			while (i < max)
			{
				// Notice that numbers and statements containing numbers are OK.
				currentByte = byteString[i];

				if (currentByte == 46) // .
				{
				}
				else if (currentByte > 64 && currentByte < 91) // A-Z
				{
				}
				else if (currentByte > 96 && currentByte < 123) // a-z
				{
				}
				else if (currentByte > 47 && currentByte < 58) // 0-9
				{
				}
				else if (currentByte == 33) // !
				{
				}
				else if (currentByte > 34 && (currentByte < 40)) // # $ % & '
				{
				}

				else if (currentByte == 42) // *
				{
				}
				else if (currentByte == 43) // +
				{
				}
				else if (currentByte == 45) // -
				{
				}
				else if (currentByte == 47) // /
				{
				}


				else if (currentByte == 61) // =
				{
				}
				else if (currentByte == 63) // ?
				{
				}
				else if (currentByte == 64) // @
				{
					if (email != convertBool) // @ is only valid in e-mail addresses.
						return false;
				}
				else if (currentByte > 93 && currentByte < 97) // ^ _ `
				{
				}
				else if (currentByte > 122 && (currentByte < 127)) // { | } ~
				{
				}

				else if (currentByte == 140) // Œ
				{
				}
				else if (currentByte == 142) // Ž
				{
				}
				else if (currentByte == 156) // œ
				{
				}
				else if (currentByte == 158) // ž
				{
				}
				else if (currentByte == 159) // Ÿ
				{
				}
				else if (currentByte > 191) // À Á Â Ã Ä Å Æ Ç È É Ê Ë Ì Í Î Ï Ð Ñ Ò Ó Ô Õ Ö × Ø Ù Ú Û Ü Ý Þ ß à á â ã ä å æ ç è é ê ë ì í î ï ð ñ ò ó ô õ ö ÷ ø ù ú û ü ý þ ÿ
				{
				}

				else
				{
					return false;
				}
				i += 1;
			}
			return true;
		} // private bool CheckValidInternetCharacters(string string, bool email)

		private bool CheckValidInternetCharacters(string @string)
		{
			return CheckValidInternetCharacters(@string, true);
		} // private bool CheckValidInternetCharacters(string string)

		private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
		{
			//Purpose: Sets the increment of the NumericUpDown depending on its current value.

			int priceChangeLimitXXLLL = 20;
			int priceChangeLimitXXLL = 1;
			int priceChangeLimitXXL = 200;
			int priceChangeLimitXL = 10;
			int priceChangeLimitX = 2000;
			int priceChangeLimitL = 100;
			int priceChangeLimitM = 20000;
			int priceChangeLimitS = 1000;
			int priceChangeLimitXS = 200000;
			int priceChangeLimitXXS = 10000;

			// The step grows with the value: below 20 it is 1, below 200 it is 10, below 2000 it
			// is 100, below 20000 it is 1000, and below 200000 it is 10000. At 200000 or more, the
			// increment is left as it was.
			if (numericUpDown.Value < priceChangeLimitXXLLL)
				numericUpDown.Increment = priceChangeLimitXXLL;
			else if (numericUpDown.Value < priceChangeLimitXXL)
				numericUpDown.Increment = priceChangeLimitXL;
			else if (numericUpDown.Value < priceChangeLimitX)
				numericUpDown.Increment = priceChangeLimitL;
			else if (numericUpDown.Value < priceChangeLimitM)
				numericUpDown.Increment = priceChangeLimitS;
			else if (numericUpDown.Value < priceChangeLimitXS)
				numericUpDown.Increment = priceChangeLimitXXS;
		} // private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)

		private void ValidateLabelChange(Label label)
		{
			label.ForeColor = colorChangedText;
		} // private void ValidateLabelChange(Label label)
		private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
		{
			dateTimePicker.CalendarTitleForeColor = colorChangedText;
			dateTimePicker.CalendarForeColor = colorChangedText;
		} // private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)

		private string RemoveInitialZeros(string @string)
		{
			//Purpose: Removes starting zeros 000000023 > 23.
			@string = @string.Trim();
			int i;
			int x = @string.Length;
			i = 0;
			if (0 < x)
			{
				while (@string.Length > 0 && @string.Substring(0, 1) == "0")
				{
					@string = @string.Substring(1, @string.Length - 1);
					i += 1;
					// i can never go past the original length. An all-zero string becomes "".
					if (i >= x)
					{
						break;
					}
				}
			} // End if
			return @string;
		} // private string RemoveInitialZeros(string @string)

	}
}
