using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class Form1 : Form
    {
        #region Show forms

        /// <summary>
        /// Opens one of the program's dialogs beside the main window, without blocking it. The
        /// dialog hides itself when done, and Activateform then finishes the action left in
        /// currentAction. A dialog that is already open is brought to the front.
        /// </summary>
        private void MakeFormVisible(Form form)
        {
            if (form.WindowState == FormWindowState.Minimized)
            {
                form.WindowState = FormWindowState.Normal;
            }
            form.Show();
            form.BringToFront();
            form.Focus();
        }

        /// <summary>
        /// Opens a dialog as MakeFormVisible does, placed in the middle of the main window.
        /// </summary>
        private void MakeDialogFormVisible(Form form)
        {
            if (form.Visible == false)
            {
                form.StartPosition = FormStartPosition.Manual;
                form.Location = new Point(this.Left + (this.Width - form.Width) / 2, this.Top + (this.Height - form.Height) / 2);
            }
            MakeFormVisible(form);
        }

        #endregion Show forms

        #region Wait form

        /// <summary>
        /// With millionBar false, increment is in thousandths of the bar, so 5 moves it 5000 units.
        /// The pause is increment ms (or increment/1000 when millionBar is true), clamped to 1..50
        /// and slept twice, so each call blocks the UI thread for 2 to 100 ms.
        /// </summary>
        private void WaitFormUpdate(int increment, string text, bool millionBar)
        {
            this.Cursor = Cursors.WaitCursor;

            short shortTime;
            if (millionBar == false)
            {
                shortTime = (short)increment;
            }
            else
            {
                // Cast to short after division; in the other branch an increment over 32767 wraps
                // to a negative value and is then clamped to 1.
                shortTime = (short)(increment / 1000);
            }

            if (shortTime < 1)
            {
                shortTime = 1;
            }
            else if (shortTime > 50)
            {
                shortTime = 50;
            }

            System.Threading.Thread.Sleep((int)shortTime);

            if (millionBar == false)
            {
                WaitForm.IncrementProgressBar(increment * 1000);
            }
            else
            {
                WaitForm.IncrementProgressBar(increment);
            }
            System.Threading.Thread.Sleep((int)shortTime);

            if (!string.IsNullOrEmpty(text))
            {
                WaitForm.Text = text;
            }
            WaitForm.Focus();
            WaitForm.Refresh();

            WaitForm.progressBar.Refresh();
        }

        private void WaitFormUpdate(int increment, string text)
        {
            WaitFormUpdate(increment, text, false);
        }

        private void WaitFormShow(bool cancelOption)
        {
            bool showCancelButton = true;

            if (cancelOption == showCancelButton)
            {
                WaitForm.buttonCancel.Visible = true;
            }
            else
            {
                WaitForm.buttonCancel.Visible = false;
            }

            WaitForm.Show();
            this.Cursor = Cursors.WaitCursor;
        }

        private void WaitFormShow()
        {
            WaitFormShow(false);
        }

        private void WaitFormHide()
        {
            try
            {
                this.Cursor = Cursors.Default;

                // When the dialog is already hidden, only the hide is repeated and the progress
                // bar is not reset.
                if (WaitForm.Visible == false)
                {
                    //Back to normal form
                    WaitForm.Hide();
                    WaitForm.Visible = false;

                }
                else
                {
                    System.Threading.Thread.Sleep(200); //Ok, this is insane...
                    WaitForm.Focus();
                    WaitForm.Refresh();
                    WaitForm.progressBar.Refresh();
                    System.Threading.Thread.Sleep(100);
                    WaitForm.IncrementProgressBar(1500);
                    System.Threading.Thread.Sleep(100);
                    WaitForm.Focus();
                    WaitForm.Refresh();
                    WaitForm.progressBar.Refresh();
                    System.Threading.Thread.Sleep(200);

                    //Back to normal form
                    WaitForm.Hide();
                    WaitForm.Visible = false;
                    this.Cursor = Cursors.Default;
                    WaitForm.ResetProgressBar();
                }
            }
            catch (Exception)
            {
                //Back to normal form
                WaitForm.Hide();
                WaitForm.Visible = false;
            }

            // A final check, in case the hide above did not take.
            if (WaitForm.Visible == true)
            {
                //Try again
                System.Threading.Thread.Sleep(500);
                //Back to normal form
                WaitForm.Hide();
                WaitForm.Visible = false;
            }

        }

        private void WaitFormUpdate(int increment)
        {
            WaitFormUpdate(increment, "", false);
        }

        private void WaitFormTopMost(bool topMost)
        {
            WaitForm.TopMost = topMost;
        }

        #endregion Wait form

        #region Conversions

        /// <summary>
        /// Date and time as SQL Server reads it whatever its language, for example
        /// "2024-03-01 14:05:09".
        /// </summary>
        private string ConvertToSqlDateTime(DateTime dateTime)
        {
            return dateTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The date alone, for example "2024-03-01".
        /// </summary>
        private string ConvertToSqlDate(DateTime dateTime)
        {
            return dateTime.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The time of day alone, for example "14:05:09".
        /// </summary>
        private string ConvertToSqlTime(DateTime dateTime)
        {
            return dateTime.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The title of the program's message boxes: the program's visible name.
        /// </summary>
        private string GetMessageTitle(string message)
        {
            return thisProgramName;
        }

        /// <summary>
        /// Reads a price typed or stored with ',' or '.' as the decimal sign; anything that is not
        /// a number gives 0.
        /// </summary>
        private double ConvertPriceFromStringToDouble(string price)
        {
            return Convert.ToDouble(GetDoubleFromString(price ?? "", true, double.MaxValue));
        }

        /// <summary>
        /// The international code (such as SEK) of the default currency, else of the first one,
        /// else "".
        /// </summary>
        private string GetDefaultCurrency()
        {
            if (currency == null || currency.Length == 0)
            {
                return "";
            }
            for (int i = 0; i < currency.Length; i++)
            {
                if (currency[i].Default)
                {
                    return currency[i].International;
                }
            }
            return currency[0].International;
        }

        /// <summary>
        /// Writes a price in the given currency's way (found by its international code, name or
        /// abbreviation; an unknown one uses the default currency): with round, rounded to the
        /// currency's Round (up or down if it says so); always with its number of decimals; with
        /// showCurrency, with its thousands divider and its code, abbreviation or name before or
        /// after the number.
        /// </summary>
        private string ConvertToPrice(string currencyName, string price, bool round, bool showCurrency)
        {
            Currencies thisCurrency = null;
            if (currency != null)
            {
                for (int i = 0; i < currency.Length && thisCurrency == null; i++)
                {
                    if (currency[i].International == currencyName || currency[i].Name == currencyName || currency[i].Abbreviation == currencyName)
                    {
                        thisCurrency = currency[i];
                    }
                }
                for (int i = 0; i < currency.Length && thisCurrency == null; i++)
                {
                    if (currency[i].Default)
                    {
                        thisCurrency = currency[i];
                    }
                }
            }
            if (thisCurrency == null)
            {
                thisCurrency = new Currencies();
            }

            double value = ConvertPriceFromStringToDouble(price);
            if (round && thisCurrency.Round > 0)
            {
                double steps = value / thisCurrency.Round;
                if (thisCurrency.RoundUp)
                {
                    steps = Math.Ceiling(steps);
                }
                else if (thisCurrency.RoundDown)
                {
                    steps = Math.Floor(steps);
                }
                else
                {
                    steps = Math.Round(steps, MidpointRounding.AwayFromZero);
                }
                value = steps * thisCurrency.Round;
            }

            short decimals = thisCurrency.Decimals < 0 ? (short)0 : thisCurrency.Decimals;
            value = Math.Round(value, decimals, MidpointRounding.AwayFromZero);
            NumberFormatInfo numberFormat = (NumberFormatInfo)CultureInfo.CurrentCulture.NumberFormat.Clone();
            string text;
            if (showCurrency && thisCurrency.Divider)
            {
                numberFormat.NumberGroupSeparator = thisCurrency.StringDivider;
                text = value.ToString("N" + decimals, numberFormat);
            }
            else
            {
                text = value.ToString("F" + decimals, numberFormat);
            }

            if (showCurrency)
            {
                string sign = thisCurrency.UseInternational ? thisCurrency.International : (thisCurrency.UseAbbreviation ? thisCurrency.Abbreviation : thisCurrency.Name);
                if (!string.IsNullOrEmpty(sign))
                {
                    text = thisCurrency.Suffix ? text + " " + sign : sign + " " + text;
                }
            }
            return text;
        }

        #endregion Conversions

        #region Text functions

        /// <summary>
        /// Only the digits of text, in their order.
        /// </summary>
        private string OnlyKeepNumbersInString(string text)
        {
            StringBuilder digits = new StringBuilder();
            foreach (char c in text ?? "")
            {
                if (c >= '0' && c <= '9')
                {
                    digits.Append(c);
                }
            }
            return digits.ToString();
        }

        /// <summary>
        /// text without its digits.
        /// </summary>
        private string RemoveAllNumbers(string text)
        {
            StringBuilder rest = new StringBuilder();
            foreach (char c in text ?? "")
            {
                if (c < '0' || c > '9')
                {
                    rest.Append(c);
                }
            }
            return rest.ToString();
        }

        private string RemoveNumbersFromString(string text)
        {
            return RemoveAllNumbers(text);
        }

        /// <summary>
        /// "true", "yes", "1" and "on" (any case, trimmed) are true; anything else is false.
        /// </summary>
        private bool GetBooleanFromString(string text)
        {
            string value = (text ?? "").Trim().ToLower();
            return value == "true" || value == "yes" || value == "1" || value == "on";
        }

        #endregion Text functions

        #region Settings file

        /// <summary>
        /// The rows of a text file in the program's encoding; a file that is missing or cannot be
        /// read gives no rows.
        /// </summary>
        private string[] GetStringArrayFromFile(string path)
        {
            try
            {
                if (File.Exists(path))
                {
                    return File.ReadAllLines(path, Encoding.GetEncoding(encodingCodePage));
                }
            }
            catch (Exception)
            {
            }
            return new string[0];
        }

        /// <summary>
        /// The value of a "key = value" row of a settings file's rows, as CheckForValueInArray
        /// writes them; the key is matched without regard to case, and a missing key gives "".
        /// </summary>
        private string GetValueFromArray(string[] rows, string parameter)
        {
            parameter = parameter.Trim().ToLower();
            for (int i = 0; i < rows.Length; i++)
            {
                int equals = rows[i].IndexOf('=');
                if (equals > 0 && rows[i].Substring(0, equals).Trim().ToLower() == parameter)
                {
                    return rows[i].Substring(equals + 1).Trim();
                }
            }
            return "";
        }

        #endregion Settings file

        #region Simple files

        /// <summary>
        /// Reads the one string that SaveSimpleStringToFile wrote to fileName in the BIN folder; a
        /// missing or unreadable file gives "".
        /// </summary>
        private string LoadSimpleStringToFile(string fileName)
        {
            try
            {
                using (BinaryReader binaryReader = new BinaryReader(new FileStream(binDirectory + fileName, FileMode.Open, FileAccess.Read)))
                {
                    return binaryReader.ReadString();
                }
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Writes one string to fileName in the BIN folder, replacing what it held. Returns false
        /// if the file cannot be written.
        /// </summary>
        private bool SaveSimpleStringToFile(string fileName, string value)
        {
            try
            {
                using (BinaryWriter binaryWriter = new BinaryWriter(new FileStream(binDirectory + fileName, FileMode.Create)))
                {
                    binaryWriter.Write(value);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion Simple files
    }
}
