/*
 * Helper methods for the customer group form. They correct a form's position and size against the
 * attached screens, compute a mod-11 check digit, filter typed text into integer or decimal
 * strings, and do VAT, price and agreement-period arithmetic. Other helpers grow fixed-size arrays
 * and report OS and IP details, and error log writing is retried. The methods share the form's
 * fields, such as selectedLanguage for message text, autoScaleRatioX/Y for minimum-size scaling,
 * colorChangedText for marking edits, and binDirectory, maxSaveAttempts and timeBetweenSaveLoad
 * for the error log. GetInformationIpAddress writes through SaveErrorLogEntry when the host name
 * lookup fails.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Management;
using System.Net;
using System.Threading;
using System.IO;
using System.IO.Compression;
using System.Net.Mail;
using System.Security.Principal;
using System.Net.NetworkInformation;

namespace Ekonomi
{
	public partial class CustomerGroupAdvanced : Form
	{
		#region Check Form Values
        /// <summary>
        /// Moves and resizes the form so it fits the desktop, then enlarges its minimum size by the
        /// auto-scale ratios. ratioX and ratioY set how much of the scale increase is applied: 0
        /// applies none and 1 applies all of it.
        /// </summary>
        void CheckFormValues(Form form, double ratioX, double ratioY)
        {
            // The 700 height is kept only if no screen reports itself as primary. Otherwise the
            // height is the primary screen's working height.
            int screenWidth = 0, screenHeight = 700;

            Screen[] screens = Screen.AllScreens;
            for (int i = 0; i < screens.Length; i++)
            {
                if (screens[i].Primary == true)
                {
                    screenHeight = screens[i].WorkingArea.Height;
                }
                // Widths of all screens are added together, so screens are treated as one strip
                // side by side. For example, two 1920-wide screens give 3840.
                screenWidth = screens[i].WorkingArea.Width + screenWidth;
            }

            // A form whose top-left corner lies within 3 pixels of the right or bottom edge, or
            // beyond it, counts as off the desktop. The user is asked before it is moved to (3,3).
            if (screenWidth < form.Location.X + 3 || screenHeight < form.Location.Y + 3)
            {
                string message;
                if (selectedLanguage == "en")
                    message = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
                else if (selectedLanguage == "no")
                    message = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
                else if (selectedLanguage == "de")
                    message = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
                else if (selectedLanguage == "fi")
                    message = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
                else
                    message = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
                // Answering No returns at once, so none of the clamping or minimum-size scaling
                // below runs.
                if (MessageBox.Show(this, message, GetMessageTitle(message), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return;
                form.Location = new Point(3, 3);
            }
            // Pulls a form that overhangs the right edge back left, but not past X = 3. Example:
            // screenWidth 1920, width 800 at X 1500 gives X = 1120.
            if (form.Width + form.Location.X > screenWidth)
            {
                int width;
                width = screenWidth - form.Width;
                if (width < 3)
                    width = 3;
                form.Location = new Point(width, form.Location.Y);
            }
            if (form.Height + form.Location.Y > screenHeight)
            {
                int height;
                height = screenHeight - form.Height;
                if (height < 3)
                    height = 3;
                form.Location = new Point(form.Location.X, height);
            }
            // A negative X or Y left of or above the virtual screen is reset to 3. The virtual
            // screen covers all monitors.
            if (form.Location.X < SystemInformation.VirtualScreen.Left)
                form.Location = new Point(3, form.Location.Y);
            if (form.Location.Y < SystemInformation.VirtualScreen.Top)
                form.Location = new Point(form.Location.X, 3);

            // A form wider than the desktop is shrunk to the desktop width minus 6, but never
            // below its MinimumSize.
            if (form.Width > screenWidth)
            {
                int width = screenWidth - 6;
                if (width < form.MinimumSize.Width)
                    width = form.MinimumSize.Width;
                form.Size = new Size(new Point(width, form.Height));
            }
            if (form.Height > screenHeight)
            {
                int height = screenHeight - 6;
                if (height < form.MinimumSize.Height)
                    height = form.MinimumSize.Height;
                form.Size = new Size(new Point(form.Width, height));
            }

            // Scaling runs only when the display scales up, and only for forms that can be
            // resized. Equal minimum and maximum sizes mean a fixed size.
            if (autoScaleRatioX > 1 || autoScaleRatioY > 1)
            {
                if (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height)
                {
                    double ratioXFactor, ratioYFactor;
                    int width, height;

                    // Only the chosen share of the scale increase is applied. Example:
                    // autoScaleRatioX 1.5 and ratioX 0.25 give 1.125, so a 800-wide minimum
                    // becomes 900.
                    ratioXFactor = ((autoScaleRatioX - 1) * ratioX) + 1;
                    ratioYFactor = ((autoScaleRatioY - 1) * ratioY) + 1;
                    width = form.MinimumSize.Width;
                    height = form.MinimumSize.Height;

                    if (form.MinimumSize.Width != form.MaximumSize.Width)
                    {
                        width = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * ratioXFactor);
                        // A MaximumSize of 0 means no limit, so the clamp applies only when a
                        // positive maximum is set.
                        if (width > form.MaximumSize.Width && form.MaximumSize.Width > 0)
                            width = form.MaximumSize.Width;
                    }
                    if (form.MinimumSize.Height != form.MaximumSize.Height)
                    {
                        height = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * ratioYFactor);
                        if (height > form.MaximumSize.Height && form.MaximumSize.Height > 0)
                            height = form.MaximumSize.Height;
                    }

                    form.MinimumSize = new Size(width, height);
                }
            }
        }

        void CheckFormValues(Form form)
        {
            // The default overload applies a quarter of the horizontal scale increase and half of
            // the vertical one to the minimum size.
            CheckFormValues(form, 0.25f, 0.5f);
        }
		#endregion
		
		#region Mod Functions
		/// <summary>
		/// Returns a mod-11 check digit for the digits in number as a string. It returns "0" when
		/// the weighted sum divides by 11, charX when the check value is 10, and "" when number
		/// contains no digits.
		/// </summary>
		string GetMod11(string number, string multipliers, string charX)
		{
			multipliers = OnlyKeepNumbersInString(multipliers);
			number = OnlyKeepNumbersInString(number);
			
			if (string.IsNullOrEmpty(number) == true)
			{
				return "";
			} 
			
			else 
			{
				int[] numbArray;
				double division;
				int sum;
				short i, multiplier;
				
				// The multiplier string is doubled repeatedly until it is at least as long as the
				// number, so Substring(i, 1) below never runs past its end.
				if (multipliers.Length > 0)
				{
					for (i = 0; multipliers.Length < number.Length; i++) 
					{
						multipliers = multipliers + multipliers;
					}
				}
				
				// numbArray holds the digits reversed, so index 0 is the rightmost digit. Weights
				// are applied from the right.
				numbArray = new int[number.Length];
				for (i = 0; i < numbArray.Length; i++) 
				{
					numbArray[i] = 0;
				}
				
				for (i = 0; i < number.Length; i++) 
				{
					numbArray[i] = Convert.ToInt32(number.Substring(number.Length - i - 1, 1));
				}
				
				multiplier = 2;
				sum = 0;
				
				// With no multipliers the weights cycle 2,3,4,5,6,7,2,... from the rightmost
				// digit. Example: "123" gives 3*2 + 2*3 + 1*4 = 16.
				if (multipliers == "") 
				{
					for (i = 0; i < numbArray.Length; i++) 
					{
						sum = numbArray[i] * multiplier + sum;
				
						multiplier++;
						if (multiplier > 7) 
						{
							multiplier = 2;
						}
					}
				} 
				
				else {
					// The i-th multiplier character weights the i-th digit counted from the right.
					for (i = 0; i < numbArray.Length; i++) 
					{
						sum = Convert.ToInt32(multipliers.Substring(i, 1)) * numbArray[i] + sum;
					}
				}
					 
				division = Convert.ToDouble(sum) / 11;
				// sum / 11 is integer division, so this difference is the fractional part of
				// sum/11. For 16 that is 16/11 - 1 = 0.4545.
				double remainingValue = division - Convert.ToDouble(sum / 11);
				 
				if (remainingValue < 0.001 && remainingValue > -0.001)
				{
					return "0";
				}
				
				// Turns the fraction back into the remainder and subtracts it from 11. For 16 that
				// is 11 - 5 = 6, so "123" yields "6". Convert.ToInt16 rounds away small floating
				// errors such as 5.9999.
				remainingValue = 11 - remainingValue * 11;
				
				if (Convert.ToInt16(remainingValue) == 10)
				{
					return charX;
				}
				else
				{
					return Convert.ToInt16(remainingValue).ToString();
				}
			}
		}
		
		string GetMod11(string number, string multipliers)
		{
			return GetMod11(number, multipliers, "X");
		}
		
		string GetMod11(string number)
		{
			return GetMod11(number, "", "X");
		}
		#endregion
		
		#region Get Filtered Strings
        string GetIntFromString(string @string, bool allowNegative)
        {
            return GetIntFromString(@string, allowNegative, 0, 0);
        }

        string GetIntFromString(string @string)
        {
            return GetIntFromString(@string, false, 0, 0);
        }

        /// <summary>
        /// Keeps only the digits, plus a '-' when it is the first character after trimming and
        /// negatives are allowed. Example: " -12a3" with allowNegative gives "-123". Without it, a
        /// '-' anywhere is dropped.
        /// </summary>
        string GetIntFromString(string @string, bool allowNegative, long max, long min)
        {
            string character, returnValue;
            bool negativeBoolean;
            short sequence;

            // A leading '-' is kept only when allowNegative is set or min is negative.
            if (min < 0 || allowNegative)
                negativeBoolean = true;
            else
                negativeBoolean = false;

            @string = @string.Trim();
            returnValue = "";
            for (sequence = 0; sequence < @string.Length; sequence++)
            {
                character = @string.Substring(sequence, 1);
                if (character == "0" || character == "1" || character == "2" || character == "3" || character == "4" || character == "5" || character == "6" || character == "7" || character == "8" ||
                    character == "9" || (character == "-" && negativeBoolean == true && sequence == 0))
                {
                    returnValue = returnValue + character;
                }
            }
            // Clamping and reformatting happen only when a positive max or a negative min is
            // given. Otherwise the filtered text is returned as is and may be "".
            if (max > 0 || min < 0)
            {
                long result = 0;

                try
                {
                    // Text that cannot be parsed, such as "" or "-", leaves result at 0 before
                    // clamping. With max 100 and min 0, "" becomes "0" and "250" becomes "100".
                    result = Convert.ToInt64(returnValue);
                }
                catch (Exception) { }

                if (result > max)
                    result = max;
                else if (result < min)
                    result = min;

                returnValue = result.ToString();
            }
            return returnValue;
        }

        /// <summary>
        /// With negatives allowed the range is symmetric, so max 50 gives -50..50. Otherwise it is
        /// 0..max.
        /// </summary>
        string GetIntFromString(string @string, bool allowNegative, long max)
        {
            if (allowNegative == true)
                return GetIntFromString(@string, true, max, -max);
            else
                return GetIntFromString(@string, allowNegative, max, 0);
        }

        string GetDoubleFromString(string @string, bool allowNegative)
        {
            return GetDoubleFromString(@string, allowNegative, 0d);
        }

        string GetDoubleFromString(string @string)
        {
            return GetDoubleFromString(@string, false);
        }

        /// <summary>
        /// Keeps digits, a leading '-' when allowed, and only the first ',' or '.'. Any later
        /// separator is dropped, so "1.234,5" becomes "1.2345".
        /// </summary>
        string GetDoubleFromString(string @string, bool allowNegative, double max)
        {
            @string = @string.Trim();
            string returnValue = "", character;
            bool dot = false;
            double returnDouble;
            short sequence;

            for (sequence = 0; sequence < @string.Length; sequence++)
            {
                character = @string.Substring(sequence, 1);
                if (character == "0" || character == "1" || character == "2" || character == "3" || character == "4" || character == "5" || character == "6" || character == "7" || character == "8" ||
                    character == "9" || (character == "-" && allowNegative == true && sequence == 0))
                {
                    returnValue = returnValue + character;
                }
                else if ((character == "," || character == ".") && dot == false)
                {
                    returnValue = returnValue + character;
                    dot = true;
                }
            }
            // With max 0 the filtered text is returned unparsed. Otherwise the separator is
            // converted to the current culture's decimal separator before parsing.
            if (max != 0)
            {
                // Formatting 12.34 shows which decimal separator the current culture uses.
                double d = 12.34;
                string value = d.ToString();

                if (value.Contains(",") == true)
                {
                    returnValue = returnValue.Replace(".", ",");
                }
                else if (value.Contains(".") == true)
                {
                    returnValue = returnValue.Replace(",", ".");
                }

                returnDouble = 0d;
                try
                {
                    // A string that will not parse becomes 0. The value is then limited to at most
                    // max and at least -max, or at least 0 when negatives are not allowed.
                    returnDouble = Convert.ToDouble(returnValue);
                }
                catch (Exception) { }

                if (returnDouble > max)
                    returnDouble = max;
                if (allowNegative == true)
                {
                    double value2 = max * -1;
                    if (returnDouble < value2)
                        returnDouble = value2;
                }
                else
                {
                    if (returnDouble < 0d)
                        returnDouble = 0d;
                }

                returnValue = returnDouble.ToString();
            }
            return returnValue;
        }
		
		/// <summary>
		/// Strings under 12 characters pass only if they parse as a positive Int64. Longer strings
		/// are checked in 10-character chunks, and each chunk only has to parse. No sign or
		/// positivity check is made on the whole value.
		/// </summary>
		bool CheckIntString(string @string)
		{
			short quotients;
			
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
				catch(Exception)
				{
					return false;
				}
			} 
			
			else 
			{
				short sequence;
				string stringInfo;
				
				// The number of chunks is the length divided by 10, rounded up. For example, 25
				// characters give 3 chunks.
				if ((@string.Length % 10) > 0)
				{
					quotients = Convert.ToInt16((@string.Length - (@string.Length % 10)) / 10 + 1);
				}
				else 
				{
					quotients = Convert.ToInt16((@string.Length - (@string.Length % 10)) / 10);
				}
				
				// Padding with zeros lets the last partial chunk be read as a full 10 characters.
				// For 25 characters the third chunk holds 5 real digits plus 5 zeros.
				@string = @string + "000000000000000000000";
				for (sequence = 0; sequence < quotients; sequence++) 
				{
					stringInfo = @string.Substring(sequence * 10, 10);
					
					try
					{
						Convert.ToInt64(stringInfo);
					}
					catch(Exception)
					{
						return false;
					}
				}
			}
			
			return true;
		}
		#endregion
		
		#region General
        /// <summary>
        /// Removes every selected item and then selects the item that has moved into the lowest
        /// removed position, so the selection stays near where it was.
        /// </summary>
        void RemoveSelectedItems(ListView listView)
        {
			int i, j;
			j = listView.Items.Count - 1;
			// Walking from the end means removing an item never shifts the indices still to be
			// visited.
			for (i = listView.Items.Count - 1; i > -1; i--) 
			{
				if (listView.Items[i].Selected == true)
				{
					if (i >= j)
					{
						j = j;
					}
					else 
					{
						// j tracks the lowest removed index. If nothing is selected, j stays at
						// the last index, so the last item becomes selected.
						j = i;
					}

					listView.Items.RemoveAt(i);
				}
			}
			
			if (listView.Items.Count >= 1)
			{
				// When the removals leave j past the end, the last remaining item is selected
				// instead. Example: from 5 items, removing indices 1 and 3 leaves j = 1, which is
				// the item that was at index 2.
				if (listView.Items.Count - 1 < j)
				{
					listView.Items[listView.Items.Count - 1].Selected = true;
				} 
				else 
				{
					listView.Items[j].Selected = true;
				}
				
				// Gives the list view focus so the new selection is visible as active.
				listView.Select();
			}
		}

        /// <summary>
        /// Builds a string such as "Win32NT 6.1.0.7601 (Windows 7 / Win2008Server R2)". The
        /// platform name comes first, then major.minor.revision.build (revision before build), then
        /// a name chosen from major, minor and build.
        /// </summary>
        string GetInformationOsVersion()
        {
            string information;
            short versionMajor, versionMinor, build;
            int versionRevision;
            System.OperatingSystem infoOs = System.Environment.OSVersion;
            System.Version informationOs;
            switch (infoOs.Platform)
            {
                case PlatformID.Win32NT:
                    information = "Win32NT";
                    break;
                case PlatformID.Win32S:
                    information = "Win32S";
                    break;
                case PlatformID.Win32Windows:
                    information = "Win32Windows";
                    break;
                // Any platform other than the three Windows values is reported as "WinCE".
                default:
                    information = "WinCE";
                    break;
            }
            
            informationOs = System.Environment.OSVersion.Version;
            if (informationOs != null)
            {
                build = (short)informationOs.Build;
                versionMajor = (short)informationOs.Major;
                versionMinor = (short)informationOs.Minor;
                versionRevision = informationOs.Revision;
                information = information + " " + versionMajor + "." + versionMinor + "." + versionRevision + "." + build;
                if (versionMajor == 4)
                {
                    if (versionMinor == 1)
                    {
                        information = information + " (WinNT)";
                    }
                    else if (versionMinor == 10)
                    {
                        information = information + " (Windows 98)";
                    }
                    else if (versionMinor == 90)
                    {
                        information = information + " (Windows Me)";
                    }
                }
                else if (versionMajor == 5)
                {
                    if (versionMinor == 0)
                    {
                        information = information + " (Windows 2000)";
                    }
                    else if (versionMinor == 1)
                    {
                        // For 5.1 and 5.2 a name is added only for the exact build numbers 2600
                        // and 3790. For 6.1 it is added for any build of 7600 or higher.
                        if (build == 2600)
                        {
                            information = information + " (Windows XP)";
                        }
                    }
                    else if (versionMinor == 2)
                    {
                        if (build == 3790)
                        {
                            information = information + " (Windows XP 64-bit)";
                        }
                    }
                }
                else if (versionMajor == 6)
                {
                    if (versionMinor == 0)
                    {
                        if (build == 6000)
                        {
                            information = information + " (Vista / Win2008Server)";
                        }
                    }
                    else if (versionMinor == 1)
                    {
                        if (build >= 7600)
                        {
                            information = information + " (Windows 7 / Win2008Server R2)";
                        }
                    }
                    else if (versionMinor == 2)
                    {
                        information = information + " (Windows 8 / Win2012Server)";
                    }
                    else if (versionMinor == 3)
                    {
                        information = information + " (Windows 8.1 / Win2012Server R2)";
                    }
                }
                else if (versionMajor == 10)
                {
                    information = information + " (Windows 10)";
                }
            }
            
			return information;
		}
		
		string GetInformationIpAddress()
		{
			string[] ipArray;
			short sequence;
			string ipAddress, ipAddressOriginal, splitIpAddress;
			System.Net.IPHostEntry addresses;
			
			try
			{
				// Only the host name lookup is guarded. A failure there is written to the error
				// log with the current time.
				ipAddress = System.Net.Dns.GetHostName();
			}
			catch (Exception errorExc) 
			{
				DateTime dt = DateTime.Now;
				SaveErrorLogEntry(dt, "Exception on System::Net::Dns::GetHostName()", errorExc.Message);
				return "";
			}

			addresses = System.Net.Dns.GetHostEntry(ipAddress);
			for (sequence = 0; sequence < addresses.AddressList.Length; sequence++)
			{
				ipAddressOriginal = addresses.AddressList[sequence].ToString();

				// Loopback ends the search at once, even if later entries would qualify.
				if (ipAddressOriginal == "127.0.0.1")
                {
                    return "";
                }
                else
                {
                    splitIpAddress = ipAddressOriginal.Replace(".", " ");

                    // Dots are turned into spaces so the parts can be counted and split with the
                    // word helpers. Addresses that do not give exactly four words are skipped.
                    if (CountWords(splitIpAddress) == 4)
                    {
                        ipArray = new string[4];
                        ipArray = GetWords(splitIpAddress);

                        if (ipArray[0].Length < 4)
                        {
                            if (ipArray[1].Length < 4)
                            {
                                if (ipArray[2].Length < 4)
                                {
                                    if (ipArray[3].Length < 4)
                                    {
                                        // A part that does not parse as Int16 throws, and the
                                        // catch moves on to the next address.
                                        try
                                        {
                                            if (Convert.ToInt16(ipArray[0]) < 1000)
                                            {
                                                if (Convert.ToInt16(ipArray[1]) < 1000)
                                                {
                                                    if (Convert.ToInt16(ipArray[2]) < 1000)
                                                    {
                                                        if (Convert.ToInt16(ipArray[3]) < 1000)
                                                        {
                                                            return ipAddressOriginal;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception) { }
                                    }
                                }
                            }
                        }
                    }
                }
			}
			return "";
		}
		#endregion
		
		#region ProperString
        /// <summary>
        /// Replaces apostrophes with ´, and braces with parentheses. The text is then cut to
        /// maxLength characters. Null becomes "".
        /// </summary>
        string ProperSqlString(string text, int maxLength)
        {
            if (text == null)
                return "";
            text = text.Replace("'", "´"); // Replace ' signs
            text = text.Replace("'", "´"); // Replace ' signs
            text = text.Replace("{", "("); ; // Replace { signs
            text = text.Replace("}", ")"); ; // Replace } signs

            // Shorten the string to the maximum length
            if (text.Length > maxLength)
                text = text.Substring(0, maxLength);

            return text;
        }

        /// <summary>
        /// Uses a very large maxLength, so in practice the text is not shortened.
        /// </summary>
        string ProperSqlString(string text)
        {
            return ProperSqlString(text, 999999999);
        }
		#endregion
		
		#region Calculate
		
		/// <summary>
		/// Prices an agreement line for one billing period. discount is a percentage. When
		/// billIntervallDays is below 1, the period is billIntervall months of a yearly price;
		/// otherwise it is days out of 366. Example: price 1200, amount 1, discount 10,
		/// billIntervall 3 and 0 days give 1*3*1200*0.9/12 = 270.
		/// </summary>
		private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
		{
			discount = (100 - discount) / 100;
			double dblPrice;
			
			if (billIntervallDays < 1) {
				dblPrice = amount * billIntervall * price * discount / 12;
			} else {
				dblPrice = amount * billIntervallDays * price * discount / 366;
			}
			
			// Converting to Int64 rounds to the nearest whole number. Doing it on the value times
			// 100 rounds the price to two decimals.
			return Convert.ToDouble(Convert.ToInt64(dblPrice * 100)) / 100;
		}
		
		/// <summary>
		/// vat is a percentage. For example, 100 at 25 gives 125.
		/// </summary>
		private double CalculatePriceInclVat(double price, double vat)
		{
			return ((vat + 100) * price / 100);
		}
		
		/// <summary>
		/// This reverses CalculatePriceInclVat: 125 at 25 gives 100 * 125 / 125 = 100.
		/// </summary>
		private double CalculatePriceExclVat(double priceIncl, double vat)
		{
			return ((100 / (vat + 100)) * priceIncl);
		}
		
		/// <summary>
		/// Returns only the VAT part, rounded to two decimals. For example, 100 at 25 gives 25.
		/// </summary>
		private double CalculateVat(double price, double vat)
		{
			return Convert.ToDouble(Convert.ToInt64(price * vat / 100 * 100)) / 100;
		}
		
		/// <summary>
		/// Applies amount and a percentage discount, rounded to two decimals. For example, 10 * 3
		/// with 10 percent off gives 27.
		/// </summary>
		private double CalculateServicePrice(double price, double amount, double discount)
		{
			return Convert.ToDouble(Convert.ToInt64(price * amount * ((100 - discount) / 100) * 100)) / 100;
		}
		
		/// <summary>
		/// Returns a new array that is increase slots longer. Old values are copied in order and
		/// new slots are filled with "" instead of null. The caller must use the returned array,
		/// because oldArray is left as it was.
		/// </summary>
		private string[] IncreaseStringArray(string[] oldArray, int increase) 
		{
			int sequence;
			int oldLength = oldArray.Length;
			string[] newArray = new string[oldLength + increase];
			
			for (sequence = 0; sequence < oldArray.Length; sequence++)
			{
				newArray[sequence] = oldArray[sequence];
			}
			
			sequence = oldArray.Length;
			if (sequence < newArray.Length) 
			{
				do 
				{
					newArray[sequence] = "";
					sequence++;
				} while (sequence < newArray.Length);
			}

			return newArray;
		}
		
		/// <summary>
		/// The int, short, long, bool and double versions below follow the same copy-then-pad
		/// pattern, padding with 0 or false.
		/// </summary>
		private int[] IncreaseInt32Array(int[] oldArray, int increase)
		{
			int sequence;
			int oldLength = oldArray.Length;
			int[] newArray = new int[oldLength + increase];

			for (sequence = 0; sequence < oldArray.Length; sequence++)
			{
				newArray[sequence] = oldArray[sequence];
			}

            sequence = oldArray.Length;
            if (sequence < newArray.Length)
            {
                do
                {
                    newArray[sequence] = 0;
                    sequence++;
                } while (sequence < newArray.Length);
            }
			
			return newArray;
		}
		
		private short[] IncreaseInt16Array(short[] oldArray, int increase)
		{
			int sequence;
			int oldLength = oldArray.Length;
            short[] newArray = new short[oldLength + increase];

            for (sequence = 0; sequence < oldArray.Length; sequence++)
			{
				newArray[sequence] = oldArray[sequence];
			}

            sequence = oldArray.Length;
            if (sequence < newArray.Length)
            {
                do
                {
                    newArray[sequence] = 0;
                    sequence++;
                } while (sequence < newArray.Length);
            }

            return newArray;
		}
		
		private long[] IncreaseInt64Array(long[] oldArray, int increase)
		{
			int sequence;
			int oldLength = oldArray.Length;
			long[] newArray = new long[oldLength + increase];

			for (sequence = 0; sequence < oldArray.Length; sequence++)
			{
				newArray[sequence] = oldArray[sequence];
			}

            sequence = oldArray.Length;
            if (sequence < newArray.Length)
            {
                do
                {
                    newArray[sequence] = 0;
                    sequence++;
                } while (sequence < newArray.Length);
            }

            return newArray;
		}
		
		private bool[] IncreaseBooleanArray(bool[] oldArray, int increase) 
		{
			int sequence;
			int oldLength = oldArray.Length;
			bool[] newArray = new bool[oldLength + increase];

            for (sequence = 0; sequence < oldArray.Length; sequence++)
			{
				newArray[sequence] = oldArray[sequence];
			}

            sequence = oldArray.Length;
            if (sequence < newArray.Length)
            {
                do
                {
                    newArray[sequence] = false;
                    sequence++;
                } while (sequence < newArray.Length);
            }

            return newArray;
		}
		
		/// <summary>
		/// New DateTime slots are filled with DateTime.Now, read once per slot, rather than the
		/// default minimum date.
		/// </summary>
		private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase) 
		{
			int sequence;
			int oldLength = oldArray.Length;
			DateTime[] newArray = new DateTime[oldLength + increase];
			
			for (sequence = 0; sequence < oldArray.Length; sequence++)
			{
                newArray[sequence] = oldArray[sequence];
            }
			
			sequence = oldArray.Length;
			if (sequence < newArray.Length) 
			{
				do 
				{
					DateTime dateTime = DateTime.Now;
                    newArray[sequence] = dateTime;
					sequence++;
				} while (sequence < newArray.Length);
			}

			return newArray;
		}
		
		private double[] IncreaseDoubleArray(double[] oldArray, int increase)
		{
			int sequence;
			int oldLength = oldArray.Length;
			double[] newArray = new double[oldLength + increase];
			
			for (sequence = 0; sequence < oldArray.Length; sequence++)
			{
				newArray[sequence] = oldArray[sequence];
			}

            sequence = oldArray.Length;
            if (sequence < newArray.Length)
            {
                do
                {
                    newArray[sequence] = 0;
                    sequence++;
                } while (sequence < newArray.Length);
            }

            return newArray;
		}

		/// <summary>
		/// Returns the end of the agreement period in which a cancellation takes effect. The
		/// effective date is cancelDate plus cancelTime months, and periods are length months
		/// counted from agreementStart.
		/// </summary>
		DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
		{
			short sequence;
			DateTime dateRetval = agreementStart.AddMonths(length);
			DateTime dateCancelDate = cancelDate.AddMonths(cancelTime);
			
			if (canceled == false)
			{
				// An agreement that is not canceled gets an end 100 periods ahead.
				return agreementStart.AddMonths(length * 100);
			}
			
			// Moves the end forward one period at a time until it is on or after the effective
			// date, for at most 1000 periods. Example: length 12, cancellation effective at month
			// 17: 12 is too early, so the end becomes 24. Once reached, the value no longer
			// changes for the remaining iterations.
			for (sequence = 0; sequence < 999; sequence++) 
			{
				if (dateCancelDate > dateRetval) 
				{
					dateRetval = agreementStart.AddMonths(length * (sequence + 2));
				}
			}
			
			return dateRetval;
		}
		#endregion
		
		#region NoAccessMessage
        /// <summary>
        /// Shows a no-permission notice in the selected language. Swedish is used for any language
        /// code not listed.
        /// </summary>
        void NoUserAccessMessage()
        {
            string message;
            if (selectedLanguage == "en")
                message = "The user has no permission.";
            else if (selectedLanguage == "no")
                message = "Brukeren mangler tillatelse.";
            else if (selectedLanguage == "de")
                message = "Brugeren mangler tilladelse.";
            else if (selectedLanguage == "fi")
                message = "Käyttäjälle puuttuu lupa.";
            else
                message = "Användaren saknar behörighet.";
            MessageBox.Show(message, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
		#endregion
		
		#region GetStringFromInternetAddress
        string GetStringFromInternetAddress(string address)
        {
            string originalString = address, currentString;

            if (address.Contains(".") == false)
                return address;

            address = address.Replace(".", " ");
            for (short i = 0; i < address.Length; i++)
            {
                if (address.Substring(i, 1) == "@")
                {
                    // Everything from '@' onward is cut off, so for an e-mail address only the
                    // local part is used.
                    address = address.Substring(0, i);
                    break;
                }
            }

            if (string.IsNullOrEmpty(address.Trim()) == true)
                return originalString;

            string[] words = GetWords(address, " ");
            string returnString = "";
            for (short i = 0; i < words.Length; i++)
            {
                currentString = words[i];
                if (currentString.Length > 4 && currentString.Contains(":") == false && currentString.Contains("/") == false && currentString.Contains(",") == false)
                {
                    if (returnString != "")
                    {
                        returnString = returnString + " ";
                    }
                    returnString = returnString + currentString;
                }
            }

            if (returnString == "")
                return originalString;

            return returnString;
        }
		#endregion
		
		#region SaveErrorLogEntry
        /// <summary>
        /// Appends the time, the internal message and the exception message as three
        /// length-prefixed BinaryWriter strings to ErrorLog.bin in binDirectory. It tries up to
        /// maxSaveAttempts times and waits timeBetweenSaveLoad between failures. It returns true on
        /// the first success and false after all attempts fail.
        /// </summary>
        bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
        {
            FileStream fs = null;
            BinaryWriter bw;

            for (int i = 0; i < maxSaveAttempts; i++)
            {
                try
                {
                    fs = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);
                    bw = new BinaryWriter(fs);

                    // DateTime.ToString uses the current culture, so the stored date format
                    // follows the machine's settings.
                    bw.Write(dateTime.ToString());
                    bw.Write(internalError);
                    bw.Write(exceptionError);

                    fs.Close();
                    return true;
                }
                catch (Exception)
                {
                    // If the FileStream could not be opened, fs may be null or a stream left over
                    // from an earlier attempt. Any error from closing it is swallowed.
                    try
                    {
                        fs.Close();
                    }
                    catch (Exception) { }
                }
                Thread.Sleep(timeBetweenSaveLoad);
            }

            try
            {
                fs.Close();
            }
            catch (Exception) { }

            return false;
        }
		#endregion
		
		#region ProcessStart/Stop
		/// <summary>
		/// ProcessStart and ProcessStop are meant to be called as a pair around long work on this
		/// form. ProcessStart shows the wait cursor and ProcessStop restores the default cursor.
		/// </summary>
		public void ProcessStart()
		{
            Cursor = Cursors.WaitCursor;
		}
		
		public void ProcessStop()
		{
            Cursor = Cursors.Default;
		}
		#endregion
		
		#region GetRoundOffValue
        /// <summary>
        /// Returns the rounding difference between the rounded price including VAT and the sum of
        /// the rounded VAT and rounded price excluding VAT. All three values are rounded through
        /// ConvertToPrice.
        /// </summary>
        double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
        {
            string value, delimiter = "";
            double roundOffValue;

            value = System.Convert.ToString(1.2);
            if (value.Contains(",") == true)
            {
                delimiter = ",";
            }
            if (value.Contains(".") == true)
            {
                delimiter = ".";
            }

            dblVat = Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", delimiter).Replace(".", delimiter));
            dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", delimiter).Replace(".", delimiter));
            roundOffValue = Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", delimiter).Replace(".", delimiter)) - dblVat - dblPriceExcl;

            // A nonzero result is moved 0.00001 further from zero. For example, 0.005 becomes
            // 0.00501 and -0.005 becomes -0.00501.
            if (roundOffValue > 0)
            {
                roundOffValue = roundOffValue + 0.00001d;
            }
            else if (roundOffValue < 0)
            {
                roundOffValue = roundOffValue - 0.00001d;
            }

            return roundOffValue;
        }
		#endregion
		
		#region IsValidEmail
        /// <summary>
        /// Returns true when every byte of the ASCII-encoded text is in the allowed set. An empty
        /// string passes. Letters, digits and the symbols ! # $ % &amp; ' * + - . / = ? ^ _ ` { | }
        /// ~ are allowed, and '@' is allowed only when email is true. Space, '"', '(', ')', ',',
        /// ':', ';', '&lt;', '&gt;', '[', '\', ']' and control characters are rejected.
        /// </summary>
        bool CheckValidInternetCharacters(string @string, bool email)
        {
            byte ascii;
            int sequence;
            byte[] byteArray = System.Text.Encoding.ASCII.GetBytes(@string);
            for (sequence = 0; sequence < byteArray.Length; sequence++)
            {
                ascii = byteArray[sequence];

                if (ascii == 46 ||
                    ascii == 33 ||
                    (ascii > 34 && ascii < 40) ||
                    ascii == 42 ||
                    ascii == 43 ||
                    ascii == 45 ||
                    ascii == 47 ||
                    ascii == 61 ||
                    ascii == 63 ||
                    (ascii == 64 && email == true) ||
                    (ascii > 64 && ascii < 91) ||
                    (ascii > 93 && ascii < 97) ||
                    (ascii > 96 && ascii < 123) ||
                    (ascii > 122 && ascii < 127) ||
                    (ascii > 47 && ascii < 58) ||
                    ascii == 140 ||
                    ascii == 142 ||
                    ascii == 156 ||
                    ascii == 158 ||
                    ascii == 159 ||
                    ascii > 191
                )
                { }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The one-argument overload allows '@', as in an e-mail address.
        /// </summary>
        bool CheckValidInternetCharacters(string @string)
        {
            return CheckValidInternetCharacters(@string, true);
        }
		#endregion
		
		#region Numeric Up/Down
        /// <summary>
        /// Makes the step size grow with the value. Below 20 the step is 1, below 200 it is 10, and
        /// so on up to 10000 below 200000. For example, 150 steps by 10. At 200000 and above the
        /// current increment is left unchanged.
        /// </summary>
        void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
        {
            int level1 = 20, level2 = 200, level3 = 2000, level4 = 20000, level5 = 200000;
            int inc1 = 1, inc2 = 10, inc3 = 100, inc4 = 1000, inc5 = 10000;

            if (numericUpDown.Value < Convert.ToDecimal(level1))
                numericUpDown.Increment = Convert.ToDecimal(inc1);
            else if (numericUpDown.Value < Convert.ToDecimal(level2))
                numericUpDown.Increment = Convert.ToDecimal(inc2);
            else if (numericUpDown.Value < Convert.ToDecimal(level3))
                numericUpDown.Increment = Convert.ToDecimal(inc3);
            else if (numericUpDown.Value < Convert.ToDecimal(level4))
                numericUpDown.Increment = Convert.ToDecimal(inc4);
            else if (numericUpDown.Value < Convert.ToDecimal(level5))
                numericUpDown.Increment = Convert.ToDecimal(inc5);
        }
		#endregion
		
		#region VailidateChange
        /// <summary>
        /// These two methods mark an edited control by showing its text, or the calendar title and
        /// text, in colorChangedText.
        /// </summary>
        void ValidateLabelChange(Label label)
        {
            label.ForeColor = colorChangedText;
        }

        void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
        {
            dateTimePicker.CalendarTitleForeColor = colorChangedText;
            dateTimePicker.CalendarForeColor = colorChangedText;
        }
		#endregion
		
		#region Remove Initial Zeros
        /// <summary>
        /// Trims the text and strips every leading '0'. Example: " 0012 " gives "12", and "000"
        /// gives "".
        /// </summary>
        string RemoveInitialZeros(string @string)
        {
            @string = @string.Trim();

            int sequence;
            int length = @string.Length;
            // Looping once per original character is enough to remove even an all-zero string. The
            // length check stops Substring from running on an emptied string.
            for (sequence = 0; sequence < length; sequence++)
            {
                if (@string.Length > 0 && @string.Substring(0, 1) == "0")
                {
                    @string = @string.Substring(1, @string.Length - 1);
                }
            }

            return @string;
        }
		#endregion
	}
}
