/*
 * Loads the form's settings and session state from binary files and finds users and database
 * connections in the server's users file. LoadSettings reads EEset.bin as a series of BinaryReader
 * strings, and a version number at the start decides which groups of values are present.
 * LoadCurrentServer, LoadCurrentConnection and LoadCurrentUser each read one small file (SI.bin,
 * CI.tmp, UI.tmp), passing every value through DeCryptString or DeCryptBool. The file readers
 * retry after errors other than a missing file, and each wraps its work in ProcessStart and
 * ProcessStop calls. GetDatabaseFromServer and LoadUserSettings look up rows through UsersFile,
 * and ConnectToDatabase turns a DatabaseConnections into an unopened SqlConnection. The remaining
 * helpers choose the text language, message titles and price formatting.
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
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Ekonomi
{
    /// <summary>
    /// Members that the other pieces of About use: fields and nested classes as the other forms
    /// declare them, and the helpers the pieces call.
    /// </summary>
    public partial class About : Form
    {
        /// <summary>
        /// Backed by short so each level matches a small stored number; LoadUserSettings turns
        /// every stored number into one of these values through ConvertToUserAccess.
        /// </summary>
        public enum UserAccess : short
        {
            None = 0,
            Limited = 1,
            Full = 2
        }
        /// <summary>
        /// Seven text values. The constructor sets each one to an empty string through a single
        /// chained assignment, so none of them is null before something fills it.
        /// </summary>
        private class ComputerSoftFingerPrint
        {

            public string NumberOfLogicalProcessors;
            public string NumberOfProcessors;
            public string SystemType;
            public string TotalPhysicalMemory;

            public string MBVendor;
            public string VideoCaption;
            public string ProcessorId;

            public ComputerSoftFingerPrint()
            {
                string str;
                this.NumberOfLogicalProcessors = str = "";
                this.NumberOfProcessors = str;
                this.SystemType = str;
                this.TotalPhysicalMemory = str;
                this.MBVendor = str;
                this.VideoCaption = str;
                this.ProcessorId = str;
            }
        }
        /// <summary>
        /// Three text values. Like the other holders here, each starts as an empty string rather
        /// than null.
        /// </summary>
        private class ComputerHardFingerPrint
        {
            public string InstallDate;
            public string SerialNumber;
            public string OSCaption;

            public ComputerHardFingerPrint()
            {
                string str;
                this.InstallDate = str = "";
                this.SerialNumber = str;
                this.OSCaption = str;
            }
        }
        /// <summary>
        /// Eight text values describing the operating system, all starting as empty strings.
        /// </summary>
        private class OSInformation
        {
            public string Caption;
            public string CodeSet;
            public string CSDVersion;
            public string LastBootUpTime;
            public string OSArchitecture;
            public string Version;
            public string SystemDirectory;
            public string WindowsDirectory;

            public OSInformation()
            {
                string str;
                this.Caption = str = "";
                this.CodeSet = str;
                this.CSDVersion = str;
                this.LastBootUpTime = str;
                this.OSArchitecture = str;
                this.Version = str;
                this.SystemDirectory = str;
                this.WindowsDirectory = str;
            }
        }
        /// <summary>
        /// A named percentage. LoadSettings builds one per entry it reads from the settings file.
        /// </summary>
        private class Vats
        {
            public string Name;
            public float Percentage;

            public Vats()
            {
                Name = "";
                Percentage = 0;
            }

            /// <summary>
            /// Overwrites both fields with the other instance's values, so an array slot can take
            /// over an entry's contents without sharing the object itself.
            /// </summary>
            public void Copy(Vats copy)
            {
                this.Name = copy.Name;
                this.Percentage = copy.Percentage;
            }
        }
        /// <summary>
        /// A single name. LoadSettings always fills exactly five of these when it reads an older
        /// settings file.
        /// </summary>
        private class PriceGroup
        {
            public string Name;

            public PriceGroup()
            {
                Name = "";
            }

            public void Copy(PriceGroup copy)
            {
                this.Name = copy.Name;
            }
        }
        /// <summary>
        /// One database connection's settings. GetDatabaseFromServer fills the first six values
        /// from the users file, and ConnectToDatabase turns them into a connection string.
        /// </summary>
        private class DatabaseConnections
        {
            public string Name;
            public string FileName;
            public string DataSource;
            public bool WindowsAuthentication;
            public string Username;
            public string Password;
            public bool IntegratedSecurity;
            public bool UserInstance;
            public Int16 ConnectTimeOut;
            public bool UseUserForSQLAuth;

            /// <summary>
            /// The defaults select Windows authentication, integrated security and a user instance
            /// with a 30-second time-out. GetDatabaseFromServer does not set WindowsAuthentication,
            /// Username or Password, so a connection it builds keeps these defaults and
            /// ConnectToDatabase adds no user ID or password for it.
            /// </summary>
            public DatabaseConnections()
            {
                Name = "";
                FileName = "";
                DataSource = "";
                WindowsAuthentication = true;
                Username = "";
                this.Password = "";
                IntegratedSecurity = true;
                UserInstance = true;
                ConnectTimeOut = 30;
                UseUserForSQLAuth = true;
            }

            /// <summary>
            /// Copies every field, the password included, so the target ends up equal to the source
            /// field for field.
            /// </summary>
            public void Copy(DatabaseConnections copy)
            {
                this.Name = copy.Name;
                this.FileName = copy.FileName;
                this.DataSource = copy.DataSource;
                this.WindowsAuthentication = copy.WindowsAuthentication;
                this.Username = copy.Username;
                this.Password = copy.Password;
                this.IntegratedSecurity = copy.IntegratedSecurity;
                this.UserInstance = copy.UserInstance;
                this.ConnectTimeOut = copy.ConnectTimeOut;
                this.UseUserForSQLAuth = copy.UseUserForSQLAuth;
            }
        }
        /// <summary>
        /// A country name together with its currency text.
        /// </summary>
        private class Countries
        {
            public string Name;
            public string Currency;

            public Countries()
            {
                Name = "";
                Currency = "";
            }

            public void Copy(Countries copy)
            {
                this.Name = copy.Name;
                this.Currency = copy.Currency;
            }
        }
        /// <summary>
        /// Backup choices: a target folder, a frequency, whether to overwrite, a message setting, a
        /// database index, and which parts (database, settings, users) to include.
        /// </summary>
        private class Backups
        {
            public string Name;
            public string Folder;
            public Int16 Frequency;
            public bool Overwrite;
            public Int16 Message;
            public Int16 DatabaseNumber;
            public bool Database;
            public bool Settings;
            public bool Users;

            /// <summary>
            /// A new entry starts with every flag off and every number at zero, so nothing is
            /// chosen until the entry is filled.
            /// </summary>
            public Backups()
            {
                Name = "";
                Folder = "";
                Frequency = 0;
                Overwrite = false;
                Message = 0;
                Database = false;
                Settings = false;
                Users = false;
                DatabaseNumber = 0;
            }

            /// <summary>
            /// Copies all nine fields, DatabaseNumber included, even though it is assigned last.
            /// </summary>
            public void Copy(Backups copy)
            {
                this.Name = copy.Name;
                this.Folder = copy.Folder;
                this.Frequency = copy.Frequency;
                this.Overwrite = copy.Overwrite;
                this.Message = copy.Message;
                this.Database = copy.Database;
                this.Settings = copy.Settings;
                this.Users = copy.Users;
                this.DatabaseNumber = copy.DatabaseNumber;
            }
        }
        /// <summary>
        /// A single title name, read from older settings files.
        /// </summary>
        private class Titles
        {
            public string Name;

            public Titles()
            {
                Name = "";
            }

            public void Copy(Titles copy)
            {
                this.Name = copy.Name;
            }
        }
        /// <summary>
        /// A single discount percentage. LoadSettings reads as many of these as the count stored in
        /// the file.
        /// </summary>
        private class StandardDiscounts
        {
            public float Percent;

            public StandardDiscounts()
            {
                Percent = 0f;
            }

            public void Copy(StandardDiscounts copy)
            {
                this.Percent = copy.Percent;
            }
        }
    
        /// <summary>
        /// The language code the texts are chosen by, from the user interface culture: "en",
        /// "no", "de" (the Danish texts) or "fi"; any other culture gives "", the Swedish texts.
        /// </summary>
        private string GetSelectedLanguage()
        {
            // The two-letter name is the neutral language, so every regional variant maps the same
            // way. For example, Norwegian Bokmål ("nb") and Nynorsk ("nn") both give "no".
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
            // Trailing whitespace is trimmed first, so "Delete the row? " still counts as a
            // question. A null message gets the plain message title.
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
            // The culture's decimal sign is needed because TryParse below reads the text in the
            // current culture.
            string separator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            double value;
            // Both ',' and '.' are turned into the culture's sign, so "12,5" and "12.5" both parse
            // as 12.5 whatever the culture. Null or blank text fails to parse and gives 0.
            if (!double.TryParse((price ?? "").Trim().Replace(",", separator).Replace(".", separator), out value))
            {
                value = 0;
            }
            // Midpoints round away from zero. With roundOff, 12.5 becomes 13; without it, the
            // value is kept to two decimals.
            value = Math.Round(value, roundOff ? 0 : 2, MidpointRounding.AwayFromZero);
            // Always shows two decimals using the current culture's decimal sign, even after
            // rounding to whole units. For example, 13 is shown as "13.00" when the sign is '.'.
            string text = value.ToString("0.00");
            if (showCurrency)
            {
                // The currency comes after the amount, separated by one space, for example "13.00"
                // followed by a space and the currency text.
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
            // A null text gives an empty result instead of throwing.
            foreach (char c in text ?? "")
            {
                // Only the ASCII digits 0–9 are kept, so "123-45 67" becomes "1234567" and any
                // other digit characters are dropped.
                if (c >= '0' && c <= '9')
                {
                    digits.Append(c);
                }
            }
            return digits.ToString();
        }
        /// <summary>
        /// Reads EEset.bin from binDirectory into the form's settings fields. Returns true once the
        /// whole file has been read. Returns false at once if the file does not exist, or after
        /// every attempt has failed. Values assigned before a failure in an attempt stay assigned,
        /// and the next attempt reads them again from the start of the file.
        /// </summary>
        private bool LoadSettings()
        {
            // Done before the file is opened, so the address is refreshed even when the settings
            // file turns out to be missing.
            localIpAddress = GetInformationIpAddress();

            BinaryReader reader;
            short liVersion, loop, loop2, loop3, i, intunit;
            string strVersion;
            // The window title is captured here and put back before a successful return, and also
            // after the last failed attempt.
            string strTitle = this.Text;

            // Called once before the loop. ProcessStop sits in the finally block, so it runs after
            // every attempt, including the one that returns.
            ProcessStart();
            FileStream fileIo = null;

            // Up to maxLoadAttempts passes. Only errors other than FileNotFoundException lead to
            // another pass, after a wait of timeBetweenSaveLoad.
            for (int i3 = 0; i3 < maxLoadAttempts; i3++)
            {
                try
                {
                    // Plain concatenation, so binDirectory must already end with a path separator.
                    fileIo = new FileStream(binDirectory + "EEset.bin", FileMode.Open, FileAccess.Read);
                    reader = new BinaryReader(fileIo);
                    // The first string holds the file's version. Every read after it depends on
                    // that version, so the reads must stay in exactly this order.
                    strVersion = reader.ReadString();
                    liVersion = 0;

                    // The version number is taken from character 8 onward. A 9-character string
                    // gives its last digit, and a 10-character string gives its last two digits
                    // (for example "17"). Any other length leaves the version at 0, which reads
                    // every "<= 14" group and skips every ">=" group.
                    if (strVersion.Length == 9)
                    {
                        liVersion = Convert.ToInt16(strVersion.Substring(8, 1));
                    }
                    else if (strVersion.Length == 10)
                    {
                        liVersion = Convert.ToInt16(strVersion.Substring(8, 2));
                    }

                    // Groups marked "<= 14" exist only in files of version 14 or older. For newer
                    // files these arrays are not touched here and keep whatever they already held.
                    if (liVersion <= 14)
                    {
                        try
                        {
                            priceGroup = null;
                        }
                        catch (Exception) { }
                        // The number of price groups is fixed at five: the file stores no count
                        // for them, only five names.
                        priceGroup = new PriceGroup[5];
                        for (int i4 = 0; i4 < priceGroup.Length; i4++) priceGroup[i4] = new PriceGroup();
                        for (int i4 = 0; i4 < priceGroup.Length; i4++)
                        {
                            priceGroup[i4].Name = reader.ReadString();
                        }
                    }

                    // The number of document sizes, stored as text. Text that is not a number
                    // throws, which sends this attempt to the retry path.
                    int iDocumentSize = Convert.ToInt16(reader.ReadString());

                    // Any ',' is turned into '.' and the text is parsed with the invariant
                    // culture, so "37,8" and "37.8" both give 37.8 whatever the machine's culture.
                    floatPixelPerCm = Convert.ToSingle(reader.ReadString().Replace(',', '.'), CultureInfo.InvariantCulture);

                    try
                    {
                        documentSize = null;
                    }
                    catch (Exception) { }
                    // A fresh array sized from the file's count. Every slot is filled with a new
                    // object before any values are read into it.
                    documentSize = new DocumentSize[iDocumentSize];

                    for (int i4 = 0; i4 < documentSize.Length; i4++) documentSize[i4] = new DocumentSize();
                    for (loop3 = 0; loop3 < iDocumentSize; loop3++)
                    {
                        documentSize[loop3].X = Convert.ToSingle(reader.ReadString().Replace(',', '.'), CultureInfo.InvariantCulture);
                        documentSize[loop3].Y = Convert.ToSingle(reader.ReadString().Replace(',', '.'), CultureInfo.InvariantCulture);
                        documentSize[loop3].Name = reader.ReadString();

                        // Each dimension is kept within 1 to 99. For example, a stored 0.5 becomes
                        // 1 and a stored 120 becomes 99.
                        if (documentSize[loop3].X > 99)
                            documentSize[loop3].X = 99;
                        if (documentSize[loop3].X < 1)
                            documentSize[loop3].X = 1;

                        if (documentSize[loop3].Y > 99)
                            documentSize[loop3].Y = 99;
                        if (documentSize[loop3].Y < 1)
                            documentSize[loop3].Y = 1;
                    }

                    if (liVersion <= 14)
                    {
                        // A count of payment terms, followed by that many name and days pairs.
                        short intTerms = Convert.ToInt16(reader.ReadString());

                        try
                        {
                            term = null;
                        }
                        catch (Exception) { }
                        term = new Terms[intTerms];

                        for (int i4 = 0; i4 < term.Length; i4++) term[i4] = new Terms();
                        for (loop2 = 0; loop2 < intTerms; loop2++)
                        {
                            term[loop2].Name = reader.ReadString();
                            term[loop2].Days = Convert.ToInt16(reader.ReadString());
                        }
                    }

                    if (liVersion <= 14)
                    {
                        // A count of units, followed by that many name and abbreviation pairs.
                        intunit = Convert.ToInt16(reader.ReadString());
                        try
                        {
                            unit = null;
                        }
                        catch (Exception) { }
                        unit = new Units[intunit];
                        for (int i4 = 0; i4 < unit.Length; i4++) unit[i4] = new Units();
                        for (loop = 0; loop < intunit; loop++)
                        {
                            unit[loop].Name = reader.ReadString();
                            unit[loop].Abbreviation = reader.ReadString();
                        }
                    }

                    // Currencies are stored only up to version 13. Inside that range, later
                    // versions add fields: version 12, for example, reads the base twelve values
                    // plus RoundUp, RoundDown and Default.
                    if (liVersion <= 13)
                    {
                        short intCurrencies = Convert.ToInt16(reader.ReadString());
                        try
                        {
                            currency = null;
                        }
                        catch (Exception) { }
                        currency = new Currencies[intCurrencies];
                        for (int i4 = 0; i4 < currency.Length; i4++) currency[i4] = new Currencies();
                        for (i = 0; i < intCurrencies; i++)
                        {
                            currency[i].International = reader.ReadString();
                            currency[i].Name = reader.ReadString();
                            currency[i].Abbreviation = reader.ReadString();
                            currency[i].Suffix = Convert.ToBoolean(reader.ReadString());
                            currency[i].Decimals = Convert.ToInt16(reader.ReadString());
                            // Round, Ignore and Redebit are parsed with the current culture,
                            // without the comma replacement used for the document sizes.
                            currency[i].Round = Convert.ToDouble(reader.ReadString());
                            currency[i].Divider = Convert.ToBoolean(reader.ReadString());
                            currency[i].StringDivider = reader.ReadString();
                            currency[i].UseInternational = Convert.ToBoolean(reader.ReadString());
                            currency[i].UseAbbreviation = Convert.ToBoolean(reader.ReadString());
                            currency[i].Ignore = Convert.ToDouble(reader.ReadString());
                            currency[i].Redebit = Convert.ToDouble(reader.ReadString());
                            // The rounding-direction flags first appear in version 10.
                            if (liVersion >= 10)
                            {
                                currency[i].RoundUp = Convert.ToBoolean(reader.ReadString());
                                currency[i].RoundDown = Convert.ToBoolean(reader.ReadString());
                            }
                            // The Default flag first appears in version 11, after both rounding
                            // flags.
                            if (liVersion >= 11)
                            {
                                currency[i].Default = Convert.ToBoolean(reader.ReadString());
                            }
                        }
                    }

                    if (liVersion <= 14)
                    {
                        // A count of VAT entries, each a name followed by a percentage. The
                        // percentage is parsed with the current culture.
                        short intVat = Convert.ToInt16(reader.ReadString());
                        try
                        {
                            vat = null;
                        }
                        catch (Exception) { }
                        vat = new Vats[intVat];
                        for (int i4 = 0; i4 < vat.Length; i4++) vat[i4] = new Vats();
                        for (loop3 = 0; loop3 < intVat; loop3++)
                        {
                            vat[loop3].Name = reader.ReadString();
                            vat[loop3].Percentage = Convert.ToSingle(reader.ReadString());
                        }
                    }

                    if (liVersion <= 14)
                    {
                        // A count of countries, each a name followed by its currency text.
                        short intCountries = Convert.ToInt16(reader.ReadString());
                        try
                        {
                            country = null;
                        }
                        catch (Exception) { }
                        country = new Countries[intCountries];
                        for (int i4 = 0; i4 < country.Length; i4++) country[i4] = new Countries();
                        for (loop = 0; loop < intCountries; loop++)
                        {
                            country[loop].Name = reader.ReadString();
                            country[loop].Currency = reader.ReadString();
                        }
                    }

                    if (liVersion <= 14)
                    {
                        // A count of titles, followed by that many names.
                        short intTitle = Convert.ToInt16(reader.ReadString());
                        try
                        {
                            title = null;
                        }
                        catch (Exception) { }
                        title = new Titles[intTitle];
                        for (int i4 = 0; i4 < title.Length; i4++) title[i4] = new Titles();
                        for (loop = 0; loop < intTitle; loop++)
                        {
                            title[loop].Name = reader.ReadString();
                        }
                    }

                    // These three message flags and searchMaxResults are read for every version.
                    boolMessageValidate = Convert.ToBoolean(reader.ReadString());
                    boolMessageDelete = Convert.ToBoolean(reader.ReadString());
                    boolMessageHelp = Convert.ToBoolean(reader.ReadString());

                    searchMaxResults = Convert.ToInt16(reader.ReadString());

                    // Numbering, OCR and reminder settings, followed by the standard discounts,
                    // exist only up to version 14. Their order in the file is exactly the order of
                    // these reads.
                    if (liVersion <= 14)
                    {
                        minimumOrderNumber = Convert.ToInt32(reader.ReadString());
                        separateOrderNumber = Convert.ToBoolean(reader.ReadString());
                        increamentOrderNumber = Convert.ToInt32(reader.ReadString());
                        minimumTicketNumber = Convert.ToInt32(reader.ReadString());
                        increamentTicketNumber = Convert.ToInt32(reader.ReadString());
                        minimumAgreementNumber = Convert.ToInt32(reader.ReadString());
                        increamentAgreementNumber = Convert.ToInt32(reader.ReadString());
                        minimumCustomerNumber = Convert.ToInt32(reader.ReadString());
                        increamentCustomerNumber = Convert.ToInt32(reader.ReadString());
                        generateCustomerNumber = Convert.ToBoolean(reader.ReadString());
                        minimumBillNumber = Convert.ToInt32(reader.ReadString());
                        increamentBillNumber = Convert.ToInt32(reader.ReadString());
                        minimumCreditBillNumber = Convert.ToInt32(reader.ReadString());
                        increamentCreditBillNumber = Convert.ToInt32(reader.ReadString());
                        minimumFeeNumber = Convert.ToInt32(reader.ReadString());
                        increamentFeeNumber = Convert.ToInt32(reader.ReadString());
                        ocrUse = Convert.ToBoolean(reader.ReadString());
                        ocrCustomerNumber = Convert.ToBoolean(reader.ReadString());
                        ocrBillNumber = Convert.ToBoolean(reader.ReadString());
                        ocrOrganisationNumber = Convert.ToBoolean(reader.ReadString());
                        ocrCustomerNumberOrder = Convert.ToInt16(reader.ReadString());
                        ocrBillNumberOrder = Convert.ToInt16(reader.ReadString());
                        ocrOrganisationNumberOrder = Convert.ToInt16(reader.ReadString());
                        maximumOcrNumber = Convert.ToInt16(reader.ReadString());
                        minimumOcrNumber = Convert.ToInt16(reader.ReadString());
                        fillOcrNumber = reader.ReadString();
                        maxBillRemind = Convert.ToInt16(reader.ReadString());
                        feeBillRemind = Convert.ToInt16(reader.ReadString());
                        maxOneBillRemind = Convert.ToBoolean(reader.ReadString());
                        boolRebillRees = Convert.ToBoolean(reader.ReadString());
                        boolUpdateFeeDescription = Convert.ToBoolean(reader.ReadString());
                        strUpdateFeeDescription = reader.ReadString();

                        // Rabatt i förväg
                        short intDiscount = Convert.ToInt16(reader.ReadString());

                        try
                        {
                            standardDiscount = null;
                        }
                        catch (Exception) { }
                        // The discount count is read just before this array is built, and then
                        // that many percentages follow.
                        standardDiscount = new StandardDiscounts[intDiscount];

                        for (int i4 = 0; i4 < standardDiscount.Length; i4++) standardDiscount[i4] = new StandardDiscounts();
                        for (i = 0; i < intDiscount; i++)
                        {
                            standardDiscount[i].Percent = Convert.ToSingle(reader.ReadString());
                        }
                    }

                    // Image-saving settings and the file names and paths for bills, reminders and
                    // credit bills are read for every version.
                    saveFileAuto = Convert.ToBoolean(reader.ReadString());
                    saveFileResolution = Convert.ToInt16(reader.ReadString());
                    saveFileBit = Convert.ToInt16(reader.ReadString());
                    saveFileFormat = reader.ReadString();
                    saveFileTransparent = Convert.ToBoolean(reader.ReadString());
                    saveFileNameBill = reader.ReadString();
                    saveFileNameBillRemind = reader.ReadString();
                    saveFileNameCreditBill = reader.ReadString();
                    saveFilePathBill = reader.ReadString();
                    saveFilePathBillRemind = reader.ReadString();
                    saveFilePathCreditBill = reader.ReadString();

                    // Version 2 added names and paths for the customer, agreement and cancellation
                    // documents.
                    if (liVersion >= 2)
                    {
                        saveFileNameDocumentCustomer = reader.ReadString();
                        saveFileNameDocumentAgreement = reader.ReadString();
                        saveFileNameDocumentCancel = reader.ReadString();
                        saveFilePathDocumentCustomer = reader.ReadString();
                        saveFilePathDocumentAgreement = reader.ReadString();
                        saveFilePathDocumentCancel = reader.ReadString();
                    }

                    // Version 3 added, for each document kind, one flag for the print date and one
                    // for the document date.
                    if (liVersion >= 3)
                    {
                        saveFileBillPrintDate = Convert.ToBoolean(reader.ReadString());
                        saveFileBillRemindPrintDate = Convert.ToBoolean(reader.ReadString());
                        saveFileCreditBillPrintDate = Convert.ToBoolean(reader.ReadString());
                        saveFileDocumentCustomerPrintDate = Convert.ToBoolean(reader.ReadString());
                        saveFileDocumentAgreementPrintDate = Convert.ToBoolean(reader.ReadString());
                        saveFileDocumentCancelPrintDate = Convert.ToBoolean(reader.ReadString());
                        saveFileBillDocumentDate = Convert.ToBoolean(reader.ReadString());
                        saveFileBillRemindDocumentDate = Convert.ToBoolean(reader.ReadString());
                        saveFileCreditBillDocumentDate = Convert.ToBoolean(reader.ReadString());
                        saveFileDocumentCustomerDocumentDate = Convert.ToBoolean(reader.ReadString());
                        saveFileDocumentAgreementDocumentDate = Convert.ToBoolean(reader.ReadString());
                        saveFileDocumentCancelDocumentDate = Convert.ToBoolean(reader.ReadString());
                    }

                    // Version 13 added the offer's file name, path and both date flags.
                    if (liVersion >= 13)
                    {
                        saveFileNameOffer = reader.ReadString();
                        saveFilePathOffer = reader.ReadString();
                        saveFileOfferPrintDate = Convert.ToBoolean(reader.ReadString());
                        saveFileOfferDocumentDate = Convert.ToBoolean(reader.ReadString());
                    }

                    // The performance flag, the search and unmark settings, and the drop-down and
                    // history sizes are read for every version. The only exception is
                    // boolIncludeAllSubstrings, which first appears in version 4.
                    boolOptimizePerformance = Convert.ToBoolean(reader.ReadString());

                    boolAdvancedSearchAuto = Convert.ToBoolean(reader.ReadString());
                    boolAdvancedSearchOpen = Convert.ToBoolean(reader.ReadString());
                    boolUnmarkNewAuto = Convert.ToBoolean(reader.ReadString());
                    boolUnmarkNewDays = Convert.ToBoolean(reader.ReadString());
                    intUnmarkNewDays = Convert.ToInt16(reader.ReadString());
                    if (liVersion >= 4)
                    {
                        boolIncludeAllSubstrings = Convert.ToBoolean(reader.ReadString());
                    }

                    maxDropDown = Convert.ToInt16(reader.ReadString());
                    fillCustomerComboBoxes = Convert.ToBoolean(reader.ReadString());
                    customerSearchHistory = Convert.ToInt16(reader.ReadString());

                    // Version 3 also added the insert and ask flags for agreement and cancellation
                    // documents, stored at this position in the file.
                    if (liVersion >= 3)
                    {
                        boolInsertDocumentAgreement = Convert.ToBoolean(reader.ReadString());
                        boolInsertDocumentAgreementAsk = Convert.ToBoolean(reader.ReadString());
                        boolInsertDocumentCancel = Convert.ToBoolean(reader.ReadString());
                        boolInsertDocumentCancelAsk = Convert.ToBoolean(reader.ReadString());
                    }

                    // Version 4 added the PDF properties, the security flags for each document
                    // kind, two passwords, and the permission flags, in this order.
                    if (liVersion >= 4)
                    {
                        pdfTitle = reader.ReadString();
                        pdfAuthor = reader.ReadString();
                        pdfSubject = reader.ReadString();
                        pdfKeywords = reader.ReadString();
                        pdfSecurityBill = Convert.ToBoolean(reader.ReadString());
                        pdfSecurityBillRemind = Convert.ToBoolean(reader.ReadString());
                        pdfSecurityCreditBill = Convert.ToBoolean(reader.ReadString());
                        pdfSecurityDocumentAgreement = Convert.ToBoolean(reader.ReadString());
                        pdfSecurityDocumentCustomer = Convert.ToBoolean(reader.ReadString());
                        pdfSecurityDocumentCancel = Convert.ToBoolean(reader.ReadString());
                        pdfUserPassword = reader.ReadString();
                        pdfOwnerPassword = reader.ReadString();
                        pdfEncrypted40Bit = Convert.ToBoolean(reader.ReadString());
                        pdfPermitAccessibilityExtractContent = Convert.ToBoolean(reader.ReadString());
                        pdfPermitAnnotations = Convert.ToBoolean(reader.ReadString());
                        pdfPermitAssembleDocument = Convert.ToBoolean(reader.ReadString());
                        pdfPermitExtractContent = Convert.ToBoolean(reader.ReadString());
                        pdfPermitFormsFill = Convert.ToBoolean(reader.ReadString());
                        pdfPermitFullQualityPrint = Convert.ToBoolean(reader.ReadString());
                        pdfPermitModifyDocument = Convert.ToBoolean(reader.ReadString());
                        pdfPermitPrint = Convert.ToBoolean(reader.ReadString());
                    }

                    if (liVersion >= 6)
                    {
                        // The sort order used in queries is accepted only when it is exactly
                        // "ASC", "DESC" or empty. Anything else, including "asc", is replaced by
                        // empty.
                        string strTemp = reader.ReadString();
                        sqlOrderResults = strTemp;
                        if (strTemp != "ASC" && sqlOrderResults != "DESC" && sqlOrderResults != "")
                        {
                            sqlOrderResults = "";
                        }
                    }

                    // Email settings
                    if (liVersion >= 7)
                    {
                        // Version 7 added the mail server, port, time-out, pickup directory, and
                        // file name settings.
                        emailSmptServer = reader.ReadString();
                        emailPort = reader.ReadString();
                        emailTimeOut = Convert.ToInt16(reader.ReadString());
                        emailPickupDirectoryLocation = reader.ReadString();
                        emailSpecifiedPickupDirectory = Convert.ToBoolean(reader.ReadString());
                        emailFileName = reader.ReadString();
                    }

                    if (liVersion >= 9)
                    {
                        // Version 9 added the wait and maximum values. They are checked against 1
                        // to 9999 below.
                        emailWait = Convert.ToInt16(reader.ReadString());
                        emailMax = Convert.ToInt16(reader.ReadString());
                    }

                    if (liVersion >= 16)
                    {
                        // Version 16 added the sleep-mode flag.
                        emailPreventSleepMode = Convert.ToBoolean(reader.ReadString());
                    }

                    if (liVersion >= 17)
                    {
                        // Version 17 added the mail user name and password, both passed through
                        // DeCryptString, together with the SSL flag.
                        emailUsername = DeCryptString(reader.ReadString());
                        emailPassword = DeCryptString(reader.ReadString());
                        emailSsl = Convert.ToBoolean(reader.ReadString());
                    }

                    if (liVersion >= 8)
                    {
                        // In the file, this version-8 group comes after the groups for versions 9,
                        // 16 and 17. The reads follow file position, not version order, so new
                        // groups must be added only at the end.
                        cultureName = reader.ReadString();
                        encodingCodePage = Convert.ToInt32(reader.ReadString());
                    }

                    if (liVersion >= 12)
                    {
                        // Version 12 added the maximum size of the current-list update.
                        intUpdateCurrentListMax = Convert.ToInt32(reader.ReadString());
                    }

                    if (liVersion >= 18)
                    {
                        // Version 18 added the text document's file name, path and date flag.
                        saveFileNameTextDocument = reader.ReadString();
                        saveFilePathTextDocument = reader.ReadString();
                        saveFileDateTextDocument = Convert.ToBoolean(reader.ReadString());
                    }

                    if (liVersion >= 19)
                    {
                        // Version 19 added the three city settings.
                        customerSuggestCity = Convert.ToBoolean(reader.ReadString());
                        customerAddCitiesCapital = Convert.ToBoolean(reader.ReadString());
                        customerAddCities = Convert.ToBoolean(reader.ReadString());
                    }
                    else
                    {
                        // Files older than version 19 get fixed defaults: suggest cities, but add
                        // no cities.
                        customerSuggestCity = true;
                        customerAddCitiesCapital = false;
                        customerAddCities = false;
                    }

                    if (liVersion >= 20)
                    {
                        // Version 20 added the country-suggestion flag. Older files default it to
                        // true.
                        customerSuggestCountry = Convert.ToBoolean(reader.ReadString());
                    }
                    else
                    {
                        customerSuggestCountry = true;
                    }

                    // Control of values
                    short intEmailTimeout = emailTimeOut;
                    // Values outside 1 to 9999 are reset to 1; for example, 0 and 10000 both
                    // become 1. The fields are checked even when an older file did not set them,
                    // in which case their previous values are tested.
                    if (intEmailTimeout < 1 || intEmailTimeout > 9999) emailTimeOut = 1;
                    short intEmailWait = emailWait;
                    if (intEmailWait < 1 || intEmailWait > 9999) emailWait = 1;
                    short intEmailMax = emailMax;
                    if (intEmailMax < 1 || intEmailMax > 9999) emailMax = 1;

                    // Closed only after every read has succeeded. Error paths close the stream in
                    // their own catch blocks.
                    fileIo.Close();
                    this.Text = strTitle;
                    return true;
                }
                catch (FileNotFoundException)
                {
                    try
                    {
                        // The close is wrapped so that a stream that was never opened, or that
                        // fails to close, cannot hide the false result.
                        fileIo.Close();
                    }
                    catch (Exception) { }
                    // A missing file is not retried: the method returns false at once and does not
                    // restore the title.
                    return false;
                }
                catch (Exception)
                {
                    try
                    {
                        // The close sits in its own try so that the wait and the next attempt
                        // still happen if closing fails, including when no stream was opened.
                        fileIo.Close();
                    }
                    catch (Exception) { }

                    // Gives whatever blocked the read time to finish before the file is opened
                    // again.
                    Thread.Sleep((int)timeBetweenSaveLoad);
                }
                finally
                {
                    ProcessStop();
                }
            }
            // Reached only after every attempt has failed with an error other than a missing file.
            this.Text = strTitle;
            return false;
        }
        /// <summary>
        /// The attribute only decides that the bool is marshalled as one byte if the method is
        /// reached through interop; managed callers see an ordinary bool.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadCurrentServer()
        {
            // For license type 11, fixed server values are used and SI.bin is never read, so
            // currentServer and the TCP fields keep their previous values.
            if (this.licenseType == 11)
            {
                this.boolLocalServer = true;
                this.serverTimeOut = 20;
                this.userDefinedServerKey = "SERVER_KEY_PLACEHOLDER";
                this.boolTcpClient = false;
                return true;
            }
            ProcessStart();
            FileStream fileStream = null;
            int num = 0;
            // Up to five attempts, 500 ms apart. Every error is written to the error log.
            while (num < 5)
            {
                try
                {
                    // SI.bin holds nine strings in a fixed order: local-server flag, server,
                    // time-out, key, TCP flag, TCP address, TCP port, TCP time-out and TCP
                    // attempts.
                    fileStream = new FileStream(this.serverDirectory + "SI.bin", FileMode.Open, FileAccess.Read);
                    BinaryReader binaryReader = new BinaryReader(fileStream);
                    this.boolLocalServer = this.DeCryptBool(binaryReader.ReadString());
                    if (this.licenseType == 11)
                    {
                        this.boolLocalServer = true;
                    }
                    this.currentServer = this.DeCryptString(binaryReader.ReadString());
                    // Numbers are stored as text and converted after DeCryptString. A value that
                    // is not a number throws, which is logged and retried.
                    this.serverTimeOut = Convert.ToInt16(this.DeCryptString(binaryReader.ReadString()));
                    this.userDefinedServerKey = this.DeCryptString(binaryReader.ReadString());
                    this.boolTcpClient = this.DeCryptBool(binaryReader.ReadString());
                    this.currentTcpIPAdress = this.DeCryptString(binaryReader.ReadString());
                    this.currentTcpPort = Convert.ToInt32(this.DeCryptString(binaryReader.ReadString()));
                    this.serverTimeOutTcp = Convert.ToInt16(this.DeCryptString(binaryReader.ReadString()));
                    this.serverAttemptsTcp = Convert.ToInt16(this.DeCryptString(binaryReader.ReadString()));
                    fileStream.Close();
                    // Must run after the TCP time-out and attempt count are read, because it
                    // divides one by the other.
                    this.CalculateServerTimeOutTcpIncrement();
                    return true;
                }
                catch (FileNotFoundException fileNotFoundException)
                {
                    DateTime now = DateTime.Now;
                    // A missing SI.bin is logged once and ends the method without another attempt.
                    SaveErrorLogEntry(now, string.Concat(fileNotFoundException.Message), "");
                    return false;
                }
                catch (Exception ex)
                {
                    DateTime now = DateTime.Now;
                    // Each failed attempt is logged before the retry, so five failures leave five
                    // entries plus the final one below.
                    SaveErrorLogEntry(now, string.Concat(ex.Message), "");
                    try
                    {
                        fileStream.Close();
                    }
                    catch
                    {
                    }
                    Thread.Sleep(500);
                }
                finally
                {
                    ProcessStop();
                }
                num++;
            }
            DateTime dateTime = DateTime.Now;
            // Written after all five attempts have failed.
            SaveErrorLogEntry(dateTime, "The server information could not be loaded", "");
            return false;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadCurrentConnection()
        {
            // Reads the name of the chosen connection from CI.tmp in tempDirectory. A missing file
            // returns false without any log entry; other errors are retried five times before one
            // entry is logged.
            ProcessStart();
            FileStream fileStream = null;
            int num = 0;
            while (num < 5)
            {
                try
                {
                    fileStream = new FileStream(this.tempDirectory + "CI.tmp", FileMode.Open, FileAccess.Read);
                    // The file holds a single string, which is passed through DeCryptString.
                    this.currentConnectionName = this.DeCryptString(new BinaryReader(fileStream).ReadString());
                    fileStream.Close();
                    return true;
                }
                catch (FileNotFoundException)
                {
                    return false;
                }
                catch (Exception ex)
                {
                    try
                    {
                        fileStream.Close();
                    }
                    catch
                    {
                    }
                    // The pause before the next try is fixed at 500 ms here, unlike LoadSettings,
                    // which uses timeBetweenSaveLoad.
                    Thread.Sleep(500);
                }
                finally
                {
                    ProcessStop();
                }
                num++;
            }
            DateTime now = DateTime.Now;
            SaveErrorLogEntry(now, "The connection could not be loaded", "");
            return false;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadCurrentUser()
        {
            // Reads the current user's name and password from UI.tmp, with the same retry and
            // logging rules as LoadCurrentConnection.
            FileStream fileStream = null;
            ProcessStart();
            int num = 0;
            while (num < 5)
            {
                try
                {
                    fileStream = new FileStream(this.tempDirectory + "UI.tmp", FileMode.Open, FileAccess.Read);
                    BinaryReader binaryReader = new BinaryReader(fileStream);
                    // The name must come before the password, the order in which the file holds
                    // them.
                    this.currentUserName = this.DeCryptString(binaryReader.ReadString());
                    this.currentUserPassword = this.DeCryptString(binaryReader.ReadString());
                    fileStream.Close();
                    return true;
                }
                catch (FileNotFoundException)
                {
                    return false;
                }
                catch (Exception ex)
                {
                    try
                    {
                        fileStream.Close();
                    }
                    catch
                    {
                    }
                    Thread.Sleep(500);
                }
                finally
                {
                    ProcessStop();
                }
                num++;
            }
            DateTime now = DateTime.Now;
            SaveErrorLogEntry(now, "The user could not be loaded", "");
            return false;
        }
        /// <summary>
        /// Makes the connection of that name in the server's users file this form's
        /// databaseConnection2; false when the file holds no such connection.
        /// </summary>
        private bool GetDatabaseFromServer(string connectionName)
        {
            // The name is compared in its stored form, so it goes through EnCryptString before the
            // lookup.
            string[] values = UsersFile.FindConnection(GetUsersFileName(), EnCryptString(connectionName));
            if (values == null)
            {
                return false;
            }
            // A new object replaces databaseConnection2 only after a match is found. When nothing
            // matches, the previous connection is left unchanged.
            databaseConnection2 = new DatabaseConnections();
            // The row's first six values are name, file name, data source, integrated security,
            // user instance and time-out. The values after index 5 are not read.
            databaseConnection2.Name = DeCryptString(values[0]);
            databaseConnection2.FileName = DeCryptString(values[1]);
            databaseConnection2.DataSource = DeCryptString(values[2]);
            databaseConnection2.IntegratedSecurity = DeCryptBool(values[3]);
            databaseConnection2.UserInstance = DeCryptBool(values[4]);
            databaseConnection2.ConnectTimeOut = Convert.ToInt16(DeCryptString(values[5]));
            return true;
        }
        /// <summary>
        /// Logs the user in: loggedInUser gets the rights stored for that name and password in the
        /// server's users file (in the order UserSettings writes them), and an administrator gets
        /// full rights. False when no user has that name and password.
        /// </summary>
        private bool LoadUserSettings(string userName, string password)
        {
            // Both the name and the password are compared in their stored form.
            string[] values = UsersFile.FindUser(GetUsersFileName(), EnCryptString(userName), EnCryptString(password));
            if (values == null)
            {
                return false;
            }
            // Both helpers capture i, so each call reads the next value and moves one place
            // forward. A row therefore needs at least 44 values, and the assignments below must
            // keep the file's order.
            int i = 0;
            Func<string> next = () => DeCryptString(values[i++]);
            Func<UserAccess> access = () => ConvertToUserAccess(Convert.ToInt16(next()));
            Users2 user = new Users2();
            user.UserName = next(); user.FullName = next(); user.Password = next();
            // The admin flag uses values[i++] directly, which still advances the same counter as
            // next().
            user.PasswordCriteria = Convert.ToInt16(next()); user.Admin = DeCryptBool(values[i++]);
            // Each area stores its read, save-new, save-changes and delete rights as stored
            // numbers. Customers, orders, bills and payments also store a maximum number of search
            // results after their four rights.
            user.CustomerRead = access(); user.CustomerSaveNew = access(); user.CustomerSaveChanges = access(); user.CustomerDelete = access();
            user.CustomerMaxSearchResults = Convert.ToInt32(next());
            user.TemplateRead = access(); user.TemplateSaveNew = access(); user.TemplateSaveChanges = access(); user.TemplateDelete = access();
            user.OrderRead = access(); user.OrderSaveNew = access(); user.OrderSaveChanges = access(); user.OrderDelete = access();
            user.OrderMaxSearchResults = Convert.ToInt32(next());
            user.BillRead = access(); user.BillSaveNew = access(); user.BillSaveChanges = access(); user.BillDelete = access();
            user.BillMaxSearchResults = Convert.ToInt32(next());
            user.PaymentRead = access(); user.PaymentSaveNew = access(); user.PaymentSaveChanges = access(); user.PaymentDelete = access();
            user.PaymentMaxSearchResults = Convert.ToInt32(next());
            user.VerificationRead = access(); user.VerificationSaveNew = access(); user.VerificationSaveChanges = access(); user.VerificationDelete = access();
            user.CompanyRead = access(); user.CompanySaveNew = access(); user.CompanySaveChanges = access(); user.CompanyDelete = access();
            user.TicketRead = access(); user.TicketSaveNew = access(); user.TicketSaveChanges = access(); user.TicketDelete = access();
            // The last three values are plain flags. Together with the five values at the start
            // and the rights above, they make 44 in total.
            user.Print = DeCryptBool(values[i++]); user.Settings = DeCryptBool(values[i++]); user.Backup = DeCryptBool(values[i++]);
            // The user is assigned only after the whole row has been read, so a conversion error
            // leaves the previous user logged in.
            loggedInUser = user;
            // Must run after loggedInUser is set, since it works on the user just assigned.
            EnsureFullRightsForAdmin();
            return true;
        }
        /// <summary>
        /// Returns a new, unopened connection for the given settings, built as DatabaseEdit's
        /// PopulateData builds it; SQL authentication adds the user and password.
        /// </summary>
        private SqlConnection ConnectToDatabase(DatabaseConnections databaseConnection)
        {
            // Booleans are written as "True" or "False". With the defaults, for example, the
            // string ends "Integrated Security=True;Connect Timeout=30;User Instance=True". Values
            // are concatenated as they stand, without escaping.
            string connectionString = "Data Source=" + databaseConnection.DataSource + ";AttachDbFilename=" + databaseConnection.FileName + ";Integrated Security=" + databaseConnection.IntegratedSecurity +
                ";Connect Timeout=" + databaseConnection.ConnectTimeOut + ";User Instance=" + databaseConnection.UserInstance + "";
            // The user ID and password are added only when Windows authentication is off.
            if (databaseConnection.WindowsAuthentication == false)
            {
                connectionString += ";User ID=" + databaseConnection.Username + ";Password=" + databaseConnection.Password;
            }
            // The connection is returned unopened; the caller opens it and is responsible for
            // disposing it.
            return new SqlConnection(connectionString);
        }
    
        /// <summary>
        /// The server's users file: fileNameFileUsers with advanced file settings, otherwise
        /// Users.bin in the server directory.
        /// </summary>
        private string GetUsersFileName()
        {
            // fileNameFileUsers is used only when advanced file settings are on and the name is
            // not empty. Otherwise the file is serverDirectory followed by "Users.bin", so
            // serverDirectory must end with a separator.
            return useAdvancedFileSettings && !string.IsNullOrEmpty(fileNameFileUsers) ? fileNameFileUsers : serverDirectory + "Users.bin";
        }
        /// <summary>
        /// The form a value is stored in in the settings files: as UserSettings' XEnCryptString, the text itself.
        /// </summary>
        private string EnCryptString(string text)
        {
            return text;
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
            // The comparison ignores case, so "true" and "TRUE" both read as true. A null value
            // reads as false.
            return string.Equals(DeCryptString(text), "True", StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// Spreads the TCP time-out over the attempts: each new attempt waits this much longer.
        /// </summary>
        private void CalculateServerTimeOutTcpIncrement()
        {
            // For example, a 30-second time-out with 3 attempts gives 10 per attempt. An attempt
            // count of zero or less uses the whole time-out, which avoids dividing by zero.
            serverTimeOutTcpIncrement = serverAttemptsTcp > 0 ? serverTimeOutTcp / serverAttemptsTcp : serverTimeOutTcp;
        }
    }
}
