/*
 * Fits forms inside the desktop and scales their minimum size, computes mod-11 check digits,
 * filters and clamps numeric text, checks strings, grows typed arrays, and does price, VAT and
 * agreement-date arithmetic. It also shows language-dependent messages, reports OS and network
 * details and appends entries to an error log, all as helpers of the ExportList form. The methods
 * keep no state of their own and only read form fields such as selectedLanguage, autoScaleRatioX,
 * autoScaleRatioY, colorChangedText, binDirectory, maxSaveAttempts and timeBetweenSaveLoad. Most
 * families of overloads forward default arguments to one full version that holds the logic.
 * GetInformationIpAddress reports its failure through SaveErrorLogEntry, and GetRoundOffValue
 * takes its rounding from ConvertToPrice.
 */
using System;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

namespace Ekonomi
{
    public partial class ExportList : Form
    {
        /// <summary>
        /// Moves a form back onto the desktop and shrinks it to fit. On high-DPI scaling it also
        /// raises the form's minimum size, with ratioX and ratioY setting what share of the extra
        /// scaling that minimum takes. The desktop is treated as one rectangle from 0,0: its width
        /// is the sum of all screen working widths, its height the primary screen's working height.
        /// Example: screens 1920 and 1280 wide give screenMaxX 3200, even if they are stacked
        /// vertically.
        /// </summary>
        private void CheckFormValues(Form form, double ratioX, double ratioY) // size of screenpixels are positive numbers
        {
            bool PRIMARY_DISPLAY = true;

            int screenMaxX = 0; // size of furthest right point to be position for a window
            // 700 stays the height only if no screen reports itself as primary.
            int screenMaxY = 700; // size of the lowest point to be position for a window
            int screen;
            for (screen=0; screen<Screen.AllScreens.Length; screen=screen+1) // check all screens
            {
                Screen activeScreen = Screen.AllScreens[screen];
                if (activeScreen.Primary==PRIMARY_DISPLAY) // ignore secondary diplays
                {
                    screenMaxY = activeScreen.WorkingArea.Height; // exclude the task bar if its at the bottom
                }
                // Every screen, primary or not, adds its width; the primary check above only
                // decides the height.
                screenMaxX = activeScreen.WorkingArea.Width + screenMaxX; // add the extra display on the x-axis
            }

            // heights is positive numbers
            string strMsg;
            // The 3-pixel margin means a corner closer than 3 pixels to the right or bottom edge
            // also counts: with screenMaxX 3200, an X of 3198 triggers the question.
            if (form.Location.X + 3 > screenMaxX || form.Location.Y + 3 > screenMaxY) // check the form is located outside the desktop's workspace
            {
                // Any language code other than the four tested falls through to the last text.
                if (selectedLanguage=="en")
                {
                    strMsg = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
                } else if (selectedLanguage=="no")
                {
                    strMsg = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
                } else if (selectedLanguage=="de")
                {
                    strMsg = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
                } else if (selectedLanguage=="fi")
                {
                    strMsg = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
                }
                else
                {
                    strMsg = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
                }
                // Answering No returns at once, so none of the clamping, resizing or scaling below
                // runs for this form.
                if (MessageBox.Show(this, strMsg, GetMessageTitle(strMsg), MessageBoxButtons.YesNo, MessageBoxIcon.Question)==DialogResult.No) 
                {
                    return; // leave the form where it is
                }
                form.Location = new Point(+3, +3); // position the form on the desktop
            }
            // The checks run in this order: right edge, bottom edge, then coordinates left of or
            // above all screens. If a form is wider than the screen, the right-edge step clamps it
            // at 3 and the left check never fires.
            if (form.Location.X + form.Width > screenMaxX) // form is located outside of screenMaxX
            {
                // Example: screenMaxX 1920, width 800 and X 1500 reach 2300, so X becomes 1120 and
                // the right edge meets 1920.
                int newX = screenMaxX - form.Width; // position where the right side of the form meets screenMaxX
                if (newX < 3) // boarder
                {
                    newX = 3;
                }
                form.Location = new Point(newX, form.Location.Y); // move the form inside the right border
            }
            if (form.Location.Y + form.Height > screenMaxY) // form is located outside of screenMaxY
            {
                int newY = screenMaxY - form.Height; // position where the bottom of the form meets screenMaxY
                if (newY < 3) // boarder
                {
                    newY = 3;
                }
                form.Location = new Point(form.Location.X, newY); // move the form inside the bottom border
            }
            // VirtualScreen.Left is negative when a monitor lies left of the primary one, so a
            // form there is kept, while a form left of every monitor is moved to X 3.
            if (form.Location.X < SystemInformation.VirtualScreen.Left) // form is located outside of screenZeroX
            {
                form.Location = new Point(+3, form.Location.Y); // do not allow a negative location
            }
            if (form.Location.Y < SystemInformation.VirtualScreen.Top) // form is located outside of screenZeroY
            {
                form.Location = new Point(form.Location.X, +3); // do not allow a negative location
            }

            // Size is checked after position, so a form moved to X 3 may still be wider than the
            // desktop; its width is cut to screenMaxX minus 6, leaving a 3-pixel margin on each
            // side.
            if (form.Width > screenMaxX) // form is larger than screen and does not fit
            {
                int getNewWidth = screenMaxX - 6;
                // MinimumSize wins over fitting, so a form with a large minimum can still overhang
                // the screen.
                if (getNewWidth < form.MinimumSize.Width)
                {
                    getNewWidth = form.MinimumSize.Width;
                }
                form.Size = new Size(new Point(getNewWidth, form.Height));
            }
            if (form.Height > screenMaxY) // form is larger than screen and does not fit
            {
                int getNewHeight = screenMaxY - 6;
                if (getNewHeight < form.MinimumSize.Height)
                {
                    getNewHeight = form.MinimumSize.Height;
                }
                form.Size = new Size(new Point(form.Width, getNewHeight));
            }
            // Scaling runs if either ratio field is above 1, and only for forms whose minimum and
            // maximum differ in at least one dimension.
            if (autoScaleRatioX > 1 || autoScaleRatioY > 1) // main program is run on a higher resoulution - this form will then open as resizeble
            {
                if (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height)
                { // but not if the from is not resizeble
                    // Only a share of the extra scale is applied: with autoScaleRatioX 1.5 and
                    // ratioX 0.25 the factor is 1.125, so a minimum width of 400 becomes 450.
                    double ratioConvertedX = (autoScaleRatioX - 1) * ratioX + 1; // no change if 1
                    double ratioConvertedY = (autoScaleRatioY - 1) * ratioY + 1; // no change if 1
                    int getNewMinimumWidth = form.MinimumSize.Width;
                    int getNewMinimumHeight = form.MinimumSize.Height;
                    // A dimension whose minimum equals its maximum is fixed and keeps its minimum
                    // unchanged.
                    if (form.MinimumSize.Width!=form.MaximumSize.Width)
                    {
                        getNewMinimumWidth = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width)*ratioConvertedX);
                        if (getNewMinimumWidth > form.MaximumSize.Width)
                        {
                            if (form.MaximumSize.Width > 0) // check if maximum size has been determend, if = 0 then not determend
                            {
                                // Capping at the maximum keeps MinimumSize from passing
                                // MaximumSize; with a maximum of 0 the scaled value stands.
                                getNewMinimumWidth = form.MaximumSize.Width;
                            }
                        }
                    }
                    if (form.MinimumSize.Height!=form.MaximumSize.Height)
                    {
                        getNewMinimumHeight = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * ratioConvertedY);
                        if (getNewMinimumHeight > form.MaximumSize.Height)
                        {
                            if (form.MaximumSize.Height > 0) // check if maximum size has been determend, if = 0 then not determend
                            {
                                getNewMinimumHeight = form.MaximumSize.Height;
                            }
                        }
                    }
                    // In Windows Forms raising MinimumSize above the current size also enlarges
                    // the form.
                    form.MinimumSize = new Size(getNewMinimumWidth, getNewMinimumHeight); // set the new minimum width
                }
            }
        }
        /// <summary>
        /// Default weights: the minimum width takes a quarter of the extra scale and the height
        /// half.
        /// </summary>
        private void CheckFormValues(Form form)
        {
            CheckFormValues(form, 0.25, 0.5);
        }

        /// <summary>
        /// Returns a mod-11 check digit: digits are weighted from the right and summed, and 11
        /// minus the remainder is returned. A remainder of 0 gives "0", and a remainder of 1, whose
        /// result would be 10, gives charX.
        /// </summary>
        private string GetMod11(string number, string multipliers, string charX)
        {
            // Both inputs go through OnlyKeepNumbersInString before use; an empty number gives an
            // empty result, not a digit.
            multipliers = OnlyKeepNumbersInString(multipliers);
            number = OnlyKeepNumbersInString(number);
            if (string.IsNullOrEmpty(number))
            {
                return "";
            }

            // make sure multipliers is large enough
            if (multipliers.Length>0)
            {
                // The Length check matters: doubling an empty multiplier string would never reach
                // the length of number, so an empty string skips the loop and selects the default
                // weights below.
                int u;
                // The multiplier string is doubled repeatedly until it is at least as long as
                // number, so Substring(o, 1) below always finds a weight.
                for (u=0; multipliers.Length < number.Length; u=u+1)
                {
                    multipliers = multipliers + multipliers;
                }
            }

            // like this, since trailing zeros seem to be lost sometimes
            int[] arrayNumbers = new int[number.Length];
            int i;
            for (i=0; i<arrayNumbers.Length; i=i+1)
            {
                arrayNumbers[i] = 0;
            }
            short j;
            // Digits are stored reversed, so index 0 holds the rightmost digit and weighting
            // starts there.
            for (j=0; j<number.Length; j=(short)(j+1))
            {
                arrayNumbers[j] = Convert.ToInt32(number.Substring(number.Length - j-1, 1));
            }

            short k = 2;
            int num = 0;
            // Example with default weights: "123" is read as 3, 2, 1 with weights 2, 3, 4, giving
            // 6 + 6 + 4 = 16. The remainder of 16 by 11 is 5, so the check digit is 11 - 5 = 6.
            // After six digits the weight wraps from 7 back to 2.
            if (multipliers == "") // no multipliers given, use multipliers 2,3,4,5,6,7
            {
                short l;
                for (l=0; l<arrayNumbers.Length; l=(short)(l+1))
                {
                    num = arrayNumbers[l] * k + num;
                    k=(short)(k+1);
                    if (k > 7)
                    {
                        k = 2;
                    }
                }
            }
            else // user defined number
            {
                short o;
                // Weights are read left to right from the multiplier string while digits run right
                // to left, so the first weight applies to the rightmost digit. Example:
                // multipliers "21" and number "34" give 2*4 + 1*3 = 11, remainder 0, result "0".
                for (o = 0; o < arrayNumbers.Length; o = (short)(o + 1))
                {
                    int i2;
                    i2 = Convert.ToInt32(multipliers.Substring(o, 1));
                    num = i2 * arrayNumbers[o] + num;
                }
            }

            // calculating mod11
            double num2 = Convert.ToDouble(num) / 11.0;
            // num3 is the fractional part of num / 11, which equals the remainder divided by 11;
            // the integer division num / 11 supplies the whole part.
            double num3 = num2 - Convert.ToDouble(num / 11);
            // The tolerance absorbs floating-point error when the remainder is exactly 0.
            if (num3 < 0.001 && num3 > -0.001)
            {
                return "0";
            }
            // Multiplying the fraction by 11 restores the remainder, so num3 becomes 11 minus the
            // remainder, between 1 and 10; Convert.ToInt16 rounds it to the nearest whole number.
            num3 = 11.0 - num3 * 11.0;
            if (Convert.ToInt16(num3) == 10)
            {
                return charX;
            }
            return Convert.ToInt16(num3).ToString();
        }
        /// <summary>
        /// Uses "X" for a check value of 10.
        /// </summary>
        private string GetMod11(string number, string multipliers)
        {
            return GetMod11(number, multipliers, "X");
        }
        /// <summary>
        /// With empty multipliers the cycling weights 2 to 7 are used and 10 becomes "X".
        /// </summary>
        private string GetMod11(string number)
        {
            return GetMod11(number, "", "X");
        }

        /// <summary>
        /// Passes max 0, which the three-argument version turns into min 0, so no clamping takes
        /// place and only the filtered characters are returned.
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative)
        {
            return GetIntFromString(@string, allowNegative, 0);
        }
        /// <summary>
        /// Digits only, no sign and no limits.
        /// </summary>
        private string GetIntFromString(string @string)
        {
            return GetIntFromString(@string, false, 0);
        }
        /// <summary>
        /// Keeps only the digits, plus a leading "-" when allowNegative is set or min is negative,
        /// then clamps the value to [min, max] whenever a limit is set. With max = 0 and min = 0
        /// the digits are returned without being parsed.
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative, long max, long min)
        {
            bool allowNegative2;
            // A negative min enables the sign even when allowNegative is false, so a range of -100
            // to 100 accepts "-50".
            if (min < 0 || allowNegative)
            {
                allowNegative2 = true;
            }
            else
            {
                allowNegative2 = false;
            }

            // A null input throws here. Only the trimmed text is filtered, so leading spaces do
            // not stop a leading "-" from being kept.
            @string = @string.Trim();
            string stringNew = "";
            short i;
            string character;
            for (i=0; i<@string.Length; i=(short)(i+1)) // remove non int
            {
                character = @string.Substring(i, 1);
                // Every other character is dropped silently: "1-2a3" gives "123", and "-12" keeps
                // its sign only when negatives are allowed.
                if (character=="0" || character=="1" || character=="2" || character=="3" || character=="4" || character=="5" || character=="6" || character=="7" || character=="8" || character=="9" || (character=="-" && (allowNegative2==true && i==0))) // check of "-" is only accepted once, and only at start
                {
                    stringNew = stringNew + character;
                }
            }
            // With both limits at 0 the result is just the filtered text, which may be empty or
            // have leading zeros.
            if (max > 0 || min < 0) // check if its a financial number
            {
                long finNumber = 0;
                // An empty string, a lone "-" or more digits than a long can hold make the
                // conversion fail, leaving 0, which is then clamped like any other value.
                try {finNumber = Convert.ToInt64(stringNew);}
                catch (Exception) {}
                // With min = 0 and max set, a value is only capped from above.
                if (finNumber > max)
                {
                    // Example: "12a34" with max 1000 and min 0 becomes 1234 and is cut to "1000".
                    finNumber = max;
                }
                else if (finNumber < min) // will never happen if min = 0
                {
                    finNumber = min;
                }
                stringNew = finNumber.ToString();
            }
            return stringNew;
        }
        /// <summary>
        /// With allowNegative the range is symmetric: max 500 allows -500 to 500, so "-900" becomes
        /// "-500". Without it the floor is 0.
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative, long max)
        {
            if (allowNegative==true)
            {
                return GetIntFromString(@string, allowNegative, max, -max);
            }
            else
            {
                return GetIntFromString(@string, allowNegative, max, 0);
            }
        }

        /// <summary>
        /// Passes max 0, so the filtered text comes back unparsed with whatever separator it held.
        /// </summary>
        private string GetDoubleFromString(string @string, bool allowNegative)
        {
            return GetDoubleFromString(@string, allowNegative, 0.0);
        }
        /// <summary>
        /// No sign and no limit.
        /// </summary>
        private string GetDoubleFromString(string @string)
        {
            return GetDoubleFromString(@string, false);
        }
        /// <summary>
        /// Filters text to digits, an optional leading "-" and one decimal separator. When max is
        /// not 0, the value is parsed, clamped to -max..max, or 0..max without negatives, and
        /// rewritten in the current culture's format.
        /// </summary>
        private string GetDoubleFromString(string @string, bool allowNegative, double max)
        {
            @string = @string.Trim();
            string stringNew = "";
            double number;
            short i;
            string character;
            double num5;
            double num3 = 12.34;
            // Formatting 12.34 with the current culture shows whether its decimal separator is a
            // comma or a point.
            string num2 = num3.ToString();
            bool commaIncluded = false;

            for (i=0; i<@string.Length; i=(short)(i+1)) // remove non double
            {
                character = @string.Substring(i, 1);
                // Only the first "," or "." is kept and later ones are dropped: "1.234,5" becomes
                // "1.2345". The "-" is kept only as the first character of the trimmed text.
                if (character=="0" || character=="1" || character=="2" || character=="3" || character=="4" || character=="5" || character=="6" || character=="7" || character=="8" || character=="9" || (character=="-" && (allowNegative==true && i==0)) || ((character=="," || character==".") && commaIncluded==false))
                {
                    if (character=="," || character==".")
                    {
                        stringNew = stringNew + character;
                        commaIncluded = true;
                    }
                    else
                    {
                        stringNew = stringNew + character;
                    }
                }
            }
            // With max 0 there is no parsing, so the separator is left as typed.
            if (max!=0) // check new double
            {
                if (num2.Contains(","))
                {
                    stringNew = stringNew.Replace(".", ",");
                }
                else if (num2.Contains("."))
                {
                    stringNew = stringNew.Replace(",", ".");
                }
                number = 0; // convert to double to check max values
                // Text that still cannot be parsed, such as "" or "-", becomes 0.
                try {number = Convert.ToDouble(stringNew);}
                catch (Exception) {}
                if (number > max)
                {
                    number = max;
                }
                // Example: max 100 with allowNegative gives the range -100 to 100, so -250 becomes
                // -100.
                if (allowNegative==true)
                {
                    num5 = -max;
                    if (number < num5)
                    {
                        number = num5;
                    }
                }
                else if (!allowNegative && number < 0)
                {
                    number = 0;
                }
                // The result is formatted with the current culture, so its decimal separator may
                // differ from the input's.
                stringNew = number.ToString();
            }
            return stringNew;
        }

        /// <summary>
        /// Checks that text is a whole number. Texts under 12 characters must parse as a long above
        /// 0; longer texts are checked in 10-character blocks.
        /// </summary>
        private bool CheckIntString(string @string)
        {
            if (@string.Length < 12) // enough capacity in int64 - proper double so all Convert exceptions are caught
            {
                try
                {
                    // Zero, negative numbers, empty text and non-numeric text all return false:
                    // "12" is true, while "0" and "-5" are false.
                    if (Convert.ToInt64(@string) > 0)
                    {
                        return true;
                    }
                    return false;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            else // string to long
            {
                // The block count is length / 10 + 1, and the 21 appended zeros keep the last
                // Substring in range. Example: 25 characters give 3 blocks read from 30
                // characters, the last holding 5 real characters and 5 zeros.
                short i = (short)(@string.Length/10 + 1);
                @string = @string + "000000000000000000000"; // 21 zeros is enough
                string number;
                short i2;
                for (i2=0; i2<i; i2=(short)(i2+1)) // check batches with 10 char
                {
                    // Each block must parse on its own as a long, so a letter ends the check with
                    // false; unlike the short branch, no test for a value above 0 is made here.
                    number = @string.Substring(i2 * 10, 10);
                    try
                    {
                        Convert.ToInt64(number);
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
        /// Removes every selected item, then selects the item that now sits at the lowest removed
        /// index, or the last item if that index is past the end.
        /// </summary>
        private void RemoveSelectedItems(ListView listView) // when deleting in a listview, select an item that takes the deleted items place
        {
            // Holds the lowest selected index found; it starts at the last index, so with nothing
            // selected the last item ends up selected.
            int highestDeletedItem = listView.Items.Count - 1;
            int i;
            // Removing from the end keeps the indexes of items not yet visited valid.
            for (i=listView.Items.Count-1; i>-1; i=i-1)
            {
                if (listView.Items[i].Selected==true)
                {
                    if (i<highestDeletedItem) // get the lowest number
                    {
                        highestDeletedItem = i;
                    }
                    listView.Items.RemoveAt(i); // remove the selected item from the list
                }
            }
            if (listView.Items.Count>=1)
            {
                // Example: six items with 2 and 4 selected leave four items, and index 2, formerly
                // item 3, is selected. If the last items were removed, the new last item is chosen
                // instead.
                if (listView.Items.Count-1<highestDeletedItem)
                {
                    listView.Items[listView.Items.Count-1].Selected = true;
                }
                else
                {
                    listView.Items[highestDeletedItem].Selected = true;
                }
                // Select activates the list control itself so the new selection has focus.
                listView.Select();
            }
        }

        /// <summary>
        /// Builds a text of platform, version numbers and, for known major/minor pairs, a Windows
        /// name in brackets.
        /// </summary>
        private string GetInformationOsVersion()
        {
            string str;
            OperatingSystem operatingSystem = Environment.OSVersion;
            PlatformID platform = operatingSystem.Platform;
            if (platform == PlatformID.Win32NT)
            {
                str = "Win32NT";
            }
            else if (platform == PlatformID.Win32S)
            {
                str = "Win32S";
            }
            else if (platform == PlatformID.Win32Windows)
            {
                str = "Win32Windows";
            }
            else
            {
                // Every platform value other than the three tested, not only Windows CE, is
                // reported as "WinCE".
                str = "WinCE";
            }
            Version version = operatingSystem.Version;
            if (version != null)
            {
                // The other version fields are cast to short before comparing. The revision
                // comes from the OS version and is kept as int.
                short osBuild = (short)version.Build;
                short osMajor = (short)version.Major;
                short osMinor = (short)version.Minor;
                int osRevision = version.Revision;
                // The numbers are written as major.minor.revision.build, not in the order
                // Version.ToString uses.
                str = str + " " + osMajor.ToString() + "." + osMinor.ToString() + "." + osRevision.ToString() + "." + osBuild.ToString();

                // Pairs not matched below, such as major 5 minor 1 with a build other than 2600,
                // get no name at all.
                if (osMajor == 4)
                {
                    if (osMinor == 1)
                    {
                        str = str + " (WinNT)";
                    }
                    else
                    {
                        if (osMinor == 10)
                        {
                            str = str + " (Windows 98)";
                        }
                        else
                        {
                            if (osMinor == 90)
                            {
                                str = str + " (Windows Me)";
                            }
                        }
                    }
                }
                else
                {
                    if (osMajor == 5)
                    {
                        if (osMinor == 0)
                        {
                            str = str + " (Windows 2000)";
                        }
                        else
                        {
                            if (osMinor == 1)
                            {
                                if (osBuild == 2600)
                                {
                                    str = str + " (Windows XP)";
                                }
                            }
                            else
                            {
                                // The 64-bit XP name needs both minor 2 and build 3790.
                                if (osMinor == 2 && osBuild == 3790)
                                {
                                    str = str + " (Windows XP 64-bit)";
                                }
                            }
                        }
                    }
                    else
                    {
                        if (osMajor == 6)
                        {
                            if (osMinor == 0)
                            {
                                if (osBuild == 6000)
                                {
                                    str = str + " (Vista / Win2008Server)";
                                }
                            }
                            else
                            {
                                if (osMinor == 1)
                                {
                                    // The Windows 7 test uses the OS build.
                                    if (osBuild >= 7600)
                                    {
                                        str = str + " (Windows 7 / Win2008Server R2)";
                                    }
                                }
                                else
                                {
                                    if (osMinor == 2)
                                    {
                                        str = str + " (Windows 8 / Win2012Server)";
                                    }
                                    else
                                    {
                                        if (osMinor == 3)
                                        {
                                            str = str + " (Windows 8.1 / Win2012Server R2)";
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Any major version 10 is labelled Windows 10, whatever its minor or
                            // build.
                            if (osMajor == 10)
                            {
                                str = str + " (Windows 10)";
                            }
                        }
                    }
                }
            }
            return str;
        }
        /// <summary>
        /// Returns the first local address of this host written as four dot-separated numbers, or
        /// "" when none qualifies or the loopback address comes first.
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
                DateTime dateTime2 = DateTime.Now;
                SaveErrorLogEntry(dateTime2, "Exception on System::Net::Dns::GetHostName()", exception.Message);
                // A failing host-name lookup is logged with the current time and yields "".
                return "";
            }
            // This call is outside the try block, so an exception from resolving the host name
            // reaches the caller.
            IPHostEntry hostEntry = Dns.GetHostEntry(hostName);
            short count;
            for (count=0; count<hostEntry.AddressList.Length; count=(short)(count+1))
            {
                string ipString = hostEntry.AddressList[count].ToString();
                // Meeting the loopback address ends the search at once, even if a usable address
                // follows later in the list.
                if (ipString=="127.0.0.1") // no details
                {
                    return "";
                }
                else
                {
                    string ipText = ipString.Replace(".", " ");
                    // Dots become spaces so the groups can be counted and split as words; only
                    // texts counted as four words go on.
                    if (CountWords(ipText)==4) // check if its in proper internet address range
                    {
                        string[] ipNumbers = GetWords(ipText);
                        if (ipNumbers[0].Length<4 && ipNumbers[1].Length<4 && ipNumbers[2].Length<4 && ipNumbers[3].Length<4)
                        {
                            try
                            {
                                // A group that is not numeric throws in Convert.ToInt16, and the
                                // catch moves on to the next address.
                                if (Convert.ToInt16(ipNumbers[0])<1000 && Convert.ToInt16(ipNumbers[1])<1000 && Convert.ToInt16(ipNumbers[2])<1000 && Convert.ToInt16(ipNumbers[3])<1000) // correct range
                                {
                                    return ipString; // correct client ip
                                }
                            }
                            catch (Exception) {}
                        }
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Replaces apostrophes with acute accents and braces with parentheses before text goes
        /// into SQL, then cuts it to maxLength characters; null gives "".
        /// </summary>
        private string ProperSqlString(string text, int maxLength)
        {
            if (text==null)
            {
                return "";
            }
            text = text.Replace("'", "´"); // sql error code is ’
            text = text.Replace("'", "´"); // sql error code is ’
            text = text.Replace("{", "("); // sql error code is {
            text = text.Replace("}", ")"); // sql error code is }
            // Example: "abcdef" with maxLength 4 gives "abcd"; a negative maxLength makes
            // Substring throw.
            if (text.Length > maxLength) // set max length of sql string
            {
                text = text.Substring(0, maxLength); // shorten to max sql length
            }
            return text;
        }
        private string ProperSqlString(string text)
        {
            // The 999999999 limit is far above any practical text length, so this overload only
            // does the replacements.
            return ProperSqlString(text, 999999999);
        }

        /// <summary>
        /// Turns a yearly price into the charge for one bill, with discount as a percentage. With
        /// billIntervallDays below 1 the interval counts months, otherwise days out of 366.
        /// Example: price 1200, amount 2, discount 10 and 3 months give 2*3*1200*0.9/12 = 540; with
        /// 30 days instead it gives 64800/366 = 177.049..., returned as 177.05.
        /// </summary>
        private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
        {
            discount = (100 - discount) / 100;
            double priceNew;
            if (billIntervallDays < 1) // bill per month (usually)
            {
                priceNew = amount * billIntervall * price * discount / 12; // 12 because priceFin is calculated per year
            }
            else
            {
                priceNew = amount * billIntervallDays * price * discount / 366; // 366 because priceFin is calculated per year (366 = 1 leap year)
            }
            // Convert.ToInt64 rounds to the nearest integer with ties to even, so the result keeps
            // at most two decimals.
            return Convert.ToDouble(Convert.ToInt64(priceNew * 100)) / 100; // closest number with two decimals
        }
        /// <summary>
        /// Example: price 100 with VAT 25 gives 125; the result is not rounded.
        /// </summary>
        private double CalculatePriceInclVat(double price, double vat)
        {
            return (vat+100) * price / 100;
        }
        private double CalculatePriceExclVat(double priceIncl, double vat)
        {
            // Reverses CalculatePriceInclVat without rounding: 125 with VAT 25 gives 100.
            return 100 / (vat+100) * priceIncl;
        }
        private double CalculateVat(double price, double vat)
        {
            // Rounded to two decimals: price 79.99 at 25 percent gives 19.9975, returned as 20.
            return Convert.ToDouble(Convert.ToInt64(price * vat / 100 * 100)) / 100;
        }
        private double CalculateServicePrice(double price, double amount, double discount)
        {
            // Example: 19.99 times 3 with 15 percent discount is 50.9745, returned as 50.97.
            return Convert.ToDouble(Convert.ToInt64(price * amount * ((100 - discount) / 100) * 100)) / 100; // closest number with two decimals
        }

        /// <summary>
        /// Returns a new array holding the old elements followed by increase new ones set to "".
        /// The old array is not changed, so callers must keep the returned one. An increase below 0
        /// throws, either when allocating or while copying.
        /// </summary>
        private string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            int j;
            int oldSize = oldArray.Length;
            string[] newArray = new string[oldSize + increase];
            int i2;
            for (i2=0; i2<oldSize; i2=i2+1)
            {
                newArray[i2] = oldArray[i2];
            }
            j = oldArray.Length;
            if (j < newArray.Length)
            {
                do
                {
                    newArray[j] = "";
                    j = j + 1;
                }
                while (j < newArray.Length);
            }
            return newArray;
        }
        /// <summary>
        /// Same copy-and-pad steps as IncreaseStringArray, with new slots set to 0.
        /// </summary>
        private int[] IncreaseInt32Array(int[] oldArray, int increase)
        {
            int j;
            int oldSize = oldArray.Length;
            int[] newArray = new int[oldSize + increase];
            int i2;
            for (i2=0; i2<oldSize; i2=i2+1)
            {
                newArray[i2] = oldArray[i2];
            }
            j = oldArray.Length;
            if (j < newArray.Length)
            {
                do
                {
                    newArray[j] = 0;
                    j = j + 1;
                }
                while (j < newArray.Length);
            }
            return newArray;
        }
        /// <summary>
        /// Same steps for short values, new slots 0.
        /// </summary>
        private short[] IncreaseInt16Array(short[] oldArray, int increase)
        {
            int j;
            int oldSize = oldArray.Length;
            short[] newArray = new short[oldSize + increase];
            int i2;
            for (i2=0; i2<oldSize; i2=i2+1)
            {
                newArray[i2] = oldArray[i2];
            }
            j = oldArray.Length;
            if (j < newArray.Length)
            {
                do
                {
                    newArray[j] = 0;
                    j = j + 1;
                }
                while (j < newArray.Length);
            }
            return newArray;
        }
        /// <summary>
        /// Same steps for long values, new slots 0.
        /// </summary>
        private long[] IncreaseInt64Array(long[] oldArray, int increase)
        {
            int j;
            int oldSize = oldArray.Length;
            long[] newArray = new long[oldSize + increase];
            int i2;
            for (i2=0; i2<oldSize; i2=i2+1)
            {
                newArray[i2] = oldArray[i2];
            }
            j = oldArray.Length;
            if (j < newArray.Length)
            {
                do
                {
                    newArray[j] = 0;
                    j = j + 1;
                }
                while (j < newArray.Length);
            }
            return newArray;
        }
        /// <summary>
        /// Same steps for bool values, new slots false.
        /// </summary>
        private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
        {
            int j;
            int oldSize = oldArray.Length;
            bool[] newArray = new bool[oldSize + increase];
            int i2;
            for (i2=0; i2<oldSize; i2=i2+1)
            {
                newArray[i2] = oldArray[i2];
            }
            j = oldArray.Length;
            if (j < newArray.Length)
            {
                do
                {
                    newArray[j] = false;
                    j = j + 1;
                }
                while (j < newArray.Length);
            }
            return newArray;
        }
        /// <summary>
        /// Same steps for dates, but new slots take the current time.
        /// </summary>
        private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
        {
            int j;
            int oldSize = oldArray.Length;
            DateTime[] newArray = new DateTime[oldSize + increase];
            int i2;
            for (i2=0; i2<oldSize; i2=i2+1)
            {
                newArray[i2] = oldArray[i2];
            }
            j = oldArray.Length;
            if (j < newArray.Length)
            {
                do
                {
                    // DateTime.Now is read for each slot, so padded values can differ by a few
                    // ticks.
                    newArray[j] = DateTime.Now;
                    j = j + 1;
                }
                while (j < newArray.Length);
            }
            return newArray;
        }
        /// <summary>
        /// Same steps for double values, new slots 0.
        /// </summary>
        private double[] IncreaseDoubleArray(double[] oldArray, int increase)
        {
            int j;
            int oldSize = oldArray.Length;
            double[] newArray = new double[oldSize + increase];
            int i2;
            for (i2=0; i2<oldSize; i2=i2+1)
            {
                newArray[i2] = oldArray[i2];
            }
            j = oldArray.Length;
            if (j < newArray.Length)
            {
                do
                {
                    newArray[j] = 0;
                    j = j + 1;
                }
                while (j < newArray.Length);
            }
            return newArray;
        }

        /// <summary>
        /// Gives the end of an agreement that runs in periods of length months from agreementStart.
        /// An agreement that is not canceled gets a date length*100 months ahead. A canceled one
        /// ends at the first period boundary not before cancelDate plus the notice of cancelTime
        /// months.
        /// </summary>
        private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
        {
            if (!canceled) // agreement is not canceled
            {
                // Example: length 12 gives a date 1200 months, or 100 years, later.
                return agreementStart.AddMonths(length * 100);
            }
            else // agreement is canceled
            {
                DateTime endDate = agreementStart.AddMonths(length);
                DateTime cancelDateTime = cancelDate.AddMonths(cancelTime);
                short n;
                // Each pass that finds the notice date past the current end moves the end to the
                // next boundary; once it is reached, later passes change nothing. Example: length
                // 12 and notice ending 17 months after the start: the first end at month 12 is too
                // early, so it moves to month 24 and stays there. At most 1000 periods are
                // covered.
                for (n=0; n<999; n=(short)(n+1))
                {
                    if (cancelDateTime > endDate)
                    {
                        endDate = agreementStart.AddMonths(length * (n + 2));
                    }
                }
                return endDate;
            }
        }

        /// <summary>
        /// Shows a permission message in the selected language, using the last text for any other
        /// language code.
        /// </summary>
        private void NoUserAccessMessage()
        {
            string message;
            if (selectedLanguage=="en")
            {
                message = "The user has no permission.";
            } else if (selectedLanguage=="no")
            {
                message = "Brukeren mangler tillatelse.";
            } else if (selectedLanguage=="de")
            {
                message = "Brugeren mangler tilladelse.";
            }
            else if (selectedLanguage=="fi")
            {
                message = "Käyttäjälle puuttuu lupa.";
            }
            else
            {
                message = "Användaren saknar behörighet.";
            }
            // The title comes from the strStandard_Message field.
            MessageBox.Show(message, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        /// <summary>
        /// Makes a readable text from an e-mail or web address. The part before "@" is split at
        /// dots, and only words longer than four characters without ":", "/" or "," are kept. The
        /// input comes back unchanged when it has no dot, when nothing precedes "@", or when no
        /// word is kept.
        /// </summary>
        private string GetStringFromInternetAddress(string address)
        {
            string emailAddressOriginal = address;
            if (!address.Contains(".")) // not a valid email address, return email
            {
                return address;
            }
            // Example: a local part "order.handling" becomes "order handling".
            address = address.Replace(".", " "); // for detecting url addresses ("." is used in those words)
            short i;
            for (i=0; i<address.Length; i=(short)(i+1))
            {
                if (address.Substring(i, 1)=="@")
                {
                    // Only the text before the first "@" is used; an address without "@" keeps all
                    // its words.
                    address = address.Substring(0, i);
                    break;
                }
            }
            if (string.IsNullOrEmpty(address.Trim()))
            {
                return emailAddressOriginal;
            }
            string[] words = GetWords(address, " ");
            string retrunString = "";
            short j;
            for (j=0; j<words.Length; j=(short)(j+1))
            {
                // Parts of four letters or fewer, such as "www" or "com", are dropped, and so are
                // parts holding a scheme with ":" or "/".
                if (words[j].Length>4 && !words[j].Contains(":") && !words[j].Contains("/") && !words[j].Contains(",")) // ignore short words (not meaningfull anyway)
                {
                    if (retrunString!="") // add a space between words
                    {
                        retrunString = retrunString + " ";
                    }
                    retrunString = retrunString + words[j];
                }
            }
            if (retrunString=="")
            {
                return emailAddressOriginal;
            }
            return retrunString;
        }

        /// <summary>
        /// Appends three strings, the time, internalError and exceptionError, to ErrorLog.bin in
        /// binDirectory. It retries up to maxSaveAttempts times with a pause of timeBetweenSaveLoad
        /// between attempts. It returns true after the first successful write and false if every
        /// attempt fails.
        /// </summary>
        private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError) // save exceptions here to log
        {
            // zero chance of recursive exception loop

            FileStream fileStream = null;
            BinaryWriter binaryWriter;
            int tries = 0;

            while (tries<maxSaveAttempts)
            {
                try {
                    // Append mode creates the file if needed and writes at its end. BinaryWriter
                    // stores each string with a length prefix, so a reader must read three strings
                    // per entry in this order.
                    fileStream = new FileStream(binDirectory + "ErrorLog.bin", System.IO.FileMode.Append);
                    binaryWriter = new BinaryWriter(fileStream);
                    // The time is written in the current culture's format.
                    binaryWriter.Write(dateTime.ToString());
                    binaryWriter.Write(internalError);
                    binaryWriter.Write(exceptionError);
                    fileStream.Close();
                    return true;
                }
                catch (Exception) {
                    // fileStream may be null or still refer to an earlier attempt's stream; any
                    // error from closing it is swallowed.
                    try {fileStream.Close();} catch (Exception) {} // useless exception or error
                    System.Threading.Thread.Sleep(timeBetweenSaveLoad); // wait for some milisec between each attempt
                }

                tries = tries + 1;
            }

            try {fileStream.Close();} catch (Exception) {} // useless exception or error
            return false;
        }

        /// <summary>
        /// Shows the wait cursor on this form; pair it with ProcessStop, which restores the default
        /// cursor.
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
        /// Returns the rounding amount on a line. The amount is the price including VAT, converted
        /// by ConvertToPrice with its third argument true, minus the VAT and the price excluding
        /// VAT, each converted with that argument false. The result is nudged 0.00001 away from
        /// zero.
        /// </summary>
        private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
        {
            string decimalCharacter = "";
            double stringCurrency = 1.2;
            // Formatting 1.2 in the current culture reveals the decimal separator needed when the
            // converted texts are parsed back.
            if (Convert.ToString(stringCurrency).Contains(",")==true)
            {
                decimalCharacter = ",";
            }
            if (Convert.ToString(stringCurrency).Contains(".")==true)
            {
                decimalCharacter = ".";
            }
            // Each value goes to text, through ConvertToPrice and back to double, so it takes on
            // whatever rounding ConvertToPrice applies.
            dblVat = Convert.ToDouble(ConvertToPrice(currency, Convert.ToString(dblVat), false, false).Replace(",", decimalCharacter).Replace(".", decimalCharacter)); // system text (UK) is "." and not ","
            dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, Convert.ToString(dblPriceExcl), false, false).Replace(",", decimalCharacter).Replace(".", decimalCharacter)); // system text (UK) is "." and not ","
            // Example: converted values of 125.00, 24.98 and 99.99 give a round-off of 0.03,
            // returned as about 0.03001.
            double roundOffItemValue = Convert.ToDouble(ConvertToPrice(currency, Convert.ToString(dblPriceIncl), true, false).Replace(",", decimalCharacter).Replace(".", decimalCharacter)) - dblVat - dblPriceExcl; // get updated roundoff item value
            // A zero difference is returned as exactly 0.
            if (roundOffItemValue > 0)
            {
                roundOffItemValue = roundOffItemValue +  0.00001; // add a very small number to make sure floor is rounded up at .5 (floor always rounds down)
            }
            else if (roundOffItemValue < 0)
            {
                roundOffItemValue = roundOffItemValue - 0.00001; // remove a very small number to make sure floor is rounded up at .5 (floor always rounds down)
            }
            return roundOffItemValue;
        }

        /// <summary>
        /// Accepts a string only if every byte of its ASCII form falls in one of the ranges listed
        /// in the condition; byte 64 is accepted only when email is true. An empty string returns
        /// true.
        /// </summary>
        private bool CheckValidInternetCharacters(string @string, bool email)
        {
            int i;
            // Encoding.ASCII turns each character outside ASCII into "?" before the check.
            byte[] stringBytes = System.Text.Encoding.ASCII.GetBytes(@string);
            for (i=0; i<stringBytes.Length; i=i+1)
            {
                byte character = stringBytes[i];
                if (character!=46 && (character<65 || character>90) && (character<97 || character>122) && (character<48 || character>57) && character!=33 && (character<35 || character>39) && character!=42 && character!=43 && character!=45 && character!=47 && character!=61 && character!=63 && (character!=64 || email!=true) && (character<94 || character>96) && (character<123 || character>126) && character!=140 && character!=142 && character!=156 && character!=158 && character!=159 && character<192)
                {
                    return false; // not an internet valid character is found
                }
            }
            return true;
        }
        /// <summary>
        /// The one-argument form treats the text as an e-mail address and so accepts byte 64.
        /// </summary>
        private bool CheckValidInternetCharacters(string @string)
        {
            return CheckValidInternetCharacters(@string, true);
        }

        /// <summary>
        /// Sets the step of a NumericUpDown from its current value, growing the step tenfold per
        /// tier.
        /// </summary>
        private void NumericUpDownSetIncrement(NumericUpDown numericUpDown) // this code has to appear in many forms, and cannot be shared from a class...
        {
            int numericUpDownValueLimit0 = 20;
            int numericIncrement0 = 1;
            int numericUpDownValueLimit1 = 200;
            int numericIncrement1 = 10;
            int numericUpDownValueLimit2 = 2000;
            int numericIncrement2 = 100;
            int numericUpDownValueLimit3 = 20000;
            int numericIncrement3 = 1000;
            int numericUpDownValueLimit4 = 200000;
            int numericIncrement4 = 10000;
            // Example: a value of 150 gets step 10, and 5000 gets step 1000. Values of 200000 or
            // more leave the step as it was.
            if (numericUpDown.Value < numericUpDownValueLimit0)
            {
                numericUpDown.Increment = numericIncrement0;
            }
            else if (numericUpDown.Value < numericUpDownValueLimit1)
            {
                numericUpDown.Increment = numericIncrement1;
            }
            else if (numericUpDown.Value < numericUpDownValueLimit2)
            {
                numericUpDown.Increment = numericIncrement2;
            }
            else if (numericUpDown.Value < numericUpDownValueLimit3)
            {
                numericUpDown.Increment = numericIncrement3;
            }
            else if (numericUpDown.Value < numericUpDownValueLimit4)
            {
                numericUpDown.Increment = numericIncrement4;
            }
        }

        /// <summary>
        /// Marks a changed label with the colour held in the colorChangedText field.
        /// </summary>
        private void ValidateLabelChange(Label label)
        {
            label.ForeColor = colorChangedText;
        }
        /// <summary>
        /// Only the drop-down calendar's title and text take the colour; the date shown in the
        /// control itself keeps its colour.
        /// </summary>
        private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
        {
            dateTimePicker.CalendarTitleForeColor = colorChangedText;
            dateTimePicker.CalendarForeColor = colorChangedText;
        }

        /// <summary>
        /// Trims spaces and strips leading "0" characters: "007" gives "7", "000" gives "", and
        /// "-05" stays "-05" because it starts with "-".
        /// </summary>
        private string RemoveInitialZeros(string @string)
        {
            @string = @string.Trim(); // remove spaces before working on integer
            int i = @string.Length;
            int j;
            for (j=0; j<i; j=j+1)
            {
                // The loop runs at most as many times as the trimmed length, and stops at the
                // first character that is not "0" or when the text is empty.
                if (@string.Length<=0 || @string.Substring(0, 1)!="0")
                {
                    break;
                }
                @string = @string.Substring(1, @string.Length - 1); // remove leading 0
            }
            return @string;
        }
    }
}
