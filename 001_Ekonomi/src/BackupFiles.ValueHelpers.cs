/*
 * Helper methods for the backup form: cursor switching, window placement, text filtering into
 * numbers, check digits, price and VAT arithmetic, array growth, contract end dates, host
 * information and an append-only error log. The methods read shared form fields rather than taking
 * them as parameters: selectedLanguage picks the message texts, autoScaleRatioX and
 * autoScaleRatioY drive minimum-size scaling, and binDirectory, maxSaveAttempts and
 * timeBetweenSaveLoad control error logging. GetInformationIpAddress writes lookup failures
 * through SaveErrorLogEntry. Most overloads only supply default arguments and forward to one full
 * version.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Management;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Web.UI.DataVisualization.Charting;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using BarcodeLib;
using ZXing;

namespace Ekonomi
{
	public partial class BackupFiles : System.Windows.Forms.Form
	{
		/// <summary>
		/// Shows the wait cursor on this form; ProcessStop restores the default cursor, so the two
		/// are used as a pair around slow work.
		/// </summary>
		public void ProcessStart()
		{
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
		}

		public void ProcessStop()
		{
			this.Cursor = System.Windows.Forms.Cursors.Default;
		}

		/// <summary>
		/// Moves and resizes a form so it lies inside the desktop, then raises its minimum size for
		/// display scaling. Width is checked against the summed working-area widths of all screens,
		/// but height only against the primary screen. ratioX and ratioY set what share of the
		/// extra scale is applied to the minimum size.
		/// </summary>
		private void CheckFormValues(System.Windows.Forms.Form form, double ratioX, double ratioY)
		{
			int totalWidthOfScreens = 0;
			// 700 is kept only when no screen reports itself as primary.
			int heightOfPrimaryScreen = 700;

			foreach (Screen screen in Screen.AllScreens)
			{
				if (screen.Primary == true)
				{
					heightOfPrimaryScreen = screen.WorkingArea.Height;
				}
				totalWidthOfScreens = totalWidthOfScreens + screen.WorkingArea.Width;
			}
			// The 3-pixel margin means a form whose top-left corner is at least 3 pixels past the
			// right or bottom limit counts as off the desktop. Answering No returns at once, so
			// none of the later position, size or minimum-size changes are made.
			if (totalWidthOfScreens < form.Location.X + 3 || heightOfPrimaryScreen < form.Location.Y + 3)
			{
				string formStartupInformation;
				if (selectedLanguage == "en")
				{
					formStartupInformation = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
				}
				else if (selectedLanguage == "no")
				{
					formStartupInformation = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
				}
				else if (selectedLanguage == "de")
				{
					formStartupInformation = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
				}
				else if (selectedLanguage == "fi")
				{
					formStartupInformation = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
				}
				else
				{
					formStartupInformation = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
				}

				if (System.Windows.Forms.MessageBox.Show(this, formStartupInformation, GetMessageTitle(formStartupInformation), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
				{
					return;
				}
				form.Location = new Point(3, 3);
			}
			// Pulls the right edge back inside the total width. If the form is wider than that, x
			// is held at 3 so the left edge stays visible. Example: total width 1920, form width
			// 800 at X 1500 gives x = 1120.
			if (form.Width + form.Location.X > totalWidthOfScreens)
			{
				int x = totalWidthOfScreens - form.Width;
				if (x < 3)
				{
					x = 3;
				}
				form.Location = new Point(x, form.Location.Y);
			}
			if (form.Height + form.Location.Y > heightOfPrimaryScreen)
			{
				int y = heightOfPrimaryScreen - form.Height;
				if (y < 3)
				{
					y = 3;
				}
				form.Location = new Point(form.Location.X, y);
			}
			// Left and top are compared with the virtual screen, which can have negative
			// coordinates when a monitor sits left of or above the primary one.
			if (form.Location.X < SystemInformation.VirtualScreen.Left)
			{
				form.Location = new Point(3, form.Location.Y);
			}
			if (form.Location.Y < SystemInformation.VirtualScreen.Top)
			{
				form.Location = new Point(form.Location.X, 3);
			}
			// Shrinks the form to the available area minus 6 pixels, the 3-pixel margin on each
			// side, but never below its MinimumSize.
			if (form.Width > totalWidthOfScreens)
			{
				int newWidth = totalWidthOfScreens - 6;
				if (newWidth < form.MinimumSize.Width)
				{
					newWidth = form.MinimumSize.Width;
				}
				form.Size = new Size(new Point(newWidth, form.Height));
			}
			if (form.Height > heightOfPrimaryScreen)
			{
				int newHeight = heightOfPrimaryScreen - 6;
				if (newHeight < form.MinimumSize.Height)
				{
					newHeight = form.MinimumSize.Height;
				}
				form.Size = new Size(new Point(form.Width, newHeight));
			}
			// Only dimensions where the minimum and maximum differ are scaled, so a fixed-size
			// axis keeps its size. Example: autoScaleRatioX 1.5 with ratioX 0.25 gives ratioWidth
			// 1.125, so a 400-pixel minimum width becomes 450.
			if (autoScaleRatioX > 1 || autoScaleRatioY > 1)
			{
				if (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height)
				{
					double ratioWidth = (autoScaleRatioX - 1) * ratioX + 1;
					double ratioHeight = (autoScaleRatioY - 1) * ratioY + 1;
					int newMinWidth = form.MinimumSize.Width;
					int newMinHeight = form.MinimumSize.Height;
					if (form.MinimumSize.Width != form.MaximumSize.Width)
					{
						newMinWidth = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * ratioWidth);
						if (newMinWidth > form.MaximumSize.Width)
						{
							// A MaximumSize of 0 means no maximum in WinForms, so the scaled
							// minimum is capped only when a real maximum is set.
							if (form.MaximumSize.Width > 0)
							{
								newMinWidth = form.MaximumSize.Width;
							}
						}
					}
					if (form.MinimumSize.Height != form.MaximumSize.Height)
					{
						newMinHeight = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * ratioHeight);
						if (newMinHeight > form.MaximumSize.Height)
						{
							if (form.MaximumSize.Height > 0)
							{
								newMinHeight = form.MaximumSize.Height;
							}
						}
					}
					form.MinimumSize = new System.Drawing.Size(newMinWidth, newMinHeight);
				}
			}
		}

		/// <summary>
		/// Applies a quarter of the extra horizontal scale and half of the extra vertical scale to
		/// the minimum size.
		/// </summary>
		private void CheckFormValues(System.Windows.Forms.Form form)
		{
			CheckFormValues(form, 0.25, 0.5);
		}

		/// <summary>
		/// Returns a modulus-11 check digit for the digits in number; any non-digit is ignored and
		/// an empty result gives "". Weights start at the rightmost digit. With no multipliers they
		/// cycle 2,3,4,5,6,7,2…; otherwise the nth multiplier digit weights the nth digit from the
		/// right. The result is 11 minus (sum mod 11), "0" when the sum divides evenly, and charX
		/// when that would be 10. Example: "123" gives 3·2 + 2·3 + 1·4 = 16, 16 mod 11 = 5, result
		/// "6".
		/// </summary>
		private string GetMod11(string number, string multipliers, string charX)
		{
			multipliers = OnlyKeepNumbersInString(multipliers);
			number = OnlyKeepNumbersInString(number);
			if (String.IsNullOrEmpty(number))
			{
				return "";
			}
			// Doubles the multiplier string until it is at least as long as the number, so that
			// Substring(i,1) below never runs past its end.
			if (multipliers.Length > 0)
			{
				for (int no = 0; multipliers.Length < number.Length; no++)
				{
					multipliers = multipliers + multipliers;
				}
			}

			int[] numbers = new int[number.Length];
			for (int no = 0; no < numbers.Length; no++)
			{
				numbers[no] = 0;
			}
			// Stores the digits in reverse, so numbers[0] is the rightmost digit and gets the
			// first weight.
			for (short i = 0; i < number.Length; i++)
			{
				numbers[i] = Convert.ToInt32(number.Substring(number.Length - i - 1, 1));
			}

			short n = 2;
			int sum = 0;
			if (multipliers == "")
			{
				for (short i = 0; i < numbers.Length; i++)
				{
					sum = numbers[i] * n + sum;
					n++;
					n = n <= 7 ? n : (short)2;
				}
			}
			else
			{
				for (short i = 0; i < numbers.Length; i++)
				{
					sum = Convert.ToInt32(multipliers.Substring(i, 1)) * numbers[i] + sum;
				}
			}

			// Finds the remainder as a fraction: sum/11 in double minus the integer quotient. For
			// 16 this is 1.4545… − 1 = 0.4545…. The ±0.001 band absorbs floating-point error when
			// the true remainder is zero.
			double d = Convert.ToDouble(sum) / 11;
			double remainder = d - Convert.ToDouble(sum / 11);
			if (remainder < 0.001 && remainder > -0.001)
			{
				return "0";
			}

			// 11 − 0.4545…·11 = 6.0 in the example. Convert.ToInt16 rounds to the nearest whole
			// number, which removes the small floating error before the value is compared with 10.
			remainder = (double)11 - remainder * (double)11;
			if (Convert.ToInt16(remainder) == 10)
			{
				return charX;
			}
			else
			{
				return Convert.ToInt16(remainder).ToString();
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

		private string GetIntFromString(string @string, bool allowNegative)
		{
			return GetIntFromString(@string, allowNegative, 0);
		}

		private string GetIntFromString(string @string)
		{
			return GetIntFromString(@string, false, 0);
		}

		/// <summary>
		/// Keeps only the digits, plus a leading '-' when allowNegative is set or min is negative.
		/// The result is clamped to [min,max] only when max &gt; 0 or min &lt; 0, otherwise the
		/// digit string is returned as it is. Unparsable text such as "" or "-" becomes 0 before
		/// clamping.
		/// </summary>
		private string GetIntFromString(string @string, bool allowNegative, long max, long min)
		{
			@string = @string.Trim();
			string oneChar;
			string newText = "";
			bool negativeIsUsed;
			// A leading minus sign is allowed when the caller asks for it or when a negative lower
			// bound is given.
			if (min < 0 || allowNegative) { negativeIsUsed = true; } else { negativeIsUsed = false; }
			for (short i = 0; i < @string.Length; i++)
			{
				oneChar = @string.Substring(i, 1);
				// The minus sign is kept only as the first character after trimming. A '-'
				// anywhere else is dropped, so "5-3" becomes "53".
				if (oneChar == "0" ||
					oneChar == "1" ||
					oneChar == "2" ||
					oneChar == "3" ||
					oneChar == "4" ||
					oneChar == "5" ||
					oneChar == "6" ||
					oneChar == "7" ||
					oneChar == "8" ||
					oneChar == "9" ||
					oneChar == "-" && negativeIsUsed == true && i == 0)
				{
					newText = newText + oneChar;
				}
			}

			// With max 0 and min 0 the digit string is returned as it is, leading zeros included.
			// Example: GetIntFromString(" 12a3 ", false, 100) keeps "123" and clamps it to "100".
			if (max > 0 || min < 0)
			{
				long value = 0;
				try
				{
					// Empty or sign-only text, and digit strings too long for Int64, fall through
					// as 0 before clamping.
					value = Convert.ToInt64(newText);
				}
				catch (Exception)
				{
				}

				if (value > max)
				{
					value = max;
				}
				else if (value < min)
				{
					value = min;
				}
				newText = value.ToString();
			}

			return newText;
		}

		/// <summary>
		/// A negative range is symmetric, so allowNegative with max 50 clamps to [-50, 50]. With
		/// allowNegative true and max 0, only a leading '-' is kept, because min is 0 and no
		/// clamping happens.
		/// </summary>
		private string GetIntFromString(string @string, bool allowNegative, long max)
		{
			if (allowNegative == true)
			{
				return GetIntFromString(@string, true, max, -max);
			}
			else
			{
				return GetIntFromString(@string, allowNegative, max, 0);
			}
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
		/// Keeps digits, a leading '-' when allowNegative is set, and only the first '.' or ','.
		/// Later separators are dropped, so "1.234,5" becomes "1.2345". With max 0 the filtered
		/// text is returned unparsed and unclamped.
		/// </summary>
		private string GetDoubleFromString(string @string, bool allowNegative, double max)
		{
			@string = @string.Trim();
			string oneChar;
			string newText = "";
			double value;
			bool dotOrComma = false;
			for (short i = 0; i < @string.Length; i++)
			{
				oneChar = @string.Substring(i, 1);
				if (oneChar == "0" ||
					oneChar == "1" ||
					oneChar == "2" ||
					oneChar == "3" ||
					oneChar == "4" ||
					oneChar == "5" ||
					oneChar == "6" ||
					oneChar == "7" ||
					oneChar == "8" ||
					oneChar == "9" ||
					oneChar == "-" && allowNegative == true && i == 0)
				{
					newText = newText + oneChar;
				}
				else if ((oneChar == "," || oneChar == ".") && dotOrComma == false)
				{
					newText = newText + oneChar;
					dotOrComma = true;
				}
			}

			if (!(max == 0))
			{
				double tempDouble = 12.34;
				string tempString = tempDouble.ToString();
				if (tempString.Contains(","))
				{
					newText = newText.Replace(".", ",");
				}
				else if (tempString.Contains("."))
				{
					newText = newText.Replace(",", ".");
				}

				value = 0;
				try
				{
					value = Convert.ToDouble(newText);
				}
				catch (Exception)
				{
				}

				// Clamps to [-max, max] when negatives are allowed and to [0, max] otherwise. The
				// result is formatted back with the current culture's separator.
				if (value > max)
				{
					value = max;
				}
				if (allowNegative == true)
				{
					double tempMax = -max;
					if (value < tempMax)
					{
						value = tempMax;
					}
				}
				else
				{
					if ((value < 0))
					{
						value = 0;
					}
				}
				tempDouble = value;
				newText = tempDouble.ToString();
			}

			return newText;
		}

		/// <summary>
		/// Strings of 12 or more characters are checked in 10-character chunks, each of which must
		/// parse as Int64; this does not test the sign of the value. Shorter strings must parse to
		/// a value above 0, so "0" and "" return false.
		/// </summary>
		private bool CheckIntString(string @string)
		{
			if (@string.Length >= 12)
			{
				// Example: 15 characters gives loopNum 2, and chunks at 0 and 10. The appended
				// zeros make sure the last chunk always has 10 characters.
				int loopNum = @string.Length / 10 + 1;
				@string = @string + "000000000000000000000";

				for (short i = 0; i < loopNum; i++)
				{
					string stringPart = @string.Substring(i * 10, 10);
					try
					{
						System.Convert.ToInt64(stringPart);
					}
					catch (Exception)
					{
						return false;
					}
				}

				return true;
			}
			else
			{
				try
				{
					if (System.Convert.ToInt64(@string) > 0)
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
		}

		/// <summary>
		/// Removes every selected item and then selects the item that now sits where the first
		/// removed one was, or the last item if that index is past the end.
		/// </summary>
		private void RemoveSelectedItems(System.Windows.Forms.ListView listView)
		{
			int newFocus = listView.Items.Count - 1;

			// Iterates backwards so removing an item does not shift the indices still to be
			// visited. newFocus ends as the lowest removed index. Example: five items with 1 and 3
			// selected leave three items, and index 1 is selected.
			for (int no = listView.Items.Count - 1; no > -1; no--)
			{
				if (listView.Items[no].Selected == true)
				{
					newFocus = no >= newFocus ? newFocus : no;
					listView.Items.RemoveAt(no);
				}
			}

			// If nothing was selected, newFocus stays at the last index, so the last item becomes
			// selected.
			if (listView.Items.Count >= 1)
			{
				if ((listView.Items.Count - 1) < newFocus)
				{
					listView.Items[listView.Items.Count - 1].Selected = true;
				}
				else
				{
					listView.Items[newFocus].Selected = true;
				}
				listView.Select();
			}
		}

		/// <summary>
		/// Builds text such as "Win32NT 6.1.0.7601 (…)" from the platform and version. The parts
		/// are written in the order major.minor.revision.build, and a readable label is added only
		/// for the major/minor (and sometimes build) pairs listed below.
		/// </summary>
		private string GetInformationOsVersion()
		{
			string strInformation;
			switch (System.Environment.OSVersion.Platform)
			{
				case PlatformID.Win32NT:
					strInformation = "Win32NT";
					break;
				case PlatformID.Win32S:
					strInformation = "Win32S";
					break;
				case PlatformID.Win32Windows:
					strInformation = "Win32Windows";
					break;
				default:
					strInformation = "WinCE";
					break;
			}

			System.Version vVersion = System.Environment.OSVersion.Version;
			if (!(vVersion == null))
			{
				short build = (short)vVersion.Build;
				short major = (short)vVersion.Major;
				short minor = (short)vVersion.Minor;
				// revision comes from the OS version and is kept as int.
				int revision = vVersion.Revision;

				strInformation = strInformation + " " + major + "." + minor + "." + revision + "." + build;
				if (major == 4)
				{
					if (minor == 1)
					{
						strInformation = strInformation + " (WinNT)";
					}
					else if (minor == 10)
					{
						strInformation = strInformation + " (Windows 98)";
					}
					else if (minor == 90)
					{
						strInformation = strInformation + " (Windows Me)";
					}
				}
				else if (major == 5)
				{
					if (minor == 0)
					{
						strInformation = strInformation + " (Windows 2000)";
					}
					else if (minor == 1)
					{
						if (build == 2600)
						{
							strInformation = strInformation + " (Windows XP)";
						}
					}
					else if (minor == 2)
					{
						if (build == 3790)
						{
							strInformation = strInformation + " (Windows XP 64-bit)";
						}
					}
				}
				else if (major == 6)
				{
					if (minor == 0)
					{
						if (build == 6000)
						{
							strInformation = strInformation + " (Vista / Win2008Server)";
						}
					}
					else if (minor == 1)
					{
						if (build >= 7600)
						{
							strInformation = strInformation + " (Windows 7 / Win2008Server R2)";
						}
					}
					else if (minor == 2)
					{
						strInformation = strInformation + " (Windows 8 / Win2012Server)";
					}
					else if (minor == 3)
					{
						strInformation = strInformation + " (Windows 8.1 / Win2012Server R2)";
					}
				}
				else if (major == 10)
				{
					strInformation = strInformation + " (Windows 10)";
				}
			}

			return strInformation;
		}

		/// <summary>
		/// Returns the first address of the local host whose dotted form has four parts of at most
		/// three digits, which selects an IPv4 address. Returns "" when no address matches, when
		/// the host name lookup fails (the failure is logged), or as soon as the loopback address
		/// is met.
		/// </summary>
		private string GetInformationIpAddress()
		{
			string hostName = "";
			try
			{
				hostName = System.Net.Dns.GetHostName();
			}
			catch (Exception ex)
			{
				System.DateTime saveTime_ = System.DateTime.Now;
				SaveErrorLogEntry(saveTime_, "Exception on System::Net::Dns::GetHostName()", ex.Message);
				return "";
			}
			System.Net.IPHostEntry myIPAddresses = System.Net.Dns.GetHostEntry(hostName);
			for (short i = 0; i < myIPAddresses.AddressList.Length; i++)
			{
				string rawIp = myIPAddresses.AddressList[i].ToString();
				if (rawIp == "127.0.0.1")
				{
					return "";
				}
				string rawIp2 = rawIp.Replace(".", " ");
				// Dots become spaces so the address can be split into words. Any entry that does
				// not split into four short numeric parts is skipped.
				if (CountWords(rawIp2) == 4)
				{
					string[] ipParts = new string[4];
					ipParts = GetWords(rawIp2);
					if (ipParts[0].Length < 4 && ipParts[1].Length < 4 && ipParts[2].Length < 4 && ipParts[3].Length < 4)
					{
						try
						{
							if ((Convert.ToInt16(ipParts[0]) < 1000) && (Convert.ToInt16(ipParts[1]) < 1000) && (Convert.ToInt16(ipParts[2]) < 1000) && (Convert.ToInt16(ipParts[3]) < 1000))
							{
								return rawIp;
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

		/// <summary>
		/// Replaces apostrophes with an acute accent and curly braces with parentheses, then cuts
		/// the text to maxLength characters. Null gives "". The one-argument overload uses
		/// 999999999 as its length limit.
		/// </summary>
		private string ProperSqlString(string text, int maxLength)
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
		private string ProperSqlString(string text)
		{
			return ProperSqlString(text, 999999999);
		}
		/// <summary>
		/// Returns the price for one billing period, rounded to two decimals. Discount is a
		/// percentage, and price is spread over 12 months, or over 366 days when billIntervallDays
		/// is at least 1. Example: price 1200, amount 2, discount 10, interval 3 months:
		/// 2·3·1200·0.9/12 = 540.00.
		/// </summary>
		private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
		{
			discount = ((100 - discount) / 100);
			double priceCalc;
			if (billIntervallDays < 1)
			{
				priceCalc = (amount * billIntervall * price * discount / 12);
			}
			else
			{
				priceCalc = (amount * billIntervallDays * price * discount / 366);
			}

			// Convert.ToInt64 rounds to the nearest whole number, with ties going to the even
			// value, so multiplying by 100 and dividing back rounds to cents.
			return ((Convert.ToDouble(Convert.ToInt64(priceCalc * 100)) / 100));
		}

		/// <summary>
		/// Adds a VAT percentage: price 100 at 25 gives 125. This is not rounded.
		/// </summary>
		private double CalculatePriceInclVat(double price, double vat)
		{
			return ((vat + 100) * price / 100);
		}

		/// <summary>
		/// Reverses CalculatePriceInclVat: 125 at 25 gives 100/125·125 = 100. This is not rounded.
		/// </summary>
		private double CalculatePriceExclVat(double priceIncl, double vat)
		{
			return (100 / (vat + 100) * priceIncl);
		}

		/// <summary>
		/// VAT amount rounded to cents: price 99.99 at 25 gives 24.9975, which rounds to 25.00.
		/// </summary>
		private double CalculateVat(double price, double vat)
		{
			return (Convert.ToDouble(Convert.ToInt64(price * vat / 100 * 100)) / 100);
		}

		/// <summary>
		/// Line total after a percentage discount, rounded to cents: price 10, amount 3, discount
		/// 20 gives 24.00.
		/// </summary>
		private double CalculateServicePrice(double price, double amount, double discount)
		{
			return (Convert.ToDouble(Convert.ToInt64(price * amount * ((100 - discount) / 100) * 100)) / 100);
		}

		/// <summary>
		/// The Increase…Array methods return a new array that is longer by increase, copy the old
		/// values to the front and fill the new slots with a default. The caller must use the
		/// returned array, because the old one keeps its length.
		/// </summary>
		private string[] IncreaseStringArray(string[] oldArray, int increase)
		{
			int oldLength = oldArray.Length;
			string[] newArray = new string[oldLength + increase];
			for (int no = 0; no < oldLength; no++)
			{
				newArray[no] = oldArray[no];
			}
			for (int no = oldArray.Length; no < newArray.Length; no++)
			{
				newArray[no] = "";
			}

			return newArray;
		}
		private int[] IncreaseInt32Array(int[] oldArray, int increase)
		{
			int oldLength = oldArray.Length;
			int[] newArray = new int[oldLength + increase];
			for (int no = 0; no < oldLength; no++)
			{
				newArray[no] = oldArray[no];
			}
			for (int no = oldArray.Length; no < newArray.Length; no++)
			{
				newArray[no] = 0;
			}

			return newArray;
		}
		private short[] IncreaseInt16Array(short[] oldArray, int increase)
		{
			int oldLength = oldArray.Length;
			short[] newArray = new short[oldLength + increase];
			for (int no = 0; no < oldLength; no++)
			{
				newArray[no] = oldArray[no];
			}
			for (int no = oldArray.Length; no < newArray.Length; no++)
			{
				newArray[no] = 0;
			}

			return newArray;
		}

		private long[] IncreaseInt64Array(long[] oldArray, int increase)
		{
			int oldLength = oldArray.Length;
			long[] newArray = new long[oldLength + increase];
			for (int no = 0; no < oldLength; no++)
			{
				newArray[no] = oldArray[no];
			}
			for (int no = oldArray.Length; no < newArray.Length; no++)
			{
				newArray[no] = 0;
			}

			return newArray;
		}

		private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
		{
			int oldLength = oldArray.Length;
			bool[] newArray = new bool[oldLength + increase];
			for (int no = 0; no < oldLength; no++)
			{
				newArray[no] = oldArray[no];
			}
			for (int no = oldArray.Length; no < newArray.Length; no++)
			{
				newArray[no] = false;
			}

			return newArray;
		}

		private System.DateTime[] IncreaseDateArray(System.DateTime[] oldArray, int increase)
		{
			int oldLength = oldArray.Length;
			System.DateTime[] newArray = new System.DateTime[oldLength + increase];
			for (int no = 0; no < oldLength; no++)
			{
				newArray[no] = oldArray[no];
			}
			for (int no = oldArray.Length; no < newArray.Length; no++)
			{
				// New date slots receive the current time, read again for each slot.
				newArray[no] = System.DateTime.Now;
			}

			return newArray;
		}

		private double[] IncreaseDoubleArray(double[] oldArray, int increase)
		{
			int oldLength = oldArray.Length;
			double[] newArray = new double[oldLength + increase];
			for (int no = 0; no < oldLength; no++)
			{
				newArray[no] = oldArray[no];
			}
			for (int no = oldArray.Length; no < newArray.Length; no++)
			{
				newArray[no] = 0;
			}

			return newArray;
		}

		/// <summary>
		/// Gives the end of a contract that runs in periods of length months from agreementStart.
		/// An uncanceled contract returns start plus 100 periods as an open-ended date. A canceled
		/// one is extended period by period until its end is at or after cancelDate plus cancelTime
		/// months, up to 1000 periods.
		/// </summary>
		private System.DateTime GetLastOrderAgreementEndDate(System.DateTime agreementStart, int length, bool canceled, System.DateTime cancelDate, int cancelTime)
		{
			System.DateTime tempDateTime;
			if (canceled == false)
			{
				return (agreementStart.AddMonths(length * 100));
			}
			tempDateTime = agreementStart.AddMonths(length);
			System.DateTime tempDateTime2 = cancelDate.AddMonths(cancelTime);
			// Example in months from the start: length 12, cancellation at month 20 with 3 months
			// notice gives a notice end of 23. The first end, 12, is earlier, so i = 0 sets 24,
			// and later iterations leave 24 unchanged. With length 0 the end never moves.
			for (short i = 0; i < 999; i++)
			{
				if (tempDateTime2 > tempDateTime)
				{
					tempDateTime = agreementStart.AddMonths(length * (i + 2));
				}
			}
			return tempDateTime;
		}

		/// <summary>
		/// Shows the no-permission text in the selected language. Any language code not listed
		/// falls to the last branch. The dialog caption comes from strStandard_Message.
		/// </summary>
		private void NoUserAccessMessage()
		{
			string noAccessText;
			if (selectedLanguage == "en")
			{
				noAccessText = "The user has no permission.";
			}
			else if (selectedLanguage == "no")
			{
				noAccessText = "Brukeren mangler tillatelse.";
			}
			else if (selectedLanguage == "de")
			{
				noAccessText = "Brugeren mangler tilladelse.";
			}
			else if (selectedLanguage == "fi")
			{
				noAccessText = "Käyttäjälle puuttuu lupa.";
			}
			else
			{
				noAccessText = "Användaren saknar behörighet.";
			}

			MessageBox.Show(noAccessText, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		private string GetStringFromInternetAddress(string address)
		{
			string textReturned = address;
			if (!address.Contains("."))
			{
				return address;
			}

			address = address.Replace(".", " ");
			for (short j = 0; j < address.Length; j++)
			{
				if (address.Substring(j, 1) == "@")
				{
					address = address.Substring(0, j);
					break;
				}
			}


			if (String.IsNullOrEmpty(address.Trim()))
			{
				return textReturned;
			}

			string[] textParts = GetWords(address, " ");
			string newAddress = "";
			for (short i = 0; i < textParts.Length; i++)
			{
				if (textParts[i].Length > 4 && !textParts[i].Contains(":") && !textParts[i].Contains("/") && !textParts[i].Contains(","))
				{
					if (newAddress != "")
					{
						newAddress = newAddress + " ";
					}
					newAddress = newAddress + textParts[i];
				}
			}
			if (newAddress == "")
			{
				return textReturned;
			}
			else
			{
				return newAddress;
			}
		}

		/// <summary>
		/// Appends one entry to ErrorLog.bin in binDirectory: the time as culture-formatted text,
		/// then both messages, each written by BinaryWriter as a length-prefixed string. A reader
		/// must read three strings per entry in this order. Failed attempts wait
		/// timeBetweenSaveLoad and retry up to maxSaveAttempts times; the method returns false when
		/// all of them fail or when maxSaveAttempts is 0 or less.
		/// </summary>
		private bool SaveErrorLogEntry(System.DateTime dateTime, string internalError, string exceptionError)
		{
			FileStream saveDataFileStream = null;
			BinaryWriter saveDataStreamWriter;
			// Loop until file is saved successfully.
			int saveAtt = 0;
			while (saveAtt < maxSaveAttempts)
			{
				try
				{
					saveDataFileStream = new FileStream(binDirectory + "ErrorLog.bin", System.IO.FileMode.Append);
					saveDataStreamWriter = new BinaryWriter(saveDataFileStream);
					saveDataStreamWriter.Write(dateTime.ToString());
					saveDataStreamWriter.Write(internalError);
					saveDataStreamWriter.Write(exceptionError);
					saveDataFileStream.Close();
					return true;
				}
				catch (Exception)
				{
					try
					{
						saveDataFileStream.Close();
					}
					catch (Exception)
					{
					}
					Thread.Sleep(timeBetweenSaveLoad);
				}
				saveAtt = saveAtt + 1;
			}
			try
			{
				saveDataFileStream.Close();
			}
			catch (Exception)
			{
			}
			return false;
		}

		/// <summary>
		/// Returns the rounding difference between the rounded price including VAT and the sum of
		/// the rounded VAT and the rounded price excluding VAT, pushed 0.00001 further from zero
		/// when it is not zero.
		/// </summary>
		private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
		{
			string seperator = "";
			string tempString = System.Convert.ToString((double)1.2);
			if (tempString.Contains(",") == true)
			{
				seperator = ",";
			}
			if (tempString.Contains(".") == true)
			{
				seperator = ".";
			}

			dblVat = System.Convert.ToDouble(ConvertToPrice(currency, "" + dblVat, false, false).Replace(",", seperator).Replace(".", seperator));
			dblPriceExcl = System.Convert.ToDouble(ConvertToPrice(currency, "" + dblPriceExcl, false, false).Replace(",", seperator).Replace(".", seperator));
			double roundOff = System.Convert.ToDouble(ConvertToPrice(currency, "" + dblPriceIncl, true, false).Replace(",", seperator).Replace(".", seperator)) - dblVat - dblPriceExcl;
			if (roundOff > 0)
			{
				roundOff = roundOff + 0.00001;
			}
			else if (roundOff < 0)
			{
				roundOff = roundOff - 0.00001;
			}

			return roundOff;
		}

		/// <summary>
		/// Accepts only letters, digits and the listed punctuation. Spaces, '(', ')', ',', ';',
		/// ':', '&lt;', '&gt;', '[', ']', '"' and control characters make it return false, and '@'
		/// passes only when email is true. An empty string returns true. The one-argument overload
		/// treats the text as an e-mail address.
		/// </summary>
		private bool CheckValidInternetCharacters(string @string, bool email)
		{
			byte[] bytes = System.Text.Encoding.ASCII.GetBytes(@string);
			byte currentByte;
			for (int i = 0; i < bytes.Length; i++)
			{
				currentByte = bytes[i];
				//"a".."z" = 97..122
				//"A".."Z" = 65..90
				//"0".."9" = 48..57
				//"!" = 33
				//"#" to "'" = 35..39
				//"*" = 42
				//"+" = 43
				//"-" = 45
				//"/" = 47
				//"." = 46
				//"=" = 61
				//"?" = 63
				//"@" = 64
				//"^" to "_" = 94..95
				//"`" = 96
				//"{" to "~" = 123..126
				//"Œ" = 140
				//"Ž" = 142
				//"œ" = 156
				//"ž" = 158
				//"Ÿ" = 159
				if (currentByte == 46 ||
					currentByte >= 65 && currentByte <= 90 ||
					currentByte >= 97 && currentByte <= 122 ||
					currentByte >= 48 && currentByte <= 57 ||
					currentByte == 33 ||
					currentByte >= 35 && currentByte <= 39 ||
					currentByte == 42 ||
					currentByte == 43 ||
					currentByte == 45 ||
					currentByte == 47 ||
					currentByte == 61 ||
					currentByte == 63 ||
					currentByte == 64 && email == true ||
					currentByte >= 94 && currentByte <= 95 ||
					currentByte == 96 ||
					currentByte >= 123 && currentByte <= 126 ||
					currentByte == 140 ||
					currentByte == 142 ||
					currentByte == 156 ||
					currentByte == 158 ||
					currentByte == 159 ||
					currentByte >= 192)
				{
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
			return CheckValidInternetCharacters(@string, true);
		}

		/// <summary>
		/// Picks the spin step from the current value: below 20 the step is 1, below 200 it is 10,
		/// and so on up to 10000 below 200000. At 200000 or more the existing Increment is left as
		/// it is.
		/// </summary>
		private void NumericUpDownSetIncrement(System.Windows.Forms.NumericUpDown numericUpDown)
		{
			const int priceVolume1 = 20;
			const int priceVolume2 = 200;
			const int priceVolume3 = 2000;
			const int priceVolume4 = 20000;
			const int priceVolume5 = 200000;
			const int priceStep1 = 1;
			const int priceStep2 = 10;
			const int priceStep3 = 100;
			const int priceStep4 = 1000;
			const int priceStep5 = 10000;
			if (numericUpDown.Value < priceVolume1)
			{
				numericUpDown.Increment = priceStep1;
			}
			else if (numericUpDown.Value < priceVolume2)
			{
				numericUpDown.Increment = priceStep2;
			}
			else if (numericUpDown.Value < priceVolume3)
			{
				numericUpDown.Increment = priceStep3;
			}
			else if (numericUpDown.Value < priceVolume4)
			{
				numericUpDown.Increment = priceStep4;
			}
			else if (numericUpDown.Value < priceVolume5)
			{
				numericUpDown.Increment = priceStep5;
			}
		}

		/// <summary>
		/// Colors a label with colorChangedText, the same color ValidateDateTimePickerChange gives
		/// a date picker's calendar.
		/// </summary>
		private void ValidateLabelChange(System.Windows.Forms.Label label)
		{
			label.ForeColor = colorChangedText;
		}
		private void ValidateDateTimePickerChange(System.Windows.Forms.DateTimePicker dateTimePicker)
		{
			dateTimePicker.CalendarTitleForeColor = colorChangedText;
			dateTimePicker.CalendarForeColor = colorChangedText;
		}

		/// <summary>
		/// Trims the text and removes its leading '0' characters: "0012" gives "12" and "000" gives
		/// "". The loop is bounded by the trimmed length and stops at the first other character.
		/// </summary>
		private string RemoveInitialZeros(string @string)
		{
			@string = @string.Trim();
			int length = @string.Length;
			for (int i = 0; i < length; i++)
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
