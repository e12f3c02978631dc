/*
 * Loads and saves the form's settings in EEset.bin, and a short culture and code-page record in
 * EEset_Simple.bin, using BinaryWriter and BinaryReader length-prefixed strings for every value.
 * Numbers and flags are stored as text and parsed back with Convert. The file begins with a tag
 * such as "Settings20" whose trailing digits give a version number. LoadSettings reads a field
 * only if that version includes it, and SaveSettings always writes the version-20 layout in the
 * same order LoadSettings reads it. Each method retries the whole file up to a fixed count, with a
 * pause of timeBetweenSaveLoad between attempts.
 */
using System;
using System.Threading;
using System.IO;

namespace Ekonomi
{
    public partial class Print : System.Windows.Forms.Form
    {
        /// <summary>
        /// Reads EEset.bin into the form's fields and returns true once a full pass succeeds.
        /// Returns false if the file is missing or every attempt throws. A failed attempt can leave
        /// the fields it already assigned holding the values from that partial read, because the
        /// next attempt starts over from the beginning of the file.
        /// </summary>
        private bool LoadSettings()
        {
            localIpAddress = GetInformationIpAddress();
            // The caption is captured here so that it can be put back on both the success and the
            // failure path.
            string tempTitle = Text;
            // ProcessStart is called once, but the finally block below calls ProcessStop at the
            // end of every attempt, whether that attempt returns or throws.
            ProcessStart();
            FileStream fs = null;
            // Any exception in the body, such as a bad number, a negative count or reading past
            // the end of the stream, lands in the catch and causes the whole file to be re-read
            // from the start.
            for (int intAttempt = 0; intAttempt < maxLoadAttempts; ++intAttempt)
            {
                try
                {
                    // The file is opened read-only. If it does not exist, FileStream throws
                    // FileNotFoundException, and the catch treats that as final rather than
                    // retrying.
                    fs = new FileStream(binDirectory + @"EEset.bin", FileMode.Open, FileAccess.Read);
                    BinaryReader mReader = new BinaryReader(fs);
                    // The first string is the version tag, and its digits from index 8 onward
                    // become versionNumber.
                    string strFileVersion = mReader.ReadString();
                    Int16 versionNumber = 0;
                    // For example, "Settings20" has 10 characters, so Substring(8, 2) gives "20"
                    // and the version is 20. A 9-character tag such as "Settings9" gives 9. A tag
                    // of any other length leaves the version at 0, which makes every "<=" block
                    // below read and every ">=" block skip.
                    if (strFileVersion.Length == 9)
                        versionNumber = Convert.ToInt16(strFileVersion.Substring(8, 1));
                    else if (strFileVersion.Length == 10)
                        versionNumber = Convert.ToInt16(strFileVersion.Substring(8, 2));

                    // Exactly five price-group names are read, with no count before them, and only
                    // for files at version 14 or lower. SaveSettings writes version 20 and never
                    // writes these names, so a file it produced never contains them.
                    if (versionNumber <= 14)
                    {
                        try
                        {
                            // Each list below is replaced by a fresh array sized from a count
                            // string that is stored just before the items.
                            priceGroup = null;
                        }
                        catch (Exception /* e */)
                        {
                        }; priceGroup = new PriceGroup[5]; for (int intI = 0; intI < priceGroup.Length; intI++)
                        {
                            priceGroup[intI] = new PriceGroup();
                            priceGroup[intI].Name = mReader.ReadString();
                        }
                    }
                    // Numbers are stored as strings and parsed with Convert. The pixel density
                    // and the sizes are read with either a decimal comma or a point, whichever
                    // culture wrote them.
                    System.Int16 documentSizeLength = Convert.ToInt16(mReader.ReadString());
                    // The text has any comma turned into a point before it is parsed with the
                    // invariant culture. So "37,8" and "37.8" both give 37.8, whichever decimal
                    // separator the writing culture used.
                    floatPixelPerCm = Convert.ToSingle(mReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                    documentSize = null;
                    // A count of zero yields an empty array and the loop below reads nothing. A
                    // negative count makes the array allocation throw, and that sends the attempt
                    // into the retry path.
                    documentSize = new DocumentSize[documentSizeLength];
                    for (int i = 0; i < documentSize.Length; i++)
                        documentSize[i] = new DocumentSize();
                    for (Int16 intI = 0; intI < documentSizeLength; intI++)
                    {
                        // Each size is stored as a float string and widened to double. Each entry
                        // is three strings in a fixed order: X, then Y, then the name.
                        double X = (double)(Convert.ToSingle(mReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture));
                        documentSize[intI].X = X;
                        double Y = (double)(Convert.ToSingle(mReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture));
                        documentSize[intI].Y = Y;
                        documentSize[intI].Name = mReader.ReadString();
                        // Both dimensions are clamped to the range 1 to 99. For example, a stored
                        // X of 120 becomes 99 and a stored Y of 0.5 becomes 1.
                        if (documentSize[intI].X > 99)
                            documentSize[intI].X = 99;
                        if (documentSize[intI].X < 1)
                            documentSize[intI].X = 1;
                        if (documentSize[intI].Y > 99)
                            documentSize[intI].Y = 99;
                        if (documentSize[intI].Y < 1)
                            documentSize[intI].Y = 1;
                    }

                    // Terms and units, each preceded by a count, exist only in files at version 14
                    // or lower. The inner version check is already implied by this outer one.
                    if (versionNumber <= 14)
                    {
                        System.Int16 length = Convert.ToInt16(mReader.ReadString());
                        try
                        {
                            term = null;
                        }
                        catch (Exception /* e */)
                        {
                        };
                        term = new Terms[length];
                        for (int i = 0; i < term.Length; i++)
                            term[i] = new Terms();
                        for (Int16 intI = 0; intI < length; intI++)
                        {
                            term[intI].Name = mReader.ReadString();
                            // Days is parsed as Int16, so text above 32767 throws
                            // OverflowException and the attempt is retried.
                            term[intI].Days = Convert.ToInt16(mReader.ReadString());
                        }
                        if (versionNumber <= 14)
                        {
                            System.Int16 length1 = Convert.ToInt16(mReader.ReadString());
                            try
                            {
                                unit = null;
                            }
                            catch (Exception /* e */)
                            {
                            };
                            unit = new Units[length1];
                            for (int i = 0; i < unit.Length; i++)
                                unit[i] = new Units();
                            for (Int16 intI = 0; intI < length1; intI++)
                            {
                                unit[intI].Name = mReader.ReadString();
                                unit[intI].Abbreviation = mReader.ReadString();
                            }
                        }
                    }
                    // The currency block exists only in files at version 13 or lower. Each
                    // currency is a fixed run of strings whose length depends on the version
                    // checks inside it.
                    if (versionNumber <= 13)
                    {
                        System.Int16 length2 = Convert.ToInt16(mReader.ReadString());
                        try
                        {
                            currency = null;
                        }
                        catch (Exception /* e */)
                        {
                        };
                        currency = new Currencies[length2];
                        for (int i = 0; i < currency.Length; i++)
                            currency[i] = new Currencies();
                        for (int intI = 0; intI < length2; intI++)
                        {
                            currency[intI].International = mReader.ReadString();
                            currency[intI].Name = mReader.ReadString();
                            currency[intI].Abbreviation = mReader.ReadString();
                            // The boolean strings are the output of bool.ToString, such as "True",
                            // and Convert.ToBoolean parses them without regard to case.
                            currency[intI].Suffix = Convert.ToBoolean(mReader.ReadString());
                            currency[intI].Decimals = Convert.ToInt16(mReader.ReadString());
                            // Round, Ignore and Redebit are parsed with the current culture and
                            // skip the comma-to-point step used for the sizes.
                            currency[intI].Round = Convert.ToDouble(mReader.ReadString());
                            currency[intI].Divider = Convert.ToBoolean(mReader.ReadString());
                            currency[intI].StringDivider = mReader.ReadString();
                            currency[intI].UseInternational = Convert.ToBoolean(mReader.ReadString());
                            currency[intI].UseAbbreviation = Convert.ToBoolean(mReader.ReadString());
                            currency[intI].Ignore = Convert.ToDouble(mReader.ReadString());
                            currency[intI].Redebit = Convert.ToDouble(mReader.ReadString());
                            // RoundUp and RoundDown are present from version 10. Because of the
                            // enclosing check, that means only versions 10 to 13.
                            if (versionNumber >= 10)
                            {
                                currency[intI].RoundUp = Convert.ToBoolean(mReader.ReadString());
                                currency[intI].RoundDown = Convert.ToBoolean(mReader.ReadString());
                            }
                            // Default is present from version 11, so inside this block it is read
                            // only for versions 11 to 13.
                            if (versionNumber >= 11)
                                currency[intI].Default = Convert.ToBoolean(mReader.ReadString());
                        }
                    }
                    // VAT rates, countries and titles form one nested run, each preceded by its
                    // own count, and all three are read only for versions 14 or lower.
                    if (versionNumber <= 14)
                    {
                        System.Int16 length3 = Convert.ToInt16(mReader.ReadString());
                        try
                        {
                            vat = null;
                        }
                        catch (Exception /* e */)
                        {
                        };
                        vat = new Vats[length3];
                        for (int i = 0; i < vat.Length; i++)
                            vat[i] = new Vats();
                        for (Int16 intI = 0; intI < length3; intI++)
                        {
                            vat[intI].Name = mReader.ReadString();
                            // The percentage is parsed with the current culture, without the comma
                            // replacement used for sizes.
                            vat[intI].Percentage = Convert.ToSingle(mReader.ReadString());
                        }
                        if (versionNumber <= 14)
                        {
                            System.Int16 length4 = Convert.ToInt16(mReader.ReadString());
                            try
                            {
                                country = null;
                            }
                            catch (Exception /* e */)
                            {
                            };
                            country = new Countries[length4];
                            for (int i = 0; i < country.Length; i++)
                                country[i] = new Countries();
                            for (Int16 intI = 0; intI < length4; intI++)
                            {
                                country[intI].Name = mReader.ReadString();
                                country[intI].Currency = mReader.ReadString();
                            }
                            if (versionNumber <= 14)
                            {
                                System.Int16 length5 = Convert.ToInt16(mReader.ReadString());
                                try
                                {
                                    title = null;
                                }
                                catch (Exception /* e */)
                                {
                                };
                                title = new Titles[length5];
                                for (int i = 0; i < title.Length; i++)
                                    title[i] = new Titles();
                                for (Int16 intI = 0; intI < length5; intI++)
                                    title[intI].Name = mReader.ReadString();
                            }
                        }
                    }
                    // From here the message flags and the search limit are read for every version,
                    // so they sit at the same position in every layout.
                    boolMessageValidate = Convert.ToBoolean(mReader.ReadString());
                    boolMessageDelete = Convert.ToBoolean(mReader.ReadString());
                    boolMessageHelp = Convert.ToBoolean(mReader.ReadString());
                    searchMaxResults = Convert.ToInt16(mReader.ReadString());
                    // The number-series, OCR, reminder and standard-discount fields are present
                    // only in files at version 14 or lower, and must be read in exactly this
                    // order.
                    if (versionNumber <= 14)
                    {
                        minimumOrderNumber = Convert.ToInt32(mReader.ReadString());
                        separateOrderNumber = Convert.ToBoolean(mReader.ReadString());
                        increamentOrderNumber = Convert.ToInt32(mReader.ReadString());
                        minimumTicketNumber = Convert.ToInt32(mReader.ReadString());
                        increamentTicketNumber = Convert.ToInt32(mReader.ReadString());
                        minimumAgreementNumber = Convert.ToInt32(mReader.ReadString());
                        increamentAgreementNumber = Convert.ToInt32(mReader.ReadString());
                        minimumCustomerNumber = Convert.ToInt32(mReader.ReadString());
                        increamentCustomerNumber = Convert.ToInt32(mReader.ReadString());
                        generateCustomerNumber = Convert.ToBoolean(mReader.ReadString());
                        minimumBillNumber = Convert.ToInt32(mReader.ReadString());
                        increamentBillNumber = Convert.ToInt32(mReader.ReadString());
                        minimumCreditBillNumber = Convert.ToInt32(mReader.ReadString());
                        increamentCreditBillNumber = Convert.ToInt32(mReader.ReadString());
                        minimumFeeNumber = Convert.ToInt32(mReader.ReadString());
                        increamentFeeNumber = Convert.ToInt32(mReader.ReadString());
                        ocrUse = Convert.ToBoolean(mReader.ReadString());
                        ocrCustomerNumber = Convert.ToBoolean(mReader.ReadString());
                        ocrBillNumber = Convert.ToBoolean(mReader.ReadString());
                        ocrOrganisationNumber = Convert.ToBoolean(mReader.ReadString());
                        // These three order values are Int16 strings, and the OCR length limits
                        // below are parsed the same way.
                        ocrCustomerNumberOrder = Convert.ToInt16(mReader.ReadString());
                        ocrBillNumberOrder = Convert.ToInt16(mReader.ReadString());
                        ocrOrganisationNumberOrder = Convert.ToInt16(mReader.ReadString());
                        maximumOcrNumber = Convert.ToInt16(mReader.ReadString());
                        minimumOcrNumber = Convert.ToInt16(mReader.ReadString());
                        fillOcrNumber = mReader.ReadString();
                        maxBillRemind = Convert.ToInt16(mReader.ReadString());
                        feeBillRemind = Convert.ToInt16(mReader.ReadString());
                        maxOneBillRemind = Convert.ToBoolean(mReader.ReadString());
                        boolRebillRees = Convert.ToBoolean(mReader.ReadString());
                        boolUpdateFeeDescription = Convert.ToBoolean(mReader.ReadString());
                        strUpdateFeeDescription = mReader.ReadString();
                        // The standard discounts are a count followed by that many percent
                        // strings, parsed with the current culture.
                        Int16 standardDiscountLength = Convert.ToInt16(mReader.ReadString());
                        try
                        {
                            standardDiscount = null;
                        }
                        catch (Exception /* e */)
                        {
                        };
                        standardDiscount = new StandardDiscounts[standardDiscountLength];
                        for (int i = 0; i < standardDiscount.Length; i++)
                            standardDiscount[i] = new StandardDiscounts();
                        for (int intI = 0; intI < standardDiscountLength; intI++)
                            standardDiscount[intI].Percent = Convert.ToSingle(mReader.ReadString());
                    }
                    // The basic save-file options for bills, reminders and credit bills are read
                    // for every version.
                    saveFileAuto = Convert.ToBoolean(mReader.ReadString());
                    saveFileResolution = Convert.ToInt16(mReader.ReadString());
                    saveFileBit = Convert.ToInt16(mReader.ReadString());
                    saveFileFormat = mReader.ReadString();
                    saveFileTransparent = Convert.ToBoolean(mReader.ReadString());
                    saveFileNameBill = mReader.ReadString();
                    saveFileNameBillRemind = mReader.ReadString();
                    saveFileNameCreditBill = mReader.ReadString();
                    saveFilePathBill = mReader.ReadString();
                    saveFilePathBillRemind = mReader.ReadString();
                    saveFilePathCreditBill = mReader.ReadString();
                    // The customer, agreement and cancellation document names and paths are
                    // present from version 2.
                    if (versionNumber >= 2)
                    {
                        saveFileNameDocumentCustomer = mReader.ReadString();
                        saveFileNameDocumentAgreement = mReader.ReadString();
                        saveFileNameDocumentCancel = mReader.ReadString();
                        saveFilePathDocumentCustomer = mReader.ReadString();
                        saveFilePathDocumentAgreement = mReader.ReadString();
                        saveFilePathDocumentCancel = mReader.ReadString();
                    }
                    // The twelve print-date and document-date flags are present from version 3, in
                    // the same order the save writes them.
                    if (versionNumber >= 3)
                    {
                        saveFileBillPrintDate = Convert.ToBoolean(mReader.ReadString());
                        saveFileBillRemindPrintDate = Convert.ToBoolean(mReader.ReadString());
                        saveFileCreditBillPrintDate = Convert.ToBoolean(mReader.ReadString());
                        saveFileDocumentCustomerPrintDate = Convert.ToBoolean(mReader.ReadString());
                        saveFileDocumentAgreementPrintDate = Convert.ToBoolean(mReader.ReadString());
                        saveFileDocumentCancelPrintDate = Convert.ToBoolean(mReader.ReadString());
                        saveFileBillDocumentDate = Convert.ToBoolean(mReader.ReadString());
                        saveFileBillRemindDocumentDate = Convert.ToBoolean(mReader.ReadString());
                        saveFileCreditBillDocumentDate = Convert.ToBoolean(mReader.ReadString());
                        saveFileDocumentCustomerDocumentDate = Convert.ToBoolean(mReader.ReadString());
                        saveFileDocumentAgreementDocumentDate = Convert.ToBoolean(mReader.ReadString());
                        saveFileDocumentCancelDocumentDate = Convert.ToBoolean(mReader.ReadString());
                    }
                    // The offer document settings are present from version 13.
                    if (versionNumber >= 13)
                    {
                        saveFileNameOffer = mReader.ReadString();
                        saveFilePathOffer = mReader.ReadString();
                        saveFileOfferPrintDate = Convert.ToBoolean(mReader.ReadString());
                        saveFileOfferDocumentDate = Convert.ToBoolean(mReader.ReadString());
                    }
                    // These search and new-marking options are read for every version and come
                    // before the version-4 substring flag.
                    boolOptimizePerformance = Convert.ToBoolean(mReader.ReadString());
                    boolAdvancedSearchAuto = Convert.ToBoolean(mReader.ReadString());
                    boolAdvancedSearchOpen = Convert.ToBoolean(mReader.ReadString());
                    boolUnmarkNewAuto = Convert.ToBoolean(mReader.ReadString());
                    boolUnmarkNewDays = Convert.ToBoolean(mReader.ReadString());
                    intUnmarkNewDays = Convert.ToInt16(mReader.ReadString());
                    // The substring flag is present from version 4. It sits between
                    // intUnmarkNewDays and maxDropDown in the stream.
                    if (versionNumber >= 4)
                    {
                        boolIncludeAllSubstrings = Convert.ToBoolean(mReader.ReadString());
                    }
                    maxDropDown = Convert.ToInt16(mReader.ReadString());
                    fillCustomerComboBoxes = Convert.ToBoolean(mReader.ReadString());
                    customerSearchHistory = Convert.ToInt16(mReader.ReadString());
                    // The document-insert flags are present from version 3 but are stored after
                    // the drop-down and search-history values.
                    if (versionNumber >= 3)
                    {
                        boolInsertDocumentAgreement = Convert.ToBoolean(mReader.ReadString());
                        boolInsertDocumentAgreementAsk = Convert.ToBoolean(mReader.ReadString());
                        boolInsertDocumentCancel = Convert.ToBoolean(mReader.ReadString());
                        boolInsertDocumentCancelAsk = Convert.ToBoolean(mReader.ReadString());
                    }
                    // The PDF metadata, security flags, passwords and permission flags are present
                    // from version 4.
                    if (versionNumber >= 4)
                    {
                        pdfTitle = mReader.ReadString();
                        pdfAuthor = mReader.ReadString();
                        pdfSubject = mReader.ReadString();
                        pdfKeywords = mReader.ReadString();
                        pdfSecurityBill = Convert.ToBoolean(mReader.ReadString());
                        pdfSecurityBillRemind = Convert.ToBoolean(mReader.ReadString());
                        pdfSecurityCreditBill = Convert.ToBoolean(mReader.ReadString());
                        pdfSecurityDocumentAgreement = Convert.ToBoolean(mReader.ReadString());
                        pdfSecurityDocumentCustomer = Convert.ToBoolean(mReader.ReadString());
                        pdfSecurityDocumentCancel = Convert.ToBoolean(mReader.ReadString());
                        pdfUserPassword = mReader.ReadString();
                        pdfOwnerPassword = mReader.ReadString();
                        pdfEncrypted40Bit = Convert.ToBoolean(mReader.ReadString());
                        pdfPermitAccessibilityExtractContent = Convert.ToBoolean(mReader.ReadString());
                        pdfPermitAnnotations = Convert.ToBoolean(mReader.ReadString());
                        pdfPermitAssembleDocument = Convert.ToBoolean(mReader.ReadString());
                        pdfPermitExtractContent = Convert.ToBoolean(mReader.ReadString());
                        pdfPermitFormsFill = Convert.ToBoolean(mReader.ReadString());
                        pdfPermitFullQualityPrint = Convert.ToBoolean(mReader.ReadString());
                        pdfPermitModifyDocument = Convert.ToBoolean(mReader.ReadString());
                        pdfPermitPrint = Convert.ToBoolean(mReader.ReadString());
                    }
                    if (versionNumber >= 6)
                    {
                        string tempOrder = mReader.ReadString();
                        sqlOrderResults = tempOrder;
                        // Only "ASC", "DESC" or an empty string are kept. Any other stored text is
                        // replaced by an empty string.
                        if (tempOrder != "ASC" && sqlOrderResults != "DESC" && sqlOrderResults != "") sqlOrderResults = "";
                    }
                    // The mail server settings are present from version 7. The port is kept as
                    // text rather than parsed.
                    if (versionNumber >= 7)
                    {
                        emailSmptServer = mReader.ReadString();
                        emailPort = mReader.ReadString();
                        emailTimeOut = Convert.ToInt16(mReader.ReadString());
                        emailPickupDirectoryLocation = mReader.ReadString();
                        emailSpecifiedPickupDirectory = Convert.ToBoolean(mReader.ReadString());
                        emailFileName = mReader.ReadString();
                    }
                    if (versionNumber >= 9)
                    {
                        emailWait = Convert.ToInt16(mReader.ReadString());
                        emailMax = Convert.ToInt16(mReader.ReadString());
                    }
                    // The sleep-mode flag is present from version 16.
                    if (versionNumber >= 16)
                    {
                        emailPreventSleepMode = Convert.ToBoolean(mReader.ReadString());
                    }
                    if (versionNumber >= 17)
                    {
                        // The username and password are stored as EnCryptString output and are
                        // passed through DeCryptString on the way in.
                        emailUsername = DeCryptString(mReader.ReadString());
                        emailPassword = DeCryptString(mReader.ReadString());
                        emailSsl = Convert.ToBoolean(mReader.ReadString());
                    }
                    // The culture name and code page are present from version 8, even though they
                    // are stored after the version 9, 16 and 17 email fields.
                    if (versionNumber >= 8)
                    {
                        cultureName = mReader.ReadString();
                        encodingCodePage = Convert.ToInt32(mReader.ReadString());
                    }
                    if (versionNumber >= 12)
                    {
                        intUpdateCurrentListMax = Convert.ToInt32(mReader.ReadString());
                    }
                    // The text-document save settings are present from version 18.
                    if (versionNumber >= 18)
                    {
                        saveFileNameTextDocument = mReader.ReadString();
                        saveFilePathTextDocument = mReader.ReadString();
                        saveFileDateTextDocument = Convert.ToBoolean(mReader.ReadString());
                    }
                    // Files older than version 19 get fixed defaults here: suggest city on, both
                    // add-city flags off.
                    if (versionNumber >= 19)
                    {
                        customerSuggestCity = Convert.ToBoolean(mReader.ReadString());
                        customerAddCitiesCapital = Convert.ToBoolean(mReader.ReadString());
                        customerAddCities = Convert.ToBoolean(mReader.ReadString());
                    }
                    else
                    {
                        customerSuggestCity = true;
                        customerAddCitiesCapital = false;
                        customerAddCities = false;
                    }
                    // Files older than version 20 default to suggesting the country.
                    if (versionNumber >= 20)
                    {
                        customerSuggestCountry = Convert.ToBoolean(mReader.ReadString());
                    }
                    else
                    {
                        customerSuggestCountry = true;
                    }
                    // Start min-max
                    if (emailTimeOut < 1 || emailTimeOut > 9999) emailTimeOut = 1;
                    // Like the timeout above, the wait and the maximum are forced to 1 when they
                    // fall outside 1 to 9999. For example, 0 or 10000 becomes 1. This also covers
                    // older files that never stored these fields.
                    if (emailWait < 1 || emailWait > 9999) emailWait = 1;
                    if (emailMax < 1 || emailMax > 9999) emailMax = 1;
                    // On success the stream is closed and the caption restored before returning.
                    // The finally block still runs ProcessStop after this return.
                    fs.Close();
                    Text = tempTitle;
                    return(true);
                }
                catch (Exception E)
                {
                    // fs is null if the very first open failed, and the resulting
                    // NullReferenceException is swallowed here. On a later attempt it may still
                    // point at an earlier, already closed stream.
                    try
                    {
                        fs.Close();
                    }
                    catch (Exception /* eClose */)
                    {
                    }
                    // A missing file ends the loop at once. Every other exception falls through to
                    // the pause and the next attempt.
                    if (E is FileNotFoundException) break;
                    // The pause before the next attempt lasts timeBetweenSaveLoad milliseconds.
                    Thread.Sleep((int)timeBetweenSaveLoad);
                }
                finally
                {
                    // ProcessStop runs once per attempt, including the attempt that succeeds or
                    // the one that breaks out.
                    ProcessStop();
                }
            };
            // This point is reached only when the file is missing or all maxLoadAttempts passes
            // threw.
            Text = tempTitle;
            return false;
        }

        /// <summary>
        /// Writes only the culture name and the code page, behind the same version tag as the full
        /// settings file. It retries up to maxSaveAttempts times and returns false if every attempt
        /// throws.
        /// </summary>
        private bool SaveSimplifiedSettings()
        {
            FileStream fs = null;
            for (int intAttempt = 0; intAttempt < maxSaveAttempts; ++intAttempt)
            {
                try
                {
                    // FileMode.Create replaces any existing file, so a write that fails partway
                    // can leave a truncated file until a later attempt succeeds.
                    fs = new FileStream(binDirectory + @"EEset_Simple.bin", FileMode.Create);
                    BinaryWriter mWriter = new BinaryWriter(fs);
                    // The tag has 10 characters, so the version parsing in LoadSettings would read
                    // it as version 20.
                    mWriter.Write("Settings20");
                    mWriter.Write(cultureName);
                    // As in the full file, the code page is stored as a decimal string rather than
                    // as a binary integer.
                    mWriter.Write(encodingCodePage.ToString());
                    fs.Close();
                    return(true);
                }
                catch (Exception)
                {
                    try
                    {
                        fs.Close();
                    }
                    catch (Exception /* e */)
                    {
                    }
                    // Unlike LoadSettings, this method does not stop early on any particular
                    // exception type and always pauses before the next try.
                    Thread.Sleep((int)timeBetweenSaveLoad);
                }
            };
            // After the last failed attempt the stream is closed once more, and any exception from
            // that is ignored.
            try
            {
                fs.Close();
            }
            catch (Exception /* e */)
            {
            }
            return false;
        }

        /// <summary>
        /// Writes every current setting to EEset.bin in the version-20 layout, in exactly the order
        /// LoadSettings reads for that version. It returns true on the first complete write and
        /// false after maxSaveAttempts failures.
        /// </summary>
        private bool SaveSettings()
        {
            string tempTitle = Text;
            FileStream fs = null;
            for (int intAttempt = 0; intAttempt < maxSaveAttempts; ++intAttempt)
            {
                try
                {
                    // FileMode.Create truncates EEset.bin before writing. If a write fails
                    // partway, a load before the next successful save would hit end-of-stream and
                    // retry.
                    fs = new FileStream(binDirectory + @"EEset.bin", FileMode.Create);
                    BinaryWriter mWriter = new BinaryWriter(fs);
                    // This tag makes LoadSettings parse version 20. That skips every block guarded
                    // by version 13 or 14 and lower, none of which are written here.
                    mWriter.Write("Settings20");
                    // The count goes first so that the loader can size documentSize before reading
                    // the X, Y and name triplets.
                    mWriter.Write(documentSize.Length.ToString());
                    // Floats are written with the current culture's separator. LoadSettings turns
                    // commas into points before parsing, so either form reads back.
                    mWriter.Write(floatPixelPerCm.ToString());
                    for (int i = 0; i < documentSize.Length; i++)
                    {
                        mWriter.Write(documentSize[i].X.ToString());
                        mWriter.Write(documentSize[i].Y.ToString());
                        mWriter.Write(documentSize[i].Name);
                    }
                    // Every value from here on must stay in the same position as its matching read
                    // in LoadSettings. Inserting or reordering one line shifts every field after
                    // it.
                    mWriter.Write(boolMessageValidate.ToString());
                    mWriter.Write(boolMessageDelete.ToString());
                    mWriter.Write(boolMessageHelp.ToString());
                    mWriter.Write(searchMaxResults.ToString());
                    // BinaryWriter.Write(string) throws on null. A null string field therefore
                    // fails the attempt and is retried like an I/O error.
                    mWriter.Write(saveFileAuto.ToString());
                    mWriter.Write(saveFileResolution.ToString());
                    mWriter.Write(saveFileBit.ToString());
                    mWriter.Write(saveFileFormat);
                    mWriter.Write(saveFileTransparent.ToString());
                    mWriter.Write(saveFileNameBill);
                    mWriter.Write(saveFileNameBillRemind);
                    mWriter.Write(saveFileNameCreditBill);
                    mWriter.Write(saveFilePathBill);
                    mWriter.Write(saveFilePathBillRemind);
                    mWriter.Write(saveFilePathCreditBill);
                    mWriter.Write(saveFileNameDocumentCustomer);
                    mWriter.Write(saveFileNameDocumentAgreement);
                    mWriter.Write(saveFileNameDocumentCancel);
                    mWriter.Write(saveFilePathDocumentCustomer);
                    mWriter.Write(saveFilePathDocumentAgreement);
                    mWriter.Write(saveFilePathDocumentCancel);
                    mWriter.Write(saveFileBillPrintDate.ToString());
                    mWriter.Write(saveFileBillRemindPrintDate.ToString());
                    mWriter.Write(saveFileCreditBillPrintDate.ToString());
                    mWriter.Write(saveFileDocumentCustomerPrintDate.ToString());
                    mWriter.Write(saveFileDocumentAgreementPrintDate.ToString());
                    mWriter.Write(saveFileDocumentCancelPrintDate.ToString());
                    mWriter.Write(saveFileBillDocumentDate.ToString());
                    mWriter.Write(saveFileBillRemindDocumentDate.ToString());
                    mWriter.Write(saveFileCreditBillDocumentDate.ToString());
                    mWriter.Write(saveFileDocumentCustomerDocumentDate.ToString());
                    mWriter.Write(saveFileDocumentAgreementDocumentDate.ToString());
                    mWriter.Write(saveFileDocumentCancelDocumentDate.ToString());
                    // The offer fields follow the twelve date flags directly, matching the
                    // version-13 block in LoadSettings.
                    mWriter.Write(saveFileNameOffer);
                    mWriter.Write(saveFilePathOffer);
                    mWriter.Write(saveFileOfferPrintDate.ToString());
                    mWriter.Write(saveFileOfferDocumentDate.ToString());
                    mWriter.Write(boolOptimizePerformance.ToString());
                    mWriter.Write(boolAdvancedSearchAuto.ToString());
                    mWriter.Write(boolAdvancedSearchOpen.ToString());
                    mWriter.Write(boolUnmarkNewAuto.ToString());
                    mWriter.Write(boolUnmarkNewDays.ToString());
                    mWriter.Write(intUnmarkNewDays.ToString());
                    // The substring flag is written here, between intUnmarkNewDays and
                    // maxDropDown, because LoadSettings reads it at this point.
                    mWriter.Write(boolIncludeAllSubstrings.ToString());
                    mWriter.Write(maxDropDown.ToString());
                    mWriter.Write(fillCustomerComboBoxes.ToString());
                    mWriter.Write(customerSearchHistory.ToString());
                    mWriter.Write(boolInsertDocumentAgreement.ToString());
                    mWriter.Write(boolInsertDocumentAgreementAsk.ToString());
                    mWriter.Write(boolInsertDocumentCancel.ToString());
                    mWriter.Write(boolInsertDocumentCancelAsk.ToString());
                    // The PDF passwords are written as plain strings, unlike the email credentials
                    // below, which go through EnCryptString.
                    mWriter.Write(pdfTitle);
                    mWriter.Write(pdfAuthor);
                    mWriter.Write(pdfSubject);
                    mWriter.Write(pdfKeywords);
                    mWriter.Write(pdfSecurityBill.ToString());
                    mWriter.Write(pdfSecurityBillRemind.ToString());
                    mWriter.Write(pdfSecurityCreditBill.ToString());
                    mWriter.Write(pdfSecurityDocumentAgreement.ToString());
                    mWriter.Write(pdfSecurityDocumentCustomer.ToString());
                    mWriter.Write(pdfSecurityDocumentCancel.ToString());
                    mWriter.Write(pdfUserPassword);
                    mWriter.Write(pdfOwnerPassword);
                    mWriter.Write(pdfEncrypted40Bit.ToString());
                    mWriter.Write(pdfPermitAccessibilityExtractContent.ToString());
                    mWriter.Write(pdfPermitAnnotations.ToString());
                    mWriter.Write(pdfPermitAssembleDocument.ToString());
                    mWriter.Write(pdfPermitExtractContent.ToString());
                    mWriter.Write(pdfPermitFormsFill.ToString());
                    mWriter.Write(pdfPermitFullQualityPrint.ToString());
                    mWriter.Write(pdfPermitModifyDocument.ToString());
                    mWriter.Write(pdfPermitPrint.ToString());
                    // The sort order is written as stored, and LoadSettings reduces any value
                    // other than ASC, DESC or empty to an empty string.
                    mWriter.Write(sqlOrderResults);
                    // The email fields follow the order LoadSettings reads: the version-7 group,
                    // the version-9 wait and maximum, the version-16 flag and the version-17
                    // credentials.
                    mWriter.Write(this.emailSmptServer);
                    mWriter.Write(this.emailPort);
                    mWriter.Write(this.emailTimeOut.ToString());
                    mWriter.Write(emailPickupDirectoryLocation);
                    mWriter.Write(emailSpecifiedPickupDirectory.ToString());
                    mWriter.Write(emailFileName);
                    mWriter.Write(emailWait.ToString());
                    mWriter.Write(emailMax.ToString());
                    mWriter.Write(emailPreventSleepMode.ToString());
                    // The username and password are written as EnCryptString output, and
                    // LoadSettings passes them back through DeCryptString.
                    mWriter.Write(this.EnCryptString(emailUsername));
                    mWriter.Write(this.EnCryptString(emailPassword));
                    mWriter.Write(emailSsl.ToString());
                    // The culture name and code page come after the email fields here, matching
                    // the version-8 read position in LoadSettings.
                    mWriter.Write(cultureName);
                    mWriter.Write(encodingCodePage.ToString());
                    mWriter.Write(intUpdateCurrentListMax.ToString());
                    mWriter.Write(saveFileNameTextDocument);
                    mWriter.Write(saveFilePathTextDocument);
                    mWriter.Write(saveFileDateTextDocument.ToString());
                    // These four flags are the last fields, read from version 19 and 20 onward.
                    // Anything appended after them must also be read after them in LoadSettings.
                    mWriter.Write(customerSuggestCity.ToString());
                    mWriter.Write(customerAddCitiesCapital.ToString());
                    mWriter.Write(customerAddCities.ToString());
                    mWriter.Write(customerSuggestCountry.ToString());
                    // The stream is closed before returning so the file is complete on disk, and
                    // the caption is restored in case a retry changed it.
                    fs.Close();
                    Text = tempTitle;
                    return(true);
                }
                catch (Exception)
                {
                    try
                    {
                        fs.Close();
                    }
                    catch (Exception /* e */)
                    {
                    }
                    // During retries the caption shows the original title plus a status suffix,
                    // and each later exit resets it to tempTitle.
                    Text = tempTitle + " (Sparar Inställningar...)";
                    Thread.Sleep((int)timeBetweenSaveLoad);
                }
            };
            // If every attempt failed, the stream is closed once more and any exception from that
            // is ignored, as in SaveSimplifiedSettings.
            try
            {
                fs.Close();
            }
            catch (Exception /* e */)
            {
            }
            Text = tempTitle;
            return false;
        }
    }
}
