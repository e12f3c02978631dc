/*
 * Helper methods of the form: keeping a form on the visible desktop and growing its minimum size
 * for auto scaling, computing modulus-11 check digits, filtering typed text down to integer or
 * decimal strings with optional clamping, money and VAT arithmetic rounded to cents, growing typed
 * arrays, and small UI and environment helpers. Several read form fields such as selectedLanguage,
 * autoScaleRatioX/Y, colorChangedText, binDirectory, maxSaveAttempts and timeBetweenSaveLoad. The
 * host-name failure in GetInformationIpAddress is written through SaveErrorLogEntry, which appends
 * records to ErrorLog.bin and retries on failure.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using System.IO;
using System.Net;
using System.Threading;

namespace Ekonomi
{
	public partial class CancelConfirmAgreement : Form
	{
		//Has placed form in an non visible area
		private void CheckFormValues(Form form, double ratioX, double ratioY)
		{
			// i ends as the primary screen's working-area height and num as the sum of every
			// screen's working-area width, so widths add up while the height comes only from the
			// primary screen. i stays 700 if no screen is primary. Example: two 1920x1040 working
			// areas give num = 3840 and i = 1040.
			int i = 700;
			int num = 0;
			Screen[] screens = Screen.AllScreens;
			int screenIndex = 0;
			while (screenIndex < screens.Length)
			{
				Screen screen = screens[screenIndex];
				if (screen.Primary)
				{
                    i = screen.WorkingArea.Height;
				}
                num = screen.WorkingArea.Width + num;
				screenIndex++;
			}
			string text;
			// The 3 px margin means a form whose corner is within 3 px of the right or bottom
			// bound counts as off the desktop. The question uses the selected language, and any
			// code other than the four tested ones gets the Swedish text.
			if (form.Location.X + 3 > num || form.Location.Y + 3 > i)
			{
				if (this.selectedLanguage == "en")
				{
					text = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
				}
				else
				{
					if (this.selectedLanguage == "no")
					{
						text = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
					}
					else
					{
						if (this.selectedLanguage == "de")
						{
							text = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
						}
						else
						{
							if (this.selectedLanguage == "fi")
							{
								text = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
							}
							else
							{
								text = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
							}
						}
					}
				}
				// Answering No returns at once, so the form keeps its position and every later
				// clamp, resize and scaling step is skipped.
				if (MessageBox.Show(this, text, this.GetMessageTitle(text), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				{
					return;
				}
				form.Location = new Point(3, 3);
			}
			// Pulls a form that overhangs the right bound back so its right edge meets num, but
			// never left of x = 3. Example: num 1920, width 800, X 1500 gives X 1120.
			if (form.Width + form.Location.X > num)
			{
				int num3 = num - form.Width;
				num3 = ((num3 >= 3) ? num3 : 3);
                form.Location = new Point(num3, form.Location.Y);
			}
			// The same rule for the bottom: height 600 at Y 700 with i 1040 moves the form to Y
			// 440.
			if (form.Height + form.Location.Y > i)
			{
				int num3 = i - form.Height;
				num3 = ((num3 >= 3) ? num3 : 3);
                form.Location = new Point(form.Location.X, num3);
			}
			// The virtual screen's left and top can be negative when a monitor sits left of or
			// above the primary one, so only positions beyond that outer bound are reset to 3.
			if (form.Location.X < SystemInformation.VirtualScreen.Left)
			{
                form.Location = new Point(3, form.Location.Y);
			}
			if (form.Location.Y < SystemInformation.VirtualScreen.Top)
			{
                form.Location = new Point(form.Location.X, 3);
			}

			// These resize the form to the usable area minus 6 px, never below its minimum size.
			if (form.Width > num)
			{
                // num is reused as the new width here, so after this block it no longer holds the
                // desktop width; the later steps only use it as scratch.
                num = num - 6;
                int num3;
                if (num < form.MinimumSize.Width)
				{
                    num3 = form.MinimumSize.Width;
					num = num3;
				}
                form.Size = new Size(num, form.Height);
			}
			if (form.Height > i)
			{
                i = i - 6;
                int num3;
                if (i < form.MinimumSize.Height)
				{
                    num3 = form.MinimumSize.Height;
					i = num3;
				}
                form.Size = new Size(form.Width, i);
			}
			// Only runs when auto scaling is above 1 on an axis and the form is resizable on at
			// least one axis. The factor moves part of the way from 1 toward the auto-scale ratio:
			// autoScaleRatioX 1.5 with ratioX 0.25 gives num4 = 0.5 * 0.25 + 1 = 1.125.
			if ((this.autoScaleRatioX > 1.0 || this.autoScaleRatioY > 1.0) && (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height))
			{
				double num4 = (this.autoScaleRatioX - 1.0) * ratioX + 1.0;
				double num5 = (this.autoScaleRatioY - 1.0) * ratioY + 1.0;
                num = form.MinimumSize.Width;
                i = form.MinimumSize.Height;
                // An axis whose minimum equals its maximum keeps its minimum. Otherwise the scaled
                // minimum is capped by the maximum unless that is 0, which in WinForms means no
                // maximum. Example: minimum width 400 * 1.125 = 450.
                if (form.MinimumSize.Width != form.MaximumSize.Width)
				{
                    num = Convert.ToInt32((double)form.MinimumSize.Width * num4);
                    if (num > form.MaximumSize.Width && form.MaximumSize.Width > 0)
					{
                        num = form.MaximumSize.Width;
					}
				}

                if (form.MinimumSize.Height != form.MaximumSize.Height)
				{
                    i = Convert.ToInt32((double)form.MinimumSize.Height * num5);
                    if (i > form.MaximumSize.Height && form.MaximumSize.Height > 0)
					{
                        i = form.MaximumSize.Height;
					}
				}
                form.MinimumSize = new Size(num, i);
			}
		}
		private void CheckFormValues(Form form)
		{
			// The default applies a quarter of the horizontal and half of the vertical scaling
			// excess to the minimum size.
			this.CheckFormValues(form, 0.25, 0.5);
        }

		private string GetMod11(string number, string multipliers, string charX)
		{
            // Both inputs are reduced by OnlyKeepNumbersInString before use, and a number that is
            // empty after that returns an empty string instead of a check digit.
            multipliers = OnlyKeepNumbersInString(multipliers);
            number = OnlyKeepNumbersInString(number);
            if (String.IsNullOrEmpty(number))
            {
                return "";
            }
			// The multiplier string is doubled repeatedly until it is at least as long as the
			// number, so the weights cycle. For example, "21" with a 5-digit number becomes 8
			// characters long.
			if (multipliers.Length > 0)
			{
				int doubling = 0;
				while (multipliers.Length < number.Length)
				{
					multipliers = multipliers + multipliers;
					doubling++;
				}
			}
			int num2;
            // array receives the digits in reverse, so array[0] is the rightmost digit and the
            // weights are applied from the right. Example: "1234" becomes {4, 3, 2, 1}.
            int[] array = new int[number.Length];
			int i = 0;
			int arrayLength = array.Length;

			while (i < arrayLength)
			{
				array[i] = 0;
				i++;
			}
			short num3 = 0;
			short lastIndex = (short)(number.Length - 1);
			if ((int)num3 <= (int)lastIndex)
			{
				do
				{
					array[(int)num3] = Convert.ToInt32(number.Substring(number.Length - (int)num3 - 1, 1));
					num3 = (short)((int)num3 + 1);
				}
				while ((int)num3 <= (int)lastIndex);
			}
			short num4 = 2;
            num2 = 0;
			// With no multipliers the weights 2 to 7 repeat from the rightmost digit: for "1234"
			// the sum is 4*2 + 3*3 + 2*4 + 1*5 = 30.
			if (multipliers == "")
			{
				short num5 = 0;
				short digitCount = (short)array.Length;
				if ((int)num5 < (int)digitCount)
				{
					do
					{
                        num2 += array[(int)num5] * (int)num4;
						num4 += 1;
                        num4 = ((int)num4 <= 7) ? num4 : (short)2;
						num5 += 1;
					}
					while ((int)num5 < (int)digitCount);
				}
			}
			else
			{
				short num6 = 0;
				short digitCount = (short)array.Length;
				if ((int)num6 < (int)digitCount)
				{
					do
					{
                        // The i-th character of the doubled multiplier string weights the i-th
                        // digit from the right, so the first multiplier applies to the last digit.
                        num2 += Convert.ToInt32(multipliers.Substring((int)num6, 1)) * array[(int)num6];
						num6 += 1;
					}
					while ((int)num6 < (int)digitCount);
				}
			}
            // num8 is the fractional part of sum / 11, that is remainder / 11; a remainder of 0
            // returns "0".
            double num7 = Convert.ToDouble(num2) / 11.0;
			double num8 = num7 - (double)(num2 / 11);
			if (num8 < 0.001 && num8 > -0.001)
			{
				return "0";
			}
			// 11 minus the remainder is the check digit. Example: sum 30 leaves remainder 8, so
			// the result is "3". Convert.ToInt16 rounds away the small floating error, and a
			// remainder of 1 gives 10, which returns charX.
			num8 = 11.0 - num8 * 11.0;
			if (Convert.ToInt16(num8) != 10)
			{
				return Convert.ToInt16(num8).ToString();
			}
			return charX;
		}
		private string GetMod11(string number, string multipliers)
		{
			return this.GetMod11(number, multipliers, "X");
		}
		private string GetMod11(string number)
		{
			// Uses the repeating 2 to 7 weights and "X" for a check value of 10.
			return this.GetMod11(number, "", "X");
		}

		private string GetIntFromString( string @string, bool allowNegative)
        {
            // With max 0 and min 0 no limit applies, so the filtered digits come back unparsed and
            // may be empty.
            return GetIntFromString(@string, allowNegative, 0L);
        }

        private string GetIntFromString(string @string)
        {
            return GetIntFromString(@string, false, 0L);
        }
        
        /// <summary>
        /// Keeps only the digits, plus a leading '-' when allowNegative is set or min is negative.
        /// If a limit is set (max &gt; 0 or min &lt; 0), the result is parsed and clamped, and an
        /// empty or overflowing string becomes "0". With no limit, the filtered string is returned
        /// raw and may be empty.
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative, long max, long min)
		{
            bool bool_true = true;
			string text;
			long num;
            bool flag;
            if (min < 0 || allowNegative)
            {
                flag = true;
            }
            else
            {
                flag = false;
            }
            
            // Trimming comes first, so a '-' is kept only at index 0 of the trimmed text and only
            // when negatives are allowed. Every other character is dropped: " -12a3" becomes
            // "-123".
            @string = @string.Trim();
            string str = "";
			short num2 = 0;
			short lastIndex = (short)(@string.Length - 1);
			if ((int)num2 <= (int)lastIndex)
			{
				do
				{
					text = @string.Substring((int)num2, 1);
                    if (text == "0" || text == "1" || text == "2" || text == "3" || text == "4" || text == "5" || text == "6" || text == "7" || text == "8" || text == "9" || (text == "-" && flag == bool_true && num2 == 0))
					{
						str = str + text;
					}
					num2 += 1;
				}
				while ((int)num2 <= (int)lastIndex);
			}

            // A string that cannot be parsed (empty, a lone '-', or beyond the long range) stays 0
            // and is then clamped, so with min 5 an empty input returns "5".
            if (max > 0 || min < 0)
			{
				num = 0L;
				try
				{
					num = Convert.ToInt64(str);
				}
				catch (Exception)
				{
				}
				if (num > max)
				{
					num = max;
				}
                else if (num < min)
                {
                    num = min;
                }
				return num.ToString();
			}

            return str;
		}
        
		private string GetIntFromString(string @string, bool allowNegative, long max)
		{
            bool bool_true = true;
            if (allowNegative == bool_true)
            {
                // Allowing negatives makes the range symmetric, so max 100 clamps to -100..100.
                // With max 0 the bounds are 0 and 0 either way and the raw filtered string is
                // returned.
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

        private string GetDoubleFromString(string @string, bool allowNegative, double max)
		{
            bool bool_true = true;
			// Keeps digits, a '-' only at index 0 when allowNegative is set, and only the first
			// ',' or '.', whichever comes first. Later separators are dropped: "1.234,5" becomes
			// "1.2345".
			@string = @string.Trim();
			short num = 0;
            string str = "";
			double num2;
			bool flag = false;
			short lastIndex = (short)(@string.Length - 1);
			if ((int)num <= (int)lastIndex)
			{
				do
				{
					string text = @string.Substring((int)num, 1);
					if (!(text == "0") && !(text == "1") && !(text == "2") && !(text == "3") && !(text == "4") && !(text == "5") && !(text == "6") && !(text == "7") && !(text == "8") && !(text == "9"))
					{
                        if (text == "-" && allowNegative == bool_true && (int)num == 0)
						{
							str += text;
						}
                        else if ((text == "," || text == ".") && !flag)
						{
							str += text;
							flag = true;
						}
					}
					else
					{
                        str += text;
					}
					num += 1;
				}
				while ((int)num <= (int)lastIndex);
            }
            // With max 0, the default of the shorter overloads, the filtered text is returned as
            // it is, with no separator conversion and no clamping.
            if (max != 0)
			{
                double num4 = 12.34;
                if (num4.ToString().Contains(","))
                {
                    str = str.Replace(".", ",");
                }
                else if (num4.ToString().Contains("."))
                {
                    str = str.Replace(",", ".");
                }
                // Unparseable text becomes 0. The clamp is to -max..max when negatives are allowed
                // and to 0..max otherwise, so max 50 turns "75" into "50". The result is formatted
                // in the current culture.
                num2 = 0.0;
				try
				{
					num2 = Convert.ToDouble(str);
				}
				catch (Exception)
				{
				}
				if (num2 > max)
				{
					num2 = max;
				}
                if (allowNegative == bool_true)
				{
                    double num5 = -max;
                    if (num2 < num5)
					{
                        num2 = num5;
					}
				}
				else
				{
                    if (allowNegative == false && num2 < 0.0)
					{
						num2 = 0.0;
					}
				}
				return num2.ToString();
			}
            return str;
        }

        private bool CheckIntString(string @string)
		{
			byte b;
			// A string under 12 characters must parse as a long and be above zero. "0", negatives,
			// empty and non-numeric text return false.
			if (@string.Length < 12)
			{
				try
				{
					if (Convert.ToInt64(@string) > 0L)
					{
						b = 1;
					}
					else
					{
						b = 0;
					}
				}
				catch (Exception)
				{
					return false;
				}
			}
			else
			{
				// Longer strings are parsed in 10-character slices so no single parse overflows a
				// long. There are length / 10 + 1 slices, and the appended zeros fill the last
				// one: 25 characters give 3 slices over 30 characters. This branch does not test
				// that the value is positive.
				short num = (short)(@string.Length / 10 + 1);
				@string += "000000000000000000000";
				short num2 = 0;
				while ((int)num2 < (int)num)
				{
					string string2 = @string.Substring((int)num2 * 10, 10);
					try
					{
						Convert.ToInt64(string2);
					}
					catch (Exception)
					{
						return false;
					}
					num2 += 1;
				}
				b = 1;
			}
			return b != 0;
		}

		private void RemoveSelectedItems(ListView listView)
		{
            bool bool_true = true;
			// Items are removed from the end backwards so each removal leaves the indices still to
			// be visited unchanged. num ends at the lowest removed index, or at the last index if
			// nothing was selected.
			int num = listView.Items.Count - 1;
			int i = listView.Items.Count - 1;
			while (i > -1)
			{
				int num2;
				if (listView.Items[i].Selected == bool_true)
				{
					num2 = ((i < num) ? i : num);
					num = num2;
					listView.Items.RemoveAt(i);
				}
				i--;
			}
			// The item now at num is selected, or the last item if fewer remain. Example: removing
			// items 2 and 3 of 5 selects the item now at index 2. An emptied list gets no
			// selection or focus.
			if (listView.Items.Count >= 1)
			{
				if (listView.Items.Count - 1 < num)
				{
                    listView.Items[listView.Items.Count - 1].Selected = (bool_true);
				}
				else
				{
                    listView.Items[num].Selected = (bool_true);
				}
				listView.Select();
			}
		}
		private string GetInformationOsVersion()
		{
			string result;
			OperatingSystem operatingSystem = Environment.OSVersion;
			// Any platform value other than the three tested Windows ones is reported as "WinCE".
			PlatformID platform = operatingSystem.Platform;
            if (platform == PlatformID.Win32NT)
            {
                result = "Win32NT";
            }
            else if (platform == PlatformID.Win32S)
            {
                result = "Win32S";
            }
            else if (platform == PlatformID.Win32Windows)
            {
                result = "Win32Windows";
            }
            else
            {
                result = "WinCE";
            }
			System.Version version = operatingSystem.Version;

			if (version == null)
			{
				return result;
			}

			// The other parts are cast through short, so values above 32767 wrap. The third part
			// shown is the OS revision.
			int build = (int)((short)version.Build);
			int major = (int)((short)version.Major);
			int minor = (int)((short)version.Minor);
			int revision = version.Revision;

            // The text reads platform major.minor.revision.build, for example "Win32NT
            // 6.1.0.7601".
            result = string.Concat(new string[]
			{
                result,
				" ",
				major.ToString(),
				".",
				minor.ToString(),
				".",
				revision.ToString(),
				".",
                build.ToString()
			});

            // A label is added only for matched major and minor numbers, and for some also the
            // build; anything else keeps just the numbers. For 6.1 any build of 7600 or more
            // qualifies, while 6.0 needs exactly 6000.
            if (major == 4)
			{
				if (minor == 1)
				{
                    result += " (WinNT)";
				}
				else
				{
					if (minor == 10)
					{
                        result += " (Windows 98)";
					}
					else
					{
						if (minor == 90)
						{
                            result += " (Windows Me)";
						}
					}
				}
			}
			else
			{
				if (major == 5)
				{
					if (minor == 0)
					{
                        result += " (Windows 2000)";
					}
					else
					{
						if (minor == 1)
						{
							if (build == 2600)
							{
                                result += " (Windows XP)";
							}
						}
						else
						{
							if (minor == 2 && build == 3790)
							{
                                result += " (Windows XP 64-bit)";
							}
						}
					}
				}
				else
				{
					if (major == 6)
					{
						if (minor == 0)
						{
							if (build == 6000)
							{
                                result += " (Vista / Win2008Server)";
							}
						}
						else
						{
							if (minor == 1)
							{
								if (build >= 7600)
								{
                                    result += " (Windows 7 / Win2008Server R2)";
								}
							}
							else
							{
								if (minor == 2)
								{
                                    result += " (Windows 8 / Win2012Server)";
								}
								else
								{
									if (minor == 3)
									{
                                        result += " (Windows 8.1 / Win2012Server R2)";
									}
								}
							}
						}
					}
					else
					{
						if (major == 10)
						{
                            result += " (Windows 10)";
						}
					}
				}
			}
			return result;
		}
		private string GetInformationIpAddress()
		{
			string result = "";
			try
			{
				// Only the host-name lookup is guarded. If it throws, the message is logged and an
				// empty string is returned.
				result = Dns.GetHostName();
			}
			catch (Exception ex)
			{
                SaveErrorLogEntry(DateTime.Now, "Exception on System::Net::Dns::GetHostName()", ex.Message);
				string text = "";
				return text;
			}

            string str;
            IPHostEntry hostEntry = Dns.GetHostEntry(result);
            short num;
			string[] array;
            for (num = 0; num < hostEntry.AddressList.Length; num = (short)((int)num + 1))
			{
                str = hostEntry.AddressList[(int)num].ToString();
                if (str == "127.0.0.1")
				{
					return "";
				}
                string text2 = str.Replace(".", " ");
                if (CountWords(text2) == 4)
				{
                    array = GetWords(text2);
                    if (array[0].Length < 4 && array[1].Length < 4 && array[2].Length < 4 && array[3].Length < 4)
					{
						try
						{
							if (Convert.ToInt16(array[0]) < 1000 && Convert.ToInt16(array[1]) < 1000 && Convert.ToInt16(array[2]) < 1000 && Convert.ToInt16(array[3]) < 1000)
							{
                                return str;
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
			if (text == null)
			{
				return "";
			}
			// Straight apostrophes become acute accents and braces become parentheses, then the
			// text is cut to maxLength characters: "O'Neil {x}" becomes "O´Neil (x)". A null input
			// returns "".
			text = text.Replace(@"'", @"´");
			text = text.Replace('\'', '´');
			text = text.Replace('{', '(');
			text = text.Replace('}', ')');
			
            if (text.Length > maxLength)
			{
				text = text.Substring(0, maxLength);
			}
			return text;
		}
		private string ProperSqlString(string text)
		{
			// The very large default length means the text is not cut in practice.
			return this.ProperSqlString(text, 999999999);
		}
		private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
		{
			// discount is a percentage turned into a factor, so 10 gives 0.9. With
			// billIntervallDays under 1 the price is spread over 12 months and charged for
			// billIntervall months; otherwise it is charged per day over a 366-day year. Example:
			// price 1200, amount 2, discount 10 and 3 months give 2 * 3 * 1200 * 0.9 / 12 = 540.
			discount = (100.0 - discount) / 100.0;
			double num;
			if (billIntervallDays < 1.0)
			{
				num = amount * billIntervall * price * discount / 12.0;
			}
			else
			{
				num = amount * billIntervallDays * price * discount / 366.0;
			}
			// Convert.ToInt64 rounds the cents to the nearest whole, with ties to even, so 540.125
			// becomes 54012.5 cents, then 54012, then 540.12.
			return (double)Convert.ToInt64(num * 100.0) / 100.0;
		}
		private double CalculatePriceInclVat(double price, double vat)
		{
			// vat is a percentage and the result is not rounded: price 100 at vat 25 gives 125.
			return (vat + 100.0) * price / 100.0;
		}
		private double CalculatePriceExclVat(double priceIncl, double vat)
		{
			// The inverse of CalculatePriceInclVat, also not rounded: 125 at vat 25 gives 100.
			return 100.0 / (vat + 100.0) * priceIncl;
		}
        private double CalculateVat(double price, double vat)
        {
            // The VAT amount is rounded to cents: 99.99 at 25 gives 24.9975, that is 2499.75
            // cents, rounded to 2500, so 25.
            return Convert.ToDouble(Convert.ToInt64(((price*vat)/100.0)*100.0))/100.0;
        }
        private double CalculateServicePrice(double price, double amount, double discount)
		{
			// A line total after a percentage discount, rounded to cents the same way: price
			// 19.99, amount 3, discount 0 gives 59.97.
			return (double)Convert.ToInt64(price * amount * ((100.0 - discount) / 100.0) * 100.0) / 100.0;
		}
		private string[] IncreaseStringArray(string[] oldArray, int increase)
		{
			int i;
			
			// Returns a new array, longer by increase, holding the old elements in the same order.
			// The new slots get "" instead of the null a string array would otherwise hold.
			string[] array = new string[oldArray.Length + increase];
			int j = 0;
			int oldLength = oldArray.Length;
			if (j < oldLength)
			{
				do
				{
					array[j] = oldArray[j];
					j++;
				}
				while (j < oldLength);
			}
			i = oldArray.Length;
			int num;
			if (i < array.Length)
			{
				do
				{
					array[i] = "";
					num = i + 1;
					i = num;
				}
				while (num < array.Length);
			}
			return array;
		}
		private int[] IncreaseInt32Array(int[] oldArray, int increase)
		{
			int i;
			
			// Same copy-and-extend pattern; the tail is filled with 0, which matches the array's
			// default.
			int[] array = new int[oldArray.Length + increase];
			int j = 0;
			int oldLength = oldArray.Length;
			if (j < oldLength)
			{
				do
				{
					array[j] = oldArray[j];
					j++;
				}
				while (j < oldLength);
			}
			i = oldArray.Length;
			int num;
			if (i < array.Length)
			{
				do
				{
					array[i] = 0;
					num = i + 1;
					i = num;
				}
				while (num < array.Length);
			}
			return array;
		}
		private short[] IncreaseInt16Array(short[] oldArray, int increase)
		{
			int i;
			
			// Same pattern for short values, with a zero-filled tail.
			short[] array = new short[oldArray.Length + increase];
			int j = 0;
			int oldLength = oldArray.Length;
			if (j < oldLength)
			{
				do
				{
					array[j] = oldArray[j];
					j++;
				}
				while (j < oldLength);
			}
			i = oldArray.Length;
			int num;
			if (i < array.Length)
			{
				do
				{
					array[i] = 0;
					num = i + 1;
					i = num;
				}
				while (num < array.Length);
			}
			return array;
		}
		private long[] IncreaseInt64Array(long[] oldArray, int increase)
		{
			int i;
			// Same pattern for long values, with a zero-filled tail.
			long[] array = new long[oldArray.Length + increase];
			int j = 0;
			int oldLength = oldArray.Length;
			if (j < oldLength)
			{
				do
				{
					array[j] = oldArray[j];
					j++;
				}
				while (j < oldLength);
			}
			i = oldArray.Length;
			int num;
			if (i < array.Length)
			{
				do
				{
					array[i] = 0L;
					num = i + 1;
					i = num;
				}
				while (num < array.Length);
			}
			return array;
		}
		private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
		{
			int i;
			
			// Same pattern for booleans, with the tail set to false.
			bool[] array = new bool[oldArray.Length + increase];
			int j = 0;
			int oldLength = oldArray.Length;
			if (j < oldLength)
			{
				do
				{
					array[j] = oldArray[j];
					j++;
				}
				while (j < oldLength);
			}
			i = oldArray.Length;
			int num;
			if (i < array.Length)
			{
				do
				{
					array[i] = false;
					num = i + 1;
					i = num;
				}
				while (num < array.Length);
			}
			return array;
		}
		private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
		{
			int i;
			int num2;
			DateTime[] array = new DateTime[oldArray.Length + increase];
			int j = 0;
			int oldLength = oldArray.Length;
			if (j < oldLength)
			{
				do
				{
					array[j] = oldArray[j];
					j++;
				}
				while (j < oldLength);
			}
			i = oldArray.Length;
			if (i < array.Length)
			{
				do
				{
					// New slots get the current time, read again for each slot, rather than the
					// DateTime default.
					array[i] = DateTime.Now;
					num2 = i + 1;
					i = num2;
				}
				while (num2 < array.Length);
			}
			return array;
		}
		private double[] IncreaseDoubleArray(double[] oldArray, int increase)
		{
			int i;
			
			// Same pattern for doubles, with a zero-filled tail.
			double[] array = new double[oldArray.Length + increase];
			int j = 0;
			int oldLength = oldArray.Length;
			if (j < oldLength)
			{
				do
				{
					array[j] = oldArray[j];
					j++;
				}
				while (j < oldLength);
			}
			i = oldArray.Length;
			int num;
			if (i < array.Length)
			{
				do
				{
					array[i] = 0.0;
					num = i + 1;
					i = num;
				}
				while (num < array.Length);
			}
			return array;
		}
		private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
		{
			DateTime result;
			if (!canceled)
			{
				// An agreement that is not canceled ends length * 100 months after its start.
				result = agreementStart.AddMonths(length * 100);
			}
			else
			{
				// A canceled agreement starts with one period as its end. Whenever the notice end
				// (cancelDate plus cancelTime months) is later than the current end, the end is
				// moved to the start plus a further whole number of periods. Example: a 12-month
				// agreement starting 1 January, canceled 1 December with 3 months' notice, reaches
				// 1 March, later than the first end, so the end becomes start plus 24 months.
				DateTime dateTime = agreementStart.AddMonths(length);
				DateTime dateTime2 = cancelDate.AddMonths(cancelTime);
				short num2 = 0;
				do
				{
					if (dateTime2 > dateTime)
					{
						dateTime = agreementStart.AddMonths(length * (num2 + 2));
					}
					num2++;
				}
				while (num2 < 999);
				result = dateTime;
			}
			return result;
		}
		
		
		
		private void NoUserAccessMessage()
		{
			string text;
			// The text follows the selected language, with Swedish for any other code, and the box
			// has no owner window.
			if (this.selectedLanguage == "en")
			{
				text = "The user has no permission.";
			}
			else
			{
				if (selectedLanguage == "no")
				{
					text = "Brukeren mangler tillatelse.";
				}
				else
				{
					if (selectedLanguage == "de")
					{
						text = "Brugeren mangler tilladelse.";
					}
					else
					{
						if (selectedLanguage == "fi")
						{
							text = "Käyttäjälle puuttuu lupa.";
						}
						else
						{
							text = "Användaren saknar behörighet.";
						}
					}
				}
			}
			MessageBox.Show(text, this.strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}
		
		private string GetStringFromInternetAddress(string address)
		{
			string oldValue = address;
			string text;
			// An address without a dot is returned unchanged.
			if (!address.Contains("."))
			{
				text = address;
			}
			else
			{
				// Dots become spaces and everything from the first '@' on is dropped, so only the
				// part before '@' is left.
				address = address.Replace(".", " ");
				short num = 0;
				short lastIndex = (short)(address.Length - 1);
				if ((int)num <= (int)lastIndex)
				{
					do
					{
						if (address.Substring((int)num, 1) == "@")
						{
							address = address.Substring(0, (int)num);
							break;
						}
						num += 1;
					}
					while ((int)num <= (int)lastIndex);
				}
				if (string.IsNullOrEmpty(address.Trim()))
				{
					text = oldValue;
				}
				else
				{
					string[] words = this.GetWords(address, " ");
					string text2 = "";
					short num2 = 0;
					short lastWordIndex = (short)(words.Length - 1);
					if ((int)num2 <= (int)lastWordIndex)
					{
						do
						{
							if (words[(int)num2].Length > 4 && !words[(int)num2].Contains(":") && !words[(int)num2].Contains("/") && !words[(int)num2].Contains(","))
							{
								if (text2 != "")
								{
									text2 += " ";
								}
								text2 += words[(int)num2];
							}
							num2 += 1;
						}
						while ((int)num2 <= (int)lastWordIndex);
					}
					if (text2 == "")
					{
						text = oldValue;
					}
					else
					{
						text = text2;
					}
				}
			}
			return text;
		}

        private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
		{
			FileStream fileStream = null;
			int num = 0;
			while (num < (int)this.maxSaveAttempts)
			{
				try
				{
					// Each record is three length-prefixed strings written by BinaryWriter: the
					// time in current-culture format, the internal text and the exception message.
					// binDirectory is joined to the file name directly, so it must already end
					// with a separator.
					fileStream = new FileStream(this.binDirectory + "ErrorLog.bin", FileMode.Append);
					BinaryWriter binaryWriter = new BinaryWriter(fileStream);
					binaryWriter.Write(dateTime.ToString());
					binaryWriter.Write(internalError);
					binaryWriter.Write(exceptionError);
					fileStream.Close();
					return true;
				}
				catch (Exception)
				{
					// After a failed attempt the stream is closed if it was opened, and the method
					// waits timeBetweenSaveLoad milliseconds before the next try. After
					// maxSaveAttempts failures it returns false.
					try
					{
						fileStream.Close();
					}
					catch (Exception)
					{
					}
					Thread.Sleep((int)this.timeBetweenSaveLoad);
				}
				num++;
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
		
		public void ProcessStart()
		{
			// Nothing is counted, so a single ProcessStop restores the default cursor however many
			// ProcessStart calls came before.
			base.Cursor = Cursors.WaitCursor;
		}
		public void ProcessStop()
		{
			base.Cursor = Cursors.Default;
		}
        #region Vat calculator
        private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
		{
			double result = 0.0;
			string text = "";
            bool bool_true = true;
            if (Convert.ToString(1.2).Contains(",") == bool_true)
			{
				text = ",";
            }
            else
            {
                if (Convert.ToString(1.2).Contains(".") == bool_true)
                {
                    text = ".";
                }
            }
            double num = dblVat;
			dblVat = Convert.ToDouble(this.ConvertToPrice(currency, num.ToString(), false, false).Replace(",", text).Replace(".", text));
            double num2 = dblPriceExcl;
			dblPriceExcl = Convert.ToDouble(this.ConvertToPrice(currency, num2.ToString(), false, false).Replace(",", text).Replace(".", text));
            double num3 = dblPriceIncl;
			// The round-off is the converted incl. price (third argument true) minus the converted
			// VAT and the converted excl. price.
			result = Convert.ToDouble(this.ConvertToPrice(currency, num3.ToString(), true, false).Replace(",", text).Replace(".", text)) - dblVat - dblPriceExcl;
			// A nonzero round-off is moved 0.00001 further from zero; a zero stays zero.
			if (result > 0.0)
			{
				result += 1E-05;
			}
			else
			{
				if (result < 0.0)
				{
					result -= 1E-05;
				}
			}
			return result;
		}
		#endregion
        private bool CheckValidInternetCharacters(string @string, bool email)
		{
            bool bool_true = true;
            // Each ASCII byte must match one of the listed values or ranges, and the first byte
            // that does not returns false. Byte 64 is accepted only when email is true. An empty
            // string returns true.
            byte[] textToArray = System.Text.Encoding.ASCII.GetBytes(@string);
			int i = 0;
			int num = textToArray.Length;
			while (i < num)
			{
				byte b = textToArray[i];
                if (b == 46 || (b >= 65 && b <= 90) || (b >= 97 && b <= 122) || (b >= 48 && b <= 57) || b == 33 || (b >= 35 && b <= 39)
                    || b == 42 || b == 43 || b == 45 || b == 47 || b == 61 || b == 63
                    || (b == 64 && email == bool_true)
                    || (b >= 94 && b <= 96) || (b >= 123 && b <= 126)
                    || b == 140 || b == 142 || b == 156 || b == 158 || b == 159 || b >= 192)
				{
					i++;
				}
				else
				{
					return false;
				}
			}
			return true;
		}
		private bool CheckValidInternetCharacters(string @string)
		{
            bool bool_true = true;
            // The one-argument form passes email as true, so byte 64 is accepted.
            return CheckValidInternetCharacters(@string, bool_true);
		}
		private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
		{
			short num = 20;
			short num2 = 1;
			short num3 = 200;
			short num4 = 10;
			short num5 = 2000;
			short num6 = 100;
			short num7 = 20000;
			short num8 = 1000;
			int num9 = 200000;
			short num10 = 10000;
			// Sets the step by value band: below 20 it is 1, below 200 it is 10, below 2000 it is
			// 100, below 20000 it is 1000, and below 200000 it is 10000. At 200000 or more the
			// current Increment is left as it is. Example: value 150 gives a step of 10.
			if (numericUpDown.Value < (decimal)((int)num))
			{
				numericUpDown.Increment = (decimal)((int)num2);
			}
			else
			{
				if (numericUpDown.Value < (decimal)((int)num3))
				{
					numericUpDown.Increment = (decimal)((int)num4);
				}
				else
				{
					if (numericUpDown.Value < (decimal)((int)num5))
					{
						numericUpDown.Increment = (decimal)((int)num6);
					}
					else
					{
						if (numericUpDown.Value < (decimal)((int)num7))
						{
							numericUpDown.Increment = (decimal)((int)num8);
						}
						else
						{
							if (numericUpDown.Value < (decimal)num9)
							{
								numericUpDown.Increment = (decimal)((int)num10);
							}
						}
					}
				}
			}
		}
		private void ValidateLabelChange(Label label)
		{
			// Marks the label as edited by drawing its text in colorChangedText.
			label.ForeColor = this.colorChangedText;
        }
        private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
        {
            // Only the calendar title and calendar text colors are set.
            dateTimePicker.CalendarTitleForeColor = this.colorChangedText;
            dateTimePicker.CalendarForeColor = this.colorChangedText;
        }
        private string RemoveInitialZeros(string @string)
		{
			@string = @string.Trim();
			int num = @string.Length;
			int i = 0;
			// Leading '0' characters are removed after trimming, with at most as many passes as
			// the trimmed length. "  0070" gives "70", and an all-zero string such as "000"
			// becomes empty instead of "0".
			while (i < num && @string.Length > 0 && @string.Substring(0, 1) == "0")
			{
				@string = @string.Substring(1, @string.Length - 1);
				i++;
			}
			return @string;
		}
	}
}
