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
    /// The designer, fields and helpers that the other pieces of ExportListOcr use; the fields have
    /// the type and start value they have in the other forms.
    /// </summary>
    public partial class ExportListOcr : Form
    {
        public ExportListOcr()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.toolTipListView = new System.Windows.Forms.ToolTip();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // toolTipListView
            // buttonOK
            this.buttonOK.Location = new System.Drawing.Point(12, 12);
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Click += this.buttonOK_Click;
            // buttonCancel
            this.buttonCancel.Location = new System.Drawing.Point(93, 12);
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += this.buttonCancel_Click;
            // ExportListOcr
            this.ClientSize = new System.Drawing.Size(300, 47);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Name = "ExportListOcr";
            this.FormClosing += this.ExportListOcr_FormClosing;
            this.Load += this.ExportListOcr_Load;
            this.ResumeLayout(false);
            this.PerformLayout();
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
        /// Counts fields as the number of single-character dividers plus one. An empty or all-space
        /// phrase still gives 1, unlike the space overload below, which gives 0.
        /// </summary>
        private int CountWords(string phrase, string divider)
        {
            phrase = phrase.Trim();

            int num = 0;
            int length = phrase.Length;
            int num2 = 0;
            num = 0;
            num2 = num;

            for (num = 0; num < length; num++)
            {
                if (phrase.Substring(num, 1) == divider)
                {
                    num2++;
                }
            }

            return num2 + 1;
        }

        private int CountWords(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase == "")
            {
                return 0;
            }

            int num = 0;
            int length = phrase.Length;
            int num2 = 0;
            num = 0;
            num2 = num;

            for (num = 0; num < length; num++)
            {
                if (phrase.Substring(num, 1) == " ")
                {
                    num2++;
                }
            }

            return num2 + 1;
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
        /// Returns the first host address that looks like a dotted quad of up to three digits per part.
        /// An empty string is returned when the host name lookup fails, when no address qualifies, or
        /// as soon as the loopback address is met.
        /// </summary>
        string GetInformationIpAddress()
        {
          string hostName = "";
          try
          {
            hostName = System.Net.Dns.GetHostName();
          }
          catch (Exception exception)
          {
            DateTime dateNow = DateTime.Now;
            SaveErrorLogEntry(dateNow, "Exception on System::Net::Dns::GetHostName()", exception.Message);
            return "";
          }

          System.Net.IPHostEntry myIPHostEntry = System.Net.Dns.GetHostEntry(hostName);
          for (short i = 0; i < myIPHostEntry.AddressList.Length; ++i)
          {
            string myIpAddress = myIPHostEntry.AddressList[i].ToString();
            if (myIpAddress == "127.0.0.1")
            {
              return "";
            }
            string checkIp = myIpAddress.Replace(".", " ");
            if (CountWords(checkIp) == 4)
            {
              string[] ips = new string[4];
              ips = GetWords(checkIp);
              if (ips[0].Length < 4 && ips[1].Length < 4 && ips[2].Length < 4 && ips[3].Length < 4)
              {
                try
                {
                  // Parts that are not numbers throw and are skipped via the catch, so the next
                  // address is tried.
                  if (Convert.ToInt16(ips[0]) < 1000 && Convert.ToInt16(ips[1]) < 1000 && Convert.ToInt16(ips[2]) < 1000 && Convert.ToInt16(ips[3]) < 1000)
                  {
                    return myIpAddress;
                  }
                }
                catch (Exception)
                {
                }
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
        /// Splits on a one-character divider and trims each part.
        /// </summary>
        private string[] GetWords(string phrase, string divider)
        {
            int num = 0;
            int num2 = 0;

            phrase = phrase.Trim();

            short amountOfWords = (short)CountWords(phrase, divider);

            if (amountOfWords == 0)
            {
                string[] jabber = new string[1];
                jabber[0] = "";
                return jabber;
            }

            string[] array = new string[amountOfWords];

            for (num = 0; num < array.Length; num++)
            {
                array[num] = "";
            }

            int num3 = -1;
            num2 = 0;
            num = 0;
            int num4 = 0;

            if (phrase.Length > 0)
            {
                do
                {
                    num3++;
                    if (phrase.Substring(num4, 1).Contains(divider))
                    {
                        if (num3 >= 0)
                        {
                            array[num] = phrase.Substring(num2, num3);
                            array[num] = array[num].Trim();
                            num = num + 1;
                        }
                        if (num == amountOfWords)
                        {
                            return array;
                        }
                        num2 = num4 + 1;
                        num3 = -1;
                    }
                    num4++;
                } while (num4 < phrase.Length);
            }

            if (phrase.Length > 0)
            {
                array[num] = phrase.Substring(num2, num3 + 1).Trim();
            }

            return array;
        }

        /// <summary>
        /// Splits on single spaces. Runs of spaces count as extra words, so those slots hold empty
        /// or partial entries.
        /// </summary>
        private string[] GetWords(string phrase)
        {
            int num2;
            int num3 = 0;

            phrase = phrase.Trim();

            if (phrase == "")
            {
                return new string[0];
            }

            string[] array = new string[CountWords(phrase)];

            for (num2 = 0; num2 < array.Length; num2++)
            {
                array[num2] = "";
            }

            int num = 0;
            num3 = 0;
            num2 = 0;
            int num4 = 1;

            if (phrase.Length > 1)
            {
                do
                {
                    num++;
                    if (phrase.Substring(num4, 1).Contains(" "))
                    {
                        if (num != 0)
                        {
                            array[num3] = phrase.Substring(num2, num);
                            num3 = num3 + 1;
                        }

                        if (num3 == CountWords(phrase))
                        {
                            return array;
                        }

                        num2 = num4 + 1;
                        num = -1;
                    }
                    num4++;
                } while (num4 < phrase.Length);
            }

            array[num3] = phrase.Substring(num2, num + 1);

            return array;
        }

        public void ProcessStart()
        {
          Cursor = Cursors.WaitCursor;
        }

        public void ProcessStop()
        {
          Cursor = Cursors.Default;
        }

        /// <summary>
        /// Appends three length-prefixed strings per entry: the time, the internal text and the
        /// exception text. It retries up to maxSaveAttempts times, sleeping timeBetweenSaveLoad between
        /// tries, and returns whether the entry was written.
        /// </summary>
        bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
        {
          System.IO.FileStream writeFile = null;
          System.IO.BinaryWriter writeBinary;
          const bool SUCCESS_IN_WRITING = true;
          bool entrySaved;
          int attemptsSaving;

          entrySaved = false;
          for (attemptsSaving = 0; attemptsSaving < maxSaveAttempts; ++attemptsSaving)
          {
            try
            {
              writeFile = new System.IO.FileStream(binDirectory + "ErrorLog.bin", System.IO.FileMode.Append);
              writeBinary = new System.IO.BinaryWriter(writeFile);
              writeBinary.Write(dateTime.ToString());
              writeBinary.Write(internalError);
              writeBinary.Write(exceptionError);
              writeFile.Close();
              entrySaved = SUCCESS_IN_WRITING;
              break;
            }
            catch (Exception)
            {
              try
              {
                writeFile.Close();
              }
              catch (Exception)
              {
              }
              System.Threading.Thread.Sleep(timeBetweenSaveLoad);
            }
          }
          try
          {
            writeFile.Close();
          }
          catch (Exception)
          {
          }
          return entrySaved;
        }

        /// <summary>
        /// The common parameters are declared once, on the first load.
        /// </summary>
        private void ExportListOcr_Load(object sender, EventArgs e)
        {
            if (!this.boolLoadFinished)
            {
                boolLoadFinished = true;
                DeclareCommonParameters();
            }
        }

        private class DocumentSize
        {
            public double X;
            public double Y;
            public string Name;
            public DocumentSize()
            {
                this.X = 0.0;
                this.Y = 0.0;
                this.Name = "";
            }
            /// <summary>
            /// Field-by-field copy from another instance; a null argument throws
            /// NullReferenceException.
            /// </summary>
            public void Copy(DocumentSize copy)
            {
                this.X = copy.X;
                this.Y = copy.Y;
                this.Name = copy.Name;
            }
        }

        private class MainDatabaseTables
        {
            public string Name;
            public string ShowName;
            public MainDatabaseTables()
            {
                // Both fields start out as the same empty string instance. Strings are immutable,
                // so assigning one later does not affect the other.
                string defaultValue = "";
                this.Name = defaultValue;
                this.ShowName = defaultValue;
            }
        }

        private System.Windows.Forms.ToolTip toolTipListView;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        public string strDecimal;
        public string selectedLanguage;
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
        public string noteFileFolder;
        public string customerFileFolder;
        public string saveFileNameTextDocument;
        public string saveFilePathTextDocument;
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
        private string strStandard_CustomerName;
        private string strStandard_CustomerNumber;
        private string strStandard_OrgNr;
        private string thisProgramName;
        private string strStandard_Order;
        private string strStandard_OrderAgreement;
        private string strStandard_OrderService;
        private string strStandard_OrderFee;
        private string strStandard_Bill;
        private string strStandard_BillRemind;
        private string strStandard_CreditBill;
        private string strStandard_Payment;
        private string strStandard_Customer;
        private string strStandard_OCRfile;
        private string thisProgramVersion;
        private string strStandard_All;
        private string strStandard_Yes;
        private string strStandard_No;
        private string strStandard_UnknownFormat;
        private string strStandard_Message;
        private string strStandard_ErrorMessage;
        private string strStandard_QuestionMessage;
        private string strStandard_CouldNotFindAny;
        private string strStandard_ThatMatchesCriteria;
        private string strStandard_Bills;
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
        private DateTime thisProgramVersionDate;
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
        private string strStandard_TextDocument;
        private string strStandard_PrintedFile;
        private string strStandard_StoredFileDatabase;
        private string strStandard_StoredFileDirectory;
        private string strStandard_CreatedFiles;
        private string strStandard_None;
        private bool releaseVersion;
        private string serverKey;
        private string serverPipe;
        private string userDefinedServerKey;
        private string formDirectory;
        public string mainDirectory;
        private string tempDirectory;
        private string serverDirectory;
        private string binDirectory;
        private string resourcesDirectory;
        private string exeDirectory;
        private string databaseDirectory;
        private string backupDirectory;
        private string templateDirectory;
        private string webDirectory;
        private short maxLoadAttempts;
        private short maxSaveAttempts;
        private short timeBetweenSaveLoad;
        public Color colorChangedText;
        public Color colorSavedText;
        public Color colorInvalidText;
        private bool boolLocalServer;
        private string currentServer;
        private string currentConnectionName;
        private string currentUserName;
        private string currentUserPassword;
        private MainDatabaseTables[] mainDatabaseTable;
        private bool boolTcpClient;
        private string currentTcpIPAdress;
        private int currentTcpPort;
        private string strHistorySqlQuery;
        public short connectionAttempt;
        public short maxConnectionAttempt;
        private bool useAdvancedFileSettings;
        private string fileNameFileSettings;
        private string fileNameFileUsers;
        private string localIpAddress;
        private string localMachineName;
        private string localUserName;
        private CultureInfo cultureSql;
        private DocumentSize[] documentSize;
        private Terms[] term;
        private Units[] unit;
        public Currencies[] currency;
        private Vats[] vat;
        private Countries[] country;
        private Titles[] title;
        private bool boolMessageValidate;
        private bool boolMessageDelete;
        private bool boolMessageHelp;
        private short searchMaxResults;
        private long minimumOrderNumber;
        private bool separateOrderNumber;
        private int increamentOrderNumber;
        private long minimumTicketNumber;
        private int increamentTicketNumber;
        private long minimumAgreementNumber;
        private int increamentAgreementNumber;
        private long minimumCustomerNumber;
        private int increamentCustomerNumber;
        private bool generateCustomerNumber;
        private long minimumBillNumber;
        private int increamentBillNumber;
        private long minimumCreditBillNumber;
        private int increamentCreditBillNumber;
        private long minimumFeeNumber;
        private int increamentFeeNumber;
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
        private short maxBillRemind;
        private short feeBillRemind;
        private bool maxOneBillRemind;
        private bool boolRebillRees;
        private bool boolUpdateFeeDescription;
        private string strUpdateFeeDescription;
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
        private bool boolUnmarkNewAuto;
        private bool boolUnmarkNewDays;
        private short intUnmarkNewDays;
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
        private PriceGroup[] priceGroup;
        private float floatPixelPerCm;
        public bool Export;
        public double autoScaleExtraX;
        public double autoScaleExtraY;
        public double autoScaleRatioX;
        public double autoScaleRatioY;
        public bool boolLoadFinished;
        public short licenseType;
        public short showToolTipListView;
        private bool formOpen;

        /// <summary>
        /// Sets the captions from a language code.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            if (selectedLanguage == "en")
            {
                this.buttonCancel.Text = "Cancel";
                this.Text = "Export OCR payments";
            }
            else if (selectedLanguage == "no")
            {
                this.buttonCancel.Text = "Avbryt";
                this.Text = "Eksporter OCR-betalinger";
            }
            else if (selectedLanguage == "de")
            {
                this.buttonCancel.Text = "Afbryd";
                this.Text = "Eksporter OCR-betalinger";
            }
            else
            {
                this.buttonCancel.Text = "Avbryt";
                this.Text = "Exportera OCR-betalningar";
            }
            this.buttonOK.Text = "OK";
        }

        /// <summary>
        /// Confirm is the only path that leaves Export true after the dialog hides; Form1 then
        /// exports.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            Export = true;
            CloseForm();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Export = false;
            CloseForm();
        }

        /// <summary>
        /// Closing the window cancels the export, and the instance is kept for the next showing.
        /// </summary>
        private void ExportListOcr_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            Export = false;
            CloseForm();
        }
    }
}
