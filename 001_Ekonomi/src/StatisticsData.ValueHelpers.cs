/*
 * Helper routines for the StatisticsData form: they keep a window inside the screen area and scale
 * its minimum size, compute Mod11 check digits, and filter typed text into integer or decimal
 * strings. Others remove list view items, read system and network details, do price and VAT
 * arithmetic rounded to hundredths, grow arrays, find agreement end dates, append to an error log
 * and adjust small UI details. The methods mostly stand alone and share only form fields:
 * selectedLanguage for message text, autoScaleRatioX/Y for scaling, binDirectory, maxSaveAttempts
 * and timeBetweenSaveLoad for the log, and colorChangedText for edited controls.
 * GetInformationIpAddress writes to the log through SaveErrorLogEntry when the host name lookup
 * fails. Many overloads only fill in default arguments and forward to a fuller version.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class StatisticsData : System.Windows.Forms.Form
	{
		#region FORM
		//------------------------------------------------------------------------------------------
		//
		//	CheckFormValues(System::Windows::Forms::Form ^ form, double ratioX, double ratioY)
		//
		// kontrollerar så att positionen på formuläret är vettig och att storleken er rimlig i förhållande till
		//------------------------------------------------------------------------------------------
		private void CheckFormValues(System.Windows.Forms.Form form, double ratioX, double ratioY)
		{
			// Used as the workspace height only when no screen reports itself as primary;
			// otherwise the primary screen's working-area height replaces it.
			const short DEPENDENCY = 700;

			string strMessage;
			int i = 0;
			// Widths of every screen are summed while the height comes from the primary screen
			// alone, so the usable area is treated as one strip; two 1920-wide working areas give
			// a width of 3840 by the primary height.
			int intTotalWorkSpaceWidth = 0;
			int intTotalWorkSpaceHeight = DEPENDENCY;
			foreach (Screen screen in Screen.AllScreens)
			{
				if (screen.Primary == true)
				{
					intTotalWorkSpaceHeight = screen.WorkingArea.Height;
				}

				intTotalWorkSpaceWidth = screen.WorkingArea.Width + intTotalWorkSpaceWidth;
			}


			//
			if (form.Location.X + 3 > intTotalWorkSpaceWidth || form.Location.Y + 3 > intTotalWorkSpaceHeight)
			{
				// Reached when the top-left corner lies more than 3 pixels beyond the summed width
				// or the primary height; the question text is picked by selectedLanguage, and any
				// unmatched code falls to the Swedish text.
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
				else //"sv"
				{
					strMessage = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
				}
				// Answering No leaves the method at once, so none of the later edge, size or scale
				// corrections run; Yes moves the window to (3,3) and continues.
				if (System.Windows.Forms.MessageBox.Show(this, strMessage, GetMessageTitle(strMessage), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No) //"Programmet är placerat utanför skrivbordets arbetsyta. Vill du återställa programmets position?"
				{
					return;
				}

				form.Location = new System.Drawing.Point(3, 3);
			}

			//--- position ---
			if (form.Width + form.Location.X > intTotalWorkSpaceWidth)
			{
				// The right edge overflows here, so the window is pushed left to end at the
				// workspace edge, but never further left than x = 3; width 1000 at x 500 in a 1280
				// workspace moves to x 280.
				if (intTotalWorkSpaceWidth - form.Width >= 3)
				{
					i = intTotalWorkSpaceWidth - form.Width;
				}
				else
				{
					i = 3;
				}
				form.Location = new System.Drawing.Point(i, form.Location.Y);
			}
			// Same correction for the bottom edge, measured against the primary screen's height.
			if (form.Height + form.Location.Y > intTotalWorkSpaceHeight)
			{
				if (intTotalWorkSpaceHeight - form.Height >= 3)
				{
					i = intTotalWorkSpaceHeight - form.Height;
				}
				else
				{
					i = 3;
				}
				form.Location = new System.Drawing.Point(form.Location.X, i);
			}
			// Edges before the virtual screen's origin, which can be negative with several
			// monitors, are reset to 3.
			if (form.Location.X < SystemInformation.VirtualScreen.Left)
			{
				form.Location = new System.Drawing.Point(3, form.Location.Y);
			}
			if (form.Location.Y < SystemInformation.VirtualScreen.Top)
			{
				form.Location = new System.Drawing.Point(form.Location.X, 3);
			}



			//--- storlek på fönstret ---
			if (form.Width > intTotalWorkSpaceWidth)
			{
				// A window wider than the workspace is shrunk to that width minus 6, but not below
				// its MinimumSize; the height is handled the same way below.
				int shoWidth = intTotalWorkSpaceWidth - 6;
				if (shoWidth < form.MinimumSize.Width)
				{
					shoWidth = form.MinimumSize.Width;
				}
				form.Size = new System.Drawing.Size(shoWidth, form.Height);
			}

			if (form.Height > intTotalWorkSpaceHeight)
			{
				int shoHeight = intTotalWorkSpaceHeight - 6;
				if (shoHeight < form.MinimumSize.Height)
				{
					shoHeight = form.MinimumSize.Height;
				}
				form.Size = new System.Drawing.Size(form.Width, shoHeight);
			}

            // The minimum size is grown only when autoScaleRatioX or autoScaleRatioY exceeds 1; a
            // form whose minimum and maximum sizes match in both directions is fixed and left
            // alone.
            if (autoScaleRatioX > 1.0 || autoScaleRatioY > 1.0)
			{
				if (form.MinimumSize.Width == form.MaximumSize.Width && form.MinimumSize.Height == form.MaximumSize.Height)
				{
					return;
				}
				// Only the fraction ratioX or ratioY of the extra scale is applied:
				// autoScaleRatioX 1.5 with ratioX 0.25 gives 1 + 0.5 × 0.25 = 1.125, so a minimum
				// width of 800 becomes 900.
				double ratioScaleX = (autoScaleRatioX - 1.0) * ratioX + 1.0;
				double ratioScaleY = (autoScaleRatioY - 1.0) * ratioY + 1.0;

				int ix = form.MinimumSize.Width;
				int iy = form.MinimumSize.Height;


				// A dimension whose minimum equals its maximum keeps its value; a scaled value is
				// capped at the maximum only when that maximum is positive, since a zero maximum
				// means no limit in Windows Forms.
				if (form.MinimumSize.Width != form.MaximumSize.Width)
				{
					ix = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * ratioScaleX);
					if (ix > form.MaximumSize.Width)
					{
						if (form.MaximumSize.Width > 0)
						{
							ix = form.MaximumSize.Width;
						}
					}
				}
				if (form.MinimumSize.Height != form.MaximumSize.Height)
				{
					iy = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * ratioScaleY);
					if (iy > form.MaximumSize.Height)
					{
						if (form.MaximumSize.Height > 0)
						{
							iy = form.MaximumSize.Height;
						}
					}
				}


				form.MinimumSize = new System.Drawing.Size(ix, iy);
			}
		}
		private void CheckFormValues(System.Windows.Forms.Form form)
		{
			// Default weights: a quarter of the extra scale horizontally and half of it
			// vertically.
			CheckFormValues(form, 0.25, 0.5);
		}

		#endregion

		#region MOD11

		//------------------------------------------------------------------------------------------
		//
		//get Mod11 for a number
		//multipliers is a field of values separete with comma, white space etc which will be multiplied with the first digit in the number and then with next digt etc
		//you can choose a X value if you really need that, standard is X
		//------------------------------------------------------------------------------------------
		private string GetMod11(string number, string multipliers, string charX)
		{

			// Both inputs pass through OnlyKeepNumbersInString first; a number that is empty after
			// that yields an empty check digit.
			multipliers = OnlyKeepNumbersInString(multipliers);
			number = OnlyKeepNumbersInString(number);

			if (string.IsNullOrEmpty(number))
			{
				return "";
			}

			// The multiplier string is doubled until it is longer than the number, so that
			// Substring(i, 1) below never runs past its end. For example, with 2 multipliers and 5
			// digits, the loop runs 2 times, which gives a length of 8.
			if (multipliers.Length > 0)
			{
				for (int n = 0; multipliers.Length < number.Length; n++)
				{
					multipliers = multipliers + multipliers;
				}
			}

			//--- fill integer array ---
			int[] numberInt = new int[number.Length];
			for (int n = 0; n < numberInt.Length; n++)
			{
				numberInt[n] = 0;
			}
			// Digits are stored in reverse, so numberInt[0] is the rightmost digit and weights are
			// applied from the right end.
			for (short i = 0; i < number.Length; i++)
			{
				numberInt[i] = Convert.ToInt32(number.Substring(number.Length - i - 1, 1));
			}

			//--- Mod11 control ---
			short multiplier = 2;
			int sum = 0;

			// With no multipliers the weights run 2, 3, 4, 5, 6, 7 and then restart at 2. For
			// "123" the reversed digits 3, 2, 1 get weights 2, 3, 4, giving 6 + 6 + 4 = 16.
			if (multipliers == "")
			{
				for (short i = 0; i < numberInt.Length; i++)
				{
					sum = numberInt[i] * multiplier + sum;
					multiplier = (short)(multiplier + 1);
					if (multiplier > 7)
					{
						multiplier = 2;
					}
				}
			}
			else
			{
				// With custom multipliers the i-th multiplier digit is paired with the i-th digit
				// counted from the right, so the first multiplier weighs the last digit of the
				// number.
				for (short i = 0; i < numberInt.Length; i++)
				{
					sum = Convert.ToInt32(multipliers.Substring(i, 1)) * numberInt[i] + sum;
				}
			}

			// The remainder is taken from the fractional part of sum / 11, with integer division
			// supplying the whole part; for 16 this is 1.4545 - 1 = 0.4545.
			double tempDouble = (System.Convert.ToDouble(sum) / 11.0);
			double sumDouble = tempDouble - System.Convert.ToDouble(sum / 11);

			// A fraction within 0.001 of zero means the sum divides evenly by 11, and the check
			// digit is 0.
			if (sumDouble < 0.001 && sumDouble > -0.001)
			{
				return "0";
			}

			// Eleven minus the remainder: 0.4545 × 11 = 5, so a sum of 16 gives 6. Convert.ToInt16
			// rounds away the small floating error left by the multiplication.
			sumDouble = 11.0 - (sumDouble * 11.0);

			// This happens exactly when the remainder is 1, and the caller's charX is returned
			// instead of a two-digit result.
			if (Convert.ToInt16(sumDouble) == 10) //Mod11 becomes 10, that's no good, special case. 
			{
				return charX;
			}

			return Convert.ToInt16(sumDouble).ToString();
		}
		//------------------------------------------------------------------------------------------
		//
		//get Mod11 for a number with standard white spaces
		//multipliers is a field of values separete with comma, white space etc which will be multiplied with the first digit in the number and then with next digt etc
		//------------------------------------------------------------------------------------------
		private string GetMod11(string number, string multipliers)
		{
			return GetMod11(number, multipliers, "X");
		}
		//------------------------------------------------------------------------------------------
		//
		//get Mod11 for a number standard multipliers and standard X value
		//------------------------------------------------------------------------------------------
		private string GetMod11(string number)
		{
			return GetMod11(number, "", "X");
		}

		#endregion

		#region KOLLA STRÄNGAR

		//------------------------------------------------------------------------------------------
		//
		//Gets an integer value from a string
		//------------------------------------------------------------------------------------------
		private string GetIntFromString(string @string, bool allowNegative)
		{
			// A max of 0 means no clamping, so the result is just the filtered characters,
			// possibly empty.
			return GetIntFromString(@string, allowNegative, 0);
		}
		//------------------------------------------------------------------------------------------
		//
		//Gets an integer value from a string
		//------------------------------------------------------------------------------------------
		private string GetIntFromString(string @string)
		{
			return GetIntFromString(@string, false, 0);
		}
		//------------------------------------------------------------------------------------------
		//
		//Gets an integer value from a string
		//------------------------------------------------------------------------------------------
		private string GetIntFromString(string @string, bool allowNegative, long max, long min)
		{
			string character;
			long value; //double can be max 9 007 199 254 740 992.0, integer is max 2 147 483 647, long can be max 9 223 372 036 854 775 807
			string resultString;
			bool specifyMin;

			// The minus sign is only kept when allowNegative is set or min is negative; the
			// wrapper below turns a max into min = -max.
			if (min < 0 || allowNegative)
			{
				specifyMin = true;
			}
			else
			{
				specifyMin = false;
			}

			// Trimming lets a leading minus sit at index 0; other than that only digits are kept,
			// so "12 kr" becomes "12".
			@string = @string.Trim();
			resultString = "";
			for (short i = 0; i < @string.Length; i++)
			{
				character = @string.Substring(i, 1);
				if (character == "0" || character == "1" || character == "2" || character == "3" || character == "4" || character == "5" || character == "6" || character == "7" || character == "8" || character == "9" || (character == "-" && specifyMin == true && i == 0))
				{
					resultString = resultString + character;
				}
			}

			// Clamping runs only when a positive max or a negative min is given. For "-12a5" with
			// allowNegative and max 100, the filtered "-125" is below min -100 and becomes "-100".
			if (max > 0 || min < 0)
			{
				value = 0;
				//string like "12d" or "1a3" will give error
				try
				{
					// Text with no digits, or a lone "-", fails to convert and is treated as 0
					// before clamping.
					value = System.Convert.ToInt64(resultString);
				}
				catch (Exception)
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

				resultString = value.ToString();
			}
			return resultString;
		}
		/// <summary>
		/// With allowNegative a max gives the symmetric range -max to max; otherwise the range is 0
		/// to max. A max of 0 produces min 0 too, which turns clamping off in the method above.
		/// </summary>
		private string GetIntFromString(string @string, bool allowNegative, long max)
		{
			if (allowNegative == true)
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
			// Passing max 0 skips all range checks and separator handling, so the filtered text is
			// returned with the separator as typed.
			return GetDoubleFromString(@string, allowNegative, 0.0);
		}
		private string GetDoubleFromString(string @string)
		{
			return GetDoubleFromString(@string, false);
		}
		private string GetDoubleFromString(string @string, bool allowNegative, double max)
		{
			//Remove all characters that arent 0 1 2 3 4 5 6 7 8 9 , .
			string character;
			string resultString = "";
			double resultDouble;
			short i;
			string sysdecimalseparator;
			bool foundComma = false;
			bool foundDot = false;

			@string = @string.Trim();
			// Digits and a leading minus (only with allowNegative) are kept, plus the first comma
			// or dot, and every later one is dropped, so "1.234,5" becomes "1.2345".
			for (i = 0; i < @string.Length; i++)
			{
				character = @string.Substring(i, 1);
				//0 to 9 always accepted
				if (character == "0" || character == "1" || character == "2" || character == "3" || character == "4" || character == "5" || character == "6" || character == "7" || character == "8" || character == "9" || (character == "-" && allowNegative == true && i == 0))
				{
					resultString = resultString + character;
				}
				else
				{
					//comma and dot is only a valid characters if no other is found
					if ((character == "," || character == ".") && foundComma == false && foundDot == false)
					{
						resultString = resultString + character;
						foundComma = true;
						foundDot = true;
					}
				}

			}

			//--- check max and min values ---
			if (max != 0)
			{
				double test = (1.2);
				sysdecimalseparator = test.ToString();
				if (sysdecimalseparator.Contains(","))
				{ //this PCs sys decimalseperator is ,
					resultString = resultString.Replace(".", ",");
				}
				else if (sysdecimalseparator.Contains("."))
				{
					resultString = resultString.Replace(",", ".");
				}
				//string like "12d" or "1a3" will give error
				resultDouble = 0.0;
				try
				{
					// Unparseable text, such as an empty string or a lone minus, becomes 0.0
					// before clamping.
					resultDouble = System.Convert.ToDouble(resultString);
				}
				catch (Exception) { };
				// Clamped to max, then to -max when negatives are allowed or to 0 otherwise;
				// "12.5kr" with max 10 returns "10". The result is written back with the culture's
				// separator.
				if (resultDouble > max)
				{
					resultDouble = max;
				}
				if (allowNegative == true)
				{
					double minMax = -max;
					if (resultDouble < minMax)
					{
						resultDouble = minMax;
					}
				}
				else
				{
					if (resultDouble < 0.0)
					{
						resultDouble = 0.0;
					}
				}

				resultString = resultDouble.ToString();
			}


			return resultString;
		}


		//------------------------------------------------------------------------------------------
		//
		// kolla strängen för heltal
		//------------------------------------------------------------------------------------------
		private bool CheckIntString(string @string)
		{
			short i;
			bool isnumberPositive;


			// Strings under 12 characters are parsed as one Int64 and count as valid only when
			// greater than zero, so "0", "-5" and non-numeric text give false.
			if (@string.Length < 12)
			{ //under 12 standrad

				try
				{
					if (System.Convert.ToInt64(@string) > 0)
					{
						isnumberPositive = true;
					}
					else
					{
						isnumberPositive = false;
					}
				}
				catch (Exception)
				{
					return false;
				}
				return isnumberPositive;
			}
			//längre än 11 tecken
			short blocks = (short)(@string.Length / 10 + 1);
			@string = @string + "000000000000000000000";

			for (i = 0; i < blocks; i++)
			{
				string sString = @string.Substring(i * 10, 10);
				try
				{
					Convert.ToInt64(sString);
				}
				catch (Exception)
				{
					return false;
				}
			}
			return true;
		}

		#endregion

		#region LISTVIEW

		//------------------------------------------------------------------------------------------
		//
		//remove all selected items in a listview
		//------------------------------------------------------------------------------------------
		private void RemoveSelectedItems(ListView listView)
		{
			bool ok = true;

			int index;
			//decide next item to be selected
			int indexTemp;
			// indexTemp starts at the last index and falls to the lowest removed index; after
			// removal that position holds the item that followed the first removed one.
			indexTemp = listView.Items.Count - 1;
			//remove all selected
			for (index = listView.Items.Count - 1; index > -1; index--)
			{
				// Walking from the end means RemoveAt never shifts an index still to be visited.
				// With five items and items 1 and 3 selected, item 3 and then item 1 are removed,
				// and indexTemp becomes 1.
				if (listView.Items[index].Selected == ok)
				{
					//-------
					//next candidate is current index, will be smaller later as long as items are removed from the current index
					if (index < indexTemp)
					{
						indexTemp = index;
					}
					//-------
					listView.Items.RemoveAt(index);
				}
			}


			// The remembered index is selected if it still exists, otherwise the new last item; in
			// the example the former item 2, now at index 1, is selected. If nothing was selected,
			// the last item becomes selected. Select() gives the list focus.
			if (listView.Items.Count >= 1)
			{
				if (listView.Items.Count - 1 < indexTemp)
				{
					listView.Items[listView.Items.Count - 1].Selected = true;
				}
				else
				{
					listView.Items[indexTemp].Selected = true;
				}
				listView.Select();
			}
		}

		#endregion

		#region COMPUTER INFO

		//------------------------------------------------------------------------------------------
		//
		// returnerar version av windows (utgåva med version och build)
		//http://www.codeproject.com/Articles/678606/Part-Overcoming-Tribulations-of-NET-Program-Mappi
		//------------------------------------------------------------------------------------------
		private string GetInformationOsVersion()
		{
			string osPlatform;
			OperatingSystem osInfo = System.Environment.OSVersion;
			// Platforms not matched here, including any other PlatformID value, are labeled WinCE.
			switch (osInfo.Platform)
			{
				case System.PlatformID.Win32NT:
					osPlatform = "Win32NT";
					break;
				case System.PlatformID.Win32S:
					osPlatform = "Win32S";
					break;
				case System.PlatformID.Win32Windows:
					osPlatform = "Win32Windows";
					break;
				default:
					osPlatform = "WinCE";
					break;
			}


			short build, major, minor;
			int revision;
			System.Version verObj = osInfo.Version;
			if (verObj != null)
			{
				build = (short)verObj.Build;
				major = (short)verObj.Major;
				minor = (short)verObj.Minor;
				// The revision comes from the OS version and is kept as int.
				revision = verObj.Revision;
				// The text lists major.minor.revision.build, with revision before build, and a
				// release name is appended only for the combinations listed below.
				osPlatform = osPlatform + " " + major + "." + minor + "." + revision + "." + build;
				if (major == 4)
				{
					if (minor == 1)
					{
						osPlatform = osPlatform + " (WinNT)";
					}
					else if (minor == 10)
					{
						osPlatform = osPlatform + " (Windows 98)";
					}
					else if (minor == 90)
					{
						osPlatform = osPlatform + " (Windows Me)";
					}
				}
				else if (major == 5)
				{

					if (minor == 0)
					{
						osPlatform = osPlatform + " (Windows 2000)";
					}
					else if (minor == 1)
					{
						// For 5.1, 5.2 and 6.0 the name depends on one exact build number, while
						// 6.1 accepts any build from 7600 up; other builds get no name.
						if (build == 2600)
						{
							osPlatform = osPlatform + " (Windows XP)";
						}
					}
					else if (minor == 2)
					{
						if (build == 3790)
						{
							osPlatform = osPlatform + " (Windows XP 64-bit)";
						}
					}
				}
				else if (major == 6)
				{
					if (minor == 0)
					{
						if (build == 6000)
						{
							osPlatform = osPlatform + " (Vista / Win2008Server)";
						}
					}
					else if (minor == 1)
					{
						if (build >= 7600)
						{
							osPlatform = osPlatform + " (Windows 7 / Win2008Server R2)";
						}
					}
					else if (minor == 2)
					{
						osPlatform = osPlatform + " (Windows 8 / Win2012Server)";
					}
					else if (minor == 3)
					{
						osPlatform = osPlatform + " (Windows 8.1 / Win2012Server R2)";
					}
				}
				else if (major == 10)
				{
					osPlatform = osPlatform + " (Windows 10)";
				}
			}
			return osPlatform;
		}

		//------------------------------------------------------------------------------------------
		//
		// returnerar ip-address för datorn
		//------------------------------------------------------------------------------------------
		private string GetInformationIpAddress()
		{
			string internetAddress = "";
			try
			{
				// A failing host-name lookup is written to the error log and an empty string is
				// returned.
				internetAddress = System.Net.Dns.GetHostName();
			}
			catch (Exception exception)
			{
				SaveErrorLogEntry(DateTime.Now, "Exception on System::Net::Dns::GetHostName()", exception.Message);
				return "";
			}

			System.Net.IPHostEntry ipHost;
			ipHost = System.Net.Dns.GetHostEntry(internetAddress);

			for (short i = 0; i < ipHost.AddressList.Length; i++)
			{
				string iPAddressTest = ipHost.AddressList[i].ToString();
				// Meeting the loopback address ends the search with an empty result, even if later
				// entries would have matched.
				if (iPAddressTest == "127.0.0.1") //speciellt för localhost
				{
					return "";
				}
				// Dots become spaces before CountWords and GetWords are applied. An address is
				// accepted when it has four parts, each under four characters and below 1000 as an
				// Int16; a part that fails to convert throws, is caught, and the next address is
				// tried.
				string iPAddressTempString = iPAddressTest.Replace(".", " ");
				if (CountWords(iPAddressTempString) == 4)
				{
					string[] iPAddressTempWord = new string[4];
					iPAddressTempWord = GetWords(iPAddressTempString);
					if (iPAddressTempWord[0].Length < 4 && iPAddressTempWord[1].Length < 4 && iPAddressTempWord[2].Length < 4 && iPAddressTempWord[3].Length < 4)
					{
						try
						{
							if (Convert.ToInt16(iPAddressTempWord[0]) < 1000 && Convert.ToInt16(iPAddressTempWord[1]) < 1000 && Convert.ToInt16(iPAddressTempWord[2]) < 1000 && Convert.ToInt16(iPAddressTempWord[3]) < 1000)
							{
								return iPAddressTest;
							}
						}
						catch (Exception) { };
					}
				}
			}
			return "";
		}
		#endregion

		#region SQL-STRÄNGAR

		//------------------------------------------------------------------------------------------
		//
		//ersätter '-tecknen med ´-tecken som försvinner i click
		//------------------------------------------------------------------------------------------
		private string ProperSqlString(string text, int maxLength)
		{
			// Null gives an empty string rather than an exception.
			if (text == null)
			{
				return "";
			}

			// Apostrophes become acute accents and curly braces become parentheses before the
			// length limit, so truncation counts the replaced text.
			text = text.Replace("'", "´");
			text = text.Replace("'", "´"); //2
			text = text.Replace("{", "(");
			text = text.Replace("}", ")");

			if (text.Length > maxLength)
			{
				text = text.Substring(0, maxLength);
			}

			return text;
		}
		//------------------------------------------------------------------------------------------
		//
		//ersätter '-tecknen med ´-tecken som försvinner i click
		//------------------------------------------------------------------------------------------
		private string ProperSqlString(string text)
		{
			// A limit of 999999999 characters leaves text of any practical length untruncated.
			return ProperSqlString(text, 999999999);
		}
		#endregion

		#region PRIS
		private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
		{
			// The discount percentage is turned into a factor: 10 becomes 0.9.
			discount = (100.0 - discount) / 100.0;
			double dPrice;
			// When billIntervallDays is below 1, billIntervall is taken as months of a yearly
			// price divided by 12; otherwise the days are divided by 366. Price 1200, amount 1,
			// discount 10 and 3 months give 1 × 3 × 1200 × 0.9 / 12 = 270.
			if (billIntervallDays < 1)
			{
				dPrice = amount * billIntervall * price * discount / 12.0; //pris/interall
			}
			else
			{
				dPrice = amount * billIntervallDays * price * discount / 366.0; //pris/interall
			}
			// Multiplying by 100, converting to Int64 and dividing back rounds to hundredths;
			// Convert.ToInt64 rounds to the nearest whole number, with ties going to even.
			return (System.Convert.ToDouble(Convert.ToInt64(dPrice * 100.0)) / 100.0);
		}
		//------------------------------------------------------------------------------------------
		//
		//calculates the price at an increase
		//------------------------------------------------------------------------------------------
		private double CalculatePriceInclVat(double price, double vat)
		{
			// vat is a percentage added on top: price 100 at 25 gives 125.
			return (vat + 100.0) * price / 100.0;
		}
		//------------------------------------------------------------------------------------------
		//
		// calculates the price at an decrease
		//------------------------------------------------------------------------------------------
		private double CalculatePriceExclVat(double priceIncl, double vat)
		{
			// Inverse of the method above: 125 at 25 gives 100 / 125 × 125 = 100.
			return 100.0 / (vat + 100.0) * priceIncl;
		}
		//------------------------------------------------------------------------------------------
		//
		//calculates the price at an increase
		//------------------------------------------------------------------------------------------
		private double CalculateVat(double price, double vat)
		{
			// The VAT amount alone, rounded to hundredths: price 80 at 25 gives 20.
			return (System.Convert.ToDouble(Convert.ToInt64(price * vat / 100.0 * 100.0)) / 100.0);
		}
		//------------------------------------------------------------------------------------------
		//
		//calculates the price servie
		//------------------------------------------------------------------------------------------
		private double CalculateServicePrice(double price, double amount, double discount)
		{
			// price × amount less the discount percentage, rounded to hundredths: 50 × 3 with
			// discount 20 gives 120.
			return (System.Convert.ToDouble(Convert.ToInt64(price * amount * ((100.0 - discount) / 100.0) * 100.0)) / 100.0);
		}
		#endregion

		#region INCREASE ARRAY
		//------------------------------------------------------------------------------------------
		//
		// utökar med ett fält i ArrayList string
		//------------------------------------------------------------------------------------------
		private string[] IncreaseStringArray(string[] oldArray, int increase)
		{
			int n;
			int oldNumber = oldArray.Length;
			// A new array of oldArray.Length + increase elements is built and the old values are
			// copied in order, so callers must keep the returned array. New string slots are set
			// to "" rather than left null.
			string[] newArray = new string[oldNumber + increase];

			for (n = 0; n < oldArray.Length; n++)
			{
				newArray[n] = oldArray[n];
			}
			for (n = oldArray.Length; n < newArray.Length; n++)
			{
				newArray[n] = "";
			}
			return newArray;
		}
		//------------------------------------------------------------------------------------------
		//
		// utökar med ett fält i ArrayList int
		//------------------------------------------------------------------------------------------
		private int[] IncreaseInt32Array(int[] oldArray, int increase)
		{
			int n;
			int oldNumber = oldArray.Length;
			// Same pattern for int, with the new slots set to 0.
			int[] newArray = new int[oldNumber + increase];

			for (n = 0; n < oldArray.Length; n++)
			{
				newArray[n] = oldArray[n];
			}
			for (n = oldArray.Length; n < newArray.Length; n++)
			{
				newArray[n] = 0;
			}
			return newArray;
		}
		//------------------------------------------------------------------------------------------
		//
		// utökar med ett fält i ArrayList short
		//------------------------------------------------------------------------------------------
		private short[] IncreaseInt16Array(short[] oldArray, int increase)
		{
			int n;
			int oldNumber = oldArray.Length;
			short[] newArray = new short[oldNumber + increase];

			for (n = 0; n < oldArray.Length; n++)
			{
				newArray[n] = oldArray[n];
			}
			for (n = oldArray.Length; n < newArray.Length; n++)
			{
				newArray[n] = 0;
			}
			return newArray;
		}
		//------------------------------------------------------------------------------------------
		//
		// utökar med ett fält i ArrayList long
		//------------------------------------------------------------------------------------------
		private long[] IncreaseInt64Array(long[] oldArray, int increase)
		{
			int n;
			int oldNumber = oldArray.Length;
			long[] newArray = new long[oldNumber + increase];

			for (n = 0; n < oldArray.Length; n++)
			{
				newArray[n] = oldArray[n];
			}
			for (n = oldArray.Length; n < newArray.Length; n++)
			{
				newArray[n] = 0;
			}
			return newArray;
		}
		//------------------------------------------------------------------------------------------
		//
		// utökar med ett fält i ArrayList bool
		//------------------------------------------------------------------------------------------
		private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
		{
			int n;
			int oldNumber = oldArray.Length;
			bool[] newArray = new bool[oldNumber + increase];

			for (n = 0; n < oldArray.Length; n++)
			{
				newArray[n] = oldArray[n];
			}
			for (n = oldArray.Length; n < newArray.Length; n++)
			{
				newArray[n] = false;
			}
			return newArray;
		}
		//------------------------------------------------------------------------------------------
		//
		//IncreaseDateArray
		//------------------------------------------------------------------------------------------
		private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
		{
			int n;
			int oldNumber = oldArray.Length;
			DateTime[] newArray = new DateTime[oldNumber + increase];

			for (n = 0; n < oldArray.Length; n++)
			{
				newArray[n] = oldArray[n];
			}
			for (n = oldArray.Length; n < newArray.Length; n++)
			{
				// New DateTime slots take the current time at the moment of the call, not
				// DateTime's default value.
				newArray[n] = DateTime.Now;
			}
			return newArray;
		}
		//------------------------------------------------------------------------------------------
		//
		// utökar med ett fält i ArrayList double
		//------------------------------------------------------------------------------------------
		private double[] IncreaseDoubleArray(double[] oldArray, int increase)
		{
			int n;
			int oldNumber = oldArray.Length;
			double[] newArray = new double[oldNumber + increase];

			for (n = 0; n < oldArray.Length; n++)
			{
				newArray[n] = oldArray[n];
			}
			for (n = oldArray.Length; n < newArray.Length; n++)
			{
				newArray[n] = 0.0;
			}
			return newArray;
		}
		#endregion

		#region BEGINNING PERIOD END PERIOD

		private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
		{
			// An agreement that is not canceled gets an end date length × 100 months after its
			// start.
			if (canceled == false)
			{
				return agreementStart.AddMonths(length * 100);
			}
			else
			{
				// For a canceled agreement the end is the first multiple of length months after
				// the start that is not earlier than the cancel date plus cancelTime months,
				// searched for at most 999 steps. With length 12 and cancellation at month 20 plus
				// 3 months (month 23), month 12 moves to month 24, which then stays.
				DateTime tempDate = agreementStart.AddMonths(length);
				DateTime dateEnd = cancelDate.AddMonths(cancelTime);
				short i;
				for (i = 0; i < 999; i++)
				{
					if (dateEnd > tempDate)
					{
						tempDate = agreementStart.AddMonths(length * (i + 2));
					}
				}
				return tempDate;
			}
		}
		//------------------------------------------------------------------------------------------
		//
		// användaren saknar behörighet som kan visas
		//------------------------------------------------------------------------------------------
		private void NoUserAccessMessage()
		{
			string message;
			// The text is chosen by selectedLanguage and falls back to Swedish; the box uses
			// strStandard_Message as its caption and has no owner window.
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
			System.Windows.Forms.MessageBox.Show(message, this.strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Information); //Användaren saknar behörighet.
		}
		#endregion

		#region INTERNET

		//------------------------------------------------------------------------------------------
		//
		//creates a short(string to ints-string)
		//------------------------------------------------------------------------------------------
		private string GetStringFromInternetAddress(string address)
		{
			short i;
			string output;
			string[] words;
			string originalAddress = address;

			// Text without a dot is returned unchanged.
			if (!address.Contains("."))
			{
				return address;
			}

			address = address.Replace(".", " "); //för beräkning av ord


			//--- kolla om det finns @ och i så fall avsluta där ---
			for (i = 0; i < address.Length; i++)
			{
				if (address.Substring(i, 1) == "@")
				{
					address = address.Substring(0, i);
					break;
				}
			}

			if (string.IsNullOrEmpty(address.Trim()))
			{
				return originalAddress;
			}
			//--- beräkna sökordet ---
			words = GetWords(address, " ");
			output = "";

			for (i = 0; i < words.Length; i++)
			{
				// Only words longer than four characters and free of colon, slash and comma are
				// kept, joined by single spaces; "abcd" is dropped while "abcde" is kept. If no
				// word qualifies, the original address is returned.
				if (words[i].Length > 4 && !words[i].Contains(":") && !words[i].Contains("/") && !words[i].Contains(","))
				{
					if (output != "")
					{
						output = output + " ";

					}
					output = output + words[i];
				}
			}
			if (output == "")
			{
				output = originalAddress;
			}
			return output;
		}
		#endregion

		#region ERRORLOG

		//------------------------------------------------------------------------------------------
		//
		//sparar en errologg med mer information
		//------------------------------------------------------------------------------------------
		private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
		{
			FileStream fileStream = null;
			// Makes up to maxSaveAttempts tries; each opens ErrorLog.bin in binDirectory for
			// appending and writes the time and both texts as length-prefixed strings through
			// BinaryWriter.
			for (int attempts = 0; attempts < maxSaveAttempts; attempts++)
			{
				try
				{

					fileStream = new System.IO.FileStream(binDirectory + "ErrorLog.bin", System.IO.FileMode.Append);
					BinaryWriter writer = new BinaryWriter(fileStream);
					writer.Write(dateTime.ToString());
					writer.Write(internalError);
					writer.Write(exceptionError);

					fileStream.Close();
					return true;
				}
				catch (Exception)
				{
					// A failed try closes whatever stream was opened, ignoring the error when it
					// is still null, and waits timeBetweenSaveLoad before the next try.
					try
					{
						fileStream.Close();
					}
					catch (Exception)
					{
					}
					System.Threading.Thread.Sleep(timeBetweenSaveLoad);
				}
			}
			//-----------

			try //utifall koden skulle avlsutas på ett tidigt stadium, bör inte vara nödvändigt egentligen vid sidan om ovan felhantering för alla nestlade fält
			{
				// After every try has failed, the stream is closed once more inside a try because
				// it may be null when no open succeeded; false tells the caller nothing was
				// written.
				fileStream.Close();
			}
			catch (Exception)
			{
			}

			return false;
		}
		#endregion

		#region WAIT CURSOR
		//------------------------------------------------------------------------------------------
		//
		//start process, change the Cursor into wait Cursor
		//------------------------------------------------------------------------------------------
		public void ProcessStart()
		{
			// Pairs with ProcessStop, which restores the default cursor; only this form's cursor
			// changes.
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
		}
		//------------------------------------------------------------------------------------------
		//
		//End process, change the Cursor into Default Cursor
		//------------------------------------------------------------------------------------------
		public void ProcessStop()
		{
			this.Cursor = System.Windows.Forms.Cursors.Default;
		}

		#endregion

		#region ROUNDOFF

		private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
		{
			string strSep = "";
			double i;
			// Formatting 1.2 reveals the current decimal separator; if the text contains a dot,
			// the dot wins over a comma.
			string strDecSepTestString = System.Convert.ToString(1.2);
			if (strDecSepTestString.Contains(",") == true)
			{
				strSep = ",";
			}
			if (strDecSepTestString.Contains(".") == true)
			{
				strSep = ".";
			}


			//alla värden konverteras om från sträng till dbl för att konvertera bort valutaformateringen
			dblVat = System.Convert.ToDouble((ConvertToPrice(currency, Convert.ToString(dblVat), false, false)).Replace(",", strSep).Replace(".", strSep));
			dblPriceExcl = System.Convert.ToDouble((ConvertToPrice(currency, Convert.ToString(dblPriceExcl), false, false)).Replace(",", strSep).Replace(".", strSep));
			double dblTotal = System.Convert.ToDouble((ConvertToPrice(currency, Convert.ToString(dblPriceIncl), true, false)).Replace(",", strSep).Replace(".", strSep));
			// The round-off is the total minus VAT minus the excluding price, e.g. 125.00 - 25.00
			// - 99.96 = 0.04, then moved 0.00001 further from zero in its own direction; an exact
			// zero is returned as is.
			i = dblTotal - dblVat - dblPriceExcl;
			if (i > 0)
			{
				i = i + 0.00001;
			}
			else if (i < 0)
			{
				i = i - 0.00001;
			}
			return i;
		}
		#endregion

		#region RIKTIGA INTERNETTECKEN

		//------------------------------------------------------------------------------------------
		//
		//kollar så det inte finns några onödiga tecken, gäller emailadress både före och efter punkt
		//------------------------------------------------------------------------------------------
		private bool CheckValidInternetCharacters(string @string, bool email)
		{
			int i;
			byte j;

			byte[] asciiArr;
			// Encoding.ASCII replaces each non-ASCII character with byte 63, which the switch
			// below accepts.
			asciiArr = System.Text.Encoding.ASCII.GetBytes(@string); //option med Text.Encoding.Default.GetBytes( vvv );

			int length = asciiArr.Length;

			for (i = 0; i < length; i++)
			{

				j = asciiArr[i];

				// Each nested test that fails ends the checks for that byte and accepts it: bytes
				// 65–90, 97–122, 48–57, 33 and 35–39 are accepted this way.
				if (j == 46) //"."
				{
					continue; //ok
				}
				if (j <= 64 || j >= 91)
				{ //ok
					if (j <= 96 || j >= 123)
					{ //ok
						if (j <= 47 || j >= 58)
						{ //ok
							if (j != 33) //"!"
							{ //ok
								if (j <= 34 || j >= 40)
								{ //ok
									// Bytes reaching the switch are accepted when listed, 64 only
									// when email is true, and 94–96 and 123–126 through the
									// untaken range tests below. The rest under 192 return false,
									// so 0–32, 34, 40, 41, 44, 58–60, 62 and 91–93 are rejected;
									// for byte 44 every outer test passes and the inner default
									// returns false.
									switch (j)
									{
										case 42: //"*"
											continue; //ok
										case 43: //"+"
											continue; //ok
										case 45: //"-"
											continue; //ok
										case 47: //"/"
											continue; //ok
										case 61: //"="
											continue; //ok
										case 63: //"?"
											continue; //ok
										default:
											if (j == 64) //"@"
											{		 //ok
												if (email == false)
												{
													return false;
												}
												continue;
											}
											if (j <= 93 || j >= 97)
											{		//ok
												if (j <= 122 || j >= 127)
												{	//ok
													switch (j)
													{
														case 140:
														case 142:
														case 156:
														case 158:
														case 159:
															continue;
														default:
															if (j < 192)
															{
																return false;
															}
															break;
													}
												}
											}
											break;
									}
								}
							}
						}
					}
				}
			}
			return true;
		}
		//------------------------------------------------------------------------------------------
		//
		//kollar så det inte finns några onödiga tecken, gäller emailadress både före och efter punkt
		//------------------------------------------------------------------------------------------
		private bool CheckValidInternetCharacters(string @string)
		{
			// Defaults to email mode, so @ is accepted.
			return CheckValidInternetCharacters(@string, true);
		}
		#endregion




		#region NUMERIC UP DOWN
		//------------------------------------------------------------------------------------------
		//
		//uppdaterar increment-delen i numericupdown, nya steg börjar på 1, sen 2, sen 10, ....., sen 10000
		//------------------------------------------------------------------------------------------
		private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
		{
			int first = 20;
			int firstIncrement = 1;
			int second = 200;
			int secondIncrement = 10;
			int third = 2000;
			int thirdIncrement = 100;
			int fourth = 20000;
			int forthIncrement = 1000;
			int fifth = 200000;
			int fifthIncrement = 10000;

			// The bands below 20, 200, 2000, 20000 and 200000 set steps of 1, 10, 100, 1000 and
			// 10000, so a value of 150 steps by 10; at 200000 and above the Increment keeps its
			// previous value.
			if (numericUpDown.Value < first)
			{
				numericUpDown.Increment = firstIncrement;
			}
			else if (numericUpDown.Value < second)
			{
				numericUpDown.Increment = secondIncrement;
			}
			else if (numericUpDown.Value < third)
			{
				numericUpDown.Increment = thirdIncrement;
			}
			else if (numericUpDown.Value < fourth)
			{
				numericUpDown.Increment = forthIncrement;
			}
			else if (numericUpDown.Value < fifth)
			{
				numericUpDown.Increment = fifthIncrement;
			}
		}
		#endregion

		#region COLOR

		//------------------------------------------------------------------------------------------
		//
		//ValidateLabelChange
		//------------------------------------------------------------------------------------------
		private void ValidateLabelChange(Label label)
		{
			// Marks the label as edited by drawing its text in colorChangedText.
			label.ForeColor = colorChangedText;
		}
		//------------------------------------------------------------------------------------------
		//
		//ValidateDateTimePickerChange
		//------------------------------------------------------------------------------------------
		private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
		{
			// For a DateTimePicker only the drop-down calendar's title and day text colors change.
			dateTimePicker.CalendarTitleForeColor = colorChangedText;
			dateTimePicker.CalendarForeColor = colorChangedText;
		}
		#endregion

		#region NOLLOR
		//------------------------------------------------------------------------------------------
		//
		// extraherar rena numerer till tal(entext) t.ex. kontonummer
		//------------------------------------------------------------------------------------------
		private string RemoveInitialZeros(string @string)
		{
			@string = @string.Trim();
			int i;
			int maxLength = @string.Length;
			// The loop runs at most the trimmed length and strips one leading zero per pass, so
			// "007" becomes "7" and an all-zero text such as "000" becomes empty; zeros after the
			// first nonzero character stay.
			for (i = 0; i < maxLength; i++)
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
