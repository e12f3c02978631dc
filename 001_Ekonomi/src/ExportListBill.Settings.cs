/*
 * Saves and restores the form's settings as a sequence of length-prefixed text strings in binary
 * files under binDirectory. LoadSettings reads EEset.bin, takes a format version from the header
 * string, reads only the sections that version contains and clamps a few values into range.
 * SaveSettings writes the current fields to EEset.bin in exactly the order LoadSettings expects
 * for a version 20 file. SaveSimplifiedSettings writes only the culture name and code page to
 * EEset_Simple.bin. All three retry failed file operations up to an attempt limit, sleeping
 * timeBetweenSaveLoad between tries, and report success as a bool.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Threading;

namespace Ekonomi
{
    public partial class ExportListBill : Form
    {
        /// <summary>
        /// Returns true once EEset.bin has been read to the end of its version's fields, and false
        /// if the file does not exist or every attempt failed. Fields are assigned as they are
        /// read, so a failed attempt can leave some fields updated from the file and the rest
        /// unchanged until a later attempt reads them again.
        /// </summary>
        private bool LoadSettings()
        {
            // Set before any file access, so it is updated whatever the outcome of the load.
            localIpAddress = GetInformationIpAddress();
            // The title is put back after a successful read and after the last failed attempt; the
            // early return for a missing file leaves it as it is.
            string oldText = this.Text;
            // ProcessStart runs once before the loop, while ProcessStop in the finally block runs
            // after every attempt, including attempts that return.
            this.ProcessStart();
            // Declared outside the loop so the catch block can close the stream the current
            // attempt opened; it is still null if the very first open fails, and the resulting
            // exception from Close is swallowed.
            FileStream file = null;

            // Each pass reopens the file from the start, so a retry rereads every value instead of
            // resuming where the previous attempt stopped.
            for (int i = 0; i < maxLoadAttempts; i++)
            {
                try
                {
                    int count0;
                    // Opened read-only; if another process holds the file in a way that blocks
                    // reading, the open throws and the attempt is retried.
                    file = new FileStream(binDirectory + "EEset.bin", FileMode.Open, FileAccess.Read);
                    BinaryReader Reader = new BinaryReader(file);
                    // The header is the format name followed by its version number, whose digits
                    // start at index 8.
                    string setting = Reader.ReadString();
                    short version = 0;
                    // A nine-character header carries a one-digit version and a ten-character one
                    // two digits: "Settings7" gives 7 and "Settings20" gives 20. Any other length
                    // leaves version at 0, so every version <= 14 section below is read and every
                    // version >= n section is skipped. A non-numeric suffix throws and counts as a
                    // failed attempt.
                    if (setting.Length == 9)
                    {
                        version = Convert.ToInt16(setting.Substring(8, 1));
                    }
                    else if (setting.Length == 10)
                    {
                        version = Convert.ToInt16(setting.Substring(8, 2));
                    }
                    // Sections guarded by version <= 14 (or <= 13) exist only in older files;
                    // SaveSettings never writes them, so for version 15 and later files the price
                    // groups, terms, units, currencies, VAT rates, countries, titles and numbering
                    // settings are left untouched here and keep their current values.
                    if (version <= 14)
                    {
                        try { priceGroup = null; } catch (Exception) { }
                        // Older files always hold exactly five price group names, one string each,
                        // with no count stored before them.
                        priceGroup = new PriceGroup[5];
                        for (int p = 0; p < priceGroup.Length; p++) { priceGroup[p] = new PriceGroup(); }
                        for (int a = 0; a < priceGroup.Length; a++)
                        {
                            priceGroup[a].Name = Reader.ReadString();
                        }
                    }
                    // Every value is stored as text. The pixel density and the sizes, written
                    // as "29,7" or "29.7" depending on the culture, are read with either
                    // separator. A failed parse counts as a retryable error.
                    short dSize = Convert.ToInt16(Reader.ReadString());
                    // The pixel density sits between the size count and the sizes themselves, the
                    // same order SaveSettings writes them in.
                    floatPixelPerCm = Convert.ToSingle(Reader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                    try { documentSize = null; }
                    catch (Exception) { }
                    // The array length comes from the stored count; a count of zero gives an empty
                    // array and skips the loop, and a negative count throws and triggers a retry.
                    documentSize = new DocumentSize[dSize];
                    for (int k = 0; k < documentSize.Length; k++) { documentSize[k] = new DocumentSize(); }
                    // Each size is three strings in a row: X, Y, then the name.
                    for (count0 = 0; count0 < dSize; count0++)
                    {
                        double x = Convert.ToSingle(Reader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture); documentSize[count0].X = x;
                        double y = Convert.ToSingle(Reader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture); documentSize[count0].Y = y;
                        documentSize[count0].Name = Reader.ReadString();
                        // Both dimensions are clamped to 1..99 after parsing, e.g. a stored X of
                        // 150 becomes 99 and a stored Y of 0.5 becomes 1; the clamped values are
                        // what remain in documentSize and what a later save writes.
                        if (documentSize[count0].X > 99)
                        {
                            documentSize[count0].X = 99;
                        }
                        if (documentSize[count0].X < 1)
                        {
                            documentSize[count0].X = 1;
                        }
                        if (documentSize[count0].Y > 99)
                        {
                            documentSize[count0].Y = 99;
                        }
                        if (documentSize[count0].Y < 1)
                        {
                            documentSize[count0].Y = 1;
                        }
                    }
                    if (version <= 14)
                    {
                        // Payment terms are a count followed by a name and a day count per term;
                        // each day count must parse as a 16-bit integer or the attempt fails.
                        short tSize = Convert.ToInt16(Reader.ReadString());
                        try { term = null; }
                        catch (Exception) { }
                        term = new Terms[tSize];
                        for (int q = 0; q < term.Length; q++) { term[q] = new Terms(); }
                        for (count0 = 0; count0 < tSize; count0++)
                        {
                            term[count0].Name = Reader.ReadString();
                            term[count0].Days = Convert.ToInt16(Reader.ReadString());
                        }
                        if (version <= 14)
                        {
                            // Each unit is stored as its name followed by its abbreviation.
                            short uSize = Convert.ToInt16(Reader.ReadString());
                            try { unit = null; }
                            catch (Exception) { }
                            unit = new Units[uSize];
                            for (int r = 0; r < unit.Length; r++) { unit[r] = new Units(); }
                            for (count0 = 0; count0 < uSize; count0++)
                            {
                                unit[count0].Name = Reader.ReadString();
                                unit[count0].Abbreviation = Reader.ReadString();
                            }
                        }
                    }
                    // Currencies are present only up to version 13, one version earlier than the
                    // other lookup tables, so a version 14 file has no currency section at this
                    // position.
                    if (version <= 13)
                    {
                        short cSize = Convert.ToInt16(Reader.ReadString());
                        try { currency = null; }
                        catch (Exception) { }
                        currency = new Currencies[cSize];
                        for (int s = 0; s < currency.Length; s++) { currency[s] = new Currencies(); }
                        // Each currency is twelve fixed strings, then two rounding flags from
                        // version 10 and a default flag from version 11; in files older than
                        // those, the later fields of each new Currencies object are not set here.
                        for (count0 = 0; count0 < cSize; count0++)
                        {
                            currency[count0].International = Reader.ReadString();
                            currency[count0].Name = Reader.ReadString();
                            currency[count0].Abbreviation = Reader.ReadString();
                            currency[count0].Suffix = Convert.ToBoolean(Reader.ReadString());
                            currency[count0].Decimals = Convert.ToInt16(Reader.ReadString());
                            // Round, Ignore and Redebit are parsed with the current culture,
                            // unlike the invariant-culture parsing used for the document sizes.
                            currency[count0].Round = Convert.ToDouble(Reader.ReadString());
                            currency[count0].Divider = Convert.ToBoolean(Reader.ReadString());
                            currency[count0].StringDivider = Reader.ReadString();
                            currency[count0].UseInternational = Convert.ToBoolean(Reader.ReadString());
                            currency[count0].UseAbbreviation = Convert.ToBoolean(Reader.ReadString());
                            currency[count0].Ignore = Convert.ToDouble(Reader.ReadString());
                            currency[count0].Redebit = Convert.ToDouble(Reader.ReadString());
                            if (version >= 10)
                            {
                                currency[count0].RoundUp = Convert.ToBoolean(Reader.ReadString());
                                currency[count0].RoundDown = Convert.ToBoolean(Reader.ReadString());
                            }
                            if (version >= 11)
                            {
                                currency[count0].Default = Convert.ToBoolean(Reader.ReadString());
                            }
                        }
                    }
                    if (version <= 14)
                    {
                        short vSize = Convert.ToInt16(Reader.ReadString());
                        try { vat = null; }
                        catch (Exception) { }
                        vat = new Vats[vSize];
                        for (int t = 0; t < vat.Length; t++) { vat[t] = new Vats(); }
                        for (count0 = 0; count0 < vSize; count0++)
                        {
                            vat[count0].Name = Reader.ReadString();
                            // The VAT percentage is also parsed with the current culture, so its
                            // decimal separator must match the culture in use when the file was
                            // written.
                            vat[count0].Percentage = Convert.ToSingle(Reader.ReadString());
                        }
                        if (version <= 14)
                        {
                            // Countries store a name and a currency string per entry; the titles
                            // after them store only a name.
                            short coSize = Convert.ToInt16(Reader.ReadString());
                            try { country = null; }
                            catch (Exception) { }
                            country = new Countries[coSize];
                            for (int u = 0; u < country.Length; u++) { country[u] = new Countries(); }
                            for (count0 = 0; count0 < coSize; count0++)
                            {
                                country[count0].Name = Reader.ReadString();
                                country[count0].Currency = Reader.ReadString();
                            }
                            if (version <= 14)
                            {
                                short tSize = Convert.ToInt16(Reader.ReadString());
                                try { title = null; }
                                catch (Exception) { }
                                title = new Titles[tSize];
                                for (int v = 0; v < title.Length; v++) { title[v] = new Titles(); }
                                for (count0 = 0; count0 < tSize; count0++)
                                {
                                    title[count0].Name = Reader.ReadString();
                                }
                            }
                        }
                    }
                    // These four values are read for every version.
                    boolMessageValidate = Convert.ToBoolean(Reader.ReadString());
                    boolMessageDelete = Convert.ToBoolean(Reader.ReadString());
                    boolMessageHelp = Convert.ToBoolean(Reader.ReadString());
                    searchMaxResults = Convert.ToInt16(Reader.ReadString());
                    if (version <= 14)
                    {
                        // The numbering, OCR, reminder and standard discount settings follow in a
                        // fixed order and, like the lookup tables, are absent from version 15 and
                        // later files.
                        minimumOrderNumber = Convert.ToInt32(Reader.ReadString());
                        separateOrderNumber = Convert.ToBoolean(Reader.ReadString());
                        increamentOrderNumber = Convert.ToInt32(Reader.ReadString());
                        minimumTicketNumber = Convert.ToInt32(Reader.ReadString());
                        increamentTicketNumber = Convert.ToInt32(Reader.ReadString());
                        minimumAgreementNumber = Convert.ToInt32(Reader.ReadString());
                        increamentAgreementNumber = Convert.ToInt32(Reader.ReadString());
                        minimumCustomerNumber = Convert.ToInt32(Reader.ReadString());
                        increamentCustomerNumber = Convert.ToInt32(Reader.ReadString());
                        generateCustomerNumber = Convert.ToBoolean(Reader.ReadString());
                        minimumBillNumber = Convert.ToInt32(Reader.ReadString());
                        increamentBillNumber = Convert.ToInt32(Reader.ReadString());
                        minimumCreditBillNumber = Convert.ToInt32(Reader.ReadString());
                        increamentCreditBillNumber = Convert.ToInt32(Reader.ReadString());
                        minimumFeeNumber = Convert.ToInt32(Reader.ReadString());
                        increamentFeeNumber = Convert.ToInt32(Reader.ReadString());
                        ocrUse = Convert.ToBoolean(Reader.ReadString());
                        ocrCustomerNumber = Convert.ToBoolean(Reader.ReadString());
                        ocrBillNumber = Convert.ToBoolean(Reader.ReadString());
                        ocrOrganisationNumber = Convert.ToBoolean(Reader.ReadString());
                        ocrCustomerNumberOrder = Convert.ToInt16(Reader.ReadString());
                        ocrBillNumberOrder = Convert.ToInt16(Reader.ReadString());
                        ocrOrganisationNumberOrder = Convert.ToInt16(Reader.ReadString());
                        maximumOcrNumber = Convert.ToInt16(Reader.ReadString());
                        minimumOcrNumber = Convert.ToInt16(Reader.ReadString());
                        fillOcrNumber = Reader.ReadString();
                        maxBillRemind = Convert.ToInt16(Reader.ReadString());
                        feeBillRemind = Convert.ToInt16(Reader.ReadString());
                        maxOneBillRemind = Convert.ToBoolean(Reader.ReadString());
                        boolRebillRees = Convert.ToBoolean(Reader.ReadString());
                        boolUpdateFeeDescription = Convert.ToBoolean(Reader.ReadString());
                        strUpdateFeeDescription = Reader.ReadString();
                        // Standard discounts are a count followed by one percentage per entry.
                        short sdSize = Convert.ToInt16(Reader.ReadString());
                        try { standardDiscount = null; }
                        catch (Exception) { }
                        standardDiscount = new StandardDiscounts[sdSize];
                        for (int x = 0; x < standardDiscount.Length; x++) { standardDiscount[x] = new StandardDiscounts(); }
                        for (count0 = 0; count0 < sdSize; count0++)
                        {
                            standardDiscount[count0].Percent = Convert.ToSingle(Reader.ReadString());
                        }
                    }
                    // From here the fields follow the write order in SaveSettings; each block
                    // guarded by version >= n was present from that version on and is skipped for
                    // older files, leaving those fields as they were.
                    saveFileAuto = Convert.ToBoolean(Reader.ReadString());
                    saveFileResolution = Convert.ToInt16(Reader.ReadString());
                    saveFileBit = Convert.ToInt16(Reader.ReadString());
                    saveFileFormat = Reader.ReadString();
                    saveFileTransparent = Convert.ToBoolean(Reader.ReadString());
                    saveFileNameBill = Reader.ReadString();
                    saveFileNameBillRemind = Reader.ReadString();
                    saveFileNameCreditBill = Reader.ReadString();
                    saveFilePathBill = Reader.ReadString();
                    saveFilePathBillRemind = Reader.ReadString();
                    saveFilePathCreditBill = Reader.ReadString();
                    if (version >= 2)
                    {
                        saveFileNameDocumentCustomer = Reader.ReadString();
                        saveFileNameDocumentAgreement = Reader.ReadString();
                        saveFileNameDocumentCancel = Reader.ReadString();
                        saveFilePathDocumentCustomer = Reader.ReadString();
                        saveFilePathDocumentAgreement = Reader.ReadString();
                        saveFilePathDocumentCancel = Reader.ReadString();
                    }
                    // Six print-date flags come first, then six document-date flags, both in the
                    // same document order: bill, reminder, credit bill, customer, agreement,
                    // cancel.
                    if (version >= 3)
                    {
                        saveFileBillPrintDate = Convert.ToBoolean(Reader.ReadString());
                        saveFileBillRemindPrintDate = Convert.ToBoolean(Reader.ReadString());
                        saveFileCreditBillPrintDate = Convert.ToBoolean(Reader.ReadString());
                        saveFileDocumentCustomerPrintDate = Convert.ToBoolean(Reader.ReadString());
                        saveFileDocumentAgreementPrintDate = Convert.ToBoolean(Reader.ReadString());
                        saveFileDocumentCancelPrintDate = Convert.ToBoolean(Reader.ReadString());
                        saveFileBillDocumentDate = Convert.ToBoolean(Reader.ReadString());
                        saveFileBillRemindDocumentDate = Convert.ToBoolean(Reader.ReadString());
                        saveFileCreditBillDocumentDate = Convert.ToBoolean(Reader.ReadString());
                        saveFileDocumentCustomerDocumentDate = Convert.ToBoolean(Reader.ReadString());
                        saveFileDocumentAgreementDocumentDate = Convert.ToBoolean(Reader.ReadString());
                        saveFileDocumentCancelDocumentDate = Convert.ToBoolean(Reader.ReadString());
                    }
                    if (version >= 13)
                    {
                        saveFileNameOffer = Reader.ReadString();
                        saveFilePathOffer = Reader.ReadString();
                        saveFileOfferPrintDate = Convert.ToBoolean(Reader.ReadString());
                        saveFileOfferDocumentDate = Convert.ToBoolean(Reader.ReadString());
                    }
                    boolOptimizePerformance = Convert.ToBoolean(Reader.ReadString());
                    boolAdvancedSearchAuto = Convert.ToBoolean(Reader.ReadString());
                    boolAdvancedSearchOpen = Convert.ToBoolean(Reader.ReadString());
                    boolUnmarkNewAuto = Convert.ToBoolean(Reader.ReadString());
                    boolUnmarkNewDays = Convert.ToBoolean(Reader.ReadString());
                    intUnmarkNewDays = Convert.ToInt16(Reader.ReadString());
                    // Read between the search settings and maxDropDown because that is where
                    // SaveSettings writes it, even though the other version 4 fields come later in
                    // the stream.
                    if (version >= 4)
                    {
                        boolIncludeAllSubstrings = Convert.ToBoolean(Reader.ReadString());
                    }
                    maxDropDown = Convert.ToInt16(Reader.ReadString());
                    fillCustomerComboBoxes = Convert.ToBoolean(Reader.ReadString());
                    customerSearchHistory = Convert.ToInt16(Reader.ReadString());
                    // A second version 3 block; its position in the stream, not its version
                    // number, decides where it is read.
                    if (version >= 3)
                    {
                        boolInsertDocumentAgreement = Convert.ToBoolean(Reader.ReadString());
                        boolInsertDocumentAgreementAsk = Convert.ToBoolean(Reader.ReadString());
                        boolInsertDocumentCancel = Convert.ToBoolean(Reader.ReadString());
                        boolInsertDocumentCancelAsk = Convert.ToBoolean(Reader.ReadString());
                    }
                    if (version >= 4)
                    {
                        pdfTitle = Reader.ReadString();
                        pdfAuthor = Reader.ReadString();
                        pdfSubject = Reader.ReadString();
                        pdfKeywords = Reader.ReadString();
                        pdfSecurityBill = Convert.ToBoolean(Reader.ReadString());
                        pdfSecurityBillRemind = Convert.ToBoolean(Reader.ReadString());
                        pdfSecurityCreditBill = Convert.ToBoolean(Reader.ReadString());
                        pdfSecurityDocumentAgreement = Convert.ToBoolean(Reader.ReadString());
                        pdfSecurityDocumentCustomer = Convert.ToBoolean(Reader.ReadString());
                        pdfSecurityDocumentCancel = Convert.ToBoolean(Reader.ReadString());
                        pdfUserPassword = Reader.ReadString();
                        pdfOwnerPassword = Reader.ReadString();
                        pdfEncrypted40Bit = Convert.ToBoolean(Reader.ReadString());
                        pdfPermitAccessibilityExtractContent = Convert.ToBoolean(Reader.ReadString());
                        pdfPermitAnnotations = Convert.ToBoolean(Reader.ReadString());
                        pdfPermitAssembleDocument = Convert.ToBoolean(Reader.ReadString());
                        pdfPermitExtractContent = Convert.ToBoolean(Reader.ReadString());
                        pdfPermitFormsFill = Convert.ToBoolean(Reader.ReadString());
                        pdfPermitFullQualityPrint = Convert.ToBoolean(Reader.ReadString());
                        pdfPermitModifyDocument = Convert.ToBoolean(Reader.ReadString());
                        pdfPermitPrint = Convert.ToBoolean(Reader.ReadString());
                    }
                    // Only "ASC", "DESC" or an empty string are kept; any other value, including
                    // lowercase "asc", becomes an empty string because the comparison is
                    // case-sensitive.
                    if (version >= 6)
                    {
                        string s = Reader.ReadString();
                        sqlOrderResults = s;
                        if (s != "ASC" && sqlOrderResults != "DESC" && sqlOrderResults != "")
                        {
                            sqlOrderResults = "";
                        }
                    }
                    // The email blocks are read in the order 7, 9, 16, 17 and are followed by the
                    // version 8 and 12 fields, because that is the order SaveSettings writes them
                    // in, not ascending version order.
                    if (version >= 7)
                    {
                        emailSmptServer = Reader.ReadString();
                        emailPort = Reader.ReadString();
                        emailTimeOut = Convert.ToInt16(Reader.ReadString());
                        emailPickupDirectoryLocation = Reader.ReadString();
                        emailSpecifiedPickupDirectory = Convert.ToBoolean(Reader.ReadString());
                        emailFileName = Reader.ReadString();
                    }
                    if (version >= 9)
                    {
                        emailWait = Convert.ToInt16(Reader.ReadString());
                        emailMax = Convert.ToInt16(Reader.ReadString());
                    }
                    if (version >= 16)
                    {
                        emailPreventSleepMode = Convert.ToBoolean(Reader.ReadString());
                    }
                    if (version >= 17)
                    {
                        // Username and password are written through EnCryptString by SaveSettings
                        // and turned back here with DeCryptString; both exist only from version
                        // 17.
                        emailUsername = DeCryptString(Reader.ReadString());
                        emailPassword = DeCryptString(Reader.ReadString());
                        emailSsl = Convert.ToBoolean(Reader.ReadString());
                    }
                    if (version >= 8)
                    {
                        // The same two values are also written to EEset_Simple.bin by
                        // SaveSimplifiedSettings.
                        cultureName = Reader.ReadString();
                        encodingCodePage = Convert.ToInt32(Reader.ReadString());
                    }
                    if (version >= 12)
                    {
                        intUpdateCurrentListMax = Convert.ToInt32(Reader.ReadString());
                    }
                    if (version >= 18)
                    {
                        saveFileNameTextDocument = Reader.ReadString();
                        saveFilePathTextDocument = Reader.ReadString();
                        saveFileDateTextDocument = Convert.ToBoolean(Reader.ReadString());
                    }
                    // Files older than version 19 get fixed defaults rather than keeping prior
                    // values: city suggestions on, both add-city options off.
                    if (version >= 19)
                    {
                        customerSuggestCity = Convert.ToBoolean(Reader.ReadString());
                        customerAddCitiesCapital = Convert.ToBoolean(Reader.ReadString());
                        customerAddCities = Convert.ToBoolean(Reader.ReadString());
                    }
                    else
                    {
                        customerSuggestCity = true;
                        customerAddCitiesCapital = false;
                        customerAddCities = false;
                    }
                    // Likewise, country suggestion defaults to on for files older than version 20.
                    if (version >= 20) { customerSuggestCountry = Convert.ToBoolean(Reader.ReadString()); } else { customerSuggestCountry = true; }
                    // Out-of-range email values fall back to 1, not to the nearest bound: a
                    // timeout of 0 and one of 10000 both become 1. The check also covers values
                    // left over when an older file skipped the blocks that set them.
                    if (emailTimeOut < 1 || emailTimeOut > 9999)
                    {
                        emailTimeOut = 1;
                    }
                    if (emailWait < 1 || emailWait > 9999)
                    {
                        emailWait = 1;
                    }
                    if (emailMax < 1 || emailMax > 9999)
                    {
                        emailMax = 1;
                    }
                    // Success means every field for the file's version was read; any data after
                    // those fields is not checked.
                    file.Close();
                    this.Text = oldText;
                    return true;
                }
                catch (Exception error)
                {
                    // Close is wrapped because file is null when the first open failed; closing a
                    // stream that is already closed has no effect.
                    try
                    {
                        file.Close();
                    }
                    catch (Exception) { }
                    // A missing file ends the load at once with false and no retries; any other
                    // error, such as a locked file or a value that fails to parse, waits and tries
                    // again.
                    if (error is FileNotFoundException)
                    {
                        return false;
                    }
                    else
                    {
                        // Waits timeBetweenSaveLoad milliseconds before the next attempt.
                        Thread.Sleep((int)timeBetweenSaveLoad);
                    }
                }
                finally { ProcessStop(); }
            }
            // Reached only when every attempt failed with an error other than a missing file.
            this.Text = oldText;
            return false;
        }

        /// <summary>
        /// Writes a second small file holding only the version header, culture name and code page.
        /// Returns true after the first attempt that completes and false after maxSaveAttempts
        /// failures.
        /// </summary>
        private bool SaveSimplifiedSettings()
        {
            FileStream file = null;
            for (int i = 0; i < maxSaveAttempts; i++)
            {
                try
                {
                    // FileMode.Create truncates an existing file, so each attempt starts from an
                    // empty file and bytes left by a partial earlier write are discarded.
                    file = new FileStream(binDirectory + "EEset_Simple.bin", FileMode.Create);
                    BinaryWriter saveFile = new BinaryWriter(file);
                    // Uses the same header text as SaveSettings; the code page is stored as text
                    // like every other value.
                    saveFile.Write("Settings20");
                    saveFile.Write(cultureName);
                    saveFile.Write(encodingCodePage.ToString());
                    file.Close();
                    return true;
                }
                catch (Exception)
                {
                    try
                    {
                        file.Close();
                    }
                    catch (Exception) { }
                    Thread.Sleep((int)timeBetweenSaveLoad);
                }
            }
            // Covers the stream from the last failed attempt; closing it again has no effect, and
            // a null file throws here and is ignored.
            try
            {
                file.Close();
            }
            catch (Exception) { }
            return false;
        }

        /// <summary>
        /// Writes every current setting to EEset.bin as text strings behind the header
        /// "Settings20", in the exact order LoadSettings reads a version 20 file. A new field has
        /// to be appended at the end, with a higher header version and a matching version &gt;= n
        /// read at the same stream position; the loader only parses one- or two-digit versions.
        /// </summary>
        private bool SaveSettings()
        {
            string oldText = this.Text;
            FileStream file = null;
            for (int i = 0; i < maxSaveAttempts; i++)
            {
                try
                {
                    // FileMode.Create truncates the file, so a retry rewrites the whole file
                    // rather than appending to what a failed attempt left.
                    file = new FileStream(binDirectory + "EEset.bin", FileMode.Create);
                    BinaryWriter saveFile = new BinaryWriter(file);
                    saveFile.Write("Settings20");
                    // Count first, then pixel density, then three strings per size, as
                    // LoadSettings expects.
                    saveFile.Write(documentSize.Length.ToString());
                    saveFile.Write(floatPixelPerCm.ToString());
                    for (int j = 0; j < documentSize.Length; j++)
                    {
                        saveFile.Write(documentSize[j].X.ToString());
                        saveFile.Write(documentSize[j].Y.ToString());
                        saveFile.Write(documentSize[j].Name);
                    }
                    // None of the version 14-only tables or numbering settings are written, so a
                    // file saved here no longer carries them.
                    saveFile.Write(boolMessageValidate.ToString());
                    saveFile.Write(boolMessageDelete.ToString());
                    saveFile.Write(boolMessageHelp.ToString());
                    saveFile.Write(searchMaxResults.ToString());
                    saveFile.Write(saveFileAuto.ToString());
                    saveFile.Write(saveFileResolution.ToString());
                    saveFile.Write(saveFileBit.ToString());
                    saveFile.Write(saveFileFormat);
                    saveFile.Write(saveFileTransparent.ToString());
                    saveFile.Write(saveFileNameBill);
                    saveFile.Write(saveFileNameBillRemind);
                    saveFile.Write(saveFileNameCreditBill);
                    saveFile.Write(saveFilePathBill);
                    saveFile.Write(saveFilePathBillRemind);
                    saveFile.Write(saveFilePathCreditBill);
                    saveFile.Write(saveFileNameDocumentCustomer);
                    saveFile.Write(saveFileNameDocumentAgreement);
                    saveFile.Write(saveFileNameDocumentCancel);
                    saveFile.Write(saveFilePathDocumentCustomer);
                    saveFile.Write(saveFilePathDocumentAgreement);
                    saveFile.Write(saveFilePathDocumentCancel);
                    saveFile.Write(saveFileBillPrintDate.ToString());
                    saveFile.Write(saveFileBillRemindPrintDate.ToString());
                    saveFile.Write(saveFileCreditBillPrintDate.ToString());
                    saveFile.Write(saveFileDocumentCustomerPrintDate.ToString());
                    saveFile.Write(saveFileDocumentAgreementPrintDate.ToString());
                    saveFile.Write(saveFileDocumentCancelPrintDate.ToString());
                    saveFile.Write(saveFileBillDocumentDate.ToString());
                    saveFile.Write(saveFileBillRemindDocumentDate.ToString());
                    saveFile.Write(saveFileCreditBillDocumentDate.ToString());
                    saveFile.Write(saveFileDocumentCustomerDocumentDate.ToString());
                    saveFile.Write(saveFileDocumentAgreementDocumentDate.ToString());
                    saveFile.Write(saveFileDocumentCancelDocumentDate.ToString());
                    saveFile.Write(saveFileNameOffer);
                    saveFile.Write(saveFilePathOffer);
                    saveFile.Write(saveFileOfferPrintDate.ToString());
                    saveFile.Write(saveFileOfferDocumentDate.ToString());
                    saveFile.Write(boolOptimizePerformance.ToString());
                    saveFile.Write(boolAdvancedSearchAuto.ToString());
                    saveFile.Write(boolAdvancedSearchOpen.ToString());
                    saveFile.Write(boolUnmarkNewAuto.ToString());
                    saveFile.Write(boolUnmarkNewDays.ToString());
                    saveFile.Write(intUnmarkNewDays.ToString());
                    saveFile.Write(boolIncludeAllSubstrings.ToString());
                    saveFile.Write(maxDropDown.ToString());
                    saveFile.Write(fillCustomerComboBoxes.ToString());
                    saveFile.Write(customerSearchHistory.ToString());
                    saveFile.Write(boolInsertDocumentAgreement.ToString());
                    saveFile.Write(boolInsertDocumentAgreementAsk.ToString());
                    saveFile.Write(boolInsertDocumentCancel.ToString());
                    saveFile.Write(boolInsertDocumentCancelAsk.ToString());
                    saveFile.Write(pdfTitle);
                    saveFile.Write(pdfAuthor);
                    saveFile.Write(pdfSubject);
                    saveFile.Write(pdfKeywords);
                    saveFile.Write(pdfSecurityBill.ToString());
                    saveFile.Write(pdfSecurityBillRemind.ToString());
                    saveFile.Write(pdfSecurityCreditBill.ToString());
                    saveFile.Write(pdfSecurityDocumentAgreement.ToString());
                    saveFile.Write(pdfSecurityDocumentCustomer.ToString());
                    saveFile.Write(pdfSecurityDocumentCancel.ToString());
                    saveFile.Write(pdfUserPassword);
                    saveFile.Write(pdfOwnerPassword);
                    saveFile.Write(pdfEncrypted40Bit.ToString());
                    saveFile.Write(pdfPermitAccessibilityExtractContent.ToString());
                    saveFile.Write(pdfPermitAnnotations.ToString());
                    saveFile.Write(pdfPermitAssembleDocument.ToString());
                    saveFile.Write(pdfPermitExtractContent.ToString());
                    saveFile.Write(pdfPermitFormsFill.ToString());
                    saveFile.Write(pdfPermitFullQualityPrint.ToString());
                    saveFile.Write(pdfPermitModifyDocument.ToString());
                    saveFile.Write(pdfPermitPrint.ToString());
                    saveFile.Write(sqlOrderResults);
                    saveFile.Write(emailSmptServer);
                    saveFile.Write(emailPort);
                    saveFile.Write(emailTimeOut.ToString());
                    saveFile.Write(emailPickupDirectoryLocation);
                    saveFile.Write(emailSpecifiedPickupDirectory.ToString());
                    saveFile.Write(emailFileName);
                    saveFile.Write(emailWait.ToString());
                    saveFile.Write(emailMax.ToString());
                    saveFile.Write(emailPreventSleepMode.ToString());
                    // Credentials are the only values passed through EnCryptString before writing.
                    saveFile.Write(EnCryptString(emailUsername));
                    saveFile.Write(EnCryptString(emailPassword));
                    saveFile.Write(emailSsl.ToString());
                    // Culture and code page come after the email block, at the position where
                    // LoadSettings reads its version 8 block.
                    saveFile.Write(cultureName);
                    saveFile.Write(encodingCodePage.ToString());
                    saveFile.Write(intUpdateCurrentListMax.ToString());
                    saveFile.Write(saveFileNameTextDocument);
                    saveFile.Write(saveFilePathTextDocument);
                    saveFile.Write(saveFileDateTextDocument.ToString());
                    saveFile.Write(customerSuggestCity.ToString());
                    saveFile.Write(customerAddCitiesCapital.ToString());
                    saveFile.Write(customerAddCities.ToString());
                    // The last value written; LoadSettings reads it only for version 20 and later.
                    saveFile.Write(customerSuggestCountry.ToString());
                    file.Close();
                    this.Text = oldText;
                    return true;
                }
                catch (Exception)
                {
                    try
                    {
                        file.Close();
                    }
                    catch (Exception) { }
                    // While retrying, a saving notice is appended to the original title; the plain
                    // title is put back on success or after the last attempt.
                    this.Text = oldText + " (Sparar Inställningar...)";
                    Thread.Sleep((int)timeBetweenSaveLoad);
                }
            }
            // Covers the stream from the last failed attempt; a second close has no effect and a
            // null file throws and is ignored.
            try
            {
                file.Close();
            }
            catch (Exception) { }
            this.Text = oldText;
            return false;
        }
    }
}
