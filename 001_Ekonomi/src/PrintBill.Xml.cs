/*
 * Turns one bill, reminder or credit bill into a UBL XML file on disk and returns its path.
 * WriteBillXml loads the document's lines through GetXmlLines and checks the parties and lines. It
 * then sums VAT per rate and streams the XML with an XmlWriter, through WriteXmlParty,
 * WriteXmlTaxCategory, WriteXmlValue and WriteXmlAmount. Every element is written in the cac or
 * cbc namespace held in the two constants. The nested Write calls must stay balanced with
 * WriteEndElement, because the element order is the order of the calls.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace Ekonomi
{
    /// <summary>
    /// The e-invoice: a bill, reminder or credit bill as a Peppol BIS Billing 3.0 document in UBL 2.1,
    /// built with the helpers of the other pieces for dates, prices, unit codes, scheme IDs, country
    /// codes and VAT numbers (their lists are in Resources\data.xml).
    /// </summary>
    public partial class PrintBill : Form
    {
        private const string xmlCac = "urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2";
        private const string xmlCbc = "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2";

        /// <summary>
        /// Writes the document with its service, agreement and fee lines (a credit bill: the lines it
        /// credits, as a CreditNote; a reminder: its fees, with the address and currency of its bill)
        /// to folder\Table_Number.xml and returns that file's path. What the helpers reject (no
        /// organisation number, a VAT number that is no valid one, no lines, a line without text) is
        /// collected with AddXmlErrorMessage and shown; then no file is written and null is returned.
        /// </summary>
        private string WriteBillXml(Table table, DataRow row, DataRow customer, DataRow company, string folder)
        {
            bool credit = table == Table.CreditBill;
            // A reminder has no currency or billing address of its own, so its bill's row is
            // loaded by BillID and used for these. The other two document types use their own row.
            DataRow bill = table == Table.BillRemind ? GetDocumentRow("Bill", "BillID", row["BillID"].ToString()) : row;
            DataTable lines = GetXmlLines(table, row[table.ToString() + "ID"].ToString());
            // A null from either lookup ends here with null and no message of its own; GetXmlLines
            // has already reported a database error through SqlExceptionError.
            if (bill == null || lines == null)
            {
                return null;
            }
            string number = GetColumnText(row, "BillNumber", "Number");
            string currency = bill["Currency"].ToString().Trim();
            // Bill values win over the customer's. For example, an empty BillCity on the bill and
            // "Lund" on the customer gives "Lund".
            Func<string, string> buyer = column => GetColumnText(bill, column) != "" ? GetColumnText(bill, column) : GetColumnText(customer, column);
            // Dashes and spaces are stripped, so "123456-7890" becomes "1234567890". The VAT
            // number is also upper-cased, so a lower-case country prefix still passes
            // CheckValidVatNumber.
            string sellerNumber = company["OrganisationNumber"].ToString().Replace("-", "").Replace(" ", "").Trim();
            string sellerVat = company["VatNumber"].ToString().Replace("-", "").Replace(" ", "").Trim().ToUpper();
            string buyerNumber = customer["OrganisationNumber"].ToString().Replace("-", "").Replace(" ", "").Trim();
            string sellerCountry = GetCountryIdentificationCode(sellerVat, sellerNumber, company["Country"].ToString(), company["ZipCode"].ToString());
            // The buyer has no VAT column, so an empty VAT number is passed and the country comes
            // from the organisation number, country and zip code.
            string buyerCountry = GetCountryIdentificationCode("", buyerNumber, buyer("BillCountry"), buyer("BillZipCode"));

            // Every check appends to the same message, so the user sees all problems of the
            // document at once and not only the first.
            string errorMessage = "";
            if (sellerNumber == "")
            {
                errorMessage = AddXmlErrorMessage(errorMessage, "The company has no organisation number.\r\n");
            }
            if (!CheckValidVatNumber(sellerVat))
            {
                errorMessage = AddXmlErrorMessage(errorMessage, "The VAT number of the company is not valid: " + sellerVat + "\r\n");
            }
            if (buyerNumber == "")
            {
                errorMessage = AddXmlErrorMessage(errorMessage, "The customer has no organisation number.\r\n");
            }
            if (lines.Rows.Count == 0)
            {
                errorMessage = AddXmlErrorMessage(errorMessage, "The document has no lines.\r\n");
            }
            foreach (DataRow line in lines.Rows)
            {
                if (line["Description"].ToString().Trim() == "")
                {
                    errorMessage = AddXmlErrorMessage(errorMessage, "A line has no description.\r\n");
                }
            }
            if (errorMessage != "")
            {
                string message = "The e-invoice " + number + " could not be created:\r\n" + errorMessage;
                MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return null;
            }

            // The array holds one slot per line, so there is room even if every line has its own
            // rate. Slots that never receive a line stay unused.
            TaxSubtotal[] taxSubtotals = new TaxSubtotal[lines.Rows.Count];
            double lineTotal = 0;
            for (int i = 0; i < taxSubtotals.Length; i++)
            {
                taxSubtotals[i] = new TaxSubtotal();
            }
            for (int i = 0; i < taxSubtotals.Length; i++)
            {
                // The rounded amount feeds both the subtotal and lineTotal, so LineExtensionAmount
                // equals the sum of the line amounts as printed, since WriteXmlAmount also rounds
                // each line to cents.
                double lineAmount = Math.Round((double)lines.Rows[i]["Amount"], 2, MidpointRounding.AwayFromZero);
                double rate = (double)lines.Rows[i]["VatPercent"];
                TaxSubtotal taxSubtotal = taxSubtotals[GetIndexForARate(taxSubtotals, rate)];
                taxSubtotal.AddTotalExclVat(lineAmount);
                // VAT is the line amount times its percent, left unrounded here. For example,
                // 100.00 at 25 adds 25 to the slot for rate 25.
                taxSubtotal.AddTotalVat(lineAmount * rate / 100);
                lineTotal += lineAmount;
            }
            double vatTotal = 0;
            foreach (TaxSubtotal taxSubtotal in taxSubtotals)
            {
                // Each slot's VAT is rounded before it is summed, so TaxAmount equals the sum of
                // the printed subtotal amounts. For example, slots with 37.50 and 2.40 give 39.90,
                // and with lines of 170.00 the payable amount is 209.90.
                vatTotal += taxSubtotal.Used ? Math.Round(taxSubtotal.TotalVat, 2, MidpointRounding.AwayFromZero) : 0;
            }

            // XmlWriter.Create replaces an existing file of the same name, so writing the same
            // document again overwrites its earlier file.
            string fileName = Path.Combine(folder, table.ToString() + "_" + number + ".xml");
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            // This is UTF-8 without a byte order mark.
            settings.Encoding = new UTF8Encoding(false);
            using (XmlWriter writer = XmlWriter.Create(fileName, settings))
            {
                string document = credit ? "CreditNote" : "Invoice";
                // The root element and its namespace follow the document type, so a credit bill
                // becomes a CreditNote and every other table becomes an Invoice.
                writer.WriteStartElement(document, "urn:oasis:names:specification:ubl:schema:xsd:" + document + "-2");
                // Both prefixes are declared once on the root, so the child elements below reuse
                // them without declaring them again.
                writer.WriteAttributeString("xmlns", "cac", null, xmlCac);
                writer.WriteAttributeString("xmlns", "cbc", null, xmlCbc);
                WriteXmlValue(writer, "CustomizationID", "urn:cen.eu:en16931:2017#compliant#urn:fdc:peppol.eu:2017:poacc:billing:3.0");
                WriteXmlValue(writer, "ProfileID", "urn:fdc:peppol.eu:2017:poacc:billing:01:1.0");
                WriteXmlValue(writer, "ID", number);
                // The issue date is read from the BillDate column of the row itself for all three
                // document types.
                WriteXmlValue(writer, "IssueDate", GetPeppolDateFormat(GetColumnText(row, "BillDate")));
                // Only an invoice gets a due date and, further down, payment means; a credit note
                // gets neither.
                if (!credit)
                {
                    WriteXmlValue(writer, "DueDate", GetPeppolDateFormat(GetColumnText(row, "DueDate")));
                }
                WriteXmlValue(writer, credit ? "CreditNoteTypeCode" : "InvoiceTypeCode", credit ? "381" : "380");
                WriteXmlValue(writer, "DocumentCurrencyCode", currency);
                // The customer's reference is used when it is set, and otherwise the customer
                // number fills BuyerReference.
                WriteXmlValue(writer, "BuyerReference", customer["YourReference"].ToString().Trim() != "" ? customer["YourReference"].ToString().Trim() : customer["CustomerNumber"].ToString());

                writer.WriteStartElement("cac", "AccountingSupplierParty", xmlCac);
                // The F-tax statement is written only when the company's flag is set and its
                // country resolves to "SE".
                WriteXmlParty(writer, sellerNumber, sellerCountry, company["Name"].ToString(), company["Address1"].ToString(), company["Address2"].ToString(), company["City"].ToString(), company["ZipCode"].ToString(), sellerVat,
                    Convert.ToBoolean(company["Fskatt"]) && sellerCountry == "SE");
                writer.WriteEndElement();
                writer.WriteStartElement("cac", "AccountingCustomerParty", xmlCac);
                // The billing name falls back to the customer's name. The buyer's organisation
                // number is given as its VAT number only when CheckValidVatNumber accepts it, and
                // it is upper-cased.
                WriteXmlParty(writer, buyerNumber, buyerCountry, buyer("BillName") != "" ? buyer("BillName") : customer["Name"].ToString(), buyer("BillAddress1"), buyer("BillAddress2"), buyer("BillCity"), buyer("BillZipCode"),
                    CheckValidVatNumber(buyerNumber) ? buyerNumber.ToUpper() : "", false);
                writer.WriteEndElement();

                // Payment to the company's IBAN, else its bankgiro, else its plusgiro, by the bill's OCR.
                string iban = company["IBAN"].ToString().Replace(" ", "");
                // The same priority picks both the account and, further down, the branch ID. For
                // example, an empty IBAN and a bankgiro of "123-4567" give the account "1234567"
                // with the ID "SE:BANKGIRO".
                string account = (iban != "" ? iban : company["Bankgiro"].ToString() != "" ? company["Bankgiro"].ToString() : company["PlusGiro"].ToString()).Replace("-", "").Replace(" ", "");
                if (!credit && account != "")
                {
                    writer.WriteStartElement("cac", "PaymentMeans", xmlCac);
                    WriteXmlValue(writer, "PaymentMeansCode", "30");
                    // An empty OCR leaves PaymentID out, because WriteXmlValue skips empty text.
                    WriteXmlValue(writer, "PaymentID", GetColumnText(row, "OCR") ?? "");
                    writer.WriteStartElement("cac", "PayeeFinancialAccount", xmlCac);
                    WriteXmlValue(writer, "ID", account);
                    writer.WriteStartElement("cac", "FinancialInstitutionBranch", xmlCac);
                    WriteXmlValue(writer, "ID", iban != "" ? company["BIC"].ToString() : company["Bankgiro"].ToString() != "" ? "SE:BANKGIRO" : "SE:PLUSGIRO");
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                }

                writer.WriteStartElement("cac", "TaxTotal", xmlCac);
                WriteXmlAmount(writer, "TaxAmount", currency, vatTotal);
                // Only slots that received a line become TaxSubtotal elements, the same filter
                // that built vatTotal.
                foreach (TaxSubtotal taxSubtotal in taxSubtotals)
                {
                    if (taxSubtotal.Used)
                    {
                        writer.WriteStartElement("cac", "TaxSubtotal", xmlCac);
                        WriteXmlAmount(writer, "TaxableAmount", currency, taxSubtotal.TotalExclVat);
                        WriteXmlAmount(writer, "TaxAmount", currency, taxSubtotal.TotalVat);
                        WriteXmlTaxCategory(writer, "TaxCategory", taxSubtotal.TaxRate);
                        writer.WriteEndElement();
                    }
                }
                writer.WriteEndElement();

                writer.WriteStartElement("cac", "LegalMonetaryTotal", xmlCac);
                WriteXmlAmount(writer, "LineExtensionAmount", currency, lineTotal);
                // No document-level allowances or charges are written, so the tax-exclusive amount
                // equals the line total. No prepaid amount is written either, so the payable
                // amount equals the tax-inclusive amount.
                WriteXmlAmount(writer, "TaxExclusiveAmount", currency, lineTotal);
                WriteXmlAmount(writer, "TaxInclusiveAmount", currency, lineTotal + vatTotal);
                WriteXmlAmount(writer, "PayableAmount", currency, lineTotal + vatTotal);
                writer.WriteEndElement();

                int lineNumber = 0;
                foreach (DataRow line in lines.Rows)
                {
                    double quantity = (double)line["Quantity"];
                    double lineAmount = (double)line["Amount"];
                    // Line IDs count from 1 in the order GetXmlLines returns them: service,
                    // agreement and fee posts, then credit bill posts.
                    lineNumber += 1;
                    writer.WriteStartElement("cac", credit ? "CreditNoteLine" : "InvoiceLine", xmlCac);
                    WriteXmlValue(writer, "ID", lineNumber.ToString());
                    writer.WriteStartElement("cbc", credit ? "CreditedQuantity" : "InvoicedQuantity", xmlCbc);
                    writer.WriteAttributeString("unitCode", GetValidUnitCode(line["Unit"].ToString()));
                    // The invariant culture keeps the decimal point, so 1.5 is written as "1.5"
                    // and not as "1,5" under a Swedish locale.
                    writer.WriteString(quantity.ToString(CultureInfo.InvariantCulture));
                    writer.WriteEndElement();
                    WriteXmlAmount(writer, "LineExtensionAmount", currency, lineAmount);
                    writer.WriteStartElement("cac", "Item", xmlCac);
                    WriteXmlValue(writer, "Name", line["Description"].ToString().Trim());
                    WriteXmlTaxCategory(writer, "ClassifiedTaxCategory", (double)line["VatPercent"]);
                    writer.WriteEndElement();
                    writer.WriteStartElement("cac", "Price", xmlCac);
                    // The unit price is derived from the amount, so 100 over a quantity of 3 is
                    // written as 33.33. A zero quantity gives a price of 0 instead of a division
                    // by zero.
                    WriteXmlAmount(writer, "PriceAmount", currency, quantity == 0 ? 0 : lineAmount / quantity);
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            return fileName;
        }

        /// <summary>
        /// The party of a document: its endpoint is the organisation number with the scheme that
        /// GetXmlSchemeID gives; a VAT number and the Swedish F-tax approval as its tax schemes.
        /// </summary>
        private void WriteXmlParty(XmlWriter writer, string organisationNumber, string country, string name, string address1, string address2, string city, string zipCode, string vatNumber, bool fskatt)
        {
            // The organisation number serves both as the endpoint and as the legal entity's
            // CompanyID, and the name serves both as the party name and as the registration name.
            writer.WriteStartElement("cac", "Party", xmlCac);
            writer.WriteStartElement("cbc", "EndpointID", xmlCbc);
            // The scheme attribute comes from the organisation number together with the resolved
            // country code.
            writer.WriteAttributeString("schemeID", GetXmlSchemeID(organisationNumber, country));
            writer.WriteString(organisationNumber);
            writer.WriteEndElement();
            writer.WriteStartElement("cac", "PartyName", xmlCac);
            WriteXmlValue(writer, "Name", name);
            writer.WriteEndElement();
            writer.WriteStartElement("cac", "PostalAddress", xmlCac);
            WriteXmlValue(writer, "StreetName", address1);
            WriteXmlValue(writer, "AdditionalStreetName", address2);
            WriteXmlValue(writer, "CityName", city);
            WriteXmlValue(writer, "PostalZone", zipCode);
            writer.WriteStartElement("cac", "Country", xmlCac);
            WriteXmlValue(writer, "IdentificationCode", country);
            writer.WriteEndElement();
            writer.WriteEndElement();
            // Tax schemes are written as pairs of value and scheme ID, the VAT number first and
            // the F-tax statement second. A pair with an empty value is skipped, so a party
            // without VAT or F-tax gets no PartyTaxScheme at all.
            foreach (string[] taxScheme in new string[][] { new string[] { vatNumber, "VAT" }, new string[] { fskatt ? "Godkänd för F-skatt" : "", "TAX" } })
            {
                if (taxScheme[0] != "")
                {
                    writer.WriteStartElement("cac", "PartyTaxScheme", xmlCac);
                    WriteXmlValue(writer, "CompanyID", taxScheme[0]);
                    writer.WriteStartElement("cac", "TaxScheme", xmlCac);
                    WriteXmlValue(writer, "ID", taxScheme[1]);
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                }
            }
            writer.WriteStartElement("cac", "PartyLegalEntity", xmlCac);
            WriteXmlValue(writer, "RegistrationName", name);
            WriteXmlValue(writer, "CompanyID", organisationNumber);
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        /// <summary>
        /// A VAT category: standard rate (S) with its percent, or zero rated (Z) at 0 %.
        /// </summary>
        private void WriteXmlTaxCategory(XmlWriter writer, string element, double rate)
        {
            writer.WriteStartElement("cac", element, xmlCac);
            // Any rate above zero is category S, and zero is Z. For example, 25 writes ID S with
            // Percent 25, and 0 writes Z with Percent 0.
            WriteXmlValue(writer, "ID", rate > 0 ? "S" : "Z");
            WriteXmlValue(writer, "Percent", rate.ToString(CultureInfo.InvariantCulture));
            writer.WriteStartElement("cac", "TaxScheme", xmlCac);
            WriteXmlValue(writer, "ID", "VAT");
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        /// <summary>
        /// A basic element with its text; empty text writes nothing, as Peppol allows no empty element.
        /// </summary>
        private void WriteXmlValue(XmlWriter writer, string element, string value)
        {
            // Whitespace-only text counts as empty, and the text that is written is trimmed.
            if (value != null && value.Trim() != "")
            {
                writer.WriteElementString("cbc", element, xmlCbc, value.Trim());
            }
        }

        /// <summary>
        /// An amount in the document's currency, rounded to cents and written by ConvertToXmlPrice.
        /// </summary>
        private void WriteXmlAmount(XmlWriter writer, string element, string currency, double amount)
        {
            writer.WriteStartElement("cbc", element, xmlCbc);
            writer.WriteAttributeString("currencyID", currency);
            // Amounts are rounded half away from zero to two decimals with a point, so 0.125
            // becomes "0.13". That text then passes through ConvertToXmlPrice.
            writer.WriteString(ConvertToXmlPrice(Math.Round(amount, 2, MidpointRounding.AwayFromZero).ToString("0.00", CultureInfo.InvariantCulture)));
            writer.WriteEndElement();
        }

        /// <summary>
        /// The lines of the document, priced as GetBillAmountArray prices them: a bill's service,
        /// agreement and fee posts, a reminder's fees, and the posts a credit bill credits with its own
        /// credit lines (whose VAT is an amount). Each line has its text, quantity, unit (of its
        /// service or agreement template), amount excluding VAT, VAT percent and its post's own row
        /// (Post, for the other values of a printed line); null on a database error.
        /// </summary>
        private DataTable GetXmlLines(Table table, string id)
        {
            DataTable lines = new DataTable();
            lines.Columns.Add("Description");
            lines.Columns.Add("Quantity", typeof(double));
            lines.Columns.Add("Unit");
            lines.Columns.Add("Amount", typeof(double));
            lines.Columns.Add("VatPercent", typeof(double));
            // The source row is kept with each line, so callers can read the post's other columns.
            lines.Columns.Add("Post", typeof(DataRow));
            foreach (string post in new string[] { "ServicePost", "AgreementPost", "FeePost", "CreditBillPost" })
            {
                string condition;
                // A bill takes its service, agreement and fee posts by BillID, and a reminder
                // takes only the fee posts by BillRemindID. A credit bill takes its own credit
                // bill posts, plus the posts of the other three tables that its active credit rows
                // point to. Any other combination is skipped.
                if (table == Table.Bill && post != "CreditBillPost")
                {
                    condition = post + ".BillID = @ID";
                }
                else if (table == Table.BillRemind && post == "FeePost")
                {
                    condition = "FeePost.BillRemindID = @ID";
                }
                else if (table == Table.CreditBill && post == "CreditBillPost")
                {
                    condition = "CreditBillPost.CreditBillID = @ID";
                }
                else if (table == Table.CreditBill)
                {
                    // For FeePost this reads FeePost.FeePostID IN (SELECT CreditFeePost.FeePostID
                    // FROM CreditFeePost WHERE CreditFeePost.Active = 'True' AND
                    // CreditFeePost.CreditBillID = @ID).
                    condition = string.Format("{0}.{0}ID IN (SELECT Credit{0}.{0}ID FROM Credit{0} WHERE Credit{0}.Active = 'True' AND Credit{0}.CreditBillID = @ID)", post);
                }
                else
                {
                    continue;
                }
                string template = post == "ServicePost" ? "TemplateService" : post == "AgreementPost" ? "TemplateAgreement" : "";
                // Only service and agreement posts have a template, and their unit is read from it
                // by a subquery. Fee and credit lines get an empty unit.
                string unit = template == "" ? "" : string.Format(", (SELECT {0}.Unit FROM {0} WHERE {0}.{0}ID = {1}.{0}ID) AS Unit", template, post);
                DataTable rows = new DataTable();
                SqlConnection connection = ConnectToDatabase(databaseConnection2);
                try
                {
                    // Only posts marked active are read.
                    SqlCommand command = new SqlCommand("SELECT " + post + ".*" + unit + " FROM " + post + " WHERE " + post + ".Active = 'True' AND " + condition, connection);
                    command.Parameters.AddWithValue("@ID", id);
                    new SqlDataAdapter(command).Fill(rows);
                }
                catch (SqlException sqlException)
                {
                    SqlExceptionError(sqlException);
                    // One failing query discards the lines already gathered, and the finally block
                    // still closes the connection before the return.
                    return null;
                }
                finally
                {
                    connection.Close();
                }
                foreach (DataRow row in rows.Rows)
                {
                    double price = Convert.ToDouble(row["Price"]);
                    // For template posts the Amount column holds the quantity. Fee and credit
                    // lines count as one unit, with their price as the line amount.
                    double quantity = template == "" ? 1 : Convert.ToDouble(row["Amount"]);
                    double amount = price;
                    if (post == "ServicePost")
                    {
                        amount = CalculateServicePrice(price, quantity, Convert.ToDouble(row["Discount"]));
                    }
                    else if (post == "AgreementPost")
                    {
                        amount = CalculateAgreementPrice(price, quantity, Convert.ToDouble(row["Discount"]), Convert.ToDouble(row["BillIntervall"]), Convert.ToDouble(row["BillIntervallDays"]));
                    }
                    // Credit bill posts store VAT as an amount, so the percent is derived from it.
                    // For example, VAT 25 on a price of 100 gives 25.00, and a zero price gives 0
                    // without dividing.
                    double vatPercent = post != "CreditBillPost" ? Convert.ToDouble(row["VatPercent"]) : price == 0 ? 0 : Math.Round(Convert.ToDouble(row["Vat"]) * 100 / price, 2);
                    lines.Rows.Add(row["Description"].ToString(), quantity, template == "" ? "" : row["Unit"].ToString(), amount, vatPercent, row);
                }
            }
            return lines;
        }
    }
}
