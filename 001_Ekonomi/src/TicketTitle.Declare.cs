/*
 * Holds the TicketTitle form's controls and settings fields, plus helpers that load the session
 * state the form starts from. LoadCurrentServer, LoadCurrentConnection and LoadCurrentUser each
 * read a small binary file of length-prefixed strings. Each retries up to five times on read
 * errors and gives up at once when the file is missing. GetDatabaseFromServer and LoadUserSettings
 * then look up a connection or a user in the server's users file, passing the stored values
 * through DeCryptString and DeCryptBool. Formatting helpers turn dates, prices and digit strings
 * into the fixed forms that SQL text and the rest of the form expect, and InitializeComponent
 * builds the controls and joins them to the form's handlers.
 */
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class TicketTitle
    {
        #region Controls

        // Controls that the form's pieces and Form1 use.
        public ComboBox comboBoxCompany;
        public CheckBox checkBoxTicket;
        public CheckBox checkBoxNote;
        public TextBox textBoxName;
        public TextBox textBoxOther;
        /// <summary>
        /// Shown in Details view with a single column, columnHeaderName, whose header text starts
        /// empty.
        /// </summary>
        public ListView listViewTicketTitle;
        public Button buttonSaveChanges;
        public Button buttonSaveNew;
        public Button buttonDelete;
        public ColumnHeader columnHeaderName;
        public ToolTip toolTip;
        public Label labelCompany;
        public Button buttonClose;
        public Label labelName;
        public Button buttonClear;
        public Label labelOther;
        public System.Windows.Forms.Timer timerWait;
        public ToolTip toolTipListView;

        #endregion

        #region Declare common parameters

        // Fields that the form's pieces use; types and initial values as the other forms declare
        // them.
        public bool boolLoadFinished;
        public double autoScaleRatioX;
        public double autoScaleRatioY;
        public double autoScaleExtraX;
        public double autoScaleExtraY;
        public short licenseType;
        public short showToolTipListView;
        /// <summary>
        /// Replaced by GetDatabaseFromServer only when a connection name is found.
        /// ConnectToDatabase turns such settings into an unopened connection.
        /// </summary>
        private DatabaseConnections databaseConnection2;
        /// <summary>
        /// Set only by LoadUserSettings, after a matching name and password whose stored values all
        /// convert; a failed lookup leaves it as it was.
        /// </summary>
        private Users2 loggedInUser;
        private string strAll;
        private string strStandard_Message;
        private string binDirectory;
        private short maxSaveAttempts;
        private short timeBetweenSaveLoad;
        private Color colorChangedText;
        /// <summary>
        /// Filled together with currentUserPassword by LoadCurrentUser. If the name was read and
        /// the password read then failed, the name is already updated while the password keeps its
        /// earlier value.
        /// </summary>
        private string currentUserName;
        private int increamentCreditBillNumber;
        private long minimumCreditBillNumber;
        private bool boolUnmarkNewAuto;
        private bool boolUnmarkNewDays;
        private short intUnmarkNewDays;
        private Random randNum;
        private Currencies[] currency;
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
        private short maxBillRemind;
        private short feeBillRemind;
        private bool maxOneBillRemind;
        private bool boolRebillRees;
        private bool boolUpdateFeeDescription;
        private string strUpdateFeeDescription;
        private int noteFileOption;
        private string noteFileFolder;
        private int customerFileOption;
        private string customerFileFolder;
        private string strStandard_ErrorMessage;
        private string strStandard_TextDocument;
        private MainDatabaseTables[] mainDatabaseTable;
        private bool formOpen;
        private short currentColumnTicketTitle;
        private bool currentSortAscendingTicketTitle;
        private string currentTicketTitle;
        private bool boolChangeText;
        /// <summary>
        /// Set by LoadCurrentConnection and left unchanged when that read fails.
        /// </summary>
        private string currentConnectionName;
        private string currentUserPassword;
        private bool boolMessageDelete;
        private string strStandard_All;
        private Color colorSavedText;
        private string formDirectory;
        private short maxLoadAttempts;
        private string thisProgramName;
        private string thisProgramVersion;
        private DateTime thisProgramVersionDate;
        private bool releaseVersion;
        private string serverKey;
        private string serverPipe;
        private string userDefinedServerKey;
        /// <summary>
        /// tempDirectory and serverDirectory are joined to file names by plain concatenation, so
        /// each must end with a path separator for the loaders to find their files.
        /// </summary>
        private string tempDirectory;
        private string serverDirectory;
        private string resourcesDirectory;
        private string exeDirectory;
        private string databaseDirectory;
        private string backupDirectory;
        private string templateDirectory;
        private string webDirectory;
        private Color colorInvalidText;
        /// <summary>
        /// Read from the server file, except under licence type 11, which sets it to true without
        /// reading anything.
        /// </summary>
        private bool boolLocalServer;
        private string currentServer;
        private bool boolTcpClient;
        private string currentTcpIPAdress;
        private int currentTcpPort;
        private string strHistorySqlQuery;
        private short connectionAttempt;
        private short maxConnectionAttempt;
        /// <summary>
        /// Used as the users file only when useAdvancedFileSettings is set and this is non-empty;
        /// otherwise GetUsersFileName uses Users.bin under serverDirectory.
        /// </summary>
        private string fileNameFileUsers;
        private string localIpAddress;
        private string localMachineName;
        private string localUserName;
        private CultureInfo cultureSql;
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
        private string saveFileNameTextDocument;
        private string saveFilePathTextDocument;
        private string strStandard_CustomerName;
        private string strStandard_CustomerNumber;
        private string strStandard_OrgNr;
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
        private string strStandard_Yes;
        private string strStandard_No;
        private string strStandard_UnknownFormat;
        /// <summary>
        /// GetMessageTitle picks this title for text ending in '?', and strStandard_Message for any
        /// other text.
        /// </summary>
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
        private Users2[] user2;
        private float floatPixelPerCm;
        private DocumentSize[] documentSize;
        private Terms[] term;
        private Units[] unit;
        private Vats[] vat;
        private Countries[] country;
        private Titles[] title;
        private bool boolMessageValidate;
        private bool boolMessageHelp;
        private short searchMaxResults;
        private bool ocrCustomerNumber;
        private bool ocrBillNumber;
        private bool ocrOrganisationNumber;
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
        private int customerSearchHistory;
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
        private int encodingCodePage;
        private int intUpdateCurrentListMax;
        private bool saveFileDateTextDocument;
        private bool customerSuggestCity;
        private bool customerAddCitiesCapital;
        private bool customerAddCities;
        private bool customerSuggestCountry;
        /// <summary>
        /// serverTimeOut, serverTimeOutTcp and serverAttemptsTcp come from the server file as
        /// shorts, so a stored value outside -32768 to 32767 fails that read attempt.
        /// </summary>
        private short serverTimeOut;
        private short serverTimeOutTcp;
        private short serverAttemptsTcp;
        /// <summary>
        /// Owns toolTip, toolTipListView and timerWait, so disposing it in DisposeResources
        /// releases all three.
        /// </summary>
        private System.ComponentModel.Container components;
        /// <summary>
        /// Derived from serverTimeOutTcp and serverAttemptsTcp by
        /// CalculateServerTimeOutTcpIncrement, so it must be recalculated whenever either of them
        /// changes.
        /// </summary>
        private int serverTimeOutTcpIncrement;

        #endregion

        /// <summary>
        /// Returns a new, unopened connection for the given settings, built as DatabaseEdit's
        /// PopulateData builds it; SQL authentication adds the user and password.
        /// </summary>
        private SqlConnection ConnectToDatabase(DatabaseConnections databaseConnection)
        {
            // The bool and number settings are concatenated through ToString, so an
            // IntegratedSecurity of true writes "Integrated Security=True" and a time-out of 30
            // writes "Connect Timeout=30".
            string connectionString = "Data Source=" + databaseConnection.DataSource + ";AttachDbFilename=" + databaseConnection.FileName + ";Integrated Security=" + databaseConnection.IntegratedSecurity +
                ";Connect Timeout=" + databaseConnection.ConnectTimeOut + ";User Instance=" + databaseConnection.UserInstance + "";
            // With Windows authentication no credentials are appended; otherwise the user and
            // password from the settings follow the other keys.
            if (databaseConnection.WindowsAuthentication == false)
            {
                connectionString += ";User ID=" + databaseConnection.Username + ";Password=" + databaseConnection.Password;
            }
            // The connection is returned closed; the caller opens it and is responsible for
            // disposing it.
            return new SqlConnection(connectionString);
        }

        /// <summary>
        /// A date and time as SQL Server reads it inside quotes, whatever the culture:
        /// yyyy-MM-dd HH:mm:ss.
        /// </summary>
        private string ConvertToSqlDateTime(object dateTime)
        {
            // Convert.ToDateTime accepts a DateTime, or a string parsed with the current culture.
            // HH is the 24-hour clock, so a quarter past two in the afternoon writes 14:15:00, and
            // a null object converts to DateTime.MinValue.
            return Convert.ToDateTime(dateTime).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The title of a message box for the given text: a question (text ending in '?') gets the
        /// request title, any other text the message title.
        /// </summary>
        private string GetMessageTitle(string message)
        {
            // TrimEnd lets spaces or a line break follow the question mark, so "Delete the title?
            // " still gets the question title; null gets the message title.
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
            // A null text is treated as empty and yields "".
            foreach (char c in text ?? "")
            {
                // Only the ASCII digits pass, so "556677-8899" gives "5566778899", and digits from
                // other scripts are dropped.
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
            // Spaces are removed and commas become points before parsing with the invariant
            // culture, so "1 234,567" becomes 1234.567. A text with both a thousands comma and a
            // point, such as "1,234.50", turns into "1.234.50", fails to parse and is returned as
            // it was.
            string text = (price ?? "").Trim().Replace(" ", "").Replace(",", ".");
            if (!double.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value))
            {
                // The original text is returned, not the cleaned one, so empty or null input comes
                // back unchanged.
                return price;
            }
            // A null or empty code counts as a currency, because only a leading '#' marks a
            // non-currency.
            bool isCurrency = !(currency ?? "").StartsWith("#");
            bool wholeUnits = roundTotal && isCurrency;
            // Midpoints round away from zero. With roundTotal and "EUR", 12.5 becomes 13 and -12.5
            // becomes -13; without roundTotal, 1234.567 becomes 1234.57.
            value = Math.Round(value, wholeUnits ? 0 : 2, MidpointRounding.AwayFromZero);
            // ToString without a culture uses the current culture, so 1234.57 writes "1234,57"
            // under a comma-decimal culture. The comma-to-point step above accepts that form back.
            string result = value.ToString(wholeUnits ? "0" : "0.00");
            // The code is appended only for a real, non-empty currency, as in "1234,57 EUR"; '#'
            // codes never show.
            if (showCurrency && isCurrency && !String.IsNullOrEmpty(currency))
            {
                result += " " + currency;
            }
            return result;
        }

        /// <summary>
        /// A date as SQL Server reads it inside quotes, whatever the culture: yyyy-MM-dd.
        /// </summary>
        private string ConvertToSqlDate(object dateTime)
        {
            // The time of day is dropped, so any two times on the same day give the same text.
            return Convert.ToDateTime(dateTime).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Fills the server fields from SI.bin in serverDirectory and returns whether that
        /// succeeded. A missing file returns false at once. Other errors are logged and retried up
        /// to five times, 500 ms apart, followed by a final log entry and false.
        /// </summary>
        private bool LoadCurrentServer()
        {
            // Licence type 11 always uses the local server with fixed settings and never reads the
            // server file.
            if (licenseType == 11)
            {
                boolLocalServer = true;
                serverTimeOut = 20;
                userDefinedServerKey = "SERVER_KEY_PLACEHOLDER";
                boolTcpClient = false;
                return true;
            }

            // ProcessStart runs once before the loop. The licence 11 path returns before this
            // point, so neither ProcessStart nor ProcessStop is called on that path.
            ProcessStart();

            BinaryReader binaryReader;
            FileStream fileStream = null;
            int attempt = 0;

            while (attempt < 5)
            {
                try
                {
                    fileStream = new FileStream(serverDirectory + "SI.bin", FileMode.Open, FileAccess.Read);
                    binaryReader = new BinaryReader(fileStream);
                    // The nine strings are read in the fixed order they are stored in. A file that
                    // ends early throws EndOfStreamException, which is retried like any other read
                    // error.
                    boolLocalServer = DeCryptBool(binaryReader.ReadString());

                    if (licenseType == 11)
                    {
                        boolLocalServer = true;
                    }

                    currentServer = DeCryptString(binaryReader.ReadString());
                    // Convert.ToInt16 throws on a value that is not numeric or is outside the
                    // short range. That error is caught, logged and retried like a read error.
                    serverTimeOut = (Convert.ToInt16(DeCryptString(binaryReader.ReadString())));
                    userDefinedServerKey = DeCryptString(binaryReader.ReadString());
                    boolTcpClient = DeCryptBool(binaryReader.ReadString());
                    currentTcpIPAdress = DeCryptString(binaryReader.ReadString());
                    currentTcpPort = (Convert.ToInt32(DeCryptString(binaryReader.ReadString())));
                    serverTimeOutTcp = (Convert.ToInt16(DeCryptString(binaryReader.ReadString())));
                    serverAttemptsTcp = (Convert.ToInt16(DeCryptString(binaryReader.ReadString())));

                    fileStream.Close();

                    // Runs only after a full read. A failed attempt therefore leaves
                    // serverTimeOutTcpIncrement at its earlier value, even when serverTimeOutTcp
                    // has already been overwritten.
                    CalculateServerTimeOutTcpIncrement();
                    return true;

                }
                catch (Exception exception)
                {
                    DateTime localtime = DateTime.Now;
                    // Unlike the connection and user loaders, this one logs every failed attempt,
                    // including the missing-file case before it returns.
                    SaveErrorLogEntry(localtime, exception.Message + "", "");
                    try
                    {
                        fileStream.Close();
                    }
                    catch (Exception)
                    {
                    }
                    // Only FileNotFoundException ends the loop early. A missing directory raises
                    // DirectoryNotFoundException instead and is retried.
                    if (exception is FileNotFoundException)
                    {
                        return false;
                    }
                    Thread.Sleep(500);
                }
                finally
                {
                    ProcessStop();
                }
                attempt++;
            }

            DateTime localtime2 = DateTime.Now;
            SaveErrorLogEntry(localtime2, "The server information could not be loaded" + "", "");
            return (false);
        }

        /// <summary>
        /// Reads the current connection name from CI.tmp in tempDirectory and returns true on
        /// success.
        /// </summary>
        private bool LoadCurrentConnection()
        {
            ProcessStart();

            FileStream fileStream = null;
            int attempt = 0;
            // Up to 5 attempts are made, 500 ms apart, for reading errors such as the file being
            // locked. A missing file ends the attempts at once with false, because retrying cannot
            // help.
            while (attempt < 5)
            {
                try
                {
                    fileStream = new FileStream(tempDirectory + "CI.tmp", FileMode.Open, FileAccess.Read);
                    BinaryReader binaryReader = new BinaryReader(fileStream);
                    currentConnectionName = DeCryptString(binaryReader.ReadString());
                    fileStream.Close();
                    return true;
                }
                catch (Exception exception)
                {
                    try
                    {
                        fileStream.Close();
                    }
                    catch (Exception)
                    {
                    }
                    if (exception is FileNotFoundException)
                    {
                        return false;
                    }
                    Thread.Sleep(500);

                }
                finally
                {
                    // The finally block runs on every pass, including the early returns.
                    // ProcessStop is therefore called once per attempt, while ProcessStart is
                    // called only once before the loop.
                    ProcessStop();
                }
                attempt++;


            }

            // Reached only after five failed reads; a missing file returned earlier without a log
            // entry.
            DateTime dateTime = DateTime.Now;
            SaveErrorLogEntry(dateTime, "The connection could not be loaded" + "", "");
            return false;
        }

        /// <summary>
        /// Reads the current user's name and password from UI.tmp in tempDirectory. Returns true on
        /// success, and false after a missing file or five failed attempts.
        /// </summary>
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
                    // This catch comes before the general one, so a missing file returns without a
                    // log entry or a wait; the finally block still calls ProcessStop.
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
        /// Shows that the server could not be reached in the interface language, with the Swedish
        /// text for any code not listed. The title is the message title, since the text has no
        /// question mark.
        /// </summary>
        private void NoConnectionToServerMessage()
        {
            string message;

            if (selectedLanguage == "en")
            {
                message = "Unable to connect to the server.";
            }
            else if (selectedLanguage == "no")
            {
                message = "Kan ikke koble til serveren.";
            }
            else if (selectedLanguage == "de")
            {
                message = "Kan ikke oprette forbindelse til serveren.";
            }
            else if (selectedLanguage == "fi")
            {
                message = "Yhteyden muodostaminen palvelimeen ei onnistu.";
            }
            else
            {
                message = "Det går inte att ansluta till servern.";

            }

            MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Shows the control's whole text as its tool tip, so text wider than the box can be read.
        /// </summary>
        private void SetControlToolTip(ToolTip toolTip, Control control)
        {
            // Must be called again after the text changes, since the tool tip keeps the string it
            // was given at the time of the call.
            toolTip.SetToolTip(control, control.Text);
        }

        /// <summary>
        /// The form's own clean-up, run by Dispose before the base form: releases the components
        /// container.
        /// </summary>
        private void DisposeResources()
        {
            // components is created by InitializeComponent; the null check covers a call made
            // before that has run.
            if (components != null)
            {
                components.Dispose();
            }
        }

        /// <summary>
        /// The code of the interface language, taken from the user's UI culture: "en", "no"
        /// (Norwegian Bokmål and Nynorsk too), "de" or "fi"; any other culture gives "sw", which
        /// the text branches show as Swedish.
        /// </summary>
        private string GetSelectedLanguage()
        {
            // For example, Swedish ("sv") and the invariant culture ("iv") both give "sw", while
            // nb-NO gives "no".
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
        /// The wait between attempts to reach the server over TCP: the TCP time-out spread over
        /// the number of attempts.
        /// </summary>
        private void CalculateServerTimeOutTcpIncrement()
        {
            // Integer division truncates, so a time-out of 10 over 3 attempts gives 3. Zero or
            // negative attempts give the whole time-out instead of dividing by zero.
            serverTimeOutTcpIncrement = serverAttemptsTcp > 0 ? serverTimeOutTcp / serverAttemptsTcp : serverTimeOutTcp;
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
        /// A boolean in the stored form of EnCryptString ("True" or "False").
        /// </summary>
        private string EnCryptBool(bool value)
        {
            // bool.ToString gives "True" or "False", which DeCryptBool reads back.
            return EnCryptString(value.ToString());
        }

        /// <summary>
        /// Reverses EnCryptBool; anything but "True" (any case) reads as false.
        /// </summary>
        private bool DeCryptBool(string word)
        {
            // The comparison ignores case, so "true" and "TRUE" also read as true, while null,
            // empty or "1" read as false.
            return string.Equals(DeCryptString(word), "True", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The server's users file: fileNameFileUsers with advanced file settings, otherwise
        /// Users.bin in the server directory.
        /// </summary>
        private string GetUsersFileName()
        {
            // && binds tighter than ?:, so the custom name is used only when advanced settings are
            // on and the name is non-empty.
            return useAdvancedFileSettings && !string.IsNullOrEmpty(fileNameFileUsers) ? fileNameFileUsers : serverDirectory + "Users.bin";
        }

        /// <summary>
        /// Makes the connection of that name in the server's users file this form's
        /// databaseConnection2; false when the file holds no such connection.
        /// </summary>
        private bool GetDatabaseFromServer(string connectionName)
        {
            // The name is put into stored form before the lookup, so the search compares stored
            // values; a null result means no match.
            string[] values = UsersFile.FindConnection(GetUsersFileName(), EnCryptString(connectionName));
            if (values == null)
            {
                return false;
            }
            // A new object replaces databaseConnection2 only after a match, so a failed lookup
            // keeps the earlier connection.
            databaseConnection2 = new DatabaseConnections();
            // The six values are taken by fixed position: name, file, data source, integrated
            // security, user instance and time-out. A non-numeric time-out throws from
            // Convert.ToInt16, which is not caught here.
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
            // Values come back only when both the name and the password match; null means no such
            // pair.
            string[] values = UsersFile.FindUser(GetUsersFileName(), EnCryptString(userName), EnCryptString(password));
            if (values == null)
            {
                return false;
            }
            int i = 0;
            // next and access share the counter i, so each call takes the next stored value. The
            // assignments below must stay in stored order, because inserting or reordering one
            // shifts every later field.
            Func<string> next = () => DeCryptString(values[i++]);
            Func<UserAccess> access = () => ConvertToUserAccess(Convert.ToInt16(next()));
            Users2 user = new Users2();
            user.UserName = next(); user.FullName = next(); user.Password = next();
            // Admin, and later Print, Settings and Backup, read values[i++] directly, which
            // advances the same counter that next uses.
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
            // 44 values are consumed in all. A shorter entry throws IndexOutOfRangeException,
            // which is not caught here.
            user.Print = DeCryptBool(values[i++]); user.Settings = DeCryptBool(values[i++]); user.Backup = DeCryptBool(values[i++]);
            // loggedInUser is replaced only after every value has converted, so a failed
            // conversion leaves the earlier user in place.
            loggedInUser = user;
            EnsureFullRightsForAdmin();
            return true;
        }

        /// <summary>
        /// Creates the form and its controls.
        /// </summary>
        public TicketTitle()
        {
            // Every control field stays null until InitializeComponent has run, so no other member
            // may use them before this call.
            InitializeComponent();
        }

        /// <summary>
        /// Creates the controls that the form's code and the main window use, where TicketTitleResizeForm
        /// places them (its base size 447 by 335): the title list on the left, the buttons on the right,
        /// title, company, ticket and note boxes and comment between them; and joins each to the handlers
        /// the form holds for it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.comboBoxCompany = new ComboBox();
            this.checkBoxTicket = new CheckBox();
            this.checkBoxNote = new CheckBox();
            this.textBoxName = new TextBox();
            this.textBoxOther = new TextBox();
            this.listViewTicketTitle = new ListView();
            this.buttonSaveChanges = new Button();
            this.buttonSaveNew = new Button();
            this.buttonDelete = new Button();
            this.columnHeaderName = new ColumnHeader();
            this.toolTip = new ToolTip(this.components);
            this.labelCompany = new Label();
            this.buttonClose = new Button();
            this.labelName = new Label();
            this.buttonClear = new Button();
            this.labelOther = new Label();
            this.timerWait = new System.Windows.Forms.Timer(this.components);
            this.toolTipListView = new ToolTip(this.components);
            this.SuspendLayout();
            this.comboBoxCompany.Name = "comboBoxCompany";
            this.comboBoxCompany.Location = new System.Drawing.Point(233, 160);
            this.comboBoxCompany.Size = new System.Drawing.Size(171, 21);
            this.Controls.Add(this.comboBoxCompany);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Location = new System.Drawing.Point(233, 134);
            this.textBoxName.Size = new System.Drawing.Size(171, 20);
            this.Controls.Add(this.textBoxName);
            this.textBoxOther.Name = "textBoxOther";
            this.textBoxOther.Multiline = true;
            this.textBoxOther.Location = new System.Drawing.Point(233, 212);
            this.textBoxOther.Size = new System.Drawing.Size(171, 37);
            this.Controls.Add(this.textBoxOther);
            this.listViewTicketTitle.Name = "listViewTicketTitle";
            this.listViewTicketTitle.Location = new System.Drawing.Point(12, 12);
            this.listViewTicketTitle.Size = new System.Drawing.Size(150, 273);
            this.listViewTicketTitle.View = View.Details;
            this.Controls.Add(this.listViewTicketTitle);
            this.buttonSaveChanges.Name = "buttonSaveChanges";
            this.buttonSaveChanges.Location = new System.Drawing.Point(333, 41);
            this.buttonSaveChanges.Size = new System.Drawing.Size(86, 23);
            this.Controls.Add(this.buttonSaveChanges);
            this.buttonSaveNew.Name = "buttonSaveNew";
            this.buttonSaveNew.Location = new System.Drawing.Point(333, 12);
            this.buttonSaveNew.Size = new System.Drawing.Size(86, 23);
            this.Controls.Add(this.buttonSaveNew);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Location = new System.Drawing.Point(333, 70);
            this.buttonDelete.Size = new System.Drawing.Size(86, 23);
            this.Controls.Add(this.buttonDelete);
            this.columnHeaderName.Text = "";
            this.listViewTicketTitle.Columns.Add(this.columnHeaderName);
            this.labelCompany.Name = "labelCompany";
            this.labelCompany.Location = new System.Drawing.Point(168, 164);
            this.labelCompany.Size = new System.Drawing.Size(62, 13);
            this.Controls.Add(this.labelCompany);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Location = new System.Drawing.Point(333, 262);
            this.buttonClose.Size = new System.Drawing.Size(86, 23);
            this.Controls.Add(this.buttonClose);
            this.labelName.Name = "labelName";
            this.labelName.Location = new System.Drawing.Point(168, 137);
            this.labelName.Size = new System.Drawing.Size(62, 13);
            this.Controls.Add(this.labelName);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Location = new System.Drawing.Point(333, 99);
            this.buttonClear.Size = new System.Drawing.Size(86, 23);
            this.Controls.Add(this.buttonClear);
            this.labelOther.Name = "labelOther";
            this.labelOther.Location = new System.Drawing.Point(168, 215);
            this.labelOther.Size = new System.Drawing.Size(62, 13);
            this.Controls.Add(this.labelOther);
            this.checkBoxTicket.Name = "checkBoxTicket";
            this.checkBoxTicket.Location = new System.Drawing.Point(248, 189);
            this.checkBoxTicket.Size = new System.Drawing.Size(85, 17);
            this.Controls.Add(this.checkBoxTicket);
            this.checkBoxNote.Name = "checkBoxNote";
            this.checkBoxNote.Location = new System.Drawing.Point(339, 189);
            this.checkBoxNote.Size = new System.Drawing.Size(80, 17);
            this.Controls.Add(this.checkBoxNote);
            this.checkBoxTicket.CheckedChanged += this.checkBoxTicket_CheckedChanged;
            this.checkBoxNote.CheckedChanged += this.checkBoxNote_CheckedChanged;
            this.Load += this.TicketTitle_Load;
            this.Activated += this.TicketTitle_Activated;
            this.FormClosing += this.TicketTitle_FormClosing;
            this.buttonSaveNew.Click += this.buttonSaveNew_Click;
            this.buttonSaveChanges.Click += this.buttonSaveChanges_Click;
            this.buttonDelete.Click += this.buttonDelete_Click;
            this.buttonClear.Click += this.buttonClear_Click;
            this.textBoxName.TextChanged += this.textBoxName_TextChanged;
            this.textBoxOther.TextChanged += this.textBoxOther_TextChanged;
            this.textBoxName.Leave += this.controlBox_Leave;
            this.textBoxOther.Leave += this.controlBox_Leave;
            this.comboBoxCompany.SelectionChangeCommitted += this.comboBoxCompany_SelectionChangeCommitted;
            this.buttonClose.Click += this.buttonClose_Click;
            this.listViewTicketTitle.ItemActivate += this.listViewTicketTitle_ItemActivate;
            this.listViewTicketTitle.ColumnClick += this.listViewTicketTitle_ColumnClick;
            this.SizeChanged += this.TicketTitle_SizeChanged;
            this.buttonSaveNew.EnabledChanged += this.buttonSaveNew_EnabledChanged;
            this.buttonSaveChanges.EnabledChanged += this.buttonSaveChanges_EnabledChanged;
            this.buttonDelete.EnabledChanged += this.buttonDelete_EnabledChanged;
            this.ClientSize = new System.Drawing.Size(431, 296);
            this.Name = "TicketTitle";
            this.Text = "TicketTitle";
            this.ResumeLayout(false);
        }
    }
}
