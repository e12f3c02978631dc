/*
 * Keeps a form and its minimum size inside the desktop, computes mod-11 check digits, filters
 * typed text into integer or decimal strings with optional clamping, and does price and VAT
 * arithmetic rounded to two decimals. It also grows arrays, finds agreement end dates, reads the
 * OS version and a local IPv4 address, and appends to a binary error log. The methods are
 * independent of each other and read shared form fields such as selectedLanguage,
 * autoScaleRatioX/Y, binDirectory, maxSaveAttempts and colorChangedText. GetInformationIpAddress
 * logs through SaveErrorLogEntry, and GetRoundOffValue relies on ConvertToPrice and the current
 * culture's decimal separator.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Text;
using System.Net;
using System.Management;
using System.Net.NetworkInformation;
using System.Threading;
using System.IO;
using System.Security.AccessControl;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Imaging;
using Microsoft.Win32;
using System.Drawing.Printing;
using System.IO.Compression;


namespace Ekonomi
{
	public partial class TicketSearch : Form
	{
		/// <summary>
		/// Fixes the position first, then the size, then the minimum size, so each step sees the
		/// corrected values; ratioX and ratioY are the fractions of the extra auto scale that the
		/// minimum size receives.
		/// </summary>
		void CheckFormValues(Form form, double ratioX, double ratioY)
		{	bool main = true;
			int screenWidth = 0;
			int screenHeight = 700;
			// Width is the sum of every screen's working-area width, which treats the monitors as
			// side by side. Height comes only from the primary screen, and stays 700 if no screen
			// reports Primary.
			foreach (Screen screen in Screen.AllScreens)
			{	if (screen.Primary == main)
				{	int dummyWidth = screen.WorkingArea.Width;
					screenHeight = screen.WorkingArea.Height;
				}
				screenWidth = screen.WorkingArea.Width + screenWidth;
			}
			// A top-left corner within 3 pixels of the right or bottom limit, or past it, counts
			// as off the desktop. Answering No returns at once and skips every later adjustment.
			if (screenWidth < form.Location.X + 3 || screenHeight < form.Location.Y + 3)
			{	//The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?
				string activeLabel;
				if (selectedLanguage == "en") {activeLabel = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";}
				else if (selectedLanguage == "no") {activeLabel = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";}
				else if (selectedLanguage == "de") {activeLabel = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";}
				else if (selectedLanguage == "fi") {activeLabel = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";}
				else {activeLabel = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";}
				if (System.Windows.Forms.MessageBox.Show(this, activeLabel, GetMessageTitle(activeLabel), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {form.Location = new Point(3, 3);}
				else {return;}
			}
			// Slides the form left or up until its far edge fits, but never to less than 3. A form
			// wider than the desktop stays at 3 and is narrowed further down.
			if (form.Width + form.Location.X > screenWidth)
			{	int newLocationX = screenWidth - form.Width; if (newLocationX < 3) {newLocationX = 3;}
				form.Location = new Point(newLocationX, form.Location.Y);
			}
			if (form.Height + form.Location.Y > screenHeight)
			{	int newLocationY = screenHeight - form.Height; if (newLocationY < 3) {newLocationY = 3;}
				form.Location = new Point(form.Location.X, newLocationY);
			}
			if (form.Location.X < SystemInformation.VirtualScreen.Left)
			{	form.Location = new Point(3, form.Location.Y);
			}
			if (form.Location.Y < SystemInformation.VirtualScreen.Top)
			{	form.Location = new Point(form.Location.X, 3);
			}
			// The size change never goes below the form's minimum size.
			if (form.Width > screenWidth)
			{	int newWidth = screenWidth - 6;
				if (newWidth < form.MinimumSize.Width) {newWidth = form.MinimumSize.Width;}
				form.Size = new Size(newWidth, form.Height);
			}
			if (form.Height > screenHeight)
			{	int newHeight = screenHeight - 6;
				if (newHeight < form.MinimumSize.Height) {newHeight = form.MinimumSize.Height;}
				form.Size = new Size(form.Width, newHeight);
			}
			// Example: autoScaleRatioX 1.4 with ratioX 0.25 gives 0.4 × 0.25 + 1 = 1.1, so a
			// minimum width of 600 becomes 660. A dimension scales only when its minimum and
			// maximum differ, and a zero maximum does not cap the result.
			if (autoScaleRatioX > 1 || autoScaleRatioY > 1)
			{	if (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height) //Avoid scale of constant size forms
				{	double ratioDifferenceX = (autoScaleRatioX - 1) * ratioX + 1;
					double ratioDifferenceY = (autoScaleRatioY - 1) * ratioY + 1;
					int newMinWidth = form.MinimumSize.Width;
					int newMinHeight = form.MinimumSize.Height;
					if (form.MinimumSize.Width != form.MaximumSize.Width)
					{	newMinWidth = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * ratioDifferenceX);
						if (newMinWidth > form.MaximumSize.Width)
						{	if (form.MaximumSize.Width > 0) {newMinWidth = form.MaximumSize.Width;}
						}
					}
					if (form.MinimumSize.Height != form.MaximumSize.Height)
					{	newMinHeight = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * ratioDifferenceY);
						if (newMinHeight > form.MaximumSize.Height)
						{	if (form.MaximumSize.Height > 0) {newMinHeight = form.MaximumSize.Height;}
						}
					}
					form.MinimumSize = new Size(newMinWidth, newMinHeight);
				}
			}
		}
		void CheckFormValues(Form form)
		{	CheckFormValues(form, 0.25, 0.5);
		}
		/// <summary>
		/// The check digit is computed over the digits of number, weighted from the rightmost digit
		/// leftwards. Without multipliers the weights cycle 2 to 7; otherwise the first multiplier
		/// digit goes with the rightmost number digit. A remainder of 0 gives "0", 1 gives charX,
		/// and any other r gives 11 − r. A number with no digits gives "".
		/// </summary>
		string GetMod11(string number, string multipliers, string charX)
		{	multipliers = OnlyKeepNumbersInString(multipliers);
			number = OnlyKeepNumbersInString(number);
			if (String.IsNullOrEmpty(number)) {return "";}

			// Doubling stops once the multiplier string is at least as long as the number, which
			// keeps Substring(indexNumber, 1) below in range.
			if (multipliers.Length > 0)
			{	for (int i = 0; multipliers.Length < number.Length; i = i + 1)
				{	multipliers = multipliers + multipliers;
				}
			}

			int[] numberArray = new int[number.Length];
			for (int i = 0; i < numberArray.Length; i = i + 1) {numberArray[i] = 0;}
			for (short indexNumber = 0; indexNumber < number.Length; indexNumber = (short) (indexNumber + 1))
			{	numberArray[indexNumber] = Convert.ToInt32(number.Substring(number.Length - indexNumber - 1, 1));
			}

			short multiplyer = 2; short multiplyerIndex = 0;
			int addValue = 0;
			if (multipliers == "")
			{	for (short indexNumber = 0; indexNumber < numberArray.Length; indexNumber = (short) (indexNumber + 1))
				{	addValue = numberArray[indexNumber] * multiplyer + addValue;
					multiplyer = (short) (multiplyer + 1);
					if (multiplyer > 7) {multiplyer = 2;}
				}
			}
			else
			{	for (short indexNumber = 0; indexNumber < numberArray.Length; indexNumber = (short) (indexNumber + 1))
				{	addValue = Convert.ToInt32(multipliers.Substring(indexNumber, 1)) * numberArray[indexNumber] + addValue;
				}
			}

			// The remainder comes from the fractional part of the division. For "123", weights
			// 2,3,4 on digits 3,2,1 sum to 16, which leaves 5/11, so the method returns 11 − 5 =
			// 6.
			double checkSum = Convert.ToDouble(addValue) / 11;
			double checkSumDifference = checkSum - Convert.ToDouble(Convert.ToInt32(addValue / 11));
			if (checkSumDifference < 0.001 && checkSumDifference > -0.001) {return "0";}
			checkSumDifference = 11 - checkSumDifference * 11;
			if (Convert.ToInt16(checkSumDifference) == 10) {return charX;} else {return Convert.ToInt16(checkSumDifference).ToString();}
		}
		string GetMod11(string number, string multipliers)
		{	return GetMod11(number, multipliers, "X");
		}
		string GetMod11(string number)
		{	return GetMod11(number, "", "X");
		}
		/// <summary>
		/// Overloads that pass max 0 end in limits 0 and 0, so they filter the text without
		/// clamping.
		/// </summary>
		string GetIntFromString(string @string, bool allowNegative)
		{	return GetIntFromString(@string, allowNegative, 0);
		}
		string GetIntFromString(string @string)
		{	return GetIntFromString(@string, false, 0);
		}
		/// <summary>
		/// Keeps only digits, plus a leading '-' when allowNegative is set or min is below zero.
		/// The '-' counts only as the first character after trimming. For example, "-12ab" with min
		/// -100 and max 100 gives "-12".
		/// </summary>
		string GetIntFromString(string @string, bool allowNegative, long max, long min)
		{	const bool negativeAllowed = true;
			@string = @string.Trim();
			string character;
			string letter = "";

			bool negativeUnallowed;
			// This is true when min is below zero or allowNegative is set, and only then can a
			// leading '-' pass the filter.
			if (min < 0 || allowNegative) {negativeUnallowed = true;} else {negativeUnallowed = false;}
			for (short charNr = 0; charNr < @string.Length; charNr = (short) (charNr + 1))
			{	character = @string.Substring(charNr, 1);
				// Non-digits are dropped wherever they stand, so "1a2" gives "12". A '-' is kept
				// only as the first character of the trimmed text.
				if (character == "0" || character == "1" || character == "2" || character == "3" || character == "4" || character == "5"
					|| character == "6" || character == "7" || character == "8" || character == "9"
					|| character == "-" && negativeUnallowed == negativeAllowed && charNr == 0)
				{	letter = letter + character;
				}
			}

			// Clamps only for a positive max or a negative min; otherwise the filtered digits,
			// possibly "", are returned. Text that does not parse, such as "" or "-", becomes 0
			// before clamping, and "250" with max 100, min 0 gives "100".
			if (max > 0 | min < 0)
			{	long dummyValue = 0;
				try {dummyValue = Convert.ToInt64(letter);} catch (Exception) {}
				if (dummyValue > max) {dummyValue = max;}
				else if (dummyValue < min) {dummyValue = min;}
				letter = dummyValue.ToString();
			}
			return letter;
		}
		/// <summary>
		/// When negatives are allowed the range is symmetric, from -max to max, and otherwise it
		/// runs from 0 to max.
		/// </summary>
		string GetIntFromString(string @string, bool allowNegative, long max)
		{	const bool negativeAllowed = true;
			if (allowNegative == negativeAllowed) {return GetIntFromString(@string, allowNegative, max, -max);}
			else {return GetIntFromString(@string, allowNegative, max, 0);}
		}
		string GetDoubleFromString(string @string, bool allowNegative)
		{	return GetDoubleFromString(@string, allowNegative, 0);
		}
		string GetDoubleFromString(string @string)
		{	return GetDoubleFromString(@string, false, 0);
		}
		/// <summary>
		/// Keeps digits, a leading '-' when allowed, and only the first '.' or ','. With max 0, the
		/// filtered text keeps whatever mark was typed. Otherwise the value is parsed and clamped
		/// to -max..max, or to 0..max when negatives are not allowed.
		/// </summary>
		string GetDoubleFromString(string @string, bool allowNegative, double max)
		{	const bool negativeAllowed = true;
			@string = @string.Trim();

			string character;
			string letter = "";
			double dummyValue;

			bool decimalSymbolUsed = false;

			for (short charNr = 0; charNr < @string.Length; charNr = (short) (charNr + 1))
			{	character = @string.Substring(charNr, 1);
				if (character == "0" || character == "1" || character == "2" || character == "3" || character == "4" || character == "5"
					|| character == "6" || character == "7" || character == "8" || character == "9"
					|| character == "-" && allowNegative == negativeAllowed && charNr == 0)
				{	letter = letter + character;
				}
				else if (character == "," || character == ".") //Commas and punctuations are formatted later, only one punctuation is allowed
				{	if (decimalSymbolUsed == false)
					{	letter = letter + character;
						decimalSymbolUsed = true;
					}
				}
			}

			// Formatting 12.34 shows the culture's decimal separator. Under a comma culture,
			// "12.5kr" with max 100 becomes "12,5", parses to 12.5 and returns "12,5".
			if (max != 0)
			{	double test = 12.34;
				string dummyString = test.ToString();
				if (dummyString.Contains(","))
				{	letter = letter.Replace(".", ",");
				}
				else if (dummyString.Contains("."))
				{	letter = letter.Replace(",", ".");
				}
				dummyValue = 0;
				try {dummyValue = Convert.ToDouble(letter);} catch (Exception) {}
				if (dummyValue > max) {dummyValue = max;}

				if (allowNegative == negativeAllowed)
				{	double dummyValueNeg = -max;
					if (dummyValue < dummyValueNeg) {dummyValue = dummyValueNeg;}
				}
				else if (allowNegative == false)
				{	if (dummyValue < 0) {dummyValue = 0;}
				}

				letter = dummyValue.ToString();
			}
			return letter;
		}
 		/// <summary>
 		/// Text under 12 characters must parse as a positive Int64. Longer text is checked in
 		/// 10-character chunks that only have to parse, so any run of digits passes without a sign
 		/// check.
 		/// </summary>
 		bool CheckIntString(string @string)
		{	if (@string.Length < 12)
			{	try {if (Convert.ToInt64(@string) > 0) {return true;} else {return false;}}
				catch (Exception) {return false;}
			}
			else
			{	short substringsLeft = Convert.ToInt16(@string.Length / 10 + 1);
				@string = @string + "000000000000000000000";
				for (short indexNr = 0; indexNr < substringsLeft; indexNr = (short) (indexNr + 1)) //Prevent crash from converting a too large string
				{	string subString = @string.Substring(indexNr * 10, 10);
					try {Convert.ToInt64(subString);}
					catch (Exception)
					{	return false;
					}
				}
				return true; //If no crashes have been reachead, all substrings are valid
			}
		}
		/// <summary>
		/// Walks backwards so that RemoveAt never shifts items not yet visited, and records the
		/// lowest removed index. Afterwards the item now at that index is selected, or the last
		/// item if the index is past the end. With nothing selected, the starting value Count − 1
		/// selects the last item.
		/// </summary>
		void RemoveSelectedItems(ListView listView)
		{	const bool argument = true;
			int minSelectedIndex = listView.Items.Count - 1;
			for (int i = listView.Items.Count - 1; i > -1; i = i - 1)
			{	if (listView.Items[i].Selected == argument)
				{	if (i < minSelectedIndex) {minSelectedIndex = i;} //Save the last selected index
					listView.Items.RemoveAt(i);
				}
			}

			//Move the focus to the next item after removing a selection
			if (listView.Items.Count >= 1) //If the list is not empty
			{	if (listView.Items.Count - 1 < minSelectedIndex)
				{	listView.Items[listView.Items.Count - 1].Selected = true;
				}
				else
				{	listView.Items[minSelectedIndex].Selected = true;
				}
				listView.Select();
			}
		}
		/// <summary>
		/// Builds "platform major.minor.revision.build" with a readable name for known versions.
		/// The revision comes from the OS version.
		/// </summary>
		string GetInformationOsVersion()
		{	string osText;

			OperatingSystem osInfo = Environment.OSVersion;
			switch(osInfo.Platform)
			{	case PlatformID.Win32NT:
					osText = "Win32NT"; break;
				case PlatformID.Win32S:
					osText = "Win32S"; break;
				case PlatformID.Win32Windows:
					osText = "Win32Windows"; break;
				default:
					osText = "WinCE"; break;
			}
			Version vs = osInfo.Version;
			if (vs != null)
			{	Int16 build = (Int16) vs.Build;
				Int16 major = (Int16) vs.Major; //Generation
				Int16 minor = (Int16) vs.Minor; //Version
				int revision = vs.Revision;
				osText = osText + " " + major + "." + minor + "." + revision + "." + build;
				if (major == 4)
				{	if (minor == 1) {osText = osText + " (WinNT)";}
					else if (minor == 10) {osText = osText + " (Windows 98)";}
					else if (minor == 90) {osText = osText + " (Windows Me)";}
				}
				else if (major == 5)
				{	if (minor == 0) {osText = osText + " (Windows 2000)";}
					else if (minor == 1) {if (build == 2600) {osText = osText + " (Windows XP)";}}
					else if (minor == 2 && build == 3790) {osText = osText + " (Windows XP 64-bit)";}
				}
				else if (major == 6)
				{	if (minor == 0) {if (build == 6000) {osText = osText + " (Vista / Win2008Server)";}}
					else if (minor == 1) {if (build >= 7600) {osText = osText + " (Windows 7 / Win2008Server R2)";}}
					else if (minor == 2) {osText = osText + " (Windows 8 / Win2012Server)";}
					else if (minor == 3) {osText = osText + " (Windows 8.1 / Win2012Server R2)";}
				}
				else if (major == 10)
				{	osText = osText + " (Windows 10)";
				}
			}
			return osText;
		}
		/// <summary>
		/// Returns the first local address that looks like dotted IPv4, or "". A failure to get the
		/// host name is logged and also yields "".
		/// </summary>
		string GetInformationIpAddress()
		{	string hostName;
			try
			{	hostName = Dns.GetHostName();
			}
			catch (Exception exception)
			{	DateTime activeDateTime = DateTime.Now;
				SaveErrorLogEntry(activeDateTime, "Exception on System::Net::Dns::GetHostName()", exception.Message);
				return "";
			}
			IPHostEntry hostEntry = Dns.GetHostEntry(hostName);
			for (short addressNr = 0; addressNr < hostEntry.AddressList.Length; addressNr = (short) (addressNr + 1))
			{	string address = hostEntry.AddressList[addressNr].ToString();
				if (address == "127.0.0.1") {return "";}
				string addressInWords = address.Replace(".", " ");
				// With dots turned into spaces, an address qualifies when the word helpers give
				// four parts, each shorter than four characters and parsable as Int16. Parse
				// failures are caught and the loop moves on.
				if (CountWords(addressInWords) == 4)
				{	string[] addressNumbers = new string[4];
					addressNumbers = GetWords(addressInWords);
					if (addressNumbers[0].Length < 4 && addressNumbers[1].Length < 4
						&& addressNumbers[2].Length < 4 && addressNumbers[3].Length < 4)
					{	try
						{	if (Convert.ToInt16(addressNumbers[0]) < 1000 && Convert.ToInt16(addressNumbers[1]) < 1000
								&& Convert.ToInt16(addressNumbers[2]) < 1000 && Convert.ToInt16(addressNumbers[3]) < 1000)
							{	return address;
							}
						}
						catch (Exception) {}
					}
				}
			}
			return "";
		}

		/// <summary>
		/// Apostrophes become '´' and curly braces become parentheses, then the text is cut to
		/// maxLength characters; null gives "".
		/// </summary>
		string ProperSqlString(string text, int maxLength)
		{	if (text == null) {return "";}
			text = text.Replace("'", "´");
			text = text.Replace("'", "´");
			text = text.Replace("{", "(");
			text = text.Replace("}", ")");
			if (text.Length > maxLength) {text = text.Substring(0, maxLength);}
			return text;
		}
		string ProperSqlString(string text)
		{	return ProperSqlString(text, 999999999);
		}

		//Agreement functions
		double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
		{	discount = (100-discount)/100;
			double totalPrice;
			if (billIntervallDays < 1) {totalPrice = amount * billIntervall * price * discount/12;}
			else {totalPrice = amount * billIntervallDays * price * discount/366;}
			// Convert.ToInt64 rounds to the nearest whole number, sending midpoints to the even
			// one, so this rounds to two decimals rather than truncating.
			totalPrice = Convert.ToDouble(Convert.ToInt64(totalPrice * 100)) / 100;
			return totalPrice;
		}
		/// <summary>
		/// vat is a percentage, so price 100 at vat 25 gives 125, and CalculatePriceExclVat(125,
		/// 25) gives back 100. Neither method rounds.
		/// </summary>
		double CalculatePriceInclVat(double price, double vat)
		{	return (vat + 100) * price/100;
		}
		double CalculatePriceExclVat(double priceIncl, double vat)
		{	return 100 / (vat + 100) * priceIncl;
		}
		double CalculateVat(double price, double vat)
		{	return Convert.ToDouble(Convert.ToInt64(price * vat/100 * 100)) / 100;
		}
		/// <summary>
		/// Returns the line total after a percentage discount, rounded to cents: 3 × 45.50 at 10
		/// gives 122.85.
		/// </summary>
		double CalculateServicePrice(double price, double amount, double discount)
		{	return Convert.ToDouble(Convert.ToInt64(price * amount * ((100-discount)/100) * 100)) / 100;
		}

		/// <summary>
		/// Each Increase…Array helper returns a new array that is increase longer. The old values
		/// are copied and the new slots get a neutral value, so callers must keep the returned
		/// array.
		/// </summary>
		string[] IncreaseStringArray(string[] oldArray, int increase)
		{	string[] newArray = new string[oldArray.Length + increase];
			for (int i = 0; i < oldArray.Length; i = i + 1)
			{	newArray[i] = oldArray[i];
			}
			for (int i = oldArray.Length; i < newArray.Length; i = i + 1)
			{	newArray[i] = "";
			}
			return newArray;
		}
		int[] IncreaseInt32Array(int[] oldArray, int increase)
		{	int[] newArray = new int[oldArray.Length + increase];
			for (int i = 0; i < oldArray.Length; i = i + 1)
			{	newArray[i] = oldArray[i];
			}
			for (int i = oldArray.Length; i < newArray.Length; i = i + 1)
			{	newArray[i] = 0;
			}
			return newArray;
		}
		short[] IncreaseInt16Array(short[] oldArray, int increase)
		{	short[] newArray = new short[oldArray.Length + increase];
			for (int i = 0; i < oldArray.Length; i = i + 1)
			{	newArray[i] = oldArray[i];
			}
			for (int i = oldArray.Length; i < newArray.Length; i = i + 1)
			{	newArray[i] = 0;
			}
			return newArray;
		}
		long[] IncreaseInt64Array(long[] oldArray, int increase)
		{	long[] newArray = new long[oldArray.Length + increase];
			for (int i = 0; i < oldArray.Length; i = i + 1)
			{	newArray[i] = oldArray[i];
			}
			for (int i = oldArray.Length; i < newArray.Length; i = i + 1)
			{	newArray[i] = 0;
			}
			return newArray;
		}
		bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
		{	bool[] newArray = new bool[oldArray.Length + increase];
			for (int i = 0; i < oldArray.Length; i = i + 1)
			{	newArray[i] = oldArray[i];
			}
			for (int i = oldArray.Length; i < newArray.Length; i = i + 1)
			{	newArray[i] = false;
			}
			return newArray;
		}
		DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
		{	DateTime[] newArray = new DateTime[oldArray.Length + increase];
			for (int i = 0; i < oldArray.Length; i = i + 1)
			{	newArray[i] = oldArray[i];
			}
			for (int i = oldArray.Length; i < newArray.Length; i = i + 1)
			{	DateTime dummyValue = DateTime.Now; newArray[i] = dummyValue;
			}
			return newArray;
		}
		double[] IncreaseDoubleArray(double[] oldArray, int increase)
		{	double[] newArray = new double[oldArray.Length + increase];
			for (int i = 0; i < oldArray.Length; i = i + 1)
			{	newArray[i] = oldArray[i];
			}
			for (int i = oldArray.Length; i < newArray.Length; i = i + 1)
			{	newArray[i] = 0;
			}
			return newArray;
		}
		/// <summary>
		/// Without cancellation, the end lies length × 100 months after the start. Otherwise the
		/// end moves forward one agreement length at a time, up to 999 steps, until it is no
		/// earlier than cancelDate plus cancelTime months. Example: a 12-month agreement from 1
		/// January, cancelled 1 November with 3 months notice, runs to 1 February, so it ends at
		/// start + 24 months.
		/// </summary>
		DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
		{	DateTime regularEndDate = agreementStart.AddMonths(length);
			if (canceled == false)
			{	return agreementStart.AddMonths(length * 100);
			}
			else
			{	DateTime activeEndDate = cancelDate.AddMonths(cancelTime);
				for (short i = 0; i < 999; i = (short) (i + 1))
				{	if (activeEndDate > regularEndDate)
					{	regularEndDate = agreementStart.AddMonths(length * (i + 2));
					}
				}
				return regularEndDate;
			}
		}
		/// <summary>
		/// The text follows selectedLanguage, and any code not listed falls to the last branch.
		/// </summary>
		void NoUserAccessMessage()
		{	//The user has no permission.
			string activeLabel;
			if (selectedLanguage == "en") {activeLabel = "The user has no permission.";}
			else if (selectedLanguage == "no") {activeLabel = "Brukeren mangler tillatelse.";}
			else if (selectedLanguage == "de") {activeLabel = "Brugeren mangler tilladelse.";}
			else if (selectedLanguage == "fi") {activeLabel = "Käyttäjälle puuttuu lupa.";}
			else {activeLabel = "Användaren saknar behörighet.";}
			MessageBox.Show(activeLabel, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		string GetStringFromInternetAddress(string address)
		{	string orgAddress = address;
			if (address.Contains(".") == false) {return address;}
			address = address.Replace(".", " ");
			for (short charNo = 0; charNo < address.Length; charNo = (short) (charNo + 1))
			{	if (address.Substring(charNo, 1) == "@")
				{	address = address.Substring(0, charNo);
					break;
				}
			}
			if (String.IsNullOrEmpty(address.Trim()))  {return orgAddress;}
			string[] words = GetWords(address, " ");
			string returnText = "";
			for (int wordNo = 0; wordNo < words.Length; wordNo = wordNo + 1)
			{	if (words[wordNo].Length > 4)
				{	if (words[wordNo].Contains(":") == false && words[wordNo].Contains("/") == false && words[wordNo].Contains(",") == false)
					{	if (returnText != "") {returnText = returnText + " ";}
						returnText = returnText + words[wordNo];
					}
				}
			}
			if (returnText == "") {return orgAddress;} else {return returnText;}
		}


		//Files
		bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
		{	FileStream fileStream = null;
			BinaryWriter binaryWriter;
			for (int attemptNr = 0; attemptNr < maxSaveAttempts; attemptNr = attemptNr + 1)
			{	try
				{	fileStream = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);
					binaryWriter = new BinaryWriter(fileStream);
					binaryWriter.Write(dateTime.ToString());
					binaryWriter.Write(internalError);
					binaryWriter.Write(exceptionError);
					fileStream.Close();
					return true;
				}
				catch (Exception) {try {fileStream.Close();} catch (Exception) {} Thread.Sleep(timeBetweenSaveLoad);}
			}
			try {fileStream.Close();} catch (Exception) {}
			return false;
		}

		//Cursor control
		public void ProcessStart()
		{	this.Cursor = Cursors.WaitCursor;
		}
		public void ProcessStop()
		{	this.Cursor = Cursors.Default;
		}

		//STANDARD FUNCTIONS
		double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
		{	const bool yesBool = true;
			string sign = "";
			string dummyTest = Convert.ToString(1.2);
			if (dummyTest.Contains(",") == yesBool) {sign = ",";}
			if (dummyTest.Contains(".") == yesBool) {sign = ".";}
			dblVat = Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", sign).Replace(".", sign));
			dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", sign).Replace(".", sign));
			double orderTotal = Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", sign).Replace(".", sign))
				- dblVat - dblPriceExcl;
			// A nonzero result moves 0.00001 further from zero.
			if (orderTotal > 0) {orderTotal = orderTotal + 0.00001;}
			else if (orderTotal < 0) {orderTotal = orderTotal - 0.00001;}
			return orderTotal;
		}
		bool CheckValidInternetCharacters(string @string)
		{	return CheckValidInternetCharacters(@string, true);
		}
		/// <summary>
		/// Accepts letters, digits and the listed punctuation, plus '@' when email is true. A
		/// space, '"', parentheses, comma, colon, semicolon, '&lt;', '&gt;', square brackets,
		/// backslash or a control character returns false. Encoding.ASCII writes each non-ASCII
		/// character as '?', which is accepted, and an empty string returns true.
		/// </summary>
		bool CheckValidInternetCharacters(string @string, bool email) //Valid characters
		{	byte asciiCla;
			byte[] asciiBytes = Encoding.ASCII.GetBytes(@string);
			for (int charNo = 0, stringLength = asciiBytes.Length; charNo < stringLength; charNo = charNo + 1)
			{	asciiCla = asciiBytes[charNo];
				if (asciiCla            == 46) {} // .
				else if (asciiCla       >= 65 && asciiCla <= 90) {} // A-Z
				else if (asciiCla       >= 97 && asciiCla <= 122) {} // a-z
				else if (asciiCla       >= 48 && asciiCla <= 57) {} // 0-9
				else if (asciiCla == 33) {} // !
				else if (asciiCla         >= 35 && asciiCla <= 39) {} // # $ % & '
				else if (asciiCla == 42) {} // *
				else if (asciiCla == 43) {} // +
				else if (asciiCla == 45) {} // -
				else if (asciiCla == 47) {} // /
				else if (asciiCla == 61) {} // =
				else if (asciiCla == 63) {} // ?
				else if (asciiCla == 64 && email) {}
				else if (asciiCla         >= 94 && asciiCla <= 96) {} // ^ _ `
				else if (asciiCla         >= 123 && asciiCla <= 126) {} // { | } ~
				else if (asciiCla == 140 | asciiCla == 142 | asciiCla == 156 | asciiCla == 158 | asciiCla == 159) {} // Œ Ž œ ž Ÿ
				else if (asciiCla < 192) {return false;}
			}
			return true;
		}

		/// <summary>
		/// The step grows tenfold at 20, 200, 2000 and 20000, so a value of 150 gives 10. From
		/// 200000 up, the increment is left unchanged.
		/// </summary>
		void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
		{	if (numericUpDown.Value < 20) {numericUpDown.Increment = 1;}
			else if (numericUpDown.Value < 200) {numericUpDown.Increment = 10;}
			else if (numericUpDown.Value < 2000) {numericUpDown.Increment = 100;}
			else if (numericUpDown.Value < 20000) {numericUpDown.Increment = 1000;}
			else if (numericUpDown.Value < 200000) {numericUpDown.Increment = 10000;}
		}
		void ValidateLabelChange(Label label)
		{	label.ForeColor = colorChangedText;
		}
		void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
		{	dateTimePicker.CalendarTitleForeColor = colorChangedText;
			dateTimePicker.CalendarForeColor = colorChangedText;
		}
		/// <summary>
		/// Trims the text, then removes every leading '0': "007" gives "7", while "0" and "000"
		/// give "".
		/// </summary>
		string RemoveInitialZeros(string @string)
		{	@string = @string.Trim();
			for (int counter = 0; counter < @string.Length; counter = counter + 1)
			{	while (@string.Length > 0 && @string.Substring(0, 1) == "0")
				{	@string = @string.Substring(1, @string.Length - 1); //Remove zeros before first value character
				}
			}
			return @string;
		}
	}
}
