/*
 * Helper routines for the Password form: fitting a form onto the desktop and scaling its minimum
 * size, pulling integers and decimals out of free text, computing a mod-11 check digit, doing
 * price and VAT arithmetic rounded to two decimals, growing arrays, showing localized messages and
 * appending error-log entries. Most overload groups fill in defaults and delegate to the fullest
 * version. The routines read form state such as selectedLanguage, autoScaleRatioX/Y, binDirectory,
 * maxSaveAttempts, timeBetweenSaveLoad and colorChangedText. GetInformationIpAddress reports
 * host-name failures through SaveErrorLogEntry.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.DirectoryServices;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Management;
using System.Net;
using System.Net.Mail;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Management.Instrumentation;
using System.Security.Cryptography.X509Certificates;

namespace Ekonomi
{
	public partial class Password : Form
	{
		/// <summary>
		/// Fits the form onto the desktop in a fixed order: first position, then size, then
		/// minimum-size scaling. A Yes/No prompt is shown only when the top-left corner is off the
		/// desktop. Answering No returns at once, so no clamping or scaling runs. Answering Yes
		/// moves the form to (3,3) before the edge checks.
		/// </summary>
		private void CheckFormValues(Form form, double ratioX, double ratioY)
		{
			bool active_us_1 = true;
			// Width is summed over the working areas of all screens, so screens are treated as
			// side by side. Height comes only from the primary screen and stays 700 if no screen
			// reports Primary.
			int totalScreenWidth = 0;
			int totalScreenHeight = 700;
			int j = 0;
			Screen[] screens = Screen.AllScreens;
			while (true)
			{
				if (j >= screens.Length)
				{
					break;
				}
				Screen screen = screens[j];
				if (screen.Primary == active_us_1)
				{
					totalScreenHeight = screen.WorkingArea.Height;
				}
				totalScreenWidth = screen.WorkingArea.Width + totalScreenWidth;
				j = j + 1;
			}
			// The 3-pixel margin means a form whose corner is within 3 pixels of the right or
			// bottom edge also counts as outside.
			if (totalScreenWidth < form.Location.X + 3 || totalScreenHeight < form.Location.Y + 3)
			{
				string stringMessage;
				if (selectedLanguage == "en")
				{
					stringMessage = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
				}
				else if (selectedLanguage == "no")
				{
					stringMessage = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
				}
				else if (selectedLanguage == "de")
				{
					stringMessage = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
				}
				else if (selectedLanguage == "fi")
				{
					stringMessage = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
				}
				else
				{
					stringMessage = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
				}
				if (MessageBox.Show(this, stringMessage, GetMessageTitle(stringMessage), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				{
					return;
				}
				form.Location = new Point(3, 3);
			}
			// Pulls the form left so its right edge fits, but never further left than x = 3. A
			// form wider than the desktop therefore still overhangs here and is shrunk further
			// down.
			if (form.Location.X + form.Width > totalScreenWidth)
			{
				int leftX = totalScreenWidth - form.Width;
				if (leftX < 3)
				{
					leftX = 3;
				}
				form.Location = new Point(leftX, form.Location.Y);
			}
			if (form.Location.Y + form.Height > totalScreenHeight)
			{
				int topY = totalScreenHeight - form.Height;
				if (topY < 3)
				{
					topY = 3;
				}
				form.Location = new Point(form.Location.X, topY);
			}
			// Compares against the virtual screen origin, which can be negative when a monitor
			// sits left of or above the primary one.
			if (form.Location.X < SystemInformation.VirtualScreen.Left)
			{
				form.Location = new Point(3, form.Location.Y);
			}
			if (form.Location.Y < SystemInformation.VirtualScreen.Top)
			{
				form.Location = new Point(form.Location.X, 3);
			}
			// Shrinking leaves a 3-pixel margin on each side, but never goes below MinimumSize. A
			// MinimumSize larger than the desktop wins over the desktop size.
			if (form.Width > totalScreenWidth)
			{
				int newWidth = totalScreenWidth - 6;
				if (newWidth < form.MinimumSize.Width)
				{
					newWidth = form.MinimumSize.Width;
				}
				form.Size = new Size(new Point(newWidth, form.Height));
			}
			if (form.Height > totalScreenHeight)
			{
				int newheight = totalScreenHeight - 6;
				if (newheight < form.MinimumSize.Height)
				{
					newheight = form.MinimumSize.Height;
				}
				form.Size = new Size(new Point(form.Width, newheight));
			}
			// Scales only the part of the auto-scale ratio above 1 by ratioX/ratioY. Example:
			// autoScaleRatioX 1.5 with ratioX 0.25 gives cr = 1.125, so a minimum width of 400
			// becomes 450. An axis whose minimum equals its maximum is fixed and left unscaled.
			if (autoScaleRatioX > 1.0 || autoScaleRatioY > 1.0)
			{
				if (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height)
				{
					double cr = (autoScaleRatioX - 1) * ratioX + 1;
					double ct = (autoScaleRatioY - 1) * ratioY + 1;
					int x = form.MinimumSize.Width;
					int t = form.MinimumSize.Height;
					if (form.MinimumSize.Width != form.MaximumSize.Width)
					{
						x = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * cr);
						if (x > form.MaximumSize.Width)
						{
							// A MaximumSize dimension of 0 means no maximum in WinForms, so the
							// cap applies only when it is positive.
							if (form.MaximumSize.Width > 0)
							{
								x = form.MaximumSize.Width;
							}
						}
					}
					if (form.MinimumSize.Height != form.MaximumSize.Height)
					{
						t = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * ct);
						if (t > form.MaximumSize.Height)
						{
							if (form.MaximumSize.Height > 0)
							{
								t = form.MaximumSize.Height;
							}
						}
					}
					form.MinimumSize = new Size(x, t);
				}
			}
		}

		private void CheckFormValues(Form form)
		{
			// Default weighting: a quarter of the extra horizontal scale and half of the extra
			// vertical scale go into MinimumSize.
			CheckFormValues(form, 0.25, 0.5);
		}

		/// <summary>
		/// Both inputs are reduced to digits first. An empty number returns "". A multiplier string
		/// with no digits falls back to cycling weights 2 to 7. Given multipliers are doubled until
		/// they cover the number. The first multiplier digit pairs with the rightmost number digit.
		/// </summary>
		string GetMod11(string number, string multipliers, string charX)
		{
			multipliers = OnlyKeepNumbersInString(multipliers);
			number = OnlyKeepNumbersInString(number);
			if (string.IsNullOrEmpty(number) == true)
			{
				return "";
			}
			if (multipliers.Length > 0)
			{
				for (int i = 0; multipliers.Length < number.Length; i++)
				{
					multipliers = multipliers + multipliers;
				}
			}
			int[] arr = new int[number.Length];
			for (int i = 0; i < arr.Length; i++)
			{
				arr[i] = 0;
			}
			for (short i = 0; i < number.Length; i = (short)(i + 1))
			{
				// arr is filled right to left, so arr[0] is the last digit of the number. This is
				// what makes the weights start at the right-hand end.
				arr[i] = Convert.ToInt32(number.Substring(number.Length - i - 1, 1));
			}
			short multiplier = 2;
			int sum = 0;
			if (multipliers == "")
			{
				for (short i = 0; i < arr.Length; i = (short)(i + 1))
				{
					sum = arr[i] * multiplier + sum;
					multiplier = (short)(multiplier + 1);
					if (multiplier > 7)
					{
						multiplier = 2;
					}
				}
			}
			else
			{
				for (short i = 0; i < arr.Length; i = (short)(i + 1))
				{
					sum = Convert.ToInt32(multipliers.Substring(i, 1)) * arr[i] + sum;
				}
			}
			// The remainder of sum / 11 is taken as a fraction of 11. Example: "123" gives sum 3*2
			// + 2*3 + 1*4 = 16. The fraction is 16/11 - 1 ≈ 0.4545, and 11 - 0.4545*11 = 6, so the
			// result is "6".
			double rest = Convert.ToDouble(sum) / 11 - Convert.ToDouble(sum / 11);
			if (rest < 0.001 && rest > -0.001)
			{
				return "0";
			}
			rest = 11 - rest * 11;
			// A remainder of 1 would give 10, which is not a single digit, so charX is returned
			// instead. A remainder of 0 was already handled as "0".
			if (Convert.ToInt16(rest) == 10)
			{
				return charX;
			}
			return Convert.ToInt16(rest).ToString();
		}

		string GetMod11(string number, string multipliers)
		{
			return GetMod11(number, multipliers, "X");
		}

		string GetMod11(string number)
		{
			return GetMod11(number, "", "X");
		}

		string GetIntFromString(string @string, bool allowNegative)
		{
			// Calls the three-argument overload with max 0. That gives max 0 and min 0 (or -0), so
			// no clamping happens and the filtered digit string is returned unparsed.
			return GetIntFromString(@string, allowNegative, 0);
		}

		string GetIntFromString(string @string)
		{
			return GetIntFromString(@string, false, 0);
		}

		/// <summary>
		/// Keeps only digits, and a leading '-' only when allowNegative is set or min &lt; 0. The
		/// minus must be the first character after trimming: "ab-12" gives "12".
		/// </summary>
		string GetIntFromString(string @string, bool allowNegative, long max, long min)
		{
			bool active_us_1 = true;
			var allowedNegative = false;
			if (min < 0 || allowNegative)
			{
				allowedNegative = true;
			}
			@string = @string.Trim();
			string chr;
			string retString = "";
			short i = 0;
			while (i < @string.Length)
			{
				chr = @string.Substring(i, 1);
				if (chr == "1" || chr == "2" || chr == "3" || chr == "4" || chr == "5" || chr == "6" || chr == "7" || chr == "8" || chr == "9" || chr == "0" || (chr == "-" && allowedNegative == active_us_1 && i == 0))
				{
					retString = retString + chr;
				}
				i = (short)(i + 1);
			}
			// Clamping runs only when a range is given. Example: "5000" with max 999 and min 0
			// gives "999". Text that does not parse, such as "" or a lone "-", becomes 0 and is
			// then clamped.
			if (max > 0 || min < 0)
			{
				long i1 = 0;
				try
				{
					i1 = Convert.ToInt64(retString);
				}
				catch (Exception ex)
				{
				}
				if (i1 > max)
				{
					i1 = max;
				}
				else if (i1 < min)
				{
					i1 = min;
				}
				retString = i1.ToString();
			}
			return retString;
		}

		/// <summary>
		/// With allowNegative the range is symmetric, from -max to max. Without it, the range is 0
		/// to max.
		/// </summary>
		string GetIntFromString(string @string, bool allowNegative, long max)
		{
			bool active_us_1 = true;
			if (allowNegative == active_us_1)
			{
				return GetIntFromString(@string, active_us_1, max, -max);
			}
			return GetIntFromString(@string, allowNegative, max, 0);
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
		/// Keeps digits, a leading minus (only if allowed) and the first ',' or '.'. Later
		/// separators are dropped: "1.234,5" becomes "1.2345". When max is 0, the filtered text is
		/// returned as is, without separator normalising or range checks.
		/// </summary>
		string GetDoubleFromString(string @string, bool allowNegative, double max)
		{
			bool active_us_1 = true;
			@string = @string.Trim();
			string chr;
			string retString = "";
			double d = 0;
			short i = 0;
			string s;
			bool containedDecimal = false;
			while (i < @string.Length)
			{
				chr = @string.Substring(i, 1);
				if (chr == "1" || chr == "2" || chr == "3" || chr == "4" || chr == "5" || chr == "6" || chr == "7" || chr == "8" || chr == "9" || chr == "0" || (chr == "-" && allowNegative == active_us_1 && i == 0))
				{
					retString = retString + chr;
				}
				else if ((chr == "," || chr == ".") && containedDecimal == false)
				{
					retString = retString + chr;
					containedDecimal = true;
				}
				i = (short)(i + 1);
			}
			if (max != 0)
			{
				s = (12.34).ToString();
				if (s.Contains(","))
				{
					retString = retString.Replace(".", ",");
				}
				else if (s.Contains("."))
				{
					retString = retString.Replace(",", ".");
				}
				d = 0;
				try
				{
					d = Convert.ToDouble(retString);
				}
				catch (Exception ex)
				{
				}
				if (d > max)
				{
					d = max;
				}
				// With allowNegative the value is clamped to -max through max. Without it,
				// negatives become 0.
				if (allowNegative == active_us_1)
				{
					double minimum;
					minimum = -max;
					if (d < minimum)
					{
						d = minimum;
					}
				}
				else if (allowNegative == false && d < 0)
				{
					d = 0;
				}
				retString = d.ToString();
			}
			return retString;
		}

		bool CheckIntString(string @string)
		{
			// Strings of 12 or more characters are checked in 10-character blocks, each parsed as
			// Int64. Zeros are appended so the last block is complete. Example: 15 characters give
			// 2 blocks; the second holds characters 10–14 plus five padding zeros. This path does
			// not require the value to be positive.
			if (@string.Length >= 12)
			{
				short blocks = (short)(@string.Length / 10 + 1);
				@string = @string + "000000000000000000000";
				for (short i = 0; i < blocks; i = (short)(i + 1))
				{
					string test = @string.Substring(i * 10, 10);
					try
					{
						Convert.ToInt64(test);
					}
					catch (Exception ex)
					{
						return false;
					}
				}
				return true;
			}
			bool success;
			try
			{
				// Shorter strings must parse as Int64 and be greater than zero, so "0" and
				// negatives return false.
				success = Convert.ToInt64(@string) > 0;
			}
			catch (Exception ex)
			{
				return false;
			}
			return success;
		}

		void RemoveSelectedItems(ListView listView)
		{
			bool active_us_1 = true;
			int lowestPoint = listView.Items.Count - 1;
			// Walks from the end so that RemoveAt does not shift the indexes of items still to be
			// visited.
			for (int i = listView.Items.Count - 1; i > -1; i = i - 1)
			{
				if (listView.Items[i].Selected == active_us_1)
				{
					if (i < lowestPoint)
					{
						lowestPoint = i;
					}
					listView.Items.RemoveAt(i);
				}
			}
			// Selects the item that moved into the lowest removed position, or the last item if
			// that position is now past the end. With nothing selected, lowestPoint stays at the
			// old last index, so the last item becomes selected.
			if (listView.Items.Count >= 1)
			{
				if (listView.Items.Count - 1 < lowestPoint)
				{
					listView.Items[listView.Items.Count - 1].Selected = active_us_1;
				}
				else
				{
					listView.Items[lowestPoint].Selected = active_us_1;
				}
				listView.Select();
			}
		}

		string GetInformationOsVersion()
		{
			string osVersion;
			var os = Environment.OSVersion;
			var pid = os.Platform;
			// Any platform other than the three Windows values is reported as "WinCE".
			if (pid == PlatformID.Win32NT)
			{
				osVersion = "Win32NT";
			}
			else if (pid == PlatformID.Win32S)
			{
				osVersion = "Win32S";
			}
			else if (pid == PlatformID.Win32Windows)
			{
				osVersion = "Win32Windows";
			}
			else
			{
				osVersion = "WinCE";
			}
			var v = os.Version;
			if (v != null)
			{
				short build = (short)v.Build;
				short major = (short)v.Major;
				short minor = (short)v.Minor;
				int version = v.Revision;
				// The text is built as major.minor.revision.build, in that order, with a friendly
				// name appended for known major/minor pairs. Some pairs also require a specific
				// build number.
				osVersion = osVersion + " " + major + "." + minor + "." + version + "." + build;
				if (major == 4)
				{
					if (minor == 1)
					{
						osVersion = osVersion + " (WinNT)";
					}
					else if (minor == 10)
					{
						osVersion = osVersion + " (Windows 98)";
					}
					else if (minor == 90)
					{
						osVersion = osVersion + " (Windows Me)";
					}
				}
				else if (major == 5)
				{
					if (minor == 0)
					{
						osVersion = osVersion + " (Windows 2000)";
					}
					else if (minor == 1)
					{
						if (build == 2600)
						{
							osVersion = osVersion + " (Windows XP)";
						}
					}
					else if (minor == 2)
					{
						if (build == 3790)
						{
							osVersion = osVersion + " (Windows XP 64-bit)";
						}
					}
				}
				else if (major == 6)
				{
					if (minor == 0)
					{
						if (build == 6000)
						{
							osVersion = osVersion + " (Vista / Win2008Server)";
						}
					}
					else if (minor == 1)
					{
						if (build >= 7600)
						{
							osVersion = osVersion + " (Windows 7 / Win2008Server R2)";
						}
					}
					else if (minor == 2)
					{
						osVersion = osVersion + " (Windows 8 / Win2012Server)";
					}
					else if (minor == 3)
					{
						osVersion = osVersion + " (Windows 8.1 / Win2012Server R2)";
					}
				}
				else if (major == 10)
				{
					osVersion = osVersion + " (Windows 10)";
				}
			}
			return osVersion;
		}

		string GetInformationIpAddress()
		{
			string curretHostName = "";
			try
			{
				curretHostName = Dns.GetHostName();
			}
			catch (Exception ex)
			{
				DateTime dtEvent = DateTime.Now;
				SaveErrorLogEntry(dtEvent, "Exception on System::Net::Dns::GetHostName()", ex.Message);
				return "";
			}
			// Dns.GetHostEntry has no try/catch here, so a lookup failure throws to the caller.
			IPHostEntry iPHostEntry = Dns.GetHostEntry(curretHostName);
			short i = 0;
			while (i < iPHostEntry.AddressList.Length)
			{
				string address1 = iPHostEntry.AddressList[i].ToString();
				if (address1 == "127.0.0.1")
				{
					return "";
				}
				string address2 = address1.Replace(".", " ");
				if (CountWords(address2) == 4)
				{
					string[] addressCut = new string[4];
					addressCut = GetWords(address2);
					if (addressCut[0].Length < 4)
					{
						if (addressCut[1].Length < 4)
						{
							if (addressCut[2].Length < 4)
							{
								if (addressCut[3].Length < 4)
								{
									try
									{
										if (Convert.ToInt16(addressCut[0]) < 1000)
										{
											if (Convert.ToInt16(addressCut[1]) < 1000)
											{
												if (Convert.ToInt16(addressCut[2]) < 1000)
												{
													if (Convert.ToInt16(addressCut[3]) < 1000)
													{
														return address1;
													}
												}
											}
										}
									}
									catch (Exception ex)
									{
									}
								}
							}
						}
					}
				}
				i = (short)(i + 1);
			}
			return "";
		}

		/// <summary>
		/// Null gives "". Apostrophe and brace characters are replaced with substitutes, then the
		/// text is cut to maxLength characters. The default overload uses 999999999, which in
		/// practice means no cut.
		/// </summary>
		string ProperSqlString(string text, int maxLength)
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

		string ProperSqlString(string text)
		{
			return ProperSqlString(text, 999999999);
		}

		double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
		{
			// Discount is a percentage turned into a factor: 10 becomes 0.9. When
			// billIntervallDays is below 1, billIntervall counts months of a yearly price.
			// Otherwise days over 366 are used. Example: price 1200, amount 2, discount 10, 3
			// months gives 2*3*1200*0.9/12 = 540.
			discount = (100 - discount) / 100;
			double finalValue;
			if (billIntervallDays < 1)
			{
				finalValue = amount * billIntervall * price * discount / 12;
			}
			else
			{
				finalValue = amount * billIntervallDays * price * discount / 366;
			}
			// Rounds to two decimals through Convert.ToInt64, which rounds half to even.
			return Convert.ToDouble(Convert.ToInt64(finalValue * 100)) / 100;
		}

		double CalculatePriceInclVat(double price, double vat)
		{
			// Example: price 100 with vat 25 gives 125. CalculatePriceExclVat turns 125 back into
			// 100. Neither result is rounded.
			return (vat + 100) * price / 100;
		}

		double CalculatePriceExclVat(double priceIncl, double vat)
		{
			return 100 / (vat + 100) * priceIncl;
		}

		double CalculateVat(double price, double vat)
		{
			// Example: price 80 at vat 25 gives 20.00. Unlike the two methods above, the VAT
			// amount is rounded to two decimals.
			return Convert.ToDouble(Convert.ToInt64(price * vat / 100 * 100)) / 100;
		}

		double CalculateServicePrice(double price, double amount, double discount)
		{
			return Convert.ToDouble(Convert.ToInt64(price * amount * ((100 - discount) / 100) * 100)) / 100;
		}

		/// <summary>
		/// The Increase*Array methods copy every old element into an array longer by increase. The
		/// new slots get "", 0 or false, or for dates DateTime.Now. A negative increase makes the
		/// copy loop run past the new array's end.
		/// </summary>
		string[] IncreaseStringArray(string[] oldArray, int increase)
		{
			string[] newArray;
			int aid;
			int oldLength = oldArray.Length;
			newArray = new string[oldLength + increase];
			for (int i = 0; i < oldArray.Length; i++)
			{
				newArray[i] = oldArray[i];
			}
			for (aid = oldArray.Length; aid < newArray.Length; aid++)
			{
				newArray[aid] = "";
			}
			return newArray;
		}

		int[] IncreaseInt32Array(int[] oldArray, int increase)
		{
			int[] newArray;
			int aid;
			int oldLength = oldArray.Length;
			newArray = new int[oldLength + increase];
			for (int i = 0; i < oldArray.Length; i++)
			{
				newArray[i] = oldArray[i];
			}
			for (aid = oldArray.Length; aid < newArray.Length; aid++)
			{
				newArray[aid] = 0;
			}
			return newArray;
		}

		short[] IncreaseInt16Array(short[] oldArray, int increase)
		{
			short[] newArray;
			int aid;
			int oldLength = oldArray.Length;
			newArray = new short[oldLength + increase];
			for (int i = 0; i < oldArray.Length; i++)
			{
				newArray[i] = oldArray[i];
			}
			for (aid = oldArray.Length; aid < newArray.Length; aid++)
			{
				newArray[aid] = 0;
			}
			return newArray;
		}

		long[] IncreaseInt64Array(long[] oldArray, int increase)
		{
			long[] newArray;
			int aid;
			int oldLength = oldArray.Length;
			newArray = new long[oldLength + increase];
			for (int i = 0; i < oldArray.Length; i++)
			{
				newArray[i] = oldArray[i];
			}
			for (aid = oldArray.Length; aid < newArray.Length; aid++)
			{
				newArray[aid] = 0;
			}
			return newArray;
		}

		bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
		{
			bool[] newArray;
			int aid;
			int oldLength = oldArray.Length;
			newArray = new bool[oldLength + increase];
			for (int i = 0; i < oldArray.Length; i++)
			{
				newArray[i] = oldArray[i];
			}
			for (aid = oldArray.Length; aid < newArray.Length; aid++)
			{
				newArray[aid] = false;
			}
			return newArray;
		}

		DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
		{
			DateTime[] newArray;
			int aid;
			int oldLength = oldArray.Length;
			newArray = new DateTime[oldLength + increase];
			for (int i = 0; i < oldArray.Length; i++)
			{
				newArray[i] = oldArray[i];
			}
			for (aid = oldArray.Length; aid < newArray.Length; aid++)
			{
				DateTime minValue = DateTime.Now;
				newArray[aid] = minValue;
			}
			return newArray;
		}

		double[] IncreaseDoubleArray(double[] oldArray, int increase)
		{
			double[] newArray;
			int aid;
			int oldLength = oldArray.Length;
			newArray = new double[oldLength + increase];
			for (int i = 0; i < oldArray.Length; i++)
			{
				newArray[i] = oldArray[i];
			}
			for (aid = oldArray.Length; aid < newArray.Length; aid++)
			{
				newArray[aid] = 0;
			}
			return newArray;
		}

		/// <summary>
		/// Without cancellation the end date is 100 agreement periods after the start. With
		/// cancellation, the notice period is added to the cancel date, and the end moves forward
		/// one whole period at a time until it is no earlier than that date. Example: a 12-month
		/// agreement from Jan 1, canceled the next March with 3 months' notice, gives a notice date
		/// of June. The first end date in the following January is earlier, so the result moves to
		/// the January after that.
		/// </summary>
		DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
		{
			if (canceled == false)
			{
				return agreementStart.AddMonths(length * 100);
			}
			short i;
			DateTime returnDate = agreementStart.AddMonths(length);
			DateTime canceledDate = cancelDate.AddMonths(cancelTime);
			for (i = 0; i < 999; i = (short)(i + 1))
			{
				if (canceledDate > returnDate)
				{
					returnDate = agreementStart.AddMonths(length * (i + 2));
				}
			}
			return returnDate;
		}

		void NoUserAccessMessage()
		{
			string stringMessage;
			// Language codes other than the four checked fall through to the final branch.
			if (selectedLanguage == "en")
			{
				stringMessage = "The user has no permission.";
			}
			else if (selectedLanguage == "no")
			{
				stringMessage = "Brukeren mangler tillatelse.";
			}
			else if (selectedLanguage == "de")
			{
				stringMessage = "Brugeren mangler tilladelse.";
			}
			else if (selectedLanguage == "fi")
			{
				stringMessage = "Käyttäjälle puuttuu lupa.";
			}
			else
			{
				stringMessage = "Användaren saknar behörighet.";
			}
			MessageBox.Show(stringMessage, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		/// <summary>
		/// Text without a dot is returned unchanged. Otherwise the dots become spaces and
		/// everything from the first '@' onward is cut off. Only words longer than four characters
		/// and containing no ':', '/' or ',' are kept, joined by single spaces. If nothing remains,
		/// the original address is returned.
		/// </summary>
		string GetStringFromInternetAddress(string address)
		{
			string reAddress = address;
			if (address.Contains(".") == false)
			{
				return address;
			}
			address = address.Replace(".", " ");
			for (short i = 0; i < address.Length; i = (short)(i + 1))
			{
				if (address.Substring(i, 1) == "@")
				{
					address = address.Substring(0, i);
					break;
				}
			}
			if (string.IsNullOrEmpty(address.Trim()) == true)
			{
				return reAddress;
			}
			string[] words = GetWords(address, " ");
			string strreturn = "";
			for (short i = 0; i < words.Length; i = (short)(i + 1))
			{
				if (words[i].Length > 4)
				{
					if (words[i].Contains(":") == false)
					{
						if (words[i].Contains("/") == false)
						{
							if (words[i].Contains(",") == false)
							{
								if (strreturn != "")
								{
									strreturn = strreturn + " ";
								}
								strreturn = strreturn + words[i];
							}
						}
					}
				}
			}
			if (strreturn == "")
			{
				return reAddress;
			}
			return strreturn;
		}

		/// <summary>
		/// Appends the time, internal text and exception text to ErrorLog.bin as three BinaryWriter
		/// length-prefixed strings. A failed attempt closes the stream (a null stream's exception
		/// is swallowed), waits timeBetweenSaveLoad and retries, up to maxSaveAttempts times. The
		/// method returns false when every attempt fails.
		/// </summary>
		bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
		{
			FileStream fileStream = null;
			BinaryWriter binaryWriter;
			int saveAttempts = 0;
			while (saveAttempts < maxSaveAttempts)
			{
				try
				{
					fileStream = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);
					binaryWriter = new BinaryWriter(fileStream);
					binaryWriter.Write(dateTime.ToString());
					binaryWriter.Write(internalError);
					binaryWriter.Write(exceptionError);
					fileStream.Close();
					return true;
				}
				catch (Exception ex)
				{
					try
					{
						fileStream.Close();
					}
					catch (Exception ex1)
					{
					}
					System.Threading.Thread.Sleep(timeBetweenSaveLoad);
				}
				saveAttempts = saveAttempts + 1;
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
		/// Meant to be paired with ProcessStop, which restores the default cursor.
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
			bool active_us_1 = true;
			string separator = "";
			string s = Convert.ToString(1.2);
			if (s.Contains(",") == active_us_1)
			{
				separator = ",";
			}
			if (s.Contains(".") == active_us_1)
			{
				separator = ".";
			}
			dblVat = Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", separator).Replace(".", separator));
			dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", separator).Replace(".", separator));
			// The round-off is the rounded incl price minus the VAT and excl values. A nonzero
			// result is moved 0.00001 further from zero; zero stays zero.
			var roundOffValue = Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", separator).Replace(".", separator)) - dblVat - dblPriceExcl;
			if (roundOffValue > 0)
			{
				roundOffValue = roundOffValue + 0.00001;
			}
			else if (roundOffValue < 0)
			{
				roundOffValue = roundOffValue - 0.00001;
			}
			return roundOffValue;
		}

		bool CheckValidInternetCharacters(string @string, bool email)
		{
			bool active_us_1 = true;
			byte[] characters;
			byte character;
			// Each character is checked as an ASCII byte. The listed codes pass, as do digits
			// (48–57), uppercase (65–90), lowercase (97–122) and bytes above 191. '@' (64) passes
			// only when email is true. The first byte that fits none of these returns false, and
			// an empty string returns true.
			characters = System.Text.Encoding.ASCII.GetBytes(@string);
			for (int i = 0; i < characters.Length; i++)
			{
				character = characters[i];
				switch (character)
				{
					case 33:
					case 35:
					case 36:
					case 37:
					case 38:
					case 39:
					case 42:
					case 43:
					case 45:
					case 46:
					case 47:
					case 61:
					case 63:
					case 94:
					case 95:
					case 96:
					case 123:
					case 124:
					case 125:
					case 126:
					case 140:
					case 142:
					case 156:
					case 158:
					case 159:
						break;
					default:
						if (character > 47 && 58 > character)
						{
						}
						else if (character > 64 && 91 > character)
						{
						}
						else if (character > 96 && 123 > character)
						{
						}
						else if (character > 191)
						{
						}
						else if (character == 64 && email == active_us_1)
						{
						}
						else
						{
							return false;
						}
						break;
				}
			}
			return true;
		}

		bool CheckValidInternetCharacters(string @string)
		{
			return CheckValidInternetCharacters(@string, true);
		}

		void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
		{
			short valueLevel2 = 20;
			short valueLevel2Increment = 1;
			short valueLevel3 = 200;
			short valueLevel3Increment = 10;
			short valueLevel4 = 2000;
			short valueLevel4Increment = 100;
			short valueLevel5 = 20000;
			short valueLevel5Increment = 1000;
			int valueLevel6 = 200000;
			short valueLevel6Increment = 10000;
			// The step grows tenfold with each band: below 20 it is 1, below 200 it is 10, and so
			// on up to 10000 below 200000. At 200000 or more the increment is left unchanged.
			// Example: a value of 150 gives an increment of 10.
			if (numericUpDown.Value < valueLevel2)
			{
				numericUpDown.Increment = valueLevel2Increment;
			}
			else if (numericUpDown.Value < valueLevel3)
			{
				numericUpDown.Increment = valueLevel3Increment;
			}
			else if (numericUpDown.Value < valueLevel4)
			{
				numericUpDown.Increment = valueLevel4Increment;
			}
			else if (numericUpDown.Value < valueLevel5)
			{
				numericUpDown.Increment = valueLevel5Increment;
			}
			else if (numericUpDown.Value < valueLevel6)
			{
				numericUpDown.Increment = valueLevel6Increment;
			}
		}

		void ValidateLabelChange(Label label)
		{
			// Recolors the control to colorChangedText, so an edited value stands out.
			label.ForeColor = colorChangedText;
		}

		void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
		{
			dateTimePicker.CalendarTitleForeColor = colorChangedText;
			dateTimePicker.CalendarForeColor = colorChangedText;
		}

		/// <summary>
		/// Trims the text and strips leading zeros: "007" becomes "7" and "000" becomes an empty
		/// string. The loop stops at the first non-zero character.
		/// </summary>
		string RemoveInitialZeros(string @string)
		{
			@string = @string.Trim();
			int i;
			int stopAt = @string.Length;
			for (i = 0; i < stopAt; i = i + 1)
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
				else
				{
					break;
				}
			}
			return @string;
		}
	}
}
