/*
 * Helper methods for the EmailView form: keeping a window on the desktop, computing a weighted
 * mod-11 check digit, filtering typed text into integer or decimal strings with optional limits,
 * VAT and price arithmetic rounded to cents, growing arrays, reading OS and IP details, and
 * appending to a binary error log. Most methods are independent and return new values rather than
 * keeping state. They read form fields set elsewhere, such as selectedLanguage, autoScaleRatioX/Y,
 * binDirectory, maxSaveAttempts, timeBetweenSaveLoad, colorChangedText and strStandard_Message.
 * GetInformationIpAddress writes through SaveErrorLogEntry when the host name lookup fails.
 */
using System;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;



namespace Ekonomi
{
	public partial class EmailView : System.Windows.Forms.Form
	{
        /// <summary>
        /// Pulls the form back onto the desktop, shrinks it to fit, and enlarges MinimumSize when
        /// autoScaleRatioX/Y exceed 1. ratioX and ratioY set how much of that extra scale is
        /// applied. The usable width is the sum of every screen's working-area width, and the
        /// height is the primary screen's working-area height. The height stays 700 if no screen
        /// reports itself as primary.
        /// </summary>
        private void CheckFormValues(System.Windows.Forms.Form form, System.Double ratioX, System.Double ratioY)
        {

            System.Boolean value = true;

            System.String strMessage;

            System.Int32 displayWidth = 0;
            System.Int32 displayHeight = 700;

            foreach (System.Windows.Forms.Screen dsp in System.Windows.Forms.Screen.AllScreens)
            {
                if (dsp.Primary == value)
                {
                    displayHeight = dsp.WorkingArea.Height;
                }
                displayWidth += dsp.WorkingArea.Width;
            }

            // A form whose top-left corner is within 3 pixels of the far edge, or beyond it, is
            // treated as off the desktop. The user is asked, in the language from selectedLanguage
            // (any unmatched code gets the last branch), whether to move it to (3,3). Answering No
            // leaves position, size and MinimumSize untouched.
            if ((displayWidth < form.Location.X + 3) || (displayHeight < form.Location.Y + 3))
            {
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
                if (System.Windows.Forms.MessageBox.Show(this, strMessage, this.GetMessageTitle(strMessage), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                {
                    form.Location = new System.Drawing.Point(3, 3);
                }
                else
                {
                    return;
                }
            }
            // Slides the form left or up so its right or bottom edge fits, never closer than 3
            // pixels to the origin. A form wider than the display ends up at 3 and is resized
            // below.
            if (form.Location.X + form.Width > displayWidth)
            {
                System.Int32 i = displayWidth - form.Width;
                if (i < 3)
                {
                    i = 3;
                }
                form.Location = new System.Drawing.Point(i, form.Location.Y);
            }
            if (form.Location.Y + form.Height > displayHeight)
            {
                System.Int32 i = displayHeight - form.Height;
                if (i < 3)
                {
                    i = 3;
                }
                form.Location = new System.Drawing.Point(form.Location.X, i);
            }
            // A position left of or above the virtual screen's origin is reset to the 3-pixel
            // margin.
            if (form.Location.X < SystemInformation.VirtualScreen.Left)
            {
                form.Location = new System.Drawing.Point(3, form.Location.Y);
            }
            if (form.Location.Y < SystemInformation.VirtualScreen.Top)
            {
                form.Location = new System.Drawing.Point(form.Location.X, 3);
            }
            // A form larger than the display is cut to the display size minus 6, but never below
            // its MinimumSize.
            if (form.Width > displayWidth)
            {
                System.Int32 i = displayWidth - 6;
                if (i < form.MinimumSize.Width)
                {
                    i = form.MinimumSize.Width;
                }
                form.Size = new System.Drawing.Size(i, form.Height);
            }
            if (form.Height > displayHeight)
            {
                System.Int32 i = displayHeight - 6;
                if (i < form.MinimumSize.Height)
                {
                    i = form.MinimumSize.Height;
                }
                form.Size = new System.Drawing.Size(form.Width, i);
            }
            if ((this.autoScaleRatioX > 1) || (this.autoScaleRatioY > 1))
            {
                // A fixed-size form, where MinimumSize equals MaximumSize in both dimensions, is
                // not rescaled.
                if ((form.MinimumSize.Width == form.MaximumSize.Width) && (form.MinimumSize.Height == form.MaximumSize.Height))
                {
                    return;
                }
                else
                {
                    // Only the part of the auto-scale above 1 is weighted. For example,
                    // autoScaleRatioX 1.5 with ratioX 0.25 gives 1 + 0.5 × 0.25 = 1.125, so a
                    // 400-pixel minimum width becomes 450.
                    System.Double fRatioX = ((this.autoScaleRatioX - 1) * ratioX) + 1;
                    System.Double fRatioY = ((this.autoScaleRatioY - 1) * ratioY) + 1;

                    System.Int32 width = form.MinimumSize.Width;
                    System.Int32 height = form.MinimumSize.Height;

                    if (form.MinimumSize.Width != form.MaximumSize.Width)
                    {
                        width = System.Convert.ToInt32(System.Convert.ToDouble(form.MinimumSize.Width) * fRatioX);
                        // The scaled value is capped at MaximumSize only when a positive maximum
                        // is set, because a 0 maximum means no limit in Windows Forms.
                        if (width > form.MaximumSize.Width)
                        {
                            if (form.MaximumSize.Width > 0)
                            {
                                width = form.MaximumSize.Width;
                            }
                        }
                    }
                    if (form.MinimumSize.Height != form.MaximumSize.Height)
                    {
                        height = System.Convert.ToInt32(System.Convert.ToDouble(form.MinimumSize.Height) * fRatioY);
                        if (height > form.MaximumSize.Height)
                        {
                            if (form.MaximumSize.Height > 0)
                            {
                                height = form.MaximumSize.Height;
                            }
                        }
                    }

                    form.MinimumSize = new System.Drawing.Size(width, height);
                }
            }
        }

        /// <summary>
        /// Uses the default weights: a quarter of the extra horizontal auto-scale and half of the
        /// extra vertical.
        /// </summary>
        private void CheckFormValues(System.Windows.Forms.Form form)
        {
            CheckFormValues(form, 0.25, 0.50);
        }

		
		
		/// <summary>
		/// Computes a mod-11 check character for the digits in number. Weights come from the digits
		/// in multipliers, or cycle 2..7 from the rightmost digit when none are given. An empty
		/// number returns "", a result of 10 returns charX, and a remainder of 0 returns "0".
		/// </summary>
		private System.String GetMod11(System.String number, System.String multipliers, System.String charX)
		{
			System.String num = "";
			
			System.Int32 loop = 0;
			System.Int32 val = 0;
			
			System.Int16 multiValInt = 2;

            System.Int32[] value;
			
			multipliers = this.OnlyKeepNumbersInString(multipliers);
			number = this.OnlyKeepNumbersInString(number);
			
			//Check if nummer is "null" (is String.IsNullorEmpty).
			if (String.IsNullOrEmpty(number))
			{
				return "";
			}
			
			//Fix multipliers.
			if (multipliers.Length > 0)
			{
				// Doubles the multiplier string until it is at least as long as the number, so
				// every digit has a weight.
				for (loop = 0; multipliers.Length < number.Length; loop++)
				{
					multipliers = multipliers + multipliers;
				}
			}
			
			//Multipliers.
			value = new System.Int32[number.Length];
			for (loop=0; loop<value.Length; loop++)
			{
				value[loop] = 0;
			}
			// value[0] holds the last digit, so weighting works from the right. With explicit
			// multipliers, the first multiplier digit weights the rightmost number digit.
			for (loop=0; loop<number.Length; loop++)
			{
				value[loop] = System.Convert.ToInt32(number.Substring(number.Length - loop - 1, 1));
			}
			multiValInt = 2;
			if (multipliers == "")
			{
				// Example: "123" is read as 3,2,1 and weighted 2,3,4, so the sum is 6 + 6 + 4 =
				// 16.
				for (loop=0; loop<value.Length; loop++)
				{
					val += value[loop] * multiValInt;
					
					multiValInt = System.Convert.ToInt16(multiValInt + 1);
					multiValInt = multiValInt<=7 ? multiValInt : (System.Int16)2;
				}
			}
			else
			{
				for (loop=0; loop<value.Length; loop++)
				{
					val += (System.Convert.ToInt32(multipliers.Substring(loop, 1)) * value[loop]);
				}
			}
			
			//Calculate checksum.
			System.Double dubVal = System.Convert.ToDouble(val) / 11;
			// The fractional part of val/11 equals (val mod 11)/11, because val/11 on the right
			// uses integer division. For 16 that is 5/11 ≈ 0.4545.
			System.Double dubDiff = dubVal - System.Convert.ToDouble(val/11);
			
			if (dubDiff < 0.001 && dubDiff > -0.001)
			{
				return "0";
			}
			
			//Calculate mod11 value.
			dubDiff = 11 - (dubDiff * 11);
			
			if (System.Convert.ToInt16(dubDiff) == 10)
			{
				return charX;
			}
			
			return System.Convert.ToInt16(dubDiff).ToString();
		}
		
		private System.String GetMod11(System.String number, System.String multipliers)
		{
			return GetMod11(number, multipliers, "X");
		}
		
		private System.String GetMod11(System.String number)
		{
			return GetMod11(number, "", "X");
		}
		
		
		
		
		/// <summary>
		/// Passes max 0, which turns off clamping, so only the characters are filtered.
		/// </summary>
		private System.String GetIntFromString(System.String @string, System.Boolean allowNegative)
		{
			return GetIntFromString(@string, allowNegative, 0);
		}
		
		private System.String GetIntFromString(System.String @string)
		{
			return GetIntFromString(@string, false, 0);
		}
		
		/// <summary>
		/// Keeps only the digits, plus a leading '-' when allowNegative is set or min is
		/// negative. A '-' is kept only as the first character after trimming. A null string
		/// throws.
		/// </summary>
		private System.String GetIntFromString(System.String @string, System.Boolean allowNegative, System.Int64 max, System.Int64 min)
		{
			// Compared against getNegativ to decide whether a leading '-' is accepted.
			System.Boolean equalValue = true;
			
			System.String str;
			System.Int16 loopint;
			System.Int64 value;
			System.String returnString;
			
			System.Boolean getNegativ;
			
			
			
			// A negative lower bound also accepts a minus sign, so that negative limits can be
			// reached.
			if (min<0 || allowNegative)
			{
				getNegativ = true;
			}
			else
			{
				getNegativ = false;
			}
			
			@string = @string.Trim();
			returnString = "";
			for (loopint=0; loopint<@string.Length; loopint++)
			{
				str = @string.Substring(loopint, 1);
				if (
					str == "0" ||
					str == "1" ||
					str == "2" ||
					str == "3" ||
					str == "4" ||
					str == "5" ||
					str == "6" ||
					str == "7" ||
					str == "8" ||
					str == "9" ||
					(str == "-" && getNegativ == equalValue && loopint == 0)
					)
				{
					returnString = returnString + str;
				}
			}
			
			//Set max and min.
			if (max>0 || min<0)
			{
				value = 0;
				try
				{
					value = System.Convert.ToInt64(returnString);
				}
				catch (System.Exception)
				{
				}

				if (value > max)
				{
					value = max;
				}
				else if (value < min)
				{
					value = min;
				}
				returnString = value.ToString();
			}
			
			return returnString;
		}
		
		/// <summary>
		/// With allowNegative the range is symmetric, [−max, max]; otherwise it is [0, max]. When
		/// max is 0, both paths lead to no clamping, and allowNegative still keeps a leading '-'.
		/// </summary>
		private System.String GetIntFromString(System.String @string, System.Boolean allowNegative, System.Int64 max)
		{
			System.Boolean equalValue = true;
			
			if (allowNegative == equalValue)
			{
				return GetIntFromString(@string, allowNegative, max, -max);
			}
			else
			{
				return GetIntFromString(@string, allowNegative, max, 0);
			}
		}
		
		
		
		
		private System.String GetDoubleFromString(System.String @string, System.Boolean allowNegative)
		{
			return GetDoubleFromString(@string, allowNegative, 0);
		}
		
		private System.String GetDoubleFromString(System.String @string)
		{
			return GetDoubleFromString(@string, false);
		}
		
		/// <summary>
		/// Keeps digits, a '-' only as the first character after trimming and only when
		/// allowNegative is set, and the first ',' or '.' only. Later separators are dropped, so
		/// "1.234,5" becomes "1.2345". When max is 0 the filtered text is returned with its
		/// separator as typed.
		/// </summary>
		private System.String GetDoubleFromString(System.String @string, System.Boolean allowNegative, System.Double max)
		{
			System.Boolean equalValue = true;
			
			System.String str;
			System.Object obj;
			System.Double dubValue;
			System.Double dubMax;
			System.Double dubMin;
			System.String returnString;
			System.Boolean isCent;
			
			@string = @string.Trim();
			isCent = false;
			returnString = "";
			System.Int16 loopint = 0;
			for (loopint=0; loopint < @string.Length; loopint++)
			{
				str = @string.Substring(loopint, 1);
				if (str == "0" ||
				    str == "1" ||
				    str == "2" ||
				    str == "3" ||
				    str == "4" ||
				    str == "5" ||
				    str == "6" ||
				    str == "7" ||
				    str == "8" ||
				    str == "9" ||
				    (str == "-" && allowNegative == equalValue && loopint == 0) ||
				    ((str == ",") && isCent == false) ||
				    ((str == ".") && isCent == false)
				   )
				{
					returnString += str;
					if (str == "," || str == ".")
					{
						isCent = true;
					}
				}
			}
			
			//Set max and min.
			if (max != 0)
			{
				System.Double number = 12.34;
				str = ""; obj = number; str = obj.ToString();
				if (str.Contains(","))
				{
					returnString = returnString.Replace(".", ",");
				}
				else if (str.Contains("."))
				{
					returnString = returnString.Replace(",", ".");
				}
				
				dubValue = 0;
				try
				{
					// Unparseable text, for example "" or "-", leaves dubValue at 0.
					dubValue = System.Convert.ToDouble(returnString);
				}
				catch (System.Exception)
				{
				}


				if (dubValue > max)
				{
					dubValue = max;
				}
				// Negative values are clamped to −max when allowed and raised to 0 otherwise. The
				// result is formatted back with the current culture.
				if (allowNegative == equalValue)
				{
					dubMin = -max;
					if (dubValue < dubMin)
					{
						dubValue = dubMin;
					}
				}
				else if (allowNegative == false && dubValue < 0)
				{
					dubValue = 0;
				}
				obj = dubValue; returnString = obj.ToString();
			}
			
			return returnString;
		}




        /// <summary>
        /// Strings shorter than 12 characters are valid only if they parse as an Int64 greater than
        /// 0, so "0", negatives and non-numbers fail. Longer strings are checked in 10-character
        /// chunks, and each chunk only has to parse, with no sign or range check on the whole
        /// value.
        /// </summary>
        private System.Boolean CheckIntString(System.String @string)
		{
			System.Int16 z;
			System.Boolean returnValue;
			System.String value;
			
			if (@string.Length < 12)
			{
                try
                {
                    if (System.Convert.ToInt64(@string) > 0)
					{
						returnValue = true;
					}
					else
					{
						returnValue = false;
					}
					return returnValue;
                }
                catch (System.Exception)
                {
                    return false;
                }
            }
			
			// Example: a 25-character string gives 25/10 + 1 = 3 chunks covering characters 0–29.
			// The appended zeros fill the last chunk so Substring never runs past the end.
			System.Int16 loop = System.Convert.ToInt16(@string.Length / 10 + 1);
			
			@string = @string + "000000000000000000000";
			
			for (z=0; z<loop; z++)
			{
				value = @string.Substring(z * 10, 10);
				try
				{
					System.Convert.ToInt64(value);
				}
				catch (System.Exception)
				{
					return false;
				}
			}

            return true;
		}
		
		
		/// <summary>
		/// Removes every selected item, then selects the item that now sits where the first removed
		/// one was, or the last item if that position is gone, and focuses the list. If nothing was
		/// selected, the last item is selected.
		/// </summary>
		private void RemoveSelectedItems(System.Windows.Forms.ListView listView)
		{
			System.Boolean equalValue = true;
			
			System.Int32 loop;
			System.Int32 sel = listView.Items.Count - 1;
			
			// Iterates from the end so that removing an item does not shift the indexes still to
			// be visited. sel ends at the lowest removed index.
			for (loop=listView.Items.Count - 1; loop>-1; loop--)
			{
				if (listView.Items[loop].Selected == equalValue)
				{
					sel = loop < sel ? loop : sel;
					listView.Items.RemoveAt(loop);
				}
			}
			
			if (listView.Items.Count >= 1)
			{
				// Example: 5 items with items 3 and 4 selected leaves 3 items and sel = 3, so item
				// 2 is selected.
				if (listView.Items.Count-1 < sel)
				{
					listView.Items[listView.Items.Count-1].Selected = true;
				}
				else
				{
					listView.Items[sel].Selected = true;
				}
				listView.Select();
			}
		}
		
		
		/// <summary>
		/// Builds a text such as "Win32NT 6.1.0.7601 (…)". Any PlatformID other than the three
		/// named gets "WinCE". The numbers are written in the order major.minor.revision.build.
		/// </summary>
		private System.String GetInformationOsVersion()
		{
			System.OperatingSystem os = System.Environment.OSVersion;
			
			System.String returnString = "";
			System.PlatformID platformId = os.Platform;
			if (platformId == System.PlatformID.Win32NT)
				returnString = "Win32NT";
			else if (platformId == System.PlatformID.Win32S)
				returnString = "Win32S";
			else if (platformId == System.PlatformID.Win32Windows)
				returnString = "Win32Windows";
			else
				returnString = "WinCE";
			
			System.Version version = os.Version;
			if (version != null)
			{
				System.Int16 build = unchecked((System.Int16)version.Build);
				System.Int16 major = unchecked((System.Int16)version.Major);
				System.Int16 minor = unchecked((System.Int16)version.Minor);
				int revision = version.Revision;
				returnString = returnString + " " + major.ToString() + "." + minor.ToString() + "." + revision.ToString() + "." + build.ToString();
				
				
				// Appends a label only for the listed major/minor pairs. Some pairs also require a
				// specific build number, and unmatched versions get no label.
				if (major == 4)
				{
					if (minor == 1)
					{
						returnString = returnString + " (WinNT)";
					}
					else if (minor == 10)
					{
						returnString = returnString + " (Windows 98)";
					}
					else if (minor == 90)
					{
						returnString = returnString + " (Windows Me)";
					}
				}
				else if (major == 5)
				{
					if (minor == 0)
					{
						returnString = returnString + " (Windows 2000)";
					}
					else if (minor == 1)
					{
						if (build == 2600)
						{
							returnString = returnString + " (Windows XP)";
						}

                    }
					else if (minor == 2)
					{
						if (build == 3790)
						{
							returnString = returnString + " (Windows XP 64-bit)";
						}

                    }
                }
				else if (major == 6)
				{
					if (minor == 0)
					{
						if (build == 6000)
						{
							returnString = returnString + " (Vista / Win2008Server)";
						}

                    }
					else if (minor == 1)
					{
						if (build >= 7600)
						{
							returnString = returnString + " (Windows 7 / Win2008Server R2)";
						}

                    }
					else if (minor == 2)
					{
						returnString = returnString + " (Windows 8 / Win2012Server)";
					}
					else if (minor == 3)
					{
						returnString = returnString + " (Windows 8.1 / Win2012Server R2)";
					}
                }
				else if (major == 10)
				{
					returnString = returnString + " (Windows 10)";
                }
            }
			
			return returnString;
		}
		
		
		/// <summary>
		/// Returns the first address of this host that splits into four dot-separated numeric
		/// parts, or "". A failed host-name lookup is logged and returns "", but exceptions from
		/// GetHostEntry reach the caller.
		/// </summary>
		private System.String GetInformationIpAddress()
		{
			System.String @string = "";
			
			try
			{
				@string = System.Net.Dns.GetHostName();
			}
			catch (System.Exception exc)
			{
				System.DateTime dt = System.DateTime.Now;
				SaveErrorLogEntry(dt, "Exception on System::Net::Dns::GetHostName()", exc.Message);
				return "";
			}
			
			System.Net.IPHostEntry iphe = System.Net.Dns.GetHostEntry(@string);
			for (System.Int16 loop=0; loop<iphe.AddressList.Length; loop++)
			{
				System.String address = iphe.AddressList[loop].ToString();
				// Reaching the loopback address ends the search with "", even if later entries
				// would qualify.
				if (address == "127.0.0.1")
				{
					return "";
				}
				System.String temp = address.Replace(".", " ");
				// A candidate must give four words from CountWords/GetWords after its dots become
				// spaces, and each part must be at most three characters and parse as Int16 below
				// 1000. Parse failures move on to the next address.
				if (this.CountWords(temp) == 4)
				{
					System.String[] nrFrag = new System.String[4];
					nrFrag = GetWords(temp);
					
					if (nrFrag[0].Length < 4 && nrFrag[1].Length < 4 && nrFrag[2].Length < 4 && nrFrag[3].Length < 4)
					{
						try
						{
							if (System.Convert.ToInt16(nrFrag[0]) < 1000 &&
						        System.Convert.ToInt16(nrFrag[1]) < 1000 &&
						        System.Convert.ToInt16(nrFrag[2]) < 1000 &&
						        System.Convert.ToInt16(nrFrag[3]) < 1000)
							{
								return address;
							}
                        }
						catch (System.Exception)
						{
                        }
                    }
                }
            }
			
			return "";
        }
		
		
		
		/// <summary>
		/// Returns "" for null. Otherwise it replaces apostrophes with '´' and braces with
		/// parentheses, then cuts the text to at most maxLength characters.
		/// </summary>
		private System.String ProperSqlString(System.String text, System.Int32 maxLength)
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
		
		private System.String ProperSqlString(System.String text)
		{
			// 999999999 acts as no practical length limit.
			return ProperSqlString(text, 999999999);
		}
		
		
		
		/// <summary>
		/// discount is a percentage, so 10 becomes a factor of 0.9. With billIntervallDays below 1,
		/// price is treated as yearly and billIntervall as months: 1200 × 1 × 3 × 0.9 / 12 = 270.
		/// Otherwise it uses days over a 366-day year: 30 days gives 32400 / 366 = 88.52.
		/// </summary>
		private System.Double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
		{
			discount = (100 - discount) / 100;
			
			double doubleVal = 0;
			
			if (billIntervallDays < 1)
			{
				doubleVal = amount * billIntervall * price * discount / 12;
			}
			else
			{
				doubleVal = amount * billIntervallDays * price * discount / 366;
			}
			
			// Rounds to whole cents; Convert.ToInt64 rounds halves to the nearest even number.
			return System.Convert.ToDouble(System.Convert.ToInt64(doubleVal * 100)) / 100;
		}
		
		
		/// <summary>
		/// vat is a percentage: price 100 with vat 25 gives 125. This method and
		/// CalculatePriceExclVat, which turns 125 back into 100, do not round.
		/// </summary>
		private System.Double CalculatePriceInclVat(double price, double vat)
		{
			return (vat + 100) * price / 100;
		}
		
		private System.Double CalculatePriceExclVat(double priceIncl, double vat)
		{
			return (100 / (vat + 100)) * priceIncl;
		}
		
		/// <summary>
		/// Rounds the VAT amount to cents: 99.99 at 25 gives 24.9975, which becomes 25.
		/// </summary>
		private System.Double CalculateVat(double price, double vat)
		{
			return (System.Convert.ToDouble(System.Convert.ToInt64(price * vat / 100 * 100))) / 100;
		}
		
		/// <summary>
		/// Price × amount × discount factor, rounded to cents: 10 × 3 at 50 % discount gives 15.
		/// </summary>
		private System.Double CalculateServicePrice(double price, double amount, double discount)
		{
			return System.Convert.ToDouble(System.Convert.ToInt64(price * amount * ((100 - discount) / 100) * 100)) / 100;
		}
		
		
		/// <summary>
		/// Returns a new array that is increase elements longer, with the old elements copied and
		/// the new slots filled with "" instead of null. The Int32, Int16, Int64, Boolean and
		/// Double versions below work the same way with 0 or false.
		/// </summary>
		private System.String[] IncreaseStringArray(System.String[] oldArray, System.Int32 increase)
		{
			System.Int32 newValue = oldArray.Length;
			System.String[] newArray = new System.String[newValue + increase];

            System.Int32 loop;
			for (loop = 0; loop < oldArray.Length; loop++)
			{
				newArray[loop] = oldArray[loop];
			}

            for (loop = newValue; loop < newArray.Length; loop++)
			{
				newArray[loop] = "";
			}
			
			return newArray;
		}
		
		private System.Int32[] IncreaseInt32Array(System.Int32[] oldArray, System.Int32 increase)
		{
			System.Int32 newValue = oldArray.Length;
			System.Int32[] newArray = new System.Int32[newValue + increase];
			
			System.Int32 loop;
			for (loop = 0; loop < oldArray.Length; loop++)
			{
				newArray[loop] = oldArray[loop];
			}

            for (loop = newValue; loop < newArray.Length; loop++)
			{
				newArray[loop] = 0;
			}
			
			return newArray;
		}
		
		private System.Int16[] IncreaseInt16Array(System.Int16[] oldArray, System.Int32 increase)
		{
			System.Int32 newValue = oldArray.Length;
			System.Int16[] newArray = new System.Int16[newValue + increase];
			
			System.Int32 loop;
			for (loop = 0; loop < oldArray.Length; loop++)
			{
				newArray[loop] = oldArray[loop];
			}

            for (loop = newValue; loop < newArray.Length; loop++)
			{
				newArray[loop] = 0;
			}
			
			return newArray;
		}
		
		private System.Int64[] IncreaseInt64Array(System.Int64[] oldArray, System.Int32 increase)
		{
			System.Int32 newValue = oldArray.Length;
			System.Int64[] newArray = new System.Int64[newValue + increase];
			
			System.Int32 loop;
			for (loop = 0; loop < oldArray.Length; loop++)
			{
				newArray[loop] = oldArray[loop];
			}

            for (loop = newValue; loop < newArray.Length; loop++)
            {
                newArray[loop] = 0;
			}
			
			return newArray;
		}
		
		private System.Boolean[] IncreaseBooleanArray(System.Boolean[] oldArray, System.Int32 increase)
		{
			System.Int32 newValue = oldArray.Length;
			System.Boolean[] newArray = new System.Boolean[newValue + increase];
			
			System.Int32 loop;
			for (loop = 0; loop < oldArray.Length; loop++)
			{
				newArray[loop] = oldArray[loop];
			}

            for (loop = newValue; loop < newArray.Length; loop++)
			{
				newArray[loop] = false;
			}
			
			return newArray;
		}
		
		private System.DateTime[] IncreaseDateArray(System.DateTime[] oldArray, System.Int32 increase)
		{
			System.Int32 newValue = oldArray.Length;
			System.DateTime[] newArray = new System.DateTime[newValue + increase];
			
			System.Int32 loop;
			for (loop = 0; loop < oldArray.Length; loop++)
			{
				newArray[loop] = oldArray[loop];
			}

            // Each new slot gets DateTime.Now as read at the moment it is filled.
            for (loop = newValue; loop < newArray.Length; loop++)
			{
				System.DateTime dt = System.DateTime.Now;
				newArray[loop] = dt;
			}
			
			return newArray;
		}
		
		private System.Double[] IncreaseDoubleArray(System.Double[] oldArray, System.Int32 increase)
		{
			System.Int32 newValue = oldArray.Length;
			System.Double[] newArray = new System.Double[newValue + increase];
			
			System.Int32 loop;
			for (loop = 0; loop < oldArray.Length; loop++)
			{
				newArray[loop] = oldArray[loop];
			}

            for (loop = newValue; loop < newArray.Length; loop++)
            {
                newArray[loop] = 0;
			}
			
			return newArray;
		}
		
		/// <summary>
		/// If not canceled, returns a date 100 agreement periods after the start. If canceled, the
		/// cancellation takes effect cancelTime months after cancelDate, and the result is the
		/// first period end, in multiples of length months from the start, that is not before that
		/// date.
		/// </summary>
		private System.DateTime GetLastOrderAgreementEndDate(System.DateTime agreementStart, System.Int32 length, System.Boolean canceled, System.DateTime cancelDate, System.Int32 cancelTime)
		{
			System.Boolean equalValue = true;
			
			if (canceled != equalValue)
			{
				return agreementStart.AddMonths(length*100);
			}
			
			System.Int16 looping;
			
			System.DateTime returnDate;
			System.DateTime tempCancelDate = cancelDate.AddMonths(cancelTime);
			
			returnDate = agreementStart.AddMonths(length);
			// Example: length 12 with the cancellation effective 20 months after the start. The
			// first end at 12 months is earlier, so it moves to 24 months, and later passes change
			// nothing. Extension stops after 999 passes.
			for (looping = 0; looping < 999; looping++)
			{
				if (tempCancelDate > returnDate)
				{
					returnDate = agreementStart.AddMonths(length * (looping + 2));
				}
			}
			
			return returnDate;
        }
		
		
		/// <summary>
		/// Shows the no-permission notice in the language from selectedLanguage. Any unmatched code
		/// uses the final branch, and the box title comes from strStandard_Message.
		/// </summary>
		private void NoUserAccessMessage()
		{
			System.String strMessage;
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


            System.Windows.Forms.MessageBox.Show(strMessage, this.strStandard_Message, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
		}
		
		
		/// <summary>
		/// Builds a readable name from an address-like string. Text without a dot is returned as
		/// is. Otherwise the dots become spaces, everything from the first '@' on is dropped, and
		/// the words longer than four characters that contain no ':', '/' or ',' are kept. For
		/// example, "abc.defgh.ij" gives "defgh". If nothing is left, the original string is
		/// returned.
		/// </summary>
		private System.String GetStringFromInternetAddress(System.String address)
		{
			System.String tempAddr = address;
			
			if (!address.Contains("."))
			{
				return address;
			}
			address = address.Replace(".", " ");
			
			System.Int16 loop;
			for (loop=0; loop<address.Length; loop++)
			{
				if (address.Substring(loop, 1) == "@")
				{
					address = address.Substring(0, loop);
					break;
				}
			}
			
			if (address.Trim() == "")
			{
				return tempAddr;
			}
			
			System.String[] arr = this.GetWords(address, " ");


            System.String returnString = "";
			
			for (loop=0; loop<arr.Length; loop++)
			{
				if (arr[loop].Length > 4 && !arr[loop].Contains(":") && !arr[loop].Contains("/") && !arr[loop].Contains(","))
				{
					if (returnString != "")
					{
						returnString += " ";
					}
					returnString += arr[loop];
				}
			}

            if (returnString == "")
			{
				return tempAddr;
			}
			
			return returnString;
		}
		
		
		
		/// <summary>
		/// Appends the timestamp, formatted with the current culture, and the two messages to
		/// ErrorLog.bin in binDirectory as length-prefixed BinaryWriter strings. Returns true on
		/// the first successful write. It tries up to maxSaveAttempts times, sleeping
		/// timeBetweenSaveLoad milliseconds after each failure, and returns false if all attempts
		/// fail.
		/// </summary>
		private System.Boolean SaveErrorLogEntry(System.DateTime dateTime, System.String internalError, System.String exceptionError)
		{
            System.IO.FileStream fs = null;
            System.IO.BinaryWriter bw;

			System.String strFile = binDirectory + "ErrorLog.bin";
			System.Int32 attempts = 0;
			
			while (attempts < maxSaveAttempts)
			{
				try
				{
					fs = new System.IO.FileStream(strFile, System.IO.FileMode.Append);
					bw = new System.IO.BinaryWriter(fs);

                    bw.Write(dateTime.ToString());
					bw.Write(internalError);
					bw.Write(exceptionError);

                    fs.Close();

                    return true;
				}
				catch (System.Exception)
				{
					// fs may still be null when opening the file failed. The resulting exception
					// is swallowed here, as it is after the loop.
					try
					{
						fs.Close();
					}
					catch (System.Exception)
					{
					}

                    System.Threading.Thread.Sleep(timeBetweenSaveLoad);
				}
				
				attempts++;
			}
			
			try
			{
				fs.Close();
			}
			catch (System.Exception)
			{
			}
			
			return false;
		}
		
		
		
		/// <summary>
		/// Shows the wait cursor over this form. Pair it with ProcessStop to restore the default
		/// cursor.
		/// </summary>
		public void ProcessStart()
		{
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
		}
		
		public void ProcessStop()
		{
			this.Cursor = System.Windows.Forms.Cursors.Default;
		}




        /// <summary>
        /// Finds the rounding difference between a total price including VAT and the sum of VAT and
        /// the price excluding it. Each amount is formatted through ConvertToPrice for the currency
        /// (only the total gets a third argument of true), switched to the current culture's
        /// decimal separator, and parsed again.
        /// </summary>
        private Double GetRoundOffValue(System.String currency, Double dblPriceIncl, Double dblPriceExcl, Double dblVat)
        {
            System.Boolean billVatIncl = true;

            System.String decSep = "";
            // Formats 1.2 to learn whether the culture writes ',' or '.' as the decimal separator.
            // billVatIncl is only the constant true used in these comparisons.
            System.String strTest = System.Convert.ToString(1.2);
            if(strTest.Contains(",") == billVatIncl)
            {
                decSep = ",";
            }
            if(strTest.Contains(".") == billVatIncl)
            {
                decSep = ".";
            }
            
            System.Object obj;
            
            System.Double dblPriceExclTest = dblPriceExcl;
            
            obj = dblVat; dblVat = System.Convert.ToDouble(ConvertToPrice(currency, obj.ToString(), false, false).Replace(",", decSep).Replace(".", decSep));
            obj = dblPriceExclTest; dblPriceExcl = System.Convert.ToDouble(ConvertToPrice(currency, obj.ToString(), false, false).Replace(",", decSep).Replace(".", decSep));
            obj = dblPriceIncl; Double roundOff = System.Convert.ToDouble(ConvertToPrice(currency, obj.ToString(), true, false).Replace(",", decSep).Replace(".", decSep)) - dblVat - dblPriceExcl;
            
            // A non-zero difference is pushed 0.00001 further from zero; an exact zero is returned
            // unchanged.
            if (roundOff > 0)
            {
                roundOff += 0.00001;
            }
            else if (roundOff < 0)
            {
                roundOff -= 0.00001;
            }
            return roundOff;
        }
        
        
        
		
		
		
		
		/// <summary>
		/// Returns true when every character's ASCII byte is a letter, digit, '.', or one of the
		/// listed symbols, or is 192 or higher. '@' is accepted only when email is true. An empty
		/// string is valid.
		/// </summary>
		private System.Boolean CheckValidInternetCharacters(System.String @string, System.Boolean email)
		{
			System.Boolean true1 = true;

            Byte val;
            System.Int32 lower, upper;
            System.Byte[] arrChar = System.Text.Encoding.ASCII.GetBytes(@string);
            
            lower = 0;
            upper = arrChar.Length;
            if (upper > 0)
            {
                do
                {
                    val = arrChar[lower];
                    if (
                        // '.'
                        !(val == 46) &&
                        
                        // 'A'-'Z'
                        !(val >= 65 && val <= 90) &&
                        
                        // 'a'-'z'
                        !(val >= 97 && val <= 122) &&
                        
                        // '0'-'9'
                        !(val >= 48 && val <= 57) &&
                        
                        // '!'
                        !(val == 33) &&
                        
                        // '#', '$', '%', '&', '''
                        !(val >= 35 && val <= 39) &&
                        
                        // '*', '+', '-', '/', '=', '?'
                        !(val == 42 || val == 43 || val == 45 || val == 47 || val == 61 || val == 63) &&
                        
                        // '@'
                        !(val == 64 && email == true1) &&
                        
                        // '^', '_', '`'
                        !(val >= 94 && val <= 96) &&
                        
                        // '{', '|', '}', '~'
                        !(val >= 123 && val <= 126) &&
                        
                        !(val == 140 || val == 142 || val == 156 || val == 158 || val == 159) &&
                        
                        val < 192
                       )
                    {
                        return false;
                    }
                    lower = lower + 1;
                } while (lower < upper);
            }

            return true;
		}
		/// <summary>
		/// Defaults to email mode, where '@' is allowed.
		/// </summary>
		private System.Boolean CheckValidInternetCharacters(System.String @string)
		{
			return CheckValidInternetCharacters(@string, true);
		}
		
		
		
		/// <summary>
		/// Sets the spinner step from its current value: 1 below 20, 10 below 200, 100 below 2000,
		/// 1000 below 20000, and 10000 below 200000. For example, a value of 150 gets a step of 10.
		/// At 200000 or more the increment is left unchanged.
		/// </summary>
		private void NumericUpDownSetIncrement(System.Windows.Forms.NumericUpDown numericUpDown)
		{
			System.Int32 val1 = 20;
			System.Decimal dec1 = val1;
			System.Int32 val2 = 1;
			System.Decimal dec2 = val2;
			System.Int32 val3 = 200;
			System.Decimal dec3 = val3;
			System.Int32 val4 = 10;
			System.Decimal dec4 = val4;
			System.Int32 val5 = 2000;
			System.Decimal dec5 = val5;
			System.Int32 val6 = 100;
			System.Decimal dec6 = val6;
			System.Int32 val7 = 20000;
			System.Decimal dec7 = val7;
			System.Int32 val8 = 1000;
			System.Decimal dec8 = val8;
			System.Int32 val9 = 200000;
			System.Decimal dec9 = val9;
			System.Int32 val10 = 10000;
			System.Decimal dec10 = val10;
			
			if (numericUpDown.Value < dec1)
			{
				numericUpDown.Increment = dec2;
				return;
			}
			if (numericUpDown.Value < dec3)
			{
				numericUpDown.Increment = dec4;
				return;
			}
			if (numericUpDown.Value < dec5)
			{
				numericUpDown.Increment = dec6;
				return;
			}
			if (numericUpDown.Value < dec7)
			{
				numericUpDown.Increment = dec8;
				return;
			}
			if (numericUpDown.Value < dec9)
			{
				numericUpDown.Increment = dec10;
				return;
			}
		}
		
		
		/// <summary>
		/// Colors the label with colorChangedText to show that its value was edited. The
		/// DateTimePicker version below colors the calendar title and text the same way.
		/// </summary>
		private void ValidateLabelChange(System.Windows.Forms.Label label)
		{
			label.ForeColor = colorChangedText;
		}
		
		private void ValidateDateTimePickerChange(System.Windows.Forms.DateTimePicker dateTimePicker)
		{
			dateTimePicker.CalendarTitleForeColor = colorChangedText;
			dateTimePicker.CalendarForeColor = colorChangedText;
		}
		
		
		/// <summary>
		/// Trims the text and strips all leading zeros: "007" becomes "7", "000" becomes "" and
		/// "0.5" becomes ".5". A null string throws at Trim.
		/// </summary>
		private System.String RemoveInitialZeros(System.String @string)
		{

            @string = @string.Trim();
			
			System.Int32 removeZeroCount = 0;
			System.Int32 maxLoop = @string.Length;
			
			for (removeZeroCount = 0; removeZeroCount < maxLoop; removeZeroCount++)
			{
				if (@string.Length <= 0)
				{
					break;
				}

                if (@string.Substring(0, 1) != "0")
				{
					break;
				}
				else
				{
					@string = @string.Substring(1, @string.Length - 1);
				}
			}
			
			return @string;
		}
	}
}
