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
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Ekonomi
{
    /// <summary>
    /// Members that the other pieces of UserSettings use: fields and nested classes as the other
    /// forms declare them, and the helpers the pieces call.
    /// </summary>
    public partial class UserSettings : Form
    {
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
        /// Reverses EnCryptString.
        /// </summary>
        private string DeCryptString(string text)
        {
            return text;
        }
        /// <summary>
        /// Reverses EnCryptBool; anything but "True" (any case) reads as false.
        /// </summary>
        private bool DeCryptBool(string text)
        {
            return string.Equals(DeCryptString(text), "True", StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// The form a value is stored in in the settings files: as UserSettings' XEnCryptString, the text itself.
        /// </summary>
        private string EnCryptString(string text)
        {
            return text;
        }
        /// <summary>
        /// A boolean in the stored form of EnCryptString ("True" or "False").
        /// </summary>
        private string EnCryptBool(bool value)
        {
            return EnCryptString(value.ToString());
        }
    
        /// <summary>
        /// The access level chosen in a rights box: its place in strAccess, the order of
        /// UserAccess (None, Limited, Full); a text not in the list counts as None.
        /// </summary>
        private UserAccess GetSelectedAccessValue(ComboBox comboBox)
        {
            int index = Array.IndexOf(strAccess, comboBox.Text);
            return ConvertToUserAccess((short)(index < 0 ? 0 : index));
        }

        void comboBoxBillDelete_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            user2[currentUser].BillDelete = GetSelectedAccessValue(comboBoxBillDelete);
        }

        void comboBoxBillRead_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            user2[currentUser].BillRead = GetSelectedAccessValue(comboBoxBillRead);
        }

        void comboBoxBillSaveChanges_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            user2[currentUser].BillSaveChanges = GetSelectedAccessValue(comboBoxBillSaveChanges);
        }

        void comboBoxBillSaveNew_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            user2[currentUser].BillSaveNew = GetSelectedAccessValue(comboBoxBillSaveNew);
        }

        void comboBoxCustomerDelete_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            user2[currentUser].CustomerDelete = GetSelectedAccessValue(comboBoxCustomerDelete);
        }

        void comboBoxCustomerRead_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            user2[currentUser].CustomerRead = GetSelectedAccessValue(comboBoxCustomerRead);
        }

        void comboBoxCustomerSaveChanges_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            user2[currentUser].CustomerSaveChanges = GetSelectedAccessValue(comboBoxCustomerSaveChanges);
        }

        void comboBoxCustomerSaveNew_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            user2[currentUser].CustomerSaveNew = GetSelectedAccessValue(comboBoxCustomerSaveNew);
        }

        void comboBoxOrderDelete_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            user2[currentUser].OrderDelete = GetSelectedAccessValue(comboBoxOrderDelete);
        }

        void comboBoxOrderRead_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            user2[currentUser].OrderRead = GetSelectedAccessValue(comboBoxOrderRead);
        }

        void comboBoxOrderSaveChanges_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            user2[currentUser].OrderSaveChanges = GetSelectedAccessValue(comboBoxOrderSaveChanges);
        }

        void comboBoxOrderSaveNew_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            user2[currentUser].OrderSaveNew = GetSelectedAccessValue(comboBoxOrderSaveNew);
        }

        void comboBoxPaymentDelete_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            user2[currentUser].PaymentDelete = GetSelectedAccessValue(comboBoxPaymentDelete);
        }

        void comboBoxPaymentRead_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            user2[currentUser].PaymentRead = GetSelectedAccessValue(comboBoxPaymentRead);
        }

        void comboBoxPaymentSaveChanges_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            user2[currentUser].PaymentSaveChanges = GetSelectedAccessValue(comboBoxPaymentSaveChanges);
        }

        void comboBoxPaymentSaveNew_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            user2[currentUser].PaymentSaveNew = GetSelectedAccessValue(comboBoxPaymentSaveNew);
        }

        void comboBoxTemplateDelete_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            user2[currentUser].TemplateDelete = GetSelectedAccessValue(comboBoxTemplateDelete);
        }

        void comboBoxTemplateRead_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            user2[currentUser].TemplateRead = GetSelectedAccessValue(comboBoxTemplateRead);
        }

        void comboBoxTemplateSaveChanges_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            user2[currentUser].TemplateSaveChanges = GetSelectedAccessValue(comboBoxTemplateSaveChanges);
        }

        void comboBoxTemplateSaveNew_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            user2[currentUser].TemplateSaveNew = GetSelectedAccessValue(comboBoxTemplateSaveNew);
        }

        void comboBoxVerificationRead_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            user2[currentUser].VerificationRead = GetSelectedAccessValue(comboBoxVerificationRead);
        }

        void comboBoxVerificationSaveChanges_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            user2[currentUser].VerificationSaveChanges = GetSelectedAccessValue(comboBoxVerificationSaveChanges);
        }

        void comboBoxVerificationSaveNew_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            user2[currentUser].VerificationSaveNew = GetSelectedAccessValue(comboBoxVerificationSaveNew);
        }

        /// <summary>
        /// The common parameters are declared once, and the choices of the role, password and
        /// rights boxes are filled in the form's language (the password levels as Password names them),
        /// and how often a backup is made and whether it is announced.
        /// </summary>
        private void UserSettings_Load(object sender, EventArgs e)
        {
            if (!boolLoadFinished)
            {
                boolLoadFinished = true;
                DeclareCommonParameters();
            }
            if (selectedLanguage == "en")
            {
                strAccess = new string[] { "None", "Limited", "Full" };
                userSelectionUser = new string[] { "User", "Administrator" };
                passwordSecurity = new string[] { "None", "Very low", "Low", "Medium", "High", "Very high" };
                backupSelectionFrequency = new string[] { "Manually", "Every day", "Every week", "Every month" };
                backupSelectionMessage = new string[] { "No", "Yes" };
            }
            else if (selectedLanguage == "no")
            {
                strAccess = new string[] { "Ingen", "Begrenset", "Full" };
                userSelectionUser = new string[] { "Bruker", "Administrator" };
                passwordSecurity = new string[] { "Ingen", "Veldig lav", "Lav", "Moderat", "Høy", "Veldig høy" };
                backupSelectionFrequency = new string[] { "Manuelt", "Hver dag", "Hver uke", "Hver måned" };
                backupSelectionMessage = new string[] { "Nei", "Ja" };
            }
            else if (selectedLanguage == "de")
            {
                strAccess = new string[] { "Ingen", "Begrænset", "Fuld" };
                userSelectionUser = new string[] { "Bruger", "Administrator" };
                passwordSecurity = new string[] { "Ingen", "Meget lav", "Lav", "Moderat", "Høj", "Meget høj" };
                backupSelectionFrequency = new string[] { "Manuelt", "Hver dag", "Hver uge", "Hver måned" };
                backupSelectionMessage = new string[] { "Nej", "Ja" };
            }
            else if (selectedLanguage == "fi")
            {
                strAccess = new string[] { "Ei", "Rajoitettu", "Täysi" };
                userSelectionUser = new string[] { "Käyttäjä", "Ylläpitäjä" };
                passwordSecurity = new string[] { "Ei", "Erittäin matala", "Matala", "Keskikokoinen", "Korkea", "Erittäin korkea" };
                backupSelectionFrequency = new string[] { "Käsin", "Joka päivä", "Joka viikko", "Joka kuukausi" };
                backupSelectionMessage = new string[] { "Ei", "Kyllä" };
            }
            else
            {
                strAccess = new string[] { "Ingen", "Begränsad", "Full" };
                userSelectionUser = new string[] { "Användare", "Administratör" };
                passwordSecurity = new string[] { "Ingen", "Mycket låg", "Låg", "Medel", "Hög", "Mycket hög" };
                backupSelectionFrequency = new string[] { "Manuellt", "Varje dag", "Varje vecka", "Varje månad" };
                backupSelectionMessage = new string[] { "Nej", "Ja" };
            }
            comboBoxRole.Items.Clear();
            comboBoxRole.Items.AddRange(userSelectionUser);
            comboBoxPasswordCriteria.Items.Clear();
            comboBoxPasswordCriteria.Items.AddRange(passwordSecurity);
            comboBoxBackupFrequency.Items.Clear();
            comboBoxBackupFrequency.Items.AddRange(backupSelectionFrequency);
            comboBoxBackupMessage.Items.Clear();
            comboBoxBackupMessage.Items.AddRange(backupSelectionMessage);
            foreach (ComboBox comboBox in new ComboBox[] {comboBoxBillDelete, comboBoxBillRead, comboBoxBillSaveChanges, comboBoxBillSaveNew, comboBoxCompanyDelete, comboBoxCompanyRead, comboBoxCompanySaveChanges, comboBoxCompanySaveNew, comboBoxCustomerDelete, comboBoxCustomerRead, comboBoxCustomerSaveChanges, comboBoxCustomerSaveNew, comboBoxOrderDelete, comboBoxOrderRead, comboBoxOrderSaveChanges, comboBoxOrderSaveNew, comboBoxPaymentDelete, comboBoxPaymentRead, comboBoxPaymentSaveChanges, comboBoxPaymentSaveNew, comboBoxTemplateDelete, comboBoxTemplateRead, comboBoxTemplateSaveChanges, comboBoxTemplateSaveNew, comboBoxTicketDelete, comboBoxTicketRead, comboBoxTicketSaveChanges, comboBoxTicketSaveNew, comboBoxVerificationDelete, comboBoxVerificationRead, comboBoxVerificationSaveChanges, comboBoxVerificationSaveNew})
            {
                comboBox.Items.Clear();
                comboBox.Items.AddRange(strAccess);
            }
        }

        /// <summary>
        /// On each opening the users are read from their file (a single administrator when there
        /// is none) and shown.
        /// </summary>
        private void UserSettings_Activated(object sender, EventArgs e)
        {
            if (formOpen != true)
            {
                formOpen = true;
                try
                {
                    LoadUsers2();
                }
                catch (Exception)
                {
                    DeclareNewUsers();
                }
                currentUser = 0;
                UpdateSettings();
                UpdateUser();
                UpdateDatabase();
                UpdateBackup();
            }
        }

        /// <summary>
        /// The form is only hidden, so that Form1 can show the same instance again.
        /// </summary>
        private void UserSettings_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            formOpen = false;
            this.Visible = false;
        }

        /// <summary>
        /// Saves what the form holds before it is disposed: the users, connections and backups.
        /// </summary>
        private void SaveAll()
        {
            SaveUsers2();
        }
    
        /// <summary>
        /// The server's users file: fileNameFileUsers with advanced file settings, otherwise
        /// Users.bin in the server directory.
        /// </summary>
        private string GetUsersFileName()
        {
            return useAdvancedFileSettings && !string.IsNullOrEmpty(fileNameFileUsers) ? fileNameFileUsers : serverDirectory + "Users.bin";
        }
    
        /// <summary>
        /// Returns a new, unopened connection for the given settings, built as DatabaseEdit's
        /// PopulateData builds it; SQL authentication adds the user and password.
        /// </summary>
        private SqlConnection ConnectToDatabase(DatabaseConnections databaseConnection)
        {
            string connectionString = "Data Source=" + databaseConnection.DataSource + ";AttachDbFilename=" + databaseConnection.FileName + ";Integrated Security=" + databaseConnection.IntegratedSecurity +
                ";Connect Timeout=" + databaseConnection.ConnectTimeOut + ";User Instance=" + databaseConnection.UserInstance + "";
            if (databaseConnection.WindowsAuthentication == false)
            {
                connectionString += ";User ID=" + databaseConnection.Username + ";Password=" + databaseConnection.Password;
            }
            return new SqlConnection(connectionString);
        }
    
        public UserSettings()
        {
            InitializeComponent();
        }
    }
}
