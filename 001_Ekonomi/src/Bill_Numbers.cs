/*
 * Numeric and input helpers for the Bill form. They compute the round-off left between a price
 * including VAT and its parts, check byte by byte the characters allowed in web or email text,
 * pick step sizes for a NumericUpDown, mark changed controls with colorChangedText, and strip
 * leading zeros. The round-off reads the culture's decimal separator and reuses ConvertToPrice for
 * the price strings; the other helpers work only on their arguments and the shared colour field.
 */
using System;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class Bill : Form
    {
        /// <summary>
        /// Each value goes through ConvertToPrice, its separators are replaced with the culture's
        /// one, and it is parsed; the result is the including price minus the VAT and the excluding
        /// price. A nonzero result is moved 0.00001 further from zero, so 0.5 becomes 0.50001 and
        /// -0.5 becomes -0.50001.
        /// </summary>
        private double GetRoundOffValue (string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
        {
            bool boolTest = true;
            string strComma = "";
            double dlbReset;
            // Formatting 1.2 with the current culture shows whether it writes decimals with a
            // comma or a period.
            string test = System.Convert.ToString (1.2);

            if (test.Contains (",") == boolTest)
            {
                strComma = ",";
            }
            if (test.Contains (".") == boolTest)
            {
                strComma = ".";
            }

            dblVat      = System.Convert.ToDouble (ConvertToPrice (currency, dblVat.ToString(), false, false).Replace (",", strComma).Replace (".", strComma));
            dblPriceExcl = System.Convert.ToDouble (ConvertToPrice (currency, dblPriceExcl.ToString(), false, false).Replace (",", strComma).Replace (".", strComma));
            dlbReset     = System.Convert.ToDouble (ConvertToPrice (currency, dblPriceIncl.ToString(), true, false).Replace (",", strComma).Replace (".", strComma)) - dblVat - dblPriceExcl;

            if (dlbReset > 0)
            {
                dlbReset = dlbReset + 0.00001;
            }
            else if (dlbReset < 0)
            {
                dlbReset = dlbReset - 0.00001;
            }

            return dlbReset;
        }

        /// <summary>
        /// Checks each ASCII byte of the string against the allowed values and returns false at the
        /// first byte not listed; byte 64 passes only when email is true. An empty string returns
        /// true.
        /// </summary>
        bool CheckValidInternetCharacters (string @string, bool email)
        {
            bool boolReset = true;
            byte chr;
            byte [] array = System.Text.Encoding.ASCII.GetBytes (@string);
            int dlbReset, dlbAll;

            for (dlbReset = 0, dlbAll = array.Length; dlbReset < dlbAll; dlbReset++)
            {
                chr = array [dlbReset];

                if (chr == 46)
                {
                }
                else if (chr > 64 && chr < 91)
                {
                }
                else if (chr > 96 && chr < 123)
                {
                }
                else if (chr > 47 && chr < 58)
                {
                }
                else if (chr == 33)
                {
                }
                else if (chr > 34 && chr < 40)
                {
                }
                else if (chr == 42)
                {
                }
                else if (chr == 43)
                {
                    //+
                }
                else if (chr == 45)
                {
                    //-
                }
                else if (chr == 47)
                {
                    ///
                }
                else if (chr == 61)
                {
                    //=
                }
                else if (chr == 63)
                {
                    //?
                }
                else if (chr == 64)
                {
                   if (email != boolReset)
                    {
                        return false;
                   }
                }
                else if (chr > 93 && chr < 97)
                {
                    //[ \ ] ^ _ ` 
                }
                else if (chr > 122 && chr < 127)
                {
                    //{ | } ~
                }
                else if (chr == 140)
                {
                    //Œ
                }
                else if (chr == 142)
                {
                }
                else if (chr == 156)
                {
                    //œ
                }
                else if (chr == 158)
                {
                }
                else if (chr == 159)
                {
                }
                else if (chr > 191)
                {
                }
                else
                {
                    return false;
                }  
            }

            return true;
        }

        /// <summary>
        /// Defaults to email mode, so byte 64 is allowed.
        /// </summary>
        private bool CheckValidInternetCharacters(string @string)
        {
            return CheckValidInternetCharacters (@string, true);
        }

        /// <summary>
        /// Picks the step from the current value: 1 below 20, 10 below 200, and so on up to 10000
        /// below 200000. At 200000 or more the increment is left as it was. Example: a value of 150
        /// steps by 10.
        /// </summary>
        private void NumericUpDownSetIncrement (NumericUpDown numericUpDown)
        {
            int intFrom = 20;
            int intIncrement = 1;
            int intFrom2 = 200;
            int intIncrement2 = 10;
            int intFrom3 = 2000;
            int intIncrement3 = 100;
            int intFrom4 = 20000;
            int intIncrement4 = 1000;
            int intFrom5 = 200000;
            int intIncrement5 = 10000;
            
            if (numericUpDown.Value< intFrom)
            {
                numericUpDown.Increment = intIncrement;
            }
            else if (numericUpDown.Value < intFrom2)
            {
                numericUpDown.Increment = intIncrement2;
            }
            else if (numericUpDown.Value < intFrom3)
            {
                numericUpDown.Increment = intIncrement3;
            }
            else if (numericUpDown.Value < intFrom4)
            {
                numericUpDown.Increment = intIncrement4;
            }
            else if (numericUpDown.Value < intFrom5)
            {
                numericUpDown.Increment = intIncrement5;
            }
        }

        private void ValidateLabelChange (Label label)
        {
            label.ForeColor = colorChangedText;
        }

        /// <summary>
        /// The date picker gets colorChangedText on both its calendar title and its calendar text.
        /// </summary>
        private void ValidateDateTimePickerChange (DateTimePicker dateTimePicker)
        {
            dateTimePicker.CalendarTitleForeColor = colorChangedText;
            dateTimePicker.CalendarForeColor = colorChangedText;
        }

        /// <summary>
        /// Trims, then drops leading zeros one at a time, so " 0070 " gives "70" and "000" gives
        /// "". The loop is bounded by the trimmed length.
        /// </summary>
        private string RemoveInitialZeros (string @string)
        {
            @string = @string.Trim();
            int intReset, intMax;
            intMax = @string.Length;

            for (intReset = 0; intReset < intMax; intReset++)
            {
                if (@string.Length > 0)
                {
                    if (@string.Substring (0, 1) == "0")
                    {
                        @string = @string.Substring (1, @string.Length - 1);
                    }
                    else
                    {
                        break;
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
