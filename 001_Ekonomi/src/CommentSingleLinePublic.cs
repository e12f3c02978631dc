using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using System.IO;

namespace Ekonomi {
	public partial class CommentSingleLine : Form {

		// Check is the Form has been programmed to display
		// outside the areas at the desktop, if so change to within
		private void CheckFormValues(Form form, double ratioX, double ratioY) {

			// Get the total desktop size
			Screen[] allScreens = Screen.AllScreens;
			// Width is summed over every screen so a form may sit on any monitor, but height is
			// taken from the primary screen only.
			int desktopWidthTotal = 0;
			// Fallback height, used only if no screen reports itself as primary.
			int primaryDesktopHeight = 700;
			int screenCount;
			bool primaryScreen = true;

			for (screenCount = 0; screenCount < allScreens.Length; screenCount++) {
				if (allScreens[screenCount].Primary == primaryScreen) {
					int primaryDesktopWidth = allScreens[screenCount].WorkingArea.Width;
					primaryDesktopHeight = allScreens[screenCount].WorkingArea.Height;
				}
				desktopWidthTotal = desktopWidthTotal + allScreens[screenCount].WorkingArea.Width;
			}

			// Check if the Form is programmed to show along the right or bottom border
			if (desktopWidthTotal < form.Location.X + 3 || primaryDesktopHeight < form.Location.Y + 3) {

				string strQuestion;

				if (selectedLanguage == "en") { strQuestion = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?"; } else if (selectedLanguage == "no") { strQuestion = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?"; } else if (selectedLanguage == "de") { strQuestion = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?"; } else if (selectedLanguage == "fi") { strQuestion = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?"; } else { strQuestion = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?"; }

				string strMessage = this.GetMessageTitle(strQuestion);
				// Answering No leaves the form where it is and also skips every later clamp and
				// the scaling step.
				if (MessageBox.Show(this, strQuestion, strMessage, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) {
					return;
				}
				form.Location = new Point(3, 3);

			}

			// Check if the Form is programmed to show along the right border
			if (form.Location.X + form.Width > desktopWidthTotal) {

				// A form wider than the desktop would get a negative X here, so it is held at 3
				// pixels from the left edge instead.
				int x = desktopWidthTotal - form.Width;
				if (x < 3) {
					x = 3;
				}
				form.Location = new Point(x, form.Location.Y);

			}

			// Check if the Form is programmed to show along the bottom border
			if (form.Location.Y + form.Height > primaryDesktopHeight) {

				int y = primaryDesktopHeight - form.Height;
				if (y < 3) {
					y = 3;
				}
				form.Location = new Point(form.Location.X, y);

			}

			// Check if the Form is programmed to show along the left border
			if (form.Location.X < SystemInformation.VirtualScreen.Left) {
				form.Location = new Point(3, form.Location.Y);
			}

			// Check if the Form is programmed to show along the top border
			if (form.Location.Y < SystemInformation.VirtualScreen.Top) {
				form.Location = new Point(form.Location.X, 3);
			}

			// Check if the Form is larger than the whole working space
			if (form.Width > desktopWidthTotal) {

				// Leaves a 3 pixel margin on each side, but never shrinks below the form's
				// MinimumSize, so the form can still be wider than the desktop.
				int x = desktopWidthTotal - 6;
				if (x < form.MinimumSize.Width) {
					x = form.MinimumSize.Width;
				}
				form.Size = new Size(new Point(x, form.Height));

			}

			// Check if the Form is larger than the whole working space
			if (form.Height > primaryDesktopHeight) {

				int y = primaryDesktopHeight - 6;
				if (y < form.MinimumSize.Height) {
					y = form.MinimumSize.Height;
				}
				form.Size = new Size(new Point(form.Width, y));

			}

			// Scale the form according to previous calculations
			if (autoScaleRatioX > 1.0 || autoScaleRatioY > 1.0) {

				// A form whose minimum and maximum sizes are equal has a fixed size and is never
				// scaled.
				if (form.MinimumSize.Width == form.MaximumSize.Width && form.MinimumSize.Height == form.MaximumSize.Height) {
					return;
				}

				// Only the part of the ratio above 1.0 is applied, weighted by ratioX. Example:
				// autoScaleRatioX 1.4 and ratioX 0.25 give 1.0 + 0.4 * 0.25 = 1.1.
				double newRatioX = ((autoScaleRatioX - 1.0) * ratioX) + 1.0;
				double newRatioY = ((autoScaleRatioY - 1.0) * ratioY) + 1.0;

				int width = form.MinimumSize.Width;
				int height = form.MinimumSize.Height;

				if (form.MinimumSize.Width != form.MaximumSize.Width) {
					// Example: a minimum width of 400 with newRatioX 1.1 becomes 440.
					width = Convert.ToInt32(((double)form.MinimumSize.Width) * newRatioX);
					if (width > form.MaximumSize.Width) {
						// A MaximumSize of 0 means no maximum, so the scaled value is kept as it
						// is.
						if (form.MaximumSize.Width > 0) {
							width = form.MaximumSize.Width;
						}
					}
				}

				if (form.MinimumSize.Height != form.MaximumSize.Height) {
					height = Convert.ToInt32(((double)form.MinimumSize.Height) * newRatioY);
					if (height > form.MaximumSize.Height) {
						if (form.MaximumSize.Height > 0) {
							height = form.MaximumSize.Height;
						}
					}
				}

				// Only MinimumSize is raised here. The form's current Size is not changed
				// directly.
				form.MinimumSize = new Size(width, height);
			}

		}

		// Overload, if the form relative size ratio has not been calculated before
		private void CheckFormValues(Form form) {
			// When ratioX and ratioY are not given, a quarter of the extra width ratio and half of
			// the extra height ratio are applied.
			CheckFormValues(form, 0.25, 0.5);
		}

		// Returns a modulus 11 character
		private string GetMod11(string number, string multipliers, string charX) {

			multipliers = this.OnlyKeepNumbersInString(multipliers);
			number = this.OnlyKeepNumbersInString(number);

			if (String.IsNullOrEmpty(number)) {
				return "";
			}

			// The multiplier string is doubled until it is at least as long as the number, because
			// each digit reads its multiplier at the same index.
			if (multipliers.Length > 0) {
				// Example: a 10 digit number with "21" loops 3 times, growing the multipliers to
				// 16 characters.
				while (multipliers.Length < number.Length) {
					multipliers = multipliers + multipliers;
				}
			}

			int[] numbers = new int[number.Length];
			int count2;
			for (count2 = 0; count2 < numbers.Length; count2++) {
				numbers[count2] = 0;
			}

			short count;
			for (count = 0; count < number.Length; count++) {
				// Digits are stored reversed, so index 0 is the rightmost digit, and weights are
				// applied from the right.
				numbers[count] = Convert.ToInt32(number.Substring(number.Length - count - 1, 1));
			}

			short tempMultple = 2;
			int sum = 0;
			// With no multipliers the weights cycle 2,3,4,5,6,7,2,... from the rightmost digit.
			if (multipliers == "") {

				for (count = 0; count < numbers.Length; count++) {
					sum = (numbers[count] * tempMultple) + sum;
					tempMultple++;
					if (tempMultple > 7) {
						tempMultple = 2;
					}
				}

			} else {

				for (count = 0; count < numbers.Length; count++) {
					sum = (Convert.ToInt32(multipliers.Substring(count, 1)) * numbers[count]) + sum;
				}

			}

			double result = Convert.ToDouble(sum) / 11.0;
			// This is the fractional part of sum / 11, because sum / 11 is integer division. A
			// value near zero means the sum divides evenly.
			double test = result - Convert.ToDouble(sum / 11);

			if (test < 0.001 && test > -0.001) {
				return "0";
			}

			// Turns the fraction back into a remainder-based check digit. Example: sum 25 gives a
			// fraction of 3/11, and (1 - 3/11) * 11 = 8.
			test = (1d - test) * 11d;

			// A check value of 10 cannot be written as one digit, so charX is returned instead,
			// "X" by default.
			if (Convert.ToInt16(test) == 10) {
				return charX;
			}

			return Convert.ToInt16(test).ToString();
		}

		private string GetMod11(string number, string multipliers) {
			return GetMod11(number, multipliers, "X");
		}

		private string GetMod11(string number) {
			return GetMod11(number, "", "X");
		}

		private string GetIntFromString(string @string, bool allowNegative) {
			return GetIntFromString(@string, allowNegative, 0);
		}

		private string GetIntFromString(string @string) {
			return GetIntFromString(@string, false, 0);
		}

		// Checks if the number in the string larger or smaller than the allowed numbers.
		private string GetIntFromString(string @string, bool allowNegative, long max, long min) {

			bool allowNegativeVar;

			// Check if we allow negative numbers
			if (min < 0 || allowNegative) {
				allowNegativeVar = true;
			} else {
				allowNegativeVar = false;
			}

			@string = @string.Trim();

			string character;
			string s1 = "";
			short x = 0;
			while (x < @string.Length) {
				character = @string.Substring(x, 1);

				// A minus sign is kept only when it is the first character after trimming. All
				// other non-digits are dropped.
				if (character == "0" || character == "1" || character == "2" || character == "3" || character == "4" || character == "5" || character == "6" || character == "7" || character == "8" || character == "9" || (character == "-" && allowNegativeVar == true && x == 0)) {
					s1 = s1 + character;
				}

				x++;
			}

			// Limits the value if appropriate
			if (max > 0 || min < 0) {

				long tempLong = 0;
				try {
					// An empty or overlong digit string fails to parse and leaves 0, which is then
					// clamped.
					tempLong = Convert.ToInt64(s1);
				} catch (Exception) {
				}

				if (tempLong > max) {
					tempLong = max;
				} else if (tempLong < min) {
					tempLong = min;
				}

				s1 = tempLong.ToString();

			}

			return s1;
		}

		private string GetIntFromString(string @string, bool allowNegative, long max) {

			// Check if we allow negative numbers
			if (allowNegative == true) {
				// The allowed range is symmetric, from -max to max.
				return GetIntFromString(@string, true, max, -max);
			} else {
				return GetIntFromString(@string, allowNegative, max, 0);
			}

		}

		// Trims the input and removes all unecessary parts so it only contains a string with numbers
		// that are represented the way sweden would do it
		private string GetDoubleFromString(string @string, bool allowNegative) {
			return GetDoubleFromString(@string, allowNegative, 0.0);
		}

		private string GetDoubleFromString(string @string) {
			return GetDoubleFromString(@string, false);
		}

		// Removes all unecessary parts from an amount and then checks if it is larger or smaller
		// than the allowed numbers.
		private string GetDoubleFromString(string @string, bool allowNegative, double max) {
			@string = @string.Trim();

			string character;
			string s1 = "";

			double d;
			short x;
			double minAmount;

			// Removes all characters except [0-9], a leading [-] and the first [,] or [.]
			bool dotStatus = false;
			for (x = 0; x < @string.Length; x++) {
				character = @string.Substring(x, 1);

				// Only the first comma or dot is kept, and the separators that follow it are
				// dropped. Example: "1.234,5" becomes "1.2345".
				if (character == "0" || character == "1" || character == "2" || character == "3" || character == "4" || character == "5" || character == "6" || character == "7" || character == "8" || character == "9" || (character == "-" && allowNegative == true && x == 0)) {
					s1 = s1 + character;
				} else if ((character == "," || character == ".") && dotStatus == false) {
					s1 = s1 + character;
					dotStatus = true;
				}
			}

			// Limits the value if appropriate
			if (max != 0) {

				// Get the decimal point that .NET uses.
				Decimal valueTemp = (Decimal)12.34;
				string decimalPoint = Convert.ToString(valueTemp);
				if (decimalPoint.Contains(",")) {
					s1 = s1.Replace(".", ",");
				} else if (decimalPoint.Contains(".")) {
					s1 = s1.Replace(",", ".");
				}

				d = 0.0;
				try {
					d = Convert.ToDouble(s1);
				} catch (Exception) {
				}

				if (d > max) {
					d = max;
				}

				if (allowNegative == true) {
					minAmount = -max;
					if (d < minAmount) {
						d = minAmount;
					}
				} else if (allowNegative == false) {
					if (d < 0) {
						d = 0.0;
					}
				}

				// The result is formatted in the current culture.
				s1 = d.ToString();

			}

			return s1;
		}

		// Checks if the number is positive
		private bool CheckIntString(string @string) {
			short x;
			byte b1 = 0;

			// Strings shorter than 12 characters are parsed whole and must be greater than zero.
			if (@string.Length < 12) {
				try {
					if (Convert.ToInt64(@string) > 0) {
						b1 = 1;
					}
				} catch (Exception) {
					return false;
				}
			} else {

				// Increases the number of numbers to 10.
				short loopForMax10 = (short)(Convert.ToInt32(@string.Length / 10) + 1);
				@string = @string + "000000000000000000000";
				string string10;
				for (x = 0; x < loopForMax10; x++) {
					string10 = @string.Substring(x * 10, 10);
					try {
						Convert.ToInt64(string10);
					} catch (Exception) {
						return false;
					}
				}

				return true;

			}

			if (b1 == 1) {
				return true;
			} else {
				return false;
			}

		}

		// Removes selected items in the listView
		private void RemoveSelectedItems(System.Windows.Forms.ListView listView) {

			int x;
			// Remembers the lowest removed index so the selection can move to the item that takes
			// its place.
			int returnX = listView.Items.Count - 1;
			// Iterates from the end so that RemoveAt does not shift the indexes still to be
			// visited.
			for (x = (int)(listView.Items.Count - 1); x > -1; x--) {
				if (listView.Items[x].Selected == true) {

					if (x < returnX) {
						returnX = x;
					}

					listView.Items.RemoveAt(x);
				}
			}

			if (listView.Items.Count >= 1) {
				// If the removed items were at the end, the last remaining item is selected
				// instead.
				if ((listView.Items.Count - 1) < returnX) {
					listView.Items[listView.Items.Count - 1].Selected = true;
				} else {
					listView.Items[returnX].Selected = true;
				}

				listView.Select();
			}

		}

		// Gets the OS version.
		private string GetInformationOsVersion() {

			string s1;
			OperatingSystem os = System.Environment.OSVersion;
			PlatformID pid = os.Platform;

			switch (pid) {
				case PlatformID.Win32NT:
					s1 = "Win32NT";
					break;
				case PlatformID.Win32S:
					s1 = "Win32S";
					break;
				case PlatformID.Win32Windows:
					s1 = "Win32Windows";
					break;
				default:
					s1 = "WinCE";
					break;
			}

			System.Version v = os.Version;
			if (v != null) {

				// This revision comes from the OS version and is kept as int.
				int revison = v.Revision;
				short major = (short)v.Major;
				short minor = (short)v.Minor;
				short build = (short)v.Build;

				// The output order is major.minor.revision.build.
				s1 = s1 + " " + major.ToString() + "." + minor.ToString() + "." + revison.ToString() + "." + build.ToString();

				if (major == 4) {

					if (minor == 1) {
						s1 = s1 + " (WinNT)";
					} else if (minor == 10) {
						s1 = s1 + " (Windows 98)";
					} else if (minor == 90) {
						s1 = s1 + " (Windows Me)";
					}

				} else if (major == 5) {

					if (minor == 0) {
						s1 = s1 + " (Windows 2000)";
					} else if (minor == 1) {
						if (build == 2600) {
							s1 = s1 + " (Windows XP)";
						}
					} else if (minor == 2) {
						if (build == 3790) {
							s1 = s1 + " (Windows XP 64-bit)";
						}
					}

				} else if (major == 6) {

					if (minor == 0) {
						if (build == 6000) {
							s1 = s1 + " (Vista / Win2008Server)";
						}
					} else if (minor == 1) {
						// This check uses the OS build.
						if (build >= 7600) {
							s1 = s1 + " (Windows 7 / Win2008Server R2)";
						}
					} else if (minor == 2) {
						s1 = s1 + " (Windows 8 / Win2012Server)";
					} else if (minor == 3) {
						s1 = s1 + " (Windows 8.1 / Win2012Server R2)";
					}

				} else if (major == 10) {

					s1 = s1 + " (Windows 10)";

				}

			}

			return s1;
		}

		// Gets the current IP address
		private string GetInformationIpAddress() {

			string s1 = "";
			try {
				s1 = System.Net.Dns.GetHostName();
			} catch (Exception ex) {
				DateTime dt = DateTime.Now;
				SaveErrorLogEntry(dt, "Exception on System::Net::Dns::GetHostName()", ex.Message);
				return "";
			}

			System.Net.IPHostEntry host = System.Net.Dns.GetHostEntry(s1);

			for (short x = 0; x < host.AddressList.Length; x++) {
				string ipAddress = host.AddressList[x].ToString();
				// A loopback address in the list ends the search at once and returns an empty
				// string.
				if (ipAddress == "127.0.0.1") {
					return "";
				} else {

					string ipAddressTemp = ipAddress;
					ipAddressTemp = ipAddressTemp.Replace(".", " ");
					// Only addresses that split into four groups of at most three digits are
					// accepted, so IPv6 entries are skipped.
					if (this.CountWords(ipAddressTemp) == 4) {

						string[] words = new string[4];
						words = this.GetWords(ipAddressTemp);
						if (words[0].Length < 4 && words[1].Length < 4 && words[2].Length < 4 && words[3].Length < 4) {
							try {
								if (Convert.ToInt16(words[0]) < 1000 && Convert.ToInt16(words[1]) < 1000 && Convert.ToInt16(words[2]) < 1000 && Convert.ToInt16(words[3]) < 1000) {
									return ipAddress;
								}
							} catch (Exception) {
							}
						}

					}

				}
			}

			return "";
		}

		// Removes characters that could cause an SQL injection
		private string ProperSqlString(string text, int maxLength) {

			// If the parameter is null, return always empty string
			if (text == null) {
				return "";
			}

			// The apostrophe is replaced with an acute accent, and the braces with parentheses.
			text = text.Replace("'", "´");

			text = text.Replace("'", "´");
			text = text.Replace("{", "(");
			text = text.Replace("}", ")");

			// Truncation happens after replacement. Each replacement is one character for one
			// character, so the length is not changed.
			if (text.Length > maxLength) {
				text = text.Substring(0, maxLength);
			}

			return text;
		}

		private string ProperSqlString(string text) {
			return ProperSqlString(text, 999999999);
		}

		private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays) {

			// Change from percentage (1 - 100%) to decimal (0.01 - 1.00)
			// Calculate the new price with this format (excamples):
			// 0% becomes 1.00
			// 15% becomes 0.85
			// 100% becomes 0
			// -20% becomes 1.20
			discount = (100.0 - discount) / 100.0;

			double newPrice;

			// When billIntervallDays is below 1, billIntervall is treated as a number of months
			// out of 12. Otherwise the price is prorated by days over 366.
			if (billIntervallDays < 1) {
				newPrice = amount * billIntervall * price * discount / 12.0;
			} else {
				newPrice = amount * billIntervallDays * price * discount / 366.0;
			}

			// Keeps two decimals. Convert.ToInt64 rounds to the nearest value, with ties to even.
			// Example: 12.345 * 100 = 1234.5, which becomes 1234, giving 12.34.
			return Convert.ToDouble(Convert.ToInt64(newPrice * 100.0)) / 100.0;
		}

		private double CalculatePriceInclVat(double price, double vat) {
			// Example: a price of 100 with VAT 25 gives 125.
			return (vat + 100.0) * price / 100.0;
		}

		private double CalculatePriceExclVat(double priceIncl, double vat) {
			// Example: 125 including VAT 25 gives 100.
			return 100.0 / (vat + 100.0) * priceIncl;
		}

		// Calculates VAT and removes decimals by rounding down. Returns the VAT in the
		// parameter's currency.
		private double CalculateVat(double price, double vat) {
			// Convert.ToInt64 rounds to the nearest cent here; it does not truncate.
			return Convert.ToDouble(Convert.ToInt64(price * vat / 100.0 * 100.0)) / 100.0;
		}

		// Calculates price and removes decimals by rounding down. Price is in parameter's currency.
		private double CalculateServicePrice(double price, double amount, double discount) {
			return Convert.ToDouble(Convert.ToInt64(price * amount * ((100.0 - discount) / 100.0) * 100.0)) / 100.0;
		}

		// Increases the string array by a specificed increase setting
		private string[] IncreaseStringArray(string[] oldArray, int increase) {

			int x;
			string[] s1;
			int size = oldArray.Length;
			s1 = new string[size + increase];

			// Existing items keep their positions. New slots are filled with "", not left as null.
			for (x = 0; x < oldArray.Length; x++) {
				s1[x] = oldArray[x];
			}

			for (x = oldArray.Length; x < s1.Length; x++) {
				s1[x] = "";
			}

			return s1;
		}

		// Increases the int32 array by a specificed increase setting
		private int[] IncreaseInt32Array(int[] oldArray, int increase) {

			int x;
			int[] s1;
			int size = oldArray.Length;
			s1 = new int[size + increase];

			for (x = 0; x < oldArray.Length; x++) {
				s1[x] = oldArray[x];
			}

			for (x = oldArray.Length; x < s1.Length; x++) {
				s1[x] = 0;
			}

			return s1;
		}

		// Increases the int16 array by a specificed increase setting
		private short[] IncreaseInt16Array(short[] oldArray, int increase) {

			int x;
			short[] s1;
			int size = oldArray.Length;
			s1 = new short[size + increase];

			for (x = 0; x < oldArray.Length; x++) {
				s1[x] = oldArray[x];
			}

			for (x = oldArray.Length; x < s1.Length; x++) {
				s1[x] = 0;
			}

			return s1;
		}

		// Increases the int64 array by a specificed increase setting
		private long[] IncreaseInt64Array(long[] oldArray, int increase) {

			int x;
			long[] s1;
			int size = oldArray.Length;
			s1 = new long[size + increase];

			for (x = 0; x < oldArray.Length; x++) {
				s1[x] = oldArray[x];
			}

			for (x = oldArray.Length; x < s1.Length; x++) {
				s1[x] = 0;
			}

			return s1;
		}

		// Increases the bool array by a specificed increase setting
		private bool[] IncreaseBooleanArray(bool[] oldArray, int increase) {

			int x;
			bool[] s1;
			int size = oldArray.Length;
			s1 = new bool[size + increase];

			for (x = 0; x < oldArray.Length; x++) {
				s1[x] = oldArray[x];
			}

			for (x = oldArray.Length; x < s1.Length; x++) {
				s1[x] = false;
			}

			return s1;
		}

		// Increases the ::DateTime array by a specificed increase setting
		private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase) {

			int x;
			DateTime[] s1;
			int size = oldArray.Length;
			s1 = new DateTime[size + increase];

			for (x = 0; x < oldArray.Length; x++) {
				s1[x] = oldArray[x];
			}

			for (x = oldArray.Length; x < s1.Length; x++) {
				// New slots receive the current time. Each one reads DateTime.Now separately.
				s1[x] = DateTime.Now;
			}

			return s1;
		}

		// Increases the Double array by a specificed increase setting
		private double[] IncreaseDoubleArray(double[] oldArray, int increase) {

			int x;
			double[] s1;
			int size = oldArray.Length;
			s1 = new double[size + increase];

			for (x = 0; x < oldArray.Length; x++) {
				s1[x] = oldArray[x];
			}

			for (x = oldArray.Length; x < s1.Length; x++) {
				s1[x] = 0;
			}

			return s1;
		}

		// Gets the date for the last month length
		private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime) {

			if (canceled == false) {
				// When the agreement is not canceled, the end date is pushed 100 periods ahead.
				return agreementStart.AddMonths(length * 100);
			} else {

				short count;
				DateTime endDate = agreementStart.AddMonths(length);
				DateTime cancelTotalDate = cancelDate.AddMonths(cancelTime);
				// Adds whole periods of length months until the end date reaches the cancel date
				// plus the notice time, up to 999 periods. A length of 0 never advances the date.
				for (count = 0; count < 999; count++) {
					if (cancelTotalDate > endDate) {
						endDate = agreementStart.AddMonths(length * (count + 2));
					}
				}

				return endDate;
			}

		}

		// Shows no permission message
		private void NoUserAccessMessage() {
			string s1;
			if (selectedLanguage == "en") {
				s1 = "The user has no permission.";
			} else if (selectedLanguage == "no") {
				s1 = "Brukeren mangler tillatelse.";
			} else if (selectedLanguage == "de") {
				s1 = "Brugeren mangler tilladelse.";
			} else if (selectedLanguage == "fi") {
				s1 = "Käyttäjälle puuttuu lupa.";
			} else {
				s1 = "Användaren saknar behörighet.";
			}

			MessageBox.Show(s1, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		// Gets a string from an internet address, e.g. will return "google"
		// if the address equals "https://www.google.com"
		private string GetStringFromInternetAddress(string address) {
			//Returns the address or a part of the address

			string originalAddress = address;
			string returnString = address;
			if (!address.Contains(".")) {
				return address;
			}

			address = address.Replace(".", " ");
			short count;
			for (count = 0; count < address.Length; count++) {
				// Everything from the first "@" onward is dropped before the text is split into
				// words.
				if (address.Substring(count, 1) == "@") {
					address = address.Substring(0, count);
					break;
				}
			}

			if (String.IsNullOrEmpty(address.Trim())) {
				return returnString;
			}

			string[] words = GetWords(address, " ");
			returnString = "";

			for (count = 0; count < words.Length; count++) {
				// Only parts longer than four characters and without ":", "/" or "," are kept,
				// which drops short parts such as "www" and "com".
				if (words[count].Length > 4) {
					if (!words[count].Contains(":") && !words[count].Contains("/") && !words[count].Contains(",")) {
						if (returnString != "") {
							returnString = returnString + " ";
						}
						returnString = returnString + words[count];
					}
				}
			}

			if (returnString == "") {
				return originalAddress;
			} else {
				return returnString;
			}

		}

		// Saves an entry to the error log file.
		private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError) {

			FileStream writerFileStream = null;
			BinaryWriter writerBinaryWriter;
			int count = 0;

			// Appending is retried up to maxSaveAttempts times with a pause between tries, in case
			// the file is locked.
			while (count < maxSaveAttempts) {

				try {
					// Each entry is three length-prefixed strings written by BinaryWriter: the
					// date text, the internal error and the exception message.
					writerFileStream = new FileStream(binDirectory + "ErrorLog.bin", System.IO.FileMode.Append);
					writerBinaryWriter = new BinaryWriter(writerFileStream);
					writerBinaryWriter.Write(dateTime.ToString());
					writerBinaryWriter.Write(internalError);
					writerBinaryWriter.Write(exceptionError);
					writerFileStream.Close();
					return true;
				} catch (Exception) {
					try {
						// When the FileStream constructor itself failed, this closes the stream
						// from an earlier attempt, or writerFileStream is null. The empty catch
						// absorbs both cases.
						writerFileStream.Close();
					} catch (Exception) {
					}
					System.Threading.Thread.Sleep(timeBetweenSaveLoad);
				}

				count++;
			}

			try {
				writerFileStream.Close();
			} catch (Exception) {
			}

			return false;
		}

		// Starts the mouse cursor animation and adds specific program stuff (if needed)
		// when it is time for waiting for a process to finish.
		public void ProcessStart() {
			this.Cursor = Cursors.WaitCursor;
		}

		// Stops the mouse cursor animation and adds specific program stuff (if needed)
		// when it is time to stop waiting for a process to finish.
		public void ProcessStop() {
			this.Cursor = Cursors.Default;
		}

		// Round off value when price excluded and vat is in a different currency than selected
		private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat) {

			string decimalPoint = "";
			Decimal valueTemp = (Decimal)1.2;
			string valueTempString = Convert.ToString(valueTemp);
			if (valueTempString.Contains(",") == true) {
				decimalPoint = ",";
			}
			// The dot check runs last and wins if the formatted value somehow contains both
			// characters.
			if (valueTempString.Contains(".") == true) {
				decimalPoint = ".";
			}

			dblVat = Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", decimalPoint).Replace(".", decimalPoint));
			dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", decimalPoint).Replace(".", decimalPoint));
			// The difference left after subtracting the rounded VAT and the rounded price
			// excluding VAT from the rounded price including VAT.
			double dblValue3 = Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", decimalPoint).Replace(".", decimalPoint)) - dblVat - dblPriceExcl;

			// Adds more rounding off
			if (dblValue3 > 0.0) {
				// Moves a non-zero difference a little away from zero before it is used further.
				dblValue3 = dblValue3 + 0.00001;
			} else if (dblValue3 < 0.0) {
				dblValue3 = dblValue3 - 0.00001;
			}

			return dblValue3;
		}

		// Checks characters except a-z, A-Z, 0-9 and .-/=?+*_!@£$½{[]}§('<,>^¨;`:|äÄæÆåÅöÖøØüÜß
		private bool CheckValidInternetCharacters(string @string, bool email) {
			
			byte b;
			int x;
			int y;

			// ASCII encoding turns every non-ASCII character into "?", byte 63, which is allowed.
			// So the byte checks above 127 are never reached, and accented letters always pass.
			byte[] stringArray = UTF8Encoding.ASCII.GetBytes(@string);
			for (x = 0, y = stringArray.Length; x < y; ++x) {

				b = stringArray[x];
				if (b == 46 ||
					(b > 64 && b < 91) ||
					(b > 96 && b < 123) ||
					(b > 47 && b < 58) ||
					(b == 33) ||
					(b > 34 && b < 40) ||
					b == 42 || b == 43 || b == 45 || b == 47 || b == 61 || b == 63 ||
					(email == true && b == 64) ||
					(b > 93 && b < 97) ||
					(b > 122 && b < 127) ||
					b == 140 || b == 142 || b == 156 || b == 158 || b == 159 ||
					b > 191
				) {
					continue;
				}

				return false;

			}

			return true;
		}

		// Overload
		private bool CheckValidInternetCharacters(string @string) {
			return CheckValidInternetCharacters(@string, true);
		}

		// Sets the increment value for numeric up/down boxes depending on the value
		private void NumericUpDownSetIncrement(NumericUpDown numericUpDown) {
			int x0 = 20;
			int x1 = 1;
			int x2 = 200;
			int x5 = 10;
			int x20 = 100;
			int x50 = 1000;
			int x200 = 10000;

			if (numericUpDown.Value < (decimal)x0) {
				numericUpDown.Increment = (decimal)x1;
			} else if (numericUpDown.Value < (decimal)x2) {
				numericUpDown.Increment = (decimal)x5;
			} else if (numericUpDown.Value < (decimal)(x2 * x5)) {
				numericUpDown.Increment = (decimal)x20;
			} else if (numericUpDown.Value < (decimal)(x2 * x5 * x5)) {
				numericUpDown.Increment = (decimal)x50;
			} else if (numericUpDown.Value < (decimal)(x2 * x5 * x5 * x5)) {
				numericUpDown.Increment = (decimal)x200;
			}
		}
		
		// Makes the label text look as if the text has been changed
		private void ValidateLabelChange(Label label) {
			label.ForeColor = colorChangedText;
		}

		// Makes the dateTimePicker text look as if the text has been changed
		private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker) {
			dateTimePicker.CalendarTitleForeColor = colorChangedText;
			dateTimePicker.CalendarForeColor = colorChangedText;
		}

		// Removes zeros at first positions of string. E.g. "0008" -> "8"
		private string RemoveInitialZeros(string @string) {

			// Trim
			@string = @string.Trim();

			int count;
			int stringLength = @string.Length;
			// The loop is bounded by the original length, so an all-zero string becomes empty.
			for (count = 0; count < stringLength; ++count) {
				if (@string.Length > 0 && @string.Substring(0, 1) == "0") {
					@string = @string.Substring(1, @string.Length - 1);
				} else {
					break;
				}
			}
			
			return @string;
		}

	}

}
