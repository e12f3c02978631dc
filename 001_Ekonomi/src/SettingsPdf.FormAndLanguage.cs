using System;
using System.Drawing;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Threading;
using System.Data.SqlClient;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Ekonomi
{
    /// <summary>
    /// Members that the other pieces of SettingsPdf use: fields and nested classes as the other
    /// forms declare them, and the helpers the pieces call.
    /// </summary>
    public partial class SettingsPdf : Form
    {
        private class MainDatabaseTables
        {
            public string Name;
            public string ShowName;

            public MainDatabaseTables()
            {
                string noInitString = "";
                Name = noInitString;
                ShowName = noInitString;
            }
        }
        private class DocumentSize
        {
            public double X = 0;
            public double Y = 0;
            public string Name = "";

            public void Copy(DocumentSize copy)
            {
                X = copy.X;
                Y = copy.Y;
                Name = copy.Name;
            }
        }
        private class Users
        {
            public string Name;
            public string Password;
            public short Administrator;
            public short Customer;
            public short Product;
            public short Order;
            public short Bill;
            public bool Print;
            public bool Settings;
            public bool Backup;

            public Users()
            {
                string noInitString = "";
                Name = noInitString;
                Password = noInitString;
                Administrator = 0;
                Customer = 0;
                Product = 0;
                Order = 0;
                Bill = 0;
                Print = false;
                Settings = false;
                Backup = false;
            }
            public void Copy(Users copy)
            {
                Name = copy.Name;
                Password = copy.Password;
                Customer = copy.Customer;
                Administrator = copy.Administrator;
                Product = copy.Product;
                Order = copy.Order;
                Bill = copy.Bill;
                Print = copy.Print;
                Settings = copy.Settings;
                Backup = copy.Backup;
            }
        }
    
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
            if (message != null && message.TrimEnd().EndsWith("?"))
            {
                return strStandard_QuestionMessage;
            }
            return strStandard_Message;
        }
        /// <summary>
        /// The digits of the text, in order; every other character is dropped.
        /// </summary>
        private string OnlyKeepNumbersInString(string text)
        {
            System.Text.StringBuilder digits = new System.Text.StringBuilder();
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
        /// A price as text with two decimals in the current culture, read with either ',' or '.'
        /// as decimal sign (text that is no number counts as 0). roundOff rounds to whole units,
        /// as a bill's total to pay is rounded; showCurrency adds the currency after the amount.
        /// </summary>
        private string ConvertToPrice(string currency, string price, bool roundOff, bool showCurrency)
        {
            string separator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            double value;
            if (!double.TryParse((price ?? "").Trim().Replace(",", separator).Replace(".", separator), out value))
            {
                value = 0;
            }
            value = Math.Round(value, roundOff ? 0 : 2, MidpointRounding.AwayFromZero);
            string text = value.ToString("0.00");
            if (showCurrency)
            {
                text += " " + currency;
            }
            return text;
        }
    
        public SettingsPdf()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The common parameters are declared once, on the first load.
        /// </summary>
        private void SettingsPdf_Load(object sender, EventArgs e)
        {
            if (!boolLoadFinished)
            {
                boolLoadFinished = true;
                DeclareCommonParameters();
            }
        }

        /// <summary>
        /// The dialog is only hidden: Settings reads the chosen options when its visibility
        /// changes and shows the same instance again.
        /// </summary>
        private void SettingsPdf_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            this.Visible = false;
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Visible = false;
        }

        /// <summary>
        /// Sets the texts in the given language ("en", "no", "de" with the Danish texts, "fi";
        /// any other code gives Swedish). The Permit options keep their PDF names.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            this.selectedLanguage = selectedLanguage;
            if (selectedLanguage == "en")
            {
                this.labelUserPassword.Text = "User password";
                this.labelOwnerPassword.Text = "Owner password";
                this.checkBoxPdfBill.Text = "Bills";
                this.checkBoxPdfBillRemind.Text = "Reminders";
                this.checkBoxPdfCreditBill.Text = "Credit bills";
                this.checkBoxPdfDocumentCustomer.Text = "Customer documents";
                this.checkBoxPdfDocumentAgreement.Text = "Agreement documents";
                this.checkBoxPdfDocumentCancel.Text = "Cancellation confirmations";
                this.checkBoxPdfEncrypt40bit.Text = "40 bit (instead of 128 bit)";
                this.buttonClose.Text = "Close";
                this.Text = "Pdf settings";
            }
            else if (selectedLanguage == "no")
            {
                this.labelUserPassword.Text = "Passord bruker";
                this.labelOwnerPassword.Text = "Passord dokumenteier";
                this.checkBoxPdfBill.Text = "Fakturaer";
                this.checkBoxPdfBillRemind.Text = "Purringer";
                this.checkBoxPdfCreditBill.Text = "Kreditnotaer";
                this.checkBoxPdfDocumentCustomer.Text = "Kundedokumenter";
                this.checkBoxPdfDocumentAgreement.Text = "Avtaledokumenter";
                this.checkBoxPdfDocumentCancel.Text = "Oppsigelsesbekreftelser";
                this.checkBoxPdfEncrypt40bit.Text = "40 bit (i stedet for 128 bit)";
                this.buttonClose.Text = "Lukk";
                this.Text = "Pdf innstillinger";
            }
            else if (selectedLanguage == "de")
            {
                this.labelUserPassword.Text = "Adgangskode bruger";
                this.labelOwnerPassword.Text = "Adgangskode dokumentejer";
                this.checkBoxPdfBill.Text = "Fakturaer";
                this.checkBoxPdfBillRemind.Text = "Rykkere";
                this.checkBoxPdfCreditBill.Text = "Kreditnotaer";
                this.checkBoxPdfDocumentCustomer.Text = "Kundedokumenter";
                this.checkBoxPdfDocumentAgreement.Text = "Aftaledokumenter";
                this.checkBoxPdfDocumentCancel.Text = "Opsigelsesbekræftelser";
                this.checkBoxPdfEncrypt40bit.Text = "40 bit (i stedet for 128 bit)";
                this.buttonClose.Text = "Luk";
                this.Text = "Pdf indstillinger";
            }
            else if (selectedLanguage == "fi")
            {
                this.labelUserPassword.Text = "Käyttäjän salasana";
                this.labelOwnerPassword.Text = "Omistajan salasana";
                this.checkBoxPdfBill.Text = "Laskut";
                this.checkBoxPdfBillRemind.Text = "Muistutukset";
                this.checkBoxPdfCreditBill.Text = "Hyvityslaskut";
                this.checkBoxPdfDocumentCustomer.Text = "Asiakasasiakirjat";
                this.checkBoxPdfDocumentAgreement.Text = "Sopimusasiakirjat";
                this.checkBoxPdfDocumentCancel.Text = "Irtisanomisvahvistukset";
                this.checkBoxPdfEncrypt40bit.Text = "40 bit (128 bitin sijaan)";
                this.buttonClose.Text = "Sulje";
                this.Text = "Pdf asetukset";
            }
            else
            {
                this.labelUserPassword.Text = "Lösenord användare";
                this.labelOwnerPassword.Text = "Lösenord dokumentägare";
                this.checkBoxPdfBill.Text = "Fakturor";
                this.checkBoxPdfBillRemind.Text = "Påminnelser";
                this.checkBoxPdfCreditBill.Text = "Kreditfakturor";
                this.checkBoxPdfDocumentCustomer.Text = "Kunddokument";
                this.checkBoxPdfDocumentAgreement.Text = "Avtalsdokument";
                this.checkBoxPdfDocumentCancel.Text = "Uppsägningsbekräftelser";
                this.checkBoxPdfEncrypt40bit.Text = "40 bit (istället för 128 bit)";
                this.buttonClose.Text = "Stäng";
                this.Text = "Pdf inställningar";
            }
        }
    }
}
