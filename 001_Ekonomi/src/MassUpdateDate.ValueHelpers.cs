/*
 * Helpers for the MassUpdateDate form that keep a window on the visible desktop, clean and clamp
 * numbers typed as text, and compute mod 11 check digits. They also work out prices, VAT and
 * agreement end dates rounded to hundredths, grow typed arrays, report OS and IP details, and
 * append to an error log with retries. They share state through form fields: selectedLanguage
 * picks the text of user messages, autoScaleRatioX/Y drive minimum-size scaling, and binDirectory,
 * maxSaveAttempts and timeBetweenSaveLoad control where and how the log is written.
 * GetInformationIpAddress writes to the log through SaveErrorLogEntry when the host name can't be
 * read. ProcessStart and ProcessStop are meant to bracket a long task.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data.Sql;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Threading;
using Microsoft.Win32;
using System.Management;
using System.Net;
using System.Runtime.Serialization.Formatters.Binary;
using System.Net.NetworkInformation;
using System.Windows.Forms.DataVisualization.Charting;
using System.Web;
using System.DirectoryServices;
using System.Xml.Linq;
using System.Linq;
using System.Text;


namespace Ekonomi
{
	public partial class MassUpdateDate : System.Windows.Forms.Form
	{
		/// <summary>
		/// Moves and resizes the form so it fits the desktop, then optionally enlarges MinimumSize
		/// by a damped share of the auto-scale ratio. The desktop height is the primary screen's
		/// working height, or 700 if no screen is primary. The desktop width is the sum of all
		/// screens' working widths. Each later step sees the position left by the step before it.
		/// </summary>
		private void CheckFormValues(System.Windows.Forms.Form form, double ratioX, double ratioY)
		{
			bool boolPrimary = true;
			Int32 workingAreaHeight;
			Int32 workingAreaWidth = 0;
			workingAreaHeight = 700;
			foreach (System.Windows.Forms.Screen screen in System.Windows.Forms.Screen.AllScreens)
			{
				if (screen.Primary == boolPrimary)
				{
					workingAreaHeight = screen.WorkingArea.Height;
				}
				
				
				// Adding widths treats all screens as one row. For example, two 1920-wide screens
				// give 3840.
				workingAreaWidth = screen.WorkingArea.Width + workingAreaWidth;
			}
			
			
			// This fires when the top-left corner lies within 3 pixels of, or past, the right or
			// bottom edge. With a width of 1920 and X = 1918, 1920 < 1921 holds and the user is
			// asked.
			if (workingAreaWidth < form.Location.X + 3 || workingAreaHeight < form.Location.Y + 3)
			{
				string strMessage;
				if (selectedLanguage == "en")
				{
					strMessage = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
				}
				else if (selectedLanguage == "no")
				{
					strMessage = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
				}
				else if (selectedLanguage == "de")
				{
					strMessage = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
				}
				else if (selectedLanguage == "fi")
				{
					strMessage = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
				}
				else
				{
					strMessage = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
				}
				
				
				if (MessageBox.Show(this, strMessage, GetMessageTitle(strMessage), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				{
					// Answering No leaves the position and size untouched, and the scaling below
					// is skipped as well.
					return;
				}
				
				
				form.Location = new System.Drawing.Point(3, 3);
			}
			
			
			// This shifts the form left so its right edge meets the desktop edge, but never nearer
			// than 3 pixels to the left edge. A form wider than the desktop therefore stays at X =
			// 3 and is narrowed below.
			if (form.Location.X + form.Width > workingAreaWidth)
			{
				Int32 formLocationX;
				formLocationX = workingAreaWidth - form.Width;
				
				
				if (formLocationX < 3)
				{
					formLocationX = 3;
				}
				
				
				form.Location = new System.Drawing.Point(formLocationX, form.Location.Y);
			}
			
			
			if (form.Location.Y + form.Height > workingAreaHeight)
			{
				Int32 formLocationY;
				formLocationY = workingAreaHeight - form.Height;
				
				
				if (formLocationY < 3)
				{
					formLocationY = 3;
				}
				
				
				form.Location = new System.Drawing.Point(form.Location.X, formLocationY);
			}
			
			
			// A position left of or above all screens, left over from the corrections above, is
			// pulled in to 3 pixels from the edge.
			if (form.Location.X < SystemInformation.VirtualScreen.Left)
			{
				form.Location = new System.Drawing.Point(3, form.Location.Y);
			}
			
			
			if (form.Location.Y < SystemInformation.VirtualScreen.Top)
			{
				form.Location = new System.Drawing.Point(form.Location.X, 3);
			}
			
			
			// The 6 allows a 3-pixel margin on each side. MinimumSize still wins, so the form can
			// stay wider than the desktop.
			if (form.Width > workingAreaWidth)
			{
				Int32 formWidthDiff;
				formWidthDiff = workingAreaWidth - 6;
				
				
				if (formWidthDiff < form.MinimumSize.Width)
				{
					formWidthDiff = form.MinimumSize.Width;
				}
				
				
				form.Size = new System.Drawing.Size(formWidthDiff, form.Height);
			}
			
			
			if (form.Height > workingAreaHeight)
			{
				Int32 formHeightDiff;
				formHeightDiff = workingAreaHeight - 6;
				
				
				if (formHeightDiff < form.MinimumSize.Height)
				{
					formHeightDiff = form.MinimumSize.Height;
				}
				
				
				form.Size = new System.Drawing.Size(form.Width, formHeightDiff);
			}
			
			
			if (autoScaleRatioX > 1 || autoScaleRatioY > 1)
			{
				// A form whose minimum and maximum are equal in both directions is fixed-size and
				// is not rescaled.
				if (form.MinimumSize.Width == form.MaximumSize.Width)
				{
					if (form.MinimumSize.Height == form.MaximumSize.Height)
					{
						return;
					}
				}
				
				
				// The ratio damps the auto-scale factor. With autoScaleRatioX = 1.5 and ratioX =
				// 0.25, the factor is 1.125, so a minimum width of 800 becomes 900.
				double doubleScaleDifferenceX = (autoScaleRatioX - 1) * ratioX + 1;
				double doubleScaleDifferenceY = (autoScaleRatioY - 1) * ratioY + 1;
				Int32 intWidth = form.MinimumSize.Width;
				Int32 intHeight = form.MinimumSize.Height;
				
				
				if (form.MinimumSize.Width != form.MaximumSize.Width)
				{
					intWidth = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * doubleScaleDifferenceX);
					
					
					if (intWidth > form.MaximumSize.Width)
					{
						// A MaximumSize of 0 means no limit, so the scaled value is kept as
						// computed.
						if (form.MaximumSize.Width > 0)
						{
							intWidth = form.MaximumSize.Width;
						}
						
						
					}
					
					
				}
				
				
				if (form.MinimumSize.Height != form.MaximumSize.Height)
				{
					intHeight = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * doubleScaleDifferenceY);
					
					
					if (intHeight > form.MaximumSize.Height)
					{
						if (form.MaximumSize.Height > 0)
						{
							intHeight = form.MaximumSize.Height;
						}
						
						
					}
					
					
				}
				System.Drawing.Size newSize = new System.Drawing.Size(intWidth, intHeight);
				
				
				form.MinimumSize = newSize;
			}
		}
		
		/// <summary>
		/// Width gets a quarter of the extra auto-scale and height gets half.
		/// </summary>
		private void CheckFormValues(System.Windows.Forms.Form form)
		{
			CheckFormValues(form, 0.25, 0.5);
		}
		
		/// <summary>
		/// Returns a mod 11 check digit for the digits of number, or "" when number has no digits.
		/// Weights come from the digits of multipliers, or cycle 2 to 7 when that is empty. A
		/// result of 10 is returned as charX.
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
				// Doubles the multiplier string until it covers every digit. For example, "2"
				// against a five-digit number becomes "22222222".
				for (int i = 0; multipliers.Length < number.Length; i++)
				{
					multipliers = multipliers + multipliers;
				}
			}
			
			
			int[] numbers = new int[number.Length];
			
			
			for (int i = 0; i < numbers.Length; i++)
			{
				numbers[i] = 0;
			}
			
			
			for (Int16 i = 0; i < number.Length; i++)
			{
				// The digits are stored reversed, so numbers[0] is the rightmost digit and gets
				// the first weight.
				numbers[i] = Convert.ToInt32(number.Substring(number.Length - i - 1, 1));
			}
			
			double mod;
			Int16 vikt = 2;
			Int32 sum = 0;
			
			
			if (multipliers == "")
			{
				for (Int16 i = 0; i < numbers.Length; i++)
				{
					sum = numbers[i] * vikt + sum;
					vikt = (Int16) (vikt + 1);
					// Weights run 2, 3, 4, 5, 6, 7 and then start again at 2.
					vikt = vikt <= 7?vikt:(Int16) 2;
				}
			}
			else
			{
				for (Int16 i = 0; i < numbers.Length; i++)
				{
					sum = Convert.ToInt32(multipliers.Substring(i, 1)) * numbers[i] + sum;
				}
			}
			
			double dividedSum = Convert.ToDouble(sum) / 11;
			// This is the fractional part of sum/11, because sum / 11 is integer division.
			// Multiplying it by 11 below gives the remainder.
			mod = dividedSum - Convert.ToDouble(sum / 11);
			
			
			if (mod < 0.001 && mod > -0.001)
			{
				return "0";
			}
			
			
			// Worked example for "123": the reversed digits 3, 2, 1 with weights 2, 3, 4 give 16.
			// 16/11 leaves 5, so the result is 11 − 5 = 6. A remainder of 1 gives 10, which
			// becomes charX.
			mod = 11 - mod * 11;
			
			
			// Convert.ToInt16 rounds the floating-point value to the nearest integer, which
			// absorbs the small error from the division.
			if (Convert.ToInt16(mod) == 10)
			{
				return charX;
			}
			
			
			return Convert.ToInt16(mod).ToString();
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
		/// Passing max 0 turns clamping off, so only the digits and any allowed leading minus come
		/// back.
		/// </summary>
		private string GetIntFromString(string @string, bool allowNegative)
		{
			return GetIntFromString(@string, allowNegative, 0);
		}
		
		private string GetIntFromString(string @string)
		{
			return GetIntFromString(@string, false, 0);
		}
		
		/// <summary>
		/// Keeps only the digits, plus a leading minus sign when allowNegative is set or min is
		/// below zero. Clamping happens only when max &gt; 0 or min &lt; 0.
		/// </summary>
		private string GetIntFromString(string @string, bool allowNegative, long max, long min)
		{
			string strChar;
			Int16 intPos;
			string strReturn;
			bool boolHasMinMax;
			bool boolTrue = true;
			
			
			if (min < 0 || allowNegative)
			{
				boolHasMinMax = true;
			}
			else
			{
				boolHasMinMax = false;
			}
			
			
			// The input must not be null, because Trim would throw.
			@string = @string.Trim();
			
			
			strReturn = "";
			
			
			for (intPos = 0; intPos < @string.Length; intPos++)
			{
				strChar = @string.Substring(intPos, 1);
				
				
				// A minus counts only as the first character after trimming. "-12" keeps its sign,
				// "a-5" becomes "5", and digits are joined across gaps, so "12-34" becomes "1234".
				if (strChar == "0" || strChar == "1" || strChar == "2" || strChar == "3" || strChar == "4" || strChar == "5" || strChar == "6" || strChar == "7" || strChar == "8" || strChar == "9" || (strChar == "-" && boolHasMinMax == boolTrue && intPos == 0))
				{
					strReturn = strReturn + strChar;
				}
				
				
			}
			
			
			if (max > 0 || min < 0)
			{
				Int64 val = 0;
				
				
				try
				{
					// An empty result, a lone "-", or a number too big for Int64 fails to convert
					// and stays 0, which is then clamped.
					val = Convert.ToInt64(strReturn);
				}
				catch
				{
				}
				
				
				// The maximum is checked first. For example, with max 100, "abc250" becomes "100".
				if (val > max)
				{
					val = max;
				}
				
				
				else if (val < min)
				{
					val = min;
				}
				strReturn = val.ToString();
			}
			
			
			return strReturn;
		}
		
		/// <summary>
		/// With allowNegative set, the range is symmetric: max 50 turns "-80" into "-50". If max is
		/// 0 as well, min is 0 and no clamping happens.
		/// </summary>
		private string GetIntFromString(string @string, bool allowNegative, long max)
		{
			bool boolTrue = true;
			
			
			if (allowNegative == boolTrue)
			{
				return GetIntFromString(@string, true, max, -max);
			}
			
			
			return GetIntFromString(@string, allowNegative, max, 0);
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
		/// Keeps the digits, a leading minus when allowed, and only the first ',' or '.', so
		/// "1.234,5" becomes "1.2345". When max is non-zero, it also parses the value, clamps it
		/// and formats it in the current culture. When max is 0, the filtered text is returned with
		/// its separator as typed.
		/// </summary>
		private string GetDoubleFromString(string @string, bool allowNegative, double max)
		{
			bool boolTrue = true;
			
			
			@string = @string.Trim();
			string strChar;
			string strReturn = "";
			double val;
			Int16 intPos;
			double maxVal;
			string assumedString;
			bool boolHasDecimalSigm = false;
			
			
			for (intPos = 0; intPos < @string.Length; intPos++)
			{
				strChar = @string.Substring(intPos, 1);
				
				
				if (strChar == "0" || strChar == "1" || strChar == "2" || strChar == "3" || strChar == "4" || strChar == "5" || strChar == "6" || strChar == "7" || strChar == "8" || strChar == "9"
					|| (strChar == "-" && allowNegative == boolTrue && intPos == 0))
				{
					strReturn = strReturn + strChar;
				}
				
				
				else if ((strChar == "," || strChar == ".") && boolHasDecimalSigm == false)
				{
					strReturn = strReturn + strChar;
					boolHasDecimalSigm = true;
				}
				
			}
			
			
			if (max != 0)
			{
				System.Double tempAssumedString = 12.34;
				assumedString = tempAssumedString.ToString();
				
				
				if (assumedString.Contains(","))
				{
					strReturn = strReturn.Replace(".", ",");
				}
				else if (assumedString.Contains("."))
				{
					strReturn = strReturn.Replace(",", ".");
				}
				
				
				val = 0;
				
				
				try
				{
					val = Convert.ToDouble(strReturn);
				}
				catch
				{
				}
				
				
				if (val > max)
				{
					val = max;
				}
				
				
				// The lower bound is -max when negatives are allowed, and 0 otherwise.
				if (allowNegative == boolTrue)
				{
					maxVal = - max;
					
					
					if (val < maxVal)
					{
						val = maxVal;
					}
					
					
				}
				else if (allowNegative == false && val < 0)
				{
					val = 0;
				}
				
				
				System.Double tempString = val;
				strReturn = tempString.ToString();
			}
			
			
			return strReturn;
		}
		
		
		/// <summary>
		/// Strings shorter than 12 characters pass only if they parse as Int64 and are above zero,
		/// so "0", "-5" and "abc" all fail. Longer strings are checked in 10-character chunks, with
		/// zeros appended so the last chunk is full.
		/// </summary>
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
					else
					{
						return false;
					}
				}
				catch
				{
					return false;
				}
			}
			
			
			// For example, a 25-character string gives 3 chunks covering characters 0 to 29. The
			// last 5 of those are padding zeros.
			Int16 howMany = (Int16) ((@string.Length / 10) + 1);
			string @string2 = @string + "000000000000000000000";
			string @string2Partial;
			
			
			for (Int16 i = 0; i < howMany; i++)
			{
				@string2Partial = @string2.Substring(i * 10, 10);
				
				
				try
				{
					Convert.ToInt64(@string2Partial);
				}
				catch
				{
					return false;
				}
				
				
			}
			
			
			return true;
		}
		
		
		/// <summary>
		/// Removes the selected items and then selects the item now at the lowest removed position.
		/// If that position is past the end, the last item is selected instead. If nothing was
		/// selected, the last item ends up selected.
		/// </summary>
		private void RemoveSelectedItems(System.Windows.Forms.ListView listView)
		{
			bool boolTrue = true;
			Int32 intItemIndex;
			Int32 selectIndex;
			selectIndex = listView.Items.Count - 1;
			
			
			// Walking backwards keeps the indices of items not yet visited valid while items are
			// removed.
			for (intItemIndex = listView.Items.Count - 1; intItemIndex > - 1; intItemIndex = intItemIndex - 1)
			{
				if (listView.Items[intItemIndex].Selected == boolTrue)
				{
					selectIndex = intItemIndex < selectIndex?intItemIndex: selectIndex;
					listView.Items.RemoveAt(intItemIndex);
				}
				
				
			}
			
			
			if (listView.Items.Count >= 1)
			{
				if (listView.Items.Count - 1 < selectIndex)
				{
					listView.Items[listView.Items.Count - 1].Selected = true;
				}
				else
				{
					listView.Items[selectIndex].Selected = true;
				}
				
				
				// This gives the list focus so the new selection is visible.
				listView.Select();
			}
		}
		
		/// <summary>
		/// The revision number comes from the operating system as int. The other parts are cast to
		/// Int16.
		/// </summary>
		private string GetInformationOsVersion()
		{
			string strReturn;
			System.OperatingSystem os = System.Environment.OSVersion;
			PlatformID pid = os.Platform;
			
			
			// Any platform other than the three Win32 values is reported as "WinCE".
			switch (pid)
			{
				case PlatformID.Win32NT:
					
					strReturn = "Win32NT";
					break;
				case PlatformID.Win32S:
					
					strReturn = "Win32S";
					break;
				case PlatformID.Win32Windows:
					
					strReturn = "Win32Windows";
					break;
				default:
					
					strReturn = "WinCE";
					break;
			}
			
			
			Version version = os.Version;
			
			
			if ((version != null))
			{
				Int16 build = (Int16) version.Build;
				Int16 major = (Int16) version.Major;
				Int16 minor = (Int16) version.Minor;
				int revision = version.Revision;
				// The parts are written as major.minor.revision.build. For example, version 6.1
				// build 7601 with revision 0 gives "Win32NT 6.1.0.7601 (Windows 7 / Win2008Server
				// R2)".
				strReturn = strReturn + " " + major + "." + minor + "." + revision + "." + build;
				
				
				if (major == 4)
				{
					if (minor == 10)
					{
						strReturn = strReturn + " (Windows 98)";
					}
					else if (minor == 90)
					{
						strReturn = strReturn + " (Windows Me)";
					}
					else if (minor == 1)
					{
						strReturn = strReturn + " (WinNT)";
					}
				}
				else if (major == 5)
				{
					if (minor == 0)
					{
						strReturn = strReturn + " (Windows 2000)";
					}
					else if (minor == 1)
					{
						if (build == 2600)
						{
							strReturn = strReturn + " (Windows XP)";
						}
					}
					else if (minor == 2)
					{
						if (build == 3790)
						{
							strReturn = strReturn + " (Windows XP 64-bit)";
						}
					}
				}
				else if (major == 6)
				{
					if (minor == 0)
					{
						if (build == 6000)
						{
							strReturn = strReturn + " (Vista / Win2008Server)";
						}
					}
					else if (minor == 1)
					{
						// For 6.1, any build from 7600 up gets the Windows 7 label. For 5.1, 5.2
						// and 6.0, only one exact build number is labelled.
						if (build >= 7600)
						{
							strReturn = strReturn + " (Windows 7 / Win2008Server R2)";
						}
					}
					else if (minor == 2)
					{
						strReturn = strReturn + " (Windows 8 / Win2012Server)";
					}
					else if (minor == 3)
					{
						strReturn = strReturn + " (Windows 8.1 / Win2012Server R2)";
					}
				}
				else if (major == 10)
				{
					strReturn = strReturn + " (Windows 10)";
				}
			}
			
			
			return strReturn;
		}
		
		/// <summary>
		/// Returns the first host address that looks like dotted IPv4 with four parts of at most
		/// three digits each, or "" if none qualifies. If the host name can't be read, the failure
		/// is logged and "" is returned.
		/// </summary>
		private string GetInformationIpAddress()
		{
			string[] words;
			Int16 intPos;
			string strIpAddress;
			string strReplace;
			System.Net.IPHostEntry here;
			string strHostName = "";
			DateTime dateTime;
			
			
			try
			{
				strHostName = System.Net.Dns.GetHostName();
			}
			catch (Exception ex)
			{
				dateTime = DateTime.Now;
				
				
				SaveErrorLogEntry(dateTime, "Exception on System::Net::Dns::GetHostName()", ex.Message);
				
				
				return "";
			}
			
			
			here = System.Net.Dns.GetHostEntry(strHostName);
			
			
			for (intPos = 0; intPos < here.AddressList.Length; intPos++)
			{
				strIpAddress = here.AddressList[intPos].ToString();
				
				
				if (strIpAddress == "127.0.0.1")
				{
					// Return empty string if IP address is localhost
					return "";
				}
				
				
				// Dots become spaces so the parts can be counted as words. IPv6 text has no dots
				// and so never yields four words.
				strReplace = strIpAddress.Replace(".", " ");
				
				
				//Total number of words
				if (CountWords(strReplace) == 4)
				{
					words = new string[4];
					words = GetWords(strReplace);
					
					
					if (words[0].Length < 4 && words[1].Length < 4 && words[2].Length < 4 && words[3].Length < 4)
					{
						try
						{
							// A part that does not parse as Int16 throws. The exception is
							// swallowed and the next address is tried.
							if (Convert.ToInt16(words[0]) < 1000 && Convert.ToInt16(words[1]) < 1000 && Convert.ToInt16(words[2]) < 1000 && Convert.ToInt16(words[3]) < 1000)
							{
								return strIpAddress;
							}
						}
						catch
						{
							;
						}
						
						
					}
					
					
				}
				
				
			}
			
			
			return "";
		}
		
		/// <summary>
		/// Returns "" for null. Otherwise it swaps apostrophes for an acute accent and curly braces
		/// for parentheses, then cuts the text to maxLength characters.
		/// </summary>
		private string ProperSqlString(string text, Int32 maxLength)
		{
			if (text == null)
			{
				return "";
			}
			
			
			text = text.Replace("\'", "´");
			text = text.Replace("\'", "´");
			
			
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
			// A limit of 999999999 leaves any realistic text untruncated.
			return ProperSqlString(text, 999999999);
		}
		
		/// <summary>
		/// Discount is a percentage, so 20 becomes a factor of 0.8. With billIntervallDays below 1,
		/// billIntervall counts months of a yearly price (price/12). Otherwise it counts days of a
		/// 366-day year.
		/// </summary>
		private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
		{
			discount = (100 - discount) / 100;
			
			
			double agreementPrice;
			
			if (billIntervallDays < 1)
			{
				// Worked example: price 1200, amount 1, discount 0 and billIntervall 3 give 1200 ×
				// 3 / 12 = 300.
				agreementPrice = amount * billIntervall * price * discount / 12;
			}
			else
			{
				agreementPrice = amount * billIntervallDays * price * discount / 366;
			}
			
			// The result is rounded to hundredths. Convert.ToInt64 rounds to the nearest integer,
			// and an exact half goes to the even neighbour.
			return Convert.ToDouble(Convert.ToInt64(agreementPrice * 100)) / 100;
		}
		
		private double CalculatePriceInclVat(double price, double vat)
		{
			// VAT is a percentage: 100 at 25 gives 125. CalculatePriceExclVat reverses this, so
			// 125 at 25 gives 100. Neither is rounded.
			return (vat + 100) * price / 100;
		}
		
		private double CalculatePriceExclVat(double priceIncl, double vat)
		{
			return 100 / (vat + 100) * priceIncl;
		}
		
		private double CalculateVat(double price, double vat)
		{
			// The result is rounded to hundredths. For example, 99.99 at 25 gives 2499.75
			// hundredths, which rounds to 2500, so 25.00.
			return Convert.ToDouble(Convert.ToInt64(price * vat / 100 * 100)) / 100;
		}
		
		private double CalculateServicePrice(double price, double amount, double discount)
		{
			Int64 temp;
			// For example, 19.99 × 3 at a 10 percent discount is 53.973. That is 5397.3
			// hundredths, which rounds to 5397, so 53.97.
			temp = Convert.ToInt64((price * amount) * ((100 - discount) / 100) * 100);
			
			
			return Convert.ToDouble(temp) / 100;
		}
		
		/// <summary>
		/// Returns a new array that is increase slots longer, with the old entries copied in order.
		/// The extra slots hold "" rather than null. The Int32, Int16, Int64, bool and double
		/// versions below work the same way and fill with 0 or false.
		/// </summary>
		private string[] IncreaseStringArray(string[] oldArray, Int32 increase)
		{
			Int32 intPosition;
			Int32 intX;
			Int32 intOld = oldArray.Length;
			string[] newArray = new string[intOld + increase];
			
			
			for (intX = 0; intX < intOld; intX++)
			{
				newArray[intX] = oldArray[intX];
			}
			
			
			for (intPosition = oldArray.Length; intPosition < newArray.Length; intPosition++)
			{
				newArray[intPosition] = "";
			}
			
			
			return newArray;
		}
		
		private Int32[] IncreaseInt32Array(Int32[] oldArray, Int32 increase)
		{
			Int32 intPosition;
			Int32 intX;
			Int32 intOld = oldArray.Length;
			Int32[] newArray = new Int32[intOld + increase];
			
			
			for (intX = 0; intX < intOld; intX++)
			{
				newArray[intX] = oldArray[intX];
			}
			
			
			for (intPosition = oldArray.Length; intPosition < newArray.Length; intPosition++)
			{
				newArray[intPosition] = 0;
			}
			
			
			return newArray;
		}
		
		private Int16[] IncreaseInt16Array(Int16[] oldArray, Int32 increase)
		{
			Int32 intPosition;
			Int32 intX;
			Int32 intOld = oldArray.Length;
			Int16[] newArray = new Int16[intOld + increase];
			
			
			for (intX = 0; intX < intOld; intX++)
			{
				newArray[intX] = oldArray[intX];
			}
			
			
			for (intPosition = oldArray.Length; intPosition < newArray.Length; intPosition++)
			{
				newArray[intPosition] = 0;
			}
			
			
			return newArray;
		}
		
		private Int64[] IncreaseInt64Array(Int64[] oldArray, Int32 increase)
		{
			Int32 intPosition;
			Int32 intX;
			Int32 intOld = oldArray.Length;
			Int64[] newArray = new Int64[intOld + increase];
			
			
			for (intX = 0; intX < intOld; intX++)
			{
				newArray[intX] = oldArray[intX];
			}
			
			
			for (intPosition = oldArray.Length; intPosition < newArray.Length; intPosition++)
			{
				newArray[intPosition] = 0;
			}
			
			
			return newArray;
		}
		
		private bool[] IncreaseBooleanArray(bool[] oldArray, Int32 increase)
		{
			Int32 intPosition;
			Int32 intX;
			Int32 intOld = oldArray.Length;
			bool[] newArray = new bool[intOld + increase];
			
			
			for (intX = 0; intX < intOld; intX++)
			{
				newArray[intX] = oldArray[intX];
			}
			
			
			for (intPosition = oldArray.Length; intPosition < newArray.Length; intPosition++)
			{
				newArray[intPosition] = false;
			}
			
			
			return newArray;
		}
		
		private DateTime[] IncreaseDateArray(DateTime[] oldArray, Int32 increase)
		{
			Int32 intPosition;
			Int32 intX;
			Int32 intOld = oldArray.Length;
			DateTime[] newArray = new DateTime[intOld + increase];
			
			
			for (intX = 0; intX < intOld; intX++)
			{
				newArray[intX] = oldArray[intX];
			}
			
			
			// Each extra date slot gets DateTime.Now, read once per slot, instead of the default
			// DateTime value.
			for (intPosition = oldArray.Length; intPosition < newArray.Length; intPosition++)
			{
				System.DateTime tempAssumedString = DateTime.Now;
				newArray[intPosition] = tempAssumedString;
			}
			
			
			return newArray;
		}
		
		private double[] IncreaseDoubleArray(double[] oldArray, Int32 increase)
		{
			Int32 intPosition;
			Int32 intX;
			Int32 intOld = oldArray.Length;
			double[] newArray = new double[intOld + increase];
			
			
			for (intX = 0; intX < intOld; intX++)
			{
				newArray[intX] = oldArray[intX];
			}
			
			
			for (intPosition = oldArray.Length; intPosition < newArray.Length; intPosition++)
			{
				newArray[intPosition] = 0;
			}
			
			
			return newArray;
		}
		/// <summary>
		/// Without a cancellation, the end is 100 periods of length months after the start. With
		/// one, the end is the first period boundary at or after cancelDate plus cancelTime months.
		/// </summary>
		private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
		{
			short counter;
			DateTime dT1;
			DateTime dT2;
			
			
			if (! canceled)
			{
				dT1 = agreementStart.AddMonths(length * 100);
				return dT1;
			}
			
			
			dT1 = agreementStart.AddMonths(length);
			dT2 = cancelDate.AddMonths(cancelTime);
			
			
			// This steps the end forward one period at a time while the notice date is still
			// later, up to 999 extra periods. For example, with length 12 and notice reaching
			// month 30, the end moves from 12 to 24 to 36 months.
			for (counter = 0; counter <= 998; counter++)
			{
				if (dT2 > dT1)
				{
					dT1 = agreementStart.AddMonths(length * (counter + 2));
				}
				
				
			}
			
			
			return dT1;
		}
		
		private void NoUserAccessMessage()
		{
			string strMessage;
			
			
			// Any language code other than the four listed falls through to the last branch.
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
			
			
			MessageBox.Show(strMessage, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
		
		/// <summary>
		/// Turns a web or mail address into readable words. Everything after the first '@' is
		/// dropped. Dot-separated parts longer than 4 characters are kept if they contain no ':',
		/// '/' or ','. The original address is returned when it has no dot or nothing is kept.
		/// </summary>
		private string GetStringFromInternetAddress(string address)
		{
			Int16 intPos;
			string strText;
			string[] words;
			Int16 intX;
			string strReturn = address;
			
			
			if (! address.Contains("."))
			{
				return address;
			}
			
			
			// Dots become spaces so GetWords can split on them. For example, "first.last" becomes
			// "first last", of which only "first" is long enough to keep.
			address = address.Replace(".", " ");
			
			
			for (intPos = 0; intPos < address.Length; intPos++)
			{
				if (address.Substring(intPos, 1) == "@")
				{
					address = address.Substring(0, intPos);
					
					
					
					break;
					
					
				}
				
				
			}
			
			if (string.IsNullOrEmpty(address.Trim()))
			{
				return strReturn;
			}
			
			
			words = GetWords(address, " ");
			strText = "";
			
			
			for (intX = 0; intX < words.Length; intX++)
			{
				if (words[intX].Length > 4)
				{
					if (! words[intX].Contains(":") && ! words[intX].Contains("/") && ! words[intX].Contains(","))
					{
						if (strText != "")
						{
							strText = strText + " ";
						}
						
						
						strText = strText + words[intX];
					}
				}
				
				
			}
			
			
			if (strText == "")
			{
				return strReturn;
			}
			
			
			return strText;
		}
		
		/// <summary>
		/// Appends three length-prefixed strings to ErrorLog.bin in binDirectory: the time in
		/// current-culture text, the internal message and the exception message. Up to
		/// maxSaveAttempts tries are made, with a sleep of timeBetweenSaveLoad between them. It
		/// returns true on the first success and false if every try fails.
		/// </summary>
		private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
		{
			FileStream fileStream = null;
			BinaryWriter binaryWriter;
			
			
			for (int attempts = 0; attempts < maxSaveAttempts; attempts++)
			{
				try
				{
					fileStream = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);
					binaryWriter = new BinaryWriter(fileStream);
					binaryWriter.Write(dateTime.ToString());
					binaryWriter.Write(internalError);
					binaryWriter.Write(exceptionError);
					fileStream.Close();
					
					
					return true;
				}
				catch
				{
					// The stream may be null or already closed here, so any error from Close is
					// swallowed.
					try
					{
						fileStream.Close();
					}
					catch
					{
					}
					
					
					Thread.Sleep(timeBetweenSaveLoad);
				}
				
				
			}
			
			
			try
			{
				fileStream.Close();
			}
			catch
			{
			}
			
			
			return false;
		}
		
		/// <summary>
		/// Shows the wait cursor over the form. ProcessStop restores the default cursor, so the two
		/// calls are meant to be paired.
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
		/// Returns how far the price including VAT, as rounded by ConvertToPrice, differs from the
		/// sum of the VAT and the excluded price. All three values are first passed through
		/// ConvertToPrice. Only the price including VAT is passed true as the third argument.
		/// </summary>
		private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
		{
			bool boolComma = true;
			string strDecimalComma = "";
			double dblReturn;
			System.Double tempAssumedString = 1.2;
			string assumedString = tempAssumedString.ToString();
			
			
			if (assumedString.Contains(",") == boolComma)
			{
				strDecimalComma = ",";
			}
			
			
			if (assumedString.Contains(".") == boolComma)
			{
				strDecimalComma = ".";
			}
			
			
			System.Double tempVat = dblVat;
			dblVat = Convert.ToDouble(ConvertToPrice(currency, tempVat.ToString(), false, false).Replace(",", strDecimalComma).Replace(".", strDecimalComma));
			
			System.Double tempPriceExcl = dblPriceExcl;
			dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, tempPriceExcl.ToString(), false, false).Replace(",", strDecimalComma).Replace(".", strDecimalComma));
			
			System.Double tempPriceIncl = dblPriceIncl;
			dblReturn = Convert.ToDouble(ConvertToPrice(currency, tempPriceIncl.ToString(), true, false).Replace(",", strDecimalComma).Replace(".", strDecimalComma)) - dblVat - dblPriceExcl;
			
			
			// A non-zero difference is moved 0.00001 further from zero. A difference of exactly
			// zero stays zero.
			if (dblReturn > 0)
			{
				dblReturn = dblReturn + 0.00001;
			}
			else if(dblReturn < 0)
			{
				dblReturn = dblReturn - 0.00001;
			}
			
			
			return dblReturn;
		}
		
		
		/// <summary>
		/// Converts the string to ASCII bytes and rejects it at the first byte outside the accepted
		/// set. Byte 64 is accepted only when email is true. An empty string returns true.
		/// </summary>
		private bool CheckValidInternetCharacters(string @string, bool email)
		{
			byte intTemp;
			Int32 intCounter;
			byte[] temp = Encoding.ASCII.GetBytes(@string);
			bool boolTrue = true;
			
			
			for (intCounter = 0; intCounter < temp.Length; intCounter++)
			{
				intTemp = temp[intCounter];
				
				
				switch (intTemp)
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
						
						if (email != boolTrue)
						{
							return false;
						}
						
						break;
					default:
						
						// Besides the values listed in the cases, the ranges 35–39, 48–57, 65–90,
						// 94–96, 97–122 and 123–126 are accepted, as is any byte from 192 up.
						if (intTemp <= 39 && intTemp >= 35)
						{
							break;
						}
						if (intTemp <= 57 && intTemp >= 48)
						{
							break;
						}
						if (intTemp <= 90 && intTemp >= 65)
						{
							break;
						}
						if (intTemp <= 96 && intTemp >= 94)
						{
							break;
						}
						if (intTemp <= 122 && intTemp >= 97)
						{
							break;
						}
						if (intTemp <= 126 && intTemp >= 123)
						{
							break;
						}
						
						
						if (intTemp >= 192)
						{
							break;
						}
						
						
						return false;
				}
			}
			
			
			return true;
		}
		
		private bool CheckValidInternetCharacters(string @string)
		{
			return CheckValidInternetCharacters(@string, true);
		}
		
		/// <summary>
		/// Sets the spin step from the current value: below 20 the step is 1, below 200 it is 10,
		/// and so on by tens up to 10000 below 200000. From 200000 up, the increment is left as it
		/// was. For example, a value of 150 gets a step of 10.
		/// </summary>
		private void NumericUpDownSetIncrement(System.Windows.Forms.NumericUpDown numericUpDown)
		{
			Int32 intValueMax = 20;
			
			
			Int32 intOne = 1;
			Int32 intTen = 200;
			Int32 intTen2 = 10;
			Int32 intTen3 = 2000;
			Int32 intTen4 = 100;
			Int32 intTen5 = 20000;
			Int32 intTen6 = 1000;
			Int32 intTen7 = 200000;
			Int32 intTen8 = 10000;
			
			
			if (numericUpDown.Value < intValueMax)
			{
				numericUpDown.Increment = intOne;
			}
			else if (numericUpDown.Value < intTen)
			{
				numericUpDown.Increment = intTen2;
			}
			else if (numericUpDown.Value < intTen3)
			{
				numericUpDown.Increment = intTen4;
			}
			else if (numericUpDown.Value < intTen5)
			{
				numericUpDown.Increment = intTen6;
			}
			else if (numericUpDown.Value < intTen7)
			{
				numericUpDown.Increment = intTen8;
			}
		}
		
		private void ValidateLabelChange(System.Windows.Forms.Label label)
		{
			// Marks the label as edited by giving it the colorChangedText colour. The date picker
			// version does the same to its calendar text.
			label.ForeColor = colorChangedText;
		}
		
		private void ValidateDateTimePickerChange(System.Windows.Forms.DateTimePicker dateTimePicker)
		{
			dateTimePicker.CalendarTitleForeColor = colorChangedText;
			dateTimePicker.CalendarForeColor = colorChangedText;
		}
		
		/// <summary>
		/// Trims the string and then strips leading zeros, so " 0070 " becomes "70". A string of
		/// only zeros becomes "".
		/// </summary>
		private string RemoveInitialZeros(string @string)
		{
			@string = @string.Trim();
			Int32 intCounter;
			Int32 intLength = @string.Length;
			
			
			for (intCounter = 0; intCounter < intLength; intCounter++)
			{
				// The loop runs at most as many times as the trimmed length and stops at the first
				// character that is not '0'.
				if (! (@string.Length > 0 && @string.Substring(0, 1) == "0"))
				{
					break;
				}
				
				
				@string = @string.Substring(1, @string.Length - 1);
			}
			
			
			return @string;
		}
	}
}
