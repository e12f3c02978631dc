/*
 * Saves the form's settings as a series of strings written with BinaryWriter.Write(string) and
 * reads them back with BinaryReader.ReadString, so every number and flag is stored as text and
 * converted on load. SaveSettings writes a version tag and then the current field values in one
 * fixed order. LoadSettings reads them back in that same order, using the number in the tag to
 * include or skip blocks that belong only to certain format versions. SaveSimplifiedSettings
 * writes only the culture name and code page to a second file under the same tag. Each method
 * retries failed file access up to a configured count, sleeping timeBetweenSaveLoad between
 * attempts, and puts back the window title it captured before returning.
 */
using System;

namespace Ekonomi
{
    /// <summary>
    /// Klass som innehåller metoden för att ladda och spara inställningar i filen EEset.bin
    /// </summary>
    public partial class VerificationExport : System.Windows.Forms.Form
    {
        /// <summary>
        /// Läs in samtliga parameterar i filen EEset.bin i informationsutrymmet
        /// </summary>
        bool LoadSettings()
        {
            // localIpAddress is refreshed before any file access, so it is set even when loading
            // later fails or EEset.bin does not exist.
            localIpAddress = GetInformationIpAddress();
            // The window title is captured here and written back on both the success path and the
            // give-up path below.
            string strText = this.Text;
            // ProcessStart is called once before the loop, while the finally block calls
            // ProcessStop after every attempt, including an attempt that returns.
            ProcessStart();

            // Declared outside the loop so the catch block can close the stream the current
            // attempt opened; it is still null if the first open fails.
            System.IO.FileStream myStream = null;
            // Each attempt reopens the file and reads from its start, so fields set by a failed
            // partial read are overwritten by the next attempt. The loop body never runs when
            // maxLoadAttempts is zero or less.
            for (int i = 0; i < maxLoadAttempts; i++)
            {
                try
                {
                    // Öppna filen med inställningarna
                    myStream = new System.IO.FileStream(binDirectory + "EEset.bin", System.IO.FileMode.Open, System.IO.FileAccess.Read);

                    // Skapa en variabel som gör det lättare att läsa inställningarna
                    System.IO.BinaryReader dataFromStream = new System.IO.BinaryReader(myStream);

                    // Läste in inställningar...
                    string strVersion = dataFromStream.ReadString();
                    // The version stays 0 when the tag is neither 9 nor 10 characters long, so
                    // every <= 14 and <= 13 block below applies and the file is read in the oldest
                    // layout.
                    int intStreamVersion = 0;
                    // The tag has eight characters before the number: "Settings9" gives
                    // Substring(8,1) = "9" and version 9, and "Settings20" gives Substring(8,2) =
                    // "20" and version 20. Non-digits make Convert.ToInt16 throw, which sends the
                    // attempt to the retry catch.
                    if (strVersion.Length == 9)
                        intStreamVersion = Convert.ToInt16(strVersion.Substring(8, 1));
                    else if (strVersion.Length == 10)
                        intStreamVersion = Convert.ToInt16(strVersion.Substring(8, 2));

                    // Blocks guarded by <= 14 hold data that only older files contain, and
                    // SaveSettings does not write it. For a version 20 file these blocks must be
                    // skipped, or every later ReadString would read the wrong field. Price groups
                    // are always five entries, and no count is stored for them.
                    if (intStreamVersion <= 14)
                    {
                        priceGroup = null;
                        // The old array is replaced rather than merged, so the file defines the
                        // whole set of price groups.
                        priceGroup = new PriceGroup[5];
                        for (int z = 0; z < priceGroup.Length; z++)
                        { priceGroup[z] = new PriceGroup(); }
                        for (int z = 0; z <= priceGroup.Length - 1; z++)
                        {
                            priceGroup[z].Name = dataFromStream.ReadString();
                        }
                    }

                    // The count comes before the pixel-per-cm value and the sizes, the same order
                    // SaveSettings writes them in. A count of 0 gives an empty array and no size
                    // reads.
                    Int16 intDocumentSizes = Convert.ToInt16(dataFromStream.ReadString());
                    // SaveSettings writes floats with the current culture's ToString, so a comma
                    // decimal separator is turned into a point before parsing with the invariant
                    // culture. For example, "37,8" and "37.8" both give 37.8.
                    floatPixelPerCm = Convert.ToSingle(dataFromStream.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                    documentSize = null;
                    documentSize = new DocumentSize[intDocumentSizes];
                    // Every slot is constructed first so the read loop below can set properties
                    // directly.
                    for (int z = 0; z < documentSize.Length; z++)
                    { documentSize[z] = new DocumentSize(); }
                    for (int z = 0; z <= intDocumentSizes - 1; z++)
                    {
                        documentSize[z].X = Convert.ToSingle(dataFromStream.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        documentSize[z].Y = Convert.ToSingle(dataFromStream.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        documentSize[z].Name = dataFromStream.ReadString();
                        // Both dimensions are clamped to 1..99 after reading: a stored X of 120
                        // becomes 99, and a Y of "0,5" parses to 0.5 and becomes 1. The clamp
                        // applies only on load; SaveSettings writes whatever values the array
                        // holds.
                        if (documentSize[z].X > 99)
                            documentSize[z].X = 99;
                        if (documentSize[z].X < 1)
                            documentSize[z].X = 1;
                        if (documentSize[z].Y > 99)
                            documentSize[z].Y = 99;
                        if (documentSize[z].Y < 1)
                            documentSize[z].Y = 1;
                    }

                    // Terms, and inside them units, are read only from files of version 14 or
                    // older, each as a count followed by that many records.
                    if (intStreamVersion <= 14)
                    {
                        Int16 intTerms = Convert.ToInt16(dataFromStream.ReadString());
                        term = null;
                        term = new Terms[intTerms];
                        for (int z = 0; z < term.Length; z++)
                        { term[z] = new Terms(); }
                        for (int z = 0; z <= intTerms - 1; z++)
                        {
                            term[z].Name = dataFromStream.ReadString();
                            // Days is parsed as Int16, so a stored value outside that range throws
                            // and the attempt is retried.
                            term[z].Days = Convert.ToInt16(dataFromStream.ReadString());
                        }

                        if (intStreamVersion <= 14)
                        {
                            Int16 intUnits = Convert.ToInt16(dataFromStream.ReadString());
                            unit = null;
                            unit = new Units[intUnits];
                            for (int z = 0; z < unit.Length; z++)
                            { unit[z] = new Units(); }
                            for (int z = 0; z <= intUnits - 1; z++)
                            {
                                unit[z].Name = dataFromStream.ReadString();
                                unit[z].Abbreviation = dataFromStream.ReadString();
                            }
                        }
                    }

                    // Currencies are read only up to version 13, and each record grows with the
                    // file version. A version 9 file has 12 strings per currency, version 10 adds
                    // RoundUp and RoundDown for 14, and versions 11 to 13 add Default for 15.
                    if (intStreamVersion <= 13)
                    {
                        Int16 intCurrencies = Convert.ToInt16(dataFromStream.ReadString());
                        currency = null;
                        currency = new Currencies[intCurrencies];
                        for (int z = 0; z < currency.Length; z++)
                        { currency[z] = new Currencies(); }
                        for (int z = 0; z <= intCurrencies - 1; z++)
                        {
                            currency[z].International = dataFromStream.ReadString();
                            currency[z].Name = dataFromStream.ReadString();
                            currency[z].Abbreviation = dataFromStream.ReadString();
                            currency[z].Suffix = Convert.ToBoolean(dataFromStream.ReadString());
                            currency[z].Decimals = Convert.ToInt16(dataFromStream.ReadString());
                            currency[z].Round = Convert.ToDouble(dataFromStream.ReadString());
                            currency[z].Divider = Convert.ToBoolean(dataFromStream.ReadString());
                            currency[z].StringDivider = dataFromStream.ReadString();
                            currency[z].UseInternational = Convert.ToBoolean(dataFromStream.ReadString());
                            currency[z].UseAbbreviation = Convert.ToBoolean(dataFromStream.ReadString());
                            currency[z].Ignore = Convert.ToDouble(dataFromStream.ReadString());
                            currency[z].Redebit = Convert.ToDouble(dataFromStream.ReadString());
                            if (intStreamVersion >= 10)
                            {
                                currency[z].RoundUp = Convert.ToBoolean(dataFromStream.ReadString());
                                currency[z].RoundDown = Convert.ToBoolean(dataFromStream.ReadString());
                            }
                            if (intStreamVersion >= 11)
                            {
                                currency[z].Default = Convert.ToBoolean(dataFromStream.ReadString());
                            }
                        }
                    }

                    // VAT rates, then countries, then titles are nested in that order, each stored
                    // as a count followed by its records. Only files of version 14 or older
                    // contain them.
                    if (intStreamVersion <= 14)
                    {
                        Int16 intVats = Convert.ToInt16(dataFromStream.ReadString());
                        vat = null;
                        vat = new Vats[intVats];
                        for (int z = 0; z < vat.Length; z++)
                        { vat[z] = new Vats(); }
                        for (int z = 0; z <= intVats - 1; z++)
                        {
                            vat[z].Name = dataFromStream.ReadString();
                            // Percentage is parsed with the current culture, the same way as the
                            // currency doubles.
                            vat[z].Percentage = Convert.ToSingle(dataFromStream.ReadString());
                        }

                        if (intStreamVersion <= 14)
                        {
                            Int16 intCountries = Convert.ToInt16(dataFromStream.ReadString());
                            country = null;
                            country = new Countries[intCountries];
                            for (int z = 0; z < country.Length; z++)
                            { country[z] = new Countries(); }
                            for (int z = 0; z <= intCountries - 1; z++)
                            {
                                country[z].Name = dataFromStream.ReadString();
                                country[z].Currency = dataFromStream.ReadString();
                            }

                            if (intStreamVersion <= 14)
                            {
                                Int16 intTitles = Convert.ToInt16(dataFromStream.ReadString());
                                title = null;
                                title = new Titles[intTitles];
                                for (int z = 0; z < title.Length; z++)
                                { title[z] = new Titles(); }
                                for (int z = 0; z <= intTitles - 1; z++)
                                {
                                    title[z].Name = dataFromStream.ReadString();
                                }
                            }
                        }
                    }

                    // These four values are read for every version. In a version 20 file they
                    // follow the document sizes directly, because the old-layout blocks in between
                    // are absent.
                    boolMessageValidate = Convert.ToBoolean(dataFromStream.ReadString());
                    boolMessageDelete = Convert.ToBoolean(dataFromStream.ReadString());
                    boolMessageHelp = Convert.ToBoolean(dataFromStream.ReadString());
                    searchMaxResults = Convert.ToInt16(dataFromStream.ReadString());

                    // Numbering ranges, OCR options, reminder settings and standard discounts form
                    // the last old-layout block. SaveSettings writes none of it, so when a current
                    // file is loaded these fields keep the values they already had.
                    if (intStreamVersion <= 14)
                    {
                        minimumOrderNumber = Convert.ToInt32(dataFromStream.ReadString());
                        separateOrderNumber = Convert.ToBoolean(dataFromStream.ReadString());
                        increamentOrderNumber = Convert.ToInt32(dataFromStream.ReadString());

                        minimumTicketNumber = Convert.ToInt32(dataFromStream.ReadString());
                        increamentTicketNumber = Convert.ToInt32(dataFromStream.ReadString());

                        minimumAgreementNumber = Convert.ToInt32(dataFromStream.ReadString());
                        increamentAgreementNumber = Convert.ToInt32(dataFromStream.ReadString());

                        minimumCustomerNumber = Convert.ToInt32(dataFromStream.ReadString());
                        increamentCustomerNumber = Convert.ToInt32(dataFromStream.ReadString());
                        generateCustomerNumber = Convert.ToBoolean(dataFromStream.ReadString());

                        minimumBillNumber = Convert.ToInt32(dataFromStream.ReadString());
                        increamentBillNumber = Convert.ToInt32(dataFromStream.ReadString());

                        minimumCreditBillNumber = Convert.ToInt32(dataFromStream.ReadString());
                        increamentCreditBillNumber = Convert.ToInt32(dataFromStream.ReadString());

                        minimumFeeNumber = Convert.ToInt32(dataFromStream.ReadString());
                        increamentFeeNumber = Convert.ToInt32(dataFromStream.ReadString());

                        ocrUse = Convert.ToBoolean(dataFromStream.ReadString());
                        ocrCustomerNumber = Convert.ToBoolean(dataFromStream.ReadString());
                        ocrBillNumber = Convert.ToBoolean(dataFromStream.ReadString());
                        ocrOrganisationNumber = Convert.ToBoolean(dataFromStream.ReadString());
                        // The three order values and the OCR length limits are parsed as Int16,
                        // and unlike the e-mail values below they are not range-checked here.
                        ocrCustomerNumberOrder = Convert.ToInt16(dataFromStream.ReadString());
                        ocrBillNumberOrder = Convert.ToInt16(dataFromStream.ReadString());
                        ocrOrganisationNumberOrder = Convert.ToInt16(dataFromStream.ReadString());
                        maximumOcrNumber = Convert.ToInt16(dataFromStream.ReadString());
                        minimumOcrNumber = Convert.ToInt16(dataFromStream.ReadString());
                        fillOcrNumber = dataFromStream.ReadString();

                        maxBillRemind = Convert.ToInt16(dataFromStream.ReadString());
                        feeBillRemind = Convert.ToInt16(dataFromStream.ReadString());
                        maxOneBillRemind = Convert.ToBoolean(dataFromStream.ReadString());
                        boolRebillRees = Convert.ToBoolean(dataFromStream.ReadString());
                        boolUpdateFeeDescription = Convert.ToBoolean(dataFromStream.ReadString());
                        strUpdateFeeDescription = dataFromStream.ReadString();

                        // Standard discounts are stored as a count followed by one percentage per
                        // entry.
                        Int16 intStandardDiscounts = Convert.ToInt16(dataFromStream.ReadString());
                        standardDiscount = null;
                        standardDiscount = new StandardDiscounts[intStandardDiscounts];
                        for (int z = 0; z < standardDiscount.Length; z++)
                        { standardDiscount[z] = new StandardDiscounts(); }
                        for (int z = 0; z <= intStandardDiscounts - 1; z++)
                        {
                            standardDiscount[z].Percent = Convert.ToSingle(dataFromStream.ReadString());
                        }
                    }

                    // From here on the fields are present in current files. A block gated by >= N
                    // is read only from files of version N or newer; for older files those fields
                    // keep their prior values unless an else branch sets a default.
                    saveFileAuto = Convert.ToBoolean(dataFromStream.ReadString());
                    saveFileResolution = Convert.ToInt16(dataFromStream.ReadString());
                    saveFileBit = Convert.ToInt16(dataFromStream.ReadString());
                    saveFileFormat = dataFromStream.ReadString();
                    saveFileTransparent = Convert.ToBoolean(dataFromStream.ReadString());

                    saveFileNameBill = dataFromStream.ReadString();
                    saveFileNameBillRemind = dataFromStream.ReadString();
                    saveFileNameCreditBill = dataFromStream.ReadString();
                    saveFilePathBill = dataFromStream.ReadString();
                    saveFilePathBillRemind = dataFromStream.ReadString();
                    saveFilePathCreditBill = dataFromStream.ReadString();

                    // Document names come first in the order customer, agreement, cancel, then
                    // their paths in the same order, matching SaveSettings.
                    if (intStreamVersion >= 2)
                    {
                        saveFileNameDocumentCustomer = dataFromStream.ReadString();
                        saveFileNameDocumentAgreement = dataFromStream.ReadString();
                        saveFileNameDocumentCancel = dataFromStream.ReadString();
                        saveFilePathDocumentCustomer = dataFromStream.ReadString();
                        saveFilePathDocumentAgreement = dataFromStream.ReadString();
                        saveFilePathDocumentCancel = dataFromStream.ReadString();
                    }
                    // Six print-date flags come first and then six document-date flags, each group
                    // ordered bill, reminder, credit bill, customer, agreement, cancel.
                    if (intStreamVersion >= 3)
                    {
                        saveFileBillPrintDate = Convert.ToBoolean(dataFromStream.ReadString());
                        saveFileBillRemindPrintDate = Convert.ToBoolean(dataFromStream.ReadString());
                        saveFileCreditBillPrintDate = Convert.ToBoolean(dataFromStream.ReadString());
                        saveFileDocumentCustomerPrintDate = Convert.ToBoolean(dataFromStream.ReadString());
                        saveFileDocumentAgreementPrintDate = Convert.ToBoolean(dataFromStream.ReadString());
                        saveFileDocumentCancelPrintDate = Convert.ToBoolean(dataFromStream.ReadString());

                        saveFileBillDocumentDate = Convert.ToBoolean(dataFromStream.ReadString());
                        saveFileBillRemindDocumentDate = Convert.ToBoolean(dataFromStream.ReadString());
                        saveFileCreditBillDocumentDate = Convert.ToBoolean(dataFromStream.ReadString());
                        saveFileDocumentCustomerDocumentDate = Convert.ToBoolean(dataFromStream.ReadString());
                        saveFileDocumentAgreementDocumentDate = Convert.ToBoolean(dataFromStream.ReadString());
                        saveFileDocumentCancelDocumentDate = Convert.ToBoolean(dataFromStream.ReadString());
                    }

                    // The offer fields follow the version 3 date flags directly, in the order
                    // SaveSettings writes them.
                    if (intStreamVersion >= 13)
                    {
                        // Offer document
                        saveFileNameOffer = dataFromStream.ReadString();
                        saveFilePathOffer = dataFromStream.ReadString();
                        saveFileOfferPrintDate = Convert.ToBoolean(dataFromStream.ReadString());
                        saveFileOfferDocumentDate = Convert.ToBoolean(dataFromStream.ReadString());
                    }

                    // These six values are read for every version and come directly after the
                    // document date settings.
                    boolOptimizePerformance = Convert.ToBoolean(dataFromStream.ReadString());
                    boolAdvancedSearchAuto = Convert.ToBoolean(dataFromStream.ReadString());
                    boolAdvancedSearchOpen = Convert.ToBoolean(dataFromStream.ReadString());
                    boolUnmarkNewAuto = Convert.ToBoolean(dataFromStream.ReadString());
                    boolUnmarkNewDays = Convert.ToBoolean(dataFromStream.ReadString());
                    intUnmarkNewDays = Convert.ToInt16(dataFromStream.ReadString());

                    // boolIncludeAllSubstrings sits between intUnmarkNewDays and maxDropDown in
                    // the file even though its version gate differs from its neighbours.
                    if (intStreamVersion >= 4)
                    {
                        boolIncludeAllSubstrings = Convert.ToBoolean(dataFromStream.ReadString());
                    }

                    maxDropDown = Convert.ToInt16(dataFromStream.ReadString());
                    fillCustomerComboBoxes = Convert.ToBoolean(dataFromStream.ReadString());
                    customerSearchHistory = Convert.ToInt16(dataFromStream.ReadString());

                    // The version 3 insert flags come after customerSearchHistory, so position in
                    // the file, not version number, decides the read order.
                    if (intStreamVersion >= 3)
                    {
                        boolInsertDocumentAgreement = Convert.ToBoolean(dataFromStream.ReadString());
                        boolInsertDocumentAgreementAsk = Convert.ToBoolean(dataFromStream.ReadString());
                        boolInsertDocumentCancel = Convert.ToBoolean(dataFromStream.ReadString());
                        boolInsertDocumentCancelAsk = Convert.ToBoolean(dataFromStream.ReadString());
                    }

                    // PDF metadata comes first, then the per-document security flags, then the
                    // passwords and permission flags, matching SaveSettings.
                    if (intStreamVersion >= 4)
                    {
                        pdfTitle = dataFromStream.ReadString();
                        pdfAuthor = dataFromStream.ReadString();
                        pdfSubject = dataFromStream.ReadString();
                        pdfKeywords = dataFromStream.ReadString();

                        pdfSecurityBill = Convert.ToBoolean(dataFromStream.ReadString());
                        pdfSecurityBillRemind = Convert.ToBoolean(dataFromStream.ReadString());
                        pdfSecurityCreditBill = Convert.ToBoolean(dataFromStream.ReadString());
                        pdfSecurityDocumentAgreement = Convert.ToBoolean(dataFromStream.ReadString());
                        pdfSecurityDocumentCustomer = Convert.ToBoolean(dataFromStream.ReadString());
                        pdfSecurityDocumentCancel = Convert.ToBoolean(dataFromStream.ReadString());

                        pdfUserPassword = dataFromStream.ReadString();
                        pdfOwnerPassword = dataFromStream.ReadString();
                        pdfEncrypted40Bit = Convert.ToBoolean(dataFromStream.ReadString());
                        pdfPermitAccessibilityExtractContent = Convert.ToBoolean(dataFromStream.ReadString());
                        pdfPermitAnnotations = Convert.ToBoolean(dataFromStream.ReadString());
                        pdfPermitAssembleDocument = Convert.ToBoolean(dataFromStream.ReadString());
                        pdfPermitExtractContent = Convert.ToBoolean(dataFromStream.ReadString());
                        pdfPermitFormsFill = Convert.ToBoolean(dataFromStream.ReadString());
                        pdfPermitFullQualityPrint = Convert.ToBoolean(dataFromStream.ReadString());
                        pdfPermitModifyDocument = Convert.ToBoolean(dataFromStream.ReadString());
                        pdfPermitPrint = Convert.ToBoolean(dataFromStream.ReadString());
                    }

                    // Only "ASC", "DESC" or an empty string is kept. Anything else becomes empty,
                    // including "asc", because the comparisons are case-sensitive.
                    if (intStreamVersion >= 6)
                    {
                        string s = dataFromStream.ReadString();
                        sqlOrderResults = s;
                        if (s != "ASC" && sqlOrderResults != "DESC" && sqlOrderResults != "")
                            sqlOrderResults = "";
                    }

                    // E-mail server settings; emailTimeOut is range-checked after all reads.
                    if (intStreamVersion >= 7)
                    {
                        emailSmptServer = dataFromStream.ReadString();
                        emailPort = dataFromStream.ReadString();
                        emailTimeOut = Convert.ToInt16(dataFromStream.ReadString());
                        emailPickupDirectoryLocation = dataFromStream.ReadString();
                        emailSpecifiedPickupDirectory = Convert.ToBoolean(dataFromStream.ReadString());
                        emailFileName = dataFromStream.ReadString();
                    }

                    if (intStreamVersion >= 9)
                    {
                        emailWait = Convert.ToInt16(dataFromStream.ReadString());
                        emailMax = Convert.ToInt16(dataFromStream.ReadString());
                    }

                    // The version 16 and 17 e-mail fields come before the version 8 culture fields
                    // in the file, matching SaveSettings' write order. Reordering any of them
                    // means changing both methods.
                    if (intStreamVersion >= 16)
                    {
                        emailPreventSleepMode = Convert.ToBoolean(dataFromStream.ReadString());
                    }

                    if (intStreamVersion >= 17)
                    {
                        // SaveSettings stores the user name and password through EnCryptString,
                        // and here they are passed through DeCryptString. Files older than version
                        // 17 leave both fields unchanged.
                        emailUsername = DeCryptString(dataFromStream.ReadString());
                        emailPassword = DeCryptString(dataFromStream.ReadString());
                        emailSsl = Convert.ToBoolean(dataFromStream.ReadString());
                    }

                    if (intStreamVersion >= 8)
                    {
                        // These two values are also written on their own to EEset_Simple.bin by
                        // SaveSimplifiedSettings.
                        cultureName = dataFromStream.ReadString();
                        encodingCodePage = Convert.ToInt32(dataFromStream.ReadString());
                    }

                    if (intStreamVersion >= 12)
                    {
                        // Parsed as Int32, unlike most counters here, which are Int16.
                        intUpdateCurrentListMax = Convert.ToInt32(dataFromStream.ReadString());
                    }

                    if (intStreamVersion >= 18)
                    {
                        saveFileNameTextDocument = dataFromStream.ReadString();
                        saveFilePathTextDocument = dataFromStream.ReadString();
                        saveFileDateTextDocument = Convert.ToBoolean(dataFromStream.ReadString());
                    }

                    // Files older than version 19 get fixed defaults instead of keeping prior
                    // values: city suggestion on, both add-city options off.
                    if (intStreamVersion >= 19)
                    {
                        customerSuggestCity = Convert.ToBoolean(dataFromStream.ReadString());
                        customerAddCitiesCapital = Convert.ToBoolean(dataFromStream.ReadString());
                        customerAddCities = Convert.ToBoolean(dataFromStream.ReadString());
                    }
                    else
                    {
                        customerSuggestCity = true;
                        customerAddCitiesCapital = false;
                        customerAddCities = false;
                    }

                    // Files older than version 20 default country suggestion to on.
                    if (intStreamVersion >= 20)
                    {
                        customerSuggestCountry = Convert.ToBoolean(dataFromStream.ReadString());
                    }
                    else
                    {
                        customerSuggestCountry = true;
                    }

                    // The e-mail numbers are checked after all reads, so values that an older file
                    // never supplied are checked too. Any value outside 1..9999, such as 0 or
                    // 10000, becomes 1 rather than the nearest bound.
                    if (emailTimeOut < 1 || emailTimeOut > 9999)
                        emailTimeOut = 1;
                    if (emailWait < 1 || emailWait > 9999)
                        emailWait = 1;
                    if (emailMax < 1 || emailMax > 9999)
                        emailMax = 1;

                    // Stäng filen med inställningarna
                    myStream.Close();
                    // The title captured at entry is put back before reporting success.
                    this.Text = strText;
                    // True is returned only after every read for this file version has succeeded.
                    return true;
                }
                catch (System.Exception Ex)
                {
                    // Close is wrapped separately because myStream is null when the open itself
                    // failed on the first attempt. Any exception from Close is swallowed so that
                    // the retry logic still runs.
                    try
                    {
                        // Stäng filen med inställningarna
                        myStream.Close();
                    }
                    catch
                    { }

                    // Kolla om det är första programstart
                    if (Ex is System.IO.FileNotFoundException) 
                    {
                        // When the file does not exist, loading ends at once with no retry or
                        // sleep, and the title is not reset on this path. The finally block still
                        // calls ProcessStop.
                        return false;
                    }
                    else
                    {
                        // Pröva igen efter en kort stund
                        System.Threading.Thread.Sleep(timeBetweenSaveLoad);
                    }
                }
                finally
                {
                    // This runs after every attempt, whether the attempt returned true, returned
                    // false because the file does not exist, or is about to retry.
                    ProcessStop();
                }
            }

            // Reached only when every attempt failed with something other than
            // FileNotFoundException, for example a locked file, a short file raising
            // EndOfStreamException, or an unparsable value raising FormatException.
            this.Text = strText;
            return false;
        }

        /// <summary>
        /// Spara endast de parameterar som har med kultur och teckenuppsättning i filen EEset_Simple.bin på datorn
        /// </summary>
        bool SaveSimplifiedSettings()
        {
            // FileMode.Create truncates an existing file, so a failed attempt can leave a partial
            // file, which the next attempt then overwrites from the start.
            System.IO.FileStream myStream = null;
            // Retries up to maxSaveAttempts times, with the same sleep as the other methods; the
            // loop body never runs when that count is zero or less.
            for (int i = 0; i < maxSaveAttempts; i++)
            {
                try
                {
                    // Spara inställningarna
                    myStream = new System.IO.FileStream(binDirectory + "EEset_Simple.bin", System.IO.FileMode.Create);

                    // Skapa en variabel som gör det lättare att skriva inställningarna
                    System.IO.BinaryWriter dataToStream = new System.IO.BinaryWriter(myStream);

                    // Jag sparar saker i den här ordningen...
                    dataToStream.Write("Settings20");

                    // The file holds the "Settings20" tag followed by these two strings, with the
                    // code page stored as text. BinaryWriter.Write(string) throws on a null
                    // cultureName, which sends the attempt to the retry path.
                    dataToStream.Write(cultureName);
                    dataToStream.Write(encodingCodePage.ToString());

                    // Stäng filen med inställningarna
                    myStream.Close();
                    // Success returns right after closing, so the stream is never closed twice on
                    // this path.
                    return true;
                }
                catch
                {
                    // myStream is null if the first open failed; the empty catch absorbs the
                    // resulting exception.
                    try
                    {
                        // Stäng filen med inställningarna
                        myStream.Close();
                    }
                    catch
                    { }

                    // Pröva igen efter en kort stund
                    System.Threading.Thread.Sleep(timeBetweenSaveLoad);
                }
            }

            // After all attempts fail, the last stream is closed once more. When no attempt ever
            // ran, myStream is still null and the exception is swallowed.
            try
            {
                // Stäng filen med inställningarna
                myStream.Close();
            }
            catch
            { }
            // False means no attempt completed, and the file on disk may be partial or may not
            // exist.
            return false;
        }

        /// <summary>
        /// Spara samtliga parameterar i filen EEset.bin
        /// </summary>
        bool SaveSettings()
        {
            // The title is captured before the loop because failed attempts add a saving notice to
            // it.
            string strText = this.Text;

            // Declared outside the loop so that both the catch block and the final cleanup can
            // close the most recent stream.
            System.IO.FileStream myStream = null;
            // Each attempt rewrites the whole file from the start through FileMode.Create, so a
            // retry never appends to a partial file.
            for (int i = 0; i < maxSaveAttempts; i++)
            {
                try
                {
                    // Spara inställningarna
                    myStream = new System.IO.FileStream(binDirectory + "EEset.bin", System.IO.FileMode.Create);

                    // Skapa en variabel som gör det lättare att skriva inställningarna
                    System.IO.BinaryWriter dataToStream = new System.IO.BinaryWriter(myStream);

                    // Jag sparar saker i den här ordningen...
                    dataToStream.Write("Settings20");

                    // From here on the field order must match what LoadSettings reads for a
                    // version 20 file exactly, because the format stores no field names, only
                    // length-prefixed strings. The blocks LoadSettings guards with <= 14 and <= 13
                    // are not written. A new field must be added at the same position on both
                    // sides, under a new tag with a matching version guard.
                    dataToStream.Write(documentSize.Length.ToString());
                    // The pixel-per-cm value and the sizes are written with the current culture,
                    // which is why LoadSettings replaces commas before parsing them with the
                    // invariant culture.
                    dataToStream.Write(floatPixelPerCm.ToString());
                    for (int z = 0; z <= documentSize.Length - 1; z++)
                    {
                        dataToStream.Write(documentSize[z].X.ToString());
                        dataToStream.Write(documentSize[z].Y.ToString());
                        dataToStream.Write(documentSize[z].Name);
                    }

                    // These four fields are read for every version, so their position right after
                    // the sizes must not change.
                    dataToStream.Write(boolMessageValidate.ToString());
                    dataToStream.Write(boolMessageDelete.ToString());
                    dataToStream.Write(boolMessageHelp.ToString());
                    dataToStream.Write(searchMaxResults.ToString());

                    dataToStream.Write(saveFileAuto.ToString());
                    dataToStream.Write(saveFileResolution.ToString());
                    dataToStream.Write(saveFileBit.ToString());
                    dataToStream.Write(saveFileFormat);
                    dataToStream.Write(saveFileTransparent.ToString());

                    dataToStream.Write(saveFileNameBill);
                    dataToStream.Write(saveFileNameBillRemind);
                    dataToStream.Write(saveFileNameCreditBill);
                    dataToStream.Write(saveFilePathBill);
                    dataToStream.Write(saveFilePathBillRemind);
                    dataToStream.Write(saveFilePathCreditBill);
                    // The version 2 document names and paths, customer, agreement, cancel, follow
                    // the bill names and paths.
                    dataToStream.Write(saveFileNameDocumentCustomer);
                    dataToStream.Write(saveFileNameDocumentAgreement);
                    dataToStream.Write(saveFileNameDocumentCancel);
                    dataToStream.Write(saveFilePathDocumentCustomer);
                    dataToStream.Write(saveFilePathDocumentAgreement);
                    dataToStream.Write(saveFilePathDocumentCancel);

                    // The twelve version 3 date flags, print dates first and then document dates.
                    dataToStream.Write(saveFileBillPrintDate.ToString());
                    dataToStream.Write(saveFileBillRemindPrintDate.ToString());
                    dataToStream.Write(saveFileCreditBillPrintDate.ToString());
                    dataToStream.Write(saveFileDocumentCustomerPrintDate.ToString());
                    dataToStream.Write(saveFileDocumentAgreementPrintDate.ToString());
                    dataToStream.Write(saveFileDocumentCancelPrintDate.ToString());

                    dataToStream.Write(saveFileBillDocumentDate.ToString());
                    dataToStream.Write(saveFileBillRemindDocumentDate.ToString());
                    dataToStream.Write(saveFileCreditBillDocumentDate.ToString());
                    dataToStream.Write(saveFileDocumentCustomerDocumentDate.ToString());
                    dataToStream.Write(saveFileDocumentAgreementDocumentDate.ToString());
                    dataToStream.Write(saveFileDocumentCancelDocumentDate.ToString());

                    // The version 13 offer fields, placed right after the date flags.
                    dataToStream.Write(saveFileNameOffer);
                    dataToStream.Write(saveFilePathOffer);
                    dataToStream.Write(saveFileOfferPrintDate.ToString());
                    dataToStream.Write(saveFileOfferDocumentDate.ToString());

                    dataToStream.Write(boolOptimizePerformance.ToString());
                    dataToStream.Write(boolAdvancedSearchAuto.ToString());
                    dataToStream.Write(boolAdvancedSearchOpen.ToString());
                    dataToStream.Write(boolUnmarkNewAuto.ToString());
                    dataToStream.Write(boolUnmarkNewDays.ToString());
                    dataToStream.Write(intUnmarkNewDays.ToString());
                    // Written between intUnmarkNewDays and maxDropDown because LoadSettings reads
                    // the version 4 flag exactly there.
                    dataToStream.Write(boolIncludeAllSubstrings.ToString());
                    dataToStream.Write(maxDropDown.ToString());
                    dataToStream.Write(fillCustomerComboBoxes.ToString());
                    dataToStream.Write(customerSearchHistory.ToString());
                    // The version 3 insert flags come after customerSearchHistory, matching the
                    // load order.
                    dataToStream.Write(boolInsertDocumentAgreement.ToString());
                    dataToStream.Write(boolInsertDocumentAgreementAsk.ToString());
                    dataToStream.Write(boolInsertDocumentCancel.ToString());
                    dataToStream.Write(boolInsertDocumentCancelAsk.ToString());
                    // The version 4 PDF block: metadata, security flags, passwords, then
                    // permission flags.
                    dataToStream.Write(pdfTitle);
                    dataToStream.Write(pdfAuthor);
                    dataToStream.Write(pdfSubject);
                    dataToStream.Write(pdfKeywords);
                    dataToStream.Write(pdfSecurityBill.ToString());
                    dataToStream.Write(pdfSecurityBillRemind.ToString());
                    dataToStream.Write(pdfSecurityCreditBill.ToString());
                    dataToStream.Write(pdfSecurityDocumentAgreement.ToString());
                    dataToStream.Write(pdfSecurityDocumentCustomer.ToString());
                    dataToStream.Write(pdfSecurityDocumentCancel.ToString());
                    dataToStream.Write(pdfUserPassword);
                    dataToStream.Write(pdfOwnerPassword);
                    dataToStream.Write(pdfEncrypted40Bit.ToString());
                    dataToStream.Write(pdfPermitAccessibilityExtractContent.ToString());
                    dataToStream.Write(pdfPermitAnnotations.ToString());
                    dataToStream.Write(pdfPermitAssembleDocument.ToString());
                    dataToStream.Write(pdfPermitExtractContent.ToString());
                    dataToStream.Write(pdfPermitFormsFill.ToString());
                    dataToStream.Write(pdfPermitFullQualityPrint.ToString());
                    dataToStream.Write(pdfPermitModifyDocument.ToString());
                    dataToStream.Write(pdfPermitPrint.ToString());
                    // Written as stored; on load anything other than "ASC", "DESC" or empty is
                    // reset to empty.
                    dataToStream.Write(sqlOrderResults);
                    // The version 7 e-mail block, written without the 1..9999 check that
                    // LoadSettings applies.
                    dataToStream.Write(emailSmptServer);
                    dataToStream.Write(emailPort);
                    dataToStream.Write(emailTimeOut.ToString());
                    dataToStream.Write(emailPickupDirectoryLocation);
                    dataToStream.Write(emailSpecifiedPickupDirectory.ToString());
                    dataToStream.Write(emailFileName);
                    // The version 9 wait and maximum values.
                    dataToStream.Write(emailWait.ToString());
                    dataToStream.Write(emailMax.ToString());
                    // The version 16 flag, which comes before the version 17 credentials and the
                    // version 8 culture fields.
                    dataToStream.Write(emailPreventSleepMode.ToString());
                    // The credentials go through EnCryptString here; LoadSettings applies
                    // DeCryptString to them only for files of version 17 or newer.
                    dataToStream.Write(EnCryptString(emailUsername));
                    dataToStream.Write(EnCryptString(emailPassword));
                    dataToStream.Write(emailSsl.ToString());
                    // These are the same values that SaveSimplifiedSettings writes to
                    // EEset_Simple.bin.
                    dataToStream.Write(cultureName);
                    dataToStream.Write(encodingCodePage.ToString());

                    // The version 12 value, which LoadSettings parses as Int32.
                    dataToStream.Write(intUpdateCurrentListMax.ToString());

                    // The version 18 text document name, path and date flag.
                    dataToStream.Write(saveFileNameTextDocument);
                    dataToStream.Write(saveFilePathTextDocument);
                    dataToStream.Write(saveFileDateTextDocument.ToString());

                    // The three version 19 customer flags; older files get defaults instead.
                    dataToStream.Write(customerSuggestCity.ToString());
                    dataToStream.Write(customerAddCitiesCapital.ToString());
                    dataToStream.Write(customerAddCities.ToString());

                    // The last version 20 field, which LoadSettings reads only when the tag's
                    // number is at least 20.
                    dataToStream.Write(customerSuggestCountry.ToString());

                    // Stäng filen med inställningarna
                    myStream.Close();
                    // The title is put back because an earlier failed attempt may have added the
                    // saving notice.
                    this.Text = strText;
                    return true;
                }
                catch
                {
                    // myStream is null when the first open failed; the empty catch absorbs that
                    // exception.
                    try
                    {
                        // Stäng filen med inställningarna
                        myStream.Close();
                    }
                    catch
                    { }

                    // Pröva igen efter en kort stund
                    this.Text = strText + " (Sparar Inställningar...)";
                    // The notice added to the title shows that a retry is pending, and the sleep
                    // spaces attempts timeBetweenSaveLoad apart.
                    System.Threading.Thread.Sleep(timeBetweenSaveLoad);
                }
            }

            // After the last failed attempt the stream is closed once more; any exception,
            // including one from a null stream, is swallowed.
            try
            {
                // Stäng filen med inställningarna
                myStream.Close();
            }
            catch
            { }
            // The title loses the saving notice before false is returned, and EEset.bin may be
            // left truncated by the last attempt.
            this.Text = strText;
            return false;
        }
    }
}
