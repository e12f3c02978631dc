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
    /// The designer, fields and helpers that the other pieces of LogError use; the fields have the
    /// type and start value they have in the other forms.
    /// </summary>
    public partial class LogError : Form
    {
        public LogError()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.labelDate = new System.Windows.Forms.Label();
            this.labelTitle = new System.Windows.Forms.Label();
            this.listViewLogList = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.toolTipListView = new System.Windows.Forms.ToolTip();
            this.textBoxDate = new System.Windows.Forms.TextBox();
            this.textBoxTitle = new System.Windows.Forms.TextBox();
            this.textBoxError = new System.Windows.Forms.TextBox();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonClear = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // labelDate
            this.labelDate.Location = new System.Drawing.Point(12, 379);
            this.labelDate.Size = new System.Drawing.Size(60, 23);
            this.labelDate.Name = "labelDate";
            // labelTitle
            this.labelTitle.Location = new System.Drawing.Point(12, 408);
            this.labelTitle.Size = new System.Drawing.Size(60, 23);
            this.labelTitle.Name = "labelTitle";
            // listViewLogList
            this.listViewLogList.Location = new System.Drawing.Point(12, 12);
            this.listViewLogList.Size = new System.Drawing.Size(560, 358);
            this.listViewLogList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.columnHeader1, this.columnHeader2, this.columnHeader3 });
            this.listViewLogList.View = System.Windows.Forms.View.Details;
            this.listViewLogList.FullRowSelect = true;
            this.listViewLogList.Name = "listViewLogList";
            this.listViewLogList.SelectedIndexChanged += this.listViewLogList_SelectedIndexChanged;
            // columnHeader1
            this.columnHeader1.Name = "columnHeader1";
            // columnHeader2
            this.columnHeader2.Name = "columnHeader2";
            // columnHeader3
            this.columnHeader3.Name = "columnHeader3";
            // toolTipListView
            // textBoxDate
            this.textBoxDate.Location = new System.Drawing.Point(78, 376);
            this.textBoxDate.Size = new System.Drawing.Size(300, 23);
            this.textBoxDate.Name = "textBoxDate";
            // textBoxTitle
            this.textBoxTitle.Location = new System.Drawing.Point(78, 405);
            this.textBoxTitle.Size = new System.Drawing.Size(300, 23);
            this.textBoxTitle.Name = "textBoxTitle";
            // textBoxError
            this.textBoxError.Location = new System.Drawing.Point(12, 434);
            this.textBoxError.Size = new System.Drawing.Size(300, 23);
            this.textBoxError.Name = "textBoxError";
            // buttonClose
            this.buttonClose.Location = new System.Drawing.Point(12, 463);
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Click += this.buttonClose_Click;
            // buttonClear
            this.buttonClear.Location = new System.Drawing.Point(93, 463);
            this.buttonClear.Size = new System.Drawing.Size(75, 23);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Click += this.buttonClear_Click;
            // LogError
            this.ClientSize = new System.Drawing.Size(584, 498);
            this.Controls.Add(this.labelDate);
            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.listViewLogList);
            this.Controls.Add(this.textBoxDate);
            this.Controls.Add(this.textBoxTitle);
            this.Controls.Add(this.textBoxError);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonClear);
            this.Name = "LogError";
            this.Activated += this.LogError_Activated;
            this.Load += this.LogError_Load;
            this.FormClosing += this.LogError_FormClosing;
            this.textBoxError.Multiline = true;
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
        /// Formats a price as the named currency of the settings shows it: with its number of
        /// decimals and, when round is true, rounded to its Round step (up or down where RoundUp or
        /// RoundDown is set); showCurrency adds its abbreviation before or after (Suffix). An
        /// unknown currency formats with two decimals.
        /// </summary>
        private string ConvertToPrice(string currencyName, string price, bool round, bool showCurrency)
        {
            double value;
            if (!double.TryParse((price ?? "").Replace(",", ".").Replace(" ", ""), NumberStyles.Any, CultureInfo.InvariantCulture, out value))
            {
                value = 0;
            }
            Currencies found = null;
            if (currency != null)
            {
                foreach (Currencies c in currency)
                {
                    if (c != null && (c.Name == currencyName || c.Abbreviation == currencyName || c.International == currencyName))
                    {
                        found = c;
                        break;
                    }
                }
            }
            int decimals = found == null ? 2 : Math.Max((int)found.Decimals, 0);
            if (round && found != null && found.Round > 0)
            {
                double steps = value / found.Round;
                steps = found.RoundUp ? Math.Ceiling(steps) : found.RoundDown ? Math.Floor(steps) : Math.Round(steps, MidpointRounding.AwayFromZero);
                value = steps * found.Round;
            }
            string text = Math.Round(value, decimals, MidpointRounding.AwayFromZero).ToString("F" + decimals);
            if (showCurrency && found != null)
            {
                text = found.Suffix ? text + " " + found.Abbreviation : found.Abbreviation + " " + text;
            }
            return text;
        }

        /// <summary>
        /// The caption of a message box, picked from its text: a question (ending in "?") gets
        /// strStandard_QuestionMessage, any other text strStandard_Message.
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
        /// Returns the digits of the text in their order; every other character is dropped.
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
        /// The common parameters are declared once, on the first load.
        /// </summary>
        private void LogError_Load(object sender, EventArgs e)
        {
            if (!this.boolLoadFinished)
            {
                boolLoadFinished = true;
                DeclareCommonParameters();
            }
        }

        /// <summary>
        /// The form is only hidden, so that its owner can show the same instance again.
        /// </summary>
        private void LogError_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            CloseForm();
        }

        private System.Windows.Forms.Label labelDate;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.ListView listViewLogList;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ToolTip toolTipListView;
        private System.Windows.Forms.TextBox textBoxDate;
        private System.Windows.Forms.TextBox textBoxTitle;
        private System.Windows.Forms.TextBox textBoxError;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonClear;
        public double autoScaleRatioX;
        public double autoScaleRatioY;
        public Color colorChangedText;
        private string strStandard_Message;
        private short maxSaveAttempts;
        private string binDirectory;
        private short timeBetweenSaveLoad;
        private string strStandard_ErrorMessage;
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
        public string noteFileFolder;
        public string customerFileFolder;
        public string saveFileNameTextDocument;
        public string saveFilePathTextDocument;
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
        private string strStandard_All;
        private string strStandard_Yes;
        private string strStandard_No;
        private string strStandard_UnknownFormat;
        private string strStandard_QuestionMessage;
        private string strStandard_CouldNotFindAny;
        private string strStandard_ThatMatchesCriteria;
        private string thisProgramName;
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
        private string thisProgramVersion;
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
        private string strStandard_TextDocument;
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
        private string formDirectory;
        private string tempDirectory;
        private string serverDirectory;
        private string resourcesDirectory;
        private string exeDirectory;
        private string databaseDirectory;
        private string backupDirectory;
        private string templateDirectory;
        private string webDirectory;
        private short maxLoadAttempts;
        private MainDatabaseTables[] mainDatabaseTable;
        public Color colorSavedText;
        public Color colorInvalidText;
        private bool boolLocalServer;
        private string currentServer;
        private string currentConnectionName;
        private string currentUserName;
        private string currentUserPassword;
        private bool boolTcpClient;
        private string currentTcpIPAdress;
        private int currentTcpPort;
        private string strHistorySqlQuery;
        public short connectionAttempt;
        public short maxConnectionAttempt;
        private string fileNameFileUsers;
        private string localIpAddress;
        private string localMachineName;
        private string localUserName;
        private CultureInfo cultureSql;
        public double autoScaleExtraX;
        public double autoScaleExtraY;
        public bool boolLoadFinished;
        public short licenseType;
        public short showToolTipListView;
        private bool formOpen;
        public Currencies[] currency;

        /// <summary>
        /// Each showing reads the error log again, so entries saved since the last one are listed.
        /// </summary>
        private void LogError_Activated(object sender, EventArgs e)
        {
            if (!formOpen)
            {
                formOpen = true;
                LoadErrorLog();
            }
        }

        /// <summary>
        /// Lists the entries of ErrorLog.bin in binDirectory, newest first: each entry is the three
        /// strings SaveErrorLogEntry writes (time, title, error message). A missing file gives an
        /// empty list; a cut-off last entry is left out.
        /// </summary>
        private void LoadErrorLog()
        {
            listViewLogList.Items.Clear();
            ClearTextBoxes();
            if (!File.Exists(binDirectory + "ErrorLog.bin"))
            {
                return;
            }
            try
            {
                using (BinaryReader reader = new BinaryReader(new FileStream(binDirectory + "ErrorLog.bin", FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                {
                    while (reader.BaseStream.Position < reader.BaseStream.Length)
                    {
                        ListViewItem item = new ListViewItem(reader.ReadString());
                        item.SubItems.Add(reader.ReadString());
                        item.SubItems.Add(reader.ReadString());
                        listViewLogList.Items.Insert(0, item);
                    }
                }
            }
            catch (EndOfStreamException)
            {
            }
        }

        private void listViewLogList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listViewLogList.SelectedItems.Count == 0)
            {
                ClearTextBoxes();
                return;
            }
            ListViewItem item = listViewLogList.SelectedItems[0];
            textBoxDate.Text = item.Text;
            textBoxTitle.Text = item.SubItems[1].Text;
            textBoxError.Text = item.SubItems[2].Text;
        }

        private void ClearTextBoxes()
        {
            textBoxDate.Text = "";
            textBoxTitle.Text = "";
            textBoxError.Text = "";
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            CloseForm();
        }
    }
}
