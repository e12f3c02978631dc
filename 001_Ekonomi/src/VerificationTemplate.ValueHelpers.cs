/*
 * Helper members of the verification form: keeping a window on screen, Mod 11 check digits,
 * lenient parsing of integers and decimals with optional clamping, price and VAT arithmetic
 * rounded to cents, array growing, list-view removal, system information, string clean-up, a
 * binary error log and small control tweaks. The methods are independent and need no call order.
 * They share form state: selectedLanguage picks the message text, colorChangedText marks edited
 * controls, and binDirectory, maxSaveAttempts and timeBetweenSaveLoad control the error log.
 * GetInformationIpAddress writes to that log through SaveErrorLogEntry when the host name lookup
 * fails.
 */
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

using System;

using BarcodeLib;

namespace Ekonomi 
{
	public partial class VerificationTemplate : Form
	{
		#region Check form values
		
		/// <summary>
		/// Moves and shrinks the form to fit the desktop, then widens MinimumSize when
		/// autoScaleRatioX or autoScaleRatioY is above 1. ratioX and ratioY set what share of that
		/// auto scale growth is applied to the minimum size. A margin of 3 px is kept from the
		/// edges when the form is moved, and 6 px in total when it is shrunk.
		/// </summary>
		private void CheckFormValues(Form form, double ratioX, double ratioY)
		{
			//Check that the form is within the screen borders
			bool boolPrimaryScreenOnlyMaxBorder = true;
			int screenWidth = 0;
			// Used as the height limit if no screen reports itself as primary.
			int screenHeight = 700;
			Screen[] screenArray;
			Screen screen;
			{
				int count = 0;

				screenArray = Screen.AllScreens;
				// The width limit is the sum of the working-area widths of every screen, so
				// side-by-side monitors count as one wide desktop. The height limit comes only
				// from the primary screen's working area.
				for (count = 0; count < screenArray.Length; count++)
				{
					screen = screenArray[count];

					if (screen.Primary == boolPrimaryScreenOnlyMaxBorder)
					{
						Rectangle totalScreenArea = screen.WorkingArea;
						int primaryWidth = totalScreenArea.Width;
						
						totalScreenArea = screen.WorkingArea;
						screenHeight = totalScreenArea.Height;
					}

					Rectangle workingArea = screen.WorkingArea;
					screenWidth += workingArea.Width;
				}
			}

			string message;
			if (this.selectedLanguage == "en")
				message = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
			else if (this.selectedLanguage == "no")
				message = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
			else if (this.selectedLanguage == "de")
				message = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
			else if (this.selectedLanguage == "fi")
				message = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
			else
				message = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";

			// Treated as lost when the top-left corner lies more than 3 px beyond the width or
			// height limit.
			if (form.Location.X + 3 > screenWidth || form.Location.Y + 3 > screenHeight)
			{
				// Answering No leaves the form untouched and also skips the edge, size and
				// minimum-size steps below.
				if (MessageBox.Show(this, message, GetMessageTitle(message), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				{
					return;
				}

				form.Location = new Point(3, 3);
			}

			// Pulls a right edge that overhangs the limit back inside it. The new X never goes
			// below 3, even when the form is wider than the desktop.
			if (form.Width + form.Location.X > screenWidth)
			{
				int tempPoint = screenWidth - form.Width;
										
				if (tempPoint < 3)
				{
					tempPoint = 3;
				}
						
				form.Location = new Point(tempPoint, form.Location.Y);
			}
			
			if (form.Height + form.Location.Y > screenHeight)
			{
				int tempPoint = screenHeight - form.Height;
										
				if (tempPoint < 3)
				{
					tempPoint = 3;
				}
						
				form.Location = new Point(form.Location.X, tempPoint);
			}

			// A corner left of or above the virtual screen's origin is reset to 3 on that axis
			// only.
			if (form.Location.X < SystemInformation.VirtualScreen.Left)
			{
				form.Location = new Point(3, form.Location.Y);
			}
			
			if (form.Location.Y < SystemInformation.VirtualScreen.Top)
			{
				form.Location = new Point(form.Location.X, 3);
			}
			
			// An oversized form is shrunk to the limit minus 6 px, but never below its
			// MinimumSize.
			if (form.Width > screenWidth)
			{
				int x = screenWidth - 6;
				
				if (x < form.MinimumSize.Width)
				{
					x = form.MinimumSize.Width;
				}

				form.Size = new Size(new Point(x, form.Height));
			}

			if (form.Height > screenHeight)
			{
				int y = screenHeight - 6;
				
				if (y < form.MinimumSize.Height)
				{
					y = form.MinimumSize.Height;
				}

				form.Size = new Size(new Point(form.Width, y));
			}
			
			// Only resizable axes (minimum differs from maximum) are changed. Example:
			// autoScaleRatioX 1.5 and ratioX 0.25 give ratioXMod 1.125, so a minimum width of 400
			// becomes 450. A MaximumSize of 0 on an axis means no cap there.
			if (this.autoScaleRatioX > 1 || this.autoScaleRatioY > 1)
			{
				if (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height)
				{
					double ratioXMod = (this.autoScaleRatioX - 1) * ratioX + 1;
					double ratioYMod = (this.autoScaleRatioY - 1) * ratioY + 1;

					int autoScaleMinX = form.MinimumSize.Width;
					int autoScaleMinY = form.MinimumSize.Height;

					if (form.MinimumSize.Width != form.MaximumSize.Width)
					{
						autoScaleMinX = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * ratioXMod);
						
						if (autoScaleMinX > form.MaximumSize.Width && form.MaximumSize.Width > 0)
						{
							autoScaleMinX = form.MaximumSize.Width;
						}
					}

					if (form.MinimumSize.Height != form.MaximumSize.Height)
					{
						autoScaleMinY = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * ratioYMod);
						
						if (autoScaleMinY > form.MaximumSize.Height && form.MaximumSize.Height > 0)
						{
							autoScaleMinY = form.MaximumSize.Height;
						}
					}
					
					form.MinimumSize = new Size(autoScaleMinX, autoScaleMinY);
				}
			}
		}
		
		/// <summary>
		/// Applies a quarter of the horizontal and half of the vertical auto scale growth to the
		/// minimum size.
		/// </summary>
		private void CheckFormValues(Form form)
		{
			CheckFormValues(form, 0.25, 0.5);
		}
		
		#endregion
		#region Calculate checksum
		
		/// <summary>
		/// Computes a Mod 11 check digit over the digits of number; any non-digits in number and
		/// multipliers are dropped first. It returns "" for no digits, "0" when the weighted sum
		/// divides by 11, charX when 11 minus the remainder is 10, and otherwise that difference as
		/// a digit.
		/// </summary>
		private string GetMod11(string number, string multipliers, string charX)
		{
			int count;
			int[] numberArray;
			double ddResidual;
			int iResidual;
			short iWeight;
			short count2;
			short count3;
			int number2;
			int count4;

			multipliers = OnlyKeepNumbersInString(multipliers);
			number = OnlyKeepNumbersInString(number);
			
			if (String.IsNullOrEmpty(number))
			{
				return "";
			}
			
			// Repeats the multiplier digits by doubling until there are at least as many as number
			// has digits. Example: "21" against five digits becomes "21212121".
			if (multipliers.Length > 0)
			{
				for (count = 0; multipliers.Length < number.Length; count++)
				{
					multipliers = multipliers + multipliers;
				}
			}
			
			numberArray = new int[number.Length];
			
			for (count3 = 0; count3 < numberArray.Length; count3++)
			{
				numberArray[count3] = 0;
			}
			
			// Stores the digits reversed, so index 0 holds the rightmost digit and weighting
			// starts there.
			for (count2 = 0; count2 < number.Length; count2++)
			{
				numberArray[(int)count2] = Convert.ToInt32(number.Substring((number.Length - (int)count2) - 1, 1));
			}
			
			iWeight = 2;
			iResidual = 0;
			
			// Default weights cycle 2,3,4,5,6,7 from the rightmost digit. Example: "123" gives 3*2
			// + 2*3 + 1*4 = 16; 16 mod 11 = 5; 11 - 5 = 6; so "6" is returned.
			if (multipliers == "")
			{
				iResidual = 0;
				
				for (count4 = 0; count4 < numberArray.Length; count4++)
				{
					iResidual = numberArray[(int)count4] * iWeight + iResidual;
					iWeight = (short)(iWeight + 1);
					if (iWeight > 7)
					{
						iWeight = 2;
					}
				}
			}
			else
			{
				// The first multiplier digit applies to the rightmost number digit, because
				// numberArray is reversed.
				for (count = 0; count < numberArray.Length; count++)
				{
					iResidual = Convert.ToInt32(multipliers.Substring(count, 1)) * numberArray[count] + iResidual;
				}
			}
			
			// The sum is never negative, so this difference is the fractional part of sum/11,
			// which equals remainder/11. The 0.001 band absorbs floating-point error for remainder
			// 0.
			ddResidual = Convert.ToDouble(iResidual) / 11d;
			
			ddResidual = ddResidual - Convert.ToDouble(iResidual / 11);
	
			if (ddResidual < 0.001 && ddResidual > -0.001)
			{
				return "0";
			}
			
			// Gives 11 minus the remainder as a double. Convert.ToInt16 rounds it back to an exact
			// whole number from 1 to 10.
			ddResidual = 11 - (ddResidual * 11);
			
			if (Convert.ToInt16(ddResidual) == 10)
			{
				return charX;
			}
			
			number2 = Convert.ToInt16(ddResidual);
			return number2.ToString();
		}
		
		private string GetMod11(string number, string multipliers)
		{
			return GetMod11(number, multipliers, "X");
		}
		
		private string GetMod11(string number)
		{
			return GetMod11(number, "", "X");
		}
		
		#endregion
		#region Get integer from string
		
		private string GetIntFromString(string @string, bool allowNegative)
		{
			return GetIntFromString(@string, allowNegative, 0L);
		}
		
		private string GetIntFromString(string @string)
		{
			return GetIntFromString(@string, false, 0L);
		}
		
		/// <summary>
		/// Keeps digits only, plus a leading "-" when allowNegative is set or min is negative.
		/// Clamping happens only when max &gt; 0 or min &lt; 0, so with max 0 and min 0 the raw
		/// digit string, possibly empty, is returned.
		/// </summary>
		private string GetIntFromString(string @string, bool allowNegative, long max, long min)
		{
			bool minusAllowed;
			// A negative min forces the minus sign to be allowed even when allowNegative is false.
			if (min < 0L || allowNegative)
			{
				minusAllowed = true;
			}
			else
			{
				minusAllowed = false;
			}

			@string = @string.Trim();

			string returnValue = "";
			short count = 0;
			
			while (count < @string.Length)
			{
				string tempString = @string.Substring(count, 1);

				// After Trim, a "-" is kept only as the very first character. Every other
				// non-digit is dropped, so "1-2" becomes "12".
				if (tempString == "0" || tempString == "1" || tempString == "2" || tempString == "3" || tempString == "4" || tempString == "5" || tempString == "6" || tempString == "7" || tempString == "8" || tempString == "9" || (tempString == "-" && minusAllowed == true && count == 0))
				{
					returnValue = returnValue + tempString;
				}

				count = (short)(count + 1);
			}
			
			// An empty string, a lone "-" or an Int64 overflow fails to convert and is clamped as
			// 0. Example: " 12a34 " with max 1000 gives "1234", which returns "1000".
			if (max > 0L || min < 0L)
			{
				long tempLong = 0L;

				try
				{
					tempLong = Convert.ToInt64(returnValue);
				}
				catch (Exception)
				{
				}

				if (tempLong > max)
				{
					tempLong = max;
				}
				else if (tempLong < min)
				{
					tempLong = min;
				}

				returnValue = tempLong.ToString();
			}

			return returnValue;
		}

		/// <summary>
		/// With allowNegative the range is symmetric: -max to max. Without it, the range is 0 to
		/// max.
		/// </summary>
		private string GetIntFromString(string @string, bool allowNegative, long max)
		{
			if (allowNegative == true)
			{
				return GetIntFromString(@string, true, max, -max);
			}
			else
			{
				return GetIntFromString(@string, false, max, 0L);
			}
		}
		
		private string GetDoubleFromString(string @string, bool allowNegative)
		{
			return GetDoubleFromString(@string, allowNegative, 0.0);
		}
			
		private string GetDoubleFromString(string @string)
		{
			return GetDoubleFromString(@string, false);
		}
		
		/// <summary>
		/// Keeps digits, a leading "-" when allowNegative is true, and the first "," or "." as the
		/// decimal mark. Later marks of either kind are dropped, so "1.234,5" becomes "1.2345".
		/// With max 0 the filtered text is returned unparsed.
		/// </summary>
		private string GetDoubleFromString(string @string, bool allowNegative, double max)
		{
			@string = @string.Trim();
			
			string tempString;
			string returnValue = "";
			double returnValue2;
			short count;
			string decimalChar;
			string @string2;
			bool decimalCharInString = false;
				
			for (count = 0; count < @string.Length; count++)
			{
				tempString = @string.Substring(count, 1);
				
				if (tempString == "0" || tempString == "1" || tempString == "2" || tempString == "3" || tempString == "4" || tempString == "5" || tempString == "6" || tempString == "7" || tempString == "8" || tempString == "9" || (tempString == "-" && allowNegative == true && count == 0) || ((tempString == "," || tempString == ".") && decimalCharInString == false))
				{
					returnValue = returnValue + tempString;
						
					if ((tempString == "," || tempString == ".") && decimalCharInString == false)
					{
						decimalCharInString = true;
					}
				}
			}
				
			// Formatting 12.34 shows the current culture's decimal mark, and the kept mark is
			// rewritten to match it before parsing. Unparsable text becomes 0.
			if (max != 0.0)
			{
				decimalChar = 12.34.ToString();
				if (decimalChar.Contains(","))
				{
					returnValue = returnValue.Replace(".", ",");
				}
				else if (decimalChar.Contains("."))
				{
					returnValue = returnValue.Replace(",", ".");
				}

				returnValue2 = 0.0;
				try
				{
					returnValue2 = Convert.ToDouble(returnValue);
				}
				catch (Exception)
				{
				}
				
				// The value is capped at max, then floored at -max when negatives are allowed, or
				// at 0 when they are not.
				if (returnValue2 > max)
				{
					returnValue2 = max;
				}

				if (allowNegative == true)
				{
					double negativeMax = -max;
					if (returnValue2 < negativeMax)
					{
						returnValue2 = negativeMax;
					}
				}
				else if (allowNegative == false && returnValue2 < 0.0)
				{
					returnValue2 = 0.0;
				}

				@string2 = returnValue2.ToString();
				returnValue = @string2;
			}
				
			return returnValue;
		}
				
		#endregion
		#region Check if string is: string, int, long, or double
		
		/// <summary>
		/// Strings under 12 characters pass only if they parse as an Int64 greater than zero.
		/// Longer strings are checked in 10-character chunks, each of which must parse as an Int64.
		/// </summary>
		private bool CheckIntString(string @string)
		{
			short count;
			byte tempByte;
			string string2;
			short iCount;

			if (@string.Length < 12)
			{
				try
				{
					if (Convert.ToInt64(@string) > 0L)
					{
						tempByte = 1;
					}
					else
					{
						tempByte = 0;
					}
				}
				catch (Exception)
				{
					return false;
				}

				return tempByte != 0;
			}
			else
			{
				// The chunk count is length/10 + 1. The padding of zeros lets the last chunk be
				// cut at full width. Example: 25 characters give three chunks, the third being
				// five characters plus five padded zeros.
				iCount = (short)((@string.Length / 10) + 1);
				
				@string += "000000000000000000000";
				
				for (count = 0; count < iCount; count = (short)(count + 1))
				{
					string2 = @string.Substring(count * 10, 10);

					try
					{
						Convert.ToInt64(string2);
					}
					catch (Exception)
					{
						return false;
					}
				}

				return true;
			}
		}
		
		#endregion
		#region List view functions
		
		/// <summary>
		/// Removes all selected items, then selects the item now at the lowest removed position, or
		/// the new last item if the list got shorter than that. With nothing selected, the last
		/// item becomes selected.
		/// </summary>
		private void RemoveSelectedItems(ListView listView)
		{
			bool boolSelected = true;

			int lastIndex = listView.Items.Count - 1;
			// Walking from the end keeps the indexes still to be visited valid while items are
			// removed. Example: with five items and indexes 1 and 3 selected, 3 and then 1 are
			// removed, and the former index 2, now at 1, gets selected.
			for (int i = listView.Items.Count - 1; i > -1; i--) 
			{
				if (listView.Items[i].Selected == boolSelected)
				{
					lastIndex = ((i < lastIndex) ? i : lastIndex);
					listView.Items.RemoveAt(i);
				}
			}

			if (listView.Items.Count >= 1)
			{
				if (listView.Items.Count - 1 < lastIndex)
				{
					listView.Items[listView.Items.Count - 1].Selected = true;
				}
				else
				{
					listView.Items[lastIndex].Selected = true;
				}

				// Gives the list view focus so the new selection is visible.
				listView.Select();
			}
		}
		
		#endregion
		#region Info about computer

		/// <summary>
		/// Output has the form "Platform major.minor.revision.build" with an optional Windows name.
		/// The revision is taken from the OS version.
		/// </summary>
		private string GetInformationOsVersion()
		{
			string osVersion;
			short num4;
			string[] textArray;
			short major;
			short minor;
			OperatingSystem operatingSystem;
			PlatformID platform;
			Version version;
			int revision;

			operatingSystem = Environment.OSVersion;
			platform = operatingSystem.Platform;

			// Any platform other than the three named ones is reported as "WinCE".
			if (platform == PlatformID.Win32NT)
			{
				osVersion = "Win32NT";
			}
			else if (platform == PlatformID.Win32S)
			{
				osVersion = "Win32S";
			}
			else if (platform == PlatformID.Win32Windows)
			{
				osVersion = "Win32Windows";
			}
			else
			{
				osVersion = "WinCE";
			}

			version = operatingSystem.Version;
			if (version != null)
			{
				// Build is narrowed to short before it is compared with the known build numbers
				// below.
				num4 = (short)version.Build;
				major = (short)version.Major;
				minor = (short)version.Minor;
				revision = version.Revision;

				textArray = new string[9];
				textArray[0] = osVersion;
				textArray[1] = " ";
				short ver01 = major;
				textArray[2] = ver01.ToString();
				textArray[3] = ".";
				short ver02 = minor;
				textArray[4] = ver02.ToString();
				textArray[5] = ".";
				int ver03 = revision;
				textArray[6] = ver03.ToString();
				textArray[7] = ".";
				short ver04 = num4;
				textArray[8] = ver04.ToString();
				osVersion = string.Concat(textArray);
				
				// A Windows name is appended only for the listed major/minor pairs. For 5.1, 5.2
				// and 6.0 the build must also match exactly; 6.1 needs at least 7600.
				if (major == 4)
				{
					if (minor == 1)
					{
						osVersion += " (WinNT)";
					}
					else if (minor == 10)
					{
						osVersion += " (Windows 98)";
					}
					else if (minor == 90)
					{
						osVersion += " (Windows Me)";
					}
				}
				else if (major == 5)
				{
					if (minor == 0)
					{
						osVersion += " (Windows 2000)";
					}
					else if (minor == 1)
					{
						if (num4 == 2600)
						{
							osVersion += " (Windows XP)";
						}
					}
					else if (minor == 2)
					{
						if (num4 == 3790)
						{
							osVersion += " (Windows XP 64-bit)";
						}
					}
				}
				else if (major == 6)
				{
					if (minor == 0)
					{
						if (num4 == 6000)
						{
							osVersion += " (Vista / Win2008Server)";
						}
					}
					else if (minor == 1)
					{
						if (num4 >= 7600)
						{
							osVersion += " (Windows 7 / Win2008Server R2)";
						}
					}
					else if (minor == 2)
					{
						osVersion += " (Windows 8 / Win2012Server)";
					}
					else if (minor == 3)
					{
						osVersion += " (Windows 8.1 / Win2012Server R2)";
					}
				}
				else if (major == 10)
				{
					osVersion += " (Windows 10)";
				}
			}

			return osVersion;
		}

		private string GetInformationIpAddress()
		{
			string[] wordsArray;
			short count;
			string tempString;
			string tempString2;
			System.Net.IPHostEntry ipAddress;
			string computerName = "";

			try
			{
				// A failure to read the host name is written to the error log and gives "".
				// GetHostEntry has no such handler.
				computerName = System.Net.Dns.GetHostName();
			}
			catch (Exception ex)
			{
				SaveErrorLogEntry(DateTime.Now, "Exception on System::Net::Dns::GetHostName()", ex.Message);
				return "";
			}

			ipAddress = System.Net.Dns.GetHostEntry(computerName);

			count = 0;
			while (count < ipAddress.AddressList.Length)
			{
				tempString = ipAddress.AddressList[count].ToString();

				if (tempString == "127.0.0.1")
				{
					return "";
				}

				tempString2 = tempString.Replace(".", " ");
				// Turning dots into spaces lets CountWords and GetWords split the address into its
				// parts.
				if (CountWords(tempString2) == 4)
				{
					wordsArray = GetWords(tempString2);
					
					if (wordsArray[0].Length < 4 && wordsArray[1].Length < 4 && wordsArray[2].Length < 4 && wordsArray[3].Length < 4)
					{
						try
						{
							if (Convert.ToInt16(wordsArray[0]) < 1000 && Convert.ToInt16(wordsArray[1]) < 1000 && Convert.ToInt16(wordsArray[2]) < 1000 && Convert.ToInt16(wordsArray[3]) < 1000)
							{
								return tempString;
							}
						}
						catch (Exception)
						{
						}
					}
				}

				count = (short)(count + 1);
			}

			return "";
		}
		
		#endregion
		#region Functions to process strings

		/// <summary>
		/// Swaps single quotes for an acute accent and braces for parentheses, then cuts the text
		/// to maxLength. A null input gives "".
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

			if (text.Length > maxLength)
			{
				text = text.Substring(0, maxLength);
			}

			return text;
		}

		private string ProperSqlString(string text)
		{
			// The limit is so large that in practice no text is shortened.
			return ProperSqlString(text, 999999999);
		}

		#endregion
		#region Calculations

		/// <summary>
		/// Without a day count (billIntervallDays below 1), price is a yearly amount taken for
		/// billIntervall months out of 12. Otherwise it is taken for the given days out of 366.
		/// Example: price 1200, amount 1, discount 10, three months gives 1*3*1200*0.9/12 = 270.
		/// </summary>
		private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
		{
			double discountPercentual = (100d - discount) / 100d;
			double tempDouble = 0d;
			
			if (billIntervallDays < 1d)
			{
				tempDouble = amount * billIntervall * price * discountPercentual / 12d;
			}
			else
			{
				tempDouble = amount * billIntervallDays * price * discountPercentual / 366d;
			}
				
			// Rounds to cents; Convert.ToInt64 rounds halves to the even integer. Example: 30 days
			// of the same price give 88.5245..., which becomes 88.52.
			return Convert.ToDouble(Convert.ToInt64(tempDouble * 100d)) / 100d;
		}
		
		/// <summary>
		/// Example: price 100 at 25 % gives 125, and CalculatePriceExclVat(125, 25) gives 100 back.
		/// </summary>
		private double CalculatePriceInclVat(double price, double vat)
		{
			return ((vat + 100d) * price) / 100d;
		}

		private double CalculatePriceExclVat(double priceIncl, double vat)
		{
			return (100d / (vat + 100d)) * priceIncl;
		}
		
		/// <summary>
		/// The VAT amount is rounded to cents the same way as the other results.
		/// </summary>
		private double CalculateVat(double price, double vat)
		{
			return Convert.ToDouble(Convert.ToInt64((price * vat / 100d) * 100d)) / 100d;
		}

		/// <summary>
		/// Example: 3 units at 19.99 with a 15 % discount give 50.9745, which rounds to 50.97.
		/// </summary>
		private double CalculateServicePrice(double price, double amount, double discount)
		{
			return Convert.ToDouble(Convert.ToInt64((price * amount * ((100d - discount) / 100d)) * 100d)) / 100d;
		}

		#endregion
		#region Increase lengt in arrays

		/// <summary>
		/// increase must be zero or more, since every element of oldArray is copied into the
		/// result. The sibling methods below follow the same pattern for other element types.
		/// </summary>
		private string[] IncreaseStringArray(string[] oldArray, int increase)
		{
			int count;
			
			int iCount = oldArray.Length;
			string[] carry = new string[iCount + increase];
			
			for (count = 0; count < iCount; count++)
			{
				carry[count] = oldArray[count];
			}

			for (count = oldArray.Length; count < carry.Length; count++)
			{
				// New slots hold "" rather than null.
				carry[count] = "";
			}

			return carry;
		}

		private int[] IncreaseInt32Array(int[] oldArray, int increase)
		{
			int count;
			
			int iCount = oldArray.Length;
			int[] carry = new int[iCount + increase];
			
			for (count = 0; count < iCount; count++)
			{
				carry[count] = oldArray[count];
			}

			for (count = oldArray.Length; count < carry.Length; count++)
			{
				carry[count] = 0;
			}
			
			return carry;
		}

		private short[] IncreaseInt16Array(short[] oldArray, int increase)
		{
			int count;
			
			int iCount = oldArray.Length;
			short[] carry = new short[iCount + increase];

			for (count = 0; count < iCount; count++)
			{
				carry[count] = oldArray[count];
			}

			for (count = oldArray.Length; count < carry.Length; count++)
			{
				carry[count] = 0;
			}
			
			return carry;
		}
		
		private long[] IncreaseInt64Array(long[] oldArray, int increase)
		{
			int count;
			
			int iCount = oldArray.Length;
			long[] carry = new long[iCount + increase];
			
			for (count = 0; count < iCount; count++)
			{
				carry[count] = oldArray[count];
			}

			for (count = oldArray.Length; count < carry.Length; count++)
			{
				carry[count] = 0L;
			}
			
			return carry;
		}
		
		private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
		{
			int count;

			int iCount = oldArray.Length;
			bool[] carry = new bool[iCount + increase];
			
			for (count = 0; count < iCount; count++)
			{
				carry[count] = oldArray[count];
			}

			for (count = oldArray.Length; count < carry.Length; count++)
			{
				carry[count] = false;
			}
			
			return carry;
		}

		private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
		{
			int count;

			int iCount = oldArray.Length;
			DateTime[] carry = new DateTime[iCount + increase];
			
			for (count = 0; count < iCount; count++)
			{
				carry[count] = oldArray[count];
			}
			
			for (count = oldArray.Length; count < carry.Length; count++)
			{
				// New slots hold the time of the call, not DateTime.MinValue.
				DateTime dt_01 = DateTime.Now;

				carry[count] = dt_01;
			}
			
			return carry;
		}

		private double[] IncreaseDoubleArray(double[] oldArray, int increase)
		{
			int count;
			
			int iCount = oldArray.Length;
			double[] carry = new double[iCount + increase];
			
			for (count = 0; count < iCount; count++)
			{
				carry[count] = oldArray[count];
			}

			for (count = oldArray.Length; count < carry.Length; count++)
			{
				carry[count] = 0d;
			}
			
			return carry;
		}
		
		#endregion
		#region Miscellaneous functions

		/// <summary>
		/// Returns the end of the agreement period in which the cancellation takes effect. Periods
		/// are length months long and counted from agreementStart.
		/// </summary>
		private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
		{
			if (canceled == false)
			{
				// An agreement that is not canceled gets an end 100 periods ahead.
				return agreementStart.AddMonths(length * 100);
			}

			short count;
			DateTime lastEndDate = agreementStart.AddMonths(length);
			DateTime cancelEndDate = cancelDate.AddMonths(cancelTime);

			// Adds periods until the end reaches the cancel date plus cancelTime months. Example:
			// length 12, cancel date at month 14 and cancelTime 3 give month 17, so the end moves
			// from month 12 to month 24.
			for (count = 0; count < 999; count = (short)(count + 1))
			{
				if (cancelEndDate > lastEndDate)
				{
					lastEndDate = agreementStart.AddMonths(length * (count + 2));
				}
			}
			
			return lastEndDate;
		}

		/// <summary>
		/// Shows the no-permission message in the language picked by selectedLanguage. Any other
		/// code gets the default text.
		/// </summary>
		private void NoUserAccessMessage()
		{
			string message;

			if (this.selectedLanguage == "en")
				message = "The user has no permission.";
			else if (this.selectedLanguage == "no")
				message = "Brukeren mangler tillatelse.";
			else if (this.selectedLanguage == "de")
				message = "Brugeren mangler tilladelse.";
			else if (this.selectedLanguage == "fi")
				message = "Käyttäjälle puuttuu lupa.";
			else
				message = "Användaren saknar behörighet.";

			MessageBox.Show(message, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}
		
		/// <summary>
		/// Reduces an address to its longer dot-separated words. Example: "abc.defgh.ij" gives
		/// "defgh". Input without a dot, or with nothing usable left, is returned unchanged.
		/// </summary>
		private string GetStringFromInternetAddress(string address)
		{
			string returnValue;
			short count;
			string[] words;
			short lastChar;

			string tempString = address;
			
			if (!address.Contains("."))
			{
				return address;
			}

			address = address.Replace(".", " ");

			lastChar = 0;
			while (lastChar < address.Length)
			{
				// Everything from the first "@" on is discarded, so only the part before it is
				// used.
				if (address.Substring(lastChar, 1) == "@")
				{
					address = address.Substring(0, lastChar);
					break;
				}

				lastChar = (short)(lastChar + 1);
			}
			
			if (string.IsNullOrEmpty(address.Trim()))
			{
				return tempString;
			}

			words = GetWords(address, " ");
			returnValue = "";
			
			count = 0;
			while (count < words.Length)
			{
				// Words of four characters or fewer are dropped, as are words containing ":", "/"
				// or ",".
				if (words[count].Length > 4 && !words[count].Contains(":") && !words[count].Contains("/") && !words[count].Contains(","))
				{
					if (returnValue != "")
					{
						returnValue += " ";
					}

					returnValue += words[count];
				}

				count = (short)(count + 1);
			}

			if (returnValue == "")
			{
				return tempString;
			}

			return returnValue;
		}
		
		#endregion
		#region Log error
		
		/// <summary>
		/// Appends the time, internal text and exception text as three length-prefixed strings to
		/// ErrorLog.bin. It tries up to maxSaveAttempts times, sleeping timeBetweenSaveLoad between
		/// tries, and returns whether a write succeeded.
		/// </summary>
		private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
		{
			FileStream fileStream = null;
			var count = 0;
			BinaryWriter binaryWriter;

			while (count < maxSaveAttempts)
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
				catch (Exception)
				{
					// fileStream may still be null if opening failed; the resulting exception is
					// swallowed.
					try
					{
						fileStream.Close();
					}
					catch (Exception)
					{
					}

					System.Threading.Thread.Sleep(timeBetweenSaveLoad);
				}

				count++;
			}

			try
			{
				fileStream.Close();
			}
			catch (Exception)
			{
			}

			return false;
		}
		
		#endregion
		#region Wait-cusor
		
		/// <summary>
		/// Shows the wait cursor over this form until ProcessStop restores the default.
		/// </summary>
		public void ProcessStart()
		{
			this.Cursor = Cursors.WaitCursor;
		}
		
		public void ProcessStop()
		{
			this.Cursor = Cursors.Default;
		}
		
		#endregion
		#region Get round off value
		
		/// <summary>
		/// Round-off is the price incl. VAT formatted by ConvertToPrice (third argument true) minus
		/// the formatted VAT and the formatted price excl. VAT (third argument false).
		/// </summary>
		private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
		{
			bool trueValue = true;
			string actualDecimalChar = "";
			// Formatting 1.2 reveals the current culture's decimal mark. Both "," and "." in the
			// formatted prices are then rewritten to it before parsing.
			string trueDecimalChar = System.Convert.ToString(1.2);
			if (trueDecimalChar.Contains(",") == trueValue)
			{
				actualDecimalChar = ",";
			}
			if (trueDecimalChar.Contains(".") == trueValue)
			{
				actualDecimalChar = ".";
			}
			
			double roundOff;
			
			dblVat = System.Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", actualDecimalChar).Replace(".", actualDecimalChar));
			dblPriceExcl = System.Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", actualDecimalChar).Replace(".", actualDecimalChar));
			
			roundOff = System.Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", actualDecimalChar).Replace(".", actualDecimalChar)) - dblVat - dblPriceExcl;
			
			// Any nonzero result is moved 0.00001 further from zero; a zero result stays zero.
			if (roundOff > 0.0)
			{
				roundOff = roundOff + 0.00001;
			}
			else if (roundOff < 0.0)
			{
				roundOff = roundOff - 0.00001;
			}
			
			return roundOff;
		}
		
		#endregion
		#region Check valid Internet domains and email
		
		/// <summary>
		/// Each character is checked by its ASCII code against a list of allowed codes. Code 64
		/// passes only when email is true. An empty string returns true.
		/// </summary>
		private bool CheckValidInternetCharacters(string @string, bool email)
		{
			var count = 0;
			int len;
			// Encoding.ASCII turns each non-ASCII character into "?" (63), which is on the allowed
			// list.
			byte[] asciiArray = Encoding.ASCII.GetBytes(@string);
			byte key;

			len = asciiArray.Length;
			for (count = 0; count < len; count++)
			{
				key = asciiArray[count];

				if (!(key == 46 || (key >= 65 && key <= 90) || (key >= 97 && key <= 122) || (key >= 48 && key <= 57) || key == 33 || (key >= 35 && key <= 39) || key == 42 || key == 43 || key == 45 || key == 47 || key == 61 || key == 63 || (key == 64 && email == true) || (key >= 94 && key <= 96) || (key >= 123 && key <= 126) || key == 140 || key == 142 || key == 156 || key == 158 || key == 159 || key >= 192))
				{
					return false;
				}
			}

			return true;
		}
		
		private bool CheckValidInternetCharacters(string @string)
		{
			return CheckValidInternetCharacters(@string, true);
		}
		
		#endregion
		#region Set NumericUpDown.Increment
		
		/// <summary>
		/// Sets the step from the current value: below 20 it is 1, below 200 it is 10, and so on up
		/// to 10000 below 200000. Example: value 150 gives step 10.
		/// </summary>
		private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
		{
			int intValueControl_1 = 20;
			int intValueControl_Increment_1 = 1;
			
			int intValueControl_2 = 200;
			int intValueControl_Increment_2 = 10;
			
			int intValueControl_3 = 2000;
			int intValueControl_Increment_3 = 100;
			
			int intValueControl_4 = 20000;
			int intValueControl_Increment_4 = 1000;
			
			int intValueControl_5 = 200000;
			int intValueControl_Increment_5 = 10000;

			if (numericUpDown.Value < (decimal)intValueControl_1)
			{
				decimal newIncrement = (decimal)intValueControl_Increment_1;
				numericUpDown.Increment = newIncrement;
			}
			else if (numericUpDown.Value < (decimal)intValueControl_2)
			{
				decimal newIncrement = (decimal)intValueControl_Increment_2;
				numericUpDown.Increment = newIncrement;
			}
			else if (numericUpDown.Value < (decimal)intValueControl_3)
			{
				decimal newIncrement = (decimal)intValueControl_Increment_3;
				numericUpDown.Increment = newIncrement;
			}
			else if (numericUpDown.Value < (decimal)intValueControl_4)
			{
				decimal newIncrement = (decimal)intValueControl_Increment_4;
				numericUpDown.Increment = newIncrement;
			}
			else if (numericUpDown.Value < (decimal)intValueControl_5)
			{
				// At 200000 or more no branch matches and the current Increment is kept.
				decimal newIncrement = (decimal)intValueControl_Increment_5;
				numericUpDown.Increment = newIncrement;
			}
		}
		
		#endregion
		#region Validate label

		/// <summary>
		/// Marks the label as edited with the shared colorChangedText color.
		/// </summary>
		private void ValidateLabelChange(Label label)
		{
			label.ForeColor = colorChangedText;
		}
		
		#endregion
		#region Validate DateTimePicker
		
		/// <summary>
		/// Colors the calendar title and text with colorChangedText to mark the picker as edited.
		/// </summary>
		private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
		{
			dateTimePicker.CalendarTitleForeColor = colorChangedText;
			dateTimePicker.CalendarForeColor = colorChangedText;
		}

		#endregion
		#region Remove initial zeros from a string
		
		/// <summary>
		/// Trims the text, then strips leading zeros. "  0042" gives "42", and "000" gives "".
		/// </summary>
		private string RemoveInitialZeros(string @string)
		{
			@string = @string.Trim();
				
			int count;
			int len = @string.Length;
				
			for (count = 0; count < len; count++)
			{
				if (@string.Length == 0)
					break;

				if (@string.Substring(0, 1) != "0")
					break;

				@string = @string.Substring(1, @string.Length - 1);
			}

			return @string;
		}
		
		#endregion
	}
}
