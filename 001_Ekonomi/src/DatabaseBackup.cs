/*
 * Saves the form's program-wide settings fields to a binary file in binDirectory and reads them
 * back. A second, smaller file holds only the language fields. Every value is written with
 * BinaryWriter.Write(string) as length-prefixed text and read back with one
 * BinaryReader.ReadString call, so the reader must take fields in exactly the order the writers
 * emit them. Each file starts with a "Settings" tag whose trailing digits give a format version.
 * LoadSettings uses that version to skip sections an older file lacks and the legacy sections a
 * newer file no longer holds. All three methods retry failed attempts up to a field-held limit,
 * sleep timeBetweenSaveLoad between tries, and return a bool for success.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.IO;
using System.Net.NetworkInformation;
using System.Net.Mail;
using System.Net.Security;
using System.Management;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Management.Instrumentation;
using System.Threading;
using System.Media;

//DataVisualization.Charting -> Project (Ekonomi) -> Add Reference -> Assemblies: System.Web.DataVisualization

//BarcodeLib -> Project (Ekonomi) -> Add Reference -> Browse: BarcodeLib

//http://zxingnet.codeplex.com/releases/view/39261 (zxing) -> Project -> Add Reference -> Browse: zxing

namespace Ekonomi
{
    public partial class DatabaseBackup : System.Windows.Forms.Form
    {

// ==================== LoadSettings - Hämta alla globala variabler ======================== 22/12-15 ==
        private bool LoadSettings()
        {
            // Reads EEset.bin into the settings fields. Returns true after a full read, and false
            // when the file is missing or every attempt has failed. The IP lookup and ProcessStart
            // run once, before the retry loop. ProcessStop sits in the loop's finally block, so it
            // runs after every attempt, including the one that succeeds.
            localIpAddress = GetInformationIpAddress();
            // The title is captured here so it can be put back after a successful read and after
            // all attempts have failed.
            string labelTextFormLoad = this.Text;
            ProcessStart();
            
            FileStream load = null;
            BinaryReader br;
            int load_attempts = 0;
            // Each pass reopens the file and rereads every field from the start. Fields assigned
            // before a failure keep the values from the failed pass until a later pass overwrites
            // them.
            while(load_attempts < maxLoadAttempts)
            {
                try
                {
                    // A missing file raises FileNotFoundException, which the catch below treats as
                    // final. A missing directory raises DirectoryNotFoundException, which is not
                    // that type, so it goes down the retry path.
                    load = new FileStream(binDirectory + @"EEset.bin", FileMode.Open, FileAccess.Read);
                    br = new BinaryReader(load);
                    // The first string is the version tag, for example "Settings20" as written by
                    // both save methods.
                    string save_version = br.ReadString();

                    // For a tag of any other length this stays 0. Then every version <= N section
                    // below is read, and every version >= N section is skipped or given its
                    // defaults.
                    short version = 0;
                    
                    // The version is the digits after the eight-character "Settings" prefix.
                    // "Settings9" has length 9 and gives 9; "Settings20" has length 10 and gives
                    // 20. A non-digit in that place makes Convert.ToInt16 throw, and the attempt
                    // is retried like any other read error.
                    if (save_version.Length == 9)
                    { version = Convert.ToInt16(save_version.Substring(8, 1)); }

                    else if (save_version.Length == 10)
                    { version = Convert.ToInt16(save_version.Substring(8, 2)); }

                    // Sections guarded by version <= 14 occur only in older files, and
                    // SaveSettings never writes them. For a version-20 file they are skipped, and
                    // these in-memory arrays keep whatever they held before the call.
                    if (version <= 14)
                    {

// ======================== Settings.PriceGroup ========================
                        {
                            try { priceGroup = null; }
                            catch (Exception) { }

                            // The price group count is fixed at five and not stored, so exactly
                            // five names follow the version tag.
                            priceGroup = new PriceGroup[5];

                            for (int i = 0; i < priceGroup.Length; i++)
                            {
                                priceGroup[i] = new PriceGroup();
                                priceGroup[i].Name = br.ReadString();
                            }
                        }
                    }

// ======================= Settings.DocumentSize ========================
                    short documentSizeCount = Convert.ToInt16(br.ReadString());

                    // This value is written with the current culture's ToString, so commas are
                    // turned into dots before an invariant-culture parse. For example, "37,8"
                    // becomes "37.8" and parses as 37.8.
                    floatPixelPerCm = Convert.ToSingle(br.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);

                    try { documentSize = null; }
                    catch (Exception) { }

                    // The array is sized from the stored count and filled with new objects before
                    // any field is read. A count of 0 gives an empty array, so no size entries
                    // follow. A negative count makes the allocation throw, and the attempt is
                    // retried.
                    documentSize = new DocumentSize[documentSizeCount];

                    for (int i = 0; i < documentSize.Length; i++)
                    {
                        documentSize[i] = new DocumentSize();
                    }

                    for (int i = 0; i < documentSizeCount; i++)
                    {
// ======================= Settings.DocumentSize  ========================
                        {
                            // Parsed as float, using the same comma-to-dot handling as the
                            // pixel-per-cm value, then widened to double.
                            double X = Convert.ToSingle(br.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                            documentSize[i].X = X;

                            double Y = Convert.ToSingle(br.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                            documentSize[i].Y = Y;

                            documentSize[i].Name = br.ReadString();

                            // X and Y are clamped into 1..99 after reading: a stored 150 loads as
                            // 99 and a stored 0.5 loads as 1. SaveSettings later writes back the
                            // clamped value.
                            if (documentSize[i].X > 99)
                            { documentSize[i].X = 99; }

                            if (documentSize[i].X < 1)
                            { documentSize[i].X = 1; }

                            if (documentSize[i].Y > 99)
                            { documentSize[i].Y = 99; }

                            if (documentSize[i].Y < 1)
                            { documentSize[i].Y = 1; }
                        }
                    }

                    if (version <= 14)
                    {

// ======================== Settings.Terms ========================
                        {
                            // Unlike the price groups, this section stores its own count before
                            // the name/days pairs.
                            short termCount = Convert.ToInt16(br.ReadString());
                            try { term = null; }
                            catch (Exception) { }

                            term = new Terms[termCount];

                            for (int i = 0; i < term.Length; i++)
                            {
                                term[i] = new Terms();
                            }

                            for (int i = 0; i < termCount; i++)
                            {
                                term[i].Name = br.ReadString();
                                term[i].Days = Convert.ToInt16(br.ReadString());
                            }
                        }
                    }

                    if (version <= 14)
                    {

// ======================== Settings.Units ========================
                        {
                            short unitCount = Convert.ToInt16(br.ReadString());

                            try { unit = null; }
                            catch (Exception) { }

                            unit = new Units[unitCount];

                            for (int i = 0; i < unit.Length; i++)
                            {
                                unit[i] = new Units();
                            }

                            for (int i = 0; i < unitCount; i++)
                            {
                                unit[i].Name = br.ReadString();
                                unit[i].Abbreviation = br.ReadString();
                            }
                        }
                    }

                    // Currency is read only up to version 13, one version lower than the other
                    // legacy sections. In a version-14 file the VAT count follows the units
                    // directly.
                    if (version <= 13)
                    {
// ======================== Settings.Currency ========================
                        {
                            short currencyCount = Convert.ToInt16(br.ReadString());
                            try { currency = null; }
                            catch (Exception) { }

                            currency = new Currencies[currencyCount];

                            for (int i = 0; i < currency.Length; i++)
                            {
                                currency[i] = new Currencies();
                            }

                            for (int i = 0; i < currencyCount; i++)
                            {
                                currency[i].International = br.ReadString();
                                currency[i].Name = br.ReadString();
                                currency[i].Abbreviation = br.ReadString();
                                // Booleans are stored as their ToString text and parsed back with
                                // Convert.ToBoolean, which accepts "True" and "False" in any
                                // letter case.
                                currency[i].Suffix = Convert.ToBoolean(br.ReadString());
                                currency[i].Decimals = Convert.ToInt16(br.ReadString());
                                // Round, Ignore and Redebit are parsed with the current culture,
                                // not the invariant one, so the decimal separator in effect now
                                // must match the one the file was written with.
                                currency[i].Round = Convert.ToDouble(br.ReadString());
                                currency[i].Divider = Convert.ToBoolean(br.ReadString());
                                currency[i].StringDivider = br.ReadString();
                                currency[i].UseInternational = Convert.ToBoolean(br.ReadString());
                                currency[i].UseAbbreviation = Convert.ToBoolean(br.ReadString());
                                currency[i].Ignore = Convert.ToDouble(br.ReadString());
                                currency[i].Redebit = Convert.ToDouble(br.ReadString());

                                // RoundUp and RoundDown are present only from version 10, and
                                // Default only from version 11. In older files they are absent and
                                // keep whatever new Currencies() gave them.
                                if (version >= 10)
                                {
                                    currency[i].RoundUp = Convert.ToBoolean(br.ReadString());
                                    currency[i].RoundDown = Convert.ToBoolean(br.ReadString());
                                }

                                if (version >= 11)
                                {
                                    currency[i].Default = Convert.ToBoolean(br.ReadString());
                                }
                            }
                        }
                    }

                    if (version <= 14)
                    {

// ======================== Settings.Vat ========================
                        {
                            short vatCount = Convert.ToInt16(br.ReadString());

                            try { vat = null; }
                            catch (Exception) { }

                            vat = new Vats[vatCount];

                            for (int i = 0; i < vat.Length; i++)
                            {
                                vat[i] = new Vats();
                            }

                            for (int i = 0; i < vatCount; i++)
                            {
                                vat[i].Name = br.ReadString();
                                // Parsed with the current culture, like the currency amounts
                                // above.
                                vat[i].Percentage = Convert.ToSingle(br.ReadString());
                            }
                        }
                    }

                    // Country entries store the currency as a string, not as an index into the
                    // currency array.
                    if (version <= 14)
                    {

// ======================== Country ========================
                        {
                            short countryCount = Convert.ToInt16(br.ReadString());
                            try { country = null; }
                            catch (Exception) { }

                            country = new Countries[countryCount];

                            for (int i = 0; i < country.Length; i++)
                            {
                                country[i] = new Countries();
                            }

                            for (int i = 0; i < countryCount; i++)
                            {
                                country[i].Name = br.ReadString();
                                country[i].Currency = br.ReadString();
                            }
                        }
                    }

                    if (version <= 14)
                    {

// ======================== Settings.Title ========================
                        {
                            short titleCount = Convert.ToInt16(br.ReadString());

                            try { title = null; }
                            catch (Exception) { }

                            title = new Titles[titleCount];

                            for (int i = 0; i < title.Length; i++)
                            {
                                title[i] = new Titles();
                            }

                            for (int i = 0; i < titleCount; i++)
                            {
                                title[i].Name = br.ReadString();
                            }
                        }
                    }

// ======================== Settings ========================
                    boolMessageValidate = Convert.ToBoolean(br.ReadString());
                    boolMessageDelete = Convert.ToBoolean(br.ReadString());
                    boolMessageHelp = Convert.ToBoolean(br.ReadString());
                    searchMaxResults = Convert.ToInt16(br.ReadString());

                    // The number series, OCR, reminder and standard-discount fields form one
                    // legacy block, read only for version 14 and older. In newer files the
                    // save-file settings follow searchMaxResults directly.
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

                        // The discount count comes after the legacy scalar fields, and one
                        // percentage string follows for each discount.
                        short standardDiscountCount = Convert.ToInt16(br.ReadString());

                        try { standardDiscount = null; }
                        catch (Exception) { }

                        standardDiscount = new StandardDiscounts[standardDiscountCount];

                        for (int i = 0; i < standardDiscount.Length; i++)
                        {
                            standardDiscount[i] = new StandardDiscounts();
                        }

                        for (int i = 0; i < standardDiscountCount; i++)
                        {
                            standardDiscount[i].Percent = Convert.ToSingle(br.ReadString());
                        }
                    }

// ======================== Save File Settings ========================
                    saveFileAuto = Convert.ToBoolean(br.ReadString());
                    // From here on, sections use version >= N checks. A file older than N lacks
                    // the block, and its fields keep their earlier in-memory values. Only the city
                    // and country suggestions below get explicit defaults instead.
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
                    // The customer, agreement and cancel document names and paths exist from
                    // version 2 on.
                    if (version >= 2)
                    {
                        saveFileNameDocumentCustomer = br.ReadString();
                        saveFileNameDocumentAgreement = br.ReadString();
                        saveFileNameDocumentCancel = br.ReadString();
                        saveFilePathDocumentCustomer = br.ReadString();
                        saveFilePathDocumentAgreement = br.ReadString();
                        saveFilePathDocumentCancel = br.ReadString();
                    }

                    // Twelve flags follow in this order: six print-date flags, then six
                    // document-date flags, each in bill, bill remind, credit bill, customer,
                    // agreement, cancel order. SaveSettings writes them in the same order.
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

                    // The offer file settings come last in the save-file group from version 13 on,
                    // matching where SaveSettings writes them.
                    if (version >= 13)
                    {
                        saveFileNameOffer = br.ReadString();
                        saveFilePathOffer = br.ReadString();
                        saveFileOfferPrintDate = Convert.ToBoolean(br.ReadString());
                        saveFileOfferDocumentDate = Convert.ToBoolean(br.ReadString());
                    }

// ======================== Program Performance ========================
                    boolOptimizePerformance = Convert.ToBoolean(br.ReadString());
                    boolAdvancedSearchAuto = Convert.ToBoolean(br.ReadString());
                    boolAdvancedSearchOpen = Convert.ToBoolean(br.ReadString());
                    boolUnmarkNewAuto = Convert.ToBoolean(br.ReadString());
                    boolUnmarkNewDays = Convert.ToBoolean(br.ReadString());
                    intUnmarkNewDays = Convert.ToInt16(br.ReadString());

// ======================== Layout on Forms ========================
                    if (version >= 4)
                    {
                        // This flag comes before maxDropDown because SaveSettings writes it right
                        // after intUnmarkNewDays. Moving it on either side shifts every field
                        // after it.
                        boolIncludeAllSubstrings = Convert.ToBoolean(br.ReadString());
                    }
                    maxDropDown = Convert.ToInt16(br.ReadString());
                    fillCustomerComboBoxes = Convert.ToBoolean(br.ReadString());
                    customerSearchHistory = Convert.ToInt16(br.ReadString());

// ======================== Insert & Remind ========================
                    if (version >= 3)
                    {
                        // The insert-document flags are present from version 3 on and sit between
                        // the combo-box settings and the PDF block.
                        boolInsertDocumentAgreement = Convert.ToBoolean(br.ReadString());
                        boolInsertDocumentAgreementAsk = Convert.ToBoolean(br.ReadString());
                        boolInsertDocumentCancel = Convert.ToBoolean(br.ReadString());
                        boolInsertDocumentCancelAsk = Convert.ToBoolean(br.ReadString());
                    }

// ======================== PDF Settings ========================
                    if (version >= 4)
                    {
                        // The PDF metadata, security flags, passwords and permission flags are
                        // present from version 4 on, in the order SaveSettings writes them.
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

// ======================== SQL ========================
                    if (version >= 6)
                    {
                        // The check below keeps only "ASC", "DESC" or an empty string. Any other
                        // stored text, for example "XYZ", is replaced by "", so the value is
                        // always one of those three afterwards.
                        string sqlOrderResultsComboBox = br.ReadString();
                        sqlOrderResults = sqlOrderResultsComboBox;
                        
                        //Extra kontroll, till följd av en strul vid utvecklingen som gjorde att textrutan (sqlOrderResults) innehöll ett kundnummer.
                        if (sqlOrderResultsComboBox != "ASC" && sqlOrderResults != "DESC" && sqlOrderResults != "") { sqlOrderResults = ""; }
                    }

// ======================== E-postinställningar ========================
                    if (version >= 7)
                    {
                        // The port is kept as a string, while the timeout is parsed to a short and
                        // checked for range near the end of the method.
                        emailSmptServer = br.ReadString();
                        emailPort = br.ReadString();
                        emailTimeOut = Convert.ToInt16(br.ReadString());
                        emailPickupDirectoryLocation = br.ReadString();
                        emailSpecifiedPickupDirectory = Convert.ToBoolean(br.ReadString());
                        emailFileName = br.ReadString();
                    }

// ======================== E-post Vänta & Max ========================
                    if (version >= 9)
                    {
                        // Files older than version 9 lack these fields. The range check further
                        // down still runs, so an out-of-range value held in memory is reset to 1.
                        emailWait = Convert.ToInt16(br.ReadString());
                        emailMax = Convert.ToInt16(br.ReadString());
                    }

// ======================== E-postinställningar ========================
                    if (version >= 16)
                    {
                        emailPreventSleepMode = Convert.ToBoolean(br.ReadString());
                    }

// ======================== E-postinställningar ========================
                    if (version >= 17)
                    {
                        // The username and password are stored as EnCryptString produced them in
                        // SaveSettings and are turned back with DeCryptString, so the two methods
                        // must remain inverses of each other.
                        emailUsername = DeCryptString(br.ReadString());
                        emailPassword = DeCryptString(br.ReadString());
                        emailSsl = Convert.ToBoolean(br.ReadString());
                    }

// ======================== Språk ========================
                    if (version >= 8)
                    {
                        // The language fields follow the email block in the stream even though
                        // they exist from version 8 on. Both reader and writer place them here,
                        // and the simplified file repeats them after its own tag.
                        cultureName = br.ReadString();
                        encodingCodePage = Convert.ToInt32(br.ReadString());
                    }

// ======================== Lista ========================
                    if (version >= 12)
                    {
                        // The list maximum is parsed as Int32, not Int16, unlike most other counts
                        // in this file.
                        intUpdateCurrentListMax = Convert.ToInt32(br.ReadString());
                    }

// ======================== Textdokument (text and fix text) ========================
                    if (version >= 18)
                    {
                        // The text-document name, path and date flag are present from version 18
                        // on.
                        saveFileNameTextDocument = br.ReadString();
                        saveFilePathTextDocument = br.ReadString();
                        saveFileDateTextDocument = Convert.ToBoolean(br.ReadString());
                    }

// ======================== Förvalda orter ========================
                    if (version >= 19)
                    {
                        // The city-suggestion flags are present from version 19 on.
                        customerSuggestCity = Convert.ToBoolean(br.ReadString());
                        customerAddCitiesCapital = Convert.ToBoolean(br.ReadString());
                        customerAddCities = Convert.ToBoolean(br.ReadString());
                    }
                    else
                    {
                        // Files before version 19 have no city block, so these flags get fixed
                        // defaults instead of keeping earlier values.
                        customerSuggestCity = true;
                        customerAddCitiesCapital = false;
                        customerAddCities = false;
                    }

// ======================== Förvalda länder ========================
                    if (version >= 20)
                    {
                        // This is the last field in the file, present from version 20 on.
                        customerSuggestCountry = Convert.ToBoolean(br.ReadString());
                    }
                    else
                    {
                        // Older files get suggestion turned on by default, as with the city
                        // suggestion above.
                        customerSuggestCountry = true;
                    }

// ======================== Felhantering ========================
                    if (emailTimeOut < 1 || emailTimeOut > 9999)
                    { emailTimeOut = 1; }
                    // Like the timeout check above, these checks reset any value outside 1..9999
                    // to 1: both 0 and 12000 become 1. They run for every version, including when
                    // the email fields were not read from this file.
                    if (emailWait < 1 || emailWait > 9999)
                    { emailWait = 1; }
                    if (emailMax < 1 || emailMax > 9999)
                    { emailMax = 1; }

                    // Closing the FileStream releases the file before returning, so a later save
                    // can open it with FileMode.Create.
                    load.Close();

                    // Puts back the title captured before ProcessStart.
                    this.Text = labelTextFormLoad; // Återställ text

                    return true;
                }

                catch (Exception error)
                {
                    // load is still null if the FileStream constructor itself threw. The inner
                    // catch absorbs the exception from calling Close on it.
                    try { load.Close(); }
                    catch (Exception) { }

                    // A missing file ends loading at once with false and no retry. ProcessStop
                    // still runs in the finally block.
                    if (error is FileNotFoundException)
                    {
                        return false;
                    }
                    else
                    {
                        // Any other failure is retried after sleeping timeBetweenSaveLoad
                        // milliseconds. This includes a locked file, a parse error, or an
                        // EndOfStreamException from a file shorter than its version implies.
                        System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
                    }
                }
                finally { ProcessStop(); }
                // Reached only after a caught failure other than a missing file, because success
                // and the missing-file case both return inside the try or catch.
                load_attempts++;
            }
            // All maxLoadAttempts passes have failed, so the title is put back and false is
            // returned.
            this.Text = labelTextFormLoad;
            return false;
        }


// ================= SaveSimplifiedSettings - Spara en förenklad version på globala variabler ============ 16/02-19 ==
        private bool SaveSimplifiedSettings()
        {
            // Writes only the version tag and the two language fields to EEset_Simple.bin, using
            // the same tag and string encoding as EEset.bin. Returns true on the first attempt
            // that finishes, and false after maxSaveAttempts failures.
            FileStream save = null;
            BinaryWriter bw;

            int save_attempts = 0;
            while (save_attempts < maxSaveAttempts)
            {
                try
                {
                    // FileMode.Create creates the file or truncates an existing one, so each
                    // attempt starts from an empty file.
                    save = new FileStream(binDirectory + @"EEset_Simple.bin", FileMode.Create); // Create file
                    bw = new BinaryWriter(save); // Create writer.

                    // This tag must stay in step with SaveSettings and with the length-based parse
                    // in LoadSettings. A tag such as "Settings100" has length 11 and would load as
                    // version 0.
                    bw.Write("Settings20");
                    
// ========================================================== Språk ==========================================================
                    bw.Write(cultureName);
                    // The code page is stored as text, like every other number here, so it can be
                    // read back with Convert.ToInt32(br.ReadString()).
                    bw.Write(encodingCodePage.ToString());
// ===========================================================================================================================

                    save.Close();

                    return true;
                }

                catch (Exception)
                {
                    // save may still be null if the FileStream constructor threw. The inner catch
                    // absorbs that.
                    try { save.Close(); }
                    catch (Exception) { }

                    // Waits timeBetweenSaveLoad milliseconds before the next attempt, for example
                    // so a file held by another handle can be released.
                    System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
                }
                save_attempts++;
            }
            // After the last failed attempt the stream is closed once more, and any exception from
            // a null stream is absorbed.
            try { save.Close(); }
            catch (Exception) { }

            return false;
        }


// =================== SaveSettings - Spara alla globala variabler ======================= 12/12-18 ==
        private bool SaveSettings()
        {
            // Writes all current settings fields to EEset.bin under the "Settings20" tag, in
            // exactly the order LoadSettings reads a version-20 file. It leaves out the price
            // group, terms, units, currency, VAT, country, title and numbering sections, which
            // LoadSettings reads only from version 14 and older. A file written here therefore
            // does not carry those values.
            string labelTextForm = this.Text;

            FileStream save = null;
            BinaryWriter bw;

            int save_attempts = 0;
            while (save_attempts < maxSaveAttempts)
            {
                try
                {
                    // FileMode.Create truncates any existing file as soon as it opens. An attempt
                    // that fails partway leaves a shortened file until a later attempt succeeds.
                    save = new FileStream(binDirectory + @"EEset.bin", FileMode.Create); // Create file
                    bw = new BinaryWriter(save); // Create writer.

                    // This tag must equal the highest version LoadSettings handles, because the
                    // loader reads each newer section only when the parsed version reaches that
                    // section's threshold. Raising it means adding matching version checks in the
                    // loader.
                    bw.Write("Settings20");

// ======================== Ritarea ========================
                    bw.Write(documentSize.Length.ToString());
                    // The count comes first, then pixel-per-cm, then one X/Y/Name triple per size,
                    // in the order LoadSettings reads them. ToString uses the current culture and
                    // may write a comma as the decimal separator; the loader turns it back into a
                    // dot.
                    bw.Write(floatPixelPerCm.ToString());

                    for (int i = 0; i < documentSize.Length; i++)
                    {
                        // X and Y were already clamped to 1..99 if they came from LoadSettings.
                        // Values set elsewhere are written unclamped and clamped on the next load.
                        bw.Write(documentSize[i].X.ToString());
                        bw.Write(documentSize[i].Y.ToString());
                        bw.Write(documentSize[i].Name);
                    }

// ======================== Form: Meddelanden ========================

                    bw.Write(boolMessageValidate.ToString());
                    bw.Write(boolMessageDelete.ToString());
                    bw.Write(boolMessageHelp.ToString());

// ======================== Layout på formen: Sök ========================
                    bw.Write(searchMaxResults.ToString()); // Maximalt antal

// ======================== Spara som bild ========================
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
                    // The document, print-date, document-date and offer fields are always written.
                    // LoadSettings reads them only from versions 2, 3 and 13 on, which a
                    // version-20 file always meets.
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

// ========================== Maths & Performance ==================
                    bw.Write(boolOptimizePerformance.ToString());
                    bw.Write(boolAdvancedSearchAuto.ToString());
                    bw.Write(boolAdvancedSearchOpen.ToString());
                    bw.Write(boolUnmarkNewAuto.ToString());
                    bw.Write(boolUnmarkNewDays.ToString());
                    bw.Write(intUnmarkNewDays.ToString());

                    // Written right after intUnmarkNewDays and before maxDropDown, matching the
                    // read order in LoadSettings.
                    bw.Write(boolIncludeAllSubstrings.ToString());

// ======================== Visning av valmöjligheter i ComboBox-rutor ==========================================================
                    bw.Write(maxDropDown.ToString());
                    bw.Write(fillCustomerComboBoxes.ToString());
                    bw.Write(customerSearchHistory.ToString());

// ========================= Insert & remind ========================
                    bw.Write(boolInsertDocumentAgreement.ToString());
                    bw.Write(boolInsertDocumentAgreementAsk.ToString());
                    bw.Write(boolInsertDocumentCancel.ToString());
                    bw.Write(boolInsertDocumentCancelAsk.ToString());

// ========================= PDF Settings =========================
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

// ========================= SQL ========================
                    bw.Write(sqlOrderResults);

// ========================= E-postinställningar ========================
                    bw.Write(emailSmptServer);
                    // The port is written as the raw string the settings hold. The timeout that
                    // follows has already been range-checked if it came through LoadSettings.
                    bw.Write(emailPort);
                    bw.Write(emailTimeOut.ToString());
                    bw.Write(emailPickupDirectoryLocation);
                    bw.Write(emailSpecifiedPickupDirectory.ToString());
                    bw.Write(emailFileName);

                    bw.Write(emailWait.ToString());
                    bw.Write(emailMax.ToString());
                    bw.Write(emailPreventSleepMode.ToString());
                    // The email credentials pass through EnCryptString here, and LoadSettings
                    // reverses this with DeCryptString.
                    bw.Write(EnCryptString(emailUsername));
                    bw.Write(EnCryptString(emailPassword));
                    bw.Write(emailSsl.ToString());

// ========================= Språk ========================
                    bw.Write(cultureName);
                    // The same two language fields are written to the simplified file by
                    // SaveSimplifiedSettings.
                    bw.Write(encodingCodePage.ToString());

// ========================= Lista ========================
                    bw.Write(intUpdateCurrentListMax.ToString());

// ========================= Textdokument (text and fix text) ========================
                    bw.Write(saveFileNameTextDocument);
                    bw.Write(saveFilePathTextDocument);
                    bw.Write(saveFileDateTextDocument.ToString());

// ====================== Förvalda orter ======================
                    bw.Write(customerSuggestCity.ToString());
                    bw.Write(customerAddCitiesCapital.ToString());
                    bw.Write(customerAddCities.ToString());
                    // This is the last field written. Any field added after it must also be read
                    // last in LoadSettings, under a new version check and with a raised tag.
                    bw.Write(customerSuggestCountry.ToString());

                    // Closing the FileStream flushes the written data to disk and releases the
                    // file.
                    save.Close();
                    this.Text = labelTextForm; // Återställ text

                    return true;
                }

                catch (Exception)
                {
                    // save may be null if the constructor threw, and the inner catch absorbs that.
                    try { save.Close(); }
                    catch (Exception) { }

                    // The saving notice is appended to the title captured at entry, not to the
                    // current title, so repeated failures show the suffix only once.
                    this.Text = labelTextForm + " (Sparar Inställningar...)";

                    // Waits timeBetweenSaveLoad milliseconds before reopening the file.
                    System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
                }
                save_attempts++;
            }
            // All maxSaveAttempts attempts have failed. The stream is closed once more, and the
            // title loses the saving notice before false is returned.
            try { save.Close(); }
            catch (Exception) { }
            this.Text = labelTextForm;
            return false;
        }
    }
}
