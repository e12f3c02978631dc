/*
 * Checks and corrects window placement, filters and clamps numeric text, computes check digits,
 * prices, VAT and agreement end dates, grows arrays and writes error log entries for the form. The
 * helpers are mostly independent of each other, but several read shared form state such as
 * selectedLanguage, autoScaleRatioX/Y, binDirectory, maxSaveAttempts, timeBetweenSaveLoad and
 * colorChangedText. GetInformationIpAddress records host name failures through SaveErrorLogEntry.
 * GetDoubleFromString and GetRoundOffValue find the decimal separator by formatting a sample
 * number, so their parsing follows the thread's current culture. Shorter overloads fill in
 * defaults and forward to the fullest one.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
namespace Ekonomi
{
	public partial class DocumentTemplate : System.Windows.Forms.Form
	{
		/// <summary>
		/// Fits a form onto the desktop and optionally raises its minimum size on scaled displays.
		/// ratioX and ratioY set how much of the extra auto-scale factor is applied to the minimum
		/// size.
		/// </summary>
		void CheckFormValues (Form form, double ratioX, double ratioY) {
			bool primary = true;
			int width = 0;
			int height = 700;
			// Width is the sum of every screen's working-area width, so side-by-side monitors
			// count as one wide area. Height comes from the primary screen only and stays 700 if
			// no screen reports Primary.
			foreach (Screen screen in Screen.AllScreens) {
				if (screen.Primary == primary) {
					height = screen.WorkingArea.Height;
				}
				width = screen.WorkingArea.Width + width;
			}

			// A form whose top-left corner lies within 3 pixels of the right or bottom edge, or
			// beyond it, counts as off-screen. Answering No returns at once, so none of the later
			// moves, shrinking or minimum-size scaling happens.
			if (width < form.Location.X + 3 || height < form.Location.Y + 3) {
				string message;
				if (selectedLanguage == "en") message = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
				else if (selectedLanguage == "no") message = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
				else if (selectedLanguage == "de") message = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
				else if (selectedLanguage == "fi") message = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
				else message = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";

				if (MessageBox.Show (this, message, GetMessageTitle (message), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No) return;
				form.Location = new Point  (3, 3);
			}

			// Slides the form left so its right edge fits, but never further left than x = 3.
			// Example: width 1920, form width 800 at x 1500 gives x = 1120.
			if (form.Width + form.Location.X > width) {
				int x = width - form.Width;
				if (x < 3) x = 3;
				form.Location = new Point  (x, form.Location.Y);
			}

			if (form.Height + form.Location.Y > height) {
				int y = height - form.Height;
				if (y < 3) y = 3;
				form.Location = new Point  (form.Location.X, y);
			}

			// Coordinates left of or above the virtual screen, such as those on a monitor placed
			// left of the primary one, are reset to 3.
			if (form.Location.X < SystemInformation.VirtualScreen.Left) form.Location = new Point  (3, form.Location.Y);
			if (form.Location.Y < SystemInformation.VirtualScreen.Top) form.Location = new Point  (form.Location.X, 3);

			// Shrinks the form to the area minus 6 pixels, but never below MinimumSize. A form
			// whose minimum is larger than the area therefore still overflows.
			if (form.Width > width) {
				int newWidth = width - 6;
				if (newWidth < form.MinimumSize.Width) newWidth = form.MinimumSize.Width;
				form.Size = new Size  (new Point  (newWidth, form.Height));
			}

			if (form.Height > height) {
				int newHeight = height - 6;
				if (newHeight < form.MinimumSize.Height) newHeight = form.MinimumSize.Height;
				form.Size = new Size  (new Point  (form.Width, newHeight));
			}

			// Only runs when the auto-scale ratio is above 1 and the form is resizable on at least
			// one axis. Example: autoScaleRatioX 1.5 and ratioX 0.25 give 1.125, so a minimum
			// width of 400 becomes 450. The result is capped at MaximumSize when that maximum is
			// above 0. Convert.ToInt32 rounds halves to even.
			if (autoScaleRatioX > 1 || autoScaleRatioY > 1) {
				if (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height) {
					double ratioXnew = (autoScaleRatioX - 1) * ratioX + 1;
					double ratioYnew = (autoScaleRatioY - 1) * ratioY + 1;
					int formMinimumWidth = form.MinimumSize.Width;
					int formMinimumHeight = form.MinimumSize.Height;

					if (form.MinimumSize.Width != form.MaximumSize.Width) {
						formMinimumWidth = Convert.ToInt32 (Convert.ToDouble (form.MinimumSize.Width) * ratioXnew);
						if (formMinimumWidth > form.MaximumSize.Width && form.MaximumSize.Width > 0) formMinimumWidth = form.MaximumSize.Width;
					}
					if (form.MinimumSize.Height != form.MaximumSize.Height) {
						formMinimumHeight = Convert.ToInt32 (Convert.ToDouble (form.MinimumSize.Height) * ratioYnew);
						if (formMinimumHeight > form.MaximumSize.Height && form.MaximumSize.Height > 0) formMinimumHeight = form.MaximumSize.Height;
					}
					form.MinimumSize = new Size  (formMinimumWidth, formMinimumHeight);
				}
			}
		}

		void CheckFormValues (Form form) {
			// The default applies a quarter of the extra horizontal scaling and half of the extra
			// vertical scaling to the minimum size.
			CheckFormValues (form, 0.25, 0.5);
		}

		/// <summary>
		/// Computes a modulus-11 check digit after both inputs are passed through
		/// OnlyKeepNumbersInString. An empty number gives "". A result of 10 is returned as charX.
		/// </summary>
		string GetMod11 (string number, string multipliers, string charX) {
			multipliers = OnlyKeepNumbersInString (multipliers); number = OnlyKeepNumbersInString (number);
			if (string.IsNullOrEmpty (number)) return "";
			// The multiplier string is doubled until it is longer than the number, so every digit
			// has a weight.
			if (multipliers.Length > 0) {
				for (int a = 0; multipliers.Length < number.Length; a++) {
					multipliers = multipliers + multipliers;
				}
			}
			// Digits are stored reversed, so index 0 is the rightmost digit, and weights are
			// applied starting from there.
			int[] numberArray = new int[number.Length];
			for (int a = 0; a < numberArray.Length; a++) {
				numberArray[a] = 0;
			}
			for (short a = 0; a < number.Length; a++) {
				numberArray[a] = Convert.ToInt32 (number.Substring (number.Length - a - 1, 1));
			}

			// With no weights, the cycle 2,3,4,5,6,7 is used from the right. Example: "123" gives
			// 3*2 + 2*3 + 1*4 = 16; 16 mod 11 = 5, so the check digit is 11 - 5 = 6.
			if (multipliers == "") {
				short multipliersNumber1 = 2;
				long total1 = 0;
				for (short a = 0; a < numberArray.Length; a++) {
					total1 = numberArray[a] * multipliersNumber1 + total1;
					multipliersNumber1 = (short) (multipliersNumber1 + 1);
					if (multipliersNumber1 > 7) multipliersNumber1 = 2;
				}
				// The remainder is found as the fractional part of total/11, with 0.001 as
				// tolerance for a zero remainder. Multiplying that part back by 11 and rounding
				// with Convert.ToInt16 gives the remainder again.
				double mod1 = Convert.ToDouble (total1) / 11;
				double difference1 = mod1 - Convert.ToDouble (total1 / 11);
				if (difference1 < 0.001 && difference1 > -0.001) return "0";
				difference1 = 11 - difference1 * 11;
				if (Convert.ToInt16 (difference1) == 10) return charX;
				else return Convert.ToInt16 (difference1).ToString ();
			}
			// A custom weight string is read from its first character, one weight per digit
			// starting at the rightmost digit. Example: weights "21" and number "34" give 2*4 +
			// 1*3 = 11, so "0".
			short multipliersNumber = 0;
			long total = 0;
			for (short a = 0; a < numberArray.Length; a++) {
				total = Convert.ToInt32 (multipliers.Substring (multipliersNumber, 1)) * numberArray[a] + total;
				multipliersNumber = (short) (multipliersNumber + 1);
			}
			double mod = Convert.ToDouble (total) / 11;
			double difference = mod - Convert.ToDouble (total / 11);
			if (difference < 0.001 && difference > -0.001) return "0";
			difference = 11 - difference * 11;
			if (Convert.ToInt16 (difference) == 10) return charX;
			else return Convert.ToInt16 (difference).ToString ();
		}

		string GetMod11 (string number, string multipliers) {
			return GetMod11 (number, multipliers, "X");
		}

		string GetMod11 (string number) {
			return GetMod11 (number, "", "X");
		}

		/// <summary>
		/// Keeps the digits, plus a leading '-' when allowNegative is set or min is negative and
		/// it is the first character after trimming. For "12a3" it returns "123". Clamping happens
		/// only when max &gt; 0 or min &lt; 0, and text that cannot be parsed then becomes "0".
		/// </summary>
		string GetIntFromString (string @string, bool allowNegative, long max, long min) {
			// Compared against minIsNegative, this lets the minus sign through only when negatives
			// are allowed.
			bool thisAllowNegative = true;
			bool minIsNegative = min < 0 || allowNegative;
			@string = @string.Trim ();
			string newString = "";
			string getCharacter1;
			for (short a = 0; a < @string.Length; a++) {
				getCharacter1 = @string.Substring (a, 1);
				if (getCharacter1 == "0" || getCharacter1 == "1" || getCharacter1 == "2" || getCharacter1 == "3" || getCharacter1 == "4" || getCharacter1 == "5" || getCharacter1 == "6" || getCharacter1 == "7" || getCharacter1 == "8" || getCharacter1 == "9" || (getCharacter1 == "-" && minIsNegative == thisAllowNegative && a == 0)) newString = newString + getCharacter1;
			}
			if (max > 0 || min < 0) {
				long number = 0;
				// Text that fails to parse, such as "", a lone "-" or a value beyond Int64, is
				// left as 0 before clamping. Example: max 100, min 0 gives "250" -> "100" and
				// "abc" -> "0".
				try { number = Convert.ToInt64 (newString); } catch (Exception error) {}
				if (number > max) number = max;
				else if (number < min) number = min;
				newString = number.ToString ();
			}
			return newString;
		}

		string GetIntFromString (string @string, bool allowNegative, long max) {
			// With negatives allowed, the range is symmetric, -max to max. With max 0 both bounds
			// are 0, so nothing is clamped and only filtering happens.
			if (allowNegative == true) return GetIntFromString (@string, true, max, -max);
			else return GetIntFromString (@string, allowNegative, max, 0);
		}

		string GetIntFromString (string @string, bool allowNegative) {
			// Max 0 means no clamping, so the result is just the kept characters and can be empty.
			return GetIntFromString (@string, allowNegative, 0);
		}

		string GetIntFromString (string @string) {
			return GetIntFromString (@string, false, 0);
		}

		string GetDoubleFromString (string @string, bool allowNegative) {
			return GetDoubleFromString (@string, allowNegative, 0);
		}

		string GetDoubleFromString (string @string) {
			return GetDoubleFromString (@string, false);
		}

		/// <summary>
		/// Keeps digits, a leading '-' only when allowNegative is set, and only the first '.' or
		/// ','. Example: "1.234,5" keeps "1.2345". When max is 0 the filtered text is returned
		/// without parsing.
		/// </summary>
		string GetDoubleFromString (string @string, bool allowNegative, double max) {
			bool thisAllowNegative = true;
			@string = @string.Trim ();
			string newString = "";
			string getCharacter1;
			double myDouble = 12.34d;
			bool hasUsedComma = false;
			for (short a = 0; a < @string.Length; a++) {
				getCharacter1 = @string.Substring (a, 1);
				if (getCharacter1 == "0" || getCharacter1 == "1" || getCharacter1 == "2" || getCharacter1 == "3" || getCharacter1 == "4" || getCharacter1 == "5" || getCharacter1 == "6" || getCharacter1 == "7" || getCharacter1 == "8" || getCharacter1 == "9" || (getCharacter1 == "-" && allowNegative == thisAllowNegative && a == 0)) newString = newString + getCharacter1;
				else if ((getCharacter1 == "," || getCharacter1 == ".") && hasUsedComma == false) {
					newString = newString + getCharacter1;
					hasUsedComma = true;
				}
			}
			if (max != 0) {
				string decimalKey = myDouble.ToString ();
				if (decimalKey.Contains (",")) newString = newString.Replace (".", ",");
				else if (decimalKey.Contains (".")) newString = newString.Replace (",", ".");
				double thisDouble = 0;
				try { thisDouble = Convert.ToDouble (newString); } catch (Exception error) {}
				if (thisDouble > max) thisDouble = max;
				// Negatives are clamped to -max. Otherwise any negative result is raised to 0. The
				// returned text is formatted in the current culture.
				if (allowNegative == thisAllowNegative) {
					double thisMin = -max;
					if (thisDouble < thisMin) thisDouble = thisMin;
				}
				else if (allowNegative == false && thisDouble < 0) thisDouble = 0;
				newString = thisDouble.ToString ();
			}
			return newString;
		}

		/// <summary>
		/// Strings shorter than 12 characters must parse as an Int64 greater than 0, so "0",
		/// negatives and non-digits give false.
		/// </summary>
		bool CheckIntString (string @string) {
			if (@string.Length < 12) {
				try { if (Convert.ToInt64 (@string) > 0) return true; else return false; } catch (Exception error) { return false; }
			}
			// Longer strings are checked in 10-character chunks that must each parse as Int64;
			// only parseability is tested, not the value. The padding of zeros makes the last
			// chunk full length. Example: 25 characters gives 3 chunks starting at 0, 10 and 20.
			short stringParts = (short) (@string.Length / 10 + 1);
			@string = @string + "000000000000000000000";
			for (short a = 0; a < stringParts; a++) {
				string parseNumber = @string.Substring (a * 10, 10);
				try { Convert.ToInt64 (parseNumber); } catch (Exception error) { return false; }
			}
			return true;
		}

		void RemoveSelectedItems (ListView listView) {
			bool thisTrue = true;
			int newSelectedIndex = listView.Items.Count - 1;

			// Walks backward so removing an item does not shift the indexes still to be visited.
			// It records the lowest removed index.
			for (int a = listView.Items.Count - 1; a > -1; a--) {
				if (listView.Items[a].Selected == thisTrue) {
					if (a < newSelectedIndex) newSelectedIndex = a;
					listView.Items.RemoveAt (a);
				}
			}

			// Selects the item that took the place of the first removed one, or the last item if
			// that index is past the end. Example: 5 items with 1 and 3 selected leave 3 items and
			// select index 1. With nothing selected, the last item is selected.
			if (listView.Items.Count >= 1) {
				if (listView.Items.Count - 1 < newSelectedIndex) listView.Items[listView.Items.Count - 1].Selected = true;
				else listView.Items[newSelectedIndex].Selected = true;
				listView.Select();
			}
		}

		/// <summary>
		/// Builds text such as "Win32NT 6.1.0.7601 (Windows 7 / Win2008Server R2)". The revision
		/// comes before the build, and a label is added only for the listed major, minor and build
		/// combinations.
		/// </summary>
		string GetInformationOsVersion() {
			string information;
			if ((Environment.OSVersion.Platform == PlatformID.Win32NT)) information = "Win32NT";
			else if ((Environment.OSVersion.Platform == PlatformID.Win32S)) information = "Win32S";
			else if ((Environment.OSVersion.Platform == PlatformID.Win32Windows)) information = "Win32Windows";
			else information = "WinCE";

			Version OSversion = Environment.OSVersion.Version;
			if (OSversion != null) {
				// The parts are cast to short, so a build number above 32767 would wrap to a
				// negative value.
				short build = (short) OSversion.Build;
				short versionMajor = (short) OSversion.Major;
				short versionMinor = (short) OSversion.Minor;
				// The revision is taken from the OS version and is kept as int.
				int versionRevision = OSversion.Revision;
				information = information + " " + versionMajor + "." + versionMinor + "." + versionRevision + "." + build;

				if (versionMajor == 4) {
					if (versionMinor == 1) information = information + " (WinNT)";
					else if (versionMinor == 10) information = information + " (Windows 98)";
					else if (versionMinor == 90) information = information + " (Windows Me)";
				}
				else if (versionMajor == 5) {
					if (versionMinor == 0) information = information + " (Windows 2000)";
					else if (versionMinor == 1) {
						if (build == 2600) {
							information = information + " (Windows XP)";
						}
					}
					else if (versionMinor == 2) {
						if (build == 3790) information = information + " (Windows XP 64-bit)";
					}
				}
				else if (versionMajor == 6) {
					if (versionMinor == 0) {
						if (build == 6000) {
							information = information + " (Vista / Win2008Server)";
						}
					}
					else if (versionMinor == 1) {
						if (build >= 7600) {
							information = information + " (Windows 7 / Win2008Server R2)";
						}
					}
					else if (versionMinor == 2) information = information + " (Windows 8 / Win2012Server)";
					else if (versionMinor == 3) information = information + " (Windows 8.1 / Win2012Server R2)";
				}
					else if (versionMajor == 10) information = information + " (Windows 10)";
			}

			return information;
		}

		string GetInformationIpAddress() {
			string hostname = "";
			// A host name failure is logged through SaveErrorLogEntry and gives "".
			try { hostname = System.Net.Dns.GetHostName()	; } catch (Exception error) {
				DateTime dateTime = DateTime.Now;
				SaveErrorLogEntry (dateTime, "Exception on System::Net::Dns::GetHostName()", error.Message);
				return "";
			}
			System.Net.IPHostEntry myHost = System.Net.Dns.GetHostEntry (hostname);
			for (short a = 0; a < myHost.AddressList.Length; a++) {
				string ipAddress = myHost.AddressList[a].ToString();
				if (ipAddress == "127.0.0.1") return "";
				string ipAddressSplit = ipAddress.Replace (".", " ");
				if (CountWords (ipAddressSplit) == 4) {
					string[] oktets = new string[4];
					oktets = GetWords (ipAddressSplit);
					if (oktets[0].Length < 4 && oktets[1].Length < 4 && oktets[2].Length < 4 && oktets[3].Length < 4) {
						try {
							if (Convert.ToInt16 (oktets[0]) < 1000 && Convert.ToInt16 (oktets[1]) < 1000 && Convert.ToInt16 (oktets[2]) < 1000 && Convert.ToInt16 (oktets[3]) < 1000) {
								return ipAddress;
							}
						} catch (Exception error) {}
					}
				}
			}
			return "";
		}

		/// <summary>
		/// Null gives "". Apostrophes become an acute accent and braces become parentheses before
		/// the text is cut to maxLength characters.
		/// </summary>
		string ProperSqlString (string text, int maxLength) {
			if (text == null) return "";
			text = text.Replace ("'", "´");
			text = text.Replace ("'", "´");
			text = text.Replace ("{", "(");
			text = text.Replace ("}", ")");
			if (text.Length > maxLength) text = text.Substring (0, maxLength);
			return text;
		}

		string ProperSqlString (string text) {
			// The large limit means the text is in practice never truncated.
			return ProperSqlString (text, 999999999);
		}

		/// <summary>
		/// Discount is a percentage turned into a factor, so 10 gives 0.9. With billIntervallDays
		/// below 1, billIntervall is counted in months of a yearly price, otherwise in days over
		/// 366. Example: price 1200, amount 1, discount 10 and 30 days gives 88.52459, rounded to
		/// 88.52.
		/// </summary>
		double CalculateAgreementPrice (double price, double amount, double discount, double billIntervall, double billIntervallDays) {
			discount = (100 - discount) / 100;
			double value;
			if (billIntervallDays < 1) value = amount * billIntervall * price * discount / 12;
			else value = amount * billIntervallDays * price * discount / 366;
			// Rounds to two decimals through Int64; Convert.ToInt64 rounds halves to even.
			return Convert.ToDouble (Convert.ToInt64 (value * 100)) / 100;
		}

		double CalculatePriceInclVat (double price, double vat) {
			// Example: price 100 and VAT 25 gives 125. It is not rounded.
			return (vat + 100) * price / 100;
		}

		double CalculatePriceExclVat (double priceIncl, double vat) {
			// Reverses CalculatePriceInclVat: 125 with VAT 25 gives 0.8 * 125 = 100. It is not
			// rounded.
			return (100 / (vat + 100)) * priceIncl;
		}

		double CalculateVat (double price, double vat) {
			// Unlike the two methods above, the VAT amount is rounded to two decimals.
			return Convert.ToDouble (Convert.ToInt64 (price * vat / 100 * 100)) / 100;
		}

		double CalculateServicePrice (double price, double amount, double discount) {
			// Example: price 19.99, amount 3 and discount 15 gives 50.9745, rounded to 50.97.
			return Convert.ToDouble (Convert.ToInt64 (price * amount * ((100 - discount) / 100) * 100)) / 100;
		}

		/// <summary>
		/// Returns a new array, length plus increase, with the old items copied first. New slots
		/// are set to "" instead of null. The sibling methods below do the same for other element
		/// types.
		/// </summary>
		string[] IncreaseStringArray (string[] oldArray, int increase) {
			int length = oldArray.Length;
			string[] newArray = new string[length + increase];
			for (int a = 0; a < oldArray.Length; a++) {
				newArray[a] = oldArray[a];
			}
			for (int a = oldArray.Length; a < newArray.Length; a++) {
				newArray[a] = "";
			}
			return newArray;
		}

		int[] IncreaseInt32Array (int[] oldArray, int increase) {
			int length = oldArray.Length;
			int[] newArray = new int[length + increase];
			for (int a = 0; a < oldArray.Length; a++) {
				newArray[a] = oldArray[a];
			}
			for (int a = oldArray.Length; a < newArray.Length; a++) {
				newArray[a] = 0;
			}
			return newArray;
		}

		short[] IncreaseInt16Array (short[] oldArray, int increase) {
			int length = oldArray.Length;
			short[] newArray = new short[length + increase];
			for (int a = 0; a < oldArray.Length; a++) {
				newArray[a] = oldArray[a];
			}
			for (int a = oldArray.Length; a < newArray.Length; a++) {
				newArray[a] = 0;
			}
			return newArray;
		}

		long[] IncreaseInt64Array (long[] oldArray, int increase) {
			int length = oldArray.Length;
			long[] newArray = new long[length + increase];
			for (int a = 0; a < oldArray.Length; a++) {
				newArray[a] = oldArray[a];
			}
			for (int a = oldArray.Length; a < newArray.Length; a++) {
				newArray[a] = 0;
			}
			return newArray;
		}

		bool[] IncreaseBooleanArray (bool[] oldArray, int increase) {
			int length = oldArray.Length;
			bool[] newArray = new bool[length + increase];
			for (int a = 0; a < oldArray.Length; a++) {
				newArray[a] = oldArray[a];
			}
			for (int a = oldArray.Length; a < newArray.Length; a++) {
				newArray[a] = false;
			}
			return newArray;
		}

		DateTime[] IncreaseDateArray (DateTime[] oldArray, int increase) {
			int length = oldArray.Length;
			DateTime[] newArray = new DateTime[length + increase];
			for (int a = 0; a < oldArray.Length; a++) {
				newArray[a] = oldArray[a];
			}
			for (int a = oldArray.Length; a < newArray.Length; a++) {
				// New date slots hold the time of the call, not DateTime.MinValue.
				newArray[a] = DateTime.Now;
			}
			return newArray;
		}

		double[] IncreaseDoubleArray (double[] oldArray, int increase) {
			int length = oldArray.Length;
			double[] newArray = new double[length + increase];
			for (int a = 0; a < oldArray.Length; a++) {
				newArray[a] = oldArray[a];
			}
			for (int a = oldArray.Length; a < newArray.Length; a++) {
				newArray[a] = 0;
			}
			return newArray;
		}

		/// <summary>
		/// An agreement that has not been canceled ends length*100 months after the start.
		/// </summary>
		DateTime GetLastOrderAgreementEndDate (DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime) {
			if (canceled == false) return agreementStart.AddMonths (length * 100);

			short tries;
			// For a canceled agreement, the notice ends cancelTime months after cancelDate. The
			// loop moves the end forward in whole periods of length months from the start until it
			// is on or after that date. Example: start Jan 1, length 12, notice ending Jun 1 of
			// the second year gives Jan 1 of the third year.
			DateTime tempDate = agreementStart.AddMonths (length);
			DateTime cancelDateTemp = cancelDate.AddMonths (cancelTime);
			// The loop always runs 999 times, so the end is at most start plus length*1000 months.
			// With length 0 it stays at the start.
			for (tries = 0; tries < 999; tries++) {
				if (cancelDateTemp > tempDate) tempDate = agreementStart.AddMonths (length * (tries + 2));
			}
			return tempDate;
		}

		void NoUserAccessMessage() {
			string message;
			// Any language code other than the four listed gets the final message.
			if (selectedLanguage == "en") message = "The user has no permission.";
			else if (selectedLanguage == "no") message = "Brukeren mangler tillatelse.";
			else if (selectedLanguage == "de") message = "Brugeren mangler tilladelse.";
			else if (selectedLanguage == "fi") message = "Käyttäjälle puuttuu lupa.";
			else message = "Användaren saknar behörighet.";
			MessageBox.Show (message, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		/// <summary>
		/// Makes readable words from an address. Text without a dot is returned unchanged. Dots
		/// become spaces, everything from the first '@' is cut, and only words longer than 4
		/// characters without ':', '/' or ',' are kept.
		/// </summary>
		string GetStringFromInternetAddress (string address) {
			string beginAddress = address;
			if (address.Contains (".") == false) return address;
			address = address.Replace (".", " ");
			for (short a = 0; a < address.Length; a++) {
				if (address.Substring (a, 1) == "@") {
					address = address.Substring (0, a);
					break;
				}
			}
			if (string.IsNullOrEmpty (address.Trim())) return beginAddress;
			string[] parts = GetWords (address, " ");
			string totalAddress = "";
			for (short a = 0; a < parts.Length; a++) {
				if (parts[a].Length > 4 && parts[a].Contains (":") == false && parts[a].Contains ("/") == false && parts[a].Contains (",") == false) {
					if (totalAddress != "") totalAddress = totalAddress + " ";
					totalAddress = totalAddress + parts[a];
				}
			}
			if (totalAddress == "") return beginAddress;
			return totalAddress;
		}

		/// <summary>
		/// Appends three length-prefixed strings (time, internal text, exception text) to
		/// ErrorLog.bin in binDirectory. Readers must read them back in that order with
		/// BinaryReader.ReadString.
		/// </summary>
		bool SaveErrorLogEntry (DateTime dateTime, string internalError, string exceptionError) {
			System.IO.FileStream binaryStreamError = null;
			System.IO.BinaryWriter binaryWorkerError;
			// Retries up to maxSaveAttempts times, sleeping timeBetweenSaveLoad milliseconds
			// between failures, and returns true on the first success.
			for (int tries = 0; tries < maxSaveAttempts; tries++) {
				try {
					binaryStreamError = new System.IO.FileStream (binDirectory + "ErrorLog.bin", System.IO.FileMode.Append);
					binaryWorkerError = new System.IO.BinaryWriter (binaryStreamError);
					binaryWorkerError.Write (dateTime.ToString());
					binaryWorkerError.Write (internalError);
					binaryWorkerError.Write (exceptionError);
					// Closing the stream flushes the written data and frees the file for the next
					// writer.
					binaryStreamError.Close();
					return true;
				} catch (Exception error) {
					// Closing in the catch frees the file handle before the next attempt. With no
					// stream yet, the close fails and is ignored.
					try { binaryStreamError.Close(); } catch (Exception error2) {}
					System.Threading.Thread.Sleep (timeBetweenSaveLoad);
				}
			}
			try { binaryStreamError.Close(); } catch (Exception error) {}
			return false;
		}

		public void ProcessStart() {
			// Pair each call with ProcessStop, or the wait cursor stays on the form.
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
		}

		public void ProcessStop() {
			this.Cursor = System.Windows.Forms.Cursors.Default;
		}

		double GetRoundOffValue (string currency, double dblPriceIncl, double dblPriceExcl, double dblVat) {
			bool break1 = true;
			string breakSeparator = "";
			double decimalNumber = 1.2;
			string decimalKey = Convert.ToString (decimalNumber);
			if (decimalKey.Contains (",") == break1) breakSeparator = ",";
			if (decimalKey.Contains (".") == break1) breakSeparator = ".";
			dblVat = Convert.ToDouble (ConvertToPrice (currency, dblVat.ToString (), false, false).Replace (",", breakSeparator).Replace (".", breakSeparator));
			dblPriceExcl = Convert.ToDouble (ConvertToPrice (currency, dblPriceExcl.ToString (), false, false).Replace (",", breakSeparator).Replace (".", breakSeparator));
			// The round-off is the ConvertToPrice-adjusted price including VAT minus the adjusted
			// VAT and the adjusted price excluding VAT.
			double dblRoundOff = Convert.ToDouble (ConvertToPrice (currency, dblPriceIncl.ToString (), true, false).Replace (",", breakSeparator).Replace (".", breakSeparator)) - dblVat - dblPriceExcl;

			// A non-zero round-off is moved 0.00001 further from zero. Zero is returned unchanged.
			if (dblRoundOff > 0) dblRoundOff = dblRoundOff + 0.00001;
			else if (dblRoundOff < 0) dblRoundOff = dblRoundOff - 0.00001;
			return dblRoundOff;
		}

		bool CheckValidInternetCharacters (string @string, bool email) {
			bool thisTrue = true;
			// Each character becomes one ASCII byte, and the string passes only if every byte is
			// in the accepted set. Byte 64 is accepted only when email is true. An empty string
			// gives true.
			byte[] asciiBytes = System.Text.Encoding.ASCII.GetBytes (@string);
			byte asciiChar;
			for (int a = 0; a < asciiBytes.Length; a++) {
				asciiChar = asciiBytes[a];
				if (asciiChar == 46 || (asciiChar > 64 && asciiChar < 91) || (asciiChar > 96 && asciiChar < 123) || (asciiChar > 47 && asciiChar < 58) || asciiChar == 33 || (asciiChar > 34 && asciiChar < 40) || asciiChar == 42 || asciiChar == 43 || asciiChar == 45 || asciiChar == 47 || asciiChar == 61 || asciiChar == 63 || (email == thisTrue && asciiChar == 64) || (asciiChar > 93 && asciiChar < 97) || (asciiChar > 122 && asciiChar < 127) || asciiChar == 140 || asciiChar == 142 || asciiChar == 156 || asciiChar == 158 || asciiChar == 159 || asciiChar > 191) {
				}
				else {
					return false;
				}
			}
			return true;
		}

		bool CheckValidInternetCharacters (string @string) {
			return CheckValidInternetCharacters (@string, true);
		}

		void NumericUpDownSetIncrement(NumericUpDown numericUpDown) {
			int incrementLimit01 = 20;
			int numberChangeLimit01 = 1;
			int incrementLimit02 = 200;
			int numberChangeLimit02 = 10;
			int incrementLimit03 = 2000;
			int numberChangeLimit03 = 100;
			int incrementLimit04 = 20000;
			int numberChangeLimit04 = 1000;
			int incrementLimit05 = 200000;
			int numberChangeLimit05 = 10000;

			// The step grows with the value: below 20 it is 1, below 200 it is 10, and so on up to
			// 10000 below 200000. Example: 350 gives 100. At 200000 or more the increment is left
			// unchanged.
			if (numericUpDown.Value < incrementLimit01) numericUpDown.Increment = numberChangeLimit01;
			else if (numericUpDown.Value < incrementLimit02) numericUpDown.Increment = numberChangeLimit02;
			else if (numericUpDown.Value < incrementLimit03) numericUpDown.Increment = numberChangeLimit03;
			else if (numericUpDown.Value < incrementLimit04) numericUpDown.Increment = numberChangeLimit04;
			else if (numericUpDown.Value < incrementLimit05) numericUpDown.Increment = numberChangeLimit05;
		}

		void ValidateLabelChange (Label label) {
			// Marks the label as edited with the shared colorChangedText color.
			label.ForeColor = colorChangedText;
		}

		void ValidateDateTimePickerChange (DateTimePicker dateTimePicker) {
			// Only the calendar colors change; the text in the closed picker keeps its color.
			dateTimePicker.CalendarTitleForeColor = colorChangedText;
			dateTimePicker.CalendarForeColor = colorChangedText;
		}

		/// <summary>
		/// Trims the text and strips leading zeros: "0070" gives "70" and "000" gives "". The loop
		/// is bounded by the starting length.
		/// </summary>
		string RemoveInitialZeros (string @string) {
			@string = @string.Trim();

			short tries;
			short maxTries = (short) @string.Length;
			for (tries = 0; tries < maxTries; tries++) {
				if (@string.Length > 0 && @string.Substring (0, 1) == "0") {
					@string = @string.Substring (1, @string.Length - 1);
				}
				else break;
			}
			return @string;
		}
	}
}
