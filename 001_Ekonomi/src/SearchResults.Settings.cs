/*
 * Stores the form's settings in EEset.bin under binDirectory and reads them back into the class's
 * fields, with numbers and booleans converted to text and written through BinaryWriter's string
 * overload. SaveSettings writes the layout tagged "Settings20". LoadSettings parses the tag and,
 * for each version number, reads or skips blocks of fields, so the sequence of reads must mirror
 * the sequence of writes exactly. SaveSimplifiedSettings writes a separate small file holding only
 * the culture name and code page. Each method retries failed attempts, sleeping
 * timeBetweenSaveLoad in between, and the two main methods put back the form title they captured
 * at entry.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace Ekonomi
{
    public partial class SearchResults : Form
    {
        //// •••••••••••• Ladda in LadddaInställningar ••••••••••
        private bool LoadSettings()
        {
            // Returns true only after a complete read of EEset.bin. It returns false at once when
            // the file does not exist, and also after maxLoadAttempts failed tries. The IP lookup
            // and ProcessStart run before the try, so ProcessStop in the finally runs only once
            // the try has been entered. localIpAddress is set whether or not the settings load.
            localIpAddress = GetInformationIpAddress();
            // Captured so the title can be put back on the success path and after the loop.
            string persistentText = this.Text;

            // Paired with ProcessStop in the finally block, which also runs on the early returns
            // inside the retry loop.
            ProcessStart();

            try
            {
                // Declared outside the loop so the catch can close whatever the current attempt
                // opened. It is still null if the first constructor call throws, and on later
                // attempts it may hold a stream that is already closed; the catch's own try around
                // Close absorbs either case.
                FileStream fileIn = null;

                // Every attempt reopens the file and reads from the start. A failed attempt may
                // already have overwritten earlier fields, but the next attempt reads them all
                // again. Example: with a corrupt file every attempt throws partway, and the method
                // sleeps maxLoadAttempts times before returning false.
                for (int tries = 0; tries < maxLoadAttempts; tries++)
                {
                    try
                    {

                        // Open mode with read access: a missing file raises FileNotFoundException,
                        // which the catch turns into an immediate false without retrying.
                        fileIn = new System.IO.FileStream(binDirectory + @"EEset.bin", System.IO.FileMode.Open, System.IO.FileAccess.Read);
                        // The reader is never closed on its own; closing fileIn releases the file
                        // handle.
                        System.IO.BinaryReader fileReader = new System.IO.BinaryReader(fileIn);


                        // The first string is the version tag, the eight-character word "Settings"
                        // followed by the version number, e.g. "Settings20" as SaveSettings writes
                        // it.
                        string versionString = fileReader.ReadString();
                        // Stays 0 when the tag length matches neither form below. Version 0 passes
                        // every "<= 13" and "<= 14" test and fails every ">= n" test, so the
                        // oldest layout is assumed.
                        Int16 settingsVersion = 0;

                        // Length 9 means one digit after the prefix: "Settings7" gives
                        // Substring(8, 1) = "7", version 7. Length 10 means two digits:
                        // "Settings20" gives "20". A tag with three or more digits leaves the
                        // version at 0. A non-digit suffix makes Convert.ToInt16 throw, which
                        // takes the retry path.
                        if (versionString.Length == ("Settings").Length + 1)
                        {
                            settingsVersion = Convert.ToInt16(versionString.Substring(8, 1));
                        }
                        else if (versionString.Length == ("Settings").Length + 2)
                        {
                            settingsVersion = Convert.ToInt16(versionString.Substring(8, 2));
                        }

                        // Blocks guarded by "<= 14" or "<= 13" exist only in older files.
                        // SaveSettings does not write them, so for a version 20 file they are
                        // skipped and those fields keep the values they held before the call.
                        if (settingsVersion <= 14)
                        {
                            // Set values
                            try
                            {
                                priceGroup = null;
                            }
                            catch (Exception)
                            {
                            }
                            // Older layouts hold exactly five price group names with no count in
                            // front of them; the fixed array length decides how many strings are
                            // consumed.
                            priceGroup = new PriceGroup[5];

                            for (Int16 i = 0; i < priceGroup.Length; i++)
                            {
                                priceGroup[i] = new PriceGroup();
                                priceGroup[i].Name = fileReader.ReadString();
                            }
                        }

                        // Unlike the price groups, the document size list starts with its count,
                        // which SaveSettings writes as documentSize.Length. The count comes before
                        // floatPixelPerCm in the stream, so the two reads must stay in this order.
                        Int16 documentSizeLength = Convert.ToInt16(fileReader.ReadString());
                        // Every number in this file is stored as text with ToString in the current
                        // culture. The pixel density and the sizes are read with either a decimal
                        // comma or a decimal point, whichever culture was in effect when the file
                        // was written.
                        floatPixelPerCm = Convert.ToSingle(fileReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        try
                        {
                            documentSize = null;
                        }
                        catch (Exception)
                        {
                        }
                        // The array is rebuilt at the stored count, so a count of 0 gives an empty
                        // list. A negative count makes the allocation throw, which takes the retry
                        // path.
                        documentSize = new DocumentSize[documentSizeLength];

                        // Every element is created before the fill loop so that loop can set
                        // properties on it.
                        for (int i = 0; i < documentSize.Length; i++)
                        {
                            documentSize[i] = new DocumentSize();
                        }

                        for (int i = 0; i < documentSizeLength; i++)
                        {
                            // Each entry is three strings in order: X, Y and name. X and Y pass
                            // through Convert.ToSingle, so they carry float precision even though
                            // they are held in a double.
                            double documentSizeValue = Convert.ToSingle(fileReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                            documentSize[i].X = documentSizeValue;
                            documentSizeValue = Convert.ToSingle(fileReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                            documentSize[i].Y = documentSizeValue;
                            documentSize[i].Name = fileReader.ReadString();

                            // Both dimensions are clamped into 1 to 99 after reading, and only
                            // here; the writer stores them unchecked. A stored X of 120 becomes 99
                            // and a stored Y of 0.5 becomes 1.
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

                        // Terms come first, then units nested inside. Each block is a count
                        // followed by that many records. The inner "<= 14" test repeats the outer
                        // one, so it is true wherever it is reached.
                        if (settingsVersion <= 14)
                        {
                            Int16 termLength = Convert.ToInt16(fileReader.ReadString());
                            try
                            {
                                term = null;
                            }
                            catch (Exception)
                            {
                            }
                            term = new Terms[termLength];

                            for (int i = 0; i < term.Length; i++)
                            {
                                term[i] = new Terms();
                            }

                            // Each term is two strings, a name and a day count. The day count is
                            // parsed as Int16, so a value outside that range throws and takes the
                            // retry path.
                            for (int i = 0; i < termLength; i++)
                            {
                                term[i].Name = fileReader.ReadString();
                                term[i].Days = Convert.ToInt16(fileReader.ReadString());
                            }


                            if (settingsVersion <= 14)
                            {
                                Int16 unitsLength = Convert.ToInt16(fileReader.ReadString());
                                try
                                {
                                    unit = null;
                                }
                                catch (Exception)
                                {
                                }
                                unit = new Units[unitsLength];

                                for (int i = 0; i < unit.Length; i++)
                                {
                                    unit[i] = new Units();
                                }

                                // Each unit is a name followed by its abbreviation, two strings
                                // per entry.
                                for (int i = 0; i < unitsLength; i++)
                                {
                                    unit[i].Name = fileReader.ReadString();
                                    unit[i].Abbreviation = fileReader.ReadString();
                                }
                            }
                        }

                        // Currencies are read only from files up to version 13, one step earlier
                        // than the other legacy blocks. A version 14 file has no currency block
                        // and goes straight on to the VAT block.
                        if (settingsVersion <= 13)
                        {
                            Int16 currencyLength = Convert.ToInt16(fileReader.ReadString());
                            try
                            {
                                currency = null;
                            }
                            catch (Exception)
                            {
                            }
                            currency = new Currencies[currencyLength];

                            for (int i = 0; i < currency.Length; i++)
                            {
                                currency[i] = new Currencies();
                            }

                            // Every currency record has twelve fields in fixed order. Files from
                            // version 10 add two more and files from version 11 add a third. These
                            // version checks must match what each older writer emitted, or every
                            // later field in the file shifts by one or more strings.
                            for (int i = 0; i < currencyLength; i++)
                            {
                                currency[i].International = fileReader.ReadString();
                                currency[i].Name = fileReader.ReadString();
                                currency[i].Abbreviation = fileReader.ReadString();
                                currency[i].Suffix = Convert.ToBoolean(fileReader.ReadString());
                                currency[i].Decimals = Convert.ToInt16(fileReader.ReadString());
                                currency[i].Round = Convert.ToDouble(fileReader.ReadString());
                                currency[i].Divider = Convert.ToBoolean(fileReader.ReadString());
                                currency[i].StringDivider = fileReader.ReadString();
                                currency[i].UseInternational = Convert.ToBoolean(fileReader.ReadString());
                                currency[i].UseAbbreviation = Convert.ToBoolean(fileReader.ReadString());
                                currency[i].Ignore = Convert.ToDouble(fileReader.ReadString());
                                currency[i].Redebit = Convert.ToDouble(fileReader.ReadString());

                                // So a version 10 to 13 file carries RoundUp and RoundDown, and a
                                // version 11 to 13 file also carries Default.
                                if (settingsVersion >= 10)
                                {
                                    currency[i].RoundUp = Convert.ToBoolean(fileReader.ReadString());
                                    currency[i].RoundDown = Convert.ToBoolean(fileReader.ReadString());
                                }

                                if (settingsVersion >= 11)
                                {
                                    currency[i].Default = Convert.ToBoolean(fileReader.ReadString());
                                }
                            }

                        }

                        // VAT rates, then countries, then titles, for version 14 and older. They
                        // are nested, so an inner block is reached only after the outer one has
                        // been read completely.
                        if (settingsVersion <= 14)
                        {
                            Int16 vatLength = Convert.ToInt16(fileReader.ReadString());
                            try
                            {
                                vat = null;
                            }
                            catch (Exception)
                            {
                            }
                            vat = new Vats[vatLength];

                            for (int i = 0; i < vat.Length; i++)
                            {
                                vat[i] = new Vats();
                            }

                            // Each VAT entry is a name and a percentage; the percentage goes
                            // through Convert.ToSingle in the current culture.
                            for (int i = 0; i < vatLength; i++)
                            {
                                vat[i].Name = fileReader.ReadString();
                                vat[i].Percentage = Convert.ToSingle(fileReader.ReadString());
                            }

                            if (settingsVersion <= 14)
                            {
                                Int16 countryLength = Convert.ToInt16(fileReader.ReadString());
                                try
                                {
                                    country = null;
                                }
                                catch (Exception)
                                {
                                }
                                country = new Countries[countryLength];

                                for (int i = 0; i < country.Length; i++)
                                {
                                    country[i] = new Countries();
                                }

                                // Each country record is two strings: a name and a currency
                                // string.
                                for (int i = 0; i < countryLength; i++)
                                {
                                    country[i].Name = fileReader.ReadString();
                                    country[i].Currency = fileReader.ReadString();
                                }

                                if (settingsVersion <= 14)
                                {
                                    Int16 titleLength = Convert.ToInt16(fileReader.ReadString());
                                    try
                                    {
                                        title = null;
                                    }
                                    catch (Exception)
                                    {
                                    }
                                    title = new Titles[titleLength];

                                    for (int i = 0; i < title.Length; i++)
                                    {
                                        title[i] = new Titles();
                                    }

                                    // Each title is a single name string.
                                    for (int i = 0; i < titleLength; i++)
                                    {
                                        title[i].Name = fileReader.ReadString();
                                    }
                                }
                            }
                        }

                        // From here on, the stream holds fields present in every version: the
                        // three message flags and searchMaxResults. They come in the same order
                        // SaveSettings writes them, right after the document sizes.
                        boolMessageValidate = Convert.ToBoolean(fileReader.ReadString());
                        boolMessageDelete = Convert.ToBoolean(fileReader.ReadString());
                        boolMessageHelp = Convert.ToBoolean(fileReader.ReadString());

                        searchMaxResults = Convert.ToInt16(fileReader.ReadString());

                        // Number series, OCR options, reminder settings and standard discounts are
                        // stored only in files up to version 14. This block must be consumed
                        // completely, or the save-file fields after it are read from the wrong
                        // positions.
                        if (settingsVersion <= 14)
                        {
                            // Each series is a minimum and an increment as Int32 text. The order
                            // series also has a separate flag between them, and the customer
                            // series has a generate flag after its increment.
                            minimumOrderNumber = Convert.ToInt32(fileReader.ReadString());
                            separateOrderNumber = Convert.ToBoolean(fileReader.ReadString());
                            increamentOrderNumber = Convert.ToInt32(fileReader.ReadString());

                            minimumTicketNumber = Convert.ToInt32(fileReader.ReadString());

                            increamentTicketNumber = Convert.ToInt32(fileReader.ReadString());

                            minimumAgreementNumber = Convert.ToInt32(fileReader.ReadString());

                            increamentAgreementNumber = Convert.ToInt32(fileReader.ReadString());

                            minimumCustomerNumber = Convert.ToInt32(fileReader.ReadString());
                            increamentCustomerNumber = Convert.ToInt32(fileReader.ReadString());

                            generateCustomerNumber = Convert.ToBoolean(fileReader.ReadString());

                            minimumBillNumber = Convert.ToInt32(fileReader.ReadString());

                            increamentBillNumber = Convert.ToInt32(fileReader.ReadString());

                            minimumCreditBillNumber = Convert.ToInt32(fileReader.ReadString());

                            increamentCreditBillNumber = Convert.ToInt32(fileReader.ReadString());

                            minimumFeeNumber = Convert.ToInt32(fileReader.ReadString());

                            increamentFeeNumber = Convert.ToInt32(fileReader.ReadString());

                            // Three OCR part flags come first, then the order position of the same
                            // three parts, then the maximum and minimum as Int16, then a fill
                            // string.
                            ocrUse = Convert.ToBoolean(fileReader.ReadString());
                            ocrCustomerNumber = Convert.ToBoolean(fileReader.ReadString());
                            ocrBillNumber = Convert.ToBoolean(fileReader.ReadString());
                            ocrOrganisationNumber = Convert.ToBoolean(fileReader.ReadString());

                            ocrCustomerNumberOrder = Convert.ToInt16(fileReader.ReadString());
                            ocrBillNumberOrder = Convert.ToInt16(fileReader.ReadString());
                            ocrOrganisationNumberOrder = Convert.ToInt16(fileReader.ReadString());

                            maximumOcrNumber = Convert.ToInt16(fileReader.ReadString());
                            minimumOcrNumber = Convert.ToInt16(fileReader.ReadString());
                            fillOcrNumber = fileReader.ReadString();

                            // Reminder limits and the fee description flag and text complete the
                            // older option set before the discount list.
                            maxBillRemind = Convert.ToInt16(fileReader.ReadString());
                            feeBillRemind = Convert.ToInt16(fileReader.ReadString());
                            maxOneBillRemind = Convert.ToBoolean(fileReader.ReadString());
                            boolRebillRees = Convert.ToBoolean(fileReader.ReadString());

                            boolUpdateFeeDescription = Convert.ToBoolean(fileReader.ReadString());
                            strUpdateFeeDescription = fileReader.ReadString();

                            // Standard discounts are a count followed by one percentage string per
                            // entry, parsed with Convert.ToSingle in the current culture.
                            Int16 standardDiscountLength = Convert.ToInt16(fileReader.ReadString());
                            try
                            {
                                standardDiscount = null;
                            }
                            catch (Exception)
                            {
                            }
                            standardDiscount = new StandardDiscounts[standardDiscountLength];

                            for (int i = 0; i < standardDiscount.Length; i++)
                            {
                                standardDiscount[i] = new StandardDiscounts();
                            }

                            for (int i = 0; i < standardDiscountLength; i++)
                            {
                                standardDiscount[i].Percent = Convert.ToSingle(fileReader.ReadString());
                            }
                        }

                        // Save-to-file options are read for every version. The names and paths for
                        // the three bill kinds are unconditional, while the three document kinds
                        // were added in version 2.
                        saveFileAuto = Convert.ToBoolean(fileReader.ReadString());

                        saveFileResolution = Convert.ToInt16(fileReader.ReadString());

                        saveFileBit = Convert.ToInt16(fileReader.ReadString());

                        saveFileFormat = fileReader.ReadString();


                        saveFileTransparent = Convert.ToBoolean(fileReader.ReadString());


                        saveFileNameBill = fileReader.ReadString();
                        saveFileNameBillRemind = fileReader.ReadString();
                        saveFileNameCreditBill = fileReader.ReadString();

                        saveFilePathBill = fileReader.ReadString();
                        saveFilePathBillRemind = fileReader.ReadString();
                        saveFilePathCreditBill = fileReader.ReadString();

                        // From version 2: the three document names, then their three paths, in the
                        // same customer, agreement, cancel order SaveSettings uses.
                        if (settingsVersion >= 2)
                        {
                            saveFileNameDocumentCustomer = fileReader.ReadString();
                            saveFileNameDocumentAgreement = fileReader.ReadString();
                            saveFileNameDocumentCancel = fileReader.ReadString();

                            saveFilePathDocumentCustomer = fileReader.ReadString();
                            saveFilePathDocumentAgreement = fileReader.ReadString();
                            saveFilePathDocumentCancel = fileReader.ReadString();
                        }

                        // Version 3 adds twelve flags: six print-date flags, then six
                        // document-date flags. Both groups use the order bill, reminder, credit
                        // bill, customer, agreement, cancel.
                        if (settingsVersion >= 3)
                        {
                            saveFileBillPrintDate = Convert.ToBoolean(fileReader.ReadString());
                            saveFileBillRemindPrintDate = Convert.ToBoolean(fileReader.ReadString());
                            saveFileCreditBillPrintDate = Convert.ToBoolean(fileReader.ReadString());

                            saveFileDocumentCustomerPrintDate = Convert.ToBoolean(fileReader.ReadString());
                            saveFileDocumentAgreementPrintDate = Convert.ToBoolean(fileReader.ReadString());
                            saveFileDocumentCancelPrintDate = Convert.ToBoolean(fileReader.ReadString());

                            saveFileBillDocumentDate = Convert.ToBoolean(fileReader.ReadString());
                            saveFileBillRemindDocumentDate = Convert.ToBoolean(fileReader.ReadString());
                            saveFileCreditBillDocumentDate = Convert.ToBoolean(fileReader.ReadString());

                            saveFileDocumentCustomerDocumentDate = Convert.ToBoolean(fileReader.ReadString());
                            saveFileDocumentAgreementDocumentDate = Convert.ToBoolean(fileReader.ReadString());
                            saveFileDocumentCancelDocumentDate = Convert.ToBoolean(fileReader.ReadString());
                        }

                        // Version 13 adds the offer file name and path and the offer's two date
                        // flags.
                        if (settingsVersion >= 13)
                        {
                            saveFileNameOffer = fileReader.ReadString();
                            saveFilePathOffer = fileReader.ReadString();
                            saveFileOfferPrintDate = Convert.ToBoolean(fileReader.ReadString());
                            saveFileOfferDocumentDate = Convert.ToBoolean(fileReader.ReadString());
                        }

                        // Search and display options present in every version, read in the
                        // writer's order.
                        boolOptimizePerformance = Convert.ToBoolean(fileReader.ReadString());

                        boolAdvancedSearchAuto = Convert.ToBoolean(fileReader.ReadString());
                        boolAdvancedSearchOpen = Convert.ToBoolean(fileReader.ReadString());

                        boolUnmarkNewAuto = Convert.ToBoolean(fileReader.ReadString());

                        boolUnmarkNewDays = Convert.ToBoolean(fileReader.ReadString());
                        intUnmarkNewDays = Convert.ToInt16(fileReader.ReadString());

                        // The substring flag exists only from version 4; for older files the field
                        // keeps its current value.
                        if (settingsVersion >= 4)
                        {
                            boolIncludeAllSubstrings = Convert.ToBoolean(fileReader.ReadString());
                        }

                        // maxDropDown and customerSearchHistory are parsed as Int16, so both must
                        // stay within Int16 range when saved.
                        maxDropDown = Convert.ToInt16(fileReader.ReadString());
                        fillCustomerComboBoxes = Convert.ToBoolean(fileReader.ReadString());

                        customerSearchHistory = Convert.ToInt16(fileReader.ReadString());

                        // The four insert-document flags date from version 3 but sit after
                        // customerSearchHistory in the stream. A field's position in the stream
                        // decides where it is read, and the version check decides only whether it
                        // is present.
                        if (settingsVersion >= 3)
                        {
                            boolInsertDocumentAgreement = Convert.ToBoolean(fileReader.ReadString());
                            boolInsertDocumentAgreementAsk = Convert.ToBoolean(fileReader.ReadString());
                            boolInsertDocumentCancel = Convert.ToBoolean(fileReader.ReadString());
                            boolInsertDocumentCancelAsk = Convert.ToBoolean(fileReader.ReadString());
                        }

                        // Version 4 adds four PDF metadata strings, six security flags, two
                        // password strings, an encryption flag and eight permission flags, in that
                        // order.
                        if (settingsVersion >= 4)
                        {
                            pdfTitle = fileReader.ReadString();
                            pdfAuthor = fileReader.ReadString();
                            pdfSubject = fileReader.ReadString();
                            pdfKeywords = fileReader.ReadString();

                            pdfSecurityBill = Convert.ToBoolean(fileReader.ReadString());
                            pdfSecurityBillRemind = Convert.ToBoolean(fileReader.ReadString());
                            pdfSecurityCreditBill = Convert.ToBoolean(fileReader.ReadString());
                            pdfSecurityDocumentAgreement = Convert.ToBoolean(fileReader.ReadString());
                            pdfSecurityDocumentCustomer = Convert.ToBoolean(fileReader.ReadString());
                            pdfSecurityDocumentCancel = Convert.ToBoolean(fileReader.ReadString());

                            pdfUserPassword = fileReader.ReadString();
                            pdfOwnerPassword = fileReader.ReadString();
                            pdfEncrypted40Bit = Convert.ToBoolean(fileReader.ReadString());
                            pdfPermitAccessibilityExtractContent = Convert.ToBoolean(fileReader.ReadString());
                            pdfPermitAnnotations = Convert.ToBoolean(fileReader.ReadString());
                            pdfPermitAssembleDocument = Convert.ToBoolean(fileReader.ReadString());
                            pdfPermitExtractContent = Convert.ToBoolean(fileReader.ReadString());
                            pdfPermitFormsFill = Convert.ToBoolean(fileReader.ReadString());
                            pdfPermitFullQualityPrint = Convert.ToBoolean(fileReader.ReadString());
                            pdfPermitModifyDocument = Convert.ToBoolean(fileReader.ReadString());
                            pdfPermitPrint = Convert.ToBoolean(fileReader.ReadString());
                        }
                        if (settingsVersion >= 6)
                        {
                            sqlOrderResults = fileReader.ReadString();
                            // Only "ASC", "DESC" or an empty string survive. The comparison is
                            // ordinal and case-sensitive, so "asc" or "Desc" is reset to an empty
                            // string.
                            if (sqlOrderResults != "ASC" && sqlOrderResults != "DESC" && sqlOrderResults != "")
                            {
                                sqlOrderResults = "";
                            }
                        }
                        // Email settings arrive in several version steps. Version 7 adds server,
                        // port, timeout, pickup directory, pickup flag and file name. Version 9
                        // adds wait and max, version 16 adds sleep prevention, and version 17 adds
                        // credentials and SSL.
                        if (settingsVersion >= 7)
                        {
                            emailSmptServer = fileReader.ReadString();
                            emailPort = fileReader.ReadString();
                            emailTimeOut = Convert.ToInt16(fileReader.ReadString());
                            emailPickupDirectoryLocation = fileReader.ReadString();
                            emailSpecifiedPickupDirectory = Convert.ToBoolean(fileReader.ReadString());
                            emailFileName = fileReader.ReadString();
                        }
                        if (settingsVersion >= 9)
                        {
                            emailWait = Convert.ToInt16(fileReader.ReadString());
                            emailMax = Convert.ToInt16(fileReader.ReadString());
                        }
                        if (settingsVersion >= 16)
                        {
                            emailPreventSleepMode = Convert.ToBoolean(fileReader.ReadString());
                        }
                        if (settingsVersion >= 17)
                        {
                            // The stored username and password are in the form EnCryptString
                            // produces and go back through DeCryptString. The two routines must
                            // stay inverse to each other for existing files to read back the same
                            // credentials.
                            emailUsername = DeCryptString(fileReader.ReadString());
                            emailPassword = DeCryptString(fileReader.ReadString());

                            emailSsl = Convert.ToBoolean(fileReader.ReadString());
                        }
                        // Culture name and code page were added in version 8, yet they sit after
                        // the email fields of versions 9 to 17, because SaveSettings writes them
                        // there. Each version check only skips a field that is absent; it does not
                        // reorder anything.
                        if (settingsVersion >= 8)
                        {
                            cultureName = fileReader.ReadString();
                            encodingCodePage = Convert.ToInt32(fileReader.ReadString());
                        }
                        if (settingsVersion >= 12)
                        {
                            // Version 12 adds intUpdateCurrentListMax, parsed as Int32.
                            intUpdateCurrentListMax = Convert.ToInt32(fileReader.ReadString());
                        }
                        // Version 18 adds the text document's file name, path and date flag.
                        if (settingsVersion >= 18)
                        {
                            saveFileNameTextDocument = fileReader.ReadString();
                            saveFilePathTextDocument = fileReader.ReadString();
                            saveFileDateTextDocument = Convert.ToBoolean(fileReader.ReadString());
                        }
                        // Files older than version 19 give the three city flags fixed defaults
                        // instead of keeping their previous values: suggest on, both add options
                        // off.
                        if (settingsVersion >= 19)
                        {
                            customerSuggestCity = Convert.ToBoolean(fileReader.ReadString());
                            customerAddCitiesCapital = Convert.ToBoolean(fileReader.ReadString());
                            customerAddCities = Convert.ToBoolean(fileReader.ReadString());
                        }
                        else
                        { //default
                            customerSuggestCity = true;
                            customerAddCitiesCapital = false;
                            customerAddCities = false;
                        }

                        // Country suggestion also defaults to on before version 20, the newest
                        // layout and the one SaveSettings writes.
                        if (settingsVersion >= 20)
                        {
                            customerSuggestCountry = Convert.ToBoolean(fileReader.ReadString());
                        }
                        else
                        {
                            customerSuggestCountry = true;
                        }
                        

                        //Dubbelkolla rimliga värden (kan uppstå efter update av mailprogram)
                        Int16 timeOut = emailTimeOut;
                        // Each of the three email counters must lie between 1 and 9999; a stored 0
                        // or 10000 becomes 1. For files that predate these fields, the check
                        // applies to whatever value the field already held before the call.
                        if (timeOut < 1 || timeOut > 9999)
                        {
                            emailTimeOut = 1;
                        }
                        Int16 wait = emailWait;
                        if (wait < 1 || wait > 9999)
                        {
                            emailWait = 1;
                        }
                        Int16 max = emailMax;
                        if (max < 1 || max > 9999)
                        {
                            emailMax = 1;
                        }

                        // Success path: the stream is closed and the title restored before
                        // returning true, and the finally still calls ProcessStop afterward.
                        fileIn.Close();
                        this.Text = persistentText;
                        return true;
                    }
                    catch (Exception rex)
                    {
                        // fileIn may be null or already closed; any error from Close is ignored so
                        // the retry decision below still runs.
                        try
                        {
                            fileIn.Close();
                        }
                        catch (Exception)
                        {
                        }

                        // Only FileNotFoundException ends the loop early. Every other failure
                        // waits timeBetweenSaveLoad and tries again, for example a locked file, an
                        // EndOfStreamException from a file shorter than its version implies, or a
                        // value that does not parse. A missing directory raises
                        // DirectoryNotFoundException and also takes the retry path.
                        if (rex is System.IO.FileNotFoundException) //om inställningsfilen inte finns
                        {
                            return false;
                        }
                        else
                        {
                            System.Threading.Thread.Sleep(timeBetweenSaveLoad);
                        }
                    }
                }
            }
            finally
            {
                // Runs for each return inside the try and after the loop runs out.
                ProcessStop();
            }

            // Reached only when every attempt failed with something other than a missing file.
            this.Text = persistentText;
            return false;
        }

        //// •••••••••••• Spara Förenklade Inställningar ••••••••••
        private Boolean SaveSimplifiedSettings()
        {
            // Writes EEset_Simple.bin holding only the version tag, cultureName and the code page
            // as text, in the same string-per-field form as EEset.bin. Returns true on the first
            // attempt that completes and false after maxSaveAttempts failures. Unlike the other
            // two methods, it neither calls ProcessStart nor touches the title.
            FileStream fileInner = null;

            for (int tries = 0; tries < maxSaveAttempts; tries++)
            {
                try
                {
                    // Create mode replaces any existing file, so each attempt starts from an empty
                    // file.
                    fileInner = new System.IO.FileStream(binDirectory + @"EEset_Simple.bin", System.IO.FileMode.Create);
                    System.IO.BinaryWriter fileWriterInner = new System.IO.BinaryWriter(fileInner);

                    fileWriterInner.Write("Settings20"); //för versionskontroll
                    // BinaryWriter.Write(string) throws ArgumentNullException for a null string. A
                    // null cultureName therefore fails every attempt, and the method returns false
                    // after the last pause.
                    fileWriterInner.Write(cultureName);
                    // The code page is copied into an Int32 and written as its decimal text, the
                    // same way SaveSettings stores it and LoadSettings parses it with
                    // Convert.ToInt32.
                    Int32 encodingCodePage32 = encodingCodePage; //int32 convert
                    fileWriterInner.Write(encodingCodePage32.ToString());

                    fileInner.Close();
                    return true;
                }
                catch (Exception)
                {
                    // fileInner is null if the constructor threw on the first attempt; the nested
                    // try absorbs the resulting error.
                    try
                    {
                        fileInner.Close();
                    }
                    catch (Exception)
                    {
                    }

                    // Uses the same timeBetweenSaveLoad delay as the other two methods.
                    System.Threading.Thread.Sleep(timeBetweenSaveLoad);
                }
            }

            // A last close after all attempts failed. By now the stream is null or already closed
            // by the catch, and any error is ignored.
            try
            {
                fileInner.Close();
            }
            catch (Exception)
            {
            }
            return false;
        }

        //// •••••••••••• Spara Inställningar ••••••••••
        private bool SaveSettings()
        {
            // The order of the Write calls below is the file format. Any change here needs a
            // matching read, in the same position and under a new version tag, in LoadSettings.
            // Returns true on the first complete attempt and false after maxSaveAttempts failures;
            // the title is restored in both cases.
            string persistentText = this.Text;
            FileStream file = null;

            for (int tries = 0; tries < maxSaveAttempts; tries++)
            {
                try
                {
                    // Create mode truncates the existing EEset.bin. An attempt that fails partway
                    // leaves only what it had written so far, and the next attempt truncates the
                    // file and starts over.
                    file = new System.IO.FileStream(binDirectory + @"EEset.bin", System.IO.FileMode.Create);
                    System.IO.BinaryWriter fileWriter = new System.IO.BinaryWriter(file);

                    // The legacy blocks are not written: price groups, terms, units, currencies,
                    // VAT, countries, titles and the number-series options. That is why
                    // LoadSettings skips them for tags above 14, or above 13 for currencies.
                    fileWriter.Write("Settings20");

                    // The count precedes floatPixelPerCm and the entries, matching the read order.
                    // A null documentSize array throws here and takes the retry path.
                    Int32 documentSizeLength = documentSize.Length;
                    fileWriter.Write(documentSizeLength.ToString());

                    Single floatPixelPerCm32 = floatPixelPerCm;
                    fileWriter.Write(floatPixelPerCm32.ToString());

                    // Each size is written as X, Y and name, the three strings LoadSettings reads
                    // per entry. No clamping happens here; the 1 to 99 range is applied only on
                    // load.
                    for (int i = 0; i < documentSize.Length; i++)
                    {
                        double documentSizeInX = documentSize[i].X;
                        fileWriter.Write(documentSizeInX.ToString());
                        double documentSizeInY = documentSize[i].Y;
                        fileWriter.Write(documentSizeInY.ToString());
                        fileWriter.Write(documentSize[i].Name);
                    }

                    // Each flag is copied to a local and written as Boolean.ToString, "True" or
                    // "False", which Convert.ToBoolean accepts on load.
                    Boolean boolInnerMessageValidate = boolMessageValidate;
                    fileWriter.Write(boolInnerMessageValidate.ToString());

                    Boolean boolInnerMessageDelete = boolMessageDelete;
                    fileWriter.Write(boolInnerMessageDelete.ToString());

                    Boolean boolInnerMessageHelp = boolMessageHelp;
                    fileWriter.Write(boolInnerMessageHelp.ToString());

                    // Read back with Convert.ToInt16, like the other Int16 values in this method.
                    Int16 searchInnerMaxResults = searchMaxResults;
                    fileWriter.Write(searchInnerMaxResults.ToString());

                    Boolean innerSaveFileAuto = saveFileAuto;
                    fileWriter.Write(innerSaveFileAuto.ToString());

                    Int16 innerSaveFileResolution = saveFileResolution;
                    fileWriter.Write(innerSaveFileResolution.ToString());

                    Int16 innerSaveFileBit = saveFileBit;
                    fileWriter.Write(innerSaveFileBit.ToString());

                    // String fields go through Write(string) directly. BinaryWriter throws on
                    // null, so a null value in any of them fails the attempt, and every retry
                    // fails the same way.
                    fileWriter.Write(saveFileFormat);

                    Boolean boolInnerSaveFileTransparent = saveFileTransparent;
                    fileWriter.Write(boolInnerSaveFileTransparent.ToString());

                    // Bill, reminder and credit bill names, then their paths; LoadSettings reads
                    // this group for every version.
                    fileWriter.Write(saveFileNameBill);
                    fileWriter.Write(saveFileNameBillRemind);
                    fileWriter.Write(saveFileNameCreditBill);
                    fileWriter.Write(saveFilePathBill);
                    fileWriter.Write(saveFilePathBillRemind);
                    fileWriter.Write(saveFilePathCreditBill);

                    // Document names, then paths, which LoadSettings reads back from version 2 on.
                    fileWriter.Write(saveFileNameDocumentCustomer);
                    fileWriter.Write(saveFileNameDocumentAgreement);
                    fileWriter.Write(saveFileNameDocumentCancel);

                    fileWriter.Write(saveFilePathDocumentCustomer);
                    fileWriter.Write(saveFilePathDocumentAgreement);
                    fileWriter.Write(saveFilePathDocumentCancel);

                    // Six print-date flags, then six document-date flags, both in the order bill,
                    // reminder, credit bill, customer, agreement, cancel.
                    Boolean innerSaveFileBillPrintDate = saveFileBillPrintDate;
                    fileWriter.Write(innerSaveFileBillPrintDate.ToString());

                    Boolean innerSaveFileBillRemindPrintDate = saveFileBillRemindPrintDate;
                    fileWriter.Write(innerSaveFileBillRemindPrintDate.ToString());

                    Boolean innerSaveFileCreditBillPrintDate = saveFileCreditBillPrintDate;
                    fileWriter.Write(innerSaveFileCreditBillPrintDate.ToString());

                    Boolean innerSaveFileDocumentCustomerPrintDate = saveFileDocumentCustomerPrintDate;
                    fileWriter.Write(innerSaveFileDocumentCustomerPrintDate.ToString());

                    Boolean innerSaveFileDocumentAgreementPrintDate = saveFileDocumentAgreementPrintDate;
                    fileWriter.Write(innerSaveFileDocumentAgreementPrintDate.ToString());

                    Boolean innerSaveFileDocumentCancelPrintDate = saveFileDocumentCancelPrintDate;
                    fileWriter.Write(innerSaveFileDocumentCancelPrintDate.ToString());

                    Boolean innerSaveFileBillDocumentDate = saveFileBillDocumentDate;
                    fileWriter.Write(innerSaveFileBillDocumentDate.ToString());

                    Boolean innerSaveFileBillRemindDocumentDate = saveFileBillRemindDocumentDate;
                    fileWriter.Write(innerSaveFileBillRemindDocumentDate.ToString());

                    Boolean innerSaveFileCreditBillDocumentDate = saveFileCreditBillDocumentDate;
                    fileWriter.Write(innerSaveFileCreditBillDocumentDate.ToString());

                    Boolean innerSaveFileDocumentCustomerDocumentDate = saveFileDocumentCustomerDocumentDate;
                    fileWriter.Write(innerSaveFileDocumentCustomerDocumentDate.ToString());

                    Boolean innerSaveFileDocumentAgreementDocumentDate = saveFileDocumentAgreementDocumentDate;
                    fileWriter.Write(innerSaveFileDocumentAgreementDocumentDate.ToString());

                    Boolean innerSaveFileDocumentCancelDocumentDate = saveFileDocumentCancelDocumentDate;
                    fileWriter.Write(innerSaveFileDocumentCancelDocumentDate.ToString());

                    // Offer name, path and date flags, which LoadSettings reads back from version
                    // 13 on.
                    fileWriter.Write(saveFileNameOffer);
                    fileWriter.Write(saveFilePathOffer);

                    Boolean innerSaveFileOfferPrintDate = saveFileOfferPrintDate;
                    fileWriter.Write(innerSaveFileOfferPrintDate.ToString());

                    Boolean innerSaveFileOfferDocumentDate = saveFileOfferDocumentDate;
                    fileWriter.Write(innerSaveFileOfferDocumentDate.ToString());

                    // Search and display options. boolIncludeAllSubstrings sits between
                    // intUnmarkNewDays and maxDropDown, the position where LoadSettings reads it
                    // from version 4.
                    Boolean boolInnerOptimizePerformance = boolOptimizePerformance;
                    fileWriter.Write(boolInnerOptimizePerformance.ToString());

                    Boolean innerBoolAdvancedSearchAuto = boolAdvancedSearchAuto;
                    fileWriter.Write(innerBoolAdvancedSearchAuto.ToString());

                    Boolean innerBoolAdvancedSearchOpen = boolAdvancedSearchOpen;
                    fileWriter.Write(innerBoolAdvancedSearchOpen.ToString());

                    Boolean innerBoolUnmarkNewAuto = boolUnmarkNewAuto;
                    fileWriter.Write(innerBoolUnmarkNewAuto.ToString());

                    Boolean innerBoolUnmarkNewDays = boolUnmarkNewDays;
                    fileWriter.Write(innerBoolUnmarkNewDays.ToString());

                    Int16 innerIntUnmarkNewDays = intUnmarkNewDays;
                    fileWriter.Write(innerIntUnmarkNewDays.ToString());

                    Boolean innerBoolIncludeAllSubstrings = boolIncludeAllSubstrings;
                    fileWriter.Write(innerBoolIncludeAllSubstrings.ToString());

                    Int16 innerMaxDropDown = maxDropDown;
                    fileWriter.Write(innerMaxDropDown.ToString());

                    Boolean innerFillCustomerComboBoxes = fillCustomerComboBoxes;
                    fileWriter.Write(innerFillCustomerComboBoxes.ToString());

                    // Copied into an Int32 here but parsed with Convert.ToInt16 on load, so the
                    // value must stay within Int16 range for the file to load.
                    Int32 innerCustomerSearchHistory = customerSearchHistory;
                    fileWriter.Write(innerCustomerSearchHistory.ToString());

                    // The four insert-document flags come after customerSearchHistory, matching
                    // the version 3 block read at that point.
                    Boolean innerBoolInsertDocumentAgreement = boolInsertDocumentAgreement;
                    fileWriter.Write(innerBoolInsertDocumentAgreement.ToString());

                    Boolean innerBoolInsertDocumentAgreementAsk = boolInsertDocumentAgreementAsk;
                    fileWriter.Write(innerBoolInsertDocumentAgreementAsk.ToString());

                    Boolean innerBoolInsertDocumentCancel = boolInsertDocumentCancel;
                    fileWriter.Write(innerBoolInsertDocumentCancel.ToString());

                    Boolean innerBoolInsertDocumentCancelAsk = boolInsertDocumentCancelAsk;
                    fileWriter.Write(innerBoolInsertDocumentCancelAsk.ToString());

                    // PDF metadata, six security flags, two password strings, an encryption flag
                    // and eight permission flags, matching the version 4 block in LoadSettings.
                    fileWriter.Write(pdfTitle);
                    fileWriter.Write(pdfAuthor);
                    fileWriter.Write(pdfSubject);
                    fileWriter.Write(pdfKeywords);

                    Boolean innerPdfSecurityBill = pdfSecurityBill;
                    fileWriter.Write(innerPdfSecurityBill.ToString());

                    Boolean innerPdfSecurityBillRemind = pdfSecurityBillRemind;
                    fileWriter.Write(innerPdfSecurityBillRemind.ToString());

                    Boolean innerPdfSecurityCreditBill = pdfSecurityCreditBill;
                    fileWriter.Write(innerPdfSecurityCreditBill.ToString());

                    Boolean innerPdfSecurityDocumentAgreement = pdfSecurityDocumentAgreement;
                    fileWriter.Write(innerPdfSecurityDocumentAgreement.ToString());

                    Boolean innerPdfSecurityDocumentCustomer = pdfSecurityDocumentCustomer;
                    fileWriter.Write(innerPdfSecurityDocumentCustomer.ToString());

                    Boolean innerPdfSecurityDocumentCancel = pdfSecurityDocumentCancel;
                    fileWriter.Write(innerPdfSecurityDocumentCancel.ToString());

                    fileWriter.Write(pdfUserPassword);
                    fileWriter.Write(pdfOwnerPassword);

                    Boolean innerPdfEncrypted40Bit = pdfEncrypted40Bit;
                    fileWriter.Write(innerPdfEncrypted40Bit.ToString());

                    Boolean innerpdfPermitAccessibilityExtractContent = pdfPermitAccessibilityExtractContent;
                    fileWriter.Write(innerpdfPermitAccessibilityExtractContent.ToString());

                    Boolean innerpdfPermitAnnotations = pdfPermitAnnotations;
                    fileWriter.Write(innerpdfPermitAnnotations.ToString());

                    Boolean innerpdfPermitAssembleDocument = pdfPermitAssembleDocument;
                    fileWriter.Write(innerpdfPermitAssembleDocument.ToString());

                    Boolean innerpdfPermitExtractContent = pdfPermitExtractContent;
                    fileWriter.Write(innerpdfPermitExtractContent.ToString());

                    Boolean innerpdfPermitFormsFill = pdfPermitFormsFill;
                    fileWriter.Write(innerpdfPermitFormsFill.ToString());

                    Boolean innerpdfPermitFullQualityPrint = pdfPermitFullQualityPrint;
                    fileWriter.Write(innerpdfPermitFullQualityPrint.ToString());

                    Boolean innerpdfPermitModifyDocument = pdfPermitModifyDocument;
                    fileWriter.Write(innerpdfPermitModifyDocument.ToString());

                    Boolean innerpdfPermitPrint = pdfPermitPrint;
                    fileWriter.Write(innerpdfPermitPrint.ToString());

                    // Written as it is; only LoadSettings restricts it to "ASC", "DESC" or an
                    // empty string.
                    fileWriter.Write(sqlOrderResults);

                    // The email block, in the order LoadSettings reads it across versions 7, 9, 16
                    // and 17. Timeout, wait and max are written unchecked; the 1 to 9999 check
                    // runs only on load.
                    fileWriter.Write(emailSmptServer);
                    fileWriter.Write(emailPort);
                    Int16 emailTimeOutLong = emailTimeOut;
                    fileWriter.Write(emailTimeOutLong.ToString());
                    fileWriter.Write(emailPickupDirectoryLocation);
                    Boolean emailSpecifiedPickupDirectoryInner = emailSpecifiedPickupDirectory;
                    fileWriter.Write(emailSpecifiedPickupDirectoryInner.ToString());
                    fileWriter.Write(emailFileName);

                    Int16 emailWaitLong = emailWait;
                    fileWriter.Write(emailWaitLong.ToString());
                    Int16 emailMaxInt16 = emailMax;
                    fileWriter.Write(emailMaxInt16.ToString());

                    Boolean emailPreventSleepModeInner = emailPreventSleepMode;
                    fileWriter.Write(emailPreventSleepModeInner.ToString());

                    //krypteras för att inte lätt kunna läsas utantför programmet
                    fileWriter.Write(EnCryptString(emailUsername));
                    // The username comes before the password, and both come before emailSsl,
                    // matching the version 17 block on load.
                    fileWriter.Write(EnCryptString(emailPassword));

                    Boolean emailSslInner = emailSsl;
                    fileWriter.Write(emailSslInner.ToString());

                    // The same culture and code page pair that SaveSimplifiedSettings writes to
                    // its own file.
                    fileWriter.Write(cultureName);
                    int encodingCodePageInner = encodingCodePage;
                    fileWriter.Write(encodingCodePageInner.ToString());

                    // Read back from version 12 on with Convert.ToInt32.
                    Int32 intUpdateCurrentListMaxInner = intUpdateCurrentListMax;
                    fileWriter.Write(intUpdateCurrentListMaxInner.ToString());

                    // Text document name, path and date flag, which LoadSettings reads back from
                    // version 18 on.
                    fileWriter.Write(saveFileNameTextDocument);
                    fileWriter.Write(saveFilePathTextDocument);

                    bool saveFileDateTextDocumentInner = saveFileDateTextDocument;
                    fileWriter.Write(saveFileDateTextDocumentInner.ToString());

                    // The three city flags, read from version 19 on, and the country flag after
                    // them, read from version 20 on, end the layout.
                    bool customerSuggestCityInner = customerSuggestCity;
                    fileWriter.Write(customerSuggestCityInner.ToString());

                    bool customerAddCitiesCapitalInner = customerAddCitiesCapital;
                    fileWriter.Write(customerAddCitiesCapitalInner.ToString());

                    bool customerAddCitiesInner = customerAddCities;
                    fileWriter.Write(customerAddCitiesInner.ToString());

                    bool customerSuggestCountryInner = customerSuggestCountry;
                    fileWriter.Write(customerSuggestCountryInner.ToString());

                    // Closing the stream flushes its buffer to disk; success is reported only
                    // after that.
                    file.Close();
                    this.Text = persistentText;

                    return true;
                }
                catch (Exception)
                {
                    // file may be null when the constructor threw; errors here are ignored so the
                    // pause and the next attempt still happen.
                    try
                    {
                        file.Close();
                    }
                    catch (Exception)
                    {
                    }

                    // While it waits, the title shows the original text plus a saving notice in
                    // parentheses; it is reset on success or after the loop.
                    this.Text = persistentText + " (" + "Sparar Inställningar..." + ")";
                    System.Threading.Thread.Sleep(timeBetweenSaveLoad);
                }
            }

            // A last close after every attempt failed; any error is ignored.
            try
            {
                file.Close();
            }
            catch (Exception)
            {
            }
            // Removes the saving notice that the catch added to the title.
            this.Text = persistentText;

            return false;
        }
    }
}
