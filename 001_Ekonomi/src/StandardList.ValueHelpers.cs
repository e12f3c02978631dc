/*
 * Shared helpers for the StandardList form: they keep a form's position and size inside the
 * screens' work area, compute mod-11 check digits, reduce typed text to integer or decimal strings
 * with optional clamping, do price and VAT arithmetic rounded to cents, grow typed arrays, and
 * handle small list view, cursor, up-down and colour tasks. The methods do not depend on each
 * other's results, but they read shared form state: selectedLanguage for localized messages,
 * autoScaleRatioX/Y for minimum-size scaling, and binDirectory, maxSaveAttempts and
 * timeBetweenSaveLoad for the error log that GetInformationIpAddress writes to on failure. Most
 * overloads only forward to one full version with default arguments.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class StandardList : Form
	{
		// 1 Check that the form isn't outside the possible area.
		private void CheckFormValues(Form form, double ratioX, double ratioY)
		{
			// 875 Test to display the form in all computer screen resolutions.

			bool True = true;
			// sumX adds up the working-area widths of every screen, as if the monitors sat side by
			// side. sumY starts at 700 and is replaced by the primary screen's working-area
			// height, so 700 is used only when no screen reports itself as primary.
			int i, sumX, sumY;
			Screen screen;
			string strQuestion;

			// 664 Check that the form is within the display.
			sumX = 0;
			sumY = 700;
			foreach (Screen screen_loopVariable in Screen.AllScreens) {
				screen = screen_loopVariable;
				if (screen.Primary == True) {
					sumY = screen.WorkingArea.Height;
				}
				sumX = screen.WorkingArea.Width + sumX;
			} // next
			// A top-left corner within 3 pixels of, or beyond, the summed width or the primary
			// height triggers the localized question. Example: sumX 1920 and Location.X 1918 gives
			// 1918 + 3 > 1920, so the question is shown. Answering No returns at once and skips
			// every later correction, including the minimum-size scaling.
			if (sumX < form.Location.X + 3 || sumY < form.Location.Y + 3)
			{
				// 513 Question
				if (selectedLanguage == "en")
				{
					strQuestion = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
				}
				else if (selectedLanguage == "no")
				{
					strQuestion = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
				}
				else if (selectedLanguage == "de")
				{
					strQuestion = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
				}
				else if (selectedLanguage == "fi")
				{
					strQuestion = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
				}
				else 
				{
					strQuestion = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
				};
				if (MessageBox.Show(this, strQuestion, GetMessageTitle(strQuestion), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				{
					return;
				};
				form.Location = new Point(3, 3);
			};

			// 875 Test to display the form in all computer screen resolutions.
			if (form.Location.X + form.Width > sumX)
			{
				i = sumX - form.Width;
				if (i < 3)
				{
					i = 3;
				}
				form.Location = new Point(i, form.Location.Y);
			};
			// The same vertical correction against the primary height. Example: sumY 1040, height
			// 600 and Y 700 give a new Y of 440.
			if (form.Location.Y + form.Height > sumY)
			{
				i = sumY - form.Height;
				if (i < 3)
				{
					i = 3;
				};
				form.Location = new Point(form.Location.X, i);
			};
			// VirtualScreen Left and Top catch positions left of or above every screen, for
			// example negative coordinates, and reset them to 3.
			if (form.Location.X < SystemInformation.VirtualScreen.Left)
			{
				form.Location = new Point(3, form.Location.Y);
			};
			if (form.Location.Y < SystemInformation.VirtualScreen.Top)
			{
				form.Location = new Point(form.Location.X, 3);
			};
			// A form wider than the summed width shrinks to sumX - 6, leaving 3 pixels on each
			// side, but never below its MinimumSize.Width.
			if (form.Width > sumX)
			{
				i = sumX - 6;
				if (i < form.MinimumSize.Width)
				{
					i = form.MinimumSize.Width;
				}
				form.Size = new Size(new Point(i, form.Height));
			};
			if (form.Height > sumY)
			{
				i = sumY - 6;
				if (i < form.MinimumSize.Height)
				{
					// 791 Rectification.
					i = form.MinimumSize.Height;
				}
				form.Size = new Size(new Point(form.Width, i));
			};

			// 1025 Get MinimumSize which is set in Designer.cs.
			if (autoScaleRatioX > 1 || autoScaleRatioY > 1)
			{
				// Minimum-size scaling runs only when autoscaling enlarged the form. A form whose
				// minimum equals its maximum in both directions has a fixed size and is left
				// untouched.
				if (form.MinimumSize.Width == form.MaximumSize.Width)
				{
					if (form.MinimumSize.Height == form.MaximumSize.Height)
					{
						return;
					}
				};
				// ratioX and ratioY set how much of the extra autoscale growth goes into the
				// minimum size: factor = (autoScale - 1) * ratio + 1. Example: autoScaleRatioX 1.5
				// with the default ratioX 0.25 gives 1.125, so a minimum width of 400 becomes 450.
				double ratioMinimumSizeX = (autoScaleRatioX - 1) * ratioX + 1;
				double ratioMinimumSizeY = (autoScaleRatioY - 1) * ratioY + 1;
				if (form.MinimumSize.Width == form.MaximumSize.Width)
				{
					i = form.MinimumSize.Width;
				}
				else
				{
					i = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * ratioMinimumSizeX);
					// A scaled width above MaximumSize is capped only when MaximumSize.Width is
					// positive, because 0 means the form has no maximum.
					if (i > form.MaximumSize.Width)
					{
						// 791 Test that MaximumSize is known.
						if (form.MaximumSize.Width > 0)
						{
							i = form.MaximumSize.Width;
						}
					}
				};
				// sumY is reused here to hold the new minimum height; the screen height it held
				// earlier is no longer needed.
				if (form.MinimumSize.Height == form.MaximumSize.Height)
				{
					sumY = form.MinimumSize.Height;
				}
				else
				{
					sumY = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * ratioMinimumSizeY);
					if (sumY > form.MaximumSize.Height)
					{
						// 791 Test that MaximumSize is known.
						if (form.MaximumSize.Height > 0)
						{
							sumY = form.MaximumSize.Height;
						}
					}
				};
				// If the current size is smaller than the new minimum, Windows Forms enlarges the
				// form to match.
				form.MinimumSize = new Size(i, sumY);
			};
		}

		/// <summary>
		/// The defaults apply a quarter of the extra horizontal and half of the extra vertical
		/// autoscale growth.
		/// </summary>
		private void CheckFormValues(Form form)
		{
			CheckFormValues(form, 0.25, 0.5);
		}

		/// <summary>
		/// Weighted digits from the right are summed and the result is 11 minus the remainder of
		/// sum / 11. A remainder of 0 gives "0", and a result of 10 gives charX.
		/// </summary>
		private string GetMod11(string number, string multipliers, string charX)
		{
			// 687 Calculate import or OCR number.
			double dbl;
			int[] intNumber;
			int sum;
			short i, j, threeDigits, iteration;

			// Both inputs are reduced to digits by OnlyKeepNumbersInString before use, so
			// separators in a typed number are ignored.
			multipliers = OnlyKeepNumbersInString(multipliers);

			number = OnlyKeepNumbersInString(number);
			if (string.IsNullOrEmpty(number))
			{
				// 891 If no number, no mod 11 calculation should be done.
				return "";
			};

			// Doubles the multiplier string until it is longer than the number, so Substring(i, 1)
			// below never runs past its end.
			if (multipliers.Length > 0)
			{
				for (iteration = 0; multipliers.Length < number.Length; iteration++)
				{
					multipliers += multipliers;
				};
			};

			intNumber = new int[number.Length];
			for (threeDigits = 0; threeDigits < intNumber.Length; threeDigits++)
			{
				intNumber[threeDigits] = 0;
			};
			// intNumber holds the digits reversed, with index 0 being the rightmost digit, so
			// weighting always starts at the right end. Example: "1234" becomes {4, 3, 2, 1}.
			for (threeDigits = 0; threeDigits < number.Length; threeDigits++)
			{
				intNumber[threeDigits] = Convert.ToInt32(number.Substring(number.Length - threeDigits - 1, 1));
			};

			// Calculate sum.
			j = 2;
			sum = 0;
			// Without multipliers the weights cycle 2, 3, 4, 5, 6, 7, 2, ... from the rightmost
			// digit. Example: "1234" gives 4*2 + 3*3 + 2*4 + 1*5 = 30.
			if (multipliers == "")
			{
				// OCR, octopus, platinum.
				for (i = 0; i < intNumber.Length; i++) {
					sum = intNumber[i] * j + sum;
					j++;
					j = (short)(j <= 7 ? j : 2);
				}

			}
			else
			{
				// Import.
				for (i = 0; i < intNumber.Length; i++) {
					// Multiplier digit i weights the i-th digit from the right. Only the first
					// number.Length multiplier digits are used.
					sum = Convert.ToInt32(multipliers.Substring(i, 1)) * intNumber[i] + sum;
				}

			}

			// Calculate remainder.
			dbl = Convert.ToDouble(sum) / 11;
			// sum / 11 on this line is integer division, so dbl becomes the fractional part of
			// sum/11. A fraction near zero means the sum divides evenly.
			dbl = dbl - Convert.ToDouble(sum / 11);
			if (dbl < 0.001 && dbl > -0.001)
			{
				// 689 Should be 0 if division fits.
				return "0";
			};
			// fraction * 11 is the remainder, so this gives 11 minus the remainder. Example: sum
			// 30 has fraction 0.7272..., times 11 is 8, and 11 - 8 returns "3". Convert.ToInt16
			// rounds to the nearest whole number, which absorbs floating error. A remainder of 1
			// gives 10, which returns charX.
			dbl = 11 - dbl * 11;
			if (Convert.ToInt16(dbl) == 10)
			{
				// 1324 Option to return differenet character.
				return charX;
			}
			else
			{
				return Convert.ToString(Convert.ToInt16(dbl));
			}
		}

		private string GetMod11(string number, string multipliers)
		{
			// 876 This is used when static value of "X" is expected, for example when printing or calculating the number.
			return GetMod11(number, multipliers, "X");
		}

		private string GetMod11(string number)
		{
			// 1075 This is used when static value of "X" is expected, for example when printing or calculating the number.
			return GetMod11(number, "", "X");
		}

		/// <summary>
		/// Forwards to the max overload with max 0. That gives a range of 0 to 0, so no clamping
		/// happens and only the filtering applies. Example: " 12a-3 " becomes "123".
		/// </summary>
		private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative)
		{
			// 1037 Get only integer.
			return GetIntFromString(@string, allowNegative, 0);
		}

		private string GetIntFromString(string @string)
		{
			// 915 Get only integer.
			// 1081 Do not allow negative.
			return GetIntFromString(@string, false, 0);
		}

		/// <summary>
		/// Keeps only digits, plus a leading "-" when allowNegative is set or min is negative.
		/// Clamping happens only when max &gt; 0 or min &lt; 0. In that case a string that cannot
		/// be parsed, including an empty one, becomes 0 before clamping.
		/// </summary>
		private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, long max, long min)
		{
			bool True = true;
			string invariantString, //check each character in a string 
			resultString;
			long m;
			bool notNumber;
			short i;

			// A minus sign is accepted only as the first trimmed character and only when
			// allowNegative is set or min is negative.
			notNumber = (min < 0 || allowNegative);

			// Trimming first lets a minus sign that follows leading spaces count as index 0. A
			// null string throws here.
			@string = @string.Trim();
			resultString = "";

			for (i = 0; i < @string.Length; i++) {
				invariantString = @string.Substring(i, 1);

				// Every character that is not a digit or an accepted leading minus is dropped, so
				// "1 000,50" becomes "100050". Because && binds tighter than ||, the index-0 and
				// notNumber tests apply only to "-".
				if (invariantString == "0" || invariantString == "1" || invariantString == "2" || invariantString == "3" || invariantString == "4" || invariantString == "5" || invariantString == "6" || invariantString == "7" || invariantString == "8" || invariantString == "9" || invariantString == "-" && notNumber == True && i == 0)
				{
					resultString = resultString + invariantString;
				}
			}

			// 770 Updated.
			if (max > 0 || min < 0)
			{
				// A result that cannot be parsed, such as "", a lone "-", or digits beyond the
				// long range, leaves m at 0 before clamping. Example: max 100 turns "250" into
				// "100", and turns "" into "0".
				m = 0;
				try {
					m = Convert.ToInt64(resultString);
				}
				catch {
				}
				if (m > max)
				{
					m = max;
				}
				else if (m < min)
				{
					m = min;
				};
				resultString = System.Convert.ToString(m);
			};

			return resultString;
		}

		private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, long max)
		{
			// 770 Do not allow negative.
			bool True = true;

			// With allowNegative the range is symmetric around zero. Example: max 500 turns "-800"
			// into "-500". Without it, min is 0.
			if (allowNegative == True)
			{
				return GetIntFromString(@string, True, max, -max);
			}
			else
			{
				return GetIntFromString(@string, allowNegative, max, 0);
			}
		}

		/// <summary>
		/// max 0 means neither separator conversion nor clamping, only filtering.
		/// </summary>
		private string GetDoubleFromString(string @string, bool allowNegative)
		{
			// 1050 Use this llllike GetIntFromString(). Get only double.
			return GetDoubleFromString(@string, allowNegative, 0);
		}

		private string GetDoubleFromString(string @string)
		{
			return GetDoubleFromString(@string, false);
		}

		/// <summary>
		/// Keeps digits, a "-" at index 0 when allowNegative is set, and only the first "," or "."
		/// found. Later separators are dropped, so "1.234,56" becomes "1.23456".
		/// </summary>
		private string GetDoubleFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, double max)
		{
			// 926 Allow negative amounts.
			bool True = true;
			string invariantString, //check each character in a string 
			resultString, strDec;
			double d;
			bool existingDecimal;
			short i;
			double maxDouble;

			@string = @string.Trim();
			resultString = "";
			existingDecimal = false;

			for (i = 0; i < @string.Length; i++) {
				invariantString = @string.Substring(i, 1);
				if (! (invariantString == "0") && ! (invariantString == "1") && ! (invariantString == "2") && ! (invariantString == "3") && ! (invariantString == "4") && ! (invariantString == "5") && ! (invariantString == "6") && ! (invariantString == "7") && ! (invariantString == "8") && ! (invariantString == "9"))
				{
					// A non-digit is appended only as a leading minus that is allowed. Any other
					// non-digit either becomes the first decimal separator or is skipped.
					if (! (invariantString == "-") || allowNegative != True || i != 0)
					{
						if ((invariantString == "," || invariantString == ".") && ! existingDecimal)
						{
							resultString = resultString + invariantString;
							existingDecimal = true;
						};
						continue;
					}
				};
				resultString = resultString + invariantString;
			};

			if (max != 0)
			{
				strDec = Convert.ToString(12.34);
				if (strDec.Contains(","))
				{
					resultString = resultString.Replace(".", ",");
				}
				else if (strDec.Contains("."))
				{
					resultString = resultString.Replace(",", ".");
				};
				d = 0;
				try {
					d = Convert.ToDouble(resultString);
				}
				catch {
				};
				if (d > max)
				{
					d = max;
				};
				// With allowNegative the floor is -max; otherwise negative values become 0. The
				// result is formatted in the current culture. Example: with a "," culture and max
				// 1000, "1500.5" becomes "1500,5", is clamped to 1000 and returns "1000".
				if (allowNegative == True)
				{
					maxDouble = -max;
					if (d < maxDouble)
					{
						d = maxDouble;
					}
				}
				else if (!allowNegative && d < 0)
				{
					d = 0;
				};
				resultString = System.Convert.ToString(d);
			};

			return resultString;
		}

		/// <summary>
		/// Strings shorter than 12 characters count only if they parse as a long greater than zero,
		/// so "", "0" and "-5" give false.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool CheckIntString(string @string)
		{
			// 926 Only allow positive integers.
			// 1084 Allow bigger amounts than max integer.
			bool True = true, False = false;
			short counter;
			byte byt;
			bool canBeDouble;
			string stringSection;
			short iterations;

			if (@string.Length < 12)
			{
				try {
					if (Convert.ToInt64(@string) > 0)
					{
						byt = 1;
					}
					else
					{
						byt = 0;
					}
				}
				catch {
					return False;
				}
				return byt != 0;
			};

			// Longer strings are checked in 10-character chunks that must each parse as a long.
			// The appended zeros keep the last Substring inside the string. Example: length 25
			// gives 3 chunks, and the third covers characters 20 to 29, of which 25 to 29 are
			// padding.
			iterations = (short)(@string.Length / 10 + 1);

			@string = @string + "000000000000000000000";
			canBeDouble = True;
			for (counter = 0; counter < iterations; counter++)
			{
				stringSection = @string.Substring(counter * 10, 10);
				try {
					Convert.ToInt64(stringSection);
				}
				catch {
					canBeDouble = False;
					break;
				}
			};

			return canBeDouble;
		}

		// 556 Remove selected listview row.
		private void RemoveSelectedItems(ListView listView)
		{
			bool True = true;
			int i;
			// intLastItem ends as the lowest removed index, which is where the next remaining item
			// now sits. If nothing was selected, it stays at the old last index.
			int intLastItem = listView.Items.Count - 1;
			i = listView.Items.Count - 1;
			// Walking from the last index down keeps RemoveAt from shifting items that have not
			// been visited yet.
			if (i > -1) {
				do {
					if (listView.Items[i].Selected == True)
					{
						intLastItem = (i >= intLastItem) ? intLastItem : i;
						listView.Items.RemoveAt(i);
					}
					i -= 1;
				} while (! (i <= -1));
			};
			// Example: with 5 items and items 1 and 3 selected, 3 items remain and the new item 1
			// (formerly item 2) is selected. If the tail was removed, the new last item is
			// selected instead. Select() then gives the list focus.
			if (listView.Items.Count >= 1)
			{
				// 593 Must not select last one since it won't highlight as blue.
				if (listView.Items.Count - 1 < intLastItem)
				{
					listView.Items[listView.Items.Count - 1].Selected = true;
				}
				else
				{
					listView.Items[intLastItem].Selected = true;
				};
				listView.Select();
			}
		}

		/// <summary>
		/// Builds "platform major.minor.revision.build" plus a Windows name when known. The
		/// revision comes from the OS version.
		/// </summary>
		private string GetInformationOsVersion()
		{
			//'https://msdn.microsoft.com/en-us/library/82ce8fw1(v=vs.71).aspx
			string strWindows;
			short osMajorVersion, osMinorVersion, osBuildVersion;
			int osRevisionVersion;
			string[] strComputerInformation;
			short iterations;
			Version version;
			OperatingSystem operatingSystem = Environment.OSVersion;

			// Any platform other than the three Win32 values is labelled "WinCE".
			PlatformID platform = operatingSystem.Platform;
			if (platform == PlatformID.Win32NT)
			{
				strWindows = "Win32NT";
			}
			else if (platform == PlatformID.Win32S)
			{
				strWindows = "Win32S";
			}
			else if (platform == PlatformID.Win32Windows)
			{
				strWindows = "Win32Windows";
			}
			else
			{
				strWindows = "WinCE";
			};

			version = operatingSystem.Version;
			if (version != null)
			{
				osBuildVersion = (short)version.Build;
				osMajorVersion = (short)version.Major;
				osMinorVersion = (short)version.Minor;
				osRevisionVersion = version.Revision;

				strComputerInformation = new[] { strWindows, " ", Convert.ToString(osMajorVersion), ".", Convert.ToString(osMinorVersion), ".", Convert.ToString(osRevisionVersion), ".", Convert.ToString(osBuildVersion) };

				strWindows = "";
				iterations = 0;
				while (iterations < strComputerInformation.Length)
				{
					strWindows = strWindows + strComputerInformation[iterations];
					iterations += 1;
				}

				// Names are chosen by major and minor version, and some also need a matching
				// build. Example: 6.1 with build 7601 appends " (Windows 7 / Win2008Server R2)".
				// Unmatched versions get no name.
				if (osMajorVersion == 4)
				{
					if (osMinorVersion == 1)
					{
						strWindows = strWindows + " (WinNT)";
					}
					else if (osMinorVersion == 10)
					{
						strWindows = strWindows + " (Windows 98)";
					}
					else if (osMinorVersion == 90)
					{
						strWindows = strWindows + " (Windows Me)";
					}
				}
				else if (osMajorVersion == 5)
				{
					if (osMinorVersion == 0)
					{
						strWindows = strWindows + " (Windows 2000)";
					}
					else if (osMinorVersion == 1)
					{
						if (osBuildVersion == 2600)
						{
							strWindows = strWindows + " (Windows XP)";
						}
						// 'Windows XP Home Edition, Windows XP Professional
					}
					else if (osMinorVersion == 2)
					{
						if (osBuildVersion == 3790)
						{
							strWindows = strWindows + " (Windows XP 64-bit)";
						}
					 // 'Windows XP Professional, 64-bit, but not applicable for Windows XP Home Edition
					}
				}
				else if (osMajorVersion == 6)
				{
					if (osMinorVersion == 0)
					{
						if (osBuildVersion == 6000)
						{
							strWindows = strWindows + " (Vista / Win2008Server)";
						}
					}
					else if (osMinorVersion == 1)
					{
						if (osBuildVersion >= 7600)
						{
							// 'This is a best guess since i cannot test yet.
							strWindows = strWindows + " (Windows 7 / Win2008Server R2)";
						}
					}
					else if (osMinorVersion == 2)
					{
						strWindows = strWindows + " (Windows 8 / Win2012Server)"; // 'Bit guess since i can't test yet
					}
					else if (osMinorVersion == 3)
					{
						strWindows = strWindows + " (Windows 8.1 / Win2012Server R2)"; // 'Bit guess since i can't test yet
					}
				}
				else if (osMajorVersion == 10)
				{
					// 'Best guess since i can't test yet
					strWindows = strWindows + " (Windows 10)";
				}
			};

			return strWindows;
		}

		private string GetInformationIpAddress()
		{
			string[] strIp;
			short iterations;
			string strTemp, invariantIp;
			System.Net.IPHostEntry strHost;
			string computerName = "";

			// A failure to get the host name is logged through SaveErrorLogEntry and returns "".
			// GetHostEntry below is not wrapped, so its exceptions reach the caller.
			try {
				computerName = System.Net.Dns.GetHostName();
			}
			catch (Exception errorMessage) {
				DateTime dtmTime;
				dtmTime = DateTime.Now;
				SaveErrorLogEntry(dtmTime, "Exception on System::Net::Dns::GetHostName()", errorMessage.Message);
				return "";
			}

			strHost = System.Net.Dns.GetHostEntry(computerName);

			iterations = 0;
			while (iterations < strHost.AddressList.Length)
			{
				invariantIp = Convert.ToString(strHost.AddressList[iterations]);
				if (invariantIp == "127.0.0.1")
				{
					// 'Loop adress.
					return "";
				};
				// Only dotted four-part forms pass. Dots become spaces, CountWords must find four
				// parts, and each part must have at most 3 characters and parse below 1000.
				// Addresses without dots never give four parts. The first address that passes is
				// returned.
				strTemp = invariantIp.Replace(".", " ");
				if (CountWords(strTemp) == 4)
				{
					strIp = GetWords(strTemp);
					if (strIp[0].Length < 4 && strIp[1].Length < 4 && strIp[2].Length < 4 && strIp[3].Length < 4)
					{
						try {
							if (Convert.ToInt16(strIp[0]) < 1000 && Convert.ToInt16(strIp[1]) < 1000 && Convert.ToInt16(strIp[2]) < 1000 && Convert.ToInt16(strIp[3]) < 1000)
							{
								return invariantIp;
							}
						}
						catch {
						}
					}
				}
				iterations += 1;
			}

			return "";
		}

		/// <summary>
		/// Returns "" for null. Otherwise quotes become "´" and braces become parentheses, and the
		/// text is then cut to maxLength. Example: "{a'b}" with maxLength 3 gives "(a´". A negative
		/// maxLength throws in Substring.
		/// </summary>
		private string ProperSqlString(string text, int maxLength)
		{
			// 821 Make a let proper SQL-strings.
			if (text == null)
			{
				return "";
			};
			text = text.Replace("'", "´");
			text = text.Replace("'", "´");
			text = text.Replace("{", "(");
			text = text.Replace("}", ")");
			if (text.Length > maxLength)
			{
				text = text.Substring(0, maxLength);
			};
			return text;
		}

		/// <summary>
		/// 999999999 is large enough that the text is in effect never cut.
		/// </summary>
		private string ProperSqlString(string text)
		{
			// 1110 Use the function ProperSqlString(text, maxLength) instead.
			return ProperSqlString(text, 999999999);
		}

		/// <summary>
		/// The discount percent becomes a factor, so 25 gives 0.75. When billIntervallDays is below
		/// 1, billIntervall is read as months of a yearly price; otherwise days are used over 366.
		/// Example: price 1200, amount 1, discount 25, 3 months gives 1*3*1200*0.75/12 = 225.
		/// Convert.ToInt64 rounds to the nearest cent, with exact halves going to the even value.
		/// </summary>
		private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
		{
			// 633 Use this instead of "amount * price * discount * 12 / billIntervall". Problems with double.
			// 625 billIntervallDays are used instead of variable DaysInYear().

			discount = (100 - discount) / 100;
			double result;

			if (billIntervallDays < 1)
			{
				result = amount * billIntervall * price * discount / 12;
			}
			else
			{
				result = amount * billIntervallDays * price * discount / 366;
			};

			return Convert.ToDouble(Convert.ToInt64(result * 100)) / 100;
		}

		private double CalculatePriceInclVat(double price, double vat)
		{
			// Example: price 100 with vat 25 gives 125. This result is not rounded.
			return (vat + 100) * price / 100;
		}

		private double CalculatePriceExclVat(double priceIncl, double vat)
		{
			// Inverse of CalculatePriceInclVat: 125 with vat 25 gives 100. This result is not
			// rounded.
			return 100 / (vat + 100) * priceIncl;
		}

		private double CalculateVat(double price, double vat)
		{
			// Rounded to cents by way of Convert.ToInt64. Example: 99.99 at 25 gives 24.9975,
			// which becomes 2499.75 cents, rounds to 2500, and returns 25.
			return Convert.ToDouble(Convert.ToInt64(price * vat / 100 * 100)) / 100;
		}

		private double CalculateServicePrice(double price, double amount, double discount)
		{
			// Example: price 19.99, amount 3 and discount 10 give 53.973, which becomes 5397.3
			// cents, rounds to 5397, and returns 53.97.
			return Convert.ToDouble(Convert.ToInt64(price * amount * ((100 - discount) / 100) * 100)) / 100;
		}

		private string[] IncreaseStringArray(string[] oldArray, int increase)
		{
			int i;
			int j;
			string[] newArray;

			// Copies into a longer array and fills the new slots with "", so callers never meet
			// null there. A negative increase makes the copy loop run past the end of the new
			// array.
			var vData = oldArray.Length;
			newArray = new string[vData + increase];
			for (j = 0; j < vData; j++)
			{
				newArray[j] = oldArray[j];
			};
			for (i = oldArray.Length; i < newArray.Length; i++)
			{
				newArray[i] = "";
			};

			return newArray;
		}

		private int[] IncreaseInt32Array(int[] oldArray, int increase)
		{
			int i;
			int j;
			int[] newArray;

			// Same growth with new slots set to 0. The same rule holds for a negative increase.
			var vData = oldArray.Length;
			newArray = new int[vData + increase];
			for (j = 0; j < vData; j++)
			{
				newArray[j] = oldArray[j];
			};
			for (i = oldArray.Length; i < newArray.Length; i++)
			{
				newArray[i] = 0;
			};

			return newArray;
		}

		private short[] IncreaseInt16Array(short[] oldArray, int increase)
		{
			int i;
			int j;
			short[] newArray;

			var vData = oldArray.Length;
			newArray = new short[vData + increase];
			for (j = 0; j < vData; j++)
			{
				newArray[j] = oldArray[j];
			};
			for (i = oldArray.Length; i < newArray.Length; i++)
			{
				newArray[i] = 0;
			};

			return newArray;
		}

		private long[] IncreaseInt64Array(long[] oldArray, int increase)
		{
			int i;
			int j;
			long[] newArray;

			var vData = oldArray.Length;
			newArray = new long[vData + increase];
			for (j = 0; j < vData; j++)
			{
				newArray[j] = oldArray[j];
			};
			for (i = oldArray.Length; i < newArray.Length; i++)
			{
				newArray[i] = 0;
			};

			return newArray;
		}

		private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
		{
			int i;
			int j;
			bool[] newArray;

			var vData = oldArray.Length;
			newArray = new bool[vData + increase];
			for (j = 0; j < vData; j++)
			{
				newArray[j] = oldArray[j];
			};
			for (i = oldArray.Length; i < newArray.Length; i++)
			{
				newArray[i] = false;
			};

			return newArray;
		}

		/// <summary>
		/// New slots get the current time. DateTime.Now is read once per slot, so the slots can
		/// differ slightly.
		/// </summary>
		private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
		{
			int i;
			int j;
			DateTime[] newArray;

			var vData = oldArray.Length;
			newArray = new DateTime[vData + increase];
			for (j = 0; j < vData; j++)
			{
				newArray[j] = oldArray[j];
			};
			for (i = oldArray.Length; i < newArray.Length; i++)
			{
				// 566 MS Access type acDate stores a date as an eight-byte (64-bit) floating point number with a valid range of 100 January 1, 100 C.E., through 31 December 9999 C.E. 
				// 565 Assigned New Date, or DateTime.MinValue would be better, but in this case we assume that the time of execution is the castle creation or similar.
				DateTime myDate = DateTime.Now;
				newArray[i] = myDate;
			};

			return newArray;
		}

		private double[] IncreaseDoubleArray(double[] oldArray, int increase)
		{
			int i;
			int j;
			double[] newArray;

			var vData = oldArray.Length;
			newArray = new double[vData + increase];
			for (j = 0; j < vData; j++)
			{
				newArray[j] = oldArray[j];
			};
			for (i = oldArray.Length; i < newArray.Length; i++)
			{
				newArray[i] = 0;
			};

			return newArray;
		}

		/// <summary>
		/// An agreement that is not canceled returns start + 100 periods as an open-ended date.
		/// Large lengths can go past DateTime's range and throw.
		/// </summary>
		private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, [MarshalAs(UnmanagedType.U1)] bool canceled, DateTime cancelDate, int cancelTime)
		{
			// 914 Check the cancel-time for the customer
			short i;
			DateTime dtmPeriodEnd, dtmCancelTime;

			if (! canceled)
			{
				return agreementStart.AddMonths(length * 100);
			};

			// dtmPeriodEnd starts at the first period boundary. dtmCancelTime is the cancel date
			// plus the notice months.
			dtmPeriodEnd = agreementStart.AddMonths(length); // 'Time of first invoice.
			dtmCancelTime = cancelDate.AddMonths(cancelTime);

			// While the notice end is still after the current boundary, the boundary moves to
			// start + length * (i + 2) months. Example: start Jan 1, length 3, canceled Feb 10
			// with 3 months' notice (May 10): Apr 1 moves to Jul 1, which then stays. The loop
			// allows at most 999 moves.
			for (i = 0; i < 999; i++)
			{
				if (dtmCancelTime > dtmPeriodEnd)
				{
					// 'Test invoice-interval that has been canceled after the previous interval test.
					dtmPeriodEnd = agreementStart.AddMonths(length * (i + 2));
				}
			};

			return dtmPeriodEnd;
		}

		private void NoUserAccessMessage()
		{
			string strError;

			// 485 Message no privilegies.
			if (selectedLanguage == "en")
			{
				strError = "The user has no permission.";
			}
			else if (selectedLanguage == "no")
			{
				strError = "Brukeren mangler tillatelse.";
			}
			else if (selectedLanguage == "de")
			{
				strError = "Brugeren mangler tilladelse.";
			}
			else if (selectedLanguage == "fi")
			{
				strError = "Käyttäjälle puuttuu lupa.";
			}
			else 
			{
				strError = "Användaren saknar behörighet.";
			};
			// Unlike the question in CheckFormValues, this box is shown without an owner window.
			MessageBox.Show(strError, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		private string GetStringFromInternetAddress(string address)
		{
			short i;
			string result;
			string[] sections;
			short iterations;

			string returnAddress = address;

			if (! address.Contains("."))
			{
				return address; // 'Not internet
			};

			address = address.Replace(".", " ");
			for (iterations = 0; iterations < address.Length; iterations++)
			{
				if (address.Substring(iterations, 1) == "@")
				{
					address = address.Substring(0, iterations);
					break;
				}
			};

			// An address that starts with "@" leaves nothing before it, so the original text is
			// returned.
			if (string.IsNullOrEmpty(address.Trim()))
			{
				return returnAddress;
			};

			sections = GetWords(address, " ");
			result = "";

			for (i = 0; i < sections.Length; i++) {
				if (sections[i].Length > 4)
				{
					// 614 Do not use index less than 4 like komm, nett, etc. as a result.
					if (! sections[i].Contains(":") && ! sections[i].Contains("/") && ! sections[i].Contains(","))
					{
						if (result != "")
						{
							result = result + " ";
						};
						result = result + sections[i];
					}
				}
			};

			if (result == "")
			{
				return returnAddress;
			}
			else
			{
				return result;
			}
		}

		/// <summary>
		/// Appends the date text and both messages to ErrorLog.bin under binDirectory, which must
		/// end with a path separator. Each failed try closes the stream if one exists and waits
		/// timeBetweenSaveLoad before the next. It returns true on the first success and false
		/// after maxSaveAttempts tries.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
		{
			FileStream fil = null;
			BinaryWriter reader;
			int loggingLoop = 0;

			while (loggingLoop < maxSaveAttempts)
			{
				try {

					fil = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);
					reader = new BinaryWriter(fil);
					reader.Write(dateTime.ToString());
					reader.Write(internalError);
					reader.Write(exceptionError);
					fil.Close();
					return true;

				}
				catch {

					try {
						fil.Close();
					}
					 catch {
					}
					System.Threading.Thread.Sleep(timeBetweenSaveLoad);

				}

				loggingLoop += 1;
			};
			// A last close attempt; any failure here is swallowed.
			try {
				fil.Close();
			}
			catch {
			}

			return false;
		}

		/// <summary>
		/// The wait cursor stays until ProcessStop resets it, so the two calls must be paired.
		/// </summary>
		public void ProcessStart()
		{
			// 892 Self made sub to set process as started (wait mouse icon).
			this.Cursor = Cursors.WaitCursor; // 'hourglass
		}

		public void ProcessStop()
		{
			// 892 Self made sub to set process as stopped.
			Cursor = Cursors.Default; // 'normal arrow
		}

		private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
		{
			bool True = true;
			string dec = "";
			double result;
			string strDec;
			// Formatting 1.2 shows the current culture's decimal separator. Every amount returned
			// by ConvertToPrice has its separators forced to that separator before it is parsed.
			strDec = Convert.ToString(1.2);
			if (strDec.Contains(",") == True)
			{
				dec = ",";
			};
			if (strDec.Contains(".") == True)
			{
				dec = ".";
			};

			double dblNumber, dblExcl;
			double dblVatTemp = dblVat;
			dblVat = Convert.ToDouble(ConvertToPrice(currency, Convert.ToString(dblVatTemp), false, false).Replace(",", dec).Replace(".", dec));
			dblExcl = dblPriceExcl;
			dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, Convert.ToString(dblExcl), false, false).Replace(",", dec).Replace(".", dec));
			dblNumber = dblPriceIncl;
			// The result is the rounded including-VAT price minus VAT minus the excluding-VAT
			// price, that is, the rounding difference. Only this call passes true as the third
			// argument to ConvertToPrice.
			result = Convert.ToDouble(ConvertToPrice(currency, Convert.ToString(dblNumber), true, false).Replace(",", dec).Replace(".", dec)) - dblVat - dblPriceExcl;
			// A nonzero difference is moved 0.00001 further from zero; a zero difference stays
			// zero.
			if (result > 0)
			{
				result = result + 0.00001D;
			}
			else if (result < 0)
			{
				result = result - 0.00001D;
			};
			return result;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private bool CheckValidInternetCharacters(string @string, [MarshalAs(UnmanagedType.U1)] bool email)
		{
			bool True = true;
			byte invByte;

			// Convert the string to an array of bytes.
			byte[] inputBytes = Encoding.ASCII.GetBytes(@string);

			// Each byte is tested against a fixed list of allowed values and ranges, and the first
			// byte outside the list returns false. An empty string returns true.
			for (int i = 0, loopTo = inputBytes.Length - 1; i <= loopTo; i++) {
				invByte = inputBytes[i];
				// The email flag affects only the value 64: email = true allows it, and false
				// rejects it.
				if (invByte != 46 && ((invByte > 64 && invByte < 91) == false) && ((invByte > 96 && invByte < 123) == false) && ((invByte > 47 && invByte < 58) == false) && invByte != 33 && ((invByte > 34 && invByte < 40) == false) && invByte != 42 && invByte != 43 && invByte != 45 && invByte != 47 && invByte != 61 && invByte != 63 && (invByte == 64 && email != True || invByte != 64 && ((invByte > 93 && invByte < 97) == false) && ((invByte > 122 && invByte < 127) == false) && invByte != 140 && invByte != 142 && invByte != 156 && invByte != 158 && invByte != 159 && invByte < 192))
				{
					return false;
				}
			};

			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private bool CheckValidInternetCharacters(string @string)
		{
			// Checks with the email rules by default.
			return CheckValidInternetCharacters(@string, true);
		}

		private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
		{
			decimal e;
			// The step grows with the value: under 20 the step is 1, under 200 it is 10, and so on
			// up to 10000 under 200000. Example: 150 gives a step of 10. At 200000 or more the
			// current Increment is kept.
			if (numericUpDown.Value < 20)
			{
				e = 1m;
				numericUpDown.Increment = e;
			}
			else if (numericUpDown.Value < 200)
			{
				e = 10m;
				numericUpDown.Increment = e;
			}
			else if (numericUpDown.Value < 2000)
			{
				e = 100m;
				numericUpDown.Increment = e;
			}
			else if (numericUpDown.Value < 20000)
			{
				e = 1000m;
				numericUpDown.Increment = e;
			}
			else if (numericUpDown.Value < 200000)
			{
				e = 10000m;
				numericUpDown.Increment = e;
			};
		}

		private void ValidateLabelChange(Label label)
		{
			// Marks a label as edited by using the shared colorChangedText.
			label.ForeColor = colorChangedText;
		}

		private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
		{
			dateTimePicker.CalendarTitleForeColor = colorChangedText; // 'Theme date title
			dateTimePicker.CalendarForeColor = colorChangedText;
		}

		private string RemoveInitialZeros(string @string)
		{
			int i;
			int stringLength;

			// Trims, then removes zeros from the front one at a time. Example: " 0070 " gives
			// "70", and "000" gives "". The original length bounds the loop, because each pass
			// removes at most one character.
			@string = @string.Trim();
			stringLength = @string.Length;

			for (i = 0; i < stringLength; i++) {
				if (@string.Length > 0 && @string.Substring(0, 1) == "0")
				{
					@string = @string.Substring(1, @string.Length - 1);
				}
					else 
				{
					break;
				}
			};
				
				return @string;
		}
	}
}
