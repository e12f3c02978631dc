/*
 * Loads and saves the form's settings as binary files in which every value is stored as a
 * length-prefixed string. The full file opens with a format header whose digits give a layout
 * version. Loading reads the fields in file order, skips or reads older blocks by that version,
 * range-checks some values and overwrites the form's fields. Saving always writes the newest
 * layout in the same order, and a second writer stores only the header, culture name and code page
 * in a separate small file. All three methods retry failed attempts with a pause of
 * timeBetweenSaveLoad, and the form's fields act as both the source of saved values and the target
 * of loaded ones.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using BarcodeLib;
using System.IO;

namespace Ekonomi
{
    public partial class VerificationList : Form
    {
        #region Metoder - Sparningsmetoder

        /// <summary>
        /// Reads EEset.bin field by field in the exact order SaveSettings writes it. Fields that an
        /// older version did not have are gated by version checks, so the read order must match
        /// both the writer and every earlier layout. Returns true on success. It returns false if
        /// the file is missing or every attempt fails.
        /// </summary>
        private bool LoadSettings()
        {
            // The address is fetched before any file work, so localIpAddress is set whether the
            // settings load succeeds or not.
            localIpAddress = GetInformationIpAddress();

            // Captured once before the loop and written back to Text on success and after the
            // final failed attempt.
            string originalTitle = Text;
            // ProcessStart is paired with the ProcessStop in the finally block, so it is stopped
            // after each attempt, successful or not.
            ProcessStart();

            // Processing data 
            FileStream openSettings = null;
            // Counts failed attempts only; a successful read returns from inside the loop.
            int levelLoadAttempt = 0;
            // If maxLoadAttempts is zero or less, the loop never runs and the method returns false
            // without opening the file.
            while (levelLoadAttempt < maxLoadAttempts)
            {
                // Any read or parse error in this block, such as reaching the end of a truncated
                // file or a FormatException from a Convert call, goes to the same catch. The next
                // attempt rereads the whole file from the start.
                try
                {
                    // A missing file raises FileNotFoundException and ends loading at once with
                    // false. Other failures, such as the file being held by another process, are
                    // retried up to maxLoadAttempts times with a pause between tries.
                    openSettings = new FileStream(binDirectory + "EEset.bin", FileMode.Open, FileAccess.Read);

                    // BinaryReader.ReadString reads a length prefix and then the characters, so
                    // numbers and booleans are stored as text and converted after reading. A field
                    // is found only by how many strings come before it, so one extra or missing
                    // read shifts every later field.
                    BinaryReader openSettingsReader = new BinaryReader(openSettings);

                    // Formatet för programmet
                    string format = openSettingsReader.ReadString();

                    // Används äldre format?
                    Int16 version = 0;
                    // The header string's length picks the version digits: a 9-character header
                    // has a one-digit version at index 8, a 10-character one a two-digit version
                    // at indexes 8–9. "Settings20" is 10 characters long, so it yields version 20.
                    // Any other length leaves version at 0, so the file is read as the oldest
                    // layout.
                    if (format.Length == 9)
                        version = Convert.ToInt16(format.Substring(8, 1));
                    else if (format.Length == 10)
                        version = Convert.ToInt16(format.Substring(8, 2));

                    // Versions 14 and earlier stored five price group names here. Later files have
                    // no such block, so the reader must skip it for them or every later field
                    // would shift.
                    if (version <= 14)
                    {
                        // Inlasta prisgrupper
                        try
                        {
                            // Whatever the array held before is dropped; after this block it holds
                            // exactly the five entries from the file.
                            priceGroup = null;
                        }
                        catch (Exception)
                        {
                        }

                        // Skapa ny instans med tomma värden
                        priceGroup = new PriceGroup[5];
                        // These older layouts store exactly five names here, with no count written
                        // before them.
                        for (int i = 0; i < priceGroup.Length; i++)
                        {
                            priceGroup[i] = new PriceGroup();
                            // Only Name is read from the file; the other PriceGroup members keep
                            // the values a new instance starts with.
                            priceGroup[i].Name = openSettingsReader.ReadString();
                        }
                    }

                    // Antalet dokumentstorlekar att läsa in
                    Int16 documentSizeRead = Convert.ToInt16(openSettingsReader.ReadString());

                    // Lasta pixelPerCm
                    floatPixelPerCm = Convert.ToSingle(openSettingsReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);

                    // Inlasta dokumentstorlekar
                    try
                    {
                        // The previous array is replaced, so after a successful load documentSize
                        // holds only the sizes from the file.
                        documentSize = null;
                    }
                    catch (Exception)
                    {
                    }

                    // Skapa ny instans med tomma värden
                    documentSize = new DocumentSize[documentSizeRead];
                    // The count read earlier sets the length. A count of 0 gives an empty array
                    // and both loops are skipped. A negative count makes the allocation throw,
                    // which is handled as a failed attempt. Every slot gets an instance before any
                    // field is set.
                    for (int i = 0; i < documentSize.Length; i++)
                        documentSize[i] = new DocumentSize();

                    // Each entry takes three consecutive strings: X, then Y, then Name.
                    for (int i = 0; i < documentSizeRead; i++)
                    {
                        // Lasta X
                        double x;
                        // Values go through float precision before being stored as double. A
                        // stored "2.1" comes back as about 2.0999999.
                        x = Convert.ToSingle(openSettingsReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        // SaveSettings writes the double in the current culture. A Swedish "2,5"
                        // becomes "2.5" after Replace and parses as 2.5 under the invariant
                        // culture.
                        documentSize[i].X = x;

                        // Lasta Y
                        double y;
                        y = Convert.ToSingle(openSettingsReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        documentSize[i].Y = y;

                        // Lasta Name
                        documentSize[i].Name = openSettingsReader.ReadString();

                        // Kontrollera X
                        if (documentSize[i].X > 99)
                            documentSize[i].X = 99;
                        // Clamping happens after Name has been read, so it does not change the
                        // read position. Example: a stored X of 0.4 becomes 1, and 150 becomes 99.
                        if (documentSize[i].X < 1)
                            documentSize[i].X = 1;

                        // Kontrollera Y
                        if (documentSize[i].Y > 99)
                            documentSize[i].Y = 99;
                        // Y uses the same 1 to 99 range as X.
                        if (documentSize[i].Y < 1)
                            documentSize[i].Y = 1;
                    }

                    // Terms, units, VAT rates, countries and titles were only stored up to version
                    // 14. Currencies, read below, were only stored up to version 13. Newer files
                    // go straight from document sizes to the message flags.
                    if (version <= 14)
                    {
                        // In these older layouts the term count follows the last document size
                        // directly.
                        Int16 termRead = Convert.ToInt16(openSettingsReader.ReadString());

                        // Inlasta leveranstider
                        try
                        {
                            term = null;
                        }
                        catch (Exception)
                        {
                        }

                        // Skapa ny instans med tomma värden
                        term = new Terms[termRead];
                        for (int i = 0; i < term.Length; i++)
                            term[i] = new Terms();

                        for (int i = 0; i < termRead; i++)
                        {
                            term[i].Name = openSettingsReader.ReadString();
                            // Each term is a Name and Days pair. Days must parse as Int16, so a
                            // value outside -32768 to 32767 fails the whole attempt.
                            term[i].Days = Convert.ToInt16(openSettingsReader.ReadString());
                        }

                        // The outer block already requires version <= 14, so this test is always
                        // true here. Units are read only right after terms.
                        if (version <= 14)
                        {
                            // Each unit takes two strings, Name and then Abbreviation.
                            Int16 unitRead = Convert.ToInt16(openSettingsReader.ReadString());

                            // Inlasta Enheter
                            try
                            {
                                unit = null;
                            }
                            catch (Exception)
                            {
                            }

                            // Skapa ny instans med tomma värden
                            unit = new Units[unitRead];
                            for (int i = 0; i < unit.Length; i++)
                                unit[i] = new Units();

                            for (int i = 0; i < unitRead; i++)
                            {
                                unit[i].Name = openSettingsReader.ReadString();
                                unit[i].Abbreviation = openSettingsReader.ReadString();
                            }
                        }
                    }

                    // This block ends one version earlier than its neighbours. A version 14 file
                    // has no currency block between units and VAT.
                    if (version <= 13)
                    {
                        // Each currency record has twelve fixed strings plus the version-gated
                        // ones below. A version 9 record is 12 strings, version 10 is 14, and
                        // versions 11 to 13 are 15.
                        Int16 valutaRead = Convert.ToInt16(openSettingsReader.ReadString());

                        // Inlasta valutor
                        try
                        {
                            currency = null;
                        }
                        catch (Exception)
                        {
                        }

                        // Skapa ny instans med tomma värden
                        currency = new Currencies[valutaRead];
                        for (int i = 0; i < currency.Length; i++)
                            currency[i] = new Currencies();

                        for (int i = 0; i < valutaRead; i++)
                        {
                            currency[i].International = openSettingsReader.ReadString();
                            currency[i].Name = openSettingsReader.ReadString();
                            currency[i].Abbreviation = openSettingsReader.ReadString();
                            currency[i].Suffix = Convert.ToBoolean(openSettingsReader.ReadString());
                            currency[i].Decimals = Convert.ToInt16(openSettingsReader.ReadString());
                            // Round, Ignore and Redebit are parsed with the current culture.
                            // Unlike the document sizes, no comma is replaced first.
                            currency[i].Round = Convert.ToDouble(openSettingsReader.ReadString());
                            currency[i].Divider = Convert.ToBoolean(openSettingsReader.ReadString());
                            currency[i].StringDivider = openSettingsReader.ReadString();
                            currency[i].UseInternational = Convert.ToBoolean(openSettingsReader.ReadString());
                            currency[i].UseAbbreviation = Convert.ToBoolean(openSettingsReader.ReadString());
                            currency[i].Ignore = Convert.ToDouble(openSettingsReader.ReadString());
                            currency[i].Redebit = Convert.ToDouble(openSettingsReader.ReadString());
                            // Inside a currency record, fields appear in the order they were
                            // added: RoundUp and RoundDown from version 10, Default from version
                            // 11.
                            if (version >= 10)
                            {
                                currency[i].RoundUp = Convert.ToBoolean(openSettingsReader.ReadString());
                                currency[i].RoundDown = Convert.ToBoolean(openSettingsReader.ReadString());
                            }
                            if (version >= 11)
                            {
                                currency[i].Default = Convert.ToBoolean(openSettingsReader.ReadString());
                            }
                        }
                    }

                    // For version 14 the VAT count follows the units directly. For 13 and earlier
                    // it follows the currency records.
                    if (version <= 14)
                    {
                        // The name is kept as it stands; the value read is the number of VAT
                        // entries that follow.
                        Int16 moms23_5Read = Convert.ToInt16(openSettingsReader.ReadString());

                        // Inlasta momser
                        try
                        {
                            vat = null;
                        }
                        catch (Exception)
                        {
                        }

                        // Skapa ny instans med tomma värden
                        vat = new Vats[moms23_5Read];
                        for (int i = 0; i < vat.Length; i++)
                            vat[i] = new Vats();

                        for (int i = 0; i < moms23_5Read; i++)
                        {
                            vat[i].Name = openSettingsReader.ReadString();
                            // Percentage is parsed as a float using the current culture.
                            vat[i].Percentage = Convert.ToSingle(openSettingsReader.ReadString());
                        }

                        if (version <= 14)
                        {
                            // The nested checks repeat the outer version test, so countries and
                            // titles are read whenever VAT is. Each country is a Name and Currency
                            // pair of strings.
                            Int16 landRead = Convert.ToInt16(openSettingsReader.ReadString());

                            // Inlasta språk
                            try
                            {
                                country = null;
                            }
                            catch (Exception)
                            {
                            }

                            // Skapa ny instans med tomma värden
                            country = new Countries[landRead];
                            for (int i = 0; i < country.Length; i++)
                                country[i] = new Countries();

                            for (int i = 0; i < landRead; i++)
                            {
                                country[i].Name = openSettingsReader.ReadString();
                                // Currency is kept as a raw string; this method does not link it
                                // to the currency array.
                                country[i].Currency = openSettingsReader.ReadString();
                            }

                            if (version <= 14)
                            {
                                // Each title is a single string.
                                Int16 titelRead = Convert.ToInt16(openSettingsReader.ReadString());

                                // Inlasta titlar
                                try
                                {
                                    title = null;
                                }
                                catch (Exception)
                                {
                                }

                                // Skapa ny instans med tomma värden
                                title = new Titles[titelRead];
                                for (int i = 0; i < title.Length; i++)
                                    title[i] = new Titles();

                                for (int i = 0; i < titelRead; i++)
                                {
                                    title[i].Name = openSettingsReader.ReadString();
                                }
                            }
                        }
                    }

                    // These three flags and the search limit are present in every version, so they
                    // are read without a version check.
                    boolMessageValidate = Convert.ToBoolean(openSettingsReader.ReadString());
                    boolMessageDelete = Convert.ToBoolean(openSettingsReader.ReadString());
                    boolMessageHelp = Convert.ToBoolean(openSettingsReader.ReadString());

                    // Max antal sökresultat
                    searchMaxResults = Convert.ToInt16(openSettingsReader.ReadString());

                    // Numbering, OCR, reminder and standard discount fields exist only up to
                    // version 14. Newer files go from the search limit straight to the file-export
                    // fields.
                    if (version <= 14)
                    {
                        // A fixed run of 32 strings with no count in front. Each must parse into
                        // its field's type in exactly this order, or the attempt fails.
                        minimumOrderNumber = Convert.ToInt32(openSettingsReader.ReadString());
                        separateOrderNumber = Convert.ToBoolean(openSettingsReader.ReadString());
                        increamentOrderNumber = Convert.ToInt32(openSettingsReader.ReadString());
                        minimumTicketNumber = Convert.ToInt32(openSettingsReader.ReadString());
                        increamentTicketNumber = Convert.ToInt32(openSettingsReader.ReadString());
                        minimumAgreementNumber = Convert.ToInt32(openSettingsReader.ReadString());
                        increamentAgreementNumber = Convert.ToInt32(openSettingsReader.ReadString());
                        minimumCustomerNumber = Convert.ToInt32(openSettingsReader.ReadString());
                        increamentCustomerNumber = Convert.ToInt32(openSettingsReader.ReadString());
                        generateCustomerNumber = Convert.ToBoolean(openSettingsReader.ReadString());
                        minimumBillNumber = Convert.ToInt32(openSettingsReader.ReadString());
                        increamentBillNumber = Convert.ToInt32(openSettingsReader.ReadString());
                        minimumCreditBillNumber = Convert.ToInt32(openSettingsReader.ReadString());
                        increamentCreditBillNumber = Convert.ToInt32(openSettingsReader.ReadString());
                        minimumFeeNumber = Convert.ToInt32(openSettingsReader.ReadString());
                        increamentFeeNumber = Convert.ToInt32(openSettingsReader.ReadString());
                        ocrUse = Convert.ToBoolean(openSettingsReader.ReadString());
                        ocrCustomerNumber = Convert.ToBoolean(openSettingsReader.ReadString());
                        ocrBillNumber = Convert.ToBoolean(openSettingsReader.ReadString());
                        ocrOrganisationNumber = Convert.ToBoolean(openSettingsReader.ReadString());
                        ocrCustomerNumberOrder = Convert.ToInt16(openSettingsReader.ReadString());
                        ocrBillNumberOrder = Convert.ToInt16(openSettingsReader.ReadString());
                        ocrOrganisationNumberOrder = Convert.ToInt16(openSettingsReader.ReadString());
                        maximumOcrNumber = Convert.ToInt16(openSettingsReader.ReadString());
                        minimumOcrNumber = Convert.ToInt16(openSettingsReader.ReadString());
                        fillOcrNumber = openSettingsReader.ReadString();
                        maxBillRemind = Convert.ToInt16(openSettingsReader.ReadString());
                        feeBillRemind = Convert.ToInt16(openSettingsReader.ReadString());
                        maxOneBillRemind = Convert.ToBoolean(openSettingsReader.ReadString());
                        boolRebillRees = Convert.ToBoolean(openSettingsReader.ReadString());
                        boolUpdateFeeDescription = Convert.ToBoolean(openSettingsReader.ReadString());
                        strUpdateFeeDescription = openSettingsReader.ReadString();

                        // The discount count follows the fee description. Each discount is one
                        // float string.
                        Int16 standardDiscountRead = Convert.ToInt16(openSettingsReader.ReadString());

                        // Inlasta standardrabatter
                        try
                        {
                            standardDiscount = null;
                        }
                        catch (Exception)
                        {
                        }

                        // Skapa ny instans med tomma värden
                        standardDiscount = new StandardDiscounts[standardDiscountRead];
                        for (int i = 0; i < standardDiscount.Length; i++)
                            standardDiscount[i] = new StandardDiscounts();

                        for (int i = 0; i < standardDiscountRead; i++)
                        {
                            standardDiscount[i].Percent = Convert.ToSingle(openSettingsReader.ReadString());
                        }
                    }

                    // File-export basics are present in every version. The per-document name and
                    // path fields below were added in versions 2, 3 and 13.
                    saveFileAuto = Convert.ToBoolean(openSettingsReader.ReadString());
                    saveFileResolution = Convert.ToInt16(openSettingsReader.ReadString());
                    saveFileBit = Convert.ToInt16(openSettingsReader.ReadString());
                    saveFileFormat = openSettingsReader.ReadString();
                    saveFileTransparent = Convert.ToBoolean(openSettingsReader.ReadString());
                    // Names and paths are stored as read, and an empty string stays empty.
                    saveFileNameBill = openSettingsReader.ReadString();
                    saveFileNameBillRemind = openSettingsReader.ReadString();
                    saveFileNameCreditBill = openSettingsReader.ReadString();
                    saveFilePathBill = openSettingsReader.ReadString();
                    saveFilePathBillRemind = openSettingsReader.ReadString();
                    saveFilePathCreditBill = openSettingsReader.ReadString();

                    // Files older than version 2 do not have these customer, agreement and cancel
                    // names and paths, so these fields keep the values they already held.
                    if (version >= 2)
                    {
                        saveFileNameDocumentCustomer = openSettingsReader.ReadString();
                        saveFileNameDocumentAgreement = openSettingsReader.ReadString();
                        saveFileNameDocumentCancel = openSettingsReader.ReadString();
                        saveFilePathDocumentCustomer = openSettingsReader.ReadString();
                        saveFilePathDocumentAgreement = openSettingsReader.ReadString();
                        saveFilePathDocumentCancel = openSettingsReader.ReadString();
                    }

                    // Twelve flags: the six print-date flags first, then the six document-date
                    // flags, in the same document order as the names above.
                    if (version >= 3)
                    {
                        saveFileBillPrintDate = Convert.ToBoolean(openSettingsReader.ReadString());
                        saveFileBillRemindPrintDate = Convert.ToBoolean(openSettingsReader.ReadString());
                        saveFileCreditBillPrintDate = Convert.ToBoolean(openSettingsReader.ReadString());
                        saveFileDocumentCustomerPrintDate = Convert.ToBoolean(openSettingsReader.ReadString());
                        saveFileDocumentAgreementPrintDate = Convert.ToBoolean(openSettingsReader.ReadString());
                        saveFileDocumentCancelPrintDate = Convert.ToBoolean(openSettingsReader.ReadString());
                        saveFileBillDocumentDate = Convert.ToBoolean(openSettingsReader.ReadString());
                        saveFileBillRemindDocumentDate = Convert.ToBoolean(openSettingsReader.ReadString());
                        saveFileCreditBillDocumentDate = Convert.ToBoolean(openSettingsReader.ReadString());
                        saveFileDocumentCustomerDocumentDate = Convert.ToBoolean(openSettingsReader.ReadString());
                        saveFileDocumentAgreementDocumentDate = Convert.ToBoolean(openSettingsReader.ReadString());
                        saveFileDocumentCancelDocumentDate = Convert.ToBoolean(openSettingsReader.ReadString());
                    }

                    // The offer fields come right after the version 3 date flags even though
                    // version 13 is much later, because that is where they sit in the file.
                    if (version >= 13)
                    {
                        saveFileNameOffer = openSettingsReader.ReadString();
                        saveFilePathOffer = openSettingsReader.ReadString();
                        saveFileOfferPrintDate = Convert.ToBoolean(openSettingsReader.ReadString());
                        saveFileOfferDocumentDate = Convert.ToBoolean(openSettingsReader.ReadString());
                    }

                    // These six fields are read for every version.
                    boolOptimizePerformance = Convert.ToBoolean(openSettingsReader.ReadString());
                    boolAdvancedSearchAuto = Convert.ToBoolean(openSettingsReader.ReadString());
                    boolAdvancedSearchOpen = Convert.ToBoolean(openSettingsReader.ReadString());
                    boolUnmarkNewAuto = Convert.ToBoolean(openSettingsReader.ReadString());
                    boolUnmarkNewDays = Convert.ToBoolean(openSettingsReader.ReadString());
                    intUnmarkNewDays = Convert.ToInt16(openSettingsReader.ReadString());

                    // This one version 4 flag sits here. The other version 4 fields come later,
                    // after the insert-document flags.
                    if (version >= 4)
                    {
                        boolIncludeAllSubstrings = Convert.ToBoolean(openSettingsReader.ReadString());
                    }

                    // Read for every version, between the two version-gated blocks around it.
                    maxDropDown = Convert.ToInt16(openSettingsReader.ReadString());
                    fillCustomerComboBoxes = Convert.ToBoolean(openSettingsReader.ReadString());
                    customerSearchHistory = Convert.ToInt16(openSettingsReader.ReadString());

                    // A second version 3 block. It follows the drop-down and history fields, so
                    // the two version 3 blocks are not next to each other in the file.
                    if (version >= 3)
                    {
                        boolInsertDocumentAgreement = Convert.ToBoolean(openSettingsReader.ReadString());
                        boolInsertDocumentAgreementAsk = Convert.ToBoolean(openSettingsReader.ReadString());
                        boolInsertDocumentCancel = Convert.ToBoolean(openSettingsReader.ReadString());
                        boolInsertDocumentCancelAsk = Convert.ToBoolean(openSettingsReader.ReadString());
                    }

                    // Twenty-one strings: four metadata strings, six security flags, two
                    // passwords, the 40-bit flag and eight permission flags.
                    if (version >= 4)
                    {
                        pdfTitle = openSettingsReader.ReadString();
                        pdfAuthor = openSettingsReader.ReadString();
                        pdfSubject = openSettingsReader.ReadString();
                        pdfKeywords = openSettingsReader.ReadString();
                        pdfSecurityBill = Convert.ToBoolean(openSettingsReader.ReadString());
                        pdfSecurityBillRemind = Convert.ToBoolean(openSettingsReader.ReadString());
                        pdfSecurityCreditBill = Convert.ToBoolean(openSettingsReader.ReadString());
                        pdfSecurityDocumentAgreement = Convert.ToBoolean(openSettingsReader.ReadString());
                        pdfSecurityDocumentCustomer = Convert.ToBoolean(openSettingsReader.ReadString());
                        pdfSecurityDocumentCancel = Convert.ToBoolean(openSettingsReader.ReadString());
                        pdfUserPassword = openSettingsReader.ReadString();
                        pdfOwnerPassword = openSettingsReader.ReadString();
                        pdfEncrypted40Bit = Convert.ToBoolean(openSettingsReader.ReadString());
                        pdfPermitAccessibilityExtractContent = Convert.ToBoolean(openSettingsReader.ReadString());
                        pdfPermitAnnotations = Convert.ToBoolean(openSettingsReader.ReadString());
                        pdfPermitAssembleDocument = Convert.ToBoolean(openSettingsReader.ReadString());
                        pdfPermitExtractContent = Convert.ToBoolean(openSettingsReader.ReadString());
                        pdfPermitFormsFill = Convert.ToBoolean(openSettingsReader.ReadString());
                        pdfPermitFullQualityPrint = Convert.ToBoolean(openSettingsReader.ReadString());
                        pdfPermitModifyDocument = Convert.ToBoolean(openSettingsReader.ReadString());
                        pdfPermitPrint = Convert.ToBoolean(openSettingsReader.ReadString());
                    }

                    if (version >= 6)
                    {
                        // Only "ASC", "DESC" or an empty string is kept. Anything else is reset to
                        // "", because this value is later used as a sort order.
                        string readSortOrder = openSettingsReader.ReadString();

                        // The value read is assigned first, so the test below checks the same
                        // string whether it uses readSortOrder or sqlOrderResults.
                        sqlOrderResults = readSortOrder;

                        // The comparison is case-sensitive. A stored "asc" is reset to "", while
                        // "ASC" is kept.
                        if (readSortOrder != "ASC" &&
                            sqlOrderResults != "DESC" &&
                            sqlOrderResults != "")
                        {
                            sqlOrderResults = "";
                        }
                    }

                    if (version >= 7)
                    {
                        // The server name and the port are kept as strings; only the timeout is
                        // parsed, as Int16.
                        emailSmptServer = openSettingsReader.ReadString();
                        emailPort = openSettingsReader.ReadString();
                        // A timeout that does not parse fails the attempt. A timeout that parses
                        // but is out of range is corrected by the checks at the end of the method.
                        emailTimeOut = Convert.ToInt16(openSettingsReader.ReadString());
                        emailPickupDirectoryLocation = openSettingsReader.ReadString();
                        emailSpecifiedPickupDirectory = Convert.ToBoolean(openSettingsReader.ReadString());
                        emailFileName = openSettingsReader.ReadString();
                    }

                    if (version >= 9)
                    {
                        // Like the timeout, Wait and Max are range-checked at the end of the
                        // method.
                        emailWait = Convert.ToInt16(openSettingsReader.ReadString());
                        emailMax = Convert.ToInt16(openSettingsReader.ReadString());
                    }

                    // The version gates below are not in ascending order (16, 17, 8, 12, 18). That
                    // follows the order the fields sit in the file, and SaveSettings writes them
                    // in this same sequence.
                    if (version >= 16)
                    {
                        emailPreventSleepMode = Convert.ToBoolean(openSettingsReader.ReadString());
                    }

                    if (version >= 17)
                    {
                        // Username and password are stored through EnCryptString when saved and
                        // are reversed here. Both sides must use the matching pair.
                        emailUsername = DeCryptString(openSettingsReader.ReadString());
                        emailPassword = DeCryptString(openSettingsReader.ReadString());
                        emailSsl = Convert.ToBoolean(openSettingsReader.ReadString());
                    }

                    if (version >= 8)
                    {
                        // The culture name and the code page are also written to the simplified
                        // file by SaveSimplifiedSettings.
                        cultureName = openSettingsReader.ReadString();
                        // Parsed as Int32, unlike most other numeric fields here, which are Int16.
                        encodingCodePage = Convert.ToInt32(openSettingsReader.ReadString());
                    }

                    if (version >= 12)
                    {
                        // Parsed as Int32 and stored without a range check.
                        intUpdateCurrentListMax = Convert.ToInt32(openSettingsReader.ReadString());
                    }

                    if (version >= 18)
                    {
                        // The text-document name, path and date flag sit after the list maximum,
                        // in the same order SaveSettings writes them.
                        saveFileNameTextDocument = openSettingsReader.ReadString();
                        saveFilePathTextDocument = openSettingsReader.ReadString();
                        saveFileDateTextDocument = Convert.ToBoolean(openSettingsReader.ReadString());
                    }

                    if (version >= 19)
                    {
                        // Three flags in a fixed order: suggest city, add capital cities, add
                        // cities.
                        customerSuggestCity = Convert.ToBoolean(openSettingsReader.ReadString());
                        customerAddCitiesCapital = Convert.ToBoolean(openSettingsReader.ReadString());
                        customerAddCities = Convert.ToBoolean(openSettingsReader.ReadString());
                    }
                    else
                    {
                        // Files older than version 19 get these fixed defaults. Most other gated
                        // fields above are left as they were instead.
                        customerSuggestCity = true;
                        customerAddCitiesCapital = false;
                        customerAddCities = false;
                    }

                    if (version >= 20)
                    {
                        // The last field in a version 20 file.
                        customerSuggestCountry = Convert.ToBoolean(openSettingsReader.ReadString());
                    }
                    else
                    {
                        // Files older than version 20 default to suggesting a country.
                        customerSuggestCountry = true;
                    }

                    // Kontrollera max och min värden
                    if (emailTimeOut < 1 ||
                        emailTimeOut > 9999)
                    {
                        // An out-of-range value becomes 1, not the nearest limit, so both 0 and
                        // 10000 become 1. The check also runs for files older than version 7,
                        // where the value was not read and keeps what it held before.
                        emailTimeOut = 1;
                    }

                    if (emailWait < 1 ||
                        emailWait > 9999)
                    {
                        // emailWait and emailMax follow the same rule. For files older than
                        // version 9 they are checked even though they were not read.
                        emailWait = 1;
                    }

                    if (emailMax < 1 ||
                        emailMax > 9999)
                    {
                        emailMax = 1;
                    }

                    // Closing the stream releases the file before the method returns.
                    openSettings.Close();
                    // Written back only after every field has been read and checked.
                    Text = originalTitle;
                    return true;
                }
                catch (Exception ex)
                {
                    try
                    {
                        // openSettings may still be null if the constructor threw, so any error
                        // from Close is ignored.
                        openSettings.Close();
                    }
                    catch (Exception)
                    {
                        /* Ignore */
                    }

                    // A missing file is not retried, since waiting will not make it appear. The
                    // caller gets false and can fall back to defaults.
                    if (ex is FileNotFoundException)
                    {
                        // The finally block still runs, so ProcessStop is called before this
                        // return. A missing directory raises DirectoryNotFoundException rather
                        // than FileNotFoundException, so it takes the retry path instead.
                        return false;
                    }
                    else
                        System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
                }
                finally
                {
                    // ProcessStart runs once before the loop, while this runs at the end of every
                    // attempt. With retries, ProcessStop can run several times for one
                    // ProcessStart.
                    ProcessStop();
                }
                // This runs only after a failed attempt; every successful path has already
                // returned.
                levelLoadAttempt++;
            }
            // Reached when every attempt failed with an error other than a missing file, or when
            // maxLoadAttempts is zero or less.
            Text = originalTitle;
            return false;
        }

        /// <summary>
        /// Writes only the format header, culture name and code page to EEset_Simple.bin. This file
        /// is separate from the full settings file. FileMode.Create overwrites an existing file.
        /// </summary>
        private bool SaveSimplifiedSettings()
        {
            // Declared outside the loop so that the catch and the cleanup after the loop can reach
            // the stream from the latest attempt.
            FileStream saveSettings = null;
            // Counts failed attempts; success returns from inside the loop.
            Int32 levelSaveAttempt = 0;

            // If maxSaveAttempts is zero or less, nothing is written and the method returns false.
            while (levelSaveAttempt < maxSaveAttempts)
            {
                try
                {
                    // FileMode.Create truncates an existing file, so each attempt starts from an
                    // empty file.
                    saveSettings = new FileStream(binDirectory + "EEset_Simple.bin", FileMode.Create);
                    // The header written next is ten characters long, so the header rule in
                    // LoadSettings would read it as version 20.
                    BinaryWriter saveSettingsWriter = new BinaryWriter(saveSettings);

                    // Skriva format
                    saveSettingsWriter.Write("Settings20");

                    // Språk
                    saveSettingsWriter.Write(cultureName);

                    // Codepage
                    saveSettingsWriter.Write(encodingCodePage.ToString());

                    // Closing the stream flushes its buffered bytes to the file before true is
                    // returned.
                    saveSettings.Close();
                    // Only the three strings above are written; this file holds none of the other
                    // settings.
                    return true;
                }
                catch (Exception)
                {
                    try
                    {
                        // This can throw if the stream was never created; the error is ignored so
                        // the retry still happens.
                        saveSettings.Close();
                    }
                    catch (Exception)
                    {
                        /* Ignore */
                    }
                    // On failure, waits and tries again up to maxSaveAttempts times. A file that
                    // was only partly written is overwritten on the next try.
                    System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
                }
                // Only failed attempts reach this increment.
                levelSaveAttempt++;
            }
            // When all attempts fail, the stream from the last try may still be open or may be
            // null, so Close errors are ignored.
            try
            {
                saveSettings.Close();
            }
            catch (Exception)
            {
                /* Ignore */
            }
            // Callers get false after maxSaveAttempts failures.
            return false;
        }

        /// <summary>
        /// Always writes the newest layout ("Settings20"). Legacy blocks that only versions 14 and
        /// earlier held are never written. The order of writes below must match the non-legacy read
        /// order in LoadSettings exactly, and any new field needs a new version number and a
        /// matching gated read.
        /// </summary>
        private bool SaveSettings()
        {
            // Declared before the loop; each attempt wraps a new writer around a new stream.
            BinaryWriter saveSettingsWriter;

            // Kept so that the "Sparar Inställningar..." suffix added after a failed attempt can
            // be removed again.
            string originalTitle = Text;
            // Declared outside the loop so the catch and the final cleanup can close the latest
            // stream.
            FileStream saveSettings = null;

            Int32 levelSaveAttempt = 0;
            // If maxSaveAttempts is zero or less, EEset.bin is not touched and false is returned.
            while (levelSaveAttempt < maxSaveAttempts)
            {
                try
                {
                    // Create truncates EEset.bin on each attempt. A failed attempt can leave the
                    // file empty or part-written until a later attempt succeeds.
                    saveSettings = new FileStream(binDirectory + "EEset.bin", FileMode.Create);
                    // The same writer is used for every field of this attempt; each Write(string)
                    // adds a length prefix that LoadSettings' ReadString relies on.
                    saveSettingsWriter = new BinaryWriter(saveSettings);

                    // Skriva format 
                    saveSettingsWriter.Write("Settings20");

                    // Antal dokumentstorlekar
                    saveSettingsWriter.Write(documentSize.Length.ToString());

                    // Spara pixelPerCm
                    saveSettingsWriter.Write(floatPixelPerCm.ToString());

                    // Writing data
                    for (Int32 i = 0; i < documentSize.Length; i++)
                    {
                        // Spara X
                        saveSettingsWriter.Write(documentSize[i].X.ToString());

                        // Spara Y
                        saveSettingsWriter.Write(documentSize[i].Y.ToString());

                        // Spara Name
                        saveSettingsWriter.Write(documentSize[i].Name);
                    }

                    // Nothing is written between the last document size and these flags. This is
                    // the layout LoadSettings reads for versions above 14.
                    saveSettingsWriter.Write(boolMessageValidate.ToString());
                    saveSettingsWriter.Write(boolMessageDelete.ToString());
                    saveSettingsWriter.Write(boolMessageHelp.ToString());

                    // Max antal sökresultat
                    saveSettingsWriter.Write(searchMaxResults.ToString());

                    // The export basics follow the search limit, as they do for every version in
                    // LoadSettings.
                    saveSettingsWriter.Write(saveFileAuto.ToString());
                    saveSettingsWriter.Write(saveFileResolution.ToString());
                    saveSettingsWriter.Write(saveFileBit.ToString());
                    saveSettingsWriter.Write(saveFileFormat);
                    saveSettingsWriter.Write(saveFileTransparent.ToString());

                    // BinaryWriter.Write(string) throws on null, so every string field written
                    // here must be non-null, or the attempt fails and is retried.
                    saveSettingsWriter.Write(saveFileNameBill);
                    saveSettingsWriter.Write(saveFileNameBillRemind);
                    saveSettingsWriter.Write(saveFileNameCreditBill);
                    saveSettingsWriter.Write(saveFilePathBill);
                    saveSettingsWriter.Write(saveFilePathBillRemind);
                    saveSettingsWriter.Write(saveFilePathCreditBill);

                    // These version 2 fields are always written now, right after the bill names
                    // and paths.
                    saveSettingsWriter.Write(saveFileNameDocumentCustomer);
                    saveSettingsWriter.Write(saveFileNameDocumentAgreement);
                    saveSettingsWriter.Write(saveFileNameDocumentCancel);
                    saveSettingsWriter.Write(saveFilePathDocumentCustomer);
                    saveSettingsWriter.Write(saveFilePathDocumentAgreement);
                    saveSettingsWriter.Write(saveFilePathDocumentCancel);

                    // Twelve flags, print dates then document dates, matching the version 3 read.
                    saveSettingsWriter.Write(saveFileBillPrintDate.ToString());
                    saveSettingsWriter.Write(saveFileBillRemindPrintDate.ToString());
                    saveSettingsWriter.Write(saveFileCreditBillPrintDate.ToString());
                    saveSettingsWriter.Write(saveFileDocumentCustomerPrintDate.ToString());
                    saveSettingsWriter.Write(saveFileDocumentAgreementPrintDate.ToString());
                    saveSettingsWriter.Write(saveFileDocumentCancelPrintDate.ToString());

                    saveSettingsWriter.Write(saveFileBillDocumentDate.ToString());
                    saveSettingsWriter.Write(saveFileBillRemindDocumentDate.ToString());
                    saveSettingsWriter.Write(saveFileCreditBillDocumentDate.ToString());
                    saveSettingsWriter.Write(saveFileDocumentCustomerDocumentDate.ToString());
                    saveSettingsWriter.Write(saveFileDocumentAgreementDocumentDate.ToString());
                    saveSettingsWriter.Write(saveFileDocumentCancelDocumentDate.ToString());

                    // Version 13 offer fields, placed after the date flags as LoadSettings
                    // expects.
                    saveSettingsWriter.Write(saveFileNameOffer);
                    saveSettingsWriter.Write(saveFilePathOffer);
                    saveSettingsWriter.Write(saveFileOfferPrintDate.ToString());
                    saveSettingsWriter.Write(saveFileOfferDocumentDate.ToString());

                    // Fields that LoadSettings reads for every version.
                    saveSettingsWriter.Write(boolOptimizePerformance.ToString());
                    saveSettingsWriter.Write(boolAdvancedSearchAuto.ToString());
                    saveSettingsWriter.Write(boolAdvancedSearchOpen.ToString());
                    saveSettingsWriter.Write(boolUnmarkNewAuto.ToString());
                    saveSettingsWriter.Write(boolUnmarkNewDays.ToString());
                    saveSettingsWriter.Write(intUnmarkNewDays.ToString());

                    // The single version 4 flag goes here, between the unmark settings and
                    // maxDropDown.
                    saveSettingsWriter.Write(boolIncludeAllSubstrings.ToString());

                    saveSettingsWriter.Write(maxDropDown.ToString());
                    saveSettingsWriter.Write(fillCustomerComboBoxes.ToString());
                    saveSettingsWriter.Write(customerSearchHistory.ToString());

                    // The second version 3 block, after the customer history value.
                    saveSettingsWriter.Write(boolInsertDocumentAgreement.ToString());
                    saveSettingsWriter.Write(boolInsertDocumentAgreementAsk.ToString());
                    saveSettingsWriter.Write(boolInsertDocumentCancel.ToString());
                    saveSettingsWriter.Write(boolInsertDocumentCancelAsk.ToString());

                    // The version 4 PDF block: 21 strings in the same order LoadSettings reads
                    // them.
                    saveSettingsWriter.Write(pdfTitle);
                    saveSettingsWriter.Write(pdfAuthor);
                    saveSettingsWriter.Write(pdfSubject);
                    saveSettingsWriter.Write(pdfKeywords);
                    saveSettingsWriter.Write(pdfSecurityBill.ToString());
                    saveSettingsWriter.Write(pdfSecurityBillRemind.ToString());
                    saveSettingsWriter.Write(pdfSecurityCreditBill.ToString());
                    saveSettingsWriter.Write(pdfSecurityDocumentAgreement.ToString());
                    saveSettingsWriter.Write(pdfSecurityDocumentCustomer.ToString());
                    saveSettingsWriter.Write(pdfSecurityDocumentCancel.ToString());
                    saveSettingsWriter.Write(pdfUserPassword);
                    saveSettingsWriter.Write(pdfOwnerPassword);
                    saveSettingsWriter.Write(pdfEncrypted40Bit.ToString());
                    saveSettingsWriter.Write(pdfPermitAccessibilityExtractContent.ToString());
                    saveSettingsWriter.Write(pdfPermitAnnotations.ToString());
                    saveSettingsWriter.Write(pdfPermitAssembleDocument.ToString());
                    saveSettingsWriter.Write(pdfPermitExtractContent.ToString());
                    saveSettingsWriter.Write(pdfPermitFormsFill.ToString());
                    saveSettingsWriter.Write(pdfPermitFullQualityPrint.ToString());
                    saveSettingsWriter.Write(pdfPermitModifyDocument.ToString());
                    saveSettingsWriter.Write(pdfPermitPrint.ToString());

                    // Written as held. On reading, anything other than "ASC", "DESC" or "" is
                    // reset to "".
                    saveSettingsWriter.Write(sqlOrderResults);

                    // Version 7 email fields. The port is written as a string because that is how
                    // it is stored.
                    saveSettingsWriter.Write(emailSmptServer);
                    saveSettingsWriter.Write(emailPort);
                    saveSettingsWriter.Write(emailTimeOut.ToString());
                    saveSettingsWriter.Write(emailPickupDirectoryLocation);
                    saveSettingsWriter.Write(emailSpecifiedPickupDirectory.ToString());
                    saveSettingsWriter.Write(emailFileName);

                    // Version 9 fields, followed by the version 16 sleep flag.
                    saveSettingsWriter.Write(emailWait.ToString());
                    saveSettingsWriter.Write(emailMax.ToString());
                    saveSettingsWriter.Write(emailPreventSleepMode.ToString());
                    // The credentials go through EnCryptString; LoadSettings reads them back with
                    // DeCryptString from version 17 on.
                    saveSettingsWriter.Write(EnCryptString(emailUsername));
                    saveSettingsWriter.Write(EnCryptString(emailPassword));
                    saveSettingsWriter.Write(emailSsl.ToString());

                    // The version 8 fields come after the version 16 and 17 fields, matching the
                    // read order rather than the version order.
                    saveSettingsWriter.Write(cultureName);
                    saveSettingsWriter.Write(encodingCodePage.ToString());

                    // Version 12 field.
                    saveSettingsWriter.Write(intUpdateCurrentListMax.ToString());

                    // Version 18 text-document fields.
                    saveSettingsWriter.Write(saveFileNameTextDocument);
                    saveSettingsWriter.Write(saveFilePathTextDocument);
                    saveSettingsWriter.Write(saveFileDateTextDocument.ToString());

                    // Version 19 flags. Older files get defaults on load instead.
                    saveSettingsWriter.Write(customerSuggestCity.ToString());
                    saveSettingsWriter.Write(customerAddCitiesCapital.ToString());
                    saveSettingsWriter.Write(customerAddCities.ToString());

                    // The version 20 field is the last one written; any new field goes after it
                    // and needs a higher header version.
                    saveSettingsWriter.Write(customerSuggestCountry.ToString());

                    saveSettings.Close();
                    // Removes any "(Sparar Inställningar...)" suffix left by an earlier failed
                    // attempt.
                    Text = originalTitle;
                    return true;
                }
                catch (Exception)
                {
                    try
                    {
                        saveSettings.Close();
                    }
                    catch (Exception)
                    {
                        /* Ignore */
                    }
                    // During the wait between attempts, the title shows that settings are being
                    // saved. It is put back on success or after the last failure.
                    Text = originalTitle + " (" + "Sparar Inställningar..." + ")";
                    // The pause is timeBetweenSaveLoad cast to int milliseconds, the same delay
                    // the load and simplified save loops use.
                    System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
                }
                // Only failed attempts reach this increment.
                levelSaveAttempt++;
            }
            try
            {
                saveSettings.Close();
            }
            catch (Exception)
            {
                /* Ignore */
            }
            // After the last failed attempt the title goes back to its original text before false
            // is returned.
            Text = originalTitle;
            return false;
        }

        #endregion                   
    }
}
