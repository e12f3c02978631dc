/*
 * Saves the form's settings to EEset.bin and loads them back. Each value is a BinaryWriter
 * length-prefixed string, and most values are turned into text with ToString and parsed back with
 * Convert. SaveSettings always writes the newest layout under the header "Settings20".
 * LoadSettings parses the number after the header and uses it to decide which blocks the file
 * holds, so one reader handles files whose header carries a lower number. The two routines must
 * stay in step: every field read must sit at the position where the writer put it for that
 * version. Each routine retries the file up to maxLoadAttempts or maxSaveAttempts times, sleeping
 * timeBetweenSaveLoad in between, and reports success as a bool.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class StatisticsData : Form
    {
        /// <summary>
        /// Reads EEset.bin into the settings fields and returns true once the whole layout has been
        /// parsed. A missing file returns false at once. Any other exception, such as a bad number,
        /// bad bool, end of stream or open failure, closes the stream, sleeps and starts over from
        /// the beginning of the file. After maxLoadAttempts failures the method returns false.
        /// Fields assigned before a failure keep their new values, because nothing is rolled back.
        /// </summary>
        private bool LoadSettings()
        {
            // Refreshed before the file is opened, so it is updated even when the load fails.
            localIpAddress = GetInformationIpAddress();
            // The title is captured before ProcessStart so it can be put back on the success path
            // and the exhausted-retry path. The FileNotFoundException path returns without putting
            // it back.
            string text = Text;
            // Called once before the loop, while the finally block calls ProcessStop at the end of
            // every attempt, including the one that returns.
            ProcessStart();
            FileStream fileStream = null;
            int num = 0;
            while (num < maxLoadAttempts)
            {
                try
                {
                    // Opened read-only on each attempt. An IOException here, for example from a
                    // sharing conflict, lands in the generic catch and is retried.
                    fileStream = new FileStream(binDirectory + "EEset.bin", FileMode.Open, FileAccess.Read);
                    BinaryReader binaryReader = new BinaryReader(fileStream);
                    // The first string is the layout header, and its characters from index 8 on
                    // hold the version number. For the "Settings20" header that SaveSettings
                    // writes, the length is 10, Substring(8, 2) yields "20" and the version is 20.
                    // A 9-character header yields a single-digit version.
                    string text2 = binaryReader.ReadString();
                    // A header of any other length leaves the version at 0. The file is then read
                    // as the oldest layout: every version <= N block is read and every version >=
                    // N block is skipped.
                    short num10 = 0;
                    if (text2.Length == 9)
                    {
                        // Convert.ToInt16 throws FormatException for non-digit text, which falls
                        // to the generic catch and a retry.
                        num10 = (short)Convert.ToInt16(text2.Substring(8, 1));
                    }
                    else if (text2.Length == 10)
                    {
                        num10 = (short)Convert.ToInt16(text2.Substring(8, 2));
                    }
                    // Blocks guarded by version <= 14 (price groups, terms, units, VAT, countries,
                    // titles, numbering and OCR) and by <= 13 (currencies) appear only in files of
                    // those layouts. SaveSettings does not write them, so after loading a version
                    // 20 file these fields keep whatever values they held before.
                    if (num10 <= 14)
                    {
                        try
                        {
                            priceGroup = (PriceGroup[])null;
                        }
                        catch (Exception)
                        {
                        }
                        // Always exactly five price group names, with no count stored in the file.
                        priceGroup = new PriceGroup[5];
                        int num11 = 0;
                        while (num11 < priceGroup.Length)
                        {
                            priceGroup[num11] = new PriceGroup();
                            priceGroup[num11].Name = binaryReader.ReadString();
                            num11++;
                        }
                    }
                    // Count of document sizes, written by SaveSettings as documentSize.Length. It
                    // is parsed as Int16, so a count above 32767 throws. A negative count throws
                    // when the array is allocated. Either case triggers a retry.
                    int num12 = (int)Convert.ToInt16(binaryReader.ReadString());
                    // Read right after the count and before the size entries, matching the write
                    // order. For example "37,8" written under a comma culture becomes "37.8" and
                    // parses invariantly to 37.8.
                    floatPixelPerCm = (float)Convert.ToSingle(binaryReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                    try
                    {
                        documentSize = (DocumentSize[])null;
                    }
                    catch (Exception)
                    {
                    }
                    // The array is sized from the stored count and every element is created before
                    // any is filled, so each entry exists even if reading stops partway.
                    documentSize = new DocumentSize[num12];
                    int num13 = 0;
                    while (num13 < documentSize.Length)
                    {
                        documentSize[num13] = new DocumentSize();
                        num13++;
                    }
                    int num14 = 0;
                    // Each entry is three strings in the order X, Y, Name.
                    while (num14 < num12)
                    {
                        // SaveSettings writes the sizes with ToString under the current culture;
                        // they are read with either a decimal comma or a decimal point, so a file
                        // reads back the same under a culture with the other separator.
                        double num15 = (double)Convert.ToSingle(binaryReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        documentSize[num14].X = num15;
                        double num16 = (double)Convert.ToSingle(binaryReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        documentSize[num14].Y = num16;
                        documentSize[num14].Name = binaryReader.ReadString();
                        // X and Y are clamped to 1..99, while the name is kept as read. For
                        // example a stored X of 120 becomes 99 and 0.5 becomes 1.
                        if (documentSize[num14].X > 99.0)
                        {
                            documentSize[num14].X = 99.0;
                        }
                        if (documentSize[num14].X < 1.0)
                        {
                            documentSize[num14].X = 1.0;
                        }
                        if (documentSize[num14].Y > 99.0)
                        {
                            documentSize[num14].Y = 99.0;
                        }
                        if (documentSize[num14].Y < 1.0)
                        {
                            documentSize[num14].Y = 1.0;
                        }
                        num14++;
                    }
                    // Terms come first in this nested group: a count, then for each term a name
                    // and its day count as an Int16 string.
                    if (num10 <= 14)
                    {
                        short num17 = (short)Convert.ToInt16(binaryReader.ReadString());
                        try
                        {
                            term = (Terms[])null;
                        }
                        catch (Exception)
                        {
                        }
                        term = new Terms[num17];
                        int num18 = 0;
                        while (num18 < term.Length)
                        {
                            term[num18] = new Terms();
                            num18++;
                        }
                        int num19 = 0;
                        while (num19 < num17)
                        {
                            term[num19].Name = binaryReader.ReadString();
                            term[num19].Days = (short)Convert.ToInt16(binaryReader.ReadString());
                            num19++;
                        }
                        // Nested inside the same version <= 14 condition, so in those files the
                        // units follow the terms directly.
                        if (num10 <= 14)
                        {
                            short num20 = (short)Convert.ToInt16(binaryReader.ReadString());
                            try
                            {
                                unit = (Units[])null;
                            }
                            catch (Exception)
                            {
                            }
                            unit = new Units[num20];
                            int num21 = 0;
                            while (num21 < unit.Length)
                            {
                                unit[num21] = new Units();
                                num21++;
                            }
                            int num22 = 0;
                            while (num22 < num20)
                            {
                                // Each unit is a name followed by an abbreviation.
                                unit[num22].Name = binaryReader.ReadString();
                                unit[num22].Abbreviation = binaryReader.ReadString();
                                num22++;
                            }
                        }
                    }
                    // Currencies exist only up to version 13, and within that range fields were
                    // appended by version. RoundUp and RoundDown are present from 10, and Default
                    // from 11. A version 12 file stores 15 strings per currency: the 12 base
                    // values, RoundUp, RoundDown and Default. A version 9 file stores only the 12.
                    if (num10 <= 13)
                    {
                        short num23 = (short)Convert.ToInt16(binaryReader.ReadString());
                        try
                        {
                            currency = (Currencies[])null;
                        }
                        catch (Exception)
                        {
                        }
                        currency = new Currencies[num23];
                        int num24 = 0;
                        while (num24 < currency.Length)
                        {
                            currency[num24] = new Currencies();
                            num24++;
                        }
                        int num25 = 0;
                        while (num25 < num23)
                        {
                            currency[num25].International = binaryReader.ReadString();
                            currency[num25].Name = binaryReader.ReadString();
                            currency[num25].Abbreviation = binaryReader.ReadString();
                            // Bools are stored as bool.ToString text and parsed by
                            // Convert.ToBoolean, which accepts "True" or "False" in any case. Any
                            // other text throws and causes a retry.
                            currency[num25].Suffix = Convert.ToBoolean(binaryReader.ReadString());
                            currency[num25].Decimals = (short)Convert.ToInt16(binaryReader.ReadString());
                            currency[num25].Round = Convert.ToDouble(binaryReader.ReadString());
                            currency[num25].Divider = Convert.ToBoolean(binaryReader.ReadString());
                            currency[num25].StringDivider = binaryReader.ReadString();
                            currency[num25].UseInternational = Convert.ToBoolean(binaryReader.ReadString());
                            currency[num25].UseAbbreviation = Convert.ToBoolean(binaryReader.ReadString());
                            currency[num25].Ignore = Convert.ToDouble(binaryReader.ReadString());
                            currency[num25].Redebit = Convert.ToDouble(binaryReader.ReadString());
                            if (num10 >= 10)
                            {
                                currency[num25].RoundUp = Convert.ToBoolean(binaryReader.ReadString());
                                currency[num25].RoundDown = Convert.ToBoolean(binaryReader.ReadString());
                            }
                            if (num10 >= 11)
                            {
                                currency[num25].Default = Convert.ToBoolean(binaryReader.ReadString());
                            }
                            num25++;
                        }
                    }
                    // VAT entries are a count, then a name and a percentage for each, with the
                    // percentage parsed under the current culture. Countries and titles are nested
                    // in the same condition and follow directly in the file.
                    if (num10 <= 14)
                    {
                        short num26 = (short)Convert.ToInt16(binaryReader.ReadString());
                        try
                        {
                            vat = (Vats[])null;
                        }
                        catch (Exception)
                        {
                        }
                        vat = new Vats[num26];
                        int num27 = 0;
                        while (num27 < vat.Length)
                        {
                            vat[num27] = new Vats();
                            num27++;
                        }
                        int num28 = 0;
                        while (num28 < num26)
                        {
                            vat[num28].Name = binaryReader.ReadString();
                            vat[num28].Percentage = (float)Convert.ToSingle(binaryReader.ReadString());
                            num28++;
                        }
                        if (num10 <= 14)
                        {
                            short num29 = (short)Convert.ToInt16(binaryReader.ReadString());
                            try
                            {
                                country = (Countries[])null;
                            }
                            catch (Exception)
                            {
                            }
                            country = new Countries[num29];
                            int num30 = 0;
                            while (num30 < country.Length)
                            {
                                country[num30] = new Countries();
                                num30++;
                            }
                            int num31 = 0;
                            while (num31 < num29)
                            {
                                country[num31].Name = binaryReader.ReadString();
                                // The country's currency is kept as the stored string.
                                country[num31].Currency = binaryReader.ReadString();
                                num31++;
                            }
                            if (num10 <= 14)
                            {
                                short num32 = (short)Convert.ToInt16(binaryReader.ReadString());
                                try
                                {
                                    title = (Titles[])null;
                                }
                                catch (Exception)
                                {
                                }
                                title = new Titles[num32];
                                int num33 = 0;
                                while (num33 < title.Length)
                                {
                                    title[num33] = new Titles();
                                    num33++;
                                }
                                int num34 = 0;
                                while (num34 < num32)
                                {
                                    title[num34].Name = binaryReader.ReadString();
                                    num34++;
                                }
                            }
                        }
                    }
                    // These four values are read for every version. In a version 20 file they
                    // follow the size block directly, because all the version <= 14 blocks before
                    // them are absent.
                    boolMessageValidate = Convert.ToBoolean(binaryReader.ReadString());
                    boolMessageDelete = Convert.ToBoolean(binaryReader.ReadString());
                    boolMessageHelp = Convert.ToBoolean(binaryReader.ReadString());
                    searchMaxResults = Convert.ToInt16(binaryReader.ReadString());
                    // Numbering, OCR, reminder, fee description and discount settings exist only
                    // up to version 14. A version 20 file goes straight from searchMaxResults to
                    // saveFileAuto.
                    if (num10 <= 14)
                    {
                        minimumOrderNumber = Convert.ToInt32(binaryReader.ReadString());
                        separateOrderNumber = Convert.ToBoolean(binaryReader.ReadString());
                        increamentOrderNumber = Convert.ToInt32(binaryReader.ReadString());
                        minimumTicketNumber = Convert.ToInt32(binaryReader.ReadString());
                        increamentTicketNumber = Convert.ToInt32(binaryReader.ReadString());
                        minimumAgreementNumber = Convert.ToInt32(binaryReader.ReadString());
                        increamentAgreementNumber = Convert.ToInt32(binaryReader.ReadString());
                        minimumCustomerNumber = Convert.ToInt32(binaryReader.ReadString());
                        increamentCustomerNumber = Convert.ToInt32(binaryReader.ReadString());
                        generateCustomerNumber = Convert.ToBoolean(binaryReader.ReadString());
                        minimumBillNumber = Convert.ToInt32(binaryReader.ReadString());
                        increamentBillNumber = Convert.ToInt32(binaryReader.ReadString());
                        minimumCreditBillNumber = Convert.ToInt32(binaryReader.ReadString());
                        increamentCreditBillNumber = Convert.ToInt32(binaryReader.ReadString());
                        minimumFeeNumber = Convert.ToInt32(binaryReader.ReadString());
                        increamentFeeNumber = Convert.ToInt32(binaryReader.ReadString());
                        ocrUse = Convert.ToBoolean(binaryReader.ReadString());
                        ocrCustomerNumber = Convert.ToBoolean(binaryReader.ReadString());
                        ocrBillNumber = Convert.ToBoolean(binaryReader.ReadString());
                        ocrOrganisationNumber = Convert.ToBoolean(binaryReader.ReadString());
                        ocrCustomerNumberOrder = (short)Convert.ToInt16(binaryReader.ReadString());
                        ocrBillNumberOrder = (short)Convert.ToInt16(binaryReader.ReadString());
                        ocrOrganisationNumberOrder = (short)Convert.ToInt16(binaryReader.ReadString());
                        // Read in the order maximum then minimum, each as Int16.
                        maximumOcrNumber = Convert.ToInt16(binaryReader.ReadString());
                        minimumOcrNumber = Convert.ToInt16(binaryReader.ReadString());
                        fillOcrNumber = binaryReader.ReadString();
                        maxBillRemind = Convert.ToInt16(binaryReader.ReadString());
                        feeBillRemind = Convert.ToInt16(binaryReader.ReadString());
                        maxOneBillRemind = Convert.ToBoolean(binaryReader.ReadString());
                        boolRebillRees = Convert.ToBoolean(binaryReader.ReadString());
                        boolUpdateFeeDescription = Convert.ToBoolean(binaryReader.ReadString());
                        strUpdateFeeDescription = binaryReader.ReadString();
                        // Discount count, then one percentage per discount, each parsed under the
                        // current culture.
                        short num35 = (short)Convert.ToInt16(binaryReader.ReadString());
                        try
                        {
                            standardDiscount = (StandardDiscounts[])null;
                        }
                        catch (Exception)
                        {
                        }
                        standardDiscount = new StandardDiscounts[num35];
                        int num36 = 0;
                        while (num36 < standardDiscount.Length)
                        {
                            standardDiscount[num36] = new StandardDiscounts();
                            num36++;
                        }
                        int num37 = 0;
                        while (num37 < num35)
                        {
                            standardDiscount[num37].Percent = (float)Convert.ToSingle(binaryReader.ReadString());
                            num37++;
                        }
                    }
                    // Read for every version. From here each later group is gated by the version
                    // that introduced it. The gates run in file order rather than numeric order
                    // (16 and 17 come before 8), so no group may be moved. A gated group that is
                    // absent leaves its fields unchanged, except the version 19 and 20 groups.
                    saveFileAuto = Convert.ToBoolean(binaryReader.ReadString());
                    saveFileResolution = Convert.ToInt16(binaryReader.ReadString());
                    saveFileBit = Convert.ToInt16(binaryReader.ReadString());
                    saveFileFormat = binaryReader.ReadString();
                    saveFileTransparent = Convert.ToBoolean(binaryReader.ReadString());
                    saveFileNameBill = binaryReader.ReadString();
                    saveFileNameBillRemind = binaryReader.ReadString();
                    saveFileNameCreditBill = binaryReader.ReadString();
                    saveFilePathBill = binaryReader.ReadString();
                    saveFilePathBillRemind = binaryReader.ReadString();
                    saveFilePathCreditBill = binaryReader.ReadString();
                    // Document file names and paths, present from version 2.
                    if (num10 >= 2)
                    {
                        saveFileNameDocumentCustomer = binaryReader.ReadString();
                        saveFileNameDocumentAgreement = binaryReader.ReadString();
                        saveFileNameDocumentCancel = binaryReader.ReadString();
                        saveFilePathDocumentCustomer = binaryReader.ReadString();
                        saveFilePathDocumentAgreement = binaryReader.ReadString();
                        saveFilePathDocumentCancel = binaryReader.ReadString();
                    }
                    // Twelve flags from version 3: six print-date flags, then six document-date
                    // flags, in the same order SaveSettings writes them.
                    if (num10 >= 3)
                    {
                        saveFileBillPrintDate = Convert.ToBoolean(binaryReader.ReadString());
                        saveFileBillRemindPrintDate = Convert.ToBoolean(binaryReader.ReadString());
                        saveFileCreditBillPrintDate = Convert.ToBoolean(binaryReader.ReadString());
                        saveFileDocumentCustomerPrintDate = Convert.ToBoolean(binaryReader.ReadString());
                        saveFileDocumentAgreementPrintDate = Convert.ToBoolean(binaryReader.ReadString());
                        saveFileDocumentCancelPrintDate = Convert.ToBoolean(binaryReader.ReadString());
                        saveFileBillDocumentDate = Convert.ToBoolean(binaryReader.ReadString());
                        saveFileBillRemindDocumentDate = Convert.ToBoolean(binaryReader.ReadString());
                        saveFileCreditBillDocumentDate = Convert.ToBoolean(binaryReader.ReadString());
                        saveFileDocumentCustomerDocumentDate = Convert.ToBoolean(binaryReader.ReadString());
                        saveFileDocumentAgreementDocumentDate = Convert.ToBoolean(binaryReader.ReadString());
                        saveFileDocumentCancelDocumentDate = Convert.ToBoolean(binaryReader.ReadString());
                    }
                    // Offer file settings from version 13. SaveSettings writes them right after
                    // the cancel document-date flag, the same place they occupy here.
                    if (num10 >= 13)
                    {
                        saveFileNameOffer = binaryReader.ReadString();
                        saveFilePathOffer = binaryReader.ReadString();
                        saveFileOfferPrintDate = Convert.ToBoolean(binaryReader.ReadString());
                        saveFileOfferDocumentDate = Convert.ToBoolean(binaryReader.ReadString());
                    }
                    boolOptimizePerformance = Convert.ToBoolean(binaryReader.ReadString());
                    boolAdvancedSearchAuto = Convert.ToBoolean(binaryReader.ReadString());
                    boolAdvancedSearchOpen = Convert.ToBoolean(binaryReader.ReadString());
                    boolUnmarkNewAuto = Convert.ToBoolean(binaryReader.ReadString());
                    boolUnmarkNewDays = Convert.ToBoolean(binaryReader.ReadString());
                    intUnmarkNewDays = (short)Convert.ToInt16(binaryReader.ReadString());
                    // Present only from version 4, and read between intUnmarkNewDays and
                    // maxDropDown because that is where it sits in the file.
                    if (num10 >= 4)
                    {
                        boolIncludeAllSubstrings = Convert.ToBoolean(binaryReader.ReadString());
                    }
                    maxDropDown = (short)Convert.ToInt16(binaryReader.ReadString());
                    fillCustomerComboBoxes = Convert.ToBoolean(binaryReader.ReadString());
                    // Parsed as Int16 and then widened, so a stored value outside the Int16 range
                    // throws and causes a retry.
                    customerSearchHistory = (int)Convert.ToInt16(binaryReader.ReadString());
                    // A second version 3 group, read after customerSearchHistory rather than with
                    // the earlier version 3 flags because that is its position in the file.
                    if (num10 >= 3)
                    {
                        boolInsertDocumentAgreement = Convert.ToBoolean(binaryReader.ReadString());
                        boolInsertDocumentAgreementAsk = Convert.ToBoolean(binaryReader.ReadString());
                        boolInsertDocumentCancel = Convert.ToBoolean(binaryReader.ReadString());
                        boolInsertDocumentCancelAsk = Convert.ToBoolean(binaryReader.ReadString());
                    }
                    // From version 4: 21 strings, in order: four metadata strings, six security
                    // flags, two passwords, the 40-bit flag and eight permission flags.
                    if (num10 >= 4)
                    {
                        pdfTitle = binaryReader.ReadString();
                        pdfAuthor = binaryReader.ReadString();
                        pdfSubject = binaryReader.ReadString();
                        pdfKeywords = binaryReader.ReadString();
                        pdfSecurityBill = Convert.ToBoolean(binaryReader.ReadString());
                        pdfSecurityBillRemind = Convert.ToBoolean(binaryReader.ReadString());
                        pdfSecurityCreditBill = Convert.ToBoolean(binaryReader.ReadString());
                        pdfSecurityDocumentAgreement = Convert.ToBoolean(binaryReader.ReadString());
                        pdfSecurityDocumentCustomer = Convert.ToBoolean(binaryReader.ReadString());
                        pdfSecurityDocumentCancel = Convert.ToBoolean(binaryReader.ReadString());
                        pdfUserPassword = binaryReader.ReadString();
                        pdfOwnerPassword = binaryReader.ReadString();
                        pdfEncrypted40Bit = Convert.ToBoolean(binaryReader.ReadString());
                        pdfPermitAccessibilityExtractContent = Convert.ToBoolean(binaryReader.ReadString());
                        pdfPermitAnnotations = Convert.ToBoolean(binaryReader.ReadString());
                        pdfPermitAssembleDocument = Convert.ToBoolean(binaryReader.ReadString());
                        pdfPermitExtractContent = Convert.ToBoolean(binaryReader.ReadString());
                        pdfPermitFormsFill = Convert.ToBoolean(binaryReader.ReadString());
                        pdfPermitFullQualityPrint = Convert.ToBoolean(binaryReader.ReadString());
                        pdfPermitModifyDocument = Convert.ToBoolean(binaryReader.ReadString());
                        pdfPermitPrint = Convert.ToBoolean(binaryReader.ReadString());
                    }
                    if (num10 >= 6)
                    {
                        // text3 and sqlOrderResults hold the same string. Any value other than
                        // "ASC", "DESC" or empty is replaced by empty, so for example lower-case
                        // "asc" becomes "".
                        string text3 = (sqlOrderResults = binaryReader.ReadString());
                        if (!(text3 == "ASC") && !(sqlOrderResults == "DESC") && !(sqlOrderResults == ""))
                        {
                            sqlOrderResults = "";
                        }
                    }
                    if (num10 >= 7)
                    {
                        // From version 7: the SMTP server and port as stored strings, with the
                        // port not converted here. Then the timeout as Int16, the pickup directory
                        // settings and a file name.
                        emailSmptServer = binaryReader.ReadString();
                        emailPort = binaryReader.ReadString();
                        emailTimeOut = Convert.ToInt16(binaryReader.ReadString());
                        emailPickupDirectoryLocation = binaryReader.ReadString();
                        emailSpecifiedPickupDirectory = Convert.ToBoolean(binaryReader.ReadString());
                        emailFileName = binaryReader.ReadString();
                    }
                    if (num10 >= 9)
                    {
                        // From version 9. Files from versions 7 and 8 leave emailWait and emailMax
                        // at their previous values, which then go through the range checks below.
                        emailWait = Convert.ToInt16(binaryReader.ReadString());
                        emailMax = Convert.ToInt16(binaryReader.ReadString());
                    }
                    if (num10 >= 16)
                    {
                        emailPreventSleepMode = Convert.ToBoolean(binaryReader.ReadString());
                    }
                    if (num10 >= 17)
                    {
                        // SaveSettings stores the credentials through EnCryptString, and they are
                        // passed through DeCryptString here, from version 17.
                        emailUsername = DeCryptString(binaryReader.ReadString());
                        emailPassword = DeCryptString(binaryReader.ReadString());
                        emailSsl = Convert.ToBoolean(binaryReader.ReadString());
                    }
                    if (num10 >= 8)
                    {
                        // Culture name and code page from version 8. They are read after the
                        // version 16 and 17 email fields because SaveSettings writes them there.
                        cultureName = binaryReader.ReadString();
                        encodingCodePage = Convert.ToInt32(binaryReader.ReadString());
                    }
                    if (num10 >= 12)
                    {
                        intUpdateCurrentListMax = Convert.ToInt32(binaryReader.ReadString());
                    }
                    if (num10 >= 18)
                    {
                        saveFileNameTextDocument = binaryReader.ReadString();
                        saveFilePathTextDocument = binaryReader.ReadString();
                        saveFileDateTextDocument = Convert.ToBoolean(binaryReader.ReadString());
                    }
                    // Unlike the other gated groups, older files get explicit values here: city
                    // suggestion on, and both add-city options off.
                    if (num10 >= 19)
                    {
                        customerSuggestCity = Convert.ToBoolean(binaryReader.ReadString());
                        customerAddCitiesCapital = Convert.ToBoolean(binaryReader.ReadString());
                        customerAddCities = Convert.ToBoolean(binaryReader.ReadString());
                    }
                    else
                    {
                        customerSuggestCity = true;
                        customerAddCitiesCapital = false;
                        customerAddCities = false;
                    }
                    // Country suggestion defaults to on for files older than version 20.
                    if (num10 >= 20)
                    {
                        customerSuggestCountry = Convert.ToBoolean(binaryReader.ReadString());
                    }
                    else
                    {
                        customerSuggestCountry = true;
                    }
                    short num38;
                    // An out-of-range value is reset to 1 rather than clamped to the nearest
                    // bound: 0 becomes 1, 12000 also becomes 1, and 9999 stays. num38 only
                    // receives the value for the comparison.
                    if (emailTimeOut < 1 || (num38 = (short)emailTimeOut) > 9999)
                    {
                        emailTimeOut = 1;
                    }
                    short num39;
                    // The same reset-to-1 rule for the wait value. For files older than version 9
                    // it applies to whatever emailWait held before the load.
                    if (emailWait < 1 || (num39 = (short)emailWait) > 9999)
                    {
                        emailWait = 1;
                    }
                    short num40;
                    // The same reset-to-1 rule for the maximum.
                    if (emailMax < 1 || (num40 = (short)emailMax) > 9999)
                    {
                        emailMax = 1;
                    }
                    // The BinaryReader is not closed separately; closing the underlying stream
                    // ends the read.
                    fileStream.Close();
                    Text = text;
                    return true;
                }
                catch (FileNotFoundException)
                {
                    // A missing file is not retried. The method returns false at once, the finally
                    // block still calls ProcessStop, and Text is not reset on this path.
                    return false;
                }
                catch (Exception)
                {
                    // fileStream may be null if the constructor threw, or may still be the
                    // already-closed stream from an earlier attempt. The inner catch absorbs any
                    // exception from closing it.
                    try
                    {
                        fileStream.Close();
                    }
                    catch (Exception)
                    {
                    }
                    // Pauses before the next attempt. The finally block runs ProcessStop after
                    // this sleep.
                    Thread.Sleep((int)timeBetweenSaveLoad);
                }
                finally
                {
                    ProcessStop();
                }
                num++;
            }
            // Reached only after maxLoadAttempts failed attempts.
            Text = text;
            return false;
        }

        /// <summary>
        /// Writes a small companion file holding the header, the culture name and the code page. It
        /// uses the same retry scheme as SaveSettings but leaves the form title alone. Returns true
        /// once the three strings are written and the stream is closed.
        /// </summary>
        private bool SaveSimplifiedSettings()
        {
            FileStream fileStream = null;
            int num = 0;
            while (num < maxSaveAttempts)
            {
                try
                {
                    // FileMode.Create truncates any existing file, so each attempt starts from an
                    // empty file.
                    fileStream = new FileStream(binDirectory + "EEset_Simple.bin", FileMode.Create);
                    BinaryWriter binaryWriter = new BinaryWriter(fileStream);
                    // Same header as EEset.bin, so its version can be parsed the same way. The
                    // culture name comes before the code page, the order they also have in the
                    // full file.
                    binaryWriter.Write("Settings20");
                    // If cultureName is null, Write throws ArgumentNullException, and every retry
                    // fails the same way until the attempts run out.
                    binaryWriter.Write(cultureName);
                    binaryWriter.Write(encodingCodePage.ToString());
                    fileStream.Close();
                    return true;
                }
                catch (Exception)
                {
                    try
                    {
                        fileStream.Close();
                    }
                    catch (Exception)
                    {
                    }
                    Thread.Sleep((int)timeBetweenSaveLoad);
                }
                num++;
            }
            // Closes whatever stream the last attempt left open. A null stream throws inside the
            // try and is ignored.
            try
            {
                fileStream.Close();
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Writes all current settings to EEset.bin in the version 20 layout that LoadSettings
        /// reads. Only the fields that layout carries are written; the version &lt;= 14 blocks are
        /// not. Returns true after a complete write. After maxSaveAttempts failures it restores the
        /// form title and returns false.
        /// </summary>
        private bool SaveSettings()
        {
            // The title is saved here because failed attempts append a status suffix to it.
            string text = Text;
            FileStream fileStream = null;
            int num = 0;
            while (num < maxSaveAttempts)
            {
                try
                {
                    // FileMode.Create truncates the existing file, so a failure partway leaves a
                    // partial file until a later attempt rewrites it completely.
                    fileStream = new FileStream(binDirectory + "EEset.bin", FileMode.Create);
                    BinaryWriter binaryWriter = new BinaryWriter(fileStream);
                    // LoadSettings reads this header and takes the version from the characters
                    // starting at index 8. A field appended here must be read in LoadSettings
                    // under a matching version gate, at the same position.
                    binaryWriter.Write("Settings20");
                    // The count comes before floatPixelPerCm, and each size is then written as X,
                    // Y, Name, matching the reading order.
                    binaryWriter.Write(documentSize.Length.ToString());
                    // Numbers are written with culture-dependent ToString; LoadSettings reads the
                    // decimal values with either a decimal comma or a decimal point.
                    binaryWriter.Write(floatPixelPerCm.ToString());
                    for (int i = 0; i < documentSize.Length; i++)
                    {
                        // Nothing here limits X and Y; values outside 1..99 are clamped only when
                        // the file is read back.
                        binaryWriter.Write(documentSize[i].X.ToString());
                        binaryWriter.Write(documentSize[i].Y.ToString());
                        binaryWriter.Write(documentSize[i].Name);
                    }
                    // From here the order mirrors LoadSettings for version 20, where every block
                    // gated on version <= 14 is skipped.
                    binaryWriter.Write(boolMessageValidate.ToString());
                    binaryWriter.Write(boolMessageDelete.ToString());
                    binaryWriter.Write(boolMessageHelp.ToString());
                    binaryWriter.Write(searchMaxResults.ToString());
                    binaryWriter.Write(saveFileAuto.ToString());
                    binaryWriter.Write(saveFileResolution.ToString());
                    binaryWriter.Write(saveFileBit.ToString());
                    // String fields are written directly. A null one makes Write throw
                    // ArgumentNullException, and every retry fails the same way.
                    binaryWriter.Write(saveFileFormat);
                    binaryWriter.Write(saveFileTransparent.ToString());
                    binaryWriter.Write(saveFileNameBill);
                    binaryWriter.Write(saveFileNameBillRemind);
                    binaryWriter.Write(saveFileNameCreditBill);
                    binaryWriter.Write(saveFilePathBill);
                    binaryWriter.Write(saveFilePathBillRemind);
                    binaryWriter.Write(saveFilePathCreditBill);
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
                    binaryWriter.Write(boolIncludeAllSubstrings.ToString());
                    binaryWriter.Write(maxDropDown.ToString());
                    binaryWriter.Write(fillCustomerComboBoxes.ToString());
                    // LoadSettings reads this back as Int16, so the value must stay within Int16
                    // range for the next load to succeed.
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
                    // Written as is; LoadSettings resets any value other than "ASC", "DESC" or
                    // empty to empty.
                    binaryWriter.Write(sqlOrderResults);
                    binaryWriter.Write(emailSmptServer);
                    binaryWriter.Write(emailPort);
                    binaryWriter.Write(emailTimeOut.ToString());
                    binaryWriter.Write(emailPickupDirectoryLocation);
                    binaryWriter.Write(emailSpecifiedPickupDirectory.ToString());
                    binaryWriter.Write(emailFileName);
                    binaryWriter.Write(emailWait.ToString());
                    binaryWriter.Write(emailMax.ToString());
                    binaryWriter.Write(emailPreventSleepMode.ToString());
                    // Credentials go through EnCryptString here, and LoadSettings reverses this
                    // with DeCryptString.
                    binaryWriter.Write(EnCryptString(emailUsername));
                    binaryWriter.Write(EnCryptString(emailPassword));
                    binaryWriter.Write(emailSsl.ToString());
                    // Culture and code page are also written to EEset_Simple.bin by
                    // SaveSimplifiedSettings.
                    binaryWriter.Write(cultureName);
                    binaryWriter.Write(encodingCodePage.ToString());
                    binaryWriter.Write(intUpdateCurrentListMax.ToString());
                    binaryWriter.Write(saveFileNameTextDocument);
                    binaryWriter.Write(saveFilePathTextDocument);
                    binaryWriter.Write(saveFileDateTextDocument.ToString());
                    binaryWriter.Write(customerSuggestCity.ToString());
                    binaryWriter.Write(customerAddCitiesCapital.ToString());
                    binaryWriter.Write(customerAddCities.ToString());
                    // Last field of the version 20 layout; LoadSettings reads it only when the
                    // version is at least 20.
                    binaryWriter.Write(customerSuggestCountry.ToString());
                    fileStream.Close();
                    Text = text;
                    // Success is reported only after the stream has been closed and the title
                    // restored.
                    return true;
                }
                catch (Exception)
                {
                    try
                    {
                        fileStream.Close();
                    }
                    catch (Exception)
                    {
                    }
                    // While retrying, the form title shows a status suffix after the original
                    // title. It is reset after a later success or after the last attempt.
                    Text = text + " (Sparar Inställningar...)";
                    Thread.Sleep((int)timeBetweenSaveLoad);
                }
                num++;
            }
            // Closes the stream left by the last failed attempt, ignoring errors, including a null
            // stream.
            try
            {
                fileStream.Close();
            }
            catch (Exception)
            {
            }
            Text = text;
            return false;
        }
    }
}
