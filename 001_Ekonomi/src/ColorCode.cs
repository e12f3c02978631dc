/*
 * Saves the form's program settings to binary files in binDirectory and loads them back. Each
 * value is stored as a length-prefixed string by BinaryWriter and parsed again with Convert.
 * LoadSettings reads EEset.bin, takes the version number from the header string, and reads only
 * the blocks that version contains, so older files still load. Fields a file does not contain keep
 * their in-memory values, except a few customer flags that get fixed defaults. SaveSettings always
 * writes the version 20 layout in the exact order LoadSettings reads it, and
 * SaveSimplifiedSettings writes only the culture name and code page to a separate file. All three
 * methods retry failed attempts after a pause of timeBetweenSaveLoad, and report success as a
 * bool.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
{
    // * CLASSES
    public partial class ColorCode : Form
    {
        /// <summary>
        /// Fills the settings fields from EEset.bin and returns true after a complete read. It
        /// returns false at once if the file does not exist. Any other exception (a locked file, a
        /// truncated stream, a value Convert cannot parse) leads to a retry, and false after
        /// maxLoadAttempts failed passes. A failed pass can leave some fields already overwritten,
        /// because each field is assigned as soon as it is read.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadSettings() // Laddar In Inställningar
        {
            // Assigned before the file is opened, whatever the outcome of loading.
            localIpAddress = GetInformationIpAddress();

            // The window title is captured so it can be put back. ProcessStart is called once
            // before the loop, while ProcessStop in the finally block runs after every pass,
            // including the pass that returns.
            String tempFormText = Text;
            ProcessStart();
            FileStream FS = null;
            int tryCounting = 0;
            // Each pass reopens the file and reads it from the start. A failed pass closes the
            // stream, sleeps and tries again until maxLoadAttempts passes have been used.
            for (; tryCounting < maxLoadAttempts; tryCounting++)
            {
                try
                {
                    // Opened read-only. A missing file raises FileNotFoundException, which the
                    // catch below turns into an immediate false without retrying.
                    FS = new FileStream(binDirectory + @"EEset.bin", FileMode.Open, FileAccess.Read);
                    BinaryReader BR;
                    // Varibeln används för att avgöra vilken typ av inladdning som ska göras
                    short versionCounter;
                    BR = new BinaryReader(FS);
                    string setting;
                    {
                        // Läser In Inställningarnas Version
                        setting = BR.ReadString();
                    }
                    // A header of any other length leaves the version at 0, which selects the
                    // oldest layout, where every legacy block is read.
                    versionCounter = 0;
                    {
                        // Kollar I Inställningarnas Version
                        if (setting.Length == @"Settings1".Length)
                        {
                            // For a nine-character header such as "Settings1", the ninth character
                            // is the version, here 1. A non-digit there makes Convert throw, and
                            // the attempt fails.
                            versionCounter = Convert.ToInt16(setting.Substring(8, 1));
                        }
                        else if (setting.Length == @"Settings20".Length)
                        {
                            // For a ten-character header such as "Settings20", the last two
                            // characters give the version, here 20.
                            versionCounter = Convert.ToInt16(setting.Substring(8, 2));
                        }
                    }

                    // Läser in värden till och med version 14
                    if (versionCounter <= 14)
                    {
                        try
                        {
                            priceGroup = null;
                        }
                        catch { }
                        // There are always five price groups. Each object is created before its
                        // name is read, so no element is left null, and the file stores only the
                        // names in array order.
                        priceGroup = new PriceGroup[5];
                        for (int i = 0; i < priceGroup.Length; i++) { priceGroup[i] = new PriceGroup(); }
                        // Läs in Prisgrupp Namn
                        for (int i = 0; i < priceGroup.Length; i++)
                        {
                            priceGroup[i].Name = BR.ReadString();
                        }
                    }

                    // * DOCUMENT SIZE
                    {
                        // Läs in Antal Formatstorlekar
                        Int16 counter = Convert.ToInt16(BR.ReadString());
                        // The count and floatPixelPerCm are parsed with Convert; floatPixelPerCm and the
                        // sizes take either a decimal comma or a decimal point, whichever culture wrote
                        // them.
                        floatPixelPerCm = Convert.ToSingle(BR.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        try
                        {
                            documentSize = null;
                        }
                        catch { }
                        // The count read above sizes the array. Zero gives an empty array and
                        // skips the loop. A negative count makes the allocation throw, which fails
                        // the attempt like any other read error.
                        documentSize = new DocumentSize[counter];
                        for (int i = 0; i < documentSize.Length; i++) { documentSize[i] = new DocumentSize(); }
                        for (int i = 0; i < counter; i++)
                        {
                            // Läs in Formatstorleksspecifikationer
                            double x = Convert.ToSingle(BR.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                            // Each dimension is parsed as a float and then widened to double, so a
                            // stored 2.1 comes back as about 2.0999999046 rather than exactly 2.1.
                            documentSize[i].X = x;
                            double y = Convert.ToSingle(BR.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                            documentSize[i].Y = y;
                            // The name follows its two dimensions; SaveSettings writes X, Y and
                            // Name in that same order.
                            documentSize[i].Name = BR.ReadString();

                            // Check formatstorlek
                            if (documentSize[i].X > 99.0)
                                documentSize[i].X = 99.0;
                            // Together with the check above, this keeps X within 1 to 99: for
                            // example, 150 becomes 99 and 0.5 becomes 1. The two checks below hold
                            // Y to the same range.
                            if (documentSize[i].X < 1.0)
                                documentSize[i].X = 1.0;
                            if (documentSize[i].Y > 99.0)
                                documentSize[i].Y = 99.0;
                            if (documentSize[i].Y < 1.0)
                                documentSize[i].Y = 1.0;
                        }
                    }

                    // Läser in värden till och med version 14
                    if (versionCounter <= 14)
                    {
                        // * TERMS
                        Int16 counter = Convert.ToInt16(BR.ReadString());
                        // Terms, units, VAT, countries, titles, numbering and discounts are read
                        // only from files of version 14 or lower. SaveSettings does not write
                        // them, so for newer files these fields keep whatever values they already
                        // hold.
                        try
                        {
                            term = null;
                        }
                        catch { }
                        term = new Terms[counter];
                        for (int i = 0; i < term.Length; i++) { term[i] = new Terms(); }
                        for (Int16 i = 0; i < counter; i++)
                        {
                            term[i].Name = BR.ReadString();
                            // Days is parsed as a 16-bit integer, so text outside -32768 to 32767
                            // throws and fails the attempt.
                            term[i].Days = Convert.ToInt16(BR.ReadString());
                        }
                    }
                    if (versionCounter <= 14)
                    {
                        // * UNITS
                        Int16 counter = Convert.ToInt16(BR.ReadString());
                        try
                        {
                            unit = null;
                        }
                        catch { }
                        unit = new Units[counter];
                        for (int i = 0; i < unit.Length; i++) { unit[i] = new Units(); }
                        for (Int16 i = 0; i < counter; i++)
                        {
                            // Each unit is stored as two strings, name then abbreviation.
                            unit[i].Name = BR.ReadString();
                            unit[i].Abbreviation = BR.ReadString();
                        }
                    }

                    // Läser in valuta ENDAST till och med version 13
                    if (versionCounter <= 13)
                    {
                        // * CURRENCY
                        Int16 counter = Convert.ToInt16(BR.ReadString());
                        try
                        {
                            currency = null;
                        }
                        catch { }
                        // Currencies appear only in files up to version 13. Each record is twelve
                        // strings, plus the later fields gated by version below.
                        currency = new Currencies[counter];
                        for (int i = 0; i < currency.Length; i++) { currency[i] = new Currencies(); }
                        for (int i = 0; i < counter; i++)
                        {
                            currency[i].International = BR.ReadString();
                            currency[i].Name = BR.ReadString();
                            currency[i].Abbreviation = BR.ReadString();
                            currency[i].Suffix = Convert.ToBoolean(BR.ReadString());
                            currency[i].Decimals = Convert.ToInt16(BR.ReadString());
                            currency[i].Round = Convert.ToDouble(BR.ReadString());
                            currency[i].Divider = Convert.ToBoolean(BR.ReadString());
                            currency[i].StringDivider = BR.ReadString();
                            currency[i].UseInternational = Convert.ToBoolean(BR.ReadString());
                            currency[i].UseAbbreviation = Convert.ToBoolean(BR.ReadString());
                            currency[i].Ignore = Convert.ToDouble(BR.ReadString());
                            currency[i].Redebit = Convert.ToDouble(BR.ReadString());
                            // Versions 10 to 13 also carry RoundUp and RoundDown, and versions 11
                            // to 13 carry Default; a version 12 file, for example, reads all
                            // three. In older files the skipped fields keep the values a new
                            // Currencies object starts with.
                            if (versionCounter >= 10)
                            {
                                currency[i].RoundUp = Convert.ToBoolean(BR.ReadString());
                                currency[i].RoundDown = Convert.ToBoolean(BR.ReadString());
                            }
                            if (versionCounter >= 11)
                            {
                                currency[i].Default = Convert.ToBoolean(BR.ReadString());
                            }
                        }
                    }

                    // Läser in värden till och med version 14
                    if (versionCounter <= 14)
                    {
                        // * VAT
                        Int16 counter = Convert.ToInt16(BR.ReadString());
                        try
                        {
                            vat = null;
                        }
                        catch { }
                        vat = new Vats[counter];
                        for (int i = 0; i < vat.Length; i++) { vat[i] = new Vats(); }
                        for (int i = 0; i < counter; i++)
                        {
                            vat[i].Name = BR.ReadString();
                            // Percentage is parsed as a float with the current culture, like the
                            // currency numbers.
                            vat[i].Percentage = Convert.ToSingle(BR.ReadString());
                        }
                    }
                    if (versionCounter <= 14)
                    {
                        // * COUNTRIES
                        Int16 counter = Convert.ToInt16(BR.ReadString());
                        try
                        {
                            country = null;
                        }
                        catch { }
                        country = new Countries[counter];
                        for (int i = 0; i < country.Length; i++) { country[i] = new Countries(); }
                        for (int i = 0; i < counter; i++)
                        {
                            // Each country stores its name and a currency text, both read as plain
                            // strings.
                            country[i].Name = BR.ReadString();
                            country[i].Currency = BR.ReadString();
                        }
                    }
                    if (versionCounter <= 14)
                    {
                        // * TITLES
                        Int16 counter = Convert.ToInt16(BR.ReadString());
                        try
                        {
                            title = null;
                        }
                        catch { }
                        title = new Titles[counter];
                        for (int i = 0; i < title.Length; i++) { title[i] = new Titles(); }
                        for (int i = 0; i < counter; i++)
                        {
                            title[i].Name = BR.ReadString();
                        }
                    }

                    // * MESSAGES
                    boolMessageValidate = Convert.ToBoolean(BR.ReadString());
                    // The message, search and save blocks are read for every version, so they
                    // always sit right after whichever legacy blocks the version contains.
                    boolMessageDelete = Convert.ToBoolean(BR.ReadString());
                    boolMessageHelp = Convert.ToBoolean(BR.ReadString());

                    // * SEARCH
                    searchMaxResults = Convert.ToInt16(BR.ReadString());

                    // * NUMBERS
                    // Läser in värden till och med version 14
                    if (versionCounter <= 14)
                    {
                        // Start values and increments for the numbering series. Together with the
                        // OCR and reminder settings that follow, they are read only up to version
                        // 14, as 32-bit or 16-bit integers and booleans parsed from text.
                        minimumOrderNumber = Convert.ToInt32(BR.ReadString()); // Läs in
                        separateOrderNumber = Convert.ToBoolean(BR.ReadString()); // Läs in
                        increamentOrderNumber = Convert.ToInt32(BR.ReadString()); // Läs in
                        minimumTicketNumber = Convert.ToInt32(BR.ReadString()); // Läs in
                        increamentTicketNumber = Convert.ToInt32(BR.ReadString()); // Läs in
                        minimumAgreementNumber = Convert.ToInt32(BR.ReadString()); // Läs in
                        increamentAgreementNumber = Convert.ToInt32(BR.ReadString()); // Läs in
                        minimumCustomerNumber = Convert.ToInt32(BR.ReadString()); // Läs in
                        increamentCustomerNumber = Convert.ToInt32(BR.ReadString()); // Läs in
                        generateCustomerNumber = Convert.ToBoolean(BR.ReadString()); // Läs in
                        minimumBillNumber = Convert.ToInt32(BR.ReadString()); // Läs in
                        increamentBillNumber = Convert.ToInt32(BR.ReadString()); // Läs in
                        minimumCreditBillNumber = Convert.ToInt32(BR.ReadString()); // Läs in
                        increamentCreditBillNumber = Convert.ToInt32(BR.ReadString()); // Läs in
                        minimumFeeNumber = Convert.ToInt32(BR.ReadString()); // Läs in
                        increamentFeeNumber = Convert.ToInt32(BR.ReadString()); // Läs in

                        // * NUMBERS OCR
                        ocrUse = Convert.ToBoolean(BR.ReadString()); // Läs in
                        ocrCustomerNumber = Convert.ToBoolean(BR.ReadString()); // Läs in
                        ocrBillNumber = Convert.ToBoolean(BR.ReadString()); // Läs in
                        ocrOrganisationNumber = Convert.ToBoolean(BR.ReadString()); // Läs in
                        ocrCustomerNumberOrder = Convert.ToInt16(BR.ReadString()); // Läs in
                        ocrBillNumberOrder = Convert.ToInt16(BR.ReadString()); // Läs in
                        ocrOrganisationNumberOrder = Convert.ToInt16(BR.ReadString()); // Läs in
                        maximumOcrNumber = Convert.ToInt16(BR.ReadString()); // Läs in
                        minimumOcrNumber = Convert.ToInt16(BR.ReadString()); // Läs in
                        // Kept as raw text, not parsed.
                        fillOcrNumber = BR.ReadString(); // Läs in

                        // * REMIND
                        maxBillRemind = Convert.ToInt16(BR.ReadString());
                        feeBillRemind = Convert.ToInt16(BR.ReadString());
                        maxOneBillRemind = Convert.ToBoolean(BR.ReadString());

                        // These three rebill and fee-description values share the version 14 gate
                        // with the numbering block.
                        boolRebillRees = Convert.ToBoolean(BR.ReadString());
                        boolUpdateFeeDescription = Convert.ToBoolean(BR.ReadString());
                        strUpdateFeeDescription = BR.ReadString();
                    }

                    // Läser in värden till och med version 14
                    if (versionCounter <= 14)
                    {
                        // * DISCOUNT
                        Int16 counter = Convert.ToInt16(BR.ReadString());
                        try
                        {
                            standardDiscount = null;
                        }
                        catch { }
                        standardDiscount = new StandardDiscounts[counter];
                        for (int i = 0; i < standardDiscount.Length; i++) { standardDiscount[i] = new StandardDiscounts(); }
                        for (int i = 0; i < counter; i++)
                        {
                            // Discounts store only a percentage each, parsed as a float with the
                            // current culture.
                            standardDiscount[i].Percent = Convert.ToSingle(BR.ReadString());
                        }
                    }

                    // * SAVE
                    saveFileAuto = Convert.ToBoolean(BR.ReadString());
                    // Resolution and bit depth are 16-bit integers; an out-of-range value throws
                    // and fails the attempt.
                    saveFileResolution = Convert.ToInt16(BR.ReadString());
                    saveFileBit = Convert.ToInt16(BR.ReadString());
                    saveFileFormat = BR.ReadString();
                    saveFileTransparent = Convert.ToBoolean(BR.ReadString());

                    saveFileNameBill = BR.ReadString();
                    saveFileNameBillRemind = BR.ReadString();
                    saveFileNameCreditBill = BR.ReadString();

                    saveFilePathBill = BR.ReadString();
                    saveFilePathBillRemind = BR.ReadString();
                    saveFilePathCreditBill = BR.ReadString();

                    // Names and paths for the three document kinds exist from version 2 on. A
                    // version 1 file leaves these fields unchanged.
                    if (versionCounter >= 2)
                    {
                        saveFileNameDocumentCustomer = BR.ReadString();
                        saveFileNameDocumentAgreement = BR.ReadString();
                        saveFileNameDocumentCancel = BR.ReadString();

                        saveFilePathDocumentCustomer = BR.ReadString();
                        saveFilePathDocumentAgreement = BR.ReadString();
                        saveFilePathDocumentCancel = BR.ReadString();
                    }

                    // From version 3 on, twelve flags follow: a print-date and a document-date
                    // switch for each of six document kinds, in the same order SaveSettings writes
                    // them.
                    if (versionCounter >= 3)
                    {
                        saveFileBillPrintDate = Convert.ToBoolean(BR.ReadString());
                        saveFileBillRemindPrintDate = Convert.ToBoolean(BR.ReadString());
                        saveFileCreditBillPrintDate = Convert.ToBoolean(BR.ReadString());

                        saveFileDocumentCustomerPrintDate = Convert.ToBoolean(BR.ReadString());
                        saveFileDocumentAgreementPrintDate = Convert.ToBoolean(BR.ReadString());
                        saveFileDocumentCancelPrintDate = Convert.ToBoolean(BR.ReadString());

                        saveFileBillDocumentDate = Convert.ToBoolean(BR.ReadString());
                        saveFileBillRemindDocumentDate = Convert.ToBoolean(BR.ReadString());
                        saveFileCreditBillDocumentDate = Convert.ToBoolean(BR.ReadString());

                        saveFileDocumentCustomerDocumentDate = Convert.ToBoolean(BR.ReadString());
                        saveFileDocumentAgreementDocumentDate = Convert.ToBoolean(BR.ReadString());
                        saveFileDocumentCancelDocumentDate = Convert.ToBoolean(BR.ReadString());
                    }

                    // Läser in värden från och med version 13
                    if (versionCounter >= 13)
                    {
                        // Added at version 13. In SaveSettings these four values come right after
                        // the twelve date flags, matching this position.
                        saveFileNameOffer = BR.ReadString();

                        saveFilePathOffer = BR.ReadString();

                        saveFileOfferPrintDate = Convert.ToBoolean(BR.ReadString());
                        saveFileOfferDocumentDate = Convert.ToBoolean(BR.ReadString());
                    }

                    // * OPTIMIZE
                    boolOptimizePerformance = Convert.ToBoolean(BR.ReadString());

                    // * ADVANCED SEARCH
                    boolAdvancedSearchAuto = Convert.ToBoolean(BR.ReadString());
                    boolAdvancedSearchOpen = Convert.ToBoolean(BR.ReadString());

                    // Unmark is new
                    boolUnmarkNewAuto = Convert.ToBoolean(BR.ReadString());
                    boolUnmarkNewDays = Convert.ToBoolean(BR.ReadString());
                    // A 16-bit day count.
                    intUnmarkNewDays = Convert.ToInt16(BR.ReadString());

                    // Present only from version 4 on. SaveSettings writes it right after the
                    // unmark block, which is where it is read here.
                    if (versionCounter >= 4)
                    {
                        boolIncludeAllSubstrings = Convert.ToBoolean(BR.ReadString());
                    }

                    // Array Sizes
                    maxDropDown = Convert.ToInt16(BR.ReadString());
                    fillCustomerComboBoxes = Convert.ToBoolean(BR.ReadString());
                    // The drop-down size, fill flag and search history length are read for every
                    // version.
                    customerSearchHistory = Convert.ToInt16(BR.ReadString());

                    // Rebill insert document
                    if (versionCounter >= 3)
                    {
                        // This block shares the version 3 gate with the date flags but sits later
                        // in the stream. The position in the layout, not the gate, decides when it
                        // is read.
                        boolInsertDocumentAgreement = Convert.ToBoolean(BR.ReadString());
                        boolInsertDocumentAgreementAsk = Convert.ToBoolean(BR.ReadString());
                        boolInsertDocumentCancel = Convert.ToBoolean(BR.ReadString());
                        boolInsertDocumentCancelAsk = Convert.ToBoolean(BR.ReadString());
                    }

                    // Läser in värden från och med version 4
                    if (versionCounter >= 4)
                    {
                        // PDF
                        pdfTitle = BR.ReadString();
                        pdfAuthor = BR.ReadString();
                        pdfSubject = BR.ReadString();
                        pdfKeywords = BR.ReadString();

                        // Six per-document security switches follow, then two strings and nine
                        // permission flags, all present from version 4 on.
                        pdfSecurityBill = Convert.ToBoolean(BR.ReadString());
                        pdfSecurityBillRemind = Convert.ToBoolean(BR.ReadString());
                        pdfSecurityCreditBill = Convert.ToBoolean(BR.ReadString());
                        pdfSecurityDocumentAgreement = Convert.ToBoolean(BR.ReadString());
                        pdfSecurityDocumentCustomer = Convert.ToBoolean(BR.ReadString());
                        pdfSecurityDocumentCancel = Convert.ToBoolean(BR.ReadString());

                        pdfUserPassword = BR.ReadString();
                        pdfOwnerPassword = BR.ReadString();

                        pdfEncrypted40Bit = Convert.ToBoolean(BR.ReadString());
                        pdfPermitAccessibilityExtractContent = Convert.ToBoolean(BR.ReadString());
                        pdfPermitAnnotations = Convert.ToBoolean(BR.ReadString());
                        pdfPermitAssembleDocument = Convert.ToBoolean(BR.ReadString());
                        pdfPermitExtractContent = Convert.ToBoolean(BR.ReadString());
                        pdfPermitFormsFill = Convert.ToBoolean(BR.ReadString());
                        pdfPermitFullQualityPrint = Convert.ToBoolean(BR.ReadString());
                        pdfPermitModifyDocument = Convert.ToBoolean(BR.ReadString());
                        pdfPermitPrint = Convert.ToBoolean(BR.ReadString());
                    }

                    // Läser in värden från och med version 6
                    if (versionCounter >= 6)
                    {
                        // Search
                        var sortBy = BR.ReadString();
                        // Only the exact strings "ASC", "DESC" or an empty string are kept;
                        // anything else, including lower-case "asc", becomes an empty string.
                        // sqlOrderResults already equals sortBy at this point, so the test checks
                        // a single value.
                        sqlOrderResults = sortBy;
                        if (sortBy != "ASC" && sqlOrderResults != "DESC" && sqlOrderResults != "")
                        {
                            sqlOrderResults = "";
                        }
                    }

                    // Läser in värden från och med version 7
                    if (versionCounter >= 7)
                    {
                        // Email
                        emailSmptServer = BR.ReadString();
                        // The port stays as text, while the timeout is parsed to a 16-bit integer
                        // and range-checked after all blocks are read.
                        emailPort = BR.ReadString();
                        emailTimeOut = Convert.ToInt16(BR.ReadString());
                        emailPickupDirectoryLocation = BR.ReadString();
                        emailSpecifiedPickupDirectory = Convert.ToBoolean(BR.ReadString());
                        emailFileName = BR.ReadString();
                    }

                    // Läser in värden från och med version 9
                    if (versionCounter >= 9)
                    {
                        // Email
                        emailWait = Convert.ToInt16(BR.ReadString());
                        // Wait and max are added from version 9 on; older files keep the current
                        // values, which are still range-checked below.
                        emailMax = Convert.ToInt16(BR.ReadString());
                    }

                    // Läser in värden från och med version 16
                    if (versionCounter >= 16)
                    {
                        // Email
                        emailPreventSleepMode = Convert.ToBoolean(BR.ReadString());
                    }

                    // Läser in värden från och med version 17
                    if (versionCounter >= 17)
                    {
                        // Email
                        emailUsername = DeCryptString(BR.ReadString());
                        // User name and password pass through DeCryptString here and through
                        // EnCryptString in SaveSettings; the two calls have to stay paired.
                        emailPassword = DeCryptString(BR.ReadString());
                        emailSsl = Convert.ToBoolean(BR.ReadString());
                    }

                    // Läser in värden från och med version 8
                    if (versionCounter >= 8)
                    {
                        // Culture name and code page, present from version 8 on.
                        // SaveSimplifiedSettings writes the same two values to its own file.
                        cultureName = BR.ReadString(); // Läs in
                        encodingCodePage = Convert.ToInt32(BR.ReadString()); // Läs in
                    }

                    // Läser in värden från och med version 12
                    if (versionCounter >= 12)
                    {
                        // Added at version 12, read as a 32-bit integer.
                        intUpdateCurrentListMax = Convert.ToInt32(BR.ReadString()); // Läs in
                    }

                    // Läser in värden från och med version 18
                    if (versionCounter >= 18)
                    {
                        saveFileNameTextDocument = BR.ReadString();
                        saveFilePathTextDocument = BR.ReadString();
                        // Text document name, path and date flag, present from version 18 on.
                        saveFileDateTextDocument = Convert.ToBoolean(BR.ReadString());
                    }

                    // Läser in värden från och med version 19
                    if (versionCounter >= 19)
                    {
                        // Customer
                        customerSuggestCity = Convert.ToBoolean(BR.ReadString());
                        customerAddCitiesCapital = Convert.ToBoolean(BR.ReadString());
                        customerAddCities = Convert.ToBoolean(BR.ReadString());
                    }
                    else
                    {
                        // Customer
                        customerSuggestCity = true;
                        // Files older than version 19 get these fixed defaults instead of keeping
                        // in-memory values: suggest city on, both add-city options off.
                        customerAddCitiesCapital = false;
                        customerAddCities = false;
                    }

                    // Läser in värden från och med version 20
                    if (versionCounter >= 20)
                    {
                        // Customer
                        customerSuggestCountry = Convert.ToBoolean(BR.ReadString());
                    }
                    else
                    {
                        // Customer
                        customerSuggestCountry = true;
                    }

                    // Timeout settings
                    if (emailTimeOut < 1 || emailTimeOut > 9999)
                        emailTimeOut = 1;
                    // Out-of-range timing values are reset to 1, not clamped to the nearest bound;
                    // for example, 0 and 10000 both become 1. These checks run for every version,
                    // so values an old file never supplied are checked too.
                    if (emailWait < 1 || emailWait > 9999)
                        emailWait = 1;
                    if (emailMax < 1 || emailMax > 9999)
                        emailMax = 1;

                    // Reached only after every field for the detected version has parsed.
                    FS.Close();

                    Text = tempFormText;
                    return true;
                }
                catch (Exception Ex)
                {
                    try
                    {
                        // FS is still null if the constructor threw. The resulting exception is
                        // swallowed here, along with any close failure.
                        FS.Close();
                    }
                    catch { }
                    // A missing file ends the method without retrying; the finally block still
                    // runs ProcessStop.
                    if (Ex is FileNotFoundException)
                    {
                        return false;
                    }
                    else
                    {
                        // Any other exception, such as a locked file or a parse error, pauses
                        // before the next pass reads the file again from the beginning.
                        Thread.Sleep((int)timeBetweenSaveLoad);
                    }
                }
                finally
                {
                    ProcessStop();
                }
            }
            // Reached only after every attempt failed with something other than a missing file.
            Text = tempFormText;
            return false;
        }

        /// <summary>
        /// Writes the version header plus culture name and code page to EEset_Simple.bin, with the
        /// same retry-and-pause pattern as SaveSettings. Returns true after the first complete
        /// write, or false after maxSaveAttempts failures.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveSimplifiedSettings() // Sparar Enklare Inställningar
        {
            FileStream FS = null;
            int tryCounting = 0;
            for (; tryCounting < maxSaveAttempts; tryCounting++)
            {
                try
                {
                    // Filstream FileStream Path FileMode
                    FS = new FileStream(binDirectory + @"EEset_Simple.bin", FileMode.Create);
                    BinaryWriter BW;
                    BW = new BinaryWriter(FS);
                    {
                        // The same header as the main settings file, so both files carry version
                        // 20.
                        BW.Write(@"Settings20");
                    }
                    {
                        // * CULTURE
                        BW.Write(cultureName);
                        // The code page is stored as text, the form in which LoadSettings reads
                        // encodingCodePage from the main file.
                        BW.Write(encodingCodePage.ToString());
                    }
                    // Close
                    FS.Close();
                    return true;
                }
                catch (Exception Ex)
                {
                    try
                    {
                        FS.Close();
                    }
                    catch { }
                    // Every exception, including the file being in use, waits before the next
                    // attempt; no exception type ends the loop early.
                    Thread.Sleep((int)timeBetweenSaveLoad);
                }
            }
            try
            {
                // After the last failure FS may be null or already closed; either exception is
                // swallowed.
                FS.Close();
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Writes every current setting to EEset.bin in the version 20 layout, with no version
        /// branches. Price groups, terms, units, currencies, VAT, countries, titles, numbering and
        /// discounts are not written. LoadSettings reads strictly in sequence, so adding, removing
        /// or moving a write here without the matching change there shifts every later value.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveSettings() // Sparar Inställningar
        {
            String tempFormText = Text;
            FileStream FS = null;
            int tryCounting = 0;
            for (; tryCounting < maxSaveAttempts; tryCounting++)
            {
                try
                {
                    // Filstream FileStream Path FileMode
                    FS = new FileStream(binDirectory + @"EEset.bin", FileMode.Create);
                    BinaryWriter BW;
                    BW = new BinaryWriter(FS);
                    {
                        // LoadSettings takes version 20 from this ten-character header, and that
                        // selects every gated block written below.
                        BW.Write(@"Settings20");
                    }
                    {
                        // * DOCUMENT SIZE
                        BW.Write(documentSize.Length.ToString());
                        // ToString uses the current culture and may produce a decimal comma; the
                        // loader accepts either separator.
                        BW.Write(floatPixelPerCm.ToString());
                        // After the count, each size is written as X, Y, Name, the order
                        // LoadSettings expects.
                        for (int i = 0; i < documentSize.Length; i++)
                        {
                            BW.Write(documentSize[i].X.ToString());
                            BW.Write(documentSize[i].Y.ToString());
                            BW.Write(documentSize[i].Name);
                        }
                    }
                    {
                        // * MESSAGES
                        BW.Write(boolMessageValidate.ToString());
                        BW.Write(boolMessageDelete.ToString());
                        BW.Write(boolMessageHelp.ToString());
                    }
                    {
                        // * SEARCH
                        BW.Write(searchMaxResults.ToString());
                    }
                    {
                        // * SAVE
                        BW.Write(saveFileAuto.ToString());
                        BW.Write(saveFileResolution.ToString());
                        BW.Write(saveFileBit.ToString());
                        BW.Write(saveFileFormat);
                        BW.Write(saveFileTransparent.ToString());

                        BW.Write(saveFileNameBill);
                        BW.Write(saveFileNameBillRemind);
                        BW.Write(saveFileNameCreditBill);

                        BW.Write(saveFilePathBill);
                        BW.Write(saveFilePathBillRemind);
                        BW.Write(saveFilePathCreditBill);

                        // Written here, right after the bill paths, where LoadSettings reads them
                        // under its version 2 gate.
                        BW.Write(saveFileNameDocumentCustomer);
                        BW.Write(saveFileNameDocumentAgreement);
                        BW.Write(saveFileNameDocumentCancel);

                        BW.Write(saveFilePathDocumentCustomer);
                        BW.Write(saveFilePathDocumentAgreement);
                        BW.Write(saveFilePathDocumentCancel);

                        // Twelve date flags, read back under the version 3 gate.
                        BW.Write(saveFileBillPrintDate.ToString());
                        BW.Write(saveFileBillRemindPrintDate.ToString());
                        BW.Write(saveFileCreditBillPrintDate.ToString());

                        BW.Write(saveFileDocumentCustomerPrintDate.ToString());
                        BW.Write(saveFileDocumentAgreementPrintDate.ToString());
                        BW.Write(saveFileDocumentCancelPrintDate.ToString());

                        BW.Write(saveFileBillDocumentDate.ToString());
                        BW.Write(saveFileBillRemindDocumentDate.ToString());
                        BW.Write(saveFileCreditBillDocumentDate.ToString());

                        BW.Write(saveFileDocumentCustomerDocumentDate.ToString());
                        BW.Write(saveFileDocumentAgreementDocumentDate.ToString());
                        BW.Write(saveFileDocumentCancelDocumentDate.ToString());

                        // Offer settings, read back under the version 13 gate.
                        BW.Write(saveFileNameOffer);
                        BW.Write(saveFilePathOffer);
                        BW.Write(saveFileOfferPrintDate.ToString());
                        BW.Write(saveFileOfferDocumentDate.ToString());

                        // Optimize
                        BW.Write(boolOptimizePerformance.ToString());

                        // Advanced Search
                        BW.Write(boolAdvancedSearchAuto.ToString());
                        BW.Write(boolAdvancedSearchOpen.ToString());

                        // Unmark is new
                        BW.Write(boolUnmarkNewAuto.ToString());
                        BW.Write(boolUnmarkNewDays.ToString());
                        BW.Write(intUnmarkNewDays.ToString());

                        // Search
                        BW.Write(boolIncludeAllSubstrings.ToString());

                        // Array Sizes
                        BW.Write(maxDropDown.ToString());
                        // Booleans are written through ToString as "True" or "False", which
                        // Convert.ToBoolean parses back.
                        BW.Write(fillCustomerComboBoxes.ToString());
                        BW.Write(customerSearchHistory.ToString());

                        // Rebill insert document
                        BW.Write(boolInsertDocumentAgreement.ToString());
                        BW.Write(boolInsertDocumentAgreementAsk.ToString());
                        BW.Write(boolInsertDocumentCancel.ToString());
                        BW.Write(boolInsertDocumentCancelAsk.ToString());

                        // PDF
                        BW.Write(pdfTitle);
                        BW.Write(pdfAuthor);
                        BW.Write(pdfSubject);
                        BW.Write(pdfKeywords);

                        BW.Write(pdfSecurityBill.ToString());
                        BW.Write(pdfSecurityBillRemind.ToString());
                        BW.Write(pdfSecurityCreditBill.ToString());
                        BW.Write(pdfSecurityDocumentAgreement.ToString());
                        BW.Write(pdfSecurityDocumentCustomer.ToString());
                        BW.Write(pdfSecurityDocumentCancel.ToString());

                        // The two PDF passwords are written as the strings they hold, in the
                        // position LoadSettings reads them under its version 4 gate.
                        BW.Write(pdfUserPassword);
                        BW.Write(pdfOwnerPassword);

                        BW.Write(pdfEncrypted40Bit.ToString());
                        BW.Write(pdfPermitAccessibilityExtractContent.ToString());
                        BW.Write(pdfPermitAnnotations.ToString());
                        BW.Write(pdfPermitAssembleDocument.ToString());
                        BW.Write(pdfPermitExtractContent.ToString());
                        BW.Write(pdfPermitFormsFill.ToString());
                        BW.Write(pdfPermitFullQualityPrint.ToString());
                        BW.Write(pdfPermitModifyDocument.ToString());
                        BW.Write(pdfPermitPrint.ToString());

                        // Search
                        BW.Write(sqlOrderResults);

                        // Email
                        BW.Write(emailSmptServer);
                        // The email fields follow the order of LoadSettings' version 7, 9, 16 and
                        // 17 blocks, with wait and max after the file name.
                        BW.Write(emailPort);
                        BW.Write(emailTimeOut.ToString());
                        BW.Write(emailPickupDirectoryLocation);
                        BW.Write(emailSpecifiedPickupDirectory.ToString());
                        BW.Write(emailFileName);
                        BW.Write(emailWait.ToString());
                        BW.Write(emailMax.ToString());
                        BW.Write(emailPreventSleepMode.ToString());
                        // EnCryptString here is paired with DeCryptString in LoadSettings.
                        BW.Write(EnCryptString(emailUsername));
                        BW.Write(EnCryptString(emailPassword));
                        BW.Write(emailSsl.ToString());

                        // Culture Settings
                        BW.Write(cultureName);
                        // Culture values are followed by the list limit, which LoadSettings reads
                        // under version 12.
                        BW.Write(encodingCodePage.ToString());

                        // Limits
                        BW.Write(intUpdateCurrentListMax.ToString());

                        // Text document settings (version 18), then the customer flags (19) and
                        // the suggest-country flag (20), close the stream.
                        BW.Write(saveFileNameTextDocument);
                        BW.Write(saveFilePathTextDocument);
                        BW.Write(saveFileDateTextDocument.ToString());

                        BW.Write(customerSuggestCity.ToString());
                        BW.Write(customerAddCitiesCapital.ToString());
                        BW.Write(customerAddCities.ToString());

                        BW.Write(customerSuggestCountry.ToString());
                    }

                    // Close
                    FS.Close();

                    // Resets the title in case a failed earlier attempt had appended the saving
                    // suffix.
                    Text = tempFormText;
                    return true;
                }
                catch (Exception Ex)
                {
                    try
                    {
                        // FS is null if the constructor threw; that exception and any close
                        // failure are swallowed.
                        FS.Close();
                    }
                    catch { }
                    // While retrying, a status suffix is appended to the window title. It is
                    // removed on success or after the last attempt.
                    Text = tempFormText + " (Sparar Inställningar...)";

                    // Every exception type leads to a pause and another attempt, up to
                    // maxSaveAttempts.
                    Thread.Sleep((int)timeBetweenSaveLoad);
                }
            }
            try
            {
                FS.Close();
            }
            catch { }
            // After the final failure the title loses the status suffix and the caller gets false.
            Text = tempFormText;
            return false;
        }
    }
}
