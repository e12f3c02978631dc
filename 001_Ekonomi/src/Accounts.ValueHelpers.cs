/*
 * Helper routines for the Accounts form: keeping a form inside the desktop and scaling its minimum
 * size, pulling and clamping numbers from typed text, computing a mod-11 check digit, VAT and
 * price arithmetic rounded to cents, growing typed arrays, finding agreement end dates, and
 * reading OS and network details. Several overload chains fill in defaults and end in one full
 * method, e.g. GetMod11(number) calls GetMod11(number, "", "X"). Some methods read form state seen
 * here only through use, such as selectedLanguage, autoScaleRatioX/Y, binDirectory,
 * maxSaveAttempts, timeBetweenSaveLoad and colorChangedText. A failed host-name lookup is written
 * through SaveErrorLogEntry and returns an empty string.
 */
using System;
using BarcodeLib;
using System.Threading;
using System.Windows.Forms;
using System.Data;
using System.DirectoryServices;
using System.Management;
using System.Net;
using System.Drawing;


namespace Ekonomi
{
	public partial class Accounts : Form
	{
		/// <summary>
		/// Pulls the form back into the desktop area, shrinks it to fit, then grows its MinimumSize
		/// by the auto-scale ratios. ratioX/ratioY set how much of the extra scale is applied: with
		/// autoScaleRatioX 1.5 and ratioX 0.25, the factor is (1.5-1)*0.25+1 = 1.125, so a minimum
		/// width of 800 becomes 900.
		/// </summary>
		private void CheckFormValues(Form form, double ratioX, double ratioY)
		{
			bool centerOnPrimaryScreen = true;
			int workspaceWidth = 0;
			long workspaceHeight;
			string question;
			// Used as the height if no screen reports itself as primary.
			workspaceHeight = 700;
			Screen[] arrScreen = Screen.AllScreens;
			int loopTo = arrScreen.Length - 1;
			// Width is the sum of all screens' working-area widths, so screens are treated as side
			// by side; height is only the primary screen's working area.
			for (int i = 0; i <= loopTo; i++)
			{
				if (arrScreen[i].Primary == centerOnPrimaryScreen)
				{
					workspaceHeight = arrScreen[i].WorkingArea.Height;
				}
				workspaceWidth = arrScreen[i].WorkingArea.Width + workspaceWidth;
			};
			// A position within 3 pixels of the far edge, or beyond it, counts as off-screen; the
			// user is asked before the form is moved to (3, 3), and answering No leaves the form
			// and its sizes as they are.
			if (workspaceWidth < form.Location.X + 3 || workspaceHeight < form.Location.Y + 3)
			{
				if (selectedLanguage == "en")
				{
					question = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
				}
				else if (selectedLanguage == "no")
				{
					question = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
				}
				else if (selectedLanguage == "de")
				{
					question = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
				}
				else if (selectedLanguage == "fi")
				{
					question = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
				}
				else
				{
					question = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
				}
				if (MessageBox.Show(this, question, GetMessageTitle(question), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				{
					return;
				}
				else
				{
					form.Location = new Point(3, 3);
				}
			}
			// If the right edge passes the workspace, the form is slid left so it ends at the
			// edge, but never to an X below 3.
			if (form.Width + form.Location.X > workspaceWidth)
			{
				int left;
				left = System.Convert.ToInt32(Math.Max(3, workspaceWidth - form.Width));
				form.Location = new Point(left, form.Location.Y);
			}
			// Same rule vertically: the top goes no lower than 3 even when the form is taller than
			// the workspace.
			if (form.Height + form.Location.Y > workspaceHeight)
			{
				int top = System.Convert.ToInt32(Math.Max(3, workspaceHeight - form.Height));
				form.Location = new Point(form.Location.X, top);
			}
			// Covers positions left of or above the virtual screen's origin, which the width and
			// height checks above do not catch.
			if (form.Location.X < SystemInformation.VirtualScreen.Left)
			{
				form.Location = new Point(3, form.Location.Y);
			}

			if (form.Location.Y < SystemInformation.VirtualScreen.Top)
			{
				form.Location = new Point(form.Location.X, 3);
			}
			// A form wider than the workspace is cut to the workspace width minus 6, yet never
			// below its MinimumSize, so it can stay wider than the screen.
			if (form.Width > workspaceWidth)
			{
				int formWidth = Convert.ToInt32(workspaceWidth - 6);
				if (formWidth < form.MinimumSize.Width)
				{
					formWidth = form.MinimumSize.Width;
				}
				form.Size = new Size(new Point(formWidth, form.Height));
			}

			if (form.Height > workspaceHeight)
			{
				int formHeight = Convert.ToInt32(workspaceHeight - 6);
				if (formHeight < form.MinimumSize.Height)
				{
					formHeight = form.MinimumSize.Height;
				}
				form.Size = new Size(new Point(form.Width, formHeight));
			}









			// Runs only when the form's scale is above 1 on at least one axis, and only for
			// resizable forms (minimum and maximum sizes differ).
			if (autoScaleRatioX > 1 || autoScaleRatioY > 1)
			{
				if (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height)
				{

					double ratioXincrease = (autoScaleRatioX - 1) * ratioX + 1;
					double ratioYincrease = (autoScaleRatioY - 1) * ratioY + 1;
					int minSizeX = form.MinimumSize.Width;
					int minSizeY = form.MinimumSize.Height;

					if (form.MinimumSize.Width != form.MaximumSize.Width)
					{
						minSizeX = System.Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * ratioXincrease);
						// The scaled minimum is capped at MaximumSize only if a maximum is set; a
						// zero maximum means none, and the scaled value is kept.
						if (minSizeX > form.MaximumSize.Width)
						{
							if (form.MaximumSize.Width > 0)
							{
								minSizeX = form.MaximumSize.Width;
							}
						}
					}

					if (form.MinimumSize.Height != form.MaximumSize.Height)
					{
						minSizeY = System.Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * ratioYincrease);
						if (minSizeY > form.MaximumSize.Height)
						{
							if (form.MaximumSize.Height > 0)
							{
								minSizeY = form.MaximumSize.Height;
							}
						}
					}

					form.MinimumSize = new Size(minSizeX, minSizeY);
				}
			}
		}



		/// <summary>
		/// Default weights: a quarter of the horizontal and half of the vertical auto-scale
		/// increase go into the minimum size.
		/// </summary>
		private void CheckFormValues(Form form)
		{
			CheckFormValues(form, 0.250, 0.500);
		}



		/// <summary>
		/// Computes a mod-11 check digit from the digits of number, reading it right to left. With
		/// no multipliers the weights cycle 2..7: "123" gives 3*2+2*3+1*4 = 16, 16 mod 11 = 5, and
		/// 11-5 = 6, so "6". A remainder of 0 returns "0", a result of 10 returns charX, and input
		/// with no digits returns "".
		/// </summary>
		private string GetMod11(string number, string multipliers, string charX)
		{

			multipliers = OnlyKeepNumbersInString(multipliers);
			number = OnlyKeepNumbersInString(number);
			if (string.IsNullOrEmpty(number))
			{
				return "";
			}

			int[] numberArray;
			double remainder;
			int modularSum;
			short counter;
			int x;
			short y;

			// Doubles the multiplier string until it is at least as long as number, so the
			// indexing below never runs past its end. An empty multiplier string is left as is.
			if (multipliers.Length > 0)
			{
				// Multipliers are applied to the reversed digits, so the first multiplier weights
				// the rightmost digit.
				for (x = 0; multipliers.Length < number.Length; x++)
				{
					multipliers = multipliers + multipliers;
				};
			}

			numberArray = new int[number.Length];
			for (x = 0; x <= numberArray.Length - 1; x++)
			{
				numberArray[x] = 0;
			};

			for (y = 0; y <= number.Length - 1; y++)
			{
				numberArray[System.Convert.ToInt32(y)] = Convert.ToInt32(number.Substring(number.Length - y - 1, 1));
			};

			// Weight cycle used when no multipliers are given: 2,3,4,5,6,7,2,...
			counter = 2;
			modularSum = 0;

			if (multipliers == "")
			{
				int loopTo = numberArray.Length - 1;
				for (short i = 0; i <= loopTo; i++)
				{
					modularSum = numberArray[i] * counter + modularSum;
					counter = (short) (counter + 1);
					if (counter <= 7)
					{
						counter = counter;
					}
					else
					{
						counter = 2;
					}
				};
			}
			else
			{
				int loopTo1 = numberArray.Length - 1;
				for (short i = 0; i <= loopTo1; i++)
				{
					modularSum = Convert.ToInt32(multipliers.Substring(i, 1)) * numberArray[i] + modularSum;
				};
			}

			// Gets the remainder as a fraction: e.g. modularSum 25 gives 25/11 = 2.2727, minus the
			// integer 2 leaves 0.2727; the 0.001 band absorbs floating error when the sum divides
			// evenly.
			remainder = (double) modularSum / 11;
			remainder = remainder - System.Convert.ToDouble(modularSum / 11);

			if (remainder < 0.001 && remainder > -0.001)
			{
				return "0";
			}

			// Turns the fraction back into 11 minus the remainder: 0.2727*11 = 3, so 11-3 = 8;
			// Convert.ToInt16 rounds away the floating error.
			remainder = 11 - remainder * 11;

			if (Convert.ToInt16(remainder) == 10)
			{
				return charX;
			}
			return string.Format("{0}", Convert.ToInt16(remainder));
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
		/// Passing 0 as max lands in the three-argument overload with max 0 and min 0, so no
		/// clamping happens and only the filtered digits come back.
		/// </summary>
		private string GetIntFromString(string @string, bool allowNegative)
		{
			return GetIntFromString(@string, allowNegative, 0);
		}
		private string GetIntFromString(string @string)
		{
			return GetIntFromString(@string, false, 0);
		}
		/// <summary>
		/// Returns the digits of the input as a string, optionally clamped to [min, max].
		/// </summary>
		private string GetIntFromString(string @string, bool allowNegative, long max, long min)
		{
			// negAllowed is true if either a negative min or the allowNegative flag permits a
			// minus sign.
			bool positive = true;
			string character;
			long intValue;
			short counter;
			string numberString;
			bool negAllowed;
			if (min < 0 || allowNegative)
			{
				negAllowed = true;
			}
			else
			{
				negAllowed = false;
			}

			@string = @string.Trim();
			numberString = "";

			for (counter = 0; counter <= @string.Length - 1; counter++)
			{
				character = @string.Substring(counter, 1);

				// Keeps digits, plus a leading '-' only when allowNegative is set or min is
				// negative and '-' is the first character after trimming. All other characters
				// are dropped, not rejected.
				if (character == "0" || character == "1" || character == "2" | character == "3" || character == "4" || character == "5" || character == "6" || character == "7" || character == "8" || character == "9" ||
					(character == "-" && negAllowed == positive && counter == 0))
				{
					numberString = numberString + character;
				}
			};

			// Clamping runs only when a positive max or a negative min is given. Example: "ab12-3"
			// with max 10 filters to "123", parses to 123 and returns "10". Text that does not
			// parse, such as "", counts as 0 before clamping.
			if (max > 0 || min < 0)
			{
				intValue = 0;
				try
				{
					intValue = Convert.ToInt64(numberString);
				}
				catch (Exception ex)
				{
				}

				// The max check comes first, so a value above max is never also compared against
				// min.
				if (intValue > max)
				{
					intValue = max;
				}
				else if (intValue < min)
				{
					intValue = min;
				}

				numberString = string.Format("{0}", intValue);
			}
			return numberString;
		}
		/// <summary>
		/// With allowNegative the range is symmetric, [-max, max]; without it the range is [0,
		/// max].
		/// </summary>
		private string GetIntFromString(string @string, bool allowNegative, long max)
		{
			bool positive = true;
			if (allowNegative == positive)
			{
				return GetIntFromString(@string, true, max, -(max));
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
		/// Keeps digits, a leading '-' when allowNegative is set, and only the first ',' or '.'.
		/// With max 0 that filtered text is returned unparsed; otherwise it is parsed, clamped to
		/// [-max, max] or [0, max], and formatted again.
		/// </summary>
		private string GetDoubleFromString(string @string, bool allowNegative, double max)
		{
			bool positive = true;
			@string = @string.Trim();

			string character;
			string decimalPoint = "";
			double doubleValue;
			short counter;
			double minDouble;
			string dp;
			bool commaExists = false;

			for (counter = 0; counter <= @string.Length - 1; counter++)
			{
				character = @string.Substring(counter, 1);

				if (character == "0" || character == "1" || character == "2" | character == "3" || character == "4" || character == "5" || character == "6" || character == "7" || character == "8" || character == "9")
				{
					decimalPoint = (decimalPoint + character);

				}
				else if (character == "-" && allowNegative == positive && counter == 0)
				{
					decimalPoint = (decimalPoint + character);

				}
				else if ((character == "," || character == ".") && !commaExists)
				{
					decimalPoint = (decimalPoint + character);
					commaExists = true;
				}
			};

			if (max != 0)
			{
				dp = Convert.ToString(1.2);
				if (dp.Contains(","))
				{
					decimalPoint = decimalPoint.Replace(".", ",");
				}
				else if (dp.Contains("."))
				{
					decimalPoint = decimalPoint.Replace(",", ".");
				}

				doubleValue = 0;
				try
				{
					doubleValue = Convert.ToDouble(decimalPoint);
				}
				catch (Exception ex)
				{
				}

				if (doubleValue > max)
				{
					doubleValue = max;
				}

				if (allowNegative == positive)
				{
					minDouble = -max;
					if (doubleValue < minDouble)
					{
						doubleValue = minDouble;
					}
				}
				else
				{
					if (allowNegative == false)
					{
						if (doubleValue < 0)
						{
							doubleValue = 0;
						}
					}
				}
				decimalPoint = string.Format("{0}", doubleValue);
			}
			return decimalPoint;
		}
		/// <summary>
		/// Below 12 characters the text must parse as an Int64 greater than zero. From 12
		/// characters on it is checked in 10-character pieces that must each parse, with no sign
		/// check.
		/// </summary>
		private bool CheckIntString(string @string)
		{
			bool pass = true;
			byte number;
			bool numberOK;
			string numberString;
			short x;
			short chunks;
			if (@string.Length < 12)
			{
				try
				{
					if (Convert.ToInt64(@string) > 0)
					{
						number = 1;
					}
					else
					{
						number = 0;
					}
				}
				catch (Exception ex)
				{
					return false;
				}
			}
			else
			{
				// Piece count is length/10 + 1; for 25 characters that is 3 pieces covering 30
				// characters, and the 21 appended zeros keep the last Substring inside the string.
				chunks = (short) (@string.Length / 10 + 1);
				@string = @string + "000000000000000000000";
				for (x = 0; x <= chunks - 1; x++)
				{
					numberString = @string.Substring(x * 10, 10);
					try
					{
						Convert.ToInt64(numberString);
					}
					catch (Exception ex)
					{
						return false;
					}
				};
				return true;
			}
			return Convert.ToBoolean(number);
		}


		/// <summary>
		/// Removes all selected items, then selects the item that moved into the lowest removed
		/// slot, or the last item if that slot is past the end. Example: five items with 1 and 3
		/// selected leave three items and select index 1. With nothing selected, pos stays at the
		/// last index and the last item is selected.
		/// </summary>
		private void RemoveSelectedItems(ListView listView)
		{

			bool selected = true;

			int position;
			int pos;
			pos = listView.Items.Count - 1;

			// Walks from the end so RemoveAt does not shift the indices of items still to be
			// visited.
			for (position = listView.Items.Count - 1; position >= 0; position += -1)
			{
				if (listView.Items[position].Selected == selected)
				{
					if (position >= pos)
					{
						pos = pos;
					}
					else
					{
						pos = position;
					}
					listView.Items.RemoveAt(position);
				}
			};

			if (listView.Items.Count >= 1)
			{
				if (listView.Items.Count - 1 < pos)
				{
					listView.Items[listView.Items.Count - 1].Selected = selected;
				}
				else
				{
					listView.Items[pos].Selected = selected;
				}
				listView.Select();

			}

		}

		/// <summary>
		/// Builds "Platform major.minor.revision.build" from Environment.OSVersion; note revision
		/// comes before build. A known major/minor pair, and for some pairs a specific build,
		/// appends a release name in parentheses; any other version gets no suffix.
		/// </summary>
		private string GetInformationOsVersion()
		{
			string operatingInfo;
			short majorVersion;
			short minorVersion;
			string[] info;
			short buildVersion;
			int revision;

			OperatingSystem osInfo = Environment.OSVersion;
			switch (osInfo.Platform)
			{
				case PlatformID.Win32NT:
				{
					operatingInfo = "Win32NT";
					break;
				}
				case PlatformID.Win32S:
				{
					operatingInfo = "Win32S";
					break;
				}
				case PlatformID.Win32Windows:
				{
					operatingInfo = "Win32Windows";
					break;
				}
				// Any platform other than the three Win32 values is reported as "WinCE".
				default:
				{
					operatingInfo = "WinCE";
					break;
				}
			}

			var v = osInfo.Version;
			buildVersion = (short) v.Build;
			majorVersion = (short) v.Major;
			minorVersion = (short) v.Minor;
			// Revision is read from the OS version, as int.
			revision = v.Revision;


			info = new string[9];
			info[0] = operatingInfo;
			info[1] = " ";
			info[2] = majorVersion.ToString();
			info[3] = ".";
			info[4] = minorVersion.ToString();
			info[5] = ".";
			info[6] = revision.ToString();
			info[7] = ".";
			info[8] = buildVersion.ToString();
			operatingInfo = string.Join("", info);

			if (majorVersion == 4)
			{
				if (minorVersion == 1)
				{
					operatingInfo = operatingInfo + " (WinNT)";
				}
				else if (minorVersion == 10)
				{
					operatingInfo = operatingInfo + " (Windows 98)";
				}
				else if (minorVersion == 90)
				{
					operatingInfo = operatingInfo + " (Windows Me)";
				}
			}
			else if (majorVersion == 5)
			{
				if (minorVersion == 0)
				{
					operatingInfo = operatingInfo + " (Windows 2000)";
				}
				else if (minorVersion == 1)
				{
					if (buildVersion == 2600)
					{
						operatingInfo = operatingInfo + " (Windows XP)";
					}
				}
				else if (minorVersion == 2)
				{
					if (buildVersion == 3790)
					{
						operatingInfo = operatingInfo + " (Windows XP 64-bit)";
					}
				}
			}
			else if (majorVersion == 6)
			{
				if (minorVersion == 0)
				{
					if (buildVersion == 6000)
					{
						operatingInfo = operatingInfo + " (Vista / Win2008Server)";
					}
				}
				else if (minorVersion == 1)
				{
					if (buildVersion >= 7600)
					{
						operatingInfo = operatingInfo + " (Windows 7 / Win2008Server R2)";
					}
				}
				else if (minorVersion == 2)
				{
					operatingInfo = operatingInfo + " (Windows 8 / Win2012Server)";
				}
				else if (minorVersion == 3)
				{
					operatingInfo = operatingInfo + " (Windows 8.1 / Win2012Server R2)";
				}
			}
			else if (majorVersion == 10)
			{
				operatingInfo = operatingInfo + " (Windows 10)";
			}

			return operatingInfo;

		}

		private string GetInformationIpAddress()
		{
			string[] words;
			short counter;
			string address;
			string words2;
			IPHostEntry myHostEntry;

			string address_Renamed = "";
			try
			{
				address_Renamed = Dns.GetHostName();
			}
			catch (Exception ex)
			{
				var argexc = ex;
				DateTime dt = DateTime.Now;
				SaveErrorLogEntry(dt, "Exception on System::Net::Dns::GetHostName()", argexc.Message);
				return "";
			}

			// This lookup is outside the try block, so its exceptions reach the caller.
			myHostEntry = Dns.GetHostEntry(address_Renamed);

			for (counter = 0; counter <= myHostEntry.AddressList.Length - 1; counter++)
			{
				address = myHostEntry.AddressList[counter].ToString();
				if (address == "127.0.0.1")
				{
					return "";
				}
				words2 = address.Replace(".", " ");
				if (CountWords(words2) == 4)
				{
					words = GetWords(words2);

					{
						if (words[0].Length < 4 && words[1].Length < 4 && words[2].Length < 4 && words[3].Length < 4)
						{
							try
							{
								if (Convert.ToInt16(words[0]) < 1000 && Convert.ToInt16(words[1]) < 1000 && Convert.ToInt16(words[2]) < 1000 && Convert.ToInt16(words[3]) < 1000)
								{
									return address;
								}
							}
							catch (Exception ex)
							{
							}
						}
					}
				}
			};
			return "";

		}

		/// <summary>
		/// Swaps the apostrophe for an acute accent and braces for parentheses, then cuts the text
		/// to maxLength characters. A null text returns "".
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
			// 999999999 is a length no string reaches in practice, so this overload does no
			// truncation.
			return ProperSqlString(text, 999999999);
		}
		/// <summary>
		/// discount is a percentage turned into a factor. With billIntervallDays below 1 the
		/// interval counts months out of 12, otherwise days out of 366. Example: price 1200, amount
		/// 1, discount 10, interval 3 months gives 3*1200*0.9/12 = 270.00; 30 days instead gives
		/// 30*1200*0.9/366 = 88.52.
		/// </summary>
		private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
		{
			discount = (100.0 - discount) / 100.0;

			double calc;
			if (billIntervallDays < 1)
			{
				calc = (double)(amount * billIntervall) * price * discount / 12.0;
			}
			else
			{
				calc = (double)(amount * billIntervallDays) * price * discount / 366.0;
			}
			// Rounds to two decimals by scaling to cents, converting to Int64 (which rounds to
			// nearest) and scaling back.
			return (double)(Convert.ToInt64((double)(calc * 100.0))) / 100.0;
		}
		private double CalculatePriceInclVat(double price, double vat)
		{
			// vat is a percentage: price 100 at 25 gives 125; CalculatePriceExclVat(125, 25)
			// returns 100.
			return (double)((vat + 100.0) * price / 100.0);
		}
		private double CalculatePriceExclVat(double priceIncl, double vat)
		{
			return (double) (100.0 / (vat + 100.0) * priceIncl);
		}
		private double CalculateVat(double price, double vat)
		{
			// VAT amount rounded to cents: price 19.99 at 25 gives 4.9975, then 5.00.
			return (double)(Convert.ToInt64((double)((double)((price * vat / 100.0) * 100.0)))) / 100.0;
		}
		private double CalculateServicePrice(double price, double amount, double discount)
		{

			// Price times amount less a percent discount, rounded to cents: 19.99 * 3 * 0.9 =
			// 53.973, then 53.97.
			return (double)(Convert.ToInt64((double)((double)((double)(price * amount) * ((100.0 - discount) / 100.0)) * 100.0))) / 100.0;
		}
		/// <summary>
		/// Each Increase*Array method returns a new array that is increase slots longer, holding
		/// the old elements in order and filling the new slots with "", 0, false or, for dates,
		/// DateTime.Now.
		/// </summary>
		private string[] IncreaseStringArray(string[] oldArray, int increase)
		{
			int x;
			int i;
			string[] newArray;
			int arrayLength = oldArray.Length;
			newArray = new string[arrayLength + increase];
			for (i = 0; i <= arrayLength - 1; i++)
			{
				newArray[i] = oldArray[i];
			};
			for (x = oldArray.Length; x <= newArray.Length - 1; x++)
			{
				newArray[x] = "";
			};
			return newArray;
		}
		private int[] IncreaseInt32Array(int[] oldArray, int increase)
		{
			int x;
			int i;
			int[] newArray;
			int arrayLength = oldArray.Length;
			newArray = new int[arrayLength + increase];
			for (i = 0; i <= arrayLength - 1; i++)
			{
				newArray[i] = oldArray[i];
			};
			for (x = oldArray.Length; x <= newArray.Length - 1; x++)
			{
				newArray[x] = 0;
			};
			return newArray;
		}
		private short[] IncreaseInt16Array(short[] oldArray, int increase)
		{
			int x;
			int i;
			short[] newArray;
			int arrayLength = oldArray.Length;
			newArray = new short[arrayLength + increase];
			for (i = 0; i <= arrayLength - 1; i++)
			{
				newArray[i] = oldArray[i];
			};
			for (x = oldArray.Length; x <= newArray.Length - 1; x++)
			{
				newArray[x] = 0;
			};
			return newArray;
		}
		private long[] IncreaseInt64Array(long[] oldArray, int increase)
		{
			int x;
			int i;
			long[] newArray;
			int arrayLength = oldArray.Length;
			newArray = new long[arrayLength + increase];
			for (i = 0; i <= arrayLength - 1; i++)
			{
				newArray[i] = oldArray[i];
			};
			for (x = oldArray.Length; x <= newArray.Length - 1; x++)
			{
				newArray[x] = 0;
			};
			return newArray;
		}
		private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
		{
			int x;
			int i;
			bool[] newArray;
			int arrayLength = oldArray.Length;
			newArray = new bool[arrayLength + increase];
			for (i = 0; i <= arrayLength - 1; i++)
			{
				newArray[i] = oldArray[i];
			};
			for (x = oldArray.Length; x <= newArray.Length - 1; x++)
			{
				newArray[x] = false;
			};
			return newArray;
		}
		private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
		{
			int x;
			int i;
			DateTime[] newArray;
			int arrayLength = oldArray.Length;
			newArray = new DateTime[arrayLength + increase];
			for (i = 0; i <= arrayLength - 1; i++)
			{
				newArray[i] = oldArray[i];
			};
			for (x = oldArray.Length; x <= newArray.Length - 1; x++)
			{
				DateTime tempLoc = DateTime.Now;
				newArray[x] = tempLoc;
			};
			return newArray;
		}
		private double[] IncreaseDoubleArray(double[] oldArray, int increase)
		{
			int x;
			int i;
			double[] newArray;
			int arrayLength = oldArray.Length;
			newArray = new double[arrayLength + increase];
			for (i = 0; i <= arrayLength - 1; i++)
			{
				newArray[i] = oldArray[i];
			};
			for (x = oldArray.Length; x <= newArray.Length - 1; x++)
			{
				newArray[x] = 0;
			};
			return newArray;
		}
		/// <summary>
		/// A non-canceled agreement ends length*100 months after start. A canceled one ends at the
		/// first whole period boundary at or after cancelDate plus cancelTime months. Example:
		/// length 12, a cancel date 14 months after start and cancelTime 3 give an effective date
		/// at month 17; month 12 is too early, so the end is month 24.
		/// </summary>
		private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
		{
			short counter;
			DateTime date;
			DateTime cancel;
			if (!canceled)
			{
				return agreementStart.AddMonths(length * 100);
			}

			date = agreementStart.AddMonths(length);
			cancel = cancelDate.AddMonths(cancelTime);

			// Each pass where the cancel date is still later moves date to the period after
			// counter+1 periods, so at most 1000 periods are covered; the loop does not stop
			// early.
			for (counter = 0; counter <= 999 - 1; counter++)
			{
				if (cancel > date)
				{
					date = agreementStart.AddMonths(length * (counter + 2));
				}
			};
			return date;

		}
		/// <summary>
		/// Shows a localized no-permission message with the strStandard_Message caption; any
		/// language code not matched falls to the last branch.
		/// </summary>
		private void NoUserAccessMessage()
		{
			string message;
			if (selectedLanguage == "en")
			{
				message = "The user has no permission.";
			}
			else if (selectedLanguage == "no")
			{
				message = "Brukeren mangler tillatelse.";
			}
			else if (selectedLanguage == "de")
			{
				message = "Brugeren mangler tilladelse.";
			}
			else if (selectedLanguage == "fi")
			{
				message = "Käyttäjälle puuttuu lupa.";
			}
			else
			{
				message = "Användaren saknar behörighet.";
			}

			MessageBox.Show(message, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}
		private string GetStringFromInternetAddress(string address)
		{
			short counter;
			string address2;
			string[] words;
			short counter2;
			string text;
			text = address;
			if (!address.Contains("."))
			{
				return address;
			}
			address = address.Replace(".", " ");
			for (counter = 0; counter <= address.Length - 1; counter++)
			{
				if (address.Substring(counter, 1) == "@")
				{
					break;
				}
			};

			// counter equals Length only when no '@' was found, in which case the whole text is
			// kept.
			if (counter < address.Length)
			{
				address = address.Substring(0, counter);
			}
			if (string.IsNullOrEmpty(address.Trim()))
			{
				return text;
			}
			words = GetWords(address, " ");
			address2 = "";
			for (counter2 = 0; counter2 <= words.Length - 1; counter2++)
			{
				if (words[counter2].Length > 4 && !words[counter2].Contains(":") && !words[counter2].Contains("/") && !words[counter2].Contains(","))
				{
					if (!(address2 == ""))
					{
						address2 = address2 + " ";
					}
					address2 = address2 + words[counter2];
				}
			};
			if (address2 == "")
			{
				return text;
			}
			return address2;
		}
		/// <summary>
		/// Appends the date text and both messages to ErrorLog.bin in binDirectory as BinaryWriter
		/// length-prefixed strings. A failed attempt waits timeBetweenSaveLoad and retries, up to
		/// maxSaveAttempts times; returns true on the first success, false after all fail.
		/// </summary>
		private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
		{
			System.IO.FileStream fs = null;
			System.IO.BinaryWriter bW;
			int saveAttempts = 0;
			while (saveAttempts < maxSaveAttempts)
			{
				try
				{
					fs = new System.IO.FileStream(string.Concat(binDirectory, "ErrorLog.bin"), System.IO.FileMode.Append);
					bW = new System.IO.BinaryWriter(fs);

					bW.Write(dateTime.ToString());
					bW.Write(internalError);
					bW.Write(exceptionError);

					fs.Close();

					return true;

				}
				catch (Exception ex)
				{
					// fs can be null or already closed here, so Close is wrapped to keep the retry
					// loop going.
					try
					{
						fs.Close();
					}
					catch (Exception ex2)
					{
					}

					Thread.Sleep(timeBetweenSaveLoad);
				}

				saveAttempts++;
			};

			try
			{
				fs.Close();
			}
			catch (Exception ex)
			{
			}

			return false;

		}
		/// <summary>
		/// Sets a wait cursor on this form; ProcessStop restores the default cursor, so calls
		/// should come in pairs.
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
		/// Returns the price including VAT minus VAT minus the price excluding VAT, each first
		/// formatted by ConvertToPrice and read back with the culture's decimal separator. A
		/// nonzero result is moved 0.00001 further from zero; zero stays zero.
		/// </summary>
		private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
		{

			bool success = true;
			string decimalPoint = "";
			double retVal;
			string dp = Convert.ToString(1.2);
			if (dp.Contains(",") == success)
			{
				decimalPoint = ",";
			}
			if (dp.Contains(".") == success)
			{
				decimalPoint = ".";
			}
			dblVat = Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", decimalPoint).Replace(".", decimalPoint));
			dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", decimalPoint).Replace(".", decimalPoint));
			retVal = Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", decimalPoint).Replace(".", decimalPoint)) - dblVat - dblPriceExcl;
			if (retVal > 0)
			{
				retVal = retVal + 0.00001;
			}
			else if (retVal < 0)
			{
				retVal = retVal - 0.00001;
			}

			return retVal;
		}
		/// <summary>
		/// Accepts only letters, digits, '.', and a fixed set of ASCII symbols, plus '@' when email
		/// is true; an empty string passes. Encoding.ASCII turns each non-ASCII character into '?'
		/// (63), which is in the allowed set.
		/// </summary>
		private bool CheckValidInternetCharacters(string @string, bool email)
		{
			bool success = true;
			byte value;
			int counter;
			int max;
			byte[] characters = System.Text.Encoding.ASCII.GetBytes(@string);

			max = characters.Length;
			for (counter = 0; counter <= max - 1; counter++)
			{
				value = characters[counter];
				if (value == 46 || (value > 64 && value < 91) || (value > 96 && value < 123) || (value > 47 && value < 58) ||
					value == 33 || (value > 34 && value < 40) || value == 42 || value == 43 || value == 45 || value == 47 ||
					value == 61 || value == 63 || (value == 64 && email == success) || (value > 93 && value < 97) || (value > 122 && value < 127) ||
					value == 140 || value == 142 || value == 156 || value == 158 || value == 159 || value > 191)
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
		/// Sets the step from the current value by powers of ten: below 20 gives 1, below 200 gives
		/// 10, up to 10000 below 200000. From 200000 upward the Increment is left unchanged.
		/// </summary>
		private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
		{
			int limit1 = 20;
			int increase1 = 1;
			int limit2 = 200;
			int increase2 = 10;
			int limit3 = 2000;
			int increase3 = 100;
			int limit4 = 20000;
			int increase4 = 1000;
			int limit5 = 200000;
			int increase5 = 10000;

			
			if (numericUpDown.Value < limit1)
			{
				numericUpDown.Increment = increase1;
			}
			else if (numericUpDown.Value < limit2)
			{
				numericUpDown.Increment = increase2;
			}
			else if (numericUpDown.Value < limit3)
			{
				numericUpDown.Increment = increase3;
			}
			else if (numericUpDown.Value < limit4)
			{
				numericUpDown.Increment = increase4;
			}
			else if (numericUpDown.Value < limit5)
			{
				numericUpDown.Increment = increase5;
			}

		}
		/// <summary>
		/// Marks a label as changed with the shared colorChangedText colour; the date picker
		/// variant colours the calendar title and text.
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
		/// Trims, then strips leading zeros: "0012" gives "12", and "000" gives "". The loop limit
		/// is the trimmed length, enough to remove every character.
		/// </summary>
		private string RemoveInitialZeros(string @string)
		{
			short counter;
			@string = @string.Trim();
			int length = @string.Length;
			for (counter = 0; counter <= length - 1; counter++)
			{
				if (@string.Length > 0 && @string.Substring(0, 1) == "0")
				{
					@string = @string.Substring(1, @string.Length - 1);
				}
				else
				{
					break;
				}
			};
			return @string;
		}
	}
}
