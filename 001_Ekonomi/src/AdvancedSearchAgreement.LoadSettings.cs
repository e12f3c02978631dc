/*
 * Restores the form's saved settings from EEset.bin in binDirectory, where every value, numbers
 * and flags included, is stored as a length-prefixed string and converted after reading. A header
 * string gives a layout version. That version decides which legacy blocks are read (version 14 and
 * older, or 13 for currencies) and which newer blocks, added from version 2 up to 20, are present.
 * Reads must follow the exact sequence the writer used. The load calls ProcessStart once and
 * ProcessStop after every attempt, retries on any failure except a missing file, then clamps a few
 * email values and puts the window title back.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class AdvancedSearchAgreement
    {
        /// <summary>
        /// Reads EEset.bin in the exact field order SaveSettings writes, skipping blocks by file
        /// version. Returns true on success, and false if the file is missing or every attempt
        /// fails.
        /// </summary>
        private bool LoadSettings()
        {
            // The address is fetched before the file is opened, so it is refreshed even when the
            // load later fails or the file is missing.
            localIpAddress = GetInformationIpAddress();

            BinaryReader reader;
            // Every count is parsed with Convert.ToInt16 and so never exceeds 32767, which lets a
            // short loop counter reach it without overflowing.
            short liVersion, loop, loop2, loop3, i, intunit;
            string strVersion;
            // The title is saved once, before any attempt, and written back at the success return
            // and after the last failed attempt.
            string strTitle = this.Text;

            ProcessStart();
            // Declared outside the loop so every catch can reach it. It is still null when the
            // constructor throws on the first attempt, and on a later attempt it may still hold
            // the stream that the previous attempt already closed.
            FileStream fileIo = null;

            // Any exception other than FileNotFoundException closes the stream, waits
            // timeBetweenSaveLoad and retries, up to maxLoadAttempts times. A missing file returns
            // false at once.
            for (int i3 = 0; i3 < maxLoadAttempts; i3++)
            {
                try
                {
                    // FileShare.Read lets other readers open the file at the same time. If the
                    // file is held open for writing elsewhere, the constructor throws an
                    // IOException, and that attempt takes the retry path.
                    fileIo = new FileStream(binDirectory + "EEset.bin", FileMode.Open, FileAccess.Read, FileShare.Read);
                    // BinaryReader.ReadString reads a length-prefixed string, and reading past the
                    // end throws EndOfStreamException, so a truncated file also ends in the retry
                    // path.
                    reader = new BinaryReader(fileIo);
                    // The header is "Settings" followed by the version digits. "Settings9" has 9
                    // characters and gives version 9, and "Settings20" has 10 and gives version
                    // 20. Any other length leaves the version at 0, so the oldest layout is
                    // assumed.
                    strVersion = reader.ReadString();
                    // Reset on each attempt so that a retry never reuses a version parsed during
                    // an earlier failed read.
                    liVersion = 0;

                    // Only the length is checked, not the Settings prefix, so any nine-character
                    // header yields the character at index 8. A non-digit there makes
                    // Convert.ToInt16 throw FormatException, which is retried like any other read
                    // error.
                    if (strVersion.Length == 9)
                    {
                        liVersion = Convert.ToInt16(strVersion.Substring(8, 1));
                    }
                    else if (strVersion.Length == 10)
                    {
                        // Two characters are taken from index 8, so "Settings09" also gives
                        // version 9, and a ten-character header can carry versions up to 99.
                        liVersion = Convert.ToInt16(strVersion.Substring(8, 2));
                    }

                    // These blocks are read only from version 14 or older files, and SaveSettings
                    // no longer writes them. In a version 15+ file they are skipped, and the
                    // arrays keep their current contents.
                    if (liVersion <= 14)
                    {
                        try
                        {
                            priceGroup = null;
                        }
                        catch (Exception) { }
                        // The old layout always holds exactly five price group names, with no
                        // count in front of them.
                        priceGroup = new PriceGroup[5];
                        // Each slot gets a new object first, and the names are read into the slots
                        // in a second pass. The array is always replaced, so names from an earlier
                        // load are discarded.
                        for (int i4 = 0; i4 < priceGroup.Length; i4++) priceGroup[i4] = new PriceGroup();
                        for (int i4 = 0; i4 < priceGroup.Length; i4++)
                        {
                            priceGroup[i4].Name = reader.ReadString();
                        }
                    }

                    // The count is stored as text. A non-numeric or negative value throws, which
                    // sends the load into the retry path.
                    int iDocumentSize = Convert.ToInt16(reader.ReadString());

                    // The comma is swapped for a dot and the text is parsed with the invariant
                    // culture. "37,8" and "37.8" therefore both give 37.8, whatever the machine's
                    // regional settings, and the document sizes below use the same conversion.
                    floatPixelPerCm = Convert.ToSingle(reader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);

                    try
                    {
                        documentSize = null;
                    }
                    catch (Exception) { }
                    // A stored count of 0 gives an empty array, and the loop below then reads
                    // nothing more for this block.
                    documentSize = new DocumentSize[iDocumentSize];

                    for (int i4 = 0; i4 < documentSize.Length; i4++) documentSize[i4] = new DocumentSize();
                    // Each entry uses exactly three strings in this order: X, Y and Name.
                    for (loop3 = 0; loop3 < iDocumentSize; loop3++)
                    {
                        documentSize[loop3].X = Convert.ToSingle(reader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        documentSize[loop3].Y = Convert.ToSingle(reader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        documentSize[loop3].Name = reader.ReadString();

                        // Each dimension is clamped to 1..99. For example, a stored X of 150
                        // becomes 99 and 0.5 becomes 1.
                        if (documentSize[loop3].X > 99)
                            documentSize[loop3].X = 99;
                        if (documentSize[loop3].X < 1)
                            documentSize[loop3].X = 1;

                        if (documentSize[loop3].Y > 99)
                            documentSize[loop3].Y = 99;
                        if (documentSize[loop3].Y < 1)
                            documentSize[loop3].Y = 1;
                    }

                    // Terms, units, VAT rates, countries and titles each start with their own
                    // count string, followed by that many records, and they appear only in files
                    // of version 14 or older.
                    if (liVersion <= 14)
                    {
                        short intTerms = Convert.ToInt16(reader.ReadString());

                        try
                        {
                            term = null;
                        }
                        catch (Exception) { }
                        // Because the array is rebuilt here, a file holding fewer terms than are
                        // currently loaded drops the extra ones.
                        term = new Terms[intTerms];

                        for (int i4 = 0; i4 < term.Length; i4++) term[i4] = new Terms();
                        for (loop2 = 0; loop2 < intTerms; loop2++)
                        {
                            term[loop2].Name = reader.ReadString();
                            // Days must be a whole number within the Int16 range. A value such as
                            // "30.5" throws FormatException and restarts the whole load from the
                            // header.
                            term[loop2].Days = Convert.ToInt16(reader.ReadString());
                        }
                    }

                    if (liVersion <= 14)
                    {
                        intunit = Convert.ToInt16(reader.ReadString());
                        try
                        {
                            unit = null;
                        }
                        catch (Exception) { }
                        // Each unit record uses two strings: the name, then the abbreviation.
                        unit = new Units[intunit];
                        for (int i4 = 0; i4 < unit.Length; i4++) unit[i4] = new Units();
                        for (loop = 0; loop < intunit; loop++)
                        {
                            unit[loop].Name = reader.ReadString();
                            unit[loop].Abbreviation = reader.ReadString();
                        }
                    }

                    // Currencies are read only up to version 13, one version earlier than the
                    // other legacy blocks. Inside the block, fields added in versions 10 and 11
                    // are read only when present.
                    if (liVersion <= 13)
                    {
                        short intCurrencies = Convert.ToInt16(reader.ReadString());
                        try
                        {
                            currency = null;
                        }
                        catch (Exception) { }
                        currency = new Currencies[intCurrencies];
                        for (int i4 = 0; i4 < currency.Length; i4++) currency[i4] = new Currencies();
                        // Every currency record holds twelve strings, with two more from version
                        // 10 and one more from version 11, and a single miscounted read here
                        // shifts every later field.
                        for (i = 0; i < intCurrencies; i++)
                        {
                            currency[i].International = reader.ReadString();
                            currency[i].Name = reader.ReadString();
                            currency[i].Abbreviation = reader.ReadString();
                            currency[i].Suffix = Convert.ToBoolean(reader.ReadString());
                            currency[i].Decimals = Convert.ToInt16(reader.ReadString());
                            // Round, Ignore and Redebit are parsed with the current culture and
                            // without the comma replacement used for the document sizes, so the
                            // stored text must use the decimal separator of the machine that reads
                            // it.
                            currency[i].Round = Convert.ToDouble(reader.ReadString());
                            currency[i].Divider = Convert.ToBoolean(reader.ReadString());
                            currency[i].StringDivider = reader.ReadString();
                            currency[i].UseInternational = Convert.ToBoolean(reader.ReadString());
                            currency[i].UseAbbreviation = Convert.ToBoolean(reader.ReadString());
                            currency[i].Ignore = Convert.ToDouble(reader.ReadString());
                            currency[i].Redebit = Convert.ToDouble(reader.ReadString());
                            // A version 9 file skips these two reads. Since the array was just
                            // rebuilt, RoundUp and RoundDown keep whatever a new Currencies object
                            // starts with rather than any earlier value.
                            if (liVersion >= 10)
                            {
                                currency[i].RoundUp = Convert.ToBoolean(reader.ReadString());
                                currency[i].RoundDown = Convert.ToBoolean(reader.ReadString());
                            }
                            if (liVersion >= 11)
                            {
                                currency[i].Default = Convert.ToBoolean(reader.ReadString());
                            }
                        }
                    }

                    if (liVersion <= 14)
                    {
                        short intVat = Convert.ToInt16(reader.ReadString());
                        try
                        {
                            vat = null;
                        }
                        catch (Exception) { }
                        vat = new Vats[intVat];
                        for (int i4 = 0; i4 < vat.Length; i4++) vat[i4] = new Vats();
                        for (loop3 = 0; loop3 < intVat; loop3++)
                        {
                            vat[loop3].Name = reader.ReadString();
                            // Percentage goes through Convert.ToSingle with the current culture,
                            // so it depends on the decimal separator in the same way as the
                            // currency amounts.
                            vat[loop3].Percentage = Convert.ToSingle(reader.ReadString());
                        }
                    }

                    if (liVersion <= 14)
                    {
                        short intCountries = Convert.ToInt16(reader.ReadString());
                        try
                        {
                            country = null;
                        }
                        catch (Exception) { }
                        country = new Countries[intCountries];
                        for (int i4 = 0; i4 < country.Length; i4++) country[i4] = new Countries();
                        for (loop = 0; loop < intCountries; loop++)
                        {
                            // Each country record uses two strings: the name, then the currency
                            // text.
                            country[loop].Name = reader.ReadString();
                            country[loop].Currency = reader.ReadString();
                        }
                    }

                    if (liVersion <= 14)
                    {
                        short intTitle = Convert.ToInt16(reader.ReadString());
                        try
                        {
                            title = null;
                        }
                        catch (Exception) { }
                        title = new Titles[intTitle];
                        for (int i4 = 0; i4 < title.Length; i4++) title[i4] = new Titles();
                        for (loop = 0; loop < intTitle; loop++)
                        {
                            // A title record is a single string.
                            title[loop].Name = reader.ReadString();
                        }
                    }

                    // Every value is read in sequence, so each Convert here must match what was
                    // written at this position. One extra or missing read shifts all later fields.
                    boolMessageValidate = Convert.ToBoolean(reader.ReadString());
                    boolMessageDelete = Convert.ToBoolean(reader.ReadString());
                    boolMessageHelp = Convert.ToBoolean(reader.ReadString());

                    // searchMaxResults is kept as read. Unlike the email values at the end, it
                    // gets no range check in this method.
                    searchMaxResults = Convert.ToInt16(reader.ReadString());

                    if (liVersion <= 14)
                    {
                        // The numbering, OCR, reminder and discount settings below are read only
                        // from files of version 14 or older, so a newer file leaves them at their
                        // current values.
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

                        // Rabatt i förväg
                        short intDiscount = Convert.ToInt16(reader.ReadString());

                        try
                        {
                            standardDiscount = null;
                        }
                        catch (Exception) { }
                        // The discount list is the last record list in the legacy section. Its
                        // count is read just above, and each record is one percentage string
                        // parsed with the current culture.
                        standardDiscount = new StandardDiscounts[intDiscount];

                        for (int i4 = 0; i4 < standardDiscount.Length; i4++) standardDiscount[i4] = new StandardDiscounts();
                        for (i = 0; i < intDiscount; i++)
                        {
                            standardDiscount[i].Percent = Convert.ToSingle(reader.ReadString());
                        }
                    }

                    // The image export settings are present in every version. They follow
                    // searchMaxResults directly in a version 15+ file, or follow the discount list
                    // in an older one.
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

                    // Each versioned block is read only when the file is new enough to contain it.
                    // In an older file these fields keep whatever value they held before the load.
                    if (liVersion >= 2)
                    {
                        saveFileNameDocumentCustomer = reader.ReadString();
                        saveFileNameDocumentAgreement = reader.ReadString();
                        saveFileNameDocumentCancel = reader.ReadString();
                        saveFilePathDocumentCustomer = reader.ReadString();
                        saveFilePathDocumentAgreement = reader.ReadString();
                        saveFilePathDocumentCancel = reader.ReadString();
                    }

                    if (liVersion >= 3)
                    {
                        // Version 3 adds twelve flags: a print-date flag for each of six document
                        // kinds, then a document-date flag for the same six kinds in the same
                        // order.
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

                    // Version 13 adds the offer document's name, path and two date flags.
                    if (liVersion >= 13)
                    {
                        saveFileNameOffer = reader.ReadString();
                        saveFilePathOffer = reader.ReadString();
                        saveFileOfferPrintDate = Convert.ToBoolean(reader.ReadString());
                        saveFileOfferDocumentDate = Convert.ToBoolean(reader.ReadString());
                    }

                    // Read in every version, right after the last save-file block that the file's
                    // version contains.
                    boolOptimizePerformance = Convert.ToBoolean(reader.ReadString());

                    boolAdvancedSearchAuto = Convert.ToBoolean(reader.ReadString());
                    boolAdvancedSearchOpen = Convert.ToBoolean(reader.ReadString());
                    boolUnmarkNewAuto = Convert.ToBoolean(reader.ReadString());
                    boolUnmarkNewDays = Convert.ToBoolean(reader.ReadString());
                    intUnmarkNewDays = Convert.ToInt16(reader.ReadString());
                    // This flag sits between intUnmarkNewDays and maxDropDown in the stream, so a
                    // version 4+ file has one extra string at this point compared with an older
                    // file.
                    if (liVersion >= 4)
                    {
                        boolIncludeAllSubstrings = Convert.ToBoolean(reader.ReadString());
                    }

                    maxDropDown = Convert.ToInt16(reader.ReadString());
                    fillCustomerComboBoxes = Convert.ToBoolean(reader.ReadString());
                    customerSearchHistory = Convert.ToInt16(reader.ReadString());

                    // These version 3 flags come after the customer settings, not beside the other
                    // version 3 fields, because reads follow stream order and not version order.
                    if (liVersion >= 3)
                    {
                        boolInsertDocumentAgreement = Convert.ToBoolean(reader.ReadString());
                        boolInsertDocumentAgreementAsk = Convert.ToBoolean(reader.ReadString());
                        boolInsertDocumentCancel = Convert.ToBoolean(reader.ReadString());
                        boolInsertDocumentCancelAsk = Convert.ToBoolean(reader.ReadString());
                    }

                    // Version 4 adds twenty-one strings: four for PDF metadata, six security flags
                    // (one per document kind), two passwords, the 40-bit flag and eight permission
                    // flags.
                    if (liVersion >= 4)
                    {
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
                        // The PDF passwords are read as stored, without the DeCryptString step
                        // that is applied to the email credentials.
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

                    // Only "ASC", "DESC" or the empty string is kept. Any other value is reset to
                    // empty.
                    if (liVersion >= 6)
                    {
                        // The comparison is ordinal and case-sensitive, so "asc" or "Desc" is
                        // replaced by the empty string, and only the exact upper-case words are
                        // kept.
                        string strTemp = reader.ReadString();
                        sqlOrderResults = strTemp;
                        if (strTemp != "ASC" && sqlOrderResults != "DESC" && sqlOrderResults != "")
                        {
                            sqlOrderResults = "";
                        }
                    }

                    // Email settings
                    if (liVersion >= 7)
                    {
                        // Version 7 adds the SMTP settings. The port is kept as text, while the
                        // timeout is an Int16 that is range-checked at the end.
                        emailSmptServer = reader.ReadString();
                        emailPort = reader.ReadString();
                        emailTimeOut = Convert.ToInt16(reader.ReadString());
                        emailPickupDirectoryLocation = reader.ReadString();
                        emailSpecifiedPickupDirectory = Convert.ToBoolean(reader.ReadString());
                        emailFileName = reader.ReadString();
                    }

                    if (liVersion >= 9)
                    {
                        // emailWait and emailMax first appear in version 9. In older files they
                        // keep their earlier values, which the checks at the end still clamp.
                        emailWait = Convert.ToInt16(reader.ReadString());
                        emailMax = Convert.ToInt16(reader.ReadString());
                    }

                    if (liVersion >= 16)
                    {
                        emailPreventSleepMode = Convert.ToBoolean(reader.ReadString());
                    }

                    if (liVersion >= 17)
                    {
                        // Credentials are stored through EnCryptString in SaveSettings and must
                        // pass through DeCryptString here.
                        emailUsername = DeCryptString(reader.ReadString());
                        emailPassword = DeCryptString(reader.ReadString());
                        // emailSsl is a plain flag, stored right after the two encrypted
                        // credentials.
                        emailSsl = Convert.ToBoolean(reader.ReadString());
                    }

                    // Although added in version 8, the culture name and code page come after the
                    // version 16 and 17 email fields in the stream, so those email reads must run
                    // first.
                    if (liVersion >= 8)
                    {
                        cultureName = reader.ReadString();
                        encodingCodePage = Convert.ToInt32(reader.ReadString());
                    }

                    if (liVersion >= 12)
                    {
                        // Present from version 12 onward; an older file leaves the current value
                        // in place.
                        intUpdateCurrentListMax = Convert.ToInt32(reader.ReadString());
                    }

                    if (liVersion >= 18)
                    {
                        // Version 18 adds the name, path and date flag for text documents.
                        saveFileNameTextDocument = reader.ReadString();
                        saveFilePathTextDocument = reader.ReadString();
                        saveFileDateTextDocument = Convert.ToBoolean(reader.ReadString());
                    }

                    // Files older than version 19 or 20 carry no city or country suggestion flags.
                    // These defaults apply instead.
                    if (liVersion >= 19)
                    {
                        customerSuggestCity = Convert.ToBoolean(reader.ReadString());
                        customerAddCitiesCapital = Convert.ToBoolean(reader.ReadString());
                        customerAddCities = Convert.ToBoolean(reader.ReadString());
                    }
                    else
                    {
                        customerSuggestCity = true;
                        customerAddCitiesCapital = false;
                        customerAddCities = false;
                    }

                    if (liVersion >= 20)
                    {
                        // Version 20 adds only this flag. A version 19 file reads the three city
                        // flags above but still gets the default of true here.
                        customerSuggestCountry = Convert.ToBoolean(reader.ReadString());
                    }
                    else
                    {
                        customerSuggestCountry = true;
                    }

                    // Control of values
                    short intEmailTimeout = emailTimeOut;
                    // A value outside 1..9999 is set to 1, not to the nearest bound, so a timeout
                    // of 0 and a timeout of 10000 both become 1. These checks run for every
                    // version, including files too old to contain the values.
                    if (intEmailTimeout < 1 || intEmailTimeout > 9999) emailTimeOut = 1;
                    short intEmailWait = emailWait;
                    if (intEmailWait < 1 || intEmailWait > 9999) emailWait = 1;
                    short intEmailMax = emailMax;
                    if (intEmailMax < 1 || intEmailMax > 9999) emailMax = 1;

                    // This only closes the stream on success. The title text is put back because
                    // SaveSettings may have changed it during its retries.
                    fileIo.Close();
                    this.Text = strTitle;
                    // The finally block still runs after this return, so ProcessStop is called.
                    return true;
                }
                catch (FileNotFoundException)
                {
                    // Close is wrapped because fileIo may still be null when the constructor
                    // itself threw, and the exception that results is swallowed.
                    try
                    {
                        fileIo.Close();
                    }
                    catch (Exception) { }
                    // A missing file ends the load at once, with no retry.
                    return false;
                }
                catch (Exception)
                {
                    // FormatException, OverflowException, EndOfStreamException and an IOException
                    // from a locked file all land here. The try around Close again covers a stream
                    // that is still null.
                    try
                    {
                        fileIo.Close();
                    }
                    catch (Exception) { }

                    // The wait also happens after the last attempt, so with a maxLoadAttempts of 3
                    // the method sleeps three times before it gives up.
                    Thread.Sleep((int)timeBetweenSaveLoad);
                }
                finally
                {
                    // This runs after every attempt, including the one that returns. ProcessStart
                    // is called only once, before the loop.
                    ProcessStop();
                }
            }
            // Reached only when every attempt threw something other than FileNotFoundException. A
            // maxLoadAttempts of 0 or less skips the loop and arrives here directly, returning
            // false without opening the file.
            this.Text = strTitle;
            return false;
        }
    }
}
