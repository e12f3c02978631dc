/*
 * Holds helper methods the form shares: keeping a window inside the desktop working area and
 * scaling its minimum size, pulling digits or decimal numbers out of free text with optional
 * clamping, a modulus-11 check digit, price, VAT and agreement arithmetic rounded to hundredths,
 * growing typed arrays, and small UI and diagnostic helpers. Most methods take all their input as
 * arguments and return a new value. The rest read form state: selectedLanguage for message text,
 * autoScaleRatioX/Y, colorChangedText, strStandard_Message, binDirectory and the save retry
 * settings. GetInformationIpAddress reports a failed host-name lookup through SaveErrorLogEntry,
 * and GetRoundOffValue depends on ConvertToPrice returning text that parses once its separators
 * are unified.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Linq;

namespace Ekonomi
{
public partial class MassUpdateColumn : Form
{
	/// <summary>
	/// Checks run in a fixed order: the off-desktop question, then the right and bottom edges, then
	/// the left and top edges, then size, then the minimum-size scaling. Each step reads the
	/// Location or Size left by the one before it.
	/// </summary>
	void CheckFormValues(Form form, double ratioX, double ratioY)
	{
		bool priority = true;
		
		int minimumDesktopWidth = 0;
		int minimumDesktopHeight = 700;
		// Width is the sum of every screen's working-area width, so two screens 1920 wide give
		// 3840. Height comes only from the primary screen and stays 700 if no screen reports
		// itself as primary.
		foreach (Screen screen in Screen.AllScreens)
		{
			if (screen.Primary == priority)
			{
				minimumDesktopHeight = screen.WorkingArea.Height;
			}
			minimumDesktopWidth += screen.WorkingArea.Width;
		}
		
		// If the form is displayed outside any desktop.
		if (minimumDesktopWidth < form.Location.X + 3 || minimumDesktopHeight < form.Location.Y + 3)
		{
			string question = "";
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
			// Answering No returns at once, so none of the later position, size or minimum-size
			// checks run either.
			if (MessageBox.Show(this, question, GetMessageTitle(question), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
			{
				return;
			}
			
			// Reset the position of the program.
			form.Location = new Point(3, 3);
		}
		
		// Pulls the window left so its right edge meets the desktop width, but never past X = 3.
		// Example: desktop 1920, form 800 wide at X 1500 gives 1500 + 800 > 1920, so X becomes
		// 1120.
		if (form.Location.X + form.Width > minimumDesktopWidth)
		{
			// The window is outside the desktop's workspace to the right.
			int positionX = minimumDesktopWidth - form.Width;
			if (positionX < 3)
			{
				positionX = 3;
			}
			
			// Reset the position of the program.
			form.Location = new Point(positionX, form.Location.Y);
		}
		
		// Same rule vertically, using the primary screen's working-area height.
		if (form.Location.Y + form.Height > minimumDesktopHeight)
		{
			// The window is outside the desktop's workspace below.
			int positionY = minimumDesktopHeight - form.Height;
			if (positionY < 3)
			{
				positionY = 3;
			}
			
			// Reset the position of the program.
			form.Location = new Point(form.Location.X, positionY);
		}
		
		// If the window is positioned outside the desktop's workspace to the left or above.
		if (form.Location.X < SystemInformation.VirtualScreen.Left)
		{
			// Reset the position of the program.
			form.Location = new Point(3, form.Location.Y);
		}
		// VirtualScreen Left and Top can be negative when a screen sits left of or above the
		// primary one, so these checks only catch positions beyond every screen.
		if (form.Location.Y < SystemInformation.VirtualScreen.Top)
		{
			// Reset the position of the program.
			form.Location = new Point(form.Location.X, 3);
		}
		
		// If the window is larger than the desktop's workspace.
		if (form.Width > minimumDesktopWidth)
		{
			// Leaves a 3-pixel margin on each side, so 1920 gives 1914, but never goes below
			// MinimumSize. A form whose minimum is larger keeps its minimum and still overflows.
			int newWidth = minimumDesktopWidth - 6;
			
			// Ensure sure that the modified width isn't less tha minimum width.
			if (newWidth < form.MinimumSize.Width)
			{
				newWidth = form.MinimumSize.Width;
			}
			
			// Adjust the width of the window.
			form.Size = new Size(newWidth, form.Height);
		}
		if (form.Height > minimumDesktopHeight)
		{
			int newHeight = minimumDesktopHeight - 6;
			
			// Ensure sure that the modified height isn't less tha minimum height.
			if (newHeight < form.MinimumSize.Height)
			{
				newHeight = form.MinimumSize.Height;
			}
			
			// Adjust the height of the window.
			form.Size = new Size(form.Width, newHeight);
		}
		
		// Resize the minimum size of the form based on the auto scale ratio.
		if (autoScaleRatioX > 1 || autoScaleRatioY > 1)
		{
			// Runs only for forms that can be resized in at least one direction, meaning their
			// minimum and maximum differ.
			if (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height)
			{
				// Applies only the part of the scale above 1, weighted by ratioX or ratioY.
				// Example: autoScaleRatioX 1.5 with ratioX 0.25 gives 1.125, so a minimum width of
				// 400 becomes 450.
				double screenResizeRatioX = (autoScaleRatioX - 1) * ratioX + 1;
				double screenResizeRatioY = (autoScaleRatioY - 1) * ratioY + 1;
				
				int resizeMinimumWidth = form.MinimumSize.Width;
				int resizeMinimumHeight = form.MinimumSize.Height;
				
				// Ska en modifiering göras av bredden (minimum eller max).
				if (form.MinimumSize.Width != form.MaximumSize.Width)
				{
					resizeMinimumWidth = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * screenResizeRatioX);
					// A MaximumSize dimension of 0 means no maximum, so the cap applies only when
					// a maximum is set.
					if (resizeMinimumWidth > form.MaximumSize.Width && form.MaximumSize.Width > 0)
					{
						resizeMinimumWidth = form.MaximumSize.Width;
					}
				}
				
				// Ska en modifiering göras av höjden (minimum eller max).
				if (form.MinimumSize.Height != form.MaximumSize.Height)
				{
					resizeMinimumHeight = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * screenResizeRatioY);
					if (resizeMinimumHeight > form.MaximumSize.Height && form.MaximumSize.Height > 0)
					{
						resizeMinimumHeight = form.MaximumSize.Height;
					}
				}
				
				// Ange storleksändring.
				form.MinimumSize = new Size(resizeMinimumWidth, resizeMinimumHeight);
			}
		}
	}
	
	void CheckFormValues(Form form)
	{
		// Default weights apply a quarter of the extra horizontal scale and half of the extra
		// vertical scale.
		CheckFormValues(form, System.Convert.ToDouble(0.250), System.Convert.ToDouble(0.500));
	}
	
	/// <summary>
	/// Both arguments are first reduced to digits. Number digits are weighted from the right,
	/// either by the repeating 2..7 series or by the supplied multiplier digits. The result is ""
	/// when there are no digits, "0" when the sum divides by 11, charX when 11 minus the remainder
	/// is 10, and otherwise 11 minus the remainder.
	/// </summary>
	string GetMod11(string number, string multipliers, string charX)
	{
		multipliers = OnlyKeepNumbersInString(multipliers);
		number = OnlyKeepNumbersInString(number);
		if (string.IsNullOrEmpty(number))
		{
			return "";
		}
		
		if (multipliers.Length > 0)
		{
			// Doubles the multiplier text until it covers every digit. For 5 digits, "21" becomes
			// "2121" and then "21212121".
			for (var i = 0; multipliers.Length < number.Length; i += 1)
			{
				multipliers = multipliers + multipliers;
			}
		}
		
		int[] numbers = new int[number.Length];
		for (var i = 0; i < numbers.Length; i += 1)
		{
			numbers[i] = 0;
		}
		
		for (short i = 0; i < number.Length; i += 1)
		{
			// numbers[0] is the rightmost digit, so weights start at the right end.
			numbers[i] = System.Convert.ToInt32(number.Substring(number.Length - i - 1, 1));
		}
		
		short listMultiplier = 2;
		int totalSum = 0;
		
		// Ska den fria multipländeraren användas?
		if (multipliers == "")
		{
			for (short i = 0; i < numbers.Length; i += 1)
			{
				// Example for "123": the digits 3, 2, 1 get weights 2, 3, 4, so the sum is 6 + 6 +
				// 4 = 16.
				totalSum = (numbers[i] * listMultiplier) + totalSum;
				listMultiplier = (short)(listMultiplier + 1);
				listMultiplier = listMultiplier <= 7 ? listMultiplier : (short)2;
			}
		}
		else
		{
			for (short i = 0; i < numbers.Length; i += 1)
			{
				// With explicit multipliers, the i-th multiplier digit from the left weights the
				// i-th digit from the right.
				totalSum = (System.Convert.ToInt32(multipliers.Substring((int)i, 1)) * numbers[i]) + totalSum;
			}
		}
		
		// The remainder is found through the fractional part of the sum divided by 11. For a sum
		// of 16 the fraction is 0.4545…, which times 11 is 5, and 11 - 5 = 6.
		double val = System.Convert.ToDouble(totalSum) / 11;
		double val2 = val - System.Convert.ToDouble(totalSum / 11);
		// A fraction this small counts as an exact multiple of 11.
		if (val2 < 1.0 / 1000 && val2 > -1.0 / 1000)
		{
			return "0";
		}
		val2 = 11 - (val2 * 11);
		
		// Resultatet är korrekt.
		if (System.Convert.ToInt16(val2) == 10)
		{
			return charX;
		}
		else
		{
			return Convert.ToInt16(val2).ToString();
		}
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
		// A max of 0 selects the three-argument overload. With allowNegative false that passes min
		// 0 and max 0, and with allowNegative true it passes max 0 and -max, which is also 0.
		// Either way no clamping happens and only the filtered text is returned.
		return GetIntFromString(@string, allowNegative, 0);
	}
	
	string GetIntFromString(string @string)
	{
		return GetIntFromString(@string, false, 0);
	}
	
	/// <summary>
	/// Keeps only digits, plus a leading minus when allowNegative is set or min is negative;
	/// when max or min is set the result is clamped to [min, max], and text that does not parse
	/// counts as 0.
	/// </summary>
	string GetIntFromString(string @string, bool allowNegative, long max, long min)
	{
		bool priority = true;
		
		// Should a negative value be accepted.
		bool negativeAccepted = min < 0 || allowNegative;
		@string = @string.Trim();
		string sign;
		
		string output = "";
		for (short i = 0; i < @string.Length; i += 1)
		{
			sign = @string.Substring((int)i, 1);
			// A minus is kept only as the first character after trimming. Any other minus is
			// dropped, so "1-2" becomes "12".
			if (sign == "0" || sign == "1" || sign == "2" || sign == "3" || sign == "4" || sign == "5" || sign == "6" || sign == "7" || sign == "8" || sign == "9" || (sign == "-" && negativeAccepted == priority && i == 0))
			{
				output = output + sign;
			}
		}
		
		// With no bound set the filtered text is returned unparsed, so leading zeros stay and text
		// with no digits stays empty.
		if (max > 0 || min < 0)
		{
			long number = 0;
			try
			{
				// Empty text or a value outside the Int64 range leaves number at 0. Example: "abc"
				// with max 50 gives "0", and "120" with max 99 gives "99".
				number = Convert.ToInt64(output);
			}
			catch (Exception)
			{
				
			}
			
			if (number > max)
			{
				number = max;
			}
			else if (number < min)
			{
				number = min;
			}
			output = number.ToString();
		}
		
		return output;
	}
	
	string GetIntFromString(string @string, bool allowNegative, long max)
	{
		bool priority = true;
		if (allowNegative == priority)
		{
			// Allowing negatives makes the range symmetric, from -max to max.
			return GetIntFromString(@string, true, max, -max);
		}
		return GetIntFromString(@string, allowNegative, max, 0);
	}
	
	string GetDoubleFromString(string @string, bool allowNegative)
	{
		// A max of 0 skips parsing and clamping, so the filtered text is returned as it is.
		return GetDoubleFromString(@string, allowNegative, 0);
	}
	
	string GetDoubleFromString(string @string)
	{
		return GetDoubleFromString(@string, false);
	}
	
	string GetDoubleFromString(string @string, bool allowNegative, double max)
	{
		bool priority = true;
		
		//The string mustn't have more than one ", and any number isn't automatically correct just because the characters right.
		//To be correct the whole string must be read first, and then proved if there are an other number character after the last ".".
		@string = @string.Trim();
		string sign;
		
		string output = "";
		double number;
		short i;
		double testValue;
		string testString;
		bool pointfound = false;
		for (i = 0; i < @string.Length; i += 1)
		{
			sign = @string.Substring((int)i, 1);
			// Keeps digits, a minus only in first position when allowNegative is true, and only
			// the first comma or period. Example: "1.234.5" becomes "1.2345".
			if (sign == "0" || sign == "1" || sign == "2" || sign == "3" || sign == "4" || sign == "5" || sign == "6" || sign == "7" || sign == "8" || sign == "9" || (sign == "-" && allowNegative == priority && i == 0))
			{
				output = output + sign;
			}
			else if ((sign == "," || sign == ".") && pointfound == false)
			{
				output = output + sign;
				pointfound = true;
			}
		}
		
		if (max != 0)
		{
			testValue = 12.34;
			testString = testValue.ToString();
			
			if (testString.Contains(","))
			{
				output = output.Replace(".", ",");
			}
			else if (testString.Contains("."))
			{
				output = output.Replace(",", ".");
			}
			number = 0;
			try
			{
				number = Convert.ToDouble(output);
			}
			catch (Exception)
			{
				
			}
			
			// Clamps to the range from -max to max when negatives are allowed, and otherwise to
			// the range from 0 to max. The result is reformatted with the culture's separator.
			if (number > max)
			{
				number = max;
			}
			if (allowNegative == priority)
			{
				double temp = -max;
				if (number < temp)
				{
					number = temp;
				}
			}
			else if (allowNegative == false && number < 0)
			{
				number = 0;
			}
			
			output = number.ToString();
		}
		
		return output;
	}
	
	/// <summary>
	/// Text shorter than 12 characters passes only if it parses as an Int64 greater than 0. Longer
	/// text passes if every 10-character chunk parses, and chunks are not required to be positive.
	/// </summary>
	bool CheckIntString(string @string)
	{
		// If the input will be to exceptable for the TryParse.
		if (@string.Length >= 12)
		{
			// Example: 25 characters give 3 chunks, starting at 0, 10 and 20.
			int splitUp = (@string.Length / 10) + 1;
			
			// The zero padding guarantees that the last chunk can always take 10 characters.
			@string = @string + "000000000000000000000";
			string splitString;
			
			for (short i = 0; i < splitUp; i += 1)
			{
				splitString = @string.Substring((i * 10), 10);
				try
				{
					System.Convert.ToInt64(splitString);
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
				
			}
		}
		return false;
	}
	
	/// <summary>
	/// Walks from the end so that RemoveAt does not shift items still to be visited. It then
	/// selects the item now at the lowest removed index, or the last item if that index is past the
	/// end, and focuses the list.
	/// </summary>
	void RemoveSelectedItems(ListView listView)
	{
		bool priority = true;
		int lowestSelectedIndex;
		lowestSelectedIndex = listView.Items.Count - 1;
		for (int I = listView.Items.Count - 1; I > -1; I += -1)
		{
			if (listView.Items[I].Selected == priority)
			{
				if (I >= lowestSelectedIndex)
					lowestSelectedIndex = lowestSelectedIndex;
				else
					lowestSelectedIndex = I;
				listView.Items.RemoveAt(I);
			}
		}
		if (listView.Items.Count >= 1)
		{
			// Example: with 5 items where 3 and 4 are removed, 3 items remain and the lowest
			// removed index 3 is past the end, so the item at index 2 is selected.
			if ((listView.Items.Count - 1) < lowestSelectedIndex)
				listView.Items[listView.Items.Count - 1].Selected = true;
			else
				listView.Items[lowestSelectedIndex].Selected = true;
			listView.Select();
		}
	}
	
	string GetInformationOsVersion()
	{
		string platform;
		short minor;
		string information;
		short major;
		short build;
		OperatingSystem os = Environment.OSVersion;
		
		if (os.Platform == System.PlatformID.Win32NT)
		{
			// Any platform other than the three checked here is labelled WinCE.
			platform = "Win32NT";
		}
		else if (os.Platform == System.PlatformID.Win32S)
		{
			platform = "Win32S";
		}
		else if (os.Platform == System.PlatformID.Win32Windows)
		{
			platform = "Win32Windows";
		}
		else
		{
			platform = "WinCE";
		}
		
		build = (short)os.Version.Build;
		major = (short)os.Version.Major;
		minor = (short)os.Version.Minor;
		int revisionNumber = os.Version.Revision;
		
		// The text is laid out as platform, then major.minor.revision.build, with revision placed
		// before build. A product name is appended only for the major, minor and build
		// combinations matched below.
		information = platform + " " + major.ToString() + "." + minor.ToString() + "." + revisionNumber + "." + build.ToString();
		if (major == 4)
		{
			if (minor == 1)
			{
				information = information + " (WinNT)";
			}
			else if (minor == 10)
			{
				information = information + " (Windows 98)";
			}
			else if (minor == 90)
			{
				information = information + " (Windows Me)";
			}
		}
		else if (major == 5)
		{
			if (minor == 0)
			{
				information = information + " (Windows 2000)";
			}
			else if (minor == 1)
			{
				if (build == 2600)
				{
					information = information + " (Windows XP)";
				}
			}
			else if (minor == 2)
			{
				if (build == 3790)
				{
					information = information + " (Windows XP 64-bit)";
				}
			}
		}
		else if (major == 6)
		{
			if (minor == 0)
			{
				if (build == 6000)
				{
					information = information + " (Vista / Win2008Server)";
				}
			}
			else if (minor == 1)
			{
				if (build >= 7600)
				{
					information = information + " (Windows 7 / Win2008Server R2)";
				}
			}
			else if (minor == 2)
			{
				information = information + " (Windows 8 / Win2012Server)";
			}
			else if (minor == 3)
			{
				information = information + " (Windows 8.1 / Win2012Server R2)";
			}
		}
		else if (major == 10)
		{
			information = information + " (Windows 10)";
		}
		
		return information;
	}
	
	/// <summary>
	/// Returns the first host address whose text splits on dots into four numeric parts of at most
	/// three digits. It returns "" when the host name cannot be read, which is logged, or when no
	/// address matches.
	/// </summary>
	string GetInformationIpAddress()
	{
		string[] words;
		string ip4;
		
		string hostName = "";
		try
		{
			hostName = System.Net.Dns.GetHostName();
		}
		catch (Exception ex)
		{
			DateTime currentTime = DateTime.Now;
			SaveErrorLogEntry(currentTime, "Exception on System::Net::Dns::GetHostName()", ex.Message);
			return "";
		}
		
		System.Net.IPHostEntry host;
		// This lookup sits outside any try, so its exceptions reach the caller.
		host = System.Net.Dns.GetHostEntry(hostName);
		for (short i = 0; i < host.AddressList.Length; i += 1)
		{
			ip4 = host.AddressList[i].ToString();
			// Meeting the loopback text ends the whole search with "", even if later addresses
			// would match.
			if (ip4 == "127.0.0.1")
			{
				//Ignorera "localhost".
				return "";
			}
			else
			{
				string modIp4;
				modIp4 = ip4.Replace(".", " ");
				
				if (CountWords(modIp4) == 4)
				{
					words = new string[4];
					words = GetWords(modIp4);
					if (words[0].Length < 4 && words[1].Length < 4 && words[2].Length < 4 && words[3].Length < 4)
					{
						try
						{
							// A part that does not parse as Int16 throws, and the catch moves the
							// loop on to the next address.
							if (Convert.ToInt16(words[0]) < 1000 && Convert.ToInt16(words[1]) < 1000 && Convert.ToInt16(words[2]) < 1000 && Convert.ToInt16(words[3]) < 1000)
							{
								// Godkänd
								return ip4;
							}
						}
						catch (Exception)
						{
							// Ingenting
						}
					}
				}
			}
		}
		
		return "";
	}
	
	/// <summary>
	/// Returns "" for null. Otherwise it swaps both apostrophe forms for an acute accent and curly
	/// braces for parentheses, then cuts the text to maxLength characters.
	/// </summary>
	string ProperSqlString(string text, int maxLength)
	{
		if (text == null)
		{
			return "";
		}
		
		// TextItemAdd - Replace template character
		text = text.Replace("'", "´");
		text = text.Replace("’", "´");
		text = text.Replace("{", "(");
		text = text.Replace("}", ")");
		
		// Cut of extra characters if a maximum length has been set.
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
	
	/// <summary>
	/// Discount is a percentage turned into a factor, so 10 becomes 0.9. With billIntervallDays
	/// below 1 the price is prorated by months out of 12, and otherwise by days out of 366.
	/// Example: price 1200, amount 1, discount 10, 3 months gives 1 * 3 * 1200 * 0.9 / 12 = 270.
	/// </summary>
	double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
	{
		discount = (100 - discount) / 100;
		
		double rawAgreementPrice;
		
		if (billIntervallDays < 1)
		{
			rawAgreementPrice = amount * billIntervall * price * discount / 12;
		}
		else
		{
			rawAgreementPrice = amount * billIntervallDays * price * discount / 366;
		}
		// Convert.ToInt64 rounds to the nearest integer, with halves going to the even one, so the
		// result is rounded to hundredths.
		return System.Convert.ToDouble(System.Convert.ToInt64(rawAgreementPrice * 100)) / 100;
	}
	
	double CalculatePriceInclVat(double price, double vat)
	{
		// Example: 100 at 25 % VAT gives 125, and CalculatePriceExclVat turns 125 at 25 % back
		// into 100.
		return (vat + 100) * price / 100;
	}
	
	double CalculatePriceExclVat(double priceIncl, double vat)
	{
		return 100 / (vat + 100) * priceIncl;
	}
	
	double CalculateVat(double price, double vat)
	{
		// Rounded to hundredths. Example: 99.99 at 25 % gives 24.9975, which is 2499.75
		// hundredths, rounded to 2500, so 25.00.
		return System.Convert.ToDouble(System.Convert.ToInt64(price * vat / 100 * 100)) / 100;
	}
	
	double CalculateServicePrice(double price, double amount, double discount)
	{
		// The discount is a percentage and the total is rounded to hundredths the same way as
		// CalculateVat.
		return System.Convert.ToDouble(System.Convert.ToInt64(price * amount * ((100 - discount) / 100) * 100)) / 100;
	}
	
	/// <summary>
	/// Returns a new array of the old length plus increase, with old values copied and new slots
	/// set to "" rather than null. The other Increase methods follow the same pattern with their
	/// own fill value.
	/// </summary>
	string[] IncreaseStringArray(string[] oldArray, int increase)
	{
		int oldMaxID = oldArray.Length;
		string[] newArray = new string[oldMaxID + increase];
		for (int index = 0; index < oldMaxID; index += 1)
		{
			newArray[index] = oldArray[index];
		}
		for (int index = oldArray.Length; index < newArray.Length; index += 1)
		{
			newArray[index] = "";
		}
		
		return newArray;
	}
	
	int[] IncreaseInt32Array(int[] oldArray, int increase)
	{
		int oldMaxID = oldArray.Length;
		int[] newArray = new int[oldMaxID + increase];
		for (int index = 0; index < oldMaxID; index += 1)
		{
			newArray[index] = oldArray[index];
		}
		for (int index = oldArray.Length; index < newArray.Length; index += 1)
		{
			newArray[index] = 0;
		}
		
		return newArray;
	}
	
	short[] IncreaseInt16Array(short[] oldArray, int increase)
	{
		int oldMaxID = oldArray.Length;
		short[] newArray = new short[oldMaxID + increase];
		for (int index = 0; index < oldMaxID; index += 1)
		{
			newArray[index] = oldArray[index];
		}
		for (int index = oldArray.Length; index < newArray.Length; index += 1)
		{
			newArray[index] = 0;
		}
		
		return newArray;
	}
	
	long[] IncreaseInt64Array(long[] oldArray, int increase)
	{
		int oldMaxID = oldArray.Length;
		long[] newArray = new long[oldMaxID + increase];
		for (int index = 0; index < oldMaxID; index += 1)
		{
			newArray[index] = oldArray[index];
		}
		for (int index = oldArray.Length; index < newArray.Length; index += 1)
		{
			newArray[index] = 0;
		}
		
		return newArray;
	}
	
	bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
	{
		int oldMaxID = oldArray.Length;
		bool[] newArray = new bool[oldMaxID + increase];
		for (int index = 0; index < oldMaxID; index += 1)
		{
			newArray[index] = oldArray[index];
		}
		for (int index = oldArray.Length; index < newArray.Length; index += 1)
		{
			newArray[index] = false;
		}
		
		return newArray;
	}
	
	DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
	{
		int oldMaxID = oldArray.Length;
		DateTime[] newArray = new DateTime[oldMaxID + increase];
		for (int index = 0; index < oldMaxID; index += 1)
		{
			newArray[index] = oldArray[index];
		}
		for (int index = oldArray.Length; index < newArray.Length; index += 1)
		{
			// The current time is read again for each new slot, so filled dates can differ
			// slightly from one another.
			DateTime currentTime = System.DateTime.Now;
			newArray[index] = currentTime;
		}
		
		return newArray;
	}
	
	double[] IncreaseDoubleArray(double[] oldArray, int increase)
	{
		int oldMaxID = oldArray.Length;
		double[] newArray = new double[oldMaxID + increase];
		for (int index = 0; index < oldMaxID; index += 1)
		{
			newArray[index] = oldArray[index];
		}
		for (int index = oldArray.Length; index < newArray.Length; index += 1)
		{
			newArray[index] = 0.0;
		}
		
		return newArray;
	}
	
	/// <summary>
	/// An agreement that is not canceled ends length × 100 months after its start. A canceled one
	/// ends at the first multiple of length months from the start that is not before cancelDate
	/// plus cancelTime months.
	/// </summary>
	DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
	{
		if (canceled == false)
		{
			return agreementStart.AddMonths(length * 100);
		}
		
		DateTime due = agreementStart.AddMonths(length);
		
		DateTime cancel = cancelDate.AddMonths(cancelTime);
		
		// Each pass moves due forward one more period only while the notice end is still after
		// due. Example: a 12-month agreement whose notice ends 14 months in moves to 24 months and
		// then stays there.
		for (short i = 0; i < 999; i += 1)
		{
			if (cancel > due)
			{
				due = agreementStart.AddMonths(length * (i + 2));
			}
		}
		
		return due;
	}
	
	void NoUserAccessMessage()
	{
		string message;
		// Language codes not listed fall through to the final branch.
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
		MessageBox.Show(message, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
	}
	
	/// <summary>
	/// Turns an address into readable words. Text without a dot is returned unchanged. Otherwise
	/// dots become spaces, everything from the first "@" is cut, and only words longer than 4
	/// characters without ":", "/" or "," are kept. If nothing is kept, the original text is
	/// returned.
	/// </summary>
	string GetStringFromInternetAddress(string address)
	{
		string unmodifiedAddress = address;
		if (address.Contains(".") == false)
		{
			return address;
		}
		
		address = address.Replace(".", " ");
		
		for (short I = 0; I < address.Length; I += 1)
		{
			if (address.Substring((int)I, 1) == "@")
			{
				address = address.Substring(0, (int)I);
				break;
			}
		}
		
		if (string.IsNullOrEmpty(address.Trim()) == true)
		{
			return unmodifiedAddress;
		}
		
		string[] words;
		words = GetWords(address, " ");
		
		string returnString;
		returnString = "";
		for (short i = 0; i < words.Length; i += 1)
		{
			// Example: "first.last" becomes "first last", and only "first" is long enough to be
			// kept.
			if (words[i].Length > 4 && words[i].Contains(":") == false && words[i].Contains("/") == false && words[i].Contains(",") == false)
			{
				if (returnString != "")
				{
					returnString = returnString + " ";
				}
				returnString = returnString + words[i];
			}
		}
		if (returnString == "")
		{
			return unmodifiedAddress;
		}
		return returnString;
	}
	
	/// <summary>
	/// Appends the time, internal text and exception text as three BinaryWriter strings to
	/// ErrorLog.bin in binDirectory. It tries up to maxSaveAttempts times, waits
	/// timeBetweenSaveLoad between tries, and returns false if every try fails.
	/// </summary>
	bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
	{
		bool priority = true;
		System.IO.FileStream fileReader = null;
		for (int i = 0; i < maxSaveAttempts; i += 1)
		{
			try
			{
				fileReader = new System.IO.FileStream(binDirectory + "ErrorLog.bin", System.IO.FileMode.Append);
				System.IO.BinaryWriter binaryWriter = new System.IO.BinaryWriter(fileReader);
				
				// The time is written as text in the current culture's format.
				binaryWriter.Write(dateTime.ToString());
				binaryWriter.Write(internalError);
				binaryWriter.Write(exceptionError);
				fileReader.Close();
				return priority;
			}
			catch (Exception)
			{
				try
				{
					// fileReader is still null if the FileStream constructor threw, and the empty
					// catch absorbs the resulting exception.
					fileReader.Close();
				}
				catch (Exception)
				{
					
				}
				System.Threading.Thread.Sleep(timeBetweenSaveLoad);
			}
		}
		
		try
		{
			fileReader.Close();
		}
		catch (Exception)
		{
			
		}
		return false;
	}
	
	/// <summary>
	/// Call ProcessStop after each ProcessStart to restore the default cursor.
	/// </summary>
	public void ProcessStart()
	{
		this.Cursor = Cursors.WaitCursor;
	}
	
	public void ProcessStop()
	{
		this.Cursor = Cursors.Default;
	}
	
	double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
	{
		bool priority = true;
		string decimalSign = "";
		double result;
		
		// Formatting 1.1 shows the culture's decimal separator. If it is neither a comma nor a
		// period, decimalSign stays "" and separators are removed.
		string test = System.Convert.ToString(1.1000);
		if (test.Contains(",") == priority)
		{
			decimalSign = ",";
		}
		if (test.Contains(".") == priority)
		{
			decimalSign = ".";
		}
		
		dblVat = System.Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", decimalSign).Replace(".", decimalSign));
		dblPriceExcl = System.Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", decimalSign).Replace(".", decimalSign));
		// The round-off is the rounded price including VAT minus the rounded VAT and the rounded
		// price excluding VAT, each passed through ConvertToPrice.
		result = System.Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", decimalSign).Replace(".", decimalSign)) - dblVat - dblPriceExcl;
		
		// Any non-zero result is moved 0.00001 further from zero, and zero stays as it is.
		if (result > 0)
		{
			result = result + 0.00001;
		}
		else if (result < 0)
		{
			result = result - 0.00001;
		}
		
		return result;
	}
	
	// Validera alla strängar som skickas innehåller tillåtna tecken.
	bool CheckValidInternetCharacters(string @string, bool email)
	{
		// Each byte of the ASCII-encoded text must fall in one of the accepted codes, and empty
		// text passes. Code 64 is accepted only when email is true.
		bool priority = true;
		byte ascii;
		// Encoding.ASCII turns each non-ASCII character into '?', code 63, which is in the
		// accepted set.
		byte[] ASCIIValues = System.Text.Encoding.ASCII.GetBytes(@string);
		int index = 0;
		int lenght = ASCIIValues.Length;
		if (index < lenght)
		{
			do
			{
				ascii = ASCIIValues[index];
				if (ascii == 46 || (ascii > 64 && ascii < 91) || (ascii > 96 && ascii < 123) || (ascii > 47 && ascii < 58) || ascii == 33 || (ascii > 34 && ascii < 40) || ascii == 42 || ascii == 43 || ascii == 45 || ascii == 47 || ascii == 61 || ascii == 63 || (ascii == 64 && email == priority) || (ascii > 93 && ascii < 97) || (ascii > 122 && ascii < 127) || ascii == 140 || ascii == 142 || ascii == 156 || ascii == 158 || ascii == 159 || ascii > 191)
				{
				}
				else
				{
					return false;
				}
				index = index + 1;
			}
			while (index < lenght);
		}
		
		return true;
	}
	
	bool CheckValidInternetCharacters(string @string)
	{
		// Without the flag, text is checked as an email address, so code 64 is accepted.
		return CheckValidInternetCharacters(@string, true);
	}
	
	void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
	{
		// Step (increment) 1 below 20
		// Step (increment) 10 below 200
		// Step (increment) 100 below 2000
		// Step (increment) 1000 below 20000
		// Step (increment) 10000 below 200000

		const byte UPPER_LIMIT_001 = 20;
		const byte UPPER_LIMIT_010 = 200;
		const short UPPER_LIMIT_100 = 2000;
		const int UPPER_LIMIT_1000 = 20000;
		const int UPPER_LIMIT_10000 = 200000;
		const byte STEP_001 = 1;
		const byte STEP_010 = 10;
		const byte STEP_100 = 100;
		const short STEP_1000 = 1000;
		const short STEP_10000 = 10000;

		// Example: a value of 250 gets step 100. Values of 200000 or more leave Increment as it
		// was.
		if (numericUpDown.Value < UPPER_LIMIT_001)
		{
			numericUpDown.Increment = STEP_001;
		}
		else if (numericUpDown.Value < UPPER_LIMIT_010)
		{
			numericUpDown.Increment = STEP_010;
		}
		else if (numericUpDown.Value < UPPER_LIMIT_100)
		{
			numericUpDown.Increment = STEP_100;
		}
		else if (numericUpDown.Value < UPPER_LIMIT_1000)
		{
			numericUpDown.Increment = STEP_1000;
		}
		else if (numericUpDown.Value < UPPER_LIMIT_10000)
		{
			numericUpDown.Increment = STEP_10000;
		}
	}
	
	void ValidateLabelChange(Label label)
	{
		// colorChangedText marks a control whose value has changed. ValidateDateTimePickerChange
		// applies the same color to the calendar.
		label.ForeColor = colorChangedText;
	}
	
	void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
	{
		dateTimePicker.CalendarTitleForeColor = colorChangedText;
		dateTimePicker.CalendarForeColor = colorChangedText;
	}
	
	/// <summary>
	/// Trims the text and then removes every leading zero, so "0070" becomes "70" and "000" becomes
	/// "". The loop stops after at most as many removals as the trimmed text has characters.
	/// </summary>
	string RemoveInitialZeros(string @string)
	{
		@string = @string.Trim();
		int index = 0;
		int lenght = @string.Length;
		if (index < lenght)
		{
			while (@string.Length > 0 && @string.Substring(0, 1) == "0")
			{
				@string = @string.Substring(1, (@string.Length - 1));
				index = index + 1;
				if (index >= lenght)
				{
					break;
				}
			}
		}
		
		return @string;
	}
}
}
