/*
 * Stores the editor form's settings as a flat sequence of length-prefixed strings in binary files
 * under binDirectory, with every number and flag kept as its ToString text. SaveSettings writes
 * the tag "Settings20" and then each field in a fixed order. LoadSettings reads the tag back,
 * turns its trailing digits into a version number and uses that number to decide which blocks are
 * present, so its read sequence for version 20 must mirror the write sequence step for step. Both
 * methods retry on failure, closing the stream and sleeping timeBetweenSaveLoad milliseconds
 * between attempts, and report the outcome as a Boolean. SaveSimplifiedSettings writes a separate
 * small file holding only the tag, cultureName and encodingCodePage. All values pass through the
 * form's own fields, so a load overwrites them in place, and fields that an older file lacks keep
 * their current values unless a default is assigned for them.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Management;
using System.Net.NetworkInformation;

namespace Ekonomi
{
    public partial class TextEditor : Form
    {
        #region LoadSettings ===============================================================================================================================
        /// <summary>
        /// Returns true once EEset.bin has been read to the end of the layout its version tag
        /// implies. Returns false at once when the file does not exist. Returns false after
        /// maxLoadAttempts failed attempts for any other exception, such as a locked file, a stream
        /// that ends early, or a value that Convert cannot parse. ProcessStart is called once
        /// before the loop, while ProcessStop runs in the finally block at the end of each attempt.
        /// </summary>
        private Boolean LoadSettings()
        {
            // The address is fetched before the file is touched, so localIpAddress is set whether
            // or not the load succeeds.
            localIpAddress = GetInformationIpAddress();  

            ////////////////////////////////////////////////////////////////////////////////////////////////
            // Definierar en variabel för aktuella programnamnet                                          //
            ////////////////////////////////////////////////////////////////////////////////////////////////
            String programName = this.Text;
            ////////////////////////////////////////////////////////////////////////////////////////////////

            ProcessStart();

            // Declared outside the loop so the catch block can close whatever stream the current
            // attempt opened. If File.Open throws on the first attempt, fs is still null and the
            // NullReferenceException from Close is swallowed there. If it throws on a later
            // attempt, fs still points at the earlier stream, and closing that stream again has no
            // effect.
            FileStream fs = null;

            // Each pass reopens the file and parses it from the first byte. A pass that throws
            // halfway leaves the fields it reached already updated, and the next pass overwrites
            // them again in the same order.
            for (int loadCounter = 0; loadCounter < maxLoadAttempts; loadCounter++)
            {
                try
                {
                    ////////////////////////////////////////////////////////////////////////////////////////////
                    // Tillåter programmet att läsa in ifrån inställningarna från den binära filen EEset.bin  //
                    ////////////////////////////////////////////////////////////////////////////////////////////
                    fs = (FileStream)System.IO.File.Open(binDirectory + "EEset.bin", FileMode.Open, FileAccess.Read);

                    // Each ReadString consumes one length-prefixed string in the form
                    // BinaryWriter.Write(string) stores it. Values must therefore be read in
                    // exactly the order they were written: reading one too few or one too many
                    // shifts every later field onto the wrong value.
                    BinaryReader br = new BinaryReader(fs);

                    // The tag is a word followed by the layout number, e.g. "Settings20" as
                    // written by SaveSettings.
                    String readVersion = br.ReadString();
                    // Stays 0 when the tag has any length other than nine or ten characters, e.g.
                    // an eight-character tag. The file is then read with the oldest layout: every
                    // "<= 14" and "<= 13" block is read and no ">=" block is.
                    Int16 readVersionInt16 = 0;

                    // The first eight characters are skipped whatever they are. What follows is
                    // the version number: one digit when the tag has nine characters, two when it
                    // has ten.
                    if (readVersion.Length == 9)
                    {
                        // "Settings9" has length 9, so Substring(8, 1) gives "9" and the version
                        // is 9.
                        readVersionInt16 = Convert.ToInt16(readVersion.Substring(8, 1));
                    }
                    else if (readVersion.Length == 10)
                    {
                        // "Settings20" has length 10, so Substring(8, 2) gives "20" and the
                        // version is 20. A non-digit in that position makes Convert.ToInt16 throw
                        // FormatException, which counts as a failed attempt and is retried.
                        readVersionInt16 = Convert.ToInt16(readVersion.Substring(8, 2));
                    }

                    // Price group names, terms, units, VAT rates, countries, titles, the number
                    // series and the standard discounts are present only in files up to version
                    // 14, and currencies only up to version 13. SaveSettings writes none of them,
                    // so a version 20 file skips all these blocks and the arrays keep whatever
                    // they held before the call.
                    if (readVersionInt16 <= 14)
                    {
                        ////////////////////////////////////////////////////////////////////////////////////////////
                        // Se till att priceGroup är definerad och skapa en ny serie med arrayer för priceGroup, //
                        // använd en try catch sats för att undvika fel om priceGroup inte redan är definerad    //
                        // Läser sedan av inställningarna för priser                                              //
                        ////////////////////////////////////////////////////////////////////////////////////////////
                        try
                        {
                            priceGroup = null;
                        }
                        catch (Exception)
                        { }

                        // The number of groups is fixed at five here and is not stored in the
                        // file. Only the Name of each group is read.
                        priceGroup = new PriceGroup[5];

                        for (int counter = 0; counter < priceGroup.Length; counter++)
                        {
                            priceGroup[counter] = new PriceGroup();

                            priceGroup[counter].Name = br.ReadString();
                        }
                    }

                    ////////////////////////////////////////////////////////////////////////////////////////////
                    // Laddar in databasen document size                                                      //
                    ////////////////////////////////////////////////////////////////////////////////////////////
                    Int16 documentSizeLength = Convert.ToInt16(br.ReadString());

                    // The pixel density is stored as text in the writer's culture. Swapping ','
                    // for '.' and parsing with the invariant culture reads both "37,8" and "37.8"
                    // as 37.8. The count read just before it gives the number of document sizes
                    // that follow.
                    floatPixelPerCm = Convert.ToSingle(br.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);

                    try
                    {
                        documentSize = null;
                    }
                    catch (Exception)
                    { }

                    // A count of 0 gives an empty array, and the loops below then read nothing. A
                    // negative count makes the array creation throw OverflowException, which is
                    // handled as a failed attempt.
                    documentSize = new DocumentSize[documentSizeLength];

                    // Every slot gets a fresh object first, so the reading loop can assign fields
                    // without null checks.
                    for (int counter = 0; counter < documentSize.Length; counter++)
                    {
                        documentSize[counter] = new DocumentSize();
                    }

                    for (int counter = 0; counter < documentSizeLength; counter++)
                    {
                        // Each size is three consecutive strings: X, Y and Name. X and Y get the
                        // same comma-to-point swap, are parsed as single precision and are then
                        // widened to double.
                        double loadDocumentSizeX = Convert.ToSingle(br.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        documentSize[counter].X = loadDocumentSizeX;

                        double loadDocumentSizeY = Convert.ToSingle(br.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        documentSize[counter].Y = loadDocumentSizeY;

                        documentSize[counter].Name = br.ReadString();

                        // Both dimensions are clamped to the range 1 to 99 after reading. For
                        // example, a stored X of 120 becomes 99 and a stored Y of 0.5 becomes 1.
                        // The Name is kept exactly as read.
                        if (documentSize[counter].X > 99)
                        { documentSize[counter].X = 99; }
                        if (documentSize[counter].X < 1)
                        { documentSize[counter].X = 1; }
                        if (documentSize[counter].Y > 99)
                        { documentSize[counter].Y = 99; }
                        if (documentSize[counter].Y < 1)
                        { documentSize[counter].Y = 1; }
                    }

                    if (readVersionInt16 <= 14)
                    {
                        ////////////////////////////////////////////////////////////////////////////////////////////
                        // Laddar in databasen Term                                                               //
                        ////////////////////////////////////////////////////////////////////////////////////////////
                        Int16 termLength = Convert.ToInt16(br.ReadString());

                        try
                        {
                            term = null;
                        }
                        catch (Exception)
                        { }

                        term = new Terms[termLength];

                        for (int counter = 0; counter < term.Length; counter++)
                        {
                            term[counter] = new Terms();
                        }

                        // Each term takes two strings: Name, then Days as an Int16. A Days text
                        // outside -32768 to 32767 throws OverflowException and fails the attempt.
                        for (int counter = 0; counter < termLength; counter++)
                        {
                            term[counter].Name = br.ReadString();
                            term[counter].Days = Convert.ToInt16(br.ReadString());
                        }
                    }

                    if (readVersionInt16 <= 14)
                    {
                        ////////////////////////////////////////////////////////////////////////////////////////////
                        // Laddar in databasen Unit                                                               //
                        ////////////////////////////////////////////////////////////////////////////////////////////
                        Int16 unitLength = Convert.ToInt16(br.ReadString());

                        try
                        {
                            unit = null;
                        }
                        catch (Exception)
                        { }

                        unit = new Units[unitLength];

                        for (int counter = 0; counter < unit.Length; counter++)
                        {
                            unit[counter] = new Units();
                        }

                        // Each unit takes two strings, Name then Abbreviation, with the count read
                        // first as for the other lists.
                        for (int counter = 0; counter < unitLength; counter++)
                        {
                            unit[counter].Name = br.ReadString();
                            unit[counter].Abbreviation = br.ReadString();
                        }
                    }

                    // Currencies stop one version earlier than the other lists. A version 14 file
                    // therefore has no currency block between the units and the VAT rates.
                    if (readVersionInt16 <= 13)
                    {
                        ////////////////////////////////////////////////////////////////////////////////////////////
                        // Laddar in databasen vilka valutor som finns och lägger den i en array av klassvariabler//
                        ////////////////////////////////////////////////////////////////////////////////////////////
                        Int16 currencyLength = Convert.ToInt16(br.ReadString());

                        try
                        {
                            currency = null;
                        }
                        catch (Exception)
                        { }

                        currency = new Currencies[currencyLength];

                        for (int counter = 0; counter < currency.Length; counter++)
                        {
                            currency[counter] = new Currencies();
                        }

                        // Each currency is twelve strings in every version, plus RoundUp and
                        // RoundDown from version 10 and Default from version 11. For example, a
                        // version 12 file stores fifteen strings per currency and a version 9 file
                        // stores twelve.
                        for (int loadCurrency = 0; loadCurrency < currencyLength; loadCurrency++)
                        {
                            currency[loadCurrency].International = br.ReadString();
                            currency[loadCurrency].Name = br.ReadString();
                            currency[loadCurrency].Abbreviation = br.ReadString();
                            currency[loadCurrency].Suffix = Convert.ToBoolean(br.ReadString());
                            currency[loadCurrency].Decimals = Convert.ToInt16(br.ReadString());
                            currency[loadCurrency].Round = Convert.ToDouble(br.ReadString());
                            currency[loadCurrency].Divider = Convert.ToBoolean(br.ReadString());
                            currency[loadCurrency].StringDivider = br.ReadString();
                            currency[loadCurrency].UseInternational = Convert.ToBoolean(br.ReadString());
                            currency[loadCurrency].UseAbbreviation = Convert.ToBoolean(br.ReadString());
                            currency[loadCurrency].Ignore = Convert.ToDouble(br.ReadString());
                            currency[loadCurrency].Redebit = Convert.ToDouble(br.ReadString());

                            // The version test is repeated for each currency, so every entry in
                            // one file has the same number of strings.
                            if (readVersionInt16 >= 10)
                            {
                                currency[loadCurrency].RoundUp = Convert.ToBoolean(br.ReadString());
                                currency[loadCurrency].RoundDown = Convert.ToBoolean(br.ReadString());
                            }

                            if (readVersionInt16 >= 11)
                            {
                                currency[loadCurrency].Default = Convert.ToBoolean(br.ReadString());
                            }
                        }
                    }

                    if (readVersionInt16 <= 14)
                    {
                        ////////////////////////////////////////////////////////////////////////////////////////////
                        // Laddar in databasen vilka moms som finns och lägger den i en array av klassvariabler   //
                        ////////////////////////////////////////////////////////////////////////////////////////////
                        Int16 vatLength = Convert.ToInt16(br.ReadString());

                        try
                        {
                            vat = null;
                        }
                        catch (Exception)
                        { }

                        vat = new Vats[vatLength];

                        for (int counter = 0; counter < vat.Length; counter++)
                        {
                            vat[counter] = new Vats();
                        }

                        // Each VAT entry is a name and a percentage. The percentage goes through
                        // Convert.ToSingle without the comma swap, so it is parsed with the
                        // current culture.
                        for (int loadVat = 0; loadVat < vatLength; loadVat++)
                        {
                            vat[loadVat].Name = br.ReadString();
                            vat[loadVat].Percentage = Convert.ToSingle(br.ReadString());
                        }
                    }

                    if (readVersionInt16 <= 14)
                    {
                        ////////////////////////////////////////////////////////////////////////////////////////////
                        // Laddar in databasen vilka länder som finns och lägger den i en array av klassvariabler //
                        ////////////////////////////////////////////////////////////////////////////////////////////
                        Int16 countryLength = Convert.ToInt16(br.ReadString());

                        try
                        {
                            country = null;
                        }
                        catch (Exception)
                        { }

                        country = new Countries[countryLength];

                        for (int counter = 0; counter < country.Length; counter++)
                        {
                            country[counter] = new Countries();
                        }

                        // Each country is a name followed by a currency string, two strings per
                        // entry.
                        for (int loadCountry = 0; loadCountry < countryLength; loadCountry++)
                        {
                            country[loadCountry].Name = br.ReadString();
                            country[loadCountry].Currency = br.ReadString();
                        }
                    }

                    if (readVersionInt16 <= 14)
                    {
                        ////////////////////////////////////////////////////////////////////////////////////////////
                        // Laddar in databasen vilka titlar som finns och lägger den i en array av klassvariabler //
                        ////////////////////////////////////////////////////////////////////////////////////////////
                        Int16 titleLength = Convert.ToInt16(br.ReadString());

                        try
                        {
                            title = null;
                        }
                        catch (Exception)
                        { }

                        title = new Titles[titleLength];

                        for (int counter = 0; counter < title.Length; counter++)
                        {
                            title[counter] = new Titles();
                        }

                        // Titles store only a name, one string per entry.
                        for (int loadTitle = 0; loadTitle < titleLength; loadTitle++)
                        {
                            title[loadTitle].Name = br.ReadString();
                        }
                    }

                    // These three message flags and searchMaxResults are read for every version.
                    // In a version 20 file they come directly after the last document size.
                    boolMessageValidate = Convert.ToBoolean(br.ReadString());
                    boolMessageDelete = Convert.ToBoolean(br.ReadString());
                    boolMessageHelp = Convert.ToBoolean(br.ReadString());

                    searchMaxResults = Convert.ToInt16(br.ReadString());

                    // The number series for orders, tickets, agreements, customers, bills, credit
                    // bills and fees, the OCR options and the reminder settings form one block
                    // that exists only up to version 14. Each value is one string, read in this
                    // fixed order.
                    if (readVersionInt16 <= 14)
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
                        // fillOcrNumber is kept as the raw string from the file, without
                        // conversion.
                        fillOcrNumber = br.ReadString();

                        // Reminder settings close the old number block; the standard discount list
                        // follows it in the same version range.
                        maxBillRemind = Convert.ToInt16(br.ReadString());
                        feeBillRemind = Convert.ToInt16(br.ReadString());
                        maxOneBillRemind = Convert.ToBoolean(br.ReadString());
                        boolRebillRees = Convert.ToBoolean(br.ReadString());
                        boolUpdateFeeDescription = Convert.ToBoolean(br.ReadString());
                        strUpdateFeeDescription = br.ReadString();
                    }

                    if (readVersionInt16 <= 14)
                    {
                        //////////////////////////////////////////////////////////////////////////////////////////////////////////////
                        // Laddar in databasen standardDiscount och lägger den i en array av klassvariabler                         //
                        //////////////////////////////////////////////////////////////////////////////////////////////////////////////
                        Int16 standardDiscountLength = Convert.ToInt16(br.ReadString());

                        try
                        {
                            standardDiscount = null;
                        }
                        catch (Exception)
                        { }

                        standardDiscount = new StandardDiscounts[standardDiscountLength];

                        for (int counter = 0; counter < standardDiscount.Length; counter++)
                        {
                            standardDiscount[counter] = new StandardDiscounts();
                        }

                        // Each standard discount stores only its Percent, one string per entry,
                        // parsed with the current culture.
                        for (int loadStandardDiscount = 0; loadStandardDiscount < standardDiscountLength; loadStandardDiscount++)
                        {
                            standardDiscount[loadStandardDiscount].Percent = Convert.ToSingle(br.ReadString());
                        }
                    }

                    //////////////////////////////////////////////////////////////////////////////////////////////////////////////
                    // Laddar in resterande inställningar                                                                       //
                    //////////////////////////////////////////////////////////////////////////////////////////////////////////////
                    saveFileAuto = Convert.ToBoolean(br.ReadString());
                    // The image and file-name settings that follow saveFileAuto are read for every
                    // version. In a version 20 file they come right after searchMaxResults.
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

                    // Version 2 added file names and paths for three more document kinds. Older
                    // files leave these six fields at their current values.
                    if (readVersionInt16 >= 2)
                    {
                        saveFileNameDocumentCustomer = br.ReadString();
                        saveFileNameDocumentAgreement = br.ReadString();
                        saveFileNameDocumentCancel = br.ReadString();

                        saveFilePathDocumentCustomer = br.ReadString();
                        saveFilePathDocumentAgreement = br.ReadString();
                        saveFilePathDocumentCancel = br.ReadString();
                    }

                    // Version 3 added twelve flags: the print-date flags first, then the
                    // document-date flags, in the same order SaveSettings writes them.
                    if (readVersionInt16 >= 3)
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

                    // Offer file settings exist from version 13. In the stream they sit between
                    // the date flags and boolOptimizePerformance.
                    if (readVersionInt16 >= 13)
                    {
                        saveFileNameOffer = br.ReadString();
                        saveFilePathOffer = br.ReadString();
                        saveFileOfferPrintDate = Convert.ToBoolean(br.ReadString());
                        saveFileOfferDocumentDate = Convert.ToBoolean(br.ReadString());
                    }

                    // These search and highlighting options are read for every version.
                    boolOptimizePerformance = Convert.ToBoolean(br.ReadString());
                    boolAdvancedSearchAuto = Convert.ToBoolean(br.ReadString());
                    boolAdvancedSearchOpen = Convert.ToBoolean(br.ReadString());
                    boolUnmarkNewAuto = Convert.ToBoolean(br.ReadString());
                    boolUnmarkNewDays = Convert.ToBoolean(br.ReadString());
                    intUnmarkNewDays = Convert.ToInt16(br.ReadString());

                    // Version 4 inserted this flag between intUnmarkNewDays and maxDropDown. The
                    // position of every value after it therefore depends on the version.
                    if (readVersionInt16 >= 4)
                    {
                        boolIncludeAllSubstrings = Convert.ToBoolean(br.ReadString());
                    }

                    // customerSearchHistory is parsed as an Int16, so its stored text must lie
                    // between -32768 and 32767 for the load to succeed.
                    maxDropDown = Convert.ToInt16(br.ReadString());
                    fillCustomerComboBoxes = Convert.ToBoolean(br.ReadString());
                    customerSearchHistory = Convert.ToInt16(br.ReadString());

                    // The four insert-document flags also arrived with version 3, but they sit
                    // after customerSearchHistory rather than beside the other version 3 fields.
                    if (readVersionInt16 >= 3)
                    {
                        boolInsertDocumentAgreement = Convert.ToBoolean(br.ReadString());
                        boolInsertDocumentAgreementAsk = Convert.ToBoolean(br.ReadString());
                        boolInsertDocumentCancel = Convert.ToBoolean(br.ReadString());
                        boolInsertDocumentCancelAsk = Convert.ToBoolean(br.ReadString());
                    }

                    if (readVersionInt16 >= 4)
                    {
                        ////////////////////////////////////////////////////////////////////////////////////////////
                        // Laddar in inställningarna för pdf-dokumenten från den binära filen                     //
                        ////////////////////////////////////////////////////////////////////////////////////////////
                        pdfTitle = br.ReadString();
                        // The version 4 PDF block is the metadata strings, then the per-document
                        // security flags, the two passwords and the permission flags, one string
                        // each.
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

                    if (readVersionInt16 >= 6)
                    {
                        ////////////////////////////////////////////////////////////////////////////////////////////
                        // Laddar in inställningarna för sql-instruktionerna                                      //
                        ////////////////////////////////////////////////////////////////////////////////////////////
                        string sqlOrderResultsLoad = br.ReadString();

                        // The loaded text is accepted only if it is exactly "ASC", "DESC" or
                        // empty. Any other text, including "asc" in lower case, is replaced by an
                        // empty string.
                        sqlOrderResults = sqlOrderResultsLoad;

                        if (sqlOrderResultsLoad != "ASC" && sqlOrderResults != "DESC" && sqlOrderResults != "")
                        {
                            sqlOrderResults = "";
                        }
                    }

                    //////////////////////////////////////////////////////////////////////////////////////////////////////////////
                    // Laddar in email settings                                                                                 // 
                    //////////////////////////////////////////////////////////////////////////////////////////////////////////////
                    if (readVersionInt16 >= 7)
                    {
                        // Email settings begin at version 7. The version 9, 16 and 17 email fields
                        // follow directly in the stream, before the version 8 culture fields, so
                        // block order follows SaveSettings rather than version order.
                        emailSmptServer = br.ReadString();
                        emailPort = br.ReadString();
                        emailTimeOut = Convert.ToInt16(br.ReadString());
                        emailPickupDirectoryLocation = br.ReadString();
                        emailSpecifiedPickupDirectory = Convert.ToBoolean(br.ReadString());
                        emailFileName = br.ReadString();
                    }

                    // For files older than version 9, emailWait and emailMax keep their prior
                    // values; the range checks at the end of the read still apply to them.
                    if (readVersionInt16 >= 9)
                    {
                        emailWait = Convert.ToInt16(br.ReadString());
                        emailMax = Convert.ToInt16(br.ReadString());
                    }

                    if (readVersionInt16 >= 16)
                    {
                        emailPreventSleepMode = Convert.ToBoolean(br.ReadString());
                    }

                    if (readVersionInt16 >= 17)
                    {
                        // The username and password are stored in the form EnCryptString produced
                        // in SaveSettings and are turned back with DeCryptString here.
                        emailUsername = DeCryptString(br.ReadString());

                        emailPassword = DeCryptString(br.ReadString());

                        emailSsl = Convert.ToBoolean(br.ReadString());
                    }

                    // cultureName and encodingCodePage exist from version 8.
                    // SaveSimplifiedSettings also writes these two values to its own file.
                    if (readVersionInt16 >= 8)
                    {
                        cultureName = br.ReadString();
                        encodingCodePage = Convert.ToInt32(br.ReadString());                        
                    }

                    // From version 12 the file carries intUpdateCurrentListMax, parsed as an
                    // Int32.
                    if (readVersionInt16 >= 12)
                    {
                        intUpdateCurrentListMax = Convert.ToInt32(br.ReadString()); 
                    }

                    // Laddar in sista rapporten
                    if (readVersionInt16 >= 18)
                    {
                        // The text-document file name, path and date flag exist from version 18.
                        saveFileNameTextDocument = br.ReadString();
                        saveFilePathTextDocument = br.ReadString();
                        saveFileDateTextDocument = Convert.ToBoolean(br.ReadString());
                    }

                    if (readVersionInt16 >= 19)
                    {
                        customerSuggestCity = Convert.ToBoolean(br.ReadString());

                        customerAddCitiesCapital = Convert.ToBoolean(br.ReadString());

                        customerAddCities = Convert.ToBoolean(br.ReadString());
                    }
                    else
                    {
                        // Files before version 19 lack the three city options, so fixed defaults
                        // are set instead of keeping prior values: suggestion on, and both add
                        // options off.
                        customerSuggestCity = true;

                        customerAddCitiesCapital = false;

                        customerAddCities = false;
                    }

                    if (readVersionInt16 >= 20)
                    {
                        customerSuggestCountry = Convert.ToBoolean(br.ReadString());
                    }
                    else
                    {
                        // Files before version 20 get country suggestion switched on.
                        customerSuggestCountry = true;
                    }

                    // A timeout outside 1 to 9999 is reset to 1 rather than clamped; for example,
                    // 0 becomes 1 and 10000 also becomes 1. The check also covers files older than
                    // version 7, where the field was not read.
                    short emailTimeOutLoad = emailTimeOut;
                    if (emailTimeOutLoad < 1 || emailTimeOutLoad > 9999)
                    {
                        emailTimeOut = 1;
                    }

                    // The same reset-to-1 rule applies to emailWait and emailMax, even for files
                    // older than version 9 where these fields were not read.
                    short emailWaitLoad = emailWait;
                    if (emailWaitLoad < 1 || emailWaitLoad > 9999)
                    {
                        emailWait = 1;
                    }

                    short emailMaxLoad = emailMax;
                    if (emailMaxLoad < 1 || emailMaxLoad > 9999)
                    {
                        emailMax = 1;
                    }

                    // Any bytes left after the last field of this version are not read; the stream
                    // is simply closed.
                    fs.Close();

                    ////////////////////////////////////////////////////////////////////////////////////////////
                    // Återställer texten och returnerar sant                                                 //
                    ////////////////////////////////////////////////////////////////////////////////////////////
                    this.Text = programName;

                    // Reached only when every field for the file's version was read without an
                    // exception.
                    return true;
                }
                catch (Exception e)
                {
                    // The inner try absorbs a failure of Close, for example when fs is still null
                    // because File.Open threw.
                    try
                    { fs.Close(); }
                    catch (Exception) { }

                    // A missing file is not retried: false is returned at once, after the finally
                    // block has called ProcessStop.
                    if (e is FileNotFoundException)
                        return false;

                    // Any other exception waits timeBetweenSaveLoad milliseconds and lets the loop
                    // try again. If maxLoadAttempts is 0 or less, the loop body never runs and the
                    // method returns false.
                    System.Threading.Thread.Sleep((int)(timeBetweenSaveLoad));
                }
                finally
                {
                    // Runs on every exit from the try, including both returns, so ProcessStop is
                    // called once for each attempt made.
                    ProcessStop();
                }
            }

            ////////////////////////////////////////////////////////////////////////////////////////////////////
            // Återställer texten och returnerar false
            ////////////////////////////////////////////////////////////////////////////////////////////////////
            this.Text = programName;

            // Reached only after every attempt failed with an exception other than
            // FileNotFoundException.
            return false;
        }
        #endregion

        #region SaveSimplifiedSettings =====================================================================================================================
        /// <summary>
        /// Writes EEset_Simple.bin with three strings in order: the version tag, cultureName and
        /// encodingCodePage. Returns true on the first attempt that completes and false after
        /// maxSaveAttempts failures.
        /// </summary>
        private Boolean SaveSimplifiedSettings()
        {
            ////////////////////////////////////////////////////////////////////////////////////////////////
            // Definierar en filestream och låter koden försöka spara till inställningarna att sparas     //
            ////////////////////////////////////////////////////////////////////////////////////////////////
            FileStream fs = null;

            // Each attempt recreates the file from empty, since FileMode.Create truncates an
            // existing file.
            for (int saveCounter = 0; saveCounter < maxSaveAttempts; saveCounter++)
            {
                try
                {
                    ////////////////////////////////////////////////////////////////////////////////////////////
                    // Tillåter programmet att spara inställningarna till den binära filen EEset_Simple.bin   //
                    ////////////////////////////////////////////////////////////////////////////////////////////
                    fs = (FileStream)System.IO.File.Open(binDirectory + "EEset_Simple.bin", FileMode.Create);

                    // BinaryWriter.Write(string) stores a length prefix before the text, which is
                    // what BinaryReader.ReadString expects when the values are read back.
                    BinaryWriter bw = new BinaryWriter(fs);

                    ////////////////////////////////////////////////////////////////////////////////////////////
                    // Skriver först till filen vilken version av inställningarna som används                 //
                    ////////////////////////////////////////////////////////////////////////////////////////////
                    bw.Write("Settings20");

                    // Write throws ArgumentNullException for a null string. A null cultureName
                    // therefore fails every attempt, and the method returns false.
                    bw.Write(cultureName);
                    // The code page is stored as text, e.g. 1252 becomes "1252", in the same form
                    // the main settings file uses.
                    bw.Write(encodingCodePage.ToString());

                    fs.Close();

                    return true;
                }
                catch (Exception)
                {
                    // Any exception closes the stream, waits timeBetweenSaveLoad milliseconds and
                    // retries. Unlike LoadSettings, no exception type ends the loop early.
                    try
                    { fs.Close(); }
                    catch (Exception) { }

                    System.Threading.Thread.Sleep((int)(timeBetweenSaveLoad)); 
                }
            }

            // After the last attempt the stream is closed once more. Closing an already closed
            // FileStream has no effect, and a null fs is absorbed by the try.
            try
            { fs.Close(); }
            catch (Exception) { }

            // Reached only when every attempt threw, or when maxSaveAttempts is 0 or less.
            return false;
        }
        #endregion

        #region SaveSettings ===============================================================================================================================
        /// <summary>
        /// Writes, in the same order, every value that LoadSettings reads for a version 20 file, to
        /// EEset.bin. While attempts fail, the form title carries a suffix; the original title is
        /// restored before either return.
        /// </summary>
        private Boolean SaveSettings()
        {
            ////////////////////////////////////////////////////////////////////////////////////////////////
            // Definierar en variabel för aktuella programnamnet                                          //
            ////////////////////////////////////////////////////////////////////////////////////////////////
            String programName = this.Text;
            ////////////////////////////////////////////////////////////////////////////////////////////////

            ////////////////////////////////////////////////////////////////////////////////////////////////
            // Definierar en filestream och låter koden försöka spara till inställningarna att sparas     //
            ////////////////////////////////////////////////////////////////////////////////////////////////
            FileStream fs = null;

            // The loop runs at most maxSaveAttempts times. Each attempt truncates the file and
            // writes it again from the first byte.
            for (int saveCounter = 0; saveCounter < maxSaveAttempts; saveCounter++)
            {
                try
                {
                    ////////////////////////////////////////////////////////////////////////////////////////////
                    // Tillåter programmet att spara inställningarna till den binära filen EEset.bin          //
                    ////////////////////////////////////////////////////////////////////////////////////////////
                    fs = (FileStream)System.IO.File.Open(binDirectory + "EEset.bin", FileMode.Create);

                    // Every value below is one length-prefixed string, with numbers and flags
                    // converted through ToString, so LoadSettings can parse them back with
                    // Convert.
                    BinaryWriter bw = new BinaryWriter(fs);

                    ////////////////////////////////////////////////////////////////////////////////////////////
                    // Skriver först till filen vilken version av inställningarna som används                 //
                    ////////////////////////////////////////////////////////////////////////////////////////////
                    bw.Write("Settings20");

                    ////////////////////////////////////////////////////////////////////////////////////////////
                    // Skapar och sparar sedan documentSize                                                   //
                    ////////////////////////////////////////////////////////////////////////////////////////////
                    int saveDocumentSizeLength = documentSize.Length;

                    // The count is written before the pixel density and the entries. LoadSettings
                    // expects exactly this order: count, density, then X, Y and Name for each
                    // size.
                    bw.Write(saveDocumentSizeLength.ToString());

                    float saveFloatPixelPerCm = floatPixelPerCm;

                    // ToString uses the current culture, so the decimal separator may be a comma.
                    // LoadSettings accepts either form by swapping ',' for '.'.
                    bw.Write(saveFloatPixelPerCm.ToString());

                    // X and Y are written as they are held, without the 1 to 99 clamp that
                    // LoadSettings applies when reading them back.
                    for (int saveSize = 0; saveSize < documentSize.Length; saveSize++)
                    {
                        double saveDocumentSizeX = documentSize[saveSize].X;
                        bw.Write(saveDocumentSizeX.ToString());

                        double saveDocumentSizeDY = documentSize[saveSize].Y;
                        bw.Write(saveDocumentSizeDY.ToString());

                        bw.Write(documentSize[saveSize].Name);
                    }

                    ////////////////////////////////////////////////////////////////////////////////////////////
                    // Skriver sedan ner resterande inställningar                                             //
                    ////////////////////////////////////////////////////////////////////////////////////////////
                    Boolean saveBoolMessageValidate = boolMessageValidate;
                    // From here the sequence matches LoadSettings for version 20, which skips
                    // every "<= 14" block. Nothing is written for price groups, terms, units,
                    // currencies, VAT rates, countries, titles, number series or discounts.
                    bw.Write(saveBoolMessageValidate.ToString());

                    // Boolean.ToString gives "True" or "False", which Convert.ToBoolean reads back
                    // regardless of culture.
                    Boolean saveBoolMessageDelete = boolMessageDelete;
                    bw.Write(saveBoolMessageDelete.ToString());

                    Boolean saveBoolMessageHelp = boolMessageHelp;
                    bw.Write(saveBoolMessageHelp.ToString());

                    Int16 saveSearchMaxResults = searchMaxResults;
                    bw.Write(saveSearchMaxResults.ToString());

                    Boolean saveSaveFileAuto = saveFileAuto;
                    bw.Write(saveSaveFileAuto.ToString());

                    Int16 saveSaveFileResolution = saveFileResolution;
                    bw.Write(saveSaveFileResolution.ToString());

                    Int16 saveSaveFileBit = saveFileBit;
                    bw.Write(saveSaveFileBit.ToString());

                    // saveFileFormat is already a string and is written as is, between the bit
                    // depth and the transparency flag.
                    bw.Write(saveFileFormat);

                    Boolean saveSaveFileTransparent = saveFileTransparent;
                    bw.Write(saveSaveFileTransparent.ToString());

                    // The names and paths for bills, reminders and credit bills come first, then
                    // the version 2 document names and paths, in the order LoadSettings reads
                    // them.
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
                    // These are the twelve version 3 date flags: the print-date flags first, then
                    // the document-date flags.
                    Boolean saveSaveFileBillPrintDate = saveFileBillPrintDate;
                    bw.Write(saveSaveFileBillPrintDate.ToString());
                    Boolean saveSaveFileBillRemindPrintDate = saveFileBillRemindPrintDate;
                    bw.Write(saveSaveFileBillRemindPrintDate.ToString());
                    Boolean saveSaveFileCreditBillPrintDate = saveFileCreditBillPrintDate;
                    bw.Write(saveSaveFileCreditBillPrintDate.ToString());
                    Boolean saveSaveFileDocumentCustomerPrintDate = saveFileDocumentCustomerPrintDate;
                    bw.Write(saveSaveFileDocumentCustomerPrintDate.ToString());
                    Boolean saveSaveFileDocumentAgreementPrintDate = saveFileDocumentAgreementPrintDate;
                    bw.Write(saveSaveFileDocumentAgreementPrintDate.ToString());
                    Boolean saveSaveFileDocumentCancelPrintDate = saveFileDocumentCancelPrintDate;
                    bw.Write(saveSaveFileDocumentCancelPrintDate.ToString());
                    Boolean saveSaveFileBillDocumentDate = saveFileBillDocumentDate;
                    bw.Write(saveSaveFileBillDocumentDate.ToString());
                    Boolean saveSaveFileBillRemindDocumentDate = saveFileBillRemindDocumentDate;
                    bw.Write(saveSaveFileBillRemindDocumentDate.ToString());
                    Boolean saveSaveFileCreditBillDocumentDate = saveFileCreditBillDocumentDate;
                    bw.Write(saveSaveFileCreditBillDocumentDate.ToString());
                    Boolean saveSaveFileDocumentCustomerDocumentDate = saveFileDocumentCustomerDocumentDate;
                    bw.Write(saveSaveFileDocumentCustomerDocumentDate.ToString());
                    Boolean saveSaveFileDocumentAgreementDocumentDate = saveFileDocumentAgreementDocumentDate;
                    bw.Write(saveSaveFileDocumentAgreementDocumentDate.ToString());
                    Boolean saveSaveFileDocumentCancelDocumentDate = saveFileDocumentCancelDocumentDate;
                    bw.Write(saveSaveFileDocumentCancelDocumentDate.ToString());

                    // The version 13 offer settings are placed here, before the search and
                    // performance flags, matching their position in LoadSettings.
                    bw.Write(saveFileNameOffer);
                    bw.Write(saveFilePathOffer);
                    Boolean saveSaveFileOfferPrintDate = saveFileOfferPrintDate;
                    bw.Write(saveSaveFileOfferPrintDate.ToString());
                    Boolean saveSaveFileOfferDocumentDate = saveFileOfferDocumentDate;
                    bw.Write(saveSaveFileOfferDocumentDate.ToString());

                    Boolean saveBoolOptimizePerformance = boolOptimizePerformance;
                    bw.Write(saveBoolOptimizePerformance.ToString());

                    Boolean saveboolAdvancedSearchAuto = boolAdvancedSearchAuto;
                    bw.Write(saveboolAdvancedSearchAuto.ToString());

                    Boolean saveboolAdvancedSearchOpen = boolAdvancedSearchOpen;
                    bw.Write(saveboolAdvancedSearchOpen.ToString());

                    Boolean saveboolUnmarkNewAuto = boolUnmarkNewAuto;
                    bw.Write(saveboolUnmarkNewAuto.ToString());

                    Boolean saveBoolUnmarkNewDays = boolUnmarkNewDays;
                    bw.Write(saveBoolUnmarkNewDays.ToString());

                    Int16 saveintUnmarkNewDays = intUnmarkNewDays;
                    bw.Write(saveintUnmarkNewDays.ToString());

                    // Written between intUnmarkNewDays and maxDropDown to match the version 4
                    // position in LoadSettings.
                    Boolean saveBoolIncludeAllSubstrings = boolIncludeAllSubstrings;
                    bw.Write(saveBoolIncludeAllSubstrings.ToString());

                    Int16 saveMaxDropDown = maxDropDown;
                    bw.Write(saveMaxDropDown.ToString());

                    Boolean saveFillCustomerComboBoxes = fillCustomerComboBoxes;
                    bw.Write(saveFillCustomerComboBoxes.ToString());

                    // The value is copied into an Int32, but LoadSettings parses it as Int16, so
                    // only values in the Int16 range load back.
                    Int32 saveCustomerSearchHistory = customerSearchHistory;
                    bw.Write(saveCustomerSearchHistory.ToString());

                    Boolean saveBoolInsertDocumentAgreement = boolInsertDocumentAgreement;
                    // The insert-document flags follow customerSearchHistory here, as they do in
                    // LoadSettings.
                    bw.Write(saveBoolInsertDocumentAgreement.ToString());
                    Boolean saveBoolInsertDocumentAgreementAsk = boolInsertDocumentAgreementAsk;
                    bw.Write(saveBoolInsertDocumentAgreementAsk.ToString());
                    Boolean saveBoolInsertDocumentCancel = boolInsertDocumentCancel;
                    bw.Write(saveBoolInsertDocumentCancel.ToString());
                    Boolean saveBoolInsertDocumentCancelAsk = boolInsertDocumentCancelAsk;
                    bw.Write(saveBoolInsertDocumentCancelAsk.ToString());

                    ////////////////////////////////////////////////////////////////////////////////////////////
                    // Sparar inställningarna för pdf-dokumenten till den binära filen                        //
                    ////////////////////////////////////////////////////////////////////////////////////////////
                    bw.Write(pdfTitle);
                    // The PDF settings follow in the same order as the version 4 block of
                    // LoadSettings: metadata, security flags, passwords, then permission flags.
                    bw.Write(pdfAuthor);
                    bw.Write(pdfSubject);
                    bw.Write(pdfKeywords);

                    Boolean savePdfSecurityBill = pdfSecurityBill;
                    bw.Write(savePdfSecurityBill.ToString());
                    Boolean savePdfSecurityBillRemind = pdfSecurityBillRemind;
                    bw.Write(savePdfSecurityBillRemind.ToString());
                    Boolean savePdfSecurityCreditBill = pdfSecurityCreditBill;
                    bw.Write(savePdfSecurityCreditBill.ToString());
                    Boolean savePdfSecurityDocumentAgreement = pdfSecurityDocumentAgreement;
                    bw.Write(savePdfSecurityDocumentAgreement.ToString());
                    Boolean savePdfSecurityDocumentCustomer = pdfSecurityDocumentCustomer;
                    bw.Write(savePdfSecurityDocumentCustomer.ToString());
                    Boolean savePdfSecurityDocumentCancel = pdfSecurityDocumentCancel;
                    bw.Write(savePdfSecurityDocumentCancel.ToString());
                    bw.Write(pdfUserPassword);
                    bw.Write(pdfOwnerPassword);
                    Boolean savePdfEncrypted40Bit = pdfEncrypted40Bit;
                    bw.Write(savePdfEncrypted40Bit.ToString());
                    Boolean savePdfPermitAccessibilityExtractContent = pdfPermitAccessibilityExtractContent;
                    bw.Write(savePdfPermitAccessibilityExtractContent.ToString());
                    Boolean savePdfPermitAnnotations = pdfPermitAnnotations;
                    bw.Write(savePdfPermitAnnotations.ToString());
                    Boolean savePdfPermitAssembleDocument = pdfPermitAssembleDocument;
                    bw.Write(savePdfPermitAssembleDocument.ToString());
                    Boolean savePdfPermitExtractContent = pdfPermitExtractContent;
                    bw.Write(savePdfPermitExtractContent.ToString());
                    Boolean savePdfPermitFormsFill = pdfPermitFormsFill;
                    bw.Write(savePdfPermitFormsFill.ToString());
                    Boolean savePdfPermitFullQualityPrint = pdfPermitFullQualityPrint;
                    bw.Write(savePdfPermitFullQualityPrint.ToString());
                    Boolean savePdfPermitModifyDocument = pdfPermitModifyDocument;
                    bw.Write(savePdfPermitModifyDocument.ToString());
                    Boolean savePdfPermitPrint = pdfPermitPrint;
                    bw.Write(savePdfPermitPrint.ToString());

                    ////////////////////////////////////////////////////////////////////////////////////////////
                    // Sparar inställningarna för sql-instruktionerna till den binära filen                   //
                    ////////////////////////////////////////////////////////////////////////////////////////////
                    bw.Write(sqlOrderResults);

                    //////////////////////////////////////////////////////////////////////////////////////////////////////////////
                    // Spara email settings                                                                                     // 
                    //////////////////////////////////////////////////////////////////////////////////////////////////////////////
                    bw.Write(emailSmptServer);
                    // The email block mirrors LoadSettings: the version 7 fields first, then
                    // emailWait and emailMax, the sleep flag, the credentials and the SSL flag.
                    bw.Write(emailPort);
                    Int16 sevaEmailTimeOut = emailTimeOut;
                    bw.Write(sevaEmailTimeOut.ToString());
                    bw.Write(emailPickupDirectoryLocation);
                    Boolean saveEmailSpecifiedPickupDirectory = emailSpecifiedPickupDirectory;
                    bw.Write(saveEmailSpecifiedPickupDirectory.ToString());
                    bw.Write(emailFileName);

                    Int16 saveEmailWait = emailWait;
                    bw.Write(saveEmailWait.ToString());

                    Int16 saveEmailMax = emailMax;
                    bw.Write(saveEmailMax.ToString());

                    bool saveEmailPreventSleepMode = emailPreventSleepMode;
                    bw.Write(saveEmailPreventSleepMode.ToString());

                    // The credentials pass through EnCryptString before writing, and LoadSettings
                    // reverses them with DeCryptString. A null result would make Write throw and
                    // fail the attempt.
                    bw.Write(EnCryptString(emailUsername));
                    bw.Write(EnCryptString(emailPassword));

                    bool saveEmailSsl = emailSsl;
                    bw.Write(saveEmailSsl.ToString());

                    // Culture and code page follow the email settings, matching where LoadSettings
                    // reads its version 8 fields.
                    bw.Write(cultureName);
                    int saveEncodingCodePage = encodingCodePage;
                    bw.Write(saveEncodingCodePage.ToString());

                    int saveIntUpdateCurrentListMax = intUpdateCurrentListMax;
                    bw.Write(saveIntUpdateCurrentListMax.ToString());

                    // Sparar sista rapporten
                    bw.Write(saveFileNameTextDocument);
                    // The version 18 text-document settings come next: name, path, then the date
                    // flag.
                    bw.Write(saveFilePathTextDocument);
                    bool saveSaveFileDateTextDocument = saveFileDateTextDocument;
                    bw.Write(saveSaveFileDateTextDocument.ToString());

                    // The three version 19 city options are written in the order LoadSettings
                    // reads them: suggest, capital, add.
                    bool saveCustomerSuggestCity = customerSuggestCity;
                    bw.Write(saveCustomerSuggestCity.ToString());

                    bool saveCustomerAddCitiesCapital = customerAddCitiesCapital;
                    bw.Write(saveCustomerAddCitiesCapital.ToString());

                    bool saveCustomerAddCities = customerAddCities;
                    bw.Write(saveCustomerAddCities.ToString());

                    // This is the last value in the file. LoadSettings reads it only for version
                    // 20 and later, so any setting appended after it here must also be read after
                    // that check, under a higher version tag written in both places.
                    bool saveCustomerSuggestCountry = customerSuggestCountry;
                    bw.Write(saveCustomerSuggestCountry.ToString());
                    //////////////////////////////////////////////////////////////////////////////////////////////////////////////

                    fs.Close();

                    ////////////////////////////////////////////////////////////////////////////////////////////
                    // Återställer texten och returnerar sant                                                 //
                    ////////////////////////////////////////////////////////////////////////////////////////////
                    this.Text = programName;

                    // Reached after the stream is closed and the title restored, on the first
                    // attempt that wrote every value.
                    return true;
                }
                catch (Exception)
                {
                    // Closing releases the file, so the next attempt's File.Open with
                    // FileMode.Create can open it again.
                    try
                    { fs.Close(); }
                    catch (Exception) { }

                    // The suffix is built from programName each time, so repeated failures never
                    // stack it. For example, after three failures the title still carries one
                    // suffix.
                    this.Text = programName + " (Sparar Inställningar...)";

                    // The wait before the next attempt is timeBetweenSaveLoad milliseconds, the
                    // same delay the load and simplified save use.
                    System.Threading.Thread.Sleep((int)(timeBetweenSaveLoad));
                }
            }

            // A final close after the loop, harmless when fs is null or already closed.
            try
            { fs.Close(); }
            catch (Exception) { }

            ////////////////////////////////////////////////////////////////////////////////////////////
            // Återställer texten och returnerar false                                                //
            ////////////////////////////////////////////////////////////////////////////////////////////
            this.Text = programName;

            // Reached after every attempt failed. The title still holds the suffix set by the last
            // failure, so it is set back to programName before returning.
            return false;
        }
        #endregion
    }
}
