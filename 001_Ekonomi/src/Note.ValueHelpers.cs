using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Data.SqlClient;
using System.Threading;
using System.Media;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Resources;
using System.Linq;
using System.DirectoryServices;
using System.IO;

namespace Ekonomi
{
	public partial class Note : Form
	{
		//kollar om formen ligger utanför skärmen kollar ocksåk om den är för stor och krymmer vid behov
		//ratio 0.35 är passande för stora forms och 0.25 för mindre
		private void CheckFormValues(Form form, double ratioX, double ratioY)
		{

			// Fallback size, used only if no screen reports itself as primary.
			int screenWidth = 700, screenHeight = 700;

			// i ends up as the summed width of all screens, so a form on a secondary monitor to
			// the right still counts as on screen. Height is taken from the primary screen only.
			int i, x;
			i = 0;
			foreach (Screen screen in Screen.AllScreens)
			{

				if (screen.Primary == true)
				{
					screenWidth = screen.WorkingArea.Width;
					screenHeight = screen.WorkingArea.Height;
				}
				i = screen.WorkingArea.Width + i;
			}
			//kollar om formen hamnat utanför skärmen
			if (i < form.Location.X + 3 || screenHeight < form.Location.Y + 3)
			{
				String smessage;
				if (selectedLanguage == "en")                {
					smessage = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
				}
				else if (selectedLanguage == "no")
				{
					smessage = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
				}
				else if (selectedLanguage == "de")
				{
					smessage = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
				}
				else if (selectedLanguage == "fi")
				{
					smessage = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
				}
				else
				{
					smessage = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
				}

				if (MessageBox.Show(this, smessage, GetMessageTitle(smessage), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					form.Location = new Point(3, 3);
				}
				else
				{
					// Declining leaves the form exactly where it is, and the size and DPI
					// adjustments below are skipped too.
					return;
				}
			}

			//kollar om formen är bredare än skärmen

			if (form.Width + form.Location.X > i)  //bredden på skärmen
			{
				x = i - form.Width;
				if (x < 3)
				{
					x = 3;//tre pixlar från kanten
				}
				form.Location = new Point(x, form.Location.Y);
			}

			//kollar om formen är högre än skärmen
			if (form.Height + form.Location.Y > screenHeight)
			{
				int shw;
				shw = screenHeight - form.Height;
				if (shw < 3)
				{
					shw = 3;//tre pixlar från kanten
				}
				form.Location = new Point(form.Location.X, shw);
			}
			if (form.Location.X < SystemInformation.VirtualScreen.Left)
			{
				form.Location = new Point(3, form.Location.Y);//tre pixlar från vänsterkanten
			}
			if (form.Location.Y < SystemInformation.VirtualScreen.Top)
			{
				form.Location = new Point(form.Location.X, 3);//tre pixlar från överkanten
			}

			if (form.Width > i)
			{
				// Shrinking never goes below MinimumSize, so a large minimum can still leave the
				// form wider than the desktop.
				int fw = i - 6;//3 pixlar från varje sida
				if (fw < form.MinimumSize.Width)
				{
					fw = form.MinimumSize.Width;
				}
				form.Size = new Size(fw, form.Height);
			}
			if (form.Height > screenHeight)
			{
				int fh = screenHeight - 6;//3 pixlar från varje sida
				if (fh < form.MinimumSize.Height)
				{
					fh = form.MinimumSize.Height;
				}
				form.Size = new Size(form.Width, fh);
			}

			//checks DPI for screen in program and scales the minimum size
			if (autoScaleRatioX > 1 || autoScaleRatioY > 1)
			{
				// A form whose minimum equals its maximum in both directions has a fixed size and
				// is left alone.
				if (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height)
				{
					// Only part of the DPI growth is applied. With autoScaleRatioX 1.5 and ratioX
					// 0.25 the factor is (1.5 - 1) * 0.25 + 1 = 1.125, so a 400-pixel minimum
					// width becomes 450.
					double ratioXToUse = (autoScaleRatioX - 1) * ratioX + 1;
					double ratioYToUse = (autoScaleRatioY - 1) * ratioY + 1;

					int baseWidth, baseHeigth;
					baseWidth = form.MinimumSize.Width;
					baseHeigth = form.MinimumSize.Height;

					if (form.MinimumSize.Width != form.MaximumSize.Width)
					{
						baseWidth = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * ratioXToUse);
						if (baseWidth > form.MaximumSize.Width)
						{
							// A MaximumSize of 0 means no maximum in Windows Forms, so the cap
							// applies only when a real maximum is set.
							if (form.MaximumSize.Width > 0)
							{
								baseWidth = form.MaximumSize.Width;
							}
						}
					}
					if (form.MinimumSize.Height != form.MaximumSize.Height)
					{
						baseHeigth = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * ratioYToUse);
						if (baseHeigth > form.MaximumSize.Height)
						{
							if (form.MaximumSize.Height > 0)
							{
								baseHeigth = form.MaximumSize.Height;
							}
						}
					}
					form.MinimumSize = new Size(baseWidth, baseHeigth);
				}
			}


		}


		//kollar om formen ligger utanför skärmen kollar ocksåk om den är för stor och krymmer vid behov
		//ratio 0.35 är passande för stora forms och 0.25 för mindre
		private void CheckFormValues(Form form)
		{
			// Defaults scale width by a quarter and height by half of the DPI growth.
			CheckFormValues(form, 0.25, 0.5);
		}


		//Skapar modulus 11 checksumman baserad på provided nummer och vilken multipliers som ska användas.
		//charX är vilket character checkSumman ska representera om modulusen blir 10
		private string GetMod11(string number, string multipliers, string charX)
		{

			// Both inputs are reduced to digits first, so separators such as spaces or dashes do
			// not affect the result.
			multipliers = OnlyKeepNumbersInString(multipliers);
			number = OnlyKeepNumbersInString(number);

			// An input with no digits yields an empty string rather than a check digit.
			if (String.IsNullOrEmpty(number))
			{
				return "";
			}

			if (multipliers.Length > 0)
			{
				for (Int16 i = 0; multipliers.Length < number.Length; i++)
				{
					multipliers = multipliers + multipliers;
				}
			}

			int[] numberArray = new int[number.Length];
			for (int i = 0; i < numberArray.Length; i++)
			{
				numberArray[i] = 0;
			}


			// numberArray[0] holds the last digit of number, so weights apply from the right.
			for (Int16 i = 0; i < number.Length; i++)
			{
				numberArray[i] = Convert.ToInt32(number.Substring(number.Length - i - 1, 1));
			}

			Int16 robinJustin = 2; //heter 2 en gång, 3 andra, 4 tredje, 5 fjärde, 6 femte, 7 sjätte, 2 sjuende, 3 åttonde.
			int sum = 0;
			// With no multipliers the weights cycle 2, 3, 4, 5, 6, 7, 2 … For "123", the digits 3,
			// 2, 1 get weights 2, 3, 4, giving a sum of 16. The remainder is 5, so the check digit
			// is 6.
			if (multipliers == "")
			{//ingen parameter angavs - använder 2 till 7 upprepat
				for (Int16 i = 0; i < numberArray.Length; i++)
				{
					sum = numberArray[i] * robinJustin + sum;
					robinJustin = (Int16)(robinJustin + 1);
					robinJustin = (robinJustin <= 7 ? robinJustin : (short)2);
				}
			}
			else
			{
				for (Int16 i = 0; i < numberArray.Length; i++)
				{
					sum = Convert.ToInt32(multipliers.Substring(i, 1)) * numberArray[i] + sum;
				}
			}

			// The remainder is recovered from the fractional part of sum / 11. Convert.ToInt16
			// below rounds to the nearest value, which absorbs floating-point error: 0.4545… * 11
			// becomes 5.
			double mod11 = Convert.ToDouble(sum) / 11.0;
			double diff = mod11 - Convert.ToDouble(sum / 11);

			if (diff < 0.001 && diff > -0.001)
			{
				return "0";
			}

			diff = 11.0 - (diff * 11.0);

			if (Convert.ToInt16(diff) == 10)
			{
				return charX;
			}

			return Convert.ToInt16(diff).ToString();
		}
		//Skapar modulus 11 checksumman baserad på provided nummer och vilken multipliers som ska användas.
		private string GetMod11(string number, string multipliers)
		{

			return GetMod11(number, multipliers, "X");
		}
		//Skapar modulus 11 checksumman baserad på provided nummer
		private string GetMod11(string number)
		{
			return GetMod11(number, "", "X");
		}

		//filtrerar fram heltal från en string som returneras som en string
		//It will remove everything except numbers and a leading "-" from the string.
		private string GetIntFromString(string @string, bool allowNegative)
		{
			return GetIntFromString(@string, allowNegative, 0);
		}
		//filtrerar fram heltal från en string som returneras som en string
		private string GetIntFromString(string @string)
		{
			return GetIntFromString(@string, false, 0);
		}
		//filtrerar fram heltal från en string som returneras som en string
		//max och min anger gränserna för värdet som kan returneras
		private string GetIntFromString(string @string, bool allowNegative, long max, long min)
		{
			string character;
			long value;
			Int16 i;
			string returnValue;
			bool hasMinimum;
			if(min < 0 || allowNegative)
			{
				hasMinimum = true;
			}
			else
			{
				hasMinimum = false;
			}
			

			// Null input throws here.
			@string = @string.Trim();
			returnValue = "";
			for (i = 0; i < @string.Length; i++)
			{
				character = @string.Substring(i, 1);
				// A minus sign is kept only as the first character after trimming, and only when
				// allowNegative is set or min is negative.
				if (character == "0" || character == "1" || character == "2" || character == "3" || character == "4" || character == "5" || character == "6" || character == "7" || character == "8" || character == "9" || (character == "-" && hasMinimum == true && i == 0))
				{
					returnValue = returnValue + character;
				}
			}

			// Clamping happens only when a limit is given. In that case an empty or unparsable
			// result becomes "0". With max 100 and min -100, "-250x" gives "-250", which is
			// clamped to "-100".
			if (max > 0 || min < 0) //check if the integer is larger than the max size
			{
				
				value = 0;
				try
				{
					value = Convert.ToInt64(returnValue);
				}
				catch(Exception e) { }				

				if (value > max) {
					value = max;
				} else if (value < min)
				{
					value = min;
				}
				returnValue = value.ToString();

			}


			return returnValue;
		}
		//filtrerar fram heltal från en string som returneras som en string
		//max anger maximivärdet som kan returneras
		private string GetIntFromString(string @string, bool allowNegative, long max)
		{
			if(allowNegative == true)
			{
				// A negative range is symmetric: allowing negatives with max 500 means -500 to
				// 500.
				return GetIntFromString(@string, true, max, -max);
			}
			else
			{
				return GetIntFromString(@string, allowNegative, max, 0);
			}
			
		}

		//Returns a string with an double that is clean from characters
		private string GetDoubleFromString(string @string, bool allowNegative)
		{
			return GetDoubleFromString(@string, allowNegative, 0);
		}
		//Returns a string with an double that is clean from characters
		private string GetDoubleFromString(string @string)
		{
			return GetDoubleFromString(@string, false);
		}

		//filtrerar fram double från en string som returneras som en string
		//base the returned value based on current represenation of decimals, ie; if the decimal uses , or .
		//allowNegative will allow a - sign.
		//Max anger maximivärdet som kan returneras
		private string GetDoubleFromString(string @string, bool allowNegative, double max)
		{
			bool hasPoint;
			@string = @string.Trim();
			string character;
			string returnValue = "";


			double calculatedValue;
			Int16 i;

			double minValue;
			string currentDecimal;

			hasPoint = false;

			for (i = 0; i < @string.Length; i++)
			{
				character = @string.Substring(i, 1);

				// Only the first ',' or '.' is kept, so "1.234,5" becomes "1.2345".
				if (character == "0" || character == "1" || character == "2" || character == "3" || character == "4" || character == "5" || character == "6" || character == "7" || character == "8" || character == "9" || (character == "-" && allowNegative == true && i == 0) || ((character == "," || character == ".") && hasPoint == false))
				{
					returnValue = returnValue + character;
					if (character == "," || character == ".")
					{
						hasPoint = true;
					}
				}
			}

			// With max 0 the filtered text is returned as typed, without separator conversion or
			// clamping.
			if (max != 0)
			{
				currentDecimal = (12.34).ToString();
				if (currentDecimal.Contains(","))
				{
					returnValue = returnValue.Replace(".", ",");
				}
				else if (currentDecimal.Contains("."))
				{
					returnValue = returnValue.Replace(",", ".");
				}

				calculatedValue = 0;
				// Text that cannot be parsed, such as "" or "-", becomes 0 before clamping.
				try
				{
					calculatedValue = Convert.ToDouble(returnValue);
				}
				catch (Exception e) { }


				if (calculatedValue > max)
				{
					calculatedValue = max;
				}

				if (allowNegative == true)
				{
					minValue = -max;
					if (calculatedValue < minValue)
					{
						calculatedValue = minValue;
					}
				}
				else if (allowNegative == false)
				{
					// Without allowNegative the lower bound is 0, not -max.
					if (calculatedValue < 0)
					{
						calculatedValue = 0;
					}
				}

				returnValue = calculatedValue.ToString();
			}

			return returnValue;
		}

		//Checks if the string contains an integer.
		//The function has no limit on the number of characters.
		private bool CheckIntString(string @string)
		{
			if (@string.Length < 12)
			{
				try
				{
					if (Convert.ToInt64(@string) > 0)
					{
						return true;
					}
					else
					{
						return false;
					}
				}
				catch (Exception e)
				{
					return false;
				}
			}
			else
			{
				Int16 loopsNeeded = (Int16)((@string.Length / 10) + 1);
				string subString;
				@string = @string + "000000000000000000000";

				for (Int16 i = 0; i < loopsNeeded; i++)
				{
					subString = @string.Substring(i * 10, 10);
					try
					{
						Convert.ToInt64(subString);
					}
					catch (Exception e)
					{
						return false;
					}
				}
				return true;
			}
		}

		//Tar bort alla markerade items för listView
		private void RemoveSelectedItems(ListView listView)
		{
			// Starting at the last index means an empty selection leaves the last item chosen for
			// reselection.
			int newSelectIndex = listView.Items.Count - 1;
			// Removal runs backwards so that removing an item does not shift the indices still to
			// be visited.
			for (int i = listView.Items.Count - 1; i > -1; i--)
			{
				if (listView.Items[i].Selected == true)
				{
					// This keeps the lowest removed index, which is where the next item slides
					// into place.
					newSelectIndex = (i >= newSelectIndex) ? newSelectIndex : i;
					listView.Items.RemoveAt(i);
				}
			}

			if (listView.Items.Count >= 1)
			{
				// When the removed items were at the end, the new last item is selected instead.
				if (listView.Items.Count - 1 < newSelectIndex)
				{
					//If the last item has been removed, it will select the new last item in the list.
					listView.Items[listView.Items.Count - 1].Selected = true;
				}
				else
				{
					//If the last item has not been removed,  it will select the item that is after the items that were removed.
					listView.Items[newSelectIndex].Selected = true;
				}
				// Focus is moved to the list so that the new selection is visible.
				listView.Select();
			}
		}

		private string GetInformationOsVersion()
		{
			string os;

			OperatingSystem osInfo = System.Environment.OSVersion;

			switch (osInfo.Platform)
			{
				case PlatformID.Win32NT:
					os = "Win32NT";
					break;
				case PlatformID.Win32S:
					os = "Win32S";
					break;
				case PlatformID.Win32Windows:
					os = "Win32Windows";
					break;
				default:
					os = "WinCE";
					break;
			}

			System.Version serverVersion = osInfo.Version;

			if (serverVersion != null)
			{
				Int16 osBuilt = (Int16)(serverVersion.Build);
				Int16 osMajor = (Int16)(serverVersion.Major);
				Int16 osMinor = (Int16)(serverVersion.Minor);
				int osVer = serverVersion.Revision;

				os = os + " " + osMajor + "." + osMinor + "." + osVer + "." + osBuilt;


				if (osMajor == 4)
				{
					if (osMinor == 1)
					{
						os = os + " (WinNT)";
					}
					else if (osMinor == 10)
					{
						os = os + " (Windows 98)";
					}
					else if (osMinor == 90)
					{
						os = os + " (Windows Me)";
					}
				}
				else if (osMajor == 5)
				{
					if (osMinor == 0)
					{
						os = os + " (Windows 2000)";
					}
					else if (osMinor == 1)
					{
						if (osBuilt == 2600)
						{
							os = os + " (Windows XP)";
						}
					}
					else if (osMinor == 2)
					{
						if (osBuilt == 3790)
						{
							os = os + " (Windows XP 64-bit)";
						}
					}
				}
				else if (osMajor == 6)
				{
					if (osMinor == 0)
					{
						if (osBuilt == 6000)
						{
							os = os + " (Vista / Win2008Server)";
						}
					}
					else if (osMinor == 1)
					{
						if (osBuilt >= 7600)
						{
							os = os + " (Windows 7 / Win2008Server R2)";
						}
					}
					else if (osMinor == 2)
					{
						os = os + " (Windows 8 / Win2012Server)";
					}
					else if (osMinor == 3)
					{
						os = os + " (Windows 8.1 / Win2012Server R2)";
					}
				}
				else if (osMajor == 10)
				{
					os = os + " (Windows 10)";
				}

			}


			return os;
		}

		private string GetInformationIpAddress()
		{
			string localHost = "";
			try
			{
				localHost = Dns.GetHostName();
			}
			catch (Exception er)
			{
				DateTime currDateTime = DateTime.Now;
				SaveErrorLogEntry(currDateTime, "Exception on System::Net::Dns::GetHostName()", er.Message);
				return "";
			}

			IPHostEntry HosyEntry = Dns.GetHostEntry(localHost);

			for (int i = 0; i < HosyEntry.AddressList.Length; i++)
			{
				string ip = HosyEntry.AddressList[i].ToString();
				// A loopback address found first ends the search with an empty result.
				if (ip == "127.0.0.1")
				{
					return "";
				}
				string injParse = ip.Replace(".", " ");
				if (CountWords(injParse) == 4)
				{
					string[] splitedIp = new string[4];

					splitedIp = GetWords(injParse);

					if (splitedIp[0].Length < 4 && splitedIp[1].Length < 4 && splitedIp[2].Length < 4 && splitedIp[3].Length < 4)
					{
						try
						{
							if (Convert.ToInt16(splitedIp[0]) < 1000 && Convert.ToInt16(splitedIp[1]) < 1000 && Convert.ToInt16(splitedIp[2]) < 1000 && Convert.ToInt16(splitedIp[3]) < 1000)
							{
								return ip;
							}
						}
						catch (Exception eros) { }
					}
				}
			}

			return "";
		}

		//Only checks for quotes and braces and returns a string that is safe to use when inserted into an SQL query.  It will replace any quotes and keep only maxLength characters of the string.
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

		//Only checks for quotes and braces and returns a string that is safe to use when inserted into an SQL query.
		private string ProperSqlString(string text)
		{
			return ProperSqlString(text, 999999999);
		}

		//Calculates the price of an agreement based on price * amount of items * billing interval and discount
		private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
		{
			//Om dagar inte är utfyllt, används månader för att kalkylera priset för avtalet.
			discount = (100 - discount) / 100;
			double priceCal;
			// billIntervallDays below 1 means days are not set, so months are used.
			if (billIntervallDays < 1)
			{
				// With price 1200, amount 2, 3 months and 10 % discount: 2 * 3 * 1200 * 0.9 / 12 =
				// 540.
				priceCal = amount * billIntervall * price * discount / 12;
			}
			else
			{
				priceCal = amount * billIntervallDays * price * discount / 366;
			}
			// Rounds to two decimals. Convert.ToInt64 rounds to nearest, with halves going to the
			// even value.
			return Convert.ToDouble(Convert.ToInt64(priceCal * 100)) / 100;

		}

		//Calculates the price including the provided vat and returns a double.
		private double CalculatePriceInclVat(double price, double vat)
		{
			// With vat 25, a price of 100 becomes 125.
			return (vat + 100) * price / 100;
		}
		//Calculates the price excluding the provided vat and returns a double.
		private double CalculatePriceExclVat(double priceIncl, double vat)
		{
			// This is the inverse of CalculatePriceInclVat: 125 with vat 25 gives back 100.
			return 100 / (vat + 100) * priceIncl;
		}
		private double CalculateVat(double price, double vat)
		{
			// VAT amount rounded to two decimals: 80 at 25 % gives 20.
			return Convert.ToDouble(Convert.ToInt64(price * vat / 100 * 100)) / 100;
		}

		//Calculates the price of the Invoice based on provided price, amount and discount.
		private double CalculateServicePrice(double price, double amount, double discount)
		{
			// Price times amount, less discount percent, rounded to two decimals: 100 * 3 at 10 %
			// gives 270.
			return Convert.ToDouble(Convert.ToInt64(price * amount * ((100 - discount) / 100) * 100)) / 100;
		}



		//Adds increase elements to the provided array and return the uppgraded array
		//Amount of elements added is provided as increase
		//Adds empty strings to the newly added elements
		private String[] IncreaseStringArray(String[] oldArray, int increase)
		{
			int i;
			// oldArray must not be null, and a negative increase that drops the total below zero
			// makes the allocation throw.
			int n = oldArray.Length;
			string[] newArray = new string[n + increase];
			for (i = 0; i < oldArray.Length; i++)
			{
				newArray[i] = oldArray[i];
			}
			for (i = n; i < newArray.Length; i++)
			{
				newArray[i] = "";
			}
			// Return the upgraded array
			return newArray;
		}
		//Adds increase elements to the provided array and return the uppgraded array
		//Amount of elements added is provided as increase
		//Adds zeroes to the newly added elements
		private int[] IncreaseInt32Array(int[] oldArray, int increase)
		{
			int i;
			int n = oldArray.Length;
			int[] newArray = new int[n + increase];
			for (i = 0; i < oldArray.Length; i++)
			{
				newArray[i] = oldArray[i];
			}
			for (i = n; i < newArray.Length; i++)
			{
				newArray[i] = 0;
			}
			// Return the upgraded array
			return newArray;
		}
		//Adds increase elements to the provided array and return the uppgraded array
		//Amount of elements added is provided as increase
		//Adds zeroes to the newly added elements
		private Int16[] IncreaseInt16Array(Int16[] oldArray, int increase)
		{
			int i;
			int n = oldArray.Length;
			Int16[] newArray = new Int16[n + increase];
			for (i = 0; i < oldArray.Length; i++)
			{
				newArray[i] = oldArray[i];
			}
			for (i = n; i < newArray.Length; i++)
			{
				newArray[i] = 0;
			}
			// Return the upgraded array
			return newArray;
		}
		//Adds increase elements to the provided array and return the uppgraded array
		//Amount of elements added is provided as increase
		//Adds zeroes to the newly added elements
		private Int64[] IncreaseInt64Array(Int64[] oldArray, int increase)
		{
			int i;
			int n = oldArray.Length;
			Int64[] newArray = new Int64[n + increase];
			for (i = 0; i < oldArray.Length; i++)
			{
				newArray[i] = oldArray[i];
			}
			for (i = n; i < newArray.Length; i++)
			{
				newArray[i] = 0;
			}
			// Return the upgraded array
			return newArray;
		}
		//Adds increase elements to the provided array and return the uppgraded array
		//Amount of elements added is provided as increase
		//Adds false to the newly added elements
		private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
		{
			int i;
			int n = oldArray.Length;
			Boolean[] newArray = new Boolean[n + increase];
			for (i = 0; i < oldArray.Length; i++)
			{
				newArray[i] = oldArray[i];
			}
			for (i = n; i < newArray.Length; i++)
			{
				newArray[i] = false;
			}
			// Return the upgraded array
			return newArray;
		}
		//Adds increase elements to the provided array and return the uppgraded array
		//Amount of elements added is provided as increase
		//Adds DateTime.Now to the newly added elements
		private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
		{
			int i;
			int n = oldArray.Length;
			DateTime[] newArray = new DateTime[n + increase];
			for (i = 0; i < oldArray.Length; i++)
			{
				newArray[i] = oldArray[i];
			}
			for (i = n; i < newArray.Length; i++)
			{
				// Each new element reads the clock on its own, so the values can differ slightly.
				DateTime time = DateTime.Now;
				newArray[i] = time;
			}
			// Return the upgraded array
			return newArray;
		}
		//Adds increase elements to the provided array and return the uppgraded array
		//Amount of elements added is provided as increase
		//Adds zeroes to the newly added elements
		private double[] IncreaseDoubleArray(double[] oldArray, int increase)
		{
			int i;
			int n = oldArray.Length;
			double[] newArray = new double[n + increase];
			for (i = 0; i < oldArray.Length; i++)
			{
				newArray[i] = oldArray[i];
			}
			for (i = n; i < newArray.Length; i++)
			{
				newArray[i] = 0;
			}
			// Return the upgraded array
			return newArray;
		}
		//Returns the last end date of an agreement. A canceled agreement runs to the end of the period in which the notice time ends.
		private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
		{
			// An uncanceled agreement gets an end date far beyond any real period: length * 100
			// months.
			if (canceled == false)
			{
				return agreementStart.AddMonths(length * 100);
			}
			else
			{
				Int16 i;
				// The end date moves forward one whole period at a time until it is no earlier
				// than the end of the notice time. A 12-month agreement started on 1 January,
				// canceled on 1 March with 3 months notice, ends on 1 January the next year,
				// because 1 June falls within the first period.
				DateTime agreementsEnd = agreementStart.AddMonths(length);
				DateTime cancelModification = cancelDate.AddMonths(cancelTime);
				for (i = 0; i < 999; i++)
				{
					if (cancelModification > agreementsEnd)
					{
						agreementsEnd = agreementStart.AddMonths(length * (i + 2));
					}
				}
				return agreementsEnd;
			}
		}


		private void NoUserAccessMessage()
		{
			string text;
			if (selectedLanguage == "en")
			{
				text = "The user has no permission.";
			}
			else if (selectedLanguage == "no")
			{
				text = "Brukeren mangler tillatelse.";
			}
			else if (selectedLanguage == "de")
			{
				text = "Brugeren mangler tilladelse.";
			}
			else if (selectedLanguage == "fi")
			{
				text = "Käyttäjälle puuttuu lupa.";
			}
			else
			{
				text = "Användaren saknar behörighet.";
			}
			MessageBox.Show(text, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		//Keeps the part before @ of the provided address, replaces . with spaces and returns the words longer than four characters.
		//If nothing is left, the provided address is returned.
		private string GetStringFromInternetAddress(string address)
		{
			//Säkerställa att även adresser utan punkt kan hanteras
			string addressBefore = address;
			// An address without a dot is returned unchanged.
			if (address.Contains(".") == false)
			{
				return address;
			}
			address = address.Replace(".", " ");
			for (Int16 i = 0; i < address.Length; i++)
			{
				if (address.Substring(i, 1) == "@")
				{
					address = address.Substring(0, i);
					break;
				}
			}
			if (string.IsNullOrEmpty(address.Trim()))
			{
				return addressBefore;
			}
			string[] words = GetWords(address, " ");
			string temp = "";
			for (Int16 i = 0; i < words.Length; i++)
			{
				// Words of four characters or fewer, and words containing ':', '/' or ',', are
				// left out. This drops fragments such as "www" and "http:".
				if (words[i].Length > 4 && (words[i].Contains(":") == false) && (words[i].Contains("/") == false) && (words[i].Contains(",") == false))
				{
					if (temp != "")
					{
						temp = temp + " ";
					}
					temp = temp + words[i];
				}
			}
			if (temp == "")
			{
				return addressBefore;
			}
			return temp;
		}

		//Appends an entry to the error log file.
		//The method returns the success of the save.
		private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
		{

			BinaryWriter errorGenerationTime = null;
			FileStream errorFileStream = null;

			Int32 timeout = 0;

			// Each failed attempt waits timeBetweenSaveLoad before retrying, up to maxSaveAttempts
			// tries, so a log file briefly locked by another writer can still be appended to.
			while (timeout < maxSaveAttempts)
			{
				try
				{
					errorFileStream = new FileStream(this.binDirectory + "ErrorLog.bin", FileMode.Append);
					errorGenerationTime = new BinaryWriter(errorFileStream);

					// BinaryWriter stores each string with a length prefix, so the file is read
					// back as triples of date, internal error and exception text.
					errorGenerationTime.Write(dateTime.ToString());
					errorGenerationTime.Write(internalError);
					errorGenerationTime.Write(exceptionError);

					errorFileStream.Close();

					return true;
				}
				catch (Exception e)
				{
					try
					{
						// The stream is closed before retrying so that the file handle from a
						// failed attempt does not block the next one.
						errorFileStream.Close();
					}
					catch (Exception er) { }

					Thread.Sleep(timeBetweenSaveLoad);
				}
				timeout++;
			}
			try
			{
				errorFileStream.Close();
			}
			catch (Exception er) { }
			return false;
		}

		public void ProcessStart()
		{
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
		}
		public void ProcessStop()
		{
			this.Cursor = System.Windows.Forms.Cursors.Default;
		}

		//is used to calculate the overflow coin for a price
		private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
		{
			string decimalChar = "";
			string testDecimal = Convert.ToString(1.2);
			double returnValue;
			// The dot check comes last, so it wins if both characters appear.
			if (testDecimal.Contains(",") == true)
			{
				decimalChar = ",";
			}
			if (testDecimal.Contains(".") == true)
			{
				decimalChar = ".";
			}

			dblVat = Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", decimalChar).Replace(".", decimalChar));
			dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", decimalChar).Replace(".", decimalChar));
			// The round-off is the rounded price including VAT minus the VAT and the price
			// excluding VAT.
			returnValue = Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", decimalChar).Replace(".", decimalChar)) - dblVat - dblPriceExcl;
			// Non-zero results are moved 0.00001 further from zero. A result of exactly zero stays
			// zero.
			if (returnValue > 0)
			{
				returnValue = returnValue + 0.00001;
			}
			else if (returnValue < 0)
			{
				returnValue = returnValue - 0.00001;
			}

			return returnValue;
		}

		//return false if any character is wrong according to http://sv.wikipedia.org/wiki/Unicode_Basic_Latin_block
		//0 -9, ABC..., abc..., special characters
		private bool CheckValidInternetCharacters(string @string, bool email)
		{
			bool validWord = true;
			byte chtr;
			int i, length;
			byte[] bytes = Encoding.ASCII.GetBytes(@string);
			for (i = 0, length = bytes.Length; i < length; i++)
			{
				chtr = bytes[i];
				if (chtr == 46 || (chtr > 64 && chtr < 91) || (chtr > 96 && chtr < 123) || (chtr > 47 && chtr < 58) || chtr == 33 || (chtr > 34 && chtr < 40) || chtr == 42 || chtr == 43 || chtr == 45 || chtr == 47 || chtr == 61 || chtr == 63 || (chtr == 64 && email == validWord) || (chtr > 93 && chtr < 97) || (chtr > 122 && chtr < 127) || chtr == 140 || chtr == 142 || chtr == 156 || chtr == 158 || chtr == 159 || chtr >= 192)
				{

				}
				else
				{
					return false;
				}
			}
			return true;
		}
		//same as CheckValidInternetCharacters([string @string, bool email]) but a default true is used as argument in email
		private bool CheckValidInternetCharacters(string @string)
		{
			return CheckValidInternetCharacters(@string, true);
		}

		//Sets the increment of the numericUpDown based on how big the value is
		private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
		{
			// Steps grow tenfold per band: below 20 the step is 1, below 200 it is 10, and so on.
			// A value of 150 steps by 10. At 200000 or more the increment is left unchanged.
			int lim = 20;
			int inc = 1;

			if (numericUpDown.Value < lim)
			{
				numericUpDown.Increment = inc;
			}
			else
			{
				lim = 200;
				inc = 10;
				if (numericUpDown.Value < lim)
				{
					numericUpDown.Increment = inc;
				}
				else
				{
					lim = 2000;
					inc = 100;
					if (numericUpDown.Value < lim)
					{
						numericUpDown.Increment = inc;
					}
					else
					{
						lim = 20000;
						inc = 1000;
						if (numericUpDown.Value < lim)
						{
							numericUpDown.Increment = inc;
						}
						else
						{
							lim = 200000;
							inc = 10000;
							if (numericUpDown.Value < lim)
							{
								numericUpDown.Increment = inc;
							}
						}
					}
				}
			}
		}

		private void ValidateLabelChange(Label label)
		{
			label.ForeColor = this.colorChangedText;
		}

		private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
		{
			dateTimePicker.CalendarTitleForeColor = this.colorChangedText;
			dateTimePicker.CalendarForeColor = this.colorChangedText;
		}

		private string RemoveInitialZeros(string @string)
		{
			@string = @string.Trim();
			int extra = 0;
			int maxLength = @string.Length;
			// Leading zeros are stripped after trimming: "007" gives "7". An all-zero string such
			// as "000" gives an empty string, not "0".
			while (@string.Length > 0 && @string.Substring(0, 1) == "0")
			{
				@string = @string.Substring(1, @string.Length - 1);
				extra++;
				if (extra >= maxLength)
				{
					break;
				}
			}
			return @string;
		}
	}
}
