using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class Form1 : Form
    {
        // Members that Form1's pieces call and that stood nowhere, written from their callers.

        #region Payment-file copy (New Version 16.8)

        private delegate void readDataDelegate();
        private delegate void readDataDelegateString(string value);

        private string serverPaymentDownloadDirectory = "";
        private string serverOcrDownloadDirectory = "";
        private string currentOcrFile = "";

        /// <summary>
        /// The code pages the payment files are read with.
        /// </summary>
        private static class EncodingCodePage
        {
            public static readonly Encoding Latin1 = Encoding.GetEncoding(28591);
        }

        /// <summary>
        /// Writes a line about the payment-file copy to the trace log, with its time.
        /// </summary>
        private void LogComment(string comment)
        {
            System.Diagnostics.Trace.WriteLine(DateTime.Now.ToString() + " " + comment);
        }

        /// <summary>
        /// The last part of a path: the file's name without its folder.
        /// </summary>
        private string FindFileName(string path)
        {
            return path.Substring(path.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
        }

        /// <summary>
        /// The name an entry has inside its directory; its callers use it on files.
        /// </summary>
        private string FindDirectoryName(string path)
        {
            return FindFileName(path);
        }

        /// <summary>
        /// Reads the characters of a name written in Latin1 as the given encoding ("UTF8" or a
        /// code page name). With fileNameOnly the folder part is dropped first.
        /// </summary>
        private string ConvertCharacter(string text, string encodingName, bool fileNameOnly)
        {
            if (fileNameOnly == true)
            {
                text = FindFileName(text);
            }
            Encoding encoding = encodingName == "UTF8" ? Encoding.UTF8 : Encoding.GetEncoding(encodingName);
            return encoding.GetString(EncodingCodePage.Latin1.GetBytes(text));
        }

        private string[] ConvertStreamReaderToStringArray(StreamReader reader)
        {
            List<string> lines = new List<string>();
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                lines.Add(line);
            }
            return lines.ToArray();
        }

        /// <summary>
        /// Drops the pooled connections before a payment file is looked up, so a server that has
        /// gone offline is connected to anew.
        /// </summary>
        private void ClearCurrentAll(string reason)
        {
            LogComment("Clearing all pooled connections: " + reason);
            SqlConnection.ClearAllPools();
        }

        /// <summary>
        /// The named SQL texts of the payment-file copy. Values go in as parameters.
        /// </summary>
        private string SQLcommand(string name)
        {
            switch (name)
            {
                case "PaymentSearchByFileName":
                    return "SELECT PaymentID FROM Payment WHERE Active = 'True' AND Comment = @Value1";
            }
            return "";
        }

        /// <summary>
        /// The text of a key in the selected language; an unknown key gives the key itself.
        /// </summary>
        private string GetLanguageText(string key, bool useSelectedLanguage)
        {
            string language = useSelectedLanguage == true ? selectedLanguage : "se";
            if (key == "PaymentsFolderForImport")
            {
                if (language == "en") return "Payments folder for import";
                else if (language == "no") return "Betalingsmappe for import";
                else if (language == "de") return "Betalingsmappe til import";
                else if (language == "fi") return "Maksukansio tuontia varten";
                else return "Betalningsmapp för import";
            }
            return key;
        }

        /// <summary>
        /// Reads the payment files in the download folder that are not imported yet, then shows
        /// the imported files.
        /// </summary>
        private void AddFilesToListViewPayment()
        {
            foreach (string fileName in Directory.GetFiles(serverPaymentDownloadDirectory))
            {
                if (PaymentHasNotBeenImported(fileName) == true)
                {
                    LogComment(ReadOcrFile(fileName));
                }
            }
            ImportListUpdate("");
        }

        /// <summary>
        /// Checks the bills against the payments read.
        /// </summary>
        private void CheckBills()
        {
            VerifyPaymentsPaidBills();
        }

        #endregion

        /// <summary>
        /// Shows how many rows a list holds in the list's context menu.
        /// </summary>
        private void UpdateResultsInListView(ListView listView)
        {
            toolStripMenuItemNumberOfRows.Text = listView.Items.Count.ToString() + " rader";
        }

        /// <summary>
        /// Sets the main window's language: the language code and the shared texts.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            this.selectedLanguage = selectedLanguage;
            SetCommonLanguageStrings();
        }

        /// <summary>
        /// Limits the customer e-mail box to the length of the Customer.Email column.
        /// COL_LENGTH gives bytes, two a character for nvarchar, and -1 for nvarchar(max).
        /// </summary>
        private void SetTextBoxCustomerEmailLength()
        {
            SqlConnection connection = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand command = new SqlCommand("SELECT COL_LENGTH('Customer','Email') AS 'EmailLength'", connection);
                connection.Open();
                object length = command.ExecuteScalar();
                if (length != null && length != DBNull.Value && Convert.ToInt32(length) > 0)
                {
                    textBoxCustomerEmail.MaxLength = Convert.ToInt32(length) / 2;
                }
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Writes the list that the export dialog was opened for to a file the user picks: a
        /// header of the column names, then one line a row. The export form's choices give the
        /// delimiter (0 semicolon, 1 colon, 2 tab), the file type (SKV, CSV, TSV, TXT) and the
        /// quoting (0 none, 1 numbers starting with 0, 2 all text). The OCR list's form has no
        /// such choices: semicolons, no quoting.
        /// The fields ticked in the export form are written in the order of their column numbers,
        /// each under its tick box's text. fields names the list's columns in the order its
        /// add-item method fills them; field X is ticked in checkBoxX, numbered in comboBoxX. A
        /// ticked field the list does not show is read from the database row that the list item
        /// stands for (rowFields), else left out; with no ticked field written, every column is
        /// written.
        /// </summary>
        private void GetDataFromList()
        {
            ListView listView;
            int[] choices = null;
            Form exportForm = null;
            string[] fields = new string[0];
            string[] documentFields = new string[] { "Number", "Date", "CustomerNumber", "Name", "OrganisationNumber", "Title" };
            string[] orderFields = new string[] { "OrderNumber", "OrderDate", "CustomerNumber", "CustomerName", "TemplateNumber", "TemplateName", "Amount", "Price", "Totalprice" };
            switch (currentListView)
            {
                case SelectedListView.Agreement: listView = listViewAgreementDocument; choices = new int[] { ExportListDocumentForm.intDataType, ExportListDocumentForm.intFileType, ExportListDocumentForm.intTextType }; exportForm = ExportListDocumentForm; fields = documentFields; break;
                case SelectedListView.Bill: listView = listViewBill; choices = new int[] { ExportListBillForm.intDataType, ExportListBillForm.intFileType, ExportListBillForm.intTextType }; exportForm = ExportListBillForm; fields = new string[] { "BillNumber", "BillDate", "DueDate", "CustomerNumber", "Name", "Ocr", "Billed", "Terminated", "Paid", "Collect" }; break;
                case SelectedListView.BillRemind: listView = listViewBillRemind; choices = new int[] { ExportListBillRemindForm.intDataType, ExportListBillRemindForm.intFileType, ExportListBillRemindForm.intTextType }; exportForm = ExportListBillRemindForm; fields = new string[] { "Number", "RemindDate", "DueDateRemind", "BillNumber", "BillDate", "DueDate", "CustomerNumber", "Name", "BilledRemind" }; break;
                case SelectedListView.CancelConfirm: listView = listViewCancelConfirm; choices = new int[] { ExportListDocumentForm.intDataType, ExportListDocumentForm.intFileType, ExportListDocumentForm.intTextType }; exportForm = ExportListDocumentForm; fields = documentFields; break;
                case SelectedListView.CreditBill: listView = listViewCreditBill; choices = new int[] { ExportListCreditBillForm.intDataType, ExportListCreditBillForm.intFileType, ExportListCreditBillForm.intTextType }; exportForm = ExportListCreditBillForm; fields = new string[] { "BillNumber", "BillDate", "CustomerNumber", "Name", "Billed", "Terminated" }; break;
                case SelectedListView.Customer: listView = listViewCustomerList; choices = new int[] { ExportListCustomerForm.intDataType, ExportListCustomerForm.intFileType, ExportListCustomerForm.intTextType }; exportForm = ExportListCustomerForm; fields = new string[] { "CustomerNumber", "OrganisationNumber", "Name", "", "", "Company", "ZipCode", "City", "Country", "Phone" }; break;
                case SelectedListView.Document: listView = listViewDocument; choices = new int[] { ExportListDocumentForm.intDataType, ExportListDocumentForm.intFileType, ExportListDocumentForm.intTextType }; exportForm = ExportListDocumentForm; fields = documentFields; break;
                case SelectedListView.MainTicket: listView = listViewMainTicket; break;
                case SelectedListView.Ocr: listView = listViewImport; break;
                case SelectedListView.Offer: listView = listViewOffer; choices = new int[] { ExportListOfferForm.intDataType, ExportListOfferForm.intFileType, ExportListOfferForm.intTextType }; exportForm = ExportListOfferForm; fields = documentFields; break;
                case SelectedListView.OrderAgreement: listView = listViewOrderAgreement; choices = new int[] { ExportListOrderAgreementForm.intDataType, ExportListOrderAgreementForm.intFileType, ExportListOrderAgreementForm.intTextType }; exportForm = ExportListOrderAgreementForm; fields = new string[] { "OrderNumber", "OrderDate", "CustomerNumber", "CustomerName", "TemplateNumber", "TemplateName", "Amount", "PriceYear", "TotalpriceYear" }; break;
                case SelectedListView.OrderFee: listView = listViewOrderFee; choices = new int[] { ExportListOrderFeeForm.intDataType, ExportListOrderFeeForm.intFileType, ExportListOrderFeeForm.intTextType }; exportForm = ExportListOrderFeeForm; fields = new string[] { "OrderNumber", "OrderDate", "CustomerNumber", "CustomerName", "TemplateNumber", "TemplateName", "Price" }; break;
                case SelectedListView.OrderService: listView = listViewOrderService; choices = new int[] { ExportListOrderServiceForm.intDataType, ExportListOrderServiceForm.intFileType, ExportListOrderServiceForm.intTextType }; exportForm = ExportListOrderServiceForm; fields = orderFields; break;
                case SelectedListView.Payment: listView = listViewPayment; choices = new int[] { ExportListPaymentForm.intDataType, ExportListPaymentForm.intFileType, ExportListPaymentForm.intTextType }; exportForm = ExportListPaymentForm; fields = new string[] { "", "Date", "BillNumber", "Ocr", "Reference", "Amount", "Finalised" }; break;
                case SelectedListView.StockTemplate: listView = listViewStockTemplate; choices = new int[] { ExportListTemplateServiceForm.intDataType, ExportListTemplateServiceForm.intFileType, ExportListTemplateServiceForm.intTextType }; exportForm = ExportListTemplateServiceForm; fields = new string[] { "TemplateNumber", "TemplateName", "Description", "Balance", "OrderPoint" }; break;
                case SelectedListView.StockTransaction: listView = listViewStockTransaction; choices = new int[] { ExportListStockForm.intDataType, ExportListStockForm.intFileType, ExportListStockForm.intTextType }; exportForm = ExportListStockForm; fields = new string[] { "", "Date", "Quantity", "Transaction", "Supplier", "Description" }; break;
                case SelectedListView.TemplateAgreement: listView = listViewTemplateAgreement; choices = new int[] { ExportListTemplateAgreementForm.intDataType, ExportListTemplateAgreementForm.intFileType, ExportListTemplateAgreementForm.intTextType }; exportForm = ExportListTemplateAgreementForm; fields = new string[] { "TemplateNumber", "TemplateName", "Length", "BillIntervall", "Description" }; break;
                case SelectedListView.TemplateFee: listView = listViewTemplateFee; choices = new int[] { ExportListTemplateFeeForm.intDataType, ExportListTemplateFeeForm.intFileType, ExportListTemplateFeeForm.intTextType }; exportForm = ExportListTemplateFeeForm; fields = new string[] { "TemplateNumber", "TemplateName", "Description" }; break;
                case SelectedListView.TemplateService: listView = listViewTemplateService; choices = new int[] { ExportListTemplateServiceForm.intDataType, ExportListTemplateServiceForm.intFileType, ExportListTemplateServiceForm.intTextType }; exportForm = ExportListTemplateServiceForm; fields = new string[] { "TemplateNumber", "TemplateName", "Description" }; break;
                default: return;
            }
            // Fields the list does not show, read by ReadExportRow from the row of the number (the
            // payment list: the ID) in the item's first column, as the export forms' texts name
            // them: the row's own columns, its customer's (organisation number; a document's
            // address), its term's days, a customer's invoicing address (Post), a template's VAT
            // percent. A row with a BillID adds the bill's amounts (GetBillAmountArray: 2 and 3 the
            // posts excl and incl VAT, 10 and 11 with the reminder fees, 18 the reminder fees incl
            // VAT, 7 left to pay, 17 paid); a credit bill's CreditBillID its amounts excl and incl
            // VAT (GetCreditBillAmount 2 and 3, as the list's Sum reads them). An order agreement's
            // list shows its price and total price a year; its row adds, as the agreement tab and
            // search show them, its end (start plus length; canceled, GetLastOrderAgreementEndDate),
            // its next bill period (BillDate plus BillIntervall months), its first bill's date (its
            // BillDate while unbilled) and its prices a period and a month (CalculateAgreementPrice:
            // the price a month without the discount, the others less it), in the list's price form.
            // The stock balance is summed as the stock tab sums it (GetStockQuantityBalance): a
            // template's whole balance, a stock transaction's up to its date as
            // UpdateStockTransactionValues sums it; a template's Value gives its stock value, the
            // balance times the value as UpdateStockValues reckons it. A template's buffer stock
            // stands in no column or control and is left out. A bill's reminder date (Remind) is the
            // latest of its billed reminders not terminated, as the bill tab shows it; a reminder's
            // fees are its own fee posts, as the reminder tab lists them. ordersSql reads an agreement
            // or cancel-confirm document's orders (its posts) or an offer's, as their tabs list them,
            // and ReadExportRow adds up their price x amount less the discount, excl and incl their
            // template's VAT, as the order lists and the list's Sum count an order; a customer
            // document has no orders, and its amounts stay empty.
            string rowSql = "";
            string[] rowFields = new string[0];
            string customerOf = "FROM Customer, {0} WHERE {0}.CustomerID = Customer.CustomerID AND {0}.Active = 'True' AND {0}.{1} = @Number";
            string documentOf = "SELECT Customer.Address1,Customer.Address2,Customer.ZipCode,Customer.City,Customer.Country,{0}.Currency,{0}.Finalised,{0}.Terminated FROM Customer, {0} WHERE {0}.CustomerID = Customer.CustomerID AND {0}.Active = 'True' AND {0}.Number = @Number";
            string[] documentRowFields = new string[] { "Address1", "Address2", "ZipCode", "City", "Country", "Currency", "Finalised", "Terminated", "PriceExcl", "PriceIncl" };
            string ordersSql = "";
            string documentOrdersOf = "SELECT OrderAgreement.Price,OrderAgreement.Amount,OrderAgreement.Discount,TemplateAgreement.VatPercent FROM OrderAgreement, TemplateAgreement, {0}Post, {0} WHERE OrderAgreement.Active = 'True' AND TemplateAgreement.TemplateAgreementID = OrderAgreement.TemplateAgreementID AND " +
                "{0}Post.Active = 'True' AND {0}Post.OrderAgreementID = OrderAgreement.OrderAgreementID AND {0}Post.{0}ID = {0}.{0}ID AND {0}.Active = 'True' AND {0}.Number = @Number";
            string offerOrdersOf = "SELECT Order{0}.Price,Order{0}.Amount,Order{0}.Discount,Template{0}.VatPercent FROM Order{0}, Template{0}, Offer WHERE Order{0}.Active = 'True' AND Template{0}.Template{0}ID = Order{0}.Template{0}ID AND Order{0}.OfferID = Offer.OfferID AND Offer.Active = 'True' AND Offer.Number = @Number";
            switch (currentListView)
            {
                case SelectedListView.Customer:
                    rowSql = "SELECT Address1,Address2,Email,Fax,Web,Other,OurReference,YourReference,Interest,BillAddress1 AS 'PostAddress1',BillAddress2 AS 'PostAddress2',BillZipCode AS 'PostZipCode',BillCity AS 'PostCity',BillCountry AS 'PostCountry'," +
                        "(SELECT Days FROM Term WHERE Term.TermID = Customer.TermID) AS 'TermDays' FROM Customer WHERE Active = 'True' AND CustomerNumber = @Number";
                    rowFields = new string[] { "Address1", "Address2", "Email", "Fax", "Web", "Other", "OurReference", "YourReference", "Interest", "PostAddress1", "PostAddress2", "PostZipCode", "PostCity", "PostCountry", "TermDays" };
                    break;
                case SelectedListView.Bill:
                    rowSql = "SELECT Bill.BillID,Bill.BillAddress1 AS 'Address1',Bill.BillAddress2 AS 'Address2',Bill.BillZipCode AS 'ZipCode',Bill.BillCity AS 'City',Bill.BillCountry AS 'Country',Bill.Currency,Bill.Accounted," +
                        "(SELECT Days FROM Term WHERE Term.TermID = Bill.TermID) AS 'TermDays',Customer.OrganisationNumber," +
                        "(SELECT MAX(BillRemind.BillDate) FROM BillRemind WHERE BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = Bill.BillID) AS 'Remind' " + string.Format(customerOf, "Bill", "BillNumber");
                    rowFields = new string[] { "Address1", "Address2", "ZipCode", "City", "Country", "Currency", "Accounted", "OrganisationNumber", "TermDays", "PriceExcl", "PriceIncl", "PaymentLeft", "FeeExcl", "FeeIncl", "PriceFeeExcl", "PriceFeeIncl", "PaymentReceived", "Remind" };
                    break;
                case SelectedListView.BillRemind:
                    rowSql = "SELECT Bill.BillID,Bill.BillAddress1 AS 'Address1',Bill.BillAddress2 AS 'Address2',Bill.BillZipCode AS 'ZipCode',Bill.BillCity AS 'City',Bill.BillCountry AS 'Country',Bill.Currency,Bill.OCR AS 'Ocr',Bill.Accounted,Bill.Paid,Bill.Terminated," +
                        "BillRemind.Accounted AS 'AccountedRemind',BillRemind.Paid AS 'PaidRemind',BillRemind.Terminated AS 'TerminatedRemind',BillRemind.Count,(SELECT Days FROM Term WHERE Term.TermID = Bill.TermID) AS 'TermDays',Customer.OrganisationNumber," +
                        "(SELECT ISNULL(SUM(FeePost.Price), 0) FROM FeePost WHERE FeePost.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID) AS 'FeeExcl',(SELECT ISNULL(SUM((FeePost.VatPercent + 100) * FeePost.Price / 100), 0) FROM FeePost WHERE FeePost.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID) AS 'FeeIncl' " +
                        "FROM BillRemind, Bill, Customer WHERE BillRemind.BillID = Bill.BillID AND Bill.CustomerID = Customer.CustomerID AND BillRemind.Active = 'True' AND BillRemind.Number = @Number";
                    rowFields = new string[] { "Address1", "Address2", "ZipCode", "City", "Country", "Currency", "Ocr", "Accounted", "Paid", "Terminated", "AccountedRemind", "PaidRemind", "TerminatedRemind", "Count", "TermDays", "OrganisationNumber", "PriceExcl", "PriceIncl", "PaymentLeft", "FeeExcl", "FeeIncl", "PaymentReceived" };
                    break;
                case SelectedListView.CreditBill:
                    rowSql = "SELECT CreditBill.CreditBillID,CreditBill.BillAddress1 AS 'Address1',CreditBill.BillAddress2 AS 'Address2',CreditBill.BillZipCode AS 'ZipCode',CreditBill.BillCity AS 'City',CreditBill.BillCountry AS 'Country',CreditBill.Currency,CreditBill.Accounted,Customer.OrganisationNumber " + string.Format(customerOf, "CreditBill", "BillNumber");
                    rowFields = new string[] { "Address1", "Address2", "ZipCode", "City", "Country", "Currency", "Accounted", "OrganisationNumber", "PriceExcl", "PriceIncl" };
                    break;
                case SelectedListView.Document: rowSql = string.Format(documentOf, "DocumentCustomer"); rowFields = documentRowFields; break;
                case SelectedListView.Agreement: rowSql = string.Format(documentOf, "DocumentAgreement"); rowFields = documentRowFields; ordersSql = string.Format(documentOrdersOf, "DocumentAgreement"); break;
                case SelectedListView.CancelConfirm: rowSql = string.Format(documentOf, "DocumentCancel"); rowFields = documentRowFields; ordersSql = string.Format(documentOrdersOf, "DocumentCancel"); break;
                case SelectedListView.Offer:
                    rowSql = string.Format(documentOf, "Offer").Replace(" FROM", ",Offer.Accepted,Offer.DueDate FROM");
                    rowFields = new List<string>(documentRowFields) { "Accepted", "DueDate" }.ToArray();
                    ordersSql = string.Format(offerOrdersOf, "Agreement") + " UNION ALL " + string.Format(offerOrdersOf, "Service");
                    break;
                case SelectedListView.OrderService:
                    rowSql = "SELECT OrderService.AgreementReference,OrderService.Campaign,OrderService.Description,OrderService.Other,OrderService.OurReference,OrderService.Supplier,Customer.OrganisationNumber AS 'CustomerOrganisationNumber' " + string.Format(customerOf, "OrderService", "OrderNumber");
                    rowFields = new string[] { "AgreementReference", "Campaign", "Description", "Other", "OurReference", "Supplier", "CustomerOrganisationNumber" };
                    break;
                case SelectedListView.OrderAgreement:
                    rowSql = "SELECT OrderAgreement.AgreementReference,OrderAgreement.Campaign,OrderAgreement.Description,OrderAgreement.Other,OrderAgreement.OurReference,OrderAgreement.Supplier,OrderAgreement.BillIntervall,OrderAgreement.CancelTime,OrderAgreement.Length,OrderAgreement.Renew,OrderAgreement.UpdatePrice," +
                        "OrderAgreement.StartDate AS 'Start',OrderAgreement.FirstStartDate AS 'FirstStart',Customer.OrganisationNumber AS 'CustomerOrganisationNumber',DATEADD(month, OrderAgreement.Length, OrderAgreement.StartDate) AS 'End',OrderAgreement.BillDate AS 'BillStart'," +
                        "DATEADD(month, OrderAgreement.BillIntervall, OrderAgreement.BillDate) AS 'BillEnd',ISNULL((SELECT MIN(AgreementPost.BillDate) FROM AgreementPost WHERE AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND AgreementPost.Active = 'True'), OrderAgreement.BillDate) AS 'FirstBillStart'," +
                        "OrderAgreement.Canceled AS 'AgreementCanceled',OrderAgreement.CanceledDate AS 'AgreementCanceledDate',OrderAgreement.Price AS 'AgreementPrice',OrderAgreement.Amount AS 'AgreementAmount',OrderAgreement.Discount AS 'AgreementDiscount' " + string.Format(customerOf, "OrderAgreement", "OrderNumber");
                    rowFields = new string[] { "AgreementReference", "Campaign", "Description", "Other", "OurReference", "Supplier", "BillIntervall", "CancelTime", "Length", "Renew", "UpdatePrice", "Start", "FirstStart", "CustomerOrganisationNumber", "End", "BillStart", "BillEnd", "FirstBillStart", "PriceBill", "PriceMonth", "TotalpriceBill", "TotalpriceMonth" };
                    break;
                case SelectedListView.OrderFee:
                    rowSql = "SELECT OrderFee.Description,OrderFee.Other,Customer.OrganisationNumber AS 'CustomerOrganisationNumber' " + string.Format(customerOf, "OrderFee", "OrderNumber");
                    rowFields = new string[] { "Description", "Other", "CustomerOrganisationNumber" };
                    break;
                case SelectedListView.Payment:
                    rowSql = "SELECT Payment.Accounted,Payment.Currency,Payment.FromAccount,Payment.LB,Payment.ToAccount,Customer.CustomerNumber,Customer.Name,Customer.OrganisationNumber FROM Payment LEFT JOIN Bill ON Bill.BillID = Payment.BillID LEFT JOIN Customer ON Customer.CustomerID = Bill.CustomerID WHERE Payment.PaymentID = @Number";
                    rowFields = new string[] { "Accounted", "Currency", "FromAccount", "LB", "ToAccount", "CustomerNumber", "Name", "OrganisationNumber" };
                    break;
                case SelectedListView.TemplateService:
                case SelectedListView.StockTemplate:
                    rowSql = "SELECT (SELECT SUM(Stock.Quantity) FROM Stock WHERE Stock.Active = 'True' AND Stock.Terminated = 'False' AND Stock.TemplateServiceID = TemplateService.TemplateServiceID) AS 'Balance',Currency,Price1,Price2,Price3,Price4,Price5,StockLocation,Supplier,Unit,Value,VatPercent AS 'Vat',Warehouse,OrderPoint FROM TemplateService WHERE Active = 'True' AND Number = @Number";
                    rowFields = new string[] { "Currency", "Price1", "Price2", "Price3", "Price4", "Price5", "StockLocation", "Supplier", "Unit", "Value", "Vat", "Warehouse", "OrderPoint", "Balance", "StockValue" };
                    break;
                case SelectedListView.StockTransaction:
                    rowSql = "SELECT (SELECT SUM(Total.Quantity) FROM Stock Total WHERE Total.Active = 'True' AND Total.Terminated = 'False' AND Total.TemplateServiceID = Stock.TemplateServiceID AND Total.Date <= Stock.Date) AS 'Balance' FROM Stock WHERE Active = 'True' AND StockID = @Number";
                    rowFields = new string[] { "Balance" };
                    break;
                case SelectedListView.TemplateAgreement:
                    rowSql = "SELECT CancelTime,Currency,Price1,Price2,Price3,Price4,Price5,Renew,Unit,UpdatePrice,VatPercent AS 'Vat' FROM TemplateAgreement WHERE Active = 'True' AND Number = @Number";
                    rowFields = new string[] { "CancelTime", "Currency", "Price1", "Price2", "Price3", "Price4", "Price5", "Renew", "Unit", "UpdatePrice", "Vat" };
                    break;
                case SelectedListView.TemplateFee:
                    rowSql = "SELECT BillFee,Currency,Interest,Price,VatPercent AS 'Vat' FROM TemplateFee WHERE Active = 'True' AND Number = @Number";
                    rowFields = new string[] { "BillFee", "Currency", "Interest", "Price", "Vat" };
                    break;
            }
            string delimiter = ";";
            int textType = 0;
            saveFileDialog.Filter = "Text|*.txt;*.csv|All|*.*";
            if (choices != null)
            {
                string fileType = new string[] { "SKV", "CSV", "TSV", "TXT" }[choices[1]];
                delimiter = new string[] { ";", ":", "\t" }[choices[0]];
                textType = choices[2];
                saveFileDialog.Filter = fileType + "|*." + fileType.ToLower() + "|All|*.*";
            }
            if (saveFileDialog.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }
            // The chosen fields by column number: the field and the tick box's text.
            SortedList<int, string> chosen = new SortedList<int, string>();
            SortedList<int, string> titles = new SortedList<int, string>();
            List<string> names = new List<string>(fields);
            names.AddRange(rowFields);
            foreach (string name in names)
            {
                Control[] box = exportForm.Controls.Find("checkBox" + name, true);
                Control[] number = exportForm.Controls.Find("comboBox" + name, true);
                if (name != "" && box.Length > 0 && ((CheckBox)box[0]).Checked && number.Length > 0 && int.TryParse(number[0].Text, out int position))
                {
                    chosen[position] = name;
                    titles[position] = box[0].Text;
                }
            }
            using (StreamWriter writer = new StreamWriter(saveFileDialog.FileName, false, Encoding.GetEncoding(encodingCodePage)))
            {
                List<string> cells = new List<string>();
                foreach (string title in titles.Values)
                {
                    cells.Add(ExportCell(title, textType));
                }
                if (chosen.Count == 0)
                {
                    foreach (ColumnHeader column in listView.Columns)
                    {
                        cells.Add(ExportCell(column.Text, textType));
                    }
                }
                writer.WriteLine(string.Join(delimiter, cells.ToArray()));
                foreach (ListViewItem item in listView.Items)
                {
                    cells.Clear();
                    Dictionary<string, string> row = null;
                    foreach (string name in chosen.Values)
                    {
                        int i = Array.IndexOf(fields, name);
                        if (i < 0 && row == null)
                        {
                            row = ReadExportRow(rowSql, item.Text, ordersSql);
                        }
                        cells.Add(ExportCell(i >= 0 ? item.SubItems[i].Text : row.ContainsKey(name) ? row[name] : "", textType));
                    }
                    if (chosen.Count == 0)
                    {
                        foreach (ListViewItem.ListViewSubItem subItem in item.SubItems)
                        {
                            cells.Add(ExportCell(subItem.Text, textType));
                        }
                    }
                    writer.WriteLine(string.Join(delimiter, cells.ToArray()));
                }
            }
        }

        /// <summary>
        /// The values of the row a listed item stands for, by column name; a bit and a date read as
        /// the lists show them (Yes/No, short date). A bill's row adds its amounts (a reminder's
        /// keeps its own fees), the orders that ordersSql reads a document's, an order agreement's
        /// its prices and a canceled one's last end, a stock template's or transaction's its stock
        /// balance.
        /// </summary>
        private Dictionary<string, string> ReadExportRow(string sqlQuery, string number, string ordersSql)
        {
            Dictionary<string, string> row = new Dictionary<string, string>();
            SqlConnection connection = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand command = new SqlCommand(sqlQuery, connection);
                command.Parameters.AddWithValue("@Number", number);
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.Read())
                {
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        object value = reader.GetValue(i);
                        row[reader.GetName(i)] = value is bool ? ((bool)value ? strStandard_Yes : strStandard_No) : value is DateTime ? ((DateTime)value).ToShortDateString() : value.ToString();
                    }
                }
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
            }
            finally
            {
                connection.Close();
            }
            if (row.ContainsKey("BillID"))
            {
                double[] amounts = GetBillAmountArray(row["BillID"], 0);
                row["PriceExcl"] = amounts[2].ToString();
                row["PriceIncl"] = amounts[3].ToString();
                row["PaymentLeft"] = amounts[7].ToString();
                if (!row.ContainsKey("FeeExcl"))
                {
                    row["FeeExcl"] = (amounts[10] - amounts[2]).ToString();
                    row["FeeIncl"] = amounts[18].ToString();
                }
                row["PriceFeeExcl"] = amounts[10].ToString();
                row["PriceFeeIncl"] = amounts[11].ToString();
                row["PaymentReceived"] = amounts[17] != 0 ? strStandard_Yes : strStandard_No;
            }
            if (row.ContainsKey("CreditBillID"))
            {
                row["PriceExcl"] = GetCreditBillAmount(row["CreditBillID"], "", 2).ToString();
                row["PriceIncl"] = GetCreditBillAmount(row["CreditBillID"], "", 3).ToString();
            }
            if (row.ContainsKey("Balance"))
            {
                row["Balance"] = ConvertToPrice("#Q", row["Balance"], false, false);
            }
            if (row.ContainsKey("Value"))
            {
                row["StockValue"] = ConvertToPrice(row["Currency"], (ConvertPriceFromStringToDouble(row["Balance"]) * ConvertPriceFromStringToDouble(row["Value"])).ToString(), false, false);
            }
            if (row.ContainsKey("AgreementPrice"))
            {
                double price = Convert.ToDouble(row["AgreementPrice"]), amount = Convert.ToDouble(row["AgreementAmount"]), discount = Convert.ToDouble(row["AgreementDiscount"]), billIntervall = Convert.ToDouble(row["BillIntervall"]);
                row["PriceBill"] = ConvertToPrice(textBoxOrderAgreementCurrency.Text, CalculateAgreementPrice(price, 1, discount, billIntervall, 0).ToString(), false, false);
                row["PriceMonth"] = ConvertToPrice(textBoxOrderAgreementCurrency.Text, CalculateAgreementPrice(price, 1, 0, 1, 0).ToString(), false, false);
                row["TotalpriceBill"] = ConvertToPrice(textBoxOrderAgreementCurrency.Text, CalculateAgreementPrice(price, amount, discount, billIntervall, 0).ToString(), false, false);
                row["TotalpriceMonth"] = ConvertToPrice(textBoxOrderAgreementCurrency.Text, CalculateAgreementPrice(price, amount, discount, 1, 0).ToString(), false, false);
                if (row["AgreementCanceled"] == strStandard_Yes)
                {
                    row["End"] = GetLastOrderAgreementEndDate(Convert.ToDateTime(row["Start"]), Convert.ToInt32(row["Length"]), true, Convert.ToDateTime(row["AgreementCanceledDate"]), Convert.ToInt32(row["CancelTime"])).ToShortDateString();
                }
            }
            if (ordersSql != "")
            {
                double priceExcl = 0, priceIncl = 0;
                try
                {
                    SqlCommand command = new SqlCommand(ordersSql, connection);
                    command.Parameters.AddWithValue("@Number", number);
                    connection.Open();
                    SqlDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        double price = (100 - Convert.ToDouble(reader["Discount"])) * Convert.ToDouble(reader["Price"]) * Convert.ToDouble(reader["Amount"]) / 100;
                        priceExcl += price;
                        priceIncl += CalculatePriceInclVat(price, Convert.ToDouble(reader["VatPercent"]));
                    }
                }
                catch (SqlException exception)
                {
                    SqlExceptionError(exception);
                }
                finally
                {
                    connection.Close();
                }
                row["PriceExcl"] = priceExcl.ToString();
                row["PriceIncl"] = priceIncl.ToString();
            }
            return row;
        }

        /// <summary>
        /// A cell of the export as the export form's text type says: 1 quotes a number that starts
        /// with 0 (digits only), 2 quotes every cell, 0 none. A quote inside is doubled.
        /// </summary>
        private static string ExportCell(string text, int textType)
        {
            bool number = text.Length > 0;
            foreach (char character in text)
            {
                if (!char.IsDigit(character))
                {
                    number = false;
                }
            }
            if (textType == 2 || textType == 1 && number && text.StartsWith("0"))
            {
                return "\"" + text.Replace("\"", "\"\"") + "\"";
            }
            return text;
        }

        /// <summary>
        /// The List menu item, enabled with the list export (ShowContextMenu), shows the current
        /// list in the list window: its column headers in row 0 of the window's items, then one
        /// row a listed row. The window's Export leaves its flag for the main window's next
        /// activation, as the export forms do (ExportList), which writes the rows (ExportListRows).
        /// </summary>
        private void ToolStripMenuItemList_Click(object sender, EventArgs e)
        {
            ListView listView;
            switch (currentListView)
            {
                case SelectedListView.Agreement: listView = listViewAgreementDocument; break;
                case SelectedListView.Bill: listView = listViewBill; break;
                case SelectedListView.BillRemind: listView = listViewBillRemind; break;
                case SelectedListView.CancelConfirm: listView = listViewCancelConfirm; break;
                case SelectedListView.CreditBill: listView = listViewCreditBill; break;
                case SelectedListView.Customer: listView = listViewCustomerList; break;
                case SelectedListView.Document: listView = listViewDocument; break;
                case SelectedListView.Ocr: listView = listViewImport; break;
                case SelectedListView.Offer: listView = listViewOffer; break;
                case SelectedListView.OrderAgreement: listView = listViewOrderAgreement; break;
                case SelectedListView.OrderFee: listView = listViewOrderFee; break;
                case SelectedListView.OrderService: listView = listViewOrderService; break;
                case SelectedListView.Payment: listView = listViewPayment; break;
                case SelectedListView.StockTemplate: listView = listViewStockTemplate; break;
                case SelectedListView.StockTransaction: listView = listViewStockTransaction; break;
                case SelectedListView.TemplateAgreement: listView = listViewTemplateAgreement; break;
                case SelectedListView.TemplateFee: listView = listViewTemplateFee; break;
                case SelectedListView.TemplateService: listView = listViewTemplateService; break;
                default: return;
            }
            ExportListForm.aLength = listView.Items.Count + 1;
            ExportListForm.bLength = listView.Columns.Count;
            ExportListForm.item = new string[ExportListForm.aLength, ExportListForm.bLength];
            for (int j = 0; j < ExportListForm.bLength; j++)
            {
                ExportListForm.item[0, j] = listView.Columns[j].Text;
                for (int i = 0; i < listView.Items.Count; i++)
                {
                    ExportListForm.item[i + 1, j] = j < listView.Items[i].SubItems.Count ? listView.Items[i].SubItems[j].Text : "";
                }
            }
            currentAction = Action.ExportList;
            MakeFormVisible(ExportListForm);
        }

        /// <summary>
        /// Writes the list window's rows, its headers first, to a file the user picks, as
        /// GetDataFromList writes a list that has no export form: semicolons, no quoting.
        /// </summary>
        private void ExportListRows()
        {
            saveFileDialog.Filter = "Text|*.txt;*.csv|All|*.*";
            if (saveFileDialog.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }
            using (StreamWriter writer = new StreamWriter(saveFileDialog.FileName, false, Encoding.GetEncoding(encodingCodePage)))
            {
                for (int i = 0; i < ExportListForm.aLength; i++)
                {
                    string[] cells = new string[ExportListForm.bLength];
                    for (int j = 0; j < cells.Length; j++)
                    {
                        cells[j] = ExportListForm.item[i, j];
                    }
                    writer.WriteLine(string.Join(";", cells));
                }
            }
        }

        /// <summary>
        /// The offer and OCR import lists sort as the others (listViewDocument_ColumnClick): the
        /// sorted column again turns the direction, another column starts ascending.
        /// </summary>
        private void listViewOffer_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            currentSortAscendingOffer = e.Column != currentColumnOffer || !currentSortAscendingOffer;
            currentColumnOffer = (short)e.Column;
            SortListView(listViewOffer, (short)e.Column, currentSortAscendingOffer);
        }

        private void listViewImport_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            currentSortAscendingOcr = e.Column != currentColumnOcr || !currentSortAscendingOcr;
            currentColumnOcr = (short)e.Column;
            SortListView(listViewImport, (short)e.Column, currentSortAscendingOcr);
        }

        /// <summary>
        /// Loads the bill chosen in the bill list, or copies or moves the bill tab's selected post
        /// to it when the list was opened for that.
        /// </summary>
        private void BillListForm_buttonOK_Click(object sender, EventArgs e)
        {
            BillListForm.CloseForm();
            if (BillListForm.currentAction == BillList.Action.None)
                SelectBill(BillListForm.listView);
            else
                CopyOrMovePostToChosenBill();
        }

        /// <summary>
        /// Adds every customer in the customer list to the group chosen in the dialog, or makes
        /// an inactive membership active again.
        /// </summary>
        private void CustomerGroupMassAddForm_buttonOK_Click(object sender, EventArgs e)
        {
            CustomerGroupMassAddForm.Visible = false;
            string groupName = CustomerGroupMassAddForm.comboBox.Text;
            if (groupName == "")
            {
                return;
            }
            SqlConnection connection = ConnectToDatabase(databaseConnection2);
            try
            {
                connection.Open();
                foreach (ListViewItem item in listViewCustomerList.Items)
                {
                    SqlCommand command = new SqlCommand("UPDATE CustomerGroupPost SET Active = 'True' WHERE CustomerGroupID = (SELECT CustomerGroupID FROM CustomerGroup WHERE Active = 'True' AND Name = @Name) " +
                        "AND CustomerID = (SELECT CustomerID FROM Customer WHERE CustomerNumber = @CustomerNumber)", connection);
                    command.Parameters.AddWithValue("@Name", groupName);
                    command.Parameters.AddWithValue("@CustomerNumber", item.Text);
                    if (command.ExecuteNonQuery() == 0)
                    {
                        command.CommandText = "INSERT INTO [CustomerGroupPost] ([Active],[CustomerGroupID],[CustomerID]) VALUES('True', (SELECT CustomerGroupID FROM CustomerGroup WHERE Active = 'True' AND Name = @Name), " +
                            "(SELECT CustomerID FROM Customer WHERE CustomerNumber = @CustomerNumber))";
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
            }
            finally
            {
                connection.Close();
            }
            InsertLogEntry(SqlTransactionType.MultiUpdate, "CustomerGroupPost", "-1");
        }

        /// <summary>
        /// The customer list's Customer Groups menu item opens the dialog that adds the listed
        /// customers to a group; the list's groups button opens the group search.
        /// </summary>
        private void toolStripMenuItemCustomerGroups_Click(object sender, EventArgs e)
        {
            MakeFormVisible(CustomerGroupMassAddForm);
        }

        private void buttonCustomerListGroups_Click(object sender, EventArgs e)
        {
            MakeFormVisible(CustomerGroupSearchForm);
        }

        /// <summary>
        /// The customer list is recorded as the list that the context menu and its commands act
        /// on, as the other lists record themselves; a right click opens the menu.
        /// </summary>
        private void listViewCustomerList_MouseDown(object sender, MouseEventArgs e)
        {
            currentListView = SelectedListView.Customer;
            if (e.Button == MouseButtons.Right)
            {
                ShowContextMenu(listViewCustomerList, listViewCustomerList.PointToScreen(e.Location), true);
            }
        }

        /// <summary>
        /// The Customer Group menu item opens the group window, the customer tab's group button the
        /// dialog that adds the current customer to groups; the main window's next activation
        /// loads the groups again.
        /// </summary>
        private void ToolStripMenuItemCustomerGroup_Click(object sender, EventArgs e)
        {
            currentAction = Action.CustomerGroup;
            MakeFormVisible(CustomerGroupForm);
        }

        private void buttonCustomerGroupAdd_Click(object sender, EventArgs e)
        {
            currentAction = Action.CustomerGroupAdd;
            CustomerGroupAddForm.customerID = currentCustomer;
            MakeFormVisible(CustomerGroupAddForm);
        }

        /// <summary>
        /// The Supplier menu item opens the supplier window; the main window's next activation
        /// loads the suppliers again. The Campaign menu item opens the campaign window.
        /// </summary>
        private void ToolStripMenuItemSupplier_Click(object sender, EventArgs e)
        {
            currentAction = Action.Supplier;
            MakeFormVisible(SupplierForm);
        }

        private void ToolStripMenuItemCampaign_Click(object sender, EventArgs e)
        {
            MakeFormVisible(CampaignForm);
        }

        /// <summary>
        /// While the group search dialog is open, its ticked groups replace the single group of the
        /// customer search.
        /// </summary>
        private void CustomerGroupSearch_VisibleChanged(object sender, EventArgs e)
        {
            comboBoxCustomerSearchGroup.Enabled = !CustomerGroupSearchForm.Visible;
        }
    }
}
