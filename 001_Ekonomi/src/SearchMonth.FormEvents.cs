using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace Ekonomi
{
    /// <summary>
    /// The designer, fields and helpers that the other pieces of SearchMonth use; the fields have
    /// the type and start value they have in the other forms.
    /// </summary>
    public partial class SearchMonth : Form
    {
        public SearchMonth()
        {
            InitializeComponent();
            // Dispose disposes timerWait, which no piece creates.
            timerWait = new System.Windows.Forms.Timer();
        }

        /// <summary>
        /// Hides the form, so that its owner can show the same instance again.
        /// </summary>
        public void CloseForm()
        {
            formOpen = false;
            this.Visible = false;
        }

        /// <summary>
        /// Formats a price as the named currency of the settings shows it: with its number of
        /// decimals and, when round is true, rounded to its Round step (up or down where RoundUp or
        /// RoundDown is set); showCurrency adds its abbreviation before or after (Suffix). An
        /// unknown currency formats with two decimals.
        /// </summary>
        private string ConvertToPrice(string currencyName, string price, bool round, bool showCurrency)
        {
            double value;
            if (!double.TryParse((price ?? "").Replace(",", ".").Replace(" ", ""), NumberStyles.Any, CultureInfo.InvariantCulture, out value))
            {
                value = 0;
            }
            Currencies found = null;
            if (currency != null)
            {
                foreach (Currencies c in currency)
                {
                    if (c != null && (c.Name == currencyName || c.Abbreviation == currencyName || c.International == currencyName))
                    {
                        found = c;
                        break;
                    }
                }
            }
            int decimals = found == null ? 2 : Math.Max((int)found.Decimals, 0);
            if (round && found != null && found.Round > 0)
            {
                double steps = value / found.Round;
                steps = found.RoundUp ? Math.Ceiling(steps) : found.RoundDown ? Math.Floor(steps) : Math.Round(steps, MidpointRounding.AwayFromZero);
                value = steps * found.Round;
            }
            string text = Math.Round(value, decimals, MidpointRounding.AwayFromZero).ToString("F" + decimals);
            if (showCurrency && found != null)
            {
                text = found.Suffix ? text + " " + found.Abbreviation : found.Abbreviation + " " + text;
            }
            return text;
        }

        /// <summary>
        /// The form a value is stored in in the settings files: as UserSettings' XEnCryptString, the text itself.
        /// </summary>
        private static string EnCryptString(string word)
        {
            return word;
        }

        /// <summary>
        /// Reverses EnCryptString.
        /// </summary>
        private static string DeCryptString(string word)
        {
            return word;
        }

        /// <summary>
        /// The caption of a message box, picked from its text: a question (ending in "?") gets
        /// strStandard_QuestionMessage, any other text strStandard_Message.
        /// </summary>
        private string GetMessageTitle(string message)
        {
            if (message != null && message.TrimEnd().EndsWith("?"))
            {
                return strStandard_QuestionMessage;
            }
            return strStandard_Message;
        }

        /// <summary>
        /// The language code the texts are chosen by, from the user interface culture: "en",
        /// "no", "de" (the Danish texts) or "fi"; any other culture gives "", the Swedish texts.
        /// </summary>
        private string GetSelectedLanguage()
        {
            switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
            {
                case "en": return "en";
                case "nb": case "nn": case "no": return "no";
                case "da": return "de";
                case "fi": return "fi";
                default: return "";
            }
        }

        /// <summary>
        /// Returns the digits of the text in their order; every other character is dropped.
        /// </summary>
        private string OnlyKeepNumbersInString(string text)
        {
            string numbers = "";
            foreach (char c in text ?? "")
            {
                if (c >= '0' && c <= '9')
                {
                    numbers += c;
                }
            }
            return numbers;
        }

        /// <summary>
        /// Lets go of the database connections that the form's work left in the pool.
        /// </summary>
        private void SqlConnectionClose()
        {
            SqlConnection.ClearAllPools();
        }


        private void checkBoxJanYes_CheckedChanged(object sender, System.EventArgs e)
        {
            bool nul = true;
            if (checkBoxJanYes.Focused == nul && checkBoxJanYes.Checked == nul)
            {
                checkBoxJanNo.Checked = false;
            }
        }

        private void checkBoxJanNo_CheckedChanged(object sender, System.EventArgs e)
        {
            bool nul = true;
            if (checkBoxJanNo.Focused == nul && checkBoxJanNo.Checked == nul)
            {
                checkBoxJanYes.Checked = false;
            }
        }

        private void checkBoxFebYes_CheckedChanged(object sender, System.EventArgs e)
        {
            bool nul = true;
            if (checkBoxFebYes.Focused == nul && checkBoxFebYes.Checked == nul)
            {
                checkBoxFebNo.Checked = false;
            }
        }

        private void checkBoxFebNo_CheckedChanged(object sender, System.EventArgs e)
        {
            bool nul = true;
            if (checkBoxFebNo.Focused == nul && checkBoxFebNo.Checked == nul)
            {
                checkBoxFebYes.Checked = false;
            }
        }

        private void checkBoxMarYes_CheckedChanged(object sender, System.EventArgs e)
        {
            bool nul = true;
            if (checkBoxMarYes.Focused == nul && checkBoxMarYes.Checked == nul)
            {
                checkBoxMarNo.Checked = false;
            }
        }

        private void checkBoxMarNo_CheckedChanged(object sender, System.EventArgs e)
        {
            bool nul = true;
            if (checkBoxMarNo.Focused == nul && checkBoxMarNo.Checked == nul)
            {
                checkBoxMarYes.Checked = false;
            }
        }

        private void checkBoxAprNo_CheckedChanged(object sender, System.EventArgs e)
        {
            bool nul = true;
            if (checkBoxAprNo.Focused == nul && checkBoxAprNo.Checked == nul)
            {
                checkBoxAprYes.Checked = false;
            }
        }

        private void checkBoxMayNo_CheckedChanged(object sender, System.EventArgs e)
        {
            bool nul = true;
            if (checkBoxMayNo.Focused == nul && checkBoxMayNo.Checked == nul)
            {
                checkBoxMayYes.Checked = false;
            }
        }

        private void checkBoxJunNo_CheckedChanged(object sender, System.EventArgs e)
        {
            bool nul = true;
            if (checkBoxJunNo.Focused == nul && checkBoxJunNo.Checked == nul)
            {
                checkBoxJunYes.Checked = false;
            }
        }

        private void checkBoxJulNo_CheckedChanged(object sender, System.EventArgs e)
        {
            bool nul = true;
            if (checkBoxJulNo.Focused == nul && checkBoxJulNo.Checked == nul)
            {
                checkBoxJulYes.Checked = false;
            }
        }

        private void checkBoxAugNo_CheckedChanged(object sender, System.EventArgs e)
        {
            bool nul = true;
            if (checkBoxAugNo.Focused == nul && checkBoxAugNo.Checked == nul)
            {
                checkBoxAugYes.Checked = false;
            }
        }

        private void checkBoxSepNo_CheckedChanged(object sender, System.EventArgs e)
        {
            bool nul = true;
            if (checkBoxSepNo.Focused == nul && checkBoxSepNo.Checked == nul)
            {
                checkBoxSepYes.Checked = false;
            }
        }

        private void checkBoxOctNo_CheckedChanged(object sender, System.EventArgs e)
        {
            bool nul = true;
            if (checkBoxOctNo.Focused == nul && checkBoxOctNo.Checked == nul)
            {
                checkBoxOctYes.Checked = false;
            }
        }

        private void checkBoxNovNo_CheckedChanged(object sender, System.EventArgs e)
        {
            bool nul = true;
            if (checkBoxNovNo.Focused == nul && checkBoxNovNo.Checked == nul)
            {
                checkBoxNovYes.Checked = false;
            }
        }

        private void checkBoxDecNo_CheckedChanged(object sender, System.EventArgs e)
        {
            bool nul = true;
            if (checkBoxDecNo.Focused == nul && checkBoxDecNo.Checked == nul)
            {
                checkBoxDecYes.Checked = false;
            }
        }

        /// <summary>
        /// The month boxes are kept as they stand, and the form is hidden.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            boolJanYes = checkBoxJanYes.Checked;
            boolFebYes = checkBoxFebYes.Checked;
            boolMarYes = checkBoxMarYes.Checked;
            boolAprYes = checkBoxAprYes.Checked;
            boolMayYes = checkBoxMayYes.Checked;
            boolJunYes = checkBoxJunYes.Checked;
            boolJulYes = checkBoxJulYes.Checked;
            boolAugYes = checkBoxAugYes.Checked;
            boolSepYes = checkBoxSepYes.Checked;
            boolOctYes = checkBoxOctYes.Checked;
            boolNovYes = checkBoxNovYes.Checked;
            boolDecYes = checkBoxDecYes.Checked;
            boolJanNo = checkBoxJanNo.Checked;
            boolFebNo = checkBoxFebNo.Checked;
            boolMarNo = checkBoxMarNo.Checked;
            boolAprNo = checkBoxAprNo.Checked;
            boolMayNo = checkBoxMayNo.Checked;
            boolJunNo = checkBoxJunNo.Checked;
            boolJulNo = checkBoxJulNo.Checked;
            boolAugNo = checkBoxAugNo.Checked;
            boolSepNo = checkBoxSepNo.Checked;
            boolOctNo = checkBoxOctNo.Checked;
            boolNovNo = checkBoxNovNo.Checked;
            boolDecNo = checkBoxDecNo.Checked;
            CloseForm();
        }

        /// <summary>
        /// The month boxes go back to what they were at the last OK, and the form is hidden.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            checkBoxJanYes.Checked = boolJanYes;
            checkBoxFebYes.Checked = boolFebYes;
            checkBoxMarYes.Checked = boolMarYes;
            checkBoxAprYes.Checked = boolAprYes;
            checkBoxMayYes.Checked = boolMayYes;
            checkBoxJunYes.Checked = boolJunYes;
            checkBoxJulYes.Checked = boolJulYes;
            checkBoxAugYes.Checked = boolAugYes;
            checkBoxSepYes.Checked = boolSepYes;
            checkBoxOctYes.Checked = boolOctYes;
            checkBoxNovYes.Checked = boolNovYes;
            checkBoxDecYes.Checked = boolDecYes;
            checkBoxJanNo.Checked = boolJanNo;
            checkBoxFebNo.Checked = boolFebNo;
            checkBoxMarNo.Checked = boolMarNo;
            checkBoxAprNo.Checked = boolAprNo;
            checkBoxMayNo.Checked = boolMayNo;
            checkBoxJunNo.Checked = boolJunNo;
            checkBoxJulNo.Checked = boolJulNo;
            checkBoxAugNo.Checked = boolAugNo;
            checkBoxSepNo.Checked = boolSepNo;
            checkBoxOctNo.Checked = boolOctNo;
            checkBoxNovNo.Checked = boolNovNo;
            checkBoxDecNo.Checked = boolDecNo;
            CloseForm();
        }

        private void SearchMonth_Load(object sender, EventArgs e)
        {
            if (!this.boolLoadFinished)
            {
                boolLoadFinished = true;
                DeclareCommonParameters();
            }
        }

        private void SearchMonth_Activated(object sender, EventArgs e)
        {
            formOpen = true;
        }

        /// <summary>
        /// Closing the window cancels, as the Cancel button does, and keeps the instance for the next
        /// showing.
        /// </summary>
        private void SearchMonth_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            buttonCancel_Click(sender, e);
        }

        /// <summary>
        /// Clears every month box.
        /// </summary>
        private void ResetValues()
        {
            checkBoxJanYes.Checked = false;
            checkBoxFebYes.Checked = false;
            checkBoxMarYes.Checked = false;
            checkBoxAprYes.Checked = false;
            checkBoxMayYes.Checked = false;
            checkBoxJunYes.Checked = false;
            checkBoxJulYes.Checked = false;
            checkBoxAugYes.Checked = false;
            checkBoxSepYes.Checked = false;
            checkBoxOctYes.Checked = false;
            checkBoxNovYes.Checked = false;
            checkBoxDecYes.Checked = false;
            checkBoxJanNo.Checked = false;
            checkBoxFebNo.Checked = false;
            checkBoxMarNo.Checked = false;
            checkBoxAprNo.Checked = false;
            checkBoxMayNo.Checked = false;
            checkBoxJunNo.Checked = false;
            checkBoxJulNo.Checked = false;
            checkBoxAugNo.Checked = false;
            checkBoxSepNo.Checked = false;
            checkBoxOctNo.Checked = false;
            checkBoxNovNo.Checked = false;
            checkBoxDecNo.Checked = false;
        }

        /// <summary>
        /// Sets anyCheckBoxChecked when at least one month box is checked.
        /// </summary>
        public void CheckIfBoxesAreChecked()
        {
            anyCheckBoxChecked = checkBoxJanYes.Checked
                || checkBoxFebYes.Checked
                || checkBoxMarYes.Checked
                || checkBoxAprYes.Checked
                || checkBoxMayYes.Checked
                || checkBoxJunYes.Checked
                || checkBoxJulYes.Checked
                || checkBoxAugYes.Checked
                || checkBoxSepYes.Checked
                || checkBoxOctYes.Checked
                || checkBoxNovYes.Checked
                || checkBoxDecYes.Checked
                || checkBoxJanNo.Checked
                || checkBoxFebNo.Checked
                || checkBoxMarNo.Checked
                || checkBoxAprNo.Checked
                || checkBoxMayNo.Checked
                || checkBoxJunNo.Checked
                || checkBoxJulNo.Checked
                || checkBoxAugNo.Checked
                || checkBoxSepNo.Checked
                || checkBoxOctNo.Checked
                || checkBoxNovNo.Checked
                || checkBoxDecNo.Checked;
        }
    }
}
