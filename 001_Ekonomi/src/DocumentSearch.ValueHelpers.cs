/*
 * Helpers for the DocumentSearch form. They keep a form on the visible desktop and scale its
 * minimum size, compute mod-11 check digits, filter typed text into integers or decimals with
 * optional clamping, and grow typed arrays. They also do price, VAT and discount arithmetic
 * rounded to cents, work out agreement end dates, describe the OS and local IPv4 address, append
 * to a binary error log with retries, and handle small UI tasks. The methods read form state held
 * elsewhere in the partial class: selectedLanguage picks message text, autoScaleRatioX/Y drive
 * scaling, binDirectory, maxSaveAttempts and timeBetweenSaveLoad drive logging, and
 * colorChangedText marks edited controls.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Web;
using System.Management;
using System.DirectoryServices;
using System.IO;
using System.Net;
using BarcodeLib;
using System.Runtime.InteropServices;



namespace Ekonomi
{
	public partial class DocumentSearch : Form
	{
        #region GENERAL FUNCTIONS

        /// <summary>
        /// Moves and shrinks a form so it fits the desktop, then raises its minimum size by part of
        /// the auto-scale ratio. ratioX and ratioY set how much of the extra scaling is applied: 0
        /// adds none, 1 adds all of it.
        /// </summary>
        void CheckFormValues(Form form, double ratioX, double ratioY)			// 2013-04-22
		{
			int xWidth, yMax, n, i, min, max;
            string strQuestion;
            bool jaNej;

            jaNej = true;

            xWidth = 0;
			yMax = 700;
			// xWidth sums the working-area widths of all screens as if they sat side by side. yMax
			// is the primary screen's working height, and stays 700 if no screen reports Primary.
			foreach(Screen screen in Screen.AllScreens)
			{
                if (screen.Primary == jaNej)
                {
                    yMax = screen.WorkingArea.Height;
                }
				xWidth += screen.WorkingArea.Width;
			}


			// A top-left corner within 3 pixels of the right or bottom edge, or beyond it, counts
			// as off the desktop. If the user answers No, the method returns at once and skips
			// every later size and scale step.
			if(form.Location.X > xWidth - 3 || form.Location.Y > yMax - 3)
			{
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
				if(MessageBox.Show(this, strQuestion, GetMessageTitle(strQuestion), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				{
					return;
				}
				// Yes places the form at the 3-pixel margin used throughout this method.
				form.Location = new Point(3, 3);
			}

			// Shifts the form left so its right edge lands on xWidth, but never left of x = 3. For
			// example, xWidth 1920 and width 2000 give n = -80, which is raised to 3.
			if(form.Location.X + form.Width > xWidth)			// Se till att formen inte är för lång för skärmen
			{
				n = xWidth - form.Width;
				if(n < 3)
				{
					n = 3;
				}
				form.Location = new Point(n, form.Location.Y);
			}

			// Same rule vertically, against the primary screen's working height.
			if(form.Location.Y + form.Height > yMax)			// Se till att formen inte är för hög för skärmen
			{
				n = yMax - form.Height;
				if(n < 3)
				{
					n = 3;
				}
				form.Location = new Point(form.Location.X, n);
			}

			// Positions left of or above the virtual screen origin are reset to the 3-pixel
			// margin.
			if(form.Location.X < SystemInformation.VirtualScreen.Left)
			{
				form.Location = new Point(3, form.Location.Y);
			}

			if(form.Location.Y < SystemInformation.VirtualScreen.Top)
			{
				form.Location = new Point(form.Location.X, 3);
			}

			// The width becomes the workspace less 6 (a 3-pixel margin on each side), but never
			// less than MinimumSize.Width.
			if(form.Width > xWidth)							// Formen kan inte vara större än hela arbetsytan
			{
                min = xWidth - 6;
				if(min < form.MinimumSize.Width)
				{
					min = form.MinimumSize.Width;
				}
				form.Size = new Size(min, form.Height);
			}

			// Same rule for height, bounded below by MinimumSize.Height.
			if(form.Height > yMax)
			{
                max = yMax - 6;
				if(max < form.MinimumSize.Height)
				{
					max = form.MinimumSize.Height;
				}
				form.Size = new Size(form.Width, max);
			}


			//Här kommer vi fram till där automatisk skalning har slagit till och kan justera bredder med den procentsats programmet har skapats med och faktorn på hur mycket storleken ska höjas
			if(autoScaleRatioX > 1 || autoScaleRatioY > 1)
			{
				// Only forms whose minimum and maximum sizes differ in at least one dimension are
				// scaled. Fixed-size forms keep their size.
				if(form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height)
				{
                    // Only the chosen share of the extra scaling is applied. With autoScaleRatioX
                    // 1.4 and ratioX 0.25, ratioWidth = 0.4 * 0.25 + 1 = 1.1, so a minimum width
                    // of 500 becomes 550.
                    double ratioWidth = (autoScaleRatioX - 1) * ratioX + 1;
                    double ratioHeight = (autoScaleRatioY - 1) * ratioY + 1;
                    int width = form.MinimumSize.Width, height = form.MinimumSize.Height;

                    if (form.MinimumSize.Width != form.MaximumSize.Width)
                    {
                        width = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * ratioWidth);

                        // The scaled value is capped at the maximum only when a maximum is set. A
                        // MaximumSize of 0 means no limit in WinForms, so no cap applies then.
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
                        height = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * ratioHeight);

                        if (height > form.MaximumSize.Height)
                        {
                            if (form.MaximumSize.Height > 0)
                            {
                                height = form.MaximumSize.Height;
                            }
                        }
                    }

                    // Only MinimumSize is raised. A dimension whose minimum equals its maximum
                    // keeps its old minimum.
                    form.MinimumSize = new Size(width, height);
                }
			}
		}
		/// <summary>
		/// Applies a quarter of the extra horizontal and half of the extra vertical auto-scaling.
		/// </summary>
		void CheckFormValues(Form form)
		{
			CheckFormValues(form, 0.25, 0.50);
		}


		/// <summary>
		/// Returns a modulus-11 check digit as a string. Non-digits are first stripped from the
		/// number and the weights, and an empty number gives "". The result is "0" when the
		/// weighted sum divides by 11, charX when 11 minus the remainder is 10, and otherwise that
		/// value.
		/// </summary>
		string GetMod11(string number, string multipliers, string charX)						// 2013-04-22
		{
			int[] t;
			int sum, a;
			short n, i, j;
			double comp;

			multipliers = OnlyKeepNumbersInString(multipliers);
			number = OnlyKeepNumbersInString(number);
			if(string.IsNullOrEmpty(number))
			{
				return "";
			}
			
			// Repeats the weight string until it is at least as long as the number, since weights
			// are read one digit per digit of the number.
			if(multipliers.Length > 0)
			{
				j = 0;
				while(multipliers.Length < number.Length)
				{
					multipliers += multipliers;
					j++;
				}
			}

			// t holds the digits in reverse order, so t[0] is the rightmost digit and weights are
			// counted from the right.
			t = new int[number.Length];

			n = 0;
			while(n < t.Length)
			{
				t[n] = 0;
				n++;
			}

			i = 0;
			while(i < number.Length)
			{
				t[i] = Convert.ToInt32(number.Substring(number.Length - i - 1, 1));
				i++;
			}


			// Without weights the factors run 2, 3, 4, 5, 6, 7, 2, ... from the right. For "123",
			// t is 3, 2, 1 and sum = 3*2 + 2*3 + 1*4 = 16.
			n = 2;
			sum = 0;

			if(multipliers == "")
			{
				i = 0;
                for(i = 0; i < t.Length; ++i)
				{
					sum += t[i] * n;
					n++;
					if(n > 7)
					{
						n = 2;
					}
				}
			}
			else
			{
				i = 0;
				while(i < t.Length)
				{
					// The first weight character pairs with the last digit of the number.
					sum += Convert.ToInt32(multipliers.Substring(i, 1)) * t[i];
					i++;
				}
			}

			// comp becomes the fractional part of sum / 11, that is remainder / 11. The small
			// tolerance absorbs floating-point error.
			comp = Convert.ToDouble(sum) / 11;
			a = sum / 11;
			comp = comp - Convert.ToDouble(a);

			if(comp < 0.001 && comp > -0.001)
			{
				return "0";
			}
			else
			{
				// This gives 11 minus the remainder. For sum 16, the remainder is 5, so comp is
				// about 6 and the digit is "6". A remainder of 1 gives 10 and returns charX.
				comp = (11 - comp * 11);
				if(Convert.ToInt16(comp) == 10)
				{
					return charX;
				}
				else
				{
					return Convert.ToInt16(comp).ToString();
				}
			}
		}
		string GetMod11(string number, string multipliers)
		{
			return GetMod11(number, multipliers, "X");
		}
		/// <summary>
		/// Uses the cycling 2-to-7 weights and "X" for a check value of 10.
		/// </summary>
		string GetMod11(string number)
		{
			return GetMod11(number, "", "X");
		}


		/// <summary>
		/// Keeps only the digits and a minus sign in the first position of the trimmed text, then
		/// optionally clamps the value. A minus sign counts only when allowNegative is set or min
		/// is negative.
		/// </summary>
		string GetIntFromString(string @string, bool allowNegative, long max, long min)				// 2013-04-29
		{
			string t, n;
            bool minus;
            short i;

            minus = true;

            // A minus sign is allowed when allowNegative is set or min is below zero.
            if (min < 0 || allowNegative)
            {
                allowNegative = minus;
            }
            else
            {
                allowNegative = false;
            }

			@string = @string.Trim();
			n = "";

			i = 0;
			while(i < @string.Length)
			{
				t = @string.Substring(i, 1);
				// A minus sign is kept only at index 0, so "5-3" becomes "53".
				if(t == "0" || t == "1" || t == "2" || t == "3" || t == "4" || t == "5" || t == "6" || t == "7" || t == "8" || t == "9" ||
                    (t == "-" && allowNegative == minus && i == 0))
				{
					n += t;
				}
				i++;
			}

            // Clamping happens only when max > 0 or min < 0. Otherwise the filtered text is
            // returned unparsed, so it may be "" or keep leading zeros. If parsing fails, as with
            // "" or a lone "-", h stays 0 and is then clamped: "" with min 5 and max 10 gives "5".
            if (max > 0 || min < 0)
			{
				long h = 0;
				try
				{
                    h = Convert.ToInt64(n);
				}
				catch(Exception) { }

				// The max check comes first. For example, "abc123" with max 100 becomes "123" and
				// then "100".
				if(h > max)
				{
					h = max;
				}
				else if(h < min)
				{
					h = min;
				}
				
				n = h.ToString();
			}

			return n;
		}
		/// <summary>
		/// With allowNegative the range is symmetric, from -max to max; otherwise it runs from 0 to
		/// max. A max of 0 with allowNegative gives min 0, so no clamping is done.
		/// </summary>
		string GetIntFromString(string @string, bool allowNegative, long max)
		{
            bool minus;
            minus = true;
            
            if (allowNegative == minus)
			{
				return GetIntFromString(@string, true, max, -max);
			}
			else
			{
				return GetIntFromString(@string, allowNegative, max, 0);
			}
		}
		string GetIntFromString(string @string, bool allowNegative)
		{
			// max 0 and min 0, so only the character filter is applied.
			return GetIntFromString(@string, allowNegative, 0);
		}
		string GetIntFromString(string @string)
		{
			return GetIntFromString(@string, false, 0);
		}



		/// <summary>
		/// Keeps digits, a leading minus when allowed, and only the first comma or dot. For
		/// example, "1.234,5" becomes "1.2345".
		/// </summary>
		string GetDoubleFromString(string @string, bool allowNegative, double max)			// 2013-04-26
		{
			string s, n = "", number;
			double t;
			short i;
			bool dec = false;
            bool minus;
            minus = true;

			@string = @string.Trim();

			i = 0;
			while(i < @string.Length)
			{
				s = @string.Substring(i, 1);

				if(s == "0" || s == "1" || s == "2" || s == "3" || s == "4" || s == "5" || s == "6" || s == "7" || s == "8" || s == "9")
				{
					n += s;
				}
				else if(s == "-" && allowNegative == minus && i == 0)
				{
					n += s;
				}
				else if((s == "," || s == ".") && dec == false)
				{
					n += s;
					dec = true;
				}
				i++;
			}

			// When max is nonzero, the separator is changed to the one the current culture prints
			// for 12.34. The text is then parsed and clamped, and text that does not parse counts
			// as 0. The result is formatted in the current culture.
			if(max != 0)
			{
                double d = 12.34;
                number = d.ToString();
				if(number.Contains(","))
				{
					n = n.Replace(".", ",");
				}
				else if(number.Contains("."))
				{
					n = n.Replace(",", ".");
				}

				t = 0;

				try
				{
					t = Convert.ToDouble(n);
				}
				catch(Exception) { }

				if(t > max)
				{
					t = max;
				}

                // With allowNegative the value is kept between -max and max; otherwise negative
                // values become 0.
                if (allowNegative == minus)
				{
					if(t < -max)
					{
						t = -max;
					}
				}
                else if (!allowNegative && t < 0)
				{
					t = 0;
				}

				n = t.ToString();
			}

			// With max 0 the filtered text comes back with its separator as typed and no range
			// check.
			return n;
		}
		string GetDoubleFromString(string @string, bool allowNegative)
		{
			return GetDoubleFromString(@string, allowNegative, 0);
		}
		string GetDoubleFromString(string @string)
		{
			return GetDoubleFromString(@string, false);
		}



		/// <summary>
		/// Strings under 12 characters pass only if they parse as a long greater than zero, so "0",
		/// "-5" and "" fail. Longer strings are checked in 10-character chunks, and each chunk must
		/// parse as Int64.
		/// </summary>
		bool CheckIntString(string @string)					// Kollar så att alla tecken i en textsträng (med heltal) är heltal
		{
			string t;
            byte returnValue;
			short a, b;
			bool result;

			if(@string.Length < 12)
			{
				try
				{
					if(Convert.ToInt64(@string) > 0)
					{
						returnValue = 1;
					}
					else
					{
						returnValue = 0;
					}
				}
				catch(Exception)
				{
					return false;
				}
			}
			else
			{
				// The zero padding lets the last chunk be cut at full length. For a 25-character
				// string, a = 3, and the chunks cover 0-9, 10-19 and 20-29, with 25-29 being
				// padding.
				a = Convert.ToInt16((@string.Length / 10) + 1);
				@string = @string + "000000000000000000000";
				for(b = 0; b < a; b++)
				{
					t = @string.Substring(b * 10, 10);
					try
					{
						Convert.ToInt64(t);
					}
					catch(Exception)
					{
						result = false;
						return result;
					}
				}
				return true;
			}

            return returnValue == 1;
		}


		/// <summary>
		/// Removes every selected item, then selects the item at the lowest removed index and
		/// focuses the list.
		/// </summary>
		void RemoveSelectedItems(ListView listView)		// RemoveSelectedItems - Use with "Option.. Hide Selection = true" in Properties
		{
			bool selected = true;
			int n, i;


			i = listView.Items.Count - 1;
			n = listView.Items.Count - 1;
			// Walking backwards keeps the indexes not yet visited valid after each RemoveAt. n
			// tracks the smallest removed index.
			for(i = listView.Items.Count - 1; i > -1; i--)
			{
				if(listView.Items[i].Selected == selected)
				{
                    int min;

					if(i >= n)
					{
						min = n;
					}
					else
					{
						min = i;
					}

					n = min;
					listView.Items.RemoveAt(i);
				}
			}

			// Example: 5 items with items 1 and 3 selected. Item 3 is removed, then item 1, so n =
			// 1 and the former item 2 becomes selected. If nothing was selected, n stays at the
			// last index.
			if(listView.Items.Count >= 1)
			{
				if(listView.Items.Count - 1 < n)
				{
					listView.Items[listView.Items.Count - 1].Selected = true;
				}
				else
				{
					listView.Items[Convert.ToInt32(n)].Selected = true;
				}
				listView.Select();
			}
		}



		/// <summary>
		/// Builds "platform major.minor.revision.build", adding a Windows name for recognised
		/// versions. Any platform other than the three Win32 values is labelled WinCE.
		/// </summary>
		string GetInformationOsVersion()						// 2013-04-10
		{
			string description, names;
			short build, major, minor, n;
			int revision;

			OperatingSystem os = System.Environment.OSVersion;
			PlatformID platformId = os.Platform;
			if(platformId == PlatformID.Win32NT)
			{
				description = "Win32NT";
			}
			else if(platformId == PlatformID.Win32S)
			{
				description = "Win32S";
			}
			else if(platformId == PlatformID.Win32Windows)
			{
				description = "Win32Windows";
			}
			else
			{
				description = "WinCE";
			}

			Version version = os.Version;
			if(version != null)
			{
				build = (short)version.Build;
				major = (short)version.Major;
				minor = (short)version.Minor;
				// Revision comes from the OS version and is kept as int.
				revision = version.Revision;

				// The revision is printed before the build here.
				description = description + " " + major + "." + minor + "." + revision + "." + build;

				if(major == 4)
				{
					if(minor == 1)
					{
						description += " (WinNT)";
					}
					else if(minor == 10)
					{
						description += " (Windows 98)";
					}
					else if(minor == 90)
					{
						description += " (Windows Me)";
					}
				}
				else if(major == 5)
				{
					if(minor == 0)
					{
						description += " (Windows 2000)";
					}
					else if(minor == 1)
					{
						// Some names also depend on the build: 5.1 needs build 2600, 5.2 needs
						// 3790, 6.0 needs 6000 and 6.1 needs at least 7600. Other builds get no
						// name.
						if(build == 2600)
						{
							description += " (Windows XP)";
						}
					}
					else if(minor == 2)
					{
						if(build == 3790)
						{
							description += " (Windows XP 64-bit)";
						}
					}
				}
				else if(major == 6)
				{
					if(minor == 0)
					{
						if(build == 6000)
						{
							description += " (Vista / Win2008Server)";
						}
					}
					else if(minor == 1)
					{
						if(build >= 7600)
						{
							description += " (Windows 7 / Win2008Server R2)";
						}
					}
					else if(minor == 2)
					{
						description += " (Windows 8 / Win2012Server)";
					}
					else if(minor == 3)
					{
						description = description + " (Windows 8.1 / Win2012Server R2)";
					}
				}
				else if(major == 10)
				{
					description = description + " (Windows 10)";
				}
			}

			return description;
		}



		string GetInformationIpAddress()							// 2013-05-09
		{
			string[] value;
			short i;
			string hostName = "", ipAddress, ipString;
			IPHostEntry ipEntry;
            DateTime timeOfCrash;


				try
				{
					hostName = Dns.GetHostName();
				}
				catch(Exception ex)
                {
                    timeOfCrash = DateTime.Now;
					SaveErrorLogEntry(timeOfCrash, "Exception on System::Net::Dns::GetHostName()", ex.Message);
					return "";
				}
				
				
				ipEntry = Dns.GetHostEntry(hostName);


				i = 0;
				while(i < ipEntry.AddressList.Length)
				{
					ipString = ipEntry.AddressList[i].ToString();
					// Reaching the loopback address ends the search with "", even if later
					// addresses remain.
					if(ipString == "127.0.0.1")
					{
						return "";
					}

					// Replacing dots with spaces lets CountWords and GetWords treat the four
					// octets as words.
					ipAddress = ipString.Replace(".", " ");
					
					if(CountWords(ipAddress) == 4)
					{
						value = new string[4];
						value = GetWords(ipAddress);

						if(value[0].Length < 4 && value[1].Length < 4 && value[2].Length < 4 && value[3].Length < 4)
						{
							try
							{
								// A part that does not parse throws. The exception is swallowed
								// and the next address is tried.
								if(Convert.ToInt16(value[0]) < 1000 && Convert.ToInt16(value[1]) < 1000 && Convert.ToInt16(value[2]) < 1000 && Convert.ToInt16(value[3]) < 1000)
								{
									return ipString;
								}
							}
                            catch (Exception) { }
						}
					}

					i++;
				}


			return "";
		}



		/// <summary>
		/// null gives "". Apostrophes become an acute accent and braces become parentheses, then
		/// the text is cut to maxLength characters.
		/// </summary>
		string ProperSqlString(string text, int maxLength)			// Ersätt variabler för att undvika felaktiga uttryck till SQL-databasen
		{																// Calls : nothing
			if(text == null)
			{
				return "";
			}

			text = text.Replace("'", "´");
			text = text.Replace("'", "´");
			text = text.Replace("{", "(");
			text = text.Replace("}", ")");

			if(text.Length > maxLength)
			{
				text = text.Substring(0, maxLength);
			}

			return text;
		}
		string ProperSqlString(string text)			// Ersätt variabler för att undvika felaktiga uttryck till SQL-databasen
		{				
			// The very large length effectively means no truncation.
			return ProperSqlString(text, 999999999);
		}



        /// <summary>
        /// discount is a percentage. When billIntervallDays is below 1 the price is scaled by
        /// billIntervall / 12, otherwise by billIntervallDays / 366. With price 1200, amount 2,
        /// discount 10 and billIntervall 3, the result is 2*3*1200*0.9/12 = 540.
        /// </summary>
        double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)			// 2013-04-25
        {
            double returnValue;

            discount = (100 - discount) / 100;
            if (billIntervallDays < 1)
            {
                returnValue = ((amount * billIntervall) * price) * discount / 12;
            }
            else
            {
                returnValue = ((amount * billIntervallDays) * price) * discount / 366;
            }

            // This rounds to cents. With 30 days instead, 64800 / 366 = 177.049..., which gives
            // 17704.9, rounds to 17705 and returns 177.05. Convert.ToInt64 sends exact halves to
            // the even integer.
            return Convert.ToDouble(Convert.ToInt64(returnValue * 100)) / 100;
        }

        /// <summary>
        /// vat is a percentage, and the result is not rounded. For example, 100 at 25 gives 125.
        /// </summary>
        double CalculatePriceInclVat(double price, double vat)							// 2013-04-25
        {
            return ((vat + 100) * price) / 100;
        }

        double CalculatePriceExclVat(double priceIncl, double vat)							// 2013-04-25
        {
            // The inverse of the incl-VAT calculation: 125 at 25 gives 100.
            return 100 / (vat + 100) * priceIncl;
        }

        double CalculateVat(double price, double vat)									// 2013-04-25
        {
            // The VAT amount, rounded to cents. For example, 99.99 at 25 gives 2499.75, which
            // rounds to 2500 and returns 25.00.
            return Convert.ToDouble(Convert.ToInt64(price * vat / 100 * 100)) / 100;
        }

        double CalculateServicePrice(double price, double amount, double discount)		// 2013-04-25
        {
            // price times amount, less discount percent, rounded to cents. For example, 19.99 * 3
            // at 10 gives 53.973, which becomes 53.97.
            return Convert.ToDouble(Convert.ToInt64((price * amount) * ((100 - discount) / 100) * 100)) / 100;
        }



		/// <summary>
		/// Returns a new array of length old plus increase, with the old values copied and the new
		/// slots set to "" rather than null. The original array is unchanged, and increase must not
		/// be negative.
		/// </summary>
		string[] IncreaseStringArray(string[] oldArray, int increase)    // Öka antal rader i en array
		{
			string[] temp;
			int n, i;

			n = oldArray.Length;
			temp = new string[n + increase];
			
			i = 0;
			while(i < oldArray.Length)
			{
				temp[i] = oldArray[i];
				i++;
			}

			n = oldArray.Length;
			while(n < temp.Length)
			{
				temp[n] = "";
				n++;
			}

			return temp;
		}
		/// <summary>
		/// Same copy-and-grow pattern for each element type. The new slots are 0, false, or the
		/// current time for dates.
		/// </summary>
		int[] IncreaseInt32Array(int[] oldArray, int increase)
		{																
			int[] temp;
			int n, i;

			n = oldArray.Length;
			temp = new int[n + increase];

			i = 0;
			while(i < oldArray.Length)
			{
				temp[i] = oldArray[i];
				i++;
			}

			n = oldArray.Length;
			while(n < temp.Length)
			{
				temp[n] = 0;
				n++;
			}

			return temp;
		}
		short[] IncreaseInt16Array(short[] oldArray, int increase)
		{																
			short[] temp;
			int n, i;

			n = oldArray.Length;
            temp = new short[n + increase];

			i = 0;
			while(i < oldArray.Length)
			{
				temp[i] = oldArray[i];
				i++;
			}

			n = oldArray.Length;
			while(n < temp.Length)
			{
				temp[n] = 0;
				n++;
			}

			return temp;
		}
		long[] IncreaseInt64Array(long[] oldArray, int increase)
		{																
			long[] temp;
			int n, i;

			n = oldArray.Length;
			temp = new long[n + increase];

			i = 0;
			while(i < oldArray.Length)
			{
				temp[i] = oldArray[i];
				i++;
			}

			n = oldArray.Length;
			while(n < temp.Length)
			{
				temp[n] = 0;
				n++;
			}

			return temp;
		}
		bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
		{																
			bool[] temp;
			int n, i;

			n = oldArray.Length;
			temp = new bool[n + increase];

			i = 0;
			while(i < oldArray.Length)
			{
				temp[i] = oldArray[i];
				i++;
			}

			n = oldArray.Length;
			while(n < temp.Length)
			{
				temp[n] = false;
				n++;
			}

			return temp;
		}
		DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
		{																
			DateTime[] temp;
			int n, i;

			n = oldArray.Length;
			temp = new DateTime[n + increase];

			i = 0;
			while(i < oldArray.Length)
			{
				temp[i] = oldArray[i];
				i++;
			}

			n = oldArray.Length;
			while(n < temp.Length)
			{
                // DateTime.Now is read once per new slot, so the filled values can differ
                // slightly.
                DateTime dt = DateTime.Now;
				temp[n] = dt;
				n++;
			}

			return temp;
		}
		double[] IncreaseDoubleArray(double[] oldArray, int increase)
		{																
			double[] temp;
			int n, i;

			n = oldArray.Length;
			temp = new double[n + increase];

			i = 0;
			while(i < oldArray.Length)
			{
				temp[i] = oldArray[i];
				i++;
			}

			n = oldArray.Length;
			while(n < temp.Length)
			{
				temp[n] = 0;
				n++;
			}

			return temp;
		}



		/// <summary>
		/// Without a cancellation, the end is start plus length * 100 months. With one, the end
		/// steps through period ends (start plus multiples of length months) until it reaches the
		/// notice end, cancelDate plus cancelTime months.
		/// </summary>
		DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)      // 2013-05-16
		{
			short i;
			DateTime oldDate, orderCancel;

			if(!canceled)
			{
				return agreementStart.AddMonths(length * 100);
			}
			else
			{
				oldDate = agreementStart.AddMonths(length);
				orderCancel = cancelDate.AddMonths(cancelTime);

				i = 0;
				do
				{
					// Example: a start at month 0, length 12, and notice ending at month 17. The
					// first end is month 12, which moves to month 24; later passes leave it
					// unchanged. The loop always runs 999 times.
					if(orderCancel > oldDate)
					{
						oldDate = agreementStart.AddMonths(length * (i + 2));
					}
					i++;
				}
				while(i < 999);
			}

			return oldDate;
		}



        // 2013-04-03
        /// <summary>
        /// Message: "The user has no permission." in the selected language.
        /// The title is the standard message title.</summary>
        void NoUserAccessMessage()
        {
            string strMessage;

            // Any language code other than the four handled uses the final branch's text.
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

            MessageBox.Show(strMessage, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }



		/// <summary>
		/// Turns an address into a readable name. Text without dots comes back as is. Otherwise
		/// dots become spaces, everything from the first "@" is cut, and words over four characters
		/// that contain no ':', '/' or ',' are joined with spaces.
		/// </summary>
		string GetStringFromInternetAddress(string address)      // 2013-07-07
		{
			string[] words;
			short n;
			string name;

            string temp = address;
			if(!address.Contains("."))
			{
				return address;
			}

			address = address.Replace(".", " ");


			n = 0;
			while(n < address.Length)
			{
				if(address.Substring(n, 1) == "@")
				{
					address = address.Substring(0, n);
					break;
				}
				n++;
			}


			// An address that starts with "@" leaves nothing, so the original text is returned.
			if(string.IsNullOrEmpty(address.Trim()))
			{
				return temp;
			}

            words = GetWords(address, " ");

			name = "";
			n = 0;
			while(n < words.Length)
			{
				// Example: "first.second@host" becomes "first second", and both words pass the
				// length check, giving "first second".
				if(words[n].Length > 4 && !words[n].Contains(":") && !words[n].Contains("/") && !words[n].Contains(","))
				{
					if(name != "")
					{
						name = name + " ";
					}
					name += words[n];
				}
				n++;
			}

			// If every word is filtered out, the original address is returned unchanged.
			if(name == "")
			{
				return temp;
			}

			return name;
		}



        /// <summary>
        /// Appends three length-prefixed strings (time, internal message, exception message) to
        /// ErrorLog.bin in binDirectory. It retries up to maxSaveAttempts times, pausing
        /// timeBetweenSaveLoad after each failure. It returns true on the first success and false
        /// otherwise, including when maxSaveAttempts is 0 or less.
        /// </summary>
        bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)	// 2013-06-30
        {
            bool returnValue;
            FileStream fileStream = null;
            BinaryWriter writer;
            int n = 0;

            while (n < maxSaveAttempts)
            {
                try
                {
                    // FileMode.Append creates the file if needed and positions writes at its end.
                    fileStream = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);
                    writer = new BinaryWriter(fileStream);

                    writer.Write(dateTime.ToString());
                    writer.Write(internalError);
                    writer.Write(exceptionError);

                    // Closing the stream writes the entry out and releases the file for the next
                    // caller.
                    fileStream.Close();
                    returnValue = true;
                    return returnValue;
                }
                catch(Exception)
                {
                    try
                    {
                        // fileStream can be null or already closed here. Either exception is
                        // swallowed so the retry loop continues.
                        fileStream.Close();
                    }
                    catch(Exception) { }

                    Thread.Sleep(timeBetweenSaveLoad);
                }
                n++;
            }

            try
            {
                fileStream.Close();
            }
            catch(Exception) { }


            returnValue = false;
            return returnValue;
        }



		public void ProcessStart()
		{
			// Shows the wait cursor over this form until ProcessStop restores the default.
			Cursor = Cursors.WaitCursor;
		}
		public void ProcessStop()
		{
			Cursor = Cursors.Default;
		}


        // 2019-01-25
        double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
        {
            // Returns the converted incl-VAT price minus the converted VAT and excl-VAT figures.
            // The current culture's decimal separator is found by formatting 1.2.
            double returnValue;
            string decimalSeparator = "";
            string doublePointNumber = Convert.ToString(1.2);
            if(doublePointNumber.Contains(",") == true)
            {
                decimalSeparator = ",";
            }
            if (doublePointNumber.Contains(".") == true)
            {
                decimalSeparator = ".";
            }

            dblVat = Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", decimalSeparator).Replace(".", decimalSeparator));
            dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", decimalSeparator).Replace(".", decimalSeparator));

            returnValue = Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", decimalSeparator).Replace(".", decimalSeparator)) - dblVat - dblPriceExcl;

            // A nonzero difference is pushed 0.00001 further from zero; a zero difference stays
            // zero.
            if(returnValue > 0)
            {
                returnValue = returnValue + 0.00001;
            }
            else if(returnValue < 0)
            {
                returnValue = returnValue - 0.00001;
            }

            return returnValue;
        }


        /// <summary>
        /// Returns false at the first disallowed byte, and an empty string passes. Allowed are dot,
        /// letters, digits, ! # $ % &amp; ' * + - / = ? ^ _ ` { | } ~, and @ only when email is
        /// true. Space, quotes, parentheses, comma, colon, semicolon, angle and square brackets,
        /// and backslash are rejected.
        /// </summary>
        bool CheckValidInternetCharacters(string @string, bool email)			// Checks that the string only holds letters, dots, digits, some signs and perhaps the at-character.
        {
            const bool yes = true;
            byte character;
            int i, n;
            byte[] b;

            // Encoding.ASCII turns every non-ASCII character into '?', which is in the allowed
            // set, so such characters pass.
            b = Encoding.ASCII.GetBytes(@string);

            i = 0;
            n = b.Length;
            while(i < n)
            {
                character = b[i];

                if( character == 46 ||

                    character > 64 && character < 91 ||
                    character > 96 && character < 123 ||
                    
                    character > 47 && character < 58 ||

                    character == 33 ||          // !

                    character > 34 && character < 40 ||
                    
                    character == 42 ||          // *
                    character == 43 ||          // +
                    character == 45 ||          // -
                    character == 47 ||          // /

                    character == 61 ||          // =

                    character == 63 ||          // ?

                    character == 64 && email == yes ||        // @

                    character > 93 && character < 97 ||     // ^ _ `

                    character > 122 && character < 127 ||

                    character == 140 ||     // Œ
                    character == 142 ||     // Ž
                    character == 156 ||     // œ
                    character == 158 ||     // ž
                    character == 159 ||     // Ÿ

                    character >= 192        // Utländska tecken
                   )
                {

                }
                else
                {
                    return false;
                }
                i++;
            }

            return true;
        }
        bool CheckValidInternetCharacters(string @string)
        {
            // Allows "@" by default.
            return CheckValidInternetCharacters(@string, true);
        }



		/// <summary>
		/// Picks the step from the current value: below 20 gives 1, below 200 gives 10, below 2000
		/// gives 100, below 20000 gives 1000, and below 200000 gives 10000. At 200000 or more the
		/// Increment is left as it was, and negative values get 1.
		/// </summary>
		void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
		{
            int checkpoint1 = 20, increase1 = 1;
            int checkpoint2 = 200, increase2 = 10;
            int checkpoint3 = 2000, increase3 = 100;
            int checkpoint4 = 20000, increase4 = 1000;
            int checkpoint5 = 200000, increase5 = 10000;

            if (numericUpDown.Value < (Decimal)checkpoint1)
			{
                numericUpDown.Increment = (Decimal)increase1;
            }
            else if (numericUpDown.Value < (Decimal)checkpoint2)
            {
                numericUpDown.Increment = (Decimal)increase2;
            }
            else if(numericUpDown.Value < (Decimal)checkpoint3)
            {
                numericUpDown.Increment = (Decimal)increase3;
            }
            else if(numericUpDown.Value < (Decimal)checkpoint4)
			{
                numericUpDown.Increment = (Decimal)increase4;
            }
			else if(numericUpDown.Value < (Decimal)checkpoint5)
			{
                numericUpDown.Increment = (Decimal)increase5;
            }
        }



		void ValidateLabelChange(Label label)
		{
			// Marks a label as edited by giving it the shared changed-text colour.
			label.ForeColor = colorChangedText;
		}
		void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
		{
			// Only the calendar's title and text colours are changed.
			dateTimePicker.CalendarTitleForeColor = colorChangedText;
			dateTimePicker.CalendarForeColor = colorChangedText;
		}



		/// <summary>
		/// Trims, then removes leading '0' characters. "007" becomes "7", "000" becomes "" because
		/// the loop bound is the original length, and "-05" stays as is because the sign stops the
		/// stripping.
		/// </summary>
		string RemoveInitialZeros(string @string)
		{
			@string = @string.Trim();
			int n = @string.Length;
			for(int i = 0; i < n; ++i)
			{
				if(@string.Length > 0 && @string.Substring(0, 1) == "0")
				{
					@string = @string.Substring(1, @string.Length - 1);
				}
				else
				{
					break;
				}
			}
			return @string;
		}

        #endregion
    }
}
