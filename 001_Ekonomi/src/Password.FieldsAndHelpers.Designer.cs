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
    /// Members that the other pieces of Password use: fields and nested classes as the other forms
    /// declare them, and the helpers the pieces call.
    /// </summary>
    public partial class Password : Form
    {
        public Color colorChangedText;
        public double autoScaleRatioY;
        public double autoScaleRatioX;
        public string selectedLanguage;
        private string strStandard_Message;
        private short maxSaveAttempts;
        private string binDirectory;
        private short timeBetweenSaveLoad;
        private DatabaseConnections databaseConnection2;
        public readonly Random randNum;
        private Users2 loggedInUser;
        public Currencies[] currency;
        private long minimumCustomerNumber;
        private int increamentCustomerNumber;
        private bool generateCustomerNumber;
        private long minimumTicketNumber;
        private int increamentTicketNumber;
        private PriceGroup[] priceGroup;
        private long minimumOrderNumber;
        private int increamentOrderNumber;
        private bool separateOrderNumber;
        private long minimumAgreementNumber;
        private int increamentAgreementNumber;
        private long minimumFeeNumber;
        private int increamentFeeNumber;
        private long minimumBillNumber;
        private int increamentBillNumber;
        private long minimumCreditBillNumber;
        private int increamentCreditBillNumber;
        private short maxBillRemind;
        private short feeBillRemind;
        private bool maxOneBillRemind;
        private bool boolRebillRees;
        private bool boolUpdateFeeDescription;
        private string strUpdateFeeDescription;
        public int noteFileOption;
        public string noteFileFolder;
        public int customerFileOption;
        public string customerFileFolder;
        private string strStandard_ErrorMessage;
        private string strStandard_TextDocument;
        private MainDatabaseTables[] mainDatabaseTable;
        public bool boolLoadFinished;
        private bool formOpen;
        private string[] passwordSecurity;
        private short currentPasswordSecurity;
        private string currentConnectionName;
        private string currentUserName;
        private string currentUserPassword;
        private string formDirectory;
        private short maxLoadAttempts;
        private System.Windows.Forms.Timer timerWait = new System.Windows.Forms.Timer();
        public double autoScaleExtraX;
        public double autoScaleExtraY;
        private string strHistorySqlQuery;
        private string fileNameFileSettings;
        private string fileNameFileUsers;
        private string localIpAddress;
        private string localMachineName;
        private string localUserName;
        private CultureInfo cultureSql;
        public string strDecimal;
        private string saveFileNameBill;
        private string saveFileNameBillRemind;
        private string saveFileNameCreditBill;
        private string saveFilePathBill;
        private string saveFilePathBillRemind;
        private string saveFilePathCreditBill;
        private string saveFileNameDocumentCustomer;
        private string saveFileNameDocumentAgreement;
        private string saveFileNameDocumentCancel;
        private string saveFilePathDocumentCustomer;
        private string saveFilePathDocumentAgreement;
        private string saveFilePathDocumentCancel;
        private string saveFileNameOffer;
        private string saveFilePathOffer;
        private string pdfUserPassword;
        private string pdfOwnerPassword;
        private string pdfTitle;
        private string pdfAuthor;
        private string pdfSubject;
        private string pdfKeywords;
        private string sqlOrderResults;
        private string emailSmptServer;
        private string emailPort;
        private string emailPickupDirectoryLocation;
        private string emailFileName;
        private string emailUsername;
        private string emailPassword;
        private string cultureName;
        public string saveFileNameTextDocument;
        public string saveFilePathTextDocument;
        private string strStandard_CustomerName;
        private string strStandard_CustomerNumber;
        private string strStandard_OrgNr;
        private string strStandard_Order;
        private string thisProgramName;
        private string strStandard_OrderAgreement;
        private string strStandard_OrderService;
        private string strStandard_OrderFee;
        private string strStandard_Bill;
        private string strStandard_BillRemind;
        private string strStandard_CreditBill;
        private string strStandard_Payment;
        private string strStandard_Customer;
        private string strStandard_OCRfile;
        private string strStandard_All;
        private string strStandard_Yes;
        private string strStandard_No;
        private string strStandard_UnknownFormat;
        private string strStandard_QuestionMessage;
        private string strStandard_CouldNotFindAny;
        private string strStandard_ThatMatchesCriteria;
        private string strStandard_Bills;
        private string thisProgramVersion;
        private string strStandard_BillReminds;
        private string strStandard_CreditBills;
        private string strStandard_Document;
        private string strStandard_Documents;
        private string strStandard_DocumentAgreement;
        private string strStandard_DocumentsAgreement;
        private string strStandard_DocumentCustomer;
        private string strStandard_DocumentsCustomer;
        private string strStandard_DocumentCancel;
        private string strStandard_DocumentsCancel;
        private string strStandard_Offer;
        private string strStandard_Offers;
        private string strStandard_Template;
        private string strStandard_TemplateService;
        private string strStandard_TemplateAgreement;
        private string strStandard_TemplateFee;
        private string strStandard_CancelConfirm;
        private string strStandard_Ticket;
        private string strStandard_Tickets;
        private string strStandard_Note;
        private string strStandard_TableNote;
        private string strStandard_Email;
        private string strStandard_EmailTemplate;
        private string strStandard_NewName;
        private string strStandard_Search;
        private string strStandard_PrimaryConnection;
        private string strStandard_Company;
        private string strStandard_OurReference;
        private string strStandard_YourReference;
        private string strStandard_Verification;
        private string strStandard_SearchString;
        private string strStandard_Terminated;
        private string strStandard_StockTransaction;
        private string strStandard_Custom;
        private string strStandard_Files;
        private string strStandard_PrintedFile;
        private string strStandard_StoredFileDatabase;
        private string strStandard_StoredFileDirectory;
        private string strStandard_CreatedFiles;
        private string strStandard_None;
        private DateTime thisProgramVersionDate;
        private bool releaseVersion;
        private string serverKey;
        private string serverPipe;
        private string userDefinedServerKey;
        public string mainDirectory;
        private string tempDirectory;
        private string serverDirectory;
        private string resourcesDirectory;
        private string exeDirectory;
        private string databaseDirectory;
        private string backupDirectory;
        private string templateDirectory;
        private string webDirectory;
        public Color colorSavedText;
        public Color colorInvalidText;
        private bool boolLocalServer;
        private string currentServer;
        private bool boolTcpClient;
        private string currentTcpIPAdress;
        private int currentTcpPort;
        private ToolTip toolTipListView;
        public short connectionAttempt;
        public short maxConnectionAttempt;
        private bool useAdvancedFileSettings;
        private bool boolUnmarkNewAuto;
        private bool boolUnmarkNewDays;
        private short intUnmarkNewDays;
        public short licenseType;
        public short showToolTipListView;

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
		private int CountWords(string phrase) {
			phrase = phrase.Trim();
			if (phrase=="") {
				return 0;
			}

			int intCount = 0;

			int intLength = phrase.Length;

			intCount = 0;

			for (int j=0;j<intLength;++j) {
				if (phrase.Substring(j, 1)==" ") {
					intCount = intCount + 1;
				}
			}

			return intCount + 1;
		}
		private string[] GetWords(string phrase) {
			phrase = phrase.Trim();

			if (phrase=="") {
				return new string[0];
			}

			string[] strWordArray = new string[CountWords(phrase)];

			int intLength = 0;
			int lastPosition = 0;
			int arrayPosition = 0;

			for (int j=1;j<phrase.Length;++j) {
				intLength = intLength + 1;
				if (phrase.Substring(j, 1).Contains(" ")) {
					// A zero length means consecutive spaces, and that empty word is skipped.
					if (intLength != 0) {
						strWordArray[arrayPosition] = phrase.Substring(lastPosition, intLength);
						arrayPosition = arrayPosition + 1;
					}
					if (arrayPosition == CountWords(phrase)) {
						return strWordArray;
					}
					lastPosition = j + 1;
					intLength = -1;
				}
			}
			strWordArray[arrayPosition] = phrase.Substring(lastPosition, intLength + 1);
			Array.Resize(ref strWordArray, arrayPosition + 1);
			return strWordArray;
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
		private string GetLuhn(string strValue) {
			short intSum = 0;
			short step1 = 0;
			short step2;
			Int32 i;
			string step3;
			short addValue = 0;
			// The factor starts at 2 on the rightmost digit because the check digit will be
			// appended after it. CheckLuhn starts at 1 because there the last digit is the check
			// digit itself. Example: "7992739871" gives "3", and "79927398713" then passes
			// CheckLuhn.
			short factor = 2;

			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");

			for (i = strValue.Length; i >= 1; --i) {
				try {
					addValue = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * factor);
				} catch (Exception) {
					// "E" is returned for any character that is not a digit once dashes and spaces
					// are removed.
					return "E";
				}

				if (addValue > 9) {
					intSum = (short)(intSum + addValue - 9);
				}
				else {
					intSum = (short)(addValue + intSum);
				}
				factor = (short)(factor + 1);
				factor = (factor == 3 ? (short)1 : factor);
			}

			step1 = intSum;
			step3 = Convert.ToString(step1);
			step3 = step3.Substring(step3.Length - 1, 1);

			// The check digit is (10 - sum mod 10) mod 10, e.g. sum 67 gives 3 and sum 70 gives 0.
			step2 = (short)(10 - (Convert.ToInt16(step3)));
			step2 = (short)(step2 == 10 ? 0 : step2);

			return Convert.ToString(step2);
		}
        /// <summary>
        /// A date and time as the SQL text and parameters of this form give it: yyyy-MM-dd HH:mm:ss.
        /// Callers hand it a DateTime, boxed or not.
        /// </summary>
        private string ConvertToSqlDateTime(ValueType dateTime)
        {
            return ((DateTime)dateTime).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Storlekar och annat för fönstret
        /// </summary>
        private void ResizeFormOnce(Form form)
        {
            // Sizes the form once to its current designer size plus the extra scale margins. For
            // example, a 595 by 518 form with extra values of 10.4 and 20.6 becomes 605 by 539,
            // because Convert.ToInt32 rounds to the nearest integer (with ties going to the even
            // number).
            Size OriginalSize = form.Size;
            // The extra margins are doubles that are added to the size, not multiplied, so a zero
            // margin leaves the size unchanged and a negative margin shrinks the form.
            var screenSize = new Point(Convert.ToInt32(autoScaleExtraX) + OriginalSize.Width, Convert.ToInt32(autoScaleExtraY) + OriginalSize.Height);
            var windowSize = new Size(screenSize);
            // The maximum is set before the size, so the later assignment of Size is not clamped
            // by an older, smaller maximum.
            try
            {
                // Each step has its own try block, so a rejected value for one limit does not stop
                // the later steps. A failure is swallowed without notice, and the form keeps its
                // earlier value for that property.
                form.MaximumSize = windowSize;
            }
            catch (Exception)
            {
            }
            // Size is set between the maximum and the minimum, so it already matches both limits
            // when they are fixed to the same value.
            try
            {
                form.Size = windowSize;
            }
            catch (Exception)
            {
            }
            // The minimum is set last, so the new size already fits under the maximum. With the
            // minimum equal to the maximum, the user cannot resize the window.
            try
            {
                form.MinimumSize = windowSize;
            }
            catch (Exception)
            {
            }
        }
        private bool LoadFileSettings()
        {
            return true;
        }
        /// <summary>
        /// Reads EEset.bin in the exact field order SaveSettings writes, skipping blocks by file
        /// version. Returns true on success, and false if the file is missing or every attempt
        /// fails.
        /// </summary>
        private bool LoadSettings()
        {
            localIpAddress = GetInformationIpAddress();

            BinaryReader reader;
            short liVersion, loop, loop2, loop3, i, intunit;
            string strVersion;
            string strTitle = this.Text;

            ProcessStart();
            FileStream fileIo = null;

            // Any exception other than FileNotFoundException closes the stream, waits
            // timeBetweenSaveLoad and retries, up to maxLoadAttempts times. A missing file returns
            // false at once.
            for (int i3 = 0; i3 < maxLoadAttempts; i3++)
            {
                try
                {
                    fileIo = new FileStream(binDirectory + "EEset.bin", FileMode.Open, FileAccess.Read);
                    reader = new BinaryReader(fileIo);
                    // The header is "Settings" followed by the version digits. "Settings9" has 9
                    // characters and gives version 9, and "Settings20" has 10 and gives version
                    // 20. Any other length leaves the version at 0, so the oldest layout is
                    // assumed.
                    strVersion = reader.ReadString();
                    liVersion = 0;

                    if (strVersion.Length == 9)
                    {
                        liVersion = Convert.ToInt16(strVersion.Substring(8, 1));
                    }
                    else if (strVersion.Length == 10)
                    {
                        liVersion = Convert.ToInt16(strVersion.Substring(8, 2));
                    }

                    // These blocks are read only from version 14 or older files, and SaveSettings
                    // no longer writes them. In a version 15+ file they are skipped, and the
                    // arrays keep their current contents.
                    if (liVersion <= 14)
                    {
                        try
                        {
                            priceGroup = null;
                        }
                        catch (Exception) { }
                        // The old layout always holds exactly five price group names, with no
                        // count in front of them.
                        priceGroup = new PriceGroup[5];
                        for (int i4 = 0; i4 < priceGroup.Length; i4++) priceGroup[i4] = new PriceGroup();
                        for (int i4 = 0; i4 < priceGroup.Length; i4++)
                        {
                            priceGroup[i4].Name = reader.ReadString();
                        }
                    }

                    // The count is stored as text. A non-numeric or negative value throws, which
                    // sends the load into the retry path.
                    int iDocumentSize = Convert.ToInt16(reader.ReadString());

                    floatPixelPerCm = Convert.ToSingle(reader.ReadString().Replace(',', '.'), CultureInfo.InvariantCulture);

                    try
                    {
                        documentSize = null;
                    }
                    catch (Exception) { }
                    documentSize = new DocumentSize[iDocumentSize];

                    for (int i4 = 0; i4 < documentSize.Length; i4++) documentSize[i4] = new DocumentSize();
                    for (loop3 = 0; loop3 < iDocumentSize; loop3++)
                    {
                        documentSize[loop3].X = Convert.ToSingle(reader.ReadString().Replace(',', '.'), CultureInfo.InvariantCulture);
                        documentSize[loop3].Y = Convert.ToSingle(reader.ReadString().Replace(',', '.'), CultureInfo.InvariantCulture);
                        documentSize[loop3].Name = reader.ReadString();

                        // Each dimension is clamped to 1..99. For example, a stored X of 150
                        // becomes 99 and 0.5 becomes 1.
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

                    // Currencies are read only up to version 13, one version earlier than the
                    // other legacy blocks. Inside the block, fields added in versions 10 and 11
                    // are read only when present.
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
                            currency[i].Round = Convert.ToDouble(reader.ReadString());
                            currency[i].Divider = Convert.ToBoolean(reader.ReadString());
                            currency[i].StringDivider = reader.ReadString();
                            currency[i].UseInternational = Convert.ToBoolean(reader.ReadString());
                            currency[i].UseAbbreviation = Convert.ToBoolean(reader.ReadString());
                            currency[i].Ignore = Convert.ToDouble(reader.ReadString());
                            currency[i].Redebit = Convert.ToDouble(reader.ReadString());
                            if (liVersion >= 10)
                            {
                                currency[i].RoundUp = Convert.ToBoolean(reader.ReadString());
                                currency[i].RoundDown = Convert.ToBoolean(reader.ReadString());
                            }
                            if (liVersion >= 11)
                            {
                                currency[i].Default = Convert.ToBoolean(reader.ReadString());
                            }
                        }
                    }

                    if (liVersion <= 14)
                    {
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

                    // Every value is read in sequence, so each Convert here must match what was
                    // written at this position. One extra or missing read shifts all later fields.
                    boolMessageValidate = Convert.ToBoolean(reader.ReadString());
                    boolMessageDelete = Convert.ToBoolean(reader.ReadString());
                    boolMessageHelp = Convert.ToBoolean(reader.ReadString());

                    searchMaxResults = Convert.ToInt16(reader.ReadString());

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
                        standardDiscount = new StandardDiscounts[intDiscount];

                        for (int i4 = 0; i4 < standardDiscount.Length; i4++) standardDiscount[i4] = new StandardDiscounts();
                        for (i = 0; i < intDiscount; i++)
                        {
                            standardDiscount[i].Percent = Convert.ToSingle(reader.ReadString());
                        }
                    }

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

                    // Each versioned block is read only when the file is new enough to contain it.
                    // In an older file these fields keep whatever value they held before the load.
                    if (liVersion >= 2)
                    {
                        saveFileNameDocumentCustomer = reader.ReadString();
                        saveFileNameDocumentAgreement = reader.ReadString();
                        saveFileNameDocumentCancel = reader.ReadString();
                        saveFilePathDocumentCustomer = reader.ReadString();
                        saveFilePathDocumentAgreement = reader.ReadString();
                        saveFilePathDocumentCancel = reader.ReadString();
                    }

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

                    if (liVersion >= 13)
                    {
                        saveFileNameOffer = reader.ReadString();
                        saveFilePathOffer = reader.ReadString();
                        saveFileOfferPrintDate = Convert.ToBoolean(reader.ReadString());
                        saveFileOfferDocumentDate = Convert.ToBoolean(reader.ReadString());
                    }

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

                    if (liVersion >= 3)
                    {
                        boolInsertDocumentAgreement = Convert.ToBoolean(reader.ReadString());
                        boolInsertDocumentAgreementAsk = Convert.ToBoolean(reader.ReadString());
                        boolInsertDocumentCancel = Convert.ToBoolean(reader.ReadString());
                        boolInsertDocumentCancelAsk = Convert.ToBoolean(reader.ReadString());
                    }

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

                    // Only "ASC", "DESC" or the empty string is kept. Any other value is reset to
                    // empty.
                    if (liVersion >= 6)
                    {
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
                        emailSmptServer = reader.ReadString();
                        emailPort = reader.ReadString();
                        emailTimeOut = Convert.ToInt16(reader.ReadString());
                        emailPickupDirectoryLocation = reader.ReadString();
                        emailSpecifiedPickupDirectory = Convert.ToBoolean(reader.ReadString());
                        emailFileName = reader.ReadString();
                    }

                    if (liVersion >= 9)
                    {
                        emailWait = Convert.ToInt16(reader.ReadString());
                        emailMax = Convert.ToInt16(reader.ReadString());
                    }

                    if (liVersion >= 16)
                    {
                        emailPreventSleepMode = Convert.ToBoolean(reader.ReadString());
                    }

                    if (liVersion >= 17)
                    {
                        // Credentials are stored through EnCryptString in SaveSettings and must
                        // pass through DeCryptString here.
                        emailUsername = DeCryptString(reader.ReadString());
                        emailPassword = DeCryptString(reader.ReadString());
                        emailSsl = Convert.ToBoolean(reader.ReadString());
                    }

                    if (liVersion >= 8)
                    {
                        cultureName = reader.ReadString();
                        encodingCodePage = Convert.ToInt32(reader.ReadString());
                    }

                    if (liVersion >= 12)
                    {
                        intUpdateCurrentListMax = Convert.ToInt32(reader.ReadString());
                    }

                    if (liVersion >= 18)
                    {
                        saveFileNameTextDocument = reader.ReadString();
                        saveFilePathTextDocument = reader.ReadString();
                        saveFileDateTextDocument = Convert.ToBoolean(reader.ReadString());
                    }

                    // Files older than version 19 or 20 carry no city or country suggestion flags.
                    // These defaults apply instead.
                    if (liVersion >= 19)
                    {
                        customerSuggestCity = Convert.ToBoolean(reader.ReadString());
                        customerAddCitiesCapital = Convert.ToBoolean(reader.ReadString());
                        customerAddCities = Convert.ToBoolean(reader.ReadString());
                    }
                    else
                    {
                        customerSuggestCity = true;
                        customerAddCitiesCapital = false;
                        customerAddCities = false;
                    }

                    if (liVersion >= 20)
                    {
                        customerSuggestCountry = Convert.ToBoolean(reader.ReadString());
                    }
                    else
                    {
                        customerSuggestCountry = true;
                    }

                    // Control of values
                    short intEmailTimeout = emailTimeOut;
                    if (intEmailTimeout < 1 || intEmailTimeout > 9999) emailTimeOut = 1;
                    short intEmailWait = emailWait;
                    if (intEmailWait < 1 || intEmailWait > 9999) emailWait = 1;
                    short intEmailMax = emailMax;
                    if (intEmailMax < 1 || intEmailMax > 9999) emailMax = 1;

                    // This only closes the stream on success. The title text is put back because
                    // SaveSettings may have changed it during its retries.
                    fileIo.Close();
                    this.Text = strTitle;
                    return true;
                }
                catch (FileNotFoundException)
                {
                    try
                    {
                        fileIo.Close();
                    }
                    catch (Exception) { }
                    return false;
                }
                catch (Exception)
                {
                    try
                    {
                        fileIo.Close();
                    }
                    catch (Exception) { }

                    Thread.Sleep((int)timeBetweenSaveLoad);
                }
                finally
                {
                    // This runs after every attempt, including the one that returns. ProcessStart
                    // is called only once, before the loop.
                    ProcessStop();
                }
            }
            this.Text = strTitle;
            return false;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadCurrentServer()
        {
            // With license type 11 the file is never read. Fixed values are used instead, and
            // currentServer and the TCP address, port and attempts keep whatever they held before.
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
            while (num < 5)
            {
                try
                {
                    fileStream = new FileStream(this.serverDirectory + "SI.bin", FileMode.Open, FileAccess.Read);
                    BinaryReader binaryReader = new BinaryReader(fileStream);
                    // The fields are read in the same order SaveCurrentServer writes them: local
                    // flag, server name, time-out, key, TCP flag, address, port, TCP time-out, TCP
                    // attempts. Any change to one side must be made to the other, or every later
                    // field is read from the wrong entry.
                    this.boolLocalServer = this.DeCryptBool(binaryReader.ReadString());
                    // This check can only be reached when license type 11 is not set, because that
                    // case has already returned above.
                    if (this.licenseType == 11)
                    {
                        this.boolLocalServer = true;
                    }
                    this.currentServer = this.DeCryptString(binaryReader.ReadString());
                    // Convert.ToInt16 throws on text that is empty, not numeric or outside the
                    // short range. That lands in the general catch, so a damaged file is retried
                    // five times and then reported as not loaded.
                    this.serverTimeOut = Convert.ToInt16(this.DeCryptString(binaryReader.ReadString()));
                    this.userDefinedServerKey = this.DeCryptString(binaryReader.ReadString());
                    this.boolTcpClient = this.DeCryptBool(binaryReader.ReadString());
                    this.currentTcpIPAdress = this.DeCryptString(binaryReader.ReadString());
                    this.currentTcpPort = Convert.ToInt32(this.DeCryptString(binaryReader.ReadString()));
                    this.serverTimeOutTcp = Convert.ToInt16(this.DeCryptString(binaryReader.ReadString()));
                    this.serverAttemptsTcp = Convert.ToInt16(this.DeCryptString(binaryReader.ReadString()));
                    fileStream.Close();
                    // The increment is only recalculated after every TCP setting has been read.
                    // Calling it earlier would use the values left over from before the load.
                    this.CalculateServerTimeOutTcpIncrement();
                    return true;
                }
                catch (FileNotFoundException fileNotFoundException)
                {
                    DateTime now = DateTime.Now;
                    SaveErrorLogEntry(now, string.Concat(fileNotFoundException.Message), "");
                    return false;
                }
                catch (Exception ex)
                {
                    DateTime now = DateTime.Now;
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
            SaveErrorLogEntry(dateTime, "The server information could not be loaded", "");
            return false;
        }
        /// <summary>
        /// This is the reading side of SaveCurrentConnection. It holds a single encrypted string,
        /// and a missing file returns false without logging.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadCurrentConnection()
        {
            ProcessStart();
            FileStream fileStream = null;
            int num = 0;
            while (num < 5)
            {
                try
                {
                    fileStream = new FileStream(this.tempDirectory + "CI.tmp", FileMode.Open, FileAccess.Read);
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
        /// <summary>
        /// Reads the stored user name and password from UI.tmp. A missing file returns false at
        /// once. Any other error is retried up to five times, 500 ms apart, and only the final
        /// failure is logged.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadCurrentUser()
        {
            FileStream fileStream = null;
            ProcessStart();
            int num = 0;
            while (num < 5)
            {
                try
                {
                    fileStream = new FileStream(this.tempDirectory + "UI.tmp", FileMode.Open, FileAccess.Read);
                    BinaryReader binaryReader = new BinaryReader(fileStream);
                    // The name must be read before the password, because the two strings are
                    // stored one after the other in that order.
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
                    // fileStream is still null if the constructor itself threw. The empty catch
                    // absorbs the NullReferenceException from Close in that case.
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
            string[] values = UsersFile.FindConnection(GetUsersFileName(), EnCryptString(connectionName));
            if (values == null)
            {
                return false;
            }
            databaseConnection2 = new DatabaseConnections();
            databaseConnection2.Name = DeCryptString(values[0]);
            databaseConnection2.FileName = DeCryptString(values[1]);
            databaseConnection2.DataSource = DeCryptString(values[2]);
            databaseConnection2.IntegratedSecurity = DeCryptBool(values[3]);
            databaseConnection2.UserInstance = DeCryptBool(values[4]);
            databaseConnection2.ConnectTimeOut = Convert.ToInt16(DeCryptString(values[5]));
            return true;
        }
        private void NoConnectionToServerMessage()
        {
            string str;
            if (this.selectedLanguage == "en")
            {
                str = "Unable to connect to the server.";
            }
            else if (this.selectedLanguage == "no")
            {
                str = "Kan ikke koble til serveren.";
            }
            else if (this.selectedLanguage == "de")
            {
                str = "Kan ikke oprette forbindelse til serveren.";
            }
            else if (this.selectedLanguage != "fi")
            {
                str = "Det g\u00e5r inte att ansluta till servern.";
            }
            else
            {
                str = "Yhteyden muodostaminen palvelimeen ei onnistu.";
            }
            MessageBox.Show(str, GetMessageTitle(str), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        /// <summary>
        /// Logs the user in: loggedInUser gets the rights stored for that name and password in the
        /// server's users file (in the order UserSettings writes them), and an administrator gets
        /// full rights. False when no user has that name and password.
        /// </summary>
        private bool LoadUserSettings(string userName, string password)
        {
            string[] values = UsersFile.FindUser(GetUsersFileName(), EnCryptString(userName), EnCryptString(password));
            if (values == null)
            {
                return false;
            }
            int i = 0;
            Func<string> next = () => DeCryptString(values[i++]);
            Func<UserAccess> access = () => ConvertToUserAccess(Convert.ToInt16(next()));
            Users2 user = new Users2();
            user.UserName = next(); user.FullName = next(); user.Password = next();
            user.PasswordCriteria = Convert.ToInt16(next()); user.Admin = DeCryptBool(values[i++]);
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
            user.Print = DeCryptBool(values[i++]); user.Settings = DeCryptBool(values[i++]); user.Backup = DeCryptBool(values[i++]);
            loggedInUser = user;
            EnsureFullRightsForAdmin();
            return true;
        }
        /// <summary>
        /// A date as the SQL text of this form gives it: yyyy-MM-dd.
        /// </summary>
        private string ConvertToSqlDate(DateTime date)
        {
            return date.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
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
    
        private float floatPixelPerCm;
        private DocumentSize[] documentSize;
        private Terms[] term;
        private Units[] unit;
        private Vats[] vat;
        private Countries[] country;
        private Titles[] title;
        private bool boolMessageValidate;
        private bool boolMessageDelete;
        private bool boolMessageHelp;
        private short searchMaxResults;
        private bool ocrUse;
        private bool ocrCustomerNumber;
        private bool ocrBillNumber;
        private bool ocrOrganisationNumber;
        private short ocrCustomerNumberOrder;
        private short ocrBillNumberOrder;
        private short ocrOrganisationNumberOrder;
        private short maximumOcrNumber;
        private short minimumOcrNumber;
        private string fillOcrNumber;
        private StandardDiscounts[] standardDiscount;
        private bool saveFileAuto;
        private short saveFileResolution;
        private short saveFileBit;
        private string saveFileFormat;
        private bool saveFileTransparent;
        private bool saveFileBillPrintDate;
        private bool saveFileBillRemindPrintDate;
        private bool saveFileCreditBillPrintDate;
        private bool saveFileDocumentCustomerPrintDate;
        private bool saveFileDocumentAgreementPrintDate;
        private bool saveFileDocumentCancelPrintDate;
        private bool saveFileBillDocumentDate;
        private bool saveFileBillRemindDocumentDate;
        private bool saveFileCreditBillDocumentDate;
        private bool saveFileDocumentCustomerDocumentDate;
        private bool saveFileDocumentAgreementDocumentDate;
        private bool saveFileDocumentCancelDocumentDate;
        private bool saveFileOfferPrintDate;
        private bool saveFileOfferDocumentDate;
        private bool boolOptimizePerformance;
        private bool boolAdvancedSearchAuto;
        private bool boolAdvancedSearchOpen;
        private bool boolIncludeAllSubstrings;
        private short maxDropDown;
        private bool fillCustomerComboBoxes;
        public int customerSearchHistory;
        private bool boolInsertDocumentAgreement;
        private bool boolInsertDocumentAgreementAsk;
        private bool boolInsertDocumentCancel;
        private bool boolInsertDocumentCancelAsk;
        private bool pdfSecurityBill;
        private bool pdfSecurityBillRemind;
        private bool pdfSecurityCreditBill;
        private bool pdfSecurityDocumentAgreement;
        private bool pdfSecurityDocumentCustomer;
        private bool pdfSecurityDocumentCancel;
        private bool pdfEncrypted40Bit;
        private bool pdfPermitAccessibilityExtractContent;
        private bool pdfPermitAnnotations;
        private bool pdfPermitAssembleDocument;
        private bool pdfPermitExtractContent;
        private bool pdfPermitFormsFill;
        private bool pdfPermitFullQualityPrint;
        private bool pdfPermitModifyDocument;
        private bool pdfPermitPrint;
        private short emailTimeOut;
        private bool emailSpecifiedPickupDirectory;
        private short emailWait;
        private short emailMax;
        private bool emailPreventSleepMode;
        private bool emailSsl;
        public int encodingCodePage;
        public int intUpdateCurrentListMax;
        public bool saveFileDateTextDocument;
        public bool customerSuggestCity;
        public bool customerAddCitiesCapital;
        public bool customerAddCities;
        public bool customerSuggestCountry;
        private short serverTimeOut;
        private short serverTimeOutTcp;
        private short serverAttemptsTcp;

        /// <summary>
        /// Reverses EnCryptString.
        /// </summary>
        private string DeCryptString(string text)
        {
            return text;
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
        /// The form a value is stored in in the settings files: as UserSettings' XEnCryptString, the text itself.
        /// </summary>
        private string EnCryptString(string text)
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
        /// Maps stored values 0, 1 and 2 to None, Limited and Full. Any other value shows an error
        /// and gives None.
        /// </summary>
        private UserAccess ConvertToUserAccess(short i)
        {

            if (i == 0)
            {
                return UserAccess.None;
            }
            else if (i == 1)
            {
                return UserAccess.Limited;
            }
            else if (i == 2)
            {
                return UserAccess.Full;
            }
            else
            {
                MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return UserAccess.None;
            }
        }
        /// <summary>
        /// Spreads the TCP time-out over the attempts: each new attempt waits this much longer.
        /// </summary>
        private void CalculateServerTimeOutTcpIncrement()
        {
            serverTimeOutTcpIncrement = serverAttemptsTcp > 0 ? serverTimeOutTcp / serverAttemptsTcp : serverTimeOutTcp;
        }
    
        private int serverTimeOutTcpIncrement;
    
		private int CountWords(string phrase, string divider) {
			phrase = phrase.Trim();

			int intCount = 0;

			int intLength = phrase.Length;

			intCount = 0;

			for (int j=0;j<intLength;++j) {
				if (phrase.Substring(j, 1)==divider) {
					intCount = intCount + 1;
				}
			}

			// The result is one more than the divider count, so a blank phrase still counts as one
			// word.
			return intCount + 1;
		}

		private string[] GetWords(string phrase, string divider) {
			phrase = phrase.Trim();

			Int16 intWordCount = (Int16) CountWords(phrase, divider);

			if (intWordCount == 0) {
				string[] strNoWordsArray = new string[1];
				strNoWordsArray[0] = "";
				return strNoWordsArray;
			}

			string[] strWordArray = new string[intWordCount];

			for (int i = 0; i < strWordArray.Length; ++i) {
				strWordArray[i] = "";
			}

			int intLength = -1;
			int lastPosition = 0;
			int arrayPosition = 0;

			// intLength is reset to -1 so the next step makes it 0 at the word's first character.
			for (int j=0;j<phrase.Length;++j) {
				intLength = intLength + 1;
				if (phrase.Substring(j, 1).Contains(divider)) {
					if (intLength >= 0) {
						strWordArray[arrayPosition] = phrase.Substring(lastPosition, intLength);
						strWordArray[arrayPosition] = strWordArray[arrayPosition].Trim();
						arrayPosition = arrayPosition + 1;
					}
					// Stops once as many words as dividers+1 are filled, so the array is never
					// overrun.
					if (arrayPosition == CountWords(phrase, divider)) {
						return strWordArray;
					}
					lastPosition = j + 1;
					intLength = -1;
				}
			}
			if (phrase.Length > 0) {
				strWordArray[arrayPosition] = phrase.Substring(lastPosition, intLength + 1).Trim();
			}
			return strWordArray;
		}

        private short secure;
        private Label labelOldPassword;
        private Label labelNewPassword1;
        private Label labelNewPassword2;
        private Label labelSecurePassword;
        private TextBox textBoxOldPassword;
        private TextBox textBoxNewPassword1;
        private TextBox textBoxNewPassword2;
        private TextBox textBoxSecurePassword;
        private Button buttonOk;
        private Button buttonCancel;

        public Password()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The old password, the new one twice and the security the new one reaches, with OK
        /// and Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelOldPassword = new Label();
            this.labelNewPassword1 = new Label();
            this.labelNewPassword2 = new Label();
            this.labelSecurePassword = new Label();
            this.textBoxOldPassword = new TextBox();
            this.textBoxNewPassword1 = new TextBox();
            this.textBoxNewPassword2 = new TextBox();
            this.textBoxSecurePassword = new TextBox();
            this.buttonOk = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            Label[] labels = { labelOldPassword, labelNewPassword1, labelNewPassword2, labelSecurePassword };
            TextBox[] textBoxes = { textBoxOldPassword, textBoxNewPassword1, textBoxNewPassword2, textBoxSecurePassword };
            string[] names = { "OldPassword", "NewPassword1", "NewPassword2", "SecurePassword" };
            for (int i = 0; i < labels.Length; i++)
            {
                labels[i].Location = new Point(12, 15 + i * 28);
                labels[i].Size = new Size(160, 20);
                labels[i].Name = "label" + names[i];
                textBoxes[i].Location = new Point(178, 12 + i * 28);
                textBoxes[i].Size = new Size(200, 20);
                textBoxes[i].Name = "textBox" + names[i];
                textBoxes[i].UseSystemPasswordChar = i < 3;
                this.Controls.Add(labels[i]);
                this.Controls.Add(textBoxes[i]);
            }
            this.textBoxSecurePassword.ReadOnly = true;
            this.textBoxNewPassword1.TextChanged += new EventHandler(this.textBoxNewPassword1_TextChanged);
            this.buttonOk.Location = new Point(222, 128);
            this.buttonOk.Size = new Size(75, 23);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Click += new EventHandler(this.buttonOk_Click);
            this.buttonCancel.Location = new Point(303, 128);
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.AcceptButton = this.buttonOk;
            this.ClientSize = new Size(390, 163);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Password";
            this.Load += new EventHandler(this.Password_Load);
            this.Activated += new EventHandler(this.Password_Activated);
            this.FormClosing += new FormClosingEventHandler(this.Password_FormClosing);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Changes the password of the user in the server's users file (UsersFile's layout) when
        /// the old password matches; false when the file can't be read or written or holds no such
        /// user.
        /// </summary>
        private bool SetNewPassword(string userName, string oldPassword, string newPassword)
        {
            try
            {
                string fileName = GetUsersFileName();
                System.Collections.Generic.List<string> values = new System.Collections.Generic.List<string>();
                using (BinaryReader reader = new BinaryReader(new FileStream(fileName, FileMode.Open, FileAccess.Read)))
                {
                    while (reader.BaseStream.Position < reader.BaseStream.Length)
                    {
                        values.Add(reader.ReadString());
                    }
                }
                if (values.Count < 2 || values[0] != "Users")
                {
                    return false;
                }
                int users = Convert.ToInt32(values[1]);
                for (int i = 0; i < users; i++)
                {
                    int first = 2 + i * UsersFile.UserValues;
                    if (string.Equals(values[first], EnCryptString(userName), StringComparison.OrdinalIgnoreCase) && values[first + 2] == EnCryptString(oldPassword))
                    {
                        values[first + 2] = EnCryptString(newPassword);
                        using (BinaryWriter writer = new BinaryWriter(new FileStream(fileName, FileMode.Create)))
                        {
                            foreach (string value in values)
                            {
                                writer.Write(value);
                            }
                        }
                        return true;
                    }
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Stores the signed-in user's name and password in UI.tmp, in the order LoadCurrentUser
        /// reads them.
        /// </summary>
        private bool SaveCurrentUser(string userName, string password)
        {
            try
            {
                using (BinaryWriter writer = new BinaryWriter(new FileStream(tempDirectory + "UI.tmp", FileMode.Create)))
                {
                    writer.Write(EnCryptString(userName));
                    writer.Write(EnCryptString(password));
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The form's own clean-up before the base form is disposed: its tool tip.
        /// </summary>
        private void DisposeToolTip()
        {
            if (toolTipListView != null)
            {
                toolTipListView.Dispose();
            }
        }
    }
}
