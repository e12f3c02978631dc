/*
 * Saves the form's settings to binary files in binDirectory and reads them back. Each file is a
 * series of length-prefixed strings written by BinaryWriter, starting with a version marker.
 * LoadSettings takes the version number from that marker and reads only the sections that version
 * contains, so its read order must stay in step with the write order in SaveSettings. Every value
 * is stored as text and converted on load. Any I/O or parse error makes the method retry up to its
 * attempt limit, sleeping timeBetweenSaveLoad between tries. SaveSimplifiedSettings writes a
 * separate small file holding only the culture name and code page.
 */
namespace Ekonomi
{
    using System;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Windows.Forms;

    public partial class ExportListCustomer : Form
    {
        /// <summary>
        /// Reads EEset.bin into the form's settings fields and returns true on success. A missing
        /// file returns false at once. Any other exception, including a string that fails to
        /// convert, closes the stream, waits and starts the whole read again from the top, up to
        /// maxLoadAttempts times. Fields are assigned as they are read, so a failed attempt can
        /// leave some fields updated and others unchanged until a later attempt succeeds.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadSettings()
        {
            // Refreshed on every call, before the file is opened, so it is set even when loading
            // later fails.
            localIpAddress = GetInformationIpAddress();
            // The caption is captured before ProcessStart runs and put back on success and after
            // the last failed attempt. The early return for a missing file does not restore it.
            string text = base.Text;
            // ProcessStart runs once before the loop, while the finally block calls ProcessStop at
            // the end of every attempt, including the attempt that returns.
            ProcessStart();
            FileStream input = null;
            int num = 0;
            // num counts attempts. It only advances on the path that falls through the catch,
            // because both successful and missing-file attempts return from inside the loop.
            while (num < maxLoadAttempts)
            {
                try
                {
                    // Opened read-only, so a file held open by another writer can fail here and be
                    // retried after the sleep.
                    input = new FileStream(binDirectory + "EEset.bin", FileMode.Open, FileAccess.Read);
                    BinaryReader reader = new BinaryReader(input);
                    // The first string is the version marker. SaveSettings writes "Settings20",
                    // whose length is 10, so Substring(8, 2) yields "20" and num2 becomes 20. A
                    // nine-character marker yields one digit, for example "Settings9" gives 9.
                    string str = reader.ReadString();
                    // If the marker has neither 9 nor 10 characters, num2 stays 0. The file is
                    // then read with the oldest layout: every "<= 14" and "<= 13" section is read
                    // and no ">=" section is.
                    short num2 = 0;
                    if (str.Length == 9)
                    {
                        num2 = Convert.ToInt16(str.Substring(8, 1));
                    }
                    else if (str.Length == 10)
                    {
                        num2 = Convert.ToInt16(str.Substring(8, 2));
                    }
                    // Sections guarded by "num2 <= 14" exist only in files of version 14 and
                    // below. SaveSettings writes version 20 without them, so a file it produced
                    // skips straight to the document sizes.
                    if (num2 <= 14)
                    {
                        try
                        {
                            priceGroup = null;
                        }
                        catch (Exception)
                        {
                        }
                        // Price groups have no stored count. Exactly five names are read, one per
                        // slot, in array order.
                        priceGroup = new PriceGroup[5];
                        for (int num3 = 0; num3 < priceGroup.Length; num3++)
                        {
                            priceGroup[num3] = new PriceGroup();
                            priceGroup[num3].Name = reader.ReadString();
                        }
                    }
                    // Counts and numbers are stored as strings and parsed with Convert; the
                    // pixel density and the sizes take either a decimal comma or a point. A value
                    // that does not parse throws and the load retries.
                    short num9 = Convert.ToInt16(reader.ReadString());
                    floatPixelPerCm = Convert.ToSingle(reader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                    try
                    {
                        documentSize = null;
                    }
                    catch (Exception)
                    {
                    }
                    // num9 is the stored count of document sizes. Zero gives an empty array and
                    // skips the read loop. A negative count makes the allocation throw, which
                    // sends this attempt to the retry path.
                    documentSize = new DocumentSize[num9];
                    for (int num11 = 0; num11 < documentSize.Length; num11++)
                    {
                        documentSize[num11] = new DocumentSize();
                    }
                    // Each size is stored as three strings: X, Y and name. X and Y go through the
                    // same comma-to-point conversion as the pixel density.
                    for (int i = 0; i < num9; i++)
                    {
                        double num7 = Convert.ToSingle(reader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        documentSize[i].X = num7;
                        double num4 = Convert.ToSingle(reader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        documentSize[i].Y = num4;
                        documentSize[i].Name = reader.ReadString();
                        // Both X and Y are checked against 1.0 and 99.0. Each test reads
                        // documentSize[i] into a local and assigns the crossed bound to it. For
                        // example, an X read as 120 is compared with 99, and a Y read as 0.5 is
                        // compared with 1.
                        DocumentSize size = documentSize[i];
                        if (size.X > 99.0)
                        {
                            size.X = 99.0;
                        }
                        DocumentSize size2 = documentSize[i];
                        if (size2.X < 1.0)
                        {
                            size2.X = 1.0;
                        }
                        DocumentSize size3 = documentSize[i];
                        if (size3.Y > 99.0)
                        {
                            size3.Y = 99.0;
                        }
                        DocumentSize size4 = documentSize[i];
                        if (size4.Y < 1.0)
                        {
                            size4.Y = 1.0;
                        }
                    }
                    // Terms and units are stored as a count followed by that many records. Terms
                    // hold a name and a day count. Units hold a name and an abbreviation.
                    if (num2 <= 14)
                    {
                        short num12 = Convert.ToInt16(reader.ReadString());
                        try
                        {
                            term = null;
                        }
                        catch (Exception)
                        {
                        }
                        term = new Terms[num12];
                        for (int num13 = 0; num13 < term.Length; num13++)
                        {
                            term[num13] = new Terms();
                        }
                        for (int j = 0; j < num12; j++)
                        {
                            term[j].Name = reader.ReadString();
                            term[j].Days = Convert.ToInt16(reader.ReadString());
                        }
                        if (num2 <= 14)
                        {
                            short num14 = Convert.ToInt16(reader.ReadString());
                            try
                            {
                                unit = null;
                            }
                            catch (Exception)
                            {
                            }
                            unit = new Units[num14];
                            for (int num15 = 0; num15 < unit.Length; num15++)
                            {
                                unit[num15] = new Units();
                            }
                            for (int k = 0; k < num14; k++)
                            {
                                unit[k].Name = reader.ReadString();
                                unit[k].Abbreviation = reader.ReadString();
                            }
                        }
                    }
                    // Currencies are present only up to version 13, a stricter limit than the
                    // surrounding sections. Each record is a fixed run of twelve strings, plus
                    // optional fields that depend on the version.
                    if (num2 <= 13)
                    {
                        short num16 = Convert.ToInt16(reader.ReadString());
                        try
                        {
                            currency = null;
                        }
                        catch (Exception)
                        {
                        }
                        currency = new Currencies[num16];
                        for (int num17 = 0; num17 < currency.Length; num17++)
                        {
                            currency[num17] = new Currencies();
                        }
                        for (int m = 0; m < num16; m++)
                        {
                            currency[m].International = reader.ReadString();
                            currency[m].Name = reader.ReadString();
                            currency[m].Abbreviation = reader.ReadString();
                            currency[m].Suffix = Convert.ToBoolean(reader.ReadString());
                            currency[m].Decimals = Convert.ToInt16(reader.ReadString());
                            currency[m].Round = Convert.ToDouble(reader.ReadString());
                            currency[m].Divider = Convert.ToBoolean(reader.ReadString());
                            currency[m].StringDivider = reader.ReadString();
                            currency[m].UseInternational = Convert.ToBoolean(reader.ReadString());
                            currency[m].UseAbbreviation = Convert.ToBoolean(reader.ReadString());
                            currency[m].Ignore = Convert.ToDouble(reader.ReadString());
                            currency[m].Redebit = Convert.ToDouble(reader.ReadString());
                            // Combined with the outer "<= 13" guard, the round-up and round-down
                            // flags are read only for versions 10 to 13. Default is read only for
                            // versions 11 to 13. For example, a version-9 file stores just the
                            // twelve base fields per currency.
                            if (num2 >= 10)
                            {
                                currency[m].RoundUp = Convert.ToBoolean(reader.ReadString());
                                currency[m].RoundDown = Convert.ToBoolean(reader.ReadString());
                            }
                            if (num2 >= 11)
                            {
                                currency[m].Default = Convert.ToBoolean(reader.ReadString());
                            }
                        }
                    }
                    // VAT rates, countries and titles follow as three count-prefixed lists in that
                    // fixed order. A VAT rate holds a name and a percentage. A country holds a
                    // name and a currency string. A title holds a name only.
                    if (num2 <= 14)
                    {
                        short num18 = Convert.ToInt16(reader.ReadString());
                        try
                        {
                            vat = null;
                        }
                        catch (Exception)
                        {
                        }
                        vat = new Vats[num18];
                        for (int num19 = 0; num19 < vat.Length; num19++)
                        {
                            vat[num19] = new Vats();
                        }
                        for (int num8 = 0; num8 < num18; num8++)
                        {
                            vat[num8].Name = reader.ReadString();
                            vat[num8].Percentage = Convert.ToSingle(reader.ReadString());
                        }
                        if (num2 <= 14)
                        {
                            short num20 = Convert.ToInt16(reader.ReadString());
                            try
                            {
                                country = null;
                            }
                            catch (Exception)
                            {
                            }
                            country = new Countries[num20];
                            for (int num21 = 0; num21 < country.Length; num21++)
                            {
                                country[num21] = new Countries();
                            }
                            for (int n = 0; n < num20; n++)
                            {
                                country[n].Name = reader.ReadString();
                                country[n].Currency = reader.ReadString();
                            }
                            if (num2 <= 14)
                            {
                                short num22 = Convert.ToInt16(reader.ReadString());
                                try
                                {
                                    title = null;
                                }
                                catch (Exception)
                                {
                                }
                                title = new Titles[num22];
                                for (int num23 = 0; num23 < title.Length; num23++)
                                {
                                    title[num23] = new Titles();
                                }
                                for (int num6 = 0; num6 < num22; num6++)
                                {
                                    title[num6].Name = reader.ReadString();
                                }
                            }
                        }
                    }
                    // The three message flags and the search limit are present in every version,
                    // whatever num2 is.
                    boolMessageValidate = Convert.ToBoolean(reader.ReadString());
                    boolMessageDelete = Convert.ToBoolean(reader.ReadString());
                    boolMessageHelp = Convert.ToBoolean(reader.ReadString());
                    searchMaxResults = Convert.ToInt16(reader.ReadString());
                    // The numbering, OCR, reminder and standard-discount block exists only in
                    // files of version 14 and below. Within it, the order of the reads is the
                    // order the values were written, and that order must not change.
                    if (num2 <= 14)
                    {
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
                        // Standard discounts use the same pattern as the other lists: a count,
                        // then one percentage string per entry.
                        short num24 = Convert.ToInt16(reader.ReadString());
                        try
                        {
                            standardDiscount = null;
                        }
                        catch (Exception)
                        {
                        }
                        standardDiscount = new StandardDiscounts[num24];
                        for (int num25 = 0; num25 < standardDiscount.Length; num25++)
                        {
                            standardDiscount[num25] = new StandardDiscounts();
                        }
                        for (int num5 = 0; num5 < num24; num5++)
                        {
                            standardDiscount[num5].Percent = Convert.ToSingle(reader.ReadString());
                        }
                    }
                    // From here on, each read is either unconditional or guarded by a minimum
                    // version. This mirrors SaveSettings, which writes everything from this point
                    // on in the same sequence.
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
                    // Customer, agreement and cancel document file names and paths were added in
                    // version 2. Older files leave these fields at whatever value they held before
                    // the call.
                    if (num2 >= 2)
                    {
                        saveFileNameDocumentCustomer = reader.ReadString();
                        saveFileNameDocumentAgreement = reader.ReadString();
                        saveFileNameDocumentCancel = reader.ReadString();
                        saveFilePathDocumentCustomer = reader.ReadString();
                        saveFilePathDocumentAgreement = reader.ReadString();
                        saveFilePathDocumentCancel = reader.ReadString();
                    }
                    if (num2 >= 3)
                    {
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
                    // Offer file settings exist from version 13 onwards. In a version-20 file they
                    // sit between the document-date flags and boolOptimizePerformance, matching
                    // the write order.
                    if (num2 >= 13)
                    {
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
                    // A version-3 file goes straight from boolUnmarkNewDays's day count to
                    // maxDropDown, because this flag first appears in version 4.
                    if (num2 >= 4)
                    {
                        boolIncludeAllSubstrings = Convert.ToBoolean(reader.ReadString());
                    }
                    maxDropDown = Convert.ToInt16(reader.ReadString());
                    fillCustomerComboBoxes = Convert.ToBoolean(reader.ReadString());
                    customerSearchHistory = Convert.ToInt16(reader.ReadString());
                    if (num2 >= 3)
                    {
                        boolInsertDocumentAgreement = Convert.ToBoolean(reader.ReadString());
                        boolInsertDocumentAgreementAsk = Convert.ToBoolean(reader.ReadString());
                        boolInsertDocumentCancel = Convert.ToBoolean(reader.ReadString());
                        boolInsertDocumentCancelAsk = Convert.ToBoolean(reader.ReadString());
                    }
                    if (num2 >= 4)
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
                    if (num2 >= 6)
                    {
                        sqlOrderResults = reader.ReadString();
                        // Only "ASC", "DESC" or an empty string are kept. The comparison is
                        // case-sensitive, so "asc" or any other text becomes the empty string.
                        if (((sqlOrderResults != "ASC") && (sqlOrderResults != "DESC")) && (sqlOrderResults != ""))
                        {
                            sqlOrderResults = "";
                        }
                    }
                    if (num2 >= 7)
                    {
                        emailSmptServer = reader.ReadString();
                        emailPort = reader.ReadString();
                        emailTimeOut = Convert.ToInt16(reader.ReadString());
                        emailPickupDirectoryLocation = reader.ReadString();
                        emailSpecifiedPickupDirectory = Convert.ToBoolean(reader.ReadString());
                        emailFileName = reader.ReadString();
                    }
                    if (num2 >= 9)
                    {
                        emailWait = Convert.ToInt16(reader.ReadString());
                        emailMax = Convert.ToInt16(reader.ReadString());
                    }
                    // Hex literals continue the version thresholds: 0x10 is 16, 0x11 is 17, 0x12
                    // is 18 and 0x13 is 19. The blocks are not in ascending version order in the
                    // file. For example, the version-16 and version-17 email fields come before
                    // the version-8 culture fields, exactly as SaveSettings writes them.
                    if (num2 >= 0x10)
                    {
                        emailPreventSleepMode = Convert.ToBoolean(reader.ReadString());
                    }
                    if (num2 >= 0x11)
                    {
                        // Username and password are passed through DeCryptString, matching the
                        // EnCryptString calls SaveSettings makes for these two fields.
                        emailUsername = DeCryptString(reader.ReadString());
                        emailPassword = DeCryptString(reader.ReadString());
                        emailSsl = Convert.ToBoolean(reader.ReadString());
                    }
                    if (num2 >= 8)
                    {
                        cultureName = reader.ReadString();
                        encodingCodePage = Convert.ToInt32(reader.ReadString());
                    }
                    if (num2 >= 12)
                    {
                        intUpdateCurrentListMax = Convert.ToInt32(reader.ReadString());
                    }
                    if (num2 >= 0x12)
                    {
                        saveFileNameTextDocument = reader.ReadString();
                        saveFilePathTextDocument = reader.ReadString();
                        saveFileDateTextDocument = Convert.ToBoolean(reader.ReadString());
                    }
                    // Files older than version 19 get fixed defaults here instead of keeping
                    // earlier values: city suggestion on, both add-city options off.
                    if (num2 >= 0x13)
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
                    // Likewise, country suggestion defaults to true for files below version 20.
                    if (num2 >= 20)
                    {
                        customerSuggestCountry = Convert.ToBoolean(reader.ReadString());
                    }
                    else
                    {
                        customerSuggestCountry = true;
                    }
                    // 0x270f is 9999. A value outside 1 to 9999 is reset to 1, not to the nearer
                    // bound, so both 0 and 10000 become 1. This also covers emailWait and
                    // emailMax, which are not read from files below version 9.
                    if ((emailTimeOut < 1) || (emailTimeOut > 0x270f))
                    {
                        emailTimeOut = 1;
                    }
                    if ((emailWait < 1) || (emailWait > 0x270f))
                    {
                        emailWait = 1;
                    }
                    if ((emailMax < 1) || (emailMax > 0x270f))
                    {
                        emailMax = 1;
                    }
                    // Closing here happens only after every read succeeded. The caption is then
                    // restored and success returned; the finally block still runs ProcessStop.
                    input.Close();
                    base.Text = text;
                    return true;
                }
                catch (Exception exception)
                {
                    try
                    {
                        // Close can throw here, for example with input still null when the
                        // constructor failed on the first attempt. Any such error is swallowed, so
                        // the retry logic below always runs.
                        input.Close();
                    }
                    catch (Exception)
                    {
                    }
                    // A missing file is not retried, since waiting would not create it. Every
                    // other exception type, including format and overflow errors from Convert,
                    // leads to a sleep and another attempt.
                    if (exception is FileNotFoundException)
                    {
                        return false;
                    }
                    // timeBetweenSaveLoad is cast to int because Thread.Sleep takes milliseconds
                    // as an int.
                    Thread.Sleep((int) timeBetweenSaveLoad);
                }
                finally
                {
                    // Runs after every attempt, whether it returned, hit the missing-file return
                    // or failed and is about to retry.
                    ProcessStop();
                }
                num++;
            }
            // Reached only after maxLoadAttempts failed attempts, none of them for a missing file.
            // If maxLoadAttempts is zero or less, the loop body never runs and this returns false
            // at once.
            base.Text = text;
            return false;
        }

        /// <summary>
        /// Writes EEset_Simple.bin with the same version marker, followed by only cultureName and
        /// the code page as text. It retries up to maxSaveAttempts times with the same sleep,
        /// returns true on the first complete write and false when attempts run out. The form's
        /// caption is never changed.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveSimplifiedSettings()
        {
            FileStream output = null;
            for (int i = 0; i < maxSaveAttempts; i++)
            {
                try
                {
                    // FileMode.Create truncates an existing file, so each attempt starts from an
                    // empty file rather than appending to a partial write from a failed attempt.
                    output = new FileStream(binDirectory + "EEset_Simple.bin", FileMode.Create);
                    BinaryWriter writer = new BinaryWriter(output);
                    // The marker has the same form as EEset.bin's, so a reader can parse the
                    // version the same way LoadSettings does.
                    writer.Write("Settings20");
                    writer.Write(cultureName);
                    int num2 = encodingCodePage;
                    // The code page is stored as its decimal text rather than as a binary int,
                    // consistent with every other numeric value in these files.
                    writer.Write(num2.ToString());
                    output.Close();
                    return true;
                }
                catch (Exception)
                {
                    try
                    {
                        // Errors from Close are swallowed, including the null case when the stream
                        // was never opened, so the loop can continue to the next attempt.
                        output.Close();
                    }
                    catch (Exception)
                    {
                    }
                    Thread.Sleep((int) timeBetweenSaveLoad);
                }
            }
            // After all attempts have failed, the last stream is closed once more. Any error,
            // including a stream that is already closed or null, is ignored before returning
            // false.
            try
            {
                output.Close();
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Writes every current-format setting to EEset.bin under the version-20 marker. It retries
        /// up to maxSaveAttempts times and returns true on the first complete write. The sequence
        /// of Write calls is the file layout, and LoadSettings reads exactly this sequence for
        /// version 20. Adding or moving a field therefore needs a new marker and a matching
        /// version-guarded read. The legacy lists (price groups, terms, units, currencies, VAT,
        /// countries, titles) and the numbering and OCR block are never written.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveSettings()
        {
            string text = base.Text;
            FileStream output = null;
            int num = 0;
            while (num < maxSaveAttempts)
            {
                try
                {
                    // Create truncates any existing file, so a write that fails partway is
                    // replaced in full on the next attempt.
                    output = new FileStream(binDirectory + "EEset.bin", FileMode.Create);
                    BinaryWriter writer = new BinaryWriter(output);
                    // If the marker changes, LoadSettings must still find a length of 9 or 10 with
                    // the version digits from position 8. Otherwise it falls back to version 0 and
                    // misreads the file.
                    writer.Write("Settings20");
                    // The count is written before the pixel density and the sizes, the same order
                    // in which LoadSettings allocates the array and then reads the entries.
                    writer.Write(documentSize.Length.ToString());
                    // ToString uses the current culture, so the decimal separator may be a comma.
                    // LoadSettings handles this for the density and the sizes.
                    writer.Write(floatPixelPerCm.ToString());
                    for (int index = 0; index < documentSize.Length; index++)
                    {
                        // Each size writes X, Y and Name in that order. A null Name makes
                        // BinaryWriter.Write throw, which sends the attempt to the retry path.
                        writer.Write(documentSize[index].X.ToString());
                        writer.Write(documentSize[index].Y.ToString());
                        writer.Write(documentSize[index].Name);
                    }
                    // From here the writes follow the order of LoadSettings' unconditional and
                    // version-guarded reads, from the message flags through the
                    // customer-suggestion flags.
                    writer.Write(boolMessageValidate.ToString());
                    writer.Write(boolMessageDelete.ToString());
                    writer.Write(boolMessageHelp.ToString());
                    writer.Write(searchMaxResults.ToString());
                    writer.Write(saveFileAuto.ToString());
                    writer.Write(saveFileResolution.ToString());
                    writer.Write(saveFileBit.ToString());
                    // String fields are written as they are. Any of them being null makes Write
                    // throw, so every attempt fails and the method ends by returning false.
                    writer.Write(saveFileFormat);
                    writer.Write(saveFileTransparent.ToString());
                    writer.Write(saveFileNameBill);
                    writer.Write(saveFileNameBillRemind);
                    writer.Write(saveFileNameCreditBill);
                    writer.Write(saveFilePathBill);
                    writer.Write(saveFilePathBillRemind);
                    writer.Write(saveFilePathCreditBill);
                    writer.Write(saveFileNameDocumentCustomer);
                    writer.Write(saveFileNameDocumentAgreement);
                    writer.Write(saveFileNameDocumentCancel);
                    writer.Write(saveFilePathDocumentCustomer);
                    writer.Write(saveFilePathDocumentAgreement);
                    writer.Write(saveFilePathDocumentCancel);
                    writer.Write(saveFileBillPrintDate.ToString());
                    writer.Write(saveFileBillRemindPrintDate.ToString());
                    writer.Write(saveFileCreditBillPrintDate.ToString());
                    writer.Write(saveFileDocumentCustomerPrintDate.ToString());
                    writer.Write(saveFileDocumentAgreementPrintDate.ToString());
                    writer.Write(saveFileDocumentCancelPrintDate.ToString());
                    writer.Write(saveFileBillDocumentDate.ToString());
                    writer.Write(saveFileBillRemindDocumentDate.ToString());
                    writer.Write(saveFileCreditBillDocumentDate.ToString());
                    writer.Write(saveFileDocumentCustomerDocumentDate.ToString());
                    writer.Write(saveFileDocumentAgreementDocumentDate.ToString());
                    writer.Write(saveFileDocumentCancelDocumentDate.ToString());
                    writer.Write(saveFileNameOffer);
                    writer.Write(saveFilePathOffer);
                    writer.Write(saveFileOfferPrintDate.ToString());
                    writer.Write(saveFileOfferDocumentDate.ToString());
                    writer.Write(boolOptimizePerformance.ToString());
                    writer.Write(boolAdvancedSearchAuto.ToString());
                    writer.Write(boolAdvancedSearchOpen.ToString());
                    writer.Write(boolUnmarkNewAuto.ToString());
                    writer.Write(boolUnmarkNewDays.ToString());
                    writer.Write(intUnmarkNewDays.ToString());
                    writer.Write(boolIncludeAllSubstrings.ToString());
                    writer.Write(maxDropDown.ToString());
                    writer.Write(fillCustomerComboBoxes.ToString());
                    writer.Write(customerSearchHistory.ToString());
                    writer.Write(boolInsertDocumentAgreement.ToString());
                    writer.Write(boolInsertDocumentAgreementAsk.ToString());
                    writer.Write(boolInsertDocumentCancel.ToString());
                    writer.Write(boolInsertDocumentCancelAsk.ToString());
                    writer.Write(pdfTitle);
                    writer.Write(pdfAuthor);
                    writer.Write(pdfSubject);
                    writer.Write(pdfKeywords);
                    writer.Write(pdfSecurityBill.ToString());
                    writer.Write(pdfSecurityBillRemind.ToString());
                    writer.Write(pdfSecurityCreditBill.ToString());
                    writer.Write(pdfSecurityDocumentAgreement.ToString());
                    writer.Write(pdfSecurityDocumentCustomer.ToString());
                    writer.Write(pdfSecurityDocumentCancel.ToString());
                    writer.Write(pdfUserPassword);
                    writer.Write(pdfOwnerPassword);
                    writer.Write(pdfEncrypted40Bit.ToString());
                    writer.Write(pdfPermitAccessibilityExtractContent.ToString());
                    writer.Write(pdfPermitAnnotations.ToString());
                    writer.Write(pdfPermitAssembleDocument.ToString());
                    writer.Write(pdfPermitExtractContent.ToString());
                    writer.Write(pdfPermitFormsFill.ToString());
                    writer.Write(pdfPermitFullQualityPrint.ToString());
                    writer.Write(pdfPermitModifyDocument.ToString());
                    writer.Write(pdfPermitPrint.ToString());
                    // Saved as it is. Validation to "ASC", "DESC" or empty happens only on load.
                    writer.Write(sqlOrderResults);
                    writer.Write(emailSmptServer);
                    writer.Write(emailPort);
                    writer.Write(emailTimeOut.ToString());
                    writer.Write(emailPickupDirectoryLocation);
                    writer.Write(emailSpecifiedPickupDirectory.ToString());
                    writer.Write(emailFileName);
                    writer.Write(emailWait.ToString());
                    writer.Write(emailMax.ToString());
                    writer.Write(emailPreventSleepMode.ToString());
                    // Only these two fields are passed through EnCryptString before writing.
                    // LoadSettings applies DeCryptString to the same two positions.
                    writer.Write(EnCryptString(emailUsername));
                    writer.Write(EnCryptString(emailPassword));
                    writer.Write(emailSsl.ToString());
                    // The culture and code page are written here as well as in EEset_Simple.bin.
                    // Here they sit after the email fields, because LoadSettings reads them under
                    // the version-8 guard in that position.
                    writer.Write(cultureName);
                    writer.Write(encodingCodePage.ToString());
                    writer.Write(intUpdateCurrentListMax.ToString());
                    writer.Write(saveFileNameTextDocument);
                    writer.Write(saveFilePathTextDocument);
                    writer.Write(saveFileDateTextDocument.ToString());
                    writer.Write(customerSuggestCity.ToString());
                    writer.Write(customerAddCitiesCapital.ToString());
                    writer.Write(customerAddCities.ToString());
                    writer.Write(customerSuggestCountry.ToString());
                    // Close runs only after all fields have been written. The caption is then
                    // restored, which also removes any retry suffix added by an earlier failed
                    // attempt.
                    output.Close();
                    base.Text = text;
                    return true;
                }
                catch (Exception)
                {
                    // Any error from Close is swallowed, including a null stream when the
                    // constructor failed on the first attempt.
                    try
                    {
                        output.Close();
                    }
                    catch (Exception)
                    {
                    }
                    // Each retry rebuilds the caption from the saved text plus a status suffix, so
                    // the suffix never piles up across attempts.
                    base.Text = text + " (Sparar Inställningar...)";
                    Thread.Sleep((int) timeBetweenSaveLoad);
                }
                num++;
            }
            // After the last failed attempt, the stream is closed once more, ignoring any error.
            // The original caption is then restored and false returned.
            try
            {
                output.Close();
            }
            catch (Exception)
            {
            }
            base.Text = text;
            return false;
        }
    }
}
