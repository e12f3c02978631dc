/*
 * Keeps the form's settings in binary files under binDirectory, with every value, numbers and
 * booleans included, stored as a length-prefixed string. LoadSettings reads EEset.bin and takes a
 * format number from the leading tag string. That number decides which sections the file holds, so
 * older layouts still load, and fields a file lacks either keep their current values or get fixed
 * defaults. SaveSettings writes the newest layout, tagged "Settings20", in exactly the order
 * LoadSettings reads it for format 20. SaveSimplifiedSettings writes only the culture name and
 * code page to EEset_Simple.bin. All three retry on errors, sleeping timeBetweenSaveLoad between
 * attempts, and report the outcome as a bool.
 */
namespace Ekonomi {
    using System;
    using System.IO;

    public partial class EmailAddress: System.Windows.Forms.Form {
        /// <summary>
        /// Returns true once every section of EEset.bin has been parsed. It returns false at once
        /// when the file does not exist, or after maxLoadAttempts failed attempts. Fields are
        /// assigned as soon as each value is read, so a failed attempt can leave some settings
        /// already overwritten before the next attempt rereads the file from the start.
        /// </summary>
        private bool LoadSettings() {
            localIpAddress = GetInformationIpAddress();
            System.IO.BinaryReader binaryReader;
            short productMajorPart;
            int i;
            string productVersion;
            System.IO.FileStream settingsStream;
            int attempts;
            string requiredOrder;
            short emailTimeOutCheck, emailWaitCheck, emailMaxCheck;
            short LabelCount;
            short TermCount;
            short CurrencyCount, UomCount, VatCount, CountryCount, TitleCount, StandardDiscountCount;
            EmailAddress.DocumentSize sizeMaxX, sizeMinX, sizeMaxY, sizeMinY;
            // Captured once before any attempt so the title can be put back the same way on
            // success and on final failure.
            string originalText = this.Text;
            ProcessStart();
            settingsStream = null;
            // Each attempt opens the file anew and parses every field again from the first string,
            // so a retry never continues from a half-read position.
            for(attempts = 0; attempts < maxLoadAttempts; attempts++) {
                try {
                    // FileMode.Open throws FileNotFoundException when the file is absent, and the
                    // catch below turns that into an immediate false instead of a retry.
                    settingsStream = new System.IO.FileStream(binDirectory + "EEset.bin", System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    binaryReader = new System.IO.BinaryReader(settingsStream);
                    // The first string is the format tag; the digits from index 8 onward give the
                    // format number that gates every optional section below.
                    productVersion = binaryReader.ReadString();
                    productMajorPart = 0;
                    // For example, "Settings9" has 9 characters, so Substring(8,1) gives "9" and
                    // the format is 9. "Settings20", which SaveSettings writes, has 10 characters,
                    // so Substring(8,2) gives "20" and the format is 20. Any other length leaves
                    // 0, which takes every "<= 14" branch and skips every ">=" branch. Non-digits
                    // at index 8 make ToInt16 throw, and that is handled like any other read
                    // error.
                    if(productVersion.Length == 9) {
                        productMajorPart = System.Convert.ToInt16(productVersion.Substring(8, 1));
                    } else if(productVersion.Length == 10) {
                        productMajorPart = System.Convert.ToInt16(productVersion.Substring(8, 2));
                    }
                    // Files of format 14 and below carry exactly five price group names, one
                    // string each; newer files have none, and priceGroup then keeps whatever it
                    // held.
                    if(productMajorPart <= 14) {
                        try {
                            priceGroup = null;
                        } catch {
                        }
                        this.priceGroup = new Ekonomi.EmailAddress.PriceGroup[5];
                        for(i = 0; i < this.priceGroup.Length; i++) {
                            priceGroup[i] = new EmailAddress.PriceGroup();
                            priceGroup[i].Name = binaryReader.ReadString();
                        }
                    }
                    // The label count and the pixels-per-centimetre value are present in every
                    // format. A negative count makes the array allocation below throw, and the
                    // catch then treats it as a retryable error.
                    LabelCount = System.Convert.ToInt16(binaryReader.ReadString());
                    // The comma is swapped for a dot and parsed with the invariant culture because
                    // SaveSettings writes this value with the current culture's ToString. For
                    // example, "37,8" becomes "37.8" and yields 37.8 under any current culture.
                    floatPixelPerCm = System.Convert.ToSingle(binaryReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                    try {
                        documentSize = null;
                    } catch {
                    }
                    // Every slot gets a fresh object first, so the loop below can fill X, Y and
                    // Name from three consecutive strings per label.
                    this.documentSize = new Ekonomi.EmailAddress.DocumentSize[LabelCount];
                    for(i = 0; i < this.documentSize.Length; i++) {
                        this.documentSize[i] = new EmailAddress.DocumentSize();
                    }
                    for(i = 0; i < LabelCount; i++) {
                        // Parsed as a float and then widened to double, so the stored size carries
                        // only float precision; X and Y use the same comma-to-dot handling as the
                        // pixel value.
                        double oldX = System.Convert.ToSingle(binaryReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        this.documentSize[i].X = oldX;
                        double oldY = System.Convert.ToSingle(binaryReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        this.documentSize[i].Y = oldY;
                        this.documentSize[i].Name = binaryReader.ReadString();
                        sizeMaxX = this.documentSize[i];
                        if(sizeMaxX.X > 99) {
                            sizeMaxX.X = 99;
                        }
                        sizeMinX = documentSize[i];
                        if(sizeMinX.X < 1) {
                            sizeMinX.X = 1;
                        }
                        sizeMaxY = this.documentSize[i];
                        if(sizeMaxY.Y > 99) {
                            sizeMaxY.Y = 99;
                        }
                        sizeMinY = this.documentSize[i];
                        if(sizeMinY.Y < 1) {
                            sizeMinY.Y = 1;
                        }
                    }
                    // Terms and units exist only in format 14 and below. Each term is a name
                    // followed by a day count, and each unit is a name followed by an
                    // abbreviation. The inner "<= 14" test repeats the outer one, so units are
                    // read exactly when terms are.
                    if(productMajorPart <= 14) {
                        TermCount = System.Convert.ToInt16(binaryReader.ReadString());
                        try {
                            term = null;
                        } catch {
                        }
                        this.term = new Ekonomi.EmailAddress.Terms[TermCount];
                        for(i = 0; i < this.term.Length; i++) {
                            term[i] = new EmailAddress.Terms();
                        }
                        for(i = 0; i < TermCount; i++) {
                            term[i].Name = binaryReader.ReadString();
                            term[i].Days = System.Convert.ToInt16(binaryReader.ReadString());
                        }
                        if(productMajorPart <= 14) {
                            UomCount = System.Convert.ToInt16(binaryReader.ReadString());
                            try {
                                unit = null;
                            } catch {
                            }
                            this.unit = new Ekonomi.EmailAddress.Units[UomCount];
                            for(i = 0; i < this.unit.Length; i++) {
                                unit[i] = new EmailAddress.Units();
                            }
                            for(i = 0; i < UomCount; i++) {
                                unit[i].Name = binaryReader.ReadString();
                                unit[i].Abbreviation = binaryReader.ReadString();
                            }
                        }
                    }
                    // Currencies exist only in format 13 and below, with twelve strings per entry.
                    // RoundUp and RoundDown are added from format 10 and Default from format 11,
                    // so a format-10 entry spans 14 strings and a format 11 to 13 entry spans 15.
                    if(productMajorPart <= 13) {
                        CurrencyCount = System.Convert.ToInt16(binaryReader.ReadString());
                        try {
                            currency = null;
                        } catch {
                        }
                        this.currency = new Ekonomi.EmailAddress.Currencies[CurrencyCount];
                        for(i = 0; i < this.currency.Length; i++) {
                            currency[i] = new EmailAddress.Currencies();
                        }
                        for(i = 0; i < CurrencyCount; i++) {
                            currency[i].International = binaryReader.ReadString();
                            currency[i].Name = binaryReader.ReadString();
                            currency[i].Abbreviation = binaryReader.ReadString();
                            // Convert.ToBoolean accepts "True" and "False" in any letter case,
                            // which is what bool.ToString wrote.
                            currency[i].Suffix = System.Convert.ToBoolean(binaryReader.ReadString());
                            currency[i].Decimals = System.Convert.ToInt16(binaryReader.ReadString());
                            // Unlike the label sizes, Round, Ignore and Redebit are parsed with
                            // the current culture and no comma replacement, so a decimal string
                            // only reads back under a culture with the same decimal separator.
                            currency[i].Round = System.Convert.ToDouble(binaryReader.ReadString());
                            currency[i].Divider = System.Convert.ToBoolean(binaryReader.ReadString());
                            currency[i].StringDivider = binaryReader.ReadString();
                            currency[i].UseInternational = System.Convert.ToBoolean(binaryReader.ReadString());
                            currency[i].UseAbbreviation = System.Convert.ToBoolean(binaryReader.ReadString());
                            currency[i].Ignore = System.Convert.ToDouble(binaryReader.ReadString());
                            currency[i].Redebit = System.Convert.ToDouble(binaryReader.ReadString());
                            if(productMajorPart >= 10) {
                                currency[i].RoundUp = System.Convert.ToBoolean(binaryReader.ReadString());
                                currency[i].RoundDown = System.Convert.ToBoolean(binaryReader.ReadString());
                            }
                            if(productMajorPart >= 11) {
                                currency[i].Default = System.Convert.ToBoolean(binaryReader.ReadString());
                            }
                        }
                    }
                    // VAT rates, countries and titles are read only for format 14 and below, each
                    // list as a count followed by its entries. A VAT entry is a name and a
                    // percentage parsed with the current culture, a country is a name and a
                    // currency string, and a title is only a name. The nested tests repeat the
                    // outer one, so all three lists appear together.
                    if(productMajorPart <= 14) {
                        VatCount = System.Convert.ToInt16(binaryReader.ReadString());
                        try {
                            vat = null;
                        } catch {
                        }
                        this.vat = new Ekonomi.EmailAddress.Vats[VatCount];
                        for(i = 0; i < this.vat.Length; i++) {
                            vat[i] = new EmailAddress.Vats();
                        }
                        for(i = 0; i < VatCount; i++) {
                            vat[i].Name = binaryReader.ReadString();
                            vat[i].Percentage = System.Convert.ToSingle(binaryReader.ReadString());
                        }
                        if(productMajorPart <= 14) {
                            CountryCount = System.Convert.ToInt16(binaryReader.ReadString());
                            try {
                                country = null;
                            } catch {
                            }
                            this.country = new Ekonomi.EmailAddress.Countries[CountryCount];
                            for(i = 0; i < this.country.Length; i++) {
                                country[i] = new EmailAddress.Countries();
                            }
                            for(i = 0; i < CountryCount; i++) {
                                country[i].Name = binaryReader.ReadString();
                                country[i].Currency = binaryReader.ReadString();
                            }
                            if(productMajorPart <= 14) {
                                TitleCount = System.Convert.ToInt16(binaryReader.ReadString());
                                try {
                                    title = null;
                                } catch {
                                }
                                this.title = new Ekonomi.EmailAddress.Titles[TitleCount];
                                for(i = 0; i < this.title.Length; i++) {
                                    title[i] = new EmailAddress.Titles();
                                }
                                for(i = 0; i < TitleCount; i++) {
                                    title[i].Name = binaryReader.ReadString();
                                }
                            }
                        }
                    }
                    // These four values are present in every format, directly after the optional
                    // lists.
                    boolMessageValidate = System.Convert.ToBoolean(binaryReader.ReadString());
                    boolMessageDelete = System.Convert.ToBoolean(binaryReader.ReadString());
                    boolMessageHelp = System.Convert.ToBoolean(binaryReader.ReadString());
                    searchMaxResults = System.Convert.ToInt16(binaryReader.ReadString());
                    // Number series, OCR options, reminder settings and the standard discount list
                    // are stored only in format 14 and below; when loading a newer file these
                    // fields keep their current values.
                    if(productMajorPart <= 14) {
                        minimumOrderNumber = System.Convert.ToInt32(binaryReader.ReadString());
                        separateOrderNumber = System.Convert.ToBoolean(binaryReader.ReadString());
                        increamentOrderNumber = System.Convert.ToInt32(binaryReader.ReadString());
                        minimumTicketNumber = System.Convert.ToInt32(binaryReader.ReadString());
                        increamentTicketNumber = System.Convert.ToInt32(binaryReader.ReadString());
                        minimumAgreementNumber = System.Convert.ToInt32(binaryReader.ReadString());
                        increamentAgreementNumber = System.Convert.ToInt32(binaryReader.ReadString());
                        minimumCustomerNumber = System.Convert.ToInt32(binaryReader.ReadString());
                        increamentCustomerNumber = System.Convert.ToInt32(binaryReader.ReadString());
                        generateCustomerNumber = System.Convert.ToBoolean(binaryReader.ReadString());
                        minimumBillNumber = System.Convert.ToInt32(binaryReader.ReadString());
                        increamentBillNumber = System.Convert.ToInt32(binaryReader.ReadString());
                        minimumCreditBillNumber = System.Convert.ToInt32(binaryReader.ReadString());
                        increamentCreditBillNumber = System.Convert.ToInt32(binaryReader.ReadString());
                        minimumFeeNumber = System.Convert.ToInt32(binaryReader.ReadString());
                        increamentFeeNumber = System.Convert.ToInt32(binaryReader.ReadString());
                        ocrUse = System.Convert.ToBoolean(binaryReader.ReadString());
                        ocrCustomerNumber = System.Convert.ToBoolean(binaryReader.ReadString());
                        ocrBillNumber = System.Convert.ToBoolean(binaryReader.ReadString());
                        ocrOrganisationNumber = System.Convert.ToBoolean(binaryReader.ReadString());
                        ocrCustomerNumberOrder = System.Convert.ToInt16(binaryReader.ReadString());
                        ocrBillNumberOrder = System.Convert.ToInt16(binaryReader.ReadString());
                        ocrOrganisationNumberOrder = System.Convert.ToInt16(binaryReader.ReadString());
                        maximumOcrNumber = System.Convert.ToInt16(binaryReader.ReadString());
                        minimumOcrNumber = System.Convert.ToInt16(binaryReader.ReadString());
                        fillOcrNumber = binaryReader.ReadString();
                        maxBillRemind = System.Convert.ToInt16(binaryReader.ReadString());
                        feeBillRemind = System.Convert.ToInt16(binaryReader.ReadString());
                        maxOneBillRemind = System.Convert.ToBoolean(binaryReader.ReadString());
                        boolRebillRees = System.Convert.ToBoolean(binaryReader.ReadString());
                        boolUpdateFeeDescription = System.Convert.ToBoolean(binaryReader.ReadString());
                        strUpdateFeeDescription = binaryReader.ReadString();
                        // The discount list is a count followed by one percentage per entry,
                        // parsed with the current culture.
                        StandardDiscountCount = System.Convert.ToInt16(binaryReader.ReadString());
                        try {
                            standardDiscount = null;
                        } catch {
                        }
                        this.standardDiscount = new Ekonomi.EmailAddress.StandardDiscounts[StandardDiscountCount];
                        for(i = 0; i < this.standardDiscount.Length; i++) {
                            standardDiscount[i] = new EmailAddress.StandardDiscounts();
                        }
                        for(i = 0; i < StandardDiscountCount; i++) {
                            standardDiscount[i].Percent = System.Convert.ToSingle(binaryReader.ReadString());
                        }
                    }
                    // The basic save-file options and the bill, reminder and credit bill names and
                    // paths are in every format. Document names follow from format 2, date flags
                    // from 3 and offer fields from 13.
                    saveFileAuto = System.Convert.ToBoolean(binaryReader.ReadString());
                    saveFileResolution = System.Convert.ToInt16(binaryReader.ReadString());
                    saveFileBit = System.Convert.ToInt16(binaryReader.ReadString());
                    saveFileFormat = binaryReader.ReadString();
                    saveFileTransparent = System.Convert.ToBoolean(binaryReader.ReadString());
                    saveFileNameBill = binaryReader.ReadString();
                    saveFileNameBillRemind = binaryReader.ReadString();
                    saveFileNameCreditBill = binaryReader.ReadString();
                    saveFilePathBill = binaryReader.ReadString();
                    saveFilePathBillRemind = binaryReader.ReadString();
                    saveFilePathCreditBill = binaryReader.ReadString();
                    if(productMajorPart >= 2) {
                        saveFileNameDocumentCustomer = binaryReader.ReadString();
                        saveFileNameDocumentAgreement = binaryReader.ReadString();
                        saveFileNameDocumentCancel = binaryReader.ReadString();
                        saveFilePathDocumentCustomer = binaryReader.ReadString();
                        saveFilePathDocumentAgreement = binaryReader.ReadString();
                        saveFilePathDocumentCancel = binaryReader.ReadString();
                    }
                    // Twelve flags in fixed order: six print-date flags, then six document-date
                    // flags, each set listing the same six document kinds.
                    if(productMajorPart >= 3) {
                        saveFileBillPrintDate = System.Convert.ToBoolean(binaryReader.ReadString());
                        saveFileBillRemindPrintDate = System.Convert.ToBoolean(binaryReader.ReadString());
                        saveFileCreditBillPrintDate = System.Convert.ToBoolean(binaryReader.ReadString());
                        saveFileDocumentCustomerPrintDate = System.Convert.ToBoolean(binaryReader.ReadString());
                        saveFileDocumentAgreementPrintDate = System.Convert.ToBoolean(binaryReader.ReadString());
                        saveFileDocumentCancelPrintDate = System.Convert.ToBoolean(binaryReader.ReadString());
                        saveFileBillDocumentDate = System.Convert.ToBoolean(binaryReader.ReadString());
                        saveFileBillRemindDocumentDate = System.Convert.ToBoolean(binaryReader.ReadString());
                        saveFileCreditBillDocumentDate = System.Convert.ToBoolean(binaryReader.ReadString());
                        saveFileDocumentCustomerDocumentDate = System.Convert.ToBoolean(binaryReader.ReadString());
                        saveFileDocumentAgreementDocumentDate = System.Convert.ToBoolean(binaryReader.ReadString());
                        saveFileDocumentCancelDocumentDate = System.Convert.ToBoolean(binaryReader.ReadString());
                    }
                    if(productMajorPart >= 13) {
                        saveFileNameOffer = binaryReader.ReadString();
                        saveFilePathOffer = binaryReader.ReadString();
                        saveFileOfferPrintDate = System.Convert.ToBoolean(binaryReader.ReadString());
                        saveFileOfferDocumentDate = System.Convert.ToBoolean(binaryReader.ReadString());
                    }
                    // Present in every format; only boolIncludeAllSubstrings after them depends on
                    // format 4.
                    boolOptimizePerformance = System.Convert.ToBoolean(binaryReader.ReadString());
                    boolAdvancedSearchAuto = System.Convert.ToBoolean(binaryReader.ReadString());
                    boolAdvancedSearchOpen = System.Convert.ToBoolean(binaryReader.ReadString());
                    boolUnmarkNewAuto = System.Convert.ToBoolean(binaryReader.ReadString());
                    boolUnmarkNewDays = System.Convert.ToBoolean(binaryReader.ReadString());
                    intUnmarkNewDays = System.Convert.ToInt16(binaryReader.ReadString());
                    if(productMajorPart >= 4) {
                        boolIncludeAllSubstrings = System.Convert.ToBoolean(binaryReader.ReadString());
                    }
                    // Present in every format, read between the format-4 substring flag and the
                    // format-3 insert flags.
                    maxDropDown = System.Convert.ToInt16(binaryReader.ReadString());
                    fillCustomerComboBoxes = System.Convert.ToBoolean(binaryReader.ReadString());
                    customerSearchHistory = System.Convert.ToInt16(binaryReader.ReadString());
                    // The four insert flags for agreement and cancel documents come from format 3,
                    // although in the file they follow fields that exist in every format.
                    if(productMajorPart >= 3) {
                        boolInsertDocumentAgreement = System.Convert.ToBoolean(binaryReader.ReadString());
                        boolInsertDocumentAgreementAsk = System.Convert.ToBoolean(binaryReader.ReadString());
                        boolInsertDocumentCancel = System.Convert.ToBoolean(binaryReader.ReadString());
                        boolInsertDocumentCancelAsk = System.Convert.ToBoolean(binaryReader.ReadString());
                    }
                    // PDF metadata, per-document security flags, the two passwords, the encryption
                    // flag and nine permission flags all arrive together from format 4.
                    if(productMajorPart >= 4) {
                        pdfTitle = binaryReader.ReadString();
                        pdfAuthor = binaryReader.ReadString();
                        pdfSubject = binaryReader.ReadString();
                        pdfKeywords = binaryReader.ReadString();
                        pdfSecurityBill = System.Convert.ToBoolean(binaryReader.ReadString());
                        pdfSecurityBillRemind = System.Convert.ToBoolean(binaryReader.ReadString());
                        pdfSecurityCreditBill = System.Convert.ToBoolean(binaryReader.ReadString());
                        pdfSecurityDocumentAgreement = System.Convert.ToBoolean(binaryReader.ReadString());
                        pdfSecurityDocumentCustomer = System.Convert.ToBoolean(binaryReader.ReadString());
                        pdfSecurityDocumentCancel = System.Convert.ToBoolean(binaryReader.ReadString());
                        pdfUserPassword = binaryReader.ReadString();
                        pdfOwnerPassword = binaryReader.ReadString();
                        pdfEncrypted40Bit = System.Convert.ToBoolean(binaryReader.ReadString());
                        pdfPermitAccessibilityExtractContent = System.Convert.ToBoolean(binaryReader.ReadString());
                        pdfPermitAnnotations = System.Convert.ToBoolean(binaryReader.ReadString());
                        pdfPermitAssembleDocument = System.Convert.ToBoolean(binaryReader.ReadString());
                        pdfPermitExtractContent = System.Convert.ToBoolean(binaryReader.ReadString());
                        pdfPermitFormsFill = System.Convert.ToBoolean(binaryReader.ReadString());
                        pdfPermitFullQualityPrint = System.Convert.ToBoolean(binaryReader.ReadString());
                        pdfPermitModifyDocument = System.Convert.ToBoolean(binaryReader.ReadString());
                        pdfPermitPrint = System.Convert.ToBoolean(binaryReader.ReadString());
                    }
                    if(productMajorPart >= 6) {
                        // Only "ASC", "DESC" or an empty string is kept. The comparison is
                        // case-sensitive, so "asc" or any other text is stored as "".
                        requiredOrder = binaryReader.ReadString();
                        sqlOrderResults = requiredOrder;
                        if(sqlOrderResults != "ASC" && sqlOrderResults != "DESC" && sqlOrderResults != "") {
                            sqlOrderResults = "";
                        }
                    }
                    // SMTP server, port, timeout, pickup directory settings and file name are
                    // present from format 7. Wait and max follow from 9, the sleep flag from 16
                    // and credentials from 17.
                    if(productMajorPart >= 7) {
                        emailSmptServer = binaryReader.ReadString();
                        emailPort = binaryReader.ReadString();
                        emailTimeOut = System.Convert.ToInt16(binaryReader.ReadString());
                        emailPickupDirectoryLocation = binaryReader.ReadString();
                        emailSpecifiedPickupDirectory = System.Convert.ToBoolean(binaryReader.ReadString());
                        emailFileName = binaryReader.ReadString();
                    }
                    if(productMajorPart >= 9) {
                        emailWait = System.Convert.ToInt16(binaryReader.ReadString());
                        emailMax = System.Convert.ToInt16(binaryReader.ReadString());
                    }
                    if(productMajorPart >= 16) {
                        emailPreventSleepMode = System.Convert.ToBoolean(binaryReader.ReadString());
                    }
                    if(productMajorPart >= 17) {
                        // Credentials pass through DeCryptString, the counterpart of EnCryptString
                        // in SaveSettings; the two must stay paired or saved credentials will not
                        // read back.
                        emailUsername = DeCryptString(binaryReader.ReadString());
                        emailPassword = DeCryptString(binaryReader.ReadString());
                        emailSsl = System.Convert.ToBoolean(binaryReader.ReadString());
                    }
                    // Culture name and code page exist from format 8, yet in the file they follow
                    // the format 16 and 17 email fields. The if-blocks follow the order of the
                    // file, not the order of format numbers, so a new block belongs where its data
                    // sits in the stream.
                    if(productMajorPart >= 8) {
                        cultureName = binaryReader.ReadString();
                        encodingCodePage = System.Convert.ToInt32(binaryReader.ReadString());
                    }
                    if(productMajorPart >= 12) {
                        intUpdateCurrentListMax = System.Convert.ToInt32(binaryReader.ReadString());
                    }
                    if(productMajorPart >= 18) {
                        saveFileNameTextDocument = binaryReader.ReadString();
                        saveFilePathTextDocument = binaryReader.ReadString();
                        saveFileDateTextDocument = System.Convert.ToBoolean(binaryReader.ReadString());
                    }
                    // Formats before 19 get fixed defaults: city suggestion on, both add-city
                    // options off.
                    if(productMajorPart >= 19) {
                        customerSuggestCity = System.Convert.ToBoolean(binaryReader.ReadString());
                        customerAddCitiesCapital = System.Convert.ToBoolean(binaryReader.ReadString());
                        customerAddCities = System.Convert.ToBoolean(binaryReader.ReadString());
                    } else {
                        customerSuggestCity = true;
                        customerAddCitiesCapital = false;
                        customerAddCities = false;
                    }
                    // Formats before 20 default to country suggestion on.
                    if(productMajorPart >= 20) {
                        customerSuggestCountry = System.Convert.ToBoolean(binaryReader.ReadString());
                    } else {
                        customerSuggestCountry = true;
                    }
                    // These checks run for every format, including files older than 7 or 9 that
                    // never set the fields, so the values tested there are whatever the fields
                    // already held. A value below 1 or above 9999 becomes 1; for example 0 becomes
                    // 1, 10000 becomes 1, and 30 stays 30.
                    emailTimeOutCheck = emailTimeOut;
                    if((((emailTimeOutCheck < 1) || (emailTimeOutCheck > 9999)))) {
                        emailTimeOut = 1;
                    }
                    emailWaitCheck = emailWait;
                    if((((emailWaitCheck < 1) || (emailWaitCheck > 9999)))) {
                        emailWait = 1;
                    }
                    emailMaxCheck = emailMax;
                    if((((emailMaxCheck < 1) || (emailMaxCheck > 9999)))) {
                        emailMax = 1;
                    }
                    // Closing here releases the file before returning; the finally block below
                    // still runs.
                    settingsStream.Close();
                    this.Text = originalText;
                    return true;
                } catch(System.Exception e) {
                    // settingsStream is null when the constructor failed on the first attempt, or
                    // holds an earlier attempt's stream that is already closed. Any exception from
                    // Close is swallowed so the error handling continues.
                    try {
                        settingsStream.Close();
                    } catch {
                    }
                    // A missing file is reported at once because retrying cannot make it appear.
                    if(e is System.IO.FileNotFoundException) {
                        return false;
                    }
                    // Any other failure, such as a locked file, an EndOfStreamException from a
                    // short file, or a string that will not convert, waits timeBetweenSaveLoad and
                    // retries from the start of the file.
                    System.Threading.Thread.Sleep((int) timeBetweenSaveLoad);
                } finally {
                    // Runs after every attempt, including the one that returns, while ProcessStart
                    // was called once before the loop.
                    ProcessStop();
                }
            }
            // Reached only when every attempt failed with an exception other than
            // FileNotFoundException.
            this.Text = originalText;
            return false;
        }

        /// <summary>
        /// Writes the format tag, the culture name and the code page as text to EEset_Simple.bin
        /// and returns true on the first attempt that finishes. A null cultureName makes
        /// BinaryWriter.Write throw, so in that case every attempt fails and the method returns
        /// false after maxSaveAttempts tries.
        /// </summary>
        private bool SaveSimplifiedSettings() {
            System.IO.FileStream settingsStream = null;
            System.IO.BinaryWriter binaryWriter;
            int attempts = 0;
            for(attempts = 0; attempts < maxSaveAttempts; attempts++) {
                try {
                    // FileMode.Create truncates an existing file or creates a new one, so each
                    // attempt starts from an empty file.
                    settingsStream = new System.IO.FileStream(binDirectory + "EEset_Simple.bin", System.IO.FileMode.Create);
                    binaryWriter = new System.IO.BinaryWriter(settingsStream);
                    // Uses the same "Settings20" tag as SaveSettings, so the tag parsing in
                    // LoadSettings gives format 20 for it.
                    binaryWriter.Write("Settings20");
                    binaryWriter.Write(cultureName);
                    // The code page is stored as text, like every number in these files.
                    binaryWriter.Write(encodingCodePage.ToString());
                    settingsStream.Close();
                    return true;
                } catch(System.Exception) {
                    try {
                        settingsStream.Close();
                    } catch {
                    }
                    // Waits between attempts so that a file locked by another process has time to
                    // be released.
                    System.Threading.Thread.Sleep((int) timeBetweenSaveLoad);
                }
            }
            // After the loop settingsStream is the last attempt's stream or null, so this extra
            // Close is wrapped to ignore any exception.
            try {
                settingsStream.Close();
            } catch {
            }
            return false;
        }

        /// <summary>
        /// Writes every setting that LoadSettings reads for format 20, in the same order, and
        /// returns true on success. Price groups, terms, units, currencies, VAT rates, countries,
        /// titles, number series and standard discounts are not written. When such a file loads,
        /// those sections are skipped and the fields keep their in-memory values.
        /// </summary>
        private bool SaveSettings() {
            System.IO.BinaryWriter binaryWriter;
            int i;
            System.IO.FileStream settingsStream;
            int attempts;
            string originalText = this.Text;
            settingsStream = null;
            for(attempts = 0; attempts < maxSaveAttempts; attempts++) {
                try {
                    // FileMode.Create truncates EEset.bin at the start of each attempt.
                    settingsStream = new System.IO.FileStream(binDirectory + "EEset.bin", System.IO.FileMode.Create);
                    binaryWriter = new System.IO.BinaryWriter(settingsStream);
                    // The tag must be ten characters ending in the two-digit format, because
                    // LoadSettings parses the number from index 8. Adding a field means writing it
                    // here and reading it in LoadSettings behind a matching format test at the
                    // same position.
                    binaryWriter.Write("Settings20");
                    // The label count is written before the pixel value because LoadSettings reads
                    // LabelCount first and then floatPixelPerCm.
                    binaryWriter.Write(documentSize.Length.ToString());
                    // float.ToString uses the current culture and may produce a comma;
                    // LoadSettings replaces it with a dot before parsing.
                    binaryWriter.Write(floatPixelPerCm.ToString());
                    for(i = 0; i < this.documentSize.Length; i++) {
                        binaryWriter.Write(this.documentSize[i].X.ToString());
                        binaryWriter.Write(this.documentSize[i].Y.ToString());
                        binaryWriter.Write(this.documentSize[i].Name);
                    }
                    // From here the sequence matches the format-20 path of LoadSettings field by
                    // field. Moving or dropping one write shifts every later value onto the wrong
                    // field when the file is read back.
                    binaryWriter.Write(boolMessageValidate.ToString());
                    binaryWriter.Write(boolMessageDelete.ToString());
                    binaryWriter.Write(boolMessageHelp.ToString());
                    binaryWriter.Write(searchMaxResults.ToString());
                    binaryWriter.Write(saveFileAuto.ToString());
                    binaryWriter.Write(saveFileResolution.ToString());
                    binaryWriter.Write(saveFileBit.ToString());
                    binaryWriter.Write(saveFileFormat);
                    binaryWriter.Write(saveFileTransparent.ToString());
                    binaryWriter.Write(saveFileNameBill);
                    binaryWriter.Write(saveFileNameBillRemind);
                    binaryWriter.Write(saveFileNameCreditBill);
                    binaryWriter.Write(saveFilePathBill);
                    binaryWriter.Write(saveFilePathBillRemind);
                    binaryWriter.Write(saveFilePathCreditBill);
                    // Document names and paths follow the bill fields, which LoadSettings reads
                    // under its format-2 test.
                    binaryWriter.Write(saveFileNameDocumentCustomer);
                    binaryWriter.Write(saveFileNameDocumentAgreement);
                    binaryWriter.Write(saveFileNameDocumentCancel);
                    binaryWriter.Write(saveFilePathDocumentCustomer);
                    binaryWriter.Write(saveFilePathDocumentAgreement);
                    binaryWriter.Write(saveFilePathDocumentCancel);
                    binaryWriter.Write(saveFileBillPrintDate.ToString());
                    binaryWriter.Write(saveFileBillRemindPrintDate.ToString());
                    binaryWriter.Write(saveFileCreditBillPrintDate.ToString());
                    binaryWriter.Write(saveFileDocumentCustomerPrintDate.ToString());
                    binaryWriter.Write(saveFileDocumentAgreementPrintDate.ToString());
                    binaryWriter.Write(saveFileDocumentCancelPrintDate.ToString());
                    binaryWriter.Write(saveFileBillDocumentDate.ToString());
                    binaryWriter.Write(saveFileBillRemindDocumentDate.ToString());
                    binaryWriter.Write(saveFileCreditBillDocumentDate.ToString());
                    binaryWriter.Write(saveFileDocumentCustomerDocumentDate.ToString());
                    binaryWriter.Write(saveFileDocumentAgreementDocumentDate.ToString());
                    binaryWriter.Write(saveFileDocumentCancelDocumentDate.ToString());
                    // Offer fields sit after the date flags, which LoadSettings reads under its
                    // format-13 test.
                    binaryWriter.Write(saveFileNameOffer);
                    binaryWriter.Write(saveFilePathOffer);
                    binaryWriter.Write(saveFileOfferPrintDate.ToString());
                    binaryWriter.Write(saveFileOfferDocumentDate.ToString());
                    binaryWriter.Write(boolOptimizePerformance.ToString());
                    binaryWriter.Write(boolAdvancedSearchAuto.ToString());
                    binaryWriter.Write(boolAdvancedSearchOpen.ToString());
                    binaryWriter.Write(boolUnmarkNewAuto.ToString());
                    binaryWriter.Write(boolUnmarkNewDays.ToString());
                    binaryWriter.Write(intUnmarkNewDays.ToString());
                    // Written between the unmark settings and maxDropDown, which is where
                    // LoadSettings reads it under its format-4 test.
                    binaryWriter.Write(boolIncludeAllSubstrings.ToString());
                    binaryWriter.Write(maxDropDown.ToString());
                    binaryWriter.Write(fillCustomerComboBoxes.ToString());
                    binaryWriter.Write(customerSearchHistory.ToString());
                    binaryWriter.Write(boolInsertDocumentAgreement.ToString());
                    binaryWriter.Write(boolInsertDocumentAgreementAsk.ToString());
                    binaryWriter.Write(boolInsertDocumentCancel.ToString());
                    binaryWriter.Write(boolInsertDocumentCancelAsk.ToString());
                    binaryWriter.Write(pdfTitle);
                    binaryWriter.Write(pdfAuthor);
                    binaryWriter.Write(pdfSubject);
                    binaryWriter.Write(pdfKeywords);
                    binaryWriter.Write(pdfSecurityBill.ToString());
                    binaryWriter.Write(pdfSecurityBillRemind.ToString());
                    binaryWriter.Write(pdfSecurityCreditBill.ToString());
                    binaryWriter.Write(pdfSecurityDocumentAgreement.ToString());
                    binaryWriter.Write(pdfSecurityDocumentCustomer.ToString());
                    binaryWriter.Write(pdfSecurityDocumentCancel.ToString());
                    binaryWriter.Write(pdfUserPassword);
                    binaryWriter.Write(pdfOwnerPassword);
                    binaryWriter.Write(pdfEncrypted40Bit.ToString());
                    binaryWriter.Write(pdfPermitAccessibilityExtractContent.ToString());
                    binaryWriter.Write(pdfPermitAnnotations.ToString());
                    binaryWriter.Write(pdfPermitAssembleDocument.ToString());
                    binaryWriter.Write(pdfPermitExtractContent.ToString());
                    binaryWriter.Write(pdfPermitFormsFill.ToString());
                    binaryWriter.Write(pdfPermitFullQualityPrint.ToString());
                    binaryWriter.Write(pdfPermitModifyDocument.ToString());
                    binaryWriter.Write(pdfPermitPrint.ToString());
                    // Written as held; LoadSettings resets anything other than "ASC", "DESC" or ""
                    // back to "".
                    binaryWriter.Write(sqlOrderResults);
                    binaryWriter.Write(emailSmptServer);
                    binaryWriter.Write(emailPort);
                    binaryWriter.Write(emailTimeOut.ToString());
                    binaryWriter.Write(emailPickupDirectoryLocation);
                    binaryWriter.Write(emailSpecifiedPickupDirectory.ToString());
                    binaryWriter.Write(emailFileName);
                    // Wait and max come right after the file name, matching the format-9 block in
                    // LoadSettings.
                    binaryWriter.Write(emailWait.ToString());
                    binaryWriter.Write(emailMax.ToString());
                    binaryWriter.Write(emailPreventSleepMode.ToString());
                    // Credentials go through EnCryptString so that DeCryptString in LoadSettings
                    // can restore them.
                    binaryWriter.Write(EnCryptString(emailUsername));
                    binaryWriter.Write(EnCryptString(emailPassword));
                    binaryWriter.Write(emailSsl.ToString());
                    // Culture and code page are written after the email fields, since that is
                    // where LoadSettings reads them.
                    binaryWriter.Write(cultureName);
                    binaryWriter.Write(encodingCodePage.ToString());
                    binaryWriter.Write(intUpdateCurrentListMax.ToString());
                    binaryWriter.Write(saveFileNameTextDocument);
                    binaryWriter.Write(saveFilePathTextDocument);
                    binaryWriter.Write(saveFileDateTextDocument.ToString());
                    // The last four values match the format-19 and format-20 blocks of
                    // LoadSettings, so files written here never fall back to the loader's
                    // defaults.
                    binaryWriter.Write(customerSuggestCity.ToString());
                    binaryWriter.Write(customerAddCitiesCapital.ToString());
                    binaryWriter.Write(customerAddCities.ToString());
                    binaryWriter.Write(customerSuggestCountry.ToString());
                    settingsStream.Close();
                    this.Text = originalText;
                    return true;
                } catch {
                    try {
                        settingsStream.Close();
                    } catch {
                    }
                    // originalText was captured before the loop, so the suffix is not repeated on
                    // later attempts. The title shows it while waiting and is reset on success or
                    // after the last attempt.
                    this.Text = originalText + " (Sparar Inställningar...)";
                    System.Threading.Thread.Sleep((int) timeBetweenSaveLoad);
                }
            }
            // Covers the final state, when settingsStream is either the last attempt's stream or
            // still null.
            try {
                settingsStream.Close();
            } catch {
            }
            this.Text = originalText;
            return false;
        }
    }
}
