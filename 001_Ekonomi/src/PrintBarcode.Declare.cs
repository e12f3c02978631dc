using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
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
        /// Reverses EnCryptString.
        /// </summary>
        private string DeCryptString(string word)
        {
            return word;
        }

        /// <summary>
        /// The form a value is stored in in the settings files: as UserSettings' XEnCryptString, the text itself.
        /// </summary>
        private string EnCryptString(string word)
        {
            return word;
        }

        /// <summary>
        /// Returns the first IPv4-looking address of the local host, or "" if none is found or the
        /// host name cannot be read.
        /// </summary>
        private string GetInformationIpAddress()
        {
            // Retrieve the HostName and try to extract the IP address.
            string hostname = "";
            try
            {
                hostname = System.Net.Dns.GetHostName();
            }
            catch (System.Exception e)
            {
                DateTime dateTime = DateTime.Now;
                SaveErrorLogEntry(dateTime, "Exception on System::Net::Dns::GetHostName()", e.Message);
                return "";
            }
            // Only GetHostName is guarded. An exception from GetHostEntry propagates to the
            // caller.
            System.Net.IPHostEntry Host = System.Net.Dns.GetHostEntry(hostname);
            string ipAddress;
            string[] numbers;

            // Retrieve the local address which is an IPv4 version, although IPv6 and IPv8 versions also exist at some rare occasions.
            short i;
            for (i = 0; i < Host.AddressList.Length; i++)
            {
                ipAddress = Host.AddressList[i].ToString();
                // Reaching the loopback address stops the whole search with "", even if a real
                // address comes later in the list.
                if (ipAddress == "127.0.0.1")
                    return "";

                string ipAddress2 = ipAddress.Replace(".", " ");
                // Dots are replaced by spaces so that a dotted quad counts as four words. IPv6
                // addresses contain no dots and are skipped here.
                if (CountWords(ipAddress2) == 4)
                {
                    numbers = new string[4];
                    numbers = GetWords(ipAddress2);

                    // Simple approach to see if the IP address seems to be valid.
                    if (numbers[0].Length < 4 && numbers[1].Length < 4 && numbers[2].Length < 4 && numbers[3].Length < 4)
                    {
                        try
                        {
                            // Each part must parse as a short and be below 1000. Values from 256
                            // to 999 therefore still pass.
                            if (Convert.ToInt16(numbers[0]) < 1000 && Convert.ToInt16(numbers[1]) < 1000 && Convert.ToInt16(numbers[2]) < 1000 && Convert.ToInt16(numbers[3]) < 1000)
                                return ipAddress;
                        }
                        catch (Exception) { }
                    }
                }
            }
            return "";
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
        public double autoScaleRatioX;
        public double autoScaleRatioY;
        public double autoScaleExtraX;
        public double autoScaleExtraY;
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

        /// <summary>
        /// Counts divider characters plus one, so an empty or all-divider phrase still counts as at
        /// least 1, and adjacent dividers count an empty word. divider is compared one character at
        /// a time, so it should be a single character.
        /// </summary>
        private int CountWords(string phrase, string divider)
        {
            //======================================================================================================================
            // Räkna ord i "phrase" där "divider" avgränsar orden.
            //======================================================================================================================

            phrase = phrase.Trim();
            int n;
            int Length = phrase.Length;
            int Count = 0;

            for (n = 0; n < Length; n++) {
                if (phrase.Substring(n, 1) == divider) {
                    Count++;
                }
            }

            return Count + 1;
        }

        /// <summary>
        /// Unlike the divider overload, an empty phrase gives 0 here. Runs of spaces still add to
        /// the count.
        /// </summary>
        private int CountWords(string phrase)
        {
            //======================================================================================================================
            // Räkna ord i "phrase" där mellanslag avgränsar orden.
            //======================================================================================================================

            phrase = phrase.Trim();
            if (phrase == "") {
                return 0;
            }

            int n;
            int Length = phrase.Length;
            int Count = 0;

            for (n = 0; n < Length; n++) {
                if (phrase.Substring(n, 1) == " ") {
                    Count++;
                }
            }

            return Count + 1;
        }

        /// <summary>
        /// Example: "ab;cd" with ";" gives ["ab", "cd"]. intExtractWord counts the characters since
        /// intStartChar and is reset to -1 at a divider, so the character after the divider starts
        /// the count at 0.
        /// </summary>
        private string[] GetWords(string phrase, string divider)
        {
            phrase = phrase.Trim();

            short shortNumWords = (short)CountWords(phrase, divider);
            if (shortNumWords == 0)
            {
                string[] strArray = new string[1];
                strArray[0] = "";

                return strArray;
            }

            string[] arrWords = new string[shortNumWords];
            int intCounter3;

            for (intCounter3 = 0; intCounter3 < arrWords.Length; intCounter3++)
                arrWords[intCounter3] = "";

            int intCounter;
            int intStartChar = 0;
            int intArrayPos = 0;
            int intExtractWord = -1;
            for (intCounter = 0; intCounter < phrase.Length; intCounter++)
            {
                intExtractWord++;

                // Kolla om positionen innehåller avgränsaren. Om så är fallet kopiera istället ut
                // positionen fram tills nu.
                if (phrase.Substring(intCounter, 1).Contains(divider))
                {
                    // Extractword <= -1, blir beroende på att vi kan pekat på avgränsaren som en del i tecknet. Börjar vi på -1
                    // med substring() man går num till och med.
                    if (intExtractWord >= 0)
                    {
                        arrWords[intArrayPos] = phrase.Substring(intStartChar, intExtractWord);
                        arrWords[intArrayPos] = arrWords[intArrayPos].Trim();
                        intArrayPos++;
                    }

                    // Behöver vi inte kopiera mer därför att antalet ord redan är slut?
                    if (intArrayPos == CountWords(phrase, divider))
                        return arrWords;

                    intStartChar = intCounter + 1;    // + 1 är för att inte ha med avgränsaren som sista tecken på fakturapositionen.
                    intExtractWord = -1;
                }
            }

            // Kopiera ut det sista av fakturapositionen, som inte kopierats i loppen ovan. Totala charaktären - de 
            // som redan kopierats. Inkludera det sista charaktären (+ 1), i övriga fall skulle ord avhuggas med 1 teckens längd i slutet.
            if (phrase.Length > 0)
                arrWords[intArrayPos] = phrase.Substring(intStartChar, intExtractWord + 1).Trim();

            return arrWords;
        }

        /// <summary>
        /// Splits on single spaces. Runs of spaces produce no extra word; the array, which was sized
        /// from the space count, is cut to the words found. Example: "a  b" gives ["a", "b"]. Words
        /// are not trimmed here.
        /// </summary>
        private string[] GetWords(string phrase)
        {
            phrase = phrase.Trim();

            if (phrase == "")
                return new string[0];

            int intCounter2;
            int intCounter = 0;
            int strExtractWord;
            int intStartChar;
            int intCountWords = CountWords(phrase);

            string[] strWords = new string[intCountWords];

            strExtractWord = 0;
            intStartChar = 0;
            for (intCounter2 = 1; intCounter2 < phrase.Length; intCounter2++)
            {
                strExtractWord++;

                // Kolla om positionen innehåller avgränsaren. Om så är fallet kopiera istället ut
                // positionen fram tills nu.
                if (phrase.Substring(intCounter2, 1).Contains(" "))
                {
                    // Extractword <= -1, blir beroende på att vi kan pekat på avgränsaren som en del i tecknet. Börjar vi på -1
                    // med substring() man går num till och med.
                    if (strExtractWord != 0)
                    {
                        strWords[intCounter] = phrase.Substring(intStartChar, strExtractWord);
                        intCounter++;
                    }

                    // Behöver vi inte kopiera mer därför att antalet ord redan är slut?
                    if (intCounter == intCountWords)
                        return strWords;

                    intStartChar = intCounter2 + 1;    // + 1 är för att inte ha med avgränsaren som sista tecken på fakturapositionen.
                    strExtractWord = -1;
                }
            }

            // Kopiera ut det sista av fakturapositionen, som inte kopierats i loppen ovan. Totala charaktären - de 
            // som redan kopierats. Inkludera det sista charaktären (+ 1), i övriga fall skulle ord avhuggas med 1 teckens längd i slutet.
            strWords[intCounter] = phrase.Substring(intStartChar, strExtractWord + 1);
            Array.Resize(ref strWords, intCounter + 1);
            return strWords;
        }

        /// <summary>
        ///  Save a single error log to file after an unhandled exception have occurred.
        ///  Internal or outside exceptions are accepted.
        ///  Internal errors should follow the format INTERNAL ERROR: Error Class = [form name],[Routine Name] Message: [Message],[Tag].
        ///  External exception errors can be delivered as written.
        /// </summary>
        /// <param name="dateTime">The date and time is generally DateTime.Now</param>
        /// <param name="internalError">The Exception Message written by the ErrorLog class.  Should have the INTERNAL ERROR assigned to it.</param>
        /// <param name="exceptionError">The Exception Message for the exception, if any.</param>
        /// <returns>Returns TRUE if save went OK, otherwise FALSE. No pop-up dialog are display by this function due to it shouldn't be saved manually by the user.</returns>
        private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
        {
            // Appends one entry of three strings to ErrorLog.bin and retries up to maxSaveAttempts
            // times, waiting timeBetweenSaveLoad between attempts, for example while another
            // process holds the file.
            FileStream stream = null;
            for (int saveAttempts = 0; saveAttempts < maxSaveAttempts; saveAttempts++)
            {
                try
                {
                    stream = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);
                    BinaryWriter saveFile = new BinaryWriter(stream);

                    // BinaryWriter writes length-prefixed strings, so a reader must read exactly
                    // three strings per entry in this order.
                    saveFile.Write(dateTime.ToString());
                    saveFile.Write(internalError);
                    saveFile.Write(exceptionError);

                    stream.Close();
                    return true;
                }
                catch (Exception)
                {
                    // The stream is closed before the retry so the failed attempt does not keep
                    // the file locked. It may still be null if the constructor threw, which is why
                    // the call is wrapped.
                    try { stream.Close(); } catch (Exception) { }
                    Thread.Sleep(timeBetweenSaveLoad);
                }
            }
            try { stream.Close(); } catch (Exception) { }
            return false;
        }
    }
}
