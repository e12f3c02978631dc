/*
 * Helper routines for the AddOrder form. They keep a window inside the screens' working area and
 * scale its minimum size, compute a modulus-11 check digit, and filter and clamp numeric text.
 * They also do price, VAT and agreement arithmetic rounded to cents, grow typed arrays, and remove
 * selected list rows. Several read form state: selectedLanguage for message text,
 * autoScaleRatioX/Y for scaling, binDirectory, maxSaveAttempts and timeBetweenSaveLoad for the
 * error log, and colorChangedText for edit marking. Failures in host-name lookup reach
 * SaveErrorLogEntry, which appends to the same ErrorLog.bin the other logging paths use.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class AddOrder : Form
	{
		/// <summary>
		/// Sums the working-area widths of all screens but takes the height only from the primary
		/// screen, or 700 if none reports Primary. Two 1920-wide screens give totalWidth 3840, so a
		/// form at X 3838 triggers the prompt because 3840 &lt; 3841. Answering No returns before
		/// any clamping or resizing. Answering Yes moves the form to (3,3) and the later checks
		/// still run.
		/// </summary>
		private void CheckFormValues(Form form, double ratioX, double ratioY)
		{
			bool primary = true;
			int totalWidth = 0;
			int primaryHeight = 700;
			Screen[] allScreens = Screen.AllScreens;
			checked
			{
				int lastScreen = allScreens.Length - 1;
				int index = 0;
				while (index <= lastScreen)
				{
					Screen screen = allScreens[index];
					if (screen.Primary == primary)
					{
						primaryHeight = screen.WorkingArea.Height;
					}
					totalWidth = screen.WorkingArea.Width + totalWidth;
					index++;
				}
				if (totalWidth < form.Location.X + 3 || primaryHeight < form.Location.Y + 3)
				{
					string text;
					if (this.selectedLanguage == "en")
					{
						text = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
					}
					else if (this.selectedLanguage == "no")
					{
						text = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
					}
					else if (this.selectedLanguage == "de")
					{
						text = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
					}
					else if (this.selectedLanguage == "fi")
					{
						text = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
					}
					else
					{
						text = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
					}
					if (MessageBox.Show(this, text, this.GetMessageTitle(text), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
					{
						return;
					}
					form.Location = new Point(3, 3);
				}
				// Pulls the right edge back inside totalWidth but never left of 3. A 4000-wide
				// form on 3840 gets X = 3, and the width check below then shrinks it.
				if (form.Width + form.Location.X > totalWidth)
				{
					int position = totalWidth - form.Width;
					if (position < 3)
					{
						position = 3;
					}
					form.Location = new Point(position, form.Location.Y);
				}
				if (form.Height + form.Location.Y > primaryHeight)
				{
					int position = primaryHeight - form.Height;
					if (position < 3)
					{
						position = 3;
					}
					form.Location = new Point(form.Location.X, position);
				}
				// The left and top checks compare against the virtual screen origin, while the
				// bottom check above uses only the primary screen height.
				if (form.Location.X < SystemInformation.VirtualScreen.Left)
				{
					form.Location = new Point(3, form.Location.Y);
				}
				if (form.Location.Y < SystemInformation.VirtualScreen.Top)
				{
					form.Location = new Point(form.Location.X, 3);
				}
				// Shrinks to 6 pixels less than the available span, but never below MinimumSize. A
				// size change therefore cannot go under the minimum the form allows.
				if (form.Width > totalWidth)
				{
					int newWidth = totalWidth - 6;
					if (newWidth < form.MinimumSize.Width)
					{
						newWidth = form.MinimumSize.Width;
					}
					form.Size = new Size(new Point(newWidth, form.Height));
				}
				if (form.Height > primaryHeight)
				{
					int newHeight = primaryHeight - 6;
					if (newHeight < form.MinimumSize.Height)
					{
						newHeight = form.MinimumSize.Height;
					}
					form.Size = new Size(new Point(form.Width, newHeight));
				}
				// Only runs when the form has been auto-scaled up. A form whose minimum equals its
				// maximum on both axes is left alone.
				if (this.autoScaleRatioX > 1.0 || this.autoScaleRatioY > 1.0)
				{
					if (form.MinimumSize.Width == form.MaximumSize.Width && form.MinimumSize.Height == form.MaximumSize.Height)
					{
						return;
					}
					// ratioX and ratioY apply a share of the extra scale. autoScaleRatioX 1.5 with
					// ratioX 0.25 gives 1.125, so a minimum width of 400 becomes 450, capped at
					// MaximumSize.Width when that is above 0.
					double scaleX = (this.autoScaleRatioX - 1.0) * ratioX + 1.0;
					double scaleY = (this.autoScaleRatioY - 1.0) * ratioY + 1.0;
					int width = form.MinimumSize.Width;
					int height = form.MinimumSize.Height;
					if (form.MinimumSize.Width != form.MaximumSize.Width)
					{
						width = System.Convert.ToInt32(System.Convert.ToDouble(form.MinimumSize.Width) * scaleX);
						if (width > form.MaximumSize.Width && form.MaximumSize.Width > 0)
						{
							width = form.MaximumSize.Width;
						}
					}
					if (form.MinimumSize.Height != form.MaximumSize.Height)
					{
						height = System.Convert.ToInt32(System.Convert.ToDouble(form.MinimumSize.Height) * scaleY);
						if (height > form.MaximumSize.Height && form.MaximumSize.Height > 0)
						{
							height = form.MaximumSize.Height;
						}
					}
					form.MinimumSize = new Size(width, height);
				}
			}
		}

		/// <summary>
		/// Default shares: a quarter of the extra horizontal scale and half of the vertical.
		/// </summary>
		private void CheckFormValues(Form form)
		{
			this.CheckFormValues(form, 0.25, 0.5);
		}

		/// <summary>
		/// Both inputs first go through OnlyKeepNumbersInString, and an empty number gives "".
		/// Digits are weighted from the rightmost one. By default the weights cycle 2..7, so "123"
		/// gives 3·2 + 2·3 + 1·4 = 16. 16 mod 11 is 5, so the check is 11 − 5 = 6. A remainder of 0
		/// gives "0", and a result of 10 gives charX.
		/// </summary>
		private string GetMod11(string number, string multipliers, string charX)
		{
			multipliers = this.OnlyKeepNumbersInString(multipliers);
			number = this.OnlyKeepNumbersInString(number);
			string result;
			if (string.IsNullOrEmpty(number))
			{
				result = "";
			}
			else
			{
				checked
				{
					if (multipliers.Length > 0)
					{
						int repeat = 0;
						// Doubles multipliers until it is at least as long as number, so the
						// Substring below never runs past its end.
						while (multipliers.Length < number.Length)
						{
							multipliers += multipliers;
							repeat++;
						}
					}
					int[] digits = new int[number.Length];
					int index = 0;
					while (index < digits.Length)
					{
						digits[index] = 0;
						index++;
					}
					short position = 0;
					while (position < number.Length)
					{
						// Stores the digits reversed, so digits[0] is the last character of
						// number. Weights therefore start at the right end.
						digits[position] = System.Convert.ToInt32(number.Substring(number.Length - position - 1, 1));
						position = (short)(position + 1);
					}
					short weight = 2;
					int sum = 0;
					// Without multipliers, the built-in cycle 2,3,4,5,6,7,2,… is used.
					if (multipliers == "")
					{
						short digitIndex = 0;
						while (digitIndex < digits.Length)
						{
							sum = digits[digitIndex] * weight + sum;
							weight = (short)(weight + 1);
							weight = ((weight > 7) ? (short)2 : weight);
							digitIndex = (short)(digitIndex + 1);
						}
					}
					else
					{
						short digitIndex = 0;
						while (digitIndex < digits.Length)
						{
							// Each multiplier character is one weight, also applied from the
							// rightmost digit. Multipliers "21" with number "1234" become "2121",
							// giving 4·2 + 3·1 + 2·2 + 1·1 = 16.
							sum = System.Convert.ToInt32(multipliers.Substring(digitIndex, 1)) * digits[digitIndex] + sum;
							digitIndex = (short)(digitIndex + 1);
						}
					}
					// Gets the remainder as the fractional part of sum / 11 and compares it with a
					// tolerance instead of exactly with zero.
					double remainder = System.Convert.ToDouble(sum) / 11.0 - System.Convert.ToDouble(sum / 11);
					if (remainder < 0.001 && remainder > -0.001)
					{
						result = "0";
					}
					else
					{
						// Turns the fraction back into 11 − remainder. Convert.ToInt16 rounds, so
						// a value like 5.9999999 from floating point still yields 6.
						remainder = 11.0 - remainder * 11.0;
						if (System.Convert.ToInt16(remainder) == 10)
						{
							result = charX;
						}
						else
						{
							result = System.Convert.ToInt16(remainder).ToString();
						}
					}
				}
			}
			return result;
		}

		private string GetMod11(string number, string multipliers)
		{
			return this.GetMod11(number, multipliers, "X");
		}

		private string GetMod11(string number)
		{
			return this.GetMod11(number, "");
		}

		private string GetIntFromString(string @string, bool allowNegative)
		{
			return this.GetIntFromString(@string, allowNegative, 0L);
		}

		private string GetIntFromString(string @string)
		{
			return this.GetIntFromString(@string, false);
		}

		/// <summary>
		/// Keeps only digits, and a leading '-' when min is negative, or when allowNegative is set
		/// and no range is given. When max &gt; 0 or min &lt; 0 the text is parsed and clamped to
		/// [min, max]. Text that does not parse becomes 0 before clamping. Otherwise the filtered
		/// text is returned as is, possibly empty.
		/// </summary>
		private string GetIntFromString(string @string, bool allowNegative, long max, long min)
		{
			// flag is compared against negativeAllowed so only a true value lets '-' through.
			bool flag = true;
			// allowNegative is read only when no range is given. Otherwise only a negative min lets
			// a leading '-' through.
			bool negativeAllowed = min < 0L || (allowNegative && max == 0L && min == 0L);
			@string = @string.Trim();
			string result = "";
			checked
			{
				short index = 0;
				while (index < @string.Length)
				{
					string character = @string.Substring(index, 1);
					if (character == "0" || character == "1" || character == "2" || character == "3" || character == "4" || character == "5" || character == "6" || character == "7" || character == "8" || character == "9" || (character == "-" && negativeAllowed == flag && index == 0))
					{
						result += character;
					}
					index = (short)(index + 1);
				}
				// An empty or unparsable filtered string becomes 0 here and is then clamped. With
				// min −100 and max 100, "-12a5" filters to "-125" and returns "-100".
				if (max > 0L || min < 0L)
				{
					long value = 0L;
					try
					{
						value = System.Convert.ToInt64(result);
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
					result = System.Convert.ToString(value);
				}
				return result;
			}
		}

		/// <summary>
		/// With allowNegative the range is symmetric, [−max, max]. With max 0 that range is empty,
		/// so the text is filtered but not clamped.
		/// </summary>
		private string GetIntFromString(string @string, bool allowNegative, long max)
		{
			string result;
			if (allowNegative)
			{
				result = this.GetIntFromString(@string, true, max, -max);
			}
			else
			{
				result = this.GetIntFromString(@string, allowNegative, max, 0L);
			}
			return result;
		}

		private string GetDoubleFromString(string @string, bool allowNegative)
		{
			return this.GetDoubleFromString(@string, allowNegative, 0.0);
		}

		private string GetDoubleFromString(string @string)
		{
			return this.GetDoubleFromString(@string, false);
		}

		/// <summary>
		/// Keeps digits, a '-' only as the first character after Trim, and only the first ',' or
		/// '.'. "1.234,5" filters to "1.2345".
		/// </summary>
		private string GetDoubleFromString(string @string, bool allowNegative, double max)
		{
			bool flag = true;
			@string = @string.Trim();
			string result = "";
			bool separatorFound = false;
			checked
			{
				short index = 0;
				while (index < @string.Length)
				{
					string character = @string.Substring(index, 1);
					if (character == "0" || character == "1" || character == "2" || character == "3" || character == "4" || character == "5" || character == "6" || character == "7" || character == "8" || character == "9")
					{
						result += character;
					}
					else if (character == "-" && allowNegative == flag && index == 0)
					{
						result += character;
					}
					else if ((character == "," || character == ".") && !separatorFound)
					{
						result += character;
						separatorFound = true;
					}
					index = (short)(index + 1);
				}
				if (!max.Equals(0.0))
				{
					double sample = 12.34;
					string sampleText = System.Convert.ToString(sample);
					if (sampleText.Contains(","))
					{
						result = result.Replace(".", ",");
					}
					else if (sampleText.Contains("."))
					{
						result = result.Replace(",", ".");
					}
					double value = 0.0;
					try
					{
						value = System.Convert.ToDouble(result);
					}
					catch (Exception)
					{
					}
					if (value > max)
					{
						value = max;
					}
					// Negative input is clamped to −max when allowed and to 0 otherwise.
					// Unparsable text has already become 0.
					if (allowNegative == flag)
					{
						double minimum = -max;
						if (value < minimum)
						{
							value = minimum;
						}
					}
					else if (!allowNegative && value < 0.0)
					{
						value = 0.0;
					}
					result = System.Convert.ToString(value);
				}
				return result;
			}
		}

		/// <summary>
		/// Strings shorter than 12 characters must parse as a positive Int64. Longer strings only
		/// need every 10-character chunk to parse; positivity is not checked there.
		/// </summary>
		private bool CheckIntString(string @string)
		{
			checked
			{
				if (@string.Length < 12)
				{
					try
					{
						return System.Convert.ToInt64(@string) > 0L;
					}
					catch (Exception)
					{
						return false;
					}
				}
				// One chunk more than the full tens. With 15 characters that is 2 chunks, at
				// offsets 0 and 10. The 21-zero padding keeps the last Substring inside the
				// string.
				short parts = (short)(@string.Length / 10 + 1);
				@string += "000000000000000000000";
				short index = 0;
				while (index < parts)
				{
					string part = @string.Substring(index * 10, 10);
					try
					{
						System.Convert.ToInt64(part);
					}
					catch (Exception)
					{
						return false;
					}
					index = (short)(index + 1);
				}
				return true;
			}
		}

		/// <summary>
		/// Walks backwards so RemoveAt never shifts rows not yet visited. firstRemoved ends as the
		/// lowest removed index. With no selection it stays the last index, so that row becomes
		/// selected.
		/// </summary>
		private void RemoveSelectedItems(ListView listView)
		{
			bool selected = true;
			checked
			{
				int firstRemoved = listView.Items.Count - 1;
				int index = listView.Items.Count - 1;
				while (index > -1)
				{
					if (listView.Items[index].Selected == selected)
					{
						firstRemoved = ((index >= firstRemoved) ? firstRemoved : index);
						listView.Items.RemoveAt(index);
					}
					index--;
				}
				// Selects the row now at the first removed position, or the last row if the list
				// got shorter than that. Removing rows 1 and 4 of 5 selects the new row 1.
				// Select() then gives the list focus.
				if (listView.Items.Count >= 1)
				{
					if (listView.Items.Count - 1 < firstRemoved)
					{
						listView.Items[listView.Items.Count - 1].Selected = true;
					}
					else
					{
						listView.Items[firstRemoved].Selected = true;
					}
					listView.Select();
				}
			}
		}

		private string GetInformationOsVersion()
		{
			OperatingSystem osVersion = Environment.OSVersion;
			string result;
			// Any platform other than the three named ones is labelled "WinCE".
			switch (osVersion.Platform)
			{
			case PlatformID.Win32Windows:
				result = "Win32Windows";
				break;
			case PlatformID.Win32NT:
				result = "Win32NT";
				break;
			case PlatformID.Win32S:
				result = "Win32S";
				break;
			default:
				result = "WinCE";
				break;
			}
			checked
			{
				Version version = osVersion.Version;
				if (version != null)
				{
					// The parts are kept as int so large values fit.
					int build = version.Build;
					int major = version.Major;
					int minor = version.Minor;
					int revision = version.Revision;
					// Appends major.minor.revision.build in that order, e.g. "Win32NT 6.1.0.7601".
					// A release suffix follows only for the listed combinations; any other number
					// gets none.
					result = result + " " + System.Convert.ToString(major) + "." + System.Convert.ToString(minor) + "." + System.Convert.ToString(revision) + "." + System.Convert.ToString(build);
					if (major == 4)
					{
						if (minor == 1)
						{
							result += " (WinNT)";
						}
						else if (minor == 10)
						{
							result += " (Windows 98)";
						}
						else if (minor == 90)
						{
							result += " (Windows Me)";
						}
					}
					else if (major == 5)
					{
						if (minor == 0)
						{
							result += " (Windows 2000)";
						}
						else if (minor == 1)
						{
							if (build == 2600)
							{
								result += " (Windows XP)";
							}
						}
						else if (minor == 2 && build == 3790)
						{
							result += " (Windows XP 64-bit)";
						}
					}
					else if (major == 6)
					{
						if (minor == 0)
						{
							if (build == 6000)
							{
								result += " (Vista / Win2008Server)";
							}
						}
						else if (minor == 1)
						{
							// Any 6.1 build from 7600 up counts, while 6.0 and 5.1 need an exact
							// build.
							if (build >= 7600)
							{
								result += " (Windows 7 / Win2008Server R2)";
							}
						}
						else if (minor == 2)
						{
							result += " (Windows 8 / Win2012Server)";
						}
						else if (minor == 3)
						{
							result += " (Windows 8.1 / Win2012Server R2)";
						}
					}
					else if (major == 10)
					{
						result += " (Windows 10)";
					}
				}
				return result;
			}
		}

		/// <summary>
		/// Returns "" when the host name lookup fails, after logging it, or as soon as the loopback
		/// address appears in the list. Otherwise it returns the first address that splits into
		/// four short numeric groups.
		/// </summary>
		private string GetInformationIpAddress()
		{
			string hostName = "";
			try
			{
				hostName = Dns.GetHostName();
			}
			catch (Exception exception)
			{
				DateTime now = DateTime.Now;
				this.SaveErrorLogEntry(now, "Exception on System::Net::Dns::GetHostName()", exception.Message);
				return "";
			}
			IPHostEntry hostEntry = Dns.GetHostEntry(hostName);
			checked
			{
				short index = 0;
				while (index < hostEntry.AddressList.Length)
				{
					string ipAddress = hostEntry.AddressList[index].ToString();
					if (ipAddress == "127.0.0.1")
					{
						return "";
					}
					// Dots become spaces so CountWords and GetWords can split the groups. Each
					// group must be at most 3 characters and parse as Int16 below 1000. A parse
					// failure just moves on to the next address.
					string text = ipAddress.Replace(".", " ");
					if (this.CountWords(text) == 4)
					{
						string[] words = this.GetWords(text);
						if (words[0].Length < 4 && words[1].Length < 4 && words[2].Length < 4 && words[3].Length < 4)
						{
							try
							{
								if (System.Convert.ToInt16(words[0]) < 1000 && System.Convert.ToInt16(words[1]) < 1000 && System.Convert.ToInt16(words[2]) < 1000 && System.Convert.ToInt16(words[3]) < 1000)
								{
									return ipAddress;
								}
							}
							catch (Exception)
							{
							}
						}
					}
					index = (short)(index + 1);
				}
				return "";
			}
		}

		/// <summary>
		/// null gives "". Otherwise quotes become an acute accent and braces become parentheses
		/// before the text is cut to maxLength characters.
		/// </summary>
		private string ProperSqlString(string text, int maxLength)
		{
			string result;
			if (text == null)
			{
				result = "";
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
				result = text;
			}
			return result;
		}

		/// <summary>
		/// The length cap of 999999999 leaves ordinary text untruncated.
		/// </summary>
		private string ProperSqlString(string text)
		{
			return this.ProperSqlString(text, 999999999);
		}

		/// <summary>
		/// discount is a percentage turned into a factor. With billIntervallDays under 1,
		/// billIntervall counts months of a yearly price: price 1200, amount 1, 10% off, 3 months
		/// gives 270. Otherwise days over 366 are used: 30 days gives 88.5245…, rounded to 88.52.
		/// </summary>
		private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
		{
			discount = (100.0 - discount) / 100.0;
			double result;
			checked
			{
				double total;
				if (billIntervallDays < 1.0)
				{
					total = amount * billIntervall * price * discount / 12.0;
				}
				else
				{
					total = amount * billIntervallDays * price * discount / 366.0;
				}
				// Convert.ToInt64 rounds to the nearest cent, with ties to even.
				result = (double)System.Convert.ToInt64(total * 100.0) / 100.0;
			}
			return result;
		}

		/// <summary>
		/// price 100 at vat 25 gives 125. CalculatePriceExclVat below reverses it: 125 at 25 gives
		/// 100.
		/// </summary>
		private double CalculatePriceInclVat(double price, double vat)
		{
			checked
			{
				return (vat + 100.0) * price / 100.0;
			}
		}

		private double CalculatePriceExclVat(double priceIncl, double vat)
		{
			checked
			{
				return 100.0 / (vat + 100.0) * priceIncl;
			}
		}

		/// <summary>
		/// Rounded to cents: 99.99 at 25% is 24.9975, which becomes 2499.75, then 2500, so 25.00.
		/// </summary>
		private double CalculateVat(double price, double vat)
		{
			checked
			{
				return (double)System.Convert.ToInt64(price * vat / 100.0 * 100.0) / 100.0;
			}
		}

		/// <summary>
		/// price × amount less the discount percentage, rounded to cents: 19.95 × 3 at 20% off is
		/// 47.88.
		/// </summary>
		private double CalculateServicePrice(double price, double amount, double discount)
		{
			checked
			{
				return (double)System.Convert.ToInt64(price * amount * ((100.0 - discount) / 100.0) * 100.0) / 100.0;
			}
		}

		/// <summary>
		/// Returns a new array; oldArray itself is not resized. Old entries are copied to the same
		/// indexes and the added slots hold "". The sibling methods below fill with 0, false,
		/// DateTime.Now or 0.0.
		/// </summary>
		private string[] IncreaseStringArray(string[] oldArray, int increase)
		{
			checked
			{
				int oldLength = oldArray.Length;
				string[] array = new string[oldLength + increase];
				int index = 0;
				while (index < oldLength)
				{
					array[index] = oldArray[index];
					index++;
				}
				int newIndex = oldArray.Length;
				while (newIndex < array.Length)
				{
					array[newIndex] = "";
					newIndex++;
				}
				return array;
			}
		}

		private int[] IncreaseInt32Array(int[] oldArray, int increase)
		{
			checked
			{
				int oldLength = oldArray.Length;
				int[] array = new int[oldLength + increase];
				int index = 0;
				while (index < oldLength)
				{
					array[index] = oldArray[index];
					index++;
				}
				int newIndex = oldArray.Length;
				while (newIndex < array.Length)
				{
					array[newIndex] = 0;
					newIndex++;
				}
				return array;
			}
		}

		private short[] IncreaseInt16Array(short[] oldArray, int increase)
		{
			checked
			{
				int oldLength = oldArray.Length;
				short[] array = new short[oldLength + increase];
				int index = 0;
				while (index < oldLength)
				{
					array[index] = oldArray[index];
					index++;
				}
				int newIndex = oldArray.Length;
				while (newIndex < array.Length)
				{
					array[newIndex] = 0;
					newIndex++;
				}
				return array;
			}
		}

		private long[] IncreaseInt64Array(long[] oldArray, int increase)
		{
			checked
			{
				int oldLength = oldArray.Length;
				long[] array = new long[oldLength + increase];
				int index = 0;
				while (index < oldLength)
				{
					array[index] = oldArray[index];
					index++;
				}
				int newIndex = oldArray.Length;
				while (newIndex < array.Length)
				{
					array[newIndex] = 0L;
					newIndex++;
				}
				return array;
			}
		}

		private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
		{
			checked
			{
				int oldLength = oldArray.Length;
				bool[] array = new bool[oldLength + increase];
				int index = 0;
				while (index < oldLength)
				{
					array[index] = oldArray[index];
					index++;
				}
				int newIndex = oldArray.Length;
				while (newIndex < array.Length)
				{
					array[newIndex] = false;
					newIndex++;
				}
				return array;
			}
		}

		private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
		{
			checked
			{
				int oldLength = oldArray.Length;
				DateTime[] array = new DateTime[oldLength + increase];
				int index = 0;
				while (index < oldLength)
				{
					array[index] = oldArray[index];
					index++;
				}
				int newIndex = oldArray.Length;
				while (newIndex < array.Length)
				{
					// DateTime.Now is read once for each added slot, so the slots can differ
					// slightly.
					DateTime now = DateTime.Now;
					array[newIndex] = now;
					newIndex++;
				}
				return array;
			}
		}

		private double[] IncreaseDoubleArray(double[] oldArray, int increase)
		{
			checked
			{
				int oldLength = oldArray.Length;
				double[] array = new double[oldLength + increase];
				int index = 0;
				while (index < oldLength)
				{
					array[index] = oldArray[index];
					index++;
				}
				int newIndex = oldArray.Length;
				while (newIndex < array.Length)
				{
					array[newIndex] = 0.0;
					newIndex++;
				}
				return array;
			}
		}

		/// <summary>
		/// An active agreement ends length × 100 months after start, so 12 gives 1200 months.
		/// </summary>
		private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
		{
			DateTime result;
			checked
			{
				if (!canceled)
				{
					result = agreementStart.AddMonths(length * 100);
				}
				else
				{
					// When canceled, the end steps through whole periods of length months from the
					// start until it is no earlier than the cancel date plus cancelTime months.
					// Length 12 with notice ending at 30 months moves 12 → 24 → 36 and returns 36.
					// The loop stops after 999 passes, capping the end at length × 1000 months.
					short counter = 0;
					DateTime endDate = agreementStart.AddMonths(length);
					DateTime cancelEnd = cancelDate.AddMonths(cancelTime);
					do
					{
						if (cancelEnd > endDate)
						{
							endDate = agreementStart.AddMonths(length * (counter + 2));
						}
						counter = (short)(counter + 1);
					}
					while (counter < 999);
					result = endDate;
				}
			}
			return result;
		}

		/// <summary>
		/// Picks text by selectedLanguage; any code other than the four listed gets the last text.
		/// </summary>
		private void NoUserAccessMessage()
		{
			string text;
			if (this.selectedLanguage == "en")
			{
				text = "The user has no permission.";
			}
			else if (this.selectedLanguage == "no")
			{
				text = "Brukeren mangler tillatelse.";
			}
			else if (this.selectedLanguage == "de")
			{
				text = "Brugeren mangler tilladelse.";
			}
			else if (this.selectedLanguage == "fi")
			{
				text = "Käyttäjälle puuttuu lupa.";
			}
			else
			{
				text = "Användaren saknar behörighet.";
			}
			MessageBox.Show(text, this.strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		private string GetStringFromInternetAddress(string address)
		{
			string originalAddress = address;
			string result;
			if (!address.Contains("."))
			{
				result = address;
			}
			else
			{
				address = address.Replace(".", " ");
				checked
				{
					short index = 0;
					while (index < address.Length)
					{
						if (address.Substring(index, 1) == "@")
						{
							address = address.Substring(0, index);
							break;
						}
						index = (short)(index + 1);
					}
					if (string.IsNullOrEmpty(address.Trim()))
					{
						result = originalAddress;
					}
					else
					{
						string[] words = this.GetWords(address, " ");
						string text = "";
						short wordIndex = 0;
						while (wordIndex < words.Length)
						{
							if (words[wordIndex].Length > 4 && !words[wordIndex].Contains(":") && !words[wordIndex].Contains("/") && !words[wordIndex].Contains(","))
							{
								if (text != "")
								{
									text += " ";
								}
								text += words[wordIndex];
							}
							wordIndex = (short)(wordIndex + 1);
						}
						if (text == "")
						{
							result = originalAddress;
						}
						else
						{
							result = text;
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Appends three length-prefixed strings to ErrorLog.bin in binDirectory: the date text,
		/// the internal message, then the exception message. A reader must take them in that order.
		/// </summary>
		private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
		{
			FileStream fileStream = null;
			checked
			{
				int attempt = 0;
				// Makes up to maxSaveAttempts tries, sleeping timeBetweenSaveLoad milliseconds
				// after each failure, and returns true on the first success. With 0 attempts it
				// returns false without writing.
				while (attempt < (int)this.maxSaveAttempts)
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
						// Closes the handle from a failed try before sleeping so the next open is
						// not blocked by it. If the constructor itself failed, the stream is null
						// and that Close error is swallowed.
						try
						{
							fileStream.Close();
						}
						catch (Exception)
						{
						}
						Thread.Sleep((int)this.timeBetweenSaveLoad);
					}
					attempt++;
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
		}

		/// <summary>
		/// Pair with ProcessStop, which restores the default cursor.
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
			bool flag = true;
			string separator = "";
			string sample = System.Convert.ToString(1.2);
			if (sample.Contains(",") == flag)
			{
				separator = ",";
			}
			if (sample.Contains(".") == flag)
			{
				separator = ".";
			}
			double value = dblVat;
			dblVat = System.Convert.ToDouble(this.ConvertToPrice(currency, value.ToString(), false, false).Replace(",", separator).Replace(".", separator));
			value = dblPriceExcl;
			dblPriceExcl = System.Convert.ToDouble(this.ConvertToPrice(currency, value.ToString(), false, false).Replace(",", separator).Replace(".", separator));
			value = dblPriceIncl;
			double roundOff = System.Convert.ToDouble(this.ConvertToPrice(currency, value.ToString(), true, false).Replace(",", separator).Replace(".", separator)) - dblVat - dblPriceExcl;
			// A nonzero difference moves 0.00001 further from zero, e.g. 0.01 becomes 0.01001;
			// zero stays zero.
			if (roundOff > 0.0)
			{
				roundOff += 1E-05;
			}
			else if (roundOff < 0.0)
			{
				roundOff -= 1E-05;
			}
			return roundOff;
		}

		/// <summary>
		/// Returns false at the first byte outside the accepted set. email decides whether the code
		/// 64 is accepted. An empty string returns true.
		/// </summary>
		private bool CheckValidInternetCharacters(string @string, bool email)
		{
			bool flag = true;
			byte[] bytes = Encoding.ASCII.GetBytes(@string);
			for (int index = 0; index < bytes.Length; index++)
			{
				byte b = bytes[index];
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

		/// <summary>
		/// Defaults to email mode.
		/// </summary>
		private bool CheckValidInternetCharacters(string @string)
		{
			return this.CheckValidInternetCharacters(@string, true);
		}

		private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
		{
			checked
			{
				int limitOnes = 20;
				int stepOnes = 1;
				int limitTens = 200;
				int stepTens = 10;
				int limitHundreds = 2000;
				int stepHundreds = 100;
				int limitThousands = 20000;
				int stepThousands = 1000;
				int limitTenThousands = 200000;
				int stepTenThousands = 10000;
				// The step grows with the current value: below 20 it is 1, below 200 it is 10, and
				// so on up to 10000 below 200000. At 150 the step is 10. From 200000 up the
				// increment is left as it was.
				if (numericUpDown.Value < limitOnes)
				{
					decimal increment = stepOnes;
					numericUpDown.Increment = increment;
				}
				else if (numericUpDown.Value < limitTens)
				{
					decimal increment = stepTens;
					numericUpDown.Increment = increment;
				}
				else if (numericUpDown.Value < limitHundreds)
				{
					decimal increment = stepHundreds;
					numericUpDown.Increment = increment;
				}
				else if (numericUpDown.Value < limitThousands)
				{
					decimal increment = stepThousands;
					numericUpDown.Increment = increment;
				}
				else if (numericUpDown.Value < limitTenThousands)
				{
					decimal increment = stepTenThousands;
					numericUpDown.Increment = increment;
				}
			}
		}

		/// <summary>
		/// Marks a field as edited by colouring it with colorChangedText.
		/// </summary>
		private void ValidateLabelChange(Label label)
		{
			label.ForeColor = this.colorChangedText;
		}

		private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
		{
			dateTimePicker.CalendarTitleForeColor = this.colorChangedText;
			dateTimePicker.CalendarForeColor = this.colorChangedText;
		}

		/// <summary>
		/// Trims, then strips leading '0' characters: "0070" becomes "70" and "000" becomes "". The
		/// counter stops the loop once as many characters as the trimmed length have been removed.
		/// </summary>
		private string RemoveInitialZeros(string @string)
		{
			@string = @string.Trim();
			checked
			{
				int removed = 0;
				int length = @string.Length;
				if (0 < length)
				{
					while (@string.Length > 0 && @string.Substring(0, 1) == "0")
					{
						@string = @string.Substring(1, @string.Length - 1);
						removed++;
						if (removed >= length)
						{
							break;
						}
					}
				}
				return @string;
			}
		}
	}
}
