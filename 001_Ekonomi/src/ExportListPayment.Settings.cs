/*
 * Stores the form's settings in binary files of length-prefixed strings and reads them back.
 * LoadSettings opens EEset.bin, takes a version number from the header string and reads every
 * field in a fixed order. It uses that version to decide which blocks are present, fills
 * older-only blocks, supplies defaults for missing newer ones, and clamps a few numeric ranges.
 * SaveSettings writes the newest layout under the header "Settings20", in exactly the order
 * LoadSettings reads it, while SaveSimplifiedSettings writes only the culture and code page to
 * EEset_Simple.bin. All three methods share binDirectory, the attempt limits and
 * timeBetweenSaveLoad, and all three retry on I/O failure by sleeping between attempts.
 */
using System;

namespace Ekonomi
{
    public partial class ExportListPayment : System.Windows.Forms.Form
    {

        #region "Load Settings"

        /// <summary>
        /// Returns true once the whole file has been read and every field assigned. Returns false
        /// at once if the file does not exist, or after maxLoadAttempts failed attempts. Any
        /// exception in the middle leaves the fields assigned so far at their new values and the
        /// rest at their previous values.
        /// </summary>
        private bool LoadSettings()
        {

            // The address is fetched before any file access, so it is set even when loading later
            // fails.
            localIpAddress = GetInformationIpAddress();
            // The caption is captured here so it can be put back on every exit path that returns
            // from the loop body or after the loop.
            string formTextClone = Text;

            // ProcessStart runs once before the loop, while the finally block below runs
            // ProcessStop after each attempt, including the attempts that return.
            ProcessStart();
            // This is declared outside the loop so the catch block can reach it. It stays null if
            // the constructor throws, and in that case the Close call in the catch fails and is
            // swallowed.
            System.IO.FileStream oFileStream = null;

            // The loop runs maxLoadAttempts times, for indexes 0 through maxLoadAttempts - 1. A
            // value of zero or less skips straight to the final return false.
            for (int intAttempt = 0; intAttempt <= maxLoadAttempts - 1; intAttempt++)
            {

                try
                {

                    string strDocumentSize;

                    // The file is opened read-only and fresh on each attempt, and reading starts
                    // again from the header.
                    oFileStream = new System.IO.FileStream(binDirectory + "EEset.bin", System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    System.IO.BinaryReader oBinaryReader = new System.IO.BinaryReader(oFileStream);

                    // BinaryReader.ReadString reads the length-prefixed string that
                    // BinaryWriter.Write(string) produced. Every field in this file, numbers and
                    // booleans included, is stored that way and converted after reading.
                    strDocumentSize = oBinaryReader.ReadString();

                    // Version 0 covers any header that is neither 9 nor 10 characters long. Such a
                    // file is read with the oldest layout: every "<= 14" and "<= 13" block and
                    // none of the ">=" blocks.
                    short intSettingsVersion = 0;

                    // The version digits start at index 8. For a header of length 9 one digit is
                    // taken, for example "Settings7" gives 7.
                    if (strDocumentSize.Length == 9)
                    {
                        intSettingsVersion = Convert.ToInt16(strDocumentSize.Substring(8, 1));
                    }
                    else
                    {
                        if (strDocumentSize.Length == 10)
                        {
                            // For a header of length 10 two digits are taken, for example
                            // "Settings20" gives 20. Non-digit characters there make
                            // Convert.ToInt16 throw, and the attempt is retried.
                            intSettingsVersion = Convert.ToInt16(strDocumentSize.Substring(8, 2));
                        }

                    }

                    // Files up to version 14 hold five price-group names with no count before
                    // them. Newer files, including those written by SaveSettings, leave this block
                    // out entirely.
                    if (intSettingsVersion <= 14)
                    {
                        try
                        {
                            priceGroup = null;
                        }
                        catch (Exception)
                        {
                        }

                        // The array size is fixed at 5 because the file carries no count for this
                        // block.
                        priceGroup = new PriceGroup[5];
                        for (int i = 0; i <= priceGroup.Length - 1; i++)
                            priceGroup[i] = new PriceGroup();

                        for (int i = 0; i <= priceGroup.Length - 1; i++)
                        {

                            priceGroup[i].Name = Convert.ToString(oBinaryReader.ReadString());

                        }
                    }

                    // The document-size count comes before floatPixelPerCm. This matches
                    // SaveSettings, which writes documentSize.Length first and then the pixel
                    // ratio.
                    short intMaxDocumentSize = Convert.ToInt16(oBinaryReader.ReadString());

                    // Any comma is turned into a period before parsing with the invariant culture.
                    // A value that was written with a comma as its decimal separator, for example
                    // "37,8", is then read as 37.8.
                    floatPixelPerCm = Convert.ToSingle(oBinaryReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);

                    try
                    {
                        documentSize = null;
                    }
                    catch (Exception)
                    {
                    }

                    // The array is rebuilt with the count from the file, so a count of 0 leaves an
                    // empty array and the loop below reads nothing.
                    documentSize = new DocumentSize[intMaxDocumentSize];
                    for (int j = 0; j <= documentSize.Length - 1; j++) documentSize[j] = new DocumentSize();

                    for (int i = 0; i <= intMaxDocumentSize - 1; i++)
                    {

                        // Each entry is three strings in this order: width, height, name. Width
                        // and height go through the same comma-to-period conversion as the pixel
                        // ratio.
                        double dblWidth = Convert.ToSingle(oBinaryReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);

                        documentSize[i].X = dblWidth;

                        double dblHeight = Convert.ToSingle(oBinaryReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);

                        documentSize[i].Y = dblHeight;

                        documentSize[i].Name = Convert.ToString(oBinaryReader.ReadString());

                        // Width and height are held within 1 to 99. For example, a stored 120
                        // becomes 99 and a stored 0.5 becomes 1.
                        if (documentSize[i].X > 99)
                            documentSize[i].X = 99;

                        if (documentSize[i].X < 1)
                            documentSize[i].X = 1;

                        if (documentSize[i].Y > 99)
                            documentSize[i].Y = 99;

                        if (documentSize[i].Y < 1)
                            documentSize[i].Y = 1;

                    }

                    // Terms and units exist only in files up to version 14. Each block starts with
                    // its own count.
                    if (intSettingsVersion <= 14)
                    {
                        short intMaxTerm = Convert.ToInt16(oBinaryReader.ReadString());

                        try
                        {
                            term = null;
                        }
                        catch (Exception)
                        {
                        }

                        term = new Terms[intMaxTerm];
                        for (int i = 0; i <= term.Length - 1; i++)
                            term[i] = new Terms();

                        // Each term is stored as a name followed by its day count as a string.
                        for (int i = 0; i <= intMaxTerm - 1; i++)
                        {
                            term[i].Name = oBinaryReader.ReadString();
                            term[i].Days = Convert.ToInt16(oBinaryReader.ReadString());
                        }

                        if (intSettingsVersion <= 14)
                        {
                            short intMaxUnit = Convert.ToInt16(oBinaryReader.ReadString());

                            try
                            {
                                unit = null;
                            }
                            catch (Exception)
                            {
                            }

                            unit = new Units[intMaxUnit];
                            for (int i = 0; i <= unit.Length - 1; i++)
                                unit[i] = new Units();

                            // Each unit is a name followed by an abbreviation.
                            for (int i = 0; i <= intMaxUnit - 1; i++)
                            {
                                unit[i].Name = oBinaryReader.ReadString();
                                unit[i].Abbreviation = oBinaryReader.ReadString();
                            }
                        }
                    }

                    // Currencies exist only in files up to version 13. The inner version checks
                    // add fields per record, so the record length depends on the version.
                    if (intSettingsVersion <= 13)
                    {
                        short intMaxCurrency = Convert.ToInt16(oBinaryReader.ReadString());
                        try
                        {
                            currency = null;
                        }
                        catch (Exception)
                        {
                        }

                        currency = new Currencies[intMaxCurrency];
                        for (int i = 0; i <= currency.Length - 1; i++)
                            currency[i] = new Currencies();

                        for (int i = 0; i <= intMaxCurrency - 1; i++)
                        {

                            // These twelve fields are present in every currency record and are
                            // read in this exact order.
                            currency[i].International = Convert.ToString(oBinaryReader.ReadString());
                            currency[i].Name = oBinaryReader.ReadString();
                            currency[i].Abbreviation = oBinaryReader.ReadString();
                            currency[i].Suffix = Convert.ToBoolean(oBinaryReader.ReadString());
                            currency[i].Decimals = Convert.ToInt16(oBinaryReader.ReadString());
                            currency[i].Round = Convert.ToDouble(oBinaryReader.ReadString());
                            currency[i].Divider = Convert.ToBoolean(oBinaryReader.ReadString());
                            currency[i].StringDivider = Convert.ToString(oBinaryReader.ReadString());
                            currency[i].UseInternational = Convert.ToBoolean(oBinaryReader.ReadString());
                            currency[i].UseAbbreviation = Convert.ToBoolean(oBinaryReader.ReadString());
                            currency[i].Ignore = Convert.ToDouble(oBinaryReader.ReadString());
                            currency[i].Redebit = Convert.ToDouble(oBinaryReader.ReadString());

                            // From version 10 each record also has RoundUp and RoundDown, and from
                            // version 11 it has Default as well. A version 12 file therefore has
                            // all three extra fields, while a version 9 file has none of them.
                            if (intSettingsVersion >= 10)
                            {
                                currency[i].RoundUp = Convert.ToBoolean(oBinaryReader.ReadString());
                                currency[i].RoundDown = Convert.ToBoolean(oBinaryReader.ReadString());
                            }

                            if (intSettingsVersion >= 11)
                            {
                                currency[i].Default = Convert.ToBoolean(oBinaryReader.ReadString());
                            }

                        }
                    }

                    // VAT rates, countries and titles are read only for files up to version 14.
                    // Each list is preceded by its count.
                    if (intSettingsVersion <= 14)
                    {
                        short intMaxVat = Convert.ToInt16(oBinaryReader.ReadString());

                        try
                        {
                            vat = null;
                        }
                        catch (Exception)
                        {
                        }

                        vat = new Vats[intMaxVat];
                        for (int i = 0; i <= vat.Length - 1; i++)
                            vat[i] = new Vats();

                        for (int i = 0; i <= intMaxVat - 1; i++)
                        {
                            // Each VAT entry is a name followed by a percentage.
                            vat[i].Name = Convert.ToString(oBinaryReader.ReadString());
                            vat[i].Percentage = Convert.ToSingle(oBinaryReader.ReadString());
                        }


                        if (intSettingsVersion <= 14)
                        {
                            short intMaxCountry = Convert.ToInt16(oBinaryReader.ReadString());

                            try
                            {
                                country = null;
                            }
                            catch (Exception)
                            {
                            }

                            country = new Countries[intMaxCountry];
                            for (int i = 0; i <= country.Length - 1; i++)
                                country[i] = new Countries();

                            for (int i = 0; i <= intMaxCountry - 1; i++)
                            {
                                // Each country entry is a name followed by a currency string.
                                country[i].Name = oBinaryReader.ReadString();
                                country[i].Currency = oBinaryReader.ReadString();
                            }

                            if (intSettingsVersion <= 14)
                            {
                                short intMaxTitle = Convert.ToInt16(oBinaryReader.ReadString());

                                try
                                {
                                    title = null;
                                }
                                catch (Exception)
                                {
                                }

                                title = new Titles[intMaxTitle];
                                for (int i = 0; i <= title.Length - 1; i++)
                                    title[i] = new Titles();

                                for (int i = 0; i <= intMaxTitle - 1; i++)
                                {
                                    // Each title is a single name string.
                                    title[i].Name = oBinaryReader.ReadString();
                                }
                            }

                        }
                    }

                    // These message flags and the result limit are read for every version, and
                    // SaveSettings writes them right after the document sizes.
                    boolMessageValidate = Convert.ToBoolean(oBinaryReader.ReadString());
                    boolMessageDelete = Convert.ToBoolean(oBinaryReader.ReadString());
                    boolMessageHelp = Convert.ToBoolean(oBinaryReader.ReadString());

                    searchMaxResults = Convert.ToInt16(oBinaryReader.ReadString());

                    // Number ranges, OCR options, reminder settings and standard discounts exist
                    // only in files up to version 14, and they must be read in this order.
                    if (intSettingsVersion <= 14)
                    {
                        minimumOrderNumber = Convert.ToInt32(oBinaryReader.ReadString());
                        separateOrderNumber = Convert.ToBoolean(oBinaryReader.ReadString());
                        increamentOrderNumber = Convert.ToInt32(oBinaryReader.ReadString());
                        minimumTicketNumber = Convert.ToInt32(oBinaryReader.ReadString());
                        increamentTicketNumber = Convert.ToInt32(oBinaryReader.ReadString());
                        minimumAgreementNumber = Convert.ToInt32(oBinaryReader.ReadString());
                        increamentAgreementNumber = Convert.ToInt32(oBinaryReader.ReadString());
                        minimumCustomerNumber = Convert.ToInt32(oBinaryReader.ReadString());
                        increamentCustomerNumber = Convert.ToInt32(oBinaryReader.ReadString());
                        generateCustomerNumber = Convert.ToBoolean(oBinaryReader.ReadString());
                        minimumBillNumber = Convert.ToInt32(oBinaryReader.ReadString());
                        increamentBillNumber = Convert.ToInt32(oBinaryReader.ReadString());
                        minimumCreditBillNumber = Convert.ToInt32(oBinaryReader.ReadString());
                        increamentCreditBillNumber = Convert.ToInt32(oBinaryReader.ReadString());
                        minimumFeeNumber = Convert.ToInt32(oBinaryReader.ReadString());
                        increamentFeeNumber = Convert.ToInt32(oBinaryReader.ReadString());

                        // These OCR flags, order values, limits and fill string are read one after
                        // another with no count before them.
                        ocrUse = Convert.ToBoolean(oBinaryReader.ReadString());
                        ocrCustomerNumber = Convert.ToBoolean(oBinaryReader.ReadString());
                        ocrBillNumber = Convert.ToBoolean(oBinaryReader.ReadString());
                        ocrOrganisationNumber = Convert.ToBoolean(oBinaryReader.ReadString());
                        ocrCustomerNumberOrder = Convert.ToInt16(oBinaryReader.ReadString());
                        ocrBillNumberOrder = Convert.ToInt16(oBinaryReader.ReadString());
                        ocrOrganisationNumberOrder = Convert.ToInt16(oBinaryReader.ReadString());
                        maximumOcrNumber = Convert.ToInt16(oBinaryReader.ReadString());
                        minimumOcrNumber = Convert.ToInt16(oBinaryReader.ReadString());
                        fillOcrNumber = Convert.ToString(oBinaryReader.ReadString());
                        maxBillRemind = Convert.ToInt16(oBinaryReader.ReadString());
                        feeBillRemind = Convert.ToInt16(oBinaryReader.ReadString());
                        maxOneBillRemind = Convert.ToBoolean(oBinaryReader.ReadString());
                        boolRebillRees = Convert.ToBoolean(oBinaryReader.ReadString());
                        boolUpdateFeeDescription = Convert.ToBoolean(oBinaryReader.ReadString());
                        strUpdateFeeDescription = Convert.ToString(oBinaryReader.ReadString());
                        // The discount count is the last item before the percentages. Each
                        // discount stores only its Percent.
                        short intMaxDiscount = Convert.ToInt16(oBinaryReader.ReadString());

                        try
                        {
                            standardDiscount = null;
                        }
                        catch (Exception)
                        {
                        }

                        standardDiscount = new StandardDiscounts[intMaxDiscount];
                        for (int i = 0; i <= standardDiscount.Length - 1; i++)
                            standardDiscount[i] = new StandardDiscounts();

                        for (int i = 0; i <= intMaxDiscount - 1; i++)
                        {
                            standardDiscount[i].Percent = Convert.ToSingle(oBinaryReader.ReadString());
                        }
                    }

                    // From here on, each field is either read for every version or guarded by a
                    // minimum version. Fields whose version is too old keep whatever value they
                    // had before LoadSettings ran.
                    saveFileAuto = Convert.ToBoolean(oBinaryReader.ReadString());
                    saveFileResolution = Convert.ToInt16(oBinaryReader.ReadString());
                    saveFileBit = Convert.ToInt16(oBinaryReader.ReadString());
                    saveFileFormat = Convert.ToString(oBinaryReader.ReadString());
                    saveFileTransparent = Convert.ToBoolean(oBinaryReader.ReadString());
                    saveFileNameBill = Convert.ToString(oBinaryReader.ReadString());
                    saveFileNameBillRemind = Convert.ToString(oBinaryReader.ReadString());
                    saveFileNameCreditBill = Convert.ToString(oBinaryReader.ReadString());
                    saveFilePathBill = Convert.ToString(oBinaryReader.ReadString());
                    saveFilePathBillRemind = Convert.ToString(oBinaryReader.ReadString());
                    saveFilePathCreditBill = Convert.ToString(oBinaryReader.ReadString());

                    // Customer, agreement and cancel document file names and paths were added in
                    // version 2.
                    if (intSettingsVersion >= 2)
                    {
                        saveFileNameDocumentCustomer = Convert.ToString(oBinaryReader.ReadString());
                        saveFileNameDocumentAgreement = Convert.ToString(oBinaryReader.ReadString());
                        saveFileNameDocumentCancel = Convert.ToString(oBinaryReader.ReadString());
                        saveFilePathDocumentCustomer = Convert.ToString(oBinaryReader.ReadString());
                        saveFilePathDocumentAgreement = Convert.ToString(oBinaryReader.ReadString());
                        saveFilePathDocumentCancel = Convert.ToString(oBinaryReader.ReadString());
                    }

                    // Print-date and document-date flags for six document kinds were added in
                    // version 3. There are six print-date flags followed by six document-date
                    // flags.
                    if (intSettingsVersion >= 3)
                    {
                        saveFileBillPrintDate = Convert.ToBoolean(oBinaryReader.ReadString());
                        saveFileBillRemindPrintDate = Convert.ToBoolean(oBinaryReader.ReadString());
                        saveFileCreditBillPrintDate = Convert.ToBoolean(oBinaryReader.ReadString());
                        saveFileDocumentCustomerPrintDate = Convert.ToBoolean(oBinaryReader.ReadString());
                        saveFileDocumentAgreementPrintDate = Convert.ToBoolean(oBinaryReader.ReadString());
                        saveFileDocumentCancelPrintDate = Convert.ToBoolean(oBinaryReader.ReadString());
                        saveFileBillDocumentDate = Convert.ToBoolean(oBinaryReader.ReadString());
                        saveFileBillRemindDocumentDate = Convert.ToBoolean(oBinaryReader.ReadString());
                        saveFileCreditBillDocumentDate = Convert.ToBoolean(oBinaryReader.ReadString());
                        saveFileDocumentCustomerDocumentDate = Convert.ToBoolean(oBinaryReader.ReadString());
                        saveFileDocumentAgreementDocumentDate = Convert.ToBoolean(oBinaryReader.ReadString());
                        saveFileDocumentCancelDocumentDate = Convert.ToBoolean(oBinaryReader.ReadString());
                    }

                    // The offer file name, path and date flags were added in version 13. They sit
                    // here, after the version 3 block, because this is where SaveSettings writes
                    // them.
                    if (intSettingsVersion >= 13)
                    {
                        saveFileNameOffer = Convert.ToString(oBinaryReader.ReadString());
                        saveFilePathOffer = Convert.ToString(oBinaryReader.ReadString());
                        saveFileOfferPrintDate = Convert.ToBoolean(oBinaryReader.ReadString());
                        saveFileOfferDocumentDate = Convert.ToBoolean(oBinaryReader.ReadString());
                    }

                    // These search and unmark options are read for every version.
                    boolOptimizePerformance = Convert.ToBoolean(oBinaryReader.ReadString());
                    boolAdvancedSearchAuto = Convert.ToBoolean(oBinaryReader.ReadString());
                    boolAdvancedSearchOpen = Convert.ToBoolean(oBinaryReader.ReadString());
                    boolUnmarkNewAuto = Convert.ToBoolean(oBinaryReader.ReadString());
                    boolUnmarkNewDays = Convert.ToBoolean(oBinaryReader.ReadString());
                    intUnmarkNewDays = Convert.ToInt16(oBinaryReader.ReadString());

                    // This flag appears only from version 4, and it sits between intUnmarkNewDays
                    // and maxDropDown in the file.
                    if (intSettingsVersion >= 4)
                    {
                        boolIncludeAllSubstrings = Convert.ToBoolean(oBinaryReader.ReadString());
                    }

                    maxDropDown = Convert.ToInt16(oBinaryReader.ReadString());

                    fillCustomerComboBoxes = Convert.ToBoolean(oBinaryReader.ReadString());

                    customerSearchHistory = Convert.ToInt16(oBinaryReader.ReadString());

                    // The flags for inserting agreement and cancel documents were added in version
                    // 3, but they are stored after customerSearchHistory.
                    if (intSettingsVersion >= 3)
                    {
                        boolInsertDocumentAgreement = Convert.ToBoolean(oBinaryReader.ReadString());
                        boolInsertDocumentAgreementAsk = Convert.ToBoolean(oBinaryReader.ReadString());
                        boolInsertDocumentCancel = Convert.ToBoolean(oBinaryReader.ReadString());
                        boolInsertDocumentCancelAsk = Convert.ToBoolean(oBinaryReader.ReadString());
                    }

                    // PDF metadata, per-document security flags, passwords and permission flags
                    // were added in version 4. They are read as 4 strings, 6 flags, 2 passwords
                    // and 9 flags.
                    if (intSettingsVersion >= 4)
                    {
                        pdfTitle = Convert.ToString(oBinaryReader.ReadString());
                        pdfAuthor = Convert.ToString(oBinaryReader.ReadString());
                        pdfSubject = Convert.ToString(oBinaryReader.ReadString());
                        pdfKeywords = Convert.ToString(oBinaryReader.ReadString());

                        pdfSecurityBill = Convert.ToBoolean(oBinaryReader.ReadString());
                        pdfSecurityBillRemind = Convert.ToBoolean(oBinaryReader.ReadString());
                        pdfSecurityCreditBill = Convert.ToBoolean(oBinaryReader.ReadString());
                        pdfSecurityDocumentAgreement = Convert.ToBoolean(oBinaryReader.ReadString());
                        pdfSecurityDocumentCustomer = Convert.ToBoolean(oBinaryReader.ReadString());
                        pdfSecurityDocumentCancel = Convert.ToBoolean(oBinaryReader.ReadString());

                        pdfUserPassword = Convert.ToString(oBinaryReader.ReadString());
                        pdfOwnerPassword = Convert.ToString(oBinaryReader.ReadString());
                        pdfEncrypted40Bit = Convert.ToBoolean(oBinaryReader.ReadString());
                        pdfPermitAccessibilityExtractContent = Convert.ToBoolean(oBinaryReader.ReadString());
                        pdfPermitAnnotations = Convert.ToBoolean(oBinaryReader.ReadString());
                        pdfPermitAssembleDocument = Convert.ToBoolean(oBinaryReader.ReadString());
                        pdfPermitExtractContent = Convert.ToBoolean(oBinaryReader.ReadString());
                        pdfPermitFormsFill = Convert.ToBoolean(oBinaryReader.ReadString());
                        pdfPermitFullQualityPrint = Convert.ToBoolean(oBinaryReader.ReadString());
                        pdfPermitModifyDocument = Convert.ToBoolean(oBinaryReader.ReadString());
                        pdfPermitPrint = Convert.ToBoolean(oBinaryReader.ReadString());

                    }

                    // The sort direction was added in version 6.
                    if (intSettingsVersion >= 6)
                    {

                        string oSqlOrderResults = Convert.ToString(oBinaryReader.ReadString());

                        sqlOrderResults = oSqlOrderResults;
                        // Only "ASC", "DESC" or an empty string are kept. Any other stored value,
                        // for example "RANDOM", is replaced with an empty string.
                        if (oSqlOrderResults != "ASC" &&
                            oSqlOrderResults != "DESC" && oSqlOrderResults != "")
                        {
                            sqlOrderResults = "";
                        }
                    }

                    // The email server settings start at version 7, and the wait and maximum
                    // fields start at version 9.
                    if (intSettingsVersion >= 7)
                    {
                        emailSmptServer = Convert.ToString(oBinaryReader.ReadString());
                        emailPort = Convert.ToString(oBinaryReader.ReadString());
                        emailTimeOut = Convert.ToInt16(oBinaryReader.ReadString());
                        emailPickupDirectoryLocation = Convert.ToString(oBinaryReader.ReadString());
                        emailSpecifiedPickupDirectory = Convert.ToBoolean(oBinaryReader.ReadString());
                        emailFileName = Convert.ToString(oBinaryReader.ReadString());
                    }

                    if (intSettingsVersion >= 9)
                    {
                        emailWait = Convert.ToInt16(oBinaryReader.ReadString());
                        emailMax = Convert.ToInt16(oBinaryReader.ReadString());
                    }

                    // The version gates in this stretch are not in ascending order: 16 and 17 come
                    // before 8 and 12. The file order follows SaveSettings, not the version
                    // numbers.
                    if (intSettingsVersion >= 16)
                    {
                        emailPreventSleepMode = Convert.ToBoolean(oBinaryReader.ReadString());
                    }

                    if (intSettingsVersion >= 17)
                    {
                        // The stored username and password pass through DeCryptString.
                        // SaveSettings writes them through EnCryptString, so both methods must
                        // stay paired.
                        emailUsername = DeCryptString(Convert.ToString(oBinaryReader.ReadString()));
                        emailPassword = DeCryptString(Convert.ToString(oBinaryReader.ReadString()));
                        emailSsl = Convert.ToBoolean(oBinaryReader.ReadString());
                    }

                    // The culture name and encoding code page were added in version 8.
                    // SaveSimplifiedSettings also writes these two values to its own file.
                    if (intSettingsVersion >= 8)
                    {
                        cultureName = Convert.ToString(oBinaryReader.ReadString());
                        encodingCodePage = Convert.ToInt32(oBinaryReader.ReadString());
                    }

                    if (intSettingsVersion >= 12)
                    {
                        intUpdateCurrentListMax = Convert.ToInt32(oBinaryReader.ReadString());
                    }

                    // The text document file name, path and date flag were added in version 18.
                    if (intSettingsVersion >= 18)
                    {
                        saveFileNameTextDocument = Convert.ToString(oBinaryReader.ReadString());
                        saveFilePathTextDocument = Convert.ToString(oBinaryReader.ReadString());
                        saveFileDateTextDocument = Convert.ToBoolean(oBinaryReader.ReadString());
                    }

                    // The city suggestion options were added in version 19. For older files they
                    // are set to fixed defaults rather than left unchanged.
                    if (intSettingsVersion >= 19)
                    {
                        customerSuggestCity = Convert.ToBoolean(oBinaryReader.ReadString());
                        customerAddCitiesCapital = Convert.ToBoolean(oBinaryReader.ReadString());
                        customerAddCities = Convert.ToBoolean(oBinaryReader.ReadString());
                    }
                    else
                    {
                        customerSuggestCity = true;
                        customerAddCitiesCapital = false;
                        customerAddCities = false;
                    }

                    // The country suggestion flag was added in version 20. It defaults to true for
                    // older files.
                    if (intSettingsVersion >= 20)
                    {
                        customerSuggestCountry = Convert.ToBoolean(oBinaryReader.ReadString());
                    }
                    else
                    {
                        customerSuggestCountry = true;
                    }


                    // This check runs whatever the version, so values left over from before the
                    // load are clamped too. Anything outside 1 to 9999 becomes 1, for example 0
                    // gives 1, 10000 gives 1 and 30 stays 30.
                    if (emailTimeOut < 1 | emailTimeOut > 9999)
                        emailTimeOut = 1;

                    if (emailWait < 1 | emailWait > 9999)
                        emailWait = 1;

                    if (emailMax < 1 | emailMax > 9999)
                        emailMax = 1;

                    // The stream is closed only on success, and the reader is not closed
                    // separately. A failed attempt closes the stream in the catch block instead.
                    oFileStream.Close();

                    Text = formTextClone;

                    return true;

                }
                catch (Exception myException)
                {

                    try
                    {
                        // This nested try swallows the failure when the stream was never opened
                        // and is still null.
                        oFileStream.Close();
                    }
                    catch (Exception)
                    {
                    }

                    // A missing file ends loading at once with false and no retry. Any other
                    // exception, such as a sharing violation or a bad conversion, waits
                    // timeBetweenSaveLoad milliseconds and tries again.
                    if (myException is System.IO.FileNotFoundException)
                        return false;
                    else
                        System.Threading.Thread.Sleep(Convert.ToInt32(timeBetweenSaveLoad));

                }
                finally
                {
                    // This runs after every attempt, whether it returns true, returns false or
                    // falls through to retry.
                    ProcessStop();
                }

            }

            // The caption is restored and false returned once every attempt has failed with
            // something other than a missing file.
            Text = formTextClone;
            return false;

        }

        #endregion

        #region "Simplified"

        /// <summary>
        /// Writes only the culture name and encoding code page, under the same "Settings20" header,
        /// to a separate file. Returns true on the first attempt that succeeds, or false after
        /// maxSaveAttempts failures.
        /// </summary>
        private bool SaveSimplifiedSettings()
        {

            System.IO.FileStream oFileStream = null;

            // Each attempt uses FileMode.Create, which overwrites an existing file, so a retry
            // replaces any partial output left by a failed attempt.
            for (int intAttempt = 0; intAttempt <= maxSaveAttempts - 1; intAttempt++)
            {

                try
                {

                    oFileStream = new System.IO.FileStream(binDirectory + "EEset_Simple.bin", System.IO.FileMode.Create);
                    System.IO.BinaryWriter oBinaryWriter = new System.IO.BinaryWriter(oFileStream);
                    // The header has the same form LoadSettings expects, a 10-character string
                    // with the version in its last two digits. The code page is written as text,
                    // like every other value in these files.
                    oBinaryWriter.Write("Settings20");

                    oBinaryWriter.Write(cultureName);
                    oBinaryWriter.Write(encodingCodePage.ToString());

                    oFileStream.Close();

                    return true;

                }
                catch (Exception)
                {

                    // The Close failure is swallowed here for the same reason as in LoadSettings,
                    // when the stream is null because opening failed.
                    try
                    {
                        oFileStream.Close();
                    }
                    catch (Exception)
                    {
                    }

                    // Every exception is retried after the delay. Unlike LoadSettings, this method
                    // has no immediate-exit case.
                    System.Threading.Thread.Sleep(Convert.ToInt32(timeBetweenSaveLoad));

                }

            }

            // After the last failed attempt the stream is closed once more, and any error from
            // that is ignored.
            try
            {
                oFileStream.Close();
            }
            catch (Exception)
            {
            }
            return false;

        }


        #endregion

        #region "Save Settings"


        /// <summary>
        /// Writes the full settings in the version 20 layout that LoadSettings reads. Returns true
        /// on the first complete write, or false after maxSaveAttempts failed attempts.
        /// </summary>
        private bool SaveSettings()
        {
            // While a retry is pending the caption is changed, and this saved copy is used to put
            // it back.
            string formTextClone = Text;
            System.IO.FileStream oFileStream = null;
            for (int intAttempt = 0; intAttempt <= maxSaveAttempts - 1; intAttempt++)
            {

                try
                {

                    // FileMode.Create overwrites the existing file, so each attempt writes the
                    // file from the start.
                    oFileStream = new System.IO.FileStream(binDirectory + "EEset.bin", System.IO.FileMode.Create);
                    System.IO.BinaryWriter oBinaryWriter = new System.IO.BinaryWriter(oFileStream);

                    // The header makes LoadSettings parse version 20. It then skips every "<= 14"
                    // and "<= 13" block and reads every ">=" block, so the writes below must
                    // follow that read order exactly.
                    oBinaryWriter.Write("Settings20");

                    // The count is written before the pixel ratio, matching the read order, where
                    // the count is read first and the ratio second.
                    oBinaryWriter.Write(documentSize.Length.ToString());

                    // ToString uses the current culture, and LoadSettings swaps a comma for a
                    // period before parsing.
                    oBinaryWriter.Write(floatPixelPerCm.ToString());

                    // Each document size is written as X, Y, Name, the same order LoadSettings
                    // reads back before clamping to 1 to 99.
                    for (int i = 0; i <= documentSize.Length - 1; i++)
                    {
                        oBinaryWriter.Write(documentSize[i].X.ToString());
                        oBinaryWriter.Write(documentSize[i].Y.ToString());
                        oBinaryWriter.Write(documentSize[i].Name);
                    }

                    // Booleans are written with ToString as "True" or "False", which
                    // Convert.ToBoolean accepts on load.
                    oBinaryWriter.Write(boolMessageValidate.ToString());
                    oBinaryWriter.Write(boolMessageDelete.ToString());
                    oBinaryWriter.Write(boolMessageHelp.ToString());

                    oBinaryWriter.Write(searchMaxResults.ToString());

                    // The save-file settings come before the customer and agreement document
                    // names, matching the load order, where the version 2 block follows the bill
                    // paths.
                    oBinaryWriter.Write(saveFileAuto.ToString());
                    oBinaryWriter.Write(saveFileResolution.ToString());
                    oBinaryWriter.Write(saveFileBit.ToString());
                    oBinaryWriter.Write(saveFileFormat);
                    oBinaryWriter.Write(saveFileTransparent.ToString());

                    oBinaryWriter.Write(saveFileNameBill);
                    oBinaryWriter.Write(saveFileNameBillRemind);
                    oBinaryWriter.Write(saveFileNameCreditBill);

                    oBinaryWriter.Write(saveFilePathBill);
                    oBinaryWriter.Write(saveFilePathBillRemind);
                    oBinaryWriter.Write(saveFilePathCreditBill);

                    // BinaryWriter.Write(string) throws on a null string. A null in any of these
                    // string fields therefore fails the attempt, and if it stays null every
                    // attempt fails and the method returns false.
                    oBinaryWriter.Write(saveFileNameDocumentCustomer);
                    oBinaryWriter.Write(saveFileNameDocumentAgreement);
                    oBinaryWriter.Write(saveFileNameDocumentCancel);

                    oBinaryWriter.Write(saveFilePathDocumentCustomer);
                    oBinaryWriter.Write(saveFilePathDocumentAgreement);
                    oBinaryWriter.Write(saveFilePathDocumentCancel);

                    // These six print-date flags and the six document-date flags after them form
                    // the version 3 block that LoadSettings reads as one group.
                    oBinaryWriter.Write(saveFileBillPrintDate.ToString());
                    oBinaryWriter.Write(saveFileBillRemindPrintDate.ToString());
                    oBinaryWriter.Write(saveFileCreditBillPrintDate.ToString());
                    oBinaryWriter.Write(saveFileDocumentCustomerPrintDate.ToString());
                    oBinaryWriter.Write(saveFileDocumentAgreementPrintDate.ToString());
                    oBinaryWriter.Write(saveFileDocumentCancelPrintDate.ToString());

                    oBinaryWriter.Write(saveFileBillDocumentDate.ToString());
                    oBinaryWriter.Write(saveFileBillRemindDocumentDate.ToString());
                    oBinaryWriter.Write(saveFileCreditBillDocumentDate.ToString());
                    oBinaryWriter.Write(saveFileDocumentCustomerDocumentDate.ToString());
                    oBinaryWriter.Write(saveFileDocumentAgreementDocumentDate.ToString());
                    oBinaryWriter.Write(saveFileDocumentCancelDocumentDate.ToString());

                    // The offer fields are written here so they land where LoadSettings reads its
                    // version 13 block.
                    oBinaryWriter.Write(saveFileNameOffer);
                    oBinaryWriter.Write(saveFilePathOffer);
                    oBinaryWriter.Write(saveFileOfferPrintDate.ToString());
                    oBinaryWriter.Write(saveFileOfferDocumentDate.ToString());

                    oBinaryWriter.Write(boolOptimizePerformance.ToString());
                    oBinaryWriter.Write(boolAdvancedSearchAuto.ToString());
                    oBinaryWriter.Write(boolAdvancedSearchOpen.ToString());
                    oBinaryWriter.Write(boolUnmarkNewAuto.ToString());
                    oBinaryWriter.Write(boolUnmarkNewDays.ToString());
                    oBinaryWriter.Write(intUnmarkNewDays.ToString());

                    // This flag must sit between intUnmarkNewDays and maxDropDown to match the
                    // version 4 read.
                    oBinaryWriter.Write(boolIncludeAllSubstrings.ToString());

                    oBinaryWriter.Write(maxDropDown.ToString());

                    oBinaryWriter.Write(fillCustomerComboBoxes.ToString());

                    oBinaryWriter.Write(customerSearchHistory.ToString());

                    // The document-insert flags come after customerSearchHistory, where
                    // LoadSettings reads its second version 3 block.
                    oBinaryWriter.Write(boolInsertDocumentAgreement.ToString());
                    oBinaryWriter.Write(boolInsertDocumentAgreementAsk.ToString());
                    oBinaryWriter.Write(boolInsertDocumentCancel.ToString());
                    oBinaryWriter.Write(boolInsertDocumentCancelAsk.ToString());

                    // This is the version 4 PDF block: metadata, six security flags, two
                    // passwords, then nine permission flags, all in load order.
                    oBinaryWriter.Write(pdfTitle);
                    oBinaryWriter.Write(pdfAuthor);
                    oBinaryWriter.Write(pdfSubject);
                    oBinaryWriter.Write(pdfKeywords);

                    oBinaryWriter.Write(pdfSecurityBill.ToString());
                    oBinaryWriter.Write(pdfSecurityBillRemind.ToString());
                    oBinaryWriter.Write(pdfSecurityCreditBill.ToString());
                    oBinaryWriter.Write(pdfSecurityDocumentAgreement.ToString());
                    oBinaryWriter.Write(pdfSecurityDocumentCustomer.ToString());
                    oBinaryWriter.Write(pdfSecurityDocumentCancel.ToString());

                    oBinaryWriter.Write(pdfUserPassword);
                    oBinaryWriter.Write(pdfOwnerPassword);
                    oBinaryWriter.Write(pdfEncrypted40Bit.ToString());
                    oBinaryWriter.Write(pdfPermitAccessibilityExtractContent.ToString());
                    oBinaryWriter.Write(pdfPermitAnnotations.ToString());
                    oBinaryWriter.Write(pdfPermitAssembleDocument.ToString());
                    oBinaryWriter.Write(pdfPermitExtractContent.ToString());
                    oBinaryWriter.Write(pdfPermitFormsFill.ToString());
                    oBinaryWriter.Write(pdfPermitFullQualityPrint.ToString());
                    oBinaryWriter.Write(pdfPermitModifyDocument.ToString());
                    oBinaryWriter.Write(pdfPermitPrint.ToString());

                    // LoadSettings keeps this value only if it is "ASC", "DESC" or an empty
                    // string.
                    oBinaryWriter.Write(sqlOrderResults);

                    // These values are written in the order of the load gates 7, 9 and 16, which
                    // are then followed by 17, 8, 12, 18, 19 and 20.
                    oBinaryWriter.Write(emailSmptServer);
                    oBinaryWriter.Write(emailPort);
                    oBinaryWriter.Write(emailTimeOut.ToString());
                    oBinaryWriter.Write(emailPickupDirectoryLocation);
                    oBinaryWriter.Write(emailSpecifiedPickupDirectory.ToString());
                    oBinaryWriter.Write(emailFileName);
                    oBinaryWriter.Write(emailWait.ToString());
                    oBinaryWriter.Write(emailMax.ToString());
                    oBinaryWriter.Write(emailPreventSleepMode.ToString());

                    // The username and password go through EnCryptString here and through
                    // DeCryptString in LoadSettings.
                    oBinaryWriter.Write(EnCryptString(emailUsername));
                    oBinaryWriter.Write(EnCryptString(emailPassword));
                    oBinaryWriter.Write(emailSsl.ToString());

                    // The culture name and code page are written here as well as in the simplified
                    // file.
                    oBinaryWriter.Write(cultureName);
                    oBinaryWriter.Write(encodingCodePage.ToString());

                    oBinaryWriter.Write(intUpdateCurrentListMax.ToString());

                    oBinaryWriter.Write(saveFileNameTextDocument);
                    oBinaryWriter.Write(saveFilePathTextDocument);
                    oBinaryWriter.Write(saveFileDateTextDocument.ToString());

                    // These city flags and the country flag after them are the version 19 and
                    // version 20 fields, and they are the last values in the file.
                    oBinaryWriter.Write(customerSuggestCity.ToString());
                    oBinaryWriter.Write(customerAddCitiesCapital.ToString());
                    oBinaryWriter.Write(customerAddCities.ToString());

                    oBinaryWriter.Write(customerSuggestCountry.ToString());

                    // The caption is restored only after the stream has been closed, because a
                    // failure in Close would still send the attempt to the catch block.
                    oFileStream.Close();
                    Text = formTextClone;

                    return true;

                }
                catch (Exception)
                {

                    // Closing is attempted even though the stream may be null or half written, and
                    // any error from it is ignored.
                    try
                    {
                        oFileStream.Close();
                    }
                    catch (Exception)
                    {
                    }

                    // The caption gets a status suffix while the method waits out
                    // timeBetweenSaveLoad before the next attempt.
                    Text = formTextClone + " (Sparar Inställningar...)";
                    System.Threading.Thread.Sleep(Convert.ToInt32(timeBetweenSaveLoad));

                }

            }

            // Once every attempt has failed, the stream is closed once more, the original caption
            // is restored and false is returned.
            try
            {
                oFileStream.Close();
            }
            catch (Exception)
            {
            }

            Text = formTextClone;
            return false;

        }

        #endregion

    }
}
