/*
 * Shared helpers on the ChangeBillDate form. They keep a window inside the desktop work area and
 * clean or clamp numbers typed as text. They compute mod-11 check digits, agreement prices, VAT
 * and rounding differences, grow arrays, and find an agreement's last order date. They also report
 * OS and IP details. Most methods work only on their arguments; a few read form-wide state such as
 * selectedLanguage, autoScaleRatioX/Y, colorChangedText, binDirectory, maxSaveAttempts and
 * timeBetweenSaveLoad. Overloads supply defaults and forward to the fullest version of each
 * method, and IP lookup failures are appended to a binary log through SaveErrorLogEntry.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Data.OleDb;


namespace Ekonomi
{
    public partial class ChangeBillDate : Form
    {

        //>>> Common procedures

        private void CheckFormValues(Form form, double ratioX, double ratioY)
        {

            //This procedure fixes the requested form to fit inside the desktop's workspace.

            int index;

            // Moves and shrinks the given form so it lies inside the desktop, then raises its
            // MinimumSize when the display is auto-scaled; ratioX and ratioY set how much of that
            // scaling reaches the minimum. Position is corrected before size, and a form pulled to
            // X or Y 3 and then cut to the limit minus 6 ends up fitting.
            int totalWidth;
            int workingAreaHeight;

            int reduceInt;

            int widthInt;
            int heightInt;

            int MinimumWidthInt;
            int MinimumHeightInt;


            string messageString;


            //Desktop's total width and height

            totalWidth = 0;
            // 700 stays as the height only when no screen reports itself as primary.
            workingAreaHeight = 700;

            Screen[] screenItem = Screen.AllScreens;
            // The horizontal limit is the sum of every screen's working-area width, while the
            // vertical limit comes from the primary screen alone. Example: screens 1920 and 1280
            // wide give a totalWidth of 3200.
            for (index = 0; index <= screenItem.Length - 1; index++)
            {
                if (screenItem[index].Primary == true)
                {
                    workingAreaHeight = screenItem[index].WorkingArea.Height;
                }

                totalWidth = screenItem[index].WorkingArea.Width + totalWidth;
            }


            //Fix position

            if (totalWidth < form.Location.X + 3 || workingAreaHeight < form.Location.Y + 3)
            {

                // The text is picked by the selectedLanguage code; any code other than en, no, de
                // and fi falls to the last branch.
                if (selectedLanguage == "en")
                {
                    messageString = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
                }
                else if (selectedLanguage == "no")
                {
                    messageString = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
                }
                else if (selectedLanguage == "de")
                {
                    messageString = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
                }
                else if (selectedLanguage == "fi")
                {
                    messageString = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
                }
                else
                {
                    messageString = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
                }

                // Answering No leaves the form where it is and skips every later step, including
                // the size and minimum-size changes.
                if (MessageBox.Show(this, messageString, GetMessageTitle(messageString), MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }

                // After Yes the form sits 3 pixels from the top-left corner, and the checks below
                // still run on that position.
                form.Location = new Point(3, 3);
            }

            // A right edge beyond totalWidth is pulled back so the edge meets it, but X never goes
            // below 3. Example: totalWidth 1920, width 800, X 1500 gives X 1120.
            if (form.Location.X + form.Width > totalWidth)
            {
                widthInt = totalWidth - form.Width;

                if (widthInt < 3)
                {
                    widthInt = 3;
                }

                form.Location = new Point(widthInt, form.Location.Y);
            }
            else if (form.Location.X < SystemInformation.VirtualScreen.Left)
            {
                form.Location = new Point(3, form.Location.Y);
            }

            // The vertical check mirrors the horizontal one against the primary screen's
            // working-area height.
            if (form.Location.Y + form.Height > workingAreaHeight)
            {
                heightInt = workingAreaHeight - form.Height;
                if (heightInt < 3)
                {
                    heightInt = 3;
                }

                form.Location = new Point(form.Location.X, heightInt);
            }
            else if (form.Location.Y < SystemInformation.VirtualScreen.Top)
            {
                form.Location = new Point(form.Location.X, 3);
            }


            //Fix Size

            if (form.Width > totalWidth)
            {
                // A form wider than the desktop is cut to totalWidth minus 6, but not below its
                // MinimumSize width, so a large minimum can still leave it wider than the desktop.
                reduceInt = totalWidth - 6;

                if (reduceInt < form.MinimumSize.Width)
                {
                    reduceInt = form.MinimumSize.Width;
                }

                form.Size = new Size(reduceInt, form.Height);
            }

            if (form.Height > workingAreaHeight)
            {
                // Same rule for height: workingAreaHeight minus 6, held at or above the
                // MinimumSize height.
                reduceInt = workingAreaHeight - 6;

                if (reduceInt < form.MinimumSize.Height)
                {
                    reduceInt = form.MinimumSize.Height;
                }

                form.Size = new Size(form.Width, reduceInt);
            }

            // Minimum sizes are scaled only when auto-scaling enlarges in some direction and the
            // form is resizable in at least one dimension; a form whose minimum equals its maximum
            // keeps both.
            if (autoScaleRatioX > 1 || autoScaleRatioY > 1)
            {
                if (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height)
                {
                    double newRatioX;
                    double newRatioY;

                    // Only part of the extra scale is applied. Example: autoScaleRatioX 1.5 with
                    // ratioX 0.25 gives 1 + 0.5 × 0.25 = 1.125, so a minimum width of 400 becomes
                    // 450.
                    newRatioX = (autoScaleRatioX - 1) * ratioX + 1;
                    newRatioY = (autoScaleRatioY - 1) * ratioY + 1;

                    MinimumWidthInt = form.MinimumSize.Width;
                    MinimumHeightInt = form.MinimumSize.Height;

                    if (form.MinimumSize.Width != form.MaximumSize.Width)
                    {
                        MinimumWidthInt = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * newRatioX);

                        // The scaled minimum is capped at the maximum, except when the maximum is
                        // 0, which in WinForms means no maximum.
                        if (MinimumWidthInt > form.MaximumSize.Width)
                        {
                            if (form.MaximumSize.Width > 0)
                            {
                                MinimumWidthInt = form.MaximumSize.Width;
                            }
                        }
                    }

                    if (form.MinimumSize.Height != form.MaximumSize.Height)
                    {
                        MinimumHeightInt = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * newRatioY);

                        if (MinimumHeightInt > form.MaximumSize.Height)
                        {
                            if (form.MaximumSize.Height > 0)
                            {
                               MinimumHeightInt = form.MaximumSize.Height;
                            }
                        }
                    }

                    // Both dimensions are written back together; a fixed dimension gets its old
                    // minimum again.
                    form.MinimumSize = new Size(MinimumWidthInt, MinimumHeightInt);
                }
            }
        }

        /// <summary>
        /// Default call: a quarter of the horizontal and half of the vertical auto-scale growth is
        /// applied to the minimum size.
        /// </summary>
        private void CheckFormValues(Form form)
        {
            CheckFormValues(form, 0.25, 0.50);
        }

        /// <summary>
        /// Returns a modulus-11 check digit. Each digit, counted from the right, is multiplied by a
        /// weight, and the products are summed; the result is 11 minus the sum's remainder by 11.
        /// Remainder 0 gives "0", and a result of 10 gives charX.
        /// </summary>
        private string GetMod11(string number, string multipliers, string charX)
        {
            //Uses the weights 2 to 7, repeated, if no multipliers have been submitted.
            //Gives *charX* the value X if no value has been submitted.

            int count;
            short numberLength;

            int[] figure;

            short index;
            short multiplier;

            double numberDouble;
            int numberInt;


            // Both inputs pass through OnlyKeepNumbersInString first, so only what it keeps counts
            // as positions or weights.
            multipliers = OnlyKeepNumbersInString(multipliers);
            number = OnlyKeepNumbersInString(number);

            // A number with no digits left yields "" instead of a check digit.
            if (string.IsNullOrEmpty(number))
            {
                return "";
            }

            numberLength = Convert.ToInt16(number.Length);

            if (multipliers.Length > 0)
            {
                // Doubling the weight string until it is at least as long as the number lets each
                // weight be picked by position without wrapping. Example: 6 weights and 10 digits
                // doubles once, to 12 weights.
                for (count = 0; multipliers.Length < number.Length; count++)
                {
                    multipliers = multipliers + multipliers;
                }
            }

            figure = new int[numberLength];

            for (index = Convert.ToInt16(figure.Length - 1); index >= 0; index = Convert.ToInt16(index - 1))
            {
                figure[index] = 0;
            }

            // figure is filled reversed, so figure[0] holds the rightmost digit. Example: "123"
            // gives {3, 2, 1}.
            for (index = Convert.ToInt16(numberLength - 1); index >= 0; index = Convert.ToInt16(index - 1))
            {
                figure[index] = Convert.ToInt32(number.Substring(numberLength - index - 1, 1));
            }

            multiplier = 2;
            numberInt = 0;

            // Example with default weights for "123": 3×2 + 2×3 + 1×4 = 16.
            if (multipliers == "")
            {
                for (index = 0; index <= figure.Length - 1; index = Convert.ToInt16(index + 1))
                {
                    numberInt = figure[index] * multiplier + numberInt;

                    multiplier =Convert.ToInt16(multiplier + 1);

                    if (multiplier > 7)
                    {
                        multiplier = 2;
                    }
                }
            }
            else
            {
                // Custom weights are read from the left of the string and paired with figure from
                // the rightmost digit, so the first weight goes with the last digit.
                for (index = 0; index <= figure.Length - 1; index = Convert.ToInt16(index + 1))
                {
                    numberInt = Convert.ToInt32(multipliers.Substring(index, 1)) * figure[index] + numberInt;
                }
            }


            // numberInt / 11 is integer division, so subtracting it from the double quotient
            // leaves the remainder divided by 11. Example: 16 / 11 = 1.4545, minus 1 leaves
            // 0.4545.
            numberDouble = Convert.ToDouble(numberInt) / 11;

            // A fraction within 0.001 of zero means the sum is a multiple of 11, giving "0".
            if (numberDouble - Convert.ToDouble(numberInt / 11) < 0.001 & numberDouble - Convert.ToDouble(numberInt / 11) > -0.001)
            {
                return "0";
            }

            // Multiplying the fraction by 11 recovers the remainder, and the Convert.ToInt16 calls
            // below round away floating error. Example: 0.4545 × 11 = 5, so 11 − 5 = 6 and "123"
            // gets "6".
            numberDouble = 11 - ((numberDouble - Convert.ToDouble(numberInt / 11)) * 11);

            // Remainder 1 gives 10, which is not one digit, so charX is returned.
            if (Convert.ToInt16(numberDouble) == 10)
            {
                return charX;
            }

            //Return the value
            return (Convert.ToInt16(numberDouble)).ToString();
        }

        private string GetMod11(string number, string multipliers)
        {
            return GetMod11(number, multipliers, "X");
        }

        /// <summary>
        /// Empty multipliers selects the repeating 2–7 weights.
        /// </summary>
        private string GetMod11(string number)
        {
            return GetMod11(number, "", "X");
        }

        /// <summary>
        /// Keeps only digits, plus a leading minus sign when min is below zero or allowNegative is
        /// true. A minus sign counts
        /// only as the very first character after trimming. Clamping is applied only when max &gt;
        /// 0 or min &lt; 0. With both at 0, the bare digit string comes back as-is, and empty input
        /// stays "".
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative, long max, long min)
        {
            bool negativeAllowed;

            short stringInt;
            
            string character;
            string characterTotal;

            long newMax;


            negativeAllowed = false;

            if (min < 0 || allowNegative == true)
            {
                negativeAllowed = true;
            }

            @string = @string.Trim();
            characterTotal = "";

            for (stringInt = 0; stringInt <= @string.Length - 1; stringInt = Convert.ToInt16(stringInt + 1))
            {
                character = @string.Substring(stringInt, 1);

                // Other characters are dropped, not rejected: " 1a2-3 " gives "123", since a minus
                // after the first position is discarded.
                if (character == "0" || character == "1" || character == "2" || character == "3" || character == "4" || character == "5" || character == "6" || character == "7" || character == "8" || character == "9" || (character == "-" && negativeAllowed == true && stringInt == 0))
                {
                    characterTotal = characterTotal + character;
                }
            }


            //Check max & min

            if (max > 0 || min < 0)
            {
                // newMax starts at 0, so text Convert.ToInt64 cannot read (empty, a lone "-", or
                // beyond the Int64 range) is treated as 0 before clamping.
                newMax = 0;

                try
                {
                    newMax = Convert.ToInt64(characterTotal);
                }
                catch (Exception ex)
                {
                }

                // max is tested before min, so with max 0 and a negative min any positive value
                // becomes 0. Example: "-123" with max 100 and min -100 gives "-100".
                if (newMax > max)
                {
                    newMax = max;
                }
                else if (newMax < min)
                {
                    newMax = min;
                }

                // Reformatting the number also drops leading zeros: "007" becomes "7".
                characterTotal = newMax.ToString();
            }


            return characterTotal;
        }

        private string GetIntFromString(string @string, bool allowNegative, long max)
        {
            // allowNegative makes the range -max to max; with max 0 that is 0 to 0 and no clamping
            // happens.
            if(allowNegative == true)
            {
                return GetIntFromString(@string, true, max, -max);
            }
            // min is 0 here, so clamping needs a positive max, and no minus sign is kept because
            // negatives are not allowed.
            return GetIntFromString(@string, allowNegative, max, Convert.ToInt64(0));
        }

        private string GetIntFromString(string @string)
        {
            return GetIntFromString(@string, false, Convert.ToInt64(0));
        }

        private string GetIntFromString(string @string, bool allowNegative)
        {
            return GetIntFromString(@string, allowNegative, Convert.ToInt64(0));
        }

        /// <summary>
        /// Keeps digits, a leading minus when allowNegative is true, and only the first ',' or '.'.
        /// Separator conversion and clamping run only when max is not 0, so with max 0 the filtered
        /// text comes back with whichever separator was typed.
        /// </summary>
        private string GetDoubleFromString(string @string, bool allowNegative, double max)
        {
            short stringInt;

            bool decimalUsed;

            string character;
            string characterTotal;
            string formatCharacter;

            double newMax;


            @string = @string.Trim();

            characterTotal = "";
            decimalUsed = false;

            for (stringInt = 0; stringInt <= @string.Length - 1; stringInt = Convert.ToInt16(stringInt + 1))
            {
                character = @string.Substring(stringInt, 1);

                if (character == "0" || character == "1" || character == "2" || character == "3" || character == "4" || character == "5" || character == "6" || character == "7" || character == "8" || character == "9")
                {
                    characterTotal = characterTotal + character;
                }
                else if ((character == "-" && allowNegative == true && stringInt == 0))
                {
                    characterTotal = characterTotal + character;
                }
                else if ((character == "," || character == ".") && decimalUsed == false)
                {
                    characterTotal = characterTotal + character;
                    decimalUsed = true;
                }
            }

            //Check max
            if (max != 0)
            {
                newMax = 0;

                formatCharacter = Convert.ToString(12.34);

                if (formatCharacter.Contains(","))
                {
                    characterTotal = characterTotal.Replace(".", ",");
                }
                else if (formatCharacter.Contains("."))
                {
                    characterTotal = characterTotal.Replace(",", ".");
                }

                try
                {
                    // Unreadable text, such as "" or a lone "-", leaves newMax at 0.
                    newMax = Convert.ToDouble(characterTotal);
                }
                catch (Exception ex)
                {
                }

                // The upper bound is max; the lower bound is -max with negatives allowed and 0
                // otherwise. Example: "-12,5" with allowNegative true and max 10 gives -10.
                if (newMax > max)
                {
                    newMax = max;
                }

                if (allowNegative == true)
                {
                    if (newMax < -max)
                    {
                        newMax = -max;
                    }
                }
                else if (allowNegative == false)
                {
                    if (newMax < 0)
                    {
                        newMax = 0;
                    }
                }

                // The result uses the current culture's separator, which may differ from the one
                // typed.
                characterTotal = newMax.ToString();
            }

            return characterTotal;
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
        /// Short text (under 12 characters) must parse as an Int64 above 0. Longer text is checked
        /// only in 10-character pieces, each of which must parse, with no sign or size test on the
        /// whole.
        /// </summary>
        private bool CheckIntString(string @string)
        {
            Int16 stringInt;
            Int16 stringTotal;

            string stringValue;


            // Zero, negative values and text Convert.ToInt64 cannot read return false here.
            if (@string.Length < 12)
            { //Max 999.999.999.999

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
				catch (Exception ex)
				{
					return false;
				}
			}

			//The number string is long, so we need to check it in loops of 10 positions
			stringTotal =Convert.ToInt16(@string.Length / 10 + 1);

			// There are length / 10 + 1 pieces, which can reach past the text, and the appended
			// zeros keep every Substring inside the string. Example: 25 characters give 3 pieces
			// covering 30 positions, the last 5 being padding.
			@string = @string + "000000000000000000000";

			for (stringInt = 0; stringInt <= stringTotal - 1; stringInt = Convert.ToInt16(stringInt + 1))
			{
				//Get a string in 10 positions
				stringValue = @string.Substring(stringInt * 10, 10);

				//Check for an Int8 error
				try
				{
					// Ten digits always fit in an Int64, so a piece fails only when
					// Convert.ToInt64 cannot read it, for example when it holds a letter.
					Convert.ToInt64(stringValue);
				}
				catch (Exception ex)
				{
					return false;
				}
			}

			return true;
        }

        /// <summary>
        /// Deletes every selected item, then selects the item now at the position of the first
        /// removed one, or the last item when that position no longer exists.
        /// </summary>
        private void RemoveSelectedItems(ListView listView)
        {
            int selectIndex;
            int newSelectionindex;
            int index;

            // With nothing selected, this starting value makes the last item become selected.
            newSelectionindex = listView.Items.Count - 1;
            selectIndex = listView.Items.Count - 1;

            // Walking from the end keeps RemoveAt from shifting items not yet visited.
            for (index = selectIndex; index >= 0; index += -1)
            {
                if (listView.Items[index].Selected == true)
                {
                    // newSelectionindex ends as the lowest removed index. Example: five items with
                    // 1 and 3 selected leave three, and index 1 is selected.
                    if (index < newSelectionindex)
                    {
                        newSelectionindex = index;
                    }

                    listView.Items.RemoveAt(index);
                }
            }

            //Select new options
            if (listView.Items.Count >= 1)
            {
                if (listView.Items.Count - 1 < newSelectionindex)
                {
                    listView.Items[listView.Items.Count - 1].Selected = true;
                }
                else
                {
                    listView.Items[newSelectionindex].Selected = true;
                }

                // Select moves focus to the ListView so the new selection is active.
                listView.Select();
            }
        }

        /// <summary>
        /// Builds "&lt;platform&gt; major.minor.revision.build" plus a known Windows name when one
        /// matches. Build, major and minor are cast to Int16. The revision comes from
        /// the OS version and is kept as int.
        /// </summary>
        private string GetInformationOsVersion()
        {
            string information;

            Version version;
            Int16 build;
            Int16 major;
            Int16 minor;
            int revision;

            PlatformID version1;

            //Operating system

            OperatingSystem oS = Environment.OSVersion;
            // Any platform other than the three Win32 values is labelled WinCE.
            version1 = oS.Platform;
            if (version1 == PlatformID.Win32NT)
            {
                information = "Win32NT";
            }
            else if (version1 == PlatformID.Win32S)
            {
                information = "Win32S";
            }
            else if (version1 == PlatformID.Win32Windows)
            {
                information = "Win32Windows";
            }
            else
            {
                information = "WinCE";
            }
            version = oS.Version;
            if (version != null)
            {
                build = (Int16)version.Build;
                major = (Int16)version.Major;
                minor = (Int16)version.Minor;
                revision = version.Revision;

                // Revision is written before build. Example: 6.1, build 7600, revision 0 gives
                // "Win32NT 6.1.0.7600 (Windows 7 / Win2008Server R2)".
                information = information + " " + major + "." + minor + "." + revision + "." + build;

                // A name is added only for the listed major and minor pairs, some also requiring a
                // build; any other pair, such as 6.1 below build 7600, gets none.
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
                    else if (minor== 2)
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
            }

            return information;
        }

        private string GetInformationIpAddress()
        {
            string ipAddress;
            string[] words;

            short addressInt;
            string hostName;

            System.Net.IPHostEntry ipInfo;
            DateTime dateTime;


            ipAddress = "";

            try
            {
                hostName = System.Net.Dns.GetHostName();
            }
            catch (Exception ex)
            {
                // The failure is logged with the current time before returning "".
                dateTime = DateTime.Now;

                SaveErrorLogEntry(dateTime, "Exception on System::Net::Dns::GetHostName()", ex.Message);

                return "";
            }

            ipInfo = System.Net.Dns.GetHostEntry(hostName);

            for (addressInt = 0; addressInt <= ipInfo.AddressList.Length - 1; addressInt = Convert.ToInt16(addressInt + 1))
            {
                ipAddress = ipInfo.AddressList[addressInt].ToString();

                // Meeting the loopback address ends the search, even if later entries would
                // qualify.
                if (ipAddress == "127.0.0.1")
                {
                    return "";
                }

                // Dots become spaces before the text is handed to CountWords and GetWords.
                ipAddress = ipAddress.Replace(".", " ");

                if (CountWords(ipAddress) == 4)
                {
                    words = GetWords(ipAddress);

                    // Each group must be at most three characters and parse as an Int16 below
                    // 1000; a group that fails to parse is caught and the next address is tried.
                    if (words[0].Length < 4 && words[1].Length < 4 && words[2].Length < 4 && words[3].Length < 4)
                    {
                        try
                        {
                            if (Convert.ToInt16(words[0]) < 1000 && Convert.ToInt16(words[1]) < 1000 && Convert.ToInt16(words[2]) < 1000 && Convert.ToInt16(words[3]) < 1000)
                            {
                                return ipInfo.AddressList[addressInt].ToString();
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                }
            }

            return "";
        }

        /// <summary>
        /// Prepares text for SQL: null gives "", apostrophes become acute accents and curly braces
        /// become parentheses. The text is then cut to maxLength; each replacement swaps one
        /// character for one, so the length is unchanged before the cut.
        /// </summary>
        private string ProperSqlString(string text, int maxLength)
        {
            if (text == null)
            {
                return "";
            }

            text = text.Replace("'", "´");
            text = text.Replace("'", "´");

            //To avoid hazardous behavior fields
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
            // 999999999 acts as an unlimited length.
            return ProperSqlString(text, 999999999);
        }

        /// <summary>
        /// Price of one billing period: amount × price less the discount percent, spread over the
        /// period. With billIntervallDays below 1 the period is billIntervall months out of 12;
        /// otherwise billIntervallDays out of 366.
        /// </summary>
        private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
        {
            double priceNew;

            // The percentage becomes a factor: 10 gives 0.9.
            discount = (100 - discount) / 100;

            if (billIntervallDays < 1)
            {
                // Example: price 100, amount 2, discount 10, billIntervall 3, no days: 2 × 3 × 100
                // × 0.9 / 12 = 45.
                priceNew = amount * billIntervall * price * discount / 12;
            }
            else
            {
                priceNew = amount * billIntervallDays * price * discount / 366;
            }

            // Convert.ToInt64 rounds the hundredths to the nearest whole number (ties to even),
            // keeping two decimals. Example with 30 days: 5400 / 366 = 14.754 → 1475.4 → 1475 →
            // 14.75.
            return Convert.ToDouble(Convert.ToInt64(priceNew * 100)) / 100;
        }

        private double CalculatePriceInclVat(double price, double vat)
        {
            // Not rounded. Example: price 80 at vat 25 gives 125 × 80 / 100 = 100.
            return (vat + 100) * price / 100;
        }

        private double CalculatePriceExclVat(double priceIncl, double vat)
        {
            // Reverses CalculatePriceInclVat, unrounded: 100 / 125 × 100 = 80.
            return 100 / (vat + 100) * priceIncl;
        }

        private double CalculateVat(double price, double vat)
        {
            // Rounded to hundredths. Example: 19.99 at 25 gives 4.9975 → 499.75 → 500 → 5.00.
            return Convert.ToDouble(Convert.ToInt64(price * vat / 100 * 100)) / 100;
        }

        private double CalculateServicePrice(double price, double amount, double discount)
        {
            // Rounded to hundredths. Example: 19.99 × 3 at 15 discount = 50.9745 → 5097.45 → 5097
            // → 50.97.
            return Convert.ToDouble(Convert.ToInt64(price * amount * ((100 - discount) / 100) * 100)) / 100;
        }

        /// <summary>
        /// Returns a new array increase elements longer, with the old elements copied in order and
        /// new slots set to "" rather than null. The old array is left as it was, so callers must
        /// keep the returned one.
        /// </summary>
        private string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            //This is where we store a string
            string[] returnArray;


            int oldArrayLength;
            int count;
            int maxCount;

            //Get the old top value
            maxCount = oldArray.Length;
            //ReDim the returnArray array to this form

            returnArray = new string[oldArray.Length + increase];

            for (count = 0; count <= maxCount - 1; count++)
            {
                returnArray[count] = oldArray[count];
            }

            //Add new strings so they are not nothing
            oldArrayLength = oldArray.Length;

            for (count = oldArrayLength; count <= returnArray.Length - 1; count++)
            {
                returnArray[count] = "";
            }

            return returnArray;
        }

        /// <summary>
        /// Same pattern as IncreaseStringArray, with new slots at 0.
        /// </summary>
        private int[] IncreaseInt32Array(int[] oldArray, int increase)
        {

            int[] returnArray;

            int oldArrayLength;
            int count;

            int maxCount = oldArray.Length;

            returnArray = new int[oldArray.Length + increase];

            for (count = 0; count <= maxCount - 1; count++)
            {
                returnArray[count] = oldArray[count];
            }

            oldArrayLength = oldArray.Length;

            for (count = oldArrayLength; count <= returnArray.Length - 1; count++)
            {
                returnArray[count] = 0;
            }

            return returnArray;
        }
        /// <summary>
        /// Same pattern for Int16 values, new slots 0.
        /// </summary>
        private Int16[] IncreaseInt16Array(Int16[] oldArray, int increase)
        {

            Int16[] returnArray;

            int oldArrayLength;
            int count;

            int maxCount = oldArray.Length;

            returnArray = new Int16[oldArray.Length + increase];

            for (count = 0; count <= maxCount - 1; count++)
            {
                returnArray[count] = oldArray[count];
            }

            oldArrayLength = oldArray.Length;

            for (count = oldArrayLength; count <= returnArray.Length - 1; count++)
            {
                returnArray[count] = 0;
            }

            return returnArray;
        }

        /// <summary>
        /// Same pattern for long values, new slots 0.
        /// </summary>
        private long[] IncreaseInt64Array(long[] oldArray, int increase)
        {

            long[] returnArray;

            int oldArrayLength;
            int count;

            int maxCount = oldArray.Length;

            returnArray = new long[oldArray.Length + increase];

            for (count = 0; count <= maxCount - 1; count++)
            {
                returnArray[count] = oldArray[count];
            }

            oldArrayLength = oldArray.Length;

            for (count = oldArrayLength; count <= returnArray.Length - 1; count++)
            {
                returnArray[count] = 0;
            }

            return returnArray;
        }

        /// <summary>
        /// Same pattern, new slots false.
        /// </summary>
        private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
        {

            bool[] returnArray;

            int oldArrayLength;
            int count;

            int maxCount = oldArray.Length;

            returnArray = new bool[oldArray.Length + increase];

            for (count = 0; count <= maxCount - 1; count++)
            {
                returnArray[count] = oldArray[count];
            }

            oldArrayLength = oldArray.Length;

            for (count = oldArrayLength; count <= returnArray.Length - 1; count++)
            {
                returnArray[count] = false;
            }

            return returnArray;
        }

        private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
        {
            DateTime[] returnArray;

            int oldArrayLength;
            int count;

            int maxCount = oldArray.Length;

            returnArray = new DateTime[oldArray.Length + increase];

            for (count = 0; count <= maxCount - 1; count++)
            {
                returnArray[count] = oldArray[count];
            }

            oldArrayLength = oldArray.Length;

            for (count = oldArrayLength; count <= returnArray.Length - 1; count++)
            {
                // The clock is read once per new slot, so the filled dates can differ slightly.
                DateTime dateTime = DateTime.Now;

                returnArray[count] = dateTime;
            }

            return returnArray;
        }

        /// <summary>
        /// Same pattern for doubles, new slots 0.
        /// </summary>
        private double[] IncreaseDoubleArray(double[] oldArray, int increase)
        {
            double[] returnArray;

            int oldArrayLength;
            int count;

            int maxCount = oldArray.Length;

            returnArray = new double[oldArray.Length + increase];

            for (count = 0; count <= maxCount - 1; count++)
            {
                returnArray[count] = oldArray[count];
            }

            oldArrayLength = oldArray.Length;

            for (count = oldArrayLength; count <= returnArray.Length - 1; count++)
            {
                returnArray[count] = 0;
            }

            return returnArray;
        }

        /// <summary>
        /// Finds an agreement's last order date, with length as the period in months. When not
        /// canceled it is length × 100 months after agreementStart. When canceled it is the first
        /// period boundary counted from agreementStart that is not before cancelDate plus
        /// cancelTime months.
        /// </summary>
        private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
        {
            if (canceled == false)
            {
                // Example: length 12 gives a date 1200 months after the start.
                return agreementStart.AddMonths(Convert.ToInt32(length * 100));
            }

            short ordersPerYear;

            DateTime lastOrder;
            DateTime lastCancelDate;


            // The first candidate is one period after the start, so a canceled agreement has at
            // least one period.
            lastOrder = agreementStart.AddMonths(length);

            lastCancelDate = cancelDate.AddMonths(cancelTime);

            ordersPerYear = 0;
            // While the notice end is later, each pass moves lastOrder to period ordersPerYear +
            // 2; once a candidate reaches it, later passes leave it. The loop runs 999 passes,
            // capping the result at 1000 periods. Example: start at month 0, length 3, notice
            // ending at month 5.5: month 3 is earlier, so month 6 is taken and kept.
            do
            {
                if (lastCancelDate > lastOrder)
                {
                    lastOrder = agreementStart.AddMonths(length * (ordersPerYear + 2));
                }

                ordersPerYear = Convert.ToInt16(ordersPerYear + 1);

            } while (ordersPerYear < 999);

            return lastOrder;
        }

        /// <summary>
        /// Shows a no-permission notice in the language picked by selectedLanguage, captioned with
        /// strStandard_Message; codes other than en, no, de and fi get the last text.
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

            MessageBox.Show(message, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Reduces an address to its longer word parts. Input without a dot comes back unchanged.
        /// Otherwise dots become spaces and everything from the first '@' on is dropped. Only words
        /// longer than four characters without ':', '/' or ',' are kept, joined by single spaces,
        /// and the original is returned when nothing survives.
        /// </summary>
        private string GetStringFromInternetAddress(string address)
        {
            short addressInt;
            string newAdress;

            string[] adressWords;

            string oldAdress;


            oldAdress = address;


            //Internet address
            if (!address.Contains("."))
            {
                return address;
            }

            address = address.Replace(".", " ");

            // Cutting at '@' keeps only the part before it, so a mail domain is ignored.
            for (addressInt = 0; addressInt <= address.Length - 1; addressInt = Convert.ToInt16(addressInt + 1))
            {
                if (address.Substring(addressInt, 1) == "@")
                {
                    address = address.Substring(0, addressInt);

                    break;
                }
            }


            // An address starting with '@' leaves nothing to work on and is returned as given.
            if (string.IsNullOrEmpty(address.Trim()))
            {
                return oldAdress;
            }

            adressWords = GetWords(address, " ");

            newAdress = "";

            for (addressInt = 0; addressInt <= adressWords.Length - 1; addressInt = Convert.ToInt16(addressInt + 1))
            {
                // Words of four characters or fewer, and any holding ':', '/' or ',', are left
                // out.
                if (adressWords[addressInt].Length > 4)
                {
                    if (!adressWords[addressInt].Contains(":") && !adressWords[addressInt].Contains("/") && !adressWords[addressInt].Contains(","))
                    {
                        if (newAdress != "")
                        {
                            newAdress = newAdress + " ";
                        }

                        newAdress = newAdress + adressWords[addressInt];
                    }
                }
            }

            if (newAdress == "")
            {
                return oldAdress;
            }

            return newAdress;
        }

        /// <summary>
        /// Appends one entry to ErrorLog.bin in binDirectory: the date text, the internal error and
        /// the exception message. A failed attempt is retried up to maxSaveAttempts times with a
        /// pause of timeBetweenSaveLoad milliseconds. It returns true on the first success and
        /// false once all attempts fail.
        /// </summary>
        private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
        {

            FileStream fileStream = null;

            BinaryWriter binaryWriter = null;


            short attemptInt;


            for (attemptInt = 0; attemptInt < maxSaveAttempts; attemptInt++)
            {
                try
                {
                    // FileMode.Append creates a missing file and writes at its end, so earlier
                    // entries are kept.
                    fileStream = new FileStream(binDirectory + "ErrorLog.bin", System.IO.FileMode.Append);

                    binaryWriter = new BinaryWriter(fileStream);

                        // BinaryWriter stores each string with a length prefix, so readers must
                        // use BinaryReader.ReadString three times in this order.
                        binaryWriter.Write(dateTime.ToString());

                        binaryWriter.Write(internalError);
                        binaryWriter.Write(exceptionError);


                    fileStream.Close();

                    return true;
                }
                catch (Exception ex)
                {
                    // fileStream may still be null or already closed here; the inner try absorbs
                    // that so the retry loop goes on.
                    try
                    {
                        fileStream.Close();
                    }
                    catch (Exception ex1)
                    {
                    }

                    System.Threading.Thread.Sleep(Convert.ToInt32(timeBetweenSaveLoad));
                }
            }

            try
            {
                fileStream.Close();
            }
            catch (Exception ex2)
            {
            }

            return false;
        }

        /// <summary>
        /// Shows the wait cursor over the form; ProcessStop restores the default, so the two are
        /// called as a pair around long work.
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
        /// Returns the rounding difference for a price: the price including VAT minus the VAT and
        /// the price excluding VAT, each rounded by ConvertToPrice for the currency. A non-zero
        /// difference is pushed 0.00001 further from zero, and exactly 0 stays 0.
        /// </summary>
        private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
        {

            string decimalUsed;

            string hundredString;


            double sum;


            decimalUsed = "";

            hundredString = Convert.ToString(1.2);

            if (hundredString.Contains(",") == true)
            {
                decimalUsed = ",";
            }

            if (hundredString.Contains(".") == true)
            {
                decimalUsed = ".";
            }


            dblVat = Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", decimalUsed).Replace(".", decimalUsed));
            dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", decimalUsed).Replace(".", decimalUsed));


            sum = Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", decimalUsed).Replace(".", decimalUsed)) - dblVat - dblPriceExcl;

            // Example: rounded values 100.00, 20.00 and 79.99 give 0.01, returned as 0.01001.
            if (sum > 0)
            {
                sum = sum + 0.00001;
            }
            else if (sum < 0)
            {
                sum = sum - 0.00001;
            }

            return sum;
        }

        /// <summary>
        /// Reads the text through ASCII encoding and accepts letters, digits, '.', '!' and the
        /// listed internet symbols; '@' passes only when email is true. Any other byte below 192,
        /// such as a space, ',', ':' or '(', returns false at once. Empty text returns true.
        /// </summary>
        private bool CheckValidInternetCharacters(string @string, bool email)
        {
            byte thisByte;
            int byteIndex;
            int maxByte;

            byte[] array = System.Text.Encoding.ASCII.GetBytes(@string);


            for (byteIndex = 0, maxByte = array.Length; byteIndex < maxByte; ++byteIndex)
            {
                thisByte = array[byteIndex];
                switch (thisByte)
                {
                    //General characters
                    case (byte)'.':
                    case (byte)'A':
                    case (byte)'B':
                    case (byte)'C':
                    case (byte)'D':
                    case (byte)'E':
                    case (byte)'F':
                    case (byte)'G':
                    case (byte)'H':
                    case (byte)'I':
                    case (byte)'J':
                    case (byte)'K':
                    case (byte)'L':
                    case (byte)'M':
                    case (byte)'N':
                    case (byte)'O':
                    case (byte)'P':
                    case (byte)'Q':
                    case (byte)'R':
                    case (byte)'S':
                    case (byte)'T':
                    case (byte)'U':
                    case (byte)'V':
                    case (byte)'W':
                    case (byte)'X':
                    case (byte)'Y':
                    case (byte)'Z':
                    case (byte)'a':
                    case (byte)'b':
                    case (byte)'c':
                    case (byte)'d':
                    case (byte)'e':
                    case (byte)'f':
                    case (byte)'g':
                    case (byte)'h':
                    case (byte)'i':
                    case (byte)'j':
                    case (byte)'k':
                    case (byte)'l':
                    case (byte)'m':
                    case (byte)'n':
                    case (byte)'o':
                    case (byte)'p':
                    case (byte)'q':
                    case (byte)'r':
                    case (byte)'s':
                    case (byte)'t':
                    case (byte)'u':
                    case (byte)'v':
                    case (byte)'w':
                    case (byte)'x':
                    case (byte)'y':
                    case (byte)'z':
                    case (byte)'1':
                    case (byte)'2':
                    case (byte)'3':
                    case (byte)'4':
                    case (byte)'5':
                    case (byte)'6':
                    case (byte)'7':
                    case (byte)'8':
                    case (byte)'9':
                    case (byte)'0':
                    case (byte)'!':

                    //Internet characters
                    case (byte)'#':
                    case (byte)'$':
                    case (byte)'%':
                    case (byte)'&':
                    case (byte)'\'':
                    case (byte)'*':
                    case (byte)'+':
                    case (byte)'-':
                    case (byte)'/':
                    case (byte)'=':
                    case (byte)'?':
                    case (byte)'^':
                    case (byte)'_':
                    case (byte)'`':
                    case (byte)'{':
                    case (byte)'|':
                    case (byte)'}':
                    case (byte)'~':

                    //Swedish etc. characters
                    case 140:
                    case 142:
                    case 156:
                    case 158:
                    case 159:
                        break;

                    //Email characters
                    case (byte)'@':
                        if (email == false)
                        {
                            return false;
                        }
                        break;

                    default:
                        //Only characters from 192 and up are accepted here
                        if (thisByte < 192)
                        {
                            return false;
                        }
                        break;
                }
            }

            return true;
        }

        private bool CheckValidInternetCharacters(string @string)
        {
            // Without the flag, '@' is accepted as in an e-mail address.
            return CheckValidInternetCharacters(@string, true);
        }

        /// <summary>
        /// Sets the step from the current value: below 20 by 1, below 200 by 10, below 2000 by 100,
        /// below 20000 by 1000, below 200000 by 10000. At 200000 or more the increment is left
        /// unchanged. Example: 150 steps by 10.
        /// </summary>
        private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
        {
            int int20 = 20;

            int int1 = 1;
            int int200 = 200;

            int int10 = 10;
            int int2000 = 2000;

            int int100 = 100;
            int int20000 = 20000;

            int int1000 = 1000;
            int int200000 = 200000;

            int int10000 = 10000;


            if (numericUpDown.Value < int20)
            {
                numericUpDown.Increment = int1;
            }
            else if (numericUpDown.Value < int200)
            {
                numericUpDown.Increment =int10;
            }
            else if (numericUpDown.Value < int2000)
            {
                numericUpDown.Increment = int100;
            }
            else if (numericUpDown.Value < int20000)
            {
                numericUpDown.Increment = int1000;
            }
            else if (numericUpDown.Value < int200000)
            {
                numericUpDown.Increment = int10000;
            }

        }

        /// <summary>
        /// Marks a label as edited by painting its text in colorChangedText.
        /// </summary>
        private void ValidateLabelChange(Label label)
        {
            label.ForeColor =colorChangedText;
        }

        private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
        {
            dateTimePicker.CalendarTitleForeColor = colorChangedText;
            dateTimePicker.CalendarForeColor = colorChangedText;
        }

        /// <summary>
        /// Trims the text and strips every leading '0'. Example: " 0070 " becomes "70", and "000"
        /// becomes "".
        /// </summary>
        private string RemoveInitialZeros(string @string)
        {
            int index;
            int count;

            @string = @string.Trim();

            count =Convert.ToInt32(@string.Length);

            for (index = 0; index <= count - 1; index++)
            {
                if (@string.Length > 0)
                {
                    if (@string.Substring(0, 1) != "0")
                    {
                        break;
                    }
                    else
                    {
                        @string = @string.Substring(1, @string.Length - 1);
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
