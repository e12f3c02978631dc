/*
 * Saves and restores the form's settings as a sequence of length-prefixed strings in a binary file
 * under binDirectory, with a version marker as the first string. LoadSettings reads the marker,
 * takes the number from its last one or two characters, and uses it to decide which blocks of
 * fields the file contains. SaveSettings always writes the newest layout, so its write order must
 * match the order in which LoadSettings reads a version-20 file. SaveSimplifiedSettings writes a
 * separate small file holding only the marker, culture name and code page. All three methods retry
 * a failed attempt a fixed number of times, sleeping timeBetweenSaveLoad between tries, and return
 * false once the attempts run out.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Management;
using System.Data.SqlClient;
using System.Threading;

using Microsoft.Win32;


namespace Ekonomi
{
    public partial class EmailView : Form
    {

        /// <summary>
        /// Fills the settings fields from EEset.bin and returns true when the whole file was read.
        /// It returns false at once if the file does not exist, or after maxLoadAttempts failed
        /// tries for any other exception. Fields assigned before an exception keep their new
        /// values, so a failed load can leave a mix of file values and earlier values.
        /// </summary>
        private bool LoadSettings()
        {
            // The local address is fetched before the file is opened, so it is set even when the
            // load fails.
            localIpAddress = GetInformationIpAddress();
            // The window title is saved here and put back on every exit path after the loop.
            string frmText = Text;
            // ProcessStart is called once, before the loop, while the finally block calls
            // ProcessStop after every attempt, including the one that returns.
            ProcessStart();
            // Declared outside the loop so the catch block can close a stream left open by a
            // failed parse.
            FileStream fLoad = null;
            for (int i = 0; i < maxLoadAttempts; i++)
            {
                try
                {
                    // binDirectory is joined to the file name with no separator added, so it has
                    // to end with one already.
                    fLoad = new FileStream(binDirectory + "EEset.bin", FileMode.Open, FileAccess.Read);
                    // ReadString expects the length-prefixed strings that
                    // BinaryWriter.Write(string) produces; reading past the end throws
                    // EndOfStreamException, which sends the attempt to the retry path.
                    var r = new BinaryReader(fLoad);
                    // The first string is the version marker, such as the "Settings20" that
                    // SaveSettings writes.
                    string verInfo = r.ReadString();
                    // A marker of any length other than 9 or 10 leaves this at 0, so every "<= 13"
                    // and "<= 14" block is read and every ">= N" block is skipped.
                    short verInfoNumber = 0;
                    // Worked example: "Settings9" has length 9, and Substring(8, 1) gives "9";
                    // "Settings20" has length 10, and Substring(8, 2) gives "20".
                    if (verInfo.Length == 9)
                    {
                        verInfoNumber = Convert.ToInt16(verInfo.Substring(8, 1));
                    }
                    else if (verInfo.Length == 10)
                    {
                        verInfoNumber = Convert.ToInt16(verInfo.Substring(8, 2));
                    }
                    // Blocks gated by "<= 14" exist only in older files; a file written by
                    // SaveSettings (version 20) skips them, and those arrays keep whatever they
                    // held before the call.
                    if (verInfoNumber <= 14)
                    {
                        try
                        {
                            priceGroup = null;
                        }
                        catch (Exception) { }
                        // Older files always hold exactly five price-group names, read in index
                        // order.
                        priceGroup = new PriceGroup[5];

                        for (int v = 0; v < priceGroup.Length; v++)
                        {
                            priceGroup[v] = new PriceGroup();
                            priceGroup[v].Name = r.ReadString();
                        }
                    }

                    // Counts and numbers are stored as strings. The pixel-per-cm value and the
                    // sizes are read with either a decimal comma or a point, so a change of culture
                    // between save and load reads them the same; a parse that throws triggers the
                    // retry path.
                    var documentSizeLength = Convert.ToInt16(r.ReadString());
                    floatPixelPerCm = Convert.ToSingle(r.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                    try
                    {
                        documentSize = null;
                    }
                    catch (Exception) { }
                    // A stored count of 0 gives an empty array and no size entries are read; a
                    // negative count makes the array creation throw OverflowException, which goes
                    // to the retry path.
                    documentSize = new DocumentSize[documentSizeLength];
                    for (int v = 0; v < documentSize.Length; v++)
                    {
                        documentSize[v] = new DocumentSize();
                    }
                    for (int j = 0; j < documentSizeLength; j++)
                    {
                        // Each size is parsed as a float and then widened to double, so it keeps
                        // only float precision.
                        double docSizeX = Convert.ToSingle(r.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        documentSize[j].X = docSizeX;
                        double docSizeY = Convert.ToSingle(r.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        documentSize[j].Y = docSizeY;
                        documentSize[j].Name = r.ReadString();
                        // Each dimension is clamped to the range 1 to 99; for example, a stored X
                        // of 150 becomes 99 and a stored Y of 0.5 becomes 1.
                        if (documentSize[j].X > 99)
                            documentSize[j].X = 99;
                        if (documentSize[j].X < 1)
                            documentSize[j].X = 1;
                        if (documentSize[j].Y > 99)
                            documentSize[j].Y = 99;
                        if (documentSize[j].Y < 1)
                            documentSize[j].Y = 1;
                    }

                    // Terms and then units follow in older files; the inner "<= 14" check is
                    // always true once the outer one has passed.
                    if (verInfoNumber <= 14)
                    {
                        var termLength = Convert.ToInt16(r.ReadString());
                        try
                        {
                            term = null;
                        }
                        catch (Exception) { }
                        term = new Terms[termLength];
                        for (int v = 0; v < term.Length; v++)
                        {
                            term[v] = new Terms();
                        }
                        for (int v = 0; v < termLength; v++)
                        {
                            term[v].Name = r.ReadString();
                            // Days must fit in a short; a larger stored value throws
                            // OverflowException and the attempt is retried.
                            term[v].Days = Convert.ToInt16(r.ReadString());
                        }
                        if (verInfoNumber <= 14)
                        {
                            var unitLength = Convert.ToInt16(r.ReadString());
                            try
                            {
                                unit = null;
                            }
                            catch (Exception) { }
                            unit = new Units[unitLength];
                            for (int v = 0; v < unit.Length; v++)
                            {
                                unit[v] = new Units();
                            }
                            for (int v = 0; v < unitLength; v++)
                            {
                                unit[v].Name = r.ReadString();
                                unit[v].Abbreviation = r.ReadString();
                            }
                        }
                    }

                    // Currencies are stored only up to version 13, so version 14 files skip this
                    // block even though they include the neighbouring "<= 14" blocks.
                    if (verInfoNumber <= 13)
                    {
                        var currencyLength = Convert.ToInt16(r.ReadString());
                        try
                        {
                            currency = null;
                        }
                        catch (Exception) { }
                        currency = new Currencies[currencyLength];
                        for (int v = 0; v < currency.Length; v++)
                        {
                            currency[v] = new Currencies();
                        }
                        for (int v = 0; v < currencyLength; v++)
                        {
                            currency[v].International = r.ReadString();
                            currency[v].Name = r.ReadString();
                            currency[v].Abbreviation = r.ReadString();
                            currency[v].Suffix = Convert.ToBoolean(r.ReadString());
                            currency[v].Decimals = Convert.ToInt16(r.ReadString());
                            // Round, Ignore and Redebit are parsed with the current culture,
                            // unlike the document sizes above, so a file saved under a culture
                            // with a different decimal separator may throw here or give a
                            // different number.
                            currency[v].Round = Convert.ToDouble(r.ReadString());
                            currency[v].Divider = Convert.ToBoolean(r.ReadString());
                            currency[v].StringDivider = r.ReadString();
                            currency[v].UseInternational = Convert.ToBoolean(r.ReadString());
                            currency[v].UseAbbreviation = Convert.ToBoolean(r.ReadString());
                            currency[v].Ignore = Convert.ToDouble(r.ReadString());
                            currency[v].Redebit = Convert.ToDouble(r.ReadString());
                            // RoundUp and RoundDown exist only from version 10, and Default only
                            // from version 11, so currency entries from older files leave these
                            // members untouched.
                            if (verInfoNumber >= 10)
                            {
                                currency[v].RoundUp = Convert.ToBoolean(r.ReadString());
                                currency[v].RoundDown = Convert.ToBoolean(r.ReadString());
                            }
                            if (verInfoNumber >= 11)
                            {
                                currency[v].Default = Convert.ToBoolean(r.ReadString());
                            }
                        }
                    }

                    // VAT rates, then countries, then titles follow in older files, nested in that
                    // order; the inner checks repeat the outer condition.
                    if (verInfoNumber <= 14)
                    {
                        var vatLength = Convert.ToInt16(r.ReadString());
                        try
                        {
                            vat = null;
                        }
                        catch (Exception) { }
                        vat = new Vats[vatLength];
                        for (int v = 0; v < vat.Length; v++)
                        {
                            vat[v] = new Vats();
                        }
                        for (int v = 0; v < vatLength; v++)
                        {
                            vat[v].Name = r.ReadString();
                            // The percentage uses the current culture in the same way as the
                            // currency amounts.
                            vat[v].Percentage = Convert.ToSingle(r.ReadString());
                        }

                        if (verInfoNumber <= 14)
                        {
                            var countryLength = Convert.ToInt16(r.ReadString());
                            try
                            {
                                country = null;
                            }
                            catch (Exception) { }
                            country = new Countries[countryLength];
                            for (int v = 0; v < country.Length; v++)
                            {
                                country[v] = new Countries();
                            }
                            for (int v = 0; v < countryLength; v++)
                            {
                                country[v].Name = r.ReadString();
                                country[v].Currency = r.ReadString();
                            }

                            if (verInfoNumber <= 14)
                            {
                                var titleLength = Convert.ToInt16(r.ReadString());
                                try
                                {
                                    title = null;
                                }
                                catch (Exception) { }
                                title = new Titles[titleLength];
                                for (int v = 0; v < title.Length; v++)
                                {
                                    title[v] = new Titles();
                                }
                                for (int v = 0; v < titleLength; v++)
                                {
                                    title[v].Name = r.ReadString();
                                }
                            }
                        }
                    }

                    // These four values and the save-file block further down are read for every
                    // version, so they must be present in every layout.
                    boolMessageValidate = Convert.ToBoolean(r.ReadString());
                    boolMessageDelete = Convert.ToBoolean(r.ReadString());
                    boolMessageHelp = Convert.ToBoolean(r.ReadString());
                    // searchMaxResults is a short; stored values above 32767 throw.
                    searchMaxResults = Convert.ToInt16(r.ReadString());

                    // Number-series, OCR, reminder and discount settings exist only in older files
                    // and are read as one block in this fixed order.
                    if (verInfoNumber <= 14)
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
                        fillOcrNumber = r.ReadString();
                        maxBillRemind = Convert.ToInt16(r.ReadString());
                        feeBillRemind = Convert.ToInt16(r.ReadString());
                        maxOneBillRemind = Convert.ToBoolean(r.ReadString());
                        boolRebillRees = Convert.ToBoolean(r.ReadString());
                        boolUpdateFeeDescription = Convert.ToBoolean(r.ReadString());
                        strUpdateFeeDescription = r.ReadString();
                        // The discount count works like the other stored counts: it allocates the
                        // array, and then one percentage per entry is read with the current
                        // culture.
                        var standardDiscountLength = Convert.ToInt16(r.ReadString());
                        try
                        {
                            standardDiscount = null;
                        }
                        catch (Exception) { }
                        standardDiscount = new StandardDiscounts[standardDiscountLength];
                        for (int v = 0; v < standardDiscount.Length; v++)
                        {
                            standardDiscount[v] = new StandardDiscounts();
                        }
                        for (int v = 0; v < standardDiscountLength; v++)
                        {
                            standardDiscount[v].Percent = Convert.ToSingle(r.ReadString());
                        }
                    }

                    // From here on, each field group exists from the version named in its check;
                    // the reading order follows the file layout, not the version numbers, which is
                    // why version 13 fields come before version 4 ones.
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
                    // Files from version 2 onward also store names and paths for the three
                    // document types.
                    if (verInfoNumber >= 2)
                    {
                        saveFileNameDocumentCustomer = r.ReadString();
                        saveFileNameDocumentAgreement = r.ReadString();
                        saveFileNameDocumentCancel = r.ReadString();
                        saveFilePathDocumentCustomer = r.ReadString();
                        saveFilePathDocumentAgreement = r.ReadString();
                        saveFilePathDocumentCancel = r.ReadString();
                    }
                    // From version 3 there are twelve date flags: six print-date flags followed by
                    // six document-date flags.
                    if (verInfoNumber >= 3)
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
                    // Offer file settings sit here in the layout even though they date from
                    // version 13.
                    if (verInfoNumber >= 13)
                    {
                        saveFileNameOffer = r.ReadString();
                        saveFilePathOffer = r.ReadString();
                        saveFileOfferPrintDate = Convert.ToBoolean(r.ReadString());
                        saveFileOfferDocumentDate = Convert.ToBoolean(r.ReadString());
                    }
                    // These five flags and the day count are read for all versions.
                    boolOptimizePerformance = Convert.ToBoolean(r.ReadString());
                    boolAdvancedSearchAuto = Convert.ToBoolean(r.ReadString());
                    boolAdvancedSearchOpen = Convert.ToBoolean(r.ReadString());
                    boolUnmarkNewAuto = Convert.ToBoolean(r.ReadString());
                    boolUnmarkNewDays = Convert.ToBoolean(r.ReadString());
                    intUnmarkNewDays = Convert.ToInt16(r.ReadString());
                    // The substring option exists from version 4 and sits between the unmark
                    // settings and the drop-down limit.
                    if (verInfoNumber >= 4)
                    {
                        boolIncludeAllSubstrings = Convert.ToBoolean(r.ReadString());
                    }
                    maxDropDown = Convert.ToInt16(r.ReadString());
                    fillCustomerComboBoxes = Convert.ToBoolean(r.ReadString());
                    customerSearchHistory = Convert.ToInt16(r.ReadString());
                    // The agreement and cancel insert options exist from version 3 but come after
                    // the version 4 substring flag in the file.
                    if (verInfoNumber >= 3)
                    {
                        boolInsertDocumentAgreement = Convert.ToBoolean(r.ReadString());
                        boolInsertDocumentAgreementAsk = Convert.ToBoolean(r.ReadString());
                        boolInsertDocumentCancel = Convert.ToBoolean(r.ReadString());
                        boolInsertDocumentCancelAsk = Convert.ToBoolean(r.ReadString());
                    }
                    // PDF metadata, the security flags for six document types, two passwords, the
                    // 40-bit flag and eight permission flags, all from version 4.
                    if (verInfoNumber >= 4)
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
                    // Only "ASC", "DESC" or an empty string are kept; for example, "asc" or "ASC;
                    // x" is replaced by "".
                    if (verInfoNumber >= 6)
                    {
                        string prefSqlOrderResults = r.ReadString();
                        sqlOrderResults = prefSqlOrderResults;
                        if (sqlOrderResults != "ASC" 
                            && sqlOrderResults != "DESC" 
                            && sqlOrderResults != "")
                        {
                            sqlOrderResults = "";
                        }
                    }
                    // Mail server settings from version 7; the port is kept as text and the
                    // timeout as a short.
                    if (verInfoNumber >= 7)
                    {
                        emailSmptServer = r.ReadString();
                        emailPort = r.ReadString();
                        emailTimeOut = Convert.ToInt16(r.ReadString());
                        emailPickupDirectoryLocation = r.ReadString();
                        emailSpecifiedPickupDirectory = Convert.ToBoolean(r.ReadString());
                        emailFileName = r.ReadString();
                    }
                    if (verInfoNumber >= 9)
                    {
                        emailWait = Convert.ToInt16(r.ReadString());
                        emailMax = Convert.ToInt16(r.ReadString());
                    }
                    // The sleep-mode flag comes after the version 9 fields because of where it was
                    // placed in the file.
                    if (verInfoNumber >= 16)
                    {
                        emailPreventSleepMode = Convert.ToBoolean(r.ReadString());
                    }
                    // From version 17, the user name and password pass through DeCryptString,
                    // matching EnCryptString in SaveSettings.
                    if (verInfoNumber >= 17)
                    {
                        emailUsername = DeCryptString(r.ReadString());
                        emailPassword = DeCryptString(r.ReadString());
                        emailSsl = Convert.ToBoolean(r.ReadString());
                    }
                    // Culture name and code page are version 8 fields but sit after the version 17
                    // email fields in the layout.
                    if (verInfoNumber >= 8)
                    {
                        cultureName = r.ReadString();
                        encodingCodePage = Convert.ToInt32(r.ReadString());
                    }
                    if (verInfoNumber >= 12)
                    {
                        intUpdateCurrentListMax = Convert.ToInt32(r.ReadString());
                    }
                    if (verInfoNumber >= 18)
                    {
                        saveFileNameTextDocument = r.ReadString();
                        saveFilePathTextDocument = r.ReadString();
                        saveFileDateTextDocument = Convert.ToBoolean(r.ReadString());
                    }
                    // Files older than version 19 get fixed defaults for the three city options,
                    // so these fields never keep values from before the call.
                    if (verInfoNumber >= 19)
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
                    // Likewise, files older than version 20 default the country suggestion to
                    // true.
                    if (verInfoNumber >= 20)
                    {
                        customerSuggestCountry = Convert.ToBoolean(r.ReadString());
                    }
                    else
                    {
                        customerSuggestCountry = true;
                    }

                    // These checks run whatever the version, so they also apply to values left
                    // over from before the call; anything outside 1 to 9999 becomes 1. For
                    // example, 0 becomes 1, 10000 becomes 1 and 30 stays 30.
                    if (emailTimeOut <= 0 || emailTimeOut >= 10000)
                        emailTimeOut = 1;
                    if (emailWait <= 0 || emailWait >= 10000)
                        emailWait = 1;
                    if (emailMax <= 0 || emailMax >= 10000)
                        emailMax = 1;

                    // The reader is not disposed separately; closing the stream ends the read.
                    fLoad.Close();
                    Text = frmText;
                    return true;
                }
                catch (Exception xc)
                {
                    // fLoad is still null if the first FileStream constructor threw, and the inner
                    // catch absorbs the exception that Close then raises.
                    try { fLoad.Close(); }
                    catch (Exception) { }
                    // Only a missing file stops the retries at once; a missing directory throws
                    // DirectoryNotFoundException, which is not a FileNotFoundException, so it is
                    // retried like a locked file or a parse error.
                    if ((xc) is FileNotFoundException)
                    {
                        return false;
                    }
                    // Every other failure, including malformed content that will fail the same way
                    // each time, waits and retries until maxLoadAttempts is used up.
                    Thread.Sleep((int)timeBetweenSaveLoad);
                }
                finally
                {
                    // Runs after every attempt, whether it returned, failed or will be retried.
                    ProcessStop();
                }
            }
            // Reached only after every attempt threw something other than FileNotFoundException.
            Text = frmText;
            return false;
        }

        /// <summary>
        /// Writes EEset_Simple.bin with the same version marker followed only by the culture name
        /// and the encoding code page, all as strings, retrying up to maxSaveAttempts times.
        /// </summary>
        private bool SaveSimplifiedSettings()
        {
            FileStream fw = null;
            for (int i = 0; i < maxSaveAttempts; i++)
            {
                try
                {
                    // FileMode.Create replaces any existing file, so each attempt starts with an
                    // empty file.
                    fw = new FileStream(binDirectory + "EEset_Simple.bin", FileMode.Create);
                    var wr = new BinaryWriter(fw);
                    // The same marker as the main file, so a reader can tell both layouts apart
                    // with the same version parsing.
                    wr.Write("Settings20");
                    wr.Write(cultureName);
                    int outEncodingCodePage = encodingCodePage;
                    wr.Write(outEncodingCodePage.ToString());
                    fw.Close();
                    return true;
                }
                catch (Exception)
                {
                    // fw is null if the FileStream constructor threw on the first attempt; the
                    // inner catch absorbs the exception from Close.
                    try { fw.Close(); }
                    catch (Exception) { }
                    Thread.Sleep((int)timeBetweenSaveLoad);
                }
            }
            // After all attempts fail, the last stream is closed once more in case it is still
            // open.
            try { fw.Close(); }
            catch (Exception) { }
            return false;
        }

        /// <summary>
        /// Writes every current setting to EEset.bin in the version-20 layout and returns true on
        /// success, or false after maxSaveAttempts failed tries. The write order must stay
        /// identical to the order in which LoadSettings reads a version-20 file; adding a field
        /// means writing it at the end, raising the marker, and reading it behind a matching
        /// "verInfoNumber &gt;= N" check.
        /// </summary>
        private bool SaveSettings()
        {
            // The title is saved so it can be restored after the retry notice set in the catch
            // block.
            string frmText = Text;
            FileStream fw = null;
            for (int i = 0; i < maxSaveAttempts; i++)
            {
                try
                {
                    // FileMode.Create truncates the existing settings file before anything is
                    // written.
                    fw = new FileStream(binDirectory + "EEset.bin", FileMode.Create);
                    var wr = new BinaryWriter(fw);
                    // "Settings20" has length 10, so LoadSettings takes "20" from its last two
                    // characters; a marker from "Settings100" upward would be 11 characters long
                    // and would parse as version 0.
                    wr.Write("Settings20");
                    // documentSize must not be null here; its length is written first so the
                    // loader can size the array before reading the entries.
                    int documentSizeLength = documentSize.Length;
                    wr.Write(documentSizeLength.ToString());
                    // Copying the field to a local before ToString, as done throughout this
                    // method, does not change what is written.
                    float tmpFlPixelPerCm = floatPixelPerCm;
                    // Numbers are written with the current culture's formatting. LoadSettings
                    // reads the decimal values with either a decimal comma or a point.
                    wr.Write(tmpFlPixelPerCm.ToString());
                    // Each entry is written as X, Y and name, matching the three reads per entry
                    // in LoadSettings.
                    for (int j = 0; j < documentSize.Length; j++)
                    {
                        double tmpDocSizeX = documentSize[j].X;
                        wr.Write(tmpDocSizeX.ToString());
                        double tmpDocSizeY = documentSize[j].Y;
                        wr.Write(tmpDocSizeY.ToString());
                        wr.Write(documentSize[j].Name);
                    }
                    // No version 14 blocks (price groups, terms, units, currencies, VAT,
                    // countries, titles, number series) are written, so the file goes straight
                    // from document sizes to the message flags.
                    bool outBoolMessageValidate = boolMessageValidate;
                    wr.Write(outBoolMessageValidate.ToString());
                    bool outBoolMessageDelete = boolMessageDelete;
                    wr.Write(outBoolMessageDelete.ToString());
                    bool outBoolMessageHelp = boolMessageHelp;
                    wr.Write(outBoolMessageHelp.ToString());
                    short outSearchMaxResults = searchMaxResults;
                    wr.Write(outSearchMaxResults.ToString());
                    bool outSaveFileAuto = saveFileAuto;
                    wr.Write(outSaveFileAuto.ToString());
                    short outSaveFileResolution = saveFileResolution;
                    wr.Write(outSaveFileResolution.ToString());
                    short outSaveFileBit = saveFileBit;
                    wr.Write(outSaveFileBit.ToString());
                    wr.Write(saveFileFormat);
                    bool outSaveFileTransparent = saveFileTransparent;
                    wr.Write(outSaveFileTransparent.ToString());
                    // BinaryWriter.Write(string) throws on a null string, so every string field
                    // written here must be non-null or the attempt fails and is retried.
                    wr.Write(saveFileNameBill);
                    wr.Write(saveFileNameBillRemind);
                    wr.Write(saveFileNameCreditBill);
                    wr.Write(saveFilePathBill);
                    wr.Write(saveFilePathBillRemind);
                    wr.Write(saveFilePathCreditBill);
                    // Version 2 fields begin here, directly after the six base names and paths.
                    wr.Write(saveFileNameDocumentCustomer);
                    wr.Write(saveFileNameDocumentAgreement);
                    wr.Write(saveFileNameDocumentCancel);
                    wr.Write(saveFilePathDocumentCustomer);
                    wr.Write(saveFilePathDocumentAgreement);
                    wr.Write(saveFilePathDocumentCancel);
                    // bool.ToString gives "True" or "False", which Convert.ToBoolean reads back in
                    // LoadSettings.
                    bool outSaveFileBillPrintDate = saveFileBillPrintDate;
                    wr.Write(outSaveFileBillPrintDate.ToString());
                    bool outSaveFileBillRemindPrintDate = saveFileBillRemindPrintDate;
                    wr.Write(outSaveFileBillRemindPrintDate.ToString());
                    bool outSaveFileCreditBillPrintDate = saveFileCreditBillPrintDate;
                    wr.Write(outSaveFileCreditBillPrintDate.ToString());
                    bool outSaveFileDocumentCustomerPrintDate = saveFileDocumentCustomerPrintDate;
                    wr.Write(outSaveFileDocumentCustomerPrintDate.ToString());
                    bool outSaveFileDocumentAgreementPrintDate = saveFileDocumentAgreementPrintDate;
                    wr.Write(outSaveFileDocumentAgreementPrintDate.ToString());
                    bool outSaveFileDocumentCancelPrintDate = saveFileDocumentCancelPrintDate;
                    wr.Write(outSaveFileDocumentCancelPrintDate.ToString());
                    bool outSaveFileBillDocumentDate = saveFileBillDocumentDate;
                    wr.Write(outSaveFileBillDocumentDate.ToString());
                    bool outSaveFileBillRemindDocumentDate = saveFileBillRemindDocumentDate;
                    wr.Write(outSaveFileBillRemindDocumentDate.ToString());
                    bool outSaveFileCreditBillDocumentDate = saveFileCreditBillDocumentDate;
                    wr.Write(outSaveFileCreditBillDocumentDate.ToString());
                    bool outSaveFileDocumentCustomerDocumentDate = saveFileDocumentCustomerDocumentDate;
                    wr.Write(outSaveFileDocumentCustomerDocumentDate.ToString());
                    bool outSaveFileDocumentAgreementDocumentDate = saveFileDocumentAgreementDocumentDate;
                    wr.Write(outSaveFileDocumentAgreementDocumentDate.ToString());
                    bool outSaveFileDocumentCancelDocumentDate = saveFileDocumentCancelDocumentDate;
                    wr.Write(outSaveFileDocumentCancelDocumentDate.ToString());
                    // The version 13 offer fields follow the version 3 date flags, matching their
                    // position in the loader.
                    wr.Write(saveFileNameOffer);
                    wr.Write(saveFilePathOffer);
                    bool outSaveFileOfferPrintDate = saveFileOfferPrintDate;
                    wr.Write(outSaveFileOfferPrintDate.ToString());
                    bool outSaveFileOfferDocumentDate = saveFileOfferDocumentDate;
                    wr.Write(outSaveFileOfferDocumentDate.ToString());
                    bool outBoolOptimizePerformance = boolOptimizePerformance;
                    wr.Write(outBoolOptimizePerformance.ToString());
                    bool outBoolAdvancedSearchAuto = boolAdvancedSearchAuto;
                    wr.Write(outBoolAdvancedSearchAuto.ToString());
                    bool outBoolAdvancedSearchOpen = boolAdvancedSearchOpen;
                    wr.Write(outBoolAdvancedSearchOpen.ToString());
                    bool outBoolUnmarkNewAuto = boolUnmarkNewAuto;
                    wr.Write(outBoolUnmarkNewAuto.ToString());
                    bool outBoolUnmarkNewDays = boolUnmarkNewDays;
                    wr.Write(outBoolUnmarkNewDays.ToString());
                    short outIntUnmarkNewDays = intUnmarkNewDays;
                    wr.Write(outIntUnmarkNewDays.ToString());
                    // The version 4 substring flag goes between the unmark day count and the
                    // drop-down limit.
                    bool outBoolIncludeAllSubstrings = boolIncludeAllSubstrings;
                    wr.Write(outBoolIncludeAllSubstrings.ToString());
                    short outMaxDropDown = maxDropDown;
                    wr.Write(outMaxDropDown.ToString());
                    bool outFillCustomerComboBoxes = fillCustomerComboBoxes;
                    wr.Write(outFillCustomerComboBoxes.ToString());
                    // Written from an int, but the loader parses it with Convert.ToInt16, so a
                    // value above 32767 would make the next load fail.
                    int outCustomerSearchHistory = customerSearchHistory;
                    wr.Write(outCustomerSearchHistory.ToString());
                    // The version 3 insert options come after the drop-down and combo settings, as
                    // the loader expects.
                    bool temp_boolInsertDocumentAgreement = boolInsertDocumentAgreement;
                    wr.Write(temp_boolInsertDocumentAgreement.ToString());
                    bool temp_boolInsertDocumentAgreementAsk = boolInsertDocumentAgreementAsk;
                    wr.Write(temp_boolInsertDocumentAgreementAsk.ToString());
                    bool temp_boolInsertDocumentCancel = boolInsertDocumentCancel;
                    wr.Write(temp_boolInsertDocumentCancel.ToString());
                    bool temp_boolInsertDocumentCancelAsk = boolInsertDocumentCancelAsk;
                    wr.Write(temp_boolInsertDocumentCancelAsk.ToString());
                    wr.Write(pdfTitle);
                    wr.Write(pdfAuthor);
                    wr.Write(pdfSubject);
                    wr.Write(pdfKeywords);
                    bool outPdfSecurityBill = pdfSecurityBill;
                    wr.Write(outPdfSecurityBill.ToString());
                    bool outPdfSecurityBillRemind = pdfSecurityBillRemind;
                    wr.Write(outPdfSecurityBillRemind.ToString());
                    bool outPdfSecurityCreditBill = pdfSecurityCreditBill;
                    wr.Write(outPdfSecurityCreditBill.ToString());
                    bool outPdfSecurityDocumentAgreement = pdfSecurityDocumentAgreement;
                    wr.Write(outPdfSecurityDocumentAgreement.ToString());
                    bool outPdfSecurityDocumentCustomer = pdfSecurityDocumentCustomer;
                    wr.Write(outPdfSecurityDocumentCustomer.ToString());
                    bool outPdfSecurityDocumentCancel = pdfSecurityDocumentCancel;
                    wr.Write(outPdfSecurityDocumentCancel.ToString());
                    wr.Write(pdfUserPassword);
                    wr.Write(pdfOwnerPassword);
                    bool outPdfEncrypted40Bit = pdfEncrypted40Bit;
                    wr.Write(outPdfEncrypted40Bit.ToString());
                    bool outPdfPermitAccessibilityExtractContent = pdfPermitAccessibilityExtractContent;
                    wr.Write(outPdfPermitAccessibilityExtractContent.ToString());
                    bool outPdfPermitAnnotations = pdfPermitAnnotations;
                    wr.Write(outPdfPermitAnnotations.ToString());
                    bool outPdfPermitAssembleDocument = pdfPermitAssembleDocument;
                    wr.Write(outPdfPermitAssembleDocument.ToString());
                    bool outPdfPermitExtractContent = pdfPermitExtractContent;
                    wr.Write(outPdfPermitExtractContent.ToString());
                    bool outPdfPermitFormsFill = pdfPermitFormsFill;
                    wr.Write(outPdfPermitFormsFill.ToString());
                    bool outPdfPermitFullQualityPrint = pdfPermitFullQualityPrint;
                    wr.Write(outPdfPermitFullQualityPrint.ToString());
                    bool outPdfPermitModifyDocument = pdfPermitModifyDocument;
                    wr.Write(outPdfPermitModifyDocument.ToString());
                    bool outPdfPermitPrint = pdfPermitPrint;
                    wr.Write(outPdfPermitPrint.ToString());
                    // sqlOrderResults is written unchanged; the loader keeps only "ASC", "DESC" or
                    // an empty string.
                    wr.Write(sqlOrderResults);
                    wr.Write(emailSmptServer);
                    wr.Write(emailPort);
                    // The email timeout, wait and max values are written as they are; the loader
                    // replaces any value outside 1 to 9999 with 1.
                    short outEmailTimeOut = emailTimeOut;
                    wr.Write(outEmailTimeOut.ToString());
                    wr.Write(emailPickupDirectoryLocation);
                    bool outEmailSpecifiedPickupDirectory = emailSpecifiedPickupDirectory;
                    wr.Write(outEmailSpecifiedPickupDirectory.ToString());
                    wr.Write(emailFileName);
                    short outEmailWait = emailWait;
                    wr.Write(outEmailWait.ToString());
                    short outEmailMax = emailMax;
                    wr.Write(outEmailMax.ToString());
                    bool outPreventSleepMode = emailPreventSleepMode;
                    wr.Write(outPreventSleepMode.ToString());
                    // The user name and password are passed through EnCryptString before writing,
                    // and the loader reverses this with DeCryptString.
                    wr.Write(EnCryptString(emailUsername));
                    wr.Write(EnCryptString(emailPassword));
                    bool outEmailSsl = emailSsl;
                    wr.Write(outEmailSsl.ToString());
                    // Culture and code page come after the email settings, where the loader reads
                    // its version 8 fields.
                    wr.Write(cultureName);
                    int outEncodingCodePage = encodingCodePage;
                    wr.Write(outEncodingCodePage.ToString());
                    // The version 12 list limit, then the version 18 text-document fields, then
                    // the version 19 city flags follow in the loader's order.
                    int outIntUpdateCurrentListMax = intUpdateCurrentListMax;
                    wr.Write(outIntUpdateCurrentListMax.ToString());
                    wr.Write(saveFileNameTextDocument);
                    wr.Write(saveFilePathTextDocument);
                    bool outSaveFileDateTextDocument = saveFileDateTextDocument;
                    wr.Write(outSaveFileDateTextDocument.ToString());
                    bool outCustomerSuggestCity = customerSuggestCity;
                    wr.Write(outCustomerSuggestCity.ToString());
                    bool outCustomerAddCitiesCapital = customerAddCitiesCapital;
                    wr.Write(outCustomerAddCitiesCapital.ToString());
                    bool outCustomerAddCities = customerAddCities;
                    wr.Write(outCustomerAddCities.ToString());
                    // The last field, and the only version 20 addition; the loader assumes true
                    // when it is missing.
                    bool outCustomerSuggestCountry = customerSuggestCountry;
                    wr.Write(outCustomerSuggestCountry.ToString());
                    // On success the title is restored, dropping any retry notice added by an
                    // earlier failed attempt.
                    fw.Close();
                    Text = frmText;
                    return true;
                }
                catch (Exception)
                {
                    try { fw.Close(); }
                    catch (Exception) { }
                    // While retrying, the title carries a saving notice appended to the original
                    // text, so repeated failures do not stack suffixes.
                    Text = frmText + " (Sparar Inställningar...)";
                    Thread.Sleep((int)timeBetweenSaveLoad);
                }
            }
            // All attempts failed: the last stream is closed again and the original title is
            // restored before returning false.
            try { fw.Close(); }
            catch (Exception) { }
            Text = frmText;
            return false;
        }
    }
}
