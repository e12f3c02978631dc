/*
 * Persists the form's settings fields to files in binDirectory and restores them. Every value is
 * stored as a length-prefixed string through BinaryWriter.Write(string) and read back with
 * BinaryReader.ReadString, so numbers and booleans are kept as their ToString text. LoadSettings
 * reads a header whose trailing digits give a format version, then reads only the sections that
 * version carries and leaves fields absent from older files at their current values. SaveSettings
 * always writes the version 20 layout, and SaveSimplifiedSettings writes a separate small file
 * holding only the culture name and code page. All three retry on failure up to a configured
 * attempt count, sleeping timeBetweenSaveLoad between attempts.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Data.SqlClient;
using System.Management;
using System.Threading;
using System.Windows.Forms.DataVisualization.Charting;
using System.Web.UI.DataVisualization.Charting;
using System.Xml.XPath;
using System.DirectoryServices;
using System.Net.NetworkInformation;
using System.Net.Mail;
using System.IO.Compression;
using System.Net.Mime;
using System.Reflection.Emit;

namespace Ekonomi
{
    public partial class ExportListCreditBill : Form
    {
        /// <summary>
        /// Returns true once the whole file has been read, and false when the file does not exist
        /// or every attempt failed. A failure part way through leaves the fields assigned so far
        /// already changed, and the next attempt rereads from the start of the file.
        /// </summary>
        private bool LoadSettings()
        {
            localIpAddress = GetInformationIpAddress();

            // Captured so that both exits can put the title back as it was on entry.
            string strTitle = this.Text;
            // ProcessStart runs once before the loop, while the finally block calls ProcessStop
            // after every attempt, including the one that returns.
            this.ProcessStart();

            FileStream stream = null;
            // Each pass opens the file afresh. Only errors other than a missing file lead to
            // another pass, and a maxLoadAttempts of zero or less skips straight to returning
            // false.
            for (int i = 0; i < maxLoadAttempts;i++ )
			{
                try
                {
                    // The (path, mode, access) constructor shares the file for reading only, so
                    // another process holding it for writing makes this open throw and the attempt
                    // is retried. FileMode.Open throws FileNotFoundException for a missing file,
                    // which ends the method at once.
                    stream = new FileStream(binDirectory + "EEset.bin", FileMode.Open, FileAccess.Read);
                    BinaryReader reader = new BinaryReader(stream);

                    // The header ends in a version number starting at index 8. A length of 9 takes
                    // one digit and a length of 10 takes two, so "Settings9" gives 9 and
                    // "Settings20", as SaveSettings writes it, gives 20. Any other length leaves
                    // version 0, which reads every section kept for old versions and skips every
                    // section that needs a minimum version. Non-digit characters there make
                    // Convert.ToInt16 throw, and the attempt is retried.
                    string strSettings = reader.ReadString();
                    short shortFileVersion = 0;
                    if (strSettings.Length == 9)
                        shortFileVersion = Convert.ToInt16(strSettings.Substring(8, 1));
                    else if (strSettings.Length == 10)
                        shortFileVersion = Convert.ToInt16(strSettings.Substring(8, 2));

                    // Files of version 14 or below hold five price group names. Newer files omit
                    // this block, so the priceGroup array is left as it was.
                    if (shortFileVersion <= 14)
                    {
                        try
                        {
                            priceGroup = null;
                        }
                        catch (Exception)
                        {
                        }
                        priceGroup = new PriceGroup[5];

                        for (int a = 0; a < priceGroup.Length; a++)
                        {
                            // The count of five is fixed rather than read from the file, and each
                            // slot gets a fresh PriceGroup with only its name filled in.
                            priceGroup[a] = new PriceGroup();
                            priceGroup[a].Name = reader.ReadString();
                        }
                    }

                    // The document size count comes first in every version. A count of zero yields
                    // an empty array, while a negative count makes the array allocation throw and
                    // the attempt is retried.
                    short shortDocumentSize = Convert.ToInt16(reader.ReadString());
                    // A comma is turned into a point before parsing with the invariant culture, so
                    // "37,8" and "37.8" both give 37.8 whatever the current culture is.
                    floatPixelPerCm = Convert.ToSingle(reader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);

                    try
                    {
                        documentSize = null;
                    }
                    catch (Exception)
                    {
                    }
                    documentSize = new DocumentSize[shortDocumentSize];

                    for (int a = 0; a < documentSize.Length; a++)
                    {
                        documentSize[a] = new DocumentSize();
                    }

                    // Sizes are read as X, Y and name triples in file order, the same order
                    // SaveSettings writes them.
                    for (int i1 = 0; i1 < shortDocumentSize; i1++)
                    {
                        documentSize[i1].X = (double)Convert.ToSingle(reader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        documentSize[i1].Y = (double)Convert.ToSingle(reader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        documentSize[i1].Name = reader.ReadString();

                        // Each dimension is clamped to the range 1 through 99. For example, an X
                        // read as 150 becomes 99, and a Y read as 0.5 becomes 1.
                        if (documentSize[i1].X > 99)
                            documentSize[i1].X = 99;

                        if (documentSize[i1].X < 1)
                            documentSize[i1].X = 1;

                        if (documentSize[i1].Y > 99)
                            documentSize[i1].Y = 99;

                        if (documentSize[i1].Y < 1)
                            documentSize[i1].Y = 1;
                    }

                    // Terms, and inside them units, exist only in files of version 14 or below.
                    // The inner test repeats the same condition, so units are read exactly when
                    // terms are.
                    if (shortFileVersion <= 14)
                    {
                        short shortTerms = Convert.ToInt16(reader.ReadString());

                        try
                        {
                            term = null;
                        }
                        catch (Exception)
                        {
                        }
                        term = new Terms[shortTerms];

                        for (int a = 0; a < term.Length; a++)
                        {
                            term[a] = new Terms();
                        }

                        // Each term is a name followed by its day count. Counts go through
                        // Convert.ToInt16, so text outside -32768 to 32767 throws
                        // OverflowException and the attempt is retried.
                        for (int i2 = 0; i2 < shortTerms; i2++)
                        {
                            term[i2].Name = reader.ReadString();
                            term[i2].Days = Convert.ToInt16(reader.ReadString());
                        }
                        if (shortFileVersion <= 14)
                        {
                            short shortUnits = Convert.ToInt16(reader.ReadString());

                            try
                            {
                                unit = null;
                            }
                            catch (Exception)
                            {
                            }
                            unit = new Units[shortUnits];

                            for (int a = 0; a < unit.Length; a++)
                            {
                                unit[a] = new Units();
                            }

                            for (int i4 = 0; i4 < shortUnits; i4++)
                            {
                                unit[i4].Name = reader.ReadString();
                                unit[i4].Abbreviation = reader.ReadString();
                            }
                        }
                    }
                    // Currencies are stored only up to version 13. Within that range, version 10
                    // and later add RoundUp and RoundDown, and version 11 and later add Default. A
                    // version 12 file therefore carries all three, while a version 9 file carries
                    // none, and those fields keep whatever a new Currencies object starts with.
                    if (shortFileVersion <= 13)
                    {
                        short shortCurrencies = Convert.ToInt16(reader.ReadString());

                        try
                        {
                            currency = null;
                        }
                        catch (Exception)
                        {
                        }
                        currency = new Currencies[shortCurrencies];

                        for (int a = 0; a < currency.Length; a++)
                        {
                            currency[a] = new Currencies();
                        }

                        for (int i4 = 0; i4 < shortCurrencies; i4++)
                        {
                            currency[i4].International = reader.ReadString();
                            currency[i4].Name = reader.ReadString();
                            currency[i4].Abbreviation = reader.ReadString();
                            currency[i4].Suffix = Convert.ToBoolean(reader.ReadString());
                            currency[i4].Decimals = Convert.ToInt16(reader.ReadString());
                            currency[i4].Round = Convert.ToDouble(reader.ReadString());
                            currency[i4].Divider = Convert.ToBoolean(reader.ReadString());
                            currency[i4].StringDivider = reader.ReadString();
                            currency[i4].UseInternational = Convert.ToBoolean(reader.ReadString());
                            currency[i4].UseAbbreviation = Convert.ToBoolean(reader.ReadString());
                            currency[i4].Ignore = Convert.ToDouble(reader.ReadString());
                            currency[i4].Redebit = Convert.ToDouble(reader.ReadString());

                            if (shortFileVersion >= 10)
                            {
                                currency[i4].RoundUp = Convert.ToBoolean(reader.ReadString());
                                currency[i4].RoundDown = Convert.ToBoolean(reader.ReadString());
                            }

                            if (shortFileVersion >= 11)
                                currency[i4].Default = Convert.ToBoolean(reader.ReadString());
                        }
                    }
                    if (shortFileVersion <= 14)
                    {
                        short shortVat = Convert.ToInt16(reader.ReadString());

                        try
                        {
                            vat = null;
                        }
                        catch (Exception)
                        {
                        }
                        vat = new Vats[shortVat];

                        for (int a = 0; a < vat.Length; a++)
                        {
                            vat[a] = new Vats();
                        }

                        for (int i4 = 0; i4 < shortVat; i4++)
                        {
                            vat[i4].Name = reader.ReadString();
                            // Percentage is also parsed with the current culture.
                            vat[i4].Percentage = Convert.ToSingle(reader.ReadString());
                        }
                    }
                    // Countries and then titles follow for version 14 and below, each stored as a
                    // count followed by that many entries.
                    if (shortFileVersion <= 14)
                    {
                        short shortcountry = Convert.ToInt16(reader.ReadString());

                        try
                        {
                            country = null;
                        }
                        catch (Exception)
                        {
                        }
                        country = new Countries[shortcountry];

                        for (int a = 0; a < country.Length; a++)
                        {
                            country[a] = new Countries();
                        }

                        for (int i9 = 0; i9 < shortcountry; i9++)
                        {
                            country[i9].Name = reader.ReadString();
                            country[i9].Currency = reader.ReadString();
                        }
                    }
                    if (shortFileVersion <= 14)
                    {
                    short shortTitle = Convert.ToInt16(reader.ReadString());

                    try
                    {
                        title = null;
                    }
                    catch (Exception)
                    {
                    }
                    title = new Titles[shortTitle];

                    for (int a = 0; a < title.Length; a++)
                    {
                        title[a] = new Titles();
                    }

                    for (int i11 = 0; i11 < shortTitle; i11++)
                    {
                        title[i11].Name = reader.ReadString();
                    }
                }
                    // These four values are present in every version and come before the numbering
                    // block.
                    boolMessageValidate = Convert.ToBoolean(reader.ReadString());
                    boolMessageDelete = Convert.ToBoolean(reader.ReadString());
                    boolMessageHelp = Convert.ToBoolean(reader.ReadString());
                    searchMaxResults = Convert.ToInt16(reader.ReadString());

                    // Number ranges, OCR options, reminder settings and standard discounts are
                    // read only from files of version 14 or earlier. SaveSettings does not write
                    // them, so after a version 20 file is loaded these fields keep their prior
                    // values.
                    if (shortFileVersion <= 14)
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
                        // The discount count is stored after the fee description text. Each
                        // discount holds only a percentage, parsed in the current culture.
                        short shortStandardDiscounts = Convert.ToInt16(reader.ReadString());

                        try
                        {
                            standardDiscount = null;
                        }
                        catch (Exception)
                        {
                        }
                        standardDiscount = new StandardDiscounts[shortStandardDiscounts];

                        for (int a = 0; a < standardDiscount.Length; a++)
                        {
                            standardDiscount[a] = new StandardDiscounts();
                        }

                        for (int i5 = 0; i5 < shortStandardDiscounts; i5++)
                        {
                            standardDiscount[i5].Percent = Convert.ToSingle(reader.ReadString());
                        }
                    }

                    // From here on, blocks without a version test are read for every version.
                    // Blocks with a minimum version test are skipped for older files, which leaves
                    // those fields untouched.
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

                    if (shortFileVersion >= 2)
                    {
                        saveFileNameDocumentCustomer = reader.ReadString();
                        saveFileNameDocumentAgreement = reader.ReadString();
                        saveFileNameDocumentCancel = reader.ReadString();
                        saveFilePathDocumentCustomer = reader.ReadString();
                        saveFilePathDocumentAgreement = reader.ReadString();
                        saveFilePathDocumentCancel = reader.ReadString();
                    }

                    if (shortFileVersion >= 3)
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

                    // Offer output settings begin at version 13.
                    if (shortFileVersion >= 13)
                    {
                        saveFileNameOffer = reader.ReadString();
                        saveFilePathOffer = reader.ReadString();
                        saveFileOfferPrintDate = Convert.ToBoolean(reader.ReadString());
                        saveFileOfferDocumentDate = Convert.ToBoolean(reader.ReadString());
                    }

                    // These search and marking options are read for every version.
                    boolOptimizePerformance = Convert.ToBoolean(reader.ReadString());
                    boolAdvancedSearchAuto = Convert.ToBoolean(reader.ReadString());
                    boolAdvancedSearchOpen = Convert.ToBoolean(reader.ReadString());
                    boolUnmarkNewAuto = Convert.ToBoolean(reader.ReadString());
                    boolUnmarkNewDays = Convert.ToBoolean(reader.ReadString());
                    intUnmarkNewDays = Convert.ToInt16(reader.ReadString());

                    if (shortFileVersion >= 4)
                    {
                        boolIncludeAllSubstrings = Convert.ToBoolean(reader.ReadString());
                    }

                    maxDropDown = Convert.ToInt16(reader.ReadString());
                    fillCustomerComboBoxes = Convert.ToBoolean(reader.ReadString());
                    customerSearchHistory = Convert.ToInt16(reader.ReadString());

                    if (shortFileVersion >= 3)
                    {
                        boolInsertDocumentAgreement = Convert.ToBoolean(reader.ReadString());
                        boolInsertDocumentAgreementAsk = Convert.ToBoolean(reader.ReadString());
                        boolInsertDocumentCancel = Convert.ToBoolean(reader.ReadString());
                        boolInsertDocumentCancelAsk = Convert.ToBoolean(reader.ReadString());
                    }

                    // PDF metadata, security flags, the two passwords and the permission flags
                    // begin at version 4 and are read in the same order SaveSettings writes them.
                    if (shortFileVersion >= 4)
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

                    if (shortFileVersion >= 6)
                    {
                        string sqlOrder = reader.ReadString();
                        sqlOrderResults = sqlOrder;

                        // Both variables hold the same text here, so any stored sort order other
                        // than ASC, DESC or empty is replaced with empty.
                        if (sqlOrder != "ASC" && sqlOrderResults != "DESC" && sqlOrderResults != "")
                            sqlOrderResults = "";
                    }

                    if (shortFileVersion >= 7)
                    {
                        // The SMTP server and port are kept as text. Only the timeout is
                        // converted, and it is range checked after all reads.
                        emailSmptServer = reader.ReadString();
                        emailPort = reader.ReadString();
                        emailTimeOut = Convert.ToInt16(reader.ReadString());
                        emailPickupDirectoryLocation = reader.ReadString();
                        emailSpecifiedPickupDirectory = Convert.ToBoolean(reader.ReadString());
                        emailFileName = reader.ReadString();
                    }

                    // emailWait and emailMax begin at version 9. For older files they keep their
                    // earlier values and are still range checked below.
                    if (shortFileVersion >= 9)
                    {
                        emailWait = Convert.ToInt16(reader.ReadString());
                        emailMax = Convert.ToInt16(reader.ReadString());
                    }

                    // Fields are read in the file's order rather than by version number, which
                    // places the version 16 and 17 blocks before the version 8 culture block.
                    if (shortFileVersion >= 16)
                    {
                        emailPreventSleepMode = Convert.ToBoolean(reader.ReadString());
                    }

                    if (shortFileVersion >= 17)
                    {
                        // SaveSettings writes these two through EnCryptString, so they are passed
                        // through DeCryptString on the way back in.
                        emailUsername = DeCryptString(reader.ReadString());
                        emailPassword = DeCryptString(reader.ReadString());
                        emailSsl = Convert.ToBoolean(reader.ReadString());
                    }

                    if (shortFileVersion >= 8)
                    {
                        // The full file stores the culture name and encoding code page here.
                        // SaveSimplifiedSettings stores the same two values in its own file.
                        cultureName = reader.ReadString();
                        encodingCodePage = Convert.ToInt32(reader.ReadString());
                    }

                    if (shortFileVersion >= 12)
                    {
                        intUpdateCurrentListMax = Convert.ToInt32(reader.ReadString());
                    }

                    if (shortFileVersion >= 18)
                    {
                        saveFileNameTextDocument = reader.ReadString();
                        saveFilePathTextDocument = reader.ReadString();
                        saveFileDateTextDocument = Convert.ToBoolean(reader.ReadString());
                    }

                    // Files older than version 19 lack the city options, so those options are
                    // reset to fixed defaults instead of being left unchanged. Version 20 adds the
                    // country option the same way.
                    if (shortFileVersion >= 19)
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

                    if (shortFileVersion >= 20)
                    {
                        customerSuggestCountry = Convert.ToBoolean(reader.ReadString());
                    }
                    else
                    {
                        customerSuggestCountry = true;
                    }

                    // Email timing values outside 1 to 9999 are forced to 1; for example, a
                    // timeout of 0 or 10000 becomes 1. This also covers values that were absent
                    // from the file and kept whatever the fields held before.
                    if (emailTimeOut < 1 || emailTimeOut > 9999) emailTimeOut = 1;
                    if (emailWait < 1 || emailWait > 9999) emailWait = 1;
                    if (emailMax < 1 || emailMax > 9999) emailMax = 1;

                    // On success the stream is closed here; on failure the catch block closes it.
                    stream.Close();
                    this.Text = strTitle;
                    return true;
                }
                catch (Exception ex)
                {
                    try
                    {
                        // If the open failed on the first attempt, stream is still null, and the
                        // empty inner catch absorbs the exception that Close then throws.
                        stream.Close();
                    }
                    catch (Exception ex2)
                    {
                    }

                    // A missing file is not retried. The method returns false at once, and the
                    // finally block still runs ProcessStop.
                    if (ex is FileNotFoundException)
                        return false;

                    // Any other error waits timeBetweenSaveLoad milliseconds on the calling thread
                    // before the loop tries again.
                    Thread.Sleep((int)timeBetweenSaveLoad);
                }
                finally
                {
                    this.ProcessStop();
                }
			}
            // Reached only when every attempt failed with an error other than a missing file, or
            // when no attempt ran.
            this.Text = strTitle;
            return false;
        }

        /// <summary>
        /// Writes the same header as the full settings file, then the culture name and the encoding
        /// code page. Returns true after a successful write, and false once maxSaveAttempts
        /// attempts have all failed.
        /// </summary>
        private bool SaveSimplifiedSettings()
        {
            FileStream stream = null;
            for (int i = 0; i < maxSaveAttempts; i++)
			{
                try
                {
                    // FileMode.Create replaces any existing file, so each attempt starts from an
                    // empty file.
                    stream = new FileStream(binDirectory + "EEset_Simple.bin", FileMode.Create);
                    BinaryWriter writer = new BinaryWriter(stream);

                    // The header matches the one SaveSettings writes, version 20. The code page is
                    // stored as text, like every other value.
                    writer.Write("Settings20");
                    writer.Write(cultureName);
                    writer.Write(encodingCodePage.ToString());

                    stream.Close();
                    return true;
                }
                catch (Exception ex)
                {
                    try
                    {
                        stream.Close();
                    }
                    catch (Exception ex2)
                    {
                    }
                    // A failed attempt waits before retrying. Unlike SaveSettings, this method
                    // does not change the window title.
                    Thread.Sleep((int)timeBetweenSaveLoad);
                }
			}
            // After the loop, stream is either closed already or null, which includes the case
            // where maxSaveAttempts is zero or less. The empty catch absorbs whatever Close
            // throws.
            try
            {
                stream.Close();
            }
            catch (Exception ex)
            {
            }
            return false;
        }

        /// <summary>
        /// Writes the full settings file in the version 20 layout, which is exactly what
        /// LoadSettings reads when the header gives 20. Price groups, terms, units, currencies,
        /// VAT, countries, titles and the numbering block are not written. A new field must be
        /// appended here and read in LoadSettings behind a version test matching a raised header
        /// number. Otherwise, files written before the change run out of data when read.
        /// </summary>
        private bool SaveSettings()
        {
            string strTitle = this.Text;

            FileStream stream = null;
            for (int i = 0; i < maxSaveAttempts; i++)
			{
                try
                {
                    // FileMode.Create empties any existing file before the first write.
                    stream = new FileStream(binDirectory + "EEset.bin", FileMode.Create);
                    BinaryWriter writer = new BinaryWriter(stream);

                    // This header sets the version that LoadSettings derives, so it has to change
                    // together with the field order.
                    writer.Write("Settings20");

                    // The count comes before the pixel-per-cm value and the size triples, matching
                    // the order in which they are read.
                    writer.Write(documentSize.Length.ToString());
                    // Numbers are written with ToString in the current culture's formatting;
                    // the decimal values are read back with either a decimal comma or a point.
                    writer.Write(floatPixelPerCm.ToString());

                    for (int i8 = 0; i8 < documentSize.Length; i8++)
                    {
                        writer.Write(documentSize[i8].X.ToString());
                        writer.Write(documentSize[i8].Y.ToString());
                        writer.Write(documentSize[i8].Name);
                    }

                    writer.Write(boolMessageValidate.ToString());
                    writer.Write(boolMessageDelete.ToString());
                    writer.Write(boolMessageHelp.ToString());
                    writer.Write(searchMaxResults.ToString());
                    writer.Write(saveFileAuto.ToString());
                    writer.Write(saveFileResolution.ToString());
                    writer.Write(saveFileBit.ToString());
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

                    // The file has no field names, so every value must keep its position. Offer,
                    // text document and customer suggestion fields sit where LoadSettings expects
                    // them for versions 13, 18, 19 and 20.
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

                    // Written as it is held; LoadSettings clears it on reading unless it is ASC,
                    // DESC or empty.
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

                    // Username and password go through EnCryptString, and LoadSettings reverses
                    // them with DeCryptString from version 17.
                    writer.Write(EnCryptString(emailUsername));
                    writer.Write(EnCryptString(emailPassword));
                    writer.Write(emailSsl.ToString());

                    // Culture and code page are written after the email block, even though their
                    // read is gated on version 8, because this is the position where LoadSettings
                    // reads them.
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

                    // Closing the stream pushes all buffered output to the file before success is
                    // reported.
                    stream.Close();
                    this.Text = strTitle;
                    return true;
                }
                catch (Exception ex)
                {
                    try
                    {
                        stream.Close();
                    }
                    catch (Exception ex2)
                    {
                    }
                    // While retrying, a saving notice is appended to the window title. Both exits
                    // restore the title captured at entry.
                    this.Text = strTitle + " (Sparar Inställningar...)";
                    Thread.Sleep((int)timeBetweenSaveLoad);
                }
			}
            // If every attempt failed, stream is either already closed or null, and the empty
            // catch absorbs any exception from closing it again.
            try
            {
                stream.Close();
            }
            catch (Exception ex)
            {
            }
            this.Text = strTitle;
            return false;
        }
    }
}
