/*
 * Keeps a form inside the desktop work area and scales its minimum size. It also strips typed text
 * down to integer or decimal strings with optional clamping, computes a weighted modulus-11 check
 * digit, and does price, VAT and agreement arithmetic rounded to two decimals. Other helpers grow
 * typed arrays by copying, report OS and network details, and append error records to a binary
 * log. Most methods take all their input as arguments, but several read shared form fields such as
 * selectedLanguage, autoScaleRatioX/Y, binDirectory, maxSaveAttempts, timeBetweenSaveLoad and
 * colorChangedText. Dialog texts are picked by comparing selectedLanguage to fixed codes, and any
 * other value falls through to the last branch.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class ProcessButtons : Form
    {
    #region General

    //Check if it's need to move the form to get inside desktop's work area
		private void CheckFormValues(System.Windows.Forms.Form form, double ratioX, double ratioY)
		{
			const bool booTrue = true;

			// The usable width is the sum of every screen's working-area width, and the usable
			// height is the primary screen's working-area height, or 700 if no screen reports
			// itself primary. Example: two screens with 1920-pixel-wide work areas and a primary
			// work-area height of 1040 give maxWidth 3840 and maxHeight 1040.
			int maxWidth;
			int maxHeight;
			string text;


			maxWidth = 0;
			maxHeight = 700;

			foreach (var screen in Screen.AllScreens)
			{
				if (screen.Primary == booTrue)
				{
					maxHeight = screen.WorkingArea.Height;
				}
				maxWidth += screen.WorkingArea.Width;
			}

			// The form counts as lost when its top-left corner, plus a 3-pixel margin, lies beyond
			// the total width or the primary height.
			if (form.Location.X + 3 > maxWidth || form.Location.Y + 3 > maxHeight)
			{
				//The form is not inside desktop's work area
				if (selectedLanguage == "en")
				{
					text = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
				}
				else if (selectedLanguage == "no")
				{
					text = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
				}
				else if (selectedLanguage == "de")
				{
					text = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
				}
				else if (selectedLanguage == "fi")
				{
          text = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
				}
				else
				{
					text = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
				}

				// Answering No leaves the method at once, so no move, resize or minimum-size
				// scaling happens at all.
				if (MessageBox.Show(this, text, GetMessageTitle(text), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				{
					return;
				}

				// On Yes the form goes to (3,3), and the checks below still run on that new
				// position.
				form.Location = new System.Drawing.Point(3, 3);
			}

			//If form is outside desktop: Move it and, if needed, resize it
			if (form.Width + form.Location.X > maxWidth)
			{
				int left;

				// The form is right-aligned against the total width, but never closer than 3
				// pixels to the left edge. Example: maxWidth 1920 and width 2000 give -80, which
				// becomes 3, and the width is then shrunk further down.
				left = maxWidth - form.Width;
				if (left < 3)
				{
					left = 3;
				}

				form.Location = new System.Drawing.Point(left, form.Location.Y);
			}

			if (form.Height + form.Location.Y > maxHeight)
			{
				int top;

				top = maxHeight - form.Height;
				if (top < 3)
				{
					top = 3;
				}

				form.Location = new System.Drawing.Point(form.Location.X, top);
			}

			// VirtualScreen.Left can be negative when a monitor sits left of the primary one, so
			// only positions left of the whole virtual desktop are reset.
			if (form.Location.X < SystemInformation.VirtualScreen.Left)
			{
				form.Location = new System.Drawing.Point(3, form.Location.Y);
			}
			if (form.Location.Y < SystemInformation.VirtualScreen.Top)
			{
				form.Location = new System.Drawing.Point(form.Location.X, 3);
			}

			// An oversized form is cut to the usable size minus 6, leaving 3 pixels on each side,
			// but never below its MinimumSize.
			if (form.Width > maxWidth)
			{
				maxWidth -= 6;
				if (maxWidth < form.MinimumSize.Width)
				{
					maxWidth = form.MinimumSize.Width;
				}
				form.Size = new System.Drawing.Size(new System.Drawing.Point(maxWidth, form.Height));
			}
			if (form.Height > maxHeight)
			{
				maxHeight -= 6;
				if (maxHeight < form.MinimumSize.Height)
				{
					maxHeight = form.MinimumSize.Height;
				}
				form.Size = new System.Drawing.Size(new System.Drawing.Point(form.Width, maxHeight));
			}

			// The minimum size is scaled only when an auto-scale ratio is above 1 and the form can
			// be resized in at least one direction (its minimum and maximum differ).
			if (autoScaleRatioX > 1 || autoScaleRatioY > 1)
			{
				if (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height)
				{
					double ratioWidth;
					double ratioHeight;
					int minWidth;
					int minHeight;


					// ratioX and ratioY choose what fraction of the extra scaling is applied.
					// Example: autoScaleRatioX 1.5 and ratioX 0.25 give 0.5 × 0.25 + 1 = 1.125, so
					// a minimum width of 800 becomes 900. When only the other axis exceeds 1, a
					// ratio below 1 here gives a factor below 1.
					ratioWidth = (autoScaleRatioX - 1) * ratioX + 1;
					ratioHeight = (autoScaleRatioY - 1) * ratioY + 1;

					minWidth = form.MinimumSize.Width;
					minHeight = form.MinimumSize.Height;
					if (form.MinimumSize.Width != form.MaximumSize.Width)
					{
						minWidth = System.Convert.ToInt32(System.Convert.ToDouble(form.MinimumSize.Width) * ratioWidth);
						if (minWidth > form.MaximumSize.Width)
						{
							// A MaximumSize of 0 means no maximum in WinForms, so the cap applies
							// only when a real maximum is set.
							if (form.MaximumSize.Width > 0)
							{
								minWidth = form.MaximumSize.Width;
							}
						}
					}
					if (form.MinimumSize.Height != form.MaximumSize.Height)
					{
						minHeight = System.Convert.ToInt32(System.Convert.ToDouble(form.MinimumSize.Height) * ratioHeight);
						if (minHeight > form.MaximumSize.Height)
						{
							if (form.MaximumSize.Height > 0)
							{
								minHeight = form.MaximumSize.Height;
							}
						}
					}
					// In WinForms, raising MinimumSize also enlarges a form that is currently
					// smaller than it.
					form.MinimumSize = new System.Drawing.Size(minWidth, minHeight);
				}
			}
		}


		//Check if it's need to move the form to get inside desktop's work area
		private void CheckFormValues(System.Windows.Forms.Form form)
    {
			// By default the width minimum gets a quarter of the extra auto-scaling and the height
			// minimum gets half.
			CheckFormValues(form, 0.25, 0.5);
    }

    //Get mod11
    private string GetMod11(string number, string multipliers, string charX)
    {
			//Only keep numbers in strings
			multipliers = OnlyKeepNumbersInString(multipliers);
			number = OnlyKeepNumbersInString(number);

			// Input that holds no digits after filtering yields an empty check digit.
			if(string.IsNullOrEmpty(number) == true)
			{
				//No number has been entered
				return "";
			}

      if (multipliers.Length >0)
      { 
				// Doubles the multiplier string until it is at least as long as the number, so
				// every digit has a weight. Example: multipliers "21" and 5 digits gives 2 passes,
				// 8 characters.
				for (int loopMod11 = 0; multipliers.Length < number.Length; loopMod11++)
				{
					multipliers += multipliers;
				}
			}


      int[] numbers = new int[number.Length];

      for (int i = 0; i < numbers.Length; i++)
      {
        numbers[i] = 0;
      }

      // The digits are stored reversed, so numbers[0] is the rightmost digit and the weights start
      // from the right.
      for (short i = 0; i < number.Length; i++)
      {
        numbers[i] = System.Convert.ToInt32(number.Substring(number.Length - i - 1, 1));
      }

      // Without multipliers, the weights run 2, 3, 4, 5, 6, 7 from the rightmost digit and then
      // repeat. Example: "123" is held as [3,2,1] and weighted 2, 3, 4, giving 6 + 6 + 4 = 16.
      short j = 2;
      int total = 0;

      if (multipliers == "")
      {
        for (short i = 0; i < numbers.Length; i++)
        {
          total = (numbers[i] * j) + total;
          j++;
          if (j > 7)
          {
            j = 2;
          }
        }
      }
      else
      {
        // The first multiplier character weights the rightmost digit. Example: "123" with
        // multipliers "21" (doubled to "2121") gives 3×2 + 2×1 + 1×2 = 10.
        for (short i = 0; i < numbers.Length; i++)
        {
          total = (System.Convert.ToInt32(multipliers.Substring(i, 1)) * numbers[i]) + total;
        }
      }

			// The remainder comes from the fractional part of total/11 minus the integer division.
			// Example: total 16 gives 1.4545 − 1 = 0.4545, which is about 5 elevenths.
			double mod11 = System.Convert.ToDouble(total) / 11;
      double mod11d = mod11 - System.Convert.ToDouble(total / 11);

			// A remainder of zero, within floating-point tolerance, gives check digit "0".
			if(mod11d < 0.001 && mod11d > -0.001)
			{
				return "0";
			}

			mod11d = 11 - (mod11d * 11);

      // Convert.ToInt16 rounds, which absorbs floating-point error. Example: remainder 5 gives 11
      // − 5 = 6, so "123" yields "6". Remainder 1 gives 10, which is returned as charX instead of
      // a digit.
      if (System.Convert.ToInt16(mod11d) == 10)
      {
        return charX;
      }
      else
      {
        return System.Convert.ToString(System.Convert.ToInt16(mod11d));
      }
    }

		//Get mod11
		private string GetMod11(string number, string multipliers)
		{
			return GetMod11(number, multipliers, "X");
		}

		//Get mod11
		private string GetMod11(string number)
    {
			return GetMod11(number, "", "X");
    }
        


		//Get int number from string
		//Can't convert to int, because it might overload
		private string GetIntFromString(string @string, bool allowNegative)
    {
			// With max 0, no clamping happens in either case. The result is the filtered text,
			// which may be "" or just "-".
			return GetIntFromString(@string, allowNegative, 0);
    }

		//Get int number from string
		//Can't convert to int, because it might overload
		//Do not allow negative numbers
		private string GetIntFromString(string @string)
    {
			return GetIntFromString(@string, false, 0);
    }

		//Get int number from string
		//Can't convert to int, because it might overload
		private string GetIntFromString(string @string, bool allowNegative, long max, long min)
    {
      bool booTrue = true;
			string character;
			long @long;
			short i;
			string result;
			bool booAllowNegative = false;
			// A minus sign is kept when allowNegative is set or min is negative. A minus is kept
			// only as the first character of the trimmed text.
			if(min < 0 || allowNegative)
			{
				booAllowNegative = booTrue;
			}
			

      @string = @string.Trim();

      result = "";
      // Only digits survive, plus a minus sign at the very start of the trimmed text when
      // negatives are allowed. Example: " -12a3 " gives "-123", while "1-2" gives "12".
      for (i = 0; i < @string.Length; i++)
      {
        character = @string.Substring(i, 1);
        if (character == "0" || character =="1" || character == "2" || character == "3" || character == "4" || character == "5" || character == "6" || character == "7" || character == "8" || character == "9" || (character == "-" && booAllowNegative == booTrue && i == 0))
        {
          result += character;
        }
      }

			// Clamping runs when a positive max or a negative min is given. Text that fails to
			// parse, such as "", "-" or a value beyond Int64, counts as 0 before clamping. Note
			// that with max 0 and a negative min, any positive value clamps to 0.
			if(max > 0 || min < 0)
			{
				@long = 0;
				try
				{
					@long = System.Convert.ToInt64(result);
				}
				catch
				{
				}
				if (@long > max)
				{
					@long = max;
				}
				else if (@long < min)
				{
					@long = min;
				}
				result = @long.ToString();
			}

			return result;
    }

		//Get int number from string
		//Can't convert to int, because it might overload
		private string GetIntFromString(string @string, bool allowNegative, long max)
		{
			const bool booTrue = true;

			if(allowNegative == booTrue)
			{
				// Allowing negatives makes the range symmetric, from -max to max.
				return GetIntFromString(@string, booTrue, max, -max);
			}
			else
			{
				return GetIntFromString(@string, allowNegative, max, 0);
			}
		}

    //Get double number from string
    private string GetDoubleFromString(string @string, bool allowNegative)
    {
			// With max 0 the text is only filtered, never parsed or clamped, so it keeps whichever
			// separator the user typed.
			return GetDoubleFromString(@string, allowNegative, 0);
    }

		//Get double number from string
		//Do not allow negative numbers
		//Can't convert to double, because it might overload
		private string GetDoubleFromString(string @string)
    {
			return GetDoubleFromString(@string, false);
    }

		//Get double number from string
		private string GetDoubleFromString(string @string, bool allowNegative, double max)
    {
      bool booFoundPeriod;
			bool booTrue = true;
			string character;
			string result;
			double dblDouble;
			short i;
			double dblMinNegative; //Just used to make the program easier to read
			string charDecimalSepartor;

      @string = @string.Trim();

      result = "";
      booFoundPeriod = false;
      // Only the first comma or period is kept, and later ones are dropped. Example: "1.234,5"
      // gives "1.2345".
      for (i = 0; i < @string.Length; i++)
      {
        character = @string.Substring(i, 1);
        if (character == "0" || character == "1" || character == "2" || character == "3" || character == "4" || character == "5" || character == "6" || character == "7" || character == "8" || character == "9")
        {
          result += character;
        }
        else if (character == "-" && allowNegative == booTrue && i == 0)
        {
          result += character;
        }
        else if ((character == "," || character == ".") && booFoundPeriod == false)
        {
          result += character;
          booFoundPeriod = booTrue;
        }
      }

			if(max != 0)
			{
				// The current culture's decimal separator is found by formatting 1.2, and the kept
				// separator is rewritten to match it before parsing.
				charDecimalSepartor = Convert.ToString(1.2);
				if(charDecimalSepartor.Contains(",") == booTrue)
				{
					result = result.Replace(".", ",");
				}
				else if(charDecimalSepartor.Contains(".") == booTrue)
				{
					result = result.Replace(",", ".");
        }


				dblDouble = 0;

				try
				{
					dblDouble = System.Convert.ToDouble(result);
				}
				catch
				{
				}

				// Unparseable text counts as 0. The value is capped at max and, at the low end, at
				// -max or at 0 depending on allowNegative.
				if (dblDouble > max)
				{
					dblDouble = max;
				}
				if (allowNegative == booTrue)
				{
					dblMinNegative = -max;
					if(dblDouble < dblMinNegative)
					{
						dblDouble = dblMinNegative;
					}
				}
				else if(allowNegative == false)
				{
          if (dblDouble < 0)
          {
            dblDouble = 0;
          }
        }

				// The clamped result is formatted in the current culture, not in the separator
				// style of the input.
				result = dblDouble.ToString();
			}

      return result;
    }


    private bool CheckIntString(string @string)
    {

      // Strings under 12 characters are accepted only when they parse as an Int64 above zero, so
      // "0", negatives and non-digits return false.
      if (@string.Length < 12)
      {
        try
        {
          if (System.Convert.ToInt64(@string) > 0)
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

      //The string has 12 or more characters

      short loop;
      short worstCaseLoop;
      bool booReturnValue;
      string temp;

      // Longer strings are checked in 10-character chunks, each of which must parse as Int64, with
      // no limit on the overall value. Example: length 15 gives 2 chunks, covering characters 0–9
      // and then 10–14 plus 5 padding zeros.
      worstCaseLoop = (short)((@string.Length / 10) + 1);

      booReturnValue = true;
      // The zero padding guarantees that the last chunk has 10 characters for Substring.
      @string += "000000000000000000000";
      for (loop = 0; loop < worstCaseLoop; loop++)
      {
        temp = @string.Substring((loop * 10), 10);
        try
        {
          System.Convert.ToInt64(temp);
        }
        catch
        {
          booReturnValue = false;
          break;
        }
      }
      return booReturnValue;
    }

		/// <summary>
		/// Deletes every selected item, then selects the item that now occupies the lowest removed
		/// index and focuses the list.
		/// </summary>
		private void RemoveSelectedItems(ListView listView)
		{
			bool booTrue = true;
			int i;
			int minValue;

			minValue = listView.Items.Count - 1;

			// Walking from the end means that RemoveAt never shifts an index that is still to be
			// visited.
			for (i = listView.Items.Count - 1; i > -1; i--)
			{
				if (listView.Items[i].Selected == booTrue)
				{
					if (i >= minValue)
					{
						minValue = minValue;
					}
					else
					{
						minValue = i;
					}
					listView.Items.RemoveAt(i);
				}
			}
			// Example: with 5 items and items 1 and 3 removed, minValue is 1, so the former item 2
			// becomes selected. When nothing was selected, minValue stays at the last index and
			// the last item gets selected. If the index is beyond the shortened list, the last
			// item is selected instead.
			if (listView.Items.Count >= 1)
			{
				if (listView.Items.Count - 1 < minValue)
				{
					listView.Items[listView.Items.Count - 1].Selected = booTrue;
				}
				else
				{
					listView.Items[minValue].Selected = booTrue;
				}
				listView.Select();
			}

		}

		//Get OS information
		private string GetInformationOsVersion()
		{
			string @string;
			int revision;
			short build;
			short major;
			short minor;

      System.OperatingSystem os;
      System.Version osVersion;

      os = System.Environment.OSVersion;
      

      // Any platform other than the three Win32 IDs, including non-Windows ones, is labeled
      // "WinCE" here.
      switch (os.Platform)
			{
				case System.PlatformID.Win32NT:
					@string = "Win32NT";
					break;
				case System.PlatformID.Win32S:
					@string = "Win32S";
					break;
				case System.PlatformID.Win32Windows:
					@string = "Win32Windows";
					break;
				default:
					@string = "WinCE";
					break;
			}

      osVersion = os.Version;

      if (osVersion != null)
      {
        build = (short)osVersion.Build;
        major = (short)osVersion.Major;
        minor = (short)osVersion.Minor;
        revision = osVersion.Revision;
				// The version is written as major.minor.revision.build, in that order.
				@string = @string + " " + major + "." + minor + "." + revision + "." + build;

				// A friendly name is appended only for the major/minor/build combinations listed.
				// Major 10 gets one label regardless of minor or build, and unlisted combinations
				// get no label.
				if (major == 4)
				{
					if(minor == 1)
					{
						@string = @string + " (WinNT)";
					}
					else if (minor == 10)
					{
						@string = @string + " (Windows 98)";
					}
					else if (minor == 90)
					{
						@string = @string + " (Windows Me)";
					}
				}
        else if (major == 5)
        {
          if (minor == 0)
          {
						@string = @string + " (Windows 2000)";
					}
					else if (minor == 1)
					{
						if (build == 2600)
						{
							@string = @string + " (Windows XP)";
						}
					}
					else if (minor == 2)
					{
						if (build == 3790)
						{
							@string = @string + " (Windows XP 64-bit)";
						}
					}
				}
        else if (major == 6)
        {
					if (minor == 0)
					{
						if (build == 6000)
						{
							@string = @string + " (Vista / Win2008Server)";
						}
					}
					else if (minor == 1)
					{
						if (build >= 7600)
						{
							@string = @string + " (Windows 7 / Win2008Server R2)";
						}
          }
          else if (minor == 2)
          {
						@string = @string + " (Windows 8 / Win2012Server)";
					}
					else if (minor == 3)
					{
						@string = @string + " (Windows 8.1 / Win2012Server R2)";
					}
				}
        else if (major == 10)
        {
					@string = @string + " (Windows 10)";
				}
      }

			return @string;
		}

		//Get computer name and IP address
		private string GetInformationIpAddress()
		{
			string computerName;
			string[] ipAddressParts;
			short loop;
			string ipAddress;
			string @string;
			System.Net.IPHostEntry oIPHostEntry;


			// If the host name cannot be read, the failure is logged to the error log and an empty
			// string is returned.
			computerName = "";
			try
			{
				computerName = System.Net.Dns.GetHostName();
			}
			catch (Exception ex)
			{
				SaveErrorLogEntry(System.DateTime.Now, "Exception on System::Net::Dns::GetHostName()", ex.Message);
				return "";
			}

			oIPHostEntry = System.Net.Dns.GetHostEntry(computerName);

			for (loop = 0; loop < oIPHostEntry.AddressList.Length; loop++)
			{
				ipAddress = oIPHostEntry.AddressList[loop].ToString();

				if (ipAddress == "127.0.0.1")
				{
					//Automatic IP addreess
					return "";
				}

				@string = ipAddress.Replace(".", " ");
				// Dots become spaces, so an address qualifies when CountWords reports 4 parts,
				// each shorter than 4 characters and parsing as Int16 below 1000. Text that fails
				// to parse is skipped silently.
				if (CountWords(@string) == 4)
				{
					ipAddressParts = new string[4];
					ipAddressParts = GetWords(@string);
					if (ipAddressParts[0].Length < 4 && ipAddressParts[1].Length < 4 && ipAddressParts[2].Length < 4 && ipAddressParts[3].Length < 4)
					{
						try
						{
							if (System.Convert.ToInt16(ipAddressParts[0]) < 1000 && System.Convert.ToInt16(ipAddressParts[1]) < 1000 && System.Convert.ToInt16(ipAddressParts[2]) < 1000 && System.Convert.ToInt16(ipAddressParts[3]) < 1000)
							{
								return ipAddress;
							}
						}
						catch
						{
						}
					}
				}
			}
			return "";
		}



    /// <summary>
    /// Returns "" for null. Otherwise apostrophes become ´, braces become parentheses, and the text
    /// is cut to maxLength.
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

      // maxLength must be zero or more, because a negative value makes Substring throw.
      if (text.Length > maxLength)
      {
        text = text.Substring(0, maxLength);
      }

      return text;
    }


        private string ProperSqlString(string text)
    {
      // 999999999 acts as no length limit.
      return ProperSqlString(text, 999999999);
    }


    //Calculate agreement price, 2 desimals
    private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
    {
      // The discount percentage becomes a multiplier. Example: 10 gives 0.9.
      discount = (100 - discount) / 100;

			double result;

			// A billing-days value below 1 means billing by months over 12, otherwise by days over
			// 366. Example: price 1200, amount 1, discount 10 and 3 months give 3 × 1200 × 0.9 /
			// 12 = 270. With 30 days, price 366 and no discount, the result is 30.
			if(billIntervallDays < 1)
			{
				result = amount * billIntervall * price * discount / 12;
			}
			else
			{
				result = amount * billIntervallDays * price * discount / 366;
			}

      // Convert.ToInt64 rounds to the nearest integer, with ties to even, so the result has two
      // decimals.
      return System.Convert.ToDouble(System.Convert.ToInt64(result * 100)) / 100;
    }


    //Calculate price incl vat
    private double CalculatePriceInclVat(double price, double vat)
    {
      // Example: price 100 with VAT 25 gives 125. The result is not rounded.
      return ((vat + 100) * price) / 100;
    }

    //Calculate price excl vat
    private double CalculatePriceExclVat(double priceIncl, double vat)
    {
      // This reverses CalculatePriceInclVat. Example: 125 with VAT 25 gives 100. The result is not
      // rounded.
      return (100 / (vat + 100)) * priceIncl;
    }


    //Calculate vat, 2 desimals
    private double CalculateVat(double price, double vat)
    {
      // Example: price 100 with VAT 25 gives 25.00, rounded to two decimals as in
      // CalculateAgreementPrice.
      return System.Convert.ToDouble(System.Convert.ToInt64((price * vat / 100) * 100)) / 100;
    }

    //Calculate service price, 2 desimals
    private double CalculateServicePrice(double price, double amount, double discount)
    {
      // Computes price × amount × (100 − discount)/100, rounded to two decimals. Example: 50 × 3
      // with a 20 percent discount gives 120.
      return System.Convert.ToDouble(System.Convert.ToInt64((price * amount * ((100 - discount) / 100)) * 100)) / 100;
    }

		//Increase string array
    private string[] IncreaseStringArray(string[] oldArray, int increase)
    {
      int loop1;
      int loop2;
      string[] newArray;
      int sizeA;

      // Returns a new, longer array with the old items copied first and the new slots set to ""
      // rather than null. A negative increase makes the copy loop run past the new end and throw.
      sizeA = oldArray.Length;

      newArray = new string[sizeA + increase];
      for (loop2 = 0; loop2 < sizeA; loop2++)
      {
        newArray[loop2] = oldArray[loop2];
      }

      for (loop1 = oldArray.Length; loop1 < newArray.Length; loop1++)
      {
        newArray[loop1] = "";
      }

      return newArray;
    }

		//Increase Int32 array
    private Int32[] IncreaseInt32Array(Int32[] oldArray, int increase)
    {
      int loop1;
      int loop2;
      Int32[] newArray;
      int sizeA;

      // Same copy-and-grow pattern for Int32, with new slots set to 0.
      sizeA = oldArray.Length;

      newArray = new Int32[sizeA + increase];
      for (loop2 = 0; loop2 < sizeA; loop2++)
      {
        newArray[loop2] = oldArray[loop2];
      }

      for (loop1 = oldArray.Length; loop1 < newArray.Length; loop1++)
      {
        newArray[loop1] = 0;
      }

      return newArray;
    }

		//Increase Int16 array
    private Int16[] IncreaseInt16Array(Int16[] oldArray, int increase)
    {
      int loop1;
      int loop2;
      Int16[] newArray;
      int sizeA;

      // Same copy-and-grow pattern for Int16, with new slots set to 0.
      sizeA = oldArray.Length;

      newArray = new Int16[sizeA + increase];
      for (loop2 = 0; loop2 < sizeA; loop2++)
      {
        newArray[loop2] = oldArray[loop2];
      }

      for (loop1 = oldArray.Length; loop1 < newArray.Length; loop1++)
      {
        newArray[loop1] = 0;
      }

      return newArray;
    }

    //Increase Int64 array
    private long[] IncreaseInt64Array(long[] oldArray, int increase)
    {
      int loop1;
      int loop2;
      long[] newArray;
      int sizeA;

      // Same copy-and-grow pattern for Int64, with new slots set to 0.
      sizeA = oldArray.Length;

      newArray = new long[sizeA + increase];
      for (loop2 = 0; loop2 < sizeA; loop2++)
      {
        newArray[loop2] = oldArray[loop2];
      }

      for (loop1 = oldArray.Length; loop1 < newArray.Length; loop1++)
      {
        newArray[loop1] = 0;
      }

      return newArray;
    }
        

		//Increase boolean array
    private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
    {
      int loop1;
      int loop2;
      bool[] newArray;
      int sizeA;

      // Same copy-and-grow pattern for bool, with new slots set to false.
      sizeA = oldArray.Length;

      newArray = new bool[sizeA + increase];
      for (loop2 = 0; loop2 < sizeA; loop2++)
      {
        newArray[loop2] = oldArray[loop2];
      }

      for (loop1 = oldArray.Length; loop1 < newArray.Length; loop1++)
      {
        newArray[loop1] = false;
      }

      return newArray;
    }


		//Increase DateTime array
    private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
    {
      int loop1;
      int loop2;
      DateTime[] newArray;
      int sizeA;

      // Same copy-and-grow pattern, but each new slot gets DateTime.Now read at the moment it is
      // filled.
      sizeA = oldArray.Length;

      newArray = new DateTime[sizeA + increase];
      for (loop2 = 0; loop2 < sizeA; loop2++)
      {
        newArray[loop2] = oldArray[loop2];
      }

      for (loop1 = oldArray.Length; loop1 < newArray.Length; loop1++)
      {
        newArray[loop1] = DateTime.Now;
      }

      return newArray;
    }


    //Increase double array
    private double[] IncreaseDoubleArray(double[] oldArray, int increase)
    {
      int loop1;
      int loop2;
      double[] newArray;
      int sizeA;

      // Same copy-and-grow pattern for double, with new slots set to 0.0.
      sizeA = oldArray.Length;

      newArray = new double[sizeA + increase];
      for (loop2 = 0; loop2 < sizeA; loop2++)
      {
        newArray[loop2] = oldArray[loop2];
      }

      for (loop1 = oldArray.Length; loop1 < newArray.Length; loop1++)
      {
        newArray[loop1] = 0.0;
      }

      return newArray;
    }


    /// <summary>
    /// Finds the end of an agreement that renews every length months from agreementStart.
    /// </summary>
    private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
    {
      if (canceled == false)
      {
        // An agreement that is not canceled gets an end date 100 periods ahead.
        return agreementStart.AddMonths(length * 100);
      }
      else
      {
        DateTime dateNotCanceled;
        DateTime dateEnd;
        short loop;

        dateNotCanceled = agreementStart.AddMonths(length);
        // The cancellation takes effect cancelTime months after cancelDate.
        dateEnd = cancelDate.AddMonths(cancelTime);

        loop = 0;
        // The end moves forward one whole period at a time until it reaches the cancellation's
        // effective date. Each step is computed from agreementStart, so month-end days do not
        // drift. Example: length 12 and an effective date 23 months after start gives 12, then 24,
        // and month 24 is returned. The search stops after 999 passes.
        do
        {
          if (dateEnd > dateNotCanceled)
          {
            dateNotCanceled = agreementStart.AddMonths(length * (loop + 2));
          }
          loop++;
        } while (loop < 999);

        return dateNotCanceled;
      }
    }

    /// <summary>
    /// Shows a localized no-permission notice, using strStandard_Message as the dialog title.
    /// </summary>
    private void NoUserAccessMessage()
    {
			string text;

			if (selectedLanguage == "en")
      {
				text = "The user has no permission.";
			}
			else if (selectedLanguage == "no")
			{
				text = "Brukeren mangler tillatelse.";
			}
			else if (selectedLanguage == "de")
			{
				text = "Brugeren mangler tilladelse.";
			}
			else if (selectedLanguage == "fi")
			{
        text = "Käyttäjälle puuttuu lupa.";
			}
			else
			{
				text = "Användaren saknar behörighet.";
			}

      MessageBox.Show(text, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
    }

    private string GetStringFromInternetAddress(string address)
    {
      short loop;
      string incommingAddress;
      string[] strWords;
      string result;

      incommingAddress = address;

      
      // Text without a dot is returned unchanged.
      if(address.Contains(".") == false)
      {
        return address;
      }

      address = address.Replace(".", " ");

      // Everything from the first '@' onward is dropped, so only the local part of an e-mail
      // address is used.
      for (loop = 0; loop < address.Length; loop++)
      {
        if (address.Substring(loop, 1) == "@")
        {
          address = address.Substring(0, loop);
          break;
        }
      }

      if(address.Trim() == "")
      {
        return incommingAddress;
      }

      strWords = GetWords(address, " ");

      result = "";
      // Only the words from GetWords that are longer than 4 characters and contain no ':', '/' or
      // ',' are kept, joined by single spaces. If none survive, the original address is returned.
      for (loop = 0; loop < strWords.Length; loop++)
      {
        if (strWords[loop].Length > 4)
        {
          if(strWords[loop].Contains(":") == false && strWords[loop].Contains("/") == false && strWords[loop].Contains(",") == false)
          {
            if (result != "")
            {
              result += " ";
            }
            result += strWords[loop];
          }
        }
      }

      if(result == "")
      {
        return incommingAddress;
      }

      return result;
    }



    //Save error log entry
    private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
    {
      //Returns: True if the function managed to save to the file

      System.IO.FileStream fin = null;
      System.IO.BinaryWriter binwin;
      int attempts;


      attempts = 0;
      // Tries up to maxSaveAttempts times, pausing timeBetweenSaveLoad between tries and blocking
      // the calling thread. It returns true on the first success, and a zero attempt count means
      // nothing is written and false is returned.
      while (attempts < maxSaveAttempts)
      {
        try
        {
          // Each record appends three length-prefixed BinaryWriter strings to ErrorLog.bin in
          // binDirectory: the culture-formatted time, the internal text, then the exception text.
          // Readers must read them in that order.
          fin = new System.IO.FileStream(binDirectory + "ErrorLog.bin", System.IO.FileMode.Append);
          binwin = new System.IO.BinaryWriter(fin);
          binwin.Write(dateTime.ToString());
          binwin.Write(internalError);
          binwin.Write(exceptionError);
          fin.Close();
          return true;
        }
        catch
        {
          try
          {
            // fin may still be null or already closed here, and the empty catch absorbs that.
            fin.Close();
          }
          catch
          {
          }
          System.Threading.Thread.Sleep(timeBetweenSaveLoad);
        }
        attempts++;
      }

      try
      {
        fin.Close();
      }
      catch
      {
      }

      return false;
    }



    #endregion General

    #region Program functions

    public void ProcessStart()
    {
      // Show the wait cursor for a long operation, and pair this with ProcessStop to restore the
      // normal one.
      this.Cursor = Cursors.WaitCursor;
    }

    public void ProcessStop()
    {
      this.Cursor = Cursors.Default;
    }

		//Get roundOff value
		private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
		{
			const bool booTrue = true;
			double result;
			string strDecimalSepartor;
			string strRawInput;

			strDecimalSepartor = "";
			// The culture's decimal separator is found by formatting 1.2. If the text shows both
			// characters, the period check runs second and wins.
			strRawInput = System.Convert.ToString(1.2);

			if (strRawInput.Contains(",") == booTrue)
			{
				strDecimalSepartor = ",";
			}
			if (strRawInput.Contains(".") == booTrue)
			{
				strDecimalSepartor = ".";
			}
			// Each amount passes through ConvertToPrice and is re-parsed with the culture
			// separator. Only the incl-VAT price gets true as the third argument.
			dblVat = System.Convert.ToDouble(ConvertToPrice(currency, System.Convert.ToString(dblVat), false, false).Replace(",", strDecimalSepartor).Replace(".", strDecimalSepartor));
			dblPriceExcl = System.Convert.ToDouble(ConvertToPrice(currency, System.Convert.ToString(dblPriceExcl), false, false).Replace(",", strDecimalSepartor).Replace(".", strDecimalSepartor));
			// The round-off value is whatever remains of the incl price after subtracting the VAT
			// and the excl price.
			result = System.Convert.ToDouble(ConvertToPrice(currency, System.Convert.ToString(dblPriceIncl), true, false).Replace(",", strDecimalSepartor).Replace(".", strDecimalSepartor)) - dblVat - dblPriceExcl;

			// A non-zero result is pushed 0.00001 further from zero, and an exact zero is returned
			// unchanged.
			if (result > 0)
			{
				result = result + 0.00001;
			}
			else if (result < 0)
			{
				result = result - 0.00001;
			}

			return result;
		}
        

    #region Check functions

		//Check if string contains valid internet characters
		private bool CheckValidInternetCharacters(string @string, bool email)
		{
			bool booTrue = true;
			
			// Allowed characters are '.', letters, digits, and ! # $ % & ' * + - / = ? ^ _ ` { | }
			// ~. Characters such as space, '"', '(', ',', ':' or '[' make the check fail, while an
			// empty string passes.
			byte[] asciiBytes = System.Text.Encoding.ASCII.GetBytes(@string);

			//Get space and complex characters of the ASCII table out
			for (int loop = 0; loop < asciiBytes.Length; loop++)
			{
				byte number;

				number = asciiBytes[loop];
				if (!(number == 46))	//[.]
				{
					if (!(number > 64 && number < 91))  //[A-Z]
					{
						if (!(number > 96 && number < 123))   //[a-z]
						{
							if (!(number > 47 && number < 58))  //[0123456789]
							{
								if (!(number == 33))	//[!]
								{
									if (!(number > 34 && number < 40)) //[# $ % & ']
									{
										if (!(number == 42 || number == 43 || number == 45 || number == 47 || number == 61 || number == 63)) //[* + - / = ?]
										{
											// '@' passes only when email is true.
											if (number == 64) //[@]
											{
												if (email != booTrue)
												{
													//Invalid character
													return false;
												}
											}
											else if (!(number > 93 && number < 97)) //[^ _ `]
											{
												if (!(number > 122 && number < 127)) //[{ | } ~]
												{
													if (!(number == 140 || number == 142 || number == 156 || number == 158 || number == 159 || number >= 192))
													{
														//Invalid character
														return false;
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
			return true;
		}

		//Check if string contains valid internet characters
		private bool CheckValidInternetCharacters(string @string)
		{
			// Without a flag, '@' is accepted, as for an e-mail address.
			return CheckValidInternetCharacters(@string, true);
		}

		#endregion Check functions

		//Set numericUpDown increment
		private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
    {
			const Int32 I_10 = 10;
			const Int32 I_20 = 20;
			const Int32 I_100 = 100;
			const Int32 I_200 = 200;
			const Int32 I_1000 = 1000;
			const Int32 I_2000 = 2000;
			const Int32 I_10000 = 10000;
			const Int32 I_20000 = 20000;
			const Int32 I_200000 = 200000;


			// The step size grows with the current value. Example: 150 gives a step of 10 and 5000
			// gives 1000. At 200000 and above, the existing Increment is left as it is.
			if (numericUpDown.Value < I_20)
      {
        numericUpDown.Increment = 1;
      }
      else if (numericUpDown.Value < I_200)
      {
        numericUpDown.Increment = I_10;
      }
      else if (numericUpDown.Value < I_2000)
      {
        numericUpDown.Increment = I_100;
      }
      else if (numericUpDown.Value < I_20000)
      {
        numericUpDown.Increment = I_1000;
      }
      else if (numericUpDown.Value < I_200000)
      {
        numericUpDown.Increment = I_10000;
      }
    }

    //Validate label change
    private void ValidateLabelChange(Label label)
    {
      // Marks the label as changed by recoloring its text with colorChangedText.
      label.ForeColor = colorChangedText;
    }

		//Validate dateTimePicker change
		private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
		{
			// Only the calendar colors change, which marks the picker as edited.
			dateTimePicker.CalendarTitleForeColor = colorChangedText;
			dateTimePicker.CalendarForeColor = colorChangedText;
		}

		//Remove initial zeros from strings
		private string RemoveInitialZeros(string @string)
    {
      int loop2;
      int length;

      // The text is trimmed, then leading zeros are removed one at a time. Example: " 00420" gives
      // "420", and "000" gives "".
      @string = @string.Trim();

      length = @string.Length;
      for (loop2 = 0; loop2 < length; loop2++)
      {
        if (@string.Length > 0)
        {
          if (@string.Substring(0, 1) == "0")
          {
            @string = @string.Substring(1, @string.Length - 1);
          }
          else
          {
            break;
          }
        }
      }
      return @string;
    }

#endregion Program functions

  }
}
