/*
 * Helpers for the BillDivide form: fitting a window to the screens, pulling numbers out of typed
 * text, computing mod-11 check digits, price and VAT arithmetic rounded to two decimals, growing
 * arrays, reselecting list view rows, appending error log records and describing the host. The
 * methods share form fields rather than passing state: selectedLanguage picks message text,
 * autoScaleRatioX/Y drive minimum-size scaling, and binDirectory, maxSaveAttempts and
 * timeBetweenSaveLoad control the log writer. Most helpers come as overload families in which the
 * shorter overloads only fill in defaults and forward to the fullest one.
 */
namespace Ekonomi
{
	using System;

	using System.Windows.Forms;

	using System.Threading;

	using System.IO;

	using System.Drawing;



	public partial class BillDivide : Form
	{

		/// <summary>
		/// Keeps the form inside the desktop, then shrinks it to fit, then raises its minimum size
		/// when the display is scaled. Screen width is summed across all monitors, while height
		/// comes from the primary monitor's working area only, with 700 as the fallback when no
		/// screen reports itself as primary.
		/// </summary>
		private void CheckFormValues(Form form, double ratioX, double ratioY)
		{
			int bytResult;
			string strMessage;
			int intScreenWidth = 700;
			int intScreenHeight = 700;
			int intWorkAreaWidth = 0;
			// Summing every monitor's working width treats side-by-side monitors as one wide
			// strip. A form sitting on a second monitor to the right therefore counts as inside.
			foreach (Screen screen in Screen.AllScreens)
			{
				if (screen.Primary == true)
				{
					intScreenWidth = screen.WorkingArea.Width;
					intScreenHeight = screen.WorkingArea.Height;
				}
				intWorkAreaWidth = screen.WorkingArea.Width + intWorkAreaWidth;
			}
			// The +3 means a form whose top-left corner is within 3 pixels of the far edge is
			// still treated as off the desktop. The user is asked in the selected language before
			// it is moved back to (3,3).
			if (intWorkAreaWidth < form.Location.X + 3 || intScreenHeight < form.Location.Y + 3)
			{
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
				else
				{
					strMessage = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
				}
				// Answering No leaves the method at once, so none of the edge, size or
				// minimum-size adjustments below run either.
				if (MessageBox.Show(this, strMessage, GetMessageTitle(strMessage), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				{
					return;
				}
				form.Location = new Point(3, 3);
			}
			// Slides the form left so its right edge meets the summed width, never closer than 3
			// pixels to the left edge. Example: width 1920 and form 800 wide at X 1500 gives X
			// 1120.
			if (form.Width + form.Location.X > intWorkAreaWidth)
			{
				bytResult = intWorkAreaWidth - form.Width;
				if (bytResult < 3)
				{
					bytResult = 3;
				}
				form.Location = new Point(bytResult, form.Location.Y);
			}
			if (form.Height + form.Location.Y > intScreenHeight)
			{
				bytResult = intScreenHeight - form.Height;
				if (bytResult < 3)
				{
					bytResult = 3;
				}
				form.Location = new Point(form.Location.X, bytResult);
			}
			// A form left of or above the virtual screen origin is moved to 3 on that axis. This
			// can happen with monitors placed at negative coordinates.
			if (form.Location.X < SystemInformation.VirtualScreen.Left)
			{
				form.Location = new Point(3, form.Location.Y);
			}
			if (form.Location.Y < SystemInformation.VirtualScreen.Top)
			{
				form.Location = new Point(form.Location.X, 3);
			}
			// A form wider or taller than the available area is shrunk to the area minus 6 pixels,
			// but never below its MinimumSize.
			if (form.Width > intWorkAreaWidth)
			{
				bytResult = intWorkAreaWidth - 6;
				if (bytResult < form.MinimumSize.Width)
				{
					bytResult = form.MinimumSize.Width;
				}
				form.Size = new Size(bytResult, form.Height);
			}
			if (form.Height > intScreenHeight)
			{
				bytResult = intScreenHeight - 6;
				if (bytResult < form.MinimumSize.Height)
				{
					bytResult = form.MinimumSize.Height;
				}
				form.Size = new Size(form.Width, bytResult);
			}
			// The minimum-size adjustment runs only when the display is scaled up, and is skipped
			// for forms whose minimum and maximum sizes are equal in both directions.
			if ((autoScaleRatioX > 1) || (autoScaleRatioY > 1))
			{
				if ((form.MinimumSize.Width == form.MaximumSize.Width) && (form.MinimumSize.Height == form.MaximumSize.Height))
				{
				}
				else
				{
					// Only part of the extra scale is applied: ratioX and ratioY say what share of
					// it to use. Example: autoScaleRatioX 1.5 with the default ratioX 0.25 gives
					// 1.125, so a 400-pixel minimum width becomes 450.
					double ratioMinMaxX = (autoScaleRatioX - 1) * ratioX + 1;
					double ratioMinMaxY = (autoScaleRatioY - 1) * ratioY + 1;
					int intMinWidth = form.MinimumSize.Width;
					int intMinHeight = form.MinimumSize.Height;
					if (form.MinimumSize.Width != form.MaximumSize.Width)
					{
						intMinWidth = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * ratioMinMaxX);
						// The scaled minimum is capped at MaximumSize, except when the maximum is
						// 0, meaning no maximum is set.
						if (intMinWidth > form.MaximumSize.Width)
						{
							if (form.MaximumSize.Width > 0)
							{
								intMinWidth = form.MaximumSize.Width;
							}
						}
					}
					if (form.MinimumSize.Height != form.MaximumSize.Height)
					{
						intMinHeight = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * ratioMinMaxY);
						if (intMinHeight > form.MaximumSize.Height)
						{
							if (form.MaximumSize.Height > 0)
							{
								intMinHeight = form.MaximumSize.Height;
							}
						}
					}
					form.MinimumSize = new Size(intMinWidth, intMinHeight);
				}
			}
		}

		/// <summary>
		/// The defaults apply a quarter of the horizontal and half of the vertical extra scale to
		/// the minimum size.
		/// </summary>
		private void CheckFormValues(Form form)
		{
			CheckFormValues(form, 0.25, 0.5);
		}

		/// <summary>
		/// Returns a mod-11 check digit as text: "0" when the weighted sum divides by 11, charX
		/// when the check value works out to 10, and otherwise the digit 1–9. Both inputs are first
		/// passed through OnlyKeepNumbersInString, and an empty number gives "".
		/// </summary>
		private string GetMod11(string number, string multipliers, string charX)
		{
			multipliers = OnlyKeepNumbersInString(multipliers);
			number = OnlyKeepNumbersInString(number);
			if (string.IsNullOrEmpty(number))
			{
				return "";
			}
			// The weight string is doubled until it is at least as long as the number, so a short
			// weight pattern repeats. Example: weights "432" for a 7-digit number become
			// "432432432432".
			if (multipliers.Length > 0)
			{
				for (int intMod11 = 0; multipliers.Length < number.Length; intMod11++)
				{
					multipliers = multipliers + multipliers;
				}
			}
			int[] intBoth = new int[number.Length];
			for (int i = 0, loopTo1 = intBoth.Length; i < loopTo1; i++)
			{
				intBoth[i] = 0;
			}
			// Digits are stored right to left, so index 0 holds the last digit. Weights, whether
			// the built-in ones or the supplied ones, therefore start from the rightmost digit.
			for (int intMod11 = 0, loopTo2 = number.Length; intMod11 < loopTo2; intMod11++)
			{
				intBoth[intMod11] = Convert.ToInt32(number.Substring(number.Length - intMod11 - 1, 1));
			}
			byte bytMod11Multiplier = 2;
			int intMod11Total = 0;
			if (multipliers == "")
			{
				// Built-in weights run 2,3,4,5,6,7 from the rightmost digit and then start again
				// at 2.
				for (int intMod11 = 0; intMod11 < intBoth.Length; intMod11++)
				{
					intMod11Total = intBoth[intMod11] * bytMod11Multiplier + intMod11Total;
					bytMod11Multiplier++;
					if (bytMod11Multiplier <= 7)
					{
					}
					else
					{
						bytMod11Multiplier = 2;
					}
				}
			}
			else
			{
				// With supplied weights, the first weight character multiplies the rightmost
				// digit, the second multiplies the next one to the left, and so on.
				for (int i = 0, loopTo3 = intBoth.Length; i < loopTo3; i++)
				{
					intMod11Total = Convert.ToInt32(multipliers.Substring(i, 1)) * intBoth[i] + intMod11Total;
				}
			}
			// The remainder is found as the fraction left over after dividing by 11. The ±0.001
			// test treats a fraction of about zero as an exact multiple of 11.
			double dblMod11Result = Convert.ToDouble(intMod11Total) / 11D;
			double dblMod11 = dblMod11Result - Convert.ToDouble(intMod11Total / 11);
			if (dblMod11 < 0.001D && dblMod11 > -0.001D)
			{
				return "0";
			}
			else
			{
				// Example: "123" gives 3·2 + 2·3 + 1·4 = 16. 16/11 leaves a fraction of 0.4545,
				// which is a remainder of 5, so 11 − 5 = 6 is returned as "6". A remainder of 1
				// gives 10, which returns charX.
				dblMod11 = 11D - dblMod11 * 11D;
				if (Convert.ToInt16(dblMod11) == 10)
				{
					return charX;
				}
				else
				{
					return Convert.ToInt16(dblMod11).ToString();
				}
			}
		}

		private string GetMod11(string number, string multipliers)
		{
			return GetMod11(number, multipliers, "X");
		}

		private string GetMod11(string number)
		{
			return GetMod11(number, "", "X");
		}

		/// <summary>
		/// Max 0 means no clamping, so the result is only the filtered digits, with a leading minus
		/// kept if allowed.
		/// </summary>
		private string GetIntFromString(string @string, bool allowNegative)
		{
			return GetIntFromString(@string, allowNegative, 0L);
		}

		private string GetIntFromString(string @string)
		{
			return GetIntFromString(@string, false, 0L);
		}

		/// <summary>
		/// Keeps only digits, plus a leading minus when min is negative or allowNegative is true. The minus is accepted only
		/// at position 0 of the trimmed text, so "-12" keeps it but " x-12" does not.
		/// </summary>
		private string GetIntFromString(string @string, bool allowNegative, long max, long min)
		{
			string strChar;
			string strInt;
			short n;
			n = 0;
			bool blnAllowNegative;
			if (min < 0L || allowNegative == true)
			{
				blnAllowNegative = true;
			}
			else
			{
				blnAllowNegative = false;
			}
			@string = @string.Trim();
			strInt = "";
			for (n = 0; n < @string.Length; n++)
			{
				strChar = @string.Substring(n, 1);
				// The minus is tested against the index in the trimmed text, so "abc-45" keeps
				// only "45".
				if ((strChar == "0") || (strChar == "1") || (strChar == "2") || (strChar == "3") || (strChar == "4") || (strChar == "5") || (strChar == "6") || (strChar == "7") || (strChar == "8") || (strChar == "9") || (strChar == "-" && blnAllowNegative == true && n == 0))
				{
					strInt = strInt + strChar;
				}
			}

			//If allowed, limit the size
			if (max > 0L || min < 0L)
			{
				long lngInt = 0L;
				try
				{
					// Text that cannot be parsed, such as "" or a lone "-", leaves the value at 0,
					// so the clamped result is "0" and never empty.
					lngInt = Convert.ToInt64(strInt);
				}
				catch (Exception)
				{
				}
				// Example: "250" with max 100 and min 0 returns "100", and "-30" with min −50
				// stays "-30".
				if (lngInt > max)
				{
					lngInt = max;
				}
				else if (lngInt < min)
				{
					lngInt = min;
				}
				strInt = Convert.ToString(lngInt);
			}
			return strInt;
		}

		/// <summary>
		/// With negatives allowed the range is symmetric, −max to max. Otherwise it is 0 to max.
		/// </summary>
		private string GetIntFromString(string @string, bool allowNegative, long max)
		{
			if (allowNegative == true)
			{
				return GetIntFromString(@string, allowNegative, max, -max);
			}
			else
			{
				return GetIntFromString(@string, allowNegative, max, 0);
			}
		}

		private string GetDoubleFromString(string @string, bool allowNegative)
		{
			return GetDoubleFromString(@string, allowNegative, 0D);
		}

		private string GetDoubleFromString(string @string)
		{
			return GetDoubleFromString(@string, false);
		}

		/// <summary>
		/// Keeps digits, a leading minus when allowed and only the first "," or "." found. Example:
		/// "1.234,5" becomes "1.2345". Without a max the text is returned with whichever separator
		/// it had.
		/// </summary>
		private string GetDoubleFromString(string @string, bool allowNegative, double max)
		{
			string strChar;
			string strDouble;
			double dblDouble;
			short n;
			string strDouble2;
			bool blnFoundSeperator;
			blnFoundSeperator = false;
			@string = @string.Trim();

			strDouble = "";
			for (n = 0; n < @string.Length; n++)
			{
				strChar = @string.Substring(n, 1);
				// Once either separator has been kept, every later "," or "." is dropped, whether
				// it is the same character or the other one.
				if ((strChar == "0") || (strChar == "1") || (strChar == "2") || (strChar == "3") || (strChar == "4") || (strChar == "5") || (strChar == "6") || (strChar == "7") || (strChar == "8") || (strChar == "9") || 
					(strChar == "-" && allowNegative == true && n == 0) || 
					((strChar == ",") || (strChar == ".")) && blnFoundSeperator == false)
				{
					strDouble = strDouble + strChar;
					if (strChar == ",") 
					{
						blnFoundSeperator = true;
					}
					if (strChar == ".") 
					{
						blnFoundSeperator = true;
					}
				}
			}

			// If allowed, limit the size
			if (max != 0D)
			{
				// Formatting 12.34 shows which decimal separator the current culture uses, and the
				// kept separator is rewritten to match before parsing.
				double passdoubleValue = 12.34D;
				strDouble2 = Convert.ToString(passdoubleValue);
				if (strDouble2.Contains(","))
				{
					strDouble = strDouble.Replace(".", ",");
				}
				else if (strDouble2.Contains("."))
				{
					strDouble = strDouble.Replace(",", ".");
				}

				dblDouble = 0D;
				try
				{
					// Unparseable text, such as "" or "-", counts as 0 before clamping.
					dblDouble = Convert.ToDouble(strDouble);
				}
				catch (Exception)
				{
				}
				// The value is clamped to [−max, max] when negatives are allowed and to [0, max]
				// otherwise, then formatted again in the current culture.
				if (dblDouble > max)
				{
					dblDouble = max;
				}
				if (allowNegative == true)
				{
					if (dblDouble < -max)
					{
						dblDouble = -max;
					}
				}
				else if (allowNegative == false)
				{
					if (dblDouble < 0)
					{
						dblDouble = 0;
					}
				}
				strDouble = Convert.ToString(dblDouble);
			}
			return strDouble;
		}

		/// <summary>
		/// Text under 12 characters must parse as an Int64 greater than zero. Longer text is
		/// checked only in 10-character pieces, each of which must parse on its own.
		/// </summary>
		private bool CheckIntString(string @string)
		{
			if (@string.Length < 12)
			{
				try
				{
					if (Convert.ToInt64(@string) > 0L)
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
			// The 21 padding zeros make sure the last piece can always be read in full. Example:
			// 25 characters gives 3 pieces, covering characters 0–9, 10–19 and 20–29, where the
			// last five of the third piece are padding.
			int intMulti = @string.Length / 10 + 1;
			@string = @string + "000000000000000000000";
			for (int i = 0, loopTo = intMulti - 1; i <= loopTo; i++)
			{
				string strPart = @string.Substring(i * 10, 10);
				try
				{
					Convert.ToInt64(strPart);
				}
				catch (Exception)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Removes every selected row and then selects the row that took the place of the lowest
		/// removed one, or the last row if that index is now past the end. If nothing was selected,
		/// the last row ends up selected.
		/// </summary>
		private void RemoveSelectedItems(ListView listView)
		{
			int intDeleted = listView.Items.Count - 1;
			// Walking from the end means a RemoveAt never shifts rows that have not been visited
			// yet.
			for (int intCounter = listView.Items.Count - 1, loopTo = 0; intCounter >= loopTo; intCounter += -1)
			{
				if (listView.Items[intCounter].Selected == true)
				{
					if (intCounter >= intDeleted)
					{
						intDeleted = intDeleted;
					}
					else
					{
						intDeleted = intCounter;
					}
					listView.Items.RemoveAt(intCounter);
				}
			}
			// Example: with rows 0–4 and rows 1 and 3 removed, the lowest removed index is 1. Row
			// 1, originally row 2, is selected and the list takes focus.
			if (listView.Items.Count >= 1)
			{
				if (listView.Items.Count - 1 < intDeleted)
				{
					listView.Items[listView.Items.Count - 1].Selected = true;
				}
				else
				{
					listView.Items[intDeleted].Selected = true;
				}
				listView.Select();
			}
		}

		/// <summary>
		/// Builds text such as "Win32NT 6.1.0.7601 (Windows 7 / Win2008Server R2)". The parts are
		/// written in the order major.minor.revision.build.
		/// </summary>
		private string GetInformationOsVersion()
		{
			string strResult;
			System.PlatformID enumOs = Environment.OSVersion.Platform;
			if (enumOs == System.PlatformID.Win32NT)
			{
				strResult = "Win32NT";
			}
			else if (enumOs == System.PlatformID.Win32S)
			{
				strResult = "Win32S";
			}
			else if (enumOs == System.PlatformID.Win32Windows)
			{
				strResult = "Win32Windows";
			}
			else
			{
				// Any platform value other than the three Win32 ones is labelled "WinCE".
				strResult = "WinCE";
			}
			System.Version version = Environment.OSVersion.Version;
			if ((version != null))
			{
				short bytBuild = (short)version.Build;
				short bytMajor = (short)version.Major;
				short bytMinor = (short)version.Minor;
				// The revision comes from the OS version and is kept as int.
				int bytRevision = version.Revision;
				// Build, major and minor are cast to short before formatting, and the friendly
				// name below is chosen from the same short values.
				strResult = strResult + " " + Convert.ToString(bytMajor) + "." + Convert.ToString(bytMinor) + "." + Convert.ToString(bytRevision) + "." + Convert.ToString(bytBuild);
				if (bytMajor == 4)
				{
					if (bytMinor == 1)
					{
						strResult = strResult + " (WinNT)";
					}
					else if (bytMinor == 10)
					{
						strResult = strResult + " (Windows 98)";
					}
					else if (bytMinor == 90)
					{
						strResult = strResult + " (Windows Me)";
					}
				}
				else if (bytMajor == 5)
				{
					if (bytMinor == 0)
					{
						strResult = strResult + " (Windows 2000)";
					}
					else if (bytMinor == 1)
					{
						if (bytBuild == 2600)
						{
							strResult = strResult + " (Windows XP)";
						}
					}
					else if (bytMinor == 2)
					{
						if (bytBuild == 3790)
						{
							strResult = strResult + " (Windows XP 64-bit)";
						}
					}
				}
				else if (bytMajor == 6)
				{
					if (bytMinor == 0)
					{
						if (bytBuild == 6000)
						{
							strResult = strResult + " (Vista / Win2008Server)";
						}
					}
					else if (bytMinor == 1)
					{
						if (bytBuild >= 7600)
						{
							strResult = strResult + " (Windows 7 / Win2008Server R2)";
						}
					}
					else if (bytMinor == 2)
					{
						strResult = strResult + " (Windows 8 / Win2012Server)";
					}
					else if (bytMinor == 3)
					{
						strResult = strResult + " (Windows 8.1 / Win2012Server R2)";
					}
				}
				else if (bytMajor == 10)
				{
					strResult = strResult + " (Windows 10)";
				}
			}
			return strResult;
		}

		/// <summary>
		/// Returns the first host address that splits into four dot-separated numbers, each under
		/// 1000. It returns "" when the host name cannot be read, in which case the error is
		/// logged, or when no address fits.
		/// </summary>
		private string GetInformationIpAddress()
		{
			string strComputerName = "";
			try
			{
				strComputerName = System.Net.Dns.GetHostName();
			}
			catch (Exception ex)
			{
				DateTime passdateTime = DateTime.Now;
				SaveErrorLogEntry(passdateTime, "Exception on System::Net::Dns::GetHostName()", ex.Message);
				return "";
			}


			System.Net.IPHostEntry ipHost = System.Net.Dns.GetHostEntry(strComputerName);
			short n;
			for (n = 0; n < ipHost.AddressList.Length; n++)
			{
				string strAddress = ipHost.AddressList[n].ToString();
				if (strAddress == "127.0.0.1")
				{
					return "";
				}
				// Dots become spaces so the address can be split with the word helpers into four
				// parts.
				string strIpAddress = strAddress.Replace(".", " ");
				if (CountWords(strIpAddress) == 4)
				{
					string[] strSubString;
					strSubString = new string[4];
					strSubString = GetWords(strIpAddress);
					if (strSubString[0].Length < 4 && strSubString[1].Length < 4 && strSubString[2].Length < 4 && strSubString[3].Length < 4)
					{
						try
						{
							if (Convert.ToInt16(strSubString[0]) < 1000 && Convert.ToInt16(strSubString[1]) < 1000 && Convert.ToInt16(strSubString[2]) < 1000 && Convert.ToInt16(strSubString[3]) < 1000)
							{
								return strAddress;
							}
						}
						catch (Exception)
						{

							//Hopp
						}
					}
				}
			}
			return "";
		}

		/// <summary>
		/// Replaces the apostrophe with an acute accent and curly braces with parentheses, then
		/// cuts the text to maxLength. Null returns "".
		/// </summary>
		private string ProperSqlString(string text, int maxLength)
		{
			if (text == null)
			{
				return "";
			}
			else
			{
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
		}

		private string ProperSqlString(string text)
		{
			// The very large limit means in practice no text is cut.
			return ProperSqlString(text, 999999999);
		}

		/// <summary>
		/// The discount is a percentage. When billIntervallDays is below 1, billIntervall counts
		/// months out of 12; otherwise the day count is taken out of 366. Example: price 1200,
		/// amount 2, discount 10, 3 months gives 2·3·1200·0.9/12 = 540.
		/// </summary>
		private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
		{
			discount = (100D - discount) / 100D;
			double dblPrice;
			if (billIntervallDays < 1D)
			{
				dblPrice = amount * billIntervall * price * discount / 12D;
			}
			else
			{
				dblPrice = amount * billIntervallDays * price * discount / 366D;
			}
			// Multiplying by 100, converting to Int64, which rounds to the nearest whole number,
			// and dividing by 100 rounds to two decimals.
			return Convert.ToDouble(Convert.ToInt64(dblPrice * 100D)) / 100D;
		}

		/// <summary>
		/// Example: price 100 at 25 VAT gives 125.
		/// </summary>
		private double CalculatePriceInclVat(double price, double vat)
		{
			return (vat + 100D) * price / 100D;
		}

		/// <summary>
		/// Reverses CalculatePriceInclVat. Example: 125 at 25 VAT gives 100. The result is not
		/// rounded.
		/// </summary>
		private double CalculatePriceExclVat(double priceIncl, double vat)
		{
			return 100D / (vat + 100D) * priceIncl;
		}

		/// <summary>
		/// The VAT amount is rounded to two decimals. Example: 99.99 at 25 is 24.9975, which
		/// becomes 25.
		/// </summary>
		private double CalculateVat(double price, double vat)
		{
			return Convert.ToDouble(Convert.ToInt64(price * vat / 100D * 100D)) / 100D;
		}

		/// <summary>
		/// Price times amount, less the discount percentage, rounded to two decimals. Example: 150
		/// × 3 with 20 gives 360.
		/// </summary>
		private double CalculateServicePrice(double price, double amount, double discount)
		{
			return Convert.ToDouble(Convert.ToInt64(price * amount * ((100D - discount) / 100D) * 100D)) / 100D;
		}

		/// <summary>
		/// This and the following Increase*Array methods return a new array that is longer by
		/// increase, with the old values copied to the front and the new slots set to a default.
		/// The string version fills the new slots with "" rather than null.
		/// </summary>
		private string[] IncreaseStringArray(string[] oldArray, int increase)
		{
			int oldLenght = oldArray.Length;
			string[] newArray;

			newArray = new string[oldLenght + increase];
			for (int i = 0, loopTo = oldArray.Length - 1; i <= loopTo; i++)
			{
				newArray[i] = oldArray[i];
			}
			for (int i = oldArray.Length, loopTo1 = newArray.Length - 1; i <= loopTo1; i++)
			{
				newArray[i] = "";
			}
			return newArray;
		}

		private int[] IncreaseInt32Array(int[] oldArray, int increase)
		{
			int oldLenght = oldArray.Length;
			int[] newArray;

			newArray = new int[oldLenght + increase];
			for (int i = 0, loopTo = oldArray.Length - 1; i <= loopTo; i++)
			{
				newArray[i] = oldArray[i];
			}
			for (int i = oldArray.Length, loopTo1 = newArray.Length - 1; i <= loopTo1; i++)
			{
				newArray[i] = 0;
			}
			return newArray;
		}

		private short[] IncreaseInt16Array(short[] oldArray, int increase)
		{
			int oldLenght = oldArray.Length;
			short[] newArray;

			newArray = new short[oldLenght + increase];
			for (int i = 0, loopTo = oldArray.Length - 1; i <= loopTo; i++)
			{
				newArray[i] = oldArray[i];
			}
			for (int i = oldArray.Length, loopTo1 = newArray.Length - 1; i <= loopTo1; i++)
			{
				newArray[i] = 0;
			}
			return newArray;
		}

		private long[] IncreaseInt64Array(long[] oldArray, int increase)
		{
			int oldLenght = oldArray.Length;
			long[] newArray;

			newArray = new long[oldLenght + increase];
			for (int i = 0, loopTo = oldArray.Length - 1; i <= loopTo; i++)
			{
				newArray[i] = oldArray[i];
			}
			for (int i = oldArray.Length, loopTo1 = newArray.Length - 1; i <= loopTo1; i++)
			{
				newArray[i] = 0L;
			}
			return newArray;
		}

		private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
		{
			int oldLenght = oldArray.Length;
			bool[] newArray;

			newArray = new bool[oldLenght + increase];
			for (int i = 0, loopTo = oldArray.Length - 1; i <= loopTo; i++)
			{
				newArray[i] = oldArray[i];
			}
			for (int i = oldArray.Length, loopTo1 = newArray.Length - 1; i <= loopTo1; i++)
			{
				newArray[i] = false;
			}
			return newArray;
		}

		private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
		{
			int oldLenght = oldArray.Length;
			DateTime[] newArray;

			newArray = new DateTime[oldLenght + increase];
			for (int i = 0, loopTo = oldArray.Length - 1; i <= loopTo; i++)
			{
				newArray[i] = oldArray[i];
			}
			// DateTime.Now is read once per new slot, so the filled times can differ slightly from
			// one another.
			for (int i = oldArray.Length, loopTo1 = newArray.Length - 1; i <= loopTo1; i++)
			{
				DateTime tempDate = DateTime.Now;
				newArray[i] = tempDate;
			}
			return newArray;
		}

		private double[] IncreaseDoubleArray(double[] oldArray, int increase)
		{
			int oldLenght = oldArray.Length;
			double[] newArray;

			newArray = new double[oldLenght + increase];
			for (int i = 0, loopTo = oldArray.Length - 1; i <= loopTo; i++)
			{
				newArray[i] = oldArray[i];
			}
			for (int i = oldArray.Length, loopTo1 = newArray.Length - 1; i <= loopTo1; i++)
			{
				newArray[i] = 0;
			}
			return newArray;
		}


		/// <summary>
		/// An agreement that is not cancelled gets an end date 100 periods ahead. A cancelled one
		/// ends at the first period boundary, counted from agreementStart in steps of length
		/// months, that is not before cancelDate plus cancelTime months.
		/// </summary>
		private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
		{
			if (canceled == false)
			{
				return agreementStart.AddMonths(length * 100);
			}
			DateTime tempNextYear = agreementStart.AddMonths(length);
			DateTime tempCancelDate = cancelDate.AddMonths(cancelTime);
			// The loop advances at most 999 periods. Example: a 12-month period with notice
			// running out 23 months after the start moves from 12 to 24 months and stops there.
			for (short i = 0; i < 999; i++)
			{
				if (tempCancelDate > tempNextYear)
				{
					tempNextYear = agreementStart.AddMonths(length * (i + 2));
				}
			}
			return tempNextYear;
		}

		/// <summary>
		/// The title comes from the strStandard_Message field. The body text is picked by
		/// selectedLanguage, and any code not listed gets the last branch.
		/// </summary>
		private void NoUserAccessMessage()
		{
			string strMessage;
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
		/// Turns a web or mail address into its longer word-like parts. Text without a dot is
		/// returned unchanged. Dots become spaces, everything from the first "@" is dropped, and
		/// the original text is returned if nothing remains.
		/// </summary>
		private string GetStringFromInternetAddress(string address)
		{
			string orgAddress = address;
			if (!address.Contains("."))
			{
				return address;
			}
			address = address.Replace(".", " ");
			for (short i = 0; i < address.Length; i++)
			{
				if (address.Substring(i, 1) == "@")
				{
					address = address.Substring(0, i);
					break;
				}
			}
			if (string.IsNullOrEmpty(address.Trim()))
			{
				return orgAddress;
			}
			string[] words = GetWords(address, " ");
			string resultString = "";
			for (short i = 0; i < words.Length; i++)
			{
				// Only parts longer than 4 characters and free of ":", "/" and "," are kept.
				// Example: the parts "abc", "longname" and "xyz" give "longname".
				if (words[i].Length > 4 && !words[i].Contains(":") && !words[i].Contains("/") && !words[i].Contains(","))
				{
					if (resultString != "")
					{
						resultString = resultString + " ";
					}
					resultString = resultString + words[i];
				}
			}
			if (resultString == "")
			{
				return orgAddress;
			}
			else
			{
				return resultString;
			}
		}

		/// <summary>
		/// Appends one record to ErrorLog.bin in binDirectory: the date as text, then the two
		/// messages. It tries up to maxSaveAttempts times, sleeping timeBetweenSaveLoad between
		/// tries, and returns true only if a write finished.
		/// </summary>
		private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
		{
			FileStream objFileStream = null;
			byte bytResult = 0;
			int intAttempt = 0;
			BinaryWriter objBinaryWriter;
			while (intAttempt < maxSaveAttempts)
			{
				try
				{
					// FileMode.Append creates the file when it is missing. BinaryWriter stores
					// each string with a length prefix, so a reader must read three strings per
					// record.
					objFileStream = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);
					objBinaryWriter = new BinaryWriter(objFileStream);
					objBinaryWriter.Write(Convert.ToString(dateTime));
					objBinaryWriter.Write(internalError);
					objBinaryWriter.Write(exceptionError);
					objFileStream.Close();
					bytResult = 1;
					break;
				}
				catch (Exception)
				{
					// The inner try guards the case where the stream is still null because opening
					// it failed.
					try
					{
						objFileStream.Close();
					}
					catch (Exception)
					{
					}
					Thread.Sleep(timeBetweenSaveLoad);
				}
				intAttempt = intAttempt + 1;
			}
			// This final close runs whether the loop succeeded or not. Errors from a null or
			// already closed stream are ignored.
			try
			{
				objFileStream.Close();
			}
			catch (Exception)
			{
			}

			return bytResult != 0;
		}

		/// <summary>
		/// Shows the wait cursor on the form. Pair it with ProcessStop, otherwise the cursor stays
		/// busy.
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
		/// Returns how much the rounded incl price differs from the rounded VAT plus the rounded
		/// excl price. The result is nudged 0.00001 away from zero so later rounding keeps the
		/// sign.
		/// </summary>
		private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
		{
			//Fix Separator
			string strSeparator = "";
			// Formatting 1.2 shows the culture's decimal separator. Every "," and "." in the
			// ConvertToPrice output is turned into it before parsing.
			string strTemp1 = Convert.ToString(1.2D);
			if (strTemp1.Contains(",") == true)
			{
				strSeparator = ",";
			}
			if (strTemp1.Contains(".") == true)
			{
				strSeparator = ".";
			}

			//Round of errors
			dblVat = Convert.ToDouble(ConvertToPrice(currency, Convert.ToString(dblVat), false, false).Replace(",", strSeparator).Replace(".", strSeparator));
			dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, Convert.ToString(dblPriceExcl), false, false).Replace(",", strSeparator).Replace(".", strSeparator));
			// Only the incl price is converted with the third argument set to true.
			double dblcalc = Convert.ToDouble(ConvertToPrice(currency, Convert.ToString(dblPriceIncl), true, false).Replace(",", strSeparator).Replace(".", strSeparator)) - dblVat - dblPriceExcl;
			if (dblcalc > 0D)
			{
				dblcalc = dblcalc + 0.00001D;
			}
			else if (dblcalc < 0D)
			{
				dblcalc = dblcalc - 0.00001D;
			}
			return dblcalc;
		}

		/// <summary>
		/// Returns false at the first character outside the allowed set: letters A–Z and a–z,
		/// digits, and the characters . ! # $ % &amp; ' * + - / = ? ^ _ ` { | } ~. The "@" is
		/// allowed only when email is true, and a space is never allowed.
		/// </summary>
		private bool CheckValidInternetCharacters(string @string, bool email)
		{
			int i;
			int upperLimit;
			byte compareLetter;
			byte[] compareString = System.Text.Encoding.ASCII.GetBytes(@string);
			for (i = 0, upperLimit = compareString.Length; i < upperLimit; i++)
			{
				compareLetter = compareString[i];
				if (compareLetter != '.' && (compareLetter <= 64u || compareLetter >= 91u) && (compareLetter <= 96u || compareLetter >= 123u) && (compareLetter <= 47u || compareLetter >= 58u) && compareLetter != '!' && (compareLetter <= 34u || compareLetter >= 40u) && compareLetter != '*' && compareLetter != '+' && compareLetter != '-' && compareLetter != '/' && compareLetter != '=' && compareLetter != '?' && (compareLetter != '@' || email != true) && (compareLetter <= 93u || compareLetter >= 97u) && (compareLetter <= 122u || compareLetter >= 127u) && compareLetter != 140 && compareLetter != 142 && compareLetter != 156 && compareLetter != 158 && compareLetter != 159 && compareLetter < 192)
				{
					return false;
				}
			}
			return true;
		}

		private bool CheckValidInternetCharacters(string @string)
		{
			// The single-argument overload treats the text as an email address, so "@" is
			// accepted.
			return CheckValidInternetCharacters(@string, true);
		}

		/// <summary>
		/// Sets the step from the current value: below 20 it steps by 1, below 200 by 10, and so on
		/// up to 10000 below 200000. At 200000 and above the existing increment is left unchanged.
		/// </summary>
		private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
		{
			if (numericUpDown.Value < 20M)
			{
				numericUpDown.Increment = 1M;
			}
			else
			{
				if (numericUpDown.Value < 200M)
				{
					numericUpDown.Increment = 10M;
				}
				else
				{
					if (numericUpDown.Value < 2000M)
					{
						numericUpDown.Increment = 100M;
					}
					else
					{
						if (numericUpDown.Value < 20000M)
						{
							numericUpDown.Increment = 1000M;
						}
						else
						{
							if (numericUpDown.Value < 200000M)
							{
								numericUpDown.Increment = 10000M;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// These two helpers mark a control as changed by setting the colorChangedText colour. For
		/// a date picker only the calendar colours are changed.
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
		/// Trims the text, then strips leading zeros. Example: "0042" becomes "42", and "000"
		/// becomes "".
		/// </summary>
		private string RemoveInitialZeros(string @string)
		{
			@string = @string.Trim();
			int length = @string.Length;
			for (int counter = 0; counter < length; counter++)
			{
				if (@string.Length > 0 && @string.Substring(0, 1) == "0")
				{
					@string = @string.Substring(1, @string.Length - 1);
				}
			}
			return @string;
		}
	}
}
