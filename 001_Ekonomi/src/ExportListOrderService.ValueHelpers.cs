/*
 * Helper routines for this form: they keep a window on the visible desktop and grow its minimum
 * size, filter and clamp numeric text, compute mod-11 check digits, prices, VAT and agreement end
 * dates, enlarge arrays, and gather OS and network details. Most methods depend only on their
 * arguments. The rest read form-wide state such as selectedLanguage, the auto-scale ratios,
 * colorChangedText, binDirectory and the save-retry settings. Many come as overload chains, where
 * the shorter forms fill in defaults and forward to the fullest one. GetInformationIpAddress
 * reports host-name failures through SaveErrorLogEntry, which appends to a binary log and retries.
 */
namespace Ekonomi
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.Windows.Forms;

	public partial class ExportListOrderService : System.Windows.Forms.Form
	{
		/// <summary>
		/// Brings the form back onto the desktop, shrinks it to fit, then raises its MinimumSize by
		/// a share of the form's auto-scale factor. ratioX and ratioY say how much of the extra
		/// scale to use: 0 gives no growth and 1 gives the full factor.
		/// </summary>
		private void CheckFormValues(System.Windows.Forms.Form form, double ratioX, double ratioY)
		{
			int i;
			// Screen widths are added up as if the screens stood side by side, but the height
			// comes from the primary screen alone. The height stays 700 only when no screen
			// reports itself as primary.
			int totalScreenWidth = 0;
			int totalScreenHeight = 700; // Default.
			foreach (Screen screen in Screen.AllScreens)
			{
				if (screen.Primary == true)
				{
					totalScreenHeight = screen.WorkingArea.Height;
				}
				totalScreenWidth = screen.WorkingArea.Width + totalScreenWidth;
			}

			// The 3-pixel margin means a form whose top-left corner is within 3 pixels of the far
			// edge also counts as off the desktop.
			if (totalScreenWidth < (form.Location.X + 3) || totalScreenHeight < (form.Location.Y + 3))
			{
				string message = "";
				if (selectedLanguage == "en") message = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
				else if (selectedLanguage == "no") message = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
				else if (selectedLanguage == "de") message = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
				else if (selectedLanguage == "fi") message = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
				else message = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
				// Answering No leaves the whole method, so the edge clamping, the size shrinking
				// and the minimum-size scaling below are all skipped.
				if (System.Windows.Forms.MessageBox.Show(this, message, GetMessageTitle(message), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				{
					return;
				}
				form.Location = new Point(3, 3);
			}
			// Moves the form left so its right edge meets the summed width. The left edge never
			// goes below 3, even when the form is wider than the desktop.
			if ((form.Width + form.Location.X) > totalScreenWidth)
			{
				i = totalScreenWidth - form.Width;
				if (i < 3) i = 3;
				form.Location = new Point(i, form.Location.Y);
			}
			if ((form.Height + form.Location.Y) > totalScreenHeight)
			{
				i = totalScreenHeight - form.Height;
				if (i < 3) i = 3;
				form.Location = new Point(form.Location.X, i);
			}
			// Left and top are checked against the virtual screen, which can start at a negative
			// coordinate when a screen sits left of or above the primary one.
			if (form.Location.X < SystemInformation.VirtualScreen.Left)
			{
				form.Location = new Point(3, form.Location.Y);
			}
			if (form.Location.Y < SystemInformation.VirtualScreen.Top)
			{
				form.Location = new Point(form.Location.X, 3);
			}

			// Sizing happens after positioning, so a form that was too wide is first placed at X=3
			// and then narrowed to the desktop width minus 6. It is never narrowed below its
			// MinimumSize.
			if (form.Width > totalScreenWidth)
			{
				i = totalScreenWidth - 6;
				if (i < form.MinimumSize.Width) i = form.MinimumSize.Width;
				form.Size = new Size(i, form.Height);
			}
			if (form.Height > totalScreenHeight)
			{
				i = totalScreenHeight - 6;
				if (i < form.MinimumSize.Height) i = form.MinimumSize.Height;
				form.Size = new Size(form.Width, i);
			}

			// Growth only happens when the form is scaled up and at least one dimension can be
			// resized, meaning MinimumSize and MaximumSize differ there.
			if ((autoScaleRatioX > 1.0f || autoScaleRatioY > 1.0f) && (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height))
			{ // Scale up.
				// Only part of the extra scale is used. Example: autoScaleRatioX 1.5 with ratioX
				// 0.25 gives sw = 0.5*0.25+1 = 1.125, so a minimum width of 800 becomes 900.
				double sw = ((autoScaleRatioX - 1) * ratioX) + 1;
				double sh = ((autoScaleRatioY - 1) * ratioY) + 1;

				int w = form.MinimumSize.Width;
				int h = form.MinimumSize.Height;

				if (form.MinimumSize.Width != form.MaximumSize.Width)
				{
					// A dimension whose minimum equals its maximum keeps its fixed size. Otherwise
					// the grown value is capped at MaximumSize, and a maximum of 0 means there is
					// no cap.
					w = System.Convert.ToInt32((double)form.MinimumSize.Width * sw);
					if (w > form.MaximumSize.Width)
					{
						if (form.MaximumSize.Width > 0)
						{
							w = form.MaximumSize.Width;
						}
					}
				}
				if (form.MinimumSize.Height != form.MaximumSize.Height)
				{
					h = System.Convert.ToInt32((double)form.MinimumSize.Height * sh);
					if (h > form.MaximumSize.Height)
					{
						if (form.MaximumSize.Height > 0)
						{
							h = form.MaximumSize.Height;
						}
					}
				}
				// Only MinimumSize is written here. The actual form size follows from whatever
				// WinForms does when the minimum rises above the current size.
				form.MinimumSize = new Size(w, h);
			}
		}

		private void CheckFormValues(System.Windows.Forms.Form form)
		{
			// Default share: a quarter of the extra scale for width and half of it for height.
			CheckFormValues(form, 0.25f, 0.5f);
		}


		/// <summary>
		/// Computes a mod-11 check digit over the digits in number. Weights come from multipliers,
		/// or cycle 2..7 from the rightmost digit when multipliers is empty. The result is "0" when
		/// the sum divides evenly by 11, charX when 11 minus the remainder is 10, and otherwise
		/// that difference as text.
		/// </summary>
		private string GetMod11(string number, string multipliers, string charX)
		{
			multipliers = OnlyKeepNumbersInString(multipliers);
			number = OnlyKeepNumbersInString(number);
			int i;
			short z;
			short q;
			// Both inputs are reduced to digits first, so an input with no digits gives an empty
			// result instead of a check digit.
			if (string.IsNullOrEmpty(number)) return "";
			if (multipliers.Length > 0)
			{ // Multiply the provided string with itself until it is the correct length.
				q = 0;
				// The multiplier digits are doubled until they are at least as long as the number.
				// For example, "21" used with 5 digits grows to "2121" and then to "21212121", and
				// only the first 5 are used.
				if (multipliers.Length < number.Length)
				{
					do
					{
						multipliers = multipliers + multipliers;
						q = (short)(q + 1);
					} while (multipliers.Length < number.Length);
				}
			}
			int[] iData = new int[number.Length];
			i = 0;
			if (0 < iData.Length)
			{
				do
				{
					iData[i] = 0;
					i = i + 1;
				} while (i < iData.Length);
			}
			z = 0;
			if (0 < number.Length)
			{
				do
				{
					// iData holds the digits in reverse, so iData[0] is the rightmost digit. Both
					// weighting schemes therefore start at the right end of the number.
					iData[z] = System.Convert.ToInt32(number.Substring(number.Length - z - 1, 1));
					z = (short)(z + 1);
				} while (z < number.Length);
			}

			short digit = 2;
			int multipliedSum = 0;
			if (multipliers == "")
			{
				z = 0;
				if (0 < iData.Length)
				{
					do
					{
						// Worked example for "1234": the reversed digits 4,3,2,1 get weights
						// 2,3,4,5, so the sum is 8+9+8+5 = 30.
						multipliedSum = (iData[z] * (int)digit) + multipliedSum;
						digit = (short)(digit + 1);
						digit = (digit <= 7 ? digit : (short)2);
						z = (short)(z + 1);
					} while (z < iData.Length);
				}
			}
			else
			{
				q = 0;
				if (0 < iData.Length)
				{
					do
					{
						// Each multiplier digit is applied in its given order to the reversed
						// digits, so the first multiplier weights the rightmost digit.
						multipliedSum = (System.Convert.ToInt32(multipliers.Substring(q, 1)) * iData[q]) + multipliedSum;
						q = (short)(q + 1);
					} while (q < iData.Length);
				}
			}

			// The remainder is found as the fractional part of sum/11, because the integer
			// division in the next line drops it. For 30, that is 2.727 - 2 = 0.727.
			double mod11 = (double)multipliedSum / 11;
			double d = mod11 - System.Convert.ToDouble(multipliedSum / 11);
			if (d < 0.001 && d > -0.001) return "0";

			// 11 - 0.727*11 = 3, so "1234" yields "3". Convert.ToInt16 rounds to the nearest
			// integer, which absorbs small floating-point error in d.
			d = 11 - (d * 11);
			// A remainder of 1 gives 10, which cannot be one digit and is replaced by charX. The
			// short overloads pass "X".
			if (System.Convert.ToInt16(d) == 10) return charX;
			return System.Convert.ToInt16(d).ToString();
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
			// Passing max 0 with no min means no clamping, so this overload only filters
			// characters.
			return GetIntFromString(@string, allowNegative, 0);
		}

		private string GetIntFromString(string @string)
		{
			return GetIntFromString(@string, false, 0);
		}

		/// <summary>
		/// Keeps only digits, plus a '-' in the first position when negatives are allowed. Clamping
		/// happens only when max is above 0 or min is below 0. Without clamping, input with no
		/// digits returns an empty string.
		/// </summary>
		private string GetIntFromString(string @string, bool allowNegative, long max, long min)
		{
			string s;
			long l;
			short z;
			string s2;
			bool negativeAlowed;
			// A negative min turns on the minus sign even when allowNegative is false.
			if (min < 0 || allowNegative) negativeAlowed = true;
			else negativeAlowed = false;

			@string = @string.Trim();

			s2 = "";
			z = 0;
			if (0 < @string.Length)
			{
				do
				{
					s = @string.Substring(z, 1);
					// The '-' is kept only at index 0 of the trimmed text, so a minus sign later
					// in the text is dropped and the number becomes positive.
					if (s == "0" || s == "1" || s == "2" || s == "3" || s == "4" || s == "5" || s == "6" || s == "7" || s == "8" || s == "9" || (s == "-" && negativeAlowed == true && z == 0)) s2 = s2 + s;
					z = (short)(z + 1);
				} while (z < @string.Length);
			}

			if (max > 0 || min < 0)
			{
				l = 0;
				try
				{
					// Text that fails to parse becomes 0 before clamping: an empty filter result,
					// a lone "-", or digits beyond the long range. With max 100 and min 0, "abc"
					// returns "0".
					l = System.Convert.ToInt64(s2);
				}
				catch { }
				// Example: "-250 kr" with max 100 and min -100 filters to "-250" and is clamped to
				// "-100".
				if (l > max) l = max;
				else if (l < min) l = min;
				s2 = l.ToString();
			}

			return s2;
		}

		private string GetIntFromString(string @string, bool allowNegative, long max)
		{
			bool b = true;
			// Allowing negatives makes the range symmetric, from -max to max. With max 0 the range
			// collapses to 0..0, and no clamping takes place.
			if (allowNegative == b) return GetIntFromString(@string, true, max, -max);
			return GetIntFromString(@string, allowNegative, max, 0);
		}

		private string GetDoubleFromString(string @string, bool allowNegative)
		{
			return GetDoubleFromString(@string, allowNegative, 0);
		}

		private string GetDoubleFromString(string @string)
		{
			return GetDoubleFromString(@string, false);
		}

		/// <summary>
		/// Keeps digits, a leading '-' when allowed, and only the first ',' or '.'. When max is not
		/// 0, the separator is also converted to the current culture's one and the value is
		/// clamped. When max is 0, the filtered text is returned as it is, with the separator it
		/// was typed with.
		/// </summary>
		private string GetDoubleFromString(string @string, bool allowNegative, double max)
		{
			bool mustBeTrue = true;
			@string = @string.Trim();

			string s2 = "";
			double d;
			short z;
			double lowerLimit;
			string decimalSeparatorCharacter;
			bool decimalNotAlreadyAdded = false;
			z = 0;
			if (0 < @string.Length)
			{
				do
				{
					string character = @string.Substring(z, 1);
					if (character == "0" || character == "1" || character == "2" || character == "3" || character == "4" || character == "5" || character == "6" || character == "7" || character == "8" || character == "9")
					{
						s2 = s2 + character;
					}
					else
          {
						if ((character == "-" && allowNegative == mustBeTrue && z == 0))
						{ // The negative sign, '-' is allowed.
							s2 = s2 + character;
						}
						else
            {
							// After one separator has been kept, every later ',' or '.' is
							// dropped. For example, "1.234,5" filters to "1.2345".
							if ((character == "," || character == ".") && decimalNotAlreadyAdded == false)
							{ // The decimal separators, ',' and '.' are allowed. Keep track of the given character.
								s2 = s2 + character;
								decimalNotAlreadyAdded = true;
							}
						}
					}

					z = (short)(z + 1);
				} while (z < @string.Length);
			}

			if (max != 0)
			{
				// Formatting 1.2 shows which decimal separator the current culture uses. This lets
				// text typed with either ',' or '.' parse under that culture.
				decimalSeparatorCharacter = 1.2.ToString();
				if (decimalSeparatorCharacter.Contains(",") == true) s2 = s2.Replace(".", ",");
				else if (decimalSeparatorCharacter.Contains(".") == true) s2 = s2.Replace(",", ".");

				d = 0;
				try
				{
					// Text that does not parse, such as an empty string or a lone "-", becomes 0
					// before clamping.
					d = System.Convert.ToDouble(s2);
				}
				catch { }
				if (d > max) d = max;
				// With negatives allowed the range is -max..max. Otherwise negative results are
				// raised to 0; they can still come from a culture-parsed value even though '-' was
				// filtered.
				if (allowNegative == mustBeTrue)
				{
					lowerLimit = -max;
					if (d < lowerLimit) d = lowerLimit;
				}
				else if (allowNegative == false && d < 0) d = 0;
				s2 = d.ToString();
			}

			return s2;
		}

		/// <summary>
		/// Returns true when the text is a whole number. Short text must parse to a value above 0.
		/// Longer text is checked in 10-character chunks.
		/// </summary>
		private bool CheckIntString(string @string)
		{
			bool b2 = false;
			short z;
			short number;

			if ((@string.Length) < 12)
			{ // 11 "decimals" are enough to catch a 32-bit integer.
				try
				{
					// Zero, negative numbers, blanks and non-numeric text all return false on this
					// path.
					if (System.Convert.ToInt64(@string) > 0)
					{
						b2 = true;
					}
					else
					{
						b2 = false;
					}
				}
				catch (Exception)
				{
					return false;
				}
			}
			else
			{ // Create an array with 10-character strings and try to convert each and every such to .NET Int64-values. If we end up with an exception, then the parsed string contains a too big number.
				// The text is padded with zeros so the last chunk always has 10 characters.
				// Example: 12 digits give 2 chunks, the first 10 digits and then the last 2
				// followed by 8 zeros, and each must parse as Int64. On this path, the sign and
				// size of the whole value are not checked.
				number = (short)((@string.Length / 10) + 1);
				@string = @string + "000000000000000000000";
				string subString;
				z = 0;
				while (z < number)
				{
					subString = (@string.Substring(z * 10, 10));
					try
					{
						System.Convert.ToInt64(subString);
					}
					catch (Exception)
					{
						return false; // Exception, so break out of the loop and return false.
					}
					z = (short)(z + 1);
				}
				return true; // All exeptions checked for and no problems found.
			}

			return b2;
		}

		/// <summary>
		/// Removes every selected item and then selects the item that took the place of the first
		/// removed one, so the keyboard position stays near where the user was.
		/// </summary>
		private void RemoveSelectedItems(ListView listView)
		{
			bool b = true;
			int i;
			int smallestPosInt = (listView.Items.Count - 1);
			// The loop runs from the end so that RemoveAt does not shift the indexes still to be
			// visited.
			i = (listView.Items.Count - 1);
			if (i > -1)
			{
				do
				{
					if (listView.Items[i].Selected == b)
					{
						smallestPosInt = (i < smallestPosInt) ? i : smallestPosInt;
						listView.Items.RemoveAt(i);
					}
					i = i - 1;
				} while (i > -1);
			}

			// Example: 5 items with items 1 and 3 selected leave 3 items, smallestPosInt is 1, and
			// the former item 2 becomes selected. With nothing selected, the last item gets
			// selected.
			if (listView.Items.Count >= 1)
			{
				if ((listView.Items.Count - 1) < smallestPosInt)
				{
					listView.Items[listView.Items.Count - 1].Selected = true;
				}
				else
				{
					listView.Items[smallestPosInt].Selected = true;
				}
				// Gives the list focus so the new selection shows as active.
				listView.Select();
			}
		}


		/// <summary>
		/// Builds a text of the form "platform major.minor.revision.build", with revision placed
		/// before build, and adds a Windows name for recognised version pairs. Any platform other
		/// than the three Win32 values is labelled "WinCE".
		/// </summary>
		private string GetInformationOsVersion()
		{
			string osVersion;
			short minor;
			System.OperatingSystem osInfo;
			System.PlatformID pid;
			int revision;
			short build;
			short majorVersion;
			string[] strings;

			osInfo = System.Environment.OSVersion;
			pid = osInfo.Platform;
			switch (pid)
			{
				case System.PlatformID.Win32NT:
					osVersion = "Win32NT";
					break;
				case System.PlatformID.Win32S:
					osVersion = "Win32S";
					break;
				case System.PlatformID.Win32Windows:
					osVersion = "Win32Windows";
					break;
				default:
					osVersion = "WinCE";
					break;
			}

			System.Version version = osInfo.Version;
			if(version != null)
			{
				// Build and the other parts are cast to short, so values above 32767 would wrap.
				build = (short)version.Build;
				majorVersion = (short)version.Major;
				minor = (short)version.Minor;
				revision = version.Revision;

				strings = new string[9];
				strings[0] = osVersion;
				strings[1] = " ";
				strings[2] = majorVersion.ToString();
				strings[3] = ".";
				strings[4] = minor.ToString();
				strings[5] = ".";
				strings[6] = revision.ToString();
				strings[7] = ".";
				strings[8] = build.ToString();
				osVersion = string.Concat(strings);

				if (majorVersion == 4)
				{
					if (minor == 1)
					{
						osVersion = string.Concat(osVersion, " (WinNT)");
					}
					else if (minor == 10)
					{
						osVersion = string.Concat(osVersion, " (Windows 98)");
					}
					else if (minor == 90)
					{
						osVersion = string.Concat(osVersion, " (Windows Me)");
					}
				}
				else if (majorVersion == 5)
				{
					if (minor == 0)
					{
						osVersion = string.Concat(osVersion, " (Windows 2000)");
					}
					else if (minor == 1)
					{
						// Some names need an exact build number. For example, 5.1 is only named XP
						// when the build is 2600, and other builds get no name.
						if (build == 2600)
						{
							osVersion = string.Concat(osVersion, " (Windows XP)");
						}
					}
					else if (minor == 2)
					{
						if (build == 3790)
						{
							osVersion = string.Concat(osVersion, " (Windows XP 64-bit)");
						}
					}
				}
				else if (majorVersion == 6)
				{
					if (minor == 0)
					{
						if (build == 6000)
						{
							osVersion = string.Concat(osVersion, " (Vista / Win2008Server)");
						}
					}
					else if (minor == 1)
					{
						// Example: version 6.1 with build 7601 appends the Windows 7 name, because
						// any build from 7600 upward qualifies.
						if (build >= 7600)
						{
							osVersion = string.Concat(osVersion, " (Windows 7 / Win2008Server R2)");
						}
					}
					else if (minor == 2)
					{
						osVersion = string.Concat(osVersion, " (Windows 8 / Win2012Server)");
					}
					else if (minor == 3)
					{
						osVersion = string.Concat(osVersion, " (Windows 8.1 / Win2012Server R2)");
					}
				}
				else if (majorVersion == 10)
				{
					osVersion = string.Concat(osVersion, " (Windows 10)");
				}
			}

			return osVersion;
		}

		/// <summary>
		/// Returns the first IPv4-shaped address of this host, or an empty string. A host-name
		/// failure is logged and gives an empty string, while errors from GetHostEntry are not
		/// caught here.
		/// </summary>
		private string GetInformationIpAddress()
		{
			short z;
			string strHostName = "";
			try
			{ // The exception should never be reached, but is added to prevent crashes.
				strHostName = System.Net.Dns.GetHostName();
			}
			catch (Exception exception) 
			{
				DateTime now = DateTime.Now;
				SaveErrorLogEntry(now, "Exception on System::Net::Dns::GetHostName()", exception.Message);

				return "";
			}

			System.Net.IPHostEntry ipHostEntry = System.Net.Dns.GetHostEntry(strHostName);
			for (z = 0; z < ipHostEntry.AddressList.Length; z++)
			{ // Look through all network cards.
				string ipAddress = ipHostEntry.AddressList[z].ToString();
				// A loopback address ends the whole search with an empty result, even if a later
				// entry would have qualified.
				if (ipAddress == "127.0.0.1") return ""; // Not accepted.
				string ipAddressWords = ipAddress.Replace(".", " ");
				// Replacing dots with spaces lets CountWords and GetWords split the address. IPv6
				// addresses have no dots, so they never reach four words and are skipped.
				if (CountWords(ipAddressWords) == 4)
				{
					string[] numbers = new string[4];
					numbers = GetWords(ipAddressWords);
					if (numbers[0].Length < 4 && numbers[1].Length < 4 && numbers[2].Length < 4 && numbers[3].Length < 4)
					{
						try
						{ // Values must be within boundaries or else it's not an IP.
							// Each part must be at most 3 characters and parse as Int16. Parts
							// that fail to parse end up in the empty catch, and the loop moves on
							// to the next address.
							if (System.Convert.ToInt16(numbers[0]) < 1000 && System.Convert.ToInt16(numbers[1]) < 1000 && System.Convert.ToInt16(numbers[2]) < 1000 && System.Convert.ToInt16(numbers[3]) < 1000)
							{ // OK! Return the local network IP Address to be saved locally.
								return ipAddress;
							}
						}
						catch (Exception) { }
					}
				}
			}

			return "";
		}


		/// <summary>
		/// Removes characters that would break SQL literals or text with braces. Apostrophes become
		/// an acute accent and braces become parentheses. The result is then cut to maxLength, and
		/// null gives an empty string.
		/// </summary>
		private string ProperSqlString(string text, int maxLength)
		{
			if (text == null) return "";
			text = text.Replace("'", "´"); // Replace the character ', so that databases and .NET doesn't crash.
			text = text.Replace("'", "´"); // Replace the character ', so that databases and .NET doesn't crash.
			text = text.Replace("{", "("); // Replacing brackets.
			text = text.Replace("}", ")"); // Replacing brackets.
			if (text.Length > maxLength) text = text.Substring(0, maxLength);
			return text;
		}

		private string ProperSqlString(string text)
		{
			// The very large limit means text is in practice never shortened.
			return ProperSqlString(text, 999999999);
		}


		/// <summary>
		/// Computes the price for one billing period after the discount percentage. Without a day
		/// count, billIntervall is taken as months of a yearly price (/12). Otherwise
		/// billIntervallDays is taken as days of a 366-day year.
		/// </summary>
		private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
		{
			double sum;
			discount = (100 - discount) / 100;
			if (billIntervallDays < 1)
			{
				// Example: price 1200, amount 2, discount 10, interval 3 months: 2*3*1200*0.9/12 =
				// 540.00.
				sum = amount * billIntervall * price * discount / 12;
			}
			else
			{
				sum = amount * billIntervallDays * price * discount / 366;
			}
			// Convert.ToInt64 rounds to the nearest whole number, with exact halves going to the
			// even neighbour, so the result keeps two decimals.
			return ((double)(System.Convert.ToInt64(sum * 100)) / 100); // Round off to 2 decimals.
		}

		private double CalculatePriceInclVat(double price, double vat)
		{
			// Example: 100 at 25 % VAT gives 125. There is no rounding here.
			return ((vat + 100) * price / 100);
		}

		private double CalculatePriceExclVat(double priceIncl, double vat)
		{
			// Reverses CalculatePriceInclVat: 125 at 25 % gives 100/125*125 = 100. There is no
			// rounding.
			return ((100) / (vat + 100) * priceIncl);
		}

		private double CalculateVat(double price, double vat)
		{
			// Example: 80 at 25 % gives 20.00. The result is rounded to two decimals in the same
			// way as the agreement price.
			return ((double)(System.Convert.ToInt64(price * vat / 100 * 100)) / 100); // Round off to 2 decimals.
		}

		private double CalculateServicePrice(double price, double amount, double discount)
		{
			// Example: price 10, amount 3, discount 10 % gives 27.00, rounded to two decimals.
			return ((double)(System.Convert.ToInt64(price * amount * ((100 - discount) / 100) * 100)) / 100); // Round off to 2 decimals.
		}


		/// <summary>
		/// Returns a new array that is longer by increase, with the old values copied in order and
		/// the new slots set to an empty string. The old array is left unchanged, and a null array
		/// throws when its Length is read.
		/// </summary>
		private string[] IncreaseStringArray(string[] oldArray, int increase)
		{
			int i;
			string[] newArray;
			int oldSize = oldArray.Length;
			newArray = new string[oldSize + increase];
			i = 0;
			if (0 < oldSize)
			{
				do
				{
					newArray[i] = oldArray[i];
					i = i + 1;
				} while (i < oldArray.Length);
			}
			i = oldArray.Length;
			if (i < newArray.Length)
			{
				do
				{
					newArray[i] = "";
					i = i + 1;
				} while (i < newArray.Length);
			}

			return newArray;
		}

		/// <summary>
		/// Same copy-and-extend pattern as for strings; the new slots are 0.
		/// </summary>
		private int[] IncreaseInt32Array(int[] oldArray, int increase)
		{
			int i;
			int[] newArray;
			int oldSize = oldArray.Length;
			newArray = new int[oldSize + increase];
			i = 0;
			if (0 < oldSize)
			{
				do
				{
					newArray[i] = oldArray[i];
					i = i + 1;
				} while (i < oldArray.Length);
			}
			i = oldArray.Length;
			if (i < newArray.Length)
			{
				do
				{
					newArray[i] = 0;
					i = i + 1;
				} while (i < newArray.Length);
			}

			return newArray;
		}

		/// <summary>
		/// Same pattern for short values; the new slots are 0.
		/// </summary>
		private short[] IncreaseInt16Array(short[] oldArray, int increase)
		{
			int i;
			short[] newArray;
			int oldSize = oldArray.Length;
			newArray = new short[oldSize + increase];
			i = 0;
			if (0 < oldSize)
			{
				do
				{
					newArray[i] = oldArray[i];
					i = i + 1;
				} while (i < oldArray.Length);
			}
			i = oldArray.Length;
			if (i < newArray.Length)
			{
				do
				{
					newArray[i] = 0;
					i = i + 1;
				} while (i < newArray.Length);
			}

			return newArray;
		}

		/// <summary>
		/// Same pattern for long values; the new slots are 0.
		/// </summary>
		private long[] IncreaseInt64Array(long[] oldArray, int increase)
		{
			int i;
			long[] newArray;
			int oldSize = oldArray.Length;
			newArray = new long[oldSize + increase];
			i = 0;
			if (0 < oldSize)
			{
				do
				{
					newArray[i] = oldArray[i];
					i = i + 1;
				} while (i < oldArray.Length);
			}
			i = oldArray.Length;
			if (i < newArray.Length)
			{
				do
				{
					newArray[i] = 0;
					i = i + 1;
				} while (i < newArray.Length);
			}

			return newArray;
		}

		/// <summary>
		/// Same pattern for booleans; the new slots are false.
		/// </summary>
		private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
		{
			int i;
			bool[] newArray;
			int oldSize = oldArray.Length;
			newArray = new bool[oldSize + increase];
			i = 0;
			if (0 < oldSize)
			{
				do
				{
					newArray[i] = oldArray[i];
					i = i + 1;
				} while (i < oldArray.Length);
			}
			i = oldArray.Length;
			if (i < newArray.Length)
			{
				do
				{
					newArray[i] = false;
					i = i + 1;
				} while (i < newArray.Length);
			}

			return newArray;
		}

		/// <summary>
		/// Same pattern for dates, except that each new slot holds the current time.
		/// </summary>
		private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
		{
			int i;
			DateTime[] newArray;
			DateTime now;
			int oldSize = oldArray.Length;
			newArray = new DateTime[oldSize + increase];
			i = 0;
			if (0 < oldSize)
			{
				do
				{
					newArray[i] = oldArray[i];
					i = i + 1;
				} while (i < oldArray.Length);
			}
			i = oldArray.Length;
			if (i < newArray.Length)
			{
				do
				{
					// The clock is read again for every slot, so the new entries can differ by a
					// few ticks.
					now = DateTime.Now;
					newArray[i] = now;
					i = i + 1;
				} while (i < newArray.Length);
			}

			return newArray;
		}

		/// <summary>
		/// Same pattern for doubles; the new slots are 0.
		/// </summary>
		private double[] IncreaseDoubleArray(double[] oldArray, int increase)
		{
			int i;
			double[] newArray;
			int oldSize = oldArray.Length;
			newArray = new double[oldSize + increase];
			i = 0;
			if (0 < oldSize)
			{
				do
				{
					newArray[i] = oldArray[i];
					i = i + 1;
				} while (i < oldArray.Length);
			}
			i = oldArray.Length;
			if (i < newArray.Length)
			{
				do
				{
					newArray[i] = 0;
					i = i + 1;
				} while (i < newArray.Length);
			}

			return newArray;
		}


		/// <summary>
		/// Finds when an agreement of length-month periods really ends. An agreement that is not
		/// cancelled gets an end 100 periods out as an open-ended date. A cancelled one runs until
		/// the first period end that is not before the notice expiry.
		/// </summary>
		private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
		{
			if (!canceled)
			{ // The agreement is not cancelled, so set the last possible date.
				return agreementStart.AddMonths(length * 100);
			}

			short z;
			DateTime orderCustomerAgreementEndDate = agreementStart.AddMonths(length);
			// The notice expiry is the cancellation date plus cancelTime months.
			DateTime cancelDateTime = cancelDate.AddMonths(cancelTime);

			// Example: start on the 1st of January, 12-month periods, cancelled on the 1st of
			// December with 3 months' notice. The expiry in March is after the first period end,
			// so the end moves to 24 months after the start. The loop stops after 999 steps, so a
			// length of 0 returns the start date.
			for (z = 0; z < 999; z++)
			{ // Upp to 999 loops allowed. Add until the date is later than the cancellation date.
				if (cancelDateTime > orderCustomerAgreementEndDate)
				{
					// Each step is computed from agreementStart and not from the previous end.
					// This avoids end-of-month drift, for example 31st becoming 28th and then
					// staying there.
					orderCustomerAgreementEndDate = agreementStart.AddMonths(length * (z + 2));
				}
				else
				{
					break;
				}
			}

			return orderCustomerAgreementEndDate;
		}


		/// <summary>
		/// Shows a localized notice that the user lacks permission. Any language code other than
		/// the four listed falls back to the final text.
		/// </summary>
		private void NoUserAccessMessage()
		{
			string text = "";
			if (selectedLanguage == "en") text = "The user has no permission.";
			else if (selectedLanguage == "no") text = "Brukeren mangler tillatelse.";
			else if (selectedLanguage == "de") text = "Brugeren mangler tilladelse.";
			else if (selectedLanguage == "fi") text = "Käyttäjälle puuttuu lupa.";
			else text = "Användaren saknar behörighet.";
			MessageBox.Show(text, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}


		/// <summary>
		/// Shortens an address-like text into its readable words. Text without a dot is returned
		/// unchanged. Otherwise the dots split it into words, everything from '@' onward is
		/// dropped, and only words longer than four characters without ':', '/' or ',' are kept,
		/// joined by spaces.
		/// </summary>
		private string GetStringFromInternetAddress(string address)
		{
			short z;
			string result;
			string[] words;
			string returnAddress = address;
			if (!address.Contains(".")) return address;
			address = address.Replace(".", " ");
			for (z = 0; z < address.Length; z++)
			{ // Cut off everything from the '@' character.
				if (address.Substring(z, 1) == "@")
				{
					address = address.Substring(0, z);
					break;
				}
			}
			// When nothing comes before the '@', or the word filter keeps nothing, the original
			// text is returned, so the result is never empty for non-empty input.
			if (address.Trim() == "") return returnAddress;
			words = GetWords(address, " ");
			result = "";
			for (z = 0; z < words.Length; z++)
			{ // Keep the words longer than four characters without ':', '/' or ','.
				if (words[z].Length > 4 && !words[z].Contains(":") && !words[z].Contains("/") && !words[z].Contains(","))
				{
					if (result != "") result = result + " ";
					result = result + words[z];
				}
			}
			if (result == "") return returnAddress; // If blank, the original address is returned.
			return result;
		}


		/// <summary>
		/// Appends one entry to ErrorLog.bin in binDirectory. Each entry is three length-prefixed
		/// strings written with BinaryWriter: the date in the current culture's format, the
		/// internal text and the exception text. Readers must read them back in the same order.
		/// </summary>
		private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
		{
			System.IO.FileStream fileStream = null;
			System.IO.BinaryWriter binaryWriter;

			int z = 0;
			// Up to maxSaveAttempts tries are made, with a pause of timeBetweenSaveLoad between
			// them, so a file briefly locked by another writer can still be written. A
			// maxSaveAttempts of 0 or less returns false without trying.
			while (z < this.maxSaveAttempts)
			{
				try
				{
					fileStream = new System.IO.FileStream(binDirectory + "ErrorLog.bin", System.IO.FileMode.Append); // Append.
					binaryWriter = new System.IO.BinaryWriter(fileStream);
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
						// The stream is null when opening it failed, and the surrounding try
						// absorbs the resulting exception.
						fileStream.Close();
					}
					catch (Exception) { }
					System.Threading.Thread.Sleep(timeBetweenSaveLoad);
				}
				z = z + 1;
			}

			try
			{
				fileStream.Close();
			}
			catch (Exception) { }
			return false;
		}


		/// <summary>
		/// Shows the wait cursor over the form; ProcessStop restores it, so the two calls must be
		/// paired around long work.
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
		/// Returns the round-off amount: the incl. price as formatted by ConvertToPrice, minus the
		/// formatted VAT and excl. price. Only the incl. price is formatted with the third argument
		/// set to true.
		/// </summary>
		private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
		{
			bool decimalAllowed = true;
			string decimalSeparator = "";
			string decimalSeparatorCharacter = 1.2.ToString();
			double roundOffValue;
			// The culture's separator is detected from 1.2, and both ',' and '.' in the formatted
			// text are replaced by it before parsing.
			if (decimalSeparatorCharacter.Contains(",") == decimalAllowed) decimalSeparator = ",";
			if (decimalSeparatorCharacter.Contains(".") == decimalAllowed) decimalSeparator = ".";
			dblVat = System.Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", decimalSeparator).Replace(".", decimalSeparator));
			dblPriceExcl = System.Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", decimalSeparator).Replace(".", decimalSeparator));
			roundOffValue = System.Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", decimalSeparator).Replace(".", decimalSeparator)) - dblVat - dblPriceExcl;

			if (roundOffValue > 0)
			{ // Round off value is over 0, so add a bit value to ensure the prices are potentially correct.
				// The get an exact value with all decimals is not possible to do in any database field, except with
				// decimals, so a small approximation is good, but then the round off value must also be adjusted.
				roundOffValue = roundOffValue + 0.00001;
			}
			else if (roundOffValue < 0)
			{ // Round off value is less than 0, so remove a bit value to ensure the prices are potentially correct.
				// The get an exact value with all decimals is not possible to do in any database field, except with
				// decimals, so a small approximation is good, but then the round off value must also be adjusted.
				roundOffValue = roundOffValue - 0.00001;
			}

			return roundOffValue;
		}


		/// <summary>
		/// Returns false at the first byte that is not in the allowed list. The value 64 is only
		/// accepted when email is true. An empty string returns true.
		/// </summary>
		private bool CheckValidInternetCharacters(string @string, bool email)
		{
			bool b = true;
			byte b2;
			int i;
			int i2;
			byte[] bs = System.Text.Encoding.ASCII.GetBytes(@string);
			i = 0;
			i2 = bs.Length;
			if (0 < i2)
			{
				while (true)
				{
					b2 = bs[i];
					if (b2 == 46 ||
						(b2 > 64 && b2 < 91) ||
						(b2 > 96 && b2 < 123) ||
						(b2 > 47 && b2 < 58) ||
						b2 == 33 ||
						(b2 > 34 && b2 < 40) ||
						b2 == 42 || b2 == 43 || b2 == 45 || b2 == 47 || b2 == 61 || b2 == 63 || b2 == 140 || b2 == 142 || b2 == 156 || b2 == 158 || b2 == 159 ||
						b2 >= 192 ||
						(b2 == 64 && email == b) || (b2 > 93 && b2 < 97) || (b2 > 122 && b2 < 127))
					{
						;
					}
					else
					{
						return false;
					}
					i = i + 1;
					if (i >= i2)
					{
						break;
					}
				}
			}

			return true;
		}

		private bool CheckValidInternetCharacters(string @string)
		{
			// The short form treats the text as an e-mail address, so the value 64 is allowed.
			return CheckValidInternetCharacters(@string, true);
		}


		/// <summary>
		/// Sets the step size to match the current value's magnitude, so larger numbers change in
		/// bigger steps. Example: 150 steps by 10 and 5000 by 1000. At 200000 or more the increment
		/// is left as it was.
		/// </summary>
		private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
		{
			int limit1Value = 20;
			int limit1Increment = 1;
			int limit2Value = 200;
			int limit2Increment = 10;
			int limit3Value = 2000;
			int limit3Increment = 100;
			int limit4Value = 20000;
			int limit4Increment = 1000;
			int limit5Value = 200000;
			int limit5Increment = 10000;

			if (numericUpDown.Value < limit1Value)
			{
				numericUpDown.Increment = limit1Increment;
			}
			else if (numericUpDown.Value < limit2Value)
			{
				numericUpDown.Increment = limit2Increment;
			}
			else if (numericUpDown.Value < limit3Value)
			{
				numericUpDown.Increment = limit3Increment;
			}
			else if (numericUpDown.Value < limit4Value)
			{
				numericUpDown.Increment = limit4Increment;
			}
			else if (numericUpDown.Value < limit5Value)
			{
				numericUpDown.Increment = limit5Increment;
			}
		}


		/// <summary>
		/// Marks a label as changed by giving it the shared changed-text colour.
		/// </summary>
		private void ValidateLabelChange(System.Windows.Forms.Label label)
		{
			label.ForeColor = colorChangedText;
		}

		/// <summary>
		/// Marks a date picker as changed. Only the calendar colours are set, not the colours of
		/// the text box.
		/// </summary>
		private void ValidateDateTimePickerChange(System.Windows.Forms.DateTimePicker dateTimePicker)
		{
			dateTimePicker.CalendarTitleForeColor = colorChangedText;
			dateTimePicker.CalendarForeColor = colorChangedText;
		}


		/// <summary>
		/// Trims the text and strips leading zeros: "0070" becomes "70" and "000" becomes an empty
		/// string. Inner and trailing zeros stay.
		/// </summary>
		private string RemoveInitialZeros(string @string)
		{ // Removing initial zeros.
			short z;
			@string = @string.Trim();
			int startingLength = @string.Length;
			z = 0;
			if (0 < startingLength)
			{
				while (@string.Length > 0 && @string.Substring(0, 1) == "0")
				{
					@string = @string.Substring(1, @string.Length - 1);
					z = (short)(z + 1);
					// The counter limits the loop to the starting length, which is also the most
					// zeros that can be removed.
					if (z >= startingLength) break;
				}
			}
			return @string;
		}
	}
}
