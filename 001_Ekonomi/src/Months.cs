/*
 * Keeps the form's program-wide settings in a settings file in the bin directory and also writes a
 * smaller file holding only the culture name and encoding code page. Every value is stored as a
 * length-prefixed string through BinaryReader/BinaryWriter, led by a header string whose trailing
 * digits give the layout version. LoadSettings reads the fields in a fixed order and uses that
 * version to decide which blocks exist, so a new field must be appended in the same place in both
 * SaveSettings and LoadSettings. Each method retries a failed open or read/write up to a static
 * attempt limit, sleeping between tries.
 */
using System;
using System.Data.Odbc;
using System.Data.OleDb;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class Months : Form
    {
        /// <summary>
        /// Fills the static settings fields from EEset.bin and returns true on the first complete
        /// read. A missing file returns false at once. Any other failure, such as a parse error or
        /// reading past the end of the file, counts as one failed attempt and is retried. The
        /// method returns false after maxLoadAttempts failures. The window title is put back to its
        /// value on entry before each return.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool  LoadSettings()
        {
            // The local address is looked up before the load starts, so it is set even when the
            // settings file cannot be read.
            this.localIpAddress = this.GetInformationIpAddress();
            // The title is saved here and restored on every return.
            string currentText = this.Text;
            // ProcessStart is called once before the loop, while the finally block below calls
            // ProcessStop at the end of each pass.
            this.ProcessStart();
            // The stream is declared outside the loop so the catch block can close whatever the
            // current attempt opened. It stays null if the very first open fails.
            FileStream fileStream = (FileStream) null;
            int index1 = 0;
            // Each pass reopens the file and parses it from the start, so a retry never continues
            // from a partial read.
            while (index1 < Months.maxLoadAttempts)
            {
                try
                {
                    try
                    {
                        // FileMode.Open throws FileNotFoundException when the file is absent, and
                        // the catch below treats that exception as final rather than retrying.
                        fileStream = new FileStream(string.Concat(Months.binDirectory, "EEset.bin"), FileMode.Open, FileAccess.Read);
                        BinaryReader binaryReader = new BinaryReader((Stream) fileStream);
                        // The header is the literal "Settings" followed by the version digits, and
                        // SaveSettings writes it as its first string.
                        string str1 = binaryReader.ReadString();
                        short num1 = 0;
                        // The version sits at index 8 onward. For "Settings9" (9 characters) one
                        // digit is read, giving 9. For "Settings20" (10 characters) two digits are
                        // read, giving 20. A header of any other length leaves num1 at 0, so every
                        // "<=" block is read and every ">=" block is skipped.
                        if (str1.Length == 9)
                        {
                            num1 = Convert.ToInt16(str1.Substring(8, 1));
                        }
                        else if (str1.Length == 10)
                        {
                            num1 = Convert.ToInt16(str1.Substring(8, 2));
                        }
                        // Blocks guarded by "<= 14" or "<= 13" exist only in older layouts. For
                        // version 20, as SaveSettings writes, they are skipped and the arrays keep
                        // their current contents.
                        if ((int) num1 <= 14)
                        {
                            try
                            {
                                Months.priceGroup = (Months.PriceGroup[]) null;
                            }
                            catch (Exception ex)
                            {
                            }
                            // The older layout always holds exactly five price group names, with
                            // no count stored before them.
                            Months.priceGroup = new Months.PriceGroup[5];
                            for (int index2 = 0; index2 < Months.priceGroup.Length; ++index2)
                            {
                                Months.priceGroup[index2] = new Months.PriceGroup();
                                Months.priceGroup[index2].Name = binaryReader.ReadString();
                            }
                        }
                        // The document size count comes before the pixels-per-centimetre value and
                        // the size records. This is the same order SaveSettings writes them in.
                        short num2 = Convert.ToInt16(binaryReader.ReadString());
                        // Replacing a comma with a point and parsing with the invariant culture
                        // accepts both "37,8" and "37.8" as 37.8, whatever culture formatted the
                        // value when it was saved.
                        Months.floatPixelPerCm = (float) Convert.ToSingle(binaryReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        try
                        {
                            Months.documentSize = (Months.DocumentSize[]) null;
                        }
                        catch (Exception ex)
                        {
                        }
                        // The array is rebuilt to the stored count and each slot is filled with a
                        // new object before the values are read, so later code can index any
                        // entry. A count of 0 gives an empty array.
                        Months.documentSize = new Months.DocumentSize[(int) num2];
                        for (int index2 = 0; index2 < Months.documentSize.Length; ++index2)
                            Months.documentSize[index2] = new Months.DocumentSize();
                        for (int index2 = 0; index2 < (int) num2; ++index2)
                        {
                            // The values are stored as text; they are read with either a decimal comma
                            // or a decimal point, whichever culture wrote them.
                            double num3 = (double) Convert.ToSingle(binaryReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                            Months.documentSize[index2].X = num3;
                            double num4 = (double) Convert.ToSingle(binaryReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                            Months.documentSize[index2].Y = num4;
                            Months.documentSize[index2].Name = binaryReader.ReadString();
                            // Width and height are clamped to the range 1 to 99. A stored 120
                            // becomes 99 and 0.5 becomes 1. Each value goes through float first,
                            // so it carries single precision.
                            if (Months.documentSize[index2].X > 99.0)
                                Months.documentSize[index2].X = 99.0;
                            if (Months.documentSize[index2].X < 1.0)
                                Months.documentSize[index2].X = 1.0;
                            if (Months.documentSize[index2].Y > 99.0)
                                Months.documentSize[index2].Y = 99.0;
                            if (Months.documentSize[index2].Y < 1.0)
                                Months.documentSize[index2].Y = 1.0;
                        }
                        // Older layouts next store a count followed by a name and a day count for
                        // each term, with the day count parsed to short.
                        if ((int) num1 <= 14)
                        {
                            short num3 = Convert.ToInt16(binaryReader.ReadString());
                            try
                            {
                                Months.term = (Months.Terms[]) null;
                            }
                            catch (Exception ex)
                            {
                            }
                            Months.term = new Months.Terms[(int) num3];
                            for (int index2 = 0; index2 < Months.term.Length; ++index2)
                                Months.term[index2] = new Months.Terms();
                            for (int index2 = 0; index2 < (int) num3; ++index2)
                            {
                                Months.term[index2].Name = binaryReader.ReadString();
                                Months.term[index2].Days = Convert.ToInt16(binaryReader.ReadString());
                            }
                            // Still within the older layout, the units list follows the terms as a
                            // count and then name/abbreviation pairs.
                            if ((int) num1 <= 14)
                            {
                                short num4 = Convert.ToInt16(binaryReader.ReadString());
                                try
                                {
                                    Months.unit = (Months.Units[]) null;
                                }
                                catch (Exception ex)
                                {
                                }
                                Months.unit = new Months.Units[(int) num4];
                                for (int index2 = 0; index2 < Months.unit.Length; ++index2)
                                    Months.unit[index2] = new Months.Units();
                                for (int index2 = 0; index2 < (int) num4; ++index2)
                                {
                                    Months.unit[index2].Name = binaryReader.ReadString();
                                    Months.unit[index2].Abbreviation = binaryReader.ReadString();
                                }
                            }
                        }
                        // The currency block exists only up to version 13, one below the other
                        // legacy blocks. Each record is a fixed sequence of twelve strings, plus
                        // extra fields in later versions.
                        if ((int) num1 <= 13)
                        {
                            short num3 = Convert.ToInt16(binaryReader.ReadString());
                            try
                            {
                                Months.currency = (Months.Currencies[]) null;
                            }
                            catch (Exception ex)
                            {
                            }
                            Months.currency = new Months.Currencies[(int) num3];
                            for (int index2 = 0; index2 < Months.currency.Length; ++index2)
                                Months.currency[index2] = new Months.Currencies();
                            for (int index2 = 0; index2 < (int) num3; ++index2)
                            {
                                Months.currency[index2].International = binaryReader.ReadString();
                                Months.currency[index2].Name = binaryReader.ReadString();
                                Months.currency[index2].Abbreviation = binaryReader.ReadString();
                                Months.currency[index2].Suffix = Convert.ToBoolean(binaryReader.ReadString());
                                Months.currency[index2].Decimals = Convert.ToInt16(binaryReader.ReadString());
                                Months.currency[index2].Round = Convert.ToDouble(binaryReader.ReadString());
                                Months.currency[index2].Divider = Convert.ToBoolean(binaryReader.ReadString());
                                Months.currency[index2].StringDivider = binaryReader.ReadString();
                                Months.currency[index2].UseInternational = Convert.ToBoolean(binaryReader.ReadString());
                                Months.currency[index2].UseAbbreviation = Convert.ToBoolean(binaryReader.ReadString());
                                Months.currency[index2].Ignore = Convert.ToDouble(binaryReader.ReadString());
                                Months.currency[index2].Redebit = Convert.ToDouble(binaryReader.ReadString());
                                // From version 10 each currency record also carries round-up and
                                // round-down flags. Before that, these fields keep whatever value
                                // they already held.
                                if ((int) num1 >= 10)
                                {
                                    Months.currency[index2].RoundUp = Convert.ToBoolean(binaryReader.ReadString());
                                    Months.currency[index2].RoundDown = Convert.ToBoolean(binaryReader.ReadString());
                                }
                                // The default-currency flag was added to each currency record from
                                // version 11.
                                if ((int) num1 >= 11)
                                {
                                    Months.currency[index2].Default = Convert.ToBoolean(binaryReader.ReadString());
                                }
                            }
                        }
                        // VAT rates are parsed with Convert.ToSingle in the current culture, so a
                        // file written under a different decimal separator fails here and the load
                        // is retried.
                        if ((int) num1 <= 14)
                        {
                            short num3 = Convert.ToInt16(binaryReader.ReadString());
                            try
                            {
                                Months.vat = (Months.Vats[]) null;
                            }
                            catch (Exception ex)
                            {
                            }
                            Months.vat = new Months.Vats[(int) num3];
                            for (int index2 = 0; index2 < Months.vat.Length; ++index2)
                                Months.vat[index2] = new Months.Vats();
                            for (int index2 = 0; index2 < (int) num3; ++index2)
                            {
                                Months.vat[index2].Name = binaryReader.ReadString();
                                Months.vat[index2].Percentage = Convert.ToSingle(binaryReader.ReadString());
                            }
                            // The countries list follows the VAT rates. Each country stores its
                            // currency as a plain string rather than an index into the currency
                            // array.
                            if ((int) num1 <= 14)
                            {
                                short num4 = Convert.ToInt16(binaryReader.ReadString());
                                try
                                {
                                    Months.country = (Months.Countries[]) null;
                                }
                                catch (Exception ex)
                                {
                                }
                                Months.country = new Months.Countries[(int) num4];
                                for (int index2 = 0; index2 < Months.country.Length; ++index2)
                                    Months.country[index2] = new Months.Countries();
                                for (int index2 = 0; index2 < (int) num4; ++index2)
                                {
                                    Months.country[index2].Name = binaryReader.ReadString();
                                    Months.country[index2].Currency = binaryReader.ReadString();
                                }
                                // The titles list holds only names, preceded by its count.
                                if ((int) num1 <= 14)
                                {
                                    short num5 = Convert.ToInt16(binaryReader.ReadString());
                                    try
                                    {
                                        Months.title = (Months.Titles[]) null;
                                    }
                                    catch (Exception ex)
                                    {
                                    }
                                    Months.title = new Months.Titles[(int) num5];
                                    for (int index2 = 0; index2 < Months.title.Length; ++index2)
                                        Months.title[index2] = new Months.Titles();
                                    for (int index2 = 0; index2 < (int) num5; ++index2)
                                        Months.title[index2].Name = binaryReader.ReadString();
                                }
                            }
                        }
                        // These four values are present in every version and come right after the
                        // document sizes once the older blocks are skipped.
                        Months.boolMessageValidate = Convert.ToBoolean(binaryReader.ReadString());
                        Months.boolMessageDelete = Convert.ToBoolean(binaryReader.ReadString());
                        Months.boolMessageHelp = Convert.ToBoolean(binaryReader.ReadString());
                        Months.searchMaxResults = Convert.ToInt16(binaryReader.ReadString());
                        // The older layout holds the numbering ranges, OCR options, reminder
                        // settings and discounts. In version 20 files none of these are present,
                        // so the fields keep their in-memory values.
                        if ((int) num1 <= 14)
                        {
                            Months.minimumOrderNumber = Convert.ToInt32(binaryReader.ReadString());
                            Months.separateOrderNumber = Convert.ToBoolean(binaryReader.ReadString());
                            Months.increamentOrderNumber = Convert.ToInt32(binaryReader.ReadString());
                            Months.minimumTicketNumber = Convert.ToInt32(binaryReader.ReadString());
                            Months.increamentTicketNumber = Convert.ToInt32(binaryReader.ReadString());
                            Months.minimumAgreementNumber = Convert.ToInt32(binaryReader.ReadString());
                            Months.increamentAgreementNumber = Convert.ToInt32(binaryReader.ReadString());
                            Months.minimumCustomerNumber = Convert.ToInt32(binaryReader.ReadString());
                            Months.increamentCustomerNumber = Convert.ToInt32(binaryReader.ReadString());
                            Months.generateCustomerNumber = Convert.ToBoolean(binaryReader.ReadString());
                            Months.minimumBillNumber = Convert.ToInt32(binaryReader.ReadString());
                            Months.increamentBillNumber = Convert.ToInt32(binaryReader.ReadString());
                            Months.minimumCreditBillNumber = Convert.ToInt32(binaryReader.ReadString());
                            Months.increamentCreditBillNumber = Convert.ToInt32(binaryReader.ReadString());
                            Months.minimumFeeNumber = Convert.ToInt32(binaryReader.ReadString());
                            Months.increamentFeeNumber = Convert.ToInt32(binaryReader.ReadString());
                            Months.ocrUse = Convert.ToBoolean(binaryReader.ReadString());
                            Months.ocrCustomerNumber = Convert.ToBoolean(binaryReader.ReadString());
                            Months.ocrBillNumber = Convert.ToBoolean(binaryReader.ReadString());
                            Months.ocrOrganisationNumber = Convert.ToBoolean(binaryReader.ReadString());
                            Months.ocrCustomerNumberOrder = Convert.ToInt16(binaryReader.ReadString());
                            Months.ocrBillNumberOrder = Convert.ToInt16(binaryReader.ReadString());
                            Months.ocrOrganisationNumberOrder = Convert.ToInt16(binaryReader.ReadString());
                            Months.maximumOcrNumber = Convert.ToInt16(binaryReader.ReadString());
                            Months.minimumOcrNumber = Convert.ToInt16(binaryReader.ReadString());
                            Months.fillOcrNumber = binaryReader.ReadString();
                            Months.maxBillRemind = Convert.ToInt16(binaryReader.ReadString());
                            Months.feeBillRemind = Convert.ToInt16(binaryReader.ReadString());
                            Months.maxOneBillRemind = Convert.ToBoolean(binaryReader.ReadString());
                            Months.boolRebillRees = Convert.ToBoolean(binaryReader.ReadString());
                            Months.boolUpdateFeeDescription = Convert.ToBoolean(binaryReader.ReadString());
                            Months.strUpdateFeeDescription = binaryReader.ReadString();
                            // The standard discounts are stored as a count followed by one
                            // percentage per entry.
                            short num3 = Convert.ToInt16(binaryReader.ReadString());
                            try
                            {
                                Months.standardDiscount = (Months.StandardDiscounts[]) null;
                            }
                            catch (Exception ex)
                            {
                            }
                            Months.standardDiscount = new Months.StandardDiscounts[(int) num3];
                            for (int index2 = 0; index2 < Months.standardDiscount.Length; ++index2)
                                Months.standardDiscount[index2] = new Months.StandardDiscounts();
                            for (int index2 = 0; index2 < (int) num3; ++index2)
                                Months.standardDiscount[index2].Percent = Convert.ToSingle(binaryReader.ReadString());
                        }
                        // The image save settings and the bill, reminder and credit bill file
                        // names and paths are read in every version.
                        Months.saveFileAuto = Convert.ToBoolean(binaryReader.ReadString());
                        Months.saveFileResolution = Convert.ToInt16(binaryReader.ReadString());
                        Months.saveFileBit = Convert.ToInt16(binaryReader.ReadString());
                        Months.saveFileFormat = binaryReader.ReadString();
                        Months.saveFileTransparent = Convert.ToBoolean(binaryReader.ReadString());
                        Months.saveFileNameBill = binaryReader.ReadString();
                        Months.saveFileNameBillRemind = binaryReader.ReadString();
                        Months.saveFileNameCreditBill = binaryReader.ReadString();
                        Months.saveFilePathBill = binaryReader.ReadString();
                        Months.saveFilePathBillRemind = binaryReader.ReadString();
                        Months.saveFilePathCreditBill = binaryReader.ReadString();
                        // Version 2 added the customer, agreement and cancellation document names
                        // and paths. They are read only when present, so the fields keep their
                        // previous values for version 1 files.
                        if ((int) num1 >= 2)
                        {
                            Months.saveFileNameDocumentCustomer = binaryReader.ReadString();
                            Months.saveFileNameDocumentAgreement = binaryReader.ReadString();
                            Months.saveFileNameDocumentCancel = binaryReader.ReadString();
                            Months.saveFilePathDocumentCustomer = binaryReader.ReadString();
                            Months.saveFilePathDocumentAgreement = binaryReader.ReadString();
                            Months.saveFilePathDocumentCancel = binaryReader.ReadString();
                        }
                        // Version 3 added twelve flags, first the six print-date flags and then
                        // the six document-date flags, in the same document order as the names
                        // above.
                        if ((int) num1 >= 3)
                        {
                            Months.saveFileBillPrintDate = Convert.ToBoolean(binaryReader.ReadString());
                            Months.saveFileBillRemindPrintDate = Convert.ToBoolean(binaryReader.ReadString());
                            Months.saveFileCreditBillPrintDate = Convert.ToBoolean(binaryReader.ReadString());
                            Months.saveFileDocumentCustomerPrintDate = Convert.ToBoolean(binaryReader.ReadString());
                            Months.saveFileDocumentAgreementPrintDate = Convert.ToBoolean(binaryReader.ReadString());
                            Months.saveFileDocumentCancelPrintDate = Convert.ToBoolean(binaryReader.ReadString());
                            Months.saveFileBillDocumentDate = Convert.ToBoolean(binaryReader.ReadString());
                            Months.saveFileBillRemindDocumentDate = Convert.ToBoolean(binaryReader.ReadString());
                            Months.saveFileCreditBillDocumentDate = Convert.ToBoolean(binaryReader.ReadString());
                            Months.saveFileDocumentCustomerDocumentDate = Convert.ToBoolean(binaryReader.ReadString());
                            Months.saveFileDocumentAgreementDocumentDate = Convert.ToBoolean(binaryReader.ReadString());
                            Months.saveFileDocumentCancelDocumentDate = Convert.ToBoolean(binaryReader.ReadString());
                        }
                        // The offer document file name, path and its two date flags exist from
                        // version 13.
                        if ((int) num1 >= 13)
                        {
                            Months.saveFileNameOffer = binaryReader.ReadString();
                            Months.saveFilePathOffer = binaryReader.ReadString();
                            Months.saveFileOfferPrintDate = Convert.ToBoolean(binaryReader.ReadString());
                            Months.saveFileOfferDocumentDate = Convert.ToBoolean(binaryReader.ReadString());
                        }
                        // The search and "new" marking options below are read in every version.
                        // The optional substring flag in the middle exists only from version 4.
                        Months.boolOptimizePerformance = Convert.ToBoolean(binaryReader.ReadString());
                        Months.boolAdvancedSearchAuto = Convert.ToBoolean(binaryReader.ReadString());
                        Months.boolAdvancedSearchOpen = Convert.ToBoolean(binaryReader.ReadString());
                        Months.boolUnmarkNewAuto = Convert.ToBoolean(binaryReader.ReadString());
                        Months.boolUnmarkNewDays = Convert.ToBoolean(binaryReader.ReadString());
                        Months.intUnmarkNewDays = Convert.ToInt16(binaryReader.ReadString());
                        if ((int) num1 >= 4)
                            Months.boolIncludeAllSubstrings = Convert.ToBoolean(binaryReader.ReadString());
                        Months.maxDropDown = Convert.ToInt16(binaryReader.ReadString());
                        Months.fillCustomerComboBoxes = Convert.ToBoolean(binaryReader.ReadString());
                        Months.customerSearchHistory = Convert.ToInt16(binaryReader.ReadString());
                        // The four agreement and cancellation insertion flags follow the combo box
                        // settings and are read only from version 3.
                        if ((int) num1 >= 3)
                        {
                            Months.boolInsertDocumentAgreement = Convert.ToBoolean(binaryReader.ReadString());
                            Months.boolInsertDocumentAgreementAsk = Convert.ToBoolean(binaryReader.ReadString());
                            Months.boolInsertDocumentCancel = Convert.ToBoolean(binaryReader.ReadString());
                            Months.boolInsertDocumentCancelAsk = Convert.ToBoolean(binaryReader.ReadString());
                        }
                        // Version 4 added the PDF metadata, per-document security flags, passwords
                        // and permission flags. They are read in exactly the order SaveSettings
                        // writes them.
                        if ((int) num1 >= 4)
                        {
                            Months.pdfTitle = binaryReader.ReadString();
                            Months.pdfAuthor = binaryReader.ReadString();
                            Months.pdfSubject = binaryReader.ReadString();
                            Months.pdfKeywords = binaryReader.ReadString();
                            Months.pdfSecurityBill = Convert.ToBoolean(binaryReader.ReadString());
                            Months.pdfSecurityBillRemind = Convert.ToBoolean(binaryReader.ReadString());
                            Months.pdfSecurityCreditBill = Convert.ToBoolean(binaryReader.ReadString());
                            Months.pdfSecurityDocumentAgreement = Convert.ToBoolean(binaryReader.ReadString());
                            Months.pdfSecurityDocumentCustomer = Convert.ToBoolean(binaryReader.ReadString());
                            Months.pdfSecurityDocumentCancel = Convert.ToBoolean(binaryReader.ReadString());
                            Months.pdfUserPassword = binaryReader.ReadString();
                            Months.pdfOwnerPassword = binaryReader.ReadString();
                            Months.pdfEncrypted40Bit = Convert.ToBoolean(binaryReader.ReadString());
                            Months.pdfPermitAccessibilityExtractContent = Convert.ToBoolean(binaryReader.ReadString());
                            Months.pdfPermitAnnotations = Convert.ToBoolean(binaryReader.ReadString());
                            Months.pdfPermitAssembleDocument = Convert.ToBoolean(binaryReader.ReadString());
                            Months.pdfPermitExtractContent = Convert.ToBoolean(binaryReader.ReadString());
                            Months.pdfPermitFormsFill = Convert.ToBoolean(binaryReader.ReadString());
                            Months.pdfPermitFullQualityPrint = Convert.ToBoolean(binaryReader.ReadString());
                            Months.pdfPermitModifyDocument = Convert.ToBoolean(binaryReader.ReadString());
                            Months.pdfPermitPrint = Convert.ToBoolean(binaryReader.ReadString());
                        }
                        // Only "ASC", "DESC" or an empty string is kept as the sort direction. Any
                        // other stored text is replaced with an empty string.
                        if ((int) num1 >= 6)
                        {
                            string str2 = binaryReader.ReadString();
                            Months.sqlOrderResults = str2;
                            if (!(str2 == "ASC") && !(Months.sqlOrderResults == "DESC") && !(Months.sqlOrderResults == ""))
                                Months.sqlOrderResults = "";
                        }
                        // The mail server settings exist from version 7. The port stays a string,
                        // while the timeout is parsed to short and clamped further down.
                        if ((int) num1 >= 7)
                        {
                            Months.emailSmptServer = binaryReader.ReadString();
                            Months.emailPort = binaryReader.ReadString();
                            Months.emailTimeOut = Convert.ToInt16(binaryReader.ReadString());
                            Months.emailPickupDirectoryLocation = binaryReader.ReadString();
                            Months.emailSpecifiedPickupDirectory = Convert.ToBoolean(binaryReader.ReadString());
                            Months.emailFileName = binaryReader.ReadString();
                        }
                        // The wait and maximum mail values exist from version 9 and are clamped
                        // together with the timeout below.
                        if ((int) num1 >= 9)
                        {
                            Months.emailWait = Convert.ToInt16(binaryReader.ReadString());
                            Months.emailMax = Convert.ToInt16(binaryReader.ReadString());
                        }
                        if ((int) num1 >= 16)
                            Months.emailPreventSleepMode = Convert.ToBoolean(binaryReader.ReadString());
                        // From version 17 the mail username and password are stored after passing
                        // through EnCryptString, so they are read back through DeCryptString.
                        if ((int) num1 >= 17)
                        {
                            Months.emailUsername = Months.DeCryptString(binaryReader.ReadString());
                            Months.emailPassword = Months.DeCryptString(binaryReader.ReadString());
                            Months.emailSsl = Convert.ToBoolean(binaryReader.ReadString());
                        }
                        // The culture and code page come after the version 9 to 17 mail fields in
                        // the file, even though they belong to version 8. Blocks follow file
                        // order, not version order, so this block must stay here to match
                        // SaveSettings.
                        if ((int) num1 >= 8)
                        {
                            Months.cultureName = binaryReader.ReadString();
                            Months.encodingCodePage = Convert.ToInt32(binaryReader.ReadString());
                        }
                        if ((int) num1 >= 12)
                            Months.intUpdateCurrentListMax = Convert.ToInt32(binaryReader.ReadString());
                        // The text document name, path and date flag were added in version 18.
                        if ((int) num1 >= 18)
                        {
                            Months.saveFileNameTextDocument = binaryReader.ReadString();
                            Months.saveFilePathTextDocument = binaryReader.ReadString();
                            Months.saveFileDateTextDocument = Convert.ToBoolean(binaryReader.ReadString());
                        }
                        // Files older than version 19 do not contain the city options, so fixed
                        // defaults are set: suggestion on, both add options off.
                        if ((int) num1 >= 19)
                        {
                            Months.customerSuggestCity = Convert.ToBoolean(binaryReader.ReadString());
                            Months.customerAddCitiesCapital = Convert.ToBoolean(binaryReader.ReadString());
                            Months.customerAddCities = Convert.ToBoolean(binaryReader.ReadString());
                        }
                        else
                        {
                            Months.customerSuggestCity = true;
                            Months.customerAddCitiesCapital = false;
                            Months.customerAddCities = false;
                        }
                        // Country suggestion is on by default for files older than version 20.
                        if ((int) num1 >= 20)
                            Months.customerSuggestCountry = Convert.ToBoolean(binaryReader.ReadString());
                        else
                            Months.customerSuggestCountry = true;
                        // A mail timeout, wait or maximum outside 1 to 9999 is reset to 1. This
                        // also covers an old file that never stored the value and left it at 0.
                        if ((int) Months.emailTimeOut < 1 || (int) Months.emailTimeOut > 9999)
                            Months.emailTimeOut = (short) 1;
                        if ((int) Months.emailWait < 1 || (int) Months.emailWait > 9999)
                            Months.emailWait = (short) 1;
                        if ((int) Months.emailMax < 1 || (int) Months.emailMax > 9999)
                            Months.emailMax = (short) 1;
                        // Success path: the stream is closed and the title restored before
                        // returning true. The finally block still runs ProcessStop on the way out.
                        fileStream.Close();
                        this.Text = currentText;
                        return true;
                    }
                    catch (Exception ex)
                    {
                        // The close is wrapped because the stream may be null or already broken,
                        // and a second failure here must not escape the retry loop.
                        try
                        {
                            fileStream.Close();
                        }
                        catch (Exception ex2)
                        {
                        }
                        // A missing file ends the load immediately with false. Any other error
                        // waits timeBetweenSaveLoad milliseconds and then tries again.
                        if (ex is FileNotFoundException)
                            return false;
                        else
                            Thread.Sleep((int) Months.timeBetweenSaveLoad);
                    }
                }
                finally
                {
                    // This runs after every pass, including the passes that return, so ProcessStop
                    // is paired with each attempt.
                    this.ProcessStop();
                }
                ++index1;
            }
            // All attempts failed: the title is restored and false tells the caller the static
            // fields may be only partly updated.
            this.Text = currentText;
            return false;
        }

        /// <summary>
        /// Writes EEset_Simple.bin with the same header, followed by only the culture name and
        /// encoding code page as strings. It retries up to maxSaveAttempts times and returns true
        /// on the first success.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveSimplifiedSettings()
        {
            FileStream fileStream = (FileStream) null;
            int index = 0;
            while (index < Months.maxSaveAttempts)
            {
                try
                {
                    // FileMode.Create creates the file or truncates an existing one, so each
                    // attempt starts from an empty file.
                    fileStream = new FileStream(Months.binDirectory + "EEset_Simple.bin", FileMode.Create);
                    BinaryWriter binaryWriter = new BinaryWriter((Stream) fileStream);
                    // The header string is the same one SaveSettings writes, so both files carry
                    // the same version marker.
                    binaryWriter.Write("Settings20");
                    binaryWriter.Write(Months.cultureName);
                    int num = Months.encodingCodePage;
                    // The code page is written as text, as with every number in these files.
                    binaryWriter.Write(num.ToString());
                    fileStream.Close();
                    return true;
                }
                catch (Exception ex)
                {
                    try
                    {
                        fileStream.Close();
                    }
                    catch (Exception ex2)
                    {
                    }
                    // After a failed write the method waits timeBetweenSaveLoad milliseconds
                    // before the next attempt, which truncates the file and starts over.
                    Thread.Sleep((int) Months.timeBetweenSaveLoad);
                }
                ++index;
            }
            // After the last failed attempt the stream is closed once more, guarded because it may
            // be null or already closed.
            try
            {
                fileStream.Close();
            }
            catch (Exception ex)
            {
            }
            return false;
        }

        /// <summary>
        /// Writes every current setting to EEset.bin in the version 20 layout that LoadSettings
        /// reads back. On a failure the title shows a saving suffix while the method waits and
        /// retries up to maxSaveAttempts times. It returns true once a full write succeeds and
        /// false otherwise, and both paths restore the title.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool  SaveSettings()
        {
            string currentText = this.Text;
            FileStream fileStream = (FileStream) null;
            int index = 0;
            while (index < Months.maxSaveAttempts)
            {
                try
                {
                    // The file is truncated on each attempt, so a failure partway through can
                    // leave a shortened file until a later attempt or save completes.
                    fileStream = new FileStream(Months.binDirectory + "EEset.bin", FileMode.Create);
                    BinaryWriter binaryWriter = new BinaryWriter((Stream) fileStream);
                    // The header's trailing digits "20" are what LoadSettings reads as the
                    // version. Adding fields means appending them here and in LoadSettings, and
                    // raising this number so that older files skip the new reads.
                    binaryWriter.Write("Settings20");
                    // The document size count is written first and the pixels-per-centimetre value
                    // second, matching the two reads that follow the header in LoadSettings.
                    int num1 = Months.documentSize.Length;
                    binaryWriter.Write(num1.ToString());
                    float num2 = Months.floatPixelPerCm;
                    // ToString uses the current culture, so the decimal separator can be a comma.
                    // LoadSettings accepts either separator for this value and the sizes.
                    binaryWriter.Write(num2.ToString());
                    // Each size is written as width, height and name. LoadSettings clamps width
                    // and height to 1 to 99 when it reads them back.
                    for (int index1 = 0; index1 < Months.documentSize.Length; ++index1)
                    {
                        double x = Months.documentSize[index1].X;
                        binaryWriter.Write(x.ToString());
                        double y = Months.documentSize[index1].Y;
                        binaryWriter.Write(y.ToString());
                        binaryWriter.Write(Months.documentSize[index1].Name);
                    }
                    // From here on every value is written unconditionally in load order. The
                    // layout sections that LoadSettings reads only for "<= 14" are never written.
                    bool boolMessageValidate = Months.boolMessageValidate;
                    binaryWriter.Write(boolMessageValidate.ToString());
                    bool boolMessageDelete = Months.boolMessageDelete;
                    binaryWriter.Write(boolMessageDelete.ToString());
                    bool boolMessageHelp = Months.boolMessageHelp;
                    binaryWriter.Write(boolMessageHelp.ToString());
                    short searchMaxResults = Months.searchMaxResults;
                    binaryWriter.Write(searchMaxResults.ToString());
                    bool saveFileAuto = Months.saveFileAuto;
                    binaryWriter.Write(saveFileAuto.ToString());
                    short saveFileResolution = Months.saveFileResolution;
                    binaryWriter.Write(saveFileResolution.ToString());
                    short saveFileBit = Months.saveFileBit;
                    binaryWriter.Write(saveFileBit.ToString());
                    binaryWriter.Write(Months.saveFileFormat);
                    bool saveFileTransparent = Months.saveFileTransparent;
                    binaryWriter.Write(saveFileTransparent.ToString());
                    binaryWriter.Write(Months.saveFileNameBill);
                    binaryWriter.Write(Months.saveFileNameBillRemind);
                    binaryWriter.Write(Months.saveFileNameCreditBill);
                    binaryWriter.Write(Months.saveFilePathBill);
                    binaryWriter.Write(Months.saveFilePathBillRemind);
                    binaryWriter.Write(Months.saveFilePathCreditBill);
                    // The document names and paths are always written because a version 20 header
                    // passes every ">=" check in LoadSettings.
                    binaryWriter.Write(Months.saveFileNameDocumentCustomer);
                    binaryWriter.Write(Months.saveFileNameDocumentAgreement);
                    binaryWriter.Write(Months.saveFileNameDocumentCancel);
                    binaryWriter.Write(Months.saveFilePathDocumentCustomer);
                    binaryWriter.Write(Months.saveFilePathDocumentAgreement);
                    binaryWriter.Write(Months.saveFilePathDocumentCancel);
                    bool saveFileBillPrintDate = Months.saveFileBillPrintDate;
                    binaryWriter.Write(saveFileBillPrintDate.ToString());
                    bool saveFileBillRemindPrintDate = Months.saveFileBillRemindPrintDate;
                    binaryWriter.Write(saveFileBillRemindPrintDate.ToString());
                    bool saveFileCreditBillPrintDate = Months.saveFileCreditBillPrintDate;
                    binaryWriter.Write(saveFileCreditBillPrintDate.ToString());
                    bool documentCustomerPrintDate = Months.saveFileDocumentCustomerPrintDate;
                    binaryWriter.Write(documentCustomerPrintDate.ToString());
                    bool documentAgreementPrintDate = Months.saveFileDocumentAgreementPrintDate;
                    binaryWriter.Write(documentAgreementPrintDate.ToString());
                    bool documentCancelPrintDate = Months.saveFileDocumentCancelPrintDate;
                    binaryWriter.Write(documentCancelPrintDate.ToString());
                    bool saveFileBillDocumentDate = Months.saveFileBillDocumentDate;
                    binaryWriter.Write(saveFileBillDocumentDate.ToString());
                    bool saveFileBillRemindDocumentDate = Months.saveFileBillRemindDocumentDate;
                    binaryWriter.Write(saveFileBillRemindDocumentDate.ToString());
                    bool saveFileCreditBillDocumentDate = Months.saveFileCreditBillDocumentDate;
                    binaryWriter.Write(saveFileCreditBillDocumentDate.ToString());
                    bool documentCustomerDocumentDate = Months.saveFileDocumentCustomerDocumentDate;
                    binaryWriter.Write(documentCustomerDocumentDate.ToString());
                    bool documentAgreementDocumentDate = Months.saveFileDocumentAgreementDocumentDate;
                    binaryWriter.Write(documentAgreementDocumentDate.ToString());
                    bool documentCancelDocumentDate = Months.saveFileDocumentCancelDocumentDate;
                    binaryWriter.Write(documentCancelDocumentDate.ToString());
                    // The offer fields sit between the document-date flags and the performance
                    // flag, where the version 13 block is read.
                    binaryWriter.Write(Months.saveFileNameOffer);
                    binaryWriter.Write(Months.saveFilePathOffer);
                    bool saveFileOfferPrintDate = Months.saveFileOfferPrintDate;
                    binaryWriter.Write(saveFileOfferPrintDate.ToString());
                    bool saveFileOfferDocumentDate = Months.saveFileOfferDocumentDate;
                    binaryWriter.Write(saveFileOfferDocumentDate.ToString());
                    bool boolOptimizePerformance = Months.boolOptimizePerformance;
                    binaryWriter.Write(boolOptimizePerformance.ToString());
                    bool boolAdvancedSearchAuto = Months.boolAdvancedSearchAuto;
                    binaryWriter.Write(boolAdvancedSearchAuto.ToString());
                    bool boolAdvancedSearchOpen = Months.boolAdvancedSearchOpen;
                    binaryWriter.Write(boolAdvancedSearchOpen.ToString());
                    bool boolUnmarkNewAuto = Months.boolUnmarkNewAuto;
                    binaryWriter.Write(boolUnmarkNewAuto.ToString());
                    bool boolUnmarkNewDays = Months.boolUnmarkNewDays;
                    binaryWriter.Write(boolUnmarkNewDays.ToString());
                    short intUnmarkNewDays = Months.intUnmarkNewDays;
                    binaryWriter.Write(intUnmarkNewDays.ToString());
                    // This flag sits between the unmark-days count and the drop-down limit, where
                    // LoadSettings reads its version 4 field.
                    bool boolIncludeAllSubstrings = Months.boolIncludeAllSubstrings;
                    binaryWriter.Write(boolIncludeAllSubstrings.ToString());
                    short maxDropDown = Months.maxDropDown;
                    binaryWriter.Write(maxDropDown.ToString());
                    bool fillCustomerComboBoxes = Months.fillCustomerComboBoxes;
                    binaryWriter.Write(fillCustomerComboBoxes.ToString());
                    // Held in an int here, but LoadSettings parses it back with Convert.ToInt16,
                    // so values above 32767 would not load.
                    int customerSearchHistory = Months.customerSearchHistory;
                    binaryWriter.Write(customerSearchHistory.ToString());
                    bool boolInsertDocumentAgreement = Months.boolInsertDocumentAgreement;
                    binaryWriter.Write(boolInsertDocumentAgreement.ToString());
                    bool boolInsertDocumentAgreementAsk = Months.boolInsertDocumentAgreementAsk;
                    binaryWriter.Write(boolInsertDocumentAgreementAsk.ToString());
                    bool boolInsertDocumentCancel = Months.boolInsertDocumentCancel;
                    binaryWriter.Write(boolInsertDocumentCancel.ToString());
                    bool boolInsertDocumentCancelAsk = Months.boolInsertDocumentCancelAsk;
                    binaryWriter.Write(boolInsertDocumentCancelAsk.ToString());
                    binaryWriter.Write(Months.pdfTitle);
                    binaryWriter.Write(Months.pdfAuthor);
                    binaryWriter.Write(Months.pdfSubject);
                    binaryWriter.Write(Months.pdfKeywords);
                    bool pdfSecurityBill = Months.pdfSecurityBill;
                    binaryWriter.Write(pdfSecurityBill.ToString());
                    bool pdfSecurityBillRemind = Months.pdfSecurityBillRemind;
                    binaryWriter.Write(pdfSecurityBillRemind.ToString());
                    bool pdfSecurityCreditBill = Months.pdfSecurityCreditBill;
                    binaryWriter.Write(pdfSecurityCreditBill.ToString());
                    bool pdfSecurityDocumentAgreement = Months.pdfSecurityDocumentAgreement;
                    binaryWriter.Write(pdfSecurityDocumentAgreement.ToString());
                    bool pdfSecurityDocumentCustomer = Months.pdfSecurityDocumentCustomer;
                    binaryWriter.Write(pdfSecurityDocumentCustomer.ToString());
                    bool pdfSecurityDocumentCancel = Months.pdfSecurityDocumentCancel;
                    binaryWriter.Write(pdfSecurityDocumentCancel.ToString());
                    // The PDF passwords are written as plain strings, unlike the mail credentials
                    // below.
                    binaryWriter.Write(Months.pdfUserPassword);
                    binaryWriter.Write(Months.pdfOwnerPassword);
                    bool pdfEncrypted40Bit = Months.pdfEncrypted40Bit;
                    binaryWriter.Write(pdfEncrypted40Bit.ToString());
                    bool pdfPermitAccessibilityExtractContent = Months.pdfPermitAccessibilityExtractContent;
                    binaryWriter.Write(pdfPermitAccessibilityExtractContent.ToString());
                    bool pdfPermitAnnotations = Months.pdfPermitAnnotations;
                    binaryWriter.Write(pdfPermitAnnotations.ToString());
                    bool pdfPermitAssembleDocument = Months.pdfPermitAssembleDocument;
                    binaryWriter.Write(pdfPermitAssembleDocument.ToString());
                    bool pdfPermitExtractContent = Months.pdfPermitExtractContent;
                    binaryWriter.Write(pdfPermitExtractContent.ToString());
                    bool pdfPermitFormsFill = Months.pdfPermitFormsFill;
                    binaryWriter.Write(pdfPermitFormsFill.ToString());
                    bool pdfPermitFullQualityPrint = Months.pdfPermitFullQualityPrint;
                    binaryWriter.Write(pdfPermitFullQualityPrint.ToString());
                    bool pdfPermitModifyDocument = Months.pdfPermitModifyDocument;
                    binaryWriter.Write(pdfPermitModifyDocument.ToString());
                    bool pdfPermitPrint = Months.pdfPermitPrint;
                    binaryWriter.Write(pdfPermitPrint.ToString());
                    // This is written as-is, and LoadSettings resets anything other than ASC, DESC
                    // or empty to empty.
                    binaryWriter.Write(Months.sqlOrderResults);
                    binaryWriter.Write(Months.emailSmptServer);
                    binaryWriter.Write(Months.emailPort);
                    short emailTimeOut = Months.emailTimeOut;
                    binaryWriter.Write(emailTimeOut.ToString());
                    binaryWriter.Write(Months.emailPickupDirectoryLocation);
                    bool pickupDirectoryLocation = Months.emailSpecifiedPickupDirectory;
                    binaryWriter.Write(pickupDirectoryLocation.ToString());
                    binaryWriter.Write(Months.emailFileName);
                    short emailWait = Months.emailWait;
                    binaryWriter.Write(emailWait.ToString());
                    short emailMax = Months.emailMax;
                    binaryWriter.Write(emailMax.ToString());
                    bool emailPreventSleepMode = Months.emailPreventSleepMode;
                    binaryWriter.Write(emailPreventSleepMode.ToString());
                    // The mail credentials pass through EnCryptString, and LoadSettings reverses
                    // this with DeCryptString for version 17 and later.
                    binaryWriter.Write(Months.EnCryptString(Months.emailUsername));
                    binaryWriter.Write(Months.EnCryptString(Months.emailPassword));
                    bool emailSsl = Months.emailSsl;
                    binaryWriter.Write(emailSsl.ToString());
                    // The culture and code page follow the mail credentials, matching the
                    // out-of-version-order position where LoadSettings reads them.
                    binaryWriter.Write(Months.cultureName);
                    int encodingCodePage = Months.encodingCodePage;
                    binaryWriter.Write(encodingCodePage.ToString());
                    int updateCurrentListMax = Months.intUpdateCurrentListMax;
                    binaryWriter.Write(updateCurrentListMax.ToString());
                    binaryWriter.Write(Months.saveFileNameTextDocument);
                    binaryWriter.Write(Months.saveFilePathTextDocument);
                    bool dateTextDocument = Months.saveFileDateTextDocument;
                    binaryWriter.Write(dateTextDocument.ToString());
                    bool customerSuggestCity = Months.customerSuggestCity;
                    binaryWriter.Write(customerSuggestCity.ToString());
                    bool citiesCapital = Months.customerAddCitiesCapital;
                    binaryWriter.Write(citiesCapital.ToString());
                    bool customerAddCities = Months.customerAddCities;
                    binaryWriter.Write(customerAddCities.ToString());
                    bool customerSuggestCountry = Months.customerSuggestCountry;
                    // Country suggestion is the last field, and LoadSettings reads it only for
                    // version 20 or later.
                    binaryWriter.Write(customerSuggestCountry.ToString());
                    // Success: the stream is closed, which flushes the data to the file, and the
                    // title is restored before returning true.
                    fileStream.Close();
                    this.Text = currentText;
                    return true;
                }
                catch (Exception ex)
                {
                    try
                    {
                        fileStream.Close();
                    }
                    catch (Exception ex2)
                    {
                    }
                    // While a retry is pending the window title shows a suffix so the user can see
                    // the save is still in progress.
                    this.Text = currentText + " (Sparar Inställningar...)";
                    Thread.Sleep((int) Months.timeBetweenSaveLoad);
                }
                ++index;
            }
            // Once all attempts have failed, the stream is closed once more under a guard, since
            // it may be null or already closed.
            try
            {
                fileStream.Close();
            }
            catch (Exception ex)
            {
            }
            // The title suffix added during retries is removed before reporting failure.
            this.Text = currentText;
            return false;
        }
    }
}
