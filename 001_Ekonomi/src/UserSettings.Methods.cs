/*
 * Reads and writes the application's settings as a sequence of length-prefixed strings through
 * BinaryReader and BinaryWriter, with every number and boolean stored as its text form.
 * LoadSettings parses a "SettingsN" header to get a format version and reads each block only when
 * that version carries it, so files in older layouts still load. SaveSettings always writes the
 * version-20 layout, value for value in the order LoadSettings reads it. SaveSimplifiedSettings
 * writes a small separate file holding only the header, culture name and code page. All three
 * methods retry failed file access up to a configured number of attempts, sleeping
 * timeBetweenSaveLoad between tries, and report success as a bool.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Threading;
using System.Xml.Schema;
using System.Xml.XPath;

namespace Ekonomi
{
    public partial class UserSettings : Form
    {
        /// <summary>
        /// Fills the form's settings fields from EEset.bin in binDirectory and returns true after a
        /// full read. It returns false at once when the file does not exist, or after
        /// maxLoadAttempts failed tries for any other error. Fields the file's version does not
        /// carry keep whatever value they held before the call, except the customer-suggestion
        /// flags, which get fixed defaults.
        /// </summary>
        private bool LoadSettings()
        {
            // Store information about the IP address of the computer on local network
            // for the current instance
            localIpAddress = GetInformationIpAddress();

            // The window title is captured so it can be put back before the method returns, both
            // after success and after the last failed attempt.
            string saveTitle = this.Text;
            // ProcessStart runs once before the loop, while ProcessStop runs in the finally block
            // after each attempt, so a load that needs three tries calls ProcessStop three times.
            ProcessStart();
            // Declared outside the loop so the catch block can reach the stream of the current
            // attempt. If the open fails on the first attempt, FS is still null and the Close in
            // the catch throws into its own empty handler.
            FileStream FS = null;
            for (int i = 0; i < maxLoadAttempts; i++)
            {
                // Each attempt reopens the file and reads it from the start, so a failure part way
                // through is retried as a whole new read, not resumed.
                try {
                    // Load the settings
                    FS = new FileStream(binDirectory + "EEset.bin", FileMode.Open, FileAccess.Read);
                    // BinaryReader.ReadString reads back the length-prefixed strings that
                    // BinaryWriter.Write(string) produces, so every value below is taken as text
                    // and then converted.
                    BinaryReader BR = new BinaryReader(FS);
                    // The first string is the format header written by the save methods:
                    // "Settings" followed by the version number.
                    string correct = BR.ReadString();
                    short version = 0;
                    // The version digits start at index 8, right after "Settings". A 9-character
                    // header such as "Settings5" gives Substring(8, 1) = "5", and a 10-character
                    // one such as "Settings20" gives "20". A header of any other length leaves
                    // version at 0, so every version <= 13 and <= 14 block is read and every
                    // version >= N block is skipped.
                    if (correct.Length == "Settings5".Length)
                        version = Convert.ToInt16(correct.Substring(8, 1));
                    else if (correct.Length == "Settings20".Length)
                        version = Convert.ToInt16(correct.Substring(8, 2));

                    // Blocks guarded by version <= 14 exist only in older files. SaveSettings does
                    // not write them, so in a version-20 file the document sizes follow the header
                    // directly.
                    if (version <= 14)
                    {
                        // Price groups
                        try {
                            this.priceGroup = null;
                        } catch(Exception ex1) {}
                        // In these older layouts the price groups have no count in the file:
                        // exactly five names follow, one per PriceGroup.
                        this.priceGroup = new PriceGroup[5];
                        for (int j = 0; j < this.priceGroup.Length; j++)
                        {
                            this.priceGroup[j] = new PriceGroup();
                            this.priceGroup[j].Name = BR.ReadString();
                        }
                    }

                    // Document size
                    short dSize = Convert.ToInt16(BR.ReadString());
                    // Floats are written with ToString() in the current culture's number format
                    // and read with either a decimal comma or a decimal point.
                    this.floatPixelPerCm = Convert.ToSingle(BR.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                    try {
                        this.documentSize = null;
                    } catch(Exception ex1) {}
                    // A count of zero gives an empty array and skips both loops. A negative count
                    // makes the array creation throw, which the outer catch handles like any other
                    // read failure, by sleeping and retrying.
                    this.documentSize = new DocumentSize[dSize];
                    for (int j = 0; j < this.documentSize.Length; j++)
                        this.documentSize[j] = new DocumentSize();

                    // Each entry is stored as three strings, X then Y then Name, after the single
                    // pixels-per-centimetre value read above.
                    for (int j = 0; j < dSize; j++)
                    {
                        // The text is parsed as a float and then widened to double, so the stored
                        // value is held to single precision. For example, "21,0" becomes "21.0"
                        // and then 21.0.
                        double X = Convert.ToSingle(BR.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        this.documentSize[j].X = X;
                        double Y = Convert.ToSingle(BR.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        this.documentSize[j].Y = Y;
                        this.documentSize[j].Name = BR.ReadString();

                        // X and Y are clamped into 1..99 after reading: a stored X of 150 becomes
                        // 99 and 0.5 becomes 1, so these fields hold only values in that range
                        // after a load.
                        if (this.documentSize[j].X > 99.0)
                            this.documentSize[j].X = 99;
                        if (this.documentSize[j].X < 1)
                            this.documentSize[j].X = 1;
                        if (this.documentSize[j].Y > 99.0)
                            this.documentSize[j].Y = 99;
                        if (this.documentSize[j].Y < 1)
                            this.documentSize[j].Y = 1;

                    }

                    if (version <= 14)
                    {
                        // Term

                        short termSize = Convert.ToInt16(BR.ReadString());
                        try {
                            this.term = null;
                        } catch(Exception ex1) {}
                        // Terms are a count followed by a Name and a Days value per entry. Days
                        // must parse as a 16-bit integer, or the attempt fails and is retried.
                        this.term = new Terms[termSize];
                        for (int j = 0; j < this.term.Length; j++)
                            this.term[j] = new Terms();

                        for (int j = 0; j < termSize; j++)
                        {
                            this.term[j].Name = BR.ReadString();
                            this.term[j].Days = Convert.ToInt16(BR.ReadString());
                        }

                        if (version <= 14)
                        {
                            // Unit

                            short unitSize = Convert.ToInt16(BR.ReadString());
                            try {
                                this.unit = null;
                            } catch(Exception ex1) {}
                            // Units follow the terms in the same older layout: a count, then Name
                            // and Abbreviation for each unit.
                            this.unit = new Units[unitSize];
                            for (int j = 0; j < this.unit.Length; j++)
                                this.unit[j] = new Units();

                            for (int j = 0; j < unitSize; j++)
                            {
                                this.unit[j].Name = BR.ReadString();
                                this.unit[j].Abbreviation = BR.ReadString();
                            }
                        }
                    }

                    // The currency block is present only in files of version 13 or lower, one
                    // version earlier than the other old blocks. A version-14 file skips it but
                    // still reads VAT, countries and titles.
                    if (version <= 13)
                    {
                        // Currency

                        short currencySize = Convert.ToInt16(BR.ReadString());
                        try {
                            this.currency = null;
                        } catch(Exception ex1) {}
                        this.currency = new Currencies[currencySize];
                        for (int j = 0; j < this.currency.Length; j++)
                            this.currency[j] = new Currencies();

                        for (int j = 0; j < currencySize; j++)
                        {
                            // Currency fields are read in a fixed order. The numeric ones go
                            // through Convert in the current culture, without the comma-to-point
                            // replacement used for document sizes.
                            this.currency[j].International = BR.ReadString();
                            this.currency[j].Name = BR.ReadString();
                            this.currency[j].Abbreviation = BR.ReadString();
                            this.currency[j].Suffix = Convert.ToBoolean(BR.ReadString());
                            this.currency[j].Decimals = Convert.ToInt16(BR.ReadString());
                            this.currency[j].Round = Convert.ToDouble(BR.ReadString());
                            this.currency[j].Divider = Convert.ToBoolean(BR.ReadString());
                            this.currency[j].StringDivider = BR.ReadString();
                            this.currency[j].UseInternational = Convert.ToBoolean(BR.ReadString());
                            this.currency[j].UseAbbreviation = Convert.ToBoolean(BR.ReadString());
                            this.currency[j].Ignore = Convert.ToDouble(BR.ReadString());
                            this.currency[j].Redebit = Convert.ToDouble(BR.ReadString());
                            // RoundUp and RoundDown exist from version 10 and Default from version
                            // 11. Because the block ends at version 13, a version-9 file reads
                            // neither, a version-10 file reads only the two rounding flags, and
                            // versions 11 to 13 read all three.
                            if (version >= 10)
                            {
                                this.currency[j].RoundUp = Convert.ToBoolean(BR.ReadString());
                                this.currency[j].RoundDown = Convert.ToBoolean(BR.ReadString());
                            }
                            if (version >= 11)
                                this.currency[j].Default = Convert.ToBoolean(BR.ReadString());

                        }
                    }

                    if (version <= 14)
                    {
                        // VAT

                        short vatSize = Convert.ToInt16(BR.ReadString());
                        try {
                            this.vat = null;
                        } catch(Exception ex1) {}
                        // VAT entries are a count, then Name and Percentage for each entry, with
                        // the percentage parsed as a float in the current culture.
                        this.vat = new Vats[vatSize];
                        for (int j = 0; j < this.vat.Length; j++)
                            this.vat[j] = new Vats();

                        for (int j = 0; j < vatSize; j++)
                        {
                            this.vat[j].Name = BR.ReadString();
                            this.vat[j].Percentage = Convert.ToSingle(BR.ReadString());
                        }

                        if (version <= 14)
                        {
                            // Country

                            short countrySize = Convert.ToInt16(BR.ReadString());
                            try {
                                this.country = null;
                            } catch(Exception ex1) {}
                            // Countries store a Name and a currency string per entry, in that
                            // order.
                            this.country = new Countries[countrySize];
                            for (int j = 0; j < this.country.Length; j++)
                                this.country[j] = new Countries();

                            for (int j = 0; j < countrySize; j++)
                            {
                                this.country[j].Name = BR.ReadString();
                                this.country[j].Currency = BR.ReadString();
                            }

                            if (version <= 14)
                            {
                                // Titles

                                short titleSize = Convert.ToInt16(BR.ReadString());
                                try {
                                    this.title = null;
                                } catch(Exception ex1) {}
                                // Titles carry only a name each.
                                this.title = new Titles[titleSize];
                                for (int j = 0; j < this.title.Length; j++)
                                    this.title[j] = new Titles();

                                for (int j = 0; j < titleSize; j++)
                                {
                                    this.title[j].Name = BR.ReadString();
                                }
                            }
                        }
                    }

                    // Various items
                    this.boolMessageValidate = Convert.ToBoolean(BR.ReadString());
                    this.boolMessageDelete = Convert.ToBoolean(BR.ReadString());
                    this.boolMessageHelp = Convert.ToBoolean(BR.ReadString());
                    // These four values are read for every version, so they have no version check.
                    this.searchMaxResults = Convert.ToInt16(BR.ReadString());

                    if (version <= 14)
                    {
                        // Number sequences
                        this.minimumOrderNumber = Convert.ToInt32(BR.ReadString());
                        // The number-sequence, OCR, reminder, rebill, fee and standard-discount
                        // settings are read only from files of version 14 or lower. They come in
                        // one run with no count prefix, until the discount list.
                        this.separateOrderNumber = Convert.ToBoolean(BR.ReadString());
                        this.increamentOrderNumber = Convert.ToInt32(BR.ReadString());
                        this.minimumTicketNumber = Convert.ToInt32(BR.ReadString());
                        this.increamentTicketNumber = Convert.ToInt32(BR.ReadString());
                        this.minimumAgreementNumber = Convert.ToInt32(BR.ReadString());
                        this.increamentAgreementNumber = Convert.ToInt32(BR.ReadString());
                        this.minimumCustomerNumber = Convert.ToInt32(BR.ReadString());
                        this.increamentCustomerNumber = Convert.ToInt32(BR.ReadString());
                        this.generateCustomerNumber = Convert.ToBoolean(BR.ReadString());
                        this.minimumBillNumber = Convert.ToInt32(BR.ReadString());
                        this.increamentBillNumber = Convert.ToInt32(BR.ReadString());
                        this.minimumCreditBillNumber = Convert.ToInt32(BR.ReadString());
                        this.increamentCreditBillNumber = Convert.ToInt32(BR.ReadString());
                        this.minimumFeeNumber = Convert.ToInt32(BR.ReadString());
                        this.increamentFeeNumber = Convert.ToInt32(BR.ReadString());

                        // OCR
                        this.ocrUse = Convert.ToBoolean(BR.ReadString());
                        this.ocrCustomerNumber = Convert.ToBoolean(BR.ReadString());
                        this.ocrBillNumber = Convert.ToBoolean(BR.ReadString());
                        this.ocrOrganisationNumber = Convert.ToBoolean(BR.ReadString());
                        this.ocrCustomerNumberOrder = Convert.ToInt16(BR.ReadString());
                        this.ocrBillNumberOrder = Convert.ToInt16(BR.ReadString());
                        this.ocrOrganisationNumberOrder = Convert.ToInt16(BR.ReadString());
                        this.maximumOcrNumber = Convert.ToInt16(BR.ReadString());
                        this.minimumOcrNumber = Convert.ToInt16(BR.ReadString());
                        // fillOcrNumber is kept as the raw string from the file, with no
                        // conversion.
                        this.fillOcrNumber = BR.ReadString();

                        // Outstanding balance
                        this.maxBillRemind = Convert.ToInt16(BR.ReadString());
                        this.feeBillRemind = Convert.ToInt16(BR.ReadString());
                        this.maxOneBillRemind = Convert.ToBoolean(BR.ReadString());

                        // Rebill according to terms of delivery
                        this.boolRebillRees = Convert.ToBoolean(BR.ReadString());

                        // Update fee
                        this.boolUpdateFeeDescription = Convert.ToBoolean(BR.ReadString());
                        this.strUpdateFeeDescription = BR.ReadString();

                        // Standard discount
                        short discount = Convert.ToInt16(BR.ReadString());
                        try {
                            this.standardDiscount = null;
                        } catch(Exception ex1) {}
                        // Standard discounts are a count followed by one percentage per entry.
                        this.standardDiscount = new StandardDiscounts[discount];
                        for (int j = 0; j < this.standardDiscount.Length; j++)
                            this.standardDiscount[j] = new StandardDiscounts();

                        for (int j = 0; j < discount; j++)
                        {
                            this.standardDiscount[j].Percent = Convert.ToSingle(BR.ReadString());
                        }
                    }

                    // Save files
                    this.saveFileAuto = Convert.ToBoolean(BR.ReadString());
                    // Save-file settings are read for every version. Later versions add fields to
                    // this group, each behind its own version check.
                    this.saveFileResolution = Convert.ToInt16(BR.ReadString());
                    this.saveFileBit = Convert.ToInt16(BR.ReadString());
                    this.saveFileFormat = BR.ReadString();
                    this.saveFileTransparent = Convert.ToBoolean(BR.ReadString());
                    this.saveFileNameBill = BR.ReadString();
                    this.saveFileNameBillRemind = BR.ReadString();
                    this.saveFileNameCreditBill = BR.ReadString();
                    this.saveFilePathBill = BR.ReadString();
                    this.saveFilePathBillRemind = BR.ReadString();
                    this.saveFilePathCreditBill = BR.ReadString();
                    // Version 2 adds the customer, agreement and cancel document settings: all
                    // three names first, then all three paths.
                    if (version >= 2)
                    {
                        this.saveFileNameDocumentCustomer = BR.ReadString();
                        this.saveFileNameDocumentAgreement = BR.ReadString();
                        this.saveFileNameDocumentCancel = BR.ReadString();
                        this.saveFilePathDocumentCustomer = BR.ReadString();
                        this.saveFilePathDocumentAgreement = BR.ReadString();
                        this.saveFilePathDocumentCancel = BR.ReadString();
                    }
                    if (version >= 3)
                    {
                        // Version 3 adds twelve flags: six print-date flags, then six
                        // document-date flags. Each set of six runs in the order bill, bill
                        // remind, credit bill, customer, agreement, cancel.
                        this.saveFileBillPrintDate = Convert.ToBoolean(BR.ReadString());
                        this.saveFileBillRemindPrintDate = Convert.ToBoolean(BR.ReadString());
                        this.saveFileCreditBillPrintDate = Convert.ToBoolean(BR.ReadString());
                        this.saveFileDocumentCustomerPrintDate = Convert.ToBoolean(BR.ReadString());
                        this.saveFileDocumentAgreementPrintDate = Convert.ToBoolean(BR.ReadString());
                        this.saveFileDocumentCancelPrintDate = Convert.ToBoolean(BR.ReadString());
                        this.saveFileBillDocumentDate = Convert.ToBoolean(BR.ReadString());
                        this.saveFileBillRemindDocumentDate = Convert.ToBoolean(BR.ReadString());
                        this.saveFileCreditBillDocumentDate = Convert.ToBoolean(BR.ReadString());
                        this.saveFileDocumentCustomerDocumentDate = Convert.ToBoolean(BR.ReadString());
                        this.saveFileDocumentAgreementDocumentDate = Convert.ToBoolean(BR.ReadString());
                        this.saveFileDocumentCancelDocumentDate = Convert.ToBoolean(BR.ReadString());

                    }
                    if (version >= 13)
                    {
                        // The offer name, path and both date flags are read from version 13 on.
                        this.saveFileNameOffer = BR.ReadString();
                        this.saveFilePathOffer = BR.ReadString();
                        this.saveFileOfferPrintDate = Convert.ToBoolean(BR.ReadString());
                        this.saveFileOfferDocumentDate = Convert.ToBoolean(BR.ReadString());
                    }

                    // Various (continued)
                    this.boolOptimizePerformance = Convert.ToBoolean(BR.ReadString());
                    this.boolAdvancedSearchAuto = Convert.ToBoolean(BR.ReadString());
                    this.boolAdvancedSearchOpen = Convert.ToBoolean(BR.ReadString());
                    this.boolUnmarkNewAuto = Convert.ToBoolean(BR.ReadString());
                    this.boolUnmarkNewDays = Convert.ToBoolean(BR.ReadString());
                    this.intUnmarkNewDays = Convert.ToInt16(BR.ReadString());
                    // boolIncludeAllSubstrings is the only field in this group added in version 4.
                    // An older file leaves its previous value in place.
                    if (version >= 4)
                        this.boolIncludeAllSubstrings = Convert.ToBoolean(BR.ReadString());
                    this.maxDropDown = Convert.ToInt16(BR.ReadString());
                    this.fillCustomerComboBoxes = Convert.ToBoolean(BR.ReadString());
                    this.customerSearchHistory = Convert.ToInt16(BR.ReadString());
                    if (version >= 3)
                    {
                        this.boolInsertDocumentAgreement = Convert.ToBoolean(BR.ReadString());
                        this.boolInsertDocumentAgreementAsk = Convert.ToBoolean(BR.ReadString());
                        this.boolInsertDocumentCancel = Convert.ToBoolean(BR.ReadString());
                        this.boolInsertDocumentCancelAsk = Convert.ToBoolean(BR.ReadString());
                    }

                    // PDF
                    if (version >= 4)
                    {
                        // From version 4 the PDF block is read as a whole: four metadata strings,
                        // six security flags, the user and owner passwords, the 40-bit flag and
                        // eight permission flags.
                        this.pdfTitle = BR.ReadString();
                        this.pdfAuthor = BR.ReadString();
                        this.pdfSubject = BR.ReadString();
                        this.pdfKeywords = BR.ReadString();
                        this.pdfSecurityBill = Convert.ToBoolean(BR.ReadString());
                        this.pdfSecurityBillRemind = Convert.ToBoolean(BR.ReadString());
                        this.pdfSecurityCreditBill = Convert.ToBoolean(BR.ReadString());
                        this.pdfSecurityDocumentAgreement = Convert.ToBoolean(BR.ReadString());
                        this.pdfSecurityDocumentCustomer = Convert.ToBoolean(BR.ReadString());
                        this.pdfSecurityDocumentCancel = Convert.ToBoolean(BR.ReadString());
                        this.pdfUserPassword = BR.ReadString();
                        this.pdfOwnerPassword = BR.ReadString();
                        this.pdfEncrypted40Bit = Convert.ToBoolean(BR.ReadString());
                        this.pdfPermitAccessibilityExtractContent = Convert.ToBoolean(BR.ReadString());
                        this.pdfPermitAnnotations = Convert.ToBoolean(BR.ReadString());
                        this.pdfPermitAssembleDocument = Convert.ToBoolean(BR.ReadString());
                        this.pdfPermitExtractContent = Convert.ToBoolean(BR.ReadString());
                        this.pdfPermitFormsFill = Convert.ToBoolean(BR.ReadString());
                        this.pdfPermitFullQualityPrint = Convert.ToBoolean(BR.ReadString());
                        this.pdfPermitModifyDocument = Convert.ToBoolean(BR.ReadString());
                        this.pdfPermitPrint = Convert.ToBoolean(BR.ReadString());
                    }

                    if (version >= 6)
                    {
                        // Only "ASC", "DESC" or the empty string is kept. The comparison is
                        // case-sensitive, so stored text such as "asc" is also replaced by the
                        // empty string.
                        string temp = BR.ReadString();
                        this.sqlOrderResults = temp;
                        if (this.sqlOrderResults != "ASC" && this.sqlOrderResults != "DESC" && this.sqlOrderResults != "")
                            this.sqlOrderResults = "";
                    }

                    if (version >= 7)
                    {
                        // E-mail server settings start at version 7. emailPort stays a string,
                        // while the timeout is parsed as a 16-bit integer.
                        this.emailSmptServer = BR.ReadString();
                        this.emailPort = BR.ReadString();
                        this.emailTimeOut = Convert.ToInt16(BR.ReadString());
                        this.emailPickupDirectoryLocation = BR.ReadString();
                        this.emailSpecifiedPickupDirectory = Convert.ToBoolean(BR.ReadString());
                        this.emailFileName = BR.ReadString();
                    }

                    if (version >= 9)
                    {
                        // emailWait and emailMax arrive in version 9 and are range-checked below
                        // along with the timeout.
                        this.emailWait = Convert.ToInt16(BR.ReadString());
                        this.emailMax = Convert.ToInt16(BR.ReadString());
                    }

                    if (version >= 16)
                    {
                        this.emailPreventSleepMode = Convert.ToBoolean(BR.ReadString());
                    }

                    if (version >= 17)
                    {
                        // Username and password are passed through DeCryptString, the counterpart
                        // of the EnCryptString calls SaveSettings makes for the same two fields.
                        this.emailUsername = DeCryptString(BR.ReadString());
                        this.emailPassword = DeCryptString(BR.ReadString());
                        this.emailSsl = Convert.ToBoolean(BR.ReadString());
                    }

                    if (version >= 8)
                    {
                        // Culture name and code page are read from version 8 on.
                        // SaveSimplifiedSettings also writes these two values to its own file.
                        this.cultureName = BR.ReadString();
                        this.encodingCodePage = Convert.ToInt32(BR.ReadString());
                    }

                    if (version >= 12)
                    {
                        this.intUpdateCurrentListMax = Convert.ToInt32(BR.ReadString());
                    }

                    if (version >= 18)
                    {
                        this.saveFileNameTextDocument = BR.ReadString();
                        this.saveFilePathTextDocument = BR.ReadString();
                        this.saveFileDateTextDocument = Convert.ToBoolean(BR.ReadString());
                    }

                    if (version >= 19)
                    {
                        // For files older than version 19 the three city flags are not in the
                        // file. They get fixed defaults here instead of keeping their previous
                        // values, unlike most version-gated fields above.
                        this.customerSuggestCity = Convert.ToBoolean(BR.ReadString());
                        this.customerAddCitiesCapital = Convert.ToBoolean(BR.ReadString());
                        this.customerAddCities = Convert.ToBoolean(BR.ReadString());
                    }
                    else {
                        this.customerSuggestCity = true;
                        this.customerAddCitiesCapital = false;
                        this.customerAddCities = false;
                    }

                    if (version >= 20)
                    {
                        // Likewise, before version 20 the country flag is not stored and is set to
                        // true.
                        this.customerSuggestCountry = Convert.ToBoolean(BR.ReadString());
                    }
                    else {
                        this.customerSuggestCountry = true;
                    }

                    // Check vlaues that must be within a certain range
                    if (this.emailTimeOut < 1 || this.emailTimeOut > 9999)
                        emailTimeOut = 1;
                    // Values outside 1..9999 are reset to 1, not clamped to the nearer bound: a
                    // wait of 0 and one of 10000 both become 1. The check also applies to values
                    // not read because the file is older than version 7 or 9, which still hold
                    // what they had before the call.
                    if (this.emailWait < 1 || this.emailWait > 9999)
                        emailWait = 1;
                    if (this.emailMax < 1 || this.emailMax > 9999)
                        emailMax = 1;

                    // The stream is closed and the title restored before success is reported.
                    FS.Close();
                    this.Text = saveTitle;
                    return true;

                } catch (Exception ex) {
                    try {
                        // The inner try stops a failure in Close from escaping the catch block.
                        FS.Close();
                    } catch (Exception ex1) {}
                    // A missing file returns false at once, without using the remaining attempts.
                    // The finally block still runs ProcessStop on this path.
                    if (ex is FileNotFoundException)
                        return false;
                    // Any other error, such as a value that fails to convert or a file that cannot
                    // be opened, waits timeBetweenSaveLoad milliseconds before the next attempt.
                    Thread.Sleep((int)this.timeBetweenSaveLoad);
                } finally {
                    ProcessStop();
                }
            } // end for
            // This is reached only after every attempt threw something other than
            // FileNotFoundException.
            this.Text = saveTitle;
            return false;
        }

        /// <summary>
        /// Writes EEset_Simple.bin holding the "Settings20" header, cultureName and
        /// encodingCodePage as text, retrying up to maxSaveAttempts times. It returns true once the
        /// stream closes without error.
        /// </summary>
        private bool SaveSimplifiedSettings()
        {
            FileStream FS = null;
            for (int i = 0; i < maxSaveAttempts; i++)
            {
                try {
                    // Save the settings
                    FS = new FileStream(binDirectory + "EEset_Simple.bin", FileMode.Create);
                    BinaryWriter BW = new BinaryWriter(FS);
                    // The header is the same as the one SaveSettings writes, so it follows the
                    // "Settings" plus number form that LoadSettings parses.
                    BW.Write("Settings20");
                    BW.Write(this.cultureName);
                    BW.Write(this.encodingCodePage.ToString());

                    FS.Close();
                    return true;

                } catch (Exception ex) {
                    try {
                        FS.Close();
                    } catch (Exception ex2) {}
                    Thread.Sleep((int)this.timeBetweenSaveLoad);
                }
            }
            // After the last failed attempt, the stream from that attempt is closed once more, and
            // any error is swallowed.
            try {
                FS.Close();
            } catch (Exception ex2) {}
            return false;
        }

        /// <summary>
        /// Writes the full settings to EEset.bin in the version-20 layout, retrying up to
        /// maxSaveAttempts times, and returns true once the file is closed. The file carries no
        /// field names, only values in sequence, so each value must sit exactly where LoadSettings
        /// reads it for version 20.
        /// </summary>
        private bool SaveSettings()
        {
            string saveTitle = this.Text;
            FileStream FS = null;
            for (int i = 0; i < maxSaveAttempts; i++)
            {
                try {
                    // Save the settings
                    FS = new FileStream(binDirectory + "EEset.bin", FileMode.Create);
                    BinaryWriter BW = new BinaryWriter(FS);
                    // "Settings20" makes LoadSettings skip every version <= 13 and <= 14 block,
                    // none of which is written here, and read every later block up to the
                    // version-20 country flag. A three-digit header such as "Settings100" would be
                    // 11 characters long, a length the header parse does not handle, so it would
                    // be read as version 0.
                    BW.Write("Settings20");

                    BW.Write(this.documentSize.Length.ToString());
                    // Floats and doubles go through ToString() in the current culture, which is
                    // why LoadSettings replaces commas with points before parsing. For example, a
                    // size of 21.5 is written as "21,5" under a culture that uses a decimal comma.
                    BW.Write(this.floatPixelPerCm.ToString());
                    for (int j = 0; j < this.documentSize.Length; j++)
                    {
                        BW.Write(this.documentSize[j].X.ToString());
                        BW.Write(this.documentSize[j].Y.ToString());
                        BW.Write(this.documentSize[j].Name);
                    }
                    // From here the order follows LoadSettings for a version-20 file: messages,
                    // save files, various, PDF, SQL order, e-mail, culture, list size, text
                    // documents and customer suggestions.
                    BW.Write(this.boolMessageValidate.ToString());
                    BW.Write(this.boolMessageDelete.ToString());
                    BW.Write(this.boolMessageHelp.ToString());
                    BW.Write(this.searchMaxResults.ToString());
                    BW.Write(this.saveFileAuto.ToString());
                    BW.Write(this.saveFileResolution.ToString());
                    BW.Write(this.saveFileBit.ToString());
                    BW.Write(this.saveFileFormat);
                    BW.Write(this.saveFileTransparent.ToString());
                    BW.Write(this.saveFileNameBill);
                    BW.Write(this.saveFileNameBillRemind);
                    BW.Write(this.saveFileNameCreditBill);
                    BW.Write(this.saveFilePathBill);
                    BW.Write(this.saveFilePathBillRemind);
                    BW.Write(this.saveFilePathCreditBill);
                    BW.Write(this.saveFileNameDocumentCustomer);
                    BW.Write(this.saveFileNameDocumentAgreement);
                    BW.Write(this.saveFileNameDocumentCancel);
                    BW.Write(this.saveFilePathDocumentCustomer);
                    BW.Write(this.saveFilePathDocumentAgreement);
                    BW.Write(this.saveFilePathDocumentCancel);
                    BW.Write(this.saveFileBillPrintDate.ToString());
                    BW.Write(this.saveFileBillRemindPrintDate.ToString());
                    BW.Write(this.saveFileCreditBillPrintDate.ToString());
                    BW.Write(this.saveFileDocumentCustomerPrintDate.ToString());
                    BW.Write(this.saveFileDocumentAgreementPrintDate.ToString());
                    BW.Write(this.saveFileDocumentCancelPrintDate.ToString());
                    BW.Write(this.saveFileBillDocumentDate.ToString());
                    BW.Write(this.saveFileBillRemindDocumentDate.ToString());
                    BW.Write(this.saveFileCreditBillDocumentDate.ToString());
                    BW.Write(this.saveFileDocumentCustomerDocumentDate.ToString());
                    BW.Write(this.saveFileDocumentAgreementDocumentDate.ToString());
                    BW.Write(this.saveFileDocumentCancelDocumentDate.ToString());
                    BW.Write(this.saveFileNameOffer);
                    BW.Write(this.saveFilePathOffer);
                    BW.Write(this.saveFileOfferPrintDate.ToString());
                    BW.Write(this.saveFileOfferDocumentDate.ToString());
                    BW.Write(this.boolOptimizePerformance.ToString());
                    BW.Write(this.boolAdvancedSearchAuto.ToString());
                    BW.Write(this.boolAdvancedSearchOpen.ToString());
                    BW.Write(this.boolUnmarkNewAuto.ToString());
                    BW.Write(this.boolUnmarkNewDays.ToString());
                    BW.Write(this.intUnmarkNewDays.ToString());
                    BW.Write(this.boolIncludeAllSubstrings.ToString());
                    BW.Write(this.maxDropDown.ToString());
                    BW.Write(this.fillCustomerComboBoxes.ToString());
                    BW.Write(this.customerSearchHistory.ToString());
                    BW.Write(this.boolInsertDocumentAgreement.ToString());
                    BW.Write(this.boolInsertDocumentAgreementAsk.ToString());
                    BW.Write(this.boolInsertDocumentCancel.ToString());
                    BW.Write(this.boolInsertDocumentCancelAsk.ToString());
                    BW.Write(this.pdfTitle);
                    BW.Write(this.pdfAuthor);
                    BW.Write(this.pdfSubject);
                    BW.Write(this.pdfKeywords);
                    BW.Write(this.pdfSecurityBill.ToString());
                    BW.Write(this.pdfSecurityBillRemind.ToString());
                    BW.Write(this.pdfSecurityCreditBill.ToString());
                    BW.Write(this.pdfSecurityDocumentAgreement.ToString());
                    BW.Write(this.pdfSecurityDocumentCustomer.ToString());
                    BW.Write(this.pdfSecurityDocumentCancel.ToString());
                    BW.Write(this.pdfUserPassword);
                    BW.Write(this.pdfOwnerPassword);
                    BW.Write(this.pdfEncrypted40Bit.ToString());
                    BW.Write(this.pdfPermitAccessibilityExtractContent.ToString());
                    BW.Write(this.pdfPermitAnnotations.ToString());
                    BW.Write(this.pdfPermitAssembleDocument.ToString());
                    BW.Write(this.pdfPermitExtractContent.ToString());
                    BW.Write(this.pdfPermitFormsFill.ToString());
                    BW.Write(this.pdfPermitFullQualityPrint.ToString());
                    BW.Write(this.pdfPermitModifyDocument.ToString());
                    BW.Write(this.pdfPermitPrint.ToString());
                    // LoadSettings accepts only "ASC", "DESC" or "" for this field and resets any
                    // other text to "" on the next load.
                    BW.Write(this.sqlOrderResults);
                    BW.Write(this.emailSmptServer);
                    BW.Write(this.emailPort);
                    // The e-mail fields are written in one run, although LoadSettings reads them
                    // under separate checks for versions 7, 9, 16 and 17.
                    BW.Write(this.emailTimeOut.ToString());
                    BW.Write(this.emailPickupDirectoryLocation);
                    BW.Write(this.emailSpecifiedPickupDirectory.ToString());
                    BW.Write(this.emailFileName);
                    BW.Write(this.emailWait.ToString());
                    BW.Write(this.emailMax.ToString());
                    BW.Write(this.emailPreventSleepMode.ToString());
                    // These two values are written in the form EnCryptString returns, and
                    // LoadSettings reverses it for files of version 17 and up.
                    BW.Write(EnCryptString(this.emailUsername));
                    BW.Write(EnCryptString(this.emailPassword));
                    BW.Write(this.emailSsl.ToString());
                    // Culture and code page come after the e-mail fields, at the place where
                    // LoadSettings reads its version-8 block. The file order therefore does not
                    // follow version numbers.
                    BW.Write(this.cultureName);
                    BW.Write(this.encodingCodePage.ToString());
                    BW.Write(this.intUpdateCurrentListMax.ToString());
                    BW.Write(this.saveFileNameTextDocument);
                    BW.Write(this.saveFilePathTextDocument);
                    BW.Write(this.saveFileDateTextDocument.ToString());
                    BW.Write(this.customerSuggestCity.ToString());
                    BW.Write(this.customerAddCitiesCapital.ToString());
                    BW.Write(this.customerAddCities.ToString());
                    // The last value written is the version-20 country flag, which LoadSettings
                    // reads last.
                    BW.Write(this.customerSuggestCountry.ToString());

                    FS.Close();
                    this.Text = saveTitle;
                    return true;

                } catch (Exception ex) {
                    try {
                        FS.Close();
                    } catch (Exception ex2) {}
                    // While retrying, the title shows saveTitle with a status suffix appended. It
                    // is reset to saveTitle on success and after the last failure.
                    this.Text = saveTitle + " (Sparar Inställningar...)";
                    Thread.Sleep((int)this.timeBetweenSaveLoad);
                }
            }
            // The stream from the last failed attempt is closed again, with any error swallowed,
            // before the title is restored.
            try {
                FS.Close();
            } catch (Exception ex2) {}
            this.Text = saveTitle;
            return false;
        }

    }
}
