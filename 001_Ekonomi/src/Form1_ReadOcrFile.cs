/*
 * Imports one bank payment file into the database and returns a status line for the caller to
 * show. ReadOcrFile first parses the file into an in-memory array of Payments. Files whose
 * extension contains "xml" are walked as an ISO 20022 bank-to-customer debit/credit notification,
 * and all other files are read as fixed-width text lines in either the BGMAX or the Totalin
 * layout, chosen by the header record. It then rejects a file already recorded in OCRfile, looks
 * up a BillID for each payment carrying an OCR value, inserts one OCRfile row and one Payment row
 * per parsed entry, and calls RemoveOcrFileImport to delete both when the Payment insert fails. A
 * single SqlConnection is opened and closed around each database step in turn.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Windows.Forms;
using System.Management;


namespace Ekonomi
{
    public partial class Form1 : Form
    {




        /// <summary>
        /// Returns a localised text describing the outcome. On success it is the summary "date:
        /// count transactions". For format, read and duplicate problems it names the problem. It is
        /// an empty string where the problem was already shown in a message box or passed to
        /// SqlExceptionError. Parsing always finishes before the first database call, so a file
        /// rejected during parsing writes nothing.
        /// </summary>
        private String ReadOcrFile(String fileName)
        {
            // wordsMatched is never changed, so every test "add == wordsMatched" below is true
            // exactly when add is true.
            Boolean wordsMatched = true;
            // add turns true at the first transaction record of a text file and is never reset, so
            // continuation records met before any transaction record are skipped instead of
            // writing into a slot that has no payment.
            Boolean add = false;

            // An empty or null file name ends the method at once, without touching the disk or the
            // database.
            if (String.IsNullOrEmpty(fileName))
                return "";





            // The array starts with 100 slots, each filled with a new Payments object, because
            // fields are written below by index without any null check.
            Payments[] payments = new Payments[100];
            for (Int32 n = 0; n < payments.Length; n++)
            {
                payments[n] = new Payments();
            }

            // dateOCR stays at the current time unless the XML header carries CreDtTm or a text
            // header line is parsed. It is both the key used for the duplicate check and the
            // OCRDate stored in OCRfile.
            DateTime dateOCR = DateTime.Now;
            String toAccount = "";
            // These two totals become the Payments and TotalAmount columns of OCRfile. For XML
            // they are summed per parsed transaction. For text files they are summed from the
            // section footer records (15 or 90) rather than counted from the parsed records.
            Int32 OCRTotalTransactions = 0;
            Double OCRTotalAmount = 0;
            // i is the index of the last filled slot and starts at -1, so i + 1 is the number of
            // parsed payments in every loop below, and a file without transactions leaves it at
            // zero and inserts no Payment rows.
            Int16 i = -1;
            // ocrFileDate and ocrFileStore stay empty until a text header line is recognised.
            // ocrFileStore keeps header text whose content selects BGMAX or Totalin handling for
            // every later line.
            String ocrFileDate = "";
            String ocrFileStore = "";
            // fromBGAccount and its currency come from the text section start records and stay set
            // until the next such record, so every payment in between shares them.
            String fromBGAccount = "";
            String fromBGAccountCurrency = "";
            // toIBAN and fromIBAN are method-wide: an IBAN read in one XML transaction stays set
            // and serves as the account fallback for all later transactions until another IBAN
            // replaces it.
            String toIBAN = "";
            String fromIBAN = "";
            String accountBIC = "";
            // type records the detected layout ("XML", "BG" or "TI"). It is stored in OCRfile and
            // used in the duplicate check, and an empty value after parsing means no header was
            // recognised.
            String type = "";
            // messageID is only filled from the XML group header, so for text files it stays empty
            // and a duplicate of such a file is matched on date and type alone.
            String messageID = "";


            // The branch is chosen on the extension alone: any extension containing "xml" after
            // lower-casing takes the ISO 20022 path, and everything else is read as fixed-width
            // text.
            if (Path.GetExtension(fileName).ToLower().Contains("xml"))
            {
                TempText(Path.GetExtension(fileName).ToLower());
                XmlDocument xmlDocument = new XmlDocument();
                // With XmlResolver set to null, Load does not resolve external DTDs or entities
                // referenced by the file.
                xmlDocument.XmlResolver = null;
                TempText("XML 1");
                try
                {
                    // A load failure, whether the file is missing or is not well-formed XML, is
                    // shown to the user and ends the import with an empty return.
                    xmlDocument.Load(fileName);
                }
                catch (Exception _exception)
                {
                    MessageBox.Show(_exception.Message, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return "";
                }

                // type is set as soon as the XML loads, so the empty-type check after parsing
                // never fires for XML files.
                type = "XML";
                // contentFound becomes true once a GrpHdr or Ntfctn element is seen under the
                // notification element.
                Boolean contentFound = false;
                TempText("XML 2");
                // Only direct children of the root element are examined. The contentFound check at
                // the end of this loop runs after each child, so the first child must be the
                // notification element; any other first child, such as a comment or another
                // message type, ends the import.
                foreach (XmlNode documentNode in xmlDocument.DocumentElement.ChildNodes)
                {
                    // Inside the notification element, GrpHdr supplies the message id and creation
                    // time, and each Ntfctn supplies the account and its entries; both may appear
                    // several times and are read in document order.
                    if (documentNode.Name == "BkToCstmrDbtCdtNtfctn")
                    {
                        foreach (XmlNode messageNode in documentNode.ChildNodes)
                        {
                            if (messageNode.Name == "GrpHdr")
                            {
                                contentFound = true;
                                TempText("XML 3");
                                foreach (XmlNode headerNode in messageNode.ChildNodes)
                                {
                                    if (headerNode.Name == "MsgId")
                                        messageID = headerNode.InnerText.Trim();
                                    else if (headerNode.Name == "CreDtTm")
                                    {
                                        try
                                        {
                                            // With RoundtripKind, a value ending in Z parses as
                                            // UTC and a value with an offset is converted to local
                                            // time, while a value without either stays
                                            // unspecified.
                                            dateOCR = DateTime.Parse(headerNode.InnerText, null, DateTimeStyles.RoundtripKind);
                                        }
                                        catch (Exception _exception)
                                        {
                                            // An unparsable CreDtTm is fatal: ProcessStop is
                                            // called, the value is shown and logged, and the
                                            // method returns an empty string before anything
                                            // reaches the database.
                                            ProcessStop();
                                            String q = "The date (CreDtTm) in the file '" + fileName + "' has the value '" + headerNode.InnerText + "' and could not be parsed.";
                                            MessageBox.Show(q, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                            SaveErrorLogEntry(DateTime.Now, q, _exception.Message);
                                            return "";
                                        }
                                    }
                                }
                            }
                            // A notification can hold several Ntfctn blocks; their account values
                            // overwrite the method-wide ones, so each block's entries use the
                            // account last read before them.
                            if (messageNode.Name == "Ntfctn")
                            {
                                contentFound = true;
                                TempText("XML 4");
                                foreach (XmlNode notificationNode in messageNode.ChildNodes)
                                {
                                    // The Acct block sets values shared by every later
                                    // transaction: the account's Othr/Id goes to toAccount, its
                                    // IBAN to toIBAN and the servicer BIC to accountBIC.
                                    if (notificationNode.Name == "Acct")
                                    {
                                        foreach (XmlNode accountNode in notificationNode.ChildNodes)
                                        {
                                            if (accountNode.Name == "Id")
                                            {
                                                foreach (XmlNode accountIdNode in accountNode.ChildNodes)
                                                {
                                                    if (accountIdNode.Name == "Othr")
                                                    {
                                                        foreach (XmlNode accountOtherNode in accountIdNode.ChildNodes)
                                                        {
                                                            if (accountOtherNode.Name == "Id")
                                                                toAccount = accountOtherNode.InnerText.Trim();
                                                        }
                                                    }
                                                    if (accountIdNode.Name == "IBAN")
                                                        toIBAN = accountIdNode.InnerText.Trim();
                                                }
                                            }
                                            if (accountNode.Name == "Svcr")
                                            {
                                                foreach (XmlNode servicerNode in accountNode.ChildNodes)
                                                {
                                                    if (servicerNode.Name == "FinInstnId")
                                                    {
                                                        foreach (XmlNode servicerInstitutionNode in servicerNode.ChildNodes)
                                                        {
                                                            if (servicerInstitutionNode.Name == "BIC")
                                                                accountBIC = servicerInstitutionNode.InnerText.Trim();
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // Each Ntry is one booked entry. Its dates and bank
                                    // transaction codes are gathered first and then copied to
                                    // every TxDtls payment nested in it, so an Ntry without TxDtls
                                    // adds no payment, and values that appear after NtryDtls in
                                    // document order do not reach its payments.
                                    if (notificationNode.Name == "Ntry")
                                    {
                                        // defaultDate is one captured timestamp used as a
                                        // sentinel: a date still equal to it means the element was
                                        // absent or could not be parsed.
                                        DateTime defaultDate = DateTime.Now;
                                        DateTime bookingDate = defaultDate;
                                        DateTime valueDate = defaultDate;
                                        String familyCode = "";
                                        String subFamilyCode = "";
                                        String proprietaryCode = "";
                                        String issuer = "";
                                        String entryReference = "";
                                        TempText("XML 5");
                                        foreach (XmlNode entryNode in notificationNode.ChildNodes)
                                        {
                                            if (entryNode.Name == "BookgDt")
                                            {
                                                foreach (XmlNode bookingDateNode in entryNode.ChildNodes)
                                                {
                                                    if (bookingDateNode.Name == "Dt")
                                                    {
                                                        try
                                                        {
                                                            // Convert.ToDateTime uses the current culture, and a
                                                            // failing value is ignored, so bookingDate keeps the
                                                            // sentinel.
                                                            bookingDate = Convert.ToDateTime(bookingDateNode.InnerText);
                                                        }
                                                        catch (Exception)
                                                        {
                                                        }
                                                    }
                                                }
                                            }
                                            if (entryNode.Name == "ValDt")
                                            {
                                                foreach (XmlNode valueDateNode in entryNode.ChildNodes)
                                                {
                                                    if (valueDateNode.Name == "Dt")
                                                    {
                                                        try
                                                        {
                                                            // Same rule as the booking date: an unreadable value
                                                            // date leaves the sentinel in place, which makes the
                                                            // booking date take over below.
                                                            valueDate = Convert.ToDateTime(valueDateNode.InnerText);
                                                        }
                                                        catch (Exception)
                                                        {
                                                        }
                                                    }
                                                }
                                            }
                                            // The entry reference is kept per Ntry and later
                                            // stored in each payment's BGCnumber.
                                            if (entryNode.Name == "NtryRef")
                                                entryReference = entryNode.InnerText.Trim();
                                            // The family code, sub-family code, proprietary code
                                            // and issuer from the bank transaction code block are
                                            // kept per Ntry and copied unchanged to each of its
                                            // payments.
                                            if (entryNode.Name == "BkTxCd")
                                            {
                                                foreach (XmlNode transactionCodeNode in entryNode.ChildNodes)
                                                {
                                                    if (transactionCodeNode.Name == "Domn")
                                                    {
                                                        foreach (XmlNode domainNode in transactionCodeNode.ChildNodes)
                                                        {
                                                            if (domainNode.Name == "Fmly")
                                                            {
                                                                foreach (XmlNode familyNode in domainNode.ChildNodes)
                                                                {
                                                                    if (familyNode.Name == "Cd")
                                                                        familyCode = familyNode.InnerText.Trim();
                                                                    else if (familyNode.Name == "SubFmlyCd")
                                                                        subFamilyCode = familyNode.InnerText.Trim();
                                                                }
                                                            }
                                                        }
                                                    }
                                                    if (transactionCodeNode.Name == "Prtry")
                                                    {
                                                        foreach (XmlNode proprietaryNode in transactionCodeNode.ChildNodes)
                                                        {
                                                            if (proprietaryNode.Name == "Cd")
                                                                proprietaryCode = proprietaryNode.InnerText.Trim();
                                                            else if (proprietaryNode.Name == "Issr")
                                                                issuer = proprietaryNode.InnerText.Trim();
                                                        }
                                                    }
                                                }
                                            }
                                            if (entryNode.Name == "NtryDtls")
                                            {
                                                foreach (XmlNode entryDetailsNode in entryNode.ChildNodes)
                                                {
                                                    // Every TxDtls element becomes exactly one payment
                                                    // slot and adds one to the transaction count,
                                                    // whatever amount it carries.
                                                    if (entryDetailsNode.Name == "TxDtls")
                                                    {
                                                        // Growth is checked before i is incremented. With
                                                        // 100 slots it triggers when i is 98, making the
                                                        // array 400 long before slot 99 is filled, so
                                                        // payments[i] never runs past the end.
                                                        if ((i + 3) > payments.Length) //Add more space in the array, if needed
                                                        {
                                                            // The enlarged array is built in two passes:
                                                            // existing entries are copied with Payments.Copy
                                                            // into fresh objects of an array 300 longer, then
                                                            // copied again into a new array of that size. Each
                                                            // added slot holds a new Payments, so later writes
                                                            // always find an object.
                                                            Payments[] paymentsCopy = new Payments[payments.Length + 300];
                                                            for (Int32 a = 0; a < payments.Length; a++)
                                                            {
                                                                paymentsCopy[a] = new Payments();
                                                                paymentsCopy[a].Copy(payments[a]);
                                                            }
                                                            for (Int32 a = payments.Length; a < paymentsCopy.Length; a++)
                                                            {
                                                                paymentsCopy[a] = new Payments();
                                                            }
                                                            payments = null;

                                                            payments = new Payments[paymentsCopy.Length];
                                                            for (Int32 a = 0; a < payments.Length; a++)
                                                            {
                                                                payments[a] = new Payments();
                                                                payments[a].Copy(paymentsCopy[a]);
                                                            }
                                                            paymentsCopy = null;
                                                        }

                                                        TempText("XML 6");
                                                        i = (short)(i + 1);
                                                        OCRTotalTransactions = OCRTotalTransactions + 1;
                                                        // The value date is used first. Only when it still
                                                        // equals the sentinel does the booking date apply,
                                                        // and if both are absent the payment keeps the time
                                                        // at which this Ntry was reached.
                                                        payments[i].Date = valueDate;
                                                        if (payments[i].Date == defaultDate)
                                                            payments[i].Date = bookingDate;
                                                        payments[i].FamilyCode = familyCode;
                                                        payments[i].SubFamilyCode = subFamilyCode;
                                                        payments[i].ProprietaryCode = proprietaryCode;
                                                        payments[i].Issuer = issuer;
                                                        // The account servicer BIC is a default for the
                                                        // payment, which a creditor agent BIC inside the
                                                        // transaction replaces.
                                                        payments[i].BGCnumber = entryReference;
                                                        payments[i].BIC = accountBIC;
                                                        // Every XML payment gets PaymentCode 200, while text
                                                        // payments take it from the record (BGMAX) or use 99
                                                        // (Totalin).
                                                        payments[i].PaymentCode = 200;
                                                        TempText("XML 7");

                                                        // Transaction children are handled in document
                                                        // order, and several of the rules below depend on
                                                        // that order, notably how Reference and Text are
                                                        // filled.
                                                        foreach (XmlNode transactionNode in entryDetailsNode.ChildNodes)
                                                        {
                                                            if (transactionNode.Name == "AmtDtls")
                                                            {
                                                                foreach (XmlNode amountDetailsNode in transactionNode.ChildNodes)
                                                                {
                                                                    if (amountDetailsNode.Name == "TxAmt")
                                                                    {
                                                                        foreach (XmlNode amountNode in amountDetailsNode.ChildNodes)
                                                                        {
                                                                            if (amountNode.Name == "Amt")
                                                                            {
                                                                                // Each Amt is stored and also added to the file
                                                                                // total, so an XML file's OCRTotalAmount is the sum
                                                                                // of the parsed amounts as returned by
                                                                                // ConvertPriceFromStringToDouble.
                                                                                payments[i].Amount = ConvertPriceFromStringToDouble(amountNode.InnerText);
                                                                                OCRTotalAmount = payments[i].Amount + OCRTotalAmount;
                                                                                try
                                                                                {
                                                                                    // If the Amt element has no Ccy attribute, the
                                                                                    // indexer yields null and reading Value throws. The
                                                                                    // exception is swallowed, and Currency keeps
                                                                                    // whatever it held.
                                                                                    payments[i].Currency = amountNode.Attributes["Ccy"].Value;
                                                                                }
                                                                                catch (Exception)
                                                                                {
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                            if (transactionNode.Name == "RltdPties")
                                                            {
                                                                foreach (XmlNode partyNode in transactionNode.ChildNodes)
                                                                {
                                                                    // Dbtr and UltmtDbtr feed the same fields, so the
                                                                    // one later in document order decides name, zip
                                                                    // code, city, country and organisation number, while
                                                                    // AdrLine text from both ends up joined in Address.
                                                                    if (partyNode.Name == "Dbtr" || partyNode.Name == "UltmtDbtr")
                                                                    {
                                                                        foreach (XmlNode debtorNode in partyNode.ChildNodes)
                                                                        {
                                                                            if (debtorNode.Name == "Nm")
                                                                                payments[i].Name1 = debtorNode.InnerText;
                                                                            if (debtorNode.Name == "PstlAdr")
                                                                            {
                                                                                foreach (XmlNode addressNode in debtorNode.ChildNodes)
                                                                                {
                                                                                    if (addressNode.Name == "PstCd")
                                                                                        payments[i].ZipCode = addressNode.InnerText.Trim();
                                                                                    else if (addressNode.Name == "TwnNm")
                                                                                        payments[i].City = addressNode.InnerText.Trim();
                                                                                    else if (addressNode.Name == "AdrLine")
                                                                                    {
                                                                                        // AdrLine values are joined with ", " in order.
                                                                                        // StrtNm only fills an empty address, so it is
                                                                                        // ignored after an AdrLine, and any AdrLine after it
                                                                                        // is appended to it.
                                                                                        if (payments[i].Address == "")
                                                                                            payments[i].Address = addressNode.InnerText.Trim();
                                                                                        else
                                                                                            payments[i].Address = payments[i].Address + ", " + addressNode.InnerText.Trim();
                                                                                    }
                                                                                    else if (addressNode.Name == "StrtNm")
                                                                                    {
                                                                                        if (payments[i].Address == "")
                                                                                            payments[i].Address = addressNode.InnerText.Trim();
                                                                                    }
                                                                                    else if (addressNode.Name == "Ctry")
                                                                                        payments[i].Country = addressNode.InnerText.Trim();
                                                                                }
                                                                            }
                                                                            if (debtorNode.Name == "Id")
                                                                            {
                                                                                foreach (XmlNode debtorIdNode in debtorNode.ChildNodes)
                                                                                {
                                                                                    if (debtorIdNode.Name == "OrgId")
                                                                                    {
                                                                                        foreach (XmlNode organisationNode in debtorIdNode.ChildNodes)
                                                                                        {
                                                                                            if (organisationNode.Name == "Othr")
                                                                                            {
                                                                                                foreach (XmlNode organisationOtherNode in organisationNode.ChildNodes)
                                                                                                {
                                                                                                    if (organisationOtherNode.Name == "Id")
                                                                                                        payments[i].OrganisationNumber = organisationOtherNode.InnerText.Trim();
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                    else if (partyNode.Name == "DbtrAcct")
                                                                    {
                                                                        // Only the debtor account's Othr id is stored on the
                                                                        // payment itself; its IBAN goes to the method-wide
                                                                        // fallback.
                                                                        foreach (XmlNode debtorAccountNode in partyNode.ChildNodes)
                                                                        {
                                                                            if (debtorAccountNode.Name == "Id")
                                                                            {
                                                                                foreach (XmlNode debtorAccountIdNode in debtorAccountNode.ChildNodes)
                                                                                {
                                                                                    // The debtor IBAN goes to fromIBAN rather than to
                                                                                    // the payment. It then serves as the FromAccount
                                                                                    // fallback for this transaction and for every later
                                                                                    // one that lacks an Othr id.
                                                                                    if (debtorAccountIdNode.Name == "IBAN")
                                                                                        fromIBAN = debtorAccountIdNode.InnerText.Trim();
                                                                                    if (debtorAccountIdNode.Name == "Othr")
                                                                                    {
                                                                                        foreach (XmlNode debtorOtherNode in debtorAccountIdNode.ChildNodes)
                                                                                        {
                                                                                            if (debtorOtherNode.Name == "Id")
                                                                                                payments[i].FromAccount = debtorOtherNode.InnerText.Trim();
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                    else if (partyNode.Name == "CdtrAcct")
                                                                    {
                                                                        foreach (XmlNode creditorAccountNode in partyNode.ChildNodes)
                                                                        {
                                                                            if (creditorAccountNode.Name == "Id")
                                                                            {
                                                                                foreach (XmlNode creditorAccountIdNode in creditorAccountNode.ChildNodes)
                                                                                {
                                                                                    // A creditor IBAN overwrites the account-level
                                                                                    // toIBAN for this and all following transactions,
                                                                                    // whereas a creditor Othr id sets only this
                                                                                    // payment's ToAccount.
                                                                                    if (creditorAccountIdNode.Name == "IBAN")
                                                                                        toIBAN = creditorAccountIdNode.InnerText.Trim();
                                                                                    if (creditorAccountIdNode.Name == "Othr")
                                                                                    {
                                                                                        foreach (XmlNode creditorOtherNode in creditorAccountIdNode.ChildNodes)
                                                                                        {
                                                                                            if (creditorOtherNode.Name == "Id")
                                                                                                payments[i].ToAccount = creditorOtherNode.InnerText.Trim();
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                            if (transactionNode.Name == "RmtInf")
                                                            {
                                                                foreach (XmlNode remittanceNode in transactionNode.ChildNodes)
                                                                {
                                                                    // Unstructured lines fill Reference first, then
                                                                    // Text, and further lines are appended to Text on
                                                                    // new lines. For example, Ustrd lines A, B and C
                                                                    // give Reference "A" and Text "B\r\nC".
                                                                    if (remittanceNode.Name == "Ustrd")
                                                                    {
                                                                        if (payments[i].Reference == "")
                                                                            payments[i].Reference = remittanceNode.InnerText.Trim();
                                                                        else if (payments[i].Text == "")
                                                                            payments[i].Text = remittanceNode.InnerText.Trim();
                                                                        else
                                                                            payments[i].Text = payments[i].Text + "\r\n" + remittanceNode.InnerText.Trim();
                                                                    }
                                                                    else if (remittanceNode.Name == "Strd")
                                                                    {
                                                                        foreach (XmlNode structuredNode in remittanceNode.ChildNodes)
                                                                        {
                                                                            if (structuredNode.Name == "CdtrRefInf")
                                                                            {
                                                                                foreach (XmlNode referenceNode in structuredNode.ChildNodes)
                                                                                {
                                                                                    if (referenceNode.Name == "Ref")
                                                                                    {
                                                                                        // A structured creditor reference becomes the OCR
                                                                                        // value and overwrites Reference, even one already
                                                                                        // filled from Ustrd. Only payments with an OCR value
                                                                                        // are matched against Bill later.
                                                                                        payments[i].OCR = referenceNode.InnerText.Trim();
                                                                                        payments[i].Reference = referenceNode.InnerText.Trim();
                                                                                    }
                                                                                }
                                                                            }
                                                                            if (structuredNode.Name == "RfrdDocInf")
                                                                            {
                                                                                foreach (XmlNode documentInfoNode in structuredNode.ChildNodes)
                                                                                {
                                                                                    // A referred document number is used only when
                                                                                    // nothing earlier in document order has set
                                                                                    // Reference.
                                                                                    if (documentInfoNode.Name == "Nb" && payments[i].Reference == "")
                                                                                        payments[i].Reference = documentInfoNode.InnerText.Trim();
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                            if (transactionNode.Name == "RltdAgts")
                                                            {
                                                                foreach (XmlNode agentNode in transactionNode.ChildNodes)
                                                                {
                                                                    if (agentNode.Name == "DbtrAgt")
                                                                    {
                                                                        foreach (XmlNode debtorAgentNode in agentNode.ChildNodes)
                                                                        {
                                                                            if (debtorAgentNode.Name == "FinInstnId")
                                                                            {
                                                                                foreach (XmlNode debtorAgentInstitutionNode in debtorAgentNode.ChildNodes)
                                                                                {
                                                                                    if (debtorAgentInstitutionNode.Name == "BIC")
                                                                                        payments[i].FromBIC = debtorAgentInstitutionNode.InnerText.Trim();
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                    if (agentNode.Name == "CdtrAgt")
                                                                    {
                                                                        foreach (XmlNode creditorAgentNode in agentNode.ChildNodes)
                                                                        {
                                                                            if (creditorAgentNode.Name == "FinInstnId")
                                                                            {
                                                                                foreach (XmlNode creditorAgentInstitutionNode in creditorAgentNode.ChildNodes)
                                                                                {
                                                                                    if (creditorAgentInstitutionNode.Name == "BIC")
                                                                                        payments[i].BIC = creditorAgentInstitutionNode.InnerText.Trim();
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                            if (transactionNode.Name == "AddtlTxInf")
                                                            {
                                                                // Additional transaction information is appended to
                                                                // Text after any Ustrd text already collected, on a
                                                                // new line.
                                                                if (payments[i].Text == "")
                                                                    payments[i].Text = transactionNode.InnerText.Trim();
                                                                else
                                                                    payments[i].Text = payments[i].Text + "\r\n" + transactionNode.InnerText.Trim();
                                                            }
                                                        }

                                                        TempText("XML 8");
                                                        // Account fallbacks apply once all children are
                                                        // read. ToAccount keeps an explicit creditor Othr
                                                        // id, otherwise takes the notification account id,
                                                        // and otherwise takes the latest toIBAN. FromAccount
                                                        // falls back to fromIBAN, which may itself be empty.
                                                        if (payments[i].ToAccount == "" && toAccount != "")
                                                            payments[i].ToAccount = toAccount;
                                                        else if (payments[i].ToAccount == "")
                                                            payments[i].ToAccount = toIBAN;
                                                        if (payments[i].FromAccount == "")
                                                            payments[i].FromAccount = fromIBAN;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (documentNode.Name == "BkToCstmrAcctRpt")
                    {
                        // Account reports and statements are recognised only to tell the user that
                        // these ISO messages carry no payments. The import stops with an empty
                        // return after the message, and any other selectedLanguage value falls to
                        // the last branch.
                        String q = "";
                        if (selectedLanguage == "en")
                            q = "The file '" + fileName + "' does not contain any payments because this file has the following ISO structure:\r\n\r\nBank To Customer Account Report";
                        else if (selectedLanguage == "no")
                            q = "Filen '" + fileName + "' inneholder ingen betalinger fordi denne filen har følgende ISO-struktur:\r\n\r\nBank To Customer Account Report";
                        else if (selectedLanguage == "de")
                            q = "Filen '" + fileName + "' indeholder ingen betalinger, fordi denne fil har følgende ISO-struktur:\r\n\r\nBank To Customer Account Report";
                        else if (selectedLanguage == "fi")
                            q = "Tiedoston '" + fileName + "' ei sisällä maksuja, koska tiedostolla on seuraava ISO-rakenne:\r\n\r\nBank To Customer Account Report";
                        else
                            q = "Filen '" + fileName + "' innehåller inga inbetalningar eftersom denna fil har följande ISO-struktur:\r\n\r\nBank To Customer Account Report";
                        MessageBox.Show(q, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return "";
                    }
                    else if (documentNode.Name == "BkToCstmrStmt")
                    {
                        String q = "";
                        if (selectedLanguage == "en")
                            q = "The file '" + fileName + "' does not contain any payments because this file has the following ISO structure:\r\n\r\nBank To Customer Statement";
                        else if (selectedLanguage == "no")
                            q = "Filen '" + fileName + "' inneholder ingen betalinger fordi denne filen har følgende ISO-struktur:\r\n\r\nBank To Customer Statement";
                        else if (selectedLanguage == "de")
                            q = "Filen '" + fileName + "' indeholder ingen betalinger, fordi denne fil har følgende ISO-struktur:\r\n\r\nBank To Customer Statement";
                        else if (selectedLanguage == "fi")
                            q = "Tiedoston '" + fileName + "' ei sisällä maksuja, koska tiedostolla on seuraava ISO-rakenne:\r\n\r\nBank To Customer Statement";
                        else
                            q = "Filen '" + fileName + "' innehåller inga inbetalningar eftersom denna fil har följande ISO-struktur:\r\n\r\nBank To Customer Statement";
                        MessageBox.Show(q, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return "";
                    }

                    // This runs for each child of the root. If that child has not produced a
                    // GrpHdr or Ntfctn by now, the file is rejected as wrongly formatted with an
                    // empty return.
                    if (!contentFound)
                    {
                        String q = "";
                        if (selectedLanguage == "en")
                            q = "The file '" + fileName + "' has the wrong format.";
                        else if (selectedLanguage == "no")
                            q = "Filen '" + fileName + "' har feil format.";
                        else if (selectedLanguage == "de")
                            q = "Filen '" + fileName + "' har forkerte format.";
                        else if (selectedLanguage == "fi")
                            q = "Tiedostossa '" + fileName + "' on väärä muoto.";
                        else
                            q = "Filen '" + fileName + "' har fel format.";
                        MessageBox.Show(q, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return "";
                    }
                }
            }
            else
            {
                // Text lines are buffered in a string array of 100 empty strings. The parse loop
                // stops at the first empty entry, so both unused slots and a blank line in the
                // file end the data.
                String[] OCRFileLines = new String[100];
                for (Int32 n = 0; n < OCRFileLines.Length; n++)
                {
                    OCRFileLines[n] = "";
                }
                

                // encodingCodePage decides how the file's bytes are decoded, so letters outside
                // ASCII in names and texts depend on it matching the file.
                System.Text.Encoding enc = System.Text.Encoding.GetEncoding(encodingCodePage);
                FileStream fileStream = null;
                try
                {
                    // Problems opening the file, such as a missing file or denied access, are
                    // shown here and end with an empty return.
                    fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                }
                catch (Exception _exception)
                {
                    MessageBox.Show(_exception.Message, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return "";
                }


                StreamReader streamReader = null;
                try
                {
                    streamReader = new StreamReader(fileStream, enc);
                }
                catch (Exception _exception)
                {
                    MessageBox.Show(_exception.Message, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return "";
                }


                try
                {
                    String line = null;
                    // counter is the number of lines stored so far and the index where the next
                    // line goes.
                    Int16 counter = 0;
                    while (true)
                    {
                        // ReadLine returns null at end of file, which ends the loop. Line
                        // terminators are stripped, so each entry starts directly with its
                        // two-character record type.
                        line = streamReader.ReadLine();
                        if (null == line)
                            break;
                        OCRFileLines[counter] = line;
                        counter = (Int16)(counter + 1);
                        // The buffer is grown while at least five slots remain. With 100 slots,
                        // storing the 96th line makes counter + 5 equal 101, and
                        // IncreaseStringArray is called with the buffer and 100; its result
                        // replaces the buffer.
                        if ((counter + 5) > OCRFileLines.Length) //Add more space in the array, if needed
                            OCRFileLines = IncreaseStringArray(OCRFileLines, 100);
                    }
                }
                catch (Exception _exception)
                {
                    // Errors during reading are split into file-not-found and everything else.
                    // Both are shown, logged with SaveErrorLogEntry and returned as a localised
                    // "has not been imported" text rather than an empty string.
                    if (_exception is FileNotFoundException)
                    {
                        string eMessage = "";
                        if (selectedLanguage=="en")
                            eMessage = "Could not find the file.";
                        else if (selectedLanguage == "no")
                            eMessage = "Kan ikke finne filen.";
                        else if (selectedLanguage == "de")
                            eMessage = "Kan ikke finde filen.";
                        else if (selectedLanguage == "fi")
                            eMessage = "Tiedostoa ei löytynyt.";
                        else
                            eMessage = "Kan inte hitta filen.";

                        MessageBox.Show(eMessage, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        SaveErrorLogEntry(DateTime.Now, "File not found: " + fileName, _exception.Message);
                        if (selectedLanguage=="en")
                            return "Error: the file '" + fileName + "' has not been imported.";
                        else if (selectedLanguage == "no")
                            return "Feil: filen '" + fileName + "' har ikke blitt importert.";
                        else if (selectedLanguage == "de")
                            return "Fejl: filen '" + fileName + "' er ikke blevet importeret.";
                        else if (selectedLanguage == "fi")
                            return "Virhe: tiedoston '" + fileName + "' ei ole tuotu.";
                        else
                            return "Fel: filen '" + fileName + "' har inte importerats.";
                    }
                    else
                    {
                        string eMessage = "";
                        if (selectedLanguage == "en")
                            eMessage = "Could not open the file '";
                        else if (selectedLanguage == "no")
                            eMessage = "Kan ikke åpne filen '";
                        else if (selectedLanguage == "de")
                            eMessage = "Kan ikke åbne filen '";
                        else if (selectedLanguage == "fi")
                            eMessage = "Tiedostoa '";
                        else
                            eMessage = "Kan inte öppna filen '";

                        MessageBox.Show(eMessage, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        SaveErrorLogEntry(DateTime.Now, "Problem reading file: " + fileName, _exception.Message);
                        if (selectedLanguage == "en")
                            return "Error: the file '" + fileName + "' has not been imported.";
                        else if (selectedLanguage == "no")
                            return "Feil: filen '" + fileName + "' har ikke blitt importert.";
                        else if (selectedLanguage == "de")
                            return "Fejl: filen '" + fileName + "' er ikke blevet importeret.";
                        else if (selectedLanguage == "fi")
                            return "Virhe: tiedostosta '" + fileName + "' ei ole tuotu.";
                        else
                            return "Fel: filen '" + fileName + "' har inte importerats.";
                    }
                }
                finally
                {
                    // Both the stream and the reader are closed on every path out of the read,
                    // including the error returns above.
                    fileStream.Close();
                    streamReader.Close();
                }


                try
                {
                    Int32 c = 0;
                    // Lines are handled in order until the first empty entry. Every branch reads
                    // fixed column positions with Substring, so a line shorter than a field it
                    // needs throws ArgumentOutOfRangeException and is reported by the first catch
                    // below.
                    while (c < OCRFileLines.Length && !String.IsNullOrEmpty(OCRFileLines[c]))
                    {
                        // A Totalin header has record type 00 and contains "totalin" in any case.
                        // It fixes type "TI" and reads the file timestamp from the fourteen
                        // characters starting at index 14 as year, month, day, hour, minute and
                        // second.
                        if (OCRFileLines[c].Substring(0, 2) == "00" && OCRFileLines[c].ToLower().Contains("totalin"))
                        {
                            //Intro: Totalin
                            ocrFileDate = OCRFileLines[c].Substring(2, 12);
                            // ocrFileStore is the ten characters at index 39. The Totalin record
                            // branches below run only if this text contains "totalin", because
                            // they test it and not type.
                            ocrFileStore = OCRFileLines[c].Substring(39, 10);
                            type = "TI";
                            try
                            {
                                String year = OCRFileLines[c].Substring(14, 4);
                                String month = OCRFileLines[c].Substring(18, 2);
                                String day = OCRFileLines[c].Substring(20, 2);
                                String hour = OCRFileLines[c].Substring(22, 2);
                                String minute = OCRFileLines[c].Substring(24, 2);
                                String second = OCRFileLines[c].Substring(26, 2);

                                
                                // A non-numeric or out-of-range part makes Convert or the DateTime
                                // constructor throw, and the method returns a plain English error
                                // without a message box.
                                dateOCR =  new DateTime(Convert.ToInt32(year), Convert.ToInt32(month), Convert.ToInt32(day), Convert.ToInt32(hour), Convert.ToInt32(minute), Convert.ToInt32(second));
                            }
                            catch (Exception)
                            {
                                return "The date in the file " + fileName + " could not be read.";
                            }
                        }
                        // A BGMAX header has record type 01 and contains "bgmax". Its timestamp is
                        // the fourteen characters from index 24, and the twenty characters from
                        // index 2 become ocrFileStore.
                        if (OCRFileLines[c].Substring(0, 2) == "01" && OCRFileLines[c].ToLower().Contains("bgmax"))
                        {
                            //Intro: BGMAX
                            ocrFileDate = OCRFileLines[c].Substring(22, 2);
                            ocrFileStore = OCRFileLines[c].Substring(2, 20);
                            type = "BG";
                            try
                            {
                                String year = OCRFileLines[c].Substring(24, 4);
                                String month = OCRFileLines[c].Substring(28, 2);
                                String day = OCRFileLines[c].Substring(30, 2);
                                String hour = OCRFileLines[c].Substring(32, 2);
                                String minute = OCRFileLines[c].Substring(34, 2);
                                String second = OCRFileLines[c].Substring(36, 2);

                                dateOCR =  new DateTime(Convert.ToInt32(year), Convert.ToInt32(month), Convert.ToInt32(day), Convert.ToInt32(hour), Convert.ToInt32(minute), Convert.ToInt32(second));
                            }
                            catch (Exception)
                            {
                                return "The date in the file " + fileName + " could not be read.";
                            }
                        }


                        // BGMAX record handling runs only when ocrFileStore contains "bgmax",
                        // which needs the 01 header on an earlier line or on this same line.
                        if (ocrFileStore.ToLower().Contains("bgmax"))
                        {
                            if (OCRFileLines[c].Substring(0, 2) == "05")
                            {
                                //Seksjonsstart for BGMAX
                                if (ocrFileDate == "" && ocrFileStore == "")
                                    return "The file " + fileName + " is missing an introductory line (01).";

                                // A section start (05) sets the receiving account from index 2 and
                                // its three-letter currency from index 22 for every transaction up
                                // to the next 05 record.
                                fromBGAccount = RemoveInitialZeros(OCRFileLines[c].Substring(2, 10));
                                fromBGAccountCurrency = OCRFileLines[c].Substring(22, 3);
                            }

                            

                            // Record types 20 and 21 each open a new payment slot. The following
                            // records 22 and 25 to 29 always write into the latest slot,
                            // payments[i].
                            if (OCRFileLines[c].Substring(0, 2) == "20" || OCRFileLines[c].Substring(0, 2) == "21")
                            {
                                //Transaksjonspost for BGMAX
                                if (ocrFileDate == "" && ocrFileStore == "")
                                    return "The file " + fileName + " is missing a section (05).";
                                
                                i = (short)(i + 1);
                                // The digit at index 55 decides whether the 25-character reference
                                // at index 12 is also kept as the OCR value; Reference always gets
                                // it.
                                Int16 kodeInnb = Convert.ToInt16(OCRFileLines[c].Substring(55, 1).Trim());

                                payments[i].FromAccount = RemoveInitialZeros(OCRFileLines[c].Substring(2, 10));
                                payments[i].ToBGAccount = fromBGAccount;
                                if (kodeInnb == 2)//Innbetaling etter tjenestens åpningstid plasseres helst i listen over innbetalinger
                                    payments[i].OCR = OCRFileLines[c].Substring(12, 25).Trim();
                                payments[i].Reference = OCRFileLines[c].Substring(12, 25).Trim();

                                if (OCRFileLines[c].Substring(0, 2) == "20")
                                //20 is payment and 21 is deduction
                                {
                                    // Amounts are 18 digits in minor units. "000000000000012345"
                                    // gives 123.45 in a 20 record, and the same digits in a 21
                                    // record give -123.45 through the division by -100.
                                    Double doubleValue = Convert.ToDouble(OCRFileLines[c].Substring(37, 18).Trim()) / 100;
                                    payments[i].Amount = doubleValue;
                                }
                                else
                                {
                                    Double doubleValue = Convert.ToDouble(OCRFileLines[c].Substring(37, 18).Trim()) / -100; 
                                    payments[i].Amount = doubleValue;
                                }
                                // The payment code is the digit at index 56, BGCnumber the twelve
                                // characters at index 57, and Avi the digit at index 69. Any
                                // non-digit there throws and is returned as a format error.
                                payments[i].PaymentCode = Convert.ToInt16(OCRFileLines[c].Substring(56, 1).Trim());
                                payments[i].BGCnumber = OCRFileLines[c].Substring(57, 12).Trim();
                                payments[i].Avi = Convert.ToInt16(OCRFileLines[c].Substring(69, 1).Trim());
                                // Avdragskod is read from index 70 only for 21 records; 20 records
                                // get 99.
                                if (OCRFileLines[c].Substring(0, 2) == "21")
                                    payments[i].Avdragskod = Convert.ToInt16(OCRFileLines[c].Substring(70, 1).Trim());
                                else
                                    payments[i].Avdragskod = 99;

                                add = true;
                            }
                            // A 22 record refines the current payment. It may set the OCR value
                            // and a still-empty reference, and replaces the amount only while it
                            // is zero, always dividing by +100 so that amount is positive.
                            if (OCRFileLines[c].Substring(0, 2) == "22")
                            {
                                //Tilleggspost for BGMAX
                                Int16 kodeInnb = Convert.ToInt16(OCRFileLines[c].Substring(55, 1).Trim());
                                if (kodeInnb == 2)//Innbetaling etter tjenestens åpningstid plasseres helst i listen over innbetalinger
                                    payments[i].OCR = OCRFileLines[c].Substring(12, 25).Trim();

                                if (payments[i].Reference == "")
                                    payments[i].Reference = OCRFileLines[c].Substring(12, 25).Trim();

                                if (payments[i].Amount == 0)
                                {
                                    Double doubleValue = Convert.ToDouble(OCRFileLines[c].Substring(37, 18).Trim()) / 100;
                                    payments[i].Amount = doubleValue;
                                }
                            }

                            // Payer text lines (25) are stacked in Text with line breaks, each
                            // taken from the 50 characters at index 2.
                            if (OCRFileLines[c].Substring(0, 2) == "25" && add == wordsMatched)//Add only if 20 or 21 is added, use variable "add"
                            {
                                //Betalarens tekstlinje for BGMAX
                                if (payments[i].Text == "")
                                    payments[i].Text = OCRFileLines[c].Substring(2, 50).Trim();
                                else
                                    payments[i].Text = payments[i].Text + "\r\n" + OCRFileLines[c].Substring(2, 50).Trim();
                            }
                        
                                

                            // The name, address, city/country and organisation-number records (26
                            // to 29) overwrite their fields on the current payment instead of
                            // appending, so a repeated record keeps only its last values.
                            if (OCRFileLines[c].Substring(0, 2) == "26" && add == wordsMatched)//Add only if 20 or 21 is added, use variable "add"
                            {
                                //Betalernavn for BGMAX
                                payments[i].Name1 = OCRFileLines[c].Substring(2, 35).Trim();
                                payments[i].Name2 = OCRFileLines[c].Substring(37, 35).Trim();
                            }
                            if (OCRFileLines[c].Substring(0, 2) == "27" && add == wordsMatched)//Add only if 20 or 21 is added, use variable "add"
                            {
                                //Betalerens adresse for BGMAX
                                payments[i].Address = OCRFileLines[c].Substring(2, 35).Trim();
                                payments[i].ZipCode = OCRFileLines[c].Substring(37, 9).Trim();
                            }
                            if (OCRFileLines[c].Substring(0, 2) == "28" && add == wordsMatched)//Add only if 20 or 21 is added, use variable "add"
                            {
                                payments[i].City = OCRFileLines[c].Substring(2, 35).Trim();
                                payments[i].Country = OCRFileLines[c].Substring(37, 37).Trim();
                            }
                            if (OCRFileLines[c].Substring(0, 2) == "29" && add == wordsMatched)//Add only if 20 or 21 is added, use variable "add"
                            {
                                payments[i].OrganisationNumber = OCRFileLines[c].Substring(2, 12).Trim();
                            }

                                    
                            // A 15 record closes a section. Every payment not yet finalised gets
                            // the date from index 37 (yyyyMMdd), the receiving account from index
                            // 2 and the currency from index 68. Because finalised payments are
                            // skipped, each section's payments take their values from their own
                            // footer.
                            if (OCRFileLines[c].Substring(0, 2) == "15")
                            {
                                //Totalreskontrosum BGMAX
                                Int16 c2 = 0;
                                while (c2 < i + 1)
                                {
                                    Payments p2 = payments[c2];
                                    if (p2.Finalised == false)
                                    {
                                        p2.Finalised = true;

                                        DateTime pDate = new DateTime(Convert.ToInt32(OCRFileLines[c].Substring(37, 4)), Convert.ToInt32(OCRFileLines[c].Substring(41, 2)), Convert.ToInt32(OCRFileLines[c].Substring(43, 2)));
                                        
                                        payments[c2].Date = pDate;
                                        payments[c2].ToAccount = RemoveInitialZeros(OCRFileLines[c].Substring(2, 35).Trim());
                                        payments[c2].Currency = OCRFileLines[c].Substring(68, 3).Trim();
                                    }
                                    c2 = (Int16)(c2 + 1);
                                }
                                // The footer's amount (18 digits at index 50, divided by 100) and
                                // count (8 digits at index 71) are added to the file totals, so a
                                // file with two sections reports the sum of both footers.
                                OCRTotalAmount = Convert.ToDouble(OCRFileLines[c].Substring(50, 18).Trim()) / 100 + OCRTotalAmount;
                                OCRTotalTransactions = Convert.ToInt32(OCRFileLines[c].Substring(71, 8)) + OCRTotalTransactions;
                            }


                            // A 70 record ends BGMAX parsing, and any lines after it are not read.
                            if (OCRFileLines[c].Substring(0, 2) == "70")
                                break;
                        }



                        // Totalin record handling runs only when ocrFileStore contains "totalin".
                        // Its record types overlap BGMAX ones (20, 25), so which block applies
                        // rests entirely on the header text.
                        if (ocrFileStore.ToLower().Contains("totalin"))
                        {
                            if (OCRFileLines[c].Substring(0, 2) == "10")
                            {
                                //Kontrollpost for avregning
                                if (ocrFileDate == "" && ocrFileStore == "")
                                    return "The file " + fileName + " is missing an introductory line (00).";

                                // A 10 record sets the account from the 36 characters at index 2
                                // and the currency from index 38. That currency is applied to each
                                // payment when the 90 record arrives.
                                fromBGAccount = RemoveInitialZeros(OCRFileLines[c].Substring(2, 36));
                                fromBGAccountCurrency = OCRFileLines[c].Substring(38, 3);
                            }






                            // Record types 20 and 25 each open a new payment whose OCR value is
                            // the 35 characters at index 2. A 20 record is a positive amount with
                            // its target account at index 69; a 25 record is a negative amount
                            // with it at index 70.
                            if (OCRFileLines[c].Substring(0, 2) == "20" || OCRFileLines[c].Substring(0, 2) == "25")
                            {
                                if (ocrFileDate == "" && ocrFileStore == "")
                                    return "The file " + fileName + " is missing a section (10).";

                                i = (short)(i + 1);
                                payments[i].OCR = OCRFileLines[c].Substring(2, 35).Trim();
                                if (OCRFileLines[c].Substring(0, 2) == "20")
                                {
                                    payments[i].ToBGAccount = RemoveInitialZeros(OCRFileLines[c].Substring(69, 8));
                                    
                                    // The 15-digit amount at index 37 is in minor units:
                                    // "000000000012345" becomes 123.45, or -123.45 in a 25 record.
                                    Double doubleValue = Convert.ToDouble(OCRFileLines[c].Substring(37, 15).Trim()) / 100;
                                    payments[i].Amount = doubleValue; 
                                }
                                else
                                {
                                    payments[i].ToBGAccount = RemoveInitialZeros(OCRFileLines[c].Substring(70, 8));
                                    
                                    Double doubleValue = Convert.ToDouble(OCRFileLines[c].Substring(37, 15).Trim()) / -100; 
                                    payments[i].Amount = doubleValue; 
                                }
                                // Totalin payments carry no payment code or avi, so both are set
                                // to 99, while BGCnumber is the 17 characters at index 52.
                                payments[i].PaymentCode = 99;
                                payments[i].BGCnumber = OCRFileLines[c].Substring(52, 17).Trim();
                                payments[i].Avi = 99;

                                // In a 25 record, Avdragskod is the digit at index 69, or 11 when
                                // that column is blank; 20 records always get 99.
                                if (OCRFileLines[c].Substring(0, 2) == "25")
                                {
                                    if (OCRFileLines[c].Substring(69, 1).Trim() != "")
                                    {
                                        Int16 tempAvdragskod = (Int16)Convert.ToInt32(OCRFileLines[c].Substring(69, 1).Trim());
                                        payments[i].Avdragskod = tempAvdragskod;
                                    }
                                    else
                                        payments[i].Avdragskod = 11;
                                }
                                else
                                    payments[i].Avdragskod = 99;

                                add = true;

                            }
                            // A 40 record holds two 35-character text fields. On the first such
                            // record, the first field also becomes Reference and Text gets both
                            // fields on separate lines; later 40 records append both fields.
                            if (OCRFileLines[c].Substring(0, 2) == "40" && add == wordsMatched)//Add only if 20 or 25 is added, use variable "add"
                            {
                                if (payments[i].Text == "")
                                {
                                    payments[i].Reference = OCRFileLines[c].Substring(2, 35).Trim();
                                    payments[i].Text = OCRFileLines[c].Substring(2, 35).Trim() + "\r\n" + OCRFileLines[c].Substring(37, 35).Trim();
                                }
                                else
                                    payments[i].Text = payments[i].Text + "\r\n" + OCRFileLines[c].Substring(2, 35).Trim() + "\r\n" + OCRFileLines[c].Substring(37, 35).Trim();
                            }
                            if (OCRFileLines[c].Substring(0, 2) == "50" && add == wordsMatched)//Add only if 20 or 25 is added, use variable "add"
                            {
                                payments[i].Name1 = OCRFileLines[c].Substring(2, 35).Trim();
                                payments[i].Name2 = OCRFileLines[c].Substring(37, 35).Trim();
                            }
                            if (OCRFileLines[c].Substring(0, 2) == "51" && add == wordsMatched)//Add only if 20 or 25 is added, use variable "add"
                            {
                                payments[i].Address = OCRFileLines[c].Substring(2, 35).Trim();
                                // The second address field is appended after a comma only when it
                                // is not blank.
                                if (OCRFileLines[c].Substring(37, 35).Trim() != "")
                                    payments[i].Address = payments[i].Address + ", " + OCRFileLines[c].Substring(37, 35).Trim();
                            }
                            if (OCRFileLines[c].Substring(0, 2) == "52" && add == wordsMatched)//Add only if 20 or 25 is added, use variable "add"
                            {
                                // Zip code, city and a two-character country are read from indexes
                                // 2, 11 and 46.
                                payments[i].ZipCode = OCRFileLines[c].Substring(2, 9).Trim();
                                payments[i].City = OCRFileLines[c].Substring(11, 35).Trim();
                                payments[i].Country = OCRFileLines[c].Substring(46, 2).Trim();
                            }
                            // A 60 record gives the payer's account from the 36 characters at
                            // index 2 and the organisation number from the 20 characters at index
                            // 39.
                            if (OCRFileLines[c].Substring(0, 2) == "60" && add == wordsMatched)//Add only if 20 or 25 is added, use variable "add"
                            {
                                payments[i].FromAccount = RemoveInitialZeros(OCRFileLines[c].Substring(2, 36));
                                payments[i].OrganisationNumber = OCRFileLines[c].Substring(39, 20).Trim();
                            }


                            // A 90 record closes the batch. Each unfinalised payment gets the date
                            // from index 27 (yyyyMMdd) and the currency of the last 10 record. The
                            // count at index 2 and the amount at index 10 are then added to the
                            // file totals.
                            if (OCRFileLines[c].Substring(0, 2) == "90")
                            {
                                Int16 c2 = 0;
                                while (c2 < i + 1)
                                {
                                    Payments p2 = payments[c2];
                                    if (p2.Finalised == false)
                                    {
                                        p2.Finalised = true;
                                        
                                        DateTime pDate2 = new DateTime(Convert.ToInt32(OCRFileLines[c].Substring(27, 4)), Convert.ToInt32(OCRFileLines[c].Substring(31, 2)), Convert.ToInt32(OCRFileLines[c].Substring(33, 2)));
                                        payments[c2].Date = pDate2;
                                        payments[c2].Currency = fromBGAccountCurrency;
                                    }
                                    c2 = (Int16)(c2 + 1);
                                }

                                OCRTotalAmount = Convert.ToDouble(OCRFileLines[c].Substring(10, 17).Trim()) / 100  + OCRTotalAmount;
                                OCRTotalTransactions = Convert.ToInt32(OCRFileLines[c].Substring(2, 8)) + OCRTotalTransactions;
                            }

                            // A 99 record ends Totalin parsing.
                            if (OCRFileLines[c].Substring(0, 2) == "99")
                                break;
                        }
              


                        // After every line, the payments array grows by 300 once fewer than five
                        // free slots remain, so the next transaction record can always write
                        // payments[i + 1]. The same two-pass copy as in the XML path keeps every
                        // slot filled.
                        Int16 ijBadLength = (Int16)payments.Length;
                        if ((i + 5) > ijBadLength) //Add more space in the array, if needed
                        {
                            Payments[] paymentsCopy = null;
                            paymentsCopy = new Payments[ijBadLength + 300];
                            for (Int32 a = 0; a < payments.Length; a++)
                            {
                                paymentsCopy[a] = new Payments();
                                paymentsCopy[a].Copy(payments[a]);
                            }
                            for (Int32 a = payments.Length; a < paymentsCopy.Length; a++)
                            {
                                paymentsCopy[a] = new Payments();
                            }
                            payments = null;

                            payments = new Payments[paymentsCopy.Length];
                            for (Int32 a = 0; a < payments.Length; a++)
                            {
                                payments[a] = new Payments();
                                payments[a].Copy(paymentsCopy[a]);
                            }
                            paymentsCopy = null;
                        }
                        c = c + 1;

                    }
                }
                catch (ArgumentOutOfRangeException)
                {
                    // Substring past the end of a short line lands here. The localised
                    // wrong-format text is returned without a message box and before any database
                    // work.
                    String q = "";
                    //line is to short
                    if (selectedLanguage == "en")
                        q = "One or more lines in the file '" + fileName + "' has the wrong format.";
                    else if (selectedLanguage == "no")
                        q = "En eller flere linjer i filen '" + fileName + "' har feil format.";
                    else if (selectedLanguage == "de")
                        q = "En eller flere linjer i filen '" + fileName + "' har forkerte format.";
                    else if (selectedLanguage == "fi")
                        q = "Tiedostossa '" + fileName + "' olevalla rivillä on väärä muoto.";
                    else
                        q = "En eller fler rader i filen '" + fileName + "' har fel format.";
                    
                    return q;
                }
                catch (Exception _exception)
                {
                    // Any other parse failure, such as a non-numeric amount or date column or a
                    // continuation record with no open payment, returns the wrong-format text with
                    // the exception message appended.
                    String q = "";
                    if (selectedLanguage == "en")
                        q = "The file '" + fileName + "' has the wrong format:\r\n\r\n" + _exception.Message;
                    else if (selectedLanguage == "no")
                        q = "Filen '" + fileName + "' har feil format:\r\n\r\n" + _exception.Message;
                    else if (selectedLanguage == "de")
                        q = "Filen '" + fileName + "' har forkerte format:\r\n\r\n" + _exception.Message;
                    else if (selectedLanguage == "fi")
                        q = "Tiedostossa '" + fileName + "' on väärä muoto:\r\n\r\n" + _exception.Message;
                    else
                        q = "Filen '" + fileName + "' har fel format:\r\n\r\n" + _exception.Message;
                    return q;
                }
            }

       
            // Only text files reach this with an empty type: neither a 00 Totalin nor a 01 BGMAX
            // header line was found before the first empty line.
            if (type.Trim() == "")
            {
                if (selectedLanguage == "en")
                    return "The file '" + fileName + "' has the wrong format.";
                else if (selectedLanguage == "no")
                    return "Filen '" + fileName + "' har feil format.";
                else if (selectedLanguage == "de")
                    return "Filen '" + fileName + "' har forkerte format.";
                else if (selectedLanguage == "fi")
                    return "Tiedostossa '" + fileName + "' on väärä muoto.";
                else
                    return "Filen '" + fileName + "' har fel format.";
            }
       



                 

             
            // ConnectToDatabase supplies the one connection used by every step that follows. Each
            // step opens it and closes it in finally, so the steps must run one after another on
            // this object.
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);
            try
            {
                //If input-file already exist in the database show a message and return
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = sqlConnection;
                cmd.CommandType = CommandType.Text;
                // A file counts as already imported when OCRDate, Type and MessageID all match an
                // OCRfile row. The date is written into the text through ConvertToSqlDateTime,
                // while type and message id are passed as parameters.
                cmd.CommandText = "SELECT OCRDate,DateCreated FROM OCRfile WHERE OCRDate = '" + ConvertToSqlDateTime(dateOCR) + "' AND Type = @Type AND MessageID = @MessageID";
                cmd.CommandText = String.Format(cmd.CommandText, this.Name);
                cmd.Parameters.AddWithValue("@Type", type);
                cmd.Parameters.AddWithValue("@MessageID", messageID);
                sqlConnection.Open();
                SqlDataReader sqlReader = cmd.ExecuteReader();
                DateTime currentTime = DateTime.Now;

                // A match stops the import with nothing inserted and returns the stored OCR date
                // and the time of the earlier import.
                if (sqlReader.HasRows)
                {
                    sqlReader.Read();
                    String isAlreadyRun = "";
                    String isAlreadyRun2 = "";
                    if (selectedLanguage == "en")
                    {
                        isAlreadyRun = "The OCR-file with the date ";
                        isAlreadyRun2 = " has already been imported on ";
                    }
                    else if (selectedLanguage == "no")
                    {
                        isAlreadyRun = "OCR-fil med dato ";
                        isAlreadyRun2 = " er allerede lastet ";
                    }
                    else if (selectedLanguage == "de")
                    {
                        isAlreadyRun = "OCR-fil med datum ";
                        isAlreadyRun2 = " er allerede indlæst den ";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        isAlreadyRun = "OCR-tiedosto päivämäärällä ";
                        isAlreadyRun2 = " on jo tuotu ";
                    }
                    else
                    {
                        isAlreadyRun = "OCR-fil med datum ";
                        isAlreadyRun2 = " är redan inläst den ";
                    }
                    // Both stored values are read back as strings and converted with
                    // Convert.ToDateTime, so the message shows them in the current culture's
                    // format.
                    currentTime = Convert.ToDateTime(sqlReader["DateCreated"].ToString());
                    DateTime dateOCRCheck = Convert.ToDateTime(sqlReader["OCRDate"].ToString());
                    sqlConnection.Close();
                    return isAlreadyRun + dateOCRCheck.ToString() + isAlreadyRun2 + currentTime.ToString();
                }
            }
            catch (SqlException _exception)
            {
                // A database error here is shown through SqlExceptionError and ends the import
                // with an empty return, before OCRfile is written.
                SqlExceptionError(_exception);
                return "";
            }
            finally
            {
                sqlConnection.Close();
            }




            //****QueryForOCRmatching
            String strOCRmatching = "";
            // The filter is an OR list over every payment with a non-empty OCR value, with single
            // quotes doubled. For OCR values 123 and 456 it reads "OCR = '123' OR OCR = '456'".
            // With no OCR values the Bill query is skipped.
            for (Int32 c = 0; c < (i + 1); c++)
            {
                if (!String.IsNullOrEmpty(payments[c].OCR))
                {
                    if (!String.IsNullOrEmpty(strOCRmatching))
                        strOCRmatching = strOCRmatching + " OR ";
                    strOCRmatching = strOCRmatching + "OCR = '" + payments[c].OCR.Replace("'", "''") + "'";
                }
            }

            if (strOCRmatching != "")
            {
                try
                {
                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = sqlConnection;
                    cmd.CommandType = CommandType.Text;
                    String tmpCommandText = "";
                    tmpCommandText = "SELECT BillID,OCR FROM Bill WHERE " + strOCRmatching;
                    cmd.CommandText = String.Format(tmpCommandText, this.Name);
                    sqlConnection.Open();
                    SqlDataReader sqlReader = cmd.ExecuteReader();
                    if (sqlReader.HasRows)
                    {
                        // Each returned bill is compared with every parsed payment, so several
                        // payments sharing one OCR value all get its BillID, and if several bills
                        // share an OCR value the last row read wins.
                        while (sqlReader.Read())
                        {
                            for (int o = 0; o < (i + 1); o++)
                            {
                                if (sqlReader["OCR"].ToString() == payments[o].OCR)
                                    payments[o].BillID = sqlReader["BillID"].ToString();
                            }
                        }
                    }
                }
                catch (SqlException _exception)
                {
                    SqlExceptionError(_exception);
                    return "";
                }
                finally
                {
                    sqlConnection.Close();
                }
            }
            


            //***Inset into DB 
            String OCRfileID = "";
            // These two timestamps are taken once and reused as DateCreated and DateModified for
            // the OCRfile row and for every Payment row of this import.
            DateTime DateNow = DateTime.Now;
            DateTime DateNow2 = DateTime.Now;

            try
            {

                SqlCommand cmd = new SqlCommand();
                cmd.Connection = sqlConnection;
                cmd.CommandType = CommandType.Text;
                String tmpCommandText = "";
                // The OCRfile row is written first, marked active and not accounted. Replace turns
                // a culture decimal comma into a dot, so a total of 1234,5 is written as 1234.5.
                // The trailing select @@identity returns the new row's id as IdentityNo.
                tmpCommandText = "INSERT INTO [OCRfile] " +
                    "([Active],[OCRDate],[ToAccount],[TotalAmount],[Payments],[Accounted],[Type],[MessageID],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES" +
                    "('" + "True', '" +
                    ConvertToSqlDateTime(dateOCR) + "', " +
                    "@ToAccount, '" +
                    OCRTotalAmount.ToString().Replace(",", ".") + "', '" +
                    OCRTotalTransactions.ToString() + "', '" +
                    "False" + "', '" +
                    type + "', " +
                    "@MessageID, '" +
                    ConvertToSqlDateTime(DateNow) + "', '" +
                    ConvertToSqlDateTime(DateNow2) + "', " +
                    "@UserName, " +
                    "@UserName" +
                    "); select @@identity as IdentityNo";
                cmd.CommandText = String.Format(tmpCommandText, this.Name);
                cmd.Parameters.AddWithValue("@ToAccount", toAccount);
                cmd.Parameters.AddWithValue("@MessageID", messageID);
                cmd.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                sqlConnection.Open();
                SqlDataReader sqlReader = cmd.ExecuteReader();
                if (sqlReader.HasRows)
                {
                    sqlReader.Read();
                    // OCRfileID links every Payment row below to this header row, and it is the
                    // key RemoveOcrFileImport deletes by if the Payment insert fails.
                    OCRfileID = sqlReader["IdentityNo"].ToString();
                }
            }
            catch (SqlException _exception)
            {
                SqlExceptionError(_exception);
                return "";
            }
            finally
            {
                sqlConnection.Close();
            }

            

            #region insertIntoDatabase

            // The user name is written into the command text, so its single quotes are doubled
            // once here and the result is reused for every Payment row.
            String userName = (loggedInUser.UserName ?? "").Replace("'", "''");
            String strInsertCommand2 = "";
            Int32 arrayPosition = 0;
            // All Payment inserts are joined with " ; " into one command text and sent as a single
            // batch. Every row gets Imported true; LB, Finalised, DoNotAccount, Accounted and
            // Terminated are false, and Comment is empty.
            while (arrayPosition < (i + 1))
            {
                if (!String.IsNullOrEmpty(strInsertCommand2))
                    strInsertCommand2 = strInsertCommand2 + " ; ";
                // Text values pass through ProperSqlString together with the number beside each.
                // The amount gets the same comma-to-dot change as the file total, and the date
                // goes through ConvertToSqlDate, so only the date part is stored.
                strInsertCommand2 = strInsertCommand2 +
                    "INSERT INTO [Payment] "
                    + "([Active],[BillID],[OCRfileID],"
                    + "[Reference],[OCR],"
                    + "[Amount],[Currency],[PaymentDate],"
                    + "[FromAccount],[ToAccount],"
                    + "[ToBGAccount],[LB],[PaymentCode],"
                    + "[BGC],[Avi],[Avdragskod],"
                    + "[Text],[Name1],[Name2],"
                    + "[Address],[ZipCode],[City],"
                    + "[Country],[OrganisationNumber],"
                    + "[Finalised],[DoNotAccount],"
                    + "[Imported],[Accounted],"
                    + "[Comment],[Terminated],"
                    + "[FamilyCode],[SubFamilyCode],"
                    + "[ProprietaryCode],[Issuer],"
                    + "[BIC],[FromBIC],"
                    + "[DateCreated],[DateModified],[UserCreated],[UserModified])"
                    + " VALUES"
                    + "('" + "True', '" +
                    payments[arrayPosition].BillID + "', '" +
                    OCRfileID + "', '" +
                    ProperSqlString(payments[arrayPosition].Reference, 50) + "', '" +
                    ProperSqlString(payments[arrayPosition].OCR, 30) + "', '" +
                    payments[arrayPosition].Amount.ToString().Replace(",", ".") + "', '" +
                    (payments[arrayPosition].Currency ?? "").Replace("'", "''") + "', '" +
                    ConvertToSqlDate(payments[arrayPosition].Date) + "', '" +
                    ProperSqlString(payments[arrayPosition].FromAccount, 30) + "', '" +
                    ProperSqlString(payments[arrayPosition].ToAccount, 30) + "', '" +
                    ProperSqlString(payments[arrayPosition].ToBGAccount, 30) + "', '" +
                    "False', '" +
                    payments[arrayPosition].PaymentCode.ToString() + "', '" +
                    ProperSqlString(payments[arrayPosition].BGCnumber, 35) + "', '" +
                    payments[arrayPosition].Avi.ToString() + "', '" +
                    payments[arrayPosition].Avdragskod.ToString() + "', '" +
                    ProperSqlString(payments[arrayPosition].Text, 1980) + "', '" +
                    ProperSqlString(payments[arrayPosition].Name1, 50) + "', '" +
                    ProperSqlString(payments[arrayPosition].Name2, 50) + "', '" +
                    ProperSqlString(payments[arrayPosition].Address, 50) + "', '" +
                    ProperSqlString(payments[arrayPosition].ZipCode, 20) + "', '" +
                    ProperSqlString(payments[arrayPosition].City, 50) + "', '" +
                    ProperSqlString(payments[arrayPosition].Country, 50) + "', '" +
                    ProperSqlString(payments[arrayPosition].OrganisationNumber, 50) + "', '" +
                    "False', '" +
                    "False', '" +
                    "True', '" +
                    "False', '" +
                    "', '" +
                    "False', '" +
                    ProperSqlString(payments[arrayPosition].FamilyCode, 10) + "', '" +
                    ProperSqlString(payments[arrayPosition].SubFamilyCode, 10) + "', '" +
                    ProperSqlString(payments[arrayPosition].ProprietaryCode, 35) + "', '" +
                    ProperSqlString(payments[arrayPosition].Issuer, 35) + "', '" +
                    ProperSqlString(payments[arrayPosition].BIC, 15) + "', '" +
                    ProperSqlString(payments[arrayPosition].FromBIC, 15) + "', '" +
                    ConvertToSqlDateTime(DateNow) + "', '" +
                    ConvertToSqlDateTime(DateNow2) + "', '" +
                    userName + "', '" +
                    userName + "')";
                arrayPosition = arrayPosition + 1;
            }
            // With no parsed payments the batch is empty and no Payment insert runs, while the
            // OCRfile row with its totals stays.
            if (strInsertCommand2 != "")
            {
                try
                {

                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = sqlConnection;
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = strInsertCommand2;
                    sqlConnection.Open();
                    // ExecuteReader runs the whole batch. The reader is never read, and the
                    // connection is closed right after.
                    SqlDataReader sqlReader = cmd.ExecuteReader();
                    sqlConnection.Close();

                }
                catch (SqlException _exception)
                {
                    SqlExceptionError(_exception);
                    // If the batch fails, the header row and any Payment rows already written for
                    // this OCRfileID are deleted, so the same file is not rejected as a duplicate
                    // when it is imported again.
                    RemoveOcrFileImport(sqlConnection, OCRfileID);
                    return "";
                }
                finally
                {
                    sqlConnection.Close();
                }
            }
            #endregion

            // ImportAddItem receives the new id, the file date, the import date and the
            // transaction total. The returned summary uses the file date and the same total, for
            // example "<date>: 12 transactions".
            ImportAddItem(OCRfileID, dateOCR.ToShortDateString(), DateNow.ToShortDateString(), OCRTotalTransactions.ToString());
            String textTransactions = "";
            if (selectedLanguage == "en")
                textTransactions = " transactions";
            else if (selectedLanguage == "no")
                textTransactions = " transaksjoner";
            else if (selectedLanguage == "de")
                textTransactions = " transaktioner";
            else if (selectedLanguage == "fi")
                textTransactions = " liiketoimet";
            else
                textTransactions = " transaktioner";
            return dateOCR + ": " + OCRTotalTransactions + textTransactions;
            }

        /// <summary>
        /// Deletes one import by OCRfileID, Payment rows first and then the OCRfile row, in a
        /// single parameterised command. SQL errors are passed to SqlExceptionError and not
        /// rethrown, so the caller continues either way.
        /// </summary>
        private void RemoveOcrFileImport(SqlConnection sqlConnection, String OCRfileID)
        {
            try
            {
                // The connection is closed first because a failed batch can leave it open, and
                // opening a connection that is already open throws.
                sqlConnection.Close();
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = sqlConnection;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = "DELETE FROM [Payment] WHERE OCRfileID = @OCRfileID ; " +
                    "DELETE FROM [OCRfile] WHERE OCRfileID = @OCRfileID";
                cmd.Parameters.AddWithValue("@OCRfileID", OCRfileID);
                sqlConnection.Open();
                cmd.ExecuteNonQuery();
            }
            catch (SqlException _exception)
            {
                SqlExceptionError(_exception);
            }
            finally
            {
                sqlConnection.Close();
            }
        }
    }
}
