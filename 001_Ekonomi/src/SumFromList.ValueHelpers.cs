/*
 * Keeps a form on the desktop and scales its minimum size, and cleans typed text before it is
 * parsed or stored. It also computes mod-11 check digits, VAT, discounts and agreement prices,
 * grows arrays by copying, and reads host facts such as the OS version and an IPv4 address. The
 * message helpers choose their text from the shared selectedLanguage field, with Swedish as the
 * fallback. GetInformationIpAddress reports a host-name failure through SaveErrorLogEntry, which
 * retries according to maxSaveAttempts and timeBetweenSaveLoad. Most helpers work only on their
 * arguments; the form and control helpers change the passed object directly.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class SumFromList : Form
	{
		/// <summary>
		/// Pulls a form back inside the desktop, then enlarges its minimum size by part of the
		/// window's auto-scale ratio. The width bound is the sum of every screen's working-area
		/// width, so monitors are treated as side by side. The height bound is the primary screen's
		/// working height, or 700 if no screen reports itself as primary.
		/// </summary>
		private void CheckFormValues(Form form, double ratioX, double ratioY)
		{
			int num1 = 0;
			int screenHeight = 700;
			Screen[] allScreens = Screen.AllScreens;
			for (int index = 0; index < allScreens.Length; ++index)
			{
				Screen screen = allScreens[index];
				if (screen.Primary)
					screenHeight = screen.WorkingArea.Height;
				// checked arithmetic makes an overflowing width sum throw OverflowException
				// instead of wrapping.
				num1 = checked(num1 + screen.WorkingArea.Width);
			}
			string text;
			// A top-left corner within 3 pixels of, or past, either bound triggers the question.
			// Answering No returns at once, so every later check, including the minimum-size
			// scaling, is skipped.
			if (form.Location.X > num1 - 3 || form.Location.Y > screenHeight - 3)
			{
				// Unknown language codes fall through to the Swedish text.
				text = !(this.selectedLanguage == "en") ? (!(this.selectedLanguage == "no") ? (!(this.selectedLanguage == "de") ? (!(this.selectedLanguage == "fi") ? "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?" : "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?") : "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?") : "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?") : "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
				if (MessageBox.Show((IWin32Window)this, text, this.GetMessageTitle(text), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
					return;
				form.Location = new Point(3, 3);
			}
			// A right edge past the bound is pulled back to the bound, but x never drops below 3.
			// For example, bound 1920 with width 800 at x 1500 moves the form to x 1120.
			if (checked(form.Width + form.Location.X) > num1)
			{
				int num2 = num1 - form.Width;
				if (num2 < 3)
					num2 = 3;
				form.Location = new Point(num2, form.Location.Y);
			}
			// The same as the horizontal case, using the primary screen's height; y never goes
			// below 3.
			if (checked(form.Height + form.Location.Y) > screenHeight)
			{
				int num2 = screenHeight - form.Height;
				if (num2 < 3)
					num2 = 3;
				form.Location = new Point(form.Location.X, num2);
			}
			// VirtualScreen.Left is negative when a monitor sits left of the primary one, so only
			// positions beyond all monitors are reset to x = 3.
			if (form.Location.X < SystemInformation.VirtualScreen.Left)
				form.Location = new Point(3, form.Location.Y);
			if (form.Location.Y < SystemInformation.VirtualScreen.Top)
				form.Location = new Point(form.Location.X, 3);
			// A form wider than the bound shrinks to the bound minus 6, but not below
			// MinimumSize.Width.
			if (form.Width > num1)
			{
				int num2 = checked(num1 - 6);
				if (num2 < form.MinimumSize.Width)
					num2 = form.MinimumSize.Width;
				form.Size = new Size(new Point(num2, form.Height));
			}
			if (form.Height > screenHeight)
			{
				int num2 = checked(screenHeight - 6);
				if (num2 < form.MinimumSize.Height)
					num2 = form.MinimumSize.Height;
				form.Size = new Size(new Point(form.Width, num2));
			}
			// Scaling is skipped when neither ratio exceeds 1.0, or when minimum equals maximum on
			// both axes, so such forms keep their size.
			if (this.autoScaleRatioX <= 1.0 && this.autoScaleRatioY <= 1.0 || form.MinimumSize.Width == form.MaximumSize.Width && form.MinimumSize.Height == form.MaximumSize.Height)
				return;
			// Only the share of scaling above 1.0 is applied. With autoScaleRatioX 1.5 and ratioX
			// 0.25 the factor is (0.5 × 0.25) + 1 = 1.125.
			double num3 = (this.autoScaleRatioX - 1.0) * ratioX + 1.0;
			double num4 = (this.autoScaleRatioY - 1.0) * ratioY + 1.0;
			int num5 = form.MinimumSize.Width;
			int num6 = form.MinimumSize.Height;
			if (form.MinimumSize.Width != form.MaximumSize.Width)
			{
				// A minimum width of 400 with factor 1.125 becomes 450. A nonzero maximum caps it;
				// a maximum of 0, meaning no limit in WinForms, leaves it uncapped.
				num5 = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * num3);
				if (num5 > form.MaximumSize.Width && form.MaximumSize.Width > 0)
					num5 = form.MaximumSize.Width;
			}
			if (form.MinimumSize.Height != form.MaximumSize.Height)
			{
				num6 = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * num4);
				if (num6 > form.MaximumSize.Height && form.MaximumSize.Height > 0)
					num6 = form.MaximumSize.Height;
			}
			form.MinimumSize = new Size(num5, num6);
		}

		private void CheckFormValues(Form form)
		{
			// The default applies a quarter of the extra width scaling and half of the extra
			// height scaling.
			this.CheckFormValues(form, 0.25, 0.5);
		}

		/// <summary>
		/// Returns a modulus-11 check character for the digits of number; non-digits in both inputs
		/// are removed first, and an empty number gives "". Digits are weighted from the right. For
		/// "123" with the default weights: 3×2 + 2×3 + 1×4 = 16, 16 mod 11 = 5, and 11 − 5 gives
		/// "6".
		/// </summary>
		private string GetMod11(string number, string multipliers, string charX)
		{
			multipliers = this.OnlyKeepNumbersInString(multipliers);
			number = this.OnlyKeepNumbersInString(number);
			if (string.IsNullOrEmpty(number))
				return "";
			if (multipliers.Length > 0)
			{
				// Multipliers are doubled until they cover every digit: "21" for five digits grows
				// to "2121" and then "21212121".
				while (multipliers.Length < number.Length)
					multipliers = multipliers + multipliers;
			}
			int[] numArray = new int[number.Length];
			int index = 0;
			int num3 = numArray.Length - 1;
			while (index <= num3)
			{
				numArray[index] = 0;
				index = checked(index + 1);
			}
			short num4 = (short)(number.Length - 1);
			short num5;
			short num6;
			for (num5 = (short)0; (int)num5 <= (int)num4; num5 = (short)((int)num5 + 1))
				numArray[(int)num5] = Convert.ToInt32(number.Substring(number.Length - (int)num5 - 1, 1));
			short num7 = (short)2;
			int num8 = 0;
			if (multipliers == "")
			{
				num6 = (short)0;
				int num2 = numArray.Length - 1;
				while ((int)num6 <= num2)
				{
					num8 = numArray[(int)num6] * (int)num7 + num8;
					num7 = (short)((int)num7 + 1);
					// Default weights cycle 2, 3, 4, 5, 6, 7 and back to 2.
					if ((int)num7 > 7)
						num7 = (short)2;
					num6 = (short)((int)num6 + 1);
				}
			}
			else
			{
				num5 = (short)0;
				int num2 = numArray.Length - 1;
				while ((int)num5 <= num2)
				{
					// The i-th multiplier digit, read left to right, weights the i-th digit
					// counted from the right.
					num8 = Convert.ToInt32(multipliers.Substring((int)num5, 1)) * numArray[(int)num5] + num8;
					num5 = (short)((int)num5 + 1);
				}
			}
			double num12 = (double)num8 / 11.0;
			// This is the fractional part of sum/11, which is the remainder divided by 11. The
			// tolerance absorbs floating error, so a remainder of 0 returns "0".
			double num13 = num12 - (double)(num8 / 11);
			if (num13 < 0.001 && num13 > -0.001)
				return "0";
			double num14 = 11.0 - num13 * 11.0;
			// Rounding 11 − 11 × fraction gives 11 minus the remainder; a remainder of 1 gives 10,
			// which is returned as charX.
			if (Convert.ToInt16(num14) == 10)
				return charX;
			return Convert.ToInt16(num14).ToString();
		}

		private string GetMod11(string number, string multipliers)
		{
			return this.GetMod11(number, multipliers, "X");
		}

		private string GetMod11(string number)
		{
			return this.GetMod11(number, "", "X");
		}

		private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative)
		{
			// With max 0 and min 0 no clamping happens, so only filtering applies.
			return this.GetIntFromString(@string, allowNegative, 0L);
		}

		private string GetIntFromString(string @string)
		{
			return this.GetIntFromString(@string, false, 0L);
		}

		/// <summary>
		/// Keeps digits, plus a minus sign only when it is the first character and allowNegative is
		/// set or min is negative. When max &gt; 0 or min &lt; 0 the result is parsed and clamped.
		/// For "-12a3" with max 100 and min -100: "-123" is clamped to "-100". Text that does not
		/// parse becomes 0 before clamping.
		/// </summary>
		private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, long max, long min)
		{
			bool flag1 = true;
			bool allowMinus = min < 0L || allowNegative;
			@string = @string.Trim();
			string str2 = "";
			short index = 0;
			int num1 = @string.Length - 1;
			while ((int)index <= num1)
			{
				string str3 = @string.Substring((int)index, 1);
				bool flag2 = true;
				bool flag3 = true;
				if (str3 != "0" &&
					str3 != "1" &&
					str3 != "2" &&
					str3 != "3" &&
					str3 != "4" &&
					str3 != "5" &&
					str3 != "6" &&
					str3 != "7" &&
					str3 != "8" &&
					str3 != "9" &&
					(str3 != "-" || allowMinus != flag2 || (int)index != 0))
					flag3 = false;
				if (flag3 == flag1)
					str2 = str2 + str3;
				index = (short)((int)index + 1);
			}
			long num2;
			if (max > 0L || min < 0L)
			{
				num2 = 0L;
				try
				{
					// An empty result, a lone "-" or a digit run beyond the long range all throw
					// here and become 0, not max.
					num2 = Convert.ToInt64(str2);
				}
				catch (Exception)
				{
				}
				// When max is 0 but min is negative, any positive value clamps to 0.
				if (num2 > max)
					num2 = max;
				else if (num2 < min)
					num2 = min;
				str2 = num2.ToString();
			}
			return str2;
		}

		/// <summary>
		/// allowNegative makes the range symmetric (max 50 gives −50..50); otherwise the range is
		/// 0..max. A max of 0 leaves the text unclamped.
		/// </summary>
		private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, long max)
		{
			bool flag = true;
			if (allowNegative == flag)
				return this.GetIntFromString(@string, true, max, -max);
			return this.GetIntFromString(@string, allowNegative, max, 0L);
		}

		private string GetDoubleFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative)
		{
			return this.GetDoubleFromString(@string, allowNegative, 0.0);
		}

		private string GetDoubleFromString(string @string)
		{
			return this.GetDoubleFromString(@string, false, 0.0);
		}

		/// <summary>
		/// Keeps digits, a leading minus only when allowNegative is set, and the first comma or
		/// point; later separators are dropped, so "1.234,5" becomes "1.2345". When max is 0 the
		/// filtered text is returned without parsing.
		/// </summary>
		private string GetDoubleFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, double max)
		{
			bool flag = true;
			@string = @string.Trim();
			string text1 = "";
			bool flag2 = false;
			short index = 0;
			int num1 = @string.Length - 1;
			while ((int)index <= num1)
			{
				string text3 = @string.Substring((int)index, 1);
				bool flag3 = true;
				bool flag4 = true;
				if (!(text3 == "0" ||
					text3 == "1" ||
					text3 == "2" ||
					text3 == "3" ||
					text3 == "4" ||
					text3 == "5" ||
					text3 == "6" ||
					text3 == "7" ||
					text3 == "8" ||
					text3 == "9"))
				{
					if (text3 != "-" || allowNegative != flag3 || (int)index != 0)
					{
						if (text3 != "," && text3 != "." || flag2 != false)
							flag4 = false;
						else
							flag2 = true;
					}
				}
				if (flag4 == flag)
					text1 = text1 + text3;
				index = (short)((int)index + 1);
			}
			if (max != 0.0)
			{
				string str;
				double num2;
				// Formatting 12.34 reveals the current culture's decimal separator, and the kept
				// separator is switched to match before parsing.
				str = 12.34.ToString();
				if (str.Contains(","))
					text1 = text1.Replace(".", ",");
				else if (str.Contains("."))
					text1 = text1.Replace(",", ".");
				num2 = 0.0;
				try
				{
					// Text that does not parse, such as "" or ".", becomes 0 before clamping.
					num2 = Convert.ToDouble(text1);
				}
				catch (Exception)
				{
				}
				if (num2 > max)
					num2 = max;
				if (allowNegative == flag)
				{
					double num3 = -max;
					if (num2 < num3)
						num2 = num3;
				}
				else if (!allowNegative && num2 < 0.0)
					num2 = 0.0;
				text1 = num2.ToString();
			}
			return text1;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private bool CheckIntString(string @string)
		{
			// Strings under 12 characters are valid only when they parse as a long greater than
			// zero, so "0", "-5" and "abc" all return false.
			if (@string.Length < 12)
			{
				try
				{
					int num = 0L >= Convert.ToInt64(@string) ? 0 : 1;
					return num != 0;
				}
				catch (Exception)
				{
					return false;
				}
			}
			else
			{
				// Longer strings are padded with zeros and read in 10-character chunks, each of
				// which only has to parse as a long. For example, 25 characters give 3 chunks
				// covering 30 characters.
				short num = (short)(@string.Length / 10 + 1);
				@string = @string + "000000000000000000000";
				short index = 0;
				while ((int)index < (int)num)
				{
					string str = @string.Substring((int)index * 10, 10);
					try
					{
						Convert.ToInt64(str);
					}
					catch (Exception)
					{
						return false;
					}
					index = (short)((int)index + 1);
				}
			}
			return true;
		}

		/// <summary>
		/// Removes every selected item and then selects the item that slid into the lowest removed
		/// position, or the last item if that position is now past the end.
		/// </summary>
		private void RemoveSelectedItems(ListView listView)
		{
			bool flag = true;
			// If nothing is selected this stays at the last index, so the last item ends up
			// selected.
			int num1 = checked(listView.Items.Count - 1);
			// The loop walks backwards so RemoveAt never shifts an index not yet visited.
			for (int index = checked(listView.Items.Count - 1); index > -1; index = checked(index + -1))
			{
				if (listView.Items[index].Selected == flag)
				{
					if (index < num1)
						num1 = index;
					listView.Items.RemoveAt(index);
				}
			}
			if (listView.Items.Count < 1)
				return;
			if (checked(listView.Items.Count - 1) < num1)
				listView.Items[checked(listView.Items.Count - 1)].Selected = flag;
			else
				listView.Items[num1].Selected = flag;
			listView.Select();
		}

		/// <summary>
		/// Builds "Platform Major.Minor.Rev.Build" with a Windows name added for known version
		/// numbers. Rev comes from the OS version.
		/// </summary>
		private string GetInformationOsVersion()
		{
			string str1;
			OperatingSystem operatingSystem = Environment.OSVersion;
			switch (operatingSystem.Platform)
			{
				case PlatformID.Win32S:
					str1 = "Win32S";
					break;
				case PlatformID.Win32Windows:
					str1 = "Win32Windows";
					break;
				case PlatformID.Win32NT:
					str1 = "Win32NT";
					break;
				default:
					// Every other platform value, including Unix and MacOSX, is labelled WinCE.
					str1 = "WinCE";
					break;
			}
			Version version = operatingSystem.Version;
			if ((object)version != null)
			{
				short num1 = (short)version.Build;
				short num2 = (short)version.Major;
				short num3 = (short)version.Minor;
				int num4 = version.Revision;
				string str2 = string.Concat(new string[9]
				{
					str1,
					" ",
					num2.ToString(),
					".",
					num3.ToString(),
					".",
					num4.ToString(),
					".",
					num1.ToString()
				});
				str1 = str2;
				// Unmatched version pairs keep only the numbers. Major version 10 is named Windows
				// 10 whatever the minor and build numbers are.
				if ((int)num2 == 4)
				{
					if ((int)num3 == 1)
						str1 = str2 + " (WinNT)";
					else if ((int)num3 == 10)
						str1 = str2 + " (Windows 98)";
					else if ((int)num3 == 90)
						str1 = str2 + " (Windows Me)";
				}
				else if ((int)num2 == 5)
				{
					if ((int)num3 == 0)
						str1 = str2 + " (Windows 2000)";
					else if ((int)num3 == 1)
					{
						if ((int)num1 == 2600)
							str1 = str2 + " (Windows XP)";
					}
					else if ((int)num3 == 2 && (int)num1 == 3790)
						str1 = str2 + " (Windows XP 64-bit)";
				}
				else if ((int)num2 == 6)
				{
					if ((int)num3 == 0)
					{
						if ((int)num1 == 6000)
							str1 = str2 + " (Vista / Win2008Server)";
					}
					else if ((int)num3 == 1)
					{
						// This check compares the OS build.
						if ((int)num1 >= 7600)
							str1 = str2 + " (Windows 7 / Win2008Server R2)";
					}
					else if ((int)num3 == 2)
						str1 = str2 + " (Windows 8 / Win2012Server)";
					else if ((int)num3 == 3)
						str1 = str2 + " (Windows 8.1 / Win2012Server R2)";
				}
				else if ((int)num2 == 10)
					str1 = str2 + " (Windows 10)";
			}
			return str1;
		}

		/// <summary>
		/// Returns the first IPv4-style address of the local host, or "" on failure. A failure to
		/// get the host name is logged and returns "".
		/// </summary>
		private string GetInformationIpAddress()
		{
			string str1 = "";
			try
			{
				str1 = Dns.GetHostName();
			}
			catch (Exception ex)
			{
				DateTime now = DateTime.Now;
				this.SaveErrorLogEntry(now, "Exception on System::Net::Dns::GetHostName()", ex.Message);
				return "";
			}
			foreach (IPAddress address in Dns.GetHostEntry(str1).AddressList)
			{
				string str2 = address.ToString();
				if (str2 == "127.0.0.1")
					return "";
				string str3 = str2.Replace(".", " ");
				// An address qualifies when its dotted form splits into four parts, each at most
				// three characters and numeric below 1000. Addresses without dots, such as IPv6,
				// give fewer words and are skipped.
				if (this.CountWords(str3) == 4)
				{
					string[] textArray = this.GetWords(str3);
					if (textArray[0].Length < 4 && textArray[1].Length < 4 && textArray[2].Length < 4 && textArray[3].Length < 4)
					{
						try
						{
							if ((int)Convert.ToInt16(textArray[0]) < 1000 && (int)Convert.ToInt16(textArray[1]) < 1000 && (int)Convert.ToInt16(textArray[2]) < 1000 && (int)Convert.ToInt16(textArray[3]) < 1000)
								return str2;
						}
						catch (Exception)
						{
						}
					}
				}
			}
			return "";
		}

		/// <summary>
		/// Null gives "". Apostrophes are replaced by an acute accent and braces by parentheses,
		/// and the text is then cut to maxLength characters.
		/// </summary>
		private string ProperSqlString(string text, int maxLength)
		{
			if (text == null)
				return "";
			text = text.Replace("'", "´");
			text = text.Replace("'", "´");
			text = text.Replace("{", "(");
			text = text.Replace("}", ")");
			if (text.Length > maxLength)
				text = text.Substring(0, maxLength);
			return text;
		}

		private string ProperSqlString(string text)
		{
			// The large limit means no truncation for any realistic text.
			return this.ProperSqlString(text, 999999999);
		}

		/// <summary>
		/// discount is a percentage. With billIntervallDays below 1, price is a yearly amount split
		/// over billIntervall months; otherwise it is spread over billIntervallDays of a 366-day
		/// year. For example, price 1200, amount 1, discount 10, 3 months gives 1 × 3 × 1200 × 0.9
		/// / 12 = 270.00.
		/// </summary>
		private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
		{
			discount = (100.0 - discount) / 100.0;
			double num;
			if (billIntervallDays < 1.0)
				num = amount * billIntervall * price * discount / 12.0;
			else
				num = amount * billIntervallDays * price * discount / 366.0;
			// Convert.ToInt64 rounds to the nearest whole cent, with halves going to the even
			// value.
			return (double)(Convert.ToInt64(num * 100.0)) / 100.0;
		}

		private double CalculatePriceInclVat(double price, double vat)
		{
			// Price 100 at VAT 25 gives 125.
			return (vat + 100.0) * price / 100.0;
		}

		private double CalculatePriceExclVat(double priceIncl, double vat)
		{
			// The inverse of the previous method: 125 including VAT 25 gives 100.
			return 100.0 / (vat + 100.0) * priceIncl;
		}

		private double CalculateVat(double price, double vat)
		{
			// The VAT amount is rounded to two decimals: price 19.99 at 12 gives 2.3988, which
			// becomes 2.40. A result beyond the long range throws OverflowException.
			return (double)(checked((long)Math.Round(unchecked(price * vat / 100.0 * 100.0)))) / 100.0;
		}

		private double CalculateServicePrice(double price, double amount, double discount)
		{
			// Price 49.5, amount 3, discount 10 gives 148.5 × 0.9 = 133.65.
			return (double)(checked((long)Math.Round(unchecked(price * amount * ((100.0 - discount) / 100.0) * 100.0)))) / 100.0;
		}

		/// <summary>
		/// Returns a new array of length old + increase, copying the old elements in order and
		/// filling the added slots with "". A negative increase smaller than the old length makes
		/// the copy loop throw IndexOutOfRangeException.
		/// </summary>
		private string[] IncreaseStringArray(string[] oldArray, int increase)
		{
			int oldArrayLength = oldArray.Length;
			int newArrayLength = checked(oldArrayLength + increase);
			string[] newArray = new string[checked(newArrayLength - 1 + 1)];
			int index = 0;
			if (oldArrayLength > 0)
			{
				do
				{
					newArray[index] = oldArray[index];
					index = checked(index + 1);
				} while (index < oldArray.Length);
			}
			int num1 = oldArray.Length;
			if (num1 < newArray.Length)
			{
				do
				{
					newArray[num1] = "";
					num1 = checked(num1 + 1);
				} while (num1 < newArray.Length);
			}
			return newArray;
		}

		/// <summary>
		/// Same pattern as IncreaseStringArray; added slots are 0.
		/// </summary>
		private int[] IncreaseInt32Array(int[] oldArray, int increase)
		{
			int oldArrayLength = oldArray.Length;
			int newArrayLength = checked(oldArrayLength + increase);
			int[] newArray = new int[checked(newArrayLength - 1 + 1)];
			int index = 0;
			if (oldArrayLength > 0)
			{
				do
				{
					newArray[index] = oldArray[index];
					index = checked(index + 1);
				} while (index < oldArray.Length);
			}
			int num1 = oldArray.Length;
			if (num1 < newArray.Length)
			{
				do
				{
					newArray[num1] = 0;
					num1 = checked(num1 + 1);
				} while (num1 < newArray.Length);
			}
			return newArray;
		}

		/// <summary>
		/// Same pattern; added slots are 0.
		/// </summary>
		private short[] IncreaseInt16Array(short[] oldArray, int increase)
		{
			int oldArrayLength = oldArray.Length;
			int newArrayLength = checked(oldArrayLength + increase);
			short[] newArray = new short[checked(newArrayLength - 1 + 1)];
			int index = 0;
			if (oldArrayLength > 0)
			{
				do
				{
					newArray[index] = oldArray[index];
					index = checked(index + 1);
				} while (index < oldArray.Length);
			}
			int num1 = oldArray.Length;
			if (num1 < newArray.Length)
			{
				do
				{
					newArray[num1] = (short)0;
					num1 = checked(num1 + 1);
				} while (num1 < newArray.Length);
			}
			return newArray;
		}

		/// <summary>
		/// Same pattern; added slots are 0L.
		/// </summary>
		private long[] IncreaseInt64Array(long[] oldArray, int increase)
		{
			int oldArrayLength = oldArray.Length;
			int newArrayLength = checked(oldArrayLength + increase);
			long[] newArray = new long[checked(newArrayLength - 1 + 1)];
			int index = 0;
			if (oldArrayLength > 0)
			{
				do
				{
					newArray[index] = oldArray[index];
					index = checked(index + 1);
				} while (index < oldArray.Length);
			}
			int num1 = oldArray.Length;
			if (num1 < newArray.Length)
			{
				do
				{
					newArray[num1] = 0L;
					num1 = checked(num1 + 1);
				} while (num1 < newArray.Length);
			}
			return newArray;
		}

		/// <summary>
		/// Same pattern; added slots are false.
		/// </summary>
		private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
		{
			int oldArrayLength = oldArray.Length;
			int newArrayLength = checked(oldArrayLength + increase);
			bool[] newArray = new bool[checked(newArrayLength - 1 + 1)];
			int index = 0;
			if (oldArrayLength > 0)
			{
				do
				{
					newArray[index] = oldArray[index];
					index = checked(index + 1);
				} while (index < oldArray.Length);
			}
			int num1 = oldArray.Length;
			if (num1 < newArray.Length)
			{
				do
				{
					newArray[num1] = false;
					num1 = checked(num1 + 1);
				} while (num1 < newArray.Length);
			}
			return newArray;
		}

		/// <summary>
		/// Same pattern, but each added slot reads DateTime.Now separately, so the filler values
		/// can differ slightly.
		/// </summary>
		private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
		{
			int oldArrayLength = oldArray.Length;
			int newArrayLength = checked(oldArrayLength + increase);
			DateTime[] newArray = new DateTime[checked(newArrayLength - 1 + 1)];
			int index = 0;
			if (oldArrayLength > 0)
			{
				do
				{
					newArray[index] = oldArray[index];
					index = checked(index + 1);
				} while (index < oldArray.Length);
			}
			int num1 = oldArray.Length;
			if (num1 < newArray.Length)
			{
				do
				{
					DateTime now = DateTime.Now;
					newArray[num1] = now;
					num1 = checked(num1 + 1);
				} while (num1 < newArray.Length);
			}
			return newArray;
		}

		/// <summary>
		/// Same pattern; added slots are 0.0.
		/// </summary>
		private double[] IncreaseDoubleArray(double[] oldArray, int increase)
		{
			int oldArrayLength = oldArray.Length;
			int newArrayLength = checked(oldArrayLength + increase);
			double[] newArray = new double[checked(newArrayLength - 1 + 1)];
			int index = 0;
			if (oldArrayLength > 0)
			{
				do
				{
					newArray[index] = oldArray[index];
					index = checked(index + 1);
				} while (index < oldArray.Length);
			}
			int num1 = oldArray.Length;
			if (num1 < newArray.Length)
			{
				do
				{
					newArray[num1] = 0.0;
					num1 = checked(num1 + 1);
				} while (num1 < newArray.Length);
			}
			return newArray;
		}

		/// <summary>
		/// An agreement that is not canceled ends length × 100 months after the start. A canceled
		/// one ends at the first whole period, start + k × length months with k from 1 up to 1000,
		/// on or after cancelDate + cancelTime.
		/// </summary>
		private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, [MarshalAs(UnmanagedType.U1)] bool canceled, DateTime cancelDate, int cancelTime)
		{
			if (!canceled)
				return agreementStart.AddMonths(checked(length * 100));
			DateTime dateTime1 = agreementStart.AddMonths(length);
			DateTime dateTime2 = cancelDate.AddMonths(cancelTime);
			short num = (short)0;
			do
			{
				// For example, a 12-month agreement started in January and canceled in November
				// with 3 months' notice reaches February of the next year, so the end moves from
				// start + 12 to start + 24.
				if (dateTime2 > dateTime1)
					dateTime1 = agreementStart.AddMonths(length * (num + 2));
				num = checked((short)((int)num + 1));
			}
			while ((int)num < 999);
			return dateTime1;
		}

		private void NoUserAccessMessage()
		{
			string text;
			if (this.selectedLanguage == "en")
				text = "The user has no permission.";
			else if (this.selectedLanguage == "no")
				text = "Brukeren mangler tillatelse.";
			else if (this.selectedLanguage == "de")
				text = "Brugeren mangler tilladelse.";
			else if (this.selectedLanguage == "fi")
				text = "Käyttäjälle puuttuu lupa.";
			else
				text = "Användaren saknar behörighet.";
			// The dialog result is ignored, and strStandard_Message is used as the caption.
			int num = (int)MessageBox.Show(text, this.strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		/// <summary>
		/// Extracts readable words from an address. Text without a dot is returned unchanged. Dots
		/// become spaces, and everything from the first "@" is cut off.
		/// </summary>
		private string GetStringFromInternetAddress(string address)
		{
			string address1 = address;
			if (!address.Contains("."))
				return address;
			address = address.Replace(".", " ");
			short index1 = 0;
			int num1 = checked(address.Length - 1);
			short index2;
			while ((int)index1 <= num1)
			{
				if (address.Substring((int)index1, 1) == "@")
				{
					address = address.Substring(0, (int)index1);
					break;
				}
				else
					index1 = checked((short)((int)index1 + 1));
			}
			if (string.IsNullOrEmpty(address.Trim()))
				return address1;
			string[] textArray = this.GetWords(address, " ");
			string str = "";
			index2 = (short)0;
			while ((int)index2 < textArray.Length)
			{
				// Only words longer than four characters without ":", "/" or "," are kept, so
				// "ab.cdefg.hi" gives "cdefg". If no word survives, the original address is
				// returned.
				if (textArray[(int)index2].Length > 4 && !textArray[(int)index2].Contains(":") && !textArray[(int)index2].Contains("/") && !textArray[(int)index2].Contains(","))
				{
					if (str != "")
						str = str + " ";
					str = str + textArray[(int)index2];
				}
				index2 = checked((short)((int)index2 + 1));
			}
			if (str == "")
				return address1;
			return str;
		}

		/// <summary>
		/// Appends the time, the internal text and the exception text as length-prefixed strings to
		/// ErrorLog.bin under binDirectory. binDirectory must end with a separator because it is
		/// joined by plain concatenation.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
		{
			FileStream output = (FileStream)null;
			short num1 = (short)0;
			// It makes up to maxSaveAttempts tries, sleeping timeBetweenSaveLoad milliseconds
			// after each failure. It returns true on the first success, and false if every try
			// fails or maxSaveAttempts is 0 or less.
			while ((int)num1 < (int)this.maxSaveAttempts)
			{
				try
				{
					output = new FileStream(this.binDirectory + "ErrorLog.bin", FileMode.Append);
					BinaryWriter binaryWriter = new BinaryWriter((Stream)output);
					binaryWriter.Write(dateTime.ToString());
					binaryWriter.Write(internalError);
					binaryWriter.Write(exceptionError);
					output.Close();
					return true;
				}
				catch (Exception)
				{
					try
					{
						// If the stream never opened, output is null and Close throws; the empty
						// catch absorbs that.
						output.Close();
					}
					catch (Exception)
					{
					}
					Thread.Sleep((int)this.timeBetweenSaveLoad);
				}
				num1 = checked((short)((int)num1 + 1));
			}
			try
			{
				output.Close();
			}
			catch (Exception)
			{
			}
			return false;
		}

		public void ProcessStart()
		{
			// Shows the wait cursor on this form until ProcessStop restores the default cursor, so
			// callers should pair the two calls.
			this.Cursor = Cursors.WaitCursor;
		}

		public void ProcessStop()
		{
			this.Cursor = Cursors.Default;
		}

		private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
		{
			bool flag = true;
			string str = "";
			string decimalText = Convert.ToString(1.2);
			if (decimalText.Contains(",") == flag)
				str = ",";
			if (decimalText.Contains(".") == flag)
				str = ".";
			double num1 = dblVat;
			dblVat = Convert.ToDouble(this.ConvertToPrice(currency, num1.ToString(), false, false).Replace(",", str).Replace(".", str));
			double num2 = dblPriceExcl;
			dblPriceExcl = Convert.ToDouble(this.ConvertToPrice(currency, num2.ToString(), false, false).Replace(",", str).Replace(".", str));
			double num3 = dblPriceIncl;
			// The round-off is the formatted price including VAT minus the formatted VAT and the
			// formatted price excluding VAT. Only the price including VAT passes true as the third
			// ConvertToPrice argument.
			double num4 = Convert.ToDouble(this.ConvertToPrice(currency, num3.ToString(), flag, false).Replace(",", str).Replace(".", str)) - dblVat - dblPriceExcl;
			// A nonzero difference is pushed 0.00001 further from zero; an exact 0 stays 0.
			if (num4 > 0.0)
				num4 += 1E-05;
			else if (num4 < 0.0)
				num4 -= 1E-05;
			return num4;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private bool CheckValidInternetCharacters(string @string, [MarshalAs(UnmanagedType.U1)] bool email)
		{
			bool flag = true;
			// Encoding.ASCII turns each non-ASCII character into '?', which is in the allowed set.
			byte[] bytes = Encoding.ASCII.GetBytes(@string);
			int index = 0;
			int length = bytes.Length;
			while (index < length)
			{
				byte num = bytes[index];
				if ((int)num != 46 && ((int)num <= 64 || (int)num >= 91) && ((int)num <= 96 || (int)num >= 123) && ((int)num <= 47 || (int)num >= 58) && (int)num != 33 && ((int)num <= 34 || (int)num >= 40) && (int)num != 42 && (int)num != 43 && (int)num != 45 && (int)num != 47 && (int)num != 61 && (int)num != 63 && ((int)num != 64 || email != flag) && ((int)num <= 93 || (int)num >= 97) && ((int)num <= 122 || (int)num >= 127) && (int)num != 140 && (int)num != 142 && (int)num != 156 && (int)num != 158 && (int)num != 159 && (int)num < 192)
					return false;
				index = checked(index + 1);
			}
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private bool CheckValidInternetCharacters(string @string)
		{
			// The default call treats the text as an e-mail address, so @ is allowed.
			return this.CheckValidInternetCharacters(@string, true);
		}

		/// <summary>
		/// Sets the step by magnitude: 1 below 20, 10 below 200, 100 below 2000, 1000 below 20000
		/// and 10000 below 200000. At 200000 or more the increment is left unchanged; for example,
		/// value 150 gets step 10.
		/// </summary>
		private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
		{
			int num1 = 20;
			int num2 = 1;
			int num3 = 200;
			int num4 = 10;
			int num5 = 2000;
			int num6 = 100;
			int num7 = 20000;
			int num8 = 1000;
			int num9 = 200000;
			int num10 = 10000;

			if (numericUpDown.Value < (Decimal)num1)
				numericUpDown.Increment = (Decimal)num2;
			else if (numericUpDown.Value < (Decimal)num3)
				numericUpDown.Increment = (Decimal)num4;
			else if (numericUpDown.Value < (Decimal)num5)
				numericUpDown.Increment = (Decimal)num6;
			else if (numericUpDown.Value < (Decimal)num7)
				numericUpDown.Increment = (Decimal)num8;
			else if (numericUpDown.Value < (Decimal)num9)
				numericUpDown.Increment = (Decimal)num10;
		}

		private void ValidateLabelChange(Label label)
		{
			// Marks the label as edited by using the shared colorChangedText color.
			label.ForeColor = this.colorChangedText;
		}

		private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
		{
			// Only the calendar drop-down colors change; the picker's text box keeps its color.
			dateTimePicker.CalendarTitleForeColor = this.colorChangedText;
			dateTimePicker.CalendarForeColor = this.colorChangedText;
		}

		/// <summary>
		/// Trims the text and strips leading zeros: "0070" becomes "70", and "000" becomes "". The
		/// counter limits the loop to the trimmed length.
		/// </summary>
		private string RemoveInitialZeros(string @string)
		{
			@string = @string.Trim();
			int num = 0;
			int length = @string.Length;
			while (num < length && @string.Length > 0 && @string.Substring(0, 1) == "0")
			{
				@string = @string.Substring(1, checked(@string.Length - 1));
				num = checked(num + 1);
				if (num >= length)
					break;
			}
			return @string;
		}
	}
}
