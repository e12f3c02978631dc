using System;
using System.IO;
using System.Data;
using System.IO.Ports;
using System.Text;
using System.Management;
using System.Xml.Serialization;
using System.DirectoryServices;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.Xml.Schema;

using System.Windows.Forms;

using System.Net.Mail;
using Microsoft.Win32;

using System.Net.NetworkInformation;

using System.Runtime.Serialization.Formatters.Binary;

using System.Management.Instrumentation;
using System.Security.Cryptography;
using System.Drawing.Drawing2D;
using System.Drawing.Design;

using Ekonomi;
using System.Drawing;
using System.Globalization;
using System.Data.SqlClient;
using System.Threading;

namespace Ekonomi
{
	// Cancel Confirm Agreement
	public partial class CancelConfirmAgreement : Form
	{
		/// <summary>
		/// Stored as short; the member order sets the numeric values, so keep it if these values
		/// are saved or compared as numbers.
		/// </summary>
		public enum Post : short
		{
			None,
			CancelConfirm,
			Agreement
		}

		#region enum SqlTransactionType

		/// <summary>
		/// Underlying values follow declaration order starting at None = 0. Inserting a member
		/// shifts every value after it.
		/// </summary>
		private enum SqlTransactionType : short
		{
			None,
			Select,
			MultiSelect,
			Update,
			MultiUpdate,
			Insert,
			MultiInsert,
			Delete,
			MultiDelete,
			SelectAndExport,
			SelectAndPrint
		}

		#endregion

		#region enum UserAccess

		/// <summary>
		/// None is the default value 0, which is also what an unset field of this type holds.
		/// </summary>
		public enum UserAccess : short
		{
			None,
			Limited,
			Full
		}

		#endregion

		#region class Users2

		private partial class Users2
		{
			/// <summary>
			/// A new user starts with every permission set to None or false, so nothing is allowed
			/// until it is granted. Each search-result limit starts at 1, not 0.
			/// </summary>
			public Users2()
			{
				string stringEmpty = "";
				this.UserName = stringEmpty;
				this.FullName = stringEmpty;
				this.Password = stringEmpty;
				this.Admin = false;
				this.PasswordCriteria = 0;
				this.CustomerRead = UserAccess.None;
				this.CustomerSaveNew = UserAccess.None;
				this.CustomerSaveChanges = UserAccess.None;
				this.CustomerDelete = UserAccess.None;
				this.CustomerMaxSearchResults = 1;
				this.TemplateRead = UserAccess.None;
				this.TemplateSaveNew = UserAccess.None;
				this.TemplateSaveChanges = UserAccess.None;
				this.TemplateDelete = UserAccess.None;
				this.OrderRead = UserAccess.None;
				this.OrderSaveNew = UserAccess.None;
				this.OrderSaveChanges = UserAccess.None;
				this.OrderDelete = UserAccess.None;
				this.OrderMaxSearchResults = 1;
				this.BillRead = UserAccess.None;
				this.BillSaveNew = UserAccess.None;
				this.BillSaveChanges = UserAccess.None;
				this.BillDelete = UserAccess.None;
				this.BillMaxSearchResults = 1;
				this.PaymentRead = UserAccess.None;
				this.PaymentSaveNew = UserAccess.None;
				this.PaymentSaveChanges = UserAccess.None;
				this.PaymentDelete = UserAccess.None;
				this.PaymentMaxSearchResults = 1;
				this.VerificationRead = UserAccess.None;
				this.VerificationSaveNew = UserAccess.None;
				this.VerificationSaveChanges = UserAccess.None;
				this.VerificationDelete = UserAccess.None;
				this.CompanyRead = UserAccess.None;
				this.CompanySaveNew = UserAccess.None;
				this.CompanySaveChanges = UserAccess.None;
				this.CompanyDelete = UserAccess.None;
				this.TicketRead = UserAccess.None;
				this.TicketSaveNew = UserAccess.None;
				this.TicketSaveChanges = UserAccess.None;
				this.TicketDelete = UserAccess.None;
				this.DocumentRead = UserAccess.None;
				this.DocumentSaveNew = UserAccess.None;
				this.DocumentSaveChanges = UserAccess.None;
				this.DocumentDelete = UserAccess.None;
				this.DocumentMaxSearchResults = 1;
				this.OfferRead = UserAccess.None;
				this.OfferSaveNew = UserAccess.None;
				this.OfferSaveChanges = UserAccess.None;
				this.OfferDelete = UserAccess.None;
				this.OfferMaxSearchResults = 1;
				this.Print = false;
				this.Settings = false;
				this.Backup = false;
				this.BackupRemote = false;
				this.PrintTemplate = false;
				this.MassUpdate = false;
				this.Export = false;
				this.Email = false;
				this.ChangePassword = false;
				this.LogSelect = false;
				this.LogMultiSelect = false;
				this.LogUpdate = false;
				this.LogMultiUpdate = false;
				this.LogInsert = false;
				this.LogMultiInsert = false;
				this.LogDelete = false;
				this.LogMultiDelete = false;
				this.LogExport = false;
				this.LogPrint = false;
				this.LogEmail = false;
			}

			/// <summary>
			/// Overwrites this instance field by field instead of replacing it, so other references
			/// to this object see the new values. A null argument throws NullReferenceException.
			/// </summary>
			public void Copy(Users2 copy)
			{
				this.UserName = copy.UserName;
				this.FullName = copy.FullName;
				this.Password = copy.Password;
				this.Admin = copy.Admin;
				this.PasswordCriteria = copy.PasswordCriteria;
				this.CustomerRead = copy.CustomerRead;
				this.CustomerSaveNew = copy.CustomerSaveNew;
				this.CustomerSaveChanges = copy.CustomerSaveChanges;
				this.CustomerDelete = copy.CustomerDelete;
				this.CustomerMaxSearchResults = copy.CustomerMaxSearchResults;
				this.TemplateRead = copy.TemplateRead;
				this.TemplateSaveNew = copy.TemplateSaveNew;
				this.TemplateSaveChanges = copy.TemplateSaveChanges;
				this.TemplateDelete = copy.TemplateDelete;
				this.OrderRead = copy.OrderRead;
				this.OrderSaveNew = copy.OrderSaveNew;
				this.OrderSaveChanges = copy.OrderSaveChanges;
				this.OrderDelete = copy.OrderDelete;
				this.OrderMaxSearchResults = copy.OrderMaxSearchResults;
				this.BillRead = copy.BillRead;
				this.BillSaveNew = copy.BillSaveNew;
				this.BillSaveChanges = copy.BillSaveChanges;
				this.BillDelete = copy.BillDelete;
				this.BillMaxSearchResults = copy.BillMaxSearchResults;
				this.PaymentRead = copy.PaymentRead;
				this.PaymentSaveNew = copy.PaymentSaveNew;
				this.PaymentSaveChanges = copy.PaymentSaveChanges;
				this.PaymentDelete = copy.PaymentDelete;
				this.PaymentMaxSearchResults = copy.PaymentMaxSearchResults;
				this.VerificationRead = copy.VerificationRead;
				this.VerificationSaveNew = copy.VerificationSaveNew;
				this.VerificationSaveChanges = copy.VerificationSaveChanges;
				this.VerificationDelete = copy.VerificationDelete;
				this.CompanyRead = copy.CompanyRead;
				this.CompanySaveNew = copy.CompanySaveNew;
				this.CompanySaveChanges = copy.CompanySaveChanges;
				this.CompanyDelete = copy.CompanyDelete;
				this.TicketRead = copy.TicketRead;
				this.TicketSaveNew = copy.TicketSaveNew;
				this.TicketSaveChanges = copy.TicketSaveChanges;
				this.TicketDelete = copy.TicketDelete;
				this.DocumentRead = copy.DocumentRead;
				this.DocumentSaveNew = copy.DocumentSaveNew;
				this.DocumentSaveChanges = copy.DocumentSaveChanges;
				this.DocumentDelete = copy.DocumentDelete;
				this.DocumentMaxSearchResults = copy.DocumentMaxSearchResults;
				this.OfferRead = copy.OfferRead;
				this.OfferSaveNew = copy.OfferSaveNew;
				this.OfferSaveChanges = copy.OfferSaveChanges;
				this.OfferDelete = copy.OfferDelete;
				this.OfferMaxSearchResults = copy.OfferMaxSearchResults;
				this.Print = copy.Print;
				this.Settings = copy.Settings;
				this.Backup = copy.Backup;
				this.BackupRemote = copy.BackupRemote;
				this.PrintTemplate = copy.PrintTemplate;
				this.MassUpdate = copy.MassUpdate;
				this.Export = copy.Export;
				this.Email = copy.Email;
				this.ChangePassword = copy.ChangePassword;
				this.LogSelect = copy.LogSelect;
				this.LogMultiSelect = copy.LogMultiSelect;
				this.LogUpdate = copy.LogUpdate;
				this.LogMultiUpdate = copy.LogMultiUpdate;
				this.LogInsert = copy.LogInsert;
				this.LogMultiInsert = copy.LogMultiInsert;
				this.LogDelete = copy.LogDelete;
				this.LogMultiDelete = copy.LogMultiDelete;
				this.LogExport = copy.LogExport;
				this.LogPrint = copy.LogPrint;
				this.LogEmail = copy.LogEmail;
			}
		}

		#endregion

		#region class Terms

		private class Terms
		{
			public short Days;
			public string Name;
			
			public Terms()
			{
				this.Days = 0;
				this.Name = "";
			}
			
			/// <summary>
			/// Copies into the existing object. The same pattern is used by every Copy below, and
			/// each one throws on a null argument.
			/// </summary>
			public void Copy(Terms copy)
			{
				this.Days = copy.Days;
				this.Name = copy.Name;
			}
		}

		#endregion

		#region class Units

		private class Units
		{
			public string Name;
			public string Abbreviation;
			
			public Units()
			{
				string stringEmpty = "";
				this.Name = stringEmpty;
				this.Abbreviation = stringEmpty;
			}
			
			public void Copy(Units copy)
			{
				this.Name = copy.Name;
				this.Abbreviation = copy.Abbreviation;
			}
		}

		#endregion

		#region class Currencies

		public class Currencies
		{
			public string International;
			public string Name;
			public string Abbreviation;
			public bool Suffix;
			public short Decimals;
			public double Round;
			public bool RoundUp;
			public bool RoundDown;
			public bool Default;
			public bool Divider;
			public string StringDivider;
			public bool UseInternational;
			public bool UseAbbreviation;
			public double Ignore;
			public double Redebit;
			
			/// <summary>
			/// Defaults: symbol after the amount, two decimals, rounding step 1, shown by
			/// abbreviation, and a single space as StringDivider.
			/// </summary>
			public Currencies()
			{
				string stringEmpty = "";
				this.International = stringEmpty;
				this.Name = stringEmpty;
				this.Abbreviation = stringEmpty;
				// Suffix true places the currency text after the amount by default.
				this.Suffix = true;
				this.Decimals = 2;
				this.Default = false;
				this.Round = 1;
				this.RoundUp = false;
				this.RoundDown = false;
				this.Divider = false;
				this.StringDivider = " ";
				this.UseInternational = false;
				this.UseAbbreviation = true;
				this.Ignore = 0.0;
				this.Redebit = 0.0;
			}
			
			/// <summary>
			/// Strings are immutable, so sharing their references with the source is enough to keep
			/// the two objects independent.
			/// </summary>
			public void Copy(Currencies copy)
			{
				this.International = copy.International;
				this.Name = copy.Name;
				this.Abbreviation = copy.Abbreviation;
				this.Suffix = copy.Suffix;
				this.Decimals = copy.Decimals;
				this.Default = copy.Default;
				this.Round = copy.Round;
				this.RoundUp = copy.RoundUp;
				this.RoundDown = copy.RoundDown;
				this.Divider = copy.Divider;
				this.StringDivider = copy.StringDivider;
				this.UseInternational = copy.UseInternational;
				this.UseAbbreviation = copy.UseAbbreviation;
				this.Ignore = copy.Ignore;
				this.Redebit = copy.Redebit;
			}
		}

		#endregion

		#region class Vats

		private class Vats
		{
			public string Name;
			public float Percentage;
		
			public Vats()
			{
				this.Name = "";
				// Percentage is a float, so rates carry float precision. For example, 0.1 is not
				// exact.
				this.Percentage = (float) 0;
			}
		
			public void Copy(Vats copy)
			{
				this.Name = copy.Name;
				this.Percentage = copy.Percentage;
			}
		}

		#endregion

		#region class PriceGroup

		private class PriceGroup
		{
			public string Name;
		
			public PriceGroup()
			{
				this.Name = "";
			}
		
			public void Copy(PriceGroup copy)
			{
				this.Name = copy.Name;
			}
		}

		#endregion

		#region class DatabaseConnections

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
			public short ConnectTimeOut;
			public bool UseUserForSQLAuth;
			
			/// <summary>
			/// Defaults to Windows authentication with integrated security and a 30-second connect
			/// timeout.
			/// </summary>
			public DatabaseConnections()
			{
				string stringEmpty = "";
				this.Name = stringEmpty;
				this.FileName = stringEmpty;
				this.DataSource = stringEmpty;
				this.WindowsAuthentication = true;
				this.Username = stringEmpty;
				this.Password = stringEmpty;
				this.IntegratedSecurity = true;
				this.UserInstance = true;
				// ConnectTimeOut is a short, so values above 32767 cannot be stored.
				this.ConnectTimeOut = 30;
				this.UseUserForSQLAuth = true;
			}
			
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

		#endregion

		#region class Countries

		private class Countries
		{
			public string Name;
			public string Currency;
			
			public Countries()
			{
				string stringEmpty = "";
				this.Name = stringEmpty;
				this.Currency = stringEmpty;
			}
			
			public void Copy(Countries copy)
			{
				this.Name = copy.Name;
				this.Currency = copy.Currency;
			}
		}

		#endregion

		#region class Backups

		private class Backups
		{
			public string Name;
			public string Folder;
			public short Frequency;
			public bool Overwrite;
			public short Message;
			public bool Database;
			public bool Settings;
			public bool Users;
			public short DatabaseNumber;
			
			/// <summary>
			/// Every option starts off, with zero frequency, message and database number, so a new
			/// entry does nothing until configured.
			/// </summary>
			public Backups()
			{
				string stringEmpty = "";
				this.Name = stringEmpty;
				this.Folder = stringEmpty;
				this.Frequency = 0;
				this.Overwrite = false;
				this.Message = 0;
				this.Database = false;
				this.Settings = false;
				this.Users = false;
				this.DatabaseNumber = 0;
			}
			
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

		#endregion

		#region class Titles

		private class Titles
		{
			public string Name;
		
			public Titles()
			{
				this.Name = "";
			}
			
			public void Copy(Titles copy)
			{
				this.Name = copy.Name;
			}
		}

		#endregion

		#region class StandardDiscounts

		private class StandardDiscounts
		{
			/// <summary>
			/// A float holding a percentage; zero means no discount.
			/// </summary>
			public float Percent;

			public StandardDiscounts()
			{
				this.Percent = 0;
			}
		
			public void Copy(StandardDiscounts copy)
			{
				this.Percent = copy.Percent;
			}
		}

		#endregion

		public class StreamString
{
    /// <summary>
    /// The stream is used as given and is never closed or disposed here; the caller keeps ownership
    /// of it.
    /// </summary>
    public Stream ioStream;
    /// <summary>
    /// UnicodeEncoding with default settings is UTF-16 little-endian, so every char takes at least
    /// two bytes and GetBytes writes no byte-order mark.
    /// </summary>
    public UnicodeEncoding streamEncoding;
    
    public StreamString(Stream ioStream)
    {
        this.ioStream = ioStream;
        this.streamEncoding = new UnicodeEncoding();
    }
    
    /// <summary>
    /// Reads one frame: a two-byte length, high byte first, followed by that many UTF-16 bytes.
    /// Example: prefix 0x00 0x06 followed by six bytes decodes to a three-character string.
    /// </summary>
    public string ReadString()
    {
        int len = 0;
        
        // ReadByte returns -1 at end of stream, so a closed stream gives a negative length and the
        // array allocation below throws.
        len = this.ioStream.ReadByte() * 256;
        len += this.ioStream.ReadByte();
        
        byte[] inBuffer = new byte[len];
        int offset = 0;
        while (offset < len)
        {
            int read = this.ioStream.Read(inBuffer, offset, len - offset);
            if (read <= 0)
            {
                break;
            }
            offset += read;
        }

        return this.streamEncoding.GetString(inBuffer);
    }

    /// <summary>
    /// Writes one frame in the layout ReadString expects. The length field is only 16 bits, so at
    /// most 65535 bytes of text are sent and any bytes beyond that are dropped.
    /// </summary>
    public int WriteString(string outString)
    {
        int lenTest;
        byte[] outBuffer = this.streamEncoding.GetBytes(outString);
        lenTest = outBuffer.Length;
        
        int len;
        
        // Example: a 70000-byte string is cut to 65535 and gets the prefix 0xFF 0xFF.
        if (lenTest <= UInt16.MaxValue)
        {
            len = lenTest;
        }
        else
        {
            len = UInt16.MaxValue;
        }
        
        // High byte goes first to match ReadString. Example: 300 gives 0x01 then 0x2C, because the
        // byte cast on the next line keeps only the low 8 bits.
        this.ioStream.WriteByte((byte) (len / 256));
        this.ioStream.WriteByte((byte) len);
        
        this.ioStream.Write(outBuffer, 0, len);
        // Flush so the whole frame leaves any stream buffer before the method returns.
        this.ioStream.Flush();
        
        // The count includes the two prefix bytes.
        return outBuffer.Length + 2;
    }
}

        #region Declarations the pieces use (as in the other forms)
        public Currencies[] currency;
        private PriceGroup[] priceGroup;
        public string mainDirectory = @"C:\Stockinfo\EconExact\";
        public string strStandard_TextDocument;
        public string strStandard_Message;
        public string strStandard_YourReference;
        public string strStandard_Verification;
        public string strStandard_Ticket;
        public string strStandard_TemplateService;
        public string strStandard_TemplateFee;
        public string strStandard_TemplateAgreement;
        public string strStandard_TableNote;
        public string strStandard_Payment;
        public string strStandard_OurReference;
        public string strStandard_OrderService;
        public string strStandard_OrderFee;
        public string strStandard_OrderAgreement;
        public string strStandard_Offer;
        public string strStandard_OCRfile;
        public string strStandard_ErrorMessage;
        public string strStandard_DocumentCustomer;
        public string strStandard_DocumentCancel;
        public string strStandard_DocumentAgreement;
        public string strStandard_Customer;
        public string strStandard_CreditBill;
        public string strStandard_Company;
        public string strStandard_BillRemind;
        public string strStandard_Bill;
        public string strDecimal;
        private string strUpdateFeeDescription = "None";
        public string strStandard_Yes;
        public string strStandard_UnknownFormat;
        public string strStandard_Tickets;
        public string strStandard_ThatMatchesCriteria;
        public string strStandard_Terminated;
        public string strStandard_Template;
        public string strStandard_StoredFileDirectory;
        public string strStandard_StoredFileDatabase;
        public string strStandard_StockTransaction;
        public string strStandard_SearchString;
        public string strStandard_Search;
        public string strStandard_QuestionMessage;
        public string strStandard_PrintedFile;
        public string strStandard_PrimaryConnection;
        public string strStandard_OrgNr;
        public string strStandard_Order;
        public string strStandard_Offers;
        public string strStandard_Note;
        public string strStandard_None;
        public string strStandard_No;
        public string strStandard_NewName;
        public string strStandard_Files;
        public string strStandard_EmailTemplate;
        public string strStandard_Email;
        public string strStandard_DocumentsCustomer;
        public string strStandard_DocumentsCancel;
        public string strStandard_DocumentsAgreement;
        public string strStandard_Documents;
        public string strStandard_Document;
        public string strStandard_CustomerNumber;
        public string strStandard_CustomerName;
        public string strStandard_Custom;
        public string strStandard_CreditBills;
        public string strStandard_CreatedFiles;
        public string strStandard_CouldNotFindAny;
        public string strStandard_CancelConfirm;
        public string strStandard_Bills;
        public string strStandard_BillReminds;
        public string strStandard_All;
        private short minimumOcrNumber = 11;
        private long minimumCreditBillNumber;
        private bool formOpen;
        public Color colorChangedText;
        private short ocrOrganisationNumberOrder = 2;
        private short ocrCustomerNumberOrder = 1;
        private short ocrBillNumberOrder = 2;
        public int maxSaveAttempts;
        private int increamentCreditBillNumber;
        private string fillOcrNumber = "Left";
        public bool useAdvancedFileSettings;
        private DateTime thisProgramVersionDate;
        private bool separateOrderNumber;
        public string noteFileFolder;
        private long minimumTicketNumber;
        private long minimumOrderNumber;
        private long minimumFeeNumber;
        private long minimumCustomerNumber;
        private long minimumBillNumber;
        private long minimumAgreementNumber;
        private bool maxOneBillRemind;
        private short maxBillRemind = 3;
        private int increamentTicketNumber;
        private int increamentOrderNumber;
        private int increamentFeeNumber;
        private int increamentCustomerNumber;
        private int increamentBillNumber;
        private int increamentAgreementNumber;
        private bool generateCustomerNumber;
        public string fileNameFileSettings;
        private short feeBillRemind = 0;
        public string customerFileFolder;
        public string currentUserPassword;
        public string currentUserName;
        public string currentConnectionName;
        private bool boolUpdateFeeDescription = false;
        private bool boolRebillRees = false;
        public bool boolLoadFinished = false;
        public string binDirectory;
        /// <summary>
        /// Shows the "cannot connect" notice in the selected language. Any code not listed here
        /// falls back to the Swedish text.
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
            MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        public string webDirectory;
        public string userDefinedServerKey;
        public System.Windows.Forms.ToolTip toolTipListView;
        private string thisProgramVersion;
        public string thisProgramName;
        public string templateDirectory;
        public string tempDirectory;
        public string sqlOrderResults;
        public string serverPipe;
        public string serverKey;
        public string serverDirectory;
        public string saveFilePathTextDocument;
        public string saveFilePathOffer;
        public string saveFilePathDocumentCustomer;
        public string saveFilePathDocumentCancel;
        public string saveFilePathDocumentAgreement;
        public string saveFilePathCreditBill;
        public string saveFilePathBillRemind;
        public string saveFilePathBill;
        public string saveFileNameTextDocument;
        public string saveFileNameOffer;
        public string saveFileNameDocumentCustomer;
        public string saveFileNameDocumentCancel;
        public string saveFileNameDocumentAgreement;
        public string saveFileNameCreditBill;
        public string saveFileNameBillRemind;
        public string saveFileNameBill;
        public string resourcesDirectory;
        private bool releaseVersion;
        public readonly Random randNum = new Random();
        public string pdfUserPassword;
        public string pdfTitle;
        public string pdfSubject;
        public string pdfOwnerPassword;
        public string pdfKeywords;
        public string pdfAuthor;
        private bool ocrUse = false;
        public int noteFileOption;
        private short maximumOcrNumber = 11;
        public int maxConnectionAttempt;
        public string localUserName;
        public string localMachineName;
        public string localIpAddress;
        private short intUnmarkNewDays;
        public string fileNameFileUsers;
        public string exeDirectory;
        public string emailUsername;
        public string emailSmptServer;
        public string emailPort;
        public string emailPickupDirectoryLocation;
        public string emailPassword;
        public string emailFileName;
        public string databaseDirectory;
        public int customerFileOption;
        public int currentTcpPort;
        public string currentTcpIPAdress;
        public string currentServer;
        public CultureInfo cultureSql;
        public string cultureName;
        public int connectionAttempt;
        public Color colorSavedText;
        public Color colorInvalidText;
        private bool boolUnmarkNewDays;
        private bool boolUnmarkNewAuto;
        public bool boolTcpClient;
        public bool boolLocalServer;
        public string backupDirectory;

		// Private Methods (3)

		private bool LoadSettings() {
			// Hämtar information om IP-adress
			localIpAddress = GetInformationIpAddress();

			// Läser senaste inställningsfil.
			BinaryReader stream;
			int version = 0;
			// The current window title is kept so it can be restored whatever the outcome.
			string strText = Text;
			ProcessStart();
			FileStream file = null;
			for (int i = 0; i < maxLoadAttempts; i++) {
				try {
					file = new FileStream(binDirectory + "EEset.bin", FileMode.Open, FileAccess.Read);
					stream = new BinaryReader(file);
					string text = stream.ReadString();
					version = 0;
					// Kollar vilken version
					if (text.Length == 9) {
						// The header is "Settings" plus the version number. A 9-character header
						// such as "Settings7" gives a one-digit version.
						version = Convert.ToInt16(text[8].ToString());
					} else if (text.Length == 10) {
						// A 10-character header such as "Settings20" gives a two-digit version,
						// here 20. Any other header length leaves version at 0, so the file is
						// read as the oldest layout.
						version = Convert.ToInt16(text.Substring(8, 2));
					}

					// Blocks guarded by version <= 14 exist only in older files. SaveSettings no
					// longer writes them, so for newer files these arrays and fields keep whatever
					// values they already had.
					if (version <= 14) {
						try { priceGroup = null; } catch (Exception) { }
						priceGroup = new PriceGroup[5];
						for (int ii = 0; ii < priceGroup.Length; ii++) {
							priceGroup[ii] = new PriceGroup();
							priceGroup[ii].Name = stream.ReadString();
						}
					}

					// The count and the pixels-per-cm value come before the size entries. This
					// matches the write order in SaveSettings, and every read here must follow
					// that order or all later fields shift.
					short numberOfSizes = Convert.ToInt16(stream.ReadString());
					floatPixelPerCm = Convert.ToSingle(stream.ReadString().Replace(',', '.'), CultureInfo.InvariantCulture);
					// Dokumentstorlekar
					try { documentSize = null; } catch (Exception) { }
					// The array is rebuilt at the size stored in the file. A stored count of 0
					// leaves documentSize empty.
					documentSize = new DocumentSize[numberOfSizes];
					for (int ii = 0; ii < documentSize.Length; ii++) {
						documentSize[ii] = new DocumentSize();
					}
					for (int i2 = 0; i2 < numberOfSizes; i2++) {
						documentSize[i2].X = Convert.ToSingle(stream.ReadString().Replace(',', '.'), CultureInfo.InvariantCulture);
						documentSize[i2].Y = Convert.ToSingle(stream.ReadString().Replace(',', '.'), CultureInfo.InvariantCulture);
						documentSize[i2].Name = stream.ReadString();
						// Both dimensions are clamped to the range 1 to 99. A stored 150 becomes
						// 99, and a stored 0.5 becomes 1.
						if (documentSize[i2].X > 99) {
							documentSize[i2].X = 99;
						}
						if (documentSize[i2].X < 1) {
							documentSize[i2].X = 1;
						}
						if (documentSize[i2].Y > 99) {
							documentSize[i2].Y = 99;
						}
						if (documentSize[i2].Y < 1) {
							documentSize[i2].Y = 1;
						}
					}

					if (version <= 14) {
						short numberOfTerms = Convert.ToInt16(stream.ReadString());
						try { term = null; } catch (Exception) { }
						term = new Terms[numberOfTerms];
						for (int ii = 0; ii < term.Length; ii++) {
							term[ii] = new Terms();
						}
						for (int i3 = 0; i3 < numberOfTerms; i3++) {
							term[i3].Name = stream.ReadString();
							term[i3].Days = Convert.ToInt16(stream.ReadString());
						}

						if (version <= 14) {
							short units = Convert.ToInt16(stream.ReadString());
							try { unit = null; } catch (Exception) { }
							unit = new Units[units];
							for (int ii = 0; ii < unit.Length; ii++) {
								unit[ii] = new Units();
							}
							for (int i9 = 0; i9 < units; i9++) {
								unit[i9].Name = stream.ReadString();
								unit[i9].Abbreviation = stream.ReadString();
							}
						}
					}

					// This currency block is read only for files up to version 13. Inside it, the
					// rounding fields need version 10 or later and Default needs version 11 or
					// later.
					if (version <= 13) {
						// Valuta
						short numberOfCurr = Convert.ToInt16(stream.ReadString());
						try { currency = null; } catch (Exception) { }
						currency = new Currencies[numberOfCurr];
						for (int ii = 0; ii < currency.Length; ii++) {
							currency[ii] = new Currencies();
						}
						for (int i3 = 0; i3 < numberOfCurr; i3++) {
							currency[i3].International = stream.ReadString();
							currency[i3].Name = stream.ReadString();
							currency[i3].Abbreviation = stream.ReadString();
							currency[i3].Suffix = Convert.ToBoolean(stream.ReadString());
							currency[i3].Decimals = Convert.ToInt16(stream.ReadString());
							currency[i3].Round = Convert.ToDouble(stream.ReadString());
							currency[i3].Divider = Convert.ToBoolean(stream.ReadString());
							currency[i3].StringDivider = stream.ReadString();
							currency[i3].UseInternational = Convert.ToBoolean(stream.ReadString());
							currency[i3].UseAbbreviation = Convert.ToBoolean(stream.ReadString());
							currency[i3].Ignore = Convert.ToDouble(stream.ReadString());
							currency[i3].Redebit = Convert.ToDouble(stream.ReadString());
							// The older layout carried fewer fields per currency, so these reads
							// must stay inside their version guard or the stream falls out of
							// step.
							if (version >= 10) {
								currency[i3].RoundUp = Convert.ToBoolean(stream.ReadString());
								currency[i3].RoundDown = Convert.ToBoolean(stream.ReadString());
							}
							if (version >= 11) {
								currency[i3].Default = Convert.ToBoolean(stream.ReadString());
							}
						}
					}

					if (version <= 14) {
						// Momssatser
						short numberOfVats = Convert.ToInt16(stream.ReadString());
						try { vat = null; } catch (Exception) { }
						vat = new Vats[numberOfVats];
						for (int ii = 0; ii < vat.Length; ii++) {
							vat[ii] = new Vats();
						}
						for (int i3 = 0; i3 < numberOfVats; i3++) {
							vat[i3].Name = stream.ReadString();
							vat[i3].Percentage = Convert.ToSingle(stream.ReadString());
						}

						if (version <= 14) {
							short numberOfFeeTexts = Convert.ToInt16(stream.ReadString());
							try { country = null; } catch (Exception) { }
							country = new Countries[numberOfFeeTexts];
							for (int ii = 0; ii < country.Length; ii++) {
								country[ii] = new Countries();
							}
							for (int i3 = 0; i3 < numberOfFeeTexts; i3++) {
								country[i3].Name = stream.ReadString();
								country[i3].Currency = stream.ReadString();
							}

							if (version <= 14) {
								short numberOfTitles = Convert.ToInt16(stream.ReadString());
								try { title = null; } catch (Exception) { }
								title = new Titles[numberOfTitles];
								for (int ii = 0; ii < title.Length; ii++) {
									title[ii] = new Titles();
								}
								for (int i3 = 0; i3 < numberOfTitles; i3++) {
									title[i3].Name = stream.ReadString();
								}
							}
						}
					}

					// Betalare
					boolMessageValidate = Convert.ToBoolean(stream.ReadString());
					boolMessageDelete = Convert.ToBoolean(stream.ReadString());
					boolMessageHelp = Convert.ToBoolean(stream.ReadString());
					searchMaxResults = Convert.ToInt16(stream.ReadString());

					// Nummer & OCR
					if (version <= 14) {
						minimumOrderNumber = Convert.ToInt32(stream.ReadString());
						separateOrderNumber = Convert.ToBoolean(stream.ReadString());
						increamentOrderNumber = Convert.ToInt32(stream.ReadString());
						minimumTicketNumber = Convert.ToInt32(stream.ReadString());
						increamentTicketNumber = Convert.ToInt32(stream.ReadString());
						minimumAgreementNumber = Convert.ToInt32(stream.ReadString());
						increamentAgreementNumber = Convert.ToInt32(stream.ReadString());
						minimumCustomerNumber = Convert.ToInt32(stream.ReadString());
						increamentCustomerNumber = Convert.ToInt32(stream.ReadString());
						generateCustomerNumber = Convert.ToBoolean(stream.ReadString());
						minimumBillNumber = Convert.ToInt32(stream.ReadString());
						increamentBillNumber = Convert.ToInt32(stream.ReadString());
						minimumCreditBillNumber = Convert.ToInt32(stream.ReadString());
						increamentCreditBillNumber = Convert.ToInt32(stream.ReadString());
						minimumFeeNumber = Convert.ToInt32(stream.ReadString());
						increamentFeeNumber = Convert.ToInt32(stream.ReadString());
						ocrUse = Convert.ToBoolean(stream.ReadString());
						ocrCustomerNumber = Convert.ToBoolean(stream.ReadString());
						ocrBillNumber = Convert.ToBoolean(stream.ReadString());
						ocrOrganisationNumber = Convert.ToBoolean(stream.ReadString());
						ocrCustomerNumberOrder = Convert.ToInt16(stream.ReadString());
						ocrBillNumberOrder = Convert.ToInt16(stream.ReadString());
						ocrOrganisationNumberOrder = Convert.ToInt16(stream.ReadString());
						maximumOcrNumber = Convert.ToInt16(stream.ReadString());
						minimumOcrNumber = Convert.ToInt16(stream.ReadString());
						fillOcrNumber = stream.ReadString();
						// Påminnelser & Rekvisitions
						maxBillRemind = Convert.ToInt16(stream.ReadString());
						feeBillRemind = Convert.ToInt16(stream.ReadString());
						maxOneBillRemind = Convert.ToBoolean(stream.ReadString());
						boolRebillRees = Convert.ToBoolean(stream.ReadString());
						boolUpdateFeeDescription = Convert.ToBoolean(stream.ReadString());
						strUpdateFeeDescription = stream.ReadString();
						// Rabatt
						short numberOfDiscounts = Convert.ToInt16(stream.ReadString());
						try { standardDiscount = null; } catch (Exception) { }
						standardDiscount = new StandardDiscounts[numberOfDiscounts];
						for (int ii = 0; ii < standardDiscount.Length; ii++) {
							standardDiscount[ii] = new StandardDiscounts();
						}
						for (int i2 = 0; i2 < numberOfDiscounts; i2++) {
							standardDiscount[i2].Percent = Convert.ToSingle(stream.ReadString());
						}
					}

					// Spara Faktura mm
					saveFileAuto = Convert.ToBoolean(stream.ReadString());
					saveFileResolution = Convert.ToInt16(stream.ReadString());
					saveFileBit = Convert.ToInt16(stream.ReadString());
					saveFileFormat = stream.ReadString();
					saveFileTransparent = Convert.ToBoolean(stream.ReadString());
					saveFileNameBill = stream.ReadString();
					saveFileNameBillRemind = stream.ReadString();
					saveFileNameCreditBill = stream.ReadString();
					saveFilePathBill = stream.ReadString();
					saveFilePathBillRemind = stream.ReadString();
					saveFilePathCreditBill = stream.ReadString();
					if (version >= 2) {
						saveFileNameDocumentCustomer = stream.ReadString();
						saveFileNameDocumentAgreement = stream.ReadString();
						saveFileNameDocumentCancel = stream.ReadString();
						saveFilePathDocumentCustomer = stream.ReadString();
						saveFilePathDocumentAgreement = stream.ReadString();
						saveFilePathDocumentCancel = stream.ReadString();
					}
					if (version >= 3) {
						saveFileBillPrintDate = Convert.ToBoolean(stream.ReadString());
						saveFileBillRemindPrintDate = Convert.ToBoolean(stream.ReadString());
						saveFileCreditBillPrintDate = Convert.ToBoolean(stream.ReadString());
						saveFileDocumentCustomerPrintDate = Convert.ToBoolean(stream.ReadString());
						saveFileDocumentAgreementPrintDate = Convert.ToBoolean(stream.ReadString());
						saveFileDocumentCancelPrintDate = Convert.ToBoolean(stream.ReadString());
						saveFileBillDocumentDate = Convert.ToBoolean(stream.ReadString());
						saveFileBillRemindDocumentDate = Convert.ToBoolean(stream.ReadString());
						saveFileCreditBillDocumentDate = Convert.ToBoolean(stream.ReadString());
						saveFileDocumentCustomerDocumentDate = Convert.ToBoolean(stream.ReadString());
						saveFileDocumentAgreementDocumentDate = Convert.ToBoolean(stream.ReadString());
						saveFileDocumentCancelDocumentDate = Convert.ToBoolean(stream.ReadString());
					}
					if (version >= 13) {
						saveFileNameOffer = stream.ReadString();
						saveFilePathOffer = stream.ReadString();
						saveFileOfferPrintDate = Convert.ToBoolean(stream.ReadString());
						saveFileOfferDocumentDate = Convert.ToBoolean(stream.ReadString());
					}

					// Avancerad Sökning, Okläggor & Optimera rutinerna.
					boolOptimizePerformance = Convert.ToBoolean(stream.ReadString());
					boolAdvancedSearchAuto = Convert.ToBoolean(stream.ReadString());
					boolAdvancedSearchOpen = Convert.ToBoolean(stream.ReadString());
					boolUnmarkNewAuto = Convert.ToBoolean(stream.ReadString());
					boolUnmarkNewDays = Convert.ToBoolean(stream.ReadString());
					intUnmarkNewDays = Convert.ToInt16(stream.ReadString());
					if (version >= 4) {
						boolIncludeAllSubstrings = Convert.ToBoolean(stream.ReadString());
					}

					// Utseende & Sök historik
					maxDropDown = Convert.ToInt16(stream.ReadString());
					fillCustomerComboBoxes = Convert.ToBoolean(stream.ReadString());
					customerSearchHistory = Convert.ToInt16(stream.ReadString());

					// Automatiska Treideringsavtal
					if (version >= 3) {
						boolInsertDocumentAgreement = Convert.ToBoolean(stream.ReadString());
						boolInsertDocumentAgreementAsk = Convert.ToBoolean(stream.ReadString());
						boolInsertDocumentCancel = Convert.ToBoolean(stream.ReadString());
						boolInsertDocumentCancelAsk = Convert.ToBoolean(stream.ReadString());
					}
					// PDF info
					if (version >= 4) {
						pdfTitle = stream.ReadString();
						pdfAuthor = stream.ReadString();
						pdfSubject = stream.ReadString();
						pdfKeywords = stream.ReadString();
						pdfSecurityBill = Convert.ToBoolean(stream.ReadString());
						pdfSecurityBillRemind = Convert.ToBoolean(stream.ReadString());
						pdfSecurityCreditBill = Convert.ToBoolean(stream.ReadString());
						pdfSecurityDocumentAgreement = Convert.ToBoolean(stream.ReadString());
						pdfSecurityDocumentCustomer = Convert.ToBoolean(stream.ReadString());
						pdfSecurityDocumentCancel = Convert.ToBoolean(stream.ReadString());
						pdfUserPassword = stream.ReadString();
						pdfOwnerPassword = stream.ReadString();
						pdfEncrypted40Bit = Convert.ToBoolean(stream.ReadString());
						pdfPermitAccessibilityExtractContent = Convert.ToBoolean(stream.ReadString());
						pdfPermitAnnotations = Convert.ToBoolean(stream.ReadString());
						pdfPermitAssembleDocument = Convert.ToBoolean(stream.ReadString());
						pdfPermitExtractContent = Convert.ToBoolean(stream.ReadString());
						pdfPermitFormsFill = Convert.ToBoolean(stream.ReadString());
						pdfPermitFullQualityPrint = Convert.ToBoolean(stream.ReadString());
						pdfPermitModifyDocument = Convert.ToBoolean(stream.ReadString());
						pdfPermitPrint = Convert.ToBoolean(stream.ReadString());
					}
					if (version >= 6) {
						string strTemp = stream.ReadString();
						// Only "ASC", "DESC" or an empty string is kept. Any other stored text
						// becomes the empty string.
						sqlOrderResults = strTemp;
						if (strTemp != "ASC" && sqlOrderResults != "DESC" && sqlOrderResults != "") {
							sqlOrderResults = "";
						}
					}
					// E-Post
					if (version >= 7) {
						emailSmptServer = stream.ReadString();
						emailPort = stream.ReadString();
						emailTimeOut = Convert.ToInt16(stream.ReadString());
						emailPickupDirectoryLocation = stream.ReadString();
						emailSpecifiedPickupDirectory = Convert.ToBoolean(stream.ReadString());
						emailFileName = stream.ReadString();
					}
					// E-Post
					if (version >= 9) {
						emailWait = Convert.ToInt16(stream.ReadString());
						emailMax = Convert.ToInt16(stream.ReadString());
					}
					// E-Post
					if (version >= 16) {
						emailPreventSleepMode = Convert.ToBoolean(stream.ReadString());
					}
					// E-Post
					if (version >= 17) {
						// The stored credentials pass through DeCryptString, mirroring
						// EnCryptString in SaveSettings. This applies only to version 17 or later.
						emailUsername = DeCryptString(stream.ReadString());
						emailPassword = DeCryptString(stream.ReadString());
						emailSsl = Convert.ToBoolean(stream.ReadString());
					}
					// Språk & Kodsida
					if (version >= 8) {
						cultureName = stream.ReadString();
						encodingCodePage = Convert.ToInt32(stream.ReadString());
					}

					// Maximalt antal träffar i uppdateringslistan
					if (version >= 12) {
						intUpdateCurrentListMax = Convert.ToInt32(stream.ReadString());
					}

					if (version >= 18) {
						saveFileNameTextDocument = stream.ReadString();
						saveFilePathTextDocument = stream.ReadString();
						saveFileDateTextDocument = Convert.ToBoolean(stream.ReadString());
					}

					if (version >= 19) {
						customerSuggestCity = Convert.ToBoolean(stream.ReadString());
						customerAddCitiesCapital = Convert.ToBoolean(stream.ReadString());
						customerAddCities = Convert.ToBoolean(stream.ReadString());
					} else {
						customerSuggestCity = true;
						customerAddCitiesCapital = false;
						customerAddCities = false;
					}

					if (version >= 20) {
						customerSuggestCountry = Convert.ToBoolean(stream.ReadString());
					} else {
						customerSuggestCountry = true;
					}

					// Kontrollerar Timeout
					if (emailTimeOut < 1 || emailTimeOut > 9999) {
						emailTimeOut = 1;
					}
					if (emailWait < 1 || emailWait > 9999) {
						emailWait = 1;
					}
					if (emailMax < 1 || emailMax > 9999) {
						emailMax = 1;
					}
					file.Close();
					// The window title saved in strText is put back on success.
					Text = strText;
					return true;
				} catch (Exception exc) {
					// The file is null when the FileStream constructor itself threw, so the close
					// is wrapped to ignore that case.
					try { file.Close(); } catch (Exception) { }
					// A missing file ends loading at once with false. Other errors, such as a
					// locked file or a value that does not parse, wait and retry up to
					// maxLoadAttempts times.
					if (exc is FileNotFoundException) {
						return false;
					}
					Thread.Sleep((int)timeBetweenSaveLoad);
				} finally {
					ProcessStop();
				}
			}
			// All attempts failed. The title is restored and the caller gets false.
			Text = strText;
			return false;
		}
        /// <summary>
        /// Reads the user name and password from UI.tmp in tempDirectory, in the same order they
        /// were written. A missing file returns false at once. Any other failure, such as the file
        /// being locked, is retried up to 5 times with 500 ms between attempts. After that the
        /// failure is logged and false is returned.
        /// </summary>
        private Boolean LoadCurrentUser()
        {
            // ProcessStart is called once, before the loop. The finally block below calls
            // ProcessStop on every pass, including the pass that returns.
            ProcessStart();
            int i = 0;
            int j = 5;
            while (i < j)
            {
                FileStream fileStream = null;
                try
                {
                    using (fileStream = new FileStream(tempDirectory + "UI.tmp", FileMode.Open, FileAccess.Read))
                    {
                        BinaryReader br = new BinaryReader(fileStream);
                        // Two encrypted strings are read in a fixed order: the user name, then the
                        // password. A short file throws EndOfStreamException, which is retried
                        // like a lock.
                        this.currentUserName = DeCryptString(br.ReadString());
                        this.currentUserPassword = DeCryptString(br.ReadString());
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    try
                    {
                        // fileStream is null when the constructor itself threw. The resulting
                        // NullReferenceException is swallowed here.
                        fileStream.Close();
                    }
                    catch
                    {
                        // ignored
                    }
                    // A missing file is the normal "nothing stored" case, so retrying it would
                    // only add a 2.5 second delay.
                    if (ex is FileNotFoundException)
                    {
                        return false;
                    }
                    System.Threading.Thread.Sleep(500);
                }
                finally
                {
                    ProcessStop();
                }
                i += 1;
            }
            System.DateTime DateAndTime = System.DateTime.Now;
            SaveErrorLogEntry(DateAndTime, "The user could not be loaded", "");
            return false;
        }
        private Boolean LoadCurrentServer()
        {
            // With licenseType 11, fixed local-server settings are applied and SI.bin is never
            // read. currentServer and the TCP address and port keep whatever values they already
            // had.
            if (licenseType == 11)
            {
                this.boolLocalServer = true;
                this.serverTimeOut = 20;
                this.userDefinedServerKey = "SERVER_KEY_PLACEHOLDER";
                this.boolTcpClient = false;
                return true;
            }

            // ProcessStart is only reached on the file path, so the early return above does no
            // cursor handling.
            ProcessStart();

            int i = 0;
            int j = 5;
            while (i < j)
            {
                FileStream fileStream = null;
                try
                {
                    using (fileStream = new FileStream(serverDirectory + "SI.bin", FileMode.Open, FileAccess.Read))
                    {
                        BinaryReader br = new BinaryReader(fileStream);
                        // The fields are read in exactly the order SaveCurrentServer writes them.
                        // Any change to one side must be made on the other.
                        this.boolLocalServer = DeCryptBool(br.ReadString());

                        // MUST ensure that only the correct serial number can use the local server
                        if (licenseType == 11)
                        {
                            this.boolLocalServer = true;
                        }

                        this.currentServer = DeCryptString(br.ReadString());
                        // Convert.ToInt16 throws FormatException or OverflowException on bad text.
                        // That exception is caught below, logged, and retried like a file lock.
                        this.serverTimeOut = Convert.ToInt16(DeCryptString(br.ReadString()));
                        this.userDefinedServerKey = DeCryptString(br.ReadString());
                        
                        this.boolTcpClient = DeCryptBool(br.ReadString());
                        this.currentTcpIPAdress = DeCryptString(br.ReadString());
                        this.currentTcpPort = Convert.ToInt32(DeCryptString(br.ReadString()));
                        this.serverTimeOutTcp = Convert.ToInt16(DeCryptString(br.ReadString()));
                        this.serverAttemptsTcp = Convert.ToInt16(DeCryptString(br.ReadString()));
                        fileStream.Close();
                    }
                    // The TCP timeout increment is derived from the freshly loaded values. It must
                    // run after the reads, not before them.
                    CalculateServerTimeOutTcpIncrement();
                    return true;
                }
                catch (Exception ex)
                {
                    // Unlike the other loaders, every failed attempt is logged here, including the
                    // missing-file case. A final summary entry is also written after 5 failed
                    // attempts.
                    System.DateTime ErrorDateAndTime = System.DateTime.Now;
                    SaveErrorLogEntry(ErrorDateAndTime, ex.Message, "");

                    try
                    {
                        fileStream.Close();
                    }
                    catch
                    {
                        // ignored
                    }
                    if (ex is FileNotFoundException)
                    {
                        return false;
                    }
                    System.Threading.Thread.Sleep(500);
                }
                finally
                {
                    ProcessStop();
                }
                i += 1;
            }
            System.DateTime DateAndTime = System.DateTime.Now;
            SaveErrorLogEntry(DateAndTime, "The server information could not be loaded", "");
            return false;
        }
        /// <summary>
        /// This mirrors LoadCurrentUser for CI.tmp. A missing file returns false without retrying,
        /// and other errors are retried 5 times, 500 ms apart.
        /// </summary>
        private Boolean LoadCurrentConnection()
        {
            //Sets the mouse cursor to whait mode
            ProcessStart();
            int i = 0;
            int j = 5;
            while (i < j)
            {
                FileStream fileStream = null;
                try
                {
                    using (fileStream = new FileStream(tempDirectory + "CI.tmp", FileMode.Open, FileAccess.Read))
                    {
                        BinaryReader br = new BinaryReader(fileStream);
                        this.currentConnectionName = DeCryptString(br.ReadString());
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    try
                    {
                        fileStream.Close();
                    }
                    catch
                    {
                        // ignored
                    }
                    if (ex is FileNotFoundException)
                    {
                        return false;
                    }
                    System.Threading.Thread.Sleep(500);
                }
                finally
                {
                    ProcessStop();
                }
                i += 1;
            }
            System.DateTime DateAndTime = System.DateTime.Now;
            SaveErrorLogEntry(DateAndTime, "The connection could not be loaded", "");
            return false;
        }
        private short currentColumnNotAdded;
        private short currentColumnAdded;
        private bool currentSortAscendingNotAdded;
        private bool currentSortAscendingAdded;
        #endregion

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

        /// <summary>
        /// A date and time as the SQL text and parameters of this form give it: yyyy-MM-dd HH:mm:ss.
        /// Callers hand it a DateTime, boxed or not.
        /// </summary>
        private string ConvertToSqlDateTime(ValueType dateTime)
        {
            return ((DateTime)dateTime).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A date as the SQL text of this form gives it: yyyy-MM-dd.
        /// </summary>
        private string ConvertToSqlDate(DateTime date)
        {
            return date.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The title of a message box for the given text: a question (text ending in '?') gets the
        /// request title, any other text the message title.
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
        /// Reverses EnCryptBool; anything but "True" (any case) reads as false.
        /// </summary>
        private bool DeCryptBool(string word)
        {
            return string.Equals(DeCryptString(word), "True", StringComparison.OrdinalIgnoreCase);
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
            value = System.Math.Round(value, roundOff ? 0 : 2, System.MidpointRounding.AwayFromZero);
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
        /// Spreads the TCP time-out over the attempts: each new attempt waits this much longer.
        /// </summary>
        private void CalculateServerTimeOutTcpIncrement()
        {
            serverTimeOutTcpIncrement = serverAttemptsTcp > 0 ? serverTimeOutTcp / serverAttemptsTcp : serverTimeOutTcp;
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

        private DocumentSize[] documentSize;
        private Vats[] vat;
        private Units[] unit;
        private Terms[] term;
        private Countries[] country;
        private Titles[] title;
        private StandardDiscounts[] standardDiscount;
        private short emailWait;
        private short emailTimeOut;
        private short emailMax;
        private short serverTimeOutTcp;
        private short serverAttemptsTcp;
        private short serverTimeOut = 300;
        public short licenseType = 0;
        public bool customerSuggestCountry;
        public bool customerSuggestCity;
        public bool customerAddCitiesCapital;
        public bool customerAddCities;
        private int serverTimeOutTcpIncrement;
        private short searchMaxResults;
        private bool saveFileTransparent;
        private short saveFileResolution;
        private bool saveFileOfferPrintDate;
        private bool saveFileOfferDocumentDate;
        private string saveFileFormat;
        private bool saveFileDocumentCustomerPrintDate;
        private bool saveFileDocumentCustomerDocumentDate;
        private bool saveFileDocumentCancelPrintDate;
        private bool saveFileDocumentCancelDocumentDate;
        private bool saveFileDocumentAgreementPrintDate;
        private bool saveFileDocumentAgreementDocumentDate;
        public bool saveFileDateTextDocument;
        private bool saveFileCreditBillPrintDate;
        private bool saveFileCreditBillDocumentDate;
        private short saveFileBit;
        private bool saveFileBillRemindPrintDate;
        private bool saveFileBillRemindDocumentDate;
        private bool saveFileBillPrintDate;
        private bool saveFileBillDocumentDate;
        private bool saveFileAuto;
        private bool pdfSecurityDocumentCustomer;
        private bool pdfSecurityDocumentCancel;
        private bool pdfSecurityDocumentAgreement;
        private bool pdfSecurityCreditBill;
        private bool pdfSecurityBillRemind;
        private bool pdfSecurityBill;
        private bool pdfPermitPrint;
        private bool pdfPermitModifyDocument;
        private bool pdfPermitFullQualityPrint;
        private bool pdfPermitFormsFill;
        private bool pdfPermitExtractContent;
        private bool pdfPermitAssembleDocument;
        private bool pdfPermitAnnotations;
        private bool pdfPermitAccessibilityExtractContent;
        private bool pdfEncrypted40Bit;
        private bool ocrOrganisationNumber = false;
        private bool ocrCustomerNumber = false;
        private bool ocrBillNumber = true;
        private short maxDropDown;
        public int intUpdateCurrentListMax;
        private float floatPixelPerCm;
        private bool fillCustomerComboBoxes;
        public int encodingCodePage;
        private bool emailSsl;
        private bool emailSpecifiedPickupDirectory;
        private bool emailPreventSleepMode;
        public int customerSearchHistory;
        private bool boolOptimizePerformance;
        private bool boolMessageValidate;
        private bool boolMessageHelp;
        private bool boolMessageDelete;
        private bool boolInsertDocumentCancelAsk;
        private bool boolInsertDocumentCancel;
        private bool boolInsertDocumentAgreementAsk;
        private bool boolInsertDocumentAgreement;
        private bool boolIncludeAllSubstrings;
        private bool boolAdvancedSearchOpen;
        private bool boolAdvancedSearchAuto;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Creates the form's controls; everything else waits for the first Load.
        /// </summary>
        public CancelConfirmAgreement()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Disposes the designer's components (Dispose calls it first).
        /// </summary>
        private void DisposeComponents()
        {
            if (components != null)
            {
                components.Dispose();
            }
        }

        /// <summary>
        /// The two lists side by side, as CancelConfirmAgreementResizeForm lays them out at a scale
        /// of 1 (a 575 by 217 form), with OK and Cancel below; the texts come from
        /// SetSelectedLanguage.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBoxNotAdded = new System.Windows.Forms.GroupBox();
            this.listViewNotAdded = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.groupBoxAdded = new System.Windows.Forms.GroupBox();
            this.listViewAdded = new System.Windows.Forms.ListView();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBoxNotAdded.SuspendLayout();
            this.groupBoxAdded.SuspendLayout();
            this.SuspendLayout();
            this.listViewNotAdded.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.columnHeader1, this.columnHeader2, this.columnHeader3, this.columnHeader7 });
            this.listViewAdded.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.columnHeader4, this.columnHeader5, this.columnHeader6, this.columnHeader8 });
            foreach (System.Windows.Forms.ListView listView in new System.Windows.Forms.ListView[] { this.listViewNotAdded, this.listViewAdded })
            {
                listView.FullRowSelect = true;
                listView.HideSelection = false;
                listView.MultiSelect = false;
                listView.View = System.Windows.Forms.View.Details;
                listView.Location = new System.Drawing.Point(6, 19);
            }
            this.listViewNotAdded.Name = "listViewNotAdded";
            this.listViewNotAdded.Size = new System.Drawing.Size(252, 102);
            this.listViewNotAdded.ItemActivate += new System.EventHandler(this.listViewNotAdded_ItemActivate);
            this.listViewNotAdded.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewNotAdded_ColumnClick);
            this.listViewAdded.Name = "listViewAdded";
            this.listViewAdded.Size = new System.Drawing.Size(253, 102);
            this.listViewAdded.ItemActivate += new System.EventHandler(this.listViewAdded_ItemActivate);
            this.listViewAdded.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewAdded_ColumnClick);
            this.groupBoxNotAdded.Controls.Add(this.listViewNotAdded);
            this.groupBoxNotAdded.Location = new System.Drawing.Point(12, 12);
            this.groupBoxNotAdded.Name = "groupBoxNotAdded";
            this.groupBoxNotAdded.Size = new System.Drawing.Size(264, 127);
            this.groupBoxAdded.Controls.Add(this.listViewAdded);
            this.groupBoxAdded.Location = new System.Drawing.Point(282, 12);
            this.groupBoxAdded.Name = "groupBoxAdded";
            this.groupBoxAdded.Size = new System.Drawing.Size(265, 127);
            this.buttonOK.Location = new System.Drawing.Point(391, 145);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            this.buttonCancel.Location = new System.Drawing.Point(472, 145);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            this.ClientSize = new System.Drawing.Size(559, 178);
            this.Controls.Add(this.groupBoxNotAdded);
            this.Controls.Add(this.groupBoxAdded);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.MinimumSize = new System.Drawing.Size(575, 217);
            this.Name = "CancelConfirmAgreement";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.CancelConfirmAgreement_Load);
            this.Activated += new System.EventHandler(this.CancelConfirmAgreement_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CancelConfirmAgreement_FormClosing);
            this.SizeChanged += new System.EventHandler(this.CancelConfirmAgreement_SizeChanged);
            this.SetSelectedLanguage("");
            this.groupBoxNotAdded.ResumeLayout(false);
            this.groupBoxAdded.ResumeLayout(false);
            this.ResumeLayout(false);
        }
	}
}
