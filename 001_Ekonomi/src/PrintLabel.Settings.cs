/*
 * Loads the form's settings fields from the binary file EEset.bin, writes them back, and writes a
 * small companion file with only the culture and code page. Every value in the file is a
 * length-prefixed string written by BinaryWriter, and numbers and flags are parsed back with
 * Convert. A header string carries a format number. LoadSettings uses that number to decide which
 * blocks are present, so files in older formats can still be read. SaveSettings always writes the
 * newest format and leaves out every block that LoadSettings reads only for format 14 or lower.
 * All three methods retry a failed file operation up to a fixed number of attempts, sleeping
 * timeBetweenSaveLoad between attempts.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using System.Management;
using System.Management.Instrumentation;
using System.IO.Compression;
using BarcodeLib;

namespace Ekonomi
{
    public partial class PrintLabel : Form
    {
        /// <summary>
        /// Reads EEset.bin into the shared settings fields and returns true on success. It returns
        /// false at once if the file does not exist. It also returns false after maxLoadAttempts
        /// failed attempts. Any other exception, such as a parse failure in Convert or a truncated
        /// file, is treated as temporary and causes a retry. Fields assigned before a failure keep
        /// their new values.
        /// </summary>
        private bool LoadSettings()
        {
            localIpAddress = GetInformationIpAddress();
            // The window title is captured here so it can be restored on every exit path, after a
            // success or after all attempts fail.
            string formText = Text;
            // This is paired with ProcessStop in the finally block below. That block runs when
            // each attempt ends, including the attempts that return.
            ProcessStart();

            // fs is declared outside the loop so the catch block can reach it. It stays null if
            // the FileStream constructor itself throws.
            FileStream fs = null;
            BinaryReader br;
            int i;
            short intVersion;
            string strVersion;

            for (int loadCounter = 0; loadCounter < maxLoadAttempts; loadCounter++)
            {
                try
                {
                    fs = new FileStream(binDirectory + @"EEset.bin", FileMode.Open, FileAccess.Read);
                    br = new BinaryReader(fs);

                    // The header is the word "Settings" (8 characters) followed by the format
                    // number. SaveSettings writes "Settings20", so the number starts at index 8.
                    strVersion = br.ReadString();

                    // The format number is taken from the digits after index 8. A header of length
                    // 9 gives one digit: "Settings9" gives 9. A header of length 10 gives two
                    // digits: "Settings20" gives 20. Any other length gives 0, which means the
                    // oldest layout, so every "<= N" block is read and no ">= N" block is.
                    if (strVersion.Length == 9)
                    {
                        intVersion = Convert.ToInt16(strVersion.Substring(8, 1));
                    }
                    else if (strVersion.Length == 10)
                    {
                        intVersion = Convert.ToInt16(strVersion.Substring(8, 2));
                    }
                    else
                    {
                        intVersion = 0;
                    }

                    #region priceGroup

                    // Blocks guarded by "intVersion <= 14" exist only in files of format 14 or
                    // older. For format 15 and up, the reader skips them and the fields keep their
                    // current values.
                    if (intVersion <= 14)
                    {
                        try
                        {
                            priceGroup = null;
                        }
                        catch(Exception){}

                        // The old layout always stores exactly five price group names. There is no
                        // count before them, unlike the other lists.
                        priceGroup = new PriceGroup[5];

                        for (int j = 0; j < priceGroup.Length; j++)
                        {
                            priceGroup[j] = new PriceGroup();

                            priceGroup[j].Name = br.ReadString();
                        }
                    }

                    #endregion

                    #region load size

                    // The count comes before the scale value and the entries, matching
                    // SaveSettings, which writes documentSize.Length first. A negative count makes
                    // the array allocation throw, which sends this attempt to the retry path.
                    short intMax = Convert.ToInt16(br.ReadString());

                    // The value is written with the current culture's ToString. Replacing a comma
                    // with a point and parsing with the invariant culture lets "37,8" and "37.8"
                    // both read as 37.8.
                    floatPixelPerCm = Convert.ToSingle(br.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);


                    try
                    {
                        documentSize = null;
                    }
                    catch (Exception){}

                    // Each slot is given a new instance before the read loop assigns X, Y and
                    // Name.
                    documentSize = new DocumentSize[intMax];

                    for (int j = 0; j < documentSize.Length; j++)
                    {
                        documentSize[j] = new DocumentSize();
                    }

                    for (i = 0; i < intMax; i++)
                    {
                        documentSize[i].X = Convert.ToSingle(br.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        documentSize[i].Y = Convert.ToSingle(br.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        documentSize[i].Name = br.ReadString();

                        // Both dimensions are clamped to the range 1 through 99. For example, a
                        // stored X of 120 becomes 99 and a stored Y of 0.5 becomes 1.
                        if (documentSize[i].X > 99)
                        {
                            documentSize[i].X = 99;
                        }

                        if (documentSize[i].X < 1)
                        {
                            documentSize[i].X = 1;
                        }

                        if (documentSize[i].Y > 99)
                        {
                            documentSize[i].Y = 99;
                        }

                        if (documentSize[i].Y < 1)
                        {
                            documentSize[i].Y = 1;
                        }
                    }
                    
                    #endregion

                    #region load term

                    if (intVersion <= 14)
                    {
                        // intMax is reused as the entry count of each list section. Each section
                        // begins with its own count string.
                        intMax = Convert.ToInt16(br.ReadString());

                        try
                        {
                            term = null;
                        }
                        catch (Exception){}

                        term = new Terms[intMax];

                        for (int j = 0; j < term.Length; j++)
                        {
                            term[j] = new Terms();
                        }

                        for (i = 0; i < intMax; i++)
                        {
                            term[i].Name = br.ReadString();
                            term[i].Days = Convert.ToInt16(br.ReadString());
                        }
                    }

                    #endregion

                    #region load unit

                    if (intVersion <= 14)
                    {
                        intMax = Convert.ToInt16(br.ReadString());

                        try
                        {
                            unit = null;
                        }
                        catch (Exception){}

                        unit = new Units[intMax];

                        for (int j = 0; j < unit.Length; j++)
                        {
                            unit[j] = new Units();
                        }

                        for (i = 0; i < intMax; i++)
                        {
                            unit[i].Name = br.ReadString();
                            unit[i].Abbreviation = br.ReadString();
                        }
                    }

                    #endregion

                    #region load curreny

                    // The currency list is read only for format 13 or lower, one format earlier
                    // than the other old-only blocks. A format-14 file therefore goes from the
                    // unit list straight to the VAT list.
                    if (intVersion <= 13)
                    {
                        intMax = Convert.ToInt16(br.ReadString());

                        try
                        {
                            currency = null;
                        }
                        catch (Exception) { }

                        currency = new Currencies[intMax];

                        for (int j = 0; j < currency.Length; j++)
                        {
                            currency[j] = new Currencies();
                        }

                        // Each currency entry has twelve fixed fields. Two rounding flags follow
                        // from format 10 on, and a Default flag follows from format 11 on. These
                        // must be read in this exact order.
                        for (i = 0; i < intMax; i++)
                        {
                            currency[i].International = br.ReadString();
                            currency[i].Name = br.ReadString();
                            currency[i].Abbreviation = br.ReadString();
                            currency[i].Suffix = Convert.ToBoolean(br.ReadString());
                            currency[i].Decimals = Convert.ToInt16(br.ReadString());
                            currency[i].Round = Convert.ToDouble(br.ReadString());
                            currency[i].Divider = Convert.ToBoolean(br.ReadString());
                            currency[i].StringDivider = br.ReadString();
                            currency[i].UseInternational = Convert.ToBoolean(br.ReadString());
                            currency[i].UseAbbreviation = Convert.ToBoolean(br.ReadString());
                            currency[i].Ignore = Convert.ToDouble(br.ReadString());
                            currency[i].Redebit = Convert.ToDouble(br.ReadString());

                            if (intVersion >= 10)
                            {
                                currency[i].RoundUp = Convert.ToBoolean(br.ReadString());
                                currency[i].RoundDown = Convert.ToBoolean(br.ReadString());
                            }

                            if (intVersion >= 11)
                            {
                                currency[i].Default = Convert.ToBoolean(br.ReadString());
                            }
                        }
                    }

                    #endregion

                    #region load vat

                    if (intVersion <= 14)
                    {
                        intMax = Convert.ToInt16(br.ReadString());

                        try
                        {
                            vat = null;
                        }
                        catch (Exception){}

                        vat = new Vats[intMax];

                        for (int j = 0; j < vat.Length; j++)
                        {
                            vat[j] = new Vats();
                        }

                        for (i = 0; i < intMax; i++)
                        {
                            vat[i].Name = br.ReadString();
                            // Unlike the document sizes, this value is parsed with the current
                            // culture and no comma replacement.
                            vat[i].Percentage = Convert.ToSingle(br.ReadString());
                        }
                    }

                    #endregion

                    #region load country

                    if (intVersion <= 14)
                    {
                        intMax = Convert.ToInt16(br.ReadString());

                        try
                        {
                            country = null;
                        }
                        catch (Exception){}

                        country = new Countries[intMax];

                        for (int j = 0; j < country.Length; j++)
                        {
                            country[j] = new Countries();
                        }

                        for (i = 0; i < intMax; i++)
                        {
                            country[i].Name = br.ReadString();
                            country[i].Currency = br.ReadString();
                        }
                    }

                    #endregion

                    #region load title

                    if (intVersion <= 14)
                    {
                        intMax = Convert.ToInt16(br.ReadString());

                        try
                        {
                            title = null;
                        }
                        catch (Exception){}

                        title = new Titles[intMax];

                        for (int j = 0; j < title.Length; j++)
                        {
                            title[j] = new Titles();
                        }

                        for (i = 0; i < intMax; i++)
                        {
                            title[i].Name = br.ReadString();
                        }
                    }

                    #endregion

                    #region inställningar

                    // These three flags and searchMaxResults are present in every format. In the
                    // newest format they come directly after the document sizes.
                    boolMessageValidate = Convert.ToBoolean(br.ReadString());
                    boolMessageDelete = Convert.ToBoolean(br.ReadString());
                    boolMessageHelp = Convert.ToBoolean(br.ReadString());

                    searchMaxResults = Convert.ToInt16(br.ReadString());

                    // This is the old numbering, OCR, reminder and discount block. It is present
                    // only up to format 14 and is never written by SaveSettings.
                    if (intVersion <= 14)
                    {
                        minimumOrderNumber = Convert.ToInt32(br.ReadString());
                        separateOrderNumber = Convert.ToBoolean(br.ReadString());
                        increamentOrderNumber = Convert.ToInt32(br.ReadString());
                        minimumTicketNumber = Convert.ToInt32(br.ReadString());
                        increamentTicketNumber = Convert.ToInt32(br.ReadString());
                        minimumAgreementNumber = Convert.ToInt32(br.ReadString());
                        increamentAgreementNumber = Convert.ToInt32(br.ReadString());
                        minimumCustomerNumber = Convert.ToInt32(br.ReadString());
                        increamentCustomerNumber = Convert.ToInt32(br.ReadString());
                        generateCustomerNumber = Convert.ToBoolean(br.ReadString());
                        minimumBillNumber = Convert.ToInt32(br.ReadString());
                        increamentBillNumber = Convert.ToInt32(br.ReadString());
                        minimumCreditBillNumber = Convert.ToInt32(br.ReadString());
                        increamentCreditBillNumber = Convert.ToInt32(br.ReadString());
                        minimumFeeNumber = Convert.ToInt32(br.ReadString());
                        increamentFeeNumber = Convert.ToInt32(br.ReadString());
                        ocrUse = Convert.ToBoolean(br.ReadString());
                        ocrCustomerNumber = Convert.ToBoolean(br.ReadString());
                        ocrBillNumber = Convert.ToBoolean(br.ReadString());
                        ocrOrganisationNumber = Convert.ToBoolean(br.ReadString());
                        ocrCustomerNumberOrder = Convert.ToInt16(br.ReadString());
                        ocrBillNumberOrder = Convert.ToInt16(br.ReadString());
                        ocrOrganisationNumberOrder = Convert.ToInt16(br.ReadString());
                        maximumOcrNumber = Convert.ToInt16(br.ReadString());
                        minimumOcrNumber = Convert.ToInt16(br.ReadString());
                        fillOcrNumber = br.ReadString();
                        maxBillRemind = Convert.ToInt16(br.ReadString());
                        feeBillRemind = Convert.ToInt16(br.ReadString());
                        maxOneBillRemind = Convert.ToBoolean(br.ReadString());
                        boolRebillRees = Convert.ToBoolean(br.ReadString());
                        boolUpdateFeeDescription = Convert.ToBoolean(br.ReadString());
                        strUpdateFeeDescription = br.ReadString();

                        #region rabatt

                        // The discount list is nested inside the old-only block, so it is also
                        // read only for format 14 or lower.
                        intMax = Convert.ToInt16(br.ReadString());

                        try
                        {
                            standardDiscount = null;
                        }
                        catch (Exception){}

                        standardDiscount = new StandardDiscounts[intMax];

                        for (int j = 0; j < standardDiscount.Length; j++)
                        {
                            standardDiscount[j] = new StandardDiscounts();
                        }

                        for (i = 0; i < intMax; i++)
                        {
                            standardDiscount[i].Percent = Convert.ToSingle(br.ReadString());
                        }

                        #endregion
                    }

                    // Every format stores the save-file options from here through
                    // saveFilePathCreditBill. The later groups depend on the format number:
                    // document names from format 2, date flags from format 3, offer settings from
                    // format 13.
                    saveFileAuto = Convert.ToBoolean(br.ReadString());
                    saveFileResolution = Convert.ToInt16(br.ReadString());
                    saveFileBit = Convert.ToInt16(br.ReadString());
                    saveFileFormat = br.ReadString();
                    saveFileTransparent = Convert.ToBoolean(br.ReadString());
                    saveFileNameBill = br.ReadString();
                    saveFileNameBillRemind = br.ReadString();
                    saveFileNameCreditBill = br.ReadString();
                    saveFilePathBill = br.ReadString();
                    saveFilePathBillRemind = br.ReadString();
                    saveFilePathCreditBill = br.ReadString();

                    if (intVersion >= 2)
                    {
                        saveFileNameDocumentCustomer = br.ReadString();
                        saveFileNameDocumentAgreement = br.ReadString();
                        saveFileNameDocumentCancel = br.ReadString();
                        saveFilePathDocumentCustomer = br.ReadString();
                        saveFilePathDocumentAgreement = br.ReadString();
                        saveFilePathDocumentCancel = br.ReadString();
                    }

                    if (intVersion >= 3)
                    {
                        saveFileBillPrintDate = Convert.ToBoolean(br.ReadString());
                        saveFileBillRemindPrintDate = Convert.ToBoolean(br.ReadString());
                        saveFileCreditBillPrintDate = Convert.ToBoolean(br.ReadString());
                        saveFileDocumentCustomerPrintDate = Convert.ToBoolean(br.ReadString());
                        saveFileDocumentAgreementPrintDate = Convert.ToBoolean(br.ReadString());
                        saveFileDocumentCancelPrintDate = Convert.ToBoolean(br.ReadString());
                        saveFileBillDocumentDate = Convert.ToBoolean(br.ReadString());
                        saveFileBillRemindDocumentDate = Convert.ToBoolean(br.ReadString());
                        saveFileCreditBillDocumentDate = Convert.ToBoolean(br.ReadString());
                        saveFileDocumentCustomerDocumentDate = Convert.ToBoolean(br.ReadString());
                        saveFileDocumentAgreementDocumentDate = Convert.ToBoolean(br.ReadString());
                        saveFileDocumentCancelDocumentDate = Convert.ToBoolean(br.ReadString());
                    }

                    if (intVersion >= 13)
                    {
                        saveFileNameOffer = br.ReadString();
                        saveFilePathOffer = br.ReadString();
                        saveFileOfferPrintDate = Convert.ToBoolean(br.ReadString());
                        saveFileOfferDocumentDate = Convert.ToBoolean(br.ReadString());
                    }

                    // These six values and the three after the format-4 flag below are present in
                    // every format. Their position shifts only by the optional blocks before them.
                    boolOptimizePerformance = Convert.ToBoolean(br.ReadString());
                    boolAdvancedSearchAuto = Convert.ToBoolean(br.ReadString());
                    boolAdvancedSearchOpen = Convert.ToBoolean(br.ReadString());
                    boolUnmarkNewAuto = Convert.ToBoolean(br.ReadString());
                    boolUnmarkNewDays = Convert.ToBoolean(br.ReadString());
                    intUnmarkNewDays = Convert.ToInt16(br.ReadString());

                    if (intVersion >= 4)
                    {
                        boolIncludeAllSubstrings = Convert.ToBoolean(br.ReadString());
                    }

                    maxDropDown = Convert.ToInt16(br.ReadString());
                    fillCustomerComboBoxes = Convert.ToBoolean(br.ReadString());
                    customerSearchHistory = Convert.ToInt16(br.ReadString());

                    if (intVersion >= 3)
                    {
                        boolInsertDocumentAgreement = Convert.ToBoolean(br.ReadString());
                        boolInsertDocumentAgreementAsk = Convert.ToBoolean(br.ReadString());
                        boolInsertDocumentCancel = Convert.ToBoolean(br.ReadString());
                        boolInsertDocumentCancelAsk = Convert.ToBoolean(br.ReadString());
                    }

                    if (intVersion >= 4)
                    {
                        // PDF metadata, security flags, passwords and permission flags exist from
                        // format 4 on. All 21 strings must be read in the same order SaveSettings
                        // writes them.
                        pdfTitle = br.ReadString();
                        pdfAuthor = br.ReadString();
                        pdfSubject = br.ReadString();
                        pdfKeywords = br.ReadString();
                        pdfSecurityBill = Convert.ToBoolean(br.ReadString());
                        pdfSecurityBillRemind = Convert.ToBoolean(br.ReadString());
                        pdfSecurityCreditBill = Convert.ToBoolean(br.ReadString());
                        pdfSecurityDocumentAgreement = Convert.ToBoolean(br.ReadString());
                        pdfSecurityDocumentCustomer = Convert.ToBoolean(br.ReadString());
                        pdfSecurityDocumentCancel = Convert.ToBoolean(br.ReadString());
                        pdfUserPassword = br.ReadString();
                        pdfOwnerPassword = br.ReadString();
                        pdfEncrypted40Bit = Convert.ToBoolean(br.ReadString());
                        pdfPermitAccessibilityExtractContent = Convert.ToBoolean(br.ReadString());
                        pdfPermitAnnotations = Convert.ToBoolean(br.ReadString());
                        pdfPermitAssembleDocument = Convert.ToBoolean(br.ReadString());
                        pdfPermitExtractContent = Convert.ToBoolean(br.ReadString());
                        pdfPermitFormsFill = Convert.ToBoolean(br.ReadString());
                        pdfPermitFullQualityPrint = Convert.ToBoolean(br.ReadString());
                        pdfPermitModifyDocument = Convert.ToBoolean(br.ReadString());
                        pdfPermitPrint = Convert.ToBoolean(br.ReadString());
                    }

                    // strVersion is reused here to hold the sort-order string.
                    if (intVersion >= 6)
                    {
                        strVersion = br.ReadString();
                        sqlOrderResults = strVersion;

                        // Only "ASC", "DESC" or an empty string is kept. The comparison is
                        // case-sensitive, so "asc" or any other value is replaced by the empty
                        // string.
                        if (strVersion != "ASC" && sqlOrderResults != "DESC" && sqlOrderResults != "")
                        {
                            sqlOrderResults = "";
                        }
                    }

                    if (intVersion >= 7)
                    {
                        emailSmptServer = br.ReadString();
                        emailPort = br.ReadString();
                        emailTimeOut = Convert.ToInt16(br.ReadString());
                        emailPickupDirectoryLocation = br.ReadString();
                        emailSpecifiedPickupDirectory = Convert.ToBoolean(br.ReadString());
                        emailFileName = br.ReadString();
                    }

                    if (intVersion >= 9)
                    {
                        emailWait = Convert.ToInt16(br.ReadString());
                        emailMax = Convert.ToInt16(br.ReadString());
                    }

                    if (intVersion >= 16)
                    {
                        emailPreventSleepMode = Convert.ToBoolean(br.ReadString());
                    }

                    // The email credentials are stored in the form produced by EnCryptString in
                    // SaveSettings, so DeCryptString is applied on the way back in.
                    if (intVersion >= 17)
                    {
                        emailUsername = DeCryptString(br.ReadString());
                        emailPassword = DeCryptString(br.ReadString());
                        emailSsl = Convert.ToBoolean(br.ReadString());
                    }

                    // The culture and code page are read after the format-17 email fields. This
                    // matches the write order in SaveSettings, even though their format number is
                    // lower.
                    if (intVersion >= 8)
                    {
                        cultureName = br.ReadString();
                        encodingCodePage = Convert.ToInt32(br.ReadString());
                    }

                    if (intVersion >= 12)
                    {
                        intUpdateCurrentListMax = Convert.ToInt32(br.ReadString());
                    }

                    if (intVersion >= 18)
                    {
                        saveFileNameTextDocument = br.ReadString();
                        saveFilePathTextDocument = br.ReadString();
                        saveFileDateTextDocument = Convert.ToBoolean(br.ReadString());
                    }

                    // Files older than format 19 lack the city suggestion flags. Suggesting a city
                    // is then turned on and both add options are turned off.
                    if (intVersion >= 19)
                    {
                        customerSuggestCity = Convert.ToBoolean(br.ReadString());
                        customerAddCitiesCapital = Convert.ToBoolean(br.ReadString());
                        customerAddCities = Convert.ToBoolean(br.ReadString());
                    }
                    else
                    {
                        customerSuggestCity = true;
                        customerAddCitiesCapital = false;
                        customerAddCities = false;
                    }

                    // Files older than format 20 lack this flag, so country suggestion defaults to
                    // on.
                    if (intVersion >= 20)
                    {
                        customerSuggestCountry = Convert.ToBoolean(br.ReadString());
                    }
                    else
                    {
                        customerSuggestCountry = true;
                    }

                    #endregion

                    #region kolla korekt

                    // Each email value outside 1 through 9999 is reset to 1. For example, a
                    // timeout of 0 or 10000 becomes 1. The check runs even when the value was not
                    // in the file, so it also covers the value the field already held.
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

                    #endregion

                    // Only the stream is closed. The BinaryReader is left for garbage collection.
                    fs.Close();
                    Text = formText;
                    return true;
                }
                catch (Exception e)
                {
                    // When the open itself failed, fs is null or still refers to the stream from
                    // an earlier attempt. Any exception from Close is ignored.
                    try { fs.Close(); } catch (Exception) { }

                    // A missing file is final, so no retry is made. Any other failure waits and
                    // then tries again.
                    if (e is FileNotFoundException)
                    {
                        return false;
                    }

                    Thread.Sleep(timeBetweenSaveLoad);
                }
                finally
                {
                    ProcessStop();
                }
            }

            // This is reached only when every attempt failed with an exception other than
            // FileNotFoundException.
            Text = formText;
            return false;
        }
        /// <summary>
        /// Writes EEset_Simple.bin with the same header string as EEset.bin, followed only by
        /// cultureName and encodingCodePage as strings. FileMode.Create replaces any existing file.
        /// It retries up to maxSaveAttempts times and returns false if every attempt throws.
        /// </summary>
        private bool SaveSimplifiedSettings()
        {
            FileStream fs = null;

            for (int saveCounter = 0; saveCounter < maxSaveAttempts; saveCounter++)
            {
                try
                {
                    fs = new FileStream(binDirectory + @"EEset_Simple.bin", FileMode.Create);
                    BinaryWriter bw = new BinaryWriter(fs);

                    // The header format number is kept the same as the full settings file, so a
                    // reader can parse both headers the same way.
                    bw.Write("Settings20");
                    bw.Write(cultureName);
                    bw.Write((encodingCodePage).ToString());

                    fs.Close();
                    return true;
                }
                catch (Exception)
                {
                    try { fs.Close(); } catch (Exception) { }
                    Thread.Sleep(timeBetweenSaveLoad);
                }
            }

            // After every attempt has failed, the stream is closed once more. Any error is
            // ignored, including the one that occurs when fs was never opened.
            try { fs.Close(); } catch (Exception) { }
            return false;
        }
        /// <summary>
        /// Writes every current setting to EEset.bin in format 20 and returns true on success. The
        /// order of writes must match the format-20 read order in LoadSettings exactly.
        /// LoadSettings reads strings positionally, so adding, removing or moving one write shifts
        /// every later field. A change here also needs a new format number and a matching guarded
        /// read.
        /// </summary>
        private bool SaveSettings()
        {
            string formText = Text;

            FileStream fs = null;

            for (int saveCounter = 0; saveCounter < maxSaveAttempts; saveCounter++)
            {
                try
                {
                    fs = new FileStream(binDirectory + @"EEset.bin", FileMode.Create);
                    BinaryWriter bw = new BinaryWriter(fs);

                    // The header must stay in sync with the version parsing in LoadSettings. That
                    // parsing supports only one- or two-digit numbers after "Settings".
                    bw.Write("Settings20");

                    #region documentSize

                    // The count is written first, then the pixel scale, then X, Y and Name for
                    // each size. LoadSettings reads them back in that order.
                    bw.Write(documentSize.Length.ToString());

                    // ToString uses the current culture, so the decimal separator may be a comma.
                    // LoadSettings normalizes it before parsing.
                    bw.Write(floatPixelPerCm.ToString());

                    for (int j = 0; j < documentSize.Length; j++)
                    {
                        bw.Write((documentSize[j].X).ToString());
                        bw.Write((documentSize[j].Y).ToString());
                        bw.Write(documentSize[j].Name);
                    }

                    #endregion

                    #region inställningar

                    // None of the format-14-and-older blocks (price groups, terms, units,
                    // currencies, VAT, countries, titles, numbering) are written. LoadSettings
                    // skips them for format 20.
                    bw.Write(boolMessageValidate.ToString());
                    bw.Write(boolMessageDelete.ToString());
                    bw.Write(boolMessageHelp.ToString());

                    bw.Write(searchMaxResults.ToString());

                    bw.Write(saveFileAuto.ToString());
                    bw.Write(saveFileResolution.ToString());
                    bw.Write(saveFileBit.ToString());
                    bw.Write(saveFileFormat);
                    bw.Write(saveFileTransparent.ToString());
                    bw.Write(saveFileNameBill);
                    bw.Write(saveFileNameBillRemind);
                    bw.Write(saveFileNameCreditBill);
                    bw.Write(saveFilePathBill);
                    bw.Write(saveFilePathBillRemind);
                    bw.Write(saveFilePathCreditBill);
                    // These document name and path fields are written unconditionally.
                    // LoadSettings reads them because the header is format 20, which is at least
                    // 2.
                    bw.Write(saveFileNameDocumentCustomer);
                    bw.Write(saveFileNameDocumentAgreement);
                    bw.Write(saveFileNameDocumentCancel);
                    bw.Write(saveFilePathDocumentCustomer);
                    bw.Write(saveFilePathDocumentAgreement);
                    bw.Write(saveFilePathDocumentCancel);
                    bw.Write(saveFileBillPrintDate.ToString());
                    bw.Write(saveFileBillRemindPrintDate.ToString());
                    bw.Write(saveFileCreditBillPrintDate.ToString());
                    bw.Write(saveFileDocumentCustomerPrintDate.ToString());
                    bw.Write(saveFileDocumentAgreementPrintDate.ToString());
                    bw.Write(saveFileDocumentCancelPrintDate.ToString());
                    bw.Write(saveFileBillDocumentDate.ToString());
                    bw.Write(saveFileBillRemindDocumentDate.ToString());
                    bw.Write(saveFileCreditBillDocumentDate.ToString());
                    bw.Write(saveFileDocumentCustomerDocumentDate.ToString());
                    bw.Write(saveFileDocumentAgreementDocumentDate.ToString());
                    bw.Write(saveFileDocumentCancelDocumentDate.ToString());
                    bw.Write(saveFileNameOffer);
                    bw.Write(saveFilePathOffer);
                    bw.Write(saveFileOfferPrintDate.ToString());
                    bw.Write(saveFileOfferDocumentDate.ToString());

                    bw.Write(boolOptimizePerformance.ToString());
                    bw.Write(boolAdvancedSearchAuto.ToString());
                    bw.Write(boolAdvancedSearchOpen.ToString());
                    bw.Write(boolUnmarkNewAuto.ToString());
                    bw.Write(boolUnmarkNewDays.ToString());
                    bw.Write(intUnmarkNewDays.ToString());

                    // This is written between the unmark settings and maxDropDown, which is the
                    // position LoadSettings expects for format 4 and up.
                    bw.Write(boolIncludeAllSubstrings.ToString());

                    bw.Write(maxDropDown.ToString());
                    bw.Write(fillCustomerComboBoxes.ToString());
                    bw.Write(customerSearchHistory.ToString());

                    bw.Write(boolInsertDocumentAgreement.ToString());
                    bw.Write(boolInsertDocumentAgreementAsk.ToString());
                    bw.Write(boolInsertDocumentCancel.ToString());
                    bw.Write(boolInsertDocumentCancelAsk.ToString());

                    bw.Write(pdfTitle);
                    bw.Write(pdfAuthor);
                    bw.Write(pdfSubject);
                    bw.Write(pdfKeywords);
                    bw.Write(pdfSecurityBill.ToString());
                    bw.Write(pdfSecurityBillRemind.ToString());
                    bw.Write(pdfSecurityCreditBill.ToString());
                    bw.Write(pdfSecurityDocumentAgreement.ToString());
                    bw.Write(pdfSecurityDocumentCustomer.ToString());
                    bw.Write(pdfSecurityDocumentCancel.ToString());
                    bw.Write(pdfUserPassword);
                    bw.Write(pdfOwnerPassword);
                    bw.Write(pdfEncrypted40Bit.ToString());
                    bw.Write(pdfPermitAccessibilityExtractContent.ToString());
                    bw.Write(pdfPermitAnnotations.ToString());
                    bw.Write(pdfPermitAssembleDocument.ToString());
                    bw.Write(pdfPermitExtractContent.ToString());
                    bw.Write(pdfPermitFormsFill.ToString());
                    bw.Write(pdfPermitFullQualityPrint.ToString());
                    bw.Write(pdfPermitModifyDocument.ToString());
                    bw.Write(pdfPermitPrint.ToString());

                    // From here on, the order follows the format groups in LoadSettings: sort
                    // order (6), email (7, 9, 16, 17), culture and code page (8), list maximum
                    // (12), text document (18), city flags (19) and country flag (20).
                    bw.Write(sqlOrderResults);
                    bw.Write(emailSmptServer);
                    bw.Write(emailPort);
                    bw.Write(emailTimeOut.ToString());
                    bw.Write(emailPickupDirectoryLocation);
                    bw.Write(emailSpecifiedPickupDirectory.ToString());
                    bw.Write(emailFileName);
                    bw.Write(emailWait.ToString());
                    bw.Write(emailMax.ToString());
                    bw.Write(emailPreventSleepMode.ToString());
                    // The credentials pass through EnCryptString here. LoadSettings applies
                    // DeCryptString to the same two strings.
                    bw.Write(EnCryptString(emailUsername));
                    bw.Write(EnCryptString(emailPassword));
                    bw.Write(emailSsl.ToString());

                    bw.Write(cultureName);
                    bw.Write((encodingCodePage).ToString());
                    bw.Write((intUpdateCurrentListMax).ToString());

                    bw.Write(saveFileNameTextDocument);
                    bw.Write(saveFilePathTextDocument);
                    bw.Write(saveFileDateTextDocument.ToString());

                    bw.Write(customerSuggestCity.ToString());
                    bw.Write(customerAddCitiesCapital.ToString());
                    bw.Write(customerAddCities.ToString());
                    bw.Write(customerSuggestCountry.ToString());

                    #endregion

                    fs.Close();
                    Text = formText;
                    return true;
                }
                catch (Exception)
                {
                    try { fs.Close(); } catch (Exception) { }
                    // While waiting to retry, the title shows a suffix saying that settings are
                    // being saved. It is reset on success and after the last failed attempt.
                    Text = formText + " (Sparar Inställningar...)";
                    Thread.Sleep(timeBetweenSaveLoad);
                }
            }

            // After all attempts fail, the stream gets a final close and the original title is
            // restored. The method then returns false, so the caller can see the save did not
            // complete.
            try { fs.Close(); } catch (Exception) { }
            Text = formText;
            return false;
        }
    }
}
