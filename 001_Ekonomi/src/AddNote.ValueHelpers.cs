/*
 * Keeps a window inside the desktop and scales its minimum size. Also computes modulus-11 check
 * digits, filters typed text into integer or decimal strings with optional clamping, does money
 * and VAT sums rounded to hundredths, grows typed arrays, and handles small UI, OS and network
 * queries. Short overloads fill in defaults and forward to the fullest one. A few methods call
 * each other, such as the host lookup logging failures through SaveErrorLogEntry. Shared state
 * comes from form fields: selectedLanguage picks message text, binDirectory, maxSaveAttempts and
 * timeBetweenSaveLoad drive error logging, and autoScaleRatioX/Y drive size scaling.
 */
using System;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Microsoft.Win32;

namespace Ekonomi
{
    public partial class AddNote : Form
	{
		/// <summary>
		/// Pulls form back inside the desktop and then enlarges its minimum size by the form's
		/// auto-scale ratios. The width limit is the sum of every screen's working-area width, as
		/// if the screens sat side by side. The height limit is the primary screen's working-area
		/// height, or 700 if no screen reports as primary. ratioX/ratioY only weight the scale
		/// fields: with autoScaleRatioX 1.4 and ratioX 0.25 the factor is (1.4-1)*0.25+1 = 1.1.
		/// </summary>
		private void CheckFormValues(Form form, double ratioX, double ratioY)
		{
			bool flag = true;
			int num = 0;
			int num2 = 700;
			foreach (System.Windows.Forms.Screen allScreen in System.Windows.Forms.Screen.AllScreens)
			{
				if (allScreen.Primary == flag)
				{
					num2 = allScreen.WorkingArea.Height;
				}

				num = allScreen.WorkingArea.Width + num;
			}

			// A top-left corner within 3 pixels of the far edges, or beyond them, counts as lost.
			// The user is asked before the form moves to (3,3), and answering No returns at once,
			// skipping every later position and size step.
			if (num < form.Location.X + 3 || num2 < form.Location.Y + 3)
			{
				string windowsProgramDirectory2;
				if (this.selectedLanguage == "en")
				{
					windowsProgramDirectory2 = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
				}
				else if (this.selectedLanguage == "no")
				{
					windowsProgramDirectory2 = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
				}
				else if (this.selectedLanguage == "de")
				{
					windowsProgramDirectory2 = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
				}
				else if (this.selectedLanguage == "fi")
				{
					windowsProgramDirectory2 = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
				}
				else
				{
					windowsProgramDirectory2 = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
				}

				if (MessageBox.Show(this, windowsProgramDirectory2, this.GetMessageTitle(windowsProgramDirectory2), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				{
					return;
				}

				Point point = new Point(3, 3);
				form.Location = point;
			}

			// When the right edge passes the total width, the form shifts left to end at that
			// edge, but never left of x=3. With a total of 1920, width 800 and X 1500, X becomes
			// 1120; a 2000-wide form gets 3.
			if (form.Width + form.Location.X > num)
			{
				int num3;
				int num4 = num3 = num - form.Width;
				int num5;

				if (num4 >= 3)
				{
					num5 = num3;
				}
				else
				{
					num5 = 3;
				}

				Point point = new Point(num5, form.Location.Y);
				form.Location = point;
			}

			// Same rule on the vertical axis against the primary screen height, again with 3 as
			// the smallest allowed Y.
			if (form.Height + form.Location.Y > num2)
			{
				int num3;
				int num4 = num3 = num2 - form.Height;
				int num5;

				if (num4 >= 3)
				{
					num5 = num3;
				}
				else
				{
					num5 = 3;
				}

				Point point = new Point(form.Location.X, num5);
				form.Location = point;
			}

			// Any coordinate left of or above the virtual screen's origin snaps to 3 on that axis.
			// This runs after the right and bottom corrections, so it has the last word on
			// position.
			if (form.Location.X < SystemInformation.VirtualScreen.Left)
			{
				Point point = new Point(3, form.Location.Y);
				form.Location = point;
			}

			if (form.Location.Y < SystemInformation.VirtualScreen.Top)
			{
				Point point = new Point(form.Location.X, 3);
				form.Location = point;
			}

			int num6;
			Size minimumSize;
			Size maximumSize;
			// A form wider than the total width shrinks to that width less 6, but never below its
			// MinimumSize width. The height block below does the same against the primary height.
			if (form.Width > num)
			{
				num6 = num - 6;
				minimumSize = form.MinimumSize;
				int num3 = minimumSize.Width;
				if (num6 < num3)
				{
					minimumSize = form.MinimumSize;
					num6 = minimumSize.Width;
				}

				Point point = new Point(num6, form.Height);
				Size size = new Size(point);
				form.Size = size;
			}

			if (form.Height > num2)
			{
				num6 = num2 - 6;
				minimumSize = form.MinimumSize;
				int num3 = minimumSize.Height;
				if (num6 < num3)
				{
					minimumSize = form.MinimumSize;
					num6 = minimumSize.Height;
				}

				Point point = new Point(form.Width, num6);
				Size size = new Size(point);
				form.Size = size;
			}

			// Scaling runs only when a ratio exceeds 1.0. A form whose minimum and maximum sizes
			// match in both dimensions is treated as fixed-size and left alone.
			if (autoScaleRatioX > 1.0 || autoScaleRatioY > 1.0)
			{
				minimumSize = form.MinimumSize;
				int num7 = minimumSize.Width;
				maximumSize = form.MaximumSize;
				int num8 = maximumSize.Width;
				if (num7 == num8)
				{
					minimumSize = form.MinimumSize;
					int num3 = minimumSize.Height;
					maximumSize = form.MaximumSize;
					int num4 = maximumSize.Height;
					if (num3 == num4)
					{
						return;
					}
				}

				// Each axis scales only when its minimum and maximum differ. The scaled value is
				// capped at MaximumSize unless that is 0, which in WinForms means no maximum.
				// Convert.ToInt32 rounds to nearest, halves to even, so 500 * 1.1 gives 550.
				double num9 = (autoScaleRatioX - 1.0) * ratioX + 1.0;
				double num10 = (autoScaleRatioY - 1.0) * ratioY + 1.0;
				minimumSize = form.MinimumSize;
				int width = minimumSize.Width;
				minimumSize = form.MinimumSize;
				int height = minimumSize.Height;
				minimumSize = form.MinimumSize;
				maximumSize = form.MaximumSize;
				int num11 = maximumSize.Width;
				if (minimumSize.Width != num11)
				{
					minimumSize = form.MinimumSize;
					width = Convert.ToInt32(Convert.ToDouble(minimumSize.Width) * num9);
					maximumSize = form.MaximumSize;
					int num3 = maximumSize.Width;
					if (width > num3)
					{
						maximumSize = form.MaximumSize;
						int num4 = maximumSize.Width;
						if (num4 > 0)
						{
							maximumSize = form.MaximumSize;
							width = maximumSize.Width;
						}
					}
				}

				minimumSize = form.MinimumSize;
				int num12 = minimumSize.Height;
				maximumSize = form.MaximumSize;
				int num13 = maximumSize.Height;
				if (num12 != num13)
				{
					minimumSize = form.MinimumSize;
					height = Convert.ToInt32(Convert.ToDouble(minimumSize.Height) * num10);
					maximumSize = form.MaximumSize;
					int num3 = maximumSize.Height;
					if (height > num3)
					{
						maximumSize = form.MaximumSize;
						num13 = maximumSize.Height;
						if (num13 > 0)
						{
							maximumSize = form.MaximumSize;
							height = maximumSize.Height;
						}
					}
				}

				// MinimumSize is replaced as a whole. An axis that was not scaled keeps the value
				// read into width or height above.
				Size size2 = new Size(width, height);
				form.MinimumSize = size2;
			}
		}

		/// <summary>
		/// Default weights take a quarter of the extra horizontal scale and half of the vertical.
		/// </summary>
		private void CheckFormValues(Form form)
		{
			CheckFormValues(form, 0.25, 0.5);
		}

		/// <summary>
		/// Computes a modulus-11 check digit. Non-digits are stripped from number and multipliers,
		/// and an empty number yields "". Digits are weighted from the right, so array[0] is the
		/// last digit. Without multipliers the weights cycle 2,3,4,5,6,7; otherwise the multiplier
		/// digits are used left to right. For remainder r of the weighted sum, the result is "0"
		/// when r is 0, else 11-r, with 10 replaced by charX. For "123": 3*2+2*3+1*4 = 16, r = 5,
		/// result "6".
		/// </summary>
		private string GetMod11(string number, string multipliers, string charX)
		{
			multipliers = OnlyKeepNumbersInString(multipliers);
			number = OnlyKeepNumbersInString(number);
			if (string.IsNullOrEmpty(number))
			{
				return "";
			}

			if (multipliers.Length > 0)
			{
				int num = 0;
				// Doubles the multiplier string by concatenation until it covers every digit;
				// "765" for a 7-digit number grows to 12 characters. Only the first number.Length
				// characters are read.
				while (multipliers.Length < number.Length)
				{
					multipliers = string.Concat(multipliers, multipliers);
					num++;
				}
			}

			int[] array = new int[number.Length];
			int num3 = 0;
			if (num3 < array.Length)
			{
				do
				{
					array[num3] = 0;
					num3++;
				} while (num3 < array.Length);
			}

			short num5 = 0;
			if (num5 < number.Length)
			{
				do
				{
					// Fills the array in reverse, so the first weight lands on the rightmost digit
					// of number.
					array[num5] = Convert.ToInt32(number.Substring(number.Length - num5 - 1, 1));
					num5 = (short)(num5 + 1);
				} while (num5 < number.Length);
			}

			short num6 = 2;
			int num7 = 0;
			if (string.Equals(multipliers, ""))
			{
				short num8 = 0;
				int num2 = array.Length;
				if (num8 < num2)
				{
					do
					{
						num7 = array[num8] * num6 + num7;
						num6 = (short)(num6 + 1);
						if (num6 > 7)
						{
							num6 = 2;
						}

						num8 = (short)(num8 + 1);
					} while (num8 < num2);
				}
			}
			else
			{
				num3 = 0;
				if (num3 < array.Length)
				{
					do
					{
						num7 = Convert.ToInt32(multipliers.Substring(num3, 1)) * array[num3] + num7;
						num3++;
					} while (num3 < array.Length);
				}
			}

			// num7 / 11 is integer division, so num10 is the fraction r/11. The ±0.001 band
			// catches r = 0 despite floating-point error in the division.
			double num9 = Convert.ToDouble(num7) / 11.0;
			double num10 = num9 - Convert.ToDouble(num7 / 11);
			if (num10 < 0.001 && num10 > -0.001)
			{
				return "0";
			}

			// Turns the fraction back into 11-r. Convert.ToInt16 rounds to nearest, which absorbs
			// tiny floating errors. r = 1 gives 10, which has no single digit, hence charX.
			num10 = 11.0 - num10 * 11.0;
			if (Convert.ToInt16(num10) == 10)
			{
				return charX;
			}

			short num11 = Convert.ToInt16(num10);
			return num11.ToString();
		}

		private string GetMod11(string number, string multipliers)
		{
			return GetMod11(number, multipliers, "X");
		}

		/// <summary>
		/// With empty multipliers the cyclic 2..7 weights apply.
		/// </summary>
		private string GetMod11(string number)
		{
			return GetMod11(number, "", "X");
		}

		/// <summary>
		/// max 0 with min 0 switches off clamping in the full overload, so only character filtering
		/// happens.
		/// </summary>
		private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative)
		{
			return GetIntFromString(@string, allowNegative, 0L);
		}

		private string GetIntFromString(string @string)
		{
			return GetIntFromString(@string, false, 0L);
		}

		/// <summary>
		/// Keeps only the digits 0-9 and a permitted leading minus, dropping everything else, so
		/// "12a3" gives "123". Clamping to [min, max] runs only when max is positive or min is
		/// negative. An empty or unparsable result, such as a lone "-" or a value too large for a
		/// long, then counts as 0, so "" becomes "0", or becomes min when min is above 0.
		/// </summary>
		private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, long max, long min)
		{
			bool flag = true;
			// A minus sign is kept only when negatives are allowed or min is negative, and only
			// as the first character after trimming.
			bool allowMinus = allowNegative || min < 0L;
			@string = @string.Trim();
			string text = "";
			short num = 0;
			if (num < @string.Length)
			{
				do
				{
					string str = @string.Substring(num, 1);
					if (string.Equals(str, "0") || string.Equals(str, "1") || string.Equals(str, "2") || string.Equals(str, "3") || string.Equals(str, "4") || string.Equals(str, "5") || string.Equals(str, "6") || string.Equals(str, "7") || string.Equals(str, "8") || string.Equals(str, "9") || (string.Equals(str, "-") && ((allowMinus == flag) && (num == 0))))
					{
						text = string.Concat(text, str);
					}

					num = (short)(num + 1);
				} while (num < @string.Length);
			}

			if (max > 0L || min < 0L)
			{
				long num2 = 0L;
				try
				{
					num2 = Convert.ToInt64(text);
				}
				catch (Exception)
				{
				}

				if (num2 > max)
				{
					num2 = max;
				}
				else if (num2 < min)
				{
					num2 = min;
				}

				text = num2.ToString();
			}

			return text;
		}

		/// <summary>
		/// With negatives allowed the range is symmetric, [-max, max]: max 100 turns "-250" into
		/// "-100". Otherwise min is 0 and no minus sign is kept.
		/// </summary>
		private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, long max)
		{
			bool flag = true;
			string result;
			if (allowNegative == flag)
			{
				result = GetIntFromString(@string, true, max, -max);
			}
			else
			{
				result = GetIntFromString(@string, allowNegative, max, 0L);
			}

			return result;
		}

		private string GetDoubleFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative)
		{
			return GetDoubleFromString(@string, allowNegative, 0.0);
		}

		private string GetDoubleFromString(string @string)
		{
			return GetDoubleFromString(@string, false);
		}

		/// <summary>
		/// Filters like GetIntFromString but also keeps the first ',' or '.' and drops any later
		/// ones, so "1.234,5" gives "1.2345". With max 0 the filtered text is returned as is,
		/// separator included. Otherwise the text is parsed, with failure counting as 0, then
		/// clamped to max and to -max or 0, and formatted with the current culture. So "abc" with
		/// max 50 returns "0".
		/// </summary>
		private string GetDoubleFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, double max)
		{
			bool flag = true;
			@string = @string.Trim();
			string text = "";
			short num = 0;
			bool flag2 = false;
			if (num < @string.Length)
			{
				do
				{
					string text2 = @string.Substring(num, 1);
					if (string.Equals(text2, "0") || string.Equals(text2, "1") || string.Equals(text2, "2") || string.Equals(text2, "3") || string.Equals(text2, "4") || string.Equals(text2, "5") || string.Equals(text2, "6") || string.Equals(text2, "7") || string.Equals(text2, "8") || string.Equals(text2, "9") || (string.Equals(text2, "-") && ((allowNegative == flag) && (num == 0))))
					{
						text = string.Concat(text, text2);
					}
					else if ((string.Equals(text2, ",") || string.Equals(text2, ".")) && !flag2)
					{
						text = string.Concat(text, text2);
						flag2 = true;
					}

					num = (short)(num + 1);
				} while (num < @string.Length);
			}

			if (max != 0.0)
			{
				string text3 = 12.34.ToString();
				if (text3.Contains(","))
				{
					text = text.Replace(".", ",");
				}
				else if (text3.Contains("."))
				{
					text = text.Replace(",", ".");
				}

				double num3 = 0.0;
				try
				{
					num3 = Convert.ToDouble(text);
				}
				catch (Exception)
				{
				}

				if (num3 > max)
				{
					num3 = max;
				}

				if (allowNegative == flag)
				{
					double num4 = -max;
					if (num3 < num4)
					{
						num3 = num4;
					}
				}
				else if (!allowNegative && num3 < 0.0)
				{
					num3 = 0.0;
				}

				text = num3.ToString();
			}

			return text;
		}

		/// <summary>
		/// Strings under 12 characters are true only when they parse as a long above 0, so "", "0"
		/// and "-5" are false. Longer strings are read as 10-character chunks after zero padding,
		/// and each chunk must parse as a long; these are not checked for being positive. 25
		/// characters give 25/10+1 = 3 chunks covering 30 characters, the last five being padding.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool CheckIntString(string @string)
		{
			if (@string.Length < 12)
			{
				try
				{
					return Convert.ToInt64(@string) > 0L;
				}
				catch (Exception)
				{
					return false;
				}
			}

			short num2 = (short)(@string.Length / 10 + 1);
			// 21 padding zeros always cover the final chunk, which ends at most 10 characters past
			// the original text.
			@string += "000000000000000000000";
			short num3 = 0;
			while (num3 < num2)
			{
				string value = @string.Substring(num3 * 10, 10);
				try
				{
					Convert.ToInt64(value);
				}
				catch (Exception)
				{
					return false;
				}

				num3 = (short)(num3 + 1);
			}

			return true;
		}

		/// <summary>
		/// Deletes every selected item, walking from the end so removals don't shift indexes still
		/// to be visited. num3 ends as the lowest removed index, or the last index if nothing was
		/// selected. The item now at that index, or the new last item if the index is past the end,
		/// is selected and the list focused. With 5 items and 1 and 3 selected, 3 remain and index
		/// 1, the former item 2, is selected.
		/// </summary>
		private void RemoveSelectedItems(ListView listView)
		{
			bool flag = true;
			int num3 = listView.Items.Count - 1;
			for (int i = listView.Items.Count - 1; i >= 0; i += -1)
			{
				if (listView.Items[i].Selected == flag)
				{
					int num4;
					if (i >= num3)
					{
						num4 = num3;
					}
					else
					{
						num4 = i;
					}

					num3 = num4;
					listView.Items.RemoveAt(i);
				}
			}

			if (listView.Items.Count >= 1)
			{
				if (listView.Items.Count - 1 < num3)
				{
					listView.Items[listView.Items.Count - 1].Selected = flag;
				}
				else
				{
					listView.Items[num3].Selected = flag;
				}

				listView.Select();
			}
		}

		/// <summary>
		/// Builds a string such as "Win32NT 6.1.0.7601 (Windows 7 / Win2008Server R2)". It starts
		/// with the platform name, and any platform besides the three named is reported as WinCE.
		/// Then come major.minor.revision.build, with revision placed before build. A name suffix
		/// is added when major, minor and, for some pairs, build match a listed case.
		/// </summary>
		private string GetInformationOsVersion()
		{
			string text = "";
			OperatingSystem oSVersion = Environment.OSVersion;
			if (oSVersion.Platform == PlatformID.Win32NT)
			{
				text = "Win32NT";
			}
			else if (oSVersion.Platform == PlatformID.Win32S)
			{
				text = "Win32S";
			}
			else if (oSVersion.Platform == PlatformID.Win32Windows)
			{
				text = "Win32Windows";
			}
			else
			{
				text = "WinCE";
			}

			Version version = oSVersion.Version;
			if (version != null)
			{
				// Parts other than the revision are cast to short for display, and the name
				// suffix is picked from major, minor and build.
				short num = (short)version.Build;
				short num2 = (short)version.Major;
				short num3 = (short)version.Minor;
				int num4 = version.Revision;
				text = string.Concat(new string[]
				{ text, " ", num2.ToString(), ".", num3.ToString(), ".", num4.ToString(), ".", num.ToString() });
				if (num2 == 4)
				{
					if (num3 == 1)
					{
						text = string.Concat(text, " (WinNT)");
					}
					else if (num3 == 10)
					{
						text = string.Concat(text, " (Windows 98)");
					}
					else if (num3 == 90)
					{
						text = string.Concat(text, " (Windows Me)");
					}
				}
				else if (num2 == 5)
				{
					if (num3 == 0)
					{
						text = string.Concat(text, " (Windows 2000)");
					}
					else if (num3 == 1)
					{
						if (num == 2600)
						{
							text = string.Concat(text, " (Windows XP)");
						}
					}
					else if (num3 == 2)
					{
						if (num == 3790)
						{
							text = string.Concat(text, " (Windows XP 64-bit)");
						}
					}
				}
				else if (num2 == 6)
				{
					if (num3 == 0)
					{
						if (num == 6000)
						{
							text = string.Concat(text, " (Vista / Win2008Server)");
						}
					}
					else if (num3 == 1)
					{
						if (num >= 7600)
						{
							text = string.Concat(text, " (Windows 7 / Win2008Server R2)");
						}
					}
					else if (num3 == 2)
					{
						text = string.Concat(text, " (Windows 8 / Win2012Server)");
					}
					else if (num3 == 3)
					{
						text = string.Concat(text, " (Windows 8.1 / Win2012Server R2)");
					}
				}
				else if (num2 == 10)
				{
					text = string.Concat(text, " (Windows 10)");
				}
			}

			return text;
		}

		private string GetInformationIpAddress()
		{
			string text = "";
			try
			{
				text = Dns.GetHostName();
			}
			catch (Exception ex)
			{
				DateTime dateTime = DateTime.Now;
				SaveErrorLogEntry(dateTime, "Exception on System::Net::Dns::GetHostName()", ex.Message);
				return "";
			}

			IPHostEntry hostEntry = Dns.GetHostEntry(text);
			short num = 0;
			while (num < hostEntry.AddressList.Length)
			{
				string text2 = hostEntry.AddressList[num].ToString();
				if (text2 == "127.0.0.1")
				{
					return "";
				}

				string value = text2.Replace(".", " ");
				if (CountWords(value) == 4)
				{
					string[] words = GetWords(value);
					if (words[0].Length < 4 && words[1].Length < 4 && words[2].Length < 4 && words[3].Length < 4)
					{
						try
						{
							if (Convert.ToInt16(words[0]) < 1000 && Convert.ToInt16(words[1]) < 1000 && Convert.ToInt16(words[2]) < 1000 && Convert.ToInt16(words[3]) < 1000)
							{
								return text2;
							}
						}
						catch (Exception)
						{
						}
					}
				}

				num = (short)(num + 1);
			}

			return "";
		}

		/// <summary>
		/// Swaps straight and right single quotes for an acute accent and braces for parentheses,
		/// then cuts to maxLength characters; null becomes "". Replacement runs before truncation,
		/// so the limit counts the final characters.
		/// </summary>
		private string ProperSqlString(string text, int maxLength)
		{
			if (text == null)
			{
				return "";
			}

			text = text.Replace("'", "´");
			text = text.Replace("\u2019", "´");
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
			// The one-argument form uses a limit so large that ordinary text is never cut.
			return ProperSqlString(text, 999999999);
		}

		/// <summary>
		/// Price for one billing period, with discount in percent. When billIntervallDays is below
		/// 1, billIntervall counts months out of 12; otherwise the period is billIntervallDays out
		/// of 366. Price 1200, amount 2, discount 10 and 3 months give 2*3*1200*0.9/12 = 540. The
		/// result is rounded to hundredths, halves to even, by Convert.ToInt64.
		/// </summary>
		private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
		{
			discount = (100.0 - discount) / 100.0;
			double num;
			if (billIntervallDays < 1.0)
			{
				num = amount * billIntervall * price * discount / 12.0;
			}
			else
			{
				num = amount * billIntervallDays * price * discount / 366.0;
			}

			return Convert.ToDouble(Convert.ToInt64(num * 100.0)) / 100.0;
		}

		/// <summary>
		/// vat is a percentage: price 100 at 25 gives 125. No rounding is done.
		/// </summary>
		private double CalculatePriceInclVat(double price, double vat)
		{
			return (vat + 100.0) * price / 100.0;
		}

		/// <summary>
		/// Inverse of CalculatePriceInclVat, also unrounded: 125 at 25 gives 100/125*125 = 100.
		/// </summary>
		private double CalculatePriceExclVat(double priceIncl, double vat)
		{
			return 100.0 / (vat + 100.0) * priceIncl;
		}

		/// <summary>
		/// VAT amount rounded to hundredths: 19.99 at 25 gives 4.9975, then 499.75, rounded to 500,
		/// so 5.00.
		/// </summary>
		private double CalculateVat(double price, double vat)
		{
			return Convert.ToDouble(Convert.ToInt64(price * vat / 100.0 * 100.0)) / 100.0;
		}

		/// <summary>
		/// price times amount less discount percent, rounded to hundredths: 10 × 3 at 15 gives
		/// 25.50.
		/// </summary>
		private double CalculateServicePrice(double price, double amount, double discount)
		{
			return Convert.ToDouble(Convert.ToInt64(price * amount * ((100.0 - discount) / 100.0) * 100.0)) / 100.0;
		}

		/// <summary>
		/// Returns a new array of length old plus increase, with the old items copied in order and
		/// the added slots set to "". The old array is not changed. increase is expected to be zero
		/// or more, since every old item is copied across.
		/// </summary>
		private string[] IncreaseStringArray(string[] oldArray, int increase)
		{
			int num2 = oldArray.Length;
			string[] array = new string[num2 + increase];
			int num4 = 0;
			if (num4 < num2)
			{
				do
				{
					array[num4] = oldArray[num4];
					num4++;
				} while (num4 < oldArray.Length);
			}

			num4 = oldArray.Length;
			if (num4 < array.Length)
			{
				do
				{
					array[num4] = "";
					num4++;
				} while (num4 < array.Length);
			}

			return array;
		}

		/// <summary>
		/// Same growth pattern with new slots set to 0; the sibling methods below differ only in
		/// element type and fill value.
		/// </summary>
		private int[] IncreaseInt32Array(int[] oldArray, int increase)
		{
			int num2 = oldArray.Length;
			int[] array = new int[num2 + increase];
			int num4 = 0;
			if (num4 < num2)
			{
				do
				{
					array[num4] = oldArray[num4];
					num4++;
				} while (num4 < oldArray.Length);
			}

			num4 = oldArray.Length;
			if (num4 < array.Length)
			{
				do
				{
					array[num4] = 0;
					num4++;
				} while (num4 < array.Length);
			}

			return array;
		}

		private short[] IncreaseInt16Array(short[] oldArray, int increase)
		{
			int num2 = oldArray.Length;
			short[] array = new short[num2 + increase];
			int num4 = 0;
			if (num4 < num2)
			{
				do
				{
					array[num4] = oldArray[num4];
					num4++;
				} while (num4 < oldArray.Length);
			}

			num4 = oldArray.Length;
			if (num4 < array.Length)
			{
				do
				{
					array[num4] = 0;
					num4++;
				} while (num4 < array.Length);
			}

			return array;
		}

		private long[] IncreaseInt64Array(long[] oldArray, int increase)
		{
			int num2 = oldArray.Length;
			long[] array = new long[num2 + increase];
			int num4 = 0;
			if (num4 < num2)
			{
				do
				{
					array[num4] = oldArray[num4];
					num4++;
				} while (num4 < oldArray.Length);
			}

			num4 = oldArray.Length;
			if (num4 < array.Length)
			{
				do
				{
					array[num4] = 0L;
					num4++;
				} while (num4 < array.Length);
			}

			return array;
		}

		private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
		{
			int num2 = oldArray.Length;
			bool[] array = new bool[num2 + increase];
			int num4 = 0;
			if (num4 < num2)
			{
				do
				{
					array[num4] = oldArray[num4];
					num4++;
				} while (num4 < oldArray.Length);
			}

			num4 = oldArray.Length;
			if (num4 < array.Length)
			{
				do
				{
					array[num4] = false;
					num4++;
				} while (num4 < array.Length);
			}

			return array;
		}

		/// <summary>
		/// New slots get DateTime.Now rather than the default DateTime.MinValue. The clock is read
		/// on each pass, so the slots can differ by a few ticks.
		/// </summary>
		private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
		{
			int num2 = oldArray.Length;
			DateTime[] array = new DateTime[num2 + increase];
			int num4 = 0;
			if (num4 < num2)
			{
				do
				{
					array[num4] = oldArray[num4];
					num4++;
				} while (num4 < oldArray.Length);
			}

			num4 = oldArray.Length;
			if (num4 < array.Length)
			{
				do
				{
					array[num4] = DateTime.Now;
					num4++;
				} while (num4 < array.Length);
			}

			return array;
		}

		private double[] IncreaseDoubleArray(double[] oldArray, int increase)
		{
			int num2 = oldArray.Length;
			double[] array = new double[num2 + increase];
			int num4 = 0;
			if (num4 < num2)
			{
				do
				{
					array[num4] = oldArray[num4];
					num4++;
				} while (num4 < oldArray.Length);
			}

			num4 = oldArray.Length;
			if (num4 < array.Length)
			{
				do
				{
					array[num4] = 0.0;
					num4++;
				} while (num4 < array.Length);
			}

			return array;
		}

		/// <summary>
		/// Not canceled returns start plus 100 periods of length months. Canceled means the
		/// cancellation takes effect cancelTime months after cancelDate. The end then becomes the
		/// first period boundary, start plus k*length with k up to 1000, that is not before that
		/// effective date. With length 12 and an effective date 17 months after start, the end is
		/// start plus 24 months. Each boundary is computed from agreementStart, so AddMonths
		/// clamping at month ends does not build up.
		/// </summary>
		private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, [MarshalAs(UnmanagedType.U1)] bool canceled, DateTime cancelDate, int cancelTime)
		{
			if (!canceled)
			{
				return agreementStart.AddMonths(length * 100);
			}

			DateTime dateTime = agreementStart.AddMonths(length);
			DateTime dateTime2 = cancelDate.AddMonths(cancelTime);
			short num2 = 0;
			do
			{
				if (dateTime2 > dateTime)
				{
					dateTime = agreementStart.AddMonths(length * (num2 + 2));
				}

				num2 = (short)(num2 + 1);
			} while (num2 < 999);

			return dateTime;
		}

		/// <summary>
		/// Shows a permission message in the language chosen by selectedLanguage. Any code other
		/// than the four listed gets the final branch's text. Unlike CheckFormValues, no owner
		/// window is passed.
		/// </summary>
		private void NoUserAccessMessage()
		{
			string text = "";
			if (string.Equals(this.selectedLanguage, "en"))
			{
				text = "The user has no permission.";
			}
			else if (string.Equals(this.selectedLanguage, "no"))
			{
				text = "Brukeren mangler tillatelse.";
			}
			else if (string.Equals(this.selectedLanguage, "de"))
			{
				text = "Brugeren mangler tilladelse.";
			}
			else if (string.Equals(this.selectedLanguage, "fi"))
			{
				text = "Käyttäjälle puuttuu lupa.";
			}
			else
			{
				text = "Användaren saknar behörighet.";
			}

			MessageBox.Show(text, this.strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		/// <summary>
		/// Derives readable words from an address. Dots become spaces, everything from the first
		/// '@' on is dropped, and only words longer than 4 characters with no ':', '/' or ',' are
		/// kept, joined by single spaces. A dotted name with parts of 3, 12 and 3 characters keeps
		/// only the 12-character part. Text without a dot, or one that would end up empty, is
		/// returned unchanged.
		/// </summary>
		private string GetStringFromInternetAddress(string address)
		{
			string text = address;
			if (!address.Contains("."))
			{
				return address;
			}

			address = address.Replace(".", " ");
			short num2 = 0;
			if (num2 < address.Length)
			{
				do
				{
					string a = address.Substring((int)num2, 1);

					if (string.Equals(a, "@"))
					{
						break;
					}

					num2 = (short)(num2 + 1);
				} while (num2 < address.Length);

				// num2 is the index of the first '@', or the full length when there is none, so
				// this cut keeps only the part before the '@'.
				address = address.Substring(0, (int)num2);
			}

			if (string.IsNullOrEmpty(address.Trim()))
			{
				return text;
			}

			string[] words = GetWords(address, " ");
			string empty = string.Empty;
			short num3 = 0;
			if (num3 < words.Length)
			{
				do
				{
					if (words[num3].Length > 4 && !words[num3].Contains(":") && !words[num3].Contains("/") && !words[num3].Contains(","))
					{
						if (!string.Equals(empty, ""))
						{
							empty = string.Concat(empty, " ");
						}

						empty = string.Concat(empty, words[num3]);
					}

					num3 = (short)(num3 + 1);
				} while (num3 < words.Length);
			}

			if (string.Equals(empty, ""))
			{
				return text;
			}

			return empty;
		}

		/// <summary>
		/// Appends one record to ErrorLog.bin in binDirectory: the time as current-culture text,
		/// then the two messages. The strings use BinaryWriter's length-prefixed format, so a
		/// reader must take three strings per entry. A failed attempt closes the stream, waits
		/// timeBetweenSaveLoad ms and retries, up to maxSaveAttempts tries. Returns false if every
		/// attempt failed. The Close calls are wrapped because fileStream may still be null.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
		{
			int num = 0;
			FileStream fileStream = null;
			while (num < (int)maxSaveAttempts)
			{
				try
				{
					fileStream = new FileStream(this.binDirectory + "ErrorLog.bin", FileMode.Append);
					BinaryWriter binaryWriter = new BinaryWriter(fileStream);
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
					catch (Exception)
					{
					}

					Thread.Sleep((int)this.timeBetweenSaveLoad);
				}

				num++;
			}

			try
			{
				fileStream.Close();
			}
			catch (Exception)
			{
			}

			return false;
		}

		/// <summary>
		/// Shows a wait cursor over this form while work runs, and ProcessStop restores the
		/// default. Calls don't nest: one ProcessStop ends any number of starts.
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
		/// Returns the rounding difference between the price including VAT and the sum of VAT and
		/// the price excluding VAT. Each value is first formatted by ConvertToPrice for currency,
		/// its commas and dots are replaced with the current culture's decimal separator, and it is
		/// parsed back. A nonzero result is pushed 0.00001 further from zero; an exact zero stays
		/// zero.
		/// </summary>
		private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
		{
			bool flag = true;
			string empty = string.Empty;
			string separatorTest = Convert.ToString(1.2);
			if (separatorTest.Contains(",") == flag)
			{
				empty = ",";
			}

			if (separatorTest.Contains(".") == flag)
			{
				empty = ".";
			}

			double num = Convert.ToDouble(this.ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", empty).Replace(".", empty));
			double num2 = Convert.ToDouble(this.ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", empty).Replace(".", empty));
			double num3 = Convert.ToDouble(this.ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", empty).Replace(".", empty));
			double num4 = num3 - num - num2;
			if (num4 > 0.0)
			{
				num4 += 1E-05;
			}
			else if (num4 < 0.0)
			{
				num4 -= 1E-05;
			}

			return num4;
		}

		/// <summary>
		/// Checks every ASCII byte of the text against an accepted set: letters, digits, '.' and
		/// the listed punctuation. '@' (64) is accepted only when email is true. Encoding.ASCII
		/// turns non-ASCII characters into '?' (63), which is in the set. An empty string is true.
		/// The one-argument overload allows '@'.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool CheckValidInternetCharacters(string @string, [MarshalAs(UnmanagedType.U1)] bool email)
		{
			bool flag = true;
			byte[] bytes = Encoding.ASCII.GetBytes(@string);
			for (int i = 0; i < bytes.Length; i++)
			{
				byte b = bytes[i];
				bool valid = b == 46
					|| (b > 64 && b < 91)
					|| (b > 96 && b < 123)
					|| (b > 47 && b < 58)
					|| b == 33
					|| (b > 34 && b < 40)
					|| b == 42 || b == 43 || b == 45 || b == 47 || b == 61 || b == 63
					|| (b == 64 && email == flag)
					|| (b > 93 && b < 97)
					|| (b > 122 && b < 127)
					|| b == 140 || b == 142 || b == 156 || b == 158 || b == 159
					|| b >= 192;
				if (!valid)
				{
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
		/// The step grows tenfold per band: below 20 it is 1, below 200 it is 10, and so on up to
		/// 10000 below 200000. At 200000 and above the increment is left as it was. Negative values
		/// get 1.
		/// </summary>
		private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
		{
			if (numericUpDown.Value < 20m)
			{
				numericUpDown.Increment = 1m;
			}
			else if (numericUpDown.Value < 200m)
			{
				numericUpDown.Increment = 10m;
			}
			else if (numericUpDown.Value < 2000m)
			{
				numericUpDown.Increment = 100m;
			}
			else if (numericUpDown.Value < 20000m)
			{
				numericUpDown.Increment = 1000m;
			}
			else if (numericUpDown.Value < 200000m)
			{
				numericUpDown.Increment = 10000m;
			}
		}

		/// <summary>
		/// Marks a label as edited by painting its text in colorChangedText.
		/// </summary>
		private void ValidateLabelChange(Label label)
		{
			label.ForeColor = this.colorChangedText;
		}

		/// <summary>
		/// Only the drop-down calendar's title and day colours are set to colorChangedText.
		/// </summary>
		private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
		{
			dateTimePicker.CalendarTitleForeColor = this.colorChangedText;
			dateTimePicker.CalendarForeColor = this.colorChangedText;
		}

		/// <summary>
		/// Trims whitespace, then strips leading '0' characters: "00120" becomes "120" and "000"
		/// becomes "". The counter stops the loop after at most as many removals as the trimmed
		/// length.
		/// </summary>
		private string RemoveInitialZeros(string @string)
		{
			@string = @string.Trim();
			int num2 = @string.Length;
			int num = 0;

			if (num < num2)
			{
				while (@string.Length > 0 && string.Equals(@string.Substring(0, 1), "0"))
				{
					@string = @string.Substring(1, @string.Length - 1);
					num++;
					if (num >= num2)
					{
						break;
					}
				}
			}

			return @string;
		}
    }
}
