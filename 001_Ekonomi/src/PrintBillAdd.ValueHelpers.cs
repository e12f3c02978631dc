/*
 * Helper methods for the PrintBillAdd form that keep a window on screen, sanitize typed text into
 * integer or decimal strings, compute modulo-11 check digits and VAT, discount and agreement
 * prices rounded to cents, grow arrays, read OS and IP details, and append entries to an error
 * log. They read form fields that are not declared here: selectedLanguage picks message text,
 * autoScaleRatioX/Y drive minimum-size growth, colorChangedText marks edited controls, and
 * binDirectory, maxSaveAttempts and timeBetweenSaveLoad control log writing. Most short overloads
 * only forward to the fullest overload with default arguments. Unparsable input usually yields "",
 * "0" or false rather than an exception.
 */
using System;
using System.Windows.Forms;
using System.Web;
using System.Net;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Drawing;
using System.Data;
using System.Data.Odbc;
using System.Security.Cryptography;
using BarcodeLib;
using System.Management;
using System.Windows.Forms.VisualStyles;
using System.Threading;


namespace Ekonomi
{
	public partial class PrintBillAdd : Form
	{

		// Kolla om formen är innanför skärmen och se så att den inte är större än skärmupplösningen
		void CheckFormValues( Form form, double ratioX, double ratioY )
		{
			int i, formHeight, s, formWidth, t;

			// Width is the sum of the working-area widths of all screens, while height comes only
			// from the primary screen's working area.
			int screenWidth = 0;
			int screenHeight = 700; // Det är viktigt att default är tillräckligt minimerad i höjd så att inte verktygsfältet i slutet syns
			foreach( Screen screen in Screen.AllScreens )
			{
				if( screen.Primary == true )
				{
					screenHeight = screen.WorkingArea.Height;
				}
				screenWidth = screen.WorkingArea.Width + screenWidth;
			}

			// The form counts as off the desktop when its top-left corner lies within 3 pixels of,
			// or past, the right or bottom limit. Answering No returns at once and skips every
			// later step, including the size and minimum-size adjustments.
			if( screenWidth < form.Location.X + 3 || screenHeight < form.Location.Y + 3 )
			{
				string resetFormPosition;
				if( selectedLanguage == "en" ) resetFormPosition = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
				else if( selectedLanguage == "no" ) resetFormPosition = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
				else if( selectedLanguage == "de" ) resetFormPosition = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
				else if( selectedLanguage == "fi" ) resetFormPosition = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
				else resetFormPosition = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";

				if( MessageBox.Show( this, resetFormPosition, GetMessageTitle( resetFormPosition ), MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == System.Windows.Forms.DialogResult.No )
				{
					return;
				}
				form.Location = new Point( 3, 3 );
			}
			// Moves the form left until its right edge fits, but never nearer than 3 pixels to the
			// left edge; a form wider than the whole area lands at X=3 and is shrunk further down.
			if( form.Width + form.Location.X > screenWidth )
			{
				s = screenWidth - form.Width;
				if( s < 3 )
				{
					s = 3;
				}
				form.Location = new Point( s, form.Location.Y );
			}
			if( form.Height + form.Location.Y > screenHeight )
			{
				i = screenHeight - form.Height;
				if( i < 3 )
				{
					i = 3;
				}
				form.Location = new Point( form.Location.X, i );
			}
			// A position left of or above the virtual screen's origin is pulled back to 3 pixels
			// from that side.
			if( form.Location.X < SystemInformation.VirtualScreen.Left )
			{
				form.Location = new Point( 3, form.Location.Y );
			}
			if( form.Location.Y < SystemInformation.VirtualScreen.Top )
			{
				form.Location = new Point( form.Location.X, 3 );
			}
			// Shrinks to 6 pixels less than the available size (3 pixels on each side) but never
			// below MinimumSize, so a large MinimumSize can still leave the form bigger than the
			// screen.
			if( form.Width > screenWidth )
			{
				t = screenWidth - 6;
				if( t < form.MinimumSize.Width )
				{
					t = form.MinimumSize.Width;
				}
				form.Size = new Size( t, form.Height );
			}
			if( form.Height > screenHeight )
			{
				formHeight = screenHeight - 6;
				if( formHeight < form.MinimumSize.Height )
				{
					formHeight = form.MinimumSize.Height;
				}
				form.Size = new Size( form.Width, formHeight );
			}

			// MinimumSize is grown only when a field ratio exceeds 1; forms whose minimum equals
			// their maximum in both directions are fixed-size and left alone.
			if( autoScaleRatioX > 1 || autoScaleRatioY > 1 )
			{
				if( form.MinimumSize.Width == form.MaximumSize.Width && form.MinimumSize.Height == form.MaximumSize.Height )
				{
					return;
				}
				// Only part of the scaling reaches the minimum size: with autoScaleRatioX 1.4 and
				// ratioX 0.25, increaseX is 0.4 × 0.25 + 1 = 1.1, so a minimum width of 400
				// becomes 440. Both factors are applied, so a ratio below 1 in one direction gives
				// a factor below 1 there.
				double increaseX = ( autoScaleRatioX - 1 ) * ratioX + 1;
				double increaseY = ( autoScaleRatioY - 1 ) * ratioY + 1;
				t = form.MinimumSize.Width;
				s = form.MinimumSize.Height;
				if( form.MinimumSize.Width != form.MaximumSize.Width )
				{
					t = Convert.ToInt32( Convert.ToDouble( form.MinimumSize.Width ) * increaseX );
					// A MaximumSize dimension of 0 means no limit in WinForms, so the cap applies
					// only when it is positive.
					if( t > form.MaximumSize.Width && form.MaximumSize.Width > 0 )
					{
						t = form.MaximumSize.Width;
					}
				}

				if( form.MinimumSize.Height != form.MaximumSize.Height )
				{
					s = Convert.ToInt32( Convert.ToDouble( form.MinimumSize.Height ) * increaseY );
					if( s > form.MaximumSize.Height && form.MaximumSize.Height > 0 )
					{
						s = form.MaximumSize.Height;
					}
				}
				// Raising MinimumSize above the current size makes WinForms enlarge the form to
				// match.
				form.MinimumSize = new Size( t, s );
			}
		}

		// Kolla om formen är innanför skärmen och se så att den inte är större än skärmupplösningen
		void CheckFormValues( Form form )
		{
			// Default weights pass a quarter of the horizontal scale ratio and half of the
			// vertical one into the minimum size.
			CheckFormValues( form, 0.25, 0.5 );
		}


		// Räknar fram kontrollsiffra med modulo 11 med vikt (X för den som är över)
		string GetMod11( string number, string multipliers, string charX )
		{
			// Both inputs pass through OnlyKeepNumbersInString first; if nothing remains of the
			// number the check digit is "".
			multipliers = OnlyKeepNumbersInString( multipliers );
			number = OnlyKeepNumbersInString( number );

			if( string.IsNullOrEmpty( number ) )
			{
				return "";
			}

			int[] digit;
			double checkDecimal;
			int checkTotal;
			if( multipliers.Length > 0 )
			{
				// Doubles the weight string until it is at least as long as
				// the number, so Substring(i, 1) finds a weight for every digit position.
				for( int i = 0; multipliers.Length < number.Length; i++ )
				{
					multipliers = multipliers + multipliers;
				}
			}
			digit = new int[number.Length];
			for( int i = 0; i < digit.Length; i++ )
			{
				digit[i] = 0;
			}
			// digit holds the number reversed, so digit[0] is the rightmost digit and the first
			// weight character is applied to it.
			for( short i = 0; i < number.Length; i++ )
			{
				digit[i] = Convert.ToInt32( number.Substring( number.Length - i - 1, 1 ) );
			}
			// Without explicit weights, the weights cycle 2, 3, … 7 and back to 2, starting from
			// the rightmost digit. For "123": 3×2 + 2×3 + 1×4 = 16.
			short j = 2;
			checkTotal = 0;
			if( multipliers == "" )
			{
				for( short i = 0; i < digit.Length; i++ )
				{
					checkTotal = digit[i] * j + checkTotal;
					j = (short)( j + 1 );
					if( j > 7 )
					{
						j = 2;
					}
				}
			}
			else
			{
				for( short i = 0; i < digit.Length; i++ )
				{
					checkTotal = Convert.ToInt32( multipliers.Substring( i, 1 ) ) * digit[i] + checkTotal;
				}
			}
			// The remainder is taken as a fraction: 16/11 = 1.4545, minus the integer quotient 1
			// leaves 0.4545. A fraction within 0.001 of zero means the sum divides by 11, and the
			// check digit is "0".
			checkDecimal = Convert.ToDouble( checkTotal ) / 11;
			checkDecimal = checkDecimal - Convert.ToDouble( checkTotal / 11 );
			if( checkDecimal < 0.001 && checkDecimal > -0.001 )
			{
				return "0";
			}
			// 11 − 0.4545 × 11 = 6, which is 11 minus the remainder 5; Convert.ToInt16 rounds away
			// floating-point error. A value of 10 is replaced by charX, and 11 cannot occur
			// because a zero remainder returned earlier.
			checkDecimal = 11 - checkDecimal * 11;
			if( Convert.ToInt16( checkDecimal ) == 10 )
			{
				return charX;
			}
			return Convert.ToInt16( checkDecimal ).ToString();
		}


		// Räknar fram kontrollsiffra med modulo 11 med vikt (X för den som är över)
		string GetMod11( string number, string multipliers )
		{
			return GetMod11( number, multipliers, "X" );
		}

		// Räknar fram kontrollsiffra med modulo 11 med vikt (X för den som är över)
		string GetMod11( string number )
		{
			// An empty weight string selects the cycling 2–7 weights.
			return GetMod11( number, "", "X" );
		}

		// Hämtar heltal från sträng
		string GetIntFromString( string @string, bool allowNegative )
		{
			// A max of 0 together with a min of 0 turns clamping off, so the result is only the
			// filtered characters and can be "".
			return GetIntFromString( @string, allowNegative, 0L );
		}

		// Hämtar heltal från sträng
		string GetIntFromString( string @string )
		{
			return GetIntFromString( @string, false, 0L );
		}

		// Hämtar heltal från sträng
		string GetIntFromString( string @string, bool allowNegative, long max, long min )
		{
			string acceptedChar, returnString;
			bool numberLess;
			// A leading minus is kept when allowNegative is set or the lower bound is negative.
			if( min < 0 || allowNegative )
			{
				numberLess = true;
			}
			else
			{
				numberLess = false;
			}
			@string = @string.Trim();
			returnString = "";
			for( short i = 0; i < @string.Length; i++ )
			{
				acceptedChar = @string.Substring( i, 1 );
				// Digits are kept anywhere and a minus only as the very first character after
				// trimming; everything else, separators included, is dropped, so "1 234,5" yields
				// "12345".
				if( acceptedChar == "0" || acceptedChar == "1" || acceptedChar == "2" || acceptedChar == "3" || acceptedChar == "4" || acceptedChar == "5" || acceptedChar == "6" || acceptedChar == "7" || acceptedChar == "8" || acceptedChar == "9" || ( acceptedChar == "-" && numberLess == true && i == 0 ) )
				{
					returnString = returnString + acceptedChar;
				}
			}
			// With bounds given, the text is parsed and clamped to [min, max]; unparsable text
			// such as "" or a lone "-" counts as 0 first. Example: "-123" with max 100 and
			// negatives allowed gives min −100, so the result is "-100".
			if( max > 0 || min < 0 )
			{
				long numberString = 0;
				try {
					numberString = Convert.ToInt64( returnString );
				} catch(Exception e_) { }
				if( numberString > max ) numberString = max;
				else if( numberString < min ) numberString = min;
				returnString = numberString.ToString();
			}
			return returnString;
		}

		// Hämtar heltal från sträng
		string GetIntFromString( string @string, bool allowNegative, long max )
		{
			if( allowNegative == true )
			{
				// With negatives allowed the range is symmetric, from −max to max; max 0 therefore
				// still means no clamping.
				return GetIntFromString( @string, true, max, -max );
			}
			else
			{
				return GetIntFromString( @string, allowNegative, max, 0 );
			}
		}


		// Hämtar decimaltal från sträng
		string GetDoubleFromString( string @string, bool allowNegative )
		{
			return GetDoubleFromString( @string, allowNegative, 0 );
		}

		// Hämtar decimaltal från sträng
		string GetDoubleFromString( string @string )
		{
			return GetDoubleFromString( @string, false );
		}

		// Hämtar decimaltal från sträng
		string GetDoubleFromString( string @string, bool allowNegative, double max )
		{
			// Keeps digits, a minus only at position 0, and only the first comma or period; later
			// separators are dropped, so "1.234,5" becomes "1.2345".
			@string = @string.Trim();
			string acceptedChar, returnString = "";
			double numberString;
			string decimalString;
			bool decimalPlaceholder = false;
			for( short i = 0; i < @string.Length; i++ )
			{
				acceptedChar = @string.Substring( i, 1 );
				if( acceptedChar == "0" || acceptedChar == "1" || acceptedChar == "2" || acceptedChar == "3" || acceptedChar == "4" || acceptedChar == "5" || acceptedChar == "6" || acceptedChar == "7" || acceptedChar == "8" || acceptedChar == "9" )
				{
					returnString = returnString + acceptedChar;
				}
				else if( ( acceptedChar == "-" && allowNegative == true && i == 0 ) )
				{
					returnString = returnString + acceptedChar;
				}
				else if( ( acceptedChar == "," || acceptedChar == "." ) && decimalPlaceholder == false )
				{
					returnString = returnString + acceptedChar;
					decimalPlaceholder = true;
				}
			}
			// With max 0 the filtered text is returned unparsed and still carries whichever
			// separator the input used.
			if( max != 0 )
			{
				decimalString = ( 12.34 ).ToString();
				if( decimalString.Contains( "," ) == true )
				{
					returnString = returnString.Replace( ".", "," );
				}
				else if( decimalString.Contains( "." ) == true )
				{
					returnString = returnString.Replace( ",", "." );
				}
				numberString = 0;
				try {
					numberString = Convert.ToDouble( returnString );
				} catch(Exception e_) { }
				// The value is clamped to max above and to −max or 0 below, then formatted again
				// with the current culture.
				if( numberString > max ) numberString = max;
				if( allowNegative == true )
				{
					if( numberString < -max ) numberString = -max;
				}
				else if( allowNegative == false && numberString < 0 )
				{
					numberString = 0;
				}
				returnString = numberString.ToString();
			}
			return returnString;
		}


		// Kollar om strängen innehåller ett godkänt heltal
		bool CheckIntString( string @string )
		{
			short count;
			// Strings under 12 characters must parse as a long greater than zero, so "0", "-5" and
			// non-numeric text give false.
			if( @string.Length < 12 )
			{
				try {
					if( Convert.ToInt64( @string ) > 0 ) return true;
					else return false;
				} catch( Exception e_ ) {
					return false;
				}
			}
			// Longer strings are checked in 10-character chunks, and the appended zeros let the
			// last chunk always be cut. For 25 characters, count is 3 and the chunks cover
			// positions 0–29, the last five of them padding.
			count = (short)( @string.Length / 10 + 1 );
			string stringPart;
			@string = @string + "000000000000000000000";
			for( short i = 0; i < count; i++ )
			{
				stringPart = @string.Substring( i * 10, 10 );
				try {
					Convert.ToInt64( stringPart );
				} catch( Exception e_ ) {
					return false;
				}
			}
			return true;
		}

		// Ta bort valda
		void RemoveSelectedItems( ListView listView )
		{
			int i = listView.Items.Count - 1;
			int selectedIndex = listView.Items.Count - 1;
			// Walking from the end keeps the indices of items not yet visited valid while items
			// are removed.
			for( i = listView.Items.Count - 1; i > -1; i-- )
			{
				if( listView.Items[ i ].Selected == true )
				{
					// After the loop, selectedIndex is the lowest removed index, or the last index
					// if nothing was selected.
					if( i >= selectedIndex )
					{
						selectedIndex = selectedIndex;
					}
					else
					{
						selectedIndex = i;
					}
					listView.Items.RemoveAt( i );
				}
			}
			// The item now standing at the first removed position is selected, or the last item if
			// that position is past the end. Five items with 1 and 3 selected leave three items,
			// and the new index 1 (formerly 2) is selected.
			if( listView.Items.Count >= 1 )
			{
				if( listView.Items.Count - 1 < selectedIndex )
				{
					listView.Items[ listView.Items.Count - 1 ].Selected = true;
				}
				else
				{
					listView.Items[ selectedIndex ].Selected = true;
				}
				listView.Select();
			}
		}

		// Skapa information om windowsversion
		string GetInformationOsVersion()
		{
			// Four platform values are matched; any other PlatformID, such as Unix or MacOSX, is
			// reported as "WinCE".
			string osInformation = "";
			PlatformID id = System.Environment.OSVersion.Platform;
			if( id == PlatformID.Win32NT )
			{
				osInformation = "Win32NT";
			}
			else if( id == PlatformID.Win32S )
			{
				osInformation = "Win32S";
			}
			else if( id == PlatformID.Win32Windows )
			{
				osInformation = "Win32Windows";
			}
			else
			{
				osInformation = "WinCE";
			}

			Version osVersion = System.Environment.OSVersion.Version;
			if( osVersion != null )
			{
				// The parts are cast to short and joined as major.minor.revision.build, with
				// revision before build. For example, major 6, minor 1 and build 7600 end in
				// "6.1.<revision>.7600 (Windows 7 / Win2008Server R2)".
				short build = (short)osVersion.Build;
				short major = (short)osVersion.Major;
				short minor = (short)osVersion.Minor;
				// revision is read from the OS version and is kept as int.
				int revision = osVersion.Revision;
				string[] sa = new string[ 9 ];
				sa[ 0 ] = osInformation;
				sa[ 1 ] = " ";
				sa[ 2 ] = major.ToString();
				sa[ 3 ] = ".";
				sa[ 4 ] = minor.ToString();
				sa[ 5 ] = ".";
				sa[ 6 ] = revision.ToString();
				sa[ 7 ] = ".";
				sa[ 8 ] = build.ToString();
				osInformation = string.Concat( sa );

				// A label is appended only for the listed major/minor combinations, some of which
				// also require a specific build; other versions get none.
				if( major == 4 )
				{
					if( minor == 1 )
					{
						osInformation = osInformation + " (WinNT)";
					}
					else if( minor == 10 )
					{
						osInformation = osInformation + " (Windows 98)";
					}
					else if( minor == 90 )
					{
						osInformation = osInformation + " (Windows Me)";
					}
				}
				else if( major == 5 )
				{
					if( minor == 0 )
					{
						osInformation = osInformation + " (Windows 2000)";
					}
					else if( minor == 1 )
					{
						if( build == 2600 )
						{
							osInformation = osInformation + " (Windows XP)";
						}
					}
					else if( minor == 2 )
					{
						if( build == 3790 )
						{
							osInformation = osInformation + " (Windows XP 64-bit)";
						}
					}
				}
				else if( major == 6 )
				{
					if( minor == 0 )
					{
						if( build == 6000 )
						{
							osInformation = osInformation + " (Vista / Win2008Server)";
						}
					}
					else if( minor == 1 )
					{
						if( build >= 7600 )
						{
							osInformation = osInformation + " (Windows 7 / Win2008Server R2)";
						}
					}
					else if( minor == 2 )
					{
						osInformation = osInformation + " (Windows 8 / Win2012Server)";
					}
					else if( minor == 3 )
					{
						osInformation = osInformation + " (Windows 8.1 / Win2012Server R2)";
					}
				}
				else if( major == 10 )
				{
					osInformation = osInformation + " (Windows 10)";
				}
			}
			return osInformation;
		}


		// Hämta ip address för datorn
		string GetInformationIpAddress()
		{
			string[] split;
			short i;
			string ipNameString, ipNameSplit;
			IPHostEntry ipEntry;
			string hostName = "";
			// A failing host-name lookup is written to the error log, and the method returns "".
			try {
				hostName = Dns.GetHostName();
			} catch( Exception e_ ) {
				DateTime dateTime = System.DateTime.Now;
				SaveErrorLogEntry( dateTime, "Exception on System::Net::Dns::GetHostName()", e_.Message );
				return "";
			}
			ipEntry = Dns.GetHostEntry( hostName );
			for( i = 0; i < ipEntry.AddressList.Length; i++ )
			{
				ipNameString = ipEntry.AddressList[ i ].ToString();
				if( ipNameString == "127.0.0.1" )
				{
					return "";
				}
				// Dots become spaces so that CountWords and GetWords treat the numbers as separate
				// words.
				ipNameSplit = ipNameString.Replace( ".", " " );
				if( CountWords( ipNameSplit ) == 4 )
				{
					split = new string[ 4 ];
					split = GetWords( ipNameSplit );
					if( split[ 0 ].Length < 4 && split[ 1 ].Length < 4 && split[ 2 ].Length < 4 && split[ 3 ].Length < 4 )
					{
						try {
							if( Convert.ToInt16( split[ 0 ] ) < 1000 && Convert.ToInt16( split[ 1 ] ) < 1000 && Convert.ToInt16( split[ 2 ] ) < 1000 && Convert.ToInt16( split[ 3 ] ) < 1000 )
							{
								return ipNameString;
							}
						} catch( Exception e_ ) { }
					}
				}
			}
			return "";
		}

		// Gör så att text sparas korrekt i databasen
		string ProperSqlString( string text, int maxLength )
		{
			// Null becomes ""; otherwise each replacement swaps one character for one, so the
			// length stays the same until the cut to maxLength.
			if( text == null )
			{
				return "";
			}
			// Byt ut apostrofer för kunna spara i databasen
			text = text.Replace( "'", "´" );

			// Byt ut apostrofer för kunna spara i databasen
			text = text.Replace( "'", "´" );
			text = text.Replace( "{", "(" );
			text = text.Replace( "}", ")" );
			// Truncation runs after the replacements and keeps the first maxLength characters.
			if( text.Length > maxLength )
			{
				text = text.Substring( 0, maxLength );
			}
			return text;
		}

		// Gör så att text sparas korrekt i databasen
		string ProperSqlString( string text )
		{
			// A limit this large means no truncation in practice.
			return ProperSqlString( text, 999999999 );
		}
		double CalculateAgreementPrice( double price, double amount, double discount, double billIntervall, double billIntervallDays )
		{
			// discount is a percentage turned into a multiplier, so 10 becomes 0.9.
			discount = ( 100 - discount ) / 100;
			double tempPrice;
			// A billIntervallDays value below 1 means the interval is counted in months over a
			// 12-month year; otherwise it is days over 366. Price 1200, amount 2, discount 10 and
			// 3 months give 2×3×1200×0.9/12 = 540; 30 days instead gives 64800/366 ≈ 177.049.
			if( billIntervallDays < 1 )
			{
				tempPrice = amount * billIntervall * price * discount / 12;
			}
			else
			{
				tempPrice = amount * billIntervallDays * price * discount / 366;
			}
			// Rounds to cents through Convert.ToInt64, which rounds halves to the even integer:
			// 17704.918 becomes 17705, giving 177.05.
			return Convert.ToDouble( Convert.ToInt64( tempPrice * 100 ) ) / 100;
		}

		// Räkna ut pris med moms
		double CalculatePriceInclVat( double price, double vat )
		{
			// vat is a percentage, so price 100 with vat 25 gives 125; no rounding is done.
			return ( vat + 100 ) * price / 100;
		}

		// Räkna ut pris utan moms
		double CalculatePriceExclVat( double priceIncl, double vat )
		{
			// Reverses the inclusion: 125 with vat 25 gives 100/125 × 125 = 100, also unrounded.
			return 100 / ( vat + 100 ) * priceIncl;
		}

		// Räknar ut moms
		double CalculateVat( double price, double vat )
		{
			// Rounded to cents: 80 at 25 gives 20.00, and 33.33 at 12 gives 3.9996, which becomes
			// 4.00.
			return Convert.ToDouble( Convert.ToInt64( price * vat / 100 * 100 ) ) / 100;
		}

		// Räknar ut tjänstepriskostnad
		double CalculateServicePrice( double price, double amount, double discount )
		{
			// Rounded to cents after the discount: 99.5 × 3 with a 20 discount is 298.5 × 0.8 =
			// 238.8.
			return Convert.ToDouble( Convert.ToInt64( price * amount * ( ( 100 - discount ) / 100 ) * 100 ) ) / 100;
		}

		// Öka array med strängar
		string[] IncreaseStringArray( string[] oldArray, int increase )
		{
			int i;
			// Returns a new array that is increase slots longer, with the old elements copied and
			// the new slots set to "" instead of null; the caller must use the returned array.
			int size = oldArray.Length;
			string[] newArray = new string[ size + increase ];
			for( i = 0; i < oldArray.Length; i++ )
			{
				newArray[ i ] = oldArray[ i ];
			}
			for( i = oldArray.Length; i < newArray.Length; i++ )
			{
				newArray[ i ] = "";
			}
			return newArray;
		}

		// Öka array med int32
		int[] IncreaseInt32Array( int[] oldArray, int increase )
		{
			int i;
			int size = oldArray.Length;
			int[] newArray = new int[ size + increase ];
			for( i = 0; i < oldArray.Length; i++ )
			{
				newArray[ i ] = oldArray[ i ];
			}
			for( i = oldArray.Length; i < newArray.Length; i++ )
			{
				newArray[ i ] = 0;
			}
			return newArray;
		}

		// Öka array med int16
		short[] IncreaseInt16Array( short[] oldArray, int increase )
		{
			int i;
			int size = oldArray.Length;
			short[] newArray = new short[ size + increase ];
			for( i = 0; i < oldArray.Length; i++ )
			{
				newArray[ i ] = oldArray[ i ];
			}
			for( i = oldArray.Length; i < newArray.Length; i++ )
			{
				newArray[ i ] = 0;
			}
			return newArray;
		}

		// Öka array med int64
		long[] IncreaseInt64Array( long[] oldArray, int increase )
		{
			int i;
			int size = oldArray.Length;
			long[] newArray = new long[ size + increase ];
			for( i = 0; i < oldArray.Length; i++ )
			{
				newArray[ i ] = oldArray[ i ];
			}
			for( i = oldArray.Length; i < newArray.Length; i++ )
			{
				newArray[ i ] = 0;
			}
			return newArray;
		}

		// Öka array med bool
		bool[] IncreaseBooleanArray( bool[] oldArray, int increase )
		{
			int i;
			int size = oldArray.Length;
			bool[] newArray = new bool[ size + increase ];
			for( i = 0; i < oldArray.Length; i++ )
			{
				newArray[ i ] = oldArray[ i ];
			}
			for( i = oldArray.Length; i < newArray.Length; i++ )
			{
				newArray[ i ] = false;
			}
			return newArray;
		}

		// Öka array med datum
		DateTime[] IncreaseDateArray( DateTime[] oldArray, int increase )
		{
			int i;
			int size = oldArray.Length;
			DateTime[] newArray = new DateTime[ size + increase ];
			for( i = 0; i < oldArray.Length; i++ )
			{
				newArray[ i ] = oldArray[ i ];
			}
			for( i = oldArray.Length; i < newArray.Length; i++ )
			{
				// Each new slot reads the clock separately, so padded dates can differ slightly.
				DateTime dateTimeValue = DateTime.Now;
				newArray[ i ] = dateTimeValue;
			}
			return newArray;
		}

		// Öka array med double
		double[] IncreaseDoubleArray( double[] oldArray, int increase )
		{
			int i;
			int size = oldArray.Length;
			double[] newArray = new double[ size + increase ];
			for( i = 0; i < oldArray.Length; i++ )
			{
				newArray[ i ] = oldArray[ i ];
			}
			for( i = oldArray.Length; i < newArray.Length; i++ )
			{
				newArray[ i ] = 0;
			}
			return newArray;
		}

		// Hämta avtalets eventuella slutdatum
		DateTime GetLastOrderAgreementEndDate( DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime )
		{
			if( canceled == false )
			{
				// An agreement that is not canceled gets an end date 100 agreement periods after
				// the start.
				return agreementStart.AddMonths( length * 100 );
			}
			else
			{
				short i;
				// A canceled agreement ends at the first whole multiple of length months after the
				// start that is not earlier than cancelDate plus cancelTime months, searching at
				// most 1000 periods. With length 12 and a cancel date 9 months 14 days after the
				// start with 3 months notice, notice ends at 12 months 14 days, so the end moves
				// to 24 months.
				DateTime agreementEndDate = agreementStart.AddMonths( length );
				DateTime cancelTimeDate = cancelDate.AddMonths( cancelTime );
				for( i = 0; i < 999; i++ )
				{
					// Once agreementEndDate reaches the notice date this condition stays false,
					// and the remaining iterations change nothing.
					if( cancelTimeDate > agreementEndDate )
					{
						agreementEndDate = agreementStart.AddMonths( length * (i + 2) );
					}
				}
				return agreementEndDate;
			}
		}

		// Användaren har inte tillträde till denna funktion
		void NoUserAccessMessage()
		{
			string noUserAccess;
			// Any language code other than the four listed falls back to the Swedish text.
			if( selectedLanguage == "en" ) noUserAccess = "The user has no permission.";
			else if( selectedLanguage == "no" ) noUserAccess = "Brukeren mangler tillatelse.";
			else if( selectedLanguage == "de" ) noUserAccess = "Brugeren mangler tilladelse.";
			else if( selectedLanguage == "fi" ) noUserAccess = "Käyttäjälle puuttuu lupa.";
			else noUserAccess = "Användaren saknar behörighet.";
			MessageBox.Show( noUserAccess, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Information );
		}

		// Bearbetar en webbadress till uppdelad text
		string GetStringFromInternetAddress( string address )
		{
			short i;
			string partAddress;
			string[] stringWord;

			string originalString = address;
			// Text without a dot is returned as given.
			if( address.Contains( "." ) == false )
			{
				return address;
			}
			// Dots become spaces, and everything from the first @ onward is cut, so only the local
			// part of an e-mail address remains.
			address = address.Replace( ".", " " );
			for( i = 0; i < address.Length; i++ )
			{
				if( address.Substring( i, 1 ) == "@" )
				{
					address = address.Substring( 0, i );
					break;
				}
			}
			if( string.IsNullOrEmpty( address.Trim() ) )
			{
				return originalString;
			}

			stringWord = GetWords( address, " " );
			partAddress = "";
			for( i = 0; i < stringWord.Length; i++ )
			{
				if( stringWord[ i ].Length > 4 && stringWord[ i ].Contains( ":" ) == false && stringWord[ i ].Contains( "/" ) == false && stringWord[ i ].Contains( "," ) == false )
				{
					if( partAddress != "" )
					{
						partAddress = partAddress + " ";
					}
					partAddress = partAddress + stringWord[ i ];
				}
			}
			if( partAddress == "" )
			{
				return originalString;
			}
			return partAddress;
		}

		bool SaveErrorLogEntry( DateTime dateTime, string internalError, string exceptionError )
		{
			FileStream fileStream = null;
			BinaryWriter binaryWriter;

			int numberOfAttempts = 0;
			// Tries up to maxSaveAttempts times, pausing for timeBetweenSaveLoad after each
			// failure. It returns true on the first success and false when every attempt fails.
			while( numberOfAttempts < maxSaveAttempts )
			{
				try {
					// The path is binDirectory joined directly to the file name, so binDirectory
					// must end with a separator. Each entry appends three length-prefixed strings:
					// the date in the current culture's format, the internal text and the
					// exception message.
					fileStream = new FileStream( binDirectory + "ErrorLog.bin", FileMode.Append );
					binaryWriter = new BinaryWriter( fileStream );
					binaryWriter.Write( dateTime.ToString() );
					binaryWriter.Write( internalError );
					binaryWriter.Write( exceptionError );
					fileStream.Close();
					return true;
				} catch( Exception e_ ) {
					// Closing here releases a partly opened file before the next attempt; the
					// exception from a null stream is swallowed.
					try { fileStream.Close(); } catch( Exception e__ ) { }
					System.Threading.Thread.Sleep( timeBetweenSaveLoad );
				}
				numberOfAttempts++;
			}
			try { fileStream.Close(); } catch( Exception e_ ) { }
			return false;
		}

		public void ProcessStart()
		{
			// Shows the wait cursor over this form until ProcessStop restores the default.
			Cursor = Cursors.WaitCursor;
		}
		public void ProcessStop()
		{
			Cursor = Cursors.Default;
		}
		double GetRoundOffValue( string currency, double dblPriceIncl, double dblPriceExcl, double dblVat )
		{
			// The current culture's decimal separator is found by formatting 1.2.
			string stringDecimalSeparator = "";
			string decimalString = Convert.ToString( 1.2 );
			if( decimalString.Contains( "," ) == true )
			{
				stringDecimalSeparator = ",";
			}
			if( decimalString.Contains( "." ) == true )
			{
				stringDecimalSeparator = ".";
			}
			// Each value is passed through ConvertToPrice, and both separators are replaced by the
			// culture's separator before parsing; only the price including VAT passes true as the
			// third argument. The round-off is that converted price minus the converted VAT and
			// the converted price excluding VAT.
			dblVat = Convert.ToDouble( ConvertToPrice( currency, dblVat.ToString(), false, false ).Replace( ",", stringDecimalSeparator ).Replace( ".", stringDecimalSeparator ) );
			dblPriceExcl = Convert.ToDouble( ConvertToPrice( currency, dblPriceExcl.ToString(), false, false ).Replace( ",", stringDecimalSeparator ).Replace( ".", stringDecimalSeparator ) );
			double tempRoundOffValue = Convert.ToDouble( ConvertToPrice( currency, dblPriceIncl.ToString(), true, false ).Replace( ",", stringDecimalSeparator ).Replace( ".", stringDecimalSeparator ) ) - dblVat - dblPriceExcl;
			// A nonzero result is moved 0.00001 further from zero, and exactly zero stays zero.
			if( tempRoundOffValue > 0 )
			{
				tempRoundOffValue = tempRoundOffValue + 0.00001;
			}
			else if( tempRoundOffValue < 0 )
			{
				tempRoundOffValue = tempRoundOffValue - 0.00001;
			}
			return tempRoundOffValue;
		}
		bool CheckValidInternetCharacters( string @string, bool email )
		{
			byte proceedByte;
			// The text is converted with Encoding.ASCII, and each byte is tested against nested
			// ranges. A byte passes once it falls into an accepted range or listed code, the first
			// byte reaching a rejecting branch returns false, and an empty string returns true.
			foreach( byte byteInString in Encoding.ASCII.GetBytes( @string ) )
			{
				proceedByte = byteInString;
				if( proceedByte != 46 )
				{
					if( proceedByte <= 64 || proceedByte >= 91 )
					{
						if( proceedByte <= 96 || proceedByte >= 123 )
						{
							if( proceedByte <= 47 || proceedByte >= 58 )
							{
								if( proceedByte != 33 )
								{
									if( proceedByte <= 34 || proceedByte >= 40 )
									{
										switch( proceedByte )
										{
											case 42:
											case 43:
											case 45:
											case 47:
											case 61:
											case 63:
												break;
											default:
												// Byte 64 is accepted only when email is true; the
												// one-argument overload passes true.
												if( proceedByte == 64 )
												{
													if( email == true )
														{
														break;
													}
													else
													{
														return false;
													}
												}
												else if( proceedByte <= 93 || proceedByte >= 97 )
												{
													if( proceedByte <= 122 || proceedByte >= 127 )
													{
														switch( proceedByte )
														{
															case 140:
															case 142:
															case 156:
															case 158:
															case 159:
																break;
															default:
																if( proceedByte < 192 )
																{
																	return false;
																}
																else
																{
																	break;
																}
														}
													}
												}
												break;
										}
									}
								}
							}
						}
					}
				}
			}
			return true;
		}
		bool CheckValidInternetCharacters( string @string )
		{
			return CheckValidInternetCharacters( @string, true );
		}

		/// <summary>
		/// The step grows with magnitude: 150 gives 10 and 1500 gives 100, while values of 200000
		/// or more keep the current increment.
		/// </summary>
		void NumericUpDownSetIncrement( NumericUpDown numericUpDown )
		{
			if( numericUpDown.Value < 20 ) numericUpDown.Increment = 1;
			else if( numericUpDown.Value < 200 ) numericUpDown.Increment = 10;
			else if( numericUpDown.Value < 2000 ) numericUpDown.Increment = 100;
			else if( numericUpDown.Value < 20000 ) numericUpDown.Increment = 1000;
			else if( numericUpDown.Value < 200000 ) numericUpDown.Increment = 10000;
		}

		void ValidateLabelChange( Label label )
		{
			// The colorChangedText field marks a control whose value was edited.
			label.ForeColor = colorChangedText;
		}

		void ValidateDateTimePickerChange( DateTimePicker dateTimePicker )
		{
			// Only the calendar colors of the picker are changed.
			dateTimePicker.CalendarTitleForeColor = colorChangedText;
			dateTimePicker.CalendarForeColor = colorChangedText;
		}

		string RemoveInitialZeros( string @string )
		{
			// Leading zeros are stripped after trimming, so "00120" becomes "120" and an all-zero
			// string such as "000" becomes "". The loop bound is the original length, so it always
			// ends.
			@string = @string.Trim();

			int stringLengthOriginal = @string.Length;
			for( int i = 0; i < stringLengthOriginal; i++ )
			{
				if( @string.Length > 0 && @string.Substring( 0, 1 ) == "0" )
				{
					@string = @string.Substring( 1, @string.Length - 1 );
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
