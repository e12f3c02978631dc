using System;
using System.Data.SqlClient;
using System.Threading;
using System.Collections.Generic;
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
            // Windows activates a form within Show, so its Activated has run when the caller goes on to fill it; under
            // Mono it comes with the window manager's answer, which is waited for here a short while.
            bool activated = form.Visible;
            EventHandler onActivated = (sender, e) => activated = true;
            form.Activated += onActivated;
            form.Show();
            form.BringToFront();
            form.Focus();
            for (int i = 0; i < 20 && !activated; i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            form.Activated -= onActivated;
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

/// <summary>
        /// Shows the dialog for roughly milliseconds plus the update pauses. 500 gives 50 steps of
        /// 5 units, each at least 10 ms plus two update sleeps.
        /// </summary>
        private void WaitFormPause(int milliseconds, string text)
        {
            int time;
            int timeTemp = milliseconds / 10;

            WaitFormShow();
            WaitFormUpdate(1, text);
            if (0 < timeTemp)
            {
                time = timeTemp;
                do
                {
                    WaitFormUpdate(5, "");

                    System.Threading.Thread.Sleep(10);
                    time--;
                } while (time > 0);
            }
            WaitFormHide();
        }

        private void WaitFormTopMost(bool topMost)
        {
            WaitForm.TopMost = topMost;
        }

        #endregion Wait form

        #region Connection attempts

        /// <summary>
        /// Pauses longer for each failed attempt: 0.5 s, then 2 s for 1-2 and 4 s for 3-4. From 5
        /// on it pauses 5 s and shows an error box titled with the attempt number. critical is not
        /// used.
        /// </summary>
        private void SqlConnectionError(SqlException exception, short attempt, bool critical)
        {
            if (attempt == 0)
            {
                short temp = 0;
                WaitFormPause(500, temp + ": Provar att ansluta till databasen...");
            }
            else if (attempt == 1 || attempt == 2)
            {
                short temp = attempt;
                WaitFormPause(2000, temp + ": Provar att ansluta till databasen...");
            }
            else if (attempt == 3 || attempt == 4)
            {
                short temp = attempt;
                WaitFormPause(4000, temp + ": Provar att ansluta till databasen...");
            }
            else
            {
                // A negative attempt reaches this branch with an empty message, so the box is
                // shown blank.
                string messageString = "";

                if (attempt > 4)
                {
                    short temp2 = attempt;

                    WaitFormPause(5000, temp2 + ": Provar att ansluta till databasen...");

                    string dataBaseErrorString;
                    dataBaseErrorString = exception.Message;

                    string textString;

                    // SQL Server error 4064 means the login's default database could not be
                    // opened.
                    if (exception.Number == 4064)
                    {
                        int temp3;
                        temp3 = exception.Number;
                        textString = "Kunde inte ansluta till databasen. Detta beror antagligen på att databasen används av ett annat program. " + temp3;
                    }
                    else
                    {
                        int temp3;
                        temp3 = exception.Number;
                        textString = "Kunde inte ansluta till databasen." + temp3;
                    }

                    messageString = textString + "\n\r\n\rSQL felmeddelande:\n\r\"" + dataBaseErrorString + "\"";
                }

                int dataBaseErrorNumberInteger = attempt;

                MessageBox.Show(messageString, dataBaseErrorNumberInteger.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
        }

        /// <summary>
        /// Retries Open until it succeeds or connectionAttempt reaches maxConnectionAttempt. The
        /// counter is a field and is reset only on success, so after a run that gives up, later
        /// calls return false at once without trying.
        /// </summary>
        private bool TryToConnect(SqlConnection connection, bool critical)
        {
            while (connectionAttempt < maxConnectionAttempt)
            {
                try
                {
                    connection.Open();
                    connectionAttempt = 0;
                    return true;
                }
                catch (SqlException exception)
                {
                    connectionAttempt = (short)(connectionAttempt + 1);
                    try
                    {
                        connection.Close();
                    }
                    catch (SqlException)
                    {
                    }
                    SqlConnectionError(exception, connectionAttempt, critical);
                }
            }

            return false;
        }

        #endregion Connection attempts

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

        private string GetMessageTitle(string text) {
            if (text.Contains("?")) {
                //Förfrågan, Inquiry, Spørsmål, Forespørgsel
                if (selectedLanguage == "en") {
                    return "Inquiry";
                } else if (selectedLanguage == "no") {
                    return "Forespørsel";
                } else if (selectedLanguage == "de") {
                    return "Forespørgsel";
                } else if (selectedLanguage == "fi") {
                    return "Tiedustelu";
                } else {
                    return "Förfrågan";
                }
            } else {
                //Meddelande, Notice, Melding, Besked
                if (selectedLanguage == "en") {
                    return "Message";
                } else if (selectedLanguage == "no") {
                    return "Melding";
                } else if (selectedLanguage == "de") {
                    return "Beskjed";
                } else if (selectedLanguage == "fi") {
                    return "Viesti";
                } else {
                    return "Meddelande";
                }
            }
        }

        /// <summary>
        /// Reads a price typed or stored with ',' or '.' as the decimal sign, with its exponent if
        /// it has one (a double's text such as 1E-05); anything that is not a number gives 0.
        /// </summary>
        private double ConvertPriceFromStringToDouble(string price)
        {
            double value;
            if (double.TryParse((price ?? "").Replace(",", "."), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                return value;
            }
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

        private string EnsureIntStringLength(string @string, short length) {
            return EnsureIntStringLength(@string, length, false);
        }

        private string EnsureIntStringLength(string @string, short length, bool insertInBeginning ) {
            int x;
            int intStringLength = length;

            if (@string.Length > intStringLength) {
                intStringLength = length;
                @string = @string.Substring(0, intStringLength);
            }

            x = length;
            if (@string.Length < x) {
                x = length;
                if (@string.Length < x) {
                    do {
                        if (insertInBeginning == false) {
                            @string = @string + "0";
                        } else {
                            @string = "0" + @string;
                        }	    
                    }
                    while (@string.Length < x);
                }
            }

            return @string;
        }

        #endregion Text functions

        #region Settings file

        private string[] GetStringArrayFromFile(string fileName) {
            FileStream fileStream = null;
            string[] retStrArr;
            string OutString;

            int x;
            List<string> tempListString = new List<string>();

            System.Text.Encoding enc = System.Text.Encoding.GetEncoding(1252); //Windows-encoding för svenska

            try {
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);

            } catch (Exception) {
            }

            for (x = 0; x < 2; x++) {
                try {
                    StreamReader streamReader = new StreamReader(fileStream, enc);

                    OutString = "";

                    while (true) {
                        OutString = streamReader.ReadLine();
                        if (!(OutString != null)) {
                            break;
                        }
                        tempListString.Add(OutString);
                    }
                    fileStream.Close();
                    retStrArr = tempListString.ToArray();
                    return retStrArr;

                } catch (EndOfStreamException) {
                    retStrArr = tempListString.ToArray();
                    return retStrArr;
                } catch (FileNotFoundException) {
                    return new string[0];
                } catch (Exception) {
                    try {
                        fileStream.Close();
                    } catch (Exception) {
                    }
                    Thread.Sleep(200);
                } finally {
                    if (fileStream != null) {
                        fileStream.Close();
                    }
                }
            }
            return new string[0];
        }

        private string GetValueFromArray(string[] stringArray, string parameter) {
            parameter = parameter.ToLower();
            int x = 0;

            if (x < stringArray.Length) {
                short z;
                do {
                    if (stringArray[x].ToLower().Contains(parameter)) {
                        z = 0;
                        if (z < stringArray[x].Length) {
                            do {
                                if (stringArray[x].Substring(z, 1) == "=" && stringArray[x].ToLower().Substring(0, z).Trim() == parameter.Trim()) {
                                    return stringArray[x].Substring(z + 1, stringArray[x].Length - z - 1).Trim();
                                }
                                z = (short)(z + 1);
                            }
                            while (z < stringArray[x].Length);
                        }
                    }
                    x = x + 1;
                }
                while (x < stringArray.Length);
            }

            return "";
        }

        private string GetSelectedLanguage() {
            string retLanguage;
            string[] fileToArray;

            fileToArray = GetStringArrayFromFile(mainDirectory + "language.txt");

            retLanguage = GetValueFromArray(fileToArray, "language");

            retLanguage = retLanguage.Trim().ToLower();

            if (retLanguage != "se" && retLanguage != "de" && retLanguage != "fi" && retLanguage != "en" && retLanguage != "no") {
                if (retLanguage.Contains("eng")) {
                    return "en";
                } else if (retLanguage.Contains("fi") || retLanguage.Contains("suo")) {
                    return "fi";
                } else if (retLanguage.Contains("no")) {
                    return "no";
                } else if (retLanguage.Contains("da") || retLanguage.Contains("dk") || retLanguage.Contains("de")) {
                    return "de";
                } else {
                    return "se";
                }
            } else {
                return retLanguage;
            }

        }

        #endregion Settings file

        #region Encrypted values in files

        // The stored form of values in the program's own files, as UserSettings' XEnCryptString.

        /// <summary>
        /// The form a value is stored in in the settings files: as UserSettings' XEnCryptString, the text itself.
        /// </summary>
        private string EnCryptString(string word) {
            return word;
        }

        /// <summary>
        /// Reverses EnCryptString.
        /// </summary>
        private string DeCryptString(string word) {
            return word;
        }

        /// <summary>
        /// A boolean in the stored form of EnCryptString ("True" or "False").
        /// </summary>
        private string EnCryptBool(bool boolvalue) {
            return EnCryptString(boolvalue.ToString());
        }

        /// <summary>
        /// Reverses EnCryptBool; anything but "True" (any case) reads as false.
        /// </summary>
        private bool DeCryptBool(string encryptedText) {
            return string.Equals(DeCryptString(encryptedText), "True", StringComparison.OrdinalIgnoreCase);
        }

        #endregion Encrypted values in files

        #region Current user and connection

        /// <summary>
        /// Reads the user name and password from UI.tmp in tempDirectory, in the same order they
        /// were written. A missing file returns false at once. Any other failure, such as the file
        /// being locked, is retried up to 5 times with 500 ms between attempts. After that the
        /// failure is logged and false is returned.
        /// </summary>
        private Boolean LoadCurrentUser()
        {
            // ProcessStart is called once, before the loop. The finally block below calls
            // ProcessStop on every pass, including the pass that returns.
            ProcessStart();
            int i = 0;
            int j = 5;
            while (i < j)
            {
                FileStream fileStream = null;
                try
                {
                    using (fileStream = new FileStream(tempDirectory + "UI.tmp", FileMode.Open, FileAccess.Read))
                    {
                        BinaryReader br = new BinaryReader(fileStream);
                        // Two encrypted strings are read in a fixed order: the user name, then the
                        // password. A short file throws EndOfStreamException, which is retried
                        // like a lock.
                        this.currentUserName = DeCryptString(br.ReadString());
                        this.currentUserPassword = DeCryptString(br.ReadString());
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    try
                    {
                        // fileStream is null when the constructor itself threw. The resulting
                        // NullReferenceException is swallowed here.
                        fileStream.Close();
                    }
                    catch
                    {
                        // ignored
                    }
                    // A missing file is the normal "nothing stored" case, so retrying it would
                    // only add a 2.5 second delay.
                    if (ex is FileNotFoundException)
                    {
                        return false;
                    }
                    System.Threading.Thread.Sleep(500);
                }
                finally
                {
                    ProcessStop();
                }
                i += 1;
            }
            System.DateTime DateAndTime = System.DateTime.Now;
            SaveErrorLogEntry(DateAndTime, "The user could not be loaded", "");
            return false;
        }

        /// <summary>
        /// Overwrites CI.tmp with the encrypted connection name. FileMode.Create truncates any
        /// earlier content. Up to 5 attempts are made, 500 ms apart, and false is returned only
        /// after all of them fail.
        /// </summary>
        private Boolean SaveCurrentConnection(string connectionName)
        {
            int i = 0;
            int j = 5;
            FileStream fileStream = null;
            while (i < j)
            {
                try
                {
                    using (fileStream = new FileStream(tempDirectory + "CI.tmp", FileMode.Create))
                    {
                        BinaryWriter bw = new BinaryWriter(fileStream);
                        // Only one string is stored. LoadCurrentConnection reads back exactly one
                        // string.
                        bw.Write(EnCryptString(connectionName));
                    }
                    return true;
                }
                catch
                {
                    try
                    {
                        fileStream.Close();
                    }
                    catch
                    {
                        // ignored
                    }
                    System.Threading.Thread.Sleep(500);
                }
                i += 1;
            }
            // The using block has already disposed the stream, so this extra Close only matters if
            // the loop ended with a stream still assigned. Errors from it are ignored.
            try
            {
                fileStream.Close();
            }
            catch
            {
                // ignored
            }
            System.DateTime DateAndTime = System.DateTime.Now;
            SaveErrorLogEntry(DateAndTime, "The connection could not be saved", "");
            return false;
        }

        /// <summary>
        /// Overwrites UI.tmp with the encrypted user name and password, in the order
        /// LoadCurrentUser reads them. Up to 5 attempts are made, 500 ms apart, and false is
        /// returned only after all of them fail.
        /// </summary>
        private Boolean SaveCurrentUser(string userName, string password)
        {
            int i = 0;
            int j = 5;
            while (i < j)
            {
                try
                {
                    using (FileStream fileStream = new FileStream(tempDirectory + "UI.tmp", FileMode.Create))
                    {
                        BinaryWriter bw = new BinaryWriter(fileStream);
                        bw.Write(EnCryptString(userName));
                        bw.Write(EnCryptString(password));
                    }
                    return true;
                }
                catch
                {
                    System.Threading.Thread.Sleep(500);
                }
                i += 1;
            }
            System.DateTime DateAndTime = System.DateTime.Now;
            SaveErrorLogEntry(DateAndTime, "The user could not be saved", "");
            return false;
        }

        #endregion Current user and connection

        #region Controls

        /// <summary>
        /// Keeps only what a price may hold (digits, one ',' or '.', a leading '-') while the user
        /// types in a price box; the caret stays where it was.
        /// </summary>
        private void PriceTextChanged(TextBox textBox)
        {
            string text = GetDoubleFromString(textBox.Text, true);
            if (text != textBox.Text)
            {
                int caret = textBox.SelectionStart - (textBox.Text.Length - text.Length);
                textBox.Text = text;
                textBox.SelectionStart = Math.Max(0, Math.Min(caret, text.Length));
            }
        }

        /// <summary>
        /// Shows the control's whole text as its tooltip, so a text too long for its box can be
        /// read.
        /// </summary>
        private void SetControlToolTip(Control control)
        {
            toolTip.SetToolTip(control, control.Text);
        }

        /// <summary>
        /// Selects the whole value of a text box, so a click and typing replace it.
        /// </summary>
        private void SelectValueInTextBox(TextBox textBox)
        {
            textBox.SelectAll();
        }

        /// <summary>
        /// The offer shows what the database holds: its fields in the saved colour and both save
        /// buttons off until the user changes something again (OfferTextBoxChanged); the note and
        /// comment buttons are on while an offer is loaded, as StockSaved sets the stock's.
        /// </summary>
        private void OfferSaved()
        {
            comboBoxOfferYourReference.ForeColor = colorSavedText;
            comboBoxOfferOurReference.ForeColor = colorSavedText;
            comboBoxOfferDelivery.ForeColor = colorSavedText;
            labelOfferDate.ForeColor = colorSavedText;
            labelOfferDueDate.ForeColor = colorSavedText;
            labelOfferDeliveryDate.ForeColor = colorSavedText;
            textBoxOfferTitle.ForeColor = colorSavedText;
            textBoxOfferText.ForeColor = colorSavedText;
            checkBoxOfferFinalised.ForeColor = colorSavedText;
            checkBoxOfferTerminated.ForeColor = colorSavedText;

            if (!string.IsNullOrEmpty(currentOffer))
            {
                buttonOfferComment.Enabled = true;
                buttonOfferNote.Enabled = true;
            }
            else
            {
                buttonOfferComment.Enabled = false;
                buttonOfferNote.Enabled = false;
            }
            buttonOfferSaveNew.Enabled = false;
            buttonOfferSaveChanges.Enabled = false;
        }

        /// <summary>
        /// Loads the offer of the list's selected row; the rows show the offer's number, as
        /// OfferListUpdate fills them.
        /// </summary>
        private void SelectOffer(ListView listView)
        {
            for (int i = 0; i < listView.Items.Count; i++)
            {
                if (listView.Items[i].Selected == true)
                {
                    LoadSelectedOffer("Offer.Number = '" + listView.Items[i].Text.Replace("'", "''") + "'");
                    break;
                }
            }
        }

        #endregion Controls

        #region Files

        /// <summary>
        /// Removes a temporary file; one that is missing or in use is left as it is.
        /// </summary>
        private void DeleteFile(string path)
        {
            try
            {
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion Files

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
