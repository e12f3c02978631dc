/*
 * Saves and loads the application's settings as a series of length-prefixed strings in binary
 * files under binDirectory. SaveSettings writes every field in a fixed order behind the header
 * "Settings20". LoadSettings reads the fields back in that same order, using the number in the
 * header to decide which blocks an older file contains and which defaults to apply.
 * SaveSimplifiedSettings writes a separate small file holding only the same header, the culture
 * name and the code page. All three methods work on the form's shared fields, retry failed
 * attempts with a pause of timeBetweenSaveLoad milliseconds, and report the outcome as a bool.
 */
using System;
using System.Data.SqlClient;
using System.Data.Sql;
using System.Data.SqlTypes;
using System.Threading;
using System.Windows.Forms;
using System.Web.UI.DataVisualization.Charting;
using System.Drawing.Printing;
using Microsoft.Win32;
using System.IO;
using System.Management;
using System.Security;
#region Using directives
using BarcodeLib;
using System.IO.Compression;
#endregion

namespace Ekonomi
{
    public partial class ExportListDocument : System.Windows.Forms.Form
    {

        #region Metoder

        /// <summary>
        /// Reads EEset.bin into the form's fields and returns true once a whole file has been read.
        /// A missing file returns false at once. Any other exception, such as a locked file, an
        /// unparsable value or a file that ends early, closes the stream and retries after a pause,
        /// up to maxLoadAttempts times. Fields assigned before a failing read keep their new
        /// values, because nothing here rolls them back.
        /// </summary>
        private bool LoadSettings()
        {
            // Set before any file access, so it is refreshed even when the load fails.
            localIpAddress = GetInformationIpAddress();
            // The window title is kept here and put back on the success path and on the path where
            // every retry fails.
            string previousText = this.Text;
            // Called once before the loop; its counterpart ProcessStop runs in the finally block
            // after each attempt, including an attempt that returns.
            this.ProcessStart();
            // Declared outside the loop so the catch can close whatever stream the current attempt
            // opened.
            FileStream fs = null;
            for (int i = 0; i < maxLoadAttempts; i++)
            {
                try
                {
                    // Opened read-only; a FileNotFoundException thrown here ends the method with
                    // false and no retry.
                    fs = new FileStream(binDirectory + "EEset.bin", FileMode.Open, FileAccess.Read);
                    // BinaryReader.ReadString expects the length-prefixed strings that
                    // BinaryWriter.Write(string) produces in SaveSettings, which is why every
                    // number and flag in this format is stored and parsed as text.
                    BinaryReader br = new BinaryReader(fs);
                    String header = br.ReadString();
                    // The header is "Settings" followed by a version number; the eight-character
                    // prefix is skipped and only the digits are parsed. Example: "Settings9" has
                    // length 9 and gives version 9, while "Settings20" has length 10 and gives 20.
                    // Any other length, such as a three-digit version, leaves version at 0, and
                    // the file is then read with the oldest layout.
                    short version = 0;
                    if (header.Length == 9)
                        version = Convert.ToInt16(header.Substring(8, 1));
                    else if (header.Length == 10)
                        version = Convert.ToInt16(header.Substring(8, 2));
                    // Blocks guarded by version <= 14 hold lists and numbering settings that
                    // SaveSettings does not write. A version-20 file skips them, so these fields
                    // keep whatever they held before the load. This block reads exactly five
                    // price-group names.
                    if (version <= 14)
                    {
                        try
                        {
                            priceGroup = null;
                        }
                        catch (Exception) { }
                        priceGroup = new PriceGroup[5];
                        for (int j = 0; j < priceGroup.Length; j++)
                        {
                            priceGroup[j] = new PriceGroup();
                            priceGroup[j].Name = br.ReadString();
                        }
                    }
                    // The size count precedes the pixel density in the file, even though the array
                    // is built after the density is read. A negative count makes the array
                    // allocation throw, which sends the attempt down the retry path.
                    int documentSizesCount = Convert.ToInt16(br.ReadString());
                    // Numbers are written with ToString in the current culture. The pixel
                    // density and the sizes are read with either a decimal comma or a point,
                    // whichever culture saved them.
                    floatPixelPerCm = Convert.ToSingle(br.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                    try
                    {
                        documentSize = null;
                    }
                    catch (Exception) { }
                    // A fresh array replaces the previous one, so a count of 0 leaves an empty
                    // list of sizes.
                    documentSize = new DocumentSize[documentSizesCount];
                    for (int j = 0; j < documentSize.Length; j++)
                    {
                        documentSize[j] = new DocumentSize();
                    }
                    for (int j = 0; j < documentSizesCount; j++)
                    {
                        // X and Y are parsed as float and then widened to double, so a size
                        // carries float precision after a load; for example "29,7" becomes "29.7"
                        // and then 29.7f.
                        double x = Convert.ToSingle(br.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        documentSize[j].X = x;
                        double y = Convert.ToSingle(br.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        documentSize[j].Y = y;
                        documentSize[j].Name = br.ReadString();
                        // Both dimensions are clamped to 1..99 after parsing: an X of 120 becomes
                        // 99, a Y of 0.5 becomes 1, and 21 is kept as it is.
                        if (documentSize[j].X > 99)
                            documentSize[j].X = 99;
                        if (documentSize[j].X < 1)
                            documentSize[j].X = 1;
                        if (documentSize[j].Y > 99)
                            documentSize[j].Y = 99;
                        if (documentSize[j].Y < 1)
                            documentSize[j].Y = 1;
                    }
                    if (version <= 14)
                    {
                        short termCount = Convert.ToInt16(br.ReadString());
                        try
                        {
                            term = null;
                        }
                        catch (Exception) { }
                        // Terms, like the other lists, are read in two passes: the array is first
                        // filled with empty objects, and then each entry is populated in file
                        // order.
                        term = new Terms[termCount];
                        for (int j = 0; j < term.Length; j++)
                        {
                            term[j] = new Terms();
                        }
                        for (int j = 0; j < termCount; j++)
                        {
                            term[j].Name = br.ReadString();
                            // Days are parsed as Int16, so text outside -32768..32767 throws and
                            // sends the attempt to the retry path.
                            term[j].Days = Convert.ToInt16(br.ReadString());
                        }
                        if (version <= 14)
                        {
                            short unitCount = Convert.ToInt16(br.ReadString());
                            try
                            {
                                unit = null;
                            }
                            catch (Exception) { }
                            unit = new Units[unitCount];
                            for (int j = 0; j < unit.Length; j++)
                            {
                                unit[j] = new Units();
                            }
                            for (int j = 0; j < unitCount; j++)
                            {
                                unit[j].Name = br.ReadString();
                                unit[j].Abbreviation = br.ReadString();
                            }
                        }
                    }
                    // Currencies exist only in files up to version 13. Within that range the two
                    // rounding flags appear from version 10 and the default flag from version 11.
                    // A version-9 file therefore supplies 12 values per currency, version 10
                    // supplies 14, and versions 11 to 13 supply 15.
                    if (version <= 13)
                    {
                        short currencyCount = Convert.ToInt16(br.ReadString());
                        try
                        {
                            currency = null;
                        }
                        catch (Exception) { }
                        currency = new Currencies[currencyCount];
                        for (int j = 0; j < currency.Length; j++)
                        {
                            currency[j] = new Currencies();
                        }
                        for (int j = 0; j < currencyCount; j++)
                        {
                            currency[j].International = br.ReadString();
                            currency[j].Name = br.ReadString();
                            currency[j].Abbreviation = br.ReadString();
                            currency[j].Suffix = Convert.ToBoolean(br.ReadString());
                            currency[j].Decimals = Convert.ToInt16(br.ReadString());
                            // Unlike the pixel density and the sizes, these decimal values are
                            // parsed in the current culture with no separator swap, so they must
                            // have been written with the same decimal separator.
                            currency[j].Round = Convert.ToDouble(br.ReadString());
                            currency[j].Divider = Convert.ToBoolean(br.ReadString());
                            currency[j].StringDivider = br.ReadString();
                            currency[j].UseInternational = Convert.ToBoolean(br.ReadString());
                            currency[j].UseAbbreviation = Convert.ToBoolean(br.ReadString());
                            currency[j].Ignore = Convert.ToDouble(br.ReadString());
                            currency[j].Redebit = Convert.ToDouble(br.ReadString());
                            if (version >= 10)
                            {
                                currency[j].RoundUp = Convert.ToBoolean(br.ReadString());
                                currency[j].RoundDown = Convert.ToBoolean(br.ReadString());
                            }
                            if (version >= 11)
                            {
                                currency[j].Default = Convert.ToBoolean(br.ReadString());
                            }
                        }
                    }
                    if (version <= 14)
                    {
                        short vatCount = Convert.ToInt16(br.ReadString());
                        try
                        {
                            vat = null;
                        }
                        catch (Exception) { }
                        vat = new Vats[vatCount];
                        for (int j = 0; j < vat.Length; j++)
                        {
                            vat[j] = new Vats();
                        }
                        for (int j = 0; j < vatCount; j++)
                        {
                            vat[j].Name = br.ReadString();
                            // Percentage is parsed in the current culture, in the same way as the
                            // currency values above.
                            vat[j].Percentage = Convert.ToSingle(br.ReadString());
                        }
                        if (version <= 14)
                        {
                            short countryCount = Convert.ToInt16(br.ReadString());
                            try
                            {
                                country = null;
                            }
                            catch (Exception) { }
                            country = new Countries[countryCount];
                            for (int j = 0; j < country.Length; j++)
                            {
                                country[j] = new Countries();
                            }
                            for (int j = 0; j < countryCount; j++)
                            {
                                country[j].Name = br.ReadString();
                                country[j].Currency = br.ReadString();
                            }
                            if (version <= 14)
                            {
                                short titleCount = Convert.ToInt16(br.ReadString());
                                try
                                {
                                    title = null;
                                }
                                catch (Exception) { }
                                title = new Titles[titleCount];
                                for (int j = 0; j < title.Length; j++)
                                {
                                    title[j] = new Titles();
                                }
                                for (int j = 0; j < titleCount; j++)
                                {
                                    title[j].Name = br.ReadString();
                                }
                            }
                        }
                    }
                    // Unguarded reads like these four must be present in every file version; each
                    // one moves the reader forward by exactly one string.
                    boolMessageValidate = Convert.ToBoolean(br.ReadString());
                    boolMessageDelete = Convert.ToBoolean(br.ReadString());
                    boolMessageHelp = Convert.ToBoolean(br.ReadString());
                    searchMaxResults = Convert.ToInt16(br.ReadString());
                    // Numbering, OCR, reminder and discount settings are read only from files up
                    // to version 14.
                    if (version <= 14)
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
                        // The discount count is read last in this block, after all the numbering
                        // and reminder values, and it sizes a fresh array of percentages.
                        short standardDiscountCount = Convert.ToInt16(br.ReadString());
                        try
                        {
                            standardDiscount = null;
                        }
                        catch (Exception) { }
                        standardDiscount = new StandardDiscounts[standardDiscountCount];
                        for (int j = 0; j < standardDiscount.Length; j++)
                        {
                            standardDiscount[j] = new StandardDiscounts();
                        }
                        for (int j = 0; j < standardDiscountCount; j++)
                        {
                            standardDiscount[j].Percent = Convert.ToSingle(br.ReadString());
                        }
                    }
                    // The bill, reminder and credit-bill save settings are unconditional. Later
                    // groups are appended behind their own version checks, so a file of version N
                    // supplies only the groups whose threshold is N or lower.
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
                    // Example: a version-2 file supplies the customer, agreement and cancel names
                    // and paths here, but none of the date flags below, which need version 3.
                    if (version >= 2)
                    {
                        saveFileNameDocumentCustomer = br.ReadString();
                        saveFileNameDocumentAgreement = br.ReadString();
                        saveFileNameDocumentCancel = br.ReadString();
                        saveFilePathDocumentCustomer = br.ReadString();
                        saveFilePathDocumentAgreement = br.ReadString();
                        saveFilePathDocumentCancel = br.ReadString();
                    }
                    if (version >= 3)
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
                    if (version >= 13)
                    {
                        saveFileNameOffer = br.ReadString();
                        saveFilePathOffer = br.ReadString();
                        saveFileOfferPrintDate = Convert.ToBoolean(br.ReadString());
                        saveFileOfferDocumentDate = Convert.ToBoolean(br.ReadString());
                    }
                    boolOptimizePerformance = Convert.ToBoolean(br.ReadString());
                    boolAdvancedSearchAuto = Convert.ToBoolean(br.ReadString());
                    boolAdvancedSearchOpen = Convert.ToBoolean(br.ReadString());
                    boolUnmarkNewAuto = Convert.ToBoolean(br.ReadString());
                    boolUnmarkNewDays = Convert.ToBoolean(br.ReadString());
                    intUnmarkNewDays = Convert.ToInt16(br.ReadString());
                    // This single flag is conditional inside an otherwise unconditional run. For
                    // files older than version 4 it keeps its previous value, and the next read
                    // goes to maxDropDown.
                    if (version >= 4)
                        boolIncludeAllSubstrings = Convert.ToBoolean(br.ReadString());
                    maxDropDown = Convert.ToInt16(br.ReadString());
                    fillCustomerComboBoxes = Convert.ToBoolean(br.ReadString());
                    customerSearchHistory = Convert.ToInt16(br.ReadString());
                    if (version >= 3)
                    {
                        boolInsertDocumentAgreement = Convert.ToBoolean(br.ReadString());
                        boolInsertDocumentAgreementAsk = Convert.ToBoolean(br.ReadString());
                        boolInsertDocumentCancel = Convert.ToBoolean(br.ReadString());
                        boolInsertDocumentCancelAsk = Convert.ToBoolean(br.ReadString());
                    }
                    if (version >= 4)
                    {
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
                    if (version >= 6)
                    {
                        // Only "ASC", "DESC" or an empty string are kept. Any other text, for
                        // example "asc" or "ASC " with a trailing space, is replaced by an empty
                        // string, because the comparison is exact.
                        string tempSqlOrderResults = br.ReadString();
                        sqlOrderResults = tempSqlOrderResults;
                        if (tempSqlOrderResults != "ASC" && tempSqlOrderResults != "DESC" && tempSqlOrderResults != "")
                            sqlOrderResults = "";
                    }
                    if (version >= 7)
                    {
                        emailSmptServer = br.ReadString();
                        emailPort = br.ReadString();
                        emailTimeOut = Convert.ToInt16(br.ReadString());
                        emailPickupDirectoryLocation = br.ReadString();
                        emailSpecifiedPickupDirectory = Convert.ToBoolean(br.ReadString());
                        emailFileName = br.ReadString();
                    }
                    if (version >= 9)
                    {
                        emailWait = Convert.ToInt16(br.ReadString());
                        emailMax = Convert.ToInt16(br.ReadString());
                    }
                    if (version >= 16)
                    {
                        emailPreventSleepMode = Convert.ToBoolean(br.ReadString());
                    }
                    // The guards here are not in ascending order. The version-16 and version-17
                    // fields sit before the version-8 culture fields because SaveSettings writes
                    // them in that position, and the read order must follow the file order, not
                    // the version number.
                    if (version >= 17)
                    {
                        // Username and password are read through DeCryptString, matching the
                        // EnCryptString calls that wrote them in SaveSettings.
                        emailUsername = DeCryptString(br.ReadString());
                        emailPassword = DeCryptString(br.ReadString());
                        emailSsl = Convert.ToBoolean(br.ReadString());
                    }
                    if (version >= 8)
                    {
                        // The culture name and code page are also written to EEset_Simple.bin by
                        // SaveSimplifiedSettings.
                        cultureName = br.ReadString();
                        encodingCodePage = Convert.ToInt32(br.ReadString());
                    }
                    if (version >= 12)
                    {
                        intUpdateCurrentListMax = Convert.ToInt32(br.ReadString());
                    }
                    if (version >= 18)
                    {
                        saveFileNameTextDocument = br.ReadString();
                        saveFilePathTextDocument = br.ReadString();
                        saveFileDateTextDocument = Convert.ToBoolean(br.ReadString());
                    }
                    if (version >= 19)
                    {
                        customerSuggestCity = Convert.ToBoolean(br.ReadString());
                        customerAddCitiesCapital = Convert.ToBoolean(br.ReadString());
                        customerAddCities = Convert.ToBoolean(br.ReadString());
                    }
                    else
                    {
                        // Files older than version 19 get fixed defaults: city suggestion on, and
                        // both city-adding options off.
                        customerSuggestCity = true;
                        customerAddCitiesCapital = false;
                        customerAddCities = false;
                    }
                    // Country suggestion defaults to on for files older than version 20.
                    if (version >= 20)
                        customerSuggestCountry = Convert.ToBoolean(br.ReadString());
                    else
                        customerSuggestCountry = true;
                    // The three email numbers are forced into 1..9999 after every successful
                    // parse, and an out-of-range value becomes 1 rather than the nearest limit: 0
                    // becomes 1, and 10000 also becomes 1. This also applies to the values held
                    // before the load when an older file lacks these fields.
                    if (emailTimeOut < 1 || emailTimeOut > 9999)
                        emailTimeOut = 1;
                    if (emailWait < 1 || emailWait > 9999)
                        emailWait = 1;
                    if (emailMax < 1 || emailMax > 9999)
                        emailMax = 1;
                    // Closing releases the file. The return below passes through the finally
                    // block, so ProcessStop runs before the caller receives true.
                    fs.Close();
                    this.Text = previousText;
                    return true;
                }
                catch (Exception ex)
                {
                    // fs is still null when the first open failed, and the resulting exception
                    // from Close is swallowed here.
                    try { fs.Close(); }
                    catch (Exception) { }
                    // Only a missing file is treated as final. Everything else, including an
                    // IOException from a file held open elsewhere, is retried.
                    if (ex is System.IO.FileNotFoundException)
                        return false;
                    // Thread.Sleep takes milliseconds, so timeBetweenSaveLoad is cast to int and
                    // used directly as the pause length.
                    System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
                }
                finally { this.ProcessStop(); }
            }
            // Reached only when every attempt failed with something other than
            // FileNotFoundException. If maxLoadAttempts is 0 or less, the loop is skipped and
            // false is returned without opening the file.
            this.Text = previousText;
            return false;
        }

        /// <summary>
        /// Writes EEset_Simple.bin holding only three strings. FileMode.Create truncates an
        /// existing file, so each attempt starts from an empty file. Failures are retried up to
        /// maxSaveAttempts times with the same pause used for loading, and false means every
        /// attempt failed.
        /// </summary>
        private bool SaveSimplifiedSettings()
        {
            FileStream fs = null;
            for (int i = 0; i < maxSaveAttempts; i++)
            {
                try
                {
                    fs = new FileStream(binDirectory + "EEset_Simple.bin", FileMode.Create);
                    BinaryWriter bw = new BinaryWriter(fs);
                    // Carries the same header as the full settings file, followed by the culture
                    // name and the code page as decimal text.
                    bw.Write("Settings20");
                    // A null cultureName makes BinaryWriter.Write(string) throw
                    // ArgumentNullException, which is retried like an I/O error and ends in false.
                    bw.Write(cultureName);
                    bw.Write(encodingCodePage.ToString());
                    fs.Close();
                    return true;
                }
                catch (Exception)
                {
                    try { fs.Close(); }
                    catch (Exception) { }
                    System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
                }
            }
            try { fs.Close(); }
            catch (Exception) { }
            return false;
        }

        /// <summary>
        /// Writes the full settings file in the version-20 layout that LoadSettings reads. Every
        /// number and flag is written as ToString text, so booleans appear as "True" or "False" and
        /// numbers use the current culture's format. The legacy lists that LoadSettings reads for
        /// versions 14 and older are not written here.
        /// </summary>
        private bool SaveSettings()
        {
            string previousText = this.Text;
            FileStream fs = null;
            for (int i = 0; i < maxSaveAttempts; i++)
            {
                try
                {
                    // FileMode.Create overwrites any existing file, so an attempt that fails
                    // partway leaves a partial file until a later attempt rewrites it from the
                    // start.
                    fs = new FileStream(binDirectory + "EEset.bin", FileMode.Create);
                    BinaryWriter bw = new BinaryWriter(fs);
                    // This header must change together with the version checks in LoadSettings. A
                    // new field is appended at the matching position in both methods, the number
                    // here is raised, and the new read is guarded by that number. A three-digit
                    // number would no longer parse as a version there.
                    bw.Write("Settings20");
                    // The count is written before the pixel density and the size triples, in the
                    // same order LoadSettings reads them.
                    int documentSizeCount = documentSize.Length;
                    bw.Write(documentSizeCount.ToString());
                    float tempFloatPixelPerCm = floatPixelPerCm;
                    // Under a culture with a decimal comma, 37.8 is written as "37,8", and
                    // LoadSettings swaps the comma for a point before parsing.
                    bw.Write(tempFloatPixelPerCm.ToString());
                    for (int j = 0; j < documentSize.Length; j++)
                    {
                        double val1 = documentSize[j].X;
                        bw.Write(val1.ToString());
                        double val2 = documentSize[j].Y;
                        bw.Write(val2.ToString());
                        bw.Write(documentSize[j].Name);
                    }
                    // From here the write order mirrors LoadSettings' read order for a version-20
                    // file, including fields that are conditional there. Moving or dropping any
                    // single write shifts every later value into the wrong field on load.
                    bool boolTemp = boolMessageValidate;
                    bw.Write(boolTemp.ToString());
                    boolTemp = boolMessageDelete;
                    bw.Write(boolTemp.ToString());
                    boolTemp = boolMessageHelp;
                    bw.Write(boolTemp.ToString());
                    short shortTemp = searchMaxResults;
                    bw.Write(shortTemp.ToString());
                    boolTemp = saveFileAuto;
                    bw.Write(boolTemp.ToString());
                    shortTemp = saveFileResolution;
                    bw.Write(shortTemp.ToString());
                    shortTemp = saveFileBit;
                    bw.Write(shortTemp.ToString());
                    bw.Write(saveFileFormat);
                    boolTemp = saveFileTransparent;
                    bw.Write(boolTemp.ToString());
                    // String fields are written directly. A null in any of them makes Write throw
                    // ArgumentNullException, which the catch handles like an I/O error, so every
                    // attempt fails and the method returns false.
                    bw.Write(saveFileNameBill);
                    bw.Write(saveFileNameBillRemind);
                    bw.Write(saveFileNameCreditBill);
                    bw.Write(saveFilePathBill);
                    bw.Write(saveFilePathBillRemind);
                    bw.Write(saveFilePathCreditBill);
                    bw.Write(saveFileNameDocumentCustomer);
                    bw.Write(saveFileNameDocumentAgreement);
                    bw.Write(saveFileNameDocumentCancel);
                    bw.Write(saveFilePathDocumentCustomer);
                    bw.Write(saveFilePathDocumentAgreement);
                    bw.Write(saveFilePathDocumentCancel);
                    boolTemp = saveFileBillPrintDate;
                    bw.Write(boolTemp.ToString());
                    boolTemp = saveFileBillRemindPrintDate;
                    bw.Write(boolTemp.ToString());
                    boolTemp = saveFileCreditBillPrintDate;
                    bw.Write(boolTemp.ToString());
                    boolTemp = saveFileDocumentCustomerPrintDate;
                    bw.Write(boolTemp.ToString());
                    boolTemp = saveFileDocumentAgreementPrintDate;
                    bw.Write(boolTemp.ToString());
                    boolTemp = saveFileDocumentCancelPrintDate;
                    bw.Write(boolTemp.ToString());
                    boolTemp = saveFileBillDocumentDate;
                    bw.Write(boolTemp.ToString());
                    boolTemp = saveFileBillRemindDocumentDate;
                    bw.Write(boolTemp.ToString());
                    boolTemp = saveFileCreditBillDocumentDate;
                    bw.Write(boolTemp.ToString());
                    boolTemp = saveFileDocumentCustomerDocumentDate;
                    bw.Write(boolTemp.ToString());
                    boolTemp = saveFileDocumentAgreementDocumentDate;
                    bw.Write(boolTemp.ToString());
                    boolTemp = saveFileDocumentCancelDocumentDate;
                    bw.Write(boolTemp.ToString());
                    // The offer fields are read back from version 13 onwards, at this position
                    // after the document date flags.
                    bw.Write(saveFileNameOffer);
                    bw.Write(saveFilePathOffer);
                    boolTemp = saveFileOfferPrintDate;
                    bw.Write(boolTemp.ToString());
                    boolTemp = saveFileOfferDocumentDate;
                    bw.Write(boolTemp.ToString());
                    boolTemp = boolOptimizePerformance;
                    bw.Write(boolTemp.ToString());
                    boolTemp = boolAdvancedSearchAuto;
                    bw.Write(boolTemp.ToString());
                    boolTemp = boolAdvancedSearchOpen;
                    bw.Write(boolTemp.ToString());
                    boolTemp = boolUnmarkNewAuto;
                    bw.Write(boolTemp.ToString());
                    boolTemp = boolUnmarkNewDays;
                    bw.Write(boolTemp.ToString());
                    shortTemp = intUnmarkNewDays;
                    bw.Write(shortTemp.ToString());
                    boolTemp = boolIncludeAllSubstrings;
                    bw.Write(boolTemp.ToString());
                    shortTemp = maxDropDown;
                    bw.Write(shortTemp.ToString());
                    boolTemp = fillCustomerComboBoxes;
                    bw.Write(boolTemp.ToString());
                    // Written as int text, but LoadSettings reads it back with Convert.ToInt16, so
                    // only values within the Int16 range survive a reload.
                    int intTemp = customerSearchHistory;
                    bw.Write(intTemp.ToString());
                    boolTemp = boolInsertDocumentAgreement;
                    bw.Write(boolTemp.ToString());
                    boolTemp = boolInsertDocumentAgreementAsk;
                    bw.Write(boolTemp.ToString());
                    boolTemp = boolInsertDocumentCancel;
                    bw.Write(boolTemp.ToString());
                    boolTemp = boolInsertDocumentCancelAsk;
                    bw.Write(boolTemp.ToString());
                    bw.Write(pdfTitle);
                    bw.Write(pdfAuthor);
                    bw.Write(pdfSubject);
                    bw.Write(pdfKeywords);
                    boolTemp = pdfSecurityBill;
                    bw.Write(boolTemp.ToString());
                    boolTemp = pdfSecurityBillRemind;
                    bw.Write(boolTemp.ToString());
                    boolTemp = pdfSecurityCreditBill;
                    bw.Write(boolTemp.ToString());
                    boolTemp = pdfSecurityDocumentAgreement;
                    bw.Write(boolTemp.ToString());
                    boolTemp = pdfSecurityDocumentCustomer;
                    bw.Write(boolTemp.ToString());
                    boolTemp = pdfSecurityDocumentCancel;
                    bw.Write(boolTemp.ToString());
                    bw.Write(pdfUserPassword);
                    bw.Write(pdfOwnerPassword);
                    boolTemp = pdfEncrypted40Bit;
                    bw.Write(boolTemp.ToString());
                    boolTemp = pdfPermitAccessibilityExtractContent;
                    bw.Write(boolTemp.ToString());
                    boolTemp = pdfPermitAnnotations;
                    bw.Write(boolTemp.ToString());
                    boolTemp = pdfPermitAssembleDocument;
                    bw.Write(boolTemp.ToString());
                    boolTemp = pdfPermitExtractContent;
                    bw.Write(boolTemp.ToString());
                    boolTemp = pdfPermitFormsFill;
                    bw.Write(boolTemp.ToString());
                    boolTemp = pdfPermitFullQualityPrint;
                    bw.Write(boolTemp.ToString());
                    boolTemp = pdfPermitModifyDocument;
                    bw.Write(boolTemp.ToString());
                    boolTemp = pdfPermitPrint;
                    bw.Write(boolTemp.ToString());
                    // Written without checking; LoadSettings keeps the value only if it is "ASC",
                    // "DESC" or empty.
                    bw.Write(sqlOrderResults);
                    bw.Write(emailSmptServer);
                    bw.Write(emailPort);
                    shortTemp = emailTimeOut;
                    bw.Write(shortTemp.ToString());
                    bw.Write(emailPickupDirectoryLocation);
                    boolTemp = emailSpecifiedPickupDirectory;
                    bw.Write(boolTemp.ToString());
                    bw.Write(emailFileName);
                    shortTemp = emailWait;
                    bw.Write(shortTemp.ToString());
                    shortTemp = emailMax;
                    bw.Write(shortTemp.ToString());
                    boolTemp = emailPreventSleepMode;
                    bw.Write(boolTemp.ToString());
                    // Username and password pass through EnCryptString here, and LoadSettings
                    // reads them through DeCryptString only from version 17 onwards.
                    bw.Write(EnCryptString(emailUsername));
                    bw.Write(EnCryptString(emailPassword));
                    boolTemp = emailSsl;
                    bw.Write(boolTemp.ToString());
                    bw.Write(cultureName);
                    intTemp = encodingCodePage;
                    bw.Write(intTemp.ToString());
                    // Read back only from version 12 onwards, right after the code page.
                    intTemp = intUpdateCurrentListMax;
                    bw.Write(intTemp.ToString());
                    bw.Write(saveFileNameTextDocument);
                    bw.Write(saveFilePathTextDocument);
                    boolTemp = saveFileDateTextDocument;
                    bw.Write(boolTemp.ToString());
                    // These four flags close the file; for files older than versions 19 and 20,
                    // LoadSettings uses its own defaults for them.
                    boolTemp = customerSuggestCity;
                    bw.Write(boolTemp.ToString());
                    boolTemp = customerAddCitiesCapital;
                    bw.Write(boolTemp.ToString());
                    boolTemp = customerAddCities;
                    bw.Write(boolTemp.ToString());
                    boolTemp = customerSuggestCountry;
                    bw.Write(boolTemp.ToString());
                    // Closing the stream flushes its buffered bytes to the file. The title is
                    // restored in case a failed attempt added the retry suffix.
                    fs.Close();
                    this.Text = previousText;
                    return true;
                }
                catch (Exception)
                {
                    try { fs.Close(); }
                    catch (Exception) { }
                    // During retries the saved title gets a suffix showing that a save is pending.
                    // It is rebuilt from previousText on each attempt, so the suffix does not pile
                    // up.
                    this.Text = previousText + " (Sparar Inställningar...)";
                    System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
                }
            }
            try { fs.Close(); }
            catch (Exception) { }
            // Every attempt failed, so the title loses the retry suffix and false is returned.
            this.Text = previousText;
            return false;
        }

        #endregion
    }
}
