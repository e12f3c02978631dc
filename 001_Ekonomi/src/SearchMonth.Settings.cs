/*
 * Reads and writes the form's settings as a flat binary file of length-prefixed strings in
 * binDirectory, where every value, numbers and booleans included, is stored as text and read back
 * strictly in the order it was written. LoadSettings reads a leading tag and takes the digits
 * after its eighth character as a format number. It uses that number to skip fields newer than the
 * file and to read legacy blocks (price groups, terms, units, currencies, VAT, countries, titles,
 * numbering) that only older files hold. SaveSettings writes the current layout under the tag
 * "Settings20", and SaveSimplifiedSettings writes a second file holding only that tag, the culture
 * name and the code page. Each method retries failed passes up to a configured attempt count,
 * sleeping timeBetweenSaveLoad between them, except that LoadSettings gives up at once when the
 * file is missing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace Ekonomi {
    public partial class SearchMonth : Form {
        /// <summary>
        /// Fills the settings fields from EEset.bin and returns true once a full pass succeeds, or
        /// false when the file does not exist or every one of maxLoadAttempts attempts throws.
        /// Fields assigned before a failing read keep their new values, and the next attempt
        /// reopens the file and overwrites them from the start. ProcessStart runs once before the
        /// loop, while the finally block calls ProcessStop at the end of every attempt, including
        /// the ones that return.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        private bool LoadSettings() {
            // Set before the file is touched, so it is filled even when loading returns false.
            localIpAddress = GetInformationIpAddress();

            // Settings
            string tmpFormText = Text;
            // The title was captured just above so it can be put back both after a successful pass
            // and after all attempts have failed.
            ProcessStart();

            // If the FileStream constructor throws, this is still null or still refers to the
            // previous attempt's stream. The Close in the catch sits in its own empty handler, so
            // either case is absorbed.
            FileStream inputStream = null;

            // A FileNotFoundException returns false at once. Any other exception, including a
            // FormatException from a malformed value, sleeps timeBetweenSaveLoad milliseconds and
            // reads the whole file again from the start. With maxLoadAttempts at zero or less the
            // body never runs and the method returns false.
            for (int attempt = 0; attempt < maxLoadAttempts; attempt++) {
                try {
                    // Load settings file
                    inputStream = new FileStream(binDirectory + "EEset.bin", FileMode.Open, FileAccess.Read);
                    // ReadString takes one length-prefixed string as BinaryWriter.Write(string)
                    // stores it. The file carries no field names or offsets, so each later read
                    // lands on the right value only if exactly the same number of strings was read
                    // before it.
                    BinaryReader reader = new BinaryReader(inputStream);

                    // Check which version
                    string version = reader.ReadString();
                    short versionNumber = 0;
                    // The format number is the text after the first eight characters of the tag:
                    // "Settings9" (length 9) gives 9 and "Settings20" (length 10) gives 20. A tag
                    // of any other length leaves it at 0, so every <= block below is read and no
                    // >= block is. Non-digits in that position make Convert.ToInt16 throw, which
                    // fails the attempt.
                    if (version.Length == 9) {
                        versionNumber = Convert.ToInt16(version.Substring(8, 1));
                    } else if (version.Length == 10) {
                        versionNumber = Convert.ToInt16(version.Substring(8, 2));
                    }

                    // Check if the version is old enough to hold price groups
                    if (versionNumber <= 14) {
                        // Save default settings if the PriceGroup structure has been changed
                        try {
                            priceGroup = null;
                        } catch {
                        }

                        // Files of format 14 or lower hold exactly five price-group names, one
                        // string each. Newer files have none, and then the priceGroup array is
                        // left as it was before loading.
                        priceGroup = new PriceGroup[5];
                        for (int i = 0; i < priceGroup.Length; i++) {
                            priceGroup[i] = new PriceGroup();
                            priceGroup[i].Name = reader.ReadString();
                        }
                    }

                    // Read Document sizes
                    short documentSizeMax = Convert.ToInt16(reader.ReadString());

                    // Read Pixel per cm
                    floatPixelPerCm = Convert.ToSingle(reader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);

                    // Save default settings if the DocumentSize structure has been changed
                    try {
                        documentSize = null;
                    } catch {
                    }

                    // Load Document sizes
                    documentSize = new DocumentSize[documentSizeMax];
                    // Every slot is created before the value loop because that loop writes into
                    // existing elements. A count of 0 gives an empty array and no reads, while a
                    // negative count makes the array allocation above throw and fails the attempt.
                    for (int i = 0; i < documentSize.Length; i++) {
                        documentSize[i] = new DocumentSize();
                    }

                    for (int i = 0; i < documentSizeMax; i++) {
                        // Each value is parsed as float before it is widened to double, so stored
                        // sizes carry only float precision. ToString in SaveSettings uses the current
                        // culture; the value is read with either a decimal comma or a point, so the
                        // file reads back the same under another culture.
                        double X = Convert.ToSingle(reader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        documentSize[i].X = X;

                        double Y = Convert.ToSingle(reader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        documentSize[i].Y = Y;

                        documentSize[i].Name = reader.ReadString();

                        // Width and height are clamped to 1..99 after reading, so a stored 120
                        // becomes 99 and 0.5 becomes 1. The clamped value is what SaveSettings
                        // writes back next time.
                        if (documentSize[i].X > 99) {
                            documentSize[i].X = 99;
                        }
                        if (documentSize[i].X < 1) {
                            documentSize[i].X = 1;
                        }
                        if (documentSize[i].Y > 99) {
                            documentSize[i].Y = 99;
                        }
                        if (documentSize[i].Y < 1) {
                            documentSize[i].Y = 1;
                        }
                    }

                    // Terms are stored as a count followed by a name and a day count per entry.
                    // Days goes through Convert.ToInt16 with no range check, so a value outside
                    // -32768..32767 fails the attempt.
                    if (versionNumber <= 14) {
                        // Load Terms
                        short termMax = Convert.ToInt16(reader.ReadString());

                        // Save default settings if the Terms structure has been changed
                        try {
                            term = null;
                        } catch {
                        }

                        term = new Terms[termMax];
                        for (int i = 0; i < term.Length; i++) {
                            term[i] = new Terms();
                        }

                        for (int i = 0; i < termMax; i++) {
                            term[i].Name = reader.ReadString();
                            term[i].Days = Convert.ToInt16(reader.ReadString());
                        }
                    }

                    // Units exist only in format 14 and lower, as a count followed by name and
                    // abbreviation pairs.
                    if (versionNumber <= 14) {
                        // Load Units
                        short unitMax = Convert.ToInt16(reader.ReadString());

                        // Save default settings if the Units structure has been changed
                        try {
                            unit = null;
                        } catch {
                        }

                        unit = new Units[unitMax];
                        for (int i = 0; i < unit.Length; i++) {
                            unit[i] = new Units();
                        }

                        for (int i = 0; i < unitMax; i++) {
                            unit[i].Name = reader.ReadString();
                            unit[i].Abbreviation = reader.ReadString();
                        }
                    }

                    // Currencies stop one format earlier than the other legacy blocks and appear
                    // only in format 13 or lower. Each entry has twelve fixed strings, plus
                    // RoundUp and RoundDown from format 10 and Default from format 11, so a
                    // format-12 file holds fifteen strings per currency.
                    if (versionNumber <= 13) {
                        // Load Currency
                        short currencyMax = Convert.ToInt16(reader.ReadString());

                        // Save default settings if the Currency structure has been changed
                        try {
                            currency = null;
                        } catch {
                        }

                        currency = new Currencies[currencyMax];
                        for (int i = 0; i < currency.Length; i++) {
                            currency[i] = new Currencies();
                        }

                        for (int i = 0; i < currencyMax; i++) {
                            currency[i].International = reader.ReadString();
                            currency[i].Name = reader.ReadString();
                            currency[i].Abbreviation = reader.ReadString();
                            currency[i].Suffix = Convert.ToBoolean(reader.ReadString());
                            currency[i].Decimals = Convert.ToInt16(reader.ReadString());
                            // Round, Ignore and Redebit are parsed with the current culture,
                            // unlike the document sizes, so text written under a culture with
                            // another decimal separator can parse to a different number or throw
                            // here.
                            currency[i].Round = Convert.ToDouble(reader.ReadString());
                            currency[i].Divider = Convert.ToBoolean(reader.ReadString());
                            currency[i].StringDivider = reader.ReadString();
                            currency[i].UseInternational = Convert.ToBoolean(reader.ReadString());
                            currency[i].UseAbbreviation = Convert.ToBoolean(reader.ReadString());
                            currency[i].Ignore = Convert.ToDouble(reader.ReadString());
                            currency[i].Redebit = Convert.ToDouble(reader.ReadString());
                            if (versionNumber >= 10) {
                                currency[i].RoundUp = Convert.ToBoolean(reader.ReadString());
                                currency[i].RoundDown = Convert.ToBoolean(reader.ReadString());
                            }
                            if (versionNumber >= 11) {
                                currency[i].Default = Convert.ToBoolean(reader.ReadString());
                            }
                        }
                    }

                    // VAT entries are a name and a float Percentage, parsed with the current
                    // culture like the currency amounts.
                    if (versionNumber <= 14) {
                        // Load Vats
                        short vatMax = Convert.ToInt16(reader.ReadString());

                        // Save default settings if the Vats structure has been changed
                        try {
                            vat = null;
                        } catch {
                        }

                        vat = new Vats[vatMax];
                        for (int i = 0; i < vat.Length; i++) {
                            vat[i] = new Vats();
                        }

                        for (int i = 0; i < vatMax; i++) {
                            vat[i].Name = reader.ReadString();
                            vat[i].Percentage = Convert.ToSingle(reader.ReadString());
                        }
                    }

                    // Each country keeps its currency as a string, not as an index into the
                    // currency array.
                    if (versionNumber <= 14) {
                        // Load Countries
                        short countryMax = Convert.ToInt16(reader.ReadString());

                        // Save default settings if the Countries structure has been changed
                        try {
                            country = null;
                        } catch {
                        }

                        country = new Countries[countryMax];
                        for (int i = 0; i < country.Length; i++) {
                            country[i] = new Countries();
                        }

                        for (int i = 0; i < countryMax; i++) {
                            country[i].Name = reader.ReadString();
                            country[i].Currency = reader.ReadString();
                        }
                    }

                    // Titles hold only a name each, after their own count.
                    if (versionNumber <= 14) {
                        // Load Titles
                        short titleMax = Convert.ToInt16(reader.ReadString());

                        // Save default settings if the Titles structure has been changed
                        try {
                            title = null;
                        } catch {
                        }

                        title = new Titles[titleMax];
                        for (int i = 0; i < title.Length; i++) {
                            title[i] = new Titles();
                        }
                        for (int i = 0; i < titleMax; i++) {
                            title[i].Name = reader.ReadString();
                        }
                    }

                    // Load Other settings
                    boolMessageValidate = Convert.ToBoolean(reader.ReadString());
                    boolMessageDelete = Convert.ToBoolean(reader.ReadString());
                    boolMessageHelp = Convert.ToBoolean(reader.ReadString());

                    // searchMaxResults is taken as read, like maxDropDown, customerSearchHistory
                    // and intUnmarkNewDays below; only the document sizes and the three email
                    // values get range checks.
                    searchMaxResults = Convert.ToInt16(reader.ReadString());

                    // The numbering, OCR, reminder and discount fields that follow exist only in
                    // format 14 and lower. For newer files these fields keep the values they had
                    // before LoadSettings ran.
                    if (versionNumber <= 14) {
                        minimumOrderNumber = Convert.ToInt32(reader.ReadString());
                        separateOrderNumber = Convert.ToBoolean(reader.ReadString());
                        increamentOrderNumber = Convert.ToInt32(reader.ReadString());

                        minimumTicketNumber = Convert.ToInt32(reader.ReadString());
                        increamentTicketNumber = Convert.ToInt32(reader.ReadString());

                        minimumAgreementNumber = Convert.ToInt32(reader.ReadString());
                        increamentAgreementNumber = Convert.ToInt32(reader.ReadString());

                        minimumCustomerNumber = Convert.ToInt32(reader.ReadString());
                        increamentCustomerNumber = Convert.ToInt32(reader.ReadString());
                        generateCustomerNumber = Convert.ToBoolean(reader.ReadString());

                        minimumBillNumber = Convert.ToInt32(reader.ReadString());
                        increamentBillNumber = Convert.ToInt32(reader.ReadString());
                        minimumCreditBillNumber = Convert.ToInt32(reader.ReadString());
                        increamentCreditBillNumber = Convert.ToInt32(reader.ReadString());
                        minimumFeeNumber = Convert.ToInt32(reader.ReadString());
                        increamentFeeNumber = Convert.ToInt32(reader.ReadString());

                        ocrUse = Convert.ToBoolean(reader.ReadString());
                        ocrCustomerNumber = Convert.ToBoolean(reader.ReadString());
                        ocrBillNumber = Convert.ToBoolean(reader.ReadString());
                        ocrOrganisationNumber = Convert.ToBoolean(reader.ReadString());
                        ocrCustomerNumberOrder = Convert.ToInt16(reader.ReadString());
                        ocrBillNumberOrder = Convert.ToInt16(reader.ReadString());
                        ocrOrganisationNumberOrder = Convert.ToInt16(reader.ReadString());
                        maximumOcrNumber = Convert.ToInt16(reader.ReadString());
                        minimumOcrNumber = Convert.ToInt16(reader.ReadString());
                        fillOcrNumber = reader.ReadString();
                        maxBillRemind = Convert.ToInt16(reader.ReadString());
                        feeBillRemind = Convert.ToInt16(reader.ReadString());
                        maxOneBillRemind = Convert.ToBoolean(reader.ReadString());

                        boolRebillRees = Convert.ToBoolean(reader.ReadString());

                        boolUpdateFeeDescription = Convert.ToBoolean(reader.ReadString());
                        strUpdateFeeDescription = reader.ReadString();

                        // Read Standard Discounts
                        short standardDiscountMax = Convert.ToInt16(reader.ReadString());

                        // Each standard discount holds a single Percent, read as a float with the
                        // current culture.
                        standardDiscount = new StandardDiscounts[standardDiscountMax];
                        for (int i = 0; i < standardDiscount.Length; i++) {
                            standardDiscount[i] = new StandardDiscounts();
                        }

                        for (int i = 0; i < standardDiscountMax; i++) {
                            standardDiscount[i].Percent = Convert.ToSingle(reader.ReadString());
                        }
                    }

                    // From here on the reads follow the order in which SaveSettings writes,
                    // starting with the image-export fields right after searchMaxResults. The
                    // version gates only leave out fields that an older file never had.
                    saveFileAuto = Convert.ToBoolean(reader.ReadString());
                    saveFileResolution = Convert.ToInt16(reader.ReadString());
                    saveFileBit = Convert.ToInt16(reader.ReadString());
                    saveFileFormat = reader.ReadString();
                    saveFileTransparent = Convert.ToBoolean(reader.ReadString());
                    saveFileNameBill = reader.ReadString();
                    saveFileNameBillRemind = reader.ReadString();
                    saveFileNameCreditBill = reader.ReadString();
                    saveFilePathBill = reader.ReadString();
                    saveFilePathBillRemind = reader.ReadString();
                    saveFilePathCreditBill = reader.ReadString();

                    // Customer, agreement and cancel document names and paths appear from format
                    // 2. In an older file these fields keep their previous values.
                    if (versionNumber >= 2) {
                        saveFileNameDocumentCustomer = reader.ReadString();
                        saveFileNameDocumentAgreement = reader.ReadString();
                        saveFileNameDocumentCancel = reader.ReadString();
                        saveFilePathDocumentCustomer = reader.ReadString();
                        saveFilePathDocumentAgreement = reader.ReadString();
                        saveFilePathDocumentCancel = reader.ReadString();
                    }
                    // Twelve flags from format 3: the print-date flags for six document kinds,
                    // then the document-date flags in the same kind order, as SaveSettings writes
                    // them.
                    if (versionNumber >= 3) {
                        saveFileBillPrintDate = Convert.ToBoolean(reader.ReadString());
                        saveFileBillRemindPrintDate = Convert.ToBoolean(reader.ReadString());
                        saveFileCreditBillPrintDate = Convert.ToBoolean(reader.ReadString());
                        saveFileDocumentCustomerPrintDate = Convert.ToBoolean(reader.ReadString());
                        saveFileDocumentAgreementPrintDate = Convert.ToBoolean(reader.ReadString());
                        saveFileDocumentCancelPrintDate = Convert.ToBoolean(reader.ReadString());
                        saveFileBillDocumentDate = Convert.ToBoolean(reader.ReadString());
                        saveFileBillRemindDocumentDate = Convert.ToBoolean(reader.ReadString());
                        saveFileCreditBillDocumentDate = Convert.ToBoolean(reader.ReadString());
                        saveFileDocumentCustomerDocumentDate = Convert.ToBoolean(reader.ReadString());
                        saveFileDocumentAgreementDocumentDate = Convert.ToBoolean(reader.ReadString());
                        saveFileDocumentCancelDocumentDate = Convert.ToBoolean(reader.ReadString());
                    }

                    // The offer name, path and two date flags sit right after the date flags,
                    // gated on format 13.
                    if (versionNumber >= 13) {
                        saveFileNameOffer = reader.ReadString();
                        saveFilePathOffer = reader.ReadString();
                        saveFileOfferPrintDate = Convert.ToBoolean(reader.ReadString());
                        saveFileOfferDocumentDate = Convert.ToBoolean(reader.ReadString());
                    }

                    boolOptimizePerformance = Convert.ToBoolean(reader.ReadString());
                    boolAdvancedSearchAuto = Convert.ToBoolean(reader.ReadString());
                    boolAdvancedSearchOpen = Convert.ToBoolean(reader.ReadString());
                    boolUnmarkNewAuto = Convert.ToBoolean(reader.ReadString());
                    boolUnmarkNewDays = Convert.ToBoolean(reader.ReadString());
                    intUnmarkNewDays = Convert.ToInt16(reader.ReadString());

                    // Read between intUnmarkNewDays and maxDropDown because that is where
                    // SaveSettings puts it. A format-3 file goes straight from one to the other.
                    if (versionNumber >= 4) {
                        boolIncludeAllSubstrings = Convert.ToBoolean(reader.ReadString());
                    }

                    maxDropDown = Convert.ToInt16(reader.ReadString());
                    fillCustomerComboBoxes = Convert.ToBoolean(reader.ReadString());
                    customerSearchHistory = Convert.ToInt16(reader.ReadString());

                    // These format-3 flags are read after customerSearchHistory, apart from the
                    // other format-3 fields above, because that is their position in the file.
                    if (versionNumber >= 3) {
                        boolInsertDocumentAgreement = Convert.ToBoolean(reader.ReadString());
                        boolInsertDocumentAgreementAsk = Convert.ToBoolean(reader.ReadString());
                        boolInsertDocumentCancel = Convert.ToBoolean(reader.ReadString());
                        boolInsertDocumentCancelAsk = Convert.ToBoolean(reader.ReadString());
                    }

                    // Twenty-one values from format 4: four PDF metadata strings, six per-document
                    // security flags, the user and owner passwords, the 40-bit flag and eight
                    // permission flags.
                    if (versionNumber >= 4) {
                        pdfTitle = reader.ReadString();
                        pdfAuthor = reader.ReadString();
                        pdfSubject = reader.ReadString();
                        pdfKeywords = reader.ReadString();
                        pdfSecurityBill = Convert.ToBoolean(reader.ReadString());
                        pdfSecurityBillRemind = Convert.ToBoolean(reader.ReadString());
                        pdfSecurityCreditBill = Convert.ToBoolean(reader.ReadString());
                        pdfSecurityDocumentAgreement = Convert.ToBoolean(reader.ReadString());
                        pdfSecurityDocumentCustomer = Convert.ToBoolean(reader.ReadString());
                        pdfSecurityDocumentCancel = Convert.ToBoolean(reader.ReadString());
                        pdfUserPassword = reader.ReadString();
                        pdfOwnerPassword = reader.ReadString();
                        pdfEncrypted40Bit = Convert.ToBoolean(reader.ReadString());
                        pdfPermitAccessibilityExtractContent = Convert.ToBoolean(reader.ReadString());
                        pdfPermitAnnotations = Convert.ToBoolean(reader.ReadString());
                        pdfPermitAssembleDocument = Convert.ToBoolean(reader.ReadString());
                        pdfPermitExtractContent = Convert.ToBoolean(reader.ReadString());
                        pdfPermitFormsFill = Convert.ToBoolean(reader.ReadString());
                        pdfPermitFullQualityPrint = Convert.ToBoolean(reader.ReadString());
                        pdfPermitModifyDocument = Convert.ToBoolean(reader.ReadString());
                        pdfPermitPrint = Convert.ToBoolean(reader.ReadString());
                    }

                    if (versionNumber >= 6) {
                        string sqlOrderResultsTmp = reader.ReadString();
                        sqlOrderResults = sqlOrderResultsTmp;
                        // Only "ASC", "DESC" or an empty string are kept, and the comparison is
                        // case-sensitive, so "asc" is also replaced by an empty string. Files
                        // older than format 6 leave the field unchanged.
                        if (sqlOrderResults != "ASC" && sqlOrderResults != "DESC" && sqlOrderResults != "") {
                            sqlOrderResults = "";
                        }
                    }

                    if (versionNumber >= 7) {
                        // The port is kept as text, while the time-out is a short that is
                        // range-checked only after all fields are read.
                        emailSmptServer = reader.ReadString();
                        emailPort = reader.ReadString();
                        emailTimeOut = Convert.ToInt16(reader.ReadString());
                        emailPickupDirectoryLocation = reader.ReadString();
                        emailSpecifiedPickupDirectory = Convert.ToBoolean(reader.ReadString());
                        emailFileName = reader.ReadString();
                    }

                    if (versionNumber >= 9) {
                        // emailWait and emailMax from format 9 are also range-checked after the
                        // last read.
                        emailWait = Convert.ToInt16(reader.ReadString());
                        emailMax = Convert.ToInt16(reader.ReadString());
                    }

                    if (versionNumber >= 16) {
                        emailPreventSleepMode = Convert.ToBoolean(reader.ReadString());
                    }

                    if (versionNumber >= 17) {
                        // The credentials pass through DeCryptString, the only fields read that
                        // way. SaveSettings stores them through EnCryptString, so the two must
                        // reverse each other for a value to round-trip.
                        emailUsername = DeCryptString(reader.ReadString());
                        emailPassword = DeCryptString(reader.ReadString());
                        emailSsl = Convert.ToBoolean(reader.ReadString());
                    }

                    if (versionNumber >= 8) {
                        // Gated on format 8, yet read after the format 9, 16 and 17 email fields
                        // because SaveSettings writes them there. SaveSimplifiedSettings writes
                        // the same two values to its own file.
                        cultureName = reader.ReadString();
                        encodingCodePage = Convert.ToInt32(reader.ReadString());
                    }

                    if (versionNumber >= 12) {
                        // intUpdateCurrentListMax comes from format 12 and is stored as decimal
                        // text.
                        intUpdateCurrentListMax = Convert.ToInt32(reader.ReadString());
                    }
                    if (versionNumber >= 18) {
                        // Text-document name, path and date flag come from format 18.
                        saveFileNameTextDocument = reader.ReadString();
                        saveFilePathTextDocument = reader.ReadString();
                        saveFileDateTextDocument = Convert.ToBoolean(reader.ReadString());
                    }


                    // Files before format 19 get fixed defaults: city suggestion on and both
                    // add-city options off. They do not keep earlier values, unlike most other
                    // gated fields.
                    if (versionNumber >= 19) {
                        customerSuggestCity = Convert.ToBoolean(reader.ReadString());
                        customerAddCitiesCapital = Convert.ToBoolean(reader.ReadString());
                        customerAddCities = Convert.ToBoolean(reader.ReadString());
                    } else {
                        customerSuggestCity = true;
                        customerAddCitiesCapital = false;
                        customerAddCities = false;
                    }
                    // Format 20 follows the same pattern: an older file switches country
                    // suggestion on.
                    if (versionNumber >= 20) {
                        customerSuggestCountry = Convert.ToBoolean(reader.ReadString());
                    } else {
                        customerSuggestCountry = true;
                    }

                    // Time-out, wait and max are forced into 1..9999 after everything is read,
                    // including values kept from before loading when an old file lacks them. A
                    // zero becomes 1, and so does 10000, not 9999.
                    if (emailTimeOut < 1 || emailTimeOut > 9999) {
                        emailTimeOut = 1;
                    }
                    if (emailWait < 1 || emailWait > 9999) {
                        emailWait = 1;
                    }
                    if (emailMax < 1 || emailMax > 9999) {

                        emailMax = 1;
                    }
                    inputStream.Close();
                    // Restores the title captured at the start, overwriting any change made while
                    // loading.
                    Text = tmpFormText;

                    return true;
                } catch (Exception exc) {
                    try {
                        inputStream.Close();
                    } catch {
                    }
                    // Only a missing file returns false straight away; the finally block still
                    // calls ProcessStop before the method returns.
                    if (exc is FileNotFoundException) {
                        return false;
                    } else {
                        // The cast to int is applied to timeBetweenSaveLoad for Thread.Sleep,
                        // which takes milliseconds.
                        System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
                    }
                } finally {
                    ProcessStop();
                }
            }
            // Reached only when every attempt threw something other than FileNotFoundException, or
            // when no attempt ran.
            Text = tmpFormText;

            return false;
        }

        /// <summary>
        /// Writes EEset_Simple.bin with three strings: the "Settings20" tag, cultureName, and
        /// encodingCodePage as decimal text. On failure it closes whatever stream is open, waits
        /// timeBetweenSaveLoad and tries again. After maxSaveAttempts failures it returns false
        /// without touching the form title.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        private bool SaveSimplifiedSettings() {
            FileStream outputStream = null;
            for (int attempt = 0; attempt < maxSaveAttempts; attempt++) {
                try {
                    // FileMode.Create truncates an existing file, so each attempt rewrites it from
                    // empty.
                    outputStream = new FileStream(binDirectory + "EEset_Simple.bin", FileMode.Create);
                    BinaryWriter writer = new BinaryWriter(outputStream);

                    // The same tag as SaveSettings; under the rule in LoadSettings it parses as
                    // format 20.
                    writer.Write("Settings20");
                    // BinaryWriter.Write(string) throws on null, so a null cultureName fails every
                    // attempt and the method returns false.
                    writer.Write(cultureName);

                    int codePage = encodingCodePage;
                    writer.Write(codePage.ToString());
                    outputStream.Close();

                    return true;
                } catch (Exception) {
                    try {
                        outputStream.Close();
                    } catch {
                    }
                    System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
                }
            }

            // The last stream is closed again after the loop. With maxSaveAttempts at zero or
            // less, outputStream is still null and the resulting exception is swallowed.
            try {
                outputStream.Close();
            } catch {
            }
            return false;
        }

        /// <summary>
        /// Writes every current setting to EEset.bin in the order LoadSettings reads a format-20
        /// file, with numbers and booleans converted by ToString and strings written as they are.
        /// None of the legacy arrays or the numbering and OCR fields are written, so a file saved
        /// here no longer holds them. Returns true after a full pass. While a failed attempt waits
        /// before the next, the title carries a suffix; it is restored when the method returns.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        private bool SaveSettings() {
            string tmpFormText = Text;

            FileStream outputStream = null;
            for (int attempt = 0; attempt < maxSaveAttempts; attempt++) {
                try {
                    // FileMode.Create truncates the file, so each attempt starts from an empty
                    // file.
                    outputStream = new FileStream(binDirectory + "EEset.bin", FileMode.Create);
                    BinaryWriter writer = new BinaryWriter(outputStream);

                    // Read back as format 20, which skips every legacy block and reads every gated
                    // field. A value appended below needs a read at the same position in
                    // LoadSettings.
                    writer.Write("Settings20");

                    // Document size
                    int maxDocumentSize = documentSize.Length;
                    // The count comes before the pixel-per-cm value, which is the order
                    // LoadSettings expects.
                    writer.Write(maxDocumentSize.ToString());
                    float pixelPerCm = floatPixelPerCm;
                    // Written with the current culture's number format; LoadSettings reads it
                    // with either a decimal comma or a decimal point.
                    writer.Write(pixelPerCm.ToString());
                    // For each size the X property is written first, then Y, then the name, which
                    // is the order LoadSettings reads them in.
                    for (int i = 0; i < documentSize.Length; i++) {
                        double Y = documentSize[i].X;
                        writer.Write(Y.ToString());

                        double X = documentSize[i].Y;
                        writer.Write(X.ToString());
                        string Name = documentSize[i].Name;
                        writer.Write(Name);
                    }

                    // Message settings
                    bool tmpMessageValidate = boolMessageValidate;
                    writer.Write(tmpMessageValidate.ToString());
                    bool tmpMessageDelete = boolMessageDelete;
                    writer.Write(tmpMessageDelete.ToString());
                    bool tmpMessageHelp = boolMessageHelp;
                    writer.Write(tmpMessageHelp.ToString());

                    // Search Settings
                    short tmpSearchMaxResults = searchMaxResults;
                    writer.Write(tmpSearchMaxResults.ToString());


                    // Image Settings
                    bool tmpSaveFileAuto = saveFileAuto;
                    // The image-export fields follow searchMaxResults directly, which is where
                    // LoadSettings resumes after skipping the legacy blocks that a format-20 file
                    // lacks.
                    writer.Write(tmpSaveFileAuto.ToString());
                    short tmpSaveFileResolution = saveFileResolution;
                    writer.Write(tmpSaveFileResolution.ToString());
                    short tmpSaveFileBit = saveFileBit;
                    writer.Write(tmpSaveFileBit.ToString());
                    string tmpSaveFileFormat = saveFileFormat;
                    writer.Write(tmpSaveFileFormat);
                    bool tmpSaveFileTransparent = saveFileTransparent;
                    writer.Write(tmpSaveFileTransparent.ToString());
                    string tmpSaveFileNameBill = saveFileNameBill; writer.Write(tmpSaveFileNameBill);
                    string tmpSaveFileNameBillRemind = saveFileNameBillRemind; writer.Write(tmpSaveFileNameBillRemind);
                    string tmpSaveFileNameCreditBill = saveFileNameCreditBill; writer.Write(tmpSaveFileNameCreditBill);
                    string tmpSaveFilePathBill = saveFilePathBill; writer.Write(tmpSaveFilePathBill);
                    string tmpSaveFilePathBillRemind = saveFilePathBillRemind; writer.Write(tmpSaveFilePathBillRemind);
                    string tmpSaveFilePathCreditBill = saveFilePathCreditBill; writer.Write(tmpSaveFilePathCreditBill);
                    string tmpSaveFileNameDocumentCustomer = saveFileNameDocumentCustomer; writer.Write(tmpSaveFileNameDocumentCustomer);
                    string tmpSaveFileNameDocumentAgreement = saveFileNameDocumentAgreement; writer.Write(tmpSaveFileNameDocumentAgreement);
                    string tmpSaveFileNameDocumentCancel = saveFileNameDocumentCancel; writer.Write(tmpSaveFileNameDocumentCancel);
                    string tmpSaveFilePathDocumentCustomer = saveFilePathDocumentCustomer; writer.Write(tmpSaveFilePathDocumentCustomer);
                    string tmpSaveFilePathDocumentAgreement = saveFilePathDocumentAgreement; writer.Write(tmpSaveFilePathDocumentAgreement);
                    string tmpSaveFilePathDocumentCancel = saveFilePathDocumentCancel; writer.Write(tmpSaveFilePathDocumentCancel);

                    // Print PDF with dates
                    bool tmpSaveFileBillPrintDate = saveFileBillPrintDate; writer.Write(tmpSaveFileBillPrintDate.ToString());
                    bool tmpSaveFileBillRemindPrintDate = saveFileBillRemindPrintDate; writer.Write(tmpSaveFileBillRemindPrintDate.ToString());
                    bool tmpSaveFileCreditBillPrintDate = saveFileCreditBillPrintDate; writer.Write(tmpSaveFileCreditBillPrintDate.ToString());
                    bool tmpSaveFileDocumentCustomerPrintDate = saveFileDocumentCustomerPrintDate; writer.Write(tmpSaveFileDocumentCustomerPrintDate.ToString());
                    bool tmpSaveFileDocumentAgreementPrintDate = saveFileDocumentAgreementPrintDate; writer.Write(tmpSaveFileDocumentAgreementPrintDate.ToString());
                    bool tmpSaveFileDocumentCancelPrintDate = saveFileDocumentCancelPrintDate; writer.Write(tmpSaveFileDocumentCancelPrintDate.ToString());

                    // Save PDF with dates
                    bool tmpSaveFileBillDocumentDate = saveFileBillDocumentDate; writer.Write(tmpSaveFileBillDocumentDate.ToString());
                    bool tmpSaveFileBillRemindDocumentDate = saveFileBillRemindDocumentDate; writer.Write(tmpSaveFileBillRemindDocumentDate.ToString());
                    bool tmpSaveFileCreditBillDocumentDate = saveFileCreditBillDocumentDate; writer.Write(tmpSaveFileCreditBillDocumentDate.ToString());
                    bool tmpSaveFileDocumentCustomerDocumentDate = saveFileDocumentCustomerDocumentDate; writer.Write(tmpSaveFileDocumentCustomerDocumentDate.ToString());
                    bool tmpSaveFileDocumentAgreementDocumentDate = saveFileDocumentAgreementDocumentDate; writer.Write(tmpSaveFileDocumentAgreementDocumentDate.ToString());
                    bool tmpSaveFileDocumentCancelDocumentDate = saveFileDocumentCancelDocumentDate; writer.Write(tmpSaveFileDocumentCancelDocumentDate.ToString());

                    // The offer fields sit after both date groups, matching their format-13 read.
                    string tmpSaveFileNameOffer = saveFileNameOffer; writer.Write(tmpSaveFileNameOffer);
                    string tmpSaveFilePathOffer = saveFilePathOffer; writer.Write(tmpSaveFilePathOffer);
                    bool tmpSaveFileOfferPrintDate = saveFileOfferPrintDate; writer.Write(tmpSaveFileOfferPrintDate.ToString());
                    bool tmpSaveFileOfferDocumentDate = saveFileOfferDocumentDate; writer.Write(tmpSaveFileOfferDocumentDate.ToString());


                    // General settings
                    bool tmpBoolOptimizePerformance = boolOptimizePerformance;
                    writer.Write(tmpBoolOptimizePerformance.ToString());
                    bool tmpAdvancedSearchAuto = boolAdvancedSearchAuto;
                    writer.Write(tmpAdvancedSearchAuto.ToString());
                    bool tmpAdvancedSearchOpen = boolAdvancedSearchOpen;
                    writer.Write(tmpAdvancedSearchOpen.ToString());
                    bool tmpBoolUnmarkNewAuto = boolUnmarkNewAuto;
                    writer.Write(tmpBoolUnmarkNewAuto.ToString());
                    bool tmpBoolUnmarkNewDays = boolUnmarkNewDays;
                    writer.Write(tmpBoolUnmarkNewDays.ToString());
                    short tmpIntUnmarkNewDays = intUnmarkNewDays;
                    writer.Write(tmpIntUnmarkNewDays.ToString());
                    bool boolTmpIncludeAllSubstrings = boolIncludeAllSubstrings;
                    // Written between the unmark-days count and maxDropDown, where LoadSettings
                    // expects it.
                    writer.Write(boolTmpIncludeAllSubstrings.ToString());
                    short tmpMaxDropDown = maxDropDown;
                    writer.Write(tmpMaxDropDown.ToString());
                    bool tmpFillCustomerComboBoxes = fillCustomerComboBoxes;
                    writer.Write(tmpFillCustomerComboBoxes.ToString());
                    int tmpCustomerSearchHistory = customerSearchHistory;
                    writer.Write(tmpCustomerSearchHistory.ToString());

                    // The insert-document flags follow customerSearchHistory, matching their
                    // separate format-3 read.
                    bool tmpBoolInsertDocumentAgreement = boolInsertDocumentAgreement;
                    writer.Write(tmpBoolInsertDocumentAgreement.ToString());
                    bool tmpBoolInsertDocumentAgreementAsk = boolInsertDocumentAgreementAsk;
                    writer.Write(tmpBoolInsertDocumentAgreementAsk.ToString());
                    bool tmpBoolInsertDocumentCancel = boolInsertDocumentCancel;
                    writer.Write(tmpBoolInsertDocumentCancel.ToString());
                    bool tmpBoolInsertDocumentCancelAsk = boolInsertDocumentCancelAsk;
                    writer.Write(tmpBoolInsertDocumentCancelAsk.ToString());

                    // PdfSecurity
                    string tmpPdfTitle = pdfTitle;
                    writer.Write(tmpPdfTitle);
                    string tmpPdfAuthor = pdfAuthor;
                    writer.Write(tmpPdfAuthor);
                    string tmpPdfSubject = pdfSubject;
                    writer.Write(tmpPdfSubject);
                    string tmpPdfKeywords = pdfKeywords;
                    writer.Write(tmpPdfKeywords);
                    bool tmpPdfSecurityBill = pdfSecurityBill;
                    writer.Write(tmpPdfSecurityBill.ToString());
                    bool tmpPdfSecurityBillRemind = pdfSecurityBillRemind;
                    writer.Write(tmpPdfSecurityBillRemind.ToString());
                    bool tmpPdfSecurityCreditBill = pdfSecurityCreditBill;
                    writer.Write(tmpPdfSecurityCreditBill.ToString());
                    bool tmpPdfSecurityDocumentAgreement = pdfSecurityDocumentAgreement;
                    writer.Write(tmpPdfSecurityDocumentAgreement.ToString());
                    bool tmpPdfSecurityDocumentCustomer = pdfSecurityDocumentCustomer;
                    writer.Write(tmpPdfSecurityDocumentCustomer.ToString());
                    bool tmpPdfSecurityDocumentCancel = pdfSecurityDocumentCancel;
                    writer.Write(tmpPdfSecurityDocumentCancel.ToString());

                    string tmpPdfUserPassword = pdfUserPassword;
                    // The PDF passwords are written as they are, and LoadSettings reads them back
                    // without DeCryptString.
                    writer.Write(tmpPdfUserPassword);
                    string tmpPdfOwnerPassword = pdfOwnerPassword;
                    writer.Write(tmpPdfOwnerPassword);
                    bool tmpPdfEncrypted40Bit = pdfEncrypted40Bit;
                    writer.Write(tmpPdfEncrypted40Bit.ToString());
                    bool tmpPdfPermitAccessibilityExtractContent = pdfPermitAccessibilityExtractContent;
                    writer.Write(tmpPdfPermitAccessibilityExtractContent.ToString());
                    bool tmpPdfPermitAnnotations = pdfPermitAnnotations;
                    writer.Write(tmpPdfPermitAnnotations.ToString());
                    bool tmpPdfPermitAssembleDocument = pdfPermitAssembleDocument;
                    writer.Write(tmpPdfPermitAssembleDocument.ToString());
                    bool tmpPdfPermitExtractContent = pdfPermitExtractContent;
                    writer.Write(tmpPdfPermitExtractContent.ToString());
                    bool tmpPdfPermitFormsFill = pdfPermitFormsFill;
                    writer.Write(tmpPdfPermitFormsFill.ToString());
                    bool tmpPdfPermitFullQualityPrint = pdfPermitFullQualityPrint;
                    writer.Write(tmpPdfPermitFullQualityPrint.ToString());
                    bool tmpPdfPermitModifyDocument = pdfPermitModifyDocument;
                    writer.Write(tmpPdfPermitModifyDocument.ToString());
                    bool tmpPdfPermitPrint = pdfPermitPrint;
                    writer.Write(tmpPdfPermitPrint.ToString());

                    string tmpSqlOrderResults = sqlOrderResults;
                    // Any value other than ASC, DESC or empty is written as it is and replaced by
                    // an empty string on the next load.
                    writer.Write(tmpSqlOrderResults);

                    // Email
                    string tmpEmailSmptServer = emailSmptServer;
                    writer.Write(tmpEmailSmptServer);
                    string tmpEmailPort = emailPort;
                    writer.Write(tmpEmailPort);
                    short tmpEmailTimeOut = emailTimeOut;
                    // Written without the range check; LoadSettings forces the value into 1..9999
                    // when it reads it back.
                    writer.Write(tmpEmailTimeOut.ToString());
                    string tmpEmailPickupDirectoryLocation = emailPickupDirectoryLocation;
                    writer.Write(tmpEmailPickupDirectoryLocation);
                    bool tmpEmailSpecifiedPickupDirectory = emailSpecifiedPickupDirectory;
                    writer.Write(tmpEmailSpecifiedPickupDirectory.ToString());
                    string tmpEmailFileName = emailFileName;
                    writer.Write(tmpEmailFileName);

                    short tmpEmailWait = emailWait;
                    writer.Write(tmpEmailWait.ToString());
                    short tmpEmailMax = emailMax;
                    writer.Write(tmpEmailMax.ToString());

                    bool tmpEmailPreventSleepMode = emailPreventSleepMode;
                    // The format-16 flag goes here, between emailMax and the credentials, as
                    // LoadSettings reads it.
                    writer.Write(tmpEmailPreventSleepMode.ToString());

                    // The credentials pass through EnCryptString, the only values in this file
                    // that do; LoadSettings reverses them with DeCryptString.
                    writer.Write(EnCryptString(emailUsername));
                    writer.Write(EnCryptString(emailPassword));
                    bool tmpEmailSsl = emailSsl;
                    writer.Write(tmpEmailSsl.ToString());

                    // Culture
                    writer.Write(cultureName);

                    // Encoding
                    int codePage = encodingCodePage;
                    // The code page is written as decimal text; LoadSettings reads it back with
                    // Convert.ToInt32.
                    writer.Write(codePage.ToString());

                    // Save time in list
                    int tmp = intUpdateCurrentListMax;
                    // Gated on format 12 when read, after the culture and code page.
                    writer.Write(tmp.ToString());

                    // Save TextDocument settings
                    string tmpTextDocumentFileName = saveFileNameTextDocument;
                    // The text-document name and path come first, then its date flag, matching the
                    // format-18 read.
                    writer.Write(tmpTextDocumentFileName);
                    string tmpTextDocumentPath = saveFilePathTextDocument;
                    writer.Write(tmpTextDocumentPath);

                    // Save TextDocument settings
                    bool tmpTextDocumentDate = saveFileDateTextDocument;
                    writer.Write(tmpTextDocumentDate.ToString());

                    // Auto suggest customer city
                    bool tmpCustomerSuggestCity = customerSuggestCity;
                    // The three city flags are read only from format 19; an older file resets them
                    // to fixed defaults instead.
                    writer.Write(tmpCustomerSuggestCity.ToString());
                    bool tmpCustomerAddCitiesCapital = customerAddCitiesCapital;
                    writer.Write(tmpCustomerAddCitiesCapital.ToString());
                    bool tmpCustomerAddCities = customerAddCities;
                    writer.Write(tmpCustomerAddCities.ToString());
                    bool tmpCustomerSuggestCountry = customerSuggestCountry;
                    // Last value in the file; LoadSettings reads it only from format 20.
                    writer.Write(tmpCustomerSuggestCountry.ToString());

                    outputStream.Close();
                    // Restoring the title here also removes the suffix left by an earlier failed
                    // attempt.
                    Text = tmpFormText;

                    return true;
                } catch (Exception) {
                    try {
                        outputStream.Close();
                    } catch {
                    }
                    // Built from the saved title each time, so repeated failures do not stack the
                    // suffix.
                    Text = tmpFormText + " (Sparar Inställningar...)";
                    System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
                }
            }
            // Final close after every attempt failed; a null or already closed stream is absorbed
            // by the empty handler.
            try {
                outputStream.Close();
            } catch {
            }
            // Removes the retry suffix before reporting failure.
            Text = tmpFormText;
            return false;
        }
    }
}
