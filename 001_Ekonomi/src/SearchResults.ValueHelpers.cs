/*
 * Helper routines for the SearchResults form: keeping a form on the desktop and scaling its
 * minimum size, pulling numbers out of free text, mod-11 check digits, price and VAT arithmetic,
 * growing arrays, agreement end dates, OS and IP description strings, and appending to a binary
 * error log. Most methods stand alone, and the shorter overloads forward to a fuller form with
 * default arguments. They share form fields declared elsewhere in the partial class, such as
 * selectedLanguage, autoScaleRatioX/Y, binDirectory, maxSaveAttempts, timeBetweenSaveLoad,
 * colorChangedText and strStandard_Message. Several call helpers of the same class, namely
 * OnlyKeepNumbersInString, GetWords, CountWords, ConvertToPrice and GetMessageTitle.
 * GetInformationIpAddress reports its own failure through SaveErrorLogEntry.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class SearchResults : System.Windows.Forms.Form
	{
		#region   Description of methods

		/// <summary>
		/// Screen widths are summed across all monitors while height comes from the primary monitor
		/// alone. After an optional restore to (3,3), the method clamps the right and bottom edges,
		/// then the left and top edges, then the size, and finally grows MinimumSize when the
		/// autoScaleRatio fields exceed 1.
		/// </summary>
		private void CheckFormValues(Form form, double ratioX, double ratioY)
		{
			bool boolPrimaryMonitor = true;
			string strMessage;
			int intWorkingAreaWidth = 0;
			int intScreenCounter;
			// 700 stays as the height only when no screen reports Primary.
			int intWorkingAreaHeight = 700;
			Screen[] screens = Screen.AllScreens;
			intScreenCounter=0;
			while (intScreenCounter < screens.Length)
			{
				Screen screen = screens[intScreenCounter];
				if (screen.Primary == boolPrimaryMonitor)
				{
					intWorkingAreaHeight = screen.WorkingArea.Height;
				}
				intWorkingAreaWidth = screen.WorkingArea.Width + intWorkingAreaWidth;
				intScreenCounter = intScreenCounter + 1;
			}
			// A form whose top-left corner is at least 3 px inside the summed width and primary
			// height passes. Otherwise the user is asked in the selectedLanguage text, and any
			// code other than the four checked falls back to the last message.
			if (intWorkingAreaWidth < (form.Location.X + 3) || intWorkingAreaHeight < (form.Location.Y + 3))
			{
				if (selectedLanguage == "en") strMessage = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
				else if (selectedLanguage == "no") strMessage = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
				else if (selectedLanguage == "de") strMessage = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
				else if (selectedLanguage == "fi") strMessage = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
				else strMessage = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
				DialogResult result = MessageBox.Show(this, strMessage, GetMessageTitle(strMessage), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (result == DialogResult.No)
				{
					// Answering No leaves the form exactly as it is, and none of the edge, size or
					// scaling steps below run.
					return;
				}
				form.Location = new Point(3, 3);
			}
			// Example: with a summed width of 1920 and a form 800 wide at X 1500, 1920-800 = 1120,
			// so X becomes 1120. A form wider than the area gives a negative border, which is
			// raised to 3.
			if (form.Width + form.Location.X > intWorkingAreaWidth)
			{
				int intLeftBorder = intWorkingAreaWidth - form.Width;
				if (intLeftBorder >= 3) intLeftBorder = intLeftBorder;
				else intLeftBorder = 3;
				form.Location = new Point(intLeftBorder, form.Location.Y);
			}
			if (form.Height + form.Location.Y > intWorkingAreaHeight)
			{
				int intTopBorder = intWorkingAreaHeight - form.Height;
				if (intTopBorder >= 3) intTopBorder = intTopBorder;
				else intTopBorder = 3;
				form.Location = new Point(form.Location.X, intTopBorder);
			}
			// VirtualScreen spans all monitors, so these two checks catch only a form lying left
			// of or above every screen. Such a form is moved to 3.
			if (form.Location.X < SystemInformation.VirtualScreen.Left)
			{
				form.Location = new Point(3, form.Location.Y);
			}
			if (form.Location.Y < SystemInformation.VirtualScreen.Top)
			{
				form.Location = new Point(form.Location.X, 3);
			}
			// Shrinking leaves a 3-pixel margin on each side, hence minus 6, but never goes below
			// MinimumSize. A form with a large minimum can therefore still exceed the area.
			if (form.Width > intWorkingAreaWidth)
			{
				int intNewWidth = intWorkingAreaWidth - 6;
				if (intNewWidth < form.MinimumSize.Width) intNewWidth = form.MinimumSize.Width;
				form.Size = new Size(new Point(intNewWidth, form.Height));
			}
			if (form.Height > intWorkingAreaHeight)
			{
				int intNewHeight = intWorkingAreaHeight - 6;
				if (intNewHeight < form.MinimumSize.Height) intNewHeight = form.MinimumSize.Height;
				form.Size = new Size(new Point(form.Width, intNewHeight));
			}
			// Scaling reads the current MinimumSize, so every call multiplies it again on top of
			// the previous result. A form whose minimum equals its maximum in both directions is
			// left alone.
			if (autoScaleRatioX > 1.0 || autoScaleRatioY > 1.0)
			{
				if (form.MinimumSize.Width == form.MaximumSize.Width && form.MinimumSize.Height == form.MaximumSize.Height)
				{
					return;
				}
				// Only the part of the ratio above 1 is weighted. autoScaleRatioX 1.5 with ratioX
				// 0.25 gives 0.5*0.25+1 = 1.125, so a minimum width of 400 becomes 450.
				double dblCalculatedRatioX = (autoScaleRatioX - 1.0) * (double)ratioX + 1.0;
				double dblCalculatedRatioY = (autoScaleRatioY - 1.0) * (double)ratioY + 1.0;
				int intWidth = form.MinimumSize.Width;
				int intHeight = form.MinimumSize.Height;
				if (form.MinimumSize.Width != form.MaximumSize.Width)
				{
					intWidth = Convert.ToInt32((double)form.MinimumSize.Width * dblCalculatedRatioX);
					if (intWidth > form.MaximumSize.Width)
					{
						// A MaximumSize of 0 means no maximum in Windows Forms, so the cap applies
						// only when it is positive.
						if (form.MaximumSize.Width > 0)
						{
							intWidth = form.MaximumSize.Width;
						}
					}
				}
				if (form.MinimumSize.Height != form.MaximumSize.Height)
				{
					intHeight = Convert.ToInt32((double)form.MinimumSize.Height * dblCalculatedRatioY);
					if (intHeight > form.MaximumSize.Height)
					{
						if (form.MaximumSize.Height > 0)
						{
							intHeight = form.MaximumSize.Height;
						}
					}
				}
				form.MinimumSize= new Size(intWidth, intHeight);
			}
		}
		/// <summary>
		/// Weights the scaling step 0.25 horizontally and 0.5 vertically.
		/// </summary>
		private void CheckFormValues(Form form)
		{
			CheckFormValues(form, 0.25, 0.5);
		}
		/// <summary>
		/// Gets the correct checksum character depending on the contents of a string.
		/// </summary>
		private string GetMod11(string number, string multipliers, string charX)
		{
			// Digits are read from the right, so arrInt32[0] holds the last digit. Without
			// multipliers the weights cycle 2,3,4,5,6,7,2,… starting from that digit. With
			// multipliers, the i-th multiplier character weights the i-th digit from the right.
			multipliers = OnlyKeepNumbersInString(multipliers);
			number = OnlyKeepNumbersInString(number);
			// If nothing is left after filtering, an empty string is returned instead of a check
			// digit.
			if (String.IsNullOrEmpty(number))
			{
				return "";
			}
			if (multipliers.Length > 0)
			{
				// The multiplier string is doubled until it is at least as long as the number, so
				// Substring below never runs past its end.
				for (int intCounter = 0; multipliers.Length < number.Length; intCounter++)
				{
					multipliers = multipliers + multipliers;
				}
			}
			int[] arrInt32 = new int[number.Length];
			int intCounter2 = 0;
			while (intCounter2 < arrInt32.Length)
			{
				arrInt32[intCounter2] = 0;
				intCounter2++;
			}
			short intCounter3 = 0;
			while (intCounter3 < number.Length)
			{
				arrInt32[intCounter3] = (Convert.ToInt32(number.Substring(number.Length - (int)intCounter3 - 1, 1)));
				intCounter3 = (short)(intCounter3 + 1);
			}
			short intMultiplier = 2;
			int intSum = 0;
			
			// Example with number "123" and no multipliers: the digits from the right, 3,2,1,
			// times the weights 2,3,4 give 6+6+4 = 16.
			if (multipliers == "")
			{
				short intCounter4 = 0;
				while (intCounter4 < arrInt32.Length)
				{
					intSum = arrInt32[intCounter4] * intMultiplier + intSum;
					intMultiplier = (short)(intMultiplier + 1);
					if (intMultiplier <= 7) intMultiplier = (short)(intMultiplier);
					else intMultiplier = 2;

					intCounter4 = (short)(intCounter4 + 1);
				}
			}
			else
			{
				short intCounter5 = 0;
				while (intCounter5 < arrInt32.Length)
				{
					// Each multiplier character is read as one digit, so a weight of 10 or more
					// cannot be given.
					intSum = (Convert.ToInt32(multipliers.Substring((int)intCounter5, 1)) * arrInt32[intCounter5]) + intSum;
					
					intCounter5 = (short)(intCounter5 + 1);
				}
			}
			// intSum / 11 is integer division, so dblFraction is the remainder divided by 11. For
			// a sum of 16 that is 5/11.
			double dblMod = (double)intSum / 11.0;
			double dblFraction = dblMod - Convert.ToDouble(intSum / 11);
			// A remainder of 0 gives the check digit "0".
			if (dblFraction < 0.001 && dblFraction > -0.001) return "0";
			// The result is 11 minus the remainder, so remainder 5 gives 6 and "123" yields "6".
			// Remainder 1 gives 10, which is returned as charX ("X" in both shorter overloads).
			dblFraction = (11.0 - (dblFraction * 11.0));
			if (Convert.ToInt16(dblFraction) == 10) return charX;
			return (Convert.ToInt16(dblFraction)).ToString();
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
		/// <summary>
		/// Keeps digits and an optional leading minus, then clamps to [min, max] when a range is
		/// given. Clamping happens only if max &gt; 0 or min &lt; 0. With both at 0 the filtered
		/// text is returned as is, possibly empty.
		/// </summary>
		private string GetIntFromString(string @string, bool allowNegative, long max, long min)
		{
			bool boolAllowNegative = true;
			string strCharater;
			long intMaxValue;
			short intCounter;
			string strInt32;
			bool boolAcceptMinus;
			// A minus sign is accepted only as the first character after trimming, and only when
			// allowNegative is set or min is negative.
			if (min < 0 || allowNegative) boolAcceptMinus = true;
			else boolAcceptMinus = false;
			//Trim
			@string = @string.Trim();
			//Load only integers
			strInt32 = "";
			intCounter = 0;
			while (intCounter < @string.Length)
			{
				strCharater = @string.Substring((int)intCounter, 1);
				// A minus counts only at index 0 of the trimmed text, so a minus anywhere else is
				// dropped and "5-3" becomes "53".
				if (strCharater == "0" || strCharater == "1" || strCharater == "2" || strCharater == "3" || strCharater == "4" || strCharater == "5" || strCharater == "6" || strCharater == "7" || strCharater == "8" || strCharater == "9" || (strCharater == "-" && boolAcceptMinus == boolAllowNegative && intCounter == 0))
				{
					strInt32 = strInt32 + strCharater;
				}
				intCounter = (short)(intCounter + 1);
			}
			//Convert Max
			if (max > 0 || min < 0)
			{
				// Text that does not parse, such as an empty string, a lone minus or a value
				// beyond Int64, leaves 0, which is then clamped. Example: "abc12x5" with max 100
				// and min 0 becomes "125" and then "100".
				intMaxValue = 0;
				try
				{
					intMaxValue = Convert.ToInt64(strInt32);
				}
				catch (Exception)
				{
				}
				if (intMaxValue > max) intMaxValue = max;
				else if (intMaxValue < min) intMaxValue = min;
				strInt32 = intMaxValue.ToString();
			}
			return strInt32;
		}
		/// <summary>
		/// With allowNegative the range is symmetric, -max to max; otherwise it is 0 to max. A max
		/// of 0 with allowNegative therefore gives min 0 and no clamping at all.
		/// </summary>
		private string GetIntFromString(string @string, bool allowNegative, long max)
		{
			bool boolAllowNegative = true;
			if (allowNegative == boolAllowNegative)
			{
				return GetIntFromString(@string, true, max, -max);
			}
			else
			{
				return GetIntFromString(@string, allowNegative, max, 0);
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
		/// Keeps digits, a leading minus when allowNegative is true, and only the first '.' or ','.
		/// Later separators are dropped, so "1.234,5" becomes "1.2345".
		/// </summary>
		private string GetDoubleFromString(string @string, bool allowNegative, double max)
		{
			bool boolAllowNegative = true;
			//Trim
			@string = @string.Trim();
			string strCharacter;
			string strDouble = "";
			double dblMaxValue;
			short intCounter;
			double dblMinValue;
			string strDecimalPoints;
			bool boolComma = false;
			intCounter = 0;
			while (intCounter < @string.Length)
			{
				strCharacter = @string.Substring((int)intCounter, 1);
				if (strCharacter == "0" || strCharacter == "1" || strCharacter == "2" || strCharacter == "3" || strCharacter == "4" || strCharacter == "5" || strCharacter == "6" || strCharacter == "7" || strCharacter == "8" || strCharacter == "9" || (strCharacter == "-" && allowNegative == boolAllowNegative && intCounter == 0) || ((strCharacter == "," || strCharacter == ".") && boolComma == false))
				{
					strDouble = strDouble + strCharacter;
					if (strCharacter == "," || strCharacter == ".")
					{
						boolComma = true;
					}
				}
				intCounter = (short)(intCounter + 1);
			}
			//Convert Max
			if (max != 0.0)
			{
				double dblDouble=12.34;
				strDecimalPoints = Convert.ToString(dblDouble);
				if (strDecimalPoints.Contains(",") == true)
				{
					strDouble = strDouble.Replace(Convert.ToString("."), ",");
				}
				else if (strDecimalPoints.Contains(".") == true)
				{
					strDouble = strDouble.Replace(Convert.ToString(","), ".");
				}
				dblMaxValue = 0.0;
				try
				{
					// Unparseable text, such as an empty string or a lone separator, leaves 0.0.
					dblMaxValue = Convert.ToDouble(strDouble);
				}
				catch (Exception)
				{
				}
				// The value is limited to max, then to -max or 0 depending on allowNegative, and
				// written back in current-culture format. For example, "150.5" with max 100
				// becomes "100".
				if (dblMaxValue > max) dblMaxValue = max;
				if (allowNegative == boolAllowNegative)
				{
					dblMinValue = -(max);
					if (dblMaxValue < dblMinValue) dblMaxValue = dblMinValue;
				}
				else if (allowNegative == false)
				{
					if (dblMaxValue < 0) dblMaxValue = 0;
				}

				double dblValue = dblMaxValue;
				strDouble = dblValue.ToString();
			}
			return strDouble;
		}
		/// <summary>
		/// Short strings, under 12 characters, must parse as Int64 and be above 0, so "0", "-5", ""
		/// and "1.5" give false.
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
				catch (Exception)
				{
					return false;
				}
			}
			else
			{
				short intCounter;
				bool boolCorrectString;
				string strNumbers;
				short intMaxLoops;
				// Longer strings are checked in 10-character chunks, length/10+1 of them, after
				// zero padding so that the last chunk always has 10 characters. A 15-character
				// string gives two chunks: characters 0-9, and characters 10-14 followed by five
				// zeros. This branch tests only that each chunk parses, not that the value is
				// positive.
				intMaxLoops = (short)(@string.Length / 10 + 1);
				@string = @string + "000000000000000000000";
				for (intCounter = 0; intCounter < intMaxLoops; intCounter++)
				{
					strNumbers = @string.Substring(intCounter * 10, 10);
					try
					{
						Convert.ToInt64(strNumbers);
					}
					catch (Exception)
					{
						boolCorrectString = false;
						return boolCorrectString;
					}
				}
			}
			return true;
		}
		private void RemoveSelectedItems(ListView listView)
		{
			// Removes the selected items from ListView.
			//
			// Parameter [1] type:    System.Windows.Forms.ListView       Specifies the function for use with that instance
			bool boolTrue = true;
			int intCounter;
			// Iterating backward keeps the indexes still to be visited valid after RemoveAt.
			// intMin ends as the lowest removed index, or Count-1 if nothing was selected.
			int intMin = listView.Items.Count - 1;
			for (
				intCounter = listView.Items.Count - 1;
				intCounter > -1;
				intCounter = intCounter - 1
			)
			{
				if (listView.Items[intCounter].Selected == boolTrue)
				{
					if (intCounter >= intMin)
					{
						intMin = intMin;
					}
					else
					{
						intMin = intCounter;
					}
					listView.Items.RemoveAt(intCounter);
				}
			}
			//Mark the next item in the list
			if (listView.Items.Count >= 1)
			{
				// After removal, the item now at intMin is the one that followed the first removed
				// item; if that index is past the end, the last item is selected instead. Example:
				// five items with 1 and 3 selected leave three, and former item 2, now at index 1,
				// gets selected. With nothing selected, the last item gets selected.
				if ((listView.Items.Count - 1) < intMin)
				{
					listView.Items[listView.Items.Count - 1].Selected = true;
				}
				else
				{
					listView.Items[intMin].Selected = true;
				}
				listView.Select();
			}
		}
		private string GetInformationOsVersion()
		{
			string strPlatform;
			int intRevision;
			short intBuild;
			string[] arrInt16;
			short intMajor;
			short intMinor;
			PlatformID platformId;
			//Get OperatingSystem
			OperatingSystem operatingSystem = System.Environment.OSVersion;
			platformId = operatingSystem.Platform;
			// Any platform other than the three Windows values checked is labelled "WinCE".
			if (platformId == PlatformID.Win32NT)
			{
				strPlatform = "Win32NT";
			}
			else if (platformId == PlatformID.Win32S)
			{
				strPlatform = "Win32S";
			}
			else if (platformId == PlatformID.Win32Windows)
			{
				strPlatform = "Win32Windows";
			}
			else
			{
				strPlatform = "WinCE";
			}
			Version version2 = operatingSystem.Version;
			if (version2 != null)
			{
				// The revision comes from the OS version and is kept as int.
				intRevision = version2.Revision;

				intMajor = (short)version2.Major;
				intMinor = (short)version2.Minor;
				intBuild = (short)version2.Build;
				// The text is built as "Platform Major.Minor.Revision.Build", with revision placed
				// before build. Major, minor and build are cast to short.
				arrInt16 = new string[9];
				arrInt16[0] = strPlatform;
				arrInt16[1] = " ";
				short num = intMajor;
				arrInt16[2] = num.ToString();
				arrInt16[3] = ".";
				short num2 = intMinor;
				arrInt16[4] = num2.ToString();
				arrInt16[5] = ".";
				int num3 = intRevision;
				arrInt16[6] = num3.ToString();
				arrInt16[7] = ".";
				short num4 = intBuild;
				arrInt16[8] = num4.ToString();
				strPlatform = string.Concat(arrInt16);
				// A name is appended only for the exact major/minor combinations below, some also
				// tied to a build number. Any other version gets no suffix.
				if (intMajor == 4)
				{
					if (intMinor == 1)
					{
						strPlatform = strPlatform + " (WinNT)";
					}
					else if (intMinor == 10)
					{
						strPlatform = strPlatform + " (Windows 98)";
					}
					else if (intMinor == 90)
					{
						strPlatform = strPlatform + " (Windows Me)";
					}
				}
				else if (intMajor == 5)
				{
					if (intMinor == 0)
					{
						strPlatform = strPlatform + " (Windows 2000)";
					}
					else if (intMinor == 1)
					{
						if (intBuild == 2600)
						{
							strPlatform = strPlatform + " (Windows XP)";
						}
					}
					else if (intMinor == 2)
					{
						if (intBuild == 3790)
						{
							strPlatform = strPlatform + " (Windows XP 64-bit)";
						}
					}
				}
				else if (intMajor == 6)
				{
					if (intMinor == 0)
					{
						if (intBuild == 6000)
						{
							strPlatform = strPlatform + " (Vista / Win2008Server)";
						}
					}
					else if (intMinor == 1)
					{
						if (intBuild >= 7600)
						{
							strPlatform = strPlatform + " (Windows 7 / Win2008Server R2)";
						}
					}
					else if (intMinor == 2)
					{
						strPlatform = strPlatform + " (Windows 8 / Win2012Server)";
					}
					else if (intMinor == 3)
					{
						strPlatform = strPlatform + " (Windows 8.1 / Win2012Server R2)";
					}
				}
				else if (intMajor == 10)
				{
					strPlatform = strPlatform + " (Windows 10)";
				}
			}
			return strPlatform;
		}
		private string GetInformationIpAddress()
		{
			string strHostName = "";

			try
			{
				// A failure to get the host name is logged through SaveErrorLogEntry and yields
				// "".
				strHostName = System.Net.Dns.GetHostName();
			}
			catch (Exception exception)
			{
				DateTime now = System.DateTime.Now;
				SaveErrorLogEntry(now, "Exception on System::Net::Dns::GetHostName()", exception.Message);
				return "";
			}

			// An exception from GetHostEntry is not caught here and reaches the caller.
			System.Net.IPHostEntry ipHostEntry = System.Net.Dns.GetHostEntry(strHostName);
			for (short intCounter = 0; intCounter < ipHostEntry.AddressList.Length; intCounter = (short)(intCounter+1))
			{
				string strAddress = ipHostEntry.AddressList[intCounter].ToString();
				if (strAddress == "127.0.0.1") return "";
				string strAddressReplaced = strAddress.Replace(".", " ");
				// An address qualifies when CountWords finds four dot-separated parts and each
				// part has under 4 characters and parses as Int16 below 1000. The first qualifying
				// address is returned, otherwise "".
				if (CountWords(strAddressReplaced) == 4)
				{
					string[] strWord = new string[4];
					strWord = GetWords(strAddressReplaced);
					if (strWord[0].Length < 4 && strWord[1].Length < 4 && strWord[2].Length < 4 && strWord[3].Length < 4)
					{
						try
						{
							if (Convert.ToInt16(strWord[0]) < 1000 && Convert.ToInt16(strWord[1]) < 1000 && Convert.ToInt16(strWord[2]) < 1000 && Convert.ToInt16(strWord[3]) < 1000)
							{
								return strAddress;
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

		private string ProperSqlString(string text, int maxLength)
		{
			// Converts the string to a proper string value that can be stored
			// in an SQL database.
			//
			// Return type:    System.String       Contains the converted text
			//
			// Parameter [1] Name:    text      Type:    System.String            Contains the text to be converted
			// Parameter [2] Name:    maxLength Type:    System.Int32           Contains the maximum length of the converted text (default is 999999999)
			if (text == null) return "";
			// Straight apostrophes become acute accents and curly braces become parentheses, then
			// the text is cut to maxLength characters. Text already within maxLength is returned
			// at full length.
			text = text.Replace("'", "´");
			text = text.Replace("'", "´");
			text = text.Replace("{", "(");
			text = text.Replace("}", ")");
			if (text.Length > maxLength) text = text.Substring(0, maxLength);
			return text;
		}
		private string ProperSqlString(string text)
		{
			// Converts the string to a proper string value that can be stored
			// in an SQL database.
			//
			// Return type:    System.String       Contains the converted text
			//
			// Parameter [1] Name:    text      Type:    System.String            Contains the text to be converted
			return ProperSqlString(text, 999999999);
		}
		private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
		{
			double dblReturnValue;
			// discount is a percentage turned into a factor, so 10 gives 0.9. With
			// billIntervallDays under 1, the price is split into twelfths and multiplied by
			// billIntervall. Otherwise it is taken per day over a 366-day year.
			discount = (100.0 - discount) / 100.0;
			if (billIntervallDays < 1.0)
			{
				dblReturnValue = (amount * billIntervall * price * discount) / 12.0;
			}
			else
			{
				dblReturnValue = (amount * billIntervallDays * price * discount) / 366.0;
			}
			// Rounded to cents through Convert.ToInt64, which rounds halves to even. Example:
			// price 1200, amount 1, discount 10 and days 30 give 32400/366 = 88.5245…, stored as
			// 88.52. With days 0 and billIntervall 3 the result is 270.
			return (Convert.ToDouble(Convert.ToInt64(dblReturnValue * 100.0))) / 100.0;
		}
		private double CalculatePriceInclVat(double price, double vat)
		{
			// Example: price 100 with vat 25 gives 125, and CalculatePriceExclVat turns 125 back
			// into 100. Neither result is rounded.
			return ((vat + 100.0) * price) / 100.0;
		}
		private double CalculatePriceExclVat(double priceIncl, double vat)
		{
			return (100.0 / (vat + 100.0)) * priceIncl;
		}
		private double CalculateVat(double price, double vat)
		{
			// The VAT amount is rounded to cents: 19.99 at 25 percent is 4.9975, and 499.75 rounds
			// to 500, so the result is 5.00.
			return (Convert.ToDouble(Convert.ToInt64((price * vat / 100.0) * 100.0))) / 100.0;
		}
		private double CalculateServicePrice(double price, double amount, double discount)
		{
			// Example: 19.99 times 3 with a 10 percent discount is 53.973, stored as 53.97.
			return (Convert.ToDouble(Convert.ToInt64((price * amount * ((100.0 - discount) / 100.0)) * 100.0))) / 100.0;
		}
		private string[] IncreaseStringArray(string[] oldArray, int increase)
		{
			// Calculates a new array with a predefined size
			//
			// Parameter [1] type:    System.String[]       Specifies the array to be increased
			// Parameter [2] type:    System.Int32          Specifies how many more fields the new array should have
			int intOldArrayLength = oldArray.Length;
			// The new array is oldArray.Length + increase long. increase must not be negative, or
			// the copy loop indexes past the shorter new array and throws. New slots are filled
			// with "".
			int intArrayLength = intOldArrayLength + increase;
			string[] newArray = new string[intArrayLength];
			int intCounter;
			for (intCounter = 0; intCounter < intOldArrayLength; intCounter = intCounter + 1)
			{
				newArray[intCounter] = oldArray[intCounter];
			}
			for (intCounter = oldArray.Length; intCounter < newArray.Length; intCounter = intCounter + 1)
			{
				newArray[intCounter] = "";
			}
			return (string[])newArray;
		}
		private int[] IncreaseInt32Array(int[] oldArray, int increase)
		{
			// Calculates a new array with a predefined size
			//
			// Parameter [1] type:    System.Int32[]       Specifies the array to be increased
			// Parameter [2] type:    System.Int32         Specifies how many more fields the new array should have
			int intOldArrayLength = oldArray.Length;
			// New slots hold 0; a negative increase fails as in the string version.
			int intArrayLength = intOldArrayLength + increase;
			int[] newArray = new int[intArrayLength];
			int intCounter;
			for (intCounter = 0; intCounter < intOldArrayLength; intCounter = intCounter + 1)
			{
				newArray[intCounter] = oldArray[intCounter];
			}
			for (intCounter = oldArray.Length; intCounter < newArray.Length; intCounter = intCounter + 1)
			{
				newArray[intCounter] = 0;
			}
			return (int[])newArray;
		}
		private short[] IncreaseInt16Array(short[] oldArray, int increase)
		{
			// Calculates a new array with a predefined size
			//
			// Parameter [1] type:    System.Int16[]       Specifies the array to be increased
			// Parameter [2] type:    System.Int32          Specifies how many more fields the new array should have
			int intOldArrayLength = oldArray.Length;
			// New slots hold 0; a negative increase fails as in the string version.
			int intArrayLength = intOldArrayLength + increase;
			short[] newArray = new short[intArrayLength];
			int intCounter;
			for (intCounter = 0; intCounter < intOldArrayLength; intCounter = intCounter + 1)
			{
				newArray[intCounter] = oldArray[intCounter];
			}
			for (intCounter = oldArray.Length; intCounter < newArray.Length; intCounter = intCounter + 1)
			{
				newArray[intCounter] = 0;
			}
			return (short[])newArray;
		}
		private long[] IncreaseInt64Array(long[] oldArray, int increase)
		{
			// Calculates a new array with a predefined size
			//
			// Parameter [1] type:    System.Int64[]       Specifies the array to be increased
			// Parameter [2] type:    System.Int32         Specifies how many more fields the new array should have
			int intOldArrayLength = oldArray.Length;
			// New slots hold 0; a negative increase fails as in the string version.
			int intArrayLength = intOldArrayLength + increase;
			long[] newArray = new long[intArrayLength];
			int intCounter;
			for (intCounter = 0; intCounter < intOldArrayLength; intCounter = intCounter + 1)
			{
				newArray[intCounter] = oldArray[intCounter];
			}
			for (intCounter = oldArray.Length; intCounter < newArray.Length; intCounter = intCounter + 1)
			{
				newArray[intCounter] = 0;
			}
			return (long[])newArray;
		}
		private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
		{
			// Calculates a new array with a predefined size
			//
			// Parameter [1] type:    System.Boolean[]       Specifies the array to be increased
			// Parameter [2] type:    System.Int32           Specifies how many more fields the new array should have
			int intOldArrayLength = oldArray.Length;
			// New slots hold false; a negative increase fails as in the string version.
			int intArrayLength = intOldArrayLength + increase;
			bool[] newArray = new bool[intArrayLength];
			int intCounter;
			for (intCounter = 0; intCounter < intOldArrayLength; intCounter = intCounter + 1)
			{
				newArray[intCounter] = oldArray[intCounter];
			}
			for (intCounter = oldArray.Length; intCounter < newArray.Length; intCounter = intCounter + 1)
			{
				newArray[intCounter] = false;
			}
			return (bool[])newArray;
		}
		private System.DateTime[] IncreaseDateArray(System.DateTime[] oldArray, int increase)
		{
			// Calculates a new array with a predefined size
			//
			// Parameter [1] type:    DateTime[]            Specifies the array to be increased
			// Parameter [2] type:    System.Int32          Specifies how many more fields the new array should have
			int intOldArrayLength = oldArray.Length;
			// A negative increase fails as in the string version.
			int intArrayLength = intOldArrayLength + increase;
			DateTime[] newArray = new DateTime[intArrayLength];
			int intCounter;
			for (intCounter = 0; intCounter < intOldArrayLength; intCounter = intCounter + 1)
			{
				newArray[intCounter] = oldArray[intCounter];
			}
			for (intCounter = oldArray.Length; intCounter < newArray.Length; intCounter = intCounter + 1)
			{
				// New date slots get the current time, not DateTime's default value.
				newArray[intCounter] = System.DateTime.Now;
			}
			return (System.DateTime[])newArray;
		}
		private double[] IncreaseDoubleArray(double[] oldArray, int increase)
		{
			// Calculates a new array with a predefined size
			//
			// Parameter [1] type:    System.Double[]       Specifies the array to be increased
			// Parameter [2] type:    System.Int32          Specifies how many more fields the new array should have
			int intOldArrayLength = oldArray.Length;
			// New slots hold 0; a negative increase fails as in the string version.
			int intArrayLength = intOldArrayLength + increase;
			double[] newArray = new double[intArrayLength];
			int intCounter;
			for (intCounter = 0; intCounter < intOldArrayLength; intCounter = intCounter + 1)
			{
				newArray[intCounter] = oldArray[intCounter];
			}
			for (intCounter = oldArray.Length; intCounter < newArray.Length; intCounter = intCounter + 1)
			{
				newArray[intCounter] = 0;
			}
			return (double[])newArray;
		}

		private System.DateTime GetLastOrderAgreementEndDate(System.DateTime agreementStart, int length, bool canceled, System.DateTime cancelDate, int cancelTime)
		{
			// An agreement that is not canceled gets an end 100 periods of length months after its
			// start.
			if (canceled == false)
			{
				return agreementStart.AddMonths(length * 100);
			}
			short intCounter;
			// For a canceled agreement, the end moves forward one whole period at a time until it
			// is no earlier than cancelDate plus cancelTime months, for at most 999 extra periods.
			// Example: with length 12 and a cancellation taking effect 30 months after the start,
			// the end moves from month 12 to 24 to 36. A length of 0 leaves the end at the start.
			System.DateTime dtmAgreementEnd = agreementStart.AddMonths(length);
			System.DateTime dtmCancel = cancelDate.AddMonths(cancelTime);

			for (intCounter = 0; intCounter < 999; intCounter++)
			{
				if (dtmCancel > dtmAgreementEnd)
				{
					dtmAgreementEnd = agreementStart.AddMonths(length * (intCounter + 2));
				}
			}
			return dtmAgreementEnd;
		}

		private void NoUserAccessMessage()
		{
			string strMessage;
			// Any language code other than the four checked gets the last text. The box title
			// comes from the strStandard_Message field.
			if (selectedLanguage == "en") strMessage = "The user has no permission.";
			else if (selectedLanguage == "no") strMessage = "Brukeren mangler tillatelse.";
			else if (selectedLanguage == "de") strMessage = "Brugeren mangler tilladelse.";
			else if (selectedLanguage == "fi") strMessage = "Käyttäjälle puuttuu lupa.";
			else strMessage = "Användaren saknar behörighet.";
			MessageBox.Show(strMessage, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			return;
		}

		private string GetStringFromInternetAddress(string address)
		{
			// Gets the name part from an internet address.
			//
			// Return type:    System.String       Contains the name part
			//
			// Parameter [1] type:    System.String       Specifies the input string
			string strCurrentAddress = address;
			// Text without a dot is returned unchanged.
			if (address.Contains(".") == false)
			{
				return address;
			}
			// Dots become spaces and everything from the first '@' is cut off, so only the part
			// before '@' is split into words.
			address = address.Replace(".", " ");
			short intCounter = 0;
			while (intCounter < address.Length)
			{
				if (address.Substring((int)intCounter, 1) == "@")
				{
					address = address.Substring(0, (int)intCounter);
					break;
				}
				intCounter = (short)(intCounter + 1);
			}
			if (string.IsNullOrEmpty(address.Trim()))
			{
				return strCurrentAddress;
			}
			string[] arrString = GetWords(address, " ");
			string text = "";
			intCounter = 0;
			while (intCounter < arrString.Length)
			{
				// Words are kept only if longer than 4 characters and free of ':', '/' and ',';
				// they are joined by single spaces. A part made of a 6-letter and a 3-letter word
				// thus yields just the 6-letter word. If nothing remains, the original address is
				// returned.
				if (arrString[(int)intCounter].Length > 4)
				{
					if (arrString[(int)intCounter].Contains(":") == false && arrString[(int)intCounter].Contains("/") == false && arrString[(int)intCounter].Contains(",") == false)
					{
						if (text != "")
						{
							text += " ";
						}
						text += arrString[(int)intCounter];
					}
				}
				intCounter = (short)(intCounter + 1);
			}
			if (text == "")
			{
				return strCurrentAddress;
			}
			return text;
		}

		private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
		{
			System.IO.FileStream fileErrorLogBin = null;
			System.IO.BinaryWriter binaryWriter;
			int intAttempt = 0;
			// Each attempt opens binDirectory + "ErrorLog.bin" for appending and writes three
			// length-prefixed strings with BinaryWriter: the date in current-culture format, the
			// internal text and the exception text. A failed attempt waits timeBetweenSaveLoad
			// before the next, up to maxSaveAttempts tries. With that field at 0 or less nothing
			// is written and false is returned.
			while (intAttempt < maxSaveAttempts)
			{
				try
				{
					string strErrorLog = binDirectory + "ErrorLog.bin";
					fileErrorLogBin = new System.IO.FileStream(strErrorLog, System.IO.FileMode.Append);
					binaryWriter = new System.IO.BinaryWriter(fileErrorLogBin);
					binaryWriter.Write(dateTime.ToString());
					binaryWriter.Write(internalError);
					binaryWriter.Write(exceptionError);
					fileErrorLogBin.Close();
					return true;
				}
				catch (Exception)
				{
					try
					{
						// If the stream was never opened it is still null here, and the resulting
						// exception is swallowed.
						fileErrorLogBin.Close();
					}
					catch (Exception)
					{ }
					System.Threading.Thread.Sleep(timeBetweenSaveLoad);
				}
				intAttempt = intAttempt + 1;
			}
			//We should only reach this point if the file cant be saved by any means
			try
			{
				fileErrorLogBin.Close();
			}
			catch (Exception)
			{ }
			return false;
		}

		public void ProcessStart()
		{
			// Pair with ProcessStop to bring back the default cursor.
			Cursor = System.Windows.Forms.Cursors.WaitCursor;
		}

		public void ProcessStop()
		{
			Cursor = System.Windows.Forms.Cursors.Default;
		}

		private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
		{
			//Check decimal character used by the computer
			bool boolTrue = true;
			string strComma;
			double dblDouble = 1.2;
			string strDouble;
			double dblValue;
			strDouble = Convert.ToString(dblDouble);
			strComma = "";
			if (strDouble.Contains(",") == boolTrue)
			{
				strComma = ",";
			}
			if (strDouble.Contains(".") == boolTrue)
			{
				strComma = ".";
			}
			dblValue = dblVat;
			dblVat = Convert.ToDouble(ConvertToPrice(currency, dblValue.ToString(), false, false).Replace(",", strComma).Replace(".", strComma));
			dblValue = dblPriceExcl;
			dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, dblValue.ToString(), false, false).Replace(",", strComma).Replace(".", strComma));
			dblValue = dblPriceIncl;
			double dblDifference;
			// The difference is the converted inclusive price minus the converted VAT and
			// exclusive price. Only the inclusive price is converted with the third argument set
			// to true.
			dblDifference = Convert.ToDouble(ConvertToPrice(currency, dblValue.ToString(), true, false).Replace(",", strComma).Replace(".", strComma)) - dblVat - dblPriceExcl;
			// A nonzero difference is pushed 0.00001 further from zero, and an exact zero is
			// returned unchanged.
			if (dblDifference > 0)
			{
				dblDifference = dblDifference + 0.00001;
			}
			else if (dblDifference < 0)
			{
				dblDifference = dblDifference - 0.00001;
			}
			return dblDifference;
		}

		private bool CheckValidInternetCharacters(string @string, bool email)
		{
			bool boolTrue = true;
			// While it is true that the underscore character (_) occasionally has a
			// short line under it and this is why it can be autocorrected and cause
			// problems in emails, it is valid enough to be here.
			int intCounter;
			int intLength;
			byte byteInvalid;
			// Each character is judged by its ASCII byte value, and the string is rejected at the
			// first byte outside the accepted list. Byte 64 is accepted only when email is true.
			byte[] arrByte = System.Text.Encoding.ASCII.GetBytes(@string);
			intCounter = 0;
			intLength = arrByte.Length;
			for (
				intCounter = 0;
				intCounter < intLength;
				intCounter = intCounter + 1
			)
			{
				byteInvalid = arrByte[intCounter];
				if (!(byteInvalid == 46 || (byteInvalid > 64 && byteInvalid < 91) || (byteInvalid > 96 && byteInvalid < 123) || (byteInvalid > 47 && byteInvalid < 58) || byteInvalid == 33 || (byteInvalid > 34 && byteInvalid < 40) || byteInvalid == 42 || byteInvalid == 43 || byteInvalid == 45 || byteInvalid == 47 || byteInvalid == 61 || byteInvalid == 63 || (byteInvalid == 64 && email == boolTrue) || (byteInvalid > 93 && byteInvalid < 97) || (byteInvalid > 122 && byteInvalid < 127) || byteInvalid == 140 || byteInvalid == 142 || byteInvalid == 156 || byteInvalid == 158 || byteInvalid == 159 || byteInvalid >= 192))
				{
					return false;
				}
			}
			return true;
		}
		private bool CheckValidInternetCharacters(string @string)
		{
			// The one-argument form checks with email set to true.
			return CheckValidInternetCharacters(@string, true);
		}
		private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
		{
			// The step size grows with the value: 150 gives 10 and 1500 gives 100. Values of
			// 200000 or more keep whatever increment was set before, and negative values get 1.
			if (numericUpDown.Value < 20)
			{
				numericUpDown.Increment = 1;
			}
			else if (numericUpDown.Value < 200)
			{
				numericUpDown.Increment = 10;
			}
			else if (numericUpDown.Value < 2000)
			{
				numericUpDown.Increment = 100;
			}
			else if (numericUpDown.Value < 20000)
			{
				numericUpDown.Increment = 1000;
			}
			else if (numericUpDown.Value < 200000)
			{
				numericUpDown.Increment = 10000;
			}
		}

		private void ValidateLabelChange(Label label)
		{
			// Marks the label as changed using the colorChangedText field; nothing here sets the
			// colour back.
			label.ForeColor = colorChangedText;
		}

		private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
		{
			// Both the calendar title and the calendar text take the changed colour.
			dateTimePicker.CalendarTitleForeColor = colorChangedText;
			dateTimePicker.CalendarForeColor = colorChangedText;
		}

		private string RemoveInitialZeros(string @string)
		{
			// Leading zeros are stripped one at a time, up to as many times as the trimmed length,
			// so all of them go. "0010" gives "10" and "000" gives "".
			@string = @string.Trim();
			int intCounter;
			int intCounterMax = @string.Length;
			for (intCounter = 0; intCounter < intCounterMax; intCounter = intCounter + 1)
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
