using System;
using System.Drawing;
using System.Windows.Forms;


namespace Ekonomi
{
	//
	// Deklarationsdel
	//
	public partial class ServerSelection : System.Windows.Forms.Form
	{
		//
		// Generella metoder
		//
		/// <summary>
		/// Kontrollerar formuläret att programmet syns och är rimligt på skärmen.
		/// </summary>
		/// <param name="Form">
		/// Formuläret som skall kollas.
		/// </param>
		/// <param name="ratioX">
		/// Bredden kalkleras med denna.
		/// </param>
		/// <param name="ratioY">
		/// Höjden kalkleras med denna.
		/// </param>
		private void CheckFormValues(Form form, double ratioX, double ratioY)
		{
			//Litar på att det primära alltid ligger helt till vänster.
			bool booPrimaryScreen = true;
			// The width of every screen's working area is summed, so a form may span several
			// screens side by side. The height comes only from the primary screen and stays 700 if
			// no screen reports as primary.
			int intScreenSumWidth = 0;
			int intScreenMinimumHeight = 700;
			foreach (Screen screen in Screen.AllScreens)
			{
				if (screen.Primary == booPrimaryScreen)
				{
					_ = screen.WorkingArea.Width;
					intScreenMinimumHeight = screen.WorkingArea.Height;
				}
				intScreenSumWidth = screen.WorkingArea.Width + intScreenSumWidth;
			}
			//Ifall den är utom synhåll fixar den värden.
			if (intScreenSumWidth < form.Location.X + 3 || intScreenMinimumHeight < form.Location.Y + 3)
			{
				string strReason = "";
				if (selectedLanguage == "en")
				{
					strReason = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
				}
				else if (selectedLanguage == "no")
				{
					strReason = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
				}
				else if (selectedLanguage == "de")
				{
					strReason = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
				}
				else if (selectedLanguage == "fi")
				{
					strReason = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
				}
				else
				{
					strReason = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
				}
				if (MessageBox.Show(this, strReason, GetMessageTitle(strReason), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				{
					return;
				}
				form.Location = new Point(3, 3);
			}
			// The form is pushed left or up so its far edge fits, but never past the 3-pixel
			// margin.
			if (form.Location.X + form.Width > intScreenSumWidth)
			{
				int intWidth = intScreenSumWidth - form.Width;
				intWidth = intWidth >= 3
					? intWidth
					: 3;
				form.Location = new Point(intWidth, form.Location.Y);
			}
			if (form.Location.Y + form.Height > intScreenMinimumHeight)
			{
				int intHeight = intScreenMinimumHeight - form.Height;
				intHeight = intHeight >= 3
					? intHeight
					: 3;
				form.Location = new Point(form.Location.X, intHeight);
			}
			if (form.Location.X < SystemInformation.VirtualScreen.Left)
			{
				form.Location = new Point(3, form.Location.Y);
			}
			if (form.Location.Y < SystemInformation.VirtualScreen.Top)
			{
				form.Location = new Point(form.Location.X, 3);
			}

			//Anpassar försiktigt till storleken till delen av 3.
			if (form.Width > intScreenSumWidth)
			{
				int intTempWidth = intScreenSumWidth - 6;
				if (intTempWidth < form.MinimumSize.Width)
				{
					intTempWidth = form.MinimumSize.Width;
				}
				   
				form.Size = new Size(new Point(intTempWidth, form.Height));
			}
			if (form.Height > intScreenMinimumHeight)
			{
				int intTempHeight = intScreenMinimumHeight - 6;
				if (intTempHeight < form.MinimumSize.Height)
				{
					intTempHeight = form.MinimumSize.Height;
				}
				form.Size = new Size(new Point(form.Width, intTempHeight));
			}

			//Skall man auto skala bredden och höjden
			if (autoScaleRatioX > 1 || autoScaleRatioY > 1)
			{
				if (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height)
				{
					double dblRatioY = ((autoScaleRatioY - 1) * ratioY) + 1;
					double dblRatioX = ((autoScaleRatioX - 1) * ratioX) + 1;
					int intTempWidth = form.MinimumSize.Width, intTempHeight = form.MinimumSize.Height;
					if (form.MinimumSize.Width != form.MaximumSize.Width)
					{
						intTempWidth = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * dblRatioX);
						if (intTempWidth > form.MaximumSize.Width)
						{
							// A MaximumSize of 0 means no limit, so the scaled value is kept.
							if (form.MaximumSize.Width > 0)
							{
								intTempWidth = form.MaximumSize.Width;
							}
						}
					}
					if (form.MinimumSize.Height != form.MaximumSize.Height)
					{
						intTempHeight = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * dblRatioY);
						if (intTempHeight > form.MaximumSize.Height)
						{
							if (form.MaximumSize.Height > 0)
							{
								intTempHeight = form.MaximumSize.Height;
							}
						}
					}
					form.MinimumSize = new Size(intTempWidth, intTempHeight);
				}
			}
		}
		/// <summary>
		/// Kontrollerar formuläret att programmet syns och är rimligt på skärmen.
		/// </summary>
		/// <param name="Form">
		/// Formuläret som skall kollas.
		/// </param>
		private void CheckFormValues(Form form)
		{
			// By default width takes a quarter and height half of the extra auto-scale.
			CheckFormValues(form, 0.25, 0.5);
		}
		/// <summary>
		/// Skapar modulus 11 kontrollsiffran.
		/// </summary>
		/// <param name="number">
		/// Talet som skall checkas.
		/// </param>
		/// <param name="multipliers">
		/// Valfritt, annars tom sträng kan användas som multiplikationstal.
		/// </param>
		/// <returns>
		/// Modulus 11 kontrollsiffran.
		/// </returns>
		private string GetMod11(string number, string multipliers, string charX)
		{
			multipliers = OnlyKeepNumbersInString(multipliers);
			// Non-digits are dropped before weighting, so separators and spaces in the input do
			// not affect the check digit.
			number = OnlyKeepNumbersInString(number);
			if (String.IsNullOrEmpty(number))
			{
				return "";
			}
			else
			{
				if (multipliers.Length > 0)
				{
					int intTemp;
					// Doubles the multiplier string until it is at least as long as the number,
					// so Substring(shoInt, 1) below stays in range. Example: number of 10 digits,
					// multipliers "21" gives three doublings, 16 characters.
					for (intTemp = 0; multipliers.Length < number.Length; intTemp++)
					{
						multipliers += multipliers;
					}
				}
				int intNumberOfCharacters;
				int[] intNumber = new int[number.Length];
				for (intNumberOfCharacters = 0; intNumberOfCharacters < intNumber.Length; intNumberOfCharacters++)
				{
					intNumber[intNumberOfCharacters] = 0;
				}
				short shoInt;
				for (shoInt = 0; shoInt < number.Length; shoInt++)
				{
					// Digits are stored reversed: intNumber[0] is the rightmost digit of the
					// number, so weights are applied from the right.
					intNumber[shoInt] = Convert.ToInt32(number.Substring(number.Length - shoInt - 1, 1));
				}
				short shoTemp = 2;
				int intReturn = 0;
				// With no multipliers the weights cycle 2,3,4,5,6,7,2,... from the rightmost
				// digit. Example: "123" gives 3*2 + 2*3 + 1*4 = 16.
				if (multipliers == "")
				{
					foreach (int sum in intNumber)
					{
						intReturn += sum * shoTemp;
						shoTemp++;
						shoTemp = shoTemp <= 7
							? shoTemp
							: (short)2;
					}
				}
				else
				{
					for (shoInt = 0; shoInt < intNumber.Length; shoInt++)
					{
						intReturn += Convert.ToInt32(multipliers.Substring(shoInt, 1)) * intNumber[shoInt];
					}
				}
				double dblCheckSum = Convert.ToDouble(intReturn) / 11;
				// The fractional part of intReturn / 11, found by subtracting the integer
				// quotient. Example: 16 / 11 = 1.4545..., minus 1 gives 0.4545...
				double dblCheckSumModulus = dblCheckSum - Convert.ToDouble(intReturn / 11);
				// A tolerance is used instead of == 0 because the fraction comes from double
				// division.
				if (dblCheckSumModulus < 0.001 && dblCheckSumModulus > -0.001)
				{
					return "0";
				}
				else
				{
					// 11 minus the remainder. Example: 0.4545... * 11 = 5, so the check digit is
					// 11 - 5 = 6. A remainder of 1 gives 10, which is returned as charX.
					dblCheckSumModulus = 11 - (dblCheckSumModulus * 11);
					if (Convert.ToInt16(dblCheckSumModulus) == 10)
					{
						return charX;
					}
					else
					{
						return Convert.ToInt16(dblCheckSumModulus).ToString();
					}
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
		/// Rensar strängen på allt som inte är heltalssiffer. Den rensar en gång.
		/// </summary>
		/// <param name="string">
		/// Strängen som ska rensas.
		/// </param>
		/// <param name="allowNegative">
		/// Booleansk sann eller falsk, tillåts negativ i strängen.
		/// </param>
		/// <param name="max">
		/// Huruvida talet ska begränsas. Tom sträng ger inget.
		/// </param>
		/// <param name="min">
		/// Huruvida talet ska begränsas. Tom sträng ger inget.
		/// </param>
		/// <returns>
		/// Returnerar den givna strängen där endast heltalssiffer förekommer. Innehåller den minustecken förekommer det först.
		/// </returns>
		private string GetIntFromString(string @string, bool allowNegative)
		{
			return GetIntFromString(@string, allowNegative, 0);
		}
		private string GetIntFromString(string @string)
		{
			return GetIntFromString(@string, false, 0);
		}
		private string GetIntFromString(string @string, bool allowNegative, long max, long min)
		{
			bool booTrue = true;
			string strCharacter, strReturn;
			long lngTemp;
			short shoTemp;
			// A minus sign is kept only when allowNegative is set or min is negative, and the
			// sign is the first character after Trim.
			bool booMin = (min < 0 || allowNegative)
				? true
				: false;
			@string = @string.Trim();
			strReturn = "";
			for (shoTemp = 0; shoTemp < @string.Length; shoTemp++)
			{
				strCharacter = @string.Substring(shoTemp, 1);
				if (strCharacter == "0" || strCharacter == "1" || strCharacter == "2" || strCharacter == "3" || strCharacter == "4" || strCharacter == "5" || strCharacter == "6" || strCharacter == "7" || strCharacter == "8" || strCharacter == "9" || (strCharacter == "-" && booMin == booTrue && shoTemp == 0))
				{
					strReturn = strReturn + strCharacter;
				}
			}
			// Clamping only happens when a bound is set. Text that does not convert becomes 0
			// before clamping, so empty input returns "0" instead of "".
			if (max > 0 || min < 0)
			{
				lngTemp = 0;
				try
				{
					lngTemp = Convert.ToInt64(strReturn);
				}
				catch (Exception)
				{
				}
				// max is applied whenever the bounds check runs. With max 0 and a negative min,
				// any positive value is cut to 0.
				if (lngTemp > max)
				{
					lngTemp = max;
				}
				else if (lngTemp < min)
				{
					lngTemp = min;
				}
				strReturn = lngTemp.ToString();
			}
			return strReturn;
		}
		private string GetIntFromString(string @string, bool allowNegative, long max)
		{
			bool booTrue = true;
			if (allowNegative == booTrue)
			{
				// With allowNegative the range is symmetric, so max 500 allows -500 to 500.
				return GetIntFromString(@string, true, max, -max);
			}
			else
			{
				return GetIntFromString(@string, allowNegative, max, 0);
			}
		}
		/// <summary>
		/// Rensar strängen på allt som inte är flyttalssiffer. Den rensar en gång.
		/// </summary>
		/// <param name="string">
		/// Strängen som ska rensas.
		/// </param>
		/// <param name="allowNegative">
		/// Booleansk sann eller falsk, tillåts negativ i strängen.
		/// </param>
		/// <returns>
		/// Returnerar den givna strängen där endast flyttalssiffer och punkt/komma förekommer. Innehåller den minustecken förekommer det först.
		/// </returns>
		private string GetDoubleFromString(string @string, bool allowNegative)
		{
			return GetDoubleFromString(@string, allowNegative, 0);
		}
		private string GetDoubleFromString(string @string)
		{
			return GetDoubleFromString(@string, false);
		}
		private string GetDoubleFromString(string @string, bool allowNegative, double max)
		{
			bool booTrue = true;
			@string = @string.Trim();
			string strCharacter, strReturn = "", strCheck;
			double dblTemp;
			short shoTemp;
			bool booChanged = false;
			for (shoTemp = 0; shoTemp < @string.Length; shoTemp++)
			{
				strCharacter = @string.Substring(shoTemp, 1);
				// Only the first comma or point is kept, so "1.2.3" becomes "1.23".
				if (strCharacter == "0" || strCharacter == "1" || strCharacter == "2" || strCharacter == "3" || strCharacter == "4" || strCharacter == "5" || strCharacter == "6" || strCharacter == "7" || strCharacter == "8" || strCharacter == "9" || (strCharacter == "-" && allowNegative == booTrue && shoTemp == 0) || ((strCharacter == "," || strCharacter == ".") && !booChanged))
				{
					strReturn = strReturn + strCharacter;
					if (strCharacter == "," || strCharacter == ".")
					{
						booChanged = true;
					}
				}
			}
			// When max is 0 the cleaned text is returned unparsed, keeping the separator exactly
			// as it was typed.
			if (max != 0)
			{
				double dblReturn = 0, dblMax;
				string strMaxString = (12.34).ToString();
				if (strMaxString.Contains(","))
				{
					strReturn = strReturn.Replace(".", ",");
				}
				else if (strMaxString.Contains("."))
				{
					strReturn = strReturn.Replace(",", ".");
				}
				dblReturn = 0;
				try
				{
					dblReturn = Convert.ToDouble(strReturn);
				}
				catch (Exception)
				{
				}
				if (dblReturn > max)
				{
					dblReturn = max;
				}
				if (allowNegative == booTrue)
				{
					dblMax = -max;
					if (dblReturn < dblMax)
					{
						dblReturn = dblMax;
					}
				}
				else if (!allowNegative && dblReturn < 0)
				{
					dblReturn = 0;
				}
				strReturn = dblReturn.ToString();
			}
			return strReturn;
		}
		/// <summary>
		/// Kontrollerar strängen att det är lovligt med som heltal.
		/// </summary>
		/// <param name="string">
		/// Strängen som ska kollas.
		/// </param>
		/// <returns>
		/// Booleansk sann eller falsk.
		/// </returns>
		private bool CheckIntString(string @string)
		{
			// Short strings must parse and be greater than zero; "0" and negative numbers fail.
			if (@string.Length < 12)
			{
				try
				{
					return Convert.ToInt64(@string) > 0
						? true
						: false;
				}
				catch (Exception)
				{
					return false;
				}
			}
			else
			{
				short shoTemp;
				// Long strings are checked in 10-character chunks, so each chunk fits Int64. The
				// zero padding keeps the last Substring in range. Example: 25 characters gives 3
				// chunks, and the last chunk is 5 digits plus 5 zeros.
				short shoParts = (short)(@string.Length / 10 + 1);
				string strPart;
				@string += "000000000000000000000";
				for (shoTemp = 0; shoTemp < shoParts; shoTemp++)
				{
					strPart = @string.Substring(shoTemp * 10, 10);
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
		}
		/// <summary>
		/// Removes the selected items in the given list view.
		/// </summary>
		private void RemoveSelectedItems(ListView listView)
		{
			bool booTrue = true;
			int intNumber, intStopWithThis = listView.Items.Count - 1;
			// Walks backwards so RemoveAt does not shift indexes that have not been visited yet.
			for (intNumber = listView.Items.Count - 1; intNumber > -1; intNumber--)
			{
				if (listView.Items[intNumber].Selected == booTrue)
				{
					// Keeps the lowest removed index, so selection moves to the item that took the
					// place of the first removed one. If that index is now past the end, the last
					// item is selected instead.
					intStopWithThis = intNumber >= intStopWithThis
						? intStopWithThis
						: intNumber;
					listView.Items.RemoveAt(intNumber);
				}
			}
			if (listView.Items.Count >= 1)
			{
				if (listView.Items.Count - 1 < intStopWithThis)
				{
					listView.Items[listView.Items.Count - 1].Selected = true;
				}
				else
				{
					listView.Items[intStopWithThis].Selected = true;
				}
				listView.Select();
			}
		}
		/// <summary>
		/// Ger informationen om systemet av ursprung via en variabel struktur.
		/// </summary>
		/// <returns>
		/// Operativsystemet.
		/// </returns>
		private string GetInformationOsVersion()
		{
			string strTemp;
			short shoMaxVersions, shoMinVersions;
			var OS = Environment.OSVersion;
			switch (OS.Platform)
			{
				case PlatformID.Win32NT:
					strTemp = "Win32NT";
					break;
				case PlatformID.Win32S:
					strTemp = "Win32S";
					break;
				case PlatformID.Win32Windows:
					strTemp = "Win32Windows";
					break;
				default:
					strTemp = "WinCE";
					break;
			}
			Version version = OS.Version;
			if (version != null)
			{
				// The casts to short truncate values above 32767.
				short shoBuild = (short)version.Build;
				shoMaxVersions = (short)version.Major;
				shoMinVersions = (short)version.Minor;
				// The third number is the OS revision, kept as int.
				int shoRevision = version.Revision;
				strTemp = strTemp + " " + shoMaxVersions.ToString() + "." + shoMinVersions.ToString() + "." + shoRevision.ToString() + "." + shoBuild.ToString();
				if (shoMaxVersions == 4)
				{
					if (shoMinVersions == 1)
					{
						strTemp = strTemp + " (WinNT)";
					}
					else if (shoMinVersions == 10)
					{
						strTemp = strTemp + " (Windows 98)";
					}
					else if (shoMinVersions == 90)
					{
						strTemp = strTemp + " (Windows Me)";
					}
				}
				else if (shoMaxVersions == 5)
				{
					if (shoMinVersions == 0)
					{
						strTemp = strTemp + " (Windows 2000)";
					}
					else if (shoMinVersions == 1)
					{
						if (shoBuild == 2600)
						{
							strTemp = strTemp + " (Windows XP)";
						}
					}
					else if (shoMinVersions == 2 && shoBuild == 3790)
					{
						strTemp = strTemp + " (Windows XP 64-bit)";
					}
				}
				else if (shoMaxVersions == 6)
				{
					if (shoMinVersions == 0)
					{
						if (shoBuild == 6000)
						{
							strTemp = strTemp + " (Vista / Win2008Server)";
						}
					}
					else if (shoMinVersions == 1)
					{
						if (shoBuild >= 7600)
						{
							strTemp = strTemp + " (Windows 7 / Win2008Server R2)";
						}
					}
					else if (shoMinVersions == 2)
					{
						strTemp = strTemp + " (Windows 8 / Win2012Server)";
					}
					else if (shoMinVersions == 3)
					{
						strTemp = strTemp + " (Windows 8.1 / Win2012Server R2)";
					}
				}
				else if (shoMaxVersions == 10)
				{
					strTemp = strTemp + " (Windows 10)";
				}
			}
			return strTemp;
		}
		/// <summary>
		/// Hämtar ip nummret.
		/// </summary>
		/// <returns>
		/// Returnerar IP-nummret.
		/// </returns>
		private string GetInformationIpAddress()
		{
			string[] strTemp;
			short shoTemp;

			string strHostName = "";
			try
			{
				strHostName = System.Net.Dns.GetHostName();
			}
			catch (Exception error)
			{
				DateTime dateTime = DateTime.Now;
				SaveErrorLogEntry(dateTime, "Exception on System::Net::Dns::GetHostName()", error.Message);
				return "";
			}
			// GetHostEntry sits outside the try, so a lookup failure reaches the caller without a
			// log entry.
			System.Net.IPHostEntry iphostentry = System.Net.Dns.GetHostEntry(strHostName);

			for (shoTemp = 0; shoTemp < iphostentry.AddressList.Length; shoTemp++)
			{
				string strIp = iphostentry.AddressList[shoTemp].ToString();
				// Hitting the loopback address stops the search and returns "", even if later
				// entries could match.
				if (strIp == "127.0.0.1")
				{
					return "";
				}
				else
				{
					// Dots are turned into spaces so the existing word helpers can split the
					// address. Only dotted four-part addresses pass, which skips IPv6.
					string strIpFormatted = strIp.Replace(".", " ");
					if (CountWords(strIpFormatted) == 4)
					{
						strTemp = new string[4];
						strTemp = GetWords(strIpFormatted);
						if (strTemp[0].Length < 4 && strTemp[1].Length < 4 && strTemp[2].Length < 4 && strTemp[3].Length < 4)
						{
							try
							{
								// Convert.ToInt16 throws on non-numeric parts, and the catch moves
								// on to the next address.
								if (Convert.ToInt16(strTemp[0]) < 1000 && Convert.ToInt16(strTemp[1]) < 1000 && Convert.ToInt16(strTemp[2]) < 1000 && Convert.ToInt16(strTemp[3]) < 1000)
								{
									return strIp;
								}
							}
							catch (Exception)
							{
							}
						}
					}
				}
			}
			return "";
		}
		private string ProperSqlString(string text, int maxLength)
		{
			if (text is null)
			{
				return "";
			}
			// Single quotes are replaced with an acute accent so text does not close a quoted SQL
			// literal. Braces become parentheses.
			text = text.Replace("'", "´");//Integritetsproblem för användaren med kursiverande med fnuttar (eller möjligen endast med ´ som kontroll) med hänsyn till databassökningar.
			text = text.Replace("'", "´");//Integritetsproblem för användaren med kursiverande med fnuttar (eller möjligen endast med ´ som kontroll) med hänsyn till databassökningar.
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
		/// Räknar ut avtalspriset.
		/// </summary>
		/// <param name="price">
		/// Artikelns pris per tidsperiod.
		/// </param>
		/// <param name="amount">
		/// Antalet artiklar.
		/// </param>
		/// <param name="discount">
		/// Avtalsrabatten.
		/// </param>
		/// <param name="billIntervall">
		/// Hur ofta ska priset faktureras, i igenom tidsperioden anges, 12 för 1 år.
		/// </param>
		/// <param name="billIntervallDays">
		/// Om intervallen istället för period uttrycks i dagar, satt till 0 om ska i ställt för endast använda billIntervall.
		/// </param>
		/// <returns></returns>
		private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
		{
			// The discount is a percentage turned into a factor. Example: 15 gives 0.85.
			discount = (100 - discount) / 100;
			double dblReturn;
			if (billIntervallDays < 1)
			{
				// Monthly style: billIntervall is given in months of a 12-month year. Example:
				// amount 2, interval 3, price 100, discount 0 gives 2*3*100/12 = 50.00.
				dblReturn = amount * billIntervall * price * discount / 12;
			}
			else
			{
				// The day-based interval divides by 366. Example: 30 days, price 366, amount 1
				// gives 30.00.
				dblReturn = amount * billIntervallDays * price * discount / 366;
			}
			// Convert.ToInt64 rounds half to even, so the result is rounded to whole hundredths,
			// not truncated.
			return Convert.ToDouble(Convert.ToInt64(dblReturn * 100)) / 100;
		}
		/// <summary>
		/// Räknar ut priset inklusive moms.
		/// </summary>
		/// <param name="price">
		/// Priset utan moms.
		/// </param>
		/// <param name="vat">
		/// Momsen i procent.
		/// </param>
		/// <returns>
		/// Priset med moms.
		/// </returns>
		private double CalculatePriceInclVat(double price, double vat)
		{
			return ((vat + 100) * price / 100);
		}
		/// <summary>
		/// Räknar ut pris exklusive moms.
		/// </summary>
		/// <param name="priceIncl">
		/// Priset med moms.
		/// </param>
		/// <param name="vat">
		/// Momsen i procent.
		/// </param>
		/// <returns>
		/// Priset utan moms.
		/// </returns>
		private double CalculatePriceExclVat(double priceIncl, double vat)
		{
			// The inverse of CalculatePriceInclVat. Example: 125 with 25 % VAT gives 100.
			return 100 / (vat + 100) * priceIncl;
		}
		/// <summary>
		/// Räknar ut momsen.
		/// </summary>
		/// <param name="price">
		/// Priset utan moms.
		/// </param>
		/// <param name="vat">
		/// Aktuell momspris i procent.
		/// </param>
		/// <returns>
		/// Momsen i pengar.
		/// </returns>
		private double CalculateVat(double price, double vat)
		{
			// The VAT amount is rounded to hundredths. Example: price 99.99 with 25 % gives 25.00.
			return Convert.ToDouble(Convert.ToInt64(price * vat / 100 * 100)) / 100;
		}
		/// <summary>
		/// Räknar ut priset med hänsyn till aktuell rabatt.
		/// </summary>
		/// <param name="price">
		/// Priset utan moms.
		/// </param>
		/// <param name="amount">
		/// Artikelns antal.
		/// </param>
		/// <param name="discount">
		/// Artikelns rabatt i procent.
		/// </param>
		/// <returns>
		/// Priset med rabatt.
		/// </returns>
		private double CalculateServicePrice(double price, double amount, double discount)
		{
			// Gross times the discount factor, rounded to hundredths. Example: price 10, amount 3,
			// discount 10 gives 27.00.
			return Convert.ToDouble(Convert.ToInt64(price * amount * ((100 - discount) / 100) * 100)) / 100;
		}
		private string[] IncreaseStringArray(string[] oldArray, int increase)
		{
			//Denna metod ökar storleken på en array som ska öka totalstoerane
			int shoTemp;
			int intOldLength = oldArray.Length;
			// Existing values keep their positions. The new slots are filled with the value set
			// below, not left at the type default.
			string[] newArray = new string[intOldLength + increase];
			//Tillåter fyllningen upp till den gamla storleken
			for (shoTemp = 0; shoTemp < intOldLength; shoTemp++)
			{
				newArray[shoTemp] = oldArray[shoTemp];
			}
			//Ökar längden ut
			for (shoTemp = oldArray.Length; shoTemp < newArray.Length; shoTemp++)
			{
				newArray[shoTemp] = "";
			}
			return newArray;
		}
		private int[] IncreaseInt32Array(int[] oldArray, int increase)
		{
			//Denna metod ökar storleken på en array som ska öka totalstoerane
			int shoTemp;
			int intOldLength = oldArray.Length;
			int[] newArray = new int[intOldLength + increase];
			//Tillåter fyllningen upp till den gamla storleken
			for (shoTemp = 0; shoTemp < intOldLength; shoTemp++)
			{
				newArray[shoTemp] = oldArray[shoTemp];
			}
			//Ökar längden ut
			for (shoTemp = oldArray.Length; shoTemp < newArray.Length; shoTemp++)
			{
				newArray[shoTemp] = 0;
			}
			return newArray;
		}
		private short[] IncreaseInt16Array(short[] oldArray, int increase)
		{
			//Denna metod ökar storleken på en array som ska öka totalstoerane
			int shoTemp;
			int intOldLength = oldArray.Length;
			short[] newArray = new short[intOldLength + increase];
			//Tillåter fyllningen upp till den gamla storleken
			for (shoTemp = 0; shoTemp < intOldLength; shoTemp++)
			{
				newArray[shoTemp] = oldArray[shoTemp];
			}
			//Ökar längden ut
			for (shoTemp = oldArray.Length; shoTemp < newArray.Length; shoTemp++)
			{
				newArray[shoTemp] = 0;
			}
			return newArray;
		}
		private long[] IncreaseInt64Array(long[] oldArray, int increase)
		{
			//Denna metod ökar storleken på en array som ska öka totalstoerane
			int shoTemp;
			int intOldLength = oldArray.Length;
			long[] newArray = new long[intOldLength + increase];
			//Tillåter fyllningen upp till den gamla storleken
			for (shoTemp = 0; shoTemp < intOldLength; shoTemp++)
			{
				newArray[shoTemp] = oldArray[shoTemp];
			}
			//Ökar längden ut
			for (shoTemp = oldArray.Length; shoTemp < newArray.Length; shoTemp++)
			{
				newArray[shoTemp] = 0;
			}
			return newArray;
		}
		private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
		{
			//Denna metod ökar storleken på en array som ska öka totalstoerane
			int shoTemp;
			int intOldLength = oldArray.Length;
			bool[] newArray = new bool[intOldLength + increase];
			//Tillåter fyllningen upp till den gamla storleken
			for (shoTemp = 0; shoTemp < intOldLength; shoTemp++)
			{
				newArray[shoTemp] = oldArray[shoTemp];
			}
			//Ökar längden ut
			for (shoTemp = oldArray.Length; shoTemp < newArray.Length; shoTemp++)
			{
				newArray[shoTemp] = false;
			}
			return newArray;
		}
		private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
		{
			//Denna metod ökar storleken på en array som ska öka totalstoerane
			int intTemp;
			int intOldLength = oldArray.Length;
			DateTime[] newArray = new DateTime[intOldLength + increase];
			//Tillåter fyllningen upp till den gamla storleken
			for (intTemp = 0; intTemp < intOldLength; intTemp++)
			{
				newArray[intTemp] = oldArray[intTemp];
			}
			//Ökar längden ut
			for (intTemp = oldArray.Length; intTemp < newArray.Length; intTemp++)
			{
				// New date slots get the current time, not DateTime.MinValue.
				DateTime datTemp = System.DateTime.Now;
				newArray[intTemp] = datTemp;
			}
			return newArray;
		}
		private double[] IncreaseDoubleArray(double[] oldArray, int increase)
		{
			//Denna metod ökar storleken på en array som ska öka totalstoerane
			int intTemp;
			int intOldLength = oldArray.Length;
			double[] newArray = new double[intOldLength + increase];
			//Tillåter fyllningen upp till den gamla storleken
			for (intTemp = 0; intTemp < intOldLength; intTemp++)
			{
				newArray[intTemp] = oldArray[intTemp];
			}
			//Ökar längden ut
			for (intTemp = oldArray.Length; intTemp < newArray.Length; intTemp++)
			{
				newArray[intTemp] = 0;
			}
			return newArray;
		}
		private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
		{
			if (!canceled)
			{
				// An agreement that is not canceled gets a far-off end: length * 100 months.
				// length 0 returns the start date.
				return agreementStart.AddMonths(length * 100);
			}
			short shoTemp;
			DateTime dateReturn = agreementStart.AddMonths(length);
			DateTime dateCancel = cancelDate.AddMonths(cancelTime);
			// The end date is pushed forward by whole periods until it passes the cancel date plus
			// the notice time, capped at 999 periods. With length 0 the date never moves.
			for (shoTemp = 0; shoTemp < 999; shoTemp++)
			{
				if (dateCancel > dateReturn)
				{
					dateReturn = agreementStart.AddMonths(length * (shoTemp + 2));
				}
			}
			return dateReturn;
		}
		private void NoUserAccessMessage()
		{
			string strReason;
			if (selectedLanguage == "en")
			{
				strReason = "The user has no permission.";
			}
			else if (selectedLanguage == "no")
			{
				strReason = "Brukeren mangler tillatelse.";
			}
			else if (selectedLanguage == "de")
			{
				strReason = "Brugeren mangler tilladelse.";
			}
			else if (selectedLanguage == "fi")
			{
				strReason = "Käyttäjälle puuttuu lupa.";
			}
			else
			{
				strReason = "Användaren saknar behörighet.";
			}
			MessageBox.Show(strReason, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
		private string GetStringFromInternetAddress(string address)
		{
			short shoTemp;
			string strReturn;
			string[] strTemp;
			string refertingamil = address;
			// Input without a dot is returned as given.
			if (!address.Contains("."))
			{
				return address;
			}
			address = address.Replace(".", " ");
			for (shoTemp = 0; shoTemp < address.Length; shoTemp++)
			{
				if (address.Substring(shoTemp, 1) == "@")
				{
					// Everything from "@" on is dropped, so for an e-mail address only the local
					// part is kept.
					address = address.Substring(0, shoTemp);
					break;
				}
			}
			if (string.IsNullOrEmpty(address.Trim()))
			{
				return refertingamil;
			}
			strTemp = GetWords(address, " ");
			strReturn = "";
			for (shoTemp = 0; shoTemp < strTemp.Length; shoTemp++)
			{
				// Only words longer than four characters that hold no ':', '/' or ',' are kept. If
				// none survive, the original text is returned.
				if (strTemp[shoTemp].Length > 4)
				{
					if ( !strTemp[shoTemp].Contains(":")
						 && !strTemp[shoTemp].Contains("/")
						 && !strTemp[shoTemp].Contains(","))
					{
						if (strReturn != "")
						{
							strReturn += " ";
						}
						strReturn += strTemp[shoTemp];
					}
				}
			}
			if (strReturn == "")
			{
				return refertingamil;
			}
			return strReturn;
		}
		/// <summary>
		/// Returns false when every attempt fails. Each failed attempt waits timeBetweenSaveLoad
		/// before the next one.
		/// </summary>
		private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
		{
			System.IO.FileStream fileStream = null;
			int shoIteration = 0;
			while (shoIteration < maxSaveAttempts)
			{
				try
				{
					// FileMode.Append creates the file if it is missing. Each entry is three
					// length-prefixed BinaryWriter strings: time, internal text and exception
					// text.
					fileStream = new System.IO.FileStream(binDirectory + "ErrorLog.bin", System.IO.FileMode.Append);
					System.IO.BinaryWriter binaryWriter = new System.IO.BinaryWriter(fileStream);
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
						// The stream may be null if the constructor threw; the empty catch absorbs
						// that.
						fileStream.Close();
					}
					catch (Exception)
					{
					}
					System.Threading.Thread.Sleep(timeBetweenSaveLoad);
				}
				shoIteration++;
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
		/// Performs an operation on the cursor.
		/// </summary>
		public void ProcessStart()
		{
			Cursor = Cursors.WaitCursor;
		}
		/// <summary>
		/// Performs an operation on the cursor.
		/// </summary>
		public void ProcessStop()
		{
			Cursor = Cursors.Default;
		}
		/// <summary>
		/// Beräknar om priset mot moms, nettobeloppet, prisinklmoms, sammanställer en avrundning.
		/// </summary>
		/// <param name="currency">
		/// Beräknar mot valuta avkortning.
		/// </param>
		private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
		{
			bool booTrue = true;
			string strTest = "";
			string strDouble = System.Convert.ToString(1.2);
			if (strDouble.Contains(",") == booTrue)
			{
				strTest = ",";
			}
			if (strDouble.Contains(".") == booTrue)
			{
				strTest = ".";
			}
			double dblReturn, dblPriceInclCalc;
			dblVat = Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", strTest).Replace(".", strTest));
			dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", strTest).Replace(".", strTest));
			dblPriceInclCalc = Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), booTrue, false).Replace(",", strTest).Replace(".", strTest));//Det vill vara true för hur det ska räknas
			// The rounding value is the rounded price including VAT minus the rounded VAT and the
			// rounded net price. Example: 125.00 - 25.00 - 99.99 = 0.01.
			dblReturn = (dblPriceInclCalc - dblVat) - dblPriceExcl;
			if (dblReturn > 0)
			{
				// Moves the result a little away from zero, so a later rounding does not fall to
				// the wrong side because of floating-point error.
				dblReturn = dblReturn + 0.00001;
			}
			else if (dblReturn < 0)
			{
				dblReturn = dblReturn - 0.00001;
			}
			return dblReturn;
		}
		private bool CheckValidInternetCharacters(string @string, bool email)
		{
			bool booValid = true;
			byte shoTemp;
			byte[] bytCharacters = System.Text.Encoding.ASCII.GetBytes(@string);
			for (int intTemp = 0; intTemp < bytCharacters.Length; intTemp++)
			{
				shoTemp = bytCharacters[intTemp];
				// Code 46 is '.', which is always allowed. Characters outside ASCII are encoded as
				// '?' by Encoding.ASCII and checked as that.
				if (shoTemp != 46)
				{
					// Returns false for the first character not in the allowed set. '@' (64) is
					// allowed only when email is true.
					if ((shoTemp <= 64 || shoTemp >= 91) && (shoTemp <= 96 || shoTemp >= 123) && (shoTemp <= 47 || shoTemp >= 58) && shoTemp != 33 && !(shoTemp > 34 && shoTemp < 40) && shoTemp != 42 && shoTemp != 43 && shoTemp != 45 && shoTemp != 47 && shoTemp != 61 && shoTemp != 63 && (shoTemp != 64 || email != booValid) && (shoTemp <= 93 || shoTemp >= 97) && (shoTemp <= 122 || shoTemp >= 127) && shoTemp != 140 && shoTemp != 142 && shoTemp != 156 && shoTemp != 158 && shoTemp != 159 && shoTemp < 192)
					{
						return false;
					}
				}
			}
			return booValid;
		}
		private bool CheckValidInternetCharacters(string @string)
		{
			return CheckValidInternetCharacters(@string, true);
		}
		/// <summary>
		/// Sätter ökningssteget för numeric up down efter dess aktuella värde.
		/// </summary>
		private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
		{
			int intFive = 20;
			int intOne = 1;
			int intTen = 200;
			int intThen = 10;
			int intHundred = 2000;
			int intHundreds = 100;
			int intHundredThousends = 20000;
			int intTousend = 1000;
			int intMillionth = 200000;
			int intTenThousends = 10000;
			// The step grows with the value: under 20 it is 1, under 200 it is 10, under 2000 it
			// is 100, under 20000 it is 1000, and under 200000 it is 10000. From 200000 up the
			// increment is left unchanged.
			if (numericUpDown.Value < intFive)
			{
				numericUpDown.Increment = intOne;
				return;
			}
			else if (numericUpDown.Value < intTen)
			{
				numericUpDown.Increment = intThen;
				return;
			}
			else if (numericUpDown.Value < intHundred)
			{
				numericUpDown.Increment = intHundreds;
				return;
			}
			else if (numericUpDown.Value < intHundredThousends)
			{
				numericUpDown.Increment = intTousend;
				return;
			}
			else if (numericUpDown.Value < intMillionth)
			{
				numericUpDown.Increment = intTenThousends;
				return;
			}
		}
		private void ValidateLabelChange(Label label)
		{
			label.ForeColor = colorChangedText;
		}
		private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
		{
			dateTimePicker.CalendarTitleForeColor = colorChangedText;
			dateTimePicker.CalendarForeColor = colorChangedText;
		}
		private string RemoveInitialZeros(string @string)
		{
			@string = @string.Trim();
			int intTemp, intLength = @string.Length;
			// Leading zeros are removed one at a time, so "000" becomes "" rather than "0".
			for (intTemp = 0; intTemp < intLength; intTemp++)
			{
				if (@string.Length > 0 && @string.Substring(0, 1) == "0")
				{
					@string = @string.Substring(1, @string.Length - 1);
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
