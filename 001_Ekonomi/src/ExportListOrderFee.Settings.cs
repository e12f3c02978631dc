/*
 * Reads and writes this form's settings as a file of length-prefixed strings under binDirectory.
 * LoadSettings reads EEset.bin into the form's fields, SaveSettings writes those fields back, and
 * SaveSimplifiedSettings writes only the culture name and code page to EEset_Simple.bin. Every
 * value is written as a string and converted back on read. The file starts with a version tag, and
 * its trailing number decides which blocks LoadSettings reads, so files from older versions still
 * load. SaveSettings always writes the tag "Settings20" and then writes fields in exactly the
 * order LoadSettings reads them for version 20. All three methods retry a bounded number of times,
 * sleeping timeBetweenSaveLoad between tries, and return whether they succeeded.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Web.UI.DataVisualization.Charting;

namespace Ekonomi {
    public partial class ExportListOrderFee : Form {
            #region Inställningar

        /// <summary>
        /// Returns true once EEset.bin has been read in full. Returns false at once if the file
        /// does not exist, and also returns false after maxLoadAttempts failed tries; in both cases
        /// the caller falls back to defaults. Fields are assigned directly while reading, so on a
        /// failed attempt the fields read before the failing value keep their new values.
        /// </summary>
        private bool LoadSettings()	{
            localIpAddress = GetInformationIpAddress(); //Hämta lokal ip-adress

            // The title is captured before ProcessStart and put back on every exit path that
            // leaves the loop normally.
            string strThis = this.Text; //Spara text utan info om att sökning pågår

            ProcessStart(); //Påbörja laddning

            // Each pass opens the file again and reads from the start. A read can fail in several
            // ways: the file is locked, a conversion fails, or the stream ends early
            // (EndOfStreamException). Any of these sends control to the catch, which waits and
            // tries again.
            for(int intCount = 0; intCount < maxLoadAttempts; intCount++) {
                // Reset to null on each pass, so the Close in the catch throws if opening failed.
                // That exception is swallowed there.
                FileStream fileStream = null;
                try {
                    // The path is a plain concatenation with no separator added, so binDirectory
                    // must already end with one.
                    fileStream = new FileStream(binDirectory + "EEset.bin", FileMode.Open, FileAccess.Read);
                    BinaryReader binaryStream = new BinaryReader(fileStream);
                    // The tag written by SaveSettings is "Settings20". Its prefix is eight
                    // characters, so the version number begins at index 8.
                    string strVersion = binaryStream.ReadString();
                    int intVersion = 0;

                    // "Settings9" has length 9, and Substring(8, 1) gives "9", so the version is
                    // 9. "Settings20" has length 10, and Substring(8, 2) gives "20". Any other
                    // length leaves intVersion at 0. Version 0 reads every block gated on "<= 13"
                    // or "<= 14" and skips every block gated on ">=", so new tags must stay at 9
                    // or 10 characters.
                    if(strVersion.Length == 9) { //Föregående versioner är alltid 9
                        intVersion = Convert.ToInt16(strVersion.Substring(8, 1)); //Sista tecknet
                    }
                    else if(strVersion.Length == 10) {
                        intVersion = Convert.ToInt16(strVersion.Substring(8, 2)); //Sista tecknen
                    }

                    // The blocks gated on "<= 13" or "<= 14" exist only in older files. A file
                    // saved by this code has version 20 and skips all of them, so those fields are
                    // left untouched when loading a current file.
                    if(intVersion <= 14) {
                        try {
                            priceGroup = null;
                        }
                        catch(Exception) { }

                        // Always five price groups, whatever the file holds; their names follow
                        // one after another.
                        priceGroup = new PriceGroup[5];
                        for(int intCount2 = 0; intCount2 < priceGroup.Length; intCount2++) priceGroup[intCount2] = new PriceGroup();

                        for(int intCount2 = 0; intCount2 < 5; intCount2++) priceGroup[intCount2].Name = binaryStream.ReadString();
                    }

                    // Counts and numbers are stored as strings. A float written as "2,5" or
                    // "2.5" depending on the culture is read with either separator.
                    Int16 intDocumentSizes = Convert.ToInt16(binaryStream.ReadString());
                    // The pixel-per-centimetre value comes right after the document-size count and
                    // before the size entries. This matches the write order in SaveSettings.
                    floatPixelPerCm = Convert.ToSingle(binaryStream.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);

                    try {
                        documentSize = null;
                    }
                    catch(Exception) { }

                    // The array length comes from the file. A negative count makes the allocation
                    // throw, and the attempt is retried like any other read failure.
                    documentSize = new DocumentSize[intDocumentSizes];
                    for(int intCount2 = 0; intCount2 < documentSize.Length; intCount2++) documentSize[intCount2] = new DocumentSize();

                    for(int intCount2 = 0; intCount2 < intDocumentSizes; intCount2++) {
                        documentSize[intCount2].X = Convert.ToSingle(binaryStream.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        documentSize[intCount2].Y = Convert.ToSingle(binaryStream.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        documentSize[intCount2].Name = binaryStream.ReadString();

                        // Each width and height is clamped to 1..99 after reading. For example, a
                        // stored X of 120 becomes 99, and a Y of 0.5 becomes 1.
                        if(documentSize[intCount2].X > 99) documentSize[intCount2].X = 99;
                        if(documentSize[intCount2].X < 1) documentSize[intCount2].X = 1;
                        if(documentSize[intCount2].Y > 99) documentSize[intCount2].Y = 99;
                        if(documentSize[intCount2].Y < 1) documentSize[intCount2].Y = 1;
                    }

                    if(intVersion <= 14) {
                        // Terms are stored as name and day-count pairs.
                        Int16 intTerms = Convert.ToInt16(binaryStream.ReadString());

                        try {
                            term = null;
                        }
                        catch(Exception) { }

                        term = new Terms[intTerms];
                        for(int intCount2 = 0; intCount2 < term.Length; intCount2++) term[intCount2] = new Terms();

                        for(int intCount2 = 0; intCount2 < intTerms; intCount2++) {
                            term[intCount2].Name = binaryStream.ReadString();
                            term[intCount2].Days = Convert.ToInt16(binaryStream.ReadString());
                        }

                        // This test always holds at this point, because it is nested inside the
                        // same "<= 14" block. Units are read right after terms.
                        if(intVersion <= 14) {
                            Int16 intUnits = Convert.ToInt16(binaryStream.ReadString());
                        
                            try {
                                unit = null;
                            }
                            catch(Exception) { }

                            unit = new Units[intUnits];
                            for(int intCount2 = 0; intCount2 < unit.Length; intCount2++) unit[intCount2] = new Units();
                        
                            for(int intCount2 = 0; intCount2 < intUnits; intCount2++) {
                                unit[intCount2].Name = binaryStream.ReadString();
                                unit[intCount2].Abbreviation = binaryStream.ReadString();
                            }
                        }
                    }

                    // Currencies are read only up to version 13, one step earlier than the
                    // neighbouring blocks. Each entry has twelve fixed values plus optional flags
                    // added in later versions.
                    if(intVersion <= 13) {
                        Int16 intCurrencies = Convert.ToInt16(binaryStream.ReadString());

                        try {
                            currency = null;
                        }
                        catch(Exception) { }

                        currency = new Currencies[intCurrencies];
                        for(int intCount2 = 0; intCount2 < currency.Length; intCount2++) currency[intCount2] = new Currencies();

                        for(int intCount2 = 0; intCount2 < intCurrencies; intCount2++) {
                            currency[intCount2].International = binaryStream.ReadString();
                            currency[intCount2].Name = binaryStream.ReadString();
                            currency[intCount2].Abbreviation = binaryStream.ReadString();
                            // These booleans and doubles are parsed with the current culture,
                            // without the separator replacement used for the document sizes.
                            currency[intCount2].Suffix = Convert.ToBoolean(binaryStream.ReadString());
                            currency[intCount2].Decimals = Convert.ToInt16(binaryStream.ReadString());
                            currency[intCount2].Round = Convert.ToDouble(binaryStream.ReadString());
                            currency[intCount2].Divider = Convert.ToBoolean(binaryStream.ReadString());
                            currency[intCount2].StringDivider = binaryStream.ReadString();
                            currency[intCount2].UseInternational = Convert.ToBoolean(binaryStream.ReadString());
                            currency[intCount2].UseAbbreviation = Convert.ToBoolean(binaryStream.ReadString());
                            currency[intCount2].Ignore = Convert.ToDouble(binaryStream.ReadString());
                            currency[intCount2].Redebit = Convert.ToDouble(binaryStream.ReadString());

                            //Startar 10
                            if(intVersion >= 10) {
                                // A currency entry grows with the file version. Versions 10 and
                                // later add the two rounding-direction flags, and version 11 adds
                                // the default flag. A version 11 to 13 file therefore holds
                                // fifteen values per currency.
                                currency[intCount2].RoundUp = Convert.ToBoolean(binaryStream.ReadString());
                                currency[intCount2].RoundDown = Convert.ToBoolean(binaryStream.ReadString());
                            }

                            //Startar 11
                            if(intVersion >= 11) {
                                currency[intCount2].Default = Convert.ToBoolean(binaryStream.ReadString());
                            }
                        }
                    }

                    // VAT rates, countries and titles are nested in one another. They are read in
                    // this order only when the file is version 14 or older.
                    if(intVersion <= 14) {
                        Int16 intVats = Convert.ToInt16(binaryStream.ReadString());

                        try {
                            vat = null;
                        }
                        catch(Exception) { }

                        vat = new Vats[intVats];
                        for(int intCount2 = 0; intCount2 < vat.Length; intCount2++) vat[intCount2] = new Vats();

                        for(int intCount2 = 0; intCount2 < intVats; intCount2++) {
                            vat[intCount2].Name = binaryStream.ReadString();
                            // The percentage is parsed with the current culture, so a value
                            // written with a different decimal separator than the reader's culture
                            // would fail or be misread.
                            vat[intCount2].Percentage = Convert.ToSingle(binaryStream.ReadString());
                        }

                        if(intVersion <= 14) {
                            Int16 intCountries = Convert.ToInt16(binaryStream.ReadString());

                            try {
                                country = null;
                            }
                            catch(Exception) { }

                            country = new Countries[intCountries];
                            for(int intCount2 = 0; intCount2 < country.Length; intCount2++) country[intCount2] = new Countries();

                            for(int intCount2 = 0; intCount2 < intCountries; intCount2++) {
                                country[intCount2].Name = binaryStream.ReadString();
                                country[intCount2].Currency = binaryStream.ReadString();
                            }

                            if(intVersion <= 14) {
                                Int16 intTitles = Convert.ToInt16(binaryStream.ReadString());

                                try {
                                    title = null;
                                }
                                catch(Exception) { }

                                title = new Titles[intTitles];
                                for(int intCount2 = 0; intCount2 < title.Length; intCount2++) title[intCount2] = new Titles();

                                for(int intCount2 = 0; intCount2 < intTitles; intCount2++) {
                                    title[intCount2].Name = binaryStream.ReadString();
                                }
                            }
                        }
                    }

                    // These four values are read from every version, in the same order
                    // SaveSettings writes them.
                    boolMessageValidate = Convert.ToBoolean(binaryStream.ReadString());
                    boolMessageDelete = Convert.ToBoolean(binaryStream.ReadString());
                    boolMessageHelp = Convert.ToBoolean(binaryStream.ReadString());
                    searchMaxResults = Convert.ToInt16(binaryStream.ReadString());

                    // The numbering, OCR, reminder and standard-discount settings are read only
                    // for versions up to 14. For newer files these fields keep whatever values
                    // they held before the call.
                    if(intVersion <= 14) {
                        minimumOrderNumber = Convert.ToInt32(binaryStream.ReadString());
                        separateOrderNumber = Convert.ToBoolean(binaryStream.ReadString());
                        increamentOrderNumber = Convert.ToInt32(binaryStream.ReadString());
                        minimumTicketNumber = Convert.ToInt32(binaryStream.ReadString());
                        increamentTicketNumber = Convert.ToInt32(binaryStream.ReadString());
                        minimumAgreementNumber = Convert.ToInt32(binaryStream.ReadString());
                        increamentAgreementNumber = Convert.ToInt32(binaryStream.ReadString());
                        minimumCustomerNumber = Convert.ToInt32(binaryStream.ReadString());
                        increamentCustomerNumber = Convert.ToInt32(binaryStream.ReadString());
                        generateCustomerNumber = Convert.ToBoolean(binaryStream.ReadString());
                        minimumBillNumber = Convert.ToInt32(binaryStream.ReadString());
                        increamentBillNumber = Convert.ToInt32(binaryStream.ReadString());
                        minimumCreditBillNumber = Convert.ToInt32(binaryStream.ReadString());
                        increamentCreditBillNumber = Convert.ToInt32(binaryStream.ReadString());
                        minimumFeeNumber = Convert.ToInt32(binaryStream.ReadString());
                        increamentFeeNumber = Convert.ToInt32(binaryStream.ReadString());
                        ocrUse = Convert.ToBoolean(binaryStream.ReadString());
                        ocrCustomerNumber = Convert.ToBoolean(binaryStream.ReadString());
                        ocrBillNumber = Convert.ToBoolean(binaryStream.ReadString());
                        ocrOrganisationNumber = Convert.ToBoolean(binaryStream.ReadString());
                        // The three order values are stored as separate Int16 values after the
                        // three OCR flags.
                        ocrCustomerNumberOrder = Convert.ToInt16(binaryStream.ReadString());
                        ocrBillNumberOrder = Convert.ToInt16(binaryStream.ReadString());
                        ocrOrganisationNumberOrder = Convert.ToInt16(binaryStream.ReadString());
                        maximumOcrNumber = Convert.ToInt16(binaryStream.ReadString());
                        minimumOcrNumber = Convert.ToInt16(binaryStream.ReadString());
                        // Read as a raw string with no conversion.
                        fillOcrNumber = binaryStream.ReadString();
                        maxBillRemind = Convert.ToInt16(binaryStream.ReadString());
                        feeBillRemind = Convert.ToInt16(binaryStream.ReadString());
                        maxOneBillRemind = Convert.ToBoolean(binaryStream.ReadString());
                        boolRebillRees = Convert.ToBoolean(binaryStream.ReadString());
                        boolUpdateFeeDescription = Convert.ToBoolean(binaryStream.ReadString());
                        strUpdateFeeDescription = binaryStream.ReadString();

                        // The discount count precedes the percentages. Each percentage is parsed
                        // with the current culture.
                        Int16 intStandardDiscounts = Convert.ToInt16(binaryStream.ReadString());

                        try {
                            standardDiscount = null;
                        }
                        catch(Exception) { }

                        standardDiscount = new StandardDiscounts[intStandardDiscounts];
                        for(int intCount2 = 0; intCount2 < standardDiscount.Length; intCount2++) standardDiscount[intCount2] = new StandardDiscounts();

                        for(int intCount2 = 0; intCount2 < intStandardDiscounts; intCount2++) {
                            standardDiscount[intCount2].Percent = Convert.ToSingle(binaryStream.ReadString());
                        }
                    }

                    // The file-format block starts here and is present in every version. The
                    // per-document name and path groups below were added in versions 2, 3 and 13.
                    saveFileAuto = Convert.ToBoolean(binaryStream.ReadString());
                    saveFileResolution = Convert.ToInt16(binaryStream.ReadString());
                    saveFileBit = Convert.ToInt16(binaryStream.ReadString());
                    saveFileFormat = binaryStream.ReadString();
                    saveFileTransparent = Convert.ToBoolean(binaryStream.ReadString());
                    saveFileNameBill = binaryStream.ReadString();
                    saveFileNameBillRemind = binaryStream.ReadString();
                    saveFileNameCreditBill = binaryStream.ReadString();
                    saveFilePathBill = binaryStream.ReadString();
                    saveFilePathBillRemind = binaryStream.ReadString();
                    saveFilePathCreditBill = binaryStream.ReadString();

                    //Startar p2
                    if(intVersion >= 2) {
                        // Version 2 adds names and then paths for the customer, agreement and
                        // cancel documents, in that order.
                        saveFileNameDocumentCustomer = binaryStream.ReadString();
                        saveFileNameDocumentAgreement = binaryStream.ReadString();
                        saveFileNameDocumentCancel = binaryStream.ReadString();
                        saveFilePathDocumentCustomer = binaryStream.ReadString();
                        saveFilePathDocumentAgreement = binaryStream.ReadString();
                        saveFilePathDocumentCancel = binaryStream.ReadString();
                    }

                    //Startar p3
                    if(intVersion >= 3) {
                        // Version 3 adds twelve flags: six print-date flags, then six
                        // document-date flags. The document order is bill, reminder, credit bill,
                        // customer, agreement, cancel.
                        saveFileBillPrintDate = Convert.ToBoolean(binaryStream.ReadString());
                        saveFileBillRemindPrintDate = Convert.ToBoolean(binaryStream.ReadString());
                        saveFileCreditBillPrintDate = Convert.ToBoolean(binaryStream.ReadString());
                        saveFileDocumentCustomerPrintDate = Convert.ToBoolean(binaryStream.ReadString());
                        saveFileDocumentAgreementPrintDate = Convert.ToBoolean(binaryStream.ReadString());
                        saveFileDocumentCancelPrintDate = Convert.ToBoolean(binaryStream.ReadString());
                        saveFileBillDocumentDate = Convert.ToBoolean(binaryStream.ReadString());
                        saveFileBillRemindDocumentDate = Convert.ToBoolean(binaryStream.ReadString());
                        saveFileCreditBillDocumentDate = Convert.ToBoolean(binaryStream.ReadString());
                        saveFileDocumentCustomerDocumentDate = Convert.ToBoolean(binaryStream.ReadString());
                        saveFileDocumentAgreementDocumentDate = Convert.ToBoolean(binaryStream.ReadString());
                        saveFileDocumentCancelDocumentDate = Convert.ToBoolean(binaryStream.ReadString());
                    }

                    //Börjar 13
                    if(intVersion >= 13) {
                        // Version 13 appends the offer document's name, path and two date flags at
                        // the end of the file-format block.
                        saveFileNameOffer = binaryStream.ReadString();
                        saveFilePathOffer = binaryStream.ReadString();
                        saveFileOfferPrintDate = Convert.ToBoolean(binaryStream.ReadString());
                        saveFileOfferDocumentDate = Convert.ToBoolean(binaryStream.ReadString()); 
                    }

                    // These six values are read from every version. intUnmarkNewDays must fit in
                    // an Int16.
                    boolOptimizePerformance = Convert.ToBoolean(binaryStream.ReadString());
                    boolAdvancedSearchAuto = Convert.ToBoolean(binaryStream.ReadString());
                    boolAdvancedSearchOpen = Convert.ToBoolean(binaryStream.ReadString());
                    boolUnmarkNewAuto = Convert.ToBoolean(binaryStream.ReadString());
                    boolUnmarkNewDays = Convert.ToBoolean(binaryStream.ReadString());
                    intUnmarkNewDays = Convert.ToInt16(binaryStream.ReadString());

                    //Startar p4
                    if(intVersion >= 4) {
                        // This flag sits between intUnmarkNewDays and maxDropDown in the stream,
                        // so its position depends on the version check.
                        boolIncludeAllSubstrings = Convert.ToBoolean(binaryStream.ReadString());
                    }

                    maxDropDown = Convert.ToInt16(binaryStream.ReadString());
                    fillCustomerComboBoxes = Convert.ToBoolean(binaryStream.ReadString());
                    customerSearchHistory = Convert.ToInt16(binaryStream.ReadString());

                    //Startar p3
                    if(intVersion >= 3) {
                        // This block comes after customerSearchHistory even though it was added in
                        // version 3. The stream position, not the version number, fixes where it
                        // is read.
                        boolInsertDocumentAgreement = Convert.ToBoolean(binaryStream.ReadString());
                        boolInsertDocumentAgreementAsk = Convert.ToBoolean(binaryStream.ReadString());
                        boolInsertDocumentCancel = Convert.ToBoolean(binaryStream.ReadString());
                        boolInsertDocumentCancelAsk = Convert.ToBoolean(binaryStream.ReadString());
                    }

                    //Startar p4
                    if(intVersion >= 4) {
                        // Version 4 adds the PDF metadata, then the six per-document security
                        // flags, then the two password strings, then the encryption flag and the
                        // eight permission flags.
                        pdfTitle = binaryStream.ReadString();
                        pdfAuthor = binaryStream.ReadString();
                        pdfSubject = binaryStream.ReadString();
                        pdfKeywords = binaryStream.ReadString();
                        pdfSecurityBill = Convert.ToBoolean(binaryStream.ReadString());
                        pdfSecurityBillRemind = Convert.ToBoolean(binaryStream.ReadString());
                        pdfSecurityCreditBill = Convert.ToBoolean(binaryStream.ReadString());
                        pdfSecurityDocumentAgreement = Convert.ToBoolean(binaryStream.ReadString());
                        pdfSecurityDocumentCustomer = Convert.ToBoolean(binaryStream.ReadString());
                        pdfSecurityDocumentCancel = Convert.ToBoolean(binaryStream.ReadString());
                        pdfUserPassword = binaryStream.ReadString();
                        pdfOwnerPassword = binaryStream.ReadString();

                        pdfEncrypted40Bit = Convert.ToBoolean(binaryStream.ReadString());
                        pdfPermitAccessibilityExtractContent = Convert.ToBoolean(binaryStream.ReadString());
                        pdfPermitAnnotations = Convert.ToBoolean(binaryStream.ReadString());
                        pdfPermitAssembleDocument = Convert.ToBoolean(binaryStream.ReadString());
                        pdfPermitExtractContent = Convert.ToBoolean(binaryStream.ReadString());
                        pdfPermitFormsFill = Convert.ToBoolean(binaryStream.ReadString());
                        pdfPermitFullQualityPrint = Convert.ToBoolean(binaryStream.ReadString());
                        pdfPermitModifyDocument = Convert.ToBoolean(binaryStream.ReadString());
                        pdfPermitPrint = Convert.ToBoolean(binaryStream.ReadString());
                    }

                    //Startar p6
                    if(intVersion >= 6) {
                        sqlOrderResults = binaryStream.ReadString();

                        // Only "ASC", "DESC" or an empty string are kept. Any other stored text,
                        // such as "asc", is replaced with the empty string.
                        if(sqlOrderResults != "ASC" && sqlOrderResults != "DESC" && sqlOrderResults != "") {
                            sqlOrderResults = "";
                        }
                    }

                    //Startar p7
                    if(intVersion >= 7) {
                        // The e-mail block is spread over versions 7, 9, 16 and 17. A version 8
                        // file carries the six version 7 values but not emailWait or emailMax.
                        emailSmptServer = binaryStream.ReadString();
                        emailPort = binaryStream.ReadString();
                        emailTimeOut = Convert.ToInt16(binaryStream.ReadString());
                        emailPickupDirectoryLocation = binaryStream.ReadString();
                        emailSpecifiedPickupDirectory = Convert.ToBoolean(binaryStream.ReadString());
                        emailFileName = binaryStream.ReadString();
                    }

                    //Startar 9
                    if(intVersion >= 9) {
                        // For files older than 9, these two keep their previous values until the
                        // range checks after the version blocks.
                        emailWait = Convert.ToInt16(binaryStream.ReadString());
                        emailMax = Convert.ToInt16(binaryStream.ReadString());
                    }

                    //Startar p16
                    if(intVersion >= 16) {
                        emailPreventSleepMode = Convert.ToBoolean(binaryStream.ReadString());
                    }

                    //Startar p17
                    if(intVersion >= 17) {
                        // Username and password are stored through EnCryptString in SaveSettings
                        // and are passed through DeCryptString here.
                        emailUsername = DeCryptString(binaryStream.ReadString());
                        emailPassword = DeCryptString(binaryStream.ReadString());
                        emailSsl = Convert.ToBoolean(binaryStream.ReadString());
                    }

                    //Startar p8
                    if(intVersion >= 8) {
                        // The culture name and code page are also what SaveSimplifiedSettings
                        // writes to its separate file.
                        cultureName = binaryStream.ReadString();
                        encodingCodePage = Convert.ToInt32(binaryStream.ReadString());
                    }

                    //Startar 12
                    if(intVersion >= 12) {
                        // Read with Convert.ToInt32, so it can be larger than the Int16 values
                        // around it.
                        intUpdateCurrentListMax = Convert.ToInt32(binaryStream.ReadString());
                    }

                    //Startar p18
                    if(intVersion >= 18) {
                        saveFileNameTextDocument = binaryStream.ReadString();
                        saveFilePathTextDocument = binaryStream.ReadString();
                        saveFileDateTextDocument = Convert.ToBoolean(binaryStream.ReadString());
                    }

                    //Startar p19
                    if(intVersion >= 19) {
                        // Version 19 adds three city-suggestion flags. Older files get the fixed
                        // defaults in the else branch instead of keeping earlier field values.
                        customerSuggestCity = Convert.ToBoolean(binaryStream.ReadString());
                        customerAddCitiesCapital = Convert.ToBoolean(binaryStream.ReadString());
                        customerAddCities = Convert.ToBoolean(binaryStream.ReadString());
                    }
                    else {
                        // Defaults for pre-19 files: suggest the city, but add no cities and apply
                        // no capitalising.
                        customerSuggestCity = true;
                        customerAddCitiesCapital = false;
                        customerAddCities = false;
                    }
                    
                    //Startar p20
                    if(intVersion >= 20) {
                        // Version 20 is the last block and matches the final value written by
                        // SaveSettings.
                        customerSuggestCountry = Convert.ToBoolean(binaryStream.ReadString());
                    }
                    else {
                        // Pre-20 files default to suggesting the country.
                        customerSuggestCountry = true;
                    }

                    //Begränsa timeOut för e-post
                    if(emailTimeOut < 1 || emailTimeOut > 9999) emailTimeOut = 1;

                    //Begränsa emailWait för e-post
                    if(emailWait < 1 || emailWait > 9999) emailWait = 1;

                    //Begränsa emailMax för e-post
                    if(emailMax < 1 || emailMax > 9999) emailMax = 1;

                    // The three e-mail checks above run for every version. Out-of-range values
                    // fall to 1, not to the nearest limit: an emailTimeOut of 0 becomes 1, and
                    // 10000 also becomes 1.
                    fileStream.Close();

                    // Restores the title only on success. The finally still runs ProcessStop after
                    // this return.
                    this.Text = strThis; //Lägg tillbaka text utan info om att sökning pågår
                    
                    return true;
                }
                catch(Exception x) {
                    // fileStream may be null if the constructor threw. The resulting exception is
                    // discarded so that the retry logic below still runs.
                    try {
                        fileStream.Close();
                    }
                    catch(Exception) { }

                    // Only a missing file ends the loop early. A missing directory raises
                    // DirectoryNotFoundException, which is not a FileNotFoundException, so it is
                    // retried until the attempts run out.
                    if(x is FileNotFoundException) {
                        return false;
                    }
                    else {
                        // The wait gives another holder of the file time to release it before the
                        // next attempt.
                        Thread.Sleep((int)timeBetweenSaveLoad);
                    }
                }
                finally {
                    // Runs on every exit from the try, including each failed attempt.
                    // ProcessStart, by contrast, was called only once before the loop.
                    ProcessStop(); //Avbryt laddning
                }
            }

            this.Text = strThis; //Lägg tillbaka text utan info om att sökning pågår
            // Reached only when every attempt failed with something other than a missing file.
            return false; //Indikera att standardvärden ska användas
        }

            #region EE_Simple.exe - Cykla inställningar - Språk i EE och språk i Excel-filer (uppdatering/import/export)

        /// <summary>
        /// Writes a small file holding just the version tag, the culture name and the code page, in
        /// the same string form used by SaveSettings. Returns false after maxSaveAttempts failures.
        /// </summary>
        private bool SaveSimplifiedSettings() {
            // Declared outside the loop, so the cleanup after the loop can reach the last stream
            // opened.
            FileStream fileStream = null;

            for(int intCount = 0; intCount < maxSaveAttempts; intCount++) {
                try {
                    // FileMode.Create truncates an existing file, so each attempt rewrites it from
                    // scratch.
                    fileStream = new FileStream(binDirectory + "EEset_Simple.bin", FileMode.Create);
                    BinaryWriter binaryStream = new BinaryWriter(fileStream);

                    //-----------------------------------------
                    //Skriv information till filen - Version
                    binaryStream.Write("Settings20");

                    //-----------------------------------------
                    //Skriv information till filen - Språk
                    binaryStream.Write(cultureName);
                    // The code page is stored as text, matching the Convert.ToInt32 read in
                    // LoadSettings.
                    binaryStream.Write(encodingCodePage.ToString());

                    fileStream.Close();

                    return true;
                }
                catch(Exception) {
                    try {
                        fileStream.Close();
                    }
                    catch(Exception) {

                    }
                    // Waits before the next attempt. Unlike SaveSettings, this method does not
                    // change the window title while retrying.
                    Thread.Sleep((int)timeBetweenSaveLoad);
                }
            }

            // If no attempt ever opened the file, fileStream is null. The exception from Close is
            // swallowed.
            try {
                fileStream.Close();
            }
            catch(Exception) {

            }
            return false;
        }
            #endregion
            #endregion

            #region Spara

        /// <summary>
        /// Writes every current-format setting to EEset.bin under tag "Settings20". The fields go
        /// in exactly the order LoadSettings reads them for version 20. Blocks that LoadSettings
        /// reads only for versions 13 or 14 and below are not written. Any new field must be
        /// appended at the end here and in LoadSettings, behind a new version tag used by both.
        /// </summary>
        private bool SaveSettings() {
            // The original title is kept so that the retry suffix added in the catch can be
            // removed afterwards.
            string strThis = this.Text.ToString(); //Spara text utan info om att sparande pågår
            FileStream fileStream = null;

            for(int intCount = 0; intCount < maxSaveAttempts; intCount++) {
                try {
                    // FileMode.Create truncates, so a failed attempt leaves a partial file until a
                    // later attempt overwrites it.
                    fileStream = new FileStream(binDirectory + "EEset.bin", FileMode.Create);
                    BinaryWriter binaryStream = new BinaryWriter(fileStream);

                    //-----------------------------------------
                    //Skriv information till filen - Version
                    binaryStream.Write("Settings20");

                    //-----------------------------------------
                    //Skriv information till filen - Skrivare
                    binaryStream.Write(documentSize.Length.ToString());
                    // ToString uses the current culture, so this may be written as "37,8" or
                    // "37.8". LoadSettings accepts either form.
                    binaryStream.Write(floatPixelPerCm.ToString());
                    // The count written just above must equal the number of entries written here,
                    // because LoadSettings sizes its array from that count.
                    for(int intCount2 = 0; intCount2 < documentSize.Length; intCount2++) {
                        binaryStream.Write(documentSize[intCount2].X.ToString());
                        binaryStream.Write(documentSize[intCount2].Y.ToString());
                        binaryStream.Write(documentSize[intCount2].Name);
                    }
                    
                    //-----------------------------------------
                    //Skriv information till filen - Indatabegränsningar och varningar
                    binaryStream.Write(boolMessageValidate.ToString());
                    binaryStream.Write(boolMessageDelete.ToString());
                    binaryStream.Write(boolMessageHelp.ToString());
                    binaryStream.Write(searchMaxResults.ToString());
                    
                    //-----------------------------------------
                    //Skriv information till filen - Filformat
                    binaryStream.Write(saveFileAuto.ToString());
                    binaryStream.Write(saveFileResolution.ToString());
                    binaryStream.Write(saveFileBit.ToString());
                    binaryStream.Write(saveFileFormat);
                    binaryStream.Write(saveFileTransparent.ToString());
                    binaryStream.Write(saveFileNameBill);
                    binaryStream.Write(saveFileNameBillRemind);
                    binaryStream.Write(saveFileNameCreditBill);
                    binaryStream.Write(saveFilePathBill);
                    binaryStream.Write(saveFilePathBillRemind);
                    binaryStream.Write(saveFilePathCreditBill);
                    binaryStream.Write(saveFileNameDocumentCustomer);
                    binaryStream.Write(saveFileNameDocumentAgreement);
                    binaryStream.Write(saveFileNameDocumentCancel);
                    binaryStream.Write(saveFilePathDocumentCustomer);
                    binaryStream.Write(saveFilePathDocumentAgreement);
                    binaryStream.Write(saveFilePathDocumentCancel);
                    binaryStream.Write(saveFileBillPrintDate.ToString());
                    binaryStream.Write(saveFileBillRemindPrintDate.ToString());
                    binaryStream.Write(saveFileCreditBillPrintDate.ToString());
                    binaryStream.Write(saveFileDocumentCustomerPrintDate.ToString());
                    binaryStream.Write(saveFileDocumentAgreementPrintDate.ToString());
                    binaryStream.Write(saveFileDocumentCancelPrintDate.ToString());
                    binaryStream.Write(saveFileBillDocumentDate.ToString());
                    binaryStream.Write(saveFileBillRemindDocumentDate.ToString());
                    binaryStream.Write(saveFileCreditBillDocumentDate.ToString());
                    binaryStream.Write(saveFileDocumentCustomerDocumentDate.ToString());
                    binaryStream.Write(saveFileDocumentAgreementDocumentDate.ToString());
                    binaryStream.Write(saveFileDocumentCancelDocumentDate.ToString());
                    binaryStream.Write(saveFileNameOffer);
                    binaryStream.Write(saveFilePathOffer);
                    binaryStream.Write(saveFileOfferPrintDate.ToString());
                    binaryStream.Write(saveFileOfferDocumentDate.ToString());
                    
                    //-----------------------------------------
                    //Skriv information till filen - Övrigt
                    binaryStream.Write(boolOptimizePerformance.ToString());
                    binaryStream.Write(boolAdvancedSearchAuto.ToString());
                    binaryStream.Write(boolAdvancedSearchOpen.ToString());
                    binaryStream.Write(boolUnmarkNewAuto.ToString());
                    binaryStream.Write(boolUnmarkNewDays.ToString());
                    binaryStream.Write(intUnmarkNewDays.ToString());
                    binaryStream.Write(boolIncludeAllSubstrings.ToString());
                    binaryStream.Write(maxDropDown.ToString());
                    binaryStream.Write(fillCustomerComboBoxes.ToString());
                    binaryStream.Write(customerSearchHistory.ToString());
                    binaryStream.Write(boolInsertDocumentAgreement.ToString());
                    binaryStream.Write(boolInsertDocumentAgreementAsk.ToString());
                    binaryStream.Write(boolInsertDocumentCancel.ToString());
                    binaryStream.Write(boolInsertDocumentCancelAsk.ToString());
                    
                    //-----------------------------------------
                    //Skriv info till filen - PDF
                    binaryStream.Write(pdfTitle);
                    binaryStream.Write(pdfAuthor);
                    binaryStream.Write(pdfSubject);
                    binaryStream.Write(pdfKeywords);
                    binaryStream.Write(pdfSecurityBill.ToString());
                    binaryStream.Write(pdfSecurityBillRemind.ToString());
                    binaryStream.Write(pdfSecurityCreditBill.ToString());
                    binaryStream.Write(pdfSecurityDocumentAgreement.ToString());
                    binaryStream.Write(pdfSecurityDocumentCustomer.ToString());
                    binaryStream.Write(pdfSecurityDocumentCancel.ToString());
                    binaryStream.Write(pdfUserPassword);
                    binaryStream.Write(pdfOwnerPassword);

                    binaryStream.Write(pdfEncrypted40Bit.ToString());
                    binaryStream.Write(pdfPermitAccessibilityExtractContent.ToString());
                    binaryStream.Write(pdfPermitAnnotations.ToString());
                    binaryStream.Write(pdfPermitAssembleDocument.ToString());
                    binaryStream.Write(pdfPermitExtractContent.ToString());
                    binaryStream.Write(pdfPermitFormsFill.ToString());
                    binaryStream.Write(pdfPermitFullQualityPrint.ToString());
                    binaryStream.Write(pdfPermitModifyDocument.ToString());
                    binaryStream.Write(pdfPermitPrint.ToString());

                    // Written right after the PDF block. LoadSettings accepts only "ASC", "DESC"
                    // or an empty string here.
                    binaryStream.Write(sqlOrderResults);

                    //-----------------------------------------
                    //Skriv information till filen - E-post
                    binaryStream.Write(emailSmptServer);
                    binaryStream.Write(emailPort);
                    binaryStream.Write(emailTimeOut.ToString());
                    binaryStream.Write(emailPickupDirectoryLocation);
                    binaryStream.Write(emailSpecifiedPickupDirectory.ToString());
                    binaryStream.Write(emailFileName);
                    binaryStream.Write(emailWait.ToString());
                    binaryStream.Write(emailMax.ToString());
                    binaryStream.Write(emailPreventSleepMode.ToString());
                    // These go through EnCryptString, and LoadSettings reverses this with
                    // DeCryptString.
                    binaryStream.Write(EnCryptString(emailUsername));
                    binaryStream.Write(EnCryptString(emailPassword));
                    binaryStream.Write(emailSsl.ToString());

                    //-----------------------------------------
                    //Skriv information till filen - Språk
                    binaryStream.Write(cultureName);
                    // Culture and code page follow the e-mail block here, as the version 8 block
                    // does in the reader.
                    binaryStream.Write(encodingCodePage.ToString());

                    //-----------------------------------------
                    //Skriv information till filen - Max i aktuell lista
                    binaryStream.Write(intUpdateCurrentListMax.ToString());

                    //Rubrik, sökväg och datum för textfilen
                    binaryStream.Write(saveFileNameTextDocument);
                    // The three text-document values correspond to the version 18 block.
                    binaryStream.Write(saveFilePathTextDocument);
                    binaryStream.Write(saveFileDateTextDocument.ToString());

                    //Autofyll ort via postnummer
                    binaryStream.Write(customerSuggestCity.ToString());
                    binaryStream.Write(customerAddCitiesCapital.ToString());
                    binaryStream.Write(customerAddCities.ToString());

                    //Autofyll land via array eller ort
                    binaryStream.Write(customerSuggestCountry.ToString());

                    // Closing the underlying stream writes the data to the file before success is
                    // reported.
                    fileStream.Close();

                    this.Text = strThis; //Lägg tillbaka text utan info om att sparande pågår

                    return true;
                }
                catch(Exception) {
                    // fileStream may still be null or be a stream from this failed attempt. Either
                    // way, the error from closing it is ignored.
                    try {
                        fileStream.Close();
                    }
                    catch(Exception) {

                    }

                    // Between retries the title shows that saving is in progress. It is reset from
                    // strThis on success or after the last attempt.
                    this.Text = strThis + " (Sparar Inställningar...)"; //Visa info om att sparande pågår

                    // Waits so that whatever held the file can release it before the file is
                    // recreated.
                    Thread.Sleep((int)timeBetweenSaveLoad);
                }
            }

            // Cleanup after all attempts failed. If no attempt opened the file, the null stream's
            // exception is swallowed.
            try {
                fileStream.Close();
            }
            catch(Exception) {

            }

            // Removes the retry suffix that the catch may have added.
            this.Text = strThis; //Lägg tillbaka text utan info om att sparande pågår

            // The caller gets false after maxSaveAttempts failures. The file may be missing or
            // only partly written at this point.
            return false; //Indikera ett problem
        }
            #endregion
    }
}
