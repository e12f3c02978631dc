/*
 * Keeps a form's window inside the desktop work area and scales its minimum size, cleans typed
 * text into integer or decimal strings clamped to a range, computes a modulus-11 check digit, and
 * does price, VAT and agreement period arithmetic. It also grows typed arrays and holds small UI,
 * logging and system-information helpers. Many helpers come as overload chains: the shorter
 * overloads fill in defaults and call the longest one, where the work is done. The methods share
 * form state such as selectedLanguage, which picks message texts, and binDirectory, where error
 * log entries go. GetInformationIpAddress writes to that log through SaveErrorLogEntry when the
 * host name lookup fails. GetDoubleFromString and GetRoundOffValue both find the current culture's
 * decimal separator by formatting 1.2.
 */
using System;
using System.Drawing;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Text;
using System.Runtime.CompilerServices;

namespace Ekonomi
{
	public partial class CustomerListSettings : Form
	{
        /// <summary>
        /// Adds up the working-area widths of all screens and takes the height from the primary
        /// screen. If the form's corner lies outside that area, the user is asked whether to move
        /// it to (3,3). The method then pulls the window back inside and shrinks it to fit. Finally
        /// it raises MinimumSize by part of the auto-scale excess, weighted by ratioX and ratioY.
        /// </summary>
        private void CheckFormValues(Form form, double ratioX, double ratioY)
	    {

	        // Compared with screen.Primary, so only the primary screen's working height is used.
	        // Height keeps its 700 only if no screen reports Primary.
	        bool boolBigScreen = true;
	        int width = 700, height = 700;

	        string strText;

	        Size minimumSize, maximumSize;

	        int intScreenIndex;
	        Screen[] screens;
	        screens = Screen.AllScreens;
	        // Width is reset so that the loop's sum covers only real screens.
	        width = 0;
	        for (intScreenIndex = 0; intScreenIndex <= screens.Length - 1; intScreenIndex++)
	        {
	            Screen screen = screens[intScreenIndex];
	            if (screen.Primary == boolBigScreen)
	            {
	                height = screen.WorkingArea.Height;
	            }
	            // Widths are summed as if the screens sat side by side: two screens 1920 wide give
	            // 3840, whatever their real arrangement.
	            width = screen.WorkingArea.Width + width;
	        }

	        // The non-short-circuit | evaluates both sides. With width 3840, a form at X 3838
	        // counts as outside, because 3840 < 3841.
	        if (width < form.Location.X + 3 | height < form.Location.Y + 3)
	        {
                if (selectedLanguage == "en")
                {
                    strText = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
                }
                else if (selectedLanguage == "no")
                {
                    strText = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
                }
                else if (selectedLanguage == "de")
                {
                    strText = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
                }
                else if (selectedLanguage == "fi")
                {
                    strText = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
                }
                else
	            {
	                strText = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
	            }

	            // Answering No returns at once, so the later position, size and MinimumSize steps
	            // are skipped as well.
	            if (MessageBox.Show(this, strText, GetMessageTitle(strText), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
	            {
	                form.Location = new Point { X = 3, Y = 3 };
	            }
	            else
	            {
	                return;
	            }
	        }

	        // The right and bottom edges are pulled back first. The left and top checks after
	        // them then catch windows larger than the desktop, whose corrected corner would
	        // otherwise be clamped to 3 anyway.
	        if (form.Location.X + form.Width > width)
	        {
                // Example: width 1920 and a form 800 wide at X 1500 ends past the edge, so X
                // becomes 1120. A form 2000 wide gives -80, which is raised to 3.
                int intX = width - form.Width;
	            intX = intX >= 3 ? intX : 3;
	            form.Location = new Point { X = intX, Y = form.Location.Y };
	        }

	        if (form.Location.Y + form.Height > height)
	        {
	            int intY = height - form.Height;
	            intY = intY >= 3 ? intY : 3;
	            form.Location = new Point { X = form.Location.X, Y = intY };
	        }

	        // VirtualScreen.Left can be negative when screens extend to the left of the primary
	        // one, so only positions left of all screens are reset.
	        if (form.Location.X < SystemInformation.VirtualScreen.Left)
	        {
	            form.Location = new Point { X = 3, Y = form.Location.Y };
	        }

	        if (form.Location.Y < SystemInformation.VirtualScreen.Top)
	        {
	            form.Location = new Point { X = form.Location.X, Y = 3 };
	        }

	        if (form.Width > width)
	        {
	            // Leaves a 3 pixel margin on each side to match the corner at 3, but never goes
	            // below the form's MinimumSize.
	            int intWidth = width - 6;

	            if (intWidth < form.MinimumSize.Width)
	            {
	                intWidth = form.MinimumSize.Width;
	            }

	            form.Size = new Size { Width = intWidth, Height = form.Height };
	        }

	        if (form.Height > height)
	        {
	            int intHeight = height - 6;

	            if (intHeight < form.MinimumSize.Height)
	            {
	                intHeight = form.MinimumSize.Height;
	            }

	            form.Size = new Size { Width = form.Width, Height = intHeight };
	        }

	        // Runs only when an auto-scale ratio exceeds 1 and the form can be resized in at least
	        // one direction, meaning its minimum and maximum differ.
	        if (autoScaleRatioX > 1 | autoScaleRatioY > 1)
	        {
	            if (form.MinimumSize.Width != form.MaximumSize.Width | form.MinimumSize.Height != form.MaximumSize.Height)
	            {
                    
	                // Only a share of the extra scale is applied. With autoScaleRatioX 1.5 and
	                // ratioX 0.25 the factor is 1.125, so a minimum width of 400 becomes 450.
	                double doubleRatioX = (autoScaleRatioX - 1) * ratioX + 1;
	                double doubleRatioY = (autoScaleRatioY - 1) * ratioY + 1;
                    
	                int intWidth = form.MinimumSize.Width;
	                int intHeight = form.MinimumSize.Height;
	                if (form.MinimumSize.Width != form.MaximumSize.Width)
	                {
	                    intWidth = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * doubleRatioX);
                        if (intWidth > form.MaximumSize.Width)
                        {
                            // A MaximumSize of 0 means no maximum, so the cap applies only when a
                            // positive maximum is set.
                            if (form.MaximumSize.Width > 0)
                            {
                                intWidth = form.MaximumSize.Width;
                            }
                        }
	                }
	                if (form.MinimumSize.Height != form.MaximumSize.Height)
	                {
	                    intHeight = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * doubleRatioY);

                        if (intHeight > form.MaximumSize.Height)
                        {
                            if (form.MaximumSize.Height > 0)
                            {
                                intHeight = form.MaximumSize.Height;
                            }
                        }
	                    
	                }

	                Size minSize = new Size { Width = intWidth, Height = intHeight };
	                form.MinimumSize = minSize;
	            }

            }
		}

        private void CheckFormValues(Form form)
	    {
	        // By default a quarter of the horizontal and half of the vertical auto-scale excess is
	        // added to the minimum size.
	        CheckFormValues(form, 0.25, 0.5
	            );
	    }

	    /// <summary>
	    /// Computes a modulus-11 check character. Digits are weighted from the right, either by the
	    /// multipliers string or by the cycle 2 to 7. The result is "0" when the sum divides by 11,
	    /// charX when the check value would be 10, and 11 minus the remainder otherwise. Example:
	    /// "123" with default weights gives 3×2 + 2×3 + 1×4 = 16. The remainder of 16 by 11 is 5,
	    /// and 11 − 5 = 6, so the result is "6".
	    /// </summary>
	    private string GetMod11(string number, string multipliers, string charX)
		{
			short intForIndex;
 
			multipliers = OnlyKeepNumbersInString(multipliers);
			number = OnlyKeepNumbersInString(number);

		    // After the non-digits are stripped, an empty number gives an empty result rather than
		    // a check digit.
		    if (string.IsNullOrEmpty(number))
		    {
		        return "";
		    }

		    if (multipliers.Length > 0)
			{
				// fyll multiplicerarna till antalet siffror som ska servas
				for (intForIndex = 0; multipliers.Length < number.Length; intForIndex++)
				{
					// The weight string doubles until it is at least as long as the number: "137"
					// for a 7-digit number grows to 6 and then 12 characters.
					multipliers = multipliers + multipliers;
				}
			}

			int[] numberAr = new int[number.Length];
			for (intForIndex = 0; intForIndex <= numberAr.Length - 1; intForIndex++)
			{
				numberAr[intForIndex] = 0;
			}

			for (intForIndex = 0; intForIndex <= number.Length - 1; intForIndex++)
			{
				// Index 0 holds the rightmost digit, so the weights start from the end of the
				// number.
				numberAr[intForIndex] = Convert.ToInt32(number.Substring(number.Length - intForIndex - 1, 1));
			}

			int intSum = 0;
			short intMultiplier = 2;

			if (multipliers == "")
			{
				for (intForIndex = 0; intForIndex <= numberAr.Length - 1; intForIndex++)
				{
					intSum = numberAr[intForIndex] * intMultiplier + intSum;
					intMultiplier = (short) (intMultiplier + 1);
					// The default weights run 2, 3, 4, 5, 6, 7 and then wrap back to 2.
					intMultiplier = intMultiplier <= 7 ? intMultiplier : (short) 2;
				}
			}
			else
			{
				for (intForIndex = 0; intForIndex <= numberAr.Length - 1; intForIndex++)
				{
					// The first weight character is paired with numberAr[0], the last digit of the
					// number.
					intSum = Convert.ToInt32(multipliers.Substring(intForIndex, 1)) * numberAr[intForIndex] + intSum;
				}
			}

			double doubleRestKontroll = Convert.ToDouble(intSum) / 11.0;
			// This is the fractional part of sum/11. The ±0.001 window absorbs floating-point
			// error when the remainder is zero.
			double doubleSista = doubleRestKontroll - Convert.ToDouble(intSum / 11);

			if (doubleSista < 0.001 & doubleSista > -0.001)
			{
				return "0";
			}

			// The fraction times 11 gives back the remainder. Convert.ToInt16 rounds, so 4.9999
			// counts as 5. A remainder of 1 gives 10, which returns charX.
			doubleSista = 11.0 - doubleSista * 11;

			if (Convert.ToInt16(doubleSista) == 10)
			{
				return charX;
			}

			return Convert.ToInt16(doubleSista).ToString();

		}

		private string GetMod11(string number, string multipliers)
		{
			return GetMod11(number, multipliers, "X");
		}

		private string GetMod11(string number)
		{
		    string stringMultipliers = "";
			return GetMod11(number, stringMultipliers, "X");
		}

		private string GetIntFromString(string @string, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool allowNegative)
		{
			// Passes max 0, which in the three-argument overload gives a range of 0 to 0. The
			// clamp is then skipped and only the characters are filtered.
			return GetIntFromString(@string, allowNegative, 0);
		}

		private string GetIntFromString(string @string)
		{
			// Keeps digits only, with no minus sign and no clamping.
			return GetIntFromString(@string, false, 0);
		}

		/// <summary>
		/// Keeps only the digits and a leading minus, then clamps to [min, max]. A minus is
		/// accepted when allowNegative is set or min is negative. Example: " -12a3" with min -100
		/// and max 100 gives "-123", which is clamped to "-100".
		/// </summary>
		private string GetIntFromString(string @string, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool allowNegative, long max, long min)
		{
			string stringChar;
		    string intString;

		    short intIndex;
		    // A negative min also enables the minus sign, even if allowNegative is false.
		    bool boolNegative = min < 0 || allowNegative;

			const bool boolTrue = true;

			intString = "";
			
			@string = @string.Trim();

			for (intIndex = 0; intIndex <= @string.Length - 1; intIndex++)
			{

				stringChar = @string.Substring(intIndex, 1);

				// Because & binds tighter than |, the minus sign is accepted only at position 0 of
				// the trimmed text and only when allowNegative is set or min is negative.
				// Digits are accepted anywhere.
				if (stringChar == "0" | stringChar == "1" | stringChar == "2" | stringChar == "3" | stringChar == "4" | stringChar == "5" | stringChar == "6" | stringChar == "7" | stringChar == "8" | stringChar == "9" | stringChar == "-" & boolNegative == boolTrue & intIndex == 0)
				{
					intString = intString + stringChar;
				}

			}

			// Clamping runs only when a positive max or a negative min is given. Otherwise the
			// filtered text is returned as it is, which may be "" or a lone "-".
			if (max > 0 | min < 0)
			{
				long intNewLong = 0;
				
				try
				{
					// If the text is empty, a lone "-" or beyond the long range, conversion fails
					// and 0 is kept, which is then clamped. With min 5 and max 100, empty input
					// returns "5".
					intNewLong = Convert.ToInt64(intString);
				}
				catch (Exception ex)
				{
				}

				if (intNewLong > max)
				{
					intNewLong = max;
				}
				else if (intNewLong < min)
				{
					intNewLong = min;
				}

				intString = intNewLong.ToString();
			}

			return intString;
		}

		private string GetIntFromString(string @string, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool allowNegative, long max)
		{
		    bool boolTrue = true;

            if (allowNegative == boolTrue)
            {
                // allowNegative gives the symmetric range [-max, max], otherwise [0, max]. With
                // max 50 and allowNegative, "-80" returns "-50".
                return GetIntFromString(@string, boolTrue, max, max * -1);
            }

            return GetIntFromString(@string, allowNegative, max, 0);
        }

        private string GetDoubleFromString(string @string, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool allowNegative)
		{
			// Max 0 skips the parse and clamp, so the filtered characters come back with their
			// separator unchanged.
			return GetDoubleFromString(@string, allowNegative, 0);
		}

		private string GetDoubleFromString(string @string)
		{
			return GetDoubleFromString(@string, false);
		}

        /// <summary>
        /// Keeps digits, a leading minus when allowed, and the first comma or point. When max is
        /// nonzero it also turns the separator into the culture's own, parses, clamps to [-max,
        /// max] or [0, max], and returns the number formatted by the current culture.
        /// </summary>
        private string GetDoubleFromString(string @string, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool allowNegative, double max)
        {
		    bool boolTrue = true;
            string stringChar, stringPoint = "";
            double intNew;

            short intIndex;
			bool boolDecimalSeparaterUsed = false;
            
            @string = @string.Trim();
            
            for (intIndex = 0; intIndex <= @string.Length - 1; intIndex++)
            {

                stringChar = @string.Substring(intIndex, 1);

                if (stringChar == "0" || stringChar == "1" || stringChar == "2" || stringChar == "3" || stringChar == "4" ||
                    stringChar == "5" || stringChar == "6" || stringChar == "7" || stringChar == "8" || stringChar == "9" ||
                    (stringChar == "-" && allowNegative == boolTrue && intIndex == 0) ||
                    ((stringChar == "," || stringChar == ".") && boolDecimalSeparaterUsed == false))
                {
                    stringPoint = stringPoint + stringChar;

                    if (stringChar == "," || stringChar == ".")
                    {
                        boolDecimalSeparaterUsed = true;
                    }
                }
            }

            if (max != 0)
            {
				double doubleTestAgain = 1.2;
				string stringDecimalSeparaterUsedForTest = doubleTestAgain.ToString();

                if (stringDecimalSeparaterUsedForTest.Contains(",") == boolTrue)
                {
                    stringPoint = stringPoint.Replace(".", ",");
                }
                else if (stringDecimalSeparaterUsedForTest.Contains(".") == boolTrue)
                {
                    stringPoint = stringPoint.Replace(",", ".");
                }

                intNew = 0;

                try
                {
                    // Empty text or a lone "-" fails to parse and leaves 0.
                    intNew = Convert.ToDouble(stringPoint);
                }
                catch (Exception ex)
                {
                }

                if (intNew > max)
                {
                    intNew = max;
                }

                if (allowNegative == boolTrue)
                {
                    double doubleMin = max * -1;
                    if (intNew < doubleMin)
                    {
                        intNew = doubleMin;
                    }
                }
                else if (allowNegative == false && intNew < 0)
                {
                    intNew = 0;
                }

                stringPoint = intNew.ToString();
            }

            return stringPoint;
		}

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		private bool CheckIntString(string @string)
		{
            short intForStringSize, intPosition;

            const int intSize = 10;

			string stringConvert;

			if (@string.Length < intSize + 2)
			{
				short intLong;
				try
				{
					intLong = Convert.ToInt64(@string) > 0 ? (short) 1 : (short) 0;
				}
				catch (Exception exc)
				{
					return false;
				}
				return Convert.ToBoolean(intLong);
			}

			// A 25-character string gives 25/10 + 1 = 3 chunks, covering positions 0 to 29.
			intForStringSize = (short) (@string.Length / intSize + 1);

			// The 21 padding zeros make sure the last chunk's Substring never runs past the end of
			// the string.
			@string = @string + "000000000000000000000";

			for (intPosition = 0; intPosition <= intForStringSize - 1; intPosition++)
			{
				stringConvert = @string.Substring(intPosition * intSize, intSize);
				try
				{
					Convert.ToInt64(stringConvert);
				}
				catch (Exception exc)
				{
					return false;
				}

			}
            return true;
        }

		/// <summary>
		/// Removes every selected item and then selects the item that now sits at the lowest
		/// removed index, or the last item if fewer remain. Example: with 5 items and indexes 1 and
		/// 3 selected, 3 items remain and the former index 2, now at 1, is selected. If nothing was
		/// selected, the last item becomes selected.
		/// </summary>
		private void RemoveSelectedItems(ListView listView)
		{
		    bool boolTrue = true;
			int intFor;
			int intItemSelected = listView.Items.Count - 1;

			// Walking backwards keeps RemoveAt from shifting the indexes not yet visited.
			for (intFor = listView.Items.Count - 1; intFor >= 0; intFor--)
			{
				if (listView.Items[intFor].Selected == boolTrue)
				{
                    intItemSelected = intFor >= intItemSelected ? intItemSelected : intFor;
					listView.Items.RemoveAt(intFor);
				}
			}

			if (listView.Items.Count >= 1)
			{

				if (listView.Items.Count - 1 < intItemSelected)
				{
					listView.Items[listView.Items.Count - 1].Selected = true;
				}
				else
				{
					listView.Items[intItemSelected].Selected = true;
				}

				// Gives the list focus so that the new selection is visible.
				listView.Select();
			}
		}

		/// <summary>
		/// Builds "platform major.minor.revision.build", followed by a name in parentheses when the
		/// major, minor and build match a known combination. Platforms other than the three listed
		/// are reported as "WinCE". Example: version 10.0.19045.0 gives "Win32NT 10.0.0.19045
		/// (Windows 10)".
		/// </summary>
		private string GetInformationOsVersion()
		{
            short intMajor, intMinor, intBuild;
            int intRevision;

		    OperatingSystem osInfo = Environment.OSVersion;
		    string windowsType = osInfo.Platform.ToString();
		    switch (osInfo.Platform)
		    {
		        case PlatformID.Win32NT:
		            windowsType = "Win32NT";
		            break;
		        case PlatformID.Win32S:
		            windowsType = "Win32S";
		            break;
		        case PlatformID.Win32Windows:
		            windowsType = "Win32Windows";
		            break;
		        default:
		            windowsType = "WinCE";
		            break;
		    }

		    Version osVersion = osInfo.Version;
		    if (osVersion != null)
		    {
		        intBuild = (short) osVersion.Build;
		        intMajor = (short) osVersion.Major;
		        intMinor = (short) osVersion.Minor;
		        // The revision is taken from the OS version and is kept as int.
		        intRevision = osVersion.Revision;

		        windowsType = windowsType + " " + intMajor + "." + intMinor + "." + intRevision + "." + intBuild;

		        if (intMajor == 4)
		        {
		            if (intMinor == 1)
		            {
		                windowsType = windowsType + " (WinNT)";
		            }
		            else if (intMinor == 10)
		            {
		                windowsType = windowsType + " (Windows 98)";
		            }
		            else if (intMinor == 90)
		            {
		                windowsType = windowsType + " (Windows Me)";
		            }
		        }
		        else if (intMajor == 5)
		        {
		            if (intMinor == 0)
		            {
		                windowsType = windowsType + " (Windows 2000)";
		            }
		            else if (intMinor == 1)
		            {
		                // For 5.1 and 5.2, and for 6.0, a name is added only for the exact build
		                // shown; for 6.1 any build from 7600 up is accepted.
		                if (intBuild == 2600)
		                {
		                    windowsType = windowsType + " (Windows XP)";
		                }
		            }
		            else if (intMinor == 2)
		            {
		                if (intBuild == 3790)
		                {
		                    windowsType = windowsType + " (Windows XP 64-bit)";
		                }
		            }
		        }
		        else if (intMajor == 6)
		        {
		            if (intMinor == 0)
		            {
		                if (intBuild == 6000)
		                {
		                    windowsType = windowsType + " (Vista / Win2008Server)";
		                }
		            }
		            else if (intMinor == 1)
		            {
		                if (intBuild >= 7600)
		                {
		                    windowsType = windowsType + " (Windows 7 / Win2008Server R2)";
		                }
		            }
		            else if (intMinor == 2)
		            {
		                windowsType = windowsType + " (Windows 8 / Win2012Server)";
		            }
		            else if (intMinor == 3)
		            {
		                windowsType = windowsType + " (Windows 8.1 / Win2012Server R2)";
		            }
		        }
		        else if (intMajor == 10)
		        {
		            windowsType = windowsType + " (Windows 10)";
		        }

		    }

            return windowsType;
        }
        
        private string GetInformationIpAddress()
		{
		    string ipAdress;
		    string ipHost = "";
		    try
		    {
		        ipHost = System.Net.Dns.GetHostName();
		    }
		    catch (Exception Exc)
		    {
		        SaveErrorLogEntry(DateTime.Now, "Exception on System::Net::Dns::GetHostName()", Exc.Message);
		        return "";
		    }
		    // Only GetHostName is inside the try; GetHostEntry runs outside it.
		    System.Net.IPHostEntry netIpHostEntry = System.Net.Dns.GetHostEntry(ipHost);
            
		    for (short intIndex = 0; intIndex <= netIpHostEntry.AddressList.Length - 1; intIndex++)
		    {
		        ipAdress = netIpHostEntry.AddressList[intIndex].ToString();

		        // Meeting the loopback address ends the search at once, even if later entries
		        // would match.
		        if (ipAdress == "127.0.0.1")
		        {
		            return "";
		        }

		        // Dots become spaces so that the word helpers see the four parts as words.
		        string stringIpAdress = ipAdress.Replace(".", " ");

		        if (CountWords(stringIpAdress) == 4)
		        {
		            string[] stringIp = new string[4];
		            stringIp = GetWords(stringIpAdress);

		            if (stringIp[0].Length < 4 && 
                        stringIp[1].Length < 4 &&
                        stringIp[2].Length < 4 && 
                        stringIp[3].Length < 4)
		            {
		                try
		                {
		                    // A part that is not numeric makes Convert.ToInt16 throw. The catch
		                    // swallows this and the loop moves on to the next address.
		                    if (Convert.ToInt16(stringIp[0]) < 1000 &&
		                        Convert.ToInt16(stringIp[1]) < 1000 &&
		                        Convert.ToInt16(stringIp[2]) < 1000 && 
                                Convert.ToInt16(stringIp[3]) < 1000)
		                    {
		                        return ipAdress;
		                    }
		                }
		                catch (Exception exc)
		                {
		                }
		            }
		        }
		    }

		    return "";
		}
        
        /// <summary>
        /// Returns "" for null. Otherwise it replaces apostrophes with an acute accent and braces
        /// with parentheses, then cuts the text to maxLength. Example: "{O'Neil}" with maxLength 5
        /// gives "(O´Ne".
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
            // The huge default length means the text is in practice never cut.
            return ProperSqlString(text, 999999999);
        }
	    
        /// <summary>
        /// Turns the discount percent into a factor. With billIntervallDays below 1 it prices by
        /// billing interval over 12; otherwise it prices by days over 366. Example: price 1200,
        /// amount 2, discount 10 and interval 3 give 2×3×1200×0.9/12 = 540.00. With 30 days
        /// instead, the result is 64800/366 ≈ 177.049, which rounds to 177.05.
        /// </summary>
        private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
        {
            double doubleTotal;
            
            discount = (100 - discount) / 100;

            if (billIntervallDays < 1)
            {
                // Natural
                doubleTotal = amount * billIntervall * price * discount / 12;
            }
            else
            {
                // By day
                doubleTotal = amount * billIntervallDays * price * discount / 366;
            }

            // Convert.ToInt64 rounds to the nearest whole number, with ties going to the even one.
            // Dividing by 100 then leaves two decimals.
            return Convert.ToDouble(Convert.ToInt64(doubleTotal * 100)) / 100;
        }

        private double CalculatePriceInclVat(double price, double vat)
        {
            // Not rounded: price 100 at 25 percent gives 125.
            double doubleTotal = (vat + 100) * price / 100;

            return doubleTotal;
        }

        private double CalculatePriceExclVat(double priceIncl, double vat)
        {
            // The reverse of CalculatePriceInclVat, also not rounded: 125 at 25 percent gives 100.
            return 100 / (vat + 100) * priceIncl;
        }

        private double CalculateVat(double price, double vat)
        {
            // The VAT amount is rounded to cents: 99.99 at 25 percent is 24.9975, which becomes
            // 25.00.
            return Convert.ToDouble(Convert.ToInt64(price * vat / 100 * 100)) / 100;
        }

        private double CalculateServicePrice(double price, double amount, double discount)
        {
            // The discount is a percent and the result is rounded to cents. Price 12.5, amount 3
            // and discount 10 give 33.75.
            return Convert.ToDouble(Convert.ToInt64(price * amount * ((100 - discount) / 100) * 100)) / 100;
        }

	    /// <summary>
	    /// Returns a new, longer array and leaves oldArray as it is. Copied slots keep their values
	    /// and new slots get "" rather than null.
	    /// </summary>
	    private string[] IncreaseStringArray(string[] oldArray, int increase)
	    {
	        int intI;
	        string[] newArray;
	        int oldArraySize;

	        oldArraySize = oldArray.Length;

            newArray = new string[oldArraySize + increase];

	        for (intI = 0; intI < oldArray.Length; intI++)
	        {
	            newArray[intI] = oldArray[intI];
	        }
	        for (intI = oldArray.Length; intI < newArray.Length; intI++)
	        {
	            newArray[intI] = "";
	        }

	        return newArray;
	    }

	    /// <summary>
	    /// New slots are set to 0, the same value a new int array already holds.
	    /// </summary>
	    private int[] IncreaseInt32Array(int[] oldArray, int increase)
	    {
	        int intI;
	        int[] newArray;
	        int oldArraySize;

	        oldArraySize = oldArray.Length;

	        newArray = new int[oldArraySize + increase];

	        for (intI = 0; intI < oldArray.Length; intI++)
	        {
	            newArray[intI] = oldArray[intI];
	        }
	        
	        for (intI = oldArray.Length; intI < newArray.Length; intI++)
	        {
	            newArray[intI] = 0;
	        }

	        return newArray;
	    }

	    private short[] IncreaseInt16Array(short[] oldArray, int increase)
	    {
	        int intI;
	        short[] newArray;
	        int oldArraySize;

	        oldArraySize = oldArray.Length;

	        newArray = new short[oldArraySize + increase];

	        for (intI = 0; intI < oldArray.Length; intI++)
	        {
	            newArray[intI] = oldArray[intI];
	        }
	        
	        for (intI = oldArray.Length; intI < newArray.Length; intI++)
	        {
	            newArray[intI] = 0;
	        }
            
	        return newArray;
	    }
        
	    private long[] IncreaseInt64Array(long[] oldArray, int increase)
	    {
	        int intI;
	        long[] newArray;
	        int oldArraySize;

	        oldArraySize = oldArray.Length;

            newArray = new long[oldArraySize + increase];

	        for (intI = 0; intI < oldArray.Length; intI++)
	        {
	            newArray[intI] = oldArray[intI];
	        }

	        for (intI = oldArray.Length; intI < newArray.Length; intI++)
	        {
	            newArray[intI] = 0;
	        }

	        return newArray;
	    }

	    private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
	    {
	        int intI;
	        bool[] newArray;
	        int oldArraySize;

	        oldArraySize = oldArray.Length;

	        newArray = new bool[oldArraySize + increase];

	        for (intI = 0; intI < oldArray.Length; intI++)
	        {
	            newArray[intI] = oldArray[intI];
	        }
	        
	        for (intI = oldArray.Length; intI < newArray.Length; intI++)
	        {
	            newArray[intI] = false;
	        }

	        return newArray;
	    }

        /// <summary>
        /// New slots get the current time, read separately for each slot, rather than
        /// DateTime.MinValue.
        /// </summary>
        private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
	    {
	        int intI;
	        DateTime[] newArray;
	        int oldArraySize;

	        oldArraySize = oldArray.Length;

            newArray = new DateTime[oldArraySize + increase];

	        for (intI = 0; intI < oldArray.Length; intI++)
	        {
	            newArray[intI] = oldArray[intI];
	        }
	        for (intI = oldArray.Length; intI < newArray.Length; intI++)
	        {
                newArray[intI] = DateTime.Now;
	        }

	        return newArray;
	    }

	    private double[] IncreaseDoubleArray(double[] oldArray, int increase)
	    {
	        int intI;
	        double[] newArray;
	        int oldArraySize;

	        oldArraySize = oldArray.Length;

	        newArray = new double[oldArraySize + increase];

	        for (intI = 0; intI < oldArray.Length; intI++)
	        {
	            newArray[intI] = oldArray[intI];
	        }

	        for (intI = oldArray.Length; intI < newArray.Length; intI++)
	        {
	            newArray[intI] = 0;
	        }

	        return newArray;
	    }

        /// <summary>
        /// Without cancellation the end date is 100 periods after the start. With cancellation, the
        /// notice end is cancelDate plus cancelTime months. The end is then moved forward in whole
        /// periods of length months until it is no longer before the notice end. Example: start S,
        /// length 12 and a notice end at S+23 months move the end from S+12 to S+24.
        /// </summary>
        private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
        {
            short intI;
            DateTime finalEndDate;
            DateTime testEndDate;

            if (canceled == true)
            {
                testEndDate = agreementStart.AddMonths(length);
                DateTime testCancelDate = cancelDate.AddMonths(cancelTime);

                // The loop always runs 999 times but only extends the end while it is still short.
                // This caps the end at 1000 periods after the start.
                for (intI = 0; intI < 999; intI++)
                {
                    if (testCancelDate > testEndDate)
                    {
                        // Computed again from the start each time, so the day clamping that
                        // AddMonths does at month ends does not build up.
                        testEndDate = agreementStart.AddMonths(length * (intI + 2));
                    }
                }

                finalEndDate = testEndDate;
            }
            else
            {
                finalEndDate = agreementStart.AddMonths(length * 100);
            }

            return finalEndDate;
        }

        /// <summary>
        /// The text follows selectedLanguage, and any other code gets the last text. It is shown in
        /// a message box captioned strStandard_Message.
        /// </summary>
        private void NoUserAccessMessage()
        {
            string stringMessage;

            if (selectedLanguage == "en")
            {
                stringMessage = "The user has no permission.";
            }
            else if (selectedLanguage == "no")
            {
                stringMessage = "Brukeren mangler tillatelse.";
            }
            else if (selectedLanguage == "de")
            {
                stringMessage = "Brugeren mangler tilladelse.";
            }
            else if (selectedLanguage == "fi")
            {
                stringMessage = "Käyttäjälle puuttuu lupa.";
            }
            else
            {
                stringMessage = "Användaren saknar behörighet."; 
            }

            MessageBox.Show(stringMessage, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Input without a dot is returned unchanged. Otherwise the dots become spaces and anything
        /// from the first "@" on is cut off. Words longer than 4 characters that contain no ":",
        /// "/" or "," are kept and joined with spaces, so short parts such as "www" are dropped. If
        /// nothing is left, the original text is returned.
        /// </summary>
        private string GetStringFromInternetAddress(string address)
	    {

	        short intIndex;
	        string[] arrayIp;
	        string stringNew;

	        string stringAddress = address;

	        if (address.Contains(".") == false)
	        {
	            return address;
	        }

	        address = address.Replace(".", " ");

	        for (intIndex = 0; intIndex <= address.Length - 1; intIndex++)
	        {

	            if (address.Substring(intIndex, 1) == "@")
	            {
	                // For an e-mail address only the part before "@" is used.
	                address = address.Substring(0, intIndex);
                    break;
	            }

	        }

            // Text that starts with "@" leaves nothing here, so the original is returned.
            if (string.IsNullOrEmpty(address.Trim()))
	        {
	            return stringAddress;
	        }

	        arrayIp = GetWords(address, " ");
	        stringNew = "";

	        for (intIndex = 0; intIndex <= arrayIp.Length - 1; intIndex++)
	        {
	            if (arrayIp[intIndex].Length > 4 &&
	                arrayIp[intIndex].Contains(":") == false &&
	                arrayIp[intIndex].Contains("/") == false &&
	                arrayIp[intIndex].Contains(",") == false)
	            {
                    if (stringNew != "")
	                {
	                    stringNew = stringNew + " ";
	                }
	                stringNew = stringNew + arrayIp[intIndex];
	            }
	        }

            if (stringNew == "")
	        {
	            return stringAddress;
	        }

	        return stringNew;
	    }

	    /// <summary>
	    /// Appends the time as current-culture text, the internal error text and the exception
	    /// message to ErrorLog.bin in binDirectory. BinaryWriter writes them as three
	    /// length-prefixed strings. It tries up to maxSaveAttempts times, sleeping
	    /// timeBetweenSaveLoad between tries, and returns true on the first success.
	    /// </summary>
	    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	    private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
	    {
	        FileStream fileStreamErrorLog = null;
	        int failedAttempt;

	        for (failedAttempt = 0; failedAttempt <= maxSaveAttempts - 1; failedAttempt++)
	        {
	            try
	            {
	                fileStreamErrorLog = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);
	                var binFile = new BinaryWriter(fileStreamErrorLog);
	                binFile.Write(dateTime.ToString());
	                binFile.Write(internalError);
	                binFile.Write(exceptionError);
	                // The stream is closed before returning true; the BinaryWriter itself is never
	                // closed.
	                fileStreamErrorLog.Close();
	                return true;
	            }
	            catch (Exception Exc)
	            {
	                try
	                {
	                    fileStreamErrorLog.Close();
	                }
	                catch (Exception e)
	                {
	                    // ignored
	                }
	                // The pause gives whoever holds the file time to let go before the next try.
	                System.Threading.Thread.Sleep(timeBetweenSaveLoad);
	            }
	        }

	        try
	        {
	            fileStreamErrorLog.Close();
	        }
	        catch (Exception Exc)
	        {
	        }
	        return false;
	    }

        public void ProcessStart()
        {
            // Sets the form's wait cursor; it stays until ProcessStop restores the default.
            Cursor = Cursors.WaitCursor;
        }

        public void ProcessStop()
        {
            Cursor = Cursors.Default;
        }

	    /// <summary>
	    /// Formats the VAT, the price excluding VAT and the price including VAT through
	    /// ConvertToPrice for the currency. Each is parsed back after both separators are turned
	    /// into the culture's own. The result is the formatted inclusive price minus the other two,
	    /// and any nonzero result is pushed 0.00001 further from zero.
	    /// </summary>
	    private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
	    {
	        int intChrIndex;

	        const bool boolTrue = true;

	        string stringDecimalSeparaterUsed = "";
	        string stringPriceIncl;

	        double roundOff;

	        double doubleTestAgain = 1.2;
	        string stringDecimalSeparaterUsedForTest = doubleTestAgain.ToString();
	        if (stringDecimalSeparaterUsedForTest.Contains(",") == boolTrue)
	        {
	            stringDecimalSeparaterUsed = ",";
	        }
	        // A formatted 1.2 has only one separator, so at most one of these two checks matches.
	        if (stringDecimalSeparaterUsedForTest.Contains(".") == boolTrue)
	        {
	            stringDecimalSeparaterUsed = ".";
	        }

	        stringPriceIncl = ConvertToPrice(currency, dblVat.ToString(), false, false);
	        dblVat = Convert.ToDouble(stringPriceIncl.Replace(",", stringDecimalSeparaterUsed).Replace(".", stringDecimalSeparaterUsed));

	        stringPriceIncl = ConvertToPrice(currency, dblPriceExcl.ToString(), false, false);
	        dblPriceExcl = Convert.ToDouble(stringPriceIncl.Replace(",", stringDecimalSeparaterUsed).Replace(".", stringDecimalSeparaterUsed));

	        stringPriceIncl = ConvertToPrice(currency, dblPriceIncl.ToString(), true, false);
	        roundOff = Convert.ToDouble(stringPriceIncl.Replace(",", stringDecimalSeparaterUsed).Replace(".", stringDecimalSeparaterUsed)) - dblVat - dblPriceExcl;

	        if (roundOff > 0)
	        {
	            roundOff = roundOff + 0.00001;
	        }
	        else if (roundOff < 0)
	        {
	            roundOff = roundOff - 0.00001;
	        }

	        return roundOff;
	    }

	    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		private bool CheckValidInternetCharacters(string @string)
		{
            // The default accepts e-mail text, which adds one more byte value to the accepted set.
            return CheckValidInternetCharacters(@string, true);
		}

        /// <summary>
        /// Checks each byte of the ASCII-encoded text. A byte passes if it is listed in a case or
        /// falls in one of the ranges under default, whose bounds are exclusive: for example,
        /// &gt;47 and &lt;58 covers 48 to 57. The first failing byte returns false, and an empty
        /// string returns true.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        private bool CheckValidInternetCharacters(string @string, bool email)
        {

            bool boolEmailIncluded = email;
            int intI, intTotal;
            byte intValue;
            byte[] byteEmailCharacters = Encoding.ASCII.GetBytes(@string);

            intI = 0;
            intTotal = byteEmailCharacters.Length;

            if (0 < intTotal)
            {
                do
                {
                    intValue = byteEmailCharacters[intI];
	                switch (intValue)
	                {
	                    case 33:
	                    case 42:
	                    case 43:
	                    case 45:
	                    case 47:
	                    case 46:
	                    case 61:
	                    case 63:
	                    case 140:
	                    case 142:
	                    case 156:
	                    case 158:
	                    case 159:
	                        break;
	                    default:
	                        if (intValue > 34 && intValue < 40)
	                        {
	                            break;
	                        }
	                        // Only this byte value depends on the email flag.
	                        if (boolEmailIncluded == true && intValue == 64)
	                        {
	                            break;
	                        }
	                        if (intValue > 47 && intValue < 58)
	                        {
	                            break;
	                        }
	                        if (intValue > 64 && intValue < 91)
	                        {
	                            break;
	                        }
	                        if (intValue > 93 && intValue < 97)
	                        {
	                            break;
	                        }
	                        if (intValue > 96 && intValue < 123)
	                        {
	                            break;
	                        }
	                        if (intValue > 122 && intValue < 127)
	                        {
	                            break;
	                        }
	                        if (intValue > 191)
	                        {
	                            break;
	                        }

                            return false;
	                }
                    intI = intI + 1;
                } while (intI < intTotal);
            }

            return true;
        }

		/// <summary>
		/// The step grows tenfold per band: below 20 it is 1, below 200 it is 10, and so on up to
		/// 10000 below 200000. A value of 350 gets 100. At 200000 or more the increment is left
		/// unchanged, and negative values get 1.
		/// </summary>
		private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
		{
			const int intIntervalStep1 = 20;
			const int intIncrementStep1 = 1;

			const int intIntervalStep2 = 200;
			const int intIncrementStep2 = 10;
			
			const int intIntervalStep3 = 2000;
			const int intIncrementStep3 = 100;
			
			const int intIntervalStep4 = 20000;
			const int intIncrementStep4 = 1000;
			
			const int intIntervalStep5 = 200000;
			const int intIncrementStep5 = 10000;

			if (numericUpDown.Value < Convert.ToDecimal(intIntervalStep1))
			{
				numericUpDown.Increment = Convert.ToDecimal(intIncrementStep1);
			}
			else if (numericUpDown.Value < Convert.ToDecimal(intIntervalStep2))
			{
				numericUpDown.Increment = Convert.ToDecimal(intIncrementStep2);
			}
			else if (numericUpDown.Value < Convert.ToDecimal(intIntervalStep3))
			{
				numericUpDown.Increment = Convert.ToDecimal(intIncrementStep3);
			}
			else if (numericUpDown.Value < Convert.ToDecimal(intIntervalStep4))
			{
				numericUpDown.Increment = Convert.ToDecimal(intIncrementStep4);
			}
			else if (numericUpDown.Value < Convert.ToDecimal(intIntervalStep5))
			{
				numericUpDown.Increment = Convert.ToDecimal(intIncrementStep5);
			}
		}

		private void ValidateLabelChange(Label label)
		{
			// Marks the label as changed by giving it colorChangedText.
			label.ForeColor = colorChangedText;
		}

        private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
        {
            // These two properties color only the drop-down calendar, not the date text shown in
            // the box.
            dateTimePicker.CalendarTitleForeColor = colorChangedText;
            dateTimePicker.CalendarForeColor = colorChangedText;
        }

        /// <summary>
        /// Trims the text and strips leading zeros: " 007 " gives "7", "00120" gives "120", and an
        /// all-zero string gives "" rather than "0".
        /// </summary>
        private string RemoveInitialZeros(string @string)
	    {
			@string = @string.Trim();
	
			int intI;
			int intTotal = @string.Length;

			intI = 0;

			if (0 < intTotal)
			{
				while (@string.Length > 0 && @string.Substring(0, 1) == "0")
				{
					@string = @string.Substring(1, @string.Length - 1);
					intI = intI + 1;
                    if (intI >= intTotal)
                    {
                        break;
                    }
				}
			}
			return @string;

		}

	}
}
