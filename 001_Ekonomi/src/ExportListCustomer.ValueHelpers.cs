/*
 * Helper routines for a Windows Forms form: they move and resize a window to fit the desktop,
 * clean typed text into integer or decimal strings, compute a modulus-11 check digit, price
 * agreements and VAT with two-decimal rounding, grow arrays, and append error records to a log
 * file. The methods share form fields set elsewhere: selectedLanguage picks message texts,
 * autoScaleRatioX/Y drive minimum-size scaling, colorChangedText marks edited controls, and
 * binDirectory, maxSaveAttempts and timeBetweenSaveLoad control logging. GetInformationIpAddress
 * reports a host-name failure through SaveErrorLogEntry, and the overloads of each helper pass
 * default arguments down to the full version.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class ExportListCustomer : Form
	{
		/// <summary>
		/// Keeps a form on the desktop, then scales up its MinimumSize. maxX and maxY are reused:
		/// first maxX holds the primary screen's working-area height (700 if no screen is primary)
		/// and maxY the sum of all working-area widths; in the scaling block maxX becomes a width
		/// and maxY a height. Answering No to the question returns at once and skips every later
		/// step, scaling included.
		/// </summary>
		private void CheckFormValues(Form form, double ratioX, double ratioY)
        {
            bool useMainScreenOnly = true;
            string strQuestion;
            int maxX = 700;
            int maxY = 0;
            // Widths of all screens are added, which assumes the screens sit side by side; only
            // the primary screen's height counts.
            foreach (Screen screen in Screen.AllScreens)
            {
                if (screen.Primary.Equals(useMainScreenOnly))
				{
					maxX = screen.WorkingArea.Height;
				}
				maxY = screen.WorkingArea.Width + maxY;
            }
			// The form counts as lost when its top-left corner lies within 3 pixels of the summed
			// width or the primary height, or beyond them.
			if (maxY < form.Location.X + 3 || maxX < form.Location.Y + 3)
			{
				// Any language code other than the four tested here gets the fallback text.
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
				}
				if (DialogResult.No == MessageBox.Show(this, strQuestion, GetMessageTitle(strQuestion), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
				{
                    return;
				}
                // A 3 pixel margin from the top-left is used for every reposition in this method.
                form.Location = new System.Drawing.Point(3, 3);
			}
			// Pulls the form left so its right edge meets the desktop width; for 2000 summed
			// pixels and an 800 wide form, left becomes 1200, but never less than 3.
			if (form.Width + form.Location.X > maxY)
			{
				int left;
				left = maxY - form.Width;
				if (left < 3)
				{
					left = 3;
				}
				form.Location = new System.Drawing.Point(left, form.Location.Y);
			}
			if (form.Height + form.Location.Y > maxX)
			{
				int top;
				top = maxX - form.Height;
				if (top < 3)
				{
					top = 3;
				}
                form.Location = new System.Drawing.Point(form.Location.X, top);
            }
			// Moves a form left of or above the virtual screen back to the 3 pixel margin on that
			// axis.
			if (form.Location.X < SystemInformation.VirtualScreen.Left)
			{
				form.Location = new System.Drawing.Point(3, form.Location.Y);
			}
			if (form.Location.Y < SystemInformation.VirtualScreen.Top)
			{
				form.Location = new System.Drawing.Point(form.Location.X, 3);
			}
			// Shrinks to the desktop width less 6 pixels, a 3 pixel margin on each side, but never
			// below MinimumSize.
			if (form.Width > maxY)
			{
				maxY = maxY - 6;
				if (maxY < form.MinimumSize.Width)
				{
					maxY = form.MinimumSize.Width;
				}
				form.Size = new System.Drawing.Size(new System.Drawing.Point(maxY, form.Height));
			}
            // Same rule as for the width: 6 pixels less than the primary height, but not under
            // MinimumSize.Height.
            if (form.Height > maxX)
            {
               maxX = maxX - 6;
				if (maxX < form.MinimumSize.Height)
				{
					maxX = form.MinimumSize.Height;
				}
				form.Size = new System.Drawing.Size(new System.Drawing.Point(form.Width, maxX));
            }
			// Runs only when the form is resizable on at least one axis; a fixed axis keeps its
			// MinimumSize value.
			if ((autoScaleRatioX > 1 || autoScaleRatioY > 1) && (form.MinimumSize.Width != form.MaximumSize.Width || 
			                                                     form.MinimumSize.Height != form.MaximumSize.Height))
			{
				double valueX;
				double valueY;
				// Only part of the auto-scale growth is applied: with autoScaleRatioX 1.5 and
				// ratioX 0.25, valueX is 0.5 × 0.25 + 1 = 1.125, so a MinimumSize.Width of 400
				// becomes 450.
				valueX = (autoScaleRatioX - 1) * ratioX + 1;
				valueY = (autoScaleRatioY - 1) * ratioY + 1;
				maxX = form.MinimumSize.Width;
				maxY = form.MinimumSize.Height;
				if (form.MinimumSize.Width != form.MaximumSize.Width)
				{
					maxX = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * valueX);
					// A MaximumSize of 0 means no limit here, so the scaled value is capped only
					// when a positive maximum exists.
					if (maxX > form.MaximumSize.Width)
					{
						if (form.MaximumSize.Width > 0)
						{
							maxX = form.MaximumSize.Width;
						}
					}
				}
				if (form.MinimumSize.Height != form.MaximumSize.Height)
				{
					maxY = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * valueY);
					if (maxY > form.MaximumSize.Height)
					{
						if (form.MaximumSize.Height > 0)
						{
							maxY = form.MaximumSize.Height;
						}
					}
				}
				form.MinimumSize = new System.Drawing.Size(maxX, maxY);
			}
		}
		/// <summary>
		/// Default weights: a quarter of the horizontal and half of the vertical auto-scale growth.
		/// </summary>
		private void CheckFormValues(Form form)
		{
			CheckFormValues(form, 0.25, 0.5);
		}
        /// <summary>
        /// Weights the digits from the rightmost one and returns 11 minus the remainder mod 11 as a
        /// string, "0" when the remainder is 0, and charX when it is 1. Without multipliers the
        /// weights cycle 2,3,4,5,6,7; for "123" that gives 3×2 + 2×3 + 1×4 = 16, remainder 5, check
        /// digit "6". An empty number returns "".
        /// </summary>
        private string GetMod11(string number, string multipliers, string charX)
        {
            multipliers = OnlyKeepNumbersInString(multipliers);
			number = OnlyKeepNumbersInString(number);
            if (string.IsNullOrEmpty(number))
			{
				return "";
			}
			// The multiplier pattern is doubled until it covers every digit of the number.
			if (multipliers.Length > 0)
			{
				while (multipliers.Length < number.Length)
				{
					multipliers = multipliers + multipliers;
				}
			}
            // The array is already zeroed by new; the loop that follows only restates it.
            int[] integers = new int[number.Length];
            for (int counter = 0; counter < integers.Length; counter ++)
            {
                integers[counter] = 0;
            }
            for (short counter = 0; counter < number.Length; counter ++)
            {
                // integers[0] is the last digit of number, so weights apply from the right.
                integers[counter] = Convert.ToInt32(number.Substring(number.Length - counter - 1, 1));
            }
            short multiplier = 2;
            int total = 0;
			if (multipliers == "")
			{
            	for (short counter = 0; counter < integers.Length; counter ++)
            	{
                	total = integers[counter] * multiplier + total;
                	multiplier ++;
					if (multiplier > 7)
					{
						multiplier = 2;
					}
            	}
			}
			else
			{
				for (short counter = 0; counter < integers.Length; counter ++)
            	{
					// The first multiplier character is paired with the rightmost digit; "21" with
					// a five-digit number is doubled to "21212121" and its first five characters
					// are used.
					total = Convert.ToInt32(multipliers.Substring(counter, 1)) * integers[counter] + total;
            	}
			}
            double dblTest;
            double dblTest2;
            // The remainder is found as a fraction: for 16, 16/11 is 1.4545 and integer 16/11 is
            // 1, leaving 0.4545, which multiplied by 11 is 5.
            dblTest = Convert.ToDouble(total) / 11;
            dblTest2 = (dblTest - Convert.ToDouble(total / 11));
            if (dblTest2 < 0.001 && dblTest2 > -0.001)
            {
                return "0";
            }
            dblTest2 = 11 - dblTest2 * 11;
            // Convert.ToInt16 rounds to the nearest whole number, which absorbs the floating error
            // in 11 − fraction × 11.
            if (Convert.ToInt16(dblTest2) == 10)
            {
                return charX;
            }
            else
            {
                return Convert.ToInt16(dblTest2).ToString();
            }
        }
        private string GetMod11(string number, string multipliers)
        {
            return GetMod11(number, multipliers, "X");
        }
        private string GetMod11(string number)
        {
            return GetMod11(number, "");
        }
        /// <summary>
        /// Keeps only digits and a leading minus, then clamps to [min, max] when max is positive or
        /// min negative. Text that does not parse, such as "" or a lone "-", becomes 0 before
        /// clamping. Example: "  -12ab3" with min −100 and max 100 filters to "-123" and returns
        /// "-100". Without a range the filtered string is returned as is and may be empty.
        /// </summary>
        private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, long max, long min)
        {
            bool signAllowed = true;
			string currentChar;
			long longCount;
            short count;
            string result;
            bool allow;
			// A minus sign is kept only when allowNegative is set or min is negative, and
			// only as the first character after trimming.
			if (min < 0 || allowNegative)
			{
				allow = signAllowed;
			}
			else
			{
				allow = false;
			}
			@string = @string.Trim();
            result = "";
            for (count = 0; count < @string.Length; count++)
            {
                currentChar = @string.Substring(count, 1);
                if (currentChar == "0" ||
				    currentChar == "1" ||
				    currentChar == "2" ||
				    currentChar == "3" ||
				    currentChar == "4" ||
				    currentChar == "5" ||
				    currentChar == "6" ||
				    currentChar == "7" ||
				    currentChar == "8" ||
				    currentChar == "9" ||
				    (currentChar == "-" && allow == signAllowed && count == 0))
                {
                    result = result + currentChar;
                }
            }
			// The range check tests max first, so a value above max never reaches the min test.
			if (max > 0 || min < 0)
			{
				longCount = 0;
				try
				{
					longCount = Convert.ToInt64(result);
				}
				catch (Exception)
				{
				}
				if (longCount > max)
				{
					longCount = max;
				}
				else if (longCount < min)
				{
					longCount = min;
				}
				result = longCount.ToString();
			}
            return result;
        }
		/// <summary>
		/// With allowNegative false, min is 0, so negative input is already stripped of its sign by
		/// the filter.
		/// </summary>
		private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, long max)
		{
			bool signAllowed = true;
			if (allowNegative == signAllowed)
			{
				// The allowed range is symmetric, from -max to max. With max 0 the range check is
				// skipped.
				return GetIntFromString(@string, signAllowed, max, -max);
			}
			else
			{
				return GetIntFromString(@string, allowNegative, max, 0);
			}
		}
		private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative)
		{
			return GetIntFromString(@string, allowNegative, 0);
		}
        private string GetIntFromString(string @string)
        {
        	return GetIntFromString(@string, false, 0);
        }
		/// <summary>
		/// Keeps digits, a leading minus when allowNegative is true, and only the first comma or
		/// dot; "1.234,5" filters to "1.2345". With max 0 the filtered string is returned with the
		/// separator as typed.
		/// </summary>
		private string GetDoubleFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, double max)
		{
			bool signAllowed = true;
            short count;
			string result;
            double dblResult;
			bool separatorUsed;
			string currentChar;
			@string = @string.Trim();
            result = "";
			separatorUsed = false;
            for (count = 0; count < @string.Length; count++)
            {
                currentChar = @string.Substring(count, 1);
                if (currentChar == "0" ||
				    currentChar == "1" ||
				    currentChar == "2" ||
				    currentChar == "3" ||
				    currentChar == "4" ||
				    currentChar == "5" ||
				    currentChar == "6" ||
				    currentChar == "7" ||
				    currentChar == "8" ||
				    currentChar == "9" ||
				    (currentChar == "-" && allowNegative == signAllowed && count == 0) ||
				    ((currentChar == "," || currentChar == ".") && ! (separatorUsed)))
                {
                	result = result + currentChar;
					if (currentChar == "," || currentChar == ".")
					{
                	    separatorUsed = true;
					}
                }
            }
			if (max != 0)
			{
				if (12.34.ToString().Contains(","))
				{
					result = result.Replace(".", ",");
				}
				else if (12.34.ToString().Contains("."))
				{
					result = result.Replace(",", ".");
				}
                dblResult = 0;
                try
                {
                    dblResult = Convert.ToDouble(result);
                }
                catch (Exception)
                {
                }
				// The value is clamped to [−max, max] when negatives are allowed, else to [0,
				// max]; unparsable text counts as 0.
				if (dblResult > max)
				{
					dblResult = max;
				}
				if (allowNegative == signAllowed)
				{
					if (dblResult < -max)
					{
						dblResult = -max;
					}
				}
				else if (! (allowNegative) && dblResult < 0)
				{
					dblResult = 0;
				}
				result = dblResult.ToString();
			}
            return result;
		}
		private string GetDoubleFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative)
		{
			return GetDoubleFromString(@string, allowNegative, 0);
		}
        private string GetDoubleFromString(string @string)
        {
        	return GetDoubleFromString(@string, false);
        }
        /// <summary>
        /// Short strings (under 12 characters) must parse as a whole number above zero. Longer ones
        /// are padded with zeros and checked in 10-character chunks, each of which must parse as
        /// Int64; a 25-character string gives 3 chunks, the last made of 5 original characters and
        /// 5 padding zeros.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)] private bool CheckIntString(string @string)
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
				catch (Exception)
				{
					return false;
				}
			}
			short repeats;
			short count;
			bool result = false;
			string currentString;
            repeats = Convert.ToInt16(@string.Length / 10 + 1);
			// The 21 added zeros make sure the last Substring of 10 characters stays inside the
			// string.
			@string = @string + "000000000000000000000";
			count = 0;
			while (count < repeats)
			{
				currentString = @string.Substring(count * 10, 10);
				try
				{
					Convert.ToInt64(currentString);
				}
				catch (Exception)
				{
					result = false;
					break;
				}
				count ++;
			}
			// Reaching this point with every chunk parsed means count equals repeats; a failed
			// chunk leaves count below repeats and returns false.
			if (count >= repeats)
			{
				return true;
			}
			
			return result;
        }
        /// <summary>
        /// Removes every selected item and selects the item that now sits where the lowest removed
        /// item was, or the last item if that index is past the end. With 5 items and 1 and 3
        /// selected, 3 then 1 are removed and the new item at index 1 (formerly 2) is selected. If
        /// nothing was selected, the last item is selected.
        /// </summary>
        private void RemoveSelectedItems(ListView listView)
        {
            bool itemSelected = true;
            int counter;
            int intNext = listView.Items.Count - 1;
            // Walking from the end means a removal never shifts an index still to be visited.
            for (counter = listView.Items.Count - 1; counter > -1; counter--)
            {
                if (listView.Items[counter].Selected == itemSelected)
                {
                	int i;
                    // Because counter only decreases, intNext ends as the index of the last item
                    // removed, the lowest one.
                    if (counter >= intNext)
                    {
                        i = intNext;
                    }
                    else
                    {
                        i = counter;
                    }
					intNext = i;
                    listView.Items.RemoveAt(counter);
                }
            }
            if (listView.Items.Count >= 1)
            {
                if (listView.Items.Count - 1 < intNext)
                {
                    listView.Items[listView.Items.Count - 1].Selected = true;
                }
                else
                {
                    listView.Items[intNext].Selected = true;
                }
                // Gives the ListView focus so the new selection shows.
                listView.Select();
            }
        }
        /// <summary>
        /// Builds "platform major.minor.revision.build" from Environment.OSVersion, then appends a
        /// Windows name when major, minor and in some cases build match a known pair. Any platform
        /// other than the three Windows NT/S/9x values is labelled "WinCE".
        /// </summary>
        private string GetInformationOsVersion()
        {
			string os;
			OperatingSystem system;
			short minor;
			short major;
			short build;
			int revision;
			system = Environment.OSVersion;
			switch (system.Platform)
			{
                case PlatformID.Win32NT:
                	os = "Win32NT";
                    break;
                case PlatformID.Win32S:
                	os = "Win32S";
                    break;
                case PlatformID.Win32Windows:
                	os = "Win32Windows";
                    break;
                default:
                	os = "WinCE";
                    break;
            }
			if (system.Version != null)
			{
				build = (short)system.Version.Build;
				major = (short)system.Version.Major;
				minor = (short)system.Version.Minor;
				// The revision comes from the OS version and is kept as int.
				revision = system.Version.Revision;
				// Revision is placed before build in this text.
				os = os + " " + major.ToString() + "." + minor.ToString() + "." + revision.ToString() + "." + build.ToString();
				if (major == 4)
				{
					if (minor == 1)
					{
						os = os + " (WinNT)";
					}
					else if (minor == 10)
					{
						os = os + " (Windows 98)";
					}
					else if (minor == 90)
					{
						os = os + " (Windows Me)";
					}
				}
				else if (major == 5)
				{
					if (minor == 0)
					{
						os = os + " (Windows 2000)";
					}
					else if (minor == 1)
					{
						// For 5.1 and 5.2 the name is added only for one exact build; other builds
						// get no name.
						if (build == 2600)
						{
							os = os + " (Windows XP)";
						}
					}
					else if (minor == 2)
					{
						if (build == 3790)
						{
							os = os + " (Windows XP 64-bit)";
						}
					}
				}
				else if (major == 6)
				{
					if (minor == 0)
					{
						if (build == 6000)
						{
							os = os + " (Vista / Win2008Server)";
						}
					}
					else if (minor == 1)
					{
						// This test uses the OS build.
						if (build >= 7600)
						{
							os = os + " (Windows 7 / Win2008Server R2)";
						}
					}
					else if (minor == 2)
					{
						os = os + " (Windows 8 / Win2012Server)";
					}
					else if (minor == 3)
					{
						os = os + " (Windows 8.1 / Win2012Server R2)";
					}
				}
				else if (major == 10)
				{
					os = os + " (Windows 10)";
				}
			}
            return os;
        }
        private string GetInformationIpAddress()
        {
            string hostName = "";
            try
            {
				hostName = System.Net.Dns.GetHostName();
            }
	        catch (Exception ex)
	        {
        		SaveErrorLogEntry(DateTime.Now, "Exception on System::Net::Dns::GetHostName()", ex.Message);
        		return "";
	        }
            System.Net.IPHostEntry ipEntry = System.Net.Dns.GetHostEntry(hostName);
            short count;
            string ipAddress;
            string ipAddressSpaced;
            for (count = 0; count < ipEntry.AddressList.Length; count++)
            {
                ipAddress = ipEntry.AddressList[count].ToString();
                if (ipAddress == "127.0.0.1")
                {
                    return "";
                }
                // Turning dots into spaces lets CountWords and GetWords treat each address part as
                // a word.
                ipAddressSpaced = ipAddress.Replace(".", " ");
                if (CountWords(ipAddressSpaced) == 4)
                {
                    string[] words = new string[4];
                    words = GetWords(ipAddressSpaced);
                    if (words[0].Length < 4 && words[1].Length < 4 && words[2].Length < 4 && words[3].Length < 4)
                    {
                        try
                        {
                            // Convert.ToInt16 throws on a non-numeric part, which the empty catch
                            // turns into skipping this address.
                            if (Convert.ToInt16(words[0]) < 1000 
							&& Convert.ToInt16(words[1]) < 1000 
							&& Convert.ToInt16(words[2]) < 1000 
							&& Convert.ToInt16(words[3]) < 1000)
                            {
                                return ipAddress;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            return "";
        }
        /// <summary>
        /// Replaces apostrophes and curly braces and cuts the text to maxLength characters; null
        /// gives "".
        /// </summary>
        private string ProperSqlString(string text, int maxLength)
        {
            if (text == null)
            {
                return "";
            }
			text = text.Replace("'", "´"); //vanligt apostroff ersätts med ett snett apostroff
			text = text.Replace("'", "´");
			text = text.Replace("{", "(");
			text = text.Replace("}", ")");
			if (text.Length > maxLength)
			{
				text = text.Substring(0, maxLength);
			}
            return text;
        }
        /// <summary>
        /// The default limit is large enough that text is in practice never cut.
        /// </summary>
        private string ProperSqlString(string text)
        {
        	return ProperSqlString(text, 999999999);
        }
        /// <summary>
        /// discount is a percentage turned into a factor, 25 giving 0.75. With monthly billing,
        /// price 1200 a year, amount 2, billIntervall 3 and discount 25 give 2 × 3 × 1200 × 0.75 /
        /// 12 = 450. The daily branch divides by 366 whatever the year length.
        /// </summary>
        private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
        {
            double result;
            discount = (100 - discount) / 100;
            if (billIntervallDays < 1) //Det existerar endast månadsetablering
            {
                result = amount * billIntervall * price * discount / 12; //Abonnemanget debiteras månadsvis omvandlas ett årspris till ett månadspris
            }
            else //Det existerar daglig etablering ibland
            {
                result = amount * billIntervallDays * price * discount / 366; //Abonnemanget debiteras dagsvis och omvandlas därför efter antal dagar per år
            }
            // Convert.ToInt64 rounds to the nearest whole number, ties to even, so the result is
            // rounded to hundredths rather than cut.
            return Convert.ToDouble(Convert.ToInt64(result * 100)) / 100; //Heltal ska sparas i databasen
        }
        private double CalculatePriceInclVat(double price, double vat)
        {
            // Adds VAT by percentage: 100 at 25 gives 125. No rounding is applied.
            return (vat + 100) * price / 100;
        }
        private double CalculatePriceExclVat(double priceIncl, double vat)
        {
            // Inverse of CalculatePriceInclVat: 125 at 25 gives 100 / 125 × 125 = 100.
            return 100 / (vat + 100) * priceIncl;
        }
        private double CalculateVat(double price, double vat)
        {
            // The VAT amount rounded to hundredths: 99.99 at 25 is 24.9975, which becomes 2499.75,
            // rounds to 2500 and returns 25.
            return Convert.ToDouble(Convert.ToInt64(price * vat / 100 * 100)) / 100; //Heltal ska sparas i databasen
        }
        private double CalculateServicePrice(double price, double amount, double discount)
        {
            double result;
            discount = (100 - discount) / 100;
            // Same discount factor and rounding as CalculateAgreementPrice, without the billing
            // period.
            result = price * amount * discount;
            return Convert.ToDouble(Convert.ToInt64(result * 100)) / 100; //Heltal ska sparas i databasen
        }
        /// <summary>
        /// Returns a copy of oldArray with increase extra slots set to "". increase must be zero or
        /// more; a negative value makes the copy loop write past the end of the shorter new array
        /// and throw.
        /// </summary>
        private string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            int intArrayCount;
            int intArraySize;
            string[] newArray;
            intArraySize = oldArray.Length;
            newArray = new string[intArraySize + increase];
            for (intArrayCount = 0; intArrayCount < intArraySize; intArrayCount++)
            {
                newArray[intArrayCount] = oldArray[intArrayCount];
            }
            intArrayCount = oldArray.Length;
            if (intArrayCount < newArray.Length)
            {
                do
                {
                	newArray[intArrayCount] = "";
                    intArrayCount++;
                }
                while (intArrayCount < newArray.Length);
            }
            return newArray;
        }
        private int[] IncreaseInt32Array(int[] oldArray, int increase)
        {
            int intArrayCount;
            int intArraySize;
            int[] newArray;
            intArraySize = oldArray.Length;
            // Same pattern as IncreaseStringArray; new int slots are zero from allocation as well
            // as from the fill loop.
            newArray = new int[intArraySize + increase];
            for (intArrayCount = 0; intArrayCount < intArraySize; intArrayCount++)
            {
                newArray[intArrayCount] = oldArray[intArrayCount];
            }
            intArrayCount = oldArray.Length;
            if (intArrayCount < newArray.Length)
            {
                do
                {
                	newArray[intArrayCount] = 0;
                    intArrayCount++;
                }
                while (intArrayCount < newArray.Length);
            }
            return newArray;
        }
        private short[] IncreaseInt16Array(short[] oldArray, int increase)
        {
            int intArrayCount;
            int intArraySize;
            short[] newArray;
            intArraySize = oldArray.Length;
            // Same pattern as IncreaseStringArray, for short values.
            newArray = new short[intArraySize + increase];
            for (intArrayCount = 0; intArrayCount < intArraySize; intArrayCount++)
            {
                newArray[intArrayCount] = oldArray[intArrayCount];
            }
            intArrayCount = oldArray.Length;
            if (intArrayCount < newArray.Length)
            {
                do
                {
                	newArray[intArrayCount] = 0;
                    intArrayCount++;
                }
                while (intArrayCount < newArray.Length);
            }
            return newArray;
        }
        private long[] IncreaseInt64Array(long[] oldArray, int increase)
        {
            int intArrayCount;
            int intArraySize;
            long[] newArray;
            intArraySize = oldArray.Length;
            // Same pattern as IncreaseStringArray, for long values.
            newArray = new long[intArraySize + increase];
            for (intArrayCount = 0; intArrayCount < intArraySize; intArrayCount++)
            {
                newArray[intArrayCount] = oldArray[intArrayCount];
            }
            intArrayCount = oldArray.Length;
            if (intArrayCount < newArray.Length)
            {
                do
                {
                	newArray[intArrayCount] = 0;
                    intArrayCount++;
                }
                while (intArrayCount < newArray.Length);
            }
            return newArray;
        }
        private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
        {
            int intArrayCount;
            int intArraySize;
            bool[] newArray;
            intArraySize = oldArray.Length;
            // Same pattern as IncreaseStringArray; new slots are false.
            newArray = new bool[intArraySize + increase];
            for (intArrayCount = 0; intArrayCount < intArraySize; intArrayCount++)
            {
                newArray[intArrayCount] = oldArray[intArrayCount];
            }
            intArrayCount = oldArray.Length;
            if (intArrayCount < newArray.Length)
            {
                do
                {
                	newArray[intArrayCount] = false;
                    intArrayCount++;
                }
                while (intArrayCount < newArray.Length);
            }
            return newArray;
        }
        private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
        {
            int intArrayCount;
            int intArraySize;
            DateTime[] newArray;
            intArraySize = oldArray.Length;
            // New slots hold the current time, read again for each slot, not DateTime's default
            // value.
            newArray = new DateTime[intArraySize + increase];
            for (intArrayCount = 0; intArrayCount < intArraySize; intArrayCount++)
            {
                newArray[intArrayCount] = oldArray[intArrayCount];
            }
            intArrayCount = oldArray.Length;
            if (intArrayCount < newArray.Length)
            {
                do
                {
                	DateTime emptyDate = DateTime.Now;
                	newArray[intArrayCount] = emptyDate;
                    intArrayCount++;
                }
                while (intArrayCount < newArray.Length);
            }
            return newArray;
        }
        private double[] IncreaseDoubleArray(double[] oldArray, int increase)
        {
            int intArrayCount;
            int intArraySize;
            double[] newArray;
            intArraySize = oldArray.Length;
            // Same pattern as IncreaseStringArray, for double values.
            newArray = new double[intArraySize + increase];
            for (intArrayCount = 0; intArrayCount < intArraySize; intArrayCount++)
            {
                newArray[intArrayCount] = oldArray[intArrayCount];
            }
            intArrayCount = oldArray.Length;
            if (intArrayCount < newArray.Length)
            {
                do
                {
                	newArray[intArrayCount] = 0;
                    intArrayCount++;
                }
                while (intArrayCount < newArray.Length);
            }
            return newArray;
        }
        /// <summary>
        /// For a cancelled agreement, extends the end by whole periods of length months from the
        /// start until it is no earlier than cancelDate plus cancelTime months, for up to 1000
        /// periods. Example in months: start 0, length 12, cancel at 14 with 3 months' notice gives
        /// 17; the end moves from 12 to 24 and stays there. An end equal to the cancel date is not
        /// extended, and length 0 keeps the end at the start.
        /// </summary>
        private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, [MarshalAs(UnmanagedType.U1)] bool canceled, DateTime cancelDate, int cancelTime)
        {
			short count;
        	DateTime agreementEnd;
        	DateTime dateCancel;
			if (canceled == false)
    		{
    			return agreementStart.AddMonths(length * 100); //Det magiska talet kan ses som icke-avslutat
    		}
    		agreementEnd = agreementStart.AddMonths(length);
    		dateCancel = cancelDate.AddMonths(cancelTime);
			for (count = 0; count < 999; count ++)
			{
    			if (dateCancel > agreementEnd)
    			{
    				// count + 2 periods, because the end already covers count + 1 periods when
    				// this test is reached.
    				agreementEnd = agreementStart.AddMonths(length * (count + 2));
    			}
			}
			return agreementEnd;
        }
		/// <summary>
		/// Shows a localized no-permission message with no owner window, titled by
		/// strStandard_Message; any other language code gets the fallback text.
		/// </summary>
		private void NoUserAccessMessage()
		{
			string strError;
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
			}
			MessageBox.Show(strError, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}
        /// <summary>
        /// Turns an address into readable words: dots become spaces, everything from the first "@"
        /// on is dropped, and only words longer than 4 characters with no ":", "/" or "," are kept,
        /// joined by spaces. "aa.bbbbb.cccccc" gives "bbbbb cccccc". Text without a dot, or with
        /// nothing left to keep, is returned unchanged.
        /// </summary>
        private string GetStringFromInternetAddress(string address)
        {
        	short indexLength;
            string result;
            string[] internetWords;
        	string originalAddress = address;
            if (! address.Contains("."))
            {
                return address;
            }
            address = address.Replace(".", " ");
			for (indexLength = 0; indexLength < address.Length; indexLength++)
			{
				if (address.Substring(indexLength, 1) == "@")
				{
					address = address.Substring(0, indexLength);
					break;
				}
			}
			if (string.IsNullOrEmpty(address.Trim()))
			{
				return originalAddress;
			}
			internetWords = GetWords(address, " ");
			result = "";
			for (indexLength = 0; indexLength < internetWords.Length; indexLength++)
			{
				if (internetWords[indexLength].Length > 4 
				&& ! internetWords[indexLength].Contains(":") 
				&& ! internetWords[indexLength].Contains("/") 
				&& ! internetWords[indexLength].Contains(","))
				{
					if (result != "")
					{
						result = result + " ";
					}
					result = result + internetWords[indexLength];
				}
			}
            if (result == "")
            {
                return originalAddress;
            }
			return result;
        }
		/// <summary>
		/// Appends the time, the internal description and the exception message as three
		/// length-prefixed strings from BinaryWriter to ErrorLog.bin in binDirectory. A failed
		/// attempt closes the stream, waits timeBetweenSaveLoad milliseconds and tries again, up to
		/// maxSaveAttempts times; true means one attempt wrote all three values.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)] private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
		{
			System.IO.FileStream newFilestream = null;
			System.IO.BinaryWriter binaryWriter;
			int saveAttempt = 0;
			while (saveAttempt < maxSaveAttempts)
			{
				try
				{
	                newFilestream = new System.IO.FileStream(binDirectory + "ErrorLog.bin", System.IO.FileMode.Append);
					binaryWriter = new System.IO.BinaryWriter(newFilestream);
					// The time is stored as culture-formatted text, so reading it back depends on
					// the same culture.
					binaryWriter.Write(dateTime.ToString());
					binaryWriter.Write(internalError);
					binaryWriter.Write(exceptionError);
					newFilestream.Close();
					return true;
				}
				catch (Exception)
				{
					try
					{
						// newFilestream may still be null if opening failed; the resulting
						// exception is swallowed.
						newFilestream.Close();
					}
					catch (Exception)
					{
					}
					System.Threading.Thread.Sleep(timeBetweenSaveLoad);
				}
				saveAttempt ++;
			}
			try
			{
				newFilestream.Close();
			}
			catch (Exception)
			{
			}
			return false;
		}
		/// <summary>
		/// Sets the wait cursor on this form; ProcessStop puts the default cursor back.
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
		/// Returns the difference between the price including VAT and the sum of VAT and the price
		/// excluding VAT, each first passed through ConvertToPrice for the currency. A nonzero
		/// result is pushed 0.00001 further from zero; zero is returned unchanged.
		/// </summary>
		private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
		{
			bool valueSet = true;
			string separator = "";
			double dblResult;
			// The current culture's decimal separator is found by formatting 1.2; if both tests
			// matched, the dot check runs second and wins.
			if (System.Convert.ToString((double)(1.2)).Contains(",") == valueSet)
			{
				separator = ",";
			}
			if (System.Convert.ToString((double)(1.2)).Contains(".") == valueSet)
			{
				separator = ".";
			}
			dblVat = Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", separator).Replace(".", separator));
			dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", separator).Replace(".", separator));
			dblResult = Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", separator).Replace(".", separator));
			dblResult = dblResult - dblVat - dblPriceExcl;
			if (dblResult > 0)
			{
				dblResult = dblResult + 0.00001;
			}
			else if (dblResult < 0)
			{
				dblResult = dblResult - 0.00001;
			}
			return dblResult;
		}
		/// <summary>
		/// Checks a string as an e-mail address, so "@" is accepted.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)] private bool CheckValidInternetCharacters(string @string)
		{
			return CheckValidInternetCharacters(@string, true);
		}
		/// <summary>
		/// Accepts an empty string and otherwise fails on the first byte outside the listed set;
		/// "@" passes only when email is true. Encoding.ASCII turns each non-ASCII character into
		/// byte 63, which the list accepts as "?".
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)] private bool CheckValidInternetCharacters(string @string, [MarshalAs(UnmanagedType.U1)] bool email)
		{
			bool allow = true;
			byte[] asciiBytes = System.Text.Encoding.ASCII.GetBytes(@string);
			byte currentByte;
			int count;
			int length = asciiBytes.Length;
			for (count = 0; count < length; count++)
			{
				currentByte = asciiBytes[count];
				if (currentByte == 46 || //.
					(currentByte > 64 && currentByte < 91) || //A-Z
					(currentByte > 96 && currentByte < 123) || //a-z
					(currentByte > 47 && currentByte < 58) || //0-9
					currentByte == 33 || //!
					(currentByte > 34 && currentByte < 40) || //# $ % & '
					currentByte == 42 || //*
					currentByte == 43 || //+
					currentByte == 45 || //-
					currentByte == 47 || // /
					currentByte == 61 || //=
					currentByte == 63 || //?
					(currentByte == 64 && email == allow) || //@
					(currentByte > 93 && currentByte < 97) || //^ _ `
					(currentByte > 122 && currentByte < 127) || //{ | } ~
					currentByte == 140 ||
					currentByte == 142 ||
					currentByte == 156 ||
					currentByte == 158 ||
					currentByte == 159 ||
					currentByte >= 192)
				{
					//Valid
				}
				else 
				{
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// Picks a step from the current value: under 20 it is 1, under 200 it is 10, under 2000 it
		/// is 100, under 20000 it is 1000 and under 200000 it is 10000. A value of 150 gets 10; a
		/// value of 200000 or more keeps its current Increment.
		/// </summary>
		private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
		{
			int numericCheckLimitSmall = 20;
			int numericValueLimitSmall = 1;
			int numericCheckLimitBigger = 200;
			int numericValueLimitBigger = 10;
			int numericCheckLimitBig = 2000;
			int numericValueLimitBig = 100;
			int numericCheckLimitHuge = 20000;
			int numericValueLimitHuge = 1000;
			int numericCheckLimitHugest = 200000;
			int numericValueLimitHugest = 10000;
			if (numericUpDown.Value < numericCheckLimitSmall)
			{
				numericUpDown.Increment = numericValueLimitSmall;
			}
			else if (numericUpDown.Value < numericCheckLimitBigger)
			{
				numericUpDown.Increment = numericValueLimitBigger;
			}
			else if (numericUpDown.Value < numericCheckLimitBig)
			{
				numericUpDown.Increment = numericValueLimitBig;
			}
			else if (numericUpDown.Value < numericCheckLimitHuge)
			{
				numericUpDown.Increment = numericValueLimitHuge;
			}
			else if (numericUpDown.Value < numericCheckLimitHugest)
			{
				numericUpDown.Increment = numericValueLimitHugest;
			}
		}
		/// <summary>
		/// Marks a label as changed by giving it colorChangedText.
		/// </summary>
		private void ValidateLabelChange(Label label)
		{
			label.ForeColor = colorChangedText;
		}
		/// <summary>
		/// Only the drop-down calendar colors change; the text shown in the closed control keeps
		/// its color.
		/// </summary>
		private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
		{
			dateTimePicker.CalendarTitleForeColor = colorChangedText;
			dateTimePicker.CalendarForeColor = colorChangedText;
		}
		/// <summary>
		/// Trims the text and strips leading zeros, at most as many as its trimmed length: "0012"
		/// gives "12", and "000" gives "".
		/// </summary>
		private string RemoveInitialZeros(string @string)
		{
			int count;
			@string = @string.Trim();
			int length = @string.Length;
			for (count = 0; count < length; count ++)
			{
				if (@string.Length > 0 && @string.Substring(0, 1) == "0")
				{
					@string = @string.Substring(1, @string.Length - 1);
				}
				if (count >= length)
				{
					break;
				}
			}
			return @string;
		}
	}
}
