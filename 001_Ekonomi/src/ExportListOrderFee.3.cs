using System;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Globalization;
using System.IO;
using System.Net.Mail;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Xml.Serialization;
using BarcodeLib;

namespace Ekonomi
{
	public partial class ExportListOrderFee : Form
	{
		/// <summary>
		/// Sets every shared static setting of the program in one pass: version data, working
		/// folders, retry limits, text colours, connection and file defaults, localized labels and
		/// the table list. The order inside matters. mainDirectory must already hold its final
		/// value, because every folder below is built from it. selectedLanguage must be read before
		/// the labels are chosen. The labels must be filled before the table display names, because
		/// the table names copy some of them. Calling the method again resets all connection, file
		/// and e-mail fields to empty, so it must not run after those have been filled in.
		/// </summary>
		private void DeclareCommonParameters()
		{
			ExportListOrderFee.thisProgramName = "EconExact";
			ExportListOrderFee.thisProgramVersion = "1.2.5.6";
			try
			{
				// The date is built from constant values, so the catch only runs if those
				// constants form an invalid date, such as month 13. In that case the fallback is
				// ten years before the current time, a date that is always in the past.
				ExportListOrderFee.thisProgramVersionDate = new DateTime(Convert.ToInt32(2021), Convert.ToInt32(3), Convert.ToInt32(12));
			}
			catch (Exception)
			{
				ExportListOrderFee.thisProgramVersionDate = DateTime.Now.AddYears(-10);
			}
			ExportListOrderFee.releaseVersion = true;
			ExportListOrderFee.serverKey = "SERVER_KEY_PLACEHOLDER";
			ExportListOrderFee.serverPipe = "EconExact1";
			ExportListOrderFee.userDefinedServerKey = "";
			// Folders are built by plain string concatenation, so mainDirectory must end with a
			// backslash. For example, "C:\App\" + "Form\" gives "C:\App\Form\". Without the
			// trailing backslash the result is "C:\AppForm\". If mainDirectory is null, C#
			// concatenation treats it as empty and the result is the relative path "Form\".
			ExportListOrderFee.formDirectory = ExportListOrderFee.mainDirectory + "Form\\";
			ExportListOrderFee.tempDirectory = ExportListOrderFee.mainDirectory + "Temp\\";
			ExportListOrderFee.serverDirectory = ExportListOrderFee.mainDirectory + "Server\\";
			ExportListOrderFee.binDirectory = ExportListOrderFee.mainDirectory + "BIN\\";
			ExportListOrderFee.resourcesDirectory = ExportListOrderFee.mainDirectory + "Resources\\";
			ExportListOrderFee.exeDirectory = ExportListOrderFee.mainDirectory + "EXE\\";
			ExportListOrderFee.databaseDirectory = ExportListOrderFee.mainDirectory + "Databases\\";
			ExportListOrderFee.backupDirectory = ExportListOrderFee.mainDirectory + "Backups\\";
			ExportListOrderFee.templateDirectory = ExportListOrderFee.mainDirectory + "Templates\\";
			ExportListOrderFee.webDirectory = ExportListOrderFee.mainDirectory + "COM\\";
			// Loading and saving are each allowed 3 attempts. timeBetweenSaveLoad is 500, the wait
			// used between those attempts.
			ExportListOrderFee.maxLoadAttempts = 3;
			ExportListOrderFee.maxSaveAttempts = 3;
			ExportListOrderFee.timeBetweenSaveLoad = 500;
			// Text colours mark the state of an edited value: changed, saved and invalid.
			ExportListOrderFee.colorChangedText = Color.DarkGreen;
			ExportListOrderFee.colorSavedText = Color.Black;
			ExportListOrderFee.colorInvalidText = Color.DarkRed;
			// Connection settings start as local server off, TCP client off, empty names and port
			// 0. A repeated call leaves nothing behind from an earlier connection.
			ExportListOrderFee.boolLocalServer = false;
			ExportListOrderFee.currentServer = "";
			ExportListOrderFee.currentConnectionName = "";
			ExportListOrderFee.currentUserName = "";
			ExportListOrderFee.currentUserPassword = "";
			// Port 0 and an empty address together mean no TCP endpoint has been chosen yet.
			ExportListOrderFee.boolTcpClient = false;
			ExportListOrderFee.currentTcpIPAdress = "";
			ExportListOrderFee.currentTcpPort = 0;
			// A new ToolTip is created on every call. The previous instance is replaced, not
			// reused.
			ExportListOrderFee.toolTipListView = new ToolTip();
			ExportListOrderFee.strHistorySqlQuery = "";
			// The counter restarts at zero on every call. maxConnectionAttempt of 6 is the limit
			// it is compared against.
			ExportListOrderFee.connectionAttempt = 0;
			ExportListOrderFee.maxConnectionAttempt = 6;
			ExportListOrderFee.useAdvancedFileSettings = false;
			ExportListOrderFee.fileNameFileSettings = "";
			ExportListOrderFee.fileNameFileUsers = "";
			ExportListOrderFee.localIpAddress = "";
			// The machine and user names are read from the environment at the moment this runs.
			// They are not refreshed later.
			ExportListOrderFee.localMachineName = Environment.MachineName;
			ExportListOrderFee.localUserName = Environment.UserName;
			// cultureSql is the invariant culture, so values formatted with it always use "." as
			// the decimal separator, whatever the Windows regional settings are. The user-culture
			// separator is kept separately in strDecimal below.
			ExportListOrderFee.cultureSql = CultureInfo.InvariantCulture;
			ExportListOrderFee.strDecimal = "";
			// Convert.ToString(double) formats with the current culture. This yields "1,2" under a
			// comma-decimal culture and "1.2" under a dot-decimal culture, and strDecimal records
			// which separator is in use. The dot test runs second, so it would win if both
			// matched. If the culture uses some other separator, strDecimal stays empty.
			if (Convert.ToString(1.2).Contains(","))
			{
				ExportListOrderFee.strDecimal = ",";
			}
			if (Convert.ToString(1.2).Contains("."))
			{
				ExportListOrderFee.strDecimal = ".";
			}
			// The language must be known before the label branches below. Those branches compare
			// against this value.
			ExportListOrderFee.selectedLanguage = ExportListOrderFee.GetSelectedLanguage();
			// File names, paths, PDF properties and e-mail settings all start empty on each call.
			// They must be filled in after this method, not before it.
			ExportListOrderFee.saveFileNameBill = "";
			ExportListOrderFee.saveFileNameBillRemind = "";
			ExportListOrderFee.saveFileNameCreditBill = "";
			ExportListOrderFee.saveFilePathBill = "";
			ExportListOrderFee.saveFilePathBillRemind = "";
			ExportListOrderFee.saveFilePathCreditBill = "";
			ExportListOrderFee.saveFileNameDocumentCustomer = "";
			ExportListOrderFee.saveFileNameDocumentAgreement = "";
			ExportListOrderFee.saveFileNameDocumentCancel = "";
			ExportListOrderFee.saveFilePathDocumentCustomer = "";
			ExportListOrderFee.saveFilePathDocumentAgreement = "";
			ExportListOrderFee.saveFilePathDocumentCancel = "";
			ExportListOrderFee.saveFileNameOffer = "";
			ExportListOrderFee.saveFilePathOffer = "";
			ExportListOrderFee.pdfUserPassword = "";
			ExportListOrderFee.pdfOwnerPassword = "";
			ExportListOrderFee.pdfTitle = "";
			ExportListOrderFee.pdfAuthor = "";
			ExportListOrderFee.pdfSubject = "";
			ExportListOrderFee.pdfKeywords = "";
			ExportListOrderFee.sqlOrderResults = "";
			ExportListOrderFee.emailSmptServer = "";
			ExportListOrderFee.emailPort = "";
			ExportListOrderFee.emailPickupDirectoryLocation = "";
			ExportListOrderFee.emailFileName = "";
			ExportListOrderFee.emailUsername = "";
			ExportListOrderFee.emailPassword = "";
			ExportListOrderFee.cultureName = "";
			ExportListOrderFee.noteFileFolder = "";
			ExportListOrderFee.customerFileFolder = "";
			ExportListOrderFee.saveFileNameTextDocument = "";
			ExportListOrderFee.saveFilePathTextDocument = "";
			// Every label starts empty. Each language branch below then assigns the whole set. A
			// new label must be added here and to all five branches, or it stays empty in the
			// languages that lack it.
			ExportListOrderFee.strStandard_CustomerName = "";
			ExportListOrderFee.strStandard_CustomerNumber = "";
			ExportListOrderFee.strStandard_OrgNr = "";
			ExportListOrderFee.strStandard_Order = "";
			ExportListOrderFee.strStandard_OrderAgreement = "";
			ExportListOrderFee.strStandard_OrderService = "";
			ExportListOrderFee.strStandard_OrderFee = "";
			ExportListOrderFee.strStandard_Bill = "";
			ExportListOrderFee.strStandard_BillRemind = "";
			ExportListOrderFee.strStandard_CreditBill = "";
			ExportListOrderFee.strStandard_Payment = "";
			ExportListOrderFee.strStandard_Customer = "";
			ExportListOrderFee.strStandard_OCRfile = "";
			ExportListOrderFee.strStandard_All = "";
			ExportListOrderFee.strStandard_Yes = "";
			ExportListOrderFee.strStandard_No = "";
			ExportListOrderFee.strStandard_UnknownFormat = "";
			ExportListOrderFee.strStandard_Message = "";
			ExportListOrderFee.strStandard_ErrorMessage = "";
			ExportListOrderFee.strStandard_QuestionMessage = "";
			ExportListOrderFee.strStandard_CouldNotFindAny = "";
			ExportListOrderFee.strStandard_ThatMatchesCriteria = "";
			ExportListOrderFee.strStandard_Bills = "";
			ExportListOrderFee.strStandard_BillReminds = "";
			ExportListOrderFee.strStandard_CreditBills = "";
			ExportListOrderFee.strStandard_Document = "";
			ExportListOrderFee.strStandard_Documents = "";
			ExportListOrderFee.strStandard_DocumentAgreement = "";
			ExportListOrderFee.strStandard_DocumentsAgreement = "";
			ExportListOrderFee.strStandard_DocumentCustomer = "";
			ExportListOrderFee.strStandard_DocumentsCustomer = "";
			ExportListOrderFee.strStandard_DocumentCancel = "";
			ExportListOrderFee.strStandard_DocumentsCancel = "";
			ExportListOrderFee.strStandard_Offer = "";
			ExportListOrderFee.strStandard_Offers = "";
			ExportListOrderFee.strStandard_Template = "";
			ExportListOrderFee.strStandard_TemplateService = "";
			ExportListOrderFee.strStandard_TemplateAgreement = "";
			ExportListOrderFee.strStandard_TemplateFee = "";
			ExportListOrderFee.strStandard_CancelConfirm = "";
			ExportListOrderFee.strStandard_Ticket = "";
			ExportListOrderFee.strStandard_Tickets = "";
			ExportListOrderFee.strStandard_Note = "";
			ExportListOrderFee.strStandard_TableNote = "";
			ExportListOrderFee.strStandard_Email = "";
			ExportListOrderFee.strStandard_EmailTemplate = "";
			ExportListOrderFee.strStandard_NewName = "";
			ExportListOrderFee.strStandard_Search = "";
			ExportListOrderFee.strStandard_PrimaryConnection = "";
			ExportListOrderFee.strStandard_Company = "";
			ExportListOrderFee.strStandard_OurReference = "";
			ExportListOrderFee.strStandard_YourReference = "";
			ExportListOrderFee.strStandard_Verification = "";
			ExportListOrderFee.strStandard_SearchString = "";
			ExportListOrderFee.strStandard_Terminated = "";
			ExportListOrderFee.strStandard_StockTransaction = "";
			ExportListOrderFee.strStandard_Custom = "";
			ExportListOrderFee.strStandard_Files = "";
			ExportListOrderFee.strStandard_TextDocument = "";
			ExportListOrderFee.strStandard_PrintedFile = "";
			ExportListOrderFee.strStandard_StoredFileDatabase = "";
			ExportListOrderFee.strStandard_StoredFileDirectory = "";
			ExportListOrderFee.strStandard_CreatedFiles = "";
			ExportListOrderFee.strStandard_None = "";
			// Only "en", "no", "de" and "fi" are tested. Any other value, including an empty
			// string, falls through to the final else branch. That branch is therefore the default
			// language.
			if (ExportListOrderFee.selectedLanguage == "en")
			{
				ExportListOrderFee.strStandard_CustomerName = "Customer name";
				ExportListOrderFee.strStandard_CustomerNumber = "Customer number";
				ExportListOrderFee.strStandard_OrgNr = "Org. number";
				ExportListOrderFee.strStandard_Order = "Order";
				ExportListOrderFee.strStandard_OrderAgreement = "Contract order";
				ExportListOrderFee.strStandard_OrderService = "Product order";
				ExportListOrderFee.strStandard_OrderFee = "Fee order";
				ExportListOrderFee.strStandard_Bill = "Invoice";
				ExportListOrderFee.strStandard_BillRemind = "Reminder";
				ExportListOrderFee.strStandard_CreditBill = "Credit invoice";
				ExportListOrderFee.strStandard_Payment = "Payment";
				ExportListOrderFee.strStandard_Customer = "Customer";
				ExportListOrderFee.strStandard_OCRfile = "OCR file";
				ExportListOrderFee.strStandard_All = "All";
				ExportListOrderFee.strStandard_Yes = "Yes";
				ExportListOrderFee.strStandard_No = "No";
				ExportListOrderFee.strStandard_UnknownFormat = "Invalid format";
				ExportListOrderFee.strStandard_Message = "Message";
				ExportListOrderFee.strStandard_ErrorMessage = "Error message";
				ExportListOrderFee.strStandard_QuestionMessage = "Request";
				// The trailing space is part of the value in this language only. Text joined after
				// it gets no extra space from this label in the other branches.
				ExportListOrderFee.strStandard_CouldNotFindAny = "Could not find any ";
				ExportListOrderFee.strStandard_ThatMatchesCriteria = "based on selected criteria";
				ExportListOrderFee.strStandard_Bills = "Invoices";
				ExportListOrderFee.strStandard_BillReminds = "Reminders";
				ExportListOrderFee.strStandard_CreditBills = "Credit invoices";
				ExportListOrderFee.strStandard_Document = "Document";
				ExportListOrderFee.strStandard_Documents = "Documents";
				ExportListOrderFee.strStandard_DocumentAgreement = "Contract document";
				ExportListOrderFee.strStandard_DocumentsAgreement = "Agreement documents";
				ExportListOrderFee.strStandard_DocumentCustomer = "Customer document";
				ExportListOrderFee.strStandard_DocumentsCustomer = "Customer documents";
				ExportListOrderFee.strStandard_DocumentCancel = "Termination confirmation";
				ExportListOrderFee.strStandard_DocumentsCancel = "Termination confirmations";
				ExportListOrderFee.strStandard_Offer = "Offer / Order";
				ExportListOrderFee.strStandard_Offers = "Offers / Orders";
				ExportListOrderFee.strStandard_Template = "Article";
				ExportListOrderFee.strStandard_TemplateService = "Product template";
				ExportListOrderFee.strStandard_TemplateAgreement = "Contract template";
				ExportListOrderFee.strStandard_TemplateFee = "Fee template";
				ExportListOrderFee.strStandard_CancelConfirm = "Termination confirmation";
				ExportListOrderFee.strStandard_Ticket = "Ticket";
				ExportListOrderFee.strStandard_Tickets = "Tickets";
				ExportListOrderFee.strStandard_Note = "Note";
				ExportListOrderFee.strStandard_TableNote = "Note";
				ExportListOrderFee.strStandard_Email = "E-mail";
				ExportListOrderFee.strStandard_EmailTemplate = "E-mail template";
				// The marker strings with dashes or "#" differ between languages. Compare against
				// the field, not against a literal text.
				ExportListOrderFee.strStandard_NewName = "---New---";
				ExportListOrderFee.strStandard_Search = "Search";
				ExportListOrderFee.strStandard_PrimaryConnection = "#Primary Connection#";
				ExportListOrderFee.strStandard_Company = "Company";
				ExportListOrderFee.strStandard_OurReference = "Our reference";
				ExportListOrderFee.strStandard_YourReference = "Your reference";
				ExportListOrderFee.strStandard_Verification = "Verification";
				ExportListOrderFee.strStandard_SearchString = "Search ...";
				ExportListOrderFee.strStandard_Terminated = "Canceled";
				ExportListOrderFee.strStandard_StockTransaction = "Transaction";
				ExportListOrderFee.strStandard_Custom = "Custom";
				ExportListOrderFee.strStandard_Files = "Files";
				ExportListOrderFee.strStandard_TextDocument = "Text document";
				ExportListOrderFee.strStandard_PrintedFile = "Created";
				ExportListOrderFee.strStandard_StoredFileDatabase = "Stored in database";
				ExportListOrderFee.strStandard_StoredFileDirectory = "Stored file system";
				ExportListOrderFee.strStandard_CreatedFiles = "Created files";
				ExportListOrderFee.strStandard_None = "--None---";
			}
			else if (ExportListOrderFee.selectedLanguage == "no")
			{
				ExportListOrderFee.strStandard_CustomerName = "Kundenavn";
				ExportListOrderFee.strStandard_CustomerNumber = "Kundenummer";
				ExportListOrderFee.strStandard_OrgNr = "Org. nummer";
				ExportListOrderFee.strStandard_Order = "Ordre";
				ExportListOrderFee.strStandard_OrderAgreement = "Avtalsordre";
				ExportListOrderFee.strStandard_OrderService = "Produktordre";
				ExportListOrderFee.strStandard_OrderFee = "Avgiftsordre";
				ExportListOrderFee.strStandard_Bill = "Faktura";
				ExportListOrderFee.strStandard_BillRemind = "Påminnelse";
				ExportListOrderFee.strStandard_CreditBill = "Kredittfaktura";
				ExportListOrderFee.strStandard_Payment = "Betaling";
				ExportListOrderFee.strStandard_Customer = "Kunde";
				ExportListOrderFee.strStandard_OCRfile = "OCR fil";
				ExportListOrderFee.strStandard_All = "Alle";
				ExportListOrderFee.strStandard_Yes = "Ja";
				ExportListOrderFee.strStandard_No = "Nei";
				ExportListOrderFee.strStandard_UnknownFormat = "Ugyldig format";
				ExportListOrderFee.strStandard_Message = "Melding";
				ExportListOrderFee.strStandard_ErrorMessage = "Feilmelding";
				ExportListOrderFee.strStandard_QuestionMessage = "Request";
				ExportListOrderFee.strStandard_CouldNotFindAny = "Fant ingen";
				ExportListOrderFee.strStandard_ThatMatchesCriteria = "Basert på utvalgte kriterier";
				ExportListOrderFee.strStandard_Bills = "Fakturaer";
				ExportListOrderFee.strStandard_BillReminds = "Påminnelser";
				ExportListOrderFee.strStandard_CreditBills = "Kredittfakturaer";
				ExportListOrderFee.strStandard_Document = "Dokument";
				ExportListOrderFee.strStandard_Documents = "Dokumenter";
				ExportListOrderFee.strStandard_DocumentAgreement = "Avtaledokument";
				ExportListOrderFee.strStandard_DocumentsAgreement = "Avtaledokumenter";
				ExportListOrderFee.strStandard_DocumentCustomer = "Kundedokument";
				ExportListOrderFee.strStandard_DocumentsCustomer = "Kundedokumenter";
				ExportListOrderFee.strStandard_DocumentCancel = "Oppsigelsebekreftelse";
				ExportListOrderFee.strStandard_DocumentsCancel = "Oppsigelsebekreftelser";
				ExportListOrderFee.strStandard_Offer = "Ordre / Tilbud";
				ExportListOrderFee.strStandard_Offers = "Ordrer / Tilbud";
				ExportListOrderFee.strStandard_Template = "Artikkel";
				ExportListOrderFee.strStandard_TemplateService = "Produktartikkel";
				ExportListOrderFee.strStandard_TemplateAgreement = "Avtaleartikkel";
				ExportListOrderFee.strStandard_TemplateFee = "Avgiftartikkel";
				ExportListOrderFee.strStandard_CancelConfirm = "Oppsigelsebekreftelse";
				ExportListOrderFee.strStandard_Ticket = "Sak";
				ExportListOrderFee.strStandard_Tickets = "Saker";
				ExportListOrderFee.strStandard_Note = "Notat";
				ExportListOrderFee.strStandard_TableNote = "Notat";
				ExportListOrderFee.strStandard_Email = "E-post";
				ExportListOrderFee.strStandard_EmailTemplate = "E-postmal";
				ExportListOrderFee.strStandard_NewName = "--Ny--";
				ExportListOrderFee.strStandard_Search = "Søk";
				ExportListOrderFee.strStandard_PrimaryConnection = "#Primær tilkobling#";
				ExportListOrderFee.strStandard_Company = "Bedrift";
				ExportListOrderFee.strStandard_OurReference = "Vår referanse";
				ExportListOrderFee.strStandard_YourReference = "Deres referanse";
				ExportListOrderFee.strStandard_Verification = "Verifikasjon";
				ExportListOrderFee.strStandard_SearchString = "Søk ...";
				ExportListOrderFee.strStandard_Terminated = "Avlyst";
				ExportListOrderFee.strStandard_StockTransaction = "Transaksjon";
				ExportListOrderFee.strStandard_Custom = "Egen";
				ExportListOrderFee.strStandard_Files = "Filer";
				ExportListOrderFee.strStandard_TextDocument = "Tekstdokument";
				ExportListOrderFee.strStandard_PrintedFile = "Opprettet";
				ExportListOrderFee.strStandard_StoredFileDatabase = "Lagret i database";
				ExportListOrderFee.strStandard_StoredFileDirectory = "Lagret i filsystem";
				ExportListOrderFee.strStandard_CreatedFiles = "Opprettede filer";
				ExportListOrderFee.strStandard_None = "---Ingen---";
			}
			else if (ExportListOrderFee.selectedLanguage == "de")
			{
				ExportListOrderFee.strStandard_CustomerName = "Kundenavn";
				ExportListOrderFee.strStandard_CustomerNumber = "Kundenummer";
				ExportListOrderFee.strStandard_OrgNr = "Org. nummer";
				ExportListOrderFee.strStandard_Order = "Ordre";
				ExportListOrderFee.strStandard_OrderAgreement = "Aftaleordre";
				ExportListOrderFee.strStandard_OrderService = "Produktordre";
				ExportListOrderFee.strStandard_OrderFee = "Gebyrordre";
				ExportListOrderFee.strStandard_Bill = "Faktura";
				ExportListOrderFee.strStandard_BillRemind = "Påmindelse";
				ExportListOrderFee.strStandard_CreditBill = "Kreditfaktura";
				ExportListOrderFee.strStandard_Payment = "Betaling";
				ExportListOrderFee.strStandard_Customer = "Kunde";
				ExportListOrderFee.strStandard_OCRfile = "OCR fil";
				ExportListOrderFee.strStandard_All = "Alle";
				ExportListOrderFee.strStandard_Yes = "Ja";
				ExportListOrderFee.strStandard_No = "Nei";
				ExportListOrderFee.strStandard_UnknownFormat = "Ugyldigt format";
				ExportListOrderFee.strStandard_Message = "Meddelelse";
				ExportListOrderFee.strStandard_ErrorMessage = "Fejlmeddelelse";
				ExportListOrderFee.strStandard_QuestionMessage = "Anmodning";
				ExportListOrderFee.strStandard_CouldNotFindAny = "Kunne ikke finde";
				ExportListOrderFee.strStandard_ThatMatchesCriteria = "baseret på udvalgte kriterier";
				ExportListOrderFee.strStandard_Bills = "Fakturaer";
				ExportListOrderFee.strStandard_BillReminds = "Påmindelser";
				ExportListOrderFee.strStandard_CreditBills = "Kreditfakturaer";
				ExportListOrderFee.strStandard_Document = "Dokument";
				ExportListOrderFee.strStandard_Documents = "Dokumenter";
				ExportListOrderFee.strStandard_DocumentAgreement = "Aftaledokument";
				ExportListOrderFee.strStandard_DocumentsAgreement = "Aftaledokumenter";
				ExportListOrderFee.strStandard_DocumentCustomer = "Kundedokument";
				ExportListOrderFee.strStandard_DocumentsCustomer = "Kundedokumenter";
				ExportListOrderFee.strStandard_DocumentCancel = "Opsigelsesbekræftelse";
				ExportListOrderFee.strStandard_DocumentsCancel = "Opsigelsesbekræftelser";
				ExportListOrderFee.strStandard_Offer = "Ordre / Tilbud";
				ExportListOrderFee.strStandard_Offers = "Ordrer / Tilbud";
				ExportListOrderFee.strStandard_Template = "Artikel";
				ExportListOrderFee.strStandard_TemplateService = "Produktartikel";
				ExportListOrderFee.strStandard_TemplateAgreement = "Aftaleartikel";
				ExportListOrderFee.strStandard_TemplateFee = "Gebyrartikel";
				ExportListOrderFee.strStandard_CancelConfirm = "Opsigelsesbekræftelse";
				ExportListOrderFee.strStandard_Ticket = "Sag";
				ExportListOrderFee.strStandard_Tickets = "Sager";
				ExportListOrderFee.strStandard_Note = "Note";
				ExportListOrderFee.strStandard_TableNote = "Note";
				ExportListOrderFee.strStandard_Email = "E-mail";
				ExportListOrderFee.strStandard_EmailTemplate = "E-mailskabelon";
				ExportListOrderFee.strStandard_NewName = "---Ny---";
				ExportListOrderFee.strStandard_Search = "Søg";
				ExportListOrderFee.strStandard_PrimaryConnection = "#Primær forbindelse#";
				ExportListOrderFee.strStandard_Company = "Selskab";
				ExportListOrderFee.strStandard_OurReference = "Vores reference";
				ExportListOrderFee.strStandard_YourReference = "Deres reference";
				ExportListOrderFee.strStandard_Verification = "Verifikation";
				ExportListOrderFee.strStandard_SearchString = "Søg ...";
				ExportListOrderFee.strStandard_Terminated = "Annuleret";
				ExportListOrderFee.strStandard_StockTransaction = "Transaktion";
				ExportListOrderFee.strStandard_Custom = "Egen";
				ExportListOrderFee.strStandard_Files = "Filer";
				ExportListOrderFee.strStandard_TextDocument = "Tekstdokument";
				ExportListOrderFee.strStandard_PrintedFile = "Oprettet";
				ExportListOrderFee.strStandard_StoredFileDatabase = "Gemt i database";
				ExportListOrderFee.strStandard_StoredFileDirectory = "Gemt i filsystem";
				ExportListOrderFee.strStandard_CreatedFiles = "Oprettede filer";
				ExportListOrderFee.strStandard_None = "---Ingen---";
			}
			else if (ExportListOrderFee.selectedLanguage == "fi")
			{
				ExportListOrderFee.strStandard_CustomerName = "Asiakkaan nimi";
				ExportListOrderFee.strStandard_CustomerNumber = "Asiakasnumero";
				ExportListOrderFee.strStandard_OrgNr = "Org. numero";
				ExportListOrderFee.strStandard_Order = "Tilaus";
				ExportListOrderFee.strStandard_OrderAgreement = "Sopimusjärjestys";
				ExportListOrderFee.strStandard_OrderService = "Tuotteen tilaus";
				ExportListOrderFee.strStandard_OrderFee = "Maksutilaus";
				ExportListOrderFee.strStandard_Bill = "Lasku";
				ExportListOrderFee.strStandard_BillRemind = "Muistutus";
				ExportListOrderFee.strStandard_CreditBill = "Luottolaskutus";
				ExportListOrderFee.strStandard_Payment = "Maksu";
				ExportListOrderFee.strStandard_Customer = "Asiakas";
				ExportListOrderFee.strStandard_OCRfile = "OCR-tiedosto";
				ExportListOrderFee.strStandard_All = "Kaikki";
				ExportListOrderFee.strStandard_Yes = "Kyllä";
				ExportListOrderFee.strStandard_No = "Ei";
				ExportListOrderFee.strStandard_UnknownFormat = "Virheellinen muoto";
				ExportListOrderFee.strStandard_Message = "Viesti";
				ExportListOrderFee.strStandard_ErrorMessage = "Virheilmoitus";
				ExportListOrderFee.strStandard_QuestionMessage = "Request";
				ExportListOrderFee.strStandard_CouldNotFindAny = "Ei löydy mitään";
				ExportListOrderFee.strStandard_ThatMatchesCriteria = "valittujen kriteerien perusteella";
				ExportListOrderFee.strStandard_Bills = "Laskut";
				ExportListOrderFee.strStandard_BillReminds = "Muistutukset";
				ExportListOrderFee.strStandard_CreditBills = "Luottolaskut";
				ExportListOrderFee.strStandard_Document = "Asiakirja";
				ExportListOrderFee.strStandard_Documents = "Dokumentit";
				ExportListOrderFee.strStandard_DocumentAgreement = "Sopimusasiakirja";
				ExportListOrderFee.strStandard_DocumentsAgreement = "Sopimusasiakirjat";
				ExportListOrderFee.strStandard_DocumentCustomer = "Asiakastieto";
				ExportListOrderFee.strStandard_DocumentsCustomer = "Asiakastiedostot";
				ExportListOrderFee.strStandard_DocumentCancel = "Lopetuksen vahvistus";
				ExportListOrderFee.strStandard_DocumentsCancel = "Lopetuksen vahvistaminen";
				ExportListOrderFee.strStandard_Offer = "Tarjous / tilaus";
				ExportListOrderFee.strStandard_Offers = "Tarjoukset / tilaukset";
				ExportListOrderFee.strStandard_Template = "Artikkeli";
				ExportListOrderFee.strStandard_TemplateService = "Tuotemalli";
				ExportListOrderFee.strStandard_TemplateAgreement = "Sopimusmalli";
				ExportListOrderFee.strStandard_TemplateFee = "Maksumallit";
				ExportListOrderFee.strStandard_CancelConfirm = "Lopetuksen vahvistus";
				ExportListOrderFee.strStandard_Ticket = "Lippu";
				ExportListOrderFee.strStandard_Tickets = "Liput";
				ExportListOrderFee.strStandard_Note = "Huomaa";
				ExportListOrderFee.strStandard_TableNote = "Huomaa";
				ExportListOrderFee.strStandard_Email = "Sähköposti";
				ExportListOrderFee.strStandard_EmailTemplate = "Sähköpostimalli";
				ExportListOrderFee.strStandard_NewName = "---Uusi---";
				ExportListOrderFee.strStandard_Search = "Haku";
				ExportListOrderFee.strStandard_PrimaryConnection = "#Primäärinen yhteys#";
				ExportListOrderFee.strStandard_Company = "Yritys";
				ExportListOrderFee.strStandard_OurReference = "Referenssimme";
				ExportListOrderFee.strStandard_YourReference = "Viitisi";
				ExportListOrderFee.strStandard_Verification = "Vahvistus";
				ExportListOrderFee.strStandard_SearchString = "Etsi ...";
				ExportListOrderFee.strStandard_Terminated = "Peruutettu";
				ExportListOrderFee.strStandard_StockTransaction = "Tapahtuma";
				ExportListOrderFee.strStandard_Custom = "Mukautettu";
				ExportListOrderFee.strStandard_Files = "Tiedostot";
				ExportListOrderFee.strStandard_TextDocument = "Tekstitiedosto";
				ExportListOrderFee.strStandard_PrintedFile = "Luotu";
				ExportListOrderFee.strStandard_StoredFileDatabase = "Tallennettu tietokantaan";
				ExportListOrderFee.strStandard_StoredFileDirectory = "Tallennettu tiedostojärjestelmä";
				ExportListOrderFee.strStandard_CreatedFiles = "Luotu tiedosto";
				ExportListOrderFee.strStandard_None = "---Ei mitään---";
			}
			else
			{
				ExportListOrderFee.strStandard_CustomerName = "Kundnamn";
				ExportListOrderFee.strStandard_CustomerNumber = "Kundnummer";
				ExportListOrderFee.strStandard_OrgNr = "Organisationsnummer";
				ExportListOrderFee.strStandard_Order = "Order";
				ExportListOrderFee.strStandard_OrderAgreement = "Avtalsorder";
				ExportListOrderFee.strStandard_OrderService = "Produktorder";
				ExportListOrderFee.strStandard_OrderFee = "Avgift";
				ExportListOrderFee.strStandard_Bill = "Faktura";
				ExportListOrderFee.strStandard_BillRemind = "Påminnelse";
				ExportListOrderFee.strStandard_CreditBill = "Kreditfaktura";
				ExportListOrderFee.strStandard_Payment = "Inbetalning";
				ExportListOrderFee.strStandard_Customer = "Kund";
				ExportListOrderFee.strStandard_OCRfile = "OCR-fil";
				ExportListOrderFee.strStandard_All = "Alla";
				ExportListOrderFee.strStandard_Yes = "Ja";
				ExportListOrderFee.strStandard_No = "Nej";
				ExportListOrderFee.strStandard_UnknownFormat = "Ogiltigt format";
				ExportListOrderFee.strStandard_Message = "Meddelande";
				ExportListOrderFee.strStandard_ErrorMessage = "Felmeddelande";
				ExportListOrderFee.strStandard_QuestionMessage = "Förfrågan";
				ExportListOrderFee.strStandard_CouldNotFindAny = "Fann inga";
				ExportListOrderFee.strStandard_ThatMatchesCriteria = "utifrån valda kriteria";
				ExportListOrderFee.strStandard_Bills = "Fakturor";
				ExportListOrderFee.strStandard_BillReminds = "Påminnelser";
				ExportListOrderFee.strStandard_CreditBills = "Kreditfakturor";
				ExportListOrderFee.strStandard_Document = "Dokument";
				ExportListOrderFee.strStandard_Documents = "Dokument";
				ExportListOrderFee.strStandard_DocumentAgreement = "Avtalsdokument";
				ExportListOrderFee.strStandard_DocumentsAgreement = "Avtalsdokument";
				ExportListOrderFee.strStandard_DocumentCustomer = "Kunddokument";
				ExportListOrderFee.strStandard_DocumentsCustomer = "Kunddokument";
				ExportListOrderFee.strStandard_DocumentCancel = "Uppsägningsbekräftelse";
				ExportListOrderFee.strStandard_DocumentsCancel = "Uppsägningsbekräftelser";
				ExportListOrderFee.strStandard_Offer = "Offert / Order";
				ExportListOrderFee.strStandard_Offers = "Offerter / Order";
				ExportListOrderFee.strStandard_Template = "Artikel";
				ExportListOrderFee.strStandard_TemplateService = "Produktartikel";
				ExportListOrderFee.strStandard_TemplateAgreement = "Avtalsartikel";
				ExportListOrderFee.strStandard_TemplateFee = "Avgiftsartikel";
				ExportListOrderFee.strStandard_CancelConfirm = "Uppsägningsbekräftelse";
				ExportListOrderFee.strStandard_Ticket = "Ärende";
				ExportListOrderFee.strStandard_Tickets = "Ärenden";
				ExportListOrderFee.strStandard_Note = "Ärendenotering";
				ExportListOrderFee.strStandard_TableNote = "Notering";
				ExportListOrderFee.strStandard_Email = "E-post";
				ExportListOrderFee.strStandard_EmailTemplate = "E-postmall";
				ExportListOrderFee.strStandard_NewName = "--Ny--";
				ExportListOrderFee.strStandard_Search = "Sök";
				ExportListOrderFee.strStandard_PrimaryConnection = "#Primär anslutning#";
				ExportListOrderFee.strStandard_Company = "Företag";
				ExportListOrderFee.strStandard_OurReference = "Vår referens";
				ExportListOrderFee.strStandard_YourReference = "Er referens";
				ExportListOrderFee.strStandard_Verification = "Verifikation";
				ExportListOrderFee.strStandard_SearchString = "Sök...";
				ExportListOrderFee.strStandard_Terminated = "Makulerad";
				ExportListOrderFee.strStandard_StockTransaction = "Manuell";
				ExportListOrderFee.strStandard_Custom = "Egen";
				ExportListOrderFee.strStandard_Files = "Filer";
				ExportListOrderFee.strStandard_TextDocument = "Textdokument";
				ExportListOrderFee.strStandard_PrintedFile = "Skapad";
				ExportListOrderFee.strStandard_StoredFileDatabase = "Lagrad i databas";
				ExportListOrderFee.strStandard_StoredFileDirectory = "Lagrad på filsystem";
				ExportListOrderFee.strStandard_CreatedFiles = "Skapade filer";
				ExportListOrderFee.strStandard_None = "--Ingen--";
			}
			// The table list has exactly 49 entries, indices 0 to 48, and every assignment below
			// uses fixed indices. The size, the order of Name values and the indices in the
			// ShowName blocks must change together. Otherwise a display name lands on the wrong
			// table, or an index past 48 throws IndexOutOfRangeException.
			ExportListOrderFee.MainDatabaseTables[] array = new ExportListOrderFee.MainDatabaseTables[49];
			ExportListOrderFee.mainDatabaseTable = array;
			int num = 0;
			// This is a guarded do-while and works like a plain for loop. It creates an object in
			// every slot so the Name and ShowName assignments below never hit a null element. With
			// a zero-length array the body would not run at all.
			if (num < array.Length)
			{
				do
				{
					ExportListOrderFee.mainDatabaseTable[num] = new ExportListOrderFee.MainDatabaseTables();
					num = num + 1;
				}
				while (num < ExportListOrderFee.mainDatabaseTable.Length);
			}
			// Names are in alphabetical order except Offer, which is appended last at index 48.
			// Adding new tables at the end keeps every existing index valid. Inserting one in
			// alphabetical order would shift all later indices.
			ExportListOrderFee.mainDatabaseTable[0].Name = "AgreementPost";
			ExportListOrderFee.mainDatabaseTable[1].Name = "Bill";
			ExportListOrderFee.mainDatabaseTable[2].Name = "BillRemind";
			ExportListOrderFee.mainDatabaseTable[3].Name = "Campaign";
			ExportListOrderFee.mainDatabaseTable[4].Name = "Company";
			ExportListOrderFee.mainDatabaseTable[5].Name = "CreditAgreementPost";
			ExportListOrderFee.mainDatabaseTable[6].Name = "CreditBill";
			ExportListOrderFee.mainDatabaseTable[7].Name = "CreditFeePost";
			ExportListOrderFee.mainDatabaseTable[8].Name = "CreditServicePost";
			ExportListOrderFee.mainDatabaseTable[9].Name = "Customer";
			ExportListOrderFee.mainDatabaseTable[10].Name = "CustomerGroup";
			ExportListOrderFee.mainDatabaseTable[11].Name = "CustomerGroupPost";
			ExportListOrderFee.mainDatabaseTable[12].Name = "CustomerTransaction";
			ExportListOrderFee.mainDatabaseTable[13].Name = "DocumentAgreement";
			ExportListOrderFee.mainDatabaseTable[14].Name = "DocumentAgreementPost";
			ExportListOrderFee.mainDatabaseTable[15].Name = "DocumentCancel";
			ExportListOrderFee.mainDatabaseTable[16].Name = "DocumentCancelPost";
			ExportListOrderFee.mainDatabaseTable[17].Name = "DocumentCustomer";
			ExportListOrderFee.mainDatabaseTable[18].Name = "FeePost";
			ExportListOrderFee.mainDatabaseTable[19].Name = "FileLink";
			ExportListOrderFee.mainDatabaseTable[20].Name = "Log";
			ExportListOrderFee.mainDatabaseTable[21].Name = "Note";
			ExportListOrderFee.mainDatabaseTable[22].Name = "OCRfile";
			ExportListOrderFee.mainDatabaseTable[23].Name = "OCRProfile";
			ExportListOrderFee.mainDatabaseTable[24].Name = "OCRProfileCompany";
			ExportListOrderFee.mainDatabaseTable[25].Name = "OCRProfileCurrency";
			ExportListOrderFee.mainDatabaseTable[26].Name = "OrderAgreement";
			ExportListOrderFee.mainDatabaseTable[27].Name = "OrderFee";
			ExportListOrderFee.mainDatabaseTable[28].Name = "OrderService";
			ExportListOrderFee.mainDatabaseTable[29].Name = "OurReference";
			ExportListOrderFee.mainDatabaseTable[30].Name = "Payment";
			ExportListOrderFee.mainDatabaseTable[31].Name = "SearchOrderAgreement";
			ExportListOrderFee.mainDatabaseTable[32].Name = "SearchOrderAgreementResult";
			ExportListOrderFee.mainDatabaseTable[33].Name = "ServicePost";
			ExportListOrderFee.mainDatabaseTable[34].Name = "SqlTransactionLog";
			ExportListOrderFee.mainDatabaseTable[35].Name = "Supplier";
			ExportListOrderFee.mainDatabaseTable[36].Name = "TableNote";
			ExportListOrderFee.mainDatabaseTable[37].Name = "TemplateAgreement";
			ExportListOrderFee.mainDatabaseTable[38].Name = "TemplateFee";
			ExportListOrderFee.mainDatabaseTable[39].Name = "TemplateService";
			ExportListOrderFee.mainDatabaseTable[40].Name = "Ticket";
			ExportListOrderFee.mainDatabaseTable[41].Name = "Vat";
			ExportListOrderFee.mainDatabaseTable[42].Name = "Verification";
			ExportListOrderFee.mainDatabaseTable[43].Name = "VerificationAccount";
			ExportListOrderFee.mainDatabaseTable[44].Name = "VerificationPost";
			ExportListOrderFee.mainDatabaseTable[45].Name = "VerificationTemplate";
			ExportListOrderFee.mainDatabaseTable[46].Name = "VerificationTemplatePost";
			ExportListOrderFee.mainDatabaseTable[47].Name = "YourReference";
			ExportListOrderFee.mainDatabaseTable[48].Name = "Offer";
			// These display names copy the label strings as they stand at this moment. If a
			// strStandard_ field is changed later, for example after switching language, ShowName
			// keeps the old text until this method runs again. Entries not listed here get their
			// ShowName from the language blocks below.
			ExportListOrderFee.mainDatabaseTable[1].ShowName = ExportListOrderFee.strStandard_Bill;
			ExportListOrderFee.mainDatabaseTable[2].ShowName = ExportListOrderFee.strStandard_BillRemind;
			ExportListOrderFee.mainDatabaseTable[4].ShowName = ExportListOrderFee.strStandard_Company;
			ExportListOrderFee.mainDatabaseTable[6].ShowName = ExportListOrderFee.strStandard_CreditBill;
			ExportListOrderFee.mainDatabaseTable[9].ShowName = ExportListOrderFee.strStandard_Customer;
			ExportListOrderFee.mainDatabaseTable[13].ShowName = ExportListOrderFee.strStandard_DocumentAgreement;
			ExportListOrderFee.mainDatabaseTable[15].ShowName = ExportListOrderFee.strStandard_DocumentCancel;
			ExportListOrderFee.mainDatabaseTable[17].ShowName = ExportListOrderFee.strStandard_DocumentCustomer;
			ExportListOrderFee.mainDatabaseTable[22].ShowName = ExportListOrderFee.strStandard_OCRfile;
			ExportListOrderFee.mainDatabaseTable[26].ShowName = ExportListOrderFee.strStandard_OrderAgreement;
			ExportListOrderFee.mainDatabaseTable[27].ShowName = ExportListOrderFee.strStandard_OrderFee;
			ExportListOrderFee.mainDatabaseTable[28].ShowName = ExportListOrderFee.strStandard_OrderService;
			ExportListOrderFee.mainDatabaseTable[29].ShowName = ExportListOrderFee.strStandard_OurReference;
			ExportListOrderFee.mainDatabaseTable[30].ShowName = ExportListOrderFee.strStandard_Payment;
			ExportListOrderFee.mainDatabaseTable[36].ShowName = ExportListOrderFee.strStandard_TableNote;
			ExportListOrderFee.mainDatabaseTable[37].ShowName = ExportListOrderFee.strStandard_TemplateAgreement;
			ExportListOrderFee.mainDatabaseTable[38].ShowName = ExportListOrderFee.strStandard_TemplateFee;
			ExportListOrderFee.mainDatabaseTable[39].ShowName = ExportListOrderFee.strStandard_TemplateService;
			ExportListOrderFee.mainDatabaseTable[40].ShowName = ExportListOrderFee.strStandard_Ticket;
			ExportListOrderFee.mainDatabaseTable[42].ShowName = ExportListOrderFee.strStandard_Verification;
			ExportListOrderFee.mainDatabaseTable[47].ShowName = ExportListOrderFee.strStandard_YourReference;
			ExportListOrderFee.mainDatabaseTable[48].ShowName = ExportListOrderFee.strStandard_Offer;
			// Tables without a shared label get a fixed display name per language. Each language
			// block ends with return, so exactly one block runs. Any code other than the four
			// tested here falls through to the last block. Name never changes with language; only
			// ShowName does.
			if (ExportListOrderFee.selectedLanguage == "en")
			{
				ExportListOrderFee.mainDatabaseTable[0].ShowName = "Contract item";
				// ShowName is not unique. Indices 5, 7 and 8 share one text, as do 18 and 33, and
				// 24 and 25, in every language. Use Name, not ShowName, to identify a table.
				ExportListOrderFee.mainDatabaseTable[3].ShowName = "Campaign";
				ExportListOrderFee.mainDatabaseTable[5].ShowName = "Credit invoice item";
				ExportListOrderFee.mainDatabaseTable[7].ShowName = "Credit invoice item";
				ExportListOrderFee.mainDatabaseTable[8].ShowName = "Credit invoice item";
				ExportListOrderFee.mainDatabaseTable[10].ShowName = "Customer group";
				ExportListOrderFee.mainDatabaseTable[11].ShowName = "Customer group item";
				ExportListOrderFee.mainDatabaseTable[12].ShowName = "Customer transaction";
				ExportListOrderFee.mainDatabaseTable[14].ShowName = "Contract document item";
				ExportListOrderFee.mainDatabaseTable[16].ShowName = "Termination document item";
				ExportListOrderFee.mainDatabaseTable[18].ShowName = "Invoice item";
				ExportListOrderFee.mainDatabaseTable[19].ShowName = "File path";
				ExportListOrderFee.mainDatabaseTable[20].ShowName = "Log";
				ExportListOrderFee.mainDatabaseTable[21].ShowName = "Ticket note";
				ExportListOrderFee.mainDatabaseTable[23].ShowName = "OCR profile";
				ExportListOrderFee.mainDatabaseTable[24].ShowName = "OCR profile item";
				ExportListOrderFee.mainDatabaseTable[25].ShowName = "OCR Profile item";
				ExportListOrderFee.mainDatabaseTable[31].ShowName = "Search profile";
				ExportListOrderFee.mainDatabaseTable[32].ShowName = "Search results";
				ExportListOrderFee.mainDatabaseTable[33].ShowName = "Invoice item";
				ExportListOrderFee.mainDatabaseTable[34].ShowName = "Database log";
				ExportListOrderFee.mainDatabaseTable[35].ShowName = "Supplier";
				ExportListOrderFee.mainDatabaseTable[41].ShowName = "VAT";
				ExportListOrderFee.mainDatabaseTable[43].ShowName = "Account";
				ExportListOrderFee.mainDatabaseTable[44].ShowName = "Verification item";
				ExportListOrderFee.mainDatabaseTable[45].ShowName = "Verification template";
				ExportListOrderFee.mainDatabaseTable[46].ShowName = "Verification template item";
				return;
			}
			if (ExportListOrderFee.selectedLanguage == "no")
			{
				ExportListOrderFee.mainDatabaseTable[0].ShowName = "Avtaleoppføring";
				ExportListOrderFee.mainDatabaseTable[3].ShowName = "Kampanje";
				ExportListOrderFee.mainDatabaseTable[5].ShowName = "Kredittfakturaoppføring";
				ExportListOrderFee.mainDatabaseTable[7].ShowName = "Kredittfakturaoppføring";
				ExportListOrderFee.mainDatabaseTable[8].ShowName = "Kredittfakturaoppføring";
				ExportListOrderFee.mainDatabaseTable[10].ShowName = "Klientgruppe";
				ExportListOrderFee.mainDatabaseTable[11].ShowName = "Kundegruppereferanse";
				ExportListOrderFee.mainDatabaseTable[12].ShowName = "Kundetransaksjon";
				ExportListOrderFee.mainDatabaseTable[14].ShowName = "Avtaledokumentreferanse";
				ExportListOrderFee.mainDatabaseTable[16].ShowName = "Oppsigelsebekreftelsereferanse";
				ExportListOrderFee.mainDatabaseTable[18].ShowName = "Fakturaoppføring";
				ExportListOrderFee.mainDatabaseTable[19].ShowName = "Filbane";
				ExportListOrderFee.mainDatabaseTable[20].ShowName = "Logg";
				ExportListOrderFee.mainDatabaseTable[21].ShowName = "Saksnotat";
				ExportListOrderFee.mainDatabaseTable[23].ShowName = "OCR-profil";
				ExportListOrderFee.mainDatabaseTable[24].ShowName = "OCR-profilreferanse";
				ExportListOrderFee.mainDatabaseTable[25].ShowName = "OCR-profilreferanse";
				ExportListOrderFee.mainDatabaseTable[31].ShowName = "Søkprofil";
				ExportListOrderFee.mainDatabaseTable[32].ShowName = "Søkeresultater";
				ExportListOrderFee.mainDatabaseTable[33].ShowName = "Fakturaoppføring";
				ExportListOrderFee.mainDatabaseTable[34].ShowName = "Databaselogg";
				ExportListOrderFee.mainDatabaseTable[35].ShowName = "Leverandør";
				ExportListOrderFee.mainDatabaseTable[41].ShowName = "MVA";
				ExportListOrderFee.mainDatabaseTable[43].ShowName = "Bokføringskonto";
				ExportListOrderFee.mainDatabaseTable[44].ShowName = "Verifikasjonsreferanse";
				ExportListOrderFee.mainDatabaseTable[45].ShowName = "Verifikasjonsmal";
				ExportListOrderFee.mainDatabaseTable[46].ShowName = "Verifikasjonsmalreferanse";
				return;
			}
			if (ExportListOrderFee.selectedLanguage == "de")
			{
				ExportListOrderFee.mainDatabaseTable[0].ShowName = "Kontraktselement";
				ExportListOrderFee.mainDatabaseTable[3].ShowName = "Kampagne";
				ExportListOrderFee.mainDatabaseTable[5].ShowName = "Kreditfakturaelement";
				ExportListOrderFee.mainDatabaseTable[7].ShowName = "Kreditfakturaelement";
				ExportListOrderFee.mainDatabaseTable[8].ShowName = "Kreditfakturaelement";
				ExportListOrderFee.mainDatabaseTable[10].ShowName = "Kundegruppe";
				ExportListOrderFee.mainDatabaseTable[11].ShowName = "Kundegruppereferance";
				ExportListOrderFee.mainDatabaseTable[12].ShowName = "Kundetransaktion";
				ExportListOrderFee.mainDatabaseTable[14].ShowName = "Avtaledokumentreference";
				ExportListOrderFee.mainDatabaseTable[16].ShowName = "Opsigelsebekræftelsereference";
				ExportListOrderFee.mainDatabaseTable[18].ShowName = "Fakturaelement";
				ExportListOrderFee.mainDatabaseTable[19].ShowName = "Filsti";
				ExportListOrderFee.mainDatabaseTable[20].ShowName = "Log";
				ExportListOrderFee.mainDatabaseTable[21].ShowName = "Sag note";
				ExportListOrderFee.mainDatabaseTable[23].ShowName = "OCR-profil";
				ExportListOrderFee.mainDatabaseTable[24].ShowName = "OCR-profilreference";
				ExportListOrderFee.mainDatabaseTable[25].ShowName = "OCR-profilreference";
				ExportListOrderFee.mainDatabaseTable[31].ShowName = "Søgeprofil";
				ExportListOrderFee.mainDatabaseTable[32].ShowName = "Søgeresultater";
				ExportListOrderFee.mainDatabaseTable[33].ShowName = "Fakturaelement";
				ExportListOrderFee.mainDatabaseTable[34].ShowName = "Databaselog";
				ExportListOrderFee.mainDatabaseTable[35].ShowName = "Leverandør";
				ExportListOrderFee.mainDatabaseTable[41].ShowName = "Moms";
				ExportListOrderFee.mainDatabaseTable[43].ShowName = "Konto";
				ExportListOrderFee.mainDatabaseTable[44].ShowName = "Verifikationsreference";
				ExportListOrderFee.mainDatabaseTable[45].ShowName = "Verifikationsskabelon";
				ExportListOrderFee.mainDatabaseTable[46].ShowName = "Verifikationsskabelonreference";
				return;
			}
			if (ExportListOrderFee.selectedLanguage == "fi")
			{
				ExportListOrderFee.mainDatabaseTable[0].ShowName = "Sopimusosa";
				ExportListOrderFee.mainDatabaseTable[3].ShowName = "Kampanja";
				ExportListOrderFee.mainDatabaseTable[5].ShowName = "Luotto laskuerä";
				ExportListOrderFee.mainDatabaseTable[7].ShowName = "Luotto laskuerä";
				ExportListOrderFee.mainDatabaseTable[8].ShowName = "Luotto laskuerä";
				ExportListOrderFee.mainDatabaseTable[10].ShowName = "Asiakasryhmä";
				ExportListOrderFee.mainDatabaseTable[11].ShowName = "Asiakasryhmän kohde";
				ExportListOrderFee.mainDatabaseTable[12].ShowName = "Asiakkaan tapahtuma";
				ExportListOrderFee.mainDatabaseTable[14].ShowName = "Sopimusasiakirjan kohde";
				ExportListOrderFee.mainDatabaseTable[16].ShowName = "Lopetusasiakirjan kohde";
				ExportListOrderFee.mainDatabaseTable[18].ShowName = "Laskuosa";
				ExportListOrderFee.mainDatabaseTable[19].ShowName = "Tiedostopolku";
				ExportListOrderFee.mainDatabaseTable[20].ShowName = "Kirjaudu";
				ExportListOrderFee.mainDatabaseTable[21].ShowName = "Lipputiedot";
				ExportListOrderFee.mainDatabaseTable[23].ShowName = "OCR-profiili";
				ExportListOrderFee.mainDatabaseTable[24].ShowName = "OCR-profiilin kohde";
				ExportListOrderFee.mainDatabaseTable[25].ShowName = "OCR-profiilin kohde";
				ExportListOrderFee.mainDatabaseTable[31].ShowName = "Etsi profiili";
				ExportListOrderFee.mainDatabaseTable[32].ShowName = "Hakutulokset";
				ExportListOrderFee.mainDatabaseTable[33].ShowName = "Laskun kohde";
				ExportListOrderFee.mainDatabaseTable[34].ShowName = "Tietokantalogi";
				ExportListOrderFee.mainDatabaseTable[35].ShowName = "Toimittaja";
				ExportListOrderFee.mainDatabaseTable[41].ShowName = "ALV";
				ExportListOrderFee.mainDatabaseTable[43].ShowName = "Tili";
				ExportListOrderFee.mainDatabaseTable[44].ShowName = "Vahvistuskoodi";
				ExportListOrderFee.mainDatabaseTable[45].ShowName = "Vertailumalli";
				ExportListOrderFee.mainDatabaseTable[46].ShowName = "Vertailumallin kohde";
				return;
			}
			// This is the default block, reached for every language code not tested above. It
			// needs no return because the method ends here.
			ExportListOrderFee.mainDatabaseTable[0].ShowName = "Avtalspost";
			ExportListOrderFee.mainDatabaseTable[3].ShowName = "Kampanj";
			ExportListOrderFee.mainDatabaseTable[5].ShowName = "Kreditfakturapost";
			ExportListOrderFee.mainDatabaseTable[7].ShowName = "Kreditfakturapost";
			ExportListOrderFee.mainDatabaseTable[8].ShowName = "Kreditfakturapost";
			ExportListOrderFee.mainDatabaseTable[10].ShowName = "Kundgrupp";
			ExportListOrderFee.mainDatabaseTable[11].ShowName = "Kundgruppspost";
			ExportListOrderFee.mainDatabaseTable[12].ShowName = "Kundtransaktion";
			ExportListOrderFee.mainDatabaseTable[14].ShowName = "Avtalsdokumentspost";
			ExportListOrderFee.mainDatabaseTable[16].ShowName = "Uppsägningsbekräftelsespost";
			ExportListOrderFee.mainDatabaseTable[18].ShowName = "Fakturapost";
			ExportListOrderFee.mainDatabaseTable[19].ShowName = "Fillänk";
			ExportListOrderFee.mainDatabaseTable[20].ShowName = "Logg";
			ExportListOrderFee.mainDatabaseTable[21].ShowName = "Ärendenotering";
			ExportListOrderFee.mainDatabaseTable[23].ShowName = "OCR Profil";
			ExportListOrderFee.mainDatabaseTable[24].ShowName = "OCR Profilspost";
			ExportListOrderFee.mainDatabaseTable[25].ShowName = "OCR Profilspost";
			ExportListOrderFee.mainDatabaseTable[31].ShowName = "Sökprofil";
			ExportListOrderFee.mainDatabaseTable[32].ShowName = "Sökresultat";
			ExportListOrderFee.mainDatabaseTable[33].ShowName = "Fakturapost";
			ExportListOrderFee.mainDatabaseTable[34].ShowName = "Databaslogg";
			ExportListOrderFee.mainDatabaseTable[35].ShowName = "Leverantör";
			ExportListOrderFee.mainDatabaseTable[41].ShowName = "Moms";
			ExportListOrderFee.mainDatabaseTable[43].ShowName = "Bokföringskonto";
			ExportListOrderFee.mainDatabaseTable[44].ShowName = "Verifikationspost";
			ExportListOrderFee.mainDatabaseTable[45].ShowName = "Verifikationsmall";
			ExportListOrderFee.mainDatabaseTable[46].ShowName = "Verifikationsmallspost";
		}
	}
}
