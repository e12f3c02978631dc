/*
 * Checks and tidies e-mail address lists for the EmailView form, next to small shared helpers for
 * language, message titles, prices and digits. ValidateEmailInTextBox splits a text box's text at
 * ';', tests each address with CheckValidEmailAddress, and colours the box with colorSavedText or
 * colorInvalidText. GetProperEmailAddressList turns any mix of ',', ';', tab and space separators
 * into one " ; "-joined list without repeats. SelectWordInTextBox selects the address around the
 * caret, using the same separator characters. The colour fields and the strStandard_ texts are
 * shared form state that these methods read but never set.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Threading;
using System.Data.SqlClient;
using System.Globalization;
using System.Management;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Ekonomi
{
    /// <summary>
    /// Members that the other pieces of EmailView use: fields and nested classes as the other forms
    /// declare them, and the helpers the pieces call.
    /// </summary>
    public partial class EmailView : Form
    {
        /// <summary>
        /// Reverses EnCryptString.
        /// </summary>
        private string DeCryptString(string text)
        {
            return text;
        }
        /// <summary>
        /// The form a value is stored in in the settings files: as UserSettings' XEnCryptString, the text itself.
        /// </summary>
        private string EnCryptString(string text)
        {
            return text;
        }
        /// <summary>
        /// The language code the texts are chosen by, from the user interface culture: "en",
        /// "no", "de" (the Danish texts) or "fi"; any other culture gives "", the Swedish texts.
        /// </summary>
        private string GetSelectedLanguage()
        {
            // Only the two-letter part of the culture counts, so "nb-NO" and "nn-NO" both give
            // "no", while "sv-SE" and "sv-FI" both fall to the default.
            switch (System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
            {
                case "en": return "en";
                case "nb": case "nn": case "no": return "no";
                case "da": return "de";
                case "fi": return "fi";
                default: return "";
            }
        }
        /// <summary>
        /// The title of a message box for the given text: a question gets the question title,
        /// anything else the message title, in the selected language.
        /// </summary>
        private string GetMessageTitle(string message)
        {
            // Trailing blanks are trimmed first, so "Delete the entry? " still gets the question
            // title; null gets the plain message title.
            if (message != null && message.TrimEnd().EndsWith("?"))
            {
                return strStandard_QuestionMessage;
            }
            return strStandard_Message;
        }
        /// <summary>
        /// A price as text with two decimals in the current culture, read with either ',' or '.'
        /// as decimal sign (text that is no number counts as 0). roundOff rounds to whole units,
        /// as a bill's total to pay is rounded; showCurrency adds the currency after the amount.
        /// </summary>
        private string ConvertToPrice(string currency, string price, bool roundOff, bool showCurrency)
        {
            // Both ',' and '.' are turned into the culture's own decimal sign before parsing, so
            // "12,5" and "12.5" read alike; text holding both signs, such as "1,234.5", then has
            // two decimal signs and reads as 0.
            string separator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            double value;
            if (!double.TryParse((price ?? "").Trim().Replace(",", separator).Replace(".", separator), out value))
            {
                value = 0;
            }
            // Rounding is away from zero: with roundOff, "12.5" becomes 13 and is shown as "13.00"
            // in the culture's format, and "-12.5" becomes -13.
            value = Math.Round(value, roundOff ? 0 : 2, MidpointRounding.AwayFromZero);
            string text = value.ToString("0.00");
            if (showCurrency)
            {
                text += " " + currency;
            }
            return text;
        }
        /// <summary>
        /// The digits of the text, in order; every other character is dropped.
        /// </summary>
        private string OnlyKeepNumbersInString(string text)
        {
            System.Text.StringBuilder digits = new System.Text.StringBuilder();
            // A null text is read as empty and gives "".
            foreach (char c in text ?? "")
            {
                // Only the ASCII digits 0 to 9 are kept, so digits from other scripts are dropped
                // too.
                if (c >= '0' && c <= '9')
                {
                    digits.Append(c);
                }
            }
            return digits.ToString();
        }
        private void SelectWordInTextBox(TextBox textBox)
        {
            // An empty box is left alone and does not get the focus.
            if (!string.IsNullOrEmpty(textBox.Text)) {
                int num = textBox.SelectionStart;
                int num2 = 0;
                int num3 = 0;
                int num4 = num;
                if (num >= 0) {
                    do {
                        // Walks back from the caret to the nearest separator; the word starts just
                        // after it, or at 0 when none is found or the caret stands on the last
                        // character or after it.
                        if (num < textBox.Text.Length - 1 && (textBox.Text.Substring(num4, 1) == " " || textBox.Text.Substring(num4, 1) == "," || textBox.Text.Substring(num4, 1) == ";" || textBox.Text.Substring(num4, 1) == "\t")) {
                            num2 = num4 + 1;
                            break;
                        }
                        num4 = num4 - 1;
                    }
                    while (num4 >= 0);
                }
                num4 = num;
                // Walks forward to the next separator, which ends the word; with none found before
                // the last character, the word runs to the end of the text.
                if (num < textBox.Text.Length - 1) {
                    do {
                        if (textBox.Text.Substring(num4, 1) == " " || textBox.Text.Substring(num4, 1) == "," || textBox.Text.Substring(num4, 1) == ";" || textBox.Text.Substring(num4, 1) == "\t") {
                            num3 = num4;
                            break;
                        } else {
                            num3 = textBox.Text.Length;
                        }
                        num4 = num4 + 1;
                    }
                    while (num4 < textBox.Text.Length - 1);
                }
                if (num2 >= 0) {
                    int num5 = num3 - num2;
                    // With the caret at the very end neither scan runs, the length is 0, and the
                    // old selection stays.
                    if (num5 > 0) {
                        textBox.SelectionStart = num2;
                        textBox.SelectionLength = num5;
                    }
                }
                textBox.Focus();
            }
        }
        /// <summary>
        /// Returns the addresses of a list written with any of ',', ';', tab or space between them,
        /// each once, joined by " ; "; blank input gives "".
        /// </summary>
        private string GetProperEmailAddressList(string emailAddresses)
        {
            if (string.IsNullOrEmpty(emailAddresses.Trim())) {
                return "";
            }
            // Every separator becomes a space, so a single split at spaces is enough for mixed
            // lists.
            emailAddresses = emailAddresses.Replace(",", " ");
            emailAddresses = emailAddresses.Replace(";", " ");
            emailAddresses = emailAddresses.Replace("\t", " ");
            string text = "";
            string[] words = GetWords(emailAddresses, " ");
            short num = 0;
            while (num < words.Length) {
                // Blank words, from separators next to each other, are skipped.
                if (words[num].Trim() != "") {
                    bool duplicate = false;
                    short num2 = 0;
                    while (num2 < num) {
                        if (words[num] == words[num2] && num != num2) {
                            duplicate = true;
                            break;
                        }
                        num2 = (short)(num2 + 1);
                    }
                    if (!duplicate) {
                        if (text != "") {
                            text += " ; ";
                        }
                        text += words[num];
                    }
                }
                num = (short)(num + 1);
            }
            return text;
        }
        /// <summary>
        /// Colours the box: the saved colour for empty text or for ';'-separated addresses that all
        /// pass CheckValidEmailAddress and number no more than max, the invalid colour otherwise.
        /// </summary>
        private void ValidateEmailInTextBox(TextBox textBox, short max)
        {
            string text = textBox.Text;
            if (string.IsNullOrEmpty(text.Trim())) {
                textBox.ForeColor = colorSavedText;
                return;
            }
            text = text.Replace(" ", "");
            string[] words = GetWords(text, ";");
            short num = (short)0;
            for (int i = 0; i < words.Length; i++)
            {
                if (words[i].Trim() != "")
                {
                    num = (short)((int)num + 1);
                    if (!CheckValidEmailAddress(words[i]))
                    {
                        textBox.ForeColor = colorInvalidText;
                        return;
                    }
                }
            }
            if (max != (short)0 && num > max)
            {
                textBox.ForeColor = colorInvalidText;
                return;
            }
            textBox.ForeColor = colorSavedText;
        }

        private void ValidateEmailInTextBox(TextBox textBox)
        {
            // Passes 0, so any number of valid addresses is accepted.
            ValidateEmailInTextBox(textBox, 0);
        }
        /// <summary>
        /// Shows the control's changed text as its tool tip, so a long value can be read whole.
        /// </summary>
        private void SetControlToolTip(ToolTip toolTip, Control control)
        {
            toolTip.SetToolTip(control, control.Text);
        }
    
        /// <summary>
        /// Checks an address by simple rules: no listed special character, exactly one '@', a
        /// domain of at least two dot-separated parts, and no empty part on either side.
        /// </summary>
        private bool CheckValidEmailAddress(string email)
        {
            string str = "";
            email = email.Replace(" ", str).Replace("\t", str).Replace(",", ".");
            if (email.Length < 6) {
                return false;
            }
            if (!email.Contains(".")) {
                return false;
            }
            if (email.Contains("<")) {
                return false;
            }
            if (email.Contains(">")) {
                return false;
            }
            if (email.Contains("|")) {
                return false;
            }
            if (email.Contains("#")) {
                return false;
            }
            if (email.Contains("&")) {
                return false;
            }
            if (email.Contains("(")) {
                return false;
            }
            if (email.Contains(")")) {
                return false;
            }
            if (email.Contains("{")) {
                return false;
            }
            if (email.Contains("}")) {
                return false;
            }
            if (email.Contains("[")) {
                return false;
            }
            if (email.Contains("]")) {
                return false;
            }
            if (email.Contains("!")) {
                return false;
            }
            if (email.Contains("%")) {
                return false;
            }
            if (email.Contains("*")) {
                return false;
            }
            if (email.Contains("§")) {
                return false;
            }
            if (email.Contains("½")) {
                return false;
            }
            if (email.Contains(";")) {
                return false;
            }
            if (email.Contains("/")) {
                return false;
            }
            if (email.Contains(":")) {
                return false;
            }
            if (email.Contains("¤")) {
                return false;
            }
            if (email.Contains("+")) {
                return false;
            }
            if (email.Contains("?")) {
                return false;
            }
            if (email.Contains("^")) {
                return false;
            }
            if (email.Contains("'")) {
                return false;
            }
            if (email.Contains("\"")) {
                return false;
            }
            // Exactly two pieces means exactly one '@'; none or several give false.
            if (email.Split('@').Length == 2) {
                string[] array = email.Split('@')[0].Split('.');
                string[] array2 = email.Split('@')[1].Split('.');
                // The domain needs a dot: "a@bcdef" fails here.
                if (array2.Length < 2) {
                    return false;
                }
                short num = 0;
                while (num < array2.Length) {
                    if (array2[num] == str) {
                        return false;
                    }
                    num = (short)(num + 1);
                }
                short num2 = 0;
                while (num2 < array.Length) {
                    if (array[num2] == str) {
                        return false;
                    }
                    num2 = (short)(num2 + 1);
                }
                return true;
            }
            return false;
        }
    }
}
