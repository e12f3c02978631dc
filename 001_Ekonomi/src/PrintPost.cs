/*
 * Reads EEset.bin back into the form's fields. It parses the version number from the header string
 * and uses it to decide which blocks are present in the file. Files of version 14 or less also
 * carry lists and invoice settings; from version 15 the code no longer reads these from the file.
 * Later versions add fields at the end. Every value is a length-prefixed string converted with
 * Convert, in the same order SaveSettings writes them. Loading is retried up to maxLoadAttempts
 * times, except that a missing file returns false at once. ProcessStart and ProcessStop wrap the
 * whole load. A field that a given version lacks keeps its current value, apart from the customer
 * suggestion flags, which get defaults.
 */
using System;
using System.IO;

namespace Ekonomi
{
    public partial class PrintPost : System.Windows.Forms.Form
    {
        // Ladda inställningar
        private bool LoadSettings()
        {
            // En backup för Titelrad
            string letters = this.Text;

            // Läs in alla aktuella ipadresser
            localIpAddress = GetInformationIpAddress();

            // ProcessStop sits in the finally block, so it runs after this on every exit,
            // including the early return for a missing file.
            ProcessStart();
            try
            {
                // Ladda in de sparade inställningarna (Alla variabler som ska sparas)
                FileStream fs = null;
                // Each attempt reopens the file and rereads it from the first byte, so a later
                // pass overwrites fields set by a failed one.
                for (int i = 0; i < maxLoadAttempts; i++)
                {
                    try
                    {
                        // Opened read-only with FileMode.Open; a missing file raises
                        // FileNotFoundException, which the catch turns into an immediate false.
                        fs = new FileStream(binDirectory + "EEset.bin", FileMode.Open, FileAccess.Read);
                        BinaryReader r = new BinaryReader(fs);
                        // The header is a word followed by digits; only its length decides how
                        // many trailing digits form the version.
                        string settingsVersion = r.ReadString();
                        // Any header length other than 9 or 10 leaves version at 0, so every
                        // "version >=" block is skipped and every "version <=" block is read.
                        short version = 0;

                        // Examples: "Settings9" has length 9 and Substring(8, 1) gives 9;
                        // "Settings20" has length 10 and Substring(8, 2) gives 20.
                        if (settingsVersion.Length == 9)
                        {
                            version = System.Convert.ToInt16(settingsVersion.Substring(8, 1));
                        }
                        else if (settingsVersion.Length == 10)
                        {
                            version = System.Convert.ToInt16(settingsVersion.Substring(8, 2));
                        }

                        // Version 14 and older files start with five price group names before the
                        // document sizes.
                        if (version <= 14)
                        {
                            try
                            {
                                // Clearing is wrapped because the array can still be null on the
                                // first load; the array is replaced on the next line either way.
                                Array.Clear(priceGroup, 0, priceGroup.Length);
                            }
                            catch (Exception)
                            { }
                            // The price group count is fixed at five, because the old format
                            // stores only the names with no count in front.
                            priceGroup = new PriceGroup[5];           //anger arrayens storlek

                            for (int m = 0; m < priceGroup.Length; m++) //skapar nya objekt i arrayen
                            {
                                priceGroup[m] = new PriceGroup();
                            }

                            for (int m = 0; m < priceGroup.Length; m++)
                            {
                                priceGroup[m].Name = r.ReadString();
                            }
                        }

                        // The stored count sizes documentSize and sets how many X, Y, Name triples
                        // are read next; a count of 0 gives an empty array and skips the loop.
                        short maxMeasurements = System.Convert.ToInt16(r.ReadString());
                        // The single is written by ToString in the current culture and read with
                        // either a decimal comma or a decimal point, whichever culture wrote it.
                        floatPixelPerCm = System.Convert.ToSingle(r.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);

                        try
                        {
                            Array.Clear(documentSize, 0, documentSize.Length);
                        }
                        catch (Exception)
                        { }

                        // The previous array is dropped and rebuilt at the stored size, so no
                        // entries carry over from before the load.
                        documentSize = new DocumentSize[maxMeasurements];                 //anger arrayens storlek

                        for (int m = 0; m < documentSize.Length; m++)       //skapar nya objekt i arrayen
                        {
                            documentSize[m] = new DocumentSize();
                        }

                        for (int m = 0; m < maxMeasurements; m++)
                        {
                            // Parsed as a single like the pixel value, then widened to double for
                            // storage; the comma replacement handles files written under a
                            // decimal-comma culture.
                            double floatDocumentSizeX = System.Convert.ToSingle(r.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                            documentSize[m].X = floatDocumentSizeX;
                            double floatDocumentSizeY = System.Convert.ToSingle(r.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                            documentSize[m].Y = floatDocumentSizeY;
                            documentSize[m].Name = r.ReadString();

                            // Both dimensions are clamped to 1 through 99; for example a stored
                            // "120,5" parses to 120.5 and becomes 99, and 0.4 becomes 1.
                            if (documentSize[m].X > 99)
                            {
                                documentSize[m].X = 99;
                            }
                            if (documentSize[m].X < 1)
                            {
                                documentSize[m].X = 1;
                            }
                            if (documentSize[m].Y > 99)
                            {
                                documentSize[m].Y = 99;
                            }
                            if (documentSize[m].Y < 1)
                            {
                                documentSize[m].Y = 1;
                            }
                        }

                        //GLOBALA VARIABLER SOM ANVÄNDS FRÅN DATABAS
                        if (version <= 14)
                        {
                            // In version 14 and older files, a count of payment terms comes next,
                            // each term stored as a name and a day count, followed by the units
                            // block.
                            short maxTerms = System.Convert.ToInt16(r.ReadString());

                            try
                            {
                                Array.Clear(term, 0, term.Length);
                            }
                            catch (Exception)
                            { }

                            term = new Terms[maxTerms];         //anger arrayens storlek

                            for (int m = 0; m < term.Length; m++)       //skapar nya objekt i arrayen
                            {
                                term[m] = new Terms();
                            }

                            for (int m = 0; m < maxTerms; m++)
                            {
                                term[m].Name = r.ReadString();
                                term[m].Days = System.Convert.ToInt16(r.ReadString());
                            }

                            if (version <= 14)
                            {
                                // Units follow the terms in the old format, each stored as a name
                                // and an abbreviation.
                                short maxUnits = System.Convert.ToInt16(r.ReadString());

                                try
                                {
                                    Array.Clear(unit, 0, unit.Length);
                                }
                                catch (Exception)
                                { }

                                unit = new Units[maxUnits];         //anger arrayens storlek

                                for (int m = 0; m < unit.Length; m++)       //skapar nya objekt i arrayen
                                {
                                    unit[m] = new Units();
                                }

                                for (int m = 0; m < maxUnits; m++)
                                {
                                    unit[m].Name = r.ReadString();
                                    unit[m].Abbreviation = r.ReadString();
                                }
                            }
                        }

                        // Currencies appear only in version 13 and older files; each currency
                        // record grows with the version, as the checks inside the loop show.
                        if (version <= 13)
                        {
                            short maxCurrencies = System.Convert.ToInt16(r.ReadString());

                            try
                            {
                                Array.Clear(currency, 0, currency.Length);
                            }
                            catch (Exception)
                            { }

                            currency = new Currencies[maxCurrencies];         //anger arrayens storlek

                            for (int m = 0; m < currency.Length; m++)       //skapar nya objekt i arrayen
                            {
                                currency[m] = new Currencies();
                            }

                            // Every currency record begins with twelve strings in this fixed
                            // order; the round and ignore values are parsed with the current
                            // culture.
                            for (int m = 0; m < maxCurrencies; m++)
                            {
                                currency[m].International = r.ReadString();
                                currency[m].Name = r.ReadString();
                                currency[m].Abbreviation = r.ReadString();
                                currency[m].Suffix = System.Convert.ToBoolean(r.ReadString());
                                currency[m].Decimals = System.Convert.ToInt16(r.ReadString());
                                currency[m].Round = System.Convert.ToDouble(r.ReadString());
                                currency[m].Divider = System.Convert.ToBoolean(r.ReadString());
                                currency[m].StringDivider = r.ReadString();
                                currency[m].UseInternational = System.Convert.ToBoolean(r.ReadString());
                                currency[m].UseAbbreviation = System.Convert.ToBoolean(r.ReadString());
                                currency[m].Ignore = System.Convert.ToDouble(r.ReadString());
                                currency[m].Redebit = System.Convert.ToDouble(r.ReadString());

                                // Example: a version-12 file adds RoundUp, RoundDown and Default
                                // to each currency, while a version-9 file stores only the first
                                // twelve strings.
                                if (version >= 10)
                                {
                                    currency[m].RoundUp = System.Convert.ToBoolean(r.ReadString());
                                    currency[m].RoundDown = System.Convert.ToBoolean(r.ReadString());
                                }

                                //V11
                                if (version >= 11)
                                {
                                    currency[m].Default = System.Convert.ToBoolean(r.ReadString());
                                }
                            }
                        }

                        // Version 14 and older files go on with VAT rates, then countries, then
                        // titles, each block preceded by its own count.
                        if (version <= 14)
                        {
                            short maxVat = System.Convert.ToInt16(r.ReadString());

                            try
                            {
                                Array.Clear(vat, 0, vat.Length);
                            }
                            catch (Exception)
                            { }

                            vat = new Vats[maxVat];         //anger arrayens storlek

                            for (int m = 0; m < vat.Length; m++)       //skapar nya objekt i arrayen
                            {
                                vat[m] = new Vats();
                            }

                            for (int m = 0; m < maxVat; m++)
                            {
                                vat[m].Name = r.ReadString();
                                // The percentage is parsed with Convert.ToSingle in the current
                                // culture, without the comma replacement used for the document
                                // sizes.
                                vat[m].Percentage = System.Convert.ToSingle(r.ReadString());
                            }

                            if (version <= 14)
                            {
                                short maxCountries = System.Convert.ToInt16(r.ReadString());

                                try
                                {
                                    Array.Clear(country, 0, country.Length);
                                }
                                catch (Exception)
                                { }

                                country = new Countries[maxCountries];         //anger arrayens storlek

                                for (int m = 0; m < country.Length; m++)       //skapar nya objekt i arrayen
                                {
                                    country[m] = new Countries();
                                }

                                for (int m = 0; m < maxCountries; m++)
                                {
                                    // Each country is stored as a name and a currency string.
                                    country[m].Name = r.ReadString();
                                    country[m].Currency = r.ReadString();
                                }

                                if (version <= 14)
                                {
                                    short maxTitles = System.Convert.ToInt16(r.ReadString());

                                    try
                                    {
                                        Array.Clear(title, 0, title.Length);
                                    }
                                    catch (Exception)
                                    { }

                                    title = new Titles[maxTitles];         //anger arrayens storlek

                                    for (int m = 0; m < title.Length; m++)       //skapar nya objekt i arrayen
                                    {
                                        title[m] = new Titles();
                                    }

                                    for (int m = 0; m < maxTitles; m++)
                                    {
                                        title[m].Name = r.ReadString();
                                    }
                                }
                            }
                        }

                        //GLOBALAVARIABLER SOM SPARAS
                        boolMessageValidate = System.Convert.ToBoolean(r.ReadString());
                        // From here on, the fields that are present in every version begin, and
                        // they are read in the same order SaveSettings writes them.
                        boolMessageDelete = System.Convert.ToBoolean(r.ReadString());
                        boolMessageHelp = System.Convert.ToBoolean(r.ReadString());

                        //SearchData
                        searchMaxResults = System.Convert.ToInt16(r.ReadString());

                        //Invoice Config
                        if (version <= 14)
                        {
                            // Order, ticket, agreement, customer, bill, credit bill and fee
                            // numbering, the OCR options, reminder settings and standard discounts
                            // exist only in version 14 and older files. Newer files skip this
                            // block, and these fields keep their current values.
                            minimumOrderNumber = System.Convert.ToInt32(r.ReadString());
                            separateOrderNumber = System.Convert.ToBoolean(r.ReadString());
                            increamentOrderNumber = System.Convert.ToInt32(r.ReadString());
                            minimumTicketNumber = System.Convert.ToInt32(r.ReadString());
                            increamentTicketNumber = System.Convert.ToInt32(r.ReadString());
                            minimumAgreementNumber = System.Convert.ToInt32(r.ReadString());
                            increamentAgreementNumber = System.Convert.ToInt32(r.ReadString());
                            minimumCustomerNumber = System.Convert.ToInt32(r.ReadString());
                            increamentCustomerNumber = System.Convert.ToInt32(r.ReadString());
                            generateCustomerNumber = System.Convert.ToBoolean(r.ReadString());
                            minimumBillNumber = System.Convert.ToInt32(r.ReadString());
                            increamentBillNumber = System.Convert.ToInt32(r.ReadString());
                            minimumCreditBillNumber = System.Convert.ToInt32(r.ReadString());
                            increamentCreditBillNumber = System.Convert.ToInt32(r.ReadString());
                            minimumFeeNumber = System.Convert.ToInt32(r.ReadString());
                            increamentFeeNumber = System.Convert.ToInt32(r.ReadString());

                            ocrUse = System.Convert.ToBoolean(r.ReadString());
                            ocrCustomerNumber = System.Convert.ToBoolean(r.ReadString());
                            ocrBillNumber = System.Convert.ToBoolean(r.ReadString());
                            ocrOrganisationNumber = System.Convert.ToBoolean(r.ReadString());
                            ocrCustomerNumberOrder = System.Convert.ToInt16(r.ReadString());
                            ocrBillNumberOrder = System.Convert.ToInt16(r.ReadString());
                            ocrOrganisationNumberOrder = System.Convert.ToInt16(r.ReadString());
                            maximumOcrNumber = System.Convert.ToInt16(r.ReadString());
                            minimumOcrNumber = System.Convert.ToInt16(r.ReadString());
                            fillOcrNumber = r.ReadString();
                            maxBillRemind = System.Convert.ToInt16(r.ReadString());
                            feeBillRemind = System.Convert.ToInt16(r.ReadString());
                            maxOneBillRemind = System.Convert.ToBoolean(r.ReadString());
                            boolRebillRees = System.Convert.ToBoolean(r.ReadString());

                            boolUpdateFeeDescription = System.Convert.ToBoolean(r.ReadString());
                            strUpdateFeeDescription = r.ReadString();

                            // A count of discounts comes next, and each discount follows it as one
                            // percentage string.
                            short maxStandardDiscount = System.Convert.ToInt16(r.ReadString());

                            try
                            {
                                Array.Clear(standardDiscount, 0, standardDiscount.Length);
                            }
                            catch (Exception)
                            { }

                            standardDiscount = new StandardDiscounts[maxStandardDiscount];         //anger arrayens storlek

                            for (int m = 0; m < standardDiscount.Length; m++)       //skapar nya objekt i arrayen
                            {
                                standardDiscount[m] = new StandardDiscounts();
                            }

                            for (int m = 0; m < maxStandardDiscount; m++)
                            {
                                standardDiscount[m].Percent = System.Convert.ToSingle(r.ReadString());
                            }
                        }

                        // Document Config
                        saveFileAuto = System.Convert.ToBoolean(r.ReadString());
                        saveFileResolution = System.Convert.ToInt16(r.ReadString());
                        saveFileBit = System.Convert.ToInt16(r.ReadString());
                        saveFileFormat = r.ReadString();
                        saveFileTransparent = System.Convert.ToBoolean(r.ReadString());
                        saveFileNameBill = r.ReadString();
                        saveFileNameBillRemind = r.ReadString();
                        saveFileNameCreditBill = r.ReadString();
                        saveFilePathBill = r.ReadString();
                        saveFilePathBillRemind = r.ReadString();
                        saveFilePathCreditBill = r.ReadString();
                        // Version 2 added names and paths for customer, agreement and cancellation
                        // documents.
                        if (version >= 2)
                        {
                            saveFileNameDocumentCustomer = r.ReadString();
                            saveFileNameDocumentAgreement = r.ReadString();
                            saveFileNameDocumentCancel = r.ReadString();
                            saveFilePathDocumentCustomer = r.ReadString();
                            saveFilePathDocumentAgreement = r.ReadString();
                            saveFilePathDocumentCancel = r.ReadString();
                        }

                        // Version 3 added the print date and document date flags for the six
                        // document kinds.
                        if (version >= 3)
                        {
                            saveFileBillPrintDate = System.Convert.ToBoolean(r.ReadString());
                            saveFileBillRemindPrintDate = System.Convert.ToBoolean(r.ReadString());
                            saveFileCreditBillPrintDate = System.Convert.ToBoolean(r.ReadString());
                            saveFileDocumentCustomerPrintDate = System.Convert.ToBoolean(r.ReadString());
                            saveFileDocumentAgreementPrintDate = System.Convert.ToBoolean(r.ReadString());
                            saveFileDocumentCancelPrintDate = System.Convert.ToBoolean(r.ReadString());
                            saveFileBillDocumentDate = System.Convert.ToBoolean(r.ReadString());
                            saveFileBillRemindDocumentDate = System.Convert.ToBoolean(r.ReadString());
                            saveFileCreditBillDocumentDate = System.Convert.ToBoolean(r.ReadString());
                            saveFileDocumentCustomerDocumentDate = System.Convert.ToBoolean(r.ReadString());
                            saveFileDocumentAgreementDocumentDate = System.Convert.ToBoolean(r.ReadString());
                            saveFileDocumentCancelDocumentDate = System.Convert.ToBoolean(r.ReadString());
                        }

                        // Version 13 added the offer document name, path and its two date flags.
                        if (version >= 13)
                        {
                            saveFileNameOffer = r.ReadString();
                            saveFilePathOffer = r.ReadString();
                            saveFileOfferPrintDate = System.Convert.ToBoolean(r.ReadString());
                            saveFileOfferDocumentDate = System.Convert.ToBoolean(r.ReadString());
                        }

                        //Program Config
                        boolOptimizePerformance = System.Convert.ToBoolean(r.ReadString());

                        //AdvancedSearch Config
                        boolAdvancedSearchAuto = System.Convert.ToBoolean(r.ReadString());
                        boolAdvancedSearchOpen = System.Convert.ToBoolean(r.ReadString());

                        //UnmarkNew Config
                        boolUnmarkNewAuto = System.Convert.ToBoolean(r.ReadString());
                        boolUnmarkNewDays = System.Convert.ToBoolean(r.ReadString());
                        intUnmarkNewDays = System.Convert.ToInt16(r.ReadString());

                        //Search Config
                        if (version >= 4)
                        {
                            // Only version 4 and newer files hold this flag; for older files the
                            // field keeps its current value.
                            boolIncludeAllSubstrings = System.Convert.ToBoolean(r.ReadString());
                        }

                        // These three search values exist in every version and are read
                        // unconditionally.
                        maxDropDown = System.Convert.ToInt16(r.ReadString());
                        fillCustomerComboBoxes = System.Convert.ToBoolean(r.ReadString());

                        customerSearchHistory = System.Convert.ToInt16(r.ReadString());

                        //Fees Config
                        if (version >= 3)
                        {
                            // Version 3 added the four fee insert flags.
                            boolInsertDocumentAgreement = System.Convert.ToBoolean(r.ReadString());
                            boolInsertDocumentAgreementAsk = System.Convert.ToBoolean(r.ReadString());
                            boolInsertDocumentCancel = System.Convert.ToBoolean(r.ReadString());
                            boolInsertDocumentCancelAsk = System.Convert.ToBoolean(r.ReadString());
                        }

                        //Advanced Config
                        //Define PDF Label
                        if (version >= 4)
                        {
                            // Version 4 added the PDF label strings and the PDF security and
                            // permission settings, all read as one block.
                            pdfTitle = r.ReadString();
                            pdfAuthor = r.ReadString();
                            pdfSubject = r.ReadString();
                            pdfKeywords = r.ReadString();

                            //Define PDF Security
                            pdfSecurityBill = System.Convert.ToBoolean(r.ReadString());
                            pdfSecurityBillRemind = System.Convert.ToBoolean(r.ReadString());
                            pdfSecurityCreditBill = System.Convert.ToBoolean(r.ReadString());
                            pdfSecurityDocumentAgreement = System.Convert.ToBoolean(r.ReadString());
                            pdfSecurityDocumentCustomer = System.Convert.ToBoolean(r.ReadString());
                            pdfSecurityDocumentCancel = System.Convert.ToBoolean(r.ReadString());
                            pdfUserPassword = r.ReadString();
                            pdfOwnerPassword = r.ReadString();
                            pdfEncrypted40Bit = System.Convert.ToBoolean(r.ReadString());
                            pdfPermitAccessibilityExtractContent = System.Convert.ToBoolean(r.ReadString());
                            pdfPermitAnnotations = System.Convert.ToBoolean(r.ReadString());
                            pdfPermitAssembleDocument = System.Convert.ToBoolean(r.ReadString());
                            pdfPermitExtractContent = System.Convert.ToBoolean(r.ReadString());
                            pdfPermitFormsFill = System.Convert.ToBoolean(r.ReadString());
                            pdfPermitFullQualityPrint = System.Convert.ToBoolean(r.ReadString());
                            pdfPermitModifyDocument = System.Convert.ToBoolean(r.ReadString());
                            pdfPermitPrint = System.Convert.ToBoolean(r.ReadString());
                        }

                        if (version >= 6)
                        {
                            // Version 6 added the SQL sort order.
                            string tmp = r.ReadString();
                            sqlOrderResults = tmp;
                            // Anything other than exactly "ASC", "DESC" or empty becomes empty;
                            // the comparison is case-sensitive, so "asc" also becomes empty.
                            if (sqlOrderResults != "ASC" && sqlOrderResults != "DESC" && sqlOrderResults != "")
                            {
                                sqlOrderResults = "";
                            }
                        }

                        // EmailConfig
                        if (version >= 7)
                        {
                            // Version 7 added the mail server settings; emailTimeOut is
                            // range-checked after all fields are read.
                            emailSmptServer = r.ReadString();
                            emailPort = r.ReadString();
                            emailTimeOut = System.Convert.ToInt16(r.ReadString());
                            emailPickupDirectoryLocation = r.ReadString();
                            emailSpecifiedPickupDirectory = System.Convert.ToBoolean(r.ReadString());
                            emailFileName = r.ReadString();
                        } 
                        // Version 9 added emailWait and emailMax, which are range-checked below
                        // together with emailTimeOut.
                        if (version >= 9)
                        {
                            emailWait = System.Convert.ToInt16(r.ReadString());
                            emailMax = System.Convert.ToInt16(r.ReadString());
                        }

                        // Version 16 added the sleep mode flag, which the file stores after the
                        // version-9 values.
                        if (version >= 16)
                        {
                            emailPreventSleepMode = System.Convert.ToBoolean(r.ReadString());
                        }

                        if (version >= 17)
                        {
                            // Version 17 added the credentials, stored through EnCryptString by
                            // SaveSettings and turned back here with DeCryptString, followed by
                            // the SSL flag.
                            emailUsername = DeCryptString(r.ReadString());
                            emailPassword = DeCryptString(r.ReadString());
                            emailSsl = System.Convert.ToBoolean(r.ReadString());
                        }

                        // DocumentConfig
                        if (version >= 8)
                        {
                            // Version 8 added culture and code page. The order of these checks
                            // follows the field order in the file rather than the version numbers,
                            // so it must not be sorted.
                            cultureName = r.ReadString();
                            encodingCodePage = System.Convert.ToInt32(r.ReadString());
                        }

                        // CustomerConfig
                        if (version >= 12)
                        {
                            // Version 12 added intUpdateCurrentListMax, stored after the culture
                            // fields.
                            intUpdateCurrentListMax = System.Convert.ToInt32(r.ReadString());
                        }

                        // Document Config
                        if (version >= 18)
                        {
                            // Version 18 added the text document name, path and date flag.
                            saveFileNameTextDocument = r.ReadString();
                            saveFilePathTextDocument = r.ReadString();
                            saveFileDateTextDocument = System.Convert.ToBoolean(r.ReadString());
                        }

						// Version 19 added three customer city flags; older files get fixed
						// defaults here rather than keeping the current values.
						if (version >= 19)
						{
							customerSuggestCity = System.Convert.ToBoolean(r.ReadString());
							customerAddCitiesCapital = System.Convert.ToBoolean(r.ReadString());
							customerAddCities = System.Convert.ToBoolean(r.ReadString());
						}
						else
						{
							customerSuggestCity = true;
							customerAddCitiesCapital = false;
							customerAddCities = false;
						}

						// Version 20 added the country suggestion flag, defaulting to true for
						// older files.
						if (version >= 20)
						{
							customerSuggestCountry = System.Convert.ToBoolean(r.ReadString());
						}
						else
						{
							customerSuggestCountry = true;
						}

						// Check if variable is in the limit
						if (emailTimeOut < 1 || emailTimeOut > 9999)
                        {
                            // Values outside 1 through 9999 are reset to 1, not clamped to the
                            // nearer limit; 0 becomes 1 and 10000 also becomes 1. The check also
                            // applies when the file version had no such field and the current
                            // value is out of range.
                            emailTimeOut = 1;
                        }

                        // Check if variable is in the limit
                        if (emailWait < 1 || emailWait > 9999)
                        {
                            // Same rule as the timeout: emailWait outside 1 through 9999 becomes
                            // 1.
                            emailWait = 1;
                        }

                        // Check if variable is in the limit
                        if (emailMax < 1 || emailMax > 9999)
                        {
                            // Same rule again for emailMax.
                            emailMax = 1;
                        }

                        // Success path: the file is closed and the title is restored before
                        // returning true.
                        fs.Close();
                        this.Text = letters;
                        return true;
                    }
                    catch (Exception e)
                    {
                        try
                        {
                            // Guarded because fs is null when the open failed, and a failing close
                            // must not hide the original exception's handling.
                            fs.Close();
                        }
                        catch (Exception)
                        { }
                        // Only a missing file ends the load without retrying. Other errors,
                        // including a missing directory, a locked file, a bad number or a file
                        // that ends early, lead to another attempt. Fields already assigned in the
                        // failed pass keep their new values.
                        if (e is FileNotFoundException)
                        {
                            return false;
                        }
                        // Pauses timeBetweenSaveLoad milliseconds before reopening the file.
                        System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
                    }
                }

                // Every attempt failed with an error other than a missing file.
                this.Text = letters;
                return false;
            }
            finally
            {
                // Runs after every return inside the try, matching the ProcessStart call before
                // it.
                ProcessStop();
            }

        }

    }

}
