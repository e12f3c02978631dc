using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
{
    /// <summary>
    /// Fields, helpers and nested types that the other pieces of PrintBarcode use and that stand in no
    /// piece of it; each is declared as the other forms of the program declare it.
    /// </summary>
    public partial class PrintBarcode : Form
    {

        /// <summary>
        /// Reads back what EnCryptString stored; a value that is not Base64 is returned as it is.
        /// </summary>
        private string DeCryptString(string text)
        {
            try
            {
                return System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(text ?? ""));
            }
            catch (FormatException)
            {
                return text;
            }
        }

        /// <summary>
        /// Stores a credential of the settings file as the Base64 text of its UTF-8 bytes;
        /// DeCryptString reads it back.
        /// </summary>
        private string EnCryptString(string text)
        {
            return Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(text ?? ""));
        }

        /// <summary>
        /// Returns the first host address that splits into four dot-separated numeric parts, so
        /// IPv6 addresses are passed over. Reaching the loopback address stops the search with "".
        /// A failure to get the host name is logged and also gives "".
        /// </summary>
        private string GetInformationIpAddress()
        {
            string hostName = "", ipHost;
            try
            {
                hostName = System.Net.Dns.GetHostName();
            }
            catch (Exception exc1)
            {
                DateTime dat = DateTime.Now;
                this.SaveErrorLogEntry(dat, "Exception on System::Net::Dns::GetHostName()", exc1.Message);
                return "";
            }
            IPHostEntry tmpIpHostEntry = System.Net.Dns.GetHostEntry(hostName);
            for (short i = 0; i < tmpIpHostEntry.AddressList.Length; i++)
            {
                ipHost = tmpIpHostEntry.AddressList[i].ToString();
                if (ipHost == "127.0.0.1") { return ""; }
                string sIpHost = ipHost.Replace(".", " ");
                if (this.CountWords(sIpHost) == 4)
                {
                    string[] arrIpAdress = new string[4];
                    arrIpAdress = this.GetWords(sIpHost);
                    if (arrIpAdress[0].Length < 4 && arrIpAdress[1].Length < 4 && arrIpAdress[2].Length < 4 && arrIpAdress[3].Length < 4)
                    {
                        try
                        {
                            if (System.Convert.ToInt16(arrIpAdress[0]) < 1000 && System.Convert.ToInt16(arrIpAdress[1]) < 1000 && System.Convert.ToInt16(arrIpAdress[2]) < 1000 && System.Convert.ToInt16(arrIpAdress[3]) < 1000)
                            {
                                return ipHost;
                            }
                        }
                        catch (Exception) { }
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// The language code the wording branches test ("en", "no", "de", "fi"; any other gives
        /// Swedish), taken from the user's UI culture; Norwegian Bokmål and Nynorsk count as "no".
        /// </summary>
        private string GetSelectedLanguage()
        {
            string language = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            return language == "nb" || language == "nn" ? "no" : language;
        }

        public void ProcessStart()
        {
            Cursor = Cursors.WaitCursor;
        }

        public void ProcessStop()
        {
            Cursor = Cursors.Default;
        }
        private string backupDirectory;
        private string binDirectory;
        private bool boolAdvancedSearchAuto;
        private bool boolAdvancedSearchOpen;
        private bool boolIncludeAllSubstrings;
        private bool boolInsertDocumentAgreement;
        private bool boolInsertDocumentAgreementAsk;
        private bool boolInsertDocumentCancel;
        private bool boolInsertDocumentCancelAsk;
        private bool boolLocalServer;
        private bool boolMessageDelete;
        private bool boolMessageHelp;
        private bool boolMessageValidate;
        private bool boolOptimizePerformance;
        private bool boolRebillRees;
        private bool boolTcpClient;
        private bool boolUnmarkNewAuto;
        private bool boolUnmarkNewDays;
        private bool boolUpdateFeeDescription;
        public Color colorChangedText;
        public Color colorInvalidText;
        public Color colorSavedText;
        public short connectionAttempt;
        private Countries[] country;
        private string cultureName;
        private CultureInfo cultureSql;
        public Currencies[] currency;
        private string currentConnectionName;
        private string currentServer;
        private string currentTcpIPAdress;
        private int currentTcpPort;
        private string currentUserName;
        private string currentUserPassword;
        public bool customerAddCities;
        public bool customerAddCitiesCapital;
        public string customerFileFolder;
        public int customerSearchHistory;
        public bool customerSuggestCity;
        public bool customerSuggestCountry;
        private string databaseDirectory;
        private DocumentSize[] documentSize;
        private string emailFileName;
        private short emailMax;
        private string emailPassword;
        private string emailPickupDirectoryLocation;
        private string emailPort;
        private bool emailPreventSleepMode;
        private string emailSmptServer;
        private bool emailSpecifiedPickupDirectory;
        private bool emailSsl;
        private short emailTimeOut;
        private string emailUsername;
        private short emailWait;
        public int encodingCodePage;
        private string exeDirectory;
        private short feeBillRemind;
        private string fileNameFileSettings;
        private string fileNameFileUsers;
        private bool fillCustomerComboBoxes;
        private string fillOcrNumber;
        private float floatPixelPerCm;
        private string formDirectory;
        private bool generateCustomerNumber;
        private int increamentAgreementNumber;
        private int increamentBillNumber;
        private int increamentCreditBillNumber;
        private int increamentCustomerNumber;
        private int increamentFeeNumber;
        private int increamentOrderNumber;
        private int increamentTicketNumber;
        private short intUnmarkNewDays;
        public int intUpdateCurrentListMax;
        private string localIpAddress;
        private string localMachineName;
        private string localUserName;
        private MainDatabaseTables[] mainDatabaseTable;
        public string mainDirectory;
        private short maxBillRemind;
        public short maxConnectionAttempt;
        private short maxDropDown;
        private short maxLoadAttempts;
        private bool maxOneBillRemind;
        private short maxSaveAttempts;
        private short maximumOcrNumber;
        private long minimumAgreementNumber;
        private long minimumBillNumber;
        private long minimumCreditBillNumber;
        private long minimumCustomerNumber;
        private long minimumFeeNumber;
        private short minimumOcrNumber;
        private long minimumOrderNumber;
        private long minimumTicketNumber;
        public string noteFileFolder;
        private bool ocrBillNumber;
        private short ocrBillNumberOrder;
        private bool ocrCustomerNumber;
        private short ocrCustomerNumberOrder;
        private bool ocrOrganisationNumber;
        private short ocrOrganisationNumberOrder;
        private bool ocrUse;
        private string pdfAuthor;
        private bool pdfEncrypted40Bit;
        private string pdfKeywords;
        private string pdfOwnerPassword;
        private bool pdfPermitAccessibilityExtractContent;
        private bool pdfPermitAnnotations;
        private bool pdfPermitAssembleDocument;
        private bool pdfPermitExtractContent;
        private bool pdfPermitFormsFill;
        private bool pdfPermitFullQualityPrint;
        private bool pdfPermitModifyDocument;
        private bool pdfPermitPrint;
        private bool pdfSecurityBill;
        private bool pdfSecurityBillRemind;
        private bool pdfSecurityCreditBill;
        private bool pdfSecurityDocumentAgreement;
        private bool pdfSecurityDocumentCancel;
        private bool pdfSecurityDocumentCustomer;
        private string pdfSubject;
        private string pdfTitle;
        private string pdfUserPassword;
        private PriceGroup[] priceGroup;
        private bool releaseVersion;
        private string resourcesDirectory;
        private bool saveFileAuto;
        private bool saveFileBillDocumentDate;
        private bool saveFileBillPrintDate;
        private bool saveFileBillRemindDocumentDate;
        private bool saveFileBillRemindPrintDate;
        private short saveFileBit;
        private bool saveFileCreditBillDocumentDate;
        private bool saveFileCreditBillPrintDate;
        public bool saveFileDateTextDocument;
        private bool saveFileDocumentAgreementDocumentDate;
        private bool saveFileDocumentAgreementPrintDate;
        private bool saveFileDocumentCancelDocumentDate;
        private bool saveFileDocumentCancelPrintDate;
        private bool saveFileDocumentCustomerDocumentDate;
        private bool saveFileDocumentCustomerPrintDate;
        private string saveFileFormat;
        private string saveFileNameBill;
        private string saveFileNameBillRemind;
        private string saveFileNameCreditBill;
        private string saveFileNameDocumentAgreement;
        private string saveFileNameDocumentCancel;
        private string saveFileNameDocumentCustomer;
        private string saveFileNameOffer;
        public string saveFileNameTextDocument;
        private bool saveFileOfferDocumentDate;
        private bool saveFileOfferPrintDate;
        private string saveFilePathBill;
        private string saveFilePathBillRemind;
        private string saveFilePathCreditBill;
        private string saveFilePathDocumentAgreement;
        private string saveFilePathDocumentCancel;
        private string saveFilePathDocumentCustomer;
        private string saveFilePathOffer;
        public string saveFilePathTextDocument;
        private short saveFileResolution;
        private bool saveFileTransparent;
        private short searchMaxResults;
        public string selectedLanguage;
        private bool separateOrderNumber;
        private string serverDirectory;
        private string serverKey;
        private string serverPipe;
        private string sqlOrderResults;
        private StandardDiscounts[] standardDiscount;
        public string strDecimal;
        private string strHistorySqlQuery;
        private string strStandard_All;
        private string strStandard_Bill;
        private string strStandard_BillRemind;
        private string strStandard_BillReminds;
        private string strStandard_Bills;
        private string strStandard_CancelConfirm;
        private string strStandard_Company;
        private string strStandard_CouldNotFindAny;
        private string strStandard_CreatedFiles;
        private string strStandard_CreditBill;
        private string strStandard_CreditBills;
        private string strStandard_Custom;
        private string strStandard_Customer;
        private string strStandard_CustomerName;
        private string strStandard_CustomerNumber;
        private string strStandard_Document;
        private string strStandard_DocumentAgreement;
        private string strStandard_DocumentCancel;
        private string strStandard_DocumentCustomer;
        private string strStandard_Documents;
        private string strStandard_DocumentsAgreement;
        private string strStandard_DocumentsCancel;
        private string strStandard_DocumentsCustomer;
        private string strStandard_Email;
        private string strStandard_EmailTemplate;
        private string strStandard_ErrorMessage;
        private string strStandard_Files;
        private string strStandard_Message;
        private string strStandard_NewName;
        private string strStandard_No;
        private string strStandard_None;
        private string strStandard_Note;
        private string strStandard_OCRfile;
        private string strStandard_Offer;
        private string strStandard_Offers;
        private string strStandard_Order;
        private string strStandard_OrderAgreement;
        private string strStandard_OrderFee;
        private string strStandard_OrderService;
        private string strStandard_OrgNr;
        private string strStandard_OurReference;
        private string strStandard_Payment;
        private string strStandard_PrimaryConnection;
        private string strStandard_PrintedFile;
        private string strStandard_QuestionMessage;
        private string strStandard_Search;
        private string strStandard_SearchString;
        private string strStandard_StockTransaction;
        private string strStandard_StoredFileDatabase;
        private string strStandard_StoredFileDirectory;
        private string strStandard_TableNote;
        private string strStandard_Template;
        private string strStandard_TemplateAgreement;
        private string strStandard_TemplateFee;
        private string strStandard_TemplateService;
        private string strStandard_Terminated;
        private string strStandard_TextDocument;
        private string strStandard_ThatMatchesCriteria;
        private string strStandard_Ticket;
        private string strStandard_Tickets;
        private string strStandard_UnknownFormat;
        private string strStandard_Verification;
        private string strStandard_Yes;
        private string strStandard_YourReference;
        private string strUpdateFeeDescription;
        private string tempDirectory;
        private string templateDirectory;
        private Terms[] term;
        private string thisProgramName;
        private string thisProgramVersion;
        private DateTime thisProgramVersionDate;
        private short timeBetweenSaveLoad;
        private Titles[] title;
        private ToolTip toolTipListView;
        private Units[] unit;
        private bool useAdvancedFileSettings;
        private string userDefinedServerKey;
        private Vats[] vat;
        private string webDirectory;

        private class DocumentSize
        {
            public double X;
            public double Y;
            public string Name;

            public DocumentSize()
            {
                X = 0.0;
                Y = 0.0;
                Name = "";
            }


            public void Copy(DocumentSize copy)
            {
                X = copy.X;
                Y = copy.Y;
                Name = copy.Name;
            }
        }

        private class MainDatabaseTables
        {
            public string Name;
            public string ShowName;
            public MainDatabaseTables()
            {
                string empty = "";
                Name = empty;
                ShowName = empty;
            }
        }

        private int CountWords (string phrase, string divider)
        {
            // A phrase that is empty after trimming still counts as one word. Consecutive dividers
            // count as empty words.
            phrase = phrase.Trim();

            int numberOfDivider = 0;
            int phraseLength = phrase.Length;
            for (int g=0; g < phraseLength; g++)
            {
                if ((phrase.Substring(g, 1)) == divider)
                {
                    numberOfDivider = numberOfDivider + 1;
                }
            }
            return (numberOfDivider + 1);
        }

        private int CountWords (string phrase)
        {
            phrase = phrase.Trim();
            if (phrase == "")
            {
                return 0;
            }
            int numberOfDivider = 0;
            int phraseLength = phrase.Length;
            for (int g=0; g < phraseLength; g++)
            {
                if ((phrase.Substring(g, 1)) == " ")
                {
                    numberOfDivider = numberOfDivider + 1;
                }
            }
            return (numberOfDivider + 1);
        }

        /// <summary>
        /// Tries maxSaveAttempts times, waiting timeBetweenSaveLoad between attempts, so that a log
        /// file briefly locked by another writer does not lose the entry. Each entry is three
        /// length-prefixed BinaryWriter strings: time, internal text and exception text. A reader
        /// must read them back in that order. Returns false if every attempt fails.
        /// </summary>
        private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
        {
            int i = 0;
            FileStream fsOut = null;
            while (i < this.maxSaveAttempts)
            {
                try
                {
                    fsOut = new FileStream(this.binDirectory + @"ErrorLog.bin", System.IO.FileMode.Append);
                    BinaryWriter fsWrite = new System.IO.BinaryWriter(fsOut);
                    fsWrite.Write(dateTime.ToString());
                    fsWrite.Write(internalError);
                    fsWrite.Write(exceptionError);
                    fsOut.Close();
                    return true;
                }
                catch (Exception)
                {
                    try { fsOut.Close(); }
                    catch (Exception) { }
                    Thread.Sleep(this.timeBetweenSaveLoad);
                }
                i++;
            }
            try { fsOut.Close(); }
            catch (Exception) { }
            return false;
        }

        private string[] GetWords(string phrase, string divider)
        {
            phrase = phrase.Trim();
            // CountWords with a divider never returns 0, so an empty phrase gets a one-element
            // array from the general path.
            short NumberOfWords = (short)CountWords(phrase, divider);
            if (NumberOfWords == 0)
            {
                string[] strArray0 = {""};
                return strArray0;
            }
            string[] strArray = new string [NumberOfWords];
            for (int i=0; i < strArray.Length; ++i)
            {
                strArray[i] = "";
            }

            int wordIndex = 0;
            int letterStart = 0;
            int numberOfWords = 0;
            for (int i=1; i<phrase.Length; i++)
            {
                wordIndex = wordIndex + 1;
                if ((phrase.Substring(i, 1)).Contains(divider) == true)
                {
                    if (wordIndex >= 0)
                    {
                    strArray[numberOfWords] = phrase.Substring(letterStart, wordIndex);
                    strArray[numberOfWords] = strArray[numberOfWords].Trim();
                    numberOfWords = numberOfWords + 1;
                    }
                    // The split stops early once the expected count is reached, so text after the
                    // last counted divider is not read.
                    if (numberOfWords == CountWords(phrase, divider))
                    {
                        return strArray;
                    }
                    letterStart = i + 1;
                    wordIndex = -1;
                }
            }
            if (phrase.Length > 0)
            {
                strArray[numberOfWords] = phrase.Substring(letterStart, wordIndex + 1);
            }
            return strArray;
        }

        private string[] GetWords(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase == "")
            {
                string[] strArray0 = new string[0];
                return strArray0;
            }
            string[] strArray = new string [CountWords(phrase)];

            int wordIndex = 0;
            int letterStart = 0;
            int numberOfWords = 0;
            for (int i=1; i<phrase.Length; i++)
            {
                wordIndex = wordIndex + 1;
                if ((phrase.Substring(i, 1)).Contains(" ") == true)
                {
                    if (wordIndex != 0)
                    {
                        strArray[numberOfWords] = phrase.Substring(letterStart, wordIndex);
                        numberOfWords = numberOfWords + 1;
                    }
                    if (numberOfWords == CountWords(phrase))
                    {
                        return strArray;
                    }
                    letterStart = i + 1;
                    wordIndex = -1;
                }
            }
            // Whatever follows the last space becomes the final word. Consecutive spaces give
            // empty entries, because each space is counted as a divider.
            strArray[numberOfWords] = phrase.Substring(letterStart, wordIndex + 1);
            return strArray;
        }
    }
}
