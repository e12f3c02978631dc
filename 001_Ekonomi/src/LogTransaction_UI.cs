/*
 * Builds, on the form's first load, the language-dependent lookup data that the LogTransaction
 * form's table and type choices are made from. It picks one of five label sets from
 * selectedLanguage. It then fills a 34-entry table array, where each entry pairs a database table
 * name and up to six result column names with their shown labels and an open-ended SELECT that
 * stops at WHERE or a trailing AND. The shown names of those entries fill comboBoxTable. A second
 * set of localized labels for transaction kinds fills transactionType and comboBoxType, and both
 * combo boxes are then sorted. Only after all of this are the form's loading, resizing and
 * value-checking methods called, so they run on complete data.
 */
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class LogTransaction : Form
	{
		/// <summary>
		/// Must run only once per form instance. The combo boxes below are only appended to and
		/// never cleared, so a second run would list every choice twice, and the state fields set
		/// at the top would be reset again.
		/// </summary>
		private void LoadAtFirstRun()
		{
			// boolLoadFinished is set before DeclareCommonParameters runs, while the five fields
			// after it are set afterwards. So for those five fields, whatever
			// DeclareCommonParameters may have assigned is overwritten by the values here.
			boolLoadFinished = true;
			DeclareCommonParameters();

			// currentLogTransaction starts as an empty string rather than null, so code that
			// compares or concatenates it has a valid string from the start.
			formOpen = false;
			currentColumn = 0;
			currentSortAscending = true;
			currentLogTransaction = "";
			boolChangeText = true;


			// These 29 labels are locals used only in this method. Other strStandard_ names used
			// below, such as strStandard_Customer, strStandard_OrgNr and strStandard_CustomerName,
			// are not declared here and are read from the class as each table entry is built.
			// Every local must be assigned in every language branch, or the compiler rejects their
			// later use as unassigned.
			string strStandard_Name;
			string strStandard_Number;
			string strStandard_OrderNumber;
			string strStandard_ProductNumber;
			string strStandard_ProductName;
			string strStandard_BillNumber;
			string strStandard_Date;
			string strStandard_Reference;
			string strStandard_Amount;
			string strStandard_Currency;
			string strStandard_ToAccount;
			string strStandard_Payments;
			string strStandard_Text;
			string strStandard_PeriodStart;
			string strStandard_PeriodEnd;
			string strStandard_From;
			string strStandard_To;
			string strStandard_Subject;
			string strStandard_PrintLabel;
			string strStandard_TextDocument;
			string strStandard_VerificationYear;
			string strStandard_VerificationTemplate;
			string strStandard_VerificationAccount;
			string strStandard_Supplier;
			string strStandard_SearchOrderAgreement;
			string strStandard_CustomerTransaction;
			string strStandard_CustomerGroup;
			string strStandard_Campaign;
			string strStandard_OCRfile;
			// The language test is an exact, case-sensitive string match. "en", "no", "de" and
			// "fi" each get their own labels, while any other value, including null or "EN", falls
			// through to the final else branch.
			if (selectedLanguage == "en")
			{
				strStandard_Name = "Name";
				strStandard_Number = "Number";
				strStandard_OrderNumber = "Order numner";
				strStandard_ProductNumber = "Product numner";
				strStandard_ProductName = "Product name";
				strStandard_BillNumber = "Invoice number";
				strStandard_Date = "Date";
				strStandard_Reference = "Reference";
				strStandard_Amount = "Amount";
				strStandard_Currency = "Currency";
				strStandard_ToAccount = "To account";
				strStandard_Payments = "Payments";
				strStandard_Text = "Text";
				strStandard_PeriodStart = "Period start";
				strStandard_PeriodEnd = "Period end";
				strStandard_From = "From";
				strStandard_To = "To";
				strStandard_Subject = "Subject";
				strStandard_PrintLabel = "Label template";
				strStandard_TextDocument = "Text document template";
				strStandard_VerificationYear = "Accounting year";
				strStandard_VerificationTemplate = "Verification template";
				strStandard_VerificationAccount = "Account";
				strStandard_Supplier = "Supplier";
				strStandard_SearchOrderAgreement = "Search template";
				strStandard_CustomerTransaction = "Customer transaction";
				strStandard_CustomerGroup = "Customer group";
				strStandard_Campaign = "Campaign";
				strStandard_OCRfile = "OCR file";
			}
			else
				if (selectedLanguage == "no")
			{
				strStandard_Name = "Navn";
				strStandard_Number = "Nummer";
				strStandard_OrderNumber = "Ordrenummer";
				strStandard_ProductNumber = "Produktnummer";
				strStandard_ProductName = "Produktnavn";
				strStandard_BillNumber = "Fakturanummer";
				strStandard_Date = "Dato";
				strStandard_Reference = "Referanse";
				strStandard_Amount = "Beløp";
				strStandard_Currency = "Valuta";
				strStandard_ToAccount = "Til konto";
				strStandard_Payments = "Betalinger";
				strStandard_Text = "Tekst";
				strStandard_PeriodStart = "Periodestart";
				strStandard_PeriodEnd = "Periodeslutt";
				strStandard_From = "Fra";
				strStandard_To = "Til";
				strStandard_Subject = "Emne";
				strStandard_PrintLabel = "Etikettmal";
				strStandard_TextDocument = "Tekstdokumentmal";
				strStandard_VerificationYear = "Bokføringsår";
				strStandard_VerificationTemplate = "Verifikasjonsmal";
				strStandard_VerificationAccount = "Bokføringskonto";
				strStandard_Supplier = "Leverandør";
				strStandard_SearchOrderAgreement = "Søkmal";
				strStandard_CustomerTransaction = "Kundetransaksjon";
				strStandard_CustomerGroup = "Kundegrupp";
				strStandard_Campaign = "Kampanje";
				strStandard_OCRfile = "OCR fil";
			}
			else
				if (selectedLanguage == "de")
			{
				strStandard_Name = "Navn";
				strStandard_Number = "Nummer";
				strStandard_OrderNumber = "Ordrenummer";
				strStandard_ProductNumber = "Produktnummer";
				strStandard_ProductName = "Produktnavn";
				strStandard_BillNumber = "Fakturanummer";
				strStandard_Date = "Dato";
				strStandard_Reference = "Referanse";
				strStandard_Amount = "Beløb";
				strStandard_Currency = "Valuta";
				strStandard_ToAccount = "Til konto";
				strStandard_Payments = "Betalinger";
				strStandard_Text = "Tekst";
				strStandard_PeriodStart = "Periodestart";
				strStandard_PeriodEnd = "Periodeslut";
				strStandard_From = "Fra";
				strStandard_To = "Til";
				strStandard_Subject = "Emne";
				strStandard_PrintLabel = "Etiketskabelon";
				strStandard_TextDocument = "Tekstdokumentskabelon";
				strStandard_VerificationYear = "Bogføringsår";
				strStandard_VerificationTemplate = "Verifikationskabelon";
				strStandard_VerificationAccount = "Bogføringskonto";
				strStandard_Supplier = "Leverandør";
				strStandard_SearchOrderAgreement = "Søgskabelon";
				strStandard_CustomerTransaction = "Kundetransaktion";
				strStandard_CustomerGroup = "Kundegrupp";
				strStandard_Campaign = "Kampagne";
				strStandard_OCRfile = "OCR fil";
			}
			else
				if (selectedLanguage == "fi")
			{
				strStandard_Name = "Nimi";
				strStandard_Number = "Numero";
				strStandard_OrderNumber = "Tilausnumerot";
				strStandard_ProductNumber = "Tuotenumerot";
				strStandard_ProductName = "Tuotenimi";
				strStandard_BillNumber = "Laskun numero";
				strStandard_Date = "Päivämäärä";
				strStandard_Reference = "Viite";
				strStandard_Amount = "Määrä";
				strStandard_Currency = "Valuutta";
				strStandard_ToAccount = "Tilille";
				strStandard_Payments = "Maksut";
				strStandard_Text = "Teksti";
				strStandard_PeriodStart = "Ajanjakso alkaa";
				strStandard_PeriodEnd = "Ajanjakso päättyy";
				strStandard_From = "Alkaen";
				strStandard_To = "Että";
				strStandard_Subject = "Aihe";
				strStandard_PrintLabel = "Etikettimalleja";
				strStandard_TextDocument = "Tekstidokumenttimalli";
				strStandard_VerificationYear = "Tilikausi";
				strStandard_VerificationTemplate = "Vahvistusmalli";
				strStandard_VerificationAccount = "Tili";
				strStandard_Supplier = "Toimittaja";
				strStandard_SearchOrderAgreement = "Hakumalli";
				strStandard_CustomerTransaction = "Asiakastoimi";
				strStandard_CustomerGroup = "Asiakasryhmä";
				strStandard_Campaign = "Kampanja";
				strStandard_OCRfile = "OCR-tiedosto";
			}
			else
			{
				// This is the default label set, used whenever selectedLanguage matched none of
				// the four tests above.
				strStandard_Name = "Namn";
				strStandard_Number = "Nummer";
				strStandard_OrderNumber = "Ordernummer";
				strStandard_ProductNumber = "Produktnummer";
				strStandard_ProductName = "Produktnamn";
				strStandard_BillNumber = "Fakturanummer";
				strStandard_Date = "Datum";
				strStandard_Reference = "Referens";
				strStandard_Amount = "Belopp";
				strStandard_Currency = "Valuta";
				strStandard_ToAccount = "Till konto";
				strStandard_Payments = "Inbetalningar";
				strStandard_Text = "Text";
				strStandard_PeriodStart = "Periodstart";
				strStandard_PeriodEnd = "Periodslut";
				strStandard_From = "Från";
				strStandard_To = "Till";
				strStandard_Subject = "Ämne";
				strStandard_PrintLabel = "Etikettmall";
				strStandard_TextDocument = "Textdokumentmall";
				strStandard_VerificationYear = "Bokföringsår";
				strStandard_VerificationTemplate = "Verifikationsmall";
				strStandard_VerificationAccount = "Bokföringskonto";
				strStandard_Supplier = "Leverantör";
				strStandard_SearchOrderAgreement = "Sökmall";
				strStandard_CustomerTransaction = "Kundtransaktion";
				strStandard_CustomerGroup = "Kundgrupp";
				strStandard_Campaign = "Kampanj";
				strStandard_OCRfile = "OCR fil";
			}

			int index;
			// The array size is fixed at 34, and the blocks below fill indices 0 to 33 one by one.
			// Adding a table means raising this size and appending a new block; otherwise the new
			// index falls outside the array and throws IndexOutOfRangeException.
			table = new Tables[34];
			// Each slot gets its own new Tables() before any property is set, so no two indices
			// share one instance.
			for (index = 0; index < table.Length; index++)
			{
				table[index] = new Tables();
			}

			// Every entry follows one pattern. Name is the database table and ShowName its
			// localized label. Column1 to Column6 are result column names from SearchString,
			// ShowColumn1 to ShowColumn6 are their headers, and an empty string marks an unused
			// slot. Column n and ShowColumn n belong together, so changing one without the other
			// mislabels that column.
			table[0].Name = "Customer";
			table[0].ShowName = strStandard_Customer;
			table[0].Column1 = "CustomerNumber";
			table[0].Column2 = "OrganisationNumber";
			table[0].Column3 = "Name";
			table[0].Column4 = "";
			table[0].Column5 = "";
			table[0].Column6 = "";
			table[0].ShowColumn1 = strStandard_CustomerNumber;
			table[0].ShowColumn2 = strStandard_OrgNr;
			table[0].ShowColumn3 = strStandard_CustomerName;
			table[0].ShowColumn4 = "";
			table[0].ShowColumn5 = "";
			table[0].ShowColumn6 = "";
			// SearchString ends right after WHERE, so it only becomes a complete query once a
			// condition is appended. For example, appending "Customer.Name LIKE '%A%'" yields a
			// full SELECT over the Customer table.
			table[0].SearchString = "SELECT Customer.CustomerNumber, Customer.OrganisationNumber, Customer.Name FROM Customer WHERE ";

			// Entries 1 to 3 share one two-column shape, Number and Name, each read from its own
			// template table without a join.
			table[1].Name = "TemplateFee";
			table[1].ShowName = strStandard_TemplateFee;
			table[1].Column1 = "Number";
			table[1].Column2 = "Name";
			table[1].Column3 = "";
			table[1].Column4 = "";
			table[1].Column5 = "";
			table[1].Column6 = "";
			table[1].ShowColumn1 = strStandard_Number;
			table[1].ShowColumn2 = strStandard_Name;
			table[1].ShowColumn3 = "";
			table[1].ShowColumn4 = "";
			table[1].ShowColumn5 = "";
			table[1].ShowColumn6 = "";
			table[1].SearchString = "SELECT TemplateFee.Number, TemplateFee.Name FROM TemplateFee WHERE ";

			table[2].Name = "TemplateService";
			table[2].ShowName = strStandard_TemplateService;
			table[2].Column1 = "Number";
			table[2].Column2 = "Name";
			table[2].Column3 = "";
			table[2].Column4 = "";
			table[2].Column5 = "";
			table[2].Column6 = "";
			table[2].ShowColumn1 = strStandard_Number;
			table[2].ShowColumn2 = strStandard_Name;
			table[2].ShowColumn3 = "";
			table[2].ShowColumn4 = "";
			table[2].ShowColumn5 = "";
			table[2].ShowColumn6 = "";
			table[2].SearchString = "SELECT TemplateService.Number, TemplateService.Name FROM TemplateService WHERE ";

			table[3].Name = "TemplateAgreement";
			table[3].ShowName = strStandard_TemplateAgreement;
			table[3].Column1 = "Number";
			table[3].Column2 = "Name";
			table[3].Column3 = "";
			table[3].Column4 = "";
			table[3].Column5 = "";
			table[3].Column6 = "";
			table[3].ShowColumn1 = strStandard_Number;
			table[3].ShowColumn2 = strStandard_Name;
			table[3].ShowColumn3 = "";
			table[3].ShowColumn4 = "";
			table[3].ShowColumn5 = "";
			table[3].ShowColumn6 = "";
			table[3].SearchString = "SELECT TemplateAgreement.Number, TemplateAgreement.Name FROM TemplateAgreement WHERE ";

			// Order entries use all six column slots: the order number, the linked template's
			// product Number and Name, and three customer columns.
			table[4].Name = "OrderFee";
			table[4].ShowName = strStandard_OrderFee;
			table[4].Column1 = "OrderNumber";
			table[4].Column2 = "Number";
			table[4].Column3 = "Name";
			table[4].Column4 = "CustomerNumber";
			table[4].Column5 = "OrganisationNumber";
			table[4].Column6 = "CustomerName";
			table[4].ShowColumn1 = strStandard_OrderNumber;
			table[4].ShowColumn2 = strStandard_ProductNumber;
			table[4].ShowColumn3 = strStandard_ProductName;
			table[4].ShowColumn4 = strStandard_CustomerNumber;
			table[4].ShowColumn5 = strStandard_OrgNr;
			table[4].ShowColumn6 = strStandard_CustomerName;
			// The FROM list joins three tables through equality conditions in the WHERE clause and
			// ends with AND. An appended condition therefore narrows the joined rows instead of
			// replacing the join. Customer.Name is aliased CustomerName because TemplateFee.Name
			// is already returned as Name, so Column3 "Name" and Column6 "CustomerName" refer to
			// different result columns.
			table[4].SearchString = "SELECT OrderFee.OrderNumber, TemplateFee.Number, TemplateFee.Name, Customer.CustomerNumber, Customer.OrganisationNumber, Customer.Name AS 'CustomerName' FROM OrderFee, TemplateFee, Customer WHERE OrderFee.TemplateFeeID = TemplateFee.TemplateFeeID AND OrderFee.CustomerID = Customer.CustomerID AND ";

			// OrderService repeats the OrderFee shape, joined to its own template table and to
			// Customer, and OrderAgreement below does the same.
			table[5].Name = "OrderService";
			table[5].ShowName = strStandard_OrderService;
			table[5].Column1 = "OrderNumber";
			table[5].Column2 = "Number";
			table[5].Column3 = "Name";
			table[5].Column4 = "CustomerNumber";
			table[5].Column5 = "OrganisationNumber";
			table[5].Column6 = "CustomerName";
			table[5].ShowColumn1 = strStandard_OrderNumber;
			table[5].ShowColumn2 = strStandard_ProductNumber;
			table[5].ShowColumn3 = strStandard_ProductName;
			table[5].ShowColumn4 = strStandard_CustomerNumber;
			table[5].ShowColumn5 = strStandard_OrgNr;
			table[5].ShowColumn6 = strStandard_CustomerName;
			table[5].SearchString = "SELECT OrderService.OrderNumber, TemplateService.Number, TemplateService.Name, Customer.CustomerNumber, Customer.OrganisationNumber, Customer.Name AS 'CustomerName' FROM OrderService, TemplateService, Customer WHERE OrderService.TemplateServiceID = TemplateService.TemplateServiceID AND OrderService.CustomerID = Customer.CustomerID AND ";

			table[6].Name = "OrderAgreement";
			table[6].ShowName = strStandard_OrderAgreement;
			table[6].Column1 = "OrderNumber";
			table[6].Column2 = "Number";
			table[6].Column3 = "Name";
			table[6].Column4 = "CustomerNumber";
			table[6].Column5 = "OrganisationNumber";
			table[6].Column6 = "CustomerName";
			table[6].ShowColumn1 = strStandard_OrderNumber;
			table[6].ShowColumn2 = strStandard_ProductNumber;
			table[6].ShowColumn3 = strStandard_ProductName;
			table[6].ShowColumn4 = strStandard_CustomerNumber;
			table[6].ShowColumn5 = strStandard_OrgNr;
			table[6].ShowColumn6 = strStandard_CustomerName;
			table[6].SearchString = "SELECT OrderAgreement.OrderNumber, TemplateAgreement.Number, TemplateAgreement.Name, Customer.CustomerNumber, Customer.OrganisationNumber, Customer.Name AS 'CustomerName' FROM OrderAgreement, TemplateAgreement, Customer WHERE OrderAgreement.TemplateAgreementID = TemplateAgreement.TemplateAgreementID AND OrderAgreement.CustomerID = Customer.CustomerID AND ";

			// Bill has five used columns and one empty slot. Its query joins Bill to Customer on
			// CustomerID and, like the other joined queries, ends with AND.
			table[7].Name = "Bill";
			table[7].ShowName = strStandard_Bill;
			table[7].Column1 = "BillNumber";
			table[7].Column2 = "OCR";
			table[7].Column3 = "CustomerNumber";
			table[7].Column4 = "OrganisationNumber";
			table[7].Column5 = "Name";
			table[7].Column6 = "";
			table[7].ShowColumn1 = strStandard_BillNumber;
			// The OCR header is the same literal text in every language, not one of the localized
			// labels.
			table[7].ShowColumn2 = "OCR";
			table[7].ShowColumn3 = strStandard_CustomerNumber;
			table[7].ShowColumn4 = strStandard_OrgNr;
			table[7].ShowColumn5 = strStandard_CustomerName;
			table[7].ShowColumn6 = "";
			table[7].SearchString = "SELECT Bill.BillNumber, Bill.OCR, Customer.CustomerNumber, Customer.OrganisationNumber, Customer.Name FROM Bill, Customer WHERE Bill.CustomerID = Customer.CustomerID AND ";

			// BillRemind reaches the customer through Bill: BillRemind.BillID links to Bill, and
			// Bill.CustomerID links to Customer. Each reminder row therefore carries its bill's
			// number and OCR together with the customer's columns.
			table[8].Name = "BillRemind";
			table[8].ShowName = strStandard_BillRemind;
			table[8].Column1 = "Number";
			table[8].Column2 = "BillNumber";
			table[8].Column3 = "OCR";
			table[8].Column4 = "CustomerNumber";
			table[8].Column5 = "OrganisationNumber";
			table[8].Column6 = "Name";
			table[8].ShowColumn1 = strStandard_Number;
			table[8].ShowColumn2 = strStandard_BillNumber;
			table[8].ShowColumn3 = "OCR";
			table[8].ShowColumn4 = strStandard_CustomerNumber;
			table[8].ShowColumn5 = strStandard_OrgNr;
			table[8].ShowColumn6 = strStandard_CustomerName;
			table[8].SearchString = "SELECT BillRemind.Number, Bill.BillNumber, Bill.OCR, Customer.CustomerNumber, Customer.OrganisationNumber, Customer.Name FROM BillRemind, Bill, Customer WHERE BillRemind.BillID = Bill.BillID AND Bill.CustomerID = Customer.CustomerID AND ";

			table[9].Name = "CreditBill";
			table[9].ShowName = strStandard_CreditBill;
			table[9].Column1 = "BillNumber";
			table[9].Column2 = "CustomerNumber";
			table[9].Column3 = "OrganisationNumber";
			table[9].Column4 = "Name";
			table[9].Column5 = "";
			table[9].Column6 = "";
			table[9].ShowColumn1 = strStandard_BillNumber;
			table[9].ShowColumn2 = strStandard_CustomerNumber;
			table[9].ShowColumn3 = strStandard_OrgNr;
			table[9].ShowColumn4 = strStandard_CustomerName;
			table[9].ShowColumn5 = "";
			table[9].ShowColumn6 = "";
			table[9].SearchString = "SELECT CreditBill.BillNumber, Customer.CustomerNumber, Customer.OrganisationNumber, Customer.Name FROM CreditBill, Customer WHERE CreditBill.CustomerID = Customer.CustomerID AND ";

			// Entries 10 to 13 and 31 share one shape: the record's Number plus the customer's
			// number, organisation number and name, joined on CustomerID.
			table[10].Name = "DocumentCustomer";
			table[10].ShowName = strStandard_DocumentCustomer;
			table[10].Column1 = "Number";
			table[10].Column2 = "CustomerNumber";
			table[10].Column3 = "OrganisationNumber";
			table[10].Column4 = "Name";
			table[10].Column5 = "";
			table[10].Column6 = "";
			table[10].ShowColumn1 = strStandard_Number;
			table[10].ShowColumn2 = strStandard_CustomerNumber;
			table[10].ShowColumn3 = strStandard_OrgNr;
			table[10].ShowColumn4 = strStandard_CustomerName;
			table[10].ShowColumn5 = "";
			table[10].ShowColumn6 = "";
			table[10].SearchString = "SELECT DocumentCustomer.Number, Customer.CustomerNumber, Customer.OrganisationNumber, Customer.Name FROM DocumentCustomer, Customer WHERE DocumentCustomer.CustomerID = Customer.CustomerID AND ";

			table[11].Name = "DocumentCancel";
			table[11].ShowName = strStandard_DocumentCancel;
			table[11].Column1 = "Number";
			table[11].Column2 = "CustomerNumber";
			table[11].Column3 = "OrganisationNumber";
			table[11].Column4 = "Name";
			table[11].Column5 = "";
			table[11].Column6 = "";
			table[11].ShowColumn1 = strStandard_Number;
			table[11].ShowColumn2 = strStandard_CustomerNumber;
			table[11].ShowColumn3 = strStandard_OrgNr;
			table[11].ShowColumn4 = strStandard_CustomerName;
			table[11].ShowColumn5 = "";
			table[11].ShowColumn6 = "";
			table[11].SearchString = "SELECT DocumentCancel.Number, Customer.CustomerNumber, Customer.OrganisationNumber, Customer.Name FROM DocumentCancel, Customer WHERE DocumentCancel.CustomerID = Customer.CustomerID AND ";

			table[12].Name = "DocumentAgreement";
			table[12].ShowName = strStandard_DocumentAgreement;
			table[12].Column1 = "Number";
			table[12].Column2 = "CustomerNumber";
			table[12].Column3 = "OrganisationNumber";
			table[12].Column4 = "Name";
			table[12].Column5 = "";
			table[12].Column6 = "";
			table[12].ShowColumn1 = strStandard_Number;
			table[12].ShowColumn2 = strStandard_CustomerNumber;
			table[12].ShowColumn3 = strStandard_OrgNr;
			table[12].ShowColumn4 = strStandard_CustomerName;
			table[12].ShowColumn5 = "";
			table[12].ShowColumn6 = "";
			table[12].SearchString = "SELECT DocumentAgreement.Number, Customer.CustomerNumber, Customer.OrganisationNumber, Customer.Name FROM DocumentAgreement, Customer WHERE DocumentAgreement.CustomerID = Customer.CustomerID AND ";

			table[13].Name = "Ticket";
			table[13].ShowName = strStandard_Ticket;
			table[13].Column1 = "Number";
			table[13].Column2 = "CustomerNumber";
			table[13].Column3 = "OrganisationNumber";
			table[13].Column4 = "Name";
			table[13].Column5 = "";
			table[13].Column6 = "";
			table[13].ShowColumn1 = strStandard_Number;
			table[13].ShowColumn2 = strStandard_CustomerNumber;
			table[13].ShowColumn3 = strStandard_OrgNr;
			table[13].ShowColumn4 = strStandard_CustomerName;
			table[13].ShowColumn5 = "";
			table[13].ShowColumn6 = "";
			table[13].SearchString = "SELECT Ticket.Number, Customer.CustomerNumber, Customer.OrganisationNumber, Customer.Name FROM Ticket, Customer WHERE Ticket.CustomerID = Customer.CustomerID AND ";

			// Payment is read from one table without a join, so its query ends with WHERE and its
			// four columns come straight from Payment.
			table[14].Name = "Payment";
			table[14].ShowName = strStandard_Payment;
			table[14].Column1 = "PaymentDate";
			table[14].Column2 = "Reference";
			table[14].Column3 = "Amount";
			table[14].Column4 = "Currency";
			table[14].Column5 = "";
			table[14].Column6 = "";
			table[14].ShowColumn1 = strStandard_Date;
			table[14].ShowColumn2 = strStandard_Reference;
			table[14].ShowColumn3 = strStandard_Amount;
			table[14].ShowColumn4 = strStandard_Currency;
			table[14].ShowColumn5 = "";
			table[14].ShowColumn6 = "";
			table[14].SearchString = "SELECT Payment.PaymentDate, Payment.Reference, Payment.Amount, Payment.Currency FROM Payment WHERE ";

			// Column names here differ from their headers: OCRDate is shown under the date label,
			// TotalAmount under the amount label, and ToAccount and Payments under their own
			// labels.
			table[15].Name = "OCRfile";
			table[15].ShowName = strStandard_OCRfile;
			table[15].Column1 = "OCRDate";
			table[15].Column2 = "ToAccount";
			table[15].Column3 = "TotalAmount";
			table[15].Column4 = "Payments";
			table[15].Column5 = "";
			table[15].Column6 = "";
			table[15].ShowColumn1 = strStandard_Date;
			table[15].ShowColumn2 = strStandard_ToAccount;
			table[15].ShowColumn3 = strStandard_Amount;
			table[15].ShowColumn4 = strStandard_Payments;
			table[15].ShowColumn5 = "";
			table[15].ShowColumn6 = "";
			table[15].SearchString = "SELECT OCRfile.OCRDate, OCRfile.ToAccount, OCRfile.TotalAmount, OCRfile.Payments FROM OCRfile WHERE ";

			// Entries with a single Name column leave Column2 to Column6 and their headers empty;
			// the same holds for entries 18, 20, 21, 22, 30, 32 and 33.
			table[16].Name = "Campaign";
			table[16].ShowName = strStandard_Campaign;
			table[16].Column1 = "Name";
			table[16].Column2 = "";
			table[16].Column3 = "";
			table[16].Column4 = "";
			table[16].Column5 = "";
			table[16].Column6 = "";
			table[16].ShowColumn1 = strStandard_Name;
			table[16].ShowColumn2 = "";
			table[16].ShowColumn3 = "";
			table[16].ShowColumn4 = "";
			table[16].ShowColumn5 = "";
			table[16].ShowColumn6 = "";
			table[16].SearchString = "SELECT Campaign.Name FROM Campaign WHERE ";

			// Company shows its name and organisation number, using the same OrgNr label as the
			// customer entries.
			table[17].Name = "Company";
			table[17].ShowName = strStandard_Company;
			table[17].Column1 = "Name";
			table[17].Column2 = "OrganisationNumber";
			table[17].Column3 = "";
			table[17].Column4 = "";
			table[17].Column5 = "";
			table[17].Column6 = "";
			table[17].ShowColumn1 = strStandard_Name;
			table[17].ShowColumn2 = strStandard_OrgNr;
			table[17].ShowColumn3 = "";
			table[17].ShowColumn4 = "";
			table[17].ShowColumn5 = "";
			table[17].ShowColumn6 = "";
			table[17].SearchString = "SELECT Company.Name, Company.OrganisationNumber FROM Company WHERE ";

			table[18].Name = "CustomerGroup";
			table[18].ShowName = strStandard_CustomerGroup;
			table[18].Column1 = "Name";
			table[18].Column2 = "";
			table[18].Column3 = "";
			table[18].Column4 = "";
			table[18].Column5 = "";
			table[18].Column6 = "";
			table[18].ShowColumn1 = strStandard_Name;
			table[18].ShowColumn2 = "";
			table[18].ShowColumn3 = "";
			table[18].ShowColumn4 = "";
			table[18].ShowColumn5 = "";
			table[18].ShowColumn6 = "";
			table[18].SearchString = "SELECT CustomerGroup.Name FROM CustomerGroup WHERE ";

			// Here Customer.Name is not aliased, because no other selected column is called Name,
			// so Column6 stays "Name".
			table[19].Name = "CustomerTransaction";
			table[19].ShowName = strStandard_CustomerTransaction;
			table[19].Column1 = "Date";
			table[19].Column2 = "Amount";
			table[19].Column3 = "Currency";
			table[19].Column4 = "CustomerNumber";
			table[19].Column5 = "OrganisationNumber";
			table[19].Column6 = "Name";
			table[19].ShowColumn1 = strStandard_Date;
			table[19].ShowColumn2 = strStandard_Amount;
			table[19].ShowColumn3 = strStandard_Currency;
			table[19].ShowColumn4 = strStandard_CustomerNumber;
			table[19].ShowColumn5 = strStandard_OrgNr;
			table[19].ShowColumn6 = strStandard_CustomerName;
			table[19].SearchString = "SELECT CustomerTransaction.Date, CustomerTransaction.Amount, CustomerTransaction.Currency, Customer.CustomerNumber, Customer.OrganisationNumber, Customer.Name FROM CustomerTransaction, Customer WHERE CustomerTransaction.CustomerID = Customer.CustomerID AND ";

			table[20].Name = "OurReference";
			table[20].ShowName = strStandard_OurReference;
			table[20].Column1 = "Name";
			table[20].Column2 = "";
			table[20].Column3 = "";
			table[20].Column4 = "";
			table[20].Column5 = "";
			table[20].Column6 = "";
			table[20].ShowColumn1 = strStandard_Name;
			table[20].ShowColumn2 = "";
			table[20].ShowColumn3 = "";
			table[20].ShowColumn4 = "";
			table[20].ShowColumn5 = "";
			table[20].ShowColumn6 = "";
			table[20].SearchString = "SELECT OurReference.Name FROM OurReference WHERE ";

			table[21].Name = "SearchOrderAgreement";
			table[21].ShowName = strStandard_SearchOrderAgreement;
			table[21].Column1 = "Name";
			table[21].Column2 = "";
			table[21].Column3 = "";
			table[21].Column4 = "";
			table[21].Column5 = "";
			table[21].Column6 = "";
			table[21].ShowColumn1 = strStandard_Name;
			table[21].ShowColumn2 = "";
			table[21].ShowColumn3 = "";
			table[21].ShowColumn4 = "";
			table[21].ShowColumn5 = "";
			table[21].ShowColumn6 = "";
			table[21].SearchString = "SELECT SearchOrderAgreement.Name FROM SearchOrderAgreement WHERE ";

			table[22].Name = "Supplier";
			table[22].ShowName = strStandard_Supplier;
			table[22].Column1 = "Name";
			table[22].Column2 = "";
			table[22].Column3 = "";
			table[22].Column4 = "";
			table[22].Column5 = "";
			table[22].Column6 = "";
			table[22].ShowColumn1 = strStandard_Name;
			table[22].ShowColumn2 = "";
			table[22].ShowColumn3 = "";
			table[22].ShowColumn4 = "";
			table[22].ShowColumn5 = "";
			table[22].ShowColumn6 = "";
			table[22].SearchString = "SELECT Supplier.Name FROM Supplier WHERE ";

			// The Comment column is shown under the generic text label rather than a label of its
			// own.
			table[23].Name = "TableNote";
			table[23].ShowName = strStandard_TableNote;
			table[23].Column1 = "Date";
			table[23].Column2 = "Comment";
			table[23].Column3 = "";
			table[23].Column4 = "";
			table[23].Column5 = "";
			table[23].Column6 = "";
			table[23].ShowColumn1 = strStandard_Date;
			table[23].ShowColumn2 = strStandard_Text;
			table[23].ShowColumn3 = "";
			table[23].ShowColumn4 = "";
			table[23].ShowColumn5 = "";
			table[23].ShowColumn6 = "";
			table[23].SearchString = "SELECT TableNote.Date, TableNote.Comment FROM TableNote WHERE ";

			// Column1 is the company's Name, reached through the CompanyID join, which is why its
			// header uses the company label rather than a name label.
			table[24].Name = "Verification";
			table[24].ShowName = strStandard_Verification;
			table[24].Column1 = "Name";
			table[24].Column2 = "Date";
			table[24].Column3 = "Text";
			table[24].Column4 = "Currency";
			table[24].Column5 = "";
			table[24].Column6 = "";
			table[24].ShowColumn1 = strStandard_Company;
			table[24].ShowColumn2 = strStandard_Date;
			table[24].ShowColumn3 = strStandard_Text;
			table[24].ShowColumn4 = strStandard_Currency;
			table[24].ShowColumn5 = "";
			table[24].ShowColumn6 = "";
			table[24].SearchString = "SELECT Verification.Date, Verification.Text, Verification.Currency, Company.Name FROM Verification, Company WHERE Verification.CompanyID = Company.CompanyID AND ";

			// VerificationAccount has no join and ends with WHERE, like the other single-table
			// entries.
			table[25].Name = "VerificationAccount";
			table[25].ShowName = strStandard_VerificationAccount;
			table[25].Column1 = "Number";
			table[25].Column2 = "Name";
			table[25].Column3 = "";
			table[25].Column4 = "";
			table[25].Column5 = "";
			table[25].Column6 = "";
			table[25].ShowColumn1 = strStandard_Number;
			table[25].ShowColumn2 = strStandard_Name;
			table[25].ShowColumn3 = "";
			table[25].ShowColumn4 = "";
			table[25].ShowColumn5 = "";
			table[25].ShowColumn6 = "";
			table[25].SearchString = "SELECT VerificationAccount.Number, VerificationAccount.Name FROM VerificationAccount WHERE ";

			// As with Verification, the company name comes from the CompanyID join and is shown
			// under the company label.
			table[26].Name = "VerificationTemplate";
			table[26].ShowName = strStandard_VerificationTemplate;
			table[26].Column1 = "Name";
			table[26].Column2 = "Text";
			table[26].Column3 = "Currency";
			table[26].Column4 = "";
			table[26].Column5 = "";
			table[26].Column6 = "";
			table[26].ShowColumn1 = strStandard_Company;
			table[26].ShowColumn2 = strStandard_Text;
			table[26].ShowColumn3 = strStandard_Currency;
			table[26].ShowColumn4 = "";
			table[26].ShowColumn5 = "";
			table[26].ShowColumn6 = "";
			table[26].SearchString = "SELECT VerificationTemplate.Text, VerificationTemplate.Currency, Company.Name FROM VerificationTemplate, Company WHERE VerificationTemplate.CompanyID = Company.CompanyID AND ";

			// Both YourReference.Name and Customer.Name are selected, so the customer's column is
			// aliased CustomerName to keep Column1 and Column4 apart.
			table[27].Name = "YourReference";
			table[27].ShowName = strStandard_YourReference;
			table[27].Column1 = "Name";
			table[27].Column2 = "CustomerNumber";
			table[27].Column3 = "OrganisationNumber";
			table[27].Column4 = "CustomerName";
			table[27].Column5 = "";
			table[27].Column6 = "";
			table[27].ShowColumn1 = strStandard_Name;
			table[27].ShowColumn2 = strStandard_CustomerNumber;
			table[27].ShowColumn3 = strStandard_OrgNr;
			table[27].ShowColumn4 = strStandard_CustomerName;
			table[27].ShowColumn5 = "";
			table[27].ShowColumn6 = "";
			table[27].SearchString = "SELECT YourReference.Name, Customer.CustomerNumber, Customer.OrganisationNumber, Customer.Name AS 'CustomerName' FROM YourReference, Customer WHERE YourReference.CustomerID = Customer.CustomerID AND ";

			// The accounting year shows the owning company through the CompanyID join, plus the
			// currency and the DateStart and DateEnd columns under the period start and end
			// labels.
			table[28].Name = "VerificationYear";
			table[28].ShowName = strStandard_VerificationYear;
			table[28].Column1 = "Name";
			table[28].Column2 = "Currency";
			table[28].Column3 = "DateStart";
			table[28].Column4 = "DateEnd";
			table[28].Column5 = "";
			table[28].Column6 = "";
			table[28].ShowColumn1 = strStandard_Company;
			table[28].ShowColumn2 = strStandard_Currency;
			table[28].ShowColumn3 = strStandard_PeriodStart;
			table[28].ShowColumn4 = strStandard_PeriodEnd;
			table[28].ShowColumn5 = "";
			table[28].ShowColumn6 = "";
			table[28].SearchString = "SELECT Company.Name, VerificationYear.Currency, VerificationYear.DateStart, VerificationYear.DateEnd FROM VerificationYear, Company WHERE VerificationYear.CompanyID = Company.CompanyID AND ";

			// The email entry uses three columns, the sender address, receiver address and
			// subject, shown under the from, to and subject labels.
			table[29].Name = "Email";
			table[29].ShowName = strStandard_Email;
			table[29].Column1 = "AddressFrom";
			table[29].Column2 = "AddressTo";
			table[29].Column3 = "Subject";
			table[29].Column4 = "";
			table[29].Column5 = "";
			table[29].Column6 = "";
			table[29].ShowColumn1 = strStandard_From;
			table[29].ShowColumn2 = strStandard_To;
			table[29].ShowColumn3 = strStandard_Subject;
			table[29].ShowColumn4 = "";
			table[29].ShowColumn5 = "";
			table[29].ShowColumn6 = "";
			table[29].SearchString = "SELECT Email.AddressFrom, Email.AddressTo, Email.Subject FROM Email WHERE ";

			table[30].Name = "EmailTemplate";
			table[30].ShowName = strStandard_EmailTemplate;
			table[30].Column1 = "Name";
			table[30].Column2 = "";
			table[30].Column3 = "";
			table[30].Column4 = "";
			table[30].Column5 = "";
			table[30].Column6 = "";
			table[30].ShowColumn1 = strStandard_Name;
			table[30].ShowColumn2 = "";
			table[30].ShowColumn3 = "";
			table[30].ShowColumn4 = "";
			table[30].ShowColumn5 = "";
			table[30].ShowColumn6 = "";
			table[30].SearchString = "SELECT EmailTemplate.Name FROM EmailTemplate WHERE ";

			table[31].Name = "Offer";
			table[31].ShowName = strStandard_Offer;
			table[31].Column1 = "Number";
			table[31].Column2 = "CustomerNumber";
			table[31].Column3 = "OrganisationNumber";
			table[31].Column4 = "Name";
			table[31].Column5 = "";
			table[31].Column6 = "";
			table[31].ShowColumn1 = strStandard_Number;
			table[31].ShowColumn2 = strStandard_CustomerNumber;
			table[31].ShowColumn3 = strStandard_OrgNr;
			table[31].ShowColumn4 = strStandard_CustomerName;
			table[31].ShowColumn5 = "";
			table[31].ShowColumn6 = "";
			table[31].SearchString = "SELECT Offer.Number, Customer.CustomerNumber, Customer.OrganisationNumber, Customer.Name FROM Offer, Customer WHERE Offer.CustomerID = Customer.CustomerID AND ";

			table[32].Name = "TextDocument";
			table[32].ShowName = strStandard_TextDocument;
			table[32].Column1 = "Name";
			table[32].Column2 = "";
			table[32].Column3 = "";
			table[32].Column4 = "";
			table[32].Column5 = "";
			table[32].Column6 = "";
			table[32].ShowColumn1 = strStandard_Name;
			table[32].ShowColumn2 = "";
			table[32].ShowColumn3 = "";
			table[32].ShowColumn4 = "";
			table[32].ShowColumn5 = "";
			table[32].ShowColumn6 = "";
			table[32].SearchString = "SELECT TextDocument.Name FROM TextDocument WHERE ";

			// PrintLabel is the last entry, at index 33, the highest index the 34-slot array
			// allows.
			table[33].Name = "PrintLabel";
			table[33].ShowName = strStandard_PrintLabel;
			table[33].Column1 = "Name";
			table[33].Column2 = "";
			table[33].Column3 = "";
			table[33].Column4 = "";
			table[33].Column5 = "";
			table[33].Column6 = "";
			table[33].ShowColumn1 = strStandard_Name;
			table[33].ShowColumn2 = "";
			table[33].ShowColumn3 = "";
			table[33].ShowColumn4 = "";
			table[33].ShowColumn5 = "";
			table[33].ShowColumn6 = "";
			table[33].SearchString = "SELECT PrintLabel.Name FROM PrintLabel WHERE ";

			// The empty first item gives the list a no-table choice. It is added before the names,
			// so it is already present when sorting happens.
			comboBoxTable.Items.Add("");
			// Only ShowName, the localized label, goes into the list, so the list holds text alone
			// with no link to an array index.
			for (short tableIndex = 0; tableIndex < table.Length; tableIndex++) { comboBoxTable.Items.Add(table[tableIndex].ShowName); }
			// Setting Sorted reorders the items already added, so list positions no longer follow
			// table indices. The empty item sorts first because an empty string compares lower
			// than any text. In English, for example, "Label template" from entry 33 comes before
			// "Supplier" from entry 22.
			comboBoxTable.Sorted = true;


			// There are eleven transaction labels. Every slot starts as an empty string, and every
			// language branch below overwrites all eleven, so the empty values last only until a
			// branch runs.
			transactionType = new string[11];
			transactionType[0] = "";
			transactionType[1] = "";
			transactionType[2] = "";
			transactionType[3] = "";
			transactionType[4] = "";
			transactionType[5] = "";
			transactionType[6] = "";
			transactionType[7] = "";
			transactionType[8] = "";
			transactionType[9] = "";
			transactionType[10] = "";

			// This uses the same language test as the column labels, with unmatched codes again
			// falling to the last branch. Each label's array index is fixed across languages; for
			// example, index 7 is the delete label in all five sets.
			if (selectedLanguage == "en")
			{
				transactionType[0] = "Unknown";
				transactionType[1] = "Select";
				transactionType[2] = "Search";
				transactionType[3] = "Save changes";
				transactionType[4] = "Save changes to several";
				transactionType[5] = "Save new";
				transactionType[6] = "Save several new";
				transactionType[7] = "Delete";
				transactionType[8] = "Delete several";
				transactionType[9] = "Export";
				transactionType[10] = "Print";
			}
			else
				if (selectedLanguage == "no")
			{
				transactionType[0] = "Ukjent";
				transactionType[1] = "Åpne";
				transactionType[2] = "Søk";
				transactionType[3] = "Lagre endringer";
				transactionType[4] = "Lagre endringer for flere";
				transactionType[5] = "Lagre ny";
				transactionType[6] = "Lagre flere nye";
				transactionType[7] = "Slett";
				transactionType[8] = "Slett flere";
				transactionType[9] = "Eksport";
				transactionType[10] = "Utskrift";
			}
			else
				if (selectedLanguage == "de")
			{
				transactionType[0] = "Ukendt";
				transactionType[1] = "Åbne";
				transactionType[2] = "Søg";
				transactionType[3] = "Gem ændringer";
				transactionType[4] = "Gem ændringer til flere";
				transactionType[5] = "Gem ny";
				transactionType[6] = "Gem flere nye";
				transactionType[7] = "Slet";
				transactionType[8] = "Slet flere";
				transactionType[9] = "Eksport";
				transactionType[10] = "Udskrift";
			}
			else
				if (selectedLanguage == "fi")
			{
				transactionType[0] = "Tuntematon";
				transactionType[1] = "Valita";
				transactionType[2] = "Hae";
				transactionType[3] = "Tallenna muutokset";
				transactionType[4] = "Tallenna muutokset useisiin";
				transactionType[5] = "Tallenna uusi";
				transactionType[6] = "Tallenna useita uusia";
				transactionType[7] = "Poistaa";
				transactionType[8] = "Poista useita";
				transactionType[9] = "Viedä";
				transactionType[10] = "Tulosta";
			}
			else
			{
				// These default labels are used whenever selectedLanguage is not one of the four
				// codes tested above.
				transactionType[0] = "Okänd";
				transactionType[1] = "Öppna";
				transactionType[2] = "Sök";
				transactionType[3] = "Spara ändring";
				transactionType[4] = "Spara ändringar för flera";
				transactionType[5] = "Spara ny";
				transactionType[6] = "Spara flera nya";
				transactionType[7] = "Ta bort";
				transactionType[8] = "Ta bort flera";
				transactionType[9] = "Export";
				transactionType[10] = "Utskrift";
			}

			// As with the table list, an empty first item is added before the labels, so it is
			// present when sorting happens.
			comboBoxType.Items.Add("");
			// The loop starts at 1, so the label at index 0 stays in transactionType but is never
			// shown in comboBoxType. The list ends up with eleven items: the blank one plus
			// indices 1 to 10.
			for (short typeIndex = 1; typeIndex < transactionType.Length; typeIndex++) { comboBoxType.Items.Add(transactionType[typeIndex]); }
			// After sorting, the English order is the blank item, Delete, Delete several, Export,
			// Print, Save changes, Save changes to several, Save new, Save several new, Search and
			// Select. Select, index 1 in the array, ends up last, so list positions cannot be used
			// as transactionType indices.
			comboBoxType.Sorted = true;
			// These calls come only after table, transactionType and both combo boxes are fully
			// built, so any of them that reads this data finds every entry in place.
			LoadLogTransactionForm();
			LogTransactionResizeForm();



			// CheckFormValues receives the form itself as its argument and is the last step of
			// first-run setup.
			CheckFormValues(this);
		}
	}
}
