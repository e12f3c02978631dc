/*
 * Helper methods for the EmailAttachments form. They keep a form on the visible desktop and scale
 * its minimum size, filter and clamp numeric text, compute a mod-11 check digit, and do price and
 * VAT arithmetic rounded to hundredths. They also grow arrays by copying, work out agreement end
 * dates, describe the OS and IP address, and run simple text and character checks. Most methods
 * work only on their arguments, while some read form-level state such as selectedLanguage,
 * autoScaleRatioX/Y, colorChangedText, binDirectory, maxSaveAttempts and timeBetweenSaveLoad.
 * Several methods form overload chains in which shorter overloads fill in defaults and forward to
 * the full version. Parse errors are mostly caught and turned into 0 or false, and a failed host
 * name lookup is written to a binary log through SaveErrorLogEntry, which retries.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Windows.Forms;
using ZXing;
using BarcodeLib;
using System.Net;
using System.IO.Ports;
using System.IO;
using System.Net.NetworkInformation;
using System.Threading;
using System.Data;
using System.Net.Sockets;
using System.Text;
using System.Management;
using System.Windows.Forms.DataVisualization;
using System.Windows.Forms.DataVisualization.Charting;
using System.Security.Policy;

namespace Ekonomi {
	public partial class EmailAttachments : Form {

		#region "Methods"


		private void CheckFormValues(Form form, double ratioX, double ratioY) {

			#region "Check Visibility"

			// intWidthTotal becomes the sum of every screen's working-area width, so the screens
			// are treated as one strip laid side by side. intMaxHeight ends as the primary
			// screen's working-area height, or 700 if no screen reports itself as primary.
			int intWidthTotal = 0;
			int intMaxHeight = 700;
			Screen[] screens = Screen.AllScreens;
			foreach (Screen screen in screens) {
				if (screen.Primary == true) {
					intMaxHeight = screen.WorkingArea.Width;
					intMaxHeight = screen.WorkingArea.Height;
				}
				intWidthTotal = screen.WorkingArea.Width + intWidthTotal;
			}
			// A form whose top-left corner lies within 3 pixels of those limits, or beyond them,
			// counts as off the desktop.
			if (form.Location.X > intWidthTotal - 3 || form.Location.Y > intMaxHeight - 3) {

				string strValue;
				// Picks the prompt by selectedLanguage, and any other code gets the last text. The
				// title comes from GetMessageTitle.
				if (selectedLanguage == "en") {
					strValue = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
				} else if (selectedLanguage == "no") {
					strValue = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
				} else if (selectedLanguage == "de") {
					strValue = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
				} else if (selectedLanguage == "fi") {
					strValue = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
				} else {
					strValue = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
				}

				// Answering No returns from the whole method, so neither the edge clamping below
				// nor the minimum-size scaling runs. Yes moves the form to (3, 3) and carries on.
				if (MessageBox.Show(this, strValue, GetMessageTitle(strValue), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) {
					return;
				}
				form.Location = new System.Drawing.Point(3, 3);
			}
			// Pulls the form left so its right edge fits: with a total width of 1920, a form 800
			// wide at X 1500 reaches 2300, so X becomes 1120. A form wider than the desktop would
			// get a negative X and is held at 3 instead.
			if (form.Width + form.Location.X > intWidthTotal) {
				int intDifferance = intWidthTotal - form.Width;
				if (intDifferance < 3) {
					intDifferance = 3;
				}
				form.Location = new System.Drawing.Point(intDifferance, form.Location.Y);
			}
			// Same rule vertically, measured against the primary screen's working-area height.
			if (form.Height + form.Location.Y > intMaxHeight) {
				int intDifferance = intMaxHeight - form.Height;
				if (intDifferance < 3) {
					intDifferance = 3;
				}
				form.Location = new System.Drawing.Point(form.Location.X, intDifferance);
			}
			// Coordinates left of or above all screens are snapped to 3; a screen left of or
			// above the primary one keeps its negative coordinates.
			if (form.Location.X < SystemInformation.VirtualScreen.Left) {
				form.Location = new System.Drawing.Point(3, form.Location.Y);
			}
			if (form.Location.Y < SystemInformation.VirtualScreen.Top) {
				form.Location = new System.Drawing.Point(form.Location.X, 3);
			}
			// A form larger than the desktop is shrunk to 6 pixels less than the limit, but never
			// below its MinimumSize, so a large minimum can still leave it oversized.
			if (form.Width > intWidthTotal) {
				int intDifferance = intWidthTotal - 6;
				if (intDifferance < form.MinimumSize.Width) {
					intDifferance = form.MinimumSize.Width;
				}
				form.Size = new System.Drawing.Size(intDifferance, form.Height);
			}
			if (form.Height > intMaxHeight) {
				int intDifferance = intMaxHeight - 6;
				if (intDifferance < form.MinimumSize.Height) {
					intDifferance = form.MinimumSize.Height;
				}
				form.Size = new System.Drawing.Size(form.Width, intDifferance);
			}
			#endregion
			#region "Change Size"
			// Runs only when the form-level auto-scale ratio exceeds 1 on either axis. Only
			// MinimumSize is raised, and WinForms enlarges the form if it is now smaller than that
			// minimum.
			if (autoScaleRatioX > 1 || autoScaleRatioY > 1) {
				// A form whose minimum and maximum sizes are equal on both axes is fixed-size and
				// is left alone.
				if (form.MinimumSize.Width == form.MaximumSize.Width && form.MinimumSize.Height == form.MaximumSize.Height) {
					return;
				}
				// ratioX and ratioY set how much of the extra auto-scale factor is applied. With
				// autoScaleRatioX 1.5 and ratioX 0.25 the factor is 0.5 × 0.25 + 1 = 1.125, so a
				// minimum width of 400 becomes 450.
				double ratioDifferanceX = (autoScaleRatioX - 1) * ratioX + 1;
				double ratioDifferanceY = (autoScaleRatioY - 1) * ratioY + 1;
				int intSize = form.MinimumSize.Width;
				int intSize2 = form.MinimumSize.Height;
				// An axis whose minimum equals its maximum keeps its minimum. Otherwise the scaled
				// value is capped at the maximum, except when the maximum is 0, which WinForms
				// treats as no maximum.
				if (form.MinimumSize.Width != form.MaximumSize.Width) {
					intSize = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * ratioDifferanceX);
					if (intSize > form.MaximumSize.Width) {
						if (form.MaximumSize.Width > 0) {
							intSize = form.MaximumSize.Width;
						}
					}
				}
				if (form.MinimumSize.Height != form.MaximumSize.Height) {
					intSize2 = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * ratioDifferanceY);
					if (intSize2 > form.MaximumSize.Height) {
						if (form.MaximumSize.Height > 0) {
							intSize2 = form.MaximumSize.Height;
						}
					}
				}
				form.MinimumSize = new System.Drawing.Size(intSize, intSize2);
			}

			#endregion
		}
		/// <summary>
		/// Default weighting: a quarter of the extra X scale and half of the extra Y scale.
		/// </summary>
		private void CheckFormValues(Form form) {
			CheckFormValues(form, 0.25, 0.5);
		}


		/// <summary>
		/// Computes a mod-11 check digit. Both inputs go through OnlyKeepNumbersInString first, and
		/// an empty number returns "". The result is "0" when the weighted sum divides by 11, charX
		/// when 11 minus the remainder is 10, and otherwise that difference as one digit from 1 to
		/// 9.
		/// </summary>
		private string GetMod11(string number, string multipliers, string charX) {
			#region "Declarations"
			multipliers = OnlyKeepNumbersInString(multipliers);
			number = OnlyKeepNumbersInString(number);
			if (string.IsNullOrEmpty(number)) {
				return "";
			}

			int[] intArray;
			short intAnswerMod11;
			double dblMod11;
			double dblMod11Normalized;
			int intMultiplierNo;
			int intNumberSign;
			int intSumProd;

			#endregion


			// The weight string is doubled until it is longer than the number, so every digit gets
			// a weight.
			if (multipliers.Length > 0) {
				intMultiplierNo = 0;

				while (multipliers.Length < number.Length) {
					multipliers = multipliers + multipliers;

					intMultiplierNo = intMultiplierNo + 1;
				}
			}

			// intArray holds the digits right to left, so index 0 is the last digit of number and
			// receives the first weight.
			intArray = new int[number.Length];
			for (intMultiplierNo = 0; intMultiplierNo < intArray.Length; intMultiplierNo++) {
				intArray[intMultiplierNo] = 0;
			}
			for (intNumberSign = 0; intNumberSign < number.Length; intNumberSign++) {
				intArray[intNumberSign] = Convert.ToInt32(number.Substring(number.Length - intNumberSign - 1, 1));
			}

			// Without a weight string the weights cycle 2, 3, 4, 5, 6, 7, 2, … starting from the
			// rightmost digit. Example: "123" gives 3×2 + 2×3 + 1×4 = 16.
			intAnswerMod11 = 2;
			intSumProd = 0;

			if (multipliers == "") {
				foreach (int numberMult in intArray) {
					intSumProd = numberMult * intAnswerMod11 + intSumProd;
					intAnswerMod11 = (short)(intAnswerMod11 + 1);
					intAnswerMod11 = System.Convert.ToInt16(intAnswerMod11 <= 7 ? intAnswerMod11 : 2);
				}
			} else {
				// With a weight string, its n-th character weights the n-th digit from the right.
				// Weight "21" on "4567" doubles to "2121" and gives 7×2 + 6×1 + 5×2 + 4×1 = 34.
				for (intMultiplierNo = 0; intMultiplierNo < intArray.Length; intMultiplierNo++) {
					intSumProd = Convert.ToInt32(multipliers.Substring(intMultiplierNo, 1)) * intArray[intMultiplierNo] + intSumProd;
				}
			}

			// intSumProd / 11 is integer division, so dblMod11Normalized is only the fractional
			// part: 16 gives 1.4545… − 1 = 0.4545….
			dblMod11 = Convert.ToDouble(intSumProd) / 11;
			dblMod11Normalized = dblMod11 - Convert.ToDouble(intSumProd / 11);

			// Value is zero
			if (dblMod11Normalized < 0.001 && dblMod11Normalized > -0.001) {
				return "0";
			}

			// Turns the fraction back into 11 minus the remainder: 0.4545… × 11 = 5, so 16 yields
			// 6, and a remainder of 1 yields 10. Convert.ToInt16 rounds to the nearest whole
			// number, which absorbs floating-point error from the division.
			dblMod11Normalized = 11 - dblMod11Normalized * 11;

			// 10 should turn into X
			if (Convert.ToInt16(dblMod11Normalized) == 10) {
				return charX;
			}

			return Convert.ToInt16(dblMod11Normalized).ToString();
		}
		/// <summary>
		/// Shorter overloads default the weight string to empty, which selects the 2–7 cycle, and
		/// the character for 10 to "X".
		/// </summary>
		private string GetMod11(string number, string multipliers) {
			return GetMod11(number, multipliers, "X");
		}
		private string GetMod11(string number) {
			return GetMod11(number, "", "X");
		}


		/// <summary>
		/// Both short overloads pass max 0, which reaches the four-argument version with min 0. No
		/// clamping happens then, and only the filtered digits come back, with a leading "-" when
		/// allowed.
		/// </summary>
		private string GetIntFromString(string @string, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool allowNegative) {
			return GetIntFromString(@string, allowNegative, 0);
		}
		private string GetIntFromString(string @string) {
			return GetIntFromString(@string, false, 0);
		}
		/// <summary>
		/// Keeps only digits, plus a leading "-" when allowNegative is set or min is negative; the
		/// sign is kept only if it is the first character after trimming. The result is clamped to
		/// [min, max] only when max &gt; 0 or min &lt; 0. Otherwise the bare digit string is
		/// returned, which may be "" or too long for a long.
		/// </summary>
		private string GetIntFromString(string @string, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool allowNegative, long max, long min) {
			string strTemp;
			long intMaxValue;
			short intStrNo;
			string strReturns;
			bool blnAnyMin;

			// A negative lower limit lets a sign be kept even when allowNegative is false.
			if (min < 0 || allowNegative)
				blnAnyMin = true;
			else
				blnAnyMin = false;


			@string = @string.Trim();
			strReturns = "";

			for (intStrNo = 0; intStrNo < @string.Length; intStrNo++) {
				strTemp = @string.Substring(intStrNo, 1);
				// Other characters are dropped without ending the scan, so "1a2 3" becomes "123".
				// A "-" anywhere but the first position is dropped as well.
				if (strTemp == "0" || strTemp == "1" || strTemp == "2" || strTemp == "3" || strTemp == "4" || strTemp == "5" || strTemp == "6" || strTemp == "7" || strTemp == "8" || strTemp == "9" || (strTemp == "-" && blnAnyMin == true && intStrNo == 0)) {
					strReturns = strReturns + strTemp;
				}
			}

			if (Convert.ToDouble(max) > 0 || Convert.ToDouble(min) < 0) {
				intMaxValue = 0;
				try {
					// Text that does not parse, such as "" or a lone "-", or a number too large
					// for a long, leaves intMaxValue at 0, and that 0 is then clamped.
					intMaxValue = Convert.ToInt64(strReturns);
				} catch (Exception e) {
				}

				// Example: "  -12a3 " with allowNegative and max 100 (so min −100) filters to
				// "-123", parses to −123 and is clamped to "-100".
				if (Convert.ToDouble(intMaxValue) > Convert.ToDouble(max)) {
					intMaxValue = max;
				} else if (Convert.ToDouble(intMaxValue) < Convert.ToDouble(min)) {
					intMaxValue = min;
				}

				strReturns = Convert.ToString(intMaxValue);

			}

			return strReturns;
		}
		/// <summary>
		/// With allowNegative the range is symmetric, [−max, max]; otherwise it is [0, max].
		/// </summary>
		private string GetIntFromString(string @string, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool allowNegative, long max) {

			if (allowNegative == true) {
				return GetIntFromString(@string, true, max, -max);
			} else {
				return GetIntFromString(@string, allowNegative, max, 0);
			}
		}

		/// <summary>
		/// Both short overloads pass max 0, so the filtered text comes back without parsing and
		/// keeps its original "," or ".".
		/// </summary>
		private string GetDoubleFromString(string @string, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool allowNegative) {
			return GetDoubleFromString(@string, allowNegative, 0);
		}
		private string GetDoubleFromString(string @string) {
			return GetDoubleFromString(@string, false);
		}
		private string GetDoubleFromString(string @string, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool allowNegative, double max) {
			@string = @string.Trim();

			string strTemp;
			string strValue = "";
			double dblMaxValue;
			short intStrNo;
			double dblTemp;
			string strSelectedDecSeparator;
			bool blnDecSeparator;
			blnDecSeparator = false;

			// Keeps digits, a "-" only as the first character when allowNegative is set, and only
			// the first "," or "." met. Later separators are dropped, so "1.234,5" becomes
			// "1.2345".
			for (intStrNo = 0; intStrNo < @string.Length; intStrNo++) {
				strTemp = @string.Substring(intStrNo, 1);
				if (strTemp == "0" || strTemp == "1" || strTemp == "2" || strTemp == "3" || strTemp == "4" || strTemp == "5" || strTemp == "6" || strTemp == "7" || strTemp == "8" || strTemp == "9") {
					strValue = strValue + strTemp;
				} else if (strTemp == "-" && allowNegative == true && intStrNo == 0) {
					strValue = strValue + strTemp;
				} else if (strTemp == "," || strTemp == ".") {
					if (!blnDecSeparator) {
						strValue = strValue + strTemp;
						blnDecSeparator = true;
					}
				}
			}


			// Any nonzero max, negative ones included, switches on parsing and clamping.
			if (Convert.ToDouble(max) != 0) {

				double dblDecSeparatorTest = 12.34;
				strSelectedDecSeparator = Convert.ToString(dblDecSeparatorTest);
				if (strSelectedDecSeparator.Contains(",")) {
					strValue = strValue.Replace(".", ",");
				} else if (strSelectedDecSeparator.Contains(".")) {
					strValue = strValue.Replace(",", ".");
				}

				dblMaxValue = 0;
				// Text that does not parse, such as "" or ".", becomes 0.
				try {
					dblMaxValue = Convert.ToDouble(strValue);
				} catch (Exception e) {
				}
				// Example: "abc12,5kr" with max 10, in a culture using ".", becomes "12.5", parses
				// to 12.5 and is capped to "10".
				if (Convert.ToDouble(dblMaxValue) > Convert.ToDouble(max)) {
					dblMaxValue = max;
				}

				// With allowNegative the floor is −max; without it, negative values become 0.
				if (allowNegative == true) {
					dblTemp = -max;
					if (Convert.ToDouble(dblMaxValue) < Convert.ToDouble(dblTemp)) {
						dblMaxValue = dblTemp;
					}
				} else if (!allowNegative && dblMaxValue < 0) {
					dblMaxValue = 0;
				}

				strValue = Convert.ToString(dblMaxValue);

			}

			return strValue;
		}


		/// <summary>
		/// Strings shorter than 12 characters must parse as Int64 and be greater than 0, so "0",
		/// negatives and non-numeric text give false. Longer strings skip that range test and are
		/// checked in 10-character slices.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		private bool CheckIntString(string @string) {
			if (@string.Length < 12) { //2^31 (10 digits) + 1 (sign) + 1 (overflow test)
				try {
					if (Convert.ToInt64(@string) > 0) {
						return true;
					} else {
						return false;
					}
				} catch (Exception e) {
					return false;
				}
			}

			//Split the string into 10 digits
			short intStrNo;
			bool blnPassTest = true;
			string intSubStr;
			short intArrays;
			// The slice count is length / 10 + 1. A 25-character string gives 3 slices covering
			// positions 0–29, and a 20-character string gets a third slice made only of padding.
			intArrays = Convert.ToInt16(@string.Length / 10 + 1);
			//Add zeros to the end so the entire string can be covered (without index out of bounds exception)
			@string = @string + "000000000000000000000";

			// Every slice must parse as Int64, so a slice containing a letter makes the result
			// false. Unlike the short path, an all-zero value is accepted.
			for (intStrNo = 0; intStrNo < intArrays; intStrNo++) {
				intSubStr = @string.Substring(intStrNo * 10, 10);
				try {
					Convert.ToInt64(intSubStr);
				} catch (Exception e) {
					blnPassTest = false;
					break;
				}
			}

			return blnPassTest;
		}

		/// <summary>
		/// Removes all selected items from the ListView and then selecting the last remaining item.
		/// </summary>
		/// <param name="listView">The ListView to remove selected items from.</param>
		private void RemoveSelectedItems(ListView listView) {

			int intItemNo;
			// intStartY ends as the lowest index that was removed, or as the last index when
			// nothing was selected.
			int intStartY = listView.Items.Count - 1;

			// Walks backwards so each RemoveAt shifts only items that were already checked.
			for (intItemNo = listView.Items.Count - 1; intItemNo > -1; intItemNo--) {
				if (listView.Items[intItemNo].Selected == true) {
					intStartY = intItemNo >= intStartY ? intStartY : intItemNo;
					listView.Items.RemoveAt(intItemNo);
				}
			}
			// Selects the item that moved into the lowest removed position, or the last item if
			// that position is now past the end. Example: removing indexes 1 and 3 from five items
			// leaves three and selects the new index 1. Select() then gives the list focus.
			if (listView.Items.Count >= 1) {
				if (listView.Items.Count - 1 < intStartY) {
					listView.Items[listView.Items.Count - 1].Selected = true;
				} else {
					listView.Items[intStartY].Selected = true;
				}
				listView.Select();
			}
		}

		/// <summary>
		/// Returns information about the local OS.
		/// </summary>
		/// <returns>The OS version and service pack version as a string.</returns>
		private string GetInformationOsVersion() {
			string strReturns;
			int intRev;
			string[] strVersionArray;
			short intService;
			short intMajor;
			short intMinor;

			System.OperatingSystem operatingSystem = Environment.OSVersion;
			System.PlatformID platformId = operatingSystem.Platform;

			// Any platform other than the three Windows values is labelled "WinCE".
			if (platformId == PlatformID.Win32NT) {
				strReturns = "Win32NT";
			} else if (platformId == PlatformID.Win32S) {
				strReturns = "Win32S";
			} else if (platformId == PlatformID.Win32Windows) {
				strReturns = "Win32Windows";
			} else {
				strReturns = "WinCE";
			}

			var version = operatingSystem.Version;
			if (version != null) {
				intService = (short)version.Build;
				intMajor = (short)version.Major;
				intMinor = (short)version.Minor;
				intRev = version.Revision;

				// The numbers are joined as major.minor.revision.build, with the build last, e.g.
				// "Win32NT 10.0.0.19045 (Windows 10)".
				strVersionArray = new string[] {
					strReturns,
					" ",
					System.Convert.ToString(intMajor),
					".",
					System.Convert.ToString(intMinor),
					".",
					System.Convert.ToString(intRev),
					".",
					System.Convert.ToString(intService)
				};

				strReturns = string.Concat(strVersionArray);

				// A name is appended only for the listed major/minor pairs. XP, XP 64-bit and
				// Vista also need an exact build, and Windows 7 needs a build of at least 7600;
				// otherwise there is no suffix.
				if (intMajor == 4) {

					if (intMinor == 1) {
						strReturns = string.Concat(strReturns, " (WinNT)");

					} else if (intMinor == 10) {
						strReturns = string.Concat(strReturns, " (Windows 98)");

					} else if (intMinor == 90) {
						strReturns = string.Concat(strReturns, " (Windows Me)");
					}

				} else if (intMajor == 5) {
					if (intMinor == 0) {
						strReturns = string.Concat(strReturns, " (Windows 2000)");

					} else if (intMinor == 1) {
						if (intService == 2600) {
							strReturns = string.Concat(strReturns, " (Windows XP)");
						}

					} else if (intMinor == 2) {
						if (intService == 3790) {
							strReturns = string.Concat(strReturns, " (Windows XP 64-bit)");
						}
					}

				} else if (intMajor == 6) {

					if (intMinor == 0) {
						if (intService == 6000) {
							strReturns = string.Concat(strReturns, " (Vista / Win2008Server)");
						}

					} else if (intMinor == 1) {
						if (intService >= 7600) {
							strReturns = string.Concat(strReturns, " (Windows 7 / Win2008Server R2)");
						}

					} else if (intMinor == 2) {
						strReturns = string.Concat(strReturns, " (Windows 8 / Win2012Server)");

					} else if (intMinor == 3) {
						strReturns = string.Concat(strReturns, " (Windows 8.1 / Win2012Server R2)");
					}
				} else if (intMajor == 10) {
					strReturns = string.Concat(strReturns, " (Windows 10)");
				}
			}
			return strReturns;
		}

		/// <summary>
		/// Returns the information about the local IP-address by looping the network adapters properties.
		/// </summary>
		/// <returns>The IP-address as a string.</returns>
		private string GetInformationIpAddress() {
			string[] strIpAddressArray;
			short intAddress;

			// A failed host name lookup is logged through SaveErrorLogEntry and yields "".
			string strHost = "";
			try {
				strHost = Dns.GetHostName();
			} catch (Exception e) {
				var saveTime = System.DateTime.Now;
				SaveErrorLogEntry(saveTime, "Exception on System::Net::Dns::GetHostName()", e.Message);
				return "";
			}

			// Addresses are checked in the order the resolver returns them, and the first one that
			// passes is returned.
			var hostEntry = Dns.GetHostEntry(strHost);
			string strIpAddress;
			string strIpTest;
			for (intAddress = 0; intAddress < hostEntry.AddressList.Length; intAddress++) {
				strIpAddress = hostEntry.AddressList[intAddress].ToString();

				// No localhost
				if (strIpAddress == "127.0.0.1") {
					// Meeting the loopback address ends the whole search with "", even if a later
					// address would pass.
					return "";
				}

				// Dots become spaces so the address can be treated as words, and CountWords must
				// report exactly four.
				strIpTest = strIpAddress.Replace(".", " ");
				if (CountWords(strIpTest) == 4) {
					strIpAddressArray = new string[4];
					strIpAddressArray = GetWords(strIpTest);
					// Each part must be at most three characters and parse as Int16 below 1000. A
					// part that fails to parse throws, which is caught, and the loop moves on to
					// the next address.
					if (strIpAddressArray[0].Length < 4 && strIpAddressArray[1].Length < 4 && strIpAddressArray[2].Length < 4 && strIpAddressArray[3].Length < 4) {
						try {
							if (System.Convert.ToInt16(strIpAddressArray[0]) < 1000 && System.Convert.ToInt16(strIpAddressArray[1]) < 1000 && System.Convert.ToInt16(strIpAddressArray[2]) < 1000 && System.Convert.ToInt16(strIpAddressArray[3]) < 1000) {
								return strIpAddress;
							}
						} catch (Exception e) {
						}
					}
				}

			}

			return "";

		}

		/// <summary>
		/// Replaces apostrophes with an acute accent and curly braces with parentheses, then cuts
		/// the text to maxLength characters. Null becomes "".
		/// </summary>
		private string ProperSqlString(string text, int maxLength) {
			if (text == null) {
				return "";
			}

			text = text.Replace("'", "´");
			text = text.Replace("'", "´");
			text = text.Replace("{", "(");
			text = text.Replace("}", ")");

			if (text.Length > maxLength) {
				text = text.Substring(0, maxLength);
			}


			return text;


		}
		/// <summary>
		/// 999999999 acts as no length limit.
		/// </summary>
		private string ProperSqlString(string text) {
			return ProperSqlString(text, 999999999);
		}

		// Price is without VAT
		private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays) {
			// discount is a percentage turned into a factor: 25 gives 0.75.
			discount = (100 - discount) / 100;
			double returns;
			// A bill interval in days below 1 charges billIntervall months as twelfths of price;
			// otherwise days are charged as 366ths. Example: price 1200, amount 2, discount 25
			// over 3 months gives 2 × 3 × 1200 × 0.75 / 12 = 450, while 30 days gives 54000 / 366
			// ≈ 147.54.
			if (billIntervallDays < 1) {
				returns = amount * billIntervall * price * discount / 12;
			} else {
				returns = amount * billIntervallDays * price * discount / 366;
			}
			// Multiplying by 100, rounding with Convert.ToInt64 (to nearest, ties to even) and
			// dividing by 100 leaves two decimals: 147.5409… becomes 147.54.
			return (Convert.ToDouble(Convert.ToInt64(returns * 100))) / 100;
		}

		/// <summary>
		/// vat is a percentage: price 100 at vat 25 gives 125.
		/// </summary>
		private double CalculatePriceInclVat(double price, double vat) {
			price = (vat + 100) * price / 100;
			return price;
		}
		/// <summary>
		/// Inverse of CalculatePriceInclVat with no rounding: 125 at vat 25 gives 100.
		/// </summary>
		private double CalculatePriceExclVat(double priceIncl, double vat) {
			// A_Excl_Vat = 100 / (A_Vat + 100) * A_Incl_Vat
			return 100 / (vat + 100) * priceIncl;
		}
		/// <summary>
		/// VAT amount on a price without VAT, rounded to hundredths: 99.99 at 25 gives 24.9975,
		/// which rounds to 25.
		/// </summary>
		private double CalculateVat(double price, double vat) {
			return (Convert.ToDouble(Convert.ToInt64(price * vat / 100 * 100))) / 100;
		}

		// Price is without VAT
		// Service price is based on price per month
		private double CalculateServicePrice(double price, double amount, double discount) {
			// Price times amount times the discount factor, rounded to hundredths: 49.9 × 3 at a
			// 10 percent discount gives 134.73.
			return (Convert.ToDouble(Convert.ToInt64(price * amount * ((100 - discount) / 100) * 100))) / 100;
		}

		// Returns increased array
		private string[] IncreaseStringArray(string[] oldArray, int increase) {
			int intElement;
			string[] newArray;
			// Returns a new array of oldArray.Length + increase elements, with old values at the
			// same indexes and the added slots set to "". The caller must use the returned array,
			// since oldArray keeps its length.
			var intLength = oldArray.Length;

			newArray = new string[intLength + increase];

			for (intElement = 0; intElement < oldArray.Length; intElement++) {
				newArray[intElement] = oldArray[intElement];
			}

			for (intElement = oldArray.Length; intElement < newArray.Length; intElement++) {
				newArray[intElement] = "";
			}

			return newArray;
		}
		/// <summary>
		/// Same copy-and-grow as IncreaseStringArray, with new slots set to 0.
		/// </summary>
		private int[] IncreaseInt32Array(int[] oldArray, int increase) {
			int intElement;
			int[] newArray;
			var intLength = oldArray.Length;

			newArray = new int[intLength + increase];

			for (intElement = 0; intElement < oldArray.Length; intElement++) {
				newArray[intElement] = oldArray[intElement];
			}

			for (intElement = oldArray.Length; intElement < newArray.Length; intElement++) {
				newArray[intElement] = 0;
			}

			return newArray;
		}
		/// <summary>
		/// Same copy-and-grow, with new slots set to 0.
		/// </summary>
		private short[] IncreaseInt16Array(short[] oldArray, int increase) {
			int intElement;
			short[] newArray;
			var intLength = oldArray.Length;

			newArray = new short[intLength + increase];

			for (intElement = 0; intElement < oldArray.Length; intElement++) {
				newArray[intElement] = oldArray[intElement];
			}

			for (intElement = oldArray.Length; intElement < newArray.Length; intElement++) {
				newArray[intElement] = 0;
			}

			return newArray;
		}
		/// <summary>
		/// Same copy-and-grow, with new slots set to 0.
		/// </summary>
		private long[] IncreaseInt64Array(long[] oldArray, int increase) {
			int intElement;
			long[] newArray;
			var intLength = oldArray.Length;

			newArray = new long[intLength + increase];

			for (intElement = 0; intElement < oldArray.Length; intElement++) {
				newArray[intElement] = oldArray[intElement];
			}

			for (intElement = oldArray.Length; intElement < newArray.Length; intElement++) {
				newArray[intElement] = 0;
			}

			return newArray;
		}
		/// <summary>
		/// Same copy-and-grow, with new slots set to false.
		/// </summary>
		private bool[] IncreaseBooleanArray(bool[] oldArray, int increase) {
			int intElement;
			bool[] newArray;
			var intLength = oldArray.Length;

			newArray = new bool[intLength + increase];

			for (intElement = 0; intElement < oldArray.Length; intElement++) {
				newArray[intElement] = oldArray[intElement];
			}

			for (intElement = oldArray.Length; intElement < newArray.Length; intElement++) {
				newArray[intElement] = false;
			}

			return newArray;
		}
		/// <summary>
		/// Same copy-and-grow, with new slots set to the current time.
		/// </summary>
		private System.DateTime[] IncreaseDateArray(System.DateTime[] oldArray, int increase) {
			int intElement;
			System.DateTime[] newArray;
			var intLength = oldArray.Length;

			newArray = new System.DateTime[intLength + increase];

			for (intElement = 0; intElement < oldArray.Length; intElement++) {
				newArray[intElement] = oldArray[intElement];
			}

			for (intElement = oldArray.Length; intElement < newArray.Length; intElement++) {
				// DateTime.Now is read once per new slot, so the added slots can differ by a few
				// ticks.
				System.DateTime dateTemp = System.DateTime.Now;
				newArray[intElement] = dateTemp;
			}

			return newArray;
		}
		/// <summary>
		/// Same copy-and-grow, with new slots set to 0.
		/// </summary>
		private double[] IncreaseDoubleArray(double[] oldArray, int increase) {
			int intElement;
			double[] newArray;
			var intLength = oldArray.Length;

			newArray = new double[intLength + increase];

			for (intElement = 0; intElement < oldArray.Length; intElement++) {
				newArray[intElement] = oldArray[intElement];
			}

			for (intElement = oldArray.Length; intElement < newArray.Length; intElement++) {
				newArray[intElement] = 0;
			}

			return newArray;
		}

		/// <summary>
		/// Calculates and returns the end agreement date.
		/// </summary>
		/// <param name="agreementStart">The date that the agreement begins on.</param>
		/// <param name="length">The length of the agreement in months.</param>
		/// <param name="canceled">Whether the agreement is canceled.</param>
		/// <param name="cancelDate">The date on which the agreement is to end.</param>	
		/// <param name="cancelTime">The time between the end date and the day the customer can cancel the agreement (if exists).</param>	
		/// <returns>The last day of the agreement as a DateTime object.</returns>
		private System.DateTime GetLastOrderAgreementEndDate(System.DateTime agreementStart, int length, bool canceled, System.DateTime cancelDate, int cancelTime) {
			// An agreement that is not canceled returns a date length × 100 months after the
			// start, e.g. 1200 months for a 12-month length.
			if (canceled == false) {
				return agreementStart.AddMonths(length * 100);
			}

			short intTestLengths = 0;
			// dateCancel is the cancel date plus cancelTime months.
			var dateEnd = agreementStart.AddMonths(length);
			var dateCancel = cancelDate.AddMonths(cancelTime);
			// While dateCancel lies after the current end, the end moves to the next whole
			// multiple of length counted from the start. Example in months from the start: length
			// 12, cancel date at month 20 and cancelTime 3 give dateCancel month 23, so end month
			// 12 moves to 24 and stays. The loop always makes 999 passes, so the end never goes
			// past start + 1000 × length.
			do {
				if (dateCancel > dateEnd) {
					dateEnd = agreementStart.AddMonths(length * (intTestLengths + 2));
				}
				intTestLengths = Convert.ToInt16(intTestLengths + 1);
			} while (intTestLengths < 999); // Arbitrary number

			return dateEnd;
		}

		/// <summary>
		/// Shows a no-permission notice in the selected language, with the last text for codes
		/// other than "en", "no", "de" and "fi". The title is strStandard_Message.
		/// </summary>
		private void NoUserAccessMessage() {

			string strValue;
			if (selectedLanguage == "en") {
				strValue = "The user has no permission.";
			} else if (selectedLanguage == "no") {
				strValue = "Brukeren mangler tillatelse.";
			} else if (selectedLanguage == "de") {
				strValue = "Brugeren mangler tilladelse.";
			} else if (selectedLanguage == "fi") {
				strValue = "Käyttäjälle puuttuu lupa.";
			} else {
				strValue = "Användaren saknar behörighet.";
			}

			MessageBox.Show(strValue, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		/// <summary>
		/// Turns an address into readable words. Text without a dot is returned unchanged, and the
		/// original text also comes back when nothing survives the filtering.
		/// </summary>
		private string GetStringFromInternetAddress(string address) {
			string OriginalString = address;

			if (!address.Contains(".")) {
				return address;
			}

			// Remove all URL:s
			address = address.Replace(".", " ");

			// Only the part before the first "@" is kept, so for an email address the domain is
			// dropped.
			for (var intAddressNo = 0; intAddressNo < address.Length; intAddressNo++) {
				if (address.Substring(intAddressNo, 1) == "@") {
					address = address.Substring(0, intAddressNo);
					break;
				}
			}

			// When the username is nothing
			if (string.IsNullOrEmpty(address.Trim())) {
				return OriginalString;
			}

			var strWords = GetWords(address, " ");

			// Pick only the words with letters longer than 4 characters
			string strFinalString = "";
			for (short intWord = 0; intWord < strWords.Length; intWord++) {
				if (strWords[intWord].Length > 4 && !strWords[intWord].Contains(":") && !strWords[intWord].Contains("/") && !strWords[intWord].Contains(",")) {

					// Put a space between the words
					if (strFinalString != "") {
						strFinalString = strFinalString + " ";
					}
					strFinalString = strFinalString + strWords[intWord];
				}
			}

			// When the final word is empty
			if (strFinalString == "") {
				return OriginalString;
			}

			return strFinalString;
		}

		/// <summary>
		/// Appends one entry to ErrorLog.bin in binDirectory as three length-prefixed BinaryWriter
		/// strings: the date formatted with the current culture, internalError and exceptionError.
		/// A reader must read three strings per entry in that order. Returns true on the first
		/// successful write and false after maxSaveAttempts failures.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		private bool SaveErrorLogEntry(System.DateTime dateTime, string internalError, string exceptionError) {
			FileStream fileErrorLog = null;
			BinaryWriter binaryWriter;
			int intAttempts = 0;

			while (intAttempts < maxSaveAttempts) {
				try {
					fileErrorLog = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);

					binaryWriter = new BinaryWriter(fileErrorLog);
					binaryWriter.Write(Convert.ToString(dateTime));
					binaryWriter.Write(internalError);
					binaryWriter.Write(exceptionError);

					fileErrorLog.Close();
					return true;

				} catch (Exception e) {
					// On failure the stream is closed if it was opened, and the next attempt
					// reopens the file in append mode.
					try {
						fileErrorLog.Close();
					} catch (Exception ex) {
					}
					// Prepares a short "waiting period" before trying to save again
					Thread.Sleep(timeBetweenSaveLoad);
				}
				intAttempts = intAttempts + 1;
			}

			try {
				fileErrorLog.Close();
			} catch (Exception e) {
			}

			return false;
		}

		/// <summary>
		/// Sets the wait cursor on this form; ProcessStop restores the default cursor.
		/// </summary>
		public void ProcessStart() {
			Cursor = Cursors.WaitCursor;
		}

		public void ProcessStop() {
			Cursor = Cursors.Default;
		}

		/// <summary>
		/// Returns the rounding difference between the price including VAT and the sum of the VAT
		/// and the price excluding VAT. Each value is first passed through ConvertToPrice for the
		/// currency and read back as a double.
		/// </summary>
		private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat) {

			// Returns all values with dot as decimal separator and no thousand spearator
			string dotSeparator = "";

			// Formatting 1.2 reveals the current culture's decimal separator. Every "," and "." in
			// the ConvertToPrice output is replaced with it before parsing.
			string strDotFinder = Convert.ToString(1.2);
			if (strDotFinder.Contains(",") == true) {
				dotSeparator = ",";
			}
			if (strDotFinder.Contains(".") == true) {
				dotSeparator = ".";
			}

			// Get true values by first converting a double into currency, then a double into text
			var dblVatDouble = dblVat;
			// Only the price including VAT is passed to ConvertToPrice with its third argument set
			// to true.
			dblVat = Convert.ToDouble(ConvertToPrice(currency, Convert.ToString(dblVatDouble), false, false).Replace(",", dotSeparator).Replace(".", dotSeparator));
			var dblPriceExclDouble = dblPriceExcl;
			dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, Convert.ToString(dblPriceExclDouble), false, false).Replace(",", dotSeparator).Replace(".", dotSeparator));
			var dblPriceInclDouble = dblPriceIncl;

			// Calculates the differance between palatable values
			double dblReturns = Convert.ToDouble(ConvertToPrice(currency, Convert.ToString(dblPriceInclDouble), true, false).Replace(",", dotSeparator).Replace(".", dotSeparator)) - dblVat - dblPriceExcl;
			// A nonzero difference is moved 0.00001 further from zero, and zero is returned
			// unchanged.
			if (dblReturns > 0) {
				dblReturns = dblReturns + 0.00001;
			} else if (dblReturns < 0) {
				dblReturns = dblReturns - 0.00001;
			}

			return dblReturns;
		}

		/// <summary>
		/// Accepts ASCII letters, digits, ".", "!", "#" to "'", "*", "+", "-", "/", "=", "?", "^",
		/// "_", "`" and "{" to "~", plus "@" when email is true. Spaces, control characters, a
		/// double quote, parentheses, ",", ":", ";", "&lt;", "&gt;" and "[" to "]" return false. An
		/// empty string returns true.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		private bool CheckValidInternetCharacters(string @string, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool email) {
			byte intAsciiCode;
			int intStrNo;
			int intArrayLength;
			byte[] arrAscii = Encoding.ASCII.GetBytes(@string);
			intArrayLength = arrAscii.Length;
			for (intStrNo = 0; intStrNo < intArrayLength; intStrNo++) {
				intAsciiCode = arrAscii[intStrNo];
				// Check for acceptable ASCII character (not included vs. included characters)
				if (intAsciiCode != 46) // "."
				{
					// Each nested condition is false for one accepted group, which skips the
					// remaining checks for that character; only a character matching none of the
					// groups reaches the final test.
					if (intAsciiCode <= 64 || intAsciiCode >= 91) // "@" - "A"
					{
						if (intAsciiCode <= 96 || intAsciiCode >= 123) // "a" - "z"
						{
							if (intAsciiCode <= 47 || intAsciiCode >= 58) // "/" - "9"
							{
								if (intAsciiCode != 33) // "!"
								{
									if (intAsciiCode <= 34 || intAsciiCode >= 40) // - 34->39
									{
										switch (intAsciiCode) {
											case 42:// "*" 
											case 43:// "+" 
											case 45:// "-" 
											case 47:// "/" 
											case 61:// "=" 
											case 63:// "?" 
												continue;
										}
										if (intAsciiCode == 64)  // "@" 
										{
											if (email != true) {
												return false;
											}
										} else if (intAsciiCode <= 93 || intAsciiCode >= 97) // "_" - "a"
										{
											// "{", "|", "}" and "~" (123–126) make this condition
											// false and are accepted.
											if (intAsciiCode <= 122 || intAsciiCode >= 127) // "z" - 127
											{
												switch (intAsciiCode) {
													case 140:// "Œ" 
													case 142:// "Ž" 
													case 156:// "œ" 
													case 158:// "ž" 
													case 159:// "Ÿ" 
														continue;
												}
												if (intAsciiCode < 192) {
													return false;
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Defaults to email mode, so "@" is accepted.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		private bool CheckValidInternetCharacters(string @string) {
			return CheckValidInternetCharacters(@string, true);
		}

		private void NumericUpDownSetIncrement(NumericUpDown numericUpDown) {
			int intSetting1 = 20;
			int intSet1 = 1;

			int intSetting2 = 200;
			int intSet2 = 10;

			int intSetting3 = 2000;
			int intSet3 = 100;

			int intSetting4 = 20000;
			int intSet4 = 1000;

			int intSetting5 = 200000;
			int intSet5 = 10000;

			// Picks the step from the current value: below 20 the step is 1, below 200 it is 10,
			// below 2000 it is 100, below 20000 it is 1000, and below 200000 it is 10000. For
			// example, 150 gets a step of 10. From 200000 up the Increment is left as it was.
			if (Convert.ToDouble(numericUpDown.Value) < Convert.ToDouble(intSetting1)) {
				numericUpDown.Increment = Convert.ToDecimal(intSet1);
			} else if (Convert.ToDouble(numericUpDown.Value) < Convert.ToDouble(intSetting2)) {
				numericUpDown.Increment = Convert.ToDecimal(intSet2);
			} else if (Convert.ToDouble(numericUpDown.Value) < Convert.ToDouble(intSetting3)) {
				numericUpDown.Increment = Convert.ToDecimal(intSet3);
			} else if (Convert.ToDouble(numericUpDown.Value) < Convert.ToDouble(intSetting4)) {
				numericUpDown.Increment = Convert.ToDecimal(intSet4);
			} else if (Convert.ToDouble(numericUpDown.Value) < Convert.ToDouble(intSetting5)) {
				numericUpDown.Increment = Convert.ToDecimal(intSet5);
			}
		}

		private void ValidateLabelChange(System.Windows.Forms.Label label) {
			// Changes the color of a label to the value in the var colorChangedText
			label.ForeColor = colorChangedText;
		}

		private void ValidateDateTimePickerChange(System.Windows.Forms.DateTimePicker dateTimePicker) {
			// Changes the color of a picker to the value in the var colorChangedText
			dateTimePicker.CalendarTitleForeColor = colorChangedText;
			dateTimePicker.CalendarForeColor = colorChangedText;
		}

		/// <summary>
		/// Trims the text, then removes leading zeros: "  007" gives "7" and "000" gives "", so an
		/// all-zero value ends empty.
		/// </summary>
		private string RemoveInitialZeros(string @string) {
			int intStrNo;
			@string = @string.Trim();
			var intLength = @string.Length;

			// One pass per character of the trimmed text is enough, even when every character is a
			// zero.
			for (intStrNo = 0; intStrNo < intLength; intStrNo++) {
				if (@string.Length > 0 && @string.Substring(0, 1) == "0") {
					@string = @string.Substring(1, @string.Length - 1);
				}
			}

			return @string;
		}
		#endregion
	}
}
