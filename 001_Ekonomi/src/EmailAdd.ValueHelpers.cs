using BarcodeLib;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO.Compression;
using System.IO;
using System.Management;
using System.Net;
using System.Net.Mail;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Web.UI.DataVisualization.Charting;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using ZXing.Common;
using ZXing.QrCode.Internal;
using ZXing.QrCode;
using ZXing.Rendering;
using IO = System.IO;

namespace Ekonomi
{
	public partial class EmailAdd : System.Windows.Forms.Form
	{
		private void CheckFormValues(System.Windows.Forms.Form form, double ratioX, double ratioY)
		{
			//Keep the form in the visible area

			//Takes care of all situations like:
			//Less than minimum size
			//Larger than full resolution
			//Partly outside screen's visible area
			//Completely outside visible area
			//Prompts user if placed completely outside the visible area, so they can decide what to do

			//Get the size of the visible area
			const bool primary = true;
			Int32 totalWidth = 0;
			Int32 totalHeight = 700;

			Screen[] arrScreens = Screen.AllScreens;
			for (Int32 i = 0; i < arrScreens.Length; i++)
			{
				Screen oScreen = arrScreens[i];
				if (oScreen.Primary == primary)
				{
					totalHeight = oScreen.WorkingArea.Height;
				}
				// The widths of all screens are added together, which treats the screens as one
				// row side by side. The height used is the primary screen's only.
				totalWidth = oScreen.WorkingArea.Width + totalWidth; //Not doing what we want (visible width) when screens larger than primary and having the primary in the left-hand side position ?!?
			}
			//Restore to saved position if completely outside visible area
			if (totalWidth < form.Location.X + 3 || totalHeight < form.Location.Y + 3) //Use 3 instead of 0 because monitors are sometimes turned off and then 0 will not work for some reason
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
				DialogResult dresult_RestorePosition = MessageBox.Show(this, strMessage, GetMessageTitle(strMessage), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
				if (dresult_RestorePosition == DialogResult.No)
				{
					return;
				}
				form.Location = new System.Drawing.Point(3, 3);
			}

			//Keep form visible on right-hand width
			if (form.Width + form.Location.X > totalWidth)
			{
				Int32 x = totalWidth - form.Width; //Only use biggest of; 0 or x value
				if (x < 3) //do not use 0 in case monitor is turned off may cause problem
				{
					x = 3;
				}
				form.Location = new System.Drawing.Point(x, form.Location.Y);
			}
			//Keep form visible on right-hand height
			if (form.Height + form.Location.Y > totalHeight)
			{
				Int32 y = totalHeight - form.Height; //Only use biggest of; 0 or y value
				if (y < 3) //do not use 0 in case monitor is turned off may cause problem
					y = 3;

				form.Location = new System.Drawing.Point(form.Location.X, y);
			}

			//Keep form visible on left-hand width
			if (form.Location.X < SystemInformation.VirtualScreen.Left)
			{
				form.Location = new System.Drawing.Point(3, form.Location.Y);
			}
			//Keep form visible on left-hand height
			if (form.Location.Y < SystemInformation.VirtualScreen.Top)
			{
				form.Location = new System.Drawing.Point(form.Location.X, 3);
			}

			//Keep from size smaller than visible area
			if (form.Width > totalWidth)
			{
				Int32 widthTarget = totalWidth - 6; //One should have some space around the form after being resized, this does not have be platform independent, it is for convinience
				if (widthTarget < form.MinimumSize.Width)
				{
					widthTarget = form.MinimumSize.Width; //If the width now is smaller than the smallest allowed width, the form locatin horisontal will fail, because There are no space left to move the form into visible area on the horisontal axis
				}
				form.Size = new System.Drawing.Size(new System.Drawing.Point(widthTarget, form.Height));
			}
			if (form.Height > totalHeight)
			{
				Int32 heightTarget = totalHeight - 6; //One should have some space around the form after being resized, this does not have be platform independent, it is for convinience
				if (heightTarget < form.MinimumSize.Height)
				{
					heightTarget = form.MinimumSize.Height; //If the height now is smaller than the smallest allowed height, the form locatin vertical will fail, because There are no space left to move the form into visible area on the vertical axis
				}
				form.Size = new System.Drawing.Size(new System.Drawing.Point(form.Width, heightTarget));
			}

			//Adjust form to suggested size (minimum size) if the user has an UHD monitor but might later connect a small monitor
			if (autoScaleRatioX > 1 || autoScaleRatioY > 1)
			{
				// A form whose minimum and maximum sizes are equal is fixed-size and is left
				// alone.
				if (form.MinimumSize.Width == form.MaximumSize.Width && form.MinimumSize.Height == form.MaximumSize.Height)
				{
					return;
				}
				Int32 width, height;
				double scaleX, scaleY;

				// Only a share of the auto-scale growth is applied. Example: autoScaleRatioX 2
				// with ratioX 0.25 gives scale 1.25.
				scaleX = ((autoScaleRatioX - 1) * ratioX + 1);
				scaleY = ((autoScaleRatioY - 1) * ratioY + 1);

				width = form.MinimumSize.Width;
				height = form.MinimumSize.Height;
				if (form.MinimumSize.Width != form.MaximumSize.Width)
				{
					width = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * scaleX); //MinimimSize x scale
					if (width > form.MaximumSize.Width) //The result was to large, maximum size is then next size
					{
						// A MaximumSize of 0 means no maximum, so the scaled size is kept.
						if (form.MaximumSize.Width > 0) //There are a smaller maximum size
						{
							width = form.MaximumSize.Width;
						}
					}
				}
				if (form.MinimumSize.Height != form.MaximumSize.Height)
				{
					height = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * scaleY); //MinimimSize x scale
					if (height > form.MaximumSize.Height) //The result was to large, maximum size is then next size
					{
						if (form.MaximumSize.Height > 0) //There are a smaller maximum size
						{
							height = form.MaximumSize.Height;
						}
					}
				}

				//Finally ajust minimum size AFTER all change procedures have beeen performed
				form.MinimumSize = new System.Drawing.Size(width, height);
			}
		}

		private void CheckFormValues(System.Windows.Forms.Form form)
		{
			//Keep the form in the visible area
			CheckFormValues(form, 0.25, 0.50);
		}

		private string GetMod11(string number, string multipliers, string charX)
		{
			multipliers = OnlyKeepNumbersInString(multipliers);
			number = OnlyKeepNumbersInString(number);
			if (string.IsNullOrEmpty(number))
			{
				return "";
			}

			//Calculate control digit using Mod11-method
			int[] arrT;
			double dblB;
			int tvSum;
			Int16 i;
			Int16 t;
			Int16 l;
			Int16 n;
			//Make multiplier length at least the number length
			if (multipliers.Length > 0)
			{
				// Doubling runs until the string is at least as long as the number. Example:
				// number of 10 digits and "234567" doubles once, giving 12 characters.
				for (i = 0; multipliers.Length < number.Length; i++)
				{
					multipliers = multipliers + multipliers;
				}
			}

			arrT = new int[number.Length];
			for (i = 0; i < arrT.Length; i++)
			{
				arrT[i] = 0;
			}
			for (l = 0; l < number.Length; l++)
			{
				//Digits in reversed order
				arrT[l] = Convert.ToInt32(number.Substring(number.Length - l - 1, 1));
			}

			//Calculate number * multipliers all together
			n = 2;
			tvSum = 0;
			if (multipliers == "")
			{
				for (l = 0; l < arrT.Length; l++)
				{
					// Default weights run 2,3,4,5,6,7 and then start again at 2, beginning at the
					// rightmost digit.
					tvSum = arrT[l] * n + tvSum;
					n = (Int16)(n + 1);
					n = n <= 7 ? n : (Int16)2;
				}
			}
			else
			{
				for (t = 0; t < arrT.Length; t++)
				{
					// Multiplier t pairs with the t-th digit counted from the right, so the
					// multiplier string is read from the rightmost digit outward.
					tvSum = Convert.ToInt32(multipliers.Substring(t, 1)) * arrT[t] + tvSum;
				}
			}

			//Calculate the remainder
			dblB = Convert.ToDouble(tvSum) / 11 - Convert.ToDouble(tvSum / 11);
			// A remainder of zero gives check digit "0", not 11. The tolerance absorbs floating
			// point error.
			if (dblB < 0.001 && dblB > -0.001)
			{
				return "0";
			}

			// Turns the fraction back into 11 minus the remainder. Example: 0.1818 gives 11 - 2 =
			// 9. Convert.ToInt16 rounds the result to the nearest whole number.
			dblB = 11 - dblB * 11;

			//Control digit 10 is replaced by a character (see: http://no.wikipedia.org/wiki/MOD11)
			if (Convert.ToInt16(dblB) == 10)
			{
				// With the default weights, "12345" gives tvSum 55, remainder 0 and check digit
				// "0". A check value of 10 cannot be written as one digit, so charX is returned
				// instead.
				return charX;
			}
			else
			{
				return Convert.ToInt16(dblB).ToString();
			}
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

		private string GetIntFromString(string @string)
		{
			return GetIntFromString(@string, false, 0);
		}

		private string GetIntFromString(string @string, bool allowNegative, Int64 max, Int64 min)
		{
			string strTemp;
			Int64 temp;
			Int16 i;
			string strNew;
			// Only allowNegative or a negative min lets a leading minus through.
			Boolean allowNeg = min < 0 || allowNegative ? true : false;

			//Removes all unwanted letter from input-string (value)
			@string = @string.Trim();
			strNew = "";
			for (i = 0; i < @string.Length; i++)
			{
				strTemp = @string.Substring(i, 1);
				// A minus sign is kept only as the first character after trimming. Every other
				// non-digit is dropped, so "1a2-3" becomes "123".
				if (strTemp == "0" || strTemp == "1" || strTemp == "2" || strTemp == "3" || strTemp == "4" || strTemp == "5" || strTemp == "6" || strTemp == "7" || strTemp == "8" || strTemp == "9" || (strTemp == "-" && allowNeg == true && i == 0))
				{
					//Allows ONLY numeric values
					strNew = strNew + strTemp;
				}
			}

			//Limits the value between min and max (allow 0 for no maximum)
			if (max > 0 || min < 0)
			{
				temp = 0;
				try
				{
					// If conversion fails (empty text, a lone "-", or a value beyond Int64), temp
					// stays 0 and is then clamped.
					temp = Convert.ToInt64(strNew);
				}
				catch (Exception)
				{
				}
				// With max 0 and a negative min, every positive value is clamped to 0.
				if (temp > max)
				{
					temp = max;
				}
				else if (temp < min)
				{
					temp = min;
				}
				strNew = temp.ToString();
			}

			//Returns the new value
			return strNew;
		}

		private string GetIntFromString(string @string, bool allowNegative, Int64 max)
		{
			//Calls the next function with correct minimum size
			bool allowNeg = true;
			if (allowNegative == allowNeg)
			{
				// When negatives are allowed, the range is symmetric: -max to max.
				return GetIntFromString(@string, true, max, - max);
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

		private string GetDoubleFromString(string @string, bool allowNegative, double max)
		{
			//Removes all unwanted letter from input-string (value)
			string strTemp;
			@string = @string.Trim();
			string strNew = "";
			Int16 i;
			double dblTemp;
			double dblMin;
			// Formatting 12.34 with the current culture shows whether that culture writes "," or
			// "." as its decimal separator.
			double dblSepTest = 12.34; //Formatted with the current culture to find its decimal separator
			string strFormatted = dblSepTest.ToString();
			bool decSepFound = false;

			for (i = 0; i < @string.Length; i++)
			{
				strTemp = @string.Substring(i, 1);
				// Either "," or "." is accepted, but only the first one seen. A later separator is
				// dropped, so "1.234,5" becomes "1.2345".
				if (strTemp == "0" || strTemp == "1" || strTemp == "2" || strTemp == "3" || strTemp == "4" || strTemp == "5" || strTemp == "6" || strTemp == "7" || strTemp == "8" || strTemp == "9" || (strTemp == "-" && allowNegative == true && i == 0) || ((strTemp == "." || strTemp == ",") && decSepFound == false))
				{
					//Allows ONLY numeric values (strTemp)
					strNew = strNew + strTemp;
					//Recognize separator
					if (strTemp == "." || strTemp == ",")
					{
						decSepFound = true;
					}
				}
			}

			//Limits the value to max (and to -max if allowNegative is set to true, allow 0 for no maximum)
			if (max != 0)
			{
				//Make correct symbol if the decimal separator is miss matched
				if (strFormatted.Contains(","))
				{
					strNew = strNew.Replace(".", ",");
				}
				else if (strFormatted.Contains("."))
				{
					strNew = strNew.Replace(",", ".");
				}

				dblTemp = 0;
				try
				{
					// On a failed conversion, such as "" or "-", the value falls back to 0 before
					// clamping.
					dblTemp = Convert.ToDouble(strNew);
				}
				catch (Exception)
				{
				}
				if (dblTemp > max)
				{
					dblTemp = max;
				}

				if (allowNegative == true)
				{
					dblMin = -max;
					if (dblTemp < dblMin)
					{
						dblTemp = dblMin;
					}
				}
				else
				{
					if (dblTemp < 0)
					{
						dblTemp = 0;
					}
				}

				strNew = dblTemp.ToString();
			}

			//Returns the new value
			return strNew;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private bool CheckIntString(string @string)
		{
			//Check if the text (@string) is numeric
			Int16 i;
			string text10;
			Int16 max;
			// Texts shorter than 12 characters are parsed directly. Only values above zero count,
			// so "0", "-5" and "" return false.
			if (@string.Length < 12)
			{
				//Short text can be converted directly
				try
				{
					//Check if the number is positive
					if (Convert.ToInt64(@string) > 0)
					{
						return true;
					}
					else
					{
						return false;
					}
				}
				catch (Exception)
				{
					return false;
				}
			}
			//Check if the text is numeric more thoroughly (we don't know the size of the number)
			//Splits into 10-character blocks and analyses each
			//	which handles numbers longer than int64
			//Make sure the last block has 10 characters
			max = (Int16)(@string.Length / 10 + 1);
			@string = @string + "000000000000000000000";
			for (i = 0; i < max; i++)
			{
				text10 = @string.Substring(i * 10, 10);
				try
				{
					// Each block only needs to parse as Int64. A leading sign or surrounding
					// spaces inside a block can still be accepted.
					Convert.ToInt64(text10);
				}
				catch (Exception)
				{
					return false;
				}
			}
			return true;
		}

		private void RemoveSelectedItems(System.Windows.Forms.ListView listView)
		{
			Int32 i;
			const bool yes = true;

			Int32 index = listView.Items.Count - 1;
			// Items are removed from the end backwards so that removing one does not shift the
			// indexes still to be visited.
			for (i = listView.Items.Count - 1; i > - 1; i--)
			{
				if (listView.Items[i].Selected == yes)
				{

					// index ends at the lowest removed position. After removal, the item that
					// moved into that slot is selected, or the last item if the slot is now past
					// the end.
					if (i >= index)
					{
						index = index;
					}
					else
					{
						index = i;
					}
					listView.Items.RemoveAt(i);
				}
			}

			if (listView.Items.Count >= 1)
			{
				if (listView.Items.Count - 1 < index)
				{
					listView.Items[listView.Items.Count - 1].Selected = true;
				}
				else
				{
					listView.Items[index].Selected = true;
				}
				listView.Select();
			}
		}

		private string GetInformationOsVersion()
		{
			//Get information about current version of the operating system
			string s;
			Int16 majNum;
			Int16 minNum;
			Int16 buildNum;
			int revNum;

			System.OperatingSystem osInfo = System.Environment.OSVersion;
			switch (osInfo.Platform)
			{
			case PlatformID.Win32NT:
				s = "Win32NT";
				break;
			case PlatformID.Win32S:
				s = "Win32S";
				break;
			case PlatformID.Win32Windows:
				s = "Win32Windows";
				break;
			default:
				s = "WinCE";
				break;
			}
			System.Version ver = osInfo.Version;
			if (ver != null)
			{
				buildNum = (Int16)ver.Build;
				majNum = (Int16)ver.Major;
				minNum = (Int16)ver.Minor;
				// Revision number is read from the OS version
				revNum = ver.Revision;

				s = s + " " + majNum.ToString() + "." + minNum.ToString() + "." + revNum.ToString() + "." + buildNum.ToString();
				if (majNum == 4)
				{
					switch (minNum)
					{
					case 1 :
						s = s + " (WinNT)";
						break;
					case 10 :
						s = s + " (Windows 98)";
						break;
					case 90 :
						s = s + " (Windows Me)";
						break;
					}
				}
				else if (majNum == 5)
				{
					switch (minNum)
					{
					case 0 :
						s = s + " (Windows 2000)";
						break;
					case 1 :
						if (buildNum == 2600)
						{
							s = s + " (Windows XP)";
						}
						break;
					case 2 :
						if (buildNum == 3790)
						{
							s = s + " (Windows XP 64-bit)";
						}
						break;
					}
				}
				else if (majNum == 6)
				{
					switch (minNum)
					{
					case 0 :
						if (buildNum == 6000)
						{
							s = s + " (Vista / Win2008Server)";
						}
						break;
					case 1 :
						// This test compares the OS build.
						if (buildNum >= 7600)
						{
							s = s + " (Windows 7 / Win2008Server R2)";
						}
						break;
					case 2 :
						s = s + " (Windows 8 / Win2012Server)";
						break;
					case 3 :
						s = s + " (Windows 8.1 / Win2012Server R2)";
						break;
					}
				}
				else if (majNum == 10)
				{
					s = s + " (Windows 10)";
				}
			}
			return s;
		}

		private string GetInformationIpAddress()
		{
			//Get IP adress for local computer (not local host)
			string[] ipAdressChars;
			Int16 i;
			string hostNameIP;
			string hostNameWords;
			IPHostEntry hostInfo;
			string st = "";
			try
			{
				st = System.Net.Dns.GetHostName();
			}
			catch (Exception exc)
			{
				DateTime dt = DateTime.Now;
				SaveErrorLogEntry(dt, "Exception on System::Net::Dns::GetHostName()", exc.Message);
				return "";
			}
			// GetHostEntry is outside the try block, so a lookup failure escapes to the caller.
			hostInfo = System.Net.Dns.GetHostEntry(st);
			for (i = 0; i < hostInfo.AddressList.Length; i++)
			{
				hostNameIP = hostInfo.AddressList[i].ToString();
				// The loop stops at the first loopback address found, even if a usable address
				// comes later in the list.
				if (hostNameIP == "127.0.0.1")
				{
					//Local host found, no adress returned
					return "";
				}
				else
				{
					hostNameWords = hostNameIP.Replace(".", " ");
					// Only dotted four-part addresses pass, so IPv6 addresses, which have no dots,
					// are skipped.
					if (CountWords(hostNameWords) == 4)
					{
						ipAdressChars = new string[4];
						ipAdressChars = GetWords(hostNameWords);
						if (ipAdressChars[0].Length < 4 && ipAdressChars[1].Length < 4 && ipAdressChars[2].Length < 4 && ipAdressChars[3].Length < 4)
						{
							try
							{
								// Convert.ToInt16 throws on non-numeric parts. The catch then
								// moves on to the next address.
								if (Convert.ToInt16(ipAdressChars[0]) < 1000 && Convert.ToInt16(ipAdressChars[1]) < 1000 && Convert.ToInt16(ipAdressChars[2]) < 1000 && Convert.ToInt16(ipAdressChars[3]) < 1000)
								{
									return hostNameIP;
								}
							}
							catch (Exception)
							{
								//Continue
							}
						}
					}
				}
			}

			//No local computer IP-adress was returned
			return "";
		}

		private string ProperSqlString(string text, Int32 maxLength)
		{
			//Returns blank string if text is empty
			if (text == null)
			{
				return "";
			}

			// Apostrophes become acute accents and curly braces become parentheses, so these
			// characters never reach the stored text.
			text = text.Replace("'", "´");
			text = text.Replace("'", "´");

			text = text.Replace("{", "(");
			text = text.Replace("}", ")");

			// Text is cut to maxLength characters after the replacements. Each replacement is one
			// character for one, so the length does not change.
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
			//Calculates price with discount in percentages between 0-100

			double temp;

			//Calculate discount (% between 0-100)
			discount = (100 - discount) / 100;

			// When billIntervallDays is below 1, the price is monthly: amount × months × price /
			// 12. Example: 2 × 3 × 100 × 0.9 / 12 = 45.
			if (billIntervallDays < 1) //means 0 or less, but 0 is not practical
			{
				//Price based on months
				temp = (amount * billIntervall * price) * discount / 12; //sensitive to rounding offs, have to use float point and round off later
			}
			else
			{
				//Price based on days instead of months
				temp = (amount * billIntervallDays * price) * discount / 366; //Starting point is a leap year (366 days)
			}

			//Now round off the price
			return Convert.ToDouble(Convert.ToInt64(temp * 100)) / 100;
		}

		private Double CalculatePriceInclVat(Double price, Double vat)
		{
			//Returns the price including vat
			return (vat + 100) * price / 100;
		}

		/// <summary>
		/// This is the inverse of CalculatePriceInclVat. Example: 125 at 25 % VAT gives 100.
		/// </summary>
		private Double CalculatePriceExclVat(Double priceIncl, Double vat)
		{
			//Returns the price excluding vat
			return 100 / (vat + 100) * priceIncl;
		}

		private double CalculateVat(double price, double vat)
		{
			//Returns vat from a price, remove reminders
			return Convert.ToDouble(Convert.ToInt64(((price * vat) / 100) * 100)) / 100;
		}

		private double CalculateServicePrice(double price, double amount, double discount)
		{
			//Discount uses percentages between 0-100
			//Calculate total service and resulting discount (removing reminders)
			return Convert.ToDouble(Convert.ToInt64((price * amount) * ((100 - discount) / 100) * 100)) / 100;
		}

		private string[] IncreaseStringArray(string[] oldArray, int increase)
		{
			//Create a new array, increasing it to a new size
			int j;
			int i;
			string[] newArray;

			// Existing items keep their indexes. New slots get "", 0, false, or the current time
			// for dates. A negative increase throws for a result below zero length and drops the
			// tail otherwise.
			int UBoundArray = oldArray.Length;

			newArray = new string[UBoundArray + increase];

			for (i = 0; i < UBoundArray; i++)
			{
				newArray[i] = oldArray[i];
			}

			//Set empty value at new lines
			j = oldArray.Length;
			while (j < newArray.Length)
			{
				newArray[j] = "";
				j++;
			}

			//Return the array
			return newArray;
		}

		private int[] IncreaseInt32Array(int[] oldArray, int increase)
		{
			//Create a new array, increasing it to a new size
			int j;
			int i;
			int[] newArray;

			int UBoundArray = oldArray.Length;

			newArray = new int[UBoundArray + increase];

			for (i = 0; i < UBoundArray; i++)
			{
				newArray[i] = oldArray[i];
			}

			//Set empty value at new lines
			j = oldArray.Length;
			while (j < newArray.Length)
			{
				newArray[j] = 0;
				j++;
			}

			//Return the array
			return newArray;
		}

		private Int16[] IncreaseInt16Array(Int16[] oldArray, int increase)
		{
			//Create a new array, increasing it to a new size
			int j;
			int i;
			Int16[] newArray;

			int UBoundArray = oldArray.Length;

			newArray = new Int16[UBoundArray + increase];

			for (i = 0; i < UBoundArray; i++)
			{
				newArray[i] = oldArray[i];
			}

			//Set empty value at new lines
			j = oldArray.Length;
			while (j < newArray.Length)
			{
				newArray[j] = 0;
				j++;
			}

			//Return the array
			return newArray;
		}

		private Int64[] IncreaseInt64Array(Int64[] oldArray, int increase)
		{
			//Create a new array, increasing it to a new size
			int j;
			int i;
			Int64[] newArray;

			int UBoundArray = oldArray.Length;

			newArray = new Int64[UBoundArray + increase];

			for (i = 0; i < UBoundArray; i++)
			{
				newArray[i] = oldArray[i];
			}

			//Set empty value at new lines
			j = oldArray.Length;
			while (j < newArray.Length)
			{
				newArray[j] = 0;
				j++;
			}

			//Return the array
			return newArray;
		}

		private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
		{
			//Create a new array, increasing it to a new size
			int j;
			int i;
			bool[] newArray;

			int UBoundArray = oldArray.Length;

			newArray = new bool[UBoundArray + increase];

			for (i = 0; i < UBoundArray; i++)
			{
				newArray[i] = oldArray[i];
			}

			//Set empty value at new lines
			j = oldArray.Length;
			while (j < newArray.Length)
			{
				newArray[j] = false;
				j++;
			}

			//Return the array
			return newArray;
		}

		private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
		{
			//Create a new array, increasing it to a new size
			int j;
			int i;
			DateTime[] newArray;

			int UBoundArray = oldArray.Length;

			newArray = new DateTime[UBoundArray + increase];

			for (i = 0; i < UBoundArray; i++)
			{
				newArray[i] = oldArray[i];
			}

			//Set current time at new lines
			j = oldArray.Length;
			while (j < newArray.Length)
			{
				// New date slots get the time at which this loop runs, not a default DateTime.
				newArray[j] = DateTime.Now;
				j++;
			}

			//Return the array
			return newArray;
		}

		private double[] IncreaseDoubleArray(double[] oldArray, int increase)
		{
			//Create a new array, increasing it to a new size
			int j;
			int i;
			double[] newArray;

			int UBoundArray = oldArray.Length;

			newArray = new double[UBoundArray + increase];

			for (i = 0; i < UBoundArray; i++)
			{
				newArray[i] = oldArray[i];
			}

			//Set empty value at new lines
			j = oldArray.Length;
			while (j < newArray.Length)
			{
				newArray[j] = 0;
				j++;
			}

			//Return the array
			return newArray;
		}

		private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
		{
			//Retrieve the last end date of an order agreement
			DateTime agreementEnd;
			DateTime cancelEnd;
			Int16 i;

			if (canceled == false)
			{
				//Not canceled: add the agreement length 100 times (as good as forever)
				return agreementStart.AddMonths(length * 100);
			}

			//Get the end dates from the cancel and agreement date
			agreementEnd = agreementStart.AddMonths(length);
			cancelEnd = cancelDate.AddMonths(cancelTime);

			//Extend the agreement period until it passes the cancel end (limited number of rounds)
			for (i = 0; i < 999; i++)
			{
				if (cancelEnd > agreementEnd)
				{
					agreementEnd = agreementStart.AddMonths(length * (i + 2));
				}
			}
			return agreementEnd;
		}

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
			//Converts an e-mail address into an explainative text
			Int16 i;
			string newAddress;
			string[] words;
			string atString = address;
			// An address without a dot is returned as it is.
			if (!address.Contains("."))
			{
				return address;
			}
			address = address.Replace(".", " ");
			for (i = 0; i < address.Length; i++)
			{
				if (address.Substring(i, 1) == "@")
				{
					// Only the local part before "@" is kept, with its dots already turned into
					// spaces.
					address = address.Substring(0, i);
					break;
				}
			}
			if (String.IsNullOrEmpty(address.Trim()))
			{
				return atString;
			}
			words = GetWords(address, " ");
			newAddress = "";
			for (i = 0; i < words.Length; i++)
			{
				// Only words longer than 4 characters that hold no ":", "/" or "," are kept. If
				// none are left, the original address is returned.
				if (words[i].Length > 4 && !words[i].Contains(":") && !words[i].Contains("/") && !words[i].Contains(","))
				{
					if (newAddress != "")
					{
						newAddress = newAddress + " ";
					}
					newAddress = newAddress + words[i];
				}
			}
			if (newAddress == "")
			{
				return atString;
			}
			return newAddress;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
		{
			//Saves an error log entry, retrying a number of times if the file is busy
			FileStream e = null;
			BinaryWriter bw;

			// Opening fails while another process holds the file. Each failure waits
			// timeBetweenSaveLoad before the next try, up to maxSaveAttempts tries.
			for(int i = 0; i < maxSaveAttempts; i++)
			{
				try
				{
					e = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);
					bw = new BinaryWriter(e);
					// Each entry is three length-prefixed strings, so a reader must read them back
					// in the same order.
					bw.Write(dateTime.ToString());
					bw.Write(internalError);
					bw.Write(exceptionError);
					e.Close();
					return true;
				}
				catch (Exception)
				{
					try
					{
						// e is still null if the FileStream constructor threw, so this Close
						// throws and is swallowed.
						e.Close();
					}
					catch (Exception)
					{
						//Has no means of being saved
					}
					//Wait before the next attempt
                    System.Threading.Thread.Sleep(timeBetweenSaveLoad);
				}
			}
            try
            {
                e.Close();
            }
            catch (Exception)
            {
                //Has no means of being saved
            }
            return false;
		}

		public void ProcessStart()
		{
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
		}

		public void ProcessStop()
		{
			this.Cursor = System.Windows.Forms.Cursors.Default;
		}

		private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
		{
			//Detect the decimal separator in use (both , and . are in use)
			const bool yes = true;
			string strBase;
			double dblTemp1 = 0.0;
			// Formatting 1.2 shows the culture's decimal separator. Both separators in the
			// formatted prices are mapped to it before parsing.
			strBase = Convert.ToString(1.2);
			string decSep = "";
			if (strBase.Contains(",") == yes)
			{
				decSep = ",";
			}
			else if (strBase.Contains(".") == yes)
			{
				decSep = ".";
			}
			//Difference between the price including vat and its parts, each formatted as a price
			dblVat = Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", decSep).Replace(".", decSep));
			dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", decSep).Replace(".", decSep));
			// The result is the rounded total minus its rounded parts, which is the rounding
			// difference to show.
			dblTemp1 = Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", decSep).Replace(".", decSep)) - dblVat - dblPriceExcl;
			if (dblTemp1 > 0.0)
			{
				// The small nudge keeps a later 2-decimal rounding from losing the difference to
				// floating point error.
				dblTemp1 = dblTemp1 + 0.00001;
			}
			else if (dblTemp1 < 0.0)
			{
				dblTemp1 = dblTemp1 - 0.00001;
			}
			return dblTemp1;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private bool CheckValidInternetCharacters(string @string, bool email)
		{
			//Checks that all characters are allowed in an e-mail address or link hostname
			const bool yes = true;
			byte tempValue;

			// ASCII encoding turns every non-ASCII character into 63 ("?"), which is in the
			// allowed set. Because of that, the tests for values above 127 are never met.
			byte[] byteValue = ASCIIEncoding.ASCII.GetBytes(@string);
			int index;
			int upper = byteValue.Length;
			for (index = 0; index < upper; index++)
			{
				tempValue = byteValue[index];
				if (tempValue == 46
					||
					(tempValue > 64 && tempValue < 91)
					||
					(tempValue > 96 && tempValue < 123)
					||
					(tempValue > 47 && tempValue < 58)
					||
					tempValue == 33
					||
					(tempValue > 34 && tempValue < 40)
					||
					tempValue == 42
					||
					tempValue == 43
					||
					tempValue == 45
					||
					tempValue == 47
					||
					tempValue == 61
					||
					tempValue == 63
					||
					tempValue == 64 && email == yes
					||
					tempValue == 95
					||
					(tempValue > 93 && tempValue < 97)
					||
					(tempValue > 122 && tempValue < 127)
					||
					tempValue == 140
					||
					tempValue == 142
					||
					tempValue == 156
					||
					tempValue == 158
					||
					tempValue == 159
					||
					tempValue > 191)
				{
					//Valid character, continue
				}
				else
				{
					//Invalid character found, abort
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

		private void NumericUpDownSetIncrement(System.Windows.Forms.NumericUpDown numericUpDown)
		{
			const Int32 incrementLevel1Value = 20;
			const Int32 incrementLevel2Value = 200;
			const Int32 incrementLevel3Value = 2000;
			const Int32 incrementLevel4Value = 20000;
			const Int32 incrementLevel5Value = 200000;

			const Int32 incrementLevel1NewValue = 1;
			const Int32 incrementLevel2NewValue = 10;
			const Int32 incrementLevel3NewValue = 100;
			const Int32 incrementLevel4NewValue = 1000;
			const Int32 incrementLevel5NewValue = 10000;

			//Increases the increment when the value gets larger
			if (numericUpDown.Value < (decimal)incrementLevel1Value)
			{
				numericUpDown.Increment = (decimal)incrementLevel1NewValue;
			}
			else if (numericUpDown.Value < (decimal)incrementLevel2Value)
			{
				numericUpDown.Increment = (decimal)incrementLevel2NewValue;
			}
			else if (numericUpDown.Value < (decimal)incrementLevel3Value)
			{
				numericUpDown.Increment = (decimal)incrementLevel3NewValue;
			}
			else if (numericUpDown.Value < (decimal)incrementLevel4Value)
			{
				numericUpDown.Increment = (decimal)incrementLevel4NewValue;
			}
			else if (numericUpDown.Value < (decimal)incrementLevel5Value)
			{
				numericUpDown.Increment = (decimal)incrementLevel5NewValue;
			}
		}

		private void ValidateLabelChange(System.Windows.Forms.Label label)
		{
			label.ForeColor = colorChangedText;
		}

		private void ValidateDateTimePickerChange(System.Windows.Forms.DateTimePicker dateTimePicker)
		{
			dateTimePicker.CalendarTitleForeColor = colorChangedText;
			dateTimePicker.CalendarForeColor = colorChangedText;
		}

		private string RemoveInitialZeros(string @string)
		{
			//Remove leading zeros (until any other character than 0 is found)
			int i;
			int max;

			@string = @string.Trim();
			max = @string.Length;
			// Leading zeros are stripped one at a time, so "000" becomes "" and "007" becomes "7".
			for (i = 0; i < max; i++)
			{
				if (@string.Length <= 0 || @string.Substring(0, 1) != "0")
				{
					break;
				}
				//Remove one character and iterate
				@string = @string.Substring(1, @string.Length - 1);
			}
			return @string;
		}
	}
}
