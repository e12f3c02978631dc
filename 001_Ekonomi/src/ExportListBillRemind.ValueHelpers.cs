/*
 * Helpers for a Windows Forms form: window placement and minimum-size scaling, digit and number
 * filtering of typed text, check digits, price and VAT arithmetic, array growing, agreement end
 * dates, localized messages, an appended binary error log and a few system queries. Most methods
 * are independent and pure. The rest read form fields such as selectedLanguage, autoScaleRatioX/Y,
 * colorChangedText, binDirectory, maxSaveAttempts and timeBetweenSaveLoad. Several also call
 * members defined elsewhere in the class, such as OnlyKeepNumbersInString, GetWords, CountWords
 * and ConvertToPrice. GetInformationIpAddress reports host-name failures through
 * SaveErrorLogEntry.
 */
using System;
using System.IO;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using BarcodeLib;
using System.IO.Compression;
using System.Windows.Forms.DataVisualization.Charting;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using ZXing;
using ZXing.QrCode;
using System.Web.UI.DataVisualization.Charting;
using System.Net;
using System.Web;

namespace Ekonomi
{
	public partial class ExportListBillRemind : System.Windows.Forms.Form
	{
		/// <summary>
		/// Keeps a form reachable on the desktop, then may enlarge its MinimumSize for
		/// auto-scaling. Placement is checked first, then the edges, then the size, then scaling.
		/// Answering No to the restore prompt returns before any of the later steps run.
		/// </summary>
		private void CheckFormValues(System.Windows.Forms.Form form, double ratioX, double ratioY)
		{
			// maxHeight is the primary screen's working-area height, or 700 when no screen reports
			// Primary. maxWidth adds up the working-area widths of all screens, as if they sat
			// side by side.
			bool getFirst = true;
			int maxWidth = 0;
			int maxHeight = 700;
			Screen[] screens = Screen.AllScreens;
			for (int i = 0; i < screens.Length; i ++)
			{
				Screen screen = screens[i];
				if (screen.Primary == getFirst)
				{
					maxHeight = screen.WorkingArea.Height;
				}
				maxWidth += screen.WorkingArea.Width;
			}
			
			// A top-left corner beyond the total width or the primary height, minus a 3-pixel
			// margin, counts as off the desktop.
			if (maxWidth < form.Location.X + 3 || maxHeight < form.Location.Y + 3)
			{
				string strMessage;
				if (this.selectedLanguage == "en")
				{
					strMessage = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
				}
				else if (this.selectedLanguage == "no")
				{
					strMessage = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
				}
				else if (this.selectedLanguage == "de")
				{
					strMessage = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
				}
				else if (this.selectedLanguage == "fi")
				{
					strMessage = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
				}
				else
				{
					strMessage = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
				}
				if (System.Windows.Forms.MessageBox.Show(this, strMessage, GetMessageTitle(strMessage), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
				{
					form.Location = new System.Drawing.Point(3, 3);
				}
				else
				{
					return;
				}
			}
			
			int minWidth;
			// The right and bottom edges are pulled back inside the area, but never to less than 3
			// pixels from the left or top. For example, with maxWidth 1920, a width of 800 and X =
			// 1500, X becomes 1120.
			if (form.Location.X + form.Width > maxWidth)
			{
				minWidth = maxWidth - form.Width;
				if (minWidth < 3)
				{
					minWidth = 3;
				}
				form.Location = new System.Drawing.Point(minWidth, form.Location.Y);
			}
			
			int minHeight;
			if (form.Location.Y + form.Height > maxHeight)
			{
				minHeight = maxHeight - form.Height;
				if (minHeight < 3)
				{
					minHeight = 3;
				}
				form.Location = new System.Drawing.Point(form.Location.X, minHeight);
			}
			
			// Coordinates left of or above all screens are pulled back to the 3-pixel margin;
			// those of a screen left of the primary are kept.
			if (form.Location.X < SystemInformation.VirtualScreen.Left)
			{
				form.Location = new System.Drawing.Point(3, form.Location.Y);
			}
			if (form.Location.Y < SystemInformation.VirtualScreen.Top)
			{
				form.Location = new System.Drawing.Point(form.Location.X, 3);
			}
			// A form larger than the area shrinks to the area less 6 pixels, yet never below its
			// MinimumSize.
			if (form.Width > maxWidth)
			{
				minWidth = maxWidth - 6;
				if (minWidth < form.MinimumSize.Width)
				{
					minWidth = form.MinimumSize.Width;
				}
				form.Size = new System.Drawing.Size(new System.Drawing.Point(minWidth, form.Height));
			}
			if (form.Height > maxHeight)
			{
				minHeight = maxHeight - 6;
				if (minHeight < form.MinimumSize.Height)
				{
					minHeight = form.MinimumSize.Height;
				}
				form.Size = new System.Drawing.Size(new System.Drawing.Point(form.Width, minHeight));
			}
			
			// Scaling runs only when an auto-scale ratio exceeds 1 and the form can be resized in
			// at least one direction. A fixed-size dimension keeps its current minimum.
			if (this.autoScaleRatioX > 1 || this.autoScaleRatioY > 1)
			{
				if (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height)
				{
					// ratioX and ratioY pass on only part of the extra scale. For example,
					// autoScaleRatioX 1.5 with ratioX 0.25 gives 1.125, so a minimum width of 800
					// becomes 900.
					double doubleSizeX = (this.autoScaleRatioX - 1) * ratioX + 1;
					double doubleSizeY = (this.autoScaleRatioY - 1) * ratioY + 1;
					
					int iSizeX = form.MinimumSize.Width;
					int iSizeY = form.MinimumSize.Height;
					
					if (form.MinimumSize.Width != form.MaximumSize.Width)
					{
						iSizeX = System.Convert.ToInt32(System.Convert.ToDouble(form.MinimumSize.Width) * doubleSizeX);
						// The enlarged minimum is capped at MaximumSize only when a maximum is
						// set, that is, when it is greater than 0.
						if (iSizeX > form.MaximumSize.Width)
						{
							if (form.MaximumSize.Width > 0)
							{
								iSizeX = form.MaximumSize.Width;
							}
						}
					}
					if (form.MinimumSize.Height != form.MaximumSize.Height)
					{
						iSizeY = System.Convert.ToInt32(System.Convert.ToDouble(form.MinimumSize.Height) * doubleSizeY);
						if (iSizeY > form.MaximumSize.Height)
						{
							if (form.MaximumSize.Height > 0)
							{
								iSizeY = form.MaximumSize.Height;
							}
						}
					}
					form.MinimumSize = new System.Drawing.Size(iSizeX, iSizeY);
				}
			}
		}
		
		/// <summary>
		/// Passes a quarter of the extra horizontal scale and half of the extra vertical scale on
		/// to MinimumSize.
		/// </summary>
		private void CheckFormValues(System.Windows.Forms.Form form)
		{
			CheckFormValues(form, 0.25, 0.5);
		}
		
		/// <summary>
		/// Computes a modulus-11 check digit. Both inputs first go through OnlyKeepNumbersInString,
		/// and an empty number gives "". A remainder of 0 gives "0", a remainder of 1 gives charX,
		/// and any other remainder r gives 11 - r.
		/// </summary>
		private string GetMod11(string number, string multipliers, string charX)
		{
			int divisors;
			int rest;
			double endResult;
			
			multipliers = OnlyKeepNumbersInString(multipliers);
			number = OnlyKeepNumbersInString(number);
			if (string.IsNullOrEmpty(number))
			{
				return "";
			}
			if (multipliers.Length > 0)
			{
				// The multiplier string is doubled until it is at least as long as the number, so
				// every digit gets a weight. For example, "21" becomes "2121" for a four-digit
				// number.
				for (int i = 0; multipliers.Length < number.Length; i ++)
				{
					multipliers = multipliers + multipliers;
				}
			}
			
			int[] numb = new int[number.Length];
			for (int i = 0; i < numb.Length; i ++)
			{
				numb[i] = 0;
			}
			// numb holds the digits in reverse, so index 0 is the rightmost digit, and weights are
			// applied from the right.
			for (int i = 0; i < number.Length; i ++)
			{
				numb[i] = System.Convert.ToInt32(number.Substring(number.Length - i - 1, 1));
			}
			
			Int16 cnt = 2;
			divisors = 0;
			// With no multipliers, the weights run 2, 3, 4, 5, 6, 7 from the right and then start
			// again at 2.
			if (multipliers == "")
			{
				for (int i = 0; i < numb.Length; i ++)
				{
					divisors = numb[i] * cnt + divisors;
					cnt ++;
					if (cnt > 7)
					{
						cnt = 2;
					}
				}
			}
			else
			{
				for (int i = 0; i < numb.Length; i ++)
				{
					divisors = System.Convert.ToInt32(multipliers.Substring(i, 1)) * numb[i] + divisors;
				}
			}
			
			// The remainder comes from the fractional part of sum / 11. The 0.001 tolerance
			// absorbs floating error when the division is exact.
			double temp = System.Convert.ToDouble(divisors) / 11;
			rest = divisors / 11;
			endResult = temp - rest;
			if (endResult < 0.001 && endResult > -0.001)
			{
				return "0";
			}
			
			// For example, "123" gives weights 2, 3, 4 on the digits 3, 2, 1, so the sum is 16.
			// Then 16 / 11 leaves 5/11, 11 - 5 = 6, and the result is "6".
			endResult = 11 - endResult * 11;
			if (System.Convert.ToInt16(endResult) == 10)
			{
				return charX;
			}
			
			return System.Convert.ToInt16(endResult).ToString();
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
        /// A max of 0 means no clamping, so this overload and the one-argument overload only filter
        /// characters.
        /// </summary>
        private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)]bool allowNegative)
		{
			return GetIntFromString(@string, allowNegative, 0);
		}
		
		private string GetIntFromString(string @string)
		{
			return GetIntFromString(@string, false, 0);
		}
		
		/// <summary>
		/// Keeps only the digits of the text. A minus sign is kept only as the very first character
		/// and only when allowNegative is set or min is negative. Clamping to [min, max] happens
		/// only when max &gt; 0 or min &lt; 0. Then text that does not parse, including empty text
		/// or values beyond Int64, counts as 0 before clamping. For example, "12a3" gives "123",
		/// and with max 100 it gives "100".
		/// </summary>
		private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)]bool allowNegative, long max, long min)
		{
			string strReturnString = "";
			string chars;
			Int16 i;
			
			@string = @string.Trim();
			strReturnString = "";
			
			bool getNegatives;
			if (min < 0L || allowNegative)
			{
				getNegatives = true;
			}
			else
			{
				getNegatives = false;
			}
			for (i = 0; i < @string.Length; i ++)
			{
				chars = @string.Substring(i, 1);
				if (chars == "0" || chars == "1" || chars == "2" || chars == "3" || chars == "4" || chars == "5" || chars == "6" || chars == "7" || chars == "8" || chars == "9" || (chars == "-" && getNegatives == true && i == 0))
				{
					strReturnString = strReturnString + chars;
				}
			}
			
			if (max > 0L || min < 0L)
			{
				long longValue = 0;
				try
				{
					longValue = System.Convert.ToInt64(strReturnString);
				}
				catch (Exception invalid)
				{
				}
				// The upper bound is checked first, so with max 0 and min -5 the input "7" becomes
				// "0", while "-9" becomes "-5".
				if (longValue > max)
				{
					longValue = max;
				}
				else if (longValue < min)
				{
					longValue = min;
				}
				strReturnString = longValue.ToString();
			}
			
			return strReturnString;
		}
		
		/// <summary>
		/// With allowNegative the range is symmetric, from -max to max. Without it the range is 0
		/// to max. A max of 0 with allowNegative still gives min 0, so nothing is clamped.
		/// </summary>
		private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)]bool allowNegative, long max)
		{
			if (allowNegative == true)
			{
				return GetIntFromString(@string, true, max, -max);
			}
			else
			{
				return GetIntFromString(@string, allowNegative, max, 0L);
			}
		}
		
		/// <summary>
		/// These short overloads pass max 0, so the filtered text comes back unparsed, with
		/// whichever separator was typed.
		/// </summary>
		private string GetDoubleFromString(string @string, [MarshalAs(UnmanagedType.U1)]bool allowNegative)
		{
			return GetDoubleFromString(@string, allowNegative, 0);
		}
		
		private string GetDoubleFromString(string @string)
		{
			return GetDoubleFromString(@string, false);
		}
		
		/// <summary>
		/// Keeps the digits, a leading minus when allowNegative is set, and only the first ',' or
		/// '.' found. For example, "1.234,5" gives "1.2345". A nonzero max also parses, clamps and
		/// reformats the value.
		/// </summary>
		private string GetDoubleFromString(string @string, [MarshalAs(UnmanagedType.U1)]bool allowNegative, double max)
		{
			@string = @string.Trim();
			string chars;
			string strReturnString = "";
			double doubleValue, tempVal;
			Int16 i;
			string strTemp;
			bool decimalPointIncluded = false;
			
			for (i = 0; i < @string.Length; i ++)
			{
				chars = @string.Substring(i, 1);
				if (chars == "0" || chars == "1" || chars == "2" || chars == "3" || chars == "4" || chars == "5" || chars == "6" || chars == "7" || chars == "8" || chars == "9" || (chars == "-" && allowNegative == true && i == 0))
				{
					strReturnString = strReturnString + chars;
				}
				else if (((chars == "," || chars == ".") && decimalPointIncluded == false))
				{
					strReturnString = strReturnString + chars;
					decimalPointIncluded = true;
				}
			}
			
			// The current culture's decimal separator is found by formatting 12.34, and the kept
			// separator is swapped to match before parsing. With a comma culture and max 1000,
			// "1.2345" parses as 1.2345 and comes back as "1,2345".
			if (max != 0)
			{
				double maxTemp = 12.34;
				strTemp = System.Convert.ToString(maxTemp);
				if (strTemp.Contains(","))
				{
					strReturnString = strReturnString.Replace(".", ",");
				}
				else if (strTemp.Contains("."))
				{
					strReturnString = strReturnString.Replace(",", ".");
				}
				
				doubleValue = 0;
				try
				{
					doubleValue = System.Convert.ToDouble(strReturnString);
				}
				catch (Exception invalid)
				{
				}
				// The value is clamped to max, then either to -max or, without allowNegative, to
				// at least 0. Text that does not parse counts as 0.
				if (doubleValue > max)
				{
					doubleValue = max;
				}
				if (allowNegative == true)
				{
					tempVal = -max;
					if (doubleValue < tempVal)
					{
						doubleValue = tempVal;
					}
				}
				else if (allowNegative == false && doubleValue < 0)
				{
					doubleValue = 0;
				}
				tempVal = doubleValue;
				strReturnString = tempVal.ToString();
			}
			
			return strReturnString;
		}
		
		/// <summary>
		/// For strings of fewer than 12 characters, returns true only when the string parses as an
		/// Int64 greater than 0, so "0" and negative numbers give false. Longer strings are checked
		/// in 10-character pieces, and there any Int64-parsable pieces pass, zeros included.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool CheckIntString(string @string)
		{
			byte returnVal;
			
			if (@string.Length < 12)
			{
				try
				{
					if (System.Convert.ToInt64(@string) > 0)
					{
						returnVal = (byte)1;
					}
					else
					{
						returnVal = (byte)0;
					}
				}
				catch (Exception invalid)
				{
					return false;
				}
			}
			else
			{
				// The string is padded with zeros so the last piece always has 10 characters. For
				// example, a 15-character string is checked as characters 0–9, then its last 5
				// characters followed by 5 zeros.
				Int16 numbers = (Int16) (@string.Length / 10 + 1);
				@string = @string + "000000000000000000000";
				for (Int16 i = 0; i < numbers; i ++)
				{
					string strNext = @string.Substring(i * 10, 10);
					try
					{
						System.Convert.ToInt64(strNext);
					}
					catch (Exception invalid)
					{
						return false;
					}
				}
				return true;
			}
			return (returnVal != 0);
		}
		
		/// <summary>
		/// Removes selected items from last to first so that removals do not shift indexes still to
		/// be visited. max ends as the lowest removed index, or as the last index when nothing was
		/// selected.
		/// </summary>
		private void RemoveSelectedItems(System.Windows.Forms.ListView listView)
		{
			int max = listView.Items.Count - 1;
			for (int i = listView.Items.Count - 1; i > -1; i --)
			{
				if (listView.Items[i].Selected == true)
				{
					if (i < max)
					{
						max = i;
					}
					listView.Items.RemoveAt(i);
				}
			}
			// Selects the item that now sits where the first removed one was, or the new last item
			// when fewer remain. For example, removing items 1 and 3 of five selects the item that
			// was at index 2.
			if (listView.Items.Count >= 1)
			{
				if (listView.Items.Count - 1 < max)
				{
					listView.Items[listView.Items.Count - 1].Selected = true;
				}
				else
				{
					listView.Items[max].Selected = true;
				}
				listView.Select();
			}
		}
		
		private string GetInformationOsVersion()
		{
			string strReturnString;
			PlatformID PlatformId;
			
			System.OperatingSystem OperativeSystem = System.Environment.OSVersion;
			PlatformId = OperativeSystem.Platform;
			if (PlatformId == System.PlatformID.Win32NT)
			{
				strReturnString = "Win32NT";
			}
			else if (PlatformId == System.PlatformID.Win32S)
			{
				strReturnString = "Win32S";
			}
			else if (PlatformId == System.PlatformID.Win32Windows)
			{
				strReturnString = "Win32Windows";
			}
			else
			{
				// Any platform value other than the three checked above is reported as "WinCE".
				strReturnString = "WinCE";
			}
			
			Version version = OperativeSystem.Version;
			if (version != null)
			{
				Int16 iBuild = (Int16)version.Build;
				Int16 iMajor = (Int16)version.Major;
				Int16 iMinor = (Int16)version.Minor;
				int iRevision = version.Revision;
				// The numbers are written as major.minor.revision.build, with revision before
				// build. A name is added only for the major/minor/build combinations tested below,
				// and others get no suffix.
				strReturnString = strReturnString + " " + iMajor + "." + iMinor + "." + iRevision + "." + iBuild;
				if (iMajor == 4)
				{
					if (iMinor == 1)
					{
						strReturnString = strReturnString + " (WinNT)";
					}
					else if (iMinor == 10)
					{
						strReturnString = strReturnString + " (Windows 98)";
					}
					else if (iMinor == 90)
					{
						strReturnString = strReturnString + " (Windows Me)";
					}
				}
				else if (iMajor == 5)
				{
					if (iMinor == 0)
					{
						strReturnString = strReturnString + " (Windows 2000)";
					}
					else if (iMinor == 1)
					{
						if (iBuild == 2600)
						{
							strReturnString = strReturnString + " (Windows XP)";
						}
					}
					else if (iMinor == 2)
					{
						if (iBuild == 3790)
						{
							strReturnString = strReturnString + " (Windows XP 64-bit)";
						}
					}
				}
				else if (iMajor == 6)
				{
					if (iMinor == 0)
					{
						if (iBuild == 6000)
						{
							strReturnString = strReturnString + " (Vista / Win2008Server)";
						}
					}
					else if (iMinor == 1)
					{
						if (iBuild >= 7600)
						{
							strReturnString = strReturnString + " (Windows 7 / Win2008Server R2)";
						}
					}
					else if (iMinor == 2)
					{
						strReturnString = strReturnString + " (Windows 8 / Win2012Server)";
					}
					else if (iMinor == 3)
					{
						strReturnString = strReturnString + " (Windows 8.1 / Win2012Server R2)";
					}
				}
				else if (iMajor == 10)
				{
					strReturnString = strReturnString + " (Windows 10)";
				}
			}
			
			return strReturnString;
		}
		
		/// <summary>
		/// Returns the first of the host's addresses whose dotted form gives four parts, each of at
		/// most three characters and below 1000. Returns "" when the host name cannot be read,
		/// which is also logged, or when nothing matches.
		/// </summary>
		private string GetInformationIpAddress()
		{
			string strReturnString = "";
			try
			{
				strReturnString = System.Net.Dns.GetHostName();
			}
			catch (Exception invalid)
			{
				System.DateTime now = System.DateTime.Now;
				SaveErrorLogEntry(now, "Exception on System::Net::Dns::GetHostName()", invalid.Message);
				return "";
			}
			
			// GetHostEntry is outside the try block, so any exception it throws goes to the
			// caller.
			IPHostEntry localIpAddresses = System.Net.Dns.GetHostEntry(strReturnString);
			Int16 i;
			string result, temp;
			
			for (i = 0; i < localIpAddresses.AddressList.Length; i ++)
			{
				result = localIpAddresses.AddressList[i].ToString();
				// Reaching the loopback text ends the search with "", even if a later address
				// would have matched.
				if (result == "127.0.0.1")
				{
					return "";
				}
				
				temp = result.Replace(".", " ");
				if (CountWords(temp) == 4)
				{
					string[] temps = GetWords(temp);
					if (temps[0].Length < 4 && temps[1].Length < 4 && temps[2].Length < 4 && temps[3].Length < 4)
					{
						try
						{
							if (System.Convert.ToInt16(temps[0]) < 1000 && System.Convert.ToInt16(temps[1]) < 1000 && System.Convert.ToInt16(temps[2]) < 1000 && System.Convert.ToInt16(temps[3]) < 1000)
							{
								return result;
							}
						}
						catch (Exception invalid)
						{
						}
					}
				}
			}
			
			return "";
		}
		
		/// <summary>
		/// Returns "" for null. Otherwise quote characters become an accent, braces become
		/// parentheses, and the text is cut to maxLength characters. A negative maxLength makes
		/// Substring throw.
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
			while (text.Length > maxLength)
			{
				text = text.Substring(0, maxLength);
			}
			
			return text;
		}
		
		/// <summary>
		/// The very large limit leaves any realistic text uncut.
		/// </summary>
		private string ProperSqlString(string text)
		{
			return ProperSqlString(text, 999999999);
		}
		
		/// <summary>
		/// Turns the discount percent into a factor, so 10 becomes 0.9. With no day count the price
		/// is spread over 12 months; otherwise it is spread over 366 days. The result is rounded to
		/// two decimals.
		/// </summary>
		private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
		{
			double doubleValue;
			
			discount = (100 - discount) / 100;
			// For example, price 1200, amount 2, discount 10 and an interval of 3 give
			// 2*3*1200*0.9/12 = 540. With 30 days instead, 64800/366 is about 177.049, which gives
			// 177.05.
			if (billIntervallDays < 1)
			{
				doubleValue = amount * billIntervall * price * discount / 12;
			}
			else
			{
				doubleValue = amount * billIntervallDays * price * discount / 366;
			}
			
			// Convert.ToInt64 rounds the scaled value to the nearest integer, with halves going to
			// the even neighbour, before dividing back by 100.
			return ((System.Convert.ToDouble(System.Convert.ToInt64(doubleValue * 100))) / 100);
		}
		
		/// <summary>
		/// Not rounded. For example, 100 at 25 % VAT gives 125.
		/// </summary>
		private double CalculatePriceInclVat(double price, double vat)
		{
			return ((vat + 100) * price / 100);
		}
		
		/// <summary>
		/// The inverse of CalculatePriceInclVat and likewise unrounded: 125 at 25 % gives 100.
		/// </summary>
		private double CalculatePriceExclVat(double priceIncl, double vat)
		{
			return (100 / (vat + 100) * priceIncl);
		}
		
		/// <summary>
		/// Rounded to whole cents. For example, 99.99 at 25 % is 24.9975, which gives 25.
		/// </summary>
		private double CalculateVat(double price, double vat)
		{
			return (System.Convert.ToDouble(System.Convert.ToInt64(price * vat / 100 * 100)) / 100);
		}
		
		/// <summary>
		/// The net line amount after a percent discount, rounded to two decimals: 10 × 3 with 10 %
		/// off gives 27.
		/// </summary>
		private double CalculateServicePrice(double price, double amount, double discount)
		{
			return (System.Convert.ToDouble(System.Convert.ToInt64(price * amount * ((100 - discount) / 100) * 100)) / 100);
		}
		
		/// <summary>
		/// The Increase*Array methods return a new array, old values first, with new slots set to a
		/// default value. increase must not be negative enough to make the new array shorter, or
		/// the copy loop indexes past its end.
		/// </summary>
		private string[] IncreaseStringArray(string[] oldArray, int increase)
		{
			int oldLength = oldArray.Length;
			string[] newArray = new string[oldLength + increase];
			for (int i = 0; i < oldArray.Length; i ++)
			{
				newArray[i] = oldArray[i];
			}
			for (int i = oldArray.Length; i < newArray.Length; i ++)
			{
				newArray[i] = "";
			}
			return newArray;
		}
		
		private int[] IncreaseInt32Array(int[] oldArray, int increase)
		{
			int oldLength = oldArray.Length;
			int[] newArray = new int[oldLength + increase];
			for (int i = 0; i < oldArray.Length; i ++)
			{
				newArray[i] = oldArray[i];
			}
			for (int i = oldArray.Length; i < newArray.Length; i ++)
			{
				newArray[i] = 0;
			}
			return newArray;
		}
		
		private Int16[] IncreaseInt16Array(Int16[] oldArray, int increase)
		{
			int oldLength = oldArray.Length;
			Int16[] newArray = new Int16[oldLength + increase];
			for (int i = 0; i < oldArray.Length; i ++)
			{
				newArray[i] = oldArray[i];
			}
			for (int i = oldArray.Length; i < newArray.Length; i ++)
			{
				newArray[i] = 0;
			}
			return newArray;
		}
		
		private long[] IncreaseInt64Array(long[] oldArray, int increase)
		{
			int oldLength = oldArray.Length;
			long[] newArray = new long[oldLength + increase];
			for (int i = 0; i < oldArray.Length; i ++)
			{
				newArray[i] = oldArray[i];
			}
			for (int i = oldArray.Length; i < newArray.Length; i ++)
			{
				newArray[i] = 0L;
			}
			return newArray;
		}
		
		private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
		{
			int oldLength = oldArray.Length;
			bool[] newArray = new bool[oldLength + increase];
			for (int i = 0; i < oldArray.Length; i ++)
			{
				newArray[i] = oldArray[i];
			}
			for (int i = oldArray.Length; i < newArray.Length; i ++)
			{
				newArray[i] = false;
			}
			return newArray;
		}
		
		/// <summary>
		/// New slots get the current time, read once per slot, so later slots can hold a slightly
		/// later time.
		/// </summary>
		private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
		{
			int oldLength = oldArray.Length;
			DateTime[] newArray = new DateTime[oldLength + increase];
			for (int i = 0; i < oldArray.Length; i ++)
			{
				newArray[i] = oldArray[i];
			}
			for (int i = oldArray.Length; i < newArray.Length; i ++)
			{
				DateTime dateTime = DateTime.Now;
				newArray[i] = dateTime;
			}
			return newArray;
		}
		
		private double[] IncreaseDoubleArray(double[] oldArray, int increase)
		{
			int oldLength = oldArray.Length;
			double[] newArray = new double[oldLength + increase];
			for (int i = 0; i < oldArray.Length; i ++)
			{
				newArray[i] = oldArray[i];
			}
			for (int i = oldArray.Length; i < newArray.Length; i ++)
			{
				newArray[i] = 0;
			}
			return newArray;
		}
		
		/// <summary>
		/// An agreement that is not canceled gets an end date 100 periods away. For a canceled one,
		/// the end date moves forward one period at a time until it is no earlier than the cancel
		/// date plus the notice months.
		/// </summary>
		private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, [MarshalAs(UnmanagedType.U1)]bool canceled, DateTime cancelDate, int cancelTime)
		{
			if (!canceled)
			{
				return agreementStart.AddMonths(length * 100);
			}
			else
			{
				DateTime endDate = agreementStart.AddMonths(length);
				DateTime cancelAgreementDate = cancelDate.AddMonths(cancelTime);
				// For example, with length 12, a cancel date 14 months after the start and
				// cancelTime 3, the notice ends at month 17. The end date moves from month 12 to
				// 24 once and then stays. A length of 0 always returns agreementStart.
				for (Int16 i = 0; i < 999; i ++)
				{
					if (cancelAgreementDate > endDate)
					{
						endDate = agreementStart.AddMonths(length * (i + 2));
					}
				}
				return endDate;
			}
		}
		
		/// <summary>
		/// Any language code other than the four tested falls through to the last branch.
		/// </summary>
		private void NoUserAccessMessage()
		{
			string strMessage;
			if (this.selectedLanguage == "en")
			{
				strMessage = "The user has no permission.";
			}
			else if (this.selectedLanguage == "no")
			{
				strMessage = "Brukeren mangler tillatelse.";
			}
			else if (this.selectedLanguage == "de")
			{
				strMessage = "Brugeren mangler tilladelse.";
			}
			else if (this.selectedLanguage == "fi")
			{
				strMessage = "Käyttäjälle puuttuu lupa.";
			}
			else
			{
				strMessage = "Användaren saknar behörighet.";
			}
			MessageBox.Show(strMessage, this.strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}
		
		/// <summary>
		/// Builds readable text from a web or e-mail address. Dots become spaces, everything from
		/// the first "@" is dropped, and words of more than four characters are kept unless they
		/// contain ':', '/' or ','. Text without a dot, or text that leaves nothing, comes back
		/// unchanged.
		/// </summary>
		private string GetStringFromInternetAddress(string address)
		{
			string strOriginal = address;
			if (!address.Contains("."))
			{
				return address;
			}
			
			address = address.Replace(".", " ");
			for (Int16 i = 0; i < address.Length; i ++)
			{
				if (address.Substring(i, 1) == "@")
				{
					address = address.Substring(0, i);
					break;
				}
			}
			if (string.IsNullOrEmpty(address.Trim()))
			{
				return strOriginal;
			}
			
			string[] words = GetWords(address, " ");
			address = "";
			for (Int16 i = 0; i < words.Length; i ++)
			{
				string word = words[i];
				if (word.Length > 4 && !word.Contains(":") && !word.Contains("/") && !word.Contains(","))
				{
					if (address != "")
					{
						address = address + " ";
					}
					address = address + words[i];
				}
			}
			if (address == "")
			{
				return strOriginal;
			}
			
			return address;
		}
		
		/// <summary>
		/// Appends three length-prefixed strings to ErrorLog.bin: the time as text, the internal
		/// description and the exception message. binDirectory is joined to the file name as-is, so
		/// it must end with a separator. Returns false after maxSaveAttempts failures, and at once
		/// if that count is 0 or less.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
		{
			FileStream fStream = null;
			BinaryWriter binWriter;
			for (int attempts = 0; attempts < this.maxSaveAttempts; attempts ++)
			{
				try
				{
					fStream = new FileStream(this.binDirectory + "ErrorLog.bin", FileMode.Append);
					binWriter = new BinaryWriter(fStream);
					binWriter.Write(dateTime.ToString());
					binWriter.Write(internalError);
					binWriter.Write(exceptionError);
					fStream.Close();
					return true;
				}
				catch (Exception invalid)
				{
					// fStream can still be null when opening failed; the resulting exception is
					// swallowed like a failed close.
					try
					{
						fStream.Close();
					}
					catch (Exception ex)
					{
					}
					// Waits timeBetweenSaveLoad between attempts, so that a file held by another
					// writer can be released.
					Thread.Sleep(this.timeBetweenSaveLoad);
				}
			}
			
			try
			{
				fStream.Close();
			}
			catch (Exception ex)
			{
			}
			
			return false;
		}
		
		/// <summary>
		/// ProcessStart and ProcessStop only swap the form cursor, so each start needs a matching
		/// stop.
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
		/// Returns the rounding difference between the incl-VAT amount as passed through
		/// ConvertToPrice and the sum of the separately converted VAT and excl-VAT amounts. Only
		/// the incl-VAT call passes true as the third argument.
		/// </summary>
		private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
		{
			string strDecimalSeparator = "";
			string strDouble = System.Convert.ToString(1.2);
			if (strDouble.Contains(",") == true)
			{
				strDecimalSeparator = ",";
			}
			if (strDouble.Contains(".") == true)
			{
				strDecimalSeparator = ".";
			}
			dblVat = System.Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", strDecimalSeparator).Replace(".", strDecimalSeparator));
			dblPriceExcl = System.Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", strDecimalSeparator).Replace(".", strDecimalSeparator));
			double dblRoundOff = System.Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", strDecimalSeparator).Replace(".", strDecimalSeparator)) - dblVat - dblPriceExcl;
			// A nonzero difference is pushed 0.00001 away from zero. A difference of exactly 0
			// stays 0.
			if (dblRoundOff > 0)
			{
				dblRoundOff = dblRoundOff + 0.00001;
			}
			else if (dblRoundOff < 0)
			{
				dblRoundOff = dblRoundOff - 0.00001;
			}
			return dblRoundOff;
		}
		
		/// <summary>
		/// Converts the text to ASCII bytes and checks each one. Bytes in the first case list pass,
		/// and any other byte below 192 rejects the whole string. Empty text returns true.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool CheckValidInternetCharacters(string @string, [MarshalAs(UnmanagedType.U1)]bool email)
		{
			int i;
			byte[] intChars = System.Text.Encoding.ASCII.GetBytes(@string);
			int start = 0;
			int max = intChars.Length;
			for (i = start; i < max; i ++)
			{
				switch (intChars[i])
				{
					case 33:
					case 35:
					case 36:
					case 37:
					case 38:
					case 39:
					case 42:
					case 43:
					case 45:
					case 46:
					case 47:
					case 48:
					case 49:
					case 50:
					case 51:
					case 52:
					case 53:
					case 54:
					case 55:
					case 56:
					case 57:
					case 61:
					case 63:
					case 65:
					case 66:
					case 67:
					case 68:
					case 69:
					case 70:
					case 71:
					case 72:
					case 73:
					case 74:
					case 75:
					case 76:
					case 77:
					case 78:
					case 79:
					case 80:
					case 81:
					case 82:
					case 83:
					case 84:
					case 85:
					case 86:
					case 87:
					case 88:
					case 89:
					case 90:
					case 94:
					case 95:
					case 96:
					case 97:
					case 98:
					case 99:
					case 100:
					case 101:
					case 102:
					case 103:
					case 104:
					case 105:
					case 106:
					case 107:
					case 108:
					case 109:
					case 110:
					case 111:
					case 112:
					case 113:
					case 114:
					case 115:
					case 116:
					case 117:
					case 118:
					case 119:
					case 120:
					case 121:
					case 122:
					case 123:
					case 124:
					case 125:
					case 126:
					case 140:
					case 142:
					case 156:
					case 158:
					case 159:
					{
						break;
					}
					// This byte is accepted only when email is true, which is what the
					// one-argument overload passes.
					case 64:
					{
						if (email != true)
						{
							return false;
						}
						break;
					}
					default:
					{
						if (intChars[i] < 192)
						{
							return false;
						}
						break;
					}
				}
			}
			return true;
		}
		
		[return: MarshalAs(UnmanagedType.U1)]
		private bool CheckValidInternetCharacters(string @string)
		{
			return CheckValidInternetCharacters(@string, true);
		}
		
		/// <summary>
		/// Sets the up/down step from the current value: 1 below 20, 10 below 200, 100 below 2000,
		/// 1000 below 20000 and 10000 below 200000. For example, 150 steps by 10. Values of 200000
		/// or more keep whatever Increment they had.
		/// </summary>
		private void NumericUpDownSetIncrement(System.Windows.Forms.NumericUpDown numericUpDown)
		{
			int minStep1 = 20;
			int minStep2 = 200;
			int minStep3 = 2000;
			int minStep4 = 20000;
			int minStep5 = 200000;
			int step1 = 1;
			int step2 = 10;
			int step3 = 100;
			int step4 = 1000;
			int step5 = 10000;
			if (numericUpDown.Value < minStep1)
			{
				numericUpDown.Increment = step1;
			}
			else if (numericUpDown.Value < minStep2)
			{
				numericUpDown.Increment = step2;
			}
			else if (numericUpDown.Value < minStep3)
			{
				numericUpDown.Increment = step3;
			}
			else if (numericUpDown.Value < minStep4)
			{
				numericUpDown.Increment = step4;
			}
			else if (numericUpDown.Value < minStep5)
			{
				numericUpDown.Increment = step5;
			}
		}
		
		/// <summary>
		/// These two methods mark a control as edited by giving it the form's colorChangedText
		/// colour.
		/// </summary>
		private void ValidateLabelChange(Label label)
		{
			label.ForeColor = this.colorChangedText;
		}
		
		private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
		{
			dateTimePicker.CalendarTitleForeColor = this.colorChangedText;
			dateTimePicker.CalendarForeColor = this.colorChangedText;
		}
		
		/// <summary>
		/// Trims the text and strips every leading '0': "0012" gives "12" and "000" gives "". Text
		/// starting with a sign, such as "-05", is left as it is.
		/// </summary>
		private string RemoveInitialZeros(string @string)
		{
			int i;
			int max;
			
			@string = @string.Trim();
			max = @string.Length;
			for (i = 0; i < max; i ++)
			{
				if (!(@string.Length > 0 && @string.Substring(0, 1) == "0"))
				{
					break;
				}
				@string = @string.Substring(1, @string.Length - 1);
			}
			
			return @string;
		}
	}
}
