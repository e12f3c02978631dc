/*
 * Helper methods for the PrintLabel form: keeping a window inside the desktop, computing modulus
 * 11 check digits, pulling digits or decimal numbers out of free text with optional clamping,
 * price and VAT arithmetic rounded to cents, growing arrays, removing selected ListView rows,
 * describing the OS and local IPv4 address, and appending entries to an error log. Most overloads
 * only supply defaults and forward to the fullest version, so each family's behaviour lives in one
 * method. The methods read form fields such as selectedLanguage, autoScaleRatioX/Y, binDirectory,
 * maxSaveAttempts, timeBetweenSaveLoad and colorChangedText. GetInformationIpAddress records a
 * host-name failure through SaveErrorLogEntry.
 */
using System;
using System.Threading;
using System.IO;
using System.Runtime.InteropServices;
using System.Net;
using System.Drawing;
using BarcodeLib;
using System.Windows.Forms;
using System.Text;
using System.Drawing.Imaging;
using System.Xml.Serialization;
using System.Data.OleDb;

namespace Ekonomi
{
	public partial class PrintLabel: Form
	{
		/// <summary>
		/// Position is corrected first, then size, and MinimumSize is grown last from the form's
		/// current MinimumSize. ratioX and ratioY decide how much of the extra auto-scale factor
		/// above 1 is applied on each axis.
		/// </summary>
		private void CheckFormValues(Form form, double ratioX, double ratioY)
		{
			//"Uppdaterar maxstorlek och position för Form"
			bool x = true;
			// Width is the sum of every screen's working width, as if all monitors stood side by
			// side, while height comes from the primary screen only; 700 remains if no screen
			// reports Primary. Example: two screens 1920 wide give 3840.
			int workingAreaWidth = 0;
			int workingAreaHeight = 700;
			foreach (Screen screen in Screen.AllScreens)
			{
				if (screen.Primary == x)
				{
					workingAreaHeight = screen.WorkingArea.Height;
				}
				workingAreaWidth += screen.WorkingArea.Width;
			}

			//"Om Formens position hamnar utanför skrivbordets arbetsyta"
			if ((form.Location.X + 3 > workingAreaWidth || form.Location.Y + 3 > workingAreaHeight))
			{
				string mess;
				if (selectedLanguage == "en")
					mess = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
				else if (selectedLanguage == "no")
					mess = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
				else if (selectedLanguage == "de")
					mess = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
				else if (selectedLanguage == "fi")
					mess = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
				else
					mess = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
				// Answering No returns at once, so none of the later position, size or MinimumSize
				// corrections run.
				if (MessageBox.Show(this, mess, GetMessageTitle(mess), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
					return;
				form.Location = new Point(3, 3);
			}
			//"Formens position kontrolleras"
			if (form.Width + form.Location.X > workingAreaWidth)
			{
				// Moves the form left so its right edge meets the summed width, but never closer
				// than 3 pixels to the left edge. Example: width 3840 and a form 1000 wide at X
				// 3500 moves to X 2840.
				int showWidth = workingAreaWidth - form.Width;
				showWidth = showWidth >= 3 ? showWidth : 3;
				form.Location = new Point(showWidth, form.Location.Y);
			}
			if (form.Height + form.Location.Y > workingAreaHeight)
			{
				int showHeight = workingAreaHeight - form.Height;
				showHeight = showHeight >= 3 ? showHeight : 3;
				form.Location = new Point(form.Location.X, showHeight);
			}
			// Compares against the virtual screen origin, which is negative when a monitor sits
			// left of or above the primary one; a form beyond it is put at 3.
			if (form.Location.X < SystemInformation.VirtualScreen.Left)
				form.Location = new Point(3, form.Location.Y);
			if (form.Location.Y < SystemInformation.VirtualScreen.Top)
				form.Location = new Point(form.Location.X, 3);
			//"Formens storlek jämförs med workingArea"
			if (form.Width > workingAreaWidth)
			{
				// Shrinks to the working width minus 6 but not below MinimumSize, so a form whose
				// MinimumSize exceeds the desktop stays larger than it.
				int showWidth = workingAreaWidth - 6;
				if (showWidth < form.MinimumSize.Width)
					showWidth = form.MinimumSize.Width;
				form.Size = new Size(new Point(showWidth, form.Height));
			}
			if (form.Height > workingAreaHeight)
			{
				int showHeight = workingAreaHeight - 6;
				if (showHeight < form.MinimumSize.Height)
					showHeight = form.MinimumSize.Height;
				form.Size = new Size(new Point(form.Width, showHeight));
			}

			//"Uppdatera Formens maxstorlek för att vara responsiv längre ner i förhållande till screen resolution"
			//"Om det finns Panel med storla AutoScroll"
			if (autoScaleRatioX > 1 || autoScaleRatioY > 1)
			{
				//"Kollar om MaximumSize är angiven/använd"
				if (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height)
				{
					//"Ändrar storlek per steg"
					double ratioscaleX = (autoScaleRatioX - 1) * ratioX + 1;//"0.05=5%,"
					double ratioscaleY = (autoScaleRatioY - 1) * ratioY + 1;//"0.01=1%,"

					//"Storleken på Form med AutoScroll"
					int x2 = form.MinimumSize.Width;
					int y = form.MinimumSize.Height;
					//"Ändrar storlek om MaximumSize är angiven/använd"
					if (form.MinimumSize.Width != form.MaximumSize.Width)
					{
						// Only axes where MinimumSize differs from MaximumSize are scaled, and the
						// cap applies only when MaximumSize is positive, since 0 means no maximum
						// in WinForms. Example: autoScaleRatioX 1.4 with ratioX 0.25 gives 1.1, so
						// a minimum width of 800 becomes 880. Convert.ToInt32 rounds to the
						// nearest integer.
						x2 = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * ratioscaleX);
						//"Kontrollerar om MaximumSizeX är satt"
						if (x2 > form.MaximumSize.Width)
							if (form.MaximumSize.Width > 0)
								x2 = form.MaximumSize.Width;
					}
					if (form.MinimumSize.Height != form.MaximumSize.Height)
					{
						y = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * ratioscaleY);
						//"Kontrollerar om MaximumSizeY är satt"
						if (y > form.MaximumSize.Height)
							if (form.MaximumSize.Height > 0)
								y = form.MaximumSize.Height;
					}

					// Setting a MinimumSize larger than the current size makes WinForms enlarge
					// the form to match.
					form.MinimumSize = new Size(x2, y);
				}
			}
			return;
		}

		private void CheckFormValues(Form form)
		{
			// Default step applies a quarter of the extra horizontal scale and half of the extra
			// vertical scale.
			CheckFormValues(form, 0.25, 0.5);
		}

		/// <summary>
		/// Digits are weighted from the rightmost one. Without multipliers the weights cycle
		/// 2,3,4,5,6,7,2 and so on; with them the string is read left to right against the reversed
		/// digits, doubled by concatenation until it is at least as long as the number. The result
		/// is 11 minus the sum's remainder mod 11, with "0" for remainder 0 and charX when that
		/// gives 10.
		/// </summary>
		private string GetMod11(string number, string multipliers, string charX)
		{
			//"https://sv.wikipedia.org/wiki/Modulus_11"
			//"https://sv.wikipedia.org/wiki/Kontrolltecken"
			//"Ta bort felkällor OBS ska vara siffror bara"
			multipliers = OnlyKeepNumbersInString(multipliers); //"Endast siffror får vara med"
			number = OnlyKeepNumbersInString(number); //"Endast siffror får vara med"
			//"Om talsträngen var tom"
			if (string.IsNullOrEmpty(number))
				return "";
			//"Anpassa längden i multipliers"
			if (multipliers.Length > 0)
				for (int c = 0; multipliers.Length < number.Length; c++)
					multipliers += multipliers; //"videkopiera"
												//"Samla in $START"
			int[] numberInt = new int[number.Length];
			for (int i = 0; i < numberInt.Length; i++)
				numberInt[i] = 0; //"tillgängskala fram til $STOP"
			short i2;
			// Fills numberInt in reverse so index 0 holds the last digit, where weighting starts.
			for (i2 = 0; i2 <= number.Length - 1; i2 = (short)(i2 + 1))
				numberInt[i2] = Convert.ToInt32(number.Substring(number.Length - i2 - 1, 1));
			//"Multiplicera och summera"
			int summa = 0;
			short n = 2;
			if (multipliers == "")
				for (i2 = 0; i2 <= (numberInt.Length - 1); i2 = (short)(i2 + 1))
				{
					summa += (n * numberInt[i2]);
					n = (short)(n + 1);
					n = n <= 7 ? n : (short)2;
				}
			else
				for (i2 = 0; i2 <= numberInt.Length - 1; i2 = (short)(i2 + 1))
					summa = Convert.ToInt32(multipliers.Substring(i2, 1)) * numberInt[i2] + summa;
			//"Anträkning"
			double rnd = Convert.ToDouble(summa) / 11d;
			// The fractional part of summa/11 times 11 is the remainder, and Convert.ToInt16
			// rounds away floating error such as 5.9999. Example: "123" reversed is 3,2,1 with
			// weights 2,3,4, sum 16; 1.4545 minus 1 leaves 0.4545, and 11 - 5 gives "6". A
			// remainder of 1 yields 10 and returns charX.
			rnd -= Convert.ToDouble(summa / 11);
			if (rnd < 0.001d && rnd > -0.001d)
				return "0";
			rnd = 11d - rnd * 11;
			if (Convert.ToInt16(rnd) == 10)
				return charX; //"Förefinierad bokstav"
			else
				return Convert.ToInt16(rnd).ToString();
		}

		private string GetMod11(string number, string multipliers)
		{
			return GetMod11(number, multipliers, "X");
		}

		private string GetMod11(string number)
		{
			return GetMod11(number, "", "X");
		}

		private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative)
		{
			return GetIntFromString(@string, allowNegative, 0);
		}

		/// <summary>
		/// With max and min both 0, only digits are kept and no clamping happens.
		/// </summary>
		private string GetIntFromString(string @string)
		{
			return GetIntFromString(@string, false, 0);
		}

		/// <summary>
		/// Keeps only digits, plus a leading minus when allowNegative is set or min is negative;
		/// the minus counts only when it is the first character after trimming. Clamping happens
		/// only when max is positive or min is negative, and a value that cannot be parsed, such as
		/// an empty string or "-", is clamped as 0.
		/// </summary>
		private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, long max, long min)
		{
			//"Rensar från: ekonomisk och matematisk symbol (som bokstaven K för tusen)"
			bool x = true;
			bool allowNeg;
			// A negative min alone enables the minus sign, so a negative lower bound also allows
			// negative input.
			if (min < 0 || allowNegative)
				allowNeg = true;
			else
				allowNeg = false;
			@string = @string.Trim();
			string mark;
			string @return = "";
			short i;
			for (i = 0; i < @string.Length; i = (short)(i + 1))
			{
				mark = @string.Substring(i, 1);
				if (mark == "0" || mark == "1" || mark == "2" || mark == "3" || mark == "4" || mark == "5" || mark == "6" || mark == "7" || mark == "8" || mark == "9" || (mark == "-" && allowNeg == x && i == 0))
					@return += mark;
			}
			// Example: "-12k" with allowNegative, max 10 and min -10 keeps "-12", which clamps to
			// "-10". The max test runs first, so with max 0 and min -5 an input of "3" becomes
			// "0". A value outside the long range throws and is treated as 0 before clamping.
			if (max > 0 || min < 0)
			{
				//"Kolla att max inte passerats"
				long y = 0;
				try
				{
					y = Convert.ToInt64(@return);
				}
				catch (Exception)
				{
				}
				if (y > max)
					y = max;
				else if (y < min)
					y = min;
				@return = y.ToString();
			}
			return @return;
		}

		/// <summary>
		/// With allowNegative the range is symmetric, from -max to max. A max of 0 with
		/// allowNegative makes min 0 as well, so no clamping happens and the minus sign is kept.
		/// </summary>
		private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, long max)
		{
			bool x = true;
			if (allowNegative == x)
				return GetIntFromString(@string, allowNegative, max, -max);
			return GetIntFromString(@string, allowNegative, max, 0);
		}

		private string GetDoubleFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative)
		{
			// A max of 0 skips both the separator conversion and the clamping, so the text keeps
			// whatever separator was typed.
			return GetDoubleFromString(@string, allowNegative, 0);
		}

		private string GetDoubleFromString(string @string)
		{
			return GetDoubleFromString(@string, false);
		}

		private string GetDoubleFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, double max)
		{
			//"Rensar från: Bogstave, Br, Sv, Swe, Kr, Eur"
			bool x = true;
			@string = @string.Trim();
			string mark;
			string @return = "";
			double z;
			short i;
			string systemSymbol;
			bool badSymbol = false;
			// Keeps digits, a minus only as the first character after trimming and only with
			// allowNegative, and only the first ',' or '.'; later separators are dropped, so
			// "1.234,50" becomes "1.23450".
			for (i = 0; i < @string.Length; i = (short)(i + 1))
			{
				mark = @string.Substring(i, 1);
				if (mark == "0" || mark == "1" || mark == "2" || mark == "3" || mark == "4" || mark == "5" || mark == "6" || mark == "7" || mark == "8" || mark == "9")
					@return += mark;
				else if ((mark == "-" && allowNegative == x && i == 0))
					@return += mark;
				else if ((mark == "," || mark == ".") && badSymbol == false)
				{
					@return += mark;
					badSymbol = true;
				}
			}
			if (max != 0)
			{
				//"Om maxvärde finns ställer vi in systemets nummekonvertering (punkt eller komma)"
				z = 12.34d; //"Nummer måste användas i konvertering"
				systemSymbol = z.ToString();
				if (systemSymbol.Contains(","))
					@return = (string)@return.Replace(".", ",");
				else if (systemSymbol.Contains("."))
					@return = (string)@return.Replace(",", ".");
				//"Kolla om symbol bästs"
				double rtrn = 0;
				try
				{
					// Text that cannot be parsed, such as "" or "-", stays 0 and is clamped like a
					// real 0.
					rtrn = Convert.ToDouble(@return);
				}
				catch (Exception)
				{
				}
				if (rtrn > max)
					rtrn = max;
				if (allowNegative == x)
				{
					double negMax = -max;
					if (rtrn < negMax)
						rtrn = negMax;
				}
				else if (!allowNegative && rtrn < 0)
					rtrn = 0;
				@return = rtrn.ToString();
			}
			return @return;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private bool CheckIntString(string @string)
		{
			// Short strings must parse as a long greater than zero, so "0", "-5" and anything with
			// letters return false.
			if (@string.Length < 12)
			{
				try
				{
					if (Convert.ToInt64(@string) > 0)//"om this does not make exception"
						return true;
					else
						return false;
				}
				catch (Exception)
				{
					return false;
				}
			}
			//"Fyll på med nollor. Gör så att alla finns i en 10 s grupp"
			short groups = (short)(@string.Length / 10 + 1);
			@string += "000000000000000000000";
			for (short i = 0; i < groups; i = (short)(i + 1))
			{
				string part = @string.Substring(i * 10, 10);
				try
				{
					Convert.ToInt64(part);
				}
				catch (Exception)
				{
					return false;
				}
			}
			//"Allt går bra"
			return true;
		}

		private void RemoveSelectedItems(ListView listView)
		{
			bool x = true;
			int i2 = listView.Items.Count - 1;
			// Walks backwards so RemoveAt does not shift indexes not yet visited; i2 ends as the
			// lowest removed index, or Count-1 if nothing was selected.
			for (int i = listView.Items.Count - 1; i > -1; i = i - 1)
			{
				if (listView.Items[i].Selected == x)
				{
					i2 = (i >= i2) ? i2 : i;
					listView.Items.RemoveAt(i);
				}
			}
			if (listView.Items.Count >= 1)
			{
				// Selects the item now at the lowest removed index, the one that followed the
				// first removed row, or the last item when that index is past the end;
				// listView.Select() then gives the list focus.
				if (listView.Items.Count - 1 < i2)
					listView.Items[listView.Items.Count - 1].Selected = true;
				else
					listView.Items[i2].Selected = true;
				listView.Select();
			}
		}

		private string GetInformationOsVersion()
		{
			string version;
			OperatingSystem os = Environment.OSVersion;
			// Any platform other than the three Win32 values is reported as "WinCE".
			switch (os.Platform)
			{
				case PlatformID.Win32NT:
					version = "Win32NT";
					break;
				case PlatformID.Win32S:
					version = "Win32S";
					break;
				case PlatformID.Win32Windows:
					version = "Win32Windows";
					break;
				default:
					version = "WinCE";
					break;
			}
			//"https://stackoverflow.com/questions/11121503/how-to-check-windows-version-which-target-dotnet-framework-version"
			//"https://docs.microsoft.com/en-us/windows/desktop/SysInfo/operating-system-version"
			Version v = os.Version;
			if (v != null)
			{
				short build, major, minor;
				int revision;
				build = (short)v.Build;
				major = (short)v.Major;
				minor = (short)v.Minor;
				revision = v.Revision;
				// Format is platform, then major.minor, then revision before build, joined with
				// dots. A name suffix is added only for the listed combinations; for 6.1 any build
				// from 7600 up qualifies, while 6.0 needs build exactly 6000.
				string[] intString = new string[9];
				intString[0] = version;
				intString[1] = " ";
				intString[2] = major.ToString();
				intString[3] = ".";
				intString[4] = minor.ToString();
				intString[5] = ".";
				intString[6] = revision.ToString();
				intString[7] = ".";
				intString[8] = build.ToString();
				version = string.Concat(intString);
				if (major == 4)
				{
					if (minor == 1)
						version += " (WinNT)";
					else if (minor == 10)
						version += " (Windows 98)";
					else if (minor == 90)
						version += " (Windows Me)";
				}
				else if (major == 5)
				{
					if (minor == 0)
						version += " (Windows 2000)";
					else if (minor == 1)
					{
						if (build == 2600)
							version += " (Windows XP)";
					}
					else if (minor == 2)
					{
						if (build == 3790)
							version += " (Windows XP 64-bit)";
					}
				}
				else if (major == 6)
				{
					if (minor == 0)
					{
						if (build == 6000)
							version += " (Vista / Win2008Server)";
					}
					else if (minor == 1)
					{
						if (build >= 7600)
							version += " (Windows 7 / Win2008Server R2)";
					}
					else if (minor == 2)
						version += " (Windows 8 / Win2012Server)";
					else if (minor == 3)
						version += " (Windows 8.1 / Win2012Server R2)";
				}
				else if (major == 10)
					version += " (Windows 10)";
			}
			return version;
		}

		private string GetInformationIpAddress()
		{
			// Returns "" when the host name lookup fails (after logging it), when the loopback
			// text appears before a matching entry, or when no entry matches.
			string hostname = "";
			try
			{
				// get machine computername
				hostname = System.Net.Dns.GetHostName();
			}
			catch (Exception ex)
			{
				DateTime dateValue = DateTime.Now;
				SaveErrorLogEntry(dateValue, "Exception on System::Net::Dns::GetHostName()", ex.Message);
				return "";
			}

			// create instance of IPHostEntry, giving it a value of the result of a DNS lookup, passing it to the hostname string. we are retrieving the host entry from the DNS computer name lookup
			IPHostEntry host = Dns.GetHostEntry(hostname);

			short i;
			for (i = 0; i < host.AddressList.Length; i = (short)(i + 1))
			{
				//"Ip mattas enligt kommunikation i lokalt nät"
				string add = host.AddressList[i].ToString();
				if (add == "127.0.0.1")
					return "";
				// Dots become spaces so CountWords and GetWords can split the address. An entry is
				// returned only with four parts of at most three characters each, all parsing as
				// Int16 below 1000; a parse failure skips the entry.
				add = (string)add.Replace(".", " ");
				if (CountWords(add) == 4)
				{
					string[] words = new string[4];
					words = GetWords(add);
					if (words[0].Length < 4 && words[1].Length < 4 && words[2].Length < 4 && words[3].Length < 4)
					{
						try
						{
							if (Convert.ToInt16(words[0]) < 1000 && Convert.ToInt16(words[1]) < 1000 && Convert.ToInt16(words[2]) < 1000 && Convert.ToInt16(words[3]) < 1000)
								return host.AddressList[i].ToString();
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
			// Null gives "". Apostrophes become ´ and braces become parentheses before truncation,
			// so maxLength counts the replaced text.
			if (text == null)
				return "";
			text = (string)text.Replace("'", "´");
			text = (string)text.Replace("'", "´");
			text = (string)text.Replace("{", "(");
			text = (string)text.Replace("}", ")");
			if (text.Length > maxLength)
				return text.Substring(0, maxLength);
			return text;
		}

		private string ProperSqlString(string text)
		{
			// 999999999 is longer than any practical text, so this overload does not truncate.
			return ProperSqlString(text, 999999999);
		}

		private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
		{
			// discount is a percentage turned into a factor: 10 becomes 0.9. With
			// billIntervallDays of 1 or more the price is prorated per day over 366, otherwise per
			// month over 12.
			discount = (100 - discount) / 100;
			double calculate;
			if (billIntervallDays >= 1)
				calculate = amount * billIntervallDays * price * discount / 366;
			else
				calculate = amount * billIntervall * price * discount / 12;
			// Convert.ToInt64 rounds to whole cents, ties to even. Example: price 1200, amount 1,
			// discount 10 and 30 days give 88.5245, returned as 88.52; with 0 days and
			// billIntervall 3 the result is 270.
			return Convert.ToDouble(Convert.ToInt64(calculate * 100)) / 100;
		}

		private double CalculatePriceInclVat(double price, double vat)
		{
			// vat is a percentage: price 100 at 25 gives 125, unrounded.
			return (vat + 100) * price / 100;
		}

		private double CalculatePriceExclVat(double priceIncl, double vat)
		{
			// Inverse of CalculatePriceInclVat, unrounded: 125 at 25 gives 100.
			return 100 / (vat + 100) * priceIncl;
		}

		private double CalculateVat(double price, double vat)
		{
			// Rounded to cents: 19.99 at 25 is 4.9975, returned as 5.00.
			return Convert.ToDouble(Convert.ToInt64(price * vat / 100 * 100)) / 100;
		}

		private double CalculateServicePrice(double price, double amount, double discount)
		{
			// Rounded to cents: price 19.90, amount 3 and discount 10 give 53.73.
			return Convert.ToDouble(Convert.ToInt64(price * amount * ((100 - discount) / 100) * 100)) / 100;
		}

		/// <summary>
		/// New slots get "" rather than null, and oldArray itself is left unchanged.
		/// </summary>
		private string[] IncreaseStringArray(string[] oldArray, int increase)
		{
			int i;
			int lenght = oldArray.Length;
			string[] newArray = new string[lenght + increase];
			for (i = 0; i < oldArray.Length; i++)
				newArray[i] = oldArray[i];
			for (i = oldArray.Length; i < newArray.Length; i++)
				newArray[i] = ""; //"Tom sträng"
			return newArray;
		}

		private int[] IncreaseInt32Array(int[] oldArray, int increase)
		{
			int i;
			int lenght = oldArray.Length;
			int[] newArray = new int[lenght + increase];
			for (i = 0; i < oldArray.Length; i++)
				newArray[i] = oldArray[i];
			for (i = oldArray.Length; i < newArray.Length; i++)
				newArray[i] = 0; //"Talvärde 0"
			return newArray;
		}

		private short[] IncreaseInt16Array(short[] oldArray, int increase)
		{
			int i;
			int lenght = oldArray.Length;
			short[] newArray = new short[lenght + increase];
			for (i = 0; i < oldArray.Length; i++)
				newArray[i] = oldArray[i];
			for (i = oldArray.Length; i < newArray.Length; i++)
				newArray[i] = 0; //"Talvärde 0"
			return newArray;
		}

		private long[] IncreaseInt64Array(long[] oldArray, int increase)
		{
			int i;
			int lenght = oldArray.Length;
			long[] newArray = new long[lenght + increase];
			for (i = 0; i < oldArray.Length; i++)
				newArray[i] = oldArray[i];
			for (i = oldArray.Length; i < newArray.Length; i++)
				newArray[i] = 0; //"Talvärde 0"
			return newArray;
		}

		private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
		{
			int i;
			int lenght = oldArray.Length;
			bool[] newArray = new bool[lenght + increase];
			for (i = 0; i < oldArray.Length; i++)
				newArray[i] = oldArray[i];
			for (i = oldArray.Length; i < newArray.Length; i++)
				newArray[i] = false; //"Falskt"
			return newArray;
		}

		private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
		{
			int i;
			int lenght = oldArray.Length;
			DateTime[] newArray = new DateTime[lenght + increase];
			for (i = 0; i < oldArray.Length; i++)
				newArray[i] = oldArray[i];
			for (i = oldArray.Length; i < newArray.Length; i++)
			{
				// DateTime.Now is read once per new slot, so the filled values can differ slightly
				// from each other.
				DateTime dateTime = DateTime.Now;
				newArray[i] = dateTime;
			} //"DateTime";
			return newArray;
		}

		private double[] IncreaseDoubleArray(double[] oldArray, int increase)
		{
			int i;
			int lenght = oldArray.Length;
			double[] newArray = new double[lenght + increase];
			for (i = 0; i < oldArray.Length; i++)
				newArray[i] = oldArray[i];
			for (i = oldArray.Length; i < newArray.Length; i++)
				newArray[i] = 0; //"Talvärde 0"
			return newArray;
		}

		/// <summary>
		/// Without cancellation the end is 100 agreement lengths ahead. When canceled, the end
		/// steps forward by whole lengths from agreementStart until it is no earlier than
		/// cancelDate plus cancelTime months. The loop never breaks but stops changing once that
		/// point is reached, and it covers at most 1000 lengths. Example: length 12, cancelTime 3
		/// and cancellation 20 months after start give a target of 23 months, so the end moves from
		/// 12 to 24 months. A length of 0 never advances.
		/// </summary>
		private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, [MarshalAs(UnmanagedType.U1)] bool canceled, DateTime cancelDate, int cancelTime)
		{
			if (!canceled)
				return agreementStart.AddMonths(length * 100);
			DateTime @return = agreementStart.AddMonths(length);
			DateTime cancelDateAgreementLength = cancelDate.AddMonths(cancelTime);
			short i;
			for (i = 0; i < 999; i = (short)(i + 1))
				if (cancelDateAgreementLength > @return)
					@return = agreementStart.AddMonths(length * (i + 2));
			return @return;
		}

		private void NoUserAccessMessage()
		{
			string @string;
			if (selectedLanguage == "en")
				@string = "The user has no permission.";
			else if (selectedLanguage == "no")
				@string = "Brukeren mangler tillatelse.";
			else if (selectedLanguage == "de")
				@string = "Brugeren mangler tilladelse.";
			else if (selectedLanguage == "fi")
				@string = "Käyttäjälle puuttuu lupa.";
			else
				@string = "Användaren saknar behörighet.";
			// strStandard_Message is the title in every language; an unknown language code falls
			// back to the last text.
			MessageBox.Show(@string, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		/// <summary>
		/// Input without a dot is returned unchanged. Otherwise dots become spaces, everything from
		/// the first '@' is cut, and GetWords splits the rest on spaces; parts longer than four
		/// characters and free of ':', '/' and ',' are joined with single spaces. Example: a local
		/// part "ab.cdefgh" yields "cdefgh". If nothing qualifies, the original text is returned.
		/// </summary>
		private string GetStringFromInternetAddress(string address)
		{
			//"Returnerar namn från e-post adress"
			short i;
			string originalAddress = address;
			if (!address.Contains("."))
				//"Om inte text med punkt, alltså inte str"
				return address;
			address = (string)address.Replace(".", " ");
			for (i = 0; i < address.Length; i = (short)(i + 1))
				if (address.Substring(i, 1) == "@")
				{
					address = address.Substring(0, i);
					break;
				}
			if (string.IsNullOrEmpty(address.Trim()))
				return originalAddress;
			string[] words = GetWords(address, " ");
			string return2 = "";
			for (i = 0; i < words.Length; i = (short)(i + 1))
				if (words[i].Length > 4 && !words[i].Contains(":") && !words[i].Contains("/") && !words[i].Contains(","))
				{
					if (return2 != "")
						return2 += " ";
					return2 += words[i];
				}
			if (return2 == "")
				return originalAddress;
			return return2;
		}

		/// <summary>
		/// Each attempt opens ErrorLog.bin under binDirectory for append and writes three
		/// length-prefixed strings with BinaryWriter: the culture-formatted date text,
		/// internalError and exceptionError. After a failure the stream is closed and the thread
		/// sleeps timeBetweenSaveLoad. Up to maxSaveAttempts tries are made before false is
		/// returned.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
		{
			//"Returnerar sant om uppgifterna kunde sparas. Falskt om markkonflikt"
			FileStream aFile = null;
			int attempt = 0;
			//"inte markerbar"
			while (attempt < maxSaveAttempts)
			{
				try
				{
					aFile = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);
					BinaryWriter writer = new BinaryWriter(aFile);
					writer.Write(dateTime.ToString());
					writer.Write(internalError);
					writer.Write(exceptionError);
					aFile.Close();
					return true;
				}
				catch (Exception)
				{
					try
					{
						aFile.Close();
					}
					catch (Exception)
					{
					}
					Thread.Sleep(timeBetweenSaveLoad);
				}
				attempt++;
			}
			try
			{
				aFile.Close();
			}
			catch (Exception)
			{
			}
			return false;
		}

		/// <summary>
		/// Pair with ProcessStop; the wait cursor stays until ProcessStop restores the default one.
		/// </summary>
		public void ProcessStart()
		{
			this.Cursor = Cursors.WaitCursor;
		}

		public void ProcessStop()
		{
			this.Cursor = Cursors.Default;
		}

		private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
		{
			//"OBS. Samma funktion i cashRegister"
			bool x = true;
			string systemSymbol = "";
			//"Bestäm komma eller punkt"
			string x1 = Convert.ToString(1.2d);
			if (x1.Contains(",") == x)
				systemSymbol = ",";
			if (x1.Contains(".") == x)
				systemSymbol = ".";

			//"Utjämna värde"
			double dblPriceIn = dblPriceIncl;
			dblPriceIncl = Convert.ToDouble(ConvertToPrice(currency, dblPriceIn.ToString(), true, false).Replace(",", systemSymbol).Replace(".", systemSymbol));
			double dblVa = dblVat;
			dblVat = Convert.ToDouble(ConvertToPrice(currency, dblVa.ToString(), false, false).Replace(",", systemSymbol).Replace(".", systemSymbol));
			double dblPriceEx = dblPriceExcl;
			dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, dblPriceEx.ToString(), false, false).Replace(",", systemSymbol).Replace(".", systemSymbol));
			//"Uträkningen får inte gå igång förrens de jämna värdena är bestämt"
			double returnVal = dblPriceIncl - dblVat - dblPriceExcl;
			//"Avrunda func asemtot"
			if (returnVal > 0.0d)
				returnVal += 0.00001d;
			else if (returnVal < 0.0d)
				returnVal -= 0.00001d;
			return returnVal;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private bool CheckValidInternetCharacters(string @string, [MarshalAs(UnmanagedType.U1)] bool email)
		{
			//"http://stackoverflow.com/questions/21052099/how-to-accept-international-character-for-an-email-in-net"
			//"http://www.ascii-code.com/"
			bool x = true;
			// The string is converted to ASCII bytes, and every byte must match a listed case or
			// an accepted range; the first byte outside them returns false, and an empty string
			// returns true. Byte 64 is listed but rejected when email is false, so only the email
			// overload, the default, accepts it.
			byte[] ascii = Encoding.ASCII.GetBytes(@string);
			int j;
			int k = ascii.Length;
			for (j = 0; j < k; j++)
			{
				switch (ascii[j])
				{
					case (byte)46:
					case 64:
					case 42:
					case 43:
					case 45:
					case 47:
					case 61:
					case 63:
					case 140:
					case 142:
					case 156:
					case 158:
					case 159:
						{
							if (ascii[j] == (byte)64 && email != x)
								return false;
							else
								continue;
						}

					default:
						if ((ascii[j] >= (byte)65 && ascii[j] <= 90) || (ascii[j] >= 97 && ascii[j] <= 122) || (ascii[j] >= 48 && ascii[j] <= 57) || ascii[j] == 33 || (ascii[j] > 34 && ascii[j] < 40) || (ascii[j] > 93 && ascii[j] < 97) || (ascii[j] > 122 && ascii[j] < 127) || ascii[j] >= 192)
							continue;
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

		/// <summary>
		/// Increment is chosen from the current Value: below 20 it is 1, below 200 it is 10, and so
		/// on up to 10000 below 200000; from 200000 up the Increment is left unchanged. Example: a
		/// Value of 350 gives 100.
		/// </summary>
		private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
		{
			//"Vid stora tal i värden på bild så kan värdena kännas stela "
			//"Därför anpassar vi hopptal i förhållande till nuvärdet"
			int value1 = 20;
			int incValue1 = 1;
			int value2 = 200;
			int incValue2 = 10;
			int value3 = 2000;
			int incValue3 = 100;
			int value4 = 20000;
			int incValue4 = 1000;
			int value5 = 200000;
			int incValue5 = 10000;
			if (numericUpDown.Value < value1)
				numericUpDown.Increment = (int)incValue1;
			else if (numericUpDown.Value < value2)
				numericUpDown.Increment = (int)incValue2;
			else if (numericUpDown.Value < value3)
				numericUpDown.Increment = (int)incValue3;
			else if (numericUpDown.Value < value4)
				numericUpDown.Increment = (int)incValue4;
			else if (numericUpDown.Value < value5)
				numericUpDown.Increment = (int)incValue5;
		}

		private void ValidateLabelChange(Label label)
		{
			label.ForeColor = colorChangedText;
		}

		private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
		{
			// Only the calendar colors change, not the date text shown in the control.
			dateTimePicker.CalendarTitleForeColor = colorChangedText;
			dateTimePicker.CalendarForeColor = colorChangedText;
		}

		private string RemoveInitialZeros(string @string)
		{
			// Trims, then strips leading '0' characters one at a time: "0012" gives "12" and "000"
			// gives "".
			@string = @string.Trim();
			int i;
			int lenght = @string.Length;
			for (i = 0; i < lenght; i++)
				if (@string.Length > 0 && @string.Substring(0, 1) == "0")
				{
					@string = @string.Substring(1, @string.Length - 1);
					if (i >= lenght)
						break;
				}
				else
					break;
			return @string;
		}


	}
}
