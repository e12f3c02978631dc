/*
 * Keeps a Windows Forms window inside the desktop working area and scales its minimum size, and
 * supplies the form's arithmetic and text helpers: mod-11 check digits, number extraction with
 * clamping, VAT and price sums rounded to hundredths, array growth, list-view removal, OS and IP
 * descriptions, an appending error log and input character checks. Shorter overloads fill in
 * default arguments and forward to the fullest overload. The methods share form state rather than
 * each other's results: selectedLanguage picks message text, autoScaleRatioX and autoScaleRatioY
 * drive minimum-size scaling, and binDirectory, maxSaveAttempts and timeBetweenSaveLoad control
 * the error log.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Drawing.Drawing2D;
using System.Text;
using System.Management;
using System.Net;
using BarcodeLib;
using System.IO;
using System.Net.Mail;
using ExpSess = System.Diagnostics.Process;
using System.Linq;
using System.Security.Cryptography;
using System.Net.NetworkInformation;
using System.Web.UI.DataVisualization.Charting;
using System.Windows.Forms.DataVisualization.Charting;
using Ekonomi;

namespace Ekonomi
{
	public partial class VerificationYearDate : System.Windows.Forms.Form
	{

#region "  ------  FORM POSITION AND SIZE  ------  "

		/// <summary>
		/// Treats all screens as one row by summing their working-area widths, and takes the height
		/// from the primary screen only. A form whose top-left corner lies more than 3 px past that
		/// area brings up a Yes/No question. The form is then moved back inside, shrunk if it is
		/// still larger than the area, and its MinimumSize is scaled up when the form's auto-scale
		/// ratios exceed 1.
		/// </summary>
		private void CheckFormValues(System.Windows.Forms.Form form, double ratioX, double ratioY)
		{
			// YOU CAN USE THIS WITH A PARAMETER TO HAVE FULL CONTROL OVER BOTH X AND Y.
			const bool BOOL_Primary = true;

			int pScreenWidthTotal = 0;
			// 700 stays the height only when no screen reports itself as primary.
			int pScreenHeight = 700;
			int pWA = 0;
			int pMinWidth = 0;
			int pMinHeight = 0;
			string messageOnScreen = "";
			// Example: a primary screen 1920 wide and a second screen 1280 wide give
			// pScreenWidthTotal 3200, and pScreenHeight is the primary's working-area height.
			foreach(Screen currentScreen in Screen.AllScreens)
			{
				if(currentScreen.Primary == BOOL_Primary)
				{
					pWA = currentScreen.WorkingArea.Width;
					pScreenHeight = currentScreen.WorkingArea.Height;
				}
				pScreenWidthTotal = currentScreen.WorkingArea.Width + pScreenWidthTotal;
			}
			// The +3 matches the 3 px margin that the reset position below uses, so a form parked
			// at (3, 3) never triggers the question.
			if(pScreenWidthTotal < form.Location.X + 3 || pScreenHeight < form.Location.Y + 3)
			{
				if(selectedLanguage == "en")
					messageOnScreen = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
				else if(selectedLanguage == "no")
					messageOnScreen = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
				else if(selectedLanguage == "de")
					messageOnScreen = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
				else if(selectedLanguage == "fi")
					messageOnScreen = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
				else
					messageOnScreen = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
				// Answering No leaves position and size as they are, because the return also skips
				// every clamping and scaling step below.
				if(MessageBox.Show(this, messageOnScreen, GetMessageTitle(messageOnScreen), MessageBoxButtons.YesNo,
					MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
				{
					return;
				}
				form.Location = new System.Drawing.Point(3, 3);
			}
			// The following steps run in this order. First the form is pulled back left or up so
			// it ends inside the area, then coordinates left of or above all screens are reset to
			// 3, and then the size is reduced. Each step reads the Location set by the step before
			// it.
			if(form.Location.X + form.Width > pScreenWidthTotal)
			{
				// Example: total width 3200, form width 1000, X 2500. 2500 + 1000 > 3200, so X
				// becomes 2200. A form wider than the total width gives a negative X, which is
				// raised to 3.
				pWA = pScreenWidthTotal - form.Width;
				if(pWA < 3)
					pWA = 3;
				form.Location = new System.Drawing.Point(pWA, form.Location.Y);
			}
			if(form.Location.Y + form.Height > pScreenHeight)
			{
				// pMinWidth holds the new Y here, not a width. Example: height 1040 and form
				// height 1100 give -60, which becomes 3.
				pMinWidth = pScreenHeight - form.Height;
				if(pMinWidth < 3)
					pMinWidth = 3;
				form.Location = new System.Drawing.Point(form.Location.X, pMinWidth);
			}
			// VirtualScreen.Left is negative when a monitor sits left of the primary one, so only
			// positions beyond every screen are reset.
			if(form.Location.X < SystemInformation.VirtualScreen.Left)
			{
				form.Location = new System.Drawing.Point(3, form.Location.Y);
			}
			if(form.Location.Y < SystemInformation.VirtualScreen.Top)
			{
				form.Location = new System.Drawing.Point(form.Location.X, 3);
			}

			if(form.Width > pScreenWidthTotal)
			{
				// SCREEN IS TOO NARROW SO RESIZE FORM TO FIT SCREEN.
				pWA = pScreenWidthTotal - 6;
				// The 6 px leaves a 3 px margin on each side, but the width never drops below the
				// form's MinimumSize.
				if(pWA < System.Convert.ToInt32(form.MinimumSize.Width))
				{
					pWA = System.Convert.ToInt32(form.MinimumSize.Width);
				}
				form.Size = new System.Drawing.Size(pWA, form.Height);
			}
			if(form.Height > pScreenHeight)
			{
				// SCREEN IS TOO SHORT SO RESIZE FORM TO FIT SCREEN.
				pScreenWidthTotal = pScreenHeight - 6;
				if(pScreenWidthTotal < System.Convert.ToInt32(form.MinimumSize.Height))
				{
					pScreenWidthTotal = System.Convert.ToInt32(form.MinimumSize.Height);
				}
				form.Size = new System.Drawing.Size(form.Width, pScreenWidthTotal);
			}

			// STANDARD FORM SIZE THAT IS CORRECTED WHEN THE RESOLUTION IS CHANGED.
			if(autoScaleRatioX > 1.0 || autoScaleRatioY > 1.0)
			{
				// Forms whose minimum and maximum sizes are equal in both directions have a fixed
				// size, and their minimum is left unscaled.
				if(form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height)
				{
					// The ratio parameters set how much of the extra auto-scale is applied.
					// Example: autoScaleRatioX 1.5 with ratioX 0.25 gives 1.125, and
					// autoScaleRatioY 1.5 with ratioY 0.5 gives 1.25.
					double pRatioX = (autoScaleRatioX - 1.0) * ratioX + 1.0;
					double pRatioY = (autoScaleRatioY - 1.0) * ratioY + 1.0;
					pMinWidth = form.MinimumSize.Width;
					pMinHeight = form.MinimumSize.Height;
					if(form.MinimumSize.Width != form.MaximumSize.Width)
					{
						// Example: minimum width 800 × 1.125 = 900. It is capped at
						// MaximumSize.Width unless that is 0, which in Windows Forms means no
						// maximum.
						pMinWidth = System.Convert.ToInt32(System.Convert.ToDouble(form.MinimumSize.Width) * pRatioX);
						if(pMinWidth > form.MaximumSize.Width)
						{
							if(form.MaximumSize.Width > 0)
							{
								pMinWidth = form.MaximumSize.Width;
							}
						}
					}
					if(form.MinimumSize.Height != form.MaximumSize.Height)
					{
						pMinHeight = System.Convert.ToInt32(System.Convert.ToDouble(form.MinimumSize.Height) * pRatioY);
						if(pMinHeight > form.MaximumSize.Height)
						{
							if(form.MaximumSize.Height > 0)
							{
								pMinHeight = form.MaximumSize.Height;
							}
						}
					}
					form.MinimumSize = new System.Drawing.Size(pMinWidth, pMinHeight);
				}
			}
		}

		/// <summary>
		/// Applies a quarter of the extra horizontal auto-scale and half of the vertical one to the
		/// minimum size.
		/// </summary>
		private void CheckFormValues(System.Windows.Forms.Form form)
		{
			// WE SET THIS DEFAULT VALUE.
			CheckFormValues(form, 0.25, 0.5);
		}
#endregion


#region "  ------  CALCULATIONS  ------  "

		/// <summary>
		/// Computes a mod-11 check digit from the digits of number, reading them from the right.
		/// Each digit is weighted either by the matching digit of multipliers, taken from the left,
		/// or by default weights 2 to 7 that repeat. A remainder of 0 gives "0", otherwise 11 minus
		/// the remainder, and 10 becomes charX. Example with default weights: "123" gives 3×2 + 2×3
		/// + 1×4 = 16. 16 mod 11 is 5, so the result is "6".
		/// </summary>
		private string GetMod11(string number, string multipliers, string charX)
		{
			// MULTIPLIERS MUST BE IN YOUR DESIRED ORDER. CHARX MUST BE WITHOUT QUOTES AND MAY NOT BE A DIGIT.
			multipliers = OnlyKeepNumbersInString(multipliers);
			number = OnlyKeepNumbersInString(number);
			// Input with no digits gives an empty string, not a check digit.
			if(String.IsNullOrEmpty(number))
				return "";
			if(multipliers.Length > 0)
			{
				// Doubles the multiplier string until each digit has a weight. The Length check
				// keeps this loop from running forever when multipliers has no digits, and that
				// case falls through to the default weights.
				while(multipliers.Length < number.Length)
					multipliers = multipliers + multipliers;
			}
			int[] pNumbers = new int[number.Length];
			for(int i = 0; i < pNumbers.Length; i++)
				pNumbers[i] = 0;
			for(short i = 0; i <= (short)(number.Length - 1); i++)
				pNumbers[i] = System.Convert.ToInt32(number.Substring((int)(number.Length - i - 1), 1));
			short pCount = 2;
			int pSum = 0;
			if(multipliers == "")
			{
				for(short i = 0; i <= (short)pNumbers.Length - 1; i++)
				{
					pSum = pNumbers[i] * pCount + pSum;
					pCount += 1;
					if(pCount > 7)
						pCount = 2;
				}
			}
			else
			{
				for(short i = 0; i <= (short)pNumbers.Length - 1; i++)
				{
					pSum = System.Convert.ToInt32(multipliers.Substring(i, 1)) * pNumbers[i] + pSum;
				}
			}

			// The fractional part of sum/11 times 11 recovers the remainder. ToInt16 below rounds,
			// so a floating value such as 5.9999 still gives 6.
			double pDouble = System.Convert.ToDouble(pSum) / 11;
			pDouble = pDouble - System.Convert.ToDouble(pSum / 11);
			if(System.Math.Abs(pDouble) < 0.001)
				return "0";
			// A remainder of 1 gives 10, which is returned as charX.
			pDouble = 11 - pDouble * 11;
			if(System.Convert.ToInt16(pDouble) == 10)
				return charX;

			return System.Convert.ToInt16(pDouble).ToString();
		}

		private string GetMod11(string number, string multipliers)
		{
			return GetMod11(number, multipliers, "X");
		}

		private string GetMod11(string number)
		{
			return GetMod11(number, "");
		}

		private string GetIntFromString(string @string, bool allowNegative)
		{
			// A max of 0 means no clamping, so these overloads return only the filtered digits
			// (plus an optional leading minus), possibly empty.
			return GetIntFromString(@string, allowNegative, 0);
		}

		private string GetIntFromString(string @string)
		{
			return GetIntFromString(@string, false);
		}

		/// <summary>
		/// Keeps only the digits, plus a leading minus when allowNegative is set or min is
		/// negative, and the minus is the first character after trimming. Clamping runs only
		/// when max &gt; 0 or min &lt; 0.
		/// Otherwise the digit string comes back as is, and may be empty. When clamping runs,
		/// unparsable or empty input becomes 0 and is then held in [min, max].
		/// </summary>
		private string GetIntFromString(string @string, bool allowNegative, long max, long min)
		{
			const bool BOOL_True = true;

			string pString = "";
			bool AllowMinus = false;
			if(min < 0 || allowNegative)
			{
				AllowMinus = true;
			}
			@string = @string.Trim();
			string pString2 = "";
			for(short i = 0; i <= (short)(@string.Length - 1); i++)
			{
				pString = @string.Substring(i, 1);
				// Every other character is dropped rather than ending the number, so "12.5"
				// becomes "125" and "1 000" becomes "1000".
				if((pString == "0" || pString == "1" || pString == "2" || pString == "3" || pString == "4" || pString == "5" ||
					pString == "6" || pString == "7" || pString == "8" || pString == "9") ||
					(pString == "-" && AllowMinus == BOOL_True && i == 0))
					pString2 = pString2 + pString;
			}
			if(max > 0 || min < 0)
			{
				long pLong = 0;
				try
				{
					// Empty input or a lone "-" fails to convert and falls back to 0 before
					// clamping.
					pLong = Convert.ToInt64(pString2);
				}
				catch(System.Exception)
				{
					// DO NOTHING.
				}
				// Example: max 100, min 0 and input "abc250" give "250", which is clamped to
				// "100".
				if(pLong > max)
					pLong = max;
				else if(pLong < min)
					pLong = min;
				pString2 = pLong.ToString();
			}
			return pString2;
		}

		private string GetIntFromString(string @string, bool allowNegative, long max)
		{
			// With allowNegative the range is [-max, max], otherwise [0, max]. A max of 0 with
			// allowNegative gives min 0 as well, so no clamping runs.
			if(allowNegative == true)
				return GetIntFromString(@string, allowNegative, max, -max);
			return GetIntFromString(@string, allowNegative, max, 0);
		}

		private string GetDoubleFromString(string @string, bool allowNegative)
		{
			return GetDoubleFromString(@string, allowNegative, 0);
		}

		private string GetDoubleFromString(string @string)
		{
			return GetDoubleFromString(@string, false, 0);
		}

		/// <summary>
		/// Keeps digits, a minus only as the first character after trimming and allowNegative, and
		/// only the first comma or dot. Example: "1.234,5" becomes "1.2345". A max of 0 returns
		/// that filtered text unparsed. Otherwise the text is parsed in the current culture and
		/// clamped.
		/// </summary>
		private string GetDoubleFromString(string @string, bool allowNegative, double max)
		{
			const bool BOOL_True = true;

			@string = @string.Trim();
			string pString = "";
			string pString2 = "";
			double pDouble = 0.0;
			bool pCommaOrDot = false;
			for(short i = 0; i <= (short)(@string.Length - 1); i++)
			{
				pString = @string.Substring(i, 1);
				if(pString == "0" || pString == "1" || pString == "2" || pString == "3" || pString == "4" || pString == "5" ||
					pString == "6" || pString == "7" || pString == "8" || pString == "9" ||
					(pString == "-" && allowNegative == BOOL_True && i == 0))
					pString2 = pString2 + pString;
				else if((pString == "," || pString == ".") && pCommaOrDot == false)
				{
					pString2 = pString2 + pString;
					pCommaOrDot = true;
				}
			}
			if(max != 0)
			{
				double tmpDouble = 12.34;
				if(tmpDouble.ToString().Contains(","))
				{
					pString2 = pString2.Replace(".", ",");
				}
				else if(tmpDouble.ToString().Contains("."))
				{
					pString2 = pString2.Replace(",", ".");
				}

				pDouble = 0.0;
				try
				{
					pDouble = Convert.ToDouble(pString2);
				}
				catch(System.Exception)
				{
					// DO NOTHING.
				}
				// The clamp range is [-max, max] with allowNegative, otherwise [0, max]. Text that
				// fails to parse becomes 0 and then "0".
				if(pDouble > max)
					pDouble = max;
				if(allowNegative == BOOL_True)
				{
					if(pDouble < -max)
						pDouble = -max;
				}
				else if(allowNegative == false && pDouble < 0)
					pDouble = 0;
				pString2 = pDouble.ToString();
			}
			return pString2;
		}

		/// <summary>
		/// Strings shorter than 12 characters must parse as an Int64 greater than 0. Longer strings
		/// are checked in 10-character chunks so that no single conversion has to hold the whole
		/// value. Each chunk only has to parse.
		/// </summary>
		private bool CheckIntString(string @string)
		{
			// WE MIGHT GET A ROUND OFF BUT WE CAN'T ACCEPT THAT FOR VALUES WITH MORE THAN 12 DIGITS.
			if(@string.Length >= 12)
			{
				string pString = "";
				// Example: 25 characters give 3 chunks at offsets 0, 10 and 20. The 21 appended
				// zeros make sure the last Substring always has 10 characters to read.
				short pCount = Convert.ToInt16((@string.Length / 10) + 1);
				@string = @string + "000000000000000000000";
				for(short i = 0; i <= (short)(pCount - 1); i++)
				{
					pString = @string.Substring(i * 10, 10);
					try
					{
						System.Convert.ToInt64(pString);
					}
					catch(System.Exception)
					{
						return false;
					}

				}
				return true;
			}
			try
			{
				if(System.Convert.ToInt64(@string) > 0)
					return true;
				return false;
			}
			catch(System.Exception)
			{
				return false;
			}
		}

#endregion


#region "  ------  LIST FUNCTIONS  ------  "

		/// <summary>
		/// Walks from the end so RemoveAt never shifts an index the loop has yet to visit.
		/// Afterwards it selects the item that now sits at the lowest removed index, or the last
		/// item if that index is past the end.
		/// </summary>
		private void RemoveSelectedItems(System.Windows.Forms.ListView listView)
		{
			const bool BOOL_True = true;

			int pInt = listView.Items.Count - 1;
			int pBackwardSelect = listView.Items.Count - 1;
			for(int i = listView.Items.Count - 1; i > -1; i -= 1)
			{
				if(listView.Items[i].Selected == BOOL_True)
				{
					// Example: 5 items with indexes 1 and 3 selected. Index 3 sets pBackwardSelect
					// to 3 and index 1 sets it to 1. After removal, index 1 of the 3 remaining
					// items (the original item 2) is selected.
					if(i >= pBackwardSelect)
						pBackwardSelect = pInt;
					else
						pBackwardSelect = i;
					listView.Items.RemoveAt(i);
				}
			}
			if(listView.Items.Count >= 1)
			{
				if(listView.Items.Count - 1 < pBackwardSelect)
					listView.Items[listView.Items.Count - 1].Selected = true;
				else
					listView.Items[pBackwardSelect].Selected = true;
				// Moves focus to the list so the new selection is visible. An emptied list gets
				// neither selection nor focus.
				listView.Select();
			}
		}

#endregion


#region "  ------  SYSTEM INFORMATION  ------  "

		/// <summary>
		/// Builds a text of platform name, version numbers and, for known major, minor and build
		/// combinations, a Windows edition name in parentheses.
		/// </summary>
		private string GetInformationOsVersion()
		{
			string pVersion;
			System.OperatingSystem pOs = System.Environment.OSVersion;
			System.PlatformID pPlatform = pOs.Platform;
			// Any platform other than the three tested ones is labelled "WinCE".
			if(pPlatform == System.PlatformID.Win32NT)
				pVersion = "Win32NT";
			else if(pPlatform == System.PlatformID.Win32S)
				pVersion = "Win32S";
			else if(pPlatform == System.PlatformID.Win32Windows)
				pVersion = "Win32Windows";
			else
				pVersion = "WinCE";
			System.Version pOsVersion = pOs.Version;
			if(pOsVersion != null)
			{
				// Build, Minor and Major are cast to short. The third part shown is the OS
				// revision, kept as int. Only the listed major, minor and build combinations get
				// a name.
				short pBuild = (short)pOsVersion.Build;
				short pMajor = (short)pOsVersion.Major;
				short pMinor = (short)pOsVersion.Minor;
				int pRevision = pOsVersion.Revision;
				pVersion = pVersion + " " + pMajor.ToString() + "." + pMinor.ToString() + "." + pRevision.ToString() + "." + pBuild.ToString();
				if(pMajor == 4)
				{
					if(pMinor == 1)
						pVersion = pVersion + " (WinNT)";
					else if(pMinor == 10)
						pVersion = pVersion + " (Windows 98)";
					else if(pMinor == 90)
						pVersion = pVersion + " (Windows Me)";
				}
				else if(pMajor == 5)
				{
					if(pMinor == 0)
						pVersion = pVersion + " (Windows 2000)";
					else if(pMinor == 1)
					{
						if(pBuild == 2600)
							pVersion = pVersion + " (Windows XP)";
					}
					else if(pMinor == 2 && pBuild == 3790)
						pVersion = pVersion + " (Windows XP 64-bit)";
				}
				else if(pMajor == 6)
				{
					if(pMinor == 0)
					{
						if(pBuild == 6000)
							pVersion = pVersion + " (Vista / Win2008Server)";
					}
					else if(pMinor == 1)
					{
						// Version 6.1 is named for any build from 7600, while 6.0 and 5.1 need one
						// exact build number.
						if(pBuild >= 7600)
							pVersion = pVersion + " (Windows 7 / Win2008Server R2)";
					}
					else if(pMinor == 2)
						pVersion = pVersion + " (Windows 8 / Win2012Server)";
					else if(pMinor == 3)
						pVersion = pVersion + " (Windows 8.1 / Win2012Server R2)";
				}
				else if(pMajor == 10)
					pVersion = pVersion + " (Windows 10)";
			}
			return pVersion;
		}

		/// <summary>
		/// Returns the first resolved address made of four dot-separated parts that each have at
		/// most three characters and parse to a number below 1000. Any other address is skipped. A
		/// failing host-name lookup is logged and gives an empty string.
		/// </summary>
		private string GetInformationIpAddress()
		{
			string pHostName = "";
			try
			{
				pHostName = System.Net.Dns.GetHostName();
			}
			catch(System.Exception ex)
			{
				SaveErrorLogEntry(System.DateTime.Now, "Exception on System::Net::Dns::GetHostName()", ex.Message);
				return "";
			}
			// A failure of GetHostEntry is not caught here and reaches the caller.
			System.Net.IPHostEntry pHostEntry = System.Net.Dns.GetHostEntry(pHostName);
			for(int i = 0; i < pHostEntry.AddressList.Length; i++)
			{
				string pAddress = pHostEntry.AddressList[i].ToString();
				if(pAddress == "127.0.0.1")
					return "";
				string pSpaced = pAddress.Replace(".", " ");
				if(CountWords(pSpaced) == 4)
				{
					string[] pWords = GetWords(pSpaced);
					if(pWords[0].Length < 4 && pWords[1].Length < 4 && pWords[2].Length < 4 && pWords[3].Length < 4)
					{
						try
						{
							if(System.Convert.ToInt16(pWords[0]) < 1000 && System.Convert.ToInt16(pWords[1]) < 1000 &&
								System.Convert.ToInt16(pWords[2]) < 1000 && System.Convert.ToInt16(pWords[3]) < 1000)
								return pAddress;
						}
						catch(System.Exception)
						{
							// DO NOTHING.
						}
					}
				}
			}
			return "";
		}

#endregion


#region "  ------  STRING FUNCTIONS  ------  "

		/// <summary>
		/// Replaces apostrophes with an acute accent and braces with parentheses, then cuts the
		/// text to maxLength. Example: "O'Neil {a}" becomes "O´Neil (a)". Null gives an empty
		/// string.
		/// </summary>
		private string ProperSqlString(string text, int maxLength)
		{
			if(text == null)
				return "";
			text = text.Replace("'", "´");
			text = text.Replace("{", "(");
			text = text.Replace("}", ")");
			if(text.Length > maxLength)
				text = text.Substring(0, maxLength);
			return text;
		}

		private string ProperSqlString(string text)
		{
			// 999999999 leaves any realistic text uncut.
			return ProperSqlString(text, 999999999);
		}

#endregion


#region "  ------  PRICE CALCULATIONS  ------  "

		/// <summary>
		/// Discount is a percentage. With billIntervallDays below 1 the price is treated as yearly
		/// and billed per billIntervall months. Otherwise it is billed per day over a 366-day year.
		/// Example: price 1200, amount 2, discount 10 and interval 3 months give 2 × 3 × 1200 × 0.9
		/// / 12 = 540.
		/// </summary>
		private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
		{
			discount = (100.0 - discount) / 100.0;
			double pPrice;
			if(billIntervallDays < 1.0)
				pPrice = amount * billIntervall * price * discount / 12.0;
			else
				pPrice = amount * billIntervallDays * price * discount / 366.0;
			// Convert.ToInt64 rounds to the nearest whole number, so scaling by 100 rounds the
			// price to hundredths, with exact halves going to the even value.
			return System.Convert.ToDouble(System.Convert.ToInt64(pPrice * 100.0)) / 100.0;
		}

		private double CalculatePriceInclVat(double price, double vat)
		{
			// Example: 100 at 25 % VAT gives 125. The result is not rounded.
			return (vat + 100.0) * price / 100.0;
		}

		private double CalculatePriceExclVat(double priceIncl, double vat)
		{
			// Inverse of CalculatePriceInclVat: 125 at 25 % gives 100, again unrounded.
			return 100.0 / (vat + 100.0) * priceIncl;
		}

		private double CalculateVat(double price, double vat)
		{
			// Example: 100 at 25 % gives 25.00, rounded to hundredths the same way as
			// CalculateAgreementPrice.
			return System.Convert.ToDouble(System.Convert.ToInt64(price * vat / 100.0 * 100.0)) / 100.0;
		}

		private double CalculateServicePrice(double price, double amount, double discount)
		{
			// Example: 49.90 × 3 with 10 % discount gives 134.73 after rounding to hundredths.
			return System.Convert.ToDouble(System.Convert.ToInt64(price * amount * ((100.0 - discount) / 100.0) * 100.0)) / 100.0;
		}

#endregion


#region "  ------  ARRAY FUNCTIONS  ------  "

		/// <summary>
		/// Returns a new array holding the old items followed by increase new slots set to "". The
		/// old array is untouched, so the caller must keep the return value. A negative increase
		/// makes the copy loop run past the end of the shorter new array.
		/// </summary>
		private string[] IncreaseStringArray(string[] oldArray, int increase)
		{
			string[] pNewArray = new string[oldArray.Length + increase];
			for(int i = 0; i < oldArray.Length; i++)
				pNewArray[i] = oldArray[i];
			for(int i = oldArray.Length; i < pNewArray.Length; i++)
				pNewArray[i] = "";
			return pNewArray;
		}

		private int[] IncreaseInt32Array(int[] oldArray, int increase)
		{
			int[] pNewArray = new int[oldArray.Length + increase];
			for(int i = 0; i < oldArray.Length; i++)
				pNewArray[i] = oldArray[i];
			for(int i = oldArray.Length; i < pNewArray.Length; i++)
				pNewArray[i] = 0;
			return pNewArray;
		}

		private short[] IncreaseInt16Array(short[] oldArray, int increase)
		{
			short[] pNewArray = new short[oldArray.Length + increase];
			for(int i = 0; i < oldArray.Length; i++)
				pNewArray[i] = oldArray[i];
			for(int i = oldArray.Length; i < pNewArray.Length; i++)
				pNewArray[i] = 0;
			return pNewArray;
		}

		private long[] IncreaseInt64Array(long[] oldArray, int increase)
		{
			long[] pNewArray = new long[oldArray.Length + increase];
			for(int i = 0; i < oldArray.Length; i++)
				pNewArray[i] = oldArray[i];
			for(int i = oldArray.Length; i < pNewArray.Length; i++)
				pNewArray[i] = 0;
			return pNewArray;
		}

		private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
		{
			bool[] pNewArray = new bool[oldArray.Length + increase];
			for(int i = 0; i < oldArray.Length; i++)
				pNewArray[i] = oldArray[i];
			for(int i = oldArray.Length; i < pNewArray.Length; i++)
				pNewArray[i] = false;
			return pNewArray;
		}

		/// <summary>
		/// New slots get the current time when the array is grown, not a fixed default date.
		/// </summary>
		private System.DateTime[] IncreaseDateArray(System.DateTime[] oldArray, int increase)
		{
			System.DateTime[] pNewArray = new System.DateTime[oldArray.Length + increase];
			for(int i = 0; i < oldArray.Length; i++)
				pNewArray[i] = oldArray[i];
			for(int i = oldArray.Length; i < pNewArray.Length; i++)
				pNewArray[i] = System.DateTime.Now;
			return pNewArray;
		}

		private double[] IncreaseDoubleArray(double[] oldArray, int increase)
		{
			double[] pNewArray = new double[oldArray.Length + increase];
			for(int i = 0; i < oldArray.Length; i++)
				pNewArray[i] = oldArray[i];
			for(int i = oldArray.Length; i < pNewArray.Length; i++)
				pNewArray[i] = 0.0;
			return pNewArray;
		}

#endregion


#region "  ------  AGREEMENTS  ------  "

		/// <summary>
		/// An agreement that is not canceled gets an end 100 periods away. A canceled one starts
		/// with one period and is lengthened by whole periods while the notice end (cancelDate plus
		/// cancelTime months) is later than the current end.
		/// </summary>
		private System.DateTime GetLastOrderAgreementEndDate(System.DateTime agreementStart, int length, bool canceled, System.DateTime cancelDate, int cancelTime)
		{
			if(canceled == false)
				return agreementStart.AddMonths(length * 100);
			System.DateTime pEndDate = agreementStart.AddMonths(length);
			System.DateTime pCancelEnd = cancelDate.AddMonths(cancelTime);
			// Example: start at a year's first day, length 12, cancel mid-November with 3 months'
			// notice. The notice ends in mid-February, after the first end, so the end moves to
			// start + 24 months and later passes leave it there. A length of 0 never moves the
			// end.
			for(short i = 0; i < 999; i++)
			{
				if(pCancelEnd > pEndDate)
					pEndDate = agreementStart.AddMonths(length * (i + 2));
			}
			return pEndDate;
		}

#endregion


#region "  ------  USER ACCESS  ------  "

		private void NoUserAccessMessage()
		{
			string messageOnScreen;
			if(selectedLanguage == "en")
				messageOnScreen = "The user has no permission.";
			else if(selectedLanguage == "no")
				messageOnScreen = "Brukeren mangler tillatelse.";
			else if(selectedLanguage == "de")
				messageOnScreen = "Brugeren mangler tilladelse.";
			else if(selectedLanguage == "fi")
				messageOnScreen = "Käyttäjälle puuttuu lupa.";
			else
				messageOnScreen = "Användaren saknar behörighet.";
			// Any language code other than the four tested ones gets the final text. The caption
			// comes from strStandard_Message.
			MessageBox.Show(messageOnScreen, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

#endregion


#region "  ------  INTERNET  ------  "

		private string GetStringFromInternetAddress(string address)
		{
			string pOriginal = address;
			if(!address.Contains("."))
				return address;
			address = address.Replace(".", " ");
			for(int i = 0; i < address.Length; i++)
			{
				if(address.Substring(i, 1) == "@")
				{
					address = address.Substring(0, i);
					break;
				}
			}
			if(String.IsNullOrEmpty(address.Trim()))
				return pOriginal;
			string[] pWords = GetWords(address, " ");
			string pResult = "";
			for(int i = 0; i < pWords.Length; i++)
			{
				if(pWords[i].Length > 4 && !pWords[i].Contains(":") && !pWords[i].Contains("/") && !pWords[i].Contains(","))
				{
					if(pResult != "")
						pResult = pResult + " ";
					pResult = pResult + pWords[i];
				}
			}
			if(pResult == "")
				return pOriginal;
			return pResult;
		}

#endregion


#region "  ------  ERROR LOG  ------  "

		/// <summary>
		/// Appends the time, internal text and exception text as three length-prefixed strings to
		/// ErrorLog.bin. binDirectory is joined directly, so it must end with a path separator. It
		/// tries up to maxSaveAttempts times with a pause of timeBetweenSaveLoad between tries, and
		/// returns false only when every try fails.
		/// </summary>
		private bool SaveErrorLogEntry(System.DateTime dateTime, string internalError, string exceptionError)
		{
			System.IO.FileStream pFileStream = null;
			for(int i = 0; i < maxSaveAttempts; i++)
			{
				try
				{
					pFileStream = new System.IO.FileStream(binDirectory + "ErrorLog.bin", System.IO.FileMode.Append);
					System.IO.BinaryWriter pWriter = new System.IO.BinaryWriter(pFileStream);
					pWriter.Write(dateTime.ToString());
					pWriter.Write(internalError);
					pWriter.Write(exceptionError);
					pFileStream.Close();
					return true;
				}
				catch(System.Exception)
				{
					try
					{
						// pFileStream is still null when the constructor itself threw, so this
						// close is wrapped in its own try.
						pFileStream.Close();
					}
					catch(System.Exception)
					{
						// DO NOTHING.
					}
					System.Threading.Thread.Sleep(timeBetweenSaveLoad);
				}
			}
			try
			{
				pFileStream.Close();
			}
			catch(System.Exception)
			{
				// DO NOTHING.
			}
			return false;
		}

#endregion


#region "  ------  FORM GUI  ------  "

		/// <summary>
		/// Shows the wait cursor on this form. ProcessStop restores the default cursor, so the two
		/// calls must be paired around each long task.
		/// </summary>
		public void ProcessStart()
		{
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
		}

		public void ProcessStop()
		{
			this.Cursor = System.Windows.Forms.Cursors.Default;
		}

#endregion


#region "  ------  ROUND OFF  ------  "

		/// <summary>
		/// Works out the rounding difference as the rounded price including VAT minus the VAT and
		/// the price excluding VAT, each taken as text from ConvertToPrice. Any comma or dot in
		/// that text is rewritten to the culture's decimal separator before parsing.
		/// </summary>
		private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
		{
			const bool BOOL_True = true;

			string pSeparator = "";
			// Formatting 1.2 shows whether the current culture writes a comma or a dot as the
			// decimal separator.
			string pTestValue = System.Convert.ToString(1.2);
			if(pTestValue.Contains(",") == BOOL_True)
				pSeparator = ",";
			if(pTestValue.Contains(".") == BOOL_True)
				pSeparator = ".";
			dblVat = System.Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", pSeparator).Replace(".", pSeparator));
			dblPriceExcl = System.Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", pSeparator).Replace(".", pSeparator));
			double pRoundOff = System.Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", pSeparator).Replace(".", pSeparator)) - dblVat - dblPriceExcl;
			// A nonzero difference is pushed 0.00001 further from zero, and zero stays exactly
			// zero.
			if(pRoundOff > 0.0)
				pRoundOff = pRoundOff + 0.00001;
			else if(pRoundOff < 0.0)
				pRoundOff = pRoundOff - 0.00001;
			return pRoundOff;
		}

#endregion


#region "  ------  VALIDATION OF INPUT  ------  "

		/// <summary>
		/// Accepts ASCII letters, digits and . ! # $ % &amp; ' * + - / = ? ^ _ ` { | } ~, plus @
		/// when email is set. Space, comma, quotes, parentheses, angle brackets, semicolon, colon
		/// and square brackets or backslash fail. An empty string passes.
		/// </summary>
		private bool CheckValidInternetCharacters(string @string, bool email)
		{
			const bool BOOL_True = true;

			// TO SAVE A LOT OF TIME WE USE BYTES INSTEAD OF STRINGS SINCE ASCII SHARES BYTES.
			byte[] characters = System.Text.Encoding.ASCII.GetBytes(@string);
			int i;
			int lenCharacters = characters.Length;
			for(i = 0; i < lenCharacters; i++)
			{
				byte currentCharacter = characters[i];
				if(currentCharacter == '.' ||
					(currentCharacter > 64 && currentCharacter < 91) ||
					(currentCharacter > 96 && currentCharacter < 123) ||
					(currentCharacter > 47 && currentCharacter < 58) ||
					currentCharacter == '!' ||
					(currentCharacter > 34 && currentCharacter < 40) ||
					currentCharacter == '*' ||
					currentCharacter == '+' ||
					currentCharacter == '-' ||
					currentCharacter == '/' ||
					currentCharacter == '=' ||
					currentCharacter == '?' ||
					(email == BOOL_True && currentCharacter == '@') ||
					(currentCharacter > 93 && currentCharacter < 97) ||
					(currentCharacter > 122 && currentCharacter < 127) ||
					currentCharacter == 140 ||
					currentCharacter == 142 ||
					currentCharacter == 156 ||
					currentCharacter == 158 ||
					currentCharacter == 159 ||
					currentCharacter >= 192)
				{
					// DO NOTHING.
				}
				else
				{
					// THERE IS A SPECIAL CHARACTER IN THE STRING AND THAT IS NOT PERMITTED.
					return false;
				}
			}
			return true;
		}

		private bool CheckValidInternetCharacters(string @string)
		{
			// The default allows @, so addresses pass.
			return CheckValidInternetCharacters(@string, true);
		}

		/// <summary>
		/// Sets the step to match the current value's size: below 20 it is 1, below 200 it is 10,
		/// below 2000 it is 100, below 20000 it is 1000 and below 200000 it is 10000. From 200000
		/// up the increment is left as it was.
		/// </summary>
		private void NumericUpDownSetIncrement(System.Windows.Forms.NumericUpDown numericUpDown)
		{
			// GET THE VALUES SO THAT THE NUMERIC UP DOWN CAN BE USED WITH HIGHER NUMBERS.
			const int PINT_20 = 20;
			const int PINT_1 = 1;
			const int PINT_200 = 200;
			const int PINT_10 = 10;
			const int PINT_2000 = 2000;
			const int PINT_100 = 100;
			const int PINT_20000 = 20000;
			const int PINT_1000 = 1000;
			const int PINT_200000 = 200000;
			const int PINT_10000 = 10000;
			if(numericUpDown.Value < PINT_20)
				numericUpDown.Increment = PINT_1;
			else if(numericUpDown.Value < PINT_200)
				numericUpDown.Increment = PINT_10;
			else if(numericUpDown.Value < PINT_2000)
				numericUpDown.Increment = PINT_100;
			else if(numericUpDown.Value < PINT_20000)
				numericUpDown.Increment = PINT_1000;
			else if(numericUpDown.Value < PINT_200000)
				numericUpDown.Increment = PINT_10000;
		}

#endregion


#region "  ------  VALIDATION UPDATES  ------  "

		private void ValidateLabelChange(System.Windows.Forms.Label label)
		{
			// colorChangedText marks a control whose value the user has changed.
			label.ForeColor = colorChangedText;
		}

		private void ValidateDateTimePickerChange(System.Windows.Forms.DateTimePicker dateTimePicker)
		{
			// Only the drop-down calendar colours change. The picker's own text box keeps its
			// colours.
			dateTimePicker.CalendarTitleForeColor = colorChangedText;
			dateTimePicker.CalendarForeColor = colorChangedText;
		}
#endregion


#region "  ------  TEXT FORMATTING  ------  "

		/// <summary>
		/// Trims the text, then strips leading zeros: "0042" becomes "42", and "000" becomes an
		/// empty string. Counting against the trimmed length bounds the loop to at most one removal
		/// per character.
		/// </summary>
		private string RemoveInitialZeros(string @string)
		{
			@string = @string.Trim();
			int pLength = @string.Length;
			int pCount = 0;
			while(pCount < pLength && @string.Length > 0 && @string.Substring(0, 1) == "0")
			{
				@string = @string.Substring(1, @string.Length - 1);
				pCount += 1;
			}
			return @string;
		}

#endregion
	}
}
