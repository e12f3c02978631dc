/*
 * Helper routines for the PaymentSearch form cover several jobs: keeping a form's position, size
 * and minimum size on the desktop, mod-11 check digits, digit-only and decimal text filters with
 * optional clamping, and price, VAT and agreement-period arithmetic. Array growth and small UI and
 * environment helpers round them out. Most methods work only on their arguments. Those that show
 * messages pick their text from the selectedLanguage field. A failed host-name lookup goes through
 * SaveErrorLogEntry, which appends to ErrorLog.bin under binDirectory and retries. The parsing
 * helpers all follow one pattern: filter the characters first, then parse with Convert, treat any
 * exception as zero, and clamp afterwards.
 */
using System;
using System.Windows.Forms;
using System.Data.Odbc;
using System.Drawing;
using System.Runtime.InteropServices;
using System.IO;

namespace Ekonomi
{
	public partial class PaymentSearch : Form
	{
		/// <summary>
		/// Keeps a form reachable on the desktop. The width is the sum of every screen's
		/// working-area width, as if the screens sat side by side. The height is the primary
		/// screen's working area, or 700 if no screen reports as primary. ratioX and ratioY weight
		/// how much of the autoScaleRatioX/autoScaleRatioY growth above 1 goes into the minimum
		/// size.
		/// </summary>
		void CheckFormValues(Form form, double ratioX, double ratioY)
		{
			bool lgc = true;

			//Calculates the combined width of all the desktop screens
			Screen[] s = Screen.AllScreens;
			int combinedWidth = 0, combinedHeight = 700;
			for(int i=0;i<s.Length;i++)
			{
				Screen t = s[i];
				if(t.Primary == lgc)
				{
					combinedHeight = t.WorkingArea.Height;
				}
				combinedWidth = t.WorkingArea.Width + combinedWidth;
			}


			//Check if location is valid
			string message;
			// A top-left corner within 3 pixels of the right or bottom limit, or beyond it, counts
			// as off the desktop. Answering No returns at once and skips every later position,
			// size and minimum-size check.
			if(combinedWidth < form.Location.X + 3 || combinedHeight < form.Location.Y + 3)
			{
				if(selectedLanguage == "en")
				{
					message = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
				}else if(selectedLanguage == "no")
				{
					message = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
				}else if(selectedLanguage == "de")
				{
					message = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
				}else if(selectedLanguage == "fi")
				{
					message = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
				}else
				{
					message = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
				}
				if(MessageBox.Show(this, message, GetMessageTitle(message), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				{
					return;
				}
				form.Location = new Point(3, 3);
			}
			// Pulls the right edge back inside the combined width but never left of x = 3, so a
			// form wider than the desktop stays at 3 and is shrunk below. Position is corrected
			// before size, using the size the form had on entry.
			if(form.Location.X + form.Width > combinedWidth)
			{
				int px = combinedWidth - form.Width;
				px = px >= 3 ? px : 3;
				form.Location = new Point(px, form.Location.Y);
			}
			if(form.Location.Y + form.Height > combinedHeight)
			{
				int py = combinedHeight - form.Height;
				py = py >= 3 ? py : 3;
				form.Location = new Point(form.Location.X, py);
			}
			// Positions left of or above the virtual screen's origin move to 3. This check
			// compares against VirtualScreen, while the checks above compare against the summed
			// working areas.
			if(form.Location.X < SystemInformation.VirtualScreen.Left)
			{
				form.Location = new Point(3, form.Location.Y);
			}
			if(form.Location.Y < SystemInformation.VirtualScreen.Top)
			{
				form.Location = new Point(form.Location.X, 3);
			}
			
			//Check form size
			//Horizontal
			if(form.Width > combinedWidth)
			{
				int h = combinedWidth - 6;
				if(h < form.MinimumSize.Width)
				{
					h = form.MinimumSize.Width;
				}
				form.Size = new Size(new Point(h, form.Height));
			}
			//Vertical
			if(form.Height > combinedHeight)
			{
				int v = combinedHeight - 6;
				if(v < form.MinimumSize.Height)
				{
					v = form.MinimumSize.Height;
				}
				form.Size = new Size(new Point(form.Width, v));
			}
			
			//Repair minimum size to fit the screen properly
			if(autoScaleRatioX > 1 || autoScaleRatioY > 1)
			{
				// Forms whose minimum equals their maximum in both directions are fixed-size and
				// keep their minimum. Example with the default ratioX of .25: autoScaleRatioX 1.4
				// gives cx = 0.4 * .25 + 1 = 1.1, so a minimum width of 800 becomes 880.
				if(form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height)
				{
					double cx = (autoScaleRatioX-1)*ratioX+1, cy = (autoScaleRatioY-1)*ratioY+1;
					int nw = form.MinimumSize.Width, nh = form.MinimumSize.Height;
					if(form.MinimumSize.Width != form.MaximumSize.Width)
					{
						nw = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * cx);
						// In WinForms a MaximumSize of 0 means no maximum, so the cap applies only
						// when a positive maximum exists.
						if(nw > form.MaximumSize.Width)
						{
							if(form.MaximumSize.Width > 0)
							{
								nw = form.MaximumSize.Width;
							}
						}
					}
					if(form.MinimumSize.Height != form.MaximumSize.Height)
					{
						nh = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * cy);
						if(nh > form.MaximumSize.Height)
						{
							if(form.MaximumSize.Height > 0)
							{
								nh = form.MaximumSize.Height;
							}
						}
					}
					
					form.MinimumSize = new Size(nw, nh);
				}
			}
		}

		void CheckFormValues(Form form)
		{
			// By default a quarter of the horizontal and half of the vertical auto-scale growth go
			// into the minimum size.
			CheckFormValues(form, .25, .5);
		}

		/// <summary>
		/// Computes a modulus-11 check digit, applying weights from the rightmost digit leftwards.
		/// Without multipliers the weights run 2 to 7 and repeat; otherwise the multiplier digits
		/// are used in order, the first one on the rightmost digit. Example: "1234" gives 4*2 + 3*3
		/// + 2*4 + 1*5 = 30, remainder 8, check digit 11 - 8 = 3. Remainder 0 gives "0" and
		/// remainder 1 gives charX.
		/// </summary>
		string GetMod11(string number, string multipliers, string charX)
		{
			multipliers = OnlyKeepNumbersInString(multipliers);
			number = OnlyKeepNumbersInString(number);
			if(string.IsNullOrEmpty(number) == true)
			{
				return "";
			}

			// Without the length guard, doubling an empty pattern would never reach the number's
			// length. Doubling stops once the pattern is at least as long as the number, and extra
			// digits are ignored.
			if(multipliers.Length > 0)
			{
				for(int t=0; multipliers.Length < number.Length; t++)
				{
					multipliers += multipliers;
				}
			}

			int[] dig = new int[number.Length];
			for(int t=0; t<dig.Length; t++)
			{
				dig[t] = 0;
			}

			for(Int16 t=0; t<number.Length; t++)
			{
				dig[t] = Convert.ToInt32(number.Substring((number.Length - t - 1), 1));
			}

			Int16 mul = 2;
			int result = 0;
			if(multipliers == "")
			{
				for(Int16 t=0; t<dig.Length; t++)
				{
					result += dig[t] * mul;
					mul++;
					mul = mul <= 7 ? mul : (Int16)(2);
				}
			}else
			{
				for(Int16 t=0; t<dig.Length; t++)
				{
					result += Convert.ToInt32(multipliers.Substring(t, 1)) * dig[t];
				}
			}

			// The remainder is taken as the fractional part of result / 11. The 0.001 tolerance
			// and Convert.ToInt16's rounding absorb floating-point error, so 11 - 0.727...*11
			// comes out as exactly 3.
			double module, div = Convert.ToDouble(result) / 11;
			module = div - Convert.ToDouble(result / 11);
			if(module < 0.001 && module > -0.001)
			{
				return "0";
			}else
			{
				module = 11 - module * 11;

				if(Convert.ToInt16(module) == 10)
				{
					return charX;
				}
				return Convert.ToInt16(module).ToString();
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

		string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative)
		{
			return GetIntFromString(@string, allowNegative, 0);
		}

		string GetIntFromString(string @string)
		{
			return GetIntFromString(@string, false, 0);
		}

		/// <summary>
		/// Keeps only the digits. A minus sign is kept only as the first character after trimming,
		/// and only when allowNegative is set or min is negative. Clamping is applied only when
		/// max &gt; 0 or min &lt; 0.
		/// Text that cannot be parsed then counts as 0. For example, " -1234" with max 1000 and min
		/// -1000 gives "-1000".
		/// </summary>
		string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, long max, long min)
		{
			bool lgc = true;
			string character;
			long longInt;
			Int16 t;
			string result;
			bool allowNegativeMinimum;
			if (min < 0 || allowNegative) allowNegativeMinimum = true; else allowNegativeMinimum = false;

			@string = @string.Trim();
			result = "";
			for (t = 0; t < @string.Length; t++)
			{
				character = @string.Substring(t, 1);
				// The minus test looks only at position 0 of the trimmed text, so "12-3" becomes
				// "123".
				if (character == "0" || character == "1" || character == "2" || character == "3" || character == "4" || character == "5" || character == "6" || character == "7" || character == "8" || character == "9" ||
				  (character == "-" && allowNegativeMinimum == lgc && t == 0))
				{
					result += character;
				}
			}
			if (max > 0 || min < 0)
			{
				longInt = 0;
				try
				{
					// Digit strings beyond the Int64 range also throw, so 25 digits with max 1000
					// give "0", not the bound.
					longInt = Convert.ToInt64(result);
				}
				catch (Exception) { }
				if (longInt > max) longInt = max;
				else if (longInt < min) longInt = min;
				result = longInt.ToString();
			}

			return result;
		}

		string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, long max)
		{
			bool lgc = true;
			// With allowNegative the range is symmetric, [-max, max]; otherwise it is [0, max].
			// When max is 0, no bound applies in either case and only the character filter runs.
			if (allowNegative == lgc) return GetIntFromString(@string, true, max, -max); else return GetIntFromString(@string, allowNegative, max, 0);
		}

		string GetDoubleFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative)
		{
			return GetDoubleFromString(@string, allowNegative, 0);
		}

		string GetDoubleFromString(string @string)
		{
			return GetDoubleFromString(@string, false);
		}

		/// <summary>
		/// Keeps digits, a leading minus only when allowNegative is set, and only the first ',' or
		/// '.'. Later separators are dropped, so "1.234,5" becomes "1.2345". A max of 0, as the
		/// shorter overloads pass, returns this filtered text as typed, without parsing or
		/// clamping.
		/// </summary>
		string GetDoubleFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, double max)
		{
			bool lgc = true;
			@string = @string.Trim();
			string character;
			string result = "";
			double textDouble;

			bool decimalPointFound = false;

			for (Int16 t = 0; t < @string.Length; t++)
			{
				character = @string.Substring(t, 1);
				if (character == "0" || character == "1" || character == "2" || character == "3" || character == "4" || character == "5" || character == "6" || character == "7" || character == "8" || character == "9" || 
					(character == "-" && allowNegative == lgc && t == 0))
				{
					result += character;
				}else if((character == "," || character == ".") && decimalPointFound == false)
				{
					result += character;
					decimalPointFound = true;
				}
			}
			if(max != 0)
			{
				double @double = 12.34;
				string text = @double.ToString();
				if(text.Contains(",") == true)
				{
					result = result.Replace(".", ",");
				}else if(text.Contains(".") == true)
				{
					result = result.Replace(",", ".");
				}
				
				textDouble = 0;
				try
				{
					textDouble = Convert.ToDouble(result);
				}catch(Exception){}
				// An empty result or a lone "-" parses as 0. Clamping then gives [-max, max] with
				// allowNegative; otherwise negatives become 0. The returned text uses the current
				// culture's separator.
				if(textDouble > max)
				{
					textDouble = max;
				}
				if(allowNegative == lgc)
				{
					double minus = -max;
					if(textDouble < minus)
					{
						textDouble = minus;
					}
				}else if(allowNegative == false && textDouble < 0)
				{
					textDouble = 0;
				}
				result = textDouble.ToString();
			}

			return result;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		bool CheckIntString(string @string)
		{
			if (@string.Length < 12)
			{
				try
				{
					if (Convert.ToInt64(@string) > 0)
					{
						return true;
					}
					return false;
				}
				catch (Exception)
				{
					return false;
				}
			}else
			{
				// The n chunks cover the whole string: 25 characters give n = 3, covering 30. The
				// appended zeros keep the last Substring in range. Each chunk only has to parse;
				// being positive is not required here.
				Int16 m, n = (Int16)(@string.Length / 10 + 1);

				@string += "000000000000000000000";
				for (m = 0; m < n; m++)
				{
					string t = @string.Substring(m * 10, 10);
					try
					{
						Convert.ToInt64(t);
					}
					catch (Exception) 
					{
						return false;
					}
				}
			}

			return true;
		}

		void RemoveSelectedItems(ListView listView)
		{
			bool lgc = true;
			int t;
			int lastIndex = listView.Items.Count - 1;
			for (t = listView.Items.Count - 1; t > -1; t--)
			{
				if (listView.Items[t].Selected == lgc)
				{
					int ind;
					if (t >= lastIndex) ind = lastIndex; else ind = t;
					lastIndex = ind;
					listView.Items.RemoveAt(t);
				}
			}

			// Selects the item now at the lowest removed position, or the new last item if that
			// position is past the end. Example: five items with indexes 3 and 4 selected leave
			// three, and index 2 is selected. If nothing was selected, the last item becomes
			// selected. Select then focuses the list.
			if (listView.Items.Count >= 1)
			{
				if (listView.Items.Count - 1 < lastIndex)
				{
					listView.Items[listView.Items.Count - 1].Selected = true;
				}else
				{
					listView.Items[lastIndex].Selected = true;
				}
				listView.Select();
			}
		}

		/// <summary>
		/// Builds text such as "Win32NT 6.1.0.7601 (Windows 7 / Win2008Server R2)", with the
		/// numbers in the order major.minor.revision.build. Any platform other than the three
		/// checked is reported as "WinCE". The name in parentheses is added only for the listed
		/// combinations; otherwise the numbers stand alone.
		/// </summary>
		string GetInformationOsVersion()
		{
			string result;

			System.OperatingSystem environment = Environment.OSVersion;
			PlatformID p = environment.Platform;
			if (p == PlatformID.Win32NT) result = "Win32NT"; else if (p == PlatformID.Win32S) result = "Win32S"; else if (p == PlatformID.Win32Windows) result = "Win32Windows"; else result = "WinCE";
			Version v = environment.Version;
			if (v != null)
			{
				Int16 osBuild = (Int16)v.Build;
				Int16 osMajorVersion = (Int16)v.Major;
				Int16 osMinorVersion = (Int16)v.Minor;
				int osRevision = v.Revision;
				result = result + " " + osMajorVersion + "." + osMinorVersion + "." + osRevision + "." + osBuild;
				
				if (osMajorVersion == 4)
				{
					if (osMinorVersion == 1)
					{
						result += " (WinNT)";
					}
					else if (osMinorVersion == 10)
					{
						result += " (Windows 98)";
					}
					else if (osMinorVersion == 90)
					{
						result += " (Windows Me)";
					}
				}
				else if (osMajorVersion == 5)
				{
					if (osMinorVersion == 0)
					{
						result += " (Windows 2000)";
					}
					else if (osMinorVersion == 1)
					{
						if (osBuild == 2600)
						{
							result += " (Windows XP)";
						}
					}
					else if(osMinorVersion == 2)
					{
						if (osBuild == 3790)
						{
							result += " (Windows XP 64-bit)";
						}
					}
				}
				else if (osMajorVersion == 6)
				{
					if(osMinorVersion == 0)
					{
						if (osBuild == 6000)
						{
							result += " (Vista / Win2008Server)";
						}
					}
					else if (osMinorVersion == 1)
					{
						if (osBuild >= 7600)
						{
							result += " (Windows 7 / Win2008Server R2)";
						}
					}
					else if (osMinorVersion == 2)
					{
						result += " (Windows 8 / Win2012Server)";
					}
					else if (osMinorVersion == 3)
					{
						result += " (Windows 8.1 / Win2012Server R2)";
					}
				}
				else if (osMajorVersion == 10)
				{
					result += " (Windows 10)";
				}
			}
			return result;
		}
		string GetInformationIpAddress()
		{
			string hn = "", result;
			try
			{
				hn = System.Net.Dns.GetHostName();
			}catch(Exception exception)
			{
				DateTime dateTime = DateTime.Now;
				SaveErrorLogEntry(dateTime, "Exception on System::Net::Dns::GetHostName()", exception.Message);
				return "";
			}
			System.Net.IPHostEntry ipes = System.Net.Dns.GetHostEntry(hn);
			for(Int16 t=0; t<ipes.AddressList.Length; t++)
			{
				string s = ipes.AddressList[t].ToString();
				if(s == "127.0.0.1")
				{
					return "";
				}
				string s2 = s.Replace(".", " ");
				if(CountWords(s2) == 4)
				{
					string[] begrep = new string[4];

					begrep = GetWords(s2);
					if(begrep[0].Length < 4 && begrep[1].Length < 4 && begrep[2].Length < 4 && begrep[3].Length < 4)
					{
						try
						{
							if(Convert.ToInt16(begrep[0]) < 1000 && Convert.ToInt16(begrep[1]) < 1000 && Convert.ToInt16(begrep[2]) < 1000 && Convert.ToInt16(begrep[3]) < 1000)
							{
								result = s;
								return result;
							}
						}catch(Exception){}
					}
				}
			}
			return "";
		}

		/// <summary>
		/// Replaces apostrophes with an acute accent and braces with parentheses, then cuts the
		/// text to maxLength characters. Null becomes "".
		/// </summary>
		string ProperSqlString(string text, int maxLength)
		{
			if(text == null) return "";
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

		string ProperSqlString(string text)
		{
			// Passes a limit so large that the text is effectively never cut.
			return ProperSqlString(text, 999999999);
		}

		/// <summary>
		/// discount is a percentage turned into a factor, so 10 becomes 0.9. With billIntervallDays
		/// below 1 the interval counts as months of a 12-month year, otherwise as days of a 366-day
		/// year. Example: price 100, amount 2, discount 10 and 3 months give 2 * 3 * 100 * 0.9 / 12
		/// = 45. With 30 days the same inputs give 5400 / 366 = 14.754..., returned as 14.75.
		/// </summary>
		double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
		{
			discount = (100 - discount) / 100;
			double result;
			if (billIntervallDays < 1)
			{
				result = ((amount * billIntervall * price) * discount) / 12;
			}
			else
			{
				result = ((amount * billIntervallDays * price) * discount) / 366;
			}
			// Convert.ToInt64 rounds to the nearest whole cent, with ties going to the even value.
			return Convert.ToDouble(Convert.ToInt64(result * 100)) / 100;
		}

		/// <summary>
		/// vat is a percentage: 100 at 25 gives 125, and CalculatePriceExclVat turns 125 at 25 back
		/// into 100. Neither method rounds.
		/// </summary>
		double CalculatePriceInclVat(double price, double vat)
		{
			return ((vat + 100) * price) / 100;
		}

		double CalculatePriceExclVat(double priceIncl, double vat)
		{
			return (100 / (vat + 100)) * priceIncl;
		}

		double CalculateVat(double price, double vat)
		{
			// Rounds to whole cents: 99.99 at 25 percent is 24.9975, which becomes 25.00.
			return Convert.ToDouble(Convert.ToInt64(price * vat / 100 * 100)) / 100;
		}

		double CalculateServicePrice(double price, double amount, double discount)
		{
			// Gives the line total after a percentage discount, rounded to cents: 10 * 3 at 15
			// percent off gives 25.5.
			return Convert.ToDouble(Convert.ToInt64(price * amount * ((100 - discount) / 100) * 100)) / 100;
		}

		/// <summary>
		/// Grows an array by copying the old items into a new one and filling the added slots. The
		/// fill is "" here rather than null, zero or false in the numeric and Boolean versions, and
		/// the current time in the date version. A negative increase throws, either when the array
		/// is created or during the copy.
		/// </summary>
		string[] IncreaseStringArray(string[] oldArray, int increase)
		{
			int u;
			int arrayLength = oldArray.Length;
			string[] newArray = new string[arrayLength + increase];
			for (u = 0; u < arrayLength; u++)
			{
				newArray[u] = oldArray[u];
			}
			for (u = oldArray.Length; u < newArray.Length; u++)
			{
				newArray[u] = "";
			}

			return newArray;
		}

		int[] IncreaseInt32Array(int[] oldArray, int increase)
		{
			int u;
			int arrayLength = oldArray.Length;
			int[] newArray = new int[arrayLength + increase];
			for (u = 0; u < arrayLength; u++)
			{
				newArray[u] = oldArray[u];
			}
			for (u = oldArray.Length; u < newArray.Length; u++)
			{
				newArray[u] = 0;
			}

			return newArray;
		}

		Int16[] IncreaseInt16Array(Int16[] oldArray, int increase)
		{
			int u;
			int arrayLength = oldArray.Length;
			Int16[] newArray = new Int16[arrayLength + increase];
			for (u = 0; u < arrayLength; u++)
			{
				newArray[u] = oldArray[u];
			}
			for (u = oldArray.Length; u < newArray.Length; u++)
			{
				newArray[u] = 0;
			}

			return newArray;
		}

		Int64[] IncreaseInt64Array(Int64[] oldArray, int increase)
		{
			int u;
			int arrayLength = oldArray.Length;
			Int64[] newArray = new Int64[arrayLength + increase];
			for (u = 0; u < arrayLength; u++)
			{
				newArray[u] = oldArray[u];
			}
			for (u = oldArray.Length; u < newArray.Length; u++)
			{
				newArray[u] = 0;
			}

			return newArray;
		}

		bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
		{
			int u;
			int arrayLength = oldArray.Length;
			bool[] newArray = new bool[arrayLength + increase];
			for (u = 0; u < arrayLength; u++)
			{
				newArray[u] = oldArray[u];
			}
			for (u = oldArray.Length; u < newArray.Length; u++)
			{
				newArray[u] = false;
			}

			return newArray;
		}

		DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
		{
			int u;
			int arrayLength = oldArray.Length;
			DateTime[] newArray = new DateTime[arrayLength + increase];
			for (u = 0; u < arrayLength; u++)
			{
				newArray[u] = oldArray[u];
			}
			for (u = oldArray.Length; u < newArray.Length; u++)
			{
				// DateTime.Now is read once per slot, so the added slots may differ slightly.
				newArray[u] = DateTime.Now;
			}

			return newArray;
		}

		double[] IncreaseDoubleArray(double[] oldArray, int increase)
		{
			int u;
			int arrayLength = oldArray.Length;
			double[] newArray = new double[arrayLength + increase];
			for (u = 0; u < arrayLength; u++)
			{
				newArray[u] = oldArray[u];
			}
			for (u = oldArray.Length; u < newArray.Length; u++)
			{
				newArray[u] = 0.0;
			}

			return newArray;
		}

		/// <summary>
		/// Without cancellation the end is pushed 100 periods past the start, so 12-month periods
		/// give 1200 months. With cancellation, cancelTime months are added to cancelDate. The end
		/// then moves to the next whole multiple of length months from the start that is no earlier
		/// than that date.
		/// </summary>
		DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, [MarshalAs(UnmanagedType.U1)] bool canceled, DateTime cancelDate, int cancelTime)
		{
			if (canceled == false)
			{
				return agreementStart.AddMonths(length * 100);
			}
			else
			{
				Int16 index;
				DateTime endDate = agreementStart.AddMonths(length);
				DateTime canceledDate = cancelDate.AddMonths(cancelTime);
				// The loop always runs 999 times but moves the end only while it lies before the
				// cancellation date, which caps the extension at 1000 periods. Example: length 12,
				// cancelled in month 20 with 3 months' notice gives month 23, so the end moves
				// from month 12 to month 24 and then stays.
				for (index = 0; index < 999; index++)
				{
					if (canceledDate > endDate)
					{
						endDate = agreementStart.AddMonths(length * (index + 2));
					}
				}
				return endDate;
			}
		}

		/// <summary>
		/// Any language code other than the four tested falls through to the last text. The title
		/// comes from strStandard_Message.
		/// </summary>
		void NoUserAccessMessage()
		{
			string message;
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
			MessageBox.Show(message, strStandard_Message, MessageBoxButtons.OK,
			MessageBoxIcon.Asterisk);
		}
		
		/// <summary>
		/// Dots become spaces and everything from the first '@' on is dropped. Only words longer
		/// than four characters and without ':', '/' or ',' are kept, joined by single spaces.
		/// Example: "abc.defghij.xyz" gives "defghij". Text without a dot, or with nothing left to
		/// keep, comes back unchanged.
		/// </summary>
		string GetStringFromInternetAddress(string address)
		{
			string originalAddress = address;
			if(address.Contains(".") == false)
			{
				return address;
			}

			address = address.Replace(".", " ");
			Int16 t;
			for(t=0; t<address.Length; t++)
			{
				if(address.Substring(t, 1) == "@")
				{
					address = address.Substring(0, t);
					break;
				}
			}

			if(string.IsNullOrEmpty(address.Trim()) == true)
			{
				return originalAddress;
			}

			string[] words = GetWords(address, " ");
			string result = "";
			for(t=0; t<words.Length; t++)
			{
				if(words[t].Length > 4 && words[t].Contains(":") == false && words[t].Contains("/") == false && words[t].Contains(",") == false)
				{
					if(result != "") result += " ";
					result += words[t];
				}
			}

			if(result == "")
			{
				return originalAddress;
			}else
			{
				return result;
			}
		}
		
		/// <summary>
		/// Appends one entry as three length-prefixed BinaryWriter strings, in the order date text,
		/// internal error, exception message, and a reader must use the same order. After each
		/// failure it closes the last stream, ignoring errors, and sleeps timeBetweenSaveLoad
		/// milliseconds, up to maxSaveAttempts tries. It returns true once the entry is written.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
		{
			FileStream fileStream = null;
			BinaryWriter binaryWriter;
			int attempts = 0;

			while (attempts < maxSaveAttempts)
			{
				try
				{
					fileStream = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);
					binaryWriter = new BinaryWriter(fileStream);
					// The date is stored as text in the current culture's format.
					binaryWriter.Write(dateTime.ToString());
					binaryWriter.Write(internalError);
					binaryWriter.Write(exceptionError);
					fileStream.Close();
					return true;
				}
				catch (Exception)
				{
					try
					{
						fileStream.Close();
					}
					catch (Exception) { }
					System.Threading.Thread.Sleep(timeBetweenSaveLoad);
				}
				attempts++;
			}
			// Reached only after every attempt failed. With maxSaveAttempts of 0 or less, no
			// attempt is made and false is returned.
			try
			{
				fileStream.Close();
			}
			catch (Exception) { }
			return false;
		}

		/// <summary>
		/// Each ProcessStart needs a later ProcessStop, or this form keeps showing the wait cursor.
		/// </summary>
		public void ProcessStart()
		{
			Cursor = Cursors.WaitCursor;
		}

		public void ProcessStop()
		{
			Cursor = Cursors.Default;
		}

		double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
		{
			bool lgc = true;
			string decimalSeparator = "";
			string doubleTest = Convert.ToString(1.2);
			if(doubleTest.Contains(",") == lgc)
			{
				decimalSeparator = ",";
			}
			if(doubleTest.Contains(".") == lgc)
			{
				decimalSeparator = ".";
			}

			dblVat = Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", decimalSeparator).Replace(".", decimalSeparator));
			dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", decimalSeparator).Replace(".", decimalSeparator));
			double roundoff = Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", decimalSeparator).Replace(".", decimalSeparator)) - dblVat - dblPriceExcl;
			// A non-zero difference is pushed 0.00001 further from zero; an exact zero is returned
			// as it is.
			if (roundoff > 0)
			{
				roundoff += .00001;
			}
			else if (roundoff < 0)
			{
				roundoff -= .00001;
			}

			return roundoff;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		bool CheckValidInternetCharacters(string @string, [MarshalAs(UnmanagedType.U1)] bool email)
		{
			bool lgc = true;
			byte character;
			int index, length;
			byte[] bytes = System.Text.Encoding.ASCII.GetBytes(@string);

			for (index = 0, length = bytes.Length; index < length; index++)
			{
				character = bytes[index];
				// && binds tighter than ||, so the email flag decides only whether '@' is
				// accepted.
				if (character == 46 || //.
					(character > 64 && character < 91) || //A-Z
					(character > 96 && character < 123) || //a-z
					(character > 47 && character < 58) || //0-9
					character == 33 || //!
					(character > 34 && character < 40) || //#$%&'
					character == 42 || //*
					character == 43 || //+
					character == 45 || //-
					character == 47 || // /
					character == 61 || //=
					character == 63 || //?
					character == 64 && email == lgc || //@
					(character > 93 && character < 97) || //^_`
					(character > 122 && character < 127) || //{|}~
					character == 140 ||
					character == 142 ||
					character == 156 ||
					character == 158 ||
					character == 159 ||
					character > 191)
				{
					continue;
				}else
				{
					return false;
				}
			}

			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		bool CheckValidInternetCharacters(string @string)
		{
			// This overload accepts '@'.
			return CheckValidInternetCharacters(@string, true);
		}

		/// <summary>
		/// Sets the arrow step by magnitude: 1 below 20, 10 below 200, and so on up to 10000 below
		/// 200000. At 200000 or more the current Increment is left unchanged. Example: a value of
		/// 150 steps by 10.
		/// </summary>
		void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
		{
			int v1 = 20;
			int v2 = 200;
			int v3 = 2000;
			int v4 = 20000;
			int v5 = 200000;

			int i1 = 1;
			int i2 = 10;
			int i3 = 100;
			int i4 = 1000;
			int i5 = 10000;

			if(numericUpDown.Value < v1) numericUpDown.Increment = i1;
			else if(numericUpDown.Value < v2) numericUpDown.Increment = i2;
			else if(numericUpDown.Value < v3) numericUpDown.Increment = i3;
			else if(numericUpDown.Value < v4) numericUpDown.Increment = i4;
			else if(numericUpDown.Value < v5) numericUpDown.Increment = i5;
		}

		/// <summary>
		/// Both methods mark a control as changed with colorChangedText. The date picker version
		/// colors only its calendar title and calendar text.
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

		/// <summary>
		/// Trims the text and strips leading zeros, so " 0042 " gives "42", while "0" and "000"
		/// give "". Inner zeros stay. The outer loop is bounded by the trimmed length, and the
		/// inner loop removes every leading zero on its first pass.
		/// </summary>
		string RemoveInitialZeros(string @string)
		{
			@string = @string.Trim();
			int t;
			int @stringLength = @string.Length;
			for (t = 0; t < @stringLength; t++)
			{
				while (@string.Length > 0 && @string.Substring(0, 1) == "0")
				{
					@string = @string.Substring(1, @string.Length - 1);
					t++;
					if (t >= @stringLength) break;
				}
			}

			return @string;
		}
	}
}
