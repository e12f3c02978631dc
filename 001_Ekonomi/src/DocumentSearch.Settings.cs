/*
 * Saves the form's settings to EEset.bin in the bin directory and reads them back, with a second
 * small file holding the header, culture name and code page. Each value is a length-prefixed
 * string written by BinaryWriter and read by BinaryReader in one shared sequence, so the save and
 * load routines must list fields in matching order. The load routine parses a version number from
 * the header string and uses it to decide which blocks are present: some exist only in files of
 * version 14 or below, others only from a given version onward. Load and save both retry after a
 * failure, sleeping timeBetweenSaveLoad between attempts, and report success as a Boolean.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.IO;
using System.Drawing.Printing;
using System.Data.OleDb;
using System.Security;
using System.DirectoryServices;
using System.Threading;
using System.Media;
using System.Drawing.Drawing2D;
using System.Management;
using System.Net.Mail;
using System.ComponentModel.Design;
using BarcodeLib;
using System.Drawing.Imaging;
using System.IO.Compression;


namespace Ekonomi
{
    public partial class DocumentSearch : Form
    {
        /// <summary>
        /// Reads EEset.bin into the form's fields and returns true once a full pass succeeds. Each
        /// attempt reads from the top of the file. Fields assigned before a throw keep the values
        /// from that attempt until the next attempt overwrites them. A missing file returns false
        /// at once. Any other exception is retried up to maxLoadAttempts times, and running out of
        /// attempts also returns false.
        /// </summary>
        private Boolean LoadSettings()
        {
            localIpAddress = GetInformationIpAddress();
            // The window title is captured here and written back on both the success path and the
            // exhausted-retries path.
            string fTitle = Text;
            // Paired with ProcessStop in the finally block below, which runs after every attempt,
            // including the successful return and the early return for a missing file.
            ProcessStart();
            int loadAttempts = 0;
            FileStream fileStream = null;
            while (loadAttempts < maxLoadAttempts)
            {
                try
                {
                    // Opened read-only. A FileNotFoundException from this line ends the load with
                    // false rather than being retried.
                    fileStream = new FileStream(binDirectory + "EEset.bin", FileMode.Open, FileAccess.Read);
                    BinaryReader binaryReader = new BinaryReader(fileStream);
                    // The header is the first length-prefixed string; SaveSettings writes it as
                    // Settings followed by the version number.
                    string headerVersion = binaryReader.ReadString();
                    Int16 headerNumber = 0;
                    // The characters from index 8 onward hold the version. For example, Settings9
                    // has length 9 and gives 9, while Settings20 has length 10 and gives 20. Any
                    // other length leaves the number at 0, which makes every legacy block below be
                    // read. A non-numeric suffix throws and takes the retry path.
                    if (headerVersion.Length == 9) headerNumber = Convert.ToInt16(headerVersion.Substring(8, 1));
                    else if (headerVersion.Length == 10) headerNumber = Convert.ToInt16(headerVersion.Substring(8, 2));
                    // Files of version 14 or below start with exactly five price group names.
                    // Newer files omit the block, and the array then keeps whatever it held before
                    // the call.
                    if (headerNumber <= 14)
                    {
                        try { priceGroup = null; } catch (Exception) { }
                        priceGroup = new PriceGroup[5];
                        for (int n = 0; n < priceGroup.Length; n++)
                        {
                            priceGroup[n] = new PriceGroup();
                            priceGroup[n].Name = binaryReader.ReadString();
                        }
                    }
                    // The count comes before the pixel density, and both come before the size
                    // records, matching the order SaveSettings writes them.
                    Int16 numberOfDocumentSizes = Convert.ToInt16(binaryReader.ReadString());
                    // Numbers are written with ToString in the current culture. The pixel density
                    // and the sizes are read with either a decimal comma or a point, so a file
                    // saved under another culture reads the same; a throw leads to a retry.
                    floatPixelPerCm = (float)Convert.ToSingle(binaryReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                    try { documentSize = null; } catch (Exception) { }
                    // Every slot gets a fresh object before any field is read, so a throw partway
                    // through leaves the remaining entries constructed but with default values.
                    documentSize = new DocumentSize[numberOfDocumentSizes];
                    for (int n = 0; n < documentSize.Length; n++) documentSize[n] = new DocumentSize();
                    for (int n = 0; n < numberOfDocumentSizes; n++)
                    {
                        // Each record is X, then Y, then the name. X and Y are parsed as float
                        // before being stored as double.
                        double fX = (double)Convert.ToSingle(binaryReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        documentSize[n].X = fX;
                        double fY = (double)Convert.ToSingle(binaryReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        documentSize[n].Y = fY;
                        documentSize[n].Name = binaryReader.ReadString();
                        // Both dimensions are clamped to the range 1 to 99, so a stored width of
                        // 150 becomes 99 and 0.5 becomes 1.
                        if (documentSize[n].X > 99) documentSize[n].X = 99;
                        if (documentSize[n].X < 1) documentSize[n].X = 1;
                        if (documentSize[n].Y > 99) documentSize[n].Y = 99;
                        if (documentSize[n].Y < 1) documentSize[n].Y = 1;
                    }
                    // Terms and units exist only in files of version 14 or below. For newer files
                    // these arrays keep whatever they held before loading.
                    if (headerNumber <= 14)
                    {
                        Int16 numberOfTerms = Convert.ToInt16(binaryReader.ReadString());
                        try { term = null; } catch (Exception) { }
                        term = new Terms[numberOfTerms];
                        for (int n = 0; n < term.Length; n++) term[n] = new Terms();
                        for (int n = 0; n < numberOfTerms; n++)
                        {
                            term[n].Name = binaryReader.ReadString();
                            term[n].Days = Convert.ToInt16(binaryReader.ReadString());
                        }
                        if (headerNumber <= 14)
                        {
                            Int16 numberOfUnits = Convert.ToInt16(binaryReader.ReadString());
                            try { unit = null; } catch (Exception) { }
                            unit = new Units[numberOfUnits];
                            for (int n = 0; n < unit.Length; n++) unit[n] = new Units();
                            for (int n = 0; n < numberOfUnits; n++)
                            {
                                unit[n].Name = binaryReader.ReadString();
                                unit[n].Abbreviation = binaryReader.ReadString();
                            }
                        }
                    }
                    // Currencies appear only up to version 13, one version earlier than the other
                    // legacy blocks, so a version 14 file goes straight from units to VAT rates.
                    if (headerNumber <= 13)
                    {
                        Int16 numberOfCurrencies = Convert.ToInt16(binaryReader.ReadString());
                        try { currency = null; } catch (Exception) { }
                        currency = new Currencies[numberOfCurrencies];
                        for (int n = 0; n < currency.Length; n++) currency[n] = new Currencies();
                        for (int n = 0; n < numberOfCurrencies; n++)
                        {
                            currency[n].International = binaryReader.ReadString();
                            currency[n].Name = binaryReader.ReadString();
                            currency[n].Abbreviation = binaryReader.ReadString();
                            currency[n].Suffix = Convert.ToBoolean(binaryReader.ReadString());
                            currency[n].Decimals = Convert.ToInt16(binaryReader.ReadString());
                            // Round, Ignore and Redebit are parsed with the current culture and no
                            // comma replacement, unlike the pixel density and sizes above.
                            currency[n].Round = Convert.ToDouble(binaryReader.ReadString());
                            currency[n].Divider = Convert.ToBoolean(binaryReader.ReadString());
                            currency[n].StringDivider = binaryReader.ReadString();
                            currency[n].UseInternational = Convert.ToBoolean(binaryReader.ReadString());
                            currency[n].UseAbbreviation = Convert.ToBoolean(binaryReader.ReadString());
                            currency[n].Ignore = Convert.ToDouble(binaryReader.ReadString());
                            currency[n].Redebit = Convert.ToDouble(binaryReader.ReadString());
                            // The rounding direction flags were added to each currency record from
                            // version 10. Older files end each record after Redebit.
                            if (headerNumber >= 10)
                            {
                                currency[n].RoundUp = Convert.ToBoolean(binaryReader.ReadString());
                                currency[n].RoundDown = Convert.ToBoolean(binaryReader.ReadString());
                            }
                            // The default flag is present from version 11, as the last field of
                            // each currency record.
                            if (headerNumber >= 11) currency[n].Default = Convert.ToBoolean(binaryReader.ReadString());
                        }
                    }
                    // VAT rates, countries and titles form the last legacy block, read in that
                    // order for version 14 or below. The VAT percentage is parsed with the current
                    // culture.
                    if (headerNumber <= 14)
                    {
                        Int16 numberOfVats = Convert.ToInt16(binaryReader.ReadString());
                        try { vat = null; } catch (Exception) { }
                        vat = new Vats[numberOfVats];
                        for (int n = 0; n < vat.Length; n++) vat[n] = new Vats();
                        for (int n = 0; n < numberOfVats; n++)
                        {
                            vat[n].Name = binaryReader.ReadString();
                            vat[n].Percentage = Convert.ToSingle(binaryReader.ReadString());
                        }
                        if (headerNumber <= 14)
                        {
                            Int16 numberOfCountries = Convert.ToInt16(binaryReader.ReadString());
                            try { country = null; } catch (Exception) { }
                            country = new Countries[numberOfCountries];
                            for (int n = 0; n < country.Length; n++) country[n] = new Countries();
                            for (int n = 0; n < numberOfCountries; n++)
                            {
                                country[n].Name = binaryReader.ReadString();
                                country[n].Currency = binaryReader.ReadString();
                            }
                        }
                        if (headerNumber <= 14)
                        {
                            Int16 numberOfTitles = Convert.ToInt16(binaryReader.ReadString());
                            try { title = null; } catch (Exception) { }
                            title = new Titles[numberOfTitles];
                            for (int n = 0; n < title.Length; n++) title[n] = new Titles();
                            for (int n = 0; n < numberOfTitles; n++) title[n].Name = binaryReader.ReadString();
                        }
                    }
                    // From here, the three message flags and the maximum search result count are
                    // read for every version.
                    boolMessageValidate = Convert.ToBoolean(binaryReader.ReadString());
                    boolMessageDelete = Convert.ToBoolean(binaryReader.ReadString());
                    boolMessageHelp = Convert.ToBoolean(binaryReader.ReadString());
                    searchMaxResults = Convert.ToInt16(binaryReader.ReadString());
                    // Number series, OCR options, reminder settings and standard discounts exist
                    // only in files of version 14 or below. Newer files go straight from
                    // searchMaxResults to the save-file options.
                    if (headerNumber <= 14)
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
                        ocrCustomerNumberOrder = Convert.ToInt16(binaryReader.ReadString());
                        ocrBillNumberOrder = Convert.ToInt16(binaryReader.ReadString());
                        ocrOrganisationNumberOrder = Convert.ToInt16(binaryReader.ReadString());
                        maximumOcrNumber = Convert.ToInt16(binaryReader.ReadString());
                        minimumOcrNumber = Convert.ToInt16(binaryReader.ReadString());
                        fillOcrNumber = binaryReader.ReadString();
                        maxBillRemind = Convert.ToInt16(binaryReader.ReadString());
                        feeBillRemind = Convert.ToInt16(binaryReader.ReadString());
                        maxOneBillRemind = Convert.ToBoolean(binaryReader.ReadString());
                        boolRebillRees = Convert.ToBoolean(binaryReader.ReadString());
                        boolUpdateFeeDescription = Convert.ToBoolean(binaryReader.ReadString());
                        strUpdateFeeDescription = binaryReader.ReadString();
                        // A count is followed by that many percentages; a count of zero gives an
                        // empty array.
                        Int16 numberOfStandardDiscounts = Convert.ToInt16(binaryReader.ReadString());
                        try { standardDiscount = null; } catch (Exception) { }
                        standardDiscount = new StandardDiscounts[numberOfStandardDiscounts];
                        for (int n = 0; n < standardDiscount.Length; n++) standardDiscount[n] = new StandardDiscounts();
                        for (int n = 0; n < numberOfStandardDiscounts; n++) standardDiscount[n].Percent = Convert.ToSingle(binaryReader.ReadString());
                    }
                    // The save-file options that follow are present in every version and open the
                    // part of the file that SaveSettings still writes.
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

                    // Version 2 added the file names and paths for the customer, agreement and
                    // cancellation documents, all three names first, then all three paths.
                    if (headerNumber >= 2)
                    {
                        saveFileNameDocumentCustomer = binaryReader.ReadString();
                        saveFileNameDocumentAgreement = binaryReader.ReadString();
                        saveFileNameDocumentCancel = binaryReader.ReadString();
                        saveFilePathDocumentCustomer = binaryReader.ReadString();
                        saveFilePathDocumentAgreement = binaryReader.ReadString();
                        saveFilePathDocumentCancel = binaryReader.ReadString();
                    }
                    // Version 3 added twelve flags: six print-date flags followed by six
                    // document-date flags, in the same document order as the names above.
                    if (headerNumber >= 3)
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
                    // The offer name, path and both date flags exist from version 13 and sit
                    // between the date flags and the search options.
                    if (headerNumber >= 13)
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
                    intUnmarkNewDays = Convert.ToInt16(binaryReader.ReadString());
                    // Version 4 inserted this single flag among the fields present in every
                    // version, so its position is fixed between intUnmarkNewDays and maxDropDown.
                    if (headerNumber >= 4)
                        boolIncludeAllSubstrings = Convert.ToBoolean(binaryReader.ReadString());
                    maxDropDown = Convert.ToInt16(binaryReader.ReadString());
                    fillCustomerComboBoxes = Convert.ToBoolean(binaryReader.ReadString());
                    customerSearchHistory = Convert.ToInt16(binaryReader.ReadString());
                    // The version 3 insert flags come after customerSearchHistory, not next to the
                    // other version 3 fields, because the position follows the write order rather
                    // than the version.
                    if (headerNumber >= 3)
                    {
                        boolInsertDocumentAgreement = Convert.ToBoolean(binaryReader.ReadString());
                        boolInsertDocumentAgreementAsk = Convert.ToBoolean(binaryReader.ReadString());
                        boolInsertDocumentCancel = Convert.ToBoolean(binaryReader.ReadString());
                        boolInsertDocumentCancelAsk = Convert.ToBoolean(binaryReader.ReadString());
                    }
                    // The version 4 PDF block holds the metadata strings, six per-document
                    // security flags, the two passwords, the 40-bit flag and eight permission
                    // flags, in this fixed sequence.
                    if (headerNumber >= 4)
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
                    // Any value other than ASC, DESC or the empty string is replaced by the empty
                    // string. The comparison is case-sensitive, so asc also becomes empty.
                    if (headerNumber >= 6)
                    {
                        string value = binaryReader.ReadString();
                        sqlOrderResults = value;
                        if (value != "ASC" && sqlOrderResults != "DESC" && sqlOrderResults != "")
                            sqlOrderResults = "";
                    }
                    // Version 7 mail settings. The port is kept as a string, while the timeout is
                    // parsed to Int16 and range-checked at the end.
                    if (headerNumber >= 7)
                    {
                        emailSmptServer = binaryReader.ReadString();
                        emailPort = binaryReader.ReadString();
                        emailTimeOut = Convert.ToInt16(binaryReader.ReadString());
                        emailPickupDirectoryLocation = binaryReader.ReadString();
                        emailSpecifiedPickupDirectory = Convert.ToBoolean(binaryReader.ReadString());
                        emailFileName = binaryReader.ReadString();
                    }
                    // The wait and maximum counts are present from version 9 and are range-checked
                    // after all fields are read.
                    if (headerNumber >= 9)
                    {
                        emailWait = Convert.ToInt16(binaryReader.ReadString());
                        emailMax = Convert.ToInt16(binaryReader.ReadString());
                    }
                    // Version 16 flag; older files leave emailPreventSleepMode at its previous
                    // value.
                    if (headerNumber >= 16)
                    {
                        emailPreventSleepMode = Convert.ToBoolean(binaryReader.ReadString());
                    }
                    // From version 17 the stored credentials went through EnCryptString on save,
                    // and here they pass through DeCryptString, the reverse step.
                    if (headerNumber >= 17)
                    {
                        emailUsername = DeCryptString(binaryReader.ReadString());
                        emailPassword = DeCryptString(binaryReader.ReadString());
                        emailSsl = Convert.ToBoolean(binaryReader.ReadString());
                    }
                    // Culture and code page were added in version 8 but are read after the version
                    // 17 fields, because SaveSettings writes them after the mail settings. The
                    // version check decides whether a field is read, not where it sits in the
                    // file.
                    if (headerNumber >= 8)
                    {
                        cultureName = binaryReader.ReadString();
                        encodingCodePage = Convert.ToInt32(binaryReader.ReadString());
                    }
                    // Version 12 list limit, parsed as Int32.
                    if (headerNumber >= 12)
                    {
                        intUpdateCurrentListMax = Convert.ToInt32(binaryReader.ReadString());
                    }
                    // Version 18 text-document name, path and date flag.
                    if (headerNumber >= 18)
                    {
                        saveFileNameTextDocument = binaryReader.ReadString();
                        saveFilePathTextDocument = binaryReader.ReadString();
                        saveFileDateTextDocument = Convert.ToBoolean(binaryReader.ReadString());
                    }
                    // Version 19 city suggestion flags. Older files get explicit defaults:
                    // suggestions on and both add-city options off.
                    if (headerNumber >= 19)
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
                    // Version 20 country suggestion flag, defaulting to true for older files.
                    if (headerNumber >= 20)
                    {
                        customerSuggestCountry = Convert.ToBoolean(binaryReader.ReadString());
                    }
                    else
                    {
                        customerSuggestCountry = true;
                    }
                    // Each mail count outside 1 to 9999 is reset to 1; for example, a timeout of 0
                    // or 12000 becomes 1. The check runs for every version, so for files that
                    // predate these fields it applies to the values the fields already held.
                    Int16 eValue = emailTimeOut;
                    if (eValue < 1 || eValue > 9999) emailTimeOut = 1;
                    eValue = emailWait;
                    if (eValue < 1 || eValue > 9999) emailWait = 1;
                    eValue = emailMax;
                    if (eValue < 1 || eValue > 9999) emailMax = 1;
                    // Closing the FileStream releases the file before returning, so a later save
                    // can open it with FileMode.Create.
                    fileStream.Close();
                    Text = fTitle;
                    return true;
                }
                catch (Exception e)
                {
                    // fileStream is null if the constructor threw, or still holds a stream from an
                    // earlier attempt. The wrapper swallows the resulting failure either way.
                    try { fileStream.Close(); }
                    catch (Exception) { }
                    // A missing file is not retried. Any other failure, such as a parse error, an
                    // early end of stream or an I/O error, waits and retries from the start of the
                    // file.
                    if (e is FileNotFoundException) return false;
                    // timeBetweenSaveLoad is cast to int and used as the sleep time in
                    // milliseconds.
                    Thread.Sleep((int)timeBetweenSaveLoad);
                }
                finally
                {
                    ProcessStop();
                }
                loadAttempts += 1;
            }
            // All attempts failed, so the title is restored and the caller gets false.
            Text = fTitle;
            return false;
        }

        /// <summary>
        /// Writes EEset_Simple.bin with the same header as the full file, followed only by the
        /// culture name and code page as strings. It retries up to maxSaveAttempts times and
        /// returns true on the first complete write.
        /// </summary>
        private Boolean SaveSimplifiedSettings()
        {
            FileStream fileStream = null;
            int saveAttempts = 0;
            while (saveAttempts < maxSaveAttempts)
            {
                try
                {
                    // FileMode.Create truncates any existing file, so a failed attempt can leave
                    // it empty or partial until a later attempt rewrites it.
                    fileStream = new FileStream(binDirectory + "EEset_Simple.bin", FileMode.Create);
                    BinaryWriter binaryWriter = new BinaryWriter(fileStream);
                    // The header has the same form as in EEset.bin, Settings plus version, so the
                    // version can be parsed from index 8 in the same way.
                    binaryWriter.Write("Settings20");
                    binaryWriter.Write(cultureName);
                    // The code page is stored as text, matching the one-string-per-value layout of
                    // the full settings file.
                    binaryWriter.Write(encodingCodePage.ToString());
                    fileStream.Close();
                    return true;
                }
                catch (Exception)
                {
                    // A close failure is swallowed so the loop can sleep and try again.
                    try { fileStream.Close(); }
                    catch (Exception) { }
                    Thread.Sleep((int)timeBetweenSaveLoad);
                }
                saveAttempts += 1;
            }
            // After the last failed attempt the stream is closed once more before false is
            // returned. A second close of an already closed FileStream has no effect.
            try { fileStream.Close(); }
            catch (Exception) { }
            return false;
        }

        /// <summary>
        /// Writes every current setting to EEset.bin as version 20, always in the layout without
        /// the legacy blocks. The order of writes here is the read order LoadSettings expects for
        /// version 20 files. A new setting must be written and read at the same position, with its
        /// read guarded by a header version higher than older files carry.
        /// </summary>
        private Boolean SaveSettings()
        {
            string fTitle = Text;
            FileStream fileStream = null;
            int saveAttempts = 0;
            while (saveAttempts < maxSaveAttempts)
            {
                try
                {
                    // FileMode.Create replaces any existing file as soon as an attempt begins. A
                    // throw after this point leaves a partial file until a later attempt
                    // completes.
                    fileStream = new FileStream(binDirectory + "EEset.bin", FileMode.Create);
                    BinaryWriter binaryWriter = new BinaryWriter(fileStream);
                    // Because the header says version 20, LoadSettings skips every block guarded
                    // by version 14 or below. That is why price groups, terms, units, currencies,
                    // VAT rates, countries, titles and number series are not written here.
                    binaryWriter.Write("Settings20");
                    // The count comes before the pixel density, then one X, Y and name triple for
                    // each size.
                    binaryWriter.Write(documentSize.Length.ToString());
                    // Float and double ToString use the current culture, so the decimal separator
                    // may be a comma. LoadSettings normalises the separator only for the pixel
                    // density and the sizes.
                    binaryWriter.Write(floatPixelPerCm.ToString());
                    for (int n = 0; n < documentSize.Length; n++)
                    {
                        binaryWriter.Write(documentSize[n].X.ToString());
                        binaryWriter.Write(documentSize[n].Y.ToString());
                        binaryWriter.Write(documentSize[n].Name);
                    }
                    // Flags are written with Boolean.ToString as True or False, which
                    // Convert.ToBoolean reads back without regard to case.
                    binaryWriter.Write(boolMessageValidate.ToString());
                    binaryWriter.Write(boolMessageDelete.ToString());
                    binaryWriter.Write(boolMessageHelp.ToString());
                    binaryWriter.Write(searchMaxResults.ToString());
                    binaryWriter.Write(saveFileAuto.ToString());
                    binaryWriter.Write(saveFileResolution.ToString());
                    binaryWriter.Write(saveFileBit.ToString());
                    binaryWriter.Write(saveFileFormat);
                    binaryWriter.Write(saveFileTransparent.ToString());
                    // String fields are written directly. A null value makes BinaryWriter throw,
                    // which sends this attempt to the retry path.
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
                    // Six print-date flags come first, then six document-date flags, each set in
                    // bill, reminder, credit bill, customer, agreement and cancellation order,
                    // matching the load.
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
                    // The offer fields follow the date flags, at the position LoadSettings reads
                    // them for version 13 and later.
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
                    // Written between intUnmarkNewDays and maxDropDown, where LoadSettings expects
                    // it from version 4.
                    binaryWriter.Write(boolIncludeAllSubstrings.ToString());
                    binaryWriter.Write(maxDropDown.ToString());
                    binaryWriter.Write(fillCustomerComboBoxes.ToString());
                    binaryWriter.Write(customerSearchHistory.ToString());
                    // The insert flags go after customerSearchHistory, matching the version 3 read
                    // position.
                    binaryWriter.Write(boolInsertDocumentAgreement.ToString());
                    binaryWriter.Write(boolInsertDocumentAgreementAsk.ToString());
                    binaryWriter.Write(boolInsertDocumentCancel.ToString());
                    binaryWriter.Write(boolInsertDocumentCancelAsk.ToString());
                    // The PDF block mirrors the version 4 read sequence field for field.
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
                    // sqlOrderResults is written unchanged; LoadSettings replaces anything other
                    // than ASC, DESC or empty when reading.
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
                    // The two credentials pass through EnCryptString, and LoadSettings applies
                    // DeCryptString to the same two strings.
                    binaryWriter.Write(EnCryptString(emailUsername));
                    binaryWriter.Write(EnCryptString(emailPassword));
                    binaryWriter.Write(emailSsl.ToString());
                    // Culture and code page follow the mail fields, the position where
                    // LoadSettings reads them for version 8 and later.
                    binaryWriter.Write(cultureName);
                    binaryWriter.Write(encodingCodePage.ToString());
                    binaryWriter.Write(intUpdateCurrentListMax.ToString());
                    binaryWriter.Write(saveFileNameTextDocument);
                    binaryWriter.Write(saveFilePathTextDocument);
                    binaryWriter.Write(saveFileDateTextDocument.ToString());
                    // The version 19 and 20 flags end the file; LoadSettings reads nothing after
                    // customerSuggestCountry.
                    binaryWriter.Write(customerSuggestCity.ToString());
                    binaryWriter.Write(customerAddCitiesCapital.ToString());
                    binaryWriter.Write(customerAddCities.ToString());
                    binaryWriter.Write(customerSuggestCountry.ToString());
                    // Closing the FileStream flushes its buffer to disk. The title is then
                    // restored in case an earlier failed attempt changed it.
                    fileStream.Close();
                    Text = fTitle;
                    return true;
                }
                catch (Exception)
                {
                    try { fileStream.Close(); }
                    catch (Exception) { }
                    // During retries the title shows a status suffix added to the title captured
                    // on entry, so repeated failures never stack more than one suffix.
                    Text = fTitle + " (Sparar Inställningar...)";
                    Thread.Sleep((int)timeBetweenSaveLoad);
                }
                saveAttempts += 1;
            }
            try { fileStream.Close(); }
            catch (Exception) { }
            // All attempts failed, so the title is restored before false is returned.
            Text = fTitle;
            return false;
        }
    }
}
