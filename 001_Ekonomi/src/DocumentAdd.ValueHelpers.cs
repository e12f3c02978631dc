/*
 * Helper methods of the DocumentAdd form that fit a window onto the available screens, clean
 * numeric text typed by users, compute a mod-11 check digit, do price, discount and VAT arithmetic
 * rounded to two decimals, grow arrays, work out agreement end dates, and write an error log file.
 * They read form fields such as selectedLanguage, autoScaleRatioX/Y, binDirectory,
 * maxSaveAttempts, timeBetweenSaveLoad and colorChangedText. Most methods are independent and need
 * no call order. GetInformationIpAddress logs DNS failures through SaveErrorLogEntry.
 */
using System;
using System.IO;
using System.Threading;
using System.Data.SqlClient;
using System.Drawing;
using System.Runtime.InteropServices;
using System.IO.Compression;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Text;
using System.Security;
using System.Web;
using System.DirectoryServices;
using System.Net.Mail;
using System.Net;
using System.Windows.Forms;
using System.Linq;
using System.Runtime.CompilerServices;
namespace Ekonomi
{
	public partial class DocumentAdd : Form
	{
		/// <summary>
		/// Moves and shrinks the form so it fits the desktop, then raises its minimum size when
		/// auto scaling is above 1. Position is fixed first and size second, so a form that was
		/// moved can still be shrunk to the screen.
		/// </summary>
		private void CheckFormValues (Form form, double ratioX, double ratioY)
		{
			bool MAIN_SCREEN = true;
			int width = 0;
			string strSelection;
			int height = 700;
			// Width is the sum of every screen's working area, as if the screens sit side by side.
			// Height comes only from the primary screen and stays 700 when no screen reports
			// itself as primary.
			foreach (Screen scrTemp in System.Windows.Forms.Screen.AllScreens) {
				if (scrTemp.Primary == MAIN_SCREEN) {
					height = scrTemp.WorkingArea.Height;
				}
				width += scrTemp.WorkingArea.Width;
			}
			// A form whose top-left corner lies within 3 pixels of the right or bottom edge, or
			// beyond it, counts as outside the desktop.
			if (width < form.Location.X + 3 || height < form.Location.Y + 3) {
				if (selectedLanguage == "en") {
					strSelection = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
				} else if (selectedLanguage == "no") {
					strSelection = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
				} else if (selectedLanguage == "de") {
					strSelection = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
				} else if (selectedLanguage == "fi") {
					strSelection = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
				} else {
					strSelection = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
				}
				
				// Answering No returns at once, so none of the later position, size or
				// minimum-size adjustments run.
				if (System.Windows.Forms.MessageBox.Show(this, strSelection, GetMessageTitle(strSelection), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) {
					return;
				}
				form.Location = new System.Drawing.Point(3, 3);
			}
			int newLeft;
			// Example: with total width 1920, form width 800 and X 1500, the right edge is 2300,
			// so X becomes 1120. A form wider than the desktop gets X 3 instead of a negative
			// value.
			if (form.Width + form.Location.X > width) {
				newLeft = width - form.Width;
				if (newLeft < 3) {
					newLeft = 3;
				}
				form.Location = new System.Drawing.Point(newLeft, form.Location.Y);
			}
			int newTop;
			if (form.Height + form.Location.Y > height) {
				newTop = height - form.Height;
				if (newTop < 3) {
					newTop = 3;
				}
				form.Location = new System.Drawing.Point(form.Location.X, newTop);
			}
			// A negative position can come from a monitor placed left of or above the primary one;
			// only a position left of or above all screens is reset to the 3-pixel margin.
			if (form.Location.X < SystemInformation.VirtualScreen.Left) {
				form.Location = new System.Drawing.Point(3, form.Location.Y);
			}
			if (form.Location.Y < SystemInformation.VirtualScreen.Top) {
				form.Location = new System.Drawing.Point(form.Location.X, 3);
			}
			// The new width leaves a 6-pixel margin but never goes below MinimumSize, so a large
			// minimum can still leave the form wider than the desktop.
			if (form.Width > width) {
				newLeft = width - 6;
				if (newLeft < form.MinimumSize.Width) {
					newLeft = form.MinimumSize.Width;
				}
				form.Size = new System.Drawing.Size(newLeft, form.Height);
			}
			if (form.Height > height) {
				newTop = height - 6;
				if (newTop < form.MinimumSize.Height) {
					newTop = form.MinimumSize.Height;
				}

                form.Size = new System.Drawing.Size(form.Width, newTop);
			}
			double ratioInternalX;
			double ratioInternalY;
			int minWidth = 0;
			int minHeight = 0;
			// The minimum is only rescaled when the form can be resized in at least one direction,
			// meaning min and max differ.
			if (autoScaleRatioX > 1 || autoScaleRatioY > 1) {
				if (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height) {
					// Only part of the auto-scale growth is applied. With autoScaleRatioX 1.5 and
					// ratioX 0.25, the factor is 0.5 * 0.25 + 1 = 1.125, so a minimum width of 400
					// becomes 450.
					ratioInternalX = (autoScaleRatioX - 1) * ratioX + 1;
					ratioInternalY = (autoScaleRatioY - 1) * ratioY + 1;
					minWidth = form.MinimumSize.Width;
					minHeight = form.MinimumSize.Height;
					if (form.MinimumSize.Width != form.MaximumSize.Width) {
						minWidth = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * ratioInternalX);
						if (minWidth > form.MaximumSize.Width) {
							// A MaximumSize dimension of 0 means no limit, so the scaled minimum
							// is only capped when the maximum is positive.
							if (form.MaximumSize.Width > 0) {
								minWidth = form.MaximumSize.Width;
							}
						}
					}
					if (form.MinimumSize.Height != form.MaximumSize.Height) {
						minHeight = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * ratioInternalY);
						if (minHeight > form.MaximumSize.Height) {
							if (form.MaximumSize.Height > 0) {
								minHeight = form.MaximumSize.Height;
							}
						}
					}
					// The current MinimumSize is the input, so each further call scales the
					// minimum again.
					form.MinimumSize = new System.Drawing.Size(minWidth, minHeight);
				}
			}
		}
		
		/// <summary>
		/// Applies a quarter of the horizontal and half of the vertical auto-scale growth to the
		/// minimum size.
		/// </summary>
		private void CheckFormValues (Form form)
		{
			CheckFormValues (form, 0.25, 0.5);
		}
		
		/// <summary>
		/// Returns a mod-11 check digit as a string. The result is "" when no digits are left, "0"
		/// when the weighted sum divides by 11, charX when the result is 10, and otherwise the
		/// digits 1 to 9.
		/// </summary>
		private string GetMod11 (string number, string multipliers, string charX)
		{
			multipliers = OnlyKeepNumbersInString (multipliers);
			number = OnlyKeepNumbersInString (number);
			if (string.IsNullOrEmpty (number)) {
				return "";
			}
			
			int[] numberArray;
			double mod11;
			int sumMod11;
			short multiplierTemp;
			short modNo;
			// The multiplier string is doubled repeatedly until it is at least as long as the
			// number, because weight i is read at position i.
			if (multipliers.Length > 0) {
				// Example: weights "21" and a 5-digit number give "2121", then "21212121".
				// Doubling stops once the weights are at least as long as the number.
				for (modNo = 0; multipliers.Length < number.Length; modNo++) {
					multipliers += multipliers;
				}
			}
			
			numberArray = new int[number.Length];
			for (modNo = 0; modNo < numberArray.Length; modNo++) {
                numberArray[modNo] = 0;
			}
			short modNo2;
			// The digits are stored in reverse, so index 0 is the rightmost digit. Weights
			// therefore apply from the right end of the number.
			for (modNo = 0; modNo < number.Length; modNo++) {
				modNo2 = Convert.ToInt16(number.Substring(number.Length - modNo - 1, 1));
				numberArray[modNo] = modNo2;
			}
			
			multiplierTemp = 2;
			sumMod11 = 0;
			// With no weights given, the rightmost digit gets weight 2, the next 3, and so on up
			// to 7, then the cycle restarts at 2. Example: "123" gives 3*2 + 2*3 + 1*4 = 16.
			if (multipliers == "") {
				for (short nModNo = 0; nModNo < numberArray.Length; nModNo++) {
					sumMod11 = numberArray[nModNo] * multiplierTemp + sumMod11;
					multiplierTemp += 1;
					if (multiplierTemp <= 7) {
						multiplierTemp = multiplierTemp;
					} else {
						multiplierTemp = 2;
					}
				}
			} else {
				for (modNo = 0; modNo < numberArray.Length; modNo++) {
					sumMod11 = Convert.ToInt32(multipliers.Substring(modNo, 1)) * numberArray[modNo] + sumMod11;
				}
			}
			// The fractional part of sum/11 is the remainder divided by 11. For 16 it is 0.4545,
			// so the result is 11 - 5 = 6. Convert.ToInt16 rounds, which absorbs floating-point
			// error.
			double calcSumMod11 = Convert.ToDouble(sumMod11) / 11;
			mod11 = calcSumMod11 - Convert.ToDouble(sumMod11 / 11);
			if (mod11 < 0.001 && mod11 > -0.001) {
				return "0";
			}
			mod11 = 11 - mod11 * 11;
			// A remainder of 1 gives 10, which has no single digit, so charX is returned instead.
			if (Convert.ToInt16(mod11) == 10) {
				return charX;
			}
			return Convert.ToInt16(mod11).ToString ();
		}
		
		private string GetMod11 (string number, string multipliers)
		{
			return GetMod11 (number, multipliers, "X");
		}
		
		private string GetMod11 (string number)
		{
			return GetMod11 (number, "", "X");
		}
		
		/// <summary>
		/// Passes max 0, which in the three-argument overload ends as max 0 and min 0. No clamping
		/// happens, so the filtered digit string comes back unchanged.
		/// </summary>
		private string GetIntFromString (string @string, [MarshalAs (UnmanagedType.U1)] bool allowNegative)
		{
			return GetIntFromString (@string, allowNegative, 0);
		}
		
		/// <summary>
		/// Digits only, no sign and no clamping. Example: " 12a3 " gives "123", and "abc" gives "".
		/// </summary>
		private string GetIntFromString (string @string)
		{
			return GetIntFromString (@string, false, 0);
		}
		
		/// <summary>
		/// Keeps digits, plus a leading '-' only when allowNegative is set or min is below 0.
		/// Clamping happens only if max &gt; 0 or min &lt; 0. Otherwise the raw digit string is
		/// returned, and it may be "".
		/// </summary>
		private string GetIntFromString (string @string, [MarshalAs (UnmanagedType.U1)] bool allowNegative, long max, long min)
		
		{
			bool YES = true;
			string oneChar;
   
			long number;
			short charNo;
			string integer;
			bool minusIsNegSign;
        
			// A minus sign is only kept when negatives are allowed, either by the flag or by a
			// negative minimum.
			if (min < 0 || allowNegative) {
				minusIsNegSign = YES;
			} else {
				minusIsNegSign = false;
			}
        
			@string = @string.Trim ();
			integer = "";
			for (charNo = 0; charNo < @string.Length; charNo++) {
				oneChar = @string.Substring (charNo, 1);
				// The minus sign is kept only as the first character of the trimmed text. Example:
				// "-5x" keeps "-5", while "5-3" gives "53".
				if (oneChar == "0" || oneChar == "1" || oneChar == "2" || oneChar == "3" || oneChar == "4" || oneChar == "5" || oneChar == "6" || oneChar == "7" || oneChar == "8" || oneChar == "9" || (oneChar == "-" && minusIsNegSign == YES && charNo == 0)) {
					integer += oneChar;
				}
			}
        
			if (max > 0 || min < 0) {
				number = 0;
				try {
					// Text that cannot be parsed as Int64 counts as 0. This covers "", a lone "-"
					// and values too large for Int64; 0 is then clamped.
					number = Convert.ToInt64 (integer);
				} catch {
				}
    
				if (number > max) {
					number = max;
				} else if (number < min) {
					number = min;
				}
    
				integer = number.ToString ();
			}
			return integer;
		}
		
		/// <summary>
		/// With negatives allowed the range is symmetric. Example: max 50 gives min -50, so "-80"
		/// becomes "-50". Otherwise min is 0, so "80" becomes "50".
		/// </summary>
		private string GetIntFromString (string @string, [MarshalAs (UnmanagedType.U1)] bool allowNegative, long max)
		{
			bool YES = true;
			if (allowNegative == YES) {
				return GetIntFromString (@string, YES, max, -max);
			} else {
				return GetIntFromString (@string, allowNegative, max, 0);
			}
		}
		
		/// <summary>
		/// Passes max 0, which skips parsing and clamping, so only the character filtering applies.
		/// </summary>
		private string GetDoubleFromString (string @string, [MarshalAs (UnmanagedType.U1)] bool allowNegative)
		{
			return GetDoubleFromString (@string, allowNegative, 0);
		}
		
		private string GetDoubleFromString (string @string)
		{
			return GetDoubleFromString (@string, false);
		}
		
		/// <summary>
		/// Keeps digits, a leading '-' when allowNegative is set, and the first ',' or '.' it
		/// finds; any later separator is dropped. Example: "1.234,5" gives "1.2345". Only a nonzero
		/// max makes the text get parsed and clamped.
		/// </summary>
		private string GetDoubleFromString (string @string, [MarshalAs (UnmanagedType.U1)] bool allowNegative, double max)
		{
			bool YES = true;
			@string = @string.Trim ();
			string _string = "";
			string oneChar;
			double value;
			double val2;
			short charNo;
			bool dotFound = false;
			for (charNo = 0; charNo < @string.Length; charNo++) {
				oneChar = @string.Substring (charNo, 1);
				
				if (oneChar == "0" || oneChar == "1" || oneChar == "2" || oneChar == "3" || oneChar == "4" || oneChar == "5" || oneChar == "6" || oneChar == "7" || oneChar == "8" || oneChar == "9" || (oneChar == "-" && allowNegative == YES && charNo == 0)) {
					_string += oneChar;
				} else if (oneChar == "," || oneChar == ".") {
					if (dotFound == false) {
						_string += oneChar;
						dotFound = YES;
					}
				}
			}
			
			// Without a max, the separator is left as the user typed it and the text may be "" or
			// "-".
			if (max != 0) {
				string decimalSeparator;
                double number = 12.34;
				
				decimalSeparator = number.ToString ();
				if (decimalSeparator.Contains (",")) {
					_string = _string.Replace (".", ",");
				} else if (decimalSeparator.Contains (".")) {
					_string = _string.Replace (",", ".");
				}
				value = 0;
				try {
					// Unparseable text such as "" or "." becomes 0.
					value = Convert.ToDouble (_string);
				} catch {
				}
			
				
				if (value > max) {
					value = max;
				}
				// With negatives allowed, values are clamped to the range -max..max. Otherwise
				// anything below 0 becomes 0.
				if (allowNegative == YES) {
					val2 = -max;
					if (value < val2) {
						value = val2;
					}
				} else {
					if (!allowNegative) {
						if (value < 0) {
							value = 0;
						}
					}
				}
				_string = value.ToString ();
			}
			return _string;
		}
		
		/// <summary>
		/// Strings under 12 characters are true only when they parse as an Int64 greater than 0.
		/// Longer strings are checked in 10-character chunks, so numbers of any length can be
		/// tested without overflowing Int64.
		/// </summary>
		[return: MarshalAs (UnmanagedType.U1)]
		private bool CheckIntString (string @string)
		{
			short arrayNo;
			bool answer;
			bool success;
			string tempString;
			short stringParts;
			if (@string.Length < 12) {
				try {
					if (Convert.ToInt64 (@string) > 0) {
						answer = true;
					} else {
						answer = false;
					}
				} catch {
					return false;
				}
			} else {
				// Example: 25 characters give 25/10 + 1 = 3 chunks covering positions 0 to 29.
				stringParts = Convert.ToInt16 (@string.Length / 10 + 1);
				
				// The zero padding makes sure the last chunk always has 10 characters, even when
				// the length is an exact multiple of 10.
				@string = @string + "000000000000000000000";
				success = true;
				for (arrayNo = 0; arrayNo < stringParts; arrayNo++) {
					tempString = @string.Substring (arrayNo * 10, 10);
					try {
						Convert.ToInt64 (tempString);
					} catch {
						success = false;
						break;
					}
				}
				if (success == false) {
					return false;
				}
				return true;
			}
			return answer;
		}
		
		/// <summary>
		/// Removes every selected item and then selects the item that now sits where the first
		/// removed item was, or the last item if that index is past the end. It then gives the list
		/// focus.
		/// </summary>
		private void RemoveSelectedItems (ListView listView)
		{
			bool selected = true;
			int x;
			int maxValue = listView.Items.Count - 1;
			// The loop walks backwards so RemoveAt does not shift items that are still to be
			// checked. maxValue ends as the lowest removed index. Example: items 0 to 4 with 1 and
			// 3 selected leaves three items and selects index 1.
			for (x = listView.Items.Count - 1; x > -1; x--) {
				if (listView.Items [x].Selected == selected) {
					if (x >= maxValue) {
						maxValue = maxValue;
					} else {
						maxValue = x;
					}
					listView.Items.RemoveAt (x);
				}
			}
			// With nothing selected, maxValue stays at Count - 1, so the last item becomes
			// selected.
			if (listView.Items.Count >= 1) {
				if (listView.Items.Count - 1 < maxValue) {
					listView.Items [listView.Items.Count - 1].Selected = true;
				} else {
                    listView.Items[maxValue].Selected = true;
				}
				listView.Select ();
			}
		}
		private string GetInformationOsVersion ()
		{
			string v;
			short bf;
			int i;
			short r;
			short b;
			string[] wordSep;
			// Builds "Platform major.minor.revision.build". The revision is taken from the OS
			// version as int; the other parts are cast to short.
			Version vs = Environment.OSVersion.Version;
			// Any platform other than the three Win32 values is labelled "WinCE".
			if (System.Environment.OSVersion.Platform == PlatformID.Win32NT) {
				v = "Win32NT";
			} else if (System.Environment.OSVersion.Platform == PlatformID.Win32S) {
				v = "Win32S";
			} else if (System.Environment.OSVersion.Platform == PlatformID.Win32Windows) {
				v = "Win32Windows";
			} else {
				v = "WinCE";
			}
			if (vs != null) {
				b = (short)vs.Build;
				r = (short)vs.Major;
				bf= (short)vs.Minor;
				i = vs.Revision;
				wordSep = new string[] {v, " ", r.ToString (), ".", bf.ToString (), ".", i.ToString (), ".", b.ToString ()};
				v = String.Concat (wordSep);
				// A friendly name is added only for known major/minor/build combinations. Other
				// versions keep just the numeric string.
				if (r == 4) {
					if (bf == 1) {
						v += " (WinNT)";
					} else if (bf == 10) {
						v += " (Windows 98)";
					} else if (bf == 90) {
						v += " (Windows Me)";
					}
				} else if (r == 5) {
					if (bf == 0) {
						v += " (Windows 2000)";
					} else if (bf == 1) {
						if (b == 2600) {
							v += " (Windows XP)";
						}
					} else if (bf == 2) {
						if (b == 3790) {
							v += " (Windows XP 64-bit)";
						}
					}
				} else if (r == 6) {
					if (bf == 0) {
						if (b == 6000) {
							v += " (Vista / Win2008Server)";
						}
					} else if (bf == 1) {
						if (b >= 7600) {
							v += " (Windows 7 / Win2008Server R2)";
						}
					} else if (bf == 2) {
						v += " (Windows 8 / Win2012Server)";
					} else if (bf == 3) {
						v += " (Windows 8.1 / Win2012Server R2)";
					}
				} else if (r == 10) {
					v += " (Windows 10)";
				}
			}
			return v;
		}
		
		private string GetInformationIpAddress ()
		{
			string strIpAddress = "";
			string[] ipNo;
			short hostNo;
			string strTemp;
			string strTemp2;
			System.Net.IPHostEntry hostEntry;
			string strReturn;
			try {
				strIpAddress = System.Net.Dns.GetHostName ();
			} catch (Exception ex) {
				SaveErrorLogEntry (DateTime.Now, "Exception on System::Net::Dns::GetHostName()", ex.Message);
				return "";
			}
			// Unlike GetHostName, a failure in GetHostEntry is not caught here and reaches the
			// caller.
			hostEntry = System.Net.Dns.GetHostEntry (strIpAddress);
			for (hostNo = 0; hostNo < hostEntry.AddressList.Length; hostNo++) {
				strTemp = hostEntry.AddressList [hostNo].ToString ();
				// Reaching the loopback address ends the search at once, even if later entries
				// would qualify.
				if (strTemp == "127.0.0.1") {
					return "";
				}
				strTemp2 = strTemp.Replace (".", " ");
				if (CountWords (strTemp2) == 4) {
					ipNo = new string[4];
					ipNo = GetWords (strTemp2);
					// Each part must be at most 3 characters and parse as Int16. A part that fails
					// to parse moves the search on to the next address.
					if (ipNo [0].Length < 4 && ipNo [1].Length < 4 && ipNo [2].Length < 4 && ipNo [3].Length < 4) {
						try {
							if (Convert.ToInt16 (ipNo [0]) < 1000 && Convert.ToInt16 (ipNo [1]) < 1000 && Convert.ToInt16 (ipNo [2]) < 1000 && Convert.ToInt16 (ipNo [3]) < 1000) {
								strReturn = strTemp;
								return strReturn;
							}
						} catch (Exception) {
						}
					}
				}
			}
			return "";
		}
		
		/// <summary>
		/// Returns "" for null. Otherwise it replaces apostrophes with an acute accent and curly
		/// braces with parentheses, then cuts the text to maxLength characters.
		/// </summary>
		private string ProperSqlString (string text, int maxLength)
		{
			if (text == null) {
				return "";
			}
			
			text = text.Replace ("'", "´");
			
			text = text.Replace ("'", "´");
			text = text.Replace ("{", "(");
			text = text.Replace ("}", ")");
			
			if (text.Length > maxLength) {
				text = text.Substring(0, maxLength);
			}
			
			return text;
		}
		/// <summary>
		/// A limit of 999999999 characters, so in practice nothing is cut.
		/// </summary>
		private string ProperSqlString (string text)
        {
			return ProperSqlString (text, 999999999);
		}
		
		/// <summary>
		/// Pro-rates a yearly price: by months over 12 when billIntervallDays is below 1, otherwise
		/// by days over 366. The result is rounded to two decimals.
		/// </summary>
		private double CalculateAgreementPrice (double price, double amount, double discount, double billIntervall, double billIntervallDays)
        
        {
			double convert;
			// The discount is a percentage turned into a factor: 10 becomes 0.9, 0 becomes 1.
			discount = (100 - discount) / 100;
			if (billIntervallDays < 1) {
				convert = amount * billIntervall * price * discount / 12;
			} else {
				convert = amount * (billIntervallDays) * price * discount / 366;
			}
			// Example: price 1200, amount 2, discount 10 and 30 days gives 64800/366 = 177.049,
			// which becomes 17704.9, then 17705, then 177.05. Convert.ToInt64 rounds halves to
			// even.
			return Convert.ToDouble (Convert.ToInt64 (convert * 100)) / 100;
		}

		/// <summary>
		/// Adds VAT given as a percentage, unrounded. Example: 100 at 25 gives 125.
		/// </summary>
		private double CalculatePriceInclVat (double price, double vat)
		{
			return (vat + 100) * price / 100;
		}
		
		/// <summary>
		/// Removes VAT from a gross price, unrounded. Example: 125 at 25 gives 100 / 125 * 125 =
		/// 100.
		/// </summary>
		private double CalculatePriceExclVat (double priceIncl, double vat)
		{
			return 100 / (vat + 100) * priceIncl;
		}
		
		/// <summary>
		/// VAT amount rounded to two decimals. Example: 99.99 at 25 gives 24.9975, which becomes
		/// 2499.75, then 2500, then 25.00.
		/// </summary>
		private double CalculateVat (double price, double vat)
		{
			return Convert.ToDouble (Convert.ToInt64 (price * vat / 100 * 100)) / 100;
		}
		
		/// <summary>
		/// Example: price 19.99, amount 3 and discount 10 give 53.973, which becomes 5397.3, then
		/// 5397, then 53.97.
		/// </summary>
		private double CalculateServicePrice (double price, double amount, double discount)
		{
			return Convert.ToDouble (Convert.ToInt64 (price * amount * ((100 - discount) / 100) * 100)) / 100;
		}
		/// <summary>
		/// Each Increase*Array method returns a new array longer by increase, with the old values
		/// copied to the front. increase must be zero or more; a shorter array makes the copy loop
		/// run past its end. New string slots are "" rather than null.
		/// </summary>
		private string[] IncreaseStringArray (string[] oldArray, int increase)
		{
			int numberNo;
			string[] newArray;

			int oldLength = oldArray.Length;
            newArray = new string[oldLength + increase];
            for (numberNo = 0; numberNo < oldArray.Length; numberNo++) {
                newArray[numberNo] = oldArray[numberNo];
			}
            for (numberNo = oldArray.Length; numberNo < (newArray.Length); numberNo++) {
                newArray[numberNo] = "";
			}
			return newArray;
		}
		// 
		// Utökar vektorn (Int32)
		// 
		private int[] IncreaseInt32Array (int[] oldArray, int increase)
		{
			int numberNo;
			int[] newArray;

			int oldLength = oldArray.Length;
            newArray = new int[oldLength + increase];
            for (numberNo = 0; numberNo < oldArray.Length; numberNo++) {
                newArray[numberNo] = oldArray[numberNo];
			}
            for (numberNo = oldArray.Length; numberNo < (newArray.Length); numberNo++) {
                newArray[numberNo] = 0;
			}
			return newArray;
		}
		// 
		// Utökar vektorn (Int16)
		// 
		private short[] IncreaseInt16Array (short[] oldArray, int increase)
		{
            int numberNo;
            short[] newArray;

			int oldLength = oldArray.Length;
            newArray = new short[oldLength + increase];
            for (numberNo = 0; numberNo < oldArray.Length; numberNo++) {
                newArray[numberNo] = oldArray[numberNo];
			}
            for (numberNo = oldArray.Length; numberNo < (newArray.Length); numberNo++) {
                newArray[numberNo] = 0;
			}
			return newArray;
		}
		private long[] IncreaseInt64Array (long[] oldArray, int increase)
		{
            int numberNo;
            long[] newArray;

			int oldLength = oldArray.Length;
            newArray = new long[oldLength + increase];
            for (numberNo = 0; numberNo < oldArray.Length; numberNo++) {
                newArray[numberNo] = oldArray[numberNo];
			}
            for (numberNo = oldArray.Length; numberNo < (newArray.Length); numberNo++) {
                newArray[numberNo] = 0;
			}
			return newArray;
		}
		// 
		// Utökar vektorn (boolean)
		// 
		private bool[] IncreaseBooleanArray (bool[] oldArray, int increase)
		{
            int numberNo;
            bool[] newArray;

            int oldLength = oldArray.Length;
            newArray = new bool[oldLength + increase];
            for (numberNo = 0; numberNo < oldArray.Length; numberNo++) {
                newArray[numberNo] = oldArray[numberNo];
			}
            for (numberNo = oldArray.Length; numberNo < (newArray.Length); numberNo++) {
                newArray[numberNo] = false;
			}
			return newArray;
		}
		// 
		// Utökar vektorn (DateTime)
		// 
		private DateTime[] IncreaseDateArray (DateTime[] oldArray, int increase)
		{
            int numberNo;
            DateTime[] newArray;

			int oldLength = oldArray.Length;
            newArray = new DateTime[oldLength + increase];
            for (numberNo = 0; numberNo < oldArray.Length; numberNo++) {
                newArray[numberNo] = oldArray[numberNo];
			}
			// DateTime.Now is read once, so every new slot holds the same moment, not a blank
			// date.
			DateTime emptyDate = DateTime.Now;
            for (numberNo = oldArray.Length; numberNo < (newArray.Length); numberNo++) {
                newArray[numberNo] = emptyDate;
			}
			return newArray;
		}
		// 
		// Utökar vektorn (Double)
		// 
		private double[] IncreaseDoubleArray (double[] oldArray, int increase)
		{
			int numberNo;
			double[] newArray;
			int oldLength = oldArray.Length;
            newArray = new double[oldLength + increase];
            for (numberNo = 0; numberNo < oldArray.Length; numberNo++) {
                newArray[numberNo] = oldArray[numberNo];
			}
            for (numberNo = oldArray.Length; numberNo < (newArray.Length); numberNo++) {
                newArray[numberNo] = 0;
			}
			return newArray;
		}
		/// <summary>
		/// Without cancellation, the end is placed 100 agreement lengths ahead. After cancellation,
		/// the end becomes the first whole agreement period ending on or after cancelDate plus
		/// cancelTime months.
		/// </summary>
		private DateTime GetLastOrderAgreementEndDate (DateTime agreementStart, int length, [MarshalAs (UnmanagedType.U1)] bool canceled, DateTime cancelDate, int cancelTime)
		{
            DateTime newDate;
			if (!canceled) {
				return agreementStart.AddMonths  (length * 100);
			}
			newDate = agreementStart.AddMonths (length);
			DateTime testDate = cancelDate.AddMonths  (cancelTime);
			// Example: length 12, with cancelDate plus cancelTime 23 months after the start. The
			// first end at 12 is too early, so it moves to 24 and stays there. At most 1000
			// periods are covered.
			for (short lenNo = 0; lenNo < 999; lenNo++) {
				if (testDate > newDate) {
					newDate = agreementStart.AddMonths  (length * (lenNo + 2));
				}
			}
			return newDate;
		}
		// 
		// Meddelande att användaren ej har tillåtelse att göra önskad åtgärd
		// 
		private void NoUserAccessMessage ()
		{
			string strMessage;
			// A language code with no match, including any not listed, falls through to the last
			// text.
			if (selectedLanguage == "en") {
				strMessage = "The user has no permission.";
			} else if (selectedLanguage == "no") {
				strMessage = "Brukeren mangler tillatelse.";
			} else if (selectedLanguage == "de") {
				strMessage = "Brugeren mangler tilladelse.";
			} else if (selectedLanguage == "fi") {
				strMessage = "Käyttäjälle puuttuu lupa.";
			} else {
				strMessage = "Användaren saknar behörighet.";
			}
			
			MessageBox.Show (strMessage, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}
		
		// 
		// Byt "." mot " " och ta bort det som finns efter "@"
		// 
		private string GetStringFromInternetAddress (string address)
		{
			string _string;
			string[] arrStringParts;
			short charNo;
			string addressTemp = address;
			
			// Text without a dot is returned as is, so plain names are not split.
			if (!address.Contains (".")) {
				return address;
			}
			
			address = address.Replace (".", " ");
			
			// Everything from the first '@' onward is dropped, leaving the local part of an e-mail
			// address.
			if (address.Length > 0) {
				for (charNo = 0; charNo < address.Length; charNo++) {
					if (address.Substring (charNo, 1) == "@") {
						address = address.Substring (0, charNo);
						break;
					}
				}
			}
			
			// When nothing usable remains, the original input is returned rather than an empty
			// string.
			if (string.IsNullOrEmpty (address.Trim ())) {
				return addressTemp;
			} else {
				arrStringParts = GetWords (address, " ");
				_string = "";
				for (charNo = 0; charNo < arrStringParts.Length; charNo++) {
					if (arrStringParts[charNo].Length > 4 && !arrStringParts [charNo].Contains (":") && !arrStringParts [charNo].Contains ("/") && !arrStringParts [charNo].Contains (",")) {
						if (_string != "") {
							_string += " ";
						}
						_string += arrStringParts [charNo];
					}
				}
				if (_string == "") {
					return addressTemp;
				} else {
					return _string;
				}
			}
		}
		
		// 
		// Felmeddelandet sparas i logfilen
		// 
		[return: MarshalAs (UnmanagedType.U1)]
		private bool SaveErrorLogEntry (DateTime dateTime, string internalError, string exceptionError)
        
        {
			// Appends the date text and two messages to ErrorLog.bin. It retries up to
			// maxSaveAttempts times, waiting timeBetweenSaveLoad between tries. It returns true on
			// the first success and false when all tries fail.
			FileStream file = null;
			BinaryWriter w;
			int tries = 0;

			while (tries < maxSaveAttempts) {
				try {
					file = new FileStream (binDirectory + "ErrorLog.bin", FileMode.Append);
					w = new BinaryWriter (file);
					// BinaryWriter writes each string with a length prefix, so a reader must use
					// three ReadString calls per entry. The date uses the current culture's
					// format.
					w.Write (dateTime.ToString ());
					w.Write (internalError);
					w.Write (exceptionError);
					file.Close ();
					
					return true;
				} catch {
					// file is still null if the FileStream constructor failed; the resulting
					// exception is swallowed here.
					try {
						file.Close ();
					} catch {
					}
					Thread.Sleep (timeBetweenSaveLoad);
				}
				tries += 1;
			}
			
			try {
				file.Close ();
			} catch {
			}
			
			return false;
		}
		// 
		// Markören visas med timglas som symbol
		// 
		public void ProcessStart ()
		{
			// Meant to be paired with ProcessStop; the wait cursor stays until that is called.
			this.Cursor = Cursors.WaitCursor;
		}
		// 
		// Markören visas med normala pilen som symbol
		// 
		public void ProcessStop ()
		{
			this.Cursor = Cursors.Default;
		}
		
		// 
		// Avrundningsvärdet i summan mot ev enöre i öret?
		// 
		private double GetRoundOffValue (string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
		{
			bool YES = true;
            double dblProgram;
			// Formatting 1.2 shows the current culture's decimal separator, so the price strings
			// can be parsed back in this culture.
			string tempNumber = Convert.ToString (1.2);
			string strDot = "";
			if (tempNumber.Contains (",") == YES) {
				strDot = ",";
			}
			if (tempNumber.Contains (".") == YES) {
				strDot = ".";
			}

			// Each amount is rounded through ConvertToPrice, and both separators are then
			// normalised to the culture's one. The result is the gross price minus VAT minus the
			// net price: the rounding difference.
			dblVat = Convert.ToDouble (ConvertToPrice (currency, dblVat.ToString (), false, false).Replace (",", strDot).Replace (".", strDot));
			dblPriceExcl = Convert.ToDouble (ConvertToPrice (currency, dblPriceExcl.ToString (), false, false).Replace (",", strDot).Replace (".", strDot));
            dblProgram = Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", strDot).Replace(".", strDot)) - dblVat - dblPriceExcl;
			// A nonzero difference is moved 0.00001 further from zero, for example 0.0049999
			// becomes 0.0050099, while exactly 0 is left as is.
			if (dblProgram > 0) {
				dblProgram = dblProgram + 0.00001;
			} else if (dblProgram < 0) {
                dblProgram = dblProgram - 0.00001;
			}
			return dblProgram;
		}
		// 
		// Inget felaktigt internetstecken?
		// 
		[return: MarshalAs (UnmanagedType.U1)]
		private bool CheckValidInternetCharacters (string @string, [MarshalAs (UnmanagedType.U1)] bool email)
		{
			bool YES = true;
            byte charNo;

			// Encoding.ASCII turns every non-ASCII character into '?', code 63, which is allowed
			// below, so accented letters pass.
			byte[] stringArray = Encoding.ASCII.GetBytes (@string);
			int x = 0;
			int maxValue = stringArray.Length;
			if (maxValue > 0) {
				do {
					charNo = stringArray [x];
					// Dot, letters and digits pass. '!', codes 35 to 39, '*', '+', '-', '/', '=',
					// '?', codes 94 to 96 and 123 to 126 also pass. '@' passes only when email is
					// true, and any other character returns false.
					if (charNo != 46) {
						if (charNo <= 64 || charNo >= 91) {
							if (charNo <= 96 || charNo >= 123) {
								if (charNo <= 47 || charNo >= 58) {
									if (charNo == 33) {
									} else if (charNo > 34 && charNo < 40) {
									} else {
										switch (charNo) {
											case 42:
											case 43:
											case 45:
											case 47:
											case 61:
											case 63:
												break;
											default:
												if (charNo == 64) {
													if (email != YES) {
														return false;
													}
												} else if (charNo > 93 && charNo < 97) {
												} else if (charNo > 122 && charNo < 127) {
												} else {
													switch (charNo) {
														case 140:
														case 142:
														case 156:
														case 158:
														case 159:
															break;
														default:
															if (charNo < 192) {
																return false;
															}
															break;
													}
												}
												break;
										}
									}
								}
							}
						}
					}
					x++;
					// An empty string skips the loop and also returns true.
					if (x >= maxValue) {
						return YES;
					}
				} while (true);
			}
			return YES;
		}
		/// <summary>
		/// Defaults to e-mail rules, so '@' is allowed.
		/// </summary>
		[return: MarshalAs (UnmanagedType.U1)]
		private bool CheckValidInternetCharacters (string @string)
		{
			return CheckValidInternetCharacters (@string, true);
		}
		/// <summary>
		/// Sets the step to about a tenth of the current value's magnitude. Example: value 150
		/// gives step 10, and 5000 gives 1000. At 200000 or more the increment is left unchanged.
		/// </summary>
		private void NumericUpDownSetIncrement (NumericUpDown numericUpDown)
        
        {
			int increaseIncrementValue1 = 20;
			int newIncrement1 = 1;
			int increaseIncrementValue2 = 200;
			int newIncrement2 = 10;
			int increaseIncrementValue3 = 2000;
			int newIncrement3 = 100;
			int increaseIncrementValue4 = 20000;
			int newIncrement4 = 1000;
			int increaseIncrementValue5 = 200000;
			int newIncrement5 = 10000;
			if (numericUpDown.Value < increaseIncrementValue1) {
				numericUpDown.Increment = newIncrement1;
			} else if (numericUpDown.Value < increaseIncrementValue2) {
				numericUpDown.Increment = newIncrement2;
			} else if (numericUpDown.Value < increaseIncrementValue3) {
				numericUpDown.Increment = newIncrement3;
			} else if (numericUpDown.Value < increaseIncrementValue4) {
				numericUpDown.Increment = newIncrement4;
			} else if (numericUpDown.Value < increaseIncrementValue5) {
				numericUpDown.Increment = newIncrement5;
			}
		}
		/// <summary>
		/// Shows the label in the colour that marks changed data.
		/// </summary>
		private void ValidateLabelChange (Label label)
		{
			label.ForeColor = colorChangedText;
		}
		/// <summary>
		/// Only the calendar drop-down colours change, not the text in the closed control.
		/// </summary>
		private void ValidateDateTimePickerChange (DateTimePicker dateTimePicker)
        
        {
			dateTimePicker.CalendarTitleForeColor = colorChangedText;
			dateTimePicker.CalendarForeColor = colorChangedText;
		}

		/// <summary>
		/// Trims and strips leading zeros. Example: "0012" gives "12", and "000" or "0" gives "".
		/// </summary>
		private string RemoveInitialZeros (string @string)
        {
			int charNo;
			@string = @string.Trim ();
			charNo = 0;
			int length = @string.Length;
			if (length > 0) {
				charNo = 0;
				// The counter caps the loop at the trimmed length, and the loop also stops once
				// the string is empty.
				while (@string.Length > 0 && @string.Substring (0, 1) == "0") {
					@string = @string.Substring (1, @string.Length - 1);
					charNo++;
					if (charNo >= length) {
						break ;
					}
				}
			}
			return @string;

		}
	}
}
