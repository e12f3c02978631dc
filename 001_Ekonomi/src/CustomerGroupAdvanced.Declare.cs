/*
 * Holds the form's shared helpers and its setup. The constructor builds three group boxes of check
 * boxes, OK and Cancel buttons, and a print-text box. Load then sets the common parameters once.
 * CloseForm ends a dialog by setting an OK result and hiding the form rather than closing it.
 * Small text helpers choose message-box titles, keep digits, format amounts and pick the interface
 * language code.
 */
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class CustomerGroupAdvanced
    {

        /// <summary>
        /// The title of a message box for the given text: a question (text ending in '?') gets the
        /// request title, any other text the message title.
        /// </summary>
        private string GetMessageTitle(string message)
        {
            // TrimEnd lets a question followed by trailing spaces still get the question title.
            // Null text gets the message title.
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
            // Null input is treated as empty, so it returns "" rather than throwing.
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
            // Spaces are dropped and every comma becomes a point before the invariant parse, so
            // "12,5" reads as 12.5. Text with both a thousands comma and a decimal point, such as
            // "1,234.5", becomes "1.234.5", fails to parse and is returned unchanged.
            string text = (price ?? "").Trim().Replace(" ", "").Replace(",", ".");
            if (!double.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value))
            {
                return price;
            }
            bool isCurrency = !(currency ?? "").StartsWith("#");
            bool wholeUnits = roundTotal && isCurrency;
            // Example: "12,5" with roundTotal set and currency "SEK" rounds 12.5 away from zero to
            // 13. With showCurrency set it gives "13 SEK". With the code "#Q" it stays 12.50.
            value = Math.Round(value, wholeUnits ? 0 : 2, MidpointRounding.AwayFromZero);
            // ToString without a culture uses the current culture's decimal sign.
            string result = value.ToString(wholeUnits ? "0" : "0.00");
            // A null or empty currency adds nothing even when showCurrency is set.
            if (showCurrency && isCurrency && !String.IsNullOrEmpty(currency))
            {
                result += " " + currency;
            }
            return result;
        }

        /// <summary>
        /// The form's own clean-up, run by Dispose before the base form: releases the components
        /// container.
        /// </summary>
        private void DisposeManagedResources()
        {
            if (components != null)
            {
                components.Dispose();
            }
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

        /// <summary>
        /// The code of the interface language, taken from the user's UI culture: "en", "no"
        /// (Norwegian Bokmål and Nynorsk too), "de" or "fi"; any other culture gives "sw", which
        /// the text branches show as Swedish.
        /// </summary>
        private string GetSelectedLanguage()
        {
            string language = System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            // Norwegian cultures report "nb" or "nn", not "no". They are mapped first so the check
            // below accepts them.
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
        /// Creates the form and its controls.
        /// </summary>
        public CustomerGroupAdvanced()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The first time the form is shown, after the main window has handed on mainDirectory,
        /// its common parameters are set.
        /// </summary>
        private void CustomerGroupAdvanced_Load(object sender, EventArgs e)
        {
            // The flag keeps DeclareCommonParameters from running again if Load is raised a second
            // time for this kept form.
            if (!boolLoadFinished)
            {
                boolLoadFinished = true;
                DeclareCommonParameters();
            }
        }

        /// <summary>
        /// Creates the controls that the form's code and the main window use, each check box in the group box
        /// that its language code names it under (created, printed, printed to file), and joins each to the
        /// handlers the form holds for it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.checkBoxNextBill = new System.Windows.Forms.CheckBox();
            this.checkBoxNextBillRemind = new System.Windows.Forms.CheckBox();
            this.checkBoxNextBillPrint = new System.Windows.Forms.CheckBox();
            this.checkBoxNextBillRemindPrint = new System.Windows.Forms.CheckBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.textBoxPrintText = new System.Windows.Forms.TextBox();
            this.labelPrintText = new System.Windows.Forms.Label();
            this.groupBoxNext = new System.Windows.Forms.GroupBox();
            this.checkBoxNextDocumentCancel = new System.Windows.Forms.CheckBox();
            this.checkBoxNextDocumentCustomer = new System.Windows.Forms.CheckBox();
            this.checkBoxNextDocumentAgreement = new System.Windows.Forms.CheckBox();
            this.checkBoxNextCreditBill = new System.Windows.Forms.CheckBox();
            this.groupBoxNextPrint = new System.Windows.Forms.GroupBox();
            this.checkBoxNextDocumentCancelPrint = new System.Windows.Forms.CheckBox();
            this.checkBoxNextDocumentCustomerPrint = new System.Windows.Forms.CheckBox();
            this.checkBoxNextDocumentAgreementPrint = new System.Windows.Forms.CheckBox();
            this.checkBoxNextCreditBillPrint = new System.Windows.Forms.CheckBox();
            this.groupBoxNextPrintFile = new System.Windows.Forms.GroupBox();
            this.checkBoxNextDocumentCancelPrintFile = new System.Windows.Forms.CheckBox();
            this.checkBoxNextDocumentCustomerPrintFile = new System.Windows.Forms.CheckBox();
            this.checkBoxNextDocumentAgreementPrintFile = new System.Windows.Forms.CheckBox();
            this.checkBoxNextCreditBillPrintFile = new System.Windows.Forms.CheckBox();
            this.checkBoxNextBillPrintFile = new System.Windows.Forms.CheckBox();
            this.checkBoxNextBillRemindPrintFile = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            this.checkBoxNextBill.Name = "checkBoxNextBill";
            this.checkBoxNextBill.Location = new System.Drawing.Point(6, 19);
            this.checkBoxNextBill.Size = new System.Drawing.Size(188, 23);
            this.groupBoxNext.Controls.Add(this.checkBoxNextBill);
            this.checkBoxNextBillRemind.Name = "checkBoxNextBillRemind";
            this.checkBoxNextBillRemind.Location = new System.Drawing.Point(6, 42);
            this.checkBoxNextBillRemind.Size = new System.Drawing.Size(188, 23);
            this.groupBoxNext.Controls.Add(this.checkBoxNextBillRemind);
            this.checkBoxNextBillPrint.Name = "checkBoxNextBillPrint";
            this.checkBoxNextBillPrint.Location = new System.Drawing.Point(6, 19);
            this.checkBoxNextBillPrint.Size = new System.Drawing.Size(188, 23);
            this.groupBoxNextPrint.Controls.Add(this.checkBoxNextBillPrint);
            this.checkBoxNextBillRemindPrint.Name = "checkBoxNextBillRemindPrint";
            this.checkBoxNextBillRemindPrint.Location = new System.Drawing.Point(6, 42);
            this.checkBoxNextBillRemindPrint.Size = new System.Drawing.Size(188, 23);
            this.groupBoxNextPrint.Controls.Add(this.checkBoxNextBillRemindPrint);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Location = new System.Drawing.Point(206, 360);
            this.buttonOK.Size = new System.Drawing.Size(100, 23);
            this.Controls.Add(this.buttonOK);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Location = new System.Drawing.Point(312, 360);
            this.buttonCancel.Size = new System.Drawing.Size(100, 23);
            this.Controls.Add(this.buttonCancel);
            this.textBoxPrintText.Name = "textBoxPrintText";
            this.textBoxPrintText.Location = new System.Drawing.Point(12, 331);
            this.textBoxPrintText.Size = new System.Drawing.Size(400, 20);
            this.Controls.Add(this.textBoxPrintText);
            this.labelPrintText.Name = "labelPrintText";
            this.labelPrintText.Location = new System.Drawing.Point(12, 315);
            this.labelPrintText.Size = new System.Drawing.Size(150, 13);
            this.Controls.Add(this.labelPrintText);
            this.groupBoxNext.Name = "groupBoxNext";
            this.groupBoxNext.Location = new System.Drawing.Point(12, 12);
            this.groupBoxNext.Size = new System.Drawing.Size(400, 94);
            this.Controls.Add(this.groupBoxNext);
            this.checkBoxNextDocumentCancel.Name = "checkBoxNextDocumentCancel";
            this.checkBoxNextDocumentCancel.Location = new System.Drawing.Point(200, 65);
            this.checkBoxNextDocumentCancel.Size = new System.Drawing.Size(188, 23);
            this.groupBoxNext.Controls.Add(this.checkBoxNextDocumentCancel);
            this.checkBoxNextDocumentCustomer.Name = "checkBoxNextDocumentCustomer";
            this.checkBoxNextDocumentCustomer.Location = new System.Drawing.Point(200, 19);
            this.checkBoxNextDocumentCustomer.Size = new System.Drawing.Size(188, 23);
            this.groupBoxNext.Controls.Add(this.checkBoxNextDocumentCustomer);
            this.checkBoxNextDocumentAgreement.Name = "checkBoxNextDocumentAgreement";
            this.checkBoxNextDocumentAgreement.Location = new System.Drawing.Point(200, 42);
            this.checkBoxNextDocumentAgreement.Size = new System.Drawing.Size(188, 23);
            this.groupBoxNext.Controls.Add(this.checkBoxNextDocumentAgreement);
            this.checkBoxNextCreditBill.Name = "checkBoxNextCreditBill";
            this.checkBoxNextCreditBill.Location = new System.Drawing.Point(6, 65);
            this.checkBoxNextCreditBill.Size = new System.Drawing.Size(188, 23);
            this.groupBoxNext.Controls.Add(this.checkBoxNextCreditBill);
            this.groupBoxNextPrint.Name = "groupBoxNextPrint";
            this.groupBoxNextPrint.Location = new System.Drawing.Point(12, 112);
            this.groupBoxNextPrint.Size = new System.Drawing.Size(400, 94);
            this.Controls.Add(this.groupBoxNextPrint);
            this.checkBoxNextDocumentCancelPrint.Name = "checkBoxNextDocumentCancelPrint";
            this.checkBoxNextDocumentCancelPrint.Location = new System.Drawing.Point(200, 65);
            this.checkBoxNextDocumentCancelPrint.Size = new System.Drawing.Size(188, 23);
            this.groupBoxNextPrint.Controls.Add(this.checkBoxNextDocumentCancelPrint);
            this.checkBoxNextDocumentCustomerPrint.Name = "checkBoxNextDocumentCustomerPrint";
            this.checkBoxNextDocumentCustomerPrint.Location = new System.Drawing.Point(200, 19);
            this.checkBoxNextDocumentCustomerPrint.Size = new System.Drawing.Size(188, 23);
            this.groupBoxNextPrint.Controls.Add(this.checkBoxNextDocumentCustomerPrint);
            this.checkBoxNextDocumentAgreementPrint.Name = "checkBoxNextDocumentAgreementPrint";
            this.checkBoxNextDocumentAgreementPrint.Location = new System.Drawing.Point(200, 42);
            this.checkBoxNextDocumentAgreementPrint.Size = new System.Drawing.Size(188, 23);
            this.groupBoxNextPrint.Controls.Add(this.checkBoxNextDocumentAgreementPrint);
            this.checkBoxNextCreditBillPrint.Name = "checkBoxNextCreditBillPrint";
            this.checkBoxNextCreditBillPrint.Location = new System.Drawing.Point(6, 65);
            this.checkBoxNextCreditBillPrint.Size = new System.Drawing.Size(188, 23);
            this.groupBoxNextPrint.Controls.Add(this.checkBoxNextCreditBillPrint);
            this.groupBoxNextPrintFile.Name = "groupBoxNextPrintFile";
            this.groupBoxNextPrintFile.Location = new System.Drawing.Point(12, 212);
            this.groupBoxNextPrintFile.Size = new System.Drawing.Size(400, 94);
            this.Controls.Add(this.groupBoxNextPrintFile);
            this.checkBoxNextDocumentCancelPrintFile.Name = "checkBoxNextDocumentCancelPrintFile";
            this.checkBoxNextDocumentCancelPrintFile.Location = new System.Drawing.Point(200, 65);
            this.checkBoxNextDocumentCancelPrintFile.Size = new System.Drawing.Size(188, 23);
            this.groupBoxNextPrintFile.Controls.Add(this.checkBoxNextDocumentCancelPrintFile);
            this.checkBoxNextDocumentCustomerPrintFile.Name = "checkBoxNextDocumentCustomerPrintFile";
            this.checkBoxNextDocumentCustomerPrintFile.Location = new System.Drawing.Point(200, 19);
            this.checkBoxNextDocumentCustomerPrintFile.Size = new System.Drawing.Size(188, 23);
            this.groupBoxNextPrintFile.Controls.Add(this.checkBoxNextDocumentCustomerPrintFile);
            this.checkBoxNextDocumentAgreementPrintFile.Name = "checkBoxNextDocumentAgreementPrintFile";
            this.checkBoxNextDocumentAgreementPrintFile.Location = new System.Drawing.Point(200, 42);
            this.checkBoxNextDocumentAgreementPrintFile.Size = new System.Drawing.Size(188, 23);
            this.groupBoxNextPrintFile.Controls.Add(this.checkBoxNextDocumentAgreementPrintFile);
            this.checkBoxNextCreditBillPrintFile.Name = "checkBoxNextCreditBillPrintFile";
            this.checkBoxNextCreditBillPrintFile.Location = new System.Drawing.Point(6, 65);
            this.checkBoxNextCreditBillPrintFile.Size = new System.Drawing.Size(188, 23);
            this.groupBoxNextPrintFile.Controls.Add(this.checkBoxNextCreditBillPrintFile);
            this.checkBoxNextBillPrintFile.Name = "checkBoxNextBillPrintFile";
            this.checkBoxNextBillPrintFile.Location = new System.Drawing.Point(6, 19);
            this.checkBoxNextBillPrintFile.Size = new System.Drawing.Size(188, 23);
            this.groupBoxNextPrintFile.Controls.Add(this.checkBoxNextBillPrintFile);
            this.checkBoxNextBillRemindPrintFile.Name = "checkBoxNextBillRemindPrintFile";
            this.checkBoxNextBillRemindPrintFile.Location = new System.Drawing.Point(6, 42);
            this.checkBoxNextBillRemindPrintFile.Size = new System.Drawing.Size(188, 23);
            this.groupBoxNextPrintFile.Controls.Add(this.checkBoxNextBillRemindPrintFile);
            this.Load += this.CustomerGroupAdvanced_Load;
            this.ClientSize = new System.Drawing.Size(424, 395);
            this.Name = "CustomerGroupAdvanced";
            this.Text = "CustomerGroupAdvanced";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Hides the form; the main window keeps it for the next use. Its result ends ShowDialog, under Mono too
        /// (where hiding alone does not).
        /// </summary>
        public void CloseForm()
        {
            this.DialogResult = DialogResult.OK;
            this.Visible = false;
        }
    }
}
