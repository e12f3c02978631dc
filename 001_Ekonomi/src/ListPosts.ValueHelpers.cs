/*
 * Helpers for the ListPosts form that keep a window on the visible desktop, compute mod-11 check
 * digits, filter typed text into integer or decimal strings, do price, VAT and agreement-date
 * arithmetic, and grow fixed-size arrays by copying them. Several helpers read form state such as
 * selectedLanguage for message text, autoScaleRatioX/Y for scaling, and binDirectory,
 * maxSaveAttempts and timeBetweenSaveLoad for the error log. GetInformationIpAddress writes to the
 * error log through SaveErrorLogEntry when host-name lookup fails. Most of the arithmetic rounds
 * money to two decimals by scaling by 100 and converting to Int64.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class ListPosts : Form
	{
		/// <summary>
		/// Pulls the form back onto the desktop, then shrinks it to fit. Width is checked against
		/// the sum of all screens' working-area widths, and height against the primary screen's
		/// working height. If the user answers No to the prompt, the method returns before any
		/// move, resize or minimum-size scaling happens. If the user answers Yes, the form moves to
		/// (3,3) and the later checks still run.
		/// </summary>
		private void CheckFormValues(Form form, double ratioX, double ratioY)
		{
			bool bValid = true;
            int intMaxX = 0;
            int intMaxY = 700;
            // bValid is always true, so only the primary screen sets intMaxY. If no screen reports
            // as primary, the default of 700 stays.
            foreach (Screen screen in Screen.AllScreens)
            {
                if (screen.Primary == bValid)
                {
                    intMaxY = screen.WorkingArea.Height;
                }
                intMaxX = screen.WorkingArea.Width + intMaxX;
            }
            // The +3 means the form counts as off the desktop only when its top-left corner lies
            // more than 3 pixels past the combined width or the primary height.
            if (intMaxX < (form.Location.X + 3) || intMaxY < (form.Location.Y + 3))
			{
				string strTemp;
				if (selectedLanguage == "en")
				{
					strTemp = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
				}
                else if (selectedLanguage == "no")
                {
                    strTemp = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
                }
                else if (selectedLanguage == "de")
                {
                    strTemp = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
                }
                else if (selectedLanguage == "fi")
                {
                    strTemp = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
                }
                else
                {
                    strTemp = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
                }
                // The question text depends on selectedLanguage, and any language without its own
                // branch gets the last text. The title comes from GetMessageTitle for that same
                // text.
                if (MessageBox.Show(this, strTemp, GetMessageTitle(strTemp), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				{
					return;
				}
				form.Location = new Point(3, 3);
			}
			int temp;
            // Shifts the form left so its right edge fits within intMaxX, but never to an X below
            // 3. For example, intMaxX 1920 and width 800 at X 1500 moves the form to X 1120.
            if ((form.Width + form.Location.X) > intMaxX)
			{
				temp = intMaxX - form.Width;
				if (temp < 3)
				{
					temp = 3;
				}
				form.Location = new Point(temp, form.Location.Y);
			}
			if ((form.Height + form.Location.Y) > intMaxY)
			{
				temp = intMaxY - form.Height;
				if (temp < 3)
				{
					temp = 3;
				}
				form.Location = new Point(form.Location.X, temp);
			}
			// Any corner left of or above the virtual screen is snapped to 3 on that axis,
			// whatever the earlier steps set.
			if (form.Location.X < SystemInformation.VirtualScreen.Left)
			{
				form.Location = new Point(3, form.Location.Y);
			}
			if (form.Location.Y < SystemInformation.VirtualScreen.Top)
			{
				form.Location = new Point(form.Location.X, 3);
			}
			// A form wider or taller than the area is shrunk to 6 pixels less than the area, but
			// never below its MinimumSize on that axis.
			if (form.Width > intMaxX)
			{
				temp = intMaxX - 6;
				if (temp < form.MinimumSize.Width)
				{
					temp = form.MinimumSize.Width;
				}
				form.Size = new Size(new Point(temp, form.Height));
			}
			if (form.Height > intMaxY)
			{
				temp = intMaxY - 6;
				if (temp < form.MinimumSize.Height)
				{
					temp = form.MinimumSize.Height;
				}
				form.Size = new Size(new Point(form.Width, temp));
			}
			// When auto-scaling enlarged the UI, only the resizable axes get their minimum scaled.
			// An axis where MinimumSize equals MaximumSize is fixed and keeps its minimum.
			if (autoScaleRatioX > 1 || autoScaleRatioY > 1)
			{
				if (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height)
				{
					// Applies only a fraction of the extra scale. With autoScaleRatioX 1.5 and
					// ratioX 0.25, the factor is 0.5 × 0.25 + 1 = 1.125, so a minimum width of 400
					// becomes 450.
					double ratioTranformX = ((autoScaleRatioX - 1) * ratioX + 1);
					double ratioTranformY = ((autoScaleRatioY - 1) * ratioY + 1);
					int intMinWidth = form.MinimumSize.Width;
					int intMinHeight = form.MinimumSize.Height;
					if (form.MinimumSize.Width != form.MaximumSize.Width)
					{
						intMinWidth = Convert.ToInt32((Convert.ToDouble(form.MinimumSize.Width) * ratioTranformX));
						// A maximum of 0 means no limit, so the cap applies only when the maximum
						// is positive.
						if (intMinWidth > form.MaximumSize.Width && form.MaximumSize.Width > 0)
						{
							intMinWidth = form.MaximumSize.Width;
						}
					}
					if (form.MinimumSize.Height != form.MaximumSize.Height)
					{
						intMinHeight = Convert.ToInt32((Convert.ToDouble(form.MinimumSize.Height) * ratioTranformY));
						if (intMinHeight > form.MaximumSize.Height && form.MaximumSize.Height > 0)
						{
							intMinHeight = form.MaximumSize.Height;
						}
					}
					form.MinimumSize = new Size(intMinWidth, intMinHeight);
				}
			}
		}
		/// <summary>
		/// Uses the default fractions of 0.25 of the extra width scale and 0.5 of the extra height
		/// scale.
		/// </summary>
		private void CheckFormValues(Form form)
		{
			CheckFormValues(form, 0.25, 0.5);
		}
		/// <summary>
		/// Returns a mod-11 check digit as text: "0" when the weighted sum divides by 11, charX
		/// when the check value is 10, and otherwise the digit 11 − remainder. Non-digit characters
		/// are dropped first, and a number with no digits gives "". For example, "123" with no
		/// multipliers is weighted from the right by 2, 3, 4 to give 3·2 + 2·3 + 1·4 = 16. The
		/// remainder is 5, so the result is "6".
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
				// Doubling repeats until the multiplier string is at least as long as the number,
				// so Substring(i, 1) below never runs past its end.
				for (int i = 0; multipliers.Length < number.Length; i++)
				{
					multipliers = multipliers + multipliers;
				}
			}
			int[] intNr = new int[number.Length];
			for (int i = 0; i < intNr.Length; i++)
			{
				intNr[i] = 0;
			}
			// intNr holds the digits in reverse order, so index 0 is the rightmost digit. Weights
			// are therefore applied starting from the right end.
			for (short i = 0; i < number.Length; i++)
			{
				intNr[i] = Convert.ToInt32(number.Substring((number.Length - i) - 1, 1));
			}
            short interval = 2;
            int intSum = 0;
            // With no multipliers, the weights cycle 2 to 7 and then restart at 2. Otherwise the
            // i-th multiplier digit weights the i-th digit counted from the right.
            if (multipliers == "")
			{
				for (short i = 0; i < intNr.Length; i++)
				{
					intSum = (intNr[i] * interval) + intSum;
					interval = (short)(interval + 1);
					interval = (short)(interval <= 7 ? interval : 2);
				}
			}
			else
			{
				for (short i = 0; i < intNr.Length; i++)
				{
					intSum = (Convert.ToInt32(multipliers.Substring(i, 1)) * intNr[i]) + intSum;
				}
			}
			// Finds the remainder through the fractional part of sum/11, because intSum / 11 is
			// integer division. The ±0.001 window treats floating error around an exact multiple
			// as remainder 0.
			double dblSum = Convert.ToDouble(intSum) / 11.0;
            double dblSumDecimals = dblSum - Convert.ToDouble(intSum / 11);
			if (dblSumDecimals < 0.001 && dblSumDecimals > -0.001)
			{
				return "0";
			}
			// Turns the fraction back into 11 − remainder. Convert.ToInt16 rounds, so 0.4545… × 11
			// ≈ 5 gives 6. A remainder of 1 gives 10, which maps to charX.
			dblSumDecimals = 11.0 - (dblSumDecimals * 11.0);
			if (Convert.ToInt16(dblSumDecimals) == 10)
			{
				return charX;
			}
            return Convert.ToInt16(dblSumDecimals).ToString();
		}
		/// <summary>
		/// Both shorter overloads use "X" for a check value of 10. The one-argument form also uses
		/// the cycling 2–7 weights.
		/// </summary>
		private string GetMod11(string number, string multipliers)
		{
			return GetMod11(number, multipliers, "X");
		}
		private string GetMod11(string number)
		{
			return GetMod11(number, "", "X");
		}
		/// <summary>
		/// With max 0 and min 0, no clamping happens, so the filtered digits are returned as text
		/// without being parsed.
		/// </summary>
		private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative)
		{
			return GetIntFromString(@string, allowNegative, 0);
		}
		private string GetIntFromString(string @string)
		{
			return GetIntFromString(@string, false, 0);
		}
		/// <summary>
		/// Keeps only the digits, plus a leading '-' when allowNegative is set or min &lt; 0.
		/// Clamping to [min, max] happens only when max &gt; 0 or min &lt; 0; otherwise the
		/// filtered text is returned unparsed.
		/// </summary>
		private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, long max, long min)
		{
			bool valid = true;
            bool boolMin;
            // A '-' is kept when negatives are allowed or the lower bound is below zero.
            if (min < 0 || allowNegative)
            {
                boolMin = true;
            }
            else
            {
                boolMin = false;
            }
			string tempString;
			long number;
			short counter;
			string retursString;
			// Trimming first lets a sign that follows leading spaces still be at index 0, which is
			// the only place a '-' is kept.
			@string = @string.Trim();
			retursString = "";
			for (counter = 0; counter < @string.Length; counter++)
			{
				tempString = @string.Substring(counter, 1);
				// Any other character is silently dropped, so " 12a3 " becomes "123".
				if (tempString == "0" ||
					tempString == "1" ||
					tempString == "2" ||
					tempString == "3" ||
					tempString == "4" ||
					tempString == "5" ||
					tempString == "6" ||
					tempString == "7" ||
					tempString == "8" ||
					tempString == "9" ||
					(tempString == "-" && boolMin == valid && counter == 0)
					)
				{
					retursString = retursString + tempString;
				}
			}
			// When clamping, text that cannot be parsed, such as "" or a lone "-", is treated as 0
			// and then clamped. For example, "123" with max 100 becomes "100".
			if (max > 0 || min < 0)
			{
				number = 0;
				try
				{
					number = Convert.ToInt64(retursString);
				}
				catch (Exception ex)
				{
				}
				if (number > max)
				{
					number = max;
				}
				else if (number < min)
				{
					number = min;
				}
				retursString = number.ToString();
			}
			return retursString;
		}
		/// <summary>
		/// With allowNegative, the range is symmetric, [-max, max]. Otherwise it is [0, max]. A max
		/// of 0 therefore disables clamping in both cases.
		/// </summary>
		private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, long max)
		{
			bool valid = true;
			if (allowNegative == valid)
			{
				return GetIntFromString(@string, true, max, -max);
			}
			else
			{
				return GetIntFromString(@string, allowNegative, max, 0);
			}
        }
		/// <summary>
		/// These overloads pass max 0, which skips parsing and returns only the filtered
		/// characters.
		/// </summary>
		private string GetDoubleFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative)
		{
			return GetDoubleFromString(@string, allowNegative, 0);
		}
		private string GetDoubleFromString(string @string)
		{
			return GetDoubleFromString(@string, false);
		}
		private string GetDoubleFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, double max)
		{
			bool valid = true;
			@string = @string.Trim();
			string tempString;
			string retursString;
			double number;
			short counter;
			double dblTemp;
			string strDecimal;
			retursString = "";
			bool boolHasDecimal = false;
			// Keeps digits, a '-' at index 0 when allowed, and only the first ',' or '.'.
			// boolHasDecimal is set after the test, so "1.2.3" becomes "1.23".
			for (counter = 0; counter < @string.Length; counter++)
			{
				tempString = @string.Substring(counter, 1);
				if (tempString == "0" ||
					tempString == "1" ||
					tempString == "2" ||
					tempString == "3" ||
					tempString == "4" ||
					tempString == "5" ||
					tempString == "6" ||
					tempString == "7" ||
					tempString == "8" ||
					tempString == "9" ||
					(tempString == "-" && allowNegative == valid && counter == 0) ||
					((tempString == "," || tempString == ".") && (boolHasDecimal == false))
					)
				{
					retursString = retursString + tempString;
				}
				if (tempString == "," || tempString == ".")
				{
					boolHasDecimal = true;
				}
			}
			// Only when max is nonzero is the text normalized to the current culture's decimal
			// separator, parsed, clamped and reformatted. With max 0, the separator stays as
			// typed.
			if (max != 0)
			{
				// Formats a known value to learn whether the current culture writes a comma or a
				// dot as its decimal separator.
				double dblTest = 12.34;
				strDecimal = dblTest.ToString();
				if (strDecimal.Contains(","))
				{
					retursString = retursString.Replace(".", ",");
				}
				else if (strDecimal.Contains("."))
				{
					retursString = retursString.Replace(",", ".");
				}
				number = 0;
				try
				{
					// Unparsable text, such as "" or "-", falls back to 0 before clamping.
					number = Convert.ToDouble(retursString);
				}
				catch (Exception ex)
				{
				}
				if (number > max)
				{
					number = max;
				}
				// The lower bound is -max when negatives are allowed and 0 otherwise. For example,
				// "-5" with allowNegative false and max 10 returns "0".
				if (allowNegative == valid)
				{
					dblTemp = -max;
					if (number < dblTemp)
					{
						number = dblTemp;
					}
				}
				else if (allowNegative == false && number < 0)
				{
					number = 0;
				}
				dblTemp = number;
				retursString = dblTemp.ToString();
			}
			return retursString;
		}
		/// <summary>
		/// Strings under 12 characters are valid only if they parse as an Int64 greater than zero.
		/// Longer strings are checked in 10-character chunks that must each parse, and that branch
		/// does not test the sign or size of the whole value.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool CheckIntString(string @string)
		{
			short counter;
			string substring;
			bool retusValue;
			short substrings;
			if (@string.Length < 12)
			{
				try
				{
					retusValue = Convert.ToInt64(@string) > 0;
				}
				catch (Exception ex)
				{
					return false;
				}
			}
			else
			{
				// For example, a 25-character string gives 3 chunks covering 30 characters. The
				// appended zeros supply the last 5, so the final chunk reads inside the padded
				// string.
				substrings = (short)((@string.Length / 10) + 1);
				@string = @string + "000000000000000000000";
				for (counter = 0; counter < substrings; counter++)
				{
					substring = @string.Substring(counter * 10, 10);
					try
					{
						Convert.ToInt64(substring);
					}
					catch (Exception ex)
					{
						return false;
					}
				}
				return true;
			}
			return retusValue;
		}
		/// <summary>
		/// Removes every selected item and then selects the item that now sits where the first
		/// removed item was. If that position is past the end, the last item is selected. For
		/// example, with items 0–4 and items 1 and 3 selected, the old item 2 ends up selected at
		/// index 1.
		/// </summary>
		private void RemoveSelectedItems(ListView listView)
		{
			bool selected = true;
			int counter;
			int indexSelected = listView.Items.Count - 1;
            // Walking backwards lets RemoveAt shift only indices that have already been visited.
            for (counter = listView.Items.Count - 1; counter > -1; counter--)
            {
                if (listView.Items[counter].Selected == selected)
                {
                    // Keeps the lowest removed index. If nothing was selected, it stays at the
                    // last index, and that item becomes selected.
                    indexSelected = counter >= indexSelected ? indexSelected : counter;
                    listView.Items.RemoveAt(counter);
                }
            }
            // Select next ListViewItem
            if (listView.Items.Count >= 1)
            {
                if ((listView.Items.Count - 1) < indexSelected)
                {
                    listView.Items[listView.Items.Count - 1].Selected = true;
                }
                else
                {
                    listView.Items[indexSelected].Selected = true;
                }
                listView.Select();
            }
        }
		/// <summary>
		/// Builds text of the form "Platform major.minor.revision.build" and adds a name suffix for
		/// known major/minor pairs. Some suffixes are added only for a matching build number. Any
		/// platform without its own case gets the label from the default branch.
		/// </summary>
		private string GetInformationOsVersion()
		{
			string osVersionPlatform;
			OperatingSystem os = Environment.OSVersion;
			Version version;
			short versionNumberBuild;
			short versionNumberMajor;
			short versionNumberMinor;
			int versionNumberRevision;
            switch (os.Platform)
            {
                case PlatformID.Win32Windows:
                    {
                        osVersionPlatform = "Win32Windows";
                        break;
                    }

                case PlatformID.Win32NT:
                    {
                        osVersionPlatform = "Win32NT";
                        break;
                    }

                case PlatformID.Win32S:
                    {
                        osVersionPlatform = "Win32S";
                        break;
                    }

                default:
                    {
                        osVersionPlatform = "WinCE";
                        break;
                    }
            }
            // Components other than the revision are cast to short before display, and the name
            // suffix is matched on the major and minor numbers.
            version = os.Version;
			if (version is Version)
			{
				versionNumberBuild = (short)version.Build;
				versionNumberMajor = (short)version.Major;
				versionNumberMinor = (short)version.Minor;
				versionNumberRevision = version.Revision;
				osVersionPlatform = osVersionPlatform + " " + versionNumberMajor + "." + versionNumberMinor + "." + versionNumberRevision + "." + versionNumberBuild;
				if (versionNumberMajor == 4)
				{
					if (versionNumberMinor == 1)
					{
						osVersionPlatform = osVersionPlatform + " (WinNT)";
					}
					else if (versionNumberMinor == 10)
					{
						osVersionPlatform = osVersionPlatform + " (Windows 98)";
					}
					else if (versionNumberMinor == 90)
					{
						osVersionPlatform = osVersionPlatform + " (Windows Me)";
					}
				}
				else if (versionNumberMajor == 5)
				{
					if (versionNumberMinor == 0)
					{
						osVersionPlatform = osVersionPlatform + " (Windows 2000)";
					}
					else if (versionNumberMinor == 1)
					{
						if (versionNumberBuild == 2600)
						{
							osVersionPlatform = osVersionPlatform + " (Windows XP)";
						}
					}
					else if (versionNumberMinor == 2)
					{
						if (versionNumberBuild == 3790)
						{
							osVersionPlatform = osVersionPlatform + " (Windows XP 64-bit)";
						}
					}
				}
				else if (versionNumberMajor == 6)
				{
					if (versionNumberMinor == 0)
					{
						if (versionNumberBuild == 6000)
						{
							osVersionPlatform = osVersionPlatform + " (Vista / Win2008Server)";
						}
					}
					else if (versionNumberMinor == 1)
					{
						if (versionNumberBuild >= 7600)
						{
							osVersionPlatform = osVersionPlatform + " (Windows 7 / Win2008Server R2)";
						}
					}
					else if (versionNumberMinor == 2)
					{
						osVersionPlatform = osVersionPlatform + " (Windows 8 / Win2012Server)";
					}
					else if (versionNumberMinor == 3)
					{
						osVersionPlatform = osVersionPlatform + " (Windows 8.1 / Win2012Server R2)";
					}
				}
				else if (versionNumberMajor == 10)
				{
					osVersionPlatform = osVersionPlatform + " (Windows 10)";
				}
			}
			return osVersionPlatform;
		}
		/// <summary>
		/// Returns the first local address that looks like dotted IPv4 text, or "" if there is
		/// none. Failure to get the host name is logged and gives "".
		/// </summary>
		private string GetInformationIpAddress()
		{
			string chkName = "";
			try
			{
				chkName = System.Net.Dns.GetHostName();
			}
			catch (System.Exception ex)
			{
				DateTime dateTimeTemp = DateTime.Now;
				SaveErrorLogEntry(dateTimeTemp, "Exception on System::Net::Dns::GetHostName()", ex.Message);
				return "";
			}
            System.Net.IPHostEntry myIPHostEntry;
            // Only GetHostName is wrapped in a try, so exceptions from GetHostEntry reach the
            // caller.
            myIPHostEntry = System.Net.Dns.GetHostEntry(chkName);
			string lIpAddress;
			string cleanIp;
            for (short chkAddress = 0; chkAddress < myIPHostEntry.AddressList.Length; chkAddress++)
            {
                lIpAddress = myIPHostEntry.AddressList[chkAddress].ToString();
                // Reaching the loopback address ends the search with "", even if later entries
                // would qualify.
                if (lIpAddress == "127.0.0.1")
                {
                    return "";
                }
                cleanIp = lIpAddress.Replace(".", " ");
                // Dots become spaces so CountWords and GetWords can split the address into four
                // parts. Each part must be under 4 characters and parse as an Int16 below 1000.
                if (CountWords(cleanIp) == 4)
                {
                    string[] addressSplit = GetWords(cleanIp);
                    if (addressSplit[0].Length < 4 && addressSplit[1].Length < 4 && addressSplit[2].Length < 4 && addressSplit[3].Length < 4)
                    {
                        try
                        {
                            if (Convert.ToInt16(addressSplit[0]) < 1000 && Convert.ToInt16(addressSplit[1]) < 1000 && Convert.ToInt16(addressSplit[2]) < 1000 && Convert.ToInt16(addressSplit[3]) < 1000)
                            {
                                return lIpAddress;
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                }
            }
            return "";
        }
		/// <summary>
		/// Makes text fit for embedding in SQL strings by replacing apostrophes with an acute
		/// accent and curly braces with parentheses. It then truncates the text to maxLength. A
		/// null input returns "", and the one-argument overload's limit effectively never
		/// truncates.
		/// </summary>
		private string ProperSqlString(string text, int maxLength)
		{
			if (text is null)
			{
				return "";
			}
			// Fix '
			text = text.Replace("'", "´");
			text = text.Replace("'", "´");
			// Replace curly with normal brackets
			text = text.Replace("{", "(");
			text = text.Replace("}", ")");
			// Max length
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
		/// <summary>
		/// Prices one billing period of an agreement. When billIntervallDays is below 1,
		/// billIntervall counts months of a 12-month year. Otherwise billIntervallDays counts days
		/// of a 366-day year. For example, price 1200, amount 1, 10% discount and a 3-month
		/// interval gives 3 × 1200 × 0.9 / 12 = 270.00.
		/// </summary>
		private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
		{
			// The discount is a percentage, so a discount of 25 becomes the factor 0.75.
			discount = (100 - discount) / 100;
			double retusValue;
			if (billIntervallDays < 1)
			{
				retusValue = (amount * billIntervall * price * discount) / 12;
			}
			else
			{
				retusValue = (amount * billIntervallDays * price * discount) / 366.0;
			}
			// Rounds to two decimals. Convert.ToInt64 rounds to the nearest whole number, with
			// ties going to the even one.
			retusValue = Convert.ToDouble(Convert.ToInt64(retusValue * 100)) / 100;
			return retusValue;
		}
		/// <summary>
		/// Adds VAT given as a percentage, for example 100 at 25 gives 125. CalculatePriceExclVat
		/// below reverses this, turning 125 at 25 back into 100.
		/// </summary>
		private double CalculatePriceInclVat(double price, double vat)
		{
			return ((vat + 100) * price) / 100;
		}
		private double CalculatePriceExclVat(double priceIncl, double vat)
		{
			return (100 / (vat + 100)) * priceIncl;
		}
		/// <summary>
		/// Returns only the VAT amount, rounded to two decimals, so 19.99 at 25 gives 5.00.
		/// </summary>
		private double CalculateVat(double price, double vat)
		{
			return Convert.ToDouble(Convert.ToInt64(price * vat / 100 * 100)) / 100;
		}
		/// <summary>
		/// Applies quantity and percentage discount, then rounds to two decimals. For example,
		/// 19.99 × 3 at 10% discount gives 53.973, which becomes 53.97.
		/// </summary>
		private double CalculateServicePrice(double price, double amount, double discount)
		{
			double retusValue;
			retusValue = price * amount * ((100 - discount) / 100);
			return retusValue = Convert.ToDouble(Convert.ToInt64(retusValue * 100)) / 100;
		}
		/// <summary>
		/// Each Increase*Array returns a new, longer array with the old elements copied in, and the
		/// caller must use the returned array. The added slots hold "", 0 or false. A negative
		/// increase makes the new array shorter than the copy loop expects, so indexing throws.
		/// </summary>
		private string[] IncreaseStringArray(string[] oldArray, int increase)
		{
			int counter;
			string[] newArray = new string[oldArray.Length + increase];
			for (int i = 0; i < oldArray.Length; i++)
			{
				newArray[i] = oldArray[i];
            }
			for (counter = oldArray.Length; counter < newArray.Length; counter++)
			{
				newArray[counter] = "";
			}
			return newArray;
		}
		private int[] IncreaseInt32Array(int[] oldArray, int increase)
		{
			int counter;
			int[] newArray = new int[oldArray.Length + increase];
			for (int i = 0; i < oldArray.Length; i++)
			{
				newArray[i] = oldArray[i];
			}
			for (counter = oldArray.Length; counter < newArray.Length; counter++)
			{
				newArray[counter] = 0;
			}
			return newArray;
		}
		private short[] IncreaseInt16Array(short[] oldArray, int increase)
		{
			int counter;
			short[] newArray = new short[oldArray.Length + increase];
			for (int i = 0; i < oldArray.Length; i++)
			{
				newArray[i] = oldArray[i];
            }
			for (counter = oldArray.Length; counter < newArray.Length; counter++)
			{
				newArray[counter] = 0;
			}
			return newArray;
		}
		private long[] IncreaseInt64Array(long[] oldArray, int increase)
		{
			int counter;
            long[] newArray = new long[oldArray.Length + increase];
			for (int i = 0; i < oldArray.Length; i++)
			{
				newArray[i] = oldArray[i];
            }
			for (counter = oldArray.Length; counter < newArray.Length; counter++)
			{
				newArray[counter] = 0;
			}
			return newArray;
		}
		private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
		{
			int counter;
			bool[] newArray = new bool[oldArray.Length + increase];
			for (int i = 0; i < oldArray.Length; i++)
			{
				newArray[i] = oldArray[i];
			}
			for (counter = oldArray.Length; counter < newArray.Length; counter++)
			{
				newArray[counter] = false;
			}
			return newArray;
		}
		/// <summary>
		/// New slots are filled with the current time as each one is set, not with a default
		/// DateTime.
		/// </summary>
		private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
		{
			int counter;
			DateTime[] newArray = new DateTime[oldArray.Length + increase];
			for (int i = 0; i < oldArray.Length; i++)
			{
				newArray[i] = oldArray[i];
            }
			for (counter = oldArray.Length; counter < newArray.Length; counter++)
			{
				DateTime temp = DateTime.Now;
				newArray[counter] = temp;
			}
			return newArray;
		}
		private double[] IncreaseDoubleArray(double[] oldArray, int increase)
		{
			int counter;
			double[] newArray = new double[oldArray.Length + increase];
			for (int i = 0; i < oldArray.Length; i++)
			{
				newArray[i] = oldArray[i];
            }
			for (counter = oldArray.Length; counter < newArray.Length; counter++)
			{
				newArray[counter] = 0;
			}
			return newArray;
		}
		/// <summary>
		/// Finds when an agreement that renews in whole periods of length months really ends. A
		/// cancellation ends it at the first period end on or after cancelDate plus cancelTime
		/// months. For example, with length 12 and a cancellation at month 11 with a 3-month
		/// notice, the notice ends at month 14, so the agreement ends at month 24.
		/// </summary>
		private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, [MarshalAs(UnmanagedType.U1)] bool canceled, DateTime cancelDate, int cancelTime)
		{
			if (!canceled)
			{
				// An agreement that was not canceled gets an end 100 periods away.
				return agreementStart.AddMonths(length * 100);
			}
			short counter;
			DateTime endOfAgreemant = agreementStart.AddMonths(length);
			DateTime cancellationEnd = cancelDate.AddMonths(cancelTime);
			// Each pass that still finds the notice end later than the current end moves the end
			// one period further. The loop is bounded at 999 passes, and a length of 0 leaves the
			// end at the start.
			for (counter = 0; counter < 999; counter++)
			{
				if (cancellationEnd > endOfAgreemant)
				{
					endOfAgreemant = agreementStart.AddMonths(length * (counter + 2));
				}
			}
			return endOfAgreemant;
		}
		/// <summary>
		/// Shows the no-permission notice in the selected language, using the last text for any
		/// unlisted code. The caption comes from strStandard_Message.
		/// </summary>
		private void NoUserAccessMessage()
		{
			string strTemp;
			if (selectedLanguage == "en")
			{
				strTemp = "The user has no permission.";
			}
			else if (selectedLanguage == "no")
			{
				strTemp = "Brukeren mangler tillatelse.";
			}
			else if (selectedLanguage == "de")
			{
				strTemp = "Brugeren mangler tilladelse.";
			}
			else if (selectedLanguage == "fi")
			{
				strTemp = "Käyttäjälle puuttuu lupa.";
			}
			else
			{
				strTemp = "Användaren saknar behörighet.";
			}
			MessageBox.Show(strTemp, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}
		/// <summary>
		/// Reduces an address to its meaningful words. Text without a dot is returned unchanged.
		/// Otherwise, anything from '@' onward is cut off, dots become spaces, and only words
		/// longer than 4 characters without ':', '/' or ',' are kept. For example, dot-separated
		/// parts of lengths 3, 7 and 3 yield only the 7-character part.
		/// </summary>
		private string GetStringFromInternetAddress(string address)
		{
			string originalAddress = address;
			if (!address.Contains("."))
			{
				return address;
			}
			address = address.Replace(".", " ");
			for (short counter = 0; counter < address.Length; counter++)
			{
				if (address.Substring(counter, 1) == "@")
				{
					address = address.Substring(0, counter);
					break;
				}
			}
			// Falls back to the original text when nothing is left before '@'. The check after the
			// loop does the same when no word qualifies, such as two 4-letter name parts.
			if (string.IsNullOrEmpty(address.Trim())) { return originalAddress; }
			string[] splittedString = GetWords(address, " ");
			string result = "";
			for (short counter = 0; counter < splittedString.Length; counter++)
			{
				if (splittedString[counter].Length > 4 && !splittedString[counter].Contains(":") && !splittedString[counter].Contains("/") && !splittedString[counter].Contains(","))
				{
					if ((result ?? "") != "")
					{
						result = result + " ";
					}
					result = result + splittedString[counter];
				}
			}
			if ((result ?? "") == "")
			{
				return originalAddress;
			}
			return result;
		}
		/// <summary>
		/// Appends one entry to ErrorLog.bin in binDirectory as three length-prefixed BinaryWriter
		/// strings: the time text, the internal message and the exception message. It retries up to
		/// maxSaveAttempts times, sleeping timeBetweenSaveLoad between tries, and returns true on
		/// the first success. With maxSaveAttempts of 0 or less, it never writes and returns false.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
		{
			FileStream fileStream = null;
			BinaryWriter writer;
			int counter = 0;
			while (counter < maxSaveAttempts)
			{
				try
				{
					fileStream = new FileStream(binDirectory + @"ErrorLog.bin", FileMode.Append);
					writer = new BinaryWriter(fileStream);
					writer.Write(dateTime.ToString());
					writer.Write(internalError);
					writer.Write(exceptionError);
					fileStream.Close();
					return true;
				}
				catch (Exception ex)
				{
					// The stream may be null if opening it failed, so the Close is wrapped and any
					// exception from it is ignored.
					try
					{
						fileStream.Close();
					}
					catch (Exception ex2)
					{
					}
					Thread.Sleep(timeBetweenSaveLoad);
				}
				counter++;
			}
			try
			{
				fileStream.Close();
			}
			catch (Exception ex)
			{
			}
			return false;
		}

		/// <summary>
		/// ProcessStart and ProcessStop are meant to bracket long work, showing the wait cursor
		/// until ProcessStop restores the default cursor.
		/// </summary>
		public void ProcessStart()
		{
			Cursor = Cursors.WaitCursor;
		}
		public void ProcessStop()
		{
			Cursor = Cursors.Default;
		}
        /// <summary>
        /// Returns the rounding difference between the formatted total including VAT and the sum of
        /// the formatted VAT and excl-VAT parts. Each value goes through ConvertToPrice for the
        /// currency and is parsed back. Only the total passes true as the third argument.
        /// </summary>
        private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
        {
            bool comma = true;
            bool dot = true;
            string decimalString = "";
            // Learns the culture's decimal separator by formatting 1.2, and a dot wins if both
            // tests match. Every ',' or '.' in the formatted prices is then rewritten to that
            // separator before parsing.
            if (Convert.ToString(1.2).Contains(",") == comma)
            {
                decimalString = ",";
            }
            if (Convert.ToString(1.2).Contains(".") == dot)
            {
                decimalString = ".";
            }
            double roundOffValue;
            dblVat = Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", decimalString).Replace(".", decimalString));
            dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", decimalString).Replace(".", decimalString));
            roundOffValue = Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", decimalString).Replace(".", decimalString)) - dblVat - dblPriceExcl;

            // Nudges a nonzero difference 0.00001 further from zero, and leaves 0 unchanged.
            if (roundOffValue > 0)
            {
                roundOffValue += 0.00001;
            }
            else if (roundOffValue < 0)
            {
                roundOffValue -= 0.00001;
            }
            return roundOffValue;
        }
        /// <summary>
        /// Returns false at the first byte outside the allowed set, and an empty string returns
        /// true. The numbers are ASCII codes: '.', letters, digits and the listed punctuation are
        /// allowed, and '@' (64) is allowed only when email is true. The one-argument overload
        /// passes email true.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
		private bool CheckValidInternetCharacters(string @string, [MarshalAs(UnmanagedType.U1)] bool email)
		{
			bool valid = true;
			byte asciiKod;
			int counter;
			byte[] array = Encoding.ASCII.GetBytes(@string);
			for (counter = 0; counter < array.Length; counter++)
			{
				asciiKod = (byte)(array[counter]);
				if (asciiKod == 46 || (asciiKod >= 65 && asciiKod <= 90) || (asciiKod >= 97 && asciiKod <= 122) || (asciiKod >= 48 && asciiKod <= 57) || asciiKod == 33 || (asciiKod >= 35 && asciiKod <= 39) || asciiKod == 42 || asciiKod == 43 || asciiKod == 45 || asciiKod == 47 || asciiKod == 61 || asciiKod == 63 || (asciiKod == 64 && email == valid) || (asciiKod >= 94 && asciiKod <= 96) || (asciiKod >= 123 && asciiKod <= 126) || asciiKod == 140 || asciiKod == 142 || asciiKod == 156 || asciiKod == 158 || asciiKod == 159 || asciiKod >= 192)
				{
				}
				else
				{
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
		private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
		{
			int valOne = 20;
			int intOne = 1;
			int valTwo = 200;
			int intTwo = 10;
			int valThree = 2000;
			int intThree = 100;
			int valFour = 20000;
			int intFour = 1000;
			int valFive = 200000;
			int intFive = 10000;
			// Picks a step size by value range: below 20 steps by 1, below 200 by 10, and so on up
			// to 10000 below 200000. At 200000 and above, the existing Increment is left as it is.
			// For example, a value of 150 gets a step of 10.
			if (numericUpDown.Value < valOne)
			{
				numericUpDown.Increment = intOne;
			}
			else if (numericUpDown.Value < valTwo)
			{
				numericUpDown.Increment = intTwo;
			}
			else if (numericUpDown.Value < valThree)
			{
				numericUpDown.Increment = intThree;
			}
			else if (numericUpDown.Value < valFour)
			{
				numericUpDown.Increment = intFour;
			}
			else if (numericUpDown.Value < valFive)
			{
				numericUpDown.Increment = intFive;
			}
		}
		/// <summary>
		/// This method and the next mark a control as edited by setting its text colors to
		/// colorChangedText.
		/// </summary>
		private void ValidateLabelChange(Label label)
		{
			label.ForeColor = colorChangedText;
		}
		private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
		{
			dateTimePicker.CalendarTitleForeColor = colorChangedText;
			dateTimePicker.CalendarForeColor = colorChangedText;
		}
		/// <summary>
		/// Trims the text and strips leading '0' characters, so "007" becomes "7" and "000" becomes
		/// "". The loop is bounded by the trimmed length, and the Length check stops it once the
		/// string is empty.
		/// </summary>
		private string RemoveInitialZeros(string @string)
		{
			@string = @string.Trim();
			int counter;
			int length = @string.Length;
			for (counter = 0; counter < length; counter++)
			{
				if (@string.Length <= 0 || @string.Substring(0, 1) != "0")
				{
					break;
				}
				@string = @string.Substring(1, @string.Length - 1);
			}
			return @string;
		}
	}
}
