using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class StatisticsTableView
    {
        /// <summary>
        /// StatisticsData keeps ten of these windows and fills them; the wait timer is the one
        /// that Dispose releases.
        /// </summary>
        public StatisticsTableView()
        {
            InitializeComponent();
            timerWait = new System.Windows.Forms.Timer();
            // The chart type entries are created as the class makes them (Column, no name): nothing names them.
            for (int i = 0; i < chartType.Length; i++) chartType[i] = new CustomChartTypes();
        }

        private void StatisticsTableView_Load(object sender, EventArgs e)
        {
            AsignStandardValues();
        }

        /// <summary>
        /// The common parameters, set once: at the first load, or when StatisticsData first fills
        /// the window.
        /// </summary>
        public void AsignStandardValues()
        {
            if (!boolLoadFinished)
            {
                boolLoadFinished = true;
                DeclareCommonParameters();
            }
        }

        private void StatisticsTableView_Activated(object sender, EventArgs e)
        {
            formOpen = true;
        }

        private void StatisticsTableView_FormClosing(object sender, FormClosingEventArgs e)
        {
            // StatisticsData shows the same window again, so closing only hides it.
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            CloseForm();
        }

        private void StatisticsTableView_Resize(object sender, EventArgs e)
        {
            // The table keeps its width; it and the chart take the rest of the window's height,
            // the chart the rest of its width.
            int height = ClientSize.Height - dataGridView.Top - 12;
            if (height > 0)
            {
                dataGridView.Height = height;
                chart.Height = height;
            }
            int width = ClientSize.Width - chart.Left - 12;
            if (width > 0)
            {
                chart.Width = width;
            }
        }

        private void StatisticsTableView_Disposed()
        {
            formOpen = false;
        }

        /// <summary>
        /// Hides the window; StatisticsData keeps it for the next collection.
        /// </summary>
        public void CloseForm()
        {
            formOpen = false;
            this.Visible = false;
        }

        /// <summary>
        /// The switch button's text names the view that is shown: the chart or the table.
        /// </summary>
        private void ValidateForm()
        {
            bool chartShown = buttonSwitch.Text == strButton_Chart;
            chart.Visible = chartShown;
            dataGridView.Visible = !chartShown;
        }
        /// <summary>
        /// The title of a message box for the given text: a question (text ending in '?') gets the
        /// request title, any other text the message title.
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
        /// Returns the digits of the text, in order, with every other character left out.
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
        /// Writes an amount as text with two decimals and the current culture's decimal sign, so
        /// that it parses back. roundTotal rounds a price including VAT to whole units of the
        /// currency; codes starting with '#' (#Q quantities, #INTEREST, #VER) are no currency and
        /// keep two decimals. showCurrency adds the currency code after the number. Text that is
        /// no number comes back as it is.
        /// </summary>
        private string ConvertToPrice(string currency, string price, bool roundTotal, bool showCurrency)
        {
            double value;
            string text = (price ?? "").Trim().Replace(" ", "").Replace(",", ".");
            if (!double.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value))
            {
                return price;
            }
            bool isCurrency = !(currency ?? "").StartsWith("#");
            bool wholeUnits = roundTotal && isCurrency;
            value = Math.Round(value, wholeUnits ? 0 : 2, MidpointRounding.AwayFromZero);
            string result = value.ToString(wholeUnits ? "0" : "0.00");
            if (showCurrency && isCurrency && !String.IsNullOrEmpty(currency))
            {
                result += " " + currency;
            }
            return result;
        }
        /// <summary>
        /// The code of the interface language, taken from the user's UI culture: "en", "no"
        /// (Norwegian Bokmål and Nynorsk too), "de" or "fi"; any other culture gives "sw", which
        /// the text branches show as Swedish.
        /// </summary>
        private string GetSelectedLanguage()
        {
            string language = System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            if (language == "nb" || language == "nn")
            {
                return "no";
            }
            if (language == "en" || language == "no" || language == "de" || language == "fi")
            {
                return language;
            }
            return "sw";
        }
        /// <summary>
        /// The form a value is stored in in the settings files: as UserSettings' XEnCryptString, the text itself.
        /// </summary>
        private string EnCryptString(string word)
        {
            return word;
        }
        /// <summary>
        /// Reverses EnCryptString.
        /// </summary>
        private string DeCryptString(string word)
        {
            return word;
        }
}
}
