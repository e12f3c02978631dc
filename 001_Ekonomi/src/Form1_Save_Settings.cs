/*
 * Reads and writes the program's settings as a series of length-prefixed strings, using
 * BinaryWriter to write and BinaryReader to read. Each string holds one value, and numbers and
 * Booleans are stored as their text. LoadSettings reads a version header from EEset.bin and uses
 * its number to decide which blocks are present, so older files still load. SaveSettings writes
 * the newest layout in exactly the order LoadSettings reads it. SaveSimplifiedSettings writes only
 * the culture and code page to a separate file. All three retry failed file access a fixed number
 * of times, sleeping timeBetweenSaveLoad milliseconds between attempts, and report the outcome as
 * a Boolean instead of throwing.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
namespace Ekonomi {
    public partial class Form1 {
        /// <summary>
        /// Fills the settings fields from EEset.bin and returns true only when the file was read
        /// through to its last expected value. The header string "SettingsN" gives a version number
        /// N, and each optional block is read or skipped by comparing N against a threshold. The
        /// blocks follow file order rather than version order, so fields from versions 16 and 17
        /// come before fields from versions 8 and 12. A missing file ends the attempts at once with
        /// false, while any other exception retries up to maxLoadAttempts times. Fields assigned
        /// before an exception keep the values read so far.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private Boolean LoadSettings() {
            // The local address is looked up before any file access, so it is set even when
            // loading fails.
            localIpAddress = GetInformationIpAddress();
            // The window caption is saved here and restored both on success and after the attempt
            // loop, so no caption change made during the attempts outlives the call.
            String oldCaption = Text;
            // ProcessStart runs once before the loop, while ProcessStop in the finally block runs
            // after each attempt.
            ProcessStart();
            byte result = 0;
            FileStream stream = null;
            // Each attempt reopens the file and reads from the start. The stream variable is
            // shared across attempts so the catch block can close whatever was opened last.
            for (int attempt = 0; attempt < maxLoadAttempts; attempt++) {
                try {
                    // FileMode.Open throws FileNotFoundException when the file does not exist, and
                    // the catch block treats that as final instead of retrying.
                    stream = new FileStream(binDirectory + "EEset.bin", FileMode.Open, FileAccess.Read);
                    BinaryReader readStream = new BinaryReader(stream);
                    // The first string is the version header, such as "Settings7" or "Settings20".
                    String readString = readStream.ReadString();
                    short attributeCount = 0;
                    // The header length decides how many digits follow the eight characters of
                    // "Settings": a nine-character header has one digit and a ten-character header
                    // has two. For "Settings7", Substring(8, 1) gives "7"; for "Settings20",
                    // Substring(8, 2) gives "20". A header of any other length leaves
                    // attributeCount at 0, so every "<=" block is read and every ">=" block is
                    // skipped.
                    if (readString.Length == "Settings4".Length) {
                        attributeCount = System.Convert.ToInt16(readString.Substring("Settings".Length, 1));
                    }
                    else if (readString.Length == "Settings10".Length) {
                        attributeCount = System.Convert.ToInt16(readString.Substring("Settings".Length, 2));
                    }
                    // Blocks guarded by attributeCount <= 14 exist only in files of version 14 or
                    // lower. SaveSettings writes version 20 and leaves them out, so when such a
                    // file is loaded these arrays keep their current contents.
                    if (attributeCount <= 14) {
                        // priceGroup Memory cleanup
                        try {
                            priceGroup = null;
                        }
                        catch (Exception) { };
                        // priceGroup
                        priceGroup = new PriceGroup[5]; // Number of predefined groups
                        // Exactly five price group names are read, because the count is fixed in
                        // code rather than stored in the file.
                        for (int j = 0; j < priceGroup.Length; j++) {
                            priceGroup[j] = new PriceGroup();
                            priceGroup[j].Name = readStream.ReadString();
                        }
                    }
                    
                    // documentSize
                    short documentSizes = System.Convert.ToInt16(readStream.ReadString());
                    // The size count comes first, then the pixels-per-centimetre factor. Commas
                    // are turned into dots before parsing with the invariant culture, so "37,8"
                    // written under a decimal-comma culture parses as 37.8 on any machine.
                    floatPixelPerCm = System.Convert.ToSingle(readStream.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                    // documentSize Memory cleanup
                    try {
                        documentSize = null;
                    }
                    catch (Exception) { };
                    // End documentSize Memory cleanup
                    documentSize = new DocumentSize[documentSizes];
                    // create New
                    for (int j = 0; j < documentSize.Length; j++)
                    {
                        // Every element is constructed before the read loop so the loop can assign
                        // its properties directly. A stored count of zero gives an empty array and
                        // reads no entries.
                        documentSize[j] = new DocumentSize();
                    }
                    // End create New
                    for (int i = 0; i < documentSizes; i++)
                    {
                        // ReadString
                        documentSize[i].X = System.Convert.ToSingle(readStream.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        // Each entry is three strings in the order X, Y, Name, matching the write
                        // loop in SaveSettings.
                        documentSize[i].Y = System.Convert.ToSingle(readStream.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        documentSize[i].Name = readStream.ReadString();
                        // Test Max Min x
                        if (documentSize[i].X > 99d) { documentSize[i].X = 99d; }
                        // X and Y are clamped to the range 1 to 99 after reading, so a stored 120
                        // becomes 99 and a stored 0.5 becomes 1.
                        if (documentSize[i].X < 1d) { documentSize[i].X = 1d; }
                        // Test Max Min y
                        if (documentSize[i].Y > 99d) { documentSize[i].Y = 99d; }
                        if (documentSize[i].Y < 1d) { documentSize[i].Y = 1d; }
                    }
                    // End documentSize
                    if (attributeCount <= 14) {
                        // term
                        short termDaysCount = System.Convert.ToInt16(readStream.ReadString());
                        // term Memory cleanup
                        try {
                            term = null;
                        }
                        catch (Exception) { };
                        // term new
                        term = new Terms[termDaysCount];
                        // create New
                        for (int j = 0; j < term.Length; j++) {
                            term[j] = new Terms();
                        }
                        // End create New
                        for (int i = 0; i < termDaysCount; i++) {
                            // ReadString
                            term[i].Name = readStream.ReadString();
                            // Each term is a name followed by its day count. A day count outside
                            // the short range makes ToInt16 throw, which fails the whole attempt.
                            term[i].Days = System.Convert.ToInt16(readStream.ReadString());
                        }
                        // End term
                        if (attributeCount <= 14) {
                            // unit
                            short unitTextCount = System.Convert.ToInt16(readStream.ReadString());
                            // unit Memory cleanup
                            try {
                                unit = null;
                            }
                            catch (Exception) { };
                            // unit new
                            unit = new Units[unitTextCount];
                            // create New
                            for (int j = 0; j < unit.Length; j++) {
                                unit[j] = new Units();
                            }
                            // End create New
                            for (int i = 0; i < unitTextCount; i++) {
                                // ReadString
                                unit[i].Name = readStream.ReadString();
                                unit[i].Abbreviation = readStream.ReadString();
                            }
                            // End unit
                        }
                    }
                    
                    // The currency block has its own lower threshold and exists only in files of
                    // version 13 or lower. Inside it, extra flags depend on versions 10 and 11, so
                    // an entry holds 12 strings up to version 9, 14 strings in version 10, and 15
                    // strings in versions 11 to 13.
                    if (attributeCount <= 13) {
                        // currency
                        short currencySignCount = System.Convert.ToInt16(readStream.ReadString());
                        // currency Memory cleanup
                        try {
                            currency = null;
                        }
                        catch (Exception) { };
                        // currency new
                        currency = new Currencies[currencySignCount];
                        // create New
                        for (int j = 0; j < currency.Length; j++) {
                            currency[j] = new Currencies();
                        }
                        // End create New
                        for (int i = 0; i < currencySignCount; i++) {
                            // ReadString
                            currency[i].International = readStream.ReadString();
                            currency[i].Name = readStream.ReadString();
                            currency[i].Abbreviation = readStream.ReadString();
                            currency[i].Suffix = System.Convert.ToBoolean(readStream.ReadString());
                            currency[i].Decimals = System.Convert.ToInt16(readStream.ReadString());
                            currency[i].Round = System.Convert.ToDouble(readStream.ReadString());
                            currency[i].Divider = System.Convert.ToBoolean(readStream.ReadString());
                            currency[i].StringDivider = readStream.ReadString();
                            currency[i].UseInternational = System.Convert.ToBoolean(readStream.ReadString());
                            currency[i].UseAbbreviation = System.Convert.ToBoolean(readStream.ReadString());
                            currency[i].Ignore = System.Convert.ToDouble(readStream.ReadString());
                            currency[i].Redebit = System.Convert.ToDouble(readStream.ReadString());
                            // From version 10, RoundUp and RoundDown are read, and from version 11
                            // Default is read as well. In older files these properties keep
                            // whatever value a new Currencies object has.
                            if (attributeCount >= 10) {
                                currency[i].RoundUp = System.Convert.ToBoolean(readStream.ReadString());
                                currency[i].RoundDown = System.Convert.ToBoolean(readStream.ReadString());
                            }
                            if (attributeCount >= 11) {
                                currency[i].Default = System.Convert.ToBoolean(readStream.ReadString());
                            }
                        }
                        // End currency
                    }
                    // VAT rates, countries and titles sit under repeated <= 14 checks, so they
                    // appear together and in that order only in files of version 14 or lower.
                    if (attributeCount <= 14) {
                        // vat
                        short vatPercentageCount = System.Convert.ToInt16(readStream.ReadString());
                        // vat Memory cleanup
                        try {
                            vat = null;
                        }
                        catch (Exception) { };
                        // vat new
                        vat = new Vats[vatPercentageCount];
                        // create New
                        for (int j = 0; j < vat.Length; j++) {
                            vat[j] = new Vats();
                        }
                        // End create New
                        for (int i = 0; i < vatPercentageCount; i++) {
                            // ReadString
                            vat[i].Name = readStream.ReadString();
                            // The percentage is parsed with the current culture, unlike the
                            // document sizes.
                            vat[i].Percentage = System.Convert.ToSingle(readStream.ReadString());
                        }
                        // End vat
                        if (attributeCount <= 14) {
                            // country
                            short countryCount = System.Convert.ToInt16(readStream.ReadString());
                            // country Memory cleanup
                            try {
                                country = null;
                            }
                            catch (Exception) { };
                            // country new
                            country = new Countries[countryCount];
                            // create New
                            for (int j = 0; j < country.Length; j++) {
                                country[j] = new Countries();
                            }
                            // End create New
                            for (int i = 0; i < countryCount; i++)
                            {
                                // ReadString
                                country[i].Name = readStream.ReadString();
                                country[i].Currency = readStream.ReadString();
                            }
                            // End country
                            if (attributeCount <= 14) {
                                // title
                                short titleCount = System.Convert.ToInt16(readStream.ReadString());
                                // title Memory cleanup
                                try {
                                    title = null;
                                }
                                catch (Exception) { };
                                // title new
                                title = new Titles[titleCount];
                                // create New
                                for (int j = 0; j < title.Length; j++) {
                                    title[j] = new Titles();
                                }
                                // End create New
                                for (int i = 0; i < titleCount; i++)
                                {
                                    // ReadString
                                    title[i].Name = readStream.ReadString();
                                }
                                // End title
                            }
                        }
                    }
                    // These four values are present in every version. In version 20 files they
                    // follow the document sizes directly, because the term, unit, currency, VAT,
                    // country and title blocks are absent there.
                    boolMessageValidate = System.Convert.ToBoolean(readStream.ReadString());
                    boolMessageDelete = System.Convert.ToBoolean(readStream.ReadString());
                    boolMessageHelp = System.Convert.ToBoolean(readStream.ReadString());
                    searchMaxResults = System.Convert.ToInt16(readStream.ReadString());
                    // The numbering, OCR, reminder, fee description and standard discount settings
                    // form one contiguous run that is read only from files of version 14 or lower.
                    if (attributeCount <= 14) {
                        minimumOrderNumber = System.Convert.ToInt32(readStream.ReadString());
                        separateOrderNumber = System.Convert.ToBoolean(readStream.ReadString());
                        increamentOrderNumber = System.Convert.ToInt32(readStream.ReadString());
                        minimumTicketNumber = System.Convert.ToInt32(readStream.ReadString());
                        increamentTicketNumber = System.Convert.ToInt32(readStream.ReadString());
                        minimumAgreementNumber = System.Convert.ToInt32(readStream.ReadString());
                        increamentAgreementNumber = System.Convert.ToInt32(readStream.ReadString());
                        minimumCustomerNumber = System.Convert.ToInt32(readStream.ReadString());
                        increamentCustomerNumber = System.Convert.ToInt32(readStream.ReadString());
                        generateCustomerNumber = System.Convert.ToBoolean(readStream.ReadString());
                        minimumBillNumber = System.Convert.ToInt32(readStream.ReadString());
                        increamentBillNumber = System.Convert.ToInt32(readStream.ReadString());
                        minimumCreditBillNumber = System.Convert.ToInt32(readStream.ReadString());
                        increamentCreditBillNumber = System.Convert.ToInt32(readStream.ReadString());
                        minimumFeeNumber = System.Convert.ToInt32(readStream.ReadString());
                        increamentFeeNumber = System.Convert.ToInt32(readStream.ReadString());
                        ocrUse = System.Convert.ToBoolean(readStream.ReadString());
                        ocrCustomerNumber = System.Convert.ToBoolean(readStream.ReadString());
                        ocrBillNumber = System.Convert.ToBoolean(readStream.ReadString());
                        ocrOrganisationNumber = System.Convert.ToBoolean(readStream.ReadString());
                        ocrCustomerNumberOrder = System.Convert.ToInt16(readStream.ReadString());
                        ocrBillNumberOrder = System.Convert.ToInt16(readStream.ReadString());
                        ocrOrganisationNumberOrder = System.Convert.ToInt16(readStream.ReadString());
                        maximumOcrNumber = System.Convert.ToInt16(readStream.ReadString());
                        minimumOcrNumber = System.Convert.ToInt16(readStream.ReadString());
                        // fillOcrNumber is kept as raw text without conversion.
                        fillOcrNumber = readStream.ReadString();
                        maxBillRemind = System.Convert.ToInt16(readStream.ReadString());
                        feeBillRemind = System.Convert.ToInt16(readStream.ReadString());
                        maxOneBillRemind = System.Convert.ToBoolean(readStream.ReadString());
                        boolRebillRees = System.Convert.ToBoolean(readStream.ReadString());
                        boolUpdateFeeDescription = System.Convert.ToBoolean(readStream.ReadString());
                        strUpdateFeeDescription = readStream.ReadString();
                        // standardDiscount
                        short standardDiscountCount = System.Convert.ToInt16(readStream.ReadString());
                        // standardDiscount Memory cleanup
                        try {
                            standardDiscount = null;
                        }
                        catch (Exception) { };
                        // standardDiscount new
                        standardDiscount = new StandardDiscounts[standardDiscountCount];
                        // create New
                        for (int j = 0; j < standardDiscount.Length; j++) {
                            standardDiscount[j] = new StandardDiscounts();
                        }
                        // End create New
                        for (int i = 0; i < standardDiscountCount; i++) {
                            // ReadString
                            standardDiscount[i].Percent = System.Convert.ToSingle(readStream.ReadString());
                        }
                        // End standardDiscount
                    }
                    // The file-saving settings are present in all versions. In version 20 files
                    // they continue straight after searchMaxResults.
                    saveFileAuto = System.Convert.ToBoolean(readStream.ReadString());
                    saveFileResolution = System.Convert.ToInt16(readStream.ReadString());
                    saveFileBit = System.Convert.ToInt16(readStream.ReadString());
                    saveFileFormat = readStream.ReadString();
                    saveFileTransparent = System.Convert.ToBoolean(readStream.ReadString());
                    saveFileNameBill = readStream.ReadString();
                    saveFileNameBillRemind = readStream.ReadString();
                    saveFileNameCreditBill = readStream.ReadString();
                    saveFilePathBill = readStream.ReadString();
                    saveFilePathBillRemind = readStream.ReadString();
                    saveFilePathCreditBill = readStream.ReadString();
                    // Version 2 added names and paths for the customer, agreement and cancel
                    // documents. Older files leave these fields unchanged.
                    if (attributeCount >= 2)
                    {
                        saveFileNameDocumentCustomer = readStream.ReadString();
                        saveFileNameDocumentAgreement = readStream.ReadString();
                        saveFileNameDocumentCancel = readStream.ReadString();
                        saveFilePathDocumentCustomer = readStream.ReadString();
                        saveFilePathDocumentAgreement = readStream.ReadString();
                        saveFilePathDocumentCancel = readStream.ReadString();
                    }
                    // Version 3 added twelve flags: six print-date flags followed by six
                    // document-date flags, with the documents in the same order in both groups.
                    if (attributeCount >= 3)
                    {
                        saveFileBillPrintDate = System.Convert.ToBoolean(readStream.ReadString());
                        saveFileBillRemindPrintDate = System.Convert.ToBoolean(readStream.ReadString());
                        saveFileCreditBillPrintDate = System.Convert.ToBoolean(readStream.ReadString());
                        saveFileDocumentCustomerPrintDate = System.Convert.ToBoolean(readStream.ReadString());
                        saveFileDocumentAgreementPrintDate = System.Convert.ToBoolean(readStream.ReadString());
                        saveFileDocumentCancelPrintDate = System.Convert.ToBoolean(readStream.ReadString());
                        saveFileBillDocumentDate = System.Convert.ToBoolean(readStream.ReadString());
                        saveFileBillRemindDocumentDate = System.Convert.ToBoolean(readStream.ReadString());
                        saveFileCreditBillDocumentDate = System.Convert.ToBoolean(readStream.ReadString());
                        saveFileDocumentCustomerDocumentDate = System.Convert.ToBoolean(readStream.ReadString());
                        saveFileDocumentAgreementDocumentDate = System.Convert.ToBoolean(readStream.ReadString());
                        saveFileDocumentCancelDocumentDate = System.Convert.ToBoolean(readStream.ReadString());
                    }
                    // The offer fields come from version 13 but sit here in the file, before the
                    // search and performance flags, so a field's position does not follow its
                    // version number.
                    if (attributeCount >= 13)
                    {
                        saveFileNameOffer = readStream.ReadString();
                        saveFilePathOffer = readStream.ReadString();
                        saveFileOfferPrintDate = System.Convert.ToBoolean(readStream.ReadString());
                        saveFileOfferDocumentDate = System.Convert.ToBoolean(readStream.ReadString());
                    }
                    boolOptimizePerformance = System.Convert.ToBoolean(readStream.ReadString());
                    boolAdvancedSearchAuto = System.Convert.ToBoolean(readStream.ReadString());
                    boolAdvancedSearchOpen = System.Convert.ToBoolean(readStream.ReadString());
                    boolUnmarkNewAuto = System.Convert.ToBoolean(readStream.ReadString());
                    boolUnmarkNewDays = System.Convert.ToBoolean(readStream.ReadString());
                    intUnmarkNewDays = System.Convert.ToInt16(readStream.ReadString());
                    // A single version-4 flag sits between fields present in all versions. Moving
                    // or removing it shifts every later read by one string.
                    if (attributeCount >= 4)
                    {
                        boolIncludeAllSubstrings = System.Convert.ToBoolean(readStream.ReadString());
                    }
                    maxDropDown = System.Convert.ToInt16(readStream.ReadString());
                    fillCustomerComboBoxes = System.Convert.ToBoolean(readStream.ReadString());
                    customerSearchHistory = System.Convert.ToInt16(readStream.ReadString());
                    if (attributeCount >= 3)
                    {
                        // These four insert-document flags are a second version-3 block, placed
                        // after customerSearchHistory rather than beside the date flags.
                        boolInsertDocumentAgreement = System.Convert.ToBoolean(readStream.ReadString());
                        boolInsertDocumentAgreementAsk = System.Convert.ToBoolean(readStream.ReadString());
                        boolInsertDocumentCancel = System.Convert.ToBoolean(readStream.ReadString());
                        boolInsertDocumentCancelAsk = System.Convert.ToBoolean(readStream.ReadString());
                    }
                    // The PDF metadata, the per-document security flags, the two passwords and the
                    // permission flags form one version-4 block of 21 strings.
                    if (attributeCount >= 4)
                    {
                        pdfTitle = readStream.ReadString();
                        pdfAuthor = readStream.ReadString();
                        pdfSubject = readStream.ReadString();
                        pdfKeywords = readStream.ReadString();
                        pdfSecurityBill = System.Convert.ToBoolean(readStream.ReadString());
                        pdfSecurityBillRemind = System.Convert.ToBoolean(readStream.ReadString());
                        pdfSecurityCreditBill = System.Convert.ToBoolean(readStream.ReadString());
                        pdfSecurityDocumentAgreement = System.Convert.ToBoolean(readStream.ReadString());
                        pdfSecurityDocumentCustomer = System.Convert.ToBoolean(readStream.ReadString());
                        pdfSecurityDocumentCancel = System.Convert.ToBoolean(readStream.ReadString());
                        pdfUserPassword = readStream.ReadString();
                        pdfOwnerPassword = readStream.ReadString();
                        pdfEncrypted40Bit = System.Convert.ToBoolean(readStream.ReadString());
                        pdfPermitAccessibilityExtractContent = System.Convert.ToBoolean(readStream.ReadString());
                        pdfPermitAnnotations = System.Convert.ToBoolean(readStream.ReadString());
                        pdfPermitAssembleDocument = System.Convert.ToBoolean(readStream.ReadString());
                        pdfPermitExtractContent = System.Convert.ToBoolean(readStream.ReadString());
                        pdfPermitFormsFill = System.Convert.ToBoolean(readStream.ReadString());
                        pdfPermitFullQualityPrint = System.Convert.ToBoolean(readStream.ReadString());
                        pdfPermitModifyDocument = System.Convert.ToBoolean(readStream.ReadString());
                        pdfPermitPrint = System.Convert.ToBoolean(readStream.ReadString());
                    }
                    if (attributeCount >= 6)
                    {
                        String sqlOrderResultsRead = readStream.ReadString();
                        sqlOrderResults = sqlOrderResultsRead;
                        // Only "ASC", "DESC" or an empty string is kept. Any other text, including
                        // lower-case "asc", is replaced by an empty string.
                        if (sqlOrderResultsRead != "ASC" && sqlOrderResults != "DESC" && sqlOrderResults != "") {
                            sqlOrderResults = "";
                        }
                    }
                    // Version 7 added six email strings. The port is kept as text, and the timeout
                    // is converted to a short.
                    if (attributeCount >= 7) {
                        emailSmptServer = readStream.ReadString();
                        emailPort = readStream.ReadString();
                        emailTimeOut = System.Convert.ToInt16(readStream.ReadString());
                        emailPickupDirectoryLocation = readStream.ReadString();
                        emailSpecifiedPickupDirectory = System.Convert.ToBoolean(readStream.ReadString());
                        emailFileName = readStream.ReadString();
                    }
                    if (attributeCount >= 9) {
                        emailWait = System.Convert.ToInt16(readStream.ReadString());
                        emailMax = System.Convert.ToInt16(readStream.ReadString());
                    }
                    // The version 16 and 17 email fields are read before the version 8 and 12
                    // fields below, because SaveSettings writes them in that order.
                    if (attributeCount >= 16) {
                        emailPreventSleepMode = System.Convert.ToBoolean(readStream.ReadString());
                    }
                    if (attributeCount >= 17) {
                        // The username and password are passed through DeCryptString on load,
                        // mirroring EnCryptString in SaveSettings. The two functions must stay
                        // inverse for the stored credentials to round-trip.
                        emailUsername = DeCryptString(readStream.ReadString());
                        emailPassword = DeCryptString(readStream.ReadString());
                        emailSsl = System.Convert.ToBoolean(readStream.ReadString());
                    }
                    // cultureName and encodingCodePage are also written to EEset_Simple.bin by
                    // SaveSimplifiedSettings.
                    if (attributeCount >= 8) {
                        cultureName = readStream.ReadString();
                        encodingCodePage = System.Convert.ToInt32(readStream.ReadString());
                    }
                    if (attributeCount >= 12) {
                        intUpdateCurrentListMax = System.Convert.ToInt32(readStream.ReadString());
                    }
                    if (attributeCount >= 18) {
                        saveFileNameTextDocument = readStream.ReadString();
                        saveFilePathTextDocument = readStream.ReadString();
                        saveFileDateTextDocument = System.Convert.ToBoolean(readStream.ReadString());
                    }
                    // Files older than version 19 get fixed defaults instead of keeping earlier
                    // values: city suggestion is on, and both city-adding options are off.
                    if (attributeCount >= 19) {
                        customerSuggestCity = System.Convert.ToBoolean(readStream.ReadString());
                        customerAddCitiesCapital = System.Convert.ToBoolean(readStream.ReadString());
                        customerAddCities = System.Convert.ToBoolean(readStream.ReadString());
                    } else {
                        // For compatibility
                        customerSuggestCity = true;
                        customerAddCitiesCapital = false;
                        customerAddCities = false;
                    }

                    // Version 20 is the newest version read. A new field belongs after this block
                    // with a higher threshold, and must be written at the end of SaveSettings.
                    if (attributeCount >= 20) {
                        customerSuggestCountry = System.Convert.ToBoolean(readStream.ReadString());
                    } else {
                        // For compatibility
                        customerSuggestCountry = true;
                    }
                    // The three email numbers are clamped after all reads, even when the file was
                    // too old to contain them. Any value below 1 or above 9999 becomes 1, so both
                    // 0 and 10000 end as 1.
                    if (emailTimeOut < 1 || emailTimeOut > 9999) { emailTimeOut = 1; }
                    if (emailWait < 1 || emailWait > 9999) { emailWait = 1; }
                    if (emailMax < 1 || emailMax > 9999) { emailMax = 1; }
                    // On success the stream is closed, the caption restored and result set to 1
                    // before break leaves the loop. The finally block still runs ProcessStop.
                    stream.Close();
                    Text = oldCaption;
                    result = 1;
                    break; // Break Load attempts
                }
                catch (Exception closeException) {
                    try {
                        // Closing has its own try because stream is still null if the FileStream
                        // constructor threw on the first attempt.
                        stream.Close();
                    }
                    catch (Exception) { };
                    // Retrying cannot make a missing file appear, so the loop ends with false.
                    // Other failures, such as a locked file, a truncated stream or an unparsable
                    // value, go on to the pause and the next attempt.
                    if (closeException is FileNotFoundException) {
                        result = 0;
                        break; // Break Load attempts
                    }
                    // The pause gives another holder of the file time to release it. After
                    // maxLoadAttempts failures the loop ends with result still 0.
                    System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
                }
                finally {
                    ProcessStop();
                }
            }
            // Okänt fel, Använd default. Fortsätt ändå då inte programmet ska starta med fel.
            Text = oldCaption;
            // result is a byte flag that is 1 only after a complete read and 0 otherwise, which
            // becomes false here.
            return result != 0;
        }
        /// <summary>
        /// Writes a small file holding only the version header, the culture name and the code page.
        /// It returns true on the first attempt that completes and false after maxSaveAttempts
        /// failures, and FileMode.Create replaces any existing file. It uses the same
        /// retry-and-sleep pattern as SaveSettings but leaves the window caption untouched.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveSimplifiedSettings() {
            FileStream stream = null;
            for (int attempt = 0; attempt < maxSaveAttempts; attempt++) {
                try {
                    stream = new FileStream(binDirectory + "EEset_Simple.bin", FileMode.Create);
                    BinaryWriter writeStream = new BinaryWriter(stream);

                    // The header carries the same version text as EEset.bin, even though only two
                    // values follow it.
                    writeStream.Write("Settings20");
                    // BinaryWriter.Write(string) throws on null, so cultureName must be set;
                    // otherwise every attempt fails the same way.
                    writeStream.Write(cultureName);
                    writeStream.Write(encodingCodePage.ToString());
                    stream.Close();
                    return true;
                } catch (Exception closeException) {
                    try {
                        stream.Close();
                    } catch (Exception) { }
                    // Any exception, including a failure to create the file, leads to a pause of
                    // timeBetweenSaveLoad milliseconds and another attempt.
                    System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
                }
            }
            // Okänt fel. Fortsätt ändå då inte programmet ska starta med fel.
            try {
                // This is reached only when all attempts failed. The stream from the last attempt
                // is closed again, and any error from that is ignored.
                stream.Close();
            } catch (Exception) { }
            return false;
        }
        /// <summary>
        /// Writes every current setting to EEset.bin in the version-20 layout that LoadSettings
        /// reads, and returns true once the whole file is written. FileMode.Create truncates the
        /// old file first, so a failure partway leaves an incomplete file that the next attempt
        /// overwrites. While retrying, the caption shows a saving notice, and the original caption
        /// is restored whether saving succeeds or gives up.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveSettings() {            
            String oldCaption = Text;
            FileStream stream = null;
            for (int attempt = 0; attempt < maxSaveAttempts; attempt++) {
                try {
                    stream = new FileStream(binDirectory + "EEset.bin", FileMode.Create);
                    BinaryWriter writeStream = new BinaryWriter(stream);

                    // The version number written here must match the highest threshold
                    // LoadSettings understands. A two-digit number is parsed from the
                    // ten-character header, so raising it requires matching reads.
                    writeStream.Write("Settings" + (20).ToString());

                    // documentSize
                    writeStream.Write(documentSize.Length.ToString());
                    // Numbers are written with ToString under the current culture. LoadSettings
                    // turns commas into dots for the pixel factor and the sizes, so those values
                    // round-trip whichever decimal separator is in use.
                    writeStream.Write(floatPixelPerCm.ToString());
                    for (int i = 0; i < documentSize.Length; i++)
                    {
                        // Each size is written as X, Y and Name after the count and factor. With
                        // three sizes this block is 2 + 9 = 11 strings.
                        writeStream.Write(documentSize[i].X.ToString());
                        writeStream.Write(documentSize[i].Y.ToString());
                        writeStream.Write(documentSize[i].Name);
                    }
                    
                    // Meddelanden
                    writeStream.Write(boolMessageValidate.ToString());
                    // From here to the end, the order must stay identical to the read order in
                    // LoadSettings for a version-20 file. Inserting, dropping or swapping one
                    // write shifts every later read onto the wrong value, which usually makes a
                    // Convert call throw and the load fail.
                    writeStream.Write(boolMessageDelete.ToString());
                    writeStream.Write(boolMessageHelp.ToString());
                    writeStream.Write(searchMaxResults.ToString());
                    writeStream.Write(saveFileAuto.ToString());
                    writeStream.Write(saveFileResolution.ToString());
                    writeStream.Write(saveFileBit.ToString());
                    writeStream.Write(saveFileFormat);
                    writeStream.Write(saveFileTransparent.ToString());
                    writeStream.Write(saveFileNameBill);
                    writeStream.Write(saveFileNameBillRemind);
                    writeStream.Write(saveFileNameCreditBill);
                    writeStream.Write(saveFilePathBill);
                    writeStream.Write(saveFilePathBillRemind);
                    writeStream.Write(saveFilePathCreditBill);
                    writeStream.Write(saveFileNameDocumentCustomer);
                    writeStream.Write(saveFileNameDocumentAgreement);
                    writeStream.Write(saveFileNameDocumentCancel);
                    writeStream.Write(saveFilePathDocumentCustomer);
                    writeStream.Write(saveFilePathDocumentAgreement);
                    writeStream.Write(saveFilePathDocumentCancel);

                    // Six print-date flags are followed by six document-date flags, matching the
                    // version-3 block read in LoadSettings.
                    writeStream.Write(saveFileBillPrintDate.ToString());
                    writeStream.Write(saveFileBillRemindPrintDate.ToString());
                    writeStream.Write(saveFileCreditBillPrintDate.ToString());
                    writeStream.Write(saveFileDocumentCustomerPrintDate.ToString());
                    writeStream.Write(saveFileDocumentAgreementPrintDate.ToString());
                    writeStream.Write(saveFileDocumentCancelPrintDate.ToString());
                    writeStream.Write(saveFileBillDocumentDate.ToString());
                    writeStream.Write(saveFileBillRemindDocumentDate.ToString());
                    writeStream.Write(saveFileCreditBillDocumentDate.ToString());
                    writeStream.Write(saveFileDocumentCustomerDocumentDate.ToString());
                    writeStream.Write(saveFileDocumentAgreementDocumentDate.ToString());
                    writeStream.Write(saveFileDocumentCancelDocumentDate.ToString());

                    // The offer fields are written here rather than at the end, because
                    // LoadSettings reads them right after the date flags.
                    writeStream.Write(saveFileNameOffer);
                    writeStream.Write(saveFilePathOffer);
                    writeStream.Write(saveFileOfferPrintDate.ToString());
                    writeStream.Write(saveFileOfferDocumentDate.ToString());
                    writeStream.Write(boolOptimizePerformance.ToString());
                    writeStream.Write(boolAdvancedSearchAuto.ToString());
                    writeStream.Write(boolAdvancedSearchOpen.ToString());
                    writeStream.Write(boolUnmarkNewAuto.ToString());
                    writeStream.Write(boolUnmarkNewDays.ToString());
                    writeStream.Write(intUnmarkNewDays.ToString());
                    // boolIncludeAllSubstrings goes between intUnmarkNewDays and maxDropDown, the
                    // position LoadSettings expects.
                    writeStream.Write(boolIncludeAllSubstrings.ToString());
                    writeStream.Write(maxDropDown.ToString());
                    writeStream.Write(fillCustomerComboBoxes.ToString());
                    writeStream.Write(customerSearchHistory.ToString());
                    writeStream.Write(boolInsertDocumentAgreement.ToString());
                    writeStream.Write(boolInsertDocumentAgreementAsk.ToString());
                    writeStream.Write(boolInsertDocumentCancel.ToString());
                    writeStream.Write(boolInsertDocumentCancelAsk.ToString());
                    writeStream.Write(pdfTitle);
                    writeStream.Write(pdfAuthor);
                    writeStream.Write(pdfSubject);
                    writeStream.Write(pdfKeywords);
                    writeStream.Write(pdfSecurityBill.ToString());
                    writeStream.Write(pdfSecurityBillRemind.ToString());
                    writeStream.Write(pdfSecurityCreditBill.ToString());
                    writeStream.Write(pdfSecurityDocumentAgreement.ToString());
                    writeStream.Write(pdfSecurityDocumentCustomer.ToString());
                    writeStream.Write(pdfSecurityDocumentCancel.ToString());
                    writeStream.Write(pdfUserPassword);
                    writeStream.Write(pdfOwnerPassword);
                    writeStream.Write(pdfEncrypted40Bit.ToString());
                    writeStream.Write(pdfPermitAccessibilityExtractContent.ToString());
                    writeStream.Write(pdfPermitAnnotations.ToString());
                    writeStream.Write(pdfPermitAssembleDocument.ToString());
                    writeStream.Write(pdfPermitExtractContent.ToString());
                    writeStream.Write(pdfPermitFormsFill.ToString());
                    writeStream.Write(pdfPermitFullQualityPrint.ToString());
                    writeStream.Write(pdfPermitModifyDocument.ToString());
                    writeStream.Write(pdfPermitPrint.ToString());
                    // sqlOrderResults is written as it is. On load, only "ASC", "DESC" or an empty
                    // string is accepted.
                    writeStream.Write(sqlOrderResults);
                    writeStream.Write(emailSmptServer);
                    writeStream.Write(emailPort);
                    writeStream.Write(emailTimeOut.ToString());
                    writeStream.Write(emailPickupDirectoryLocation);
                    writeStream.Write(emailSpecifiedPickupDirectory.ToString());
                    writeStream.Write(emailFileName);
                    writeStream.Write(emailWait.ToString());
                    writeStream.Write(emailMax.ToString());
                    // The version 16 and 17 email values follow emailMax and come before the
                    // culture, mirroring the read order.
                    writeStream.Write(emailPreventSleepMode.ToString());
                    // The credentials pass through EnCryptString, and LoadSettings applies
                    // DeCryptString to the same two strings.
                    writeStream.Write(EnCryptString(emailUsername));
                    writeStream.Write(EnCryptString(emailPassword));
                    writeStream.Write(emailSsl.ToString());
                    // The culture and code page are also kept in EEset_Simple.bin, which
                    // SaveSimplifiedSettings writes separately.
                    writeStream.Write(cultureName);
                    writeStream.Write(encodingCodePage.ToString());
                    writeStream.Write(intUpdateCurrentListMax.ToString());
                    writeStream.Write(saveFileNameTextDocument);
                    writeStream.Write(saveFilePathTextDocument);
                    writeStream.Write(saveFileDateTextDocument.ToString());
                    writeStream.Write(customerSuggestCity.ToString());
                    writeStream.Write(customerAddCitiesCapital.ToString());
                    writeStream.Write(customerAddCities.ToString());
                    // This is the last value of the version-20 layout. Anything new belongs after
                    // it, together with a higher version number in the header.
                    writeStream.Write(customerSuggestCountry.ToString());
                    stream.Close();
                    Text = oldCaption;
                    return true;
                } catch (Exception closeException) {
                    try {
                        stream.Close();
                    } catch (Exception) { };
                    // During retries the caption gains a saving notice, so the user can see that
                    // the save is still being attempted.
                    Text = oldCaption + " (Sparar Inställningar...)";
                    System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
                }
            }
            // Okänt fel. Fortsätt ändå då inte programmet ska starta med fel.
            try {
                stream.Close();
            } catch (Exception) { };
            // After the last failed attempt, the original caption replaces the notice set in the
            // catch block before false is returned.
            Text = oldCaption;
            return false;
        }
    }
}
