/*
 * Reads and writes the form's settings in EEset.bin in binDirectory, plus a small EEset_Simple.bin
 * holding only the culture name and code page. Every value is stored as a length-prefixed string
 * through BinaryReader and BinaryWriter, after a leading tag whose trailing digits give the layout
 * version. LoadSettings branches on that version: it reads blocks that older layouts contained,
 * and it reads or defaults fields that newer layouts added. SaveSettings always writes the tag
 * Settings20 and the layout that the version 20 read path expects. All three methods retry a
 * failed attempt after sleeping timeBetweenSaveLoad.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Management;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class ExportListOffer : Form
    {
        /// <summary>
        /// Returns true once the whole file has been read and the fields set. Returns false at once
        /// if the file does not exist. For any other exception, such as a locked file or a value
        /// Convert cannot parse, it retries and returns false after maxLoadAttempts failed
        /// attempts. Fields assigned before a failure keep their new values, and the next attempt
        /// reads the file again from the first byte.
        /// </summary>
        private Boolean LoadSettings()
        {
            // Set before the file is touched, so localIpAddress is filled even when loading
            // returns false.
            localIpAddress = GetInformationIpAddress();

            // The caption is captured here and written back after a successful read and after the
            // last failed attempt.
            String x = Text;

            // ProcessStart is called once, before the loop. ProcessStop sits in the finally block
            // and runs after each attempt, including the one that returns.
            ProcessStart();

            // Declared outside the loop so the catch block can reach the stream that the failing
            // attempt opened.
            FileStream fsm = null;

            for (Int32 attempt = 0; attempt < maxLoadAttempts; attempt++)
            {
                try
                {
                    // FileMode.Open makes a missing file raise FileNotFoundException, which the
                    // catch below turns into an immediate false instead of a retry.
                    fsm = new FileStream(binDirectory + "EEset.bin", FileMode.Open, FileAccess.Read);

                    BinaryReader r = new BinaryReader(fsm);

                    // The first string is the version tag; a file written by SaveSettings starts
                    // with Settings20.
                    String version = r.ReadString();

                    Int16 ver = 0;

                    // The version number is the text from index 8 onward. A 9-character tag such
                    // as Settings9 yields 9, and a 10-character tag such as Settings20 yields 20.
                    // Any other length leaves ver at 0, which takes every ver <= 14 branch and
                    // none of the ver >= N branches.
                    if (version.Length == 9) ver = Convert.ToInt16(version.Substring(8, 1));
                    else if (version.Length == 10) ver = Convert.ToInt16(version.Substring(8, 2));

                    // Layouts up to 14 began with five price group names. Later layouts, including
                    // the one SaveSettings writes, have no such block, so priceGroup keeps
                    // whatever it already held.
                    if (ver <= 14)
                    {
                        try { priceGroup = null; }
                        catch (Exception) { }

                        // The number of price groups is fixed at five and is not stored in the
                        // file.
                        priceGroup = new PriceGroup[5];

                        for (Int32 i = 0; i < priceGroup.Length; i++)
                        {
                            priceGroup[i] = new PriceGroup();

                            priceGroup[i].Name = r.ReadString();
                        }
                    }

                    // Sizes, counts and flags are stored as text and parsed with Convert; the
                    // pixel density and the sizes take either a decimal comma or a decimal point,
                    // whichever culture wrote them.
                    Int16 lengthResolution = Convert.ToInt16(r.ReadString());

                    // Replacing a comma with a point and parsing with the invariant culture turns
                    // both 37,8 and 37.8 into 37.8.
                    floatPixelPerCm = Convert.ToSingle(r.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);

                    try { documentSize = null; }
                    catch (Exception) { }

                    // The array length is the count read just before the pixel density, so the
                    // file must hold the count, then the density, then the size triples. A count
                    // of zero gives an empty array. A negative count makes the allocation throw,
                    // which ends the attempt.
                    documentSize = new DocumentSize[lengthResolution];

                    for (Int32 i = 0; i < documentSize.Length; i++)
                    {
                        documentSize[i] = new DocumentSize();
                    }

                    for (Int32 i = 0; i < lengthResolution; i++)
                    {
                        // Each dimension is parsed as Single and widened into the Double field, so
                        // it carries only single precision.
                        Double sizeX = Convert.ToSingle(r.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        documentSize[i].X = sizeX;

                        Double y = Convert.ToSingle(r.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        documentSize[i].Y = y;

                        documentSize[i].Name = r.ReadString();

                        // Both dimensions are clamped to 1 through 99 after reading; for example a
                        // stored X of 120 becomes 99 and 0.5 becomes 1.
                        if (documentSize[i].X > 99) documentSize[i].X = 99;
                        if (documentSize[i].X < 1) documentSize[i].X = 1;
                        if (documentSize[i].Y > 99) documentSize[i].Y = 99;
                        if (documentSize[i].Y < 1) documentSize[i].Y = 1;
                    }

                    // Terms and units, and below them VAT rates, countries and titles, exist only
                    // in layouts up to 14. For newer files these arrays are neither read nor
                    // replaced here.
                    if (ver <= 14)
                    {
                        Int16 lengthTerm = Convert.ToInt16(r.ReadString());

                        try { term = null; }
                        catch (Exception) { }

                        term = new Terms[lengthTerm];

                        for (Int32 i = 0; i < term.Length; i++)
                        {
                            term[i] = new Terms();
                        }

                        for (Int32 i = 0; i < lengthTerm; i++)
                        {
                            term[i].Name = r.ReadString();

                            // Days is parsed as Int16, so text outside -32768 to 32767 throws and
                            // the attempt is retried.
                            term[i].Days = Convert.ToInt16(r.ReadString());
                        }

                        if (ver <= 14)
                        {
                            Int16 lengthUnit = Convert.ToInt16(r.ReadString());

                            try { unit = null; }
                            catch (Exception) { }

                            unit = new Units[lengthUnit];

                            for (Int32 i = 0; i < unit.Length; i++)
                            {
                                unit[i] = new Units();
                            }

                            for (Int32 i = 0; i < lengthUnit; i++)
                            {
                                unit[i].Name = r.ReadString();
                                unit[i].Abbreviation = r.ReadString();
                            }
                        }
                    }

                    // Currencies were stored only up to layout 13, one version earlier than the
                    // neighbouring blocks.
                    if (ver <= 13)
                    {
                        Int16 lengthCurrency = Convert.ToInt16(r.ReadString());

                        try { currency = null; }
                        catch (Exception) { }

                        currency = new Currencies[lengthCurrency];

                        for (Int32 i = 0; i < currency.Length; i++)
                        {
                            currency[i] = new Currencies();
                        }

                        for (Int32 i = 0; i < lengthCurrency; i++)
                        {
                            currency[i].International = r.ReadString();
                            currency[i].Name = r.ReadString();
                            currency[i].Abbreviation = r.ReadString();
                            // The boolean fields expect the text True or False, which is what
                            // bool.ToString produces; other text throws and the attempt is
                            // retried.
                            currency[i].Suffix = Convert.ToBoolean(r.ReadString());
                            currency[i].Decimals = Convert.ToInt16(r.ReadString());
                            // Round, Ignore and Redebit are parsed as Double under the current
                            // culture, without the comma replacement used for the document sizes.
                            currency[i].Round = Convert.ToDouble(r.ReadString());
                            currency[i].Divider = Convert.ToBoolean(r.ReadString());
                            currency[i].StringDivider = r.ReadString();
                            currency[i].UseInternational = Convert.ToBoolean(r.ReadString());
                            currency[i].UseAbbreviation = Convert.ToBoolean(r.ReadString());
                            currency[i].Ignore = Convert.ToDouble(r.ReadString());
                            currency[i].Redebit = Convert.ToDouble(r.ReadString());
                            // The currency record grows with the version: version 10 added RoundUp
                            // and RoundDown, and version 11 added Default. A version 9 record
                            // therefore holds 12 strings, a version 10 record 14, and versions 11
                            // to 13 hold 15.
                            if (ver >= 10)
                            {
                                currency[i].RoundUp = Convert.ToBoolean(r.ReadString());
                                currency[i].RoundDown = Convert.ToBoolean(r.ReadString());
                            }
                            if (ver >= 11)
                            {
                                currency[i].Default = Convert.ToBoolean(r.ReadString());
                            }
                        }
                    }

                    if (ver <= 14)
                    {
                        Int16 lengthVat = Convert.ToInt16(r.ReadString());

                        try { vat = null; }
                        catch (Exception) { }

                        vat = new Vats[lengthVat];

                        for (Int32 i = 0; i < vat.Length; i++)
                        {
                            vat[i] = new Vats();
                        }

                        for (Int32 i = 0; i < lengthVat; i++)
                        {
                            vat[i].Name = r.ReadString();
                            // Percentage is parsed with Convert.ToSingle under the current
                            // culture.
                            vat[i].Percentage = Convert.ToSingle(r.ReadString());
                        }

                        if (ver <= 14)
                        {
                            Int16 lengthCountry = Convert.ToInt16(r.ReadString());

                            try { country = null; }
                            catch (Exception) { }

                            country = new Countries[lengthCountry];

                            for (Int32 i = 0; i < country.Length; i++)
                            {
                                country[i] = new Countries();
                            }

                            for (Int32 i = 0; i < lengthCountry; i++)
                            {
                                country[i].Name = r.ReadString();
                                country[i].Currency = r.ReadString();
                            }

                            if (ver <= 14)
                            {
                                Int16 lengthTitle = Convert.ToInt16(r.ReadString());

                                try { title = null; }
                                catch (Exception) { }

                                title = new Titles[lengthTitle];

                                for (Int32 i = 0; i < title.Length; i++)
                                {
                                    title[i] = new Titles();
                                }

                                for (Int32 i = 0; i < lengthTitle; i++)
                                {
                                    title[i].Name = r.ReadString();
                                }
                            }
                        }
                    }

                    // These four values are read for every version and match the first values
                    // SaveSettings writes after the document sizes.
                    boolMessageValidate = Convert.ToBoolean(r.ReadString());
                    boolMessageDelete = Convert.ToBoolean(r.ReadString());
                    boolMessageHelp = Convert.ToBoolean(r.ReadString());
                    searchMaxResults = Convert.ToInt16(r.ReadString());

                    // Order-number sequences, OCR options, reminder settings and standard
                    // discounts exist only in layouts up to 14. Newer files go straight from
                    // searchMaxResults to the save-file options.
                    if (ver <= 14)
                    {
                        minimumOrderNumber = Convert.ToInt32(r.ReadString());
                        separateOrderNumber = Convert.ToBoolean(r.ReadString());
                        increamentOrderNumber = Convert.ToInt32(r.ReadString());
                        minimumTicketNumber = Convert.ToInt32(r.ReadString());
                        increamentTicketNumber = Convert.ToInt32(r.ReadString());
                        minimumAgreementNumber = Convert.ToInt32(r.ReadString());
                        increamentAgreementNumber = Convert.ToInt32(r.ReadString());
                        minimumCustomerNumber = Convert.ToInt32(r.ReadString());
                        increamentCustomerNumber = Convert.ToInt32(r.ReadString());
                        generateCustomerNumber = Convert.ToBoolean(r.ReadString());
                        minimumBillNumber = Convert.ToInt32(r.ReadString());
                        increamentBillNumber = Convert.ToInt32(r.ReadString());
                        minimumCreditBillNumber = Convert.ToInt32(r.ReadString());
                        increamentCreditBillNumber = Convert.ToInt32(r.ReadString());
                        minimumFeeNumber = Convert.ToInt32(r.ReadString());
                        increamentFeeNumber = Convert.ToInt32(r.ReadString());
                        ocrUse = Convert.ToBoolean(r.ReadString());
                        ocrCustomerNumber = Convert.ToBoolean(r.ReadString());
                        ocrBillNumber = Convert.ToBoolean(r.ReadString());
                        ocrOrganisationNumber = Convert.ToBoolean(r.ReadString());
                        ocrCustomerNumberOrder = Convert.ToInt16(r.ReadString());
                        ocrBillNumberOrder = Convert.ToInt16(r.ReadString());
                        ocrOrganisationNumberOrder = Convert.ToInt16(r.ReadString());
                        maximumOcrNumber = Convert.ToInt16(r.ReadString());
                        minimumOcrNumber = Convert.ToInt16(r.ReadString());
                        // fillOcrNumber is kept as raw text, unlike the numeric OCR fields around
                        // it.
                        fillOcrNumber = r.ReadString();
                        maxBillRemind = Convert.ToInt16(r.ReadString());
                        feeBillRemind = Convert.ToInt16(r.ReadString());
                        maxOneBillRemind = Convert.ToBoolean(r.ReadString());
                        boolRebillRees = Convert.ToBoolean(r.ReadString());
                        boolUpdateFeeDescription = Convert.ToBoolean(r.ReadString());
                        strUpdateFeeDescription = r.ReadString();

                        // Standard discounts close the old-layout block: a count followed by one
                        // percentage string per entry.
                        Int16 lengthStandardDiscount = Convert.ToInt16(r.ReadString());

                        try { standardDiscount = null; }
                        catch (Exception) { }

                        standardDiscount = new StandardDiscounts[lengthStandardDiscount];

                        for (Int32 i = 0; i < standardDiscount.Length; i++)
                        {
                            standardDiscount[i] = new StandardDiscounts();
                        }

                        for (Int32 i = 0; i < lengthStandardDiscount; i++)
                        {
                            standardDiscount[i].Percent = Convert.ToSingle(r.ReadString());
                        }
                    }

                    // From here to the end, each field is read when its version gate allows, in
                    // the exact order SaveSettings writes it. A field added in version N must be
                    // written at the matching position and read under ver >= N, or every later
                    // value shifts.
                    saveFileAuto = Convert.ToBoolean(r.ReadString());
                    saveFileResolution = Convert.ToInt16(r.ReadString());
                    saveFileBit = Convert.ToInt16(r.ReadString());
                    saveFileFormat = r.ReadString();
                    saveFileTransparent = Convert.ToBoolean(r.ReadString());
                    saveFileNameBill = r.ReadString();
                    saveFileNameBillRemind = r.ReadString();
                    saveFileNameCreditBill = r.ReadString();
                    saveFilePathBill = r.ReadString();
                    saveFilePathBillRemind = r.ReadString();
                    saveFilePathCreditBill = r.ReadString();

                    // Version 2 added file names and paths for the customer, agreement and cancel
                    // documents; older files leave these fields unchanged.
                    if (ver >= 2)
                    {
                        saveFileNameDocumentCustomer = r.ReadString();
                        saveFileNameDocumentAgreement = r.ReadString();
                        saveFileNameDocumentCancel = r.ReadString();
                        saveFilePathDocumentCustomer = r.ReadString();
                        saveFilePathDocumentAgreement = r.ReadString();
                        saveFilePathDocumentCancel = r.ReadString();
                    }
                    // Version 3 added a print-date flag and a document-date flag for each of the
                    // six document kinds, twelve values in all.
                    if (ver >= 3)
                    {
                        saveFileBillPrintDate = Convert.ToBoolean(r.ReadString());
                        saveFileBillRemindPrintDate = Convert.ToBoolean(r.ReadString());
                        saveFileCreditBillPrintDate = Convert.ToBoolean(r.ReadString());
                        saveFileDocumentCustomerPrintDate = Convert.ToBoolean(r.ReadString());
                        saveFileDocumentAgreementPrintDate = Convert.ToBoolean(r.ReadString());
                        saveFileDocumentCancelPrintDate = Convert.ToBoolean(r.ReadString());
                        saveFileBillDocumentDate = Convert.ToBoolean(r.ReadString());
                        saveFileBillRemindDocumentDate = Convert.ToBoolean(r.ReadString());
                        saveFileCreditBillDocumentDate = Convert.ToBoolean(r.ReadString());
                        saveFileDocumentCustomerDocumentDate = Convert.ToBoolean(r.ReadString());
                        saveFileDocumentAgreementDocumentDate = Convert.ToBoolean(r.ReadString());
                        saveFileDocumentCancelDocumentDate = Convert.ToBoolean(r.ReadString());
                    }
                    // The offer file name, path and date flags are present from version 13.
                    if (ver >= 13)
                    {
                        saveFileNameOffer = r.ReadString();
                        saveFilePathOffer = r.ReadString();
                        saveFileOfferPrintDate = Convert.ToBoolean(r.ReadString());
                        saveFileOfferDocumentDate = Convert.ToBoolean(r.ReadString());
                    }

                    boolOptimizePerformance = Convert.ToBoolean(r.ReadString());
                    boolAdvancedSearchAuto = Convert.ToBoolean(r.ReadString());
                    boolAdvancedSearchOpen = Convert.ToBoolean(r.ReadString());
                    boolUnmarkNewAuto = Convert.ToBoolean(r.ReadString());
                    boolUnmarkNewDays = Convert.ToBoolean(r.ReadString());
                    intUnmarkNewDays = Convert.ToInt16(r.ReadString());
                    // Version 4 placed boolIncludeAllSubstrings between intUnmarkNewDays and
                    // maxDropDown, so the gate has to sit at exactly this position.
                    if (ver >= 4) boolIncludeAllSubstrings = Convert.ToBoolean(r.ReadString());
                    maxDropDown = Convert.ToInt16(r.ReadString());
                    fillCustomerComboBoxes = Convert.ToBoolean(r.ReadString());
                    customerSearchHistory = Convert.ToInt16(r.ReadString());
                    // These four version 3 flags come after customerSearchHistory, apart from the
                    // other version 3 fields, because that is where they sit in the stream.
                    if (ver >= 3)
                    {
                        boolInsertDocumentAgreement = Convert.ToBoolean(r.ReadString());
                        boolInsertDocumentAgreementAsk = Convert.ToBoolean(r.ReadString());
                        boolInsertDocumentCancel = Convert.ToBoolean(r.ReadString());
                        boolInsertDocumentCancelAsk = Convert.ToBoolean(r.ReadString());
                    }

                    // Version 4 added the PDF metadata, the per-document security flags, the two
                    // passwords and the permission flags.
                    if (ver >= 4)
                    {
                        pdfTitle = r.ReadString();
                        pdfAuthor = r.ReadString();
                        pdfSubject = r.ReadString();
                        pdfKeywords = r.ReadString();
                        pdfSecurityBill = Convert.ToBoolean(r.ReadString());
                        pdfSecurityBillRemind = Convert.ToBoolean(r.ReadString());
                        pdfSecurityCreditBill = Convert.ToBoolean(r.ReadString());
                        pdfSecurityDocumentAgreement = Convert.ToBoolean(r.ReadString());
                        pdfSecurityDocumentCustomer = Convert.ToBoolean(r.ReadString());
                        pdfSecurityDocumentCancel = Convert.ToBoolean(r.ReadString());
                        pdfUserPassword = r.ReadString();
                        pdfOwnerPassword = r.ReadString();
                        pdfEncrypted40Bit = Convert.ToBoolean(r.ReadString());
                        pdfPermitAccessibilityExtractContent = Convert.ToBoolean(r.ReadString());
                        pdfPermitAnnotations = Convert.ToBoolean(r.ReadString());
                        pdfPermitAssembleDocument = Convert.ToBoolean(r.ReadString());
                        pdfPermitExtractContent = Convert.ToBoolean(r.ReadString());
                        pdfPermitFormsFill = Convert.ToBoolean(r.ReadString());
                        pdfPermitFullQualityPrint = Convert.ToBoolean(r.ReadString());
                        pdfPermitModifyDocument = Convert.ToBoolean(r.ReadString());
                        pdfPermitPrint = Convert.ToBoolean(r.ReadString());
                    }

                    if (ver >= 6)
                    {
                        String s = r.ReadString();
                        sqlOrderResults = s;
                        // Only ASC, DESC or an empty string is kept; any other text, for example
                        // asc, is replaced with an empty string.
                        if (s != "ASC" && s != "DESC" && s != "") sqlOrderResults = "";
                    }

                    if (ver >= 7)
                    {
                        // The version 7 mail settings: emailPort stays a string, while
                        // emailTimeOut is parsed as Int16.
                        emailSmptServer = r.ReadString();
                        emailPort = r.ReadString();
                        emailTimeOut = Convert.ToInt16(r.ReadString());
                        emailPickupDirectoryLocation = r.ReadString();
                        emailSpecifiedPickupDirectory = Convert.ToBoolean(r.ReadString());
                        emailFileName = r.ReadString();
                    }

                    if (ver >= 9)
                    {
                        emailWait = Convert.ToInt16(r.ReadString());
                        emailMax = Convert.ToInt16(r.ReadString());
                    }

                    // The gates below are not in numeric order, because the fields from 16 and 17
                    // sit before those from 8 and 12 in the stream. Each read must follow the
                    // writer's order, not the version number.
                    if (ver >= 16) emailPreventSleepMode = Convert.ToBoolean(r.ReadString());

                    if (ver >= 17)
                    {
                        // The username and password pass through DeCryptString, matching the
                        // EnCryptString calls in SaveSettings; all other strings are used as read.
                        emailUsername = DeCryptString(r.ReadString());
                        emailPassword = DeCryptString(r.ReadString());
                        emailSsl = Convert.ToBoolean(r.ReadString());
                    }

                    if (ver >= 8)
                    {
                        // cultureName and encodingCodePage are also written on their own to
                        // EEset_Simple.bin by SaveSimplifiedSettings.
                        cultureName = r.ReadString();
                        encodingCodePage = Convert.ToInt32(r.ReadString());
                    }

                    if (ver >= 12) intUpdateCurrentListMax = Convert.ToInt32(r.ReadString());

                    if (ver >= 18)
                    {
                        saveFileNameTextDocument = r.ReadString();
                        saveFilePathTextDocument = r.ReadString();
                        saveFileDateTextDocument = Convert.ToBoolean(r.ReadString());
                    }

                    // Files older than version 19 have no city options, so fixed defaults are
                    // assigned instead of keeping earlier values: suggestion on, and both add
                    // options off.
                    if (ver >= 19)
                    {
                        customerSuggestCity = Convert.ToBoolean(r.ReadString());
                        customerAddCitiesCapital = Convert.ToBoolean(r.ReadString());
                        customerAddCities = Convert.ToBoolean(r.ReadString());
                    }
                    else
                    {
                        customerSuggestCity = true;
                        customerAddCitiesCapital = false;
                        customerAddCities = false;
                    }

                    // Country suggestion defaults to on for files older than version 20.
                    if (ver >= 20) customerSuggestCountry = Convert.ToBoolean(r.ReadString());
                    else           customerSuggestCountry = true;
                    
                    // These checks apply to the fields whatever their source, including values
                    // left unread because a version gate skipped them. A value outside 1 to 9999,
                    // such as 0 or 10000, becomes 1 rather than the nearest bound.
                    if (emailTimeOut < 1 || emailTimeOut > 9999) emailTimeOut = 1;
                    if (emailWait < 1 || emailWait > 9999) emailWait = 1;
                    if (emailMax < 1 || emailMax > 9999) emailMax = 1;

                    fsm.Close();

                    Text = x;

                    return true;
                }
                catch (Exception e)
                {
                    // fsm is null, or still refers to an earlier attempt's closed stream, when the
                    // FileStream constructor threw; the inner catch absorbs any exception from
                    // Close.
                    try { fsm.Close(); }
                    catch (Exception) { }

                    // A missing file is not retried. The method returns false here, after the
                    // finally block has called ProcessStop.
                    if (e is FileNotFoundException) return false;

                    // Any other exception, including a Convert parse failure or an end-of-stream
                    // error from ReadString, waits timeBetweenSaveLoad milliseconds and tries
                    // again.
                    System.Threading.Thread.Sleep((Int32)timeBetweenSaveLoad);
                }
                finally
                {
                    ProcessStop();
                }
            }

            // Reached only when every attempt ended in an exception other than
            // FileNotFoundException.
            Text = x;

            return false;
        }

        /// <summary>
        /// Writes only the version tag, the culture name and the code page, as strings, to
        /// EEset_Simple.bin. It returns true on the first successful write and false after
        /// maxSaveAttempts failures, and it does not touch Text.
        /// </summary>
        private Boolean SaveSimplifiedSettings()
        {
            FileStream fsm = null;

            for (Int32 attempt = 0; attempt < maxSaveAttempts; attempt++)
            {
                try
                {
                    // FileMode.Create replaces any existing file, so each attempt starts from an
                    // empty file.
                    fsm = new FileStream(binDirectory + "EEset_Simple.bin", FileMode.Create);

                    BinaryWriter w = new BinaryWriter(fsm);

                    // The tag is the same Settings20 text the full settings file uses.
                    w.Write("Settings20");
                    w.Write(cultureName);
                    w.Write(encodingCodePage.ToString());

                    fsm.Close();

                    return true;
                }
                catch (Exception)
                {
                    try { fsm.Close(); }
                    catch (Exception) { }

                    // The exception itself is discarded, so callers see only the false result.
                    System.Threading.Thread.Sleep((Int32)timeBetweenSaveLoad);
                }
            }

            // After the loop the stream from the last attempt is closed again; any exception from
            // that, including one from a null stream, is swallowed.
            try { fsm.Close(); }
            catch (Exception) { }

            return false;
        }

        /// <summary>
        /// Writes the full settings file in the version 20 layout, and this write order defines the
        /// format LoadSettings reads under ver &gt;= 20. Price groups, terms, units, currencies,
        /// VAT rates, countries, titles, order and OCR settings and standard discounts are not
        /// written. This matches LoadSettings, which skips those blocks for versions above 14, or
        /// above 13 for currencies.
        /// </summary>
        private Boolean SaveSettings()
        {
            String x = Text;

            FileStream fsm = null;

            for (Int32 attempt = 0; attempt < maxSaveAttempts; attempt++)
            {
                try
                {
                    // FileMode.Create truncates the existing file, so a failure partway leaves
                    // only what was written before it until a later attempt succeeds.
                    fsm = new FileStream(binDirectory + "EEset.bin", FileMode.Create);

                    BinaryWriter w = new BinaryWriter(fsm);

                    // LoadSettings parses the tag by length, with the number at index 8. Appending
                    // a field under a new tag such as Settings21 also needs a ver >= 21 read at
                    // the same position there.
                    w.Write("Settings20");

                    // The count is written before floatPixelPerCm because the reader takes the
                    // count, then the density, then the size triples.
                    w.Write(documentSize.Length.ToString());

                    // floatPixelPerCm and the sizes are formatted with the current culture, so a
                    // decimal comma can appear; the reader accepts either separator.
                    w.Write(floatPixelPerCm.ToString());

                    for (Int32 i = 0; i < documentSize.Length; i++)
                    {
                        w.Write(documentSize[i].X.ToString());
                        w.Write(documentSize[i].Y.ToString());
                        w.Write(documentSize[i].Name);
                    }

                    // From here on each value must stay in step with the reads in LoadSettings.
                    // Inserting, removing or reordering a line shifts every later field for any
                    // file read afterwards.
                    w.Write(boolMessageValidate.ToString());
                    w.Write(boolMessageDelete.ToString());
                    w.Write(boolMessageHelp.ToString());

                    w.Write(searchMaxResults.ToString());

                    w.Write(saveFileAuto.ToString());
                    w.Write(saveFileResolution.ToString());
                    w.Write(saveFileBit.ToString());
                    w.Write(saveFileFormat);
                    w.Write(saveFileTransparent.ToString());
                    w.Write(saveFileNameBill);
                    w.Write(saveFileNameBillRemind);
                    w.Write(saveFileNameCreditBill);
                    w.Write(saveFilePathBill);
                    w.Write(saveFilePathBillRemind);
                    w.Write(saveFilePathCreditBill);
                    w.Write(saveFileNameDocumentCustomer);
                    w.Write(saveFileNameDocumentAgreement);
                    w.Write(saveFileNameDocumentCancel);
                    w.Write(saveFilePathDocumentCustomer);
                    w.Write(saveFilePathDocumentAgreement);
                    w.Write(saveFilePathDocumentCancel);
                    w.Write(saveFileBillPrintDate.ToString());
                    w.Write(saveFileBillRemindPrintDate.ToString());
                    w.Write(saveFileCreditBillPrintDate.ToString());
                    w.Write(saveFileDocumentCustomerPrintDate.ToString());
                    w.Write(saveFileDocumentAgreementPrintDate.ToString());
                    w.Write(saveFileDocumentCancelPrintDate.ToString());
                    w.Write(saveFileBillDocumentDate.ToString());
                    w.Write(saveFileBillRemindDocumentDate.ToString());
                    w.Write(saveFileCreditBillDocumentDate.ToString());
                    w.Write(saveFileDocumentCustomerDocumentDate.ToString());
                    w.Write(saveFileDocumentAgreementDocumentDate.ToString());
                    w.Write(saveFileDocumentCancelDocumentDate.ToString());
                    w.Write(saveFileNameOffer);
                    w.Write(saveFilePathOffer);
                    w.Write(saveFileOfferPrintDate.ToString());
                    w.Write(saveFileOfferDocumentDate.ToString());

                    w.Write(boolOptimizePerformance.ToString());

                    w.Write(boolAdvancedSearchAuto.ToString());
                    w.Write(boolAdvancedSearchOpen.ToString());

                    w.Write(boolUnmarkNewAuto.ToString());
                    w.Write(boolUnmarkNewDays.ToString());
                    w.Write(intUnmarkNewDays.ToString());

                    // Written unconditionally; the reader takes it only for version 4 and later,
                    // which a Settings20 tag always satisfies.
                    w.Write(boolIncludeAllSubstrings.ToString());

                    w.Write(maxDropDown.ToString());

                    w.Write(fillCustomerComboBoxes.ToString());

                    w.Write(customerSearchHistory.ToString());

                    w.Write(boolInsertDocumentAgreement.ToString());
                    w.Write(boolInsertDocumentAgreementAsk.ToString());
                    w.Write(boolInsertDocumentCancel.ToString());
                    w.Write(boolInsertDocumentCancelAsk.ToString());

                    w.Write(pdfTitle);
                    w.Write(pdfAuthor);
                    w.Write(pdfSubject); 
                    w.Write(pdfKeywords);
                    w.Write(pdfSecurityBill.ToString());
                    w.Write(pdfSecurityBillRemind.ToString());
                    w.Write(pdfSecurityCreditBill.ToString());
                    w.Write(pdfSecurityDocumentAgreement.ToString());
                    w.Write(pdfSecurityDocumentCustomer.ToString());
                    w.Write(pdfSecurityDocumentCancel.ToString());
                    w.Write(pdfUserPassword);
                    w.Write(pdfOwnerPassword);
                    w.Write(pdfEncrypted40Bit.ToString());
                    w.Write(pdfPermitAccessibilityExtractContent.ToString());
                    w.Write(pdfPermitAnnotations.ToString());
                    w.Write(pdfPermitAssembleDocument.ToString());
                    w.Write(pdfPermitExtractContent.ToString());
                    w.Write(pdfPermitFormsFill.ToString());
                    w.Write(pdfPermitFullQualityPrint.ToString());
                    w.Write(pdfPermitModifyDocument.ToString());
                    w.Write(pdfPermitPrint.ToString());

                    // Written as is; on reading, only ASC, DESC or an empty string is kept.
                    w.Write(sqlOrderResults);

                    w.Write(emailSmptServer);
                    w.Write(emailPort);
                    w.Write(emailTimeOut.ToString());
                    w.Write(emailPickupDirectoryLocation);
                    w.Write(emailSpecifiedPickupDirectory.ToString());
                    w.Write(emailFileName);
                    w.Write(emailWait.ToString());
                    w.Write(emailMax.ToString());
                    w.Write(emailPreventSleepMode.ToString());
                    // The mail credentials are written through EnCryptString and read back through
                    // DeCryptString.
                    w.Write(EnCryptString(emailUsername));
                    w.Write(EnCryptString(emailPassword));
                    w.Write(emailSsl.ToString());

                    // Culture and code page follow the mail block, the same position as the
                    // reader's version 8 gate.
                    w.Write(cultureName);
                    w.Write(encodingCodePage.ToString());

                    w.Write(intUpdateCurrentListMax.ToString());

                    w.Write(saveFileNameTextDocument);
                    w.Write(saveFilePathTextDocument);
                    w.Write(saveFileDateTextDocument.ToString());

                    // The last four values are the version 19 and 20 fields, so any new value must
                    // be appended after them.
                    w.Write(customerSuggestCity.ToString());
                    w.Write(customerAddCitiesCapital.ToString());
                    w.Write(customerAddCities.ToString());

                    w.Write(customerSuggestCountry.ToString());

                    fsm.Close();

                    Text = x;

                    return true;
                }
                catch (Exception)
                {
                    try { fsm.Close(); }
                    catch (Exception) { }

                    // Visa att vi sparar
                    Text = x + " (Sparar Inställningar...)";

                    // The saving notice set in the caption stays visible while the thread sleeps.
                    // A later success, or the final exit, writes the captured caption back.
                    System.Threading.Thread.Sleep((Int32)timeBetweenSaveLoad);
                }
            }

            // Once every attempt has failed, the last stream is closed again and the caption
            // restored, removing the saving notice.
            try { fsm.Close(); }
            catch (Exception) { }

            Text = x;

            return false;
        }
    }
}
